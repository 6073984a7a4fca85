/*
 * Lists rows of zs_ss_cscj for one year, filtered by cj value and optionally by subject, with
 * paging, sorting, DBF export and a print popup. Page_Load fills the year list first because the
 * subject list and the grid query both read the selected year. The page number and sort expression
 * live in the session keys Pagesckscjk_ss and Sortsckscjk_ss, which BindData reads on every
 * rebind. ScoreAbsenceListPage uses the same keys, so the two pages share that state. Printing
 * passes a title and a query to qkwjlist_ss_print1 through the session.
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
	public class ExamSubjectAbsenceListPage : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected Wuqi.Webdiyer.AspNetPager pager;
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected string sUploadPath;
		protected string sFileName;
		protected System.Web.UI.WebControls.ImageButton btnSearch;
		protected System.Web.UI.WebControls.DropDownList drpnd;
		protected System.Web.UI.WebControls.LinkButton linkPrint;
		protected System.Web.UI.WebControls.DropDownList drpkskm;
		protected System.Web.UI.WebControls.RadioButton rdwj;
		protected System.Web.UI.WebControls.RadioButton rdqk;
		protected System.Web.UI.WebControls.LinkButton lnkToExcel;
	
		private void Page_Load(object sender, System.EventArgs e)
		{
			if (!IsPostBack)
			{
				BindNd() ;
				BindKskm();
				BindData();
			}

		}
		private void BindNd()
		{
			// Union merges the years of zs_sbm and zs_dwxx without duplicates, newest first, so
			// the latest year is selected by default.
			drpnd.DataSource=new Admissions5.Component.Comm().GetList("select distinct nd from zs_sbm union select zsnd from zs_dwxx order by nd desc").Tables[0].DefaultView;
			drpnd.DataTextField="nd";
			drpnd.DataValueField="nd";
			drpnd.DataBind();
		}
		private void BindKskm()
		{
			// Only subjects whose kskmdm appears in zzllm, wgym, ywk1m or ywk2m of that year's
			// zs_sbm rows are offered.
			string sql="select kskmdm,kskmdm+' '+kskmmc as kskmmc from v_ss_kskm where nd='"+SqlText(drpnd.SelectedValue)+"' ";
			sql+=" and kskmdm in(select distinct zzllm  kskmdm from zs_sbm where nd='"+SqlText(drpnd.SelectedValue)+"' union select  distinct wgym  kskmdm from zs_sbm where nd='"+SqlText(drpnd.SelectedValue)+"'";
			sql+="	union select distinct ywk1m  kskmdm from zs_sbm where nd='"+SqlText(drpnd.SelectedValue)+"' union select distinct ywk2m  kskmdm from zs_sbm where nd='"+SqlText(drpnd.SelectedValue)+"' ) order by kskmdm";
			
			drpkskm.DataSource=new Admissions5.Component.Comm().GetList(sql);
			drpkskm.DataValueField="kskmdm";
			drpkskm.DataTextField="kskmmc";
			drpkskm.DataBind();
			// The placeholder is inserted after DataBind so binding does not drop it; its empty
			// value makes BiuldSQL skip the subject filter.
			drpkskm.Items.Insert(0,new System.Web.UI.WebControls.ListItem("--请选择--",""));
		}

		/// <summary>
		/// All matching rows are fetched and the grid pages them in memory at 15 per page; for
		/// example, 40 rows give 3 pages, and the last one holds 10.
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
			// The sort is empty on a first visit, which keeps the SQL order; otherwise it is a
			// column expression, possibly ending in " desc".
			ds.Tables[0].DefaultView.Sort=Tools.IsNull(Session["Sortsckscjk_ss"],"").ToString();
			// The session holds a 1-based page number, but the DataGrid index is 0-based.
			dgData.CurrentPageIndex=int.Parse(Tools.IsNull(Session["Pagesckscjk_ss"],"1").ToString())-1;
			dgData.DataSource=ds.Tables[0].DefaultView ;
			try
			{
				dgData.DataBind();
			}
			catch
			{
				// DataBind throws when the remembered page no longer exists, for example when page
				// 5 is kept but a narrower filter leaves 20 rows (2 pages); the grid then falls
				// back to its last page.
				dgData.CurrentPageIndex=dgData.PageCount-1;
				dgData.DataBind();
			}
		}

		/// <summary>
		/// rdqk adds cj='-1' and rdwj adds cj='-2', compared as strings; with neither checked,
		/// every cj value of the year is listed.
		/// </summary>
		private string BiuldSQL()
		{
			string where="";
			string sql=" select a.ksbh,b.xm,a.kskmdm,kskmmc=(select kskmmc from v_ss_kskm where nd=a.nd and kskmdm=a.kskmdm and dydm=a.dydm),a.cj ";
			sql+=" from zs_ss_cscj a ";
			sql+=" left join zs_sbm b on  a.nd=b.nd and a.ksbh=b.ksbh where a.nd='"+SqlText(drpnd.SelectedValue)+"'  ";
			if(rdqk.Checked)
				where+=" and a.cj='-1' ";
			if(rdwj.Checked)
				where+=" and a.cj='-2' ";
			if(drpkskm.SelectedValue!="")
				where+=" and a.kskmdm='"+SqlText(drpkskm.SelectedValue)+"'";
			where+=" order by a.nd,a.kskmdm,a.ksbh ";
			sql+=where;
			return sql;
		}

		/// <summary>
		/// Same query as BiuldSQL without the cj column; export and print use it, so they follow
		/// the current filters but not the session sort.
		/// </summary>
		private string BiuldSQL1()
		{
			string where="";
            string sql = " select a.ksbh,b.xm,a.kskmdm,kskmmc=(select kskmmc from v_ss_kskm where nd=a.nd and kskmdm=a.kskmdm and dydm=a.dydm)  ";
			sql+=" from zs_ss_cscj a ";
			sql+=" left join zs_sbm b on  a.nd=b.nd and a.ksbh=b.ksbh where a.nd='"+SqlText(drpnd.SelectedValue)+"'  ";
			if(rdqk.Checked)
				where+=" and a.cj='-1' ";
			if(rdwj.Checked)
				where+=" and a.cj='-2' ";
			if(drpkskm.SelectedValue!="")
				where+=" and a.kskmdm='"+SqlText(drpkskm.SelectedValue)+"'";
            where += " order by a.nd,a.kskmdm,a.ksbh ";
			sql+=where;
			return sql;
		}

		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			// Header, footer and pager rows have ItemIndex -1, so only data rows get the hover
			// colour.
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
			// One is added to the grid's 0-based index so the session matches the 1-based number
			// that the pager stores directly.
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
			// Clicking the column stored ascending switches to "expr desc"; the next click finds
			// "expr desc" unequal to "expr" and returns to ascending, for example ksbh, then ksbh
			// desc, then ksbh again.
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
			// The export name is the dwdm returned by this query plus QK; the link opened below
			// uses the same name with .dbf.
			strName=new Admissions5.Component.Comm().ExecuteScalar("select dwdm from zs_dwxx");//单位代码
			strName+="QK";
			BindData();//查询出来
			//数据库类别
			SystemFramework.DbFileMapDataSet dsDbf =new SystemFramework.DbFileMapDataSet(Server.MapPath("../dbf/"),strName,SystemFramework.DbFileMapDataSet.TableType.DbfDataBase );
			DataSet ds =new Admissions5.Component.Comm().GetList(BiuldSQL1());
			//导出的文件路径
			string strFilePath="";
			//导出dbf文件
			if (dsDbf.Convert(ds))
			{
				strFilePath="../dbf/"+strName+".dbf";
				// This script is written into the response ahead of the page markup and opens the
				// exported file in a new window.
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
			// Any state other than rdqk checked gets the second title.
			if(rdqk.Checked)
				Session["xlscjlr_Title"]="缺考考生名单";
			else
				Session["xlscjlr_Title"]="违纪考生名单";
			Session["xlscjlr_sql"]=BiuldSQL1();
			this.Page.RegisterStartupScript("1","<script language=javascript>window.open('qkwjlist_ss_print1.aspx')</script>");		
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
			this.linkPrint.Click += new System.EventHandler(this.linkPrint_Click);
			this.lnkToExcel.Click += new System.EventHandler(this.lnkToExcel_Click);
			this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
			this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
			this.dgData.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.dgData_SortCommand);
			this.pager.PageChanged += new Wuqi.Webdiyer.PageChangedEventHandler(this.pager_PageChanged);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		/// <summary>
		/// Doubles single quotes so a value stays inside its quoted SQL literal; for example, ab'c
		/// becomes ab''c, and null becomes an empty string.
		/// </summary>
		private static string SqlText(string value)
		{
			return value==null ? "" : value.Replace("'","''");
		}


	}
}
