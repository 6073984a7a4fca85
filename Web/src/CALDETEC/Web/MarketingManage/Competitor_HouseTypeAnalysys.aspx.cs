/*
 * Shows and edits the house-type analysis fields of one competitor building record, held by
 * CompetitorBuildingDetail and loaded and saved through CompetitorBuildingDB. On the first request
 * the page reads the company, project and object IDs from the query string into hidden text boxes,
 * loads the record and locks the fields. After that the UCButtonList buttons drive a cycle: update
 * unlocks, cancel reloads and relocks, and save writes back. A successful save redirects to the
 * page itself, and a failed one shows a database error message in an alert.
 */
using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using CALDETEC.Common.Data;
using CALDETEC.Common.Debug ;
using CALDETEC.DataAccess;

namespace CALDETEC.Web.MarketingManage
{
	/// <summary>
	/// Competitor_HouseTypeAnalysys 的摘要说明。
	/// </summary>
	public class Competitor_HouseTypeAnalysys : CALDETEC.Web.PageBase
	{
        #region page control
    
        protected System.Web.UI.WebControls.TextBox txtSaveStatus;
        protected System.Web.UI.WebControls.TextBox txtnCustomerID;
        /// <summary>
        /// The company, project and object IDs are kept in text boxes so that later postbacks read
        /// them from the posted form and not from the query string.
        /// </summary>
        protected System.Web.UI.WebControls.TextBox txtnCompanyID;
        protected System.Web.UI.WebControls.TextBox txtnProjectID;
        protected System.Web.UI.HtmlControls.HtmlGenericControl Div1;
        protected System.Web.UI.WebControls.TextBox txtHouseTypeLayout;
        protected System.Web.UI.WebControls.TextBox txtHouseType;
        protected System.Web.UI.WebControls.TextBox txtHouseArea;
        protected System.Web.UI.WebControls.TextBox txtHouseFace;
        protected System.Web.UI.WebControls.TextBox txtHouseCountAndRate;
        protected System.Web.UI.WebControls.TextBox txtHouseUnitPrice;
        protected System.Web.UI.WebControls.TextBox txtFloorPriceDfference;
        protected System.Web.UI.WebControls.TextBox txtTotalPriceDfference;
        protected System.Web.UI.WebControls.TextBox txtSaleCondition;
        protected System.Web.UI.WebControls.TextBox txtHouseTypeScore;
        protected System.Web.UI.WebControls.TextBox txtWholeSpecialty;
        /// <summary>
        /// LockmyUC switches only the direct children of this panel.
        /// </summary>
        protected System.Web.UI.WebControls.Panel pnlHouseTypeAnalysys;
        protected System.Web.UI.WebControls.TextBox txtnObjectID;
        /// <summary>
        /// Declared as a plain UserControl, so every use casts it to UCButtonList to reach its
        /// buttons and list-state methods.
        /// </summary>
        protected System.Web.UI.UserControl myUCButtonList;


        #endregion

        //==========================================================================================
        private void Page_Load(object sender, System.EventArgs e)
        {
			// Fields are filled only on the first GET. On postbacks they keep the posted values,
			// which the button handlers then act on.
			if (!Page.IsPostBack)
			{
				GetAndSetParameter();
                ((CALDETEC.Web.Include.UCButtonList)myUCButtonList).ChangeImgUrl();
    		}

        }
        
