/*
 * Shows the device configuration in a dialog so an operator can edit it. When its view is created
 * it reads the host MainActivity's configuration file, decrypts it with that activity's
 * aesWrapper, turns the JSON into a ConfigurationsObject and fills one field per property. Save
 * parses the numeric fields, builds a new ConfigurationsObject, copies every value onto
 * MainActivity's fields, then serializes, encrypts and overwrites the same file. Both Save and
 * Cancel end with MainActivity.ResetCode and Dismiss. The fragment casts this.Activity to
 * MainActivity in several places, so it only works inside that activity.
 */
using Android.App;
using Android.OS;
using Android.Text.Method;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using TimeKeeping.AndroidApp.Utils;

namespace TimeKeeping.AndroidApp
{
    public class ConfigurationSettingsFragment : DialogFragment
    {
        private EditText editTextDeviceId;
        private EditText editTextcompanyId;
        private EditText editTextDeviceGuid;
        private EditText editTextSharedKey;
        private EditText editTextSharedIV;
        private EditText editTextZoneId;
        private EditText editTextServerUrl;
        private EditText editTextServerProposalUrl;
        private EditText editTextStatusId;
        private EditText editTextMaximumGoodMorningHour;
        private EditText editTextMaximumGoodDayHour;
        private EditText editTextMaximumGoodEveningHour;
        private EditText editTextMinLengthUserAuthorizationCode;
        private CheckBox checkBoxEnableProposals;
        private Spinner spinnerDefaultLanguage;
        /// <summary>
        /// Holds the language that Save writes. Only spinner_ItemSelected assigns it, so it stays
        /// null until the spinner reports a selection.
        /// </summary>
        private string deviceLanguage;
        private List<string> languages;

        // needed to store the default language of the device until the operator chooses another language
        private string selectedLanguage;

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }

