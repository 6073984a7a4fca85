/*
 * Lists the rows returned by p_akskmtjsjrs_ss_proc for a chosen year and, optionally, a chosen
 * kskmdm. Page_Load fills the year list, then the subject list for the selected year, then the
 * grid. That order matters, because each step reads the drop-down filled before it. Paging and
 * sort state live in session under Pageakskmtjsjrs_ss (a 1-based page) and Sortakskmtjsjrs_ss.
 * Grid, pager and search events update that state and rebind from a fresh query. The print link
 * stores the current filters in session and opens a print page in a new window.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Admissions5.Component;
using System.Data.SqlClient; 
using Admissions5.SystemFramework ;

namespace Web.Admissions3
{
	/// <summary>
	/// SubjectListPage 的摘要说明。
	/// </summary>
	public class SubjectListPage : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected Wuqi.Webdiyer.AspNetPager pager;
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected string sUploadPath;
		protected System.Web .UI .WebControls .ImageButton btnSearch;
		protected System.Web.UI.WebControls.DropDownList   SubjectDropDown;
		protected System.Web.UI.WebControls.DropDownList   YearDropDown;
		protected System.Web.UI.WebControls.LinkButton linkPrint;
	
		protected string sFileName;

		private void Page_Load(object sender, System.EventArgs e)
		{
			if(!Page.IsPostBack)
			{
				BindNd();
				Bindkskm();
				BindData();
			}
		}

		private void BindNd()
		{
			// Years from both tables are merged without duplicates and sorted in descending order,
			// so the top item, selected on first load, holds the highest nd value.
			YearDropDown.DataSource = new Comm().GetList("select distinct nd from zs_sbm union select zsnd from zs_dwxx order by nd desc").Tables[0].DefaultView;
			YearDropDown.DataTextField="nd";
			YearDropDown.DataValueField="nd";
			YearDropDown.DataBind();
		}
		private void Bindkskm()
		{
			// Single quotes in the year are doubled before it goes inside the SQL string literal.
			// Each item's text is the code, a space, then the name, and its value is the bare
			// code.
			SubjectDropDown.DataSource=new Comm().GetList("select kskmdm,kskmdm+' '+kskmmc as kskmmc from v_ss_kskm where nd='"+ YearDropDown .SelectedValue.Replace("'","''") +"' order by kskmdm");
			SubjectDropDown.DataTextField="kskmmc";
			SubjectDropDown.DataValueField="kskmdm";
			SubjectDropDown.DataBind();
			// The blank first entry is selected by default. BindData and the print link turn it
			// into '%'.
			SubjectDropDown.Items.Insert(0,new ListItem("--请选择--",""));
		}


		private void BindData()
		{
			Comm   oComm = new Comm();
			SqlParameter[] myParams = new SqlParameter[2]; 
			myParams[0] = new SqlParameter("@nd",SqlDbType.VarChar);
			myParams[0].Value = YearDropDown.SelectedValue;
			myParams[1] = new SqlParameter("@kskmdm",SqlDbType.VarChar);
			
			if (SubjectDropDown.SelectedValue=="")
				myParams[1].Value =  '%';
			else
				myParams[1].Value =SubjectDropDown.SelectedValue;
		

			DataSet DataSum =oComm.ExecuteStored("p_akskmtjsjrs_ss_proc",myParams);
			dgData.PageSize =  15;
			pager.PageSize =   15;
			pager.RecordCount = DataSum.Tables [0].Rows .Count ;
			// A missing session value means page 1. The grid below uses that number minus one,
			// because it counts pages from 0.
			pager.CurrentPageIndex=int.Parse(Tools.IsNull(Session["Pageakskmtjsjrs_ss"],"1").ToString());
			pager.CustomInfoText = "记录总数：<font color='blue'><b>"+pager.RecordCount.ToString()+"</b></font>";
			// PageCount is read only after RecordCount and PageSize are set, since it is derived
			// from them; 31 rows at 15 per page give 3 pages.
			pager.CustomInfoText+=" 总页数：<font color='blue'><b>"+pager.PageCount.ToString()+"</b></font>";
			pager.CustomInfoText+=" 当前页：<font color='red'><b>"+pager.CurrentPageIndex.ToString()+"</b></font>";
			pager.CustomInfoText+=" 每页：<font color='blue'><b>"+pager.PageSize.ToString()+"</b></font>条记录";
			DataSum.Tables[0].DefaultView.Sort=Tools.IsNull(Session["Sortakskmtjsjrs_ss"],"").ToString();
			dgData.CurrentPageIndex = int.Parse(Tools.IsNull(Session["Pageakskmtjsjrs_ss"],"1").ToString())-1;
			dgData.DataSource=DataSum.Tables[0].DefaultView;
			try
			{
				dgData.DataBind();
			}
			catch
			{
				// If the stored page no longer exists, binding throws and the grid falls back to
				// its last page. For example, page 4 is stored but the chosen subject leaves only
				// 20 rows.
				dgData.CurrentPageIndex = dgData.PageCount-1;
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
			this.btnSearch.Click += new System.Web.UI.ImageClickEventHandler(this.btnSearch_Click);
			this.dgData.ItemCreated += new DataGridItemEventHandler(dgData_ItemCreated);
			this.dgData.PageIndexChanged += new DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
			this.dgData.SortCommand += new DataGridSortCommandEventHandler(dgData_SortCommand);
			pager.PageChanged+=new Wuqi.Webdiyer.PageChangedEventHandler (pager_PageChanged);
			this.linkPrint.Click += new EventHandler(linkPrint_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		/// <summary>
		/// Fills the droSSYX1 or droSSYX drop-down found in an item from py_xs, showing xsmc and
		/// submitting xsbh. Items lacking both are untouched.
		/// </summary>
		private void dgData_ItemDataBound(object sender, DataGridItemEventArgs e)
		{
			DropDownList droTemp;
			droTemp = (DropDownList)e.Item.FindControl("droSSYX1");
			
			if(droTemp !=null)
			{
				droTemp.DataSource=new Comm().GetList("select xsbh,xsmc from py_xs");
				droTemp.DataTextField="xsmc";
				droTemp.DataValueField="xsbh";					
				droTemp.DataBind(); 
			}

			droTemp = (DropDownList)e.Item.FindControl("droSSYX");
			
			if(droTemp !=null)
			{
				droTemp.DataSource=new Comm().GetList("select xsbh,xsmc from py_xs");
				droTemp.DataTextField="xsmc";
				droTemp.DataValueField="xsbh";					
				droTemp.DataBind(); 
			}

		}

		private void dgData_ItemCreated(object sender, DataGridItemEventArgs e)
		{
			// Data rows, with index 0 or more, get the hover colour. A delete link in an item asks
			// for confirmation, and declining cancels its postback.
			if(e.Item.ItemIndex>=0)
			{
				e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#C7F8AE';");	
				e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");
			}

			//添加一个删除提示
			LinkButton Del = (LinkButton)e.Item.FindControl("LinkButton1");
			if (Del!=null)
				Del.Attributes.Add("onclick","return confirm('确定要删除该记录吗?')");
		}		

		private void dgData_PageIndexChanged(object source, DataGridPageChangedEventArgs e)
		{
			// The grid's 0-based index is stored plus one, so it matches the pager's 1-based
			// numbering.
			Session ["Pageakskmtjsjrs_ss"]=e.NewPageIndex+1;
			BindData();
		}

		private void btnSearch_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Search keeps the stored page. A smaller result then relies on the last-page fallback
			// in BindData.
			BindData();
		}

		private void pager_PageChanged(object src, Wuqi.Webdiyer.PageChangedEventArgs e)
		{
			Session ["Pageakskmtjsjrs_ss"]=e.NewPageIndex;
			BindData();		
		}

		/// <summary>
		///列排序功能 
		/// </summary>
		private void dgData_SortCommand(object source, DataGridSortCommandEventArgs e)
		{
			for (int i=0;i<dgData.Columns.Count ;i++)
			{
				dgData.Columns[i].HeaderText =dgData.Columns[i].HeaderText.Replace("<img src='../images/down_arrow.gif' border=0>","").Replace("<img src='../images/up_arrow.gif' border=0>","");
			}
			// Clicking the same column again appends ' desc'. The next click no longer matches the
			// stored value, so the sort returns to plain ascending.
			if(Tools.IsNull(Session["Sortakskmtjsjrs_ss"],"").ToString()==e.SortExpression)
			{
				Session["Sortakskmtjsjrs_ss"]=Session["Sortakskmtjsjrs_ss"]+" desc";
				for (int i=0;i<dgData.Columns.Count ;i++)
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
				Session["Sortakskmtjsjrs_ss"]=e.SortExpression;
				for (int i=0;i<dgData.Columns.Count ;i++)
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
 
		private void linkPrint_Click(object sender, EventArgs e)
		{
			// Stores the year, and the subject code or '%' when nothing is chosen, the same way
			// BindData builds its parameters, before the print window opens.
			Session ["nd"] = YearDropDown.SelectedValue;

			if (SubjectDropDown.SelectedValue=="") 
			Session ["kmdm"] = '%'; 
			else
			Session ["kmdm"] = SubjectDropDown.SelectedValue;				
	      

			Page.RegisterStartupScript("1","<script language=javascript>window.open('dyakskmtjsjrs_ss_print.aspx')</script>");

		}

	}

}
