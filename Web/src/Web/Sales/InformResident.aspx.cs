/*
 * Records one step of a house's sales process and keeps the house locked while the step is edited.
 * On the first request Page_Load copies the ids from the query string into text boxes, shows the
 * process entry's description, remark and dates, and locks the house for the session user. The ids
 * live in text boxes because posted text survives a postback, while plain fields such as nType are
 * rebuilt on each request. Each of the three buttons ends the same way: it unlocks the house with
 * the values used to lock it, then redirects through the wait page. The complete button also marks
 * the entry done and changes the house status by contract. The save button stores only the texts.
 * Both of these refresh the agency payment list first.
 */
namespace Web.Sales
{
    using System;
    using System.Drawing;
    using System.Web;
    using System.Web.UI.WebControls;
    using System.Web.UI.HtmlControls;
    using Microsoft.Web.UI.WebControls;
    using CALDETEC.Common.Data;
    using CALDETEC.BusinessRules;
    using CALDETEC.DataAccess;

    public class InformResident : CALDETEC.Web.PageBase
    {
        protected System.Web.UI.WebControls.TextBox Textbox6;
        protected System.Web.UI.WebControls.TextBox txtHouseCode;
        protected System.Web.UI.WebControls.TextBox txtCustomerName;
        protected System.Web.UI.WebControls.TextBox txtDescription;
        protected System.Web.UI.WebControls.TextBox txtRemark;
        protected System.Web.UI.WebControls.TextBox txtFinishTimeLimit;
        protected System.Web.UI.WebControls.TextBox txtFinishTime;
        protected Web.Sales.HouseResource myUCHouse;
        protected Web.Sales.CustomerListInfomation myH2C;
        /// <summary>
        /// Set only on the first request. As a plain field it is empty again on every postback.
        /// </summary>
        protected string strReturnUrl;
        protected System.Web.UI.WebControls.ImageButton ImgBtnClose;
        protected System.Web.UI.WebControls.ImageButton ImgBtnAdd;
        protected System.Web.UI.WebControls.Label lblTitle;
        protected int nType;
        /// <summary>
        /// txtHouseID, txtContractID and txtProcessID carry the query-string ids to the button
        /// handlers. They are parsed with int.Parse there, so they must hold integers by then.
        /// </summary>
        protected System.Web.UI.WebControls.TextBox txtHouseID;
        protected System.Web.UI.WebControls.TextBox txtContractID;
        protected System.Web.UI.WebControls.TextBox txtProcessID;
        protected System.Web.UI.WebControls.Image Image2;
        protected System.Web.UI.WebControls.ImageButton ibtnSave;
        /// <summary>
        /// Read again from Session before each use rather than carried between requests.
        /// </summary>
        private int nUserID;


