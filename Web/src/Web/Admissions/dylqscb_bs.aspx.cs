/*
 * Shows the rows returned by stored procedure p_bs_dylqscb_proc for the college picked in
 * CollegeDropDown, 15 per page, with both DataGrid paging and an AspNetPager. The page number and
 * sort expression live in session keys Page_dylqscb_bs and Sort_dylqscb_bs, and every event
 * handler changes one of them or the selection and then calls binddata, which reapplies both. The
 * print button puts the selected college's value and text into session and opens
 * dylqscb_print_bs.aspx.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace Web.Admissions
{
	public class ReceiptRecordPage : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Label RecordCountLabel;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected System.Web.UI.WebControls.DropDownList CollegeDropDown;
		protected Wuqi.Webdiyer.AspNetPager pager;
		protected System.Web.UI.WebControls.LinkButton cmdPint;
		protected System.Web.UI.HtmlControls.HtmlInputImage Image1;

		private void Page_Load(object sender, System.EventArgs e)
		{
			if (!Page.IsPostBack)
			{
				// BindYx must run first because binddata reads CollegeDropDown.SelectedValue.
				BindYx();
				binddata();
			}
		}
		#region 绑定学院
		//绑定学院
		private void BindYx()
		{
			// A non-empty Zsgl_LoginUserYx limits the list to colleges whose yxsh matches it with
			// LIKE, with single quotes doubled. An empty value lists all colleges.
			if(Session["Zsgl_LoginUserYx"].ToString() !="")
			{
				Admissions5.Component.Comm comm = new Admissions5.Component.Comm();	
				DataSet ds =comm.GetList("select * from zs_bs_yxsh where yxsh like '" + Session["Zsgl_LoginUserYx"].ToString().Replace("'","''") + "' order by yxsh");
			
				CollegeDropDown.DataSource = ds.Tables[0].DefaultView;
				CollegeDropDown.DataTextField = "yxmc";
				CollegeDropDown.DataValueField = "yxsh";
				CollegeDropDown.DataBind();
			}
			else
			{
				Admissions5.Component.Comm comm = new Admissions5.Component.Comm();	
				DataSet ds =comm.GetList("select * from zs_bs_yxsh  order by yxsh");
			
				CollegeDropDown.DataSource = ds.Tables[0].DefaultView;
				CollegeDropDown.DataTextField = "yxmc";
				CollegeDropDown.DataValueField = "yxsh";
				CollegeDropDown.DataBind();
			}
			// Only the unrestricted list gets the blank first item, so its default selection is ""
			// and binddata sends "%".
			if(Session["Zsgl_LoginUserYx"].ToString() =="")
				CollegeDropDown.Items.Insert(0,new ListItem("--请选择--",""));
		}
		#endregion
		#region 绑定拟接收报送情况
		//绑定拟接收报送情况
		private void binddata()
		{
			SqlParameter[] param=new SqlParameter[1];	
			param[0]=new SqlParameter("@yxsh",SqlDbType.VarChar);
			// An empty selection is sent as "%"; any other value is sent as the selected yxsh.
			if(CollegeDropDown.SelectedValue=="")  param[0].Value="%";
			else  param[0].Value=CollegeDropDown.SelectedValue;

			 Admissions5.Component.Comm comm = new Admissions5.Component.Comm();
			DataSet ds=comm.ExecuteStored("p_bs_dylqscb_proc",param);
			// Grid and pager both use 15, so the pager's PageCount matches the grid's pages.
			dgData.PageSize=15;
			pager.PageSize=15;
			pager.RecordCount= ds.Tables[0].Rows.Count;
			
			// The session page is 1-based and defaults to 1 when unset.
			pager.CurrentPageIndex =int.Parse(Admissions5.SystemFramework.Tools.IsNull(Session["Page_dylqscb_bs"],"1").ToString());
			pager.CustomInfoText="记录总数："+"<font color='blue'><b>"+pager.RecordCount.ToString()+"</b></font>";
			pager.CustomInfoText+=" 总页数："+"<font color='blue'><b>"+pager.PageCount.ToString()+"</b></font>";
			pager.CustomInfoText+=" 当前页："+"<font color='red'><b>"+pager.CurrentPageIndex.ToString()+"</b></font>";
			pager.CustomInfoText+=" 每页："+"<font color='blue'><b>"+pager.PageSize.ToString()+"</b></font>条记录";
			
			// An empty sort string leaves the view in its original order.
			ds.Tables[0].DefaultView.Sort=Admissions5.SystemFramework.Tools.IsNull(Session["Sort_dylqscb_bs"],"").ToString();
			// The grid index is 0-based: a session page of 3 sets pager page 3 and grid index 2.
			dgData.CurrentPageIndex = int.Parse(Admissions5.SystemFramework.Tools.IsNull(Session["Page_dylqscb_bs"],"1").ToString())-1;

			dgData.DataSource = ds.Tables[0].DefaultView;
			//发生异常：dataview未初始化，原因：当data为空时，系统根本不会实例化dataview.
			// 所以当DataGrid绑定到一个非空的dataview中后，再绑定到一个空的数据源时，就会出现这个异常。 
			try
			{
				dgData.DataBind();
			}
			catch
			{
				// When the stored page no longer fits, for example after a narrower college
				// filter, the grid drops to its last page and binds again.
				dgData.CurrentPageIndex = dgData.PageCount - 1;
				dgData.DataBind();
			}
			// Items holds the rows bound for the grid's current page, while pager.RecordCount
			// above holds every returned row.
			RecordCountLabel.Text="列表记录总数："+ dgData.Items.Count.ToString();
		}
		#endregion
		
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
			this.CollegeDropDown.SelectedIndexChanged += new System.EventHandler(this.CollegeDropDown_SelectedIndexChanged);
			this.cmdPint.Click += new System.EventHandler(this.cmdPint_Click);
			this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
			this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
			this.dgData.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.dgData_SortCommand);
			this.pager.PageChanged += new Wuqi.Webdiyer.PageChangedEventHandler(this.pager_PageChanged);
			this.Image1.ServerClick += new System.Web.UI.ImageClickEventHandler(this.Image1_ServerClick);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			// ItemIndex is -1 for header, footer and pager rows, which therefore get no hover
			// colour.
			if(e.Item.ItemIndex >=0)
			{
				e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#CBD5FF';");
				e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");
			}
		}
		private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// The grid's NewPageIndex is 0-based, so 1 is added to keep the session value 1-based.
			Session["Page_dylqscb_bs"] = e.NewPageIndex + 1;
			binddata();
		}
		private void pager_PageChanged(object src, Wuqi.Webdiyer.PageChangedEventArgs e) {
			// The pager's index is stored as it comes, matching the 1-based value binddata gives
			// pager.CurrentPageIndex.
			Session["Page_dylqscb_bs"]=e.NewPageIndex;
			binddata();
		}

		private void dgData_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
		{
			// Old arrow images are stripped from every header first, so at most one header shows
			// an arrow after this handler.
			for(int i=0;i<dgData.Columns.Count;i++)
			{
				dgData.Columns[i].HeaderText=dgData.Columns[i].HeaderText.Replace("<img src='../images/down_arrow.gif' border=0>","").Replace("<img src='../images/up_arrow.gif' border=0>","");
			} 
			// Clicking yxsh once stores "yxsh" with an up arrow. A second click matches and stores
			// "yxsh desc" with a down arrow. A third click no longer matches "yxsh desc" and
			// stores "yxsh" again.
			if(Admissions5.SystemFramework.Tools.IsNull(Session["Sort_dylqscb_bs"],"").ToString()==e.SortExpression)
			{
				Session["Sort_dylqscb_bs"]=Session["Sort_dylqscb_bs"]+" desc";
				for(int i=0;i<dgData.Columns.Count;i++)
				{
					if(dgData.Columns[i].SortExpression==e.SortExpression)
					{
						dgData.Columns[i].HeaderText =dgData.Columns[i].HeaderText +"<img src='../images/down_arrow.gif' border=0>";
						break;
					}
				} 
			}
			else
			{
				Session["Sort_dylqscb_bs"]=e.SortExpression;
				for(int i=0;i<dgData.Columns.Count;i++)
				{
					if(dgData.Columns[i].SortExpression==e.SortExpression)
					{
						dgData.Columns[i].HeaderText =dgData.Columns[i].HeaderText +"<img src='../images/up_arrow.gif' border=0>";
						break;
					}
				} 
			}
			binddata();
		}
		/// <summary>
		/// The new selection is queried with the saved page and sort unchanged.
		/// </summary>
		private void CollegeDropDown_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			binddata();
		}

		private void cmdPint_Click(object sender, System.EventArgs e)
		{
			// These keys carry the selection to dylqscb_print_bs.aspx, which the startup script
			// below opens.
			Session["dylqscb_yxsh"]=CollegeDropDown.SelectedValue;
			Session["dylqscb_yxmc"]=CollegeDropDown.SelectedItem.Text;
			Page.RegisterStartupScript("1","<script language=javascript>window.open('dylqscb_print_bs.aspx')</script>");
		}

		private void Image1_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Requeries with the current selection, page and sort.
			binddata();
		}
	}
}
