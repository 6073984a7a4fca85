/*
 * Lists admission records for a chosen year, college, major, exam method and degree type, with
 * paging, sorting, printing and DBF export. On the first request the page fills the year, college,
 * major and exam-method lists and then calls binddata. binddata runs the stored procedure
 * p_nlqmdcxdy_ss1 with six filters, sending "%" for any filter left empty. The page index and sort
 * expression are kept in the session keys Page_nlqmdcx_ss and Sort_nlqmdcx_ss, so every rebind
 * restores them. The lists cascade: the college query reads the selected year, and the major query
 * reads both the year and the college, so they must be bound in that order.
 */
using System;
using System.Data;
using System.Drawing.Imaging;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using Admissions5.SystemFramework;
using Admissions5.Component;
using System.Text;

namespace Web.Admissions
{
	public class MasterAdmissionListQuery : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Label RecordCountLabel;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected System.Web.UI.WebControls.DropDownList CollegeDropDown;
		protected Wuqi.Webdiyer.AspNetPager pager;
		protected System.Web.UI.WebControls.LinkButton cmdPint;
		protected System.Web.UI.WebControls.DropDownList YearDropDown;
		protected System.Web.UI.HtmlControls.HtmlInputImage Image1;
		protected System.Web.UI.WebControls.TextBox ExamineeNameBox;
		protected System.Web.UI.WebControls.DropDownList ExamMethodDropDown;
		protected System.Web.UI.WebControls.DropDownList MajorDropDown;
		protected System.Web.UI.WebControls.LinkButton lnkToExcel;
		protected System.Web.UI.WebControls.RadioButton AcademicRadio;
		protected System.Web.UI.WebControls.RadioButton ProfessionalRadio;
		protected Web.WebControl.SearchYxZy SearchYxZy1;
	
