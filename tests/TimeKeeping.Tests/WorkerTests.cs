using System;
using System.IO;
using System.Linq;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using TimeKeeping.AndroidApp.Utils;
using TimeKeeping.ModelsAndDTOs.DTOs;
using Xunit;

namespace TimeKeeping.Tests
{
    public class WorkerTests : IDisposable
    {
        private readonly LocalServer server = new LocalServer();
        private readonly Kiosk kiosk = new Kiosk();

        public WorkerTests()
        {
            kiosk.PointAt(server);
        }

        public void Dispose()
        {
            kiosk.Dispose();
            server.Dispose();
        }

        private void SendCode(string code, string expected)
        {
            kiosk.Do("type editTextCodeUtilizator " + code, "click buttonSend");
            kiosk.WaitFor(expected);
        }

        [Fact]
        public void TheServersLogoShowsAfterAStart()
        {
            using (var restarted = new Kiosk(keepSettings: true))
            {
                Assert.Contains("imageViewLogo [ImageView] image 64x32", restarted.Screen);
            }
        }

        [Fact]
        public void UnknownCodeShowsTheInvalidCodeDialogAndAnInactiveWorkerGetsAToast()
        {
            SendCode("99999", "errorMessage [TextView] \"Codul introdus nu este valid.\\n\"");
            kiosk.Do("click buttonCloseErrorFragment");
            SendCode("10005", "Toast: Contul tău este inactiv. Te rugăm să contactezi managerul.");
            Assert.Contains("editTextCodeUtilizator [EditText] \"\"", kiosk.Screen);
            Assert.Contains("== TimeKeeping (MainActivity)", kiosk.Screen);
        }

        [Fact]
        public void WorkerWhoMustExplainAnUnclosedShiftSendsTheExplanationAndGoesOn()
        {
            SendCode("10007", "-- dialog provideExplanationFragment (ProvideExplanationFragment)");
            Assert.Contains("sendExplanationButton [Button] \"Trimite explicația\" disabled", kiosk.Screen);
            kiosk.Do("click editTextForExplanation", "type editTextForExplanation The phone battery died",
                "click shiftEndConfirmationButton", "click sendExplanationButton");
            kiosk.WaitFor("Toast: Explicația ta a fost primită.");
            kiosk.WaitFor("== TimeKeeping (StartShiftActivity)");
            Assert.Contains("PUT setExplanationForNotClosingShift: user 10007, shift 107: \"The phone battery died\"", server.Log);
            Assert.False(server.Get("user/10007/1/information").GetProperty("mustProvideExplanationForNotClosingShift").GetBoolean());
        }

        [Fact]
        public void AnExplanationTheServerDoesNotGetShowsTheErrorDialogAndNotTheThanks()
        {
            SendCode("10007", "-- dialog provideExplanationFragment (ProvideExplanationFragment)");
            kiosk.Do("click editTextForExplanation", "type editTextForExplanation The phone battery died", "click shiftEndConfirmationButton");
            server.Dispose();
            kiosk.Do("click sendExplanationButton");
            kiosk.WaitFor("-- dialog friendlyErrorFragment");
            Assert.Contains("== TimeKeeping (MainActivity)", kiosk.Screen);
            Assert.DoesNotContain("Toast: Explicația ta a fost primită.", kiosk.Said);
        }

        [Fact]
        public void NotificationsShowOnceAndAcknowledgingThemGoesOnToTheWorkersScreen()
        {
            SendCode("10006", "-- dialog notificationsFragment (DisplayNotificationsFragment)");
            Assert.Contains("*    The canteen is closed on Friday.\\n\\n*    Safety training on Monday at 9.", kiosk.Screen);
            kiosk.Do("click buttonNotificationsAcknowledged");
            kiosk.WaitFor("== TimeKeeping (StartShiftActivity)");
            Assert.Contains("Toast: Notificările au fost citite.", kiosk.Said);
            kiosk.Do("back");
            SendCode("10006", "== TimeKeeping (StartShiftActivity)");
            Assert.Single(kiosk.Said.Split('\n'), line => line.StartsWith("Toast: Notificările"));
        }

