using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace LanmeRix.Tests
{
    /// <summary>
    /// What a user does on the page on screen, and what the phone printed (alerts, toasts, intents).
    /// </summary>
    internal static class Ui
    {
        private static readonly StringWriter _printed = new StringWriter();

        static Ui()
        {
            Console.SetOut(_printed);
        }

        /// <summary>Gets what the phone printed since the last launch.</summary>
        internal static string Printed => _printed.ToString();

        internal static void ClearPrinted() => _printed.GetStringBuilder().Clear();

        /// <summary>Gets the page on screen.</summary>
        internal static Page Screen => Forms.CurrentPage;

        /// <summary>Gets the view model of the page on screen.</summary>
        internal static T ViewModel<T>() => (T)Screen.BindingContext;

        /// <summary>Taps the button with this text on the page on screen.</summary>
        internal static void Tap(string text) => ((IButtonController)Find<Button>(b => b.Text == text)).SendClicked();

        /// <summary>Finds an element of the page on screen.</summary>
        internal static T Find<T>(Func<T, bool> match) where T : Element => Descendants(Screen).OfType<T>().First(match);

        /// <summary>Waits, up to ten seconds, for the app's asynchronous work to make a condition true.</summary>
        internal static async Task WaitFor(Func<bool> condition)
        {
            var until = DateTime.Now.AddSeconds(10);
            while (!condition())
            {
                if (DateTime.Now > until)
                {
                    throw new TimeoutException("Waited in vain on " + Screen?.GetType().Name + ":\n" + Printed);
                }

                await Task.Delay(20);
            }
        }

        private static System.Collections.Generic.IEnumerable<Element> Descendants(Element element) =>
            new[] { element }.Concat(((IElementController)element).LogicalChildren.SelectMany(Descendants));
    }
}
