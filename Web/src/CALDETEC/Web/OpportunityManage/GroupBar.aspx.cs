/*
 * Renders a 100x12 JPEG progress bar for the percentage in nFinishStatus, taken from the query
 * string or else the session, and writes it to the response.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging; 
using System.Web;
 
namespace CALDETEC.Web.OpportunityManage
{
	/// <summary>
	/// GroupBar 的摘要说明。
	/// </summary>
	public class GroupBar : System.Web.UI.Page
	{
		private void Page_Load(object sender, System.EventArgs e)
		{
			int nFinishStatus;
			//从页面中读取完成比率
			if(Request.Params["nFinishStatus"] != null)
				nFinishStatus = int.Parse(Request.Params["nFinishStatus"].ToString());
			else
				nFinishStatus = int.Parse(Session["nFinishStatus"].ToString());

			Bitmap Map = new Bitmap(100,12); 
			Graphics Grap = Graphics.FromImage(Map);
	  
			//定时上色
			Grap.Clear(Color.White);
			// One pixel per percent: 75 fills x 0 to 74 in blue, and the label is drawn at x=40
			// over the bar.
			Grap.FillRectangle(new SolidBrush(Color.Blue),new Rectangle(0,0,nFinishStatus,12));
			Grap.DrawString(nFinishStatus.ToString()+"%" ,new Font("宋体",9), new SolidBrush(Color.Black), 40, 0);

			//OutPut Picture
			Map.Save(Response.OutputStream, System.Drawing.Imaging.ImageFormat.Jpeg);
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
	}
}
