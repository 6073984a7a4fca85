/*
 * Serves one form that either creates or edits a GSApply record. On the first request the query
 * string picks the mode. With yYZZZCH_GS, InitData prefills the form from the QYXX_GS record with
 * that key and the add buttons appear. With GSApplysID, newTabData loads a saved application,
 * calling InitData first, and the edit buttons appear. The keys and the loaded values are kept in
 * ViewState so the postback handlers can rebuild a GSApplyInfo from the boxes, check for
 * duplicates, and then insert or update it; the print variants then open ApplyPrint.aspx in a
 * popup. Every result reaches the user only as an alert script written into the response.
 */
using System;
using System.Data;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Web.Caching;
using Com.Nornelia.Model;
using Com.Nornelia.SQLHelperDAL;

namespace Web.WebForm
{
	/// <summary>
	/// ApplyEdit 的摘要说明。
	/// </summary>
	public class ApplyEdit : System.Web.UI.Page
	{
		/// <summary>
		/// These controls are bound by ID to the page markup. The save handlers read each text box
		/// back with Trim(), and InitData or newTabData write to them.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtApply_ID;
		/// <summary>
		/// Item 0 is selected when the saved IsLinkCNSecret is "0" and item 1 otherwise. The
		/// selected Value is saved back unchanged.
		/// </summary>
		protected System.Web.UI.WebControls.RadioButtonList rblIsLinkCNSecret;
		protected System.Web.UI.WebControls.TextBox txtOrganization_Name;
		protected System.Web.UI.WebControls.TextBox txtArtificial_Person_Name;
		protected System.Web.UI.WebControls.TextBox txtCertificale_Type;
		protected System.Web.UI.WebControls.TextBox txtCertificale_ID;
		protected System.Web.UI.WebControls.TextBox txtUnit_PersonNum;
		/// <summary>
		/// Four code pairs share a pattern: txtEconomic_Calling_Name, txtEconomic_Name,
		/// txtForeign_Invest_Name and txtCoin_TypeName receive the raw code, while the matching ID
		/// box receives the BMMC text looked up for it. The save handlers swap them back, so a code
		/// in the Name box ends up in the model's ID property and the looked-up text in its Name
		/// property.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtEconomic_Calling_Name;
		protected System.Web.UI.WebControls.TextBox txtEconomic_Calling_ID;
		protected System.Web.UI.WebControls.TextBox txtEconomic_Name;
		protected System.Web.UI.WebControls.TextBox txtEconomic_ID;
		protected System.Web.UI.WebControls.TextBox txtRegister_Financing;
		protected System.Web.UI.WebControls.TextBox txtForeign_Invest_Name;
		protected System.Web.UI.WebControls.TextBox txtForeign_Invest_ID;
		protected System.Web.UI.WebControls.TextBox txtCoin_TypeName;
		protected System.Web.UI.WebControls.TextBox txtCoin_TypeID;
		protected System.Web.UI.WebControls.TextBox txtApply_Unit_Address;
		protected System.Web.UI.WebControls.TextBox txtFact_Unit_Address;
		protected System.Web.UI.WebControls.TextBox txtPost_ID;
		protected System.Web.UI.WebControls.TextBox txtTel_Num;
		protected System.Web.UI.WebControls.TextBox txtTel_SendNum;
		protected System.Web.UI.WebControls.TextBox txtTel_GuaNum;
		protected System.Web.UI.WebControls.TextBox txtTe_FaxNum;
		protected System.Web.UI.WebControls.TextBox txtCorporation_Scale_ID;
		protected System.Web.UI.WebControls.TextBox txtFunction_Area;
		protected System.Web.UI.WebControls.TextBox txtProduce_Name1;
		protected System.Web.UI.WebControls.TextBox txtProduce_Standard1;
		protected System.Web.UI.WebControls.TextBox txtProduce_ID1;
		protected System.Web.UI.WebControls.TextBox txtProduce_Name2;
		protected System.Web.UI.WebControls.TextBox txtProduce_Standard2;
		protected System.Web.UI.WebControls.TextBox txtProduce_ID2;
		protected System.Web.UI.WebControls.TextBox txtProduce_Name3;
		protected System.Web.UI.WebControls.TextBox txtProduce_Standard3;
		protected System.Web.UI.WebControls.TextBox txtProduce_ID3;
		protected System.Web.UI.WebControls.TextBox txtManage_Scale;
		protected System.Web.UI.WebControls.TextBox txtApply_Copy_Num;
		protected System.Web.UI.WebControls.TextBox txtParent_Uint_Name;
		protected System.Web.UI.WebControls.TextBox txtParent_Uint_ID;
		protected System.Web.UI.WebControls.TextBox txtConfirm_Unit_ID;
		protected System.Web.UI.WebControls.TextBox txtConfirm_Unit_SN;
		/// <summary>
		/// Each date is split over three boxes. The N box holds the year, Y the month and R the
		/// day, all as unpadded integers, so March shows as 3 rather than 03.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtSucceed_BeginDateN;
		protected System.Web.UI.WebControls.TextBox txtSucceed_EndDateN;
		protected System.Web.UI.WebControls.TextBox txtApplyPerson_Name;
		protected System.Web.UI.WebControls.TextBox txtApply_DateN;
		protected System.Web.UI.WebControls.TextBox txtRmark;
		protected System.Web.UI.WebControls.Button btnEdit;
		protected System.Web.UI.WebControls.TextBox txtSucceed_BeginDateY;
		protected System.Web.UI.WebControls.TextBox txtSucceed_BeginDateR;
		protected System.Web.UI.WebControls.TextBox txtSucceed_EndDateY;
		protected System.Web.UI.WebControls.TextBox txtSucceed_EndDateR;
		protected System.Web.UI.WebControls.TextBox txtApply_DateY;
		protected System.Web.UI.WebControls.TextBox txtApply_DateR;
		protected System.Web.UI.WebControls.Button btnAddPrint;
		protected System.Web.UI.WebControls.Button btnEditPrint;
		protected System.Web.UI.WebControls.Button Button1;
		/// <summary>
		/// A CheckBoxList, so several items can be selected at once. Their Values are joined into
		/// the single Apply_Project string.
		/// </summary>
		protected System.Web.UI.WebControls.CheckBoxList rblApply_Project;
		/// <summary>
		/// Its SelectedValue is saved as Confirm_Unit_Name. newTabData reselects the item by
		/// comparing each item's Value with that saved text.
		/// </summary>
		protected System.Web.UI.WebControls.DropDownList DDownListConfirm_Unit_Name;
		protected System.Web.UI.WebControls.Button btnExport;
		protected System.Web.UI.WebControls.Button btnAdd;

		/// <summary>
		/// A single QYXX_GS instance per request. InitData uses it both to fetch the source record
		/// and to run the code-to-text lookups.
		/// </summary>
		private QYXX_GS nmg_clsQYXX_GS = new QYXX_GS();

		/// <summary>
		/// Runs on every request. The client-side hooks are added each time, but mode detection and
		/// data loading run only on the first, non-postback request.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			btnEdit.Attributes.Add("onclick","return check();");
			btnAdd.Attributes.Add("onclick","return check();");
			// On the print buttons, closeLeft() runs first and check() then decides whether the
			// form posts.
			btnEditPrint.Attributes.Add("onclick","closeLeft();return check();");
			btnAddPrint.Attributes.Add("onclick","closeLeft();return check();");
			// The export button opens ExportData.aspx in a new window with the URL-encoded key. It
			// returns false so the click never posts back.
			if(Request.QueryString["yYZZZCH_GS"]!=null)
				btnExport.Attributes.Add("onclick","window.open('ExportData.aspx?yyzzzch="+Server.UrlEncode((Request.QueryString["yYZZZCH_GS"]==null?"":Request.QueryString["yYZZZCH_GS"].ToString()))+"');return false;");

