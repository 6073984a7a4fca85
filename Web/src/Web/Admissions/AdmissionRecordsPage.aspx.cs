/*
 * Shows a paged, sortable grid of admission records from zs_ss_lqb and lets the user set or clear
 * each record's sjsdbj flag. Page_Load fills the cascading year, department, major and exam-method
 * lists once, on the first request. binddata then builds a query from the current control values
 * and binds the grid. Every filter change, page change, sort or row command ends in binddata, so
 * the grid always follows the controls. The page number and sort expression are kept in the
 * Session keys bjkssj_ss and Sortbjkssj, so they last across postbacks and apply to the next
 * binding.
 */
namespace Web.Admissions
{
	using System;
	using System.Data;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using Admissions5.Component;
	using Admissions5.SystemFramework;


	public class AdmissionRecordsPage : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.ImageButton Ibselect;
		protected System.Web.UI.WebControls.Label RecordSummaryLabel;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected Wuqi.Webdiyer.AspNetPager pager;
		protected System.Web.UI.WebControls.Label ExamNumberLabel;
		protected System.Web.UI.WebControls.DropDownList ExamMethodList;
		protected System.Web.UI.WebControls.DropDownList MajorList;
		protected System.Web.UI.WebControls.DropDownList DepartmentList;
		protected System.Web.UI.WebControls.DropDownList YearList;
		protected System.Web.UI.WebControls.TextBox ExamNumberTextBox;
		protected string sFileName;
		protected string sUploadPath;
		protected System.Web.UI.WebControls.RadioButton DeliveredRadio;
		protected System.Web.UI.WebControls.RadioButton UndeliveredRadio;
		protected string Year;
      
		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if(!Page.IsPostBack)
			{ 
				// BindDrop must run before binddata, because BuildSQL reads the selected values of
				// the lists that BindDrop fills.
				BindDrop();
				binddata(); 

			}
            // This runs on every request, postbacks included, after any first-load binding.
            Year = Tools.IsNull(new Comm().ExecuteScalar("select zsnd from zs_dwxx "),"").ToString();

		}


        #region 页面初始化
        /// <summary>
        /// 下拉框绑定
        /// </summary>
		private void  BindDrop()
		{
            // The order matters. The department query filters on YearList.SelectedValue, and the
            // major query filters on DepartmentList.SelectedValue, so each list must be bound
            // before the one that depends on it.
            BindNd();  //年份下拉框绑定
            yxzydata();//院校下拉框绑定
            zydata();  //专业下拉框绑定
            BindKsfs();//考生方式下拉框绑定
        }
        /// <summary>
        /// 年份下拉框绑定
        /// </summary>
        private void  BindNd()
		{
			// The UNION joins the years found in zs_ss_lqb with zsnd from zs_dwxx and removes
			// duplicates. Descending order puts the newest year first, so it is the selected item
			// after DataBind.
			YearList.DataSource=new Comm().GetList("select distinct nd from zs_ss_lqb union select zsnd from zs_dwxx order by nd desc").Tables[0].DefaultView;
			YearList.DataTextField="nd";
			YearList.DataValueField="nd";
			YearList.DataBind();

		}
        /// <summary>
        /// 院校下拉框绑定  
        /// </summary>
        private void yxzydata()
		{
            string YXSH;
            // When the session value is not empty, both branches below list only rows whose yxsh
            // matches it through LIKE. The comparison with YXSH only chooses whether the result is
            // ordered by yxsh.
            YXSH = Tools.IsNull(new Comm().ExecuteScalar("select * from zs_ss_yxsh where nd='" + YearList.SelectedValue.Replace("'", "''") + "' and yxsh='" + Session["Zsgl_LoginUserYx"].ToString() + "'"),"").ToString() ;
			if(Session["Zsgl_LoginUserYx"].ToString()!="")
			{ 
				if(Session["Zsgl_LoginUserYx"].ToString() !=YXSH )
				{ 
					DepartmentList.DataSource=new Comm().GetList("select * from zs_ss_yxsh where  nd='"+YearList.SelectedValue.Replace("'", "''") +"' and yxsh like '"+Session["Zsgl_LoginUserYx"].ToString()+ "' order by yxsh").Tables[0].DefaultView;
					DepartmentList.DataTextField="yxmc";
					DepartmentList.DataValueField="yxsh";
					DepartmentList.DataBind();
				}
				else
				{
					DepartmentList.DataSource=new Comm().GetList("select * from zs_ss_yxsh where   nd='"+YearList.SelectedValue.Replace("'", "''") +"' and yxsh  like '"+Session["Zsgl_LoginUserYx"].ToString()+"'" ).Tables[0].DefaultView;
					DepartmentList.DataTextField="yxmc";
					DepartmentList.DataValueField="yxsh";
					DepartmentList.DataBind();
				}

			}
			else
			{    DepartmentList.DataSource=new Comm().GetList("select * from zs_ss_yxsh  where nd='"+YearList.SelectedValue.Replace("'", "''") +"' order by yxsh").Tables[0].DefaultView;
				DepartmentList.DataTextField="yxmc";
				DepartmentList.DataValueField="yxsh";
				DepartmentList.DataBind();
			}

			// Only users with no session department get the empty-valued placeholder. Its empty
			// value makes BuildSQL skip the yxsm filter. Other users get the first matching
			// department selected.
			if(Session["Zsgl_LoginUserYx"].ToString()=="")
				DepartmentList.Items.Insert(0,new ListItem("--请选择--",""));

		}
        /// <summary>
        /// 专业下拉框绑定
        /// </summary>
		private void zydata()
		{
            // While the department placeholder is selected, this asks for majors with an empty
            // yxsh, so the list may hold only the placeholder.
            MajorList.DataSource = new Comm().GetList("select zydm,zymc from zs_ss_zydm where yxsh='" + DepartmentList.SelectedValue.Replace("'", "''") + "' and nd='" + YearList.SelectedValue.Replace("'", "''") + "' order by zydm").Tables[0].DefaultView;
			MajorList.DataTextField="zymc";
			MajorList.DataValueField="zydm";
			MajorList.DataBind();
			// The placeholder's empty value means BuildSQL adds no zydm condition.
			MajorList.Items.Insert(0,new ListItem("--请选择--",""));
		}
        /// <summary>
        /// 考生方式下拉框绑定
        /// </summary>
		private void BindKsfs()
		{
			ExamMethodList.DataSource=new Comm().GetList("select ksfsm,ksfs from dm_ksfs");
			ExamMethodList.DataTextField="ksfs";
			ExamMethodList.DataValueField="ksfsm";
			ExamMethodList.DataBind();
			ExamMethodList.Items.Insert(0,new ListItem("--请选择--",""));

		}
        #endregion

        #region 绑定数据Grid
        /// <summary>
        /// 绑定数据Grid
        /// </summary>
        private void binddata()
		{

			// Columns 6 and 7 are swapped to match the chosen radio button. If neither is checked,
			// their visibility stays as it was.
			if(DeliveredRadio.Checked==true)
			{ 
				dgData.Columns[6].Visible=true;
				dgData.Columns[7].Visible=false;
			}
		  
			if(UndeliveredRadio.Checked==true)
			{ 
				dgData.Columns[6].Visible=false;
				dgData.Columns[7].Visible=true;
			}
		           DataSet DS=new Comm().GetList(BuildSQL());
                   dgData.PageSize = 10;
                   pager.PageSize = 10;
                   // The whole result is fetched, and the grid pages it in memory. RecordCount is
                   // therefore the full row count, not the size of one page.
                   pager.RecordCount = DS.Tables[0].Rows.Count;
                   // The session page number is 1-based and defaults to 1. For example, a stored 3
                   // shows page 3 in the pager, and the grid gets index 2 below, which holds rows
                   // 21–30.
                   pager.CurrentPageIndex = int.Parse(Tools.IsNull(Session["bjkssj_ss"], "1").ToString());
                   pager.CustomInfoText = "记录总数：<font color='blue'><b>" + pager.RecordCount.ToString() + "</b></font>";
                   pager.CustomInfoText += " 总页数：<font color='blue'><b>" + pager.PageCount.ToString() + "</b></font>";
                   pager.CustomInfoText += " 当前页：<font color='red'><b>" + pager.CurrentPageIndex.ToString() + "</b></font>";
                   pager.CustomInfoText += " 每页：<font color='blue'><b>" + pager.PageSize.ToString() + "</b></font>条记录";

                   // An empty expression leaves the view unsorted. After a repeated column click
                   // the expression looks like "xm desc".
                   DS.Tables[0].DefaultView.Sort = Tools.IsNull(Session["Sortbjkssj"], "").ToString();
                   dgData.CurrentPageIndex = int.Parse(Tools.IsNull(Session["bjkssj_ss"], "1").ToString()) - 1;
                   dgData.DataSource = DS.Tables[0].DefaultView;

                   // DataBind throws when the stored page no longer exists. For example, Session
                   // says page 4 but a narrower filter leaves 8 rows. The catch then moves the
                   // grid to its last page and binds again.
                   try
                   {
                       dgData.DataBind();
                   }
                   catch
                   {
                       dgData.CurrentPageIndex = dgData.PageCount - 1;
                       dgData.DataBind();
                   }
		}
        /// <summary>
        /// 构建SQL语句
        /// </summary>
        private string BuildSQL()
		{
            // Left joins keep records that have no matching code row, so their looked-up names
            // come back null instead of the record being dropped.
            string sql = "select a.ksbh,";
            sql = sql + "  a.xm,a.yxsm,e.mc zymc,c.yxmc as xsmc,b.ksly,d.lqlbmc as lqlb,a.bkdwm, ";
            sql = sql + "isnull(a.blzgnx,'') blzgnx from zs_ss_lqb a left join dm_ksly b on a.kslym=b.kslym";
            sql = sql + " left join zs_ss_yxsh c on a.yxsm=c.yxsh and a.nd=c.nd";
            sql = sql + " left join dm_lqlb d on a.lqlbm=d.lqlbm";
            sql = sql + " left join py_zy e on a.zydm=e.zydm";
            // Fixed conditions: lqbj is '1' or '2', lqzt is '1', the year matches, and bkdwm is
            // not among the dwdm values in zs_dwxx. Quotes in values are doubled before they are
            // joined in.
            sql = sql + " where (a.lqbj='1' or a.lqbj='2')    and a.lqzt='1'  and a.nd='" + YearList.SelectedValue.Replace("'", "''") + "' and a.bkdwm not in (select dwdm from zs_dwxx) ";
			// One text box matches either an exact ksbh or any xm that contains the text.
			if(ExamNumberTextBox.Text.Trim()!="")
				sql=sql + " and (a.ksbh='" + ExamNumberTextBox.Text.Replace("'", "''") + "' or a.xm like '%" + ExamNumberTextBox.Text.Replace("'", "''") + "%')";
			if(DepartmentList.SelectedValue!="")
				sql=sql + " and a.yxsm='" + DepartmentList.SelectedValue.Replace("'", "''") + "'";
			if(MajorList.SelectedValue!="")
				sql=sql + " and a.zydm='" + MajorList.SelectedValue.Replace("'", "''") + "'";
			if(ExamMethodList.SelectedValue!="")
				sql=sql + " and  a.ksfsm='" + ExamMethodList.SelectedValue.Replace("'", "''") + "'";

			// isnull(sjsdbj,0) treats null as 0. A record reset to null by the edit command
			// therefore falls under the undelivered filter.
			if(DeliveredRadio.Checked==true)
			{
				sql=sql +" and isnull(a.sjsdbj,0)='1'  ";
			}
				

			if(UndeliveredRadio.Checked==true)
			{
				sql=sql +" and isnull(a.sjsdbj,0)='0'  ";
			}
				
			return sql;
		}

        #endregion

		private void dgData_ItemCreated(object sender, DataGridItemEventArgs e)
		{	
            // Header, footer and pager items have ItemIndex -1, so only data rows get the hover
            // highlight.
            if (e.Item.ItemIndex >= 0)
            {
                e.Item.Attributes.Add("onMouseOver", "javascript:this.bgColor='#CBD5FF';");
                e.Item.Attributes.Add("onMouseOut", "javascript:this.bgColor='#ffffff';");
            }
		}

		/// <summary>
		/// A new department can make the selected major invalid, so majors are rebound before the
		/// grid.
		/// </summary>
		private void drpyx_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			zydata();//专业下拉框绑定
			binddata();//绑定数据Grid
		}

		private void dgData_PageIndexChanged(object source, DataGridPageChangedEventArgs e)
		{
			// The DataGrid's NewPageIndex is zero-based, so 1 is added to keep the session value
			// 1-based, as binddata expects.
			Session["bjkssj_ss"]=e.NewPageIndex+1;
			binddata();	
		}

        #region aspx 页面的函数
        #region pager_PageChanged 页码翻页
        /// <summary>
        /// 页码翻页
        /// </summary>
        private void pager_PageChanged(object src, Wuqi.Webdiyer.PageChangedEventArgs e)
        {
            // This is stored as is, because binddata treats the session value as the 1-based page.
            Session["bjkssj_ss"] = e.NewPageIndex;
            binddata();
        }
        #endregion

        #region dgData_SortCommand  DataGrid的排序
        /// <summary>
        /// DataGrid的排序
        /// </summary>
        private void dgData_SortCommand(object source, DataGridSortCommandEventArgs e)
        {
            // The arrow images are removed from every header first, so only the column just sorted
            // shows one.
            for (int i = 0; i < dgData.Columns.Count; i++)
                dgData.Columns[i].HeaderText = dgData.Columns[i].HeaderText.Replace("<img src='../images/down_arrow.gif' border=0>", "").Replace("<img src='../images/up_arrow.gif' border=0>", "");
            // Clicking the same column twice turns "xm" into "xm desc". A third click compares "xm
            // desc" with "xm", finds them different, and goes back to ascending.
            if (Tools.IsNull(Session["Sortbjkssj"], "").ToString() == e.SortExpression)
            {
                Session["Sortbjkssj"] = Session["Sortbjkssj"] + " desc";
                for (int i = 0; i < dgData.Columns.Count; i++)
                    if (dgData.Columns[i].SortExpression == e.SortExpression)
                    {
                        dgData.Columns[i].HeaderText += "<img src='../images/down_arrow.gif' border=0>";
                        break;
                    }
            }
            else
            {
                Session["Sortbjkssj"] = e.SortExpression;
                for (int i = 0; i < dgData.Columns.Count; i++)
                    if (dgData.Columns[i].SortExpression == e.SortExpression)
                    {
                        dgData.Columns[i].HeaderText += "<img src='../images/up_arrow.gif' border=0>";
                        break;
                    }
            }
            binddata();//绑定数据Grid
        }
        #endregion

        #region drpzy_SelectedIndexChanged
        /// <summary>
        /// drpzy_SelectedIndexChanged
        /// </summary>
        private void drpzy_SelectedIndexChanged(object sender, System.EventArgs e)
        {

            binddata();//绑定数据Grid

        }
        #endregion

        #region  Ibselect_Click  查询
        /// <summary>
        /// Ibselect_Click  查询
        /// </summary>
        private void Ibselect_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {

            // The search only rebinds, so the stored page and sort still apply to the new result.
            binddata();//绑定数据Grid 

        }
        #endregion

        #region drpnd_SelectedIndexChanged 年度下拉框改变
        /// <summary>
        /// 年度下拉框改变
        /// </summary>
        private void drpnd_SelectedIndexChanged(object sender, System.EventArgs e)
        {

            // Changing the year re-queries departments, then majors, because both lists are
            // filtered by year.
            yxzydata();      //添加下拉框数据
            zydata();        //添加下拉框数据专业重绘

            binddata();      //绑定数据Grid

        }
        #endregion

        #region drpyx_SelectedIndexChanged_1 院校下拉框改变
        /// <summary>
        /// 院校下拉框改变
        /// </summary>
        private void drpyx_SelectedIndexChanged_1(object sender, System.EventArgs e)
        {

            zydata();        //添加下拉框数据
            binddata();      //绑定数据Grid

        }
        #endregion

        #region drpzy_SelectedIndexChanged_1  专业改变
        /// <summary>
        /// 专业改变
        /// </summary>
        private void drpzy_SelectedIndexChanged_1(object sender, System.EventArgs e)
        {
            binddata();      //绑定数据Grid
        }
        #endregion

        #region dgData_EditCommand  恢复
        /// <summary>
        /// 恢复
        /// </summary>
        private void dgData_EditCommand(object source, DataGridCommandEventArgs e)
        {
            string sql;
            // Cells[0] holds ksbh, the first selected column. Setting sjsdbj to null moves the
            // record under the undelivered filter.
            sql = " update zs_ss_lqb set sjsdbj=null  where nd='" + YearList.SelectedValue.Replace("'", "''") + "'" + "and ksbh='" + e.Item.Cells[0].Text.Replace("'", "''") + "'";
            new Comm().ExecuteSql(sql);
            binddata();
        }
        #endregion

        #region 设定
        /// <summary>
        /// 设定
        /// </summary>
        private void dgData_UpdateCommand(object source, DataGridCommandEventArgs e)
        {
            string sql;
            // Setting '1' matches the delivered filter in BuildSQL.
            sql = " update zs_ss_lqb set sjsdbj='1' where nd='" + YearList.SelectedValue.Replace("'", "''") + "'" + "and ksbh='" + e.Item.Cells[0].Text.Replace("'", "''") + "'";
            new Comm().ExecuteSql(sql);
            binddata();
        }
        #endregion
        #endregion
        #region Web 窗体设计器生成的代码
        /// <summary>
        /// InitializeComponent runs before base.OnInit so that all handlers, including Page_Load,
        /// are attached before those events fire.
        /// </summary>
        override protected void OnInit(EventArgs e)
        {
            //
            // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
            //
            InitializeComponent();
            base.OnInit(e);
        }

        #region Web 窗体设计器生成的代码
        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.YearList.SelectedIndexChanged += new System.EventHandler(this.drpnd_SelectedIndexChanged);
            this.DepartmentList.SelectedIndexChanged += new System.EventHandler(this.drpyx_SelectedIndexChanged);
            this.Ibselect.Click += new System.Web.UI.ImageClickEventHandler(this.Ibselect_Click);
            this.DeliveredRadio.CheckedChanged += new System.EventHandler(this.rdbysd_CheckedChanged);
            this.UndeliveredRadio.CheckedChanged += new System.EventHandler(this.rdbwsd_CheckedChanged);
            this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
            this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
            this.dgData.EditCommand += new DataGridCommandEventHandler(this.dgData_EditCommand);
            this.dgData.SortCommand += new DataGridSortCommandEventHandler(this.dgData_SortCommand);
            this.dgData.UpdateCommand += new DataGridCommandEventHandler(this.dgData_UpdateCommand);
            this.pager.PageChanged += new Wuqi.Webdiyer.PageChangedEventHandler(this.pager_PageChanged);
            this.Load += new System.EventHandler(this.Page_Load);

        }
        #endregion

		/// <summary>
		/// Both radio buttons rebind the same way, and binddata reads which one is checked.
		/// </summary>
		private void rdbysd_CheckedChanged(object sender, System.EventArgs e)
		{
		    binddata(); 
		}

		private void rdbwsd_CheckedChanged(object sender, System.EventArgs e)
		{
			binddata();	
		}
		#endregion

		}
}
