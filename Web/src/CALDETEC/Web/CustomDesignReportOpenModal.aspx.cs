/*
 * Lets a user pick a saved report template for the current project, review its page margins and
 * size, build filter conditions on its fields, and open a print or preview window for the report.
 * Template master and detail rows are kept in two DataTables stored in Session, so they survive
 * postbacks. GetRptInfo fills these tables and the page controls when a template is chosen. The
 * field and add-condition handlers read the detail rows to learn each field's database type. Each
 * added condition keeps a display label and an ' and ...' SQL fragment; the print and preview
 * handlers join the fragments, check the page settings, build a query string and write a script
 * that opens the target page in a new window.
 */
namespace CALDETEC.Web
{
	using System;
	using System.Data;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;

	using CALDETEC.Web.Toolkit;

	using CALDETEC.Common;
	using CALDETEC.Common.Data;
	using CALDETEC.DataAccess;
	using CALDETEC.BusinessRules;

	/// <summary>
	/// CustomDesignReportOpenModal 的摘要说明。
	/// </summary>
	public class CustomDesignReportOpenModal : PageBase
	{
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.Label Label4;
		/// <summary>
		/// The text of tbComponet, tbField, tbFormat, tbOrderList and tbFieldStatistic is sent
		/// URL-encoded to the report pages. tbObjectID must hold an integer, which
		/// PageSettingsValid checks before it is parsed.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox tbComponet;
		protected System.Web.UI.WebControls.TextBox tbField;
		protected System.Web.UI.WebControls.TextBox tbOrderList;
		protected System.Web.UI.WebControls.TextBox tbFormat;
		protected System.Web.UI.WebControls.TextBox tbObjectID;
		protected System.Web.UI.WebControls.TextBox tbFieldStatistic;
		protected System.Web.UI.WebControls.TextBox tbCustomCondition;
		protected System.Web.UI.WebControls.ListBox lbField;
		protected System.Web.UI.WebControls.Label Label6;
		protected System.Web.UI.WebControls.DropDownList ddlStatement;
		protected System.Web.UI.WebControls.Label Label7;
		protected System.Web.UI.WebControls.TextBox tbValue;
		protected System.Web.UI.WebControls.Panel Panel1;
		/// <summary>
		/// Each item's Text is the numbered label shown to the user, and its Value is the SQL
		/// fragment, starting with ' and ', that the print handlers join together.
		/// </summary>
		protected System.Web.UI.WebControls.ListBox lbStatement;
		/// <summary>
		/// Item 0 is the '-1' placeholder. Template items show as name&lt;code&gt;, a form that
		/// ImageButton4_Click splits back apart.
		/// </summary>
		protected System.Web.UI.WebControls.DropDownList ddlDesignReportModal;
		protected System.Web.UI.WebControls.Label Label2;
		protected System.Web.UI.WebControls.Label Label3;
		protected System.Web.UI.WebControls.Label Label14;
		protected System.Web.UI.WebControls.Label Label13;
		/// <summary>
		/// tbPageWidth, tbPageHeight and the four margin boxes are filled from the first master row
		/// of the chosen template, and all must parse as integers before printing.
		/// </summary>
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
		protected System.Web.UI.WebControls.ImageButton ImageButton3;
		protected System.Web.UI.WebControls.ImageButton btNext;
		protected System.Web.UI.WebControls.ImageButton btOutToExcel;
		protected System.Web.UI.WebControls.ImageButton btPrintView;
		protected System.Web.UI.WebControls.ImageButton btAdd;
		protected System.Web.UI.WebControls.ImageButton btRemove;
		protected System.Web.UI.WebControls.TextBox tbPageHeight;

		/// <summary>
		/// RPTMaster and RPTDetail point at the same DataTable objects held in Session, so clearing
		/// or adding rows here changes the session copy as well.
		/// </summary>
		public DataTable RPTMaster;
		public DataTable RPTDetail;
		/// <summary>
		/// Scratch row reused by GetRptInfo for each row it builds; afterwards it still refers to
		/// the last row added.
		/// </summary>
		public DataRow NewRow;


