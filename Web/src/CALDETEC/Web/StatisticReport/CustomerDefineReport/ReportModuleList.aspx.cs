/*
 * Lets the user pick a project and one of its saved report templates, load that template into two
 * session-held DataTables, build filter conditions, preview the report, delete the template, or go
 * on to ReportStep1.aspx. Page_Load creates or reuses RPTMaster and RPTDetail in Session before
 * any handler runs, and empties them on the first request. On that first request it lists the
 * projects and then the templates of the selected project. Choosing a template calls GetRptInfo,
 * which fills both tables, the page-setting boxes, the field list and the condition list. The
 * condition list is edited with btAdd and btRemove and read by btPrintView, which builds a preview
 * URL from the tables and the boxes.
 */
namespace CALDETEC.Web.StatisticReport.CustomerDefineReport
{
	using System;
	using System.Data;
	using System.Data.OleDb;
	using System.Web;
	using System.Web.UI;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using CALDETEC.DataAccess;
	using CALDETEC.Common.Data;
	using CALDETEC.Web.Toolkit;
	using CALDETEC.Common.Debug;
	/// <summary>
	///		ReportModuleList 的摘要说明。
	/// </summary>
	public class ReportModuleList : PageBase
	{
		protected System.Web.UI.WebControls.Label Label2;
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.ListBox lbField;
		protected System.Web.UI.WebControls.Label Label4;
		protected System.Web.UI.WebControls.Label Label6;
		protected System.Web.UI.WebControls.DropDownList ddlStatement;
		protected System.Web.UI.WebControls.Label Label7;
		protected System.Web.UI.WebControls.TextBox tbValue;
		protected System.Web.UI.WebControls.ImageButton btAdd;
		protected System.Web.UI.WebControls.ImageButton btRemove;
		protected System.Web.UI.WebControls.ListBox lbStatement;
		protected System.Web.UI.WebControls.Label Label3;
		protected System.Web.UI.WebControls.Label Label14;
		protected System.Web.UI.WebControls.TextBox tbPageHeight;
		protected System.Web.UI.WebControls.Label Label13;
		protected System.Web.UI.WebControls.TextBox tbPageWidth;
		protected System.Web.UI.WebControls.Label Label8;
		protected System.Web.UI.WebControls.Label Label9;
		protected System.Web.UI.WebControls.TextBox tbPageTop;
		protected System.Web.UI.WebControls.Label Label10;
		protected System.Web.UI.WebControls.TextBox tbPageBottom;
		protected System.Web.UI.WebControls.Label Label11;
		protected System.Web.UI.WebControls.TextBox tbPageLeft;
		protected System.Web.UI.WebControls.Label Label12;
		protected System.Web.UI.WebControls.TextBox tbPageRight;
		protected System.Web.UI.WebControls.Label Label5;
		protected System.Web.UI.WebControls.TextBox tbTableLines;
		protected System.Web.UI.WebControls.ImageButton btPrintView;
		protected System.Web.UI.WebControls.ImageButton btnAddModule;
		protected System.Web.UI.WebControls.ImageButton btnNext;

		protected System.Web.UI.WebControls.DropDownList ddlDesignReportModal;

		/// <summary>
		/// Holds the header rows of the loaded template; the same object is kept in
		/// Session["RPTMaster"] between requests, and every handler reads row 0 when it needs
		/// template-level values.
		/// </summary>
		public DataTable RPTMaster ;
		/// <summary>
		/// Holds one row per field or control of the loaded template, kept in Session["RPTDetail"];
		/// lbField, btAdd and btPrintView all search it by sFieldName or nAreaType.
		/// </summary>
		public DataTable RPTDetail ;
		protected System.Web.UI.WebControls.TextBox txtnProjectID;
		protected System.Web.UI.WebControls.ImageButton ibtDel;
		protected System.Web.UI.WebControls.Label Label15;
		protected System.Web.UI.WebControls.DropDownList ddlProject;

