/*
 * A Web Forms page that shows one stored customer query template as a filled-in form. It fills
 * text boxes, a drop-down, groups of check boxes and groups of radio buttons from the template's
 * saved values (template 1, project 8) and from lists kept in the runtime-parameter store. The
 * habit check lists are built in OnInit on every request. On the first request, Load fills the
 * customer fields, the family-structure radio groups, the ten purchase-preference check lists and
 * the phase drop-down; on a postback, Load rebuilds only the family-structure table. Button2 then
 * walks both dynamic tables to collect what was ticked. Most data errors are written to TraceDebug
 * and swallowed, so parts of the form can stay empty without an error page.
 */
using System;
using System.Data;
using System.Web.UI;
using System.Web.UI.WebControls;
using CALDETEC.Common;
using CALDETEC.Common.Data;
using CALDETEC.Common.Debug;
using CALDETEC.DataAccess;
using CALDETEC.BusinessRules;

namespace CALDETEC.Web.PublicPage
{
	/// <summary>
	/// Code-behind for the template page; all state it shares between methods is the fixed template
	/// and project numbers, the two lookup arrays and the dynamic tables tabHabitArea and
	/// tabFamilyStructure.
	/// </summary>
	public class CustomerQueryTemplate : System.Web.UI.Page
	{
		/// <summary>
		/// The protected control fields from here on are matched by ID to server controls declared
		/// in the page markup, so renaming one means renaming the markup control as well.
		/// </summary>
		protected System.Web.UI.WebControls.Label lblHabit;
		protected System.Web.UI.WebControls.TextBox txtnCompanyID;
		protected System.Web.UI.WebControls.TextBox txtnProjectID;
		protected System.Web.UI.WebControls.TextBox txtnCustomerID;
		protected System.Web.UI.WebControls.Table tabHabitArea;
		protected System.Web.UI.WebControls.Panel pnlHabit;
		protected System.Web.UI.WebControls.Panel Panel1;
		protected System.Web.UI.WebControls.Panel Panel2;
		protected System.Web.UI.WebControls.Panel Panel3;
		protected System.Web.UI.WebControls.Panel Panel4;
		protected System.Web.UI.HtmlControls.HtmlGenericControl Div1;
		protected System.Web.UI.WebControls.Label lblTest;
		protected System.Web.UI.WebControls.TextBox txtSaveStatus;
		protected System.Web.UI.WebControls.TextBox Textbox3;
		protected System.Web.UI.WebControls.TextBox Textbox2;
		protected System.Web.UI.WebControls.TextBox Textbox1;
		protected System.Web.UI.WebControls.Label lblFamilyStructure;
		protected System.Web.UI.WebControls.Table tabFamilyStructure;
		protected System.Web.UI.WebControls.Label lblMarriage;
		protected System.Web.UI.WebControls.TextBox txtsMarriage;
		protected System.Web.UI.WebControls.Label lblFamilyMonthIncome;
		protected System.Web.UI.WebControls.DropDownList ddlFamilyMonthIncome;
		protected System.Web.UI.WebControls.Label lblLifeAddress;
		protected System.Web.UI.WebControls.TextBox txtsLifeAddress;
		protected System.Web.UI.WebControls.Label lblCurrentLivingStatus;
		protected System.Web.UI.WebControls.TextBox txtsCurrentLivingStatus;
		protected System.Web.UI.WebControls.TextBox txtsRemark;
		protected System.Web.UI.WebControls.Label lblRemark;
		protected System.Web.UI.WebControls.RangeValidator rgvSignDate;
		protected System.Web.UI.WebControls.TextBox txtSignDate;
		protected System.Web.UI.WebControls.Label lblSignDate;
		protected System.Web.UI.WebControls.CheckBoxList chlTotalPrice;
		protected System.Web.UI.WebControls.Label lblTotalPrice;
		protected System.Web.UI.WebControls.CheckBoxList chlPrice;
		protected System.Web.UI.WebControls.Label lblPrice;
		protected System.Web.UI.WebControls.CheckBoxList chlPaymentTemplete;
		protected System.Web.UI.WebControls.Label LlblPaymentTemplete;
		protected System.Web.UI.WebControls.CheckBoxList chlPurpose;
		protected System.Web.UI.WebControls.Label lblPurpose;
		protected System.Web.UI.WebControls.CheckBoxList chlLikeFloor;
		protected System.Web.UI.WebControls.Label lblLikeFloor;
		protected System.Web.UI.WebControls.CheckBoxList chlEquipment;
		protected System.Web.UI.WebControls.Label lblEquipment;
		protected System.Web.UI.WebControls.CheckBoxList chlBuildArea;
		protected System.Web.UI.WebControls.Label lblBuildArea;
		protected System.Web.UI.WebControls.CheckBoxList chlStructure;
		protected System.Web.UI.WebControls.Label lblStructure;
		protected System.Web.UI.WebControls.CheckBoxList chlFaceTo;
		protected System.Web.UI.WebControls.Label lblFace;
		protected System.Web.UI.WebControls.CheckBoxList chlHouseType;
		protected System.Web.UI.WebControls.Label lblHouseType;
		protected System.Web.UI.WebControls.Label lblProjectName;
		protected System.Web.UI.WebControls.Label lblProject;
		protected System.Web.UI.WebControls.TextBox txtnLikeID;
		protected System.Web.UI.WebControls.TextBox Textbox4;
		protected System.Web.UI.WebControls.TextBox Textbox5;
		protected System.Web.UI.WebControls.TextBox Textbox6;
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.TextBox txtnSalary;
		protected System.Web.UI.WebControls.Label lblSalary;
		protected System.Web.UI.WebControls.TextBox txtsSpeciality;
		protected System.Web.UI.WebControls.Label lblSpeciality;
		protected System.Web.UI.WebControls.TextBox txtsHeadShip;
		protected System.Web.UI.WebControls.Label lblDuty;
		protected System.Web.UI.WebControls.TextBox txtWorkShopName;
		protected System.Web.UI.WebControls.Label lblWorkShopName;
		protected System.Web.UI.WebControls.TextBox txtsProfession;
		protected System.Web.UI.WebControls.Label lblProfession;
		protected System.Web.UI.WebControls.TextBox txtsGraduatedFrom;
		protected System.Web.UI.WebControls.Label lblShcool;
		protected System.Web.UI.WebControls.TextBox Textbox7;
		protected System.Web.UI.WebControls.TextBox Textbox8;
		protected System.Web.UI.WebControls.TextBox Textbox9;
		protected System.Web.UI.WebControls.TextBox Textbox10;
		protected System.Web.UI.WebControls.TextBox txtsFeedbackMind;
		protected System.Web.UI.WebControls.Label lblsFeedbackMind;
		protected System.Web.UI.WebControls.DropDownList ddlPhaseID2;
		protected System.Web.UI.WebControls.Label lblnPhaseStatus;
		protected System.Web.UI.WebControls.RangeValidator rgvSubjectiveRate;
		protected System.Web.UI.WebControls.ValidationSummary vdsOpportunityInfo;
		protected System.Web.UI.WebControls.TextBox txtdlSubjectiveRate;
		protected System.Web.UI.WebControls.Label lbldlSubjectiveRate;
		protected System.Web.UI.WebControls.TextBox Textbox11;
		protected System.Web.UI.WebControls.TextBox Textbox12;
		protected System.Web.UI.WebControls.TextBox Textbox13;
		protected System.Web.UI.WebControls.Panel pnlOpportunityaInfo;
		/// <summary>
		/// Every template lookup below uses this fixed value: customer fields, preference
		/// structure, habit selections and family-structure selections. Every visitor therefore
		/// sees the same template's choices.
		/// </summary>
		private int nTemplateID = 1;
		/// <summary>
		/// GetPhurchaseChoice reads this field to show the project name; ListAllPhaseID is called
		/// with the same number and also writes it directly into its own query condition.
		/// </summary>
		private int nProjectID = 8;
		/// <summary>
		/// Five rows, each pairing a template section caption with the table or view that holds
		/// that section's data; two captions map to the same view.
		/// </summary>
		private string[,] sTableDic = new string[5, 2] {	// 模板表名对应表
			{"客户基本信息", "vw_CustomerInfo"}, 
			{"家庭结构", "FaminlyStructure"}, 
			{"户型结构", "CustomerLikes"}, 
			{"职业信息", "vw_CustomerInfo"}, 
			{"项目认知", "CustomerOpportunityPhase"}};
		protected System.Web.UI.WebControls.Panel Panel5;
		protected System.Web.UI.WebControls.Button Button1;
		protected System.Web.UI.WebControls.Button Button2;
		protected System.Web.UI.WebControls.DataGrid DataGrid1;
		/// <summary>
		/// Twelve rows, one per purchase-preference input, with the caption in the first column and
		/// an empty second column meant for the input category.
		/// </summary>
		private string[,] sStructureDic = new string[12, 2]{	// 字段名对应表（包括输入项类别）
			{"意向户型", ""},
			{"朝 向", ""}, 
			{"建筑结构", ""}, 
			{"意向建筑面积", ""}, 
			{"配套设施", ""}, 
			{"意向楼层", ""}, 
			{"购房目的", ""}, 
			{"付款方式", ""}, 
			{"单价", ""}, 
			{"总价", ""}, 
			{"登记时间", ""}, 
			{"备注", ""}};	