			// On postbacks this block is skipped, so the controls keep the values the user posted
			// and those are what the save handlers read.
			if(!IsPostBack)
			{
				// All four save buttons start hidden and only the query-string keys below reveal
				// them. A request with neither key gets a form with no save button.
				btnEdit.Visible=false;	//	修改按钮
				btnAdd.Visible=false;			//	增加按钮
				btnEditPrint.Visible=false;			//	修改按钮
				btnAddPrint.Visible=false;			//	增加按钮

				// Add mode. The key is kept in ViewState because the add handlers read it from
				// there and return at once when it is missing.
				if(Request.QueryString["yYZZZCH_GS"]!=null)
				{
					btnAdd.Visible=true;
					btnAddPrint.Visible=true;
					ViewState["yYZZZCH_GS"]=Request.QueryString["yYZZZCH_GS"].ToString();
					InitData(Request.QueryString["yYZZZCH_GS"].ToString());
				}
				// Edit mode. The buttons appear even when the value is empty, but ViewState and
				// loading need a non-empty value, so with an empty value the edit handlers return
				// without saving. If both keys are present, both button pairs show and newTabData
				// overwrites fields that InitData filled.
				if(Request.QueryString["GSApplysID"]!= null)
				{
					btnEdit.Visible=true;
					btnEditPrint.Visible=true;
					if(Request.QueryString["GSApplysID"] !="")
					{
						ViewState["GSApplysID"]=Request.QueryString["GSApplysID"].ToString();
						// newTabData parses this value with Int32.Parse, so non-numeric text
						// throws here.
						newTabData(Request.QueryString["GSApplysID"].ToString());
					}
				}
			}
		}

		/// <summary>
		/// Doubles every single quote so the value can sit inside a quoted SQL literal; for example
		/// a'b becomes a''b. Null becomes an empty string, so the concatenations below never see
		/// null.
		/// </summary>
		private static string SqlQuote(string nmm_Value)
		{
			return nmm_Value==null?"":nmm_Value.Replace("'","''");
		}

		/// <summary>
		/// Fetches the QYXX_GS record with the given key and copies its fields into the form. If
		/// the fetch returns null, the form is left untouched.
		/// </summary>
		public void InitData(string nmm_StrID)
		{
			QYXX_GSInfo nmm_clsQYXX_GSInfo = new QYXX_GSInfo();


			// The object created just above is replaced at once by the fetched result.
			nmm_clsQYXX_GSInfo = nmg_clsQYXX_GS.GetQYXX_GSInfoByID(nmm_StrID);
			if(nmm_clsQYXX_GSInfo!=null)	
			{
				//已有的填上去
				txtOrganization_Name.Text = nmm_clsQYXX_GSInfo.QYMC_GS;
				txtArtificial_Person_Name.Text =nmm_clsQYXX_GSInfo.FDDBR_GS;
				txtCertificale_ID.Text = nmm_clsQYXX_GSInfo.FDDBRSFZJH_GS;
				txtUnit_PersonNum.Text =nmm_clsQYXX_GSInfo.CYRY.ToString();
				txtRegister_Financing.Text=nmm_clsQYXX_GSInfo.ZCZB_GS.ToString();
				txtApply_Unit_Address.Text = nmm_clsQYXX_GSInfo.ZCDZ_GS;
				txtFunction_Area.Text = nmm_clsQYXX_GSInfo.JYFW_GS;
				// The begin date is copied without a MinValue check, so an unset value shows as
				// year 1, month 1, day 1.
				txtSucceed_BeginDateN.Text = nmm_clsQYXX_GSInfo.YYZZFZRQ_GS.Year.ToString();
				txtSucceed_BeginDateY.Text = nmm_clsQYXX_GSInfo.YYZZFZRQ_GS.Month.ToString();
				txtSucceed_BeginDateR.Text = nmm_clsQYXX_GSInfo.YYZZFZRQ_GS.Day.ToString();
				// The end date is filled only when it differs from DateTime.MinValue; otherwise
				// its three boxes keep their current text.
				if(nmm_clsQYXX_GSInfo.YYQXZZRQ_GS!=DateTime.MinValue)
				{
					txtSucceed_EndDateN.Text = nmm_clsQYXX_GSInfo.YYQXZZRQ_GS.Year.ToString();
					txtSucceed_EndDateY.Text = nmm_clsQYXX_GSInfo.YYQXZZRQ_GS.Month.ToString();
					txtSucceed_EndDateR.Text = nmm_clsQYXX_GSInfo.YYQXZZRQ_GS.Day.ToString();
				}
				// The apply date defaults to the server's current date. When editing, newTabData
				// later replaces it with the saved Apply_Date.
				txtApply_DateN.Text = DateTime.Now.Year.ToString();
				txtApply_DateY.Text = DateTime.Now.Month.ToString();
				txtApply_DateR.Text = DateTime.Now.Day.ToString();

				// The raw code goes into the Name box. Then GGBM is queried for BMMC where BM
				// equals the code and BMLX equals the kind given in the query, and the first
				// column of the first row goes into the ID box. When no row matches, the ID box
				// keeps its previous text.
				txtEconomic_Calling_Name.Text = nmm_clsQYXX_GSInfo.HYBM_GS;
				string nmm_strSQL = "select BMMC from GGBM where BM='"+SqlQuote(nmm_clsQYXX_GSInfo.HYBM_GS)+"' and BMLX='HYLXBM'";
				// Tables[0] of the returned DataSet holds the rows of this single query.
				DataTable nmm_dtCode = nmg_clsQYXX_GS.GetDataSetQYXX_GSBySQL(nmm_strSQL).Tables[0];
				if(nmm_dtCode.Rows.Count>0)
					txtEconomic_Calling_ID.Text = nmm_dtCode.Rows[0][0].ToString();

				txtEconomic_Name.Text = nmm_clsQYXX_GSInfo.QYLXBM_GS;
				// Same lookup for QYLXBM_GS, reusing the string and table variables.
				nmm_strSQL = "select BMMC from GGBM where BM='"+SqlQuote(nmm_clsQYXX_GSInfo.QYLXBM_GS)+"' and BMLX='QYLXBM'";
				nmm_dtCode = nmg_clsQYXX_GS.GetDataSetQYXX_GSBySQL(nmm_strSQL).Tables[0];
				if(nmm_dtCode.Rows.Count>0)
					txtEconomic_ID.Text = nmm_dtCode.Rows[0][0].ToString();

				txtForeign_Invest_Name.Text = nmm_clsQYXX_GSInfo.GJBM;
				// Same lookup for GJBM.
				nmm_strSQL = "select BMMC from GGBM where BM='"+SqlQuote(nmm_clsQYXX_GSInfo.GJBM)+"' and BMLX='GJBM'";
				nmm_dtCode = nmg_clsQYXX_GS.GetDataSetQYXX_GSBySQL(nmm_strSQL).Tables[0];
				if(nmm_dtCode.Rows.Count>0)
					txtForeign_Invest_ID.Text = nmm_dtCode.Rows[0][0].ToString();

				txtCoin_TypeName.Text = nmm_clsQYXX_GSInfo.ZCZBBZBM_GS;
				// Same lookup for ZCZBBZBM_GS with the HBBM kind.
				nmm_strSQL = "select BMMC from GGBM where BM='"+SqlQuote(nmm_clsQYXX_GSInfo.ZCZBBZBM_GS)+"' and BMLX='HBBM'";
				nmm_dtCode = nmg_clsQYXX_GS.GetDataSetQYXX_GSBySQL(nmm_strSQL).Tables[0];
				if(nmm_dtCode.Rows.Count>0)
					txtCoin_TypeID.Text = nmm_dtCode.Rows[0][0].ToString();

				// Confirm_Unit_SN is seeded from the record key. In edit mode newTabData replaces
				// it with the saved Confirm_Unit_SN.
				txtConfirm_Unit_SN.Text = nmm_clsQYXX_GSInfo.YYZZZCH_GS;
			}
		}