		/// <summary>
		/// Scratch row reused by GetRptInfo while copying query results into both tables.
		/// </summary>
		public DataRow NewRow;
      

		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if (Session["RPTMaster"]==null) 
			{
				// The column names must match those that GetRptInfo assigns by name and that
				// btPrintView reads back, so a new column has to be added here and in the copy
				// loop.
				RPTMaster = new DataTable();
				RPTMaster.Columns.Add(new DataColumn("nBottomMargin", typeof(int)));
				RPTMaster.Columns.Add(new DataColumn("nFieldFontSize", typeof(int)));
				RPTMaster.Columns.Add(new DataColumn("nLeftMargin", typeof(int)));
				RPTMaster.Columns.Add(new DataColumn("nRighMargin", typeof(int)));
				RPTMaster.Columns.Add(new DataColumn("nRowCounts", typeof(int)));
				RPTMaster.Columns.Add(new DataColumn("nTemplateHeight", typeof(int)));
				RPTMaster.Columns.Add(new DataColumn("nTemplateWidth", typeof(int)));
				RPTMaster.Columns.Add(new DataColumn("nTopMargin", typeof(int)));
				RPTMaster.Columns.Add(new DataColumn("nObjectID", typeof(int)));
				RPTMaster.Columns.Add(new DataColumn("nProjectID", typeof(int)));
				RPTMaster.Columns.Add(new DataColumn("nTemplateID", typeof(int)));
				RPTMaster.Columns.Add(new DataColumn("sFieldFont", typeof(string)));
				RPTMaster.Columns.Add(new DataColumn("sModuleCode", typeof(string)));
				RPTMaster.Columns.Add(new DataColumn("sModuleName", typeof(string)));
				RPTMaster.Columns.Add(new DataColumn("sTemplateCode", typeof(string)));
				RPTMaster.Columns.Add(new DataColumn("sTemplateName", typeof(string)));
				RPTMaster.Columns.Add(new DataColumn("sDefaultCondition", typeof(string)));
				RPTMaster.Columns.Add(new DataColumn("sChineseCondition", typeof(string)));

				Session["RPTMaster"]=RPTMaster;
			}
			else
			{
				RPTMaster = (DataTable)Session["RPTMaster"];
			}
            
			if (Session["RPTDetail"]==null) 
			{
				// Same pattern as the master table; each column mirrors a member of
				// RptTemplateDetailDetail copied in GetRptInfo.
				RPTDetail = new DataTable();
				RPTDetail.Columns.Add(new DataColumn("nAreaType", typeof(int)));
				RPTDetail.Columns.Add(new DataColumn("nControlHandleID", typeof(int)));
				RPTDetail.Columns.Add(new DataColumn("nControlType", typeof(int)));
				RPTDetail.Columns.Add(new DataColumn("nControlWidth", typeof(int)));
				RPTDetail.Columns.Add(new DataColumn("nFieldFontSize", typeof(int)));
				RPTDetail.Columns.Add(new DataColumn("nGroupLevel", typeof(int)));
				RPTDetail.Columns.Add(new DataColumn("nLeftPosition", typeof(int)));
				RPTDetail.Columns.Add(new DataColumn("nSortOrder", typeof(int)));
				RPTDetail.Columns.Add(new DataColumn("nSortUpDown", typeof(int)));
				RPTDetail.Columns.Add(new DataColumn("nTemplateID", typeof(int)));
				RPTDetail.Columns.Add(new DataColumn("nTopPosition", typeof(int)));
				RPTDetail.Columns.Add(new DataColumn("nValueLen", typeof(int)));
				RPTDetail.Columns.Add(new DataColumn("nAtivityStatus", typeof(int)));
				RPTDetail.Columns.Add(new DataColumn("nGroupOrder", typeof(int)));
				RPTDetail.Columns.Add(new DataColumn("nTemplateDetailID", typeof(int)));
				RPTDetail.Columns.Add(new DataColumn("sFieldFont", typeof(string)));
				RPTDetail.Columns.Add(new DataColumn("sFieldFormat", typeof(string)));
				RPTDetail.Columns.Add(new DataColumn("sFieldName", typeof(string)));
				RPTDetail.Columns.Add(new DataColumn("sFieldNameCHN", typeof(string)));
				RPTDetail.Columns.Add(new DataColumn("sFieldType", typeof(string)));
				RPTDetail.Columns.Add(new DataColumn("sFontColor", typeof(string)));
				RPTDetail.Columns.Add(new DataColumn("sGroupFieldName", typeof(string)));
				RPTDetail.Columns.Add(new DataColumn("sGroupType", typeof(string)));
				RPTDetail.Columns.Add(new DataColumn("sValue", typeof(string)));
				RPTDetail.Columns.Add(new DataColumn("sValueType", typeof(string)));

				Session["RPTDetail"]=RPTDetail;
			}
			else
			{
				RPTDetail =(DataTable) Session["RPTDetail"];
			}