		/// <summary>
		/// Runs after OnInit has already built the habit check lists, so at this point only the
		/// other parts of the form still need filling.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			// Data-bound lists keep their items through view state, so they are bound only on the
			// first request; binding them again on a postback would replace the items and drop the
			// choices the user just posted.
			if(!IsPostBack)
			{
				// DataRefresh also builds the family-structure table, which is why the postback
				// branch below calls FamilyStructureInit on its own.
				DataRefresh();
				// Binds the ten preference check lists and then ticks the template's stored
				// choices; see GetPhurchaseChoice for why binding must come before ticking.
				GetPhurchaseChoice();
				ListAllPhaseID(8);
			}
			else
			{
				// Only the family-structure table is rebuilt here, so that its radio lists exist
				// again before Button2_Click reads them. The habit table is rebuilt in OnInit on
				// every request, and the bound lists come back from view state.
				FamilyStructureInit();
			}
		}


		/// <summary>
		/// The order matters: InitializeComponent wires the Load and Button2 handlers first,
		/// base.OnInit raises Init, and then the habit check lists are created. Because they are
		/// created during Init, they are in the tree before view state and post data are loaded, so
		/// their ticked state is restored on postback.
		/// </summary>
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			base.OnInit(e);
			// Runs on every request, first load and postback alike, so the habit table is always
			// rebuilt with the same control IDs.
			GetAndSetParameter();
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.Button2.Click += new System.EventHandler(this.Button2_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		}

		/// <summary>
		/// Only forwards to InitChekbox; it exists as the single hook that OnInit calls.
		/// </summary>
		void GetAndSetParameter()
		{
			InitChekbox();	// 初始化客户行为复选框（从RunTimeParameter中）
		}


		// 取客户行为分类（从RunTimeParameter表的sParameterName='HabitID'取结果）
		public void InitChekbox()
		{
			// These three columns must match the names that DisplayHabbit and ChkInit read from
			// the converted table: nID, sParameterValue and sParameterGroup.
			string[] FieldsName = {"nID","sParameterValue","sParameterGroup"};				
			// This array carries the condition column, not a table; with ConditionsInfo it forms
			// the filter sParameterName='HabitID'.
			string[] TablesName = {"sParameterName"}; // from
			string[] ConditionsInfo = {"='HabitID'"}; // where
			try
			{   
				// .1调用企业级的构件，实现列表方法
				RunTimeParameterDB rpDB = new RunTimeParameterDB();							
				// Fetches every habit option with its group name; this one list drives both the
				// group headers and the items of each check list.
				RunTimeParameterDetail[] detail =rpDB.GetRunTimeParameterInfo(FieldsName,TablesName,ConditionsInfo) ;
				TraceDebug.nWriteLog(0,"客户信息(客户行为页面层)","CustomerAction/InitChekbox()初始化户行为",detail,typeof(RunTimeParameterDetail));
				// When the query returns null, no habit rows are added at all; the only trace is
				// the log entry written just above.
				if(detail!=null)
				{
					// Converts the detail array into a DataTable so that rows can be read by
					// column name further down.
					DataTable myTable=ArraryToDataTable.rConvertArraryToDataTable(detail,typeof(RunTimeParameterDetail));
					DisplayHabbit(myTable);				
			
				}																		
			}																															       										
				// 返回意向类型的数据错误！
			catch
			{
				// Any exception thrown here or inside DisplayHabbit lands in this catch, including
				// an int.Parse failure on the customer ID. Rows already added to tabHabitArea stay
				// in place, so the table can be partly built.
				TraceDebug.nWriteLog(0,"客户信息(客户行为页面层)","CustomerAction/InitChekbox()初始化户行为","取数据操作错误！");				
			}
		}

		// 客户行为
		private void DisplayHabbit(DataTable myTable)
		{
			// 加载Layout（客户行为）数据
			int nCustomerID = int.Parse(txtnCustomerID.Text);
			string[] FieldsName = {"nID","nHabitID","sHabitName"};				
			string[] TablesName = {"nCustomerID"}; // from
			// The condition string is built from the parsed integer, so it contains only a number.
			// An empty or non-numeric customer-ID text box makes int.Parse throw before any query
			// runs, and InitChekbox's catch logs the failure.
			string[] ConditionsInfo = {"="+nCustomerID}; // where	
			TraceDebug.nWriteLog(0,"客户信息(客户行为页面层)","CustomerAction/InitChekbox()取客户行为资料","条件：nCustomerID="+nCustomerID);
			try
			{   
				// .1调用企业级的构件，实现列表方法
				CustomerHabitDB CustomerHabit = new CustomerHabitDB();							
				// This customer query result is converted and null-checked, but the ticks placed
				// below come from the template's stored IDs, not from this customer's rows.
				CustomerHabitDetail[] detail = CustomerHabit.GetCustomerHabitInfo(FieldsName,TablesName,ConditionsInfo) ;
				TraceDebug.nWriteLog(0,"客户信息(客户行为页面层)","CustomerAction/InitChekbox()取客户行为资料",detail,typeof(CustomerHabitDetail));
				DataTable CustomerHabitTable=new DataTable();		
				CustomerHabitTable = ArraryToDataTable.rConvertArraryToDataTable(detail,typeof(CustomerHabitDetail));				
				// A null detail is only logged here; the loop still runs because it depends on
				// myTable, not on this result.
				if(detail==null)TraceDebug.nWriteLog(3,"客户信息（客户行为页面层）","GetCustomerHabitInfo","取客户行为资料数据错误:返回Detail为空！");
					// i numbers the groups from 1 so that each check list gets its own control ID.
					int i=1,nID,nRow=1;
					// val starts as "None" so that the first row always counts as a new group. For
					// groups A, A, B this gives two header rows and two lists, chkHabbit1 for A
					// and chkHabbit2 for B. For A, B, A it gives a third list, chkHabbit3, which
					// again holds every A item, because ChkInit scans the whole table.
					string val="None",sParameterValue;
					string tparameterGroup;
					CheckBoxList chk;
					foreach(DataRow dr in myTable.Rows)
					{	             
						// A non-integer nID makes int.Parse throw, and the outer catch logs it.
						nID=int.Parse(dr["nID"].ToString());
						sParameterValue=dr["sParameterValue"].ToString();	
						tparameterGroup=dr["sParameterGroup"].ToString();
						// A new header and list are made only when the group differs from the
						// previous row's group, so the group order is exactly the row order
						// returned by the query.
						if (val!=tparameterGroup )
						{						
							TableRow myTr=new TableRow();
							TableCell myTd =new TableCell();
							// The header cell shows the group name followed by a fixed suffix, in
							// a row of its own above that group's check list.
							myTd.Controls.Add(new LiteralControl(tparameterGroup+"组"));
							myTr.Cells.Add(myTd);
							tabHabitArea.Rows.Add(myTr);
							
							myTr=new TableRow();
							myTd =new TableCell();
							// 取模板中选中的客户行为
							int[] CheckIDs = new QueryTemplateItemDB().GetTemplateValueIDArray(nTemplateID,"CustomerHabit");
							// A null result becomes an empty array, so ChkInit's inner loop runs
							// zero times and nothing is ticked.
							if (CheckIDs == null) CheckIDs = new int[0];
							chk=ChkInit(myTable,tparameterGroup,i,CheckIDs);
							myTd.Controls.Add(chk);
							myTr.Cells.Add(myTd);	
							tabHabitArea.Rows.Add(myTr);	
							
							val=tparameterGroup;
							i++;
						}																																						
					}					
			}
			// 返回意向类型的数据错误！
			catch
			{
				TraceDebug.nWriteLog(3,"客户信息（客户行为页面层）","GetCustomerHabitInfo","取客户行为资料数据库操作错误:！");
			}			
		}	
	
