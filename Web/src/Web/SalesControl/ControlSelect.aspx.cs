#region direction

/************************************************************		
 *		File:ControlSelect.aspx.cs
 *		Remark: 楼盘信息选择控制动作页面
*************************************************************/
#endregion

using System;
using System.Data;
using CALDETEC.Web;
using System.Web.UI.WebControls;
using System.Web;
using CALDETEC.Common;
using CALDETEC.DataAccess;
using CALDETEC.Common.Data;
using CALDETEC.BusinessRules;


namespace Web.SalesControl
{
	/// <summary>
	/// ControlSelect 的摘要说明。
	/// </summary>
	public class ControlSelect : CALDETEC.Web.PageBase
	{
		protected System.Web.UI.WebControls.ImageButton ImgBtnSave;
		protected System.Web.UI.WebControls.ImageButton ImgBtnSale;
		protected System.Web.UI.WebControls.DropDownList ddlHold;
		/// <summary>
		/// Raw HouseID request value: integer house IDs each followed by ';' (e.g. "12;34;") or one
		/// bare ID ("12"). It is empty when absent and is reread on every request, postbacks
		/// included, so the click handlers can parse it.
		/// </summary>
		protected string HouseID;
	
		private void Page_Load(object sender, System.EventArgs e)
		{
			HouseID = "";

			if (Request.Params["HouseID"] != null) HouseID = Request.Params["HouseID"];
			

			// The hold-type list is bound only on the first request; on postback its items and the
			// user's choice come back from view state.
			if(!IsPostBack)
			{
				ListRunTimeParame(ddlHold,"HoldType");

				try
				{
					// ListRunTimeParame always leaves at least one item, so this selects the first
					// entry; the catch only covers an empty list.
					if(ddlHold.SelectedIndex==-1) ddlHold.SelectedIndex=0;
				}
				catch{}
				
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
			//基类初始化事件. 载入布局数据.
			this.CALDETEC_PageInit(this);
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.ImgBtnSale.Click += new System.Web.UI.ImageClickEventHandler(this.ImgBtnSale_Click);
			this.ImgBtnSave.Click += new System.Web.UI.ImageClickEventHandler(this.ImgBtnSave_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		//设置楼盘可售
		private void ImgBtnSale_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Walks HouseID one ';'-terminated segment at a time, with houseID as the start offset
			// of the next segment. Example "12;34;": the ';' at 2 gives "12" and offset 3, and the
			// ';' at 5 gives "34" and offset 6. Then IndexOf returns -1 and, as the offset is not
			// 0, the loop stops.
			int length = 0;
			int searchIndex = 0;
			int iHouseID = 0;
			length = HouseID.Length;
			char sep = ';';
			bool flag = true;
			int len = 0;
			if(length > 0)
			{
				OperatorDetail operatorDetail = new OperatorDetail();
				operatorDetail.dtOperatorDate = DateTime.Today;
				// Session must hold nCompanyID, nUserID and nProjectID as integer text; a missing
				// key or non-numeric value throws before any house is updated.
				operatorDetail.nCompanyID = int.Parse(Session["nCompanyID"].ToString());
				operatorDetail.nOperatorID = int.Parse(Session["nUserID"].ToString());
				operatorDetail.nProjectID = int.Parse(Session["nProjectID"].ToString());

				HouseMng m_mng = new HouseMng();
				int houseID = 0;
				int RetErrVal = 0;
				while(flag)
				{
					searchIndex = HouseID.IndexOf(sep,houseID);
					if(searchIndex > 0)
					{
						len = searchIndex - houseID;
						iHouseID = int.Parse(HouseID.Substring(houseID,len));
						RetErrVal =(int)m_mng.nUpdateHouseStatus(iHouseID,1,operatorDetail);
						houseID = houseID + len + 1;
					}
					else
					{
						// Only a value with no ';' reaches this branch, and only here is the
						// current sale status read first; the change is refused unless it is 1, 5
						// or 23.
						if(houseID == 0)
						{
							len = length;
							iHouseID = int.Parse(HouseID.Substring(houseID,length));

							bool nflag  = false; 

							HousesDetail houseInfo = new HousesDetail();
							houseInfo = new HousesDB().GetHousesInfo(iHouseID);
							
							if(houseInfo.nSaleStatusID == 1 || houseInfo.nSaleStatusID == 5 || houseInfo.nSaleStatusID == 23)
								nflag = true;
							
							if(!nflag)
							{
								// The alert is written into the response and the method returns
								// without redirecting, so the page re-renders showing it.
								Response.Write("<script language = 'javascript'>alert('非保留或可售状态不可以设置为可售！');</script>");
								return;
							}	
								
							RetErrVal = (int) m_mng.nUpdateHouseStatus(iHouseID,1,operatorDetail);
						}
						flag = false;
					}
				}
			}

			if(length > 0)
			{
				// iHouseID is the last ID parsed, so after several updates the control page
				// reopens on the final house of the list.
				string strURL = "../Include/WaitAndRedirect.aspx?ReturnUrl=../SalesControl/SaleControl.aspx?nHouseID=" + iHouseID;
				Response.Redirect(strURL);
			}

		}
		
		//设置楼盘保留
		private void ImgBtnSave_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			int length = 0;
			int searchIndex = 0;
			int iHouseID = 0;
			length = HouseID.Length;
			char sep = ';';
			bool flag = true;
			if(length > 0)
			{
				OperatorDetail operatorDetail = new OperatorDetail();
				operatorDetail.dtOperatorDate = DateTime.Today;
				operatorDetail.nCompanyID = int.Parse(Session["nCompanyID"].ToString());
				operatorDetail.nOperatorID = int.Parse(Session["nUserID"].ToString());
				operatorDetail.nProjectID = int.Parse(Session["nProjectID"].ToString());

				HouseMng m_mng = new HouseMng();
				int houseID = 0;
				int RetErrVal = 0;
				int len = 0;
				while(flag)
				{
					searchIndex = HouseID.IndexOf(sep,houseID);
					if(searchIndex > 0)
					{
						len = searchIndex - houseID;
						iHouseID = int.Parse(HouseID.Substring(houseID,len));
						// The hold type comes from ddlHold; 5 is used when no item is selected or
						// its value is not an integer.
						int newStatus = 5;
						try
						{
							newStatus = int.Parse(ddlHold.SelectedItem.Value);
						}
						catch{}
						RetErrVal =  (int)m_mng.nUpdateHouseStatus(iHouseID,newStatus,operatorDetail);
						
						houseID = houseID + len + 1;
					}
					else
					{
						if(houseID == 0)
						{
							len = length;
							iHouseID = int.Parse(HouseID.Substring(houseID,length));

							// Same status guard as the sale handler, applied before setting the
							// chosen hold type.
							bool nflag  = false;
							HousesDetail houseInfo = new HousesDetail();
							houseInfo = new HousesDB().GetHousesInfo(iHouseID);
							
							if(houseInfo.nSaleStatusID == 1 || houseInfo.nSaleStatusID == 5 || houseInfo.nSaleStatusID == 23)
								nflag = true;
							
							if(!nflag)
							{
								Response.Write("<script language = 'javascript'>alert('非保留或可售状态不可以设置为保留！');</script>");
								return;
							}			
							
							int newStatus = 5;
							try
							{
								newStatus = int.Parse(ddlHold.SelectedItem.Value);
							}
							catch{}
							RetErrVal = (int)m_mng.nUpdateHouseStatus(iHouseID,newStatus,operatorDetail);
						}
						flag = false;
					}
				}
				if(length > 0)
				{
					string strURL = "../Include/WaitAndRedirect.aspx?ReturnUrl=../SalesControl/SaleControl.aspx?nHouseID=" + iHouseID;
					Response.Redirect(strURL);
				}
			}
		}
	    #region 列出运行时配置参数

		private void ListRunTimeParame(DropDownList ddlObject,string sParameterName)
		{
			// Queries runtime parameters whose sParameterName matches, returning value and
			// caption. Each sFieldValues entry carries its own operator, e.g. "='HoldType'".
			string[] sFields = new string[2];
			string[] sFieldNames = new string[1];
			string[] sFieldValues = new string[1];

			sFields[0]="sParameterValue";
			sFields[1]="sParameterCaption";
			sFieldNames[0]="sParameterName";
			sFieldValues[0]="='"+ sParameterName +"'";

			RunTimeParameterDetail[] arrayInfo;
			RunTimeParameterDB runTimeParameterDB = new RunTimeParameterDB();

			arrayInfo  = runTimeParameterDB.GetRunTimeParameterInfo(sFields,sFieldNames,sFieldValues);
			if(arrayInfo !=null)
			{
				DataTable dt;
				dt = ArraryToDataTable.rConvertArraryToDataTable(arrayInfo,typeof(RunTimeParameterDetail));
				// With no matching rows, one default item (value 5, caption 保留) is added so the
				// list is never empty.
				if(dt.Rows.Count == 0)
				{
					DataRow bdr;
					bdr = dt.NewRow();
					bdr["sParameterValue"] = "5";
					bdr["sParameterCaption"] = "保留";
					dt.Rows.InsertAt(bdr,0);
				}
				ddlObject.DataTextField = "sParameterCaption";
				ddlObject.DataValueField = "sParameterValue";
				ddlObject.DataSource = dt;
				ddlObject.DataBind();
			}
			else
			{
				// With no result array, an equivalent one-row table is built with the same column
				// names, so the binding matches the other branch.
				DataTable dt;
				dt = new DataTable();
				dt.Columns.Add(new DataColumn("sParameterValue", typeof(int)));
				dt.Columns.Add(new DataColumn("sParameterCaption", typeof(string)));

				DataRow dr;
				dr = dt.NewRow(); 
				dr[0] = "5";
				dr[1] = "保留";
				dt.Rows.InsertAt(dr,0);

				ddlObject.DataTextField = "sParameterCaption";
				ddlObject.DataValueField = "sParameterValue";
				ddlObject.DataSource = dt;
				ddlObject.DataBind();
			}			
		}		
		#endregion
	}	
}
