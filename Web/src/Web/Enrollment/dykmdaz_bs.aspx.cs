/*
 * Lists the distinct subject code and name pairs taken from three code columns of zs_bbk, limited
 * to the rxjj and sqrq window of the zs_bszsbmsz row whose currentxq is '1', with an optional code
 * filter. BindData builds the SQL, stores it in the session and binds dgData. The print link
 * rebinds and then opens dykmdaz_bs_print.aspx, which runs the stored SQL again.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Admissions5.Component;


namespace Web.Enrollment
{
	public class SubjectSearchPage : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected string sUploadPath;
		protected System.Web.UI.WebControls.LinkButton linkPrint;
		protected System.Web.UI.WebControls.ImageButton btnSearch;
    protected System.Web.UI.WebControls.TextBox txtkmdm2;
    protected System.Web.UI.WebControls.TextBox txtkmdm1;
    protected string sFileName;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// Binds only on the first request; on postbacks the grid keeps its view state, and the
			// Search and Print handlers rebind.
			if (! this.IsPostBack)			
				BindData();
		
		}

    private void BindData()
    {
      // Each union branch reads one column pair and keeps codes whose first character is '1', '2'
      // or '3' respectively and that appear in zs_bs_kskm under the same dydm. The trailing where
      // 1=1 lets the filters below be appended with and.
      string sql = "select * from (select distinct wgym kmdm,wgymc kmmc from zs_bbk where rxjj=(select rxjj from zs_bszsbmsz where currentxq='1')  and sqrq between (select wbksrq from zs_bszsbmsz where currentxq='1')  and (select wbjzrq from zs_bszsbmsz where currentxq='1') and left(wgym,1)='1' and wgym in(select kskmdm from zs_bs_kskm where dydm='1')";
      sql = sql + " union ";
      sql += " select distinct ywk1m kmdm,ywk1mc kmmc  from zs_bbk where rxjj=(select rxjj from zs_bszsbmsz where currentxq='1')  and sqrq between (select wbksrq from zs_bszsbmsz where currentxq='1')  and (select wbjzrq from zs_bszsbmsz where currentxq='1')  and left(ywk1m,1)='2' and ywk1m in(select kskmdm from zs_bs_kskm where dydm='2')";
       sql += " union ";
      sql += " select distinct ywk2m kmdm,ywk2mc kmmc from zs_bbk where rxjj=(select rxjj from zs_bszsbmsz where currentxq='1')  and sqrq between (select wbksrq from zs_bszsbmsz where currentxq='1')  and (select wbjzrq from zs_bszsbmsz where currentxq='1') and left(ywk2m,1)='3' and ywk2m in(select kskmdm from zs_bs_kskm where dydm='3')) a where 1=1";
    
      // With both boxes filled, the filter is an inclusive code range; with only the first filled,
      // it is an exact match; when the first is empty, the second is ignored. Single quotes are
      // doubled before the text goes into the SQL.
      if(txtkmdm1.Text.Trim()!="")
        if(txtkmdm2.Text.Trim()!="")
          sql += " and a.kmdm>='" + txtkmdm1.Text.Replace("'", "''") + "' and a.kmdm<='" + txtkmdm2.Text.Replace("'", "''") + "'";
        else
          sql += " and a.kmdm='" + txtkmdm1.Text.Replace("'", "''") +  "'";

      // The print page reads this key, and SubjectFilterPage writes the same key, so whichever
      // page bound last decides what is printed.
      Session["dykmmtz_bs"] = sql;
      DataSet ds = new Comm().GetList(sql);
      dgData.DataSource=ds.Tables[0].DefaultView;
      // If the kept page index is past the end of the new result, DataBind throws; the catch moves
      // to the last page and binds again.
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
			// Header, footer and pager items have ItemIndex -1, so only data rows get the hover
			// colours.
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
			// Rebinding first stores the current filter's SQL in the session before the print
			// window opens.
			BindData();
			Page.RegisterStartupScript("1","<script language=javascript>window.open('dykmdaz_bs_print.aspx')</script>");
		}
    
  }
}