		// 用于初始化
		// CheckIDs 为选中的意向情况记录
		private CheckBoxList ChkInit(DataTable myTable,String ParameterGroup,int OrderNo,int[] CheckIDs)
		{					
			// 动态创建复选框：客户行为
			CheckBoxList chk = new CheckBoxList();	
			// The ID comes from OrderNo, so OrderNo 2 gives "chkHabbit2". Because the lists are
			// built in the same order on every request, each list gets the same ID again, which
			// lets its posted ticks be matched back to it.
			chk.ID = "chkHabbit"+OrderNo.ToString(); // 复选框ID
			chk.RepeatDirection = RepeatDirection.Horizontal;
			// With a horizontal layout and six columns, items fill each row left to right, six to
			// a row; eight items give one row of six and one row of two.
			chk.RepeatColumns = 6;																						
			// Every row of the table is scanned, not only the current group's run of rows, so a
			// list holds all items of its group whatever the row order.
			for (int i=0; i<myTable.Rows.Count; i++)
			{			
				ListItem li = new ListItem();
				DataRow tmpDr;
				tmpDr = myTable.Rows[i];
				if (ParameterGroup==tmpDr["sParameterGroup"].ToString())
				{
					li.Value =tmpDr["nID"].ToString();
					string val=tmpDr["nID"].ToString();
					li.Text=tmpDr["sParameterValue"].ToString();
					// The match is made on strings: with CheckIDs {4, 9}, the item whose nID is
					// "9" is ticked. A repeated ID just sets Selected to true again.
					for (int j=0;j<CheckIDs.Length;j++)
						if (val==CheckIDs[j].ToString())               
							li.Selected=true;							
					chk.Items.Add(li);
				}
			}
			return chk;				
		}


		/// <summary>
		/// Unlike InitChekbox there is no try block here, so any exception from the query or the
		/// conversion goes up to the caller, Page_Load or DataRefresh.
		/// </summary>
		private void FamilyStructureInit()
		{
			string[] FieldsName = {"nID","sParameterValue","sParameterGroup"};				
			string[] TablesName = {"sParameterName"}; // from
			// Uses the same filter pattern as the habit query, selecting parameters named
			// FamilyStructureID.
			string[] ConditionsInfo = {"='FamilyStructureID'"}; // where			
			TraceDebug.nWriteLog(0,"客户信息(客户家庭结构页面层)","FamilyStructureInit()参数表中取出家庭结构数据","$$$$$$$$$$$$$$$$$$$$$$$$$$$$$$Start");
				
			// .1调用企业级的构件，实现列表方法
			RunTimeParameterDB rpDB = new RunTimeParameterDB();							
			RunTimeParameterDetail[] detail =rpDB.GetRunTimeParameterInfo(FieldsName,TablesName,ConditionsInfo) ;
			TraceDebug.nWriteLog(0,"客户信息(客户家庭结构页面层)","FamilyStructureInit()初始化家庭结构数据",detail,typeof(RunTimeParameterDetail));
			// A null result leaves tabFamilyStructure empty, and nothing is logged apart from the
			// trace entry above.
			if(detail!=null)
			{
				DataTable myTable=ArraryToDataTable.rConvertArraryToDataTable(detail,typeof(RunTimeParameterDetail));
				
				DisplayFamilyStructure(myTable);
			}
		}
	
		// 客户家庭结构
		private void DisplayFamilyStructure(DataTable myTable)
		{
			//加载Layout（客户家庭结构数据）
			int nCustomerID = int.Parse(txtnCustomerID.Text);
			string[] FieldsName = {"nFamilyStructureID","sFamilyStructureName"};				
			string[] TablesName = {"nCustomerID"}; // from
			// As in DisplayHabbit, an empty or non-numeric customer ID makes int.Parse throw. Here
			// it is outside any try, so the exception reaches Page_Load.
			string[] ConditionsInfo = {"="+nCustomerID}; // where						
			TraceDebug.nWriteLog(0,"客户信息(客户家庭结构页面层)","CustomerAction/GetFamilyStructureInfo()取客户家庭结构","条件：nCustomerID="+nCustomerID);
			FamilyStructureDB familyStructureDB = new FamilyStructureDB();										
			FamilyStructureDetail[] detail = familyStructureDB.GetFamilyStructureInfo(FieldsName,TablesName,ConditionsInfo) ;
			TraceDebug.nWriteLog(0,"客户信息(客户家庭结构页面层)","CustomerAction/GetFamilyStructureInfo()取客户家庭结构返回值：",detail,typeof(FamilyStructureDetail));
			
			// If the conversion fails, only a log entry is written; the radio groups below are
			// built from myTable either way.
			DataTable CustomerFamilyStructureTable=new DataTable();
			if(detail!=null)
			{				
				try
				{
					CustomerFamilyStructureTable=ArraryToDataTable.rConvertArraryToDataTable(detail,typeof(FamilyStructureDetail));
				}
				catch
				{
					TraceDebug.nWriteLog(3,"客户信息（客户家庭结构页面层）","rConvertArraryToDataTable(","客户家庭结构数据转换错误！");
				}				
				
			}
			else TraceDebug.nWriteLog(3,"客户信息（客户家庭结构页面层）","GetFamilyStructureInfo","取客户家庭结构数据错误:返回Detail为空！");

			// 动态创建单选框组：家庭结构
			int i=1;
			int nID;			
			string val="None";	// 用于触发排序键值的变更	
			string sParameterValue;
			string tparameterGroup;
			RadioButtonList rbl;
			// Groups are detected just as in DisplayHabbit, but each group gets a single row: a
			// borderless caption cell followed by a cell holding that group's radio list.
			foreach(DataRow dr in myTable.Rows)
			{	             
				nID=int.Parse(dr["nID"].ToString());
				sParameterValue=dr["sParameterValue"].ToString();	
				tparameterGroup=dr["sParameterGroup"].ToString();
				if (val!=tparameterGroup )
				{
					TableRow myTr=new TableRow();
					TableCell myTd =new TableCell();
					myTd.Controls.Add(new LiteralControl(tparameterGroup));
					myTd.Style.Add("border","0");
					myTr.Cells.Add(myTd);
					// Layout模板或偏好情况数据取出
					int[] CheckIDs = new QueryTemplateItemDB().GetTemplateValueIDArray(nTemplateID,"FamilyStructure");
					if (CheckIDs == null) CheckIDs = new int[0];
					myTd=new TableCell();
					rbl=rblInit(myTable,tparameterGroup,i,CheckIDs);
					myTd.Controls.Add(rbl);
					myTr.Cells.Add(myTd);	
					tabFamilyStructure.Rows.Add(myTr);

					val=tparameterGroup;
					i++;
				}																																						
			}
		}


