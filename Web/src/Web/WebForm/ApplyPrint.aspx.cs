/*
 * Renders one GSApplys row as a printable Crystal Reports page. When the query string carries
 * GSApplysID, Page_Load builds a single SELECT that formats the row's columns and fetches it
 * through GSApply. It then loads LPrintReport.rpt, binds the first result table as the report's
 * data source and gives the report to the viewer. The document is kept in a field so OnUnload can
 * close and dispose it at the end of the request. Without the id nothing is built, and unload has
 * nothing to release.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using CrystalDecisions.Web;
using CrystalDecisions.Shared;
using CrystalDecisions.ReportSource;
using CrystalDecisions.CrystalReports.Engine;
using Com.Nornelia.Model;
using Com.Nornelia.SQLHelperDAL;

namespace Web.WebForm
{
    public class ApplyPrint : System.Web.UI.Page
    {
        protected CrystalDecisions.Web.CrystalReportViewer CrystalReportPrint;
        /// <summary>
        /// Set in Page_Load and released in OnUnload; stays null when the request had no
        /// GSApplysID.
        /// </summary>
        private CrystalDecisions.CrystalReports.Engine.ReportDocument reportApplyDoc;

        private void Page_Load(object sender, System.EventArgs e)
        {
            // 在此处放置用户代码以初始化页面
            if(Request.QueryString["GSApplysID"]!=null)
     		{

                 GSApply Apply = new GSApply();
                System.Text.StringBuilder sb = new System.Text.StringBuilder ("Select "); 
			 sb.Append(" iD, "); 
			 sb.Append(" yYZZZCH_GS, "); 
			 sb.Append(" dbo.addCharSapace(apply_ID) apply_ID, ");
            // Each call takes the same row ID and yields one aliased apply_Project column.
            sb.Append("dbo.getBF(ID) apply_ProjectBF,");
            sb.Append("dbo.getBG(ID) apply_ProjectBG,");
            sb.Append("dbo.getHZ(ID) apply_ProjectHZ,");
            sb.Append("dbo.getIC(ID) apply_ProjectIC,");
            sb.Append("dbo.getNO(ID) apply_ProjectNO,");
            sb.Append("dbo.getQZ(ID) apply_ProjectQZ,");
            sb.Append("dbo.getXSB(ID) apply_ProjectXSB,");
            sb.Append("dbo.getYES(ID) apply_ProjectYES,");
            sb.Append("dbo.getYZ(ID) apply_ProjectYZ,");


			 
// Economic_ID is padded to two characters before spacing: 7 becomes '07', while 12 gives '012' and
// right(...,2) keeps '12'.
sb.Append("Organization_Name,artificial_Person_Name,  certificale_Type,  dbo.addCharSapace(certificale_ID) certificale_ID,  unit_PersonNum,  economic_Calling_Name,  dbo.addCharSapace(economic_Calling_ID) economic_Calling_ID,economic_Name, dbo.addCharSapace(right('0'+cast(Economic_ID as varchar(2)),2)) economic_ID,  register_Financing,  foreign_Invest_Name,  dbo.addCharSapace(foreign_Invest_ID) foreign_Invest_ID,  coin_TypeName,  dbo.addCharSapace(coin_TypeID) coin_TypeID,  apply_Unit_Address,  fact_Unit_Address,  dbo.addCharSapace(post_ID) post_ID,  tel_Num,  tel_SendNum,  tel_GuaNum,  te_FaxNum,  dbo.addCharSapace(corporation_Scale_ID) corporation_Scale_ID,  function_Area,  produce_Name1,  produce_Name2,  produce_Name3,  produce_Standard1,  produce_Standard2,  produce_Standard3,  dbo.addCharSapace(produce_ID1) produce_ID1,  dbo.addCharSapace(produce_ID2) produce_ID2,  dbo.addCharSapace(produce_ID3) produce_ID3,  manage_Scale,  apply_Copy_Num,  parent_Uint_Name,  dbo.addCharSapaceParent(parent_Uint_ID) parent_Uint_ID ,  confirm_Unit_Name,  dbo.addCharSapaceParent(confirm_Unit_ID) confirm_Unit_ID,  confirm_Unit_SN,  ");
            // Each date is split into separate year, month and day columns; only the year is cast
            // to varchar, so month and day stay numeric.
            sb.Append("cast(year(succeed_BeginDate) as varchar) succeed_BeginDateN, ");
            sb.Append("month(succeed_BeginDate) succeed_BeginDateY,");
            sb.Append("day(succeed_BeginDate) succeed_BeginDateR,");
            sb.Append("cast(year(succeed_EndDate) as varchar) succeed_EndDateN,");
            sb.Append("month(succeed_EndDate) succeed_EndDateY,");
            sb.Append("day(succeed_EndDate) succeed_EndDateR,");
			 sb.Append("applyPerson_Name, "); 
            sb.Append("cast(year(apply_Date) as varchar) apply_DateN, ");
			 sb.Append("month(apply_Date) apply_DateY,");
			  sb.Append("day(apply_Date) apply_DateR,");
			 sb.Append("rmark "); 
			 // Single quotes in the id are doubled so the value stays inside the quoted literal;
			 // id 12 gives where id='12'.
			 sb.Append("From GSApplys where id='"+Request.QueryString["GSApplysID"].ToString().Replace("'","''")+"'"); 

               DataSet MyDataSet=Apply .GetDataSetGSApplyBySQL(sb.ToString());
               //创建报表文档
                CrystalDecisions.CrystalReports.Engine.ReportDocument reportApply = new CrystalDecisions.CrystalReports.Engine.ReportDocument();
                reportApplyDoc = reportApply;

                //加载外部编写的报表模板
                string reportPath = Server.MapPath("LPrintReport.rpt");
                // MapPath resolves the relative name against this page's folder, so
                // LPrintReport.rpt must sit beside ApplyPrint.aspx.
                reportApply.Load(reportPath);

		        //设置报表数据源
                reportApply.SetDataSource (MyDataSet.Tables[0]);
                //将报表内容加载到报表预览工具上
                CrystalReportPrint.DisplayToolbar = false;
                CrystalReportPrint.DisplayGroupTree=false;
                CrystalReportPrint.ReportSource = reportApply ;			
                CrystalReportPrint.DataBind();//显示报表
            }
        }

        /// <summary>
        /// Close runs before Dispose, and the field is cleared afterwards so a second unload skips
        /// the block.
        /// </summary>
        protected override void OnUnload(EventArgs e)
        {
            if (reportApplyDoc != null)
            {
                reportApplyDoc.Close();
                reportApplyDoc.Dispose();
                reportApplyDoc = null;
            }
            base.OnUnload(e);
        }
        #region Web 窗体设计器生成的代码

        protected override void OnInit(EventArgs e)
        {
            //
            // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
            //
            InitializeComponent();
            // InitializeComponent runs first so Page_Load is attached before the Load event is
            // raised.
            base.OnInit(e);
        }
		
        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {    
            this.Load += new System.EventHandler(this.Page_Load);

        }
        #endregion
	}
}
