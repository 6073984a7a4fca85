/*
 * Builds a batch-delete screen from a type selector, a project dropdown and two iframes written
 * into labels as raw HTML. On first load it resolves the company ID into txtCompanyID, then binds
 * the projects as type 1 and builds both frames. The left frame points at a Sales page for the
 * selected project, and the right frame points at BatchDataDeleteMain.aspx for the selected type.
 * Changing the type rebinds the projects and rebuilds both frames, while changing the project
 * rebuilds only the frames. txtCompanyID is the state shared across these steps and postbacks.
 */
using System;
using System.Data;
using System.Runtime.Remoting.Messaging;
using System.Security.Policy;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

//*****  应用程序接口  *****//
using CALDETEC.SystemFramework.BusinessRules;
using CALDETEC.Common.Data;
using CALDETEC.DataAccess;
using CALDETEC.Common;


namespace CALDETEC.Web.ProjectSetting.HouseMaintenance
{
	/// <summary>
	/// BatchDataDelete 的摘要说明。
	/// </summary>
	public class BatchDataDelete : CALDETEC.Web.PageBase
	{
		/// <summary>
		/// Holds the resolved company ID so that ddlProjectBind can read it back with int.Parse on
		/// every bind.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtCompanyID;
		protected System.Web.UI.WebControls.Label lblMainFrame;
		protected System.Web.UI.HtmlControls.HtmlGenericControl Div1;
		protected System.Web.UI.WebControls.DropDownList ddlProject;
		protected System.Web.UI.HtmlControls.HtmlGenericControl Div3;
		protected System.Web.UI.WebControls.Label lblActiveFrame;
		protected System.Web.UI.WebControls.DropDownList ddlSelectType;
		protected System.Web.UI.HtmlControls.HtmlGenericControl Div2;
	
		#region 窗体初始化
		private void Page_Load(object sender, System.EventArgs e)
		{
			// The initial setup runs only once; on postbacks the dropdown change handlers rebuild
			// the page.
			if(!Page.IsPostBack)
			{	
				// This has to run before ddlSelectTypeInit, because binding parses
				// txtCompanyID.Text and would throw while it is still empty.
				GetAndSetParameter();			
				ddlSelectTypeInit();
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
			CALDETEC_PageInit(this);
		}

		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.ddlProject.SelectedIndexChanged += new System.EventHandler(this.ddlProject_SelectedIndexChanged);
			this.ddlSelectType.SelectedIndexChanged += new System.EventHandler(this.ddlSelectType_SelectedIndexChanged);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		
		#region 获取页面元素并初始化
		

		/// <summary>
		/// 获取并设置参数
		/// </summary>
		private void GetAndSetParameter()
		{
			int nCompanyID;
			// The request value is taken only when it matches the session value as text, so the ID
			// always equals the session's nCompanyID; if that session entry is missing, the code
			// throws.
			if(Request.Params["nCompanyID"] != null && Request.Params["nCompanyID"].ToString()==Session["nCompanyID"].ToString())
				nCompanyID = int.Parse(Request.Params["nCompanyID"].ToString());
			else
				nCompanyID = int.Parse(Session["nCompanyID"].ToString());

			txtCompanyID.Text = nCompanyID.ToString();
		}
		/// <summary>
		/// 初始化ddlSelectType
		/// </summary>
		private void ddlSelectTypeInit()
		{
			// Selects the first type item, but the binding below always uses type 1 whatever that
			// item's value is.
			ddlSelectType.Items[0].Selected = true;
			this.frmPageInit(1);
		}
		/// <summary>
		/// 初始化系
		/// </summary>
		private void frmPageInit(int nSelectType)
		{
			// A type other than 1 or 2 does nothing, so the project list and both frames keep
			// their previous content.
			switch(nSelectType)
			{
				case 1:
					ddlProjectBind(1);
					break;
				case 2:
					ddlProjectBind(2);
					break;
			}
		}
		#endregion
		
		#region 项目
		/// <summary>
		/// 选择项目联动主页面和项目其他页面
		/// </summary>
		private void ddlProject_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			string strUrlActiveX = "";
			// The selected type chooses the left frame's page; for example, type 2 with project 7
			// gives ParkingActiveX.aspx?nControlID=31&nProjectID=7.
			int nSelectType = int.Parse(ddlSelectType.SelectedItem.Value);
			switch(nSelectType)
			{
				case 1:
					strUrlActiveX = "../../Sales/ActiveX.aspx?nControlID=21&nProjectID=" + ddlProject.SelectedItem.Value;
					this.InitActiveFrame(strUrlActiveX);

					this.InitMianFrame();
					break;
				case 2:
					strUrlActiveX = "../../Sales/ParkingActiveX.aspx?nControlID=31&nProjectID=" + ddlProject.SelectedItem.Value;
					this.InitActiveFrame(strUrlActiveX);

					this.InitMianFrame();
					break;
			}


		}
		/// <summary>
		/// 绑定异动项目
		/// </summary>
		private void ddlProjectBind(int nSelectType)
		{
			int nCompanyID = int.Parse(txtCompanyID.Text);

			string[] Fields= {"nProjectID", "sProjectName"};
			string[] Keywords = {"nCompanyID"};
			// Each key value carries its comparison operator; for example, company 5 gives "=5" as
			// the condition on nCompanyID.
			string[] KeyValues = {"=" + nCompanyID.ToString()};
			
			RealtyProjectsDB lxRealtyProjectsDB = new RealtyProjectsDB();
			RealtyProjectsDetail[] lxRealtyProjectsDetailList= lxRealtyProjectsDB.GetRealtyProjectsInfo(Fields,Keywords,KeyValues);
          
			DataTable dataTable=ArraryToDataTable.rConvertArraryToDataTable(lxRealtyProjectsDetailList,typeof(CALDETEC.Common.Data.RealtyProjectsDetail));
			int nCounts=dataTable.Rows.Count;
			if(nCounts>0)
			{
				// After DataBind the first project is selected, so both frames are built for that
				// project.
				ddlProject.DataValueField="nProjectID";
				ddlProject.DataTextField="sProjectName";
				ddlProject.DataSource=dataTable;
				ddlProject.DataBind();
          
				string strUrlActiveX = "";
				switch(nSelectType)
				{
					case 1:
						strUrlActiveX = "../../Sales/ActiveX.aspx?nControlID=21&nProjectID=" + ddlProject.SelectedItem.Value;
						this.InitActiveFrame(strUrlActiveX);

						this.InitMianFrame();
						break;
					case 2:
						strUrlActiveX = "../../Sales/ParkingActiveX.aspx?nControlID=31&nProjectID=" + ddlProject.SelectedItem.Value;
						this.InitActiveFrame(strUrlActiveX);

						this.InitMianFrame();
						break;
				}
			}
			else
			{
				// With no projects, the list holds one placeholder with value -1 and is disabled,
				// and neither frame is rebuilt.
				ddlProject.Items.Clear();
				ddlProject.Items.Add("没有项目");
				ddlProject.Items[0].Value="-1";
				ddlProject.Enabled=false;
			}
		}
		
