/*
 * Sets one field to the same value across a chosen set of buildings, houses or parking spaces in
 * one step. During OnInit, GetAndSetParameter copies the item IDs, product type and project ID
 * from the request into text boxes. On the first request Page_Load then fills the field list from
 * run-time parameters for that product group. Picking a field looks up its parameter type: type 1
 * switches to a drop-down of project values, and any other type uses a text box whose validators
 * match the field's value type. Submitting sends the IDs, type, field ID and value, with operator
 * details from the session, to ProjectMng.nBatchDataInput. The page then lists the updated items
 * or shows the stored error description.
 */
namespace CALDETEC.Web.ProjectSetting.HouseMaintenance
{
	using System;
	using System.Data;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using CALDETEC.Common;
	using CALDETEC.Common.Data;
	using CALDETEC.DataAccess;
	using CALDETEC.BusinessRules;
	using CALDETEC.Common.Debug;
	/// <summary>
	///	BatchDataInputMain 的摘要说明。
	/// </summary>
	public class BatchDataInputMain : PageBase
	{
	
		/// <summary>
		/// Comma-separated IDs of the items to update; btnChecked_Click splits this on commas and
		/// parses every piece as an int.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtProductIDSerial;
		/// <summary>
		/// Product type code carried across postbacks: 11 means buildings, 1 houses and 2 parkings,
		/// and several methods parse it back with int.Parse.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtnProductType;
		protected System.Web.UI.WebControls.RequiredFieldValidator rfvHouse;
		protected System.Web.UI.WebControls.DropDownList ddlInputName;
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.TextBox txtInputValue;
		protected System.Web.UI.WebControls.TextBox txtSuccess;
		protected System.Web.UI.WebControls.ImageButton btnChecked;
		protected System.Web.UI.WebControls.ImageButton btnCancel;
		protected System.Web.UI.WebControls.ValidationSummary vdsBatchDataInput;
		protected System.Web.UI.WebControls.RangeValidator rgvDateTime;
		protected System.Web.UI.WebControls.RangeValidator rgvInteger;
		protected System.Web.UI.WebControls.RangeValidator rgvMoney;
		protected System.Web.UI.WebControls.RangeValidator rgvNumernic;
		/// <summary>
		/// Replaces txtInputValue when the chosen field's parameter type is "1"; btnChecked_Click
		/// reads whichever of the two is visible.
		/// </summary>
		protected System.Web.UI.WebControls.DropDownList ddlInputValue;
		/// <summary>
		/// Project ID carried across postbacks and read by ddlInputName_SelectedIndexChanged, while
		/// the first bind in ddlInputNameBind reads Session["nProjectID"] instead.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtnProjectID;
		protected System.Web.UI.WebControls.RequiredFieldValidator rfv;

