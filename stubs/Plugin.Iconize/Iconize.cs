// Stand-in for Plugin.Iconize, which no registry here serves: the icon fonts are registered by
// name and IconImage is an Image that carries its icon key and colour; no glyph is drawn, since
// no renderer runs here.
using System.Collections.Generic;
using Xamarin.Forms;

namespace Plugin.Iconize
{
    /// <summary>
    /// A font of icons.
    /// </summary>
    public interface IIconModule
    {
        /// <summary>
        /// Gets the font file of the icons.
        /// </summary>
        string FontPath { get; }
    }

    /// <summary>
    /// The registered icon fonts.
    /// </summary>
    public static class Iconize
    {
        private static readonly IconModules Registered = new IconModules();

        /// <summary>
        /// Gets the registered modules.
        /// </summary>
        public static IList<IIconModule> Modules => Registered.Modules;

        /// <summary>
        /// Registers an icon font; further fonts can be chained.
        /// </summary>
        public static IconModules With(IIconModule module) => Registered.With(module);

        /// <summary>
        /// Gives Iconize the toolbar and tab layouts of the Android activity.
        /// </summary>
        public static void Init(int toolbarResourceId, int tabLayoutResourceId)
        {
            ToolbarResourceId = toolbarResourceId;
            TabLayoutResourceId = tabLayoutResourceId;
        }

        /// <summary>
        /// Gets the toolbar layout given to <see cref="Init"/>.
        /// </summary>
        public static int ToolbarResourceId { get; private set; }

        /// <summary>
        /// Gets the tab layout given to <see cref="Init"/>.
        /// </summary>
        public static int TabLayoutResourceId { get; private set; }
    }

    /// <summary>
    /// Chains the registration of icon fonts.
    /// </summary>
    public sealed class IconModules
    {
        internal List<IIconModule> Modules { get; } = new List<IIconModule>();

        /// <summary>
        /// Registers an icon font once.
        /// </summary>
        public IconModules With(IIconModule module)
        {
            if (!Modules.Exists(m => m.GetType() == module.GetType()))
            {
                Modules.Add(module);
            }

            return this;
        }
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
        /// <inheritdoc/>
        public string FontPath => "iconize-fontawesome-solid.ttf";
    }

    /// <summary>
    /// Font Awesome, regular icons.
    /// </summary>
    public class FontAwesomeRegularModule : IIconModule
    {
        /// <inheritdoc/>
        public string FontPath => "iconize-fontawesome-regular.ttf";
    }

    /// <summary>
    /// Font Awesome, brand icons.
    /// </summary>
    public class FontAwesomeBrandsModule : IIconModule
    {
        /// <inheritdoc/>
        public string FontPath => "iconize-fontawesome-brands.ttf";
    }
}
