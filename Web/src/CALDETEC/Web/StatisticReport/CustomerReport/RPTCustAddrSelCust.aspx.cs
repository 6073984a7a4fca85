/*
 * Lets the user narrow a customer address report by project, opportunity phase, name, telephone,
 * spelling, identity number or first letter, and shows the report in an iframe that loads
 * RPTCustAddr.aspx. On the first request Page_Load picks the company ID and calls ListProject,
 * which fills the project list and then the phase list through ListAllPhaseID. Page_Load then
 * calls ibtQuery_Click once, so the report shows without a click. The query button and the 26
 * letter buttons build the same query string, pass each value through sQueryValue, and write the
 * iframe markup into lblAddress.
 */
using System;
using System.Data;
using System.Data.SqlClient;
 

using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using DataControls = Microsoft.Web.UI.WebControls ;
using CALDETEC.DataAccess ;
using CALDETEC.Common.Data ;
using CALDETEC.Common.Debug ;
using CALDETEC.Common ;				//通用函数，包括数据类型的转换函数ArraryToDataTable等
using CALDETEC.Web.Toolkit ;

namespace CALDETEC.Web.StatisticReport.CustomerReport
{
	/// <summary>
	/// RPTCustAddrSelCust 的摘要说明。
	/// </summary>
	public class RPTCustAddrSelCust : PageBase
	{
		// -----------页面定义的输出打印标量和模板编辑有关的--------------
		protected System.Web.UI.WebControls.Label lblCust1;
		protected System.Web.UI.WebControls.Label lblTotalAmount;
		protected System.Web.UI.WebControls.Label lblCust2;
		protected System.Web.UI.WebControls.Label lblCust3;
		protected System.Web.UI.WebControls.Label lblCurAmount;
		protected System.Web.UI.WebControls.Label lblCust4;
		protected System.Web.UI.WebControls.TextBox txtsActlst;			//主要是下面三个标量
		protected System.Web.UI.WebControls.TextBox txtnMarkingActivityID;
		protected System.Web.UI.WebControls.TextBox txtnFinishStatus;
		protected System.Web.UI.WebControls.TextBox txtsGroupSumUP;
		protected System.Web.UI.WebControls.TextBox txtsCustDescription;
		protected System.Web.UI.WebControls.TextBox txtsGroupDescription;
		protected System.Web.UI.WebControls.TextBox txtdtPlanFinishDate;
		protected System.Web.UI.WebControls.TextBox txtdtPlanBeginDate;
		protected System.Web.UI.WebControls.TextBox txtsCurNo;
		protected System.Web.UI.WebControls.TextBox txtReturnType;
		protected System.Web.UI.WebControls.TextBox txtsGroupName;
		// ------------------------------
		protected System.Web.UI.WebControls.TextBox txtsCustlst;

		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.DropDownList ddlProject;
		protected System.Web.UI.WebControls.Label lblCustName;
		protected System.Web.UI.WebControls.TextBox txtName;
		protected System.Web.UI.WebControls.Label lblSpell;
		protected System.Web.UI.WebControls.TextBox txtSpell;
		protected System.Web.UI.WebControls.Label lblTel;
		protected System.Web.UI.WebControls.TextBox txtTel;
		protected System.Web.UI.WebControls.Label lblIden;
		protected System.Web.UI.WebControls.TextBox txtIdentity;
		protected System.Web.UI.WebControls.Label lblPhase;
		protected System.Web.UI.WebControls.DropDownList ddlPhaseID;
		protected System.Web.UI.WebControls.ImageButton ibtQuery;
		protected System.Web.UI.WebControls.TextBox txtQryType;
		/// <summary>
		/// Carries the spelling filter that is sent to the report: a copy of txtSpell after a
		/// query, or "1SS" plus a letter after a letter button.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtSpell2;
		/// <summary>
		/// All 26 letter buttons share the ibtA_Click handler, which reads the letter from the
		/// clicked button's ID.
		/// </summary>
		protected System.Web.UI.WebControls.ImageButton ibtA;
		protected System.Web.UI.WebControls.ImageButton ibtB;
		protected System.Web.UI.WebControls.ImageButton ibtC;
		protected System.Web.UI.WebControls.ImageButton ibtD;
		protected System.Web.UI.WebControls.ImageButton ibtE;
		protected System.Web.UI.WebControls.ImageButton ibtF;
		protected System.Web.UI.WebControls.ImageButton ibtG;
		protected System.Web.UI.WebControls.ImageButton ibtH;
		protected System.Web.UI.WebControls.ImageButton ibtI;
		protected System.Web.UI.WebControls.ImageButton ibtJ;
		protected System.Web.UI.WebControls.ImageButton ibtK;
		protected System.Web.UI.WebControls.ImageButton ibtL;
		protected System.Web.UI.WebControls.ImageButton ibtM;
		protected System.Web.UI.WebControls.ImageButton ibtN;
		protected System.Web.UI.WebControls.ImageButton ibtO;
		protected System.Web.UI.WebControls.ImageButton ibtP;
		protected System.Web.UI.WebControls.ImageButton ibtQ;
		protected System.Web.UI.WebControls.ImageButton ibtR;
		protected System.Web.UI.WebControls.ImageButton ibtS;
		protected System.Web.UI.WebControls.ImageButton ibtT;
		protected System.Web.UI.WebControls.ImageButton ibtU;
		protected System.Web.UI.WebControls.ImageButton ibtV;
		protected System.Web.UI.WebControls.ImageButton ibtW;
		protected System.Web.UI.WebControls.ImageButton ibtX;
		protected System.Web.UI.WebControls.ImageButton ibtY;
		protected System.Web.UI.WebControls.ImageButton ibtZ;
		protected System.Web.UI.WebControls.TextBox txtnCurCompanyID;
		protected System.Web.UI.WebControls.TextBox txtnProjectID;
		protected System.Web.UI.WebControls.ListBox lstCust;
		protected System.Web.UI.WebControls.TextBox txtnCurCustID;
		protected System.Web.UI.WebControls.TextBox txtnPageType;
		protected System.Web.UI.WebControls.TextBox txtnTemplateID;
		protected System.Web.UI.WebControls.TextBox txtnCurUserID;
		protected System.Web.UI.WebControls.TextBox txtnCurProjectID;
		protected System.Web.UI.WebControls.TextBox txtnGroupID;
		protected System.Web.UI.WebControls.TextBox txtsName;
		protected System.Web.UI.WebControls.TextBox txtsTelphone;
		protected System.Web.UI.WebControls.TextBox txtsSpell;
		protected System.Web.UI.WebControls.TextBox txtsOperator;
		protected System.Web.UI.WebControls.TextBox txtPhaseName;
		protected System.Web.UI.WebControls.TextBox txtsIdenID;

