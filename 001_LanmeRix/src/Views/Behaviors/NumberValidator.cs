using System.Linq;
using Xamarin.Forms;

namespace LanmeRix.Views.Behaviors
{
    /// <summary>
    /// Lets an Entry take up to MaxLength characters; whether they make a number is left to the
    /// view model's own check.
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
            var kept = new string((e.NewTextValue ?? string.Empty).Take(MaxLength).ToArray());
            if (kept != (e.NewTextValue ?? string.Empty))
            {
                ((Entry)sender).Text = kept;
            }
        }
    }
}
