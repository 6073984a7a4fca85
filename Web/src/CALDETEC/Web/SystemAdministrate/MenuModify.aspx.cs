/*
 * Shows one module record or one menu record in a form that opens read-only, and lets the user
 * unlock it, save it back or reload it. On the first request, Page_Load takes the record key from
 * the query string and stores it in a text box. It then fills the matching panel through
 * ModuleDisplay or MenuDisplay. On later clicks of the shared button list, the visible panel
 * decides which form is handled: update unlocks the fields, save locks them and writes the form
 * through the data layer, and cancel reloads the stored record. A negative result from a write is
 * looked up in the error table and shown as a browser alert.
 */
using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using CALDETEC.Common.Data;
using CALDETEC.DataAccess;
using CALDETEC.Common.Const;
using CALDETEC.Common;

namespace CALDETEC.Web.SystemAdministrate
{
	public class MenuModify : PageBase
	{
		/// <summary>
		/// Button bar whose Save, Cancel and Update buttons are wired to this page's handlers in
		/// OnInit.
		/// </summary>
		public CALDETEC.Web.Include.UCButtonList   myUCButtonList;
		/// <summary>
		/// Holds the module key from the query string; ModuleDisplay and ModuleSave both parse it
		/// with Int32.Parse, which throws a FormatException on non-numeric text.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtnModuleID;
		protected System.Web.UI.WebControls.TextBox txtnMenuID;
		/// <summary>
		/// Whichever of pnlModule and pnlMenu is visible decides whether the button handlers act on
		/// the module form or the menu form.
		/// </summary>
		protected System.Web.UI.WebControls.Panel pnlModule;
		protected System.Web.UI.WebControls.Label lblnModuleID;
		protected System.Web.UI.WebControls.Label lblsModuleName;
		protected System.Web.UI.WebControls.TextBox txtsModuleName;
		protected System.Web.UI.WebControls.Label lblsHeadImage1;
		protected System.Web.UI.WebControls.TextBox txtsHeadImage2;
		protected System.Web.UI.WebControls.TextBox txtsHeadImage3;
		protected System.Web.UI.WebControls.TextBox txtsHeadImage4;
		protected System.Web.UI.WebControls.Label lblsHeadImage2;
		protected System.Web.UI.WebControls.Label lblsHeadImage4;
		protected System.Web.UI.WebControls.Label lblsHeadImage3;
		protected System.Web.UI.WebControls.Label lblsHeadBackColor;
		protected System.Web.UI.WebControls.Label lblsFootImage;
		protected System.Web.UI.WebControls.TextBox txtsHeadBackColor;
		protected System.Web.UI.WebControls.TextBox txtsFootImage;
		protected System.Web.UI.WebControls.TextBox txtsHeadImage1;
		protected System.Web.UI.WebControls.Label lbslSelectForceColor;
		protected System.Web.UI.WebControls.TextBox txtsSelectForceColor;
		protected System.Web.UI.WebControls.Label lblnMenuID;
		protected System.Web.UI.WebControls.Label lblsMenuName;
		protected System.Web.UI.WebControls.TextBox txtsMenuName;
		protected System.Web.UI.WebControls.Label lblMenusModuleID;
		protected System.Web.UI.WebControls.TextBox txtMenusModuleID;
		protected System.Web.UI.WebControls.Label lblMenusModuleName;
		protected System.Web.UI.WebControls.TextBox txtMenusModuleName;
		protected System.Web.UI.WebControls.Label lblsMenuPicture;
		protected System.Web.UI.WebControls.Label lblsDisableMenuPicture;
		protected System.Web.UI.WebControls.Label lblnMenuOrder;
		protected System.Web.UI.WebControls.Label lblnMenuLevel;
		protected System.Web.UI.WebControls.Label lblnParentMenuID;
		protected System.Web.UI.WebControls.Label lblnRootID;
		protected System.Web.UI.WebControls.Label lblnMenuStatus;
		protected System.Web.UI.WebControls.TextBox txtsMenuPicture;
		protected System.Web.UI.WebControls.TextBox txtsDisableMenuPicture;
		protected System.Web.UI.WebControls.TextBox txtnMenuOrder;
		protected System.Web.UI.WebControls.TextBox txtnMenuLevel;
		protected System.Web.UI.WebControls.TextBox txtnParentMenuID;
		protected System.Web.UI.WebControls.TextBox txtnRootID;
		protected System.Web.UI.WebControls.TextBox txtnMenuStatus;
		protected System.Web.UI.WebControls.Label lblnSystemOperateID;
		protected System.Web.UI.WebControls.TextBox txtnSystemOperateID;
		protected System.Web.UI.WebControls.Panel pnlMenu;
	
