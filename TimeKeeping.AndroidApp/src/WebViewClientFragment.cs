/*
 * Shows a dialog containing a WebView, where the user browses from a fixed start page to pick a
 * link. Save copies the WebView's current URL into the host AddProposalActivity's webLink and
 * closes the dialog. Reset reloads the start page. The host activity is captured when the view is
 * created, so the dialog must be shown from an AddProposalActivity.
 */
using Android.App;
using Android.OS;
using Android.Webkit;
using Android.Widget;
using Android.Views;
using System;

namespace TimeKeeping.AndroidApp
{
    public class WebViewClientFragment : DialogFragment
    {
        private Button saveLinkButton;
        private Button resetWebViewButton;
        private WebView webViewOpen;
        private AddProposalActivity activity;

        public static WebViewClientFragment NewInstace(Bundle bundle)
        {
            // The bundle is attached as Arguments, which the framework keeps if the fragment is
            // recreated.
            WebViewClientFragment fragment = new WebViewClientFragment();
            fragment.Arguments = bundle;
            return fragment;

        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            View view = inflater.Inflate(Resource.Layout.webview_open_layout, container, false);
            // RequestFeature must run before the window's content is set, which is why it is
            // called here, before the dialog is shown.
            Dialog.Window.RequestFeature(WindowFeatures.NoTitle);

            webViewOpen = view.FindViewById<WebView>(Resource.Id.webview_openup);
            saveLinkButton = view.FindViewById<Button>(Resource.Id.button_save_link);
            resetWebViewButton = view.FindViewById<Button>(Resource.Id.button_reset_webview);

            webViewOpen.Settings.JavaScriptEnabled = true;
            // ClientWebView keeps followed links inside this WebView instead of opening another
            // app.
            webViewOpen.SetWebViewClient(new ClientWebView());
            webViewOpen.LoadUrl("https://www.google.com");

            saveLinkButton.Click += SaveButton_Click;
            resetWebViewButton.Click += ResetButton_Click;

            // The as-cast gives null when the host is any other activity, and Save then fails on
            // the null reference.
            activity = this.Activity as AddProposalActivity;

            return view;
        }

        private void ResetButton_Click(object sender, EventArgs e)
        {
            webViewOpen.LoadUrl("https://www.google.com");
        }

        private void SaveButton_Click(object sender, EventArgs e)
        {
            // Url is the page currently shown, after any redirects or link clicks.
            activity.webLink = webViewOpen.Url;
            Dismiss();
        }
    }
}