        /// <summary>
        /// Wraps the given bundle as the fragment's Arguments and returns a new instance.
        /// </summary>
        public static ConfigurationSettingsFragment NewInstace(Bundle bundle)
        {
            ConfigurationSettingsFragment configurationSettingsFragment = new ConfigurationSettingsFragment();
            configurationSettingsFragment.Arguments = bundle;

            return configurationSettingsFragment;
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // attachToRoot is false because DialogFragment places the returned view in its own
            // dialog.
            View view = inflater.Inflate(Resource.Layout.ConfigurationSettingsFragment, container, false);

            // Removes the dialog's title bar. This must be requested before the dialog gets its
            // content, which happens after OnCreateView returns.
            Dialog.Window.RequestFeature(WindowFeatures.NoTitle);
            // A tap outside the dialog does not close it, so the operator has to use Save or
            // Cancel.
            Dialog.SetCanceledOnTouchOutside(false);

            editTextDeviceId = view.FindViewById<EditText>(Resource.Id.editTextDeviceId);
            editTextcompanyId = view.FindViewById<EditText>(Resource.Id.editTextCompanyId);
            editTextDeviceGuid = view.FindViewById<EditText>(Resource.Id.editTextDeviceGuid);
            editTextSharedKey = view.FindViewById<EditText>(Resource.Id.editTextSharedKey);
            editTextSharedIV = view.FindViewById<EditText>(Resource.Id.editTextSharedIV);
            editTextServerUrl = view.FindViewById<EditText>(Resource.Id.editTextServerUrl);
            editTextServerProposalUrl = view.FindViewById<EditText>(Resource.Id.editTextServerProposalUrl);
            editTextStatusId = view.FindViewById<EditText>(Resource.Id.editTextStatusId);
            editTextZoneId = view.FindViewById<EditText>(Resource.Id.editTextZoneId);
            editTextMaximumGoodMorningHour = view.FindViewById<EditText>(Resource.Id.editTextMaximumGoodMorningHour);
            editTextMaximumGoodDayHour = view.FindViewById<EditText>(Resource.Id.editTextMaximumGoodDayHour);
            editTextMaximumGoodEveningHour = view.FindViewById<EditText>(Resource.Id.editTextMaximumGoodEveningHour);
            editTextMinLengthUserAuthorizationCode = view.FindViewById<EditText>(Resource.Id.editTextMinLenghtUserAuthorizationCode);
            checkBoxEnableProposals = view.FindViewById<CheckBox>(Resource.Id.CheckBoxEnableProposals);

            // Throws InvalidCastException if the fragment is hosted by any activity other than
            // MainActivity.
            MainActivity mainActivity = (MainActivity)this.Activity;

            // The file holds one base64 ciphertext string. Decrypting it gives the JSON written by
            // SaveConfigurationChangesButton_Click, so both methods must keep the same
            // serialize-then-encrypt format.
            string encryptedConfigurationsFromFile = File.ReadAllText(mainActivity.configurationFile.AbsolutePath);
            string configurationsToBeDisplayed = mainActivity.aesWrapper.DecryptBase64Ciphertext(encryptedConfigurationsFromFile);

            var configuration = JsonConvert.DeserializeObject<ConfigurationsObject>(configurationsToBeDisplayed);

            editTextDeviceId.Text = configuration.DeviceId;
            editTextcompanyId.Text = configuration.CompanyId;
            editTextDeviceGuid.Text = configuration.DeviceGuid;
            editTextSharedKey.Text = configuration.Base64SharedKey;
            editTextSharedIV.Text = configuration.Base64SharedIV;
            editTextServerUrl.Text = configuration.ServerBaseURL;
            editTextServerProposalUrl.Text = configuration.ServerProposalBaseURL;
            editTextStatusId.Text = configuration.StatusId.ToString();
            editTextZoneId.Text = configuration.ZoneId;
            editTextMaximumGoodMorningHour.Text = configuration.MaximumGoodMorningHour.ToString();
            editTextMaximumGoodDayHour.Text = configuration.MaximumGoodDayHour.ToString();
            editTextMaximumGoodEveningHour.Text = configuration.MaximumGoodEveningHour.ToString();
            editTextMinLengthUserAuthorizationCode.Text = configuration.MinLengthOfUserAuthorizationCode.ToString();
            checkBoxEnableProposals.Checked = configuration.EnableProposals;
            selectedLanguage = configuration.DeviceLanguage;

            // Each hour field gets its own HoursInputFilter built from 0 and 23. The code-length
            // field gets none, so its value is only checked by Convert.ToInt32 on save.
            editTextMaximumGoodMorningHour.SetFilters(new Android.Text.IInputFilter[] { new HoursInputFilter(0, 23) });
            editTextMaximumGoodDayHour.SetFilters(new Android.Text.IInputFilter[] { new HoursInputFilter(0, 23) });
            editTextMaximumGoodEveningHour.SetFilters(new Android.Text.IInputFilter[] { new HoursInputFilter(0, 23) });

            Button SaveConfigurationChangesButton = view.FindViewById<Button>(Resource.Id.buttonSaveConfigurationChanges);
            SaveConfigurationChangesButton.Click += SaveConfigurationChangesButton_Click;

            Button cancelConfigurationChangesButton = view.FindViewById<Button>(Resource.Id.buttonCancelConfigurationChanges);
            cancelConfigurationChangesButton.Click += CancelConfigurationButton_Click;

            //hide keyboard when the user clicks an empty space in the fragment
            LinearLayout configurationFragmentLayout = view.FindViewById<LinearLayout>(Resource.Id.FinishBreakLayout);
            configurationFragmentLayout.Click += LinearLayout_Click;

            // List order fixes the spinner positions: 0 Romanian, 1 English, 2 Russian. A stored
            // DeviceLanguage must match one of these strings exactly to be found.
            languages = new List<string>();
            languages.Add("Romanian");
            languages.Add("English");
            languages.Add("Russian");

            this.spinnerDefaultLanguage = view.FindViewById<Spinner>(Resource.Id.spinnerDefaultLanguage);
            // This is -1 when the stored language is null or not one of the three names.
            int indexOfSelectedLanguage = languages.IndexOf(selectedLanguage);
            // The handler is attached before the adapter and the initial selection are set. Any
            // selection event the spinner raises for them therefore also fills deviceLanguage.
            this.spinnerDefaultLanguage.ItemSelected += spinner_ItemSelected;

            ArrayAdapter langSelectedAdapter = new ArrayAdapter(
                this.Activity, Resource.Layout.support_simple_spinner_dropdown_item, languages);

            this.spinnerDefaultLanguage.Adapter = langSelectedAdapter;
            this.spinnerDefaultLanguage.SetSelection(indexOfSelectedLanguage);

            return view;
        }

