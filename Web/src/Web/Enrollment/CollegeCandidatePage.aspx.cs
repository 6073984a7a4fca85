/*
 * Lists the current enrollment year's candidates and their scores in a paged, sortable grid,
 * filtered by college and by a candidate number or name. It also exports a fuller registration
 * list to a file. Every request first checks a per-college settings row that can close the page or
 * disable export; the first request then fills the year list and, from it, the college list.
 * Searching, paging and sorting all end in BindData, which runs the query from BiuldSQL and
 * reapplies the page number and sort expression kept in Session, so they survive postbacks.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace Web.Enrollment
{
	public class CollegeCandidatePage : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		/// <summary>
		/// Shares the page size of 15 with dgData; its page index is one-based while the DataGrid's
		/// is zero-based, which is why BindData subtracts one.
		/// </summary>
		protected Wuqi.Webdiyer.AspNetPager pager;
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected string sUploadPath;
		protected System.Web.UI.WebControls.DropDownList CollegeList; 
		protected System.Web.UI.WebControls.DropDownList YearList;
		protected System.Web.UI.WebControls.ImageButton btnSearch;
		protected System.Web.UI.WebControls.LinkButton lnkToExcel;
		protected System.Web.UI.WebControls.TextBox CandidateIdBox;
		protected string sFileName;
		
		/// <summary>
		/// Gnkfsz runs on every request, postbacks included, so the closed or export-disabled state
		/// applies before any handler; the drop-downs are bound only once so a postback keeps the
		/// user's selections.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			
			Gnkfsz();
			if (!this.Page.IsPostBack)
			{
				Binddrop();
			}
		}
		/// <summary>
		/// Reads the settings row for the logged-in user's college from Session. With no row
		/// nothing is restricted; syzt "0" shows a message and sends the browser back a page,
		/// otherwise czzt "0" only disables the export link.
		/// </summary>
		private void Gnkfsz()
		{
			System.Data.DataTable dttemp = new Admissions5.Component.Comm().GetList("select syzt,czzt from zs_ss_zykfsz where lb+gndm='S5yxxzkssj' and yxsh='"+Session["Zsgl_LoginUserYx"].ToString()+"'").Tables[0];
			if(dttemp.Rows.Count>0)
			{
				if(dttemp.Rows[0]["syzt"].ToString()=="0")
				{
					Admissions5.SystemFramework.PageCtrl.ShowMessage1(this,"该功能已关闭,请与招生办联系！");
					Response.Write("<script language=javascript>history.back();</script>");
				}
				else
				{
					if(dttemp.Rows[0]["czzt"].ToString()=="0")
					{
						this.lnkToExcel.Enabled=false;
					}
				}
			}
		}
		/// <summary>
		/// Years must be bound before colleges, because BindYx filters by YearList.SelectedValue,
		/// which is empty until the year list has items.
		/// </summary>
		private void Binddrop()
		{
			//绑定年度
			BindNd();
			//绑定院系
			BindYx();
		}
		private void BindNd() //绑定年度
		{
			// The union drops years found in both tables and sorts newest first, so the default
			// selection is the latest year.
			DataSet ds = new Admissions5.Component.Comm().GetList("select distinct nd from zs_sbm union select zsnd from zs_dwxx order by nd desc");
			YearList.DataSource = ds.Tables[0].DefaultView;
			YearList.DataTextField = "nd";
			YearList.DataValueField = "nd";
			YearList.DataBind();
		}
		private void BindYx()
		{
			// A user tied to a college sees only colleges matching that value as a LIKE pattern,
			// with no blank item, so the college filter cannot be cleared; a user with an empty
			// college gets every college for the year plus a leading blank item.
			if(Session["Zsgl_LoginUserYx"].ToString() != "")
			{	
				CollegeList.DataSource = new Admissions5.Component.Comm().GetList("select * from zs_ss_yxsh where yxsh like '"+Session["Zsgl_LoginUserYx"].ToString()+"' and nd='"+YearList.SelectedValue.Replace("'","''")+"' order by yxsh").Tables[0].DefaultView;
				CollegeList.DataTextField = "yxmc";
				CollegeList.DataValueField = "yxsh";
				CollegeList.DataBind();
			}
			else
			{
				CollegeList.DataSource = new Admissions5.Component.Comm().GetList("select * from zs_ss_yxsh where nd='"+YearList.SelectedValue.Replace("'","''")+"' order by yxsh").Tables[0].DefaultView;
				CollegeList.DataTextField = "yxmc";
				CollegeList.DataValueField = "yxsh";
				CollegeList.DataBind();

			}
			if(Session["Zsgl_LoginUserYx"].ToString()=="")
			{
				// The empty value is what BiuldSQL and the export treat as no college filter.
				CollegeList.Items.Insert(0,new ListItem("--请选择--",""));
			}
		}
		/// <summary>
		/// Counts every row of the result to size the pager, then lets the DataGrid page the full
		/// DataView itself. The stored page is one-based: a Session value of 3 sets the pager to 3
		/// and the grid to index 2; with nothing stored both start on page one.
		/// </summary>
		private void BindData()
		{
			DataSet ds = new Admissions5.Component.Comm().GetList(BiuldSQL());
			dgData.PageSize = 15;
			pager.PageSize = 15;
			pager.RecordCount = ds.Tables[0].Rows.Count;
			pager.CurrentPageIndex = int.Parse(Admissions5.SystemFramework.Tools.IsNull(Session["Pageyxxzkssj_ss"],"1").ToString());
			pager.CustomInfoText = "记录总数：<font color='blue'><b>"+pager.RecordCount.ToString()+"</b></font>";				
			pager.CustomInfoText += " 总页数：<font color='blue'><b>"+pager.PageCount.ToString()+"</b></font>";
			pager.CustomInfoText += " 当前页：<font color='red'><b>"+pager.CurrentPageIndex.ToString()+"</b></font>";
			pager.CustomInfoText += " 每页：<font color='blue'><b>"+pager.PageSize.ToString()+"</b></font>条记录";				
			// An empty string keeps the query's ORDER BY; otherwise the view is re-sorted by what
			// dgData_SortCommand stored, such as a column expression with " desc" appended.
			ds.Tables[0].DefaultView.Sort = Admissions5.SystemFramework.Tools.IsNull(Session["Sortyxxzkssj_ss"],"").ToString();
			dgData.CurrentPageIndex = int.Parse(Admissions5.SystemFramework.Tools.IsNull(Session["Pageyxxzkssj_ss"],"1").ToString())-1;
			dgData.DataSource = ds.Tables[0].DefaultView;
			// If the remembered page no longer exists, say page 5 after a search that leaves 20
			// rows (2 pages), binding throws and the grid is rebound on the last page it reports.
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
		
		
		/// <summary>
		/// Both halves of the union take the year from zs_dwxx, not from YearList, so the year list
		/// only steers which colleges are offered. The *= operator is SQL Server's legacy left
		/// outer join, so registrations without a score row still appear, with null score columns.
		/// </summary>
		private string BiuldSQL()
		{
			// The name is HTML-escaped for &, < and > and wrapped in a link that opens the
			// candidate's detail view by bmh; xm1 keeps the raw name so the search matches text
			// rather than markup.
			string strsql = "select * from((select a.ksbh,'<a href=# onclick=javascript:window.open(''../fsgl/ksbmxx_ss.aspx?id='+a.bmh+'&Action=view'','''','''') >'";
			strsql += "+replace(replace(replace(xm,'&','&amp;'),'<','&lt;'),'>','&gt;')+'</a>' xm,yxsm,bkzydm,yxmc=(select top 1 xsmc from py_xs where xsbh=a.yxsm),zymc=(select  top 1 mc from py_zy where zydm=a.bkzydm),";
			strsql += "b.zzllcj zzll,b.wgycj wgy,b.ywk1cj ywk1,b.ywk2cj ywk2,b.zf, ";
			// px and px1 drive ordering: rows here get px '1' and the last five characters of
			// ksbh, while the ksfsm '22' half gets px '0' and '1' plus the last four, so within
			// one college the '22' rows come first.
			strsql += "'1' px,right(a.ksbh,5) px1,a.ksfsm,a.xlm,a.kslym,a.xm as xm1,sxbj,";
			strsql += "ksfs=(select ksfs from dm_ksfs where ksfsm=a.ksfsm)";
			strsql += " from zs_sbm a,v_zs_ss_cjk b ";
			strsql += "where a.ksbh*=b.ksbh and a.nd=(select zsnd from zs_dwxx)";
			if(CollegeList.SelectedValue!="")
			{
				strsql += " and a.yxsm='"+CollegeList.SelectedValue.Replace("'","''")+"'";
			}
			strsql += " and a.ksfsm<>'22')";
			strsql += " union ";
			strsql += "(select a.ksbh,'<a href=# onclick=javascript:window.open(''../fsgl/ksbmxx_ss.aspx?id='+a.bmh+'&Action=view'','''','''') >'";
			strsql += "+replace(replace(replace(xm,'&','&amp;'),'<','&lt;'),'>','&gt;')+'</a>' xm,yxsm,bkzydm,yxmc=(select top 1 xsmc from py_xs where xsbh=a.yxsm),zymc=(select  top 1 mc from py_zy where zydm=a.bkzydm),";
			strsql += "b.zzllcj zzll,b.wgycj wgy,b.ywk1cj ywk1,b.ywk2cj ywk2,b.zf,";
			strsql += "'0' px,'1'+right(a.ksbh,4) px1,a.ksfsm,a.xlm,a.kslym,a.xm as xm1,sxbj,";
			strsql += "ksfs=(select ksfs from dm_ksfs where ksfsm=a.ksfsm)";
			strsql += " from zs_sbm a,v_zs_ss_cjk b ";
			strsql += "where a.ksbh*=b.ksbh";
			if(CollegeList.SelectedValue!="")
			{
				strsql += " and a.yxsm='"+CollegeList.SelectedValue.Replace("'","''")+"'";
			}
			// The derived table c ends with where 1=1 so the optional search clause can always
			// start with and.
			strsql += " and a.nd=(select zsnd from zs_dwxx) and  a.ksfsm='22')) c where 1=1";
			if(this.CandidateIdBox.Text.Trim()!="")
			{
				// Single quotes are doubled for the SQL literal; the key matches an exact ksbh or
				// any part of the raw name.
				string sKey = this.CandidateIdBox.Text.Replace("'","''");
				strsql += " and (c.ksbh='"+sKey+"' or c.xm1 like'%"+sKey+"%')";
			}
			// Order is college, then the px group, ksfsm, program code, total score highest first,
			// then px1.
			strsql +="   order by c.yxsm,c.px,c.ksfsm,c.bkzydm,c.zf desc,c.px1";
		
			return strsql;
		}
		
		#region Web 窗体设计器生成的代码
		/// <summary>
		/// InitializeComponent runs before base.OnInit so the Load handler and control events are
		/// attached before the page raises them.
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
			this.YearList.SelectedIndexChanged += new System.EventHandler(this.drpnd_SelectedIndexChanged);
			this.btnSearch.Click += new System.Web.UI.ImageClickEventHandler(this.btnSearch_Click);
			this.lnkToExcel.Click += new System.EventHandler(this.lnkToExcel_Click);
			this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
			this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
			this.dgData.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.dgData_SortCommand);
			this.pager.PageChanged += new Wuqi.Webdiyer.PageChangedEventHandler(this.pager_PageChanged);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void dgData_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			DropDownList drpdw = (DropDownList)e.Item.FindControl("droSSYX1");
			if (drpdw != null)
			{
				drpdw.DataSource = new Admissions5.Component.Comm().GetList("select xsbh,xsmc from py_xs");
				drpdw.DataTextField = "xsmc";
				drpdw.DataValueField = "xsbh";
				drpdw.DataBind();
			}
			drpdw = (DropDownList)e.Item.FindControl("droSSYX");
			if (drpdw != null)
			{
				drpdw.DataSource = new Admissions5.Component.Comm().GetList("select xsbh,xsmc from py_xs");
				drpdw.DataTextField = "xsmc";
				drpdw.DataValueField = "xsbh";
				drpdw.DataBind();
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
				e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#C7F8AE';");			
				e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");
			}
		}

		/// <summary>
		/// DataGrid page indexes are zero-based, so one is added to keep the stored value one-based
		/// like the pager's.
		/// </summary>
		private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			
			Session["Pageyxxzkssj_ss"]=e.NewPageIndex+1;
			BindData();
		}


		private void btnSearch_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			
			BindData();
		}

		private void pager_PageChanged(object src, Wuqi.Webdiyer.PageChangedEventArgs e)
		{
			
			// The pager's index is already one-based and is stored unchanged.
			Session["Pageyxxzkssj_ss"]=e.NewPageIndex;
			BindData();
		}

		/// <summary>
		/// Arrow images are stripped from every header first so only the clicked column shows one.
		/// Clicking the same column again appends " desc"; a third click no longer equals the
		/// stored "expression desc" and returns to ascending, so clicks alternate.
		/// </summary>
		private void dgData_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
		{
			for(int i=0;i<this.dgData.Columns.Count;i++)
				this.dgData.Columns[i].HeaderText = this.dgData.Columns[i].HeaderText.Replace("<img src='../images/down_arrow.gif' border=0>","").Replace("<img src='../images/up_arrow.gif' border=0>","");
			if(Admissions5.SystemFramework.Tools.IsNull(Session["Sortyxxzkssj_ss"],"").ToString() == e.SortExpression)
			{
				Session["Sortyxxzkssj_ss"] = Session["Sortyxxzkssj_ss"]+" desc";
				for(int i=0;i<this.dgData.Columns.Count;i++)
					if(this.dgData.Columns[i].SortExpression == e.SortExpression)
					{
						this.dgData.Columns[i].HeaderText = this.dgData.Columns[i].HeaderText + "<img src='../images/down_arrow.gif' border=0>";
						break;
					}
			}
			else
			{
				Session["Sortyxxzkssj_ss"] = e.SortExpression;					
				for(int i=0;i<this.dgData.Columns.Count;i++)
					if(this.dgData.Columns[i].SortExpression == e.SortExpression)
					{
						this.dgData.Columns[i].HeaderText = this.dgData.Columns[i].HeaderText + "<img src='../images/up_arrow.gif' border=0>";						
						break;
					}
			}
			BindData();

		}

		/// <summary>
		/// The college list depends on the chosen year, so it is rebuilt; the grid keeps its rows
		/// until the next search.
		/// </summary>
		private void drpnd_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			BindYx();
		}

		/// <summary>
		/// Builds the same two-part union as BiuldSQL, but with full registration columns under
		/// display aliases and no join to scores; the search matches the raw xm column and the
		/// program code sorts descending.
		/// </summary>
		private void lnkToExcel_Click(object sender, System.EventArgs e)
		{
			string xlsFile = "fsmdcx";
			
			string strWhere = "select 年度,考生报名号,考生编号,考生姓名,证件类型,证件号码,出生日期,民族,籍贯所在地,性别,婚否,";
			strWhere += "政治面貌,户口所在地,户口地址,工作单位,通迅地址,邮政编码,联系电话,移动电话,电子信箱,毕业年月,最后学历,";
			strWhere += "最后学位,毕业学校,毕业专业,考生来源,报考类别,档案单位,档案地址,档案邮编,报考单位,报考专业码,";
			strWhere += "报考专业,研究方向码,研究方向,考试方式,报考院系,现役军人码,专项计划,政治理论,外国语名称,";
			strWhere += "业务课一,业务课二";
			strWhere += " from((select a.nd as '年度',a.bmh as '考生报名号',a.ksbh as '考生编号',a.xm '考生姓名',";
			strWhere += "证件类型=(select zjlx from dm_zjlxm where zjlxm=a.zjlx),a.zjhm as '证件号码',a.csrq as '出生日期',";
			strWhere += "民族=(select mz from dm_mz where mzm=a.mzm ),籍贯所在地=(select dmmc from dm_jg where dm=a.jgszdm),";
			strWhere += "case when a.xbm='1' then '男' when a.xbm='2' then '女' end 性别,";
			strWhere += "case when a.hfm='0' then '未婚' when a.hfm='1' then '己婚' end 婚否,";
			strWhere += "政治面貌=(select zzmm from dm_zzmm where zzmmm=a.zzmmm),户口所在地=(select dmmc from dm_jg where dm=a.hkszdm),";
			strWhere += "a.hkszdxxdz as '户口地址',";
			strWhere += "a.xxgzdw as '工作单位',a.txdz as '通迅地址',a.yzbm as '邮政编码',";
			strWhere += "a.lxdh as '联系电话',a.yddh as '移动电话',a.dzxx as '电子信箱',a.byny as '毕业年月',最后学历=(select xl from dm_zhxl where xlm=a.xlm),";
			strWhere += "最后学位=(select xw from dm_zhxw where xwm=a.xwm),a.bydwmc as '毕业学校',a.byzymc as '毕业专业',";
			strWhere += "考生来源=(select ksly from dm_ksly where kslym=a.kslym),";
			strWhere += "报考类别=(select bklb from dm_bklbm where bklbm=a.bklbm),a.daszdw as '档案单位',a.daszdwdz '档案地址',";
			strWhere += "a.daszdwyzbm as '档案邮编',报考单位=(select yxmc from dm_gdyxdw where yxdm=a.bkdwdm),";
			strWhere += "a.bkzydm as '报考专业码',";
			strWhere += "报考专业=(select mc from py_zy where zydm=a.bkzydm),";
			strWhere += "a.yjfxm as 研究方向码,研究方向=(select yjfxmc from zs_ss_yjfx where yjfxm=a.yjfxm and yxsh=a.yxsm and zydm=a.bkzydm),";
			strWhere += "考试方式=(select ksfs from dm_ksfs where ksfsm=a.ksfsm),";
			strWhere += "报考院系=(select xsmc from py_xs where xsbh=a.yxsm),";
			// A null xyjrm counts as '0', so only '1' yields the first value.
			strWhere += "case when isnull(a.xyjrm,'0')='1' then '是' else '否' end '现役军人码',";
			strWhere += "专项计划=(select zxjh from dm_zxjh where zxjhm=a.zxjh),";
			strWhere += "a.zzllmc as '政治理论',a.wgymc as '外国语名称',";
			strWhere += "a.ywk1mc as '业务课一',";
			strWhere += "a.ywk2mc as '业务课二',";
			strWhere += "'1' px,right(a.ksbh,5) px1,a.ksbh,a.xm,a.ksfsm,a.xlm,a.kslym,a.yxsm,a.bkzydm,a.sxbj";
			strWhere += " from zs_sbm a";
			strWhere += " where  a.nd=(select zsnd from zs_dwxx)";
			if(CollegeList.SelectedValue!="")
			{
				strWhere += " and a.yxsm='"+CollegeList.SelectedValue.Replace("'","''")+"'";
			}
			strWhere += " and a.ksfsm<>'22')";
			strWhere += " union ";
			strWhere += "(select a.nd as '年度',a.bmh as '考生报名号',a.ksbh as '考生编号',a.xm '考生姓名',";
			strWhere += "证件类型=(select zjlx from dm_zjlxm where zjlxm=a.zjlx),a.zjhm as '证件号码',a.csrq as '出生日期',";
			strWhere += "民族=(select mz from dm_mz where mzm=a.mzm ),籍贯所在地=(select dmmc from dm_jg where dm=a.jgszdm),";
			strWhere += "case when a.xbm='1' then '男' when a.xbm='2' then '女' end 性别,";
			strWhere += "case when a.hfm='0' then '未婚' when a.hfm='1' then '己婚' end 婚否,";
			strWhere += "政治面貌=(select zzmm from dm_zzmm where zzmmm=a.zzmmm),户口所在地=(select dmmc from dm_jg where dm=a.hkszdm),";
			strWhere += "a.hkszdxxdz as '户口地址',";
			strWhere += "a.xxgzdw as '工作单位',a.txdz as '通迅地址',a.yzbm as '邮政编码',";
			strWhere += "a.lxdh as '联系电话',a.yddh as '移动电话',a.dzxx as '电子信箱',a.byny as '毕业年月',最后学历=(select xl from dm_zhxl where xlm=a.xlm),";
			strWhere += "最后学位=(select xw from dm_zhxw where xwm=a.xwm),a.bydwmc as '毕业学校',a.byzymc as '毕业专业',";
			strWhere += "考生来源=(select ksly from dm_ksly where kslym=a.kslym),";
			strWhere += "报考类别=(select bklb from dm_bklbm where bklbm=a.bklbm),a.daszdw as '档案单位',a.daszdwdz '档案地址',";
			strWhere += "a.daszdwyzbm as '档案邮编',报考单位=(select yxmc from dm_gdyxdw where yxdm=a.bkdwdm),";
			strWhere += "a.bkzydm as '报考专业码',";
			strWhere += "报考专业=(select mc from py_zy where zydm=a.bkzydm),";
			strWhere += "a.yjfxm as 研究方向码,研究方向=(select yjfxmc from zs_ss_yjfx where yjfxm=a.yjfxm and yxsh=a.yxsm and zydm=a.bkzydm),";
			strWhere += "考试方式=(select ksfs from dm_ksfs where ksfsm=a.ksfsm),";
			strWhere += "报考院系=(select xsmc from py_xs where xsbh=a.yxsm),";
			strWhere += "case when isnull(a.xyjrm,'0')='1' then '是' else '否' end '现役军人码',";
			strWhere += "专项计划=(select zxjh from dm_zxjh where zxjhm=a.zxjh),";
			strWhere += "a.zzllmc as '政治理论',a.wgymc as '外国语名称',";
			strWhere += "a.ywk1mc as '业务课一',";
			strWhere += "a.ywk2mc as '业务课二',";
			strWhere += "'0' px,'1'+right(a.ksbh,4) px1,a.ksbh,a.xm,a.ksfsm,a.xlm,a.kslym,a.yxsm,a.bkzydm,a.sxbj";
			strWhere += " from zs_sbm a";
			strWhere += " where 1=1";
			if(CollegeList.SelectedValue!="")
			{
				strWhere += " and a.yxsm='"+CollegeList.SelectedValue.Replace("'","''")+"'";
			}
			// where 1=1 lets the optional search clause below be appended with and.
			strWhere += " and a.nd=(select zsnd from zs_dwxx) and  a.ksfsm='22')) c where 1=1";
			if(this.CandidateIdBox.Text.Trim()!="")
			{
				string sKey = this.CandidateIdBox.Text.Replace("'","''");
				strWhere += " and (c.ksbh='"+sKey+"' or c.xm like'%"+sKey+"%')";
			}
			strWhere +="   order by c.yxsm,c.px,c.ksfsm,c.bkzydm desc,c.px1";
			
			string sqlList=strWhere;
			// The converter gets the physical ../dbf/ folder and the base name fsmdcx; when
			// Convert returns true a script opens ../dbf/fsmdcx.dbf in a new window, otherwise a
			// failure message is shown.
			SystemFramework.DbFileMapDataSet mydTmp = new SystemFramework.DbFileMapDataSet(Server.MapPath("../dbf/"),xlsFile,SystemFramework.DbFileMapDataSet.TableType.BMinfo);
			DataSet objTmp = new Admissions5.Component.Comm().GetList(sqlList);
			string datapath ="";
			if(mydTmp.Convert(objTmp))			
			{
				datapath = "../dbf/"+xlsFile+".dbf";	
				Response.Write("<script language=javascript>window.open('"+datapath+"')</script>");
			}
			else
			{
				Admissions5.SystemFramework.PageCtrl.ShowMessage(this,"导出失败，请联系管理员!");
			}
		}

	}
}