		/// <summary>
		/// Runs on every request after OnInit. It rebinds the two session tables first, because the
		/// event handlers that fire later in the same request read them.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if(Session["RPTMaster"]==null)
			{
				// Only on the first request of the session is the master schema created; later
				// requests reuse the stored table with its rows.
				RPTMaster=new DataTable();

				RPTMaster.Columns.Add(new DataColumn("nBottomMargin",typeof(int)));
				RPTMaster.Columns.Add(new DataColumn("nFieldFontSize",typeof(int)));
				RPTMaster.Columns.Add(new DataColumn("nLeftMargin",typeof(int)));
				RPTMaster.Columns.Add(new DataColumn("nRighMargin",typeof(int)));
				RPTMaster.Columns.Add(new DataColumn("nRowCounts",typeof(int)));
				RPTMaster.Columns.Add(new DataColumn("nTemplateHeight",typeof(int)));
				RPTMaster.Columns.Add(new DataColumn("nTemplateWidth",typeof(int)));
				RPTMaster.Columns.Add(new DataColumn("nTopMargin",typeof(int)));
				RPTMaster.Columns.Add(new DataColumn("nObjectID",typeof(int)));
				RPTMaster.Columns.Add(new DataColumn("nProjectID",typeof(int)));
				RPTMaster.Columns.Add(new DataColumn("nTemplateID",typeof(int)));
				RPTMaster.Columns.Add(new DataColumn("sFieldFont",typeof(string)));
				RPTMaster.Columns.Add(new DataColumn("sModuleCode",typeof(string)));
				RPTMaster.Columns.Add(new DataColumn("sModuleName",typeof(string)));
				RPTMaster.Columns.Add(new DataColumn("sTemplateCode",typeof(string)));
				RPTMaster.Columns.Add(new DataColumn("sTemplateName",typeof(string)));
				RPTMaster.Columns.Add(new DataColumn("sDefaultCondition",typeof(string)));

				Session["RPTMaster"]=RPTMaster;
			}
			else
				RPTMaster=(DataTable)Session["RPTMaster"];

			// Detail schema; sFieldName and sFieldType are the columns the field and condition
			// handlers search to find a field's database type.
			if(Session["RPTDetail"]==null)
			{
				RPTDetail=new DataTable();

				RPTDetail.Columns.Add(new DataColumn("nAreaType",typeof(int)));
				RPTDetail.Columns.Add(new DataColumn("nControlHandleID",typeof(int)));
				RPTDetail.Columns.Add(new DataColumn("nControlType",typeof(int)));
				RPTDetail.Columns.Add(new DataColumn("nControlWidth",typeof(int)));
				RPTDetail.Columns.Add(new DataColumn("nFieldFontSize",typeof(int)));
				RPTDetail.Columns.Add(new DataColumn("nGroupLevel",typeof(int)));
				RPTDetail.Columns.Add(new DataColumn("nLeftPosition",typeof(int)));
				RPTDetail.Columns.Add(new DataColumn("nSortOrder",typeof(int)));
				RPTDetail.Columns.Add(new DataColumn("nSortUpDown",typeof(int)));
				RPTDetail.Columns.Add(new DataColumn("nTemplateID",typeof(int)));
				RPTDetail.Columns.Add(new DataColumn("nTopPosition",typeof(int)));
				RPTDetail.Columns.Add(new DataColumn("nValueLen",typeof(int)));
				RPTDetail.Columns.Add(new DataColumn("nAtivityStatus",typeof(int)));
				RPTDetail.Columns.Add(new DataColumn("nGroupOrder",typeof(int)));
				RPTDetail.Columns.Add(new DataColumn("nTemplateDetailID",typeof(int)));
				RPTDetail.Columns.Add(new DataColumn("sFieldFont",typeof(string)));
				RPTDetail.Columns.Add(new DataColumn("sFieldFormat",typeof(string)));
				RPTDetail.Columns.Add(new DataColumn("sFieldName",typeof(string)));
				RPTDetail.Columns.Add(new DataColumn("sFieldNameCHN",typeof(string)));
				RPTDetail.Columns.Add(new DataColumn("sFieldType",typeof(string)));
				RPTDetail.Columns.Add(new DataColumn("sFontColor",typeof(string)));
				RPTDetail.Columns.Add(new DataColumn("sGroupFieldName",typeof(string)));
				RPTDetail.Columns.Add(new DataColumn("sGroupType",typeof(string)));
				RPTDetail.Columns.Add(new DataColumn("sValue",typeof(string)));
				RPTDetail.Columns.Add(new DataColumn("sValueType",typeof(string)));

				Session["RPTDetail"]=RPTDetail;
			}
			else
				RPTDetail=(DataTable)Session["RPTDetail"];

			
			// Without a project ID in Session, nProjectID keeps its field default.
			if (Session["nProjectID"] != null)
			{
				nProjectID=int.Parse(Session["nProjectID"].ToString());
			}

