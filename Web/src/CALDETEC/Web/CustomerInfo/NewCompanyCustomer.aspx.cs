using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using System.Diagnostics;
using System.Drawing;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Xml;

namespace CALDETEC.Web.CustomerInfo
{
	/// <summary>
	/// NewCompanyCustomer 的摘要说明。
	/// </summary>
	public class NewCompanyCustomer : CALDETEC.Web.PageBase
	{
		/// <summary>
		/// Shared by WriteCustomerInfoToXml, ShowCustomerInfoFromXml, InsertCustomerRelation and
		/// InsertCustomerIntentHouse. Each calls Load first, which replaces whatever an earlier
		/// method left, so no XML content carries over between them.
		/// </summary>
		XmlDocument doc=new XmlDocument();
		protected System.Web.UI.WebControls.Image Image3;
		protected System.Web.UI.WebControls.Label lblProjectName;
		protected System.Web.UI.WebControls.Label lblEntityTypeID;
		/// <summary>
		/// Holds value "2" for company and "1" for person on insert. Picking "1" makes
		/// ddlEntityType_SelectedIndexChanged send the browser to the person page, and
		/// LoadCustomerData disables the list in Update mode.
		/// </summary>
		protected System.Web.UI.WebControls.DropDownList ddlEntityType;
		/// <summary>
		/// Bound by ddlSaleActorBind to users of the current project with nSystemRole 1. A "-1"
		/// item means no operator chosen, and ButtonSave refuses to save with it.
		/// </summary>
		protected System.Web.UI.WebControls.DropDownList ddlSaleActor;
		protected System.Web.UI.WebControls.TextBox txtCustomerName;
		protected System.Web.UI.WebControls.TextBox txtsNameSpell;
		protected System.Web.UI.WebControls.DropDownList ddlPersonSize;
		
		protected System.Web.UI.WebControls.DropDownList ddlCompanyType;
		protected System.Web.UI.WebControls.TextBox txtWorkArea;
		protected System.Web.UI.WebControls.TextBox txtBusinessLicenseNo;
		protected System.Web.UI.WebControls.TextBox txtRegistedMoney;
		protected System.Web.UI.WebControls.DropDownList ddlCompanyWay;
		protected System.Web.UI.WebControls.TextBox txtBusinessRange;
		protected System.Web.UI.WebControls.TextBox txtsCompanyRegistedAddress;
		protected System.Web.UI.WebControls.DropDownList ddlCompanyTurnOver;
		protected System.Web.UI.WebControls.TextBox txtInterestRate;
		protected System.Web.UI.WebControls.DropDownList ddlCarCount;
		protected System.Web.UI.WebControls.TextBox txtCompanyAddr;
		protected System.Web.UI.WebControls.DropDownList ddlHouseServiceType;
		protected System.Web.UI.WebControls.TextBox txtHouseServiceRent;
		protected System.Web.UI.WebControls.TextBox txtAverageArea;
		protected System.Web.UI.WebControls.Label lblRegisteredTime;

		protected System.Web.UI.WebControls.DropDownList ddlRegisteredAddress;
		protected System.Web.UI.WebControls.TextBox txtnEntityTypeID;
		/// <summary>
		/// Hidden state that survives postbacks. It holds "Insert" or "Update", set once on the
		/// first request, and ibtSave_Click, CheckTheSame and ButtonSave all branch on its text.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtSaveStatus;
		/// <summary>
		/// The customer ID as text. It is "0" for a new customer, and LoadCustomerData skips
		/// loading when it is 0. ButtonSave, the iframe URLs and the search return URL all read it,
		/// so it must hold an integer.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtnCustomerID;
		/// <summary>
		/// The project ID as text. GetAndSetParameter sets it, and LoadCustomerData overwrites it
		/// with the stored customer's project. ButtonSave parses it with int.Parse.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtnProjectID;
		protected System.Web.UI.WebControls.TextBox txtnCompanyID;
		protected System.Web.UI.WebControls.Panel pnlContractData;
		protected System.Web.UI.WebControls.Image Image4;
		protected System.Web.UI.WebControls.TextBox txtIncorporator;	
		protected System.Web.UI.WebControls.DropDownList ddlIncorporatorNational;
		protected System.Web.UI.WebControls.RadioButtonList rblIncorporatorSex;
		protected System.Web.UI.WebControls.DropDownList ddlIncorporatorCertificationName;
		protected System.Web.UI.WebControls.Label lblBirthday;
		protected System.Web.UI.WebControls.TextBox txtIncorporatorCertificationNo;
		protected System.Web.UI.WebControls.TextBox txtIncorporatorTel;
		protected System.Web.UI.WebControls.Panel pnlPark_Fitment;
		protected System.Web.UI.WebControls.Image Image1;
		protected System.Web.UI.WebControls.TextBox txtsFirstTelephone;
		protected System.Web.UI.WebControls.TextBox txtsMobile;
		protected System.Web.UI.WebControls.TextBox txtsFamilyTelephone;
		protected System.Web.UI.WebControls.TextBox txtsTelephone;
		protected System.Web.UI.WebControls.TextBox txtsFax;
		protected System.Web.UI.WebControls.TextBox txtsEmail;
		protected System.Web.UI.WebControls.TextBox txtsAddress;
		protected System.Web.UI.WebControls.TextBox txtsPostalNo;
		protected System.Web.UI.WebControls.Panel Panel1;
		protected System.Web.UI.WebControls.Image Image2;
		protected System.Web.UI.WebControls.Label lblRelationFrame;
		protected System.Web.UI.WebControls.Panel pnlRelation;
		protected System.Web.UI.WebControls.Image Image5;
		protected System.Web.UI.WebControls.ImageButton ibtnSearch;
		protected System.Web.UI.WebControls.Label lblIntentFrame;
		protected System.Web.UI.WebControls.Panel Panel2;
		protected System.Web.UI.WebControls.TextBox txtSystemRole;
		protected System.Web.UI.WebControls.TextBox txtUserID;
		protected System.Web.UI.HtmlControls.HtmlGenericControl Div2;
		/// <summary>
		/// Collects JavaScript statement text such as SetValue(...) and ScrollPage(...).
		/// ShowCustomerInfoFromXml and LoadCustomerData start it with a plain assignment, which
		/// drops any earlier text, so later additions must use +=.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtScript;
		protected System.Web.UI.WebControls.Image Imagec1;
		protected System.Web.UI.WebControls.TextBox txtdlSubjectiveRate;
		protected System.Web.UI.WebControls.DropDownList ddlPhaseID2;
		protected System.Web.UI.WebControls.DropDownList ddlEventType;
		protected System.Web.UI.WebControls.TextBox txtdtEventTime;
		protected System.Web.UI.WebControls.TextBox txtsDescription;
		protected System.Web.UI.WebControls.Panel PanelEvent;

		/// <summary>
		/// UCButtonList用于输入模块执行时，保存和取消按钮的布局控制
		/// </summary>
		public System.Web.UI.UserControl myUCButtonList;
		/// <summary>
		/// UCCounty用于输入地域的用户控件
		/// </summary>
		public System.Web.UI.UserControl UCCounty;
		/// <summary>
		/// Reused node reference. WriteCustomerInfoToXml and the two Insert methods point it at a
		/// User element, while ShowCustomerInfoFromXml points it at that user's CompanyCustomer
		/// child, so what it refers to depends on which method ran last.
		/// </summary>
		private XmlNode OldUser;//旧的节点

		
		protected System.Web.UI.WebControls.ValidationSummary ValidationSummary1;
		protected System.Web.UI.WebControls.RequiredFieldValidator rfvCustomerName;
		protected System.Web.UI.WebControls.RequiredFieldValidator rfvFirstTelephone;
		protected System.Web.UI.WebControls.TextBox txtBirthday;
		protected System.Web.UI.WebControls.Label lblNote;
		protected System.Web.UI.WebControls.ImageButton ibtSureAdd;
		protected System.Web.UI.WebControls.ImageButton ibtCancelAdd;
		/// <summary>
		/// Shown by CheckTheSame when a matching customer exists. ibtSureAdd then saves anyway and
		/// ibtCancelAdd leaves the page.
		/// </summary>
		protected System.Web.UI.WebControls.Panel pnlNote;
		protected System.Web.UI.WebControls.DropDownList ddlDevelopType;
		protected System.Web.UI.WebControls.DropDownList ddlIdentityTypeID;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator2;

		/// <summary>
		/// Setup runs only on the first GET. On postbacks the controls keep their values through
		/// view state and the hidden text boxes, and the click handlers work from those.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			if(!this.IsPostBack)
			{
				// A missing sSaveStatus parameter means a new customer. Any other text is stored
				// as given, but only "Insert" and "Update" change behaviour later.
				string sSaveStatus="Insert";
				if(Request.Params["sSaveStatus"]!=null)
					sSaveStatus=Request.Params["sSaveStatus"].ToString();//代表新增或修改用于区分动作的控制开关

				// The "0" placeholder items matter because ButtonSave parses every posted dropdown
				// value with int.Parse. A list posted with no value would make that call throw.
				if(sSaveStatus=="Insert")
				{
					//下拉框绑定
					this.ddlCarCount.Items.Add(new ListItem("- -","0"));
					this.ddlCompanyTurnOver.Items.Add(new ListItem("- -","0"));
					this.ddlCompanyType.Items.Add(new ListItem("- -","0"));
					this.ddlCompanyWay.Items.Add(new ListItem("- -","0"));
					
					// The company item is added first, so it is the default selection. Choosing
					// the person item triggers the redirect in ddlEntityType_SelectedIndexChanged.
					this.ddlEntityType.Items.Add(new ListItem("公司客户","2"));
					this.ddlEntityType.Items.Add(new ListItem("个人客户","1"));

					this.ddlIncorporatorNational.Items.Add(new ListItem("中国","100"));
					this.ddlIncorporatorCertificationName.Items.Add(new ListItem("- -","0"));
					this.ddlPersonSize.Items.Add(new ListItem("- -","0"));
					this.ddlHouseServiceType.Items.Add(new ListItem("- -","0"));
					// This list gets a single item with value "2". ButtonSave still checks the
					// posted value and rejects 0 on insert.
					this.ddlDevelopType.Items.Add(new ListItem("意向客户","2") );
					this.ddlIdentityTypeID.Items.Add(new ListItem("- -","0"));
				}
				
				// Added in both modes. Its value "0" makes CustomerEventTypeInsert skip writing an
				// event unless the user picks a real type.
				this.ddlEventType.Items.Add(new ListItem("- -","0"));
				this.txtSaveStatus.Text=sSaveStatus;
				// Must run before InitNewCompanyCustomer, which reads txtnCustomerID for the
				// iframe URLs and, through LoadCustomerData, for the database lookup.
				this.GetAndSetParameter();
				this.InitNewCompanyCustomer(sSaveStatus);
			}
		}
		


