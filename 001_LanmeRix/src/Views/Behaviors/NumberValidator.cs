using System.Linq;
using Xamarin.Forms;

namespace LanmeRix.Views.Behaviors
{
    /// <summary>
    /// Lets an Entry take only digits, up to MaxLength of them.
    /// </summary>
    public class NumberValidator : Behavior<Entry>
    {
        public int MaxLength { get; set; }

        protected override void OnAttachedTo(Entry entry)
        {
            base.OnAttachedTo(entry);
            entry.TextChanged += OnTextChanged;
        }

        protected override void OnDetachingFrom(Entry entry)
        {
            entry.TextChanged -= OnTextChanged;
            base.OnDetachingFrom(entry);
        }

        private void OnTextChanged(object sender, TextChangedEventArgs e)
        {
            var digits = new string((e.NewTextValue ?? string.Empty).Where(char.IsDigit).Take(MaxLength).ToArray());
            if (digits != (e.NewTextValue ?? string.Empty))
            {
                ((Entry)sender).Text = digits;
            }
        }
    }
}
