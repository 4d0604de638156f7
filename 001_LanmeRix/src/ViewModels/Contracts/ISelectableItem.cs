/*
 * Receives a selected item, passed as an untyped object.
 */
namespace LanmeRix.ViewModels.Contracts
{
    public interface ISelectableItem
    {
        void OnItemSelected(object item);
    }
}
