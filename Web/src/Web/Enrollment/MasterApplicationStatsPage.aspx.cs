/*
 * Shows, for one admissions year and optionally one department, the rows returned by a stored
 * procedure in a paged, sortable grid, and hands the same filter to a print page. On first load
 * the year and department lists are filled before BindData, since BindData reads their selected
 * values. Each later handler stores its change in session and calls BindData again. BindData
 * reruns the procedure, applies the stored sort and page, and rebinds both the grid and the
 * separate pager control. Page and sort state live in two session keys that all handlers share.
 */
using System;
using System.Data;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Admissions5.Component;
using Admissions5.SystemFramework;
using Wuqi.Webdiyer;
using System.Data.SqlClient;

namespace Web.Enrollment
{
    /// <summary>
    /// Master's applicant counts per department for a chosen year, taken from a stored procedure,
    /// with paging and sorting kept in session.
    /// </summary>
    public class MasterApplicationStatsPage : System.Web.UI.Page
    {
        protected HyperLink lnkExit;
        protected AspNetPager pager;
        protected System.Web.UI.WebControls.DataGrid dgData;
        protected string sUploadPath;
        protected ImageButton btnSearch;
        protected DropDownList YearDropDown;
        protected LinkButton linkPrint;
        protected DropDownList DepartmentDropDown;
        protected string sFileName;
        private void Page_Load(object sender, System.EventArgs e)
        {			
             // The lists and the grid are bound only on the first request; on postbacks the event
             // handlers call BindData themselves.
             if(!Page.IsPostBack)
            {
                // Order matters: the year list must be bound before BindData reads its selected
                // value, which with no choice made yet is the first, newest year.
                Bindnd();
                Bindyx();
                BindData();
            }
        }
        private void Bindnd()
        {    
            // The union adds the current intake year even before any applications exist for it;
            // years are listed newest first.
            YearDropDown.DataSource=new Comm().GetList("select distinct nd from zs_sbm union select zsnd from zs_dwxx order by nd desc").Tables[0].DefaultView;
            YearDropDown.DataTextField="nd";
            YearDropDown.DataValueField="nd";
            YearDropDown.DataBind();
        }
        private void Bindyx()
        {    
            DepartmentDropDown.DataSource=new Comm().GetList("select xsbh,xsmc from py_xs order by xsbh desc");
            DepartmentDropDown.DataTextField="xsmc";
            DepartmentDropDown.DataValueField="xsbh";
            DepartmentDropDown.DataBind();
            // The placeholder is inserted after DataBind, so it sits first and is selected by
            // default; its empty value makes BindData query all departments.
            DepartmentDropDown.Items.Insert(0,new ListItem("--请选择--",""));
        }
        private void BindData()
        {                
            Comm sComm=new Comm();
            SqlParameter[] ListParm=new SqlParameter[2];   
            ListParm[0]=new SqlParameter("@nd",SqlDbType.VarChar);
            ListParm[0].Value=YearDropDown.SelectedValue;
            ListParm[1]=new SqlParameter("@yxsh",SqlDbType.VarChar);
            // An empty value, the placeholder, is sent as '%', so the procedure is not limited to
            // one department.
            if(DepartmentDropDown.SelectedValue=="")
                ListParm[1].Value='%';
            else
                ListParm[1].Value=DepartmentDropDown.SelectedValue;
            DataSet ds = sComm.ExecuteStored("ayxtjbkqkb_ss_proc", ListParm);

            // The grid and the pager both use 15 rows, so a pager page lines up with a grid page;
            // for example, 32 rows give pages of 15, 15 and 2.
            dgData.PageSize=15;
            pager.PageSize= 15;
            // The count is taken from all rows the procedure returned, because the grid pages the
            // whole view in memory.
            pager.RecordCount=ds.Tables[0].Rows.Count;
            // The page is kept in session so it survives rebinding; it starts at 1 and is 1-based,
            // while the DataGrid index is 0-based, hence the -1 below.
            pager.CurrentPageIndex=int.Parse(Tools.IsNull(Session["Pagedyyxbktjb_ss"],"1").ToString()); 
            // This is built after RecordCount and PageSize are set, so PageCount is current: 32
            // records show 3 pages.
            pager.CustomInfoText = "记录总数：<font color='blue'><b>" + pager.RecordCount.ToString() + "</b></font>"; 
            pager.CustomInfoText += " 总页数：<font color='blue'><b>" + pager.PageCount.ToString() + "</b></font>"; 
            pager.CustomInfoText += " 当前页：<font color='red'><b>" + pager.CurrentPageIndex.ToString() + "</b></font>"; 
            pager.CustomInfoText += " 每页：<font color='blue'><b>" + pager.PageSize.ToString() + "</b></font>条记录";
           
            // An empty sort leaves the procedure's row order.
            ds.Tables[0].DefaultView.Sort=Tools.IsNull(Session["Sortdyyxbktjb_ss"],"").ToString();
            dgData.CurrentPageIndex =int.Parse(Tools.IsNull(Session["Pagedyyxbktjb_ss"],"1").ToString())-1;
             dgData.DataSource=ds.Tables[0].DefaultView;
             // If the stored page no longer exists, binding throws and the grid falls back to its
             // last page. For example, page 5 may be kept from a wider search while the new result
             // has 20 rows; the grid then shows index 1.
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
        /// <summary>
        /// InitializeComponent attaches every handler, Page_Load included, during init, so they are
        /// in place before the load and postback events are raised.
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
            
            this.btnSearch.Click +=new ImageClickEventHandler(btnSearch_Click);
            this.linkPrint.Click +=new EventHandler(linkPrint_Click);
            this.dgData.ItemCreated +=new DataGridItemEventHandler(dgData_ItemCreated);
            this.dgData.PageIndexChanged +=new DataGridPageChangedEventHandler(dgData_PageIndexChanged);
            this.dgData.SortCommand+=new DataGridSortCommandEventHandler(dgData_SortCommand);
            this.pager.PageChanged+=new PageChangedEventHandler(pager_PageChanged);
            this.Load += new System.EventHandler(this.Page_Load);
           
        }
        #endregion
        private void dgData_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
        {
            
            DropDownList ddllist=(DropDownList)e.Item.FindControl("droSSYX1");  
            if(ddllist!=null) 
            {  
                ddllist.DataSource = new Comm().GetList("select xsbh,xsmc from py_xs");
                ddllist.DataTextField="xsmc";
                ddllist.DataValueField="xsbh";
                ddllist.DataBind();
            }
            ddllist=(DropDownList)e.Item.FindControl("droSSYX");  
            if(ddllist!=null) 
            {  
                ddllist.DataSource=new Comm().GetList("select xsbh,xsmc from py_xs");
                ddllist.DataTextField="xsmc";
                ddllist.DataValueField="xsbh";
                ddllist.DataBind();
            }  
        }
        private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
        {
           // Header, footer and pager rows have an index of -1, so only data rows get the hover
           // highlight.
           if(e.Item.ItemIndex>=0)
           {
               e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#C7F8AE';");
               e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");
           }
           // The confirm result is returned, so the delete postback is cancelled when the user
           // declines.
           LinkButton tempbtn=(LinkButton)e.Item.FindControl("LinkButton1");  
            if(tempbtn!=null) 
               tempbtn.Attributes.Add("onclick", "return confirm('确定要删除该记录吗?')");  
        }
       
