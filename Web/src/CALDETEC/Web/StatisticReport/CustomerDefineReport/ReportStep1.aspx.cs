/*
 * First step of a report-template wizard: the user picks a project and a data view, then moves
 * that view's fields from ltSource into an ordered ltTarget list. Two DataTables kept in Session
 * carry the state across postbacks and on to ReportStep2.aspx: RPTMaster holds one template row
 * and RPTDetail holds one row per field. Page_Load fills the project list, then GetDataView fills
 * the views. If a template row exists, GetDataView reselects that row's project and view and calls
 * GetObjectInfo, which uses GetDataField to list fields not yet in RPTDetail. btNext_Click syncs
 * RPTDetail with ltTarget, creates or updates the master row, writes both tables back to Session
 * and redirects.
 */
namespace CALDETEC.Web.StatisticReport.CustomerDefineReport
{
	using System;
	using System.Data;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using CALDETEC.Common.Debug;
	using CALDETEC.Common.Data;

	/// <summary>
	///	ReportStep1 的摘要说明。
	/// </summary>
	public class ReportStep1 : PageBase {
		protected System.Web.UI.WebControls.Label Label15;
		protected System.Web.UI.WebControls.ImageButton btInAll;
		protected System.Web.UI.WebControls.ImageButton btIn;
		protected System.Web.UI.WebControls.ImageButton btAllout;
		protected System.Web.UI.WebControls.ImageButton btOut;
		protected System.Web.UI.WebControls.Label Label4;
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.Label Label3;
		protected System.Web.UI.WebControls.ListBox ltSource;
		protected System.Web.UI.WebControls.ListBox ltTarget;
		protected System.Web.UI.WebControls.ImageButton ImageButton1;
		protected System.Web.UI.WebControls.ImageButton btDownItem;
		protected System.Web.UI.WebControls.ImageButton btUpItem;
		protected System.Web.UI.WebControls.ImageButton btNext;
		protected System.Web.UI.WebControls.Label Label6;
		/// <summary>
		/// Loaded from Session on every request in Page_Load; only row 0 of RPTMaster is used, and
		/// RPTDetail rows with nAreaType 1 are the fields chosen on this page.
		/// </summary>
		public DataTable RPTMaster, RPTDetail;
		protected System.Web.UI.WebControls.DropDownList ddlProject;
		protected System.Web.UI.WebControls.Label Label2;
		protected System.Web.UI.WebControls.TextBox txtnProjectID;
		protected System.Web.UI.WebControls.DropDownList ddlDataView;
		/// <summary>
		/// Scratch row used by btNext_Click while building new detail and master rows; it holds
		/// nothing between requests.
		/// </summary>
		public DataRow NewRow;

