using System;
using Android.App;
using Android.OS;
using Android.Widget;
using System.Threading.Tasks;
using System.Text;
using TimeKeeping.AndroidApp.Utils;
using Newtonsoft.Json;
using System.Collections.Generic;
// using the Android core support packages
// imports for the RequestsPermissions
using Android;
using Android.Support.V4.App;
using Android.Support.V4.Content;
using Android.Content;
using Android.Content.PM;
using Android.Runtime;
using Environment = Android.OS.Environment;
using File = Java.IO.File;
using static Android.Widget.EditText;
using Android.Views;
using Android.Text;
using TimeKeeping.ModelsAndDTOs.DTOs;
using Android.Views.InputMethods;
using System.Timers;
using NLog;
using Java.IO;
using Android.Util;
using Android.Graphics;

namespace TimeKeeping.AndroidApp
{
    [Activity(Label = "@string/app_name", MainLauncher = true)]
    public class MainActivity : Activity
    {
        public static string logoLocation;

        public static byte[] logoBytes;

        private string base64Key = "Od5/j/sLzruBKO3YZHo3Vzqq0Ac3T2svkpXTiGawIQw=";

        private string base64IV = "9MGQjEEcjmWZIUhtUBfb+Q==";

        public File configurationFile;
        public string companyId;
        public string deviceId;

        public string deviceGuid;

        public string base64SharedKey;

        public string base64SharedIV;

        public string baseEndpointAddress;

        public string baseEndpointProposalAddress;

        public string proposalStatusId;

        public string deviceLanguage = "Romanian";

        public int minLengthOfUserAuthorizationCode;

        public int maximumGoodMorningHour;
        public int maximumGoodDayHour;
        public int maximumGoodEveningHour;

        public int changeUserStatusActivityRequestCode = 1;
        public AesWrapper aesWrapper;

        public string zoneId;

        public bool enableProposals;

        private List<IStatusDetector> statusDetectors;

        private ImageView imageViewLogo;

        private TextView textViewDisplayDateTime;

        private TextView textViewWelcomeMessage;

        private ProgressBar loadingSpinner;

        private EditText editTextForUserAuthorizationCode;

        private Button sendButton;

        private RestHelper restHelper;

        private UserWithNextPossibleStatesDTO userInformation;

        private ScrollView mainActivityScrollView;

        private LinearLayout mainActivityLinearLayout;

        private const int PERMISSION_REQUEST_CODE = 1;

        private bool appIsLoaded = false;

        private TranslationHelper translationHelper;

        public void FocusEditTextAndHideSpinner()
        {
            editTextForUserAuthorizationCode.RequestFocus();

            editTextForUserAuthorizationCode.PostDelayed(() =>
            {
                InputMethodManager imm = (InputMethodManager)GetSystemService(Context.InputMethodService);
                imm.ShowSoftInput(editTextForUserAuthorizationCode, ShowFlags.Implicit);

                loadingSpinner.Visibility = Android.Views.ViewStates.Invisible;

                if (editTextForUserAuthorizationCode.Text.Length >= minLengthOfUserAuthorizationCode)
                {
                    sendButton.Enabled = true;
                }
                else
                {
                    sendButton.Enabled = false;
                }

            }, 100);


        }


        public void ResetCode()
        {
            editTextForUserAuthorizationCode.Text = "";
            loadingSpinner.Visibility = Android.Views.ViewStates.Invisible;

        }


        public void UserProvidedReasonForNotClosingShift()
        {
            Toast.MakeText(this, translationHelper.GetTranslationForKeyForSelectedLanguage("UserProvidedExplination", deviceLanguage), ToastLength.Short).Show();

            CheckIfUserHasNotifications();
        }

        public void NotificationsWereAcknowledged()
        {
            Toast.MakeText(this, translationHelper.GetTranslationForKeyForSelectedLanguage("NotificationsAcknowledged", deviceLanguage), ToastLength.Short).Show();

            TransitionToAppropriateState();
        }

       

