/*
 * Draws monthly sales and average sales as two curves on a small JPEG and writes the image into
 * the HTTP response. Page_Load resolves the project, operator, start date and sampling point from
 * request parameters, session entries or defaults, then calls GetSaleForecastInfo. That method
 * loads the monthly balance rows for a six-month span, takes the highest sales or average amount
 * as the peak, and scales every row into pixel coordinates. drawSaleAnalyzeCurve receives those
 * points and the month labels, paints axes, ticks, labels and curves on a 210 by 150 bitmap, and
 * saves it to the output stream.
 */
namespace CALDETEC.Web.SaleAnalysis
{
	using System;
	using System.Drawing;
	using System.Drawing.Imaging;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using CALDETEC.Common.Debug;
	using CALDETEC.Common.Data;
	using CALDETEC.DataAccess;

	/// <summary>
	///		DrawSalseCurve 的摘要说明。
	/// </summary>
	public class DrawSalseCurve : System.Web.UI.Page
	{
		/// <summary>
		/// The project and operator ids are taken from Request.Params if non-blank, else from
		/// Session["nProjectID"] and Session["nUserID"]. A missing session entry makes ToString
		/// throw, and non-numeric text makes int.Parse throw.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)			//本页面输入参数是:nProjectID,nOperatorID."
		{		
			int    nProjectID ,nOperatorID;							//工程id， 操作员ID
			DateTime dtStartDate;                                       //当前日期
			int nStatPoint;												//预计销售数据采样时间点（一个月）
			// 在此处放置用户代码以初始化页面
			if(Request.Params["nProjectID"] != null && Request.Params["nProjectID"].Trim() != "")
				nProjectID = int.Parse(Request.Params["nProjectID"].ToString());
			else
				nProjectID = int.Parse(Session["nProjectID"].ToString());

			if(Request.Params["nOperatorID"] != null && Request.Params["nOperatorID"].Trim() != "")
				nOperatorID = int.Parse(Request.Params["nOperatorID"].ToString());
			else
				nOperatorID = int.Parse(Session["nUserID"].ToString());

			// Without a usable dtStartDate parameter the chart starts today. A supplied value goes
			// through DateTime.Parse, which throws on bad text.
			if(Request.Params["dtStartDate"] != null && Request.Params["dtStartDate"].Trim() != "")
				dtStartDate = DateTime.Parse(Request.Params["dtStartDate"].ToString());
			else
				dtStartDate = DateTime.Today; 

			// Defaults to zero and is only forwarded to rGetSaleMonthBalanceInfo, never used in
			// the drawing.
			if(Request.Params["nStatPoint"] != null && Request.Params["nStatPoint"].Trim() != "")
				nStatPoint = int.Parse(Request.Params["nStatPoint"].ToString());
			else
				nStatPoint =0;

			GetSaleForecastInfo(nProjectID,nOperatorID,dtStartDate,nStatPoint);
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
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		#region 绘制当前日期前六个月销售曲线

		private void GetSaleForecastInfo(int nProjectID,int nOperatorID,DateTime dtStartDate,int nStatPoint)
		{
		    SaleMonthBalanceDetail[] SaleMonthBalanceInfo;
			// Start plus five months gives six monthly points, which is what the six x ticks and
			// 30-pixel spacing are laid out for.
			DateTime	   dtEndDate = dtStartDate.AddMonths(5);
			TraceDebug.nWriteLog(3, "销售分析（画当前日期前六个月销售曲线页面层）", "GetSaleMonthBalanceInfo()绑定当前日期前六个月销售情况：", "*****************************Start");
			TraceDebug.nWriteLog(3, "销售分析（画当前日期前六个月销售曲线况页面层）", "GetSaleMonthBalanceInfo()绑定当前日期前六个月销售情况入口参数^^^^^：", "nProjectID＝"+nProjectID.ToString()+":nOperatorID="+nOperatorID.ToString()+":dtStartDate="+dtStartDate.ToShortDateString()+":dtEndDate"+dtEndDate.ToShortDateString()+"nStatPoint="+nStatPoint.ToString());           
          
			// The row index alone decides the horizontal position, so the data layer's ordering is
			// the chart's ordering.
			SaleMonthBalanceInfo = new SaleMonthBalanceDB().rGetSaleMonthBalanceInfo(nProjectID,nOperatorID,dtStartDate,dtEndDate,nStatPoint);
			
			// A null result becomes a single default row, which keeps the [0] reads below safe.
			// The drawing step then shows only axes, because it needs more than one point.
			if (SaleMonthBalanceInfo == null) 
			{  
				SaleMonthBalanceInfo = new SaleMonthBalanceDetail[1];
				SaleMonthBalanceInfo[0] = new SaleMonthBalanceDetail(); 
			}
			TraceDebug.nWriteLog(3, "销售分析（画当前日期前六个月销售曲线页面层）", "GetSaleMonthBalanceInfo()绑定当前日期前六个月销售情况返回参数：#######",SaleMonthBalanceInfo[0],typeof(SaleMonthBalanceDetail));

			int nLengthSale = SaleMonthBalanceInfo.Length;		//计算数组的长度
			// Seeding with the first sales amount and scanning both amount fields gives one peak
			// for both curves. The minimum is fixed at zero.
			decimal dlMaxValue = SaleMonthBalanceInfo[0].dlSaleAmount;						//最大值

			decimal dlMinValue = 0;															//最小值
			for(int i=0;i<nLengthSale;i++)
			{
				if(dlMaxValue < SaleMonthBalanceInfo[i].dlSaleAmount)
					dlMaxValue = SaleMonthBalanceInfo[i].dlSaleAmount;
                
				if(dlMaxValue < SaleMonthBalanceInfo[i].dlAverageAmount)
					dlMaxValue = SaleMonthBalanceInfo[i].dlAverageAmount;
			}

			Single slZoomRatio;															//显示比例值
			// The ratio makes the peak 100 pixels tall, and the small constant prevents division
			// by zero when everything is zero. For example, a peak of 80000 gives about 0.00125
			// pixels per unit.
			slZoomRatio = Convert.ToSingle(100/(dlMaxValue - dlMinValue+0.00001M));    //显示比例值计算

			string[]      arrMonth      = new string[nLengthSale];
			PointF[] curvePoints1 = new PointF[nLengthSale];//销售金额
			PointF[] curvePoints2 = new PointF[nLengthSale];//平均值
			PointF[] curvePoints3 = new PointF[nLengthSale];//计累计数字计算
																
			string strMonth="";
			for(int i=0;i<nLengthSale;i++)
			{
				// Starts at the y axis (x=40) and steps 30 pixels per row, so rows 0 to 5 sit on
				// the ticks at 40 to 190.
				curvePoints1[i].X = Convert.ToSingle(i*30+40);   //画图显示横坐标计算
				// The baseline is y=125. With an 80000 peak, 40000 maps to 125 - 50 = 75 and the
				// peak maps to 25, the top tick; negative amounts drop below the axis.
				curvePoints1[i].Y = Convert.ToSingle(125 - Convert.ToSingle(SaleMonthBalanceInfo[i].dlSaleAmount-dlMinValue) * slZoomRatio);   //画图显示纵坐标计算

			    // The first four digits of nYearMonth are cut off and the rest is parsed to remove
			    // a leading zero, so a six-digit value ending in 11 gives "11" and one ending in
			    // 07 gives "7". Short values, such as a default zero, become "0".
			    strMonth = SaleMonthBalanceInfo[i].nYearMonth.ToString();
				if (strMonth.Length>4)
				{
					strMonth = strMonth.Substring(4,strMonth.Length-4);
					strMonth = int.Parse(strMonth).ToString();
					arrMonth[i] = strMonth;
				}
				else
					arrMonth[i] = "0";
			}

			// Average amounts use the same x positions and ratio, so the two curves can be
			// compared point for point.
			for(int i=0;i<nLengthSale;i++)
			{
				curvePoints2[i].X = Convert.ToSingle(i*30+40);   //画图显示横坐标计算
				curvePoints2[i].Y = Convert.ToSingle(125 - Convert.ToSingle(SaleMonthBalanceInfo[i].dlAverageAmount-dlMinValue) * slZoomRatio);
			}

			drawSaleAnalyzeCurve(dlMaxValue,dlMinValue,arrMonth,curvePoints1,curvePoints2,curvePoints3);
			TraceDebug.nWriteLog(3, "销售分析（画当前日期前六个月销售曲线页面层）", "GetSaleForecastInfo()绑定当前日期前六个月销售情况：", "*****************************End");   			
		}

		//绘制图形用
		private void drawSaleAnalyzeCurve(decimal saleMaxValue,decimal saleMinValue,string[] ArrMonth,PointF[] curvePoints1,PointF[] curvePoints2,PointF[] curvePoints3)
		{
			// All drawing uses fixed pixel positions on this 210 by 150 bitmap, matching the
			// origin (40,125) assumed when the points were computed.
			System.Drawing.Bitmap image1 = new System.Drawing.Bitmap(210,150);
			Graphics g = Graphics.FromImage(image1);
			g.Clear(Color.White);

			Color[] col = new Color[3];
			// col[0] is pure red, so the pen named bluePen draws actual sales in red, and greenPen
			// draws the average in green.
			col[0]= Color.FromArgb(255,0,0);
			col[1] = Color.FromArgb(0,255,0);
			col[2] = Color.FromArgb(0,0,255);

			System.Drawing.Pen bluePen = new System.Drawing.Pen(col[0],1);	  //实际销售金额
			System.Drawing.Pen greenPen = new System.Drawing.Pen(col[1],1);   //平均销售金额
			System.Drawing.Pen redPen = new System.Drawing.Pen(col[2],1);     //计算累计额
			System.Drawing.Pen blackPen = new System.Drawing.Pen(Color.Black,1);

			System.Drawing.SolidBrush ForeBrush = new System.Drawing.SolidBrush(System.Drawing.Color.Black);
			System.Drawing.Font textFont = new System.Drawing.Font("宋体", 9);
			
			// These lines form the arrowhead at the top of the y axis; the arrowhead on the x axis
			// follows.
			g.DrawLine(blackPen, 40, 5, 45, 15);		   //画坐标轴的箭头，以下计算用 
			g.DrawLine(blackPen, 40, 5, 35, 15);
			g.DrawLine(blackPen, 45, 15, 35, 15);

			g.DrawLine(blackPen,198, 120, 208, 125);   //和下面共同组成绘图显示横坐标箭头
			g.DrawLine(blackPen,198, 120, 198, 130);
			g.DrawLine(blackPen,198, 130, 208, 125);

			g.DrawLine(blackPen, 40, 15, 40, 125);    //画坐标轴
			g.DrawLine(blackPen, 40, 125, 198, 125);
       
			// This loop draws only the six x ticks, under x=40 to 190.
			for(int i=0;i<6;i++)
			      g.DrawLine(blackPen, i*30+40, 120, i*30+40, 125);
             
				// The five y ticks are drawn once, 20 pixels apart from 25 to 105, so each step
				// equals a fifth of the peak.
				g.DrawLine(blackPen, 40, 25, 45, 25);
				g.DrawLine(blackPen, 40, 45, 45, 45);
				g.DrawLine(blackPen, 40, 65, 45, 65);
				g.DrawLine(blackPen, 40, 85, 45, 85);
				g.DrawLine(blackPen, 40, 105, 45, 105);


			/////显示图形
			if(curvePoints1.Length > 1)
			{
			    // Each month label is placed 5 pixels left of its tick and below the axis, and "月"
			    // marks the axis end.
			    for(int i=0;i<ArrMonth.Length;i++)
			       	g.DrawString(ArrMonth[i], textFont, ForeBrush, i*30+35, 133);
                g.DrawString("月", textFont, ForeBrush, 195, 133);

				// The number shown is the peak in units of ten thousand, rounded to one decimal,
				// so 80000 reads 8. It is drawn only for a peak above 1.
				if(saleMaxValue > 1)
					g.DrawString(Math.Round(saleMaxValue/10000,1).ToString(), textFont, ForeBrush, 0, 20);

				g.DrawString("(万元)", textFont, ForeBrush, 48, 5);

				// DrawCurve fits a smooth spline, so the line between points is smoothed and may
				// bend a little beyond the plotted values.
				g.DrawCurve(bluePen,curvePoints1);
				g.DrawCurve(greenPen,curvePoints2);
			}

			// The JPEG goes directly into the response stream and must be written before the
			// drawing objects are disposed.
			image1.Save(Response.OutputStream, ImageFormat.Jpeg);

			textFont.Dispose();
			ForeBrush.Dispose();
			blackPen.Dispose();
			redPen.Dispose();
			greenPen.Dispose();
			bluePen.Dispose();
			g.Dispose();
			image1.Dispose();
		}

		#endregion
	}
}
