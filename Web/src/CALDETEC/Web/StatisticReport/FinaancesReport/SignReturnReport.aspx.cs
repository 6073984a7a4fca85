/*
 * Shows a monthly report on sign-ups and payments for one project in a DataGrid and can export it
 * to Excel. On the first request ddlProjectBind sets the month and year to today and fills the
 * project list. On every load, postbacks included, Page_Load builds the first day of the selected
 * month and binds GetSignReturn for the selected project. dgdReport_ItemCreated turns the pager
 * row into a three-part group header, and ImageButton2_Click exports the bound grid.
 */
using System;
using System.Data;
using System.Drawing;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using CALDETEC.Common.Debug;
using CALDETEC.DataAccess;


namespace CALDETEC.Web.StatisticReport.FinaancesReport
{
	/// <summary>
	/// SignReturnReport 的摘要说明。
	/// </summary>
	public class SignReturnReport : PageBase
	{
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.DropDownList ddlProject;
		protected System.Web.UI.WebControls.Label Label2;
		protected System.Web.UI.WebControls.TextBox txtYear;
		protected System.Web.UI.WebControls.Label tfrc;
		protected System.Web.UI.WebControls.DropDownList ddlMonth;
		protected System.Web.UI.WebControls.ImageButton ImageButton1;
		protected System.Web.UI.WebControls.ImageButton ImageButton2;
		protected System.Web.UI.WebControls.Label lblReportTitle;
		protected System.Web.UI.WebControls.Label lblReportName;
		protected System.Web.UI.WebControls.Label lblStaticsDate;
		protected System.Web.UI.WebControls.DataGrid dgdReport;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
		protected System.Web.UI.WebControls.ValidationSummary ValidationSummary1;
		protected System.Web.UI.WebControls.RangeValidator RangeValidator1;
		protected System.Web.UI.HtmlControls.HtmlGenericControl DivSaleData;
		/// <summary>
		/// Checked before the pager row is rebuilt; nothing in this page sets it to false.
		/// </summary>
		protected bool m_bFirstTime = true;
	
		private void Page_Load(object sender, System.EventArgs e)
		{
			// The project list and default date are set only on the first request, so the user's
			// choices survive postbacks.
			if(!IsPostBack)
                ddlProjectBind(nGetCompanyID());//楼盘下拉框数据绑定

            // Project used when the list has no selection.
            int nProjectID=12;
			
				
			// The placeholder row added in ddlProjectBind gives the value "0".
			if(ddlProject.SelectedIndex>=0)
				nProjectID=int.Parse(ddlProject.SelectedItem.Value);
			
                	
				// Builds year, month and day 1 from the text box and month list; DateTime.Parse
				// throws when the year text is not a number.
				DateTime dt=DateTime.Parse(txtYear.Text+"-"+ddlMonth.SelectedItem.Value+"-1");
				
				// Bound on every request, so the grid follows the current selection before any
				// click handler, such as the export, runs.
				DataTable dt1=new SaleReportDB().GetSignReturn(nProjectID,dt);
				dgdReport.DataSource=dt1;
				dgdReport.DataBind();
			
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
            this.ImageButton2.Click += new System.Web.UI.ImageClickEventHandler(this.ImageButton2_Click);
            this.dgdReport.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgdReport_ItemCreated);
            this.Load += new System.EventHandler(this.Page_Load);

        }
		#endregion
        #region privatevoid

