/*
 * Shows a sales report selection page that fills a company list, a type list and a start-date
 * script, and displays the results in an iframe. By default the iframe loads
 * ReportGroupSale_Data.aspx. On the first request it binds the companies for the logged-in user's
 * company and points the iframe at the data page, passing only the type. Every request writes the
 * date control script again from the posted start date. Clicking GO builds a query string from the
 * date, the selected company, the type and a fixed stat point, and reloads the iframe.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using CALDETEC.Common.Data;
using CALDETEC.Common.Debug;
using CALDETEC.DataAccess;
using CALDETEC.BusinessRules;
using CALDETEC.Web.Toolkit;

namespace CALDETEC.Web.StatisticReport.SalesReport
{
	public class ReportGroupSale_Select : PageBase
	{
		protected System.Web.UI.WebControls.Label lblStartDate;
		protected System.Web.UI.WebControls.DropDownList ddlType;
		protected System.Web.UI.WebControls.ImageButton ibtGO;
		protected System.Web.UI.WebControls.DropDownList ddlCompany;
		protected System.Web.UI.WebControls.Label lblData;

		#region  Web Form 设计器生成的代码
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
			this.ibtGO.Click += new System.Web.UI.ImageClickEventHandler(this.ibtGO_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void Page_Load(object sender, System.EventArgs e)
		{
			// The company list and the first iframe are built only on the first request; on
			// postbacks the dropdowns keep their bound items.
			if (!IsPostBack)
			{
				//登录用户的公司，不取自请求
				int nCompanyID = nGetCompanyID();
				
				ddlCompanyBind(nCompanyID);
				
				string sPage=GetShowPage();

				string sType="1";
				// When no item is selected, the type falls back to "1".
				if (this.ddlType.SelectedIndex!=-1)
					sType=this.ddlType.SelectedItem.Value;
				// The type is URL-encoded and then the whole URL is HTML-attribute-encoded,
				// because it is spliced into raw markup.
				lblData.Text="<IFRAME language='C#'  id='Data' name='Data' marginWidth='0' marginHeight='0'" +
							" src='"+HttpUtility.HtmlAttributeEncode(sPage+"?sType=" +HttpUtility.UrlEncode(sType))+
							"' frameBorder='0' width='100%' scrolling='no' height='100%' runat='server'></IFRAME>";
			}

			// This runs on every request, so the date script always reflects the posted
			// txtStartDate.
			GetTimeParameter();
		}

		private string GetShowPage()
		{
			string sPage="ReportGroupSale_Data.aspx";
			string sShowPage=Request.Params["sShowPage"];
			// sShowPage is accepted only as a well-formed relative URI that does not start with
			// two slashes or backslashes. For example, "//host/x" or "\\host" keeps the default
			// page.
			if(sShowPage!=null && Uri.IsWellFormedUriString(sShowPage, UriKind.Relative)
				&& !(sShowPage.Length>1 && (sShowPage[0]=='/' || sShowPage[0]=='\\') && (sShowPage[1]=='/' || sShowPage[1]=='\\')))
				sPage=sShowPage;
			return sPage;
		}

		public void ddlCompanyBind(int nCompanyID)
		{
			//取集团下可以用的子公司

			DataTable dt= (new CompaniesDB()).GetCompanies(nCompanyID);
			// When GetCompanies returns no rows, a single row for the user's own company is
			// inserted so the dropdown has an entry.
			if(dt.Rows.Count==0)
			{
				DataRow dr=dt.NewRow();
				dr["CompanyID"]=nCompanyID;
				CompaniesDetail myCompanies = (new CompaniesDB()).GetCompaniesInfo(nCompanyID);
				dr["CompanyName"]=myCompanies.sCompanyName;
				dt.Rows.InsertAt(dr,0);
			}

			//加载选择列表
			this.ddlCompany.DataValueField="CompanyID";
			this.ddlCompany.DataTextField="CompanyName";	
			this.ddlCompany.DataSource=dt;	
			this.ddlCompany.DataBind();


			//这以权限控制接口
			int sSysRole=0;
			try
			{
				// A missing or non-numeric nSystemRole throws here, and the catch leaves the role
				// at 0, which disables the dropdown.
				sSysRole=int.Parse(Session["nSystemRole"].ToString());
                TraceDebug.nWriteLog(TraceChannel.TRACE0, sSysRole.ToString());
			}
			catch
			{
				TraceDebug.nWriteLog(TraceChannel.TRACE1, sSysRole.ToString());
			}

			// Roles 0–4 and 11 lock the dropdown to the bound company; any other role may choose a
			// company.
			switch (sSysRole)
			{
				case 0:
				case 1:
				case 2:
				case 3:
				case 4:
				case 11:
					this.ddlCompany.Enabled=false;
					return;
			}		
			//权限控制
			this.ddlCompany.Enabled=true;
		}
		private void GetTimeParameter()	
		{
			//时间参数
			System.DateTime dtStart=System.DateTime.Now;
			// An empty or unparsable txtStartDate leaves the date as today.
			if(Request.Params["txtStartDate"]!=null && Request.Params["txtStartDate"].ToString()!="")
			{
				
				CheckData myCheckData = new CheckData();
				if(myCheckData.IfStrtoDateTime(Request.Params["txtStartDate"]))
					dtStart=System.DateTime.Parse(Request.Params["txtStartDate"].ToString());
			}
			// Emits a client script that builds rlCtrl from the year, month and day of the chosen
			// date.
			lblStartDate.Text="<SCRIPT language=javascript>var StartDate=new rlCtrl('StartDate',"+dtStart.Year+","+
				dtStart.Month+","+
				dtStart.Day+");</SCRIPT>";


		}				

		private void ibtGO_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			DateTime dtStart=System.DateTime.Now;

			CheckData myCheckData = new CheckData();
			if(myCheckData.IfStrtoDateTime(Request.Params["txtStartDate"]))
				dtStart=System.DateTime.Parse(Request.Params["txtStartDate"].ToString());

			string sID=this.ddlCompany.SelectedItem.Value;
			string sName=this.ddlCompany.SelectedItem.Text;
			string sPage=GetShowPage();
			string sType="1";
			// The stat point is fixed at "5" and is appended without URL-encoding, unlike the
			// other values.
			string sStatPoint="5";
			if (this.ddlType.SelectedIndex!=-1)
				sType=this.ddlType.SelectedItem.Value;

			sPage=sPage+"?dtStartDate="+HttpUtility.UrlEncode(dtStart.ToShortDateString())+"&sCompanyID="+HttpUtility.UrlEncode(sID)+"&sName="+HttpUtility.UrlEncode(sName)+
				"&sType="+HttpUtility.UrlEncode(sType)+"&sStatPoint="+sStatPoint;
			lblData.Text="<IFRAME language='C#'  id='Data' name='Data' marginWidth='0' marginHeight='0'" +
				" src='"+HttpUtility.HtmlAttributeEncode(sPage)+
				"' frameBorder='0' width='100%' scrolling='no' height='100%' runat='server'></IFRAME>";
		}
	}
}
