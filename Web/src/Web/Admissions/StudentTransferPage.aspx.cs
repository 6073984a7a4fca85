/*
 * Lists the rows returned by the stored procedure p_scxjybk_ss_proc2 for a chosen year, faculty
 * and exam number in a sortable, paged grid, and copies the checked students into the xj student
 * table with an entered enrolment date. On the first request the year list is filled, then the
 * faculty list for that year, then the grid. Paging, sorting and search events all end in
 * BindData, which reads the page and sort stored under the session keys Page_scxjybk_ss and
 * Sort_scxjybk_ss. Button1_Click runs SQL for each checked exam number and then rebinds the grid.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient; 
using Admissions5.SystemFramework;
using Admissions5.Component;
using Wuqi.Webdiyer;


namespace Web.Admissions
{
	/// <summary>
	/// StudentTransferPage 的摘要说明。
	/// </summary>
	public class StudentTransferPage : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected System.Web.UI.WebControls.DropDownList FacultyDropDown;
		protected System.Web.UI.WebControls.LinkButton cmdRefresh;
		protected System.Web.UI.HtmlControls.HtmlInputImage Image2;
		protected System.Web.UI.WebControls.TextBox txtbszf;
		protected System.Web.UI.WebControls.TextBox txtbsxs;
		protected System.Web.UI.WebControls.TextBox txtmszf;
		protected System.Web.UI.WebControls.TextBox txtmsxs;
		protected System.Web.UI.WebControls.TextBox txtzsfs;
		protected System.Web.UI.WebControls.TextBox txtkyzff;
		protected System.Web.UI.WebControls.TextBox txtkyxss;
		protected System.Web.UI.WebControls.TextBox txtkyzf;
		protected System.Web.UI.WebControls.TextBox txtkyxs;
		protected System.Web.UI.WebControls.TextBox txttlxss;
		protected System.Web.UI.WebControls.TextBox txtbzz;
		protected System.Web.UI.WebControls.TextBox txttlxs;
		protected System.Web.UI.WebControls.TextBox txtbz;
		protected System.Web.UI.WebControls.Button btnGx;
		protected System.Web.UI.WebControls.TextBox txttlzf;
		protected System.Web.UI.WebControls.DropDownList drpyx11;
		protected System.Web.UI.WebControls.DropDownList drpzy11;
		protected System.Web.UI.WebControls.DataGrid dgData11;
		protected System.Web.UI.WebControls.DropDownList drpyx1;
		protected System.Web.UI.WebControls.DropDownList drpzy1;
		protected System.Web.UI.WebControls.HyperLink lnkExit1;
		protected System.Web.UI.WebControls.DataGrid dgData1;
		protected Wuqi.Webdiyer.AspNetPager pager1;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.Label lblksbh;
		protected System.Web.UI.WebControls.TextBox ExamNumberBox;
		protected Wuqi.Webdiyer.AspNetPager pager;
		protected System.Web.UI.WebControls.DropDownList YearDropDown;
		protected System.Web.UI.HtmlControls.HtmlInputImage Image3;
		protected System.Web.UI.WebControls.Button Button1;
		protected System.Web.UI.WebControls.Label lbljlzs;
		protected System.Web.UI.HtmlControls.HtmlInputCheckBox SelAll;
		protected Web.WebControl.SearchNd SearchNd2;
		protected System.Web.UI.WebControls.RadioButton NotAdmittedRadio;
		protected System.Web.UI.WebControls.RadioButton rdok;
		protected Infragistics.WebUI.WebDataInput.WebDateTimeEdit txtrxrq;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// Lists and grid are bound only on the first request, so on postbacks the selections
			// and the checkbox states survive into the event handlers.
			if (!Page.IsPostBack)
			{
				//绑定下拉框
				BindDrop();
				// BindData must run after BindDrop because it reads the selected year and faculty
				// to build its parameters.
				BindData();
			}
		}

		//绑定下拉
		private void BindDrop()
		{
			//绑定年度
			BindNd();

			//绑定院系
			BindYx();

			//绑定专业
			BindZy();


		}
        private void BindNd()
        {
            // The union merges the years from zs_sbm and zs_dwxx and drops duplicates. The newest
            // year comes first, so it is selected by default and drives BindYx.
            YearDropDown.DataSource = new Admissions5.Component.Comm().GetList("select distinct nd from zs_sbm union select zsnd from zs_dwxx order by nd desc").Tables[0].DefaultView;
            YearDropDown.DataTextField = "nd";
            YearDropDown.DataValueField = "nd";
            YearDropDown.DataBind();

        }
        private void BindYx()
        {
            // A user with a faculty code in session sees only the faculties of the selected year
            // whose yxsh matches that code through LIKE. An empty code lists every faculty of the
            // year.
            if (Session["Zsgl_LoginUserYx"].ToString() != "")
            {
                FacultyDropDown.DataSource = new Admissions5.Component.Comm().GetList("select * from zs_ss_yxsh where yxsh like '"+SqlText(Session["Zsgl_LoginUserYx"].ToString())+"' and nd='"+SqlText(YearDropDown.SelectedValue)+"' order by yxsh").Tables[0].DefaultView;
                FacultyDropDown.DataTextField = "yxmc";
                FacultyDropDown.DataValueField = "yxsh";
                FacultyDropDown.DataBind();

            }
            else
            {
                FacultyDropDown.DataSource = new Admissions5.Component.Comm().GetList("select * from zs_ss_yxsh where nd='" + SqlText(YearDropDown.SelectedValue) + "' order by yxsh").Tables[0].DefaultView;
                FacultyDropDown.DataTextField = "yxmc";
                FacultyDropDown.DataValueField = "yxsh";
                FacultyDropDown.DataBind();
            }
            // Only users with an empty faculty code get the blank first item. Its empty value
            // makes BindData search all faculties with %.
            if (Session["Zsgl_LoginUserYx"].ToString()=="")
                FacultyDropDown.Items.Insert(0, new ListItem("--请选择--", ""));

        }
  
        private void BindZy()
        {
               
            
        }

        //转义SQL字符串中的单引号
        private static string SqlText(string value)
        {
            // Null becomes an empty string, and each single quote is doubled so the value can sit
            // inside a quoted SQL literal, e.g. O'Neil becomes O''Neil.
            if (value == null)
                return "";
            return value.Replace("'", "''");
        }
     
      
		private void BindData()
		{
			//绑定
            SqlParameter[] parms =new SqlParameter[4]; 
            parms[0] = new SqlParameter("@nd",SqlDbType.VarChar);
            parms[0].Value = YearDropDown.SelectedValue; 
            parms[1] = new SqlParameter("@yxsh",SqlDbType.VarChar);
            // An empty faculty selection, like a blank exam number below, is sent as the %
            // wildcard instead of an empty value.
            if (FacultyDropDown.SelectedValue != "")
                parms[1].Value = FacultyDropDown.SelectedValue;
            else
                parms[1].Value = "%";
            parms[2] = new SqlParameter("@ksbh",SqlDbType.VarChar); 
            if (ExamNumberBox.Text.Trim()!="")
                parms[2].Value = ExamNumberBox.Text.Trim();
            else
                parms[2].Value = "%";

            parms[3] = new SqlParameter("@zrbj",SqlDbType.VarChar);
            if (rdok.Checked)
                parms[3].Value = '1';
            else
                parms[3].Value = '0';
			DataSet ds=new Admissions5.Component.Comm().ExecuteStored("p_scxjybk_ss_proc2",parms);
			// The whole result set is handed to the grid, which shows one 100-row page of it. The
			// pager uses the same size, so its page count matches the grid's.
			dgData.PageSize = 100;
			pager.PageSize = 100;
			pager.RecordCount=ds.Tables[0].Rows.Count; 
            // Session holds a 1-based page number that defaults to 1. The pager uses it as is and
            // the grid subtracts one, so a stored 3 gives pager page 3 and grid index 2.
            pager.CurrentPageIndex=int.Parse(Admissions5.SystemFramework.Tools.IsNull(Session["Page_scxjybk_ss"],"1").ToString());
			pager.CustomInfoText="记录总数："+ "<font color='blue'><b>"+pager.RecordCount.ToString() + "</b></font>";
			pager.CustomInfoText+=" 总页数：" +"<font color='blue'><b>"+pager.PageCount.ToString()+"</b></font>";
			pager.CustomInfoText+=" 当前页：" +"<font color='red'><b>"+pager.CurrentPageIndex.ToString()+"</b></font>";
			pager.CustomInfoText+=" 每页："+"<font color='blue'><b>"+pager.PageSize.ToString()+"</b></font>条记录";
			// Sorting the view before binding keeps the chosen column order on every page. An
			// empty expression leaves the procedure's row order.
			ds.Tables[0].DefaultView.Sort = Admissions5.SystemFramework.Tools.IsNull(Session["Sort_scxjybk_ss"],"").ToString(); 
			dgData.CurrentPageIndex = int.Parse(Admissions5.SystemFramework.Tools.IsNull(Session["Page_scxjybk_ss"],"1").ToString())-1;  
			dgData.DataSource = ds.Tables[0].DefaultView; 
			// If the saved page is past the end of a new result, DataBind throws and the grid
			// falls back to its last page. For example, page 5 is stored but a narrower search
			// returns 150 rows, which is 2 pages.
			try
			{
				dgData.DataBind();
			}
			catch
			{
				dgData.CurrentPageIndex = dgData.PageCount -1;
				dgData.DataBind();
			}
			// Items.Count counts only the rows on the current grid page, not the whole result that
			// the pager reports.
			lbljlzs.Text="列表记录总数："+dgData.Items.Count.ToString();
		}

		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			//滑动颜色 
			if (e.Item.ItemIndex>=0) 
			{
				// Only data rows get the hover highlight, because header and footer items have a
				// negative ItemIndex. Moving the mouse out resets the row to white.
				e.Item.Attributes.Add("onMouseOver", "javascript:this.bgColor='#CBD5FF';");
				e.Item.Attributes.Add("onMouseOut", "javascript:this.bgColor='#ffffff';");				
			}
		}

		private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			//翻页
			Session["Page_scxjybk_ss"]=e.NewPageIndex+1;  
			// DataGrid's NewPageIndex is 0-based, so one is added to match the 1-based page that
			// BindData reads from session.
			BindData();
		}

		/// <summary>
		/// Reloads the page with a client-side redirect to its own path, so the fresh GET rebinds
		/// the lists to their defaults. The session page and sort values are kept.
		/// </summary>
		private void cmdRefresh_Click(object sender, System.EventArgs e)
		{
			//刷新
			Response.Write("<script>location.href='" + HttpContext.Current.Request.CurrentExecutionFilePath + "'</script>");
		}

		private void Image3_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			//查询
			this.BindData();
		}

		private void drpyx_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			//选择院系
			BindZy();
			// Rebinds the grid with the newly selected faculty as the filter.
			this.BindData();
		}

		private void drpzy_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			//选择专业
			this.BindData();
		}

		/// <summary>
		/// Joins the third-cell text of each checked row on the current grid page with commas, e.g.
		/// checked rows 1001 and 1003 give "1001,1003". With nothing checked it returns an empty
		/// string. Each row needs a CheckBox with the ID chkSel.
		/// </summary>
		private string GetChkID()
		{
			int i=0;
			string ID="";			
			for (i=0;i<dgData.Items.Count;i++)
			{
				DataGridItem dgi=dgData.Items[i];      
				CheckBox cb = (CheckBox)dgi.FindControl("chkSel");
				if (cb.Checked)
					ID+=dgi.Cells[2].Text+",";
			} 
            if (ID != "") ID = ID.Substring(0, ID.Length - 1);
			return ID;
		}

		private void pager_PageChanged(object src, PageChangedEventArgs e)
		{
			//翻页
			Session["Page_scxjybk_ss"]=e.NewPageIndex;  
			BindData();
		}

		/// <summary>
		/// Clicking the current sort column again appends desc and shows a down arrow, while any
		/// other column becomes the new ascending sort with an up arrow. A third click compares
		/// "col desc" with "col", finds them different, and returns to ascending.
		/// </summary>
		private void dgData_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
		{
			//列排序
			for (int i = 0;i <dgData.Columns.Count;i++) 
			{
				// Arrows are first stripped from every header, so at most one column shows an
				// arrow.
				dgData.Columns[i].HeaderText = dgData.Columns[i].HeaderText.Replace("<img src='../images/down_arrow.gif' border=0>","").Replace("<img src='../images/up_arrow.gif' border=0>","");
			}
			if (Admissions5.SystemFramework.Tools.IsNull(Session["Sort_scxjybk_ss"],"").ToString()==e.SortExpression)
			{
				Session["Sort_scxjybk_ss"] = Session["Sort_scxjybk_ss"] + " desc";
				//设置单元格
				for (int i = 0;i <dgData.Columns.Count;i++) 
				{
					if (dgData.Columns[i].SortExpression == e.SortExpression) 
					{
						dgData.Columns[i].HeaderText = dgData.Columns[i].HeaderText+"<img src='../images/down_arrow.gif' border=0>";
						break;
					}
				}
			}
			else
			{
				Session["Sort_scxjybk_ss"] = e.SortExpression;
				//设置单元格
				for (int i = 0;i <dgData.Columns.Count;i++) 
				{
					if (dgData.Columns[i].SortExpression == e.SortExpression) 
					{
						dgData.Columns[i].HeaderText = dgData.Columns[i].HeaderText+"<img src='../images/up_arrow.gif' border=0>";
						break;
					}
				}
			}
			this.BindData();
		}

		/// <summary>
		/// Changing the year only refills the faculty list. The grid is not rebound until a search
		/// or another event calls BindData.
		/// </summary>
		private void drpnd_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			//选择年度
			this.BindYx();
			this.BindZy();
		}

		#region Web 窗体设计器生成的代码
		protected override void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			// InitializeComponent runs before base.OnInit so that the Load and control handlers
			// are attached before those events fire.
			base.OnInit(e);
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.YearDropDown.SelectedIndexChanged += new System.EventHandler(this.drpnd_SelectedIndexChanged);
			this.FacultyDropDown.SelectedIndexChanged += new System.EventHandler(this.drpyx_SelectedIndexChanged);
			this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
			this.dgData.Disposed += new System.EventHandler(this.dgData_Disposed);
			this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
			this.dgData.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.dgData_SortCommand);
			this.pager.PageChanged += new PageChangedEventHandler(this.pager_PageChanged);
			this.Button1.Click += new System.EventHandler(this.Button1_Click);
			this.Image3.ServerClick += new System.Web.UI.ImageClickEventHandler(this.Image3_ServerClick);
			this.cmdRefresh.Click += new System.EventHandler(this.cmdRefresh_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

        private void Button1_Click(object sender, System.EventArgs e)
        {
            // An enrolment date and at least one checked row are both required. Otherwise an alert
            // script is written into the response and nothing runs.
            if (txtrxrq.Text == "")
                Response.Write("<SCRIPT>alert('请选择入学日期!')</SCRIPT>");
            else 
            {
                string nd = SqlText(YearDropDown.SelectedValue);
                //组成ksbhid
                string ksbhid = "";  
                ksbhid = this.GetChkID();

                
                // The joined exam numbers have their quotes doubled once and are then split on
                // commas, so each entry can be embedded in quoted SQL.
                string[] aryBm = SqlText(ksbhid).Split(new char[1] {','});
                if( ksbhid =="")
                Response.Write("<SCRIPT>alert('请选择学生!')</SCRIPT>");
                else
                {
                try
                {
                    for (int i = 0; i < aryBm.Length; i++)
                    {
                        //先更新，没注册的删除
                        string sql = " delete from gmis.dbo.xj where xh in ( select xh from zs_ss_xjybk where ksbh='" + aryBm[i] + "')  ";
                        //插入
                        sql = sql + " insert into gmis_mellelia.dbo.xj (nj,zkzh,xm,sfzh,csrq,mzm,jg,xb,hyzkm,zzmmm,xzqh,jtdqm,ygzdw,lxdz,gzdwym,lxdh,ybyrq,whcdm,rxqxwm,ybyyxm,hxszy,kslym,rxfsm,yxsh,pylbm,zydm,dsbh,passwd,xslb,xsfl,status,xh,rxrq ,xyjrm,ljcj,zxjh,yhkh,xf)";

                        // Gender code '1' maps to 男 and every other code to 女. byny gets '01'
                        // appended, the work unit is cut to 30 characters and the phone to 15. The
                        // xh from zs_ss_xjybk fills both passwd and xh, and xslb, xsfl and status
                        // get '2', '10' and '1'. A null or empty xf becomes '0'.
                        sql = sql + " select nd,ksbh,xm,zjhm,csrq,mzm,jg=(select dmmc from dm_jg where dm=zs_ss_lqb.jgszdm),case xbm when '1' then '男'else '女' end,hfm,zzmmm,hkszdm,csdm,left(xxgzdw,30),txdz,yzbm,left(lxdh,15),byny+'01',xlm,xwm,bydwm,byzymc,kslym,ksfsm,yxsm,lqlbm,zydm,dsbh, xh=(select xh  from zs_ss_xjybk where ksbh=zs_ss_lqb.ksbh),'2','10','1', xh=(select xh  from zs_ss_xjybk where ksbh=zs_ss_lqb.ksbh),'" + SqlText(txtrxrq.Text) + "',xyjrm,ljcj=(select ljcj from zs_sbm where ksbh='" + aryBm[i] + "'and nd='" + nd + "' ) ,zxjh=(select zxjh from zs_sbm where ksbh='" + aryBm[i] + "'and nd='" + nd + "' ),yhkh=(select yhkh from zs_sbm where ksbh='" + aryBm[i] + "'and nd='" + nd + "' ),xf=(select case when xf is null then '0' when xf='' then '0' else xf end   from zs_sbm where ksbh='" + aryBm[i] + "'and nd='" + nd + "' ) from zs_ss_lqb where ksbh='" + aryBm[i] + "' and nd='" + nd + "' ";


                        // Each student's batch runs on its own. A failure stops the loop, leaves
                        // the earlier students already copied, and shows the exception text.
                        new Admissions5.Component.Comm().ExecuteSql(sql);
                    }
                    Admissions5.SystemFramework.PageCtrl.ShowMessage(this, "转入成功!");
                }
                catch (Exception ex)
                {
                    Admissions5.SystemFramework.PageCtrl.ShowMessage(this, "转入出错!"+ex.Message);
                }
                // The grid is rebound after both success and failure.
                this.BindData();
                    

                }
            
            }
        }

        private void dgData_Disposed(object sender, System.EventArgs e)
        {

        }






	}
}
