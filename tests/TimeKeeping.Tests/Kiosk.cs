// Test helpers: the app started on the device stand-in as the device console starts it, driven by the
// console's commands, and the server replacement run in this process on a free loopback port.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text.Json;
using System.Threading;
using Android;
using Microsoft.AspNetCore.Builder;
using SkiaSharp;
using TimeKeeping.AndroidApp;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace TimeKeeping.Tests
{
    public sealed class Kiosk : IDisposable
    {
        // One storage folder for the whole run, as the app's log stays where it was first opened.
        public static readonly string Storage = Path.Combine(Path.GetTempPath(), "timekeeping-tests-" + Environment.ProcessId);
        public static readonly string SettingsFile = Path.Combine(Storage, "Documents", "TimeKeepingConfig", "TimeKeeping.config.txt");

        public readonly Device Device;
        private readonly List<string> said = new List<string>();

        /// <summary>
        /// Starts the app as a new process would (static fields empty) and answers the permission prompt.
        /// </summary>
        public Kiosk(bool keepSettings = false, string answer = "allow")
        {
            if (!keepSettings && File.Exists(SettingsFile))
            {
                File.Delete(SettingsFile);
            }
            MainActivity.logoLocation = null;
            MainActivity.logoBytes = null;
            Device = new Device(Storage);
            Device.Said += message => { lock (said) said.Add(message); };
            Device.Launch(typeof(MainActivity).Assembly);
            Device.WaitUntilQuiet(50);
            Do(answer);
        }

        public string Screen => Device.Screen();

        public string Said
        {
            get { lock (said) return string.Join("\n", said); }
        }

        public void Do(params string[] commands)
        {
            foreach (var command in commands)
            {
                Device.Run(command);
                Device.WaitUntilQuiet(50);
            }
        }

        /// <summary>
        /// Waits for background work until the screen (with the toasts and prompts) holds the text.
        /// </summary>
        public void WaitFor(string text)
        {
            var until = DateTime.UtcNow.AddSeconds(15);
            while (!(Screen + Said).Contains(text))
            {
                Assert.True(DateTime.UtcNow < until, $"No \"{text}\" in:\n{Screen}\n{Said}");
                Thread.Sleep(20);
            }
        }

        /// <summary>
        /// The operator settings pointing both servers at the server replacement.
        /// </summary>
        public void PointAt(LocalServer server, params string[] moreSettings)
        {
            Do("type editTextCodeUtilizator 69696969", "click buttonSend",
                "clear editTextServerUrl", "type editTextServerUrl " + server.Api,
                "clear editTextServerProposalUrl", "type editTextServerProposalUrl " + server.Api);
            Do(moreSettings);
            Do("click buttonSaveConfigurationChanges");
        }

        /// <summary>
        /// A JPEG file made for the run, for the camera to return.
        /// </summary>
        public static string Photo(int width, int height)
        {
            var path = Path.Combine(Storage, $"photo_{width}x{height}.jpg");
            using (var bitmap = new SKBitmap(width, height))
            using (var canvas = new SKCanvas(bitmap))
            using (var file = File.Create(path))
            {
                canvas.Clear(SKColors.Orange);
                bitmap.Encode(file, SKEncodedImageFormat.Jpeg, 90);
            }
            return path;
        }

        public void Dispose()
        {
            Device.Quit();
        }
    }

    /// <summary>
    /// The server replacement with its own files folder; its request lines are kept in Log.
    /// </summary>
    public sealed class LocalServer : IDisposable
    {
        private static readonly HttpClient Http = new HttpClient();
        private readonly WebApplication app;
        private readonly StringWriter log = new StringWriter();

        public LocalServer()
        {
            Files = Path.Combine(Kiosk.Storage, "server-files-" + Guid.NewGuid().ToString("N"));
            Console.SetOut(log);
            app = TimeKeepingServer.Server.Create(new[] { "--urls", "http://127.0.0.1:0", "--files", Files });
            app.StartAsync().GetAwaiter().GetResult();
            Api = app.Urls.First() + "/api/";
        }

        public string Api { get; }

        public string Files { get; }

        public string Log => log.ToString();

        public JsonElement Get(string route)
        {
            return JsonDocument.Parse(Http.GetStringAsync(Api + route).Result).RootElement;
        }

        public JsonElement Post(string route, object body)
        {
            var response = Http.PostAsync(Api + route, new StringContent(JsonSerializer.Serialize(body), System.Text.Encoding.UTF8, "application/json")).Result;
            return JsonDocument.Parse(response.Content.ReadAsStringAsync().Result).RootElement;
        }

        /// <summary>
        /// The size of the one photo the server has saved of a state change.
        /// </summary>
        public (int Width, int Height) Snapshot()
        {
            using (var snapshot = SKBitmap.Decode(Directory.GetFiles(Path.Combine(Files, "snapshots")).Single()))
            {
                return (snapshot.Width, snapshot.Height);
            }
        }

        public int State(string code)
        {
            return Get($"user/{code}/1/information").GetProperty("userStatusId").GetInt32();
        }

        public void Dispose()
        {
            app.DisposeAsync().AsTask().Wait();
        }
    }
}
