/*
 * Prepares the rental guide page: a project drop-down filled with the session company's projects,
 * five legend tables coloured from sale status records 201 to 205, and two iframes built from the
 * nHouseID and nPrecedencyContractID request parameters. Session must already hold integer
 * nProjectID and nCompanyID values. A positive session project locks the drop-down on that
 * project; otherwise the drop-down's choice is written back to Session on each request.
 * txtOldProjectID keeps the project last shown, so the iframes are rebuilt only on the first load
 * or when the project changes.
 */
using System;
using System.Data;
using System.Drawing;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using CALDETEC.Common;
using CALDETEC.Common.Debug;
using CALDETEC.Common.Exceptions;
using CALDETEC.Common.Data;
using CALDETEC.DataAccess;

namespace Web.HouseRent
{
	/// <summary>
	/// 房间租赁流程指引
	/// </summary>
	public class HouseRentExplorer : CALDETEC.Web.PageBase
	{
		protected System.Web.UI.WebControls.Label LabelBuildingSelect;
		protected System.Web.UI.HtmlControls.HtmlGenericControl Layer1;
		protected System.Web.UI.WebControls.Label lblShowFlowControl;
		protected System.Web.UI.WebControls.Label lblActiveX;
		protected System.Web.UI.WebControls.Table tblSaleColor;
		protected System.Web.UI.WebControls.Table tblHoldColor;
		protected System.Web.UI.WebControls.Table tblLockColor;
		protected System.Web.UI.WebControls.Table tblMoveInTransactColor;
		protected System.Web.UI.WebControls.ImageButton ImgBtnColor;
		protected System.Web.UI.WebControls.DropDownList ddlProject;
		protected System.Web.UI.WebControls.TextBox txtCompanyFlag;
		protected System.Web.UI.WebControls.TextBox txtOldProjectID;
		protected System.Web.UI.WebControls.Table tblNullHouseColor;
		protected System.Web.UI.HtmlControls.HtmlGenericControl divInside;
	
