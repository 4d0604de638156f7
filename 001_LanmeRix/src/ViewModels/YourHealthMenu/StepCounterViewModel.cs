/*
 * Shows today's step count, with the distance, calories and percentage of a daily goal, refreshed
 * every 500 ms while the page is visible. OnAppearing checks the step counter, refreshes once at
 * once and starts a timer. The timer's callback refreshes the UI and keeps running only while
 * RepeatStepCounter is true and it is the newest timer. OnDisappearing clears the flag, so the
 * timer ends on its next tick. HistoryCommand opens the history page.
 */
using LanmeRix.Database.Tables;
using LanmeRix.ExtensionMethods;
using LanmeRix.Services.Navigation;
using LanmeRix.Services.StepCounter;
using LanmeRix.Views.YourHealthMenu;
using System;
using System.Windows.Input;
using Xamarin.Forms;

namespace LanmeRix.ViewModels.YourHealthMenu
{
    public class StepCounterViewModel : BaseViewModel
    {
        /// <summary>
        /// The daily goal that CompletePercentage is measured against.
        /// </summary>
        private const int StepsPerDay = 10000;

        private StepEntry _stepEntry;
        private string _title;
        private long _steps;
        private double _calories;
        private double _distance;
        private double _completePercentage;
        private bool _stepCounterAvailable;
        private bool _repeatStepCounter;
        /// <summary>
        /// Generation counter: each appearance takes the next number, and only the timer holding
        /// the latest number keeps running.
        /// </summary>
        private int _lastTimer;

        public StepEntry StepEntry
        {
            get { return _stepEntry; }
            set
            {
                SetValue(ref _stepEntry, value);
            }
        }

        public string Title
        {
            get { return _title; }
            set
            {
                SetValue(ref _title, value);
            }
        }

        public long Steps
        {
            get { return _steps; }
            set
            {
                SetValue(ref _steps, value);
            }
        }

        public double Calories
        {
            get { return _calories; }
            set
            {
                SetValue(ref _calories, value);
            }
        }

        public double Distance
        {
            get { return _distance; }
            set
            {
                SetValue(ref _distance, value);
            }
        }

        public double CompletePercentage
        {
            get { return _completePercentage; }
            set
            {
                SetValue(ref _completePercentage, value);
            }
        }

        public bool StepCounterAvailable
        {
            get { return _stepCounterAvailable; }
            set
            {
                SetValue(ref _stepCounterAvailable, value);
            }
        }

        public bool RepeatStepCounter
        {
            get { return _repeatStepCounter; }
            set
            {
                SetValue(ref _repeatStepCounter, value);
            }
        }

        public ICommand OnAppearingCommand { get; }
        public ICommand OnDisappearingCommand { get; }
        public ICommand HistoryCommand { get; }

        private readonly IStepCounterHelper _stepCounterService;
        private readonly INavigationService _pageService;

        public StepCounterViewModel(IStepCounterHelper stepCounterService, INavigationService pageService)
        {
            _stepCounterService = stepCounterService;
            _pageService = pageService;

            OnAppearingCommand = new Command((vm) => OnAppearing());
            OnDisappearingCommand = new Command((vm) => OnDisappearing());;
            HistoryCommand = new Command(OnHistoryClicked);

            Title = DateTime.Now.GetDateAsLongString();
            // Read here too so the binding has a value before the page first appears; OnAppearing
            // reads it again.
            StepCounterAvailable = _stepCounterService.IsStepCounterAvailable();

            StepEntry = new StepEntry();
        }

        private void OnAppearing()
        {
            StepCounterAvailable = _stepCounterService.IsStepCounterAvailable();

            if (!StepCounterAvailable) return;

            RepeatStepCounter = true;

            // Refreshes at once so the values are current before the first 500 ms tick.
            UpdateStepCounterUI();

            // Polls every 500 ms; returning false from the callback stops the timer, which
            // OnDisappearing triggers by clearing RepeatStepCounter, and so does the timer of a
            // later appearance.
            var timer = ++_lastTimer;
            Device.StartTimer(TimeSpan.FromMilliseconds(500), () => {

                UpdateStepCounterUI();

                return RepeatStepCounter && timer == _lastTimer;
            });
        }

        private void OnDisappearing()
        {
            RepeatStepCounter = false;
        }

        private void UpdateStepCounterUI()
        {
            // Steps is updated first because Distance, Calories and the percentage are all read
            // from the same StepEntry after its Steps is written.
            UpdateSteps();
            UpdateDistance();
            UpdateCalories();
            UpdatePercentage();
        }

        private void UpdateSteps()
        {
            _stepEntry.Steps = _stepCounterService.GetSteps();
            Steps = _stepEntry.Steps;
        }

        private void UpdateDistance()
        {
            Distance = _stepEntry.Distance;
        }

        private void UpdateCalories()
        {
            Calories = _stepEntry.Calories;
        }

        private void UpdatePercentage()
        {
            // The float cast avoids integer division, which would give 0 below the goal. For
            // example, 2,500 steps gives 25 and 15,000 gives 150; the result is not capped at 100.
            CompletePercentage = ((float)_stepEntry.Steps / StepsPerDay) * 100f;
        }

        private void OnHistoryClicked()
        {
            _pageService.PushAsync(new StepCounterHistoryView());
        }
    }
}
