/*
 * Draws a 190 by 190 JPEG bar chart of three customer counts and writes it straight to the
 * response. With nType 1, the counts come from the row at index nOperatorID of the per-customer
 * achievement data for the past month. With nType 2, they are summed over every row of the
 * project's data. STScoreManage1 uses this page as an image source for both cases.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Microsoft.Web.UI.WebControls;
using CALDETEC.DataAccess;
using CALDETEC.Common.Data;

namespace CALDETEC.Web.SaleTeam
{
	/// <summary>
	/// STScoreBar 的摘要说明。
	/// </summary>
	public class STScoreBar : System.Web.UI.Page
	{
		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			int nType = 0;
			// Used directly as an array index into Detail when nType is 1.
			int nOperatorID = -1;
			int nProjectID = 8;
			int nOriginCustomer = 0;
			int nCurrentCustomer = 0;
			int nFailedCustomer = 0;
			if (Request.Params["nProjectID"] != null)
				nProjectID = int.Parse(Request.Params["nProjectID"].ToString());
			else if (Session["nProjectID"]!=null)
				nProjectID =int.Parse(Session["nProjectID"].ToString());
			if (Request.Params["nOperatorID"] != null)
				nOperatorID = int.Parse(Request.Params["nOperatorID"].ToString());
			else if (Session["nOperatorID"]!=null)
				nOperatorID =int.Parse(Session["nOperatorID"].ToString());
			if (Request.Params["nType"] != null)
				nType = int.Parse(Request.Params["nType"].ToString());
			else if (Session["nType"]!=null)
				nType =int.Parse(Session["nType"].ToString());
			
			int nUserID = 1;
			// 取得当前UserID 
			if (Session["nUserID"]!=null)
			{
				nUserID =int.Parse(Session["nUserID"].ToString());
				
			}
			else if (Request.Params["nUserID"] != null)
			{
				nUserID = int.Parse(Request.Params["nUserID"].ToString());
				
			}

			if (nType == 1)
			{ 
				OutstandingAchievementAssesDetail[] Detail = 
					new CALDETEC.DataAccess.OutstandingAchievementAssesDB().rGetCustomerOutstandingAchievement(nUserID,1,-1,nProjectID,DateTime.Today.AddMonths(-1));
								
				if(Detail != null)
				{
					nCurrentCustomer = Detail[nOperatorID].nCurrentOpportunity;
					nOriginCustomer = Detail[nOperatorID].nOrigialOpportunity;
					nFailedCustomer = Detail[nOperatorID].nFailedOpportunity;
				}
			}
			
			if(nType == 2)
			{
				OutstandingAchievementAssesDetail[] Detail = 
					new CALDETEC.DataAccess.OutstandingAchievementAssesDB().rGetProjectOutstandingAchievement(nProjectID);
				if(Detail != null)
				{
					for (int i = 0;i < Detail.Length; i++)
					{
						nCurrentCustomer += Detail[i].nCurrentOpportunity;
						nOriginCustomer += Detail[i].nOrigialOpportunity;
						nFailedCustomer += Detail[i].nFailedOpportunity;
					}
				}
				
			}

			// One fill colour per bar, in the order the three bars are drawn below.
			Color[] customeColor ={Color.FromArgb(255, 0, 255), Color.FromArgb(204 , 51, 255), Color.FromArgb(153 , 102, 255)};
			Bitmap image = new Bitmap(190 , 190);
			Graphics graph = Graphics.FromImage(image);
			graph.Clear(Color.White);
			int Current = 0;
			

			// Any nType other than 1 or 2, or counts that are all zero, leave nSum at 0, and the
			// image is saved plain white.
			int nSum = nCurrentCustomer + nOriginCustomer + nFailedCustomer;
			if (nSum > 0)
			{
				graph.DrawLine(new Pen(new SolidBrush(Color.Black)),0,30,0,189);
				graph.DrawLine(new Pen(new SolidBrush(Color.Black)),0,189,189,189);
				// Draws ten ticks 16 px apart, from y=174 up to y=30. Their span of 10 × 16 = 160
				// px is the full bar height, so the top tick stands for nSum, which is printed
				// beside it.
				for (int i = 0;i < 11; i ++)
				{
					Current = i * 16;
					if (Current > 0)
					{
						graph.DrawLine(new Pen(new SolidBrush(Color.Black)),0,190-Current,5,190-Current);
				
					}
				}

				graph.DrawString(nSum.ToString(), new Font("宋体",9),new SolidBrush(Color.Black) , 5, 24);
				
				// Bar height is 160 × count / nSum in whole pixels, bottom-aligned at y=190, with
				// the label 30 px above the bar top. For counts 30, 10 and 60 (sum 100), the
				// heights are 48, 16 and 96 px. A count whose height rounds down to 0, such as 1
				// of 200, draws neither a bar nor a label.
				if (nOriginCustomer * 160 /nSum > 0)
				{
					graph.FillRectangle(new SolidBrush(customeColor[0]) , 30, 190 - 160 * nOriginCustomer/nSum, 30 , 160 * nOriginCustomer/nSum);
					graph.DrawString("期初客户", new Font("宋体",9) ,new SolidBrush(Color.Black) , 20, 160 - 160*nOriginCustomer/nSum);
				}
				
				if (nFailedCustomer * 160 /nSum > 0)
				{
					graph.FillRectangle(new SolidBrush(customeColor[1]) , 90, 190 - 160 * nFailedCustomer/nSum, 30 , 160 * nFailedCustomer/nSum);
					graph.DrawString("流失客户", new Font("宋体",9) ,new SolidBrush(Color.Black) , 80, 160 - 160*nFailedCustomer/nSum);
				}

				if (nCurrentCustomer * 160 /nSum > 0)
				{
					graph.FillRectangle(new SolidBrush(customeColor[2]) , 150, 190 - 160 * nCurrentCustomer/nSum, 30 , 160 * nCurrentCustomer/nSum);
					graph.DrawString("当前客户", new Font("宋体",9) ,new SolidBrush(Color.Black) , 140, 160 - 160*nCurrentCustomer/nSum);
				}

			}
			image.Save(Response.OutputStream , System.Drawing.Imaging.ImageFormat.Jpeg);

		}

		#region Web Form Designer generated code
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: This call is required by the ASP.NET Web Form Designer.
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
	}
}
