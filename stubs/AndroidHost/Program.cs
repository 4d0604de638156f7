// Plain stand-in for the Android system's part in starting the app: it creates MainApplication
// and calls OnCreate, then creates MainActivity and calls OnCreate as a launcher tap does. The
// Android stand-in prints the page on screen and every later page change, alert, toast and
// notification; the host keeps the app running until its standard input closes. Lines read
// meanwhile stand for the user's fingers on the page on screen, each through the control:
//   show          prints what the page on screen shows (title and background colour, tabs,
//                 toolbar, each visible label, field, button, switch, picker, image and the
//                 rows of its lists)
//   Name=value    types value into the field bound to (or named) Name: it takes the focus, gets
//                 the text and loses the focus; a slider slides to value
//   tap Text      taps the button, toolbar item, radio button, switch, check box, image button
//                 or tappable view showing or named Text, rows' buttons included; tap Text#N
//                 taps the N-th of them
//   choose Text   chooses the item showing Text in a picker or a collection on screen
//   tab Title     chooses the tab with this title
//   row N         taps the N-th row (from 1) of the list on screen
//   menu          opens the side menu and prints it; menu Title taps its row with this title
//   answer no     the next alert is answered No (cancel); answer yes, Yes; else it is accepted
//   back          presses the back button
// and others for what the system delivers:
//   push id|title|body   a push message reaches the app's messaging service
//   open notification    taps the last notification shown
//   token T              the push service issues a new token T
//   boot                 the phone has started again (the boot broadcast)
//   sleep, resume        the app goes to the background and comes back
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Text.RegularExpressions;
using Android.App;
using Android.Content;
using Android.Runtime;
using Firebase.Iid;
using Firebase.Messaging;
using LanmeRix.Droid;
using LanmeRix.Droid.Services.Firebase;
using Xamarin.Forms;

namespace LanmeRix.AndroidHost
{
    /// <summary>
    /// Starts the app as a launcher tap on the phone does.
    /// </summary>
    public static class Program
    {
        private static readonly MethodInfo _getContext = typeof(BindableObject).GetMethod("GetContext", BindingFlags.NonPublic | BindingFlags.Instance);
        private static MainActivity _activity;

        /// <summary>
        /// Launches the app and acts on each line of standard input until it closes.
        /// </summary>
        public static void Main()
        {
            new MainApplication(IntPtr.Zero, JniHandleOwnership.DoNotTransfer).OnCreate();
            _activity = new MainActivity();
            new Instrumentation().CallActivityOnCreate(_activity, null);

            string line;
            while ((line = Console.In.ReadLine()) != null)
            {
                try
                {
                    Device.BeginInvokeOnMainThread(() => Act(line.Trim()));
                }
                catch (Exception exception)
                {
                    Console.Error.WriteLine($"[host] {line}: {exception.Message}");
                }
            }
        }

