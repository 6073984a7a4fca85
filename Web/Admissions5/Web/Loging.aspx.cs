using System;
using System.Data;
using System.Data.SqlClient;
using System.Text;
using System.Web;
using System.Web.UI.WebControls;
using Admissions5.Component;
using Admissions5.SystemFramework;

namespace Web
{
	/// <summary>
	/// Loging: the staff login of the admissions office (Web/src/Web/Loging.aspx, where the pages'
	/// "../Loging.aspx" redirects lead). Checks the user against sys_user (kept by SystemManage's
	/// UserManager/UseEdit: status '1' is an invalid user) and sets the session values the pages read:
	/// Zsgl_LoginUserId, Zsgl_LoginUserName, Zsgl_LoginUserYx (the user's college; empty for every
	/// college), that college also as yx (the college a page works for until one of its lists sets it,
	/// e.g. GroupQuotaPage's) and the current year (zs_dwxx.zsnd) as nd and zsnd. Then it lists the modules granted
	/// to the user's groups (t_comm_groupmodule, t_comm_module).
	/// </summary>
	public class Loging : System.Web.UI.Page
	{
		protected TextBox txtUser;
		protected TextBox txtPassword;
		protected Button btnLogin;
		protected Label lblMsg;
		protected Literal litModules;

		override protected void OnInit(EventArgs e)
		{
			this.btnLogin.Click += new EventHandler(this.btnLogin_Click);
			base.OnInit(e);
		}

		private void btnLogin_Click(object sender, EventArgs e)
		{
			Comm comm = new Comm();
			DataTable dt = comm.GetList("select userid,username,passwd,ssyx,status from sys_user where userid=@userid",
				new SqlParameter[] { new SqlParameter("@userid", txtUser.Text.Trim()) }).Tables[0];
			if (dt.Rows.Count == 0 || Tools.IsDBNull(dt.Rows[0]["passwd"], "").ToString() != txtPassword.Text)
			{
				lblMsg.Text = "用户名或密码错误!";
				return;
			}
			if (Tools.IsDBNull(dt.Rows[0]["status"], "").ToString() == "1")
			{
				lblMsg.Text = "该用户无效!";
				return;
			}
			string userid = dt.Rows[0]["userid"].ToString();
			Session["Zsgl_LoginUserId"] = userid;
			Session["Zsgl_LoginUserName"] = Tools.IsDBNull(dt.Rows[0]["username"], "").ToString();
			Session["Zsgl_LoginUserYx"] = Tools.IsDBNull(dt.Rows[0]["ssyx"], "").ToString();
			Session["yx"] = Session["Zsgl_LoginUserYx"];
			string zsnd = comm.ExecuteScalar("select zsnd from zs_dwxx");
			Session["nd"] = zsnd ?? "";
			Session["zsnd"] = zsnd ?? "";
			lblMsg.Text = HttpUtility.HtmlEncode(Session["Zsgl_LoginUserName"].ToString()) + " 已登录";

			DataTable modules = comm.GetList("select moduledesc,filename,target from t_comm_module where state=0 and isnull(visible,'1')='1' and isnull(filename,'')<>''"
				+ " and modulecode in (select modulecode from t_comm_groupmodule where groupcode in (select groupcode from t_comm_useringroup where userid=@userid)) order by modulecode",
				new SqlParameter[] { new SqlParameter("@userid", userid) }).Tables[0];
			StringBuilder sb = new StringBuilder();
			foreach (DataRow row in modules.Rows)
				sb.Append("<a href=\"").Append(HttpUtility.HtmlAttributeEncode(row["filename"].ToString()))
					.Append("\" target=\"").Append(HttpUtility.HtmlAttributeEncode(Tools.IsDBNull(row["target"], "").ToString()))
					.Append("\">").Append(HttpUtility.HtmlEncode(row["moduledesc"].ToString())).Append("</a><br>");
			litModules.Text = sb.ToString();
		}
	}
}
