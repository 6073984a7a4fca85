// Stand-in for the remote SMS, voice and conference gateway that the client of part 005
// (WebApplication1.cn.online.gateway.Service) calls: SOAP document/literal, binding ServiceSoap, namespace
// and SOAPAction prefix http://gateway.online.cn/. It keeps its accounts, messages and conferences in memory.
// An account is opened by its first call with a user number and a password; later calls must give that
// password. Answers: "OK:..." or "ERR:..." strings, counts and ids as the proxy's types say.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Services;

namespace Stubs.Services
{
    [WebService(Namespace = "http://gateway.online.cn/")]
    public class Service : WebService
    {
        // A text message is split into parts of this many characters; each part to each phone counts once.
        const int PartLength = 70;

        sealed class Conference
        {
            public int Id;
            public string Owner, Name, Caller;
            public bool Record;
            public readonly Dictionary<int, Member> Members = new Dictionary<int, Member>();
        }

        sealed class Member
        {
            public int Id;
            public string Phone;
            public int Mode;
        }

        static readonly object Gate = new object();
        static readonly Dictionary<string, string> Passwords = new Dictionary<string, string>();
        static readonly Dictionary<string, int> Sent = new Dictionary<string, int>();
        static readonly Dictionary<string, List<string>> Inbox = new Dictionary<string, List<string>>();
        static readonly Dictionary<int, Conference> Conferences = new Dictionary<int, Conference>();
        static int nextConf, nextMember;

        // Opens the account on its first call; afterwards the password must match.
        static bool SignIn(string userNo, string pwd)
        {
            if (string.IsNullOrEmpty(userNo)) return false;
            string known;
            if (!Passwords.TryGetValue(userNo, out known)) { Passwords[userNo] = pwd ?? ""; return true; }
            return known == (pwd ?? "");
        }

        static string[] SplitPhones(string phones)
        {
            return (phones ?? "").Split(new[] { ',', ';', ' ' }, StringSplitOptions.RemoveEmptyEntries);
        }

        static string Send(string userNo, string pwd, string phones, string content)
        {
            lock (Gate)
            {
                if (!SignIn(userNo, pwd)) return "ERR:password";
                string[] to = SplitPhones(phones);
                if (to.Length == 0) return "ERR:no phone";
                int parts = Math.Max(1, ((content ?? "").Length + PartLength - 1) / PartLength);
                int count = to.Length * parts;
                int total;
                Sent.TryGetValue(userNo, out total);
                Sent[userNo] = total + count;
                return "OK:" + count;
            }
        }

        [WebMethod]
        public string SendText(string UserNo, string Pwd, string Phones, string Content)
        {
            return Send(UserNo, Pwd, Phones, Content);
        }

        [WebMethod]
        public string SendTextExt(string UserNo, string Pwd, string SPCode, string Phones, string Content)
        {
            string answer = Send(UserNo, Pwd, Phones, Content);
            return answer.StartsWith("OK:") ? answer + ":" + SPCode : answer;
        }

        [WebMethod]
        public string ModifyPwd(string UserNo, string OldPwd, string NewPwd)
        {
            lock (Gate)
            {
                if (!SignIn(UserNo, OldPwd)) return "ERR:password";
                if (string.IsNullOrEmpty(NewPwd)) return "ERR:empty password";
                Passwords[UserNo] = NewPwd;
                return "OK";
            }
        }

        [WebMethod]
        public int GetSMSTotal(string UserNo, string Pwd)
        {
            lock (Gate)
            {
                if (!SignIn(UserNo, Pwd)) return -1;
                int total;
                Sent.TryGetValue(UserNo, out total);
                return total;
            }
        }

        [WebMethod]
        public string SendVoice(string UserNo, string Pwd, string SPCode, string Phones, string Content, string Type)
        {
            lock (Gate)
            {
                if (!SignIn(UserNo, Pwd)) return "ERR:password";
                string[] to = SplitPhones(Phones);
                return to.Length == 0 ? "ERR:no phone" : "OK:" + to.Length + ":" + Type + ":" + SPCode;
            }
        }

        [WebMethod]
        public string OnlineCall(string UserNo, string Pwd, string SPCode, string Callid, string Phone)
        {
            lock (Gate)
            {
                if (!SignIn(UserNo, Pwd)) return "ERR:password";
                if (string.IsNullOrEmpty(Callid) || string.IsNullOrEmpty(Phone)) return "ERR:no phone";
                return "OK:" + Callid + "->" + Phone;
            }
        }

