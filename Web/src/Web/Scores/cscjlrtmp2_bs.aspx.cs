/*
 * Lets a user enter makeup exam scores for the current term, defined by the zs_bszsbmsz row with
 * currentxq '1', and stores them in zs_bs_cscjtmp2. The first load fills only the subject list;
 * the grid appears once a subject is chosen or a search runs. The grid and an AspNetPager both
 * show 100 rows per page and share one session page key, and the sort order sits in another
 * session key that each rebind reads. Saving walks the rows of the current page and replaces each
 * candidate's score one at a time.
 */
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
namespace Web.Scores
{
    public class MakeupScoreEntryPage : System.Web.UI.Page
    {
        protected System.Web.UI.WebControls.HyperLink lnkExit;
        protected System.Web.UI.WebControls.ImageButton btnSearch;
        protected System.Web.UI.WebControls.DataGrid dgData;
        protected System.Web.UI.WebControls.LinkButton cmdsave;
        protected System.Web.UI.WebControls.CheckBox GvCheckBox;
        protected System.Web.UI.WebControls.Label RecordCountLabel;
        protected Wuqi.Webdiyer.AspNetPager pager;
        protected System.Web.UI.WebControls.DropDownList SubjectDropDown;
        
        private void Page_Load(object sender, System.EventArgs e)
        {

            // Only the subject list is bound on the first request. The grid stays empty until a
            // subject change or a search calls BindData.
            if(!this.Page.IsPostBack)
            {
                

                BindYxKskm();
            }
        }
        private void BindYxKskm()
        {
            string sql;
            // A candidate belongs to the current term when their rxjj equals that row's rxjj and
            // their sqrq lies between its wbksrq and wbjzrq. The same three lookups are repeated
            // in each union branch.
            sql="select * from (select distinct wgym kskmdm,wgym+wgymc kskmmc from zs_bbk where rxjj=(select rxjj from zs_bszsbmsz where currentxq='1') and sqrq between (select wbksrq from zs_bszsbmsz where currentxq='1')  and (select wbjzrq from zs_bszsbmsz where currentxq='1')";
            sql+=" union ";
            sql+="select distinct ywk1m kskmdm,ywk1m+ywk1mc kskmmc from zs_bbk where rxjj=(select rxjj from zs_bszsbmsz where currentxq='1') and sqrq between (select wbksrq from zs_bszsbmsz where currentxq='1')  and (select wbjzrq from zs_bszsbmsz where currentxq='1')";
            sql+=" union ";
            // The display text joins code and name with no separator, and the outer filter drops
            // empty codes.
            sql+="select distinct ywk2m kskmdm, ywk2m+ywk2mc kskmmc from zs_bbk where rxjj=(select rxjj from zs_bszsbmsz where currentxq='1') and sqrq between (select wbksrq from zs_bszsbmsz where currentxq='1')  and (select wbjzrq from zs_bszsbmsz where currentxq='1') ) a";
            sql+=" where kskmdm<>''";
            sql+=" order by kskmdm";
            this.SubjectDropDown.DataSource=new Admissions5.Component.Comm().GetList(sql);
            this.SubjectDropDown.DataTextField="kskmmc";
            this.SubjectDropDown.DataValueField="kskmdm";
            this.SubjectDropDown.DataBind();
            this.SubjectDropDown.Items.Insert(0,new ListItem("--请选择--",""));
        }
        private void BindData()
        {
            string sql;
                  
            // The cj subquery matches candidate and subject through the concatenation ksbh+kskmdm,
            // and yields null when no score is stored.
            sql="select ksbh,xm,cj=(select cj from zs_bs_cscjtmp2 where ksbh+kskmdm=a.ksbh+'"+SqlText(this.SubjectDropDown.SelectedValue)+"' )";
            sql+="  from  zs_bbk a where rxjj=(select rxjj from zs_bszsbmsz where currentxq='1') and sqrq between (select wbksrq from zs_bszsbmsz where currentxq='1')  and (select wbjzrq from zs_bszsbmsz where currentxq='1') ";
           sql+=" and (a.wgym='"+SqlText(this.SubjectDropDown.SelectedValue)+"' or a.ywk1m='"+SqlText(this.SubjectDropDown.SelectedValue)+"' or a.ywk2m='"+SqlText(this.SubjectDropDown.SelectedValue)+"')";
            // Candidates with -1 or -2 for this subject in zs_bs_cscj are left out, and so are
            // those with ksfsm '22' or '23'.
            sql+=" and a.ksbh  not in(select ksbh from zs_bs_cscj where (ksbh+kskmdm)=a.ksbh+'"+SqlText(this.SubjectDropDown.SelectedValue)+"' and (cj='-1' or cj='-2'))";
            sql+=" and a.ksfsm not in('22','23')";
            sql+=" order by a.ksbh ";
            DataSet ds=new Admissions5.Component.Comm().GetList(sql);
            this.dgData.PageSize = 100;
            this.pager.PageSize=100;                
            // RecordCount and PageSize are set before the info text is built, so the total and
            // page count shown reflect this query.
            this.pager.RecordCount=ds.Tables[0].Rows.Count;
            // The pager reads the stored page as 1-based, while the grid subtracts one. A stored 3
            // shows pager page 3 and grid index 2, which holds rows 201 to 300.
            this.pager.CurrentPageIndex=int.Parse(Admissions5.SystemFramework.Tools.IsNull(Session["Pagecscjlrtmp2_bs"],"1").ToString());
            this.pager.CustomInfoText="记录总数：<font color='blue'><b>"+this.pager.RecordCount.ToString()+"</b></font>";
            this.pager.CustomInfoText+=" 总页数：<font color='blue'><b>"+this.pager.PageCount.ToString()+"</b></font>";
            this.pager.CustomInfoText+=" 当前页：<font color='red'><b>"+this.pager.CurrentPageIndex.ToString()+"</b></font>";
            this.pager.CustomInfoText+=" 每页：<font color='blue'><b>"+this.pager.PageSize.ToString()+"</b></font>条记录";
                
                ds.Tables[0].DefaultView.Sort=Tools.IsNull(Session["Sortcscjlrtmp2_bs"],"").ToString();
                this.dgData.CurrentPageIndex=int.Parse(Tools.IsNull(Session["Pagecscjlrtmp2_bs"], "1").ToString())-1;
                this.dgData.DataSource=ds.Tables[0].DefaultView;
                
                           
            // If the stored page lies past the end, DataBind throws and the grid is rebound on its
            // last page, while the pager keeps the stored number.
            try
            {
                this.dgData.DataBind();
            }
            catch
            {
                this.dgData.CurrentPageIndex=this.dgData.PageCount -1;
                this.dgData.DataBind();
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
            this.SubjectDropDown.SelectedIndexChanged += new System.EventHandler(this.drpkskm_SelectedIndexChanged);
            this.btnSearch.Click += new System.Web.UI.ImageClickEventHandler(this.btnSearch_Click);
            this.cmdsave.Click += new System.EventHandler(this.cmdsave_Click);
            this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
            this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
            this.dgData.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.dgData_SortCommand);
            this.dgData.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemDataBound);
            this.pager.PageChanged += new Wuqi.Webdiyer.PageChangedEventHandler(this.pager_PageChanged);
            this.Load += new System.EventHandler(this.Page_Load);

        }
		#endregion

