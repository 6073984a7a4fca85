/*
 * Edits reminder settings for one operation: it loads the stored day count and reminder type, then
 * fills two list boxes with the roles or users already assigned and those still free. When
 * ddlTaskType's value is "1", the operation comes from the selected row of dgdSaleProcess;
 * otherwise a fixed id is used and the marketing panel is shown. Hidden text boxes txtnCompanyID,
 * txtnProjectID and txtSystemOperateID carry the current company and operation across postbacks
 * and feed every lookup. The move buttons only shift items between the lists; ibtSave joins
 * listNew's values into a comma list, stores it through TaskAwokeMng and reloads.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using CALDETEC.Common;
using CALDETEC.Common.Data;
using CALDETEC.BusinessRules;
using CALDETEC.DataAccess;

namespace SaleWeb.MyHomePage
{
	/// <summary>
	/// AwokeSetting 的摘要说明。
	/// </summary>
	public class AwokeSetting : CALDETEC.Web.PageBase
	{
		protected System.Web.UI.WebControls.DropDownList ddlTaskType;
		protected System.Web.UI.WebControls.ListBox listNew;
		protected System.Web.UI.WebControls.ImageButton ibtClear;
		protected System.Web.UI.WebControls.ImageButton ibtDelete;
		protected System.Web.UI.WebControls.ImageButton ibtInsert;
		protected System.Web.UI.WebControls.ListBox listInhere;
		protected System.Web.UI.WebControls.Label lblNew;
		protected System.Web.UI.WebControls.Label lblInhere;

		protected System.Web.UI.WebControls.DropDownList ddlType;
		protected System.Web.UI.WebControls.ImageButton ibtSave;
		protected System.Web.UI.WebControls.TextBox txtSystemOperateID;
		protected System.Web.UI.WebControls.TextBox txtnCompanyID;
		protected System.Web.UI.WebControls.TextBox txtnProjectID;
		protected System.Web.UI.WebControls.ImageButton ibtCancel;
		protected System.Web.UI.WebControls.TextBox txtDays;
		protected System.Web.UI.WebControls.Label lblName;
		protected System.Web.UI.WebControls.DataGrid dgdSaleProcess;
		protected System.Web.UI.WebControls.TextBox txtMarketingActive;
		protected System.Web.UI.WebControls.Panel pnlMarketing;
		protected System.Web.UI.HtmlControls.HtmlTable tableAwoke;
		protected System.Web.UI.WebControls.Panel pnlSales;

		#region 页面初始化
		private void Page_Load(object sender, System.EventArgs e)
		{
			// The first request builds the whole page; a postback only refreshes the company id
			// from session, and the list contents come back from view state.
			if(!IsPostBack)
				vInitPage();		
			else
				txtnCompanyID.Text=Session["nCompanyID"].ToString();
		}
		#endregion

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
		///		设计器支持所需的方法 - 不要使用代码编辑器修改
		///		此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
			this.ddlTaskType.SelectedIndexChanged += new System.EventHandler(this.ddlTaskType_SelectedIndexChanged);
			this.dgdSaleProcess.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgdSaleProcess_PageIndexChanged);
			this.dgdSaleProcess.SelectedIndexChanged += new System.EventHandler(this.dgdSaleProcess_SelectedIndexChanged);
			this.txtMarketingActive.TextChanged += new System.EventHandler(this.txtDays_TextChanged);
			this.ddlType.SelectedIndexChanged += new System.EventHandler(this.ddlType_SelectedIndexChanged);
			this.txtDays.TextChanged += new System.EventHandler(this.txtDays_TextChanged);
			this.ibtInsert.Click += new System.Web.UI.ImageClickEventHandler(this.ibtInsert_Click);
			this.ibtDelete.Click += new System.Web.UI.ImageClickEventHandler(this.ibtDelete_Click);
			this.ibtClear.Click += new System.Web.UI.ImageClickEventHandler(this.ibtClear_Click);
			this.ibtSave.Click += new System.Web.UI.ImageClickEventHandler(this.ibtSave_Click);
			this.ibtCancel.Click += new System.Web.UI.ImageClickEventHandler(this.ibtCancel_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		#region 初始化页面
		/// <summary>
		/// 初始化页面
		/// </summary>
		private void vInitPage()
		{
			// The query-string company id is used only when it equals the session company; for
			// example nCompanyID=5 with session 7 leaves txtnCompanyID at "7".
			if(Request.Params["nCompanyID"]!=null && Request.Params["nCompanyID"].Trim()!="" && Request.Params["nCompanyID"].Trim()==Session["nCompanyID"].ToString())
				txtnCompanyID.Text=Request.Params["nCompanyID"].ToString();
			else if (Session["nCompanyID"]!=null)
				txtnCompanyID.Text =Session["nCompanyID"].ToString();

			// The project id prefers the request value over session without any such match check.
			if(Request.Params["nProjectID"]!=null && Request.Params["nProjectID"].Trim()!="")
				txtnProjectID.Text=Request.Params["nProjectID"].ToString();
			else if(Session["nProjectID"]!=null)
				txtnProjectID.Text=Session["nProjectID"].ToString();

			// The task-type handler is called directly with null arguments, so the first load runs
			// the same binding as a user changing the task type.
			ddlTaskType_SelectedIndexChanged(null,null);
		}
        #endregion
		#region 绑定DataGrid
		/// <summary>
		/// 绑定销售流程管理
		/// </summary>
		private void vBinddgdSaleProcess()
		{
			DataTable dt=new DataTable ();
			TaskAwokeDB db=new TaskAwokeDB ();
			dt=db.dtGetSaleProcessToSystemOperate();

			dgdSaleProcess.DataSource=dt;
			dgdSaleProcess.DataBind();

			int mls_dg_num=dt.Rows.Count;
			int mls_temp; 
			// Page count is the row count divided by page size, rounded up: 23 rows at size 10
			// gives 23%10=3, so 2+1=3 pages, and a current index of 3 or more resets to 0.
			int mls_page_size=dgdSaleProcess.PageSize;   
			if (mls_dg_num%mls_page_size==0)
				mls_temp=mls_dg_num/mls_page_size; 
			else
				mls_temp=mls_dg_num/mls_page_size+1; 
			if (mls_temp <= dgdSaleProcess.CurrentPageIndex || dgdSaleProcess.CurrentPageIndex < 0)
				dgdSaleProcess.CurrentPageIndex=0; 
			// A SelectedIndex of -1, or one not below the total row count, becomes 0.
			if (dgdSaleProcess.SelectedIndex == -1 || dgdSaleProcess.SelectedIndex >= mls_dg_num)
				dgdSaleProcess.SelectedIndex=0;  

			// The first cell of the selected row becomes the operation id used by every later
			// lookup; with no rows the text box keeps its earlier value.
			if(dgdSaleProcess.Items.Count>0)
				txtSystemOperateID.Text=dgdSaleProcess.SelectedItem.Cells[0].Text ;
		}
		#endregion
		#region 获取某条销售流程的唤醒设置

		private void vSaleProcessDetail(string sSystemOperateID)
		{
			int iSystemOperateID=0;
			// Text that does not parse leaves the id at 0, which skips the detail block below, but
			// the list boxes are still rebound for the current ddlType value.
			try
			{
				iSystemOperateID=int.Parse(sSystemOperateID);
			}
			catch
			{}
			if(iSystemOperateID>0)
			{
				lblName.Text=dgdSaleProcess.SelectedItem.Cells[1].Text ;
				TaskAwokeDB db=new TaskAwokeDB();
				// The stored setting is found by the fixed first argument "1", the operation id
				// and the company id normalised by sIntText.
				TaskAwokeDetail model=db.GetTaskAwokeToSystemInfo("1",iSystemOperateID.ToString(),sIntText(txtnCompanyID.Text));
				if(model!=null)
				{
					txtDays.Text=model.nAwoketime.ToString();
					
					vddlSelected(ddlType,model.nAwokeType.ToString());
				}
				else
				{
					// With no stored setting, the days box is cleared and the first reminder type
					// is selected.
					txtDays.Text="";
					ddlType.SelectedIndex=0;
				}
			}
			vListboxBind(ddlType.SelectedItem.Value);
		}
		#endregion

		#region 绑定Listbox
		/// <summary>
		/// Type "1" lists roles from run-time parameters named SystemRole, and type "2" lists the
		/// users of the current company; any other value empties both lists. In both filled cases
		/// listNew receives rows whose id is in the saved comma list and listInhere receives the
		/// rest.
		/// </summary>
		private void vListboxBind(string sType)
		{
			if(sType=="1")            
			{
				RunTimeParameterDB db=new RunTimeParameterDB();
				RunTimeParameterDetail[] model=db.GetRunTimeParameterInfo("*","sParameterName","='SystemRole'");
				DataTable dtUser=ArraryToDataTable.rConvertArraryToDataTable(model,typeof(RunTimeParameterDetail));

				TaskAwokeDB dbTask=new TaskAwokeDB();
				TaskAwokeDetail modelTask=dbTask.GetTaskAwokeToAwokeTypeInfo("1",sIntText(txtnCompanyID.Text),"1",sIntText(txtSystemOperateID.Text));
				if(modelTask!=null)
				{
					DataTable dt=new DataTable ();
					// dtTableChange copies the matching rows for listNew, and dtTableChange2 then
					// deletes those rows from dtUser, so an id never appears in both lists.
					dt=dtTableChange(dtUser,modelTask.sRoleIDOrUserID,"nID");
				
					listNew.DataTextField="sParameterCaption";
					listNew.DataValueField="nID";
					listNew.DataSource=dt;
					listNew.DataBind();

					dtUser=dtTableChange2(dtUser,modelTask.sRoleIDOrUserID,"nID");
				}
				else
				{
					// Without a saved record an empty table with the same column names is bound,
					// so listNew's text and value fields still resolve.
					DataTable dt=new DataTable ();
					dt.Columns.Add(new DataColumn ("nID",typeof(string)));
					dt.Columns.Add(new DataColumn ("sParameterCaption",typeof(string)));
				
					listNew.DataTextField="sParameterCaption";
					listNew.DataValueField="nID";
					listNew.DataSource=dt;
					listNew.DataBind();
				}
				
				listInhere.DataTextField="sParameterCaption";
				listInhere.DataValueField="nID";
				listInhere.DataSource=dtUser;
				listInhere.DataBind();
			}
			else if(sType=="2")            
			{
				int nCompanyID=0;
				// A company id that fails to parse becomes 0, giving the filter "=0".
				int.TryParse(txtnCompanyID.Text,out nCompanyID);
				string[]sField ={"nUserID","sName"};
				string[]sSearchField ={"nCompanyID"};
				string[]sFieldValue ={"="+nCompanyID.ToString()};

				UsersDB db=new UsersDB();
				UsersDetail[]model=db.GetUsersInfo(sField,sSearchField,sFieldValue);
				DataTable dtUser=ArraryToDataTable.rConvertArraryToDataTable(model,typeof(UsersDetail));


				TaskAwokeDB dbTask=new TaskAwokeDB();
				TaskAwokeDetail modelTask=dbTask.GetTaskAwokeToAwokeTypeInfo("1",sIntText(txtnCompanyID.Text),"2",sIntText(txtSystemOperateID.Text));
				if(modelTask!=null)
				{
					DataTable dt=new DataTable ();
					dt=dtTableChange(dtUser,modelTask.sRoleIDOrUserID,"nUserID");
				
					listNew.DataTextField="sName";
					listNew.DataValueField="nUserID";
					listNew.DataSource=dt;
					listNew.DataBind();

					dtUser=dtTableChange2(dtUser,modelTask.sRoleIDOrUserID,"nUserID");
				}
				else
				{
					DataTable dt=new DataTable ();
					dt.Columns.Add(new DataColumn ("nUserID",typeof(string)));
					dt.Columns.Add(new DataColumn ("sName",typeof(string)));
				
					listNew.DataTextField="sName";
					listNew.DataValueField="nUserID";
					listNew.DataSource=dt;
					listNew.DataBind();
				}
				
				listInhere.DataTextField="sName";
				listInhere.DataValueField="nUserID";
				listInhere.DataSource=dtUser;
				listInhere.DataBind();
			}
			else
			{
				DataTable dt=new DataTable ();
				listInhere.DataSource=dt;
				listInhere.DataBind();
				listNew.DataSource=dt;
				listNew.DataBind();
			}
		}
		#endregion

		#region ddlTaskType_SelectedIndexChanged
		private void ddlTaskType_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// The grid is bound before the detail load because binding writes txtSystemOperateID,
			// which vSaleProcessDetail then reads.
			if(ddlTaskType.SelectedItem.Value=="1")
			{
				dgdSaleProcess.Visible=true;
				pnlMarketing.Visible=false;
				tableAwoke.Visible=true;

				vBinddgdSaleProcess();
				vSaleProcessDetail(txtSystemOperateID.Text);
			}
			else
			{
				dgdSaleProcess.Visible=false;
				pnlMarketing.Visible=true;
				tableAwoke.Visible=false;
				vMarketingActive();
			}
		}
        #endregion

		#region ibtInsert_Click
		private void ibtInsert_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Removing the item at i shifts the next one into index i, so i is stepped back to
			// check that slot again; the save and cancel buttons appear only when an item actually
			// moves.
			for(int i=0;i<listInhere.Items.Count;i++)
			{
				if(listInhere.Items[i].Selected)
				{
					ibtCancel.Visible=true;
					ibtSave.Visible=true;
					listNew.Items.Add(listInhere.Items[i]);
					listInhere.Items.Remove(listInhere.Items[i]);
					i=i-1;
				}
			}
			listNew.ClearSelection();		
		}
        #endregion
		#region  ibtDelete_Click
		private void ibtDelete_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			for(int i=0;i<listNew.Items.Count;i++)
			{
				if(listNew.Items[i].Selected)
				{
					ibtCancel.Visible=true;
					ibtSave.Visible=true;
					listInhere.Items.Add(listNew.Items[i]);
					listNew.Items.Remove(listNew.Items[i]);
					i=i-1;
				}
			}
			listInhere.ClearSelection();			
		}
        #endregion
		#region ibtClear_Click
		private void ibtClear_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
            // The loop has no increment because each pass removes index 0 and the rest shift down;
            // it ends once listNew is empty.
            for (int i = 0; i < listNew.Items.Count; )
			{
				ibtCancel.Visible=true;
				ibtSave.Visible=true;
				listInhere.Items.Add(listNew.Items[i]);
				listNew.Items.Remove(listNew.Items[i]);
			}
		}
        #endregion
		#region ibtSave_Click
		private void ibtSave_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			ibtCancel.Visible=false;
			ibtSave.Visible=false;


			string sRetTime="";
			// Values are joined with commas in list order, so items 3, 8 and 12 give "3,8,12", and
			// an empty listNew gives "".
			for(int i=0;i<listNew.Items.Count;i++)
			{
				if(sRetTime =="")
				{
					sRetTime+=listNew.Items[i].Value.ToString();
				}
				else
				{
					sRetTime=sRetTime+","+listNew.Items[i].Value.ToString();
				}
			}	
			TaskAwokeDetail detail=new TaskAwokeDetail ();
			// The day count comes from txtDays or txtMarketingActive by task type; text that is
			// not an integer is saved as 1.
			string sDays=ddlTaskType.SelectedItem.Value=="1" ? txtDays.Text : txtMarketingActive.Text;
			if((new CALDETEC.Web.Toolkit.CheckData ()).IfStrToInt(sDays))
				detail.nAwoketime=int.Parse(sDays);
			else
				detail.nAwoketime=1;
			// int.Parse throws on these text boxes if they hold non-numeric text.
			detail.nAwokeType=int.Parse(ddlType.SelectedItem.Value);
			detail.nProjectIDCompanyID=int.Parse(txtnCompanyID.Text);
			detail.nSystemOperateID=int.Parse(txtSystemOperateID.Text);
			detail.nTypeID=1;
			detail.sRoleIDOrUserID=sRetTime;
			detail.nTaskType=int.Parse(ddlTaskType.SelectedItem.Value);

			CALDETEC.Common.Data.OperatorDetail operatorDetail =new CALDETEC.Common.Data.OperatorDetail();
			operatorDetail.nCompanyID=int.Parse(txtnCompanyID.Text);
			operatorDetail.nModuleID=nGetModuleID();
			operatorDetail.nRoleID=nGetRoleID();
			operatorDetail.sUserName=sGetUserName();

            // A negative result from nTaskAwokeSave shows a script alert; in either case the
            // setting is then reloaded from the store.
            if (new TaskAwokeMng().nTaskAwokeSave(detail, operatorDetail) < 0)
            {
                Response.Write("<script language=javascript>alert('保存操作失败，请重新设置');</script>");
            }
			if(ddlTaskType.SelectedItem.Value=="1")
				vSaleProcessDetail(txtSystemOperateID.Text);
			else
				vMarketingActive();
		}
		#endregion
		#region dgdSaleProcess_SelectedIndexChanged
		private void dgdSaleProcess_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			txtSystemOperateID.Text=dgdSaleProcess.SelectedItem.Cells[0].Text;
			vSaleProcessDetail(txtSystemOperateID.Text);
		}
		#endregion

		#region dgdSaleProcess_PageIndexChanged
		private void dgdSaleProcess_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// Changing page selects the first row of the new page, rebinds, and loads that row's
			// setting.
			dgdSaleProcess.CurrentPageIndex = e.NewPageIndex;	
			dgdSaleProcess.SelectedIndex=0;
			vBinddgdSaleProcess();
			txtSystemOperateID.Text=dgdSaleProcess.SelectedItem.Cells[0].Text;
			vSaleProcessDetail(txtSystemOperateID.Text);
		}
		#endregion

		#region 公共方法

		#region sIntText
		/// <summary>
		/// Returns "0" for null, empty or non-integer text, e.g. "12a" gives "0", so lookups always
		/// get a number.
		/// </summary>
		private string sIntText(string sValue)
		{
			int nValue=0;
			int.TryParse(sValue,out nValue);
			return nValue.ToString();
		}
		#endregion

		#region vddlSelected
		/// <summary>
		/// The selection is cleared before marking the match so only one item ends up selected;
		/// with no match the current selection stays.
		/// </summary>
		private void vddlSelected(DropDownList ddl,string sValue)
		{
			for(int i=0;i<ddl.Items.Count;i++)
			{
				if (ddl.Items[i].Value==sValue)
				{
					ddl.SelectedIndex=-1;
					ddl.Items[i].Selected =  true;
				}
			}
		}
		#endregion

		#region ddlType_SelectedIndexChanged
		private void ddlType_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Changing the reminder type rebinds both lists at once, and the save and cancel
			// buttons appear because the shown lists no longer match the stored setting.
			ibtCancel.Visible=true;
			ibtSave.Visible=true;
			vListboxBind(ddlType.SelectedItem.Value);

		}
		#endregion
		#region dtTableChange
		/// <summary>
		/// Every column is copied as a string, and each row is added once per matching token in row
		/// order; with ids 1,2,3 and "3,1", rows 1 then 3 come back, and a repeated token
		/// duplicates its row.
		/// </summary>
		private DataTable dtTableChange(DataTable table,string sCharArray,string sColumnName)
		{
			string[]sRetTime=sCharArray.Split(',');
			DataTable tableRet =new DataTable ();
			for(int i=0;i<table.Columns.Count;i++)
			{
				tableRet.Columns.Add(new DataColumn (table.Columns[i].ColumnName,typeof(string)));
			}

			for(int i=0;i<table.Rows.Count;i++)
			{
				for(int j=0;j<sRetTime.Length;j++)
				{
					if(table.Rows[i][sColumnName].ToString() == sRetTime[j])
					{
						DataRow dr=tableRet.NewRow();
						for(int k=0;k<tableRet.Columns.Count;k++)
						{
							dr[tableRet.Columns[k].ColumnName]=table.Rows[i][tableRet.Columns[k].ColumnName].ToString();
						}
						tableRet.Rows.Add(dr);
					}
				}
			}
			return tableRet;
		}
		#endregion

		#region dtTableChange2
		/// <summary>
		/// Rows are marked Deleted rather than removed, and the RowState check skips rows already
		/// marked, since reading a deleted row's value throws; binding through the default view
		/// leaves the deleted rows out.
		/// </summary>
		private DataTable dtTableChange2(DataTable table,string sCharArray,string sColumnName)
		{
			string[]sRetTime=sCharArray.Split(',');
			for(int i=0;i<sRetTime.Length;i++)
			{
				for(int j=table.Rows.Count-1;j>=0;j--)
				{
					if(table.Rows[j].RowState!=DataRowState.Deleted && table.Rows[j][sColumnName].ToString() == sRetTime[i])
						table.Rows[j].Delete();
				}
			}
			return table;
		}
		#endregion

		#endregion

		#region ibtCancel_Click
		/// <summary>
		/// Cancel drops unsaved moves by reloading the stored setting for the current task type.
		/// </summary>
		private void ibtCancel_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			ibtCancel.Visible=false;
			ibtSave.Visible=false;
			if(ddlTaskType.SelectedItem.Value=="1")
				vSaleProcessDetail(txtSystemOperateID.Text);
			else
				vMarketingActive();
		}
		#endregion

		#region vMarketingActive
		private void vMarketingActive()
		{
			// A fixed operation id replaces the grid selection here, so saving in this mode writes
			// under that id.
			txtSystemOperateID.Text="2714";
			TaskAwokeDB db=new TaskAwokeDB();
			TaskAwokeDetail model=db.GetTaskAwokeToSystemInfo("1",sIntText(txtSystemOperateID.Text),sIntText(txtnCompanyID.Text));
			if(model!=null)
			{
				txtMarketingActive.Text=model.nAwoketime.ToString();
					
				vddlSelected(ddlType,model.nAwokeType.ToString());
			}
			else
			{
				txtMarketingActive.Text="";
				ddlType.SelectedIndex=0;
			}
			vListboxBind(ddlType.SelectedItem.Value);
		}
		#endregion

		#region txtDays_TextChanged
		/// <summary>
		/// Shared by txtDays and txtMarketingActive; any text change shows the save and cancel
		/// buttons.
		/// </summary>
		private void txtDays_TextChanged(object sender, System.EventArgs e)
		{
			ibtCancel.Visible=true;
			ibtSave.Visible=true;
		}

		#endregion
	}
}
