/*
 * Lists applicants in zs_tmsxxb whose sqshzt is '2', filtered by the drop-downs, radios and search
 * box, and saves interview time, place and notes into zs_tmsmstz for the rows ticked in dgData. On
 * the first request BindDrop fills the year, college and major lists, in that order, because each
 * query reads the previous list's selection; then BindData runs the search. Every filter, sort,
 * paging and publish action ends in BindData. BindData also stores the result set and a title in
 * Session for the fbmstzPint print page. Sort order is kept in Session["Sortqxxfbms_ss"], so it
 * survives postbacks.
 */
using System;
using System.Data;
using System.ComponentModel;
using System.Data.SqlClient;
using System.Security.Cryptography;
using System.Web;
using System.Web.SessionState;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls.WebParts;
using Infragistics.WebUI.WebDataInput;
using Admissions5;
using Admissions5.Component;
using Admissions5.SystemFramework;


namespace Web.Tmsgl
{
    public class PublishInterviewPage : System.Web.UI.Page
    {
        
        protected global::System.Web.UI.WebControls.DataGrid dgData;
        protected global::System.Web.UI.HtmlControls.HtmlInputImage Image3;
        protected global::System.Web.UI.WebControls.LinkButton cmdRefresh;
        protected global::System.Web.UI.HtmlControls.HtmlInputImage Image2;
        protected global::System.Web.UI.WebControls.TextBox WrittenTotalScore; 
        protected global::System.Web.UI.WebControls.TextBox WrittenStudentCount; 
        protected global::System.Web.UI.WebControls.TextBox InterviewTotalScore; 
        protected global::System.Web.UI.WebControls.TextBox InterviewStudentCount; 
        protected global::System.Web.UI.WebControls.TextBox AdmissionScore; 
        protected global::System.Web.UI.WebControls.TextBox ExamTotalScoreFilter; 
        protected global::System.Web.UI.WebControls.TextBox ExamStudentCount; 
        protected global::System.Web.UI.WebControls.TextBox ExamScore; 
        protected global::System.Web.UI.WebControls.TextBox ExamStudentNumber; 
        protected global::System.Web.UI.WebControls.TextBox TotalStudentCount; 
        protected global::System.Web.UI.WebControls.TextBox BonusScore; 
        protected global::System.Web.UI.WebControls.TextBox TotalStudents; 
        protected global::System.Web.UI.WebControls.TextBox Remark; 
        protected global::System.Web.UI.WebControls.Button btnGx; 
        protected global::System.Web.UI.WebControls.TextBox TotalScore; 
        protected global::System.Web.UI.WebControls.RadioButton FilterAllRadio; 
        protected global::System.Web.UI.WebControls.RadioButton FilterOtherRadio; 
        protected global::System.Web.UI.WebControls.CheckBox IsInterviewCheckBox; 
        protected global::System.Web.UI.WebControls.DropDownList ExamTypeDrop;
        protected global::System.Web.UI.HtmlControls.HtmlInputImage Image1;
        protected global::System.Web.UI.WebControls.DropDownList YearDrop;
        protected global::System.Web.UI.WebControls.DropDownList CollegeDrop;
        protected global::System.Web.UI.WebControls.DropDownList MajorDrop;
        protected global::System.Web.UI.WebControls.DropDownList SourceDrop;
        protected global::System.Web.UI.WebControls.TextBox ExamNumberBox; 
        protected global::System.Web.UI.WebControls.RadioButton UnpublishedRadio;
        protected global::System.Web.UI.WebControls.RadioButton PublishedRadio;
        protected global::System.Web.UI.WebControls.Label RecordCountLabel;
        protected global::System.Web.UI.WebControls.LinkButton cmdPint;
        protected System.Web.UI.WebControls.HyperLink lnkExit;
        protected global::System.Web.UI.WebControls.TextBox InterviewTimeBox; 
        protected global::System.Web.UI.WebControls.TextBox InterviewPlaceBox;
        protected global::FreeTextBoxControls.FreeTextBox txtContext;
        protected global::Infragistics.WebUI.WebDataInput.WebDateTimeEdit BirthDateEdit;

