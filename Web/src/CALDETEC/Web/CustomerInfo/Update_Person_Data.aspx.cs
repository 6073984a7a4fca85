/*
 * Loads one individual customer's record into an edit form and saves the edited values back.
 * OnInit reads the company, project and customer ids from the request or the session and stores
 * them in text boxes. It binds the sales-operator and registered-address lists, then either fills
 * the panel from the stored customer or hides it when the id is zero. Later steps read the ids
 * back from those text boxes. Save loads the stored record, overwrites it from the form and passes
 * it to CustomerMng, and both Save and Cancel return to CustomerPersonData.aspx through script
 * written into the response.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using CALDETEC.BusinessRules;
using CALDETEC.Common;
using CALDETEC.Common.Constants;
using CALDETEC.Common.Data;
using CALDETEC.DataAccess;
using CALDETEC.Web;
using CALDETEC.Web.Toolkit;
using CALDETEC.Common.Debug;

namespace CALDETEC.Web.CustomerInfo
{
	public class UpdatePersonData : PageBase
	{
		protected System.Web.UI.HtmlControls.HtmlGenericControl Div1;
		protected System.Web.UI.WebControls.Label lblProjectName;
		protected System.Web.UI.WebControls.DropDownList ddlEntityType;
		protected System.Web.UI.WebControls.DropDownList ddlSaleActor;
		protected System.Web.UI.WebControls.TextBox txtCustomerName;
		protected System.Web.UI.WebControls.TextBox txtsNameSpell;
		protected System.Web.UI.WebControls.DropDownList ddlNational;
		protected System.Web.UI.WebControls.RadioButtonList rblSex;
		protected System.Web.UI.WebControls.DropDownList ddlCertificationName;
		protected System.Web.UI.WebControls.TextBox txtsCertificateNo;
		protected System.Web.UI.WebControls.DropDownList ddlCertificationName2;
		protected System.Web.UI.WebControls.TextBox txtsCertificateNo2;
		protected System.Web.UI.WebControls.DropDownList ddlGraduate;
		protected System.Web.UI.WebControls.DropDownList ddlDevelopType;
		protected System.Web.UI.WebControls.DropDownList ddlAgeRange;
		protected System.Web.UI.WebControls.TextBox txtsIDCard;
		protected System.Web.UI.WebControls.DropDownList ddlRegisteredAddress;
		protected System.Web.UI.WebControls.ValidationSummary vdsCustomerData;
		/// <summary>
		/// txtnCompanyID, txtnProjectID and txtnCustomerID hold the parsed ids as text;
		/// DataRefresh, ibtCancel_Click and ButtonSave parse them back instead of reading the
		/// request again.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtnCompanyID;
		protected System.Web.UI.WebControls.TextBox txtnProjectID;
		protected System.Web.UI.WebControls.TextBox txtnCustomerID;
		protected System.Web.UI.WebControls.TextBox txtSaveStatus;
		protected System.Web.UI.WebControls.Panel pnlCustomerPerson;
		protected System.Web.UI.UserControl myUCButtonList;
		public System.Web.UI.UserControl UCCounty;
		protected System.Web.UI.WebControls.TextBox txtBirthday;
		protected System.Web.UI.WebControls.TextBox txtRegisteredTime;
		/// <summary>
		/// Receives the chain of SetValue(...) calls built by setValue, one per list that is
		/// selected through script rather than on the server.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtScript;
		public System.Web.UI.UserControl UCCounty1;


		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if (!IsPostBack)
			{
				((CALDETEC.Web.Include.UCButtonList)myUCButtonList).ChangeImgUrl();
				((CALDETEC.Web.Include.UCButtonList)myUCButtonList).ibtListSaveAndCancel();
				// The entity type is only shown here: it is disabled on the first request, and
				// ButtonSave never reads it, so the stored nEntityTypeID is kept.
				ddlEntityType.Enabled = false;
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
			// GetAndSetParameter runs during Init on every request, postbacks included, so the
			// lists are rebound and the record reloaded before posted form values are applied and
			// before the Save or Cancel click handlers fire.
			CALDETEC_PageInit(this);
			GetAndSetParameter();

			((CALDETEC.Web.Include.UCButtonList)myUCButtonList).ibtCancel.Click += new ImageClickEventHandler(ibtCancel_Click);
			((CALDETEC.Web.Include.UCButtonList)myUCButtonList).ibtSave.Click += new ImageClickEventHandler(ibtSave_Click);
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

		/************************************************************************* 
		*功能描述：取URL参数或者Session登陆保存的参数，
		*							分别赋予页面上的变量。
		*              
		********************************************/ 
		private void GetAndSetParameter()
		{
			String strParameterValue ="";
			int nCompanyID;     

			#region   //验证URL传递参数接收

			// A non-blank request parameter wins; an absent or blank one falls back to the session
			// value, which must then exist. For example, ?nCompanyID=5 gives 5. Text that is not
			// an integer makes int.Parse throw.
			strParameterValue = (Request.Params["nCompanyID"] != null && Request.Params["nCompanyID"].Trim() != "" ? 
				Request.Params["nCompanyID"].ToString() :
				Session["nCompanyID"].ToString()
				);

			nCompanyID = int.Parse(strParameterValue);
			this.txtnCompanyID.Text = nCompanyID.ToString();
			
			#endregion

			#region    //验证URL传递参数接收
			strParameterValue = (Request.Params["nProjectID"] != null && Request.Params["nProjectID"].Trim() != "" ? 
				Request.Params["nProjectID"].ToString() :
				Session["nProjectID"].ToString()
				);

			int nProjectID;

			nProjectID = int.Parse(strParameterValue);
			this.txtnProjectID.Text = nProjectID.ToString();
			
			#endregion


			#region   //验证URL传递参数接收
			// With no customer id the value becomes "0", which takes the HidedTable branch below
			// instead of loading a record.
			strParameterValue = (Request.Params["nCustomerID"] != null && Request.Params["nCustomerID"].Trim() != "" ? 
				Request.Params["nCustomerID"].ToString() :
				"0"
				);
			int nCustomerID;

			nCustomerID = int.Parse(strParameterValue);
			this.txtnCustomerID.Text = nCustomerID.ToString();
			
			#endregion
			

			#region   //对买受人所属营销中心赋值
			
			// The operator list is bound before DataRefresh so that ddlSelected at the end of
			// DataRefresh can find the stored operator among its items.
			ddlSaleActorBind(nProjectID);

			#endregion
			ListAllProject();
			// Only ids above zero show and fill the panel; zero or a negative id hides it and
			// shows the insert button list.
			if(nCustomerID>0){
				pnlCustomerPerson.Visible = true;
				DataRefresh();
			}
			else
				HidedTable();	
		}

		private void DataRefresh(){
			int nCustomerID = int.Parse(txtnCustomerID.Text);
			int nCompanyID = int.Parse(txtnCompanyID.Text);  
			int nPage=1;
			TraceDebug.nWriteLog(DebugLevel.Low,"客户信息（客户资料页面层）", "DataRefresh()","************************Start");
			TraceDebug.nWriteLog(DebugLevel.Low,"客户信息（客户资料页面层）", "DataRefresh()","nCustomerID="+nCustomerID);

			//调用数据库层CustomersDB的GetCustomersInfo（）方法获取数据
			CustomersDetail	cstDetail = new CustomersDetail();
			// If GetCustomersInfo throws, the error is only logged, and cstDetail keeps the empty
			// object created above, so the fill block still runs with default values.
			try
			{
				cstDetail = (new CustomersDB()).GetCustomersInfo(nCustomerID);

				TraceDebug.nWriteLog(0,"客户信息(客户信息页面层)", "CustomerDataGetCustomersInfo()返回值：",cstDetail,typeof(CustomersDetail));
			}
			catch
			{
				TraceDebug.nWriteLog(DebugLevel.Low,"客户信息（客户资料页面层）", "GetCustomersInfo()取个人客户：","调用该方法出错！");
			}

			if(cstDetail!=null)
			{

				#region 填充DropDownList用的TextBox值
				// This selection is replaced at the end of the block, where ddlRegisteredAddress
				// is selected again by nRegisteredAddressID.
				this.ddlSelected(ddlRegisteredAddress,cstDetail.nProjectID.ToString());
				this.lblProjectName.Text=cstDetail.sProjectName;
				
				// The remaining lists are not selected here; setValue writes script calls that
				// select them.
				setValue(cstDetail);
				#endregion
				
				// The trimmed value must equal an item value exactly; when nothing matches, the
				// current selection is left as it is.
				this.rblSelected(rblSex,cstDetail.sSex.Trim());
				
				string svaue=cstDetail.nResidenceAddress.ToString();
				((Web.PublicPage.County)UCCounty).ShowCounty(svaue,"UCCounty_",true);

				string svaue1=cstDetail.nNativePlace.ToString();
				((Web.PublicPage.County)UCCounty1).ShowCounty(svaue1,"UCCounty1_",false);

				//赋值TextBox

				this.txtCustomerName.Text=cstDetail.sName;
				this.txtsNameSpell.Text=cstDetail.sNameSpell;
				this.txtsCertificateNo.Text=cstDetail.sCertificateNo;
				this.txtsCertificateNo2.Text=cstDetail.sCertificateNo2;
				this.txtsIDCard.Text=cstDetail.sIDCard;
				// Both dates are shown in the short date format of the current culture, and
				// ButtonSave parses them back with DateTime.Parse.
				this.txtBirthday.Text=cstDetail.dtBirthday.ToShortDateString();
				this.txtRegisteredTime.Text=cstDetail.dtRegisteredTime.ToShortDateString();
				ddlSelected(ddlSaleActor,cstDetail.nOperatorID.ToString());
				ddlSelected(ddlRegisteredAddress,cstDetail.nRegisteredAddressID.ToString());
			}

			TraceDebug.nWriteLog(DebugLevel.Low,"客户信息（客户资料页面层）", "DataRefresh()","************************End");

			// Only for system role 1 is the operator-to-customer link checked. The value strings
			// carry their own operator, so user 7 and customer 42 become the conditions
			// nOperatorID =7 and nCustomerID =42.
			int S = int.Parse(Session["nSystemRole"].ToString());
			if(S==1)
			{
				string[] sFieldName =new string[2];
				sFieldName[0]="nHoldStatusID";
				sFieldName[1]="nRightType";
				string[] sWhereColumn=new string[2];
				sWhereColumn[0]="nOperatorID";
				string[] sFieldValue = new string[2];
				sFieldValue[0]="="+Session["nUserID"].ToString();
				sWhereColumn[1]="nCustomerID";
				sFieldValue[1]="="+txtnCustomerID.Text;

				CALDETEC.Common.Debug.TraceDebug.nWriteLog(0, "客户信息:界面层", "GetCustOperator", sFieldName);
				CALDETEC.Common.Debug.TraceDebug.nWriteLog(0, "客户信息:界面层", "GetCustOperator", sWhereColumn);
				CALDETEC.Common.Debug.TraceDebug.nWriteLog(0, "客户信息:界面层", "GetCustOperator", sFieldValue);

				Operator2CustomerDB myOperator2CustomerDB=new Operator2CustomerDB();

				Operator2CustomerDetail[] myOperRight = myOperator2CustomerDB.GetOperator2CustomerInfo(sFieldName,sWhereColumn,sFieldValue);
				
				CALDETEC.Common.Debug.TraceDebug.nWriteLog(0, "客户信息:界面层", "GetCustOperator", myOperRight, typeof(Operator2CustomerDetail));
				
				// Only the first returned row is examined; when its nHoldStatusID is 2, the insert
				// button list is shown.
				if ((myOperRight != null) && (myOperRight[0].nHoldStatusID == 2))
					((Web.Include.UCButtonList)(this.myUCButtonList)).ibtListInsert();
			}
		}

		private void ibtCancel_Click(object sender, ImageClickEventArgs e)
		{
			string sUrl="";

			// The return URL carries the current ids, with nEntityTypeID fixed at 1. Navigation
			// happens through script written into the response, not through a server redirect.
			sUrl="CustomerPersonData.aspx?nReturnStatus=0"
				+"&nCompanyID="+this.txtnCompanyID.Text
				+"&nProjectID="+this.txtnProjectID.Text
				+"&nCustomerID="+this.txtnCustomerID.Text
				+"&nEntityTypeID=1"
				+"&sPageCode=CustomerInfo";
			Response.Write("<script Language=javascript>this.location.href='"+sUrl+"';</script>");
		}

		private void ibtSave_Click(object sender, ImageClickEventArgs e)
		{
			ButtonSave();
		}

		/// <summary>
		/// Disables only the panel's direct child controls whose runtime type name is exactly
		/// TextBox, RadioButtonList or DropDownList, then locks both County controls.
		/// </summary>
		private void LockmyUC()
		{
			for ( int i =0 ; i < pnlCustomerPerson.Controls.Count ; i ++ )
			{
				if ( pnlCustomerPerson.Controls[i].GetType().Name == "TextBox" )
				{
					( (TextBox)pnlCustomerPerson.Controls[i] ).Enabled = false;
				}

				else if ( pnlCustomerPerson.Controls[i].GetType().Name == "RadioButtonList" )
				{
					( (RadioButtonList)pnlCustomerPerson.Controls[i] ).Enabled = false;
				}

				else if ( pnlCustomerPerson.Controls[i].GetType().Name == "DropDownList" )
				{
					( (DropDownList)pnlCustomerPerson.Controls[i] ).Enabled = false;
				}
			}
			((Web.PublicPage.County)UCCounty).LockmyUC();
			((Web.PublicPage.County)UCCounty1).LockmyUC();
		}

		private void HidedTable()
		{
			// Used when there is no customer id: the edit panel is hidden and the insert button
			// list is shown instead.
			pnlCustomerPerson.Visible=false;

			(	(Web.Include.UCButtonList)(this.myUCButtonList) ).ibtListInsert();
		}
		private void ListAllProject(){
			RealtyProjectsDB myRealtyProjectsDB=new RealtyProjectsDB();
			// Every project is listed, not only the current one; item values are nProjectID and
			// the text is sProjectName.
			RealtyProjectsDetail[] aryRealtyProjectsDetail=myRealtyProjectsDB.rGetAllProjectInfo();
			ddlRegisteredAddress.DataValueField="nProjectID";
			ddlRegisteredAddress.DataTextField = "sProjectName";
			if(aryRealtyProjectsDetail!=null)
			{
				DataTable dt=CALDETEC.Common.ArraryToDataTable.rConvertArraryToDataTable(aryRealtyProjectsDetail,
					typeof(RealtyProjectsDetail));
				if(dt.Rows.Count==0)
				{
					DataRow dr=dt.NewRow();
					dr["nID"]="0";
					dr["sParameterValue"]="没有数据";
					dt.Rows.InsertAt(dr,0);
				}
				ddlRegisteredAddress.DataSource=dt;
				ddlRegisteredAddress.DataBind();
			}
			else
			{
				// When no projects come back, a single placeholder row with value 0 is bound, so
				// the list always has an item for ButtonSave to parse.
				DataTable dt=new DataTable();
				dt.Columns.Add(new System.Data.DataColumn("nProjectID",typeof(int)));
				dt.Columns.Add(new System.Data.DataColumn("sProjectName",typeof(string)));
				DataRow dr=dt.NewRow();
				dr["nProjectID"]="0";
				dr["sProjectName"]="没有数据";
				dt.Rows.InsertAt(dr,0);
				ddlRegisteredAddress.DataSource=dt;
				ddlRegisteredAddress.DataBind();
			}
		}

		/// <summary>
		/// An empty ID leaves the list unchanged. Otherwise the first item whose value matches is
		/// selected. The earlier selection is cleared first because a DropDownList with more than
		/// one selected item throws when it renders.
		/// </summary>
		private void ddlSelected(DropDownList ddlObject,string ID )
		{
			if(ID!=""){

				for(int i=0;i<ddlObject.Items.Count;i++){
					if( ID==ddlObject.Items[i].Value.ToString() ){
						ddlObject.SelectedIndex=-1;
						ddlObject.Items[i].Selected=true;
						break;
					}
				}
			}

		}
		private void rblSelected(RadioButtonList rblObject,string ID)
		{
			if(ID!=""){
				for(int i=0;i<rblObject.Items.Count;i++){
					if( ID==rblObject.Items[i].Value.ToString() ){
						rblObject.SelectedIndex=-1;
						rblObject.Items[i].Selected=true;
						break;
					}
				}
			}

		}

		#region 对买受人所属营销中心赋值

		/// <summary>
		/// Lists the users whose project is nProjectID and whose nSystemRole is 1. The current
		/// session user is preselected, the list is locked for role 1 when users were found, and
		/// the chosen value is stored in Session["SelectOperatorID"]. It always returns 0.
		/// </summary>
		private int ddlSaleActorBind(int nProjectID)
		{
			string[] sFieldName=new string[2];
			string[] sWhereColumn=new string[2];
			string[] sFieldValue=new string[2];

			sFieldName[0]="nUserID";
			sFieldName[1]="sUserName";

			sWhereColumn[0]="nProjectID";
			sWhereColumn[1]="nSystemRole";

			sFieldValue[0]="="+nProjectID.ToString();
			sFieldValue[1]="=1";

			UserAndRoleDetail[] aryUserAndRole;

			Role2UserDB myRole2User = new Role2UserDB();
			aryUserAndRole = myRole2User.rGetUserRole(sFieldName,sWhereColumn,sFieldValue);

			DataTable dt;		
			dt = new DataTable();
			if(aryUserAndRole!=null && aryUserAndRole.Length>0)
			{
				dt= ArraryToDataTable.rConvertArraryToDataTable(aryUserAndRole,typeof(UserAndRoleDetail));				
				this.ddlSaleActor.DataSource=dt;
				this.ddlSaleActor.DataBind();
			}
            //是否是系统管理员
			string strALLNo = "-1";
			int strRoleSign = int.Parse(Session["nSystemRole"].ToString());

			// The session user id serves both as the item to preselect and as the value of the
			// "all" item that is added when the query returns null.
			strALLNo = Session["nUserID"].ToString();
			if (aryUserAndRole != null)
			{
				for (int i = 0; i < ddlSaleActor.Items.Count; i++)
				{
					if (ddlSaleActor.Items[i].Value.ToString() == strALLNo)
					{
						ddlSaleActor.SelectedIndex = -1;
						ddlSaleActor.SelectedIndex = i;
						break;
					}
				}
			}
			//销售管理员
			if (strRoleSign == 1 && aryUserAndRole!= null)
				ddlSaleActor.Enabled = false;
			
			if (aryUserAndRole == null)
			{
				ddlSaleActor.Items.Insert(0, new ListItem("=所有=", strALLNo));
				if (ddlSaleActor.SelectedIndex==-1)
					ddlSaleActor.SelectedIndex = 0;
			}

			Session["SelectOperatorID"] = ddlSaleActor.SelectedItem.Value.ToString();

			return 0;
		}
		#endregion

		/// <summary>
		/// Builds one call per list, with the raw id placed unquoted; for example, nGraduateID 3
		/// gives SetValue(3,'ddlGraduate','Graduate');. Matching this, ButtonSave reads these lists
		/// from Request.Params rather than from the server controls.
		/// </summary>
		private void setValue(CustomersDetail CDetail)
		{
			txtScript.Text = "SetValue("+CDetail.nDevelopTypeID.ToString()+",'ddlDevelopType','DevelopTypeID');";
			txtScript.Text+="SetValue("+CDetail.nGraduateID+",'ddlGraduate','Graduate');";
			txtScript.Text+= "SetValue("+CDetail.nEntityTypeID.ToString()+",'ddlEntityType','EntityTypeID');";
			txtScript.Text+= "SetValue("+CDetail.nCertificationID2+",'ddlCertificationName2','Certification');";
			txtScript.Text+= "SetValue("+CDetail.nCertificationID+",'ddlCertificationName','Certification');";
			txtScript.Text+= "SetValue("+CDetail.nAgeRangeID+",'ddlAgeRange','AgeRangeID');";

			txtScript.Text+= "SetValue("+CDetail.nNationalID+",'ddlNational','CountryID');";
		}
		/// <summary>
		/// Starts from the stored record so that fields the form does not cover, such as
		/// nEntityTypeID and nDevelopTypeID, keep their saved values. Only the edited fields are
		/// overwritten.
		/// </summary>
		private void ButtonSave()
		{
			#region 调用下层函数
			try
			{
				CheckData myCheckData=new CheckData();
				int nOperatorID=int.Parse(ddlSaleActor.SelectedItem.Value);
				int nCustomerID=int.Parse(txtnCustomerID.Text);

				CustomersDetail CDetail;
				CustomersDB myCustomer=new CustomersDB();
				CDetail = myCustomer.GetCustomersInfo(nCustomerID);
				CDetail.nOperatorID=nOperatorID;
				CDetail.sName=txtCustomerName.Text;
				CDetail.sNameSpell=txtsNameSpell.Text;
				CDetail.sCertificateNo2=txtsCertificateNo2.Text;
				CDetail.sCertificateNo=txtsCertificateNo.Text;
				CDetail.sIDCard=txtsIDCard.Text;
				CDetail.sNameSpell=txtsNameSpell.Text;
				CDetail.sSex=rblSex.SelectedItem.Value;
				CDetail.nRegisteredAddressID=int.Parse(ddlRegisteredAddress.SelectedItem.Value);
				
				// Posted values are looked up by control id; a missing or non-numeric value throws
				// and ends in the outer catch, which shows the generic alert.
				CDetail.nGraduateID=int.Parse(Request.Params["ddlGraduate"].ToString());
				CDetail.nCertificationID2=int.Parse(Request.Params["ddlCertificationName2"].ToString());
				CDetail.nCertificationID=int.Parse(Request.Params["ddlCertificationName"].ToString());
				CDetail.nNationalID=int.Parse(Request.Params["ddlNational"].ToString());
				CDetail.nAgeRangeID=int.Parse(Request.Params["ddlAgeRange"].ToString());
				
				CDetail.nResidenceAddress = int.Parse(((Web.PublicPage.County)UCCounty).GetCountyValue());
				CDetail.nNativePlace = int.Parse(((Web.PublicPage.County)UCCounty1).GetCountyValue());

				//登记日期,出生日期
				if ( myCheckData.IfStrtoDateTime(txtRegisteredTime.Text) )
					CDetail.dtRegisteredTime=DateTime.Parse(txtRegisteredTime.Text);

				if ( myCheckData.IfStrtoDateTime(txtBirthday.Text) )
					CDetail.dtBirthday=DateTime.Parse(txtBirthday.Text);

				// Describes who made the change and on which day: the selected operator's id, the
				// operator's display text as sOperatorCode, and today's date with no time.
				OperatorDetail myOperatorDetail=new OperatorDetail();
				myOperatorDetail.nCompanyID=int.Parse(txtnCompanyID.Text);
				myOperatorDetail.nOperatorID=int.Parse(ddlSaleActor.SelectedItem.Value);
				myOperatorDetail.nProjectID=int.Parse(txtnProjectID.Text);
				myOperatorDetail.sOperatorCode =ddlSaleActor.SelectedItem.Text;
				myOperatorDetail.dtOperatorDate = System.DateTime.Now.Date;

				int n =0;

				// An exception from nUpdateCustomer becomes -31602, so it takes the same
				// negative-result path as a failed update.
				try
				{
					n = (new CustomerMng()).nUpdateCustomer(CDetail, myOperatorDetail);
				}
				catch
				{
					n = -31602;
				}

				// Any result of zero or more counts as success and returns to the list page with
				// the same URL that Cancel builds.
				if (n>=0)
				{
					//保存成功时

					string sUrl="";

					sUrl="CustomerPersonData.aspx?nReturnStatus=0"
						+"&nCompanyID="+this.txtnCompanyID.Text
						+"&nProjectID="+this.txtnProjectID.Text
						+"&nCustomerID="+this.txtnCustomerID.Text
						+"&nEntityTypeID=1"
						+"&sPageCode=CustomerInfo";
					Response.Write("<script Language=javascript>this.location.href='"+sUrl+"';</script>");
				}
		
				else
				{
					//显示数据库操作错误
					try 
					{
						ErrorInformationsDetail myErrorInformationsDetail=null;
						myErrorInformationsDetail=((new ErrorInformationsDB()).GetErrorInformationsInfo(nCustomerID));

						string strReturnCode="<script language= javascript>"+"alert('操作数据库错误：" +myErrorInformationsDetail.sErrorDescription +"');"+"</script>";
						Response.Write(strReturnCode);
					}
					catch
					{
						string strReturnCode="<script language= javascript>"+"alert('调用GetErrorInformationsInfo()错误!');"+"</script>";
						Response.Write(strReturnCode);
					} 
				}
			}
			catch(Exception ex)
			{
				// Any other failure in building or saving the record is logged with its message,
				// and the user is asked to check the input.
				CALDETEC.Common.Debug.TraceDebug.nWriteLog(DebugLevel.Low,"客户信息（客户资料页面层）", "update()",ex.Message);
				Response.Write("<script language= javascript>"+"alert('保存数据错误，请检查输入内容!');"+"</script>");
			}
			#endregion
		}
	}
} 
