/*
 * Shows a pageable grid of customers chosen by a comma-separated ID list. Beside it, an IFRAME
 * loads one detail page for the selected customer. Query parameters are read once, on the first
 * request, and copied into text boxes. Those text boxes then carry the ID list, the current
 * customer ID and the chosen tab across postbacks. Grid paging, row selection and every image
 * button end in ReturnURL. ReturnURL resets the button images, shows or hides buttons by the
 * selected row's entity type, highlights the active button and writes the IFRAME markup into
 * lblListFrame.
 */
namespace CALDETEC.Web.CustomerInfo{
	using System;
	using System.Data;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using CALDETEC.Common.Data;
	using CALDETEC.Common.Resource;
	using CALDETEC.Common.Debug;
	using CALDETEC.DataAccess;
	using CALDETEC.Web.Toolkit;
	using CALDETEC.Common;
	using CALDETEC.Common.Configuration.PageConfiguration;
	
	/// <summary>
	///		客户信息
	///		2004/08/05
	/// </summary>
	public class PublicCustomerinfo : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.DataGrid dgdCustomerInfo;
		/// <summary>
		/// Holds the customer ID passed to the detail page. ReturnURL reads it, so it must be set
		/// before each ReturnURL call.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtnCustomerID;
		protected System.Web.UI.WebControls.TextBox txtnPageType;
		protected System.Web.UI.WebControls.TextBox sQuickSearchStr;
		/// <summary>
		/// Remembers the last chosen tab as a status string from "0" to "12", so a later row
		/// selection reopens the same detail page.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtsReturnStatus;
		protected System.Web.UI.WebControls.TextBox txtnTemplateID;
		protected System.Web.UI.WebControls.ImageButton ibtCustomerData;
		protected System.Web.UI.WebControls.ImageButton ibtCustomerConnection;
		protected System.Web.UI.WebControls.ImageButton ibtCustomerEvent;
		protected System.Web.UI.WebControls.ImageButton ibtCustomerAction;
		protected System.Web.UI.WebControls.ImageButton ibtCustomerFamily;
		protected System.Web.UI.WebControls.ImageButton ibtCustomerProfession;
		protected System.Web.UI.WebControls.ImageButton ibtCustomerCognition;
		protected System.Web.UI.WebControls.ImageButton ibtCustomerPurchase;
		protected System.Web.UI.WebControls.ImageButton ibtCustomerQuestionnaire;
		protected System.Web.UI.WebControls.ImageButton ibtCustomerOpportunityInfo;
		protected System.Web.UI.WebControls.ImageButton ibtElse;						
		/// <summary>
		/// Its Text holds raw IFRAME markup built in ReturnURL, not plain text.
		/// </summary>
		protected System.Web.UI.WebControls.Label lblListFrame;
		/// <summary>
		/// Keeps the comma-separated ID list so that paging can rebind the grid without the query
		/// string.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtsCustomerIDs;
		protected System.Web.UI.WebControls.ImageButton ibtnCompanyIncorporator;
		protected System.Web.UI.WebControls.ImageButton ibtnCompanyStructure;
		protected System.Web.UI.WebControls.ImageButton ibtnIntent;
		protected System.Web.UI.HtmlControls.HtmlGenericControl Div1;
		private void Page_Load(object sender, System.EventArgs e)
		{			
			// Postbacks skip the query string and rely on the values the text boxes kept from the
			// first request.
			if(!this.Page.IsPostBack)
			GetAndSetParameter();		
		}

		
		protected override void OnInit(EventArgs e)
		{			
			// Handlers, including the Load handler, are attached before base.OnInit so they are in
			// place when the page raises its events.
			InitializeComponent();
			base.OnInit(e);
		}
		