        #region Web 窗体设计器生成的代码
        /// <summary>
        /// The click handlers are wired on every request, including postbacks. They must be
        /// attached before postback events are raised, or the buttons' clicks would not reach this
        /// page.
        /// </summary>
        override protected void OnInit(EventArgs e)
        {
            //
            // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
            //
            InitializeComponent();
            base.OnInit(e);
            // Runs after base.OnInit, so the page is already initialised when the permission setup
            // is applied.
            CALDETEC_PageInit(this);            // 权限控制实现 

            ((CALDETEC.Web.Include.UCButtonList)myUCButtonList).ibtSave.Click += new System.Web.UI.ImageClickEventHandler(this.ibtSave_Click); //添加
            ((CALDETEC.Web.Include.UCButtonList)myUCButtonList).ibtCancel.Click += new System.Web.UI.ImageClickEventHandler(this.ibtCancel_Click); //撤销
            ((CALDETEC.Web.Include.UCButtonList)myUCButtonList).ibtUpdate.Click += new System.Web.UI.ImageClickEventHandler(this.ibtUpdate_Click); //修改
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


        //==========================================================================================
        private void GetAndSetParameter()
        {
            int iCompanyID,iProjectID,iObjectID;

            // A query value, when present, must be integer text for int.Parse to succeed. When it
            // is absent, the value comes from the PageBase helper.
            if (Request.Params["nCompanyID"] != null)
                iCompanyID = int.Parse(Request.Params["nCompanyID"].ToString());
            else
                iCompanyID = nGetCompanyID();
            txtnCompanyID.Text = iCompanyID.ToString();
            
            if (Request.Params["nProjectID"] != null)
                iProjectID = int.Parse(Request.Params["nProjectID"].ToString());
            else
                iProjectID = nGetProjectID();
            txtnProjectID.Text =iProjectID.ToString();

            // A missing nObjectID becomes 0, which means there is no record to show.
            if (Request.Params["nObjectID"] != null)
                iObjectID = int.Parse(Request.Params["nObjectID"].ToString());
            else
                iObjectID = 0;
            txtnObjectID.Text = iObjectID.ToString(); 
            
            // With object ID 0, nothing is loaded and the fields keep the enabled state set in
            // markup.
            if (iObjectID > 0)
            {
               //数据刷新
                DataRefresh();	
                LockmyUC(false);              
            }                
        }
        //-----------------------按键的处理------------------------
        public void DataRefresh()
        {
            ((CALDETEC.Web.Include.UCButtonList)myUCButtonList).ibtListUpdate();
			// The IDs are re-read from the hidden boxes, so this works on postbacks where the
			// query string may lack them.
			int iObjectID = int.Parse(txtnObjectID.Text);
            int iCompanyID = int.Parse(txtnCompanyID.Text);
             
			TraceDebug.nWriteLog(0,"竞争楼盘（页面层）","DataRefresh()","nObjectID=" + iObjectID.ToString());						 
            
			CompetitorBuildingDetail myCompetitorBuildingDetail;
            myCompetitorBuildingDetail = new CompetitorBuildingDB().GetCompetitorBuildingInfo(iObjectID);
            // If no record is found, the fields keep their current text, but the button list has
            // already been switched to the update state.
            if (myCompetitorBuildingDetail == null) return;

            // Each text box maps one-to-one to a string property. Update writes the same eleven
            // properties back in the same pairing.
            txtHouseTypeLayout.Text = myCompetitorBuildingDetail.sHouseTypeLayout;
            txtHouseType.Text = myCompetitorBuildingDetail.sHouseType;
            txtHouseArea.Text = myCompetitorBuildingDetail.sHouseArea;
            txtHouseFace.Text = myCompetitorBuildingDetail.sHouseFace;
            txtHouseCountAndRate.Text = myCompetitorBuildingDetail.sHouseCountAndRate;
            txtHouseUnitPrice.Text = myCompetitorBuildingDetail.sHouseUnitPrice;
            txtFloorPriceDfference.Text = myCompetitorBuildingDetail.sFloorPriceDfference;
            txtTotalPriceDfference.Text = myCompetitorBuildingDetail.sTotalPriceDfference;
            txtSaleCondition.Text = myCompetitorBuildingDetail.sSaleCondition;
            txtHouseTypeScore.Text = myCompetitorBuildingDetail.sHouseTypeScore;
            txtWholeSpecialty.Text = myCompetitorBuildingDetail.sWholeSpecialty;
            
        }
        //===============================================================================
		private void ddlSelected(DropDownList ddlObject,string ID)
		{
			if (ID != "")
			{
				for (int iLoop=0; iLoop < ddlObject.Items.Count; iLoop++) 
				{
					if (ID == ddlObject.Items[iLoop].Value.ToString())
					{
						ddlObject.SelectedIndex = -1; 
						ddlObject.Items[iLoop].Selected  = true;
						break;
					}
				}
			}
		}
        //=================================控制页面只读状态=======================================
        public void LockmyUC(bool bEnable)
        {
            // Only direct children are visited, and the match is on the exact type name. Controls
            // nested inside other containers, or subclasses of TextBox and DropDownList, are not
            // switched.
            foreach (Control myControl in pnlHouseTypeAnalysys.Controls) 
            {
                if (myControl.GetType().Name == "TextBox")
                    ((TextBox)myControl).Enabled = bEnable;
                else if (myControl.GetType().Name == "DropDownList")
                    ((DropDownList)myControl).Enabled = bEnable;
            }
        }        
        //--------------------------保存按键----------------------------
        private void ibtSave_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            // Save does not lock the fields itself. On success the redirect reloads the page in
            // its locked state.
            Update();
        }
        
