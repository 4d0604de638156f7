// Plain stand-in for Mono.Android's Android.Hardware sensors. The phone has a step counter only
// when the setting (environment variable) LANMERIX_STEPS gives the steps walked since it started:
// a listener then hears the counter at 0 and at that number, as after walking them.
using System;
using System.Collections.Generic;

namespace Android.Hardware
{
    /// <summary>Kinds of sensor.</summary>
    public enum SensorType
    {
        /// <summary>Steps since the phone started.</summary>
        StepCounter = 19
    }

    /// <summary>How often readings are wanted.</summary>
    public enum SensorDelay
    {
        /// <summary>The normal rate.</summary>
        Normal = 3
    }

    /// <summary>How far readings can be trusted.</summary>
    public enum SensorStatus
    {
        /// <summary>Fully.</summary>
        AccuracyHigh = 3
    }

    /// <summary>A sensor of the phone.</summary>
    public sealed class Sensor : Java.Lang.Object
    {
        internal Sensor(SensorType type)
        {
            Type = type;
        }

        /// <summary>Gets the kind of sensor.</summary>
        public SensorType Type { get; }
    }

    /// <summary>A reading.</summary>
    public sealed class SensorEvent : Java.Lang.Object
    {
        internal SensorEvent(Sensor sensor, float value)
        {
            Sensor = sensor;
            Values = new List<float> { value };
        }

        /// <summary>Gets the sensor read.</summary>
        public Sensor Sensor { get; }

        /// <summary>Gets the values read.</summary>
        public IList<float> Values { get; }
    }

    /// <summary>Hears a sensor's readings.</summary>
    public interface ISensorEventListener
    {
        /// <summary>A new reading.</summary>
        void OnSensorChanged(SensorEvent e);

        /// <summary>The accuracy changed.</summary>
        void OnAccuracyChanged(Sensor sensor, SensorStatus accuracy);
    }

    /// <summary>The phone's sensors.</summary>
    public sealed class SensorManager : Java.Lang.Object
    {
        internal static readonly SensorManager Shared = new SensorManager();

        private SensorManager()
        {
        }

        /// <summary>Gets the sensor of a kind, or null when the phone has none.</summary>
        public Sensor GetDefaultSensor(SensorType type) =>
            type == SensorType.StepCounter && StepsWalked() != null ? new Sensor(type) : null;

        /// <summary>Starts hearing a sensor: the step counter reads 0, then the steps walked.</summary>
        public bool RegisterListener(ISensorEventListener listener, Sensor sensor, SensorDelay rate)
        {
            if (sensor == null)
            {
                return false;
            }

            listener.OnSensorChanged(new SensorEvent(sensor, 0));
            listener.OnSensorChanged(new SensorEvent(sensor, StepsWalked().Value));
            return true;
        }

        /// <summary>Stops hearing every sensor.</summary>
        public void UnregisterListener(ISensorEventListener listener)
        {
        }

        private static long? StepsWalked() =>
            long.TryParse(Environment.GetEnvironmentVariable("LANMERIX_STEPS"), out var steps) ? steps : (long?)null;
    }
}
