// Stand-in for the phone: one UI thread, the activity stack, the permission prompt, the camera, the
// storage folder, the screen print and the typed commands, as the app's code relies on Android and a
// user providing them.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Views;
using Android.Widget;

namespace Android
{
    public class Device
    {
        private readonly BlockingCollection<Action> queue = new BlockingCollection<Action>();
        private readonly Thread uiThread;
        private int pendingWork;
        private (Activity Activity, string[] Permissions, int RequestCode)? permissionPrompt;
        private (Activity Activity, int RequestCode, string Output)? cameraRequest;

        internal readonly List<Activity> activities = new List<Activity>();
        internal readonly HashSet<string> granted = new HashSet<string>();
        internal readonly HashSet<string> denied = new HashSet<string>();

        /// <summary>
        /// Starts the device's UI thread; storage is the folder that stands for the phone's storage.
        /// </summary>
        public Device(string storage)
        {
            Storage = Path.GetFullPath(storage);
            Directory.CreateDirectory(Storage);
            Current = this;
            uiThread = new Thread(() =>
            {
                foreach (var action in queue.GetConsumingEnumerable())
                {
                    try
                    {
                        action();
                    }
                    catch (Exception ex)
                    {
                        Say("App error: " + ex);
                    }
                    finally
                    {
                        Interlocked.Decrement(ref pendingWork);
                    }
                }
            }) { IsBackground = true, Name = "UI" };
            uiThread.Start();
        }

        public static Device Current { get; private set; }

        public string Storage { get; }

        public bool KeyboardShown { get; internal set; }

        /// <summary>
        /// Toasts, prompts and app errors, as they come.
        /// </summary>
        public event Action<string> Said;

        public Activity TopActivity => activities.LastOrDefault();

        internal void Say(string message)
        {
            Said?.Invoke(message);
        }

        internal void Post(Action action, long delayMillis)
        {
            Interlocked.Increment(ref pendingWork);
            if (delayMillis <= 0)
            {
                Enqueue(action);
            }
            else
            {
                Task.Delay(TimeSpan.FromMilliseconds(delayMillis)).ContinueWith(_ => Enqueue(action));
            }
        }

        private void Enqueue(Action action)
        {
            if (!queue.IsAddingCompleted)
            {
                queue.Add(action);
            }
        }

        /// <summary>
        /// Runs at once on the UI thread, else posts to it.
        /// </summary>
        internal void RunOnUiThread(Action action)
        {
            if (Thread.CurrentThread == uiThread)
            {
                action();
            }
            else
            {
                Post(action, 0);
            }
        }

        /// <summary>
        /// Runs the action on the UI thread and waits for it.
        /// </summary>
        public void Invoke(Action action)
        {
            if (queue.IsAddingCompleted)
            {
                throw new InvalidOperationException("The app has ended.");
            }
            Exception error = null;
            using (var done = new ManualResetEventSlim())
            {
                Post(() =>
                {
                    try
                    {
                        action();
                    }
                    catch (Exception ex)
                    {
                        error = ex;
                    }
                    finally
                    {
                        done.Set();
                    }
                }, 0);
                done.Wait();
            }
            if (error != null)
            {
                ExceptionDispatchInfo.Throw(error);
            }
        }

        /// <summary>
        /// Waits until no UI work is queued or running and none has come for quietMilliseconds.
        /// </summary>
        public void WaitUntilQuiet(int quietMilliseconds)
        {
            var quietSince = DateTime.UtcNow;
            while (DateTime.UtcNow - quietSince < TimeSpan.FromMilliseconds(quietMilliseconds))
            {
                Thread.Sleep(10);
                if (Volatile.Read(ref pendingWork) > 0)
                {
                    quietSince = DateTime.UtcNow;
                }
            }
        }

        /// <summary>
        /// Starts the app's MainLauncher activity as Android starts an app.
        /// </summary>
        public void Launch(Assembly app)
        {
            var launcher = app.GetTypes().Single(t => t.GetCustomAttribute<ActivityAttribute>()?.MainLauncher == true);
            Start(new Intent(null, launcher), null, -1);
        }

