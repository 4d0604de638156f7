/*
 * One available appointment date, with text forms built by the GetDateAsLongString extension.
 */
using System;
using LanmeRix.ExtensionMethods;

namespace LanmeRix.Models.NetworkResponses
{
    public class AvailableDate : BaseNetworkResponse
    {
        public DateTime Date { get; set; }
        public string DateAsLongString { get { return Date.GetDateAsLongString(); } }
        public string Title
        {
            get
            {
                // The default DateTime marks the no-dates case and shows a fallback message
                // instead of a date.
                if (Date == default(DateTime))
                    return "No se encontraron fechas disponibles";

                return Date.GetDateAsLongString();
            }
        }
    }
}