			// On first display, the template list is loaded and rows left from an earlier template
			// in this session are dropped. On postbacks the rows are kept for the handlers.
			if(!IsPostBack)
			{
				GetDesignReportModal(this.nProjectID);

				this.RPTMaster.Rows.Clear();
				this.RPTDetail.Rows.Clear();
			}
		}

		#region Web 窗体设计器生成的代码
		/// <summary>
		/// InitializeComponent wires the control events before base.OnInit runs, and the
		/// CALDETEC_PageInit call follows base initialization.
		/// </summary>
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			base.OnInit(e);

			//======== CALDETEC 增加部分 =============//
			base.CALDETEC_PageInit( this );		// 权限检测
			//--------------------------------------------//
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.ddlDesignReportModal.SelectedIndexChanged += new System.EventHandler(this.ddlDesignReportModal_SelectedIndexChanged);
			this.ddlDesignReportModal.SelectedIndexChanged += new System.EventHandler(this.ddlDesignReportModal_SelectedIndexChanged_1);
			this.lbField.SelectedIndexChanged += new System.EventHandler(this.lbField_SelectedIndexChanged);
			this.btAdd.Click += new System.Web.UI.ImageClickEventHandler(this.ImageButton5_Click);
			this.tbValue.TextChanged += new System.EventHandler(this.tbValue_TextChanged);
			this.btRemove.Click += new System.Web.UI.ImageClickEventHandler(this.ImageButton6_Click);
			this.tbTableLines.TextChanged += new System.EventHandler(this.tbTableLines_TextChanged);
			this.btPrintView.Click += new System.Web.UI.ImageClickEventHandler(this.ImageButton1_Click);
			this.btOutToExcel.Click += new System.Web.UI.ImageClickEventHandler(this.btOutToExcel_Click);
			this.ImageButton3.Click += new System.Web.UI.ImageClickEventHandler(this.ImageButton3_Click);
			this.btNext.Click += new System.Web.UI.ImageClickEventHandler(this.ImageButton4_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		private void GetDesignReportDetail(int TemplateID)
		{

		}

		/// <summary>
		/// Fills the template drop-down for one project. The query goes in as three parallel
		/// arrays: selected columns, key column, and operator with value. For example, ProjectID 5
		/// gives '*', 'nProjectID', '=5'.
		/// </summary>
		private void GetDesignReportModal(int ProjectID)
		{
			//从数据中读取RPTMaster信息
			string[] cols1=new string[1];   
			string[] colvals1=new string[1];
			string[] operators1=new string[1];
			cols1[0]="*";
			colvals1[0]="nProjectID";
			operators1[0]="="+ProjectID.ToString();

			RptTemplateMasterDB rptTmDB=new RptTemplateMasterDB();
			RptTemplateMasterDetail[] rptTmDetail=rptTmDB.GetRptTemplateMasterInfo(cols1,colvals1,operators1);

			// The placeholder is added even when the query returns nothing, so index 0 always
			// means no template.
			ddlDesignReportModal.Items.Clear();
			ddlDesignReportModal.Items.Add(new ListItem("-选择模板-","-1"));
			if((rptTmDetail == null)||(rptTmDetail.Length==0))
				return ;
			
			for(int i=0;i<=rptTmDetail.Length-1;i++)
			{
				// Example: a template named 'Sales ' with code 'S01' and ID 12 becomes the item
				// 'Sales<S01>' with value '12', since both parts are trimmed.
				ddlDesignReportModal.Items.Add(new ListItem(rptTmDetail[i].sTemplateName.ToString().Trim()+"<"+rptTmDetail[i].sTemplateCode.ToString().Trim()+">",rptTmDetail[i].nTemplateID.ToString().Trim()));
			}
		}

		/// <summary>
		/// 遍历sFieldList，构件 lbField
		/// </summary>
		private void setLBFieldData()
		{
			// Reads sFieldList as text^value^ pairs. For example, 'Name^sName^Age^nAge^' gives the
			// items (Name, sName) and (Age, nAge). The loop stops when no caret remains or the
			// next caret is at position 0, and every pair must end in a caret for the second
			// Substring to find one.
			string tmpString,_tmpField,_tmpVar;

			// sFieldList is an instance field that starts empty on each request, so here it holds
			// only what was assigned earlier in the same request.
			tmpString=sFieldList;
			_tmpVar="";
			lbField.Items.Clear();
					
			while(tmpString.IndexOf("^")>0)
			{
				_tmpField=tmpString.Substring(0,tmpString.IndexOf("^"));
				tmpString=tmpString.Remove(0,tmpString.IndexOf("^")+1);					
				_tmpVar=tmpString.Substring(0,tmpString.IndexOf("^"));
				tmpString=tmpString.Remove(0,tmpString.IndexOf("^")+1);
				lbField.Items.Add(new ListItem(_tmpField , _tmpVar));
			}

		}

		private void btNext_Click(object sender, System.EventArgs e)
		{

		}

		private void btAdd_Click(object sender, System.EventArgs e)
		{

		}

		/// <summary>
		/// Prepares tbValue with a default that matches the chosen field's database type, taken
		/// from the first RPTDetail row whose sFieldName equals the item value. Numeric types get
		/// '0', datetime gets today's short date, and any other or unmatched type gets an empty
		/// string.
		/// </summary>
		private void lbField_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(this.lbField.SelectedItem==null)
				return;
			string _sqlField,_tType;

			_sqlField=lbField.SelectedItem.Value;
			_tType="";
			// Resets the operator choice to its first entry for each newly chosen field.
			ddlStatement.SelectedIndex=0;
			//查找数据库字段类型
			for(int i=0;i<RPTDetail.Rows.Count;i++)
			{
				if(RPTDetail.Rows[i]["sFieldName"].ToString()==_sqlField)
				{
					_tType=RPTDetail.Rows[i]["sFieldType"].ToString();
					break;
				}
			}

			if((_tType=="int")||(_tType=="money")||(_tType=="float")||(_tType=="numeric")||(_tType=="decimal"))
			{
				tbValue.Text="0";
			}
			else
				if(_tType=="datetime")
			{
				tbValue.Text=DateTime.Today.ToShortDateString();
			}
			else
				tbValue.Text="";
		}

