/*
 * Requests orientation changes by sending MessagingCenter messages with itself as sender; they
 * take effect only through a subscriber.
 */
using LanmeRix.Services.Orientation;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace LanmeRix.Droid.Services.Orientation
{
    [Preserve(AllMembers = true)]
    public class OrientationService : IOrientationService
    {
        public void ForceLandscape()
        {
            MessagingCenter.Send(this, "allowLandScapePortrait");
        }

        public void ForcePortrait()
        {
            MessagingCenter.Send(this, "preventLandScape");
        }
    }
}
