/*
 * Supplies a list page with a fixed four-row health menu and a fixed title, loading text and error
 * text. A tapped row is matched by its Id to one of four pages, which is pushed onto the
 * navigation stack. GetItems builds its list locally with no request, so the loading and error
 * texts are only used if the list page itself shows them.
 */
using LanmeRix.Enums;
using LanmeRix.Models.Lists;
using LanmeRix.Services.Navigation;
using LanmeRix.ViewModels.Contracts;
using LanmeRix.Views;
using LanmeRix.Views.YourHealthMenu;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace LanmeRix.ViewModels.YourHealthMenu
{
    public class YourHealthViewModel : IListInfo<MenuRow>, ITappableItem
    {
        private readonly INavigationService _pageService;

        public YourHealthViewModel(INavigationService pageService)
        {
            _pageService = pageService;
        }

        public string GetTitle()
        {
            return "Tus Signos";
        }

        public string GetLoadingMessage()
        {
            return "Cargando...";
        }

        public string GetErrorMessage()
        {
            return "Ocurrió un error al cargar el menú";
        }

        /// <summary>
        /// The row order here is the display order. Each Id must have a case in OnItemTapped, or
        /// tapping that row does nothing.
        /// </summary>
        public async Task<IList<MenuRow>> GetItems()
        {
            return new List<MenuRow>()
            {
                new MenuRow() { Id = HealthMenuItem.BodyMass, Title = "Mis medidas corporales", Icon = "ic_body_mass.png" },
                new MenuRow() { Id = HealthMenuItem.Pressure, Title = "Presión arterial", Icon = "ic_vital_signs.png" },
                new MenuRow() { Id = HealthMenuItem.MedicalConditions, Title = "Mis condiciones médicas", Icon = "ic_medical_conditions.png" },
                new MenuRow() { Id = HealthMenuItem.StepCounter, Title = "Contador de pasos", Icon = "ic_step_counter.png" },
            };
        }

        /// <summary>
        /// row?.Id makes a null or non-MenuRow item match no case, so such a tap does nothing.
        /// </summary>
        public async Task OnItemTapped(object item)
        {
            var row = item as MenuRow;

            switch (row?.Id)
            {
                case HealthMenuItem.BodyMass:
                    await LaunchBodyMassView();
                    break;

                case HealthMenuItem.Pressure:
                    await LaunchPressureView();
                    break;

                case HealthMenuItem.MedicalConditions:
                    await LaunchMyMedicalConditionsView();
                    break;

                case HealthMenuItem.StepCounter:
                    await LaunchStepCounterView();
                    break;
            }
        }

        private async Task LaunchBodyMassView()
        {
            await _pageService.PushAsync(new BodyMassView());
        }

        private async Task LaunchPressureView()
        {
            await _pageService.PushAsync(new PressureView());
        }

        private async Task LaunchMyMedicalConditionsView()
        {
            await _pageService.PushAsync(new MyMedicalConditionsView());
        }

        private async Task LaunchStepCounterView()
        {
            await _pageService.PushAsync(new StepCounterView());
        }
    }
}
