#region direction

/************************************************************		
 *		File: SaleControl.aspx.cs
 *		Remark: 楼盘信息控制功能页面
*************************************************************/
#endregion

using System;
using System.Data;
using System.Web;
using CALDETEC.Web;
using System.Web.UI.WebControls;
using System.Drawing;
using CALDETEC.Common.Data;
using CALDETEC.DataAccess;
using CALDETEC.Common;


namespace Web.SalesControl
{
	/// <summary>
	/// SaleControl 的摘要说明。
	/// </summary>
	public class SaleControl : CALDETEC.Web.PageBase
	{
		protected System.Web.UI.WebControls.Label lblActiveX;
		protected System.Web.UI.WebControls.Label lblShowFlowControl;
		protected System.Web.UI.WebControls.Table tblSaleColor;
		protected System.Web.UI.WebControls.Table tblHoldColor;
		protected System.Web.UI.WebControls.Table tblLockColor;
		protected System.Web.UI.WebControls.Table tblMoveInTransactColor;
		protected System.Web.UI.WebControls.Label lblProjectName;
		private int nHouseID;
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.DropDownList ddlProject;
		protected System.Web.UI.WebControls.TextBox txtnProjectID;
		protected System.Web.UI.WebControls.TextBox txtnCompanyID;
		protected System.Web.UI.WebControls.TextBox txtnBuildingID;
		protected System.Web.UI.WebControls.TextBox txtsIsBack;
		/// <summary>
		/// Set only in the first-request branch of Page_Load and 0 on postbacks, so the change
		/// handler reads the project from ddlProject instead.
		/// </summary>
		private int		nProjectID;
		private void Page_Load(object sender, System.EventArgs e)
		{
			// Setup runs only on the first request; on postback the list and text boxes come back
			// from view state, and only ddlProject_SelectedIndexChanged rebuilds the frame.
			if(!IsPostBack)
			{
				nHouseID = 0;
				int iCompanyID;

				// A query company ID is used only when it equals the session's; anything else
				// falls back to the session, so Session["nCompanyID"] must exist or ToString
				// throws.
				if(Request.Params["nCompanyID"] != null && Request.Params["nCompanyID"].Trim() != "" && Request.Params["nCompanyID"].Trim() == Session["nCompanyID"].ToString().Trim())
					iCompanyID = int.Parse(Request.Params["nCompanyID"].ToString());
				else
					iCompanyID = int.Parse(Session["nCompanyID"].ToString());
				
				txtnCompanyID.Text = iCompanyID.ToString();

				ddlProjectBind(iCompanyID);

				// A project kept in the session is preselected. Otherwise the first bound item's
				// value is taken and stored in the session; with the 没有项目 placeholder that is -1.
				// If nothing is selectable, the catch leaves 0.
				if(Session["nProjectID"] != null && Session["nProjectID"].ToString()!="")
				{
					nProjectID = int.Parse(Session["nProjectID"].ToString());
					ddlSelected(nProjectID);

				}
				else
				{
					try
					{
						nProjectID = int.Parse(ddlProject.SelectedItem.Value);
						Session["nProjectID"] = nProjectID;
					}
					catch{}
				}
				
				// InitActiveFrame builds the frame URL from this text box, so it must be filled
				// before that call.
				txtnProjectID.Text = nProjectID.ToString();

				//判断ddlProject控件是否可用
				string [] sFields = new string[1];
				// Fetches nParameterType of the SystemRole parameter row whose nID is the role
				// from nGetSystemRole; the code expects at least one row back.
				string [] sFieldNames = new string[2];
				string [] sFieldValues = new string[2];

				sFields[0] = "nParameterType";
				sFieldNames[0] = "sParameterName";
				sFieldValues[0] = "='SystemRole'";
				sFieldNames[1] = "nID";
				sFieldValues[1] = "=" + nGetSystemRole();

				RunTimeParameterDB objRunTimeParameterDB = new RunTimeParameterDB();
				RunTimeParameterDetail[] rsRunTimeParameterInfo = objRunTimeParameterDB.GetRunTimeParameterInfo(sFields,sFieldNames,sFieldValues);

				// Only type 1 allows switching projects. Because this runs after ddlProjectBind,
				// it overrides the placeholder's disabled state.
				if(rsRunTimeParameterInfo[0].nParameterType == 1)
					ddlProject.Enabled  = true;
				else
					ddlProject.Enabled = false;

				InitActiveFrame();
			}
		}