		#region Web 窗体设计器生成的代码
		/// <summary>
		/// Event wiring must happen at init so the handlers are attached before postback events are
		/// raised later in the page lifecycle.
		/// </summary>
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			base.OnInit(e);
			// The cast requires myUCButtonList to be a UCButtonList. Any other user control throws
			// InvalidCastException here, before either button handler is attached.
			this.CALDETEC_PageInit(this);

			((CALDETEC.Web.Include.UCButtonList)this.myUCButtonList).ibtCancel.Click +=new System.Web.UI.ImageClickEventHandler(this.ibtCancel_Click);
			((CALDETEC.Web.Include.UCButtonList)this.myUCButtonList).ibtSave.Click +=new System.Web.UI.ImageClickEventHandler(this.ibtSave_Click);
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.ddlEntityType.SelectedIndexChanged += new System.EventHandler(this.ddlEntityType_SelectedIndexChanged);
			this.ibtnSearch.Click += new System.Web.UI.ImageClickEventHandler(this.ibtnSearch_Click);
			this.ibtSureAdd.Click += new System.Web.UI.ImageClickEventHandler(this.ibtSureAdd_Click);
			this.ibtCancelAdd.Click += new System.Web.UI.ImageClickEventHandler(this.ibtCancelAdd_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion
		
				#region 页面功能
		/// <summary>
		/// 控制ListFrame加载页面
		/// </summary>
		/// <param name="sSaveStatus"></param>
		public void InitNewCompanyCustomer(string sSaveStatus)
		{
			((CALDETEC.Web.Include.UCButtonList)this.myUCButtonList).ibtListSaveAndCancel();//控制ibtSave和ibtCancel按钮生成以list为方向的表格
			// Every value placed in the single-quoted src attribute goes through EncodeQueryValue,
			// so text such as an apostrophe cannot end the attribute early.
			this.lblRelationFrame.Text = "<IFRAME language='C#' id='ListFrame' style='BACKGROUND-COLOR: transparent;z-index:10' name='Main' marginWidth='0' marginHeight='0' src='NewCompanyCustomerRelation.aspx?nCustomerID=" + this.EncodeQueryValue(this.txtnCustomerID.Text) + "&sSaveStatus=" + this.EncodeQueryValue(sSaveStatus) + "' frameBorder='0' width='100%' scrolling='no' height='100%' runat='server'></IFRAME>";
			// nNewHouseID is present only when the page is reopened from the intent-house search.
			// In that case the form is rebuilt from the XML stash instead of from the database.
			if(Request.Params["nNewHouseID"]==null)
			{
				this.lblIntentFrame.Text = "<IFRAME language='C#' id='ListFrame1' style='BACKGROUND-COLOR: transparent;z-index:10' name='Main1' marginWidth='0' marginHeight='0' src='NewCompanyCustomerIntent.aspx?sSaveStatus=" + this.EncodeQueryValue(sSaveStatus) + "&nCustomerID=" + this.EncodeQueryValue(this.txtnCustomerID.Text) + "' frameBorder='0' width='100%' scrolling='no' height='100%' runat='server'></IFRAME>";
			
				// Only Update loads the stored record. Insert keeps the empty form with its
				// placeholder items.
				if(sSaveStatus=="Update")
				{
					this.LoadCustomerData();
					this.ddlEntityType.Enabled = false;//后加的
				}
			}
			else
			{
				// The incoming nNewHouseID is passed on to the intent subpage. EncodeQueryValue
				// turns a null into an empty string.
				this.lblIntentFrame.Text = "<IFRAME language='C#' id='ListFrame1' style='BACKGROUND-COLOR: transparent;z-index:10' name='Main1' marginWidth='0' marginHeight='0' src='NewCompanyCustomerIntent.aspx?nNewHouseID=" + this.EncodeQueryValue(Request.Params["nNewHouseID"]) + "&sSaveStatus=" + this.EncodeQueryValue(sSaveStatus) + "&nCustomerID=" + this.EncodeQueryValue(this.txtnCustomerID.Text) + "' frameBorder='0' width='100%' scrolling='no' height='100%' runat='server'></IFRAME>";
				this.ShowCustomerInfoFromXml();//返回在新楼盘选择的搜寻关键字
				// Must come after ShowCustomerInfoFromXml, because that method starts txtScript
				// with a plain assignment and would drop this call. When no stash exists, the call
				// is appended to the empty script.
				txtScript.Text+="ScrollPage(1150);";
			}
		}

		/// <summary>
		/// 对URL参数值进行编码，用于单引号包围的属性中
		/// </summary>
		/// <param name="sValue"></param>
		/// <returns></returns>
		private string EncodeQueryValue(string sValue)
		{
			// Null is mapped to an empty string, because Request.Params returns null for a missing
			// key.
			if(sValue==null)
				return "";
			// Any apostrophe left after URL encoding becomes %27. For example, O'Neil yields
			// O%27Neil, which cannot close the surrounding single-quoted attribute.
			return HttpUtility.UrlEncode(sValue).Replace("'","%27");
		}

	
		/// <summary>
		/// 参数的获取和设置，数据绑定等
		/// </summary>
		public void GetAndSetParameter()
		{
			int nProjectID,nCompanyID;
			// A non-blank query value takes precedence over the session. Either source must hold
			// an integer, or int.Parse throws. The session fallback also throws when the key is
			// absent.
			if(Request.Params["nCompanyID"]!=null && Request.Params["nCompanyID"].Trim()!="")
				nCompanyID=int.Parse(Request.Params["nCompanyID"].ToString());
			else
				nCompanyID=int.Parse(Session["nCompanyID"].ToString());

			this.txtnCompanyID.Text=nCompanyID.ToString();
			if(Request.Params["nProjectID"]!=null && Request.Params["nProjectID"].Trim()!="")
				nProjectID=int.Parse(Request.Params["nProjectID"].ToString());
			else
				nProjectID=int.Parse(Session["nProjectID"].ToString());

			this.txtnProjectID.Text=nProjectID.ToString();//设定项目ID

			// Parsing and reprinting normalises the text, so "0012" is stored as "12". A
			// non-numeric value throws FormatException here.
			if(Request.Params["nCustomerID"]!=null && Request.Params["nCustomerID"].Trim()!="")
				this.txtnCustomerID.Text = int.Parse(Request.Params["nCustomerID"].ToString()).ToString();
			else
				this.txtnCustomerID.Text="0";

			int nEntityTypeID;
			if(Request.Params["nEntityTypeID"]!=null && Request.Params["nEntityTypeID"].Trim()!="")
				nEntityTypeID=int.Parse(Request.Params["nEntityTypeID"]);
			else
				nEntityTypeID=2;//默认是公司客户

			// Must bind before anything reads ddlSaleActor.SelectedItem, including the Session
			// write at the end of ddlSaleActorBind.
			this.ddlSaleActorBind(nProjectID);//操作人绑定

			//0表示显示本项目房地产信息下的所有地区
			((CALDETEC.Web.PublicPage.County)this.UCCounty).ShowCounty("0","UCCounty_",true);//地区绑定

			// Binds ddlRegisteredAddress, which ddlSelected searches just below. Reordering these
			// calls would leave nothing to select.
			this.DataRefresh(nProjectID);

			// Phases must be bound before ShowCustomerInfoFromXml or DataRefreshOpportunityInfo
			// tries to select the stored phase.
			this.ListAllPhaseID(nProjectID);

			//客户事件处理
			this.txtdtEventTime.Text = System.DateTime.Now.ToShortDateString();
			//项目地点选择
			this.ddlSelected(this.ddlRegisteredAddress,nProjectID.ToString());

			// Becomes sProjectName on insert in ButtonSave. It reflects whichever project item
			// ended up selected.
			this.lblProjectName.Text = this.ddlRegisteredAddress.SelectedItem.Text;


		}


		/// <summary>
		/// 日期控件浏览器div刷新
		/// </summary>
		public void DataRefresh(int nProjectID)
		{
			// Emits a script that builds the rlCtrl date control preset to today's year, month and
			// day. ShowCustomerInfoFromXml and LoadCustomerData replace this text with the stored
			// date.
			this.lblRegisteredTime.Text = "<SCRIPT language=javascript>var RegisteredTime=new rlCtrl('RegisteredTime'," +
				DateTime.Now.Year+ "," + DateTime.Now.Month + "," + DateTime.Now.Day+");</SCRIPT>";          	
			this.ListAllProject();
		}

		
		/// <summary>
		/// ddl绑定设置为项目所在地
		/// </summary>
		/// <param name="ddlObject"></param>
		/// <param name="ID"></param>
		private void ddlSelected(DropDownList ddlObject,string ID)
		{
			//设定给定的，如果没有ID,指向不变
			if(ID!="")
			{
				// Linear search by item value. An empty ID, or an ID no item matches, leaves the
				// current selection unchanged.
				for(int i=0;i<ddlObject.Items.Count;i++)
					if(ID==ddlObject.Items[i].Value.ToString())
					{
						// Clearing the selection first matters because a DropDownList throws while
						// rendering if more than one item has Selected set.
						ddlObject.SelectedIndex=-1;
						ddlObject.Items[i].Selected=true;
						break;
					}
			}
		}
		
		/// <summary>
		/// 取得用户定义的运行参数
		/// </summary>
		/// <param name="ddlObject">绑定对象名称</param>
		/// <param name="sParameterName">运行参数名称</param>
		private void ListRunTimeParame(DropDownList ddlObject,string sParameterName)
		{
			// The query returns the nID and sParameterValue columns for rows whose sParameterName
			// equals the given name. The condition is passed as an operator-prefixed fragment
			// paired with its field name.
			string[] sOutPut=new string[]{"nID","sParameterValue"};
			//设定输入条件
			string[] sFieldName=new string[]{"sParameterName"};
			string[] sValues=new string[]{"='" + sParameterName + "'"};//参数值
			CALDETEC.Common.Debug.TraceDebug.nWriteLog(3,"客户信息（客户资料页面层）","ListRunTimeParame()",sFieldName);
			CALDETEC.Common.Debug.TraceDebug.nWriteLog(3,"客户信息（客户资料页面层）","ListRunTimeParame()",sOutPut);
			CALDETEC.Common.Debug.TraceDebug.nWriteLog(3,"客户信息（客户资料页面层）","ListRunTimeParame()",sValues);

			CALDETEC.DataAccess.RunTimeParameterDB GetInfo=new CALDETEC.DataAccess.RunTimeParameterDB();
			CALDETEC.Common.Data.RunTimeParameterDetail[] Details= GetInfo.GetRunTimeParameterInfo(sOutPut,sFieldName,sValues);

			if(Details!=null)
			{
				DataTable dt=CALDETEC.Common.ArraryToDataTable.rConvertArraryToDataTable(Details,typeof(CALDETEC.Common.Data.RunTimeParameterDetail));
				// An empty result still yields one "0" item, so the bound list never renders empty
				// and its value always parses as an integer.
				if(dt.Rows.Count==0)
				{
					DataRow dr = dt.NewRow();
					dr["nID"]="0";
					dr["sParameterValue"]="没有数据";

					dt.Rows.InsertAt(dr,0);
				}

				ddlObject.DataTextField="sParameterValue";
				ddlObject.DataValueField="nID";
				ddlObject.DataSource=dt;
				ddlObject.DataBind();
			}
			else
			{
				// When the data layer returns null, a two-column table with the same single "0"
				// row is built by hand so the binding code stays the same.
				DataTable dt=new DataTable();
				dt.Columns.Add(new DataColumn("nID",typeof(int)));
				dt.Columns.Add(new DataColumn("sParameterValue",typeof(string)));

				DataRow dr = dt.NewRow();
				dr["nID"]="0";
				dr["sParameterValue"]="没有数据";
				dt.Rows.InsertAt(dr,0);

				ddlObject.DataTextField="sParameterValue";
				ddlObject.DataValueField="nID";
				ddlObject.DataSource=dt;
				ddlObject.DataBind();
			}
		}

		/// <summary>
		/// 房地产项目信息ddlRegisteredAddress绑定
		/// </summary>
		private void ListAllProject()
		{
			// Loads every realty project. ddlRegisteredAddress shows the project names and uses
			// nProjectID as item values, which later become nRegisteredAddressID.
			CALDETEC.DataAccess.RealtyProjectsDB GetInfo=new CALDETEC.DataAccess.RealtyProjectsDB();
			CALDETEC.Common.Data.RealtyProjectsDetail[] Details=GetInfo.rGetAllProjectInfo();
		
			this.ddlRegisteredAddress.DataValueField="nProjectID";
			this.ddlRegisteredAddress.DataTextField="sProjectName";

			if(Details!=null)
			{
				DataTable dt=CALDETEC.Common.ArraryToDataTable.rConvertArraryToDataTable(Details,typeof(CALDETEC.Common.Data.RealtyProjectsDetail));
				if(dt.Rows.Count==0)
				{
					DataRow dr = dt.NewRow();
					dr["nID"]="0";
					dr["sParameterValue"]="没有数据";

					dt.Rows.InsertAt(dr,0);
				}
				this.ddlRegisteredAddress.DataSource=dt;
				this.ddlRegisteredAddress.DataBind();
			}
			else
			{
				DataTable dt=new DataTable();
				dt.Columns.Add(new DataColumn("nID",typeof(int)));
				dt.Columns.Add(new DataColumn("sParameterValue",typeof(string)));

				DataRow dr = dt.NewRow();
				dr["nID"]="0";
				dr["sParameterValue"]="没有数据";
				dt.Rows.InsertAt(dr,0);

				this.ddlRegisteredAddress.DataSource=dt;
				this.ddlRegisteredAddress.DataBind();
			}
		}

		/// <summary>
		/// 国家&地区代码表ddlIncorporatorNational绑定
		/// </summary>
		private void ListCountryCode()
		{
			CALDETEC.DataAccess.CountryCodeDB GetInfo=new CALDETEC.DataAccess.CountryCodeDB();
			// Requests all columns for all country codes and binds them straight to
			// ddlIncorporatorNational. No placeholder row is added here.
			CALDETEC.Common.Data.CountryCodeDetail[] Details=GetInfo.GetCountryCodeInfo("*","","");

			DataTable dt=CALDETEC.Common.ArraryToDataTable.rConvertArraryToDataTable(Details,typeof(CALDETEC.Common.Data.CountryCodeDetail));

			this.ddlIncorporatorNational.DataSource=dt;
			this.ddlIncorporatorNational.DataBind();
		}

		/// <summary>
		/// 进行选择切换，调入个人客户信息编辑界面
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void ddlEntityType_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			string sURL="";
			// Only value "1" navigates away. The redirect is done by script written into the
			// response, carrying the current company, project and customer IDs with
			// nEntityTypeID=1.
			if(this.ddlEntityType.SelectedItem.Value.Trim()=="1")
			{
				sURL="NewPersonCustomer.aspx?nReturnStatus=0&nCompanyID=" + txtnCompanyID.Text + "&nProjectID=" + txtnProjectID.Text + "&nCustomerID=" + txtnCustomerID.Text + "&nEntityTypeID=1&sPageCode=CustomerInfo";	//个人客户类型ID
				Response.Write("<script Language=javascript>this.location.href='" + sURL + "';</script>");
			}
		}
		
