// The site's other systems: polls and games, actions on albums (ding, favourites, tags, gifts,
// comments), members and sign-in, notices and the questionnaire, ranks, provinces and the IP table
// (stored procedures of the site's database).
using System.Collections;
using System.Data;
using Common;
using Common.Data;

namespace Facade
{
    public static class PopularityTopSystem
    {
        /// <summary>Registers a player of the picture game; the game's answer as text.</summary>
        public static string InsertGameInfo(string email, string gameid, string ip) { return F2.Text("F2_Game_InsertInfo", "@email", email, "@gameid", gameid, "@ip", ip); }
        public static int UserCount(string email, string ip) { return F2.Int("F2_Game_UserCount", "@email", email, "@ip", ip); }
        /// <summary>The IPs of the friends who joined a game.</summary>
        public static ArrayList GetIpByGameID(string gameid) { return F2.Column(F2.Table("F2_Game_FriendIps", "@gameid", gameid)); }
        /// <summary>The IP of the game's starter.</summary>
        public static string GetIpById(string gameid) { return F2.Text("F2_Game_StarterIp", "@gameid", gameid); }
        /// <summary>
        /// The friend's IP is stored against the game id. The int returned is F2.Execute's result
        /// as it stands, not turned into a bool as some methods below do.
        /// </summary>
        public static int insertGameFriend(string gameid, string ip) { return F2.Execute("F2_Game_InsertFriend", "@gameid", gameid, "@ip", ip); }
        public static int updateGameInfo(string gameid) { return F2.Execute("F2_Game_Update", "@gameid", gameid); }

        /// <summary>The pair of the PK poll for a visitor: the one and, below, the one against.</summary>
        public static DataTable GetmmGamePoll(string ip, int result) { return F2.Table("F2_Poll_GetGame", "@ip", ip, "@result", result); }
        /// <summary>
        /// Takes the same ip and result as GetmmGamePoll, so a page passes one pair of values to
        /// both calls to get the two sides of one match.
        /// </summary>
        public static DataTable GetmmGamePollagainst(string ip, int result) { return F2.Table("F2_Poll_GetGameAgainst", "@ip", ip, "@result", result); }
        public static int SelectPollListCount() { return F2.Int("F2_Poll_ListCount"); }
        /// <summary>One vote; the count of rows changed (0: this IP voted already).</summary>
        public static int InsertPollUserInfo(int fid, string ip) { return F2.Execute("F2_Poll_InsertUser", "@fid", fid, "@ip", ip); }
        /// <summary>
        /// The date goes as text, so its format is whatever the caller built. Nothing here parses
        /// or checks it.
        /// </summary>
        public static int InsertUser(int fid, string ip, string date) { return F2.Execute("F2_Poll_InsertUserDate", "@fid", fid, "@ip", ip, "@date", date); }
        public static DataTable SelectDayMorePoll(string ip, int pageIndex, int pageSize, out int total)
        {
            // PageIndex and PageSize pass through unchecked, so zero or negative values reach the
            // procedure as they are. F2.Paged fills total.
            return F2.Paged("F2_Poll_DayMore", out total, "@ip", ip, "@PageIndex", pageIndex, "@PageSize", pageSize);
        }
        /// <summary>
        /// Both top and ip are sent, so the rows can differ for each visitor.
        /// </summary>
        public static DataTable SelectMorePoll(int top, string ip) { return F2.Table("F2_Poll_More", "@top", top, "@ip", ip); }
        public static DataTable GetmmRank(int size) { return F2.Table("F2_Popularity_Rank", "@size", size); }
        public static DataTable GetmmAlbumTop(int size) { return F2.Table("F2_Popularity_AlbumTop", "@size", size); }
        /// <summary>The newest members' spaces, as rows.</summary>
        public static ArrayList belleSpace()
        {
            // DataTable.Select() with no filter returns every row as a DataRow. The ArrayList
            // therefore holds DataRow objects, which callers must cast before reading columns.
            return new ArrayList(F2.Table("F2_Popularity_NewSpaces").Select());
        }
    }

