/*
 * Builds a fixed-size Frame in code that places a 24-unit circular indicator and a
 * ContentPresenter side by side, with a "CheckedStates" visual state group that shows or hides the
 * inner dot. The inner ellipse is registered in the frame's own name scope as "Check", which is
 * how the state setters find their target. Because the states only change opacity, the dot keeps
 * its layout space in both states. CreateContent returns the finished frame as an object.
 */
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Shapes;

namespace LanmeRix.Views.AffiliateServices.VioletPoint
{
    public partial class VioletPointSurveyView : ContentPage
    {
        object CreateContent()
        {
            var frame = new Frame();
            // The name scope is attached to the frame so that the TargetName "Check" used by the
            // setters below resolves inside this tree.
            var nameScope = new NameScope();
            NameScope.SetNameScope(frame, nameScope);

            frame.Padding = new Thickness(0d);
            frame.SetDynamicResource(VisualElement.BackgroundColorProperty, "PageBackGroundColor");
            frame.BorderColor = Color.Transparent;
            frame.HasShadow = false;
            frame.WidthRequest = 200d;
            frame.HeightRequest = 28d;
            frame.HorizontalOptions = LayoutOptions.Start;
            frame.VerticalOptions = LayoutOptions.Start;

            // Checked makes the dot fully opaque, while Unchecked below sets opacity 0, which
            // hides it without removing it from layout.
            var checkedState = new VisualState { Name = "Checked" };
            checkedState.Setters.Add(new Setter
            {
                TargetName = "Check",
                Property = VisualElement.OpacityProperty,
                Value = 1d
            });

            var uncheckedState = new VisualState { Name = "Unchecked" };
            uncheckedState.Setters.Add(new Setter
            {
                TargetName = "Check",
                Property = VisualElement.OpacityProperty,
                Value = 0d
            });

            var checkedStates = new VisualStateGroup { Name = "CheckedStates" };
            checkedStates.States.Add(checkedState);
            checkedStates.States.Add(uncheckedState);

            var stateGroups = new VisualStateGroupList();
            stateGroups.Add(checkedStates);
            // Both states sit in one group, so only one of them is active on the frame at a time.
            frame.SetValue(VisualStateManager.VisualStateGroupsProperty, stateGroups);

            var layoutGrid = new Grid
            {
                Margin = new Thickness(4d),
                WidthRequest = 26d
            };
            // Two auto-sized columns: column 0 holds the indicator and column 1 holds the
            // presenter.
            layoutGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            layoutGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });

            var indicatorGrid = new Grid
            {
                HeightRequest = 24d,
                HorizontalOptions = LayoutOptions.End,
                VerticalOptions = LayoutOptions.Start,
                WidthRequest = 24d
            };
            Grid.SetColumn(indicatorGrid, 0);

            var outerCircle = new Ellipse
            {
                Fill = new SolidColorBrush(Color.White),
                HeightRequest = 20d,
                HorizontalOptions = LayoutOptions.Center,
                Stroke = new SolidColorBrush(Color.FromHex("#2E2545")),
                StrokeThickness = 2d,
                VerticalOptions = LayoutOptions.Center,
                WidthRequest = 20d
            };
            indicatorGrid.Children.Add(outerCircle);

            // The dot is centred in the same 24-unit grid as the 20-unit outlined circle, so the
            // gap between their edges is 10 - 6 = 4 units of radius. Its registered name must
            // match the setters' TargetName.
            var checkCircle = new Ellipse
            {
                StyleId = "Check",
                BackgroundColor = Color.Transparent,
                Fill = new SolidColorBrush(Color.FromHex("#df6e57")),
                HeightRequest = 12d,
                HorizontalOptions = LayoutOptions.Center,
                Stroke = new SolidColorBrush(Color.FromHex("#df6e57")),
                StrokeThickness = 0d,
                VerticalOptions = LayoutOptions.Center,
                WidthRequest = 12d
            };
            ((INameScope)nameScope).RegisterName("Check", checkCircle);
            indicatorGrid.Children.Add(checkCircle);

            layoutGrid.Children.Add(indicatorGrid);

            // The presenter in column 1 shows the supplied content to the right of the indicator.
            var presenter = new ContentPresenter();
            Grid.SetColumn(presenter, 1);
            layoutGrid.Children.Add(presenter);

            frame.Content = layoutGrid;
            return frame;
        }
    }
}
