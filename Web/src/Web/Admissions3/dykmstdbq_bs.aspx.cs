/*
 * Lists ksbh, xm and a subject code and name for dydm 1, 2 and 3 in a paged, sortable grid, with a
 * ksrq text and the kch and zwh values from zs_bs_kcap. BindData builds one SQL statement, stores
 * it in Session, runs it and binds the result. The paging and sorting handlers only update Session
 * values and call BindData again. Because the page number and sort order live in Session, they
 * carry over between postbacks.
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
using Wuqi.Webdiyer;
namespace Web.Admissions3
{
	public class SubjectRosterPage : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.LinkButton linkPrint;
		protected System.Web.UI.WebControls.TextBox txtkmdm1;
		protected System.Web.UI.WebControls.TextBox txtkmdm2;
		protected System.Web.UI.HtmlControls.HtmlInputImage Image3;
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected Wuqi.Webdiyer.AspNetPager pager;

		private void Page_Load(object sender, System.EventArgs e)
		{

			if (!this.Page.IsPostBack)
			{	 
				BindData();

			}
		}
		private void BindData()
		{   
			// The date and time text for dym 1, 2 and 3 from zs_bs_kssjsz. Each is inlined into
			// the query as a quoted literal with its single quotes doubled.
			string yscj1,yscj2,yscj3;
			yscj1=new Comm().ExecuteScalar("select ksrq+' '+kssj from zs_bs_kssjsz where dym='1'").ToString();
			yscj2=new Comm().ExecuteScalar("select ksrq+' '+kssj from zs_bs_kssjsz where dym='2'").ToString();
			yscj3=new Comm().ExecuteScalar("select ksrq+' '+kssj from zs_bs_kssjsz where dym='3'").ToString();
			// A union of three selects from zs_bbk. The dydm 1 branch uses wgym, dydm 2 uses ywk1m
			// and dydm 3 uses ywk2m, each only when the code's first character equals the dydm and
			// the code is listed in zs_bs_kskm for it. Every branch keeps rows whose rxjj matches
			// the currentxq='1' row of zs_bszsbmsz and whose sqrq lies between its wbksrq and
			// wbjzrq. The outer where 1=1 lets the filter below start with and.
			string strSql="select * from (select distinct ksbh,xm,wgym+wgymc kmmc,"
				+"'"+yscj1.Replace("'","''")+"' as ksrq,wgym as kmdm,kch=(select top 1 kch from zs_bs_kcap where ksbh=zs_bbk.ksbh and dydm='1'),zwh=(select top 1 bz from zs_bs_kcap where ksbh=zs_bbk.ksbh and dydm='1') "
				+"from zs_bbk where rxjj=(select rxjj from zs_bszsbmsz where currentxq='1')"
				+" and sqrq between (select wbksrq from zs_bszsbmsz where currentxq='1') "
				+" and (select wbjzrq from zs_bszsbmsz where currentxq='1') and left(wgym,1)='1' and wgym in(select kskmdm from zs_bs_kskm where dydm='1')"
                        
				+" union "
				+"select distinct ksbh,xm,ywk1m+ywk1mc kmmc,"
				+"'"+yscj2.Replace("'","''")+"' as ksrq, ywk1m as kmdm,kch=(select top 1 kch from zs_bs_kcap where ksbh=zs_bbk.ksbh and dydm='2'),zwh=(select top 1 bz from zs_bs_kcap where ksbh=zs_bbk.ksbh and dydm='2') "
				+"from zs_bbk where rxjj=(select rxjj from zs_bszsbmsz where currentxq='1') "
				+" and sqrq between (select wbksrq from zs_bszsbmsz where currentxq='1') "
				+" and (select wbjzrq from zs_bszsbmsz where currentxq='1') and left(ywk1m,1)='2' and ywk1m in(select kskmdm from zs_bs_kskm where dydm='2' )"


				+" union "
				+" select distinct ksbh,xm,ywk2m+ywk2mc kmmc,"
				+"'"+yscj3.Replace("'","''")+"' as ksrq,ywk2m as kmdm,kch=(select top 1 kch from zs_bs_kcap where ksbh=zs_bbk.ksbh and dydm='3'),zwh=(select top 1 bz from zs_bs_kcap where ksbh=zs_bbk.ksbh and dydm='3') "
				+"from zs_bbk where rxjj=(select rxjj from zs_bszsbmsz where currentxq='1')"
				+" and sqrq between (select wbksrq from zs_bszsbmsz where currentxq='1') "
				+" and (select wbjzrq from zs_bszsbmsz where currentxq='1') "
				+" and left(ywk2m,1)='3' and ywk2m in(select kskmdm from zs_bs_kskm where dydm='3')) a where 1=1";
				
			// The range applies only when both boxes are filled and compares the codes as strings,
			// inclusive at both ends. For example, 101 and 205 keep codes from 101 up to 205.
			if(this.txtkmdm1.Text.Trim()!="" && this.txtkmdm2.Text.Trim()!="")
			{
				strSql+=" and kmdm>='"+this.txtkmdm1.Text.Replace("'","''")+"' and kmdm<='"+this.txtkmdm2.Text.Replace("'","''")+"'";
			}
			strSql+=" order by kmdm,ksbh";
			// Stored on every bind, so Session holds the SQL for the filters of the most recent
			// bind.
			Session["dykmstdbq_bs"] = strSql;
			
			DataSet ds=new Comm().GetList(strSql);
			dgData.PageSize=15;
			pager.PageSize=15;
			pager.RecordCount=ds.Tables[0].Rows.Count;
			// The pager counts pages from 1 and the grid from 0, and Session holds the 1-based
			// number, defaulting to 1. For example, a stored 3 gives pager page 3 and grid index
			// 2.
			pager.CurrentPageIndex=int.Parse(Tools.IsNull(Session["Pagwdykmstdbq_bs"],"1").ToString());//dykmstdbq_bs
			pager.CustomInfoText="记录总数：<font color='blue'><b>"+pager.RecordCount+"</b></font>";
			pager.CustomInfoText+=" 总页数：<font color='blue'><b>"+pager.PageCount.ToString()+"</b></font>";
			pager.CustomInfoText+=" 当前页：<font color='red'><b>"+pager.CurrentPageIndex.ToString()+"</b></font>";
			pager.CustomInfoText+=" 每页：<font color='blue'><b>"+pager.PageSize.ToString()+"</b></font>条记录";
			// The stored sort is applied to the view before binding. An empty value keeps the
			// query's kmdm, ksbh order.
			ds.Tables[0].DefaultView.Sort =Tools.IsNull(Session["Sortwdykmstdbq_bs"],"").ToString();//dykmstdbq_bs
			dgData.CurrentPageIndex=int.Parse(Tools.IsNull(Session["Pagwdykmstdbq_bs"],"1").ToString())-1;//dykmstdbq_bs
			dgData.DataSource=ds.Tables[0].DefaultView;
			// A stored page past the end, for example after the subject range narrows the rows,
			// makes DataBind throw; the grid then shows its last page.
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
			this.linkPrint.Click += new System.EventHandler(this.linkPrint_Click);
			this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
			this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
			this.pager.PageChanged += new Wuqi.Webdiyer.PageChangedEventHandler(this.pager_PageChanged);
			this.Image3.ServerClick += new System.Web.UI.ImageClickEventHandler(this.Image3_ServerClick);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion



		/// <summary>
		/// Rebinds first so the SQL in Session matches the current filter boxes when the print
		/// window opens.
		/// </summary>
		private void linkPrint_Click(object sender, System.EventArgs e)
		{
			BindData();
			this.Page.RegisterStartupScript("1","<script language=javascript>window.open('dykmstdbq_bs_print.aspx')</script>");
		}

		private void btnSearch_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
		}

		private void Image3_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			BindData();
		}

		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			if(e.Item.ItemIndex>=0)
			{
				e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#CBD5FF';" ); 
				e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");
			}
		}

		private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// Grid indexes start at 0, so one is added to store the 1-based number BindData
			// expects.
			Session["Pagwdykmstdbq_bs"]=e.NewPageIndex+1;//dykmstdbq_bs
			this.BindData();
		}

		private void pager_PageChanged(object src, Wuqi.Webdiyer.PageChangedEventArgs e)
		{
			// The pager's index is already 1-based and is stored unchanged.
			Session["Pagwdykmstdbq_bs"]=e.NewPageIndex;//dykmstdbq_bs
			this.BindData();
		}

		/// <summary>
		/// Strips the arrow images from every header, then toggles the sort. Clicking the column
		/// already sorted ascending stores expr desc and adds a down arrow; any other click stores
		/// expr and adds an up arrow. A third click on the same column compares expr desc with
		/// expr, finds no match and returns to ascending.
		/// </summary>
		private void dgData_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
		{
			int i;
			for(i=0;i<dgData.Columns.Count;i=i+1)
			{
				dgData.Columns[i].HeaderText = dgData.Columns[i].HeaderText.Replace("<img src='../images/down_arrow.gif' border=0>","").Replace("<img src='../images/up_arrow.gif' border=0>","");
			}
			if(Tools.IsNull(Session["Sortwdykmstdbq_bs"],"").ToString()==e.SortExpression)//dykmstdbq_bs
			{
				Session["Sortwdykmstdbq_bs"] =e.SortExpression +" desc";//dykmstdbq_bs
				for(int j=0;j<dgData.Columns.Count;j=j+1)
				{
					if(dgData.Columns[j].SortExpression ==e.SortExpression)
					{
						dgData.Columns[j].HeaderText=dgData.Columns[j].HeaderText+"<img src='../images/down_arrow.gif' border=0>";
						break;
					}
				}
			}
			else
			{
				Session["Sortwdykmstdbq_bs"] =e.SortExpression;
				for(int j=0;j<dgData.Columns.Count;j=j+1)
				{
					if(dgData.Columns[j].SortExpression ==e.SortExpression)
					{
						dgData.Columns[j].HeaderText=dgData.Columns[j].HeaderText+"<img src='../images/up_arrow.gif' border=0>";
						break;
					}
				}
			}
			BindData();
		}
	}
}
