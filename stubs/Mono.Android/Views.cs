// Stand-in for Xamarin's Android.Views, Android.Views.InputMethods, Android.Text and Android.Text.Method:
// views that hold their state and raise the app's events, and the layout inflater that builds them from
// the app's Resources/layout/*.xml.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Android.App;
using Android.Content;
using Android.OS;

namespace Android.Views
{
    public enum ViewStates
    {
        Visible = 0,
        Invisible = 4,
        Gone = 8
    }

    public enum Keycode
    {
        Enter = 66
    }

    [Flags]
    public enum GravityFlags
    {
        CenterVertical = 16,
        Center = 17
    }

    public enum WindowFeatures
    {
        NoTitle = 1
    }

    public class Window : Java.Lang.Object
    {
        public bool RequestFeature(WindowFeatures featureId)
        {
            return true;
        }
    }

    public class View : Java.Lang.Object
    {
        internal readonly Context context;
        internal readonly List<View> children = new List<View>();
        internal string idName;

        public View(Context context)
        {
            this.context = context;
        }

        public int Id { get; set; }

        public bool Enabled { get; set; } = true;

        public ViewStates Visibility { get; set; }

        public IBinder WindowToken { get; } = new WindowTokenBinder();

        public event EventHandler Click;
        public event EventHandler<KeyEventArgs> KeyPress;
        public event EventHandler<FocusChangeEventArgs> FocusChange;

        public T FindViewById<T>(int id) where T : View
        {
            return (T)All().FirstOrDefault(v => v.Id == id);
        }

        /// <summary>
        /// Gives this view the focus of its activity; the old and the new one raise FocusChange.
        /// </summary>
        public bool RequestFocus()
        {
            var activity = (Activity)context;
            var old = activity.focused;
            if (old != this)
            {
                activity.focused = this;
                old?.FocusChange?.Invoke(old, new FocusChangeEventArgs(false));
                FocusChange?.Invoke(this, new FocusChangeEventArgs(true));
            }
            return true;
        }

        public bool PostDelayed(Action action, long delayMillis)
        {
            context.device.Post(action, delayMillis);
            return true;
        }

        public void RequestLayout()
        {
        }

        /// <summary>
        /// This view and every view under it, in layout order.
        /// </summary>
        internal IEnumerable<View> All()
        {
            return new[] { this }.Concat(children.SelectMany(c => c.All()));
        }

        /// <summary>
        /// A disabled view ignores a click.
        /// </summary>
        internal void PerformClick()
        {
            if (Enabled)
            {
                Click?.Invoke(this, EventArgs.Empty);
            }
        }

        internal void PerformKey(Keycode keyCode)
        {
            KeyPress?.Invoke(this, new KeyEventArgs(keyCode));
        }

        /// <summary>
        /// The view's own state as the screen prints it.
        /// </summary>
        internal virtual string Describe()
        {
            return "";
        }

        public class KeyEventArgs : EventArgs
        {
            public KeyEventArgs(Keycode keyCode)
            {
                KeyCode = keyCode;
            }

            public Keycode KeyCode { get; }
            public bool Handled { get; set; }
        }

        public class FocusChangeEventArgs : EventArgs
        {
            public FocusChangeEventArgs(bool hasFocus)
            {
                HasFocus = hasFocus;
            }

            public bool HasFocus { get; }
        }

        private class WindowTokenBinder : Java.Lang.Object, IBinder
        {
        }
    }

    public class ViewGroup : View
    {
        public ViewGroup(Context context) : base(context)
        {
        }
    }

    /// <summary>
    /// Builds a layout from the app's embedded layout/NAME.xml: element names pick the view class,
    /// android:id, android:text, android:enabled and android:visibility set the start state.
    /// </summary>
    public class LayoutInflater : Java.Lang.Object
    {
        private static readonly XNamespace AndroidNamespace = "http://schemas.android.com/apk/res/android";
        private readonly Context context;

        public LayoutInflater(Context context)
        {
            this.context = context;
        }

        public View Inflate(int resource, ViewGroup root, bool attachToRoot)
        {
            var layoutName = AppResources.Name(context.GetType().Assembly, "Layout", resource);
            return Build(AppResources.Xml(context.GetType().Assembly, "layout/" + layoutName + ".xml").Root);
        }