		#region 页面加载
		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if(!Page.IsPostBack)
            {
                // Runs only on the first request, so a postback does not rebind the list and lose
                // the user's chosen field.
                ddlInputNameBind();
			
			}
			
		}
		#endregion

		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			base.OnInit(e);
			//页面参数初始化: 页面标识,菜单ID
			CALDETEC_PageInit(this);
			//取参数，并赋值
			GetAndSetParameter();
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{	
			this.ddlInputName.SelectedIndexChanged += new System.EventHandler(this.ddlInputName_SelectedIndexChanged);
			this.btnChecked.Click += new System.Web.UI.ImageClickEventHandler(this.btnChecked_Click);
			this.btnCancel.Click += new System.Web.UI.ImageClickEventHandler(this.btnCancel_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		#region 取参数，并给控件赋值
		private void GetAndSetParameter()
		{
			string sProductIDSerial="";
			// A missing or blank nProductType keeps this default of 2, which selects parkings.
			int nProductType=2;
			string nHouseID="";
			int nProjectID=0;
			if(Request.Params["sProductIDSerial"]!=null)sProductIDSerial=Request.Params["sProductIDSerial"].ToString();
			if(Request.Params["nProductType"]!=null && Request.Params["nProductType"].Trim()!="")nProductType=int.Parse(Request.Params["nProductType"].ToString());
			if(Request.Params["nHouseID"]!=null && Request.Params["nHouseID"].Trim()!="")nHouseID=Request.Params["nHouseID"].ToString();
			// Only null is checked here, so an empty or non-numeric value makes int.Parse throw.
			if(Request.Params["nProjectID"]!=null)nProjectID=int.Parse(Request.Params["nProjectID"].ToString());
			txtnProjectID.Text=nProjectID.ToString();
			// A semicolon-terminated nHouseID list takes priority over sProductIDSerial; for
			// example, "12;15;" becomes "12,15," and then "12,15" once the trailing separator is
			// dropped. A value of one character or less falls back to sProductIDSerial.
			if(nHouseID.Length>1)
			{
				nHouseID=nHouseID.Replace(";",",");
				nHouseID=nHouseID.Substring(0,nHouseID.Length-1);
				txtProductIDSerial.Text=nHouseID;
			}
			else 
			txtProductIDSerial.Text=sProductIDSerial;
			txtnProductType.Text=nProductType.ToString();
		}
		#endregion

		#region 初始化,ddlInputName控件数据绑定
		private void ddlInputNameBind()
		{
			
			// Maps the type code to a parameter group name; any other code leaves the group empty,
			// so the query looks for group ''.
			int nProductType=int.Parse(this.txtnProductType.Text);
			string sProductType="";
			switch(nProductType)        
			{
				case 11:                 
					sProductType="Buildings";
					break;
				case 1:
					sProductType="Houses";
					break;
				case 2:
					sProductType="Parkings";
					break;
			}
			// Fetches nID and sParameterCaption for rows where sParameterName is
			// 'BatchInputFieldNameID' and sParameterGroup is the group; each value string carries
			// its own operator and quotes.
			string[] sReturn=new string[2];
			sReturn[0]="nID";
			sReturn[1]="sParameterCaption";
			string[] sKeys =new string[2];
			sKeys[0] = "sParameterName";
			sKeys[1] = "sParameterGroup";
			string[] sValues = new string[2];
			sValues[0] = "='BatchInputFieldNameID'";
			sValues[1] = "='"+sProductType+"'";
			RunTimeParameterDB uProject=new RunTimeParameterDB();
			RunTimeParameterDetail[] uProjects=uProject.GetRunTimeParameterInfo(sReturn,sKeys,sValues);
			DataTable dt=ArraryToDataTable.rConvertArraryToDataTable(uProjects,typeof(RunTimeParameterDetail));
			int count=dt.Rows.Count;
			if(count>0)
			{
				this.ddlInputName.DataValueField="nID";
				this.ddlInputName.DataTextField="sParameterCaption";
				this.ddlInputName.DataSource=dt;
				this.ddlInputName.DataBind();
				// After DataBind the first item is selected, so the input control is set up for
				// the first field. This repeats the logic of ddlInputName_SelectedIndexChanged.
				int nParameterID=int.Parse(this.ddlInputName.SelectedItem.Value);
				int nProjectID=int.Parse(Session["nProjectID"].ToString());
				string sFieldValueType=getFieldValue(nParameterID.ToString(),1);
				if(sFieldValueType=="1")
				{
					ddlInputValueBind(nProjectID,nParameterID);
				}
				else
				{
					string sInputName=getFieldValue(this.ddlInputName.SelectedItem.Value,0);
					ddlInputNameInit(sInputName);
				}
			}
			else
			{
				// With no fields, the list holds one disabled placeholder with value -1;
				// btnCancel_Click checks Enabled before it reruns the change handler.
				this.ddlInputName.Items.Clear();
				this.ddlInputName.Items.Add("没有数据");
				this.ddlInputName.Items[0].Value="-1";
				this.ddlInputName.Enabled=false;
			}
		
		}
		#endregion

		#region btnChecked批量数据录入
		private void btnChecked_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// IsValid reflects only the validators that ValidControlInit left enabled for the
			// current field.
			if(Page.IsValid)
			{
				
				string sProductIDSerial=this.txtProductIDSerial.Text;
				int nProductType=int.Parse(this.txtnProductType.Text);
				int nFieldNameID=int.Parse(this.ddlInputName.SelectedItem.Value);
				string sInputData="";
				if(this.txtInputValue.Visible)
					sInputData=this.txtInputValue.Text;
				else
					sInputData=this.ddlInputValue.SelectedItem.Value;

				string sbuildingName="";
				string shouses="";
				// Each ID is looked up only to build the success message, with each name followed
				// by a full-width semicolon and a newline. Buildings go into sbuildingName, houses
				// and parkings into shouses.
				char[] split={','};
				switch(nProductType)        
				{
					case 11:                 
					{
						string[] iHouseId=sProductIDSerial.Split(split);
						for(int i=0;i<iHouseId.Length;i++)
						{
							BuildingsDetail iBuilding=new BuildingsDB().GetBuildingsInfo(int.Parse(iHouseId[i]));
							sbuildingName=sbuildingName+iBuilding.sBuildingName+"；\n";
						}
						break;
				    }
					case 1:
					{
						
						string[] iHouseId=sProductIDSerial.Split(split);
						for(int i=0;i<iHouseId.Length;i++)
						{
							string shouse_ihouse=new HousesDB().sGetHouseName(int.Parse(iHouseId[i])) +"；\n";
							shouses=shouses+shouse_ihouse;
						}
						break;
					}
					case 2:
					{
						string[] iHouseId=sProductIDSerial.Split(split);
						ParkingsDB ipp=new ParkingsDB();
						for(int  i=0;i<iHouseId.Length;i++)
						{
							ParkingsDetail iBuilding=ipp.GetParkingsInfo(int.Parse(iHouseId[i]));
							// A parking ID with no record is left out of the message.
							if(iBuilding!=null)
								shouses=shouses+iBuilding.sparkingCode +"；\n";
						}
						break;
					}
				}
				OperatorDetail detail = new CALDETEC.Common.Data.OperatorDetail();
				// Each of these session keys must be present, because ToString on a missing entry
				// throws NullReferenceException.
				detail.nCompanyID = int.Parse(Session["nCompanyID"].ToString() );
				detail.nOperatorID = int.Parse(Session["nUserID"].ToString());
				detail.nProjectID=int.Parse(Session["nProjectID"].ToString());
				detail.sOperatorCode = Session["sOperatorCode"].ToString();
				detail.dtOperatorDate=System.DateTime.Now.Date;
				detail.dtOperatorDate=System.DateTime.Now.Date;
				TraceDebug.nWriteLog(3,"项目设置(批量数据录入页面)"," btnChecked_Click批量数据录入事件：","￥￥￥￥￥￥￥￥￥￥￥￥Start");
				TraceDebug.nWriteLog(3,"项目设置(批量数据录入页面)","nAutoCreateHouse(BPDetail)批量数据录入事件入口参数：","sProductIDSerial=" + sProductIDSerial +";nProductType="+nProductType.ToString()+";nFieldNameID="+nFieldNameID.ToString()+";sInputData="+sInputData);
				// A result of 0 means success; any other value is an error code that is looked up
				// in ErrorInformationsDB below.
				int nReturnResult=new ProjectMng().nBatchDataInput(sProductIDSerial,nProductType,nFieldNameID,sInputData,detail);//批量数据录入
				TraceDebug.nWriteLog(3,"项目设置(批量数据录入页面)","nBatchDataInput()批量数据录入事件返回参数：","nReturnResult=" + nReturnResult.ToString());
				TraceDebug.nWriteLog(3,"项目设置(批量数据录入页面)","btnSave_Click()批量数据录入事件：","￥￥￥￥￥￥￥￥￥￥￥￥End");
				if(nReturnResult==0) //如果正确返回
				{
					txtSuccess.Text=" 批量数据录入成功！\n" + sbuildingName + shouses;
					this.txtSuccess.Visible=true;
				}
				else  //不成功返回,记录检错信息
				{
					ErrorInformationsDetail detail1= new ErrorInformationsDB().GetErrorInformationsInfo(nReturnResult);
					// The description is written straight into a JavaScript alert at the front of
					// the response.
					string msg = "<script language= javascript>alert('操作数据库错误：" + detail1.sErrorDescription + "');</script>";
					Response.Write(msg);
				}
			}
		}
		#endregion

		#region btnCancel撤消
		/// <summary>
		/// Reselects the first field and, when the list is enabled, rebuilds its input control. The
		/// text is cleared afterwards, so defaults such as "0" that ddlInputNameInit writes are
		/// also blanked.
		/// </summary>
		private void btnCancel_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			this.ddlInputName.ClearSelection();
			this.ddlInputName.Items[0].Selected=true;
			if(this.ddlInputName.Enabled)
				ddlInputName_SelectedIndexChanged(sender,e);
			this.txtInputValue.Text="";
		}
		#endregion

