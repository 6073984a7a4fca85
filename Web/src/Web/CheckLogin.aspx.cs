/*
 * Answers a login check with a small XML reply: Page_Load reads UserName and PassWord from the
 * request and passes both through PublicClass.StrR. It then asks BLL.cUserInfo.ExistsUserInfo
 * about them, and GetXmlString wraps that result, or "0" when either value is absent, in a logined
 * element.
 */
using BLL;
using Model;
using System;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Text;

namespace Web
{
    public class CheckLogin :System.Web.UI.Page
    {
        void Page_Load(object sender, EventArgs e)
        {
            // Request[...] looks in the query string, form, cookies and server variables; only a
            // missing key counts here, and an empty value still goes on to the check.
            if (Request["UserName"] == null || Request["PassWord"] == null)
            {
                Response.Write(GetXmlString("0"));
            }
            else
            {
                Model.cUserInfoInfo userInfo = new Model.cUserInfoInfo();
                userInfo.U_Name = PublicClass.StrR(Request["UserName"]);
                userInfo.U_Pass = PublicClass.StrR(Request["PassWord"]);
                BLL.cUserInfo bllUserInfo = new BLL.cUserInfo();
                Response.Write(GetXmlString(bllUserInfo.ExistsUserInfo(userInfo).ToString()));
                userInfo = null;
                bllUserInfo = null;
            }


        }

        private string GetXmlString(string s)
        {
            StringBuilder SB = new StringBuilder();
            SB.Append("<?xml version=\"1.0\" encoding=\"UTF-8\"?>");
            SB.Append("<root>");
            // s goes in as given, so "0" yields <root><logined>0</logined></root> after the
            // declaration.
            SB.Append("<logined>" + s + "</logined>");
            SB.Append("</root>");

            return SB.ToString();
        }
        protected override void OnInit(EventArgs e)
        {
            // Attaches Page_Load to the Load event before the base class runs its own init.
            InitializeComponent();
            base.OnInit(e);
        }
        #region Web 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.Load += new System.EventHandler(this.Page_Load);
        }
        #endregion
    }
}