			if (!IsPostBack)
			{
				int vnCompanyID;

				// A nCompanyID query value overrides the company from nGetCompanyID; int.Parse
				// throws if that value is not an integer.
				if (Request.Params["nCompanyID"] != null)
					vnCompanyID = int.Parse(Request.Params["nCompanyID"].ToString());
				else
					vnCompanyID = nGetCompanyID();

				ListAllProject(vnCompanyID);

				// Rows left in the session tables by an earlier visit are dropped, so a fresh page
				// never starts with a stale template loaded.
				RPTMaster.Rows.Clear();
				RPTDetail.Rows.Clear();
				Session["RPTMaster"]=RPTMaster;
				Session["RPTDetail"]=RPTDetail;

				// ListAllProject selects the last project, so whenever any project exists its
				// templates are listed at once; with no projects nothing is selected and the
				// template list stays untouched.
				if (ddlProject.SelectedItem != null)
				{
					txtnProjectID.Text = ddlProject.SelectedItem.Value;

					GetDesignReportModal(int.Parse(txtnProjectID.Text));
				}
			}
		}

		#region Web 窗体设计器生成的代码
		/// <summary>
		/// InitializeComponent wires the event handlers before base.OnInit runs; CALDETEC_PageInit
		/// is then applied to the page.
		/// </summary>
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
			this.lbField.SelectedIndexChanged += new System.EventHandler(this.lbField_SelectedIndexChanged);
			this.btAdd.Click += new System.Web.UI.ImageClickEventHandler(this.btAdd_Click);
			this.btRemove.Click += new System.Web.UI.ImageClickEventHandler(this.btRemove_Click);
			this.btnAddModule.Click += new System.Web.UI.ImageClickEventHandler(this.btnAddModule_Click);
			this.btnNext.Click += new System.Web.UI.ImageClickEventHandler(this.btnNext_Click);
			this.ibtDel.Click += new System.Web.UI.ImageClickEventHandler(this.ibtDel_Click);
			this.btPrintView.Click += new System.Web.UI.ImageClickEventHandler(this.btPrintView_Click);
			this.ddlProject.SelectedIndexChanged += new System.EventHandler(this.ddlProject_SelectedIndexChanged);
			this.ddlDesignReportModal.SelectedIndexChanged += new System.EventHandler(this.ddlDesignReportModal_SelectedIndexChanged);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		/// <summary>
		/// Fills ddlDesignReportModal with the templates of one project. The data layer takes
		/// parallel arrays of returned columns, filter columns and filter values, where each value
		/// carries an operator with its operand: project 12 gives "=12", and -1 is turned into "
		/// &gt;0 " so every positive project id matches.
		/// </summary>
		private void GetDesignReportModal(int ProjectID)
		{
			string [] vnRetColumnNames = new string [1] ;
			string [] vsColumnsName = new string [1] ;
			string [] vsValue = new string [1] ;

			vnRetColumnNames[0] = "*" ;
			vsColumnsName [0] = "nProjectID" ;
			vsValue [0] = "="+ProjectID.ToString() ;
			if (ProjectID==-1)
				vsValue[0]=" >0 ";


			TraceDebug.nWriteLog(0, "自定义报表:界面层", "GetDesignReportModal", vnRetColumnNames);
			TraceDebug.nWriteLog(0, "自定义报表:界面层", "GetDesignReportModal", vsColumnsName);
			TraceDebug.nWriteLog(0, "自定义报表:界面层", "GetDesignReportModal", vsValue);
			
			RptTemplateMasterDB vdb = new RptTemplateMasterDB();
			RptTemplateMasterDetail[] vTemplateMasterDetail = vdb.GetRptTemplateMasterInfo(vnRetColumnNames,vsColumnsName,vsValue);
			TraceDebug.nWriteLog(0, "自定义报表:界面层", "GetDesignReportModal", vTemplateMasterDetail, typeof(RptTemplateMasterDetail));

			ddlDesignReportModal.Items.Clear();
			// The placeholder always comes first with value "-1", which btnNext and ibtDel test
			// for to refuse acting without a real template.
			ddlDesignReportModal.Items.Add(new ListItem("-选择模板-" ,"-1" ));
			if (vTemplateMasterDetail==null || vTemplateMasterDetail.Length == 0) 
				return ;
			else
			{
				// Each entry shows "name<code>" (for example "Sales<S01>") and carries the
				// template id as its value, which later handlers parse as an int.
				for (int cont =0; cont <= vTemplateMasterDetail.Length-1; cont++)
					ddlDesignReportModal.Items.Add(new ListItem(vTemplateMasterDetail[cont].sTemplateName.ToString().Trim()+"<"+vTemplateMasterDetail[cont].sTemplateCode.ToString().Trim()+">" ,vTemplateMasterDetail[cont].nTemplateID.ToString().Trim()));
			}
		}

