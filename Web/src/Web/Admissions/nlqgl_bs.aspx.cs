/*
 * Lets a department user or an administrator review candidates in the current admission window
 * whose fscj is at least 60, record an admission decision for each one in zs_bs_lqb, and then
 * submit them as a batch. The filter drop-downs and the search box feed binddata. It rebuilds a
 * single SQL query, binds an 8-row paged DataGrid and writes the filter values back to Session,
 * and nearly every event handler ends by calling it. The page number and sort expression live in
 * the Session keys Page_nlqgl_bs and Sort_nlqgl_bs, so they survive postbacks and are shared by
 * the grid and the AspNetPager. dgData_ItemDataBound fills and enables each row's drop-downs, and
 * the Update and Delete commands rewrite that candidate's zs_bs_lqb row. The zs_ss_zykfsz switch
 * row for the user's department decides whether the page opens and whether edits are still
 * allowed, and submitting turns the edit switch off.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Admissions5.Component;
using Admissions5.SystemFramework;

namespace Web.Admissions
{
    public class nlqgl_bs : System.Web.UI.Page
    {
        /// <summary>
        /// Shows zsjhxds for the selected department and is set on every bind; the Update and
        /// Delete commands parse it as the admission limit.
        /// </summary>
        protected System.Web.UI.WebControls.Label lbljlzs;
        protected System.Web.UI.WebControls.HyperLink lnkExit;
        protected System.Web.UI.WebControls.DataGrid dgData;
        protected System.Web.UI.WebControls.DropDownList drpyx;
        protected System.Web.UI.WebControls.DropDownList drpzy;
        protected System.Web.UI.WebControls.ImageButton Ibselect;
        protected System.Web.UI.WebControls.Label lbksbh;
        protected System.Web.UI.WebControls.TextBox Tbksbh;
        protected System.Web.UI.WebControls.DropDownList drpksfs;
        /// <summary>
        /// Query-mode filter. The value "wlq" lists candidates with no zs_bs_lqb row whose lqbj is
        /// at most 2, and any other value lists those that have one. dgData_ItemDataBound also
        /// branches on "wlq" and "nlq".
        /// </summary>
        protected System.Web.UI.WebControls.DropDownList drpcxfs;
        protected System.Web.UI.WebControls.LinkButton btntj;
        protected System.Web.UI.WebControls.DropDownList drpjxj1;
        protected System.Web.UI.WebControls.LinkButton cmdPint;
        /// <summary>
        /// Shows how many zs_bs_lqb rows of the selected department have lqbj at most 2; this count
        /// is compared with lbljlzs before an admission is saved.
        /// </summary>
        protected System.Web.UI.WebControls.Label lbllqrs;
        /// <summary>
        /// AspNetPager shown with the grid. Its CurrentPageIndex is 1-based while the grid's index
        /// is 0-based, and both are driven from the same Session page value.
        /// </summary>
        protected Wuqi.Webdiyer.AspNetPager pager;
        #region Web 窗体设计器生成的代码
        /// <summary>
        /// Handlers are attached in InitializeComponent before base.OnInit, so they are in place
        /// before the page raises Load and the postback events.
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
            this.drpyx.SelectedIndexChanged += new System.EventHandler(this.drpyx_SelectedIndexChanged);
            this.drpzy.SelectedIndexChanged += new System.EventHandler(this.drpzy_SelectedIndexChanged);
            this.drpksfs.SelectedIndexChanged += new System.EventHandler(this.drpksfs_SelectedIndexChanged);
            this.drpcxfs.SelectedIndexChanged += new System.EventHandler(this.drpcxfs_SelectedIndexChanged);
            this.Ibselect.Click += new System.Web.UI.ImageClickEventHandler(this.Ibselect_Click);
            this.cmdPint.Click += new System.EventHandler(this.cmdPint_Click);
            this.btntj.Click += new System.EventHandler(this.btntj_Click);
            this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
            this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
            this.dgData.CancelCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_CancelCommand);
            this.dgData.EditCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_EditCommand);
            this.dgData.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.dgData_SortCommand);
            this.dgData.UpdateCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_UpdateCommand);
            this.dgData.DeleteCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_DeleteCommand);
            this.dgData.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemDataBound);
            this.pager.PageChanged += new Wuqi.Webdiyer.PageChangedEventHandler(this.pager_PageChanged);
            this.Load += new System.EventHandler(this.Page_Load);

        }
        #endregion

        /// <summary>
        /// Only the first request builds the lists and the grid. On postbacks the controls are
        /// restored from view state, and each event handler rebinds through binddata.
        /// </summary>
        private void Page_Load(object sender, System.EventArgs e)
        {
            // 在此处放置用户代码以初始化页面
            if (!IsPostBack)
            {
                // BindDrop and yxzydata must run before binddata, because the grid query reads
                // drpyx, drpzy and drpksfs.
                BindDrop();
                yxzydata();
                // A non-empty Zsgl_LoginUserYx means a department user. An empty one is treated as
                // an administrator everywhere on the page: no submit button, no switch-row checks,
                // all departments listed.
                if (Session["Zsgl_LoginUserYx"].ToString() != "")
                {
                    // Asks the browser for confirmation before the submit postback; cancelling the
                    // dialog returns false and no postback is sent.
                    btntj.Attributes.Add("onclick", "return confirm('提交后，不可以修改确定提交吗?')");

                    // The three counts are scoped to the user's department and to the current term
                    // row of zs_bszsbmsz (currentxq '1'): rxjj must match and sqrq must fall
                    // between wbksrq and wbjzrq. str20 counts those candidates who have zs_bs_fscj
                    // rows with tjbj '1'.
                    string str20 = "select count(ksbh) from zs_bs_fscj where tjbj='1' and ";
                    str20 += "ksbh in(select ksbh from zs_bbk where bkyxsm='" + Session["Zsgl_LoginUserYx"].ToString() + "' and rxjj=(select rxjj from zs_bszsbmsz where currentxq='1') and sqrq between (select wbksrq from zs_bszsbmsz where currentxq='1')  and (select wbjzrq from zs_bszsbmsz where currentxq='1'))";
                    // str22 narrows the fsbj '1' candidates to those with xlm '3', an xwm starting
                    // with '4' and a ksfsm other than '22' or '23'. This is the same group that
                    // binddata holds to the jscj1 and jscj2 thresholds.
                    string str22 = "select count(ksbh) from zs_bbk where bkyxsm='" + Session["Zsgl_LoginUserYx"].ToString() + "' and rxjj=(select rxjj from zs_bszsbmsz where currentxq='1') and sqrq between (select wbksrq from zs_bszsbmsz where currentxq='1')  and (select wbjzrq from zs_bszsbmsz where currentxq='1')";
                    str22 += " and xlm='3' and left(xwm,1)='4' and ksfsm not in('22','23') and isnull(fsbj,'0')='1'";
                    string str25 = "select count(ksbh) from zs_bbk where bkyxsm='" + Session["Zsgl_LoginUserYx"].ToString() + "' and isnull(fsbj,'0')='1' and rxjj=(select rxjj from zs_bszsbmsz where currentxq='1') and sqrq between (select wbksrq from zs_bszsbmsz where currentxq='1')  and (select wbjzrq from zs_bszsbmsz where currentxq='1') ";
                    // Nothing is checked when the department has no fsbj '1' candidates. Otherwise
                    // the zs_bs_jscj submission is checked only if the str22 group is non-empty,
                    // and the zs_bs_fscj submission is always checked.
                    if (new Comm().ExecuteScalar(str25).ToString() != "0")
                    {
                        if (new Comm().ExecuteScalar(str22).ToString() != "0")
                        {
                            string str21 = "select count(ksbh) from zs_bs_jscj where tjbj='1' and ";
                            str21 += " ksbh in(select ksbh from zs_bbk where bkyxsm='" + Session["Zsgl_LoginUserYx"].ToString() + "' and rxjj=(select rxjj from zs_bszsbmsz where currentxq='1') and sqrq between (select wbksrq from zs_bszsbmsz where currentxq='1')  and (select wbjzrq from zs_bszsbmsz where currentxq='1') )";   
                            if (new Comm().ExecuteScalar(str21).ToString() == "0")
                            {
                                // The alert and history.back run in the browser after the whole
                                // response arrives; the server still continues and binds the grid
                                // below.
                                Response.Write("<script>alert('该院系没有提交加试成绩!')</script>");
                                Response.Write("<script language=javascript>history.back();</script>");
                            }
                        }
                        if (new Comm().ExecuteScalar(str20).ToString() == "0")
                        {
                            Response.Write("<script>alert('该院系没有提交复试成绩!')</script>");
                            Response.Write("<script language=javascript>history.back();</script>");
                        }
                    }
                }
                // Gnkfsz runs after binddata because it walks dgData.Items, which exist only once
                // the grid is bound.
                binddata();
                Gnkfsz();
            }
        }

        /// <summary>
        /// Fills the ksfs filter from dm_ksfs_bs. The inserted first item has an empty value, which
        /// binddata reads as no ksfsm filter.
        /// </summary>
        private void BindDrop()
        {
            drpksfs.DataSource = new Comm().GetList("select * from dm_ksfs_bs");
            drpksfs.DataTextField = "dmmc";
            drpksfs.DataValueField = "dm";
            drpksfs.DataBind();
            drpksfs.Items.Insert(0, new ListItem("--请选择--", ""));
        }

        /// <summary>
        /// Applies the department's switch row in zs_ss_zykfsz whose lb and gndm concatenate to
        /// 'B1bsnlqgl'. syzt '0' closes the page with a message and a history.back script.
        /// Otherwise czzt '0' makes the page read-only: it disables the submit button and every
        /// bound row's drop-downs and hides grid columns 15 and 16. Administrators, and departments
        /// without a row, get no restriction. btntj_Click sets czzt to '0', so later loads after a
        /// submit arrive here read-only.
        /// </summary>
        private void Gnkfsz()
        {
            if (Session["Zsgl_LoginUserYx"].ToString() != "")
            {
                DataTable dt = new Comm().GetList("select syzt,czzt from zs_ss_zykfsz where lb+gndm='B1bsnlqgl' and yxsh='" + Session["Zsgl_LoginUserYx"].ToString() + "'").Tables[0];
                if (dt.Rows.Count > 0)
                    if (dt.Rows[0]["syzt"].ToString() == "0")
                    {
                        PageCtrl.ShowMessage1(this, "该功能已关闭,请与招生办联系！");                        
                        Response.Write("<script language=javascript>history.back();</script>");
                    }
                    else
                        if (dt.Rows[0]["czzt"].ToString() == "0")
                        {
                            btntj.Enabled = false;
                            // Only rows bound on this request are touched; dgData_ItemDataBound
                            // repeats a czzt check when rows are rebound on later postbacks.
                            foreach (DataGridItem dgi in dgData.Items)
                            {
                                DropDownList drplqfs = (DropDownList)dgi.FindControl("drplqfs");
                                DropDownList drplqlb = (DropDownList)dgi.FindControl("drplqlb");
                                DropDownList drpzy = (DropDownList)dgi.FindControl("drplqzy");
                                DropDownList drpds = (DropDownList)dgi.FindControl("drpds");
                                DropDownList drpjxj = (DropDownList)dgi.FindControl("drpjxj");

                                drplqfs.Enabled = false;
                                drplqlb.Enabled = false;
                                drpzy.Enabled = false;
                                drpds.Enabled = false;
                                drpjxj.Enabled = false;

                                dgData.Columns[15].Visible = false;
                                dgData.Columns[16].Visible = false;

                            }
                        }
            }
        }

        #region 院系专业填充
        /// <summary>
        /// 填充院系
        /// </summary>
        private void yxzydata()
        {
            // A department user gets drpyx limited by LIKE to their own code with no placeholder,
            // so their department is selected. An administrator gets every department plus an
            // empty-valued placeholder at index 0.
            if (Session["Zsgl_LoginUserYx"].ToString() != "")
            {//登陆,获得权限
                this.drpyx.DataSource = new Comm().GetList("select * from zs_bs_yxsh where yxsh like '" + Session["Zsgl_LoginUserYx"].ToString() + "' order by yxsh").Tables[0].DefaultView;
                this.drpyx.DataTextField = "yxmc";
                this.drpyx.DataValueField = "yxsh";
                this.drpyx.DataBind();                
            }
            else
            {//未登录,取所有
                this.drpyx.DataSource = new Comm().GetList("select * from zs_bs_yxsh order by yxsh").Tables[0].DefaultView;
                this.drpyx.DataTextField = "yxmc";
                this.drpyx.DataValueField = "yxsh";
                this.drpyx.DataBind();
            }
            if (Session["Zsgl_LoginUserYx"].ToString() == "") 
                this.drpyx.Items.Insert(0, new ListItem("--请选择--", ""));

            // Majors are loaded for whatever drpyx holds after binding: the user's own department,
            // or the placeholder's empty code for an administrator. The placeholder inserted at
            // index 0 becomes the selection, so no major filter applies at first.
            this.drpzy.DataSource = new Comm().GetList("select zydm,zymc from zs_bs_zydm where yxsh='" + SqlText(this.drpyx.SelectedValue) + "' order by zydm").Tables[0].DefaultView;
            this.drpzy.DataTextField = "zymc";
            this.drpzy.DataValueField = "zydm";
            this.drpzy.DataBind();
            this.drpzy.Items.Insert(0, new ListItem("--请选择--", ""));
        }

        /// <summary>
        /// 填充院系对应的专业
        /// </summary>
        private void zydata()
        {
            // Rebinding clears the old items, and the placeholder at index 0 becomes the
            // selection. This is why drpyx_SelectedIndexChanged calls this before binddata: the
            // grid is then not filtered by a major code from the previous department.
            this.drpzy.DataSource = new Comm().GetList("select zydm,zymc from zs_bs_zydm where yxsh='" + SqlText(this.drpyx.SelectedValue) + "' order by zydm").Tables[0].DefaultView;
            this.drpzy.DataTextField = "zymc";
            this.drpzy.DataValueField = "zydm";
            this.drpzy.DataBind();
            this.drpzy.Items.Insert(0, new ListItem("--请选择--", ""));
        }
        #endregion

        /// <summary>
        /// Builds the grid query from the filters, binds one page of it, refreshes the two count
        /// labels and the submit button, and stores the filters in Session. Every handler that
        /// changes filters, paging, sorting or saved data calls it, so the grid and counts follow
        /// the latest database state.
        /// </summary>
        private void binddata()
        {
            // distinct collapses repeated rows that the three left joins can produce. bklb and
            // bkzymc come from correlated subqueries, and lqfs turns a missing zs_bs_lqb row into
            // '0'.
            string strsql = " select distinct a.ksbh,a.xm,a.bkyxsm,c.zydm,a.bkbdxm,bklb=(select bklb from dm_bklbm_bs where bklbm=a.bklbm),";
               strsql += "a.bklbm,bkzymc=(select zymc from zs_bs_zydm where yxsh=a.bkyxsm and zydm=a.bkzydm),";
                strsql+="isnull(c.lqbj,'0') lqfs,c.lqlbm,c.dsbh,c.jxjlb,b.fscj from zs_bbk a";
                strsql+=" left join zs_bs_fscj b on a.ksbh=b.ksbh";
                strsql+=" left join zs_bs_lqb c on a.ksbh=c.ksbh";
                strsql+=" left join zs_bs_jscj d on a.ksbh=d.ksbh";
                // Keeps only fsbj '1' candidates of the current term window, the same scope the
                // Page_Load checks use.
                strsql+=" where a.fsbj='1' and a.rxjj=(select rxjj from zs_bszsbmsz where currentxq='1') and a.sqrq between (select wbksrq from zs_bszsbmsz where currentxq='1')  and (select wbjzrq from zs_bszsbmsz where currentxq='1') ";
                // A candidate with no zs_bs_fscj row has a null fscj, so the case yields 0 and the
                // row is dropped. For example, fscj 59.5 gives 0 and is excluded, while 60 gives 1
                // and stays.
                strsql += " and case when b.fscj>=60 then 1 else 0 end=1";//总分大于60的
                // For the xlm '3' / xwm '4…' / non-'22','23' group, both jscj1 and jscj2 must be
                // at least 60, and a missing score counts as 0. For example, jscj1 75 with a null
                // jscj2 fails and excludes the candidate. All other candidates pass this clause.
                strsql += " and case when a.xlm='3' and left(a.xwm,1)='4' and a.ksfsm not in('22','23') then";//学术硕士学术型 考生方式不等于跨专业 且第一二门加试成绩都大于60
                strsql += " case when isnull(d.jscj1,0)>=60 and isnull(d.jscj2,0)>=60 then 1 else 0 end";
                strsql += " else 1 end=1";
            // The department filter is always applied, so while the administrator placeholder is
            // selected the query matches only rows with an empty bkyxsm.
            strsql+=" and a.bkyxsm='"+SqlText(this.drpyx.SelectedValue)+"'";
             if (this.drpksfs .SelectedValue!="")                     
                  strsql+=" and a.ksfsm='"+SqlText(this.drpksfs.SelectedValue)+"'";
             if (this.drpzy.SelectedValue!="")                 
                strsql+=" and a.bkzydm='"+SqlText(this.drpzy.SelectedValue)+"'";
             // The typed candidate number is quoted inline with single quotes doubled, as SqlText
             // does for the drop-down values.
             if (Tbksbh.Text!="")                 
                 strsql+=" and a.ksbh='"+Tbksbh.Text.Replace("'", "''")+"'";

             // "wlq" shows candidates not yet holding an admission row with lqbj up to 2. Any
             // other value shows those who do, and those are the rows btntj_Click submits.
             if (drpcxfs.SelectedValue == "wlq")
                 strsql += " and a.ksbh not in(select ksbh from zs_bs_lqb where isnull(lqbj,'0')<='2')";
             else
                 strsql += " and a.ksbh in(select ksbh from zs_bs_lqb where isnull(lqbj,'0')<='2')";
            DataSet ds=new Comm().GetList(strsql);

           #region 加主从排序
            // Grid and pager must use the same page size, because the pager's page count and the
            // grid's page slicing are each computed from their own setting.
            this.dgData.PageSize=8;
            pager.PageSize=8;
            try
            {
                // RecordCount is assigned only for a non-empty result, so when a filter returns
                // nothing the pager keeps its earlier value.
                if (ds.Tables[0].Rows.Count>0)
                    pager.RecordCount=ds.Tables[0].Rows.Count;
                //判断内存中是否存储了当前页面
                pager.CurrentPageIndex =int.Parse(Tools.IsNull(Session["Page_nlqgl_bs"],"1").ToString());
                //设置页面底部用户自定义信息
                pager.CustomInfoText="记录总数：<font color='blue'><b>"+pager.RecordCount.ToString()+"</b></font>";
                pager.CustomInfoText+=" 总页数：<font color='blue'><b>"+pager.PageCount.ToString()+"</b></font>";
                pager.CustomInfoText+=" 当前页：<font color='red'><b>"+pager.CurrentPageIndex.ToString()+"</b></font>";
                pager.CustomInfoText+=" 每页：<font color='blue'><b>"+pager.PageSize.ToString()+"</b></font>条记录";                                    
                //获得排序方式
                ds.Tables[0].DefaultView.Sort = Tools.IsNull(Session["Sort_nlqgl_bs"], "").ToString();
                // Session holds a 1-based page number, because both paging handlers store it that
                // way. The grid wants 0-based, so page 3 becomes index 2.
                dgData.CurrentPageIndex = int.Parse(Tools.IsNull(Session["Page_nlqgl_bs"], "1").ToString()) - 1;
                dgData.DataSource = ds.Tables[0].DefaultView;
            }
            catch {}
            // DataBind throws when the stored page no longer exists for the current result, for
            // example page 5 after a filter leaves 2 pages. The retry binds again with the grid's
            // last page index.
            try
            {
                dgData.DataBind();
            }
            catch
            {
                dgData.CurrentPageIndex = dgData.PageCount - 1;
                dgData.DataBind(); 
            }
            #endregion
            // Both labels are refreshed on every bind because the Update and Delete commands
            // compare them on the next postback.
            string jlzs = new Comm().ExecuteScalar("select zsjhxds from zs_bs_yxsh where yxsh='" + SqlText(this.drpyx.SelectedValue)+ "'");
            this.lbljlzs.Text = jlzs;
            // After the counts are refreshed, the submit button is shown only to a department user
            // viewing the admitted list, meaning drpcxfs is not "wlq".
            this.lbllqrs.Text = new Comm().ExecuteScalar("select count(ksbh) from zs_bs_lqb where yxsm='" + SqlText(this.drpyx.SelectedValue) + "' and lqbj<=2").ToString();
             
            //检测是否管理员错作,有则不显示提交按钮
            if (Session["Zsgl_LoginUserYx"].ToString() == "")
                this.btntj.Visible = false;
            else
                if (drpcxfs.SelectedValue == "wlq") //未录取的
                    this.btntj.Visible = false;
                else
                    this.btntj.Visible = true;

            // Stores the current filter values under the nlqgl_* Session keys on every bind.
            Session["nlqgl_yxsm_bs"] = this.drpyx.SelectedValue;
            Session["nlqgl_zydm_bs"] = this.drpzy.SelectedValue;
            Session["nlqgl_ksfs_bs"] = this.drpksfs.SelectedValue;
            Session["nlqgl_ksbh_bs"] = this.Tbksbh.Text;
            Session["nlqgl_cxfs_bs"] = this.drpcxfs.SelectedValue;
        }
       
        /// <summary>
        /// ItemIndex is -1 for header, footer and pager items, so the hover highlight is attached
        /// only to data rows.
        /// </summary>
        private void dgData_ItemCreated(object sender, DataGridItemEventArgs e)
        {
            if (e.Item.ItemIndex >= 0)
            {
                e.Item.Attributes.Add("onMouseOver", "javascript:this.bgColor='#CBD5FF';");
                e.Item.Attributes.Add("onMouseOut", "javascript:this.bgColor='#ffffff';");
                
            }
        }

        private void drpyx_SelectedIndexChanged(object sender, System.EventArgs e)
        {//切换院系时,更改相应的专业        	
            // zydata must run first so binddata filters by the new department and by the
            // placeholder major.
            zydata();
            binddata();
        }

        private void dgData_PageIndexChanged(object source, DataGridPageChangedEventArgs e)
        {
            // NewPageIndex is 0-based here, so 1 is added to keep the Session value 1-based,
            // matching the AspNetPager.
            Session["Page_nlqgl_bs"] = e.NewPageIndex + 1;
            binddata();
        }


        private void pager_PageChanged(object src, Wuqi.Webdiyer.PageChangedEventArgs e)
        {
            // AspNetPager page indexes are already 1-based and are stored unchanged.
            Session["Page_nlqgl_bs"] = e.NewPageIndex;
            binddata();
        }

        /// <summary>
        /// Toggles the sort by repeated clicks on one column. The first click on xm stores "xm". A
        /// second click finds the stored value equal and stores "xm desc". A third click finds "xm
        /// desc", which differs, and goes back to "xm". binddata applies the stored value to the
        /// DefaultView.
        /// </summary>
        private void dgData_SortCommand(object source, DataGridSortCommandEventArgs e)
        {
            // Both arrow images are stripped from every header first, so at most one column shows
            // an arrow after the new one is appended.
            for (int i = 0; i < dgData.Columns.Count; i++)
                dgData.Columns[i].HeaderText = dgData.Columns[i].HeaderText.Replace("<img src='../images/down_arrow.gif' border=0>", "").Replace("<img src='../images/up_arrow.gif' border=0>", "");

            if (Tools.IsNull(Session["Sort_nlqgl_bs"], "").ToString() == e.SortExpression)
            {
                Session["Sort_nlqgl_bs"] += " desc";
                for (int i = 0; i < dgData.Columns.Count; i++)
                    if (dgData.Columns[i].SortExpression == e.SortExpression)
                    {
                        dgData.Columns[i].HeaderText = dgData.Columns[i].HeaderText + "<img src='../images/down_arrow.gif' border=0>";
                        break;
                    }
            }
            else
            {
                Session["Sort_nlqgl_bs"] = e.SortExpression;
                for (int i = 0; i < dgData.Columns.Count; i++)
                    if (dgData.Columns[i].SortExpression == e.SortExpression)
                    {
                        dgData.Columns[i].HeaderText = dgData.Columns[i].HeaderText + "<img src='../images/up_arrow.gif' border=0>";
                        break;
                    }
            }
            binddata();
        }

        private void drpzy_SelectedIndexChanged(object sender, EventArgs e)
        {
            binddata();
        }


        private void RBwlq_CheckedChanged(object sender, System.EventArgs e)
        {
            binddata();
        }

        private void Ibselect_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {           
            binddata();
        }

        /// <summary>
        /// Prepares each bound row. It fills whichever drop-downs the row's template contains, sets
        /// their enabled state, chooses between cells 16 and 17 by query mode and czzt, and in the
        /// admitted list preselects the stored decision.
        /// </summary>
        private void dgData_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
        {
            DropDownList drplqfs = (DropDownList)e.Item.FindControl("drplqfs");
            DropDownList drplqfs1 = (DropDownList)e.Item.FindControl("drplqfs1");
            DropDownList drplqlb = (DropDownList)e.Item.FindControl("drplqlb");
            DropDownList drplqlb1 = (DropDownList)e.Item.FindControl("drplqlb1");
            DropDownList drplqzy = (DropDownList)e.Item.FindControl("drplqzy");
            DropDownList drplqzy1 = (DropDownList)e.Item.FindControl("drplqzy1");
            DropDownList drpds = (DropDownList)e.Item.FindControl("drpds");
            DropDownList drpds1 = (DropDownList)e.Item.FindControl("drpds1");
            DropDownList drpjxj = (DropDownList)e.Item.FindControl("drpjxj");
            DropDownList drpjxj1 = (DropDownList)e.Item.FindControl("drpjxj1");

            // Every list is filled with its own query per row, so one page of 8 rows issues
            // several queries for each list. The null checks skip rows such as the header and the
            // template that is not in use.
            if (drplqlb != null)
            {
                drplqlb.DataSource = new Comm().GetList("select * from dm_bklbm_bs").Tables[0].DefaultView;
                drplqlb.DataValueField = "bklbm";
                drplqlb.DataTextField = "bklb";
                drplqlb.DataBind();
                drplqlb.Items.Insert(0, new ListItem("请选择", ""));
            }

            if (drplqzy != null)
            {
                // where 1=1 lets the department condition be appended. With no department
                // selected, every major is listed and no order by is added, because it is appended
                // only together with that condition.
                string strsql = "select zydm+' '+zymc zymc,zydm from zs_bs_zydm where 1=1";
                if (this.drpyx.SelectedValue != "") strsql += " and yxsh='" + SqlText(drpyx.SelectedValue) + "' order by zydm";
                drplqzy.DataSource = new Comm().GetList(strsql).Tables[0].DefaultView;
                drplqzy.DataTextField = "zymc";
                drplqzy.DataValueField = "zydm";
                drplqzy.DataBind();
                drplqzy.Items.Insert(0, new ListItem("请选择", ""));
            }

            if (drpds != null)
            {
                // Advisors are the distinct dsbh values in zs_bs_kmcj for the department, each
                // named from the first matching zs_bs_dsxx row and sorted by that name.
                string strsql = "select distinct dsbh,dsxm=(select top 1 dsxm from zs_bs_dsxx where dsbh=zs_bs_kmcj.dsbh) from zs_bs_kmcj where yxsh='" + SqlText(this.drpyx.SelectedValue) + "' order by dsxm";
                drpds.DataSource = new Comm().GetList(strsql);
                drpds.DataTextField = "dsxm";
                drpds.DataValueField = "dsbh";
                drpds.DataBind();
                drpds.Items.Insert(0, new ListItem("请选择", ""));
            }

            if (drpjxj != null)
            {
                drpjxj.DataSource = new Comm().GetList("select lbmc,lbdm from zs_bs_jxjlb order by px").Tables[0].DefaultView;
                drpjxj.DataValueField = "lbdm";
                drpjxj.DataTextField = "lbmc";
                drpjxj.DataBind();
                // The scholarship placeholder carries "00" rather than an empty value, so an
                // admission saved without a choice stores jxjlb '00'.
                drpjxj.Items.Insert(0, new ListItem("请选择", "00"));
            }

            // The "1"-suffixed set is what the Update command reads while a row is in edit mode;
            // it is filled the same way as the plain set.
            if (drplqlb1 != null)
            {
                drplqlb1.DataSource = new Comm().GetList("select * from dm_bklbm_bs").Tables[0].DefaultView;
                drplqlb1.DataValueField = "bklbm";
                drplqlb1.DataTextField = "bklb";
                drplqlb1.DataBind();
                drplqlb1.Items.Insert(0, new ListItem("请选择", ""));
            }

            if (drplqzy1 != null)
            {
                drplqzy1.DataSource = new Comm().GetList("select zydm+' '+zymc zymc,zydm from zs_bs_zydm where yxsh='" + SqlText(this.drpyx.SelectedValue) + "' order by zydm").Tables[0].DefaultView;
                drplqzy1.DataTextField = "zymc";
                drplqzy1.DataValueField = "zydm";
                drplqzy1.DataBind();
                drplqzy1.Items.Insert(0, new ListItem("请选择", ""));
            }

            if (drpds1 != null)
            {
                string strsql = "select distinct dsbh,dsxm=(select top 1 dsxm from zs_bs_dsxx where dsbh=zs_bs_kmcj.dsbh) from zs_bs_kmcj where yxsh='" + SqlText(this.drpyx.SelectedValue) + "' order by dsxm";
                drpds1.DataSource = new Comm().GetList(strsql).Tables[0].DefaultView;
                drpds1.DataTextField = "dsxm";
                drpds1.DataValueField = "dsbh";
                drpds1.DataBind();
                drpds1.Items.Insert(0, new ListItem("请选择", ""));
            }

            if (drpjxj1 != null)
            {
                drpjxj1.DataSource = new Comm().GetList("select lbmc,lbdm from zs_bs_jxjlb order by px").Tables[0].DefaultView;
                drpjxj1.DataValueField = "lbdm";
                drpjxj1.DataTextField = "lbmc";
                drpjxj1.DataBind();
                drpjxj1.Items.Insert(0, new ListItem("请选择", "00"));
            }

            // This runs before any stored value is applied below, so it sees drplqfs as it stands
            // right after binding. An empty value disables the detail lists, "1" enables them and
            // "2" disables them.
            if (drplqfs != null)
            {
                if (drplqfs.SelectedValue == "")
                {
                    drplqlb.Enabled = false;
                    drplqzy.Enabled = false;
                    drpds.Enabled = false;
                    drpjxj.Enabled = false;
                }
                else
                {
                    if (drplqfs.SelectedValue == "1")
                    {
                        drplqzy.Enabled = true;
                        drpds.Enabled = true;
                        drpjxj.Enabled = true;
                        drplqfs.Enabled = true;
                    }
                    if (drplqfs.SelectedValue == "2")
                    {
                        drplqlb.Enabled = false;
                        drplqzy.Enabled = false;
                        drpds.Enabled = false;
                        drpjxj.Enabled = false;
                    }
                }
            }
            
            // Under "wlq", a department user whose switch row has czzt '0' gets a locked row and
            // hidden columns 16 and 17. Otherwise cell 16 is shown and cell 17 hidden. The "nlq"
            // branch reverses which cell is visible.
            if (drpcxfs.SelectedValue == "wlq")
            {
                if (Session["Zsgl_LoginUserYx"].ToString() != "")
                {
                    DataTable dt = new Comm().GetList("select syzt,czzt from zs_ss_zykfsz where lb+gndm='B1bsnlqgl' and yxsh='" + Session["Zsgl_LoginUserYx"].ToString() + "'").Tables[0];
                    if (dt.Rows.Count > 0)
                    {
                        // The catch absorbs rows such as the header, where FindControl returned
                        // null for the row drop-downs.
                        try
                        {
                            if (dt.Rows[0]["czzt"].ToString() == "0")
                            {
                                btntj.Enabled = false;
                                drplqfs.Enabled = false;
                                drplqlb.Enabled = false;
                                drplqzy.Enabled = false;
                                drpds.Enabled = false;
                                drpjxj.Enabled = false;

                                dgData.Columns[16].Visible = false;
                                dgData.Columns[17].Visible = false;
                            }
                            else
                            {
                                e.Item.Cells[16].Visible = true;
                                e.Item.Cells[17].Visible = false;
                            }
                        }
                        catch { }
                    }
                }
                else
                {
                    e.Item.Cells[16].Visible = true;
                    e.Item.Cells[17].Visible = false;
                }
            }
            else if (drpcxfs.SelectedValue == "nlq")
            {
                // Same switch-row lookup as the "wlq" branch, repeated for each bound row.
                if (Session["Zsgl_LoginUserYx"].ToString() != "")
                {
                    DataTable dt = new Comm().GetList("select syzt,czzt from zs_ss_zykfsz where lb+gndm='B1bsnlqgl' and yxsh='" + Session["Zsgl_LoginUserYx"].ToString() + "'").Tables[0];
                    if (dt.Rows.Count > 0)
                    {
                        try
                        {
                            if (dt.Rows[0]["czzt"].ToString() == "0")
                            {
                                btntj.Enabled = false;
                                drplqfs.Enabled = false;
                                drplqlb.Enabled = false;
                                drplqzy.Enabled = false;
                                drpds.Enabled = false;
                                drpjxj.Enabled = false;
                                dgData.Columns[16].Visible = false;
                                dgData.Columns[17].Visible = false;
                            }
                            else
                            {
                                e.Item.Cells[16].Visible = false;
                                e.Item.Cells[17].Visible = true;
                            }
                        }
                        catch { }
                    }
                }
                else
                {
                    e.Item.Cells[16].Visible = false;
                    e.Item.Cells[17].Visible = true;
                }
                // Reads the stored lqfs, lqlbm, zydm, dsbh and jxjlb from hidden labels in the
                // same row and shows them through the drop-downs.
                string lqfs = "";
                try
                {                    
                    Label lbllqfs = (Label)e.Item.FindControl("lbllqfs");              
                    Label lbllqlb = (Label)e.Item.FindControl("lbllqlb");
                    Label lbllqzy = (Label)e.Item.FindControl("lbllqzy");
                    Label lblds = (Label)e.Item.FindControl("lblds");
                    Label lbljxj = (Label)e.Item.FindControl("lbljxj");
                    lqfs = lbllqfs.Text;
                    // The stored lqbj values '1', '2' and '3' all map to drop-down value "1". '0',
                    // the lqfs default for a missing zs_bs_lqb row, maps to "2". For example, a
                    // row submitted by btntj_Click has lqbj '2' and shows as "1".
                    if (lqfs == "2" || lqfs == "3" || lqfs == "1")
                    {
                        lqfs = "1";
                        if (drpcxfs.SelectedValue == "nlq")
                        {
                            // In the admitted list, rows that already hold an admission are
                            // locked.
                            drplqfs.Enabled = false;
                            drplqlb.Enabled = false;
                            drplqzy.Enabled = false;
                            drpds.Enabled = false;
                            drpjxj.Enabled = false;
                        }
                        else
                        {
                            drplqfs.Enabled = true;
                            drplqlb.Enabled = true;
                            drplqzy.Enabled = true;
                            drpds.Enabled = true;
                            drpjxj.Enabled = true;
                        }                        
                    }
                    if (lqfs == "0")
                    {
                        lqfs = "2";
                        drplqlb.Enabled = false;
                        drplqzy.Enabled = false;
                        drpds.Enabled = false;
                        drpjxj.Enabled = false;
                    }
                    // PageCtrl.SetDrpValue is given the mapped status and each stored code; the
                    // try block swallows failures such as a missing label.
                    PageCtrl.SetDrpValue(drplqfs, lqfs);
                    PageCtrl.SetDrpValue(drplqlb, lbllqlb.Text.Trim());     
                    PageCtrl.SetDrpValue(drplqzy, lbllqzy.Text.Trim());
                    PageCtrl.SetDrpValue(drpds, lblds.Text.Trim());
                    PageCtrl.SetDrpValue(drpjxj, lbljxj.Text);
                }
                catch{}
                // The edit-template set is preselected with the same mapping, except that "1" is
                // kept as it is and not rewritten.
                try
                {
                    Label lbllqfs1 = (Label)e.Item.FindControl("lbllqfs1");
                    Label lbllqlb1 = (Label)e.Item.FindControl("lbllqlb1");
                    Label lbllqzy1 = (Label)e.Item.FindControl("lbllqzy1");
                    Label lblds1 = (Label)e.Item.FindControl("lblds1");
                    Label lbljxj1 = (Label)e.Item.FindControl("lbljxj1");
                    if (lbllqfs1.Text == "2" || lbllqfs1.Text == "3") lbllqfs1.Text = "1";
                    if (lbllqfs1.Text == "0") lbllqfs1.Text = "2";
                    PageCtrl.SetDrpValue(drplqfs1, lbllqfs1.Text);
                    PageCtrl.SetDrpValue(drplqlb1, lbllqlb1.Text.Trim());
                    PageCtrl.SetDrpValue(drplqzy1, lbllqzy1.Text.Trim());
                    PageCtrl.SetDrpValue(drpds1, lblds1.Text.Trim());
                    PageCtrl.SetDrpValue(drpjxj1, lbljxj1.Text.Trim());
                }
                catch{}

            }



        }

        /// <summary>
        /// Reacts to a change of a row's status list. Choosing "1" opens the detail lists; any
        /// other choice clears and locks them.
        /// </summary>
        protected void drplqfs_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            DropDownList ddlzybs = (DropDownList)sender;
            // Climbs from the drop-down to its TableCell and then to the DataGridItem, so the
            // drop-down must sit directly in a grid cell or the casts throw.
            TableCell tc_TopParent = (TableCell)ddlzybs.Parent;
            DataGridItem dgi_Parent = (DataGridItem)tc_TopParent.Parent;
            DropDownList drplqlb = (DropDownList)dgi_Parent.FindControl("drplqlb");
            DropDownList drplqzy = (DropDownList)dgi_Parent.FindControl("drplqzy");
            DropDownList drpds = (DropDownList)dgi_Parent.FindControl("drpds");
            DropDownList drpjxj = (DropDownList)dgi_Parent.FindControl("drpjxj");

            if (ddlzybs.SelectedValue == "1")
            {
                drplqlb.Enabled = true;
                drplqzy.Enabled = true;
                drpds.Enabled = true;
                drpjxj.Enabled = true;
            }
            else
            {
                // Index 0 is the placeholder in each list, so the row is left with no category,
                // major or advisor selected and with the "00" scholarship.
                drplqlb.SelectedIndex = 0;
                drplqlb.Enabled = false;

                drplqzy.SelectedIndex = 0;
                drplqzy.Enabled = false;

                drpds.SelectedIndex = 0;
                drpds.Enabled = false;

                drpjxj.SelectedIndex = 0;
                drpjxj.Enabled = false;
            }
        }

        protected void drplqlb_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            
        }

        protected void drplqlb1_SelectedIndexChanged(object sender, System.EventArgs e)
        {
         
        }
        /// <summary>
        /// Saves the edited row's decision. Values are read from the "1"-suffixed controls and
        /// written only while a row is in edit mode. Afterwards edit mode is left and the grid
        /// rebound, except for validation failures and caught exceptions, which return with the row
        /// still in edit mode.
        /// </summary>
        private void dgData_UpdateCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
        {
            DropDownList drplqfs;
            DropDownList drplqlb;
            DropDownList drplqzy;
            DropDownList drpds;
            DropDownList drpjxj;
            string ksbh;
            string lqlbm;
            string lqfsm;
            string dsbh;
            string jxjlb;
            string zydm;
            Label lblksbh=null;

            #region 判定是否编辑或新增
            if (dgData.EditItemIndex >= 0)
            {
                // Rejects an item outside the currently bound rows before its controls are looked
                // up.
                if (e.Item.ItemIndex < 0 || e.Item.ItemIndex >= dgData.Items.Count)
                    return;
                drplqfs = (DropDownList)e.Item.FindControl("drplqfs1");
                drplqlb = (DropDownList)e.Item.FindControl("drplqlb1");
                drplqzy = (DropDownList)e.Item.FindControl("drplqzy1");
                drpds = (DropDownList)e.Item.FindControl("drpds1");
                drpjxj = (DropDownList)e.Item.FindControl("drpjxj1");
                lblksbh = (Label)e.Item.FindControl("lblksbh");
            }
            else
            {
                drplqfs = (DropDownList)e.Item.FindControl("drplqfs");
                drplqlb = (DropDownList)e.Item.FindControl("drplqlb");
                drplqzy = (DropDownList)e.Item.FindControl("drplqzy");
                drpds = (DropDownList)e.Item.FindControl("drpds");
                drpjxj = (DropDownList)e.Item.FindControl("drpjxj");
                lblksbh = (Label)e.Item.FindControl("lblksbh");
            }
            #endregion
            try
            {
                if (dgData.EditItemIndex >= 0)
                {
                    ksbh = lblksbh.Text;
                    lqlbm = drplqlb.SelectedValue;
                    lqfsm = drplqfs.SelectedValue;
                    dsbh = drpds.SelectedValue;
                    zydm = drplqzy.SelectedValue;
                    jxjlb = drpjxj.SelectedValue;

                    if (drplqfs.SelectedValue == "")
                    {
                        PageCtrl.ShowMessage(this, "请选择录取状态");
                        return;
                    }
                    else
                        //录取
                        if (drplqfs.SelectedValue == "1")
                        {
                            if (drplqlb.SelectedValue == "")
                            {
                                PageCtrl.ShowMessage(this, "请选择录取类别");
                                return;
                            }
                            if (drplqzy.SelectedValue == "")
                            {
                                PageCtrl.ShowMessage(this, "请选择录取专业!");
                                return;
                            }
                            // The advisor is checked by index because index 0 is always the
                            // placeholder inserted after binding.
                            if (drpds.SelectedIndex == 0)
                            {
                                PageCtrl.ShowMessage(this, "未指定导师!");
                                return;
                            }
                        }
                    // Uses the counts shown at the last bind. For example, lbllqrs 12 against
                    // lbljlzs 10 stops the save with a message.
                    if (int.Parse(this.lbllqrs.Text) > int.Parse(this.lbljlzs.Text))
                    {
                        PageCtrl.ShowMessage(this, "录取人数大于招生人数!");
                        return;
                    }

                    string strsql = "";
                    if (drplqfs.SelectedValue == "1")
                    {
                        // Delete and insert are sent to ExecuteSql as one batch, so the candidate
                        // keeps at most one zs_bs_lqb row. The new row gets lqbj '2', tjbj '1' and
                        // the department from drpyx.
                        strsql = " Delete from zs_bs_lqb where ksbh='" + SqlText(ksbh) + "' Insert into zs_bs_lqb ( ksbh,yxsm,zydm,dsbh,lqlbm,jxjlb,lqbj,tjbj,blzgnx,nlqpm,bz) ";
                        strsql += "select '" + SqlText(ksbh) + "','" + SqlText(this.drpyx.SelectedValue) + "','" + SqlText(zydm) + "',";
                        strsql += "'" + SqlText(dsbh) + "','" + SqlText(lqlbm) + "','" + SqlText(jxjlb) + "','2','1',null,null,null";
                    }
                    else
                       strsql = "Delete from zs_bs_lqb where ksbh='" + SqlText(ksbh) + "'";

                    new Comm().ExecuteSql(strsql);
                    binddata();
                }
            }
            catch
            {
                // Any exception in reading or saving, including an unparsable count label, ends up
                // here, and the row stays in edit mode.
                PageCtrl.ShowMessage(this, "未将对像引入实例！");
                return;
            }            
            
            // Leaving edit mode needs a rebind, because the grid renders the edit template only
            // during binding.
            dgData.EditItemIndex = -1;
            binddata();
        }

        /// <summary>
        /// Saves a row from its plain, non-edit controls with the same checks as the Update
        /// command. An admission is rewritten with tjbj '0'. Any other status deletes the zs_bs_lqb
        /// row and resets lqbj in zs_bbk to '0'. No exceptions are caught here.
        /// </summary>
        private void dgData_DeleteCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
        {
            DropDownList drplqfs;
            DropDownList drplqlb;
            DropDownList drplqzy;
            DropDownList drpds;
            DropDownList drpjxj;
            string ksbh;    //考生编号
            string lqlbm;   //录取类别码
            string lqfsm;   //录取方式
            string dsbh;    //导师编号
            string jxjlb;   //奖学金类别
            string zydm;    //专业代码
            Label lblksbh;
            drplqfs = (DropDownList)e.Item.FindControl("drplqfs");
            drplqlb = (DropDownList)e.Item.FindControl("drplqlb");
            drplqzy = (DropDownList)e.Item.FindControl("drplqzy");
            drpds = (DropDownList)e.Item.FindControl("drpds");
            drpjxj = (DropDownList)e.Item.FindControl("drpjxj");
            lblksbh = (Label)e.Item.FindControl("lblksbh");                   

            ksbh = lblksbh.Text;
            lqlbm = drplqlb.SelectedValue;
            lqfsm = drplqfs.SelectedValue;
            dsbh = drpds.SelectedValue;
            zydm = drplqzy.SelectedValue;
            jxjlb = drpjxj.SelectedValue;

            if (drplqfs.SelectedValue == "")
            {
                PageCtrl.ShowMessage(this, "请选择录取状态");
                return;
            }
            else
                //录取
                if (drplqfs.SelectedValue == "1")
                {
                    if (drplqlb.SelectedValue == "")
                    {
                        PageCtrl.ShowMessage(this, "请选择录取类别");
                        return;
                    }
                    if (drplqzy.SelectedValue == "")
                    {
                        PageCtrl.ShowMessage(this, "请选择录取专业!");
                        return;
                    }
                    if (drpds.SelectedIndex == 0)
                    {
                        PageCtrl.ShowMessage(this, "未指定导师!");
                        return;
                    }
                }
            // The limit check applies only when admitting, and >= blocks once the count has
            // reached the limit. For example, lbllqrs 10 with lbljlzs 10 is refused, while 9 with
            // 10 is allowed.
            if (drplqfs.SelectedValue == "1" && int.Parse(this.lbllqrs.Text) >= int.Parse(this.lbljlzs.Text))
            {
                PageCtrl.ShowMessage(this, "录取人不可以数大于招生人数!");
                return;
            }
            string strsql = "";
            if (drplqfs.SelectedValue == "1")
            {
                strsql = " Delete from zs_bs_lqb where ksbh='" + SqlText(ksbh) + "' Insert into zs_bs_lqb ( ksbh,yxsm,zydm,dsbh,lqlbm,jxjlb,lqbj,tjbj,blzgnx,nlqpm,bz) ";
                strsql += "select '" + SqlText(ksbh) + "','" + SqlText(this.drpyx.SelectedValue) + "','" + SqlText(zydm) + "',";
                strsql += "'" + SqlText(dsbh) + "','" + SqlText(lqlbm) + "','" + SqlText(jxjlb) + "','2','0',null,null,null";
            }
            else
                strsql = "Delete from zs_bs_lqb where ksbh='" + SqlText(ksbh) + "' update zs_bbk set lqbj='0' where ksbh='" + SqlText(ksbh) + "'";
            new Comm().ExecuteSql(strsql);
            binddata();   
        }

        /// <summary>
        /// Submits the department's decisions. It is reached only after the confirm dialog added in
        /// Page_Load and only while the button is visible and enabled.
        /// </summary>
        private void btntj_Click(object sender, System.EventArgs e)
        {            
            // Marks every zs_bs_lqb row of the selected department as lqbj '2' and tjbj '1',
            // including rows saved through the Delete command with tjbj '0'.
            string strsql = "update zs_bs_lqb set lqbj='2',tjbj='1' where yxsm='" + SqlText(this.drpyx.SelectedValue) + "' ";
            new Comm().ExecuteSql(strsql);
            // Turns off czzt on the login department's switch row, the row that Gnkfsz and
            // dgData_ItemDataBound find through lb+gndm. From then on the page opens read-only for
            // that department.
            new Comm().ExecuteSql("update zs_ss_zykfsz set czzt='0' where yxsh='" + Tools.IsNull(Session["Zsgl_LoginUserYx"], "").ToString() + "' and lb='B1' and gndm='bsnlqgl'");
            this.btntj.Enabled = false;
            binddata();
            PageCtrl.ShowMessage(this, "提交成功!");
            
        }

        private void drpcxfs_SelectedIndexChanged(object sender, EventArgs e)
        {
            binddata();
        }

        private static string SqlText(string value)
        {
            // Doubles single quotes for embedding inside a quoted SQL literal and maps null to an
            // empty string. For example, O'Neil becomes O''Neil.
            return value == null ? "" : value.Replace("'", "''");
        }

        private void dgData_EditCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
        {
            // Setting EditItemIndex only marks the row; rebinding is what renders its edit
            // template with the "1"-suffixed controls.
            dgData.EditItemIndex = e.Item.ItemIndex;
            binddata();
        }

        private void dgData_CancelCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
        {
            // -1 means no row is in edit mode; the rebind redraws every row with the item
            // template.
            dgData.EditItemIndex = -1;
            binddata();
        }

        private void drpksfs_SelectedIndexChanged(object sender, EventArgs e)
        {
            binddata();
        }

        /// <summary>
        /// Hands the current department, major and ksfs filters to the print page through nlqmd_*
        /// Session keys, then opens that page in a new browser window.
        /// </summary>
        private void cmdPint_Click(object sender, System.EventArgs e)
        {
            //1.设置页面打印参数与院系代码全局变量
            Session["nlqmd_yxsh_bs"] = this.drpyx.SelectedValue;
            // The department's display name is passed along with its code, taken from the selected
            // drpyx item.
            Session["nlqmd_yxmc_bs"] = this.drpyx.SelectedItem.Text;
            Session["nlqmd_zydm_bs"] = drpzy.SelectedValue;
            Session["nlqmd_ksfs_bs"] = drpksfs.SelectedValue;
            //2.打开打印页面                
            Page.RegisterStartupScript("1", "<script language=javascript>window.open('dynlqmd_print_bs.aspx')</script>");
        }
    }
}
