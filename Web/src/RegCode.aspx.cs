/*
 * Handles the invite-code registration form. btnGoTo_Click checks, in this order, the
 * verification-image session value, the job, the email format and whether the email is already
 * used, and stops with a message at the first failure. It then turns the posted site list into an
 * XML string and stores everything through MemberInsertToInviteCode. On success, testview holds a
 * script that calls regCode.regCodeResult on the client.
 */
using System;
using System.Collections;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Text.RegularExpressions;
using Common;
using System.Text;

public partial class RegCode : System.Web.UI.Page {

    #region 属性

    protected string testview;
    #endregion

    protected void Page_Load(object sender, EventArgs e) {
        if (!Page.IsPostBack) {
        }
    }

    public void DataBindPage() {

    }

    protected void btnGoTo_Click(object sender, EventArgs e) {
        string _Email = txtEmail.Value.Trim();
        string _JOB = ddlJob.SelectedValue;

        // When RegPic is missing from the session, the verification image has expired. When
        // present, its value is stored with the request below.
        if (Session["RegPic"] == null) {
            js.ShowMsg(this, "输入时间过长，验证图片已失效，请重新输入!");
            return;
        }

        // "-1" is the job list's unselected value.
        if (_JOB == "-1") {
            js.ShowMsg(this, "职业信息未输入!");
            return;
        }

        if (!Regex.IsMatch(_Email, @"^([\w-]+(?:\.[\w-]+)*)@((?:[\w-]+\.)*\w[\w-]{0,66})\.([a-z]{2,6}(?:\.[a-z]{2})?)$")) {
            js.ShowMsg(this, "邮件信息不正确!");
            return;
        }

        if (Facade.MemberSystem.MemberCheckEmailExists(_Email) == 1) {
            js.ShowMsg(this, "邮箱已存在!");
            return;
        }
        string commonwebs = txtSWeb.Text.Trim();
        if (commonwebs.Length == 0) {
            js.ShowMsg(this, "输入网址信息丢失!");
            return;
        }
        // txtSWeb holds entries separated by '$', each of the form sid,uid,url, and every entry
        // needs at least three comma parts. For example, "a,b,c$d,e,f" gives two WebInfo elements.
        // Each value is XML-escaped, so quotes or angle brackets cannot break the attribute.
        ArrayList alWebs = new ArrayList(commonwebs.Split('$'));
        StringBuilder sbxml = new StringBuilder();
        sbxml.Append("<WebList>");
        for (int i = 0; i < alWebs.Count; i++) {
            string webinfo = alWebs[i].ToString();
            ArrayList alWeb = new ArrayList(webinfo.Split(','));
            sbxml.AppendFormat("<WebInfo sid=\"{0}\" uid=\"{1}\" url=\"{2}\" />", System.Security.SecurityElement.Escape(alWeb[0].ToString()), System.Security.SecurityElement.Escape(alWeb[1].ToString()), System.Security.SecurityElement.Escape(alWeb[2].ToString()));
        }
        sbxml.Append("</WebList>");
      
        Facade.MemberSystem.MemberInsertToInviteCode(_Email, _JOB, Session["RegPic"].ToString(), sbxml.ToString(), encrypttools.Encrypt(_Email, encrypttools.myKey));
        testview = "<script type=\"text/javascript\"> regCode.regCodeResult();</script>";
    }
}