		/// <summary>
		/// 处理是否为null的添加到下拉菜单中
		/// </summary>
		/// <param name="nProjectID"></param>
		/// <returns></returns>
		private int ddlSaleActorBind(int nProjectID)		//对市场人员，绑定只属于该Operator的销售人员，后加的20041210
		{
			// Returns nUserID and sUserName for users tied to this project whose nSystemRole
			// equals 1.
			string[] sOutPut=new string[]{"nUserID","sUserName"};
			string[] sFieldName=new string[]{"nProjectID","nSystemRole"};
			string[] sValues=new string[]{"=" + nProjectID.ToString() ,"=1"};
			CALDETEC.DataAccess.Role2UserDB getinfo=new CALDETEC.DataAccess.Role2UserDB();
			CALDETEC.Common.Data.UserAndRoleDetail [] Details=getinfo.rGetUserRole(sOutPut,sFieldName,sValues);

			DataTable dt=new DataTable();		
			// The list is bound only when rows came back. Otherwise it keeps whatever items it had
			// before.
			if(Details!=null && Details.Length>0)
			{
				dt=CALDETEC.Common.ArraryToDataTable.rConvertArraryToDataTable(Details,typeof(CALDETEC.Common.Data.UserAndRoleDetail));

				this.ddlSaleActor.DataSource=dt;
				this.ddlSaleActor.DataBind();
			}

			// "-1" marks the "=all=" item. ButtonSave treats an operator ID of -1 as no selection
			// and refuses to save.
			string nOperatorID="-1";//显示为‘=所有='
			// Despite its name, this value comes from Session["nSystemRole"]. When it equals 1 and
			// rows exist, the dropdown is disabled so the user cannot change the operator.
			int nUserID=int.Parse(Session["nSystemRole"].ToString());
			if(Details!=null)
			{
				for(int i=0;i<Details.Length;i++)
					if(this.ddlSaleActor.Items[i].Value.ToString()==nOperatorID)
					{
						this.ddlSaleActor.SelectedIndex=-1;
						this.ddlSaleActor.SelectedIndex=i;
						break;
					}
			}

			if(nUserID==1 && Details!=null)
				this.ddlSaleActor.Enabled=false;

			// With no rows at all, the "-1" item is inserted at the top and selected when nothing
			// else is, so SelectedItem below is not null.
			if(Details==null)
			{
				this.ddlSaleActor.Items.Insert(0,new ListItem("=所有=",nOperatorID));
				if(this.ddlSaleActor.SelectedIndex==-1)
					this.ddlSaleActor.SelectedIndex=0;		//指向0即=所有=
			}

			// Publishes the chosen operator ID in session under SelectOperatorID for other pages
			// to read.
			Session["SelectOperatorID"]=this.ddlSaleActor.SelectedItem.Value.ToString();


			return 0;
		}


