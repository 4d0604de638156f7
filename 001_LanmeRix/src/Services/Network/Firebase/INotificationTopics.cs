/*
 * Subscribes to or unsubscribes from a named push notification topic.
 */
namespace LanmeRix.Services.Network.Firebase
{
    public interface INotificationTopics
    {
        void SubscribeToTopic(string topic);
        void UnsubscribeFromTopic(string topic);
    }
}
