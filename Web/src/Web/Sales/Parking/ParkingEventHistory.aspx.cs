/*
 * Shows one parking space's details and a paged grid of its recorded events. Selecting an event
 * row sends the user to an editing page. After the first load the space ID lives in txtParkingID,
 * so paging and selection postbacks reload data from the database with it rather than from the
 * query string. Selection reads the event type from the first grid cell and the event ID from the
 * third, so the column order in the markup must stay in step with this code.
 */
namespace Web.Sales.Parking
{
	using System;
	using System.Data;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using Microsoft.Web.UI.WebControls;
	using CALDETEC.DataAccess;
	using CALDETEC.Common.Data;
	using CALDETEC.Common;


	/// <summary>
	/// ParkingEventHistory 的摘要说明。
	/// </summary>
	public class ParkingEventHistory : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Label lblParkingName;
		protected System.Web.UI.WebControls.Label lblArea;
		protected System.Web.UI.WebControls.Label lblParkingType;
		protected System.Web.UI.WebControls.Label lblStatus;
		protected System.Web.UI.WebControls.DataGrid dgdParkingEvent;
		protected System.Web.UI.WebControls.TextBox txtParkingID;
		protected System.Web.UI.WebControls.Label lblName;
		protected System.Web.UI.WebControls.Label lblType;
		protected System.Web.UI.WebControls.TextBox txtParkingContractID;
		protected System.Web.UI.HtmlControls.HtmlGenericControl Div1;


		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if(!Page.IsPostBack)
			{
				// -1 stands for a missing nParkingID. The statements after the if block run either
				// way, so without the parameter both lookups use -1.
				int nParkingID=-1;
				if(Request.Params["nParkingID"] != null)
				{
					nParkingID = int.Parse(Request.Params["nParkingID"].ToString());
					txtParkingID.Text = nParkingID.ToString();
					DisplayParkingData(nParkingID);
				}

				txtParkingID.Text = nParkingID.ToString();
				DisplayParkingData(nParkingID);

				GetParkingEvent(nParkingID);
			}
		}
		private void DisplayParkingData(int nParkingID)
		{
			ParkingsDB cParkingB;
			ParkingsDetail cParkingInfo;
			cParkingB = new ParkingsDB();
			cParkingInfo = cParkingB.GetParkingsInfo(nParkingID);
			if(cParkingInfo != null)
			{
				lblName.Text = cParkingInfo.sparkingCode;
				lblType.Text = cParkingInfo.sParkingTypeName;
				// The "n2" format gives two decimals with group separators; for example, 1234.5
				// becomes 1,234.50 under an en-US culture.
				lblArea.Text = cParkingInfo.dlArea.ToString("n2");
				lblStatus.Text = cParkingInfo.sSaleStatusDesc;
			}
		}
		private void GetParkingEvent(int nParkingID)
		{
			ParkingEventsDetail[] cParkingEvent;
			ParkingEventsDB cParkingEventB;
			cParkingEventB = new ParkingEventsDB();
			// One-entry filter arrays select all columns where nParkingID matches. The value
			// carries its own comparison operator; for example, ID 42 becomes "=42".
			string[] sFields = new string[1];
			string[] sKeyFields = new string[1];
			string[] sKeyValues = new string[1];
			sFields[0]="*";
			sKeyFields[0]="nParkingID";
			sKeyValues[0]="=" + nParkingID.ToString();
			cParkingEvent = cParkingEventB.GetParkingEventsInfo(sFields,sKeyFields,sKeyValues);
			if(cParkingEvent != null)
			{
				// The first event's contract ID is kept in txtParkingContractID.
				txtParkingContractID.Text = cParkingEvent[0].nParkingContractID.ToString();
			}

			DataTable objTable;
			// The array becomes a DataTable shaped by ParkingEventsDetail so the DataGrid can bind
			// and page it. Each page change rebinds through this method.
			objTable = ArraryToDataTable.rConvertArraryToDataTable(cParkingEvent,typeof(ParkingEventsDetail));
			dgdParkingEvent.DataSource = objTable;
			dgdParkingEvent.DataBind();
		}

		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e)
		{
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
            this.dgdParkingEvent.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgdParkingEvent_PageIndexChanged);
            this.dgdParkingEvent.SelectedIndexChanged += new System.EventHandler(this.dgdParkingEvent_SelectedIndexChanged);
			this.Load += new System.EventHandler(this.Page_Load);
		}

		#endregion

		private void dgdParkingEvent_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            string strURL = "";
            string sReturnURL = "";
            sReturnURL = "Parking/ParkingSpot.aspx?nParkingID=" + txtParkingID.Text;
            // With no selection, or an event type other than 3, 7, 2 or 14, strURL stays empty and
            // Response.Redirect is still called with it.
            if (dgdParkingEvent.SelectedIndex > -1)
            {
                switch (int.Parse(dgdParkingEvent.SelectedItem.Cells[0].Text))
                {
                    case 3:    //变更
                        // Each case builds the same nested redirect and differs only in the target
                        // page. A new event type needs its own case of the same form, with the
                        // event ID taken from the third cell.
                        strURL = "../../include/WaitAndRedirect.aspx?ReturnUrl=OperatorMain.aspx?sPageCode=Parkingspot||ShowUrl=../Sales/Parking/ParkingChange.aspx?nParkingID=" + txtParkingID.Text + "$$nParkingEventID=" + dgdParkingEvent.SelectedItem.Cells[2].Text + "||ReturnUrl=../Sales/" + sReturnURL;
                        break;
                    case 7:    //折扣
                        strURL = "../../include/WaitAndRedirect.aspx?ReturnUrl=OperatorMain.aspx?sPageCode=Parkingspot||ShowUrl=../Sales/Parking/ParkingDiscount.aspx?nParkingID=" + txtParkingID.Text + "$$nParkingEventID=" + dgdParkingEvent.SelectedItem.Cells[2].Text + "||ReturnUrl=../Sales/" + sReturnURL;
                        break;
                    case 2:    //更名
                        strURL = "../../include/WaitAndRedirect.aspx?ReturnUrl=OperatorMain.aspx?sPageCode=Parkingspot||ShowUrl=../Sales/Parking/ParkingRename.aspx?nParkingID=" + txtParkingID.Text + "$$nParkingEventID=" + dgdParkingEvent.SelectedItem.Cells[2].Text + "||ReturnUrl=../Sales/" + sReturnURL;
                        break;
                    //14:解约 
                    case 14:
                        strURL = "../../include/WaitAndRedirect.aspx?ReturnUrl=OperatorMain.aspx?sPageCode=Parkingspot||ShowUrl=../Sales/Parking/ParkingWithDraw.aspx?nParkingID=" + txtParkingID.Text + "$$nParkingEventID=" + dgdParkingEvent.SelectedItem.Cells[2].Text + "||ReturnUrl=../Sales/" + sReturnURL;
                        break;
                }
            }
            Response.Redirect(strURL);
        }
        private void dgdParkingEvent_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// The new index must be set before rebinding; otherwise the grid redraws the old page.
			dgdParkingEvent.CurrentPageIndex = e.NewPageIndex;
			this.GetParkingEvent(int.Parse(txtParkingID.Text));
		}
	}
}
