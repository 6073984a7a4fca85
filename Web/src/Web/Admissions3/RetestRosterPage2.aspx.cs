/*
 * Shows a paged, sortable grid of applicants for one year, filtered by college, major, exam mode
 * and a pair of radio buttons, and exports the same rows to a dBase file. The drop-downs are
 * filled in the order year, college, major, because each later query reads the earlier list's
 * selected value. BindData rebuilds the whole query on every filter, paging or sort event and
 * saves it in Session["sql"]. It restores the page number and sort expression from the session
 * keys PageFsmdcx_ss and SortFsmdcx_ss, so both survive postbacks. The print button stores a
 * roster title in Session["fskslx"] and opens StudentSheetPrintPage.aspx in a new window.
 */
namespace Web.Admissions3
{
	using System;
	using System.Data;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using Wuqi.Webdiyer;
	using Admissions5.SystemFramework;
	using Admissions5.Component;
	
	using System.Web.UI;

	/// <summary>
	/// Page code-behind whose controls are wired to handlers in InitializeComponent, which runs
	/// from OnInit before the Load event fires.
	/// </summary>
	public class RetestRosterPage2 : System.Web.UI.Page 
	{
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected System.Web.UI.HtmlControls.HtmlInputImage Image3;
		protected System.Web.UI.WebControls.DropDownList CollegeDropDown;
		protected System.Web.UI.WebControls.DropDownList MajorDropDown;
		protected System.Web.UI.WebControls.LinkButton cmdRefresh;
		protected System.Web.UI.HtmlControls.HtmlInputImage Image2;
		protected System.Web.UI.WebControls.TextBox txtbszf;
		protected System.Web.UI.WebControls.TextBox txtbsxs;
		protected System.Web.UI.WebControls.TextBox txtmszf;
		protected System.Web.UI.WebControls.TextBox txtmsxs;
		protected System.Web.UI.WebControls.TextBox txtzsfs;
		protected System.Web.UI.WebControls.TextBox txtkyzff;
		protected System.Web.UI.WebControls.TextBox txtkyxss;
		protected System.Web.UI.WebControls.TextBox txtkyzf;
		protected System.Web.UI.WebControls.TextBox txtkyxs;
		protected System.Web.UI.WebControls.TextBox txttlxss;
		protected System.Web.UI.WebControls.TextBox txtbzz;
		protected System.Web.UI.WebControls.TextBox txttlxs;
		protected System.Web.UI.WebControls.TextBox txtbz;
		protected System.Web.UI.WebControls.Button btnGx;
		protected System.Web.UI.WebControls.TextBox txttlzf;
		protected Wuqi.Webdiyer.AspNetPager pager1;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		/// <summary>
		/// The pager drives the grid. Its page index is 1-based and kept in
		/// Session["PageFsmdcx_ss"], while dgData uses the same value minus one.
		/// </summary>
		protected Wuqi.Webdiyer.AspNetPager pager;
		protected System.Web.UI.WebControls.DropDownList YearDropDown;
		protected System.Web.UI.WebControls.CheckBox chksftms;
		protected System.Web.UI.WebControls.DropDownList ExamMethodDropDown;
		protected System.Web.UI.WebControls.LinkButton lnkToExcel;
		protected System.Web.UI.WebControls.RadioButton AdjustmentRadio;
		protected System.Web.UI.WebControls.RadioButton FirstChoiceRadio;
		protected System.Web.UI.WebControls.LinkButton cmdPint;
	
		/// <summary>
		/// Lists and grid are built only on the first request. On postbacks the controls keep their
		/// items and selections through view state, and each event handler rebinds the grid itself,
		/// so binding here as well would reset the user's choices.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			if (!this.Page.IsPostBack)
			{  
				BindDrop();
				BindData();
			}
		}