		protected System.Web.UI.WebControls.Label lblAddress;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if(!this.Page.IsPostBack)
			{
				// A nCompanyID found in the request parameters takes the place of the company from
				// nGetCompanyID.
				if(Request.Params["nCompanyID"]!=null)
					txtnCurCompanyID.Text=Request.Params["nCompanyID"].ToString();
				else
					txtnCurCompanyID.Text=nGetCompanyID().ToString();		//该函数位于PageBase.cs定义

				// This must run before ibtQuery_Click, because that handler returns at once while
				// ddlProject is empty.
				ListProject(txtnCurCompanyID.Text);

				// The handler never reads sender or e, so passing nulls here is enough to build
				// the first report.
				ibtQuery_Click(null,null);

			}
		}

		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			base.OnInit(e);  CALDETEC_PageInit(this);
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.ddlProject.SelectedIndexChanged += new System.EventHandler(this.ddlProject_SelectedIndexChanged);
			this.ibtQuery.Click += new System.Web.UI.ImageClickEventHandler(this.ibtQuery_Click);
			this.ibtA.Click += new System.Web.UI.ImageClickEventHandler(this.ibtA_Click);
			this.ibtB.Click += new System.Web.UI.ImageClickEventHandler(this.ibtA_Click);
			this.ibtC.Click += new System.Web.UI.ImageClickEventHandler(this.ibtA_Click);
			this.ibtD.Click += new System.Web.UI.ImageClickEventHandler(this.ibtA_Click);
			this.ibtE.Click += new System.Web.UI.ImageClickEventHandler(this.ibtA_Click);
			this.ibtF.Click += new System.Web.UI.ImageClickEventHandler(this.ibtA_Click);
			this.ibtG.Click += new System.Web.UI.ImageClickEventHandler(this.ibtA_Click);
			this.ibtH.Click += new System.Web.UI.ImageClickEventHandler(this.ibtA_Click);
			this.ibtI.Click += new System.Web.UI.ImageClickEventHandler(this.ibtA_Click);
			this.ibtJ.Click += new System.Web.UI.ImageClickEventHandler(this.ibtA_Click);
			this.ibtK.Click += new System.Web.UI.ImageClickEventHandler(this.ibtA_Click);
			this.ibtL.Click += new System.Web.UI.ImageClickEventHandler(this.ibtA_Click);
			this.ibtM.Click += new System.Web.UI.ImageClickEventHandler(this.ibtA_Click);
			this.ibtN.Click += new System.Web.UI.ImageClickEventHandler(this.ibtA_Click);
			this.ibtO.Click += new System.Web.UI.ImageClickEventHandler(this.ibtA_Click);
			this.ibtP.Click += new System.Web.UI.ImageClickEventHandler(this.ibtA_Click);
			this.ibtQ.Click += new System.Web.UI.ImageClickEventHandler(this.ibtA_Click);
			this.ibtR.Click += new System.Web.UI.ImageClickEventHandler(this.ibtA_Click);
			this.ibtS.Click += new System.Web.UI.ImageClickEventHandler(this.ibtA_Click);
			this.ibtT.Click += new System.Web.UI.ImageClickEventHandler(this.ibtA_Click);
			this.ibtU.Click += new System.Web.UI.ImageClickEventHandler(this.ibtA_Click);
			this.ibtV.Click += new System.Web.UI.ImageClickEventHandler(this.ibtA_Click);
			this.ibtW.Click += new System.Web.UI.ImageClickEventHandler(this.ibtA_Click);
			this.ibtX.Click += new System.Web.UI.ImageClickEventHandler(this.ibtA_Click);
			this.ibtY.Click += new System.Web.UI.ImageClickEventHandler(this.ibtA_Click);
			this.ibtZ.Click += new System.Web.UI.ImageClickEventHandler(this.ibtA_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		/// <summary>
		/// Loads the company's projects into ddlProject as name/ID items, selects the last one and
		/// lists that project's phases.
		/// </summary>
		private void ListProject(string sCompanyID)
		{
			string[] saRptItem,saRptCondItem,saRptCond;
			saRptItem=new string[2];
			saRptCondItem=new string[1];
			saRptCond=new string[1];

			// A company ID that is not an integer is replaced by "0", so the condition stays
			// numeric: "abc" gives " = 0".
			if(!new CheckData().IfStrToInt(sCompanyID))sCompanyID="0";
			
			saRptItem[0]="nProjectID";saRptItem[1]="sProjectName";
			// Condition columns and condition texts pair up by index, so nCompanyID goes with a
			// text such as " = 5".
			saRptCondItem[0]="nCompanyID"; saRptCond[0]=" = "+sCompanyID;
			
			TraceDebug.nWriteLog(0,"团队:项目间调度:界面层","InitProject",saRptItem);
			TraceDebug.nWriteLog(0,"团队:项目间调度:界面层","InitProject",saRptCondItem);
			TraceDebug.nWriteLog(0,"团队:项目间调度:界面层","InitProject",saRptCond);

			RealtyProjectsDB oProjects=new RealtyProjectsDB();
			RealtyProjectsDetail[] arrProjects=oProjects.GetRealtyProjectsInfo(saRptItem,saRptCondItem,saRptCond);			//项目信息

			TraceDebug.nWriteLog(0,"团队:项目间调度:界面层","InitProject",arrProjects,typeof(RealtyProjectsDetail));

			// Items are appended, not replaced; Page_Load calls this only on the first request. A
			// null or empty result adds nothing.
			if(arrProjects!=null && arrProjects.Length>0) 
			{
				for(int i=0;i<arrProjects.Length;i++)
					ddlProject.Items.Add(new ListItem(arrProjects[i].sProjectName,arrProjects[i].nProjectID.ToString()));
			}

			if(ddlProject.Items.Count>0) 
			{
				// With three projects, index 2 is selected, and its phases are listed next.
				ddlProject.SelectedIndex=ddlProject.Items.Count-1;			//默认为最后一个
				
				if(ddlProject.Items.Count>0 && new CheckData().IfStrToInt(ddlProject.SelectedItem.Value))
					ListAllPhaseID(int.Parse(ddlProject.SelectedItem.Value));

			}
		}
		
		private void ddlProject_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(ddlProject.Items.Count>0 && new CheckData().IfStrToInt(ddlProject.SelectedItem.Value))
				ListAllPhaseID(int.Parse(ddlProject.SelectedItem.Value));
		
		}


