/*
 * Serves a page that, on its first load, reads an enterprise registration number from the query
 * string, looks up that enterprise's record through the QYXQ_ZJ data-access class, and sends the
 * record back as a downloadable XML file. Page_Load stores the number in ViewState before it calls
 * ExportQYInfo, and ExportQYInfo reads it back only from there, so that order must hold.
 * ExportQYInfo writes a flat list of field elements under one data root into a temporary file.
 * Each field's text comes from the record, from an appSettings entry, or is a fixed value, most
 * often empty. When the number is missing or no record matches, the page shows a message in Label1
 * and sends no file.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Text;

namespace Web.WebForm
{
	/// <summary>
	/// Button1 only closes the browser window on the client, and Label1 carries the status messages
	/// shown when no file is sent.
	/// </summary>
	public class ExportData : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Button Button1;
		protected System.Web.UI.WebControls.Label Label1;

		/// <summary>
		/// def and unicode are the source and target encodings that DefToUnicode passes to
		/// Encoding.Convert.
		/// </summary>
		private static System.Text.Encoding  def = System.Text.Encoding.UTF8; 
		private static System.Text.Encoding unicode = System.Text.Encoding.Unicode;


		private void Page_Load(object sender, System.EventArgs e)
		{
			// The attribute is added on every load, postbacks included, so clicking the button
			// runs window.close() in the browser.
			Button1.Attributes.Add("onclick","javascript:window.close();");


			// Only the first request exports, so a postback neither repeats the lookup nor sends a
			// second download.
			if(!this.IsPostBack)
			{
				// Clearing the label first means a leftover message never appears beside a
				// successful export.
				Label1.Text="";
				//外部传过来营业注册号
				if(Request.QueryString["yyzzzch"]!=null)
				{
					// The presence check tests only for null, so an empty value such as "yyzzzch="
					// is still stored and looked up, and usually ends in the not-found message.
					this.ViewState["yyzzzch"] = Request.QueryString["yyzzzch"];
					ExportQYInfo();
				}
				else
				{
					// Shown when the query string has no yyzzzch key at all; no lookup is made.
					Label1.Text="缺少营业注册号，无法查询。";
				}
			}
		}

		#region Web 窗体设计器生成的代码
		/// <summary>
		/// InitializeComponent subscribes Page_Load to the Load event, which is how this class's
		/// Page_Load gets called; it runs before base.OnInit.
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

		/// <summary>
		/// Requires ViewState["yyzzzch"] to be set first, because calling ToString on a missing
		/// entry throws a NullReferenceException; Page_Load sets it just before the call.
		/// </summary>
		private void ExportQYInfo()
		{
			Com.Nornelia.SQLHelperDAL.QYXQ_ZJ qyzj = new Com.Nornelia.SQLHelperDAL.QYXQ_ZJ();
			// A null result means no enterprise matched, which the else branch at the end reports.
			Com.Nornelia.Model.QYXQ_ZJInfo qyzjInfo = qyzj.GetQYXQ_ZJInfoByYYZZZCH_ZJ(this.ViewState["yyzzzch"].ToString());

			if(qyzjInfo!=null)
			{
				string UserIP=Request.UserHostAddress;
				string[] IPArray;
				IPArray=UserIP.Split('.');
				// GetTempFileName creates an empty file with a unique name on disk and returns its
				// path; the writer below then overwrites that file.
				string strTmpFileName = System.IO.Path.GetTempFileName();

				// With Encoding.Unicode the file is UTF-16 with a byte-order mark, and
				// WriteStartDocument declares that encoding. The charset in the response's content
				// type matches it.
				System.Xml.XmlTextWriter ClsXML_Doc = new System.Xml.XmlTextWriter(strTmpFileName,System.Text.Encoding.Unicode);
				ClsXML_Doc.WriteStartDocument(); 

				ClsXML_Doc.WriteStartElement("data");

				// The writer has no indentation set, so these explicit line breaks are what put
				// each field on its own line inside data.
				ClsXML_Doc.WriteString("\r\n");


				// Every field follows one pattern: an element named by its short code, an mc
				// attribute holding its display label, and a value child holding its text. The two
				// WriteEndElement calls close value and then the field, so they must stay paired
				// with the two starts.
				ClsXML_Doc.WriteStartElement("jgdm");
				ClsXML_Doc.WriteAttributeString("mc","机构代码");
				ClsXML_Doc.WriteStartElement("value");
				// Fields the record does not supply are written with an empty value, so the file
				// always contains the same elements in the same order.
				ClsXML_Doc.WriteString("");
				ClsXML_Doc.WriteEndElement();        
				ClsXML_Doc.WriteEndElement();  
				ClsXML_Doc.WriteString("\r\n");


				ClsXML_Doc.WriteStartElement("jgmc");
				ClsXML_Doc.WriteAttributeString("mc","机构名称");
				ClsXML_Doc.WriteStartElement("value");
				ClsXML_Doc.WriteString(qyzjInfo.QYMC_ZJ);
				ClsXML_Doc.WriteEndElement();        
				ClsXML_Doc.WriteEndElement();  
				ClsXML_Doc.WriteString("\r\n");


				ClsXML_Doc.WriteStartElement("jglx");
				ClsXML_Doc.WriteAttributeString("mc","机构类型");
				ClsXML_Doc.WriteStartElement("value");
				ClsXML_Doc.WriteString("");
				ClsXML_Doc.WriteEndElement();        
				ClsXML_Doc.WriteEndElement();  
				ClsXML_Doc.WriteString("\r\n");


				ClsXML_Doc.WriteStartElement("bank1");
				ClsXML_Doc.WriteAttributeString("mc","开户行");
				ClsXML_Doc.WriteStartElement("value");
				ClsXML_Doc.WriteString("");
				ClsXML_Doc.WriteEndElement();        
				ClsXML_Doc.WriteEndElement();  
				ClsXML_Doc.WriteString("\r\n");


				ClsXML_Doc.WriteStartElement("bank2");
				ClsXML_Doc.WriteAttributeString("mc","银行帐号");
				ClsXML_Doc.WriteStartElement("value");
				ClsXML_Doc.WriteString("");
				ClsXML_Doc.WriteEndElement();        
				ClsXML_Doc.WriteEndElement();  
				ClsXML_Doc.WriteString("\r\n");


				ClsXML_Doc.WriteStartElement("fddbr");
				ClsXML_Doc.WriteAttributeString("mc","法人代表");
				ClsXML_Doc.WriteStartElement("value");
				ClsXML_Doc.WriteString(qyzjInfo.FDDBR_ZJ);
				ClsXML_Doc.WriteEndElement();        
				ClsXML_Doc.WriteEndElement();  
				ClsXML_Doc.WriteString("\r\n");


				ClsXML_Doc.WriteStartElement("zjlx");
				ClsXML_Doc.WriteAttributeString("mc","身份证件类型");
				ClsXML_Doc.WriteStartElement("value");
				// The appSettings keys read in this method must exist; a missing key gives null,
				// and calling ToString on it throws and the export stops.
				ClsXML_Doc.WriteString(System.Configuration.ConfigurationSettings.AppSettings["strzjlx"].ToString());
				ClsXML_Doc.WriteEndElement();        
				ClsXML_Doc.WriteEndElement();  
				ClsXML_Doc.WriteString("\r\n");


				ClsXML_Doc.WriteStartElement("zjhm");
				ClsXML_Doc.WriteAttributeString("mc","法人身份证件号码");
				ClsXML_Doc.WriteStartElement("value");
				ClsXML_Doc.WriteString(qyzjInfo.FDDBRSFZJH_ZJ);
				ClsXML_Doc.WriteEndElement();        
				ClsXML_Doc.WriteEndElement();  
				ClsXML_Doc.WriteString("\r\n");


				ClsXML_Doc.WriteStartElement("zgrs");
				ClsXML_Doc.WriteAttributeString("mc","职工人数");
				ClsXML_Doc.WriteStartElement("value");
				ClsXML_Doc.WriteString("");
				ClsXML_Doc.WriteEndElement();        
				ClsXML_Doc.WriteEndElement();  
				ClsXML_Doc.WriteString("\r\n");


				ClsXML_Doc.WriteStartElement("jjhy");
				ClsXML_Doc.WriteAttributeString("mc","经济行业");
				ClsXML_Doc.WriteStartElement("value");
				ClsXML_Doc.WriteString("");
				ClsXML_Doc.WriteEndElement();        
				ClsXML_Doc.WriteEndElement();  
				ClsXML_Doc.WriteString("\r\n");



				// Only this newer industry field is filled from the record's HYBM_ZJ; the jjhy
				// field above stays empty.
				ClsXML_Doc.WriteStartElement("jjhynew");
				ClsXML_Doc.WriteAttributeString("mc","经济行业（新）");
				ClsXML_Doc.WriteStartElement("value");
				ClsXML_Doc.WriteString(qyzjInfo.HYBM_ZJ);
				ClsXML_Doc.WriteEndElement();        
				ClsXML_Doc.WriteEndElement();  
				ClsXML_Doc.WriteString("\r\n");


				ClsXML_Doc.WriteStartElement("jjlx");
				ClsXML_Doc.WriteAttributeString("mc","经济类型");
				ClsXML_Doc.WriteStartElement("value");
				ClsXML_Doc.WriteString(qyzjInfo.QYLXBM_ZJ);
				ClsXML_Doc.WriteEndElement();        
				ClsXML_Doc.WriteEndElement();  
				ClsXML_Doc.WriteString("\r\n");



				ClsXML_Doc.WriteStartElement("zcrq");
				ClsXML_Doc.WriteAttributeString("mc","注册日期");
				ClsXML_Doc.WriteStartElement("value");
				// The date is written as a four-digit year, two-digit month and two-digit day
				// joined by hyphens. The same YYZZFZRQ_ZJ value is written again for bzrq below.
				ClsXML_Doc.WriteString(qyzjInfo.YYZZFZRQ_ZJ.ToString("yyyy-MM-dd"));
				ClsXML_Doc.WriteEndElement();        
				ClsXML_Doc.WriteEndElement();  
				ClsXML_Doc.WriteString("\r\n");


				ClsXML_Doc.WriteStartElement("zgdm");
				ClsXML_Doc.WriteAttributeString("mc","主管代码");
				ClsXML_Doc.WriteStartElement("value");
				ClsXML_Doc.WriteString(System.Configuration.ConfigurationSettings.AppSettings["strzgdm"].ToString());
				ClsXML_Doc.WriteEndElement();        
				ClsXML_Doc.WriteEndElement();  
				ClsXML_Doc.WriteString("\r\n");


				ClsXML_Doc.WriteStartElement("zgmc");
				ClsXML_Doc.WriteAttributeString("mc","主管名称");
				ClsXML_Doc.WriteStartElement("value");
				ClsXML_Doc.WriteString(System.Configuration.ConfigurationSettings.AppSettings["strzgmc"].ToString());
				ClsXML_Doc.WriteEndElement();        
				ClsXML_Doc.WriteEndElement();  
				ClsXML_Doc.WriteString("\r\n");


				ClsXML_Doc.WriteStartElement("zczj");
				ClsXML_Doc.WriteAttributeString("mc","注册资金");
				ClsXML_Doc.WriteStartElement("value");
				// The format "0.00" always gives exactly two decimals with no thousands separator:
				// 1500 becomes "1500.00" and 1500.5 becomes "1500.50".
				ClsXML_Doc.WriteString(qyzjInfo.ZCZJ_ZJ.ToString("0.00"));
				ClsXML_Doc.WriteEndElement();        
				ClsXML_Doc.WriteEndElement();  
				ClsXML_Doc.WriteString("\r\n");




				ClsXML_Doc.WriteStartElement("hbzl");
				ClsXML_Doc.WriteAttributeString("mc","货币种类");
				ClsXML_Doc.WriteStartElement("value");
				ClsXML_Doc.WriteString(qyzjInfo.ZCZBBZBM_ZJ);
				ClsXML_Doc.WriteEndElement();        
				ClsXML_Doc.WriteEndElement();  
				ClsXML_Doc.WriteString("\r\n");


				ClsXML_Doc.WriteStartElement("wftzgb");
				ClsXML_Doc.WriteAttributeString("mc","外方投资国别");
				ClsXML_Doc.WriteStartElement("value");
				ClsXML_Doc.WriteString("");
				ClsXML_Doc.WriteEndElement();        
				ClsXML_Doc.WriteEndElement();  
				ClsXML_Doc.WriteString("\r\n");


				ClsXML_Doc.WriteStartElement("xzqh");
				ClsXML_Doc.WriteAttributeString("mc","行政区划");
				ClsXML_Doc.WriteStartElement("value");
				ClsXML_Doc.WriteString(System.Configuration.ConfigurationSettings.AppSettings["strxzqh"].ToString());
				ClsXML_Doc.WriteEndElement();        
				ClsXML_Doc.WriteEndElement();  
				ClsXML_Doc.WriteString("\r\n");


				ClsXML_Doc.WriteStartElement("jgdz");
				ClsXML_Doc.WriteAttributeString("mc","机构地址");
				ClsXML_Doc.WriteStartElement("value");
				// DBCtoSBC turns ASCII digits and round brackets in the address into their
				// full-width forms, and turns null into an empty string.
				ClsXML_Doc.WriteString(DBCtoSBC(qyzjInfo.ZCDZ_ZJ));
				ClsXML_Doc.WriteEndElement();        
				ClsXML_Doc.WriteEndElement();  
				ClsXML_Doc.WriteString("\r\n");


				ClsXML_Doc.WriteStartElement("yzbm");
				ClsXML_Doc.WriteAttributeString("mc","邮政编码");
				ClsXML_Doc.WriteStartElement("value");
				ClsXML_Doc.WriteString("");
				ClsXML_Doc.WriteEndElement();        
				ClsXML_Doc.WriteEndElement();  
				ClsXML_Doc.WriteString("\r\n");


				ClsXML_Doc.WriteStartElement("dhhm");
				ClsXML_Doc.WriteAttributeString("mc","电话号码");
				ClsXML_Doc.WriteStartElement("value");
				ClsXML_Doc.WriteString("");
				ClsXML_Doc.WriteEndElement();        
				ClsXML_Doc.WriteEndElement();  
				ClsXML_Doc.WriteString("\r\n");


				ClsXML_Doc.WriteStartElement("mobile");
				ClsXML_Doc.WriteAttributeString("mc","移动电话");
				ClsXML_Doc.WriteStartElement("value");
				ClsXML_Doc.WriteString("");
				ClsXML_Doc.WriteEndElement();        
				ClsXML_Doc.WriteEndElement();  
				ClsXML_Doc.WriteString("\r\n");


				ClsXML_Doc.WriteStartElement("fax");
				ClsXML_Doc.WriteAttributeString("mc","传真");
				ClsXML_Doc.WriteStartElement("value");
				ClsXML_Doc.WriteString("");
				ClsXML_Doc.WriteEndElement();        
				ClsXML_Doc.WriteEndElement();  
				ClsXML_Doc.WriteString("\r\n");


				ClsXML_Doc.WriteStartElement("txdz");
				ClsXML_Doc.WriteAttributeString("mc","通信地址");
				ClsXML_Doc.WriteStartElement("value");
				ClsXML_Doc.WriteString("");
				ClsXML_Doc.WriteEndElement();        
				ClsXML_Doc.WriteEndElement();  
				ClsXML_Doc.WriteString("\r\n");


				ClsXML_Doc.WriteStartElement("txyzbm");
				ClsXML_Doc.WriteAttributeString("mc","通信邮政编码");
				ClsXML_Doc.WriteStartElement("value");
				ClsXML_Doc.WriteString("");
				ClsXML_Doc.WriteEndElement();        
				ClsXML_Doc.WriteEndElement();  
				ClsXML_Doc.WriteString("\r\n");


				ClsXML_Doc.WriteStartElement("url");
				ClsXML_Doc.WriteAttributeString("mc","域名");
				ClsXML_Doc.WriteStartElement("value");
				ClsXML_Doc.WriteString("");
				ClsXML_Doc.WriteEndElement();        
				ClsXML_Doc.WriteEndElement();  
				ClsXML_Doc.WriteString("\r\n");


				ClsXML_Doc.WriteStartElement("email");
				ClsXML_Doc.WriteAttributeString("mc","电子邮件");
				ClsXML_Doc.WriteStartElement("value");
				ClsXML_Doc.WriteString("");
				ClsXML_Doc.WriteEndElement();        
				ClsXML_Doc.WriteEndElement();  
				ClsXML_Doc.WriteString("\r\n");


				ClsXML_Doc.WriteStartElement("jyfw");
				ClsXML_Doc.WriteAttributeString("mc","经营范围");
				ClsXML_Doc.WriteStartElement("value");
				// The business-scope text gets the same digit and bracket widening as the address.
				ClsXML_Doc.WriteString(DBCtoSBC(qyzjInfo.JYFW_ZJ));
				ClsXML_Doc.WriteEndElement();        
				ClsXML_Doc.WriteEndElement();  
				ClsXML_Doc.WriteString("\r\n");


				ClsXML_Doc.WriteStartElement("qygm");
				ClsXML_Doc.WriteAttributeString("mc","企业规模");
				ClsXML_Doc.WriteStartElement("value");
				ClsXML_Doc.WriteString("");
				ClsXML_Doc.WriteEndElement();        
				ClsXML_Doc.WriteEndElement();  
				ClsXML_Doc.WriteString("\r\n");


				ClsXML_Doc.WriteStartElement("trade");
				ClsXML_Doc.WriteAttributeString("mc","商标名称");
				ClsXML_Doc.WriteStartElement("value");
				ClsXML_Doc.WriteString("");
				ClsXML_Doc.WriteEndElement();        
				ClsXML_Doc.WriteEndElement();  
				ClsXML_Doc.WriteString("\r\n");


				ClsXML_Doc.WriteStartElement("money");
				ClsXML_Doc.WriteAttributeString("mc","资信");
				ClsXML_Doc.WriteStartElement("value");
				ClsXML_Doc.WriteString("");
				ClsXML_Doc.WriteEndElement();        
				ClsXML_Doc.WriteEndElement();  
				ClsXML_Doc.WriteString("\r\n");


				ClsXML_Doc.WriteStartElement("leve");
				ClsXML_Doc.WriteAttributeString("mc","等级");
				ClsXML_Doc.WriteStartElement("value");
				ClsXML_Doc.WriteString("");
				ClsXML_Doc.WriteEndElement();        
				ClsXML_Doc.WriteEndElement();  
				ClsXML_Doc.WriteString("\r\n");


				ClsXML_Doc.WriteStartElement("jmode");
				ClsXML_Doc.WriteAttributeString("mc","经营规模");
				ClsXML_Doc.WriteStartElement("value");
				ClsXML_Doc.WriteString("");
				ClsXML_Doc.WriteEndElement();        
				ClsXML_Doc.WriteEndElement();  
				ClsXML_Doc.WriteString("\r\n");


				ClsXML_Doc.WriteStartElement("cert");
				ClsXML_Doc.WriteAttributeString("mc","获奖、认证产品名称");
				ClsXML_Doc.WriteStartElement("value");
				ClsXML_Doc.WriteString("");
				ClsXML_Doc.WriteEndElement();        
				ClsXML_Doc.WriteEndElement();  
				ClsXML_Doc.WriteString("\r\n");


				ClsXML_Doc.WriteStartElement("assi");
				ClsXML_Doc.WriteAttributeString("mc","国际颁奖、认证机构");
				ClsXML_Doc.WriteStartElement("value");
				ClsXML_Doc.WriteString("");
				ClsXML_Doc.WriteEndElement();        
				ClsXML_Doc.WriteEndElement();  
				ClsXML_Doc.WriteString("\r\n");


				ClsXML_Doc.WriteStartElement("zbsl");
				ClsXML_Doc.WriteAttributeString("mc","正本数量");
				ClsXML_Doc.WriteStartElement("value");
				ClsXML_Doc.WriteString("");
				ClsXML_Doc.WriteEndElement();        
				ClsXML_Doc.WriteEndElement();  
				ClsXML_Doc.WriteString("\r\n");


				ClsXML_Doc.WriteStartElement("fbsl");
				ClsXML_Doc.WriteAttributeString("mc","副本数量");
				ClsXML_Doc.WriteStartElement("value");
				ClsXML_Doc.WriteString("");
				ClsXML_Doc.WriteEndElement();        
				ClsXML_Doc.WriteEndElement();  
				ClsXML_Doc.WriteString("\r\n");


				ClsXML_Doc.WriteStartElement("pzjgdm");
				ClsXML_Doc.WriteAttributeString("mc","批准机构代码");
				ClsXML_Doc.WriteStartElement("value");
				ClsXML_Doc.WriteString(System.Configuration.ConfigurationSettings.AppSettings["strpzjgdm"].ToString());
				ClsXML_Doc.WriteEndElement();        
				ClsXML_Doc.WriteEndElement();  
				ClsXML_Doc.WriteString("\r\n");


				ClsXML_Doc.WriteStartElement("pzjgmc");
				ClsXML_Doc.WriteAttributeString("mc","批准机构名称");
				ClsXML_Doc.WriteStartElement("value");
				ClsXML_Doc.WriteString(System.Configuration.ConfigurationSettings.AppSettings["strpzjgmc"].ToString());
				ClsXML_Doc.WriteEndElement();        
				ClsXML_Doc.WriteEndElement();  
				ClsXML_Doc.WriteString("\r\n");


				ClsXML_Doc.WriteStartElement("zch");
				ClsXML_Doc.WriteAttributeString("mc","注册号");
				ClsXML_Doc.WriteStartElement("value");
				// The registration number here comes from the returned record, not from the query
				// value, so it is the form stored with the record.
				ClsXML_Doc.WriteString(qyzjInfo.YYZZZCH_ZJ);
				ClsXML_Doc.WriteEndElement();        
				ClsXML_Doc.WriteEndElement();  
				ClsXML_Doc.WriteString("\r\n");


				ClsXML_Doc.WriteStartElement("bzrq");
				ClsXML_Doc.WriteAttributeString("mc","办证日期");
				ClsXML_Doc.WriteStartElement("value");
				// bzrq repeats the date already written for zcrq.
				ClsXML_Doc.WriteString(qyzjInfo.YYZZFZRQ_ZJ.ToString("yyyy-MM-dd"));
				ClsXML_Doc.WriteEndElement();        
				ClsXML_Doc.WriteEndElement();  
				ClsXML_Doc.WriteString("\r\n");


				ClsXML_Doc.WriteStartElement("zfrq");
				ClsXML_Doc.WriteAttributeString("mc","作废日期");
				ClsXML_Doc.WriteStartElement("value");
				// zfrq uses YYQXZZRQ_ZJ in the same year-month-day format.
				ClsXML_Doc.WriteString(qyzjInfo.YYQXZZRQ_ZJ.ToString("yyyy-MM-dd"));
				ClsXML_Doc.WriteEndElement();        
				ClsXML_Doc.WriteEndElement();  
				ClsXML_Doc.WriteString("\r\n");


				ClsXML_Doc.WriteStartElement("bzjgdm");
				ClsXML_Doc.WriteAttributeString("mc","办证机构代码");
				ClsXML_Doc.WriteStartElement("value");
				ClsXML_Doc.WriteString(System.Configuration.ConfigurationSettings.AppSettings["strbzjgdm"].ToString());
				ClsXML_Doc.WriteEndElement();        
				ClsXML_Doc.WriteEndElement();  
				ClsXML_Doc.WriteString("\r\n");


				ClsXML_Doc.WriteStartElement("zslsh");
				ClsXML_Doc.WriteAttributeString("mc","证书流水号");
				ClsXML_Doc.WriteStartElement("value");
				ClsXML_Doc.WriteString("");
				ClsXML_Doc.WriteEndElement();        
				ClsXML_Doc.WriteEndElement();  
				ClsXML_Doc.WriteString("\r\n");


				ClsXML_Doc.WriteStartElement("bgbz");
				ClsXML_Doc.WriteAttributeString("mc","变更标记");
				ClsXML_Doc.WriteStartElement("value");
				ClsXML_Doc.WriteString("");
				ClsXML_Doc.WriteEndElement();        
				ClsXML_Doc.WriteEndElement();  
				ClsXML_Doc.WriteString("\r\n");


				ClsXML_Doc.WriteStartElement("njrq");
				ClsXML_Doc.WriteAttributeString("mc","验证日期");
				ClsXML_Doc.WriteStartElement("value");
				ClsXML_Doc.WriteString("");
				ClsXML_Doc.WriteEndElement();        
				ClsXML_Doc.WriteEndElement();  
				ClsXML_Doc.WriteString("\r\n");


				ClsXML_Doc.WriteStartElement("gk");
				ClsXML_Doc.WriteAttributeString("mc","可否公开");
				ClsXML_Doc.WriteStartElement("value");
				// gk is the only field given a constant that is not empty: it is always "1".
				ClsXML_Doc.WriteString("1");
				ClsXML_Doc.WriteEndElement();        
				ClsXML_Doc.WriteEndElement();  
				ClsXML_Doc.WriteString("\r\n");


				ClsXML_Doc.WriteStartElement("supply");
				ClsXML_Doc.WriteAttributeString("mc","补充说明");
				ClsXML_Doc.WriteStartElement("value");
				ClsXML_Doc.WriteString("");
				ClsXML_Doc.WriteEndElement();        
				ClsXML_Doc.WriteEndElement();  
				ClsXML_Doc.WriteString("\r\n");


				ClsXML_Doc.WriteStartElement("ic");
				ClsXML_Doc.WriteAttributeString("mc","ic卡标志");
				ClsXML_Doc.WriteStartElement("value");
				ClsXML_Doc.WriteString("");
				ClsXML_Doc.WriteEndElement();        
				ClsXML_Doc.WriteEndElement();  
				ClsXML_Doc.WriteString("\r\n");


				ClsXML_Doc.WriteStartElement("bzw");
				ClsXML_Doc.WriteAttributeString("mc","标志位");
				ClsXML_Doc.WriteStartElement("value");
				ClsXML_Doc.WriteString("");
				ClsXML_Doc.WriteEndElement();        
				ClsXML_Doc.WriteEndElement();  
				ClsXML_Doc.WriteString("\r\n");


				ClsXML_Doc.WriteStartElement("bllx");
				ClsXML_Doc.WriteAttributeString("mc","办理类型");
				ClsXML_Doc.WriteStartElement("value");
				ClsXML_Doc.WriteString("");
				ClsXML_Doc.WriteEndElement();        
				ClsXML_Doc.WriteEndElement();  
				ClsXML_Doc.WriteString("\r\n");


				ClsXML_Doc.WriteStartElement("blrq");
				ClsXML_Doc.WriteAttributeString("mc","办理日期");
				ClsXML_Doc.WriteStartElement("value");
				ClsXML_Doc.WriteString("");
				ClsXML_Doc.WriteEndElement();        
				ClsXML_Doc.WriteEndElement();  
				ClsXML_Doc.WriteString("\r\n");


				ClsXML_Doc.WriteStartElement("blyy");
				ClsXML_Doc.WriteAttributeString("mc","办理原因");
				ClsXML_Doc.WriteStartElement("value");
				ClsXML_Doc.WriteString("");
				ClsXML_Doc.WriteEndElement();        
				ClsXML_Doc.WriteEndElement();  
				ClsXML_Doc.WriteString("\r\n");


				ClsXML_Doc.WriteStartElement("bgcs");
				ClsXML_Doc.WriteAttributeString("mc","变更次数");
				ClsXML_Doc.WriteStartElement("value");
				ClsXML_Doc.WriteString("");
				ClsXML_Doc.WriteEndElement();        
				ClsXML_Doc.WriteEndElement();  
				ClsXML_Doc.WriteString("\r\n");
			


				ClsXML_Doc.WriteStartElement("lry");
				ClsXML_Doc.WriteAttributeString("mc","录入员");
				ClsXML_Doc.WriteStartElement("value");
				ClsXML_Doc.WriteString("");
				ClsXML_Doc.WriteEndElement();        
				ClsXML_Doc.WriteEndElement();  
				ClsXML_Doc.WriteString("\r\n");



				ClsXML_Doc.WriteStartElement("jdr");
				ClsXML_Doc.WriteAttributeString("mc","接待人");
				ClsXML_Doc.WriteStartElement("value");
				ClsXML_Doc.WriteString("");
				ClsXML_Doc.WriteEndElement();        
				ClsXML_Doc.WriteEndElement();  
				ClsXML_Doc.WriteString("\r\n");


				ClsXML_Doc.WriteStartElement("sqr");
				ClsXML_Doc.WriteAttributeString("mc","申请人");
				ClsXML_Doc.WriteStartElement("value");
				ClsXML_Doc.WriteString("");
				ClsXML_Doc.WriteEndElement();        
				ClsXML_Doc.WriteEndElement();  
				ClsXML_Doc.WriteString("\r\n");


				ClsXML_Doc.WriteStartElement("cpm");
				ClsXML_Doc.WriteAttributeString("mc","主要产品");
				ClsXML_Doc.WriteStartElement("value");
				ClsXML_Doc.WriteString("");
				ClsXML_Doc.WriteEndElement();        
				ClsXML_Doc.WriteEndElement();  
				ClsXML_Doc.WriteString("\r\n");


				ClsXML_Doc.WriteStartElement("bzm");
				ClsXML_Doc.WriteAttributeString("mc","标准");
				ClsXML_Doc.WriteStartElement("value");
				ClsXML_Doc.WriteString("");
				ClsXML_Doc.WriteEndElement();        
				// bzm is the last field and gets no trailing line break, so the closing data tag
				// follows it directly.
				ClsXML_Doc.WriteEndElement();


				// Closes the data root that was opened before the first field.
				ClsXML_Doc.WriteEndElement(); 





				// The file must be flushed and closed here, before it is sent, because WriteFile
				// reads it and File.Delete removes it straight after.
				ClsXML_Doc.WriteEndDocument();

				ClsXML_Doc.Flush();
				ClsXML_Doc.Close();

				// The download is named after the registration number, so a number of ABC123 gives
				// ABC123.xml.
				string strFileName=qyzjInfo.YYZZZCH_ZJ+".xml";



				Response.Buffer = true; 
				// Turning off view state keeps page state out of the response that carries the
				// file.
				this.EnableViewState=false; 
				// The charset matches the UTF-16 encoding the writer used, so the browser reads
				// the bytes as Unicode text.
				Response.ContentType = "text/xml;charset=unicode"; 
				// The attachment disposition makes the browser save the XML as a file named
				// strFileName rather than display it.
				Response.AppendHeader("Content-Disposition","attachment;filename="+strFileName);
				// Passing true reads the whole file into memory, which is why the temporary file
				// can be deleted on the next line, before the response is sent.
				Response.WriteFile(strTmpFileName, true); 
				System.IO.File.Delete(strTmpFileName);
				// Response.End sends the buffered output and stops the page by raising a
				// ThreadAbortException, so no page markup follows the XML and nothing after this
				// line runs.
				Response.End();
			}
			else
			{
				// The number is HTML-encoded because it came from the query string and the label
				// renders as HTML, so characters such as < and & show as text.
				Label1.Text="没有查询到营业注册号为\""+HttpUtility.HtmlEncode(this.ViewState["yyzzzch"].ToString())+"\"的企业。";
			}



		}



		/// <summary>
		/// Returns an empty string for null. Otherwise it replaces the ASCII digits 0 to 9 and
		/// round brackets with their full-width forms and leaves letters and other punctuation as
		/// they are, so "No.8(B)" becomes "No.８（B）". The order of the Replace calls does not change
		/// the result, because no replacement produces a character that a later call looks for.
		/// </summary>
		private string DBCtoSBC(string strDBC)
		{
			if(strDBC==null)
			{
				return "";
			}
			else
			{
				return strDBC.Replace("1","１").Replace("2","２").Replace("3","３").Replace("4","４").Replace("5","５").Replace("6","６").Replace("7","７").Replace("8","８").Replace("9","９").Replace("0","０").Replace("(","（").Replace(")","）");
			}
		}


		/// <summary>
		/// 转换 utf-8 编码字符串至 unicode 编码
		/// </summary>
		public static string DefToUnicode(string defStr)
		{ 
			// The catch rethrows the same exception with its stack intact, so a null defStr still
			// reaches the caller as the ArgumentNullException that GetBytes raises.
			try { 
				// The string is encoded with the system's default code page, but Convert then
				// reads those bytes as UTF-8 (def) and re-encodes them as UTF-16. The result is
				// therefore the default-code-page bytes decoded as UTF-8.
				byte[] defBytes =(System.Text.Encoding.Default).GetBytes(defStr); 
				byte[] unicodeBytes =System.Text.Encoding.Convert(def,unicode,defBytes);

				// Decoding with the same unicode encoding used as Convert's target gives back the
				// converted text as a .NET string.
				return unicode.GetString(unicodeBytes); 
			} 
			catch { 
				throw; 
			} 
		}


	}
}
