/*
 * Lists applicants whose sqshzt is 4 or 5 in a paged, sortable grid, and exports the same set as a
 * FoxPro table. On first load the page fills drpnd, then drpyx, then drpzy, and then runs
 * BindData. Each dropdown query reads the one bound before it, so that order must hold. BindData
 * rebuilds the SQL from the current filters every time. Page number and sort expression are kept
 * in Session, so the grid's pager, the AspNetPager and the sort handler all share them across
 * postbacks.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Infragistics.WebUI.WebDataInput;
using System.Data.OleDb;

namespace Web.Tmsgl
{
	public class nlqksSearch : System.Web.UI.Page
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
		protected Infragistics.WebUI.WebDataInput.WebDateTimeEdit txtcsrq;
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
		protected System.Web.UI.WebControls.CheckBox chksftms;
		protected System.Web.UI.WebControls.DropDownList drpksfs;
		protected System.Web.UI.WebControls.TextBox txtksbh;
		protected System.Web.UI.WebControls.LinkButton cmdPint;
		protected System.Web.UI.WebControls.DropDownList drpksly;
		protected System.Web.UI.WebControls.LinkButton lnkToExcel;

		/// <summary>
		/// Binding runs only on the first request. After that the dropdowns keep their items
		/// through view state, and the event handlers call BindData themselves.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if(!IsPostBack)
			{
				BindDrop();
				BindData();
			}
		}

		#region 绑定下拉框
		private void BindDrop()//绑定学院和专业下拉框
		{
			//绑定年度

			BindNd();


			//绑定学院系部
			BindYx();

			//绑定专业
			BindZy();

		}
		private void BindNd()
		{
			drpnd.DataSource= new Admissions5.Component.Comm().GetList("select distinct nd from zs_sbm union select zsnd from zs_dwxx order by nd desc").Tables[0].DefaultView;
			drpnd.DataTextField="nd";
			drpnd.DataValueField="nd";
			drpnd.DataBind();
		}
		/// <summary>
		/// When Session["Zsgl_LoginUserYx"] is non-empty, the list is limited to rows whose yxsh
		/// matches it with like. No placeholder is added in that case, so the first matching item
		/// is selected and BindData always filters by it.
		/// </summary>
		private void BindYx()
		{
			//绑定学院系部
			if (Session["Zsgl_LoginUserYx"].ToString()!="")
			//如果有则为学院用户,只显示该学院的设臵的站点信息
			{
				drpyx.DataSource= new Admissions5.Component.Comm().GetList("select * from zs_ss_yxsh where yxsh like '"+Session["Zsgl_LoginUserYx"].ToString()+"' and nd='"+drpnd.SelectedValue.Replace("'","''")+"' order by yxsh").Tables[0].DefaultView;
			}
			else
			//如为该学校管理员用户则绑定全部学院
			{
				drpyx.DataSource= new Admissions5.Component.Comm().GetList("select * from zs_ss_yxsh where nd='"+drpnd.SelectedValue.Replace("'","''")+"' order by yxsh").Tables[0].DefaultView;
			}
			drpyx.DataTextField="yxmc";
			drpyx.DataValueField="yxsh";
			drpyx.DataBind();
			// Only the unrestricted list gets a placeholder with value "". Leaving it selected
			// makes BindData and BindZy skip the yxsh filter.
			if (Session["Zsgl_LoginUserYx"].ToString()=="")
				drpyx.Items.Insert(0,new ListItem("--请选择--",""));
		}
		/// <summary>
		/// This reads drpnd and drpyx, so it must run after both are bound. The placeholder goes in
		/// at index 0 after binding, so a fresh bind leaves "" selected and no zydm filter applies.
		/// </summary>
		private void BindZy()
		{
			//绑定专业
			drpzy.DataSource= new Admissions5.Component.Comm().GetList("select zydm,zymc from zs_ss_zydm where nd='"+drpnd.SelectedValue.Replace("'","''")+"' and yxsh='"+drpyx.SelectedValue.Replace("'","''")+"' order by zydm").Tables[0].DefaultView;
			drpzy.DataTextField="zymc";
			drpzy.DataValueField="zydm";
			drpzy.DataBind();
			drpzy.Items.Insert(0,new ListItem("--请选择--",""));
		}
		#endregion

		#region 绑定数据
		private void BindData()
		{
			// The first column is built in SQL as an HTML anchor that opens djxxView.aspx for the
			// row's sqbh. A plain copy is kept as sqbh1. Inside the string literal, quotes are
			// doubled for SQL.
			string sql="select id,'<a href=# onclick=javascript:window.open(''djxxView.aspx?sqbh='+sqbh+'&Action=view'','''','''') >'";
			sql+="+sqbh+'</a>'  sqbh,sqbh as sqbh1,xm,byyx=(select yxmc from dm_gdyxdw where yxdm=zs_tmsxxb.byyx),cclb=(select gxxz from dm_xxfl where dwdm=zs_tmsxxb.byyx),";
			sql+="nlqyx=(select yxmc from zs_ss_yxsh where nd=(select zsnd from zs_dwxx) and yxsh=zs_tmsxxb.lqyxsh),";
			sql+="nlqzy=(select zymc from zs_ss_zydm where nd=(select zsnd from zs_dwxx) and zydm=zs_tmsxxb.lqzydm and yxsh=zs_tmsxxb.lqyxsh),";
			// A null sqshzt counts as '0'. Only '4' and '5' survive the where clause below, but
			// the case still maps every code.
			sql+="case when isnull(sqshzt,'0')='0' then '招办等待考生书面申请材料' when isnull(sqshzt,'0')='1' then '申请信息招办审核合格递交院系审核' when isnull(sqshzt,'0')='-1' then '申请信息招办审核不合格谢谢申请'";
			sql+=" when isnull(sqshzt,'0')='2' then '己被院系拟面试等待招办确认' when isnull(sqshzt,'0')='-2' then '申请信息院系审核不合格退回招办'";
			sql+=" when isnull(sqshzt,'0')='3' then '招办己确认面试资格' when isnull(sqshzt,'0')='-3' then '申请信息院系审核不合格条件不符合谢谢申请'";
			sql+=" when isnull(sqshzt,'0')='4' then '己被院系拟录取等待招办确认' when isnull(sqshzt,'0')='-4' then '面试不合格退回招办'  when isnull(sqshzt,'0')='5' then '招办确认拟录取' when isnull(sqshzt,'0')='-5' then '条件不符合谢谢申请' end status,";
			sql+="dsxm=(select dsxm from zs_dsxx where dsbh=zs_tmsxxb.dsbh and yxsh=zs_tmsxxb.lqyxsh and zydm=zs_tmsxxb.lqzydm)";
			sql+=	" from zs_tmsxxb where isnull(sqshzt,'0') in('4','5')";  			
			
			//查询申请信息中在报考学院中的报名信息
			if (drpyx.SelectedValue!="")
				sql+=" and ((sqyxsh='"+drpyx.SelectedValue.Replace("'","''")+"' and isnull(tjbj,'0')='0') or (tjyx='"+drpyx.SelectedValue.Replace("'","''")+"' and isnull(tjbj,'0')='1'))";
			//查询报名信息中在报考专业中的报名信息
			if (drpzy.SelectedValue!="")
				sql+=" and (sqzydm='"+drpzy.SelectedValue.Replace("'","''")+"' or tjzy='"+drpzy.SelectedValue.Replace("'","''")+"')";
			// When drpksly is "2" no filter is added. When it is "1", byyx must be one of the dwdm
			// values in zs_dwxx. Any other value requires byyx to be outside that set.
			if (drpksly.SelectedValue!="2")
				if (drpksly.SelectedValue=="1")//本校
					sql+=" and byyx in(select distinct dwdm From zs_dwxx)";
				else
					sql+=" and byyx not in (select distinct dwdm From zs_dwxx)";

			// Matches the text as a substring of either sqbh or xm. Single quotes are doubled
			// before they are placed in the literal.
			if (txtksbh.Text.Trim()!="")
				sql+=" and (sqbh like '%"+txtksbh.Text.Replace("'","''")+"%' or xm like '%"+txtksbh.Text.Replace("'","''")+"%')";
			sql+=" order by sqbh";	

			DataSet ds = new Admissions5.Component.Comm().GetList(sql);
			Session["tmsnlqqd_DataSet"]=ds;
			dgData.PageSize =15;
			pager.PageSize = 15;
			// RecordCount is the full row count, and the DataGrid pages the whole DataView in
			// memory. For example, 40 rows at 15 per page gives 3 pages.
			pager.RecordCount = ds.Tables[0].Rows.Count;
			// The session value is a 1-based page number, and "1" is the fallback given to
			// Tools.IsNull. The grid's index is this value minus 1.
			pager.CurrentPageIndex=int.Parse(Admissions5.SystemFramework.Tools.IsNull(Session["PagnlqSearch_ss"],"1").ToString());
			pager.CustomInfoText = "记录总数：<font color='blue'><b>"+pager.RecordCount.ToString()+"</b></font>";
			pager.CustomInfoText += " 总页数：<font color='blue'><b>"+pager.PageCount.ToString()+"</b></font>";
			pager.CustomInfoText += " 当前页：<font color='red'><b>"+pager.CurrentPageIndex.ToString()+"</b></font>";
			pager.CustomInfoText += " 每页：<font color='blue'><b>"+pager.PageSize.ToString()+"</b></font>条记录";
			DataView dv = ds.Tables[0].DefaultView;
			// The DataView is sorted before binding, so the paging follows the sorted order. An
			// empty fallback leaves rows in the SQL's sqbh order.
			dv.Sort = Admissions5.SystemFramework.Tools.IsNull(Session["SortnlqSearch_ss"],"").ToString();

			dgData.CurrentPageIndex=int.Parse(Admissions5.SystemFramework.Tools.IsNull(Session["PagnlqSearch_ss"],"1").ToString())-1;
			dgData.DataSource=dv;
			// DataBind throws when the stored page no longer exists. For example, page 5 is stored
			// but a new filter leaves 20 rows (2 pages). The retry then binds the last page the
			// grid reports.
			try
			{
				dgData.DataBind();
			}
			catch
			{
				dgData.CurrentPageIndex=dgData.PageCount-1;
				dgData.DataBind();
			}

		}

		private void dgData_ItemCreated(object sender, DataGridItemEventArgs e)
		{
			// Header, footer and pager rows have an ItemIndex of -1. Only data rows get the hover
			// colours.
			if (e.Item.ItemIndex >= 0)
			{
				e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#CBD5FF';");
				e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");

			}

		}
		#endregion
		#region Web 窗体设计器生成的代码
		/// <summary>
		/// InitializeComponent runs before base.OnInit. That way every handler, including
		/// Page_Load, is attached before those events can fire.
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
		/// 设计器支持所需的方法 -- 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{	
			this.drpyx.SelectedIndexChanged += new System.EventHandler(this.drpyx_SelectedIndexChanged);
			this.drpzy.SelectedIndexChanged += new System.EventHandler(this.drpzy_SelectedIndexChanged);
			this.cmdPint.Click += new System.EventHandler(this.cmdPint_Click);
			this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
			this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
			this.dgData.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.dgData_SortCommand);
			this.pager.PageChanged += new Wuqi.Webdiyer.PageChangedEventHandler(this.pager_PageChanged);
			this.Image3.ServerClick += new System.Web.UI.ImageClickEventHandler(this.Image3_ServerClick);
			this.lnkToExcel.Click += new System.EventHandler(this.lnkToExcel_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion
		#region 排序
		/// <summary>
		/// The DataGrid's NewPageIndex is 0-based. Adding 1 stores the same 1-based number that
		/// pager_PageChanged stores, so both pagers stay in step.
		/// </summary>
		private void dgData_PageIndexChanged(object source, DataGridPageChangedEventArgs e)
		{
			
			Session["PagnlqSearch_ss"]=e.NewPageIndex+1;
			BindData();
		}

		/// <summary>
		/// BindZy runs first, because its list depends on the new drpyx value. Rebinding it also
		/// puts the placeholder first, so BindData does not filter by a zydm from the old yxsh.
		/// </summary>
		private void drpyx_SelectedIndexChanged(object sender, EventArgs e)
		{
			this.BindZy();
			this.BindData();
		}
		private void drpzy_SelectedIndexChanged(object sender, EventArgs e)
		{
			this.BindData();
		}

		private void pager_PageChanged(object src, Wuqi.Webdiyer.PageChangedEventArgs e)
		{
			// Stored as-is, because BindData treats this session value as 1-based.
			Session["PagnlqSearch_ss"]=e.NewPageIndex;
			BindData();
		}

		/// <summary>
		/// Clicking the current sort column appends " desc". The next click no longer equals the
		/// column name, so it resets to ascending. For example: "sqbh" (up arrow), then "sqbh desc"
		/// (down arrow), then "sqbh" (up arrow).
		/// </summary>
		private void dgData_SortCommand(object source, DataGridSortCommandEventArgs e)
		{
			
			// Arrow images are stripped from every header first, so only the clicked column shows
			// one.
			for(int h=0;h<this.dgData.Columns.Count;h++)
				dgData.Columns[h].HeaderText = dgData.Columns[h].HeaderText.Replace("<img src='../images/down_arrow.gif' border=0>","").Replace("<img src='../images/up_arrow.gif' border=0>","");
			//Sort Current Expression
			if(Admissions5.SystemFramework.Tools.IsNull(Session["SortnlqSearch_ss"],"").ToString()==e.SortExpression)
			{
				Session["SortnlqSearch_ss"]=Session["SortnlqSearch_ss"] + " desc";
				for(int i=0;i<this.dgData.Columns.Count;i++)
				{
					if(this.dgData.Columns[i].SortExpression == e.SortExpression)
					{
						
						this.dgData.Columns[i].HeaderText = this.dgData.Columns[i].HeaderText+"<img src='../images/down_arrow.gif' border=0>";
						
						
						break;
					}
				}
			}
			else		//Sort Other Expression
			{
				Session["SortnlqSearch_ss"]=e.SortExpression;
				for(int i=0;i<this.dgData.Columns.Count;i++)
				{
					if(dgData.Columns[i].SortExpression == e.SortExpression)
					{
						
						this.dgData.Columns[i].HeaderText = this.dgData.Columns[i].HeaderText+"<img src='../images/up_arrow.gif' border=0>";
						break;
					}
				}
			}
			BindData();
		}
		#endregion

		/// <summary>
		/// Session["yx"] is set only when a yxsh is selected. With the placeholder, any earlier
		/// value stays in Session. The list page opens in a new window through a startup script.
		/// </summary>
		private void cmdPint_Click(object sender, System.EventArgs e)
		{
			if (drpyx.SelectedValue!="")
				Session["yx"]=drpyx.SelectedValue;
			Page.RegisterStartupScript("1","<script language=javascript>window.open('tmsnlqPint_ksqd.aspx')</script>");

		}
		/// <summary>
		/// Re-runs BindData with the current filters and the stored page and sort.
		/// </summary>
		private void Image3_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			BindData();
		}

		/// <summary>
		/// Applies the same filters as BindData. Some columns take the a. prefix because zs_tmsxxb
		/// is joined here.
		/// </summary>
		private void lnkToExcel_Click(object sender, System.EventArgs e)
		{
			//文件名如果用汉字可能会出错，用拼音代替
			string filename = "tmsmd";
			string sql="select a.id,a.sqbh,a.xm,a.sfzh,a.ksbh,a.xb,a.csrq,a.byyx,a.byzy,a.bzyrs,a.bzypm,a.sfqhb,";
			sql+="a.cet4cj,a.cet6cj,a.lxdh,a.tmzgbm,a.yzbm,a.zgbmtxdz,a.sqyxsh,a.sqzydm,a.sqshzt,a.msbj,a.lqyxsh,a.lqzydm,";
			sql+="a.yxyj,a.zbyj,a.lqbj,a.bz,a.tjyx,a.tjzy,a.tjbj,a.dsbh,a.mszy,a.bkxh,a.sbldbj,a.yzbm_ks,a.txdz_ks, ";
			sql+="b.bkzhcj,b.jccscj,b.fscj,b.zcj,b.pm ";
			// The left join keeps applicants with no zs_ss_tmscj row. Their b columns come back
			// null.
			sql+=	" from zs_tmsxxb a left join zs_ss_tmscj b on a.sqbh=b.sqbh  where isnull(sqshzt,'0') in ('4','5')";  			
			
			//查询申请信息中在报考学院中的报名信息
			if (drpyx.SelectedValue!="")
				sql+=" and ((sqyxsh='"+drpyx.SelectedValue.Replace("'","''")+"' and isnull(a.tjbj,'0')='0') or (tjyx='"+drpyx.SelectedValue.Replace("'","''")+"' and isnull(a.tjbj,'0')='1'))";
			//查询报名信息中在报考专业中的报名信息
			if (drpzy.SelectedValue!="")
				sql+=" and (sqzydm='"+drpzy.SelectedValue.Replace("'","''")+"' or tjzy='"+drpzy.SelectedValue.Replace("'","''")+"')";
			if (drpksly.SelectedValue!="2")
				if (drpksly.SelectedValue=="1")//本校
					sql+=" and byyx in(select distinct dwdm From zs_dwxx)";
				else
					sql+=" and byyx not in (select distinct dwdm From zs_dwxx)";

			if (txtksbh.Text.Trim()!="")
				sql+=" and (a.sqbh like '%"+txtksbh.Text.Replace("'","''")+"%' or xm like '%"+txtksbh.Text.Replace("'","''")+"%')";

			sql+=" order by a.sqbh";	

			DataSet ds = new Admissions5.Component.Comm().GetList(sql);
			// Each export writes to a new subfolder named by a 32-hex-digit GUID. Concurrent
			// exports therefore never share the same tmsmd.dbf path.
			string sSubDir=Guid.NewGuid().ToString("N");
			SystemFramework.DbFileMapDataSet dbfds = new SystemFramework.DbFileMapDataSet(Server.MapPath("../dbf/"+sSubDir+"/"),filename,SystemFramework.DbFileMapDataSet.TableType.FoxPro2);
			string returnmsg ="";
			// On success a script opens the relative .dbf path. Otherwise a message is shown and
			// no file link is written.
			if(dbfds.Convert(ds))
			{
				returnmsg ="../dbf/"+sSubDir+"/"+filename+".dbf";
				Response.Write("<script language=javascript>window.open('"+returnmsg+"')</script>");
			}
			else
				Admissions5.SystemFramework.PageCtrl.ShowMessage(this,"导出失败，请联系管理员!");
		}

	}
}
