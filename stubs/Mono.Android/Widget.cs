// Stand-in for Xamarin's Android.Widget and Android.Webkit: views that hold their state (text, checked,
// selection, image, url) and raise the events the app subscribes to. Nothing is drawn.
using System;
using System.Collections;
using System.Linq;
using Android.Content;
using Android.Graphics;
using Android.Text;
using Android.Text.Method;
using Android.Views;

namespace Android.Widget
{
    public enum ToastLength
    {
        Short = 0,
        Long = 1
    }

    public class Toast : Java.Lang.Object
    {
        private readonly Context context;
        private readonly string text;

        private Toast(Context context, string text)
        {
            this.context = context;
            this.text = text;
        }

        public static Toast MakeText(Context context, string text, ToastLength duration)
        {
            return new Toast(context, text);
        }

        public void SetGravity(GravityFlags gravity, int xOffset, int yOffset)
        {
        }

        public void Show()
        {
            context.device.Say("Toast: " + text);
        }
    }

    public class TextView : View
    {
        private string text = "";

        public TextView(Context context) : base(context)
        {
        }

        public event EventHandler<TextChangedEventArgs> TextChanged;

        /// <summary>
        /// Setting the text raises TextChanged.
        /// </summary>
        public string Text
        {
            get => text;
            set
            {
                text = value ?? "";
                TextChanged?.Invoke(this, new TextChangedEventArgs(new Java.Lang.String(text), 0, 0, text.Length));
            }
        }

        public IMovementMethod MovementMethod { get; set; }

        internal override string Describe()
        {
            return " \"" + text.Replace("\r", "").Replace("\n", "\\n") + "\"";
        }
    }

    public class EditText : TextView
    {
        private IInputFilter[] filters = new IInputFilter[0];

        public EditText(Context context) : base(context)
        {
        }

        public void SetFilters(IInputFilter[] filters)
        {
            this.filters = filters;
        }

        /// <summary>
        /// Types the characters one by one, each through the input filters with the cursor at the end:
        /// a filter's null keeps the character, anything else replaces it.
        /// </summary>
        internal void Type(string characters)
        {
            foreach (var character in characters)
            {
                string typed = character.ToString();
                foreach (var filter in filters)
                {
                    var replacement = filter.FilterFormatted(new Java.Lang.String(typed), 0, typed.Length, new SpannedString(Text), Text.Length, Text.Length);
                    typed = replacement == null ? typed : replacement.ToString();
                }
                Text += typed;
            }
        }
    }

    public class Button : TextView
    {
        public Button(Context context) : base(context)
        {
        }
    }

    public class CheckBox : Button
    {
        public CheckBox(Context context) : base(context)
        {
        }

        public bool Checked { get; set; }

        internal override string Describe()
        {
            return base.Describe() + (Checked ? " checked" : "");
        }
    }

    public class ImageView : View
    {
        internal Bitmap bitmap;

        public ImageView(Context context) : base(context)
        {
        }

        public void SetImageBitmap(Bitmap bm)
        {
            bitmap = bm;
        }

        public void SetScaleType(ScaleType scaleType)
        {
        }

        internal override string Describe()
        {
            return bitmap == null ? "" : $" image {bitmap.Width}x{bitmap.Height}";
        }

        public sealed class ScaleType : Java.Lang.Object
        {
            public static ScaleType CenterInside { get; } = new ScaleType();
        }
    }

    public class ProgressBar : View
    {
        public ProgressBar(Context context) : base(context)
        {
        }
    }

    public class LinearLayout : ViewGroup
    {
        public LinearLayout(Context context) : base(context)
        {
        }
    }

    public class RelativeLayout : ViewGroup
    {
        public RelativeLayout(Context context) : base(context)
        {
        }
    }

    public class ScrollView : ViewGroup
    {
        public ScrollView(Context context) : base(context)
        {
        }
    }

    public interface ISpinnerAdapter
    {
        int Count { get; }

        Java.Lang.Object GetItem(int position);
    }

    public class ArrayAdapter : Java.Lang.Object, ISpinnerAdapter
    {
        private readonly IList objects;

        public ArrayAdapter(Context context, int textViewResourceId, IList objects)
        {
            this.objects = objects;
        }

        public int Count => objects.Count;

        public Java.Lang.Object GetItem(int position)
        {
            return new Java.Lang.String(objects[position].ToString());
        }
    }

    public class AdapterView : ViewGroup
    {
        public AdapterView(Context context) : base(context)
        {
        }

        public event EventHandler<ItemSelectedEventArgs> ItemSelected;

        protected void OnItemSelected(int position)
        {
            ItemSelected?.Invoke(this, new ItemSelectedEventArgs(this, null, position, position));
        }

        public class ItemSelectedEventArgs : EventArgs
        {
            public ItemSelectedEventArgs(AdapterView parent, View view, int position, long id)
            {
                Position = position;
            }

            public int Position { get; }
        }
    }

    public class Spinner : AdapterView
    {
        private ISpinnerAdapter adapter;

        public Spinner(Context context) : base(context)
        {
        }

        /// <summary>
        /// Setting the adapter selects its first item.
        /// </summary>
        public ISpinnerAdapter Adapter
        {
            get => adapter;
            set
            {
                adapter = value;
                SelectedItemPosition = -1;
                SetSelection(0);
            }
        }

        public int SelectedItemPosition { get; private set; } = -1;

        /// <summary>
        /// Raises ItemSelected with the position; one outside the adapter selects nothing.
        /// </summary>
        public void SetSelection(int position)
        {
            if (adapter != null && position >= 0 && position < adapter.Count)
            {
                SelectedItemPosition = position;
                OnItemSelected(position);
            }
        }

        internal override string Describe()
        {
            var items = Enumerable.Range(0, adapter?.Count ?? 0).Select(i => i == SelectedItemPosition ? $"[{adapter.GetItem(i)}]" : adapter.GetItem(i).ToString());
            return " items: " + string.Join(" | ", items);
        }
    }
}

namespace Android.Webkit
{
    public interface IWebResourceRequest
    {
        Android.Net.Uri Url { get; }
    }

    public class WebSettings : Java.Lang.Object
    {
        public bool JavaScriptEnabled { get; set; }
    }

    public class WebViewClient : Java.Lang.Object
    {
        public virtual bool ShouldOverrideUrlLoading(WebView view, IWebResourceRequest request)
        {
            return false;
        }
    }

    /// <summary>
    /// Renders nothing: LoadUrl sets Url.
    /// </summary>
    public class WebView : ViewGroup
    {
        private WebViewClient client;

        public WebView(Context context) : base(context)
        {
        }

        public WebSettings Settings { get; } = new WebSettings();

        public string Url { get; private set; }

        public void SetWebViewClient(WebViewClient client)
        {
            this.client = client;
        }

        public void LoadUrl(string url)
        {
            Url = url;
        }

        /// <summary>
        /// A tap on a link in the page: the client may take the url, else the page loads it.
        /// </summary>
        internal void TapLink(string url)
        {
            if (client == null || !client.ShouldOverrideUrlLoading(this, new Request(Android.Net.Uri.Parse(url))))
            {
                LoadUrl(url);
            }
        }

        internal override string Describe()
        {
            return " url " + Url;
        }

        private class Request : Java.Lang.Object, IWebResourceRequest
        {
            public Request(Android.Net.Uri url)
            {
                Url = url;
            }

            public Android.Net.Uri Url { get; }
        }
    }
}
