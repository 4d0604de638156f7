using Xamarin.Forms;

namespace LanmeRix.Views.Generics
{
    /// <summary>
    /// Rows shared by the generic list pages.
    /// </summary>
    public static class BasePage
    {
        /// <summary>
        /// A row showing only the item's Title.
        /// </summary>
        public class SingleLineTextViewCell : ViewCell
        {
            public SingleLineTextViewCell()
            {
                var title = new Label
                {
                    Margin = new Thickness(16, 0),
                    FontSize = 16,
                    LineBreakMode = LineBreakMode.NoWrap,
                    VerticalOptions = LayoutOptions.CenterAndExpand
                };
                title.SetBinding(Label.TextProperty, "Title");
                title.SetDynamicResource(Label.TextColorProperty, "PrimaryTextColor");

                View = new StackLayout { HeightRequest = 56, Children = { title } };
            }
        }
    }
}
