/*
 * Prepares and queues text messages for a list of customers. Their IDs are kept as a
 * comma-separated list in the MessageCustomerID node of a per-user XML file, "../<userID>.xml"
 * relative to this page. dgdGroupCustBind reads that list, fetches the customers through
 * CustomersDB and binds them, and deleting a row rewrites the list without that ID. Sending
 * inserts one waiting message per customer through MessageMng, dated today or at a typed date, and
 * then empties the Message node so the list starts over. The add button sends the parent window to
 * SendMessageS2C.
 */
using System;
using System.Data;
using System.Xml;
using System.Web;
using System.Data.SqlClient;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using CALDETEC.Common;
using CALDETEC.Common.Constant;
using CALDETEC.Common.Data;
using CALDETEC.Common.Debug;
using CALDETEC.BusinessRules;
using CALDETEC.DataAccess;

namespace CALDETEC.Web.MessageManage
{
	/// <summary>
	/// SendMessage 的摘要说明。
	/// </summary>
	public class SendMessage : PageBase
	{
		protected System.Web.UI.WebControls.TextBox txtSendTime;
		protected System.Web.UI.WebControls.Panel pnlSendTime;
		protected System.Web.UI.WebControls.RadioButtonList rbtSendTime;
		protected System.Web.UI.WebControls.DropDownList ddlNoteType;
		protected System.Web.UI.WebControls.ImageButton ibtDelCust;
		protected System.Web.UI.WebControls.ImageButton ibtAddCust;
		protected System.Web.UI.WebControls.DataGrid dgdCustomerInfo;
		protected System.Web.UI.WebControls.ImageButton ImgBtnAdd;
		protected System.Web.UI.WebControls.TextBox txtnCurProjectID;
		protected System.Web.UI.HtmlControls.HtmlGenericControl Div1;
		protected System.Web.UI.WebControls.TextBox txtNoteContent;
	
