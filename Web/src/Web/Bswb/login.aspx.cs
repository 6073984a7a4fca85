using System;
using System.Data.SqlClient;
using System.Web.UI.WebControls;
using Admissions5.Common;
using Admissions5.Component;
using Admissions5.SystemFramework;

namespace Web.Bswb
{
	/// <summary>
	/// login: the applicants' login of the doctoral online registration, reached by the "login.aspx"
	/// redirects of Web/Bswb, Admissions5/Bswb and bszs (the views there inherit this page). An applicant
	/// is his row of zs_bswbxxb: the application number (userid) and, as password, the ID number (zjhm)
	/// of that row, read through zs_bswbxxb.GetDetails. Sets Session["loginuserid"] and goes on as
	/// oid asks: print (bmxxprint), search (bmztcx), else the form (bmxxedit). A new applicant opens his
	/// row here with name, ID number and birth date: the next number of the current term's year
	/// (zs_bszsbmsz, currentxq '1'), status '0' (not submitted).
	/// </summary>
	public class login : System.Web.UI.Page
	{
		protected TextBox txtUser;
		protected TextBox txtPassword;
		protected Button btnLogin;
		protected TextBox txtXm;
		protected TextBox txtZjhm;
		protected TextBox txtCsrq;
		protected Button btnNew;
		protected Label lblMsg;

		override protected void OnInit(EventArgs e)
		{
			this.btnLogin.Click += new EventHandler(this.btnLogin_Click);
			this.btnNew.Click += new EventHandler(this.btnNew_Click);
			base.OnInit(e);
		}

		private void btnLogin_Click(object sender, EventArgs e)
		{
			zs_bswbxxbData data = new zs_bswbxxb().GetDetails(txtUser.Text.Trim());
			if (data.userid == null)
			{
				lblMsg.Text = "申请编号不存在!";
				return;
			}
			if (Tools.IsNull(data.zjhm, "").ToString() != txtPassword.Text)
			{
				lblMsg.Text = "密码错误!";
				return;
			}
			Enter(data.userid);
		}

		private void btnNew_Click(object sender, EventArgs e)
		{
			DateTime csrq;
			if (txtXm.Text.Trim() == "" || txtZjhm.Text.Trim() == "" || !DateTime.TryParse(txtCsrq.Text.Trim(), out csrq))
			{
				lblMsg.Text = "请输入姓名、证件号码和出生日期(yyyy-MM-dd)!";
				return;
			}
			Comm comm = new Comm();
			string zsnd = Tools.IsNull(comm.ExecuteScalar("select zsnd from zs_bszsbmsz where currentxq='1'"), "").ToString();
			string last = Tools.IsDBNull(comm.GetList("select max(userid) from zs_bswbxxb where userid like @nd+'____'",
				new SqlParameter[] { new SqlParameter("@nd", zsnd) }).Tables[0].Rows[0][0], "").ToString();
			int next = last == "" ? 1 : int.Parse(last.Substring(zsnd.Length)) + 1;
			string userid = zsnd + next.ToString("0000");
			comm.ExecuteSql("insert into zs_bswbxxb(userid,xm,zjhm,csrq,sqrq,sqshzt,bmfbj,rxjj)"
				+ " select @userid,@xm,@zjhm,@csrq,getdate(),'0','0',rxjj from zs_bszsbmsz where currentxq='1'",
				new SqlParameter[] { new SqlParameter("@userid", userid), new SqlParameter("@xm", txtXm.Text.Trim()),
					new SqlParameter("@zjhm", txtZjhm.Text.Trim()), new SqlParameter("@csrq", csrq) });
			Enter(userid);
		}

		private void Enter(string userid)
		{
			Session["loginuserid"] = userid;
			string oid = Tools.IsNull(Request.QueryString["oid"], "").ToString();
			if (oid == "print")
				Response.Redirect("~/Admissions5/Bswb/bmxxprint.aspx", true);
			else if (oid == "search")
				Response.Redirect("~/Web/Bswb/bmztcx.aspx", true);
			else
				Response.Redirect("~/Web/Bswb/bmxxedit.aspx", true);
		}
	}
}
