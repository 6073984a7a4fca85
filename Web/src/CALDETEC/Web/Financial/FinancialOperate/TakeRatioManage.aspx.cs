/*
 * Shows one company's take-ratio degree records in a grid, filtered by a chosen bank and project.
 * On the first request, Page_Load puts the company ID into txtID, shows the company name and fills
 * both drop-down lists with that company's banks and projects. It then binds the grid for the
 * first item of each list. After that, a change in either list calls RequestData again, so the
 * grid always matches the pair now selected. FullData reads the company ID only from txtID, which
 * keeps it across postbacks.
 */
namespace CALDETEC.Web.Financial.FinancialOperate
{
	using System;
	using System.Data;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using CALDETEC.DataAccess;
	using CALDETEC.Common;
	using CALDETEC.Common.Data;
	using CALDETEC.Common.Debug;
	using CALDETEC.BusinessRules;

	public class TakeRatioManage : CALDETEC.Web.PageBase
	{
		protected System.Web.UI.WebControls.TextBox Textbox1;
		protected System.Web.UI.WebControls.Label lblCompany;
		protected System.Web.UI.WebControls.TextBox txtID;
		protected System.Web.UI.WebControls.Button btnCount;
		protected System.Web.UI.WebControls.DropDownList ddlBankID;
		protected System.Web.UI.WebControls.Label Label4;
		protected System.Web.UI.WebControls.DropDownList ddlProjectID;
		protected System.Web.UI.WebControls.Label Label3;
		protected System.Web.UI.WebControls.DataGrid dgdTakeRatio;

		private void Page_Load(object sender, System.EventArgs e)
		{
			if (!Page.IsPostBack)
			{
				// The company ID comes from the session first, then from the request parameters,
				// and falls back to 1. Convert.ToInt32 below throws if the parameter is not
				// numeric.
				if(Session["nCompanyID"]!=null) txtID.Text=Session["nCompanyID"].ToString();
				else if (Request.Params["nCompanyID"] != null) txtID.Text = Request.Params["nCompanyID"].ToString();
					else txtID.Text="1";

				//获取公司名

				CompaniesDB myCompanysDB=new CompaniesDB();
				CompaniesDetail myCompanyDetail=myCompanysDB.GetCompaniesInfo(Convert.ToInt32(txtID.Text));
				lblCompany.Text=myCompanyDetail.sCompanyName;
				
				// FullData must run before RequestData, because RequestData reads the selected
				// items of the lists that FullData binds. If those lists are empty, the grid is
				// not bound.
				FullData();
				RequestData();
				
			}
		
		}

		#region 获取banks和项目数据，填入combox
		private void FullData()
		{
			#region banks
			
			string[] sOutColumns1={"nBankID","sBankName"};
			string[] sConColumns1={"nCompanyID"};
			// Each condition value carries its own leading comparison operator, so company 5 gives
			// the value "=5" for the column nCompanyID.
			string[] sConValues1={"="+txtID.Text};

			
			BanksDB myBanksDB=new BanksDB();
			BanksDetail[] arrBanksDetail=myBanksDB.GetBanksInfo(sOutColumns1,sConColumns1,sConValues1);
			// A null result leaves the bank list unbound and empty, and RequestData then skips the
			// grid.
			if (arrBanksDetail!=null)
			{
				DataTable myDataTable;
				myDataTable = ArraryToDataTable.rConvertArraryToDataTable(arrBanksDetail,typeof(BanksDetail));
				this.ddlBankID.DataSource = myDataTable;
				this.ddlBankID.DataValueField = "nBankID";
				this.ddlBankID.DataTextField = "sBankName";
				this.ddlBankID.DataBind();
			}
			#endregion
			#region 项目类信息
			
			string[] sOutColumns2={"nProjectID","sProjectName"};
			string[] sConColumns2={"nCompanyID"};
			string[] sConValues2={"="+txtID.Text};

			RealtyProjectsDB myRealtyProjectsDB=new RealtyProjectsDB();
			RealtyProjectsDetail[] arrRealtyProjectsDetail=myRealtyProjectsDB.GetRealtyProjectsInfo(sOutColumns2,sConColumns2,sConValues2);
			TraceDebug.nWriteLog(0,"财务设置","FullDate",arrRealtyProjectsDetail,typeof(RealtyProjectsDetail));
			if (arrRealtyProjectsDetail!=null)
			{
				DataTable myDataTable;
				myDataTable = ArraryToDataTable.rConvertArraryToDataTable(arrRealtyProjectsDetail,typeof(RealtyProjectsDetail));
				this.ddlProjectID.DataSource = myDataTable;
				this.ddlProjectID.DataValueField = "nProjectID";
				this.ddlProjectID.DataTextField = "sProjectName";
				this.ddlProjectID.DataBind();
			}
			#endregion
		}


