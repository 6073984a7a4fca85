/*
 * Lists zs_sbm candidates of one year who have at least one zs_ss_cscj row with cj '-1' or '-2',
 * leaving out ksfsm '22' and optionally limited to one bmddm, with one column of cj per dydm.
 * Page_Load binds the years, then the bmd codes, then the grid, because the later two read the
 * selected year. Paging and sorting follow the same session-driven scheme as
 * ExamSubjectAbsenceListPage, under the same session keys. Printing sends the grid query and the
 * selected bmd name to qkwjlist_ss_print.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Text ;
using System.Data.OleDb;

using Admissions5.SystemFramework;

namespace Web.Scores
{
	public class ScoreAbsenceListPage : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected Wuqi.Webdiyer.AspNetPager pager;
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected string sUploadPath;
		protected string sFileName;
		protected System.Web.UI.WebControls.ImageButton btnSearch;
		protected System.Web.UI.WebControls.DropDownList drpnd;
		protected System.Web.UI.WebControls.DropDownList drpbmd;
		protected System.Web.UI.WebControls.LinkButton linkPrint;
		protected System.Web.UI.WebControls.LinkButton lnkToExcel;
	
		private void Page_Load(object sender, System.EventArgs e)
		{
			if (!IsPostBack)
			{
				BindNd() ;
				BindBmd();
				BindData();
			}
		}
		private void BindNd()
		{
			drpnd.DataSource=new Admissions5.Component.Comm().GetList("select distinct nd from zs_sbm union select zsnd from zs_dwxx order by nd desc").Tables[0].DefaultView;
			drpnd.DataTextField="nd";
			drpnd.DataValueField="nd";
			drpnd.DataBind();
		}
		private void BindBmd()
		{
			// The bmd list holds only codes that have a candidate of the selected year with a cj
			// '-1' or '-2' row.
			drpbmd.DataSource=new Admissions5.Component.Comm().GetList("select bmddm,bmddm+' '+bmdmc as bmdmc from zs_dm_bmd where bmddm in(select distinct bmddm from zs_sbm where nd='"+SqlText(drpnd.SelectedValue)+"' and ksbh in(select distinct ksbh from zs_ss_cscj where nd='"+SqlText(drpnd.SelectedValue)+"' and cj in('-1','-2')))");
			drpbmd.DataTextField="bmdmc";
			drpbmd.DataValueField="bmddm";
			drpbmd.DataBind();
			// A placeholder with an empty value is added after DataBind, and BiuldSQL then applies
			// no bmd filter.
			drpbmd.Items.Insert(0,new System.Web.UI.WebControls.ListItem("--请选择--",""));
		}



		/// <summary>
		/// Fetches every row, then pages in memory at 15 per page; the page number is 1-based in
		/// the session and 0-based in the grid.
		/// </summary>
		private void BindData()
		{
			DataSet ds=new Admissions5.Component.Comm().GetList(BiuldSQL());
			dgData.PageSize=15;
			pager.PageSize=15;
			pager.RecordCount=ds.Tables[0].Rows.Count;
			pager.CurrentPageIndex=int.Parse(Tools.IsNull(Session["Pagesckscjk_ss"],"1").ToString());
			pager.CustomInfoText="记录总数：<font color='blue'><b>"+pager.RecordCount.ToString()+"</b></font>";
			pager.CustomInfoText+=" 总页数：<font color='blue'><b>"+pager.PageCount.ToString()+"</b></font>";
			pager.CustomInfoText+=" 当前页：<font color='red'><b>"+pager.CurrentPageIndex.ToString()+"</b></font>";
			pager.CustomInfoText+=" 每页：<font color='blue'><b>"+pager.PageSize.ToString()+"</b></font>条记录";
			ds.Tables[0].DefaultView.Sort=Tools.IsNull(Session["Sortsckscjk_ss"],"").ToString();
			dgData.CurrentPageIndex=int.Parse(Tools.IsNull(Session["Pagesckscjk_ss"],"1").ToString())-1;
			dgData.DataSource=ds.Tables[0].DefaultView ;
			try
			{
				dgData.DataBind();
			}
			catch
			{
				// A remembered page past the end makes DataBind throw, for example when page 4 is
				// stored but 20 rows give only 2 pages; the grid then falls back to its last page.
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
			this.drpnd.SelectedIndexChanged += new System.EventHandler(this.drpnd_SelectedIndexChanged);

			this.btnSearch.Click += new System.Web.UI.ImageClickEventHandler(this.btnSearch_Click);
			this.lnkToExcel.Click += new System.EventHandler(this.lnkToExcel_Click);
			this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
			this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
			this.dgData.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.dgData_SortCommand);
			this.pager.PageChanged += new Wuqi.Webdiyer.PageChangedEventHandler(this.pager_PageChanged);
			this.linkPrint.Click += new System.EventHandler(this.linkPrint_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private string BiuldSQL()
		{
			// Each correlated subquery fills one column per candidate: the bmd name, the ksfs
			// text, and the cj for dydm '1', '2' and '3', with ywk2 taking either '4' or '5'. Each
			// subquery has to return at most one row for the query to run.
			string sql="select a.ksbh,bmd=(select bmdmc from zs_dm_bmd where bmddm=a.bmddm),a.xm,ksfs=(select ksfs from dm_ksfs where ksfsm=a.ksfsm),";
			sql+="zzll=(select cj from zs_ss_cscj where nd=a.nd and ksbh=a.ksbh and dydm='1'),";
			sql+="wgy=(select cj from zs_ss_cscj where nd=a.nd and ksbh=a.ksbh and dydm='2'),";
			sql+="ywk1=(select cj from zs_ss_cscj where nd=a.nd and ksbh=a.ksbh and dydm='3'),";
			sql+="ywk2=(select cj from zs_ss_cscj where nd=a.nd and ksbh=a.ksbh and (dydm='4' or dydm='5'))";
			// The ksbh test only selects candidates with a '-1' or '-2' row, but the columns above
			// show every cj of that candidate, so a candidate listed for one subject still shows
			// the other subjects' values.
			sql+=" from zs_sbm a where a.nd='"+SqlText(drpnd.SelectedValue)+"' and a.ksfsm<>'22' and a.ksbh in(select distinct ksbh from zs_ss_cscj where cj in('-1','-2') and nd='"+SqlText(drpnd.SelectedValue)+"')";
			if(drpbmd.SelectedValue!="")
				sql+=" and a.bmddm='"+SqlText(drpbmd.SelectedValue)+"'";
			// The SQL order is fixed on ksbh; the session sort is applied to the DataView
			// afterwards in BindData.
			sql+=" order by a.ksbh";
			return sql;
		}

		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			// Only data rows, with ItemIndex 0 and up, get the hover colour.
			if (e.Item.ItemIndex >=0)
			{
				e.Item.Attributes.Add("onMouseOver", "javascript:this.bgColor='#C7F8AE';");
				e.Item.Attributes.Add("onMouseOut", "javascript:this.bgColor='#ffffff';");
			}
			LinkButton cmdDel=(LinkButton)e.Item.FindControl("LinkButton1");
			if(cmdDel!=null)
				cmdDel.Attributes.Add("onclick","return confirm('确定要删除该记录吗?')");
		}

		private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// Stores the 1-based number, matching what pager_PageChanged writes.
			Session["Pagesckscjk_ss"]=e.NewPageIndex+1 ;
			BindData();
		}

		private void btnSearch_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			BindData();
		}

		private void cmdAdd_Click(object sender, System.EventArgs e)
		{
			Response.Redirect("UseEdit.aspx" );
		}

		private void pager_PageChanged(object src, Wuqi.Webdiyer.PageChangedEventArgs e)
		{
			Session["Pagesckscjk_ss"]=e.NewPageIndex ;
			BindData();
		}

		private void dgData_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
		{
			for (int i=0 ; i<dgData.Columns.Count;i++)
				dgData.Columns[i].HeaderText =  dgData.Columns[i].HeaderText .Replace("<img src='../images/down_arrow.gif' border=0>","").Replace("<img src='../images/up_arrow.gif' border=0>","");
			// Clicking the same column again turns "expr" into "expr desc"; a third click compares
			// "expr desc" with "expr", finds them unequal, and sorts ascending again.
			if(Tools.IsNull(Session["Sortsckscjk_ss"],"").ToString()==e.SortExpression )
			{
				Session["Sortsckscjk_ss"]=Session["Sortsckscjk_ss"]+ " desc";
				for ( int i=0 ; i<dgData.Columns.Count;i++)
				{
					if (dgData.Columns[i].SortExpression  == e.SortExpression )
					{
						dgData.Columns[i].HeaderText = dgData.Columns[i].HeaderText + "<img src='../images/down_arrow.gif' border=0>";
						break;
					}
				}
			}
			else
			{
				Session["Sortsckscjk_ss"]=e.SortExpression ;
				for ( int i=0 ; i<dgData.Columns.Count;i++)
				{
					if (dgData.Columns[i].SortExpression  == e.SortExpression )
					{
						dgData.Columns[i].HeaderText = dgData.Columns[i].HeaderText + "<img src='../images/up_arrow.gif' border=0>";
						break;
					}
				}
			}
		    BindData();
		}

		private void lnkToExcel_Click(object sender, System.EventArgs e)
		{
			//==========导出dbf文件=============
			//导出文件的所在目录
			string strName="";
			strName=new Admissions5.Component.Comm().ExecuteScalar("select dwdm from zs_dwxx");//单位代码
			// The file name is dwdm plus ck, unlike the QK name of ExamSubjectAbsenceListPage, and
			// goes into the same ../dbf/ folder.
			strName+="ck";
			BindData();//查询出来
			//数据库类别
			SystemFramework.DbFileMapDataSet dsDbf =new SystemFramework.DbFileMapDataSet(Server.MapPath("../dbf/"),strName,SystemFramework.DbFileMapDataSet.TableType.DbfDataBase );
			// Exports the same query as the grid, score columns included, without the session
			// sort.
			DataSet ds =new Admissions5.Component.Comm().GetList(BiuldSQL());
			//导出的文件路径
			string strFilePath="";
			//导出dbf文件
			if (dsDbf.Convert(ds))
			{
				strFilePath="../dbf/"+strName+".dbf";
				Response.Write("<script language=javascript>window.open('"+strFilePath+"')</script>");
			}
			else
			{
				//提示错误
				PageCtrl.ShowMessage(this,"导出失败，请联系管理员!");
			}
		}

		private void drpnd_SelectedIndexChanged(object sender, System.EventArgs e)
		{
		}

		private void linkPrint_Click(object sender, System.EventArgs e)
		{
			// The title is the bmdmc of the selected bmd code, which SqlText escapes as in the
			// other queries.
			Session["xlscjlr_Title"]=new Admissions5.Component.Comm().ExecuteScalar("select bmdmc from zs_dm_bmd where bmddm='"+SqlText(drpbmd.SelectedValue)+"'");
			Session["xlscjlr_sql"]=BiuldSQL();
			// The popup runs the stored query once and then removes both session keys.
			this.Page.RegisterStartupScript("1","<script language=javascript>window.open('qkwjlist_ss_print.aspx')</script>");		
		}

		private static string SqlText(string value)
		{
			// Doubles quotes, so ab'c becomes ab''c; null gives an empty string.
			return value==null ? "" : value.Replace("'","''");
		}


	}
}