		#region 根据字段ID返回批量录入字段数据类型或类型
		/// <summary>
		/// With nType 0 this returns the trimmed sValueType, such as "int"; with any other nType it
		/// returns nParameterType as a string. An empty string comes back when the lookup returns
		/// null.
		/// </summary>
		private string getFieldValue(string sID,int nType)
		{
			int nProductType=int.Parse(this.txtnProductType.Text);
			string sFieldType="";
			//检索条件
			string[] returns=new string[1];
			returns[0]="*";
			string[] keys = new string[2];
			keys[0] = "sParameterName";
			keys[1] = "nID";
			string[] values = new string[2];
			values[0] = "='BatchInputFieldNameID'";
			// sID goes into the condition unquoted, as a numeric comparison against nID.
			values[1] = "="+sID;
			TraceDebug.nWriteLog(3,"项目设置(批量数据录入页面)","getFieldValue()批量数据录入更据取字段类型入：","****************Start");
			TraceDebug.nWriteLog(3,"项目设置(批量数据录入页面)","getFieldValue()批量数据录入更据取字段类型入口参数条件名：",keys);
			TraceDebug.nWriteLog(3,"项目设置(批量数据录入页面)","getFieldValue()批量数据录入更据取字段类型入口参数条件值：",values);
			RunTimeParameterDetail[] uProducts=new RunTimeParameterDB().GetRunTimeParameterInfo(returns,keys,values);
			TraceDebug.nWriteLog(3,"项目设置(批量数据录入页面)","getFieldValue()批量数据录入更据取字段类型返回参数条件值：",uProducts,typeof(RunTimeParameterDetail));
			TraceDebug.nWriteLog(3,"项目设置(批量数据录入页面)","getFieldValue()批量数据录入更据取字段类型入：","****************End");
			if(uProducts!=null)
			{
				// Only the first matching record is used.
				if(nType==0)
					sFieldType=uProducts[0].sValueType.Trim();
				else
					sFieldType=uProducts[0].nParameterType.ToString();
			}
			return sFieldType;
		}
		#endregion

