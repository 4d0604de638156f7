/*
 * Hands appointment reminders to a calendar app. Each method builds an insert intent for the
 * calendar events provider, with a title, a Spanish description and a one-hour event that ends at
 * the appointment time. Before starting the intent, it asks the current activity's package manager
 * whether any app can handle it, and shows a toast when none can. The two methods differ only in
 * how they get the appointment time and text.
 */
using System;
using Android.Content;
using Android.Widget;
using LanmeRix.ExtensionMethods;
using LanmeRix.Models.NetworkResponses;
using LanmeRix.Services.Calendar;
using Plugin.CurrentActivity;

namespace LanmeRix.Droid.Services.Calendar
{
    public class CalendarService : ICalendarService
    {
        public void AddAppointment(AgendaAppointment appointment)
        {
            var intent = new Intent(Intent.ActionInsert);

            // FechaCita holds DateTime ticks. Its Value is read without a check, so the event ends
            // at the appointment and starts one hour earlier: an appointment at 10:00 gives an
            // event from 09:00 to 10:00.
            var ticks = appointment.FechaCita.Value;
            var begin = new DateTime(ticks).AddHours(-1);
            var stop = new DateTime(ticks);

            var description = $"{appointment.NombreAfiliado} tienes una cita a las {stop.GetTimeString()} en {appointment.NombreUnidad} con {appointment.NombreMedico}";

            intent.PutExtra("title", "Recordatorio de cita médica para " + appointment.NombreAfiliado);
            intent.PutExtra("description", description);
            // Start and end are each written under two keys, dtstart/beginTime and endTime/dtend,
            // so an app that reads either key gets the same times. The MillisSinceEpoch extension
            // does the conversion.
            intent.PutExtra("dtstart", begin.MillisSinceEpoch());
            intent.PutExtra("beginTime", begin.MillisSinceEpoch());
            intent.PutExtra("endTime", stop.MillisSinceEpoch());
            intent.PutExtra("dtend", stop.MillisSinceEpoch());
            intent.PutExtra("allowedReminders", true);
            intent.PutExtra("hasAlarm", true);
            // Asks for an alarm with a 60-minute reminder; whether these extras are used depends
            // on the calendar app.
            intent.PutExtra("minutes", 60);
            // The events content URI makes this an insert of a calendar event, which the query
            // below resolves.
            intent.SetData(Android.Provider.CalendarContract.Events.ContentUri);

            var activity = CrossCurrentActivity.Current.Activity;

            // Android 13 replaced the int-flag overload with ResolveInfoFlags. Both ask for
            // MatchDefaultOnly, so only a handler that StartActivity will launch is listed.
            var resolvedActivities = Android.OS.Build.VERSION.SdkInt < Android.OS.BuildVersionCodes.Tiramisu ?
                activity.PackageManager.QueryIntentActivities(intent, Android.Content.PM.PackageInfoFlags.MatchDefaultOnly) :
                activity.PackageManager.QueryIntentActivities(intent, Android.Content.PM.PackageManager.ResolveInfoFlags.Of((long)Android.Content.PM.PackageInfoFlags.MatchDefaultOnly));

            // StartActivity throws when no activity can handle the intent, so it runs only when
            // the query found one.
            if (resolvedActivities.Count > 0)
            {
                CrossCurrentActivity.Current.Activity.StartActivity(intent);
            }
            else
            {
                Toast.MakeText(activity, "No cuentas con una app que pueda crear recordatorios", ToastLength.Long).Show();
            }
        }

        /// <summary>
        /// Same flow as AddAppointment, but the time is Fecha plus the parsed sample-collection
        /// start time.
        /// </summary>
        public void AddLaboratoryAppointment(LaboratoryAppointment laboratoryAppointment)
        {
            var intent = new Intent(Intent.ActionInsert);
            // TimeSpan.Parse throws on a null or unparsable string; "07:30" parses to 7 hours 30
            // minutes.
            var timeSpan = TimeSpan.Parse(laboratoryAppointment.HoraInicio_Muestras);

            // Fecha plus 07:30 gives an event from 06:30 to 07:30 on that date.
            var ticks = (laboratoryAppointment.Fecha.Add(timeSpan)).Ticks;
            var begin = new DateTime(ticks).AddHours(-1);
            var stop = new DateTime(ticks);

            var description = $"{laboratoryAppointment.NombreAfiliado} Tienes toma de muestras para laboratorio. Hora de inicio de toma de muestras: {laboratoryAppointment.HoraInicio_Muestras} en la unidad médica: {laboratoryAppointment.Unidad_Ori_Desc}.";

            intent.PutExtra("title", "Recordatorio de cita médica para " + laboratoryAppointment.NombreAfiliado);
            intent.PutExtra("description", description);
            intent.PutExtra("dtstart", begin.MillisSinceEpoch());
            intent.PutExtra("beginTime", begin.MillisSinceEpoch());
            intent.PutExtra("endTime", stop.MillisSinceEpoch());
            intent.PutExtra("dtend", stop.MillisSinceEpoch());
            intent.PutExtra("allowedReminders", true);
            intent.PutExtra("hasAlarm", true);
            intent.PutExtra("minutes", 60);
            intent.SetData(Android.Provider.CalendarContract.Events.ContentUri);

            var activity = CrossCurrentActivity.Current.Activity;

            // Same version-dependent lookup as in AddAppointment.
            var resolvedActivities = Android.OS.Build.VERSION.SdkInt < Android.OS.BuildVersionCodes.Tiramisu ?
                activity.PackageManager.QueryIntentActivities(intent, Android.Content.PM.PackageInfoFlags.MatchDefaultOnly) :
                activity.PackageManager.QueryIntentActivities(intent, Android.Content.PM.PackageManager.ResolveInfoFlags.Of((long)Android.Content.PM.PackageInfoFlags.MatchDefaultOnly));

            if (resolvedActivities.Count > 0)
            {
                CrossCurrentActivity.Current.Activity.StartActivity(intent);
            }
            else
            {
                Toast.MakeText(activity, "No cuentas con una app que pueda crear recordatorios", ToastLength.Long).Show();
            }
        }
    }
}