    /// <summary>
    /// Methods returning bool reduce F2.Execute's result to "greater than zero". Methods returning
    /// int give the raw value, which for the F2.Int calls is an answer code.
    /// </summary>
    public static class ActionSystem
    {
        /// <summary>
        /// The observer is named by the text id, not by the numeric ObserverIdx that
        /// CommentInsertOne also stores.
        /// </summary>
        public static int GetUserTodayCommentCount(int fid, string observerId) { return F2.Int("F2_Comment_TodayCount", "@fid", fid, "@observerid", observerId); }

        public static bool CommentInsertOne(CommentData c)
        {
            // All ten CommentData fields go as given. Null strings are not replaced and the text
            // is not cleaned here, so MediaUtil.htmlReplace or similar must run first. A result of
            // 1 gives true; 0 gives false.
            return F2.Execute("F2_Comment_InsertOne", "@ctype", c.CType, "@dataid", c.DataID, "@owneridx", c.OwnerIdx,
                "@observeridx", c.ObserverIdx, "@observerid", c.ObserverId, "@observername", c.ObserverName,
                "@ccontent", c.CContent, "@tparent", c.TParent, "@tstep", c.TStep, "@issecret", c.IsSecret) > 0;
        }

        public static DataTable CommentSelectList(int fid, int pageIndex, int pageSize, out int total)
        {
            // Comments of one member's space, one page at a time. As with the polls, total is
            // filled through F2.Paged.
            return F2.Paged("F2_Comment_SelectList", out total, "@fid", fid, "@PageIndex", pageIndex, "@PageSize", pageSize);
        }

        /// <summary>
        /// Sends the comment id together with the owner's fid. The result is true only when more
        /// than zero rows are reported changed.
        /// </summary>
        public static bool CommentDeleteOne(int cid, int fid) { return F2.Execute("F2_Comment_DeleteOne", "@cid", cid, "@fid", fid) > 0; }
        /// <summary>The procedure's answer code (done, already done, ...).</summary>
        public static int ActionInsertDing(int aid, string userid, string headurl) { return F2.Int("F2_Action_InsertDing", "@aid", aid, "@userid", userid, "@headurl", headurl); }
        /// <summary>
        /// Same shape as ActionInsertDing: album id, the acting user's text id and head picture.
        /// The answer code comes back unchanged.
        /// </summary>
        public static int ActionInsertFav(int aid, string userid, string headurl) { return F2.Int("F2_Action_InsertFav", "@aid", aid, "@userid", userid, "@headurl", headurl); }
        /// <summary>
        /// A count of tags this user has already set on this album.
        /// </summary>
        public static int AlbumGetTagsCountByUser(int aid, string userid) { return F2.Int("F2_Tag_CountByUser", "@aid", aid, "@userid", userid); }
        public static int AlbumSetTag(int aid, string userid, string photo, string tag) { return F2.Execute("F2_Tag_Set", "@aid", aid, "@userid", userid, "@photo", photo, "@tagname", tag); }
        public static DataTable AlbumGetTagsByID(int aid) { return F2.Table("F2_Tag_GetByAlbum", "@aid", aid); }
        public static int AlbumUpdateTagsView(int aid, string tags) { return F2.Execute("F2_Tag_UpdateView", "@aid", aid, "@tags", tags); }
        public static DataTable ActionInfoByMemberId(int fid) { return F2.Table("F2_Action_InfoByMemberId", "@fid", fid); }
        /// <summary>
        /// Takes the same fid as ActionInfoByMemberId but calls another procedure.
        /// </summary>
        public static DataTable ActionInfo(int fid) { return F2.Table("F2_Action_Info", "@fid", fid); }
        public static DataTable SomeonesGiftByMemberId(int fid) { return F2.Table("F2_Gift_SomeonesByMemberId", "@fid", fid); }
        /// <summary>
        /// Takes the same fid as SomeonesGiftByMemberId but calls another procedure.
        /// </summary>
        public static DataTable SomeonesGift(int fid) { return F2.Table("F2_Gift_Someones", "@fid", fid); }
        /// <summary>
        /// Takes no parameters.
        /// </summary>
        public static DataTable GiftSelectType() { return F2.Table("F2_Gift_SelectType"); }

