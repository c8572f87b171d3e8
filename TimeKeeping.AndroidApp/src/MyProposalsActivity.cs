using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using Android.App;
using Android.Graphics;
using Android.OS;
using Android.Widget;
using Newtonsoft.Json;
using Proposals.ModelsAndDTOs.DTOs;
using TimeKeeping.AndroidApp.Utils;

namespace TimeKeeping.AndroidApp
{
    /// <summary>
    /// Lists the worker's own proposals from the proposals server and shows the details of the chosen
    /// one, with its photo when it has one.
    /// </summary>
    [Activity(Label = "@string/app_name")]
    public class MyProposalsActivity : Activity
    {
        //variables recieved in intent
        private string endpointProposal;
        private string userAuthorizationCode;
        private string companyId;
        private string deviceLanguage;

        private RestHelper restHelper;
        private TranslationHelper translationHelper;

        private Spinner spinnerProposals;
        private TextView textViewProposalDetails;
        private ImageView imageViewProposalPhoto;

        private List<ProposalDTO> proposals;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            translationHelper = new TranslationHelper();

            base.OnCreate(savedInstanceState);

            endpointProposal = Intent.GetStringExtra("endpointProposal");
            userAuthorizationCode = Intent.GetStringExtra("userAuthorizationCode");
            companyId = Intent.GetStringExtra("companyId");
            deviceLanguage = Intent.GetStringExtra("deviceLanguage");

            restHelper = new RestHelper
            {
                DeviceGuid = Intent.GetStringExtra("deviceGuid"),
                Base64SharedIV = Intent.GetStringExtra("base64SharedIV"),
                Base64SharedKey = Intent.GetStringExtra("base64SharedKey")
            };

            SetContentView(Resource.Layout.my_proposals_activity);

            spinnerProposals = FindViewById<Spinner>(Resource.Id.spinnerProposals);
            spinnerProposals.ItemSelected += SpinnerProposals_ItemSelected;
            textViewProposalDetails = FindViewById<TextView>(Resource.Id.textViewProposalDetails);
            imageViewProposalPhoto = FindViewById<ImageView>(Resource.Id.imageViewProposalPhoto);

            Task.Run(() =>
            {
                var response = restHelper.PerformPostOperation(endpointProposal + "proposal/byAuthorizationCode", new RequestModelForGetProposalsByAuthCodeDTO
                {
                    UserAuthorizationCode = Convert.ToInt64(userAuthorizationCode),
                    CompanyId = Convert.ToInt32(companyId)
                });
                return JsonConvert.DeserializeObject<List<ProposalDTO>>(response);
            }).ContinueWith(parentTask => RunOnUiThread(() =>
            {
                if (parentTask.IsFaulted)
                {
                    textViewProposalDetails.Text = translationHelper.GetTranslationForKeyForSelectedLanguage("ErrorOccurred", deviceLanguage) + " " + parentTask.Exception.InnerException.Message;
                }
                else if (parentTask.Result.Count == 0)
                {
                    textViewProposalDetails.Text = translationHelper.GetTranslationForKeyForSelectedLanguage("NoProposals", deviceLanguage);
                }
                else
                {
                    proposals = parentTask.Result;
                    spinnerProposals.Adapter = new ArrayAdapter(this, Resource.Layout.support_simple_spinner_dropdown_item,
                        proposals.Select(p => p.Id + " - " + p.CreateDate.ToString("dd-MM-yyyy") + " - " + p.Status?.Name).ToList());
                }
            }));
        }

        private void SpinnerProposals_ItemSelected(object sender, AdapterView.ItemSelectedEventArgs e)
        {
            var proposal = proposals[e.Position];

            StringBuilder sb = new StringBuilder();
            sb.AppendLine(translationHelper.GetTranslationForKeyForSelectedLanguage("CurrentSituation", deviceLanguage) + ": " + proposal.CurrentSituation);
            sb.AppendLine(translationHelper.GetTranslationForKeyForSelectedLanguage("Proposal", deviceLanguage) + ": " + proposal.Content);
            sb.AppendLine(translationHelper.GetTranslationForKeyForSelectedLanguage("Link", deviceLanguage) + ": " + proposal.ProposalUrl);
            sb.AppendLine(translationHelper.GetTranslationForKeyForSelectedLanguage("Status", deviceLanguage) + ": " + proposal.Status?.Name);
            sb.AppendLine(translationHelper.GetTranslationForKeyForSelectedLanguage("ReasonForChangeStatus", deviceLanguage) + ": " + proposal.ReasonForChangeStatus);
            sb.AppendLine(translationHelper.GetTranslationForKeyForSelectedLanguage("Comments", deviceLanguage) + ":");
            foreach (var comment in proposal.Comments ?? new List<CommentDTO>())
            {
                sb.AppendLine("*    " + comment.Firstname + " " + comment.Lastname + " (" + comment.CreateDate.ToString("dd-MM-yyyy HH:mm") + "): " + comment.Content);
            }
            textViewProposalDetails.Text = sb.ToString();

            imageViewProposalPhoto.SetImageBitmap(null);
            if (!string.IsNullOrEmpty(proposal.ImagePath))
            {
                Task.Run(() => restHelper.PerformDownload(endpointProposal + "file/download", proposal.ImagePath)).ContinueWith(parentTask => RunOnUiThread(() =>
                {
                    if (parentTask.IsFaulted)
                    {
                        textViewProposalDetails.Text += translationHelper.GetTranslationForKeyForSelectedLanguage("ErrorOccurred", deviceLanguage) + " " + parentTask.Exception.InnerException.Message;
                    }
                    else if (proposals[spinnerProposals.SelectedItemPosition] == proposal)
                    {
                        imageViewProposalPhoto.SetImageBitmap(BitmapFactory.DecodeByteArray(parentTask.Result, 0, parentTask.Result.Length));
                    }
                }));
            }
        }
    }
}
