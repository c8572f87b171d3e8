using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using System;
using System.IO;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using TimeKeeping.ModelsAndDTOs.DTOs;
using TimeKeeping.AndroidApp.Utils;
using Java.IO;
using Android.Widget;
using Android.Net;
using Environment = Android.OS.Environment;
using Android.Media;
using NLog;
using Newtonsoft.Json;

namespace TimeKeeping.AndroidApp
{
    [Activity(Label = "@string/app_name")]
    public class BaseActivity : Activity
    {
        //variables recieved in intent
        protected string zoneId;
        protected string baseEndpointAddress;
        protected int companyId;
        protected string deviceGuid;
        protected string base64SharedKey;
        protected string base64SharedIV;
        protected string baseEndpointProposalAddress;
        protected string proposalStatusId;
        // language in which the server sends us the data
        protected string deviceLanguage;

        protected UserWithNextPossibleStatesDTO userInformation { get; set; }

        protected RestHelper restHelper;

        // needed for taking photos
        protected Java.IO.File _file;
        protected Java.IO.File _dir;

        // needed to display spinning wheel while processing
        protected ProgressBar loadingSpinner;

        // servere needs a byte array to do a multipart post request
        protected byte[] imageBytes;

        // code to be sent to the backend
        protected string userAuthCode;

        protected TranslationHelper translationHelper;

        // photo taken by the user
        protected Bitmap photoBm;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            translationHelper = new TranslationHelper();
            StrictMode.SetVmPolicy(new StrictMode.VmPolicy.Builder().Build());

            // Create your application here
            base.OnCreate(savedInstanceState);

            // get data from intent
            userInformation = JsonConvert.DeserializeObject<UserWithNextPossibleStatesDTO>(Intent.GetStringExtra("userInformationJson"));
            zoneId = Intent.GetStringExtra("zoneId");
            baseEndpointAddress = Intent.GetStringExtra("baseEndpointAddress");
            baseEndpointProposalAddress = Intent.GetStringExtra("baseEndpointProposalAddress");
            proposalStatusId = Intent.GetStringExtra("proposalStatusId");
            userAuthCode = userInformation.UserAuthorizationCode.ToString();
            // Convert.ToInt32 on a null extra returns 0, while a non-numeric string throws a
            // FormatException.
            companyId = System.Convert.ToInt32(Intent.GetStringExtra("companyId"));
            base64SharedKey = Intent.GetStringExtra("base64SharedKey");
            base64SharedIV = Intent.GetStringExtra("base64SharedIV");
            deviceGuid = Intent.GetStringExtra("deviceGuid");
            deviceLanguage = Intent.GetStringExtra("deviceLanguage");

            // Each activity builds its own RestHelper from the intent, so changed settings only
            // take effect for activities started after the change.
            restHelper = new RestHelper
            {
                DeviceGuid = deviceGuid,
                Base64SharedIV = base64SharedIV,
                Base64SharedKey = base64SharedKey
            };

            // Runs on every OnCreate, so the pictures folder exists before any photo is taken.
            CreateDirectoryForPictures();

            // Recreated while the camera was open: the photo is still to be read from that file.
            if (savedInstanceState?.GetString("photoPath") != null)
            {
                _file = new Java.IO.File(savedInstanceState.GetString("photoPath"));
            }
        }

        protected override void OnSaveInstanceState(Bundle outState)
        {
            base.OnSaveInstanceState(outState);
            outState.PutString("photoPath", _file?.Path);
        }

        /// <summary>
        /// The activity should only do something if the user took a picture from the camera
        /// In that case we read the image from the local memory and remove the image from user's camera
        /// </summary>
        /// <param name="requestCode"></param>
        /// <param name="resultCode"></param>
        /// <param name="data"></param>
        protected override void OnActivityResult(int requestCode, [GeneratedEnum] Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);

            // A cancelled capture leaves no photo to read, so nothing is decoded, uploaded or
            // deleted.
            if (resultCode.Equals(Android.App.Result.Canceled))
            {
                return;
            }