		#region 批量数据录入输入控件类型设置
		/// <summary>
		/// Shows the text box, hides the drop-down and sets up validation for the value type.
		/// numeric, int, money and datetime each turn on their own range validator, and any other
		/// type gets only the required validator and a two-row multi-line box.
		/// </summary>
		private void ddlInputNameInit(string sFieldName)
		{
		
			this.txtInputValue.Visible=true;
			this.ddlInputValue.Visible=false;
			/********指定批量数据录入字段的数据类型**********/
			switch(sFieldName)
			{
				case "numeric":
					ValidControlInit(false,true,false,false,true);
					// numeric and int start with a zero value, money starts with no default, and
					// datetime starts with today's short date in a narrower box.
					this.txtInputValue.Text="0.0";
					break;
				case "int":
					ValidControlInit(true,false,false,false,true);
					this.txtInputValue.Text="0";
					break;
				case "money":
					ValidControlInit(false,false,true,false,true);
					break;
				case "datetime":
					ValidControlInit(false,false,false,true,true);
					this.txtInputValue.Text=System.DateTime.Today.ToShortDateString();
					txtInputValue.Width=new Unit(80);
					break;
				default:
					ValidControlInit(false,false,false,false,true);
					this.txtInputValue.TextMode=TextBoxMode.MultiLine;
					this.txtInputValue.Rows=2;
					break;
			}
		}
		#endregion