		/// <summary>
		/// Adds one legend row for each of sale statuses 1, 5, 2 and 7, each in its own table and
		/// coloured through Color.FromName from the record's sBackGroundColor. A status with no
		/// record gets no row. It then writes the embedded frame.
		/// </summary>
		private void InitActiveFrame()
		{
			int iSaleStatusID = 0;

			SaleStatusDetail objSaleStatusDetail = new SaleStatusDetail();
			SaleStatusDB objSaleStatusDB = new SaleStatusDB();
			
			//可售
			iSaleStatusID = 1;
			objSaleStatusDetail = objSaleStatusDB.GetSaleStatusInfo(iSaleStatusID);
			if(objSaleStatusDetail != null)
			{
				string sColor = objSaleStatusDetail.sBackGroundColor;
				TableRow tr = new TableRow();
				TableCell td = new TableCell();
				td.Height = Unit.Pixel(16);
				td.Width = Unit.Pixel(50);
				td.HorizontalAlign = HorizontalAlign.Center;
				td.VerticalAlign = VerticalAlign.Middle;
				tr.BackColor = Color.FromName(sColor);
				td.Text="可 售";
				tr.Controls.Add(td);
				tblSaleColor.Rows.Add(tr);
			}
			//保留
			iSaleStatusID = 5;
			objSaleStatusDetail = objSaleStatusDB.GetSaleStatusInfo(iSaleStatusID);
			if(objSaleStatusDetail != null)
			{
				string sColor = objSaleStatusDetail.sBackGroundColor;
				TableRow tr = new TableRow();
				TableCell td = new TableCell();
				td.Height = Unit.Pixel(16);
				td.Width = Unit.Pixel(50);
				tr.BackColor = Color.FromName(sColor);
				td.Text="保 留";
				td.HorizontalAlign = HorizontalAlign.Center;
				td.VerticalAlign = VerticalAlign.Middle;
				tr.Controls.Add(td);
				tblHoldColor.Rows.Add(tr);
			}
			//锁定
			iSaleStatusID = 2;
			objSaleStatusDetail = objSaleStatusDB.GetSaleStatusInfo(iSaleStatusID);
			if(objSaleStatusDetail != null)
			{
				string sColor = objSaleStatusDetail.sBackGroundColor;
				TableRow tr = new TableRow();
				TableCell td = new TableCell();
				td.Height = Unit.Pixel(16);
				td.Width = Unit.Pixel(50);
				tr.BackColor = Color.FromName(sColor);
				td.Text="锁 定";
				td.HorizontalAlign = HorizontalAlign.Center;
				td.VerticalAlign = VerticalAlign.Middle;
				tr.Controls.Add(td);
				tblLockColor.Rows.Add(tr);
			}
			//签约
			iSaleStatusID = 7;
			objSaleStatusDetail = objSaleStatusDB.GetSaleStatusInfo(iSaleStatusID);
			if(objSaleStatusDetail != null)
			{
				string sColor = objSaleStatusDetail.sBackGroundColor;
				TableRow tr = new TableRow();
				TableCell td = new TableCell();
				td.Height = Unit.Pixel(16);
				td.Width = Unit.Pixel(50);
				tr.BackColor = Color.FromName(sColor);
				td.Text="签 约";
				td.HorizontalAlign = HorizontalAlign.Center;
				td.VerticalAlign = VerticalAlign.Middle;
				tr.Controls.Add(td);
				tblMoveInTransactColor.Rows.Add(tr);
			}
			if(Request.Params["nHouseID"] != null)
				nHouseID = int.Parse(Request.Params["nHouseID"].ToString());
			else
				nHouseID = 0;

			// HouseID is appended only for a positive nHouseID. E.g. project 3 and nHouseID 34
			// give ../sales/ActiveX.aspx?nProjectID=3&nControlID=10&HouseID=34. ControlSelect
			// redirects here with nHouseID after a status change.
			string iframe_src = "../sales/ActiveX.aspx?nProjectID=" + txtnProjectID.Text + "&nControlID=10";

			if(nHouseID > 0)
				iframe_src += "&HouseID=" + nHouseID.ToString();

			lblActiveX.Text = "<IFRAME id = \"ActiveX\" name=\"ActiveX\" src=\"" + iframe_src + "\"  width = 375 height = 350 scrolling=no frameborder=0></IFRAME>";
		}
		#region ddlProject_SelectedIndexChanged
		private void ddlProject_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			try{
				// A non-numeric value makes int.Parse throw, and the catch leaves the text box,
				// session and frame unchanged.
				int nRealtyProjectID = int.Parse(ddlProject.SelectedItem.Value);
				txtnProjectID.Text = nRealtyProjectID.ToString();
				Session["nProjectID"] = nRealtyProjectID;
				InitActiveFrame();
			}
			catch{}
		}
		#endregion
		#region ddlSelected 比较字符串，如果满足，则选中
		private void ddlSelected(int nID)
		{
			// Selects the first item whose value text equals nID; zero, negative or unlisted IDs
			// leave the default selection.
			if(nID > 0)
			{
				for(int i=0;i<ddlProject.Items.Count;i++)
				{
					if(nID.ToString()==ddlProject.Items[i].Value)
					{
						ddlProject.Items[i].Selected=true;
						break;
					}
				}
			}
		}
		#endregion

		#region verify
		//项目选单
		private void ddlProjectBind(int nCompanyID)
		{
			string [] sFields = new string[2];
			string [] sFieldNames = new string[1];
			string [] sFieldValues = new string[1];
			sFields[0] = "nProjectID";
			sFields[1] = "sProjectName";
			sFieldNames[0] = "nCompanyID";
			// Limits projects to the given company, e.g. "=7" for company 7.
			sFieldValues[0] = "=" + nCompanyID.ToString();
			RealtyProjectsDetail[] arrayInfo;
			RealtyProjectsDB realtyProjectsDB = new RealtyProjectsDB();
			arrayInfo  = realtyProjectsDB.GetRealtyProjectsInfo(sFields,sFieldNames,sFieldValues);

			DataTable dt;
			dt = ArraryToDataTable.rConvertArraryToDataTable(arrayInfo,typeof(RealtyProjectsDetail));
			int RecordCount = dt.Rows.Count;
			if(RecordCount > 0)
			{
				ddlProject.DataValueField = "nProjectID";
				ddlProject.DataTextField =  "sProjectName";
				ddlProject.DataSource = dt;
				ddlProject.DataBind();
			}
			else
			{
				// With no projects the list holds one 没有项目 item valued -1 and is disabled.
				ddlProject.Items.Clear();
				ddlProject.Items.Add("没有项目");
				ddlProject.Items[0].Value = "-1";
				ddlProject.Enabled = false;
			}
		}
		#endregion
		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e)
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
			this.ddlProject.SelectedIndexChanged += new System.EventHandler(this.ddlProject_SelectedIndexChanged);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion


	}
}