		#endregion

		#region  combox选中指标改变后，根据相应的编号更新数据
		private void RequestData()
		{
			// Both lists need a selection. The selected Value strings are the bank and project IDs
			// bound in FullData, parsed back to integers.
			if (ddlProjectID.SelectedIndex>-1 && ddlBankID.SelectedIndex>-1 ) 
				dgdTakeRatioBind(Int32.Parse(ddlBankID.SelectedItem.Value),Int32.Parse(ddlProjectID.SelectedItem.Value));			

		}
		#endregion
		#region  绑定dgdTakeRatio
		private int dgdTakeRatioBind(int nBankID,int nProjectID)
		{

			int nRet=0;
			// "*" asks for all columns, and a record must match both the bank and the project.
			string[] sOut=new string[]{"*"};
			string[] sConColumns={"nBankID","nProjectID"};
			string[] sConValues={"="+nBankID.ToString(),"="+nProjectID.ToString()};
			TraceDebug.nWriteLog(0,"财务设置","TakeRatioDegreeSet/dgdTakeRatioDegreeSetBind"+txtID.Text);
			TakeRatioDegreeDB myTakeRatioDegreeDB=new TakeRatioDegreeDB();
			TakeRatioDegreeDetail[] myTakeRatioDegreeDetail=myTakeRatioDegreeDB.GetTakeRatioDegreeInfo(sOut,sConColumns,sConValues);
			TraceDebug.nWriteLog(0,"财务设置","TakeRatioDegreeSet/dgdTakeRatioDegreeSetBind 取到数据",myTakeRatioDegreeDetail,typeof(TakeRatioDegreeDetail));
			DataTable dtTakeRatioDegreeDetail=ArraryToDataTable.rConvertArraryToDataTable(myTakeRatioDegreeDetail,typeof(TakeRatioDegreeDetail));
			
			if(myTakeRatioDegreeDetail!=null)
			{
				dgdTakeRatio.AllowPaging=true;
				int nRecordCount	=dtTakeRatioDegreeDetail.Rows.Count;
				bool bIsHavingData	=(nRecordCount!=0);
				int nPageCount;
			
				int dgdPageSize		=dgdTakeRatio.PageSize;
				// This rounds the page count up: 25 records with a page size of 10 give 25 % 10 =
				// 5, so there are 25 / 10 + 1 = 3 pages.
				if(nRecordCount%dgdPageSize==0)	nPageCount=nRecordCount/dgdPageSize;
				else							nPageCount=nRecordCount/dgdPageSize+1;

				// If the data shrank, a page index past the last page (such as 3 when only pages 0
				// to 2 exist) is reset to the first page. A paged DataGrid rejects an out-of-range
				// index on DataBind.
				if(nPageCount<=dgdTakeRatio.CurrentPageIndex||dgdTakeRatio.CurrentPageIndex<0)
					dgdTakeRatio.CurrentPageIndex	=0;

				if(dgdTakeRatio.SelectedIndex == -1||dgdTakeRatio.SelectedIndex>=nRecordCount)
					dgdTakeRatio.SelectedIndex = 0;
				dgdTakeRatio.SelectedIndex = 0;

				nRet=0;

			}
			else
			{
				dtTakeRatioDegreeDetail.Clear();
				dgdTakeRatio.AllowPaging=false;
				// Returns -1 when no record array came back and 0 otherwise; the callers shown
				// ignore the value.
				nRet=-1;
			}
			
			dgdTakeRatio.DataSource=dtTakeRatioDegreeDetail;
			dgdTakeRatio.DataBind();
			return nRet;
		}
		#endregion

		#region Web Form Designer generated code
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			base.OnInit(e);
			base.CALDETEC_PageInit(this); 

		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.ddlBankID.SelectedIndexChanged += new System.EventHandler(this.ddlBankID_SelectedIndexChanged);
			this.ddlProjectID.SelectedIndexChanged += new System.EventHandler(this.ddlProjectID_SelectedIndexChanged);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		#region 重新查询Banks和Projects显示
		/// <summary>
		/// A change in either list rebinds the grid for the new bank and project pair.
		/// </summary>
		private void ddlProjectID_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			RequestData();
		}

		private void ddlBankID_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			RequestData();
			
		}
		#endregion

		#region 打印统计
		private void btnCount_Click(object sender, System.EventArgs e)
		{

		}

		#endregion

	}
}
