/*
 * Single operation that restarts a widget.
 */
namespace LanmeRix.Services.Widget
{
    public interface IWidgetService
    {
        void RestartWidget();
    }
}
