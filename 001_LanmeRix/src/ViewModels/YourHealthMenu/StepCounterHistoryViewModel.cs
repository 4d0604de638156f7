/*
 * Supplies a list view model with step count history: a fixed Spanish title, loading text and
 * empty-list text, plus step entry rows from the table helper limited to 31 days back. Tapping an
 * item does nothing.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using LanmeRix.Database.Helpers;
using LanmeRix.Database.Tables;
using LanmeRix.ViewModels.Contracts;

namespace LanmeRix.ViewModels.YourHealthMenu
{
    public class StepCounterHistoryViewModel : IListInfo<StepEntry>, ITappableItem
    {
        private readonly ITableHelper<StepEntry> _table;

        public string GetTitle()
        {
            return "Registros";
        }

        public string GetLoadingMessage()
        {
            return "Cargando registros...";
        }

        public string GetErrorMessage()
        {
            return "No se encontraron registros";
        }

        public StepCounterHistoryViewModel(
            ITableHelper<StepEntry> table)
        {
            this._table = table;
        }

        public async Task<IList<StepEntry>> GetItems()
        {
            // There is no await, so the table query runs synchronously and its list is returned as
            // an already completed task.
            return _table.GetItems(daysBack: 31);
        }

        public async Task OnItemTapped(object item)
        {
        }
    }
}
