using System;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using Xunit;

namespace TimeKeeping.Tests
{
    public class ProposalTests : IDisposable
    {
        private readonly LocalServer server = new LocalServer();
        private readonly Kiosk kiosk = new Kiosk();

        public void Dispose()
        {
            kiosk.Dispose();
            server.Dispose();
        }

        private void OpenScreen(string code, string screen)
        {
            kiosk.Do("type editTextCodeUtilizator " + code, "click buttonSend");
            kiosk.WaitFor($"== TimeKeeping ({screen})");
        }

        private void AddProposal(string button, string situation, string content)
        {
            kiosk.Do("click " + button);
            Assert.Contains("buttonSendProposal [Button] \"Trimite propunerea\" disabled", kiosk.Screen);
            kiosk.Do("type editTextCurrentSituation " + situation, "type editTextProposal " + content);
        }

        [Fact]
        public void WorkerAddsProposalsWithAndWithoutLinkAndPhoto()
        {
            kiosk.PointAt(server);
            OpenScreen("10002", "StartBreakEndShiftActivity");
            AddProposal("add_proposal_button", "The door squeaks", "Oil the hinges");
            kiosk.Do("click buttonAddLink");
            Assert.Contains("-- dialog webViewClientFragment (WebViewClientFragment)", kiosk.Screen);
            kiosk.Do("link webview_openup https://example.com/hinges", "click button_save_link", "click buttonTakePhoto", "photo " + Kiosk.Photo(640, 480), "click buttonSendProposal");
            kiosk.WaitFor("== TimeKeeping (StartBreakEndShiftActivity)");
            Assert.Contains("Toast: Propunerea ta a fost trimisă. Mulțumim!", kiosk.Said);

            AddProposal("add_proposal_button", "Dark stairs", "More light");
            kiosk.Do("click buttonSendProposal");
            kiosk.WaitFor("== TimeKeeping (StartBreakEndShiftActivity)");

            var proposals = server.Post("proposal/byAuthorizationCode", new { UserAuthorizationCode = 10002, CompanyId = 1 }).EnumerateArray().ToList();
            Assert.Equal(2, proposals.Count);
            Assert.Equal("The door squeaks|Oil the hinges|https://example.com/hinges|New",
                string.Join("|", new[] { "currentSituation", "content", "proposalUrl" }.Select(p => proposals[0].GetProperty(p).GetString()).Append(proposals[0].GetProperty("status").GetProperty("name").GetString())));
            Assert.StartsWith("proposals/", proposals[0].GetProperty("imagePath").GetString());
            Assert.Equal("More light", proposals[1].GetProperty("content").GetString());
            Assert.Null(proposals[1].GetProperty("proposalUrl").GetString());
            Assert.Null(proposals[1].GetProperty("imagePath").GetString());
        }

        [Fact]
        public void RefusedProposalShowsTheErrorToastAndTheScreenKeepsWhatWasTyped()
        {
            kiosk.PointAt(server, "clear editTextStatusId", "type editTextStatusId 9");
            OpenScreen("10004", "StartBreakEndShiftActivity");
            AddProposal("add_proposal_button", "Dark stairs", "More light");
            kiosk.Do("click buttonSendProposal");
            kiosk.WaitFor("Toast: Propunerea nu a putut fi trimisă: ");
            Assert.Contains("== TimeKeeping (AddProposalActivity)", kiosk.Screen);
            Assert.Contains("editTextProposal [EditText] \"More light\"", kiosk.Screen);
            Assert.Contains("buttonSendProposal [Button] \"Trimite propunerea\"\n", kiosk.Screen);
            Assert.Contains("POST proposal/add: unknown proposal status id 9", server.Log);
        }

        [Fact]
        public void MyProposalsListsTheWorkersOwnWithDetailsAndPhotoOrSaysThereAreNone()
        {
            kiosk.PointAt(server);
            OpenScreen("10003", "EndBreakActivity");
            AddProposal("buttonAddProposal", "The door squeaks", "Oil the hinges");
            kiosk.Do("click buttonTakePhoto", "photo " + Kiosk.Photo(640, 480), "click buttonSendProposal");
            kiosk.WaitFor("== TimeKeeping (EndBreakActivity)");
            kiosk.Do("click buttonMyProposals");
            kiosk.WaitFor($"spinnerProposals [Spinner] items: [1 - {DateTime.Now:dd-MM-yyyy} - New]");
            kiosk.WaitFor("imageViewProposalPhoto [ImageView] image 640x480");
            Assert.Contains("textViewProposalDetails [TextView] \"Situația actuală: The door squeaks\\nPropunerea: Oil the hinges\\nLink: \\nStare: New\\n", kiosk.Screen);

            kiosk.Do("back", "back");
            OpenScreen("10004", "StartBreakEndShiftActivity");
            kiosk.Do("click my_proposals_button");
            kiosk.WaitFor("textViewProposalDetails [TextView] \"Nu ai încă nicio propunere.\"");
        }

        [Fact]
        public void MyProposalsFromTheStartShiftScreenOpensAfterItsWaitWithoutFreezingTheScreen()
        {
            kiosk.PointAt(server);
            OpenScreen("10001", "StartShiftActivity");
            var clicked = Stopwatch.StartNew();
            kiosk.Do("click my_proposals_button");
            Assert.InRange(clicked.Elapsed.TotalSeconds, 0, 10);
            Assert.Contains("Toast: Te rugăm să aștepți, se procesează...", kiosk.Said);
            Assert.Contains("== TimeKeeping (StartShiftActivity)", kiosk.Screen);
            Thread.Sleep(TimeSpan.FromSeconds(30) - clicked.Elapsed);
            kiosk.WaitFor("textViewProposalDetails [TextView] \"Nu ai încă nicio propunere.\"");
        }

        [Fact]
        public void WithProposalsDisabledTheirButtonsAreHiddenOnEveryStateScreen()
        {
            kiosk.PointAt(server, "check CheckBoxEnableProposals");
            foreach (var (code, screen, buttons) in new[] { ("10001", "StartShiftActivity", "add_proposal_button my_proposals_button"),
                ("10002", "StartBreakEndShiftActivity", "add_proposal_button my_proposals_button"), ("10003", "EndBreakActivity", "buttonAddProposal buttonMyProposals") })
            {
                OpenScreen(code, screen);
                foreach (var button in buttons.Split(' '))
                {
                    Assert.Matches(button + " \\[Button\\] \"[^\"]+\" hidden", kiosk.Screen);
                }
                kiosk.Do("back");
            }
        }
    }
}
