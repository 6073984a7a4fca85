/*
 * Hosts the sales control screen: a project drop-down, colour legends for four sale statuses,
 * frames for a house's flow control and floor plan, and a customer-name search. Page_Load reads
 * the project and company from the session, binds the drop-down on the first request and keeps the
 * chosen project in the session. The frames are rebuilt only on the first request, or when the
 * project differs from the one stored in txtOldProjectID. The search either reports no match,
 * reloads this page for the single matching house, or opens SeleCustomer when several match.
 */
using System;
using System.Data;
using System.Drawing;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Microsoft.Web.UI.WebControls;
using CALDETEC.DataAccess;
using CALDETEC.Common.Data;
using CALDETEC.Common.Constant;
using CALDETEC.BusinessRules.RS;

namespace Web.Sales
{
	/// <summary>
	/// VelvaRia 的摘要说明。
	/// </summary>
	public class VelvaRia : CALDETEC.Web.PageBase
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
		protected System.Web.UI.WebControls.TextBox txtCustomerName;
		protected System.Web.UI.WebControls.Label lblCustomer;
		protected System.Web.UI.WebControls.ImageButton ibtSearch;
		protected System.Web.UI.HtmlControls.HtmlGenericControl divInside;
	
		#region Web 窗体设计器生成的代码
		protected override void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			base.OnInit(e);
			this.CALDETEC_PageInit(this);
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
			this.ddlProject.SelectedIndexChanged += new System.EventHandler(this.ddlProject_SelectedIndexChanged);
			this.ibtSearch.Click += new System.Web.UI.ImageClickEventHandler(this.ibtSearch_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		
		#endregion
		
		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			int	nProjectID = 0;
			int	nCompanyID = 0;
			SaleStatusDetail saleStatus=new SaleStatusDetail();
			SaleStatusDB saleStatusDB=new SaleStatusDB();

			// Both session values are parsed directly, so each must be present before this page
			// loads.
			nProjectID = int.Parse(Session["nProjectID"].ToString());
			nCompanyID = int.Parse(Session["nCompanyID"].ToString());
			
			if (!IsPostBack)
			{
				vDdlProjectBind(nCompanyID);	
				if (nProjectID > 0)
				{
					// txtCompanyFlag records where the project came from: the session ("0") or the
					// drop-down's first item ("1"). Later requests use it to decide whether the
					// drop-down drives the session.
					txtCompanyFlag.Text = "0";
					vDdlSelected(nProjectID);				
					// Only the listed role values may change the project; every other role gets a
					// disabled drop-down.
					if(Session["nSystemRole"].ToString()=="5"
						||Session["nSystemRole"].ToString()=="6"
						||Session["nSystemRole"].ToString()=="7"
						||Session["nSystemRole"].ToString()=="8"
						||Session["nSystemRole"].ToString()=="9"
						||Session["nSystemRole"].ToString()=="12"
						||Session["nSystemRole"].ToString()=="13"
						||Session["nSystemRole"].ToString()=="14"
						||Session["nSystemRole"].ToString()=="15")
						ddlProject.Enabled=true;
					else
						ddlProject.Enabled=false;
				}
				else
				{
					txtCompanyFlag.Text = "1";
					// With no project in the session, the first item bound by vDdlProjectBind
					// becomes the project. That item's value is -1 when the company has no
					// projects.
					nProjectID = int.Parse(ddlProject.SelectedItem.Value);
					Session["nProjectID"] = nProjectID;
				}
				txtOldProjectID.Text = nProjectID.ToString();
			}
			// On postbacks in drop-down mode, the selection is copied to the session before the
			// frame check below compares it with txtOldProjectID.
			if (txtCompanyFlag.Text == "1" && ddlProject.Enabled)
			{
				nProjectID = int.Parse(ddlProject.SelectedItem.Value);
				Session["nProjectID"] = nProjectID;
			}
             

			//--------显示暂定，保留，锁定所代表的颜色-----------------
			int		nID=0;
			
			// Each of the four blocks below builds a one-cell legend row whose background is that
			// status's colour from SaleStatusDB. A status with no record leaves its table empty.
			// Color.FromName reads the stored colour as a colour name.
			nID=(int)SaleStatus.Available;
			saleStatus=saleStatusDB.GetSaleStatusInfo(nID);
			if(saleStatus != null )
			{
				string sColor=saleStatus.sBackGroundColor;
				TableRow row=new TableRow();
				TableCell cell=new TableCell(); 
				cell.Height = Unit.Pixel(16);
				cell.Width = Unit.Pixel(50);
				cell.HorizontalAlign = HorizontalAlign.Center;
				cell.VerticalAlign = VerticalAlign.Middle;
				// The colour is set on the row, not the cell, so the whole row shows it.
				row.BackColor = Color.FromName(sColor);
				cell.Text="可 售";
				row.Controls.Add(cell);
				tblSaleColor.Rows.Add(row);
			}

			nID=(int)SaleStatus.Hold;  
			saleStatus=saleStatusDB.GetSaleStatusInfo(nID);
			if(saleStatus != null)
			{
				string sColor=saleStatus.sBackGroundColor;
				TableRow row=new TableRow();
				TableCell cell=new TableCell(); 
				cell.Height = Unit.Pixel(16);
				cell.Width = Unit.Pixel(50);
				row.BackColor = Color.FromName(sColor);
				cell.Text="保 留";
				cell.HorizontalAlign = HorizontalAlign.Center;
				cell.VerticalAlign = VerticalAlign.Middle;
				row.Controls.Add(cell);
				tblHoldColor.Rows.Add(row);
			}
			
			nID=(int)SaleStatus.Locked;
			saleStatus=saleStatusDB.GetSaleStatusInfo(nID);
			if(saleStatus != null)
			{
				string sColor=saleStatus.sBackGroundColor;
				TableRow row=new TableRow();
				TableCell cell=new TableCell(); 
				cell.Height = Unit.Pixel(16);
				cell.Width = Unit.Pixel(50);
				row.BackColor = Color.FromName(sColor);
				cell.Text="锁 定";
				cell.HorizontalAlign = HorizontalAlign.Center;
				cell.VerticalAlign = VerticalAlign.Middle;
				row.Controls.Add(cell);
				tblLockColor.Rows.Add(row);
			}

			nID=(int)SaleStatus.Sign;
			saleStatus=saleStatusDB.GetSaleStatusInfo(nID);
			if(saleStatus!=null)
			{
				string sColor=saleStatus.sBackGroundColor;
				TableRow row=new TableRow();
				TableCell cell=new TableCell(); 
				cell.Height = Unit.Pixel(16);
				cell.Width = Unit.Pixel(50);
				row.BackColor = Color.FromName(sColor);
				cell.Text="签 约";
				cell.HorizontalAlign = HorizontalAlign.Center;
				cell.VerticalAlign = VerticalAlign.Middle;
				row.Controls.Add(cell);
				tblMoveInTransactColor.Rows.Add(row);
			}
			//----------------------------------------------------------

			int nOldProjectID = int.Parse(txtOldProjectID.Text);
			// Example: txtOldProjectID holds 3 and the drop-down now gives 5, so the frames are
			// rebuilt and 5 is stored. A postback that keeps project 3 does not call
			// vDisplayActiveX.
			if (!IsPostBack || nProjectID != nOldProjectID)
			{
				vDisplayActiveX();
				txtOldProjectID.Text = nProjectID.ToString();
			}
		}

