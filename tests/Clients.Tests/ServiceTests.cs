/*
 * Calls each generated SOAP proxy against the local service host, with each proxy's Url taken from
 * ServicesHost.Url. The tests cover the synchronous form, the Begin/End pair and, for the gateway,
 * the event-based Async form, and they check the exact strings each service returns. Some services
 * keep state across calls in the shared host, such as text counts, conferences, news items and
 * registered users, so each test works under account names no other test uses.
 */
using System;
using System.Reflection;
using System.Threading;
using System.Web.Services.Protocols;
using Xunit;
using Gateway = WebApplication1.cn.online.gateway;
using Info = InfoCJ.cn.sh.lorsania_edu.yth;

namespace Clients.Tests
{
    /// <summary>Each web method of parts 001–014 through its proxy against its stand-in.</summary>
    [Collection("services")]
    public class ServiceTests
    {
        readonly ServicesHost host;

        public ServiceTests(ServicesHost host) => this.host = host;

        [Fact]
        public void SayHello_RpcCallCarriesTheNameBothWays()
        {
            var proxy = new SimpleSampleCS.javaServies.SayHelloService { Url = host.Url("SayHello.asmx") };
            Assert.Equal("Hello, Ada!", proxy.HelloWorld("Ada"));
            // Begin returns an IAsyncResult without waiting. End blocks until the reply arrives
            // and returns the same string as the synchronous call.
            Assert.Equal("Hello, Bo!", proxy.EndHelloWorld(proxy.BeginHelloWorld("Bo", null, null)));
        }

        Gateway.Service Gateway() => new Gateway.Service { Url = host.Url("Service.asmx") };

        [Fact]
        public void Gateway_TextsAreCountedPerPhoneAndPart()
        {
            var proxy = Gateway();
            // Two numbers separated by a comma count as two texts, giving OK:2.
            Assert.Equal("OK:2", proxy.SendText("text1", "pw", "13800000001,13800000002", "short"));
            // A 71-character text to one phone counts as two parts, and the extension is echoed
            // after the count.
            Assert.Equal("OK:2:8801", proxy.SendTextExt("text1", "pw", "8801", "13800000003", new string('x', 71)));
            // The total for text1 is 2 + 2 = 4, which holds only while no other call sends as
            // text1.
            Assert.Equal(4, proxy.GetSMSTotal("text1", "pw"));
        }

        [Fact]
        public void Gateway_PasswordChangeAndTheOtherCalls()
        {
            var proxy = Gateway();
            Assert.Equal("OK", proxy.ModifyPwd("voice1", "old", "new"));
            // After the change the old password is refused. Voice calls separate phones with
            // semicolons, and the result lists the count, the mode and the extension.
            Assert.Equal("ERR:password", proxy.SendVoice("voice1", "old", "8801", "13800000001", "hi", "tts"));
            Assert.Equal("OK:2:tts:8801", proxy.SendVoice("voice1", "new", "8801", "13800000001;13800000002", "hi", "tts"));
            Assert.Equal("OK:021->13800000001", proxy.OnlineCall("voice1", "new", "8801", "021", "13800000001"));
            Assert.Equal("OK:1", proxy.ReceiveText("13800000009", "voice-box-1", "yes", "2024-05-01"));
            // The file name is the account, a slash, eight hex digits and the requested extension.
            Assert.Matches("^OK:voice1/[0-9a-f]{8}\\.mp3$", proxy.TextToVoice("voice1", "hello", "mp3"));
        }

        [Fact]
        public void Gateway_ConferenceReturnsItsIdAndErrorThroughTheRefParameter()
        {
            var proxy = Gateway();
            // err starts out non-empty, so the later check for "" shows the service overwrote it
            // through ref.
            string err = "unset";
            // An empty conference name gives -1, with the reason placed in err.
            Assert.Equal(-1, proxy.CreateConf("conf1", "pw", "8801", "021", "", ref err));
            Assert.Equal("no name", err);
            int id = proxy.CreateConf("conf1", "pw", "8801", "021", "Weekly", ref err);
            Assert.True(id > 0);
            Assert.Equal("", err);
            int recorded = proxy.CreateConfExt("conf1", "pw", "8801", "021", "Board", true, ref err);
            // Ids grow, so the second conference's id is above the first one's.
            Assert.True(recorded > id);
            int member = int.Parse(proxy.JoinMember("conf1", "pw", id, "8801", "13800000001", 1));
            int other = int.Parse(proxy.JoinMember("conf1", "pw", id, "8801", "13800000002", 1));
            Assert.Equal("OK", proxy.ModifyMember("conf1", "pw", id, member, 2));
            Assert.Equal("OK", proxy.FreeMember("conf1", "pw", other));
            // Only the member that was not freed is listed, at the level 2 set by ModifyMember.
            // The recorded conference is a separate one, so this one shows record=0.
            Assert.Equal("OK:Weekly;caller=021;record=0;members=" + member + ":13800000001:2", proxy.QueryConfInfo("conf1", "pw", id));
            Assert.Equal("OK", proxy.FreeConf("conf1", "pw", recorded));
            // Once freed, the recorded conference is unknown, and the error names its id.
            Assert.Equal("ERR:no conference " + recorded, proxy.QueryConfInfo("conf1", "pw", recorded));
        }