        public void HandleException(Exception ex)
        {
            LoggingManager.WriteErrorToLog(ex, "TimeKeeping.AndroidApp - EXCEPTION @ " + DateTime.Now);

            StringBuilder sb = new StringBuilder();
            string buttonMessage;

            if(ex is System.AggregateException  &&  ex.InnerException.Message.Equals("There is no known user with the user authorization code:"))
            {
                sb.AppendLine(translationHelper.GetTranslationForKeyForSelectedLanguage("CodeInvalid", deviceLanguage));
                buttonMessage = translationHelper.GetTranslationForKeyForSelectedLanguage("Close", deviceLanguage);
                
            }
            else if(!(ex is System.AggregateException) && ex.Message.Equals("ReadFromConfigFileException"))
            {
                sb.AppendLine(translationHelper.GetTranslationForKeyForSelectedLanguage("AppCouldNotStart", deviceLanguage));
                sb.AppendLine(translationHelper.GetTranslationForKeyForSelectedLanguage("DataOnDiskNotLoaded", deviceLanguage));
                sb.AppendLine(translationHelper.GetTranslationForKeyForSelectedLanguage("ContactItDepart", deviceLanguage));
                buttonMessage = translationHelper.GetTranslationForKeyForSelectedLanguage("Close", deviceLanguage);
            }
            else
            {
                sb.AppendLine(translationHelper.GetTranslationForKeyForSelectedLanguage("ErrorOccurred", deviceLanguage));
                sb.AppendLine(translationHelper.GetTranslationForKeyForSelectedLanguage("TryAgain", deviceLanguage));
                sb.AppendLine(translationHelper.GetTranslationForKeyForSelectedLanguage("ContactFenvotroError", deviceLanguage));
                sb.AppendLine(translationHelper.GetTranslationForKeyForSelectedLanguage("ThankYou", deviceLanguage));
                buttonMessage = translationHelper.GetTranslationForKeyForSelectedLanguage("Understand", deviceLanguage);
            }

            this.RunOnUiThread(() =>
            {
                FragmentTransaction ft = FragmentManager.BeginTransaction();
                Android.App.Fragment prev = FragmentManager.FindFragmentByTag("friendlyErrorFragment");
                if (prev != null)
                {
                    ft.Remove(prev);
                }
                ft.AddToBackStack(null);
                FriendlyErrorMessageFragment frag = FriendlyErrorMessageFragment.NewInstace(null);
                frag.friendlyErroMessage = sb.ToString();
                frag.buttonMessage = buttonMessage;
                frag.Show(ft, "friendlyErrorFragment");
            });


            editTextForUserAuthorizationCode.Text = "";
            sendButton.Enabled = false;
            loadingSpinner.Visibility = Android.Views.ViewStates.Invisible;
        }

        protected override void OnDestroy()
        {
            LoggingManager.WriteInfoToLog("Application stopped @ " + DateTime.Now);
            base.OnDestroy();
        }

        protected override void OnResume()
        {
            if (!appIsLoaded)
            {
                base.OnResume();
                mainActivityScrollView.Visibility = Android.Views.ViewStates.Invisible;
            }
            else
            {
                base.OnResume();



                try
                {
                    FocusEditTextAndHideSpinner();
                }
                catch (Exception)
                {

                }
            }
        }



