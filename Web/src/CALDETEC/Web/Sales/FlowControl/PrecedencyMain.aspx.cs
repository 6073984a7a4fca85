/*
 * Builds a colour legend of sale statuses and frames for one house's precedency control. Page_Load
 * does its work only on the first request. It resolves the project id and shows the project name.
 * It then asks SaleStatusDB for four status records (ids 1, 5, 2, 7) and turns each record's
 * background colour into a one-cell row in its own legend table. Finally it writes IFRAME markup
 * into two labels: a PrecedencyControl.aspx frame only when nHouseID is in the request, and always
 * an ActiveX.aspx frame, with HouseID appended when it is known.
 */
namespace CALDETEC.Web.Sales.FlowControl
{
	using System;
	using System.Drawing;
	using Web;
	using CALDETEC.Web.Sales.FlowControl;
	using Common;
	using Common.Data;
	using DataAccess;
	using BusinessRules;
	using System.Web.UI;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;	
	using System.Resources;

	/// <summary>
	/// 楼盘销售状态说明
	/// </summary>
	public class PrecedencyMain : PageBase
	{
		protected System.Web.UI.WebControls.Label lblProjectName;
		protected System.Web.UI.WebControls.Label txtPrecedency;
		protected System.Web.UI.WebControls.TextBox txtCustomerID;
		protected System.Web.UI.WebControls.TextBox txtHouseID;
		protected System.Web.UI.WebControls.Table tblLockColor;
		protected System.Web.UI.WebControls.Table tblHoldColor;
		protected System.Web.UI.WebControls.Table tblSaleColor;
		protected System.Web.UI.WebControls.Table tblMoveInTransactColor;
		protected System.Web.UI.WebControls.Label lblActiveX;

