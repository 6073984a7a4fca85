/*
 * Lists zs_sbm records for one year in a paged, sortable grid, and exports the confirmed ones to a
 * DBF file. On the first request it fills the year, college, major and exam-type lists, then binds
 * the grid. The year list drives the college list, and the two together drive the major list.
 * Every handler that changes the grid goes through BindData, which rebuilds the whole query from
 * the current control values. The page index and sort expression are kept in Session under
 * "fsxxqr_ss" and "fsxxqr_ss_sort". Each value placed into the SQL text passes through SqlText.
 */
using System;
using System.Data ;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Admissions5.Component; 
using Admissions5.SystemFramework;
namespace Web.Retest
{
	public class RetestConfirmPage : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.DropDownList YearDropDown;
		protected System.Web.UI.WebControls.DropDownList CollegeDropDown;
		protected System.Web.UI.WebControls.DropDownList MajorDropDown;
		protected System.Web.UI.WebControls.DropDownList ExamTypeDropDown;
		protected System.Web.UI.WebControls.TextBox ExamineeNoTextBox;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected Wuqi.Webdiyer.AspNetPager pager;
		/// <summary>
		/// ConfirmedRadio and rdowqr both only trigger a rebind. BindData reads just
		/// ConfirmedRadio.Checked, so any state where it is unchecked selects the not-confirmed
		/// rows.
		/// </summary>
		protected System.Web.UI.WebControls.RadioButton ConfirmedRadio;
		protected System.Web.UI.WebControls.RadioButton rdowqr;
		protected System.Web.UI.WebControls.LinkButton lnkToExcel;
		protected System.Web.UI.WebControls.CheckBox AdmittedOnlyCheckBox;
		protected System.Web.UI.HtmlControls.HtmlInputImage Image3; 
		 
 
		/// <summary>
		/// Lists and grid are bound only on the first request. Postbacks keep the bound controls
		/// from view state and rebind through the event handlers.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			if(!Page.IsPostBack)
			{
				BindDrop();
				BindData();
			}
		}
		/// <summary>
		/// The order is required: BindYx reads the selected year, and BindZy reads both the year
		/// and the college. Binding them in another order would query with stale or empty values.
		/// </summary>
		private void BindDrop()
		{ 
		 	BindNd(); 
			BindYx();
			BindZy();
		       
			// The inserted first item has an empty value, which BindData treats as no exam-type
			// filter.
			ExamTypeDropDown.DataSource=new Comm().GetList("select ksfsm,ksfs from dm_ksfs");
			ExamTypeDropDown.DataTextField="ksfs";
			ExamTypeDropDown.DataValueField="ksfsm";
			ExamTypeDropDown.DataBind();
			ExamTypeDropDown.Items.Insert(0,new ListItem("全部",""));
		             
		}
		private void BindNd()
		{
			// The UNION merges years from both tables without duplicates. They are sorted newest
			// first, so right after binding the latest year is selected.
			YearDropDown.DataSource=new Comm().GetList("select distinct nd from zs_sbm union select zsnd from zs_dwxx order by nd desc").Tables[0].DefaultView;
			YearDropDown.DataTextField="nd";
			YearDropDown.DataValueField="nd";
			YearDropDown.DataBind();
		}
		private void BindYx()
		{
			// Requires Session["Zsgl_LoginUserYx"] to be set. An empty string means no college
			// restriction. A non-empty value is matched with LIKE, so a value such as '01%' would
			// list every college code starting with 01.
			if(Session["Zsgl_LoginUserYx"].ToString() !="")
			{ 
				CollegeDropDown.DataSource= new Comm().GetList("select * from zs_ss_yxsh where yxsh like '"+SqlText(Session["Zsgl_LoginUserYx"].ToString())+"' and nd='"+SqlText(YearDropDown.SelectedValue)+"' order by yxsh").Tables[0].DefaultView ;
				CollegeDropDown.DataTextField="yxmc";
				CollegeDropDown.DataValueField="yxsh";
				CollegeDropDown.DataBind(); 
			}
			else
			{
				this.CollegeDropDown.DataSource=new Comm().GetList("select * from zs_ss_yxsh where nd='"+SqlText(YearDropDown.SelectedValue)+"' order by yxsh").Tables[0].DefaultView;
				CollegeDropDown.DataTextField="yxmc";
				CollegeDropDown.DataValueField="yxsh";
				CollegeDropDown.DataBind();
			}
		  	
			// Only unrestricted users get the empty-value placeholder. A restricted user therefore
			// always has one of their colleges selected, and the college filter always applies to
			// them.
			if(Session["Zsgl_LoginUserYx"].ToString() =="")
				CollegeDropDown.Items.Insert(0,new ListItem("--请选择--",""));
		     
		}
		private void BindZy()
		{
			   
			// The college value is used as is. With the placeholder selected, the query looks up
			// yxsh='', and the list then holds whatever matches plus the placeholder.
			MajorDropDown.DataSource=new Comm().GetList("select zydm,zymc from zs_ss_zydm where nd='"+SqlText(YearDropDown.SelectedValue)+"' and yxsh='"+SqlText(CollegeDropDown.SelectedValue)+"' order by zydm").Tables[0].DefaultView ;
			MajorDropDown.DataTextField="zymc";
			MajorDropDown.DataValueField="zydm";
			MajorDropDown.DataBind(); 
			MajorDropDown.Items.Insert(0,new ListItem("--请选择--",""));
		     
		}
		/// <summary>
		/// Doubles each single quote so the value stays inside one T-SQL string literal, and turns
		/// null into "". For example, O'Neil becomes O''Neil.
		/// </summary>
		private static string SqlText(string value)
		{
			return value==null ? "" : value.Replace("'","''");
		}
		/// <summary>
		/// Builds one SQL string, runs it, and binds the result to both the pager and the grid,
		/// restoring the page and sort state from Session.
		/// </summary>
		private void BindData()  
		{
			string s="";
			// xm becomes an anchor that opens the detail page for the row's bmh. The nested
			// REPLACE HTML-escapes the name, starting with '&' so the entities added later are not
			// escaped again; for example, A&B<C becomes A&amp;B&lt;C.
			s=" select * from( select a.ksbh,'<a href=# onclick=javascript:window.open(''../fsgl/ksbmxx_ss.aspx?id='+a.bmh+'&Action=view'','''','''') >'";
			s=s+"+replace(replace(replace(replace(replace(xm,'&','&amp;'),'<','&lt;'),'>','&gt;'),'\"','&quot;'),'''','&#39;')+'</a>' xm,xsmc=(select xsmc from py_xs where xsbh=a.yxsm),bkzy=(select zymc from zs_ss_zydm where yxsh=a.yxsm and zydm=a.bkzydm and nd=(select zsnd from zs_dwxx)),";
			s=s+"ksfs=(select ksfs from dm_ksfs where ksfsm=a.ksfsm),bklb=(select bklb from dm_bklbm where bklbm=a.bklbm),lxdh, yxsm,bkzydm,ksfsm,qrbj, ";
			s=s+" ksfskm=(select fskmmc from zs_ss_fskmtmp where nd=a.nd and yxsh=a.yxsm and zydm=a.bkzydm and fskmdm=(select fskmdm from zs_ss_ksfskm where  nd=a.nd and ksbh=a.ksbh)) ";
			// First branch: rows with fsbj='1' whose ksfsm is not '22'. Second branch: rows with
			// ksfsm='22', whatever their fsbj. UNION also drops identical rows.
			s=s+" from zs_sbm a  where a.nd='"+SqlText(this.YearDropDown.SelectedValue)+"'and a.fsbj='1'and ksfsm<>'22' ";
			s=s+" union ";
			s=s+" select a.ksbh,'<a href=# onclick=javascript:window.open(''../fsgl/ksbmxx_ss.aspx?id='+a.bmh+'&Action=view'','''','''') >'";
			s=s+"+replace(replace(replace(replace(replace(xm,'&','&amp;'),'<','&lt;'),'>','&gt;'),'\"','&quot;'),'''','&#39;')+'</a>' xm,xsmc=(select xsmc from py_xs where xsbh=a.yxsm),bkzy=(select zymc from zs_ss_zydm where yxsh=a.yxsm and zydm=a.bkzydm and nd=(select zsnd from zs_dwxx)),";
			s=s+"ksfs=(select ksfs from dm_ksfs where ksfsm=a.ksfsm),bklb=(select bklb from dm_bklbm where bklbm=a.bklbm),lxdh, yxsm,bkzydm,ksfsm,qrbj, ";
			s=s+" ksfskm=(select fskmmc from zs_ss_fskmtmp where nd=a.nd and yxsh=a.yxsm and zydm=a.bkzydm and fskmdm=(select fskmdm from zs_ss_ksfskm where  nd=a.nd and ksbh=a.ksbh)) ";
			// Wrapping the union as derived table b lets every filter address its columns as b.x.
			// The "1=1" lets each optional filter below start with "and".
			s=s+" from zs_sbm a  where a.nd='"+SqlText(this.YearDropDown.SelectedValue)+"'and ksfsm='22') b  where 1=1 ";
		       
			if(CollegeDropDown.SelectedValue !="")
				s=s+" and b.yxsm='"+SqlText(CollegeDropDown.SelectedValue)+"'";
			if(MajorDropDown.SelectedValue !="")
				s=s+" and b.bkzydm='"+SqlText(MajorDropDown.SelectedValue)+"'";
			// Keeps only examinees whose ksbh appears in zs_ss_lqb, in any year.
			if(AdmittedOnlyCheckBox.Checked)
				s+=" and b.ksbh  in (select ksbh from zs_ss_lqb) ";
			if(ExamTypeDropDown.SelectedValue !="")
				s=s+" and b.ksfsm='"+SqlText(ExamTypeDropDown.SelectedValue)+"'";
			// isnull(qrbj,0) makes null count as not '1', so rows with no qrbj value show under
			// the unconfirmed option.
			if(ConfirmedRadio.Checked)			
				s+=" and isnull(b.qrbj,0)='1' ";
			else	 
				s+=" and isnull(b.qrbj,0)!='1'";

			// Only the emptiness test trims. The untrimmed text is matched either as an exact ksbh
			// or as a substring of xm, so surrounding spaces change the match.
			if(ExamineeNoTextBox.Text.Trim()!="") 
				s+=" and (b.ksbh='"+SqlText(ExamineeNoTextBox.Text)+"' or b.ksbh in(select ksbh from zs_sbm where xm like'%"+SqlText(ExamineeNoTextBox.Text)+"%'))";
		     
			DataSet ds1=new Comm ().GetList(s); 
			dgData.PageSize=15;
			pager.PageSize=15; 
			// RecordCount is the full result size. Together with PageSize 15 it gives the page
			// count; for example, 31 rows make 3 pages.
			pager.RecordCount=ds1.Tables[0].Rows.Count;
			// The stored index defaults to 1 and is read as 1-based here. The grid below is
			// 0-based, hence the minus one. A stored 3 shows page 3 in the pager and grid index 2,
			// rows 31–45.
			pager.CurrentPageIndex=int.Parse(Tools.IsNull(Session["fsxxqr_ss"],"1").ToString());
			pager.CustomInfoText="记录总数：<font color='blue'><b>" + pager.RecordCount.ToString() + "</b></font>";
			pager.CustomInfoText+=" 总页数：<font color='blue'><b>" + pager.PageCount.ToString() + "</b></font>";
			pager.CustomInfoText+=" 当前页：<font color='red'><b>" + pager.CurrentPageIndex.ToString() + "</b></font>";
			pager.CustomInfoText+=" 每页：<font color='blue'><b>"+pager.PageSize.ToString()+"</b></font>条记录";   
			// An empty stored sort leaves the rows in query order. Otherwise it holds a column
			// name, optionally followed by " desc".
			ds1.Tables[0].DefaultView.Sort=Tools.IsNull(Session["fsxxqr_ss_sort"],"").ToString();
			dgData.CurrentPageIndex =int.Parse(Tools.IsNull(Session["fsxxqr_ss"],"1").ToString())-1;
			dgData.DataSource= ds1.Tables[0].DefaultView;
			try
			{
				dgData.DataBind();
			}
			catch
			{
				// When the stored page is past the end, for example after a filter shrinks the
				// results, the grid falls back to the last page. With zero rows the index becomes
				// 0.
				dgData.CurrentPageIndex =Math.Max(0,dgData.PageCount-1);
				dgData.DataBind();
			}
		}
		/// <summary>
		/// ItemIndex is -1 for header, footer and pager rows, so only data rows get the hover
		/// highlight.
		/// </summary>
		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			if(e.Item.ItemIndex>=0)
			{	
				e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#CBD5FF';");
				e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");
			}
		}

		/// <summary>
		/// Saves the new index under the same Session key the custom pager uses, then rebuilds so
		/// the query and the page state stay consistent.
		/// </summary>
		private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			Session["fsxxqr_ss"]=e.NewPageIndex;
			BindData();
		}


		/// <summary>
		/// Search keeps the stored page index. An index past the new result end is handled by the
		/// fallback in BindData.
		/// </summary>
		private void Image3_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			   
			BindData();
		}

		/// <summary>
		/// Changing the college reloads only the majors. The grid is not rebound until the next
		/// search or paging action.
		/// </summary>
		private void drpyx_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			BindZy();
		}

		private void pager_PageChanged(object src, Wuqi.Webdiyer.PageChangedEventArgs e)
		{
			Session["fsxxqr_ss"]=e.NewPageIndex;
			BindData();
		}

		/// <summary>
		/// Arrow images are first stripped from every header so only one column shows one. Clicking
		/// the same column again appends " desc". After that, the stored value no longer equals the
		/// expression, so a third click returns to ascending. For example, ksbh gives "ksbh" with
		/// an up arrow, then "ksbh desc" with a down arrow, then "ksbh" again.
		/// </summary>
		private void dgData_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
		{
			for (int i=0;i<dgData.Columns.Count;i++)
			{
				dgData.Columns[i].HeaderText=dgData.Columns[i].HeaderText.Replace("<img src='../images/down_arrow.gif' border=0>","").Replace("<img src='../images/up_arrow.gif' border=0>","");
			}
			if(Tools.IsNull(Session["fsxxqr_ss_sort"],"").ToString()==e.SortExpression )
			{
				Session["fsxxqr_ss_sort"]=Session["fsxxqr_ss_sort"] + " desc";
				
				for(int i=0;i<dgData.Columns.Count;i++)
				{
					if(dgData.Columns[i].SortExpression==e.SortExpression)
					{
						dgData.Columns[i].HeaderText=dgData.Columns[i].HeaderText+"<img src='../images/down_arrow.gif' border=0>";
						break;
					}
				}
			}
			else
			{
				Session["fsxxqr_ss_sort"]=e.SortExpression;
				for(int i=0;i<dgData.Columns.Count;i++)
				{
					if(dgData.Columns[i].SortExpression==e.SortExpression)
					{
						dgData.Columns[i].HeaderText=dgData.Columns[i].HeaderText+"<img src='../images/up_arrow.gif' border=0>";
						break;
					}
				}
			}
			BindData();
		}

		/// <summary>
		/// Colleges must be reloaded before majors, because BindZy filters on the newly selected
		/// college.
		/// </summary>
		private void drpnd_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			BindYx();
			BindZy();
		}

 		private void rdofh_CheckedChanged(object sender, System.EventArgs e)
		{
			BindData();
		}

		private void rdowfh_CheckedChanged(object sender, System.EventArgs e)
		{
			BindData();
		}

		#region Web 窗体设计器生成的代码
		/// <summary>
		/// Handlers, including Page_Load, are attached before base.OnInit raises Init, so they are
		/// in place for the rest of the lifecycle.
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
			this.YearDropDown.SelectedIndexChanged += new System.EventHandler(this.drpnd_SelectedIndexChanged);
			this.CollegeDropDown.SelectedIndexChanged += new System.EventHandler(this.drpyx_SelectedIndexChanged);
			this.ConfirmedRadio.CheckedChanged+=new EventHandler(rdofh_CheckedChanged);
			this.rdowqr.CheckedChanged+=new EventHandler(rdowfh_CheckedChanged) ;
			this.rdowqr.Load +=new EventHandler(rdowfh_CheckedChanged);
			this.lnkToExcel.Click +=new EventHandler(lnkToExcel_Click);
			this.dgData.ItemCreated+=new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
			this.dgData.PageIndexChanged+=new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
			this.dgData.SortCommand+=new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.dgData_SortCommand);
			this.pager.PageChanged+=new Wuqi.Webdiyer.PageChangedEventHandler(this.pager_PageChanged);
			this.Image3.ServerClick +=new System.Web.UI.ImageClickEventHandler(this.Image3_ServerClick);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion
		#region 导出功能
		/// <summary>
		/// The export selects a wider column set under display aliases. Both branches add
		/// isnull(qrbj,0)='1', so only confirmed rows are exported. It applies the college, major,
		/// admitted and exam-type filters, but not the examinee text.
		/// </summary>
		private void lnkToExcel_Click(object sender, System.EventArgs e)
		{
			string filename="";
			filename="fsxxqr";
			// The "N" format gives 32 hex digits with no dashes. A new folder for each export
			// keeps files that share the name fsxxqr.dbf apart.
			string folder=Guid.NewGuid().ToString("N");
			string detailSql="";
			detailSql+=" select * from( ";
			detailSql+=" select a.nd as '年度',a.ksbh '考生编号',a.xm '考生姓名',";
			detailSql+=" a.yxsm as '院系码','报考院系'=(select xsmc from py_xs where xsbh=a.yxsm),a.bkzydm as '专业码','报考专业'=(select mc from py_zy where zydm=a.bkzydm),";
			// isnull(...,0) sends null to the else branch, so any value other than '1' yields the
			// second label.
			detailSql+=" a.bklbm as '报考类别码','报考类别'=(select bklb from dm_bklbm where bklbm=a.bklbm), a.ksfsm as '考试方式码',case isnull(zsbj,0) when '1' then '是'else '否'end '是否住校',";
			detailSql+=" '复试科目码'=(select fskmdm from zs_ss_ksfskm where  nd=a.nd and ksbh=a.ksbh), '复试科目'=(select fskmmc from zs_ss_fskmtmp where nd=a.nd and yxsh=a.yxsm and zydm=a.bkzydm and fskmdm=(select fskmdm from zs_ss_ksfskm where  nd=a.nd and ksbh=a.ksbh)), ";
			detailSql+=" case isnull(sfgfs,0) when '1' then '是'else '否'end '是否国防生',a.jqdwmc '选培办名称',a.jqdwdh '选培办电话',xxgzdw '考生单位',";
			detailSql+=" a.daszdw '档案单位', a.daszdwdz  '档案地址',a.dadwdh '档案电话',a.daszdwyzbm '档案邮编',a.txdz '通知书地址',";
			detailSql+=" a.yzbm '通知书邮编',a.lxdh '固定电话',a.yddh '移动电话',a.sfzqfrq '身份证日期',a.sg '身高',a.jtdz '家庭地址',";
			detailSql+=" case a.qsdm when '1'then '父亲'when '2'then '母亲'when '3'then '兄妹' when '4'then '伯叔' else '无'end '亲属代码',a.qsxm '亲属姓名',a.qsdw '单位家庭1',";
			detailSql+=" case a.fqsdm when '1'then '姑'when '2'then '舅'when '3'then '朋友' when '4'then '其他' else '无'end '非亲属代码',a.fqsxm '非亲属姓名',a.fqsdw '单位家庭2',a.ljcj as '英语六级成绩',a.zdbj1 as '培养类型',";
			// Only xbm='1' gives the first label; every other value, null included, gives the
			// second.
			detailSql+=" a.xbm as '性别码',case when a.xbm='1' then '男' else '女' end '性别',a.mzm as '民族码','民族'=(select mz from dm_mz where mzm=a.mzm),";
			detailSql+=" a.zjhm as '证件号码',a.csrq as '出生日期',a.csdm as '出生地码','出生地'=(select dmmc from dm_jg where dm=a.csdm),a.jgszdm as '籍贯码','籍贯'=(select dmmc from dm_jg where dm=a.jgszdm),";
			detailSql+=" '学号'=(select xh from zs_ss_xjybk where nd=a.nd and ksbh=a.ksbh),";
			// "top 1" keeps the name lookup to a single value when several py_xs rows match the
			// admitted codes.
			detailSql+=" '录取院码'=(select yxsm from zs_ss_lqb where nd=a.nd and ksbh=a.ksbh),'录取院系'=( select top 1 xsmc from py_xs where xsbh in (select yxsm from zs_ss_lqb where nd=a.nd and ksbh=a.ksbh)),";
			detailSql+=" '录取专码'=(select zydm from zs_ss_lqb where nd=a.nd and ksbh=a.ksbh),'录取专业'=( select top 1 mc from py_zy where zydm in (select zydm from zs_ss_lqb where nd=a.nd and ksbh=a.ksbh)) ";
			detailSql+=" from zs_sbm a  where a.nd='"+SqlText(this.YearDropDown.SelectedValue)+"'and a.fsbj='1'and ksfsm<>'22'and isnull(qrbj,0)='1' ";
			detailSql+=" union ";
			detailSql+=" select a.nd as '年度',a.ksbh '考生编号',a.xm '考生姓名',";
			detailSql+=" a.yxsm as '院系码','报考院系'=(select xsmc from py_xs where xsbh=a.yxsm),a.bkzydm as '专业码','报考专业'=(select mc from py_zy where zydm=a.bkzydm),";
			detailSql+=" a.bklbm as '报考类别码','报考类别'=(select bklb from dm_bklbm where bklbm=a.bklbm), a.ksfsm as '考试方式码',case isnull(zsbj,0) when '1' then '是'else '否'end '是否住校',";
			detailSql+=" '复试科目码'=(select fskmdm from zs_ss_ksfskm where  nd=a.nd and ksbh=a.ksbh), '复试科目'=(select fskmmc from zs_ss_fskmtmp where nd=a.nd and yxsh=a.yxsm and zydm=a.bkzydm and fskmdm=(select fskmdm from zs_ss_ksfskm where  nd=a.nd and ksbh=a.ksbh)), ";
			detailSql+=" case isnull(a.sfgfs,0) when '1' then '是'else '否'end '是否国防生', a.jqdwmc '选培办名称',a.jqdwdh '选培办电话',a.xxgzdw '考生单位',";
			detailSql+=" a.daszdw '档案单位', a.daszdwdz '档案地址',a.dadwdh '档案电话',a.daszdwyzbm '档案邮编',a.txdz '通知书地址',";
			detailSql+=" a.yzbm '通知书邮编',a.lxdh '固定电话',a.yddh '移动电话',a.sfzqfrq '身份证日期',a.sg '身高',a.jtdz '家庭地址',";
			detailSql+=" case a.qsdm when '1'then '父亲'when '2'then '母亲'when '3'then '兄妹' when '4'then '伯叔' else '无'end '亲属代码',a.qsxm '亲属姓名',a.qsdw '单位家庭1',";
			detailSql+=" case a.fqsdm when '1'then '姑'when '2'then '舅'when '3'then '朋友' when '4'then '其他' else '无'end '非亲属代码',a.fqsxm '非亲属姓名',a.fqsdw '单位家庭2',a.ljcj as '英语六级成绩',a.zdbj1 as '培养类型',";
			detailSql+=" a.xbm as '性别码',case when a.xbm='1' then '男' else '女' end '性别',a.mzm as '民族码','民族'=(select mz from dm_mz where mzm=a.mzm),";
			detailSql+="  a.zjhm as '证件号码',a.csrq as '出生日期',a.csdm as '出生地码','出生地'=(select dmmc from dm_jg where dm=a.csdm),a.jgszdm as '籍贯码','籍贯'=(select dmmc from dm_jg where dm=a.jgszdm),";
			detailSql+=" '学号'=(select xh from zs_ss_xjybk where nd=a.nd and ksbh=a.ksbh),";
			detailSql+=" '录取院码'=(select yxsm from zs_ss_lqb where nd=a.nd and ksbh=a.ksbh),'录取院系'=( select top 1 xsmc from py_xs where xsbh in (select yxsm from zs_ss_lqb where nd=a.nd and ksbh=a.ksbh)),";
			detailSql+=" '录取专码'=(select zydm from zs_ss_lqb where nd=a.nd and ksbh=a.ksbh),'录取专业'=( select top 1 mc from py_zy where zydm in (select zydm from zs_ss_lqb where nd=a.nd and ksbh=a.ksbh)) ";
			detailSql+=" from zs_sbm a  where a.nd='"+SqlText(this.YearDropDown.SelectedValue)+"'and ksfsm='22'and  isnull(qrbj,0)='1' ";
			detailSql+=" ) b  where 1=1 ";
		       
			if(CollegeDropDown.SelectedValue !="")
				detailSql+=" and b.院系码='"+SqlText(CollegeDropDown.SelectedValue)+"'";
			if(MajorDropDown.SelectedValue !="")
				detailSql+=" and b.专业码='"+SqlText(MajorDropDown.SelectedValue)+"'";
			if(AdmittedOnlyCheckBox.Checked)
				detailSql+=" and b.考生编号  in (select ksbh from zs_ss_lqb) ";
			if(ExamTypeDropDown.SelectedValue !="")
				detailSql+=" and b.考试方式码='"+SqlText(ExamTypeDropDown.SelectedValue)+"'";
		  
			// Each export writes its own DBF file, in a folder of its own under ../dbf/.
			SystemFramework.DbFileMapDataSet mydbf=new SystemFramework.DbFileMapDataSet(this.Server.MapPath("../dbf/"+folder+"/"),filename,SystemFramework.DbFileMapDataSet.TableType.Table);
			DataSet myds = new Comm().GetList(detailSql);
			string fullPath="";
	   
			// On success a script opens the file's relative URL in a new window. On failure only a
			// message is shown.
			if (mydbf.Convert(myds)) 
			{
				fullPath="../dbf/"+folder+"/"+filename+".dbf";
				this.Response.Write("<script language=javascript>window.open('"+fullPath+"')</script>");
			}
			else 
			{
				PageCtrl.ShowMessage(this,"导出失败，请联系管理员!");
			}

		}
		#endregion
	}
}