        /// <summary>
        /// Lists and grid are filled only on the first request; on postbacks the controls keep
        /// their state and the event handlers call BindData themselves.
        /// </summary>
        private void Page_Load(object sender, System.EventArgs e)
        {
            // 在此处放置用户代码以初始化页面
            if (!Page.IsPostBack)
            {
                BindDrop();
                BindData(); 
            }
        }
        #region 绑定下拉列表
        /// <summary>
        /// 绑定下拉菜单
        /// </summary>
        private void BindDrop()
        { 
            // The order matters: BindYx filters colleges by the selected year, and BindZy filters
            // majors by the selected year and college.
            BindNd();
            BindYx();
            BindZy();
        }   
        /// <summary>
        /// 绑定年度
        /// </summary>
        private void BindNd()
        {
             
            // Years come from both tables, merged by the union and sorted newest first, so the
            // newest year is selected by default and drives the college and major queries.
            YearDrop.DataSource = new Admissions5.Component.Comm().GetList("select distinct nd from zs_sbm union select zsnd from zs_dwxx order by nd desc").Tables[0].DefaultView;
            YearDrop.DataTextField = "nd";
            YearDrop.DataValueField = "nd";
            YearDrop.DataBind();
        }
        private void BindYx()
        {
            // Session["Zsgl_LoginUserYx"] must be present here, since ToString is called on it
            // directly. A non-empty value limits the list to colleges matching it with LIKE.
            if (Session["Zsgl_LoginUserYx"].ToString() != "")
            {
                CollegeDrop.DataSource = new Admissions5.Component.Comm().GetList("select * from zs_ss_yxsh where yxsh like '" + Session["Zsgl_LoginUserYx"].ToString() + "' and nd='" + Tools.SafeSql(YearDrop.SelectedValue) + "' order by yxsh").Tables[0].DefaultView;
                CollegeDrop.DataTextField = "yxmc";
                CollegeDrop.DataValueField = "yxsh";
                CollegeDrop.DataBind();
            }
            else //不是院系登录
            {
                CollegeDrop.DataSource = new Admissions5.Component.Comm().GetList("select * from zs_ss_yxsh where nd='" + Tools.SafeSql(YearDrop.SelectedValue) + "' order by yxsh").Tables[0].DefaultView;
                CollegeDrop.DataTextField = "yxmc";
                CollegeDrop.DataValueField = "yxsh";
                CollegeDrop.DataBind();
            }
            // Only unrestricted users get the blank "--请选择--" entry. With its empty value,
            // BindData applies no college filter; restricted users always have their own college
            // selected.
            if (Session["Zsgl_LoginUserYx"].ToString() == "") CollegeDrop.Items.Insert(0, new ListItem("--请选择--", ""));
        }
        private void BindZy()
        {
            MajorDrop.DataSource = new Admissions5.Component.Comm().GetList("select zydm,zymc from zs_ss_zydm where nd='" + Tools.SafeSql(YearDrop.SelectedValue) + "' and yxsh='" + Tools.SafeSql(CollegeDrop.SelectedValue) + "' order by zydm").Tables[0].DefaultView;
            MajorDrop.DataTextField = "zymc";
            MajorDrop.DataValueField = "zydm";
            MajorDrop.DataBind();
            // The blank first entry means "any major", because BindData skips the mszy filter when
            // the selected value is empty.
            MajorDrop.Items.Insert(0, new ListItem("--请选择--", ""));
        }
        #endregion

