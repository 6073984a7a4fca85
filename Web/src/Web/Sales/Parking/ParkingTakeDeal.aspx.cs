/*
 * Runs one step of a parking spot's sales process for a contract. On the first request it copies
 * the contract, process and parking ids from the query string into text boxes, fills the form from
 * the stored process record, and locks the parking spot for the session's user. Later handlers
 * read the ids back from those text boxes, not from the query string. Saving marks the process
 * complete, updates the parking status for the contract, then unlocks the spot, while closing only
 * unlocks it. Both handlers, and a refused lock, redirect through the wait page back to the
 * parking spot page.
 */
using System;
using System.Drawing;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using CALDETEC.Web;
using CALDETEC.BusinessRules;
using CALDETEC.Common.Data;
using CALDETEC.Common.Util;
using CALDETEC.DataAccess;

namespace Web.Sales.Parking
{
    public class ParkingTakeDeal : CALDETEC.Web.PageBase
    {
        protected System.Web.UI.WebControls.Image Image2;
        protected System.Web.UI.WebControls.TextBox txtDescription;
        protected System.Web.UI.WebControls.TextBox txtRemark;
        protected System.Web.UI.WebControls.TextBox txtFinishTimeLimit;
        protected System.Web.UI.WebControls.TextBox txtFinishTime;
        protected System.Web.UI.WebControls.TextBox txtProcessID;
        protected System.Web.UI.WebControls.TextBox txtContractID;
        protected System.Web.UI.WebControls.ImageButton ImgBtnAdd;
        protected System.Web.UI.WebControls.ImageButton ImgBtnClose;
        protected System.Web.UI.WebControls.TextBox txtParkingID;
        /// <summary>
        /// This is an instance field, so it is lost between requests, and each handler reloads it
        /// from Session.
        /// </summary>
        int nUserID;
        protected System.Web.UI.WebControls.ValidationSummary ValidationSummary1;
        protected System.Web.UI.WebControls.RangeValidator rgvDate1;
        protected System.Web.UI.WebControls.RangeValidator rgvDate2;
        string strReturnUrl;

        private void Page_Load(object sender, System.EventArgs e)
        {
            // Only the first request fills the form and takes the lock. Postbacks rely on the
            // values the text boxes keep across requests.
            if (!IsPostBack)
            {
                if (Request.Params["nContractID"] != null)
                    txtContractID.Text = Request.Params["nContractID"];
                if (Request.Params["nProcessID"] != null)
                    txtProcessID.Text = Request.Params["nProcessID"].ToString();
                if (Request.Params["nParkingID"]!=null)
                    txtParkingID.Text=Request.Params["nParkingID"].ToString();
                if (Request.Params["ReturnUrl"] != null)
                    strReturnUrl = Request.Params["ReturnUrl"];
                ParkingContractsDB car_db = new ParkingContractsDB();
                // The ids are parsed with int.Parse, so a missing or non-numeric nContractID or
                // nProcessID throws here rather than being skipped.
                ParkingContractsDetail sCarInfo_data = car_db.GetParkingContractsInfo(int.Parse(txtContractID.Text));
                ProcessDB pro_db=new ProcessDB();
                ProcessEntryDetail pro_data=new ProcessEntryDetail();
                pro_data=pro_db.GetSaleProcessesInfo(int.Parse(txtProcessID.Text));
                // The deadline is shown whether or not the step has been completed.
                txtFinishTimeLimit.Text=pro_data.dtFinishTimeLimit.ToShortDateString();
                int operatorid;
                // A completion status of 1 is what ImgBtnAdd_Click writes on save, so a saved step
                // shows its stored description, remark and finish time. Otherwise the finish time
                // defaults to today.
                if(pro_data.nCompleteStatus==1)
                {
                    txtDescription.Text=pro_data.sDescription;
                    txtRemark.Text=pro_data.sRemark;
                    txtFinishTime.Text=pro_data.dtFinishTime.ToShortDateString();
                    operatorid=pro_data.nUserID;
                }
                else
                    txtFinishTime.Text=System.DateTime.Today.ToShortDateString();
                // Session must hold a numeric nUserID, or this parse throws before the lock is
                // taken.
                nUserID= int.Parse(Session["nUserID"].ToString());
                /*锁住正在操作的车位*/
                ProductLockDetail lock_data=new ProductLockDetail(); 
                // The lock request uses status 0, the current user, the parking id and product
                // type 2. Both unlock paths below build the same record with status 1.
                lock_data.nLockStatus=0; 
                lock_data.nLockUserID=nUserID; 
                lock_data.nProductID =int.Parse(txtParkingID.Text);;	//车位。
                lock_data.nProductType =2;
                lock_data.sLockReason="办理银行按揭";
                ProcessMng lock_mng=new ProcessMng();
                int Result=lock_mng.nLockProduct(lock_data);
                // A negative result from nLockProduct sends the user back to the parking spot page
                // through the wait page instead of showing the form.
                if (Result<0)
                    Response.Redirect("../../include/waitandredirect.aspx?ReturnUrl=waitandredirect.aspx?ReturnUrl=../Sales/Parking/Parkingspot.aspx?nParkingID=" + txtParkingID.Text);
            }
        }

