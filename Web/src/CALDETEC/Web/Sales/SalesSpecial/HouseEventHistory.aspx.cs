/*
 * Shows one house's sale details and a paged grid of its recorded events, and sends the user to
 * the matching event page when a row is selected. On first load the house id comes from the
 * nHouseID query parameter, with -1 when it is absent. The id is written into txtHouseID, and
 * later postbacks for paging and selection read it back from there. GetHouseEvent reloads the
 * events from the database on every call, so paging works by setting the page index first and then
 * rebinding.
 */
using System;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data;
using CALDETEC.Common;
using CALDETEC.Common.Data;
using CALDETEC.Common.Debug;
using CALDETEC.DataAccess;


namespace CALDETEC.Web.Sales.SalesSpecial
{
	/// <summary>
	/// HouseEventHistory 的摘要说明。
	/// </summary>
	public class HouseEventHistory : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.TextBox txtHouseID;
		protected System.Web.UI.WebControls.Label lblStatus;
		protected System.Web.UI.WebControls.Label lblHouseType;
		protected System.Web.UI.WebControls.Label lblHouseArea;
		protected System.Web.UI.WebControls.Label lblArea;
		protected System.Web.UI.WebControls.Label lblHouseName;
		protected System.Web.UI.WebControls.DataGrid dgdHouseEvent;
		protected System.Web.UI.HtmlControls.HtmlGenericControl Div1;

		private void Page_Load(object sender, System.EventArgs e)
		{
			if (!Page.IsPostBack)
			{
				// When nHouseID is absent, -1 is passed unchanged to both lookups below.
				int nHouseID = -1;
				if (Request.Params["nHouseID"] != null)
				{
					// int.Parse throws on a non-numeric value, so a malformed nHouseID fails the
					// request.
					nHouseID = int.Parse(Request.Params["nHouseID"].ToString());
					txtHouseID.Text = nHouseID.ToString();
					DisplayHouseData(nHouseID);
				}
				// These lines run whether or not the parameter was present, so with a parameter
				// the house data is loaded a second time; the event grid is filled only here.
				txtHouseID.Text = nHouseID.ToString();
				DisplayHouseData(nHouseID);
				GetHouseEvent(nHouseID);
			}
		}

		/// <summary>
		/// Fills the house labels from HousesDB. Both areas use the "n2" format, so 89.5 is shown
		/// as 89.50, with group separators from the current culture.
		/// </summary>
		private void DisplayHouseData(int nHouseID)
		{
			HousesDB ohousesDB = new HousesDB();
			HousesDetail ohousesDetail = ohousesDB.GetHousesInfo(nHouseID);
			// A null result leaves every label as it was.
			if (ohousesDetail != null)
			{
				lblHouseName.Text=ohousesDetail.sHouseCode;
				lblHouseType.Text=ohousesDetail.sHouseTypeName;
				lblArea.Text=ohousesDetail.dlBuildArea.ToString("n2");
				lblHouseArea.Text=ohousesDetail.dlUseArea.ToString("n2");
				lblStatus.Text=ohousesDetail.sSaleStatusDesc;
			}
		}

		/// <summary>
		/// Builds a one-condition query for HouseEventsDB from three parallel arrays: index 0 of
		/// each gives the field list, the column and the comparison text. For house 42 this selects
		/// all fields where nHouseID has the comparison text "=42". The result is logged, turned
		/// into a DataTable shaped by HouseEventsDetail, and bound to the grid.
		/// </summary>
		private void GetHouseEvent(int nHouseID)
		{
			string[] strFields=new string[1];
			string[] strFieldNames=new string[1];
			string[] strCompares=new string[1];
			strFields[0]="*";
			strFieldNames[0]="nHouseID";
			strCompares[0]="="+nHouseID.ToString();
			CALDETEC.DataAccess.HouseEventsDB ohouseEventDB= new HouseEventsDB();
			HouseEventsDetail[] ohouseEvents=	ohouseEventDB.GetHouseEventsInfo(strFields,strFieldNames,strCompares);
			TraceDebug.nWriteLog(0,"销售指引--房间事务","HouseEventsDetail",ohouseEvents,typeof(HouseEventsDetail));
			DataTable dataTable = ArraryToDataTable.rConvertArraryToDataTable(ohouseEvents,typeof(HouseEventsDetail));
			// The whole table is bound, so CurrentPageIndex set before this call decides which
			// page the grid shows.
			dgdHouseEvent.DataSource=dataTable;
			dgdHouseEvent.DataBind();
		}