		private void Page_Load(object sender, System.EventArgs e)
		{		                          
			if (!Page.IsPostBack)
			{
				// Both ids start at 0, and that value is used when neither the query string nor
				// the session supplies one.
				int nHouseID =0;
				string strWebControlInfo;
				int nProjectID=0;

				// Session is read after the query string, so a session nProjectID overrides the
				// URL value. int.Parse throws on a non-numeric value from either source.
				if (Request.Params["nProjectID"]!=null)
					nProjectID=int.Parse(Request.Params["nProjectID"].ToString());
				if (Session["nProjectID"]!=null)
					nProjectID=int.Parse(Session["nProjectID"].ToString());

				RealtyProjectsDetail objRealtyProjectsDetail;
				RealtyProjectsDB objRealtyProjectsDB = new RealtyProjectsDB();
				// With no id supplied, the project lookup runs for project 0.
				objRealtyProjectsDetail = objRealtyProjectsDB.GetRealtyProjectsInfo(nProjectID);
				lblProjectName.Text=objRealtyProjectsDetail.sProjectName;

        // Each block below repeats one pattern for a different status id and legend table. A block
        // whose status record is null adds no row, so its legend table stays empty.
        int nStatusID=0;
				SaleStatusDetail objSaleStatusDetail = new SaleStatusDetail();
				SaleStatusDB objSaleStatusDB = new SaleStatusDB();
				//可售
				if(true)
				{
					nStatusID=1;
					objSaleStatusDetail=objSaleStatusDB.GetSaleStatusInfo(nStatusID);
					if(objSaleStatusDetail!=null)
					{
						string sBackGroupColor;
						sBackGroupColor=objSaleStatusDetail.sBackGroundColor;
						TableRow objTableRow = new TableRow();
						TableCell objTableCell = new TableCell();
						objTableCell.Height = 16;
						objTableCell.Width = 50;
						
						objTableCell.HorizontalAlign = HorizontalAlign.Center;
						objTableCell.VerticalAlign = VerticalAlign.Middle;
						// The colour is set on the row, and the single cell shows it. The stored
						// sBackGroundColor is read as a colour name through Color.FromName.
						objTableRow.BackColor = Color.FromName(sBackGroupColor);
						objTableCell.Text = "可 售";
						objTableRow.Controls.Add(objTableCell);
						tblSaleColor.Rows.Add(objTableRow);
					}
				}


				//保留
				if(true)
				{
					// Status ids and target tables are paired by hand. For example, id 5 fills
					// tblHoldColor, so changing one block's id moves that colour into a different
					// legend table.
					nStatusID=5;
					objSaleStatusDetail=objSaleStatusDB.GetSaleStatusInfo(nStatusID);
					if(objSaleStatusDetail!=null)
					{
						string sBackGroupColor;
						sBackGroupColor=objSaleStatusDetail.sBackGroundColor;
						TableRow objTableRow = new TableRow();
						TableCell objTableCell = new TableCell();
						objTableCell.Height = 16;
						objTableCell.Width = 50;

						objTableRow.BackColor = Color.FromName(sBackGroupColor);
						objTableCell.Text = "保 留";
						objTableCell.HorizontalAlign = HorizontalAlign.Center;
						objTableCell.VerticalAlign = VerticalAlign.Middle;
						objTableRow.Controls.Add(objTableCell);
						tblHoldColor.Rows.Add(objTableRow);
					}
				}

				//锁定
				if(true)
				{
					nStatusID=2;
					objSaleStatusDetail=objSaleStatusDB.GetSaleStatusInfo(nStatusID);
					if(objSaleStatusDetail!=null)
					{
						string sBackGroupColor;
						sBackGroupColor=objSaleStatusDetail.sBackGroundColor;
						TableRow objTableRow = new TableRow();
						TableCell objTableCell = new TableCell();
						objTableCell.Height = 16;
						objTableCell.Width = 50;

						objTableRow.BackColor = Color.FromName(sBackGroupColor);
						objTableCell.Text = "锁 定";
						objTableCell.HorizontalAlign = HorizontalAlign.Center;
						objTableCell.VerticalAlign = VerticalAlign.Middle;
						objTableRow.Controls.Add(objTableCell);
						tblLockColor.Rows.Add(objTableRow);
					}
				}

				//签约
				if(true)
				{
					// Status 7, captioned 签 约, fills tblMoveInTransactColor.
					nStatusID=7;
					objSaleStatusDetail=objSaleStatusDB.GetSaleStatusInfo(nStatusID);
					if(objSaleStatusDetail!=null)
					{
						string sBackGroupColor;
						sBackGroupColor=objSaleStatusDetail.sBackGroundColor;
						TableRow objTableRow = new TableRow();
						TableCell objTableCell = new TableCell();
						objTableCell.Height = 16;
						objTableCell.Width = 50;

						objTableRow.BackColor = Color.FromName(sBackGroupColor);
						objTableCell.Text = "签 约";
						objTableCell.HorizontalAlign = HorizontalAlign.Center;
						objTableCell.VerticalAlign = VerticalAlign.Middle;
						objTableRow.Controls.Add(objTableCell);
						tblMoveInTransactColor.Rows.Add(objTableRow);
					}
				}

				// The house id comes only from the query string; unlike the project id, it has no
				// session fallback.
				if (Request.Params["nHouseID"]!=null)
				{
					nHouseID = int.Parse(Request.Params["nHouseID"].ToString());

					txtHouseID.Text = nHouseID.ToString();

					// Both frame URLs are built from the parsed integer, so the id has passed
					// int.Parse before it reaches the markup.
					string Url = "../FlowControl/PrecedencyControl.aspx?HouseID=" + nHouseID.ToString()+"";
                    strWebControlInfo = "../ActiveX.aspx?nControlID=1&HouseID="+nHouseID.ToString();

					// A Label writes its Text into the page without encoding, so this string
					// becomes a real frame. The house frame fills its container, while the ActiveX
					// frame has a fixed 375 by 350 size.
					txtPrecedency.Text="<IFRAME id=\"showflowcontrol\" name=\"PrecedencyControl\" src=\"" + Url+ "\" width=100% height=100% scrolling=no frameborder=0></IFRAME>";
					lblActiveX.Text="<IFRAME id = \"ActiveX\" name=\"ActiveX\" src=\"" + strWebControlInfo+ "\"  width = 375 height = 350 scrolling=no frameborder=0></IFRAME>";
				}
				else
				{
                    // Without a house id only the ActiveX frame is written, and txtPrecedency
                    // keeps whatever text the markup gave it.
                    strWebControlInfo = "../ActiveX.aspx?nControlID=1";
					lblActiveX.Text="<IFRAME id = \"ActiveX\" name=\"ActiveX\" src=\"" + strWebControlInfo+ "\"  width = 375 height = 350 scrolling=no frameborder=0></IFRAME>";
				}		
			}
		}
		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			// InitializeComponent runs first so the Load handler is attached before base.OnInit.
			// CALDETEC_PageInit is then called with this page.
			base.OnInit(e);
			CALDETEC_PageInit(this);
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion
	}
}