        /// <summary>
        /// Creates the activity the intent names and puts it on top, or asks the camera for a photo.
        /// </summary>
        internal void Start(Intent intent, Activity caller, int requestCode)
        {
            RunOnUiThread(() =>
            {
                if (intent.Action == Android.Provider.MediaStore.ActionImageCapture)
                {
                    cameraRequest = (caller, requestCode, ((Android.Net.Uri)intent.extras[Android.Provider.MediaStore.ExtraOutput]).Path);
                    Say("Camera: waiting for a photo (photo FILE, or back)");
                    return;
                }
                var activity = (Activity)Activator.CreateInstance(intent.component);
                activity.Intent = intent;
                activity.caller = caller;
                activity.requestCode = requestCode;
                activities.Add(activity);
                activity.OnCreate(null);
                activity.OnResume();
            });
        }

        /// <summary>
        /// Removes the activity, hands its result to the one that started it for a result, and resumes
        /// the one now on top.
        /// </summary>
        internal void Finish(Activity activity)
        {
            RunOnUiThread(() =>
            {
                if (!activities.Remove(activity))
                {
                    return;
                }
                activity.OnDestroy();
                if (activity.requestCode >= 0 && activities.Contains(activity.caller))
                {
                    activity.caller.OnActivityResult(activity.requestCode, activity.result, activity.resultData);
                }
                TopActivity?.OnResume();
            });
        }

        internal void AskPermissions(Activity activity, string[] permissions, int requestCode)
        {
            permissionPrompt = (activity, permissions, requestCode);
            Say("Permission prompt: " + string.Join(", ", permissions) + " (allow or deny)");
        }

        /// <summary>
        /// Answers the permission prompt on the UI thread.
        /// </summary>
        public void AnswerPermissions(bool allow)
        {
            Invoke(() =>
            {
                var prompt = permissionPrompt ?? throw new InvalidOperationException("No permission prompt is showing.");
                permissionPrompt = null;
                foreach (var permission in prompt.Permissions)
                {
                    (allow ? granted : denied).Add(permission);
                }
                var results = prompt.Permissions.Select(p => allow ? Permission.Granted : Permission.Denied).ToArray();
                prompt.Activity.OnRequestPermissionsResult(prompt.RequestCode, prompt.Permissions, results);
                // The prompt paused the activity; it resumes once answered.
                prompt.Activity.OnResume();
            });
        }

        /// <summary>
        /// The camera returns the file as the photo: it is copied to the requested output.
        /// </summary>
        public void TakePhoto(string file)
        {
            Invoke(() =>
            {
                var request = cameraRequest ?? throw new InvalidOperationException("The camera is not open.");
                File.Copy(file, request.Output, true);
                cameraRequest = null;
                request.Activity.OnActivityResult(request.RequestCode, Result.Ok, null);
            });
        }

        /// <summary>
        /// The back key: cancels the camera, the dialog on top, or finishes the activity on top.
        /// </summary>
        public void Back()
        {
            Invoke(() =>
            {
                var top = TopActivity;
                if (cameraRequest is var (activity, requestCode, _))
                {
                    cameraRequest = null;
                    activity.OnActivityResult(requestCode, Result.Canceled, null);
                }
                else if (top?.dialogs.Count > 0)
                {
                    var dialog = top.dialogs.Last();
                    dialog.OnCancel(dialog.Dialog);
                    top.dialogs.Remove(dialog);
                }
                else if (top != null)
                {
                    top.Finish();
                }
            });
        }

        /// <summary>
        /// Ends the app: every activity left gets OnDestroy.
        /// </summary>
        public void Quit()
        {
            Invoke(() =>
            {
                foreach (var activity in Enumerable.Reverse(activities.ToList()))
                {
                    activities.Remove(activity);
                    activity.OnDestroy();
                }
            });
            queue.CompleteAdding();
        }