        protected override void OnCreate(Bundle savedInstanceState)
        {
            appIsLoaded = false;

            translationHelper = new TranslationHelper();

            base.OnCreate(savedInstanceState);

            aesWrapper = new AesWrapper(base64Key, base64IV, 256);

            InitializeStatusDetectors();

            // Set our view from the "main" layout resource
            SetContentView(Resource.Layout.Main);

            DisplayMetrics displayMetrics = this.Resources.DisplayMetrics;
            int dpWidth = ConvertPixelsToDp(displayMetrics.WidthPixels);
            int dpHeight = ConvertPixelsToDp(displayMetrics.HeightPixels);

            imageViewLogo = FindViewById<ImageView>(Resource.Id.imageViewLogo);
            mainActivityLinearLayout = FindViewById<LinearLayout>(Resource.Id.mainActivityLinearLayout);
            mainActivityLinearLayout.Click += ScrollViewMainActivity_Click;
            mainActivityScrollView = FindViewById<ScrollView>(Resource.Id.mainActivityScrollView);
            mainActivityScrollView.Click += ScrollViewMainActivity_Click;
            textViewDisplayDateTime = FindViewById<TextView>(Resource.Id.textViewDateTime);
            textViewWelcomeMessage = FindViewById<TextView>(Resource.Id.textViewWelcomeMessage);
            editTextForUserAuthorizationCode = FindViewById<EditText>(Resource.Id.editTextCodeUtilizator);
            editTextForUserAuthorizationCode.KeyPress += EditTextForUserAuthorizationCode_KeyPress;
            editTextForUserAuthorizationCode.TextChanged += EditTextForUserAuthorizationCode_TextChanged;
            sendButton = FindViewById<Button>(Resource.Id.buttonSend);
            sendButton.Click += (object e, EventArgs k) => SendButton_Clicked();
            loadingSpinner = FindViewById<ProgressBar>(Resource.Id.progressBarLoadingSpinner);
            loadingSpinner.Visibility = Android.Views.ViewStates.Invisible;

            if (Android.OS.Build.VERSION.SdkInt >= BuildVersionCodes.M)
            {
                if (checkPermission())
                {
                    LoggingManager.WriteInfoToLog("Permissions auto granted!");
                    ContinueWithLoadingApp();
                }
                else
                {
                    requestPermission();
                }
            }
            else
            {
                LoggingManager.WriteInfoToLog("Permissions auto granted!");
                ContinueWithLoadingApp();
            }
        }

        private void ScrollViewMainActivity_Click(object sender, EventArgs e)
        {
            InputMethodManager imm = (InputMethodManager)GetSystemService(Context.InputMethodService);
            imm.HideSoftInputFromWindow(this.editTextForUserAuthorizationCode.WindowToken, HideSoftInputFlags.None);
        }

        private Boolean checkPermission()
        {
            if (ContextCompat.CheckSelfPermission(this,
                                                    Android.Manifest.Permission.WriteExternalStorage) == Android.Content.PM.Permission.Granted)
            {
                return true;
            }

            return false;
        }
        public override void OnRequestPermissionsResult(int requestCode, string[] permissions, [GeneratedEnum] Android.Content.PM.Permission[] grantResults)
        {
            switch (requestCode)
            {
                case PERMISSION_REQUEST_CODE:
                    if (grantResults.Length > 0 && grantResults[0] == Android.Content.PM.Permission.Granted)
                    {
                        LoggingManager.WriteInfoToLog("Permissions Granted, Now you can use local drive .");
                        ContinueWithLoadingApp();
                    }
                    else
                    {
                        LoggingManager.WriteInfoToLog("ERROR - PERMISSIONS NOT GRANTED!");
                    }
                    break;
            }
        }
        private void requestPermission()
        {
            if (ActivityCompat.ShouldShowRequestPermissionRationale(this, Android.Manifest.Permission.WriteExternalStorage) &&
                ActivityCompat.ShouldShowRequestPermissionRationale(this, Android.Manifest.Permission.Camera))
            {
                Toast.MakeText(this, translationHelper.GetTranslationForKeyForSelectedLanguage("Permissions", deviceLanguage), ToastLength.Long).Show();
            }
            else
            {
                ActivityCompat.RequestPermissions(this, new String[] { Android.Manifest.Permission.WriteExternalStorage, Android.Manifest.Permission.Camera }, PERMISSION_REQUEST_CODE);
            }
        }