		/// <summary>
		/// Doubles every single quote so the value can sit inside a quoted SQL literal, and turns
		/// null into an empty string. For example, O'Neil becomes O''Neil.
		/// </summary>
		private static string SqlText(string value)
		{
			return value==null ? "" : value.Replace("'","''");
		}
			
		#region 绑定下拉框
		/// <summary>
		/// Order matters: BindYx reads YearDropDown.SelectedValue, and BindZy reads
		/// CollegeDropDown.SelectedValue. Swapping these calls would bind colleges or majors for a
		/// stale or empty selection.
		/// </summary>
		private void BindDrop()
		{
			//绑定年度
			BindNd();
			//绑定院系
			BindYx();
			//绑定专业
			BindZy();
			//绑定考生方式
			this.ExamMethodDropDown.DataSource =new Admissions5.Component.Comm().GetList("select ksfsm,ksfs from dm_ksfs");
			this.ExamMethodDropDown.DataTextField = "ksfs";
			this.ExamMethodDropDown.DataValueField = "ksfsm";
			this.ExamMethodDropDown.DataBind();
			// The blank first item has an empty value, which BindData treats as "no exam-mode
			// filter".
			this.ExamMethodDropDown.Items.Insert(0,new ListItem("--请选择--",""));
		}
		private void BindNd()
		{
			// Years come from the union of two tables, sorted newest first. With no blank item,
			// the newest year is selected by default and a year is always chosen.
			YearDropDown.DataSource =new Admissions5.Component.Comm().GetList("select distinct nd from zs_sbm union select zsnd from zs_dwxx order by nd desc").Tables[0].DefaultView;
			YearDropDown.DataTextField = "nd";
			YearDropDown.DataValueField = "nd";
			YearDropDown.DataBind();
		}
		private void BindYx()
		{
			// Session["Zsgl_LoginUserYx"] must be set before this page runs, because ToString is
			// called on it directly. A non-empty value limits colleges to those matching it as a
			// LIKE pattern.
			if(Session["Zsgl_LoginUserYx"].ToString()!="")
			{
				CollegeDropDown.DataSource = new Admissions5.Component.Comm().GetList("select * from zs_ss_yxsh where yxsh like '"+SqlText(Session["Zsgl_LoginUserYx"].ToString())+"' and nd='"+SqlText(YearDropDown.SelectedValue)+"' order by yxsh").Tables[0].DefaultView;
				CollegeDropDown.DataTextField = "yxmc";
				CollegeDropDown.DataValueField = "yxsh";
				CollegeDropDown.DataBind();
			}
			else
			{
				CollegeDropDown.DataSource = new Admissions5.Component.Comm().GetList("select * from zs_ss_yxsh where nd='"+SqlText(YearDropDown.SelectedValue)+"' order by yxsh").Tables[0].DefaultView;
				CollegeDropDown.DataTextField = "yxmc";
				CollegeDropDown.DataValueField = "yxsh";
				CollegeDropDown.DataBind();
			}
			// Only users with no college restriction get the blank item. A restricted user
			// therefore always has a real college selected, so BindData always filters by it.
			if(Session["Zsgl_LoginUserYx"].ToString()=="")
				CollegeDropDown.Items.Insert(0,new ListItem("--请选择--",""));
		}
		private void BindZy()
		{
			// Majors are limited to the selected year and college. The blank item added after
			// binding stands for "no major filter" in BindData.
			MajorDropDown.DataSource =new Admissions5.Component.Comm().GetList("select zydm,zymc from zs_ss_zydm where nd='"+SqlText(YearDropDown.SelectedValue)+"' and yxsh='"+SqlText(CollegeDropDown.SelectedValue)+"' order by zydm").Tables[0].DefaultView;
			MajorDropDown.DataTextField = "zymc";
			MajorDropDown.DataValueField = "zydm";
			MajorDropDown.DataBind();
			MajorDropDown.Items.Insert(0,new ListItem("--请选择--",""));
		}
		#endregion