        /// <summary>Sends a gift; the procedure's answer code.</summary>
        public static int ActionInsertGift(GiftData g)
        {
            // Sends nine GiftData fields, with UserID as text and UserIDX as a number. The
            // procedure's code is returned unchanged.
            return F2.Int("F2_Action_InsertGift", "@userid", g.UserID, "@useridx", g.UserIDX, "@userface", g.UserFace, "@fid", g.FID,
                "@giftname", g.GiftName, "@gifttype", g.GiftType, "@giftcount", g.GiftCount, "@giftmoney", g.GiftMoney, "@firenum", g.FireNum);
        }
    }

    public static class UserSystem
    {
        /// <summary>
        /// Old and new password go in one call. The result is false whenever no row is reported
        /// changed, with no reason given.
        /// </summary>
        public static bool UpdatePassword(int fid, string oldPwd, string newPwd) { return F2.Execute("F2_Member_UpdatePassword", "@useridx", fid, "@oldpwd", oldPwd, "@newpwd", newPwd) > 0; }

        public static bool UpdateUserInfo(UserInfo u)
        {
            // An unset Birthday holds DateTime.MinValue, the default of a DateTime property. That
            // value goes as null instead of a date. Every other field, including zero
            // measurements, is sent as it is.
            return F2.Execute("F2_User_UpdateInfo", "@fid", u.Fid, "@nickname", u.NickName, "@birthday", u.Birthday == System.DateTime.MinValue ? null : (object)u.Birthday,
                "@city", u.City, "@homecity", u.HomeCity, "@bodyheight", u.BodyHeight, "@bodyweight", u.BodyWeight,
                "@chestline", u.ChestLine, "@waistline", u.WaistLine, "@hipline", u.HipLine, "@job", u.Job) > 0;
        }

        /// <summary>The locked IPs and member ids.</summary>
        public static ArrayList GetLockUser() { return F2.Column(F2.Table("F2_User_Locked")); }
        public static DataTable GetSiteUserByEmail(string email) { return F2.Table("F2_User_GetSiteUserByEmail", "@email", email); }
        /// <summary>
        /// Gives null when no row comes back. When there are several rows, only the first is turned
        /// into a UserInfo by F2.User.
        /// </summary>
        public static UserInfo GetSiteUserById(int fid) { DataTable dt = F2.Table("F2_User_GetSiteUserById", "@fid", fid); return dt.Rows.Count > 0 ? F2.User(dt.Rows[0]) : null; }
        /// <summary>The member's id from the name in the space's address.</summary>
        public static int GetUserFid(string fname) { return F2.Int("F2_User_GetFid", "@fname", fname); }
    }

    public static class InfoSystem
    {
        public static DataTable DefaultChangePic() { return F2.Table("F2_Info_DefaultChangePic"); }
        /// <summary>
        /// Takes no parameters.
        /// </summary>
        public static DataTable GetNotices() { return F2.Table("F2_Info_Notices"); }
        /// <summary>Whether this IP has answered the questionnaire already.</summary>
        public static bool QuestionCheckIP(string ip) { return F2.Int("F2_Question_CheckIP", "@ip", ip) > 0; }

        public static int QuestionInserUser(QUserInfo q)
        {
            // Unlike CommentInsertOne, the raw F2.Execute value is returned rather than a bool, so
            // callers compare it themselves.
            return F2.Execute("F2_Question_InsertUser", "@qid", q.QID, "@username", q.UserName, "@sex", q.Sex, "@age", q.Age,
                "@education", q.Education, "@salary", q.Salary, "@usertel", q.UserTel, "@useraddress", q.UserAddress,
                "@remark", q.Remark, "@userip", q.UserIP);
        }