		// 创建当前类型的单选框组并设置选中值
		private RadioButtonList rblInit(DataTable myTable,String ParameterGroup,int OrderNo,int[] CheckIDs)
		{									
			// Mirrors ChkInit but builds a RadioButtonList named rblFamilyStructure1,
			// rblFamilyStructure2 and so on. Stable IDs across requests let posted choices map
			// back to the right group.
			RadioButtonList rbl = new RadioButtonList();	
			rbl.ID = "rblFamilyStructure"+OrderNo.ToString(); // 单选框ID
			rbl.RepeatDirection = RepeatDirection.Horizontal;
			rbl.RepeatColumns = 6;			
			DataRow tmpDr;																					
			for (int i=0; i<myTable.Rows.Count; i++)
			{			
				ListItem li = new ListItem();
				tmpDr = myTable.Rows[i];
				if (ParameterGroup==tmpDr["sParameterGroup"].ToString())
				{
					li.Value =tmpDr["nID"].ToString();
					string val=tmpDr["nID"].ToString();
					li.Text=tmpDr["sParameterValue"].ToString();					
					// Every item whose nID appears in CheckIDs is marked as selected, using the
					// same string comparison as ChkInit.
					for (int j=0;j<CheckIDs.Length;j++)
						if (val==CheckIDs[j].ToString())
							li.Selected=true;						
					rbl.Items.Add(li);
				}
			}			
			return rbl;
			
		}
				
		// 装配页面数据
		public void DataRefresh()
		{															
			// 取模板客户信息
			CustomersDB customers = new CustomersDB();			
			// Template customer values fill the marriage, income, address, living status,
			// workplace and profession fields.
			CustomersDetail detailCustomers=customers.GetTemplateCustomerInfo(nTemplateID);
			// A null result is replaced by an empty detail object, so the fields below get that
			// object's default values instead of failing.
			if (detailCustomers==null)
				detailCustomers=new CustomersDetail();
			
			// The family structure rows are added to the table here, during Load, on the first
			// request, and Page_Load rebuilds them on postbacks. Table rows do not survive through
			// view state, so they must be rebuilt each time.
			FamilyStructureInit();
			// After the replacement above, detailCustomers is never null here, so this block
			// always runs.
			if(detailCustomers!=null)
			{
				txtsMarriage.Text=detailCustomers.sMarriage;		
				ListAllFamilyMonthIncome(0);
				// Must come after ListAllFamilyMonthIncome, because the selection searches the
				// items that the call just bound.
				ddlSelectedFamilyMonthIncome(detailCustomers.sFamilyMonthIncome);
				txtsLifeAddress.Text=detailCustomers.sLifeAddress;
				txtsCurrentLivingStatus.Text=detailCustomers.sCurrentLivingStatus;
				txtWorkShopName.Text=detailCustomers.sWorkshopName;
				txtsProfession.Text=detailCustomers.sProfession;
			}																																				
		}

		
		// 根据传递的家庭月收入情况设置下拉显示列表
		//----功能：列出客户月收入（取值从参数表中）
		//----输入值：客户编号
		//----输出值：无
		//----所属校验：无
		//----被引用于：DataRefresh()
		private void ListAllFamilyMonthIncome(int nCustomerID)
		{
			// The drop-down shows sParameterCaption and posts nID; both names must also exist in
			// the converted table for DataBind to find them.
			string[] FieldsName = {"nID","sParameterCaption"};				
			string[] TablesName = {"sParameterName"}; // from
			string[] ConditionsInfo = {"='FamilyMonthIncome'"}; // where						
			TraceDebug.nWriteLog(0,"客户信息(客户家庭页面层)","DataRefresh(int nCustomerEventID)","取客户家庭家庭月收入:########################Start");
			TraceDebug.nWriteLog(3,"客户信息（客户家庭页面层）","ListAllFamilyMonthIncome(int nCustomerID)取客户家庭家庭月收入入参字段：",TablesName);
			TraceDebug.nWriteLog(3,"客户信息（客户家庭页面层）","ListAllFamilyMonthIncome(int nCustomerID)取客户家庭家庭月收入入参条件名：",FieldsName);
			TraceDebug.nWriteLog(3,"客户信息（客户家庭页面层）","ListAllFamilyMonthIncome(int nCustomerID)取客户家庭家庭月收入入参条件值",ConditionsInfo);			
			// 初始化家庭月收入下拉显示列表			
			RunTimeParameterDB rpDB2 = new RunTimeParameterDB();							
			// Reads income bands from parameters named FamilyMonthIncome.
			RunTimeParameterDetail[] detail2 =rpDB2.GetRunTimeParameterInfo(FieldsName,TablesName,ConditionsInfo) ;
			TraceDebug.nWriteLog(0,"客户信息(客户家庭页面层)","DataRefresh(int nCustomerEventID)取客户家庭家庭月收入返回值：",detail2,typeof(RunTimeParameterDetail));																															       
			if(detail2!=null)
			{
				DataTable myTable=ArraryToDataTable.rConvertArraryToDataTable(detail2,typeof(RunTimeParameterDetail));
				// 针对返回为空的情况，补一个表头供BIND
				if(myTable.Rows.Count==0)
				{
					DataRow NewRow;
					NewRow=myTable.NewRow();
					NewRow["nID"]="0";
					NewRow["sParameterCaption"]="没有数据";
					myTable.Rows.InsertAt(NewRow,0);
				}
				// The field names are set before DataSource and DataBind, because DataBind reads
				// them to build each item.
				ddlFamilyMonthIncome.DataValueField="nID";
				ddlFamilyMonthIncome.DataTextField="sParameterCaption";		
				ddlFamilyMonthIncome.DataSource=myTable;
				ddlFamilyMonthIncome.DataBind();																			
			}
			else
			{
				// When the query returns null, a two-column table is built by hand with the same
				// placeholder row, so this case renders like the empty case.
				DataTable ddlTable=new DataTable();
				ddlTable.Columns.Add(new DataColumn("nID",typeof(int)));
				ddlTable.Columns.Add(new DataColumn("sParameterCaption",typeof(string)));
				DataRow Row;
				Row=ddlTable.NewRow();
				Row["nID"]="0";
				Row["sParameterCaption"]="没有数据";
				ddlTable.Rows.InsertAt(Row,0);
				ddlFamilyMonthIncome.DataSource = ddlTable;
				ddlFamilyMonthIncome.DataBind();
			}
			TraceDebug.nWriteLog(0,"客户信息(客户家庭页面层)","DataRefresh(int nCustomerEventID)","取客户家庭家庭月收入:########################End");			
		}
		// 设置客户家庭月收入
		private void ddlSelectedFamilyMonthIncome(string ID)
		{
			// An empty ID leaves the default selection, the first item. A null ID passes this
			// check but matches no item value, so nothing changes.
			if (ID!="")
			{
				for(int i=0;i<ddlFamilyMonthIncome.Items.Count;i++)
				{
					if(ID==ddlFamilyMonthIncome.Items[i].Value.ToString())
					{
						// The loop stops at the first match, so only one item is marked, as a
						// DropDownList requires.
						ddlFamilyMonthIncome.Items[i].Selected=true;
						break;
					}
				}
			}
		}

		
		
