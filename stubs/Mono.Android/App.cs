// Stand-in for Xamarin's Android.App and Android.Content: activities, fragments and dialogs, intents and
// contexts, run by the device stand-in (Device.cs) as Android runs them.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Content.PM;
using Android.Content.Res;
using Android.OS;
using Android.Views;
using Android.Views.InputMethods;

namespace Android.App
{
    public enum Result
    {
        Canceled = 0,
        Ok = -1
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ActivityAttribute : Attribute
    {
        public string Label { get; set; }
        public bool MainLauncher { get; set; }
    }

    public class Activity : Context
    {
        internal Activity caller;
        internal int requestCode = -1;
        internal Result result = Result.Canceled;
        internal Intent resultData;
        internal View content;
        internal View focused;
        internal readonly List<DialogFragment> dialogs = new List<DialogFragment>();
        private FragmentManager fragmentManager;

        public Intent Intent { get; set; }

        public FragmentManager FragmentManager => fragmentManager ?? (fragmentManager = new FragmentManager(this));

        public Resources Resources { get; } = new Resources();

        public View CurrentFocus => focused;

        public bool IsFinishing { get; private set; }

        protected internal virtual void OnCreate(Bundle savedInstanceState)
        {
        }

        protected internal virtual void OnResume()
        {
        }

        protected virtual void OnSaveInstanceState(Bundle outState)
        {
        }

        protected internal virtual void OnDestroy()
        {
        }

        protected internal virtual void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
        }

        public virtual void OnRequestPermissionsResult(int requestCode, string[] permissions, Permission[] grantResults)
        {
        }

        public void SetContentView(int layoutResID)
        {
            content = new LayoutInflater(this).Inflate(layoutResID, null, false);
        }

        public T FindViewById<T>(int id) where T : View
        {
            return content?.FindViewById<T>(id);
        }

        public override Java.Lang.Object GetSystemService(string name)
        {
            return name == InputMethodService ? new InputMethodManager(device) : null;
        }

        public void RunOnUiThread(Action action)
        {
            device.RunOnUiThread(action);
        }

        public void StartActivity(Intent intent)
        {
            device.Start(intent, this, -1);
        }

        public void StartActivityForResult(Intent intent, int requestCode)
        {
            device.Start(intent, this, requestCode);
        }

        public void OverridePendingTransition(int enterAnim, int exitAnim)
        {
        }

        public void SetResult(Result resultCode, Intent data)
        {
            result = resultCode;
            resultData = data;
        }

        public void Finish()
        {
            IsFinishing = true;
            device.Finish(this);
        }
    }

    public class Fragment : Java.Lang.Object
    {
        public Bundle Arguments { get; set; }

        public Activity Activity { get; internal set; }

        public string Tag { get; internal set; }

        public View View { get; internal set; }

        public virtual void OnCreate(Bundle savedInstanceState)
        {
        }

        public virtual View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            return null;
        }
    }

    public class DialogFragment : Fragment
    {
        public Dialog Dialog { get; private set; }

        /// <summary>
        /// Attaches the fragment to the transaction's activity and shows its view over it.
        /// </summary>
        public int Show(FragmentTransaction transaction, string tag)
        {
            Activity = transaction.activity;
            Tag = tag;
            Dialog = new Dialog();
            Activity.dialogs.Add(this);
            OnCreate(null);
            View = OnCreateView(new LayoutInflater(Activity), null, null);
            return 0;
        }

        public virtual void Dismiss()
        {
            Activity.dialogs.Remove(this);
        }

        public virtual void OnCancel(IDialogInterface dialog)
        {
        }
    }

    public class Dialog : Java.Lang.Object, IDialogInterface
    {
        public Window Window { get; } = new Window();

        public void SetCanceledOnTouchOutside(bool cancel)
        {
        }
    }

    public class FragmentManager : Java.Lang.Object
    {
        private readonly Activity activity;

        internal FragmentManager(Activity activity)
        {
            this.activity = activity;
        }

        public FragmentTransaction BeginTransaction()
        {
            return new FragmentTransaction(activity);
        }

        public Fragment FindFragmentByTag(string tag)
        {
            return activity.dialogs.LastOrDefault(d => d.Tag == tag);
        }
    }

    public class FragmentTransaction : Java.Lang.Object
    {
        internal readonly Activity activity;

        internal FragmentTransaction(Activity activity)
        {
            this.activity = activity;
        }

        public FragmentTransaction Remove(Fragment fragment)
        {
            activity.dialogs.Remove(fragment as DialogFragment);
            return this;
        }

        public FragmentTransaction AddToBackStack(string name)
        {
            return this;
        }
    }
}

namespace Android.Content
{
    public interface IDialogInterface
    {
    }

    public abstract class Context : Java.Lang.Object
    {
        public const string InputMethodService = "input_method";

        internal Device device = Device.Current;

        public abstract Java.Lang.Object GetSystemService(string name);
    }

    public class Intent : Java.Lang.Object
    {
        internal readonly Dictionary<string, object> extras = new Dictionary<string, object>();
        internal readonly Type component;

        public Intent()
        {
        }

        public Intent(string action)
        {
            Action = action;
        }

        public Intent(Context packageContext, Type type)
        {
            component = type;
        }

        public string Action { get; }

        public Intent PutExtra(string name, string value)
        {
            extras[name] = value;
            return this;
        }

        public Intent PutExtra(string name, bool value)
        {
            extras[name] = value;
            return this;
        }

        public Intent PutExtra(string name, int value)
        {
            extras[name] = value;
            return this;
        }

        public Intent PutExtra(string name, IParcelable value)
        {
            extras[name] = value;
            return this;
        }

        public string GetStringExtra(string name)
        {
            return extras.TryGetValue(name, out var value) ? value as string : null;
        }

        public bool GetBooleanExtra(string name, bool defaultValue)
        {
            return extras.TryGetValue(name, out var value) && value is bool flag ? flag : defaultValue;
        }
    }
}

namespace Android.Content.PM
{
    public enum Permission
    {
        Granted = 0,
        Denied = -1
    }
}

namespace Android.Content.Res
{
    public class Resources : Java.Lang.Object
    {
        public Android.Util.DisplayMetrics DisplayMetrics { get; } = new Android.Util.DisplayMetrics();
    }
}

namespace Android.Util
{
    /// <summary>
    /// A 1080x1920 screen at three pixels a dp.
    /// </summary>
    public class DisplayMetrics : Java.Lang.Object
    {
        public int WidthPixels { get; set; } = 1080;
        public int HeightPixels { get; set; } = 1920;
        public float Density { get; set; } = 3;
    }
}