        /// <summary>
        /// 页面加载时需做的初始化操作，确保在所有引用此类的页面中。
        /// 凡是在页面加载时需做的工作，都要放在此方法中。
        /// </summary>
        private void Page_Load(object sender, System.EventArgs e)
        {
            // 在此处放置用户代码以初始化页面
            if (!IsPostBack)
            {
                #region 参数检测
                if (Request.Params["nProcessID"] != null)
                    txtProcessID.Text = Request.Params["nProcessID"];
                // Without nHouseID the method returns here, before any entry is shown or the house
                // is locked.
                if (Request.Params["nHouseID"] != null)
                    txtHouseID.Text = Request.Params["nHouseID"];
                else
                    return;
                if (Request.Params["nContractID"] != null)
                    txtContractID.Text = Request.Params["nContractID"];
                if (Request.Params["nType"] != null)
                {
                    // int.Parse throws on a non-numeric nType. A value of 1 picks the first title
                    // and any other value picks the second. Either title is then overwritten by
                    // sItemName below.
                    nType = int.Parse(Request.Params["nType"].ToString());
                    if (nType == 1)
                        lblTitle.Text = "入住通知";
                    else
                        lblTitle.Text = "办理入住";
                }

                //得到返回查询条件
                if (Request.Params["ReturnUrl"] != null)
                    strReturnUrl = Request.Params["ReturnUrl"];
                #endregion

                #region 显示信息

                //显示备注及描述信息
                ProcessDB myProcessDB = new ProcessDB();
                CALDETEC.Common.Data.ProcessEntryDetail myDetail = new CALDETEC.Common.Data.ProcessEntryDetail();
                // txtProcessID holds an integer only if nProcessID was supplied, because this
                // parse runs unconditionally.
                myDetail = myProcessDB.GetSaleProcessesInfo(int.Parse(txtProcessID.Text));

                txtDescription.Text = myDetail.sDescription;
                txtRemark.Text = myDetail.sRemark;
                txtFinishTime.Text = myDetail.dtFinishTime.ToShortDateString();
                txtFinishTimeLimit.Text = myDetail.dtFinishTimeLimit.ToShortDateString();
                lblTitle.Text = myDetail.sItemName;

                // The comparison is against the formatted text, so it depends on the server
                // culture's short date pattern. When it matches, today's date is shown in its
                // place.
                if (txtFinishTime.Text == "1900-1-1")
                    txtFinishTime.Text = DateTime.Now.ToShortDateString();

                //完成时间设置
                int nContractID;
                // A completed entry shows its stored texts and finish time, and the add button
                // gets a different image.
                if (myDetail.nCompleteStatus == 1)
                {
                    txtDescription.Text = myDetail.sDescription;
                    txtRemark.Text = myDetail.sRemark;
                    txtFinishTime.Text = myDetail.dtFinishTime.ToShortDateString();
                    ImgBtnAdd.ImageUrl = "../Images/finan-25.gif";
                }
                else if (nType != 1 && int.TryParse(txtContractID.Text.Trim(), out nContractID))//定位于收房通知
                {
                    // strLogics names the columns and strConditions gives the operator and value
                    // for each. For contract 42 the filters are "nContractID = 42" and
                    // "nSystemOperateID = 10".
                    string[] strFields = new string[1];
                    string[] strConditions = new string[2];
                    string[] strLogics = new string[2];

                    strFields[0] = "*";
                    strLogics[0] = "nContractID";
                    strLogics[1] = "nSystemOperateID";
                    strConditions[0] = " = " + nContractID;
                    strConditions[1] = " = 10";

                    CALDETEC.Common.Data.ProcessEntryDetail[] temp = myProcessDB.GetSaleProcessesInfo(strFields, strConditions, strLogics);
                    // The first match wins. With no match, the finish time set above stays.
                    if (temp != null && temp.Length > 0)
                        txtFinishTime.Text = temp[0].dtFinishTime.ToShortDateString();
                }


                #endregion

                #region 锁定楼盘
                // A missing Session["nUserID"] throws here, so no lock is attempted.
                nUserID = int.Parse(Session["nUserID"].ToString());
                ProductLockDetail myLockDetail = new ProductLockDetail();
                // The lock is sent with status 0. The button handlers send the same user, product
                // id, type and reason with status 1 to nUnLockProduct.
                myLockDetail.nLockStatus = 0;
                myLockDetail.nLockUserID = nUserID;
                myLockDetail.nProductID = int.Parse(txtHouseID.Text);
                myLockDetail.nProductType = 1;
                myLockDetail.sLockReason = "入住通知";

                ProcessMng prcMng = new ProcessMng();
                int m = prcMng.nLockProduct(myLockDetail);

                // A negative result means the lock was not obtained, and the user is sent back to
                // the house page instead of editing.
                if (m < 0)
                {
                    // Response.Redirect ends the request. The nested ReturnUrl leads through the
                    // wait page to Velvaria.aspx for this house.
                    Response.Redirect("../include/waitandredirect.aspx?ReturnUrl=waitandredirect.aspx?ReturnUrl=../Sales/Velvaria.aspx?nHouseID=" + txtHouseID.Text);
                } 
                #endregion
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
            // Runs after the controls are created and the base page is initialised.
            CALDETEC_PageInit(this);
        }

        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.ibtnSave.Click += new System.Web.UI.ImageClickEventHandler(this.ibtnSave_Click);
            this.ImgBtnAdd.Click += new System.Web.UI.ImageClickEventHandler(this.ImgBtnAdd_Click);
            this.ImgBtnClose.Click += new System.Web.UI.ImageClickEventHandler(this.Imagebutton1_Click);
            this.Load += new System.EventHandler(this.Page_Load);

        }
        #endregion

