/*
 * Lists applicants from zs_sbm joined to v_zs_ss_cjk in a paged, sortable grid, filtered by
 * cascading drop-downs, radio buttons, a payment checkbox and a search box. On the first request
 * it fills the drop-downs in dependency order and then binds the grid; later events rebind the
 * affected lists and call BindData again. BindData builds one SQL string from the current control
 * state and keeps the page index and sort expression in session. The same filters drive a dBASE
 * export and the title text that the print and photo-list popups read from session. An upload
 * handler saves a data file and replaces fsksjfxx_ss with its ksbh/jfbz rows.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data;
using System.Data.SqlClient;
using System.Web.Security;
using Admissions5.SystemFramework;
using Admissions5.Component;
using Infragistics.WebUI.WebDataInput;
using Wuqi.Webdiyer;
using SystemFramework;

namespace Web.Retest
{
	/// <summary>
	/// Fsmdcx 的摘要说明。
	/// </summary>
	public class Fsmdcx_ss : Page
	{
		
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected System.Web.UI.WebControls.DropDownList drpyx;
		protected System.Web.UI.WebControls.DropDownList drpzy;		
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
		protected Wuqi.Webdiyer.AspNetPager pager;
		protected System.Web.UI.WebControls.DropDownList drpnd;
		protected System.Web.UI.WebControls.RadioButton rdo1;
		protected System.Web.UI.WebControls.RadioButton rdo2;
		protected System.Web.UI.WebControls.RadioButton rdo3;
		protected System.Web.UI.WebControls.RadioButton rdo4;
		protected System.Web.UI.WebControls.CheckBox chksftms;
		protected System.Web.UI.WebControls.LinkButton cmdPint;
		protected System.Web.UI.WebControls.DropDownList drpksfs;
		protected System.Web.UI.WebControls.LinkButton lnkToExcel;
		protected System.Web.UI.WebControls.LinkButton Linkbutton1;
		protected System.Web.UI.WebControls.DropDownList drpyjfx;
		protected System.Web.UI.WebControls.CheckBox chkjfxx;
		protected System.Web.UI.HtmlControls.HtmlInputImage Image3;
		protected System.Web.UI.HtmlControls.HtmlTableRow jfh;

		protected System.Web.UI.WebControls.TextBox txtksbh;
		/// <summary>
		/// Physical-path root of the last upload, set by UploadFile and read by DataImp; the page
		/// object is rebuilt each request, so it holds a value only within the request that
		/// uploaded.
		/// </summary>
		protected string sUploadPath;
		protected System.Web.UI.WebControls.ImageButton Imagebutton2;
		protected System.Web.UI.HtmlControls.HtmlInputFile upFile;
		/// <summary>
		/// Bare name of the uploaded file; Imagebutton2_Click assigns it before calling DataImp.
		/// </summary>
		protected string sFileName;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if(!Page.IsPostBack)
			{
				// BindDrop must run before BindData, because BindData reads the selected values of
				// the lists it fills.
				BindDrop(); 
				BindData();
				// The jfh row starts hidden; nothing else on this page makes it visible again.
				jfh.Visible=false;
			}
		}

		private void BindDrop()
		{
			// The order matters: BindYx filters on the year list, BindZy on the year and yxsh
			// lists, and BindYjfx on the yxsh and zydm lists, so each list must be filled before
			// the one that reads it.
			BindNd();
			BindYx();			
			BindZy();
			BindYjfx();
			drpksfs.DataSource=new Comm().GetList("select ksfsm,ksfs from dm_ksfs");
			drpksfs.DataTextField="ksfs";
			drpksfs.DataValueField="ksfsm";
			drpksfs.DataBind();
			// The blank "全部" item sits at index 0 and is selected by default, and BindData adds no
			// ksfsm filter when the value is empty.
			drpksfs.Items.Insert(0,new ListItem("全部",""));
		}
		

		private void BindNd()
		{
			// The union merges and deduplicates years from both tables; because of the descending
			// order, the newest year is the first item and is selected after binding.
			drpnd.DataSource=new Comm().GetList("select distinct nd from zs_sbm union select zsnd from zs_dwxx order by nd desc").Tables[0].DefaultView;
			drpnd.DataTextField="nd";
			drpnd.DataValueField="nd";
			drpnd.DataBind();
		}

		private void BindYx()
		{
			// Requires Session["Zsgl_LoginUserYx"] to be set, because ToString is called on it
			// directly. A non-empty value limits the list to rows whose yxsh matches it with LIKE,
			// so any wildcard characters in it are honoured.
			if(Session["Zsgl_LoginUserYx"].ToString()!="")
			{
				drpyx.DataSource=new Comm().GetList("select * from zs_ss_yxsh where yxsh like '"+SqlLiteral(Session["Zsgl_LoginUserYx"].ToString())+"' and nd='"+SqlLiteral(drpnd.SelectedValue)+"' order by yxsh").Tables[0].DefaultView;
			}
			else
			{
				drpyx.DataSource=new Comm().GetList("select * from zs_ss_yxsh where nd='"+SqlLiteral(drpnd.SelectedValue)+"' order by yxsh").Tables[0].DefaultView;

			}
			drpyx.DataTextField="yxmc";
			drpyx.DataValueField="yxsh";
			drpyx.DataBind();
		
			// Only users with an empty session value get the blank item, so restricted users
			// always have a yxsh selected and cannot clear that filter.
			if(Session["Zsgl_LoginUserYx"].ToString()=="")drpyx.Items.Insert(0,new ListItem("--请选择--",""));
			
		}

		private void BindZy()
		{
			drpzy.DataSource=new Comm().GetList("select zydm,zymc from zs_ss_zydm where nd='"+SqlLiteral(drpnd.SelectedValue)
			                                    +"' and yxsh='"+SqlLiteral(drpyx.SelectedValue)+"' order by zydm").Tables[0].DefaultView;
			drpzy.DataTextField="zymc";
			drpzy.DataValueField="zydm";
			drpzy.DataBind();
			drpzy.Items.Insert(0,new ListItem("--请选择--",""));
		}
		private void BindYjfx()
		{
			drpyjfx.DataSource=new Comm().GetList("select * from zs_ss_yjfx where  yxsh='"+SqlLiteral(drpyx.SelectedValue)
				+"' and zydm='"+SqlLiteral(drpzy.SelectedValue)+"' order by zydm").Tables[0].DefaultView;
			drpyjfx.DataTextField="yjfxmc";
			drpyjfx.DataValueField="yjfxm";
			drpyjfx.DataBind();
			drpyjfx.Items.Insert(0,new ListItem("--请选择--",""));
		}

		/// <summary>
		/// Doubles single quotes so a value stays inside a quoted SQL literal; for example O'Neil
		/// becomes O''Neil, and null becomes an empty string.
		/// </summary>
		private static string SqlLiteral(string value)
		{
			return value==null ? "" : value.Replace("'","''");
		}

		private void BindData()
		{
			// The name column becomes anchor markup whose onclick opens ksbmxx_ss.aspx for the
			// row's bmh; the doubled quotes come out as single quotes in the SQL result. The name
			// itself is HTML-escaped for &, < and >.
			string strSql="select * from((select a.nd,a.bmh,a.zjhm,a.ksbh,'<a href=# onclick=javascript:window.open(''../fsgl/ksbmxx_ss.aspx?id='+a.bmh+'&Action=view'','''','''') >'";
			strSql+= "+replace(replace(replace(xm,'&','&amp;'),'<','&lt;'),'>','&gt;')+'</a>' xm,yxsm,bkzydm,xsmc=(select top 1 xsmc from py_xs where xsbh=a.yxsm),bkzy=(select top 1 mc from py_zy where zydm=a.bkzydm),";
			strSql+= "b.zzllcj zzll,b.wgycj wgy,b.ywk1cj ywk1,b.ywk2cj ywk2,b.zf, ";			
			strSql+= "'1' px,right(a.ksbh,5) px1,a.ksfsm,a.xlm,a.kslym,a.xm as xm1,";
			// jfbz values ending in 未交费 are wrapped in a red FONT tag; other values pass through
			// unchanged.
			strSql+= "ksfs=(select ksfs from dm_ksfs where ksfsm=a.ksfsm),a.zxjh,bklb=(select bklb from dm_bklbm where bklbm=a.bklbm),jfbz=(select case when jfbz like '%未交费' then '<FONT color=red>'+jfbz+'</FONT>' else  jfbz end jfbz from fsksjfxx_ss where ksbh=a.ksbh) ";
			strSql+= " from zs_sbm a,v_zs_ss_cjk b ";
			// *= is SQL Server's legacy left outer join, so applicants without a row in
			// v_zs_ss_cjk still appear, with null score columns.
			strSql+= "where a.ksbh*=b.ksbh and a.nd='"+SqlLiteral(drpnd.SelectedValue)+"' and fsbj='1'";
			if(drpyx.SelectedValue!="")strSql+=" and a.yxsm='"+SqlLiteral(drpyx.SelectedValue)+"'";
			if(drpzy.SelectedValue!="")strSql+=" and a.bkzydm='"+SqlLiteral(drpzy.SelectedValue)+"'";
			if(drpyjfx.SelectedValue!="")strSql+=" and a.yjfxm='"+SqlLiteral(drpyjfx.SelectedValue)+"'";
			// The first branch takes every ksfsm except '22' and requires fsbj='1'. The second
			// branch takes only ksfsm '22' and has no fsbj condition.
			strSql+=" and a.ksfsm<>'22')";
			strSql+=" union ";
			strSql+="(select a.nd,a.bmh,a.zjhm,a.ksbh,'<a href=# onclick=javascript:window.open(''../fsgl/ksbmxx_ss.aspx?id='+a.bmh+'&Action=view'','''','''') >'";
			strSql+= "+replace(replace(replace(xm,'&','&amp;'),'<','&lt;'),'>','&gt;')+'</a>' xm,yxsm,bkzydm,xsmc=(select top 1  xsmc from py_xs where xsbh=a.yxsm),bkzy=(select top 1  mc from py_zy where zydm=a.bkzydm),";
			strSql+= "b.zzllcj zzll,b.wgycj wgy,b.ywk1cj ywk1,b.ywk2cj ywk2,b.zf,";		
			// The sort keys keep the branches apart: px is '0' here and '1' above, and px1 is '1'
			// plus the last four characters of ksbh here, against the last five characters above.
			// For a ksbh ending in 45678, that gives 15678 here and 45678 above.
			strSql+= "'0' px,'1'+right(a.ksbh,4) px1,a.ksfsm,a.xlm,a.kslym,a.xm as xm1,";
			strSql+= "ksfs=(select ksfs from dm_ksfs where ksfsm=a.ksfsm),a.zxjh,bklb=(select bklb from dm_bklbm where bklbm=a.bklbm),jfbz=(select case when jfbz like '%未交费' then '<FONT color=red>'+jfbz+'</FONT>' else  jfbz end jfbz from fsksjfxx_ss where ksbh=a.ksbh) ";
			strSql+= " from zs_sbm a,v_zs_ss_cjk b ";
			strSql+= "where a.ksbh*=b.ksbh ";
			if(drpyx.SelectedValue!="")strSql+=" and a.yxsm='"+SqlLiteral(drpyx.SelectedValue)+"'";
			if(drpzy.SelectedValue!="")strSql+=" and a.bkzydm='"+SqlLiteral(drpzy.SelectedValue)+"'";
			if(drpyjfx.SelectedValue!="")strSql+=" and a.yjfxm='"+SqlLiteral(drpyjfx.SelectedValue)+"'";
			strSql+=" and a.nd='"+SqlLiteral(drpnd.SelectedValue)+"' and  a.ksfsm='22')) c where 1=1";

			// The rdo4 filter and the later filters apply to the derived table c, so they act on
			// the rows of both branches.
			if(rdo4.Checked==true)
			{
				strSql+=" and (c.xlm='3' or c.xlm='4' or c.kslym='6') and c.ksfsm<>'25'";
			}		
			
			if(drpksfs.SelectedValue!="")strSql+=" and c.ksfsm='"+SqlLiteral(drpksfs.SelectedValue)+"'";
			if(txtksbh.Text.Trim()!="")
			{
				string ksbh=txtksbh.Text.Replace("'","''");
				// The search text matches either the exact ksbh or any part of c.xm. c.xm is the
				// anchor markup built above, so the LIKE runs over that HTML, which contains the
				// escaped name.
				strSql+=" and (c.ksbh='"+ksbh+"' or c.xm like'%"+ksbh+"%')";
			}

			if(chkjfxx.Checked==true)
			{
				strSql+=" and c.ksbh in (select ksbh from fsksjfxx_ss where jfbz like '%未交费' )";
			}
		
			// Within each yxsm, px puts the ksfsm '22' rows first; rdo1 adds a descending zf sort
			// before the ksbh-suffix order.
			if(rdo1.Checked==true)	strSql+="   order by c.yxsm,c.px,c.ksfsm,c.bkzydm,c.zf desc,c.px1";
			else strSql+="  order by c.yxsm,c.px,c.ksfsm,c.bkzydm,c.px1";
			// The final query text is stored in session under "sql" on every bind.
			Session["sql"]= strSql;

			DataSet ds=new Comm().GetList(strSql);
			dgData.PageSize=15;
			pager.PageSize= 15;
			pager.RecordCount=ds.Tables[0].Rows.Count;
			// Session["PageFsmdcx_ss"] is read as a 1-based page number and defaults to 1; the
			// grid index below subtracts 1 from it.
			pager.CurrentPageIndex=int.Parse(Tools.IsNull(Session["PageFsmdcx_ss"],"1").ToString());				
			pager.CustomInfoText="记录总数：<font color='blue'><b>"+pager.RecordCount.ToString()+"</b></font>";
			pager.CustomInfoText+=" 总页数：<font color='blue'><b>"+pager.PageCount.ToString()+"</b></font>";
			pager.CustomInfoText+=" 当前页：<font color='red'><b>"+pager.CurrentPageIndex.ToString()+"</b></font>";
			pager.CustomInfoText+=" 每页：<font color='blue'><b>"+pager.PageSize.ToString()+"</b></font>条记录";
			// Sorting is applied in memory through the DataView, using the expression SortCommand
			// stored, such as "zf" or "zf desc"; an empty string keeps the SQL order.
			ds.Tables[0].DefaultView.Sort = Tools.IsNull(Session["SortFsmdcx_ss"],"").ToString();
			dgData.CurrentPageIndex=int.Parse(Tools.IsNull(Session["PageFsmdcx_ss"],"1").ToString())-1;				
			dgData.DataSource=ds.Tables[0].DefaultView;
			try
			{
				dgData.DataBind();
			}
			catch
			{
				// If the stored page is past the end, DataBind throws, and the grid moves to the
				// last page and binds again. For example, 20 rows at 15 per page give 2 pages, so
				// a stored page 4 falls back to index 1.
				dgData.CurrentPageIndex= dgData.PageCount -1; 
				dgData.DataBind();
			} 		
		}

		private void dgData_ItemCreated(object sender, DataGridItemEventArgs e)
		{
			// Header, footer and pager items have ItemIndex -1, so only data rows get the hover
			// colours.
			if (e.Item.ItemIndex >= 0)
			{
				e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#CBD5FF';");
				e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");
			}
		}

			
		#region Web 窗体设计器生成的代码
		/// <summary>
		/// InitializeComponent wires every handler, including Page_Load, so it must run before
		/// base.OnInit raises Init and before Load fires.
		/// </summary>
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的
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
			this.drpnd.SelectedIndexChanged += new System.EventHandler(this.drpnd_SelectedIndexChanged);
			this.drpyx.SelectedIndexChanged += new System.EventHandler(this.drpyx_SelectedIndexChanged);
			this.drpzy.SelectedIndexChanged += new System.EventHandler(this.drpzy_SelectedIndexChanged);
			this.drpyjfx.SelectedIndexChanged += new System.EventHandler(this.drpyjfx_SelectedIndexChanged);
			this.chkjfxx.CheckedChanged += new System.EventHandler(this.chkjfxx_CheckedChanged);
			this.rdo3.CheckedChanged += new System.EventHandler(this.rdo3_CheckedChanged);
			this.rdo4.CheckedChanged += new System.EventHandler(this.rdo4_CheckedChanged);
			this.Linkbutton1.Click += new System.EventHandler(this.Linkbutton1_Click);
			this.cmdPint.Click += new System.EventHandler(this.cmdPint_Click);
			this.lnkToExcel.Click += new System.EventHandler(this.lnkToExcel_Click);
			this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
			this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
			this.dgData.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.dgData_SortCommand);
			this.dgData.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemDataBound);
			this.pager.PageChanged += new Wuqi.Webdiyer.PageChangedEventHandler(this.pager_PageChanged);
			this.Image3.ServerClick += new System.Web.UI.ImageClickEventHandler(this.Image3_ServerClick);
			this.cmdRefresh.Click += new System.EventHandler(this.cmdRefresh_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void dgData_PageIndexChanged(object source, DataGridPageChangedEventArgs e)
		{
			// Stores the grid's new index under the same key BindData reads, then rebinds.
			Session["PageFsmdcx_ss"]=e.NewPageIndex ;
			BindData();
		}

		private void cmdRefresh_Click(object sender, System.EventArgs e)
		{
			// CurrentExecutionFilePath carries no query string, so the browser makes a fresh GET.
			// Page_Load then sees no postback and rebuilds every list from its defaults; the page
			// and sort values stored in session remain.
			Response.Write("<script>location.href='"+Request.CurrentExecutionFilePath+"'</script>");
		}

		private void Image3_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			BindData();
		}

		private void drpyx_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Changing yxsh refills its dependent lists before the grid is rebound, so BindData
			// sees the reset zydm and yjfxm selections.
			BindZy();
			BindYjfx();
			BindData();
		}

		private void drpzy_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Only yjfxm depends on zydm, so it alone is refilled before rebinding.
			BindYjfx();
			BindData();
		}

		private void pager_PageChanged( Object src, PageChangedEventArgs e )
		{
			// AspNetPager reports a 1-based page number, which matches what BindData expects.
			Session["PageFsmdcx_ss"]=e.NewPageIndex;
			BindData();
		}

		private void dgData_SortCommand(object source, DataGridSortCommandEventArgs e)
		{
			// Strips any arrow image from every header so that only the clicked column shows one.
			for(int i=0;i<dgData.Columns.Count;i++)  
			{      
				dgData.Columns[i].HeaderText=dgData.Columns[i].HeaderText.Replace("<img src='../images/down_arrow.gif' border=0>","");
				dgData.Columns[i].HeaderText=dgData.Columns[i].HeaderText.Replace("<img src='../images/up_arrow.gif' border=0>","");
			}
			// Clicking the current column again stores "<expr> desc". On the next click, "<expr>
			// desc" no longer equals the expression, so the sort returns to ascending: zf, then zf
			// desc, then zf.
			if(Tools.IsNull(Session["SortFsmdcx_ss"],"").ToString()==e.SortExpression)
			{
				Session["SortFsmdcx_ss"]=Session["SortFsmdcx_ss"] + " desc";
				for(int i=0;i<dgData.Columns.Count;i++)  
				{      
					if (dgData.Columns[i].SortExpression==e.SortExpression)
					{
						dgData.Columns[i].HeaderText=dgData.Columns[i].HeaderText+"<img src='../images/down_arrow.gif' border=0>";
						break;
					} 
				}
			}
			else
			{	
				// A different column starts ascending with an up arrow.
				Session["SortFsmdcx_ss"]=e.SortExpression;
				for(int i=0;i<dgData.Columns.Count;i++)  
				{      
					if (dgData.Columns[i].SortExpression==e.SortExpression)
					{
						dgData.Columns[i].HeaderText=dgData.Columns[i].HeaderText+"<img src='../images/up_arrow.gif' border=0>";
						break;
					} 				
				}
			}
			BindData();
		}

		private void drpnd_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Changing the year refills the yxsh and zydm lists, which both filter on nd; the grid
			// and the yjfxm list are not rebound in this handler.
			BindYx();
			BindZy();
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
			// window opens.
			BindData();
			// Session["zsnd"] holds the title text, which uses the selected item's text when a
			// yxsh is chosen and a general title otherwise.
			if(drpyx.SelectedValue!="")Session["zsnd"]=drpnd.SelectedValue+"年"+drpyx.SelectedItem.Text.Trim()+"复试名单";
			else Session["zsnd"]=drpnd.SelectedValue+"年各院系复试名单";
		
			// The script is registered under key "1", so only one startup script with that key is
			// emitted per response.
			Page.RegisterStartupScript("1","<script language=javascript>window.open('dyyxfsmd_ss_print.aspx')</script>");
		}

		/// <summary>
		/// 导出数据文件
		/// </summary>
		private void lnkToExcel_Click(object sender, System.EventArgs e)
		{
			string fName="fsmdcx";
			SystemFramework.DbFileMapDataSet ds;
			string strSql="";
			// The outer select lists only the exported columns, so the helper columns px, px1,
			// ksfsm and the rest are used for filtering and ordering but are left out of the file.
			strSql+="select 年度,考生报名号,考生编号,考生姓名,证件类型,证件号码,出生日期,民族,籍贯所在地,性别,婚否,";
			strSql+="政治面貌,户口所在地,户口地址,工作单位,通迅地址,邮政编码,联系电话,电子信箱,毕业年月,最后学历,";
			strSql+="最后学位,毕业学校,毕业专业,考生来源,报考类别,档案单位,档案地址,档案邮编,报考单位,报考专业码,";
			strSql+="报考专业,研究方向码,研究方向,考试方式,报考院系,现役军人码,专项计划,政治理论,成绩1,外国语名称,";
			strSql+="成绩2,业务课一,成绩3,业务课二,成绩4,总分, 交费备注 ";
			// Same union and branch rules as BindData, but with Chinese column aliases and lookups
			// that turn codes into display names.
			strSql+="from((select a.nd as '年度',a.bmh as '考生报名号',a.ksbh as '考生编号',a.xm '考生姓名',";
			strSql+="证件类型=(select zjlx from dm_zjlxm where zjlxm=a.zjlx),a.zjhm as '证件号码',a.csrq as '出生日期',";
			strSql+="民族=(select mz from dm_mz where mzm=a.mzm ),籍贯所在地=(select dmmc from dm_jg where dm=a.jgszdm),";
			strSql+="case when a.xbm='1' then '男' when a.xbm='2' then '女' end 性别,";
			strSql+="case when a.hfm='0' then '未婚' when a.hfm='1' then '己婚' end 婚否,";
			strSql+="政治面貌=(select zzmm from dm_zzmm where zzmmm=a.zzmmm),户口所在地=(select dmmc from dm_jg where dm=a.hkszdm),";			
			strSql+="a.hkszdxxdz as '户口地址',";
			strSql+="a.xxgzdw as '工作单位',a.txdz as '通迅地址',a.yzbm as '邮政编码',";
			strSql+="a.lxdh+'  '+a.yddh as '联系电话',a.dzxx as '电子信箱',a.byny as '毕业年月',最后学历=(select xl from dm_zhxl where xlm=a.xlm),";
			strSql+="最后学位=(select xw from dm_zhxw where xwm=a.xwm),a.bydwmc as '毕业学校',a.byzymc as '毕业专业',";
			strSql+="考生来源=(select ksly from dm_ksly where kslym=a.kslym),";
			strSql+="报考类别=(select bklb from dm_bklbm where bklbm=a.bklbm),a.daszdw as '档案单位',a.daszdwdz '档案地址',";
			strSql+="a.daszdwyzbm as '档案邮编',报考单位=(select yxmc from dm_gdyxdw where yxdm=a.bkdwdm),";
			strSql+="a.bkzydm as '报考专业码',";
			strSql+="报考专业=(select mc from py_zy where zydm=a.bkzydm),";
			strSql+="a.yjfxm as 研究方向码,研究方向=(select yjfxmc from zs_ss_yjfx where yjfxm=a.yjfxm and yxsh=a.yxsm and zydm=a.bkzydm),";
			strSql+="考试方式=(select ksfs from dm_ksfs where ksfsm=a.ksfsm),";
			strSql+="报考院系=(select xsmc from py_xs where xsbh=a.yxsm),";
			// Any xyjrm other than '1', including null, exports as 否.
			strSql+="case when isnull(a.xyjrm,'0')='1' then '是' else '否' end '现役军人码',";
			strSql+="专项计划=(select zxjh from dm_zxjh where zxjhm=a.zxjh),";
			// isnull turns the missing scores of outer-joined applicants into '0'.
			strSql+="a.zzllmc as '政治理论',isnull(b.zzllcj,'0') as '成绩1',a.wgymc as '外国语名称',";
			strSql+="isnull(b.wgycj,'0') as '成绩2',a.ywk1mc as '业务课一',isnull(b.ywk1cj,'0') as '成绩3',";
			strSql+="a.ywk2mc as '业务课二',isnull(b.ywk2cj,'0') as '成绩4',isnull(b.zf,'0') as '总分',交费备注=(select  jfbz from fsksjfxx_ss where ksbh=a.ksbh),";
			strSql+="'1' px,right(a.ksbh,5) px1,a.ksfsm,a.xlm,a.kslym,a.yxsm,a.bkzydm";
			strSql+=" from zs_sbm a,v_zs_ss_cjk b ";
			strSql+="where a.ksbh*=b.ksbh and a.nd='"+SqlLiteral(drpnd.SelectedValue)+"' and fsbj='1'";
			if(drpyx.SelectedValue!="")strSql+=" and a.yxsm='"+SqlLiteral(drpyx.SelectedValue)+"'";
			if(drpzy.SelectedValue!="")strSql+=" and a.bkzydm='"+SqlLiteral(drpzy.SelectedValue)+"'";
			if(drpyjfx.SelectedValue!="")strSql+=" and a.yjfxm='"+SqlLiteral(drpyjfx.SelectedValue)+"'";
			strSql+=" and a.ksfsm<>'22')";
			strSql+=" union ";
			strSql+="(select a.nd as '年度',a.bmh as '考生报名号',a.ksbh as '考生编号',a.xm '考生姓名',";
			strSql+="证件类型=(select zjlx from dm_zjlxm where zjlxm=a.zjlx),a.zjhm as '证件号码',a.csrq as '出生日期',";
			strSql+="民族=(select mz from dm_mz where mzm=a.mzm ),籍贯所在地=(select dmmc from dm_jg where dm=a.jgszdm),";
			strSql+="case when a.xbm='1' then '男' when a.xbm='2' then '女' end 性别,";
			strSql+="case when a.hfm='0' then '未婚' when a.hfm='1' then '己婚' end 婚否,";
			strSql+="政治面貌=(select zzmm from dm_zzmm where zzmmm=a.zzmmm),户口所在地=(select dmmc from dm_jg where dm=a.hkszdm),";			
			strSql+="a.hkszdxxdz as '户口地址',";
			strSql+="a.xxgzdw as '工作单位',a.txdz as '通迅地址',a.yzbm as '邮政编码',";
			strSql+="a.lxdh+' '+a.yddh as '联系电话',a.dzxx as '电子信箱',a.byny as '毕业年月',最后学历=(select xl from dm_zhxl where xlm=a.xlm),";
			strSql+="最后学位=(select xw from dm_zhxw where xwm=a.xwm),a.bydwmc as '毕业学校',a.byzymc as '毕业专业',";
			strSql+="考生来源=(select ksly from dm_ksly where kslym=a.kslym),";
			strSql+="报考类别=(select bklb from dm_bklbm where bklbm=a.bklbm),a.daszdw as '档案单位',a.daszdwdz '档案地址',";
			strSql+="a.daszdwyzbm as '档案邮编',报考单位=(select yxmc from dm_gdyxdw where yxdm=a.bkdwdm),";
			strSql+="a.bkzydm as '报考专业码',";
			strSql+="报考专业=(select mc from py_zy where zydm=a.bkzydm),";
			strSql+="a.yjfxm as 研究方向码,研究方向=(select yjfxmc from zs_ss_yjfx where yjfxm=a.yjfxm and yxsh=a.yxsm and zydm=a.bkzydm),";
			strSql+="考试方式=(select ksfs from dm_ksfs where ksfsm=a.ksfsm),";
			strSql+="报考院系=(select xsmc from py_xs where xsbh=a.yxsm),";
			strSql+="case when isnull(a.xyjrm,'0')='1' then '是' else '否' end '现役军人码',";
			strSql+="专项计划=(select zxjh from dm_zxjh where zxjhm=a.zxjh),";
			strSql+="a.zzllmc as '政治理论',isnull(b.zzllcj,'0') as '成绩1',a.wgymc as '外国语名称',";
			strSql+="isnull(b.wgycj,'0') as '成绩2',a.ywk1mc as '业务课一',isnull(b.ywk1cj,'0') as '成绩3',";
			strSql+="a.ywk2mc as '业务课二',isnull(b.ywk2cj,'0') as '成绩4',isnull(b.zf,'0') as '总分',交费备注=(select jfbz from fsksjfxx_ss where ksbh=a.ksbh) ,";
			strSql+="'0' px,'1'+right(a.ksbh,4) px1,a.ksfsm,a.xlm,a.kslym,a.yxsm,a.bkzydm";
			strSql+=" from zs_sbm a,v_zs_ss_cjk b ";
			strSql+="where a.ksbh*=b.ksbh";
			if(drpyx.SelectedValue!="")strSql+=" and a.yxsm='"+SqlLiteral(drpyx.SelectedValue)+"'";
			if(drpzy.SelectedValue!="")strSql+=" and a.bkzydm='"+SqlLiteral(drpzy.SelectedValue)+"'";
			if(drpyjfx.SelectedValue!="")strSql+=" and a.yjfxm='"+SqlLiteral(drpyjfx.SelectedValue)+"'";
			strSql+=" and a.nd='"+SqlLiteral(drpnd.SelectedValue)+"' and  a.ksfsm='22')) c where 1=1";

			if(rdo4.Checked==true)
			{
				strSql+=" and (c.xlm='3' or c.xlm='4' or c.kslym='6') and c.ksfsm<>'25'";
			}		
			
			if(drpksfs.SelectedValue!="")strSql+=" and c.ksfsm='"+SqlLiteral(drpksfs.SelectedValue)+"'";
			if(txtksbh.Text.Trim()!="")
			{
				string ksbh=txtksbh.Text.Replace("'","''");
				// The outer query can only see the inner aliases, so the search uses 考生编号 and
				// 考生姓名. Here 考生姓名 is the plain name, not markup.
				strSql+=" and (c.考生编号='"+ksbh+"' or c.考生姓名 like'%"+ksbh+"%')";
			}
		
			if(chkjfxx.Checked==true)
			{
				strSql+=" and c.考生编号 in (select ksbh from fsksjfxx_ss where jfbz like '%未交费' )";
			}
		
			// Mirrors BindData's ordering, with 总分 standing in for zf.
			if(rdo1.Checked==true)	strSql+="   order by c.yxsm,c.px,c.ksfsm,c.bkzydm,c.总分 desc,c.px1";
			else strSql+="  order by c.yxsm,c.px,c.ksfsm,c.bkzydm,c.px1";	

			// The "N" format gives 32 hex digits with no hyphens, so each export writes to its own
			// new folder, and concurrent exports of fsmdcx.dbf do not overwrite one another.
			string sSubDir=Guid.NewGuid().ToString("N");
			ds=new SystemFramework.DbFileMapDataSet(Server.MapPath("../dbf/"+sSubDir+"/"),fName,DbFileMapDataSet.TableType.dBASE);
		
			DataSet rs=new Comm().GetList(strSql);			
			
			string sUrl="";
			// Convert writes the DataSet to the dBASE file and returns false on failure; the file
			// is opened in a new window only on success.
			if(ds.Convert(rs))
			{
				sUrl=string.Format("../dbf/{0}/{1}.dbf",sSubDir,fName);			
				Response.Write("<script language=javascript>window.open('"+sUrl+"')</script>");
			}
			else
			{
				PageCtrl.ShowMessage(this,"导出失败，请联系管理员!");
			}
		}

		private void Linkbutton1_Click(object sender, System.EventArgs e)
		{
			// BindData runs first so Session["sql"] matches the filters the title describes.
			BindData();
			Session["nd"]=drpnd.SelectedValue;
			string bt=drpnd.SelectedValue+"年";
			if(drpyx.SelectedValue!="")
			{
				bt+=drpyx.SelectedItem.Text.Trim();
				// zydm and yjfxm text is added only when a yxsh is selected. With all three set,
				// the title reads year, yxsh text, zydm text plus 专业, yjfxm text plus 研究方向, then
				// 复试考生照片清单.
				if(drpzy.SelectedValue!="")bt+=drpzy.SelectedItem.Text.Trim()+"专业";
				if(drpyjfx.SelectedValue!="")bt+=drpyjfx.SelectedItem.Text.Trim()+"研究方向";
			}
			else bt+="各院系";
			bt+="复试考生照片清单";
			Session["bt"]=bt;
			Page.RegisterStartupScript("1","<script language=javascript>window.open('fskszpqd_ss1.aspx')</script>");
		}

		private void drpyjfx_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			BindData();
		}

		private void Linkbutton2_Click(object sender, System.EventArgs e)
		{
		}

		private void chkjfxx_CheckedChanged(object sender, System.EventArgs e)
		{
			BindData();
		}
		/// <summary>
		/// Reads the uploaded file into a DataSet using its last three characters as the type,
		/// replaces the whole of fsksjfxx_ss with its ksbh and jfbz values, and returns true or
		/// throws.
		/// </summary>
		private bool DataImp()
		{
			string fName=sFileName;
			string nd=drpnd.SelectedValue;
			// The type comes from the file name, not from the upload's content type; for example,
			// list.xls gives XLS.
			string fileType=fName.Substring(fName.Length-3,3).ToUpper();
			string filePath=Server.MapPath(sUploadPath);
			string msg="";
			DataSet ds=new DataSet();

			if (fileType=="MDB")
			{
				SystemFramework.DbFileMapDataSet msDs=new DbFileMapDataSet(Server.MapPath(filePath+fName),fName,DbFileMapDataSet.TableType.MSAccess);	
				ds=msDs.Convert();
			}	
			if (fileType=="DBF")
			{
				SystemFramework.DbFileMapDataSet msDs=new DbFileMapDataSet(filePath,fName,DbFileMapDataSet.TableType.dBASE);	
				ds=msDs.Convert();
			}
			if (fileType=="XLS")
			{
				SystemFramework.DbFileMapDataSet msDs=new DbFileMapDataSet(filePath,fName,DbFileMapDataSet.TableType.Excel);	
				ds=msDs.Convert();
			}
			if (fileType=="XML")
			{			
				SystemFramework.DbFileMapDataSet msDs=new DbFileMapDataSet(filePath,fName,DbFileMapDataSet.TableType.XML);	
				ds=msDs.Convert();
			}
			int i=0;
			string k="";
			Comm comModule=new Comm();

			//删除原有的数据
			try
			{
				// Every existing row is deleted before any insert. If this step fails, its message
				// is collected and the inserts still run.
				comModule.ExecuteSql("delete from fsksjfxx_ss   ");
			}
			catch(Exception exc)
			{
				msg+=Tools.StringToAlert(exc.Message);
			}

			// The first table must have ksbh and jfbz columns; each value is trimmed and
			// quote-doubled before being inserted.
			foreach(DataRow _dr in ds.Tables[0].Rows)
			{
				i++;				
				String strSql=" ";				
				// k holds the first column's value, used only to identify a failing row in the
				// error text; i is the 1-based row count.
				k=_dr[0].ToString();			

				strSql+="insert into fsksjfxx_ss(ksbh,jfbz)";
				strSql+="  values('"+_dr["ksbh"].ToString().Trim().Replace("'","''")+"','"+_dr["jfbz"].ToString().Trim().Replace("'","''")+"')";
				

				try
				{
					comModule.ExecuteSql(strSql);
				}
				catch(Exception exc)
				{					
					// A failed insert is recorded and the loop continues. Rows already inserted,
					// and the earlier delete, are not undone.
					msg+=Tools.StringToAlert(exc.Message)+" 错误在第"+i.ToString()+"行,关键字："+k+"'<br>";
				}				
			}
			// Any collected error becomes one exception carrying every message, so the caller's
			// rebind is skipped; otherwise a success alert is registered.
			if (msg.Length==0) 
				Page.RegisterStartupScript("1","<script language=javascript>alert('导入成功');</script>");	
			else 
				throw new Exception(msg);

			return true;
		}

		private string UploadFile()
		{		
			if(upFile.PostedFile.ContentLength >0)
			{
				string fileName=upFile.PostedFile.FileName ;
				// Keeps only the text after the last backslash, because some browsers send the
				// full client path.
				fileName = fileName.Split('\\')[fileName.Split('\\').Length-1];
				int fileSize=upFile.PostedFile.ContentLength ;
				//获取上传文件类型
				string fileType=upFile.PostedFile.ContentType ;
				// Files go into a per-year folder under uploadfiles, which is created when
				// missing; a file with the same name in that folder is overwritten.
				string dirPath="./uploadfiles/"+DateTime.Now.ToString("yyyy")+"/";

				////创建文件夹
				sUploadPath = dirPath;
				if (!System.IO.Directory.Exists(Server.MapPath(dirPath))) 
					System.IO.Directory.CreateDirectory(Server.MapPath(dirPath));		
				dirPath=Server.MapPath(dirPath);				
				////保存文件
				upFile.PostedFile.SaveAs(dirPath + "/" + fileName);
				return fileName;
			}
			// An empty upload returns an empty string and leaves sUploadPath unchanged.
			return "";
		}

		private void Imagebutton2_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			if (upFile.PostedFile.ContentLength<=0)
			{
				PageCtrl.ShowMessage(this,"请选择上传的数据文件!");				
				return;
			}
			string fileType=upFile.PostedFile.FileName.Substring(upFile.PostedFile.FileName.Length-3,3).ToUpper();
			// The & operators do not short-circuit. The file is rejected only when the content
			// type is not application/msaccess and the extension is none of DBF, XLS, MDB or XML.
			if ((upFile.PostedFile.ContentType!="application/msaccess")&(fileType!="DBF")&(fileType!="XLS")&(fileType!="MDB")&(fileType!="XML"))
			{
				PageCtrl.ShowMessage(this,"请选择正确的ACCESS/EXCEL/DBF/XML文件!");					
				return;
			}

			// UploadFile must run first, because it sets sFileName and sUploadPath, which DataImp
			// reads.
			sFileName=UploadFile();
			
			// DataImp either returns true or throws, so the grid is rebound only after a complete
			// import.
			if(DataImp())
			{
				BindData();
			}
		}

		private void dgData_ItemDataBound(object sender, DataGridItemEventArgs e)
		{
		}
		
		
	}
}
