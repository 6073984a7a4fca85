/*
 * Code-behind for a page that shows one house's code, type, areas and sale status, then passes the
 * chosen house on to a return page. On the first request Page_Load copies the houseid, nOldHouseID
 * and ReturnUrl parameters into text boxes that carry them across the postback. DisplayHouseData
 * fills the labels from HousesDB. ImageButton1_Click reads those boxes back, checks the sale
 * status again for that return page, and then either writes a script alert or redirects.
 */
using System;
using System.Data.SqlClient;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using CALDETEC.Common.Debug;
using CALDETEC.DataAccess;
using CALDETEC.Common.Data;
using CALDETEC.Common.Security;


namespace CALDETEC.Web.Sales
{
	/// <summary>
	///		UCHouseInfo 的摘要说明。
	/// </summary>
	public class UCHouseInfo : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Label lblStatus;
		protected System.Web.UI.WebControls.Label lblHouseType;
		protected System.Web.UI.WebControls.Label lblHouseArea;
		protected System.Web.UI.WebControls.Label lblArea;
		protected System.Web.UI.WebControls.TextBox txtHouseID;
		protected System.Web.UI.WebControls.ImageButton ImageButton1;
		protected System.Web.UI.WebControls.TextBox txtOldHouseID;
		protected System.Web.UI.WebControls.TextBox txtReturnUrl;
		protected System.Web.UI.WebControls.Label lblHouseName;
	
		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
            if (!this.IsPostBack)
			{
				// Starting empty means that a request without ReturnUrl sends the later click down
				// the branch that requires an unsold house.
				txtReturnUrl.Text="";
				if (Request.Params["nOldHouseID"] !=null)
				{
					txtOldHouseID.Text = Request.Params["nOldHouseID"].ToString();
				}
				// This stays -1 when no houseid is given, and it is the value the click handler
				// later parses. A non-numeric houseid makes int.Parse throw here.
				int nHouseID =-1;
				if (Request.Params["houseid"] !=null)
				{
					nHouseID = int.Parse(Request.Params["houseid"].ToString());
					DisplayHouseData(nHouseID);
				}
				txtHouseID.Text = nHouseID.ToString();

				if (Request.Params["ReturnUrl"]!=null)
				{
					txtReturnUrl.Text = Request.Params["ReturnUrl"].ToString();
				}
			}
		   
		}

		//显示房间资料
		private void DisplayHouseData(int nHouseID)
		{
			HousesDB rdHouseDB =  new HousesDB();
			HousesDetail rdHouse = rdHouseDB.GetHousesInfo(nHouseID);
			if (rdHouse!=null)
			{
				this.lblHouseName.Text = rdHouse.sHouseCode;        //楼层-楼栋-单元-房间号
				this.lblHouseType.Text = rdHouse.sHouseTypeName;     //房屋类型
				// Areas use the n2 format, so a build area of 85.5 shows as 85.50.
				this.lblArea.Text = rdHouse.dlBuildArea.ToString("n2");          //建筑面积
				this.lblHouseArea.Text = rdHouse.dlUseArea.ToString("n2");		//使用面积
				this.lblStatus.Text = rdHouse.sSaleStatusDesc;	// 房屋状态
			}
		}

		#region Web 窗体设计器生成的代码
		protected override void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		///		设计器支持所需的方法 - 不要使用代码编辑器修改
		///		此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.ImageButton1.Click += new System.Web.UI.ImageClickEventHandler(this.ImageButton1_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion
		
		private void ImageButton1_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			string sjumpurl = "";
			// Only this exact return path, compared as a plain string, reverses the check so that
			// the house must already be sold.
			if (txtReturnUrl.Text == "../Sales/Parking/ParkingSubscribe.aspx")
			{
				HousesDB rdhousedb = new HousesDB();
				// The status is read from the database at click time, not from the labels, so a
				// sale made after the page loaded is seen. A missing record is rejected in both
				// branches.
				HousesDetail rdhouse = rdhousedb.GetHousesInfo(int.Parse(txtHouseID.Text));
				if (rdhouse == null || rdhouse.nSaleStatusID == 1) //如果选中的房间还不是已销售的状态
				{
					Response.Write("<script language = 'javascript'>alert('此房还未销售，请选择其他房间！');</script>");
					return ;
					
					
				}
			}
			else
			{
				HousesDB rdhousedb = new HousesDB();
				HousesDetail rdhouse = rdhousedb.GetHousesInfo(int.Parse(txtHouseID.Text));
				if (rdhouse == null || rdhouse.nSaleStatusID != 1) //如果选中的房间已销售
				{
					Response.Write("<script language = 'javascript'>alert('此房已销售，请选择其他房间！');</script>");
					return ;
				
							
				}
			}
			//定向到房间选择的IFrame窗口,因为有一套code走,nNewHouseID是种子
			sjumpurl = "../include/WaitAndRedirect.aspx?ReturnUrl=../include/WaitAndRedirect.aspx?ReturnUrl=OperatorMain.aspx?sPageCode=velvaria$$ShowUrl="+txtReturnUrl.Text+"?nNewHouseID="+txtHouseID.Text+"**nHouseID="+txtOldHouseID.Text ;
            // The return page, the chosen house ID and the old house ID are carried inside nested
            // ReturnUrl values, joined with the separators exactly as written above.
            Response.Redirect(sjumpurl);
		}
	}
}