		#endregion

    
          #region Active控件
   
		/// <summary>
		/// 初始化左边frame
		/// </summary>
		private void InitActiveFrame(string strUrl)
		{
			
			// The value "0" clears the left frame; every caller shown passes a real URL instead.
			if(strUrl=="0")
				lblActiveFrame.Text="";
			else
			{
				string strFrame = "<IFRAME language='C#' id='ActiveFrame' "
				+	"style='BACKGROUND-COLOR: transparent' name='left' marginWidth='0' marginHeight='0' "
				+	"src='" + strUrl + "' "
				+	"frameBorder='0' width='100%' scrolling='no' height='100%' runat='server'></IFRAME>";
			
				lblActiveFrame.Text=strFrame;
			}
		}

		/// <summary>
		/// 初始化右边frame
		/// </summary>
		private void InitMianFrame()
		{
			// The main frame receives only the type, as nProductType, and not the project; for
			// example, type 1 gives BatchDataDeleteMain.aspx?nProductType=1.
			int nSelectType = int.Parse(ddlSelectType.SelectedItem.Value);

			string strFrame= "<IFRAME language='C#' id='MainFrame' style='BACKGROUND-COLOR: transparent' "
				+ "name='Main' marginWidth='0' marginHeight='0' src='BatchDataDeleteMain.aspx?nProductType=" + nSelectType.ToString() + "' "
				+ "frameBorder='0' width='100%' scrolling='no' height='100%' runat='server'></IFRAME>";
			
			lblMainFrame.Text=strFrame;
		}		
		#endregion

		private void ddlSelectType_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			int nSelectType = int.Parse(ddlSelectType.SelectedItem.Value);
			// Rebinds the project list for the new type, which also resets both frames to the
			// first project.
			this.frmPageInit(nSelectType);
		}
    
   
    
	}
}