        private static void Act(string line)
        {
            var page = Forms.CurrentPage;
            if (line.StartsWith("push "))
            {
                var parts = line.Substring(5).Split('|');
                var data = new Dictionary<string, string> { ["id"] = parts[0], ["title"] = parts[1], ["body"] = parts[2] };
                new MyFirebaseMessagingService().OnMessageReceived(new RemoteMessage(data, null));
            }
            else if (line == "open notification")
            {
                new Instrumentation().CallActivityOnNewIntent(_activity, NotificationManager.FromContext(_activity).LastContentIntent);
            }
            else if (line.StartsWith("token "))
            {
                FirebaseInstanceId.Instance.Token = line.Substring(6);
                new MyFirebaseIIDService().OnTokenRefresh();
            }
            else if (line == "boot")
            {
                new BootReceiver().OnReceive(Android.App.Application.Context, new Intent(Intent.ActionBootCompleted));
            }
            else if (line == "sleep" || line == "resume")
            {
                var app = Xamarin.Forms.Application.Current;
                (line == "sleep" ? (Action)app.SendSleep : app.SendResume)();
            }
            else if (line == "back")
            {
                page.Navigation.PopAsync();
            }
            else if (line == "show")
            {
                Show(page);
            }
            else if (line.StartsWith("menu"))
            {
                var flyout = (FlyoutPage)Xamarin.Forms.Application.Current.MainPage;
                flyout.IsPresented = true;
                if (line == "menu")
                {
                    Show(flyout.Flyout);
                    return;
                }

                var list = OnScreen(flyout.Flyout).OfType<ListView>().First();
                var (group, index, cell) = Rows(list).First(r => Describe(r.Cell).Contains(line.Substring(5)));
                list.NotifyRowTapped(group, index, cell);
            }
            else if (line.StartsWith("tab "))
            {
                var tabs = (TabbedPage)page.Parent;
                tabs.CurrentPage = tabs.Children.First(t => t.Title == line.Substring(4));
            }
            else if (line.StartsWith("answer "))
            {
                Forms.NextAlertAnswer = line == "answer yes";
            }
            else if (line.StartsWith("choose "))
            {
                Choose(page, line.Substring(7));
            }
            else if (line.StartsWith("row "))
            {
                var list = OnScreen(page).OfType<ListView>().FirstOrDefault() ?? throw new InvalidOperationException("No list on screen");
                var (group, index, cell) = Rows(list).ElementAt(int.Parse(line.Substring(4)) - 1);
                list.NotifyRowTapped(group, index, cell);
            }
            else if (line.StartsWith("tap "))
            {
                var match = Regex.Match(line.Substring(4), "^(.*?)(?:#([0-9]+))?$");
                var text = match.Groups[1].Value;
                var tappable = page.ToolbarItems.Concat(Ancestors(page).SelectMany(p => p.ToolbarItems)).Concat(OnScreen(page))
                    .Where(e => TapAction(e) != null && (e as VisualElement)?.IsEnabled != false && Names(e).Contains(text));
                var target = tappable.ElementAtOrDefault(match.Groups[2].Success ? int.Parse(match.Groups[2].Value) - 1 : 0);
                TapAction(target ?? throw new InvalidOperationException("Nothing on screen to tap shows " + line.Substring(4)))();
            }
            else if (line.Contains('='))
            {
                var name = line.Substring(0, line.IndexOf('='));
                var value = line.Substring(name.Length + 1);
                var field = OnScreen(page).OfType<VisualElement>().FirstOrDefault(v => (v is InputView || v is Slider) && Names(v).Contains(name))
                    ?? throw new InvalidOperationException("No field on screen is bound to or named " + name);
                if (field is InputView input)
                {
                    input.Focus();
                    input.Text = value;
                    input.Unfocus();
                }
                else
                {
                    ((IElementController)field).SetValueFromRenderer(Slider.ValueProperty, double.Parse(value, CultureInfo.InvariantCulture));
                }
            }
        }

        /// <summary>Chooses an item in the picker's dialog (the picker has the focus meanwhile), or taps it in a collection.</summary>
        private static void Choose(Page page, string text)
        {
            foreach (var element in OnScreen(page).Where(e => (e as VisualElement)?.IsEnabled == true))
            {
                var index = (element as Picker)?.Items.Select(Plain).ToList().IndexOf(text) ?? -1;
                if (index >= 0)
                {
                    var picker = (Picker)element;
                    picker.Focus();
                    ((IElementController)picker).SetValueFromRenderer(Picker.SelectedIndexProperty, index);
                    picker.Unfocus();
                    return;
                }

                var item = (element as SelectableItemsView)?.ItemsSource?.Cast<object>().FirstOrDefault(i => ItemLines((ItemsView)element, i).Contains(text));
                if (item != null)
                {
                    ((SelectableItemsView)element).SelectedItem = item;
                    return;
                }
            }

            throw new InvalidOperationException("Nothing on screen to choose shows " + text);
        }

        /// <summary>What a finger's tap on the element does, or null when a tap does nothing.</summary>
        private static Action TapAction(Element element)
        {
            var recognizer = element as View;
            while (recognizer != null && !recognizer.GestureRecognizers.OfType<TapGestureRecognizer>().Any())
            {
                recognizer = recognizer.Parent as View;
            }

            return element switch
            {
                ToolbarItem item => ((IMenuItemController)item).Activate,
                RadioButton radio => () => radio.IsChecked = true,
                Switch toggle => () => toggle.IsToggled = !toggle.IsToggled,
                CheckBox check => () => check.IsChecked = !check.IsChecked,
                IButtonController button => button.SendClicked,
                _ when recognizer != null => () => recognizer.GestureRecognizers.OfType<TapGestureRecognizer>().First().SendTapped(recognizer),
                _ => null,
            };
        }

