/*
 * Shows the houses or parking spaces chosen for batch deletion, and deletes them as one batch when
 * the user confirms. The first request reads the product type and ID list from the query string
 * into hidden text boxes. Every later postback, whether paging, selecting or deleting, rebuilds
 * its work from those boxes and not from the query string. DisplaySelectData turns the
 * comma-separated IDs into a grid of ID and name, selects the first row and fills a detail panel
 * through HouseList or ParkingList. The delete button passes the same ID list and type to
 * ProjectMng.nBatchDeleteProduct and shows a database error description when the result is
 * non-zero.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using CALDETEC.Common.Debug;
using CALDETEC.Common.Data;
using CALDETEC.DataAccess;
using CALDETEC.BusinessRules;

namespace CALDETEC.Web.ProjectSetting.HouseMaintenance
{
	/// <summary>
	/// BatchDataDeleteMain：系统设置-批量数据删除主页面
	/// </summary>
    public class BatchDataDeleteMain : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.ImageButton btnChecked;
		/// <summary>
		/// txtnProductType and txtProductIDSerial carry the product type (1 house, 2 parking) and
		/// the comma-separated ID list across postbacks; txtnProjectID keeps the project ID taken
		/// from the query string.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtnProductType; 
        protected System.Web.UI.WebControls.TextBox txtProductIDSerial;
        protected System.Web.UI.WebControls.TextBox txtnProjectID;
        protected System.Web.UI.WebControls.DataGrid dgdData;
        protected System.Web.UI.WebControls.Label lblTotalPrices;
        protected System.Web.UI.WebControls.Label lblBuildArea;
        protected System.Web.UI.WebControls.Label lblsHouseTypeName;
        protected System.Web.UI.WebControls.Label lblsSaleStatusName;
        protected System.Web.UI.WebControls.Label lblsHouseName;
        protected System.Web.UI.WebControls.DataGrid dgdPrecedency;
        /// <summary>
        /// pnlHouse is made visible by HouseList and pnlParking by ParkingList, so which panel
        /// appears follows the product type.
        /// </summary>
        protected System.Web.UI.WebControls.Panel pnlHouse;
        protected System.Web.UI.WebControls.Panel pnlParking;
        protected System.Web.UI.WebControls.Label lblParkingCode;
        protected System.Web.UI.WebControls.Label lblSaleStatus;
        protected System.Web.UI.WebControls.Label lblParkingType;
        protected System.Web.UI.WebControls.Label lblArea;
        protected System.Web.UI.WebControls.Label lblTotalPricePK;
        protected System.Web.UI.WebControls.ImageButton btnCancel;
        private void Page_Load(object sender, System.EventArgs e)
		{
			// The browser shows a confirm dialog before posting back; when the user cancels, the
			// script returns false and the click never reaches btnChecked_Click.
			this.btnChecked.Attributes["OnClick"]="javascript:return confirm('批量删除数据不能恢复，请确认删除？')";
 			// Query parameters are read only on the first request; postbacks rely on the values
 			// already stored in the hidden text boxes.
 			if (!this.Page.IsPostBack)GetAndSetParameter();
		}

        #region Web 窗体设计器生成的代码

        /// <summary>
        /// Handlers are attached in InitializeComponent before base.OnInit, so Page_Load is
        /// registered before the Load event is raised.
        /// </summary>
        override protected void OnInit(EventArgs e)
        {

            InitializeComponent();
            base.OnInit(e);
        }

        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.btnChecked.Click += new System.Web.UI.ImageClickEventHandler(this.btnChecked_Click);
            this.dgdData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgdData_PageIndexChanged);
            this.dgdData.SelectedIndexChanged += new System.EventHandler(this.dgdData_SelectedIndexChanged);
            this.Load += new System.EventHandler(this.Page_Load);

        }
        #endregion
        #region "用户定义过程"
		/// <summary>
        /// 功能描述：取得并设置页面的相关参数
        /// </summary>
        private void GetAndSetParameter()
		{
            // Defaults: an absent nProductType means parking (2), an absent nProjectID means 0,
            // and an absent ID list leaves the grid empty.
            string sProductIDSerial = "";
            int nProductType = 2; //2：车位类型（默认项） 1：房间类型
            string nBuildingID = "";
            int nProjectID = 0;
            if (Request.Params["sProductIDSerial"] != null)sProductIDSerial = Request.Params["sProductIDSerial"].ToString();
            // A present but non-numeric nProductType or nProjectID makes int.Parse throw; an empty
            // nProjectID is not screened out the way an empty nProductType is.
            if (Request.Params["nProductType"] != null && Request.Params["nProductType"].Trim() != "") nProductType = int.Parse(Request.Params["nProductType"].ToString());
			if (Request.Params["nHouseID"] != null && Request.Params["nHouseID"].Trim() != "")nBuildingID = Request.Params["nHouseID"].ToString();
			if (Request.Params["nProjectID"] != null)nProjectID = int.Parse(Request.Params["nProjectID"].ToString());
            this.txtnProjectID.Text = nProjectID.ToString();
            // An nHouseID list replaces sProductIDSerial when it is longer than one character. Its
            // semicolons become commas and its last character is dropped, so "12;15;" becomes
            // "12,15". A one-character value such as "5" falls through to sProductIDSerial.
            if (nBuildingID.Length>1)
			{
				nBuildingID = nBuildingID.Replace(";",",");
				nBuildingID = nBuildingID.Substring(0,nBuildingID.Length-1);
                this.txtProductIDSerial.Text = nBuildingID;
			}
			else this.txtProductIDSerial.Text = sProductIDSerial;
            this.txtnProductType.Text = nProductType.ToString();
            DisplaySelectData();
		}
		/// <summary>
		/// Function: 显示(被选择的)数据
		/// </summary>
        private void DisplaySelectData()
        {
            // Type 1 looks up houses and type 2 parking spaces; any other value leaves the grid
            // unbound and shows no detail panel.
            int nSelectType = int.Parse(this.txtnProductType.Text);  //2：车位类型（默认项） 1：房间类型
            String sProductIDSerial = this.txtProductIDSerial.Text;
            char[] strProdIDSpace = { ',' };
            switch (nSelectType)
            {
                case 1:
                    String[] strHouseIDArray = sProductIDSerial.Split(strProdIDSpace);
                    DataTable ddtHouse = new DataTable();
                    ddtHouse.Columns.Add(new DataColumn("nHouseID", typeof(Int32)));
                    ddtHouse.Columns.Add(new DataColumn("sHouseName", typeof(string)));
                    // Checking the text length first avoids parsing the single empty element that
                    // Split returns for an empty string, which int.Parse would reject.
                    if (this.txtProductIDSerial.Text.Length > 0)
                    {
                        for (int i = 0; i < strHouseIDArray.Length; i++)
                        {
                            DataRow ddRow = null;
                            CALDETEC.Common.Data.HousesDetail houseDetail = null;
                            // Each ID is parsed and looked up on its own; an unknown house still
                            // gets a row with its ID and no name.
                            houseDetail = new CALDETEC.DataAccess.HousesDB().GetHousesInfo(int.Parse(strHouseIDArray[i].ToString()));
                            ddRow = ddtHouse.NewRow();
                            ddRow["nHouseID"] = int.Parse(strHouseIDArray[i].ToString());
                            if (houseDetail != null) ddRow["sHouseName"] = houseDetail.sHouseName;
                            // Inserting at Rows.Count appends, so the grid keeps the order of the
                            // ID list.
                            ddtHouse.Rows.InsertAt(ddRow, ddtHouse.Rows.Count);
                        }
                    }
                    dgdData.DataSource = ddtHouse;
                    dgdData.DataBind();
                    // The first row is selected and its ID is read back from cell 0 to fill the
                    // detail panel; an empty grid skips this, so this code shows no panel.
                    if (dgdData.Items.Count > 0)
                    {
                        dgdData.SelectedIndex = 0;
                        this.HouseList(int.Parse(dgdData.SelectedItem.Cells[0].Text));
                    }
                    break;
                case 2:
                    String[] sParkingIDArray = sProductIDSerial.Split(strProdIDSpace);
                    ParkingsDB parkingsDB = new ParkingsDB();
                    DataTable ddtParking = new DataTable();
                    ddtParking.Columns.Add(new DataColumn("nHouseID", typeof(Int32)));
                    // Parking rows reuse the nHouseID and sHouseName columns, so the same grid
                    // columns bind for both types; only the second column's header text changes to
                    // the parking-code caption.
                    ddtParking.Columns.Add(new DataColumn("sHouseName", typeof(string)));
                    if (this.txtProductIDSerial.Text.Length > 0)
                    {
                        for (int i = 0; i < sParkingIDArray.Length; i++)
                        {
                            DataRow ddRow = null;
                            CALDETEC.Common.Data.ParkingsDetail parkingDetail = null;
                            parkingDetail = parkingsDB.GetParkingsInfo(int.Parse(sParkingIDArray[i].ToString()));
                            ddRow = ddtParking.NewRow();
                            ddRow["nHouseID"] = int.Parse(sParkingIDArray[i].ToString());
                            if (parkingDetail != null) ddRow["sHouseName"] = parkingDetail.sparkingCode;
                            ddtParking.Rows.InsertAt(ddRow, ddtParking.Rows.Count);
                        }
                    }
                    this.dgdData.Columns[1].HeaderText = "车位代码";
                    dgdData.DataSource = ddtParking;
                    dgdData.DataBind();
                    if (dgdData.Items.Count > 0)
                    {
                        dgdData.SelectedIndex = 0;
                        this.ParkingList(int.Parse(dgdData.SelectedItem.Cells[0].Text));
                    }
                    break;
                default:
                    break;
            }
        }
		private void btnChecked_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			if (Page.IsValid)
			{
                string sHouseIDSerial = this.txtProductIDSerial.Text;
				int nProductType = int.Parse(this.txtnProductType.Text);
 				// nPreType is always 1 here and is passed unchanged to nBatchDeleteProduct.
 				int nPreType = 1; 
				int nReturnResult = -1;
				OperatorDetail optDetail = new OperatorDetail();
				optDetail.dtOperatorDate = DateTime.Now.Date;
				optDetail.dtOperatorDate = DateTime.Now.Date;
				//写日志，记录INPUT参数
				TraceDebug.nWriteLog(3,"项目设置(批量数据录入页面)"," btnChecked_Click批量数据录入事件：","￥￥￥￥￥￥￥￥￥￥￥￥Start");
                TraceDebug.nWriteLog(3, "项目设置(批量数据录入页面)", "nAutoCreateHouse(BPDetail)批量数据录入事件入口参数：", "sProductIDSerial=" +
                    sHouseIDSerial + ";nProductType=" + nProductType.ToString());
				//调用业务层的方法进行批量删除
				ProjectMng pmObj = new ProjectMng();
				int nRtn = 0;
                // nRtn carries the error number, and 0 means success, after which the handler
                // returns without output; nReturnResult is filled by reference and is only logged.
                nRtn = pmObj.nBatchDeleteProduct(sHouseIDSerial,nProductType,nPreType,ref nReturnResult,optDetail);
				//写日志，记录RETURN参数
				TraceDebug.nWriteLog(3,"项目设置(批量数据录入页面)","nBatchDataInput()批量数据录入事件返回参数：","nReturnResult="+nReturnResult.ToString());
				//写日志，记录DLL中方法的传出参数
				TraceDebug.nWriteLog(3,"项目设置(批量数据录入页面)"," btnSave_Click()批量数据录入事件：","￥￥￥￥￥￥￥￥￥￥￥￥End");
				//数据库操作错误，根据错误信息编号取得错误描述
				if(nRtn == 0)return;
				// A non-zero nRtn is looked up in the error table, and its description is shown
				// through an alert script written directly into the response.
				ErrorInformationsDetail errTypesDetail = new ErrorInformationsDB().GetErrorInformationsInfo(nRtn);
				string sErrorDesc = "<script language= javascript>alert('操作数据库错误：" + errTypesDetail.sErrorDescription + "');</script>";
				Response.Write(sErrorDesc);
			}
		}
		#region "WEB事件"
        /// <summary>
        /// Function: 房间数据显示
        /// </summary>
        /// <param name="nHouseID">房间编号</param>
        private void HouseList(int nHouseID)
        {
            TraceDebug.nWriteLog(3, "营销管理（价格管理页面层）", "HousPricePlanList( int nHouseID )显示每个房间数据：", "&&&&&&&&&&&&&&&&&&&&&&&&Start");
            HousesDetail housesDetail = new HousesDB().GetHousesInfo(nHouseID);
            // The whole HousesDetail result is logged before it is checked for null.
            TraceDebug.nWriteLog(3, "营销管理(价格管理页面层)", "GetFixPricePlanInfo()显示每个房间数据返回参数：", housesDetail, typeof(HousesDetail));
            // When the house is not found, the labels keep whatever they showed before, but
            // pnlHouse is still made visible.
            if (housesDetail != null)
            {
                lblsHouseName.Text = housesDetail.sHouseName;
                // Area and price are shown as raw numbers followed by square-metre and yuan unit
                // suffixes.
                lblBuildArea.Text = housesDetail.dlBuildArea.ToString() + "平方米";
                lblsSaleStatusName.Text = housesDetail.sSaleStatusDesc;
                lblsHouseTypeName.Text = housesDetail.sHouseTypeName;
                lblTotalPrices.Text = housesDetail.dlTotalPrices.ToString() + "元";
                TraceDebug.nWriteLog(3, "营销管理（价格管理页面层）", "HousPricePlanList( int nHouseID )显示每个房间数据：", "&&&&&&&&&&&&&&&&&&&&&&&&End");
            }
            this.pnlHouse.Visible = true;

        }
        /// <summary>
        /// Function: 车位数据显示
        /// </summary>
        /// <param name="nParkingID">车位编号</param>
        private void ParkingList(int nParkingID)
        {
            ParkingsDetail parkingDetail = new ParkingsDB().GetParkingsInfo(nParkingID);
            // Same pattern as HouseList: a missing parking space leaves the labels unchanged but
            // still shows pnlParking.
            if (parkingDetail != null)
            {
                lblParkingCode.Text = parkingDetail.sparkingCode;
                lblArea.Text = parkingDetail.dlArea.ToString() + "平方米";
                lblSaleStatus.Text = parkingDetail.sSaleStatusDesc;
                lblParkingType.Text = parkingDetail.sParkingTypeName;
                lblTotalPricePK.Text = parkingDetail.dlTotalPrices.ToString() + "元";
            }
            this.pnlParking.Visible = true;
        }
        /// <summary>
        /// Function: 列表的选中事件
        /// </summary>
        private void dgdData_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // Cell 0 holds the ID bound from the nHouseID column for both houses and parking; any
            // type other than 1 is treated as parking.
            int nProductID =  int.Parse(dgdData.SelectedItem.Cells[0].Text);
            int nSelectType = int.Parse(this.txtnProductType.Text);  //2：车位类型（默认项） 1：房间类型
            if (nSelectType == 1) this.HouseList(nProductID);
            else this.ParkingList(nProductID);
        }
        /// <summary>
        /// Function: 设置列表显示分页
        /// </summary>
        private void dgdData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
        {
            // The table is rebuilt from the hidden text boxes on each page change, which also
            // selects the first row of the new page and refreshes the detail panel.
            dgdData.CurrentPageIndex = e.NewPageIndex;
            DisplaySelectData();
        }
        #endregion
        #endregion
  }
}
