/*
 * Code-behind for a page that maintains rows of the zs_ss_xxfsbzk table, filtered by the year from
 * SearchNd1 and by the two drop-down lists. On first load it fills the lists, reads the two score
 * settings into text boxes and binds the grid. Every grid command writes through Comm and then
 * calls BindData again, so the grid always shows the table as it is after the write. The grid page
 * index is kept in Session, and the score text boxes are shown only for one exam-mode value.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls; 
using System.Web.UI.HtmlControls;
using Microsoft.Web.UI.WebControls;
using Admissions5.Component;
using Admissions5.SystemFramework;
using System.Data.SqlClient;
using System.Data.OleDb;


namespace Web.Retest
{
	public class RetestStandardPage : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected System.Web.UI.HtmlControls.HtmlInputImage Image3;
		protected System.Web.UI.WebControls.LinkButton cmdRefresh;
		protected System.Web.UI.HtmlControls.HtmlInputImage Image2;
		protected System.Web.UI.WebControls.TextBox SupplementTotalTextBox;
		protected System.Web.UI.WebControls.TextBox SupplementRatioTextBox;
		protected System.Web.UI.WebControls.TextBox InterviewTotalTextBox;
		protected System.Web.UI.WebControls.TextBox InterviewRatioTextBox;
		protected System.Web.UI.WebControls.TextBox GrandScoreTextBox;
		protected System.Web.UI.WebControls.TextBox AvailableTotalTextBox;
		protected System.Web.UI.WebControls.TextBox AvailableRatioTextBox;
		protected System.Web.UI.WebControls.TextBox AvailableScoreTextBox;
		protected System.Web.UI.WebControls.TextBox AvailableCoefTextBox;
		protected System.Web.UI.WebControls.TextBox AdmitRatioTextBox;
		protected System.Web.UI.WebControls.TextBox WrittenTotalTextBox;
		protected System.Web.UI.WebControls.TextBox AdmitCoefTextBox;
		protected System.Web.UI.WebControls.TextBox RemarkTextBox;
		protected System.Web.UI.WebControls.Button btnGx;
		protected System.Web.UI.WebControls.TextBox AdmitTotalTextBox;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.DropDownList LineCategoryList;
		protected System.Web.UI.WebControls.DropDownList ExamModeList;
		protected System.Web.UI.WebControls.TextBox TextBox1;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator2;
		protected System.Web.UI.WebControls.ImageButton btnSave;
		protected System.Web.UI.HtmlControls.HtmlInputImage Image4;
		protected System.Web.UI.WebControls.Label DeductUnitLabel;
		protected System.Web.UI.WebControls.TextBox DeductScoreTextBox;
		protected System.Web.UI.WebControls.Label DeductLabel;
		protected System.Web.UI.WebControls.Label TotalScoreLabel;
		protected System.Web.UI.WebControls.TextBox TotalScoreTextBox;
		protected System.Web.UI.WebControls.Label EnableLabel;
		protected System.Web.UI.WebControls.CheckBox chksel;
		protected System.Web.UI.WebControls.Button Button1;
		/// <summary>
		/// Its NdValue is the year that becomes the nd filter in every query and write on this
		/// page.
		/// </summary>
		protected WebControl.SearchNd SearchNd1;
	
		private void Page_Load(object sender, System.EventArgs e)
		{
			// BindDrop must run before BindText and BindData, because both read the year control
			// and the list selections that it sets up.
			if (!Page.IsPostBack) 
			{
				this.BindDrop();
				this.BindText();
				this.BindData();
			}
		}
		 
		private void BindDrop()
		{
			this.SearchNd1.BindDrop(true);
			
			// Only the rows whose hxlbdm is '01' or '99' are offered, and the hxlbdm value is what
			// every later query uses as hxlb.
			LineCategoryList.DataSource = new Comm().GetList("select * from dm_hxlb where hxlbdm in('01','99')").Tables[0].DefaultView;
			LineCategoryList.DataTextField = "hxmc";
			LineCategoryList.DataValueField = "hxlbdm";
			LineCategoryList.DataBind();
			ExamModeList.DataSource = new Comm().GetList("select * from dm_ksfs").Tables[0].DefaultView;
			ExamModeList.DataTextField = "ksfs";
			ExamModeList.DataValueField = "ksfsm";
			ExamModeList.DataBind();

		}
		
		/// <summary>
		/// Rebinds the grid from the current year and list selections and restores the page index
		/// saved in Session, so paging is kept across postbacks.
		/// </summary>
		private void BindData()
		{
			string SQLStr = "";
			SQLStr = "select zydm,zyms,zzcj,wgycj,ywk1cj,ywk2cj,";
			SQLStr += "zf from zs_ss_xxfsbzk where nd='" + EscapeSql(SearchNd1.NdValue) + "'";
			SQLStr += " and hxlb='" + EscapeSql(LineCategoryList.SelectedValue) + "'";
			SQLStr += " and ksfsm='" + EscapeSql(ExamModeList.SelectedValue) + "'";
			if(SearchNd1.NdValue!="") SQLStr += " and nd='" + EscapeSql(SearchNd1.NdValue) + "'";

			DataView dv=new Comm().GetList(SQLStr).Tables[0].DefaultView;
			// A missing Session value falls back to "0", which shows the first page.
			dgData.CurrentPageIndex = int.Parse(Tools.IsNull(Session["Xxfsbzwh_sspage"],"0").ToString());
			dgData.DataSource=dv;
			try
			{
				dgData.DataBind();
			}
			catch
			{
				dgData.CurrentPageIndex = dgData.PageCount-1;
				dgData.DataBind();
			}
			// Runs on every bind, so the score controls match the exam mode after any grid action.
			VisibleText();
		}

		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			// Header, footer and pager items have an ItemIndex of -1, so only data rows get the
			// hover colours.
			if(e.Item.ItemIndex >= 0)
			{
				e.Item.Attributes.Add("onMouseOver", "javascript:this.bgColor='#C6D7E7';");
				e.Item.Attributes.Add("onMouseOut", "javascript:this.bgColor='#ffffff';");
			}
			LinkButton btnDelete = (LinkButton)e.Item.FindControl("LinkButton1");
			if(btnDelete != null) 
			{
				// When the browser confirm returns false, the delete postback is cancelled and
				// dgData_DeleteCommand never runs.
				btnDelete.Attributes.Add("onclick", "return confirm('确定要删除该记录吗?')");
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
			this.LineCategoryList.SelectedIndexChanged += new System.EventHandler(this.drphxlb_SelectedIndexChanged);
			this.ExamModeList.SelectedIndexChanged += new System.EventHandler(this.drpksfs_SelectedIndexChanged);
			this.chksel.CheckedChanged += new System.EventHandler(this.chksel_CheckedChanged);
			this.Button1.Click += new System.EventHandler(this.Button1_Click);
			this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
			this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
			this.dgData.CancelCommand += new DataGridCommandEventHandler(this.dgData_CancelCommand);
			this.dgData.EditCommand += new DataGridCommandEventHandler(this.dgData_EditCommand);
			this.dgData.UpdateCommand += new DataGridCommandEventHandler(this.dgData_UpdateCommand);
			this.dgData.DeleteCommand += new DataGridCommandEventHandler(this.dgData_DeleteCommand);
			this.Image3.ServerClick += new System.Web.UI.ImageClickEventHandler(this.Image3_ServerClick);
			this.Image4.ServerClick += new System.Web.UI.ImageClickEventHandler(this.Image4_ServerClick);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		/// <summary>
		/// Doubles each single quote so that the value stays inside the quoted SQL literals it is
		/// placed in. Null is returned as it is.
		/// </summary>
		private static string EscapeSql(string value)
		{
			return value == null ? value : value.Replace("'", "''");
		}

		private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// The index is saved before rebinding because BindData reads it back from Session and
			// never from the event.
			Session["Xxfsbzwh_sspage"] = e.NewPageIndex;
			BindData();
		}
			
		private void drpzy_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			BindData();
		}

		/// <summary>
		/// Serves two cases. If a row is in edit mode, it updates that row from the edit-template
		/// boxes whose IDs end in "1". If no row is in edit mode, it inserts a new row from the
		/// boxes without the suffix.
		/// </summary>
		private void dgData_UpdateCommand(object source, DataGridCommandEventArgs e)
		{
			TextBox txtzydm; 
			TextBox txtzyms; 
			TextBox txtzzcj; 
			TextBox txtwgycj; 
			TextBox txtywk1cj; 
			TextBox txtywk2cj; 
			TextBox txtzf;

			if(dgData.EditItemIndex >= 0)
			{
				// An item that is not the row being edited ends the handler without writing
				// anything.
				if (e.Item.ItemIndex >= 0 && e.Item.ItemIndex < dgData.Items.Count) 
				{
					txtzydm =(TextBox)e.Item.FindControl("txtzydm1"); 
					txtzyms =(TextBox)e.Item.FindControl("txtzyms1"); 
					txtzzcj =(TextBox)e.Item.FindControl("txtzzcj1"); 
					txtwgycj =(TextBox)e.Item.FindControl("txtwgycj1"); 
					txtywk1cj =(TextBox)e.Item.FindControl("txtywk1cj1"); 
					txtywk2cj =(TextBox)e.Item.FindControl("txtywk2cj1"); 
					txtzf =(TextBox)e.Item.FindControl("txtzf1");
				} 
				else 
				{ 
					return; 
				}
			}
			else
			{
				txtzydm =(TextBox)e.Item.FindControl("txtzydm"); 
				txtzyms =(TextBox)e.Item.FindControl("txtzyms"); 
				txtzzcj =(TextBox)e.Item.FindControl("txtzzcj"); 
				txtwgycj =(TextBox)e.Item.FindControl("txtwgycj"); 
				txtywk1cj =(TextBox)e.Item.FindControl("txtywk1cj"); 
				txtywk2cj =(TextBox)e.Item.FindControl("txtywk2cj"); 
				txtzf =(TextBox)e.Item.FindControl("txtzf");
			}

			try
			{
				string SQLStr="";
				// The update matches the row on year, hxlb, zydm and ksfsm, so the zydm typed in
				// the box picks the row to change.
				if(dgData.EditItemIndex >= 0)
				{
					SQLStr = "update zs_ss_xxfsbzk set zyms='"+EscapeSql(txtzyms.Text)+"',zzcj='"+EscapeSql(txtzzcj.Text)+"',";
					SQLStr+= "wgycj='"+EscapeSql(txtwgycj.Text)+"',ywk1cj='"+EscapeSql(txtywk1cj.Text)+"',";
					SQLStr+= "ywk2cj='"+EscapeSql(txtywk2cj.Text)+"',zf='"+EscapeSql(txtzf.Text)+"'";
					SQLStr+= "where nd='"+EscapeSql(this.SearchNd1.NdValue)+"' and hxlb='"+EscapeSql(this.LineCategoryList.SelectedValue)+"'";
					SQLStr+= " and zydm='"+EscapeSql(txtzydm.Text)+"' and ksfsm='"+EscapeSql(this.ExamModeList.SelectedValue)+"'";
				}
				else
				{
					// Counts the rows that already have the same four key values, so the same
					// standard is not inserted twice.
					int n = int.Parse(new Comm().ExecuteScalar("select count(*) from zs_ss_xxfsbzk where nd='"+EscapeSql(SearchNd1.NdValue)+"' and hxlb='"+EscapeSql(LineCategoryList.SelectedValue)+"' and zydm='"+EscapeSql(txtzydm.Text)+"' and ksfsm='"+EscapeSql(ExamModeList.SelectedValue)+"'").ToString());
					if(n!=0)
					{
						PageCtrl.ShowMessage(this,"该复试标准已经维护!请确定后提交");
						return;
					}
					// The insert lists no columns, so its values must follow the table's column
					// order: year, hxlb, zydm, zyms, ksfsm, then the four scores and zf.
					SQLStr = "Insert zs_ss_xxfsbzk select '";
					SQLStr+= EscapeSql(this.SearchNd1.NdValue)+"','"+EscapeSql(this.LineCategoryList.SelectedValue)+"','"+EscapeSql(txtzydm.Text)+"',";
					SQLStr+= "'"+EscapeSql(txtzyms.Text)+"','"+EscapeSql(this.ExamModeList.SelectedValue)+"',";
					SQLStr+= "'"+EscapeSql(txtzzcj.Text)+"','"+EscapeSql(txtwgycj.Text)+"','"+EscapeSql(txtywk1cj.Text)+"','"+EscapeSql(txtywk2cj.Text)+"',";
					SQLStr+= "'"+EscapeSql(txtzf.Text)+"'";
				}
				new Comm().ExecuteSql(SQLStr);
			}
			catch(Exception Ex)
			{
				// On a failed write the message is shown and the method returns before edit mode
				// is cleared, so the user's input stays in the grid.
				PageCtrl.ShowMessage(this,Ex.Message);
				return;
			}
			
			// Leaves edit mode only after the write has succeeded.
			dgData.EditItemIndex = -1;
			BindData();
		}

		private void BindText()
		{
			// Both boxes are read from the single row keyed by the year and yxsh '999', which is
			// the same row that Image4_ServerClick writes.
			this.TotalScoreTextBox.Text = new Comm().ExecuteScalar("select fs1 from zs_ss_fsdkjfgzb where nd='"+EscapeSql(this.SearchNd1.NdValue)+"' and yxsh='999'");
			this.DeductScoreTextBox.Text = new Comm().ExecuteScalar("select fs2 from zs_ss_fsdkjfgzb where nd='"+EscapeSql(this.SearchNd1.NdValue)+"' and yxsh='999'");
		}

		private void dgData_EditCommand(object source, DataGridCommandEventArgs e)
		{
			// The grid renders the chosen row in edit mode only after it is bound again.
			dgData.EditItemIndex = e.Item.ItemIndex;
			BindData();
		}

		private void dgData_CancelCommand(object source, DataGridCommandEventArgs e)
		{
			dgData.EditItemIndex = -1;
			BindData();
		}
		
		private void dgData_DeleteCommand(object source, DataGridCommandEventArgs e)
		{
			// The zydm comes from the row's label, and the other key values come from the current
			// filters. The row must therefore be deleted under the same year and list selections
			// that it was shown with.
			Label lblzydm=(Label)e.Item.FindControl("lblzydm"); 
			string SQLStr;
			
			SQLStr= "delete zs_ss_xxfsbzk where nd='"+EscapeSql(this.SearchNd1.NdValue)+"' and hxlb='"+EscapeSql(this.LineCategoryList.SelectedValue)+"'";
			SQLStr+=" and zydm='"+EscapeSql(lblzydm.Text)+"' and ksfsm='"+EscapeSql(this.ExamModeList.SelectedValue)+"'";
			new Comm().ExecuteSql(SQLStr);
			BindData();
		}

		private void drphxlb_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			BindData();
		}

		private void drpksfs_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// The bind below also calls VisibleText, so the score controls follow the new exam
			// mode in either case.
			VisibleText();
			BindData();
		}

		private void Image3_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			BindData();
		}

		/// <summary>
		/// Saves the settings and then runs a stored procedure. When the check box is ticked, both
		/// boxes must be filled, and their values are written to the year's '999' row before the
		/// procedure runs.
		/// </summary>
		private void Image4_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			if(this.chksel.Checked)
			{
				if(TotalScoreTextBox.Text.Trim()=="")
				{
					PageCtrl.ShowMessage(this,"请输入总分!");
					return;
				}
				if(DeductScoreTextBox.Text.Trim()=="")
				{
					PageCtrl.ShowMessage(this,"请输入单科降分分数!");
					return;
				}
				// Updates the row when one exists for the year and inserts it otherwise, so each
				// year keeps at most one such row.
				if(int.Parse(new Comm().ExecuteScalar("SELECT COUNT(nd) from zs_ss_fsdkjfgzb where nd='"+EscapeSql(this.SearchNd1.NdValue)+"' and yxsh='999'"))>0)
				{
					new Comm().ExecuteSql("Update zs_ss_fsdkjfgzb Set fs1='"+EscapeSql(TotalScoreTextBox.Text)+"',fs2='"+EscapeSql(DeductScoreTextBox.Text)+"' where nd='"+EscapeSql(this.SearchNd1.NdValue)+"' and yxsh='999'");
				}
				else
				{
					// The insert fills yxsh with '999' and zydm with '999999', so that BindText
					// and the count above find the row again.
					new Comm().ExecuteSql("Insert zs_ss_fsdkjfgzb(nd,yxsh,zydm,fs1,fs2) select '"+EscapeSql(this.SearchNd1.NdValue)+"','999','999999','"+EscapeSql(TotalScoreTextBox.Text)+"','"+EscapeSql(DeductScoreTextBox.Text)+"'");
				}
			}
			// Which procedure runs depends on the selected hxlb value, and only the other
			// procedure takes the check-box flag.
			if(this.LineCategoryList.SelectedValue=="02")
				new Comm().ExecuteStored("zs_ss_proc_fshx_gj");
			else
			{
				SqlParameter[] paras=new SqlParameter[1];
				paras[0]=new SqlParameter("@jfbj",SqlDbType.VarChar);
				// @jfbj is passed as the string "1" when the check box is ticked and "0" when it
				// is not.
				if(this.chksel.Checked)
					paras[0].Value="1";
				else
					paras[0].Value="0";
				new Comm().ExecuteStored("zs_ss_proc_fshx_xxgj",paras);
			}
			PageCtrl.ShowMessage(this,"保存成功！");
		}

		/// <summary>
		/// The check box and the two score boxes, with their labels, are shown only when the
		/// exam-mode value is "21". In every other mode they are hidden together.
		/// </summary>
		private void VisibleText()
		{
			if(this.ExamModeList.SelectedValue=="21")
			{
				this.chksel.Visible=true;
				this.EnableLabel.Visible=true;this.TotalScoreTextBox.Visible=true;
				this.TotalScoreLabel.Visible=true;
				this.DeductLabel.Visible=true;this.DeductScoreTextBox.Visible=true;
				this.DeductUnitLabel.Visible=true;
			}
			else
			{
				this.chksel.Visible=false;
				this.EnableLabel.Visible=false;this.TotalScoreTextBox.Visible=false;
				this.TotalScoreLabel.Visible=false;
				this.DeductLabel.Visible=false;this.DeductScoreTextBox.Visible=false;
				this.DeductUnitLabel.Visible=false;
			}
		}

		/// <summary>
		/// Passes the year and both list values to the other page on its query string.
		/// </summary>
		private void Image1_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			Response.Redirect("Xxfsbzwh_fsfsx.aspx?nd="+SearchNd1.NdValue+"&hxlb="+this.LineCategoryList.SelectedValue+"&ksfs="+ExamModeList.SelectedValue);
		}

		/// <summary>
		/// Ticking the check box turns the two score boxes on and unticking it turns them off.
		/// Image4_ServerClick reads the same Checked value to decide whether to save them.
		/// </summary>
		private void chksel_CheckedChanged(object sender, System.EventArgs e)
		{
			if(this.chksel.Checked)
			{
				this.TotalScoreTextBox.Enabled=true;
				this.DeductScoreTextBox.Enabled=true;
			}
			else
			{
				this.TotalScoreTextBox.Enabled=false;
				this.DeductScoreTextBox.Enabled=false;
			}
		}

		private void Button1_Click(object sender, System.EventArgs e)
		{		
			// Passing true ends the current response after the redirect, so nothing after this
			// line runs.
			this.Page.Response.Redirect("RetestListPage2.aspx",true);
		}
	}
}