        #region privatemethod
        /// <summary>
        /// 楼盘下拉框数据绑定
        /// </summary>
        /// <param name="nCompanyID">公司ID</param>
        public void ddlProjectBind(int nCompanyID)
        {
            // Index is month minus one, so the month list must hold the twelve months in order
            // starting with January.
            ddlMonth.SelectedIndex = DateTime.Now.Month - 1;
            txtYear.Text = DateTime.Now.Year.ToString();

            int nRoleID = 0;
            try
            {
                // A missing or non-numeric session role leaves 0; the catch only logs.
                nRoleID = int.Parse(Session["nRoleID"].ToString());
                TraceDebug.nWriteLog(0, nRoleID.ToString());

            }
            catch
            {
                TraceDebug.nWriteLog(1, nRoleID.ToString());
            }

            //检查是否有数据返回
            DataTable dtbl = new RealtyProjectsDB().GetProjects(nCompanyID, nRoleID);
            // An empty result gets a placeholder row with ID "0", so the list is never empty and
            // Page_Load can still parse a value.
            if (dtbl.Rows.Count == 0)
            {
                DataRow dr = dtbl.NewRow();
                dr["ProjectID"] = "0";
                dr["ProjectName"] = "没有项目";
                dtbl.Rows.InsertAt(dr, 0);
            }
            ddlProject.DataValueField = "ProjectID";
            ddlProject.DataTextField = "ProjectName";
            ddlProject.DataSource = dtbl;
            ddlProject.DataBind();
            try
            {
                // Preselects the project stored in the session; when none is stored the exception
                // is swallowed and the first item stays selected.
                ddlSelected(ddlProject, Session["nProjectID"].ToString());
            }
            catch
            {
            }
        }
        /// <summary>
        /// 下拉框数据显示
        /// </summary>
        /// <param name="ddlObject">控件名称</param>
        /// <param name="ID">ID值</param>
        private void ddlSelected(DropDownList ddlObject,string ID)
        {
            // An empty ID leaves the selection as it is; clearing SelectedIndex first stops
            // DropDownList from ending up with two selected items, which it rejects.
            if(ID!="")
            {
                for(int i=0;i<ddlObject.Items.Count;i++)
                    if(ID==ddlObject.Items[i].Value.ToString())
                    {
                        ddlObject.SelectedIndex=-1;
                        ddlObject.Items[i].Selected=true;
                        break;
                    }
            }
        }
        #endregion
       #endregion

        private void dgdReport_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
        {
            switch(e.Item.ItemType)
            {
                case ListItemType.Pager: 
                    // Process events for the pager only
                    if (m_bFirstTime)
                    {
                        // The pager's single cell is reused as the first group cell, and clearing
                        // it removes the page links.
                        TableCell oCell = (TableCell) e.Item.Controls[0];
                        oCell.Controls.Clear();
                        oCell.MergeStyle(dgdReport.HeaderStyle);
                        oCell.BackColor =  Color.FromArgb(253,234,193);
                        oCell.ForeColor = Color.Black;
                        // The spans 4 + 4 + 5 cover 13 columns, so the header lines up only with a
                        // 13-column grid.
                        oCell.ColumnSpan = 4;
                        oCell.HorizontalAlign = HorizontalAlign.Center;
                        oCell.Height = Unit.Pixel(25);
                        oCell.Controls.Add(new LiteralControl("住宅签约统计"));

                        TableCell oCell1 = new TableCell();
                        oCell1.MergeStyle(dgdReport.HeaderStyle);
                        oCell1.BackColor =  Color.FromArgb(253,234,193);
                        oCell1.ForeColor = Color.Blue;
                        oCell1.ColumnSpan = 4;
                        oCell1.HorizontalAlign = HorizontalAlign.Center;
                        oCell1.Controls.Add(new LiteralControl("商铺签约统计"));
                        e.Item.Controls.Add(oCell1);

                        TableCell oCell2 = new TableCell();
                        oCell2.MergeStyle(dgdReport.HeaderStyle);
                        oCell2.BackColor =  Color.FromArgb(253,234,193);
                        oCell2.ForeColor = Color.Blue;
                        oCell2.ColumnSpan = 5;
                        oCell2.HorizontalAlign = HorizontalAlign.Center;
                        oCell2.Controls.Add(new LiteralControl("回款状况"));
                        e.Item.Controls.Add(oCell2);

                    }
                    break;

            }
            
        }

        private void ImageButton2_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            // The export title joins the report name, title and date labels in that order.
            string sTitle=lblReportName.Text + lblReportTitle.Text + lblStaticsDate.Text;
            ExportExcel.exportToExcel(Response,Server,dgdReport,sTitle,"","","","");
        }
    }
}