        /// <summary>
        /// 绑定数据库
        /// </summary>
        private void BindData()
        {
            // The sqbh column is turned into an HTML link that opens djxxView.aspx for the
            // applicant, so the raw value is selected again as sqbh1. The print page reads sqbh1.
            string strSql = "select id,'<a href=# onclick=javascript:window.open(''djxxView.aspx?sqbh='+a.sqbh+'&Action=view'','''','''') >'";
            strSql += "+a.sqbh+'</a>'  sqbh,a.sqbh sqbh1,xm,byyx=(select yxmc from dm_gdyxdw where yxdm=a.byyx),cclb=(select gxxz from dm_xxfl where dwdm=a.byyx),";
            // When tjbj is '0', the applied college and major come from sqyxsh and sqzydm;
            // otherwise they come from tjyx and tjzy. All lookups use the year in zs_dwxx.
            strSql += "byzy,case when isnull(tjbj,'0')='0' then (select yxmc from zs_ss_yxsh where nd=(select zsnd from zs_dwxx) and yxsh=a.sqyxsh) else";
            strSql += " (select yxmc from zs_ss_yxsh where nd=(select zsnd from zs_dwxx) and yxsh=a.tjyx) end sqyx,";
            strSql += " case when isnull(tjbj,'0')='0' then (select zymc from zs_ss_zydm where nd=(select zsnd from zs_dwxx) and zydm=a.sqzydm and yxsh=a.sqyxsh)";
            strSql += " else (select zymc from zs_ss_zydm where nd=(select zsnd from zs_dwxx) and zydm=a.tjzy and yxsh=a.tjyx) end sqzy,";
            strSql += "mszy=(select top 1 zymc from zs_ss_zydm where nd=(select zsnd from zs_dwxx) and zydm=a.mszy),";
            // Maps each sqshzt code, including negative ones, to a status text; null is treated as
            // '0'.
            strSql += "case when isnull(sqshzt,'0')='0' then '招办等待考生书面申请材料' when isnull(sqshzt,'0')='1' then '申请信息招办审核合格递交院系审核' when isnull(sqshzt,'0')='-1' then '申请信息招办审核不合格谢谢申请'";
            strSql += " when isnull(sqshzt,'0')='2' then '己被院系拟面试等待招办确认' when isnull(sqshzt,'0')='-2' then '申请信息院系审核不合格退回招办'";
            strSql += " when isnull(sqshzt,'0')='3' then '招办己确认面试资格' when isnull(sqshzt,'0')='-3' then '申请信息院系审核不合格条件不符合谢谢申请'";
            strSql += " when isnull(sqshzt,'0')='4' then '己被院系拟录取等待招办确认' when isnull(sqshzt,'0')='-4' then '面试不合格退回招办'  when isnull(sqshzt,'0')='5' then '招办确认拟录取' when isnull(sqshzt,'0')='-5' then '条件不符合谢谢申请' end status";
            // The *= operator is the old SQL Server left outer join, so applicants with no
            // zs_tmsmstz row still appear, with null mssj, msdz and sm.
            strSql += ",b.mssj,b.msdz,b.sm from zs_tmsxxb a,zs_tmsmstz b where a.sqbh*=b.sqbh and isnull(sqshzt,'0')>='2'";
            if (CollegeDrop.SelectedValue!="")
            { 
                // The college filter checks whichever of sqyxsh or tjyx applies to the row,
                // matching the same tjbj rule used for the displayed college.
                strSql += " and ((a.sqyxsh='" + Tools.SafeSql(CollegeDrop.SelectedValue) + "' and isnull(a.tjbj,'0')='0') or (a.tjyx='" + Tools.SafeSql(CollegeDrop.SelectedValue) + "' and isnull(a.tjbj,'0')='1'))";
            }
            if (MajorDrop.SelectedValue != "") strSql += " and a.mszy='" + Tools.SafeSql(MajorDrop.SelectedValue) + "'";
            //面试习况
            if (PublishedRadio.Checked)
                strSql += " and isnull(sqshzt,'0')='2' and a.sqbh in(select sqbh from zs_tmsmstz)";
            else
                strSql += " and isnull(sqshzt,'0')='2' and a.sqbh not in(select sqbh from zs_tmsmstz)";
            //考生来源
            if (SourceDrop.SelectedValue != "2")
                if(SourceDrop.SelectedValue == "1") strSql += " and byyx in(select distinct dwdm From zs_dwxx)";
                else strSql += " and byyx not in (select distinct dwdm From zs_dwxx)";

            if (ExamNumberBox.Text.Trim() != "")
            {
                // The same text is matched as a substring of either sqbh or xm.
                strSql += " and (a.sqbh like '%" + Tools.SafeSql(ExamNumberBox.Text) + "%' or a.xm like '%" + Tools.SafeSql(ExamNumberBox.Text) + "%')";
            }
             strSql += " order by b.mssj,a.mszy,a.sqbh";
            
            DataSet ds=new Admissions5.Component.Comm().GetList(strSql);
            // Stored for fbmstzPint, which reads this DataSet and title and then removes them, so
            // printing reflects the last search run here.
            Session["fbmstz_DataSet"] = ds;
            RecordCountLabel.Text = "记录总数:(<font color=red>"+ds.Tables[0].Rows.Count+"</font>记录)";
            if (CollegeDrop.SelectedValue != "")
                Session["fbmstz_yx"] = CollegeDrop.SelectedItem.Text+"拟面试考生一览表";
            else 
                Session["fbmstz_yx"] = "样例学院拟面试考生一览表";
            // An empty session value leaves the view in the SQL order (mssj, mszy, sqbh); a value
            // such as "xm desc" overrides it.
            ds.Tables[0].DefaultView.Sort = Tools.IsNull(Session["Sortqxxfbms_ss"], "").ToString();
            dgData.DataSource = ds.Tables[0].DefaultView;
            try
            {
                // Binding throws when the current page index is beyond the new result. Example:
                // the grid shows the fifth page and a narrower filter leaves two pages. The catch
                // moves to the last page and binds again.
                dgData.DataBind();
            }
            catch
            {
                dgData.CurrentPageIndex = dgData.PageCount - 1;
                dgData.DataBind();
            }
            if (UnpublishedRadio.Checked)
            {
                // Columns 8 to 10 and the print link are shown only for published rows, since
                // unpublished rows have no notice values to show.
                dgData.Columns[8].Visible = false;
                dgData.Columns[9].Visible = false;
                dgData.Columns[10].Visible = false;
                cmdPint.Visible = false;
            }
            else
            {
                dgData.Columns[8].Visible = true;
                dgData.Columns[9].Visible = true;
                dgData.Columns[10].Visible = true;
                cmdPint.Visible = true;
            }
            
        }
        public string GetHtmlDecode(string sValue)
        {
            // Used by the grid markup to show sm, which is saved HTML-encoded by
            // Image1_ServerClick.
            return Server.HtmlDecode(sValue).ToString();
        }