        [Fact]
        public void Gateway_AsyncCallRaisesItsCompletedEventWithTheResultOrTheError()
        {
            var proxy = Gateway();
            // The completion event may be raised on another thread, so the test waits on this
            // handle before reading args.
            var done = new ManualResetEvent(false);
            Gateway.SendTextCompletedEventArgs args = null;
            proxy.SendTextCompleted += (sender, e) => { args = e; done.Set(); };
            proxy.SendTextAsync("async1", "pw", "13800000001", "hi");
            // WaitOne gives up after 30 seconds and returns false, so the test fails instead of
            // hanging.
            Assert.True(done.WaitOne(30000));
            Assert.Equal("OK:1", args.Result);

            // A call that fails hands its error to the handler, and reading Result throws it.
            var closed = new Gateway.Service { Url = "http://127.0.0.1:1/Service.asmx" };
            // The handle is still set from the first call. Without Reset, WaitOne would return at
            // once with the old args.
            done.Reset();
            closed.SendTextCompleted += (sender, e) => { args = e; done.Set(); };
            closed.SendTextAsync("async1", "pw", "13800000001", "hi");
            Assert.True(done.WaitOne(30000));
            Assert.NotNull(args.Error);
            // AsyncCompletedEventArgs.Result throws the stored error wrapped in a
            // TargetInvocationException.
            Assert.Throws<TargetInvocationException>(() => args.Result);
        }

        Info.InfoService InfoService() => new Info.InfoService { Url = host.Url("InfoService.asmx") };

        [Fact]
        public void Info_NewsItemsAreStoredAndListedNewestFirst()
        {
            var proxy = InfoService();
            // The helper varies only the id, the title and the extranet flag. The fixed issue date
            // is what the listing later prints as 2024-05-01 08:30:00.
            Func<string, string, bool, bool> submit = (id, title, extranet) => proxy.SubmitBranchInfo("east", id, title, "sub",
                Info.ContentType.Photo, "news", extranet, "", "office", "Li", "", new DateTime(2024, 5, 1, 8, 30, 0), "", "", "");
            Assert.True(submit("e-1", "First", false));
            Assert.True(submit("e-2", "Second", true));
            // A second submit with the same branch and id returns false, so e-2 keeps its first
            // title, Second.
            Assert.False(submit("e-2", "Again", true));
            // A count of 1 returns only the newest item, which is e-2.
            string list = proxy.GetBranchInfos("east", 1);
            Assert.StartsWith("<items count=\"1\"><item branch=\"east\" id=\"e-2\"><title>Second</title>", list);
            Assert.Contains("<contentType>Photo</contentType>", list);
            Assert.Contains("<issueDate>2024-05-01 08:30:00</issueDate>", list);
            Assert.Contains("id=\"e-1\"", proxy.GetBureauInfos("west", 10));
            // Only items submitted with extranet true are public: e-1 is absent and e-2 is
            // present.
            Assert.DoesNotContain("e-1", proxy.GetPublics("east", 10));
            Assert.Contains("e-2", proxy.GetPublics("east", 10));
        }

