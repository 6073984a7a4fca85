/*
 * Lists the students whose dcbj flag is '1' for the year, college and major picked in the
 * dropdowns, joined with their scores. Staff can view and set two per-student print flags, sjdybj
 * and tjbdybj, which are kept in zs_ss_wxdcdybj. BuildSql turns the dropdowns and the search box
 * into one query, and BindData runs it, seeds the flag table when it is empty, and binds the grid
 * and pager. The page number and sort expression live in session, so every handler can call
 * BindData and get the same view back. Flags are written per grid row, in bulk for the current
 * filter, or through the grid's edit row, each time as an update if a row exists and an insert
 * otherwise.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Admissions5.Component;
using Admissions5.SystemFramework;


namespace Web.Retest
{
	/// <summary>
	/// Summary description for PrintStatusPage.
	/// </summary>
	public class PrintStatusPage : System.Web.UI.Page
	{
		/// <summary>
		/// Grid of students; its second cell holds ksbh, which btnSave_Click reads directly.
		/// </summary>
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected System.Web.UI.HtmlControls.HtmlInputImage Image3;
		protected System.Web.UI.WebControls.DropDownList drpCollege;
		protected System.Web.UI.WebControls.DropDownList drpMajor;
		protected System.Web.UI.WebControls.LinkButton cmdRefresh;
		protected System.Web.UI.HtmlControls.HtmlInputImage Image2;
		protected System.Web.UI.WebControls.TextBox txtPrintedPassFail;
		protected System.Web.UI.WebControls.TextBox txtPrintedCount;
		protected System.Web.UI.WebControls.TextBox txtUnprintedPassFail;
		protected System.Web.UI.WebControls.TextBox txtUnprintedCount;
		protected System.Web.UI.WebControls.TextBox txtTotalScore;
		protected System.Web.UI.WebControls.TextBox txtAvailPassFail;
		protected System.Web.UI.WebControls.TextBox txtAvailSubjects;
		protected System.Web.UI.WebControls.TextBox txtAvailScore;
		protected System.Web.UI.WebControls.TextBox txtAvailCount;
		protected System.Web.UI.WebControls.TextBox txtTotalSubjects;
		protected System.Web.UI.WebControls.TextBox txtRemarkTotal;
		protected System.Web.UI.WebControls.TextBox txtTotalCount;
		protected System.Web.UI.WebControls.TextBox txtRemark;
		protected System.Web.UI.WebControls.Button btnGx;
		protected System.Web.UI.WebControls.TextBox txtTotalPassFail;
		protected System.Web.UI.WebControls.DataGrid dgData1;
		protected Wuqi.Webdiyer.AspNetPager pager1;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.TextBox txtExamineeSearch;
		protected System.Web.UI.WebControls.DropDownList drpYear;
		protected System.Web.UI.HtmlControls.HtmlInputImage Image1;
		protected System.Web.UI.WebControls.LinkButton cmdAdd;
		protected System.Web.UI.WebControls.HyperLink cmdExit;
		protected System.Web.UI.WebControls.Button btnConfirmScore;
		protected System.Web.UI.WebControls.Button btnCancelScore;
		protected System.Web.UI.WebControls.LinkButton cmdPint;
		protected System.Web.UI.WebControls.LinkButton cmdPrintReceipt;
		protected System.Web.UI.WebControls.LinkButton cmdPrintLabel8;
		protected System.Web.UI.WebControls.LinkButton cmdPrintLabel3;
		protected System.Web.UI.WebControls.LinkButton cmdPrintExamNotice;
		protected System.Web.UI.WebControls.LinkButton cmdPrintScoreList;
		protected System.Web.UI.WebControls.DropDownList drpdyList;
		protected System.Web.UI.WebControls.LinkButton Linkbutton1;
		protected System.Web.UI.WebControls.LinkButton btnSave;
		
		protected System.Web.UI.WebControls.RadioButton rdoReceivedTime;
		protected System.Web.UI.WebControls.RadioButton rdoSummaryTable;
		/// <summary>
		/// Pager whose 1-based current page is kept in Session["PagePKstjwxdccl_ss"] and shared
		/// with dgData.
		/// </summary>
		protected Wuqi.Webdiyer.AspNetPager pager;
		protected System.Web.UI.WebControls.LinkButton Linkbutton2;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// Added on every request so the bulk-mark button always asks for confirmation first;
			// returning false from the prompt cancels the postback.
			Linkbutton2.Attributes.Add("OnClick","return confirm('标记该学生的打印信息,确定吗?')");
			if(!Page.IsPostBack)
			{
				// Lists and grid are bound only on the first request; later requests keep their
				// state and rebind only through the event handlers.
				BindDrop();
				BindData();
			}
		}
		private void BindDrop()
		{
			// Order matters: the college list filters on the selected year, and the major list
			// filters on the selected college.
			BindNd();
			BindYx();
			BindZy();
		}
		#region 绑定年度
		private void BindNd()
		{
			Comm comm=new Comm();
			// UNION merges the years from both tables without duplicates, and the descending order
			// makes the newest year the default selection.
			drpYear.DataSource=comm.GetList("select distinct nd from zs_sbm union select zsnd from zs_dwxx order by nd desc").Tables[0].DefaultView;
			drpYear.DataTextField="nd";
			drpYear.DataValueField="nd";
			drpYear.DataBind();
		}
		#endregion 绑定年度

		#region 绑定院系
		private void BindYx()
		{
			// Session["Zsgl_LoginUserYx"] must be set, or ToString throws; a non-empty value
			// limits the list to colleges matching it through LIKE.
			if(Session["Zsgl_LoginUserYx"].ToString()!="")
			{
				drpCollege.DataSource=new Comm().GetList("select * from zs_ss_yxsh where yxsh like '"+SqlText(Session["Zsgl_LoginUserYx"].ToString())+"' and nd='"+SqlText(drpYear.SelectedValue)+"' order by yxsh").Tables[0].DefaultView;
				drpCollege.DataTextField="yxmc";
				drpCollege.DataValueField="yxsh";
				drpCollege.DataBind();
			}
			else
			{
				drpCollege.DataSource=new Comm().GetList("select * from zs_ss_yxsh where nd='"+SqlText(drpYear.SelectedValue)+"' order by yxsh").Tables[0].DefaultView;
				drpCollege.DataTextField="yxmc";
				drpCollege.DataValueField="yxsh";
				drpCollege.DataBind();
			}
			// Only users without a college get the empty placeholder, which BuildSql reads as no
			// college filter; restricted users start on their first matching college.
			if(Session["Zsgl_LoginUserYx"].ToString()=="")
				drpCollege.Items.Insert(0, new ListItem("--请选择--",""));
		}
		#endregion 绑定院系
		#region 绑定专业
		private void BindZy()
		{
			// Uses the current year and college selections, so it must run after BindNd and
			// BindYx.
			drpMajor.DataSource=new Comm().GetList("select zydm,zymc from zs_ss_zydm where nd='"+SqlText(drpYear.SelectedValue)+"' and yxsh='"+SqlText(drpCollege.SelectedValue)+"' order by zydm").Tables[0].DefaultView;
			drpMajor.DataTextField="zymc";
			drpMajor.DataValueField="zydm";
			drpMajor.DataBind();
			// The empty placeholder is selected by default, so no major filter applies until a
			// major is chosen.
			drpMajor.Items.Insert(0, new ListItem("--请选择--",""));
		}
		#endregion 绑定专业

		#region 绑定数据
		private void BindData()
		{ 
			// Seeds the flag table only when it has no rows at all; after that, missing rows are
			// inserted by the save, update and bulk-mark handlers.
			if(new Comm().ExecuteScalar("select count(ksbh) from zs_ss_wxdcdybj").ToString()=="0")
			{
				DataSet ds=new Comm().GetList(BuildSql());
				string sql="";
				for(int i=0;i<ds.Tables[0].Rows.Count;i++)
				{
					// One INSERT per listed student is appended to a single batch with both flags
					// '0', so the seeding takes one ExecuteSql call.
					sql+="Insert Into zs_ss_wxdcdybj Select '"+SqlText(ds.Tables[0].Rows[i]["ksbh"].ToString())+"','0','0' ";
				}
				if(sql!="")
					new Comm().ExecuteSql(sql);
			}
			// Queries again so the sjdybj and tjbdybj subqueries see any rows just seeded.
			DataSet ds1=new Comm().GetList(BuildSql());
			dgData.PageSize=10;
			pager.PageSize=10;
			// The whole filtered result is loaded, so the record count is simply its row count.
			pager.RecordCount=ds1.Tables[0].Rows.Count;
			// The session holds a 1-based page number, and a missing value means page 1.
			pager.CurrentPageIndex=int.Parse(Session["PagePKstjwxdccl_ss"]==null?"1":Session["PagePKstjwxdccl_ss"].ToString());
			pager.CustomInfoText="记录总数：<font color='blue'><b>"+pager.RecordCount.ToString()+"</b></font>";
			pager.CustomInfoText+=" 总页数：<font color='blue'><b>"+pager.PageCount.ToString()+"</b></font>";
			pager.CustomInfoText+=" 当前页：<font color='red'><b>"+pager.CurrentPageIndex.ToString()+"</b></font>";
			pager.CustomInfoText+=" 每页：<font color='blue'><b>"+pager.PageSize.ToString()+"</b></font>条记录";
			// The stored sort expression, for example "zf desc", is applied to the view before it
			// is bound.
			ds1.Tables[0].DefaultView.Sort=Tools.IsNull(Session["SortPKstjwxdccl_ss"],"").ToString();
			
			// DataGrid pages are 0-based, so session page 3 shows grid page index 2.
			dgData.CurrentPageIndex = int.Parse(Tools.IsNull(Session["PagePKstjwxdccl_ss"],"1").ToString())-1;
			dgData.DataSource=ds1.Tables[0].DefaultView;
			try
			{
				this.dgData.DataBind();
			}
			catch
			{
				// Binding throws when the stored page is past the end, for example page 5 after a
				// new filter leaves two pages; the grid then retries with its last page.
				this.dgData.CurrentPageIndex = this.dgData.PageCount-1;
				this.dgData.DataBind();
			}
		}

		/// <summary>
		/// 组合查询语句
		/// </summary>
		/// <returns></returns>
		private string BuildSql()
		{
			string strSql="";
			// Renders the name as a link that opens the student's detail page with bmh; doubled
			// quotes inside the SQL literal come out as single quotes in the HTML.
			strSql+="select a.nd,a.ksbh,'<a href=# onclick=javascript:window.open(''../fsgl/ksbmxx_ss.aspx?id='+a.bmh+'&Action=view'','''','''') >'";
			// & is escaped first so the &lt; and &gt; added next are not escaped twice.
			strSql+="+replace(replace(replace(a.xm,'&','&amp;'),'<','&lt;'),'>','&gt;')+'</a>' xm,b.zzllcj,b.wgycj,b.ywk1cj,b.ywk2cj,b.zf,";
			strSql+="case when isnull(a.dcbj,'0')='1' then '<font color=red>己调出' else '未调出' end dczt,";
			strSql+="tjdw=(select dwmc from zs_yzdw where dwdm=(select tjdwdm from zs_ss_tjxxb where ksbh=a.ksbh)),";
			// bz is '是' when zs_ss_tjxxb.bz is '1' or '3', and NULL otherwise, so code '3' turns
			// on both bz and bz1. Each subquery must match at most one row per ksbh, or SQL Server
			// raises an error.
			strSql+="bz=(select case when bz='1' then '是' when bz='3' then '是' end bz from zs_ss_tjxxb where ksbh=a.ksbh),";
			strSql+="bz1=(select case when bz='2' then '是' when bz='3' then '是' end bz from zs_ss_tjxxb where ksbh=a.ksbh),";
			// Both flags come back NULL for a student who has no row in zs_ss_wxdcdybj yet.
			strSql+="sjdybj=(select sjdybj from zs_ss_wxdcdybj where ksbh=a.ksbh),";
			strSql+="tjbdybj=(select tjbdybj from zs_ss_wxdcdybj where ksbh=a.ksbh)";
			// The inner join keeps only students who also appear in v_zs_ss_cjk.
			strSql+=" from zs_sbm a,v_zs_ss_cjk b where a.ksbh=b.ksbh";
			// Each filter is added only when its value is non-empty, so a placeholder selection
			// widens the result.
			if(drpYear.SelectedValue!="")
				strSql=strSql+" and a.nd='"+SqlText(drpYear.SelectedValue)+"'";
			if(drpCollege.SelectedValue!="")
				strSql=strSql+" and a.yxsm='"+SqlText(drpCollege.SelectedValue)+"'";
			if(drpMajor.SelectedValue!="")
				strSql=strSql+" and a.bkzydm='"+SqlText(drpMajor.SelectedValue)+"'";
			strSql+=" and isnull(a.dcbj,'0')='1'";
			if(txtExamineeSearch.Text.Trim()!="")
				strSql=strSql+" and (a.ksbh='"+SqlText(txtExamineeSearch.Text)+"' or a.xm='"+SqlText(txtExamineeSearch.Text)+"')";
			return strSql; 
		}

		private static string SqlText(string value)
		{
			// Doubles single quotes so a value stays inside its quoted SQL literal, for example
			// O'Neil becomes O''Neil. Null comes back null, which concatenates as an empty string.
			return value==null?null:value.Replace("'","''");
		}
		#endregion

		#region dgData_ItemCreated
		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			// Header, footer and pager items have negative indexes, so only data rows get the
			// hover colouring.
			if(e.Item.ItemIndex>=0)
			{
				e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#CBD5FF';");
				e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");
			}
		}
		#endregion dgData_ItemCreated

		#region Web 窗体设计器生成的代码
		/// <summary>
		/// InitializeComponent wires the event handlers before base initialisation continues, so
		/// they are attached before Load and the postback events fire.
		/// </summary>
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
			this.Image1.ServerClick += new System.Web.UI.ImageClickEventHandler(this.Image1_ServerClick);
			this.drpYear.SelectedIndexChanged += new System.EventHandler(this.drpnd_SelectedIndexChanged);
			this.drpCollege.SelectedIndexChanged += new System.EventHandler(this.drpyx_SelectedIndexChanged);
			this.drpMajor.SelectedIndexChanged += new System.EventHandler(this.drpzy_SelectedIndexChanged);
			this.Linkbutton1.Click += new System.EventHandler(this.Linkbutton1_Click);
			this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
			this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
			this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
			this.dgData.CancelCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_CancelCommand);
			this.dgData.EditCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_EditCommand);
			this.dgData.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.dgData_SortCommand);
			this.dgData.UpdateCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_UpdateCommand);
			this.dgData.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemDataBound);
			this.pager.PageChanged += new Wuqi.Webdiyer.PageChangedEventHandler(this.pager_PageChanged);
			this.Linkbutton2.Click += new System.EventHandler(this.Linkbutton2_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// Converts the grid's 0-based index to the 1-based number kept in session.
			Session["PagePKstjwxdccl_ss"]=e.NewPageIndex+1;
			BindData();
		}

		private void Image3_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			BindData();
		}

		private void drpyx_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Rebinding the majors resets them to the placeholder, so the refreshed grid shows the
			// whole new college.
			BindZy();
			BindData();
		}

		private void drpzy_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			BindData();
		}

		private void drpnd_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Colleges are rebound first because the major list depends on the college just
			// selected.
			BindYx();
			BindZy();
		}

		private void pager_PageChanged(object src, Wuqi.Webdiyer.PageChangedEventArgs e)
		{
			// The pager's index is already 1-based, so it is stored unchanged.
			Session["PagePKstjwxdccl_ss"]=e.NewPageIndex;
			BindData();

		}

		private void dgData_SortCommand(object source,  System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
		{
			// Clears any arrow from every header so that only the active sort column shows one.
			for(int n=0;n<dgData.Columns.Count;n++)
				dgData.Columns[n].HeaderText=dgData.Columns[n].HeaderText.Replace("<img src='../images/down_arrow.gif' border=0>","").Replace("<img src='../images/up_arrow.gif' border=0>","");

			// Clicking the column already sorted ascending switches it to descending, for example
			// "zf" becomes "zf desc". A third click no longer matches "zf desc", so the sort goes
			// back to "zf" ascending.
			if(Tools.IsNull(Session["SortPKstjwxdccl_ss"],"").ToString()==e.SortExpression)
			{
				Session["SortPKstjwxdccl_ss"]=Session["SortPKstjwxdccl_ss"]+" desc";
				for(int n=0;n<dgData.Columns.Count;n++)
					if(dgData.Columns[n].SortExpression==e.SortExpression)
					{
						dgData.Columns[n].HeaderText=dgData.Columns[n].HeaderText+"<img src='../images/down_arrow.gif' border=0>";
						break;
					}
			}
			else
			{
				Session["SortPKstjwxdccl_ss"]=e.SortExpression;
				for(int n=0;n<dgData.Columns.Count;n++)
					if(dgData.Columns[n].SortExpression==e.SortExpression)
					{
						dgData.Columns[n].HeaderText=dgData.Columns[n].HeaderText+"<img src='../images/up_arrow.gif' border=0>";
						break;
					}
			}
			this.BindData();
		}
		private string GetChkID()
		{
			int i=0;
			string chkid="";
			
			for(i=0;i<dgData.Items.Count;i++)
			{
				DataGridItem di=this.dgData.Items[i];
				CheckBox ck=(CheckBox)di.FindControl("chkSel");
				if(ck.Checked==true)
				{
					chkid=chkid+di.Cells[1].Text+",";
				}
			}
			if(chkid!="")
				chkid=chkid.Substring(0,chkid.Length-1);
	
			return chkid;
		}


		private void Image1_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			BindData();
		}

		#region rdoN_CheckedChanged
		private void rdoN_CheckedChanged(object sender, System.EventArgs e)
		{
			Linkbutton1.Visible=false;
			BindData();
		}
		#endregion

		#region rdoY_CheckedChanged
		private void rdoY_CheckedChanged(object sender, System.EventArgs e)
		{
			Linkbutton1.Visible=true;
			BindData();
		}
		#endregion
		#region Linkbutton1_Click
		private void Linkbutton1_Click(object sender, System.EventArgs e)
		{
			// The chosen year is passed to the print page through Session["zsnd"].
			Session["zsnd"]=drpYear.SelectedValue;
			// Options "1" to "6" each open their own print page in a new window; any other value
			// opens nothing. Every script uses key "1", so only one popup is registered per
			// postback.
			switch(drpdyList.SelectedValue)
			{
				case "1":
					Page.RegisterStartupScript("1","<script language=javascript>window.open('dyyjdjb_print_ss.aspx')</script>");
					break;
				case "2":
					Page.RegisterStartupScript("1","<script language=javascript>window.open('dydzbq8_print_ss.aspx')</script>");
					break;
				case "3":
					Page.RegisterStartupScript("1","<script language=javascript>window.open('dydzbq3_print_ss.aspx')</script>");
					break;
				case "4":
					Page.RegisterStartupScript("1","<script language=javascript>window.open('dyjyjjd_print_ss.aspx')</script>");
					break;
				case "5":
					Page.RegisterStartupScript("1","<script language=javascript>window.open('dywbjtjb_print_ss.aspx')</script>");
					break;
				case "6":
					Page.RegisterStartupScript("1","<script language=javascript>window.open('dyjssjkmczqd_print_ss.aspx')</script>");
					break;
			}
			
		}
		#endregion


		#region btnSave_Click
		private void btnSave_Click(object sender, System.EventArgs e)
		{
			Comm comm=new Comm();
			// Only rows on the current grid page are saved.
			foreach(DataGridItem obj in dgData.Items)
			{
				DropDownList drpbj=(DropDownList)obj.FindControl("drpbj");
				DropDownList drpbj1=(DropDownList)obj.FindControl("drpbj1");
				string ksbh="";
				int count=0;
				ksbh=obj.Cells[1].Text;
				// Rows without both dropdowns, such as a row in edit mode, are skipped.
				if(drpbj!=null && drpbj1!=null)
				{
					// Counts first so an existing flag row is updated and a missing one is
					// inserted.
					count=int.Parse(comm.ExecuteScalar("select count(ksbh) from zs_ss_wxdcdybj where ksbh='"+SqlText(ksbh)+"'").ToString());
					if(count>0)
						comm.ExecuteSql("Update zs_ss_wxdcdybj set sjdybj='"+SqlText(drpbj.SelectedValue)+"',tjbdybj='"+SqlText(drpbj1.SelectedValue)+"' where ksbh='"+SqlText(ksbh.ToString())+"'");
					else
						comm.ExecuteSql("Insert Into zs_ss_wxdcdybj Select '"+SqlText(ksbh)+"','"+SqlText(drpbj.SelectedValue)+"','"+SqlText(drpbj1.SelectedValue)+"'");
					
				}
			}
			// The message is shown after the loop finishes, even when no row had dropdowns.
			PageCtrl.ShowMessage(this, "保存成功!");
		}
		#endregion


		private void dgData_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{

			// FindControl returns null for controls that the item's template lacks, and the checks
			// below use that to tell display rows from the edit row. Header and footer items match
			// neither check.
			DropDownList drpbj=(DropDownList)e.Item.FindControl("drpbj");
			DropDownList drpbj1=(DropDownList)e.Item.FindControl("drpbj1");
			DropDownList drpbj_edit=(DropDownList)e.Item.FindControl("drpbj_edit");
			DropDownList drpbj1_eidt=(DropDownList)e.Item.FindControl("drpbj1_eidt");
			Label lblbz=(Label)e.Item.FindControl("lblbz");
			Label lblbz1=(Label)e.Item.FindControl("lblbz1");
			Label lblsjdybj=(Label)e.Item.FindControl("lblsjdybj");
			Label lbltjbdybj=(Label)e.Item.FindControl("lbltjbdybj");
			if(drpbj!=null && drpbj1!=null)
			{
				// Display rows show the stored flags read-only, using the hidden label values;
				// lblsjdybj and lbltjbdybj must exist in both templates.
				PageCtrl.SetDrpValue(drpbj,lblsjdybj.Text);
				PageCtrl.SetDrpValue(drpbj1,lbltjbdybj.Text);
				drpbj.Enabled=false;
				drpbj1.Enabled=false;
			}

			if(drpbj_edit!=null && drpbj1_eidt!=null)
			{
				PageCtrl.SetDrpValue(drpbj_edit,lblsjdybj.Text);
				PageCtrl.SetDrpValue(drpbj1_eidt,lbltjbdybj.Text);
				// In the edit row, each flag can be changed only when that student's bz or bz1
				// label is non-empty, that is, '是'.
				if(lblbz.Text=="")
					drpbj_edit.Enabled=false;
				else
					drpbj_edit.Enabled=true;
				if(lblbz1.Text=="")
					drpbj1_eidt.Enabled=false;
				else
					drpbj1_eidt.Enabled=true;
			}
		}

		#region Edit CRUD
		private void dgData_EditCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			// Setting the index and rebinding renders that row with its edit template.
			dgData.EditItemIndex=e.Item.ItemIndex;
			BindData();
		}
		private void dgData_CancelCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			dgData.EditItemIndex=-1;
			BindData();
		}

		private void dgData_UpdateCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			Label lblksbh=null;
			DropDownList m_drp,m_drp1;
			if(dgData.EditItemIndex>=0)
			{
				// Returns without saving when the item index is outside the rendered rows.
				if(e.Item.ItemIndex<0 || e.Item.ItemIndex>=dgData.Items.Count)
					return;
				m_drp=(DropDownList)e.Item.FindControl("drpbj_edit");
				m_drp1=(DropDownList)e.Item.FindControl("drpbj1_eidt");
				lblksbh=(Label)e.Item.FindControl("lblksbh");
			}
			else
			{
				m_drp=(DropDownList)e.Item.FindControl("drpbj");
				m_drp1=(DropDownList)e.Item.FindControl("drpbj1");
				lblksbh=(Label)e.Item.FindControl("lblksbh");
			}
			try
			{
				// Writes only while a row is in edit mode, updating or inserting that student's
				// flag row.
				if(dgData.EditItemIndex>=0)
					if(new Comm().ExecuteScalar("select count(ksbh) from zs_ss_wxdcdybj where ksbh='"+SqlText(lblksbh.Text)+"'").ToString()!="0")
						new Comm().ExecuteSql("Update zs_ss_wxdcdybj set sjdybj='"+SqlText(m_drp.SelectedValue)+"',tjbdybj='"+SqlText(m_drp1.SelectedValue)+"' where ksbh='"+SqlText(lblksbh.Text)+"'");
					else
						new Comm().ExecuteSql("Insert Into zs_ss_wxdcdybj select '"+SqlText(lblksbh.Text)+"','"+SqlText(m_drp.SelectedValue)+"','"+SqlText(m_drp1.SelectedValue)+"'");
			}
			catch
			{
				// On failure the method returns before EditItemIndex is reset, so the row stays in
				// edit mode.
				PageCtrl.ShowMessage(this,"修改出错,请联系管理员");
				return;
			}
			// On success the grid leaves edit mode and rebinds to show the saved values.
			dgData.EditItemIndex=-1;
			BindData();
		}
		#endregion


		#region Linkbutton2_Click
		private void Linkbutton2_Click(object sender, System.EventArgs e)
		{
			// With rdoReceivedTime checked, sjdybj is set to '1' for students whose bz is '是';
			// otherwise tjbdybj is set for students whose bz1 is '是'.
			if(rdoReceivedTime.Checked)
			{
				// Re-running BuildSql marks every student matching the current filters, not only
				// the rows on the visible page.
				DataSet ds=new Comm().GetList(BuildSql());
				int i=0;
				for(int j=0;j<ds.Tables[0].Rows.Count;j++)
					if(ds.Tables[0].Rows[j]["bz"].ToString()=="是")
				{
					i=int.Parse(new Comm().ExecuteScalar("select count(ksbh) from zs_ss_wxdcdybj where ksbh='"+SqlText(ds.Tables[0].Rows[j]["ksbh"].ToString())+"'").ToString());
					if(i>0)
						new Comm().ExecuteSql("Update zs_ss_wxdcdybj set sjdybj='1' where ksbh='"+SqlText(ds.Tables[0].Rows[j]["ksbh"].ToString())+"'");
					else
						new Comm().ExecuteSql("Insert Into zs_ss_wxdcdybj Select '"+SqlText(ds.Tables[0].Rows[j]["ksbh"].ToString())+"','1',null");
				}

			}
			else
			{
				DataSet ds=new Comm().GetList(BuildSql());
				int i=0;
				for(int j=0;j<ds.Tables[0].Rows.Count;j++)
					if(ds.Tables[0].Rows[j]["bz1"].ToString()=="是")
					{
						i=int.Parse(new Comm().ExecuteScalar("select count(ksbh) from zs_ss_wxdcdybj where ksbh='"+SqlText(ds.Tables[0].Rows[j]["ksbh"].ToString())+"'").ToString());
						if(i>0)
							new Comm().ExecuteSql("Update zs_ss_wxdcdybj set tjbdybj='1' where ksbh='"+SqlText(ds.Tables[0].Rows[j]["ksbh"].ToString())+"'");
						else
							new Comm().ExecuteSql("Insert Into zs_ss_wxdcdybj Select '"+SqlText(ds.Tables[0].Rows[j]["ksbh"].ToString())+"',null,'1'");
					}
			}
			// Rebinds so the grid shows the new flags before the success message appears.
			BindData();
			PageCtrl.ShowMessage(this, "标记成功!");
		}
		#endregion


	}
}