        /// <summary>Prints what the page shows, as the phone would.</summary>
        private static void Show(Page page)
        {
            var lines = new List<string> { $"[screen] '{page.Title}' on {page.BackgroundColor.ToHex()}" };
            if (page.Parent is TabbedPage tabs)
            {
                lines.Add("  tabs: " + string.Join(" | ", tabs.Children.Select(t => t == tabs.CurrentPage ? $"[{t.Title}]" : t.Title)));
            }

            var toolbar = Ancestors(page).Reverse().Append(page).SelectMany(p => p.ToolbarItems).Select(t => t.Text).ToList();
            if (toolbar.Count > 0)
            {
                lines.Add("  toolbar: " + string.Join(" | ", toolbar));
            }

            lines.AddRange(Describe(page).Select(l => "  " + l));
            Console.WriteLine(string.Join(Environment.NewLine, lines));
        }

        /// <summary>The lines a visible element and what it holds show, in the order of the page.</summary>
        private static IEnumerable<string> Describe(Element element)
        {
            if (element is VisualElement visual && !visual.IsVisible)
            {
                return Enumerable.Empty<string>();
            }

            string text = element switch
            {
                Label label when label.TextType == TextType.Html => WebUtility.HtmlDecode(Regex.Replace(label.Text ?? string.Empty, "<[^>]*>", " ")),
                Label label => label.FormattedText?.ToString() ?? label.Text ?? string.Empty,
                Entry entry when entry.IsPassword && !string.IsNullOrEmpty(entry.Text) => $"{Name(entry)}: {new string('•', entry.Text.Length)}",
                InputView input => $"{Name(input)}: {(string.IsNullOrEmpty(input.Text) ? $"({input.Placeholder})" : input.Text)}",
                Button button => $"[{button.Text}]",
                ImageButton button => $"[{Name(button)}]",
                RadioButton radio => $"({(radio.IsChecked ? "•" : " ")}) {radio.Content}",
                Switch toggle => $"{Name(toggle)}: {(toggle.IsToggled ? "[x]" : "[ ]")}",
                CheckBox check => $"{Name(check)}: {(check.IsChecked ? "[x]" : "[ ]")}",
                Picker picker => $"{Name(picker)}: {(picker.SelectedIndex >= 0 ? picker.Items[picker.SelectedIndex] : $"({picker.Title})")} {{{string.Join(" | ", picker.Items)}}}",
                Slider slider => $"{Name(slider)}: {slider.Value}",
                Image image => image.Source == null ? string.Empty : $"[image {Name(image)}]",
                ActivityIndicator indicator => indicator.IsRunning ? "(cargando)" : string.Empty,
                TextCell cell => string.Join(" | ", new[] { cell.Text, cell.Detail }.Where(t => !string.IsNullOrEmpty(t))),
                _ => null,
            };
            if (text != null)
            {
                return text.Length == 0 ? Enumerable.Empty<string>() : new[] { Plain(text.Replace("\r", string.Empty).Replace("\n", " / ")) };
            }

            if (element is ListView list)
            {
                var controller = (IListViewController)list;
                var headers = list.IsGroupingEnabled ? ((ITemplatedItemsView<Cell>)list).TemplatedItems : null;
                var rows = Rows(list).SelectMany((r, i) => (r.Index == 0 && headers != null ? Describe(headers.GetGroup(r.Group).HeaderContent) : Enumerable.Empty<string>())
                    .Append($"row {i + 1}: {string.Join(" | ", Describe(r.Cell))}"));
                return Describe(controller.HeaderElement).Concat(rows).Concat(Describe(controller.FooterElement));
            }

            if (element is ItemsView items)
            {
                return (items.ItemsSource?.Cast<object>() ?? Enumerable.Empty<object>())
                    .Select(i => $"{((items as SelectableItemsView)?.SelectedItem == i ? "[x] " : string.Empty)}item: {string.Join(" | ", ItemLines(items, i))}");
            }

            return (element as ViewCell)?.View is View view ? Describe(view) : ((IElementController)element)?.LogicalChildren.SelectMany(Describe) ?? Enumerable.Empty<string>();
        }

