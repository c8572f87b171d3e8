/*
 * Shows the start-shift screen, with optional buttons for the proposal screens. Pressing Start
 * Shift only calls LaunchCameraAndTakePicture; the real work happens in OnActivityResult. On a
 * non-canceled result, OnActivityResult disables the button and posts to a startShift URL built
 * from the inherited user, company and zone data. My Proposals shows a toast, waits thirty seconds
 * and then opens the proposal list, unless the activity is finishing by then.
 */
using System;
using System.Threading.Tasks;
using Android;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Widget;
using System.Net.Http;
using Android.Content.PM;
using Android.Graphics;
using Android.Provider;
using Android.Support.V4.App;
using Android.Views;
using Java.IO;
using Java.Util;
using Newtonsoft.Json;
using File = Java.IO.File;

namespace TimeKeeping.AndroidApp
{
    [Activity(Label = "@string/app_name")]
    public class StartShiftActivity : BaseActivity
    {

        /// <summary>
        /// Kept as a field so that OnActivityResult can disable it once a result arrives.
        /// </summary>
        private Button startShiftButton;

        private Button addProposalButton;

        private Button myProposalsButton;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.start_shift_activity);

            startShiftButton = FindViewById<Button>(Resource.Id.button_start_shift);
            startShiftButton.Text = translationHelper.GetTranslationForKeyForSelectedLanguage("StartShift", deviceLanguage);

            startShiftButton.Click += StartShiftButton_Click;

            // This layout uses the loadingSpinner2 id, but the view is still stored in the
            // inherited loadingSpinner field.
            loadingSpinner = FindViewById<ProgressBar>(Resource.Id.loadingSpinner2);
            loadingSpinner.Visibility = ViewStates.Invisible;

            var textViewHello = FindViewById<TextView>(Resource.Id.textViewHelloUsername);
            // Uses the Welcome key, where the break screen uses WelcomeBack. The three strings are
            // joined without separators.
            textViewHello.Text = translationHelper.GetTranslationForKeyForSelectedLanguage("Hello", deviceLanguage) + userInformation.Firstname + translationHelper.GetTranslationForKeyForSelectedLanguage("Welcome", deviceLanguage);

            var instruction = FindViewById<TextView>(Resource.Id.instruction);
            instruction.Text = translationHelper.GetTranslationForKeyForSelectedLanguage("StartShiftInstruction", deviceLanguage);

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

            // A canceled result sends nothing and leaves Start Shift enabled.
            if (resultCode.Equals(Result.Canceled))
            {
                return;
            }

            // Disabled before the post, so the button cannot be pressed again while the request
            // runs.
            startShiftButton.Enabled = false;

            // Example: with base "B/", code "A1", companyId 5, zoneId 7 and NextShiftIsDoubleShift
            // true, the URL is "B/user/A1/5/7/true/startShift". bool.ToString() gives "True",
            // which is why ToLower is applied.
            var endpointAddress = baseEndpointAddress + "user/" + userInformation.UserAuthorizationCode + "/"
                + companyId + "/" + zoneId + "/" + userInformation.NextShiftIsDoubleShift.ToString().ToLower() + "/startShift";

            PerformPostOperationToServer(endpointAddress);
        }

        private void StartShiftButton_Click(object sender, EventArgs e)
        {
            // No choice is recorded; OnActivityResult always builds the same startShift URL.
            LaunchCameraAndTakePicture();
        }

        private void AddProposalButton_Click(object sender, EventArgs e)
        {
            Intent intent = new Intent(this, typeof(AddProposalActivity));
            // Forwards the inherited connection settings as extras; companyId is sent as a string.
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

        private async void MyProposalButton_Click(object sender, EventArgs e)
        {
            Toast toast = Toast.MakeText(this, translationHelper.GetTranslationForKeyForSelectedLanguage("WaitProcessing", deviceLanguage), ToastLength.Long);
            toast.SetGravity(GravityFlags.Center, 0, 0);
            toast.Show();

            // 30000 ms is 30 seconds. The await resumes on the UI thread, which is where
            // IsFinishing and StartActivity are then called.
            await Task.Delay(30000);
            // The worker may have left this screen while waiting; the next one must not get it.
            if (IsFinishing)
            {
                return;
            }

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
