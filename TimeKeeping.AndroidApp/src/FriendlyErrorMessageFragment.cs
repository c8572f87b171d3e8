/*
 * Shows an error text in a dialog with a button that closes it. The caller sets the message and
 * the button label through the two public fields before the view is created.
 */
using Android.App;
using Android.OS;
using Android.Views;
using Android.Widget;
using Android.Text.Method;
using TimeKeeping.AndroidApp.Utils;

namespace TimeKeeping.AndroidApp
{
    public class FriendlyErrorMessageFragment : DialogFragment
    {
        /// <summary>
        /// Both fields are read only in OnCreateView, so later changes do not appear in an open
        /// dialog.
        /// </summary>
        public string friendlyErroMessage;
        public string buttonMessage;

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }

        public static FriendlyErrorMessageFragment NewInstace(Bundle bundle)
        {
            FriendlyErrorMessageFragment friendlyErrorMessageFragment = new FriendlyErrorMessageFragment();
            friendlyErrorMessageFragment.Arguments = bundle;

            return friendlyErrorMessageFragment;
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            View view = inflater.Inflate(TimeKeeping.AndroidApp.Resource.Layout.fragment_friendly_error, container, false);
            Dialog.Window.RequestFeature(WindowFeatures.NoTitle);

            TextView friendlyErroMessageText = view.FindViewById<TextView>(Resource.Id.errorMessage);
            friendlyErroMessageText.Text = friendlyErroMessage;
            // Lets a long error message scroll inside the TextView.
            friendlyErroMessageText.MovementMethod = new ScrollingMovementMethod();

            Button ButtonCloseErrorFragment = view.FindViewById<Button>(Resource.Id.buttonCloseErrorFragment);
            ButtonCloseErrorFragment.Click += ButtonCloseErrorFragment_Click;
            ButtonCloseErrorFragment.Text = buttonMessage;

            return view;
        }

        private void ButtonCloseErrorFragment_Click(object sender, System.EventArgs e)
        {
            // Closing the dialog is the button's only action.
            Dismiss();
        }
    }
}