		private void InitializeComponent()
		{			
			dgdCustomerInfo.PageIndexChanged    += new DataGridPageChangedEventHandler(dgdCustomerInfo_PageIndexChanged);
			dgdCustomerInfo.SelectedIndexChanged += new System.EventHandler(dgdCustomerInfo_SelectedIndexChanged);
			ibtCustomerData.Click               += new System.Web.UI.ImageClickEventHandler(ibtCustomerData_Click);			
			ibtnCompanyIncorporator.Click       += new System.Web.UI.ImageClickEventHandler(ibtCustomerData_Click);
			ibtCustomerConnection.Click         += new System.Web.UI.ImageClickEventHandler(ibtCustomerData_Click);			
			ibtnCompanyStructure.Click          += new System.Web.UI.ImageClickEventHandler(ibtCustomerData_Click);
			ibtCustomerEvent.Click              += new System.Web.UI.ImageClickEventHandler(ibtCustomerData_Click);
			ibtCustomerAction.Click             += new System.Web.UI.ImageClickEventHandler(ibtCustomerData_Click);
			ibtCustomerFamily.Click             += new System.Web.UI.ImageClickEventHandler(ibtCustomerData_Click);
			ibtnIntent.Click                    += new System.Web.UI.ImageClickEventHandler(ibtCustomerData_Click);
			ibtCustomerProfession.Click         += new System.Web.UI.ImageClickEventHandler(ibtCustomerData_Click);
			ibtCustomerCognition.Click          += new System.Web.UI.ImageClickEventHandler(ibtCustomerData_Click);
			ibtCustomerPurchase.Click           += new System.Web.UI.ImageClickEventHandler(ibtCustomerData_Click);
			ibtCustomerQuestionnaire.Click      += new System.Web.UI.ImageClickEventHandler(ibtCustomerData_Click);
			ibtCustomerOpportunityInfo.Click    += new System.Web.UI.ImageClickEventHandler(ibtCustomerData_Click);
			this.Load                           += new System.EventHandler(this.Page_Load);
		}
	

		private void GetAndSetParameter()
		{
			int nCustomerID = 0;
			// "0" marks that no ID list was given; a missing or blank sCustomerIDs leaves it in
			// place.
			string sCustomerIDs ="0";
			string ReturnStatus ="0";
			if(Request.Params["sCustomerIDs"]!=null&&Request.Params["sCustomerIDs"].Trim()!="")
			sCustomerIDs = Request.Params["sCustomerIDs"].ToString();
			txtsCustomerIDs.Text = sCustomerIDs;

			// The incoming status is only stored here. In list mode, dgdCustomerInfoBind still
			// opens tab "0".
			if(Request.Params["nReturnStatus"]!=null)
			ReturnStatus = Request.Params["nReturnStatus"].ToString();
			txtsReturnStatus.Text = ReturnStatus;

			// In single-customer mode no grid is bound and ReturnURL is not called, so
			// lblListFrame is not set by this request. When present, nCustomerID must be numeric,
			// because int.Parse throws otherwise; when absent it stays 0.
			if(sCustomerIDs=="0")
			{			
				if(Request.Params["nCustomerID"]!=null)
					nCustomerID = int.Parse(Request.Params["nCustomerID"].ToString());
				txtnCustomerID.Text = nCustomerID.ToString();
			}
			else
			dgdCustomerInfoBind(sCustomerIDs);

		}