		private void btRemove_Click(object sender, System.EventArgs e)
		{
			if(this.lbStatement.SelectedItem==null)
				return;
			this.lbStatement.Items.RemoveAt(lbStatement.SelectedIndex);
		}

		private void tbTableLines_TextChanged(object sender, System.EventArgs e)
		{
		
		}

		private void tbValue_TextChanged(object sender, System.EventArgs e)
		{
		
		}

		private void btPrintView_Click(object sender, System.EventArgs e)
		{
		
		}

		/// <summary>
		/// Subscribed before ddlDesignReportModal_SelectedIndexChanged_1, so it runs first on the
		/// same postback. It enables the three action buttons only for a real template (index above
		/// 0). The second handler then clears and refills lbField through GetRptInfo.
		/// </summary>
		private void ddlDesignReportModal_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(this.ddlDesignReportModal.SelectedItem==null)
			{
				this.btNext.Enabled=false;
				this.btPrintView.Enabled=false;
				this.btOutToExcel.Enabled=false;
			}
			else
				if(this.ddlDesignReportModal.SelectedIndex==0)
			{
				this.btNext.Enabled=false;
				this.btPrintView.Enabled=false;
				this.btOutToExcel.Enabled=false;
			}
			else
			{
				this.btNext.Enabled=true;
				this.btPrintView.Enabled=true;
				this.btOutToExcel.Enabled=true;

				// Item values come from nTemplateID, so this parse succeeds for any index above 0.
				int _templateID=int.Parse(this.ddlDesignReportModal.SelectedItem.Value);
				GetDesignReportDetail(_templateID);
				setLBFieldData();
			}
		}

		private void Button1_Click(object sender, System.EventArgs e)
		{
		
		}

		private void btOutToExcel_Click(object sender, System.EventArgs e)
		{
		
		}
	
		/// <summary>
		/// Loads the selected template's master and detail rows when the item value passes the
		/// CheckData integer check.
		/// </summary>
		private void ddlDesignReportModal_SelectedIndexChanged_1(object sender, System.EventArgs e)
		{
			//从模板里得到信息
			if((ddlDesignReportModal.SelectedItem!=null)&&(new CheckData().IfStrToInt(ddlDesignReportModal.SelectedItem.Value)))
				GetRptInfo(int.Parse(ddlDesignReportModal.SelectedItem.Value));
		}

		/// <summary>
		/// Replaces everything from the previous template: both session tables, the field list and
		/// the built conditions are cleared before reading. The same key arrays, nTemplateID = id,
		/// serve both the master query and the detail query.
		/// </summary>
		private void GetRptInfo(int nTemplateID)
		{
			this.RPTMaster.Rows.Clear();
			this.RPTDetail.Rows.Clear();
			this.lbField.Items.Clear();
			this.lbStatement.Items.Clear();

			//从数据中读取RPTMaster信息
			string[] cols1=new string[1];   
			string[] colvals1=new string[1];
			string[] operators1=new string[1];
			cols1[0]="*";
			colvals1[0]="nTemplateID";
			operators1[0]="="+nTemplateID.ToString();
			RptTemplateMasterDB rptTmDB=new RptTemplateMasterDB();
			RptTemplateMasterDetail[] rptTmDetail=rptTmDB.GetRptTemplateMasterInfo(cols1,colvals1,operators1);

			if(rptTmDetail != null && rptTmDetail.Length>0 )
			{
				foreach(RptTemplateMasterDetail RM in rptTmDetail)
				{
					this.NewRow=RPTMaster.NewRow();

					this.NewRow["nBottomMargin"]=RM.nBottomMargin;
					this.NewRow["nFieldFontSize"]=RM.nFieldFontSize;
					this.NewRow["nLeftMargin"]=RM.nLeftMargin;
					this.NewRow["nRighMargin"]=RM.nRighMargin;
					this.NewRow["nRowCounts"]=RM.nRowCounts;
					this.NewRow["nTemplateHeight"]=RM.nTemplateHeight;
					this.NewRow["nTemplateWidth"]=RM.nTemplateWidth;
					this.NewRow["nTopMargin"]=RM.nTopMargin;
					this.NewRow["nObjectID"]=RM.nObjectID;
					this.NewRow["nProjectID"]=RM.nProjectID;
					this.NewRow["nTemplateID"]=RM.nTemplateID;
					this.NewRow["sFieldFont"]=RM.sFieldFont;
					this.NewRow["sModuleCode"]=RM.sModuleCode;
					this.NewRow["sModuleName"]=RM.sModuleName;
					this.NewRow["sTemplateCode"]=RM.sTemplateCode;
					this.NewRow["sTemplateName"]=RM.sTemplateName;
					this.NewRow["sDefaultCondition"]=RM.sDefaultCondition;

					this.RPTMaster.Rows.Add(this.NewRow);
				}

				// Only the first master row sets the page text boxes, even when the query returns
				// several rows.
				this.tbPageTop.Text=rptTmDetail[0].nTopMargin.ToString();
				this.tbPageBottom.Text=rptTmDetail[0].nBottomMargin.ToString();
				this.tbPageLeft.Text=rptTmDetail[0].nLeftMargin.ToString();
				this.tbPageRight.Text=rptTmDetail[0].nRighMargin.ToString();
				this.tbTableLines.Text=rptTmDetail[0].nRowCounts.ToString();
				this.tbPageWidth.Text=rptTmDetail[0].nTemplateWidth.ToString();
				this.tbPageHeight.Text=rptTmDetail[0].nTemplateHeight.ToString();
			}


			//从数据中读取RPTDetail信息
			RptTemplateDetailDB rptTdDB=new RptTemplateDetailDB();
			// Detail rows are read even when no master row was found.
			RptTemplateDetailDetail[] rptTdDetail=rptTdDB.GetRptTemplateDetailInfo(cols1,colvals1,operators1);

			if(rptTdDetail != null && rptTdDetail.Length>0)
			{
				foreach(RptTemplateDetailDetail RD in rptTdDetail)
				{
					this.NewRow=RPTDetail.NewRow();

					this.NewRow["nAreaType"]=RD.nAreaType;
					this.NewRow["nControlHandleID"]=RD.nControlHandleID;
					this.NewRow["nControlType"]=RD.nControlType;
					this.NewRow["nControlWidth"]=RD.nControlWidth;
					this.NewRow["nFieldFontSize"]=RD.nFieldFontSize;
					this.NewRow["nGroupLevel"]=RD.nGroupLevel;
					this.NewRow["nLeftPosition"]=RD.nLeftPosition;
					this.NewRow["nSortOrder"]=RD.nSortOrder;
					this.NewRow["nSortUpDown"]=RD.nSortUpDown;
					this.NewRow["nTemplateID"]=RD.nTemplateID;
					this.NewRow["nTopPosition"]=RD.nTopPosition;
					this.NewRow["nValueLen"]=RD.nValueLen;
					this.NewRow["nAtivityStatus"]=RD.nAtivityStatus;
					this.NewRow["nGroupOrder"]=RD.nGroupOrder;
					this.NewRow["nTemplateDetailID"]=RD.nTemplateDetailID;
					this.NewRow["sFieldFont"]=RD.sFieldFont;
					this.NewRow["sFieldFormat"]=RD.sFieldFormat;
					this.NewRow["sFieldName"]=RD.sFieldName;
					this.NewRow["sFieldNameCHN"]=RD.sFieldNameCHN;
					this.NewRow["sFieldType"]=RD.sFieldType;
					this.NewRow["sFontColor"]=RD.sFieldFont;
					this.NewRow["sGroupFieldName"]=RD.sGroupFieldName;
					this.NewRow["sGroupType"]=RD.sGroupType;
					this.NewRow["sValue"]=RD.sValue;
					this.NewRow["sValueType"]=RD.sValueType;

					// After each row is added, the field is also listed in lbField with
					// sFieldNameCHN as text and sFieldName as value, which is the key the
					// condition handlers look up.
					this.RPTDetail.Rows.Add(this.NewRow);

					//重组字段列表 
					this.lbField.Items.Add(new ListItem(RD.sFieldNameCHN , RD.sFieldName));
				}
			}
		
		}

		/// <summary>
		/// Handler for btAdd: turns the chosen field, operator and tbValue into one condition. The
		/// operator's Text goes into the label and its Value into the SQL fragment. How the value
		/// is written depends on the field type found in RPTDetail.
		/// </summary>
		private void ImageButton5_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			if(this.lbField.SelectedItem==null)
				return;
			
			string _sqlField,_length,_tField,_tType;

			_sqlField=lbField.SelectedItem.Value;
			_tField=lbField.SelectedItem.Text;
			_tType="";
			//查找数据库字段类型
			for(int i=0;i<RPTDetail.Rows.Count;i++)
			{
				if(RPTDetail.Rows[i]["sFieldName"].ToString()==_sqlField)
				{
					_tType=RPTDetail.Rows[i]["sFieldType"].ToString();
					break;
				}
			}


			if((_tType=="int")||(_tType=="money")||(_tType=="float")||(_tType=="numeric")||(_tType=="decimal"))
			{
				// Example: field Age/nAge of type int, an operator shown as '>' with value '>',
				// tbValue '5' and no earlier conditions give the label '条件1 : Age > 5' and the
				// fragment ' and nAge > 5'. float.Parse throws on text that is not a number.
				_length =_tField+" "+ddlStatement.SelectedItem.Text+" "+tbValue.Text;
                _tField="条件"+(this.lbStatement.Items.Count+1).ToString()+" : "+_length;
				_length=" and "+_sqlField+" "+ddlStatement.SelectedItem.Value+" "+float.Parse(tbValue.Text).ToString();
			}
			else
				if(_tType=="datetime")
			{
				_length =_tField+" "+ddlStatement.SelectedItem.Text+" "+tbValue.Text;
                _tField="条件"+(this.lbStatement.Items.Count+1).ToString()+" : "+_length;
				// Dates are reparsed and written back as a quoted short date; text that
				// DateTime.Parse cannot read throws.
				_length=" and "+_sqlField+" "+ddlStatement.SelectedItem.Value+" '"+DateTime.Parse(tbValue.Text).ToShortDateString()+"'";
			}
			else
			{
				_length =_tField+" "+ddlStatement.SelectedItem.Text+" "+tbValue.Text;
                _tField="条件"+(this.lbStatement.Items.Count+1).ToString()+" : "+_length;
				// Other types are quoted, with each apostrophe doubled so the value stays inside
				// the SQL string literal.
				_length=" and "+_sqlField+" "+ddlStatement.SelectedItem.Value+" '"+tbValue.Text.Replace("'","''")+"'";
			}

			this.lbStatement.Items.Add(new ListItem(_tField , _length));
			// Resets the operator list for the next condition; tbValue keeps its text.
			ddlStatement.SelectedIndex=0;

		}

		/// <summary>
		/// Handler for btRemove: deletes the selected condition. The remaining labels keep the
		/// numbers they were given when added.
		/// </summary>
		private void ImageButton6_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			if(this.lbStatement.SelectedItem==null)
				return;
			this.lbStatement.Items.RemoveAt(this.lbStatement.SelectedIndex);		
		}

		/// <summary>
		/// Back button: empties the tables shared with Session so the next visit starts with no
		/// rows, then returns to step one for the same project.
		/// </summary>
		private void ImageButton3_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			this.RPTMaster.Rows.Clear();
			this.RPTDetail.Rows.Clear();

			string _url="CustomDesignReportStep1.aspx?";
			_url=_url+"ProjectID="+this.nProjectID.ToString();
			Response.Redirect(_url);
		}

		/// <summary>
		/// Handler for btNext. It needs a real template (index above 0) and page settings that
		/// PageSettingsValid accepts, which lets the int.Parse calls below run without format
		/// errors.
		/// </summary>
		private void ImageButton4_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			if(this.ddlDesignReportModal.SelectedIndex<=0||!PageSettingsValid())
				return;
			int i;

			// sCustomerCondition starts empty on each request, so this joins only the current
			// conditions, each followed by two spaces. For example, two conditions give ' and a >
			// 1   and b = 2  '.
			for(i=0;i<=this.lbStatement.Items.Count-1;i++)
				sCustomerCondition=sCustomerCondition+lbStatement.Items[i].Value.ToString()+"  ";
			int _pageTop=int.Parse(this.tbPageTop.Text);
			int _pageBottom=int.Parse(this.tbPageBottom.Text);
			int _pageLeft=int.Parse(this.tbPageLeft.Text);
			int _pageRight=int.Parse(this.tbPageRight.Text);
			int _pggeLines=int.Parse(this.tbTableLines.Text);

			sComponentsList=this.tbComponet.Text;
			sFieldList=this.tbField.Text;
			sFieldFormat=this.tbFormat.Text;
			sOrderList=this.tbOrderList.Text;
			this.nObjectId=int.Parse(this.tbObjectID.Text);
			sFieldStatistic=this.tbFieldStatistic.Text;

			string _reportName=ddlDesignReportModal.SelectedItem.Text;
			// Splits the item text built in GetDesignReportModal, so 'Sales<S01>' gives the name
			// 'Sales' and the code 'S01'.
			string reportName=_reportName.Substring(0,_reportName.IndexOf("<"));
			_reportName=_reportName.Remove(0,_reportName.IndexOf("<")+1);
			string reportCode=_reportName.Substring(0,_reportName.IndexOf(">"));

			string _url="CustomDesignReport.aspx?Top="+_pageTop.ToString();
			_url=_url+"&Bottom="+_pageBottom.ToString();
			_url=_url+"&Left="+_pageLeft.ToString();
			_url=_url+"&Right="+_pageRight.ToString();
			_url=_url+"&PageLines="+_pggeLines.ToString();
			_url=_url+"&PageWidth="+int.Parse(this.tbPageWidth.Text).ToString();
			_url=_url+"&PageHeight="+int.Parse(this.tbPageHeight.Text).ToString();
			// Free-text values are URL-encoded; the numeric values were already checked by
			// PageSettingsValid.
			_url=_url+"&ComponentsList="+Server.UrlEncode(sComponentsList);
			_url=_url+"&FieldList="+Server.UrlEncode(sFieldList);
			_url=_url+"&FieldFormat="+Server.UrlEncode(sFieldFormat);
			_url=_url+"&OrderList="+Server.UrlEncode(sOrderList);
			_url=_url+"&CustomerCondition="+Server.UrlEncode(sCustomerCondition);
			_url=_url+"&FieldStatistic="+Server.UrlEncode(sFieldStatistic);
			_url=_url+"&ProjectID="+this.nProjectID.ToString();
			_url=_url+"&ObjectId="+this.nObjectId.ToString();
			_url=_url+"&TemplateCode="+Server.UrlEncode(reportCode);
			_url=_url+"&TemplateName="+Server.UrlEncode(reportName);

			string js="<script language='JavaScript'>";
			// The URL sits inside a single-quoted script string, so each apostrophe becomes %27 to
			// keep that string intact. The window name 'Print' makes repeated clicks reuse one
			// window.
			js=js+"		window.open ('"+_url.Replace("'","%27")+"', 'Print') ";
			js=js+"</script>";
			Response.Write(js);
		
		}

		/// <summary>
		/// Handler for btPrintView. It follows the same steps as ImageButton4_Click but skips the
		/// template check. It targets CustomDesignPerview.aspx at page 1, without template code or
		/// name, in a window named 'PrintView'.
		/// </summary>
		private void ImageButton1_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			if(!PageSettingsValid())
				return;
			int i;

			for(i=0;i<=this.lbStatement.Items.Count-1;i++)
				sCustomerCondition=sCustomerCondition+lbStatement.Items[i].Value.ToString()+"  ";
			int _pageTop=int.Parse(this.tbPageTop.Text);
			int _pageBottom=int.Parse(this.tbPageBottom.Text);
			int _pageLeft=int.Parse(this.tbPageLeft.Text);
			int _pageRight=int.Parse(this.tbPageRight.Text);
			int _pggeLines=int.Parse(this.tbTableLines.Text);

			sComponentsList=this.tbComponet.Text;
			sFieldList=this.tbField.Text;
			sFieldFormat=this.tbFormat.Text;
			sOrderList=this.tbOrderList.Text;
			this.nObjectId=int.Parse(this.tbObjectID.Text);
			sFieldStatistic=this.tbFieldStatistic.Text;

			string _url="CustomDesignPerview.aspx?Top="+_pageTop.ToString();
			_url=_url+"&Bottom="+_pageBottom.ToString();
			_url=_url+"&Left="+_pageLeft.ToString();
			_url=_url+"&Right="+_pageRight.ToString();
			_url=_url+"&PageLines="+_pggeLines.ToString();
			_url=_url+"&PageWidth="+int.Parse(this.tbPageWidth.Text).ToString();
			_url=_url+"&PageHeight="+int.Parse(this.tbPageHeight.Text).ToString();
			_url=_url+"&ComponentsList="+Server.UrlEncode(sComponentsList);
			_url=_url+"&FieldList="+Server.UrlEncode(sFieldList);
			_url=_url+"&FieldFormat="+Server.UrlEncode(sFieldFormat);
			_url=_url+"&OrderList="+Server.UrlEncode(sOrderList);
			_url=_url+"&CustomerCondition="+Server.UrlEncode(sCustomerCondition);
			_url=_url+"&FieldStatistic="+Server.UrlEncode(sFieldStatistic);
			_url=_url+"&ObjectId="+this.nObjectId.ToString();
			_url=_url+"&ProjectID="+this.nProjectID.ToString();
			_url=_url+"&PageNo=1";

			string js="<script language='JavaScript'>";
			js=js+"		window.open ('"+_url.Replace("'","%27")+"', 'PrintView') ";
			js=js+"</script>";
			Response.Write(js);
		}

		/// <summary>
		/// Wired to btOutToExcel. After the same validation, it collects the conditions, field
		/// list, order list, object ID and statistic text as the print handlers do.
		/// </summary>
		private void btOutToExcel_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			if(!PageSettingsValid())
				return;
			int i;

			for(i=0;i<=this.lbStatement.Items.Count-1;i++)
				sCustomerCondition=sCustomerCondition+lbStatement.Items[i].Value.ToString()+"  ";
			sFieldList=this.tbField.Text;
			sOrderList=this.tbOrderList.Text;
			this.nObjectId=int.Parse(this.tbObjectID.Text);
			sFieldStatistic=this.tbFieldStatistic.Text;

			string _reportName=ddlDesignReportModal.SelectedItem.Text;
		}

		/// <summary>
		/// True only when all eight page text boxes pass CheckData.IfStrToInt; the &amp;&amp; chain
		/// stops at the first one that fails.
		/// </summary>
		private bool PageSettingsValid()
		{
			CheckData cd=new CheckData();
			return cd.IfStrToInt(this.tbPageTop.Text)&&cd.IfStrToInt(this.tbPageBottom.Text)
				&&cd.IfStrToInt(this.tbPageLeft.Text)&&cd.IfStrToInt(this.tbPageRight.Text)
				&&cd.IfStrToInt(this.tbTableLines.Text)&&cd.IfStrToInt(this.tbPageWidth.Text)
				&&cd.IfStrToInt(this.tbPageHeight.Text)&&cd.IfStrToInt(this.tbObjectID.Text);
		}

		/// <summary>
		/// A new page instance is created for each request, so these fields return to their initial
		/// values on every postback. nProjectID keeps its initial value unless Session holds
		/// nProjectID.
		/// </summary>
		private int nObjectId=0;
		private int nProjectID=8;
		private string sFieldList="";
		private string sFieldFormat="";
		private string sOrderList="";
		private string sFieldStatistic="";
		private string sCustomerCondition="";
		private string sComponentsList="0";
	}
}