		#region 绑定表格
		private void BindData()
		{
			// First half of the union: applicants in the chosen year flagged fsbj='1',
			// for every exam mode except '22'. The second half adds mode '22' applicants with no
			// fsbj condition, so the two halves never overlap on exam mode.
			string strSql="select * from((select a.ksbh,'<a href=# onclick=javascript:window.open(''../fsgl/ksbmxx_ss.aspx?id='+a.bmh+'&Action=view'','''','''') >'";
			strSql+="+replace(replace(replace(replace(replace(xm,'&','&amp;'),'<','&lt;'),'>','&gt;'),'\"','&quot;'),'''','&#39;')+'</a>' xm,case when xbm='1' then '男' when xbm='2' then '女' end xb,yxsm,bkzydm,";
			strSql+="mz=(select mz from dm_mz where mzm=a.mzm),";
			strSql+="hkszd=(select dmmc from dm_jg where dm=a.hkszdm),";
			strSql+="zzmm=(select zzmm from dm_zzmm where zzmmm=a.zzmmm),";
			strSql+="ksly=(select ksly from dm_ksly where kslym=a.kslym),";
			strSql+="xsmc=(select xsmc from py_xs where xsbh=a.yxsm),";
			strSql+="bkzy=(select mc from py_zy where zydm=a.bkzydm),";
			strSql+="yjfx=(select yjfxmc from zs_ss_yjfx where yxsh=a.yxsm and zydm=a.bkzydm and yjfxm=a.yjfxm),";
			strSql+="ksfs=(select ksfs from dm_ksfs where ksfsm=a.ksfsm),";
			strSql+="byyx=(select yxmc from dm_gdyxdw where yxdm=a.bydwm),";
			strSql+="byzymc,xl=(select xl from dm_zhxl where xlm=a.xlm),";
			strSql+="xw=(select xw from dm_zhxw where xwm=a.xwm),xxgzdw,";
			strSql+="b.zzllcj zzll,b.wgycj wgy,b.ywk1cj ywk1,b.ywk2cj ywk2,b.zf, ";
			// px and px1 differ between the two halves. Here px is '1' and px1 is the last five
			// characters of ksbh; in the second half px is '0' and px1 is '1' plus the last four.
			// For example, a ksbh ending 98765 gives '98765' here and '18765' there.
			strSql+="'1' px,right(a.ksbh,5) px1,a.ksfsm,a.xlm,a.kslym,a.xm as xm1,";
			strSql+="a.zxjh,bklb=(select bklb from dm_bklbm where bklbm=a.bklbm) ,a.zzllmc,a.wgymc,a.ywk1mc,a.ywk2mc,case when a.ssmzbj='1' and a.kslym='5' then '应少' when a.ssmzbj='1' and a.kslym<>'05'  then '双少' else '' end bz ";
			strSql+=" from zs_sbm a,v_zs_ss_cjk b ";
			// *= is the legacy SQL Server outer join. It keeps every zs_sbm row even without a
			// matching score row, leaving zzll, wgy, ywk1, ywk2 and zf null. The year and fsbj
			// conditions apply only to this half.
			strSql+="where a.ksbh*=b.ksbh and a.nd='"+SqlText(YearDropDown.SelectedValue)+"'  and a.fsbj='1'";
			
			if(CollegeDropDown.SelectedValue!="")
				strSql=strSql+" and a.yxsm='"+SqlText(CollegeDropDown.SelectedValue)+"'";
			if(MajorDropDown.SelectedValue!="")
				strSql=strSql+" and a.bkzydm='"+SqlText(MajorDropDown.SelectedValue)+"'";
			if(ExamMethodDropDown.SelectedValue!="")
				strSql=strSql+" and a.ksfsm='"+SqlText(ExamMethodDropDown.SelectedValue)+"'";
			// The = and != comparisons need the zs_dwxx subquery to return a single value. When
			// neither radio button is checked, no condition on bkdwdm is added.
			if(FirstChoiceRadio.Checked)
			    strSql+=" and a.bkdwdm=(select dwdm from zs_dwxx)";
			if(AdjustmentRadio.Checked)
			    strSql+=" and a.bkdwdm!=(select dwdm from zs_dwxx)";
			
			// Closes the first parenthesised select. Every filter above must be appended before
			// this line.
			strSql+=" and a.ksfsm<>'22')";
			
			strSql+=" union ";
			strSql+="(select a.ksbh,'<a href=# onclick=javascript:window.open(''../fsgl/ksbmxx_ss.aspx?id='+a.bmh+'&Action=view'','''','''') >'";
			strSql+="+replace(replace(replace(replace(replace(xm,'&','&amp;'),'<','&lt;'),'>','&gt;'),'\"','&quot;'),'''','&#39;')+'</a>' xm,case when xbm='1' then '男' when xbm='2' then '女' end xb,yxsm,bkzydm,";
			strSql+="mz=(select mz from dm_mz where mzm=a.mzm),";
			strSql+="hkszd=(select dmmc from dm_jg where dm=a.hkszdm),";
			strSql+="zzmm=(select zzmm from dm_zzmm where zzmmm=a.zzmmm),";
			strSql+="ksly=(select ksly from dm_ksly where kslym=a.kslym),";
			strSql+="xsmc=(select xsmc from py_xs where xsbh=a.yxsm),";
			strSql+="bkzy=(select mc from py_zy where zydm=a.bkzydm),";
			strSql+="yjfx=(select yjfxmc from zs_ss_yjfx where yxsh=a.yxsm and zydm=a.bkzydm and yjfxm=a.yjfxm),";
			strSql+="ksfs=(select ksfs from dm_ksfs where ksfsm=a.ksfsm),";
			strSql+="byyx=(select yxmc from dm_gdyxdw where yxdm=a.bydwm),";
			strSql+="byzymc,xl=(select xl from dm_zhxl where xlm=a.xlm),";
			strSql+="xw=(select xw from dm_zhxw where xwm=a.xwm),xxgzdw,";
			strSql+="b.zzllcj zzll,b.wgycj wgy,b.ywk1cj ywk1,b.ywk2cj ywk2,b.zf,";
			strSql+="'0' px,'1'+right(a.ksbh,4) px1,a.ksfsm,a.xlm,a.kslym,a.xm as xm1,";
			strSql+="a.zxjh,bklb=(select bklb from dm_bklbm where bklbm=a.bklbm),a.zzllmc,a.wgymc,a.ywk1mc,a.ywk2mc,case when a.ssmzbj='1' and a.kslym='5' then '应少' when a.ssmzbj='1' and a.kslym<>'05'  then '双少' else '' end bz  ";
			strSql+=" from zs_sbm a,v_zs_ss_cjk b ";
			// This half has no year condition yet; the year is appended at the end together with
			// the mode '22' restriction.
			strSql+="where a.ksbh*=b.ksbh ";
			
			if(CollegeDropDown.SelectedValue!="")
				strSql=strSql+" and a.yxsm='"+SqlText(CollegeDropDown.SelectedValue)+"'";
			if(MajorDropDown.SelectedValue!="")
				strSql=strSql+" and a.bkzydm='"+SqlText(MajorDropDown.SelectedValue)+"'";
			if(ExamMethodDropDown.SelectedValue!="")
				strSql=strSql+" and a.ksfsm='"+SqlText(ExamMethodDropDown.SelectedValue)+"'";
			if(FirstChoiceRadio.Checked)
			    strSql+=" and a.bkdwdm=(select dwdm from zs_dwxx)";
			if(AdjustmentRadio.Checked)
			    strSql+=" and a.bkdwdm!=(select dwdm from zs_dwxx)";
			
			// Closes both halves and the derived table c. The trailing "where 1=1" adds no
			// condition.
			strSql+=" and a.nd='"+SqlText(YearDropDown.SelectedValue)+"' and  a.ksfsm='22')) c where 1=1";
			// Default order is college, then major, then total score from highest. A non-empty
			// sort expression from the session, applied to the DataView below, replaces this
			// order.
			strSql+="  order by  c.yxsm,c.bkzydm,c.zf desc";

			// Saves the exact query text behind the current grid, refreshed on every bind.
			Session.Add("sql",strSql);

			DataSet ds =new Admissions5.Component.Comm().GetList(strSql);
			// Grid and pager page sizes must match, or pager page numbers would point at different
			// grid pages.
			dgData.PageSize=15;
			pager.PageSize=15;
			//总记录数
			pager.RecordCount =ds.Tables[0].Rows.Count;
			//当前页
			pager.CurrentPageIndex = int.Parse(Tools.IsNull(Session["PageFsmdcx_ss"],"1").ToString());
			//设置自定义按钮内容
			pager.CustomInfoText ="记录总数：<font color='blue'><b>"+pager.RecordCount.ToString()+"</b></font>";
			pager.CustomInfoText +=" 总页数：<font color='blue'><b>"+pager.PageCount.ToString()+"</b></font>";
			pager.CustomInfoText +=" 当前页：<font color='red'><b>"+pager.CurrentPageIndex.ToString()+"</b></font>";
			pager.CustomInfoText +=" 每页：<font color='blue'><b>"+pager.PageSize.ToString()+"</b></font>条记录";
			// An empty sort string leaves rows in the SQL order. After a column is clicked twice
			// the value is, for example, "zf desc".
			ds.Tables[0].DefaultView.Sort=Tools.IsNull(Session["SortFsmdcx_ss"],"").ToString();
			// The session holds a 1-based page number, so one is subtracted for the grid. With no
			// saved value the default "1" gives index 0.
			dgData.CurrentPageIndex=int.Parse(Tools.IsNull(Session["PageFsmdcx_ss"],"1").ToString())-1;
			dgData.DataSource=ds.Tables[0].DefaultView;
			try
			{
				dgData.DataBind();
			}
			catch
			{
				// If the saved page no longer exists, DataBind throws and the grid falls back to
				// its last page. For example, page 5 was saved but the new filter yields only two
				// pages.
				dgData.CurrentPageIndex=dgData.PageCount-1;
				dgData.DataBind();
			}
		}
		#endregion