		private void ddlDesignReportModal_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Both the null check and the integer check run before int.Parse, so an empty list or
			// a non-numeric value does nothing.
			if (ddlDesignReportModal.SelectedItem!=null && new CheckData().IfStrToInt(ddlDesignReportModal.SelectedItem.Value))
			{
				GetRptInfo(int.Parse(ddlDesignReportModal.SelectedItem.Value));
			}
		}
		/// <summary>
		/// Loads one template into the page. Tables and list boxes are cleared first, so loading
		/// replaces rather than appends. One filter on nTemplateID is built once and used for both
		/// the master and the detail query.
		/// </summary>
		private void GetRptInfo(int nTemplateID)
		{
			RPTMaster.Rows.Clear();
			RPTDetail.Rows.Clear();
			lbField.Items.Clear();
			lbStatement.Items.Clear();

			string [] vnRetColumnNames = new string [1] ;
			string [] vsColumnsName = new string [1] ;
			string [] vsValue = new string [1] ;

			vnRetColumnNames[0] = "*" ;
			vsColumnsName [0] = "nTemplateID" ;
			vsValue [0] = "="+nTemplateID.ToString() ;

			TraceDebug.nWriteLog(0, "自定义报表:界面层", "GetRptInfo", vnRetColumnNames);
			TraceDebug.nWriteLog(0, "自定义报表:界面层", "GetRptInfo", vsColumnsName);
			TraceDebug.nWriteLog(0, "自定义报表:界面层", "GetRptInfo", vsValue);

			RptTemplateMasterDB vRptTemplateMasterDB = new RptTemplateMasterDB();//创建报表抬头类
			RptTemplateMasterDetail[] vTemplateMasterDetail = vRptTemplateMasterDB.GetRptTemplateMasterInfo(vnRetColumnNames,vsColumnsName,vsValue);
			TraceDebug.nWriteLog(0, "自定义报表:界面层", "GetDesignReportModal", vTemplateMasterDetail, typeof(RptTemplateMasterDetail));
			// Every returned master row is copied, but only the first one feeds the page-setting
			// boxes and the saved conditions below.
			if (vTemplateMasterDetail!=null && vTemplateMasterDetail.Length > 0) 
			{
				foreach(RptTemplateMasterDetail vDetail in vTemplateMasterDetail)
				{
					NewRow=RPTMaster.NewRow();
					NewRow["nBottomMargin"]=vDetail.nBottomMargin;
					NewRow["nFieldFontSize"]=vDetail.nFieldFontSize;
					NewRow["nLeftMargin"]=vDetail.nLeftMargin;
					NewRow["nRighMargin"]=vDetail.nRighMargin;
					NewRow["nRowCounts"]=vDetail.nRowCounts;
					NewRow["nTemplateHeight"]=vDetail.nTemplateHeight;
					NewRow["nTemplateWidth"]=vDetail.nTemplateWidth;
					NewRow["nTopMargin"]=vDetail.nTopMargin;
					NewRow["nObjectID"]=vDetail.nObjectID;
					NewRow["nProjectID"]=vDetail.nProjectID;
					NewRow["nTemplateID"]=vDetail.nTemplateID;
					NewRow["sFieldFont"]=vDetail.sFieldFont;
					NewRow["sModuleCode"]=vDetail.sModuleCode;
					NewRow["sModuleName"]=vDetail.sModuleName;
					NewRow["sTemplateCode"]=vDetail.sTemplateCode;
					NewRow["sTemplateName"]=vDetail.sTemplateName;
					NewRow["sDefaultCondition"]=vDetail.sDefaultCondition;
					NewRow["sChineseCondition"]=vDetail.sChineseCondition;

					RPTMaster.Rows.Add(NewRow);
				}

				// The boxes are filled from the stored template; btPrintView later reads the
				// boxes, not the table, so edits made here reach the preview.
				tbPageTop.Text = vTemplateMasterDetail[0].nTopMargin.ToString();
				tbPageBottom.Text = vTemplateMasterDetail[0].nBottomMargin.ToString();
				tbPageLeft.Text = vTemplateMasterDetail[0].nLeftMargin.ToString();
				tbPageRight.Text = vTemplateMasterDetail[0].nRighMargin.ToString();
				tbTableLines.Text = vTemplateMasterDetail[0].nRowCounts.ToString();
				tbPageWidth.Text = vTemplateMasterDetail[0].nTemplateWidth.ToString();
				tbPageHeight.Text = vTemplateMasterDetail[0].nTemplateHeight.ToString();

				SetCondition(vTemplateMasterDetail[0].sDefaultCondition,vTemplateMasterDetail[0].sChineseCondition);
			}

			// The same three arrays are passed again, so the detail query is also filtered by
			// nTemplateID.
			RptTemplateDetailDB vRptTemplateDetailDB = new RptTemplateDetailDB();//创建报表字段设置类
			RptTemplateDetailDetail[] vRptTemplateDetailDetail = vRptTemplateDetailDB.GetRptTemplateDetailInfo(vnRetColumnNames,vsColumnsName,vsValue);
			TraceDebug.nWriteLog(0, "自定义报表:界面层", "GetDesignReportModal", "字段设置");
			TraceDebug.nWriteLog(0, "自定义报表:界面层", "GetDesignReportModal", vRptTemplateDetailDetail, typeof(RptTemplateDetailDetail));
			if (vRptTemplateDetailDetail!=null && vRptTemplateDetailDetail.Length > 0) 
			{
				foreach(RptTemplateDetailDetail vDetail in vRptTemplateDetailDetail)
				{
					NewRow=RPTDetail.NewRow();
					NewRow["nAreaType"]=vDetail.nAreaType;
					NewRow["nControlHandleID"]=vDetail.nControlHandleID;
					NewRow["nControlType"]=vDetail.nControlType;
					NewRow["nControlWidth"]=vDetail.nControlWidth;
					NewRow["nFieldFontSize"]=vDetail.nFieldFontSize;
					NewRow["nGroupLevel"]=vDetail.nGroupLevel;
					NewRow["nLeftPosition"]=vDetail.nLeftPosition;
					NewRow["nSortOrder"]=vDetail.nSortOrder;
					NewRow["nSortUpDown"]=vDetail.nSortUpDown;
					NewRow["nTemplateID"]=vDetail.nTemplateID;
					NewRow["nTopPosition"]=vDetail.nTopPosition;
					NewRow["nValueLen"]=vDetail.nValueLen;
					NewRow["nAtivityStatus"]=vDetail.nAtivityStatus;
					NewRow["nGroupOrder"]=vDetail.nGroupOrder;
					NewRow["nTemplateDetailID"]=vDetail.nTemplateDetailID;
					NewRow["sFieldFont"]=vDetail.sFieldFont;
					NewRow["sFieldFormat"]=vDetail.sFieldFormat;
					NewRow["sFieldName"]=vDetail.sFieldName;
					NewRow["sFieldNameCHN"]=vDetail.sFieldNameCHN;
					NewRow["sFieldType"]=vDetail.sFieldType;
					NewRow["sFontColor"]=vDetail.sFontColor;
					NewRow["sGroupFieldName"]=vDetail.sGroupFieldName;
					NewRow["sGroupType"]=vDetail.sGroupType;
					NewRow["sValue"]=vDetail.sValue;
					NewRow["sValueType"]=vDetail.sValueType;

					RPTDetail.Rows.Add(NewRow);
                    
					// Only area type 1 rows become selectable condition fields, shown by their
					// sFieldNameCHN text with sFieldName as value; btPrintView skips exactly these
					// rows when listing components.
					if (vDetail.nAreaType == 1)
					{
						lbField.Items.Add(new ListItem(vDetail.sFieldNameCHN, vDetail.sFieldName));
					}
				}
			}

		}

		private void SetCondition(string sCondition,string sConditionChn)
		{
			// Returns only when both strings are blank; one blank string alone still produces
			// items.
			if (sCondition.Trim().Length==0 && sConditionChn.Trim().Length==0)
				return;

			sCondition = sCondition.Replace(" and ", "\u0001");
			sConditionChn = sConditionChn.Replace(" and ", "\u0001");

			string[] sConditionTemp = sCondition.Split(new char[]{'\u0001'});
			string[] sConditionChnTemp = sConditionChn.Split(new char[]{'\u0001'});
			for (int cont =0; cont < sConditionTemp.Length; cont++)
			{
				if (sConditionTemp[cont].Trim().Length > 0)
					lbStatement.Items.Add(new ListItem(cont < sConditionChnTemp.Length ? sConditionChnTemp[cont] : sConditionTemp[cont],sConditionTemp[cont]));
			}
		}

		/// <summary>
		/// Presets tbValue to match the selected field's type, found as the sFieldType of the first
		/// RPTDetail row with that sFieldName. Numeric types get "0", datetime gets today's short
		/// date, and anything else, including a field with no matching row, gets an empty box. The
		/// operator list is reset to its first entry.
		/// </summary>
		private void lbField_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (lbField.SelectedItem == null)
				return ;

			string vsValue=lbField.SelectedItem.Value;
			string vsFieldType ="";

			ddlStatement.SelectedIndex=0;

			for (int cont = 0; cont < RPTDetail.Rows.Count; cont++)
			{
				if (RPTDetail.Rows[cont]["sFieldName"].ToString() == vsValue)
				{
					vsFieldType = RPTDetail.Rows[cont]["sFieldType"].ToString();
					break;
				}
			}
			if (vsFieldType=="int" || vsFieldType=="money" || vsFieldType=="float" || vsFieldType=="numeric" || vsFieldType=="decimal")
			{
				tbValue.Text ="0";
			}
			else if (vsFieldType=="datetime")
			{
				tbValue.Text =System.DateTime.Today.ToShortDateString();
			}
			else
			{
				tbValue.Text ="";
			}
		}

		/// <summary>
		/// Turns the selected field, operator and typed value into one condition item. The text
		/// reads "条件N : field op value", with N one above the current item count. The value is a
		/// fragment " field op operand": for field nArea, operator "&gt;" and input "10.50" it is "
		/// nArea &gt; 10.5", because the number is parsed and printed again.
		/// </summary>
		private void btAdd_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			if (lbField.SelectedItem == null)
				return ;

			string vsValue=lbField.SelectedItem.Value;
			string vsText=lbField.SelectedItem.Text;
			string vsFieldType ="";


			// The type lookup is the same as in lbField_SelectedIndexChanged; a field with no row
			// falls to the quoted-text branch.
			for (int cont = 0; cont < RPTDetail.Rows.Count; cont++)
			{
				if (RPTDetail.Rows[cont]["sFieldName"].ToString() == vsValue)
				{
					vsFieldType = RPTDetail.Rows[cont]["sFieldType"].ToString();
					break;
				}
			}
			try
			{
				if (vsFieldType=="int" || vsFieldType=="money" || vsFieldType=="float" || vsFieldType=="numeric" || vsFieldType=="decimal")
				{
					// N is fixed into the text when the item is added; btRemove does not renumber
					// the remaining items.
					vsText = "条件" +(lbStatement.Items.Count+1).ToString()+" : "+vsText+" "+ddlStatement.SelectedItem.Text+" "+tbValue.Text;
					vsValue=" "+vsValue+" "+ddlStatement.SelectedItem.Value + " " + float.Parse(tbValue.Text).ToString();
				}
				else if (vsFieldType=="datetime")
				{
					vsText = "条件" +(lbStatement.Items.Count+1).ToString()+" : "+vsText+" "+ddlStatement.SelectedItem.Text+" "+tbValue.Text;
					// Dates are parsed and re-printed as a quoted short date, so the operand
					// format follows the server's culture and not the text typed.
					vsValue=" "+vsValue+" "+ddlStatement.SelectedItem.Value + " '" + System.DateTime.Parse(tbValue.Text).ToShortDateString() + "'";
				}
				else
				{
					vsText = "条件" +(lbStatement.Items.Count+1).ToString()+" : "+vsText+" "+ddlStatement.SelectedItem.Text+" "+tbValue.Text;
					// Single quotes are doubled inside the quoted operand, so "O'Neil" becomes
					// 'O''Neil'.
					vsValue=" "+vsValue+" "+ddlStatement.SelectedItem.Value + " '" + tbValue.Text.Replace("'", "''") + "'";
				}
			}
			catch (FormatException)
			{
				return;
			}
			catch (OverflowException)
			{
				return;
			}

			lbStatement.Items.Add(new ListItem(vsText , vsValue ));
			ddlStatement.SelectedIndex=0;
		}

		/// <summary>
		/// Removes only the selected condition; with nothing selected the handler does nothing.
		/// </summary>
		private void btRemove_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			if (lbStatement.SelectedItem == null)
				return ;

			lbStatement.Items.RemoveAt(lbStatement.SelectedIndex);
		}

		/// <summary>
		/// Opens a preview of the loaded template in a new window. It needs a loaded master row
		/// whose nTemplateID is an integer. The conditions are joined into one string and stored in
		/// Session under "sDefaultCondition" plus the template id (for template 7,
		/// "sDefaultCondition7"). The components and page settings go into the query string.
		/// </summary>
		private void btPrintView_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			if (RPTMaster.Rows.Count == 0 || !new CheckData().IfStrToInt(RPTMaster.Rows[0]["nTemplateID"].ToString()))
				return;

			int cont=0;	
			string vsCondition="";
			// Each item is prefixed with " and ", so two conditions give " and  nArea > 10 and
			// sName = 'x'", and an empty list stores "".
			for (cont =0; cont < lbStatement.Items.Count; cont++)
				vsCondition = vsCondition+" and "+lbStatement.Items[cont].Value;

			Session["sDefaultCondition" + RPTMaster.Rows[0]["nTemplateID"].ToString()] = vsCondition;
	

			string vsComponentsList="";
			// Each component is written as eleven values, each ending in "^", with no separate row
			// marker, so two components give 22 caret-ended values and a reader must count eleven
			// per component.
			for (cont =0; cont < RPTDetail.Rows.Count; cont++)
			{
				if (RPTDetail.Rows[cont]["nAreaType"].ToString() == "1")
				{
					continue;
				}
				vsComponentsList = vsComponentsList + RPTDetail.Rows[cont]["sFieldName"].ToString() + "^";
				vsComponentsList = vsComponentsList + RPTDetail.Rows[cont]["nLeftPosition"].ToString() + "^";
				vsComponentsList = vsComponentsList + RPTDetail.Rows[cont]["nTopPosition"].ToString() + "^";
				vsComponentsList = vsComponentsList + RPTDetail.Rows[cont]["sValue"].ToString() + "^";
				vsComponentsList = vsComponentsList + RPTDetail.Rows[cont]["nControlHandleID"].ToString() + "^";
				vsComponentsList = vsComponentsList + RPTDetail.Rows[cont]["nControlType"].ToString() + "^";
				vsComponentsList = vsComponentsList + RPTDetail.Rows[cont]["sFieldFont"].ToString() + "^";
				vsComponentsList = vsComponentsList + RPTDetail.Rows[cont]["nFieldFontSize"].ToString() + "^";
				vsComponentsList = vsComponentsList + RPTDetail.Rows[cont]["sFontColor"].ToString() + "^";
				vsComponentsList = vsComponentsList + RPTDetail.Rows[cont]["nAreaType"].ToString() + "^";
				vsComponentsList = vsComponentsList + RPTDetail.Rows[cont]["nControlWidth"].ToString() + "^";
			}
			string vsURL="CustomDesignPerview.aspx";
			vsURL=vsURL+"?nProjectID=" + RPTMaster.Rows[0]["nProjectID"].ToString();
			vsURL=vsURL+"&nObjectID=" + RPTMaster.Rows[0]["nObjectID"].ToString();
			vsURL=vsURL+"&nTemplateID=" + RPTMaster.Rows[0]["nTemplateID"].ToString();
			vsURL=vsURL+"&nTopMargin=" + tbPageTop.Text;
			vsURL=vsURL+"&nBottomMargin=" + tbPageBottom.Text;
			vsURL=vsURL+"&nLeftMargin=" + tbPageLeft.Text;
			vsURL=vsURL+"&nRighMargin=" + tbPageRight.Text;
			vsURL=vsURL+"&nTemplateHeight=" + tbPageHeight.Text;
			vsURL=vsURL+"&nTemplateWidth=" + tbPageWidth.Text;
			vsURL=vsURL+"&nRowCounts=" + tbTableLines.Text;
			// The page limit is passed as the fixed value 1000.
			vsURL=vsURL+"&nMaxPageNo=" + "1000";
			vsURL=vsURL+"&sComponentsList=" + vsComponentsList;

			TraceDebug.nWriteLog(0, "自定义报表:界面层", "GetDesignReportModal", vsURL);

			// The URL is put into a single-quoted JavaScript literal inside a script block written
			// straight into the response, so it goes through JsStringEncode first.
			string vsScript="<script language='JavaScript'>";
			vsScript=vsScript+"\t\twindow.open ('"+JsStringEncode(vsURL)+"', 'PrintView') ";
			vsScript=vsScript+"</script>";
			Response.Write(vsScript);
		}

		private static string JsStringEncode(string s)
		{
			System.Text.StringBuilder sb = new System.Text.StringBuilder(s.Length);
			foreach (char c in s)
			{
				if (c == '\\' || c == '\'' || c == '"' || c == '<' || c == '>' || c == '&' || c < ' ' || c == '\u2028' || c == '\u2029')
					sb.Append("\\u").Append(((int)c).ToString("x4"));
				else
					sb.Append(c);
			}
			return sb.ToString();
		}

		/// <summary>
		/// Continues to ReportStep1.aspx with the loaded template; the placeholder or an empty list
		/// stops it. bCheckTableExist recreates the tables if the session lost them, and both
		/// tables are then written back to Session before the redirect.
		/// </summary>
		private void btnNext_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			if (ddlDesignReportModal.SelectedItem==null || ddlDesignReportModal.SelectedItem.Value=="-1")
				return ;

			bCheckTableExist(sender,e);

			Session["RPTMaster"]=RPTMaster;
			Session["RPTDetail"]=RPTDetail;

			string vsURL="ReportStep1.aspx";
			vsURL=vsURL+"?nProjectID="+txtnProjectID.Text+"&sPageCode=ReportModuleList";
			Response.Redirect (vsURL);
		}

		/// <summary>
		/// Starts a new template instead: both tables are emptied in Session, and AddTemplate=add
		/// is added to the same redirect that btnNext uses.
		/// </summary>
		private void btnAddModule_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{

			RPTMaster.Rows.Clear();
			RPTDetail.Rows.Clear();
			Session["RPTMaster"]=RPTMaster;
			Session["RPTDetail"]=RPTDetail;

			string vsURL="ReportStep1.aspx";
			vsURL=vsURL+"?nProjectID="+txtnProjectID.Text+"&sPageCode=ReportModuleList&AddTemplate=add";
			Response.Redirect (vsURL);
		}


		/// <summary>
		/// Deletes the selected template, its detail rows first and then the master row. A failed
		/// detail delete does not stop the master delete; each non-zero result writes its own alert
		/// script. The template list is reloaded afterwards for the project in txtnProjectID.
		/// </summary>
		private void ibtDel_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			if (ddlDesignReportModal.SelectedItem==null || ddlDesignReportModal.SelectedItem.Value=="-1")
				return;

			// The placeholder check above ensures this parses a real template id from the list.
			int nTemplateID=int.Parse(ddlDesignReportModal.SelectedItem.Value);

			TraceDebug.nWriteLog(0, "自定义报表:界面层", "ibtDel_Click", nTemplateID.ToString());

			RptTemplateMasterDB vRptTemplateMasterDB = new RptTemplateMasterDB();

			int nErrNo = vRptTemplateMasterDB.nDeleteRptTemplateDetailByTemplateID(nTemplateID);
			TraceDebug.nWriteLog(0, "自定义报表:界面层", "ibtDel_Click" , "Return:  "+nErrNo.ToString());

			if (nErrNo != 0)  //有错误产生
			{
				string strErr="<script language= javascript>alert('操作数据库错误："+CheckData.nErrorNoToErrorString(nErrNo)+"');</script>";
				Response.Write(strErr);
			}

			nErrNo = vRptTemplateMasterDB.nDeleteRptTemplateMaster(nTemplateID);

			if (nErrNo != 0)  //有错误产生
			{
				string strErr="<script language= javascript>alert('操作数据库错误："+CheckData.nErrorNoToErrorString(nErrNo)+"');</script>";
				Response.Write(strErr);
			}
	
			GetDesignReportModal(int.Parse(txtnProjectID.Text));
		}

		/// <summary>
		/// If either session table is gone, Page_Load runs again to recreate both empty tables. On
		/// a postback it does not touch the project or template lists.
		/// </summary>
		private void bCheckTableExist(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			if (Session["RPTMaster"]==null || Session["RPTDetail"]==null)
			{
				Page_Load(sender,e);
			}
		}

		/// <summary>
		/// Fills ddlProject with the company's projects, using the filter " = 3" for company 3.
		/// Setting SelectedIndex to -1 first clears any old selection. Count-1 then selects the
		/// last project, or leaves nothing selected when the list is empty.
		/// </summary>
		private void ListAllProject(int nCompanyID)
		{
			ddlProject.Items.Clear();
			string [] columns = new string[2]{"nProjectID","sProjectName"};
			string [] sColumns ={"nCompanyID"};
			string [] sValues ={" = "+nCompanyID.ToString()};
			TraceDebug.nWriteLog(0, "自定义报表:界面层", "ListAllProject", columns);
			TraceDebug.nWriteLog(0, "自定义报表:界面层", "ListAllProject", sColumns);
			TraceDebug.nWriteLog(0, "自定义报表:界面层", "ListAllProject", sValues);

			RealtyProjectsDB vdb = new RealtyProjectsDB();
			RealtyProjectsDetail [] vds = vdb.GetRealtyProjectsInfo(columns,sColumns,sValues);
			TraceDebug.nWriteLog(0, "自定义报表:界面层", "ListAllProject", vds, typeof(RealtyProjectsDetail));

			if(vds != null && vds.Length > 0)
			{
				for (int i=0;i<vds.Length;i++)
					ddlProject.Items.Add(new ListItem(vds[i].sProjectName, vds[i].nProjectID.ToString()));
			}
			ddlProject.SelectedIndex = -1;
			ddlProject.SelectedIndex = ddlProject.Items.Count-1;
		}

		/// <summary>
		/// txtnProjectID keeps the project id that btnNext, btnAddModule and ibtDel send on, so it
		/// is updated before the template list is reloaded.
		/// </summary>
		private void ddlProject_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			txtnProjectID.Text = ddlProject.SelectedItem.Value;
            GetDesignReportModal(int.Parse(txtnProjectID.Text));
		}
	}
}
