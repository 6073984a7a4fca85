/*
 * Builds an advanced customer search template. OnInit decodes the return address, fills the
 * drop-downs and text boxes from the user's saved template, and creates the family-structure radio
 * lists at run time. Because this happens before postback data loads, the posted values then
 * replace those defaults. On the first request Page_Load runs GetCheck, which ticks every section
 * that holds a value and opens the first one. The section buttons and checkboxes only change which
 * single panel is visible. btnOK_Click calls SetData to turn the ticked sections into a
 * caret-separated condition string, save it under the user's template ID, and redirect back to the
 * calling page.
 */
namespace CALDETEC.Web.PublicPage
{
	using System;
	using System.Data;
	using System.Data.SqlClient;
	using System.Drawing;
	using System.Web;
	using System.Web.UI;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using System.ComponentModel;
	using CALDETEC.Common.Data;
	using CALDETEC.DataAccess;
	using CALDETEC.Common.Debug;
	using CALDETEC.Common;
	/// <summary>
	/// Summary description for CustomerQuery.
	/// </summary>
	public partial class CustomerQuery : PageBase
	{
		/// <summary>
		/// Setup is done in OnInit, not in the constructor.
		/// </summary>
		public CustomerQuery()
		{
		}

		#region 客户视图需要的页面变量传递进行初始化,作为客户的查询使用

		protected System.Web.UI.WebControls.Panel Panel1;
		/// <summary>
		/// OnInit sets this to the current user's ID, so the template and the user share one
		/// number. DisplayCustomerInfo, DisplayFamilyStructure, DisplayTraceInfo and SetData all
		/// read or save the template under this value.
		/// </summary>
		private int nTemplateID=0;//模板编号
		/// <summary>
		/// Starts at 8, but OnInit always replaces it with nGetProjectID() or the nProjectID
		/// request parameter before any data is loaded.
		/// </summary>
		private int nProjectID=8  ; //楼盘编号
		/// <summary>
		/// Its value forms the nCustomerID filter that DisplayFamilyStructure passes to
		/// GetFamilyStructureInfo.
		/// </summary>
		private int nCustomerID=0 ; //客户编号
		/// <summary>
		/// OnInit replaces this with nGetUserID(), and SetData saves it as the template's nUserID.
		/// </summary>
		private int nOperatorID=1 ; //操作员编号
		/// <summary>
		/// The page to return to. It holds the decoded ReturnUrl when that passes IsLocalUrl,
		/// otherwise the customer info page. btnOK_Click appends query parameters to it, while
		/// btnCancel_Click redirects to it unchanged.
		/// </summary>
		private string sEnterUrl="";
		private int nUrlType=0;//传入URL方式0、表示没有参数，1、表示使用url传入参数，？号后面需要加最后带d的地称也要带、2、表示使用参数传入，带||符号是用url传入参数
		/// <summary>
		/// SetData builds this condition string on each OK click. Each condition has five
		/// caret-separated parts (source view or table, column, value, comparison operator, and a 0
		/// or 1 flag), followed by a closing caret. The page object is recreated on every request,
		/// so this starts empty each time, and btnOK_Click treats an empty string as no conditions
		/// set.
		/// </summary>
		private string TempList="";
		/// <summary>
		/// The five section checkboxes decide which sections SetData reads. A section whose box is
		/// clear adds nothing, even if its controls hold values.
		/// </summary>
		protected System.Web.UI.WebControls.CheckBox chkFamilyStructure;
		protected System.Web.UI.WebControls.CheckBox chkWork;
		protected System.Web.UI.WebControls.CheckBox chkPhase;
		protected System.Web.UI.WebControls.CheckBox chkBaseInfo;
		protected System.Web.UI.WebControls.RangeValidator rgvSubjectiveRate;
		protected System.Web.UI.WebControls.RangeValidator RangeValidator3;
		protected System.Web.UI.WebControls.ValidationSummary ValidationSummary5;
		protected System.Web.UI.WebControls.Image Image1;
		protected System.Web.UI.WebControls.Label Label2;
		protected System.Web.UI.WebControls.ImageButton btnPage2;
		protected System.Web.UI.WebControls.Label lblFamilyStructure;
		/// <summary>
		/// DisplayFamilyStructure fills this at run time with one row per parameter group: the
		/// group name, then a radio list. GetCheck and SetData scan its cells for those lists.
		/// </summary>
		protected System.Web.UI.WebControls.Table tabFamilyStructure;
		protected System.Web.UI.WebControls.Label lblMarriage;
		protected System.Web.UI.WebControls.DropDownList ddlMarrige;
		protected System.Web.UI.WebControls.DropDownList ddlCarCount;
		protected System.Web.UI.WebControls.DropDownList ddlHousingType;
		protected System.Web.UI.WebControls.DropDownList ddlHousingArea;
		protected System.Web.UI.WebControls.DropDownList ddlHousingKind;
		protected System.Web.UI.WebControls.TextBox txtHousingRange;
		protected System.Web.UI.WebControls.Panel pnlFamily;
		protected System.Web.UI.WebControls.Image Image3;
		protected System.Web.UI.WebControls.Label Label4;
		protected System.Web.UI.WebControls.ImageButton btnPage4;
		protected System.Web.UI.WebControls.Label lblShcool;
		protected System.Web.UI.WebControls.TextBox txtsGraduatedFrom;
		protected System.Web.UI.WebControls.Label lblProfession;
		protected System.Web.UI.WebControls.DropDownList ddlWork;
		protected System.Web.UI.WebControls.Label lblWorkShopName;
		protected System.Web.UI.WebControls.TextBox txtWorkShopName;
		protected System.Web.UI.WebControls.Label lblDuty;
		protected System.Web.UI.WebControls.DropDownList ddlHeadShip;
		protected System.Web.UI.WebControls.Panel pnlWork;
		protected System.Web.UI.WebControls.Image Image4;
		protected System.Web.UI.WebControls.Label Label5;
		protected System.Web.UI.WebControls.ImageButton btnPage5;
		protected System.Web.UI.WebControls.Label lbldlSubjectiveRate;
		/// <summary>
		/// The subjective rate range is entered as percentages. SetData divides both bounds by 100
		/// before saving them.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtdlSubjectiveRate;
		protected System.Web.UI.WebControls.TextBox txtdlSubjectiveRateTo;
		protected System.Web.UI.WebControls.Label lblnPhaseStatus;
		/// <summary>
		/// The from and to phase lists are bound to the same table in ListAllPhaseID. Their first
		/// item has ID -1 and empty text.
		/// </summary>
		protected System.Web.UI.WebControls.DropDownList ddlPhaseID2;
		protected System.Web.UI.WebControls.DropDownList ddlPhaseID2To;
		protected System.Web.UI.WebControls.Label lblsFeedbackMind;
		protected System.Web.UI.WebControls.TextBox txtsFeedbackMind;
		protected System.Web.UI.WebControls.Panel pnlPhase;
		protected System.Web.UI.WebControls.Image Image6;
		protected System.Web.UI.WebControls.Label Label7;
		protected System.Web.UI.WebControls.ImageButton btnBaseInfo;
		protected System.Web.UI.WebControls.Label Label8;
		protected System.Web.UI.WebControls.DropDownList ddlGraduate;
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.DropDownList ddlEntityType;
		protected System.Web.UI.WebControls.Label Label9;
		protected System.Web.UI.WebControls.DropDownList ddlDevelopType;
		protected System.Web.UI.WebControls.Label Label10;
		protected System.Web.UI.WebControls.TextBox txtNativePlace;
		protected System.Web.UI.WebControls.Label Label11;
		protected System.Web.UI.WebControls.TextBox txtBirthDay;
		protected System.Web.UI.WebControls.TextBox txtBirthDayTo;
		protected System.Web.UI.WebControls.Label lblRegisteredTime;
		protected System.Web.UI.WebControls.TextBox txtRegisteredTimeStart;
		protected System.Web.UI.WebControls.TextBox txtRegisteredTimeEnd;
		protected System.Web.UI.WebControls.RangeValidator RangeValidator2;
		protected System.Web.UI.WebControls.RangeValidator RangeValidator1;
		protected System.Web.UI.WebControls.Panel pnlBaseInfo;
		protected System.Web.UI.WebControls.Panel Panel3;
		protected System.Web.UI.WebControls.ImageButton btnOK;
		protected System.Web.UI.WebControls.ImageButton btnCancel;
		protected System.Web.UI.HtmlControls.HtmlGenericControl Div1;
		/// <summary>
		/// SetData saves this contact date as a lower bound, and DisplayTraceInfo restores it from
		/// the template.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtTraceDay;
		protected System.Web.UI.WebControls.Panel pnlTrace;
		protected System.Web.UI.WebControls.Image Image2;
		protected System.Web.UI.WebControls.Label Label3;
		protected System.Web.UI.WebControls.ImageButton btnTrace;
		protected System.Web.UI.WebControls.CheckBox chkTrace;
		/// <summary>
		/// The contact type list. ListRunTimeParame binds it with a first row of ID 0, which
		/// GetCheck and SetData treat as no choice.
		/// </summary>
		protected System.Web.UI.WebControls.DropDownList ddlEventTypeID;

		#endregion

		#region 页面装载的相关事件处理,基本上是客户详细应该有的事件处理.
		/// <summary>
		/// GetCheck runs only on the first request. On postbacks the section checkboxes keep the
		/// user's own ticks from view state, so they must not be recomputed from the field values.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			if (!IsPostBack)
			{
				this.GetCheck();		
			}
		  
		}
		#endregion