        /// <summary>The lines an item of a collection shows, from the view its template makes.</summary>
        private static List<string> ItemLines(ItemsView items, object item)
        {
            var template = items.ItemTemplate is DataTemplateSelector selector ? selector.SelectTemplate(item, items) : items.ItemTemplate;
            if (template == null)
            {
                return new List<string> { item?.ToString() };
            }

            var content = template.CreateContent();
            var view = content as View ?? (content as ViewCell)?.View;
            view.BindingContext = item;
            return Describe(view).ToList();
        }

        /// <summary>The rows of a list, by group (0 when the list has none), as its cells show them.</summary>
        private static IEnumerable<(int Group, int Index, Cell Cell)> Rows(ListView list)
        {
            var templated = ((ITemplatedItemsView<Cell>)list).TemplatedItems;
            var groups = list.IsGroupingEnabled ? Enumerable.Range(0, templated.Count).Select(g => templated.GetGroup(g)) : new[] { templated };
            return groups.SelectMany((cells, g) => Enumerable.Range(0, cells.Count).Select(i => (g, i, cells[i])));
        }

        /// <summary>The names by which a finger finds an element: what it shows, its name, the property its value is bound to.</summary>
        private static List<string> Names(Element element)
        {
            var shown = element switch
            {
                Button button => button.Text,
                Label label => label.Text,
                RadioButton radio => radio.Content?.ToString(),
                ToolbarItem item => Regex.Replace(item.Text ?? string.Empty, @" \([0-9]+\)$", string.Empty),
                _ => null,
            };
            return new[] { shown, element.AutomationId, element.StyleId, (element as VisualElement) == null ? null : Name((VisualElement)element) }.Where(n => n != null).Select(Plain).ToList();
        }

        // Text as typed: the spaces a culture writes (such as in "a. m.") become plain ones.
        private static string Plain(string text) => Regex.Replace(text, @"\s", " ").Trim();

        /// <summary>The name a control shows in "show": the property its value is bound to, its name, or its image.</summary>
        private static string Name(VisualElement element)
        {
            var bound = new[] { InputView.TextProperty, Slider.ValueProperty, Switch.IsToggledProperty, CheckBox.IsCheckedProperty, Picker.SelectedItemProperty, Picker.SelectedIndexProperty, Picker.ItemsSourceProperty, Image.SourceProperty, ImageButton.SourceProperty }
                .Select(p => _getContext.Invoke(element, new object[] { p }))
                .Select(context => (context?.GetType().GetField("Binding").GetValue(context) as Binding)?.Path)
                .FirstOrDefault(p => !string.IsNullOrEmpty(p) && p != ".");
            var image = ((element as Image)?.Source ?? (element as ImageButton)?.Source) as FileImageSource;
            return bound ?? element.AutomationId ?? element.StyleId ?? image?.File ?? element.GetType().Name;
        }

        private static IEnumerable<Page> Ancestors(Element element) => element.Parent == null ? Enumerable.Empty<Page>() : Ancestors(element.Parent).Prepend(element.Parent as Page).Where(p => p != null);

        // The visible elements of a page in its order, the views of its lists' rows included (a radio
        // button's template is the button).
        private static IEnumerable<Element> OnScreen(Element element)
        {
            if (element == null || (element is VisualElement visual && !visual.IsVisible))
            {
                return Enumerable.Empty<Element>();
            }

            var children = element is ListView list
                ? new[] { ((IListViewController)list).HeaderElement }.Concat(Rows(list).Select(r => (r.Cell as ViewCell)?.View)).Append(((IListViewController)list).FooterElement)
                : element is RadioButton ? Enumerable.Empty<Element>() : ((IElementController)element).LogicalChildren;
            return new[] { element }.Concat(children.SelectMany(OnScreen));
        }
    }
}