		/// <summary>
		/// Loads a saved GSApply by its integer ID. It calls InitData first so that boxes this
		/// method never sets are filled from QYXX_GS: organization name, legal person, certificate
		/// ID, registered capital, applicant address and the four code pairs. It then overwrites
		/// the shared fields with the saved values. The call order matters, because reversing it
		/// would let the source record overwrite the saved application.
		/// </summary>
		public void newTabData(string nmm_ApplyID)
		{
			GSApplyInfo nmm_GSApply=new GSApplyInfo();
			GSApply nmm_GSApplyInfo=new GSApply();
			string nmm_YYZZZCH_GS="";
			// Int32.Parse throws on non-numeric text. A null result skips the whole block and
			// leaves the form blank.
			nmm_GSApply=nmm_GSApplyInfo.GetGSApplyInfoByID(Int32.Parse(nmm_ApplyID));
			if(nmm_GSApply!=null)
			{
				nmm_YYZZZCH_GS=nmm_GSApply.YYZZZCH_GS;
				// An empty key skips InitData, so the boxes that only InitData fills stay empty.
				if(nmm_YYZZZCH_GS !="")
					InitData(nmm_YYZZZCH_GS);
				// Name and BH keep the organization name and Apply_ID as loaded. The edit handlers
				// compare against them to skip the duplicate checks when those values are
				// unchanged.
				ViewState["Name"]=nmm_GSApply.Organization_Name;
				ViewState["BH"]=nmm_GSApply.Apply_ID;

				// The edit handlers copy this key into the updated record. The export button is
				// rebound here to this record's key, replacing any handler set in Page_Load for
				// this render.
				ViewState["YYZZZCH_GS"]=nmm_GSApply.YYZZZCH_GS.ToString();
				btnExport.Attributes.Add("onclick","window .open('ExportData.aspx?yyzzzch="+Server.UrlEncode(nmm_GSApply.YYZZZCH_GS.ToString())+"');return false;");

				txtApply_Copy_Num.Text = nmm_GSApply.Apply_Copy_Num.ToString();
				txtApply_ID.Text = nmm_GSApply.Apply_ID;
				// Selection uses substring matching on the joined string. With a saved value of
				// "13", items whose Values are "1", "3" or "13" are all checked. Items are only
				// set here, never cleared.
				for(int i=0;i<rblApply_Project.Items.Count;i++)
					if(nmm_GSApply.Apply_Project.IndexOf(rblApply_Project.Items[i].Value)>=0)
				rblApply_Project.Items[i].Selected=true;

				txtApplyPerson_Name.Text = nmm_GSApply.ApplyPerson_Name;
				txtCertificale_Type.Text = nmm_GSApply.Certificale_Type;
				txtConfirm_Unit_ID.Text = nmm_GSApply.Confirm_Unit_ID;
				// Selects every item whose Value equals the saved Confirm_Unit_Name. If none
				// match, the list keeps its current selection.
				for(int i=0;i<DDownListConfirm_Unit_Name.Items.Count;i++)
				    if(DDownListConfirm_Unit_Name.Items[i].Value==nmm_GSApply.Confirm_Unit_Name)
				    DDownListConfirm_Unit_Name.Items[i].Selected=true;
				txtConfirm_Unit_SN.Text = nmm_GSApply.Confirm_Unit_SN;
				txtCorporation_Scale_ID.Text = nmm_GSApply.Corporation_Scale_ID;
				txtFact_Unit_Address.Text = nmm_GSApply.Fact_Unit_Address;
				txtFunction_Area.Text = nmm_GSApply.Function_Area;
				// Any value other than "0", including null, selects item 1.
				if(nmm_GSApply.IsLinkCNSecret=="0")
					rblIsLinkCNSecret.Items[0].Selected=true;
				else
					rblIsLinkCNSecret.Items[1].Selected=true;
				// The assignments from here on replace whatever InitData put in the same boxes,
				// including Function_Area, Unit_PersonNum and both date ranges.
				txtManage_Scale.Text = nmm_GSApply.Manage_Scale;
				txtParent_Uint_ID.Text = nmm_GSApply.Parent_Uint_ID;
				txtParent_Uint_Name.Text = nmm_GSApply.Parent_Uint_Name;
				txtPost_ID.Text = nmm_GSApply.Post_ID;
				txtProduce_ID1.Text = nmm_GSApply.Produce_ID1;
				txtProduce_ID2.Text = nmm_GSApply.Produce_ID2;
				txtProduce_ID3.Text = nmm_GSApply.Produce_ID3;
				txtProduce_Name1.Text = nmm_GSApply.Produce_Name1;
				txtProduce_Name2.Text = nmm_GSApply.Produce_Name2;
				txtProduce_Name3.Text = nmm_GSApply.Produce_Name3;
				txtProduce_Standard1.Text = nmm_GSApply.Produce_Standard1;
				txtProduce_Standard2.Text = nmm_GSApply.Produce_Standard2;
				txtProduce_Standard3.Text = nmm_GSApply.Produce_Standard3;
				txtRmark.Text = nmm_GSApply.Rmark;
				txtSucceed_BeginDateN.Text = nmm_GSApply.Succeed_BeginDate.Year.ToString();
				txtSucceed_BeginDateY.Text = nmm_GSApply.Succeed_BeginDate.Month.ToString();
				txtSucceed_BeginDateR.Text = nmm_GSApply.Succeed_BeginDate.Day.ToString();
				txtSucceed_EndDateN.Text = nmm_GSApply.Succeed_EndDate.Year.ToString();
				txtSucceed_EndDateY.Text = nmm_GSApply.Succeed_EndDate.Month.ToString();
				txtSucceed_EndDateR.Text = nmm_GSApply.Succeed_EndDate.Day.ToString();
				txtTe_FaxNum.Text = nmm_GSApply.Te_FaxNum;
				txtTel_GuaNum.Text = nmm_GSApply.Tel_GuaNum;
				txtTel_Num.Text = nmm_GSApply.Tel_Num;
				txtTel_SendNum.Text = nmm_GSApply.Tel_SendNum;
				// The saved head count replaces the CYRY value from QYXX_GS.
				txtUnit_PersonNum.Text = nmm_GSApply.Unit_PersonNum.ToString();
				// The saved apply date replaces the default of today set by InitData.
				txtApply_DateN.Text = nmm_GSApply.Apply_Date.Year.ToString();
				txtApply_DateY.Text = nmm_GSApply.Apply_Date.Month.ToString();
				txtApply_DateR.Text = nmm_GSApply.Apply_Date.Day.ToString();
				
			}
		}

		#region Web 窗体设计器生成的代码
		/// <summary>
		/// InitializeComponent attaches the Load and button handlers before base.OnInit raises
		/// Init, so they are in place when the page reaches those events.
		/// </summary>
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			// Called after the wiring, so any Init subscribers run with the handlers already
			// attached.
			base.OnInit(e);
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			btnAddPrint.Click += new System.EventHandler(this.btnAddPrint_Click);
			btnEditPrint.Click += new System.EventHandler(this.btnEditPrint_Click);

			btnAdd.Click+=new System.EventHandler(btnAdd_Click);

			btnEdit.Click+=new System.EventHandler(btnEdit_Click);

