/*
 * Shows doctoral admission statistics for one college or for all colleges. On first load it fills
 * the college dropdown, which may be limited to the session's login college. It then runs the
 * stored procedure p_bs_nlqqktj_proc with the selected college, or "%" when none is chosen, and
 * binds the first result table to dgData. Clicking Image3 reruns the same query with the current
 * selection. The row handlers add hover highlighting and blank out zero counts.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Admissions5.SystemFramework;
using Admissions5.Component;

namespace Web.Admissions
{
	public class DoctoralAdmissionStatistics :System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected System.Web.UI.HtmlControls.HtmlInputImage Image3;
		protected System.Web.UI.WebControls.LinkButton cmdRefresh;
		protected System.Web.UI.HtmlControls.HtmlInputImage Image2;
		protected System.Web.UI.WebControls.TextBox DoctoralProfessionalCount;
		protected System.Web.UI.WebControls.TextBox DoctoralAcademicCount;
		protected System.Web.UI.WebControls.TextBox MasterProfessionalCount;
		protected System.Web.UI.WebControls.TextBox MasterAcademicCount;
		protected System.Web.UI.WebControls.TextBox AdmissionScoreBox;
		protected System.Web.UI.WebControls.TextBox ResearchProfessionalFeeBox;
		protected System.Web.UI.WebControls.TextBox ResearchAcademicCountBox;
		protected System.Web.UI.WebControls.TextBox ResearchProfessionalBox;
		protected System.Web.UI.WebControls.TextBox ResearchAcademicBox;
		protected System.Web.UI.WebControls.TextBox TotalAcademicCountBox;
		protected System.Web.UI.WebControls.TextBox RemarkTotalBox;
		protected System.Web.UI.WebControls.TextBox TotalAcademicBox;
		protected System.Web.UI.WebControls.TextBox RemarkBox;
		protected System.Web.UI.WebControls.Button btnGx;
		protected System.Web.UI.WebControls.TextBox TotalProfessionalBox;
		protected System.Web.UI.WebControls.DataGrid dgData1;
		protected Wuqi.Webdiyer.AspNetPager pager1;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.DropDownList CollegeDropDown;

		/// <summary>
		/// The dropdown is bound before the data because BindData reads
		/// CollegeDropDown.SelectedValue. On postbacks neither runs here, so the grid keeps its
		/// view state until Image3 is clicked.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			if(!Page.IsPostBack)
			{
				BindDrop();
				BindData();
			}			
		}

		private void BindDrop()
		{			 
			this.BindYx();
		}
		private void BindYx()
		{			
			// A non-empty login college limits the list to matching colleges through LIKE, and no
			// placeholder is added; an empty one lists all colleges with a placeholder first.
			if(Session["Zsgl_LoginUserYx"].ToString()!="")
			{
				// Any % or _ in the session value still acts as a LIKE wildcard, because only
				// single quotes are escaped.
				this.CollegeDropDown.DataSource = new Comm().GetList("select * from zs_bs_yxsh where yxsh like '"+Session["Zsgl_LoginUserYx"].ToString().Replace("'","''")+"' order by yxsh").Tables[0].DefaultView;
				this.CollegeDropDown.DataTextField = "yxmc"; 
				this.CollegeDropDown.DataValueField = "yxsh"; 
				this.CollegeDropDown.DataBind();
			}
			else
			{
				this.CollegeDropDown.DataSource = new Comm().GetList("select * from zs_bs_yxsh order by yxsh").Tables[0].DefaultView;
				this.CollegeDropDown.DataTextField = "yxmc"; 
				this.CollegeDropDown.DataValueField = "yxsh"; 
				this.CollegeDropDown.DataBind();
			}	

			if(Session["Zsgl_LoginUserYx"].ToString()=="")
				this.CollegeDropDown.Items.Insert(0,new ListItem("--请选择--",""));
			
		}

		private void BindData()
		{
			Comm comm = new Comm();
			SqlParameter[] Parameters=new SqlParameter[1];
				
			Parameters[0]=new SqlParameter("@yxsh",SqlDbType.VarChar);
			// With no college chosen, "%" is sent so the procedure covers every college.
			if(this.CollegeDropDown.SelectedValue!="")
				Parameters[0].Value=this.CollegeDropDown.SelectedValue;
			else
				Parameters[0].Value='%';
			
			// Only Tables[0] is used, so the procedure must return at least one result set or the
			// indexer throws.
			DataSet myDataSet=comm.ExecuteStored("p_bs_nlqqktj_proc",Parameters);
			dgData.DataSource =myDataSet.Tables[0].DefaultView;
			// If the current page index is past the end of a smaller result, DataBind throws and
			// the grid retries on the last page. For example, index 4 with 2 pages becomes index
			// 1.
			try
			{
				this.dgData.DataBind();
			}
			catch
			{
				dgData.CurrentPageIndex=this.dgData.PageCount-1;//该句代码在dgData分页时会出现问题，放在异常捕获中则不会出现异常
				dgData.DataBind();
			}
		}
		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			// Header, footer and pager items have ItemIndex -1, so only data rows get the hover
			// handlers.
			if (e.Item.ItemIndex >= 0) 
			{				
				e.Item.Attributes.Add("onMouseOver", "javascript:this.bgColor='#CBD5FF';");
				e.Item.Attributes.Add("onMouseOut", "javascript:this.bgColor='#ffffff';");
			}
		}

		#region Web 窗体设计器生成的代码
		/// <summary>
		/// InitializeComponent runs before base.OnInit, so every handler, Page_Load included, is
		/// attached before the Load event fires.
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
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
						this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
			this.dgData.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemDataBound);
			this.Image3.ServerClick += new System.Web.UI.ImageClickEventHandler(this.Image3_ServerClick);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void Image3_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			BindData();
		}

		private void dgData_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			// Cells 1 through 15 show "0" as blank so empty counts stand out; cell 0 is left as
			// is. Each row must have at least 16 cells.
			for(int i=1;i<=15;i++)
			{
				// This compares the rendered cell text exactly, so values such as "0.00" or " 0"
				// are not blanked.
				if(e.Item.Cells[i].Text=="0")
					e.Item.Cells[i].Text = "";
			}
		}
		/// <summary>
		/// Returns "是" for any non-empty status and an empty string otherwise.
		/// </summary>
		public string GetShzt(string strsh)
		{
			string str="";
			// A null argument is also not equal to "", so null returns "是" as well.
			if(strsh!="")
			{
				str="是";
			}
			return str;
		}
	}
}