        [Fact]
        public void NotificationsTheServerFailsToGiveShowTheErrorDialog()
        {
            var failing = WebApplication.Create(new[] { "--urls", "http://127.0.0.1:0" });
            failing.MapGet("/api/user/{code}/{companyId}/information", () => Results.Json(new UserWithNextPossibleStatesDTO { UserAuthorizationCode = 10006, IsActive = true, HasNotifications = true, UserStatusId = 4 }));
            failing.MapGet("/api/notifications/{code}/{companyId}", () => Results.StatusCode(500));
            failing.StartAsync().Wait();
            kiosk.Do("type editTextCodeUtilizator 69696969", "click buttonSend", "clear editTextServerUrl",
                "type editTextServerUrl " + failing.Urls.First() + "/api/", "click buttonSaveConfigurationChanges");
            SendCode("10006", "-- dialog friendlyErrorFragment");
            Assert.Contains("errorMessage [TextView] \"A apărut o eroare.", kiosk.Screen);
            failing.DisposeAsync().AsTask().Wait();
        }

        [Fact]
        public void StartShiftPostsTheResizedPhotoAndTheServerOpensTheShift()
        {
            SendCode("10001", "== TimeKeeping (StartShiftActivity)");
            kiosk.Do("click button_start_shift", "photo " + Kiosk.Photo(3000, 4000));
            kiosk.WaitFor("== TimeKeeping (MainActivity)");
            Assert.Contains("Toast: Înregistrare reușită!", kiosk.Said);
            Assert.Contains("editTextCodeUtilizator [EditText] \"\"", kiosk.Screen);
            Assert.Equal(1, server.State("10001"));
            Assert.Contains("POST startShift: user 10001, shift 108, state 4 -> 1", server.Log);
            Assert.Equal((1650, 2200), server.Snapshot());
        }

        [Fact]
        public void StartBreakAndEndShiftEachMoveTheWorkerOnTheServer()
        {
            SendCode("10002", "== TimeKeeping (StartBreakEndShiftActivity)");
            kiosk.Do("click button_start_break", "photo " + Kiosk.Photo(640, 480));
            kiosk.WaitFor("== TimeKeeping (MainActivity)");
            Assert.Equal(2, server.State("10002"));
            Assert.Equal((640, 480), server.Snapshot());

            SendCode("10004", "== TimeKeeping (StartBreakEndShiftActivity)");
            kiosk.Do("click button_end_shift", "photo " + Kiosk.Photo(640, 480));
            kiosk.WaitFor("== TimeKeeping (MainActivity)");
            Assert.Equal(4, server.State("10004"));
        }

        [Fact]
        public void EndBreakMovesTheWorkerBackFromTheBreak()
        {
            SendCode("10003", "== TimeKeeping (EndBreakActivity)");
            kiosk.Do("click buttonEndBreak", "photo " + Kiosk.Photo(4000, 3000));
            kiosk.WaitFor("== TimeKeeping (MainActivity)");
            Assert.Contains("Toast: Înregistrare reușită!", kiosk.Said);
            Assert.Equal(3, server.State("10003"));
            Assert.Equal((2560, 1920), server.Snapshot());
        }

        [Fact]
        public void AStateChangeTheServerRefusesShowsTheErrorDialogOnTheMainScreen()
        {
            SendCode("10002", "== TimeKeeping (StartBreakEndShiftActivity)");
            // Meanwhile another kiosk ends that shift.
            new RestHelper().PerformMultiPartPostOperation(server.Api + "user/10002/1/1/102/4", File.ReadAllBytes(Kiosk.Photo(640, 480))).Wait();
            kiosk.Do("click button_start_break", "photo " + Kiosk.Photo(640, 480));
            kiosk.WaitFor("-- dialog friendlyErrorFragment");
            Assert.Contains("== TimeKeeping (MainActivity)", kiosk.Screen);
            Assert.Contains("errorMessage [TextView] \"A apărut o eroare.", kiosk.Screen);
            Assert.Equal(4, server.State("10002"));
        }

        [Fact]
        public void BackingOutOfTheCameraAndOfTheScreenChangesNothingAndResetsTheMainScreen()
        {
            SendCode("10001", "== TimeKeeping (StartShiftActivity)");
            kiosk.Do("click button_start_shift", "back");
            Assert.Contains("button_start_shift [Button] \"Începe tura\"\n", kiosk.Screen);
            kiosk.Do("back");
            Assert.Contains("== TimeKeeping (MainActivity)", kiosk.Screen);
            Assert.Contains("editTextCodeUtilizator [EditText] \"\"", kiosk.Screen);
            Assert.Contains("buttonSend [Button] \"Trimite\" disabled", kiosk.Screen);
            Assert.Equal(4, server.State("10001"));
            Assert.DoesNotContain("startShift", server.Log);
        }
    }
}