		//鼠标在tem上时
		private void dgData_ItemCreated(object sender, DataGridItemEventArgs e)
		{
			// Header, footer and pager rows have ItemIndex -1, so only data rows get the hover
			// colour.
			if(e.Item.ItemIndex>=0)
			{
				e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#CBD5FF';"); 
				e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");
			}
		}

		private void dgData_PageIndexChanged(object source, DataGridPageChangedEventArgs e)
		{
			// The grid's NewPageIndex is 0-based, so one is added to match the 1-based value
			// stored by pager_PageChanged.
			Session["PageFsmdcx_ss"]=e.NewPageIndex+1;
			BindData();
		}

		private void cmdRefresh_Click(object sender, System.EventArgs e)
		{
			// Reloads the page with a plain GET, so IsPostBack is false and all lists and the grid
			// are rebuilt. The saved page and sort in the session are kept.
			Response.Write("<script>location.href='"+Request.CurrentExecutionFilePath+"'</script>");
		}

		private void Image3_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			BindData();
		}

		private void CollegeDropDown_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Majors are rebound first so the major list belongs to the new college and returns to
			// the blank item before the grid is queried.
			BindZy();
			BindData();
		}

		private void MajorDropDown_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			BindData();
		}

		private void pager_PageChanged(object src, Wuqi.Webdiyer.PageChangedEventArgs e)
		{
			// The pager's index is already 1-based and is stored unchanged.
			Session["PageFsmdcx_ss"]=e.NewPageIndex;
			BindData();
		}

		private void dgData_SortCommand(object source, DataGridSortCommandEventArgs e)
		{
			// Removes any arrow image from every header before one is added back to the clicked
			// column.
			for(int i=0;i<dgData.Columns.Count;i++)
				dgData.Columns[i].HeaderText=dgData.Columns[i].HeaderText.Replace("<img src='../images/down_arrow.gif' border=0>","").Replace("<img src='../images/up_arrow.gif' border=0>","");
			// Clicking the same column toggles direction. A first click on zf stores "zf" with an
			// up arrow; a second click stores "zf desc" with a down arrow. A third click no longer
			// matches "zf", so it goes back to "zf".
			if(Tools.IsNull(Session["SortFsmdcx_ss"],"").ToString()==e.SortExpression)
			{
				Session["SortFsmdcx_ss"] = Session["SortFsmdcx_ss"]+" desc";
				for(int i=0;i<dgData.Columns.Count;i++)
					if(dgData.Columns[i].SortExpression==e.SortExpression)
					{
						dgData.Columns[i].HeaderText=dgData.Columns[i].HeaderText+"<img src='../images/down_arrow.gif' border=0>";
						break;
					}
			}
			else 
			{
				Session["SortFsmdcx_ss"] = e.SortExpression;
				for(int i=0;i<dgData.Columns.Count;i++)
					if(dgData.Columns[i].SortExpression==e.SortExpression)
					{
						dgData.Columns[i].HeaderText=dgData.Columns[i].HeaderText+"<img src='../images/up_arrow.gif' border=0>";
						break;
					}
			}
			BindData();
		}

		private void YearDropDown_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Colleges are rebound before majors because BindZy reads the newly selected college.
			BindYx();
			BindZy();
			BindData();
		}

		private void rdo3_CheckedChanged(object sender, System.EventArgs e)
		{
			BindData();
		}

		private void rdo4_CheckedChanged(object sender, System.EventArgs e)
		{
			BindData();
		}

		private void cmdPint_Click(object sender, System.EventArgs e)
		{
			// Rebinding first refreshes Session["sql"] from the current filters before the print
			// window opens. A roster type must be chosen before anything is opened.
			BindData();
			if(!FirstChoiceRadio.Checked && !AdjustmentRadio.Checked)
				PageCtrl.ShowMessage(this,"请选择复试考生类型！");
			else
			{
				if(FirstChoiceRadio.Checked)
					Session["fskslx"]="复试考生一志愿名册";
				else
					Session["fskslx"]="复试考生调剂名册";
				// Runs when the page reaches the browser and opens the print page in a new window.
				// Registering the same key twice in one request adds the script only once.
				this.Page.RegisterStartupScript("1","<script language=javascript>window.open('StudentSheetPrintPage.aspx')</script>");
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
            this.YearDropDown.SelectedIndexChanged += new System.EventHandler(this.YearDropDown_SelectedIndexChanged);
            this.CollegeDropDown.SelectedIndexChanged += new System.EventHandler(this.CollegeDropDown_SelectedIndexChanged);
            this.lnkToExcel.Click += new System.EventHandler(this.lnkToExcel_Click);
            this.cmdPint.Click += new System.EventHandler(this.cmdPint_Click);
            this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
            this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
            this.dgData.EditCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_EditCommand);
            this.dgData.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.dgData_SortCommand);
            this.pager.PageChanged += new Wuqi.Webdiyer.PageChangedEventHandler(this.pager_PageChanged);
            this.Image3.ServerClick += new System.Web.UI.ImageClickEventHandler(this.Image3_ServerClick);
            this.AdjustmentRadio.CheckedChanged += new System.EventHandler(this.AdjustmentRadio_CheckedChanged);
            this.FirstChoiceRadio.CheckedChanged += new System.EventHandler(this.FirstChoiceRadio_CheckedChanged);
            this.cmdRefresh.Click += new System.EventHandler(this.cmdRefresh_Click);
            this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void dgData_EditCommand(object source, DataGridCommandEventArgs e)
		{
		
		}

		/// <summary>
		/// Rebuilds BindData's query with the current filters, but returns plain a.xm and bmh
		/// instead of the HTML link. The saved sort and page are not applied. Every export writes
		/// the same file name, fsmd, under ../dbf.
		/// </summary>
		private void lnkToExcel_Click(object sender, System.EventArgs e)
		{
			string fileName="fsmd";
			
			string sql="";
			sql="select * from((select a.ksbh,a.bmh,";
			sql+=" a.xm,case when xbm='1' then '男' when xbm='2' then '女' end xb,yxsm,bkzydm,";
			sql+="mz=(select mz from dm_mz where mzm=a.mzm),";
			sql+="hkszd=(select dmmc from dm_jg where dm=a.hkszdm),";
			sql+="zzmm=(select zzmm from dm_zzmm where zzmmm=a.zzmmm),";
			sql+="ksly=(select ksly from dm_ksly where kslym=a.kslym),";
			sql+="xsmc=(select xsmc from py_xs where xsbh=a.yxsm),";
			sql+="bkzy=(select mc from py_zy where zydm=a.bkzydm),";
			sql+="yjfx=(select yjfxmc from zs_ss_yjfx where yxsh=a.yxsm and zydm=a.bkzydm and yjfxm=a.yjfxm),";
			sql+="ksfs=(select ksfs from dm_ksfs where ksfsm=a.ksfsm),";
			sql+="byyx=(select yxmc from dm_gdyxdw where yxdm=a.bydwm),";
			sql+="byzymc,xl=(select xl from dm_zhxl where xlm=a.xlm),";
			sql+="xw=(select xw from dm_zhxw where xwm=a.xwm),xxgzdw,";
			sql+="b.zzllcj zzll,b.wgycj wgy,b.ywk1cj ywk1,b.ywk2cj ywk2,b.zf, ";
			sql+="'1' px,right(a.ksbh,5) px1,a.ksfsm,a.xlm,a.kslym,a.xm as xm1,";
			sql+="a.zxjh,bklb=(select bklb from dm_bklbm where bklbm=a.bklbm) ,a.zzllmc,a.wgymc,a.ywk1mc,a.ywk2mc,case when a.ssmzbj='1' and a.kslym='5' then '应少' when a.ssmzbj='1' and a.kslym<>'05'  then '双少' else '' end bz ";
			sql+=" from zs_sbm a,v_zs_ss_cjk b ";
			sql+="where a.ksbh*=b.ksbh and a.nd='"+SqlText(YearDropDown.SelectedValue)+"'  and a.fsbj='1'";
			
			if(CollegeDropDown.SelectedValue!="")
				sql=sql+" and a.yxsm='"+SqlText(CollegeDropDown.SelectedValue)+"'";
			if(MajorDropDown.SelectedValue!="")
				sql=sql+" and a.bkzydm='"+SqlText(MajorDropDown.SelectedValue)+"'";
			if(ExamMethodDropDown.SelectedValue!="")
				sql=sql+" and a.ksfsm='"+SqlText(ExamMethodDropDown.SelectedValue)+"'";
			if(FirstChoiceRadio.Checked)
				sql+=" and a.bkdwdm=(select dwdm from zs_dwxx)";
			if(AdjustmentRadio.Checked)
				sql+=" and a.bkdwdm!=(select dwdm from zs_dwxx)";
			
			sql+=" and a.ksfsm<>'22')";
			
			sql+=" union ";
			sql+="(select a.ksbh,a.bmh,";
			sql+=" a.xm,case when xbm='1' then '男' when xbm='2' then '女' end xb,yxsm,bkzydm,";
			sql+="mz=(select mz from dm_mz where mzm=a.mzm),";
			sql+="hkszd=(select dmmc from dm_jg where dm=a.hkszdm),";
			sql+="zzmm=(select zzmm from dm_zzmm where zzmmm=a.zzmmm),";
			sql+="ksly=(select ksly from dm_ksly where kslym=a.kslym),";
			sql+="xsmc=(select xsmc from py_xs where xsbh=a.yxsm),";
			sql+="bkzy=(select mc from py_zy where zydm=a.bkzydm),";
			sql+="yjfx=(select yjfxmc from zs_ss_yjfx where yxsh=a.yxsm and zydm=a.bkzydm and yjfxm=a.yjfxm),";
			sql+="ksfs=(select ksfs from dm_ksfs where ksfsm=a.ksfsm),";
			sql+="byyx=(select yxmc from dm_gdyxdw where yxdm=a.bydwm),";
			sql+="byzymc,xl=(select xl from dm_zhxl where xlm=a.xlm),";
			sql+="xw=(select xw from dm_zhxw where xwm=a.xwm),xxgzdw,";
			sql+="b.zzllcj zzll,b.wgycj wgy,b.ywk1cj ywk1,b.ywk2cj ywk2,b.zf,";
			sql+="'0' px,'1'+right(a.ksbh,4) px1,a.ksfsm,a.xlm,a.kslym,a.xm as xm1,";
			sql+="a.zxjh,bklb=(select bklb from dm_bklbm where bklbm=a.bklbm),a.zzllmc,a.wgymc,a.ywk1mc,a.ywk2mc,case when a.ssmzbj='1' and a.kslym='5' then '应少' when a.ssmzbj='1' and a.kslym<>'05'  then '双少' else '' end bz  ";
			sql+=" from zs_sbm a,v_zs_ss_cjk b ";
			sql+="where a.ksbh*=b.ksbh ";
			
			if(CollegeDropDown.SelectedValue!="")
				sql=sql+" and a.yxsm='"+SqlText(CollegeDropDown.SelectedValue)+"'";
			if(MajorDropDown.SelectedValue!="")
				sql=sql+" and a.bkzydm='"+SqlText(MajorDropDown.SelectedValue)+"'";
			if(ExamMethodDropDown.SelectedValue!="")
				sql=sql+" and a.ksfsm='"+SqlText(ExamMethodDropDown.SelectedValue)+"'";
			if(FirstChoiceRadio.Checked)
				sql+=" and a.bkdwdm=(select dwdm from zs_dwxx)";
			if(AdjustmentRadio.Checked)
				sql+=" and a.bkdwdm!=(select dwdm from zs_dwxx)";
			
			sql+=" and a.nd='"+SqlText(YearDropDown.SelectedValue)+"' and  a.ksfsm='22')) c where 1=1";
			sql+="  order by  c.yxsm,c.bkzydm,c.zf desc";
		
			SystemFramework.DbFileMapDataSet xPort=new SystemFramework.DbFileMapDataSet(Server.MapPath("../dbf/"),fileName,SystemFramework.DbFileMapDataSet.TableType.Dbase);
			DataSet ds=new Admissions5.Component.Comm().GetList(sql);
			string fileURL="";
			// Convert's boolean result decides between opening ../dbf/fsmd.dbf in a new window and
			// showing an error message.
			if (xPort.Convert(ds)==true)
			{
				fileURL="../dbf/"+fileName+".dbf";
				Response.Write("<script language=javascript>window.open('"+fileURL+"')</script>");
			}
			else
				PageCtrl.ShowMessage(this,"导出失败，请联系管理员!");
			
		}

		/// <summary>
		/// Switching between first-choice and adjustment applicants reruns the query with the
		/// matching bkdwdm condition.
		/// </summary>
		private void FirstChoiceRadio_CheckedChanged(object sender, System.EventArgs e)
		{
			BindData();
		}

		/// <summary>
		/// Same rebind as FirstChoiceRadio_CheckedChanged, applying the != bkdwdm condition when
		/// this button is checked.
		/// </summary>
		private void AdjustmentRadio_CheckedChanged(object sender, System.EventArgs e)
		{
			BindData();
		}
		
	}
}
