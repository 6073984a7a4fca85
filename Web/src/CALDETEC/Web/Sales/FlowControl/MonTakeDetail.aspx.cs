/*
 * Shows part of a monthly repayment schedule built from query-string values. On the first request
 * Page_Load reads Amount, Year, Rate, Type, Low and High, shows them in the labels, and converts
 * years to months and the percent rate to a fraction. It then asks
 * MortagageOperationMng.dtComputeMortagage for the full table and binds to the grid only the rows
 * whose Month lies between Low and High. The return link takes the sUrl value only when
 * IsRelativeUrl accepts it.
 */
namespace CALDETEC.Web.Sales.FlowControl
{
	using System;
	using System.Data;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using CALDETEC.BusinessRules;
	using CALDETEC.Web.Toolkit;
	/// <summary>
	/// 月摊款明细表
	/// </summary>
	public class MonTakeDetail : PageBase
	{
		protected System.Web.UI.WebControls.Label lblMonth;
		protected System.Web.UI.WebControls.Label lblRate;
		protected System.Web.UI.WebControls.Label lblAmount;
		protected System.Web.UI.WebControls.Label lblTypeName;
		protected System.Web.UI.WebControls.DataGrid dgdDetail;
		protected System.Web.UI.WebControls.Label lblMonthRate;

		protected System.Web.UI.WebControls.ImageButton ibtPrint;
		protected System.Web.UI.HtmlControls.HtmlAnchor hylRe;
		protected System.Web.UI.WebControls.Label lblYear;
		
		private void Page_Load(object sender, System.EventArgs e)
		{
			if(!IsPostBack)
			{
				//拿取页面传过来参数
                if(Request.Params["sUrl"]!=null)
				{
					// The return address carries its own query separators written as "||", which
					// keeps them inside the single sUrl parameter; this turns them back into "&".
					string sReturn=Request.Params["sUrl"].ToString().Replace("||","&");
					if(IsRelativeUrl(sReturn))
						hylRe.HRef=sReturn;
				}
				CheckData aCheckData=new CheckData();
				int Amount=0;//价款总额
				int Year=0;//年限
				int Type=0;//收款种类
				Decimal Rate=0;//月利率
				if(aCheckData.IfStrToDecimal(Request.Params["Amount"]))
				{
					// Rounds to whole units, e.g. 150000.6 becomes 150001; decimal Math.Round
					// rounds halves to even, so 2.5 becomes 2.
					Amount=(int)Math.Round(decimal.Parse(Request.Params["Amount"].ToString()));
					this.lblAmount.Text=Amount.ToString();
				}
				
				if(aCheckData.IfStrToDecimal(Request.Params["Year"]))
				{
					decimal dlYear=decimal.Parse(Request.Params["Year"].ToString());
					this.lblYear.Text=dlYear.ToString();
					// From here on Year holds months, e.g. 20 years gives 240 and 1.5 gives 18. The
					// label still shows years.
					Year=(int)Math.Round(dlYear*12);
				}
				 
				if(aCheckData.IfStrToDecimal(Request.Params["Rate"]))
				{
					Rate=decimal.Parse(Request.Params["Rate"].ToString());
					this.lblRate.Text=Rate.ToString("n2",nfi)+"%";
					// Monthly rate in per mille, e.g. 6 (%) gives 6*10/12 = 5.000‰.
					this.lblMonthRate.Text=(Rate*10/12).ToString("n3",nfi)+"‰";
				}
				if(aCheckData.IfStrToInt(Request.Params["Type"]))
				{
					Type=int.Parse(Request.Params["Type"].ToString());
					if(Type==1)
						this.lblTypeName.Text="等额";
				    else if(Type==2)
						this.lblTypeName.Text="按月递减";
				}
				
				//打印
				ibtPrint.Attributes.Add("onclick","printdoc();");
				
				int low=0;
				if(aCheckData.IfStrToInt(Request.Params["Low"]))
					low=int.Parse(Request.Params["Low"].ToString());
				int high=0;
				if(aCheckData.IfStrToInt(Request.Params["High"]))
					high=int.Parse(Request.Params["High"].ToString());
				MortagageOperationMng mg = new MortagageOperationMng();
				// Any parameter that failed its check is still 0 here; Rate/100 turns a percentage
				// such as 6 into 0.06.
				DataTable dtResult=mg.dtComputeMortagage(Amount,Year,Rate/100,Type);
				// Clone copies only the columns, so the grid gets the same schema with just the
				// filtered rows.
				DataTable currdt=dtResult.Clone();
				// Both bounds are inclusive, e.g. Low=1 and High=12 keeps the first year; if both
				// are missing, only rows with Month 0 or less match.
				DataRow[] rows=dtResult.Select("Month<="+high+" and Month>="+low,"");
				if(rows!=null && rows.Length>0)
				{
					for(int i=0;i<rows.Length;i++)
						currdt.ImportRow(rows[i]);
				}
				currdt.AcceptChanges();
				this.dgdDetail.DataSource=currdt;
				this.dgdDetail.DataBind();
			}
		
		}

		private static bool IsRelativeUrl(string sUrl)
		{
			string s=sUrl.Replace("\t","").Replace("\r","").Replace("\n","");
			int i=0;
			while(i<s.Length && s[i]<=' ')
				i++;
			s=s.Substring(i);
			if(s.StartsWith("//") || s.StartsWith("\\") || s.StartsWith("/\\"))
				return false;
			int nEnd=s.IndexOfAny(new char[]{'/','?','#'});
			string sPath=nEnd<0 ? s : s.Substring(0,nEnd);
			return sPath.IndexOf(':')<0;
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