		#region 当有模板发生改变是进行的事件
		/// <summary>
		/// Reloads this page with the current template ID in the query string, so OnInit rebuilds
		/// everything from that template.
		/// </summary>
		private void ddlTemplate_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// 当模板改变的时候重新进入当前页面 
			Response.Redirect("..\\publicpage\\CustomerQuery.aspx?nTemplateID="+nTemplateID.ToString());
		}
		#endregion
		  

		#region 页面初始化信息,进行页面的初始化的各项操作
		/// <summary>
		/// Runs on every request, before view state and posted form values are applied. The values
		/// loaded here from the saved template therefore act as defaults that a postback
		/// overwrites. The dynamic radio lists are created in time to receive their posted
		/// selections.
		/// </summary>
		protected override void OnInit(EventArgs e)
		{
			//
			// CODEGEN: This call is required by the ASP.NET Web Form Designer.
			//
			InitializeComponent();
			base.OnInit(e);
			CALDETEC_PageInit(this);
			this.btnOK.ImageUrl = "../Images/an-ok.gif";
			this.btnCancel.ImageUrl = "../Images/an-abandon.gif";

			//通过URL取出返回路径
			if(Request.Params["ReturnUrl"]!=null)
			{
				// The return address arrives with its own separators escaped: '||' stands for '&',
				// '$$' for '||', and '**' for '$$'. Replacing in this order means no step touches
				// what an earlier step produced. For example, 'List.aspx?a=1||b=2' becomes
				// 'List.aspx?a=1&b=2', and 'x$$y' becomes 'x||y' rather than 'x&y'.
				string MyUrl = Request.Params.Get("ReturnUrl");
				MyUrl = MyUrl.Replace("||","&");
				MyUrl = MyUrl.Replace("$$","||");
				MyUrl = MyUrl.Replace("**","$$");
				// Only an address that IsLocalUrl accepts is kept. A rejected one leaves sEnterUrl
				// empty, so the default below applies.
				if (IsLocalUrl(MyUrl))
				{this.sEnterUrl = MyUrl;}
			}
				
			// With no usable ReturnUrl, both OK and Cancel go to the customer info page.
			if(sEnterUrl=="")
			{sEnterUrl = "../CustomerInfo/CustomerInfo.aspx";}
			
			// A missing nUrlType keeps 0. A non-numeric value makes Int32.Parse throw a
			// FormatException, which ends the request.
			if(Request.Params["nUrlType"]!=null)
			{this.nUrlType = System.Int32.Parse(Request.Params["nUrlType"]);}

			// The session's project is used first, and an explicit nProjectID parameter overrides
			// it. ListAllPhaseID and the saved template both use the result.
			this.nProjectID = this.nGetProjectID();
			
			if (Request.Params["nProjectID"]!=null)
			{
				this.nProjectID= System.Int32.Parse(Request.Params["nProjectID"].ToString());
			}

			//由于存在设置默认检索模板的问题,登录时不能取消,直接使用登录时的用户转如的nTemplateID值
			this.nOperatorID = this.nGetUserID();
				     
			// The template ID takes the user's ID, so loading and saving this user's template
			// always use the same key. It must be set before the loading calls below, because each
			// of them reads nTemplateID.
			this.nTemplateID = this.nGetUserID();
			//家庭结构取值
			FamilyStructureInit(true);
			
			
			
			//基本信息
 			DisplayCustomerInfo();
		
			//阶段
			ListAllPhaseID(nProjectID);

			//机会信息
			DisplayOpportunityPhase();

			//联系信息

			DisplayTraceInfo();
		}
		#endregion

		private static bool IsLocalUrl(string url)
		{
			string sCheck = url.Trim().Replace('\\','/');
			if (sCheck.StartsWith("//"))
			{return false;}
			Uri uri;
			return !Uri.TryCreate(sCheck, UriKind.Absolute, out uri);
		}

		#region Web 窗体设计器生成的事件绑定
		/// <summary>
		/// Attaches every handler. OnInit calls this first, so the events are wired before any
		/// postback event is raised.
		/// </summary>
		private void InitializeComponent()
		{    
			this.chkFamilyStructure.CheckedChanged += new System.EventHandler(this.chkFamilyStructure_CheckedChanged);
			this.chkWork.CheckedChanged += new System.EventHandler(this.chkWork_CheckedChanged);
			this.chkPhase.CheckedChanged += new System.EventHandler(this.chkPhase_CheckedChanged);
			this.chkTrace.CheckedChanged += new System.EventHandler(this.chkTrace_CheckedChanged);
			this.chkBaseInfo.CheckedChanged += new System.EventHandler(this.chkBaseInfo_CheckedChanged);
			this.btnPage2.Click += new System.Web.UI.ImageClickEventHandler(this.btnPage2_Click);
			this.btnPage4.Click += new System.Web.UI.ImageClickEventHandler(this.btnPage4_Click);
			this.btnPage5.Click += new System.Web.UI.ImageClickEventHandler(this.btnPage5_Click);
			this.btnTrace.Click += new System.Web.UI.ImageClickEventHandler(this.btnTrace_Click);
			this.btnBaseInfo.Click += new System.Web.UI.ImageClickEventHandler(this.btnBaseInfo_Click);
			this.btnOK.Click += new System.Web.UI.ImageClickEventHandler(this.btnOK_Click);
			this.btnCancel.Click += new System.Web.UI.ImageClickEventHandler(this.btnCancel_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		//家庭结构页面层
		#region
		private void btnPage2_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Toggles the family panel. If it is open, a click closes it. Otherwise it opens, and
			// the work, phase and trace panels close. The open section's button shows tan-08 and
			// the closed ones show tan-07.
			if (this.pnlFamily.Visible)
			{
				this.pnlFamily.Visible = false;
				btnPage2.ImageUrl="../Images/tan-07.gif";			
			}
			else
			{
				this.pnlFamily.Visible = true;
				this.pnlWork.Visible = false;
				this.pnlPhase.Visible = false;
				this.pnlTrace.Visible=false;
				btnPage2.ImageUrl="../Images/tan-08.gif";			
				btnPage4.ImageUrl="../Images/tan-07.gif";	
				btnPage5.ImageUrl="../Images/tan-07.gif";			
				btnTrace.ImageUrl="../Images/tan-07.gif";			
			}
		}
		#endregion

		//基本信息
		#region
		private void chkBaseInfo_CheckedChanged(object sender, System.EventArgs e)
		{
			// Ticking the box opens the basic-info panel through btnBaseInfo_Click. That handler
			// toggles, so the panel opens only if it was hidden. Clearing the box leaves the
			// panels as they are.
			if (this.chkBaseInfo.Checked)
			{
				this.btnBaseInfo_Click(null,null);
			}
		}

		
		private void TextBox7_TextChanged(object sender, System.EventArgs e)
		{
			
		}
		/// <summary>
		/// Closes the basic-info panel if it is open. Otherwise it shows that panel alone among the
		/// five and marks only its own button with tan-08.
		/// </summary>
		private void btnBaseInfo_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			if (this.pnlBaseInfo.Visible)
			{
				this.pnlBaseInfo.Visible = false;
				btnBaseInfo.ImageUrl="../Images/tan-07.gif";			
			}
			else
			{
				this.pnlFamily.Visible = false;
				this.pnlWork.Visible = false;
				this.pnlPhase.Visible = false;
				this.pnlBaseInfo.Visible = true;
				this.pnlTrace.Visible=false;
				btnPage2.ImageUrl="../Images/tan-07.gif";			
				btnBaseInfo.ImageUrl="../Images/tan-08.gif";			
				btnPage4.ImageUrl="../Images/tan-07.gif";	
				btnPage5.ImageUrl="../Images/tan-07.gif";
				btnTrace.ImageUrl="../Images/tan-07.gif";	
			}			
		}
		#endregion
		
		
		//家庭结构页面层次
		#region
		private void chkFamilyStructure_CheckedChanged(object sender, System.EventArgs e)
		{
			// Unlike the button, this follows the checkbox state instead of toggling. Clearing the
			// box hides the family panel; ticking it shows that panel and hides the other four.
			if (!this.chkFamilyStructure.Checked)
			{
				pnlFamily.Visible = false;
				this.btnPage2.ImageUrl="../Images/tan-07.gif";
			}
			else
			{
				pnlFamily.Visible = true;
				this.pnlWork.Visible = false;				
				this.pnlPhase.Visible = false;
				this.pnlTrace.Visible=false;
				this.pnlBaseInfo.Visible = false;
				btnBaseInfo.ImageUrl="../Images/tan-07.gif";			
				btnPage2.ImageUrl="../Images/tan-08.gif";			
				btnPage4.ImageUrl="../Images/tan-07.gif";	
				btnPage5.ImageUrl="../Images/tan-07.gif";	
				btnTrace.ImageUrl="../Images/tan-07.gif";	
			}
		}

		//机会信息
		private void chkPhase_CheckedChanged(object sender, System.EventArgs e)
		{
			// Follows the checkbox state: clearing it hides the phase panel, and ticking it shows
			// that panel alone and marks its button.
			if (!this.chkPhase.Checked)
			{
				pnlPhase.Visible = false;
				this.btnPage5.ImageUrl="../Images/tan-07.gif";
			}
			else
			{
				pnlFamily.Visible = false;
				this.pnlWork.Visible = false;				
				this.pnlTrace.Visible=false;
				pnlPhase.Visible = true;
				this.pnlBaseInfo.Visible = false;
				btnBaseInfo.ImageUrl="../Images/tan-07.gif";			
				btnPage2.ImageUrl="../Images/tan-07.gif";			
				btnPage4.ImageUrl="../Images/tan-07.gif";	
				btnPage5.ImageUrl="../Images/tan-08.gif";	
				btnTrace.ImageUrl="../Images/tan-07.gif";	
			}
		}
		#endregion

		//工作信息
		#region
		private void btnPage4_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Toggles the work panel. When opening, it closes the other four panels and resets
			// their button images.
			if (this.pnlWork.Visible)
			{
				this.pnlWork.Visible = false;
				this.btnPage4.ImageUrl="../Images/tan-07.gif";
			}
			else
			{
				pnlFamily.Visible = false;
				this.pnlWork.Visible = true;
				this.pnlTrace.Visible=false;
				this.pnlPhase.Visible = false;
				this.pnlBaseInfo.Visible = false;
				btnBaseInfo.ImageUrl="../Images/tan-07.gif";			
				btnPage2.ImageUrl="../Images/tan-07.gif";	
				btnPage4.ImageUrl="../Images/tan-08.gif";		
				btnPage5.ImageUrl="../Images/tan-07.gif";		
				btnTrace.ImageUrl="../Images/tan-07.gif";					
			}
		}
		#endregion

		//机会信息
		#region
		private void btnPage5_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Toggles the phase panel. When opening, it hides the family, work, trace and
			// basic-info panels and marks only this button with tan-08.
			if (this.pnlPhase.Visible)
			{
				this.pnlPhase.Visible = false;
				this.btnPage5.ImageUrl="../Images/tan-07.gif";
			}
			else
			{
				pnlFamily.Visible = false;
				this.pnlTrace.Visible=false;
				this.pnlWork.Visible = false;				
				this.pnlTrace.Visible=false;
				this.pnlPhase.Visible = true;
				this.pnlBaseInfo.Visible = false;
				btnBaseInfo.ImageUrl="../Images/tan-07.gif";			
				btnPage2.ImageUrl="../Images/tan-07.gif";			
				btnPage4.ImageUrl="../Images/tan-07.gif";	
				btnPage5.ImageUrl="../Images/tan-08.gif";	
				btnTrace.ImageUrl="../Images/tan-07.gif";	
			}
		}
		#endregion
		//按钮事件
		#region
		

		private void btnOK_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{


			// The template ID equals the user ID, so this fetches the current user's record, and
			// the template is named after that user plus a fixed suffix. SetData must run before
			// TempList is tested below, because SetData is what fills it.
			UsersDetail User = new CALDETEC.DataAccess.UsersDB().GetUsersInfo(this.nTemplateID);
			SetData(User.sName + "的查询模板");
			// Removes the stored page index and selected index from the session before redirecting
			// to the result page.
			Session.Remove("Customer_PageIndex");
			Session.Remove("Customer_SelectIndex");
			// The company and project IDs default to the session's values, and matching request
			// parameters override them. Int32.Parse throws on a non-numeric parameter.
			int iCompanyID = nGetCompanyID();
			if(Request.Params["nCompanyID"]!=null){iCompanyID = System.Int32.Parse(Request.Params["nCompanyID"].ToString());}
			int iProjectID = nGetProjectID();
			if(Request.Params["nProjectID"]!=null){iProjectID = System.Int32.Parse(Request.Params["nProjectID"].ToString());}			
			//添加判断,如果没有设置任何查询条件,则直接返回,认作是没有设置模板
			if(TempList=="")
			{
				// With no conditions, only the project and company IDs are passed. With sEnterUrl
				// 'List.aspx', project 5 and company 2: type 0 gives
				// 'List.aspx?nProjectID=5&nCompanyID=2'. Type 1 starts with '&' because the
				// address already holds a query. Type 2 uses '||' for both separators:
				// 'List.aspx||nProjectID=5||nCompanyID=2'.
				string sFirstSep = nUrlType==1 ? "&" : (nUrlType==2 ? "||" : "?");
				string sNextSep = nUrlType==2 ? "||" : "&";
				Response.Redirect(sEnterUrl+sFirstSep+"nProjectID="+iProjectID+sNextSep+"nCompanyID="+iCompanyID);				
			}
			else
			{
				// Conditions were saved, so the template ID goes first, using the same separator
				// rules. An nUrlType other than 0, 1 or 2 matches no branch, and the handler ends
				// without redirecting.
				if(nUrlType==0)
				{
					Response.Redirect(sEnterUrl+"?nTemplateID="+nTemplateID.ToString()+"&nProjectID="+iProjectID+"&nCompanyID="+iCompanyID);				
				}
				else if(nUrlType==1)
				{
					Response.Redirect(sEnterUrl+"&nTemplateID="+nTemplateID.ToString()+"&nProjectID="+iProjectID+"&nCompanyID="+iCompanyID);				
				}
				else if(nUrlType==2)
				{
					Response.Redirect(sEnterUrl+"||nTemplateID="+nTemplateID.ToString()+"||nProjectID="+iProjectID+"||nCompanyID="+iCompanyID);				
				}
			}
			

		}

		/// <summary>
		/// Decides which sections hold conditions by inspecting the controls OnInit filled from the
		/// saved template. A section counts if it has a radio list with a selection, a drop-down
		/// past its blank first item, or non-blank text. Each finding ticks that section's
		/// checkbox. The first ticked section, in the order family, work, phase, basic info, trace,
		/// is then opened. Family, work and phase are only ever ticked here, never cleared, while
		/// basic info and trace are assigned the computed result.
		/// </summary>
		private void GetCheck()
		{
			bool ifFamily = false;
			foreach(TableRow TR in this.tabFamilyStructure.Rows)
			{                  
				foreach(TableCell Td in TR.Cells )
				{                      
					foreach(Control Control in Td.Controls)
					{
						// The check compares the exact runtime type name, so only controls whose
						// type is exactly RadioButtonList count. The innermost loop stops at the
						// first selected item.
						if(Control.GetType().Name == "RadioButtonList")
						{
							if(((RadioButtonList)Control).SelectedIndex>-1)
							{
								foreach (ListItem check in ((RadioButtonList)Control).Items)
								{
									if (check.Selected == true)
									{ifFamily = true;break;}
								}
							}
						}
					}
				}
			}
				
			// Index 0 is the blank row added when each list was bound, so only a later index means
			// a value was chosen.
			if (ddlMarrige.SelectedIndex>0){ifFamily=true;}
			if (ddlCarCount.SelectedIndex>0){ifFamily=true;}
			if (ddlHousingArea.SelectedIndex>0){ifFamily=true;}
			if (ddlHousingType.SelectedIndex>0){ifFamily=true;}
			if (ddlHousingKind.SelectedIndex>0){ifFamily=true;}

			if (this.txtHousingRange.Text.Trim()!="")
			{ifFamily=true;}
			
			if (ifFamily)
			{this.chkFamilyStructure.Checked = true;}

			//工作信息

			bool ifWork = false;
			if (this.txtsGraduatedFrom.Text.Trim()!="")
			{ifWork=true;}

			if (this.ddlWork.SelectedIndex>0)
			{ifWork=true;}
			
			if (this.txtWorkShopName.Text.Trim()!="")
			{ifWork = true;}
			if (this.ddlHeadShip.SelectedIndex>0)
			{ifWork = true;}
			if (ifWork)
			{this.chkWork.Checked = true;}

			//机会信息
			bool ifPhase = false;
            if (txtdlSubjectiveRate.Text.Trim()!="")
			{ifPhase=true;}
            
			// The phase list starts with an item whose text is empty, so non-empty text means a
			// real phase is selected.
			if (this.ddlPhaseID2.SelectedItem.Text.Trim()!="")
			{ifPhase = true;}
            
			if (txtsFeedbackMind.Text.Trim()!="")
			{ifPhase=true;}

			if (ifPhase)
			{this.chkPhase.Checked = true;}
			
			//基本信息
			bool ifBaseInfo = false;
			if (this.txtNativePlace.Text.Trim().Length>0)
			{ifBaseInfo = true;}
			// A birthday of '1900-1-1' is treated as no value. DisplayCustomerInfo itself fills
			// this box only for dates after 1 January 1900.
			if (this.txtBirthDay.Text.Trim().Length>0 && this.txtBirthDay.Text!="1900-1-1")
			{ifBaseInfo = true;}
			if (this.txtRegisteredTimeStart.Text.Trim().Length>0)
			{ifBaseInfo = true;}
			// These three lists use an empty-text first row as no choice, so the text is tested
			// rather than the index.
			if (this.ddlDevelopType.SelectedItem.Text.Trim().Length>0)
			{ifBaseInfo = true;}
			if (this.ddlEntityType.SelectedItem.Text.Trim().Length>0)
			{ifBaseInfo = true;}
			if (this.ddlGraduate.SelectedItem.Text.Trim().Length>0)
			{ifBaseInfo = true;}
			// Unlike the sections above, this assigns the result outright, so a previously ticked
			// basic-info box is cleared when nothing is found.
			this.chkBaseInfo.Checked = ifBaseInfo;
			
			bool ifTrace = false;
			if (this.txtTraceDay.Text.Trim().Length>0)
			{ifTrace = true;}
			if (this.ddlEventTypeID.SelectedItem.Text.Trim().Length>0)
			{ifTrace = true;}
			this.chkTrace.Checked = ifTrace;
			// The button handlers toggle, so calling one here opens its panel only if that panel
			// is hidden at this point. btnTrace_Click always opens its panel.
			if (this.chkFamilyStructure.Checked)
			{this.btnPage2_Click(null,null);}
			else if (this.chkWork.Checked)
			{this.btnPage4_Click(null,null);}
			else if (this.chkPhase.Checked)
			{this.btnPage5_Click(null,null);}
			else if (this.chkBaseInfo.Checked)
			{this.btnBaseInfo_Click(null,null);}

			else if (this.chkTrace.Checked)
			{this.btnTrace_Click(null,null);}
		}
		#endregion
		//设置查询模板条件
		#region
		private void SetData(string name)
		{
			//家庭结构
			if (this.chkFamilyStructure.Checked)
			{	
				// Joins the selected IDs from every dynamic radio list with commas; for example,
				// picks 12 and 15 give '12,15'. They are saved as one condition under
				// vw_FamilyStructure, the same view name DisplayFamilyStructure passes to
				// GetTemplateValueIDArray when restoring selections.
				string 	sFamilyStructureID = "";
				foreach(TableRow TR in this.tabFamilyStructure.Rows)
				{                  
					foreach(TableCell Td in TR.Cells )
					{                      
						foreach(Control Control in Td.Controls)
						{
							if(Control.GetType().Name == "RadioButtonList")
							{
								if(((RadioButtonList)Control).SelectedIndex>-1)
								{
									foreach (ListItem check in ((RadioButtonList)Control).Items)
									{
										if (check.Selected == true)
										{
											if (sFamilyStructureID =="")
											{sFamilyStructureID+=check.Value;}
											else
											{sFamilyStructureID+=","+check.Value;}
										}
									}
								}
							}
						}
					}
				}
				// For example, this appends 'vw_FamilyStructure^' + the mapped column +
				// '^12,15^=^0^'. The family drop-downs below use flag 1, and the housing area text
				// uses 'like'.
				if (sFamilyStructureID.Length>0)
				{TempList+="vw_FamilyStructure^"+FamilyStructureDetail.sGetDataBaseField("nFamilyStructureID")+"^"+sFamilyStructureID +"^=^0^";}	
				//婚姻
				if (this.ddlMarrige.SelectedIndex>0)
				{TempList+="vw_Customers_GetInfo^"+CustomersDetail.sGetDataBaseField("nMarriageID")+"^"+this.ddlMarrige.SelectedItem.Value.ToString()+"^=^1^";}
				//轿车
				if (this.ddlCarCount.SelectedIndex>0)
				{TempList+="vw_Customers_GetInfo^"+CustomersDetail.sGetDataBaseField("nCarCountID")+"^"+this.ddlCarCount.SelectedItem.Value.ToString() +"^=^1^";}
				//面积
				if (this.ddlHousingArea.SelectedIndex>0)
				{TempList+="vw_Customers_GetInfo^"+CustomersDetail.sGetDataBaseField("nHousingAreaID")+"^"+this.ddlHousingArea.SelectedItem.Value.ToString() +"^=^1^";}
				//房型
				if (this.ddlHousingKind.SelectedIndex>0)
				{TempList+="vw_Customers_GetInfo^"+CustomersDetail.sGetDataBaseField("nHousingKindID")+"^"+this.ddlHousingKind.SelectedItem.Value.ToString()+"^=^1^";}
				//居住类型
				if (this.ddlHousingType.SelectedIndex>0)
				{TempList+="vw_Customers_GetInfo^"+CustomersDetail.sGetDataBaseField("nHousingTypeID")+"^"+this.ddlHousingType.SelectedItem.Value.ToString() +"^=^1^";}
				//住房小区
				if (this.txtHousingRange.Text.Trim()!="")
				{TempList+="vw_Customers_getinfo^"+CustomersDetail.sGetDataBaseField("sHousingRangeName")+"^"+this.txtHousingRange.Text+"^like^1^";}
			}
			//工作信息
			if (this.chkWork.Checked)
			{
				//毕业学校
				if (this.txtsGraduatedFrom.Text.Trim()!="")
				{TempList+="vw_Customers_getinfo^"+CustomersDetail.sGetDataBaseField("sGraduatedFrom")+"^"+this.txtsGraduatedFrom.Text+"^like^1^";}
				//职业
				if (this.ddlWork.SelectedIndex>0)
				{TempList+="vw_Customers_getinfo^"+CustomersDetail.sGetDataBaseField("nProfessionID")+"^"+this.ddlWork.SelectedItem.Value+"^=^1^";}
				//单位名称
				if (this.txtWorkShopName.Text.Trim()!="")
				{TempList+="vw_Customers_getinfo^"+CustomersDetail.sGetDataBaseField("sWorkshopName")+"^"+this.txtWorkShopName.Text+"^like^1^";}
				//职务
				if (this.ddlHeadShip.SelectedIndex>0)
				{TempList+="vw_Customers_getinfo^"+CustomersDetail.sGetDataBaseField("nHeadShipID")+"^"+this.ddlHeadShip.SelectedItem.Value+"^=^1^";}
			}
			//机会信息
			if (this.chkPhase.Checked)
			{	
				// The rate is typed as a percentage and saved as a fraction, so 30 becomes 0.3.
				// decimal.Parse throws a FormatException for text that is not a number, which
				// stops the OK click before anything is saved.
				if (this.txtdlSubjectiveRate.Text.Trim()!="")
				{TempList+="CustomerOpportunityPhase^"+CustomerOpportunityPhaseDetail.sGetDataBaseField("dlSubjectiveRate")+"^"+(decimal.Parse(this.txtdlSubjectiveRate.Text)/100).ToString()+"^>=^0^";}
				// The upper bound is saved with '<=' under the literal column name
				// 'subjectiverate', not the mapped name used for the lower bound.
				if (this.txtdlSubjectiveRateTo.Text.Trim()!="")
				{TempList+="CustomerOpportunityPhase^subjectiverate^"+(decimal.Parse(this.txtdlSubjectiveRateTo.Text)/100).ToString()+"^<=^0^";}
				
				// Phase IDs are saved with '>=' and '<=', so a from/to pair forms a range of phase
				// IDs. The blank first item (ID -1, empty text) is skipped by the text check.
				if (this.ddlPhaseID2.SelectedItem.Text.Trim()!="")
				{TempList+="CustomerOpportunityPhase^"+CustomerOpportunityPhaseDetail.sGetDataBaseField("nOpportunityPhaseID")+"^"+this.ddlPhaseID2.SelectedItem.Value+"^>=^0^";}
				// The upper phase bound uses the literal column name 'opportunityphaseid'.
				if (this.ddlPhaseID2To.SelectedItem.Text.Trim()!="")
				{TempList+="CustomerOpportunityPhase^opportunityphaseid^"+this.ddlPhaseID2To.SelectedItem.Value+"^<=^0^";}
				// The feedback text is matched with 'like' and saved exactly as typed, without
				// trimming.
				if (this.txtsFeedbackMind.Text.Trim()!="")
				{TempList+="CustomerOpportunityPhase^"+CustomerOpportunityPhaseDetail.sGetDataBaseField("sFeedbackMind")+"^"+this.txtsFeedbackMind.Text+"^like^0^";}
			}
			//联系信息
			if (this.chkTrace.Checked)
			{	

				//联系日期
				if (this.txtTraceDay.Text.Trim()!="")
				{TempList+="vw_CustomerEvents_ForQuery^TraceDay^"+this.txtTraceDay.Text+"^>=^0^";}
				//联系方式
				if (this.ddlEventTypeID.SelectedIndex>0 && this.ddlEventTypeID.SelectedItem.Text.Trim()!="")
				{TempList+="vw_CustomerEvents_ForQuery^EventTypeID^"+this.ddlEventTypeID.SelectedItem.Value+"^=^0^";}
			}
			
			// Basic-info conditions are all saved against vw_Customers_GetInfo with flag 1.
			if (this.chkBaseInfo.Checked)
			{		
				if (this.txtBirthDay.Text.Trim()!="")
				{
					// CheckData.IfStrtoDateTime screens each date, so DateTime.Parse below only
					// sees text that passed that check. Text that fails is dropped silently rather
					// than reported.
					CALDETEC.Web.Toolkit.CheckData ChkData = new CALDETEC.Web.Toolkit.CheckData();
					if(ChkData.IfStrtoDateTime(txtBirthDay.Text)==true)
					{
						DateTime refTemp = System.DateTime.Parse(txtBirthDay.Text);
						// ToShortDateString uses the server's current culture, so the saved date
						// follows that culture's short pattern.
						TempList+="vw_Customers_GetInfo^"+CustomersDetail.sGetDataBaseField("dtBirthday")+"^"+refTemp.ToShortDateString()+"^>=^1^";
					}
				}
				if (this.txtBirthDayTo.Text.Trim()!="")
				{
					CALDETEC.Web.Toolkit.CheckData ChkData = new CALDETEC.Web.Toolkit.CheckData();
					if(ChkData.IfStrtoDateTime(txtBirthDayTo.Text)==true)
					{
						DateTime refTemp = System.DateTime.Parse(txtBirthDayTo.Text);
						// The upper bound uses the literal column name 'birthday', the same name
						// DisplayCustomerInfo passes to GetEndObject to show it again.
						TempList+="vw_Customers_GetInfo^birthday^"+refTemp.ToShortDateString()+"^<=^1^";
					}
				}

				// Unlike the birthday boxes, these have no blank check first, so IfStrtoDateTime
				// alone decides whether each box adds a condition.
				CALDETEC.Web.Toolkit.CheckData ChkData1 = new CALDETEC.Web.Toolkit.CheckData();
				if(ChkData1.IfStrtoDateTime(txtRegisteredTimeStart.Text)==true)
				{
					DateTime refTemp = System.DateTime.Parse(txtRegisteredTimeStart.Text);
					TempList+="vw_Customers_GetInfo^"+CustomersDetail.sGetDataBaseField("dtRegisteredTime")+"^"+refTemp.ToShortDateString()+"^>=^1^";
				}
				if(ChkData1.IfStrtoDateTime(txtRegisteredTimeEnd.Text)==true)
				{
					DateTime refTemp = System.DateTime.Parse(txtRegisteredTimeEnd.Text);
					// The literal 'registeredTime' matches the name DisplayCustomerInfo passes to
					// GetEndObject for the end box.
					TempList+="vw_Customers_GetInfo^registeredTime^"+refTemp.ToShortDateString()+"^<=^1^";
				}
				// The native place is matched with 'like' and saved untrimmed.
				if (this.txtNativePlace.Text.Trim()!="")
				{TempList+="vw_Customers_GetInfo^"+CustomersDetail.sGetDataBaseField("sNativePlaceName")+"^"+this.txtNativePlace.Text+"^like^1^";}
				// The empty-text first row means no choice, so only a real development type,
				// entity type or education level adds a condition.
				if (this.ddlDevelopType.SelectedItem.Text.Trim()!="")
				{TempList+="vw_Customers_GetInfo^"+CustomersDetail.sGetDataBaseField("nDevelopTypeID")+"^"+this.ddlDevelopType.SelectedItem.Value+"^=^1^";}
				if (this.ddlEntityType.SelectedItem.Text.Trim()!="")
				{TempList+="vw_Customers_GetInfo^"+CustomersDetail.sGetDataBaseField("nEntityTypeID")+"^"+this.ddlEntityType.SelectedItem.Value+"^=^1^";}
				// This is the only drop-down value trimmed before saving.
				if (this.ddlGraduate.SelectedItem.Text.Trim()!="")
				{TempList+="vw_Customers_GetInfo^"+CustomersDetail.sGetDataBaseField("nGraduateID")+"^"+this.ddlGraduate.SelectedItem.Value.Trim()+"^=^1^";}
				
			}
			// Writes the complete condition string to the trace log before saving.
			CALDETEC.Common.Debug.TraceDebug.nWriteLog(4, "高级查询：PAGE/CustomerQuery", "SetData"
				, TempList);
			// Nothing is saved when no condition was produced. btnOK_Click then redirects without
			// a template ID.
			if (TempList!="")
			{
				CALDETEC.Common.Data.QueryTemplateDetail QueryTemplate = new CALDETEC.Common.Data.QueryTemplateDetail();
				CALDETEC.DataAccess.QueryTemplateDB QueryTemplateDB  = new CALDETEC.DataAccess.QueryTemplateDB();
				QueryTemplate.nActivityStatus = 1;  //活动状态
				QueryTemplate.dtCreateDate = System.DateTime.Now;  //创建日期
				QueryTemplate.nProjectID = this.nProjectID;  //项目编号
				QueryTemplate.nUserID = this.nOperatorID;  //操作员编号
				QueryTemplate.nTemplateID = this.nTemplateID;  //查询模板编号
				QueryTemplate.sTemplateName = name; //查询模板名称
				// Every condition ends with '^', so the last caret is removed before saving;
				// 'A^b^1^=^1^' becomes 'A^b^1^=^1'. TempList is non-empty here, so Length-1 is a
				// valid index.
				if (this.TempList[this.TempList.Length-1] =='^')
				{this.TempList = this.TempList.Substring(0,this.TempList.Length-1);}
			
				// The template record and the condition string are passed together to
				// nInsertQueryTemplate under nTemplateID.
				QueryTemplateDB.nInsertQueryTemplate(QueryTemplate,this.TempList);
			}

		}

		#endregion

		//取消按钮事件
		#region
		private void btnCancel_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{			
			// Returns without saving anything and without adding any query parameters.
			Response.Redirect(this.sEnterUrl);
		}
		#endregion

		//获取家庭结构
		#region 判断当前模块的家庭结构modal,当单击打开当前页面时,调用该函数
		///<summary>
		/// CheckBoxListInt
		/// </summary>
		/// <param name="OrderNo">排序索引号</param>
		/// <param name="myTable">数据表.从表中取出条件</param>
		/// <param name="ParameterGroup">分组字符串</param>
		/// <param name="CheckIDs">选中的项目编号</param>
		/// <returns></returns>
		private CheckBoxList ChkInit(DataTable myTable, string ParameterGroup,int OrderNo,int[] CheckIDs)
		{
			
			// Builds a six-column horizontal CheckBoxList holding the rows of myTable whose
			// sParameterGroup equals ParameterGroup. Each item takes its value from nID and its
			// text from sParameterCaption, and items whose ID appears in CheckIDs are pre-ticked.
			// The ID prefix plus OrderNo keeps each list's ID distinct on the page.
			System.Web.UI.WebControls.CheckBoxList CheckBoxListInt  = new System.Web.UI.WebControls.CheckBoxList();
			CheckBoxListInt.ID = "chkHabbit"+OrderNo.ToString();
			CheckBoxListInt.RepeatDirection = System.Web.UI.WebControls.RepeatDirection.Horizontal;
			CheckBoxListInt.RepeatColumns = 6;

			for(int i=0;i<myTable.Rows.Count;i++)
			{
				System.Web.UI.WebControls.ListItem ListItemInt = new System.Web.UI.WebControls.ListItem();
				DataRow myrow = myTable.Rows[i];				
				if (ParameterGroup == myrow["sParameterGroup"].ToString())
				{
					ListItemInt.Value = myrow["nID"].ToString();
					string ValueID = myrow["nID"].ToString();
					ListItemInt.Text = myrow["sParameterCaption"].ToString();
					// IDs are compared as text, so 12 in CheckIDs matches an nID column holding
					// '12'.
					for(int j=0;j<CheckIDs.Length;j++)
					{
						if(ValueID == CheckIDs[j].ToString())
						{
							ListItemInt.Selected = true;
						}
					}
					CheckBoxListInt.Items.Add(ListItemInt);
				}
			}
			return CheckBoxListInt;
		}

		/// <summary>
		/// Reads every run-time parameter named FamilyStructureID (ID, caption and group), turns
		/// them into a DataTable, and lets DisplayFamilyStructure build the radio lists. If the
		/// lookup returns null, no lists are built, and GetCheck and SetData find nothing to read.
		/// bClearOptionFlag decides whether saved template selections are restored.
		/// </summary>
		private void FamilyStructureInit(bool bClearOptionFlag)
		{
			string[] ReturnFieldArray = new string[3]{"nID","sParameterCaption","sParameterGroup"};

			string[] FieldNameArray = new string[1]{"sParameterName"};
			// The value string carries its own '=' operator and quotes around the parameter name.
			string[] FieldValueArray = new string[1]{"='FamilyStructureID'"};
			CALDETEC.Common.Debug.TraceDebug.nWriteLog(0,"客户信息(客户家庭结构页面层)","FamilyStructureInit()参数表中取出家庭结构数据"
				, "$$$$$$$$$$$$$$$$$$$$$$$$$$$$$$Start");
			CALDETEC.Common.Data.RunTimeParameterDetail[] FamilyStructureDetail = new CALDETEC.DataAccess.RunTimeParameterDB().GetRunTimeParameterInfo(ReturnFieldArray,FieldNameArray,FieldValueArray);
			CALDETEC.Common.Debug.TraceDebug.nWriteLog(0,"客户信息(客户家庭结构页面层)","FamilyStructureInit()初始化家庭结构数据"
				, FamilyStructureDetail,typeof(CALDETEC.Common.Data.RunTimeParameterDetail));
			if(FamilyStructureDetail!=null)
			{
				
				System.Data.DataTable RunTimeParameterTable = CALDETEC.Common.ArraryToDataTable.rConvertArraryToDataTable(FamilyStructureDetail,typeof(CALDETEC.Common.Data.RunTimeParameterDetail));
				DisplayFamilyStructure(RunTimeParameterTable,bClearOptionFlag);				
			}

		}
		//设置选中家庭结构条件后通过该函数进行显示.
		private void DisplayFamilyStructure(System.Data.DataTable myTable,bool bClearOptionFlag)
		{
			/*该条件要得到表nCustomerID=${nCustomerID}所在列*/

			string[] ReturnFieldArray = new string[2]{"nFamilyStructureID","sFamilyStructureName"};
			string[] FieldNameArray = new string[1]{"nCustomerID"};
			string[] FieldValueArray = new string[1]{"="+nCustomerID.ToString()};
			CALDETEC.Common.Debug.TraceDebug.nWriteLog(0,"客户信息(客户家庭结构页面层)","CustomerAction/GetFamilyStructureInfo()取客户家庭结构"
				, "条件："+"nCustomerID="+nCustomerID.ToString());
			// Loads family-structure rows for nCustomerID and logs the result.
			CALDETEC.Common.Data.FamilyStructureDetail[] FamilyStructureInfo = new CALDETEC.DataAccess.FamilyStructureDB().GetFamilyStructureInfo(ReturnFieldArray,FieldNameArray,FieldValueArray);
			CALDETEC.Common.Debug.TraceDebug.nWriteLog(0,"客户信息(客户家庭结构页面层)","CustomerAction/GetFamilyStructureInfo()取客户家庭结构返回值："
				, FamilyStructureInfo,typeof(CALDETEC.Common.Data.FamilyStructureDetail));
			DataTable FamilyStructureTable = new DataTable();
			if(FamilyStructureInfo!=null)
			{
				try
				{
					// A conversion failure is logged and leaves FamilyStructureTable empty, so
					// page setup continues.
					FamilyStructureTable = CALDETEC.Common.ArraryToDataTable.rConvertArraryToDataTable(FamilyStructureInfo,typeof(CALDETEC.Common.Data.FamilyStructureDetail));
				}
				catch
				{
					CALDETEC.Common.Debug.TraceDebug.nWriteLog(3,"客户信息（客户家庭结构页面层）","rConvertArraryToDataTable("
						, "客户家庭结构数据转换错误！");
				}
			}
			else
			{CALDETEC.Common.Debug.TraceDebug.nWriteLog(3,"客户信息（客户家庭结构页面层）","GetFamilyStructureInfo" , "取客户家庭结构数据错误;返回Detail为空！");  }
			// i numbers the lists rblFamilyStructure1, 2 and so on. GroupStr holds the group of
			// the last row built and starts at 'None'.
			int i=1;
			string GroupStr = "None";			
			foreach(DataRow dr in myTable.Rows)
			{
				int ParameterID = int.Parse(dr["nID"].ToString());
				string ParameterCaption = dr["sParameterCaption"].ToString();
				string ParameterGroup = dr["sParameterGroup"].ToString();
				// Rows with the same group as the previous row are skipped, so myTable must list
				// each group's rows together. Groups A, A, B give two table rows, but A, B, A
				// would give three, with two lists for A.
				if(GroupStr==ParameterGroup)
				{continue;}
				TableRow TRow = new TableRow();
				TableCell TCell = new TableCell();
				// The first cell shows the group name as literal text. TCell is then reused for
				// the list cell.
				TCell.Controls.Add(new LiteralControl(ParameterGroup));
				TCell.Style.Add("border", "0");
				TRow.Cells.Add(TCell);
				int[] IntIDs = null;

				if (bClearOptionFlag)
				{
					// Saved selections come from the template's vw_FamilyStructure values, fetched
					// once per group.
					IntIDs = new CALDETEC.DataAccess.QueryTemplateItemDB().GetTemplateValueIDArray(this.nTemplateID,"vw_FamilyStructure");
					CALDETEC.Common.Debug.TraceDebug.nWriteLog(3,"高级查询：Page","DisplayFamilyStructure/vw_FamilyStructure ",IntIDs,typeof(System.Int32));
				}
				// A null result becomes an empty array, so no item is preselected.
				if(IntIDs==null)
				{IntIDs = new int[0];}
				TCell = new TableCell();
				RadioButtonList MenuInt = rblInit(myTable,ParameterGroup, i,IntIDs);
				TCell.Controls.Add(MenuInt);
				TRow.Cells.Add(TCell);
				this.tabFamilyStructure.Rows.Add(TRow);
				GroupStr = ParameterGroup;
				i+=1;
			}
		}

		/// <summary>
		/// Works the same way as ChkInit but returns a RadioButtonList with IDs
		/// 'rblFamilyStructure' plus OrderNo. GetCheck and SetData find these lists by their type
		/// name.
		/// </summary>
		private RadioButtonList rblInit(DataTable myTable, string ParameterGroup,int OrderNo,int[] CheckIDs)
		{
			RadioButtonList MenuInt1  = new RadioButtonList();
			MenuInt1.ID = "rblFamilyStructure"+OrderNo.ToString();
			MenuInt1.RepeatDirection = RepeatDirection.Horizontal;
			MenuInt1.RepeatColumns = 6;
			for(int i=0;i<myTable.Rows.Count;i++)
			{
				ListItem ListItemInt = new ListItem();
				DataRow myrow = myTable.Rows[i];				
				if (ParameterGroup == myrow["sParameterGroup"].ToString())
				{
					ListItemInt.Value = myrow["nID"].ToString();
					string ValueID = myrow["nID"].ToString();
					ListItemInt.Text = myrow["sParameterCaption"].ToString();
					for(int j=0;j<CheckIDs.Length;j++)
					{
						if(ValueID == CheckIDs[j].ToString())
						{
							ListItemInt.Selected = true;
						}
					}
					MenuInt1.Items.Add(ListItemInt);
				}
			}
			return MenuInt1;
		}
		#endregion
		/// <summary>
		/// Loads the saved template as a CustomersDetail and copies its values into the work and
		/// basic-info text boxes. ListAllFamilyMonthIncome runs first to bind and preselect the
		/// drop-downs. A null template is replaced by an empty detail, so the boxes receive its
		/// default values.
		/// </summary>
		public void DisplayCustomerInfo()
		{
			CALDETEC.DataAccess.CustomersDB CustomerDB = new CALDETEC.DataAccess.CustomersDB();
			CALDETEC.Common.Data.CustomersDetail CustomersDetail = CustomerDB.GetTemplateCustomerInfo(this.nTemplateID);
			CALDETEC.Common.Debug.TraceDebug.nWriteLog(3,"高级查询：Page","DisplayOpportunityPhase"
				, CustomersDetail,typeof(CALDETEC.Common.Data.CustomersDetail));
			
			if(CustomersDetail==null) CustomersDetail = new CALDETEC.Common.Data.CustomersDetail();
			if(CustomersDetail!=null)
			{
				this.ListAllFamilyMonthIncome(this.nCustomerID);
				//单位名称
				this.txtWorkShopName.Text = CustomersDetail.sWorkshopName;
				//毕业学校
				this.txtsGraduatedFrom.Text = CustomersDetail.sGraduatedFrom;

				//出生日期
				if (CustomersDetail.dtBirthday > new DateTime(1900,1,1))
				{ 
					// Dates on or before 1 January 1900, such as DateTime.MinValue, count as unset
					// and leave both boxes empty. The end box is read back through GetEndObject
					// under the same 'birthday' name SetData writes.
					this.txtBirthDay.Text = CustomersDetail.dtBirthday.ToShortDateString();				
					this.txtBirthDayTo.Text = this.GetEndObject("vw_customers_getinfo","birthday");
				}
				//登记时间
				if (CustomersDetail.dtRegisteredTime > new DateTime(1900,1,1))
				{ 
					// The registration range is restored the same way: the start date comes from
					// the detail, and the end date comes from GetEndObject under 'registeredTime'.
					this.txtRegisteredTimeStart.Text = CustomersDetail.dtRegisteredTime.ToShortDateString();				
					this.txtRegisteredTimeEnd.Text = this.GetEndObject("vw_customers_getinfo","registeredTime");
				}
				//籍贯
				this.txtNativePlace.Text = CustomersDetail.sNativePlaceName;						
			}
		}
		//List All About
		#region 列表表中的家庭月收入,并设置客户编号
		private void ListAllFamilyMonthIncome(int nCustomerID)
		{
			// Binds the marriage, car, housing, education, development, profession and headship
			// drop-downs from run-time parameters, each with a blank first row of ID 0. It then
			// selects the values stored in the template.
			string[] ReturnFieldArray = new string[2]{"nID","sParameterCaption"};
			string[] FieldNameArray = new string[1]{"sParameterName"};
			string[] FieldValueArray = new string[1]{"='FamilyMonthIncomeID'"};
		
			CALDETEC.Common.Debug.TraceDebug.nWriteLog(0,"客户信息(客户家庭页面层)","DataRefresh(int nCustomerEventID)"
				, "取客户家庭家庭月收入;########################Start");
			CALDETEC.Common.Debug.TraceDebug.nWriteLog(3,"客户信息（客户家庭页面层）"
				, "ListAllFamilyMonthIncome(int nCustomerID)取客户家庭家庭月收入入参字段：",FieldNameArray);
			CALDETEC.Common.Debug.TraceDebug.nWriteLog(3,"客户信息（客户家庭页面层）"
				, "ListAllFamilyMonthIncome(int nCustomerID)取客户家庭家庭月收入入参条件名：",ReturnFieldArray);
			CALDETEC.Common.Debug.TraceDebug.nWriteLog(3,"客户信息（客户家庭页面层）"
				, "ListAllFamilyMonthIncome(int nCustomerID)取客户家庭家庭月收入入参条件值",FieldValueArray);

			// Loads the template again. Its values drive the selections at the end of this method.
			CALDETEC.Common.Data.CustomersDetail CustomerDetail = new CALDETEC.DataAccess.CustomersDB().GetTemplateCustomerInfo(this.nTemplateID);
			CALDETEC.DataAccess.RunTimeParameterDB RunTimeDB = new CALDETEC.DataAccess.RunTimeParameterDB();
			CALDETEC.Common.Data.RunTimeParameterDetail[] Detail;
			string[] sRequest1  = {"nID","sParameterCaption"};
			string[] sName1 = {"sParameterName"};
			string[] sValue1 = {"='MarriageID'"};
			Detail = RunTimeDB.GetRunTimeParameterInfo(sRequest1,sName1,sValue1);
			//婚姻状况
			if(Detail!=null)
			{
				// Row 0, with ID 0 and an empty caption, is the no-choice entry that GetCheck and
				// SetData detect by SelectedIndex 0.
				System.Data.DataTable MarriageTable = CALDETEC.Common.ArraryToDataTable.rConvertArraryToDataTable(Detail,typeof(CALDETEC.Common.Data.RunTimeParameterDetail));
				System.Data.DataRow MarriageRow = MarriageTable.NewRow();
				MarriageRow["nID"] = "0";
				MarriageRow["sParameterCaption"] = "";	
				MarriageTable.Rows.InsertAt(MarriageRow,0);
				this.ddlMarrige.DataValueField="nID";
				this.ddlMarrige.DataTextField="sParameterCaption";
				this.ddlMarrige.DataSource = MarriageTable;
				this.ddlMarrige.DataBind();

			}
			else
			{
				// When the lookup returns null, a one-row table with the same columns still gives
				// the list its blank entry, so the later index checks work.
				System.Data.DataTable MarriageTable = new DataTable();
				MarriageTable.Columns.Add(new DataColumn("nID",typeof(int)));
				MarriageTable.Columns.Add(new DataColumn("sParameterCaption",typeof(string)));
				System.Data.DataRow MarriageRow = MarriageTable.NewRow();
				MarriageRow["nID"] = "0";
				MarriageRow["sParameterCaption"] = "";	
				MarriageTable.Rows.InsertAt(MarriageRow,0);
				this.ddlMarrige.DataSource = MarriageTable;
				this.ddlMarrige.DataBind();	
			}
			//轿车数
			this.ListRunTimeParame(this.ddlCarCount,"CarCount");
			//居住类型
			this.ListRunTimeParame(this.ddlHousingType,"HousingType");
			//房型
			this.ListRunTimeParame(this.ddlHousingKind,"HousingKind");
			//面积
			this.ListRunTimeParame(this.ddlHousingArea,"HousingArea");

			//获得学历层次信息
			CALDETEC.DataAccess.RunTimeParameterDB RunTimeDB1 = new CALDETEC.DataAccess.RunTimeParameterDB();
			// The education levels feed ddlGraduate, which SetData saves as nGraduateID.
			string[] sRequest2  = {"nID","sParameterCaption"};
			string[] sName2 = {"sParameterName"};
			string[] sValue2 = {"='Graduate'"};
			Detail = RunTimeDB1.GetRunTimeParameterInfo(sRequest2,sName2,sValue2);
			if(Detail!=null)
			{
				System.Data.DataTable dtParameterTable = CALDETEC.Common.ArraryToDataTable.rConvertArraryToDataTable(Detail,typeof(CALDETEC.Common.Data.RunTimeParameterDetail));
				System.Data.DataRow dr = dtParameterTable.NewRow();
				dr["nID"] = "0";
				dr["sParameterCaption"] = "";	
				dtParameterTable.Rows.InsertAt(dr,0);
				this.ddlGraduate.DataValueField="nID";
				this.ddlGraduate.DataTextField="sParameterCaption";
				this.ddlGraduate.DataSource = dtParameterTable;
				this.ddlGraduate.DataBind();
			}
			else
			{
				System.Data.DataTable dtParameterTable = new DataTable();
				dtParameterTable.Columns.Add(new DataColumn("nID",typeof(int)));
				dtParameterTable.Columns.Add(new DataColumn("sParameterCaption",typeof(string)));
				System.Data.DataRow dr = dtParameterTable.NewRow();
				dr["nID"] = "0";
				dr["sParameterCaption"] = "";	
				dtParameterTable.Rows.InsertAt(dr,0);
				this.ddlGraduate.DataSource = dtParameterTable;
				this.ddlGraduate.DataBind();
			}


			//客户发展信息
			CALDETEC.DataAccess.RunTimeParameterDB RunTimeDB2 = new CALDETEC.DataAccess.RunTimeParameterDB();
			// The development types feed ddlDevelopType, which SetData saves as nDevelopTypeID.
			string[] sRequest3  = {"nID","sParameterCaption"};
			string[] sName3 = {"sParameterName"};
			string[] sValue3 = {"='DevelopTypeID'"};
			Detail = RunTimeDB2.GetRunTimeParameterInfo(sRequest3,sName3,sValue3);
			if(Detail!=null)
			{
				System.Data.DataTable dtDevelopTypeTable = CALDETEC.Common.ArraryToDataTable.rConvertArraryToDataTable(Detail,typeof(CALDETEC.Common.Data.RunTimeParameterDetail));
				System.Data.DataRow dr = dtDevelopTypeTable.NewRow();
				dr["nID"] = "0";
				dr["sParameterCaption"] = "";	
				dtDevelopTypeTable.Rows.InsertAt(dr,0);
				this.ddlDevelopType.DataValueField="nID";
				this.ddlDevelopType.DataTextField="sParameterCaption";
				this.ddlDevelopType.DataSource = dtDevelopTypeTable;
				this.ddlDevelopType.DataBind();
			}
			else
			{
				System.Data.DataTable dtDevelopTypeTable = new DataTable();
				dtDevelopTypeTable.Columns.Add(new DataColumn("nID",typeof(int)));
				dtDevelopTypeTable.Columns.Add(new DataColumn("sParameterCaption",typeof(string)));
				System.Data.DataRow dr = dtDevelopTypeTable.NewRow();
				dr["nID"] = "0";
				dr["sParameterCaption"] = "";	
				dtDevelopTypeTable.Rows.InsertAt(dr,0);
				this.ddlDevelopType.DataSource = dtDevelopTypeTable;
				this.ddlDevelopType.DataBind();
			}

			//客户工作信息
			CALDETEC.DataAccess.RunTimeParameterDB RunTimeDB3 = new CALDETEC.DataAccess.RunTimeParameterDB();
			// The 'CompanyWay' parameters feed ddlWork, which SetData saves under the
			// nProfessionID column.
			string[] sRequest4  = {"nID","sParameterCaption"};
			string[] sName4 = {"sParameterName"};
			string[] sValue4 = {"='CompanyWay'"};
			Detail = RunTimeDB3.GetRunTimeParameterInfo(sRequest4,sName4,sValue4);
			if(Detail!=null)
			{
				System.Data.DataTable dtWorkType = CALDETEC.Common.ArraryToDataTable.rConvertArraryToDataTable(Detail,typeof(CALDETEC.Common.Data.RunTimeParameterDetail));
				System.Data.DataRow dr = dtWorkType.NewRow();
				dr["nID"] = "0";
				dr["sParameterCaption"] = "";	
				dtWorkType.Rows.InsertAt(dr,0);
				this.ddlWork.DataValueField="nID";
				this.ddlWork.DataTextField="sParameterCaption";
				this.ddlWork.DataSource = dtWorkType;
				this.ddlWork.DataBind();
			}
			else
			{
				System.Data.DataTable dtWorkType = new DataTable();
				dtWorkType.Columns.Add(new DataColumn("nID",typeof(int)));
				dtWorkType.Columns.Add(new DataColumn("sParameterCaption",typeof(string)));
				System.Data.DataRow dr = dtWorkType.NewRow();
				dr["nID"] = "0";
				dr["sParameterCaption"] = "";	
				dtWorkType.Rows.InsertAt(dr,0);
				this.ddlWork.DataSource = dtWorkType;
				this.ddlWork.DataBind();
			}
			
			//客户职务
			CALDETEC.DataAccess.RunTimeParameterDB RunTimeDB4 = new CALDETEC.DataAccess.RunTimeParameterDB();
			// The 'HeadShip' parameters feed ddlHeadShip, which SetData saves under nHeadShipID.
			string[] sRequest5  = {"nID","sParameterCaption"};
			string[] sName5 = {"sParameterName"};
			string[] sValue5 = {"='HeadShip'"};
			Detail = RunTimeDB4.GetRunTimeParameterInfo(sRequest5,sName5,sValue5);
			if(Detail!=null)
			{
				System.Data.DataTable dtHeadShipType = CALDETEC.Common.ArraryToDataTable.rConvertArraryToDataTable(Detail,typeof(CALDETEC.Common.Data.RunTimeParameterDetail));
				System.Data.DataRow dr = dtHeadShipType.NewRow();
				dr["nID"] = "0";
				dr["sParameterCaption"] = "";	
				dtHeadShipType.Rows.InsertAt(dr,0);
				this.ddlHeadShip.DataValueField="nID";
				this.ddlHeadShip.DataTextField="sParameterCaption";
				this.ddlHeadShip.DataSource = dtHeadShipType;
				this.ddlHeadShip.DataBind();
			}
			else
			{
				System.Data.DataTable dtHeadShipType = new DataTable();
				dtHeadShipType.Columns.Add(new DataColumn("nID",typeof(int)));
				dtHeadShipType.Columns.Add(new DataColumn("sParameterCaption",typeof(string)));
				System.Data.DataRow dr = dtHeadShipType.NewRow();
				dr["nID"] = "0";
				dr["sParameterCaption"] = "";	
				dtHeadShipType.Rows.InsertAt(dr,0);
				this.ddlHeadShip.DataSource = dtHeadShipType;
				this.ddlHeadShip.DataBind();
			}

			// IDs are compared as text. If the stored ID matches no item, the list keeps its
			// first, blank item.
			if (CustomerDetail != null)
			{
				for (int i=0;i<this.ddlMarrige.Items.Count;i++)
				{
					if (CustomerDetail.nMarriageID.ToString() == this.ddlMarrige.Items[i].Value.ToString())
					{
						this.ddlMarrige.SelectedIndex = i;
						break;
					}
				}
			}
			if (CustomerDetail != null)
			{
				// ListRunTimeParame bound these four lists, so ddlSelected matches each stored ID
				// against their values.
				this.ddlSelected(this.ddlCarCount,CustomerDetail.nCarCountID.ToString());
				this.ddlSelected(this.ddlHousingType,CustomerDetail.nHousingTypeID.ToString());
				this.ddlSelected(this.ddlHousingKind,CustomerDetail.nHousingKindID.ToString());
				this.ddlSelected(this.ddlHousingArea,CustomerDetail.nHousingAreaID.ToString());
			}

			if (CustomerDetail != null)
			{
				for (int i=0;i<this.ddlGraduate.Items.Count;i++)
				{
					if (CustomerDetail.nGraduateID.ToString() == this.ddlGraduate.Items[i].Value.ToString())
					{
						this.ddlGraduate.SelectedIndex = i;
						break;
					}
				}
			}
			// A development or entity type of zero means unset and is not looked up.
			if (CustomerDetail != null && CustomerDetail.nDevelopTypeID!=0)
			{
				for (int i=0;i<this.ddlDevelopType.Items.Count;i++)
				{
					if (CustomerDetail.nDevelopTypeID.ToString() == this.ddlDevelopType.Items[i].Value.ToString())
					{
						this.ddlDevelopType.SelectedIndex = i;break;						
					}
				}
			}
			if (CustomerDetail != null && CustomerDetail.nEntityTypeID!=0)
			{
				for (int i=0;i<this.ddlEntityType.Items.Count;i++)
				{
					if (CustomerDetail.nEntityTypeID.ToString() == this.ddlEntityType.Items[i].Value.ToString())
					{
						this.ddlEntityType.SelectedIndex = -1;
						this.ddlEntityType.SelectedIndex = i;						
						break;
					}
				}
			}
			if (CustomerDetail != null)
			{
				try
				{
					// sHeadship is text. int.Parse throws on empty, null or non-numeric text, and
					// the catch logs this so setup continues. Only positive values are matched
					// against the list.
					if (int.Parse(CustomerDetail.sHeadship)>0)
					{
						for (int i=0;i<this.ddlHeadShip.Items.Count;i++)
						{
							if (CustomerDetail.sHeadship == this.ddlHeadShip.Items[i].Value.ToString())
							{
								this.ddlHeadShip.SelectedIndex = i;
								break;
							}
						}
					}
					
				}
				catch(System.Exception ex)
				{CALDETEC.Common.Debug.TraceDebug.nWriteLog(5,"客户查询：Page",ex.Message);}
				
			}
			if (CustomerDetail != null)
			{try
				 {
					 // Profession is handled the same way: only a positive numeric value is
					 // matched, and parse failures are logged.
					 if (int.Parse(CustomerDetail.sProfession)>0)
					 {
						 for (int i=0;i<this.ddlWork.Items.Count;i++)
						 {
							 if (CustomerDetail.sProfession == this.ddlWork.Items[i].Value.ToString())
							 {
								 this.ddlWork.SelectedIndex = i;
								 break;
							 }
						 }
					 }
				 }
				 catch(System.Exception ex)
				 {CALDETEC.Common.Debug.TraceDebug.nWriteLog(5,"客户查询：Page",ex.Message);}
			}
		}

		//[chlSelected]项目选中
		#region
		/// <summary>
		/// 通过当前用户表或者条件表或者历史纪录表取出值,并根据该用表中取出的值进行选中相应的复选框,实现复选框选中
		/// </summary>
		/// <param name="chlID"></param>
		/// <param name="chlValue"></param>
		private void chlSelected(CheckBoxList chlID,string chlValue)
		{
			// Splits a comma list such as '3,7' and ticks every item whose value equals one of the
			// parts. Items already ticked stay ticked, and nothing is cleared.
			char[] charSeparators = new char[] {','};			
			string[] sValues = chlValue.Split(charSeparators);			
			string sTarget = "";			
			for (int l=0;l<sValues.Length;l++)				
			{				
				foreach(ListItem li in chlID.Items)					
				{					
					if (li.Value == sValues[l].ToString())						
					{li.Selected = true;}					
				}				
			}
		}
		#endregion
		#endregion

		//List All Phases
		#region ListAllPhynaseID
		private void ListAllPhaseID(int nProjectID)
		{
			// Loads the project's opportunity phases and binds the same table to both the from and
			// to lists. The first row has ID -1 and an empty name, which GetCheck and SetData
			// treat as no selection.
			string[] ReturnFieldArray = new string[3]{"nOpportunityPhaseID","sPhaseName","dlPhaseRate"};
			string[] FieldNameArray = new string[1]{"nProjectID"};
			string[] FieldValueArray = new string[1]{"= " + nProjectID.ToString()} ;

			CALDETEC.Common.Debug.TraceDebug.nWriteLog(0,"机会;意向客户;界面层","ListAllPhaseID",ReturnFieldArray);
			CALDETEC.Common.Debug.TraceDebug.nWriteLog(0,"机会;意向客户;界面层","ListAllPhaseID",FieldNameArray);
			CALDETEC.Common.Debug.TraceDebug.nWriteLog(0,"机会;意向客户;界面层","ListAllPhaseID",FieldValueArray);

			//通过ID获得详细的阶段信息(状态下拉菜单框)
			CALDETEC.DataAccess.OpportunityPhasesDB OpportunityPhasesDB = new CALDETEC.DataAccess.OpportunityPhasesDB();
			CALDETEC.Common.Data.OpportunityPhasesDetail[] OpportunityPhaseDetail = OpportunityPhasesDB.GetOpportunityPhasesInfo(ReturnFieldArray,FieldNameArray,FieldValueArray);
			// The phase array is converted straight into a DataTable, so its columns are the ones
			// requested above.
			System.Data.DataTable OpportunityPhaseTable = CALDETEC.Common.ArraryToDataTable.rConvertArraryToDataTable(OpportunityPhaseDetail,typeof(CALDETEC.Common.Data.OpportunityPhasesDetail));

			/*定义第一行*/
			System.Data.DataRow dr = OpportunityPhaseTable.NewRow();
			dr["sPhaseName"] = "";
			dr["nOpportunityPhaseID"] = "-1";
			OpportunityPhaseTable.Rows.InsertAt(dr,0);

			/*绑定下拉菜单*/
			this.ddlPhaseID2.DataTextField="sPhaseName";
			this.ddlPhaseID2.DataValueField="nOpportunityPhaseID";
			this.ddlPhaseID2.DataSource = OpportunityPhaseTable;
			this.ddlPhaseID2.DataBind();

			this.ddlPhaseID2To.DataTextField="sPhaseName";
			this.ddlPhaseID2To.DataValueField="nOpportunityPhaseID";
			this.ddlPhaseID2To.DataSource = OpportunityPhaseTable;
			this.ddlPhaseID2To.DataBind();

		}			
		#endregion

		//1个模板按钮
		#region
		private void btnSave_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			//模板查询。重新进入该页面
			Response.Redirect("..\\publicpage\\CustomerQuery.aspx?nTemplateID="+nTemplateID.ToString()); 
		}		
		/// <summary>
		/// Toggles the work panel through btnPage4_Click whether the box was ticked or cleared,
		/// unlike the other section checkboxes.
		/// </summary>
		private void chkWork_CheckedChanged(object sender, System.EventArgs e)
		{
			this.btnPage4_Click(null,null);
		}
		#endregion

		/// <summary>
		/// Overload resolution sends the two nulls to the ImageClickEventArgs version, because it
		/// has the more specific parameter type. So this forwards to the family toggle rather than
		/// calling itself.
		/// </summary>
		private void btnPage2_Click(object sender, System.EventArgs e)
		{
			this.btnPage2_Click(null,null);
		}
		#region	ListRunTimeParam	列表对应的运行时参数，选择菜单框中的项目
		/// <summary>
		/// 绑定任何输入的下拉菜单
		/// </summary>
		/// <param name="ddlObject"></param>
		/// <param name="sParameterName"></param>
		private void ListRunTimeParame(DropDownList ddlObject,string sParameterName)
		{
			
			// Binds any drop-down to the run-time parameters named sParameterName, placing the
			// name in quotes in the filter; 'CarCount' gives ='CarCount'. Row 0 always has ID 0.
			// Its caption is empty when parameters exist, and a no-data caption when the lookup
			// returns null or no rows, so SelectedIndex 0 still means no choice.
			string[] ReturnFieldArray = new string[2]{"nID","sParameterCaption"};
			string[] FieldNameArray = new string[1]{"sParameterName"};
			string[] FieldValueArray = new string[1]{"='"+sParameterName+"'"};
			CALDETEC.Common.Debug.TraceDebug.nWriteLog(3,"客户信息（客户资料页面层）","ListRunTimeParame()"
				,FieldNameArray);
			CALDETEC.Common.Debug.TraceDebug.nWriteLog(3,"客户信息（客户资料页面层）","ListRunTimeParame()"
				,ReturnFieldArray);
			CALDETEC.Common.Debug.TraceDebug.nWriteLog(3,"客户信息（客户资料页面层）","ListRunTimeParame()"
				,FieldValueArray);
			CALDETEC.Common.Data.RunTimeParameterDetail[] detail = new CALDETEC.DataAccess.RunTimeParameterDB().GetRunTimeParameterInfo(ReturnFieldArray,FieldNameArray,FieldValueArray);
			if(detail!=null)
			{
				System.Data.DataTable CarCountTable = CALDETEC.Common.ArraryToDataTable.rConvertArraryToDataTable(detail,typeof(CALDETEC.Common.Data.RunTimeParameterDetail));
				if(CarCountTable.Rows.Count==0)
				{
					System.Data.DataRow CarCountRow = CarCountTable.NewRow();
					CarCountRow["nID"] = "0";
					CarCountRow["sParameterCaption"] = "没有数据";	
					CarCountTable.Rows.InsertAt(CarCountRow,0);
				}
				else
				{
					System.Data.DataRow CarCountRow = CarCountTable.NewRow();
					CarCountRow["nID"] = "0";
					CarCountRow["sParameterCaption"] = "";	
					CarCountTable.Rows.InsertAt(CarCountRow,0);
				}
				ddlObject.DataTextField="sParameterCaption";
				ddlObject.DataValueField="nID";
				ddlObject.DataSource = CarCountTable;
				ddlObject.DataBind();
			}
			else
			{
				System.Data.DataTable CarCountTable = new DataTable();
				CarCountTable.Columns.Add(new DataColumn("nID",typeof(int)));
				CarCountTable.Columns.Add(new DataColumn("sParameterCaption",typeof(string)));
				System.Data.DataRow CarCountRow = CarCountTable.NewRow();
				CarCountRow["nID"] = "0";
				CarCountRow["sParameterCaption"] = "没有数据";	
				CarCountTable.Rows.InsertAt(CarCountRow,0);
				ddlObject.DataTextField="sParameterCaption";
				ddlObject.DataValueField="nID";
				ddlObject.DataSource = CarCountTable;
				ddlObject.DataBind();
			}
		}

		/// <summary>
		/// 选中给定ID的项目
		/// </summary>
		/// <param name="ddlObject"></param>
		/// <param name="ID"></param>
		private void ddlSelected(DropDownList ddlObject,string ID)
		{
			// Selects the item whose value equals ID as text. An empty ID or no match leaves the
			// current selection. SelectedIndex is reset to -1 first, because a DropDownList with
			// two selected items throws when rendered.
			if (ID !="")
			{
				for(int i=0;i<ddlObject.Items.Count;i++)
				{
					if(ID == ddlObject.Items[i].Value.ToString())
					{
						ddlObject.SelectedIndex = -1;
						ddlObject.Items[i].Selected = true;
						break;
					}
						
				}
			}
		}		
		#endregion

		//增加联系方式的下拉菜单
		#region
		private void DisplayTraceInfo()
		{		
			// Binds the contact type list, then restores the template's EventTypeID and TraceDay
			// through GetEndObject. These are the same names SetData writes for the contact
			// conditions.
			this.ListRunTimeParame(this.ddlEventTypeID,"EventTypeID");
			
			
			this.ddlSelected(ddlEventTypeID,this.GetEndObject("vw_CustomerEvents_ForQuery","EventTypeID"));
			txtTraceDay.Text = this.GetEndObject("vw_CustomerEvents_ForQuery","TraceDay");
		}
		#endregion

		private void chkTrace_CheckedChanged(object sender, System.EventArgs e)
		{
			// Follows the checkbox state: clearing it hides the contact panel, and ticking it
			// shows that panel alone and marks its button.
			if (!this.chkTrace.Checked)
			{
				pnlTrace.Visible = false;
				this.btnTrace.ImageUrl="../Images/tan-07.gif";
			}
			else
			{
				pnlFamily.Visible = false;
				this.pnlWork.Visible = false;				
				this.pnlTrace.Visible=true;
				this.pnlPhase.Visible = false;
				this.pnlBaseInfo.Visible = false;
				btnBaseInfo.ImageUrl="../Images/tan-07.gif";			
				btnPage2.ImageUrl="../Images/tan-07.gif";			
				btnPage4.ImageUrl="../Images/tan-07.gif";	
				btnPage5.ImageUrl="../Images/tan-07.gif";	
				btnTrace.ImageUrl="../Images/tan-08.gif";	
			}
		}

		/// <summary>
		/// Unlike the other section buttons, this never toggles. It always shows the contact panel
		/// alone and marks its button, so GetCheck opens it whatever the panel's previous state.
		/// </summary>
		private void btnTrace_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			this.pnlFamily.Visible = false;
			this.pnlWork.Visible = false;				
			this.pnlTrace.Visible=true;
			this.pnlPhase.Visible = false;
			this.pnlBaseInfo.Visible = false;
			btnBaseInfo.ImageUrl="../Images/tan-07.gif";			
			btnPage2.ImageUrl="../Images/tan-07.gif";			
			btnPage4.ImageUrl="../Images/tan-07.gif";	
			btnPage5.ImageUrl="../Images/tan-07.gif";	
			btnTrace.ImageUrl="../Images/tan-08.gif";	
		}
	}
}
