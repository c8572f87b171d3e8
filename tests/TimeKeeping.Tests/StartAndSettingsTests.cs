using System;
using System.IO;
using System.Linq;
using System.Text.Json;
using TimeKeeping.AndroidApp;
using TimeKeeping.AndroidApp.Utils;
using Xunit;

namespace TimeKeeping.Tests
{
    public class StartAndSettingsTests
    {
        private static readonly string LogFile = Path.Combine(Kiosk.Storage, "Documents", "TimeKeeping.AndroidApp.Logs", "TimeKeeping_Log.txt");

        [Fact]
        public void AllowedStartShowsDateAndGreetingEnablesSendFromTheMinimumLengthAndWritesSettingsAndLog()
        {
            if (File.Exists(LogFile))
            {
                File.Delete(LogFile);
            }
            using (var kiosk = new Kiosk())
            {
                Assert.Contains("Permission prompt: android.permission.WRITE_EXTERNAL_STORAGE, android.permission.CAMERA", kiosk.Said);
                var hour = DateTime.Now.Hour;
                var greeting = hour < 10 ? "Bună dimineața!" : hour < 19 ? "Bună ziua!" : "Bună seara!";
                Assert.Contains($"textViewDateTime [TextView] \"{DateTime.Now:dd-MM-yyyy} ", kiosk.Screen);
                Assert.Contains($"textViewWelcomeMessage [TextView] \"{greeting}\\nIntrodu codul tău\"", kiosk.Screen);
                kiosk.Do("type editTextCodeUtilizator 1234");
                Assert.Contains("buttonSend [Button] \"Trimite\" disabled", kiosk.Screen);
                kiosk.Do("type editTextCodeUtilizator 5");
                Assert.Contains("buttonSend [Button] \"Trimite\"\n", kiosk.Screen);
            }
            var settings = File.ReadAllText(Kiosk.SettingsFile);
            Assert.DoesNotContain("ServerBaseURL", settings);
            Assert.NotEmpty(Convert.FromBase64String(settings));
            Assert.Contains("Application started", File.ReadAllText(LogFile));
        }

        [Fact]
        public void DeniedStartStaysBlankAndLogsTheRefusal()
        {
            using (var kiosk = new Kiosk(answer: "deny"))
            {
                Assert.Equal("== TimeKeeping (MainActivity)\nmainActivityScrollView [ScrollView] hidden\n", kiosk.Screen);
                Assert.False(File.Exists(Kiosk.SettingsFile));
                Assert.Contains("ERROR - PERMISSIONS NOT GRANTED!", File.ReadAllText(LogFile));
            }
        }

        [Fact]
        public void OperatorSettingsSaveFiltersHoursAppliesEncryptsAndIsReadOnTheNextStart()
        {
            using (var kiosk = new Kiosk())
            {
                kiosk.Do("type editTextCodeUtilizator 69696969", "click buttonSend");
                Assert.Contains("-- dialog configurationsFragment (ConfigurationSettingsFragment)", kiosk.Screen);
                Assert.Contains("editTextServerUrl [EditText] \"https://timekeeping-server.example:10090/api/\"", kiosk.Screen);
                Assert.Contains("spinnerDefaultLanguage [Spinner] items: [Romanian] | English | Russian", kiosk.Screen);
                kiosk.Do("clear editTextMaximumGoodMorningHour", "type editTextMaximumGoodMorningHour 24",
                    "clear editTextMinLenghtUserAuthorizationCode", "type editTextMinLenghtUserAuthorizationCode 6",
                    "select spinnerDefaultLanguage 1");
                Assert.Contains("editTextMaximumGoodMorningHour [EditText] \"2\"", kiosk.Screen);
                kiosk.Do("type editTextMaximumGoodMorningHour x");
                Assert.Contains("editTextMaximumGoodMorningHour [EditText] \"2\"", kiosk.Screen);
                // A typed digit replacing the selected "12" is checked as "5", not "125".
                Assert.Null(new HoursInputFilter(0, 23).FilterFormatted(new Java.Lang.String("5"), 0, 1, new Android.Text.SpannedString("12"), 0, 2));
                // Morning and day both ending at hour 0 leave the evening greeting for every hour.
                kiosk.Do("clear editTextMaximumGoodMorningHour", "type editTextMaximumGoodMorningHour 0",
                    "clear editTextMaximumGoodDayHour", "type editTextMaximumGoodDayHour 0");
                var before = File.ReadAllText(Kiosk.SettingsFile);
                kiosk.Do("clear editTextMaximumGoodEveningHour", "click buttonSaveConfigurationChanges");
                Assert.Contains("-- dialog friendlyErrorFragment", kiosk.Screen);
                Assert.Equal(before, File.ReadAllText(Kiosk.SettingsFile));
                kiosk.Do("click buttonCloseErrorFragment", "type editTextMaximumGoodEveningHour 23", "click buttonSaveConfigurationChanges");
                Assert.DoesNotContain("-- dialog", kiosk.Screen);
                var after = File.ReadAllText(Kiosk.SettingsFile);
                Assert.NotEqual(before, after);
                Assert.DoesNotContain("English", after);

                kiosk.Do("type editTextCodeUtilizator 12345");
                Assert.Contains("buttonSend [Button] \"Trimite\" disabled", kiosk.Screen);
                // The default server cannot be reached: the error comes in the newly set language.
                kiosk.Do("type editTextCodeUtilizator 6", "click buttonSend");
                kiosk.WaitFor("errorMessage [TextView] \"An error occurred.");
            }
            using (var kiosk = new Kiosk(keepSettings: true))
            {
                Assert.Contains("buttonSend [Button] \"Send\"", kiosk.Screen);
                Assert.Contains("textViewWelcomeMessage [TextView] \"Good evening!\\nEnter your code\"", kiosk.Screen);
                kiosk.Do("type editTextCodeUtilizator 69696969", "click buttonSend");
                Assert.Contains("editTextMaximumGoodDayHour [EditText] \"0\"", kiosk.Screen);
                Assert.Contains("spinnerDefaultLanguage [Spinner] items: Romanian | [English] | Russian", kiosk.Screen);
            }
        }