        /// <summary>
        /// Raises the count of one answer of one question item.
        /// </summary>
        public static int QuestionUpdateItemCount(int itemid, int answer) { return F2.Execute("F2_Question_UpdateItemCount", "@itemid", itemid, "@answer", answer); }
        public static DataTable QuestionResult(int qid) { return F2.Table("F2_Question_Result", "@qid", qid); }
        /// <summary>The answers by sex, age, education and salary; ExtendedProperties["result"]: how many answered.</summary>
        public static DataTable QuestionResultB(int qid)
        {
            DataTable dt = F2.Table("F2_Question_ResultB", "@qid", qid);
            int n = 0;
            // Adds up the "count" column of every row. For example, rows with 3 and 5 give n = 8.
            // An empty table leaves n at 0.
            foreach (DataRow r in dt.Rows) n += F2.Get<int>(r, "count");
            // The text reads "a total of n people took part in the survey", here "共有8人参与调查". It
            // travels with the table, so no second query is needed.
            dt.ExtendedProperties["result"] = string.Format("共有{0}人参与调查", n);
            return dt;
        }
    }

    public static class RankSystem
    {
        public static DataTable SearchAlbum(int page, int pageSize, int type, int charType, int age, int job, int star, int bust, int waist,
            int hips, int height, int weight, string pro, string city, string pro2, string city2, out int total)
        {
            // Seventeen filters go in a fixed order, with charType sent as @char. Zero values are
            // sent too, and what they select is up to the procedure.
            return F2.Paged("F2_Rank_SearchAlbum", out total, "@PageIndex", page, "@PageSize", pageSize, "@type", type, "@char", charType,
                "@age", age, "@job", job, "@star", star, "@bust", bust, "@waist", waist, "@hips", hips, "@height", height,
                "@weight", weight, "@pro", pro, "@city", city, "@pro2", pro2, "@city2", city2);
        }

        /// <summary>
        /// Same shape as offerRank: only the top count is sent.
        /// </summary>
        public static DataTable GetmmRank(int top) { return F2.Table("F2_Rank_mmRank", "@top", top); }
        public static DataTable offerRank(int top) { return F2.Table("F2_Rank_Offer", "@top", top); }
        /// <summary>The hot search keywords, comma separated.</summary>
        public static string HotKeywordsGet() { return F2.Text("F2_Rank_HotKeywords"); }
    }

    public static class MemberSystem
    {
        /// <summary>1 when the e-mail is registered already.</summary>
        public static int MemberCheckEmailExists(string email) { return F2.Int("F2_Member_CheckEmailExists", "@email", email); }
        /// <summary>
        /// Returns the procedure's integer unchanged.
        /// </summary>
        public static int MemberCheckCodeExists(string code) { return F2.Int("F2_Member_CheckCodeExists", "@code", code); }
        /// <summary>0 when the name is free.</summary>
        public static int CheckUserName(string userId) { return F2.Int("F2_Member_CheckUserName", "@userid", userId); }
        public static int UpdateApplyState(int idx, int isThrough) { return F2.Execute("F2_Member_UpdateApplyState", "@idx", idx, "@isthrough", isThrough); }
        /// <summary>
        /// The IP goes along with the e-mail and password. F2.Member turns the table into the
        /// MemberInfo.
        /// </summary>
        public static MemberInfo MemberLoginWeb(string email, string pwd, string ip) { return F2.Member(F2.Table("F2_Member_LoginWeb", "@email", email, "@pwd", pwd, "@ip", ip)); }
        /// <summary>The activation's answer code (0: not found, 1: activated, ...).</summary>
        public static int MemberActiveOne(string email, string code) { return F2.Int("F2_Member_ActiveOne", "@email", email, "@code", code); }
        /// <summary>
        /// Returns whatever text the procedure gives for the e-mail.
        /// </summary>
        public static string MemberFindPwdByEmail(string email) { return F2.Text("F2_Member_FindPwdByEmail", "@email", email); }
        public static int MemberInsertToInviteCode(string email, string job, string pic, string xml, string code)
        {
            // The picture, the job and an xml text are stored with the invite code.
            return F2.Execute("F2_Member_InsertInviteCode", "@email", email, "@job", job, "@pic", pic, "@xml", xml, "@code", code);
        }