        [WebMethod]
        public string ReceiveText(string SrcPhone, string DestPhone, string Content, string CreateT)
        {
            lock (Gate)
            {
                if (string.IsNullOrEmpty(DestPhone)) return "ERR:no phone";
                List<string> box;
                if (!Inbox.TryGetValue(DestPhone, out box)) Inbox[DestPhone] = box = new List<string>();
                box.Add(CreateT + " " + SrcPhone + ": " + Content);
                return "OK:" + box.Count;
            }
        }

        // The voice is described by the file the gateway would play: named after the text, in the given format.
        [WebMethod]
        public string TextToVoice(string UserNo, string sText, string sType)
        {
            if (string.IsNullOrEmpty(sText)) return "ERR:no text";
            uint hash = 2166136261;
            foreach (char c in sText) hash = (hash ^ c) * 16777619;
            return "OK:" + UserNo + "/" + hash.ToString("x8") + "." + (string.IsNullOrEmpty(sType) ? "wav" : sType);
        }

        [WebMethod]
        public int CreateConf(string UserNo, string Pwd, string SPCode, string Callid, string ConfName, ref string sErr)
        {
            return CreateConfExt(UserNo, Pwd, SPCode, Callid, ConfName, false, ref sErr);
        }

        [WebMethod]
        public int CreateConfExt(string UserNo, string Pwd, string SPCode, string Callid, string ConfName, bool bRecord, ref string sErr)
        {
            lock (Gate)
            {
                if (!SignIn(UserNo, Pwd)) { sErr = "password"; return -1; }
                if (string.IsNullOrEmpty(ConfName)) { sErr = "no name"; return -1; }
                var conf = new Conference { Id = ++nextConf, Owner = UserNo, Name = ConfName, Caller = Callid, Record = bRecord };
                Conferences[conf.Id] = conf;
                sErr = "";
                return conf.Id;
            }
        }

        // The caller's own conference, or null with the error in err.
        static Conference Find(string userNo, string pwd, int confId, out string err)
        {
            Conference conf;
            err = !SignIn(userNo, pwd) ? "ERR:password"
                : !Conferences.TryGetValue(confId, out conf) || conf.Owner != userNo ? "ERR:no conference " + confId
                : null;
            return err == null ? Conferences[confId] : null;
        }

        [WebMethod]
        public string FreeConf(string UserNo, string Pwd, int ConfID)
        {
            lock (Gate)
            {
                string err;
                if (Find(UserNo, Pwd, ConfID, out err) == null) return err;
                Conferences.Remove(ConfID);
                return "OK";
            }
        }

        [WebMethod]
        public string JoinMember(string UserNo, string Pwd, int ConfID, string SPCode, string Phone, int Mode)
        {
            lock (Gate)
            {
                string err;
                Conference conf = Find(UserNo, Pwd, ConfID, out err);
                if (conf == null) return err;
                if (string.IsNullOrEmpty(Phone)) return "ERR:no phone";
                var member = new Member { Id = ++nextMember, Phone = Phone, Mode = Mode };
                conf.Members[member.Id] = member;
                return member.Id.ToString();
            }
        }

        [WebMethod]
        public string FreeMember(string UserNo, string Pwd, int MemberID)
        {
            lock (Gate)
            {
                if (!SignIn(UserNo, Pwd)) return "ERR:password";
                Conference conf = Conferences.Values.FirstOrDefault(c => c.Owner == UserNo && c.Members.ContainsKey(MemberID));
                if (conf == null) return "ERR:no member " + MemberID;
                conf.Members.Remove(MemberID);
                return "OK";
            }
        }

        [WebMethod]
        public string ModifyMember(string UserNo, string Pwd, int ConfID, int MemberID, int Mode)
        {
            lock (Gate)
            {
                string err;
                Conference conf = Find(UserNo, Pwd, ConfID, out err);
                if (conf == null) return err;
                Member member;
                if (!conf.Members.TryGetValue(MemberID, out member)) return "ERR:no member " + MemberID;
                member.Mode = Mode;
                return "OK";
            }
        }

        [WebMethod]
        public string QueryConfInfo(string UserNo, string Pwd, int ConfID)
        {
            lock (Gate)
            {
                string err;
                Conference conf = Find(UserNo, Pwd, ConfID, out err);
                if (conf == null) return err;
                return "OK:" + conf.Name + ";caller=" + conf.Caller + ";record=" + (conf.Record ? 1 : 0) + ";members="
                    + string.Join(",", conf.Members.Values.Select(m => m.Id + ":" + m.Phone + ":" + m.Mode));
            }
        }
    }
}