		/// <summary>
		/// 客户数据表格绑定
		/// </summary>
		/// <param name="sCustomerIDs">用逗号隔开的客户ID</param>
		private void dgdCustomerInfoBind(string sCustomerIDs)
		{
			int nRecord = 0;
			TraceDebug.nWriteLog(0," 客户信息(公共客户信息页面层)"," 客户信息数据绑定（入口参数：用逗号隔开的CustomerID）：&&&&&&&&&&&&&&&&&&&&&&Start");
			TraceDebug.nWriteLog(0," 客户信息(公共客户信息页面层)"," dgdCustomerInfoBind( string sCustomerIDs )%%%%%%%%入口参数：sCustomerIDs=",sCustomerIDs);			
			CustomersDB myCustomersDB = new CustomersDB();

			// Fetches details for every ID in the list and converts the array to a DataTable with
			// one row per customer, which becomes the grid's data source.
			CustomersDetail[] voCustomerList = myCustomersDB.rGetCustomerInfo(sCustomerIDs);

			TraceDebug.nWriteLog(0,"客户信息(客户信息页面层)","Customerinfo/GetCustomersInfo()",voCustomerList,typeof(CustomersDetail));

			DataTable voResultTable = new DataTable();
			voResultTable = ArraryToDataTable.rConvertArraryToDataTable(voCustomerList,typeof(CustomersDetail));

			int iDataItemCount= voResultTable.Rows.Count;

			nRecord = iDataItemCount;
			int iPageCount;
			int iPageItemCount = dgdCustomerInfo.PageSize;

			// Rounds the page count up: 23 rows with PageSize 10 gives 23 / 10 + 1 = 3 pages,
			// while 20 rows gives exactly 2.
			if( iDataItemCount % iPageItemCount == 0 )
				iPageCount = iDataItemCount / iPageItemCount;
			else
				iPageCount = iDataItemCount / iPageItemCount + 1;

			// A page index left over from a longer list, or a negative one, would point past the
			// data, so it falls back to the first page. With 3 pages, an index of 3 becomes 0.
			if(iPageCount <= dgdCustomerInfo.CurrentPageIndex || dgdCustomerInfo.CurrentPageIndex < 0)
				dgdCustomerInfo.CurrentPageIndex = 0;

			// SelectedIndex counts rows within the current page, so it must be below the rows left
			// on that page. With 23 rows, PageSize 10 and page index 2, only 23 - 20 = 3 rows
			// remain, so an index of 5 (or -1) becomes 0.
			if(dgdCustomerInfo.SelectedIndex == -1 || dgdCustomerInfo.SelectedIndex >= iDataItemCount - dgdCustomerInfo.CurrentPageIndex * iPageItemCount )
				dgdCustomerInfo.SelectedIndex = 0;

			dgdCustomerInfo.DataSource = voResultTable;
			dgdCustomerInfo.DataBind();

			// With at least one row, the selected row exists after DataBind. Its first cell
			// becomes the customer ID only when CheckData accepts it as an integer; otherwise the
			// previous txtnCustomerID value is kept.
			if(nRecord > 0)
			{
				if (new CheckData().IfStrToInt(dgdCustomerInfo.SelectedItem.Cells[0].Text))
					txtnCustomerID.Text = dgdCustomerInfo.SelectedItem.Cells[0].Text;
			}
	
			// Binding always opens the first tab, whatever txtsReturnStatus holds.
			string sReturnStatus = "0";

			ReturnURL(sReturnStatus);
		}

