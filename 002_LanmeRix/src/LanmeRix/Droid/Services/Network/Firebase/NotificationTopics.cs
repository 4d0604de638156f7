/*
 * Subscribes and unsubscribes the device to Firebase messaging topics by name; the returned tasks
 * are not awaited.
 */
using Firebase.Messaging;
using LanmeRix.Services.Network.Firebase;

namespace LanmeRix.Droid.Services.Network.Firebase
{
    class NotificationTopics : INotificationTopics
    {
        public void SubscribeToTopic(string topic)
        {
            FirebaseMessaging.Instance.SubscribeToTopic(topic);
        }

        public void UnsubscribeFromTopic(string topic)
        {
            FirebaseMessaging.Instance.UnsubscribeFromTopic(topic);
        }
    }
}
