/*
 * Shows the system operations of one page code, passed as sPageCode in the query string, as a
 * paged grid of checkboxes inside RightManage's frame. Checkbox states are read from and written
 * back to Session["sOperateList"], the "0,id,id" list RightManage builds for the selected role.
 * The checkboxes and select-all are enabled only while Session["RightStatus"] is set. Changes here
 * edit only that session string, which RightManage's Save then persists.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Microsoft.Web.UI.WebControls;
using CALDETEC.DataAccess;
using CALDETEC.Common.Data;

namespace CALDETEC.Web.SystemAdministrate
{
	/// <summary>
	/// RightModify 的摘要说明。
	/// </summary>
	public class RightModify : PageBase
	{
		protected System.Web.UI.WebControls.DataGrid dgdSystemOperate;
		protected System.Web.UI.WebControls.CheckBox chkSelectAll;
		protected System.Web.UI.WebControls.TextBox txtsPageCode;

		#region Web Form Designer generated code
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			base.OnInit(e);

			CALDETEC_PageInit(this);
		}

		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
			this.dgdSystemOperate.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgdSystemOperate_PageIndexChanged);
			this.chkSelectAll.CheckedChanged += new System.EventHandler(this.chkSelectAll_CheckedChanged);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if(!IsPostBack)
			{
				// Without a page code there are no operations to show, so the grid and select-all
				// are hidden; a given code is kept in txtsPageCode for later postbacks.
				if(Request.Params["sPageCode"] != null)
					txtsPageCode.Text = Request.Params["sPageCode"].ToString();
				else
				{
					dgdSystemOperate.Visible = false;
					chkSelectAll.Visible = false;
				}
				PageRefresh();
			}
		}

		private void PageRefresh()
		{
			if(Session["RightStatus"] == null)
				chkSelectAll.Enabled = false;
			SystemOperateBind();
		}

		private void SystemOperateBind()
		{
			string sPageCode = txtsPageCode.Text;
			SystemOperateDB SystemOperateDB = new SystemOperateDB();
			// Single quotes are doubled so the page code stays one quoted literal in the filter.
			SystemOperateDetail[] SystemOperateDetails = SystemOperateDB.GetSystemOperateInfo("*" , "sOperatePageCode", "='"+sPageCode.ToString().Replace("'", "''")+"'");
			DataTable dtb = CALDETEC.Common.ArraryToDataTable.rConvertArraryToDataTable(SystemOperateDetails , typeof(SystemOperateDetail));
			dgdSystemOperate.DataSource = dtb;
			int nTotalCount = dtb.Rows.Count;
			int nPageCount;
			int nPageSize = dgdSystemOperate.PageSize;
			// Ceiling division: 23 rows at 10 per page gives 3 pages, and an index of 3 or more,
			// or below 0, is reset to 0 before binding.
			if (nTotalCount%nPageSize == 0)
				nPageCount = nTotalCount/nPageSize;
			else
				nPageCount = nTotalCount/nPageSize +1;
			if (nPageCount <= dgdSystemOperate.CurrentPageIndex || dgdSystemOperate.CurrentPageIndex < 0)
				dgdSystemOperate.CurrentPageIndex = 0;
			dgdSystemOperate.DataBind();

			if ((dgdSystemOperate.SelectedIndex == -1 ) || (dgdSystemOperate.SelectedIndex >=dgdSystemOperate.Items.Count) )
				dgdSystemOperate.SelectedIndex = -1;
			for(int nCurr = 0; nCurr < dgdSystemOperate.Items.Count; nCurr++)
			{
				if(Session["sOperateList"] != null)
				{
					// Appending "," lets ",id," match the last id too: for "0,5,9" the search for
					// 9 looks for ",9," in "0,5,9,". Cell 0 holds the id and cell 1 the chkSelect
					// box.
					string ScreenList = Session["sOperateList"].ToString()+",";
					if (ScreenList.IndexOf(","+dgdSystemOperate.Items[nCurr].Cells[0].Text+",") == -1 )
						((CheckBox)dgdSystemOperate.Items[nCurr].Cells[1].FindControl("chkSelect")).Checked = false;
					else
						((CheckBox)dgdSystemOperate.Items[nCurr].Cells[1].FindControl("chkSelect")).Checked = true;
				}
				// With no session list the boxes keep their bound state; in every case they are
				// editable only in modify mode.
				if(Session["RightStatus"] == null)
					((CheckBox)dgdSystemOperate.Items[nCurr].Cells[1].FindControl("chkSelect")).Enabled = false;
				else
					((CheckBox)dgdSystemOperate.Items[nCurr].Cells[1].FindControl("chkSelect")).Enabled = true;
			}
		}
		
		protected void chk_CheckedChanged(object sender, System.EventArgs e)
		{
			CheckBox chkSelect = (CheckBox)sender;
			// The checkbox sits in a table cell inside the grid row, so two Parent steps reach the
			// DataGridItem.
			DataGridItem drow = (DataGridItem) chkSelect.Parent.Parent; 
			string nSystemOperateID = int.Parse(dgdSystemOperate.Items[drow.ItemIndex].Cells[0].Text).ToString();
		
			if (((CheckBox)sender).Checked == true)
				Session["sOperateList"] = Session["sOperateList"] + "," + nSystemOperateID ;
			else
			{
				// Removes one id: "0,5,9" becomes "0,5,9,", replacing ",5," with "," gives "0,9,",
				// and dropping the trailing comma gives "0,9".
				string ScreenList = Session["sOperateList"].ToString()+",";
				ScreenList = ScreenList.Replace(","+nSystemOperateID+",",",");
				ScreenList= ScreenList.Substring(0 , ScreenList.Length - 1);
				Session["sOperateList"] = ScreenList;
			}
		}

		private void dgdSystemOperate_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			dgdSystemOperate.CurrentPageIndex=e.NewPageIndex;
			SystemOperateBind();
		}

		/// <summary>
		/// Adds or removes every operation of this page code in the session list, skipping ids
		/// already present or absent, then rebinds so the boxes reflect the list.
		/// </summary>
		private void chkSelectAll_CheckedChanged(object sender, System.EventArgs e)
		{
			string sPageCode = txtsPageCode.Text;
			SystemOperateDB SystemOperateDB = new SystemOperateDB();
			SystemOperateDetail[] SystemOperateDetails = SystemOperateDB.GetSystemOperateInfo("*" , "sOperatePageCode", "='"+sPageCode.ToString().Replace("'", "''")+"'");

			string ScreenList = "";
			if(chkSelectAll.Checked == true)
			{
				for(int i = 0 ; i < SystemOperateDetails.Length ; i ++)
				{
					if(Session["sOperateList"] != null)
						ScreenList = Session["sOperateList"].ToString()+",";
					else
						ScreenList = "0,";
					if (ScreenList.IndexOf(","+SystemOperateDetails[i].nSystemOperateID.ToString()+",") == -1 )
						Session["sOperateList"] = Session["sOperateList"] + "," + SystemOperateDetails[i].nSystemOperateID.ToString() ;
				}
			}
			else
			{
				for(int i = 0 ; i < SystemOperateDetails.Length ; i++ )
				{
					if(Session["sOperateList"] != null)
						ScreenList = Session["sOperateList"].ToString()+",";
					else
						ScreenList = "0,";
					if (ScreenList.IndexOf(","+SystemOperateDetails[i].nSystemOperateID.ToString()+",") != -1 )
						Session["sOperateList"] = ScreenList.Replace(","+SystemOperateDetails[i].nSystemOperateID.ToString()+",",",");
				}
			}
			SystemOperateBind();
		}
	}
}
