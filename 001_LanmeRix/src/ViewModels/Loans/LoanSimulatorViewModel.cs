/*
 * Simulates a loan: the user picks a job position and an amount, and the view model computes the
 * opening commission, guarantee fund, interest, payment per period and total. The first appearance
 * loads job positions for the session's affiliation number, selects the first one with a default
 * amount of 20000, and runs UpdateLoanUI; later appearances return early. Each change of amount or
 * position arrives through its command, stores the new value and recomputes everything.
 * UpdateLoanUI chains helpers that read fields written by earlier helpers, then reconciles the
 * rounded amounts so the payment times the number of periods equals the total.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Input;
using LanmeRix.Enums;
using LanmeRix.Models.NetworkRequests;
using LanmeRix.Models.NetworkResponses;
using LanmeRix.Services.Loading;
using LanmeRix.Services.Network.Api;
using LanmeRix.Services.Session;
using Xamarin.Forms;

namespace LanmeRix.ViewModels.Loans
{
    public class LoanSimulatorViewModel : BaseViewModel
    {

        private JobPosition _selectedJobPosition;
        public JobPosition SelectedJobPosition
        {
            get => _selectedJobPosition;
            set => SetValue(ref _selectedJobPosition, value);
        }

        private IList<JobPosition> _jobPositions;
        public IList<JobPosition> JobPositions
        {
            get => _jobPositions;
            set => SetValue(ref _jobPositions, value);
        }

        private double _requestedMoney;
        public double RequestedMoney
        {
            get => _requestedMoney;
            set => SetValue(ref _requestedMoney, value);
        }

        private double _openingCommission;
        public double OpeningCommission
        {
            get => _openingCommission;
            set => SetValue(ref _openingCommission, value);
        }

        private double _guaranteeFund;
        public double GuaranteeFund
        {
            get => _guaranteeFund;
            set => SetValue(ref _guaranteeFund, value);
        }

        private double _interestToPay;
        public double InterestToPay
        {
            get => _interestToPay;
            set => SetValue(ref _interestToPay, value);
        }

        private double _paymentPerPeriod;
        public double PaymentPerPeriod
        {
            get => _paymentPerPeriod;
            set => SetValue(ref _paymentPerPeriod, value);
        }

        private double _totalToPay;
        public double TotalToPay
        {
            get => _totalToPay;
            set => SetValue(ref _totalToPay, value);
        }

        /// <summary>
        /// Intermediates written by UpdateInitialBalance and UpdateFactor and read only later in
        /// the same UpdateLoanUI pass.
        /// </summary>
        private double _initialBalance;
        private double _factor;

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

        private readonly ILoanService _loanService;
        private readonly ISessionService _sessionService;
        private readonly ILoadingService _loadingService;

        public ICommand OnAppearingCommand { get; }
        public ICommand OnLoanValueChangedCommand { get; }
        public ICommand OnJobValueChangedCommand { get; }

        public LoanSimulatorViewModel(ISessionService sessionService, ILoanService loanService, ILoadingService loadingService)
        {
            _sessionService = sessionService;
            _loanService = loanService;
            _loadingService = loadingService;

            OnAppearingCommand = new Command(async (vm) => await OnAppearing());
            // The typed commands receive the new amount or the chosen position as their parameter.
            OnLoanValueChangedCommand = new Command<double>((vm) => OnLoanValueChanged(vm));
            OnJobValueChangedCommand = new Command<JobPosition>((vm) => OnJobValueChanged(vm));
        }

        private async Task OnAppearing()
        {
            if (JobPositions != null) return;

            ShowError = false;
            IsLoanAvailable = false;
            IsBackgroundTaskRunning = true;

            _loadingService.Show("Obteniendo tu información...");

            JobPositions = await GetJobPositions();


            // Requires a non-empty list whose first entry has Error unset. Otherwise no position
            // is selected, the amounts stay at zero and ShowError becomes true.
            if (HasJobs())
            {
                SelectedJobPosition = JobPositions[0];
                RequestedMoney = 20000;
                UpdateLoanUI();
                IsLoanAvailable = true;
            }

            _loadingService.Hide();
            IsBackgroundTaskRunning = false;
            ShowError = (!IsBackgroundTaskRunning && !IsLoanAvailable);
        }

        private bool HasJobs() =>
            JobPositions != null && JobPositions.Count > 0 && !JobPositions[0].Error;

        private async Task<IList<JobPosition>> GetJobPositions() =>
            await _loanService.GetJobPositions(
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

        private void OnLoanValueChanged(double loan)
        {
            RequestedMoney = loan;
            UpdateLoanUI();
        }

        private void OnJobValueChanged(JobPosition jobPosition)
        {
            SelectedJobPosition = jobPosition;
            UpdateLoanUI();
        }

        /// <summary>
        /// The call order is required: commission and fund feed the initial balance, the balance
        /// and the factor give the payment, and the payment gives the total and the interest.
        /// Example: 20000 requested, both fee rates 0.01, Interes 0.24, 24 Plazos and no grace
        /// periods. Each fee is 200, the balance is 20400, the per-period rate is 0.01 and the
        /// factor is about 0.047074. That gives a payment of about 960.30, a total of 23047.18 and
        /// interest of 2647.18.
        /// </summary>
        private void UpdateLoanUI()
        {
            UpdateOpeningCommission();
            UpdateGuaranteeFund();
            UpdateInitialBalance();
            UpdateFactor();
            UpdateDiscountPerPeriod();
            UpdateTotalPayment();
            UpdateInterestToPay();

            TotalToPay = RoundNumber(RequestedMoney + OpeningCommission + GuaranteeFund + InterestToPay);

            // Continuing the example: 23047.18 / 24 rounds to 960.30, and 960.30 × 24 = 23047.20,
            // which is not below the total, so no cent is added.
            PaymentPerPeriod = RoundNumber(TotalToPay / SelectedJobPosition.Plazos);

            // Ensure that the final amount won't be less to pay since we use rounding for every amount
            if ((PaymentPerPeriod * SelectedJobPosition.Plazos < TotalToPay))
            {
                PaymentPerPeriod += .01;
            }

            // Recomputed from the payment, which may have been raised by a cent, so the total is
            // the per-period amount times Plazos. In the example the total becomes 23047.20.
            TotalToPay = RoundNumber(PaymentPerPeriod * SelectedJobPosition.Plazos);

            // InterestToPay absorbs any gap the reconciliation created, so requested money,
            // commission, fund and interest again add up to TotalToPay. In the example, interest
            // rises by 0.02 to 2647.20.
            InterestToPay += (TotalToPay - (RequestedMoney + OpeningCommission + GuaranteeFund + InterestToPay));
        }

        private void UpdateOpeningCommission()
        {
            OpeningCommission = RequestedMoney * Convert.ToDouble(SelectedJobPosition.InteresApertura);
        }

        private void UpdateGuaranteeFund()
        {
            GuaranteeFund = RequestedMoney * Convert.ToDouble(SelectedJobPosition.InteresFondoGarantia);
        }

        private void UpdateInitialBalance()
        {
            _initialBalance = RequestedMoney + OpeningCommission + GuaranteeFund;

            // Each grace period compounds the balance once at Interes / Plazos. For example, at a
            // rate of 0.01, two grace periods turn 20400 into 20400 × 1.01² = 20810.04.
            for (var Index = 0; Index < SelectedJobPosition.PeriodosGracia; Index++)
            {
                _initialBalance *= (1 + (Convert.ToDouble(SelectedJobPosition.Interes) / SelectedJobPosition.Plazos));
            }

            _initialBalance = RoundNumber(_initialBalance);
        }

        private void UpdateFactor()
        {
            // Annuity factor r / (1 − (1 + r)^−n) with r = Interes / Plazos and n = Plazos,
            // written as the reciprocal of the present-value factor.
            _factor = 1.0 / ((1 - Math.Pow(1 + Convert.ToDouble(SelectedJobPosition.Interes) / SelectedJobPosition.Plazos, -SelectedJobPosition.Plazos)) / (Convert.ToDouble(SelectedJobPosition.Interes) / SelectedJobPosition.Plazos));
        }

        private void UpdateDiscountPerPeriod()
        {
            PaymentPerPeriod = _initialBalance * _factor;
        }

        private void UpdateTotalPayment()
        {
            TotalToPay = RoundNumber(PaymentPerPeriod * SelectedJobPosition.Plazos);
        }

        private void UpdateInterestToPay()
        {
            // Interest is the amount by which the Plazos payments exceed the requested money plus
            // both fees, taken before the total is rounded.
            InterestToPay = RoundNumber((PaymentPerPeriod * SelectedJobPosition.Plazos) - RequestedMoney - OpeningCommission - GuaranteeFund);
        }

        /// <summary>
        /// Math.Round defaults to banker's rounding, applied here at the cent. For example, 0.125
        /// becomes 12.5, which rounds to 12 and returns 0.12.
        /// </summary>
        private double RoundNumber(double number) => Math.Round(number * 100) / 100;

    }
}