			this.Load += new System.EventHandler(this.Page_Load);
			
		}
		#endregion
		#region  添加新记录

		/// <summary>
		/// Rebuilds a new GSApplyInfo from the posted form, validates the dates, rejects duplicates
		/// and inserts the record.
		/// </summary>
		private void btnAdd_Click(object sender, System.EventArgs e)
		{
			// Only add mode sets this key, so a click without it does nothing.
			if(ViewState["yYZZZCH_GS"]==null)
				return;
			else		//	用工商返回数据
			{
					GSApply		nmg_clsNews01	=	new GSApply();
					GSApplyInfo	nmm_clsNews01	=	null;
						nmm_clsNews01					= new GSApplyInfo();

				// The new record's key comes from ViewState, not from a text box, so it always
				// matches the QYXX_GS record the form was prefilled from.
				nmm_clsNews01.YYZZZCH_GS				=	ViewState["yYZZZCH_GS"].ToString();

				// int.Parse needs integer text. Empty or non-numeric input throws here, before the
				// date block and outside both try blocks.
				nmm_clsNews01.Apply_Copy_Num			=	int.Parse(txtApply_Copy_Num.Text.Trim());
				nmm_clsNews01.Apply_ID					=	txtApply_ID.Text.Trim();
				// Selected Values are appended in list order with no separator. Selecting items
				// with Values "1" and "3" gives "13". The starting value is whatever the
				// GSApplyInfo constructor sets.
				for(int i=0;i<rblApply_Project.Items.Count;i++)
					if(rblApply_Project.Items[i].Selected)
						nmm_clsNews01.Apply_Project +=rblApply_Project.Items[i].Value;

				nmm_clsNews01.Apply_Unit_Address		=	txtApply_Unit_Address.Text.Trim();
				nmm_clsNews01.ApplyPerson_Name			=	txtApplyPerson_Name.Text.Trim();
				nmm_clsNews01.Artificial_Person_Name	=	txtArtificial_Person_Name.Text.Trim();
				nmm_clsNews01.Certificale_ID			=	txtCertificale_ID.Text.Trim();
				nmm_clsNews01.Certificale_Type			=	txtCertificale_Type.Text.Trim();
				// This matches how InitData fills the boxes: txtCoin_TypeID holds the looked-up
				// text and txtCoin_TypeName holds the raw code.
				nmm_clsNews01.Coin_TypeName				=	txtCoin_TypeID.Text.Trim();
				nmm_clsNews01.Coin_TypeID				=	txtCoin_TypeName.Text.Trim();
				nmm_clsNews01.Confirm_Unit_ID			=	txtConfirm_Unit_ID.Text.Trim();
				// SelectedValue is an empty string when nothing is selected.
				nmm_clsNews01.Confirm_Unit_Name			=	DDownListConfirm_Unit_Name.SelectedValue;
				nmm_clsNews01.Confirm_Unit_SN			=	txtConfirm_Unit_SN.Text.Trim();
				nmm_clsNews01.Corporation_Scale_ID		=	txtCorporation_Scale_ID.Text.Trim();
				// The same swap applies to the economic-calling, economic and foreign-invest pairs
				// below.
				nmm_clsNews01.Economic_Calling_Name		=	txtEconomic_Calling_ID.Text.Trim();
				nmm_clsNews01.Economic_Calling_ID		=	txtEconomic_Calling_Name.Text.Trim();
				nmm_clsNews01.Economic_ID				=	txtEconomic_Name.Text.Trim();
				nmm_clsNews01.Economic_Name				=	txtEconomic_ID.Text.Trim();
				nmm_clsNews01.Fact_Unit_Address			=	txtFact_Unit_Address.Text.Trim();
				nmm_clsNews01.Foreign_Invest_Name		=	txtForeign_Invest_ID.Text.Trim();
				nmm_clsNews01.Foreign_Invest_ID			=	txtForeign_Invest_Name.Text.Trim();
				nmm_clsNews01.Function_Area				=	txtFunction_Area.Text.Trim();
				// Empty when neither radio item is selected.
				nmm_clsNews01.IsLinkCNSecret			=	rblIsLinkCNSecret.SelectedValue;
				nmm_clsNews01.Manage_Scale				=	txtManage_Scale.Text.Trim();
				nmm_clsNews01.Organization_Name			=	txtOrganization_Name.Text.Trim();
				nmm_clsNews01.Parent_Uint_ID			=	txtParent_Uint_ID.Text.Trim();
				nmm_clsNews01.Parent_Uint_Name			=	txtParent_Uint_Name.Text.Trim();
				nmm_clsNews01.Post_ID					=	txtPost_ID.Text.Trim();
				nmm_clsNews01.Produce_ID1				=	txtProduce_ID1.Text.Trim();
				nmm_clsNews01.Produce_ID2				=	txtProduce_ID2.Text.Trim();
				nmm_clsNews01.Produce_ID3				=	txtProduce_ID3.Text.Trim();
				nmm_clsNews01.Produce_Name1				=	txtProduce_Name1.Text.Trim();
				nmm_clsNews01.Produce_Name2				=	txtProduce_Name2.Text.Trim();
				nmm_clsNews01.Produce_Name3				=	txtProduce_Name3.Text.Trim();
				nmm_clsNews01.Produce_Standard1			=	txtProduce_Standard1.Text.Trim();
				nmm_clsNews01.Produce_Standard2			=	txtProduce_Standard2.Text.Trim();
				nmm_clsNews01.Produce_Standard3			=	txtProduce_Standard3.Text.Trim();
				// Convert.ToDecimal parses with the current culture and throws on empty or
				// non-numeric text.
				nmm_clsNews01.Register_Financing		=	Convert.ToDecimal(txtRegister_Financing.Text.Trim());
				nmm_clsNews01.Rmark						=	txtRmark.Text.Trim();
				nmm_clsNews01.Te_FaxNum					=	txtTe_FaxNum.Text.Trim();
				nmm_clsNews01.Tel_GuaNum				=	txtTel_GuaNum.Text.Trim();
				nmm_clsNews01.Tel_Num					=	txtTel_Num.Text.Trim();
				nmm_clsNews01.Tel_SendNum				=	txtTel_SendNum.Text.Trim();
				nmm_clsNews01.Unit_PersonNum			=	int.Parse(txtUnit_PersonNum.Text.Trim());

				// The catch handles both int.Parse format errors and DateTime range errors. For
				// example, month 2 with day 30 throws ArgumentOutOfRangeException and shows the
				// date alert, with the posted form left as it was.
				try	//	日期格式不对，报错
				{
					nmm_clsNews01.Apply_Date			=	new DateTime(int.Parse(txtApply_DateN.Text.Trim()),int.Parse(txtApply_DateY.Text.Trim()),int.Parse(txtApply_DateR.Text.Trim()));
					nmm_clsNews01.Succeed_BeginDate		=	new DateTime(int.Parse(txtSucceed_BeginDateN.Text.Trim()),int.Parse(txtSucceed_BeginDateY.Text.Trim()),int.Parse(txtSucceed_BeginDateR.Text.Trim()));
					nmm_clsNews01.Succeed_EndDate		=	new DateTime(int.Parse(txtSucceed_EndDateN.Text.Trim()),int.Parse(txtSucceed_EndDateY.Text.Trim()),int.Parse(txtSucceed_EndDateR.Text.Trim()));
				}
				catch
				{
					Response.Write("<script>alert('日期输入有误！！')</script>");
					return;
				}
				try
				{
					// An empty Apply_ID skips the number check, so many records may share an empty
					// Apply_ID. The organization-name check always runs, even for an empty name.
					if(nmm_clsNews01.Apply_ID!=string.Empty && nmg_clsNews01.GetGSApplyInfoByApplyID(nmm_clsNews01.Apply_ID) !=null)
					{
						Response.Write("<script>alert('编号已存在！！')</script>");
						return;
					}
					if(nmg_clsNews01.GetGSApplyInfoByQYMC(nmm_clsNews01.Organization_Name)!=null)
					{
						Response.Write("<script>alert('机构名已存在！！')</script>");
						return;
					}

						// Any exception from the lookups or the insert lands in the catch below,
						// which shows only the failure alert and discards the exception detail.
						nmg_clsNews01.InsertGSApply(nmm_clsNews01);
					Response.Write("<script>alert('保存成功！！')</script>");
				}
				catch
				{
					Response.Write("<script>alert('保存失败！！')</script>");
				}
			}
		}

		#endregion
		#region 修改记录
		/// <summary>
		/// Edit				修改
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void btnEdit_Click(object sender, System.EventArgs e)
		{
			// Same field mapping as btnEdit's add counterpart, but the record carries its ID and
			// is updated instead of inserted.
			if(ViewState["GSApplysID"]==null)
				return;
			else
			{		//	编辑数据

				GSApply		nmg_clsNews01	=	new GSApply();
				GSApplyInfo	nmm_clsNews01	=	null;
				nmm_clsNews01					= new GSApplyInfo();

				// This ID, taken from ViewState, selects the row that UpdateGSApplyByID changes.
				nmm_clsNews01.ID						=	Convert.ToInt32(ViewState["GSApplysID"]);	//	ID
				// The key comes from newTabData's ViewState entry, which is set only when the
				// record was found, rather than from the form.
				nmm_clsNews01.YYZZZCH_GS				=	ViewState["YYZZZCH_GS"].ToString();
				// Same integer-text requirement as in the add path, and it is also outside the try
				// blocks.
				nmm_clsNews01.Apply_Copy_Num			=	int.Parse(txtApply_Copy_Num.Text.Trim());
				nmm_clsNews01.Apply_ID					=	txtApply_ID.Text.Trim();
				for(int i=0;i<rblApply_Project.Items.Count;i++)
					if(rblApply_Project.Items[i].Selected)
						nmm_clsNews01.Apply_Project +=rblApply_Project.Items[i].Value;
				nmm_clsNews01.Apply_Unit_Address		=	txtApply_Unit_Address.Text.Trim();
				nmm_clsNews01.ApplyPerson_Name			=	txtApplyPerson_Name.Text.Trim();
				nmm_clsNews01.Artificial_Person_Name	=	txtArtificial_Person_Name.Text.Trim();
				nmm_clsNews01.Certificale_ID			=	txtCertificale_ID.Text.Trim();
				nmm_clsNews01.Certificale_Type			=	txtCertificale_Type.Text.Trim();
				nmm_clsNews01.Coin_TypeName				=	txtCoin_TypeID.Text.Trim();
				nmm_clsNews01.Coin_TypeID				=	txtCoin_TypeName.Text.Trim();
				nmm_clsNews01.Confirm_Unit_ID			=	txtConfirm_Unit_ID.Text.Trim();
				nmm_clsNews01.Confirm_Unit_Name			=	DDownListConfirm_Unit_Name.SelectedValue;
				nmm_clsNews01.Confirm_Unit_SN			=	txtConfirm_Unit_SN.Text.Trim();
				nmm_clsNews01.Corporation_Scale_ID		=	txtCorporation_Scale_ID.Text.Trim();
				nmm_clsNews01.Economic_Calling_Name		=	txtEconomic_Calling_ID.Text.Trim();
				nmm_clsNews01.Economic_Calling_ID		=	txtEconomic_Calling_Name.Text.Trim();
				nmm_clsNews01.Economic_ID				=	txtEconomic_Name.Text.Trim();
				nmm_clsNews01.Economic_Name				=	txtEconomic_ID.Text.Trim();
				nmm_clsNews01.Fact_Unit_Address			=	txtFact_Unit_Address.Text.Trim();
				nmm_clsNews01.Foreign_Invest_Name		=	txtForeign_Invest_ID.Text.Trim();
				nmm_clsNews01.Foreign_Invest_ID			=	txtForeign_Invest_Name.Text.Trim();
				nmm_clsNews01.Function_Area				=	txtFunction_Area.Text.Trim();
				nmm_clsNews01.IsLinkCNSecret			=	rblIsLinkCNSecret.SelectedValue;
				nmm_clsNews01.Manage_Scale				=	txtManage_Scale.Text.Trim();
				nmm_clsNews01.Organization_Name			=	txtOrganization_Name.Text.Trim();
				nmm_clsNews01.Parent_Uint_ID			=	txtParent_Uint_ID.Text.Trim();
				nmm_clsNews01.Parent_Uint_Name			=	txtParent_Uint_Name.Text.Trim();
				nmm_clsNews01.Post_ID					=	txtPost_ID.Text.Trim();
				nmm_clsNews01.Produce_ID1				=	txtProduce_ID1.Text.Trim();
				nmm_clsNews01.Produce_ID2				=	txtProduce_ID2.Text.Trim();
				nmm_clsNews01.Produce_ID3				=	txtProduce_ID3.Text.Trim();
				nmm_clsNews01.Produce_Name1				=	txtProduce_Name1.Text.Trim();
				nmm_clsNews01.Produce_Name2				=	txtProduce_Name2.Text.Trim();
				nmm_clsNews01.Produce_Name3				=	txtProduce_Name3.Text.Trim();
				nmm_clsNews01.Produce_Standard1			=	txtProduce_Standard1.Text.Trim();
				nmm_clsNews01.Produce_Standard2			=	txtProduce_Standard2.Text.Trim();
				nmm_clsNews01.Produce_Standard3			=	txtProduce_Standard3.Text.Trim();
				nmm_clsNews01.Register_Financing		=	Convert.ToDecimal(txtRegister_Financing.Text.Trim());
				nmm_clsNews01.Rmark						=	txtRmark.Text.Trim();
				nmm_clsNews01.Te_FaxNum					=	txtTe_FaxNum.Text.Trim();
				nmm_clsNews01.Tel_GuaNum				=	txtTel_GuaNum.Text.Trim();
				nmm_clsNews01.Tel_Num					=	txtTel_Num.Text.Trim();
				nmm_clsNews01.Tel_SendNum				=	txtTel_SendNum.Text.Trim();
				nmm_clsNews01.Unit_PersonNum			=	int.Parse(txtUnit_PersonNum.Text.Trim());

				try	//	日期格式不对，报错
				{
					// The date rules match the add path; an invalid date stops the update before
					// any lookup runs.
					nmm_clsNews01.Apply_Date			=	new DateTime(int.Parse(txtApply_DateN.Text.Trim()),int.Parse(txtApply_DateY.Text.Trim()),int.Parse(txtApply_DateR.Text.Trim()));
					nmm_clsNews01.Succeed_BeginDate		=	new DateTime(int.Parse(txtSucceed_BeginDateN.Text.Trim()),int.Parse(txtSucceed_BeginDateY.Text.Trim()),int.Parse(txtSucceed_BeginDateR.Text.Trim()));
					nmm_clsNews01.Succeed_EndDate		=	new DateTime(int.Parse(txtSucceed_EndDateN.Text.Trim()),int.Parse(txtSucceed_EndDateY.Text.Trim()),int.Parse(txtSucceed_EndDateR.Text.Trim()));
				}
				catch
				{
					Response.Write("<script>alert('日期输入有误！！')</script>");
					return;
				}

				try
				{
					// The number check runs only when Apply_ID is non-empty and differs from the
					// loaded BH value, so a record never collides with itself. Loaded "A1" saved
					// as "A1" skips the lookup; changing it to "A2" runs it.
					if(nmm_clsNews01.Apply_ID!=string.Empty && nmm_clsNews01.Apply_ID!=ViewState["BH"].ToString()&&nmg_clsNews01.GetGSApplyInfoByApplyID(nmm_clsNews01.Apply_ID)!=null)
					{
						Response.Write("<script>alert('编号已存在！！')</script>");
						return;
					}

					// The name check is skipped when the name equals the loaded Name value and
					// runs for any other value, including an empty one.
					if(nmm_clsNews01.Organization_Name!=ViewState["Name"].ToString() && nmg_clsNews01.GetGSApplyInfoByQYMC(nmm_clsNews01.Organization_Name)!=null)
					{
						Response.Write("<script>alert('机构名已存在！！')</script>");
						return;
					}
					// Reached only after both checks pass; any failure here shows the
					// update-failure alert instead.
					nmg_clsNews01.UpdateGSApplyByID(nmm_clsNews01);
					Response.Write("<script>alert('修改成功！！')</script>");
				}
				catch	
				{
					Response.Write("<script>alert('修改失败！！')</script>");
				}
			}
		}
		#endregion

		#region  打印
		/// <summary>
		/// Print			打印
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void btnPrint_Click(object sender, System.EventArgs e)
		{
			// Follows the add path but is keyed on ViewState["ID"], which becomes the new record's
			// YYZZZCH_GS, and opens the print popup after a successful insert.
			if(ViewState["ID"]==null)
				return;
			else		//	用工商返回数据
			{
				GSApply		nmg_clsNews01	=	new GSApply();
				GSApplyInfo	nmm_clsNews01	=	null;
					nmm_clsNews01					= new GSApplyInfo();

				// The record key is taken from this ViewState entry rather than from yYZZZCH_GS.
				nmm_clsNews01.YYZZZCH_GS				=	ViewState["ID"].ToString();

				nmm_clsNews01.Apply_Copy_Num			=	int.Parse(txtApply_Copy_Num.Text.Trim());
				nmm_clsNews01.Apply_ID					=	txtApply_ID.Text.Trim();
				for(int i=0;i<rblApply_Project.Items.Count;i++)
					if(rblApply_Project.Items[i].Selected)
						nmm_clsNews01.Apply_Project +=rblApply_Project.Items[i].Value;
				nmm_clsNews01.Apply_Unit_Address		=	txtApply_Unit_Address.Text.Trim();
				nmm_clsNews01.ApplyPerson_Name			=	txtApplyPerson_Name.Text.Trim();
				nmm_clsNews01.Artificial_Person_Name	=	txtArtificial_Person_Name.Text.Trim();
				nmm_clsNews01.Certificale_ID			=	txtCertificale_ID.Text.Trim();
				nmm_clsNews01.Certificale_Type			=	txtCertificale_Type.Text.Trim();
				nmm_clsNews01.Coin_TypeName				=	txtCoin_TypeID.Text.Trim();
				nmm_clsNews01.Coin_TypeID				=	txtCoin_TypeName.Text.Trim();
				nmm_clsNews01.Confirm_Unit_ID			=	txtConfirm_Unit_ID.Text.Trim();
				nmm_clsNews01.Confirm_Unit_Name			=	DDownListConfirm_Unit_Name.SelectedValue;
				nmm_clsNews01.Confirm_Unit_SN			=	txtConfirm_Unit_SN.Text.Trim();
				nmm_clsNews01.Corporation_Scale_ID		=	txtCorporation_Scale_ID.Text.Trim();
				nmm_clsNews01.Economic_Calling_Name		=	txtEconomic_Calling_ID.Text.Trim();
				nmm_clsNews01.Economic_Calling_ID		=	txtEconomic_Calling_Name.Text.Trim();
				nmm_clsNews01.Economic_ID				=	txtEconomic_Name.Text.Trim();
				nmm_clsNews01.Economic_Name				=	txtEconomic_ID.Text.Trim();
				nmm_clsNews01.Fact_Unit_Address			=	txtFact_Unit_Address.Text.Trim();
				nmm_clsNews01.Foreign_Invest_Name		=	txtForeign_Invest_ID.Text.Trim();
				nmm_clsNews01.Foreign_Invest_ID			=	txtForeign_Invest_Name.Text.Trim();
				nmm_clsNews01.Function_Area				=	txtFunction_Area.Text.Trim();
				nmm_clsNews01.IsLinkCNSecret			=	rblIsLinkCNSecret.SelectedValue;
				nmm_clsNews01.Manage_Scale				=	txtManage_Scale.Text.Trim();
				nmm_clsNews01.Organization_Name			=	txtOrganization_Name.Text.Trim();
				nmm_clsNews01.Parent_Uint_ID			=	txtParent_Uint_ID.Text.Trim();
				nmm_clsNews01.Parent_Uint_Name			=	txtParent_Uint_Name.Text.Trim();
				nmm_clsNews01.Post_ID					=	txtPost_ID.Text.Trim();
				nmm_clsNews01.Produce_ID1				=	txtProduce_ID1.Text.Trim();
				nmm_clsNews01.Produce_ID2				=	txtProduce_ID2.Text.Trim();
				nmm_clsNews01.Produce_ID3				=	txtProduce_ID3.Text.Trim();
				nmm_clsNews01.Produce_Name1				=	txtProduce_Name1.Text.Trim();
				nmm_clsNews01.Produce_Name2				=	txtProduce_Name2.Text.Trim();
				nmm_clsNews01.Produce_Name3				=	txtProduce_Name3.Text.Trim();
				nmm_clsNews01.Produce_Standard1			=	txtProduce_Standard1.Text.Trim();
				nmm_clsNews01.Produce_Standard2			=	txtProduce_Standard2.Text.Trim();
				nmm_clsNews01.Produce_Standard3			=	txtProduce_Standard3.Text.Trim();
				nmm_clsNews01.Register_Financing		=	Convert.ToDecimal(txtRegister_Financing.Text.Trim());
				nmm_clsNews01.Rmark						=	txtRmark.Text.Trim();
				nmm_clsNews01.Te_FaxNum					=	txtTe_FaxNum.Text.Trim();
				nmm_clsNews01.Tel_GuaNum				=	txtTel_GuaNum.Text.Trim();
				nmm_clsNews01.Tel_Num					=	txtTel_Num.Text.Trim();
				nmm_clsNews01.Tel_SendNum				=	txtTel_SendNum.Text.Trim();
				nmm_clsNews01.Unit_PersonNum			=	int.Parse(txtUnit_PersonNum.Text.Trim());

				try	//	日期格式不对，报错
				{
					nmm_clsNews01.Apply_Date			=	new DateTime(int.Parse(txtApply_DateN.Text.Trim()),int.Parse(txtApply_DateY.Text.Trim()),int.Parse(txtApply_DateR.Text.Trim()));
					nmm_clsNews01.Succeed_BeginDate		=	new DateTime(int.Parse(txtSucceed_BeginDateN.Text.Trim()),int.Parse(txtSucceed_BeginDateY.Text.Trim()),int.Parse(txtSucceed_BeginDateR.Text.Trim()));
					nmm_clsNews01.Succeed_EndDate		=	new DateTime(int.Parse(txtSucceed_EndDateN.Text.Trim()),int.Parse(txtSucceed_EndDateY.Text.Trim()),int.Parse(txtSucceed_EndDateR.Text.Trim()));
				}
				catch
				{
					Response.Write("<script>alert('日期输入有误！！')</script>");
					return;
				}
				try
				{
					// The duplicate rules match btnAdd_Click.
					if(nmm_clsNews01.Apply_ID!=string.Empty && nmg_clsNews01.GetGSApplyInfoByApplyID(nmm_clsNews01.Apply_ID) !=null)
					{
						Response.Write("<script>alert('编号已存在！！')</script>");
						return;
					}
					if(nmg_clsNews01.GetGSApplyInfoByQYMC(nmm_clsNews01.Organization_Name)!=null)
					{
						Response.Write("<script>alert('机构名已存在！！')</script>");
						return;
					}
					nmg_clsNews01.InsertGSApply(nmm_clsNews01);
					Response.Write("<script>alert('保存成功！！')</script>");

						// Uses the ID held by the info object after InsertGSApply returns.
						string strTemp="GSApplysID="+nmm_clsNews01.ID.ToString();
						// The window is named 'Print', so a later print click reuses the same
						// popup instead of opening another.
						Response.Write("<Script>window.open('ApplyPrint.aspx?"+strTemp+"','Print','height=600, width=800, top=0, lef t=0, toolbar=yes, menubar=yes, scrollbars=yes,resizable=yes,location=yes, status=yes')</Script>");
				}
				catch
				{
					Response.Write("<script>alert('保存失败！！')</script>");
				}
			}
		}
		#endregion

		/// <summary>
		/// Does the same as btnAdd_Click and then writes the popup script. That script is reached
		/// only after a successful insert, because every earlier failure returns or jumps to the
		/// catch.
		/// </summary>
		private void btnAddPrint_Click(object sender, System.EventArgs e)
		{
			if(ViewState["yYZZZCH_GS"]==null)
				return;
			else		//	用工商返回数据
			{
				GSApply		nmg_clsNews01	=	new GSApply();
				GSApplyInfo	nmm_clsNews01	=	null;
				nmm_clsNews01					= new GSApplyInfo();

				// Same ViewState key as btnAdd_Click, so both add buttons save the same source
				// record.
				nmm_clsNews01.YYZZZCH_GS				=	ViewState["yYZZZCH_GS"].ToString();

				nmm_clsNews01.Apply_Copy_Num			=	int.Parse(txtApply_Copy_Num.Text.Trim());
				nmm_clsNews01.Apply_ID					=	txtApply_ID.Text.Trim();
				for(int i=0;i<rblApply_Project.Items.Count;i++)
					if(rblApply_Project.Items[i].Selected)
						nmm_clsNews01.Apply_Project +=rblApply_Project.Items[i].Value;

				nmm_clsNews01.Apply_Unit_Address		=	txtApply_Unit_Address.Text.Trim();
				nmm_clsNews01.ApplyPerson_Name			=	txtApplyPerson_Name.Text.Trim();
				nmm_clsNews01.Artificial_Person_Name	=	txtArtificial_Person_Name.Text.Trim();
				nmm_clsNews01.Certificale_ID			=	txtCertificale_ID.Text.Trim();
				nmm_clsNews01.Certificale_Type			=	txtCertificale_Type.Text.Trim();
				nmm_clsNews01.Coin_TypeName				=	txtCoin_TypeID.Text.Trim();
				nmm_clsNews01.Coin_TypeID				=	txtCoin_TypeName.Text.Trim();
				nmm_clsNews01.Confirm_Unit_ID			=	txtConfirm_Unit_ID.Text.Trim();
				nmm_clsNews01.Confirm_Unit_Name			=	DDownListConfirm_Unit_Name.SelectedValue;
				nmm_clsNews01.Confirm_Unit_SN			=	txtConfirm_Unit_SN.Text.Trim();
				nmm_clsNews01.Corporation_Scale_ID		=	txtCorporation_Scale_ID.Text.Trim();
				nmm_clsNews01.Economic_Calling_Name		=	txtEconomic_Calling_ID.Text.Trim();
				nmm_clsNews01.Economic_Calling_ID		=	txtEconomic_Calling_Name.Text.Trim();
				nmm_clsNews01.Economic_ID				=	txtEconomic_Name.Text.Trim();
				nmm_clsNews01.Economic_Name				=	txtEconomic_ID.Text.Trim();
				nmm_clsNews01.Fact_Unit_Address			=	txtFact_Unit_Address.Text.Trim();
				nmm_clsNews01.Foreign_Invest_Name		=	txtForeign_Invest_ID.Text.Trim();
				nmm_clsNews01.Foreign_Invest_ID			=	txtForeign_Invest_Name.Text.Trim();
				nmm_clsNews01.Function_Area				=	txtFunction_Area.Text.Trim();
				nmm_clsNews01.IsLinkCNSecret			=	rblIsLinkCNSecret.SelectedValue;
				nmm_clsNews01.Manage_Scale				=	txtManage_Scale.Text.Trim();
				nmm_clsNews01.Organization_Name			=	txtOrganization_Name.Text.Trim();
				nmm_clsNews01.Parent_Uint_ID			=	txtParent_Uint_ID.Text.Trim();
				nmm_clsNews01.Parent_Uint_Name			=	txtParent_Uint_Name.Text.Trim();
				nmm_clsNews01.Post_ID					=	txtPost_ID.Text.Trim();
				nmm_clsNews01.Produce_ID1				=	txtProduce_ID1.Text.Trim();
				nmm_clsNews01.Produce_ID2				=	txtProduce_ID2.Text.Trim();
				nmm_clsNews01.Produce_ID3				=	txtProduce_ID3.Text.Trim();
				nmm_clsNews01.Produce_Name1				=	txtProduce_Name1.Text.Trim();
				nmm_clsNews01.Produce_Name2				=	txtProduce_Name2.Text.Trim();
				nmm_clsNews01.Produce_Name3				=	txtProduce_Name3.Text.Trim();
				nmm_clsNews01.Produce_Standard1			=	txtProduce_Standard1.Text.Trim();
				nmm_clsNews01.Produce_Standard2			=	txtProduce_Standard2.Text.Trim();
				nmm_clsNews01.Produce_Standard3			=	txtProduce_Standard3.Text.Trim();
				// Same culture-dependent decimal parse as the other save paths.
				nmm_clsNews01.Register_Financing		=	Convert.ToDecimal(txtRegister_Financing.Text.Trim());
				nmm_clsNews01.Rmark						=	txtRmark.Text.Trim();
				nmm_clsNews01.Te_FaxNum					=	txtTe_FaxNum.Text.Trim();
				nmm_clsNews01.Tel_GuaNum				=	txtTel_GuaNum.Text.Trim();
				nmm_clsNews01.Tel_Num					=	txtTel_Num.Text.Trim();
				nmm_clsNews01.Tel_SendNum				=	txtTel_SendNum.Text.Trim();
				nmm_clsNews01.Unit_PersonNum			=	int.Parse(txtUnit_PersonNum.Text.Trim());

				try	//	日期格式不对，报错
				{
					// An invalid date returns before the insert, so no popup opens.
					nmm_clsNews01.Apply_Date			=	new DateTime(int.Parse(txtApply_DateN.Text.Trim()),int.Parse(txtApply_DateY.Text.Trim()),int.Parse(txtApply_DateR.Text.Trim()));
					nmm_clsNews01.Succeed_BeginDate		=	new DateTime(int.Parse(txtSucceed_BeginDateN.Text.Trim()),int.Parse(txtSucceed_BeginDateY.Text.Trim()),int.Parse(txtSucceed_BeginDateR.Text.Trim()));
					nmm_clsNews01.Succeed_EndDate		=	new DateTime(int.Parse(txtSucceed_EndDateN.Text.Trim()),int.Parse(txtSucceed_EndDateY.Text.Trim()),int.Parse(txtSucceed_EndDateR.Text.Trim()));
				}
				catch
				{
					Response.Write("<script>alert('日期输入有误！！')</script>");
					return;
				}
				try
				{
					// Same duplicate rules as btnAdd_Click.
					if(nmm_clsNews01.Apply_ID!=string.Empty && nmg_clsNews01.GetGSApplyInfoByApplyID(nmm_clsNews01.Apply_ID) !=null)
					{
						Response.Write("<script>alert('编号已存在！！')</script>");
						return;
					}
					if(nmg_clsNews01.GetGSApplyInfoByQYMC(nmm_clsNews01.Organization_Name)!=null)
					{
						Response.Write("<script>alert('机构名已存在！！')</script>");
						return;
					}

				nmg_clsNews01.InsertGSApply(nmm_clsNews01);
				Response.Write("<script>alert('保存成功！！')</script>");

						// Uses the ID held by the info object once InsertGSApply has returned.
						string strTemp="GSApplysID="+nmm_clsNews01.ID.ToString();
					Response.Write("<Script>window.open('ApplyPrint.aspx?"+strTemp+"','Print','height=600, width=800, top=0, lef t=0, toolbar=yes, menubar=yes, scrollbars=yes,resizable=yes,location=yes, status=yes')</Script>");
				}
				catch
				{
					Response.Write("<script>alert('保存失败！！')</script>");
				}
			}
		}

		/// <summary>
		/// Does the same as btnEdit_Click and then opens the print popup for the record just
		/// updated.
		/// </summary>
		private void btnEditPrint_Click(object sender, System.EventArgs e)
		{
			if(ViewState["GSApplysID"]==null)
				return;
			else
			{		//	编辑数据

				GSApply		nmg_clsNews01	=	new GSApply();
				GSApplyInfo	nmm_clsNews01	=	null;
				nmm_clsNews01					= new GSApplyInfo();

				// The ID from ViewState is reused below to build the print URL.
				nmm_clsNews01.ID						=	Convert.ToInt32(ViewState["GSApplysID"]);	//	ID
				nmm_clsNews01.YYZZZCH_GS				=	ViewState["YYZZZCH_GS"].ToString();
				nmm_clsNews01.Apply_Copy_Num			=	int.Parse(txtApply_Copy_Num.Text.Trim());
				nmm_clsNews01.Apply_ID					=	txtApply_ID.Text.Trim();
				for(int i=0;i<rblApply_Project.Items.Count;i++)
					if(rblApply_Project.Items[i].Selected)
						nmm_clsNews01.Apply_Project +=rblApply_Project.Items[i].Value;
				nmm_clsNews01.Apply_Unit_Address		=	txtApply_Unit_Address.Text.Trim();
				nmm_clsNews01.ApplyPerson_Name			=	txtApplyPerson_Name.Text.Trim();
				nmm_clsNews01.Artificial_Person_Name	=	txtArtificial_Person_Name.Text.Trim();
				nmm_clsNews01.Certificale_ID			=	txtCertificale_ID.Text.Trim();
				nmm_clsNews01.Certificale_Type			=	txtCertificale_Type.Text.Trim();
				nmm_clsNews01.Coin_TypeName				=	txtCoin_TypeID.Text.Trim();
				nmm_clsNews01.Coin_TypeID				=	txtCoin_TypeName.Text.Trim();
				nmm_clsNews01.Confirm_Unit_ID			=	txtConfirm_Unit_ID.Text.Trim();
				// An empty SelectedValue is saved as is.
				nmm_clsNews01.Confirm_Unit_Name			=	DDownListConfirm_Unit_Name.SelectedValue;
				nmm_clsNews01.Confirm_Unit_SN			=	txtConfirm_Unit_SN.Text.Trim();
				nmm_clsNews01.Corporation_Scale_ID		=	txtCorporation_Scale_ID.Text.Trim();
				nmm_clsNews01.Economic_Calling_Name		=	txtEconomic_Calling_ID.Text.Trim();
				nmm_clsNews01.Economic_Calling_ID		=	txtEconomic_Calling_Name.Text.Trim();
				nmm_clsNews01.Economic_ID				=	txtEconomic_Name.Text.Trim();
				nmm_clsNews01.Economic_Name				=	txtEconomic_ID.Text.Trim();
				nmm_clsNews01.Fact_Unit_Address			=	txtFact_Unit_Address.Text.Trim();
				nmm_clsNews01.Foreign_Invest_Name		=	txtForeign_Invest_ID.Text.Trim();
				nmm_clsNews01.Foreign_Invest_ID			=	txtForeign_Invest_Name.Text.Trim();
				nmm_clsNews01.Function_Area				=	txtFunction_Area.Text.Trim();
				nmm_clsNews01.IsLinkCNSecret			=	rblIsLinkCNSecret.SelectedValue;
				nmm_clsNews01.Manage_Scale				=	txtManage_Scale.Text.Trim();
				nmm_clsNews01.Organization_Name			=	txtOrganization_Name.Text.Trim();
				nmm_clsNews01.Parent_Uint_ID			=	txtParent_Uint_ID.Text.Trim();
				nmm_clsNews01.Parent_Uint_Name			=	txtParent_Uint_Name.Text.Trim();
				nmm_clsNews01.Post_ID					=	txtPost_ID.Text.Trim();
				nmm_clsNews01.Produce_ID1				=	txtProduce_ID1.Text.Trim();
				nmm_clsNews01.Produce_ID2				=	txtProduce_ID2.Text.Trim();
				nmm_clsNews01.Produce_ID3				=	txtProduce_ID3.Text.Trim();
				nmm_clsNews01.Produce_Name1				=	txtProduce_Name1.Text.Trim();
				nmm_clsNews01.Produce_Name2				=	txtProduce_Name2.Text.Trim();
				nmm_clsNews01.Produce_Name3				=	txtProduce_Name3.Text.Trim();
				nmm_clsNews01.Produce_Standard1			=	txtProduce_Standard1.Text.Trim();
				nmm_clsNews01.Produce_Standard2			=	txtProduce_Standard2.Text.Trim();
				nmm_clsNews01.Produce_Standard3			=	txtProduce_Standard3.Text.Trim();
				nmm_clsNews01.Register_Financing		=	Convert.ToDecimal(txtRegister_Financing.Text.Trim());
				nmm_clsNews01.Rmark						=	txtRmark.Text.Trim();
				nmm_clsNews01.Te_FaxNum					=	txtTe_FaxNum.Text.Trim();
				nmm_clsNews01.Tel_GuaNum				=	txtTel_GuaNum.Text.Trim();
				nmm_clsNews01.Tel_Num					=	txtTel_Num.Text.Trim();
				nmm_clsNews01.Tel_SendNum				=	txtTel_SendNum.Text.Trim();
				nmm_clsNews01.Unit_PersonNum			=	int.Parse(txtUnit_PersonNum.Text.Trim());

				try	//	日期格式不对，报错
				{
					nmm_clsNews01.Apply_Date			=	new DateTime(int.Parse(txtApply_DateN.Text.Trim()),int.Parse(txtApply_DateY.Text.Trim()),int.Parse(txtApply_DateR.Text.Trim()));
					nmm_clsNews01.Succeed_BeginDate		=	new DateTime(int.Parse(txtSucceed_BeginDateN.Text.Trim()),int.Parse(txtSucceed_BeginDateY.Text.Trim()),int.Parse(txtSucceed_BeginDateR.Text.Trim()));
					nmm_clsNews01.Succeed_EndDate		=	new DateTime(int.Parse(txtSucceed_EndDateN.Text.Trim()),int.Parse(txtSucceed_EndDateY.Text.Trim()),int.Parse(txtSucceed_EndDateR.Text.Trim()));
				}
				catch
				{
					Response.Write("<script>alert('日期输入有误！！')</script>");
					return;
				}

				try
				{
					// Same self-collision rule as btnEdit_Click, comparing against the loaded BH
					// value.
					if(nmm_clsNews01.Apply_ID!=string.Empty && nmm_clsNews01.Apply_ID!=ViewState["BH"].ToString()&&nmg_clsNews01.GetGSApplyInfoByApplyID(nmm_clsNews01.Apply_ID)!=null)
					{
						Response.Write("<script>alert('编号已存在！！')</script>");
						return;
					}

					// Same rule against the loaded Name value.
					if(nmm_clsNews01.Organization_Name!=ViewState["Name"].ToString() && nmg_clsNews01.GetGSApplyInfoByQYMC(nmm_clsNews01.Organization_Name)!=null)
					{
						Response.Write("<script>alert('机构名已存在！！')</script>");
						return;
					}
					// Only a successful update reaches the popup script below.
					nmg_clsNews01.UpdateGSApplyByID(nmm_clsNews01);
					Response.Write("<script>alert('修改成功！！')</script>");

					// Built from ViewState rather than the object, which gives the same value
					// because it was copied into ID above.
					string strTemp="GSApplysID="+ViewState["GSApplysID"].ToString();
					Response.Write("<Script>window.open('ApplyPrint.aspx?"+strTemp+"','Print','height=600, width=800, top=0, lef t=0, toolbar=yes, menubar=yes, scrollbars=yes,resizable=yes,location=yes, status=yes')</Script>");
				
				}
				catch	
				{
					// The popup never opens on this path.
					Response.Write("<script>alert('修改失败！！')</script>");
				}
			}
		}

		/// <summary>
		/// Opens ApplyPrint.aspx in the shared 'Print' popup with a fixed query string. It saves
		/// nothing.
		/// </summary>
		private void Button1_Click(object sender, System.EventArgs e)
		{
			string id="GSApplysID=16";
			Response.Write("<Script>window.open('ApplyPrint.aspx?"+id+"','Print','height=600, width=700, top=0, lef t=0, toolbar=yes, menubar=yes, scrollbars=yes,resizable=yes,location=yes, status=yes')</Script>");
		}
	}
}
