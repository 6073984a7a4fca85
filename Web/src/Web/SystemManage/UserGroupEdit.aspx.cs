/*
 * Shows a user group's code and description and saves what is entered. On first load it makes
 * Enter act as Tab in single-line text boxes. It then fills both boxes from GetDetails for the
 * query-string id, using "0" when none is given. cmdAdd_Click builds a t_comm_usergroupData from
 * the boxes and passes it to Add, then either redirects to UserGroupList.aspx or shows the
 * exception message in an alert.
 */
using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Admissions5.Common;
using Admissions5.Component;
using Admissions5.SystemFramework;
using Wuqi.Webdiyer;

namespace Web.SystemManage
{
	/// <summary>
	/// UserGroupEdit 的摘要说明。
	/// </summary>
	public class UserGroupEdit : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.LinkButton cmdAdd;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.TextBox txtgroupcode;
		protected System.Web.UI.WebControls.RequiredFieldValidator Requiredfieldvalidator1;
		protected System.Web.UI.WebControls.TextBox txtgroupdesc;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator2;
		protected System.Web.UI.WebControls.ValidationSummary valSum;
		private t_comm_usergroup t_comm_usergroup1 = new t_comm_usergroup();

		private void Page_Load(object sender, System.EventArgs e)
		{
			if(!Page.IsPostBack)
			{
				// Only direct children of Form1 are visited, so text boxes nested inside other
				// containers get no handler.
				foreach(Control c in this.Page.FindControl("Form1").Controls)
				{
					// The exact type name is compared, so controls derived from TextBox do not
					// match.
					if(c.GetType().ToString() == "System.Web.UI.WebControls.TextBox")
					{
						TextBox t = (TextBox)c;
						// Rewriting keyCode 13 to 9 in keydown turns Enter into Tab, which moves
						// focus instead of submitting. Multi-line boxes keep Enter for new lines.
						if(t.TextMode != TextBoxMode.MultiLine)
							t.Attributes.Add("Onkeydown", "if(event.keyCode==13){ event.keyCode=9}");
					}
				}
                
                
				t_comm_usergroupData cugData = t_comm_usergroup1.GetDetails(Tools.IsNull(Request.QueryString["id"],"0").ToString());
				this.txtgroupdesc.Text = cugData.groupdesc;
				this.txtgroupcode.Text = cugData.groupcode;
			}
		}

		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.cmdAdd.Click += new System.EventHandler(this.cmdAdd_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		private void cmdAdd_Click(object sender, System.EventArgs e)
		{
			// A fresh data object is filled only from the two boxes, so nothing loaded in
			// Page_Load is carried over except what those boxes still hold.
			t_comm_usergroupData cugData = new t_comm_usergroupData();
			cugData.groupcode = this.txtgroupcode.Text;
			cugData.groupdesc = this.txtgroupdesc.Text;
			
			try
			{
				t_comm_usergroup1.Add(cugData);
				Response.Redirect("UserGroupList.aspx");
			}
			catch(Exception ds)
			{
				// The exception text passes through Tools.StringToAlert before it is placed inside
				// the alert's quoted string.
				Response.Write("<script language=javascript>alert('保存出错!"+Tools.StringToAlert(ds.Message)+"');</script>");
			}
		}
	}
}