        private void spinner_ItemSelected(object sender, AdapterView.ItemSelectedEventArgs e)
        {
            // e.Position indexes the same list the adapter shows, so position 1 gives "English".
            this.deviceLanguage = this.languages[e.Position];
        }

        private void LinearLayout_Click(object sender, System.EventArgs e)
        {
            // Hides the keyboard once for each EditText's window token, so it closes whichever
            // field had focus.
            InputMethodManager imm = (InputMethodManager)this.Activity.GetSystemService(MainActivity.InputMethodService);
            imm.HideSoftInputFromWindow(this.editTextDeviceId.WindowToken, HideSoftInputFlags.None);
            imm.HideSoftInputFromWindow(this.editTextcompanyId.WindowToken, HideSoftInputFlags.None);
            imm.HideSoftInputFromWindow(this.editTextDeviceGuid.WindowToken, HideSoftInputFlags.None);
            imm.HideSoftInputFromWindow(this.editTextSharedKey.WindowToken, HideSoftInputFlags.None);
            imm.HideSoftInputFromWindow(this.editTextSharedIV.WindowToken, HideSoftInputFlags.None);
            imm.HideSoftInputFromWindow(this.editTextServerUrl.WindowToken, HideSoftInputFlags.None);
            imm.HideSoftInputFromWindow(this.editTextServerProposalUrl.WindowToken, HideSoftInputFlags.None);
            imm.HideSoftInputFromWindow(this.editTextStatusId.WindowToken, HideSoftInputFlags.None);
            imm.HideSoftInputFromWindow(this.editTextZoneId.WindowToken, HideSoftInputFlags.None);
            imm.HideSoftInputFromWindow(this.editTextMaximumGoodMorningHour.WindowToken, HideSoftInputFlags.None);
            imm.HideSoftInputFromWindow(this.editTextMaximumGoodDayHour.WindowToken, HideSoftInputFlags.None);
            imm.HideSoftInputFromWindow(this.editTextMaximumGoodEveningHour.WindowToken, HideSoftInputFlags.None);
            imm.HideSoftInputFromWindow(this.editTextMinLengthUserAuthorizationCode.WindowToken, HideSoftInputFlags.None);
        }