		private void Page_Load(object sender, System.EventArgs e)
		{
			int nProjectID = 0;//项目ID
			int nCompanyID = 0;//公司ID
			SaleStatusDetail tempSaleStatusDetail = new SaleStatusDetail();
			SaleStatusDB tempSaleStatus = new SaleStatusDB();

			// Both Session values must be present and numeric, or the page fails here.
			nProjectID = int.Parse(Session["nProjectID"].ToString());				
			nCompanyID = int.Parse(Session["nCompanyID"].ToString());				
			if(!this.IsPostBack)
			{
				vDdlProjectBind(nCompanyID);
				// txtCompanyFlag records which case applies, so later postbacks know whether the
				// drop-down drives the project.
				if(nProjectID > 0)//所属为项目插入
				{
					txtCompanyFlag.Text = "0";
					vDdlSelected(nProjectID);
					ddlProject.Enabled = false;
				}
				else//所属为公司插入
				{
					txtCompanyFlag.Text = "1";
					// Takes the drop-down's default selection, or -1 when the company has no
					// projects.
					nProjectID = int.Parse(ddlProject.SelectedItem.Value);
					Session["nProjectID"] = nProjectID;
				}
				txtOldProjectID.Text = nProjectID.ToString();
			}
			//项目变换则刷新
			if(txtCompanyFlag.Text == "1" && ddlProject.Enabled)// 全部项目
			{
				nProjectID = int.Parse(ddlProject.SelectedItem.Value);
				Session["nProjectID"] = nProjectID;
			}
			//房间状态颜色
			//已签约
			int nSaleStatusID = 0;
			// Legend rows are added in code and are not kept across postbacks, so they are built
			// on every request; a missing status record leaves its table empty.
			nSaleStatusID = 201;
			tempSaleStatusDetail = tempSaleStatus.GetSaleStatusInfo(nSaleStatusID);
			if(tempSaleStatusDetail != null)
			{
				string sBackGroundColor = tempSaleStatusDetail.sBackGroundColor;
				TableRow tr = new TableRow();
				TableCell td = new TableCell();
				td.Height = 16;
				td.Width = 60;
				td.HorizontalAlign = HorizontalAlign.Center;
				td.VerticalAlign = VerticalAlign.Middle;
				tr.BackColor = System.Drawing.Color.FromName(sBackGroundColor);
				td.Text = "三个月以上";
                tr.Controls.Add(td);
				tblSaleColor.Rows.Add(tr);
			}
			//认租
			nSaleStatusID = 202;
			tempSaleStatusDetail = tempSaleStatus.GetSaleStatusInfo(nSaleStatusID);
			if(tempSaleStatusDetail != null)
			{
				string sBackGroundColor = tempSaleStatusDetail.sBackGroundColor;
				TableRow tr = new TableRow();
				TableCell td = new TableCell();
				td.Height = 16;
				td.Width = 60;
				tr.BackColor = System.Drawing.Color.FromName(sBackGroundColor);
				td.Text = "三个月以内";
				td.HorizontalAlign = HorizontalAlign.Center;
				td.VerticalAlign = VerticalAlign.Middle;
				tr.Controls.Add(td);
				tblHoldColor.Rows.Add(tr);
			}
			//预定
			nSaleStatusID = 203;
			tempSaleStatusDetail = tempSaleStatus.GetSaleStatusInfo(nSaleStatusID);
			if(tempSaleStatusDetail != null)
			{
				string sBackGroundColor = tempSaleStatusDetail.sBackGroundColor;
				TableRow tr = new TableRow();
				TableCell td = new TableCell();
				td.Height = 16;
				td.Width = 50;
				tr.BackColor = System.Drawing.Color.FromName(sBackGroundColor);
				td.Text = "预 定";
				td.HorizontalAlign = HorizontalAlign.Center;
				td.VerticalAlign = VerticalAlign.Middle;
				tr.Controls.Add(td);
				tblLockColor.Rows.Add(tr);
			}
			//自用
			nSaleStatusID = 204;
			tempSaleStatusDetail = tempSaleStatus.GetSaleStatusInfo(nSaleStatusID);
			if(tempSaleStatusDetail != null)
			{
				string sBackGroundColor = tempSaleStatusDetail.sBackGroundColor;
				TableRow tr = new TableRow();
				TableCell td = new TableCell();
				td.Height = 16;
				td.Width = 50;
				tr.BackColor = System.Drawing.Color.FromName(sBackGroundColor);
				td.Text = "自 用";
				td.HorizontalAlign = HorizontalAlign.Center;
				td.VerticalAlign = VerticalAlign.Middle;
				tr.Controls.Add(td);
				tblMoveInTransactColor.Rows.Add(tr);
			}
			//空房
			nSaleStatusID = 205;
			tempSaleStatusDetail = tempSaleStatus.GetSaleStatusInfo(nSaleStatusID);
			if(tempSaleStatusDetail != null)
			{
				string sBackGroundColor = tempSaleStatusDetail.sBackGroundColor;
				TableRow tr = new TableRow();
				TableCell td = new TableCell();
				td.Height = 16;
				td.Width = 50;
				tr.BackColor = System.Drawing.Color.FromName(sBackGroundColor);
				td.Text = "空房";
				td.HorizontalAlign = HorizontalAlign.Center;
				td.VerticalAlign = VerticalAlign.Middle;
				tr.Controls.Add(td);
				tblNullHouseColor.Rows.Add(tr);
			}
			//对草图显示和主页面的刷新
			int nOldProjectID = int.Parse(txtOldProjectID.Text);
			// On a postback nOldProjectID is the project shown before, so a changed selection
			// redraws the iframes.
			if(!IsPostBack || nProjectID != nOldProjectID)
			{
				vDisplayActiveX();//草图
				txtOldProjectID.Text = nProjectID.ToString();
			}

		}
	
		#region 显示草图

