/*
 * Shows a grid of applicant counts from zs_bbk, grouped by bkyxsm, bkzydm and bkbdbh, and filtered
 * by two drop-down lists. On first load, Binddrop fills DepartmentDropDown and then MajorDropDown
 * from the chosen department, and BindData fills the grid. The order matters because each step
 * reads the selection left by the step before it. The search button, a department change and the
 * print link all rebuild the query in BindData. BindData also stores that query in
 * Session["dyyxbktjb_bs"], where dyyxbktjb_bs_print.aspx reads it.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Admissions5.Component;
using Admissions5.SystemFramework;
using Wuqi.Webdiyer;

namespace Web.Enrollment
{
    public class DoctoralApplicationStatsPage : System.Web.UI.Page
    {
        protected HyperLink lnkExit;
        protected System.Web.UI.WebControls.DataGrid dgData;
        protected string sUploadPath;

        protected LinkButton linkPrint;
        protected DropDownList DepartmentDropDown;
        protected DropDownList MajorDropDown;
        protected ImageButton btnSearch;
        protected string sFileName;

        private void Page_Load(object sender, System.EventArgs e)
        {			
            // Binding only on the first request keeps the user's selections, which are restored
            // from view state on postbacks.
            if(!Page.IsPostBack)
            {
                Binddrop();
                BindData();
            }
        }
        private void Binddrop()
        {
            // BindYx must run before BindZy, because BindZy reads
            // DepartmentDropDown.SelectedValue.
            BindYx();
            BindZy();
        }

        private void BindYx()
        {
            // Session["Zsgl_LoginUserYx"] must be set, or ToString throws. A non-empty value
            // limits the list to yxsh rows matching it through LIKE, and an empty value lists
            // every row.
            if(Session["Zsgl_LoginUserYx"].ToString()!="")
            {
                DepartmentDropDown.DataSource=new Comm().GetList("select * from zs_bs_yxsh where yxsh like '"+Session["Zsgl_LoginUserYx"].ToString().Replace("'","''")+"' order by yxsh").Tables[0].DefaultView;
                DepartmentDropDown.DataTextField="yxmc";
                DepartmentDropDown.DataValueField="yxsh";
                DepartmentDropDown.DataBind();
            }
            else
            {
                DepartmentDropDown.DataSource=new Comm().GetList("select * from zs_bs_yxsh order by yxsh").Tables[0].DefaultView;
                DepartmentDropDown.DataTextField="yxmc";
                DepartmentDropDown.DataValueField="yxsh";
                DepartmentDropDown.DataBind();
			}
            // The empty placeholder is offered only to unrestricted users, so a restricted user's
            // first bound department stays selected and always filters the grid.
            if(Session["Zsgl_LoginUserYx"].ToString()=="")
            DepartmentDropDown.Items.Insert(0,new ListItem("--请选择--",""));
        }

        private void BindZy()
        {
            // For an unrestricted user on first load the selected value is the placeholder "", so
            // only zs_bs_zydm rows with yxsh equal to '' are listed.
            MajorDropDown.DataSource=new Comm().GetList("select zydm,zymc from zs_bs_zydm where  yxsh='"+DepartmentDropDown.SelectedValue.Replace("'","''")+"' order by zydm").Tables[0].DefaultView;      
            MajorDropDown.DataTextField="zymc";
            MajorDropDown.DataValueField="zydm";
            MajorDropDown.DataBind();
            MajorDropDown.Items.Insert(0,new ListItem("--请选择--",""));
        }

        private void BindData()
        {                
            string strSql="select bkyxsm,bkyxsmc,bkzymc,bkzydm,bkbdxm,bkbdbh,";
            // Each count subquery returns an empty string instead of '0', so a group with no
            // matching rows shows a blank cell. For example, a count of 0 gives '' and a count of
            // 7 gives '7'.
            strSql+="bkrs=(select case when convert(varchar,count(userid))='0' then '' else  convert(varchar,count(userid)) end countid from zs_bbk where bkyxsm=a.bkyxsm and bkzydm=a.bkzydm and bkbdbh=a.bkbdbh),";
            strSql+="pt=(select case when convert(varchar,count(userid))='0' then '' else  convert(varchar,count(userid)) end countid from zs_bbk where bkyxsm=a.bkyxsm and bkzydm=a.bkzydm and bkbdbh=a.bkbdbh and bklbm='11' and ksfsm='11'),";
            strSql+="wp=(select case when convert(varchar,count(userid))='0' then '' else  convert(varchar,count(userid)) end countid from zs_bbk where bkyxsm=a.bkyxsm and bkzydm=a.bkzydm and bkbdbh=a.bkbdbh and bklbm='23' and ksfsm='11'),";
            strSql+="(select case when convert(varchar,count(userid))='0' then '' else  convert(varchar,count(userid)) end countid from zs_bbk where bkyxsm=a.bkyxsm and bkzydm=a.bkzydm and bkbdbh=a.bkbdbh and ssxwdwm=(select dwdm from zs_dwxx)) as bx,";
            strSql+="(select case when convert(varchar,count(userid))='0' then '' else  convert(varchar,count(userid)) end countid from zs_bbk where bkyxsm=a.bkyxsm and bkzydm=a.bkzydm and bkbdbh=a.bkbdbh and kslym='11') as yj,";
            strSql+="sbld=(select case when convert(varchar,count(userid))='0' then '' else  convert(varchar,count(userid)) end countid from zs_bbk where bkyxsm=a.bkyxsm and bkzydm=a.bkzydm and bkbdbh=a.bkbdbh and ksfsm='23'),";
            strSql+="tqgb=(select case when convert(varchar,count(userid))='0' then '' else  convert(varchar,count(userid)) end countid from zs_bbk where bkyxsm=a.bkyxsm and bkzydm=a.bkzydm and bkbdbh=a.bkbdbh and ksfsm='22')";
            // Rows are limited to the rxjj and the wbksrq–wbjzrq date range of the zs_bszsbmsz row
            // whose currentxq is '1'. These scalar subqueries expect exactly one such row.
            strSql+=" from zs_bbk a where rxjj=(select rxjj from zs_bszsbmsz where currentxq='1') and sqrq between (select wbksrq from zs_bszsbmsz where currentxq='1')  and (select wbjzrq from zs_bszsbmsz where currentxq='1')  ";    
            // An empty selected value is the placeholder and adds no filter.
            if(DepartmentDropDown.SelectedValue!="")
                strSql=strSql + " and a.bkyxsm='"+DepartmentDropDown.SelectedValue.Replace("'","''")+"'";
            if(MajorDropDown.SelectedValue!="")
                strSql=strSql + " and a.bkzydm='"+MajorDropDown.SelectedValue.Replace("'","''")+"'";
            strSql+="group by  bkyxsm,bkyxsmc,bkzydm,bkzymc,bkbdxm,bkbdbh";
            // Stored before the query runs, so the print page always uses the filters currently
            // shown.
            Session["dyyxbktjb_bs"]=strSql;

            DataSet ds=new Comm().GetList(strSql);
            dgData.DataSource=ds.Tables[0].DefaultView;
             // When binding throws, the grid is moved to its last page and bound again. This
             // handles a current page index left beyond the page count by a smaller result.
             try
            {
                dgData.DataBind();
            }
            catch
            {
                dgData.CurrentPageIndex=dgData.PageCount-1;
                dgData.DataBind();
            }

        }
        #region Web 窗体设计器生成的代码
        override protected void OnInit(EventArgs e)
        {
            //
            // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
            //
            InitializeComponent();
            // InitializeComponent runs before base.OnInit, so the handlers, Page_Load included,
            // are attached before the Load event fires.
            base.OnInit(e);
        }
        
        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {    
            DepartmentDropDown.SelectedIndexChanged+=new EventHandler(DepartmentDropDown_SelectedIndexChanged);
            this.btnSearch.Click +=new ImageClickEventHandler(btnSearch_Click);
            this.linkPrint.Click +=new EventHandler(linkPrint_Click);
            this.dgData.ItemCreated +=new DataGridItemEventHandler(dgData_ItemCreated);
            this.Load += new System.EventHandler(this.Page_Load);
           
        }
        #endregion
        private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
        {
           // Header, footer and pager items have an ItemIndex of -1, so only data rows get the
           // hover colours.
           if(e.Item.ItemIndex>=0)
           {
               e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#C7F8AE';");
               e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");
           }           
        }

        private void btnSearch_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            BindData();
        } 

        private void linkPrint_Click(object sender, System.EventArgs e)
        {
           // BindData runs first to refresh the query in session before the print window opens and
           // reads it.
           BindData();
            RegisterStartupScript("1","<script language=javascript>window.open('dyyxbktjb_bs_print.aspx')</script>");
        }
      
        private void DepartmentDropDown_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // BindZy resets the major list to its placeholder before BindData reads it, so the old
            // major never filters the new department.
            BindZy();
            BindData();
        }
    }
}