		#region 页面初始化相关
		private void Page_Load(object sender, System.EventArgs e)
		{
			// Records are loaded only on the first request; on postbacks the boxes keep the posted
			// text, so the button handlers see the user's edits instead of fresh database values.
			if( !this.Page.IsPostBack ) 
			{	
				if( Request.Params["nModuleID"]!=null)
				{			
					txtnModuleID.Text=Request.Params["nModuleID"].ToString();
					pnlModule.Visible=true;
					pnlMenu.Visible=false;
					ModuleDisplay();
				}

				// If both keys are given, this branch runs second, so the menu panel ends up
				// visible and the button handlers act on the menu.
				if( Request.Params["nMenuID"]!=null)
				{			
					txtnMenuID.Text=Request.Params["nMenuID"].ToString();	
					pnlModule.Visible=false;
					pnlMenu.Visible=true;
					MenuDisplay();			
				}				
			}
		}

		protected override void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			base.OnInit(e);
			CALDETEC_PageInit(this);
			
			// Handlers are attached during init so they exist before ASP.NET raises the postback
			// click events later in the page life cycle.
			myUCButtonList.ibtListUpdate();
			myUCButtonList.ibtSave.Click += new System.Web.UI.ImageClickEventHandler(ibtSave_Click);
			myUCButtonList.ibtCancel.Click += new System.Web.UI.ImageClickEventHandler(ibtCancel_Click);
			myUCButtonList.ibtUpdate.Click += new System.Web.UI.ImageClickEventHandler(this.ibtUpdate_Click);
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

		#region 模块设置按钮事件
		void ModuleDisplay()
		{
			// The key text must be a valid integer; it is parsed before any database access.
			int nModuleID=Int32.Parse(txtnModuleID.Text);			
			ModulesDB myModulesDB=new ModulesDB();
			ModulesDetail myModulesDetail =myModulesDB.GetModulesInfo(nModuleID);
			txtsModuleName.Text=myModulesDetail.sModuleName;
			txtsHeadImage1.Text=myModulesDetail.sHeadImage1;
			txtsHeadImage2.Text=myModulesDetail.sHeadImage2;
			txtsHeadImage3.Text=myModulesDetail.sHeadImage3;
			txtsHeadImage4.Text=myModulesDetail.sHeadImage4;
			txtsHeadBackColor.Text=myModulesDetail.sHeadBackColor;
			txtsFootImage.Text=myModulesDetail.sFootImage;
			txtsSelectForceColor.Text=myModulesDetail.sSelectedForeColor;
			// Every load ends in read-only mode; only ibtUpdate_Click enables these fields.
			SetModuleStatus(false);
		}

		void SetModuleStatus(bool DisplayFlag)
		{
			// The key box stays disabled in both modes because ModuleSave reads the module ID back
			// from it.
			txtnModuleID.Enabled=false;
			txtsModuleName.Enabled=DisplayFlag;
			txtsHeadImage1.Enabled=DisplayFlag;
			txtsHeadImage2.Enabled=DisplayFlag;
			txtsHeadImage3.Enabled=DisplayFlag;
			txtsHeadImage4.Enabled=DisplayFlag;
			txtsHeadBackColor.Enabled=DisplayFlag;
			txtsFootImage.Enabled=DisplayFlag;
			txtsSelectForceColor.Enabled=DisplayFlag;
		}

