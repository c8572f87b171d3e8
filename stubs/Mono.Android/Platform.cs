// Stand-in for Xamarin's Android.OS, Android.Net, Android.Provider, Android.Runtime, Android.Manifest,
// Android.Resource and the support library's ActivityCompat and ContextCompat: only what the app calls.
using System;
using System.IO;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Content.PM;

namespace Android.OS
{
    public interface IBinder
    {
    }

    public interface IParcelable
    {
    }

    /// <summary>
    /// The state an activity saves for its recreation; the device stand-in never recreates one.
    /// </summary>
    public class Bundle : Java.Lang.Object
    {
        private readonly System.Collections.Generic.Dictionary<string, object> values = new System.Collections.Generic.Dictionary<string, object>();

        public void PutBoolean(string key, bool value)
        {
            values[key] = value;
        }

        public bool GetBoolean(string key)
        {
            return values.TryGetValue(key, out var value) && (bool)value;
        }

        public void PutString(string key, string value)
        {
            values[key] = value;
        }

        public string GetString(string key)
        {
            return values.TryGetValue(key, out var value) ? (string)value : null;
        }
    }

    public enum BuildVersionCodes
    {
        M = 23,
        P = 28
    }

    public static class Build
    {
        public static class VERSION
        {
            public static BuildVersionCodes SdkInt => BuildVersionCodes.P;
        }
    }

    public static class Environment
    {
        public const string DirectoryDocuments = "Documents";
        public const string DirectoryPictures = "Pictures";

        /// <summary>
        /// The folder of that type under the device's storage folder.
        /// </summary>
        public static Java.IO.File GetExternalStoragePublicDirectory(string type)
        {
            return new Java.IO.File(Path.Combine(Device.Current.Storage, type));
        }
    }

    public static class StrictMode
    {
        public static void SetVmPolicy(VmPolicy policy)
        {
        }

        public class VmPolicy : Java.Lang.Object
        {
            public class Builder : Java.Lang.Object
            {
                public VmPolicy Build()
                {
                    return new VmPolicy();
                }
            }
        }
    }
}

namespace Android.Net
{
    public class Uri : Java.Lang.Object, Android.OS.IParcelable
    {
        private readonly string uri;

        private Uri(string uri)
        {
            this.uri = uri;
        }

        public string Path => new System.Uri(uri).LocalPath;

        public static Uri FromFile(Java.IO.File file)
        {
            return new Uri(new System.Uri(file.AbsolutePath).AbsoluteUri);
        }

        public static Uri Parse(string uriString)
        {
            return new Uri(uriString);
        }

        public override string ToString()
        {
            return uri;
        }
    }
}

namespace Android.Provider
{
    public static class MediaStore
    {
        public const string ActionImageCapture = "android.media.action.IMAGE_CAPTURE";
        public const string ExtraOutput = "output";
    }
}

namespace Android.Runtime
{
    [AttributeUsage(AttributeTargets.All)]
    public sealed class PreserveAttribute : Attribute
    {
        public bool AllMembers { get; set; }
    }

    [AttributeUsage(AttributeTargets.Parameter | AttributeTargets.ReturnValue)]
    public sealed class GeneratedEnumAttribute : Attribute
    {
    }

    /// <summary>
    /// Names the app's Resource class, where the layouts, ids and strings have their numbers.
    /// </summary>
    [AttributeUsage(AttributeTargets.Assembly)]
    public sealed class ResourceDesignerAttribute : Attribute
    {
        public ResourceDesignerAttribute(string fullName)
        {
            FullName = fullName;
        }

        public string FullName { get; }
        public bool IsApplication { get; set; }
    }
}

namespace Android
{
    public static class Manifest
    {
        public static class Permission
        {
            public const string Camera = "android.permission.CAMERA";
            public const string WriteExternalStorage = "android.permission.WRITE_EXTERNAL_STORAGE";
        }
    }

    public static class Resource
    {
        public static class Animation
        {
            public const int SlideInLeft = 17432578;
            public const int SlideOutRight = 17432579;
        }
    }
}

namespace Android.Media
{
    /// <summary>
    /// The app only imports this namespace.
    /// </summary>
    internal static class NamespaceImportedByTheApp
    {
    }
}

namespace Android.Support.V4.App
{
    public static class ActivityCompat
    {
        /// <summary>
        /// True once the user has refused the permission.
        /// </summary>
        public static bool ShouldShowRequestPermissionRationale(Activity activity, string permission)
        {
            return activity.device.denied.Contains(permission);
        }

        public static void RequestPermissions(Activity activity, string[] permissions, int requestCode)
        {
            activity.device.AskPermissions(activity, permissions, requestCode);
        }
    }
}

namespace Android.Support.V4.Content
{
    public static class ContextCompat
    {
        public static Permission CheckSelfPermission(Context context, string permission)
        {
            return context.device.granted.Contains(permission) ? Permission.Granted : Permission.Denied;
        }
    }
}
