// Stand-in for Plugin.Iconize, which no registry here serves: IconImage is an Image that carries
// its icon key and colour, and the icon fonts are accepted; no glyph is drawn, since no renderer
// runs here.
using Xamarin.Forms;

namespace Plugin.Iconize
{
    /// <summary>
    /// A font of icons.
    /// </summary>
    public interface IIconModule
    {
    }

    /// <summary>
    /// The icon fonts; no glyph is drawn here, so registering one keeps nothing.
    /// </summary>
    public static class Iconize
    {
        private static readonly IconModules Registered = new IconModules();

        /// <summary>
        /// Registers an icon font; further fonts can be chained.
        /// </summary>
        public static IconModules With(IIconModule module) => Registered.With(module);

        /// <summary>
        /// Gives Iconize the toolbar and tab layouts of the Android activity; none are drawn here.
        /// </summary>
        public static void Init(int toolbarResourceId, int tabLayoutResourceId)
        {
        }
    }

    /// <summary>
    /// Chains the registration of icon fonts.
    /// </summary>
    public sealed class IconModules
    {
        /// <summary>
        /// Registers an icon font.
        /// </summary>
        public IconModules With(IIconModule module) => this;
    }

    /// <summary>
    /// An image showing an icon of a registered font.
    /// </summary>
    public class IconImage : Image
    {
        /// <summary>
        /// The icon key, e.g. "fas-calendar".
        /// </summary>
        public static readonly BindableProperty IconProperty = BindableProperty.Create(nameof(Icon), typeof(string), typeof(IconImage));

        /// <summary>
        /// The icon colour.
        /// </summary>
        public static readonly BindableProperty IconColorProperty = BindableProperty.Create(nameof(IconColor), typeof(Color), typeof(IconImage), Color.Default);

        /// <summary>
        /// Gets or sets the icon key.
        /// </summary>
        public string Icon
        {
            get => (string)GetValue(IconProperty);
            set => SetValue(IconProperty, value);
        }

        /// <summary>
        /// Gets or sets the icon colour.
        /// </summary>
        public Color IconColor
        {
            get => (Color)GetValue(IconColorProperty);
            set => SetValue(IconColorProperty, value);
        }
    }
}

namespace Plugin.Iconize.Fonts
{
    /// <summary>
    /// Font Awesome, solid icons.
    /// </summary>
    public class FontAwesomeSolidModule : IIconModule
    {
    }

    /// <summary>
    /// Font Awesome, regular icons.
    /// </summary>
    public class FontAwesomeRegularModule : IIconModule
    {
    }

    /// <summary>
    /// Font Awesome, brand icons.
    /// </summary>
    public class FontAwesomeBrandsModule : IIconModule
    {
    }
}
