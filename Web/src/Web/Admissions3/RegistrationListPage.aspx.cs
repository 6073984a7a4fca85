/*
 * Lists the rows returned by p_abmdtjsjrs_ss_proc for a year chosen from a drop-down and an
 * optional code typed into a text box. BindNd must run before BindData, because BindData reads the
 * year list's selected value. Paging and sort state sit in session under Pageabmdtjsjrs_ss (a
 * 1-based page) and Sortabmdtjsjrs_ss. Each grid, pager or search event updates that state and
 * rebinds from a fresh query. The print link copies the current filters into session and opens a
 * print page in a new window.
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
	/// RegistrationListPage 的摘要说明。
	/// </summary>
	public class RegistrationListPage : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected Wuqi.Webdiyer.AspNetPager pager;
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected string sUploadPath;
		protected System.Web .UI .WebControls .ImageButton btnSearch;
		protected System.Web.UI.WebControls.DropDownList   SubjectDropDown;
		protected System.Web.UI.WebControls.DropDownList   YearDropDown;
		protected System.Web.UI.WebControls.LinkButton linkPrint;
		protected System.Web.UI.WebControls.TextBox RegistrationCodeBox;
		protected string sFileName;

		private void Page_Load(object sender, System.EventArgs e)
		{
			if(!Page.IsPostBack)
			{
				BindNd();
				BindData();
			}
		}

		private void BindNd()
		{
			// Years from both tables are merged without duplicates and sorted in descending order.
			// On first load the top item is therefore selected, and it holds the highest nd value.
			YearDropDown.DataSource = new Comm().GetList("select distinct nd from zs_sbm union select zsnd from zs_dwxx order by nd desc").Tables[0].DefaultView;
			YearDropDown.DataTextField="nd";
			YearDropDown.DataValueField="nd";
			YearDropDown.DataBind();
		}

		private void BindData()
		{
			Comm   oComm = new Comm();
			SqlParameter[] myParams = new SqlParameter[2]; 
			myParams[0] = new SqlParameter("@nd",SqlDbType.VarChar);
			myParams[0].Value = YearDropDown.SelectedValue;
			myParams[1] = new SqlParameter("@bmddm",SqlDbType.VarChar);
			
			// A blank or whitespace-only code is replaced by '%'. Any other text is sent trimmed.
			if (RegistrationCodeBox.Text.Trim()!="")
				myParams[1].Value = RegistrationCodeBox .Text .Trim();
			else
				myParams[1].Value =  '%';
		

			DataSet DataSum =oComm.ExecuteStored("p_abmdtjsjrs_ss_proc",myParams);
			dgData.PageSize =  15;
			pager.PageSize =   15;
			pager.RecordCount = DataSum.Tables [0].Rows .Count ;
			// A missing session value means page 1. The grid below uses the same number minus one,
			// because it counts pages from 0.
			pager.CurrentPageIndex=int.Parse(Tools.IsNull(Session["Pageabmdtjsjrs_ss"],"1").ToString());
			pager.CustomInfoText = "记录总数：<font color='blue'><b>"+pager.RecordCount.ToString()+"</b></font>";
			pager.CustomInfoText+=" 总页数：<font color='blue'><b>"+pager.PageCount.ToString()+"</b></font>";
			pager.CustomInfoText+=" 当前页：<font color='red'><b>"+pager.CurrentPageIndex.ToString()+"</b></font>";
			pager.CustomInfoText+=" 每页：<font color='blue'><b>"+pager.PageSize.ToString()+"</b></font>条记录";
			DataSum.Tables[0].DefaultView.Sort=Tools.IsNull(Session["Sortabmdtjsjrs_ss"],"").ToString();
			dgData.CurrentPageIndex = int.Parse(Tools.IsNull(Session["Pageabmdtjsjrs_ss"],"1").ToString())-1;
			dgData.DataSource=DataSum.Tables[0].DefaultView;
			try
			{
				dgData.DataBind();
			}
			catch
			{
				// If the stored page no longer exists, binding throws and the grid falls back to
				// its last page. For example, page 4 is stored and a narrower search leaves 20
				// rows.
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
			this.linkPrint.Click += new EventHandler(linkPrint_Click);
			this.dgData.ItemCreated += new DataGridItemEventHandler(dgData_ItemCreated);
			this.dgData.PageIndexChanged += new DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
			this.dgData.SortCommand += new DataGridSortCommandEventHandler(dgData_SortCommand);
			pager.PageChanged+=new Wuqi.Webdiyer.PageChangedEventHandler (pager_PageChanged);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		/// <summary>
		/// Fills the droSSYX1 or droSSYX drop-down found in an item from py_xs, showing xsmc and
		/// submitting xsbh. Items without either control are left as they are.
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
			// Only data rows, whose index is 0 or more, get the hover colour. A delete link in an
			// item asks for confirmation, and the postback is cancelled if the user declines.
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
			// The grid's 0-based index is stored plus one, so it matches the pager's numbering.
			Session ["Pageabmdtjsjrs_ss"]=e.NewPageIndex+1;
			BindData();
		}

		private void btnSearch_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Search keeps the stored page. A smaller result can therefore depend on the last-page
			// fallback in BindData.
			BindData();
		}

		private void pager_PageChanged(object src, Wuqi.Webdiyer.PageChangedEventArgs e)
		{
			Session ["Pageabmdtjsjrs_ss"]=e.NewPageIndex;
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
			// A second click on the same column appends ' desc'. A further click no longer matches
			// the stored value, so the sort goes back to ascending on that column.
			if(Tools.IsNull(Session["Sortabmdtjsjrs_ss"],"").ToString()==e.SortExpression)
			{
				Session["Sortabmdtjsjrs_ss"]=Session["Sortabmdtjsjrs_ss"]+" desc";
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
				Session["Sortabmdtjsjrs_ss"]=e.SortExpression;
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
			// Applies the same year and code rule as BindData, with '%' for an empty box, and
			// writes the result to session before the print window opens.
			Session ["nd"] = YearDropDown.SelectedValue;

			if (RegistrationCodeBox.Text.Trim()!="")
				Session ["bmddm"] = RegistrationCodeBox .Text .Trim();
			else
				Session ["bmddm"] = '%';
 
			Page.RegisterStartupScript("1","<script language=javascript>window.open('dyabmdtjsjrs_ss_print.aspx')</script>");

		}
	}


}