		void ModuleSave()
		{
			// Builds a fresh detail object from the current text boxes, so every field is sent to
			// nUpdateModules, whether it was edited or not.
			ModulesDetail myModulesDetail=new ModulesDetail();
			myModulesDetail.nModuleID=Int32.Parse(txtnModuleID.Text);
			myModulesDetail.sModuleName=txtsModuleName.Text;
			myModulesDetail.sHeadImage1=txtsHeadImage1.Text;
			myModulesDetail.sHeadImage2=txtsHeadImage2.Text;
			myModulesDetail.sHeadImage3=txtsHeadImage3.Text;
			myModulesDetail.sHeadImage4=txtsHeadImage4.Text;
			myModulesDetail.sHeadBackColor=txtsHeadBackColor.Text;
			myModulesDetail.sFootImage=txtsFootImage.Text;
			myModulesDetail.sSelectedForeColor=txtsSelectForceColor.Text;
			ModulesDB myModulesDB=new ModulesDB();
			int nReturn=myModulesDB.nUpdateModules(myModulesDetail);
			// Only negative results count as failures. The code is used as the key into the error
			// table, and if no entry is found nothing is shown.
			if(nReturn<0)
			{
				ErrorInformationsDB myErrorInformationsDB= new ErrorInformationsDB();
				ErrorInformationsDetail myErrorInformationsDetail=	myErrorInformationsDB.GetErrorInformationsInfo(nReturn);
				if(myErrorInformationsDetail!=null)
				{
					// The stored description is inserted into the JavaScript string as it stands.
					// Writing it from an event handler places the script ahead of the rendered
					// page, so the alert fires as the page loads.
					String str = "<script language= javascript>alert('操作数据库错误："+myErrorInformationsDetail.sErrorDescription+"');</script>";
					Response.Write(str);
				}
			}
		}	
		#endregion
		
		#region 菜单设置按钮事件
		void MenuDisplay()
		{
			int nMenuID= Int32.Parse(txtnMenuID.Text);
			MenuDictionaryDB myMenuDictionaryDB=new MenuDictionaryDB();
			MenuDictionaryDetail myMenuDictionaryDetail=myMenuDictionaryDB.GetMenuDictionaryInfo(nMenuID);
			
			// Replaces the key box text with the ID held in the loaded record.
			txtnMenuID.Text=myMenuDictionaryDetail.nMenuID.ToString();
			txtsMenuName.Text=myMenuDictionaryDetail.sMenuName;
			// Numeric values become text here and are parsed back with Int32.Parse in MenuSave, so
			// they must stay numeric while being edited.
			txtMenusModuleID.Text=myMenuDictionaryDetail.nModuleID.ToString();
			txtMenusModuleName.Text=myMenuDictionaryDetail.sModuleName;
			txtsMenuPicture.Text=myMenuDictionaryDetail.sMenuPicture;
			txtsDisableMenuPicture.Text=myMenuDictionaryDetail.sDisableMenuPicture;
			txtnMenuOrder.Text=myMenuDictionaryDetail.nMenuOrder.ToString();
			txtnMenuLevel.Text=myMenuDictionaryDetail.nMenuLevel.ToString();
			txtnParentMenuID.Text=myMenuDictionaryDetail.nParentMenuID.ToString();
			txtnRootID.Text=myMenuDictionaryDetail.nRootID.ToString();
			txtnMenuStatus.Text=myMenuDictionaryDetail.nMenuStatus.ToString();
			txtnSystemOperateID.Text=myMenuDictionaryDetail.nSystemOperateID.ToString();
			
			SetMenuStatus(false);
		}
		
