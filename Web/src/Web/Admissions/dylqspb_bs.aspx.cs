/*
 * Searches admitted doctoral candidates by college, major, admission category, enrolment setting,
 * exam number and exam-number range, and shows them in a DataGrid paged by 10. BindData builds one
 * SQL statement from the filter controls, runs it, and binds the result, with the page and sort
 * kept in Session under Pagedylqspb_bs and Sortdylqspb_bs. The college list drives the major list,
 * so BindYx must run before BindZy. The finished SQL text is also left in Session["sprs_bs"], and
 * the print link checks it to decide whether to open the print page.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using Admissions5.SystemFramework;
using Admissions5.Component;
using Wuqi.Webdiyer;

namespace Web.Admissions
{
	/// <summary>
	/// dylqspb_bs 的摘要说明。
	/// </summary>
	public class dylqspb_bs : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected Wuqi.Webdiyer.AspNetPager pager;
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected System.Web.UI.WebControls.LinkButton linkPrint;
		protected System.Web.UI.WebControls.DropDownList drpyx;
		protected System.Web.UI.WebControls.DropDownList drpzy;
		protected System.Web.UI.WebControls.DropDownList drplqlb;
		protected System.Web.UI.WebControls.TextBox txtksbh;
		protected System.Web.UI.WebControls.TextBox txtksdm;
		protected System.Web.UI.WebControls.TextBox txtjsdm;
		protected System.Web.UI.WebControls.DropDownList drprxjj;
		protected System.Web.UI.WebControls.ImageButton btnSearch;
	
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
			this.drpyx.SelectedIndexChanged += new System.EventHandler(this.drpyx_SelectedIndexChanged);
			this.btnSearch.Click += new System.Web.UI.ImageClickEventHandler(this.btnSearch_Click);
			this.linkPrint.Click += new System.EventHandler(this.linkPrint_Click);
			this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
			this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
			this.dgData.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.dgData_SortCommand);
			this.pager.PageChanged += new Wuqi.Webdiyer.PageChangedEventHandler(this.pager_PageChanged);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置初始化页的用户代码
			if (!Page.IsPostBack)
			{           
				// The lists are bound before BindData because it reads their selected values as
				// filters.
				Binddrop();
				BindData(); 
			}
		}

		private void Binddrop() 
		{
			// BindZy filters majors by drpyx.SelectedValue, so it has to follow BindYx.
			BindYx();
			BindZy();
			drplqlb.DataSource=new Comm().GetList("select bklb,bklbm from dm_bklbm_bs order by bklbm");
			drplqlb.DataTextField="bklb";
			drplqlb.DataValueField="bklbm";
			drplqlb.DataBind();
			// The empty-valued first entry means "no category filter" in BindData.
			drplqlb.Items.Insert(0, new ListItem("--请选择--" , ""));
		}

		private void BindYx() 
		{
			if (Session["Zsgl_LoginUserYx"].ToString() !="")
			{
				// A user with a college in Session sees only the colleges matching that value, and
				// no "all" entry is added for them.
				drpyx.DataSource=	new Comm().GetList("select * from zs_bs_yxsh where yxsh like '"+SqlValue(Session["Zsgl_LoginUserYx"].ToString())+"' order by yxsh").Tables[0].DefaultView;
				drpyx.DataTextField="yxmc";
				drpyx.DataValueField="yxsh";
				drpyx.DataBind();
			}
			else
			{
				drpyx.DataSource=	new Comm().GetList("select * from zs_bs_yxsh order by yxsh").Tables[0].DefaultView;
				drpyx.DataTextField="yxmc";
				drpyx.DataValueField="yxsh";
				drpyx.DataBind();
			}
			if(Session["Zsgl_LoginUserYx"].ToString()=="")drpyx.Items.Insert(0, new ListItem("--请选择--" , ""));
		}
		private void BindZy() 
		{
			// When the college placeholder is selected the query filters on an empty college code;
			// the "--请选择--" entry is always added.
			drpzy.DataSource=new Comm().GetList("select zydm,zymc from zs_bs_zydm where yxsh='"+SqlValue(drpyx.SelectedValue)+"' order by zydm").Tables[0].DefaultView;
			drpzy.DataTextField="zymc";
			drpzy.DataValueField="zydm";
			drpzy.DataBind();
			drpzy.Items.Insert(0, new ListItem("--请选择--" , ""));
		}

		private static string SqlValue(string value)
		{
			return value == null ? value : value.Replace("'", "''");
		}

		private void BindData() 
		{
			// Rows come only from zs_bs_lqb records flagged lqbj='1' joined to zs_bbk on ksbh, and
			// the legacy *= operator is a left outer join, so candidates with no row in
			// v_zs_bs_cjk still appear with null scores. Style 111 formats csrq as yyyy/mm/dd. The
			// CASE expressions pick values by code: xb from xbm, the degree certificate number by
			// the first character of xwm, the diploma number by xlm (null for other codes), and zf
			// becomes the text '免试' for ksfsm 22 or 23.
			string sqlstr="select (select dwdm from zs_dwxx)+(select dwmc from zs_dwxx) as lqdw," +
						  "a.ksbh,(select xh from zs_bs_xjybk where ksbh=a.ksbh) as xh,b.xm,"+
						  "mz=(select mz from dm_mz where mzm=b.mzm ),"+
						  "case when b.xbm='1' then '男' else '女' end xb,"+
						  "zjlx=(select zjlx from dm_zjlxm where zjlxm=b.zjlx),"+
						  "b.zjhm,csrq=convert(varchar,b.csrq,111),"+
						  "ksly=(select ksly from dm_ksly_bs where kslym=b.kslym),"+
						  "ksfs=(select dmmc from dm_ksfs_bs where dm=b.ksfsm),"+
						  "bklb=(select bklb from dm_bklbm_bs where bklbm=b.bklbm),"+
						  "b.txdz,b.yzbm,b.xxgzdw,b.daszdw,b.daszdwdz,b.daszdwyzbm,"+
						  "b.xsxwdw,b.xsxwny,zhxw=(select dmmc from dm_xwlx_bs where dm=b.xwm),"+
						  "case when left(b.xwm,1)='4' then b.xsxwzsbh else b.ssxwzsbh end xwzsbh,"+
						  "zhxl=(select xl from dm_zhxl_bs where xlm=b.xlm),"+
						  "case when b.xlm='3' then b.bkbyzsbh when b.xlm='2' then b.ssbyzsbh end xlzsbh,"+
						  "b.wgymc,b.ywk1mc,b.ywk2mc,c.wgycj,c.ywk1cj,c.ywk2cj,"+
						  "case when b.ksfsm='22' or b.ksfsm='23' then '免试' else convert(varchar,c.zf) end zf,"+
						  "fscj=(select fscj from zs_bs_fscj where ksbh=a.ksbh),"+
						  "zzllcj=(select zzllcj from zs_bs_jscj where ksbh=a.ksbh),"+
						  "jscj1=(select jscj1 from zs_bs_jscj where ksbh=a.ksbh),"+
						  "jscj2=(select jscj2 from zs_bs_jscj where ksbh=a.ksbh),"+
						  "lqyx=(select yxmc from zs_bs_yxsh where yxsh=a.yxsm),"+
						  "lqzy=(select zymc from zs_bs_zydm where zydm=a.zydm and yxsh=a.yxsm),"+
						  "lqds=(select top 1 dsxm from zs_bs_dsxx where dsbh=a.dsbh),"+
						  "lqlb=(select bklb from dm_bklbm_bs where bklbm=a.lqlbm),"+
						  "b.dxwpdw" +
						  " from  zs_bs_lqb a,zs_bbk b,v_zs_bs_cjk c where a.ksbh=b.ksbh and b.ksbh*=c.ksbh and a.lqbj='1'";
                      
            
			// Each non-empty filter adds one more AND condition, with quotes doubled by SqlValue.
			if (drpyx.SelectedValue!="")
				{
					sqlstr+=" and a.yxsm='"+SqlValue(drpyx.SelectedValue) +"'"; 
				}
			
			if(drpzy.SelectedValue!="")
				{
					sqlstr+=" and a.zydm='"+SqlValue(drpzy.SelectedValue)+"'"; 
				}
			if(drplqlb.SelectedValue!="")
				{
					sqlstr+=" and a.lqlbm='"+SqlValue(drplqlb.SelectedValue)+"'"; 
				}
			if(drprxjj.SelectedValue!="")
				{
					sqlstr+=" and b.rxjj='"+SqlValue(drprxjj.SelectedValue)+"'"; 
				}
			if(txtksbh.Text!="")
				{
					sqlstr+=" and a.ksbh='"+SqlValue(txtksbh.Text)+"'"; 
				}
			// The range is checked only when both bounds are given; each must parse as a long, or
			// the message is shown and BindData returns without touching the grid or
			// Session["sprs_bs"].
			if(txtksdm.Text!="" && txtjsdm.Text!="")
				{
					try
					{
						// For example, a start of 200 and an end of 150 are rejected before any
						// query runs.
						if (long.Parse(txtksdm.Text)>long.Parse(txtjsdm.Text))
						{
							PageCtrl.ShowMessage(this,"开始编号不能大于结束编号！"); 
							return;
						}
						
					}
					catch 
					{
						PageCtrl.ShowMessage(this,"请输入正确的考生编号!"); 
						return;
					}
				}
			// The bounds are compared with ksbh as quoted text in SQL, so one bound alone is also
			// accepted.
			if(txtksdm.Text!="")
			{
				sqlstr+=" and a.ksbh>='"+SqlValue(txtksdm.Text)+"'"; 
			}
			if(txtjsdm.Text!="")
			{
				sqlstr+=" and a.ksbh<='"+SqlValue(txtjsdm.Text)+"'"; 
			}
			// The default order is college then xh; a stored grid sort is applied afterwards on
			// the DataView.
			sqlstr+="  order by a.yxsm,a.xh";

			// Storing the SQL only after every check passes lets linkPrint_Click tell a failed
			// search from a good one.
			Session["sprs_bs"]=sqlstr;
			DataSet myds=new Comm().GetList(sqlstr);

			// The DataGrid and the pager use the same page size so their page counts agree, e.g.
			// 25 rows give 3 pages.
			dgData.PageSize=10;
			pager.PageSize=10;
			pager.RecordCount     =myds.Tables[0].Rows.Count;
			// The Session page number is 1-based; the DataGrid below gets it minus one.
			pager.CurrentPageIndex=int.Parse(Tools.IsNull(Session["Pagedylqspb_bs"],"1").ToString());
			pager.CustomInfoText  ="记录总数：<font color='blue'><b>"+pager.RecordCount.ToString()+"</b></font>";
			pager.CustomInfoText +=" 总页数：<font color='blue'><b>"+pager.PageCount.ToString()+"</b></font>";
			pager.CustomInfoText +=" 当前页：<font color='red'><b>"+pager.CurrentPageIndex.ToString()+"</b></font>";
			pager.CustomInfoText +=" 每页：<font color='blue'><b>"+pager.PageSize.ToString()+"</b></font>条记录";

			myds.Tables[0].DefaultView.Sort=Tools.IsNull(Session["Sortdylqspb_bs"],"").ToString();
			dgData.CurrentPageIndex=int.Parse(Tools.IsNull(Session["Pagedylqspb_bs"],"1").ToString())-1;
			dgData.DataSource=myds.Tables[0].DefaultView;
			// If the stored page is past the end of a smaller result, the paged DataGrid throws
			// and the last page is bound instead.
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

		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			// Only data rows (ItemIndex >= 0) get the hover colour.
			if(e.Item.ItemIndex >=0)
			{
				e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#C7F8AE';");
				e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");
			}
		}

		private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// DataGrid indexes start at 0, so one is added to keep the Session page 1-based like
			// the pager's.
			Session["Pagedylqspb_bs"] = e.NewPageIndex + 1;
			BindData();
		}

		private void btnSearch_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			BindData();
		}

		private void pager_PageChanged(object src, Wuqi.Webdiyer.PageChangedEventArgs  e)
		{
			// AspNetPager indexes are 1-based and go into Session unchanged.
			Session["Pagedylqspb_bs"] = e.NewPageIndex;
			BindData();
		}


		private void dgData_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
		{
			for (int i=0; i < dgData.Columns.Count; i ++)
			{
				dgData.Columns[i].HeaderText=dgData.Columns[i].HeaderText.Replace("<img src='../images/down_arrow.gif' border=0>","").Replace("<img src='../images/up_arrow.gif' border=0>","");
			}
			// The same column clicked twice becomes "col desc"; a third click no longer matches,
			// so the sort goes back to ascending "col".
			if (Tools.IsNull(Session["Sortdylqspb_bs"],"").ToString() == e.SortExpression)
			{
				// The down arrow marks the descending column after all old arrows were stripped
				// above.
				Session["Sortdylqspb_bs"] = Session["Sortdylqspb_bs"] + " desc";
				for (int i=0; i < dgData.Columns.Count; i ++)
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
				Session["Sortdylqspb_bs"] = e.SortExpression;
				for (int i=0; i < dgData.Columns.Count; i ++)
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

		private void linkPrint_Click(object sender, System.EventArgs e)
		{
			// Clearing the stored SQL first means it is set again only if BindData passes
			// validation.
			Session["sprs_bs"]=null;
			BindData(); 
			// Still null means the range check returned early, so no print window is opened.
			if(Session["sprs_bs"]==null)
				return;
			Page.RegisterStartupScript("1", "<script language=javascript>window.open('dylqspb_bs_print.aspx')</script>");
		}

		private void drpyx_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// The major list is rebuilt for the new college and reset to its placeholder before
			// the grid is requeried.
			BindZy();
			BindData();
		}
	}
}
