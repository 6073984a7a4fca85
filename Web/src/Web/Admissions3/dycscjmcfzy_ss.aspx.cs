/*
 * Runs the stored procedure dycscjmcfzy_ss_proc with the selections in drpnd, drpyx, drpzy and
 * drpksfs. It shows the rows 15 per page in dgData with a matching pager and opens a print window
 * on request. On the first request the lists are filled in dependency order, drpnd then drpyx then
 * drpzy, because each later query reads the earlier list's SelectedValue. BindData runs the
 * procedure, keeps the DataSet in Session["cscjmcdy_ds"] and binds it. The 1-based page number and
 * the sort expression are kept in Session under "dycscjmsfzy_ss" and "dycscjmsfzy_sssort", so each
 * paging or sorting handler writes its key and then calls BindData.
 */
namespace Web.Admissions3
{
    using System;
    using System.Data;
    using System.Web;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.HtmlControls;
    using System.Data.SqlClient;
    using Admissions5.Component;
    using Admissions5.SystemFramework;
    using Wuqi.Webdiyer;

    public class dycscjmcfzy_ss : System.Web.UI.Page
	{
        protected System.Web.UI.WebControls.DataGrid dgData;
        protected System.Web.UI.HtmlControls.HtmlInputImage Image3;
        protected System.Web.UI.WebControls.DropDownList drpyx;
        protected System.Web.UI.WebControls.DropDownList drpzy;
        protected System.Web.UI.WebControls.LinkButton cmdRefresh;
        protected System.Web.UI.HtmlControls.HtmlInputImage Image2;
        protected System.Web.UI.WebControls.TextBox txtbszf;
        protected System.Web.UI.WebControls.TextBox txtbsxs;
        protected System.Web.UI.WebControls.TextBox txtmszf;
        protected System.Web.UI.WebControls.TextBox txtmsxs;
        protected System.Web.UI.WebControls.TextBox txtzsfs;
        protected System.Web.UI.WebControls.TextBox txtkyzff;
        protected System.Web.UI.WebControls.TextBox txtkyxss;
        protected System.Web.UI.WebControls.TextBox txtkyzf;
        protected System.Web.UI.WebControls.TextBox txtkyxs;
        protected System.Web.UI.WebControls.TextBox txttlxss;
        protected System.Web.UI.WebControls.TextBox txtbzz;
        protected System.Web.UI.WebControls.TextBox txttlxs;
        protected System.Web.UI.WebControls.TextBox txtbz;
        protected System.Web.UI.WebControls.Button btnGx;
        protected System.Web.UI.WebControls.TextBox txttlzf;
        protected Wuqi.Webdiyer.AspNetPager pager1;
        protected System.Web.UI.WebControls.HyperLink lnkExit;
        protected Wuqi.Webdiyer.AspNetPager pager;
        protected System.Web.UI.WebControls.DropDownList drpnd;
        protected System.Web.UI.WebControls.CheckBox chksftms;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// Lists are bound only on the first request. On postbacks they keep their view-state
			// items and selections, which the handlers read. The grid stays empty until a handler
			// calls BindData.
			if (!Page.IsPostBack)
			{
				BindDrop();
            }
		}
		
		private void BindDrop()
		{
			// Order matters here. BindYx reads drpnd.SelectedValue, which is the highest nd once
			// this call returns, and BindZy reads drpyx.SelectedValue.
			BindNd();
			BindYx();
			BindZy();
            drpksfs.DataSource = new Comm().GetList("select ksfsm,ksfs from dm_ksfs");
            drpksfs.DataTextField = "ksfs";
            drpksfs.DataValueField = "ksfsm";
            drpksfs.DataBind();
            // BindData turns the placeholder's empty value into "%".
            drpksfs.Items.Insert(0, new ListItem("--请选择--", ""));
		}

		private void BindNd()
		{
            // The union merges nd values from zs_sbm with zsnd from zs_dwxx and drops duplicates.
            // No placeholder is added, so the highest value is selected by default.
            drpnd.DataSource = new Comm().GetList("select distinct nd from zs_sbm union select zsnd from zs_dwxx order by nd desc").Tables[0].DefaultView;
			drpnd.DataTextField="nd";
			drpnd.DataValueField="nd";
			drpnd.DataBind();
		}

