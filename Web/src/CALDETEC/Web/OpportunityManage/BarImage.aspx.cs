/*
 * Renders a 160x160 JPEG bar chart straight into the response, comparing three customer counts
 * (nDescendCustomer, nFixednessCustomer, nAscendCustomer) against nOrigialCustomer for one group.
 * Page_Load reads nGroupID and fetches the counts through
 * CustomerOpportunityPhaseDB.rStatCustomerChange. When the id is not negative, it draws a tiled
 * background, two axes, a ten-step scale, up to three bars and their labels, then saves the bitmap
 * to Response.OutputStream.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging; 
using System.Web;


using System.Configuration;

using System.Data.SqlClient;

using CALDETEC.Common;
using CALDETEC.Common.Db;
using CALDETEC.DataAccess;

using CALDETEC.Common.Data;

namespace CALDETEC.Web.OpportunityManage
{
	public class BarImage : System.Web.UI.Page
	{
		private CustomerOpportunityPhaseDB CustomerPhase;
		private CustomerOpportunityChange CustomerChange;
		private void Page_Load(object sender, System.EventArgs e)
		{ 
			// -1 stands for no group given; the counts are still fetched, but nothing is drawn or
			// written unless the id is at least 0.
			int nGroupID=-1;
			//从页面中读取部门ID
			if(Request.Params["nGroupID"] != null)
				nGroupID = int.Parse(Request.Params["nGroupID"].ToString());
			CustomerPhase=new CustomerOpportunityPhaseDB();
            CustomerChange = CustomerPhase.rStatCustomerChange(nGroupID);
			// Bar colours in drawing order: the descend bar, the fixed bar, then the ascend bar.
			Color[] Colors={Color.FromArgb(255,0,255),Color.FromArgb(204,51,255),Color.FromArgb(153,102,255)};

            if (nGroupID >= 0)
            {
				Bitmap Map = new Bitmap(160,160);
				Graphics Grap = Graphics.FromImage(Map);
	  
				//定时上色
				Grap.Clear(Color.White);
						 						
				string   sPath=ConfigurationSettings.AppSettings["RootLocaPath"]; 			
				// The background tile is read from the Images folder under the RootLocaPath app
				// setting; a missing setting or file makes the page fail with an exception before
				// anything is written.
				Bitmap image =new Bitmap(sPath.ToString()+"\\Images\\td-002.gif");
				Grap.FillRectangle(new TextureBrush(image),new Rectangle(0,0,160,160));
				// Axes: a baseline at y=147 across the full width, and the left edge running from
				// y=13 down to that baseline.
				Grap.DrawLine(new Pen(new SolidBrush(Color.Black)),0,147,160,147);
				Grap.DrawLine(new Pen(new SolidBrush(Color.Black)),0,13,0,147);
            
                int nBase = CustomerChange.nOrigialCustomer;
                int nMultiple;
                // With no original customers the scale and bars are skipped, which also keeps the
                // divisions below from dividing by zero; only the three category labels are drawn.
                if (nBase > 0)
                {
                    for (int i = 0; i < 10; i++)
                    {
                        // Tick values are tenths of nBase under integer division, so for nBase=4
                        // the first two come out as 0 and are skipped; y = 12 +
                        // (nBase-nMultiple)*132/nBase puts nBase at y=12, and for nBase=50 the 5
                        // tick lands at 12+45*132/50 = 130.
                        nMultiple = ((i + 1) * nBase) / 10;
                        if (nMultiple > 0)
                        {
                            Grap.DrawLine(new Pen(new SolidBrush(Color.Black)), 0, 12 + (nBase-nMultiple) * 132 / nBase, 5, 12 + (nBase - nMultiple) * 132 / nBase);
                            Grap.DrawString(nMultiple.ToString(), new Font("宋体", 9), new SolidBrush(Color.Black), 5, 6 + (nBase - nMultiple) * 132 / nBase);
                        }
                    }

                    if(CustomerChange.nDescendCustomer>0)
                    {
						// Bar height is 136*count/nBase and its top is 148 minus that height, so a
						// count equal to nBase reaches y=12; with nBase=50 and count 25 the bar is
						// 68 high from y=80, and its "50%" label sits 12 px higher at y=68.
						Grap.FillRectangle(new SolidBrush(Colors[0]), 50, 148 - 136 * CustomerChange.nDescendCustomer / nBase, 20, 136* CustomerChange.nDescendCustomer / nBase);
					
						Grap.DrawString( (100* CustomerChange.nDescendCustomer / nBase).ToString()+"%" ,new Font("宋体",9), new SolidBrush(Color.Black), 48, 136 - 136* CustomerChange.nDescendCustomer / nBase);
                    }
                    if(CustomerChange.nFixednessCustomer>0)
                    {
						Grap.FillRectangle(new SolidBrush(Colors[1]), 94, 148- 136*  CustomerChange.nFixednessCustomer / nBase, 20, 136* CustomerChange.nFixednessCustomer / nBase);
                
						Grap.DrawString((100* CustomerChange.nFixednessCustomer / nBase).ToString()+"%" ,new Font("宋体",9), new SolidBrush(Color.Black), 92, 136 - 136* CustomerChange.nFixednessCustomer / nBase);
                
                    }
                    if(CustomerChange.nAscendCustomer>0)
                    {
						Grap.FillRectangle(new SolidBrush(Colors[2]), 138, 148- 136*  CustomerChange.nAscendCustomer / nBase, 20, 136*  CustomerChange.nAscendCustomer / nBase);
					
						Grap.DrawString((100*  CustomerChange.nAscendCustomer / nBase).ToString()+"%" ,new Font("宋体",9), new SolidBrush(Color.Black), 136, 136 - 136* CustomerChange.nAscendCustomer / nBase);
                    }
                }
					
					// Category labels sit under the baseline, each 2 px left of its bar's x
					// position (50, 94, 138).
					Grap.DrawString("下降" ,new Font("宋体",9), new SolidBrush(Color.Black), 48,148);
					Grap.DrawString("不变",new Font("宋体",9), new SolidBrush(Color.Black),92,148);
					Grap.DrawString("上升" ,new Font("宋体",9), new SolidBrush(Color.Black),136,148);

				//OutPut Picture
				Map.Save(Response.OutputStream, System.Drawing.Imaging.ImageFormat.Jpeg);
			}
			
		}

		#region Web 窗体设计器生成的代码
		/// <summary>
		/// Wires Page_Load to the Load event through InitializeComponent before the base Page
		/// initialisation runs.
		/// </summary>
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
	}
}