        /// <summary>
        /// The hour and code length fields are parsed with Convert.ToInt32; an empty, non-numeric
        /// or too large entry shows the error dialog over this one and nothing is saved.
        /// </summary>
        private void SaveConfigurationChangesButton_Click(object sender, EventArgs e)
        {
            // Text fields are taken exactly as typed. They are not trimmed or checked, so an empty
            // entry is saved as an empty string.
            var deviceId = editTextDeviceId.Text;
            var companyId = editTextcompanyId.Text;
            var deviceGuid = editTextDeviceGuid.Text;
            var base64SharedKey = editTextSharedKey.Text;
            var base64SharedIV = editTextSharedIV.Text;
            var serverBaseURL = editTextServerUrl.Text;
            var serverProposalBaseURL = editTextServerProposalUrl.Text;
            var proposalStatusId = editTextStatusId.Text;
            var zoneId = editTextZoneId.Text;
            int maximumGoodDayHour, maximumGoodMorningHour, maximumGoodEveningHour, minLengthOfUserAuthorizationCode;
            // The fields are parsed in the order day, morning, evening, code length, and the first
            // failure skips the rest. For example "abc" raises FormatException and "99999999999"
            // raises OverflowException.
            try
            {
                maximumGoodDayHour = Convert.ToInt32(editTextMaximumGoodDayHour.Text);
                maximumGoodMorningHour = Convert.ToInt32(editTextMaximumGoodMorningHour.Text);
                maximumGoodEveningHour = Convert.ToInt32(editTextMaximumGoodEveningHour.Text);
                minLengthOfUserAuthorizationCode = Convert.ToInt32(editTextMinLengthUserAuthorizationCode.Text);
            }
            catch (Exception ex) when (ex is FormatException || ex is OverflowException)
            {
                ((MainActivity)this.Activity).HandleException(ex);
                // Leaves early, so MainActivity's fields and the file stay unchanged and this
                // dialog stays open.
                return;
            }
            var enableProposals = checkBoxEnableProposals.Checked;

            // DeviceLanguage comes from the spinner (deviceLanguage), not from the value
            // originally read (selectedLanguage).
            ConfigurationsObject newConfiguration = new ConfigurationsObject
            {
                DeviceId = deviceId,
                CompanyId = companyId,
                Base64SharedIV = base64SharedIV,
                Base64SharedKey = base64SharedKey,
                DeviceGuid = deviceGuid,
                ServerBaseURL = serverBaseURL,
                ServerProposalBaseURL = serverProposalBaseURL,
                StatusId = proposalStatusId,
                ZoneId = zoneId,
                MaximumGoodDayHour = maximumGoodDayHour,
                MaximumGoodEveningHour = maximumGoodEveningHour,
                MaximumGoodMorningHour = maximumGoodMorningHour,
                MinLengthOfUserAuthorizationCode = minLengthOfUserAuthorizationCode,
                EnableProposals = enableProposals,
                DeviceLanguage = this.deviceLanguage
            };

            // The running MainActivity takes the new values right away, before the file is
            // written, so it does not need to read the file again.
            MainActivity mainActivity = (MainActivity)this.Activity;
            mainActivity.deviceId = deviceId;
            mainActivity.companyId = companyId;
            mainActivity.deviceGuid = deviceGuid;
            mainActivity.base64SharedKey = base64SharedKey;
            mainActivity.base64SharedIV = base64SharedIV;
            mainActivity.baseEndpointAddress = serverBaseURL;
            mainActivity.baseEndpointProposalAddress = serverProposalBaseURL;
            mainActivity.proposalStatusId = proposalStatusId;
            mainActivity.zoneId = zoneId;
            mainActivity.maximumGoodDayHour = maximumGoodDayHour;
            mainActivity.maximumGoodEveningHour = maximumGoodEveningHour;
            mainActivity.maximumGoodMorningHour = maximumGoodMorningHour;
            mainActivity.minLengthOfUserAuthorizationCode = minLengthOfUserAuthorizationCode;
            mainActivity.enableProposals = enableProposals;
            mainActivity.deviceLanguage = this.deviceLanguage;

            string configurationsAsJSON = JsonConvert.SerializeObject(newConfiguration);
            // Serializes to JSON, encrypts it to a base64 string and replaces the whole file with
            // that string in UTF-8. This is the same form OnCreateView reads.
            File.WriteAllText(mainActivity.configurationFile.AbsolutePath, mainActivity.aesWrapper.EncryptAndReturnBase64Ciphertext(configurationsAsJSON), Encoding.UTF8);

            // Save and Cancel both call ResetCode before closing the dialog.
            mainActivity.ResetCode();
            this.Dismiss();
        }

        /// <summary>
        /// Throws away the edits: no file write and no MainActivity field changes, only ResetCode
        /// and Dismiss.
        /// </summary>
        private void CancelConfigurationButton_Click(object sender, EventArgs e)
        {
            MainActivity mainActivity = (MainActivity)this.Activity;
            mainActivity.ResetCode();

            this.Dismiss();
        }
    }
}