        private View Build(XElement element)
        {
            var type = typeof(View).Assembly.GetTypes().Single(t => t.Name == element.Name.LocalName && typeof(View).IsAssignableFrom(t));
            var view = (View)Activator.CreateInstance(type, context);
            var id = (string)element.Attribute(AndroidNamespace + "id");
            if (id != null && id.StartsWith("@+id/"))
            {
                view.idName = id.Substring("@+id/".Length);
                view.Id = AppResources.Value(context.GetType().Assembly, "Id", view.idName);
            }
            var text = (string)element.Attribute(AndroidNamespace + "text");
            if (text != null)
            {
                ((Android.Widget.TextView)view).Text = AppResources.Text(context.GetType().Assembly, text);
            }
            view.Enabled = (string)element.Attribute(AndroidNamespace + "enabled") != "false";
            var visibility = (string)element.Attribute(AndroidNamespace + "visibility");
            view.Visibility = visibility == "invisible" ? ViewStates.Invisible : visibility == "gone" ? ViewStates.Gone : ViewStates.Visible;
            view.children.AddRange(element.Elements().Select(Build));
            return view;
        }
    }

    /// <summary>
    /// The app's resources: the numbers of its Resource class (named by its ResourceDesigner attribute)
    /// and its embedded layout and values files.
    /// </summary>
    internal static class AppResources
    {
        private static Type Designer(Assembly app)
        {
            var designer = app.GetCustomAttribute<Android.Runtime.ResourceDesignerAttribute>();
            return app.GetType(designer.FullName, true);
        }

        private static IEnumerable<FieldInfo> Constants(Assembly app, string kind)
        {
            return Designer(app).GetNestedType(kind).GetFields(BindingFlags.Public | BindingFlags.Static);
        }

        public static string Name(Assembly app, string kind, int value)
        {
            return Constants(app, kind).Single(f => (int)f.GetValue(null) == value).Name;
        }

        public static int Value(Assembly app, string kind, string name)
        {
            return (int)Constants(app, kind).Single(f => f.Name == name).GetValue(null);
        }

        public static XDocument Xml(Assembly app, string name)
        {
            using (var stream = app.GetManifestResourceStream(name) ?? throw new InvalidOperationException("The app has no resource " + name))
            {
                return XDocument.Load(stream);
            }
        }

        /// <summary>
        /// A text as written, or the value of "@string/NAME" from values/strings.xml.
        /// </summary>
        public static string Text(Assembly app, string text)
        {
            if (!text.StartsWith("@string/"))
            {
                return text;
            }
            return Xml(app, "values/strings.xml").Root.Elements("string").Single(s => "@string/" + (string)s.Attribute("name") == text).Value;
        }
    }
}

namespace Android.Views.InputMethods
{
    public enum ShowFlags
    {
        Implicit = 1
    }

    public enum HideSoftInputFlags
    {
        None = 0
    }

    /// <summary>
    /// Records on the device whether the keyboard shows.
    /// </summary>
    public class InputMethodManager : Java.Lang.Object
    {
        private readonly Device device;

        internal InputMethodManager(Device device)
        {
            this.device = device;
        }

        public bool ShowSoftInput(View view, ShowFlags flags)
        {
            device.KeyboardShown = true;
            return true;
        }

        public bool HideSoftInputFromWindow(IBinder windowToken, HideSoftInputFlags flags)
        {
            device.KeyboardShown = false;
            return true;
        }
    }
}

namespace Android.Text
{
    public interface ISpanned : Java.Lang.ICharSequence
    {
    }

    public interface IInputFilter
    {
        Java.Lang.ICharSequence FilterFormatted(Java.Lang.ICharSequence source, int start, int end, ISpanned dest, int dstart, int dend);
    }

    public class SpannedString : Java.Lang.String, ISpanned
    {
        public SpannedString(string text) : base(text)
        {
        }
    }

    public class TextChangedEventArgs : EventArgs
    {
        public TextChangedEventArgs(Java.Lang.ICharSequence text, int start, int before, int after)
        {
            Text = text;
        }

        public Java.Lang.ICharSequence Text { get; }
    }
}

namespace Android.Text.Method
{
    public interface IMovementMethod
    {
    }

    public class ScrollingMovementMethod : Java.Lang.Object, IMovementMethod
    {
    }
}