        //--------------------------更新按键----------------------------
        private void ibtUpdate_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {         
            // Fields become editable, and the button list swaps to save and cancel.
            LockmyUC(true);
            ((CALDETEC.Web.Include.UCButtonList)myUCButtonList).ibtListSaveAndCancel();
        }
        //--------------------------取消按键----------------------------
        private void ibtCancel_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            //撤销 修改的信息没有保存	
            DataRefresh();
            // Cancel discards unsaved edits by reloading the stored values, then relocks the
            // fields.
            LockmyUC(false);
            ((CALDETEC.Web.Include.UCButtonList)myUCButtonList).ibtListUpdate();
        }	
        //------------------------------------------------------
        private void Update()
        {
            int iObjectID = int.Parse(txtnObjectID.Text);   

            CompetitorBuildingDB myClassDB = new CompetitorBuildingDB();
			// The stored record is fetched first so that fields this page does not edit keep their
			// stored values when it is written back.
			CompetitorBuildingDetail myCompetitorBuildingDetail = myClassDB.GetCompetitorBuildingInfo(iObjectID) ;
            // If the record no longer exists, nothing is written and only the button list is
            // reset.
            if (myCompetitorBuildingDetail != null)
            {
                myCompetitorBuildingDetail.sHouseTypeLayout = txtHouseTypeLayout.Text;
                myCompetitorBuildingDetail.sHouseType = txtHouseType.Text;
                myCompetitorBuildingDetail.sHouseArea = txtHouseArea.Text;
                myCompetitorBuildingDetail.sHouseFace = txtHouseFace.Text;
                myCompetitorBuildingDetail.sHouseCountAndRate = txtHouseCountAndRate.Text;
                myCompetitorBuildingDetail.sHouseUnitPrice = txtHouseUnitPrice.Text;
                myCompetitorBuildingDetail.sFloorPriceDfference = txtFloorPriceDfference.Text;
                myCompetitorBuildingDetail.sTotalPriceDfference = txtTotalPriceDfference.Text;
                myCompetitorBuildingDetail.sSaleCondition = txtSaleCondition.Text;
                myCompetitorBuildingDetail.sHouseTypeScore = txtHouseTypeScore.Text;
                myCompetitorBuildingDetail.sWholeSpecialty = txtWholeSpecialty.Text;

                TraceDebug.nWriteLog(1 ,"竞争楼盘（ 页面层 ）","Update()更新数据入口参数0：",myCompetitorBuildingDetail,typeof(CompetitorBuildingDetail)) ;

                int nFlag;                                   
                CompetitorBuildingDB myCompetitorBuildingDB = new CompetitorBuildingDB();
                try
                {
                    // A return of 0 means success. Any other value is treated as an error code to
                    // look up.
                    nFlag =myCompetitorBuildingDB.nUpdateCompetitorBuilding(myCompetitorBuildingDetail);
                }
                catch
                {
                    // Any exception from the update becomes this fixed code, so the same
                    // error-lookup path handles it.
                    nFlag = -31602;
                 }
                                   
                TraceDebug.nWriteLog(3 ,"竞争楼盘（页面层 ）","Update()更新数据f返回参数1：",nFlag.ToString()) ;

                string iCompanyID,iProjectID,sPath;
                if (nFlag == 0)  //成功
                {
                    iCompanyID = txtnCompanyID.Text ;
                    iProjectID = txtnProjectID.Text ;
                    
                    // For example, company 5, project 7 and object 12 give
                    // Competitor_HouseTypeAnalysys.aspx?nCompanyID=5&nProjectID=7&nObjectID=12&nReturnStatus=3.
                    // The page then reloads as a fresh GET and shows the saved data locked.
                    sPath = "Competitor_HouseTypeAnalysys.aspx?nCompanyID=" + iCompanyID + "&nProjectID=" + iProjectID +"&nObjectID=" + iObjectID  + "&nReturnStatus=3";
                    Response.Redirect(sPath);
               }
                else  //失败
                {
                    ErrorInformationsDB myErrorInformationsDB = new ErrorInformationsDB();
                    try
                    {
                        // The failure code is looked up to get a readable description for the
                        // alert.
                        ErrorInformationsDetail myErrorInformationsDetail = myErrorInformationsDB.GetErrorInformationsInfo(nFlag) ;
                        string sPath1 = "<script language= javascript>alert('操作数据库错误：" + myErrorInformationsDetail.sErrorDescription + "');</script>" ;
                        Response.Write(sPath1);
                    }
                    catch 
                    {
                        // If the lookup throws, including when it returns null and
                        // sErrorDescription is dereferenced, a generic alert is written instead.
                        string sPath2 = "<script language= javascript>alert('调用GetErrorInformationsInfo()更新信息错误!');</script>" ;
                        Response.Write(sPath2);
                    }
                }
            }
            ((CALDETEC.Web.Include.UCButtonList)myUCButtonList).ibtListUpdate();
        }       
	}
}
