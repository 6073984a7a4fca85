/*
 * Draws a pie chart of customer counts per opportunity phase for one project and streams it to the
 * response as a JPEG. Percentages are listed down the right edge, with a leader line from each
 * slice.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Drawing.Text;
using CALDETEC.Common.Data;
using CALDETEC.Common.Debug;
using CALDETEC.DataAccess;

namespace CALDETEC.Web.OpportunityManage
{
	/// <summary>
	/// Summary description for RadarImage.
	/// </summary>
	public class RadarImage : System.Web.UI.Page
	{
		private void Page_Load(object sender, System.EventArgs e)
		{
			string sWhereProjectID;
			int nProjectID;

			// The project comes from the request, then the session, then the fixed value 8.
			if(Request.Params["nProjectID"] !=null )
				nProjectID=int.Parse(Request.Params["nProjectID"].ToString());
			else if (Session["nProjectID"] !=null)
				nProjectID=int.Parse(Session["nProjectID"].ToString());
			else
				nProjectID=8;

			sWhereProjectID	="="+nProjectID.ToString();
			
			ActionProcesses =new CustomerOpportunityPhaseDB();
			// Fetches one count per phase; the array order sets slice colour, slice order and
			// legend row.
			ProcessesDetail		=ActionProcesses.rStatCustomerDistributing(nProjectID,2);
			
			//分部结构图
			int Total=0;
			float StartAngle=0;

			Color[] IDColor={
								Color.FromArgb(255,0,255),		
								Color.FromArgb(204,51,255),
								Color.FromArgb(153,102,255),			
								Color.FromArgb(102,153,255),		
								Color.FromArgb(51,204,255), 		
								Color.FromArgb(0,255,255),		
								Color.FromArgb(0,255,51),	
								Color.FromArgb(51,204,51),		
								Color.FromArgb(102,204,51), 	
								Color.FromArgb(204,102,51), 		
								Color.FromArgb(204,51,51), 	
								Color.FromArgb(255,0,51)
								};	
						
			// 180x180 canvas; the pie fills the 140x140 square from (0,20), so its centre is
			// (70,90) and its radius 70, leaving x 140 to 180 for the legend.
			Bitmap bmp=new Bitmap(180,180);
			Graphics g= Graphics.FromImage(bmp);
			g.Clear(Color.LightBlue);

			Rectangle BackColorRectangle=new Rectangle(0,0,180,180);

			Rectangle bluered = new Rectangle(0, 20, 140, 140);			

			g.FillRectangle(new SolidBrush(Color.White),BackColorRectangle);

			//首先填充100%
			Total=0;
			StartAngle=0;
			
			for (int j=0;j<ProcessesDetail.Length;j++)            //计算总数
				Total=Total+ProcessesDetail[j].nCustomerNumber;	
			
			// With no customers, only the blank white image is sent.
			if (Total >0)
			{
				// A full circle in the first colour goes under the slices, so any gap left by
				// cut-down slice angles is still coloured.
				g.FillPie(new SolidBrush(IDColor[0]),bluered, 0, 360);
				
				float[] MidleAngle=new float[ProcessesDetail.Length];
				
				int i;
				for (i=0;i<ProcessesDetail.Length;i++)  
				{
					// Colours repeat after 12 phases. Counts 3 and 1 (total 4) give sweeps of 270
					// and 90 degrees, labels "75%" and "25%", and mid-angles 135 and 315.
					g.FillPie(new SolidBrush(IDColor[i%IDColor.Length]),bluered, StartAngle, (int)(ProcessesDetail[i].nCustomerNumber*360/Total));
					string sRate=((ProcessesDetail[i].nCustomerNumber*10000/Total)/100f).ToString() +"%";
					MidleAngle[i]=StartAngle+ProcessesDetail[i].nCustomerNumber*180/Total;
					
					// Row i's percentage is written at y = i*12 and underlined at y = (i+1)*12;
					// the leader lines end at that underline.
					g.DrawLine(new Pen(new SolidBrush(Color.Black),1), new Point(140,(i+1)*12), new Point(180, (i+1)*12));
					g.DrawString(sRate,
						new Font("宋体",9),
						new SolidBrush(Color.Black),140 , (i)*12);

					StartAngle +=ProcessesDetail[i].nCustomerNumber*360/Total;
				}
				for (i=0;i<ProcessesDetail.Length;i++)  
				{				
					// Each leader starts at half the radius (35) from the centre, along the
					// slice's mid-angle.
					int nX =(int)(Math.Cos(MidleAngle[i]*3.1415926/180)*35+70);
					int nY =(int)(Math.Sin(MidleAngle[i]*3.1415926/180)*35+90);
					g.DrawLine(new Pen(new SolidBrush(Color.Black),1), new Point(nX, nY), new Point(140, (i+1)*12));
				}
			}
			
			bmp.Save(Response.OutputStream,ImageFormat.Jpeg);
		}
		
		private  CustomerDistributing[] ProcessesDetail;
		private CustomerOpportunityPhaseDB ActionProcesses;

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
	}
}