		/// <summary>
		/// Fills ddlPhaseID with the project's opportunity phases, converted to a DataTable, and
		/// puts an "all phases" item with the value "-1" at the top.
		/// </summary>
		private void ListAllPhaseID(int nProjectID)
		{
			string[] saRptItem,saRptCondItem,saRptCond;
			saRptItem=new string[3];
			saRptCondItem=new string[1];
			saRptCond=new string[1];
			
			saRptItem[0]="nOpportunityPhaseID";saRptItem[1]="sPhaseName";saRptItem[2]="dlPhaseRate";
			// The condition text carries its own operator: project 12 gives "=12".
			saRptCondItem[0]="nProjectID"; saRptCond[0]="="+nProjectID.ToString();

			TraceDebug.nWriteLog(0,"团队:项目间调度:界面层","ListAllPhaseID",saRptItem);
			TraceDebug.nWriteLog(0,"团队:项目间调度:界面层","ListAllPhaseID",saRptCondItem);
			TraceDebug.nWriteLog(0,"团队:项目间调度:界面层","ListAllPhaseID",saRptCond);

			OpportunityPhasesDB oPhasesDB = new OpportunityPhasesDB();
			OpportunityPhasesDetail[] arrPhases=oPhasesDB.GetOpportunityPhasesInfo(saRptItem,saRptCondItem,saRptCond);			//意向级别信息列表

			TraceDebug.nWriteLog(0,"团队:项目间调度:界面层","ListAllPhaseID",arrPhases,typeof(OpportunityPhasesDetail));

			DataTable dtbTemp=ArraryToDataTable.rConvertArraryToDataTable(arrPhases,typeof(OpportunityPhasesDetail));

			ddlPhaseID.DataSource=dtbTemp;
			ddlPhaseID.DataBind();
			// The "-1" value means no phase filter; ibtQuery_Click checks for it and then sends an
			// empty phase name.
			ddlPhaseID.Items.Insert(0,new ListItem("==选择所有==","-1"));
			// Clearing the selection and then setting index 0 leaves the inserted "all" item
			// selected after the bind.
			ddlPhaseID.SelectedIndex=-1;
			ddlPhaseID.SelectedIndex=0;
		}