		#region Web 窗体设计器生成的代码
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
			this.dgdHouseEvent.PageIndexChanged+=new DataGridPageChangedEventHandler(dgdHouseEvent_PageIndexChanged);
			this.dgdHouseEvent.SelectedIndexChanged+=new EventHandler(dgdHouseEvent_SelectedIndexChanged);
   
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		/// <summary>
		/// Redirects to the page for the selected event's type. Cell 0 of the row must hold the
		/// event type and cell 2 the event id, so the grid's column order is part of this contract.
		/// Types without a case fall to default and leave the user on this page.
		/// </summary>
		private void dgdHouseEvent_SelectedIndexChanged(object sender, EventArgs e)
		{
			string strUrl="";
			string strUrl1="";
			// Return target after the event page; below it is prefixed with ../Sales/ to become
			// the innermost ReturnUrl.
			strUrl="Velvaria.aspx?nHouseID="+this.txtHouseID.Text;
			if (dgdHouseEvent.SelectedIndex >-1)
			{
				int nEventType = int.Parse(dgdHouseEvent.SelectedItem.Cells[0].Text);
				switch (nEventType)
				{
					case 2:		//换房
						// The WaitAndRedirect address nests further addresses. "||" separates its
						// parts, and "$$" replaces "&" between the inner page's parameters,
						// because a raw "&" would end the outer query value. Only the target page
						// differs between the cases.
						strUrl1 = "../../include/WaitAndRedirect.aspx?ReturnUrl=OperatorMain.aspx?sPageCode=velvaria||ShowUrl=../Sales/SalesSpecial/HouseRename.aspx?nHouseID="+txtHouseID.Text+"$$"+"nHouseEventID="+dgdHouseEvent.SelectedItem.Cells[2].Text+"||ReturnUrl=../Sales/"+strUrl;
						Response.Redirect(strUrl1);
						break;
					case 3:		//改名
						strUrl1 = "../../include/WaitAndRedirect.aspx?ReturnUrl=OperatorMain.aspx?sPageCode=velvaria||ShowUrl=../Sales/SalesSpecial/HouseChange.aspx?nHouseID="+txtHouseID.Text+"$$"+"nHouseEventID="+dgdHouseEvent.SelectedItem.Cells[2].Text+"||ReturnUrl=../Sales/"+strUrl;
						Response.Redirect(strUrl1);
						break;
					case 7:		//更改优惠额
						strUrl1 = "../../include/WaitAndRedirect.aspx?ReturnUrl=OperatorMain.aspx?sPageCode=velvaria||ShowUrl=../Sales/SalesSpecial/ChangeDiscount.aspx?nHouseID="+txtHouseID.Text+"$$"+"nHouseEventID="+dgdHouseEvent.SelectedItem.Cells[2].Text+"||ReturnUrl=../Sales/"+strUrl;
						Response.Redirect(strUrl1);
						break;
					case 14:
						strUrl1 = "../../include/WaitAndRedirect.aspx?ReturnUrl=OperatorMain.aspx?sPageCode=velvaria||ShowUrl=../Sales/SalesSpecial/ParkingEspecial.aspx?nHouseID="+txtHouseID.Text+"$$"+"nHouseEventID="+dgdHouseEvent.SelectedItem.Cells[2].Text+"||ReturnUrl=../Sales/"+strUrl;
						Response.Redirect(strUrl1);
						break;
					case 17:	//退房
						strUrl1 = "../../include/WaitAndRedirect.aspx?ReturnUrl=OperatorMain.aspx?sPageCode=velvaria||ShowUrl=../Sales/SalesSpecial/HouseWithDraw.aspx?nHouseID="+txtHouseID.Text+"$$"+"nHouseEventID="+dgdHouseEvent.SelectedItem.Cells[2].Text+"||ReturnUrl=../Sales/"+strUrl;
						Response.Redirect(strUrl1);
						break ;
					default :
						break;
				}
			}
		}

		/// <summary>
		/// Paging needs the rows rebound, and the house id is read back from txtHouseID as set on
		/// first load.
		/// </summary>
		private void dgdHouseEvent_PageIndexChanged(object source, DataGridPageChangedEventArgs e)
		{
			this.dgdHouseEvent.CurrentPageIndex=e.NewPageIndex;
			GetHouseEvent(int.Parse(txtHouseID.Text));
		}

	}
}
