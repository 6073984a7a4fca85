/*
 * Input form for the repayment schedule. On the first request it fills its boxes and radio list
 * from query parameters, including the ones MonTakeDetail sends back through its return link.
 * btnRun_Click redirects to MonTakeDetail with the current values, followed by a copy of them as
 * sUrl so the detail page can link back to this form with the same entries.
 */
namespace CALDETEC.Web.Sales.FlowControl
{
	using System;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using CALDETEC.Web.Toolkit;
	/// <summary>
	/// 月摊款页面
	/// </summary>
	public class MonthTakeMoney : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.TextBox txtAmount;
		protected System.Web.UI.WebControls.TextBox txtRate;
		protected System.Web.UI.WebControls.TextBox txtYear;
		protected System.Web.UI.WebControls.TextBox txtLow;
		protected System.Web.UI.WebControls.TextBox txtHigh;
		protected System.Web.UI.WebControls.Button btnRun;
		protected System.Web.UI.WebControls.RadioButtonList rbtType;
		
		private void Page_Load(object sender, System.EventArgs e)
		{
			if(!IsPostBack)
			{
				//给文本框赋值
				if(Request.Params["Amount"]!=null)
					txtAmount.Text=Request.Params["Amount"].ToString();

				// TakePeriod sets the High box, the last month shown.
				if(Request.Params["TakePeriod"]!=null && Request.Params["TakePeriod"].Trim()!="")
					txtHigh.Text=Request.Params["TakePeriod"].ToString();

				if(Request.Params["Rate"]!=null && Request.Params["Rate"].Trim()!="")
					txtRate.Text=Request.Params["Rate"].ToString();
				try 
				{
					// Derives years from High, e.g. 240 gives 20; if High is empty or not a
					// number, Parse throws and the empty catch leaves the year box as it was.
					decimal amount= decimal.Parse(txtHigh.Text);
					decimal Year=0;
					Year=amount/12;
					txtYear.Text=Year.ToString();
				}
				catch
				{}
				// An explicit Year parameter overrides the value derived from TakePeriod.
				if(Request.Params["Year"]!=null && Request.Params["Year"].Trim()!="")
					txtYear.Text=Request.Params["Year"].ToString();
				
				if(Request.Params["Low"]!=null && Request.Params["Low"].Trim()!="")
					txtLow.Text=Request.Params["Low"].ToString();

				if(Request.Params["Type"]!=null && Request.Params["Type"].Trim()!="")
				{
					string Type=Request.Params["Type"].ToString();
					// Selects the radio item whose Value equals Type; with no match the selection
					// is unchanged.
					for(int i=0;i<rbtType.Items.Count;i++)
						if(rbtType.Items[i].Value==Type)
							rbtType.SelectedIndex=i;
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
			base.OnInit(e);
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.btnRun.Click += new System.EventHandler(this.btnRun_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void btnRun_Click(object sender, System.EventArgs e)
		{
			// Values are joined into the query string as typed, without URL encoding.
			string Url="MonTakeDetail.aspx?Amount="+txtAmount.Text+"&Year="+txtYear.Text+"&Rate="+txtRate.Text+"&Type="+rbtType.SelectedItem.Value+"&Low="+txtLow.Text+"&High="+txtHigh.Text;
			// Inside sUrl the separators are "||" so they stay part of that one parameter;
			// MonTakeDetail turns them back into "&".
			string Link="&sUrl=MonthTakeMoney.aspx?Amount="+txtAmount.Text+"||Year="+txtYear.Text+"||Rate="+txtRate.Text+"||Type="+rbtType.SelectedItem.Value+"||Low="+txtLow.Text+"||High="+txtHigh.Text;
			Url+=Link;
			Response.Redirect(Url);
		}
	}
}
