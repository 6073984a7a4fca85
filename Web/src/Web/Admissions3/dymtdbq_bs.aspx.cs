/*
 * Shows in dgData the distinct code and name pairs drawn from three column pairs of zs_bbk for the
 * current term, optionally narrowed to one code or a code range typed into two text boxes.
 * BindData builds the SQL, stores it in session under "dymtdbq_bs" and binds the result. The first
 * load, the search button and the print link all call BindData. The print link then opens
 * dymtdbq_bs_print.aspx, which reruns the stored query.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Infragistics.WebUI.WebDataInput;

namespace Web.Admissions3
{
	public class SubjectSearchPage : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected string sUploadPath;
		protected System.Web.UI.WebControls.LinkButton linkPrint;
        protected System.Web.UI.WebControls.ImageButton btnSearch;
        protected Infragistics.WebUI.WebDataInput.WebDateTimeEdit txtksrq;

		protected System.Web.UI.WebControls.DataGrid dgData;
        protected System.Web.UI.WebControls.TextBox txtkmdm1;
        protected System.Web.UI.WebControls.TextBox txtkmdm2;
		protected string sFileName;
		private void Page_Load(object sender, System.EventArgs e)
		{
			if (!Page.IsPostBack)     
				BindData();
		}

        /// <summary>
        /// Each union branch takes one code/name column pair and keeps codes whose first character
        /// is 1, 2 or 3 respectively and that appear in zs_bs_kskm for the matching dydm. It limits
        /// rows to the rxjj and the sqrq window of the zs_bszsbmsz row with currentxq = '1'. The
        /// outer where 1=1 lets the optional filters start with and.
        /// </summary>
        private void BindData()
        {

            string strSql = "select * from (select distinct wgym kmdm,wgymc kmmc from zs_bbk where rxjj=(select rxjj from zs_bszsbmsz where currentxq='1')  and sqrq between (select wbksrq from zs_bszsbmsz where currentxq='1')  and (select wbjzrq from zs_bszsbmsz where currentxq='1') and left(wgym,1)='1' and wgym in(select kskmdm from zs_bs_kskm where dydm='1')";
            strSql += " union ";
            strSql += " select distinct ywk1m kmdm,ywk1mc kmmc  from zs_bbk where rxjj=(select rxjj from zs_bszsbmsz where currentxq='1')  and sqrq between (select wbksrq from zs_bszsbmsz where currentxq='1')  and (select wbjzrq from zs_bszsbmsz where currentxq='1') and left(ywk1m,1)='2' and ywk1m in(select kskmdm from zs_bs_kskm where dydm='2')";
            strSql += " union ";
            strSql += " select distinct ywk2m kmdm,ywk2mc kmmc from zs_bbk where rxjj=(select rxjj from zs_bszsbmsz where currentxq='1')  and sqrq between (select wbksrq from zs_bszsbmsz where currentxq='1')  and (select wbjzrq from zs_bszsbmsz where currentxq='1') and left(ywk2m,1)='3' and ywk2m in(select kskmdm from zs_bs_kskm where dydm='3')) a where 1=1";
            // With both boxes filled the filter is an inclusive string range; with only the first
            // filled it is an exact match; when the first is empty the second is ignored. Trim
            // only decides the case, and the untrimmed text, with apostrophes doubled, is what
            // enters the SQL.
            if (txtkmdm1.Text.Trim() != "")
                if (txtkmdm2.Text.Trim() != "")
                    strSql = strSql + " and kmdm>='" + txtkmdm1.Text.Replace("'", "''") + "' and kmdm<='" + txtkmdm2.Text.Replace("'", "''") + "'";
                else
                    strSql = strSql + " and kmdm='" + txtkmdm1.Text.Replace("'", "''") + "'";


            // The query is stored before it runs, so the print page opened by linkPrint_Click
            // reads the same filter the grid shows.
            Session["dymtdbq_bs"] = strSql;
            Admissions5.Component.Comm comm = new Admissions5.Component.Comm();
            System.Data.DataSet myds = comm.GetList(strSql);
            this.dgData.DataSource = myds.Tables[0].DefaultView;
            // If binding fails, as when a smaller result leaves CurrentPageIndex past the last
            // page, the grid moves to its last page and binds again; a second failure is not
            // caught.
            try { this.dgData.DataBind(); }
            catch
            {
                dgData.CurrentPageIndex = dgData.PageCount - 1;
                this.dgData.DataBind();
            }
        }

		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			// ItemIndex is negative for header and footer items, so only data rows get the hover
			// colours.
			if (e.Item.ItemIndex>=0)
			{
				e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#C7F8AE';");
				e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");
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
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void btnSearch_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			BindData();
		}

		private void linkPrint_Click(object sender, System.EventArgs e)
		{
			// BindData runs first so the session holds the current query before the popup window
			// requests the print page.
			BindData();
			this.RegisterStartupScript("1","<script language=javascript>window.open('dymtdbq_bs_print.aspx')</script>");

		}

		
	}
}