		/// <summary>
		/// 执行SAVE按钮执行的方法
		/// </summary>
		public void ButtonSave()
		{
			CALDETEC.Web.Toolkit.CheckData check=new CALDETEC.Web.Toolkit.CheckData();
			// All four IDs come from hidden text boxes or the operator list, so a non-numeric
			// value throws FormatException before anything is saved.
			int nCompanyID= int.Parse(this.txtnCompanyID.Text)	;
			int nProjectID= int.Parse(this.txtnProjectID.Text)	;
			int nEntityTypeID=2;		//公司客户
			int nOperatorID= int.Parse(this.ddlSaleActor.SelectedItem.Value)	;
			int nCustomerID = int.Parse(this.txtnCustomerID.Text);
			string sSaveStatus= this.txtSaveStatus.Text 		;
			// Stops the save when the "-1" item is selected. The alert is written into the
			// response, and the button layout is rebuilt because the page re-renders.
			if(nOperatorID==-1)
			{
				string script="<script language= javascript>alert('请选择客户对应的业务员');</script>";
				Response.Write(script);
				((CALDETEC.Web.Include.UCButtonList)this.myUCButtonList).ibtListSaveAndCancel();
				return;
			}
			else
			{
				CALDETEC.Common.Data.CustomersDetail CustomerDetail=new CALDETEC.Common.Data.CustomersDetail();			
				// Insert starts from an empty detail and fills in the project and entity type.
				// nCustomerID 0 leaves the new ID to the data layer, which returns it from
				// nInsertCustomer.
				if(sSaveStatus=="Insert")
				{
					CustomerDetail.nProjectID=int.Parse(this.txtnProjectID.Text);
					CustomerDetail.sProjectName=this.lblProjectName.Text;
					CustomerDetail.nEntityTypeID=nEntityTypeID;
					CustomerDetail.nAvailableStatus=1;						//0-删除
					CustomerDetail.nCustomerID=0;							//customer表默认
					
					// Read from the raw posted form rather than the control. A missing field
					// throws, and the value 0 stops the save with an alert.
					CustomerDetail.nDevelopTypeID=int.Parse(Request.Params["ddlDevelopType"].ToString());
					if(CustomerDetail.nDevelopTypeID==0)
					{
						string script1="<script language= javascript>alert('请选择客户发展类型');</script>";
						Response.Write(script1);
						((CALDETEC.Web.Include.UCButtonList)this.myUCButtonList).ibtListSaveAndCancel();
						return;
					}

				}
				else if(sSaveStatus=="Update")
				{
					// Update starts from the stored record, so fields this form does not set keep
					// their saved values. The project and company IDs used for the final redirect
					// come from that record.
					CALDETEC.DataAccess.CustomersDB Getinfo=new CALDETEC.DataAccess.CustomersDB();
					CustomerDetail=Getinfo.GetCustomersInfo(nCustomerID);
					nProjectID=CustomerDetail.nProjectID;			//添加，以用于回到客户信息界面加载合同信息
					nCompanyID=CustomerDetail.nCompanyID;			//添加，以用于回到客户信息界面加载合同信息
				}

				CustomerDetail.nOperatorID=nOperatorID;
				CustomerDetail.sOperatorName=this.ddlSaleActor.SelectedItem.Text;
				CustomerDetail.sName=this.txtCustomerName.Text;
				CustomerDetail.sNameSpell=this.txtsNameSpell.Text;

				CustomerDetail.sIncorporator=this.txtIncorporator.Text;

				CustomerDetail.sIncorporatorCertificationNo=this.txtIncorporatorCertificationNo.Text;
				// The radio list must have a selection, or SelectedItem is null and this line
				// throws.
				CustomerDetail.sIncorporatorSex=this.rblIncorporatorSex.SelectedItem.Value;
				CustomerDetail.sCompanyPostalNo=this.txtsPostalNo.Text;
				CustomerDetail.sBusinessLicenseNo=this.txtBusinessLicenseNo.Text;
				CustomerDetail.sBusinessRange=this.txtBusinessRange.Text;
				CustomerDetail.sCompanyRegistedAddress=this.txtsCompanyRegistedAddress.Text;
				CustomerDetail.sRegisteredAddress=this.ddlRegisteredAddress.SelectedItem.Text;
				CustomerDetail.nRegisteredAddressID=int.Parse(this.ddlRegisteredAddress.SelectedItem.Value);
				CustomerDetail.sAddress=this.txtsAddress.Text;
				CustomerDetail.sEmail=this.txtsEmail.Text;
				CustomerDetail.sTelephone=this.txtsTelephone.Text;
				CustomerDetail.sFax=this.txtsFax.Text;
				CustomerDetail.sFirstTelephone=this.txtsFirstTelephone.Text;
				CustomerDetail.sFamilyTelephone=this.txtsFamilyTelephone.Text;
				CustomerDetail.sMobile=this.txtsMobile.Text;
				CustomerDetail.sPostalNo=this.txtsPostalNo.Text;
				CustomerDetail.sCompanyWorkArea=this.txtWorkArea.Text;
				CustomerDetail.sCompanyRegistedMoney=this.txtRegistedMoney.Text;
				
				// The region control's value is parsed to an integer, so it must be numeric.
				CustomerDetail.nCompanyWorkDistrict=int.Parse(((CALDETEC.Web.PublicPage.County)this.UCCounty).GetCountyValue());

				CustomerDetail.sCompanyAddr=this.txtCompanyAddr.Text;
				CustomerDetail.sHouseServiceRent=this.txtHouseServiceRent.Text;
				CustomerDetail.sCompanyAverageArea=this.txtAverageArea.Text;
				CustomerDetail.sCompanyInterestRate=this.txtInterestRate.Text;

				//RegisterdTime是datetime类型的先判断是否为DateTime，若不是，则忽略，值是NULL
				if(check.IfStrtoDateTime(Request.Params["txtRegisteredTime"]))
				{
					CustomerDetail.dtRegisteredTime=DateTime.Parse(Request.Params["txtRegisteredTime"].ToString());
					CustomerDetail.dtRegisterSystemTime=DateTime.Parse(Request.Params["txtRegisteredTime"].ToString());
				}

				if(check.IfStrtoDateTime(this.txtBirthday.Text))
					CustomerDetail.dtIncorporatorBirthday=DateTime.Parse(this.txtBirthday.Text);
				
				// Each posted dropdown value must be present and an integer. A missing key gives
				// null, and calling ToString on it throws.
				CustomerDetail.nCompanyWayID=int.Parse(Request.Params["ddlCompanyWay"].ToString());
				CustomerDetail.nCompanyTurnOverID=int.Parse(Request.Params["ddlCompanyTurnOver"].ToString());
				CustomerDetail.nCompanyCarCountID=int.Parse(Request.Params["ddlCarCount"].ToString());
				CustomerDetail.nHouseServiceTypeID=int.Parse(Request.Params["ddlHouseServiceType"].ToString());
				CustomerDetail.nCompanyPersonSizeID=int.Parse(Request.Params["ddlPersonSize"].ToString());
				CustomerDetail.nIncorporatorNationalID=int.Parse(Request.Params["ddlIncorporatorNational"].ToString());
				CustomerDetail.nIncorporatorCertificationID=int.Parse(Request.Params["ddlIncorporatorCertificationName"].ToString());
				CustomerDetail.nCompanyTypeID=int.Parse(Request.Params["ddlCompanyType"].ToString());

				//客户证件类型：20050213
				try
				{
					CustomerDetail.nIdentityTypeID=int.Parse(Request.Params["ddlIdentityTypeID"].ToString());
				}
				catch
				{
				}


				// Records which operator, company and project performed the change, dated today.
				// The business layer receives it next to the customer detail.
				CALDETEC.Common.Data.OperatorDetail OperatorDetail=new CALDETEC.Common.Data.OperatorDetail();

				OperatorDetail.nCompanyID=int.Parse(this.txtnCompanyID.Text);
				OperatorDetail.nOperatorID=int.Parse(this.ddlSaleActor.SelectedItem.Value);
				OperatorDetail.nProjectID= int.Parse(this.txtnProjectID.Text);
				OperatorDetail.sOperatorCode=this.ddlSaleActor.SelectedItem.Text;
				OperatorDetail.dtOperatorDate=DateTime.Now.Date;

				// The order matters. The customer ID returned by nInsertCustomer is needed to
				// attach the stashed relation rows, then the intent houses, then the event.
				if(sSaveStatus=="Insert")
				{
					CALDETEC.Common.Debug.TraceDebug.nWriteLog(3,"客户信息（客户资料页面层）","Insert()","****************************Start");
					//开始执行新增过程

					try
					{
						//执行新增客户业务逻辑层方法
						CALDETEC.BusinessRules.CustomerMng GetInfo=new CALDETEC.BusinessRules.CustomerMng();
						//Insert会返回客户ID
						nCustomerID=GetInfo.nInsertCustomer(CustomerDetail,OperatorDetail);
						
						this.InsertCustomerRelation(nCustomerID);//2004.12.5

						this.InsertCustomerIntentHouse(nCustomerID);//2004.12.5后加的
						
						//20050307后加的
						//客户状态变更表插入事件
						this.CustomerEventTypeInsert(nCustomerID,nCompanyID,nProjectID);
					}
					catch
					{
						// An exception from any of the four calls replaces the ID with -31601,
						// whichever call raised it. The error lookup below then fetches the
						// message for that code.
						nCustomerID=-31601;
					}

					CALDETEC.Common.Debug.TraceDebug.nWriteLog(3,"客户信息（客户资料页面层）","Insert()入口参数：￥￥￥￥",CustomerDetail,typeof(CALDETEC.Common.Data.CustomersDetail));
					CALDETEC.Common.Debug.TraceDebug.nWriteLog(3,"客户信息（客户资料页面层）","Insert()返回值：￥￥￥￥","nCustomerID=" + nCustomerID.ToString());

				}
				else if(sSaveStatus=="Update")
				{
					CALDETEC.Common.Debug.TraceDebug.nWriteLog(3,"客户信息（客户资料页面层）","Update()","****************************Start");
					//开始执行更新过程
					try
					{
						CALDETEC.BusinessRules.CustomerMng GetInfo1=new CALDETEC.BusinessRules.CustomerMng();
						//更新前先插入客户原有信息
						GetInfo1.nInsertCustomerHistory(CustomerDetail,int.Parse(this.Session["nUserID"].ToString()));
						//Insert会返回客户ID
						nCustomerID=GetInfo1.nUpdateCustomer(CustomerDetail,OperatorDetail);
						////20050307后加的
						////客户状态变更表插入事件
						this.CustomerEventTypeInsert(CustomerDetail.nCustomerID,CustomerDetail.nCompanyID,CustomerDetail.nProjectID);
					}
					catch
					{
						// Any exception from the history write, the update or the event call sets
						// -31602, which is then looked up in the error table.
						nCustomerID=-31602;
					}

					CALDETEC.Common.Debug.TraceDebug.nWriteLog(3,"客户信息（客户资料页面层）","Update()入口参数：￥￥￥￥",CustomerDetail,typeof(CALDETEC.Common.Data.CustomersDetail));
					CALDETEC.Common.Debug.TraceDebug.nWriteLog(3,"客户信息（客户资料页面层）","Update()返回值：￥￥￥￥","nCustomerID=" + nCustomerID.ToString());
				}

				// A non-negative result counts as success. In the nested ReturnUrl the inner
				// parameters are joined with || rather than &, so the outer query string keeps
				// ReturnUrl as one value.
				if(nCustomerID>=0)
				{					
					//数据处理完毕
					
					//OK
					string s="../Include/WaitAndRedirect.aspx?ReturnUrl=../CustomerInfo/CustomerInfo.aspx?nCompanyID=" + nCompanyID.ToString() + "||nProjectID=" + nProjectID.ToString() + "||nReturnStatus=0";

					if(Request.Params["nTemplateID"]!=null && Request.Params["nTemplateID"].ToString()!="")
						s+="||nTemplateID="+Request.Params["nTemplateID"].ToString();
					// Response.Redirect(string) ends the response. After a successful save, the
					// closing log line at the end of this method does not run.
					Response.Redirect(s);	//判断是否为其他跳转
				}
				else
				{
					// The negative code is looked up in the error table and its description shown
					// in an alert. If the lookup itself throws, a generic alert is written
					// instead.
					CALDETEC.Common.Data.ErrorInformationsDetail ErrorInformation;
					try
					{
						CALDETEC.DataAccess.ErrorInformationsDB GetErrorInformation=new CALDETEC.DataAccess.ErrorInformationsDB();
						ErrorInformation=GetErrorInformation.GetErrorInformationsInfo(nCustomerID);	

						string script="<script language= javascript>alert('操作数据库错误：" + ErrorInformation.sErrorDescription + "');</script>";
						Response.Write(script);
					}
					catch
					{
						string script="<script language= javascript>alert('调用GetErrorInformationsInfo()错误!');</script>";
						Response.Write(script);
					}

				}

			}
		
			// Reached only on the error branch, because the success branch redirects and the
			// earlier checks return.
			CALDETEC.Common.Debug.TraceDebug.nWriteLog(1,"客户信息（客户资料页面层）","Insert()","****************************END");
		}