        #region Web 窗体设计器生成的代码
        override protected void OnInit(EventArgs e)
        {
            //
            // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
            //
            InitializeComponent();
            // The designer wiring runs first, so the Load and Click handlers are attached before
            // base initialisation and CALDETEC_PageInit.
            base.OnInit(e);
            CALDETEC_PageInit(this);

        }

        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.ImgBtnAdd.Click += new System.Web.UI.ImageClickEventHandler(this.ImgBtnAdd_Click);
            this.ImgBtnClose.Click += new System.Web.UI.ImageClickEventHandler(this.ImgBtnClose_Click);
            this.Load += new System.EventHandler(this.Page_Load);

        }
        #endregion

        //回写时间
        private void ImgBtnAdd_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            // The operator record stamps today's date with the company, user and project ids from
            // Session. Each of these must be present and numeric.
            OperatorDetail oper = new OperatorDetail();
            oper.dtOperatorDate=DateTime.Today;
            oper.nCompanyID =int.Parse(Session["nCompanyID"].ToString());
            oper.nOperatorID =int.Parse(Session["nUserID"].ToString());
            oper.nProjectID =int.Parse(Session["nProjectID"].ToString());
            ProcessEntryDetail pro_data = new ProcessEntryDetail();
            ProcessDB pro_db=new ProcessDB();
            pro_data=pro_db.GetSaleProcessesInfo(int.Parse(txtProcessID.Text));
            // Only a process record that is found gets marked complete and saved, after which
            // nModifyParkingStatusbyContract is called for the contract.
            if(pro_data!=null)
            {
                // DateTime.Parse reads the text with the current culture and throws on text it
                // cannot read, which stops the save and the unlock.
                pro_data.dtFinishTime=DateTime.Parse(txtFinishTime.Text.ToString());
                pro_data.nCompleteStatus=1;
                pro_data.sDescription=txtDescription.Text;
                pro_data.sRemark=txtRemark.Text;
                ProcessMng pro_mng=new ProcessMng();
                int Result=pro_mng.nUpdateSalesProcess(pro_data,oper);
                Result=new ParkingsDB().nModifyParkingStatusbyContract(int.Parse(txtContractID.Text));
            }
            /*解锁正在操作的车位*/
            nUserID= int.Parse(Session["nUserID"].ToString());
            // The unlock runs even when no process record was found, so the spot is released
            // either way.
            ProductLockDetail lock_data=new ProductLockDetail(); 
            lock_data.nLockStatus=1; 
            lock_data.nLockUserID=nUserID; 
            lock_data.nProductID =int.Parse(txtParkingID.Text);;	//车位。
            lock_data.nProductType =2;
            lock_data.sLockReason="办理银行按揭";
            ProcessMng lock_mng=new ProcessMng();
            int Result1=lock_mng.nUnLockProduct(lock_data);
            Response.Redirect("../../include/waitandredirect.aspx?ReturnUrl=waitandredirect.aspx?ReturnUrl=../Sales/Parking/Parkingspot.aspx?nParkingID=" + txtParkingID.Text);
        }
        //关闭窗口
        private void ImgBtnClose_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            // Closing releases the lock without saving any of the form's values.
            nUserID= int.Parse(Session["nUserID"].ToString());
            ProductLockDetail lock_data=new ProductLockDetail(); 
            lock_data.nLockStatus=1; 
            lock_data.nLockUserID=nUserID; 
            lock_data.nProductID =int.Parse(txtParkingID.Text);;	//车位。
            lock_data.nProductType =2;
            lock_data.sLockReason="办理银行按揭";
            ProcessMng lock_mng=new ProcessMng();
            int Result=lock_mng.nUnLockProduct(lock_data);
            Response.Redirect("../../include/waitandredirect.aspx?ReturnUrl=waitandredirect.aspx?ReturnUrl=../Sales/Parking/Parkingspot.aspx?nParkingID=" + txtParkingID.Text);
        }
    }
}
