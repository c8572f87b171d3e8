/*
 * Shows a dialog that asks the user to explain an unclosed shift, sends the explanation to the
 * server with a PUT, and reports the result to MainActivity. OnCreateView sets up the views,
 * translates their labels into the device language, prepares a RestHelper from MainActivity's
 * shared key, IV and device id, and builds the endpoint from UserAuthorizationCode and CompanyId,
 * so those properties must be set before the view is created. Focusing or clicking the text field
 * shows a confirm button. Pressing that button, or tapping the background, hides the keyboard and
 * the button and enables sending only when text exists. Sending runs off the UI thread and ends by
 * dismissing the dialog.
 */
using System;
using Android.App;
using Android.OS;
using Android.Views;
using Android.Widget;
using Android.Content;
using Android.Views.InputMethods;
using TimeKeeping.AndroidApp.Utils;
using TimeKeeping.ModelsAndDTOs.Models.UserModels;

namespace TimeKeeping.AndroidApp
{
    public class ProvideExplanationFragment : DialogFragment
    {

        #region UI_COMPONENTS

        private string endpointUrl;
        private EditText editTextForExplanation;
        private Button sendExplanationButton;
        private RestHelper restHelper;
        private RelativeLayout relativeLayoutForConfirmationButton;
        private Button confirmationButton;
        private MainActivity mainActivity;

        private string deviceLanguage;

        private TranslationHelper translationHelper;

        #endregion

        #region PROPERTIES

        /// <summary>
        /// Used as a path segment of the endpoint, which is built once in OnCreateView, so a change
        /// after that has no effect.
        /// </summary>
        public string UserAuthorizationCode { get; set; }
        /// <summary>
        /// Sent in the request body so the server knows which shift the explanation belongs to.
        /// </summary>
        public long ShiftId { get; set; }

        public string CompanyId { get; set; }

        #endregion

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }

        /// <summary>
        /// Cancelling the dialog, for example with the back button, hands focus back to the main
        /// screen and hides its spinner, because no send result will arrive to do that.
        /// </summary>
        public override void OnCancel(IDialogInterface dialog)
        {
            base.OnCancel(dialog);

            mainActivity.FocusEditTextAndHideSpinner();
        }