		/// <summary>
		/// 检查用于输入的客户的“姓名”和“首选电话”是否已经被输入过了,被输入过的提醒，重新编辑
		/// </summary>
		private void CheckTheSame()
		{
			string sSaveStatus= this.txtSaveStatus.Text ;
			// Only inserts are checked for duplicates. Updates go straight to ButtonSave.
			if(sSaveStatus=="Insert")
			{

				string[] sOutPut=new string[2]			//输出参数
				{
					"sOperatorName",
					"dtRegisteredTime"
				};

				string[] sFieldName=new string[4]		//输入条件名称
				{
					"nProjectID",
					"sFirstTelephone",
					"sName",
					"nEntityTypeID"
				};
				// A match needs the same project, the trimmed first telephone, the trimmed name
				// and entity type 2. Apostrophes are doubled because the values are embedded in
				// quoted condition text.
				string[] sValues=new string[4]			//输入条件值
				{
					"=" + txtnProjectID.Text,
					"='" + txtsFirstTelephone.Text.Trim().Replace("'","''") + "'",
					"='" + this.txtCustomerName.Text.Trim().Replace("'","''") + "'",
					"=2"		//公司客户
				};


				CALDETEC.DataAccess.CustomersDB GetInfo=new CALDETEC.DataAccess.CustomersDB();
				CALDETEC.Common.Data.CustomersDetail[] Details=GetInfo.rGetAllCustomerInfo(sOutPut,sFieldName,sValues);

				// On a match nothing is saved. The note shows who registered the customer and
				// when, and the user then chooses between ibtSureAdd and ibtCancelAdd.
				if(Details!=null && Details.Length>0)
				{
					//有重复信息
					this.pnlNote.Visible=true;
					this.lblNote.Text="<font color='red'>"+ Details[0].sOperatorName + "</font>于" + Details[0].dtRegisteredTime.ToShortDateString() + "<br>已经输入了此客户信息，<br>是否继续录入此客户信息？";
					((CALDETEC.Web.Include.UCButtonList)this.myUCButtonList).ibtListSaveAndCancel();//LoadDropDown加载图片按钮

					// The form is stashed and then read back so the dropdowns that are set through
					// txtScript appear again after this postback re-renders the page.
					this.WriteCustomerInfoToXml();
					this.ShowCustomerInfoFromXml();
				}
				else
					this.ButtonSave();
			}
			else
				this.ButtonSave();
		}

