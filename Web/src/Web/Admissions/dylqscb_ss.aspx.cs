/*
 * Lists admission records for a chosen year (drpnd) and college (drpyx) in a DataGrid paged by 15,
 * with an AspNetPager beside it. On first load the year list is bound first, then the college list
 * for that year, then the grid rows from the stored procedure p_ss_dylqscb_proc. Every later
 * filter, page or sort event calls binddata again. The page number and sort expression are kept in
 * Session under Page_dylqscb_ss and Sort_dylqscb_ss, so they survive postbacks and are the state
 * the handlers share.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using Admissions5.SystemFramework;
using Admissions5.Component;
using Wuqi.Webdiyer;


namespace Web.Admissions
{
	/// <summary>
	/// dylqscb_ss 的摘要说明。
	/// </summary>
	public class dylqscb_ss : System.Web.UI.Page
	{
		/// <summary>
		/// Shows how many grid items are on the current page, as set at the end of binddata.
		/// </summary>
		protected System.Web.UI.WebControls.Label lbljlzs;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected System.Web.UI.WebControls.DropDownList drpyx;
		protected Wuqi.Webdiyer.AspNetPager pager;
		protected System.Web.UI.WebControls.LinkButton cmdPint;
		protected System.Web.UI.WebControls.DropDownList drpnd;
  
		protected System.Web.UI.HtmlControls.HtmlInputImage Image1;
		protected Web.WebControl.SearchYxZy SearchYxZy1;
  
	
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
			this.drpyx.SelectedIndexChanged += new System.EventHandler(this.drpyx_SelectedIndexChanged);
			this.cmdPint.Click += new System.EventHandler(this.cmdPint_Click);
			this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
			this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
			this.dgData.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.dgData_SortCommand);
			this.pager.PageChanged += new Wuqi.Webdiyer.PageChangedEventHandler(this.pager_PageChanged);
			this.Image1.ServerClick += new System.Web.UI.ImageClickEventHandler(this.Image1_ServerClick);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置初始化页的用户代码
			if (!Page.IsPostBack)
			{           
				// The order matters: BindYx filters on drpnd.SelectedValue, and binddata reads
				// both lists, so each call needs the one before it.
				BindNd();
				BindYx();
                binddata();
			}
		}
        private void BindNd()
        {
            // UNION drops duplicate years, and the descending order puts the latest year first,
            // where DataBind leaves the selection.
            drpnd.DataSource = new Comm().GetList("select distinct nd from zs_ss_lqb union select zsnd from zs_dwxx order by nd desc").Tables[0].DefaultView;
            drpnd.DataTextField = "nd";
            drpnd.DataValueField = "nd";
            drpnd.DataBind();
        }
		private void BindYx()
		{
			// A user with a college in Session sees only the colleges whose yxsh matches that
			// value for the selected year; otherwise every college of that year is listed.
			if (Session["Zsgl_LoginUserYx"].ToString() !="")
			{
				drpyx.DataSource=new Comm().GetList("select * from zs_ss_yxsh where yxsh like '"+SqlValue(Session["Zsgl_LoginUserYx"].ToString())+"' and nd='"+SqlValue(drpnd.SelectedValue)+"' order by yxsh").Tables[0].DefaultView;
				drpyx.DataTextField="yxmc";
				drpyx.DataValueField="yxsh";
				drpyx.DataBind();
			}
			else
			{
				drpyx.DataSource=new Comm().GetList("select * from zs_ss_yxsh where nd='"+SqlValue(drpnd.SelectedValue)+"' order by yxsh").Tables[0].DefaultView;
				drpyx.DataTextField="yxmc";
				drpyx.DataValueField="yxsh";
				drpyx.DataBind();
			}
			// Only the unrestricted list gets the empty-valued "--请选择--" entry, which binddata
			// reads as "all colleges".
			if(Session["Zsgl_LoginUserYx"].ToString()=="")drpyx.Items.Insert(0, new ListItem("--请选择--" , ""));
        }

		private static string SqlValue(string value)
		{
			// Doubles each single quote so the value can sit inside a quoted SQL literal; null is
			// passed through unchanged.
			return value == null ? value : value.Replace("'", "''");
		}


		private void binddata()
        {
            SqlParameter[] parms=new SqlParameter[2];
            parms[0] = new SqlParameter("@nd",SqlDbType.VarChar);
            parms[1] = new SqlParameter("@yxsh",SqlDbType.VarChar);

            parms[0].Value=drpnd.SelectedValue;
            // An empty college selection is sent to the procedure as "%" instead of an empty
            // string.
            if(drpyx.SelectedValue=="")
                parms[1].Value="%";
            else
                parms[1].Value=drpyx.SelectedValue;
                

            DataSet ds=new Comm().ExecuteStored("p_ss_dylqscb_proc",parms);
            

			dgData.PageSize=15;
			pager.PageSize=15;
			// RecordCount is the full row count, so the pager's page count is ceiling(rows / 15),
			// e.g. 31 rows give 3 pages.
			pager.RecordCount     =ds.Tables[0].Rows.Count;
			// The Session page number is 1-based: the pager takes it as is, and the DataGrid gets
			// it minus one, so stored 3 shows DataGrid index 2.
			pager.CurrentPageIndex=int.Parse(Tools.IsNull(Session["Page_dylqscb_ss"],"1").ToString());
			pager.CustomInfoText  ="记录总数：<font color='blue'><b>"+pager.RecordCount.ToString()+"</b></font>";
			pager.CustomInfoText +=" 总页数：<font color='blue'><b>"+pager.PageCount.ToString()+"</b></font>";
			pager.CustomInfoText +=" 当前页：<font color='red'><b>"+pager.CurrentPageIndex.ToString()+"</b></font>";
			pager.CustomInfoText +=" 每页：<font color='blue'><b>"+pager.PageSize.ToString()+"</b></font>条记录";
			
			// The stored sort is either a column expression or that expression plus " desc",
			// applied to the view before binding.
			ds.Tables[0].DefaultView.Sort=Tools.IsNull(Session["Sort_dylqscb_ss"],"").ToString();
			dgData.CurrentPageIndex=int.Parse(Tools.IsNull(Session["Page_dylqscb_ss"],"1").ToString())-1;
			dgData.DataSource=ds.Tables[0].DefaultView;
			// A stored page can be out of range after the filters shrink the result, e.g. page 5
			// with 20 rows (2 pages), and the paged DataGrid throws; the retry binds the last
			// page, index 1.
			try
			{
				dgData.DataBind();
			}
			catch
			{
				dgData.CurrentPageIndex=dgData.PageCount-1;
				dgData.DataBind();
			}


			// Items.Count counts only the rows on the displayed page, at most 15.
			lbljlzs.Text="列表记录总数：" + dgData.Items.Count.ToString();
		}

		

		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			// Header, footer and pager rows have ItemIndex -1, so only data rows get the hover
			// highlight.
			if(e.Item.ItemIndex >=0)
			{
				e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#CBD5FF';");
				e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");
			}
		}
		private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// DataGrid page indexes are zero-based, so one is added to keep the Session value
			// 1-based.
			Session["Page_dylqscb_ss"] = e.NewPageIndex + 1;
			binddata();
		}

		private void pager_PageChanged(object src, Wuqi.Webdiyer.PageChangedEventArgs  e)
		{
			// The AspNetPager index is already 1-based and is stored unchanged.
			Session["Page_dylqscb_ss"] = e.NewPageIndex;
			binddata();
		}


		private void dgData_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
		{
			// Arrow images from the previous sort are stripped from every header first, so at most
			// one arrow is shown.
			for (int i=0; i < dgData.Columns.Count; i ++)
			{
				dgData.Columns[i].HeaderText=dgData.Columns[i].HeaderText.Replace("<img src='../images/down_arrow.gif' border=0>","").Replace("<img src='../images/up_arrow.gif' border=0>","");
			}
			// Clicking the same column again turns "col" into "col desc"; a third click no longer
			// matches "col desc", so it falls to the else branch and sorts ascending again.
			if (Tools.IsNull(Session["Sort_dylqscb_ss"],"").ToString() == e.SortExpression)
			{
				Session["Sort_dylqscb_ss"] = Session["Sort_dylqscb_ss"] + " desc";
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
				Session["Sort_dylqscb_ss"] = e.SortExpression;
				for (int i=0; i < dgData.Columns.Count; i ++)
				{
					if (dgData.Columns[i].SortExpression==e.SortExpression)
					{
						dgData.Columns[i].HeaderText=dgData.Columns[i].HeaderText+"<img src='../images/up_arrow.gif' border=0>";
						break;
					}
				}
			}
			binddata();
		}
	
		private void drpyx_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			binddata();
		}

		

		private void drpzy_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			binddata();
		}

		private void RBall_CheckedChanged(object sender, System.EventArgs e)
		{
			binddata();
		}

		private void RBms_CheckedChanged(object sender, System.EventArgs e)
		{
			binddata();
		}

		private void RBsx_CheckedChanged(object sender, System.EventArgs e)
		{
			binddata();
		}

		private void RBlq_CheckedChanged(object sender, System.EventArgs e)
		{
			binddata();
		}

		private void RBpg_CheckedChanged(object sender, System.EventArgs e)
		{
			binddata();
		}

		private void RBbl_CheckedChanged(object sender, System.EventArgs e)
		{
			binddata();
		}

		private void RBzgfh_CheckedChanged(object sender, System.EventArgs e)
		{
			binddata();
		}

		private void cmdPint_Click(object sender, System.EventArgs e)
		{
			// The year, college code and college name go into Session before a startup script
			// opens dylqscb_print_ss.aspx in a new window.
			Session["nd"]=drpnd.SelectedValue;
			Session["yxsh"]=drpyx.SelectedValue;
			Session["yxmc"]=drpyx.SelectedItem.Text;

			Page.RegisterStartupScript("1", "<script language=javascript>window.open('dylqscb_print_ss.aspx')</script>");
		}
		

		private void drpnd_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Only the college list is rebound for the newly selected year.
			BindYx();
		}

		private void Image1_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// The image button re-runs the query with the current year and college.
			binddata();
		}
        
    }
}
