/*
 * Serves one page that both creates and edits a user account, choosing the mode by whether the
 * query string carries a non-empty id. On first load it fills the unit and user-group lists, then,
 * in edit mode, reads the user row and its group link to preset the form. The save button writes
 * the user row, replaces the user's group link and returns to UserManager.aspx, while the exit
 * link returns without saving. Every value placed into SQL text passes through SqlText.
 */
using System;
using System.Data;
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
	/// UseEdit 的摘要说明。
	/// </summary>
	public class UseEdit : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.LinkButton cmdAdd;
		protected System.Web.UI.WebControls.RequiredFieldValidator Requiredfieldvalidator2;
		protected System.Web.UI.WebControls.DropDownList drodw;
		protected System.Web.UI.WebControls.TextBox txtyhh;
		protected System.Web.UI.WebControls.TextBox txtxm;
		protected System.Web.UI.WebControls.RequiredFieldValidator Requiredfieldvalidator1;
		protected System.Web.UI.WebControls.DropDownList drpyhz;
		protected System.Web.UI.WebControls.TextBox txtPass;
		protected System.Web.UI.WebControls.LinkButton lnkExit;
		protected System.Web.UI.WebControls.RadioButtonList drozt;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// Binding only on the first request keeps a postback from rebinding the lists and
			// losing the user's choices before cmdAdd_Click reads them.
			if(!Page.IsPostBack)
			{
				BindDrop();
				if(Tools.IsNull(Request.QueryString["id"],"").ToString()!="")
				{
					sys_user US = new sys_user();
					
					DataSet ds = US.GetDynamic(" userid='"+SqlText(Tools.IsNull(Request.QueryString["id"],"").ToString())+"'","");
					for(int i=0;i<drodw.Items.Count;i++)
					{
						if(drodw.Items[i].Value==Tools.IsNull(ds.Tables[0].Rows[0]["ssyx"],"").ToString())
						{drodw.Items[i].Selected=true;}
					}
					

					txtyhh.Text = Tools.IsNull(ds.Tables[0].Rows[0]["userid"],"").ToString();
				    txtxm.Text = Tools.IsNull(ds.Tables[0].Rows[0]["username"],"").ToString();
					txtPass.Text = Tools.IsNull(ds.Tables[0].Rows[0]["passwd"],"").ToString();
					for(int i=0;i<drozt.Items.Count;i++)
					{
						if(drozt.Items[i].Value==Tools.IsNull(ds.Tables[0].Rows[0]["status"],"").ToString())
						{drozt.Items[i].Selected=true;}
					}

					//用户组
					int j =0;
					DataTable dtz = new Comm().GetList("select groupcode from t_comm_useringroup where userid='"+SqlText(Tools.IsNull(Request.QueryString["id"],"").ToString())+"'").Tables[0];
					// Only the first group row is used, and with none the empty string is matched
					// against the group list.
					string yhz = dtz.Rows.Count>0 ? Tools.IsNull(dtz.Rows[0][0], "").ToString() : "";
					for(; j<drpyhz.Items.Count; j++)
					{
						if(drpyhz.Items[j].Value == yhz)
							drpyhz.Items[j].Selected=true;
					}
					

					// The user number is the key taken from the query string, so it is not
					// editable when editing.
					txtyhh.Enabled=false;
				}
			}
		}
		private void BindDrop()
		{
			// Units are limited to the year held in zs_dwxx.zsnd.
			drodw.DataSource = new Comm().GetList("select yxmc,yxsh from zs_ss_yxsh where nd=(select zsnd from zs_dwxx)");
			drodw.DataTextField = "yxmc";
			drodw.DataValueField= "yxsh";
			drodw.DataBind();
			// The top item has an empty value, so it is selected for users whose ssyx is empty.
			drodw.Items.Insert(0,new ListItem("研究生院",""));

			drpyhz.DataSource=new t_comm_usergroup().GetList();	
			drpyhz.DataTextField = "groupdesc";
			drpyhz.DataValueField= "groupcode";
			drpyhz.DataBind();
		}

		/// <summary>
		/// Doubling each single quote keeps the value inside the quoted SQL literal, so "O'Neil"
		/// becomes "O''Neil".
		/// </summary>
		private static string SqlText(string value)
		{
			return value.Replace("'","''");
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
			this.lnkExit.Click += new System.EventHandler(this.lnkExit_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void cmdAdd_Click(object sender, System.EventArgs e)
		{
			string sql="";
			if(Tools.IsNull(Request.QueryString["id"],"").ToString()!="")
			{
				// A blank password box leaves passwd unchanged, and only a non-empty entry
				// overwrites it.
				sql = "update sys_user set ssyx='"+SqlText(this.drodw.SelectedValue)+"',username='"+SqlText(this.txtxm.Text)+"',status='"+SqlText(this.drozt.SelectedValue)+"'"+(this.txtPass.Text==""?"":",passwd='"+SqlText(this.txtPass.Text)+"'")+" where userid='"+SqlText(Tools.IsNull(Request.QueryString["id"],"").ToString())+"'";
				
				new Comm().ExecuteSql(sql);

				// The delete and insert run as one batch, leaving one group row for the user.
				new Comm().ExecuteSql("delete from t_comm_useringroup where userid='"+SqlText(Tools.IsNull(Request.QueryString["id"],"").ToString())+"' insert into t_comm_useringroup (userid,groupcode)values('"+SqlText(Tools.IsNull(Request.QueryString["id"],"").ToString())+"','"+SqlText(this.drpyhz.SelectedValue)+"')");	

			}
			else
			{
				sql = "insert into sys_user(userid,username,passwd,ssyx,role,status) values('"
					+ SqlText(this.txtyhh.Text) +"','"+ SqlText(this.txtxm.Text) 
					+ "','"+SqlText(this.txtPass.Text) +"','"+SqlText(this.drodw.SelectedValue)
					+ "','','"+SqlText(this.drozt.SelectedValue)+"')";
				// The user number is checked for an existing row before the insert runs.
				DataTable dt = new sys_user().GetDynamic(" userid='"+SqlText(this.txtyhh.Text)+"'","").Tables[0];
				if(dt.Rows.Count>0)
				{
					Response.Write("<script language=javascript>alert('用户号不能重复，请重新输入!');</script>");
					// Returning here skips the redirect, so the page stays with the alert shown.
					return;
				}
				new Comm().ExecuteSql(sql);
				new Comm().ExecuteSql("delete from t_comm_useringroup where userid='"+SqlText(this.txtyhh.Text)+"' insert into t_comm_useringroup (userid,groupcode)values('"+SqlText(this.txtyhh.Text)+"','"+SqlText(this.drpyhz.SelectedValue)+"')");	
			}
			Response.Redirect("UserManager.aspx");
		}

		private void lnkExit_Click(object sender, System.EventArgs e)
		{
			Response.Redirect("UserManager.aspx");
		}
	}
}