		private void BindYx()
		{
            // Session["Zsgl_LoginUserYx"] must be set. A non-empty value limits the rows to yxsh
            // values that match it with LIKE, while an empty one lists every row for the selected
            // nd. Apostrophes are doubled before the values are joined into the SQL text.
            if(Session["Zsgl_LoginUserYx"].ToString()!="")
            {
                drpyx.DataSource = new Comm().GetList("select * from zs_ss_yxsh where yxsh like '" + Session["Zsgl_LoginUserYx"].ToString().Replace("'", "''") + "' and nd='" + drpnd.SelectedValue.Replace("'", "''") + "' order by yxsh").Tables[0].DefaultView;
                drpyx.DataTextField="yxmc";
                drpyx.DataValueField="yxsh";
                drpyx.DataBind();
            }
            else
            {
                drpyx.DataSource = new Comm().GetList("select * from zs_ss_yxsh where nd='" + drpnd.SelectedValue.Replace("'", "''") + "' order by yxsh").Tables[0].DefaultView;
                drpyx.DataTextField="yxmc";
                drpyx.DataValueField="yxsh";
                drpyx.DataBind();
            }
            // Only the unrestricted list gets the empty placeholder. A restricted user therefore
            // always has a real yxsh selected, while an unrestricted user starts with an empty
            // value.
            if(Session["Zsgl_LoginUserYx"].ToString()=="")
			drpyx.Items.Insert(0,new ListItem("--请选择--",""));
        }

		private void BindZy()
		{
            // Depends on the current drpnd and drpyx selections, so it must run after both are
            // bound or changed. The inserted placeholder makes drpzy start on the empty value each
            // time.
            drpzy.DataSource = new Comm().GetList("select zydm,zymc from zs_ss_zydm where nd='" + drpnd.SelectedValue.Replace("'", "''") + "' and yxsh='" + drpyx.SelectedValue.Replace("'", "''") + "' order by zydm").Tables[0].DefaultView;
			drpzy.DataTextField="zymc";
			drpzy.DataValueField="zydm";
			drpzy.DataBind();
			drpzy.Items.Insert(0,new ListItem("--请选择--",""));
		}

		private void BindData()
		{
            Comm Comm1 = new Comm();
            SqlParameter[] Parameter1 =new SqlParameter[4];
            Parameter1[0]=new SqlParameter("@nd",SqlDbType.NVarChar);
            Parameter1[1]=new SqlParameter("@yxsm",SqlDbType.NVarChar);
            Parameter1[2]=new SqlParameter("@bkzydm",SqlDbType.NVarChar);
            Parameter1[3]=new SqlParameter("@ksfsm",SqlDbType.NVarChar);
            Parameter1[0].Value=drpnd.SelectedValue;
            // Each empty selection is sent to the procedure as "%" instead of an empty string.
            if (drpyx.SelectedValue != "")
                Parameter1[1].Value = drpyx.SelectedValue;
            else
                Parameter1[1].Value = "%";

            if (drpzy.SelectedValue != "")
                Parameter1[2].Value = drpzy.SelectedValue;
            else
                Parameter1[2].Value = "%";
            if (drpksfs.SelectedValue != "")
                Parameter1[3].Value = drpksfs.SelectedValue;
            else
                Parameter1[3].Value = "%";
            DataSet ds=Comm1.ExecuteStored("dycscjmcfzy_ss_proc",Parameter1);
            // The result is stored before paging, so Session holds the latest result whenever
            // cmdPint_Click opens the print window.
            Session["cscjmcdy_ds"]=ds;
       
            dgData.PageSize=15;
			pager.PageSize=15;
			// PageCount follows RecordCount and PageSize, so 40 rows give 3 pages. The info text
			// shows that count together with the record count, current page and page size.
			pager.RecordCount=ds.Tables[0].Rows.Count;
			// The session value is 1-based and defaults to 1. The pager takes it as it is, while
			// the grid index below takes it minus 1.
			pager.CurrentPageIndex=int.Parse(Tools.IsNull(Session["dycscjmsfzy_ss"],"1").ToString());
			pager.CustomInfoText="记录总数：<font color='blue'><b>"+pager.RecordCount.ToString()+"</b></font>";
			pager.CustomInfoText+=" 总页数：<font color='blue'><b>"+pager.PageCount.ToString()+"</b></font>";
			pager.CustomInfoText+=" 当前页：<font color='red'><b>"+pager.CurrentPageIndex.ToString()+"</b></font>";
			pager.CustomInfoText+=" 每页：<font color='blue'><b>"+pager.PageSize.ToString()+"</b></font>条记录";
			// An empty sort string leaves the rows in procedure order. Values such as "column
			// desc" come from dgData_SortCommand.
			ds.Tables[0].DefaultView.Sort=Tools.IsNull(Session["dycscjmsfzy_sssort"],"").ToString();
			dgData.CurrentPageIndex=int.Parse(Tools.IsNull(Session["dycscjmsfzy_ss"],"1").ToString())-1;
			dgData.DataSource=ds.Tables[0].DefaultView;
			// If the stored page is past the end, for example page 5 after a filter leaves 20 rows
			// (2 pages), binding fails and the grid rebinds at its last page. The session value is
			// left as it was.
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

		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			// Header, footer and pager items have ItemIndex -1, so only data rows get the hover
			// colour.
			if (e.Item.ItemIndex >= 0)
			{
				e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#CBD5FF';");
				e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");
			}
		}

