/*
 * Shows a paged, sortable grid of zs_bs_lqb rows with lqbj='1', joined to zs_bbk on ksbh and
 * filtered by college, major, admission-type code, a ksbh range and the xysbj flag, and lets a
 * grid edit command set xysbj to '1'. No year is selected or filtered anywhere on this page. The
 * college list is bound before the major list because majors are read for the selected college.
 * BindData rebuilds the query and the grid, and the search, college, major, radio, paging, sorting
 * and edit handlers each end by calling it. Page number and sort expression live in Session under
 * xysfhcl_bs and SortXysfhcl_bs, so they survive postbacks and new searches.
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
    public class UndergraduateAdmissionPage : System.Web.UI.Page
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
        protected System.Web.UI.WebControls.DropDownList AdmissionTypeDropDown;
        protected Infragistics.WebUI.WebDataInput.WebDateTimeEdit ExamStartDate;
        protected Infragistics.WebUI.WebDataInput.WebDateTimeEdit ExamEndDate;
        protected System.Web.UI.WebControls.RadioButton ConfirmedRadio;
        protected System.Web.UI.WebControls.RadioButton UnconfirmedRadio;
        protected string sFileName;

        #region PageInit
        /// <summary>
        /// Binding happens only on the first request; postbacks rely on ViewState and on the
        /// handlers below to rebind.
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
        /// Doubles single quotes so a value fits inside a quoted SQL literal, for example a'b
        /// becomes a''b. Null becomes an empty string.
        /// </summary>
        private static string SqlEscape(string value)
        {
            if(value==null)
                return "";
            return value.Replace("'","''");
        }
        /// <summary>
        /// BindYx runs before BindZy because the major query reads the college that BindYx selects.
        /// </summary>
        private void Binddrop()
        {
            BindYx();
            BindZy();
            // Text comes from bklb and values from bklbm of dm_bklbm_bs. The list is restricted to
            // the same three codes that BindData uses when no type is chosen.
            AdmissionTypeDropDown.DataSource = new Comm().GetList("select bklb,bklbm from dm_bklbm_bs where bklbm in ('23','24','12' ) order by bklbm");
            AdmissionTypeDropDown.DataTextField = "bklb";
            AdmissionTypeDropDown.DataValueField = "bklbm";
            AdmissionTypeDropDown.DataBind();
            AdmissionTypeDropDown.Items.Insert(0,new ListItem("--请选择--",""));
        }
        private void BindYx()
        {
             // Calling ToString requires Zsgl_LoginUserYx to be set in the session. A non-empty
             // value restricts colleges to yxsh values LIKE that text, with no year condition.
             if(Session["Zsgl_LoginUserYx"].ToString()!="")
            {
                CollegeDropDown.DataSource=new Comm().GetList("select * from zs_bs_yxsh where yxsh like '"+SqlEscape(Session["Zsgl_LoginUserYx"].ToString())+"'  order by yxsh").Tables[0].DefaultView;
                CollegeDropDown.DataTextField="yxmc";
                CollegeDropDown.DataValueField="yxsh";
                CollegeDropDown.DataBind();
            }
            else
            {
                CollegeDropDown.DataSource=new Comm().GetList("select * from zs_bs_yxsh order by yxsh").Tables[0].DefaultView;
                CollegeDropDown.DataTextField="yxmc";
                CollegeDropDown.DataValueField="yxsh";
                CollegeDropDown.DataBind();
            }
            // Restricted users get no placeholder, so their first matching college is selected and
            // filters both the majors and the grid.
            if(Session["Zsgl_LoginUserYx"].ToString()=="")
            CollegeDropDown.Items.Insert(0, new ListItem("--请选择--",""));
        }
        private void BindZy()
        {
            // With the placeholder college selected, majors are looked up for an empty yxsh.
            MajorDropDown.DataSource=new Comm().GetList("select zydm,zymc from zs_bs_zydm where  yxsh='"+SqlEscape(CollegeDropDown.SelectedValue)+"' order by zydm").Tables[0].DefaultView ;
            MajorDropDown.DataTextField="zymc";
            MajorDropDown.DataValueField="zydm";
            MajorDropDown.DataBind();
            MajorDropDown.Items.Insert(0, new ListItem("--请选择--",""));
        }
        private void BindData()
        {
            string ssql;
            // Admission columns come from zs_bs_lqb (a) and xm, txdz and xxgzdw from zs_bbk (b),
            // joined on ksbh, so a row without a zs_bbk match is left out. Lookups are correlated
            // subqueries, and xb gives 男 for xbm '1' and 女 for anything else.
            ssql = "select xh=(select xh from zs_bs_xjybk where ksbh=a.ksbh),a.ksbh,b.xm,";
            ssql += "ksfs=(select dmmc from dm_ksfs_bs where dm=b.ksfsm),";
            ssql += "case xbm when '1' then '男' else '女' end xb,";
            ssql += "yxmc=(select yxmc from zs_bs_yxsh where yxsh=a.yxsm),zymc=(select zymc from zs_bs_zydm where zydm=a.zydm),";
            ssql += "lqlb=(select bklb from dm_bklbm_bs where bklbm=a.lqlbm),b.txdz,a.lqlbm, isnull(a.xysbj,0) xysbj,";
            ssql += "b.xxgzdw from zs_bs_lqb a,zs_bbk b where  a.ksbh=b.ksbh and a.lqbj='1'";
            if(CollegeDropDown.SelectedValue!="")
            ssql+=" and a.yxsm='"+SqlEscape(CollegeDropDown.SelectedValue)+"'";
            if(MajorDropDown.SelectedValue!="")
            ssql+=" and a.zydm='"+SqlEscape(MajorDropDown.SelectedValue)+"'";
            // When no type is selected, rows are still limited to '23', '24' and '12'.
            if(AdmissionTypeDropDown.SelectedValue!="")
                ssql+=" and a.lqlbm='"+SqlEscape(AdmissionTypeDropDown.SelectedValue)+"'";
            else
                ssql+=" and a.lqlbm in ('23','24','12')";
            // The parse only validates both bounds and their order. Bad or reversed input shows a
            // message and returns without rebinding, leaving the grid as it was.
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
            // Each bound is applied alone when only its box is filled, compared with ksbh as a
            // quoted literal.
            if(StartCodeBox.Text!="")
                ssql+=" and a.ksbh>='"+SqlEscape(StartCodeBox.Text)+"'";
            if(EndCodeBox.Text!="")
                ssql+=" and a.ksbh<='"+SqlEscape(EndCodeBox.Text)+"'";
            // Only ConfirmedRadio is read: checked means xysbj '1', and anything else shows rows
            // where xysbj is '0' or null.
            if(ConfirmedRadio.Checked)
                ssql+="and isnull(a.xysbj,0)='1'";
            else
                ssql+=" and isnull(a.xysbj,0)='0'";
            ssql += " order by xh ";
            DataSet ds =new Comm().GetList(ssql);

            // The unpaged result is kept under xysds_bs, a key separate from xysds.
            Session["xysds_bs"] = ds;
            dgData.PageSize = 10;
            pager.PageSize = 10;
            pager.RecordCount = ds.Tables[0].Rows.Count;
            // Session["xysfhcl_bs"] holds a 1-based page that defaults to 1, and the grid index is
            // one less. For 45 rows at 10 per page, the pager reports 5 pages.
            pager.CurrentPageIndex = int.Parse(Tools.IsNull(Session["xysfhcl_bs"],"1").ToString());
            pager.CustomInfoText = "记录总数：<font color='blue'><b>" + pager.RecordCount.ToString() + "</b></font>";
            pager.CustomInfoText += " 总页数：<font color='blue'><b>" + pager.PageCount.ToString() + "</b></font>";
            pager.CustomInfoText += " 当前页：<font color='red'><b>" + pager.CurrentPageIndex.ToString() + "</b></font>";
            pager.CustomInfoText += " 每页：<font color='blue'><b>" + pager.PageSize.ToString() + "</b></font>条记录";

            // A stored sort expression reorders the view; an empty one keeps the order by xh.
            ds.Tables[0].DefaultView.Sort = Tools.IsNull(Session["SortXysfhcl_bs"],"").ToString(); 
			dgData.CurrentPageIndex = int.Parse(Tools.IsNull(Session["xysfhcl_bs"],"1").ToString())-1;
			dgData.DataSource = ds.Tables[0].DefaultView;
            // If the stored page no longer exists, DataBind throws and the retry shows the last
            // page. An example is page 4 after a search that leaves 12 rows, which is 2 pages.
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
            this.CollegeDropDown.SelectedIndexChanged += new System.EventHandler(this.drpyx_SelectedIndexChanged);
            this.MajorDropDown.SelectedIndexChanged += new System.EventHandler(this.drpzy_SelectedIndexChanged);
            this.btnSearch.Click += new System.Web.UI.ImageClickEventHandler(this.btnSearch_Click);
            this.ConfirmedRadio.CheckedChanged += new System.EventHandler(this.rdoyfh_CheckedChanged);
            this.UnconfirmedRadio.CheckedChanged += new System.EventHandler(this.rdowfh_CheckedChanged);
            this.linkPrint.Click += new System.EventHandler(this.linkPrint_Click);
            this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
            this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
            this.dgData.EditCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_EditCommand);
            this.dgData.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.dgData_SortCommand);
            this.pager.PageChanged += new Wuqi.Webdiyer.PageChangedEventHandler(this.pager_PageChanged);
            this.Load += new System.EventHandler(this.Page_Load);


		}
        #endregion

        /// <summary>
        /// Data rows (ItemIndex 0 or more) get hover colours, while header, footer and pager items
        /// do not. Any item holding a LinkButton1 gets a confirm prompt on click.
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
        /// Converts the grid's 0-based index to the 1-based value shared with pager_PageChanged.
        /// </summary>
        private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
        {
            Session["xysfhcl_bs"] = e.NewPageIndex + 1;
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
            // The pager already reports 1-based pages, so no conversion is needed.
            Session["xysfhcl_bs"] = e.NewPageIndex;
            BindData();
        }
        #endregion

        #region 排序

        /// <summary>
        /// All arrow images are removed before one is added to the clicked column. Clicking the
        /// same expression twice toggles it to descending, for example zymc then zymc desc. A later
        /// click compares 'zymc desc' with 'zymc', finds them different, and resets to ascending.
        /// </summary>
        private void dgData_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
        {
            for(int i = 0; i < dgData.Columns.Count; i++)
            {
                dgData.Columns[i].HeaderText = dgData.Columns[i].HeaderText.Replace("<img src='../images/down_arrow.gif' border=0>","").Replace("<img src='../images/up_arrow.gif' border=0>","");
            }
            if (Tools.IsNull(Session["SortXysfhcl_bs"],"").ToString() == e.SortExpression)
            {
                Session["SortXysfhcl_bs"]=Session["SortXysfhcl_bs"]+" desc"; 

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
                Session["SortXysfhcl_bs"] = e.SortExpression;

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
        /// Passes the selected type to xysdy_bs_print.aspx through Session["xyslx_bs"] and opens
        /// that page in a new window. With no type selected, only a message appears.
        /// </summary>
        private void linkPrint_Click(object sender, System.EventArgs e)
        {
            if(AdmissionTypeDropDown.SelectedValue=="")
            PageCtrl.ShowMessage(this, "请选择录取类别");
            else
            {
                Session["xyslx_bs"]=AdmissionTypeDropDown.SelectedValue;
                Page.RegisterStartupScript("1", "<script language=javascript>window.open('xysdy_bs_print.aspx')</script>");
            }
        }
        #endregion

        /// <summary>
        /// Majors are rebound first so that the grid's major filter reads the list for the new
        /// college.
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
        /// Both radios rebind the same way; which one changed does not matter, since BindData reads
        /// only ConfirmedRadio.Checked.
        /// </summary>
        private void rdoyfh_CheckedChanged(object sender, System.EventArgs e)
        {
            BindData();
        }

        private void rdowfh_CheckedChanged(object sender, System.EventArgs e)
        {
            BindData();
        }

        private void dgData_EditCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
        {
            // ksbh alone selects the rows to update, so every zs_bs_lqb row with the first cell's
            // ksbh is marked. The rebind then drops those rows from the unconfirmed view.
            string sql=" update zs_bs_lqb  set xysbj='1' where  ksbh='"+SqlEscape(e.Item.Cells[0].Text)+"'";
            new Comm().ExecuteSql(sql);
            BindData();
        }
	}
}