        private void ContinueWithLoadingApp()
        {
            LoggingManager.WriteInfoToLog("Application started @ " + DateTime.Now);

            ReadFromConfigurationFile();

            restHelper = new RestHelper() { Base64SharedIV = base64SharedIV, Base64SharedKey = base64SharedKey, DeviceGuid = deviceGuid };

            var timer = new System.Timers.Timer(60000); //one minute
            timer.Elapsed += MinuteTimerElapsed;
            timer.AutoReset = true;
            timer.Start();


            SetDateTimeOnLabel();
            SetWelcomeMessage();

            LoadLogo();
            
            mainActivityScrollView.Visibility = Android.Views.ViewStates.Visible;

            appIsLoaded = true;
        }

        private void LoadLogo()
        {
            if (string.IsNullOrEmpty(logoLocation))
            {
                try
                {
                    Task.Run(async () =>
                    {
                        logoLocation = await restHelper
                            .PerformGetOperation<string>(baseEndpointAddress + "trustedDevice/" + deviceId + "/" + companyId + "/logoLocation");
                    }).Wait();
                }
                catch (Exception ex)
                {
                    LoggingManager.WriteErrorToLog(ex, "Cannot download logo!");
                }
            }
            

            if (!string.IsNullOrEmpty(logoLocation))
            {
                if(logoBytes == null || logoBytes.Length == 0)
                {
                    logoBytes = restHelper.PerformDownload(baseEndpointAddress + "file/download", logoLocation);
                }

                this.RunOnUiThread(() => { imageViewLogo.SetScaleType(ImageView.ScaleType.CenterInside);
                    imageViewLogo.SetImageBitmap(BitmapFactory.DecodeByteArray(logoBytes, 0, logoBytes.Length));
                    imageViewLogo.RequestLayout();
                });
               
            }
        }

        private int ConvertPixelsToDp(float pixelValue)
        {
            return (int)(pixelValue / Resources.DisplayMetrics.Density);
        }

        private void ReadFromConfigurationFile()
        {
            try
            {
                var configurationsObject = new ConfigurationsObject()
                {
                    ServerBaseURL = "https://timekeeping-server.example:10090/api/",
                    ServerProposalBaseURL = "https://timekeeping-server.example:10096/api/",
                    CompanyId = "1",
                    DeviceId = "1",
                    Base64SharedKey = "BASE64_SHARED_KEY_PLACEHOLDER",
                    Base64SharedIV = "BASE64_SHARED_IV_PLACEHOLDER",
                    DeviceGuid = "DEVICE_GUID_PLACEHOLDER",
                    ZoneId = "1",
                    StatusId = "1",
                    MaximumGoodMorningHour = 10,
                    MaximumGoodDayHour = 19,
                    MaximumGoodEveningHour = 23,
                    MinLengthOfUserAuthorizationCode = 5,
                    EnableProposals = true,
                    DeviceLanguage = "Romanian"
                };



                var configFolder = new File(Environment.GetExternalStoragePublicDirectory(Environment.DirectoryDocuments), "TimeKeepingConfig");
                if (!configFolder.Exists())
                {
                    configFolder.Mkdirs();
                }

                configurationFile = new File(System.IO.Path.Combine(configFolder.AbsolutePath, "TimeKeeping.config.txt"));
                

                if (!configurationFile.Exists())
                {
                    System.IO.File.WriteAllText(configurationFile.AbsolutePath, aesWrapper.EncryptAndReturnBase64Ciphertext(JsonConvert.SerializeObject(configurationsObject)), Encoding.UTF8);
                }
                else
                {
                    var contents = System.IO.File.ReadAllText(configurationFile.AbsolutePath);
                    configurationsObject = JsonConvert.DeserializeObject<ConfigurationsObject>(aesWrapper.DecryptBase64Ciphertext(contents));
                    if(string.IsNullOrEmpty(configurationsObject.DeviceLanguage))
                    {
                        configurationsObject.DeviceLanguage = "Romanian";
                    }
                }

                baseEndpointAddress = configurationsObject.ServerBaseURL;
                baseEndpointProposalAddress = configurationsObject.ServerProposalBaseURL;
                proposalStatusId = configurationsObject.StatusId;
                companyId = configurationsObject.CompanyId;
                deviceId = configurationsObject.DeviceId;
                deviceGuid = configurationsObject.DeviceGuid;
                base64SharedKey = configurationsObject.Base64SharedKey;
                base64SharedIV = configurationsObject.Base64SharedIV;
                zoneId = configurationsObject.ZoneId;

                minLengthOfUserAuthorizationCode = configurationsObject.MinLengthOfUserAuthorizationCode;

                maximumGoodMorningHour = configurationsObject.MaximumGoodMorningHour;
                maximumGoodDayHour = configurationsObject.MaximumGoodDayHour;
                maximumGoodEveningHour = configurationsObject.MaximumGoodEveningHour;

                enableProposals = configurationsObject.EnableProposals;
                deviceLanguage = configurationsObject.DeviceLanguage;

                sendButton.Text = translationHelper.GetTranslationForKeyForSelectedLanguage("SendCode", deviceLanguage);
            }
            catch(Exception ex)
            {
                HandleException(new Exception("ReadFromConfigFileException", ex));
            }


        }

