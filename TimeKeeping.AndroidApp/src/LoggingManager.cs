using Android.OS;
using Java.IO;
using NLog;
using NLog.Config;
using NLog.Layouts;
using NLog.Targets;
using System;

namespace TimeKeeping.AndroidApp
{
    public static class LoggingManager
    {
        private static File _dir;
        private static File _file;
        private static Logger Instance { get; }

        static  LoggingManager()
        {
            _dir = new File(Android.OS.Environment.GetExternalStoragePublicDirectory(Android.OS.Environment.DirectoryDocuments), "TimeKeeping.AndroidApp.Logs");
            if (!_dir.Exists())
            {
                _dir.Mkdirs();
            }

            _file = new File(_dir, "TimeKeeping_Log.txt");
            var filePath = _file.AbsolutePath;

            LogManager.ThrowExceptions = true;
            LogManager.ThrowConfigExceptions = true;
            LogManager.GlobalThreshold = LogLevel.Info;
            LogManager.EnableLogging();
            LogManager.Configuration = new LoggingConfiguration();

            // Step 2. Create targets and add them to the configuration 
            FileTarget fileTarget = new FileTarget
            {
                Name = "default",
                AutoFlush = true,
                CreateDirs = true,
                FileNameKind = NLog.Targets.FilePathKind.Absolute,
                FileName = filePath,
                KeepFileOpen = false,
                Encoding = System.Text.Encoding.UTF8,

                
                ArchiveEvery = NLog.Targets.FileArchivePeriod.Day,
                ArchiveFileName = Layout.FromString(_dir.AbsolutePath + "\\ArchivedLogs\\Archive_${shortdate}.{##}.txt"),
                ArchiveNumbering = ArchiveNumberingMode.Sequence,
                
                Layout = Layout.FromString("${newline}${longdate} - ${level:uppercase=true}: ${message}" + "${onexception:${newline}EXCEPTION\\: ${exception:format=ToString}}")
            };
            LogManager.Configuration.AddTarget("file", fileTarget);

            // Step 4. Define rules
            LogManager.Configuration.LoggingRules.Add(new LoggingRule("*", LogLevel.Info, fileTarget));

            // Step 5. Activate the configuration
            LogManager.ReconfigExistingLoggers();

            Instance = LogManager.GetCurrentClassLogger();
        }

        public static void WriteErrorToLog(Exception ex, string message)
        {
            Instance.Error(ex, message);
        }

        public static void WriteInfoToLog(string message)
        {
            Instance.Info(message);
        }
    }
}
