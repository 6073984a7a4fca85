/*
 * Lets a user enter first-round scores for one year and one subject, and stores them in
 * zs_ss_cscjtmp1. The first load fills the year list, then the subject list for that year, then a
 * grid of registered candidates with any score already stored. Changing the year rebuilds the
 * subject list before the grid. Paging and sort order are kept in session keys that BindData reads
 * on every rebind, so each grid event only updates a key and rebinds. Saving validates every row
 * on the page, replaces the stored rows for that year and subject, and writes a log row; the
 * rebind that follows locks the grid because rows now exist.
 */
namespace Web.Scores
{
    using System;
    using System.ComponentModel;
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
    /// <summary>
    /// Apart from its controls the page holds no state of its own; year, subject, page and sort
    /// carry across postbacks through the drop-downs and Session.
    /// </summary>
    public class ExamScoreEntryPage : System.Web.UI.Page
    {
        protected System.Web.UI.WebControls.HyperLink lnkExit;
        protected System.Web.UI.WebControls.ImageButton btnSearch;
        protected System.Web.UI.WebControls.DataGrid dgData;
        protected System.Web.UI.WebControls.LinkButton cmdsave;
        protected System.Web.UI.WebControls.CheckBox GvCheckBox;
        protected System.Web.UI.WebControls.Label RecordCountLabel;
        protected System.Web.UI.WebControls.DropDownList YearDropDown;
        protected System.Web.UI.WebControls.DropDownList SubjectDropDown;
        
