using LanmeRix.ExtensionMethods;
using Realms;
using System;

namespace LanmeRix.Database.Tables
{
    /// <summary>
    /// Realm requires a parameterless constructor. This class declares no primary key, so storing
    /// the same notice twice keeps two separate rows.
    /// </summary>
    public class Notification:RealmObject
    {
        #region Propiedades

        public string Title { get; set; }
        public string Description { get; set; }

        /// <summary>
        /// Almacena el DateTime del servidor.
        /// </summary>
        public long DateTimeTicks { get; set; } //DateTime

        /// <summary>
        /// Devuelve la fecha convertida en string.
        /// </summary>
        [Ignored]
        public string DateTimeString
        {
            // This value is worked out from the ticks on every read. It is marked Ignored, so
            // Realm never stores it, and it always follows DateTimeTicks.
            get { return DateTimeTicks.GetDateTimeString(); }
        }

        /// <summary>
        /// 0: no leido - 1: leido
        /// </summary>
        public short Status { get; set; }

        /// <summary>
        /// Ligar a liga
        /// </summary>
        public string ActionUrl { get; set; }

        /// <summary>
        /// Imagen que se muestra en la descripcion.
        /// </summary>
        public string ImageUrl { get; set; }

        /// <summary>
        /// Ligar a liga del titulo.
        /// </summary>
        public string TitleUrl { get; set; }

        /// <summary>
        /// Ligar a liga de la descripcion.
        /// </summary>
        public string DescriptionUrl { get; set; }

        /// <summary>
        /// Evento de navegación que se ejecutará al presionar Title:
        /// 0: No hay navegación.
        /// 1: Navegación a tab específico:
        /// 2: Navegación a página específica:
        /// </summary>
        public int TypeNotification { get; set; }

        #endregion Propiedades

        /// <summary>
        /// Valores de Status: archivada por debajo de no leída y leída.
        /// </summary>
        public enum NotificationStatus : short
        {
            Archived = -1,
            Unread = 0,
            Read = 1
        }
    }

    /// <summary>
    /// Valores de Status como constantes, para compararlos con el short guardado.
    /// </summary>
    public static class NotificationState
    {
        public const short Archived = (short)Notification.NotificationStatus.Archived;
        public const short Unread = (short)Notification.NotificationStatus.Unread;
        public const short Read = (short)Notification.NotificationStatus.Read;
    }
}