		/// <summary>
		/// 保存
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void ibtSave_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// On insert, the customer list's saved page and selection are dropped from session
			// before the check and save run.
			if(this.txtSaveStatus.Text.Trim()=="Insert")
			{
				Session.Remove("Customer_PageIndex");
				Session.Remove("Customer_SelectIndex");
			}
			this.CheckTheSame();
		}
		
		/// <summary>
		/// 点按返回
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void ibtCancel_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Returns to the customer list without saving, using the same || joined ReturnUrl form
			// as a successful save. Any nTemplateID is passed along.
			string s="../Include/WaitAndRedirect.aspx?ReturnUrl=../CustomerInfo/CustomerInfo.aspx?nCompanyID=" + this.txtnCompanyID.Text + "||nProjectID=" + this.txtnProjectID.Text + "||nReturnStatus=0";	

			if(Request.Params["nTemplateID"]!=null && Request.Params["nTemplateID"].ToString()!="")
				s+="||nTemplateID="+Request.Params["nTemplateID"].ToString();
			Response.Redirect(s);	//判断是否为其他跳转
		}

		#endregion
		
		
		/// <summary>
		/// 点按搜寻查找
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void ibtnSearch_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			string s="";

			// Opens the intent-house selector with a ReturnUrl pointing back here. Its inner
			// parameters use || so they stay inside the single ReturnUrl value.
			s="SelectIntentHouse.aspx?nOldHouseID=0&sPageCode=CustomerInfo&";

			s+="ReturnUrl=NewCompanyCustomer.aspx?sPageCode=CustomerInfo||sSaveStatus=" + this.txtSaveStatus.Text.Trim() + "||nCustomerID=" + txtnCustomerID.Text + "||nCompanyID=" + txtnCompanyID.Text + "||nProjectID=" + txtnProjectID.Text;	


			if(Request.Params["nTemplateID"]!=null && Request.Params["nTemplateID"].ToString()!="")
				s+="||nTemplateID="+this.EncodeQueryValue(Request.Params["nTemplateID"].ToString());


			// The form must be stashed before leaving. When the page is opened again with
			// nNewHouseID, InitNewCompanyCustomer restores these values from the XML.
			WriteCustomerInfoToXml();
			// Navigation happens by client script, so the rest of the page still renders before
			// the browser moves on.
			Response.Write("<script Language=javascript>this.location.href='" + s + "';</script>");

		}

		#region 界面数据文档化
		/// <summary>
		/// 页面cookies实现功能，界面数据存储和加载
		/// </summary>
		public void WriteCustomerInfoToXml()
		{
						//加载现有得到的内容，仅用于搜寻

			CALDETEC.Web.Toolkit.CheckData CD=new CALDETEC.Web.Toolkit.CheckData();
			// The file sits in the page's folder and holds one User element per session user ID.
			// Session["nUserID"] must be set, or this line throws.
			doc.Load(Server.MapPath("NewCustomer.xml"));
			OldUser=doc.SelectSingleNode("Users/User[@UserID='" + Session["nUserID"].ToString() + "']");
			// Attribute names written here must match those read in ShowCustomerInfoFromXml, which
			// reads most of them without a null check.
			XmlElement CompanyCustomerInformation=doc.CreateElement("CompanyCustomer");		//创建客户信息节点
			CompanyCustomerInformation.SetAttribute("CustomerName",this.txtCustomerName.Text);
			CompanyCustomerInformation.SetAttribute("sNameSpell",this.txtsNameSpell.Text);
			CompanyCustomerInformation.SetAttribute("WorkArea",this.txtWorkArea.Text);
			CompanyCustomerInformation.SetAttribute("BusinessLicenseNo",this.txtBusinessLicenseNo.Text);
			CompanyCustomerInformation.SetAttribute("RegistedMoney",this.txtRegistedMoney.Text);
			CompanyCustomerInformation.SetAttribute("BusinessRange",this.txtBusinessRange.Text);
			CompanyCustomerInformation.SetAttribute("sCompanyRegistedAddress",this.txtsCompanyRegistedAddress.Text);
			CompanyCustomerInformation.SetAttribute("InterestRate",this.txtInterestRate.Text);
			// Province and City are always "0". Only the county comes from the region control.
			CompanyCustomerInformation.SetAttribute("Province","0");//新工程中无法获得省 市数据
			CompanyCustomerInformation.SetAttribute("City","0");
			CompanyCustomerInformation.SetAttribute("County",((CALDETEC.Web.PublicPage.County)this.UCCounty).GetCountyValue());
			//20050217添加客户性质选择
			CompanyCustomerInformation.SetAttribute("DevelopType",Request.Params["ddlDevelopType"].ToString());

			CompanyCustomerInformation.SetAttribute("CompanyAddr",this.txtCompanyAddr.Text);
			CompanyCustomerInformation.SetAttribute("HouseServiceRent",this.txtHouseServiceRent.Text);
			CompanyCustomerInformation.SetAttribute("AverageArea",this.txtAverageArea.Text);

			// RegisteredTime is written only for a valid date. It is the one attribute
			// ShowCustomerInfoFromXml checks for null, falling back to today.
			if(CD.IfStrtoDateTime(Request.Params["txtRegisteredTime"]))
				CompanyCustomerInformation.SetAttribute("RegisteredTime",Request.Params["txtRegisteredTime"].ToString());

			CompanyCustomerInformation.SetAttribute("Incorporator",this.txtIncorporator.Text);
			CompanyCustomerInformation.SetAttribute("IncorporatorSex",this.rblIncorporatorSex.SelectedItem.Value);
			CompanyCustomerInformation.SetAttribute("IncorporatorCertificationNo",this.txtIncorporatorCertificationNo.Text);
			CompanyCustomerInformation.SetAttribute("IncorporatorTel",this.txtIncorporatorTel.Text);
			CompanyCustomerInformation.SetAttribute("Birthday",this.txtBirthday.Text);//添加生日项
			CompanyCustomerInformation.SetAttribute("FirstTelephone",this.txtsFirstTelephone.Text);
			CompanyCustomerInformation.SetAttribute("Mobile",this.txtsMobile.Text);
			CompanyCustomerInformation.SetAttribute("FamilyTelephone",this.txtsFamilyTelephone.Text);
			CompanyCustomerInformation.SetAttribute("Telephone",this.txtsTelephone.Text);
			CompanyCustomerInformation.SetAttribute("Fax",this.txtsFax.Text);
			CompanyCustomerInformation.SetAttribute("Email",this.txtsEmail.Text);
			CompanyCustomerInformation.SetAttribute("Address",this.txtsAddress.Text);
			CompanyCustomerInformation.SetAttribute("PostalNo",this.txtsPostalNo.Text);


			//下拉菜单绑定
			CompanyCustomerInformation.SetAttribute("EntityType","2");//客户类别ddlEntityType公司客户
			CompanyCustomerInformation.SetAttribute("IncorporatorNational",Request.Params["ddlIncorporatorNational"].ToString());
			CompanyCustomerInformation.SetAttribute("IncorporatorCertificationName",Request.Params["ddlIncorporatorCertificationName"].ToString());
			CompanyCustomerInformation.SetAttribute("PersonSize",Request.Params["ddlPersonSize"].ToString());
			CompanyCustomerInformation.SetAttribute("CompanyType",Request.Params["ddlCompanyType"].ToString());
			CompanyCustomerInformation.SetAttribute("CompanyWay",Request.Params["ddlCompanyWay"].ToString());
			CompanyCustomerInformation.SetAttribute("CompanyTurnOver",Request.Params["ddlCompanyTurnOver"].ToString());
			CompanyCustomerInformation.SetAttribute("CarCount",Request.Params["ddlCarCount"].ToString());
			CompanyCustomerInformation.SetAttribute("HouseServiceType",Request.Params["ddlHouseServiceType"].ToString());

			CompanyCustomerInformation.SetAttribute("IdentityTypeID",Request.Params["ddlIdentityTypeID"].ToString());	//客户证件类型

			CompanyCustomerInformation.SetAttribute("RegisteredAddress",this.ddlRegisteredAddress.SelectedItem.Value);

			// "-1" is stored as is. On restore, ShowCustomerInfoFromXml maps it to the session
			// user's ID.
			CompanyCustomerInformation.SetAttribute("SaleActor",this.ddlSaleActor.SelectedItem.Value);				//营销人员

			CompanyCustomerInformation.SetAttribute("EventType",Request.Params["ddlEventType"].ToString());
			CompanyCustomerInformation.SetAttribute("EventTime",this.txtdtEventTime.Text);
			CompanyCustomerInformation.SetAttribute("Description",this.txtsDescription.Text);
			CompanyCustomerInformation.SetAttribute("SubjectiveRate",this.txtdlSubjectiveRate.Text);
			CompanyCustomerInformation.SetAttribute("PhaseID2",this.ddlPhaseID2.SelectedItem.Value);

			// An existing user loses the old CompanyCustomer before the new one is added, so each
			// user keeps at most one stash. When none exists, RemoveChild throws and the empty
			// catch ignores it.
			if(OldUser!=null)
			{
				//存在
				try
				{
					//将该节点所属的公司客户属性删除，append新的node到上级节点下

					OldUser.RemoveChild(OldUser.SelectSingleNode("CompanyCustomer"));
				}
				catch
				{
				}
				//创建虚拟节点信息
				OldUser.AppendChild(CompanyCustomerInformation);
			}
			else
			{
				//创建新节点，此时doc中已存在user节点
				//创建虚拟节点信息
				XmlElement User=doc.CreateElement("User");
				// A first-time user gets a new User element under the document root. This requires
				// the file to already have a root element.
				User.SetAttribute("UserID",this.Session["nUserID"].ToString());
				User.AppendChild(CompanyCustomerInformation);
				doc.DocumentElement.AppendChild(User);

			}
			// The whole document is written back to the shared file.
			doc.Save(Server.MapPath("NewCustomer.xml"));

		}

		/// <summary>
		/// 显示从XML加载的数据
		/// </summary>
		public void ShowCustomerInfoFromXml()
		{
			//加载xml界面
			doc.Load(Server.MapPath("NewCustomer.xml"));
			// Selects this user's stash. When none exists, the method returns and leaves the
			// controls as they were.
			string strPath="Users/User[@UserID='" + Session["nUserID"].ToString() + "']/CompanyCustomer";
			OldUser=doc.SelectSingleNode(strPath);		//从doc中取出害搜寻的信息节点
			if(OldUser==null)
				return;
			// Every attribute read with .Value must exist in the stash, or a
			// NullReferenceException is thrown. WriteCustomerInfoToXml writes all of them except,
			// sometimes, RegisteredTime.
			this.txtCustomerName.Text=OldUser.Attributes["CustomerName"].Value;
			this.txtsNameSpell.Text=OldUser.Attributes["sNameSpell"].Value;
			this.txtWorkArea.Text=OldUser.Attributes["WorkArea"].Value;
			this.txtBusinessLicenseNo.Text=OldUser.Attributes["BusinessLicenseNo"].Value;
			this.txtRegistedMoney.Text=OldUser.Attributes["RegistedMoney"].Value;
			this.txtBusinessRange.Text=OldUser.Attributes["BusinessRange"].Value;
			this.txtsCompanyRegistedAddress.Text=OldUser.Attributes["sCompanyRegistedAddress"].Value;
			this.txtInterestRate.Text=OldUser.Attributes["InterestRate"].Value;

			this.txtCompanyAddr.Text=OldUser.Attributes["CompanyAddr"].Value;
			this.txtHouseServiceRent.Text=OldUser.Attributes["HouseServiceRent"].Value;
			this.txtAverageArea.Text=OldUser.Attributes["AverageArea"].Value;
			this.txtIncorporator.Text=OldUser.Attributes["Incorporator"].Value;
			this.txtIncorporatorCertificationNo.Text=OldUser.Attributes["IncorporatorCertificationNo"].Value;
			this.txtIncorporatorTel.Text=OldUser.Attributes["IncorporatorTel"].Value;
			this.txtsFirstTelephone.Text=OldUser.Attributes["FirstTelephone"].Value;
			this.txtsMobile.Text=OldUser.Attributes["Mobile"].Value;
			this.txtsFamilyTelephone.Text=OldUser.Attributes["FamilyTelephone"].Value;
			this.txtsTelephone.Text=OldUser.Attributes["Telephone"].Value;
			this.txtsFax.Text=OldUser.Attributes["Fax"].Value;
			this.txtsEmail.Text=OldUser.Attributes["Email"].Value;
			this.txtsAddress.Text=OldUser.Attributes["Address"].Value;
			this.txtsPostalNo.Text=OldUser.Attributes["PostalNo"].Value;

			//地区绑定
			((CALDETEC.Web.PublicPage.County)this.UCCounty).ShowCounty(OldUser.Attributes["County"].Value,"UCCounty_",true);


			DateTime RegisteredTime=DateTime.Now;
			// A missing or invalid RegisteredTime falls back to today, so the date control always
			// gets a year, month and day.
			if(OldUser.Attributes["RegisteredTime"]!=null && new CALDETEC.Web.Toolkit.CheckData().IfStrtoDateTime(OldUser.Attributes["RegisteredTime"].Value))
				RegisteredTime=DateTime.Parse(OldUser.Attributes["RegisteredTime"].Value);

			this.lblRegisteredTime.Text="<SCRIPT language=javascript>var RegisteredTime=new rlCtrl('RegisteredTime'," +
				RegisteredTime.Year + "," + RegisteredTime.Month + "," + RegisteredTime.Day+");</SCRIPT>";


			this.txtBirthday.Text=OldUser.Attributes["Birthday"].Value;

			// A value equal to the first item's value selects it. Any other stored value,
			// including an empty one, selects the second item.
			if(OldUser.Attributes["IncorporatorSex"].Value==this.rblIncorporatorSex.Items[0].Value)
				this.rblIncorporatorSex.SelectedIndex=0;
			else
				this.rblIncorporatorSex.SelectedIndex=1;

					
			//下拉菜单绑定
			this.txtScript.Text="SetValue(" + OldUser.Attributes["HouseServiceType"].Value + ",'ddlHouseServiceType','HouseServiceType');";
			this.txtScript.Text+="SetValue(" + OldUser.Attributes["DevelopType"].Value + ",'ddlDevelopType','DevelopTypeID');";
			this.txtScript.Text+="SetValue(" + OldUser.Attributes["IncorporatorNational"].Value + ",'ddlIncorporatorNational','CountryID');";//法人所属国家ddlIncorporatorNational
			this.txtScript.Text+="SetValue(" + OldUser.Attributes["IncorporatorCertificationName"].Value + ",'ddlIncorporatorCertificationName','Certification');";//法人证件类别
			// Entity type is always restored as 2, since this page stashes only company customers.
			this.txtScript.Text+="SetValue(2,'ddlEntityType','EntityTypeID');";//客户类别ddlEntityType公司客户
			this.txtScript.Text+="SetValue(" + OldUser.Attributes["PersonSize"].Value + ",'ddlPersonSize','PersonSize');";
			this.txtScript.Text+="SetValue(" + OldUser.Attributes["CompanyType"].Value + ",'ddlCompanyType','CompanyType');";
			this.txtScript.Text+="SetValue(" + OldUser.Attributes["CompanyWay"].Value + ",'ddlCompanyWay','CompanyWay');";
			this.txtScript.Text+="SetValue(" + OldUser.Attributes["CompanyTurnOver"].Value + ",'ddlCompanyTurnOver','CompanyTurnOver');";
			this.txtScript.Text+="SetValue(" + OldUser.Attributes["CarCount"].Value + ",'ddlCarCount','CarCount');";

			this.txtScript.Text+="SetValue(" + OldUser.Attributes["EventType"].Value + ",'ddlEventType','EventTypeID');";	//ddlEventType绑定

			//客户证件类型:20050213
			this.txtScript.Text+="SetValue(" + OldUser.Attributes["IdentityTypeID"].Value + ",'ddlIdentityTypeID','IdentityTypeID');";

			this.txtdtEventTime.Text=OldUser.Attributes["EventTime"].Value;

			this.txtsDescription.Text=OldUser.Attributes["Description"].Value;

			this.txtdlSubjectiveRate.Text=OldUser.Attributes["SubjectiveRate"].Value;
			// Phases are bound on the server, so they are selected directly rather than through
			// SetValue.
			this.ddlSelected(this.ddlPhaseID2,OldUser.Attributes["PhaseID2"].Value);			//绑定ddlPhaseID2


			////ddlRegisteredAddress绑定，ddlSaleActor绑定
			if(OldUser.Attributes["SaleActor"].Value=="-1")		//在添加时，绑定到当前用户，而已有用户绑定到已有的
				this.ddlSelected(this.ddlSaleActor,this.Session["nUserID"].ToString());
			else
				this.ddlSelected(this.ddlSaleActor,OldUser.Attributes["SaleActor"].Value);


			this.ddlSelected(this.ddlRegisteredAddress,OldUser.Attributes["RegisteredAddress"].Value);		//绑定ddlRegisteredAddress

		}

		/// <summary>
		/// 添加新客户时保存用户关系表
		/// </summary>
		/// <param name="nCustomerID">公司客户ID</param>
		private void InsertCustomerRelation(int nCustomerID)
		{
			CALDETEC.Common.Data.CustomerRelationDetail CustomerRelationDetail=new CALDETEC.Common.Data.CustomerRelationDetail();
			CALDETEC.DataAccess.CustomerRelationDB CustomerRelationDB=new CALDETEC.DataAccess.CustomerRelationDB();
			//加载xml界面
			doc.Load(Server.MapPath("CustomerRelation.xml"));
			// Relation rows entered in the relation subpage wait under this user's User element
			// until the customer has an ID. With no element, nothing is inserted.
			OldUser=doc.SelectSingleNode("Users/User[@UserID='" + Session["nUserID"].ToString() + "']");		

			if(OldUser==null)
				return;
			XmlNodeList xNodeList=OldUser.ChildNodes;
			System.Collections.IEnumerator ie=xNodeList.GetEnumerator();

			// One detail object is reused for every child node. Any field not reassigned in an
			// iteration keeps the previous node's value.
			CustomerRelationDetail.nCustomerID=nCustomerID;
			CustomerRelationDetail.nEntityTypeID=2;		//企业客户
			CustomerRelationDetail.nRelationisOwner=0;	//默认为无产权客户
			XmlNode nd;
			int ID = 0;
			while(ie.MoveNext())
			{
				nd=(XmlNode)(ie.Current);
				// "0" marks a top-level relation. Any other leader value is added to ID, the ID
				// returned by the first insert. For example, if the first insert returns 57, a
				// node whose leader is "1" gets 58.
				if(nd.Attributes["RelationLeaderID"].Value == "0")
					CustomerRelationDetail.nRelationLeaderID=int.Parse(nd.Attributes["RelationLeaderID"].Value);		//上级ID查找nd.Attributes["RelationLeaderID"].Value
				else
					CustomerRelationDetail.nRelationLeaderID = ID + int.Parse(nd.Attributes["RelationLeaderID"].Value);

				CustomerRelationDetail.sRelationCertificateName=nd.Attributes["RelationCertificateName"].Value;
				CustomerRelationDetail.sRelationCertificateNo=nd.Attributes["RelationCertificateNo"].Value;
				CustomerRelationDetail.sRelationEmail=nd.Attributes["RelationEmail"].Value;
				CustomerRelationDetail.sRelationFax=nd.Attributes["RelationFax"].Value;
				CustomerRelationDetail.sRelationFirstTelephone=nd.Attributes["RelationFirstTelephone"].Value;
				CustomerRelationDetail.sRelationMobile=nd.Attributes["RelationMobile"].Value;
				CustomerRelationDetail.sRelationName=nd.Attributes["RelationName"].Value;
				CustomerRelationDetail.sRelationRemark=nd.Attributes["RelationRemark"].Value;
				CustomerRelationDetail.sRelationSex=nd.Attributes["RelationSex"].Value;
				CustomerRelationDetail.sRelationTelephone=nd.Attributes["RelationTelephone"].Value;

				////客户机会关系20050214后加的

				try
				{
					CustomerRelationDetail.sRelationHeadshipName=nd.Attributes["RelationHeadshipName"].Value;				//职务名称（字符型）
					CustomerRelationDetail.nRelationHeadshipID=int.Parse(nd.Attributes["RelationHeadshipID"].Value);		//职务ID
				}
				catch
				{
				}


				//没有上层节点即第一条插入时ID=0，则方法返回客户ID,从第二条开始就要加上第一次循环得到的关系ID，int类型，关系ID增长1；
				if(ID ==0)
					ID = CustomerRelationDB.nInsertCustomerRelation(CustomerRelationDetail);
				else
					CustomerRelationDB.nInsertCustomerRelation(CustomerRelationDetail);
			}

			// The stored rows are cleared and the file saved, so a later save by the same user
			// does not insert them again.
			OldUser.RemoveAll();
			doc.Save(Server.MapPath("CustomerRelation.xml"));
		}

		/// <summary>
		/// 添加新客户时保存客户意向房屋表
		/// </summary>
		/// <param name="nCustomerID">公司客户ID</param>
		private void InsertCustomerIntentHouse(int nCustomerID)
		{
			CALDETEC.Common.Data.CustomerIntentDetail CustomerIntentDetail=new CALDETEC.Common.Data.CustomerIntentDetail();
			CALDETEC.DataAccess.CustomerIntentDB CustomerIntentDB=new CALDETEC.DataAccess.CustomerIntentDB();
			//加载xml界面
			doc.Load(Server.MapPath("CustomerIntentHouse.xml"));
			// Intent houses picked in the search and intent subpages wait here, per user, until
			// the new customer ID exists.
			OldUser=doc.SelectSingleNode("Users/User[@UserID='" + Session["nUserID"].ToString() + "']");		

			if(OldUser==null)
				return;
			XmlNodeList xNodeList=OldUser.ChildNodes;
			System.Collections.IEnumerator ie=xNodeList.GetEnumerator();
			CustomerIntentDetail.nCustomerID=nCustomerID;
			XmlNode nd;
			while(ie.MoveNext())
			{
				nd=(XmlNode)(ie.Current);

				// HouseID must parse as an integer, or the exception reaches ButtonSave and turns
				// the result into -31601.
				CustomerIntentDetail.nHouseID=int.Parse(nd.Attributes["HouseID"].Value);
				CustomerIntentDetail.sPrecedenceLevel=nd.Attributes["PrecedenceLevel"].Value;
				CustomerIntentDetail.sRemark=nd.Attributes["Remark"].Value;
				CustomerIntentDetail.sSaleStatus=nd.Attributes["SaleStatus"].Value;

				CustomerIntentDB.nInsertCustomerIntent(CustomerIntentDetail);

			}

			// Clearing and saving stops the same houses from being attached to the next customer
			// this user creates.
			OldUser.RemoveAll();
			doc.Save(Server.MapPath("CustomerIntentHouse.xml"));
		}
		#endregion
		/// <summary>
		/// 客户信息加载
		/// </summary>
		private void LoadCustomerData()
		{
			int nCustomerID= int.Parse(this.txtnCustomerID.Text)	;
			// ID 0 means no customer to load, and the form stays empty.
			if(nCustomerID!=0)								//0-无客户ID参数
			{
				CALDETEC.DataAccess.CustomersDB getinfo=new CALDETEC.DataAccess.CustomersDB();
				CALDETEC.Common.Data.CustomersDetail details=getinfo.GetCustomersInfo (nCustomerID);

				this.txtnProjectID.Text=details.nProjectID.ToString();
				this.lblProjectName.Text=details.sProjectName;
				this.txtCustomerName.Text=details.sName;
				this.txtsNameSpell.Text=details.sNameSpell;
				this.txtIncorporator.Text=details.sIncorporator;
				this.txtIncorporatorCertificationNo.Text=details.sIncorporatorCertificationNo;
				
				this.txtsPostalNo.Text=details.sCompanyPostalNo;
				this.txtBusinessLicenseNo.Text=details.sBusinessLicenseNo;
				this.txtBusinessRange.Text=details.sBusinessRange;
				this.txtsCompanyRegistedAddress.Text=details.sCompanyRegistedAddress;
				this.txtsAddress.Text=details.sAddress;
				this.txtsEmail.Text=details.sEmail;
				this.txtsTelephone.Text=details.sTelephone;
				this.txtsFax.Text=details.sFax;
				this.txtsFirstTelephone.Text=details.sFirstTelephone;
				this.txtsFamilyTelephone.Text=details.sFamilyTelephone;
				this.txtsMobile.Text=details.sMobile;
				this.txtsPostalNo.Text=details.sPostalNo;
				this.txtWorkArea.Text=details.sCompanyWorkArea;
				this.txtRegistedMoney.Text=details.sCompanyRegistedMoney;

				this.txtCompanyAddr.Text=details.sCompanyAddr;
				this.txtHouseServiceRent.Text=details.sHouseServiceRent;
				this.txtAverageArea.Text=details.sCompanyAverageArea;
				this.txtInterestRate.Text=details.sCompanyInterestRate;




				// These two lists are bound on the server, so they are selected directly by value.
				this.ddlSelected(this.ddlRegisteredAddress,details.nRegisteredAddressID.ToString());		//绑定ddlRegisteredAddress
				this.ddlSelected(this.ddlSaleActor,details.nOperatorID.ToString())	;		//绑定ddlSaleActor

				//下拉菜单绑定
				this.txtScript.Text="SetValue(" + details.nCompanyWayID.ToString() + ",'ddlCompanyWay','CompanyWay');";
				this.txtScript.Text+="SetValue(" + details.nDevelopTypeID.ToString() + ",'ddlDevelopType','DevelopTypeID');";
				this.txtScript.Text+="SetValue(" + details.nCompanyTurnOverID.ToString() + ",'ddlCompanyTurnOver','CompanyTurnOver');";
				this.txtScript.Text+="SetValue(" + details.nCompanyCarCountID.ToString() + ",'ddlCarCount','CarCount');";
				this.txtScript.Text+="SetValue(" + details.nEntityTypeID.ToString() + ",'ddlEntityType','EntityTypeID');";
				this.txtScript.Text+="SetValue(" + details.nCompanyPersonSizeID.ToString() + ",'ddlPersonSize','PersonSize');";
				this.txtScript.Text+="SetValue(" + details.nIncorporatorNationalID.ToString() + ",'ddlIncorporatorNational','CountryID');";
				this.txtScript.Text+="SetValue(" + details.nIncorporatorCertificationID.ToString() + ",'ddlIncorporatorCertificationName','Certification');";
				this.txtScript.Text+="SetValue(" + details.nCompanyTypeID.ToString() + ",'ddlCompanyType','CompanyType');";
				this.txtScript.Text+="SetValue(" + details.nHouseServiceTypeID.ToString() + ",'ddlHouseServiceType','HouseServiceType');";

				////客户证件类型:20050214
				this.txtScript.Text+="SetValue(" + details.nIdentityTypeID.ToString() + ",'ddlIdentityTypeID','IdentityTypeID');";


				((CALDETEC.Web.PublicPage.County)this.UCCounty).ShowCounty(details.nCompanyWorkDistrict.ToString(),"UCCounty_",true);

//				对sex显示进行选择处理，选择不同的

				if(details.sIncorporatorSex==this.rblIncorporatorSex.Items[0].Value)
					this.rblIncorporatorSex.SelectedIndex=0;
				else
					this.rblIncorporatorSex.SelectedIndex=1;


				this.lblRegisteredTime.Text="<SCRIPT language=javascript>var RegisteredTime=new rlCtrl('RegisteredTime'," +
					details.dtRegisteredTime.Year + "," + details.dtRegisteredTime.Month + "," + details.dtRegisteredTime.Day+");</SCRIPT>";          	

				// A birthday equal to the fixed sentinel text is shown as empty. The comparison
				// uses ToShortDateString output, so it depends on the server culture's date
				// format.
				this.txtBirthday.Text=details.dtIncorporatorBirthday.ToShortDateString();
				if(this.txtBirthday.Text=="1900-1-1")
					this.txtBirthday.Text="";

				//加载客户机会
				this.DataRefreshOpportunityInfo();
			}
		}

		/// <summary>
		/// 楼盘阶段ID绑定
		/// </summary>
		/// <param name="nProjectID"></param>
		private void ListAllPhaseID(int nProjectID)
		{
			string[] sOutput=new string[]
			{
				"nOpportunityPhaseID",
				"sPhaseName",
				"dlPhaseRate"
			};


			// Phases are limited to the current project. Each item shows the phase name and uses
			// nOpportunityPhaseID as its value.
			string[] sFieldName=new string[1]{"nProjectID"};
			string[] sValues=new string[1]{"=" + nProjectID.ToString()};
			CALDETEC.Common.Debug.TraceDebug.nWriteLog(0,"机会:意向客户:界面层","ListAllPhaseID",sOutput);
			CALDETEC.Common.Debug.TraceDebug.nWriteLog(0,"机会:意向客户:界面层","ListAllPhaseID",sFieldName);
			CALDETEC.Common.Debug.TraceDebug.nWriteLog(0,"机会:意向客户:界面层","ListAllPhaseID",sValues);

			CALDETEC.DataAccess.OpportunityPhasesDB GetInfo=new CALDETEC.DataAccess.OpportunityPhasesDB();
			CALDETEC.Common.Data.OpportunityPhasesDetail[] Details= GetInfo.GetOpportunityPhasesInfo(sOutput,sFieldName,sValues);
			DataTable dt=CALDETEC.Common.ArraryToDataTable.rConvertArraryToDataTable(Details,typeof(CALDETEC.Common.Data.OpportunityPhasesDetail));


			this.ddlPhaseID2.DataTextField="sPhaseName";
			this.ddlPhaseID2.DataValueField="nOpportunityPhaseID";
			this.ddlPhaseID2.DataSource=dt;
			this.ddlPhaseID2.DataBind();
		}


		/// <summary>
		/// 执行事件处理插入客户状态变更表
		/// </summary>
		/// <param name="nCustomerID"></param>
		private void CustomerEventTypeInsert(int nCustomerID,int nCompanyID,int nProjectID)
		{
			CALDETEC.Common.Debug.TraceDebug.nWriteLog(3,"客户信息（客户事件页面层）","Insert()新增客户事件：","============================Start");
			CALDETEC.Web.Toolkit.CheckData CD=new CALDETEC.Web.Toolkit.CheckData();
			CALDETEC.Common.Data.CustomerEventsDetail CustomerEventDetail=new CALDETEC.Common.Data.CustomerEventsDetail();


			//常规填充
			CustomerEventDetail.nCustomerID=nCustomerID;
			CustomerEventDetail.nProjectID=nProjectID;
			CustomerEventDetail.nHouseID=0;				//页面无设定
			CustomerEventDetail.nClubPoint=0;			//页面无设定
			CustomerEventDetail.nClubEventTypeID=-1;	//-1客户类型为“意向”	

			// A non-integer or missing posted event type becomes 0, which means no event row is
			// written below.
			if(new CALDETEC.Web.Toolkit.CheckData().IfStrToInt(Request.Params["ddlEventType"]))
				CustomerEventDetail.nEventTypeID=int.Parse(Request.Params["ddlEventType"].ToString());
			else
				CustomerEventDetail.nEventTypeID=0;
			
			// An invalid date leaves dtEventTime at the detail's default.
			if(CD.IfStrtoDateTime(this.txtdtEventTime.Text))
				CustomerEventDetail.dtEventTime=DateTime.Parse(this.txtdtEventTime.Text);
			CustomerEventDetail.sDescription=this.txtsDescription.Text;
			CustomerEventDetail.nUserID=int.Parse(this.Session["nUserID"].ToString());


			CALDETEC.Common.Data.OperatorDetail OperatorDetail=new CALDETEC.Common.Data.OperatorDetail();
			// The operator block comes from session rather than the page, so the nCompanyID,
			// nUserID, nProjectID and sOperatorCode session keys must all be set.
			OperatorDetail.nCompanyID=int.Parse(this.Session["nCompanyID"].ToString());
			OperatorDetail.nOperatorID=int.Parse(this.Session["nUserID"].ToString());
			OperatorDetail.nProjectID= int.Parse(this.Session["nProjectID"].ToString());
			OperatorDetail.sOperatorCode=this.Session["sOperatorCode"].ToString();
			OperatorDetail.dtOperatorDate=System.DateTime.Now.Date;


			CALDETEC.Common.Debug.TraceDebug.nWriteLog(3,"客户信息（客户事件页面层）","Insert()新增客户事件入口参数：(^_^)",CustomerEventDetail,typeof(CALDETEC.Common.Data.CustomerEventsDetail));

			int nInsertResult=0;
			try
			{
				// The event row is written only for a chosen type. The opportunity update still
				// runs every time this method is called.
				if(CustomerEventDetail.nEventTypeID>0)
				{
					//执行新增客户业务逻辑层方法
					CALDETEC.BusinessRules.CustomerMng GetInfo=new CALDETEC.BusinessRules.CustomerMng();
					nInsertResult=GetInfo.nInsertCustomerEvent(CustomerEventDetail,OperatorDetail);
				}
				//在   事件特征属性处理方法  中处理更改流失的机会信息

				//更新客户的销售机会
				this.UpdateOpportunityInfo(CustomerEventDetail.nCustomerID,CustomerEventDetail.nProjectID);
			}
			catch
			{
				// Exceptions are caught here, so a failure in this method never reaches
				// ButtonSave's own catch. The save is still reported as a success there.
				nInsertResult=-31601;
			}

			CALDETEC.Common.Debug.TraceDebug.nWriteLog(3,"客户信息（客户事件页面层）","Insert()新增客户事件返回参数：(^_^)nInsertResult=",nInsertResult.ToString());


			// A negative result shows the error description in an alert. The caller keeps going
			// regardless.
			if(nInsertResult<0)
			{
				CALDETEC.Common.Data.ErrorInformationsDetail ErrorInformation;
				try
				{
					CALDETEC.DataAccess.ErrorInformationsDB GetErrorInformation=new CALDETEC.DataAccess.ErrorInformationsDB();
					ErrorInformation=GetErrorInformation.GetErrorInformationsInfo(nInsertResult);	

					string script="<script language= javascript>alert('操作数据库错误：" + ErrorInformation.sErrorDescription + "');</script>";
					Response.Write(script);
				}
				catch
				{
					string script="<script language= javascript>alert('调用GetErrorInformationsInfo()错误!');</script>";
					Response.Write(script);
				}

			}
			CALDETEC.Common.Debug.TraceDebug.nWriteLog(3,"客户信息（客户事件页面层）","Insert()新增客户事件新增客户事件","=================================END");

		}


		/// <summary>
		/// 更新客户的销售机会信息
		/// </summary>
		/// <param name="nCustomerID"></param>
		private void UpdateOpportunityInfo(int nCustomerID,int nProjectID)
		{
			CALDETEC.Common.Debug.TraceDebug.nWriteLog(1,"客户信息（客户客户机会信息页面层）","Update()更新客户机会信息信息","****************************Start");

			CALDETEC.Web.Toolkit.CheckData CD=new CALDETEC.Web.Toolkit.CheckData();

			CALDETEC.DataAccess.CustomerOpportunityPhaseDB GetInfo=new CALDETEC.DataAccess.CustomerOpportunityPhaseDB();
			CALDETEC.Common.Data.CustomerOpportunityPhaseDetail Detail=new CALDETEC.Common.Data.CustomerOpportunityPhaseDetail();

			//需要加载原有信息，而后更新
			CALDETEC.Common.Data.CustomerOpportunityPhaseDetail[] DetailTemp=GetInfo.GetCustomerOpportunityPhaseInfo("*","nCustomerID","=" + nCustomerID.ToString()); 

			CALDETEC.Common.Debug.TraceDebug.nWriteLog(0,"客户信息页面层（客户机会信息）：","GetCustomerOpportunityPhaseInfo()返回值%%%%%%%:",DetailTemp,typeof(CALDETEC.Common.Data.CustomerOpportunityPhaseDetail));

			if(DetailTemp!=null)
				Detail=DetailTemp[0];

			Detail.nCustomerID=nCustomerID;
			Detail.nOperatorID=int.Parse(this.Session["nUserID"].ToString());
			Detail.dtUpdateDate=DateTime.Now.Date;
			// The form holds a percentage and the stored rate is a fraction. For example, "35"
			// becomes 0.35, and any non-decimal text becomes 0.
			if(CD.IfStrToDecimal(this.txtdlSubjectiveRate.Text))
				Detail.dlSubjectiveRate= decimal.Parse(this.txtdlSubjectiveRate.Text)/100;
			else
				Detail.dlSubjectiveRate=0;
			
			// The phase is copied only when a phase item is selected. Otherwise the loaded row's
			// phase stays.
			if(this.ddlPhaseID2.SelectedIndex>=0)
			{
				Detail.nOpportunityPhaseID=int.Parse(this.ddlPhaseID2.SelectedItem.Value);
				Detail.sOpportunityPhaseName=this.ddlPhaseID2.SelectedItem.Text;
			}
				

			CALDETEC.Common.Debug.TraceDebug.nWriteLog(0,"客户信息页面层（客户机会信息）：","Update()入口参数$$$$$$$$$$$$$$$:",Detail,typeof(CALDETEC.Common.Data.ActionProcessesDetail));

			CALDETEC.Common.Data.OperatorDetail OperatorDetail=new CALDETEC.Common.Data.OperatorDetail();

			OperatorDetail.nCompanyID=int.Parse(this.Session["nCompanyID"].ToString());
			OperatorDetail.nOperatorID=int.Parse(this.Session["nUserID"].ToString());
			OperatorDetail.nProjectID= int.Parse(this.Session["nProjectID"].ToString());

			OperatorDetail.sOperatorCode=this.Session["sOperatorCode"].ToString();
			OperatorDetail.dtOperatorDate=DateTime.Now.Date;

			CALDETEC.BusinessRules.OpportunityPhasesMng OpportunityPhase=new CALDETEC.BusinessRules.OpportunityPhasesMng();
			// The return value is only logged. Failures are not reported to the user.
			int nReturn=OpportunityPhase.nUpdateCustomerOpportunityPhase(Detail,OperatorDetail);


			CALDETEC.Common.Debug.TraceDebug.nWriteLog(0,"客户信息页面层（客户机会信息）：","Update()&&&&&&&&&&&&&&&","Return: " + nReturn.ToString());
		}


		/// <summary>
		/// 加载销售机会信息
		/// </summary>
		public void DataRefreshOpportunityInfo()
		{
			int nCustomerID=int.Parse(this.txtnCustomerID.Text);
			int nProjectID=int.Parse(this.txtnProjectID.Text);

			CALDETEC.DataAccess.CustomerOpportunityPhaseDB COEGetInfo=new CALDETEC.DataAccess.CustomerOpportunityPhaseDB();


			CALDETEC.Common.Data.CustomerOpportunityPhaseDetail[] DetailTemp=COEGetInfo.GetCustomerOpportunityPhaseInfo("*","nCustomerID","=" + nCustomerID.ToString()); 
			CALDETEC.Common.Debug.TraceDebug.nWriteLog(0,"客户信息页面层（客户机会信息）：","DataFresh()返回值%%%%%%%:",DetailTemp,typeof(CALDETEC.Common.Data.OpportunityPhasesDetail));

			if(DetailTemp!=null && DetailTemp.Length>0)
			{
				//销售机会信息加载
				this.txtdlSubjectiveRate.Text= (DetailTemp[0].dlSubjectiveRate * 100 ).ToString();
				
				//销售阶段
				int i;
				// Selects the list item whose integer value equals the stored phase ID. Every item
				// value must parse as an integer.
				for(i=0;i<this.ddlPhaseID2.Items.Count;i++)
					if(int.Parse(this.ddlPhaseID2.Items[i].Value) == DetailTemp[0].nOpportunityPhaseID )
					{
						this.ddlPhaseID2.Items[i].Selected=true;
						break;
					}
			}				
		}				

		private void ibtSureAdd_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Confirms saving after the duplicate note, calling ButtonSave directly so
			// CheckTheSame does not run again.
			this.ButtonSave();
		}

		private void ibtCancelAdd_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Abandons the duplicate entry and returns to the customer list with the same ||
			// joined ReturnUrl used elsewhere on this page.
			string s="../Include/WaitAndRedirect.aspx?ReturnUrl=../CustomerInfo/CustomerInfo.aspx?nCompanyID=" + this.txtnCompanyID.Text + "||nProjectID=" + this.txtnProjectID.Text + "||nReturnStatus=0";	

			if(Request.Params["nTemplateID"]!=null && Request.Params["nTemplateID"].ToString()!="")
				s+="||nTemplateID="+Request.Params["nTemplateID"].ToString();
			Response.Redirect(s);	//判断是否为其他跳转
		}

	}

}
