/*
 * Edits one college's admissions summary for a chosen year, together with the per-major rows
 * beneath it. BindNd fills the year list. BindYx then fills the colleges for that year, limited to
 * the session's college pattern when one is set. BindData reads both selections, loads the summary
 * text boxes from zs_ss_yxsh and loads the major grid from zs_ss_zydm. The grid's page number and
 * sort expression are kept in session, so paging rebuilds from the same query. Saving writes the
 * summary row first and then sends one update for each grid row.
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
	public class CollegeEnrollmentPage : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.DropDownList YearDropDown;
		protected System.Web.UI.WebControls.DropDownList CollegeDropDown;
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected Wuqi.Webdiyer.AspNetPager pager;
		protected System.Web.UI.WebControls.TextBox txtzsfzr;
		protected System.Web.UI.WebControls.TextBox txtnzsrs;
		protected System.Web.UI.WebControls.TextBox txtyjsms;
		protected System.Web.UI.WebControls.TextBox txtlxfs;
		protected System.Web.UI.HtmlControls.HtmlInputImage btnexit;
		protected System.Web.UI.HtmlControls.HtmlInputImage btsave;
		protected System.Web.UI.WebControls.TextBox txtxdjhrs;
		protected System.Web.UI.WebControls.TextBox txtyjzgbrs;
		protected System.Web.UI.WebControls.TextBox txtyzbm;
		protected System.Web.UI.WebControls.RegularExpressionValidator RegularExpressionValidator2;
		protected System.Web.UI.WebControls.ValidationSummary ValidationSummary1;
		protected System.Web.UI.WebControls.TextBox txtnzjhnrs;
		protected System.Web.UI.WebControls.TextBox txttxdz;
		protected System.Web.UI.WebControls.TextBox txtbz;
		protected System.Web.UI.WebControls.TextBox txtnfsrs;
		protected System.Web.UI.WebControls.LinkButton cmdPint;
		protected System.Web.UI.WebControls.Label lblSum;
		protected System.Web.UI.WebControls.TextBox TextBox1;
		protected System.Web.UI.HtmlControls.HtmlInputImage Image2;
	
		/// <summary>
		/// Only the first request binds the lists and data; postbacks keep the view-state contents,
		/// so event handlers see the user's selections. A non-empty session college value locks the
		/// two plan-count boxes, so those users see the values but cannot edit them here.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			if  (!Page.IsPostBack)
			{
				BindDrop();
				BindData();
				if(Session["Zsgl_LoginUserYx"].ToString()!="")
				{  
					txtxdjhrs.Enabled=false;
					txtyjzgbrs.Enabled=false;
				} 
				else
				{
					txtxdjhrs.Enabled=true;
					txtyjzgbrs.Enabled=true;
				}   
			}
		}

		/// <summary>
		/// Doubles every single quote so a value can sit inside a quoted SQL literal, e.g. O'Neil
		/// becomes O''Neil; null yields an empty string.
		/// </summary>
		private static string SqlText(string value)
		{
			if (value == null)
				return "";
			return value.Replace("'", "''");
		}

		/// <summary>
		/// Order matters: BindYx reads YearDropDown.SelectedValue, so the years must be bound
		/// first. After DataBind the first year is selected, which is the newest because of the
		/// descending sort.
		/// </summary>
		private void BindDrop()
		{
			BindNd();
			BindYx();
		}

		private void BindNd()
		{
			Comm bll = new Comm();
			// The union merges years from two tables and drops duplicates, so a year present in
			// both appears once.
			YearDropDown.DataSource= bll.GetList("select distinct nd from zs_sbm union select zsnd from zs_dwxx order by nd desc").Tables[0].DefaultView;
			YearDropDown.DataTextField="nd";
			YearDropDown.DataValueField="nd";  
			YearDropDown.DataBind();
			
		}
		private void BindYx()
		{
			Comm bll = new Comm();
			// The session value is used as a LIKE pattern against yxsh, so it may match one
			// college or several. An empty value skips this filter and shows every college for the
			// year.
			if(Session["Zsgl_LoginUserYx"].ToString()!="")
			{
				CollegeDropDown.DataSource= bll.GetList("select * from zs_ss_yxsh where yxsh like '" + SqlText(Session["Zsgl_LoginUserYx"].ToString()) + "' and nd='" +SqlText(YearDropDown.SelectedValue) + "' order by yxsh").Tables[0].DefaultView;
				CollegeDropDown.DataTextField="yxmc";
				CollegeDropDown.DataValueField="yxsh";  
				CollegeDropDown.DataBind();
			}
			else
			{
				CollegeDropDown.DataSource= bll.GetList("select * from zs_ss_yxsh where nd='" +SqlText(YearDropDown.SelectedValue) + "' order by yxsh").Tables[0].DefaultView;
				CollegeDropDown.DataTextField="yxmc";
				CollegeDropDown.DataValueField="yxsh";  
				CollegeDropDown.DataBind();
			}
		}
		 
		private void BindData()
		{   
			// The 1=1 base lets each filter be appended with " and". An empty selection adds no
			// filter, so an empty year or college list loads the first row of a wider query.
			string strSQL="select zsfzr,yjsms,lxfs,nzsrs,nfsrs,nzjhnrs,bz,jzgbrs,zsjhxds,yjdz,yzbm from zs_ss_yxsh where 1=1";
			if (YearDropDown.SelectedValue !="")
				strSQL = strSQL + " and nd='" + SqlText(YearDropDown.SelectedValue) + "'";
			if (CollegeDropDown.SelectedValue !="")
				strSQL = strSQL + " and yxsh='" + SqlText(CollegeDropDown.SelectedValue) + "'";
			Comm bll = new Comm();
			DataTable dt=bll.GetList(strSQL).Tables[0];
			// Only the first matching row fills the boxes; when nothing matches, the boxes keep
			// whatever they held before.
			if(dt.Rows.Count>0)
			{
				txtzsfzr.Text=dt.Rows[0]["zsfzr"].ToString();
				txtnzsrs.Text=dt.Rows[0]["nzsrs"].ToString();
				txtyjsms.Text=dt.Rows[0]["yjsms"].ToString();
				txtnfsrs.Text=dt.Rows[0]["nfsrs"].ToString();
				txtlxfs.Text=dt.Rows[0]["lxfs"].ToString(); 
				txtnzjhnrs.Text=dt.Rows[0]["nzjhnrs"].ToString();
				txtbz.Text=dt.Rows[0]["bz"].ToString(); 
				txtxdjhrs.Text=dt.Rows[0]["zsjhxds"].ToString();
				txtyjzgbrs.Text=dt.Rows[0]["jzgbrs"].ToString();
				txttxdz.Text=dt.Rows[0]["yjdz"].ToString();
				txtyzbm.Text=dt.Rows[0]["yzbm"].ToString();
			}
			string strSQL1= "select a.zydm,a.zymc,a.yxsh,a.jzgbrs,a.wpjf,a.zcjf from zs_ss_zydm a where 1=1";
			if (YearDropDown.SelectedValue !="")
				strSQL1 = strSQL1 + " and a." + "nd" + "='" + SqlText(YearDropDown.SelectedValue) + "'";
			if (CollegeDropDown.SelectedValue !="")
				strSQL1 = strSQL1 + " and a." + "yxsh" + "='" + SqlText(CollegeDropDown.SelectedValue) + "'";    
			strSQL1+="order by a.zydm";
			DataSet  ds=bll.GetList(strSQL1);
			// Kept in session under yxzsxx_ss_Set, with yxzsxx_lb set to "1"; nothing in this page
			// reads either value back.
			Session["yxzsxx_ss_Set"] = ds; 
			Session["yxzsxx_lb"] ="1";

			dgData.PageSize = 15;
			pager.PageSize = 15;
			pager.RecordCount = ds.Tables[0].Rows.Count;
			// The session page number is 1-based for the pager and defaults to 1. The DataGrid
			// below subtracts one for its 0-based index, so a stored 3 shows grid page index 2.
			pager.CurrentPageIndex=int.Parse(Tools.IsNull(Session["Pagezs_ss_yxzsxx"],"1").ToString());
			pager.CustomInfoText="记录总数：<font color='blue'><b>" + pager.RecordCount.ToString() +  "</b></font>";
			pager.CustomInfoText+=" 总页数：<font color='blue'><b>" + pager.PageCount.ToString() +  "</b></font>";      
			pager.CustomInfoText+=" 当前页：<font color='red'><b>" + pager.CurrentPageIndex.ToString() +  "</b></font>";      
			pager.CustomInfoText+=" 每页：<font color='blue'><b>" + pager.PageSize.ToString() +  "</b></font>条记录"; 
            // Applying the stored sort to the default view before binding orders the grid rows; an
            // empty string leaves the query's zydm order.
            ds.Tables[0].DefaultView.Sort = Tools.IsNull(Session["Sortzs_ss_yxzsxx"], "").ToString();

			dgData.CurrentPageIndex=int.Parse(Tools.IsNull(Session["Pagezs_ss_yxzsxx"],"1").ToString())-1; 
			dgData.DataSource=ds.Tables[0].DefaultView;
			
			// DataBind throws when CurrentPageIndex is past the last page, e.g. a stored page 4
			// after the rows shrink to two pages. The retry binds the last page instead, while the
			// session value stays unchanged.
			try
			{
				dgData.DataBind();
			}
			catch
			{
				dgData.CurrentPageIndex = dgData.PageCount-1;
				dgData.DataBind();
			}  
			// Totals jzgbrs over all rows, not only the visible page; blank cells count as 0, so
			// "3", "" and "5" give 8. The total overwrites the nzsrs value loaded into txtnzsrs
			// above.
			int jzgb=0;
			foreach(DataRow Row in ds.Tables[0].Rows)
			{
				if(Row["jzgbrs"].ToString().Trim()!="")
				  jzgb=jzgb+int.Parse(Row["jzgbrs"].ToString().Trim());
			}
			lblSum.Text=jzgb.ToString();
			txtnzsrs.Text=jzgb.ToString();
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
			this.YearDropDown.SelectedIndexChanged += new System.EventHandler(this.drpnd_SelectedIndexChanged);
			this.CollegeDropDown.SelectedIndexChanged += new System.EventHandler(this.drpyx_SelectedIndexChanged);
			this.cmdPint.Click += new System.EventHandler(this.cmdPint_Click);
			this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
			this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
			this.dgData.DeleteCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_DeleteCommand);
			this.dgData.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemDataBound);
			this.Image2.ServerClick += new System.Web.UI.ImageClickEventHandler(this.Image2_ServerClick);
			this.btsave.ServerClick += new System.Web.UI.ImageClickEventHandler(this.btsave_ServerClick);
			this.btnexit.ServerClick += new System.Web.UI.ImageClickEventHandler(this.btnexit_ServerClick);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		/// <summary>
		/// ItemIndex is -1 for header, footer and pager items, so only data rows get the hover
		/// colouring. The delete link gets a browser confirm, and cancelling it stops the postback.
		/// </summary>
		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			if( e.Item.ItemIndex >= 0 )
			{
				e.Item.Attributes.Add("onMouseOver" ,"javascript:this.bgColor='#CBD5FF';" );
				e.Item.Attributes.Add("onMouseOut" ,"javascript:this.bgColor='#ffffff';" );
			}
			LinkButton lnkBtn =(LinkButton)e.Item.FindControl("LinkButton1");
			if (lnkBtn!=null)
				lnkBtn.Attributes.Add("onclick","return confirm('确定该专业不做招生专业吗?')");
		}

		/// <summary>
		/// DataGrid page indexes are 0-based, so one is added to match the 1-based session value
		/// that BindData expects.
		/// </summary>
		private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			Session["Pagezs_ss_yxzsxx"]=e.NewPageIndex+1;
			BindData();
		}

		/// <summary>
		/// The pager's index is stored as it is, because BindData already treats the session value
		/// as 1-based.
		/// </summary>
		private void pager_PageChanged(object src, Wuqi.Webdiyer.PageChangedEventArgs e)
		{
			Session["Pagezs_ss_yxzsxx"]=e.NewPageIndex;
			BindData();
		}


		/// <summary>
		/// Changing the year changes which colleges exist, so the college list is rebound before
		/// the data.
		/// </summary>
		private void drpnd_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			BindYx();
			BindData();
		}

		private void Image2_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			BindData();
		}

		/// <summary>
		/// Recomputes the total across all grid rows whenever a row's count box changes. The
		/// sender's parent cell, and that cell's parent item, identify the edited row, whose index
		/// goes to TextBox1. Non-numeric text counts as 0, so "4", "abc" and "" total 4.
		/// </summary>
		protected void txtjzgbrs_TextChanged(object sender, System.EventArgs e)
		{
			int jzgbrs=0;
			TextBox cc =(TextBox) sender;
			TableCell tc =(TableCell)cc.Parent;
			DataGridItem  dgi =(DataGridItem) tc.Parent;
           
			foreach(DataGridItem Item in this.dgData.Items)
			{
				int jzgb=0;
				TextBox txtjzgbrs=(TextBox)Item.FindControl("txtjzgbrs"); 
				if  (txtjzgbrs.Text!="")
				{
					try
					{
						jzgb=int.Parse(txtjzgbrs.Text);
					}
					catch(FormatException)
					{
					}
				}
				jzgbrs=jzgbrs+jzgb;
			}
			txtnzsrs.Text=jzgbrs.ToString();
			lblSum.Text=jzgbrs.ToString();
			TextBox1.Text=dgi.ItemIndex.ToString();
		}

		/// <summary>
		/// Sends three DELETE statements as one batch. The major row is matched on the row's own
		/// yxsh label, while rows in zsml_ss_kmdzb and zs_ss_yjfx are matched on the selected
		/// college. Any exception shows a single alert and skips the rebind.
		/// </summary>
		private void dgData_DeleteCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{ 
			try
			{
			Label lblzydm;
			lblzydm=(Label)e.Item.FindControl("lblzydm");
			Label lblyxsh=(Label)e.Item.FindControl("lblyxsh");
			string strSQL;
            strSQL = "delete zs_ss_zydm where zydm='" + SqlText(lblzydm.Text) + "' and nd='" + SqlText(YearDropDown.SelectedValue) + "' and yxsh='" + SqlText(lblyxsh.Text) + "' ";
            // SQL SUBSTRING is 1-based, so this compares the six characters starting at position
            // 11 of zyyjfxid with the major code.
            strSQL = strSQL + " delete from zsml_ss_kmdzb where yxsh='" + SqlText(CollegeDropDown.SelectedValue) + "' and substring(zyyjfxid,11,6)='" + SqlText(lblzydm.Text) + "'";
            strSQL = strSQL + " delete from zs_ss_yjfx where yxsh='" + SqlText(CollegeDropDown.SelectedValue) + "' and zydm='" + SqlText(lblzydm.Text) + "'";
			Comm bll = new Comm();
			bll.ExecuteSql(strSQL);
			BindData();       
			}
			catch
			{
				Response.Write("<script language=javascript>alert('该数据已被引用，不能删除');</script>");
			}
		}

		/// <summary>
		/// The summary row is updated first, then each grid row separately. An exception partway
		/// stops the loop and shows the failure message, and updates already executed are not
		/// undone by this method.
		/// </summary>
		private void btsave_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			try 
			{   
				string strsql;
				strsql="update zs_ss_yxsh set zsfzr='" + SqlText(txtzsfzr.Text) + "',";
				strsql=strsql+"nzsrs='" + SqlText(txtnzsrs.Text) + "',";
				strsql=strsql+"yjsms='" + SqlText(txtyjsms.Text) + "',";
				strsql=strsql+"nfsrs='" + SqlText(txtnfsrs.Text) + "',";
				strsql=strsql+"lxfs='" + SqlText(txtlxfs.Text) + "',";
				strsql=strsql+"nzjhnrs='" + SqlText(txtnzjhnrs.Text) + "',";
				strsql=strsql+"bz='" + SqlText(txtbz.Text) + "',";
				strsql=strsql+"jzgbrs='" + SqlText(txtyjzgbrs.Text) + "',";
				strsql=strsql+"zsjhxds='" + SqlText(txtxdjhrs.Text) + "',";
				strsql=strsql+"yjdz='" + SqlText(txttxdz.Text) + "',";
				strsql=strsql+"yzbm='" + SqlText(txtyzbm.Text) + "'";
				strsql=strsql+" where nd='" + SqlText(YearDropDown.SelectedValue) + "' and yxsh='" + SqlText(CollegeDropDown.SelectedValue) + "'";
				Comm bll = new Comm();
				bll.ExecuteSql(strsql);
 
				// Items holds only the rows of the current grid page, so rows on other pages are
				// not saved.
				for (int i=0; i< this.dgData.Items.Count; i++)
				{
					TextBox txtjzgbrs=null;
					TextBox txtwpjf=null; 
					TextBox txtzcjf=null;
					txtjzgbrs=(TextBox)dgData.Items[i].FindControl("txtjzgbrs");    
					txtwpjf=(TextBox)dgData.Items[i].FindControl("txtwpjf");   
					txtzcjf=(TextBox)dgData.Items[i].FindControl("txtzcjf");  
					Label lblzydm, lblyxsh;  
					lblzydm = (Label)dgData.Items[i].FindControl("lblzydm");
					lblyxsh = (Label)dgData.Items[i].FindControl("lblyxsh");  
					
            
					// Blank numeric boxes are saved as 0 and are also shown as 0 after the
					// postback.
					if (txtjzgbrs.Text=="") txtjzgbrs.Text="0";
					if (txtzcjf.Text=="") txtzcjf.Text="0";
					if (txtwpjf.Text=="") txtwpjf.Text="0";

					strsql="";
					strsql=strsql+"update zs_ss_zydm set  jzgbrs='" + SqlText(txtjzgbrs.Text.Trim()) + "',wpjf='" + SqlText(txtwpjf.Text.Trim()) + "',";
					strsql=strsql+"zcjf='" + SqlText(txtzcjf.Text.Trim()) + "' where nd='" + SqlText(YearDropDown.SelectedValue) + "' and zydm='" + SqlText(lblzydm.Text) + "' and yxsh='" + SqlText(lblyxsh.Text) + "'";
					bll.ExecuteSql(strsql);
					// The message is raised inside the loop, once per saved row; with an empty
					// grid no success message appears.
					PageCtrl.ShowMessage(this,"保存成功！");
				}
			}
			catch
			{
				PageCtrl.ShowMessage(this,"保存失败！");
			}
		}

		private void btnexit_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			Response.Redirect ("../loging.aspx");
		}

		private void dgData_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			// Replacing key code 13 (Enter) with 9 (Tab) makes Enter move focus instead of
			// submitting the form, in browsers that honour writes to event.keyCode.
			TextBox txtjzgbrs=(TextBox)e.Item.FindControl("txtjzgbrs");
			if(txtjzgbrs!=null)
				txtjzgbrs.Attributes.Add("Onkeydown","if(event.keyCode==13){ event.keyCode=9}");
		}

		private void drpyx_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			BindData();
		}
		 
		/// <summary>
		/// Rebinds first so the session data matches the current selections. It then stores a
		/// report title built from zs_dwxx's zsnd and the college name, or an all-colleges title
		/// when no college is selected. Finally it opens the print page in a new window through a
		/// startup script.
		/// </summary>
		private void cmdPint_Click(object sender, System.EventArgs e)
		{
			BindData();
			Comm bll = new Comm();
			string strSQL="select zsnd from zs_dwxx";
			string zsnd=bll.ExecuteScalar(strSQL); 
			if (CollegeDropDown.SelectedValue!="")
				Session["zsxx_zsnd"]=zsnd + "年" + CollegeDropDown.SelectedItem.Text.Trim() + "分专业拟招硕士研究生情况汇总表"; 
			else
				Session["zsxx_zsnd"]=zsnd + "年各院系分专业拟招硕士研究生情况汇总表";
			Page.RegisterStartupScript("1","<script language=javascript>window.open('zs_ss_yxzsxx_print.aspx')</script>");
		}
	}
}