		private void vDisplayActiveX()
		{
			int nOldHouseID=0;
			int nNewHouseID=0;
			string sFlowControlUrl;
			string sActiveXUrl;
			
			// A house ID in the query string fills both frames, and an nPrecedencyContractID given
			// with it is passed to each. Example: nHouseID=12 and nPrecedencyContractID=4 give
			// "ActiveX.aspx?HouseID=12&nPrecedencyContractID=4".
			if (Request.Params["nHouseID"] != null)
			{
				nNewHouseID = int.Parse(Request.Params["nHouseID"].ToString());				
				if (Request.Params["nPrecedencyContractID"] != null)    
				{
					nOldHouseID=int.Parse(Request.Params["nPrecedencyContractID"]);
					sActiveXUrl ="ActiveX.aspx?HouseID="+nNewHouseID.ToString()+"&nPrecedencyContractID="+nOldHouseID.ToString();
					sFlowControlUrl="flowcontrol.aspx?HouseID="+nNewHouseID.ToString()+"&nPrecedencyContractID="+Request.Params["nPrecedencyContractID"].ToString();
				}
				else
				{
					sFlowControlUrl="flowcontrol.aspx?HouseID="+nNewHouseID.ToString();
					sActiveXUrl ="ActiveX.aspx?HouseID="+nNewHouseID.ToString();
				}
				lblShowFlowControl.Text="<IFRAME id=\"showflowcontrol\" name=\"showflowcontrol\" src=\""+sFlowControlUrl+"\" width=412 height=413 scrolling=no frameborder=0></IFRAME>";
				lblActiveX.Text="<IFRAME id = \"ActiveX\" name=\"ActiveX\" src=\""+sActiveXUrl+"\"  width = 375 height = 350 scrolling=no frameborder=0></IFRAME>";
			}
			//由签约调回销控界面，只有楼层和房屋勾线图
			else if (Request.Params["nPrecedencyContractID"] != null)
			{
				// No house ID was given here, so nNewHouseID stays 0 in the URL. Only the
				// floor-plan frame is written; the flow-control label is not set.
				nOldHouseID=int.Parse(Request.Params["nPrecedencyContractID"]);
				sActiveXUrl ="ActiveX.aspx?HouseID="+nNewHouseID.ToString()+"&nPrecedencyContractID="+nOldHouseID.ToString();
				lblActiveX.Text="<IFRAME id = \"ActiveX\" name=\"ActiveX\" src=\""+sActiveXUrl+"\"  width = 375 height = 350 scrolling=no frameborder=0></IFRAME>";
			}
		}

