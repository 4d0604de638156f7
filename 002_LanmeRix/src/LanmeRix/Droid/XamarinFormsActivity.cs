/*
 * Hosts a Xamarin.Forms ContentPage of type TPage inside a native AppCompat activity. The page is
 * built in the constructor. OnCreate then inflates the container layout, uses its toolbar as the
 * action bar when one exists, and adds the page as a fragment in R.Id.content. Finally it applies
 * the light or dark Forms resources that match the system night mode, the same way MainActivity
 * does.
 */
using Android.App;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.OS;
using Android.Util;
using Android.Views;
using AndroidX.AppCompat.App;
using AndroidX.AppCompat.Widget;
using Google.Android.Material.AppBar;
using Xamarin.Forms.Platform.Android;
using Xamarin.Forms;
using Fragment = AndroidX.Fragment.App.Fragment;
using FragmentTransaction = AndroidX.Fragment.App.FragmentTransaction;
using R = LanmeRix.Droid.Resource;
using LanmeRix.Themes;

namespace LanmeRix.Droid
{
    public abstract class XamarinFormsActivity<TPage> : AppCompatActivity where TPage : ContentPage, new()
    {
        #region Protected members

        /// <summary>
        /// The page is created once per activity instance; the new() constraint on TPage allows
        /// this.
        /// </summary>
        protected readonly TPage _page;

        /// <summary>
        /// Any replacement layout must contain R.Id.content for the fragment, and may contain
        /// R.Id.toolbar. A subclass has to change this before OnCreate runs.
        /// </summary>
        protected int _containerLayoutId = R.Layout.frame_toolbar_layout;
        #endregion

        #region Public members  
        public Toolbar Toolbar { get; set; }
        public AppBarLayout AppBar { get; set; }

        public XamarinFormsActivity()
        {
            _page = new TPage();
        }
        #endregion

        #region Overrides

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(_containerLayoutId); // This is Layout which has frame_layout_main and Toolbar widgets
            Toolbar = FindViewById<Toolbar>(R.Id.toolbar);
            // When no toolbar is found, no action bar is set, and the null-conditional calls below
            // do nothing.
            if (Toolbar?.Parent != null)
            {
                // AppBar stays null when the toolbar's parent is not an AppBarLayout.
                AppBar = Toolbar?.Parent as AppBarLayout;
                SetSupportActionBar(Toolbar);
            }
            FragmentTransaction rootFragTransaction = SupportFragmentManager.BeginTransaction();
            // CreateSupportFragment turns the Forms page into an AndroidX fragment that can be
            // placed in the content container.
            rootFragTransaction.Add(R.Id.content, _page.CreateSupportFragment(context: this));
            rootFragTransaction.Commit();
            SupportActionBar?.SetDisplayHomeAsUpEnabled(true);
            SupportActionBar?.SetDefaultDisplayHomeAsUpEnabled(true);
            // The Color is cast to its ARGB int value, which is what SetTitleTextColor takes.
            Toolbar?.SetTitleTextColor((int)Android.Graphics.Color.White);

            SetAppTheme();
        }

        private void SetAppTheme()
        {
            // This writes the app-wide Forms resources, so opening this activity re-applies the
            // theme for the whole app.
            UiMode currentNightMode = Resources.Configuration.UiMode & UiMode.NightMask;
            switch (currentNightMode)
            {
                case UiMode.NightYes:
                    SetTheme(App.Themes.Dark);
                    break;
                case UiMode.NightNo:
                    SetTheme(App.Themes.Light);
                    break;
            }
        }
        private void SetTheme(App.Themes mode)
        {
            switch (mode)
            {
                case App.Themes.Dark:
                    Xamarin.Forms.Application.Current.Resources = new DarkTheme();
                    App.AppTheme = App.Themes.Dark;
                    break;

                case App.Themes.Light:
                    Xamarin.Forms.Application.Current.Resources = new LightTheme();
                    App.AppTheme = App.Themes.Light;
                    break;
            }
        }
        #endregion
    }
}