        private void InitializeStatusDetectors()
        {
            statusDetectors = new List<IStatusDetector>()
            {
                new EndShiftStatusDetector(),
                new StartShiftStatusDetector(),
                new StartBreakStatusDetector(),
                new EndBreakStatusDetector(),
            };
        }

        protected override void OnActivityResult(int requestCode, [GeneratedEnum] Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);

            if(requestCode == changeUserStatusActivityRequestCode)
            {
                if (data != null)
                {
                    ChildUserStatusActivityFinished(data);
                }
            }

            if (resultCode.Equals(Result.Canceled))
            {
                //Result did not go as planned so we reset everything


                editTextForUserAuthorizationCode.Text = "";
                sendButton.Enabled = false;
                loadingSpinner.Visibility = Android.Views.ViewStates.Invisible;
            }

        }

        private void ChildUserStatusActivityFinished(Intent data)
        {
            var aggregateExceptionJson = data.GetStringExtra("aggregateExceptionJson");
            if (!(string.IsNullOrEmpty(aggregateExceptionJson)))
            {
                var operationResult = JsonConvert.DeserializeObject<AggregateException>(aggregateExceptionJson);
                HandleException(operationResult.InnerException);
            }
            else
            {
                Toast toastToDisplay = Toast.MakeText(this, translationHelper.GetTranslationForKeyForSelectedLanguage("RegisterSuccess", deviceLanguage), ToastLength.Long);
                toastToDisplay.SetGravity(GravityFlags.CenterVertical, 0, 0);
                toastToDisplay.Show();
            }

            editTextForUserAuthorizationCode.Text = "";
            sendButton.Enabled = false;
            loadingSpinner.Visibility = Android.Views.ViewStates.Invisible;
        }

        private void EditTextForUserAuthorizationCode_TextChanged(object sender, Android.Text.TextChangedEventArgs e)
        {
            if (editTextForUserAuthorizationCode.Text.Length >= minLengthOfUserAuthorizationCode)
            {
                sendButton.Enabled = true;
            }
            else if (editTextForUserAuthorizationCode.Text.Length < minLengthOfUserAuthorizationCode)
            {
                sendButton.Enabled = false;
            }
        }

