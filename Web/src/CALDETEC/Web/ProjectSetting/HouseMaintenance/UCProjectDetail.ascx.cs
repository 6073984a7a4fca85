/*
 * Drives a form for one project record: it fills text boxes and drop-down lists from the data
 * layer, clears them for a new entry, and writes changes back through ProjectMng for insert,
 * update and delete. DataRefash loads a stored project, and NewRecord prepares a blank one for a
 * given company. Both set txtSaveStatus, and ButtonSave later reads it to choose between
 * InsertProject and UpdateProject. LockmyUC and unLockmyUC switch the inputs between read-only and
 * editable. After a successful write, the control reloads itself and calls back into the
 * ProjectManage page that holds it, so the grid on that page is rebound for the company.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using CALDETEC.DataAccess;

using CALDETEC.BusinessRules;
using CALDETEC.Common;
using CALDETEC.Web.Toolkit;
using CALDETEC.Common.Data;

namespace CALDETEC.Web.ProjectSetting.HouseMaintenance
{
	/// <summary>
	/// Each protected field below is bound by ASP.NET to the control in the markup with the same
	/// ID. Renaming a field without renaming that control leaves the field null, and the first
	/// method that touches it throws.
	/// </summary>
	public abstract class UCProjectDetail : System.Web.UI.UserControl
	{
		#region 自己定义变量
		protected System.Web.UI.WebControls.TextBox txtsLandNo;
		protected System.Web.UI.WebControls.TextBox txtsProjectName;
		protected System.Web.UI.WebControls.TextBox txtsDesignUsage;
		protected System.Web.UI.WebControls.TextBox txtsLogoPicture;
		protected System.Web.UI.WebControls.TextBox txtdlLandArea;
		protected System.Web.UI.WebControls.TextBox txtsPlace;
		protected System.Web.UI.WebControls.TextBox txtdlBaseArea;
		protected System.Web.UI.WebControls.TextBox txtdtCreateDate;
		protected System.Web.UI.WebControls.TextBox txtdlPublicArea;
		protected System.Web.UI.WebControls.TextBox txtsLandObtainMetod;
		protected System.Web.UI.WebControls.TextBox txtdlBuildArea;
		protected System.Web.UI.WebControls.TextBox txtsLandUsingCertType;
		protected System.Web.UI.WebControls.TextBox txtsLandUsingCertNo;
		protected System.Web.UI.WebControls.TextBox txtsPlanCertNo;
		protected System.Web.UI.WebControls.TextBox txtsBuildStyle;
		protected System.Web.UI.WebControls.TextBox txtsSaleCertType;
		protected System.Web.UI.WebControls.TextBox txtdtBeginSale;
		protected System.Web.UI.WebControls.TextBox txtsExportSaleCertNo;
		protected System.Web.UI.WebControls.TextBox txtdlSubscription;
		protected System.Web.UI.WebControls.TextBox txtsBuildCertNo;
		protected System.Web.UI.WebControls.TextBox txtdlSincerityAmount;
		protected System.Web.UI.WebControls.TextBox txtdtBeginUsingTime;
		protected System.Web.UI.WebControls.TextBox txtdtEndUsingTime;
		protected System.Web.UI.WebControls.TextBox txtsEstablishment;
		protected System.Web.UI.WebControls.Label lblnCityID;
		protected System.Web.UI.WebControls.Label lblsLandNo;
		protected System.Web.UI.WebControls.Label lblsProjectName;
		protected System.Web.UI.WebControls.Label lblsDesignUsage;
		protected System.Web.UI.WebControls.Label lblsLogoPicture;
		protected System.Web.UI.WebControls.Label lbldlLandArea;
		protected System.Web.UI.WebControls.Label lblsPlace;
		protected System.Web.UI.WebControls.Label lbldlBaseArea;
		protected System.Web.UI.WebControls.Label lbldtCreateDate;
		protected System.Web.UI.WebControls.Label lbldlPublicArea;
		protected System.Web.UI.WebControls.Label lblsLandObtainMetod;
		protected System.Web.UI.WebControls.Label lbldlBuildArea;
		protected System.Web.UI.WebControls.Label lblsLandUsingCertType;
		protected System.Web.UI.WebControls.Label lblsSaleCertType;
		protected System.Web.UI.WebControls.Label lblsBuildStyle;
		protected System.Web.UI.WebControls.Label lblsSaleCertNo;
		protected System.Web.UI.WebControls.Label lbldtBeginSale;
		protected System.Web.UI.WebControls.Label lblsExportSaleCertNo;
		protected System.Web.UI.WebControls.Label lbldlSubscription;
		protected System.Web.UI.WebControls.Label lblsBuildCertNo;
		protected System.Web.UI.WebControls.Label lbldlSincerityAmount;
		protected System.Web.UI.WebControls.Label lblnRoundTypeID;
		protected System.Web.UI.WebControls.Label lbldtEndUsingTime;
		protected System.Web.UI.WebControls.Label lblsEstablishment;
		protected System.Web.UI.WebControls.Label lblsStatus;
		protected System.Web.UI.WebControls.Label lblsDescription;
		protected System.Web.UI.WebControls.Label lblsLandUsingCertNo;
		/// <summary>
		/// txtSaleCertType and txtsSaleCertType are two different boxes. The first holds
		/// sSaleCertNo and the second holds sSaleCertType. DataRefash, InsertProject and
		/// UpdateProject all use this same pairing, so a value makes the full round trip.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtSaleCertType;
		protected System.Web.UI.WebControls.Label lblsPlanCertNo;
		protected System.Web.UI.WebControls.DropDownList ddlStatus;
		protected System.Web.UI.WebControls.TextBox txtsDescription;
		protected System.Web.UI.WebControls.Label lblnCompanyID;
		protected System.Web.UI.WebControls.DropDownList ddlCompanyName;
		/// <summary>
		/// Holds the company the form was opened for. InsertProject, UpdateProject and
		/// DeleteProject read it to tell the parent page which company's grid to rebind. The
		/// project's own company is saved from ddlCompanyName instead.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtnCompanyID;
		/// <summary>
		/// Is parsed with int.Parse, with no check, on insert and update. NewRecord therefore
		/// always ends by writing an integer here, either the company's city ID or "0".
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtnCityID;
		protected System.Web.UI.WebControls.Label lbldtBeginUsingTime;
		/// <summary>
		/// This and the range and regular-expression validators below decide Page.IsValid.
		/// InsertProject and UpdateProject save nothing while any of them fails.
		/// </summary>
		protected System.Web.UI.WebControls.RequiredFieldValidator rfvProjectName;
		/// <summary>
		/// Key of the record being shown. UpdateProject and DeleteProject read it back to know
		/// which project to write. NewRecord sets it to "0".
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtnProjectID;
		protected System.Web.UI.WebControls.DropDownList ddlRoundType;
		protected System.Web.UI.WebControls.TextBox txtsCityName;
		/// <summary>
		/// Mode flag kept on the form between postbacks. It holds "Modify" after DataRefash and
		/// "AddNew" after NewRecord. ButtonSave inserts only on the exact text "AddNew"; every
		/// other value, including an empty one, leads to an update.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtSaveStatus;
		protected System.Web.UI.WebControls.ValidationSummary vdsProject;
		protected System.Web.UI.WebControls.RangeValidator rgvCreatedate;
		protected System.Web.UI.WebControls.RangeValidator rgvBeginSale;
		protected System.Web.UI.WebControls.RangeValidator rgvBeginUsingTime;
		protected System.Web.UI.WebControls.RangeValidator rgvEndUsingTime;
		protected System.Web.UI.WebControls.RegularExpressionValidator revLandArea;
		protected System.Web.UI.WebControls.RegularExpressionValidator revBaseArea;
		protected System.Web.UI.WebControls.RegularExpressionValidator revPublicArea;
		protected System.Web.UI.WebControls.RegularExpressionValidator revBuildArea;
		protected System.Web.UI.WebControls.RegularExpressionValidator revSubscription;
		protected System.Web.UI.WebControls.RegularExpressionValidator revSincerityAmount;
		protected System.Web.UI.WebControls.Label lblRoundDigit;
		protected System.Web.UI.WebControls.TextBox txtnRoundDigit;
		protected System.Web.UI.WebControls.Label lbldtDevelopEngConPreNo;
		protected System.Web.UI.WebControls.Label lblnCarTotal;
		protected System.Web.UI.WebControls.Label lblsLandUsingSaleContNo;
		protected System.Web.UI.WebControls.TextBox txtnCarTotal;
		protected System.Web.UI.WebControls.RangeValidator rgvRoundDigit;
		protected System.Web.UI.WebControls.TextBox txtsLandUsingSaleContNo;
		protected System.Web.UI.WebControls.TextBox txtdtPublicLandUsingCertNoGetDate;
		protected System.Web.UI.WebControls.TextBox txtdtDevelopEngProPreNoGetDate;
		protected System.Web.UI.WebControls.Label lblsPublicLandUsingCertNo;
		protected System.Web.UI.WebControls.Label lblsDevelopEngProPreNo;
		protected System.Web.UI.WebControls.TextBox txtsDevelopEngProPreNo;
		protected System.Web.UI.WebControls.Label lblsDevelopEngConPreNo;
		protected System.Web.UI.WebControls.TextBox txtsDevelopEngConPreNo;
		protected System.Web.UI.WebControls.Label lblsMerchandiseSellPreNo;
		protected System.Web.UI.WebControls.TextBox txtsMerchandiseSellPreNo;
		protected System.Web.UI.WebControls.TextBox txtsDevelopUsingLandProPreNo;
		protected System.Web.UI.WebControls.Label lblsDevelopUsingLandProPreNo;
		protected System.Web.UI.WebControls.TextBox txtdtDevelopUsingLandProPreNoGetDate;
		protected System.Web.UI.WebControls.TextBox txtdtDevelopEngConPreNoGetDate;
		protected System.Web.UI.WebControls.TextBox txtdtMerchandiseSellPreNoGetDate;
		protected System.Web.UI.WebControls.TextBox txtsPublicLandUsingCertNo;
		/// <summary>
		/// Set on every Load from the hosting page. The cast throws InvalidCastException if the
		/// control is placed on a page that is not a ProjectManage. Methods that call
		/// RefrashDataGridBind need Load to have run first in the request.
		/// </summary>
		public ProjectManage ParentPage;
		#endregion
		/// <summary>
		/// Attached to Load by InitializeComponent, which OnInit calls.
		/// </summary>
		private void Page_Load(object sender,EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			ParentPage = (ProjectManage) Page;
		}

		///<summary>
		///刷新界面数据
		///</summary>
		public void DataRefash(int nProjectID)
		{
			// Fills the form from the project with the given ID. Numbers are shown with ToString
			// and dates with ToShortDateString, so what appears follows the server's current
			// culture. Under a culture with "/" as date separator, a date may show as "3/5/2020";
			// the later DateTime.Parse on save reads it back in that same culture.
			CALDETEC.Common.Debug.TraceDebug.nWriteLog(CALDETEC.Common.Debug.TraceDebug.nLogLebel.nLogPrompt, "项目设置（页面层）",
				"DataRefash() 取项目详细信息", nProjectID.ToString());
			// When no record comes back, only an abort-level log entry is written. The boxes keep
			// whatever they held before, and txtSaveStatus is not changed.
			RealtyProjectsDetail objInfo = new CALDETEC.DataAccess.RealtyProjectsDB().GetRealtyProjectsInfo(nProjectID);

			if (objInfo != null) 
			{
				// Takes the ID from the argument, not from the loaded record.
				txtnProjectID.Text = nProjectID.ToString();
				txtsProjectName.Text = objInfo.sProjectName;
				txtnCompanyID.Text = objInfo.nCompanyID.ToString();
				txtnCityID.Text = objInfo.nCityID.ToString();
				txtsLogoPicture.Text = objInfo.sLogoPicture;
				txtdlSubscription.Text = objInfo.dlSubscription.ToString();
				txtdlSincerityAmount.Text = objInfo.dlSincerityAmount.ToString();
				txtSaleCertType.Text = objInfo.sSaleCertNo;
				txtsExportSaleCertNo.Text = objInfo.sExportSaleCertNo;
				txtdtBeginSale.Text = objInfo.dtBeginSale.ToShortDateString();
				txtsPlace.Text = objInfo.sPlace;
				txtsLandNo.Text = objInfo.sLandNo;
				txtsLandObtainMetod.Text = objInfo.sLandObtainMetod;
				txtsLandUsingCertType.Text = objInfo.sLandUsingCertType;
				txtsLandUsingCertNo.Text = objInfo.sLandUsingCertNo;
				txtsDesignUsage.Text = objInfo.sDesignUsage;
				txtdtBeginUsingTime.Text = objInfo.dtBeginUsingTime.ToShortDateString();
				txtdtEndUsingTime.Text = objInfo.dtEndUsingTime.ToShortDateString();
				txtdlLandArea.Text = objInfo.dlLandArea.ToString();
				txtdlBaseArea.Text = objInfo.dlBaseArea.ToString();
				txtdlPublicArea.Text = objInfo.dlPublicArea.ToString();
				txtdlBuildArea.Text = objInfo.dlBuildArea.ToString();
				txtsDescription.Text = objInfo.sDescription;
				txtsPlanCertNo.Text = objInfo.sPlanCertNo;
				txtsBuildCertNo.Text = objInfo.sBuildCertNo;
				txtsSaleCertType.Text = objInfo.sSaleCertType;
				txtdtCreateDate.Text = objInfo.dtCreateDate.ToShortDateString();
				txtsBuildStyle.Text = objInfo.sBuildStyle;
				txtsEstablishment.Text = objInfo.sEstablishment;
				// Each list is rebound just before its value is selected. The select helpers
				// search the current Items, so binding after selecting would discard the choice.
				ListAllRoundType();
				ddlSelectedRoundType(objInfo.nRoundTypeID.ToString());
				// From here on, ButtonSave treats the form as an update of this record.
				txtSaveStatus.Text = "Modify";
				txtsCityName.Text = objInfo.sCityName;
				ListAllCompanyName();
				DropDownlistSelectedCompanyName(objInfo.nCompanyID.ToString());
				ListAllStatus();
				// sStatus is matched against the item values, which are the nID column of the
				// status list. A stored status "1" therefore selects the item whose nID is 1.
				DropDownlistSelectedStatus(objInfo.sStatus);
				txtnRoundDigit.Text = objInfo.nRoundDigit.ToString();
				txtsPublicLandUsingCertNo.Text = objInfo.sPublicLandUsingCertNo;
				txtsDevelopUsingLandProPreNo.Text = objInfo.sDevelopUsingLandProPreNo;
				txtsDevelopEngProPreNo.Text = objInfo.sDevelopEngProPreNo;
				txtsDevelopEngConPreNo.Text = objInfo.sDevelopEngConPreNo;
				txtsMerchandiseSellPreNo.Text = objInfo.sMerchandiseSellPreNo;
				txtdtPublicLandUsingCertNoGetDate.Text =objInfo.dtPublicLandUsingCertNoGetDate.ToShortDateString();
				txtdtDevelopUsingLandProPreNoGetDate.Text = objInfo.dtDevelopUsingLandProPreNoGetDate.ToShortDateString();
				txtdtDevelopEngProPreNoGetDate.Text = objInfo.dtDevelopEngProPreNoGetDate.ToShortDateString();
				txtdtDevelopEngConPreNoGetDate.Text = objInfo.dtDevelopEngConPreNoGetDate.ToShortDateString();
				txtdtMerchandiseSellPreNoGetDate.Text = objInfo.dtMerchandiseSellPreNoGetDate.ToShortDateString();
				txtnCarTotal.Text = objInfo.nCarTotal.ToString();
				txtsLandUsingSaleContNo.Text = objInfo.sLandUsingSaleContNo;
			} 
			else
				CALDETEC.Common.Debug.TraceDebug.nWriteLog(CALDETEC.Common.Debug.TraceDebug.nLogLebel.nLogAbort, "项目设置（小项目页面层）",
					".GetRealtyProjectsInfo (nProjectID)", objInfo, typeof(RealtyProjectsDetail));

		}
		///<summary>
		///新建记录
		///</summary>
		public void NewRecord(int nCompanyID)
		{
			// Key "0" marks a record that does not exist yet. The box is disabled so the user
			// cannot type an ID for an insert.
			txtnProjectID.Text = "0";
			txtnProjectID.Enabled = false;
			txtsProjectName.Text = "";
			txtnCompanyID.Text = nCompanyID.ToString();
			txtnCityID.Text = "";
			txtsLogoPicture.Text = "";
			// Numeric defaults are written as parseable text, so CheckData accepts them and
			// InsertProject stores zero rather than leaving the field unset.
			txtdlSubscription.Text = "0.0";
			txtdlSincerityAmount.Text = "0.0";
			txtSaleCertType.Text = "";
			txtsExportSaleCertNo.Text = "";
			// Binds the status list without selecting anything, so the first item shows. The same
			// happens for the round-type list below.
			ListAllStatus();
			// Every date box starts at today's date with no time part.
			txtdtBeginSale.Text = DateTime.Now.Date.ToShortDateString();
			txtsPlace.Text = "";
			txtsLandNo.Text = "";
			txtsLandObtainMetod.Text = "";
			txtsLandUsingCertType.Text = "";
			txtsLandUsingCertNo.Text = "";
			txtsDesignUsage.Text = "";
			txtdtBeginUsingTime.Text = DateTime.Now.Date.ToShortDateString();
			txtdtEndUsingTime.Text = DateTime.Now.Date.ToShortDateString();
			txtdlLandArea.Text = "0";
			txtdlBaseArea.Text = "0";
			txtdlPublicArea.Text = "0";
			txtdlBuildArea.Text = "0";
			txtsDescription.Text = "";
			txtsPlanCertNo.Text = "";
			txtsBuildCertNo.Text = "";
			txtsSaleCertType.Text = "";
			txtdtCreateDate.Text = DateTime.Now.Date.ToShortDateString();
			txtsBuildStyle.Text = "";
			txtsEstablishment.Text = "";
			// The company list must be bound before DropDownlistSelectedCompanyName runs further
			// down, because that helper only searches existing items.
			ListAllRoundType();
			ListAllCompanyName();
			// The next ButtonSave will call InsertProject.
			txtSaveStatus.Text = "AddNew";
			txtnRoundDigit.Text = "0";
			txtsPublicLandUsingCertNo.Text = "";
			txtsDevelopUsingLandProPreNo.Text = "";
			txtsDevelopEngProPreNo.Text = "";
			txtsDevelopEngConPreNo.Text = "";
			txtsMerchandiseSellPreNo.Text = "";
			txtdtPublicLandUsingCertNoGetDate.Text = DateTime.Now.Date.ToShortDateString();
			txtdtDevelopUsingLandProPreNoGetDate.Text = DateTime.Now.Date.ToShortDateString();
			txtdtDevelopEngProPreNoGetDate.Text = DateTime.Now.Date.ToShortDateString();
			txtdtDevelopEngConPreNoGetDate.Text = DateTime.Now.Date.ToShortDateString();
			txtdtMerchandiseSellPreNoGetDate.Text = DateTime.Now.Date.ToShortDateString();
			txtnCarTotal.Text = "0";
			txtsLandUsingSaleContNo.Text = "";

			// Selects the company the form was opened for. If that ID is not in the list, the
			// first item stays selected.
			DropDownlistSelectedCompanyName(nCompanyID.ToString());
			// Takes the city from the chosen company's record. txtnCityID was cleared above and is
			// always overwritten in one of the two branches below.
			CompaniesDetail objInfo = new CALDETEC.DataAccess.CompaniesDB().GetCompaniesInfo(nCompanyID);
			if(objInfo!=null)
			{
				txtsCityName.Text = objInfo.sCityName;
				txtnCityID.Text = objInfo.nCityID.ToString();
			}
			else
			{
				// The error text goes into the city name box. The city ID becomes "0", so
				// int.Parse in InsertProject still succeeds; a save from this state stores city 0.
				txtsCityName.Text = "操作数据库错误！";
				txtnCityID.Text = "0";
			}
		}

		///<summary>
		///锁定选项
		///</summary>
		public void LockmyUC()
		{
			// Disables every input listed here after a save. Any new input added to the form must
			// be added both here and in unLockmyUC to follow the lock state. txtnProjectID and
			// ddlCompanyName are not set by either method.
			ddlStatus.Enabled = false;
			txtsProjectName.Enabled = false;
			txtnCompanyID.Enabled = false;
			txtnCityID.Enabled = false;
			txtsLogoPicture.Enabled = false;
			txtdlSubscription.Enabled = false;
			txtdlSincerityAmount.Enabled = false;
			txtSaleCertType.Enabled = false;
			txtsExportSaleCertNo.Enabled = false;
			txtdtBeginSale.Enabled = false;
			txtsPlace.Enabled = false;
			txtsLandNo.Enabled = false;
			txtsLandObtainMetod.Enabled = false;
			txtsLandUsingCertType.Enabled = false;
			txtsLandUsingCertNo.Enabled = false;
			txtsDesignUsage.Enabled = false;
			txtdtBeginUsingTime.Enabled = false;
			txtdtEndUsingTime.Enabled = false;
			txtdlLandArea.Enabled = false;
			txtdlBaseArea.Enabled = false;
			txtdlPublicArea.Enabled = false;
			txtdlBuildArea.Enabled = false;
			txtsDescription.Enabled = false;
			txtsPlanCertNo.Enabled = false;
			txtsBuildCertNo.Enabled = false;
			txtsSaleCertType.Enabled = false;
			txtdtCreateDate.Enabled = false;
			txtsBuildStyle.Enabled = false;
			txtsEstablishment.Enabled = false;
			ddlRoundType.Enabled = false;
			txtnRoundDigit.Enabled = false;
			txtdtPublicLandUsingCertNoGetDate.Enabled = false;
			txtdtDevelopUsingLandProPreNoGetDate.Enabled = false;
			txtdtDevelopEngProPreNoGetDate.Enabled = false;
			txtdtDevelopEngConPreNoGetDate.Enabled = false;
			txtdtMerchandiseSellPreNoGetDate.Enabled = false;
			txtnCarTotal.Enabled = false;
			txtsLandUsingSaleContNo.Enabled = false;
			txtsPublicLandUsingCertNo.Enabled = false;
			txtsDevelopUsingLandProPreNo.Enabled = false;
			txtsDevelopEngProPreNo.Enabled = false;
			txtsDevelopEngConPreNo.Enabled = false;
			txtsMerchandiseSellPreNo.Enabled = false;
		}

		///<summary>
		///解锁选项
		///</summary>
		public void unLockmyUC() 
		{
			// Enables the same inputs that LockmyUC disables.
			ddlStatus.Enabled = true;
			txtsProjectName.Enabled = true;
			txtnCompanyID.Enabled = true;
			txtnCityID.Enabled = true;
			txtsLogoPicture.Enabled = true;
			txtdlSubscription.Enabled = true;
			txtdlSincerityAmount.Enabled = true;
			txtSaleCertType.Enabled = true;
			txtsExportSaleCertNo.Enabled = true;
			txtdtBeginSale.Enabled = true;
			txtsPlace.Enabled = true;
			txtsLandNo.Enabled = true;
			txtsLandObtainMetod.Enabled = true;
			txtsLandUsingCertType.Enabled = true;
			txtsLandUsingCertNo.Enabled = true;
			txtsDesignUsage.Enabled = true;
			txtdtBeginUsingTime.Enabled = true;
			txtdtEndUsingTime.Enabled = true;
			txtdlLandArea.Enabled = true;
			txtdlBaseArea.Enabled = true;
			txtdlPublicArea.Enabled = true;
			txtdlBuildArea.Enabled = true;
			txtsDescription.Enabled = true;
			txtsPlanCertNo.Enabled = true;
			txtsBuildCertNo.Enabled = true;
			txtsSaleCertType.Enabled = true;
			txtdtCreateDate.Enabled = true;
			txtsBuildStyle.Enabled = true;
			txtsEstablishment.Enabled = true;
			ddlRoundType.Enabled = true;
			txtnRoundDigit.Enabled = true;
			txtdtPublicLandUsingCertNoGetDate.Enabled = true;
			txtdtDevelopUsingLandProPreNoGetDate.Enabled = true;
			txtdtDevelopEngProPreNoGetDate.Enabled = true;
			txtdtDevelopEngConPreNoGetDate.Enabled = true;
			txtdtMerchandiseSellPreNoGetDate.Enabled = true;
			txtnCarTotal.Enabled = true;
			txtsLandUsingSaleContNo.Enabled = true;
			txtsLandUsingSaleContNo.Enabled = true;
			txtsPublicLandUsingCertNo.Enabled = true;
			txtsDevelopUsingLandProPreNo.Enabled = true;
			txtsDevelopEngProPreNo.Enabled = true;
			txtsDevelopEngConPreNo.Enabled = true;
			txtsMerchandiseSellPreNo.Enabled = true;
		}
		///<summary>
		///List所有公司名称
		///</summary>
		private void ListAllCompanyName()
		{
			// Asks CompaniesDB for just two columns: the list value and the list text. It passes
			// one name/value filter pair, both empty.
			string[] sCompaniesDB = new string[2];
			sCompaniesDB[0]="nCompanyID";
			sCompaniesDB[1]="sCompanyName";
			string[] sFieldName=new string[1];
			string[] sFieldValue=new string[1];
			sFieldName[0]="";
			sFieldValue[0]="";
			CompaniesDetail[] objInfo = new CompaniesDB().GetCompaniesInfo(sCompaniesDB, sFieldName, sFieldValue);
			CALDETEC.Common.Debug.TraceDebug.nWriteLog(CALDETEC.Common.Debug.TraceDebug.nLogLebel.nLogPrompt, "项目设置(页面层)",
				"ListAllCompanyName()取公司信息", objInfo, typeof(CompaniesDetail));

			// The list always ends up with at least one item, so SelectedItem is non-null when
			// InsertProject or UpdateProject reads it. There are three cases: no result at all, an
			// empty result, or real rows.
			if (objInfo!=null)
			{
				// The converted table must have the nCompanyID and sCompanyName columns, because
				// the placeholder row below writes to them by name.
				DataTable dtTradeEngine=ArraryToDataTable.rConvertArraryToDataTable(objInfo, typeof(CompaniesDetail));
				if (dtTradeEngine.Rows.Count ==0)
				{
					DataRow rowNew=dtTradeEngine.NewRow();
					// The string "0" is converted by ADO.NET to the column's type. If the user
					// saves with this placeholder selected, int.Parse in InsertProject gives
					// company 0.
					rowNew["nCompanyID"]= "0" ;
					rowNew["sCompanyName"]= "没有数据" ;
					dtTradeEngine.Rows.InsertAt(rowNew,0);
				}			
				this.ddlCompanyName.DataSource=dtTradeEngine;
				this.ddlCompanyName.DataBind();		
			}
			else
			{
				// A table built by hand with the same two column names stands in when the data
				// layer returns null. The list then binds the same way as in the normal case.
				DataTable dtTradeEngine = new DataTable();
				dtTradeEngine.Columns.Add(new DataColumn("nCompanyID" , typeof(int)));
				dtTradeEngine.Columns.Add(new DataColumn("sCompanyName" , typeof(string)));
				DataRow rowNew=dtTradeEngine.NewRow();
				rowNew["nCompanyID"]= "0" ;
				rowNew["sCompanyName"]= "没有数据" ;
				dtTradeEngine.Rows.InsertAt(rowNew,0);
				this.ddlCompanyName.DataSource=dtTradeEngine;
				this.ddlCompanyName.DataBind();	
			}
		}

		//按公司ID选择公司
		private void DropDownlistSelectedCompanyName(string sID)
		{
			// An empty ID leaves the current selection alone. Matching is an exact string compare
			// on the item value: "12" selects an item with value "12" but not "012". The loop
			// stops at the first match.
			if (sID!="")
			{
				for (int i=0;i<ddlCompanyName.Items.Count;i++)
				{
					if (sID==ddlCompanyName.Items[i].Value.ToString())
					{
						ddlCompanyName.Items[i].Selected=true;
						break;
					}
				}
			}
		}

		///<summary>
		///List所有项目状态
		///</summary>
		private void ListAllStatus()
		{
			// Reads the run-time parameters named ProjectStatus. The list value is nID and the
			// text is sParameterValue.
			string[] sRunTimeParamterDB = new string[2];
			sRunTimeParamterDB[0]="nID";
			sRunTimeParamterDB[1]="sParameterValue";
			string[] sFieldName=new string[1];
			string[] sFieldValue=new string[1];
			sFieldName[0]="sParameterName";
			// The filter value holds its own "=" and quotes, written as a condition fragment
			// rather than a plain value.
			sFieldValue[0]="='ProjectStatus'";
			RunTimeParameterDetail[] objInfo = new RunTimeParameterDB().GetRunTimeParameterInfo(sRunTimeParamterDB, sFieldName, sFieldValue);
			CALDETEC.Common.Debug.TraceDebug.nWriteLog(CALDETEC.Common.Debug.TraceDebug.nLogLebel.nLogPrompt, "项目设置(页面层)",
				"ListAllCompanyName()取项目状态信息", objInfo, typeof(RunTimeParameterDetail));

			// The two fallbacks differ. An empty result adds a placeholder with nID 0, while a
			// null result adds a default status with nID 1. Saving in each state stores sStatus
			// "0" or "1".
			if (objInfo!=null)
			{
				DataTable dtTradeEngine=ArraryToDataTable.rConvertArraryToDataTable(objInfo, typeof(RunTimeParameterDetail));
				if (dtTradeEngine.Rows.Count ==0)
				{
					DataRow rowNew=dtTradeEngine.NewRow();
					rowNew["nID"]= "0" ;
					rowNew["sParameterValue"]= "没有数据" ;
					dtTradeEngine.Rows.InsertAt(rowNew,0);
				}			
				this.ddlStatus.DataSource=dtTradeEngine;
				this.ddlStatus.DataBind();		
			}
			else
			{
				DataTable dtTradeEngine = new DataTable();
				dtTradeEngine.Columns.Add(new DataColumn("nID" , typeof(int)));
				dtTradeEngine.Columns.Add(new DataColumn("sParameterValue" , typeof(string)));
				DataRow rowNew=dtTradeEngine.NewRow();
				// Status ID 1 is the default choice offered when the parameter lookup fails.
				rowNew["nID"]= "1" ;
				rowNew["sParameterValue"]= "未开盘" ;
				dtTradeEngine.Rows.InsertAt(rowNew,0);
				this.ddlStatus.DataSource=dtTradeEngine;
				this.ddlStatus.DataBind();	
			}
		}

		//按状态的值选择状态
		private void DropDownlistSelectedStatus(string sID)
		{
			if (sID!="")
			{
				for (int i=0;i<ddlStatus.Items.Count;i++)
				{
					if (sID==ddlStatus.Items[i].Value.ToString())
					{
						ddlStatus.Items[i].Selected=true;
						break;
					}
				}
			}
		}
		///<summary>
		///List所有取整方式
		///</summary>
		private void ListAllRoundType()
		{
			// Same three-way pattern as ListAllStatus, but for the parameters named RoundTypeID.
			// The selected nID is what InsertProject and UpdateProject store as nRoundTypeID.
			string[] sRunTimeParamterDB = new string[2];
			sRunTimeParamterDB[0]="nID";
			sRunTimeParamterDB[1]="sParameterValue";
			string[] sFieldName=new string[1];
			string[] sFieldValue=new string[1];
			sFieldName[0]="sParameterName";
			sFieldValue[0]="='RoundTypeID'";
			// Logs the query arguments before the lookup; the result is logged after it.
			CALDETEC.Common.Debug.TraceDebug.nWriteLog(CALDETEC.Common.Debug.TraceDebug.nLogLebel.nLogPrompt, "项目设置(项目资料页面层)", "ListAllSaleStatus",
				"sQueryContent="+sRunTimeParamterDB+", sParamName="+sFieldName+", sParamValue="+sFieldValue);  
			RunTimeParameterDetail[] objInfo = new RunTimeParameterDB().GetRunTimeParameterInfo(sRunTimeParamterDB, sFieldName, sFieldValue);
			CALDETEC.Common.Debug.TraceDebug.nWriteLog(CALDETEC.Common.Debug.TraceDebug.nLogLebel.nLogPrompt, "项目设置(页面层)",
				"ListAllCompanyName()取项目取整方式信息", objInfo, typeof(RunTimeParameterDetail));

			if (objInfo!=null)
			{
				DataTable dtTradeEngine=ArraryToDataTable.rConvertArraryToDataTable(objInfo, typeof(RunTimeParameterDetail));
				if (dtTradeEngine.Rows.Count ==0)
				{
					DataRow rowNew=dtTradeEngine.NewRow();
					rowNew["nID"]= "0" ;
					rowNew["sParameterValue"]= "没有数据" ;
					dtTradeEngine.Rows.InsertAt(rowNew,0);
				}			
				this.ddlRoundType.DataSource=dtTradeEngine;
				this.ddlRoundType.DataBind();		
			}
			else
			{
				DataTable dtTradeEngine = new DataTable();
				dtTradeEngine.Columns.Add(new DataColumn("nID" , typeof(int)));
				dtTradeEngine.Columns.Add(new DataColumn("sParameterValue" , typeof(string)));
				DataRow rowNew=dtTradeEngine.NewRow();
				// On a null result, round type 1 is offered so that int.Parse on save still gets a
				// number.
				rowNew["nID"]= "1" ;
				rowNew["sParameterValue"]= "四舍五入" ;
				dtTradeEngine.Rows.InsertAt(rowNew,0);
				this.ddlRoundType.DataSource=dtTradeEngine;
				this.ddlRoundType.DataBind();	
			}
		}

		//按取整方式的值选择取整方式
		private void ddlSelectedRoundType(string sID)
		{
			// Same exact-match selection as DropDownlistSelectedCompanyName, applied to the
			// round-type list.
			if (sID!="")
			{
				for (int i=0;i<ddlRoundType.Items.Count;i++)
				{
					if (sID==ddlRoundType.Items[i].Value.ToString())
					{
						ddlRoundType.Items[i].Selected=true;
						break;
					}
				}
			}
		}
		/// <summary>
		/// Single save entry point for the form; it branches on the txtSaveStatus mode.
		/// </summary>
		public void ButtonSave()
		{
			if (txtSaveStatus.Text== "AddNew")
				InsertProject();
			else 
				UpdateProject();
		}

		/// <summary>
		///增加项目信息
		/// </summary>
		private void InsertProject()
		{
			// Builds a new RealtyProjectsDetail from the form and inserts it. Nothing happens
			// unless Page.IsValid is true, which needs validation to have run in this request.
			CheckData objCheckData = new CheckData();

			if (this.Page.IsValid)
			{
				RealtyProjectsDetail objInfo=new RealtyProjectsDetail();
				objInfo.sProjectName = txtsProjectName.Text;
				// SelectedItem is never null here, because each ListAll method binds at least one
				// row. If nothing was chosen, the first item's value is used.
				objInfo.nCompanyID = int.Parse(ddlCompanyName.SelectedItem.Value);
				objInfo.nCityID = int.Parse(txtnCityID.Text);
				objInfo.sLogoPicture = txtsLogoPicture.Text;
				// Each number and date is parsed only when CheckData accepts the text. For
				// example, land area "abc" is skipped and dlLandArea keeps whatever a new
				// RealtyProjectsDetail holds. The surrounding text fields are copied as typed.
				if (objCheckData.IfStrToDecimal(txtdlSubscription.Text))
				{
					objInfo.dlSubscription = decimal.Parse(txtdlSubscription.Text);
				}
				if (objCheckData.IfStrToDecimal(txtdlSincerityAmount.Text))
				{
					objInfo.dlSincerityAmount = decimal.Parse(txtdlSincerityAmount.Text);
				}
				if (objCheckData.IfStrtoDateTime(txtdtBeginSale.Text))
				{
					objInfo.dtBeginSale = DateTime.Parse(txtdtBeginSale.Text);
				}
				objInfo.sSaleCertNo = txtSaleCertType.Text;
				objInfo.sExportSaleCertNo = txtsExportSaleCertNo.Text;
				// Stores the selected status item's nID as text. DataRefash later uses this value
				// to reselect the item.
				objInfo.sStatus = ddlStatus.SelectedItem.Value;
				objInfo.sPlace = txtsPlace.Text;
				objInfo.sLandNo = txtsLandNo.Text;
				objInfo.sLandObtainMetod = txtsLandObtainMetod.Text;
				objInfo.sLandUsingCertType = txtsLandUsingCertType.Text;
				objInfo.sLandUsingCertNo = txtsLandUsingCertNo.Text;
				objInfo.sDesignUsage = txtsDesignUsage.Text;
				if (objCheckData.IfStrtoDateTime(txtdtBeginUsingTime.Text))
				{
					objInfo.dtBeginUsingTime = DateTime.Parse(txtdtBeginUsingTime.Text);
				}
				if (objCheckData.IfStrtoDateTime(txtdtEndUsingTime.Text))
				{
					objInfo.dtEndUsingTime = DateTime.Parse(txtdtEndUsingTime.Text);
				}
				if (objCheckData.IfStrToDecimal(txtdlLandArea.Text))
				{
					objInfo.dlLandArea = decimal.Parse(txtdlLandArea.Text);
				}
				if (objCheckData.IfStrToDecimal(txtdlBaseArea.Text))
				{
					objInfo.dlBaseArea = decimal.Parse(txtdlBaseArea.Text );
				}
				if (objCheckData.IfStrToDecimal(txtdlPublicArea.Text))
				{
					objInfo.dlPublicArea = decimal.Parse(txtdlPublicArea.Text);
				}
				if (objCheckData.IfStrToDecimal(txtdlBuildArea.Text))
				{
					objInfo.dlBuildArea = decimal.Parse(txtdlBuildArea.Text);
				}
				if (objCheckData.IfStrToInt(txtnRoundDigit.Text))
				{
					objInfo.nRoundDigit = int.Parse(txtnRoundDigit.Text);
				}
				if (objCheckData.IfStrtoDateTime(txtdtPublicLandUsingCertNoGetDate.Text))
				{
					objInfo.dtPublicLandUsingCertNoGetDate = DateTime.Parse(txtdtPublicLandUsingCertNoGetDate.Text);
				}
				if (objCheckData.IfStrtoDateTime(txtdtDevelopUsingLandProPreNoGetDate.Text))
				{
					objInfo.dtDevelopUsingLandProPreNoGetDate = DateTime.Parse(txtdtDevelopUsingLandProPreNoGetDate.Text);
				}
				if (objCheckData.IfStrtoDateTime(txtdtDevelopEngProPreNoGetDate.Text))
				{
					objInfo.dtDevelopEngProPreNoGetDate = DateTime.Parse(txtdtDevelopEngProPreNoGetDate.Text);
				}
				if (objCheckData.IfStrtoDateTime(txtdtDevelopEngConPreNoGetDate.Text))
				{
					objInfo.dtDevelopEngConPreNoGetDate = DateTime.Parse(txtdtDevelopEngConPreNoGetDate.Text);
				}
				if (objCheckData.IfStrtoDateTime(txtdtMerchandiseSellPreNoGetDate.Text))
				{
					objInfo.dtMerchandiseSellPreNoGetDate = DateTime.Parse(txtdtMerchandiseSellPreNoGetDate.Text);
				}
				if (objCheckData.IfStrToInt(txtnCarTotal.Text))
				{
					objInfo.nCarTotal = int.Parse(txtnCarTotal.Text);
				}
				objInfo.sPublicLandUsingCertNo = txtsPublicLandUsingCertNo.Text;
				objInfo.sDevelopUsingLandProPreNo = txtsDevelopUsingLandProPreNo.Text;
				objInfo.sDevelopEngProPreNo = txtsDevelopEngProPreNo.Text;
				objInfo.sDevelopEngConPreNo = txtsDevelopEngConPreNo.Text;
				objInfo.sMerchandiseSellPreNo = txtsMerchandiseSellPreNo.Text;
				objInfo.sLandUsingSaleContNo = txtsLandUsingSaleContNo.Text;
				objInfo.sDescription = txtsDescription.Text;
				objInfo.sPlanCertNo = txtsPlanCertNo.Text;
				objInfo.sBuildCertNo = txtsBuildCertNo.Text;
				objInfo.sSaleCertType = txtsSaleCertType.Text;
				if (objCheckData.IfStrtoDateTime(txtdtCreateDate.Text))
				{
					objInfo.dtCreateDate = DateTime.Parse(txtdtCreateDate.Text);
				}
				objInfo.sBuildStyle = txtsBuildStyle.Text;
				objInfo.sEstablishment = txtsEstablishment.Text;
				objInfo.nRoundTypeID = int.Parse(ddlRoundType.SelectedItem.Value);

				OperatorDetail OperatorInfo = new OperatorDetail();
				// The operator record is filled from Session. A missing key makes ToString throw
				// NullReferenceException before anything is saved.
				OperatorInfo.nCompanyID = int.Parse(Session["nCompanyID"].ToString());
				OperatorInfo.nOperatorID = int.Parse(Session["nUserID"].ToString());
				OperatorInfo.nProjectID = int.Parse(Session["nProjectID"].ToString());
				OperatorInfo.sOperatorCode = Session["sOperatorCode"].ToString();
				OperatorInfo.dtOperatorDate =  DateTime.Now.Date;
				// A positive result is taken as the new project's ID. Any other value is treated
				// as an error code and looked up in ErrorInformationsDB.
				int nInsertProject=new ProjectMng().nInsertProject(objInfo,OperatorInfo);

				CALDETEC.Common.Debug.TraceDebug.nWriteLog(CALDETEC.Common.Debug.TraceDebug.nLogLebel.nLogPrompt, "项目设置(项目页面）", 
					"InsertProject()入口参数：￥￥￥￥￥￥", objInfo, typeof(RealtyProjectsDetail));

				// The company for the grid refresh comes from txtnCompanyID, not from the
				// drop-down. If the user picked another company, the grid is still rebound for the
				// one the form was opened with.
				int nCompanyID=int.Parse(txtnCompanyID.Text);

				// Example: a result of 57 reloads project 57, which also switches the mode to
				// "Modify". The grid is rebound and the form is locked, in that order. A result of
				// 0 or below leaves the form unlocked and in "AddNew" mode for another try.
				if (nInsertProject > 0)
				{
					DataRefash(nInsertProject);
					ParentPage.RefrashDataGridBind(nCompanyID);
					LockmyUC();				
				}
				else
				{
					ErrorInformationsDetail objErrInfo = new ErrorInformationsDB().GetErrorInformationsInfo(nInsertProject);
					// Response.Write puts the alert script straight into the response output, so
					// the browser shows the message when the page loads.
					string sScript="<script language= javascript>alert('操作数据库错误：" +  objErrInfo.sErrorDescription + "');</script>";
					Response.Write(sScript);
				}
				
			}
		}

		/// <summary>
		///更新项目信息
		/// </summary>
		private void UpdateProject()
		{
			// Runs only when validation passed and the ID box holds an integer. Otherwise it
			// returns without a message.
			CheckData objCheckData = new CheckData();
			if (this.Page.IsValid && objCheckData.IfStrToInt(txtnProjectID.Text))
			{
				int nProjectID = int.Parse(txtnProjectID.Text);
				
				// Starts from the stored record rather than a new object. Any field this form does
				// not edit keeps its saved value through the update.
				RealtyProjectsDetail objInfo = new RealtyProjectsDB().GetRealtyProjectsInfo(nProjectID);

				if (objInfo!= null)
				{
					objInfo.nProjectID = nProjectID;
					objInfo.sProjectName = txtsProjectName.Text;
					objInfo.nCompanyID = int.Parse(ddlCompanyName.SelectedItem.Value);
					objInfo.nCityID = int.Parse(txtnCityID.Text);
					objInfo.sLogoPicture = txtsLogoPicture.Text;
					if (objCheckData.IfStrToDecimal(txtdlSubscription.Text))
					{
						objInfo.dlSubscription = decimal.Parse(txtdlSubscription.Text);
					}
					if (objCheckData.IfStrToDecimal(txtdlSincerityAmount.Text))
					{
						objInfo.dlSincerityAmount = decimal.Parse(txtdlSincerityAmount.Text);
					}
					if (objCheckData.IfStrtoDateTime(txtdtBeginSale.Text))
					{
						objInfo.dtBeginSale = DateTime.Parse(txtdtBeginSale.Text);
					}
					objInfo.sSaleCertNo = txtSaleCertType.Text;
					objInfo.sExportSaleCertNo = txtsExportSaleCertNo.Text;
					objInfo.sStatus = ddlStatus.SelectedItem.Value;
					objInfo.sPlace = txtsPlace.Text;
					objInfo.sLandNo = txtsLandNo.Text;
					objInfo.sLandObtainMetod = txtsLandObtainMetod.Text;
					objInfo.sLandUsingCertType = txtsLandUsingCertType.Text;
					objInfo.sLandUsingCertNo = txtsLandUsingCertNo.Text;
					objInfo.sDesignUsage = txtsDesignUsage.Text;
					if (objCheckData.IfStrtoDateTime(txtdtBeginUsingTime.Text))
					{
						objInfo.dtBeginUsingTime = DateTime.Parse(txtdtBeginUsingTime.Text);
					}
					if (objCheckData.IfStrtoDateTime(txtdtEndUsingTime.Text))
					{
						objInfo.dtEndUsingTime = DateTime.Parse(txtdtEndUsingTime.Text);
					}
					if (objCheckData.IfStrToDecimal(txtdlLandArea.Text))
					{
						objInfo.dlLandArea = decimal.Parse(txtdlLandArea.Text);
					}
					if (objCheckData.IfStrToDecimal(txtdlBaseArea.Text))
					{
						objInfo.dlBaseArea = decimal.Parse(txtdlBaseArea.Text );
					}
					if (objCheckData.IfStrToDecimal(txtdlPublicArea.Text))
					{
						objInfo.dlPublicArea = decimal.Parse(txtdlPublicArea.Text);
					}
					if (objCheckData.IfStrToDecimal(txtdlBuildArea.Text))
					{
						objInfo.dlBuildArea = decimal.Parse(txtdlBuildArea.Text);
					}
					if (objCheckData.IfStrToInt(txtnRoundDigit.Text))
					{
						objInfo.nRoundDigit = int.Parse(txtnRoundDigit.Text);
					}
					if (objCheckData.IfStrtoDateTime(txtdtPublicLandUsingCertNoGetDate.Text))
					{
						objInfo.dtPublicLandUsingCertNoGetDate = DateTime.Parse(txtdtPublicLandUsingCertNoGetDate.Text);
					}
					if (objCheckData.IfStrtoDateTime(txtdtDevelopUsingLandProPreNoGetDate.Text))
					{
						objInfo.dtDevelopUsingLandProPreNoGetDate = DateTime.Parse(txtdtDevelopUsingLandProPreNoGetDate.Text);
					}
					if (objCheckData.IfStrtoDateTime(txtdtDevelopEngProPreNoGetDate.Text))
					{
						objInfo.dtDevelopEngProPreNoGetDate = DateTime.Parse(txtdtDevelopEngProPreNoGetDate.Text);
					}
					if (objCheckData.IfStrtoDateTime(txtdtDevelopEngConPreNoGetDate.Text))
					{
						objInfo.dtDevelopEngConPreNoGetDate = DateTime.Parse(txtdtDevelopEngConPreNoGetDate.Text);
					}
					if (objCheckData.IfStrtoDateTime(txtdtMerchandiseSellPreNoGetDate.Text))
					{
						objInfo.dtMerchandiseSellPreNoGetDate = DateTime.Parse(txtdtMerchandiseSellPreNoGetDate.Text);
					}
					if (objCheckData.IfStrToInt(txtnCarTotal.Text))
					{
						objInfo.nCarTotal = int.Parse(txtnCarTotal.Text);
					}
				
					objInfo.sPublicLandUsingCertNo = txtsPublicLandUsingCertNo.Text;
					objInfo.sDevelopUsingLandProPreNo = txtsDevelopUsingLandProPreNo.Text;
					objInfo.sDevelopEngProPreNo = txtsDevelopEngProPreNo.Text;
					objInfo.sDevelopEngConPreNo = txtsDevelopEngConPreNo.Text;
					objInfo.sMerchandiseSellPreNo = txtsMerchandiseSellPreNo.Text;
					objInfo.sLandUsingSaleContNo = txtsLandUsingSaleContNo.Text;
					objInfo.sLandUsingSaleContNo = txtsLandUsingSaleContNo.Text;
					objInfo.sDescription = txtsDescription.Text;
					objInfo.sPlanCertNo = txtsPlanCertNo.Text;
					objInfo.sBuildCertNo = txtsBuildCertNo.Text;
					objInfo.sSaleCertType = txtsSaleCertType.Text;
					if (objCheckData.IfStrtoDateTime(txtdtCreateDate.Text))
					{
						objInfo.dtCreateDate = DateTime.Parse(txtdtCreateDate.Text);
					}
					objInfo.sBuildStyle = txtsBuildStyle.Text;
					objInfo.sEstablishment = txtsEstablishment.Text;
					objInfo.nRoundTypeID = int.Parse(ddlRoundType.SelectedItem.Value);

					OperatorDetail OperatorInfo = new OperatorDetail();
					OperatorInfo.nCompanyID = int.Parse(Session["nCompanyID"].ToString());
					OperatorInfo.nOperatorID = int.Parse(Session["nUserID"].ToString());
					OperatorInfo.nProjectID = int.Parse(Session["nProjectID"].ToString());
					OperatorInfo.sOperatorCode = Session["sOperatorCode"].ToString();
					OperatorInfo.dtOperatorDate = DateTime.Now.Date;
					// Both the argument record and the numeric result are logged at abort level
					// around the update call.
					CALDETEC.Common.Debug.TraceDebug.nWriteLog(CALDETEC.Common.Debug.TraceDebug.nLogLebel.nLogAbort, "项目设置(页面层)", "UCProjectDetail/UpdateProject()更新项目信息入口参数：", objInfo, typeof(RealtyProjectsDetail));
					
					// Unlike insert, update reports success with exactly 0. Any other value is an
					// error code.
					int nUpdateResult = new ProjectMng().nUpdateProject(objInfo,OperatorInfo);
					CALDETEC.Common.Debug.TraceDebug.nWriteLog(CALDETEC.Common.Debug.TraceDebug.nLogLebel.nLogAbort, "项目设置(页面层)", "UCProjectDetail/UpdateProject()更新项目信息返回参数：", "nUpdateResult=" + nUpdateResult.ToString());
					int nCompanyID=int.Parse(txtnCompanyID.Text);
					// On success the grid is rebound first, then the form is reloaded from the
					// database, so it shows what was actually stored.
					if (nUpdateResult ==0)
					{
						ParentPage.RefrashDataGridBind(nCompanyID);
						//重新显示内容
						DataRefash(nProjectID);
					}
					else
					{
						ErrorInformationsDetail objErrInfo = new ErrorInformationsDB().GetErrorInformationsInfo(nUpdateResult);
						string sScript="<script language= javascript>alert('操作数据库错误：" +  objErrInfo.sErrorDescription + "');</script>";
						Response.Write(sScript);
					}
					// Locks the form after every attempt, whether it succeeded or failed.
					LockmyUC();
				}
				else
				{
					// The record could not be reloaded, so nothing is written. The user gets an
					// alert, and the form is locked as after a save.
					string sScript="<script language= javascript>alert('操作数据库错误：取项目数据错误');</script>";
					Response.Write(sScript);
					LockmyUC();
				}
			}
		}
		/// <summary>
		///删除项目信息
		/// </summary>
		public void DeleteProject()
		{
			// Both IDs are parsed from the boxes with no check. Non-numeric text throws
			// FormatException before ProjectMng is called.
			int nProjectID = int.Parse(txtnProjectID.Text);
			OperatorDetail OperatorInfo = new OperatorDetail();
			int nCompanyID=int.Parse(txtnCompanyID.Text);
			// The operator record is passed as freshly created, with none of its fields set here.
			int nDelProject=new ProjectMng().nDeletProject(nProjectID, OperatorInfo);
			CALDETEC.Common.Debug.TraceDebug.nWriteLog(CALDETEC.Common.Debug.TraceDebug.nLogLebel.nLogPrompt, "项目设置页面", "DeleteProject()", nProjectID.ToString()+nDelProject.ToString());
			// A result of 0 means the delete succeeded; only the grid is rebound, and the form
			// still shows the old values. Any other result is looked up as an error code and
			// alerted.
			if (nDelProject==0)
			{
				ParentPage.RefrashDataGridBind(nCompanyID);
			}
			else
			{
				ErrorInformationsDetail objErrInfo = new ErrorInformationsDB().GetErrorInformationsInfo(nDelProject);
				string sScript="<script language= javascript>alert('操作数据库错误：" +  objErrInfo.sErrorDescription + "');</script>";
				Response.Write(sScript);
			}			
		}
		#region Web 窗体设计器生成的代码
		/// <summary>
		/// InitializeComponent runs before base.OnInit, so the Load handler is attached before the
		/// control reaches its Load stage.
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
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion
	}
}
