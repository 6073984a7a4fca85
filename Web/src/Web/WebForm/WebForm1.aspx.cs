/*
 * Test page that formats a fixed decimal into a label. It then fills one CorpInfo with hard-coded
 * company values and passes it to InsertQYXQ_ZJ and then InsertQYXX_GS, so every load repeats both
 * calls.
 */
namespace Web.WebForm
{
    using System;
    using System.Web;
    using System.Web.UI.WebControls;
    using System.Web.UI.HtmlControls;
    using Web;

	/// <summary>
	///		WebForm1 的摘要说明。
	/// </summary>
	public class WebForm1 : System.Web.UI.Page
	{ 
		protected System.Web.UI.WebControls.Label Label1;
	
		private void Page_Load(object sender, System.EventArgs e)
		{
            // Parsing uses the current culture. With a period as the decimal separator this gives
            // 26130.4686, and the "0.00" format rounds it to "26130.47".
            Decimal test2 = System.Convert.ToDecimal("26130.4686");
			Label1.Text = test2.ToString ("0.00");
            Web.QueryInterface.CorpInfo corpInfo = new Web.QueryInterface.CorpInfo();
            corpInfo.regNo = "320586734332445332";//企业注册号
            corpInfo.corpName = "示范建材科技有限公司";//企业名称
            corpInfo.operManName = "张三";//法定代表名
            corpInfo.operManIdentNo = "1101011990000000";//法定代表人身份证号
            corpInfo.addr = "示例大厦１２３４";//住所地址
            corpInfo.fareScope = "加压釜外经营范围";//经营范围
            corpInfo.belongTrade = "33";//行业
            corpInfo.econKind = "44";//企业类型
            // regCapi and factCapi take numeric literals, while every other field is given a
            // string.
            corpInfo.regCapi = 3248777834;
            corpInfo.regCapiType = "32";

            //附加内容
            corpInfo.pracPersonNum = "900";//从业人员
            corpInfo.ABuItem = "sddsasadsads";//经营范围
            // belongTrade was already set above, so this later assignment replaces "33" with "dd"
            // before the inserts.
            corpInfo.belongTrade = "dd";//所属行业门类
            corpInfo.CBuItem = "sdsadasdasd";//经营范围备案内容
            corpInfo.factCapi = 32132131232;//实收资本金额
            corpInfo.country = "中国";   
            corpInfo.startDate = "2006-2-24";//成立日期
            corpInfo.fareTermStart = "2006-12-31";//经营有效期起
            corpInfo.fareTermEnd = "2068-12-31";//经营有效期止
            GetQYXXFromWebservice obj = new GetQYXXFromWebservice();
            // The same object goes to both calls, so both receive identical field values.
            obj.InsertQYXQ_ZJ(corpInfo);
            obj.InsertQYXX_GS(corpInfo);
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