		//根据不同的标识，生成不同的URL以及改变相应的按钮图片
		private void ReturnURL( string sReturnStatus)
		{
			// Every value placed in the src attribute goes through UrlParam, and nbtlVisible=2 is
			// passed to every detail page.
			string sUrlParam = "?nCustomerID="+ UrlParam(txtnCustomerID.Text) +"&nbtlVisible=2";
			string sEntityTypeID;
			try
			{
				// The second cell of the selected row gives the entity type. With no selected row
				// the lookup throws, and the type falls back to "1", the branch the code marks as
				// a person.
				sEntityTypeID = dgdCustomerInfo.SelectedItem.Cells[1].Text;
			}
			catch
			{
				sEntityTypeID = "1";
			}
			// This reset must come first: it returns every button to its plain image and
			// visibility, and the case below then swaps in the highlighted "B" image for the
			// active button only.
			ImageUrlinitial(sEntityTypeID);

			// Each status opens its own page in the frame. An unknown status leaves lblListFrame
			// unchanged, though the buttons are still reset.
			switch( sReturnStatus )
			{
				case "0":
						// Only the data page also receives the entity type.
						lblListFrame.Text = "<IFRAME language='C#' id='ListFrame' style='BACKGROUND-COLOR: transparent' name='Main' marginWidth='0' marginHeight='0' src='CustomerData.aspx"+ sUrlParam +"&sReturnStatus=0&nEntityTypeID="+ UrlParam(sEntityTypeID) +"' frameBorder='0' width='100%' scrolling='no' height='100%' runat='server'></IFRAME>";
						ibtCustomerData.ImageUrl                = "../Images/cus-an01B.gif";
						break;

				case "1":
						lblListFrame.Text = "<IFRAME language='C#' id='ListFrame' style='BACKGROUND-COLOR: transparent' name='Main' marginWidth='0' marginHeight='0' src='CustomerEvent.aspx"+ sUrlParam +"&sReturnStatus=1' frameBorder='0' width='100%' scrolling='no' height='100%' runat='server'></IFRAME>";
						ibtCustomerEvent.ImageUrl               = "../Images/cus-an02B.gif";
						break;

				case "2":
						lblListFrame.Text = "<IFRAME language='C#' id='ListFrame' style='BACKGROUND-COLOR: transparent' name='Main' marginWidth='0' marginHeight='0' src='CustomerAction.aspx"+ sUrlParam +"&sReturnStatus=2' frameBorder='0' width='100%' scrolling='no' height='100%' runat='server'></IFRAME>";
						ibtCustomerAction.ImageUrl              = "../Images/cus-an03B.gif";
						break;					

				case "3":
						lblListFrame.Text = "<IFRAME language='C#' id='ListFrame' style='BACKGROUND-COLOR: transparent' name='Main' marginWidth='0' marginHeight='0' src='CustomerConnection.aspx"+ sUrlParam +"&sReturnStatus=3' frameBorder='0' width='100%' scrolling='no' height='100%' runat='server'></IFRAME>";
						ibtCustomerConnection.ImageUrl          = "../Images/cus-an04B.gif";
						break;
						
				case "4":
						lblListFrame.Text = "<IFRAME language='C#' id='ListFrame' style='BACKGROUND-COLOR: transparent' name='Main' marginWidth='0' marginHeight='0' src='CustomerFamily.aspx"+ sUrlParam +"&sReturnStatus=4' frameBorder='0' width='100%' scrolling='no' height='100%' runat='server'></IFRAME>";	
						ibtCustomerFamily.ImageUrl              = "../Images/cus-an05B.gif";
						break;				
				case "5":
					lblListFrame.Text = "<IFRAME language='C#' id='ListFrame' style='BACKGROUND-COLOR: transparent' name='Main' marginWidth='0' marginHeight='0' src='CustomerProfession.aspx"+ sUrlParam +"&nReturnStatus=5' frameBorder='0' width='100%' scrolling='no' height='100%' runat='server'></IFRAME>";
					ibtCustomerProfession.ImageUrl                = "../Images/cus-an06B.gif";
					break;
				case "6":
					lblListFrame.Text = "<IFRAME language='C#' id='ListFrame' style='BACKGROUND-COLOR: transparent' name='Main' marginWidth='0' marginHeight='0' src='CustomerCognition.aspx"+ sUrlParam +"&nReturnStatus=6' frameBorder='0' width='100%' scrolling='no' height='100%' runat='server'></IFRAME>";
					ibtCustomerCognition.ImageUrl                = "../Images/cus-an07B.gif";
					break;

				case "7":
					lblListFrame.Text = "<IFRAME language='C#' id='ListFrame' style='BACKGROUND-COLOR: transparent' name='Main' marginWidth='0' marginHeight='0' src='CustomerPurchaseQuestion.aspx"+ sUrlParam +"&nReturnStatus=7' frameBorder='0' width='100%' scrolling='no' height='100%' runat='server'></IFRAME>";
					ibtCustomerPurchase.ImageUrl                = "../Images/cus-an08B.gif";
					break;

				case "8":
					lblListFrame.Text = "<IFRAME language='C#' id='ListFrame' style='BACKGROUND-COLOR: transparent' name='Main' marginWidth='0' marginHeight='0' src='CustomerQuestionnaire.aspx"+ sUrlParam +"&nReturnStatus=8' frameBorder='' width='100%' scrolling='no' height='100%' runat='server'></IFRAME>";
					ibtCustomerQuestionnaire.ImageUrl                = "../Images/cus-an09B.gif";
					break;

				case "9":
					lblListFrame.Text = "<IFRAME language='C#' id='ListFrame' style='BACKGROUND-COLOR: transparent' name='Main' marginWidth='0' marginHeight='0' src='CustomerOpportunityInfo.aspx"+ sUrlParam +"&nReturnStatus=9' frameBorder='' width='100%' scrolling='no' height='100%' runat='server'></IFRAME>";
					ibtCustomerOpportunityInfo.ImageUrl                = "../Images/cus-an10B.gif";
					break;

				case "10":
					lblListFrame.Text = "<IFRAME language='C#' id='ListFrame' style='BACKGROUND-COLOR: transparent' name='Main' marginWidth='0' marginHeight='0' src='CompanyIncorporator.aspx"+ sUrlParam +"&nReturnStatus=10' frameBorder='0' width='100%' scrolling='no' height='100%' runat='server'></IFRAME>";
					ibtnCompanyIncorporator.ImageUrl                = "../Images/cus-an11B.gif";
					break;

				// Status "11" depends on entity type. Type "1" opens CustomerRelation.aspx with
				// image cus-an14B; any other type opens CompanyStructure.aspx with cus-an12B,
				// matching the image and label ImageUrlinitial set on the same button.
				case "11":
					if( sEntityTypeID=="1")
					{
						lblListFrame.Text = "<IFRAME language='C#' id='ListFrame' style='BACKGROUND-COLOR: transparent' name='Main' marginWidth='0' marginHeight='0' src='CustomerRelation.aspx"+ sUrlParam +"&nReturnStatus=11' frameBorder='0' width='100%' scrolling='no' height='100%' runat='server'></IFRAME>";
						ibtnCompanyStructure.ImageUrl                = "../Images/cus-an14B.gif";
					}
					else
					{
						lblListFrame.Text = "<IFRAME language='C#' id='ListFrame' style='BACKGROUND-COLOR: transparent' name='Main' marginWidth='0' marginHeight='0' src='CompanyStructure.aspx"+ sUrlParam +"&nReturnStatus=11' frameBorder='0' width='100%' scrolling='no' height='100%' runat='server'></IFRAME>";
						ibtnCompanyStructure.ImageUrl                = "../Images/cus-an12B.gif";
					}
					break;

				case "12":
					// nNewHouseID is taken straight from the request on each call; when it is
					// absent, UrlParam turns it into an empty value.
					lblListFrame.Text = "<IFRAME language='C#' id='ListFrame' style='BACKGROUND-COLOR: transparent' name='Main' marginWidth='0' marginHeight='0' src='CustomerIntentHouse.aspx"+ sUrlParam +"&nNewHouseID="+UrlParam(Request.Params["nNewHouseID"])+"' frameBorder='0' width='100%' scrolling='no' height='100%' runat='server'></IFRAME>";
					ibtnIntent.ImageUrl                = "../Images/cus-an13B.gif";
					break;

				default:
					break;
																
			}
		}

