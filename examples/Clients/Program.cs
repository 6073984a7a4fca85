// The example of parts 001–014: each proxy pointed at its stand-in (stubs/Services on 127.0.0.1:8201), each web
// method called once, each answer printed. 005 and 012 take their address from App.config, the others get it here.
using System;
using System.Linq;
using System.Reflection;
using Gateway = WebApplication1.cn.online.gateway;
using Info = InfoCJ.cn.sh.lorsania_edu.yth;

namespace Clients
{
    static class Program
    {
        /// <summary>
        /// Every proxy that gets its Url in code is pointed at this root plus its own .asmx name,
        /// so all of those parts reach the same host and port.
        /// </summary>
        const string Base = "http://127.0.0.1:8201/";

        /// <summary>
        /// Prints one line as part, method, then answer; a null answer prints as "(null)", and any
        /// other object prints through its ToString when concatenated.
        /// </summary>
        static void Show(string part, string method, object answer)
        {
            Console.WriteLine(part + " " + method + ": " + (answer ?? "(null)"));
        }

        static int Main()
        {
            var sayHello = new SimpleSampleCS.javaServies.SayHelloService { Url = Base + "SayHello.asmx" };
            Show("001", "HelloWorld(\"Ada\")", sayHello.HelloWorld("Ada"));

            var gateway = new Gateway.Service();
            Console.WriteLine("005 Url from App.config: " + gateway.Url);
            Show("005", "SendText", gateway.SendText("u100", "pw1", "13800000001,13800000002", "Meeting at ten"));
            // The message body is built as 100 'x' characters rather than typed out.
            Show("005", "SendTextExt", gateway.SendTextExt("u100", "pw1", "8801", "13800000003", new string('x', 100)));
            Show("005", "GetSMSTotal", gateway.GetSMSTotal("u100", "pw1"));
            Show("005", "ModifyPwd", gateway.ModifyPwd("u100", "pw1", "pw2"));
            // From here on the calls pass "pw2", the password that ModifyPwd on the line before
            // set in place of "pw1", so ModifyPwd has to stay ahead of them.
            Show("005", "SendVoice", gateway.SendVoice("u100", "pw2", "8801", "13800000001,13800000002", "Your order shipped", "tts"));
            Show("005", "OnlineCall", gateway.OnlineCall("u100", "pw2", "8801", "02150000000", "13800000001"));
            Show("005", "ReceiveText", gateway.ReceiveText("13800000009", "8801", "Yes, coming", "2024-05-01 10:00"));
            Show("005", "TextToVoice", gateway.TextToVoice("u100", "Your order shipped", "mp3"));
            // err goes by ref to both CreateConf and CreateConfExt, so each print reads err right
            // after its own call, and the second print shows whatever CreateConfExt left in it.
            string err = null;
            int conf = gateway.CreateConf("u100", "pw2", "8801", "02150000000", "Weekly", ref err);
            Show("005", "CreateConf", conf + " sErr=\"" + err + "\"");
            int confRec = gateway.CreateConfExt("u100", "pw2", "8801", "02150000000", "Board", true, ref err);
            Show("005", "CreateConfExt", confRec + " sErr=\"" + err + "\"");
            // conf, the number CreateConf returned, is the conference that both JoinMember calls,
            // ModifyMember and QueryConfInfo work on; confRec from CreateConfExt is used only by
            // FreeConf.
            string member = gateway.JoinMember("u100", "pw2", conf, "8801", "13800000001", 1);
            Show("005", "JoinMember", member);
            // The second member is not printed here; its id is kept only for FreeMember below.
            string second = gateway.JoinMember("u100", "pw2", conf, "8801", "13800000002", 1);
            // JoinMember answers with a string, and int.Parse turns it into the member id; an
            // answer that is not an integer throws FormatException and ends the run here.
            Show("005", "ModifyMember", gateway.ModifyMember("u100", "pw2", conf, int.Parse(member), 2));
            Show("005", "FreeMember", gateway.FreeMember("u100", "pw2", int.Parse(second)));
            Show("005", "QueryConfInfo", gateway.QueryConfInfo("u100", "pw2", conf));
            Show("005", "FreeConf", gateway.FreeConf("u100", "pw2", confRec));

            var info = new Info.InfoService { Url = Base + "InfoService.asmx" };
            Show("006", "SubmitBranchInfo", info.SubmitBranchInfo("north", "n-1", "Open day", "For parents", Info.ContentType.News, "news",
                true, "http://127.0.0.1/n-1", "office", "Li", "open day", new DateTime(2024, 5, 1), "", "", ""));
            Show("006", "GetBranchInfos", info.GetBranchInfos("north", 5));
            Show("006", "GetBureauInfos", info.GetBureauInfos("north", 5));
            Show("006", "GetPublics", info.GetPublics("north", 5));
            // The two ProvideMethod values are combined with a bitwise or into one argument.
            Show("006", "SubmitPublicApply", info.SubmitPublicApply("north", "a-1", Info.IdentityType.Citizen, "Wang", "", "ID card", "3101",
                "1 Road", "200000", "021", "w@example.org", "school budget", "", "study", false, false,
                Info.ProvideMethod.Paper | Info.ProvideMethod.Email, Info.AcquireMethod.Email));
            Show("006", "GetPublicApplies", info.GetPublicApplies("north", 5));
            Show("006", "SubmitConsult", info.SubmitConsult("north", "c-1", "Zhao", "021", "2 Road", "z@example.org", "Enrolment", "admissions", "When does it open?"));
            Show("006", "GetConsults", info.GetConsults("north", 5));

            var card = new WebServiceClient.localhost.CreditVerify { Url = Base + "CreditVerify.asmx" };
            Show("007", "VerifyCard(\"4111 1111 1111 1111\", \"Visa\")", card.VerifyCard("4111 1111 1111 1111", "Visa"));

            var goals = new UpdateScore.net.elvalin.www.UpdateScore { Url = Base + "UpdateScore.asmx" };
            // UpdateGoals and AddScorer return nothing, so Show prints fixed text once the call
            // returns without an exception.
            goals.UpdateGoals(7, true, 10, 23);
            Show("010", "UpdateGoals(7, true, 10, 23)", "(void) recorded");
            // This proxy comes from a different namespace (www1, not www) but is pointed at the
            // same UpdateScore.asmx as the one above.
            var scorer = new UpdateScore.net.elvalin.www1.UpdateScore { Url = Base + "UpdateScore.asmx" };
            scorer.AddScorer(7, false, 4, 61);
            Show("011", "AddScorer(7, false, 4, 61)", "(void) recorded");

            var bbs = new SynWebProject.regbbs.RegBbsUserinfoService();
            Console.WriteLine("012 Url from App.config: " + bbs.Url);
            Show("012", "process(\"zhang\", \"s3\")", bbs.process("zhang", "s3"));
            // main takes its two values in a string array and returns nothing; the line after
            // calls process for "liu" with a second value other than the one passed to main and
            // prints what it returns.
            bbs.main(new[] { "liu", "p1" });
            Show("012", "main([\"liu\", \"p1\"])", "(void) registered; process(\"liu\", \"other\") = " + bbs.process("liu", "other"));
            Show("012", "delUser(\"zhang\")", bbs.delUser("zhang"));

            var release = new Microsoft.SqlServer.InternalTools.Aurel.Server.RoqIntakeWebservice.ReleaseService();
            // Only the Url is read from this proxy; no call is made on it.
            Console.WriteLine("013 ReleaseService Url from App.config (no web method in the code): " + release.Url);
            // 008 holds only its settings class, internal to the part: read through reflection.
            Type settings = Type.GetType("SRPartnerInterface.Properties.Settings, SRPartnerInterface.Properties", true);
            // Default is static, so GetValue gets null as its target; the object it returns is the
            // instance whose properties are read below.
            object values = settings.GetProperty("Default", BindingFlags.Public | BindingFlags.Static).GetValue(null);
            // GetProperties with no flags returns the public properties, static ones included; the
            // name prefix keeps only the settings and leaves out Default itself.
            foreach (PropertyInfo p in settings.GetProperties().Where(p => p.Name.StartsWith("SRPartnerInterface_")))
                Console.WriteLine("008 " + p.Name + " from App.config: " + p.GetValue(values));

            var portal = new privoTra.calralin.UserWebServiceService { Url = Base + "UserInfo.asmx" };
            portal.main(new[] { "chen", "k9" });
            Show("014", "main([\"chen\", \"k9\"])", "(void) registered");
            Show("014", "getUserDetail(\"web\", \"chen\", \"k9\")", portal.getUserDetail("web", "chen", "k9"));
            // The result is always 0; an exception from any call above ends Main before it gets
            // here.
            return 0;
        }
    }
}
