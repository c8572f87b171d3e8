/*
 * Handles user status id 1 by opening StartBreakEndShiftActivity. The user DTO goes into the
 * intent as JSON, and the main activity's endpoint, proposal, zone, company, key and device
 * settings are copied alongside it as extras. The launch uses the main activity's request code, so
 * the result is reported back to the main activity.
 */
using Android.Content;
using Newtonsoft.Json;
using TimeKeeping.ModelsAndDTOs.DTOs;

namespace TimeKeeping.AndroidApp.Utils
{
    [Android.Runtime.Preserve(AllMembers = true)]
    public class StartShiftStatusDetector : IStatusDetector
    {
        public StartShiftStatusDetector()
        {

        }

        public void PerformTransitionToAppropriateActivity(MainActivity mainActivity, UserWithNextPossibleStatesDTO userInformation)
        {
            Intent intentStartBreakEndShiftActivity = new Intent(mainActivity, typeof(StartBreakEndShiftActivity));
            // The DTO is carried as a JSON string under this key rather than as an object.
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

            // The main activity's request code tags the result, so the main activity can match it
            // when the new screen finishes.
            mainActivity.StartActivityForResult(intentStartBreakEndShiftActivity, mainActivity.changeUserStatusActivityRequestCode);
            // This call must come right after the launch to change its animation: the new screen
            // slides in from the left while the main one slides out right.
            mainActivity.OverridePendingTransition(Android.Resource.Animation.SlideInLeft, Android.Resource.Animation.SlideOutRight);
        }

        public bool StatusIsRecognized(int userStatusId)
        {
            // Only status id 1 is handled here; any other id returns false.
            return userStatusId.Equals(1);
        }
    }
}
