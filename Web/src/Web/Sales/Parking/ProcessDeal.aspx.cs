/*
 * Code-behind for a page that records the completion of one sales process step for a parking spot.
 * On first load it takes the process, parking and contract IDs from the request, keeps them in
 * text boxes, shows the step's title and any saved completion data, and locks the parking product
 * for the current user. Saving marks the step complete, may update the parking status by contract,
 * releases the lock and redirects to the spot page. Closing only releases the lock and redirects.
 * Each request that locks should end with one of the two buttons so the lock is released.
 */
using CALDETEC.Common.Data;
using CALDETEC.DataAccess;
using CALDETEC.BusinessRules;

namespace Web.Sales.Parking
{
	/// <summary>
	/// 房屋产权证件 的摘要说明。
	/// </summary>
	public class ProcessDeal : CALDETEC.Web.PageBase
	{
		/// <summary>
		/// Event handlers are wired before base.OnInit runs, so they are in place before the page's
		/// load phase.
		/// </summary>
		override protected void OnInit(System.EventArgs e)
		{
			InitializeComponent();
			base.OnInit(e);
			CALDETEC_PageInit(this);
		}
		private void InitializeComponent()
		{
			this.ImgBtnAdd.Click += new System.Web.UI.ImageClickEventHandler ( this.ImgBtnAdd_Click );
			ImgBtnClose.Click += new System.Web.UI.ImageClickEventHandler ( this.Imagebutton1_Click );
			this.Load += new System.EventHandler(this.Page_Load);
		
		}
		protected System.Web.UI.WebControls.Label lblTitle;
		protected System.Web.UI.WebControls.TextBox txtDescription;
		protected System.Web.UI.WebControls.TextBox txtRemark;
		protected System.Web.UI.WebControls.TextBox txtFinishTimeLimit;
		protected System.Web.UI.WebControls.TextBox txtFinishTime;
		protected System.Web.UI.WebControls.TextBox txtProcessID;
		protected System.Web.UI.WebControls.TextBox txtContractID;
		protected System.Web.UI.WebControls.Image Image2;
		protected System.Web.UI.WebControls.ImageButton ImgBtnAdd;
		protected System.Web.UI.WebControls.TextBox txtParkingID;
		protected System.Web.UI.WebControls.ImageButton ImgBtnClose;
		/// <summary>
		/// Page fields are not kept between requests, so each handler reads this again from
		/// Session.
		/// </summary>
		private int nUserID;
		private string strReturnUrl;
		
		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置页代码以初始化页
			if(!(IsPostBack))
			{
				// The ID text boxes carry the request values across postbacks, where the button
				// handlers read them back.
				if(Request.Params["nProcessID"] != null)
				{
					txtProcessID.Text = Request.Params["nProcessID"];
				}
				if(Request.Params["nParkingID"] != null)
				{
					txtParkingID.Text = Request.Params["nParkingID"];
				}
				else
				{
					// With no nParkingID the page stops here: no dates, title or lock are set, and
					// later int.Parse calls on the empty box would throw.
					return;	
				}
				if(Request.Params["nContractID"] != null)
				{
					txtContractID.Text = Request.Params["nContractID"];
				}


				if(Request.Params["ReturnUrl"]!=null)
					strReturnUrl = Request.Params["ReturnUrl"];

				txtFinishTime.Text = System.DateTime.Now.ToShortDateString();
				txtFinishTimeLimit.Text = System.DateTime.Now.ToShortDateString();

				string[] strField = new string[1];
				strField[0]="*";           

				string[] strName = new string[2];  
				string[] strOperator= new string[2];  
				// The two arrays pair up by index as column and condition, giving filters such as
				// "nParkingID = 7" and "nActivityStatus = 1".
				strOperator[0] ="nParkingID";
				strOperator[1] ="nActivityStatus";
				strName[0]=" = " + int.Parse(txtParkingID.Text);
				strName[1]=" = 1";

				ParkingContractsDetail [] arrParkingInfo  = new ParkingContractsDB().GetParkingContractsInfo ( strField , strOperator,strName  );
				txtFinishTime.Text =System.DateTime.Today.ToShortDateString();
				ProcessDB Processdb =new ProcessDB ();
				ProcessEntryDetail ProcessInfo =new ProcessEntryDetail ();
				// int.Parse throws if nProcessID was not supplied or is not numeric.
				ProcessInfo =Processdb.GetSaleProcessesInfo( int.Parse(txtProcessID.Text));

				lblTitle.Text=ProcessInfo.sItemName;

				// A step whose nCompleteStatus is 1 shows its saved description, remark and finish
				// date in place of the defaults.
				if(ProcessInfo.nCompleteStatus == 1)
				{
					txtDescription.Text =ProcessInfo.sDescription;
					txtRemark.Text=ProcessInfo.sRemark;
					txtFinishTime.Text =ProcessInfo.dtFinishTime.ToShortDateString() ;
					ImgBtnAdd.ImageUrl = "../../Images/finan-25.gif" ;
				}
				nUserID=int.Parse(Session["nUserID"].ToString()); 
				ProductLockDetail ProductLockinfo=new ProductLockDetail();
				ProductLockinfo.nLockStatus=0;
				ProductLockinfo.nLockUserID=nUserID;
				ProductLockinfo.nProductID=int.Parse(txtParkingID.Text);
				ProductLockinfo.nProductType=2;
				ProductLockinfo.sLockReason="产权登记";
				ProcessMng processmng=new ProcessMng();
				// A negative result means the lock was not obtained, and the user is sent back to
				// the parking spot page.
				int result=processmng.nLockProduct(ProductLockinfo);	
				if(result<0)
					Response.Redirect("../../include/waitandredirect.aspx?ReturnUrl=waitandredirect.aspx?ReturnUrl=../Sales/Parking/ParkingSpot.aspx?nParkingID="+ txtParkingID.Text);

			}
		}