		/// <summary>
		/// URL-encodes a value for a single-quoted src attribute, then replaces apostrophes with
		/// %27 so a value cannot end the attribute. Null becomes an empty string.
		/// </summary>
		private string UrlParam(string sValue)
		{
			if(sValue == null)
				return "";
			return Server.UrlEncode(sValue).Replace("'", "%27");
		}
		#region 切换图片
		/// <summary>
		/// Sets all thirteen buttons to their plain images, then adjusts them by entity type. Type
		/// "1" shows the personal buttons, relabels the structure button with image cus-an14 and
		/// hides the incorporator button. Any other type hides the family, profession, cognition
		/// and purchase buttons and shows the incorporator button. Event, connection and
		/// questionnaire visibility is only set to true in the type "1" branch; the other branch
		/// leaves it as it was.
		/// </summary>
		private void ImageUrlinitial(string sEntityTypeID)
		{
			ibtCustomerData.ImageUrl                = "../Images/cus-an01.gif";
			ibtCustomerEvent.ImageUrl               = "../Images/cus-an02.gif";
			ibtCustomerAction.ImageUrl              = "../Images/cus-an03.gif";
			ibtCustomerConnection.ImageUrl          = "../Images/cus-an04.gif";
			ibtCustomerFamily.ImageUrl              = "../Images/cus-an05.gif";	
			ibtCustomerProfession.ImageUrl                = "../Images/cus-an06.gif";
			ibtCustomerCognition.ImageUrl                = "../Images/cus-an07.gif";
			ibtCustomerPurchase.ImageUrl                = "../Images/cus-an08.gif";
			ibtCustomerQuestionnaire.ImageUrl      = "../Images/cus-an09.gif";
			ibtCustomerOpportunityInfo.ImageUrl      = "../Images/cus-an10.gif";
			ibtnCompanyIncorporator.ImageUrl      = "../Images/cus-an11.gif";
			ibtnCompanyStructure.ImageUrl      = "../Images/cus-an12.gif";
			ibtnIntent.ImageUrl      = "../Images/cus-an13.gif";
			if(sEntityTypeID == "1")//个人
			{
				ibtnCompanyStructure.ImageUrl      = "../Images/cus-an14.gif";
				ibtnCompanyStructure.AlternateText      = "客户关系";
				ibtCustomerEvent.Visible                = true;
				ibtCustomerConnection.Visible           = true; 
				ibtCustomerFamily.Visible         = true;	
				ibtCustomerProfession.Visible                = true;
				ibtCustomerCognition.Visible         = true;
				ibtCustomerPurchase.Visible                = true;
				ibtCustomerQuestionnaire.Visible      = true;
				ibtnCompanyIncorporator.Visible       = false;				
			}
			else//企业
			{
				ibtCustomerFamily.Visible         = false;	
				ibtCustomerProfession.Visible                = false;
				ibtCustomerCognition.Visible         = false;
				ibtCustomerPurchase.Visible                = false;
				ibtnCompanyStructure.ImageUrl      = "../Images/cus-an12.gif";
				ibtnCompanyStructure.AlternateText      = "组织结构";
				ibtnCompanyIncorporator.Visible       = true;
			}
		}
		#endregion