		private void Page_Load(object sender, System.EventArgs e)
		{
			if (!this.IsPostBack)
			{
				// On first load the send time defaults to today's short date, and a project ID in
				// the query overrides the one from PageBase.
				txtSendTime.Text=System.DateTime.Today.ToShortDateString();

				//取项目ID
                if (Request.Params["nProjectID"] != null)
					txtnCurProjectID.Text = Request.Params["nProjectID"].ToString();
				else
					txtnCurProjectID.Text = nGetProjectID().ToString();

				dgdGroupCustBind();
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
            CALDETEC_PageInit(this);	//生成公共页面构件
		}
		
		/// <summary>
		///		设计器支持所需的方法 - 不要使用代码编辑器修改
		///		此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.rbtSendTime.SelectedIndexChanged += new System.EventHandler(this.rbtSendTime_SelectedIndexChanged);
			this.ibtAddCust.Click += new System.Web.UI.ImageClickEventHandler(this.ibtAddCust_Click);
			this.ibtDelCust.Click += new System.Web.UI.ImageClickEventHandler(this.ibtDelCust_Click);
			this.dgdCustomerInfo.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgdCustomerInfo_PageIndexChanged);
			this.ImgBtnAdd.Click += new System.Web.UI.ImageClickEventHandler(this.ImgBtnAdd_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		private string sGetCustomerFromXml()
		{
			string sCustomerID = "";

			int nUserID = nGetUserID();
			// For user 7 the file is "../7.xml", mapped to a physical path. Load throws if the
			// file does not exist, and that is not caught here.
			string sPathFileName = Server.MapPath("../" + nUserID + ".xml");

			XmlDocument xmlDocument = new XmlDocument();
			// With no resolver, external references such as DTDs are not fetched while the file
			// loads.
			xmlDocument.XmlResolver = null;
			xmlDocument.Load(sPathFileName);

			// Searches the whole document for the first MessageCustomerID node; if none is found
			// the method returns "".
			XmlNode designerNode = xmlDocument.SelectSingleNode(".//MessageCustomerID");
			if (designerNode!=null)			
				sCustomerID = designerNode.InnerText;

			return sCustomerID;
		}


		public void dgdGroupCustBind()
		{
			string sCustomerID = sGetCustomerFromXml();
			DataTable dtDataTable = new DataTable();
			
			// With no stored IDs, an empty table is bound so the grid is cleared rather than left
			// showing old rows.
			if (sCustomerID == "")
			{
				dgdCustomerInfo.DataSource = dtDataTable;
				dgdCustomerInfo.DataBind();
				return;
			}
			CALDETEC.Common.Debug.TraceDebug.nWriteLog(1,"发送短信:界面层","dgdCustomerInfo",sCustomerID);


			//查询ID对应的客户信息
			CustomersDB cdbCustomersDB = new CustomersDB();
			CustomersDetail[] cdtCustomersDetail = cdbCustomersDB.rGetCustomerInfo(sCustomerID);

			CALDETEC.Common.Debug.TraceDebug.nWriteLog(1,"发送短信:界面层","dgdGroupCustBind",cdtCustomersDetail,typeof(CALDETEC.Common.Data.CustomersDetail));

			dtDataTable = ArraryToDataTable.rConvertArraryToDataTable(cdtCustomersDetail,typeof(CALDETEC.Common.Data.CustomersDetail));


			// The page count is rounded up: 25 customers with PageSize 10 give 25%10=5, so
			// 25/10+1=3 pages.
			int nCustomerCount = dtDataTable.Rows.Count;
			int nPages;
			int nPageSize = dgdCustomerInfo.PageSize;

			if (nCustomerCount%nPageSize==0)
				nPages= nCustomerCount/nPageSize;                       //计算页数
			else 
				nPages = nCustomerCount/nPageSize+1;                       //计算页数

			// A page index left past the end, for example after deletions shrink the list, resets
			// to the first page. The selection likewise resets to 0 when it exceeds the rows on
			// the current page: 25 customers on page index 2 with size 10 leave 5 rows, so a
			// selected index of 7 becomes 0.
			if ((nPages <= dgdCustomerInfo.CurrentPageIndex) || (dgdCustomerInfo.CurrentPageIndex < 0))
				dgdCustomerInfo.CurrentPageIndex = 0;

			//不在当前列表范围之内，则SelIndex默认为0
			if ((dgdCustomerInfo.SelectedIndex == -1) || (dgdCustomerInfo.SelectedIndex >= nCustomerCount - dgdCustomerInfo.CurrentPageIndex*dgdCustomerInfo.PageSize))
				dgdCustomerInfo.SelectedIndex = 0;

			dgdCustomerInfo.DataSource = dtDataTable;
			dgdCustomerInfo.DataBind();

		}

		private void ibtAddCust_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			string sParams = "nProjectID=" + txtnCurProjectID.Text;
			
			// The script runs in the browser and replaces the parent window's address, so the
			// whole frame set moves to SendMessageS2C.
			string sScript = "<script language=javascript>parent.location.href='../MessageManage/SendMessageS2C.aspx?spagecode=SendMessageMain';</script>";
			Response.Write(sScript);
		}

		private void ibtDelCust_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Deletion needs a selected row, and cell 0 must hold the customer ID. The grid is
			// rebound either way.
			if ((dgdCustomerInfo.Items.Count != 0)&&(dgdCustomerInfo.SelectedItem!=null))
			{
				int nCustomerID = int.Parse(dgdCustomerInfo.SelectedItem.Cells[0].Text);
				vDeleteCustomerFromXml(nCustomerID);
			}

			dgdGroupCustBind();
		}

		//从设计器文件XML中删除指定的客户ID
		private void vDeleteCustomerFromXml(int nCustomerID)
		{
			int nUserID = nGetUserID();
			string sPathFileName = Server.MapPath("../" + nUserID + ".xml");

			XmlDocument xmlDocument = new XmlDocument();
			xmlDocument.XmlResolver = null;

			try
			{
			xmlDocument.Load(sPathFileName);

			// Only a MessageCustomerID directly under a Message element is edited here, which is a
			// narrower path than the one sGetCustomerFromXml searches.
			XmlNode designerNode = xmlDocument.SelectSingleNode(".//Message/MessageCustomerID");
			// Returning here also skips the Save below, so the file is left as it was.
			if (designerNode==null)			
				return;

			string sCustomerIDs = designerNode.InnerText;
			string[] sCustomerIDArray = sCustomerIDs.Split(',');

			sCustomerIDs = "";

			// Entries are compared as strings, and every entry equal to the ID is dropped.
			// Deleting 5 from "3,5,8" builds "3,8,", and the trailing comma is then cut to give
			// "3,8".
			for(int i=0;i<sCustomerIDArray.Length;i++)
				if (sCustomerIDArray[i] != nCustomerID.ToString())
					sCustomerIDs += sCustomerIDArray[i] + ",";

			if (sCustomerIDs.Length>0)
				sCustomerIDs = sCustomerIDs.Substring(0,sCustomerIDs.Length-1);

			designerNode.InnerText = sCustomerIDs;

			}
			catch
			{
			}
			xmlDocument.Save(sPathFileName);
		}