		/// <summary>
		/// Filters by a first letter and clears the template and page type fields as the query
		/// button does. The typed spelling is ignored and no phase name is sent, but the name,
		/// telephone, identity and project filters still apply.
		/// </summary>
		private void ibtA_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			txtnTemplateID.Text="";						//系统模板方式
			txtnPageType.Text="0";

			string sTemp;
			sTemp=((System.Web.UI.WebControls.ImageButton)sender).ID.ToString();
			// The letter is the fourth character of the button ID: ibtK gives "K", so txtSpell2
			// becomes "1SSK".
			txtSpell2.Text="1SS"+sTemp.Substring(3,1);

			string sOperatorID=nGetUserID().ToString();
			string sName=txtName.Text.Trim();
			string sTelphone=txtTel.Text.Trim();
			string sSpell=txtSpell2.Text.Trim();
			string sIdenID=txtIdentity.Text.Trim();
			string sPhaseName="";
			string sProjectID=ddlProject.SelectedItem.Value;
			string sRoleID=nGetRoleID().ToString();
			this.lblAddress.Text=@"<IFRAME id='Addr' name='CustAddr' align='top'  frameBorder='no' width='100%' scrolling='auto' height='100%' src='RPTCustAddr.aspx?nFirstLoad=2&sOperatorID="+sQueryValue(sOperatorID)+"&sName="+sQueryValue(sName)+"&sTelphone="+sQueryValue(sTelphone)+"&sSpell="+sQueryValue(sSpell)+"&sIdenID="+sQueryValue(sIdenID)+"&sPhaseName="+sQueryValue(sPhaseName)+"&sProjectID="+sQueryValue(sProjectID)+"&sRoleID="+sQueryValue(sRoleID)+"'></IFRAME>";

		
		}

		/// <summary>
		/// Prepares one value for the iframe's query string: null becomes an empty string, and
		/// anything else is URL-encoded.
		/// </summary>
		private string sQueryValue(string sValue)
		{
			if(sValue==null)return "";
			// The src attribute is quoted with apostrophes and UrlEncode leaves them as they are,
			// so each one becomes %27: "O'Neil" is sent as "O%27Neil".
			return Server.UrlEncode(sValue).Replace("'","%27");
		}

		/// <summary>
		/// Builds the report iframe from the typed filters, the selected project and the selected
		/// phase. It does nothing when there are no projects.
		/// </summary>
		private void ibtQuery_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			if(ddlProject.Items.Count==0 || ddlProject.SelectedItem==null)return;		//没有项目数据

			txtnTemplateID.Text="";						//系统模板方式
			txtnPageType.Text="0";

			// The typed spelling goes through txtSpell2, the same field the letter buttons fill,
			// so the report reads one spelling field either way.
			txtSpell2.Text=txtSpell.Text;

			string sOperatorID=nGetUserID().ToString();
			string sName=txtName.Text.Trim();
			string sTelphone=txtTel.Text.Trim();
			string sSpell=txtSpell2.Text.Trim();
			string sIdenID=txtIdentity.Text.Trim();
			string sPhaseName="";
			string sProjectID=ddlProject.SelectedItem.Value;
			string sRoleID=nGetRoleID().ToString();
			// A real phase is sent by its displayed name, not its ID; the "all" item sends an
			// empty name.
			if(this.ddlPhaseID.SelectedItem.Value!="-1")
				sPhaseName=this.ddlPhaseID.SelectedItem.Text;
			this.lblAddress.Text=@"<IFRAME id='Addr' name='CustAddr' align='top'  frameBorder='no' width='100%' scrolling='auto' height='100%' src='RPTCustAddr.aspx?nFirstLoad=2&sOperatorID="+sQueryValue(sOperatorID)+"&sName="+sQueryValue(sName)+"&sTelphone="+sQueryValue(sTelphone)+"&sSpell="+sQueryValue(sSpell)+"&sIdenID="+sQueryValue(sIdenID)+"&sPhaseName="+sQueryValue(sPhaseName)+"&sProjectID="+sQueryValue(sProjectID)+"&sRoleID="+sQueryValue(sRoleID)+"'></IFRAME>";
		}
	}
}
