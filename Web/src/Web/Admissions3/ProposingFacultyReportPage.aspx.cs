/*
 * For the value picked in a drop-down, lists each zs_bs_kskm row whose count of matching zs_bbk
 * rows is not zero, using the period set by the zs_bszsbmsz row with currentxq='1'. The first
 * request fills the drop-down and binds the grid, and the search button rebinds it. The print link
 * rebinds, stores the DataSet under mtyxtjsjqd_ds and the picked text under mtyxtjsjqd_yxmc, and
 * opens mtyxtjsjqd_bs_print.aspx. That page reads the columns mtyx, kskmdm, kskmmc and sjfs that
 * this query returns.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace Web.Admissions3
{
	public class ProposingFacultyReportPage : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected string sUploadPath;
		protected System.Web.UI.WebControls.LinkButton linkPrint;
		protected System.Web.UI.WebControls.DropDownList FacultyDropDown;
		protected System.Web.UI.WebControls.ImageButton btnSearch;
		protected string sFileName;
	
		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if (!Page.IsPostBack)
			{
				Binddrop();
				BindData();
			}
		}

		private void Binddrop()
		{		
			BindYx();
		}
		
		/// <summary>
		/// Doubles each single quote so the value stays inside a quoted SQL literal: O'Neil becomes
		/// O''Neil. Null is returned as null.
		/// </summary>
		private static string SqlText(string value)
		{
			return value == null ? null : value.Replace("'", "''");
		}

		private void BindYx()
		{
			// A non-empty session value restricts the list through LIKE and adds no placeholder.
			// An empty value lists every zs_bs_yxsh row and gets the empty-valued first item
			// inserted at the end of this method.
			if (Session["Zsgl_LoginUserYx"].ToString() != "")
			{
				FacultyDropDown.DataSource = new Admissions5.Component.Comm().GetList("select * from zs_bs_yxsh where yxsh like '" + SqlText(Session["Zsgl_LoginUserYx"].ToString()) + "' order by yxsh").Tables[0].DefaultView;
				FacultyDropDown.DataTextField = "yxmc";
				FacultyDropDown.DataValueField = "yxsh";
				FacultyDropDown.DataBind();			
			}
			else
			{
				FacultyDropDown.DataSource = new Admissions5.Component.Comm().GetList("select * from zs_bs_yxsh order by yxsh").Tables[0].DefaultView;
				FacultyDropDown.DataTextField = "yxmc";
				FacultyDropDown.DataValueField = "yxsh";
				FacultyDropDown.DataBind();
			}

			if (Session["Zsgl_LoginUserYx"].ToString() == "") FacultyDropDown.Items.Insert(0,new ListItem("--请选择--",""));
		}
		
		private void BindData()
		{
			// Builds three selects joined by UNION, one for each dydm value '1', '2' and '3'. Each
			// select counts zs_bbk rows whose wgym, ywk1m or ywk2m column (in that order) equals
			// kskmdm and starts with the same digit. The count is limited to the rxjj and sqrq
			// range taken from the current zs_bszsbmsz row. UNION also drops duplicate rows.
			string strsql = "select * from (select mtyx=(select yxmc from zs_bs_yxsh where yxsh=zs_bs_kskm.mtyx),";
			strsql = strsql + "kskmdm,kskmmc,sjfs=(select count(wgym) from zs_bbk where rxjj=(select rxjj from zs_bszsbmsz where currentxq='1') and sqrq between (select wbksrq from zs_bszsbmsz where currentxq='1')  and (select wbjzrq from zs_bszsbmsz where currentxq='1')  and left(wgym,1)='1' and wgym=zs_bs_kskm.kskmdm) "; 
			// When the placeholder is selected, this compares mtyx to '', so only rows with an
			// empty mtyx qualify.
			strsql = strsql + " from zs_bs_kskm where mtyx='" + SqlText(FacultyDropDown.SelectedValue) + "' and dydm='1'";
			strsql = strsql + " union ";
			strsql = strsql + " select mtyx=(select yxmc from zs_bs_yxsh where yxsh=zs_bs_kskm.mtyx),";
			strsql = strsql + "kskmdm,kskmmc,sjfs=(select count(ywk1m) from zs_bbk where rxjj=(select rxjj from zs_bszsbmsz where currentxq='1') " ;
			strsql = strsql + " and sqrq between (select wbksrq from zs_bszsbmsz where currentxq='1')  and (select wbjzrq from zs_bszsbmsz where currentxq='1') and left(ywk1m,1)='2' and ywk1m=zs_bs_kskm.kskmdm) ";
			strsql = strsql + " from zs_bs_kskm where mtyx='" + SqlText(FacultyDropDown.SelectedValue) + "' and dydm='2'";
			strsql = strsql + " union ";
			strsql = strsql + "select mtyx=(select yxmc from zs_bs_yxsh where yxsh=zs_bs_kskm.mtyx),";
			strsql = strsql + "kskmdm,kskmmc,sjfs=(select count(ywk2m) from zs_bbk where rxjj=(select rxjj from zs_bszsbmsz where currentxq='1') " ;
			strsql = strsql + " and sqrq between (select wbksrq from zs_bszsbmsz where currentxq='1')  and (select wbjzrq from zs_bszsbmsz where currentxq='1') and left(ywk2m,1)='3' and ywk2m=zs_bs_kskm.kskmdm) ";
			strsql = strsql + " from zs_bs_kskm where mtyx='" + SqlText(FacultyDropDown.SelectedValue) + "' and dydm='3') a";
			// Keeps only rows with a non-zero count. If no zs_bszsbmsz row has currentxq='1', the
			// subqueries yield NULL, no comparison holds, every count is 0, and the result is
			// empty.
			strsql = strsql + " where a.sjfs<>'0'";

			DataSet ds = new Admissions5.Component.Comm().GetList(strsql);

			Session["mtyxtjsjqd_ds"] = ds;
			dgData.DataSource = ds.Tables[0].DefaultView;
			// If binding throws, for example because the page index is past the end of a smaller
			// result, the grid jumps to its last page and binds once more.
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

		/// <summary>
		/// Collects the distinct bkyxsm values of zs_bbk rows in the current period. It picks the
		/// column to match by kskmdm's first character ('1' uses wgym, '2' uses ywk1m, '3' uses
		/// ywk2m) and joins the values with commas. For example, rows 101 and 203 give "101,203"
		/// once the trailing comma is cut. An empty kskmdm makes Substring throw.
		/// </summary>
		public string GetSyyx(string kskmdm)
		{
			string sql ="";
			string tmp="";
			
			if (kskmdm.Substring(0,1) == "1")
				sql = "select distinct bkyxsm,bkyxsmc from zs_bbk where rxjj=(select rxjj from zs_bszsbmsz where currentxq='1') and sqrq between (select wbksrq from zs_bszsbmsz where currentxq='1')  and (select wbjzrq from zs_bszsbmsz where currentxq='1')  and wgym='" + SqlText(kskmdm) + "'";
			
			if (kskmdm.Substring(0,1) == "2")
				sql = "select distinct bkyxsm,bkyxsmc from zs_bbk where rxjj=(select rxjj from zs_bszsbmsz where currentxq='1')  and sqrq between (select wbksrq from zs_bszsbmsz where currentxq='1')  and (select wbjzrq from zs_bszsbmsz where currentxq='1') and ywk1m='" + SqlText(kskmdm) + "'";
			
			if (kskmdm.Substring(0,1) == "3")
				sql = "select distinct bkyxsm,bkyxsmc from zs_bbk where rxjj=(select rxjj from zs_bszsbmsz where currentxq='1')  and sqrq between (select wbksrq from zs_bszsbmsz where currentxq='1')  and (select wbjzrq from zs_bszsbmsz where currentxq='1') and ywk2m='" + SqlText(kskmdm) + "'";

			DataTable dt= new Admissions5.Component.Comm().GetList(sql).Tables[0];
			for (int i=0; i<dt.Rows.Count;i++)
				tmp =tmp + dt.Rows[i]["bkyxsm"].ToString() + "," ;

			if (tmp != "") tmp = tmp.Substring(0,tmp.Length-1);
			return tmp;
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
			this.btnSearch.Click += new System.Web.UI.ImageClickEventHandler(this.btnSearch_Click);
			this.linkPrint.Click += new System.EventHandler(this.linkPrint_Click);
			this.dgData.ItemCreated+=new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			if (e.Item.ItemIndex >= 0)
			{
				e.Item.Attributes.Add("onMouseOver", "javascript:this.bgColor='#C7F8AE';");
				e.Item.Attributes.Add("onMouseOut", "javascript:this.bgColor='#ffffff';");
			}
		}

		private void btnSearch_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{			
			BindData();
		}

		private void linkPrint_Click(object sender, System.EventArgs e)
		{
			BindData();

			if (FacultyDropDown.SelectedValue != "")
				Session["mtyxtjsjqd_yxmc"] = FacultyDropDown.SelectedItem.Text;
			else
				Session["mtyxtjsjqd_yxmc"] = "";
			Page.RegisterStartupScript("1", "<script language=javascript>window.open('mtyxtjsjqd_bs_print.aspx')</script>");
		}

	}
}
