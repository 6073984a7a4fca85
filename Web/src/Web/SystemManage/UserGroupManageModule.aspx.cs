/*
 * Shows and saves which modules a user group may use. On a first load without a dowhat form field,
 * it loads the group through GetDetails and fills dt for the markup with every module whose state
 * is 0. Each module carries an isgranted flag that is 1 where the group has a t_comm_groupmodule
 * row. When dowhat holds any other value, save_click replaces all of the group's module rows with
 * those whose codes arrive in the moduleValueID form field, then redirects to UserGroupList.aspx.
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
	/// UserGroupManageModule 的摘要说明。
	/// </summary>
	public class UserGroupManageModule : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.TextBox groupID;
		protected System.Web.UI.WebControls.LinkButton cmdAdd;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.Label lbgroupcode;
		protected System.Web.UI.WebControls.Label lbgroupdesc;
		protected string id;
		private t_comm_usergroup t_comm_usergroup1 = new t_comm_usergroup();
		/// <summary>
		/// Starts empty and is filled only on the display path; the markup reads it because it is
		/// protected.
		/// </summary>
		protected DataTable dt = new DataTable();

		private void Page_Load(object sender, System.EventArgs e)
		{
			if(!Page.IsPostBack)
			{
				t_comm_usergroupData cugData = t_comm_usergroup1.GetDetails(Tools.IsNull(Request.QueryString["id"],"0").ToString());
				
				this.lbgroupdesc.Text = cugData.groupdesc;
				this.lbgroupcode.Text = cugData.groupcode;
				this.groupID.Text = cugData.groupcode;
				this.id=cugData.groupcode;
				// The dowhat form field is read inside the first-load branch, so one request
				// either renders the module list or saves it, never both.
				if(Tools.IsNull(Request.Form["dowhat"],"0").ToString()=="0")
				{
					string sql_s= " select distinct  a.modulecode, a.moduledesc, a.levelid ";
					sql_s+=" ,a.toplevelid, case when b.modulecode is  null then  0 else 1 end  isgranted,a.filename,a.imagename,a.target ";
					sql_s+=" from T_COMM_MODULE a   left join t_comm_groupmodule b on a.modulecode = b.modulecode ";				
					// The group filter sits in the join condition rather than in the where clause,
					// so modules without a grant for this group still appear with isgranted 0.
					// "order by 1" sorts by modulecode.
					sql_s=sql_s+" and  case when b.groupcode is null then '"+SqlText(Tools.IsStringEmpty(cugData.groupcode,""))+"' else b.groupcode end  = '"+SqlText(Tools.IsStringEmpty(cugData.groupcode,""))+"'  where a.state=0 order by 1 ";
					 DataSet dstemp =  new Comm().GetList(sql_s);
					 dt=dstemp.Tables[0];
				}
				else
					save_click();
			}
		}

		private void save_click()
		{
			// Reads the label that Page_Load filled earlier in this same request, so save_click
			// only works after those assignments.
			string groupcode=lbgroupcode.Text;
			string moduleids=Tools.IsNull(Request.Form["moduleValueID"],"0").ToString();

			// An empty group code skips the write and just redirects.
			if(groupcode!="")
			{
				string sql = "delete t_comm_groupmodule where groupcode='"+SqlText(groupcode)+"';";
				// The insert selects from t_comm_module, so only posted codes that exist there
				// become grants. The delete and insert are sent as one batch.
				sql=sql+"insert into t_comm_groupmodule (groupcode,modulecode) select '"+SqlText(groupcode)+"',modulecode from t_comm_module where modulecode in ("+SqlInList(moduleids)+");";
			
				try
				{
					new Comm().ExecuteSql(sql);
					Response.Redirect("UserGroupList.aspx");
				}
				catch(Exception ds)
				{
					Response.Write("<script language=javascript>alert('保存出错!"+Tools.StringToAlert(ds.Message)+"');</script>");
				}
			}
			else
				Response.Redirect("UserGroupList.aspx");
		}

		private static string SqlText(string value)
		{
			return value.Replace("'","''");
		}

		/// <summary>
		/// Turns a comma-separated string into quoted SQL literals. Each item is trimmed, one
		/// surrounding pair of quotes is removed if present, inner quotes are doubled, and the item
		/// is quoted again. For example, "A1, 'B2'" becomes "'A1','B2'". Blank input is returned
		/// unchanged.
		/// </summary>
		private static string SqlInList(string values)
		{
			if(values.Trim()=="")
				return values;
			string[] items = values.Split(',');
			for(int i=0;i<items.Length;i++)
			{
				string item = items[i].Trim();
				if(item.Length>=2 && item.StartsWith("'") && item.EndsWith("'"))
					item = item.Substring(1, item.Length-2);
				items[i] = "'" + SqlText(item) + "'";
			}
			return String.Join(",", items);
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
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion
	}
}
