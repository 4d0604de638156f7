/*
 * Keeps two medical condition flags in step with the session store and with notification topics.
 * Assigning either flag writes it to the session, then subscribes to or unsubscribes from that
 * condition's topic depending on the new value. The constructor seeds both flags from the session
 * through their setters, so the stored values and matching subscriptions are applied again each
 * time the view model is created.
 */
using LanmeRix.Services.Network.Firebase;
using LanmeRix.Services.Session;

namespace LanmeRix.ViewModels.YourHealthMenu
{
    public class MyMedicalConditionsViewModel : BaseViewModel
    {
        /// <summary>
        /// These topic names are passed to the notification service exactly as written, and
        /// subscribe and unsubscribe must use the same string to pair up.
        /// </summary>
        private const string TopicDiabetes = "Diabetes";
        private const string TopicHipertension = "Hipertension";
        
        private bool _isHipertense;
        private bool _isDiabetic;

        private readonly ISessionService _sessionService;
        private readonly INotificationTopics _notificationTopics;

        public bool IsHipertense
        {
            get => _isHipertense;
            set
            {
                // The follow-up runs whether or not SetValue reports a change, so every assignment
                // writes the session again and repeats the subscription call.
                SetValue(ref _isHipertense, value);
                OnHipertenseValueChanged();
            }
        }

        public bool IsDiabetic
        {
            get => _isDiabetic;
            set
            {
                SetValue(ref _isDiabetic, value);
                OnDiabeticValueChanged();
            }
        }

        public MyMedicalConditionsViewModel(
            ISessionService sessionService,
            INotificationTopics notificationTopics)
        {
            this._sessionService = sessionService;
            this._notificationTopics = notificationTopics;
            // Assigning through the properties rather than the fields triggers the session
            // write-back and topic sync. Both services must already be stored before these two
            // lines run.
            IsHipertense = _sessionService.IsHipertense();
            IsDiabetic = _sessionService.IsDiabetic();
        }

        private void OnHipertenseValueChanged()
        {
            UpdateHipertenseInSession();
            
            if (IsHipertense)
            {
                SubscribeToHipertensionTopic();
            }
            else
            {
                UnsubscribeFromHipertensionTopic();
            }
        }

        private void OnDiabeticValueChanged()
        {
            UpdateDiabeticInSession();
            
            if (IsDiabetic)
            {
                SubscribeToDiabetesTopic();
            }
            else
            {
                UnsubscribeFromDiabetesTopic();
            }
        }

        private void UpdateHipertenseInSession()
        {
            _sessionService.SetIsHipertense(IsHipertense);
        }

        private void UpdateDiabeticInSession()
        {
            _sessionService.SetIsDiabetic(IsDiabetic);
        }

        private void SubscribeToDiabetesTopic()
        {
            _notificationTopics.SubscribeToTopic(TopicDiabetes);
        }

        private void SubscribeToHipertensionTopic()
        {
            _notificationTopics.SubscribeToTopic(TopicHipertension);
        }
        
        private void UnsubscribeFromDiabetesTopic()
        {
            _notificationTopics.UnsubscribeFromTopic(TopicDiabetes);
        }

        private void UnsubscribeFromHipertensionTopic()
        {
            _notificationTopics.UnsubscribeFromTopic(TopicHipertension);
        }
    }
}