		/// <summary>
		/// 显示草图
		/// </summary>
		private void vDisplayActiveX()
		{
			// With nHouseID present, the sketch gets only the first ID of a comma-separated list
			// while the flow control page gets the whole list. With only nPrecedencyContractID,
			// just the sketch is shown, with HouseID=0. With neither, both labels keep their
			// earlier text.
			int nHouseID = 0;
			string sHouseID = "0";
			int nPrecedencyContractID = 0;
			if(Request.Params["nHouseID"] != null)
			{
				sHouseID = Request.Params["nHouseID"].ToString();
				string []tmpValues = sHouseID.Split(',');
				nHouseID = int.Parse(tmpValues[0].ToString());
				string sActiveXUrl = "";
				string sFlowControl;
				if(Request.Params["nPrecedencyContractID"] != null )
				{
					// Parsing first means a non-integer contract ID throws before any URL is
					// built.
					nPrecedencyContractID = int.Parse(Request.Params["nPrecedencyContractID"]);	
					sActiveXUrl 
						= "..\\Sales\\ActiveX.aspx?nControlID=22&HouseID="+nHouseID+"&nPrecedencyContractID="+nPrecedencyContractID;
					sFlowControl = "HouseRentflowcontrol.aspx?HouseID="+sHouseID+"&nPrecedencyContractID="+Request.Params["nPrecedencyContractID"].ToString();
				}
				else
				{
					sFlowControl = "HouseRentflowcontrol.aspx?HouseID="+sHouseID;
					sActiveXUrl = "..\\Sales\\ActiveX.aspx?nControlID=22&HouseID="+ nHouseID;
				}
				// The flow control URL is HTML-encoded because it carries the raw nHouseID text;
				// the sketch URL carries only parsed integers.
				lblShowFlowControl.Text = "<IFRAME id=\"showflowcontrol\" name=\"showflowcontrol\" src=\"" + HttpUtility.HtmlEncode(sFlowControl) + "\" width=412 height=413 scrolling=no frameborder=0></IFRAME>";
				lblActiveX.Text = "<IFRAME id = \"ActiveX\" name=\"ActiveX\" src=\"" + sActiveXUrl + "\"  width = 375 height = 350 scrolling=no frameborder=0></IFRAME>";
			}
			else if(Request.Params["nPrecedencyContractID"] != null)
			{
				nPrecedencyContractID = int.Parse(Request.Params["nPrecedencyContractID"]);
				string sActiveXUrl 
					= "..\\Sales\\ActiveX.aspx?nControlID=22&HouseID="+nHouseID+"&nPrecedencyContractID="+nPrecedencyContractID;
				lblActiveX.Text = "<IFRAME id = \"ActiveX\" name=\"ActiveX\" src=\"" + sActiveXUrl + "\"  width = 375 height = 350 scrolling=no frameborder=0></IFRAME>";
			}
		}
		#endregion

		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			base.OnInit(e);
			CALDETEC_PageInit(this);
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

		#region 项目类
		/// <summary>
		/// 项目下拉菜单绑定
		/// </summary>
		private void vDdlProjectBind(int  nCompanyID)
		{
			// Lists projects whose nCompanyID equals the given ID, with the project ID as item
			// value and the name as text.
			string[] columns = { "nProjectID","sProjectName" } ; 
			string[] parm = {"nCompanyID"  } ;
			string[] value = {"="+nCompanyID.ToString()};

			RealtyProjectsDB tmpdbProj = new RealtyProjectsDB();
			RealtyProjectsDetail[] projectDetails = tmpdbProj.GetRealtyProjectsInfo(columns,parm,value);

			TraceDebug.nWriteLog(0,"销售指引(房间资料页面层)","ddlProjectBind","sQueryContent="+columns+", sParamName="+parm+", sParamValue="+value); 
			//dt 查询结果
			DataTable dt = ArraryToDataTable.rConvertArraryToDataTable(projectDetails,typeof(RealtyProjectsDetail));
			int nRowsCounts = dt.Rows.Count;

			if(nRowsCounts > 0)
			{
				ddlProject.DataValueField = "nProjectID";
				ddlProject.DataTextField = "sProjectName";
				ddlProject.DataSource = dt;
				ddlProject.DataBind();
			}
			else
			{
				// An empty result leaves one disabled placeholder with value -1, so later requests
				// stop reading the drop-down.
				ddlProject.Items.Clear();
				ddlProject.Items.Add("没有项目");
				ddlProject.Items[0].Value = "-1";
				ddlProject.Enabled = false;
			}

		}
		/// <summary>
		/// 项目下拉菜单被选中项
		/// </summary>
		private void vDdlSelected(int nProjectID)
		{
			//存在项目选择
			if(nProjectID > 0)
			{
				// Matches by item value; when no item matches, the default selection stays.
				for(int i = 0; i < ddlProject.Items.Count ; i ++)
				{
					if(nProjectID.ToString() == ddlProject.Items[i].Value)
					{
						ddlProject.Items[i].Selected = true;
						break;
					}
				}
			}
		}
		#endregion

		#region 事件类
		private void ddlProject_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Ignored while the drop-down is locked to a single project or shows the placeholder.
			if(!ddlProject.Enabled)
			{
				return;
			}
			// Page_Load has already stored the same value on this postback, so this write repeats
			// it.
			int nProjectID = int.Parse(ddlProject.SelectedItem.Value);
			Session["nProjectID"] = nProjectID;
		}
		#endregion

	}
}