		private void ImgBtnAdd_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			OperatorDetail OperDetail=new OperatorDetail();
			OperDetail.dtOperatorDate=System.DateTime.Today;
			OperDetail.nCompanyID=int.Parse(Session["nCompanyID"].ToString());
			OperDetail.nOperatorID=int.Parse(Session["nUserID"].ToString());
			OperDetail.nProjectID=int.Parse(Session["nProjectID"].ToString());
			ProcessDB db =new ProcessDB ();
			ProcessEntryDetail Info =new ProcessEntryDetail ();
			Info =db.GetSaleProcessesInfo( int.Parse(txtProcessID.Text));

			if(Info != null)
			{
				// The finish date is typed by the user and must parse as a date in the server's
				// culture, or this throws before anything is saved.
				Info.dtFinishTime=System.DateTime.Parse(txtFinishTime.Text.ToString());
				Info.nCompleteStatus=1;
				Info.sDescription =txtDescription.Text;
				Info.sRemark =txtRemark.Text;

				ProcessMng Pdb =new ProcessMng();
				Pdb.nUpdateSalesProcess(Info,OperDetail);	
				
				// The parking status is changed only when a contract ID came with the request.
				if(txtContractID.Text.Trim().Length > 0)
					new ParkingsDB().nModifyParkingStatusbyContract(int.Parse(txtContractID.Text));
			}	

			// The unlock runs even when the process record was not found, so the lock taken on
			// first load is always released before the redirect.
			nUserID=int.Parse(Session["nUserID"].ToString()); 
			ProductLockDetail ProductLockinfo=new ProductLockDetail();
			ProductLockinfo.nLockStatus=1;
			ProductLockinfo.nLockUserID=nUserID;
			ProductLockinfo.nProductID=int.Parse(txtParkingID.Text);
			ProductLockinfo.nProductType=2;
			ProductLockinfo.sLockReason="办理入住";
			ProcessMng processmng=new ProcessMng();
			int result=processmng.nUnLockProduct(ProductLockinfo);
			// For nParkingID=7 the final target is ../Sales/Parking/ParkingSpot.aspx?nParkingID=7,
			// reached through the wait page.
			Response.Redirect("../../include/waitandredirect.aspx?ReturnUrl=waitandredirect.aspx?ReturnUrl=../Sales/Parking/ParkingSpot.aspx?nParkingID="+ txtParkingID.Text);

		}

		/// <summary>
		/// Leaves the page without saving and releases the lock with the same values the save path
		/// uses.
		/// </summary>
		private void Imagebutton1_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			nUserID=int.Parse(Session["nUserID"].ToString()); 
			ProductLockDetail ProductLockinfo=new ProductLockDetail();
			ProductLockinfo.nLockStatus=1;
			ProductLockinfo.nLockUserID=nUserID;
			ProductLockinfo.nProductID=int.Parse(txtParkingID.Text);
			ProductLockinfo.nProductType=2;
			ProductLockinfo.sLockReason="办理入住";
			ProcessMng processmng=new ProcessMng();
			int result=processmng.nUnLockProduct(ProductLockinfo);
			Response.Redirect("../../include/waitandredirect.aspx?ReturnUrl=waitandredirect.aspx?ReturnUrl=../Sales/Parking/ParkingSpot.aspx?nParkingID="+ txtParkingID.Text);
		}
	}
}