        private void dgData_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
        {
            TextBox txtcj=(TextBox)e.Item.FindControl("txtCJ");
            // Rewrites the key code of Enter (13) to that of Tab (9) in each score box.
            if(txtcj!=null)
                txtcj.Attributes.Add("Onkeydown","if(event.keyCode==13){ event.keyCode=9}");
        }

        private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
        {
            if(e.Item.ItemIndex >=0)
            {
                e.Item.Attributes.Add("onMouseOver", "javascript:this.bgColor='#C7F8AE';");
                e.Item.Attributes.Add("onMouseOut", "javascript:this.bgColor='#ffffff';");
            }
            // Runs one count query for every created item, header and pager items included. The
            // save confirmation is attached only while no score is stored for the selected
            // subject.
            if(int.Parse(new Admissions5.Component.Comm().ExecuteScalar("select count(*) from zs_bs_cscjtmp2 where kskmdm='"+SqlText(this.SubjectDropDown.SelectedValue)+"'"))<=0)
                this.cmdsave.Attributes.Add("onclick", "return confirm('确定保存吗?')");
        }
        
        private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
        {
            // The DataGrid's 0-based index is stored plus one, giving the 1-based number that the
            // pager and BindData use.
            Session["Pagecscjlrtmp2_bs"]=e.NewPageIndex+1;
            this.BindData();
        }