        [Fact]
        public void Info_PublicApplyAndConsultCarryTheirFields()
        {
            var proxy = InfoService();
            // Paper | CD is a flags combination, which the stored XML writes as "Paper, CD".
            Assert.True(proxy.SubmitPublicApply("south", "a-1", Info.IdentityType.Corporation, "Wang", "Unit", "licence", "91",
                "1 Road", "200000", "021", "w@example.org", "budget", "", "study", true, false,
                Info.ProvideMethod.Paper | Info.ProvideMethod.CD, Info.AcquireMethod.Fax));
            string applies = proxy.GetPublicApplies("south", 5);
            Assert.Contains("<identityType>Corporation</identityType>", applies);
            Assert.Contains("<exemption>true</exemption>", applies);
            Assert.Contains("<provideMethod>Paper, CD</provideMethod><acquireMethod>Fax</acquireMethod>", applies);
            Assert.True(proxy.SubmitConsult("south", "c-1", "Zhao", "021", "2 Road", "z@example.org", "Enrolment", "admissions", "When?"));
            Assert.Contains("<sender>Zhao</sender><tel>021</tel><addr>2 Road</addr><email>z@example.org</email><title>Enrolment</title><column>admissions</column><content>When?</content>",
                proxy.GetConsults("south", 5));
        }

        [Fact]
        public void CreditVerify_ChecksTheNumberForItsType()
        {
            var proxy = new WebServiceClient.localhost.CreditVerify { Url = host.Url("CreditVerify.asmx") };
            // The spaces are accepted, and 4111 1111 1111 1111 passes the check-digit test.
            Assert.Equal("Valid", proxy.VerifyCard("4111 1111 1111 1111", "Visa"));
            // Changing the last digit to 2 breaks the check digit. This call also goes through the
            // Begin/End pair.
            Assert.Equal("Invalid: check digit", proxy.EndVerifyCard(proxy.BeginVerifyCard("4111111111111112", "Visa", null, null)));
            // A number that is valid as Visa still fails for Amex, on the type check rather than
            // on the check digit.
            Assert.Equal("Invalid: not a Amex number", proxy.VerifyCard("4111111111111111", "Amex"));
        }

        [Fact]
        public void UpdateGoals_SendsTheGoalAndSurfacesAFault()
        {
            var proxy = new UpdateScore.net.elvalin.www.UpdateScore { Url = host.Url("UpdateScore.asmx") };
            proxy.UpdateGoals(3, true, 9, 12);
            proxy.EndUpdateGoals(proxy.BeginUpdateGoals(3, false, 5, 80, null, null));
            // Minutes 12 and 80 were accepted, but 200 is refused with a SoapException whose
            // message names the fixture, player and minute.
            var fault = Assert.Throws<SoapException>(() => proxy.UpdateGoals(3, true, 9, 200));
            Assert.Contains("fixture 3, player 9, minute 200", fault.Message);
        }

        [Fact]
        public void UpdateScore_OlderVersionSendsItsGoalUnderTheUpdateScoreAction()
        {
            // The stand-in refuses a goal whose fixture, player or minute did not arrive.
            var proxy = new UpdateScore.net.elvalin.www1.UpdateScore { Url = host.Url("UpdateScore.asmx") };
            // Record.Exception gives null when the call throws nothing, so passing means the
            // service got all three values.
            Assert.Null(Record.Exception(() => proxy.AddScorer(4, true, 7, 33)));
            Assert.Null(Record.Exception(() => proxy.EndUpdateScore(proxy.BeginUpdateScore(4, false, 8, 90, null, null))));
        }

        [Fact]
        public void RegBbs_RegistersChecksAndDeletesUsers()
        {
            var proxy = new SynWebProject.regbbs.RegBbsUserinfoService { Url = host.Url("regbbsService.asmx") };
            Assert.True(proxy.process("bbs1", "s3"));
            Assert.False(proxy.process("bbs1", "other"));
            // main takes the name and password and registers bbs2. A wrong password is then
            // refused, the first delete succeeds, and the second delete finds nothing.
            proxy.main(new[] { "bbs2", "p2" });
            Assert.False(proxy.process("bbs2", "wrong"));
            Assert.True(proxy.delUser("bbs2"));
            Assert.False(proxy.delUser("bbs2"));
        }

        [Fact]
        public void UserInfo_DetailOfAUserRegisteredByMain()
        {
            var proxy = new privoTra.calralin.UserWebServiceService { Url = host.Url("UserInfo.asmx") };
            proxy.main(new[] { "info1", "k9" });
            Assert.Matches("^loginType=web;loginName=info1;registered=\\d+$", proxy.getUserDetail("web", "info1", "k9"));
            // A wrong password gives an empty string, not a fault.
            Assert.Equal("", proxy.getUserDetail("web", "info1", "bad"));
        }
    }
}
