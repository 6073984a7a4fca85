/*
 * Handles AJAX form posts for the signed-in member. Page_Load reads the action code from form
 * field "t" and calls one handler. Each handler reads its own form fields, calls a Facade method
 * together with memberid, and writes a one-line reply built by AjaxMsg. All handlers share
 * memberid, which is fixed when the page object is created, so every change is made for the
 * current member. Each path ends with Response.End, so at most one reply is written per request.
 */
using System;
using System.Web.UI;
using Common;
using System.Text;

public partial class AjaxUser : Page {
    /// <summary>
    /// This is set once per request, when the page object is built. Page_Load treats the value 0 as
    /// not signed in and refuses every action for it.
    /// </summary>
    private int memberid = MediaUtil.ReturnUserIDX();

    protected void Page_Load(object sender, EventArgs e) {
        string type = Request.Form["t"];

        // A missing member or an empty action code is rejected before dispatch. Response.End stops
        // the request here, so no handler runs.
        if (memberid == 0 || string.IsNullOrEmpty(type)) {
            Response.Write(AjaxMsg(false, "参数错误"));
            Response.End();
        }

        // Action codes are matched exactly and with case. An unknown code writes nothing and falls
        // through to Response.End, so the response is empty.
        if (type == "upuser") {
            UpdateUserInfo();
        }
        else if (type == "upaname") {
            UpdateAlbumName();
        }
        else if (type == "dalbum") {
            DeleteAlbum();
        }
        else if (type == "addalbum") {
            AddAlbum();
        }
        else if (type == "upcover") {
            UpdateAlbumCover();
        }
        else if (type == "uphead") {
            UpdateUserHead();
        }
        else if (type == "depic") {
            DeletePic();
        }
        else if (type == "uppwd") {
            UpdateUserPassword();
        }
        Response.End();
    }

    private void UpdateUserPassword() {
        string n_pwd = Request.Form["npwd"];
        string o_pwd = Request.Form["opwd"];

        // If either field is empty, the method stops before any encryption. Otherwise both
        // passwords are encrypted with the same key, so both reach UpdatePassword in the same
        // encrypted form.
        if (string.IsNullOrEmpty(n_pwd) || string.IsNullOrEmpty(o_pwd)) {
            Response.Write(AjaxMsg(false, "密码不能为空"));
            return;
        }

        n_pwd = encrypttools.Encrypt(n_pwd, encrypttools.myKey);
        o_pwd = encrypttools.Encrypt(o_pwd, encrypttools.myKey);

        if (Facade.UserSystem.UpdatePassword(memberid, o_pwd, n_pwd)) {
            Response.Write(AjaxMsg(true, "密码修改成功"));
        }
        else {
            Response.Write(AjaxMsg(false, "密码修改失败"));
        }

        Response.End();
    }

    private void DeletePic() {
        // pid and aid must be present and numeric. There is no try block here, so a bad value
        // makes int.Parse throw out of the handler without writing a reply.
        int pic_id = int.Parse(Request.Form["pid"]);
        int album_id = int.Parse(Request.Form["aid"]);

        bool flag = Facade.AlbumSystem.DeletePic(memberid, album_id, pic_id);

        if (flag) {
            Response.Write(AjaxMsg(true, "照片删除成功"));
        }
        else {
            Response.Write(AjaxMsg(false, "照片删除失败"));
        }

        Response.End();
    }