		/// <summary>
		/// Shared click handler for all thirteen image buttons: the sender's ID picks the status
		/// string, and an ID with no case keeps "0". The status is stored before ReturnURL so that
		/// later row selections reopen this tab.
		/// </summary>
		private void ibtCustomerData_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
            string sTemp = ((ImageButton)sender).ID.ToString();
            string sReturnStatus="0";            
            switch(sTemp)
			{
				case "ibtCustomerData":
					sReturnStatus="0";
					break;
				case "ibtCustomerEvent":
					sReturnStatus="1";
					break;
				case "ibtCustomerAction":
					sReturnStatus="2";
					break;		
				case "ibtCustomerConnection":
						sReturnStatus="3";
						break;
				case "ibtCustomerFamily":
						sReturnStatus="4";
						break;
				case "ibtCustomerProfession":
					sReturnStatus="5";
					break;
				case "ibtCustomerCognition":
					sReturnStatus="6";
					break;
				case "ibtCustomerPurchase":
					sReturnStatus="7";
					break;				
				case "ibtCustomerQuestionnaire":
					sReturnStatus="8";
					break;
				case "ibtCustomerOpportunityInfo":
					sReturnStatus="9";
					break;
				case "ibtnCompanyIncorporator":
					sReturnStatus="10";
					break;
				case "ibtnCompanyStructure":
					sReturnStatus="11";
					break;
				case "ibtnIntent":
					sReturnStatus="12";
					break;
					
			}
			txtsReturnStatus.Text = sReturnStatus;
					

			ReturnURL(sReturnStatus);
		}


		private void dgdCustomerInfo_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			int nCustomerID = 0;
			// The customer ID is the first cell when CheckData accepts it as an integer, otherwise
			// 0. The stored tab status is then reused, so switching rows keeps the same detail
			// page.
			if (new CheckData().IfStrToInt(this.dgdCustomerInfo.SelectedItem.Cells[0].Text))
				nCustomerID = int.Parse(this.dgdCustomerInfo.SelectedItem.Cells[0].Text);

			txtnCustomerID.Text = nCustomerID.ToString();

			string sReturnStatus = txtsReturnStatus.Text;
			ReturnURL(sReturnStatus);			
		}

		private void dgdCustomerInfo_PageIndexChanged(object source, DataGridPageChangedEventArgs e)
		{
			// The new index must be set before rebinding, because dgdCustomerInfoBind checks it
			// against the page count. The rebind also reopens tab "0".
			dgdCustomerInfo.CurrentPageIndex = e.NewPageIndex;

			string sCustomerIDs = txtsCustomerIDs.Text;
			dgdCustomerInfoBind(sCustomerIDs);
		}
	}
}