        /// <summary>Registers a member; the new member's id (0 or less: failed).</summary>
        public static int InsertMember(string userId, string nickName, string password, int sex, int age, string birthday, int province, int city,
            int level, string email, string ip, int regSource, string introducer)
        {
            // Birthday goes here as text, whereas UpdateUserInfo sends a DateTime or null.
            return F2.Int("F2_Member_Insert", "@userid", userId, "@nickname", nickName, "@password", password, "@sex", sex, "@age", age,
                "@birthday", birthday, "@province", province, "@city", city, "@level", level, "@email", email, "@ip", ip,
                "@regsource", regSource, "@introducer", introducer);
        }

        /// <summary>
        /// Only the text user id is sent.
        /// </summary>
        public static int UpdateStatBydate(string userId) { return F2.Execute("F2_Member_UpdateStatByDate", "@userid", userId); }
    }

    public static class RenRenSystem
    {
        /// <summary>
        /// The numeric id from the other site is the key, and F2.Member builds the MemberInfo as in
        /// MemberLoginWeb.
        /// </summary>
        public static MemberInfo GetMemberNoRegInfoByRenRenUid(int renrenUid) { return F2.Member(F2.Table("F2_RenRen_MemberByUid", "@renrenuid", renrenUid)); }
    }

    public static class AlbumUserSystem
    {
        /// <summary>
        /// Looks up by the numeric fid and returns text.
        /// </summary>
        public static string UserSelectNameByFid(int fid) { return F2.Text("F2_User_SelectNameByFid", "@fid", fid); }
    }

    public static class RegSystem
    {
        /// <summary>
        /// Returns the integer for this e-mail unchanged.
        /// </summary>
        public static int GetGameShareTimes(string email) { return F2.Int("F2_Reg_GameShareTimes", "@email", email); }
        /// <summary>
        /// True only when more than zero rows are reported changed.
        /// </summary>
        public static bool RegSendInvite(string email, string code) { return F2.Execute("F2_Reg_SendInvite", "@email", email, "@code", code) > 0; }
    }

    public static class ProvinceSystem
    {
        public static DataTable GetProvince() { return F2.Table("F2_Province_Get"); }
        /// <summary>
        /// Takes pid as text, while GetStrCity takes an int for the same procedure.
        /// </summary>
        public static DataTable GetCity(string pid) { return F2.Table("F2_City_Get", "@pid", pid); }

        /// <summary>The cities of a province as options of a select.</summary>
        public static string GetStrCity(int pid)
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            // Only the city name is HTML-encoded; cid is written as it stands. A row with cid 5
            // and city "A&B" gives <option value="5">A&amp;B</option>.
            foreach (DataRow r in F2.Table("F2_City_Get", "@pid", pid).Rows)
                sb.AppendFormat("<option value=\"{0}\">{1}</option>", r["cid"], System.Web.HttpUtility.HtmlEncode(r["city"].ToString()));
            // A province with no cities gives an empty string, so the select ends up with no
            // options.
            return sb.ToString();
        }

        /// <summary>The IP table (ipfromint, iptoint, Pid, Cid, Type, IsBar, IPAddress), ordered by ipfromint.</summary>
        public static DataTable GetIPDataTable() { return F2.Table("F2_IPTable_Get"); }
    }
}
