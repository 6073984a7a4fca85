/*
 * Lists the rows of zs_sbm for one year in a paged, sortable grid, with scores from v_zs_ss_cjk,
 * and can narrow them to a college and a major. On the first request Page_Load binds the year,
 * college and major lists in that order, because each list's query reads the selection of the list
 * before it. BindData then builds and runs the query. The change, page, sort, search and print
 * handlers all end in BindData. It reads the page number and sort expression back from the session
 * keys PageFsmdcx_ss and SortFsmdcx_ss, which those handlers write, and it leaves the final SQL in
 * Session["sql"].
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Admissions5.SystemFramework;
using Wuqi.Webdiyer;
using Admissions5.Component;

namespace Web.Admissions3
{
	public class AdmissionListPage : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected System.Web.UI.HtmlControls.HtmlInputImage Image3;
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
		protected System.Web.UI.WebControls.CheckBox chksftms;
		protected System.Web.UI.WebControls.LinkButton cmdPint;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if (!Page.IsPostBack)
			{
				BindDrop();
				BindData();				
			}
		}

	
		
		#region 绑定控件
		private void BindDrop()
		{
			// The order matters: BindYx filters by the chosen year, and BindZy filters by the
			// chosen year and college.
			BindNd();
			BindYx();
			BindZy();
		}		
		

		
		private void BindNd()
		{
			//绑定年度 
			drpnd.DataSource=new Comm().GetList("select distinct nd from zs_sbm union select zsnd from zs_dwxx order by nd desc").Tables[0].DefaultView;
			drpnd.DataTextField="nd";
			drpnd.DataValueField="nd";
			drpnd.DataBind();

		}
		
		private void BindYx()
		{
			//绑定系别
			if (Session["Zsgl_LoginUserYx"].ToString()!="")
				
			{
				
				// A user whose session carries a college value sees only colleges matching it
				// through like, and the blank choice is withheld, so the college filter always
				// applies to that user.
				drpyx.DataSource=new Comm().GetList("select * from zs_ss_yxsh where yxsh like '" + SqlText(Session["Zsgl_LoginUserYx"].ToString()) + "' and nd='"+SqlText(drpnd.SelectedValue)+"' order by yxsh").Tables[0].DefaultView;
				drpyx.DataTextField="yxmc";
				drpyx.DataValueField="yxsh";
				drpyx.DataBind();
			}

			else 
			{
				drpyx.DataSource=new Comm().GetList("select * from zs_ss_yxsh where nd='"+SqlText(drpnd.SelectedValue)+"' order by yxsh").Tables[0].DefaultView;
				drpyx.DataTextField="yxmc";
				drpyx.DataValueField="yxsh";
				drpyx.DataBind();
			}        

			// Only unrestricted users get a blank first entry, which leaves the college condition
			// out of the query.
			if (Session["Zsgl_LoginUserYx"].ToString()=="")
			{drpyx.Items.Insert(0,new  ListItem("--请选择--",""));}
        
		}
		
		private void BindZy()
		{
			//绑定专业
			drpzy.DataSource = new Comm().GetList("select zydm,zymc from zs_ss_zydm where nd='"+SqlText(drpnd.SelectedValue)+"' and yxsh='"+SqlText(drpyx.SelectedValue)+"' order by zydm").Tables[0].DefaultView;
			drpzy.DataTextField="zymc";
			drpzy.DataValueField="zydm";
			drpzy.DataBind();
			// The blank first entry means all majors, so BindData adds no major condition.
			drpzy.Items.Insert(0,new  ListItem("--请选择--",""));
		}

		/// <summary>
		/// Doubles single quotes so a value can sit inside a quoted SQL literal, and turns null
		/// into an empty string; for example, O'Neil becomes O''Neil.
		/// </summary>
		private static string SqlText(string value)
		{
			return value == null ? "" : value.Replace("'", "''");
		}
		
		private void BindData()
		{
			//组合成绘的条件
			string strsql;
			// Two selects over the same columns are unioned into the derived table c. The first
			// takes rows whose ksfsm is not '22' and the second only rows where it is. Each tags
			// its rows with px and px1 for ordering.
			strsql="select * from("; 

			//有考生编号 
			strsql+= "(select a.ksbh,'<a href=# onclick=javascript:window.open(''../fsgl/ksbmxx_ss.aspx?id='+a.bmh+'&Action=view'','''','''') >'";
			// The name is HTML-escaped, ampersand first so the entities added later are not
			// escaped twice, and then wrapped in a link that opens the detail window by bmh.
			strsql+="+replace(replace(replace(replace(replace(xm,'&','&amp;'),'<','&lt;'),'>','&gt;'),'\"','&quot;'),'''','&#39;')+'</a>' xm,case when xbm='1' then '男' when xbm='2' then '女' end xb,yxsm,bkzydm,";
			strsql+="mz=(select mz from dm_mz where mzm=a.mzm),";
			strsql+="hkszd=(select dmmc from dm_jg where dm=a.hkszdm),";
			strsql+="zzmm=(select zzmm from dm_zzmm where zzmmm=a.zzmmm),";
			strsql+="ksly=(select ksly from dm_ksly where kslym=a.kslym),";
			strsql+="xsmc=(select xsmc from py_xs where xsbh=a.yxsm),";
			strsql+="bkzy=(select mc from py_zy where zydm=a.bkzydm),";
			strsql+="yjfx=(select yjfxmc from zs_ss_yjfx where yxsh=a.yxsm and zydm=a.bkzydm and yjfxm=a.yjfxm),";
			strsql+="ksfs=(select ksfs from dm_ksfs where ksfsm=a.ksfsm),";
			strsql+="byyx=(select yxmc from dm_gdyxdw where yxdm=a.bydwm),";
			strsql+="byzymc,xl=(select xl from dm_zhxl where xlm=a.xlm),";
			strsql+="xw=(select xw from dm_zhxw where xwm=a.xwm),xxgzdw,";
			strsql+="b.zzllcj zzll,b.wgycj wgy,b.ywk1cj ywk1,b.ywk2cj ywk2,b.zf, ";
			// px1 keeps the last five characters of ksbh, so a ksbh ending in 00042 sorts as
			// 00042.
			strsql+="'1' px,right(a.ksbh,5) px1,a.ksfsm,a.xlm,a.kslym,a.xm as xm1,";
			strsql+="a.zxjh,bklb=(select bklb from dm_bklbm where bklbm=a.bklbm) ,a.zzllmc,a.wgymc,a.ywk1mc,a.ywk2mc";
			// The *= condition is the older SQL Server outer-join form, so rows of zs_sbm with no
			// match in v_zs_ss_cjk are kept, with null scores.
			strsql+=" from zs_sbm a,v_zs_ss_cjk b ";
			strsql+="where a.ksbh*=b.ksbh and a.nd='"+SqlText(drpnd.SelectedValue)+"' ";
			if (drpyx.SelectedValue!="")
				strsql+=" and a.yxsm='" +  SqlText(drpyx.SelectedValue) + "'" ;
			if (drpzy.SelectedValue!="")
				strsql+=" and a.bkzydm='" + SqlText(drpzy.SelectedValue) + "'" ;
			strsql+= " and a.ksfsm<>'22')";
			
			strsql+=" union " ;
			
			//无考生编号
			strsql+="(select a.ksbh,'<a href=# onclick=javascript:window.open(''../fsgl/ksbmxx_ss.aspx?id='+a.bmh+'&Action=view'','''','''') >'";
			strsql+="+replace(replace(replace(replace(replace(xm,'&','&amp;'),'<','&lt;'),'>','&gt;'),'\"','&quot;'),'''','&#39;')+'</a>' xm,case when xbm='1' then '男' when xbm='2' then '女' end xb,yxsm,bkzydm,";
			strsql+="mz=(select mz from dm_mz where mzm=a.mzm),";
			strsql+="hkszd=(select dmmc from dm_jg where dm=a.hkszdm),";
			strsql+="zzmm=(select zzmm from dm_zzmm where zzmmm=a.zzmmm),";
			strsql+="ksly=(select ksly from dm_ksly where kslym=a.kslym),";
			strsql+="xsmc=(select xsmc from py_xs where xsbh=a.yxsm),";
			strsql+="bkzy=(select mc from py_zy where zydm=a.bkzydm),";
			strsql+="yjfx=(select yjfxmc from zs_ss_yjfx where yxsh=a.yxsm and zydm=a.bkzydm and yjfxm=a.yjfxm),";
			strsql+="ksfs=(select ksfs from dm_ksfs where ksfsm=a.ksfsm),";
			strsql+="byyx=(select yxmc from dm_gdyxdw where yxdm=a.bydwm),";
			strsql+="byzymc,xl=(select xl from dm_zhxl where xlm=a.xlm),";
			strsql+="xw=(select xw from dm_zhxw where xwm=a.xwm),xxgzdw,";
			strsql+="b.zzllcj zzll,b.wgycj wgy,b.ywk1cj ywk1,b.ywk2cj ywk2,b.zf,";
			// Here px is '0', and px1 puts a 1 before the last four characters, so a ksbh ending
			// in 0042 sorts as 10042. Because px comes before ksfsm in the order, these rows come
			// first within each college.
			strsql+="'0' px,'1'+right(a.ksbh,4) px1,a.ksfsm,a.xlm,a.kslym,a.xm as xm1,";
			strsql+="a.zxjh,bklb=(select bklb from dm_bklbm where bklbm=a.bklbm),a.zzllmc,a.wgymc,a.ywk1mc,a.ywk2mc";
			strsql+=" from zs_sbm a,v_zs_ss_cjk b ";
			strsql+="where a.ksbh*=b.ksbh";
			if (drpyx.SelectedValue!="")
				strsql+=" and a.yxsm='" +  SqlText(drpyx.SelectedValue) + "'" ;
			if (drpzy.SelectedValue!="")
				strsql+=" and a.bkzydm='" + SqlText(drpzy.SelectedValue) + "'" ;
			strsql+=" and a.nd='"+SqlText(drpnd.SelectedValue)+"' and  a.ksfsm='22')) c where 1=1";
			
			// This order applies to the union's output; the DataView sort set below reorders the
			// rows again once a header has been clicked.
			strsql+="  order by c.yxsm,c.px,c.ksfsm,c.bkzydm,c.px1";
			Session["sql"]=strsql;
			DataSet ds=new Comm().GetList(strsql);
			dgData.PageSize=15;
			pager.PageSize=15;
			pager.RecordCount=ds.Tables[0].Rows.Count;
			// The session holds a one-based page number, and 1 is used when nothing is stored.
			pager.CurrentPageIndex=int.Parse((Tools.IsNull(Session["PageFsmdcx_ss"],"1")).ToString());
			pager.CustomInfoText="记录总数：<font color='blue'><b>"+pager.RecordCount.ToString()+"</b></font>"; 
			pager.CustomInfoText+=" 总页数：<font color='blue'><b>"+pager.PageCount.ToString()+"</b></font>";
			pager.CustomInfoText+=" 当前页：<font color='red'><b>"+pager.CurrentPageIndex.ToString()+"</b></font>";
			pager.CustomInfoText+=" 每页：<font color='blue'><b>"+pager.PageSize.ToString()+"</b></font>条记录";
			ds.Tables[0].DefaultView.Sort=Tools.IsNull(Session["SortFsmdcx_ss"],"").ToString();
			// The grid index is zero-based, so a stored 3 selects index 2, the third page of 15
			// rows.
			dgData.CurrentPageIndex=int.Parse((Tools.IsNull(Session["PageFsmdcx_ss"],"1")).ToString())-1;
			dgData.DataSource=ds.Tables[0].DefaultView;
			

			
			try
			{
				dgData.DataBind();
			}
			catch
			{
				// A stored page can lie past the end after a narrower filter, for example page 5
				// when 20 rows give only 2 pages. The bind then throws, and the retry shows index
				// 1, the last page.
				dgData.CurrentPageIndex = dgData.PageCount-1;
				dgData.DataBind();
			}
		}


		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			// Header, footer and pager items have an index of -1, so only data rows get the hover
			// colour.
			if ( e.Item.ItemIndex >= 0 ) 
			{
				e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#CBD5FF';");
				e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';"); 
			}
		}
		


		#endregion
		
		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			// InitializeComponent runs before base.OnInit so that Page_Load and the control
			// handlers are attached before the Load event fires.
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
			this.cmdPint.Click += new System.EventHandler(this.cmdPint_Click);
			this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
			this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
			this.dgData.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.dgData_SortCommand);
			this.pager.PageChanged += new Wuqi.Webdiyer.PageChangedEventHandler(this.pager_PageChanged);
			this.Image3.ServerClick += new System.Web.UI.ImageClickEventHandler(this.Image3_ServerClick);
			this.cmdRefresh.Click += new System.EventHandler(this.cmdRefresh_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// The grid reports a zero-based index, which is stored plus one to match the one-based
			// value BindData reads.
			Session["PageFsmdcx_ss"]=e.NewPageIndex+1;
			BindData();
		}

		private void cmdRefresh_Click(object sender, System.EventArgs e)
		{
			// The script reloads the page path as a fresh request that is not a postback, so
			// Page_Load rebinds every list; the session page and sort are kept.
			Response.Write("<script>location.href='"+Request.CurrentExecutionFilePath+"'</script>");
		}

		private void Image3_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			

			BindData();
		}

		private void drpyx_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// The major list is rebuilt for the new college with its blank entry first, so the
			// search runs without a major filter.
			BindZy();

			BindData();
			

		}

		private void drpzy_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			BindData();
			
		}

		private void pager_PageChanged(object src, Wuqi.Webdiyer.PageChangedEventArgs e)
		{
			// The pager's page number is stored unchanged, and BindData reads it as one-based.
			Session["PageFsmdcx_ss"]=e.NewPageIndex;
			BindData();
		}

		private void dgData_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
		{
			// Arrow images from the previous sort are stripped from every header so that only the
			// clicked column carries one.
			for (int i=0;i<dgData.Columns.Count;i++)
			{
				dgData.Columns[i].HeaderText=dgData.Columns[i].HeaderText.Replace("<img src='../images/down_arrow.gif' border=0>","");
				dgData.Columns[i].HeaderText=dgData.Columns[i].HeaderText.Replace("<img src='../images/up_arrow.gif' border=0>","");
			}
			// A second click on the current column appends desc. A third click no longer equals
			// the stored expression, so it resets to ascending.
			if (Tools.IsNull(Session["SortFsmdcx_ss"],"").ToString()==e.SortExpression)
			{
				Session["SortFsmdcx_ss"]=Session["SortFsmdcx_ss"]+" desc";
				for (int i=0;i<dgData.Columns.Count;i++)
					if (dgData.Columns[i].SortExpression==e.SortExpression)
					{
						dgData.Columns[i].HeaderText=dgData.Columns[i].HeaderText+"<img src='../images/down_arrow.gif' border=0>";
						break;
					}
			}
			else
			{
				Session["SortFsmdcx_ss"]=e.SortExpression;
				for (int i=0;i<dgData.Columns.Count;i++)
					if (dgData.Columns[i].SortExpression==e.SortExpression)
					{
						dgData.Columns[i].HeaderText=dgData.Columns[i].HeaderText+"<img src='../images/up_arrow.gif' border=0>";
						break;
					}
			}
			BindData();
		}


		private void drpnd_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Colleges depend on the year, and majors depend on both the year and the college, so
			// they are rebound in this order before the search.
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
			// BindData runs first so that Session["sql"] holds the query for the current filter
			// when the print window opens.
			BindData();
			this.Page.RegisterStartupScript("1", "<script language=javascript>window.open('dyzkksmc_print.aspx')</script>");

		}
	}
}
