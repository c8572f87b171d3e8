/*
 * Shows the text in notificationsText in a dialog, with a title and an acknowledge button
 * translated into MainActivity's default language. The acknowledge callback to MainActivity is in
 * the Dismiss override, so it runs whenever Dismiss() is called on this fragment, including from
 * the button. Cancelling calls MainActivity.FocusEditTextAndHideSpinner instead.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;
using Android.Text.Method;
using TimeKeeping.AndroidApp.Utils;

namespace TimeKeeping.AndroidApp
{
    public class DisplayNotificationsFragment : DialogFragment
    {
        private MainActivity mainActivity;
        private string deviceLanguage;

        /// <summary>
        /// Must be assigned before the view is created. It is copied into the TextView only once,
        /// in OnCreateView.
        /// </summary>
        public string notificationsText;

        private TranslationHelper translationHelper;

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }

        public static DisplayNotificationsFragment NewInstace(Bundle bundle)
        {
            DisplayNotificationsFragment displayNotificationsFragment = new DisplayNotificationsFragment();
            displayNotificationsFragment.Arguments = bundle;

            return displayNotificationsFragment;
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            View view = inflater.Inflate(TimeKeeping.AndroidApp.Resource.Layout.fragment_notificatons, container, false);

            Dialog.Window.RequestFeature(WindowFeatures.NoTitle);
            // A tap outside the dialog does not close it.
            Dialog.SetCanceledOnTouchOutside(false);

            mainActivity = (MainActivity)this.Activity;
            // Read each time the view is created, so the labels follow MainActivity's current
            // default language.
            deviceLanguage = mainActivity.getDefaultLanguage();

            translationHelper = new TranslationHelper();

            TextView textViewYourNotificationsTitle = view.FindViewById<TextView>(Resource.Id.yourNotificationTitle);
            textViewYourNotificationsTitle.Text = translationHelper.GetTranslationForKeyForSelectedLanguage("YourNotifications", deviceLanguage);

            TextView textViewYourNotifications = view.FindViewById<TextView>(Resource.Id.textViewYourNotifications);
            textViewYourNotifications.Text = notificationsText;
            // Lets a long message scroll inside the TextView.
            textViewYourNotifications.MovementMethod = new ScrollingMovementMethod();

            Button notificationsAcknowledgedButton = view.FindViewById<Button>(Resource.Id.buttonNotificationsAcknowledged);
            notificationsAcknowledgedButton.Text = translationHelper.GetTranslationForKeyForSelectedLanguage("NotificationsAcknowledgedByUser", deviceLanguage);
            notificationsAcknowledgedButton.Click += ButtonNotificationsAcknowledged_Click;

            return view;
        }

        public override void OnCancel(IDialogInterface dialog)
        {
            base.OnCancel(dialog);
            // mainActivity is set in OnCreateView, so this relies on the view having been created.
            mainActivity.FocusEditTextAndHideSpinner();
        }

        public override void Dismiss()
        {
            // Closes the dialog first, then tells MainActivity the notifications were
            // acknowledged.
            base.Dismiss();
            mainActivity.NotificationsWereAcknowledged();
        }

        private void ButtonNotificationsAcknowledged_Click(object sender, System.EventArgs e)
        {
            Dismiss();
        }
    }
}
