/*
 * Computes a body mass index from weight and height and keeps it in step with the session store
 * and a table with one row per day. Changing either input recomputes the index through its setter,
 * and any positive index writes weight, height and index to the session. When the page appears,
 * height and weight are restored from the session, which runs the same chain. When an entry loses
 * focus with a positive index, today's row is updated, or a new one is added.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using LanmeRix.Database.Helpers;
using LanmeRix.Database.Tables;
using LanmeRix.Services.Network.Api;
using LanmeRix.Services.Session;
using Xamarin.Forms;

namespace LanmeRix.ViewModels.YourHealthMenu
{
    public class BodyMassCalculationViewModel : BaseViewModel
    {
        private double _weight;
        private double _height;
        private double _bodyMassIndex;

        /// <summary>
        /// The session store is read when the page appears and written whenever the index is set to
        /// a positive value.
        /// </summary>
        private readonly ISessionService _affiliateSession;
        private readonly ITableHelper<BodyMassIndex> _bodyMassTable;

        public double Weight
        {
            get => _weight;
            set
            {
                var isBodyMassChanged = SetValue(ref _weight, value);

                if (isBodyMassChanged)
                {
                    CalculateBodyMassIndex();
                }
            }
        }

        public double Height
        {
            get => _height;
            set
            {
                var isBodyMassChanged = SetValue(ref _height, value);

                if (isBodyMassChanged)
                {
                    CalculateBodyMassIndex();
                }
            }
        }

        public double BodyMassIndex
        {
            get => _bodyMassIndex;
            set
            {
                // The session write ignores SetValue's result, so each positive assignment writes
                // all three values again, even an unchanged one.
                SetValue(ref _bodyMassIndex, value);

                if (value > 0)
                {
                    SaveBodyMassValuesInSession();
                }
            }
        }

        public ICommand OnAppearingCommand { get; }

        public ICommand OnEntryUnfocusedCommand { get; }

        public BodyMassCalculationViewModel(
            ISessionService affiliateSession,
            ITableHelper<BodyMassIndex> bodyMassTable)
        {
            _affiliateSession = affiliateSession;
            _bodyMassTable = bodyMassTable;

            OnAppearingCommand = new Command(OnAppearing);
            OnEntryUnfocusedCommand = new Command(async vm => await OnEntryUnfocused());
        }

        private void OnAppearing()
        {
            GetBodyMassValuesFromSession();
        }

        private async Task OnEntryUnfocused()
        {
            // Nothing reaches the database until the index is positive, which needs a non-zero
            // weight and height of the same sign.
            if (!IsBodyMassIndexValid())
            {
                return;
            }

            var bodyMassFromDb = GetTodaysBodyMassIndex();

            if (bodyMassFromDb != null)
            {
                await UpdateBodyMassInDb(bodyMassFromDb);
            }
            else
            {
                await AddBodyMassInDb();
            }
        }

        private void GetBodyMassValuesFromSession()
        {
            // Height is loaded first, so the index stays 0 until weight arrives. For example, a
            // fresh instance with both at 0 and stored values of 1.75 and 70 computes 0, then
            // about 22.86, and saves to the session once.
            GetHeightFromSession();
            GetWeightFromSession();
        }

        private void SaveBodyMassValuesInSession()
        {
            SaveWeightInSession();
            SaveHeightInSession();
            SaveBmiInSession();
        }

        private async Task UpdateBodyMassInDb(BodyMassIndex currentBodyMass)
        {
            // The replacement keeps the existing row's day and year, so it stays keyed to the same
            // date.
            var newBodyMass = new BodyMassIndex()
            {
                DayOfYear = currentBodyMass.DayOfYear,
                Year = currentBodyMass.Year,
                Weight = this._weight,
                Height = this._height
            };

            _bodyMassTable.UpdateItem(currentBodyMass, newBodyMass);
        }

        private async Task AddBodyMassInDb()
        {
            // The date keys come from the local clock cast to short, which is the pair
            // GetTodaysBodyMassIndex matches on.
            var newBodyMass = new BodyMassIndex()
            {
                DayOfYear = (short)DateTime.Now.DayOfYear,
                Year = (short)DateTime.Now.Year,
                Weight = this._weight,
                Height = this._height
            };

            _bodyMassTable.SaveItem(newBodyMass);
        }

        private bool IsBodyMassIndexValid()
        {
            return BodyMassIndex > 0;
        }

        private void CalculateBodyMassIndex()
        {
            // Weight is divided by height squared, and a zero height gives 0 rather than a
            // division by zero. For example, 70 and 1.75 give 70 / 3.0625 ≈ 22.86.
            BodyMassIndex = Height == 0 ? 0 : Weight / (Height * Height);
        }

        private BodyMassIndex GetTodaysBodyMassIndex()
        {
            // Scans every row for the first one whose day of year and year match the current local
            // date.
            return _bodyMassTable.GetItems()
                .FirstOrDefault(i =>
                    i.DayOfYear == DateTime.Now.DayOfYear &&
                    i.Year == DateTime.Now.Year);
        }

        private void GetWeightFromSession()
        {
            Weight = _affiliateSession.GetWeight();
        }

        private void GetHeightFromSession()
        {
            Height = _affiliateSession.GetHeight();
        }

        private void SaveWeightInSession()
        {
            _affiliateSession.SetWeight(Weight);
        }

        private void SaveHeightInSession()
        {
            _affiliateSession.SetHeight(Height);
        }

        private void SaveBmiInSession()
        {
            _affiliateSession.SetBMI(BodyMassIndex);
        }
    }
}
