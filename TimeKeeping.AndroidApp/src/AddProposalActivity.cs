using System;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Widget;
using Proposals.ModelsAndDTOs.Models;
using TimeKeeping.AndroidApp.Utils;

namespace TimeKeeping.AndroidApp
{
    /// <summary>
    /// Lets a worker write a proposal, with an optional link and photo, and send it to the proposals
    /// server.
    /// </summary>
    [Activity(Label = "@string/app_name")]
    public class AddProposalActivity : Activity
    {
        // set by WebViewClientFragment when the worker saves a link
        public string webLink;

        //variables recieved in intent
        private string endpointProposal;
        private string proposalStatusId;
        private string userAuthorizationCode;
        private string companyId;
        private string deviceLanguage;

        private RestHelper restHelper;
        private TranslationHelper translationHelper;

        private EditText editTextCurrentSituation;
        private EditText editTextProposal;
        private ImageView imageViewProposalPhoto;
        private Button sendProposalButton;

        // needed for taking photos
        private Java.IO.File _file;
        private byte[] photoBytes;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            translationHelper = new TranslationHelper();

            base.OnCreate(savedInstanceState);

            endpointProposal = Intent.GetStringExtra("endpointProposal");
            proposalStatusId = Intent.GetStringExtra("proposalStatusId");
            userAuthorizationCode = Intent.GetStringExtra("userAuthorizationCode");
            companyId = Intent.GetStringExtra("companyId");
            deviceLanguage = Intent.GetStringExtra("deviceLanguage");

            restHelper = new RestHelper
            {
                DeviceGuid = Intent.GetStringExtra("deviceGuid"),
                Base64SharedIV = Intent.GetStringExtra("base64SharedIV"),
                Base64SharedKey = Intent.GetStringExtra("base64SharedKey")
            };

            // Recreated while the camera was open: the photo's file and the saved link stay.
            if (savedInstanceState?.GetString("photoPath") != null)
            {
                _file = new Java.IO.File(savedInstanceState.GetString("photoPath"));
            }
            webLink = savedInstanceState?.GetString("webLink");

            SetContentView(Resource.Layout.add_proposal_activity);

            FindViewById<TextView>(Resource.Id.textViewCurrentSituation).Text = translationHelper.GetTranslationForKeyForSelectedLanguage("CurrentSituation", deviceLanguage);
            FindViewById<TextView>(Resource.Id.textViewProposal).Text = translationHelper.GetTranslationForKeyForSelectedLanguage("Proposal", deviceLanguage);

            editTextCurrentSituation = FindViewById<EditText>(Resource.Id.editTextCurrentSituation);
            editTextProposal = FindViewById<EditText>(Resource.Id.editTextProposal);
            editTextProposal.TextChanged += (sender, e) => sendProposalButton.Enabled = editTextProposal.Text.Length > 0;

            var addLinkButton = FindViewById<Button>(Resource.Id.buttonAddLink);
            addLinkButton.Text = translationHelper.GetTranslationForKeyForSelectedLanguage("AddLink", deviceLanguage);
            addLinkButton.Click += AddLinkButton_Click;

            var takePhotoButton = FindViewById<Button>(Resource.Id.buttonTakePhoto);
            takePhotoButton.Text = translationHelper.GetTranslationForKeyForSelectedLanguage("TakePhoto", deviceLanguage);
            takePhotoButton.Click += TakePhotoButton_Click;

            imageViewProposalPhoto = FindViewById<ImageView>(Resource.Id.imageViewProposalPhoto);

            sendProposalButton = FindViewById<Button>(Resource.Id.buttonSendProposal);
            sendProposalButton.Text = translationHelper.GetTranslationForKeyForSelectedLanguage("SendProposal", deviceLanguage);
            sendProposalButton.Click += SendProposalButton_Click;
        }

        private void AddLinkButton_Click(object sender, EventArgs e)
        {
            FragmentTransaction ft = FragmentManager.BeginTransaction();
            Fragment prev = FragmentManager.FindFragmentByTag("webViewClientFragment");
            if (prev != null)
            {
                ft.Remove(prev);
            }
            ft.AddToBackStack(null);
            WebViewClientFragment frag = WebViewClientFragment.NewInstace(null);
            frag.Show(ft, "webViewClientFragment");
        }

        protected override void OnSaveInstanceState(Bundle outState)
        {
            base.OnSaveInstanceState(outState);
            outState.PutString("photoPath", _file?.Path);
            outState.PutString("webLink", webLink);
        }

        private void TakePhotoButton_Click(object sender, EventArgs e)
        {
            var dir = new Java.IO.File(Android.OS.Environment.GetExternalStoragePublicDirectory(Android.OS.Environment.DirectoryPictures), "TestApp");
            if (!dir.Exists())
            {
                dir.Mkdirs();
            }
            _file = new Java.IO.File(dir, string.Format("myProposalPhoto_{0}.jpg", Guid.NewGuid()));
            Intent intent = new Intent(Android.Provider.MediaStore.ActionImageCapture);
            intent.PutExtra(Android.Provider.MediaStore.ExtraOutput, Android.Net.Uri.FromFile(_file));
            StartActivityForResult(intent, 0);
        }

        protected override void OnActivityResult(int requestCode, [GeneratedEnum] Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);

            if (resultCode.Equals(Result.Canceled))
            {
                return;
            }

            photoBytes = System.IO.File.ReadAllBytes(_file.Path);
            imageViewProposalPhoto.SetImageBitmap(BitmapFactory.DecodeByteArray(photoBytes, 0, photoBytes.Length));
            _file.Delete();
        }

        private void SendProposalButton_Click(object sender, EventArgs e)
        {
            sendProposalButton.Enabled = false;

            Task.Run(async () =>
            {
                var proposal = new ProposalRequestModel
                {
                    CurrentSituation = editTextCurrentSituation.Text,
                    Content = editTextProposal.Text,
                    ProposalUrl = webLink,
                    UserAuthorizationCode = Convert.ToInt64(userAuthorizationCode),
                    CreateDate = DateTime.Now,
                    StatusId = Convert.ToInt16(proposalStatusId),
                    CompanyId = Convert.ToInt32(companyId)
                };

                if (photoBytes != null)
                {
                    var uploadResult = await restHelper.PerformMultiPartPostOperationAndGetResult<FileUploadResult>(endpointProposal + "file/upload", photoBytes);
                    proposal.ImagePath = uploadResult.FileLocation;
                }

                restHelper.PerformPostOperation(endpointProposal + "proposal/add", proposal);
            }).ContinueWith(parentTask => RunOnUiThread(() =>
            {
                if (parentTask.IsFaulted)
                {
                    Toast.MakeText(this, translationHelper.GetTranslationForKeyForSelectedLanguage("ProposalNotSent", deviceLanguage) + " " + parentTask.Exception.InnerException.Message, ToastLength.Long).Show();
                    sendProposalButton.Enabled = true;
                }
                else
                {
                    Toast.MakeText(this, translationHelper.GetTranslationForKeyForSelectedLanguage("ProposalSent", deviceLanguage), ToastLength.Long).Show();
                    Finish();
                }
            }));
        }
    }
}