        /// <summary>
        /// Completes the step. It saves the entry, updates the house by contract, refreshes the
        /// agency payments, releases the lock and returns to the house page.
        /// </summary>
        private void ImgBtnAdd_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            //增加操作人记录
            OperatorDetail myOperatorDetail = new OperatorDetail();
            // Every Session key must hold an integer. A missing one throws before anything is
            // saved or unlocked.
            myOperatorDetail.dtOperatorDate = DateTime.Today;
            myOperatorDetail.nCompanyID = int.Parse(Session["nCompanyID"].ToString());
            myOperatorDetail.nOperatorID = int.Parse(Session["nUserID"].ToString());
            myOperatorDetail.nProjectID = int.Parse(Session["nProjectID"].ToString());

            //设置完成状态
            ProcessDB myProcessDB = new ProcessDB();
            CALDETEC.Common.Data.ProcessEntryDetail myProcessDetail = new CALDETEC.Common.Data.ProcessEntryDetail();
            // The entry is read again from the database and only the edited fields are changed. If
            // it comes back null, the update and the contract status change are skipped, but the
            // payment refresh, unlock and redirect still run.
            myProcessDetail = myProcessDB.GetSaleProcessesInfo(int.Parse(txtProcessID.Text));
            if (myProcessDetail != null)
            {
                // DateTime.Parse uses the current culture, so the text must match the format it
                // was shown in. Otherwise it throws before the update.
                myProcessDetail.dtFinishTime = DateTime.Parse(txtFinishTime.Text.ToString());
                myProcessDetail.nCompleteStatus = 1;
                myProcessDetail.sDescription = txtDescription.Text;
                myProcessDetail.sRemark = txtRemark.Text;

                ProcessMng myProcessMng = new ProcessMng();
                myProcessMng.nUpdateSalesProcess(myProcessDetail, myOperatorDetail);

                int nContractID;
                // An empty or non-numeric contract id skips the house status change.
                if (int.TryParse(txtContractID.Text.Trim(), out nContractID))
                {
                    HousesDB housesDB = new HousesDB();
                    housesDB.nModifyStatusByContract(nContractID);
                }
            }
             
            //专营代收费处理
            string strMappath;            
            // Failures here are only logged, so the unlock and redirect below still run. This
            // includes int.Parse on an empty contract id. The XML path is named after
            // nGetUserID().
            try
            {
                strMappath = Server.MapPath("../" + nGetUserID() + ".xml");
                FundTypesMng fundTypesMng = new FundTypesMng();
                fundTypesMng.nUpdateAgencyPaymentList(nGetUserID(), int.Parse(txtContractID.Text.ToString()), strMappath, nGetProjectID());
            }
            catch (Exception eX)
            {
                // Both buttons write the same log label, "BtnAdd_Click".
                CALDETEC.Common.Debug.TraceDebug.nWriteLog(CALDETEC.Common.Debug.nTraceItems.nBLLT, "更改代收费清单:界面层", "BtnAdd_Click", eX.Message);
            }             

            //向原页面返回并解除楼盘锁定
            nUserID = int.Parse(Session["nUserID"].ToString());
            // These are the same user, product id, type and reason as the lock in Page_Load, now
            // with status 1.
            ProductLockDetail myLockDetail = new ProductLockDetail();
            myLockDetail.nLockStatus = 1;
            myLockDetail.nLockUserID = nUserID;
            myLockDetail.nProductID = int.Parse(txtHouseID.Text);
            myLockDetail.nProductType = 1;
            myLockDetail.sLockReason = "入住通知";

