/*
 * Routes a user whose status id is 4 to StartShiftActivity. That is the segment posted when a
 * shift ends, so the worker lands back on the start-shift screen. The transition sends the user
 * DTO as JSON plus MainActivity's endpoints, ids, keys, device id and language as extras. It then
 * starts the screen for a result using MainActivity's request code and a slide animation.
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
    public class EndShiftStatusDetector : IStatusDetector
    {
        public void PerformTransitionToAppropriateActivity(MainActivity mainActivity, UserWithNextPossibleStatesDTO userInformation)
        {
            var intentStartShiftActivity = new Intent(mainActivity, typeof(StartShiftActivity));
            intentStartShiftActivity.PutExtra("userInformationJson", JsonConvert.SerializeObject(userInformation));
            intentStartShiftActivity.PutExtra("baseEndpointAddress", mainActivity.baseEndpointAddress);

            intentStartShiftActivity.PutExtra("baseEndpointProposalAddress", mainActivity.baseEndpointProposalAddress);
            intentStartShiftActivity.PutExtra("proposalStatusId", mainActivity.proposalStatusId);

            intentStartShiftActivity.PutExtra("zoneId", mainActivity.zoneId);

            intentStartShiftActivity.PutExtra("enableProposals", mainActivity.enableProposals);
            // companyId is put as it is here; the proposal buttons later forward it as a string.
            intentStartShiftActivity.PutExtra("companyId", mainActivity.companyId); 
            intentStartShiftActivity.PutExtra("base64SharedKey", mainActivity.base64SharedKey);
            intentStartShiftActivity.PutExtra("base64SharedIV", mainActivity.base64SharedIV);
            intentStartShiftActivity.PutExtra("deviceGuid", mainActivity.deviceGuid);
            intentStartShiftActivity.PutExtra("deviceLanguage", mainActivity.deviceLanguage);

            // The request code lets MainActivity's OnActivityResult resume when StartShiftActivity
            // finishes.
            mainActivity.StartActivityForResult(intentStartShiftActivity, mainActivity.changeUserStatusActivityRequestCode);
            mainActivity.OverridePendingTransition(Android.Resource.Animation.SlideInLeft, Android.Resource.Animation.SlideOutRight);
        }

        public bool StatusIsRecognized(int userStatusId)
        {
            return userStatusId.Equals(4);
        }
    }
}
