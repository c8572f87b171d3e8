/*
 * Routes a user whose status id is 3 to StartBreakEndShiftActivity. StatusIsRecognized matches
 * only that id. PerformTransitionToAppropriateActivity serializes the user DTO to JSON and copies
 * MainActivity's endpoints, zone, company, proposal settings, keys, device id and language into
 * extras. It then starts the screen for a result and applies a slide animation.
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
    public class EndBreakStatusDetector : IStatusDetector
    {
        public void PerformTransitionToAppropriateActivity(MainActivity mainActivity, UserWithNextPossibleStatesDTO userInformation)
        {
            var intentStartBreakEndShiftActivity = new Intent(mainActivity, typeof(StartBreakEndShiftActivity));
            // Serialized because the DTO travels in the Intent as a string extra.
            intentStartBreakEndShiftActivity.PutExtra("userInformationJson", JsonConvert.SerializeObject(userInformation));
            intentStartBreakEndShiftActivity.PutExtra("baseEndpointAddress", mainActivity.baseEndpointAddress);

            intentStartBreakEndShiftActivity.PutExtra("baseEndpointProposalAddress", mainActivity.baseEndpointProposalAddress);
            intentStartBreakEndShiftActivity.PutExtra("proposalStatusId", mainActivity.proposalStatusId);

            intentStartBreakEndShiftActivity.PutExtra("zoneId", mainActivity.zoneId);

            intentStartBreakEndShiftActivity.PutExtra("enableProposals", mainActivity.enableProposals);
            intentStartBreakEndShiftActivity.PutExtra("companyId", mainActivity.companyId);
            intentStartBreakEndShiftActivity.PutExtra("base64SharedKey", mainActivity.base64SharedKey);
            intentStartBreakEndShiftActivity.PutExtra("base64SharedIV", mainActivity.base64SharedIV);
            intentStartBreakEndShiftActivity.PutExtra("deviceGuid", mainActivity.deviceGuid); 
            intentStartBreakEndShiftActivity.PutExtra("deviceLanguage", mainActivity.deviceLanguage);

            // Started with changeUserStatusActivityRequestCode, so MainActivity's OnActivityResult
            // gets control back when the screen finishes.
            mainActivity.StartActivityForResult(intentStartBreakEndShiftActivity, mainActivity.changeUserStatusActivityRequestCode);
            // Must directly follow the start call, because it sets the animation for that
            // transition.
            mainActivity.OverridePendingTransition(Android.Resource.Animation.SlideInLeft, Android.Resource.Animation.SlideOutRight);
        }

        public bool StatusIsRecognized(int userStatusId)
        {
            return userStatusId.Equals(3);
        }
    }
}
