/*
 * Lets a worker choose between starting a break and ending the shift, with optional buttons for
 * the proposal screens. Either button records its choice in userStartedBreak and then calls
 * LaunchCameraAndTakePicture. When an activity started for a result comes back with a non-canceled
 * result, OnActivityResult disables both buttons. It then posts to a URL whose last segment is
 * taken from that flag. The flag survives recreation of the activity through OnSaveInstanceState
 * and OnCreate. Endpoints, ids, keys, the user DTO and the translation helper are inherited from
 * BaseActivity, not set here.
 */
using System;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Widget;
using System.Text;
using Android.Views;
using Newtonsoft.Json;

namespace TimeKeeping.AndroidApp
{
    [Activity(Label = "@string/app_name")]
    public class StartBreakEndShiftActivity : BaseActivity
    {
        private Button startBreakButton;

        /// <summary>
        /// Kept as a field, like startBreakButton, so that OnActivityResult can disable both
        /// buttons later.
        /// </summary>
        private Button endShiftButton;

        /// <summary>
        /// True when Start Break was the last button pressed and false after End Shift.
        /// CreateEndpointUrl turns it into status segment 2 or 4.
        /// </summary>
        private bool userStartedBreak;

        private Button addProposalButton;

        private Button myProposalsButton;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.start_break_end_shift_activity);

            // Recreated while the camera was open: the button the worker pressed still decides.
            userStartedBreak = savedInstanceState?.GetBoolean("userStartedBreak") ?? false;

            loadingSpinner = FindViewById<ProgressBar>(Resource.Id.loadingSpinner);
            // Invisible keeps the spinner's layout space, so showing it later does not shift the
            // other views.
            loadingSpinner.Visibility = ViewStates.Invisible;

            var textViewHelloUsername = FindViewById<TextView>(Resource.Id.textViewHelloUsername);
            // The three strings are joined with no separator, so any spacing around the first name
            // has to come from the translations.
            textViewHelloUsername.Text = translationHelper.GetTranslationForKeyForSelectedLanguage("Hello", deviceLanguage) + userInformation.Firstname + translationHelper.GetTranslationForKeyForSelectedLanguage("WelcomeBack", deviceLanguage);

            var instructions = FindViewById<TextView>(Resource.Id.instructionTextView);
            instructions.Text = translationHelper.GetTranslationForKeyForSelectedLanguage("StartBreakEndShiftInstructions", deviceLanguage);

            startBreakButton = FindViewById<Button>(Resource.Id.button_start_break);
            startBreakButton.Text = translationHelper.GetTranslationForKeyForSelectedLanguage("StartBreak", deviceLanguage);
            startBreakButton.Click += StartBreaktButton_Click;

            endShiftButton = FindViewById<Button>(Resource.Id.button_end_shift);
            endShiftButton.Text = translationHelper.GetTranslationForKeyForSelectedLanguage("EndShift", deviceLanguage);
            endShiftButton.Click += EndShiftButton_Click;

            addProposalButton = FindViewById<Button>(Resource.Id.add_proposal_button);
            addProposalButton.Text = translationHelper.GetTranslationForKeyForSelectedLanguage("AddProposal", deviceLanguage);
            addProposalButton.Click += AddProposalButton_Click;

            myProposalsButton = FindViewById<Button>(Resource.Id.my_proposals_button);
            myProposalsButton.Text = translationHelper.GetTranslationForKeyForSelectedLanguage("MyProposals", deviceLanguage);
            myProposalsButton.Click += MyProposalButton_Click;

            // Defaults to false, so a caller that leaves out this extra gets both proposal buttons
            // hidden.
            var enableProposal = Intent.GetBooleanExtra("enableProposals", false);