            ProcessMng prcMng = new ProcessMng();
            // The redirect happens whatever m holds.
            int m = prcMng.nUnLockProduct(myLockDetail);
            //返回信息页面
            Response.Redirect("../include/waitandredirect.aspx?ReturnUrl=waitandredirect.aspx?ReturnUrl=../Sales/Velvaria.aspx?nHouseID=" + txtHouseID.Text);
        }

        /// <summary>
        /// Closes without saving. It only releases the lock taken in Page_Load and returns to the
        /// house page.
        /// </summary>
        private void Imagebutton1_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {

            nUserID = int.Parse(Session["nUserID"].ToString());
            ProductLockDetail myLockDetail = new ProductLockDetail();
            myLockDetail.nLockStatus = 1;
            myLockDetail.nLockUserID = nUserID;
            myLockDetail.nProductID = int.Parse(txtHouseID.Text);
            myLockDetail.nProductType = 1;
            myLockDetail.sLockReason = "入住通知";
            ProcessMng prcMng = new ProcessMng();
            int m = prcMng.nUnLockProduct(myLockDetail);

            //向原页面返回并解除楼盘锁定
            Response.Redirect("../include/waitandredirect.aspx?ReturnUrl=waitandredirect.aspx?ReturnUrl=../Sales/Velvaria.aspx?nHouseID=" + txtHouseID.Text);
        }

        /// <summary>
        /// Saves description and remark without marking the step complete. The finish time and
        /// house status are left as they are.
        /// </summary>
        private void ibtnSave_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            //增加操作人记录
            OperatorDetail myOperatorDetail = new OperatorDetail();
            myOperatorDetail.dtOperatorDate = DateTime.Today;
            myOperatorDetail.nCompanyID = int.Parse(Session["nCompanyID"].ToString());
            myOperatorDetail.nOperatorID = int.Parse(Session["nUserID"].ToString());
            myOperatorDetail.nProjectID = int.Parse(Session["nProjectID"].ToString());

            //更新备注及描述信息
            ProcessDB myProcessDB = new ProcessDB();
            CALDETEC.Common.Data.ProcessEntryDetail myProcessDetail = new CALDETEC.Common.Data.ProcessEntryDetail();
            // Unlike ImgBtnAdd_Click, the result is used without a null check.
            myProcessDetail = myProcessDB.GetSaleProcessesInfo(int.Parse(txtProcessID.Text));
            myProcessDetail.sDescription = txtDescription.Text;
            myProcessDetail.sRemark = txtRemark.Text;

            ProcessMng myProcessMng = new ProcessMng();
            myProcessMng.nUpdateSalesProcess(myProcessDetail, myOperatorDetail);

            //专营代收费处理
            string strMappath;            
            try
            {
                strMappath = Server.MapPath("../" + nGetUserID() + ".xml");
                FundTypesMng fundTypesMng = new FundTypesMng();
                fundTypesMng.nUpdateAgencyPaymentList(nGetUserID(), int.Parse(txtContractID.Text.ToString()), strMappath, nGetProjectID());
            }
            catch (Exception eX)
            {
                // A failed payment refresh is logged and the unlock still follows.
                CALDETEC.Common.Debug.TraceDebug.nWriteLog(CALDETEC.Common.Debug.nTraceItems.nBLLT, "更改代收费清单:界面层", "BtnAdd_Click", eX.Message);
            }

            //向原页面返回并解除楼盘锁定
            nUserID = int.Parse(Session["nUserID"].ToString());
            ProductLockDetail myLockDetail = new ProductLockDetail();
            myLockDetail.nLockStatus = 1;
            myLockDetail.nLockUserID = nUserID;
            myLockDetail.nProductID = int.Parse(txtHouseID.Text);
            myLockDetail.nProductType = 1;
            myLockDetail.sLockReason = "入住通知";

            ProcessMng prcMng = new ProcessMng();
            // The lock is released before the redirect, so the page can be opened again.
            int m = prcMng.nUnLockProduct(myLockDetail);
            //返回信息页面
            Response.Redirect("../include/waitandredirect.aspx?ReturnUrl=waitandredirect.aspx?ReturnUrl=../Sales/Velvaria.aspx?nHouseID=" + txtHouseID.Text);
        }
    }
}
