/*
 * Maintains the zs_ss_tkkm rows for the selected year in an editable grid. BindData queries by
 * YearDropDown and restores the grid page from session. The edit, cancel, update and delete
 * commands each change the table or the edit state and then rebind. UpdateCommand also handles
 * inserts: with no row in edit mode, it reads the unsuffixed input controls of the item that
 * raised it and adds a new row after a duplicate-code check.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Admissions5.Component;
using Admissions5.SystemFramework;
namespace Web.Admissions2
{
	public class ExamSubjectPage3 : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Label lblNum;
		protected System.Web.UI.WebControls.LinkButton cmdRefresh;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.HtmlControls.HtmlInputImage Image2;
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected System.Web.UI.WebControls.DropDownList drpyx;
		protected System.Web.UI.WebControls.DropDownList YearDropDown;
		protected System.Web.UI.WebControls.DropDownList MajorDropDown;
	
		private void Page_Load(object sender, System.EventArgs e)
		{
			// Postbacks keep the bound lists and grid in view state, so only the first request
			// queries them.
			if  (!Page.IsPostBack)
			{
				BindDrop();
				BindData();
			}
		}

		private static string SqlText(string value)
		{
			if (value == null)
				return "";
			return value.Replace("'", "''");
		}

		private void BindDrop()
		{
			BindNd();
		}

		private void BindNd()
		{
			Comm bll = new Comm();
			YearDropDown.DataSource= bll.GetList("select distinct nd from zs_sbm union select zsnd from zs_dwxx order by nd desc").Tables[0].DefaultView;
			YearDropDown.DataTextField="nd";
			YearDropDown.DataValueField="nd";  
			YearDropDown.DataBind();
		}

		private void BindData()
		{   
			// The CASE adds dkbj1 as display text, set only when dkbj='1' and empty otherwise;
			// dkbj itself stays in the result for editing.
			string strSQL="select kskmdm,kskmmc,mfz,xzbj,case when dkbj='1' then '单考' else '' end dkbj1,"; 
			strSQL  = strSQL+ "dkbj from zs_ss_tkkm where nd='" + SqlText(YearDropDown.SelectedValue) + "'"; 
			Comm bll = new Comm();
			DataView dv  = bll.GetList(strSQL).Tables[0].DefaultView;
			lblNum.Text = "信息共有：(" +  dv.Table.Rows.Count + ")条";
			// The session page index here is 0-based and defaults to 0. If binding fails, e.g.
			// with an index beyond the last page, the last page is bound instead.
			dgData.CurrentPageIndex=int.Parse(Tools.IsNull(Session["zs_ss_kskmpage"],"0").ToString());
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
		}

		private void dgData_CancelCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			dgData.EditItemIndex=-1;
			BindData();
		}

		/// <summary>
		/// Cells[4] is read before BindData because rebinding recreates the items, and the checkbox
		/// exists only once the row renders in edit mode. Text "1" checks the box; anything else
		/// clears it.
		/// </summary>
		private void dgData_EditCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			dgData.EditItemIndex = e.Item.ItemIndex;
			string dkbjText = e.Item.Cells[4].Text;
			BindData();
			CheckBox chk=(CheckBox)dgData.Items[dgData.EditItemIndex].FindControl("chkdkbj1");
				if  (chk!=null)
				if(dkbjText=="1")
					chk.Checked=true;
				else
					chk.Checked=false;

		}

		private void dgData_UpdateCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			// kskmdmo holds the code as it was before editing, so the WHERE clause still finds the
			// row when the user changes kskmdm itself.
			TextBox kskmdm,kskmdmo,kskmmc,mfz;     
			int dkbj=0;
			CheckBox dkbj1;    
			
			
			
			if (dgData.EditItemIndex >= 0)
				
			{  
				// An item outside the current page's rows ends the update without a message.
				if (e.Item.ItemIndex < 0 || e.Item.ItemIndex >= dgData.Items.Count) 
					return;
				kskmdm=(TextBox)e.Item.FindControl("txtkskmdm1");
				kskmdmo=(TextBox)e.Item.FindControl("txtkskmdm11");
				kskmmc=(TextBox)e.Item.FindControl("txtkskmmc1");
				mfz=(TextBox)e.Item.FindControl("txtmfz1");
				dkbj1=(CheckBox)e.Item.FindControl("chkdkbj1");  
					
			}
			else 
			{
				kskmdm=(TextBox)e.Item.FindControl("txtkskmdm");
				kskmdmo=(TextBox)e.Item.FindControl("txtkskmdm11");
				kskmmc=(TextBox)e.Item.FindControl("txtkskmmc");
				mfz=(TextBox)e.Item.FindControl("txtmfz");
				dkbj1=(CheckBox)e.Item.FindControl("chkdkbj");
			}               
			// An empty code or name stops with a message and leaves edit mode unchanged, so the
			// user can correct the entry.
			if(kskmdm.Text=="")
			{
				PageCtrl.ShowMessage(this,"统考科目代码不可为空!");
				return;
			}
			if(kskmmc.Text=="")
			{
				PageCtrl.ShowMessage(this,"统考科目名称不可为空!");
				return;
			}
			
			try
			{
				if (dgData.EditItemIndex >= 0)
				{
					if(dkbj1.Checked==true)
						dkbj=1;
					else
						dkbj=0;
					string strSql="update zs_ss_tkkm set kskmdm='"+SqlText(kskmdm.Text)+"',kskmmc='"+SqlText(kskmmc.Text)+"',mfz='"+SqlText(mfz.Text)+"',dkbj='"+dkbj+"' where kskmdm='"+SqlText(kskmdmo.Text)+"' "; 
                    strSql = strSql + "and nd='" + SqlText(YearDropDown.SelectedValue) + "'";
					Comm comm = new Comm();
					comm.ExecuteSql(strSql);
				}
				else
				{
					Comm comm = new Comm();
					// A code may appear only once per year, so a count above 0 rejects the insert;
					// the same code under another year is still accepted.
					if  (int.Parse(comm.ExecuteScalar("SELECT count(*) FROM zs_ss_tkkm Where kskmdm='"  + SqlText(kskmdm.Text) + "' and nd='" + SqlText(YearDropDown.SelectedValue) + "'"))>0)
					{
						PageCtrl.ShowMessage(this,"统考科目代码不可重复，请确定后输入!");
						return;
					}
					// dkbj stays 0 when the checkbox is missing or unchecked.
					if(dkbj1!=null && dkbj1.Checked==true)
						dkbj=1;
					// Values are inserted by column position, with the year first and a constant
					// '0' in the fifth place.
					string strSql="Insert zs_ss_tkkm select '"+SqlText(YearDropDown.SelectedValue)+"','"+SqlText(kskmdm.Text)+"','"+SqlText(kskmmc.Text)+"','"+SqlText(mfz.Text)+"','0','"+dkbj+"'";  
					comm.ExecuteSql(strSql);
				}
			}
			catch (Exception dbError)
			{
				 PageCtrl.ShowMessage(this,dbError.Message);
				return;
			}
			dgData.EditItemIndex=-1;
			BindData();
			
		}

		private void dgData_DeleteCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			Label lblkskmdm;
			lblkskmdm=(Label)e.Item.FindControl("lblkskmdm");
			string strSQL;
            // Deletion matches code and year only, so the same code in other years is kept.
            strSQL = "delete zs_ss_tkkm where kskmdm='" + SqlText(lblkskmdm.Text) + "' and nd='" + SqlText(YearDropDown.SelectedValue) +"'"; 
			Comm bll = new Comm();
			bll.ExecuteSql(strSQL);
			BindData();
		}
		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			if( e.Item.ItemIndex >= 0 )
			{
				e.Item.Attributes.Add("onMouseOver" ,"javascript:this.bgColor='#CBD5FF';" );
				e.Item.Attributes.Add("onMouseOut" ,"javascript:this.bgColor='#ffffff';" );
			}
			LinkButton lnkBtn =(LinkButton)e.Item.FindControl("LinkButton1");
			if (lnkBtn!=null)
				lnkBtn.Attributes.Add("onclick","return confirm('确定要删除该记录吗?')");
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
			this.cmdRefresh.Click += new System.EventHandler(this.cmdRefresh_Click);
			this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
			this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
			this.dgData.CancelCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_CancelCommand);
			this.dgData.EditCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_EditCommand);
			this.dgData.UpdateCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_UpdateCommand);
			this.dgData.DeleteCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_DeleteCommand);
			this.Image2.ServerClick += new System.Web.UI.ImageClickEventHandler(this.Image2_ServerClick);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			Session["zs_ss_kskmpage"]=e.NewPageIndex;
			BindData();
		}

		private void cmdRefresh_Click(object sender, System.EventArgs e)
		{
			// Navigating to CurrentExecutionFilePath reloads the page as a fresh request without
			// its query string, so Page_Load binds from scratch and the edit state is reset. The
			// session page index is kept.
			Response.Write("<script>location.href='" + Request.CurrentExecutionFilePath + "'</script>"); 
		}

		private void Image2_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			BindData();
		}
	}
}