        private void Page_Load(object sender, System.EventArgs e)
        {
            // Binding only on the first request keeps the user's selections on postback. The order
            // matters: the subject query reads the selected year, and the grid query reads both
            // year and subject.
            if(!this.Page.IsPostBack)
            {
                // Returning false from onclick cancels the link's postback, so declining the
                // dialog means nothing is saved.
                this.cmdsave.Attributes.Add("onclick", "return confirm('保存后不能修改，确定保存么?')");
                BindNd();
                BindYxKskm();
                BindData();
                
            }
            
        }
        private void BindYxKskm()
        {
            // Lists the selected year's subjects with kmlb '2', limited to codes that a candidate
            // of that year chose in any of the four code columns of zs_sbm; the union removes
            // duplicates across those columns.
            string sql="select kskmdm,kskmdm+' '+kskmmc as kskmmc from v_ss_kskm where nd='"+SqlText(this.YearDropDown.SelectedValue)+"'and kmlb='2'";
            sql+=" and kskmdm in(select distinct zzllm  kskmdm from zs_sbm where nd='"+SqlText(this.YearDropDown.SelectedValue)+"'";
            sql+=" union select  distinct wgym  kskmdm from zs_sbm where nd='"+SqlText(this.YearDropDown.SelectedValue)+"'";
            sql+="\tunion select distinct ywk1m  kskmdm from zs_sbm where nd='"+SqlText(this.YearDropDown.SelectedValue)+"' union select distinct ywk2m  kskmdm from zs_sbm where nd='"+SqlText(this.YearDropDown.SelectedValue)+"' ) order by kskmdm";
            this.SubjectDropDown.DataSource=new Admissions5.Component.Comm().GetList(sql);
            this.SubjectDropDown.DataValueField="kskmdm";
            this.SubjectDropDown.DataTextField="kskmmc";
            this.SubjectDropDown.DataBind();
            // The blank placeholder at index 0 keeps SelectedValue empty until a subject is
            // picked, and BindData and the search button both check for that.
            this.SubjectDropDown.Items.Insert(0,new ListItem("--请选择--",""));
        }
        private void BindNd()
        {
            // Years come from both zs_sbm and zs_dwxx in descending order, so the first item,
            // which is selected by default, is the highest year.
            this.YearDropDown.DataSource=new Admissions5.Component.Comm().GetList("select distinct nd from zs_sbm union select zsnd from zs_dwxx order by nd desc").Tables[0].DefaultView;
            this.YearDropDown.DataTextField="nd";
            this.YearDropDown.DataValueField="nd";
            this.YearDropDown.DataBind();
        }
        private void BindData()
        {
            int i;
            string sql="";
            TextBox txtcj=null;
            DataSet ds;
            // The cj subquery matches on the concatenation nd+ksbh+kskmdm: year 'Y', candidate
            // '001' and subject '101' give the key 'Y001101'. It yields null when no score is
            // stored.
            sql="select ksbh,xm,cj=(select cj from zs_ss_cscjtmp1 where nd+ksbh+kskmdm='";
            sql+=SqlText(this.YearDropDown.SelectedValue)+ "'+a.ksbh+'";
            sql+=SqlText(this.SubjectDropDown.SelectedValue)+"' )";
            sql+="  from  zs_sbm a where 1=1 and a.nd='"+SqlText(this.YearDropDown.SelectedValue)+"'";
            // A candidate is listed if the selected subject is any one of their four chosen codes.
            sql+=" and (a.ywk1m='"+SqlText(this.SubjectDropDown.SelectedValue)+"' or a.ywk2m='"+SqlText(this.SubjectDropDown.SelectedValue)+"' or a.zzllm='"+SqlText(this.SubjectDropDown.SelectedValue)+"' or a.wgym='"+SqlText(this.SubjectDropDown.SelectedValue)+"')";
            // Candidates whose final score for this subject in zs_ss_cscj is -1 or -2 are left
            // out, and so are those with ksfsm '22'.
            sql+=" and a.ksbh  not in(select ksbh from zs_ss_cscj where (nd+ksbh+kskmdm)='"+SqlText(this.YearDropDown.SelectedValue)+"'+a.ksbh+'";
            sql+=SqlText(this.SubjectDropDown.SelectedValue)+"' and (cj='-1' or cj='-2')) ";
            sql+=" and  a.ksfsm<>'22' order by a.ksbh ";
            ds=new Admissions5.Component.Comm().GetList(sql);
            
                this.dgData.PageSize =15;
                // Sort and page are read from Session so they survive rebinds. The stored page is
                // 1-based, hence the minus one: a stored 3 shows grid page index 2.
                ds.Tables[0].DefaultView.Sort=Tools.IsNull(Session["Sortcscjlrtmp1_ss"],"").ToString();
                this.dgData.CurrentPageIndex=int.Parse(Tools.IsNull(Session["Pagecscjlrtmp1_ss"], "1").ToString())-1;
                this.dgData.DataSource=ds.Tables[0].DefaultView;
                // DataBind throws when CurrentPageIndex lies past the last page, for example after
                // the list has shrunk; the retry shows the last page instead.
                try
                {
                    this.dgData.DataBind();
                }
                catch
                {
                    this.dgData.CurrentPageIndex=this.dgData.PageCount -1;
                    this.dgData.DataBind();
                }
                // Items holds only the rows of the current page, so this shows at most 15 and not
                // the full result count.
                this.RecordCountLabel.Text="列表记录总数："+this.dgData.Items.Count.ToString();
                // Any stored row for this year and subject locks the page, disabling the save
                // button and every score box. Otherwise save is enabled only when a subject is
                // selected.
                if(int.Parse(new Admissions5.Component.Comm().ExecuteScalar("select count(*) from zs_ss_cscjtmp1 where nd='"+SqlText(this.YearDropDown.SelectedValue)+"' and kskmdm='"+SqlText(this.SubjectDropDown.SelectedValue)+"'"))>0)
                {
                    this.cmdsave.Enabled=false;
                    this.dgData.Enabled =false;
                    for(i=0;i<this.dgData.Items.Count;i++)
                    {
                        // Every item template must contain a TextBox with ID txtCJ, because the
                        // cast result is used without a null check.
                        txtcj =(TextBox) this.dgData.Items[i].FindControl("txtCJ");
                        txtcj.Enabled=false;
                    }
                }
                else
                {
                    if(this.SubjectDropDown.SelectedValue!="")
                    this.cmdsave.Enabled=true;
                    else
                        this.cmdsave.Enabled=false;
                    this.dgData.Enabled =true;
                    for(i=0;i<this.dgData.Items.Count;i++)
                    {
                        txtcj =(TextBox) this.dgData.Items[i].FindControl("txtCJ");
                        txtcj.Enabled=true;
                    }
                }
                            
        }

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
            this.SubjectDropDown.SelectedIndexChanged += new System.EventHandler(this.drpkskm_SelectedIndexChanged);
            this.btnSearch.Click += new System.Web.UI.ImageClickEventHandler(this.btnSearch_Click);
            this.cmdsave.Click += new System.EventHandler(this.cmdsave_Click);
            this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
            this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
            this.dgData.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.dgData_SortCommand);
            this.dgData.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemDataBound);
            this.Load += new System.EventHandler(this.Page_Load);

        }
		#endregion

        private void dgData_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
        {
            TextBox txtcj=(TextBox)e.Item.FindControl("txtCJ");
            // Rewrites the key code of Enter (13) to that of Tab (9). The null check skips items
            // that have no score box, such as the header.
            if(txtcj!=null)
                txtcj.Attributes.Add("Onkeydown","if(event.keyCode==13){ event.keyCode=9}");
        }

        private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
        {
            // Header, footer and pager items have ItemIndex -1, so only data rows get the hover
            // colours.
            if(e.Item.ItemIndex >=0)
            {
                e.Item.Attributes.Add("onMouseOver", "javascript:this.bgColor='#C7F8AE';");
                e.Item.Attributes.Add("onMouseOut", "javascript:this.bgColor='#ffffff';");
            }
        }

        private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
        {
            // The DataGrid's NewPageIndex is 0-based; one is added so the session holds the
            // 1-based number that BindData expects.
            Session["Pagecscjlrtmp1_ss"]=e.NewPageIndex+1;
            this.BindData();
        }

        private void btnSearch_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            // A search needs a subject. Without one, only a message is shown and the grid is left
            // as it is.
            if(this.SubjectDropDown.SelectedValue=="")
                Admissions5.SystemFramework.PageCtrl.ShowMessage(this,"请选择考试科目");
            else
                this.BindData();
        }
        private void pager_PageChanged(object src, Wuqi.Webdiyer.PageChangedEventArgs e)
        {
            Session["Pagecscjlrtmp1_ss"]=e.NewPageIndex;
            this.BindData();
             
        }

        private void dgData_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
        {
            for(int i=0;i<this.dgData.Columns.Count;i++)
            {
                // Every header first loses any arrow image, so only the clicked column ends up
                // showing one.
                this.dgData.Columns[i].HeaderText=this.dgData.Columns[i].HeaderText.Replace("<img src='../images/down_arrow.gif' border=0>","").Replace("<img src='../images/up_arrow.gif' border=0>","");
               
            }
            // The sort toggles. A stored "ksbh" clicked again becomes "ksbh desc" with a down
            // arrow. A further click compares "ksbh desc" with "ksbh", takes the else branch and
            // resets to ascending with an up arrow.
            if(Tools.IsNull(Session["Sortcscjlrtmp1_ss"],"").ToString()==e.SortExpression)
            {
                Session["Sortcscjlrtmp1_ss"]=Session["Sortcscjlrtmp1_ss"]+" desc";
                for(int i=0;i<this.dgData.Columns.Count;i++)
                {
                    if(this.dgData.Columns[i].SortExpression==e.SortExpression)
                    {
                        this.dgData.Columns[i].HeaderText=this.dgData.Columns[i].HeaderText+"<img src='../images/down_arrow.gif' border=0>";
                        break;
                    }
                }
            }
            else
            {
                Session["Sortcscjlrtmp1_ss"]=e.SortExpression;
                for(int i=0;i<this.dgData.Columns.Count;i++)
                {
                    if(this.dgData.Columns[i].SortExpression==e.SortExpression)
                    {
                        this.dgData.Columns[i].HeaderText=this.dgData.Columns[i].HeaderText+"<img src='../images/up_arrow.gif' border=0>";
                        break;
                    }
                }
            }
            this.BindData();
        }

        

        /// <summary>
        /// Saves only the rows on the current grid page.
        /// </summary>
        private void cmdsave_Click(object sender, System.EventArgs e)
        {
            int i;
            string sqlcmd="";
            string sqllog;
            TextBox txtcj=null;
            Comm comm=new Comm();
            string kskm;
            // mfz comes back as a string. An empty result becomes "0", and then any score above
            // zero is rejected as over the full mark.
            kskm=comm.ExecuteScalar("select mfz from v_ss_kskm where nd='"+SqlText(this.YearDropDown.SelectedValue)+"'and kskmdm='"+SqlText(this.SubjectDropDown.SelectedValue)+"'");
            if(kskm=="")kskm="0";
            // Every row is checked before anything is deleted, so a bad entry leaves saved scores untouched.
            for(i=0;i<this.dgData.Items.Count;i++)
            {
                txtcj=(TextBox) this.dgData.Items[i].FindControl("txtCJ");
                // A blank box or "-6" both mean no score and skip the checks. Text that fails to
                // parse becomes -1, so it is reported the same way as a negative value.
                if(txtcj.Text==""||txtcj.Text=="-6")continue;
                decimal cj;
                try
                {
                    cj=decimal.Parse(txtcj.Text);
                }
                catch
                {
                    cj=-1;
                }
                if(cj<0)
                {
                    Admissions5.SystemFramework.PageCtrl.ShowMessage(this,"输入非法值，请重新输入！");
                    return;
                }
                // With a full mark of 100, "85.5" passes, "120" stops the save with the candidate
                // number from the first cell, and "abc" stops it with the illegal-value message.
                if(cj>decimal.Parse(kskm.ToString()))
                {
                    Admissions5.SystemFramework.PageCtrl.ShowMessage(this,this.dgData.Items[i].Cells[0].Text+"录入的成绩超过该科目的满分值！");
                    return;
                }
            }
            // Deletes every row for this year and subject before inserting, so afterwards only the
            // rows of the current page remain.
            sqlcmd="delete from zs_ss_cscjtmp1  where  nd='"+SqlText(this.YearDropDown.SelectedValue)+"' and kskmdm='"+SqlText(this.SubjectDropDown.SelectedValue)+"'";
            new Admissions5.Component.Comm().ExecuteSql(sqlcmd);
            for(i=0;i<this.dgData.Items.Count;i++)
            {
                txtcj=(TextBox) this.dgData.Items[i].FindControl("txtCJ");
                // Blank text is turned into "-6" here and cleared again at the insert below, so
                // blank and "-6" are both stored as a null score.
                if(txtcj.Text==""||txtcj.Text=="-6")txtcj.Text="-6";
                else if(decimal.Parse(txtcj.Text)<0)
                {   
                    Admissions5.SystemFramework.PageCtrl.ShowMessage(this,"输入非法值，请重新输入！");
                    return;
                }
                if(decimal.Parse(txtcj.Text)>decimal.Parse(kskm.ToString()))
                {
                    Admissions5.SystemFramework.PageCtrl.ShowMessage(this,this.dgData.Items[i].Cells[0].Text+"录入的成绩超过该科目的满分值！");
                    return;
                    
                }
                        
                if(txtcj.Text=="-6")
                    {
                        txtcj.Text="";
                        // dydm is looked up from v_ss_kskm by subject and year, and bz is always
                        // null.
                        sqlcmd="insert into zs_ss_cscjtmp1(nd,ksbh,dydm,kskmdm,cj,bz) "
                           + "select '"+SqlText(this.YearDropDown.SelectedValue)+"','"+SqlText(this.dgData.Items[i].Cells[0].Text)+"',dydm=(select dydm from v_ss_kskm where kskmdm='"+SqlText(this.SubjectDropDown.SelectedValue)+"'" 
                           + " and nd='" + SqlText(this.YearDropDown.SelectedValue)+ "'),'"+SqlText(this.SubjectDropDown.SelectedValue)+"',null,null";
                             
                    }
                    else
                    {
                        sqlcmd="insert into zs_ss_cscjtmp1(nd,ksbh,dydm,kskmdm,cj,bz) "
                          + "select '"+SqlText(this.YearDropDown.SelectedValue)+"','"+SqlText(this.dgData.Items[i].Cells[0].Text)+"',dydm=(select dydm from v_ss_kskm where kskmdm='"+SqlText(this.SubjectDropDown.SelectedValue)+"'"
                          + " and nd='" + SqlText(this.YearDropDown.SelectedValue)+ "'),'"+SqlText(this.SubjectDropDown.SelectedValue)+"',"+decimal.Parse(txtcj.Text)+",null";

                    }
                new Admissions5.Component.Comm().ExecuteSql(sqlcmd);

            }
            // The log row records the year, the login user id and name, the subject, the current
            // time and the fixed value '1'. Both session keys must be set, because ToString on a
            // missing entry throws.
            sqllog="insert into zs_cjlr_log select '"+SqlText(this.YearDropDown.SelectedValue)+"','"+SqlText(Session["Zsgl_LoginUserId"].ToString())+"','"+SqlText(Session["Zsgl_LoginUserName"].ToString())+"'";
            sqllog+=",'"+SqlText(this.SubjectDropDown.SelectedValue)+"','"+DateTime.Now+"','1',null";
            new Admissions5.Component.Comm().ExecuteSql(sqllog);
            PageCtrl.ShowMessage(this,"保存成功！");
            // The rebind finds the rows just inserted and so disables the grid and the save
            // button.
            BindData();
        }

        private void drpkskm_SelectedIndexChanged(object sender, System.EventArgs e)
        {
                this.BindData();
        }

        private void drpnd_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // Subjects depend on the year, so the list is rebuilt first and falls back to the
            // placeholder before the grid is rebound.
            this.BindYxKskm();
            this.BindData();
        }

        private static string SqlText(string value)
        {
            // Doubles each single quote so the value stays inside a quoted SQL literal, e.g. a'b
            // becomes a''b. A null value is returned as null.
            return value==null?null:value.Replace("'","''");
        }

    }
	
}
