/*
 * Loads the signed-in affiliate's active loans the first time the page appears, and exposes flags
 * for the busy, loaded and error states. OnAppearing shows a loading message and fetches the loans
 * using the session's affiliation number. On success it also fills the affiliate's number and name
 * from the session. Later appearances return early while Loans holds a value.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Input;
using LanmeRix.Models.NetworkRequests;
using LanmeRix.Models.NetworkResponses;
using LanmeRix.Services.Loading;
using LanmeRix.Services.Network.Api;
using LanmeRix.Services.Session;
using Xamarin.Forms;

namespace LanmeRix.ViewModels.Loans
{
    public class CurrentLoanViewModel : BaseViewModel
    {

        private bool _isBackgroundTaskRunning;
        public bool IsBackgroundTaskRunning
        {
            get => _isBackgroundTaskRunning;
            set => SetValue(ref _isBackgroundTaskRunning, value);
        }

        private bool _isLoanAvailable;
        public bool IsLoanAvailable
        {
            get => _isLoanAvailable;
            set => SetValue(ref _isLoanAvailable, value);
        }

        private bool _showError;
        public bool ShowError
        {
            get => _showError;
            set => SetValue(ref _showError, value);
        }

        private IList<Loan> _loans;
        public IList<Loan> Loans
        {
            get => _loans;
            set => SetValue(ref _loans, value);
        }

        private string _affiliateNumber;
        public string AffiliateNumber
        {
            get => _affiliateNumber;
            set => SetValue(ref _affiliateNumber, value);
        }

        private string _affiliateName;
        public string AffiliateName
        {
            get => _affiliateName;
            set => SetValue(ref _affiliateName, value);
        }

        private readonly ILoanService _loanService;
        private readonly ISessionService _sessionService;
        private readonly ILoadingService _loadingService;

        public ICommand OnAppearingCommand { get; }

        public CurrentLoanViewModel(ISessionService sessionService, ILoanService loanService, ILoadingService loadingService)
        {
            _sessionService = sessionService;
            _loanService = loanService;
            _loadingService = loadingService;

            OnAppearingCommand = new Command(async (vm) => await OnAppearing());
        }

        private async Task OnAppearing()
        {
            // If the service returned null, Loans stays null and the next appearance fetches
            // again. A non-null list, even an empty one or one carrying an error, is not fetched
            // again.
            if (Loans != null) return;

            ShowError = false;
            IsBackgroundTaskRunning = true;
            IsLoanAvailable = false;
            _loadingService.Show("Obteniendo tu información...");

            Loans = await GetActiveLoans();

            // Success needs at least one entry and an unset Error flag on the first entry. For
            // example, a single entry with Error true counts as unavailable.
            IsLoanAvailable = (Loans != null && Loans.Count > 0 && !Loans[0].Error);

            if (IsLoanAvailable)
            {
                ShowUserInfo();
            }

            _loadingService.Hide();
            IsBackgroundTaskRunning = false;
            // IsBackgroundTaskRunning was just set to false, so this reduces to !IsLoanAvailable:
            // the error view shows exactly when no usable loan came back.
            ShowError = (!IsBackgroundTaskRunning && !IsLoanAvailable);
        }

        private void ShowUserInfo()
        {
            AffiliateNumber = _sessionService.GetAffiliationNumber();
            AffiliateName = _sessionService.GetName();
        }

        private async Task<IList<Loan>> GetActiveLoans() =>
            await _loanService.GetActiveLoans(
                GetAffiliateParams()
            );

        private AffiliateParams GetAffiliateParams()
        {
            var number = _sessionService.GetAffiliationNumber();
            return new AffiliateParams
            {
                NumAfiliacion = number
            };
        }
    }
}