		// 客户置业意向信息（这里包括Layout向导中的意向户型等）
		public void GetPhurchaseChoice()
		{
			// 取出模板意向类型
			CustomerLikesDetail detail=new QueryTemplateItemDB().GetTemplateStructure(nTemplateID);
			// detail stays null when the template has no stored preferences; the else branch below
			// handles that case.
			TraceDebug.nWriteLog(3,"客户信息(客户置业页面层)","GetRunTimeParameterInfo()客户购房意向返回值",detail,typeof(CustomerLikesDetail));
			// 取意向楼盘信息
			RealtyProjectsDB realtyProjects = new RealtyProjectsDB();
			// The project is looked up by the fixed nProjectID field, and its name is written into
			// the page header label.
			RealtyProjectsDetail realtyProjectsDetail = realtyProjects.GetRealtyProjectsInfo(nProjectID);
			lblProjectName.Text = realtyProjectsDetail.sProjectName;
				
			// 初始化意向复选框集
			chlHouseTypeInit();
			chlStructureInit();
			chlBuildAreaInit();
			chlFaceToInit();
			chlEquipmentInit();			
			chlLikeFloorInit();
			chlPaymentTempleteInit();			
			chlPurposeInit();
			chlPriceInit();					
			chlTotalPriceInit();	
				
			// 初始化其他项目数据
			if(detail!=null)
			{
				// The template's preference record ID goes into a text box, together with its sign
				// date and remark.
				txtnLikeID.Text=detail.nLikeID.ToString();
				// ToShortDateString formats the date by the current culture, so the text changes
				// with the server's culture settings.
				txtSignDate.Text=detail.dtSignDate.ToShortDateString();
				txtsRemark.Text=detail.sRemark;

				// 初始户型复数选择框 chlHouseType 键值赋值
				chlSelected(chlHouseType,detail.sHouseTypeIDs);
				// 初始建筑结构复数选择框 chlStructure 键值赋值
				chlSelected(chlStructure,detail.sStructureIDs);
				// 初始朝向复数选择框 chlFaceTo 键值赋值
				chlSelected(chlFaceTo,detail.sFaceToIDs);
				// 初始建筑面积复数选择框 chlBuildArea 键值赋值
				chlSelected(chlBuildArea,detail.sBuildAreaIDs);
				// 初始配套设施复数选择框 chlEquipment 键值赋值
				chlSelected(chlEquipment,detail.sEquipmentIDs);
				// 初始意向楼层复数选择框 chlLikeFloor 键值赋值
				chlSelected(chlLikeFloor,detail.sLikeFloorIDs);								
				// 初始购房目的另数选择框 chlPurpose 键值赋值
				chlSelected(chlPurpose,detail.sPurposeID);
				// 初始付款方式复数选择框 chlPaymentTemplete 键值赋值
				chlSelected(chlPaymentTemplete,detail.sPaymentTempleteID);
				// 初始单价复数选择框 chlPrice 键值赋值
				chlSelected(chlPrice,detail.sPriceIDs);
				// 初始总价复数选择框 chlTotalPrice键值赋值
				chlSelected(chlTotalPrice,detail.sTotalPriceIDs);								
			}			
			// 显示无数据时登记日期自动显示本日日期
			else	
			{				
				// With no stored preferences, the like ID shows 0 and the sign date shows today's
				// date.
				txtnLikeID.Text="0";				
				txtSignDate.Text=DateTime.Now.Date.ToShortDateString();
			}																																	 													
		}
		// 选择绑定部分，主要用于：
		// 1赋值户型复数选择框 chlHouseType 键值赋值
		// 2赋值建筑结构复数选择框 chlStructure 键值赋值
		// 3赋值朝向复数选择框 chlFaceTo 键值赋值
		// 4赋值建筑面积复数选择框 chlBuildArea 键值赋值
		// 5赋值配套设施复数选择框 chlEquipment 键值赋值
		// 6赋值意向楼层复数选择框 chlLikeFloor 键值赋值
		// 7赋值购房目的另数选择框 chlPurpose 键值赋值
		// 8赋值付款方式复数选择框 chlPaymentTemplete 键值赋值
		// 9赋值单价复数选择框 chlPrice 键值赋值
		// 10赋值总价复数选择框 chlTotalPrice键值赋值
		private void chlSelected(CheckBoxList chlID,string chlValue)
		{						
			// The comma-separated ID string is split into parts, and every list item whose value
			// equals a part is ticked.
			char[] myChar={','};
			string[] myString;	
			string chkChoiceValueStr="";
			// chlValue must not be null, because Split is called on it directly. "3,7," gives the
			// parts "3", "7" and "", which tick items 3 and 7; the empty part ticks nothing unless
			// an item has an empty value.
			myString = chlValue.Split(myChar);									
			for (int cthnt = 0;cthnt<myString.Length; cthnt++)
			{	
				// Items are only ticked here, never unticked, so ticks already present on the list
				// are kept.
				foreach(ListItem li in chlID.Items)
					if (li.Value==myString[cthnt].ToString())                
						li.Selected=true;							
			}
		}
		// 意向建筑面积
		private void chlBuildAreaInit() 
		{		
			// 加载Layout（建筑面积数据）
			string[] FieldsName = {"nID","sRemark"};				
			// Unlike the other preference lists, this one shows the sRemark column as item text
			// and lays out four columns per row.
			string[] TablesName = {"sParameterName"}; // from
			string[] ConditionsInfo = {"='BuildAreaID'"}; // where			
			TraceDebug.nWriteLog(3,"客户信息（客户置业页面层）","取户型入参：字段名",FieldsName);
			TraceDebug.nWriteLog(3,"客户信息（客户置业页面层）","取户型入参：条件名",TablesName);
			TraceDebug.nWriteLog(3,"客户信息（客户置业页面层）","取户型入参：条件职",ConditionsInfo);
			
			// .1调用企业级的构件，实现列表方法
			try
			{
				// Any exception from the query, the conversion or the binding falls into the empty
				// catch at the end of this method. The list is then left without items and nothing
				// is logged; the other Init methods below behave the same way.
				RunTimeParameterDB rpDB = new RunTimeParameterDB();							
				RunTimeParameterDetail[] detail =rpDB.GetRunTimeParameterInfo(FieldsName,TablesName,ConditionsInfo) ;
				TraceDebug.nWriteLog(3,"客户信息(客户置业页面层)","GetRunTimeParameterInfo()意向建筑面积返回值",(object)detail,typeof(RunTimeParameterDetail));
				// A null result only writes a log entry, and the list keeps whatever items it
				// already had.
				if(detail!=null)
				{				
					// 实现绑定值
					DataTable myTable=ArraryToDataTable.rConvertArraryToDataTable(detail,typeof(RunTimeParameterDetail));
					chlBuildArea.DataTextField = "sRemark";
					chlBuildArea.DataValueField = "nID";
					chlBuildArea.RepeatColumns = 4;
					chlBuildArea.RepeatDirection = RepeatDirection.Horizontal;	
					chlBuildArea.DataSource = myTable;
					chlBuildArea.DataBind();
				}
				else TraceDebug.nWriteLog(3,"客户信息（客户置业页面层）","GetCustomerExtendsInfo nCustomerID)","取意向建筑面积数据错误！");							
			}																												       										
			// 返回意向类型的数据错误！
			catch
			{
			}
		}
		//意向户型
		private void chlHouseTypeInit() 
		{
			// 加载Layout（户型数据）
			string[] FieldsName = {"nID","sParameterValue"};				
			// Shows sParameterValue as item text and nID as item value, eight columns per row; the
			// rest of the preference lists follow this same pattern.
			string[] TablesName = {"sParameterName"}; // from
			string[] ConditionsInfo = {"='HouseTypeID'"}; // where						
			TraceDebug.nWriteLog(3,"客户信息（客户置业页面层）","取户型入参：字段名",FieldsName);
			TraceDebug.nWriteLog(3,"客户信息（客户置业页面层）","取户型入参：条件名",TablesName);
			TraceDebug.nWriteLog(3,"客户信息（客户置业页面层）","取户型入参：条件职",ConditionsInfo);
			
			// .1调用企业级的构件，实现列表方法
			try
			{
				RunTimeParameterDB rpDB = new RunTimeParameterDB();							
				RunTimeParameterDetail[] detail =rpDB.GetRunTimeParameterInfo(FieldsName,TablesName,ConditionsInfo) ;
				TraceDebug.nWriteLog(3,"客户信息(客户置业页面层)","GetRunTimeParameterInfo()户型返回值",(object)detail,typeof(RunTimeParameterDetail));
				if(detail!=null)
				{
					// 实现绑定值
					DataTable myTable=ArraryToDataTable.rConvertArraryToDataTable(detail,typeof(RunTimeParameterDetail));
					chlHouseType.DataTextField = "sParameterValue";
					chlHouseType.DataValueField = "nID";
					chlHouseType.RepeatColumns = 8;
					chlHouseType.RepeatDirection = RepeatDirection.Horizontal;	
					chlHouseType.DataSource = myTable;
					chlHouseType.DataBind();
				}
				else TraceDebug.nWriteLog(3,"客户信息（客户置业页面层）","GetCustomerExtendsInfo (nCustomerID)","取户型数据错误！");		
			}																											    										
			// 返回意向类型的数据错误！
			catch
			{
			}
		}