            // if we are here, it means that the user cam in front of the camera
            Toast toast = Toast.MakeText(this, translationHelper.GetTranslationForKeyForSelectedLanguage("StayInFrontOfCamera", this.deviceLanguage), ToastLength.Short);
            toast.SetGravity(Android.Views.GravityFlags.CenterVertical, 0, 0);
            toast.Show();

            // after taking a picture, display the spinner while the app is saving the image on disk
            loadingSpinner.Visibility = Android.Views.ViewStates.Visible;

            // image taken by the user
            photoBm = BitmapFactory.DecodeFile(_file.Path);

            //reduce the size of the image by resizing it
            int bmOriginalWidth = photoBm.Width;
            int bmOriginalHeight = photoBm.Height;

            // Both ratios are kept so either side can be derived from the other; for 4000x3000 the
            // width-to-height ratio is 1.333 and height-to-width is 0.75.
            double originalWidthToHeightRatio = 1.0 * bmOriginalWidth / bmOriginalHeight;
            double originalHeightToWidthRatio = 1.0 * bmOriginalHeight / bmOriginalWidth;

            // Images with both sides at or under 2560 pixels are kept at full size.
            int maxHeight = 2560;
            int maxWidth = 2560;

            Bitmap originalPhotoBm = photoBm;
            photoBm = getScaledBitmap(photoBm, bmOriginalWidth, bmOriginalHeight,
                           originalWidthToHeightRatio, originalHeightToWidthRatio, maxHeight, maxWidth);
            // The full-size photo is released once a smaller copy stands in its place.
            if (photoBm != originalPhotoBm)
            {
                originalPhotoBm.Recycle();
            }