        private void btnSearch_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
			if(this.SubjectDropDown.SelectedValue=="")
				 Admissions5.SystemFramework.PageCtrl.ShowMessage(this,"请选择考试科目");
			else
				this.BindData();
        }
		private void pager_PageChanged(object src, Wuqi.Webdiyer.PageChangedEventArgs e)
		{
            // The pager's NewPageIndex is stored unchanged, in the same key that the DataGrid
            // handler writes.
            Session["Pagecscjlrtmp2_bs"]=e.NewPageIndex;
			this.BindData();
			 
		}

        private void dgData_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
        {
            for(int i=0;i<this.dgData.Columns.Count;i++)
            {
                this.dgData.Columns[i].HeaderText=this.dgData.Columns[i].HeaderText.Replace("<img src='../images/down_arrow.gif' border=0>","").Replace("<img src='../images/up_arrow.gif' border=0>","");
               
            }
            // The same toggle as a plain click: a repeated sort expression gets " desc" and a down
            // arrow, and any other expression resets to ascending with an up arrow.
            if(Tools.IsNull(Session["Sortcscjlrtmp2_bs"],"").ToString()==e.SortExpression)
            {
                Session["Sortcscjlrtmp2_bs"]=Session["Sortcscjlrtmp2_bs"]+" desc";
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
                Session["Sortcscjlrtmp2_bs"]=e.SortExpression;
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
        /// Saves only the rows on the current grid page, each with its own delete and insert batch.
        /// </summary>
        private void cmdsave_Click(object sender, System.EventArgs e)
        {
            int i;
            string sqlcmd="";
            TextBox txtcj=null;
            // The full mark is looked up in zs_bs_kskm by subject alone. An empty result becomes
            // "0", and then any positive score is rejected.
            string kskm=new Admissions5.Component.Comm().ExecuteScalar("select mfz from zs_bs_kskm where kskmdm='"+SqlText(this.SubjectDropDown.SelectedValue)+"'");
            if(kskm=="")kskm="0";
            for(i=0;i<this.dgData.Items.Count;i++)
            {
                txtcj=(TextBox) this.dgData.Items[i].FindControl("txtCJ");
                // A blank box is set to "0", so it is saved as a score of zero and shows 0 after
                // the save.
                if(txtcj.Text=="")
				  txtcj.Text="0";
			    
                decimal cjValue;
                // Checking and writing happen in the same loop, so an invalid row stops the save
                // after the rows above it are already stored. The only checks are that the text is
                // numeric and not above the full mark.
                if(!decimal.TryParse(txtcj.Text,out cjValue))
                {
                    Admissions5.SystemFramework.PageCtrl.ShowMessage(this,this.dgData.Items[i].Cells[0].Text+"录入的成绩不是有效数字！");
                    return;
                }
                if(cjValue>decimal.Parse(kskm.ToString()))
                {
                    Admissions5.SystemFramework.PageCtrl.ShowMessage(this,this.dgData.Items[i].Cells[0].Text+"录入的成绩超过该科目的满分值！");
                    return;
                    
                }
                // The delete and the insert go as one batch, replacing any earlier score of this
                // candidate for this subject. dydm is looked up from zs_bs_kskm.
                sqlcmd="delete from zs_bs_cscjtmp2 where ksbh='"+SqlText(this.dgData.Items[i].Cells[0].Text)+"' and kskmdm='"+SqlText(this.SubjectDropDown.SelectedValue)+"' "
                          + "insert into zs_bs_cscjtmp2(ksbh,dydm,kskmdm,cj,bz) "
                          + "select '"+SqlText(this.dgData.Items[i].Cells[0].Text)+"',dydm=(select dydm from zs_bs_kskm where kskmdm='"+SqlText(this.SubjectDropDown.SelectedValue)+"'),'"+SqlText(this.SubjectDropDown.SelectedValue)+"',"+decimal.Parse(txtcj.Text)+",null";
                            
                new Admissions5.Component.Comm().ExecuteSql(sqlcmd);
            }
            PageCtrl.ShowMessage(this,"保存成功！");
            // The rebind reloads the grid so it shows the scores just stored, and keeps the same
            // page and sort.
            this.BindData();
        }

        private void drpkskm_SelectedIndexChanged(object sender, System.EventArgs e)
        {
                // A subject change rebinds directly, with no check for an empty selection.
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