    /// <summary>
    /// The image named in u and the rectangle x, y, w, h go to PicSaver.SaveImage, and the saved
    /// path then becomes the member's head picture. A failed save and a failed path update each
    /// have their own message. Any exception, including a bad number, gives one generic failure
    /// message.
    /// </summary>
    private void UpdateUserHead() {
        try {
            int x = int.Parse(Request.Form["x"]);
            int y = int.Parse(Request.Form["y"]);
            int w = int.Parse(Request.Form["w"]);
            int h = int.Parse(Request.Form["h"]);
            string img_url = Request.Form["u"];
            string savePath = "";

            // The last int argument is 1 here and 0 in UpdateAlbumCover. savePath is only used
            // when SaveImage returns true.
            if (PicSaver.SaveImage(img_url, x, y, w, h, 1, out savePath)) {

                bool flag = Facade.AlbumSystem.UpdateUserHead(memberid, savePath);
                if (flag)
                    Response.Write(AjaxMsg(true, "设置头像成功"));
                else
                    Response.Write(AjaxMsg(false, "头像保存地址时出错"));
            }
            else
                Response.Write(AjaxMsg(false, "头像保存出错"));
        }
        catch {
            Response.Write(AjaxMsg(false, "设置头像失败"));
        }
        Response.End();
    }
    //封面
    private void UpdateAlbumCover() {
        // This follows the same flow as UpdateUserHead, with an added album id aid, and the saved
        // path becomes that album's cover. A non-numeric aid is caught in the same way as the
        // rectangle values.
        try {
            int x = int.Parse(Request.Form["x"]);
            int y = int.Parse(Request.Form["y"]);
            int w = int.Parse(Request.Form["w"]);
            int h = int.Parse(Request.Form["h"]);
            string img_url = Request.Form["u"];
            int album_id = int.Parse(Request.Form["aid"]);
            string savePath = "";

            if (PicSaver.SaveImage(img_url, x, y, w, h, 0, out savePath)) {

                bool flag = Facade.AlbumSystem.UpdateAlbumCover(memberid, album_id, savePath);
                if (flag)
                    Response.Write(AjaxMsg(true, "设置封面成功"));
                else
                    Response.Write(AjaxMsg(false, "保存地址时出错"));
            }
            else
                Response.Write(AjaxMsg(false, "封面保存出错"));
        }
        catch {
            Response.Write(AjaxMsg(false, "设置封面失败"));
        }
        Response.End();
    }

    private void AddAlbum() {
        // The name goes through Utils.ChkSQL before Server.UrlDecode, and it is trimmed before
        // saving.
        string album_name = Server.UrlDecode(Utils.ChkSQL(Request.Form["aname"]));

        int album_id = Facade.AlbumSystem.AddAlbum(memberid, album_name.Trim());
        // The result is read three ways. -1 means an album with that name already exists. A
        // positive value is the new album id, which goes back to the client in para. Any other
        // value is a failure.
        if (album_id == -1) {
            Response.Write(AjaxMsg(false, "请不要重复添加相同名字的相册"));
        }
        else if (album_id > 0) {
            Response.Write(AjaxMsg(true, "添加新相册成功", album_id.ToString()));
        }
        else {
            Response.Write(AjaxMsg(false, "添加新相册失败"));
        }
        Response.End();
    }

    private void DeleteAlbum() {
        // There is no try block, so a missing or non-numeric aid throws out of the handler.
        int album_id = int.Parse(Request.Form["aid"]);

        if (Facade.AlbumSystem.DeleteAlbum(memberid, album_id)) {
            Response.Write(AjaxMsg(true, "相册删除成功"));
        }
        else {
            Response.Write(AjaxMsg(false, "相册删除失败"));
        }

        Response.End();
    }

    private void UpdateAlbumName() {
        int album_id = int.Parse(Request.Form["aid"]);
        // Unlike in AddAlbum, the name is not trimmed here.
        string album_name = Server.UrlDecode(Utils.ChkSQL(Request.Form["aname"]));

        if (Facade.AlbumSystem.UpdateAlbumName(memberid, album_id, album_name)) {
            Response.Write(AjaxMsg(true, "相册更新成功"));
        }
        else {
            Response.Write(AjaxMsg(false, "相册更新失败"));
        }
        Response.End();
    }