            using (MemoryStream memoryStream = new MemoryStream())
            {
                // JPEG quality 60 trades detail for a smaller upload.
                photoBm.Compress(Bitmap.CompressFormat.Jpeg, 60, memoryStream);
                using (FileInputStream inputStream = new FileInputStream(_file))
                {
                    // imageBytes holds the compressed JPEG, not the file on disk, so the server
                    // gets the resized image.
                    imageBytes = memoryStream.ToArray();
                    if (inputStream.Read(memoryStream.ToArray()) != -1)
                    { }
                    else
                        throw new Exception("EOF reached while trying to read the whole file");
                }
            }
            // The photo is removed from public storage once its bytes are in memory, so no worker
            // photo stays on the device.
            _file.Delete();
        }

        /// <summary>
        /// First activity is LoginActivity. When the user logs in, he is redirected to another activity, EndBreakActivity or StartBreakActivity.
        /// Each if these activities gets the picture and do a PostMultipart request to the server; 
        /// If the request is successful, then the user should be logged out so he can login with the next user.
        /// </summary>
        /// <param name="endpointUrl"></param>
        protected void PerformPostOperationToServer(string endpointUrl)
        {
            // The upload runs off the UI thread; the continuation runs whether or not it failed
            // and always returns Ok, with any failure carried in "aggregateExceptionJson" for the
            // caller to inspect.
            Task.Run(async () =>
            {
                await restHelper.PerformMultiPartPostOperation(endpointUrl, imageBytes);
            }).ContinueWith((parentTask) =>
            {
                Intent data = new Intent();

                if (parentTask.Exception != null)
                {
                    data.PutExtra("aggregateExceptionJson", JsonConvert.SerializeObject(parentTask.Exception));
                }

                this.SetResult(Android.App.Result.Ok, data);
                Finish();

                // Called after Finish so the exit animation applies to this closing activity.
                OverridePendingTransition(Android.Resource.Animation.SlideOutRight, Android.Resource.Animation.SlideOutRight);
            });
        }

        protected void LaunchCameraAndTakePicture()
        {
            Intent intent = new Intent(Android.Provider.MediaStore.ActionImageCapture);
            // first parameter is directory where you wannt to store image
            _file = new Java.IO.File(_dir, string.Format("myPhoto_{0}.jpg", System.Guid.NewGuid()));
            // INTENT EXTRA for starting the camera with front camera (Galaxy note 3 SM-N9005)
            intent.PutExtra("android.intent.extras.LENS_FACING_FRONT", 1);
            intent.PutExtra("android.intent.extra.USE_FRONT_CAMERA", true);
            intent.PutExtra(Android.Provider.MediaStore.ExtraOutput, Android.Net.Uri.FromFile(_file));
            StartActivityForResult(intent, 0);
        }

        /// <summary>
        /// resize an image to a specified scale
        /// </summary>
        /// <param name="bm"></param>
        /// <param name="bmOriginalWidth"></param>
        /// <param name="bmOriginalHeight"></param>
        /// <param name="originalWidthToHeightRatio"></param>
        /// <param name="originalHeightToWidthRatio"></param>
        /// <param name="maxHeight"></param>
        /// <param name="maxWidth"></param>
        /// <returns></returns>
        private static Bitmap getScaledBitmap(Bitmap bm, int bmOriginalWidth, int bmOriginalHeight,
                                                              double originalWidthToHeightRatio,
                                                              double originalHeightToWidthRatio,
                                                              int maxHeight, int maxWidth)
        {
            // Only images with a side over the limit are shrunk; a square image goes to the height
            // branch.
            if (bmOriginalWidth > maxWidth || bmOriginalHeight > maxHeight)
            {
                if (bmOriginalWidth > bmOriginalHeight)
                {

                    bm = scaleDeminsFromWidth(bm, maxWidth, bmOriginalWidth,
                            originalHeightToWidthRatio);
                }
                else
                {

                    bm = scaleDeminsFromHeight(bm, maxHeight, bmOriginalHeight,
                            originalWidthToHeightRatio);
                }
            }
            return bm;
        }

        /// <summary>
        /// Below methods are used by the resizing methodology in the above method
        /// </summary>
        /// <param name="bm"></param>
        /// <param name="maxHeight"></param>
        /// <param name="bmOriginalHeight"></param>
        /// <param name="originalWidthToHeightRatio"></param>
        /// <returns></returns>
        private static Bitmap scaleDeminsFromHeight(Bitmap bm, int maxHeight, int bmOriginalHeight,
                                                                            double originalWidthToHeightRatio)
        {
            // The height drops to 55% of the original, capped at maxHeight; a 3000x4000 image
            // becomes 2200 high and 1650 wide, keeping the aspect ratio.
            int newHeight = (int)Math.Min(maxHeight, bmOriginalHeight * .55);
            int newWidth = (int)(newHeight * originalWidthToHeightRatio);
            return Android.Graphics.Bitmap.CreateScaledBitmap(bm, newWidth, newHeight, true);
        }

        /// <summary>
        /// resize image from width
        /// </summary>
        /// <param name="bm">bitmap object</param>
        /// <param name="maxWidth">maximum wdith</param>
        /// <param name="bmOriginalWidth">original width</param>
        /// <param name="originalHeightToWidthRatio">original ratio</param>
        /// <returns>the resized image</returns>
        private static Bitmap scaleDeminsFromWidth(Bitmap bm, int maxWidth, int bmOriginalWidth,
                                                                        double originalHeightToWidthRatio)
        {
            // The width drops to 75% of the original, capped at maxWidth; a 4000x3000 image
            // becomes 2560 wide (not 3000) and 1920 high.
            int newWidth = (int)Math.Min(maxWidth, bmOriginalWidth * .75);
            int newHeight = (int)(newWidth * originalHeightToWidthRatio);
            return Android.Graphics.Bitmap.CreateScaledBitmap(bm, newWidth, newHeight, true);
        }

        private void CreateDirectoryForPictures()
        {
            // Public Pictures storage needs external storage permission on older Android versions.
            _dir = new Java.IO.File(
                Android.OS.Environment.GetExternalStoragePublicDirectory(
                    Android.OS.Environment.DirectoryPictures), "TestApp");
            if (!_dir.Exists())
            {
                _dir.Mkdirs();
            }
        }
    }
}