		private void ImgBtnAdd_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			//取操作记录
			OperatorDetail staOperatorDetail = new OperatorDetail();
			// The operator record for the inserts comes from session state; a missing key throws
			// before any message is queued.
			staOperatorDetail.dtOperatorDate=System.DateTime.Today;
			staOperatorDetail.nCompanyID =int.Parse(Session["nCompanyID"].ToString());
			staOperatorDetail.nOperatorID = int.Parse(Session["nUserID"].ToString());
			staOperatorDetail.nProjectID =int.Parse(Session["nProjectID"].ToString());

			string sCustomerID = sGetCustomerFromXml();

			//查询ID对应的客户信息
			CustomersDB cdbCustomersDB = new CustomersDB();
			// The returned table must have CustomerID, Name and Mobile columns, which are read per
			// row below.
			DataTable dt = cdbCustomersDB.rGetNoteCustomerInfo(sCustomerID);
			System.DateTime dtSendTime = System.DateTime.Today;
			// Value "1" means a chosen send time. An unparseable date returns before anything is
			// queued, leaving the file untouched.
			if (rbtSendTime.SelectedItem.Value =="1")
			{
				try
				{
					dtSendTime = System.DateTime.Parse(txtSendTime.Text);
				}
				catch (FormatException)
				{
					return;
				}
			}
			// Creates one WaitMessageDetail per customer, all sharing the selected note type,
			// content, sender and send time.
			for(int i=0;i<dt.Rows.Count;i++)
			{
				WaitMessageDetail wsdWaitMessageDetail = new WaitMessageDetail();
				wsdWaitMessageDetail.nCustomerID =int.Parse(dt.Rows[i]["CustomerID"].ToString());
				wsdWaitMessageDetail.sName=dt.Rows[i]["Name"].ToString();
				wsdWaitMessageDetail.sMobile = dt.Rows[i]["Mobile"].ToString();

				wsdWaitMessageDetail.nNoteType =int.Parse(ddlNoteType.SelectedItem.Value) ;
				wsdWaitMessageDetail.sNoteContent=txtNoteContent.Text;   //内容
				wsdWaitMessageDetail.nUserID = int.Parse(Session["nUserID"].ToString());//操作员

				if (rbtSendTime.SelectedItem.Value =="1")
					wsdWaitMessageDetail.dtSendTime=dtSendTime;
				else
					wsdWaitMessageDetail.dtSendTime=System.DateTime.Today;

				MessageMng mm = new MessageMng();
				mm.nInsertNoteMessage(wsdWaitMessageDetail,staOperatorDetail);
			}

			//保存完成后把xml中对应的项置空
			int nUserID = nGetUserID();
			string sPathFileName = Server.MapPath("../" + nUserID + ".xml");

			XmlDocument xmlDocument = new XmlDocument();
			xmlDocument.XmlResolver = null;
			xmlDocument.Load(sPathFileName);

			// RemoveAll clears the Message node's children and attributes, so the recipient list
			// is empty after a send and the rebind below shows no rows.
			XmlNode designerNode = xmlDocument.SelectSingleNode(".//Message");
			if (designerNode!=null)			
				designerNode.RemoveAll();

			xmlDocument.Save(sPathFileName);

			dgdGroupCustBind();
		}

		private void rbtSendTime_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// The date panel is shown only for value "1", the same choice ImgBtnAdd_Click checks.
			if (rbtSendTime.SelectedItem.Value=="1")
				pnlSendTime.Visible=true;
			else
				pnlSendTime.Visible=false;
		}

		private void dgdCustomerInfo_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			dgdCustomerInfo.CurrentPageIndex = e.NewPageIndex;
			dgdGroupCustBind();
		}

	}
}
