/*
 * Shows the same subject code and name list as SubjectSearchPage, built by an identical union over
 * the three zs_bbk code columns for the current zs_bszsbmsz setting. BindData writes the SQL to
 * Session["dykmmtz_bs"] and binds dgData. The print link binds again and opens
 * dykmmtz_bs_print.aspx in a new window.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Admissions5.Component;


namespace Web.Enrollment
{
	public class SubjectFilterPage : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected string sUploadPath;
		protected System.Web.UI.WebControls.LinkButton linkPrint;
		protected System.Web.UI.WebControls.ImageButton btnSearch;
    protected System.Web.UI.WebControls.TextBox txtkmdm1;
    protected System.Web.UI.WebControls.TextBox txtkmdm2;
    protected string sFileName;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// Later postbacks do not rebind here; only the Search and Print handlers run BindData
			// again.
			if (! this.IsPostBack)			
				BindData();
		}

    private void BindData()
    {
      // The outer select wraps the union as a, so filters on a.kmdm apply to all three branches at
      // once.
      string sql = "select * from (select distinct wgym kmdm,wgymc kmmc from zs_bbk where rxjj=(select rxjj from zs_bszsbmsz where currentxq='1') and sqrq between (select wbksrq from zs_bszsbmsz where currentxq='1')  and (select wbjzrq from zs_bszsbmsz where currentxq='1')  and left(wgym,1)='1' and wgym in(select kskmdm from zs_bs_kskm where dydm='1')";
      sql = sql + " union ";
      sql += " select distinct ywk1m kmdm,ywk1mc kmmc  from zs_bbk where rxjj=(select rxjj from zs_bszsbmsz where currentxq='1')  and sqrq between (select wbksrq from zs_bszsbmsz where currentxq='1')  and (select wbjzrq from zs_bszsbmsz where currentxq='1') and left(ywk1m,1)='2' and ywk1m in(select kskmdm from zs_bs_kskm where dydm='2')";
      sql += " union ";
      sql += " select distinct ywk2m kmdm,ywk2mc kmmc from zs_bbk where rxjj=(select rxjj from zs_bszsbmsz where currentxq='1') and sqrq between (select wbksrq from zs_bszsbmsz where currentxq='1')  and (select wbjzrq from zs_bszsbmsz where currentxq='1')  and left(ywk2m,1)='3' and ywk2m in(select kskmdm from zs_bs_kskm where dydm='3')) a where 1=1";
      // The else belongs to the inner if: a filled second box alone adds no condition, and both
      // boxes together give an inclusive range.
      if(txtkmdm1.Text.Trim()!="")
        if(txtkmdm2.Text.Trim()!="")
          sql += " and a.kmdm>='" + txtkmdm1.Text.Replace("'", "''") + "' and a.kmdm<='" + txtkmdm2.Text.Replace("'", "''") + "'";
        else
          sql += " and a.kmdm='" + txtkmdm1.Text.Replace("'", "''") +  "'";

      // This is the same key SubjectSearchPage writes, so the most recent bind on either page
      // decides what the print page runs.
      Session["dykmmtz_bs"] = sql;
      DataSet ds = new Comm().GetList(sql);
      dgData.DataSource=ds.Tables[0].DefaultView;
      // A page index left over from a larger result makes DataBind throw; the retry binds again at
      // the last page.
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
			base.OnInit(e);
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.btnSearch.Click += new System.Web.UI.ImageClickEventHandler(this.btnSearch_Click);
			this.linkPrint.Click += new System.EventHandler(this.linkPrint_Click);
			this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			// Negative item indexes mark header, footer and pager rows, which are left without
			// hover colours.
			if ( e.Item.ItemIndex >= 0 )
			{
				e.Item.Attributes.Add("onMouseOver", "javascript:this.bgColor='#C7F8AE';");
				e.Item.Attributes.Add("onMouseOut", "javascript:this.bgColor='#ffffff';");
			}
		}

		private void btnSearch_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{			
			BindData();
		}
		private void linkPrint_Click(object sender, System.EventArgs e)
		{		
			// BindData runs first, so the session holds this filter's SQL when the print window
			// opens.
			BindData();
			Page.RegisterStartupScript("1","<script language=javascript>window.open('dykmmtz_bs_print.aspx')</script>");
		}
  }
}