			#region 批量数据录入输入控件类型设置
		/// <summary>
		/// The flags map in order to the integer, numeric, money and date range validators and then
		/// the required validator; callers enable at most one range validator.
		/// </summary>
		private void ValidControlInit(bool rInt,bool rNumeric,bool rMoney,bool rDate,bool rBlank)
		{
			this.rgvInteger.Enabled=rInt;							
			this.rgvNumernic.Enabled=rNumeric;							
			this.rgvMoney.Enabled=rMoney;								
			this.rgvDateTime.Enabled=rDate;							
			this.rfv.Enabled=rBlank;	
		}
		#endregion

		#region 批量数据录入输入控件类型设置
		private void ddlInputName_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			int nParameterID=int.Parse(this.ddlInputName.SelectedItem.Value);
			int nProjectID=int.Parse(this.txtnProjectID.Text);
			string sFieldValueType=getFieldValue(nParameterID.ToString(),1);
			// Writes the parameter type into Label1 and then applies the same choice of input
			// control as ddlInputNameBind.
			Label1.Text=sFieldValueType;
			if(sFieldValueType=="1")
			{
				ddlInputValueBind(nProjectID,nParameterID);
			}
			else
			{
				string sInputName=getFieldValue(this.ddlInputName.SelectedItem.Value,0);
				ddlInputNameInit(sInputName);
			}
		}
		#endregion

		#region 下拉菜单控件，批量录入输入控件类型设置
		private void ddlInputValueBind(int nProjectID,int nParameterID)
		{
			// Lists the allowed values for this project and field; sValue becomes the submitted
			// value and sValueName the shown text.
			BatchDropDownListDetail[] iBatch= new RealtyProjectsDB().GetBatchDropDownList(nProjectID,nParameterID);
			TraceDebug.nWriteLog(3,"项目设置(批量数据录入页面)","GetBatchDropDownList()批量录入下拉菜单字段数据返回参数￥￥￥￥￥：",iBatch,typeof(BatchDropDownListDetail));
			DataTable dt=ArraryToDataTable.rConvertArraryToDataTable(iBatch,typeof(BatchDropDownListDetail));
			int count=dt.Rows.Count;
			if(count>0)
			{
				this.ddlInputValue.DataValueField="sValue";
				this.ddlInputValue.DataTextField="sValueName";
				this.ddlInputValue.DataSource=dt;
				this.ddlInputValue.DataBind();
				this.ddlInputValue.Enabled=true;
			}
			else
			{
				// With no values, the list holds one disabled placeholder whose value is -1.
				this.ddlInputValue.Items.Clear();
				this.ddlInputValue.Items.Add("没有数据");
				this.ddlInputValue.Items[0].Value="-1";
				this.ddlInputValue.Enabled=false;
			}
			// The drop-down is always shown and the text box hidden, even when the drop-down holds
			// only the placeholder, so a submit would send -1.
			this.ddlInputValue.Visible=true;
			this.txtInputValue.Visible=false;
		}
		#endregion
	}
}