		/// <summary>
		/// The menu id stays read-only because MenuSave uses it as the key; unlike SetModuleStatus,
		/// this enables the other key fields in edit mode, and MenuSave parses whatever they then contain.
		/// </summary>
		void SetMenuStatus(bool DisplayFlag)
		{
			txtnMenuID.Enabled=false;
			txtsMenuName.Enabled=DisplayFlag;
			txtMenusModuleID.Enabled=DisplayFlag;
			txtMenusModuleName.Enabled=DisplayFlag;
			txtsMenuPicture.Enabled=DisplayFlag;
			txtsDisableMenuPicture.Enabled=DisplayFlag;
			txtnMenuOrder.Enabled=DisplayFlag;
			txtnMenuLevel.Enabled=DisplayFlag;
			txtnParentMenuID.Enabled=DisplayFlag;
			txtnRootID.Enabled=DisplayFlag;
			txtnMenuStatus.Enabled=DisplayFlag;
			txtnSystemOperateID.Enabled=DisplayFlag;

			// The picture fields are hidden by default and shown only when the query has Level=1,
			// which MenuSetting appends to links for menus whose parent ID is 0.
			lblsMenuPicture.Visible=false;
			txtsMenuPicture.Visible=false;
			lblsDisableMenuPicture.Visible=false;
			txtsDisableMenuPicture.Visible=false;
			if( Request.Params["Level"]!=null && Request.Params["Level"].ToString()=="1")
			{
				lblsMenuPicture.Visible=true;
				txtsMenuPicture.Visible=true;
				lblsDisableMenuPicture.Visible=true;
				txtsDisableMenuPicture.Visible=true;	
			}
		}
		
		void MenuSave()
		{
			MenuDictionaryDetail myMenuDictionaryDetail=new MenuDictionaryDetail();
			// Every numeric box is parsed before the update call, so one empty or non-numeric
			// entry throws and nothing is written.
			myMenuDictionaryDetail.nMenuID=Int32.Parse(txtnMenuID.Text);
			myMenuDictionaryDetail.sMenuName=txtsMenuName.Text;
			myMenuDictionaryDetail.nModuleID=Int32.Parse(txtMenusModuleID.Text) ;
			myMenuDictionaryDetail.sModuleName=txtMenusModuleName.Text;
			myMenuDictionaryDetail.sMenuPicture=txtsMenuPicture.Text;
			myMenuDictionaryDetail.sDisableMenuPicture=txtsDisableMenuPicture.Text;
			myMenuDictionaryDetail.nMenuOrder=Int32.Parse(txtnMenuOrder.Text);
			myMenuDictionaryDetail.nMenuLevel=Int32.Parse(txtnMenuLevel.Text);
			myMenuDictionaryDetail.nParentMenuID=Int32.Parse(txtnParentMenuID.Text) ;
			myMenuDictionaryDetail.nRootID=Int32.Parse(txtnRootID.Text);
			myMenuDictionaryDetail.nMenuStatus=Int32.Parse(txtnMenuStatus.Text);
			myMenuDictionaryDetail.nSystemOperateID=Int32.Parse(txtnSystemOperateID.Text);

			MenuDictionaryDB myMenuDictionaryDB=new MenuDictionaryDB();
			int nReturn=myMenuDictionaryDB.nUpdateMenuDictionary(myMenuDictionaryDetail);
			if(nReturn<0)
			{
				ErrorInformationsDB myErrorInformationsDB= new ErrorInformationsDB();
				ErrorInformationsDetail myErrorInformationsDetail=	myErrorInformationsDB.GetErrorInformationsInfo(nReturn);
				if(myErrorInformationsDetail!=null)
				{
					String str = "<script language= javascript>alert('操作数据库错误："+myErrorInformationsDetail.sErrorDescription+"');</script>";
					Response.Write(str);
				}
			}

		}
		#endregion

		#region ButtonList按钮事件
		private void ibtUpdate_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Unlocks only the form that is currently visible; nothing is saved here.
			if(pnlModule.Visible)
				SetModuleStatus(true);
			else
				SetMenuStatus(true);
		}

		private void ibtSave_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{	
			myUCButtonList.ibtListUpdate();
			// The fields are locked before saving, but the posted edits are already in the text
			// boxes, so locking only changes how the page renders afterwards.
			if(pnlModule.Visible)
			{
				SetModuleStatus(false);
				ModuleSave();
			}
			else
			{
				SetMenuStatus(false);
				MenuSave();
			}
		}

		private void ibtCancel_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{	
			myUCButtonList.ibtListUpdate();
			if(pnlModule.Visible)
			{
				// Reloading from the database discards any unsaved edits in the form.
				ModuleDisplay();
				SetModuleStatus(false);
			}
			else
			{
				MenuDisplay();
				SetMenuStatus(false);
			}
		}
		#endregion

	}
}
