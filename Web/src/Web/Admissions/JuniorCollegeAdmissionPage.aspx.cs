/*
 * Shows a paged, sortable grid of zs_ss_lqb rows with lqbj='1', filtered by year, college, major,
 * admission-type code, a ksbh range and the xysbj flag, and lets a grid edit command set xysbj to
 * '1' for one row. The year list is bound first because the college list, the major list and the
 * grid query all read the selected year, and the major list also reads the selected college.
 * BindData rebuilds the query and rebinds the grid. The search, college, major, radio, paging,
 * sorting and edit handlers each end by calling it, while a year change rebinds only the college
 * and major lists. Page number and sort expression live in Session under xysfhcl_ss and
 * SortXysfhcl, so they carry across postbacks and new searches, and ViewState keeps the year the
 * grid was last bound with.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Admissions5.Component;
using Admissions5.SystemFramework;
using Wuqi.Webdiyer;

namespace Web.Admissions
{
    public class JuniorCollegeAdmissionPage : System.Web.UI.Page
    {
        protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected Wuqi.Webdiyer.AspNetPager pager;
		protected System.Web.UI.WebControls.DataGrid dgData;
        protected string  sUploadPath;
        protected System.Web.UI.WebControls.ImageButton btnSearch;
        protected System.Web.UI.WebControls.TextBox ExamNoBox;
        protected System.Web.UI.WebControls.TextBox StartCodeBox;
        protected System.Web.UI.WebControls.TextBox EndCodeBox;
        protected System.Web.UI.WebControls.CheckBox MailAddressCheck;
        protected System.Web.UI.WebControls.LinkButton linkPrint;
        protected System.Web.UI.WebControls.DropDownList MajorDropDown;
        protected System.Web.UI.WebControls.DropDownList CollegeDropDown;
        protected System.Web.UI.WebControls.DropDownList YearDropDown;
        protected System.Web.UI.WebControls.DropDownList AdmissionTypeDropDown;
        protected Infragistics.WebUI.WebDataInput.WebDateTimeEdit ExamStartDate;
        protected Infragistics.WebUI.WebDataInput.WebDateTimeEdit ExamEndDate;
        protected System.Web.UI.WebControls.RadioButton ConfirmedRadio;
        protected System.Web.UI.WebControls.RadioButton UnconfirmedRadio;
        protected string sFileName;

        #region PageInit
        /// <summary>
        /// The dropdowns and the grid are bound only on the first request. On postbacks the
        /// controls keep their contents through ViewState, and the event handlers decide whether
        /// the grid is rebound.
        /// </summary>
        private void Page_Load(object sender, System.EventArgs e)
        {
            if(!Page.IsPostBack)
            {
                Binddrop();
                BindData();
            }
        }
        #endregion

        #region Code
        /// <summary>
        /// Doubles every single quote so the value can sit between quotes in the SQL text, for
        /// example a'b becomes a''b. Null yields an empty string.
        /// </summary>
        private static string SqlEscape(string value)
        {
            if(value==null)
                return "";
            return value.Replace("'","''");
        }
        /// <summary>
        /// Order matters: BindNd must run first because BindYx and BindZy both read
        /// YearDropDown.SelectedValue, and BindZy reads the college that BindYx has just bound.
        /// </summary>
        private void Binddrop()
        {
            BindNd();
            BindYx();
            BindZy();
            // Only the codes '23', '24' and '12' are offered, and BindData falls back to the same
            // three codes when no type is chosen, so the two lists must stay in step. The DataSet
            // itself is the source, so the control binds its first table.
            AdmissionTypeDropDown.DataSource = new Comm().GetList("select lqlbm,lqlbmc from dm_lqlb where lqlbm in ('23','24','12' ) order by lqlbm");
            AdmissionTypeDropDown.DataTextField = "lqlbmc";
            AdmissionTypeDropDown.DataValueField = "lqlbm";
            AdmissionTypeDropDown.DataBind();
            // The placeholder's empty value means no type filter in BindData, and it makes
            // linkPrint_Click show a message instead of opening the print page.
            AdmissionTypeDropDown.Items.Insert(0,new ListItem("--请选择--",""));
        }
        private void BindNd()
        {
            // UNION merges the years of both tables without duplicates and sorts them newest
            // first. There is no placeholder, so the newest year is selected by default and the
            // first load is limited to it.
            YearDropDown.DataSource=new Comm().GetList("select distinct nd from zs_ss_lqb union select zsnd from zs_dwxx order by nd desc").Tables[0].DefaultView;
            YearDropDown.DataTextField="nd";
            YearDropDown.DataValueField="nd";
            YearDropDown.DataBind();
        }
        private void BindYx()
        {
            string ssql;
            // Session["Zsgl_LoginUserYx"] must be present, because ToString is called on it. A
            // non-empty value limits colleges to yxsh values LIKE that text for the selected year;
            // an empty value lists the year's colleges unrestricted.
            if(Session["Zsgl_LoginUserYx"].ToString()!="")
            {
                ssql="select * from zs_ss_yxsh where yxsh like '"+SqlEscape(Session["Zsgl_LoginUserYx"].ToString())+"' and nd='"+SqlEscape(YearDropDown.SelectedValue)+"' order by yxsh";
                CollegeDropDown.DataSource=new Comm().GetList(ssql).Tables[0].DefaultView;
                CollegeDropDown.DataTextField="yxmc";
                CollegeDropDown.DataValueField="yxsh";
                CollegeDropDown.DataBind();
            }
            else
            {
                ssql="select * from zs_ss_yxsh where nd='"+SqlEscape(YearDropDown.SelectedValue)+"' order by yxsh";
                CollegeDropDown.DataSource=new Comm().GetList(ssql).Tables[0].DefaultView;
                CollegeDropDown.DataTextField="yxmc";
                CollegeDropDown.DataValueField="yxsh";
                CollegeDropDown.DataBind();
            }
            // Only the unrestricted case gets the placeholder. A restricted user has the first
            // matching college selected, so BindZy and BindData are filtered by it.
            if(Session["Zsgl_LoginUserYx"].ToString()=="")
            CollegeDropDown.Items.Insert(0, new ListItem("--请选择--",""));
        }
        private void BindZy()
        {
            // Majors are read for both the selected year and the selected college. With the
            // college placeholder selected, yxsh is compared with an empty string.
            MajorDropDown.DataSource=new Comm().GetList("select zydm,zymc from zs_ss_zydm where nd='"+SqlEscape(YearDropDown.SelectedValue)+"' and yxsh='"+SqlEscape(CollegeDropDown.SelectedValue)+"' order by zydm").Tables[0].DefaultView ;
            MajorDropDown.DataTextField="zymc";
            MajorDropDown.DataValueField="zydm";
            MajorDropDown.DataBind();
            MajorDropDown.Items.Insert(0, new ListItem("--请选择--",""));
        }
        private void BindData()
        {
            string ssql;
            // The lookup columns xh, ksfs, yxmc, zymc, lqlb and jxj are correlated subqueries
            // keyed on the row's codes. xb maps xbm '1' to 男 and any other value, including null,
            // to 女.
            ssql = "select xh=(select xh from zs_ss_xjybk where ksbh=a.ksbh and nd=a.nd),a.ksbh,a.bmh,a.xm,ksfs=(select ksfs from dm_ksfs where ksfsm=a.ksfsm),case xbm when '1' then '男' else '女' end xb,";
            // The top 1 keeps yxmc and zymc to a single value when py_xs or py_zy hold a code more
            // than once.
            ssql += "yxmc=(select top 1  xsmc from py_xs where xsbh=a.yxsm),zymc=(select top 1 mc from py_zy where zydm=a.zydm),";
            ssql += "lqlb=(select lqlbmc from dm_lqlb where lqlbm=a.lqlbm),a.txdz,jxj=(select lbmc from zs_dm_jxjlb where lbdm=a.jxjlb),";
            ssql += "a.jxjlb,a.lqlbm, isnull(a.xysbj,0) xysbj,";
            // ksbh1 keeps the last five characters of ksbh, except when ksfsm is '22', where the
            // last four are prefixed with '1'. For ksbh 2301234567 that gives 14567 instead of
            // 34567. The 1=1 lets every later condition begin with and.
            ssql += "a.xxgzdw,case when a.ksfsm='22' then '1'+right(a.ksbh,4) else right(a.ksbh,5) end ksbh1 from zs_ss_lqb a where 1=1 and a.lqbj='1'";
            if(CollegeDropDown.SelectedValue!="")
            ssql+=" and a.yxsm='"+SqlEscape(CollegeDropDown.SelectedValue)+"'";
            if(MajorDropDown.SelectedValue!="")
            ssql+=" and a.zydm='"+SqlEscape(MajorDropDown.SelectedValue)+"'";
            // An empty type selection still limits rows to the same three codes that the dropdown
            // offers.
            if(AdmissionTypeDropDown.SelectedValue!="")
                ssql+=" and a.lqlbm='"+SqlEscape(AdmissionTypeDropDown.SelectedValue)+"'";
            else
                ssql+=" and a.lqlbm in ('23','24','12')";
            // Both bounds are parsed only to check their order. Text that is not a whole number,
            // or that overflows a long, lands in the catch. After either message the method
            // returns before touching the grid, which keeps what it showed. When only one box is
            // filled, this check is skipped.
            if(StartCodeBox.Text!="" && EndCodeBox.Text!="")
                try
                {
                    if( long.Parse(StartCodeBox.Text)>long.Parse(EndCodeBox.Text))
                    {
                        PageCtrl.ShowMessage(this,"开始编号不能大于结束编号！");
                        return;
                    }
                }
                catch
                {
                    PageCtrl.ShowMessage(this, "请输入正确的考生编号!");
                    return;
                }
            // Each bound is added on its own, compared with ksbh as a quoted literal of the box
            // text.
            if(StartCodeBox.Text!="")
                ssql+=" and a.ksbh>='"+SqlEscape(StartCodeBox.Text)+"'";
            if(EndCodeBox.Text!="")
                ssql+=" and a.ksbh<='"+SqlEscape(EndCodeBox.Text)+"'";
            if(YearDropDown.SelectedValue!="")
                ssql+=" and a.nd='"+SqlEscape(YearDropDown.SelectedValue)+"'";
            // Only ConfirmedRadio is read. When it is checked, rows with xysbj '1' are shown;
            // otherwise, even when neither radio is checked, rows whose xysbj is '0' or null are
            // shown.
            if(ConfirmedRadio.Checked)
                ssql+="and isnull(a.xysbj,0)='1'";
            else
                ssql+=" and isnull(a.xysbj,0)='0'";
            // xh gives the base order; a stored sort expression reorders the view further down.
            ssql += " order by xh ";

            DataSet ds =new Comm().GetList(ssql);

            // The full unpaged result is kept in session under xysds.
            Session["xysds"] = ds;
            dgData.PageSize = 10;
            pager.PageSize = 10;
            pager.RecordCount = ds.Tables[0].Rows.Count;
            // The pager uses 1-based pages taken from Session["xysfhcl_ss"], defaulting to 1. The
            // grid gets the same page minus one because its index is 0-based.
            pager.CurrentPageIndex = int.Parse(Tools.IsNull(Session["xysfhcl_ss"],"1").ToString());
            // With 23 matching rows and 10 per page, the text reports 23 records and 3 pages.
            pager.CustomInfoText = "记录总数：<font color='blue'><b>" + pager.RecordCount.ToString() + "</b></font>";
            pager.CustomInfoText += " 总页数：<font color='blue'><b>" + pager.PageCount.ToString() + "</b></font>";
            pager.CustomInfoText += " 当前页：<font color='red'><b>" + pager.CurrentPageIndex.ToString() + "</b></font>";
            pager.CustomInfoText += " 每页：<font color='blue'><b>" + pager.PageSize.ToString() + "</b></font>条记录";

            // An empty stored expression leaves the view in query order.
            ds.Tables[0].DefaultView.Sort = Tools.IsNull(Session["SortXysfhcl"],"").ToString(); 
			dgData.CurrentPageIndex = int.Parse(Tools.IsNull(Session["xysfhcl_ss"],"1").ToString())-1;
			dgData.DataSource = ds.Tables[0].DefaultView;
            // Records the year this grid was bound with. A year change rebinds only the dropdowns,
            // so the grid can still show the previous year when a row command arrives.
            ViewState["BoundNd"] = YearDropDown.SelectedValue;
            // A stored page past the end makes DataBind throw, for example page 5 kept after a
            // narrower search that leaves 2 pages; the retry moves the grid to the last page.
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
            this.YearDropDown.SelectedIndexChanged += new System.EventHandler(this.drpnd_SelectedIndexChanged);
            this.CollegeDropDown.SelectedIndexChanged += new System.EventHandler(this.drpyx_SelectedIndexChanged);
            this.MajorDropDown.SelectedIndexChanged += new System.EventHandler(this.drpzy_SelectedIndexChanged);
            this.btnSearch.Click += new System.Web.UI.ImageClickEventHandler(this.btnSearch_Click);
            this.ConfirmedRadio.CheckedChanged += new System.EventHandler(this.rdoyfh_CheckedChanged);
            this.UnconfirmedRadio.CheckedChanged += new System.EventHandler(this.rdowfh_CheckedChanged);
            this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
            this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
            this.dgData.EditCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_EditCommand);
            this.dgData.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.dgData_SortCommand);
            this.linkPrint.Click += new System.EventHandler(this.linkPrint_Click);
            this.pager.PageChanged += new Wuqi.Webdiyer.PageChangedEventHandler(this.pager_PageChanged);
            this.Load += new System.EventHandler(this.Page_Load);
		}
        #endregion

        /// <summary>
        /// ItemIndex is -1 for header, footer and pager items, so only data rows get the hover
        /// colours. The confirmation is added to any item whose template holds a LinkButton1.
        /// </summary>
        private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
        {
            if(e.Item.ItemIndex>=0)
            {
                e.Item.Attributes.Add("onMouseOver", "javascript:this.bgColor='#C7F8AE';");
                e.Item.Attributes.Add("onMouseOut", "javascript:this.bgColor='#ffffff';");
            }

            LinkButton lb = (LinkButton)e.Item.FindControl("LinkButton1");
            if(lb!=null)
                lb.Attributes.Add("onclick","return confirm('确定要删除该记录吗?')");
        }

        /// <summary>
        /// DataGrid pages are 0-based, so adding 1 stores the same 1-based number that the pager
        /// stores under the shared session key.
        /// </summary>
        private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
        {
            Session["xysfhcl_ss"] = e.NewPageIndex + 1;
            BindData();
        }
        private void btnSearch_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            BindData();
        }
        
        //协议书发放管理
        #region 页索引更改时发生
        private void pager_PageChanged(object src,Wuqi.Webdiyer.PageChangedEventArgs e)
        {
            // AspNetPager's NewPageIndex is already 1-based, so it is stored as it is.
            Session["xysfhcl_ss"] = e.NewPageIndex;
            BindData();
        }
        #endregion

        #region 排序

        /// <summary>
        /// Arrows are first stripped from every header, so only the clicked column carries one.
        /// Clicking the stored expression again appends desc: xm, then xm desc. A third click
        /// compares 'xm desc' with 'xm', finds them different, and starts over ascending.
        /// </summary>
        private void dgData_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
        {
            for(int i = 0; i < dgData.Columns.Count; i++)
            {
                dgData.Columns[i].HeaderText = dgData.Columns[i].HeaderText.Replace("<img src='../images/down_arrow.gif' border=0>","").Replace("<img src='../images/up_arrow.gif' border=0>","");
            }
            if (Tools.IsNull(Session["SortXysfhcl"],"").ToString() == e.SortExpression)
            {
                Session["SortXysfhcl"]=Session["SortXysfhcl"]+" desc"; 

                for(int i = 0; i < dgData.Columns.Count; i++)
                {
                    if(dgData.Columns[i].SortExpression==e.SortExpression)
                    {
                        dgData.Columns[i].HeaderText = dgData.Columns[i].HeaderText + "<img src='../images/down_arrow.gif' border=0>";
                        break;
                    }
                }

            }
            else
            {
                Session["SortXysfhcl"] = e.SortExpression;

                for(int i = 0; i < dgData.Columns.Count; i++)
                {
                    if(dgData.Columns[i].SortExpression==e.SortExpression)
                    {
                        dgData.Columns[i].HeaderText = dgData.Columns[i].HeaderText + "<img src='../images/up_arrow.gif' border=0>";
                        break;
                    }
                }
            }
            BindData();
        }

        #endregion

        #region 打印录取通知书
        /// <summary>
        /// The print page gets the type through Session["xyslx"]. Without a selected type, only a
        /// message is shown. The key "1" registers the script once per request.
        /// </summary>
        private void linkPrint_Click(object sender, System.EventArgs e)
        {
            if(AdmissionTypeDropDown.SelectedValue=="")
            PageCtrl.ShowMessage(this, "请选择录取类别");
            else
            {
                Session["xyslx"]=AdmissionTypeDropDown.SelectedValue;
                Page.RegisterStartupScript("1", "<script language=javascript>window.open('xysdy_ss_print.aspx')</script>");
            }
        }
        #endregion

        /// <summary>
        /// Rebinds the college and major lists for the new year but not the grid, which keeps its
        /// last results until another handler calls BindData.
        /// </summary>
        private void drpnd_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            BindYx();
            BindZy();
        }

        /// <summary>
        /// Majors are rebound before the grid so that the grid's major filter reads the list for
        /// the new college.
        /// </summary>
        private void drpyx_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            BindZy();
            BindData();
        }

        private void drpzy_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            BindData();
        }

        /// <summary>
        /// Both radio handlers simply rebind; BindData reads only ConfirmedRadio.Checked.
        /// </summary>
        private void rdoyfh_CheckedChanged(object sender, System.EventArgs e)
        {
            BindData();
        }

        private void rdowfh_CheckedChanged(object sender, System.EventArgs e)
        {
            BindData();
        }

        /// <summary>
        /// The update is limited to the year the grid was last bound with and the exam number in
        /// the first cell, so both match the row shown.
        /// </summary>
        private void dgData_EditCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
        {
            // After the update the row no longer matches the unconfirmed filter, so the rebind
            // drops it from that view.
            string sql=" update zs_ss_lqb  set xysbj='1' where nd='"+SqlEscape((string)ViewState["BoundNd"])+"'and ksbh='"+SqlEscape(e.Item.Cells[0].Text)+"'";
            new Comm().ExecuteSql(sql);
            BindData();
        }
	}
}