		private void vDdlProjectBind(int nCompanyID)
		{
			int iRoleID = int.Parse(Session["nRoleID"].ToString());
			RealtyProjectsDB objRealtyProjectsDB = new RealtyProjectsDB();
			// GetProjects takes the company and the role. An empty result leaves a single
			// placeholder item with value -1 and disables the list.
			DataTable oTable = objRealtyProjectsDB.GetProjects(nCompanyID,iRoleID);
			if (oTable.Rows.Count > 0)
			{
				ddlProject.DataValueField = "ProjectID";
				ddlProject.DataTextField = "ProjectName";
				ddlProject.DataSource = oTable;
				ddlProject.DataBind();
			}
			else 
			{
				ddlProject.Items.Clear();
				ddlProject.Items.Add("没有项目");
				ddlProject.Items[0].Value="-1";
				ddlProject.Enabled = false;
			}
		}

		private void vDdlSelected(int nProjectID)
		{
			if (nProjectID > 0)
			{
				// Items are matched by their value as text. If no item matches, the drop-down
				// keeps its default selection.
				for (int i=0; i<ddlProject.Items.Count; i++)
				{
					if (nProjectID.ToString() == (ddlProject.Items[i]).Value)
					{
						(ddlProject.Items[i]).Selected = true;
						break;
					}
				}
			}
		}

		private void ddlProject_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// A disabled list never changes the session project, even when a postback arrives.
			if(!ddlProject.Enabled)
			{
				return;
			}
			int nProjectID = int.Parse(ddlProject.SelectedItem.Value);
			Session["nProjectID"] = nProjectID;

		}

		private void ibtSearch_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			string	sCustomerName=txtCustomerName.Text; 
			int		nProjectID=0;
			try
			{
				nProjectID = int.Parse(Session["nProjectID"].ToString());
			}
			catch{}

			// An empty search box does nothing. The filter matches the one SeleCustomer builds, so
			// both pages agree on what counts as a match.
			if(sCustomerName!="")
			{
				ContractsDB ContractsDB=new ContractsDB();
				string[] sArQuery=new string[]{"*"};
				string[] sArField=new string[]{"sCustomerName","nProjectID","nActivityStatus"};
				string[] sArValue=new string[]{"like '%"+sCustomerName.Replace("'","''")+"%'",
												  "="+nProjectID.ToString(),
												  "="+((int)ActivityStatus.Effective).ToString()}; 
				ContractsDetail[] contract=ContractsDB.GetContractsInfo(sArQuery,sArField,sArValue);
				// A null result means no match. Exactly one contract reloads this page with its
				// house, which vDisplayActiveX then shows. More than one hands the encoded name to
				// SeleCustomer so the user can choose.
				if (contract==null) 
					Response.Write("<script language= javascript>alert('系统提示：无法定位到该用户');</script>");
				else if (contract.Length==1) 
					Response.Redirect("../Sales/VelvaRia.aspx?nHouseID="+contract[0].nHouseID.ToString());
				else 
					Response.Redirect("../Sales/SeleCustomer.aspx?sPageCode=VelvaRia&sCustomerName="+Server.UrlEncode(sCustomerName.ToString()));
				}						
		}


	
	}
}
