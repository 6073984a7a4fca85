/*
 * Shows a parking spot page made of a project name, a colour legend of four sale statuses and, on
 * a first request that carries nParkingID, two iframes. The iframes point at the flow control page
 * and the ActiveX page for that parking item. Legend colours are background colour names read
 * through SaleStatusDB. A helper pair turns a marker-plus-six-hex-digit string into a Color. Two
 * handlers either replace the ActiveX iframe with a view that has no parking id or write a script
 * that opens a colour detail window.
 */
using System;
using System.Drawing;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using CALDETEC.Common.Data;
using CALDETEC.DataAccess;
using CALDETEC.BusinessRules;
using CALDETEC.Web;

namespace Web.Sales.Parking
{
	/// <summary>
	/// Parkingspot 的摘要说明。
	/// </summary>
	public class ParkingSpot : CALDETEC.Web.PageBase 
	{	
		protected System.Web.UI.WebControls.Label lblProjectName;
		protected System.Web.UI.WebControls.Table tblSaleColor;
		protected System.Web.UI.WebControls.Table tblHoldColor;
		protected System.Web.UI.WebControls.Table tblLockColor;
		protected System.Web.UI.WebControls.Table tblMoveInTransactColor;
		/// <summary>
		/// Set only on a first request that has nParkingID; otherwise it stays 0.
		/// </summary>
		int nParkingID;
		protected System.Web.UI.WebControls.Label lblShowFlowControl;
		protected System.Web.UI.WebControls.Label lblActiveX;

		
		/// <summary>
		/// Runs on every request, postbacks included, so the legend rows are rebuilt each time;
		/// Table rows added in code are not restored from view state.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			int nProjectID = 0;
			SaleStatusDetail riSaleStatusInfo = new SaleStatusDetail();
			SaleStatusDB db = new SaleStatusDB ();			

			// Throws when the session holds no nProjectID, because ToString is called on the
			// session value.
			nProjectID = int.Parse(Session["nProjectID"].ToString());
			RealtyProjectsDetail rcProjectInfo = new RealtyProjectsDetail();
			rcProjectInfo = new RealtyProjectsDB().GetRealtyProjectsInfo(nProjectID);
			if (rcProjectInfo!=null)
				this.lblProjectName.Text = rcProjectInfo.sProjectName;
	
			int nStatusID = 0;//房屋状态，根据状态得到搏彩色
			
			// Each block looks up one status id and, only when a row comes back, adds a single
			// centred 50 by 16 cell whose row is coloured with Color.FromName of the stored colour
			// name; a missing status leaves its legend table empty.
			nStatusID=1;
			//可售颜色
			riSaleStatusInfo = db.GetSaleStatusInfo(nStatusID);
			string scolor;
			if (riSaleStatusInfo != null)
			{
				scolor = riSaleStatusInfo.sBackGroundColor;						
				TableRow tTR1 = new TableRow();
				TableCell tTC1 = new TableCell();
				tTC1.Height =16;
				tTC1.Width =50;
				tTC1.HorizontalAlign = HorizontalAlign.Center;
				tTC1.VerticalAlign = VerticalAlign.Middle;
				tTR1.BackColor = System.Drawing.Color.FromName(scolor);
				
				tTC1.Text="可 售";
				tTR1.Controls.Add(tTC1);
				this.tblSaleColor.Rows.Add(tTR1);
			}
			
			//保留
			nStatusID=5;
			riSaleStatusInfo = db.GetSaleStatusInfo(nStatusID);
			if (riSaleStatusInfo != null)
			{
				scolor = riSaleStatusInfo.sBackGroundColor;						
				TableRow tTR1 = new TableRow();
				TableCell tTC1 = new TableCell();
				tTC1.Height =16;
				tTC1.Width =50;
				tTR1.BackColor = System.Drawing.Color.FromName(scolor);
				tTC1.Text="保 留";
				tTC1.HorizontalAlign = HorizontalAlign.Center;
				tTC1.VerticalAlign = VerticalAlign.Middle;
				tTR1.Controls.Add(tTC1);
				this.tblHoldColor.Rows.Add(tTR1);
			}
			
			//锁定
			nStatusID=2;
			riSaleStatusInfo = db.GetSaleStatusInfo(nStatusID);
			if (riSaleStatusInfo != null)
			{
				scolor = riSaleStatusInfo.sBackGroundColor;						
				TableRow tTR1 = new TableRow();
				TableCell tTC1 = new TableCell();
				tTC1.Height =16;
				tTC1.Width =50;
				tTR1.BackColor = System.Drawing.Color.FromName(scolor);
				tTC1.Text="锁 定";
				tTC1.HorizontalAlign = HorizontalAlign.Center;
				tTC1.VerticalAlign = VerticalAlign.Middle;
				tTR1.Controls.Add(tTC1);
				this.tblLockColor.Rows.Add(tTR1);
			}
			

			//人住登记
			nStatusID=7;
			riSaleStatusInfo = db.GetSaleStatusInfo(nStatusID);
			if (riSaleStatusInfo != null)
			{
				scolor = riSaleStatusInfo.sBackGroundColor;						
				TableRow tTR1 = new TableRow();
				TableCell tTC1 = new TableCell();
				tTC1.Height =16;
				tTC1.Width =50;
				tTR1.BackColor = System.Drawing.Color.FromName(scolor);
				tTC1.Text="签 约";
				tTC1.HorizontalAlign = HorizontalAlign.Center;
				tTC1.VerticalAlign = VerticalAlign.Middle;
				tTR1.Controls.Add(tTC1);
				this.tblMoveInTransactColor.Rows.Add(tTR1);
			}

