/*
 * Handles link clicks by loading the target in the same WebView instead of handing it to another
 * app.
 */
using Android.Webkit;

namespace TimeKeeping.AndroidApp
{
    public class ClientWebView : WebViewClient
    {
        public override bool ShouldOverrideUrlLoading(WebView view, IWebResourceRequest request)
        {
            view.LoadUrl(request.Url.ToString());
            return false;
        }
    }
}
