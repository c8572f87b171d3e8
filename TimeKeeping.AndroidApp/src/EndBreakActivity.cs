using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using System.Net.Http;
using System.Net.Http.Headers;
using TimeKeeping.AndroidApp.Utils;
using TimeKeeping.ModelsAndDTOs.DTOs;

namespace TimeKeeping.AndroidApp
{
    /// <summary>
    /// Lets a logged-in worker end a break by taking and uploading a photo, and open the proposal
    /// screens.
    /// </summary>
    [Activity(Label = "@string/app_name")]
    public class EndBreakActivity : BaseActivity
    {
        private Button endBreakButton;

        // button for add proposal
        private Button addProposalButton;

        // button for myProposals
        private Button myProposalsButton;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            // Create your application here
            SetContentView(Resource.Layout.activity_endbreak);

            endBreakButton = FindViewById<Button>(Resource.Id.buttonEndBreak);
            endBreakButton.Text = translationHelper.GetTranslationForKeyForSelectedLanguage("EndBreak", deviceLanguage);
            endBreakButton.Click += EndBreakButton_Click;

            loadingSpinner = this.FindViewById<ProgressBar>(Resource.Id.loadingspinner);
            loadingSpinner.Visibility = Android.Views.ViewStates.Invisible;

            TextView textViewWelcomeBack = FindViewById<TextView>(Resource.Id.textViewWelcomeBack);

            textViewWelcomeBack.Text = translationHelper.GetTranslationForKeyForSelectedLanguage("Hello", deviceLanguage)
                                       + userInformation.Firstname
                                       + translationHelper.GetTranslationForKeyForSelectedLanguage("WelcomeBack", deviceLanguage);

            TextView textViewinstructions = FindViewById<TextView>(Resource.Id.textViewInstructions);
            textViewinstructions.Text = translationHelper.GetTranslationForKeyForSelectedLanguage("EndBreakInstructions", deviceLanguage);

            addProposalButton = FindViewById<Button>(Resource.Id.buttonAddProposal);
            addProposalButton.Text = translationHelper.GetTranslationForKeyForSelectedLanguage("AddProposal", deviceLanguage);
            addProposalButton.Click += AddProposalButton_Click;

            myProposalsButton = FindViewById<Button>(Resource.Id.buttonMyProposals);
            myProposalsButton.Text = translationHelper.GetTranslationForKeyForSelectedLanguage("MyProposals", deviceLanguage);
            myProposalsButton.Click += MyProposalButton_Click;

            // Proposal buttons become invisible but keep their layout space when the
            // "enableProposals" extra is missing or false.
            bool enableProposalsButtons = Intent.GetBooleanExtra("enableProposals", false);
            if (!enableProposalsButtons)
            {
                addProposalButton.Visibility = Android.Views.ViewStates.Invisible;
                myProposalsButton.Visibility = Android.Views.ViewStates.Invisible;
            }
        }

        /// <summary>
        /// Here only the camera is launched
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void EndBreakButton_Click(object sender, System.EventArgs e)
        {
            LaunchCameraAndTakePicture();
        }

        /// <summary>
        /// Second part of the above method
        /// After taking the picture, BaseActivity saves the picture bytes into imageBytes
        /// Then we do a multipart POST request to the server
        /// </summary>
        /// <param name="requestCode"></param>
        /// <param name="resultCode"></param>
        /// <param name="data"></param>
        protected override void OnActivityResult(int requestCode, [GeneratedEnum] Android.App.Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);

            // if the user canceled taking a picture, then don't do anything
            if (resultCode.Equals(Android.App.Result.Canceled))
            {
                return;
            }

            // Disabled so a second tap cannot start a second upload while the first is running.
            endBreakButton.Enabled = false;
            PerformPostOperationToServer(CreateEndpointUrl());
        }

        /// <summary>
        /// Processor URL is built in the following format:
        /// 
        /// http://localhost:64352/api/user/cod-angajat/companyId/zoneId/shiftId/status
        /// </summary>
        /// <returns></returns>
        private string CreateEndpointUrl()
        {
            System.Text.StringBuilder endpointUrlBuilder = new System.Text.StringBuilder();
            endpointUrlBuilder.Append(baseEndpointAddress).
                               Append("user/").
                               Append(userInformation.UserAuthorizationCode).
                               Append("/").
                               Append(companyId).
                               Append("/").
                               Append(zoneId).
                               Append("/").
                               Append(userInformation.ShiftId).
                               Append("/3");

            return endpointUrlBuilder.ToString();
        }

        /// <summary>
        /// Redirects the user to the AddProposalActivity
        /// If the user lands in AddProposalActivity, then the user add a proposal into the server
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void AddProposalButton_Click(object sender, System.EventArgs e)
        {
            // The proposal screen gets its settings only from these extras, so every key it reads
            // must be set here.
            var intent = new Intent(this, typeof(AddProposalActivity));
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

        /// <summary>
        /// Redirects the user to the MyProposalsActivity
        /// In this activity, the user is able to select a proposal and see its details
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MyProposalButton_Click(object sender, System.EventArgs e)
        {
            // A long toast tells the user to wait while the proposals screen loads.
            Toast toast = Toast.MakeText(this, translationHelper.GetTranslationForKeyForSelectedLanguage("WaitProcessing", deviceLanguage), ToastLength.Long);
            toast.SetGravity(Android.Views.GravityFlags.Center, 0, 0);
            toast.Show();

            var intent = new Intent(this, typeof(MyProposalsActivity));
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