		// 意向建筑物结构
		private void chlStructureInit() 
		{		
			// 加载Layout（建筑物结构数据）
			string[] FieldsName = {"nID","sParameterValue"};				
			// Reads parameters named StructureID and binds them to chlStructure in the same way as
			// the house types.
			string[] TablesName = {"sParameterName"}; // from
			string[] ConditionsInfo = {"='StructureID'"}; // where			
			TraceDebug.nWriteLog(3,"客户信息（客户置业页面层）","取户型入参：字段名",FieldsName);
			TraceDebug.nWriteLog(3,"客户信息（客户置业页面层）","取户型入参：条件名",TablesName);
			TraceDebug.nWriteLog(3,"客户信息（客户置业页面层）","取户型入参：条件职",ConditionsInfo);
						
			// .1调用企业级的构件，实现列表方法
			try
			{	RunTimeParameterDB rpDB = new RunTimeParameterDB();							
				RunTimeParameterDetail[] detail =rpDB.GetRunTimeParameterInfo(FieldsName,TablesName,ConditionsInfo) ;
				TraceDebug.nWriteLog(3,"客户信息(客户置业页面层)","GetRunTimeParameterInfo()建筑类型返回值",(object)detail,typeof(RunTimeParameterDetail));
				if(detail!=null)
				{
					// 实现绑定值
					DataTable myTable=ArraryToDataTable.rConvertArraryToDataTable(detail,typeof(RunTimeParameterDetail));
					chlStructure.DataTextField = "sParameterValue";
					chlStructure.DataValueField = "nID";
					chlStructure.RepeatColumns = 8;
					chlStructure.RepeatDirection = RepeatDirection.Horizontal;	
					chlStructure.DataSource = myTable;
					chlStructure.DataBind();
				}
				else TraceDebug.nWriteLog(3,"客户信息（客户置业页面层）","GetCustomerExtendsInfo nCustomerID)","取建筑类型数据错误！");		
			}																											       										
			// 返回意向类型的数据错误！
			catch
			{
			}
		}


		// 意向建筑朝向
		private void chlFaceToInit() 
		{
			// 加载Layout（朝向数据）
			string[] FieldsName = {"nID","sParameterValue"};				
			string[] TablesName = {"sParameterName"}; // from
			// The parameter name used here is FaceTo, without the ID suffix used by the other
			// lists.
			string[] ConditionsInfo = {"='FaceTo'"}; // where			
			TraceDebug.nWriteLog(3,"客户信息（客户置业页面层）","取户型入参：字段名",FieldsName);
			TraceDebug.nWriteLog(3,"客户信息（客户置业页面层）","取户型入参：条件名",TablesName);
			TraceDebug.nWriteLog(3,"客户信息（客户置业页面层）","取户型入参：条件职",ConditionsInfo);
						
			// .1调用企业级的构件，实现列表方法
			try
			{
				RunTimeParameterDB rpDB = new RunTimeParameterDB();							
				RunTimeParameterDetail[] detail =rpDB.GetRunTimeParameterInfo(FieldsName,TablesName,ConditionsInfo) ;
				TraceDebug.nWriteLog(3,"客户信息(客户置业页面层)","GetRunTimeParameterInfo()房间朝向返回值",(object)detail,typeof(RunTimeParameterDetail));
				if(detail!=null)
				{
					// 实现绑定值
					DataTable myTable=ArraryToDataTable.rConvertArraryToDataTable(detail,typeof(RunTimeParameterDetail));
					chlFaceTo.DataTextField = "sParameterValue";
					chlFaceTo.DataValueField = "nID";
					chlFaceTo.RepeatColumns = 8;
					chlFaceTo.RepeatDirection = RepeatDirection.Horizontal;	
					chlFaceTo.DataSource = myTable;
					chlFaceTo.DataBind();
				}
				else TraceDebug.nWriteLog(3,"客户信息（客户置业页面层）","GetCustomerExtendsInfo nCustomerID)","取房间朝向数据错误！");											
			}																												       										
			// 返回意向类型的数据错误！
			catch
			{
			}
		}


		// 意向配套设施
		private void chlEquipmentInit() 
		{		
			// 加载Layout（配套设施数据）
			string[] FieldsName = {"nID","sParameterValue"};				
			string[] TablesName = {"sParameterName"}; // from
			string[] ConditionsInfo = {"='EquipmentID'"}; // where			
			TraceDebug.nWriteLog(3,"客户信息（客户置业页面层）","取户型入参：字段名",FieldsName);
			TraceDebug.nWriteLog(3,"客户信息（客户置业页面层）","取户型入参：条件名",TablesName);
			TraceDebug.nWriteLog(3,"客户信息（客户置业页面层）","取户型入参：条件职",ConditionsInfo);
					
			// .1调用企业级的构件，实现列表方法
			try
			{
				RunTimeParameterDB rpDB = new RunTimeParameterDB();							
				RunTimeParameterDetail[] detail =rpDB.GetRunTimeParameterInfo(FieldsName,TablesName,ConditionsInfo) ;
				TraceDebug.nWriteLog(3,"客户信息(客户置业页面层)","GetRunTimeParameterInfo()取配套设施返回值",(object)detail,typeof(RunTimeParameterDetail));
				// The inner try logs failures of conversion or binding, which the outer catch
				// alone would swallow without a trace.
				if(detail!=null)
				{
					try
					{
						DataTable myTable=ArraryToDataTable.rConvertArraryToDataTable(detail,typeof(RunTimeParameterDetail));
						// A zero-row result skips binding, so the list keeps the items it already
						// had rather than being cleared.
						if(myTable.Rows.Count!=0)
						{							
							chlEquipment.DataTextField = "sParameterValue";
							chlEquipment.DataValueField = "nID";
							chlEquipment.RepeatColumns = 8;
							chlEquipment.RepeatDirection = RepeatDirection.Horizontal;	
							chlEquipment.DataSource = myTable;
							chlEquipment.DataBind();
						}
					}
					catch
					{
						TraceDebug.nWriteLog(3,"客户信息（客户置业页面层）","rConvertArraryToDataTable(","配套设施数据转换错误！");
					}
				}
				else TraceDebug.nWriteLog(3,"客户信息（客户置业页面层）","GetCustomerExtendsInfo nCustomerID)","取配套设施数据错误！");							
			}																											       										
			// 返回意向类型的数据错误！
			catch
			{
			}
		}