        private void dgData_PageIndexChanged(Object source, DataGridPageChangedEventArgs e)
        {
            // The DataGrid event gives a 0-based index, while BindData reads the same key as
            // 1-based, so one is added before storing.
            Session["Pagedyyxbktjb_ss"]= e.NewPageIndex + 1;
            BindData();
        }

        /// <summary>
        /// Search reruns the procedure with the current list selections but keeps the stored page
        /// and sort; a page that is now out of range is handled by the fallback in BindData.
        /// </summary>
        private void btnSearch_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            BindData();
        } 
        /// <summary>
        /// The pager's new index is stored as given, matching the 1-based value BindData reads,
        /// unlike the grid handler above, which adds one.
        /// </summary>
        private void pager_PageChanged(Object  src, PageChangedEventArgs e) 
        {
            Session["Pagedyyxbktjb_ss"] = e.NewPageIndex;
            BindData();
        }
        /// <summary>
        /// The session sort key drives both the DataView sort and the header arrows. The stored
        /// page is not reset, so the sorted view opens on the same page number.
        /// </summary>
        private void dgData_SortCommand(Object source, DataGridSortCommandEventArgs e)
        {
            for(int i=0;i<dgData.Columns.Count;i++)
            {
                // Arrow images are removed from every header first, so only the column just
                // clicked shows one.
                dgData.Columns[i].HeaderText=dgData.Columns[i].HeaderText.Replace("<img src='../images/down_arrow.gif' border=0>","").Replace("<img src='../images/up_arrow.gif' border=0>","");
            }

            // Clicking the sorted column again switches it to descending; the next click no longer
            // matches the key, so the order goes back to ascending.
            if(Tools.IsNull(Session["Sortdyyxbktjb_ss"],"").ToString()==e.SortExpression)
            {
                Session["Sortdyyxbktjb_ss"]=Session["Sortdyyxbktjb_ss"]+" desc";
                for(int i=0;i<dgData.Columns.Count;i++)
                {
                    if(dgData.Columns[i].SortExpression==e.SortExpression)
                    {
                        dgData.Columns[i].HeaderText=dgData.Columns[i].HeaderText+"<img src='../images/down_arrow.gif' border=0>";
                        break;
                    }
                }
            }
            else
            {
                // A different column replaces the key with its plain expression, which the
                // DataView sorts ascending, and that column gets the up arrow.
                Session["Sortdyyxbktjb_ss"]=e.SortExpression;
                for(int i=0;i<dgData.Columns.Count;i++)
                    {
                        if(dgData.Columns[i].SortExpression==e.SortExpression)
                        {
                            dgData.Columns[i].HeaderText=dgData.Columns[i].HeaderText+"<img src='../images/up_arrow.gif' border=0>";
                            break;
                        }
                    }
            }
            BindData();
        }

        private void linkPrint_Click(object sender, System.EventArgs e)
        {
            // The print page reads the year and the department pattern from session, with '%'
            // again meaning all departments.
            Session["nd"]=YearDropDown.SelectedValue;
            if(DepartmentDropDown.SelectedValue=="")
                Session["yx"]='%';
            else
                Session["yx"]=DepartmentDropDown.SelectedValue;
            // The script is registered to run when the returned page loads, so the print window
            // opens after the session values above are set.
            RegisterStartupScript("1","<script language=javascript>window.open('dyyxbktjb_ss_print.aspx')</script>");
        }
    }
}
