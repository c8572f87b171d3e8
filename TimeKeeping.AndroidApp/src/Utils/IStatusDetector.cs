/*
 * Declares how a handler tests a user status id and opens the matching activity.
 */
using TimeKeeping.ModelsAndDTOs.DTOs;

namespace TimeKeeping.AndroidApp.Utils
{
    [Android.Runtime.Preserve(AllMembers = true)]
    public interface IStatusDetector
    {
        bool StatusIsRecognized(int userStatusId);
        void PerformTransitionToAppropriateActivity(MainActivity mainActivity, UserWithNextPossibleStatesDTO userInformation);
    }
}
