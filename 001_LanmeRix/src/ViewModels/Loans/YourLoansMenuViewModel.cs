/*
 * Provides a one-entry loans menu and, when its simulation row is tapped, pushes a new
 * LoanSimulatorView through the navigation service.
 */
using LanmeRix.Enums;
using LanmeRix.Models.Lists;
using LanmeRix.Services.Navigation;
using LanmeRix.ViewModels.Contracts;
using LanmeRix.Views.Loans;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace LanmeRix.ViewModels.Loans
{
    public class YourLoansMenuViewModel : IListInfo<MenuRow>, ITappableItem
    {
        private readonly INavigationService _pageService;

        public YourLoansMenuViewModel(INavigationService pageService)
        {
            _pageService = pageService;
        }

        public string GetTitle() => "Tus Préstamos";
        public string GetLoadingMessage() => "Cargando...";
        public string GetErrorMessage() => "Ocurrió un error al cargar el menú";

        /// <summary>
        /// The list is built in memory on each call and awaits nothing. The row's Id is what the
        /// switch in OnItemTapped matches.
        /// </summary>
        public async Task<IList<MenuRow>> GetItems()
            => new List<MenuRow>
            {
                new MenuRow
                {
                    Id = YourLoansMenuItem.Simulation,
                    Title = "Simula tu préstamo",
                    Icon = "ic_simulate.png",
                }
            };

        public async Task OnItemTapped(object item)
        {
            var selectedItem = item as MenuRow;
            // A null or non-MenuRow item gives a null Id, which matches no case, so the tap does
            // nothing.
            switch (selectedItem?.Id)
            {
                case YourLoansMenuItem.Simulation:
                    await LaunchLoanSimulatorView();
                    break;
            }
        }

        private async Task LaunchLoanSimulatorView()
        {
            await _pageService.PushAsync(new LoanSimulatorView());
        }
    }
}
