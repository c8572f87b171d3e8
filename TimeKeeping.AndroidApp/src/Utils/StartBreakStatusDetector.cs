/*
 * Routes a user whose status id is 2 to EndBreakActivity. That is the segment posted when a break
 * starts. The transition packs the user DTO as JSON and copies MainActivity's endpoints, ids,
 * keys, device id and language into extras. It then starts the screen for a result with a slide
 * animation.
 */
using Android.Content;
using Android.Runtime;
using Newtonsoft.Json;
using TimeKeeping.ModelsAndDTOs.DTOs;

namespace TimeKeeping.AndroidApp.Utils
{
    /// <summary>
    /// Keeps every member from being removed by the Xamarin linker.
    /// </summary>
    [Preserve(AllMembers = true)]
    public class StartBreakStatusDetector : IStatusDetector
    {
        public void PerformTransitionToAppropriateActivity(MainActivity mainActivity, UserWithNextPossibleStatesDTO userInformation)
        {
            var intent = new Intent(mainActivity, typeof(EndBreakActivity));
            intent.PutExtra("userInformationJson", JsonConvert.SerializeObject(userInformation));
            intent.PutExtra("baseEndpointAddress", mainActivity.baseEndpointAddress);

            intent.PutExtra("baseEndpointProposalAddress", mainActivity.baseEndpointProposalAddress);
            intent.PutExtra("proposalStatusId", mainActivity.proposalStatusId);

            intent.PutExtra("zoneId", mainActivity.zoneId);

            intent.PutExtra("enableProposals", mainActivity.enableProposals);
            intent.PutExtra("companyId", mainActivity.companyId);
            intent.PutExtra("base64SharedKey", mainActivity.base64SharedKey);
            intent.PutExtra("base64SharedIV", mainActivity.base64SharedIV);
            intent.PutExtra("deviceGuid", mainActivity.deviceGuid);
            intent.PutExtra("deviceLanguage", mainActivity.deviceLanguage);

            // The request code lets MainActivity's OnActivityResult resume when EndBreakActivity
            // finishes.
            mainActivity.StartActivityForResult(intent, mainActivity.changeUserStatusActivityRequestCode);
            mainActivity.OverridePendingTransition(Android.Resource.Animation.SlideInLeft, Android.Resource.Animation.SlideOutRight);
        }

        public bool StatusIsRecognized(int userStatusId)
        {
            return userStatusId.Equals(2);
        }
    }
}