        [Fact]
        public void OperatorSettingsCancelClosesAndChangesNothing()
        {
            using (var kiosk = new Kiosk())
            {
                var before = File.ReadAllText(Kiosk.SettingsFile);
                kiosk.Do("type editTextCodeUtilizator 69696969", "click buttonSend", "clear editTextServerUrl",
                    "type editTextServerUrl http://elsewhere/api/", "select spinnerDefaultLanguage 2", "click buttonCancelConfigurationChanges");
                Assert.DoesNotContain("-- dialog", kiosk.Screen);
                Assert.Contains("editTextCodeUtilizator [EditText] \"\"", kiosk.Screen);
                Assert.Equal(before, File.ReadAllText(Kiosk.SettingsFile));
                kiosk.Do("type editTextCodeUtilizator 69696969", "click buttonSend");
                Assert.Contains("editTextServerUrl [EditText] \"https://timekeeping-server.example:10090/api/\"", kiosk.Screen);
                Assert.Contains("spinnerDefaultLanguage [Spinner] items: [Romanian] | English | Russian", kiosk.Screen);
            }
        }

        [Fact]
        public void EveryLanguageHasATranslationForEveryKey()
        {
            var app = typeof(MainActivity).Assembly;
            using (var romanian = new StreamReader(app.GetManifestResourceStream(app.GetManifestResourceNames().Single(n => n.EndsWith("RomanianTranslation.json")))))
            {
                var translationHelper = new TranslationHelper();
                foreach (var key in JsonDocument.Parse(romanian.ReadToEnd()).RootElement.EnumerateArray().Select(t => t.GetProperty("key").GetString()))
                {
                    Assert.All(new[] { "Romanian", "English", "Russian" }, language => Assert.NotEmpty(translationHelper.GetTranslationForKeyForSelectedLanguage(key, language)));
                }
                Assert.Equal("", translationHelper.GetTranslationForKeyForSelectedLanguage("NoSuchKey", "English"));
            }
        }

        [Fact]
        public void UnreadableSettingsFileShowsTheStartFailureDialogThatItsButtonCloses()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(Kiosk.SettingsFile));
            File.WriteAllText(Kiosk.SettingsFile, "not the app's ciphertext");
            using (var kiosk = new Kiosk(keepSettings: true))
            {
                Assert.Contains("-- dialog friendlyErrorFragment", kiosk.Screen);
                Assert.Contains("errorMessage [TextView] \"Aplicația nu a putut porni.\\nSetările salvate pe acest dispozitiv nu au putut fi citite.\\nTe rugăm să contactezi departamentul IT.\\n\"", kiosk.Screen);
                Assert.Contains("buttonCloseErrorFragment [Button] \"Închide\"", kiosk.Screen);
                kiosk.Do("click buttonCloseErrorFragment");
                Assert.DoesNotContain("-- dialog", kiosk.Screen);
            }
        }
    }
}
