using System;
using Android.App;
using Android.Content;
using Android.Hardware;
using Android.OS;
using AndroidX.Core.App;
using LanmeRix.Database.Helpers;
using LanmeRix.Database.Tables;

namespace LanmeRix.Droid.StepCounter
{
    /// <summary>
    /// Foreground service that listens to the step counter sensor and adds the steps to today's
    /// row of the StepEntry table, one row a day.
    /// </summary>
    [Service(Exported = false)]
    public class StepCounterService : Service, ISensorEventListener
    {
        private const int NotificationId = 2001;
        private const string ChannelId = "id_contador_pasos";

        private readonly ITableHelper<StepEntry> _steps = new TableHelper<StepEntry>();

        /// <summary>
        /// The sensor's last reading; it counts the steps since the phone started, so only its
        /// growth is added.
        /// </summary>
        private long _lastReading = -1;

        /// <summary>
        /// Listens once for the service's life; later starts of the running service only keep it in
        /// the foreground.
        /// </summary>
        public override void OnCreate()
        {
            base.OnCreate();
            var sensorManager = (SensorManager)GetSystemService(SensorService);
            sensorManager.RegisterListener(this, sensorManager.GetDefaultSensor(SensorType.StepCounter), SensorDelay.Normal);
        }

        public override StartCommandResult OnStartCommand(Intent intent, StartCommandFlags flags, int startId)
        {
            // Started in the foreground from API 26, so it must show its notification at once.
            if (Build.VERSION.SdkInt >= BuildVersionCodes.O)
            {
                MainApplication.CreateNotificationChannel(this, ChannelId, "Contador de pasos");
            }

            StartForeground(NotificationId, new NotificationCompat.Builder(this, ChannelId)
                .SetContentTitle("Contador de pasos")
                .SetContentText("Contando tus pasos del día")
                .SetSmallIcon(Resource.Drawable.drasanix2019_logo_2x)
                .Build());
            return StartCommandResult.Sticky;
        }

        public override void OnDestroy()
        {
            ((SensorManager)GetSystemService(SensorService)).UnregisterListener(this);
            base.OnDestroy();
        }

        public override IBinder OnBind(Intent intent)
        {
            return new StepServiceBinder(this);
        }

        /// <summary>
        /// A reading lower than the last one means the phone restarted and counts from 0 again.
        /// </summary>
        public void OnSensorChanged(SensorEvent e)
        {
            var reading = (long)e.Values[0];
            if (_lastReading >= 0)
            {
                AddSteps(reading >= _lastReading ? reading - _lastReading : reading);
            }

            _lastReading = reading;
        }

        public void OnAccuracyChanged(Sensor sensor, SensorStatus accuracy)
        {
        }

        private void AddSteps(long steps)
        {
            var today = DateTime.Today;
            var entry = StepCounterUtils.GetTodaysEntry(_steps);
            if (entry == null)
            {
                _steps.SaveItem(new StepEntry { Steps = steps, DayOfYear = (short)today.DayOfYear, Year = (short)today.Year });
            }
            else
            {
                _steps.UpdateItem(entry, new StepEntry { Steps = entry.Steps + steps, DayOfYear = entry.DayOfYear, Year = entry.Year });
            }
        }
    }
}