		/// <summary>
		/// Lists are filled only on the first request; postbacks keep them from view state, and
		/// each event handler calls binddata itself.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			if(!Page.IsPostBack)
			{
				// Order matters here: BindYx and BindZy read YearDropDown.SelectedValue, and
				// BindZy also reads the college chosen by BindYx.
				BindNd();
				BindYx();
				BindZy();
				this.ExamMethodDropDown.DataSource = new Comm().GetList("select ksfsm,ksfs from dm_ksfs");
				this.ExamMethodDropDown.DataTextField = "ksfs"; 
				this.ExamMethodDropDown.DataValueField = "ksfsm"; 
				this.ExamMethodDropDown.DataBind();
				// The blank-valued item at index 0 means "all", which binddata turns into "%".
				this.ExamMethodDropDown.Items.Insert(0,new ListItem("全部",""));
				binddata();
			}			
		}
		private void BindNd()
		{
			// The UNION merges years from both tables and drops duplicates; with descending order
			// the newest year is first and becomes the default selection.
			this.YearDropDown.DataSource = new Comm().GetList("select distinct nd from zs_ss_lqb union select zsnd from zs_dwxx order by nd desc").Tables[0].DefaultView;
			this.YearDropDown.DataTextField = "nd"; 
			this.YearDropDown.DataValueField = "nd"; 
			this.YearDropDown.DataBind();
		}
		private void BindYx()
		{
			// Expects this session key to be set. A non-empty value is used as a LIKE pattern, so
			// it restricts the colleges the user can see.
			if(Session["Zsgl_LoginUserYx"].ToString()!="")
			{
				this.CollegeDropDown.DataSource = new Comm().GetList("select * from zs_ss_yxsh where yxsh like '"+SqlText(Session["Zsgl_LoginUserYx"].ToString())+"' and nd='"+SqlText(YearDropDown.SelectedValue)+"' order by yxsh").Tables[0].DefaultView;
				this.CollegeDropDown.DataTextField = "yxmc"; 
				this.CollegeDropDown.DataValueField = "yxsh"; 
				this.CollegeDropDown.DataBind();
			}
			else
			{
				this.CollegeDropDown.DataSource = new Comm().GetList("select * from zs_ss_yxsh where nd='"+SqlText(YearDropDown.SelectedValue)+"' order by yxsh").Tables[0].DefaultView;
				this.CollegeDropDown.DataTextField = "yxmc"; 
				this.CollegeDropDown.DataValueField = "yxsh"; 
				this.CollegeDropDown.DataBind();
			}

			// Only users without a college restriction get the blank placeholder; restricted users
			// start with a concrete college selected.
			if(Session["Zsgl_LoginUserYx"].ToString()=="")
				this.CollegeDropDown.Items.Insert(0,new ListItem("--请选择--",""));
		}
		private void BindZy()
		{
			// Filters majors by the currently selected year and college, so it must run after
			// BindNd and BindYx.
			this.MajorDropDown.DataSource = new Comm().GetList("select zydm,zymc from zs_ss_zydm where nd='"+SqlText(YearDropDown.SelectedValue)+"' and yxsh='"+SqlText(this.CollegeDropDown.SelectedValue)+"' order by zydm").Tables[0].DefaultView;
			this.MajorDropDown.DataTextField = "zymc"; 
			this.MajorDropDown.DataValueField = "zydm"; 
			this.MajorDropDown.DataBind();	
			this.MajorDropDown.Items.Insert(0,new ListItem("--请选择--",""));	
		}

		/// <summary>
		/// Doubles single quotes so a value stays inside its SQL string literal, e.g. O'Neil
		/// becomes O''Neil; null becomes an empty string.
		/// </summary>
		private static string SqlText(string value)
		{
			if(value==null)
				return "";
			return value.Replace("'","''");
		}

		private void binddata()
		{
			// The same six-parameter block also appears in cmdPint_Click and lnkToExcel_Click; all
			// three build the filter set for p_nlqmdcxdy_ss1.
			SqlParameter[] Parameters=new SqlParameter[6];
			Parameters[0]=new SqlParameter("@nd",SqlDbType.VarChar);
			Parameters[1]=new SqlParameter("@yxsh",SqlDbType.VarChar);
			Parameters[2]=new SqlParameter("@ksbhxm",SqlDbType.VarChar);
			Parameters[3]=new SqlParameter("@zydm",SqlDbType.VarChar);
			Parameters[4]=new SqlParameter("@ksfs",SqlDbType.VarChar);
			Parameters[5]=new SqlParameter("@sslx",SqlDbType.VarChar);

			Parameters[0].Value=YearDropDown.SelectedValue;
			if(this.CollegeDropDown.SelectedValue=="")
				Parameters[1].Value="%";
			else
				Parameters[1].Value=this.CollegeDropDown.SelectedValue;	
			if(this.ExamineeNameBox.Text.Trim()=="")
				Parameters[2].Value= "%";
			else
				Parameters[2].Value=this.ExamineeNameBox.Text.Trim();			
			if(this.MajorDropDown.SelectedValue=="")
				Parameters[3].Value="%";
			else
				Parameters[3].Value=this.MajorDropDown.SelectedValue;
			
			if(this.ExamMethodDropDown.SelectedValue!="")				
				Parameters[4].Value=this.ExamMethodDropDown.SelectedValue;	
			else
				Parameters[4].Value="%";
			// Degree type defaults to "%". The radio checks override it, and if both were checked
			// the professional value "0" would win because it is assigned last.
			Parameters[5].Value="%";
			if(this.AcademicRadio.Checked==true)
				Parameters[5].Value="1";
			if(this.ProfessionalRadio.Checked==true)
				Parameters[5].Value="0";
			DataSet ds = new Comm().ExecuteStored("p_nlqmdcxdy_ss1",Parameters);

			
			
			this.dgData.PageSize=20;
			this.pager.PageSize=20;
			// RecordCount is the full row count; the DataGrid pages the whole result in memory.
			this.pager.RecordCount=ds.Tables[0].Rows.Count;
			// The session page index is 1-based and defaults to 1. The pager uses it directly,
			// while the grid subtracts 1 below, so a stored 3 gives pager page 3 and grid index 2.
			this.pager.CurrentPageIndex = int.Parse(Tools.IsNull(Session["Page_nlqmdcx_ss"],"1").ToString());	
			// PageCount is read only after RecordCount and PageSize are set, so the info text
			// reflects both.
			this.pager.CustomInfoText="记录总数：<font color='blue'><b>"+this.pager.RecordCount.ToString()+"</b></font>";
			this.pager.CustomInfoText+=" 总页数：<font color='blue'><b>"+this.pager.PageCount.ToString()+"</b></font>";
			this.pager.CustomInfoText+=" 当前页：<font color='red'><b>"+this.pager.CurrentPageIndex.ToString()+"</b></font>";
			this.pager.CustomInfoText+=" 每页：<font color='blue'><b>"+this.pager.PageSize.ToString()+"</b></font>条记录";
		
            // The session holds a sort expression such as "col" or "col desc", applied to the view
            // before binding.
            ds.Tables[0].DefaultView.Sort=Tools.IsNull(Session["Sort_nlqmdcx_ss"],"").ToString(); 
			this.dgData.CurrentPageIndex = int.Parse(Tools.IsNull(Session["Page_nlqmdcx_ss"],"1").ToString()) -1;			
			this.dgData.DataSource=ds.Tables[0].DefaultView;
			
			// DataBind throws when CurrentPageIndex is past the last page, e.g. after a narrower
			// filter shrinks the result; the catch moves to the last page and binds again.
			try
			{
				this.dgData.DataBind();
			}
			catch
			{
				dgData.CurrentPageIndex=this.dgData.PageCount-1;
				this.dgData.DataBind();
			}
			// Counts only the rows on the current page, not the total result.
			RecordCountLabel.Text="列表记录总数："+this.dgData.Items.Count.ToString();
			
		}
	
		#region Web 窗体设计器生成的代码
		/// <summary>
		/// InitializeComponent attaches the handlers, including Page_Load, before base.OnInit runs.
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
			this.YearDropDown.SelectedIndexChanged += new System.EventHandler(this.drpnd_SelectedIndexChanged);
			this.CollegeDropDown.SelectedIndexChanged += new System.EventHandler(this.drpyx_SelectedIndexChanged);
			this.MajorDropDown.SelectedIndexChanged += new System.EventHandler(this.drpzy_SelectedIndexChanged);
			this.cmdPint.Click += new System.EventHandler(this.cmdPint_Click);
			this.lnkToExcel.Click += new System.EventHandler(this.lnkToExcel_Click);
			this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
			this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
			this.dgData.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.dgData_SortCommand);
			this.pager.PageChanged+=new Wuqi.Webdiyer.PageChangedEventHandler(pager_PageChanged);
			this.Image1.ServerClick += new System.Web.UI.ImageClickEventHandler(this.Image1_ServerClick);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion
		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			// Header and footer rows have ItemIndex -1, so only data rows get the hover highlight.
			if (e.Item.ItemIndex >= 0) 
			{								
				e.Item.Attributes.Add("onMouseOver", "javascript:this.bgColor='#CBD5FF';");
				e.Item.Attributes.Add("onMouseOut", "javascript:this.bgColor='#ffffff';");
			}
		}
		private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// The grid's NewPageIndex is 0-based, so 1 is added to keep the session value 1-based.
			Session["Page_nlqmdcx_ss"] = e.NewPageIndex + 1;
			binddata();
		}
		private void pager_PageChanged(Object src, Wuqi.Webdiyer.PageChangedEventArgs e)
		{
			// The pager's NewPageIndex is already 1-based and is stored unchanged.
			Session["Page_nlqmdcx_ss"] = e.NewPageIndex;
			binddata();
		}
		#region DataGrid事件（排序）
		/// <summary>
		/// Clears any arrow images from the headers, then toggles the sort and marks the sorted
		/// column.
		/// </summary>
		private void dgData_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
		{						
			for(int i = 0;i<dgData.Columns.Count;i++)
				dgData.Columns[i].HeaderText = dgData.Columns[i].HeaderText.Replace("<img src='../images/down_arrow.gif' border=0>","").Replace("<img src='../images/up_arrow.gif' border=0>","");

			// Clicking "col" once stores "col". A second click matches and stores "col desc". A
			// third click no longer matches "col desc", so the sort returns to ascending "col".
			if(Tools.IsNull(Session["Sort_nlqmdcx_ss"],"").ToString() == e.SortExpression)
			{
				Session["Sort_nlqmdcx_ss"] = Session["Sort_nlqmdcx_ss"] + " desc";
				for(int i = 0;i<dgData.Columns.Count;i++)
					if(dgData.Columns[i].SortExpression == e.SortExpression)
					{
						dgData.Columns[i].HeaderText = dgData.Columns[i].HeaderText + "<img src='../images/down_arrow.gif' border=0>";
						break;
					}
			}
			else
			{
				Session["Sort_nlqmdcx_ss"] = e.SortExpression;
				for(int i = 0;i<dgData.Columns.Count;i++)
					if(dgData.Columns[i].SortExpression == e.SortExpression)
					{
						dgData.Columns[i].HeaderText = dgData.Columns[i].HeaderText + "<img src='../images/up_arrow.gif' border=0>";
						break;
					}
			}	
			binddata();
		}
		#endregion	

		/// <summary>
		/// The majors are rebound before the grid because the major filter depends on the new
		/// college.
		/// </summary>
		private void drpyx_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			BindZy();
			binddata();
		}

		private void drpzy_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			binddata();
		}

		/// <summary>
		/// Printing requires a college, a major and a degree type; otherwise a message is shown and
		/// nothing is queried.
		/// </summary>
		private void cmdPint_Click(object sender, System.EventArgs e)
		{
			if(this.CollegeDropDown.SelectedValue=="")
			{
				PageCtrl.ShowMessage(this,"请选择院系!");
			}
			else if(this.MajorDropDown.SelectedValue=="")
			{
				PageCtrl.ShowMessage(this,"请选择专业!");
			}
			else if(this.AcademicRadio.Checked==false && this.ProfessionalRadio.Checked==false)
			{
				PageCtrl.ShowMessage(this,"请选择学术型或专业型硕士!");
			}
			else
			{
				SqlParameter[] Parameters=new SqlParameter[6];
				Parameters[0]=new SqlParameter("@nd",SqlDbType.VarChar);
				Parameters[1]=new SqlParameter("@yxsh",SqlDbType.VarChar);
				Parameters[2]=new SqlParameter("@ksbhxm",SqlDbType.VarChar);
				Parameters[3]=new SqlParameter("@zydm",SqlDbType.VarChar);
				Parameters[4]=new SqlParameter("@ksfs",SqlDbType.VarChar);
				Parameters[5]=new SqlParameter("@sslx",SqlDbType.VarChar);

				Parameters[0].Value=YearDropDown.SelectedValue;
				if(this.CollegeDropDown.SelectedValue=="")
					Parameters[1].Value="%";
				else
					Parameters[1].Value=this.CollegeDropDown.SelectedValue;	
				if(this.ExamineeNameBox.Text.Trim()=="")
					Parameters[2].Value= "%";
				else
					Parameters[2].Value=this.ExamineeNameBox.Text.Trim();			
				if(this.MajorDropDown.SelectedValue=="")
					Parameters[3].Value="%";
				else
					Parameters[3].Value=this.MajorDropDown.SelectedValue;
			
				if(this.ExamMethodDropDown.SelectedValue!="")				
					Parameters[4].Value=this.ExamMethodDropDown.SelectedValue;	
				else
					Parameters[4].Value="%";

				// No "%" default for the degree type here, because the validation above guarantees
				// that one radio is checked.
				if(this.AcademicRadio.Checked==true)
					Parameters[5].Value="1";
				if(this.ProfessionalRadio.Checked==true)
					Parameters[5].Value="0";
				DataSet ds = new Comm().ExecuteStored("p_nlqmdcxdy_ss1",Parameters);
				// The dataset and the title values go into the session for the print page opened
				// in a new window.
				Session["ds_nlqmddy"]=ds;
				if(this.AcademicRadio.Checked==true)
				{
					
					Session["sslx"]="1";
					// Academic titles combine the unit name and year from zs_dwxx; the
					// professional branch below also stores a third title, looked up by the major
					// code.
					Session["bt1"]=new Comm().ExecuteScalar("select dwmc+zsnd+'年' from zs_dwxx").ToString();
					Session["bt2"]=this.MajorDropDown.SelectedItem.Text;
					// The startup script runs when the response loads in the browser and opens the
					// academic print page.
					Page.RegisterStartupScript("1","<script language=javascript>window.open('dynlqmd_print_ss1.aspx')</script>");
				}
				else
				{
                    Session["sslx"]="0";
					Session["bt1"]=new Comm().ExecuteScalar("select zsnd from zs_dwxx").ToString();
					Session["bt2"]=this.MajorDropDown.SelectedItem.Text;
					// The major code is quoted through SqlText before being put into the query
					// text.
					Session["bt3"]=new Comm().ExecuteScalar("select mlmc from zs_zyk where zydm='"+SqlText(this.MajorDropDown.SelectedValue)+"'").ToString().Trim();
					Page.RegisterStartupScript("1","<script language=javascript>window.open('dynlqmd_print_ss11.aspx')</script>");
				}
			}
            
		}

		/// <summary>
		/// A new year rebinds the colleges and then the majors for the new year and college.
		/// </summary>
		private void drpnd_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			BindYx();
			BindZy();
			binddata();
		}

		/// <summary>
		/// Reruns the query with the current filters; the page index and sort kept in the session
		/// still apply.
		/// </summary>
		private void Image1_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			binddata();
		}

		/// <summary>
		/// Exports the full, unpaged result of the same filters that binddata uses.
		/// </summary>
		private void lnkToExcel_Click(object sender, System.EventArgs e)
		{
			string filename = "nlqmd";
			SqlParameter[] Parameters=new SqlParameter[6];
			Parameters[0]=new SqlParameter("@nd",SqlDbType.VarChar);
			Parameters[1]=new SqlParameter("@yxsh",SqlDbType.VarChar);
			Parameters[2]=new SqlParameter("@ksbhxm",SqlDbType.VarChar);
			Parameters[3]=new SqlParameter("@zydm",SqlDbType.VarChar);
			Parameters[4]=new SqlParameter("@ksfs",SqlDbType.VarChar);
			Parameters[5]=new SqlParameter("@sslx",SqlDbType.VarChar);

			Parameters[0].Value=YearDropDown.SelectedValue;
			if(this.CollegeDropDown.SelectedValue=="")
				Parameters[1].Value="%";
			else
				Parameters[1].Value=this.CollegeDropDown.SelectedValue;	
			if(this.ExamineeNameBox.Text.Trim()=="")
				Parameters[2].Value= "%";
			else
				Parameters[2].Value=this.ExamineeNameBox.Text.Trim();			
			if(this.MajorDropDown.SelectedValue=="")
				Parameters[3].Value="%";
			else
				Parameters[3].Value=this.MajorDropDown.SelectedValue;
			
			if(this.ExamMethodDropDown.SelectedValue!="")				
				Parameters[4].Value=this.ExamMethodDropDown.SelectedValue;	
			else
				Parameters[4].Value="%";
			Parameters[5].Value="%";
			if(this.AcademicRadio.Checked==true)
				Parameters[5].Value="1";
			if(this.ProfessionalRadio.Checked==true)
				Parameters[5].Value="0";

			DataSet ds = new Comm().ExecuteStored("p_nlqmdcxdy_ss1",Parameters);

			// The converter writes a DBF file named by filename into the dbf folder, and Convert
			// reports success as a bool.
			SystemFramework.DbFileMapDataSet dbToDt = new SystemFramework.DbFileMapDataSet(Server.MapPath("../dbf/"),filename,SystemFramework.DbFileMapDataSet.TableType.Dbf);
			string strUrl="";
			if(dbToDt.Convert(ds))
			{
				strUrl = "../dbf/"+filename+".dbf";
				// The script is written straight into the response so the browser opens the
				// generated file.
				Response.Write("<script language=javascript>window.open('"+strUrl+"')</script>");
			}
			else
				PageCtrl.ShowMessage(this,"导出失败，请联系管理员!");
		}
	}
}
