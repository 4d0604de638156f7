/*
 * Shows the app version and a fixed three-row menu of external links, and opens the matching web
 * address when a row is tapped. The constructor reads the version once from the app-info service
 * and fills Items. TappedItemCommand receives the tapped row as its parameter. OnItemTapped
 * switches on the row's Id, and each Show method passes one of the three URI constants to the
 * browser service.
 */
using LanmeRix.Enums;
using LanmeRix.Models.Lists;
using LanmeRix.Services.AppInfo;
using LanmeRix.Services.Browser;
using System.Collections.Generic;
using System.Windows.Input;
using Xamarin.Forms;

namespace LanmeRix.ViewModels.MainMenu
{
    public class AboutViewModel : BaseViewModel
    {
        public const string FacebookUri = "https://www.facebook.com/example-institute/";
        public const string YoutubeUri = "https://www.youtube.com/user/exampleinstitute";
        public const string HomePageUri = "https://www.institute.example";

        private string _version;
        private IList<MenuRow> _items;
        private IBrowserService _browserService;

        public string Version
        {
            get { return _version; }
            set
            {
                SetValue(ref _version, value);
            }
        }

        public IList<MenuRow> Items
        {
            get { return _items; }
            set
            {
                SetValue(ref _items, value);
            }
        }

        public ICommand TappedItemCommand { get; }

        public AboutViewModel(IBrowserService browserService, IAppInfo appInfoService)
        {
            _browserService = browserService;
            // The command parameter is the tapped list item, which the view binds from the list;
            // it is passed to OnItemTapped untouched.
            TappedItemCommand = new Command((vm) => OnItemTapped(vm));

            Version = appInfoService.GetAppVersion();
            Items = GetItems();
        }

        /// <summary>
        /// The order of this list is the order the rows are displayed in. Each Id must have a case
        /// in OnItemTapped, or tapping that row does nothing.
        /// </summary>
        private List<MenuRow> GetItems()
        {
            return new List<MenuRow>() {
                new MenuRow() { Id = AboutItem.Facebook, Title = "Síguenos en Facebook", Icon = "ic_facebook.png" },
                new MenuRow() { Id = AboutItem.Youtube, Title = "Mira nuestros videos en Youtube", Icon = "ic_youtube.png" },
                new MenuRow() { Id = AboutItem.Web, Title = "Visita nuestra página web", Icon = "ic_web.png" },
            };
        }
        
        /// <summary>
        /// The item is cast with "as". A row whose Id has no matching case falls through the switch
        /// without opening anything.
        /// </summary>
        private void OnItemTapped(object item)
        {
            var row = item as MenuRow;

            switch (row.Id)
            {
                case AboutItem.Facebook:
                    ShowFacebookPage();
                    break;

                case AboutItem.Youtube:
                    ShowYoutubePage();
                    break;

                case AboutItem.Web:
                    ShowHomePage();
                    break;
            }
        }

        private void ShowFacebookPage()
        {
            _browserService.Open(FacebookUri);
        }

        private void ShowYoutubePage()
        {
            _browserService.Open(YoutubeUri);
        }

        private void ShowHomePage()
        {
            _browserService.Open(HomePageUri);
        }
    }
}