		private void Page_Load(object sender, System.EventArgs e) {
			// Runs before the casts so that a missing session table sends the user back to the
			// module list before the tables are read.
			bCheckTableExist();
			RPTMaster = (DataTable)Session["RPTMaster"];
			RPTDetail = (DataTable)Session["RPTDetail"];

			if (!IsPostBack) {
				btNext.Enabled = false;
				// With no master row, or an empty nTemplateID, both tables start empty. Otherwise
				// only nAreaType 1 detail rows are restored into ltTarget in table order, with the
				// Chinese field name as text and sFieldName as value.
				if (RPTMaster.Rows.Count == 0 || RPTMaster.Rows[0]["nTemplateID"].ToString().Trim().Length == 0) {
					RPTMaster.Rows.Clear();
					RPTDetail.Rows.Clear();
				}
				else {
					for (int i = 0; i<RPTDetail.Rows.Count; i++) {
						if (RPTDetail.Rows[i]["nAreaType"].ToString()=="1") {
							string a, b;
							a="";
							b="";
							a = RPTDetail.Rows[i]["sFieldNameCHN"].ToString();
							b = RPTDetail.Rows[i]["sFieldName"].ToString();
							ltTarget.Items.Add(new ListItem(a, b));
						}
					}
				}
				int nCompanyID;
				nCompanyID = 0;
				// A nCompanyID request parameter takes precedence; otherwise nGetCompanyID
				// supplies the company.
				if (Request.Params["nCompanyID"] != null) 
					nCompanyID = int.Parse(Request.Params["nCompanyID"].ToString());
				else
					nCompanyID = nGetCompanyID();

				// Order matters: the project list must be filled before GetDataView, because
				// GetDataView reselects the template's project in it.
				ListAllProject(nCompanyID);
				GetDataView();
				if (ddlProject.SelectedItem != null)
					txtnProjectID.Text =ddlProject.SelectedItem.Value;
				// A positive numeric nTemplateID marks an existing template, so its project and
				// view are locked. For example, nTemplateID 5 disables both lists, while 0 or an
				// empty value leaves them editable.
				if (RPTMaster.Rows.Count>0 && new CALDETEC.Web.Toolkit.CheckData().IfStrToInt(RPTMaster.Rows[0]["nTemplateID"].ToString()) && int.Parse(RPTMaster.Rows[0]["nTemplateID"].ToString())>0) {
					ddlDataView.Enabled=false;
					ddlProject.Enabled=false;
				
				}
			}
		}

		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e) {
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
		private void InitializeComponent() {    
			this.ddlProject.SelectedIndexChanged += new System.EventHandler(this.ddlProject_SelectedIndexChanged);
			this.ddlDataView.SelectedIndexChanged += new System.EventHandler(this.ddlDataView_SelectedIndexChanged);
			this.btInAll.Click += new System.Web.UI.ImageClickEventHandler(this.btInAll_Click);
			this.btIn.Click += new System.Web.UI.ImageClickEventHandler(this.btIn_Click);
			this.btAllout.Click += new System.Web.UI.ImageClickEventHandler(this.btAllout_Click);
			this.btOut.Click += new System.Web.UI.ImageClickEventHandler(this.btOut_Click);
			this.btDownItem.Click += new System.Web.UI.ImageClickEventHandler(this.btDownItem_Click);
			this.btUpItem.Click += new System.Web.UI.ImageClickEventHandler(this.btUpItem_Click);
			this.ImageButton1.Click += new System.Web.UI.ImageClickEventHandler(this.ImageButton1_Click);
			this.btNext.Click += new System.Web.UI.ImageClickEventHandler(this.btNext_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		/// <summary>
		/// Refills ddlDataView with every data dictionary entry behind a placeholder of value -1 at
		/// index 0, which GetObjectInfo treats as no choice. If no entries come back, only the
		/// placeholder remains. With a template row, both lists are reselected by comparing item
		/// values with row 0's nProjectID and nObjectID. SelectedIndex -1 first clears the old
		/// selection, and if several items match, the last one wins.
		/// </summary>
		private void GetDataView() {
			DataAccess.DataDictionaryMasterDB objDataDictionaryMasterDB = new DataAccess.DataDictionaryMasterDB();
			DataDictionaryMasterDetail[] objDataDictionaryMasterDetail = objDataDictionaryMasterDB.GetDataDictionaryMasterInfo("*", "", "");

			TraceDebug.nWriteLog(0, "自定义报表:界面层", "GetDataView", objDataDictionaryMasterDetail, typeof(DataDictionaryMasterDetail));
			ddlDataView.Items.Clear();
			ddlDataView.Items.Add(new ListItem("-选择视图-", "-1"));
			if (objDataDictionaryMasterDetail == null || objDataDictionaryMasterDetail.Length == 0)
				return;
			for (int i = 0; i<=objDataDictionaryMasterDetail.Length-1; i++)
				ddlDataView.Items.Add(new ListItem(objDataDictionaryMasterDetail[i].sObjectNameCHN, objDataDictionaryMasterDetail[i].nObjectID.ToString()));

			if (RPTMaster.Rows.Count>0) {
				ddlProject.SelectedIndex = -1;
				for (int j = 0; j<ddlProject.Items.Count; j++) 
					if (ddlProject.Items[j].Value==RPTMaster.Rows[0]["nProjectID"].ToString()) 
						ddlProject.SelectedIndex=j;

				ddlDataView.SelectedIndex=-1;
				for (int j = 0; j<ddlDataView.Items.Count; j++) 
					if (ddlDataView.Items[j].Value==RPTMaster.Rows[0]["nObjectID"].ToString()) 
						ddlDataView.SelectedIndex=j;
				GetObjectInfo();
			}
		}

		private void ImageButton1_Click(object sender, System.Web.UI.ImageClickEventArgs e) {
			string strValue;
			// Returns to the module list for the project id currently held in txtnProjectID.
			strValue = "ReportModuleList.aspx?nProjectID="+txtnProjectID.Text;
			Response.Redirect(strValue);
		}

		private void ddlDataView_SelectedIndexChanged(object sender, System.EventArgs e) {
			GetObjectInfo();
		}

		/// <summary>
		/// The next step is allowed only for a real view, that is, a selection other than the index
		/// 0 placeholder. The move-out buttons are enabled here without checking whether ltSource
		/// has items.
		/// </summary>
		private void GetObjectInfo() {
			if (ddlDataView.SelectedItem == null) {
				btNext.Enabled = false;
				return;
			}
			if (ddlDataView.SelectedIndex==0) {
				btNext.Enabled = false;
				return;
			}
			btNext.Enabled = true;
			btOut.Enabled = true;
			btAllout.Enabled = true;
			int nObjectID;
			nObjectID = int.Parse(ddlDataView.SelectedItem.Value);
			GetDataField(nObjectID);
		}

		/// <summary>
		/// Lists the fields of view ObjectID in ltSource, skipping any field whose name appears in
		/// any RPTDetail row of any area type, so a chosen field is not offered twice. The filter
		/// passed is "=" plus the id, e.g. "=12" for object 12.
		/// </summary>
		private void GetDataField(int ObjectID) {
			ltSource.Items.Clear();
			DataAccess.DataDictionaryDetailDB objDataDictionaryDetailDB = new DataAccess.DataDictionaryDetailDB();
			DataDictionaryDetailDetail[] objDataDictionaryDetailDetail = objDataDictionaryDetailDB.GetDataDictionaryDetailInfo("*", "nObjectID", "="+ObjectID.ToString());
			if (objDataDictionaryDetailDetail == null || objDataDictionaryDetailDetail.Length == 0)
				return;
			bool flag = false;
			for (int i = 0; i<=objDataDictionaryDetailDetail.Length-1; i++) {
				flag = false;
				for (int j = 0; j<RPTDetail.Rows.Count; j++) 
					if (objDataDictionaryDetailDetail[i].sFieldName == RPTDetail.Rows[j]["sFieldName"].ToString()) {
						flag = true;
						break;
					}
				if (!flag) 
					ltSource.Items.Add(new ListItem(objDataDictionaryDetailDetail[i].sFieldNameCHN, objDataDictionaryDetailDetail[i].sFieldName));
			}
		}

		#region 按钮单击事件
		/// <summary>
		/// Moves the selected source item to the end of ltTarget and keeps a selection at the same
		/// position in ltSource. Removing index 2 of three items leaves two, so index 1 is
		/// selected; removing the only item sets index -1.
		/// </summary>
		private void btOut_Click(object sender, System.Web.UI.ImageClickEventArgs e) {
			if (ltSource.SelectedItem == null)
				return;
			ListItem tmp;
			int intIndex;
			tmp = ltSource.SelectedItem;
			intIndex = ltSource.SelectedIndex;
			ltTarget.Items.Add(tmp);
			ltSource.Items.Remove(tmp);
			if (intIndex == ltSource.Items.Count)
				ltSource.SelectedIndex = intIndex - 1;
			else 
				ltSource.SelectedIndex = intIndex;
			ltTarget.SelectedIndex = ltTarget.Items.Count - 1;
			SetButtonStatus();
		}

		/// <summary>
		/// Copies every item across in order and clears the source only afterwards, so the loop
		/// count stays fixed while it runs.
		/// </summary>
		private void btAllout_Click(object sender, System.Web.UI.ImageClickEventArgs e) {
			for (int i = 0; i < ltSource.Items.Count; i++)  
				ltTarget.Items.Add(ltSource.Items[i]);
			this.ltSource.Items.Clear();
			SetButtonStatus();
		}

		/// <summary>
		/// Mirror of btOut_Click, moving the selected item from ltTarget back to the end of
		/// ltSource.
		/// </summary>
		private void btIn_Click(object sender, System.Web.UI.ImageClickEventArgs e) {
			if (ltTarget.SelectedItem == null)
				return;
			ListItem tmp;
			int intIndex;
			tmp = ltTarget.SelectedItem;
			intIndex = ltTarget.SelectedIndex;
			ltSource.Items.Add(tmp);
			ltTarget.Items.Remove(tmp);
			if (intIndex == ltTarget.Items.Count)
				ltTarget.SelectedIndex = intIndex - 1;
			else 
				ltTarget.SelectedIndex = intIndex;
			ltSource.SelectedIndex = ltSource.Items.Count - 1;
			SetButtonStatus();
		}

		private void btInAll_Click(object sender, System.Web.UI.ImageClickEventArgs e) {
			for (int i = 0; i < ltTarget.Items.Count; i++)  
				ltSource.Items.Add(ltTarget.Items[i]);
			this.ltTarget.Items.Clear();
			SetButtonStatus();
		}

		/// <summary>
		/// Enables each pair of move buttons only when the list they take items from is not empty;
		/// the up and down buttons are left as they are.
		/// </summary>
		private void SetButtonStatus() {
			btOut.Enabled = (ltSource.Items.Count > 0);
			btAllout.Enabled = (ltSource.Items.Count > 0);
			btIn.Enabled = (ltTarget.Items.Count > 0);
			btInAll.Enabled = (ltTarget.Items.Count > 0);
		}

		/// <summary>
		/// Moves the selected target item one place up and keeps it selected, e.g. index 2 is
		/// reinserted at 1. The first item cannot move up.
		/// </summary>
		private void btUpItem_Click(object sender, System.Web.UI.ImageClickEventArgs e) {
			if (ltTarget.SelectedItem == null)
				return;
			int a = ltTarget.SelectedIndex;
			if (a==0) 
				return;
			ListItem tmp = ltTarget.SelectedItem;
			ltTarget.Items.Remove(tmp);
			ltTarget.Items.Insert(a-1, tmp);
			ltTarget.SelectedIndex = a-1;
		}

		/// <summary>
		/// The last item cannot move down; any other item is removed and reinserted at a+1.
		/// </summary>
		private void btDownItem_Click(object sender, System.Web.UI.ImageClickEventArgs e) {
			if (ltTarget.SelectedItem == null)
				return;
			int a = ltTarget.SelectedIndex;
			if (a == ltTarget.Items.Count-1) 
				return;
			ListItem tmp = ltTarget.SelectedItem;
			ltTarget.Items.Remove(tmp);
			ltTarget.Items.Insert(a+1, tmp);
			ltTarget.SelectedIndex = a+1;
		}

		#endregion

		/// <summary>
		/// Does nothing when ltTarget is empty or the selected view has no fields. The view's field
		/// definitions are fetched again so that type and length can be copied into new detail
		/// rows.
		/// </summary>
		private void btNext_Click(object sender, System.Web.UI.ImageClickEventArgs e) {
			if (ltTarget.Items.Count == 0)
				return;
			TraceDebug.nWriteLog(0, "自定义报表:界面层", "btNext_Click", ddlDataView.SelectedItem.Value);
			DataAccess.DataDictionaryDetailDB objDataDictionaryDetailDB = new DataAccess.DataDictionaryDetailDB();
			CALDETEC.Common.Data.DataDictionaryDetailDetail[] objDataDictionaryDetailDetail = objDataDictionaryDetailDB.GetDataDictionaryDetailInfo("*", "nObjectID", "="+int.Parse(ddlDataView.SelectedItem.Value).ToString());
			TraceDebug.nWriteLog(0, "自定义报表:界面层", "btNext_Click", objDataDictionaryDetailDetail, typeof(CALDETEC.Common.Data.DataDictionaryDetailDetail));
			if (objDataDictionaryDetailDetail == null || objDataDictionaryDetailDetail.Length == 0)
				return;

			int i, j, k;
			bool flag = false;
			// Deletes nAreaType 1 rows whose field is no longer in ltTarget, keeping rows of other
			// area types. The i-- rechecks the row that slides into the freed index.
			for (i = 0; i<RPTDetail.Rows.Count; i++) {
				if (RPTDetail.Rows[i]["nAreaType"].ToString() != "1") 
					continue;
				flag = false;
				for (j = 0; j< ltTarget.Items.Count; j++) 
					if (RPTDetail.Rows[i]["sFieldName"].ToString() == ltTarget.Items[j].Value) {
						flag = true;
						break;
					}
				if (!flag) {
					RPTDetail.Rows.RemoveAt(i);
					i--;
				}
			}
			// Appends a row, in ltTarget order, for each target field not matched by name in any
			// detail row. Rows already present keep their positions in RPTDetail.
			for (j = 0; j< ltTarget.Items.Count; j++) {
				flag = false;
				for (i = 0; i<RPTDetail.Rows.Count; i++) {
					if (RPTDetail.Rows[i]["sFieldName"].ToString() == ltTarget.Items[j].Value) {
						flag = true;
						break;
					}
				}
				if (!flag) {
					NewRow = RPTDetail.NewRow();
					NewRow["sFieldName"] = ltTarget.Items[j].Value;
					NewRow["sFieldNameCHN"] = ltTarget.Items[j].Text;
					NewRow["nAreaType"] = 1;
					// sFieldType and nValueLen come from the dictionary field with the same name;
					// if none matches, they stay unset.
					for (k = 0; k< objDataDictionaryDetailDetail.Length; k++) {
						if (ltTarget.Items[j].Value == objDataDictionaryDetailDetail[k].sFieldName) {
							NewRow["sFieldType"] = objDataDictionaryDetailDetail[k].sType;
							NewRow["nValueLen"] = objDataDictionaryDetailDetail[k].nFieldLength;
							break;
						}
					}
					// Layout, sort, group and id columns of a new field all start at 0.
					NewRow["nControlHandleID"] = 0;
					NewRow["nControlType"] = 0;
					NewRow["nControlWidth"] = 0;
					NewRow["nFieldFontSize"] = 0;
					NewRow["nLeftPosition"] = 0;
					NewRow["nSortOrder"] = 0;
					NewRow["nSortUpDown"] = 0;
					NewRow["nTemplateID"] = 0;
					NewRow["nTopPosition"] = 0;
					NewRow["nAtivityStatus"] = 0; 
					NewRow["nGroupOrder"] = 0;
					NewRow["nTemplateDetailID"] = 0;
					RPTDetail.Rows.Add(NewRow);
				}
			}

			//RPTmaster
			if (RPTMaster.Rows.Count ==0) {
				// A first save creates the single master row with the project, the view, the
				// view's name as template name, template id 0 and fixed default margins, row count
				// and page size.
				NewRow = RPTMaster.NewRow();
				NewRow["nProjectID"] = int.Parse(txtnProjectID.Text);
				NewRow["nObjectID"] = int.Parse(ddlDataView.SelectedItem.Value);
				NewRow["nTemplateID"] = 0;
				NewRow["sTemplateName"] = ddlDataView.SelectedItem.Text;
				NewRow["nTopMargin"] = 20;
				NewRow["nBottomMargin"] = 20;
				NewRow["nLeftMargin"] = 20;
				NewRow["nRighMargin"] = 20;
				NewRow["nRowCounts"] = 20;
				NewRow["nTemplateHeight"] = 1100;
				NewRow["nTemplateWidth"] = 790;
				NewRow["sDefaultCondition"] = "";
				NewRow["sChineseCondition"] = "";
				RPTMaster.Rows.Add(NewRow);
			}
			else if (RPTMaster.Rows.Count >0) {
				// An existing master row keeps its template id and layout values; only project,
				// view and template name follow the current choices.
				RPTMaster.Rows[0]["nProjectID"] = int.Parse(txtnProjectID.Text);
				RPTMaster.Rows[0]["nObjectID"] = int.Parse(ddlDataView.SelectedItem.Value);
				RPTMaster.Rows[0]["sTemplateName"] = ddlDataView.SelectedItem.Text;
			}
			// Checked again before the tables are written back to Session and the wizard moves to
			// step 2 with the project id.
			bCheckTableExist();
			Session["RPTDetail"] = RPTDetail;
			Session["RPTMaster"] = RPTMaster;
			string strValue;
			strValue = "ReportStep2.aspx";
			strValue += "?nProjectID="+txtnProjectID.Text+"&sPageCode=ReportModuleList";
			Response.Redirect(strValue);
		}
		/// <summary>
		/// Redirects to the module list when either wizard table is missing from Session.
		/// </summary>
		private void bCheckTableExist() {
			if (Session["RPTMaster"] == null || Session["RPTDetail"] == null) 
				Response.Redirect("ReportModuleList.aspx");
		}

		/// <summary>
		/// Queries the company's projects, passing the returned fields, the filter column and the
		/// filter text " = id" as parallel arrays, then selects the last project. With no projects
		/// the selected index stays -1.
		/// </summary>
		private void ListAllProject(int nCompanyID) {
			//公司项目列表
			ddlProject.Items.Clear();
			string[] strField    = new string[2];
			string[] strFieldObj = new string[1];
			string[] strValue    = new string[1];
			strField[0] = "nProjectID";
			strField[1] = "sProjectName";
			strFieldObj[0] = "nCompanyID";
			strValue[0] = " = " + nCompanyID.ToString();
			TraceDebug.nWriteLog(0, "自定义报表:界面层", "ListAllProject", strField);
			TraceDebug.nWriteLog(0, "自定义报表:界面层", "ListAllProject", strFieldObj);
			TraceDebug.nWriteLog(0, "自定义报表:界面层", "ListAllProject", strValue);
			
			CALDETEC.DataAccess.RealtyProjectsDB objRealtyProjectsDB = new CALDETEC.DataAccess.RealtyProjectsDB();
			CALDETEC.Common.Data.RealtyProjectsDetail[] objRealtyProjectsDetail = objRealtyProjectsDB.GetRealtyProjectsInfo(strField, strFieldObj, strValue);
			TraceDebug.nWriteLog(0, "自定义报表:界面层", "ListAllProject", objRealtyProjectsDetail, typeof(CALDETEC.Common.Data.RealtyProjectsDetail));
			
			if (objRealtyProjectsDetail != null && objRealtyProjectsDetail.Length>0) {
				for (int i=0; i<objRealtyProjectsDetail.Length; i++) {
					ddlProject.Items.Add(new ListItem(objRealtyProjectsDetail[i].sProjectName ,objRealtyProjectsDetail[i].nProjectID.ToString()));
				}
			}
			ddlProject.SelectedIndex = -1;
			ddlProject.SelectedIndex = ddlProject.Items.Count - 1;
		}

		/// <summary>
		/// Copies the chosen project id to the text box and Session and rebuilds the view list.
		/// When a template row exists, that rebuild reselects the template's project.
		/// </summary>
		private void ddlProject_SelectedIndexChanged(object sender, System.EventArgs e) {
			if (ddlProject.SelectedIndex >= 0) {
				txtnProjectID.Text =ddlProject.SelectedItem.Value;
				GetDataView();
				Session["nProjectID"] =ddlProject.SelectedItem.Value;
			}
		}
	}
}
