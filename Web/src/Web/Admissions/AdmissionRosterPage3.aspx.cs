/*
 * Lists admitted students for the current term, filtered by college, major, exam type and an exam
 * number or name. The same filters can go to a print page or be exported as a DBF file. Page_Load
 * fills the college, major and exam-type lists once; majors come after colleges because they
 * depend on the selected college. Then binddata runs the query. Every filter change, search click,
 * page change or sort click reruns binddata, which rebuilds the SQL from the controls and restores
 * paging and sorting from the session keys Page_nlqmdcx_bs and Sort_nlqmdcx_bs.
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
    using Web.WebControl;

	public class AdmissionRosterPage3 : System.Web.UI.Page
	{
        #region 服务器控件定义
        protected System.Web.UI.WebControls.Label RecordCountLabel;
        protected System.Web.UI.WebControls.HyperLink lnkExit;
        protected System.Web.UI.WebControls.DataGrid dgData;
        protected System.Web.UI.WebControls.DropDownList CollegeDropDown;

        protected Wuqi.Webdiyer.AspNetPager pager;
		protected System.Web.UI.WebControls.LinkButton cmdPint;

        protected System.Web.UI.WebControls.DropDownList YearDropDown;
        protected System.Web.UI.HtmlControls.HtmlInputImage Image1;
        protected System.Web.UI.WebControls.TextBox ExamNoOrNameTextBox;

        protected System.Web.UI.WebControls.DropDownList ExamTypeDropDown;
        protected System.Web.UI.WebControls.DropDownList MajorDropDown;
        protected System.Web.UI.WebControls.LinkButton lnkToExcel;
        protected Web.WebControl.SearchYxZy SearchYxZy1;
        #endregion

        #region 系统生成
		private void Page_Load(object sender, System.EventArgs e)
		{
			if (!Page.IsPostBack)
			{
                BindYx();
                BindZy();
				//初始化考生方式下拉
				ExamTypeDropDown.DataSource=new Comm().GetList("select * from dm_ksfs_bs");
				ExamTypeDropDown.DataTextField="dmmc";
				ExamTypeDropDown.DataValueField="dm";
				ExamTypeDropDown.DataBind();
				// The empty-value first item means no exam-type filter, and binddata then skips
				// that condition.
				ExamTypeDropDown.Items.Insert(0,new ListItem("全部",""));

				binddata();
			}
		}
        #endregion

        #region 绑定方法
        //绑定院系
        private void BindYx()
        {
            // The session value is matched with LIKE to narrow the list. Only an unrestricted user
            // gets the empty placeholder.
            if (Session["Zsgl_LoginUserYx"].ToString() != "")
            {
                CollegeDropDown.DataSource = new Comm().GetList("select * from zs_bs_yxsh where yxsh like '" + Session["Zsgl_LoginUserYx"].ToString() + "' order by yxsh").Tables[0].DefaultView;
                CollegeDropDown.DataTextField = "yxmc";
                CollegeDropDown.DataValueField = "yxsh";
                CollegeDropDown.DataBind();
            }
            else
            {
                CollegeDropDown.DataSource = new Comm().GetList("select * from zs_bs_yxsh order by yxsh").Tables[0].DefaultView;
                CollegeDropDown.DataTextField = "yxmc";
                CollegeDropDown.DataValueField = "yxsh";
                CollegeDropDown.DataBind();
            }
            if (Session["Zsgl_LoginUserYx"].ToString() == "")
                CollegeDropDown.Items.Insert(0, new ListItem("--请选择--", ""));
        }
        //绑定专业
        private void BindZy()
        {
            // Reads the selected college, so it must run after BindYx and again after each college
            // change. While the placeholder is selected, only majors stored with an empty yxsh
            // match. The placeholder is always added, so the major filter starts unset.
            MajorDropDown.DataSource = new Comm().GetList("select zydm,zymc from zs_bs_zydm where yxsh='" + CollegeDropDown.SelectedValue.Replace("'", "''") + "' order by zydm").Tables[0].DefaultView;
            MajorDropDown.DataTextField = "zymc";
            MajorDropDown.DataValueField = "zydm";
            MajorDropDown.DataBind();
            MajorDropDown.Items.Insert(0, new ListItem("--请选择--", ""));
        }
		private void binddata()
		{
			// The name becomes a link that opens the student's view page in a new window. Doubled
			// quotes inside the SQL literal come out as single quotes in the JavaScript.
			string sqlstr="select a.ksbh,'<a href=# onclick=javascript:window.open(''../zkzgl/bmxxView_bs.aspx?ksbh='+a.ksbh+'&Action=view'','''','''') >'";
			// & is replaced before < and > so the entities produced afterwards are not escaped
			// twice; A<B&C becomes A&lt;B&amp;C.
			sqlstr=sqlstr+"+replace(replace(replace(b.xm,'&','&amp;'),'<','&lt;'),'>','&gt;')+'</a>' xm,ksfs=(select dmmc from dm_ksfs_bs where dm=b.ksfsm),";
			sqlstr=sqlstr+"lqlb=(select bklb from dm_bklbm_bs where bklbm=lqlbm),";
			sqlstr=sqlstr+"lqyx=(select yxmc from zs_bs_yxsh where yxsh=a.yxsm),";
			sqlstr=sqlstr+"lqzy=(select zymc from zs_bs_zydm where zydm=a.zydm and yxsh=a.yxsm),";
			sqlstr=sqlstr+"dsxm=(select top 1 dsxm from zs_bs_dsxx where dsbh=a.dsbh),";
			// Negative scores count as zero, so scores 80, -1 and 70 total 150.
			sqlstr=sqlstr+"cscj=(select sum(case when cj<0 then 0 else cj end) from zs_bs_cscj where ksbh=a.ksbh),";
			sqlstr=sqlstr+"jxjdj=(select lbmc from zs_bs_jxjlb where lbdm=a.jxjlb),";
			sqlstr=sqlstr+"rxsj=(select rxjj from zs_bs_rxjj where userid=b.userid)";

			// Rows are limited to the term marked currentxq='1': rxjj must match, and the
			// application date must lie between its wbksrq and wbjzrq.
			sqlstr=sqlstr+" from zs_bs_lqb a,zs_bbk b where a.ksbh=b.ksbh and b.rxjj=(select rxjj from zs_bszsbmsz where currentxq='1') and b.sqrq between (select wbksrq from zs_bszsbmsz where currentxq='1')  and (select wbjzrq from zs_bszsbmsz where currentxq='1')";
				
			//查询学院
			if (CollegeDropDown.SelectedValue!="")
				sqlstr=sqlstr+" and a.yxsm='" + CollegeDropDown.SelectedValue.Replace("'", "''") + "'";
			//查询专业
			if (MajorDropDown.SelectedValue!="")
				sqlstr=sqlstr+" and a.zydm='" + MajorDropDown.SelectedValue.Replace("'", "''") + "'";
			//查询考生方式
			if (ExamTypeDropDown.SelectedValue!="")
				sqlstr=sqlstr+" and b.ksfsm='" + ExamTypeDropDown.SelectedValue.Replace("'", "''") + "'";
			// Each optional filter is appended only when its control is non-empty, with quotes
			// doubled. The search text matches either the exam number or the exact name.
			if (this.ExamNoOrNameTextBox.Text.Trim()!="")
			{
				sqlstr=sqlstr+" and (a.ksbh='"+this.ExamNoOrNameTextBox.Text.Replace("'", "''")+"' or b.xm='"+this.ExamNoOrNameTextBox.Text.Replace("'", "''")+"')";
			}
			DataSet ds=new Comm().GetList(sqlstr);
			// Grid and pager share the page size of 15 so the pager's counts agree with the grid's
			// pages.
			dgData.PageSize=15;
			pager.PageSize=15;
			pager.RecordCount=ds.Tables[0].Rows.Count;
			pager.CurrentPageIndex=int.Parse(Tools.IsNull(Session["Page_nlqmdcx_bs"],"1").ToString());
			pager.CustomInfoText="记录总数：<font color='blue'><b>"+pager.RecordCount.ToString()+"</b></font>";
			pager.CustomInfoText+=" 总页数：<font color='blue'><b>"+pager.PageCount.ToString()+"</b></font>";
			pager.CustomInfoText+=" 当前页：<font color='red'><b>"+pager.CurrentPageIndex.ToString()+"</b></font>";
			pager.CustomInfoText+=" 每页：<font color='blue'><b>"+pager.PageSize.ToString()+"</b></font>条记录";

			ds.Tables[0].DefaultView.Sort =Tools.IsNull(Session["Sort_nlqmdcx_bs"],"") .ToString() ;
			// A stored page beyond the end makes DataBind throw, and the catch then shows the last
			// page.
			dgData.CurrentPageIndex=int.Parse(Tools.IsNull(Session["Page_nlqmdcx_bs"],"1").ToString())-1;
			dgData.DataSource=ds.Tables[0].DefaultView;
			try
			{
				dgData.DataBind();
			}
			catch
			{
				dgData.CurrentPageIndex=dgData.PageCount-1;
				dgData.DataBind();
			}
			// Items.Count counts only the rows on the current page, e.g. 5 on the last page of 35
			// rows, while pager.RecordCount holds the total.
			RecordCountLabel.Text="列表记录总数：" + dgData.Items.Count;
		}
        #endregion   
     
        #region 事件
        /// <summary>
        /// Handlers, including Page_Load, are attached here before base.OnInit, ahead of the events
        /// they serve.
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
            this.Image1.ServerClick += new System.Web.UI.ImageClickEventHandler(this.Image1_ServerClick);
			this.CollegeDropDown.SelectedIndexChanged += new System.EventHandler(this.drpyx_SelectedIndexChanged);
			this.MajorDropDown.SelectedIndexChanged += new System.EventHandler(this.drpzy_SelectedIndexChanged);
			this.cmdPint.Click += new System.EventHandler(this.cmdPint_Click);
			this.lnkToExcel.Click += new System.EventHandler(this.lnkToExcel_Click);
			this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
			this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
			this.dgData.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.dgData_SortCommand);
			this.pager.PageChanged += new Wuqi.Webdiyer.PageChangedEventHandler(this.pager_PageChanged);
			this.Load += new System.EventHandler(this.Page_Load);
		}

        private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
        {
            // Only data rows get the hover colour; header, footer and pager items have ItemIndex
            // -1.
            if (e.Item.ItemIndex >= 0)
            {
                e.Item.Attributes.Add("onMouseOver", "javascript:this.bgColor='#CBD5FF';");
                e.Item.Attributes.Add("onMouseOut", "javascript:this.bgColor='#ffffff';");
            }
        }
        private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
        {
            // Stored as 1-based to match what binddata reads; the pager handler below stores its
            // index unchanged.
            Session["Page_nlqmdcx_bs"] = e.NewPageIndex + 1;
            binddata();

        }

        private void pager_PageChanged(object src, Wuqi.Webdiyer.PageChangedEventArgs e)
        {
            Session["Page_nlqmdcx_bs"] = e.NewPageIndex;
            binddata();

        }
        private void dgData_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
        {
            //清除标题中的排序标志
            for (int ixh = 0; ixh < dgData.Columns.Count; ixh++)
                dgData.Columns[ixh].HeaderText = dgData.Columns[ixh].HeaderText.Replace("<img src='../images/down_arrow.gif' border=0>", "").Replace("<img src='../images/up_arrow.gif' border=0>", "");

            // Repeated clicks on one column toggle between "col" and "col desc". A click on
            // another column starts ascending on that column.
            if (Tools.IsNull(Session["Sort_nlqmdcx_bs"], "").ToString() == e.SortExpression)
            {
                Session["Sort_nlqmdcx_bs"] = Session["Sort_nlqmdcx_bs"] + " desc";

                //增加标题中的排序标志
                for (int ixh = 0; ixh < dgData.Columns.Count; ixh++)
                {
                    if (dgData.Columns[ixh].SortExpression == e.SortExpression)
                    {
                        dgData.Columns[ixh].HeaderText = dgData.Columns[ixh].HeaderText + "<img src='../images/down_arrow.gif' border=0>";
                        break;
                    }
                }
            }
            else
            {
                Session["Sort_nlqmdcx_bs"] = e.SortExpression;

                //增加标题中的排序标志
                for (int ixh = 0; ixh < dgData.Columns.Count; ixh++)
                {
                    if (dgData.Columns[ixh].SortExpression == e.SortExpression)
                    {
                        dgData.Columns[ixh].HeaderText = dgData.Columns[ixh].HeaderText + "<img src='../images/up_arrow.gif' border=0>";
                        break;
                    }
                }

            }
            binddata();
        }

        private void drpyx_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // Majors are rebuilt first, so the major filter resets to the placeholder and is never
            // paired with the old college.
            this.BindZy();
            binddata();
        }
        private void drpzy_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            binddata();
        }

        private void cmdPint_Click(object sender, System.EventArgs e)
        {
            // Puts the current college, major and exam type into session keys. A startup script
            // then opens dynlqmd_print_bs.aspx in a new window once this response loads. With no
            // college chosen, a fixed label replaces the college name.
            Session["nlqmd_yxsh_bs"] = CollegeDropDown.SelectedValue;
            if (CollegeDropDown.SelectedValue != "")
                Session["nlqmd_yxmc_bs"] = CollegeDropDown.SelectedItem.Text;
            else
                Session["nlqmd_yxmc_bs"] = "各院系";
            Session["nlqmd_zydm_bs"] = MajorDropDown.SelectedValue;
            Session["nlqmd_ksfs_bs"] = ExamTypeDropDown.SelectedValue;
            RegisterStartupScript("1", "<script language=javascript>window.open('dynlqmd_print_bs.aspx')</script>");
        }
        private void Image1_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            this.binddata();
        }
		private void lnkToExcel_Click(object sender, System.EventArgs e)
		{
            // Repeats binddata's query and filters, but keeps the name as plain text and adds four
            // contact columns. DbFileMapDataSet then writes the rows as nlqmd.dbf under ../dbf/ in
            // Visual FoxPro native format.
            string dbfile="nlqmd";
            string sqlstr = "select a.ksbh,b.xm,ksfs=(select dmmc from dm_ksfs_bs where dm=b.ksfsm),";
			sqlstr=sqlstr+"lqlb=(select bklb from dm_bklbm_bs where bklbm=lqlbm),";
			sqlstr=sqlstr+"lqyx=(select yxmc from zs_bs_yxsh where yxsh=a.yxsm),";
			sqlstr=sqlstr+"lqzy=(select zymc from zs_bs_zydm where zydm=a.zydm and yxsh=a.yxsm),";
			sqlstr=sqlstr+"dsxm=(select top 1 dsxm from zs_bs_dsxx where dsbh=a.dsbh),";
			sqlstr=sqlstr+"cscj=(select sum(case when cj<0 then 0 else cj end) from zs_bs_cscj where ksbh=a.ksbh),";
			sqlstr=sqlstr+"jxjdj=(select lbmc from zs_bs_jxjlb where lbdm=a.jxjlb),";
			sqlstr=sqlstr+"rxsj=(select rxjj from zs_bs_rxjj where userid=b.userid),";
			sqlstr=sqlstr+"b.xxgzdw,b.txdz,b.yzbm,b.lxdh ";
			sqlstr=sqlstr+" from zs_bs_lqb a,zs_bbk b where a.ksbh=b.ksbh and b.rxjj=(select rxjj from zs_bszsbmsz where currentxq='1') and b.sqrq between (select wbksrq from zs_bszsbmsz where currentxq='1')  and (select wbjzrq from zs_bszsbmsz where currentxq='1')";
				
			//查询学院
			if (CollegeDropDown.SelectedValue!="")
				sqlstr=sqlstr+" and a.yxsm='" + CollegeDropDown.SelectedValue.Replace("'", "''") + "'";
			//查询专业
			if (MajorDropDown.SelectedValue!="")
				sqlstr=sqlstr+" and a.zydm='" + MajorDropDown.SelectedValue.Replace("'", "''") + "'";
			//查询考生方式
			if (ExamTypeDropDown.SelectedValue!="")
				sqlstr=sqlstr+" and b.ksfsm='" + ExamTypeDropDown.SelectedValue.Replace("'", "''") + "'";
			if (this.ExamNoOrNameTextBox.Text.Trim()!="")
			{
				sqlstr=sqlstr+" and (a.ksbh='"+this.ExamNoOrNameTextBox.Text.Replace("'", "''")+"' or b.xm='"+this.ExamNoOrNameTextBox.Text.Replace("'", "''")+"')";
			}
			DataSet ds=new Comm().GetList(sqlstr);
			SystemFramework.DbFileMapDataSet DbfCls=new SystemFramework.DbFileMapDataSet(Server.MapPath("../dbf/"),dbfile,SystemFramework.DbFileMapDataSet.TableType.Visual_FoxPro_Native);
			//得到dbf名
            string myfiles = "";
			// A script that opens the file is written only when Convert reports success; otherwise
			// the user sees a failure message.
			if(DbfCls.Convert(ds))
			{
				myfiles="../dbf/"+dbfile+".dbf";
				Response.Write("<script language=javascript>window.open('" + myfiles + "')</script>");
			}
			else
			{
				PageCtrl.ShowMessage(this, "导出失败，请联系管理员!");				
			}

		}
        
        #endregion
	}
}