			// The iframes are built only on the first request and only when nParkingID is present;
			// int.Parse throws if that value is not a number.
			if ((!Page.IsPostBack) && (Request.Params["nParkingID"]!= null))
			{
                nParkingID = int.Parse(Request.Params["nParkingID"].ToString());
				string strDivshowflow = "Parkingflowcontrol.aspx?nParkingID="+ nParkingID;
				// nControlID=15 is passed on to the ActiveX page as given.
				string strDivshowactivex = "../ParkingActiveX.aspx?nParkingID=" + nParkingID + "&nControlID=15";

				this.lblActiveX.Text  = "<IFRAME id = \"ActiveX\" name=\"ActiveX\" src=\"" + strDivshowactivex +"\"  width = 375 height = 350 scrolling=no frameborder=0></IFRAME>";
				this.lblShowFlowControl.Text = "<IFRAME id=\"Parkingflowcontrol\" name=\"Parkingflowcontrol\" src=\"" + strDivshowflow + "\" width=412 height=413 scrolling=no frameborder=0></IFRAME>";
			}
		}
		
		/// <summary>
		/// 得到RGB颜色
		/// </summary>
		/// <param name="strColor"></param>
		/// <returns></returns>
		private System.Drawing.Color GetColor(string strColor)
		{           
			
			// Reads the six characters after the first one as hex pairs for red, green and blue;
			// ToCharArray throws if the string is shorter than seven characters.
			int nR = 0 , nG = 0 , nB = 0 ;
			char ch1 , ch2;
			
			char[] aryTemp = new char[6];
			aryTemp = strColor.ToCharArray(1, 6);
			ch1 = aryTemp[0];
			ch2 = aryTemp[1];
			// Each channel is high digit times 16 plus low digit; for "#1A2B3C" this gives R =
			// 1*16+10 = 26, G = 2*16+11 = 43, B = 3*16+12 = 60.
			nR = GetChangeColor(ch1)*16 + GetChangeColor(ch2);
			
			ch1 = aryTemp[2];
			ch2 = aryTemp[3];
			nG = GetChangeColor(ch1)*16  + GetChangeColor(ch2);
			
			ch1 = aryTemp[4];
			ch2 = aryTemp[5];
			nB = GetChangeColor(ch1)*16  + GetChangeColor(ch2);
			
			return System.Drawing.Color.FromArgb (nR,  nG,  nB);
		}
		
		/// <summary>
		/// Maps one uppercase hex digit to 0 through 15; lowercase letters and any other character
		/// fall to the default and count as 0, so "#ff0000" yields black.
		/// </summary>
		private int GetChangeColor(char chColorValue)
		{
			int nValue = 0;

			switch(chColorValue)
			{
				case '0':
					nValue = 0 ;
					break;
				case '1':
					nValue = 1 ;
					break;
				case '2':
					nValue = 2 ;
					break;
				case '3':
					nValue = 3 ;
					break;
				case '4':
					nValue = 4 ;
					break;
				case '5':
					nValue = 5 ;
					break;
				case '6':
					nValue = 6 ;
					break;
				case '7':
					nValue = 7 ;
					break;
				case '8':
					nValue = 8 ;
					break;
				case '9':
					nValue = 9 ;
					break;
				case 'A':
					nValue = 10 ;
					break;
				case 'B':
					nValue = 11 ;
					break;
				case 'C':
					nValue = 12 ;
					break;
				case 'D':
					nValue = 13 ;
					break;
				case 'E':
					nValue = 14 ;
					break;
				case 'F':
					nValue = 15 ;
					break;
				default:
					nValue = 0 ;
					break;
			}
			return nValue;
		}
		#region Web Form 设计器生成的代码
		/// <summary>
		/// Handlers are wired before base.OnInit runs, and CALDETEC_PageInit is called after it.
		/// </summary>
		override protected void OnInit(EventArgs e)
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
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		/// <summary>
		/// Points the ActiveX iframe at ParkingActiveX.aspx with nType=1 and no parking id,
		/// replacing any earlier iframe markup in the label.
		/// </summary>
		private void ImgBtnProject_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			string strDivshowactivex = "../ParkingActiveX.aspx?nType=1" ;

			this.lblActiveX.Text  = "<IFRAME id = \"ActiveX\" name=\"ActiveX\" src=\"" + strDivshowactivex +"\"  width = 375 height = 350 scrolling=no frameborder=0></IFRAME>";
		}

		/// <summary>
		/// Writes a script block straight into the response, ahead of the rendered page markup,
		/// that opens ColorDetail.aspx in a 400 by 200 window.
		/// </summary>
		private void LinkButton1_Click(object sender, System.EventArgs e)
		{
			string strBody;
			strBody = "<script language=JavaScript>";
			strBody+="window.open ('../ColorDetail.aspx', 'newwindow','width=400,height=200') ";
			strBody+="</script>";
			Response.Write(strBody);
		}
	}
}