        private void EditTextForUserAuthorizationCode_KeyPress(object sender, View.KeyEventArgs e)
        {
            if (e.KeyCode == Keycode.Enter && editTextForUserAuthorizationCode.Text.Length >= minLengthOfUserAuthorizationCode)
            {
                this.RunOnUiThread(() =>
                {
                    sendButton.Enabled = true;
                    DismissKeyboard();
                });
            }
            else if (e.KeyCode == Keycode.Enter && editTextForUserAuthorizationCode.Text.Length < minLengthOfUserAuthorizationCode)
            {
                this.RunOnUiThread(() =>
                {
                    sendButton.Enabled = false;
                    DismissKeyboard();
                });
            }
            e.Handled = false;
        }
        private void DismissKeyboard()
        {
            var view = CurrentFocus;
            if (view != null)
            {
                InputMethodManager imm = (InputMethodManager)GetSystemService(Context.InputMethodService);
                imm.HideSoftInputFromWindow(view.WindowToken, HideSoftInputFlags.None);
            }
        }

        private  void SendButton_Clicked()
        {
            sendButton.Enabled = false;

            DismissKeyboard();

            loadingSpinner.Visibility = Android.Views.ViewStates.Visible;
            
            if (editTextForUserAuthorizationCode.Text.Equals("69696969"))
            {
                FragmentTransaction ft = FragmentManager.BeginTransaction();
                Android.App.Fragment prev = FragmentManager.FindFragmentByTag("configurationsFragment");
                if (prev != null)
                {
                    ft.Remove(prev);
                }
                ft.AddToBackStack(null);
                ConfigurationSettingsFragment configurations = ConfigurationSettingsFragment.NewInstace(null);
                configurations.Show(ft, "configurationsFragment");
            }
            else
            {
                var checkUserCodeTask = Task.Run(async () =>
                {
                    userInformation = await restHelper
                    .PerformGetOperation<UserWithNextPossibleStatesDTO>(baseEndpointAddress + "user/" + editTextForUserAuthorizationCode.Text + "/" + companyId + "/information");
                });

                checkUserCodeTask.ContinueWith((previousTask) =>
                {
                    if (previousTask.IsFaulted)
                    {
                        this.RunOnUiThread(() => { HandleException(previousTask.Exception); }); 
                    }
                    else
                    {
                        if (userInformation.IsActive)
                        {
                            this.RunOnUiThread(() => { CheckIfUserDidNotCloseHisShift(); });
                        }
                        else
                        {
                            this.RunOnUiThread(() => { 
                                Toast toastToDisplay = Toast.MakeText(this, translationHelper.GetTranslationForKeyForSelectedLanguage("InactiveEmployee", deviceLanguage), ToastLength.Long);
                                toastToDisplay.SetGravity(GravityFlags.CenterVertical, 0, 0);
                                toastToDisplay.Show();
                                editTextForUserAuthorizationCode.Text = "";
                                sendButton.Enabled = true;
                                DismissKeyboard();
                                loadingSpinner.Visibility = Android.Views.ViewStates.Gone;
                            });
                            
                        }

                    }
                });
            }
        }

        private void TransitionToAppropriateState()
        {
            var transisitonPerformed = false;
            for (int i=0; i<statusDetectors.Count && !transisitonPerformed; i++)
            {
                var statusDetector = statusDetectors[i];
                if(statusDetector.StatusIsRecognized(userInformation.UserStatusId))
                {
                    try
                    {
                        transisitonPerformed = true;
                        statusDetector.PerformTransitionToAppropriateActivity(this, userInformation);
                    }
                    catch(Exception ex)
                    {
                        HandleException(ex);
                    }
                }
            }

            if(!transisitonPerformed)
            {
                HandleException(new Exception("Unknown or no handler for user status received from server - " + userInformation.UserStatusId));
                sendButton.Enabled = false;
                loadingSpinner.Visibility = Android.Views.ViewStates.Invisible;
            }
        }