    private void UpdateUserInfo() {
        // The posted member_id must match memberid. Response.End stops the request on a mismatch
        // or an unknown user, so the edits below only apply to the caller's own record.
        int member_id = int.Parse(Request.Form["member_id"]);
        if (member_id != memberid) {
            Response.Write(AjaxMsg(false, "只有本人才能修改资料"));
            Response.End();
        }
        UserInfo user = Facade.UserAlbum.GetUserById(member_id);
        if (user == null) {
            Response.Write(AjaxMsg(false, "用户不存在"));
            Response.End();
        }
        string nickname = Request.Form["nickname"];
        string age = Request.Form["age"];
        string city = Request.Form["city"];
        string homecity = Request.Form["homecity"];
        string bodyheight = Request.Form["bodyheight"];
        string bodyweight = Request.Form["bodyweight"];
        string chestline = Request.Form["chestline"];
        string waistline = Request.Form["waistline"];
        string hipline = Request.Form["hipline"];
        string job = Request.Form["job"];

        // Only fields sent non-empty overwrite the loaded record. Text fields are URL-decoded, and
        // numeric fields go through int.Parse, which throws on non-numeric input.
        if (!string.IsNullOrEmpty(nickname))
            user.NickName = Server.UrlDecode(nickname);
        if (!string.IsNullOrEmpty(age)) {
            int _age = int.Parse(age);
            // Age is stored as a birthday. With no known birthday (MinValue), it becomes now minus
            // that many years. Otherwise the month and day are kept and only the year moves. For
            // example, age 25 with a stored month 3, day 14 gives month 3, day 14 of the year 25
            // before the current one.
            if (user.Birthday == DateTime.MinValue)
                user.Birthday = DateTime.Now.AddYears(-1 * _age);
            else 
                user.Birthday = new DateTime(DateTime.Now.AddYears(-1 * _age).Year, user.Birthday.Month, user.Birthday.Day);
        }
        if (!string.IsNullOrEmpty(city))
            user.City = Server.UrlDecode(city);
        if (!string.IsNullOrEmpty(homecity))
            user.HomeCity = Server.UrlDecode(homecity);
        if (!string.IsNullOrEmpty(bodyheight)) {
            int _bodyheight = int.Parse(bodyheight);
            user.BodyHeight = _bodyheight;
        }
        if (!string.IsNullOrEmpty(bodyweight)) {
            int _bodyweight = int.Parse(bodyweight);
            user.BodyWeight = _bodyweight;
        }
        if (!string.IsNullOrEmpty(chestline)) {
            int _chestline = int.Parse(chestline);
            user.ChestLine = _chestline;
        }
        if (!string.IsNullOrEmpty(waistline)) {
            int _waistline = int.Parse(waistline);
            user.WaistLine = _waistline;
        }
        if (!string.IsNullOrEmpty(hipline)) {
            int _hipline = int.Parse(hipline);
            user.HipLine = _hipline;
        }
        if (!string.IsNullOrEmpty(job))
            user.Job = Server.UrlDecode(job);

        // The whole record is saved in one call, including fields that were not sent.
        bool flag = Facade.UserSystem.UpdateUserInfo(user);
        if (flag) {
            Response.Write(AjaxMsg(true, "更新成功"));
        }
        else {
            Response.Write(AjaxMsg(false, "更新失败"));
        }
        Response.End();
    }

    /// <summary>
    /// This overload is for replies with no extra value; para is written as an empty string.
    /// </summary>
    private static string AjaxMsg(bool success, string msg) {
        return AjaxMsg(success, msg, "");
    }

    /// <summary>
    /// Builds a single-quoted object literal. error is 0 on success and 1 on failure, and msg and
    /// para are inserted as given. For example, (true, "ok", "7") gives
    /// {'error':0,'msg':'ok','para':'7'}.
    /// </summary>
    private static string AjaxMsg(bool success, string msg, string para) {
        StringBuilder sb = new StringBuilder();
        sb.Append("{");
        sb.AppendFormat("'error':{0},", success ? 0 : 1);
        sb.AppendFormat("'msg':'{0}',", msg);
        sb.AppendFormat("'para':'{0}'", para);
        sb.Append("}");
        return sb.ToString();
    }
} 