		private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// The grid's NewPageIndex is 0-based, and adding 1 keeps the session value 1-based
			// like the pager's.
			Session["dycscjmsfzy_ss"]=e.NewPageIndex+1;
			BindData();
		}

		private void cmdRefresh_Click(object sender, System.EventArgs e)
		{
            // Reloads the page with a plain GET instead of a postback, so Page_Load rebinds every
            // list from scratch. The session page and sort keys are kept.
            Response.Write("<script>location.href='"+Request.CurrentExecutionFilePath+"'</script>");
        }

		private void Image3_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// No query runs without a drpyx value. For a restricted user this cannot happen,
			// because drpyx then has no empty item.
			if(drpyx.SelectedValue=="")
			{
                PageCtrl.ShowMessage(this, "请选择院系!");
				return;
			}
			BindData();
		}

		private void drpyx_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Rebinding drpzy first puts it back on the placeholder, so the query is sent with "%"
			// for drpzy under the new drpyx.
			BindZy();
			BindData();
		}

		private void drpzy_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			BindData();
		}

		private void pager_PageChanged(object src, Wuqi.Webdiyer.PageChangedEventArgs e)
		{
			// Stored as given, which matches the 1-based index the pager is assigned in BindData.
			Session["dycscjmsfzy_ss"]=e.NewPageIndex;
			BindData();
		}
		private void dgData_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
		{
			// Strips both arrow images from every header, so after this handler at most one column
			// shows an arrow.
			for(int i=0;i<dgData.Columns.Count;i++)
			{
				dgData.Columns[i].HeaderText=dgData.Columns[i].HeaderText.Replace("<img src='../images/down_arrow.gif' border=0>","").Replace("<img src='../images/up_arrow.gif' border=0>","");

			}
        
			// If the stored value equals column c, clicking c stores "c desc" and adds a down
			// arrow. Any other stored value, including "c desc", stores c and adds an up arrow, so
			// repeated clicks go c, c desc, c.
			if(Tools.IsNull(Session["dycscjmsfzy_sssort"],"").ToString()==e.SortExpression)
			{
				Session["dycscjmsfzy_sssort"]=Session["dycscjmsfzy_sssort"]+" desc";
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
				Session["dycscjmsfzy_sssort"]=e.SortExpression;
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

		private void drpnd_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Changing the year rebuilds the dependent lists and reruns the query.
			BindYx();
			// drpyx is rebound first because BindZy reads its new SelectedValue.
			BindZy();
			BindData();
		}

		private void rdo3_CheckedChanged(object sender, System.EventArgs e)
		{
			BindData();
		}

		private void rdo4_CheckedChanged(object sender, System.EventArgs e)
		{
			BindData();
		}
        /// <summary>
        /// drpksfs is filled in BindDrop and read only inside BindData, so its value takes effect
        /// on the next query.
        /// </summary>
        protected DropDownList drpksfs;
        protected TextBox TextBox2;
        protected LinkButton cmdPint;

        private void cmdPint_Click(object sender, System.EventArgs e)
        {
            // The query runs again first, so Session["cscjmcdy_ds"] matches the current filters
            // when the new window opens.
            BindData();
            Page.RegisterStartupScript("1", "<script language=javascript>window.open('dycscjmcfzy_ss1.aspx')</script>");

        }

        private void dgData_EditCommand(object source, DataGridCommandEventArgs e)
        {

        }

        private void drpksfs_SelectedIndexChanged(object sender, EventArgs e)
        {

        }

		#region Web 窗体设计器生成的代码
		/// <summary>
		/// Attaches the list, button, grid and pager handlers before the base Init runs, so they
		/// are in place for the event stage of each postback.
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
            this.drpnd.SelectedIndexChanged += new System.EventHandler(this.drpnd_SelectedIndexChanged);
            this.drpyx.SelectedIndexChanged += new System.EventHandler(this.drpyx_SelectedIndexChanged);
            this.drpzy.SelectedIndexChanged += new System.EventHandler(this.drpzy_SelectedIndexChanged);
            this.cmdPint.Click += new System.EventHandler(this.cmdPint_Click);
            this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
            this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
            this.dgData.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.dgData_SortCommand);
            this.pager.PageChanged += new Wuqi.Webdiyer.PageChangedEventHandler(this.pager_PageChanged);
            this.Image3.ServerClick += new System.Web.UI.ImageClickEventHandler(this.Image3_ServerClick);
            this.cmdRefresh.Click += new System.EventHandler(this.cmdRefresh_Click);
            this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion
	}
}
