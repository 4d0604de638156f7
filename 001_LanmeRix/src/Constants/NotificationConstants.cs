/*
 * Fixed notification IDs, plus string keys that each name one notification field: ID, title, body,
 * image and action.
 */
namespace LanmeRix.Constants
{
    public static class NotificationConstants
    {
        /// <summary>
        /// -1 lies apart from the positive IDs below, so it can mark a missing ID.
        /// </summary>
        public const int ID_INVALID = -1;
        public const int ID_AFFILIATE_APPOINTMENT = 1001;
        public const int ID_NOTIFICATION = 1002;

        public const string EXTRA_ID = "Notification_Id";
        public const string EXTRA_TITLE = "Notification_Title";
        public const string EXTRA_BODY = "Notification_Body";
        public const string EXTRA_IMAGE = "Notification_Image";
        public const string EXTRA_ACTION = "Notification_Action";
    }
}