		// 意向楼层
		private void chlLikeFloorInit() 
		{		
			// 加载Layout（意向楼层数据）
			string[] FieldsName = {"nID","sParameterValue"};				
			string[] TablesName = {"sParameterName"}; // from
			string[] ConditionsInfo = {"='LikeFloorID'"}; // where			
			TraceDebug.nWriteLog(3,"客户信息（客户置业页面层）","取户型入参：字段名",FieldsName);
			TraceDebug.nWriteLog(3,"客户信息（客户置业页面层）","取户型入参：条件名",TablesName);
			TraceDebug.nWriteLog(3,"客户信息（客户置业页面层）","取户型入参：条件职",ConditionsInfo);
						
			// .1调用企业级的构件，实现列表方法
			try
			{
				RunTimeParameterDB rpDB = new RunTimeParameterDB();							
				RunTimeParameterDetail[] detail =rpDB.GetRunTimeParameterInfo(FieldsName,TablesName,ConditionsInfo) ;
				TraceDebug.nWriteLog(3,"客户信息(客户置业页面层)","GetRunTimeParameterInfo()取意向楼层返回值",(object)detail,typeof(RunTimeParameterDetail));
				if(detail!=null)
				{
					try
					{
						DataTable myTable=ArraryToDataTable.rConvertArraryToDataTable(detail,typeof(RunTimeParameterDetail));
						if(myTable.Rows.Count!=0)
						{
							foreach(DataRow dr in myTable.Rows)
							{
								// A unit suffix is added to the display text only; for example "5"
								// becomes "5层". The nID value is unchanged, so chlSelected still
								// matches the stored IDs.
								dr["sParameterValue"] = dr["sParameterValue"]+"层";
							}
							chlLikeFloor.DataTextField = "sParameterValue";
							chlLikeFloor.DataValueField = "nID";
							chlLikeFloor.RepeatColumns = 8;
							chlLikeFloor.RepeatDirection = RepeatDirection.Horizontal;	
							chlLikeFloor.DataSource = myTable;
							chlLikeFloor.DataBind();
						}
					}
					catch
					{
						TraceDebug.nWriteLog(3,"客户信息（客户置业页面层）","rConvertArraryToDataTable(","意向楼层数据转换错误！");
					}
				}
				else TraceDebug.nWriteLog(3,"客户信息（客户置业页面层）","GetCustomerExtendsInfo nCustomerID)","取意向楼层数据错误！");							
			}																											       										
			// 返回意向类型的数据错误！
			catch
			{
			}
		}


		// 购房目的
		private void chlPurposeInit() 
		{		
			// 加载Layout（购房目的数据）
			string[] FieldsName = {"nID","sParameterValue"};				
			string[] TablesName = {"sParameterName"}; // from
			string[] ConditionsInfo = {"='PurposeID'"}; // where			
			TraceDebug.nWriteLog(3,"客户信息（客户置业页面层）","取户型入参：字段名",FieldsName);
			TraceDebug.nWriteLog(3,"客户信息（客户置业页面层）","取户型入参：条件名",TablesName);
			TraceDebug.nWriteLog(3,"客户信息（客户置业页面层）","取户型入参：条件职",ConditionsInfo);
						
			// .1调用企业级的构件，实现列表方法
			try
			{
				RunTimeParameterDB rpDB = new RunTimeParameterDB();							
				RunTimeParameterDetail[] detail =rpDB.GetRunTimeParameterInfo(FieldsName,TablesName,ConditionsInfo) ;
				TraceDebug.nWriteLog(3,"客户信息(客户置业页面层)","GetRunTimeParameterInfo()取购房目的返回值",(object)detail,typeof(RunTimeParameterDetail));
				if(detail!=null)
				{
					try
					{
						DataTable myTable=ArraryToDataTable.rConvertArraryToDataTable(detail,typeof(RunTimeParameterDetail));
						if(myTable.Rows.Count!=0)
						{
							chlPurpose.DataTextField = "sParameterValue";
							chlPurpose.DataValueField = "nID";
							chlPurpose.RepeatColumns = 8;
							chlPurpose.RepeatDirection = RepeatDirection.Horizontal;	
							chlPurpose.DataSource = myTable;
							chlPurpose.DataBind();
						}
					}
					catch
					{
						TraceDebug.nWriteLog(3,"客户信息（客户置业页面层）","rConvertArraryToDataTable(","购房目的数据转换错误！");
					}
				}
				else TraceDebug.nWriteLog(3,"客户信息（客户置业页面层）","GetCustomerExtendsInfo nCustomerID)","取购房目的数据错误！");							
			}																											       										
			// 返回意向类型的数据错误！
			catch
			{
			}
		}


		// 付款方式
		private void chlPaymentTempleteInit() 
		{		
			// 加载Layout（付款方式数据）
			string[] FieldsName = {"nID","sParameterValue"};				
			string[] TablesName = {"sParameterName"}; // from
			// Payment methods are stored under the parameter name PaymentHouseType and shown six
			// per row.
			string[] ConditionsInfo = {"='PaymentHouseType'"}; // where			
			TraceDebug.nWriteLog(3,"客户信息（客户置业页面层）","取户型入参：字段名",FieldsName);
			TraceDebug.nWriteLog(3,"客户信息（客户置业页面层）","取户型入参：条件名",TablesName);
			TraceDebug.nWriteLog(3,"客户信息（客户置业页面层）","取户型入参：条件职",ConditionsInfo);
						
			// .1调用企业级的构件，实现列表方法
			try
			{
				RunTimeParameterDB rpDB = new RunTimeParameterDB();							
				RunTimeParameterDetail[] detail =rpDB.GetRunTimeParameterInfo(FieldsName,TablesName,ConditionsInfo) ;
				TraceDebug.nWriteLog(3,"客户信息(客户置业页面层)","GetPaymentTemplateInfo()取付款方式返回值",(object)detail,typeof(RunTimeParameterDetail));
				if(detail!=null)
				{
					try
					{
						DataTable myTable=ArraryToDataTable.rConvertArraryToDataTable(detail,typeof(RunTimeParameterDetail));
						if(myTable.Rows.Count!=0)
						{
							chlPaymentTemplete.DataTextField = "sParameterValue";
							chlPaymentTemplete.DataValueField = "nID";
							chlPaymentTemplete.RepeatColumns = 6;
							chlPaymentTemplete.RepeatDirection = RepeatDirection.Horizontal;	
							chlPaymentTemplete.DataSource = myTable;
							chlPaymentTemplete.DataBind();
						}
					}
					catch
					{
						TraceDebug.nWriteLog(3,"客户信息（客户置业页面层）","rConvertArraryToDataTable(","付款方式数据转换错误！");
					}
				}
				else TraceDebug.nWriteLog(3,"客户信息（客户置业页面层）","GetCustomerExtendsInfo nCustomerID)","取付款方式数据错误！");							
			}																											       										
			// 返回意向类型的数据错误！
			catch
			{
			}
		}


		// 单价
		private void chlPriceInit() 
		{		
			// 加载Layout（单价数据）
			string[] FieldsName = {"nID","sParameterValue"};				
			string[] TablesName = {"sParameterName"}; // from
			string[] ConditionsInfo = {"='PriceID'"}; // where			
			TraceDebug.nWriteLog(3,"客户信息（客户置业页面层）","取户型入参：字段名",FieldsName);
			TraceDebug.nWriteLog(3,"客户信息（客户置业页面层）","取户型入参：条件名",TablesName);
			TraceDebug.nWriteLog(3,"客户信息（客户置业页面层）","取户型入参：条件职",ConditionsInfo);
						
			// .1调用企业级的构件，实现列表方法
			try
			{
				RunTimeParameterDB rpDB = new RunTimeParameterDB();							
				RunTimeParameterDetail[] detail =rpDB.GetRunTimeParameterInfo(FieldsName,TablesName,ConditionsInfo) ;
				TraceDebug.nWriteLog(3,"客户信息(客户置业页面层)","GetRunTimeParameterInfo()取意向楼层返回值",(object)detail,typeof(RunTimeParameterDetail));
				if(detail!=null)
				{
					try
					{
						DataTable myTable=ArraryToDataTable.rConvertArraryToDataTable(detail,typeof(RunTimeParameterDetail));
						if(myTable.Rows.Count!=0)
						{
							foreach(DataRow dr in myTable.Rows)
							{
								// Appends the currency suffix to each unit-price caption before
								// binding; item values stay the raw nIDs.
								dr["sParameterValue"] = dr["sParameterValue"]+"元";
							}							
							chlPrice.DataTextField = "sParameterValue";
							chlPrice.DataValueField = "nID";
							chlPrice.RepeatColumns = 8;
							chlPrice.RepeatDirection = RepeatDirection.Horizontal;	
							chlPrice.DataSource = myTable;
							chlPrice.DataBind();
						}
					}
					catch
					{
						TraceDebug.nWriteLog(3,"客户信息（客户置业页面层）","rConvertArraryToDataTable(","单价数据转换错误！");
					}
				}
				else TraceDebug.nWriteLog(3,"客户信息（客户置业页面层）","GetCustomerExtendsInfo nCustomerID)","单价数据错误！");							
			}																											       										
			// 返回意向类型的数据错误！
			catch
			{
			}
		}