            if (!enableProposal)
            {
                addProposalButton.Visibility = ViewStates.Invisible;
                myProposalsButton.Visibility = ViewStates.Invisible;
            }
        }

        protected override void OnActivityResult(int requestCode, [GeneratedEnum] Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);

            // A canceled result leaves the buttons enabled and sends nothing. Any other result
            // code posts the status change, whatever the requestCode.
            if (resultCode.Equals(Result.Canceled))
            {
                return;
            }

            // Update the user's status
            // -----------------------
            // Disable the Start Break button and place it in a 'locked up' status, to give
            // the user immediate feedback. Without this, a viable alternative would be to
            // perform a new GET call...
            startBreakButton.Enabled = false;
            endShiftButton.Enabled = false;

            // The URL is built only now, so it uses the userStartedBreak value restored in
            // OnCreate if the activity was recreated while the other activity was open.
            PerformPostOperationToServer(CreateEndpointUrl());
        }

        protected override void OnSaveInstanceState(Bundle outState)
        {
            base.OnSaveInstanceState(outState);
            // This key must match the one read in OnCreate. Otherwise a recreated activity falls
            // back to false and posts the end-shift segment.
            outState.PutBoolean("userStartedBreak", userStartedBreak);
        }

        /// <summary>
        /// Example: with base "B/", code "A1", companyId 5, zoneId 7, ShiftId 12 and a started
        /// break, the result is "B/user/A1/5/7/12/2". The base is appended as it is, so it must end
        /// with a slash.
        /// </summary>
        private string CreateEndpointUrl()
        {
            var sb = new StringBuilder();

            sb.Append(baseEndpointAddress)
                .Append("user/")
                .Append(userInformation.UserAuthorizationCode)
                .Append("/")
                .Append(companyId)
                .Append("/")
                .Append(zoneId)
                .Append("/")
                .Append(userInformation.ShiftId)
                .Append("/");

            if (userStartedBreak)
            {
                sb.Append("2"); // Awaiting End Break
            }
            else
            {
                sb.Append("4"); // Awaiting Expiration
            }

            return sb.ToString();
        }

        private void StartBreaktButton_Click(object sender, EventArgs e)
        {
            // Set before launching because the value is read only later, in OnActivityResult, to
            // choose the status segment.
            userStartedBreak = true;
            LaunchCameraAndTakePicture();
        }

        private void EndShiftButton_Click(object sender, EventArgs e)
        {
            // End Shift maps to segment 4 in CreateEndpointUrl.
            userStartedBreak = false;
            LaunchCameraAndTakePicture();
        }

        private void AddProposalButton_Click(object sender, EventArgs e)
        {
            // Forwards the inherited connection settings as extras; companyId is sent as a string
            // here.
            Intent intent = new Intent(this, typeof(AddProposalActivity));
            intent.PutExtra("endpointProposal", baseEndpointProposalAddress);
            intent.PutExtra("proposalStatusId", proposalStatusId);
            intent.PutExtra("userAuthorizationCode", userAuthCode);
            intent.PutExtra("companyId", companyId.ToString());
            intent.PutExtra("base64SharedKey", base64SharedKey);
            intent.PutExtra("base64SharedIV", base64SharedIV);
            intent.PutExtra("deviceGuid", deviceGuid);
            intent.PutExtra("deviceLanguage", deviceLanguage);
            this.StartActivity(intent);

        }

        private void MyProposalButton_Click(object sender, EventArgs e)
        {
            // The proposals screen opens right after the toast, without the delay used in
            // StartShiftActivity.
            Toast toast = Toast.MakeText(this, translationHelper.GetTranslationForKeyForSelectedLanguage("WaitProcessing", deviceLanguage), ToastLength.Long);
            toast.SetGravity(GravityFlags.Center, 0, 0);
            toast.Show();

            Intent intent = new Intent(this, typeof(MyProposalsActivity));
            intent.PutExtra("endpointProposal", baseEndpointProposalAddress);
            intent.PutExtra("proposalStatusId", proposalStatusId);
            intent.PutExtra("userAuthorizationCode", userAuthCode);
            intent.PutExtra("companyId", companyId.ToString());
            intent.PutExtra("base64SharedKey", base64SharedKey);
            intent.PutExtra("base64SharedIV", base64SharedIV);
            intent.PutExtra("deviceGuid", deviceGuid);
            intent.PutExtra("deviceLanguage", deviceLanguage);
            this.StartActivity(intent);

        }
    }
}