        /// <summary>
        /// Attaches the bundle as Arguments; UserAuthorizationCode, ShiftId and CompanyId are not
        /// read from it and must be set separately.
        /// </summary>
        public static ProvideExplanationFragment NewInstace(Bundle bundle)
        {
            return new ProvideExplanationFragment
            {
                Arguments = bundle
            };
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {


            // The host must be a MainActivity; any other activity makes this cast null, and the
            // next line then throws.
            mainActivity = Activity as MainActivity;

            deviceLanguage = mainActivity.getDefaultLanguage();

            translationHelper = new TranslationHelper();

            restHelper = new RestHelper
            {
                Base64SharedIV = mainActivity.base64SharedIV,
                Base64SharedKey = mainActivity.base64SharedKey,
                DeviceGuid = mainActivity.deviceGuid
            };

            var v = inflater.Inflate(Resource.Layout.provide_explanation, container, false);

            // The title feature must be requested before the dialog's content is shown, which is
            // why it happens here and not later.
            Dialog.Window.RequestFeature(WindowFeatures.NoTitle);
            // With outside touches ignored, the user can only close the dialog by sending or by
            // cancelling, and cancelling runs OnCancel.
            Dialog.SetCanceledOnTouchOutside(false);

            #region HIDE_BUTTON

            confirmationButton = v.FindViewById<Button>(Resource.Id.shiftEndConfirmationButton);

            confirmationButton.Text = translationHelper.GetTranslationForKeyForSelectedLanguage("ConfirmReason", deviceLanguage);

            // Shares the background's handler, so confirming runs the same check on the text,
            // hides the keyboard and hides this button's container.
            confirmationButton.Click += LinearLayout_Click;

            #endregion

            #region CONFIRMATION_BUTTON

            relativeLayoutForConfirmationButton = v.FindViewById<RelativeLayout>(Resource.Id.relativeLayoutContainingConfirmButton);

            // Starts hidden and stays hidden until the text field is focused or clicked.
            relativeLayoutForConfirmationButton.Visibility = ViewStates.Gone;

            #endregion

            #region SEND_EXPLANATION_BUTTON

            sendExplanationButton = v.FindViewById<Button>(Resource.Id.sendExplanationButton);

            sendExplanationButton.Text = translationHelper.GetTranslationForKeyForSelectedLanguage("SendReason", deviceLanguage);

            sendExplanationButton.Click += SendExplanationButton_Click;

            #endregion

            #region EDIT_TEXT

            editTextForExplanation = v.FindViewById<EditText>(Resource.Id.editTextForExplanation);

            editTextForExplanation.Click += EditTextForExplanation_Click;

            editTextForExplanation.FocusChange += EditTextForExplanation_FocusChange;

            #endregion

            #region LINEAR_LAYOUT

            var myLinearLayout = v.FindViewById<LinearLayout>(Resource.Id.alertDialogLinearLayout);

            myLinearLayout.Click += LinearLayout_Click;

            #endregion

            #region TEXT_VIEW_CLOSED_BY_MANAGER
            
            var textViewForShiftClosedByManager = v.FindViewById<TextView>(Resource.Id.textViewForShiftClosedByManager);

            textViewForShiftClosedByManager.Text = translationHelper.GetTranslationForKeyForSelectedLanguage("ClosedByManager",deviceLanguage);

            var textViewForExplanationDetails = v.FindViewById<TextView>(Resource.Id.textViewExplanationDetails);

            textViewForExplanationDetails.Text = translationHelper.GetTranslationForKeyForSelectedLanguage("ExplanationDetails",deviceLanguage);


            #endregion
        
            // For example, code "abc" and company "7" give
            // "{base}user/abc/7/setExplanationForNotClosingShift".
            endpointUrl = $"{(Activity as MainActivity).baseEndpointAddress}user/{UserAuthorizationCode}/{CompanyId}/setExplanationForNotClosingShift";

            return v;
        }

        private void EditTextForExplanation_FocusChange(object sender, View.FocusChangeEventArgs e)
        {
            // Only gaining focus shows the button; losing focus leaves its visibility as it is.
            if (e.HasFocus)
            {
                relativeLayoutForConfirmationButton.Visibility = ViewStates.Visible;
            }
        }

        private void EditTextForExplanation_Click(object sender, EventArgs e)
        {
            relativeLayoutForConfirmationButton.Visibility = ViewStates.Visible;
        }

        private void SendExplanationButton_Click(object sender, EventArgs e)
        {
            try
            {
                var task = System.Threading.Tasks.Task.Run(async () =>
                {
                    await restHelper.PerformPutOperation(endpointUrl, new ExplanationForNotClosingShiftRequestModel
                    {
                        ExplanationForNotClosingShift = editTextForExplanation.Text,
                        ShiftId = ShiftId
                    });
                });
                // The continuation runs whether the PUT succeeded or faulted: the main screen is
                // told the reason was provided only on success, else it shows the error; the
                // dialog closes in both cases.
                task.ContinueWith(parentTask =>
                {
                    Activity.RunOnUiThread(() =>
                    {
                        if (parentTask.IsFaulted)
                        {
                            (Activity as MainActivity).HandleException(parentTask.Exception);
                        }
                        else
                        {
                            (Activity as MainActivity).UserProvidedReasonForNotClosingShift();
                        }
                        Dismiss();
                    });
                });

            }
            catch (Exception ex)
            {
                Activity.RunOnUiThread(() =>
                {
                    (Activity as MainActivity).HandleException(ex);
                    Dismiss();
                });
            }

        }

        private void LinearLayout_Click(object sender, EventArgs e)
        {
            // Any non-empty text, even a single space, enables sending; an empty field disables
            // it, so a blank explanation cannot be sent after confirming.
            if (editTextForExplanation.Text.Length >= 1)
            {
                sendExplanationButton.Enabled = true;
            }
            else
            {
                sendExplanationButton.Enabled = false;
            }

            var inputMethodManager = (InputMethodManager)Activity.GetSystemService(Context.InputMethodService);
            inputMethodManager.HideSoftInputFromWindow(editTextForExplanation.WindowToken, HideSoftInputFlags.None);

            // Hiding the container means the text field must be focused or clicked again before
            // the confirm button comes back.
            relativeLayoutForConfirmationButton.Visibility = ViewStates.Gone;
        }

        /// <summary>
        /// Uses the activity's focused view for the window token and does nothing when no view has
        /// focus.
        /// </summary>
        private void DismissKeyboard()
        {
            var view = Activity.CurrentFocus;
            if (view != null)
            {
                var imm = (InputMethodManager)Activity.GetSystemService(Context.InputMethodService);
                imm.HideSoftInputFromWindow(view.WindowToken, HideSoftInputFlags.None);
            }

        }
    }
}