		// 总价
		private void chlTotalPriceInit() 
		{		
			// 加载Layout（总价数据）
			string[] FieldsName = {"nID","sParameterValue"};				
			string[] TablesName = {"sParameterName"}; // from
			string[] ConditionsInfo = {"='TotalPriceID'"}; // where			
			TraceDebug.nWriteLog(3,"客户信息（客户置业页面层）","取户型入参：字段名",FieldsName);
			TraceDebug.nWriteLog(3,"客户信息（客户置业页面层）","取户型入参：条件名",TablesName);
			TraceDebug.nWriteLog(3,"客户信息（客户置业页面层）","取户型入参：条件职",ConditionsInfo);
						
			// .1调用企业级的构件，实现列表方法
			try
			{
				RunTimeParameterDB rpDB = new RunTimeParameterDB();							
				RunTimeParameterDetail[] detail =rpDB.GetRunTimeParameterInfo(FieldsName,TablesName,ConditionsInfo) ;
				TraceDebug.nWriteLog(3,"客户信息(客户置业页面层)","GetRunTimeParameterInfo()取总价返回值",(object)detail,typeof(RunTimeParameterDetail));
				if(detail!=null)
				{
					try
					{
						DataTable myTable=ArraryToDataTable.rConvertArraryToDataTable(detail,typeof(RunTimeParameterDetail));
						if(myTable.Rows.Count!=0)
						{
							foreach(DataRow dr in myTable.Rows)
							{
								// Same suffix treatment for the total-price captions, so the shown
								// text and the posted value differ.
								dr["sParameterValue"] = dr["sParameterValue"]+"元";
							}				
							chlTotalPrice.DataTextField = "sParameterValue";
							chlTotalPrice.DataValueField = "nID";
							chlTotalPrice.RepeatColumns = 8;
							chlTotalPrice.RepeatDirection = RepeatDirection.Horizontal;	
							chlTotalPrice.DataSource = myTable;
							chlTotalPrice.DataBind();
						}
					}
					catch
					{
						TraceDebug.nWriteLog(3,"客户信息（客户置业页面层）","rConvertArraryToDataTable(","总价数据转换错误！");
					}
				}
				else TraceDebug.nWriteLog(3,"客户信息（客户置业页面层）","GetCustomerExtendsInfo nCustomerID)","取总价数据错误！");							
			}																											       										
			// 返回意向类型的数据错误！
			catch
			{
			}
		}


		// 列出客户感知（取值从机会阶段表中）
		//----功能：列出客户感知（取值从机会阶段表中）
		//----输入值：楼盘编号
		//----输出值：无
		//----所属校验：无
		//----被引用于：Page_Load()
		private void ListAllPhaseID(int nProjectID)
		{
			// The drop-down text is the phase name and its value is nOpportunityPhaseID; the
			// dlPhaseRate column is selected but never bound.
			string[] FieldsName = {"nOpportunityPhaseID","sPhaseName","dlPhaseRate"};				
			string[] TablesName = {"nProjectID"}; // from
			// The project number is written into the condition as a fixed value rather than taken
			// from the method argument.
			string[] ConditionsInfo = {"= 8"}; // where						
			TraceDebug.nWriteLog(0,"机会:意向客户:界面层","ListAllPhaseID",FieldsName);
			TraceDebug.nWriteLog(0,"机会:意向客户:界面层","ListAllPhaseID",TablesName);
			TraceDebug.nWriteLog(0,"机会:意向客户:界面层","ListAllPhaseID",ConditionsInfo);
									
			OpportunityPhasesDB opportunityPhases = new OpportunityPhasesDB();							
			// The result is passed to the converter without a null check, unlike the other queries
			// in this page.
			OpportunityPhasesDetail[] detail = opportunityPhases.GetOpportunityPhasesInfo(FieldsName,TablesName,ConditionsInfo) ;															
			
			DataTable myTable=ArraryToDataTable.rConvertArraryToDataTable(detail,typeof(OpportunityPhasesDetail));							
			
			// ddlPhaseID2 shows each phase name and posts the phase ID.
			ddlPhaseID2.DataTextField="sPhaseName";
			ddlPhaseID2.DataValueField="nOpportunityPhaseID";
			ddlPhaseID2.DataSource=myTable;
			ddlPhaseID2.DataBind();													
		}

		// 按 add 按钮
		private void Button2_Click(object sender, System.EventArgs e)
		{
			 // 检查客户行为复选框
			 string choiceValueStr="";
			 // Runs after Load, so by now the habit lists built in OnInit and the family radio
			 // lists rebuilt in Page_Load both exist and carry the posted ticks.
			 foreach(TableRow myTr in tabHabitArea.Rows)  
			 {	              
				foreach(TableCell myTd in myTr.Cells)
				{						
					foreach(System.Web.UI.Control ctlHabit in myTd.Controls)
					{						
						// The test compares the exact runtime type name, so only controls whose
						// type is named CheckBoxList match; header literals and subclasses with
						// other names are skipped.
						if(ctlHabit.GetType().Name=="CheckBoxList")
						{
							// SelectedIndex above -1 means at least one item is ticked, so lists
							// with nothing ticked are skipped without walking their items.
							if(((CheckBoxList)ctlHabit).SelectedIndex>-1)
							{																
								// Each ticked value is appended followed by a comma; ticks on 3
								// and 5 give "3,5,", the same format chlSelected reads.
								foreach(ListItem li in ((CheckBoxList)ctlHabit).Items)
									if (li.Selected)                
										choiceValueStr = choiceValueStr+li.Value+",";									
							}						
						}
					}
				}
			 }
			 // objectChecked counts how many of the two sections produced any value, so it ends at
			 // 0, 1 or 2.
			 int objectChecked = 0;
			 if(choiceValueStr!="") objectChecked++;	// 检验有无值和选择了满项要求的选择框			 
																																																						
			// 本来是检查家庭结构的选择组
			string familyChoiceValueStr="";
			// Walks the family-structure table row by row and cell by cell, applying the same
			// type-name test as the habit loop.
			foreach(TableRow myFamilyTr in tabFamilyStructure.Rows)
			{
				foreach(TableCell myFamilyTd in myFamilyTr.Cells)
				{
					foreach(System.Web.UI.Control ctlFamily in myFamilyTd.Controls)
					{
						if(ctlFamily.GetType().Name=="CheckBoxList")
						{
							if(((CheckBoxList)ctlFamily).SelectedIndex>-1)
							{																
								foreach(ListItem li in ((CheckBoxList)ctlFamily).Items)
									if (li.Selected)                
										familyChoiceValueStr = familyChoiceValueStr+li.Value+",";									
							}						
						}
					}
				}
			}
			// The second section adds one to the count only when its collected string is not
			// empty.
			if(familyChoiceValueStr!="") objectChecked++;	
		}
	}
}