        private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
        {
            // Header, footer and pager items have a negative ItemIndex, so only data rows get the
            // hover highlight.
            if (e.Item.ItemIndex >= 0)
            {
                e.Item.Attributes.Add("onMouseOver", "javascript:this.bgColor='#CBD5FF';");
                e.Item.Attributes.Add("onMouseOut", "javascript:this.bgColor='#ffffff';");
            }
        }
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
            this.UnpublishedRadio.CheckedChanged += new System.EventHandler(this.rdowfb_CheckedChanged);
            this.PublishedRadio.CheckedChanged += new System.EventHandler(this.rdoyfb_CheckedChanged);
            this.Image3.ServerClick += new System.Web.UI.ImageClickEventHandler(this.Image3_ServerClick);
            this.Image1.ServerClick += new System.Web.UI.ImageClickEventHandler(this.Image1_ServerClick);
            this.cmdRefresh.Click += new System.EventHandler(this.cmdRefresh_Click);
            this.Load += new System.EventHandler(this.Page_Load);

        } 

        /// <summary>
        /// 分页--页码改变事件
        /// </summary>
        /// <param name="source"></param>
        /// <param name="e"></param>
        private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
        {
            // The grid page index is set directly before rebinding; the session copy is only
            // written here.
            Session["Pagsqxxfbms_ss"] = e.NewPageIndex;
            dgData.CurrentPageIndex = e.NewPageIndex;
            BindData();
        }

        private void cmdRefresh_Click(object sender, System.EventArgs e)
        {
            // Sends a script that reloads the page by path alone, so the next request is not a
            // postback and Page_Load resets every filter and the grid.
            Response.Write("<script>location.href='" + Request.CurrentExecutionFilePath + "'</script>");
        }

        private void Image3_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
        {            
            BindData();
        }