        private void CheckIfUserHasNotifications()
        {
            if (userInformation.HasNotifications)
            {
                try
                {
                    var checkNotificationsTask = Task.Run(async () =>
                    {
                        return await restHelper
                            .PerformGetOperation<List<NotificationDTO>>(baseEndpointAddress + "notifications/" + editTextForUserAuthorizationCode.Text + "/" + companyId);
                    });

                    checkNotificationsTask.ContinueWith((parentTask) =>
                    {
                        if (parentTask.IsFaulted)
                        {
                            this.RunOnUiThread(() => { HandleException(parentTask.Exception); });
                            return;
                        }
                        var notifications = parentTask.Result;
                        StringBuilder sb = new StringBuilder();

                        foreach (var notification in notifications)
                        {
                            sb.AppendLine();
                            sb.Append("*    ").Append(notification.Message);
                            sb.AppendLine();
                        }

                        this.RunOnUiThread(() =>
                        {
                            FragmentTransaction ft = FragmentManager.BeginTransaction();
                            Android.App.Fragment prev = FragmentManager.FindFragmentByTag("notificationsFragment");
                            if (prev != null)
                            {
                                ft.Remove(prev);
                            }
                            ft.AddToBackStack(null);
                            DisplayNotificationsFragment frag = DisplayNotificationsFragment.NewInstace(null);
                            frag.notificationsText = sb.ToString();
                            frag.Show(ft, "notificationsFragment");
                        });
                    });

                }
                catch (Exception ex)
                {
                    HandleException(ex);
                }
            }
            else
            {
                TransitionToAppropriateState();
            }
        }

        private void CheckIfUserDidNotCloseHisShift()
        {
            if (userInformation.MustProvideExplanationForNotClosingShift)
            {
                FragmentTransaction ft = FragmentManager.BeginTransaction();
                Android.App.Fragment prev = FragmentManager.FindFragmentByTag("provideExplanationFragment");
                if (prev != null)
                {
                    ft.Remove(prev);
                }
                ft.AddToBackStack(null);
                ProvideExplanationFragment frag = ProvideExplanationFragment.NewInstace(null);
                frag.UserAuthorizationCode = editTextForUserAuthorizationCode.Text;
                frag.CompanyId = companyId;
                frag.ShiftId = userInformation.ShiftId;
                frag.Show(ft, "provideExplanationFragment");
            }
            else
            {
                CheckIfUserHasNotifications();
            }
        }

        private void SetWelcomeMessage()
        {
            if (DateTime.Now.Hour < maximumGoodMorningHour)
            {
                textViewWelcomeMessage.Text = translationHelper.GetTranslationForKeyForSelectedLanguage("GoodMorning", deviceLanguage);
            }
            else if (DateTime.Now.Hour >= maximumGoodMorningHour && DateTime.Now.Hour < maximumGoodDayHour)
            {
                textViewWelcomeMessage.Text = translationHelper.GetTranslationForKeyForSelectedLanguage("GoodAfternoon", deviceLanguage);
            }
            else if (DateTime.Now.Hour >= maximumGoodDayHour && DateTime.Now.Hour <= maximumGoodEveningHour)
            {
                textViewWelcomeMessage.Text = translationHelper.GetTranslationForKeyForSelectedLanguage("GoodEvening", deviceLanguage);
            }
            textViewWelcomeMessage.Text = textViewWelcomeMessage.Text + System.Environment.NewLine + translationHelper.GetTranslationForKeyForSelectedLanguage("EnterUserCode", deviceLanguage);
        }

        private void SetDateTimeOnLabel()
        {
            textViewDisplayDateTime.Text = DateTime.Now.ToString("dd-MM-yyyy HH:mm");
        }
        private void MinuteTimerElapsed(object sender, ElapsedEventArgs e)
        {
            this.RunOnUiThread(() =>
            {
                SetDateTimeOnLabel();
                SetWelcomeMessage();
            });
        }

        public string getDefaultLanguage()
        {
            return this.deviceLanguage;
        }
    }
}