        /// <summary>
        /// Runs one command of the device console; false once the app is ended.
        /// </summary>
        public bool Run(string commandLine)
        {
            var words = commandLine.Trim().Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
            string Argument(int index) => words.Length > index ? words[index] : throw new ArgumentException("Usage: see the device's commands.");
            switch (words.FirstOrDefault())
            {
                case null:
                    return true;
                case "type":
                    Invoke(() => Find<EditText>(Argument(1)).Type(Argument(2)));
                    return true;
                case "clear":
                    Invoke(() => Find<EditText>(Argument(1)).Text = "");
                    return true;
                case "enter":
                    Invoke(() => Find<View>(Argument(1)).PerformKey(Keycode.Enter));
                    return true;
                case "click":
                    Invoke(() => Find<View>(Argument(1)).PerformClick());
                    return true;
                case "focus":
                    Invoke(() => Find<View>(Argument(1)).RequestFocus());
                    return true;
                case "check":
                    Invoke(() => Find<CheckBox>(Argument(1)).Checked ^= true);
                    return true;
                case "select":
                    Invoke(() => Find<Spinner>(Argument(1)).SetSelection(int.Parse(Argument(2))));
                    return true;
                case "link":
                    Invoke(() => Find<Android.Webkit.WebView>(Argument(1)).TapLink(Argument(2)));
                    return true;
                case "photo":
                    TakePhoto(commandLine.Trim().Substring("photo".Length).Trim());
                    return true;
                case "allow":
                case "deny":
                    AnswerPermissions(words[0] == "allow");
                    return true;
                case "back":
                    Back();
                    return true;
                case "wait":
                    Thread.Sleep(int.Parse(Argument(1)));
                    return true;
                case "quit":
                    Quit();
                    return false;
                default:
                    throw new ArgumentException("Unknown command: " + words[0]);
            }
        }

        /// <summary>
        /// The view with that id name on the dialog on top, else on the activity on top.
        /// </summary>
        public T Find<T>(string idName) where T : View
        {
            var top = TopActivity ?? throw new InvalidOperationException("No activity is showing.");
            var root = top.dialogs.Count > 0 ? top.dialogs.Last().View : top.content;
            return root?.All().OfType<T>().FirstOrDefault(v => v.idName == idName) ?? throw new ArgumentException($"No {typeof(T).Name} {idName} on the screen.");
        }

        /// <summary>
        /// The activity's label and class, each view with an id in layout order with its state, then the
        /// dialog on top if any.
        /// </summary>
        public string Screen()
        {
            var screen = new StringBuilder();
            Invoke(() =>
            {
                var top = TopActivity;
                if (top == null)
                {
                    screen.AppendLine("== (no activity)");
                    return;
                }
                var label = top.GetType().GetCustomAttribute<ActivityAttribute>()?.Label ?? "";
                screen.AppendLine($"== {AppResources.Text(top.GetType().Assembly, label)} ({top.GetType().Name})");
                Print(screen, top.content);
                var dialog = top.dialogs.LastOrDefault();
                if (dialog != null)
                {
                    screen.AppendLine($"-- dialog {dialog.Tag} ({dialog.GetType().Name})");
                    Print(screen, dialog.View);
                }
            });
            return screen.ToString();
        }

        /// <summary>
        /// A hidden or gone view is printed as such, without the views under it.
        /// </summary>
        private static void Print(StringBuilder screen, View view)
        {
            if (view == null)
            {
                return;
            }
            if (view.idName != null)
            {
                screen.Append($"{view.idName} [{view.GetType().Name}]{view.Describe()}");
                screen.Append(view.Visibility == ViewStates.Invisible ? " hidden" : view.Visibility == ViewStates.Gone ? " gone" : "");
                screen.AppendLine(view.Enabled ? "" : " disabled");
            }
            if (view.Visibility == ViewStates.Visible)
            {
                view.children.ForEach(child => Print(screen, child));
            }
        }
    }
}