        private void drpyx_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // Majors depend on the selected college, so they are rebound before the grid is
            // searched again.
            BindZy(); 
            BindData(); 
        }

        private void drpzy_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            BindData();
        }

        private void dgData_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
        { 
            //清除名头所有图标
            for (int i = 0; i < dgData.Columns.Count; i++)
            {  
                // Arrow images from an earlier sort are removed from every header first, so at
                // most one column shows an arrow.
                dgData.Columns[i].HeaderText = dgData.Columns[i].HeaderText.Replace("<img src='../images/down_arrow.gif' border=0>", "").Replace("<img src='../images/up_arrow.gif' border=0>", "");
            } 
 
            // Repeating the same column toggles the direction. For column "xm" the session goes
            // from "xm" to "xm desc". A third click compares "xm desc" with "xm", finds no match,
            // and resets to "xm" ascending.
            if (Tools.IsNull(Session["Sortqxxfbms_ss"], "").ToString() == e.SortExpression)
            {
                Session["Sortqxxfbms_ss"] = Session["Sortqxxfbms_ss"] + " desc";
                //逆排序                
                for (int i = 0; i < dgData.Columns.Count; i++)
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
                Session["Sortqxxfbms_ss"] = e.SortExpression;
                //正序  
                for (int i = 0; i < dgData.Columns.Count; i++)
                {
                    if (dgData.Columns[i].SortExpression == e.SortExpression)
                    {
                        dgData.Columns[i].HeaderText = dgData.Columns[i].HeaderText + "<img src='../images/up_arrow.gif' border=0>";
                        break;
                    }
                } 
            }

            BindData();
        }

        private void Image1_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
        {            
            //得到所有选择的学生的申请编号
            string stmp="";
            // GetChkID returns comma-separated values. When it is empty, Split yields one empty
            // element, but the method returns before using it.
            stmp=GetChkID();
            string[] sArray = stmp.Split(','); 
            if (stmp == "")
            {
                Response.Write("<SCRIPT>alert('请选择学生!')</SCRIPT>");
                return;
            }

            // Every selected applicant is checked before anything is written, so one row whose
            // msbj is '1' stops the whole batch with no partial update.
            for (int i = 0; i < sArray.Length; i++)
            {//判断面试是否己经确认
                if (new Admissions5.Component.Comm().ExecuteScalar("select count(sqbh) from zs_tmsxxb where sqbh='" + Tools.SafeSql(sArray[i].ToString()) + "' and isnull(msbj,'0')='1'").ToString() != "0")
                {
                    PageCtrl.ShowMessage(this, "申请编号为:" + sArray[i].ToString() + "的学生面试己确认不可以修改通知信息!");
                    return ;
                }
            }
            //开始进行修改
            for (int i = 0; i < sArray.Length; i++)
            { 
                // Each applicant has at most one notice row: an existing row is updated, otherwise
                // one is inserted, with null in its last column.
                if (new Admissions5.Component.Comm().ExecuteScalar("select count(sqbh) from zs_tmsmstz where sqbh='" + Tools.SafeSql(sArray[i].ToString()) + "'").ToString() != "0")
                {
                    new Admissions5.Component.Comm().ExecuteSql("UpDate zs_tmsmstz set mssj='" + Tools.SafeSql(Tools.StringToAlert(InterviewTimeBox.Text)) + "',msdz='" + Tools.SafeSql(InterviewPlaceBox.Text) + "',sm='" + Tools.SafeSql(Server.HtmlEncode(txtContext.Text)) + "' where sqbh='" + Tools.SafeSql(sArray[i].ToString()) + "'");
                }
                else
                {
                    new Admissions5.Component.Comm().ExecuteSql("Insert Into zs_tmsmstz select '" + Tools.SafeSql(sArray[i].ToString()) + "','" + Tools.SafeSql(InterviewTimeBox.Text) + "','" + Tools.SafeSql(InterviewPlaceBox.Text) + "','" + Tools.SafeSql(Server.HtmlEncode(txtContext.Text)) + "',null");
                }
                
            }
            // Rebinding after saving moves the published rows out of the unpublished view, or
            // refreshes their shown values.
            BindData();
            PageCtrl.ShowMessage(this,"发布成功!");
        }

        private void cmdPint_Click(object sender, System.EventArgs e)
        {
            // BindData runs first so the session holds the current results when the print window
            // opens fbmstzPint.
            BindData(); 
            this.Page.RegisterStartupScript("1", "<script language=javascript>window.open('fbmstzPint.aspx')</script>");
        }
        private string GetChkID()
        {
            int i = 0;
            string stu = "";
            for (i = 0; i < dgData.Items.Count; i++)
            {
                DataGridItem item = this.dgData.Items[i];
                CheckBox chkSel = (CheckBox)item.FindControl("chkSel");
                if (chkSel.Checked == true)
                {
                    // Cell 3 of a ticked row is taken as its sqbh, which Image1_ServerClick uses
                    // in its queries. The trailing comma is trimmed below.
                    stu += item.Cells[3].Text + ",";
                }
            }
            if (stu != "")
            {
                stu = stu.Substring(0, stu.Length - 1);
            }
            return stu;
        }
        #region 发布状态处理
        private void rdoyfb_CheckedChanged(object sender, System.EventArgs e)
        {
            BindData();
        }

        private void rdowfb_CheckedChanged(object sender, System.EventArgs e)
        {
            BindData();
        }
        #endregion

    }
}
