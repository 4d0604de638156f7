// Plain stand-in for the Android system's part in starting the app: it creates MainApplication
// and calls OnCreate, then creates MainActivity and calls OnCreate as a launcher tap does. The
// Android stand-in prints the page on screen and every later page change, alert, toast and
// notification; the host keeps the app running until its standard input closes. Lines read
// meanwhile stand for the user's fingers on the page on screen:
//   Name=value    types value into the field bound to Name
//   tap Text      taps the button or toolbar item showing Text, or the view named Text
//   row N         taps the N-th row (from 1) of the list on screen
//   back          presses the back button
// and others for what the system delivers:
//   push id|title|body   a push message reaches the app's messaging service
//   open notification    taps the last notification shown
//   token T              the push service issues a new token T
//   boot                 the phone has started again (the boot broadcast)
//   sleep, resume        the app goes to the background and comes back
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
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
            var views = Descendants(page).ToList();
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
            else if (line.StartsWith("row "))
            {
                var list = views.OfType<ListView>().First(l => l.IsVisible);
                var item = list.ItemsSource.Cast<object>().ElementAt(int.Parse(line.Substring(4)) - 1);
                list.NotifyRowTapped(0, list.ItemsSource.Cast<object>().ToList().IndexOf(item), null);
            }
            else if (line.StartsWith("tap "))
            {
                var text = line.Substring(4);
                var button = views.OfType<Button>().FirstOrDefault(b => b.Text == text);
                var toolbarItem = page.ToolbarItems.FirstOrDefault(t => t.Text == text);
                if (button != null)
                {
                    ((IButtonController)button).SendClicked();
                }
                else if (toolbarItem != null)
                {
                    ((IMenuItemController)toolbarItem).Activate();
                }
                else
                {
                    var view = views.OfType<View>().First(v => v.StyleId == text || v.AutomationId == text);
                    view.GestureRecognizers.OfType<TapGestureRecognizer>().First().SendTapped(view);
                }
            }
            else if (line.Contains('='))
            {
                var name = line.Substring(0, line.IndexOf('='));
                var property = TypeDescriptor.GetProperties(page.BindingContext)[name];
                property.SetValue(page.BindingContext, property.Converter.ConvertFromInvariantString(line.Substring(name.Length + 1)));
            }
        }

        private static System.Collections.Generic.IEnumerable<Element> Descendants(Element element) =>
            new[] { element }.Concat(((IElementController)element).LogicalChildren.SelectMany(Descendants));
    }
}
