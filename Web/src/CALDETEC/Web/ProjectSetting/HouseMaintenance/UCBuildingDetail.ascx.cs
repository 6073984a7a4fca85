/*
 * A user control that shows one building record and lets the hosting BuildingManage page lock or
 * unlock its inputs. It saves, inserts or deletes that record through HouseMaintanceMng.
 * DataRefash fills the inputs from BuildingsDB and sets the hidden status box to "Modify", while
 * NewRecord blanks them and sets "AddNew"; SaveRecord reads that box to choose between InsRecord
 * and UpRecord. After a successful write the control reloads the record, asks the parent page to
 * rebind its grid, and locks itself. Two picture slots are filled by a small upload flow driven by
 * txtPicno and a selection panel. State between postbacks lives only in control values such as
 * txtsStatus, txtPicno and the image URLs.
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
using CALDETEC.Web.Toolkit;
using CALDETEC.BusinessRules;
using CALDETEC.Common.Data;
using CALDETEC.Common;
using CALDETEC.Common.Debug;


namespace CALDETEC.Web.ProjectSetting.HouseMaintenance
{
    /// <summary>
    /// Code-behind for the building detail form. The protected fields below are matched by ID to
    /// controls declared in the .ascx markup, so renaming one requires the same change in the
    /// markup.
    /// </summary>
    public abstract class UCBuildingDetail : System.Web.UI.UserControl
    {
        protected System.Web.UI.WebControls.Label lblnBuildingID;
        protected System.Web.UI.WebControls.TextBox txtnBuildingID;
        protected System.Web.UI.WebControls.Label lblsContractBuildingNo;
        protected System.Web.UI.WebControls.TextBox txtsContractBuildingNo;
        protected System.Web.UI.WebControls.Label lblsBuildingCode;
        protected System.Web.UI.WebControls.TextBox txtsBuildingCode;
        protected System.Web.UI.WebControls.Label lblsBuildingName;
        protected System.Web.UI.WebControls.TextBox txtsBuildingName;
        protected System.Web.UI.WebControls.Label lbldtStartTime;
        protected System.Web.UI.WebControls.TextBox txtdtStartTime;
        protected System.Web.UI.WebControls.Label lbldtFinishTime;
        protected System.Web.UI.WebControls.TextBox txtdtFinishTime;
        protected System.Web.UI.WebControls.Label lblsReportNo;
        protected System.Web.UI.WebControls.TextBox txtsReportNo;
        protected System.Web.UI.WebControls.Label lbldlBuildArea;
        protected System.Web.UI.WebControls.TextBox txtdlBuildArea;
        protected System.Web.UI.WebControls.Label lbldlUseArea;
        protected System.Web.UI.WebControls.TextBox txtdlUseArea;
        protected System.Web.UI.WebControls.Label lbldlGreenArea;
        protected System.Web.UI.WebControls.TextBox txtdlGreenArea;
        protected System.Web.UI.WebControls.Label lblnFloorNumber;
        protected System.Web.UI.WebControls.TextBox txtnFloorNumber;
        protected System.Web.UI.WebControls.Label lblnSubFloorNumber;
        protected System.Web.UI.WebControls.TextBox txtnSubFloorNumber;
        protected System.Web.UI.WebControls.Label lblnHouseNumber;
        protected System.Web.UI.WebControls.TextBox txtnHouseNumber;
        protected System.Web.UI.WebControls.Label lbldlPriceExpected;
        protected System.Web.UI.WebControls.TextBox txtdlPriceExpected;
        protected System.Web.UI.WebControls.Label lbldtLiveInTime;
        protected System.Web.UI.WebControls.TextBox txtdtLiveInTime;
        protected System.Web.UI.WebControls.Label lblsSurfacePicture;
        protected System.Web.UI.WebControls.Label lblsPlanePicture;
        protected System.Web.UI.WebControls.Label lblsDevelopCompany;
        protected System.Web.UI.WebControls.TextBox txtsDevelopCompany;
        protected System.Web.UI.WebControls.Label lbldtBeginSaleDate;
        protected System.Web.UI.WebControls.TextBox txtdtBeginSaleDate;
        protected System.Web.UI.WebControls.Label lblsPeriodName;
        protected System.Web.UI.WebControls.Label lblsBuildPlanAreaCode;
        protected System.Web.UI.WebControls.TextBox txtsBuildPlanAreaCode;
        protected System.Web.UI.WebControls.Label lblsBuildType;
        protected System.Web.UI.WebControls.Label lbldlFloorHight;
        protected System.Web.UI.WebControls.TextBox txtdlFloorHight;
        protected System.Web.UI.WebControls.Label lbldlBuildingHight;
        protected System.Web.UI.WebControls.TextBox txtdlBuildingHight;
        protected System.Web.UI.WebControls.Label lblsDescription;
        protected System.Web.UI.WebControls.TextBox txtsDescription;
        protected System.Web.UI.WebControls.DropDownList ddlnPeriodID;
        protected System.Web.UI.WebControls.TextBox txtsBuildType;

        /// <summary>
        /// Set on every load by casting Page, so this control can only be hosted on a
        /// BuildingManage page; any other host makes the cast throw InvalidCastException. It is
        /// used after a save or delete to rebind the parent's grid.
        /// </summary>
        public BuildingManage ParentPage;

        private void Page_Load(object sender, System.EventArgs e)
        {
            ParentPage = (BuildingManage)Page;
        }

        #region Web Form Designer generated code
        /// <summary>
        /// InitializeComponent runs before base.OnInit so the handlers, including the Load handler
        /// that sets ParentPage, are attached before the Load event fires.
        /// </summary>
        protected override void OnInit(EventArgs e)
        {
            //
            // CODEGEN: This call is required by the ASP.NET Web Form Designer.
            //
            InitializeComponent();
            base.OnInit(e);
        }
		
        /// <summary>
        ///		Required method for Designer support - do not modify
        ///		the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.ddlnPeriodID.SelectedIndexChanged += new System.EventHandler(this.ddlnPeriodID_SelectedIndexChanged);
            this.btnUpLoad1.Click += new System.EventHandler(this.btnUpLoad1_Click);
            this.btnClear1.Click += new System.EventHandler(this.btnClear1_Click);
            this.btnUpLoad2.Click += new System.EventHandler(this.btnUpLoad2_Click);
            this.btnClear2.Click += new System.EventHandler(this.btnClear2_Click);
            this.ibtUpPic.Click += new System.Web.UI.ImageClickEventHandler(this.ibtUpPic_Click);
            this.ibtCnlPic.Click += new System.Web.UI.ImageClickEventHandler(this.ibtCnlPic_Click);
            this.Load += new System.EventHandler(this.Page_Load);

        }
        #endregion

        /// <summary>
        /// Hidden state box holding "AddNew" or "Modify". SaveRecord reads it to decide between
        /// insert and update, so every method that changes the form's mode sets it.
        /// </summary>
        protected System.Web.UI.WebControls.TextBox txtsStatus;
        /// <summary>
        /// These project and region boxes are filled by DataRefash and InsRecord. DelRecord reads
        /// them back to know which grid to rebind.
        /// </summary>
        protected System.Web.UI.WebControls.TextBox txtProjectID;
        protected System.Web.UI.WebControls.TextBox txtProjectName;
        protected System.Web.UI.WebControls.TextBox txtRegionID;
        protected System.Web.UI.WebControls.Label Label9;

        //*****
        //功能说明:数据绑定
        //*****
        public void DataRefash(Int32 nBuildingID)
        {
            // Loads the record by key. Both the request and the returned object are written to the
            // trace log.
            TraceDebug.nWriteLog(0, "项目：楼栋:界面层", "DataRefash", nBuildingID.ToString());
            BuildingsDB buildingsdb = new BuildingsDB();
            BuildingsDetail BuildingsInfo = buildingsdb.GetBuildingsInfo(nBuildingID);

            TraceDebug.nWriteLog(0, "项目：楼栋:界面层", "DataRefash", BuildingsInfo, typeof(BuildingsDetail));
            // With no record found, the method returns early, leaving the previous values, the
            // period list and txtsStatus as they were.
            if (BuildingsInfo == null)
                return;

            txtnBuildingID.Text = BuildingsInfo.nBuildingID.ToString();
            txtsBuildingCode.Text = BuildingsInfo.sBuildingCode;
            txtsContractBuildingNo.Text = BuildingsInfo.sContractBuildingNo;
            txtsBuildingName.Text = BuildingsInfo.sBuildingName;
            // Dates are shown in the current culture's short date format. UpRecord and InsRecord
            // read them back with DateTime.Parse, which uses that same culture, so the round trip
            // matches.
            txtdtStartTime.Text = BuildingsInfo.dtStartTime.ToShortDateString();
            txtdtFinishTime.Text = BuildingsInfo.dtFinishTime.ToShortDateString();
            txtsReportNo.Text = BuildingsInfo.sReportNo;
            txtdlBuildArea.Text = BuildingsInfo.dlBuildArea.ToString();
            txtdlUseArea.Text = BuildingsInfo.dlUseArea.ToString();
            txtdlGreenArea.Text = BuildingsInfo.dlGreenArea.ToString();
            txtnFloorNumber.Text = BuildingsInfo.nFloorNumber.ToString();
            txtnSubFloorNumber.Text = BuildingsInfo.nSubFloorNumber.ToString();
            txtnHouseNumber.Text = BuildingsInfo.nHouseNumber.ToString();
            txtdlPriceExpected.Text = BuildingsInfo.dlPriceExpected.ToString();
            txtdtLiveInTime.Text = BuildingsInfo.dtLiveInTime.ToShortDateString();
            // Picture paths are stored as URLs and shown directly in the two image controls. The
            // save methods copy these ImageUrl values straight back into the record.
            imgPicture1.ImageUrl = BuildingsInfo.sSurfacePicture;
            imgPicture2.ImageUrl = BuildingsInfo.sPlanePicture;
            txtsDevelopCompany.Text = BuildingsInfo.sDevelopCompany;
            txtsDescription.Text = BuildingsInfo.sDescription;
            txtdtBeginSaleDate.Text = BuildingsInfo.dtBeginSaleDate.ToShortDateString();
            txtsBuildPlanAreaCode.Text = BuildingsInfo.sBuildPlanAreaCode;
            txtsBuildType.Text = BuildingsInfo.sBuildType;
            txtdlFloorHight.Text = BuildingsInfo.dlFloorHight.ToString();
            txtdlBuildingHight.Text = BuildingsInfo.dlBuildingHight.ToString();

            txtProjectID.Text = BuildingsInfo.nProjectID.ToString();
            txtProjectName.Text = BuildingsInfo.sProjectName;
            txtRegionID.Text = BuildingsInfo.nRegionID.ToString();
            txtRegionName.Text = BuildingsInfo.sRegionName;

            // While the record is only being viewed, the list holds just one row with the stored
            // period, for example value "3" with its name. UnLockUC later replaces it with all
            // periods of the project.
            ddlnPeriodID.Items.Clear();
            DataTable table = new DataTable();
            DataRow row = table.NewRow();
            table.Columns.Add(new DataColumn("nID", typeof(int)));
            table.Columns.Add(new DataColumn("sPeriodName", typeof(string)));
            row["nID"] = BuildingsInfo.nPeriodID.ToString();
            row["sPeriodName"] = BuildingsInfo.sPeriodName;
            table.Rows.Add(row);
            ddlnPeriodID.DataSource = table;
            ddlnPeriodID.DataBind();          

            // Marks the form as showing an existing record, so the next SaveRecord goes to
            // UpRecord.
            txtsStatus.Text = "Modify";
        }


        //*****
        //功能说明:解锁
        //*****
        public void UnLockUC(Int32 nProjectID)
        {
            // The building ID is the key assigned on insert. It stays disabled here as well as in
            // LockUC, so it is never edited.
            txtnBuildingID.Enabled = false;
            txtsBuildingCode.Enabled = true;
            txtsContractBuildingNo.Enabled = true;
            txtsBuildingName.Enabled = true;
            txtdtStartTime.Enabled = true;
            txtdtFinishTime.Enabled = true;
            txtsReportNo.Enabled = true;
            txtdlBuildArea.Enabled = true;
            txtdlUseArea.Enabled = true;
            txtdlGreenArea.Enabled = true;
            txtnFloorNumber.Enabled = true;
            txtnSubFloorNumber.Enabled = true;
            txtnHouseNumber.Enabled = true;
            txtdlPriceExpected.Enabled = true;
            txtdtLiveInTime.Enabled = true;
            txtsDevelopCompany.Enabled = true;
            txtsDescription.Enabled = true;
            txtdtBeginSaleDate.Enabled = true;
            txtsBuildPlanAreaCode.Enabled = true;
            txtsBuildType.Enabled = true;
            txtdlFloorHight.Enabled = true;
            txtdlBuildingHight.Enabled = true;
            // The picture clear and upload buttons are shown only while the form is unlocked.
            // LockUC hides them again.
            btnClear1.Visible = true;
            btnClear2.Visible = true;
            btnUpLoad1.Visible = true;
            btnUpLoad2.Visible = true;
            ddlnPeriodID.Enabled = true;
            string sSelectedPeriod = ddlnPeriodID.SelectedValue;
            // This runs last, after the list is enabled. It clears the items, so the period
            // selected before unlocking is kept above and selected again if the new list has it.
            ListAllPeriodID(nProjectID);
            // FindByValue returns null when the previous period is not in the reloaded list. In
            // that case the list keeps its default first item, the "-1" entry that ListAllPeriodID
            // inserts at index 0. For example, "3" is reselected only if project nProjectID still
            // has period 3.
            if (ddlnPeriodID.Items.FindByValue(sSelectedPeriod) != null)
                ddlnPeriodID.SelectedValue = sSelectedPeriod;
        }

        //*****
        //功能说明:锁定
        //*****
        public void LockUC()
        {
            // Mirrors UnLockUC but changes only Enabled and Visible, never the values. It is
            // called after every successful save or delete.
            txtnBuildingID.Enabled = false;
            txtsBuildingCode.Enabled = false;
            txtsContractBuildingNo.Enabled = false;
            txtsBuildingName.Enabled = false;
            txtdtStartTime.Enabled = false;
            txtdtFinishTime.Enabled = false;
            txtsReportNo.Enabled = false;
            txtdlBuildArea.Enabled = false;
            txtdlUseArea.Enabled = false;
            txtdlGreenArea.Enabled = false;
            txtnFloorNumber.Enabled = false;
            txtnSubFloorNumber.Enabled = false;
            txtnHouseNumber.Enabled = false;
            txtdlPriceExpected.Enabled = false;
            txtdtLiveInTime.Enabled = false;
            txtsDevelopCompany.Enabled = false;
            txtsDescription.Enabled = false;
            txtdtBeginSaleDate.Enabled = false;
            txtsBuildPlanAreaCode.Enabled = false;
            txtsBuildType.Enabled = false;
            txtdlFloorHight.Enabled = false;
            txtdlBuildingHight.Enabled = false;
            btnClear1.Visible = false;
            btnClear2.Visible = false;
            btnUpLoad1.Visible = false;
            btnUpLoad2.Visible = false;
            ddlnPeriodID.Enabled = false;
        }

        //*****
        //功能说明:新建记录
        //*****
        public void NewRecord()
        {
            // Clears the form for a new building. Text fields become empty, dates become today,
            // and numeric boxes become "0" or "0.0", so untouched numeric fields still pass the
            // checks in bCheckPageValid.
            txtnBuildingID.Text = "";
            txtsBuildingCode.Text = "";
            txtsContractBuildingNo.Text = "";
            txtsBuildingName.Text = "";
            txtdtStartTime.Text =  System.DateTime.Today.Date.ToShortDateString();
            txtdtFinishTime.Text = System.DateTime.Today.Date.ToShortDateString();
            txtsReportNo.Text = "";
            txtdlBuildArea.Text = "0.0";
            txtdlUseArea.Text = "0.0";
            txtdlGreenArea.Text = "0.0";
            txtnFloorNumber.Text = "0";
            txtnSubFloorNumber.Text = "0";
            txtnHouseNumber.Text = "0";
            txtdlPriceExpected.Text = "0.0";
            txtdtLiveInTime.Text = System.DateTime.Today.Date.ToShortDateString();
            imgPicture1.ImageUrl = "";
            imgPicture2.ImageUrl = "";
            txtsDevelopCompany.Text = "";
            txtsDescription.Text = "";
            txtdtBeginSaleDate.Text = System.DateTime.Today.Date.ToShortDateString();
            txtsBuildPlanAreaCode.Text = "";
            txtsBuildType.Text = "";
            txtdlFloorHight.Text = "0.0";
            txtdlBuildingHight.Text = "0.0";
            txtProjectID.Text = "";
            txtProjectName.Text = "";
            txtRegionID.Text = "";
            txtRegionName.Text = "";
            // Only the selection is cleared; the period items stay, so the caller must have loaded
            // a list, for example through UnLockUC, before InsRecord reads SelectedItem.
            ddlnPeriodID.ClearSelection();
            // Switches SaveRecord to the insert path.
            txtsStatus.Text = "AddNew";
        }

        //*****
        //功能说明:保存记录
        //*****
        public void SaveRecord(string sProjectID, string sProjectName, string sRegionID, string sRegionName)
        {
            // Only the exact text "AddNew" chooses insert. Any other value, including an empty
            // box, goes to UpRecord.
            if (txtsStatus.Text == "AddNew")
            {
                InsRecord(sProjectID, sProjectName, sRegionID, sRegionName);
            }
            else
            {
                UpRecord(sProjectID, sProjectName, sRegionID, sRegionName);
            }
        }


        //*****
        //功能说明:更新记录
        //*****
        public void UpRecord(string sProjectID, string sProjectName, string sRegionID, string sRegionName)
        {
            // The update path checks input with bCheckPageValid, which tests every required box on
            // the server. The insert path relies on Page.IsValid and the declared validators
            // instead.
            if(bCheckPageValid())
            {
                BuildingsDetail BuildingInfo = new BuildingsDetail();
                CheckData check = new CheckData();
                // Needs a record already loaded by DataRefash; an empty or non-numeric ID box
                // makes int.Parse throw before anything is saved.
                int nBuildingID = int.Parse(txtnBuildingID.Text);
                BuildingInfo.nBuildingID = nBuildingID;
                BuildingInfo.nProjectID = int.Parse(sProjectID);
                BuildingInfo.sProjectName = sProjectName;
                BuildingInfo.nRegionID = int.Parse(sRegionID);
                BuildingInfo.sRegionName = sRegionName;
                // Takes the selected period as it is. The "-1" item stores -1 as the period ID,
                // and the placeholder row stores 0.
                BuildingInfo.nPeriodID = int.Parse(ddlnPeriodID.SelectedItem.Value);
                BuildingInfo.sPeriodName = ddlnPeriodID.SelectedItem.Text;
                BuildingInfo.sBuildingCode = txtsBuildingCode.Text;
                BuildingInfo.sContractBuildingNo = txtsContractBuildingNo.Text;
                BuildingInfo.sBuildingName = txtsBuildingName.Text;
                BuildingInfo.sReportNo = txtsReportNo.Text;
                BuildingInfo.sSurfacePicture = imgPicture1.ImageUrl;
                BuildingInfo.sPlanePicture = imgPicture2.ImageUrl;
                BuildingInfo.sDevelopCompany = txtsDevelopCompany.Text;
                BuildingInfo.sDescription = txtsDescription.Text;
                BuildingInfo.sBuildPlanAreaCode = txtsBuildPlanAreaCode.Text;
                BuildingInfo.sBuildType = txtsBuildType.Text;
                // Each number and date is parsed only if CheckData accepts it; otherwise the field
                // keeps the default of a new BuildingsDetail. After bCheckPageValid has passed,
                // these checks all succeed.
                if(check.IfStrToDecimal(txtdlBuildArea.Text))
                    BuildingInfo.dlBuildArea = decimal.Parse(txtdlBuildArea.Text);
                if(check.IfStrToDecimal(txtdlUseArea.Text))
                    BuildingInfo.dlUseArea = decimal.Parse(txtdlUseArea.Text);
                if(check.IfStrToDecimal(txtdlGreenArea.Text))
                    BuildingInfo.dlGreenArea = decimal.Parse(txtdlGreenArea.Text);
                if(check.IfStrToDecimal(txtdlPriceExpected.Text))
                    BuildingInfo.dlPriceExpected = decimal.Parse(txtdlPriceExpected.Text);
                if(check.IfStrToDecimal(txtdlFloorHight.Text))
                    BuildingInfo.dlFloorHight = decimal.Parse(txtdlFloorHight.Text);
                if(check.IfStrToDecimal(txtdlBuildingHight.Text))
                    BuildingInfo.dlBuildingHight = decimal.Parse(txtdlBuildingHight.Text);
                if(check.IfStrToInt(txtnFloorNumber.Text))
                    BuildingInfo.nFloorNumber = int.Parse(txtnFloorNumber.Text);
                if(check.IfStrToInt(txtnSubFloorNumber.Text))
                    BuildingInfo.nSubFloorNumber = int.Parse(txtnSubFloorNumber.Text);
                if(check.IfStrToInt(txtnHouseNumber.Text))
                    BuildingInfo.nHouseNumber = int.Parse(txtnHouseNumber.Text);
                if(check.IfStrtoDateTime(txtdtStartTime.Text))
                    BuildingInfo.dtStartTime = DateTime.Parse(txtdtStartTime.Text);
                if(check.IfStrtoDateTime(txtdtFinishTime.Text))
                    BuildingInfo.dtFinishTime = DateTime.Parse(txtdtFinishTime.Text);
                if(check.IfStrtoDateTime(txtdtLiveInTime.Text))
                    BuildingInfo.dtLiveInTime = DateTime.Parse(txtdtLiveInTime.Text);
                if(check.IfStrtoDateTime(txtdtBeginSaleDate.Text))
                    BuildingInfo.dtBeginSaleDate = DateTime.Parse(txtdtBeginSaleDate.Text);

                TraceDebug.nWriteLog(0, "项目：楼栋:界面层", "UpRecord", BuildingInfo, typeof(BuildingsDetail));

                // Operator details come from a new PageBase. The operation time is set only on
                // this update path, not in InsRecord.
                OperatorDetail operatorInfo = new PageBase().GetOperatorDetail();
                operatorInfo.dtOperatorDate = DateTime.Now;
                HouseMaintanceMng hmMng = new HouseMaintanceMng();
                Int32 nReturn = hmMng.nUpdateBuilding(BuildingInfo, operatorInfo);
                TraceDebug.nWriteLog(0, "项目：楼栋:界面层", "UpRecord", "Return: "+nReturn.ToString());
                // For an update, 0 means success. Any other value is an error number that
                // nErrorNoToErrorString turns into text for the alert.
                if(nReturn == 0)
                {
                    // Reloads from the database so the form shows what was stored, rebinds the
                    // parent grid for the same project and region, then locks the inputs.
                    DataRefash(nBuildingID);
					ParentPage.RefrashDataGridBind(int.Parse(sProjectID),int.Parse(sRegionID));
                    LockUC();
                }
                else
                {
                    // The error is sent as an inline script alert through Response.Write, which
                    // puts it ahead of the page's rendered output.
                    string errorStr = "<script language= javascript>alert('操作数据库错误：" +
                        CheckData.nErrorNoToErrorString(nReturn) + "');</script>";
                    Response.Write(errorStr);
                }
            }
            else
            {
                // Reached when any required box is blank or a number or date fails to parse.
                string errorStr = "<script language= javascript>alert('数据不完整或类型不对！');</script>";
                Response.Write(errorStr);
            }
        }

        //*****
        //功能说明:添加记录
        //*****
        public void InsRecord(string sProjectID, string sProjectName, string sRegionID, string sRegionName)
        {
            // Page.IsValid reflects the validator controls declared below, which run during the
            // postback that raised the save.
            if (Page.IsValid)
            {
                BuildingsDetail BuildingInfo = new BuildingsDetail();
                CheckData check = new CheckData();
                BuildingInfo.nProjectID = int.Parse(sProjectID);
                BuildingInfo.sProjectName = sProjectName;
                BuildingInfo.nRegionID = int.Parse(sRegionID);
                BuildingInfo.sRegionName = sRegionName;
                BuildingInfo.nPeriodID = int.Parse(ddlnPeriodID.SelectedItem.Value);
                BuildingInfo.sPeriodName = ddlnPeriodID.SelectedItem.Text;
                BuildingInfo.sBuildingCode = txtsBuildingCode.Text;
                BuildingInfo.sContractBuildingNo = txtsContractBuildingNo.Text;
                BuildingInfo.sBuildingName = txtsBuildingName.Text;
                BuildingInfo.sReportNo = txtsReportNo.Text;
                BuildingInfo.sSurfacePicture = imgPicture1.ImageUrl;
                BuildingInfo.sPlanePicture = imgPicture2.ImageUrl;
                BuildingInfo.sDevelopCompany = txtsDevelopCompany.Text;
                BuildingInfo.sDescription = txtsDescription.Text;
                BuildingInfo.sBuildPlanAreaCode = txtsBuildPlanAreaCode.Text;
                BuildingInfo.sBuildType = txtsBuildType.Text;
                if(check.IfStrToDecimal(txtdlBuildArea.Text))
                    BuildingInfo.dlBuildArea = decimal.Parse(txtdlBuildArea.Text);
                if(check.IfStrToDecimal(txtdlUseArea.Text))
                    BuildingInfo.dlUseArea = decimal.Parse(txtdlUseArea.Text);
                if(check.IfStrToDecimal(txtdlGreenArea.Text))
                    BuildingInfo.dlGreenArea = decimal.Parse(txtdlGreenArea.Text);
                if(check.IfStrToDecimal(txtdlPriceExpected.Text))
                    BuildingInfo.dlPriceExpected = decimal.Parse(txtdlPriceExpected.Text);
                if(check.IfStrToDecimal(txtdlFloorHight.Text))
                    BuildingInfo.dlFloorHight = decimal.Parse(txtdlFloorHight.Text);
                if(check.IfStrToDecimal(txtdlBuildingHight.Text))
                    BuildingInfo.dlBuildingHight = decimal.Parse(txtdlBuildingHight.Text);
                if(check.IfStrToInt(txtnFloorNumber.Text))
                    BuildingInfo.nFloorNumber = int.Parse(txtnFloorNumber.Text);
                if(check.IfStrToInt(txtnSubFloorNumber.Text))
                    BuildingInfo.nSubFloorNumber = int.Parse(txtnSubFloorNumber.Text);
                if(check.IfStrToInt(txtnHouseNumber.Text))
                    BuildingInfo.nHouseNumber = int.Parse(txtnHouseNumber.Text);
                if(check.IfStrtoDateTime(txtdtStartTime.Text))
                    BuildingInfo.dtStartTime = DateTime.Parse(txtdtStartTime.Text);
                if(check.IfStrtoDateTime(txtdtFinishTime.Text))
                    BuildingInfo.dtFinishTime = DateTime.Parse(txtdtFinishTime.Text);
                if(check.IfStrtoDateTime(txtdtLiveInTime.Text))
                    BuildingInfo.dtLiveInTime = DateTime.Parse(txtdtLiveInTime.Text);
                if(check.IfStrtoDateTime(txtdtBeginSaleDate.Text))
                    BuildingInfo.dtBeginSaleDate = DateTime.Parse(txtdtBeginSaleDate.Text);
                TraceDebug.nWriteLog(0, "项目：楼栋:界面层", "InsRecord", BuildingInfo, typeof(BuildingsDetail));

                OperatorDetail operatorInfo = new PageBase().GetOperatorDetail();
                HouseMaintanceMng hmMng = new HouseMaintanceMng();
                Int32 nReturn = hmMng.nInsertBuilding(BuildingInfo, operatorInfo);
                TraceDebug.nWriteLog(0, "项目：楼栋:界面层", "InsRecord", "Return: "+nReturn.ToString());
                // nInsertBuilding returns the new building ID when it is zero or more and a
                // negative error number otherwise. A return of 57, for example, makes
                // DataRefash(57) load the new row.
                if(nReturn >= 0)
                {
                    DataRefash(nReturn);
					ParentPage.RefrashDataGridBind(int.Parse(sProjectID),int.Parse(sRegionID));
                    // Writes the new ID and the caller's project and region values over what
                    // DataRefash loaded, and marks the form "Modify" so a later save updates this
                    // same row.
                    txtnBuildingID.Text = nReturn.ToString();
                    txtProjectID.Text = sProjectID;
                    txtProjectName.Text = sProjectName;
                    txtRegionID.Text = sRegionID;
                    txtRegionName.Text = sRegionName;
                    txtsStatus.Text = "Modify";
                    LockUC();
                }
                else
                {
                    string errorStr = "<script language= javascript>alert('操作数据库错误：" +
                        CheckData.nErrorNoToErrorString(nReturn) + "');</script>";
                    Response.Write(errorStr);
                }
            }
            else
            {
                string errorStr = "<script language= javascript>alert('数据不完整或类型不对！');</script>";
                Response.Write(errorStr);
            }


        }

        //*****
        //功能说明:删除记录
        //*****
        public void DelRecord()
        {
            CheckData cData = new CheckData();
            // Deletion goes ahead only when the building, project and region IDs all parse as
            // integers. After NewRecord those boxes are empty, so the method returns without doing
            // anything.
            if(!cData.IfStrToInt(txtnBuildingID.Text))
                return;

            if(!cData.IfStrToInt(txtProjectID.Text))
                return;
            
            if(!cData.IfStrToInt(txtRegionID.Text))
                return;

            int nBuildingID = int.Parse(txtnBuildingID.Text);
            int nProjectID = int.Parse(txtProjectID.Text);
            int nRegionID = int.Parse(txtRegionID.Text);
            
            
            TraceDebug.nWriteLog(0, "项目：楼栋:界面层", "DelRecord", "DelRecordID: "+nBuildingID.ToString());
            OperatorDetail operatorInfo = new PageBase().GetOperatorDetail();
            HouseMaintanceMng hmMng = new HouseMaintanceMng();
            Int32 nReturn = hmMng.nDeleteBuilding(nBuildingID, operatorInfo);
            TraceDebug.nWriteLog(0, "项目：楼栋:界面层", "DelRecord", "Return: "+nReturn.ToString());
            // For a delete, 0 means success. The grid is rebound with the IDs read before the form
            // is cleared.
            if(nReturn == 0)
            {
                ParentPage.RefrashDataGridBind(nProjectID,nRegionID);
                // NewRecord blanks the form and sets "AddNew", but the next line overwrites that
                // with "Modify". The form is then left locked with empty values.
                NewRecord();
                txtsStatus.Text = "Modify";
                LockUC();
            }
            else
            {
                string errorStr = "<script language= javascript>alert('操作数据库错误：" +
                    CheckData.nErrorNoToErrorString(nReturn) + "');</script>";
                Response.Write(errorStr);
            }
        }

        //*****
        //功能说明:获取所有的期号
        //*****
        private void ListAllPeriodID(Int32 nProjectID)
        {
            // Rebuilds the period drop-down for one project. It is called from UnLockUC, which
            // restores the earlier selection afterwards.
            ddlnPeriodID.Items.Clear();

            string[] sOutColumns = new string[2];
            string[] sTables = new string[1];
            string[] sCondition = new string[1];

            sOutColumns[0] = "nID";
            sOutColumns[1] = "sPeriodName";

            // The three arrays are passed to GetProjectPeriodsInfo as output columns, a name list
            // and a matching condition list. The single entry "nProjectID" is paired with the
            // condition " = 12" when nProjectID is 12.
            sTables[0] = "nProjectID";

            sCondition[0] = " = " + nProjectID.ToString();

            TraceDebug.nWriteLog(0, "项目：楼栋:界面层","ListAllPeriodID",sOutColumns);
            TraceDebug.nWriteLog(0, "项目：楼栋:界面层","ListAllPeriodID",sTables);
            TraceDebug.nWriteLog(0, "项目：楼栋:界面层","ListAllPeriodID",sCondition);
            
            ProjectPeriodsDB projectperiodsdb = new ProjectPeriodsDB();
            ProjectPeriodsDetail[] ProjectPeriodsInfo =                     
                projectperiodsdb.GetProjectPeriodsInfo(sOutColumns,sTables,sCondition); 

            TraceDebug.nWriteLog(0, "项目：楼栋:界面层","ListAllPeriodID",ProjectPeriodsInfo, typeof(ProjectPeriodsDetail));
            
            // A null result leaves the list holding only the "-1" item added at the end.
            if(ProjectPeriodsInfo != null)
            {
                DataTable ndtProjectPeriods = ArraryToDataTable.rConvertArraryToDataTable(
                    ProjectPeriodsInfo,typeof(ProjectPeriodsDetail));

                // When periods exist, all are bound. When there are none, a placeholder row with
                // ID "0" is bound so the list still has one selectable period entry.
                if(ndtProjectPeriods.Rows.Count != 0)
                {
                    ddlnPeriodID.DataSource = ndtProjectPeriods;
                    ddlnPeriodID.DataBind();
                }
                else
                {
                    DataRow myRow = ndtProjectPeriods.NewRow();
                    myRow["nID"] = "0";
                    myRow["sPeriodName"] = "选择期";
                    ndtProjectPeriods.Rows.InsertAt(myRow,0);

                    ddlnPeriodID.DataSource = ndtProjectPeriods;
                    ddlnPeriodID.DataBind();
                }
            }
            // Inserted after binding so the "-1" item is always first and becomes the default
            // selection.
            ddlnPeriodID.Items.Insert(0,new ListItem("不关联期","-1"));
        }

        /// <summary>
        /// Compares this control's own ID with each item value and selects the first item that
        /// matches. An empty ID skips the search, and no match leaves the selection as it was.
        /// </summary>
        private void ddlnPeriodID_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (this.ID != "")
            {
                for (int i = 0; i < ddlnPeriodID.Items.Count; i++)
                {
                    if (this.ID == ddlnPeriodID.Items[i].Value.ToString())
                    {
                        ddlnPeriodID.Items[i].Selected = true;
                        break;
                    }
                }
            }
        }


        //*****
        //功能说明:判断是否输入正确
        //*****
        private bool bCheckPageValid()
        {
            // Returns false at the first failure. It first requires every date, number and the
            // building code and name to be non-blank after trimming, then checks that each date
            // and number parses through CheckData.
            TraceDebug.nWriteLog(0, "楼栋设置","bCheckPageValid","Check Valid");
            bool isValid = false;
            CheckData check = new CheckData();

            if(txtsBuildingCode.Text.Trim().Length == 0)
                return isValid;
            if(txtsBuildingName.Text.Trim().Length == 0)
                return isValid;

            if(txtdtStartTime.Text.Trim().Length == 0)
                return isValid;
            if(txtdtFinishTime.Text.Trim().Length == 0)
                return isValid;
            if(txtdtLiveInTime.Text.Trim().Length == 0)
                return isValid;
            if(txtdtBeginSaleDate.Text.Trim().Length == 0)
                return isValid;

            if(txtdlBuildArea.Text.Trim().Length == 0)
                return isValid;
            if(txtdlUseArea.Text.Trim().Length == 0)
                return isValid;
            if(txtdlGreenArea.Text.Trim().Length == 0)
                return isValid;
            if(txtdlPriceExpected.Text.Trim().Length == 0)
                return isValid;
            if(txtdlFloorHight.Text.Trim().Length == 0)
                return isValid;
            if(txtdlBuildingHight.Text.Trim().Length == 0)
                return isValid;

            if(txtnFloorNumber.Text.Trim().Length == 0)
                return isValid;
            if(txtnSubFloorNumber.Text.Trim().Length == 0)
                return isValid;
            if(txtnHouseNumber.Text.Trim().Length == 0)
                return isValid;

            // These format checks run on the untrimmed text, so they rely on CheckData to handle
            // surrounding spaces.
            if(!check.IfStrtoDateTime(txtdtStartTime.Text))
                return isValid;
            if(!check.IfStrtoDateTime(txtdtFinishTime.Text))
                return isValid;
            if(!check.IfStrtoDateTime(txtdtLiveInTime.Text))
                return isValid;
            if(!check.IfStrtoDateTime(txtdtBeginSaleDate.Text))
                return isValid;

            if(!check.IfStrToDecimal(txtdlBuildArea.Text))
                return isValid;
            if(!check.IfStrToDecimal(txtdlUseArea.Text))
                return isValid;
            if(!check.IfStrToDecimal(txtdlGreenArea.Text))
                return isValid;
            if(!check.IfStrToDecimal(txtdlPriceExpected.Text))
                return isValid;
            if(!check.IfStrToDecimal(txtdlFloorHight.Text))
                return isValid;
            if(!check.IfStrToDecimal(txtdlBuildingHight.Text))
                return isValid;

            if(!check.IfStrToInt(txtnFloorNumber.Text))
                return isValid;
            if(!check.IfStrToInt(txtnSubFloorNumber.Text))
                return isValid;
            if(!check.IfStrToInt(txtnHouseNumber.Text))
                return isValid;

            isValid = true;
            return isValid;
        }

        protected System.Web.UI.WebControls.Label Label2;
        protected System.Web.UI.WebControls.Label Label1;
        /// <summary>
        /// The validators feed Page.IsValid, which InsRecord checks. UpRecord does not use them.
        /// </summary>
        protected System.Web.UI.WebControls.RequiredFieldValidator rfvBuildName;
        protected System.Web.UI.WebControls.RequiredFieldValidator rfvBuildCode;
        protected System.Web.UI.WebControls.RangeValidator rgvStartTime;
        protected System.Web.UI.WebControls.RegularExpressionValidator revBuildArea;
        protected System.Web.UI.WebControls.RangeValidator rgvEndTime;
        protected System.Web.UI.WebControls.RegularExpressionValidator revGreenArea;
        protected System.Web.UI.WebControls.RangeValidator rgvOutTime;
        protected System.Web.UI.WebControls.RegularExpressionValidator revUseArea;
        protected System.Web.UI.WebControls.RangeValidator rgvLiveinTime;
        protected System.Web.UI.WebControls.RegularExpressionValidator revPriceExcept;
        protected System.Web.UI.WebControls.RegularExpressionValidator revFloorHigh;
        protected System.Web.UI.WebControls.RegularExpressionValidator revFloornum;
        protected System.Web.UI.WebControls.RegularExpressionValidator revBuildHigh;
        protected System.Web.UI.WebControls.RegularExpressionValidator revSubFloornum;
        protected System.Web.UI.WebControls.RegularExpressionValidator revHousenum;
        protected System.Web.UI.WebControls.ValidationSummary ValidationSummary1;
        /// <summary>
        /// The two image controls hold the surface and plane picture URLs that are saved with the
        /// record.
        /// </summary>
        protected System.Web.UI.WebControls.Image imgPicture1;
        protected System.Web.UI.WebControls.Image imgPicture2;
        protected System.Web.UI.WebControls.Button btnClear1;
        protected System.Web.UI.WebControls.Button btnUpLoad1;
        protected System.Web.UI.WebControls.Button btnClear2;
        protected System.Web.UI.WebControls.Button btnUpLoad2;
        protected System.Web.UI.WebControls.Label Label3;
        protected System.Web.UI.WebControls.ImageButton ibtUpPic;
        protected System.Web.UI.WebControls.ImageButton ibtCnlPic;
        protected System.Web.UI.WebControls.Panel pnlSelPic;
        /// <summary>
        /// Hidden box naming the picture slot an upload fills: "0" for the first image, "1" for the
        /// second, "-1" when no upload is pending.
        /// </summary>
        protected System.Web.UI.WebControls.TextBox txtPicno;

        //*****
        //功能说明:写上传文件
        //*****
        private void UpLoadFile()
        {
            // The slot is parsed before the file check, so the box must hold an integer. A value
            // of 0 fills imgPicture1, and any other value, including -1, fills imgPicture2.
            int arFlag = int.Parse(txtPicno.Text);
            if(Request.Files.Count <= 0)
                return;
            // Builds the stored file name from the current time. Month through second are padded
            // to two digits, but milliseconds are not padded, so 7 ms gives "7" and 70 ms gives
            // "70". Each part reads DateTime.Now separately.
            string sTime = System.DateTime.Now.Year.ToString("0000")
                + System.DateTime.Now.Month.ToString("00")
                + System.DateTime.Now.Day.ToString("00")
                + System.DateTime.Now.Hour.ToString("00")
                + System.DateTime.Now.Minute.ToString("00")
                + System.DateTime.Now.Second.ToString("00")
                + System.DateTime.Now.Millisecond.ToString();
            try
            {
                // Only the first posted file is used; any others are ignored.
                System.Web.HttpPostedFile myFile = Request.Files.Get(0);
                // Drops any client-side folder path up to the last backslash. If the name has no
                // backslash, pos is 0 and the whole name is kept.
                int pos = myFile.FileName.LastIndexOf("\\") + 1;
                string sFilename = myFile.FileName.Substring(pos, myFile.FileName.Length - pos);
                string sExFilename = System.IO.Path.GetExtension(sFilename);
                // Files whose extension is not an accepted picture type are ignored silently:
                // nothing is saved and the image URL stays the same.
                if (!IsPictureExtension(sExFilename))
                    return;
                // The original name is replaced by the timestamp plus the original extension, so
                // "photo.JPG" is saved as the timestamp followed by ".JPG".
                sFilename = sTime + sExFilename;

                string gotUrl = Request.Url.ToString();
                string fullAppPath = Request.ApplicationPath;
                // relativePath is the URL stored in ImageUrl. It points two folders up from the
                // page, while the file itself is written to the HousePicture folder under the
                // application's physical root.
                string relativePath = "../../HousePicture/" + sFilename;

                // The request URL read above is replaced here by the mapped physical path of the
                // application root.
                gotUrl = Server.MapPath(fullAppPath);
                gotUrl += "\\HousePicture";

                // The picture folder is created on the first upload if it does not exist yet.
                if (!System.IO.Directory.Exists(gotUrl))
                {
                    System.IO.Directory.CreateDirectory(gotUrl);
                }
                string relativeUrl = gotUrl +"\\"+ sFilename;
                // SaveAs writes the posted file to disk. Because names come from the timestamp,
                // two uploads in the same millisecond would share a name.
                myFile.SaveAs(relativeUrl);

                switch(arFlag)
                {
                    case 0:
                        imgPicture1.ImageUrl = relativePath;
                        break;
                    default:
                        imgPicture2.ImageUrl = relativePath;
                        break;
                }
                
            }
            catch(ArgumentException ex)
            {
                // Only ArgumentException is caught and reported through a script alert; other
                // exceptions propagate to the page.
                string errorStr = "<script language= javascript>alert('" +
                    ex.StackTrace + "');</script>";
                Response.Write(errorStr);
            }
        }

        /// <summary>
        /// Compares the extension case-insensitively against a fixed list of image types. A name
        /// without an extension gives an empty string, which returns false.
        /// </summary>
        private static bool IsPictureExtension(string sExtension)
        {
            switch (sExtension.ToLowerInvariant())
            {
                case ".jpg":
                case ".jpeg":
                case ".gif":
                case ".png":
                case ".bmp":
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Clearing only empties the URL on the form. The stored record changes only when it is
        /// next saved.
        /// </summary>
        private void btnClear1_Click(object sender, System.EventArgs e)
        {
            imgPicture1.ImageUrl = "";
        }

        private void btnClear2_Click(object sender, System.EventArgs e)
        {
            imgPicture2.ImageUrl = "";
        }

        /// <summary>
        /// Hides the selection panel, saves the posted file into the slot named by txtPicno, then
        /// resets the slot to "-1".
        /// </summary>
        private void ibtUpPic_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            pnlSelPic.Visible = false;
            UpLoadFile();
            txtPicno.Text = "-1";
        }

        /// <summary>
        /// Opens the selection panel and targets the first picture slot.
        /// </summary>
        private void btnUpLoad1_Click(object sender, System.EventArgs e)
        {
            pnlSelPic.Visible = true;
            txtPicno.Text = "0";
        }

        /// <summary>
        /// Opens the selection panel and targets the second picture slot.
        /// </summary>
        private void btnUpLoad2_Click(object sender, System.EventArgs e)
        {
            pnlSelPic.Visible = true;
            txtPicno.Text = "1";
        }

        /// <summary>
        /// Closes the panel without uploading and clears the pending slot.
        /// </summary>
        private void ibtCnlPic_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            pnlSelPic.Visible = false;
            txtPicno.Text = "-1";
        }
        /// <summary>
        /// Holds the region name. DataRefash and InsRecord fill it, and NewRecord clears it.
        /// </summary>
        protected System.Web.UI.WebControls.TextBox txtRegionName;
}
    
}
