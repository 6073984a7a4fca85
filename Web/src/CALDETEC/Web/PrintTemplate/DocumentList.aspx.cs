/*
 * Lists the current company's realty projects in one grid and, for the chosen project, its
 * document types in a second grid, with a button strip for creating, editing, saving and deleting
 * a type. Selecting a project stores its ID in session and calls LoadDocumnetList; selecting a
 * type copies its name, data object and print type into the edit fields. txtStatus carries the
 * edit mode between postbacks: "1" makes the next save insert, "0" makes it update the selected
 * type. The type grid's delete command opens a template design window for that row.
 */
namespace CALDETEC.Web.PrintTemplate
{
	#region

	using System;
	using System.Data;
	using System.Web;
	using System.Web.SessionState;
	using System.Web.UI;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using Microsoft.Web.UI.WebControls;

	using CALDETEC.Common;
	using CALDETEC.Common.Data;

	using CALDETEC.DataAccess;
	#endregion

	public partial class DocumentList : PageBase
	{
		protected System.Web.UI.WebControls.DataGrid dgProject;
		protected System.Web.UI.WebControls.Label Label3;
		protected System.Web.UI.WebControls.DropDownList ddlDataSource;
		protected System.Web.UI.WebControls.Label Label2;
		protected System.Web.UI.WebControls.TextBox txtDocName;
		protected System.Web.UI.WebControls.Label lable;
		protected System.Web.UI.WebControls.DataGrid dgDocumentType;
		protected System.Web.UI.WebControls.TextBox txtStatus;
		protected System.Web.UI.WebControls.DropDownList ddlPrintType;
		protected CALDETEC.Web.Include.UCButtonList UCDocList;
	
		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			base.OnInit(e);
			// The UCDocList image buttons are wired here in OnInit, on every request, so their
			// clicks are handled on the postbacks they raise.
			CALDETEC_PageInit(this);
			UCDocList.ibtInsert.Click +=new ImageClickEventHandler(DcoTypeInsert_Click);
			UCDocList.ibtSave.Click +=new ImageClickEventHandler(DcoTypeSave_Click);
			UCDocList.ibtDelete.Click +=new ImageClickEventHandler(DcoTypeDelete_Click);
			UCDocList.ibtCancel.Click +=new ImageClickEventHandler(DcoTypeCancel_Click);
			UCDocList.ibtUpdate.Click +=new ImageClickEventHandler(DcoTypeUpdate_Click);
		}
                
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.dgProject.PageIndexChanged += new DataGridPageChangedEventHandler(this.dgProject_PageIndexChanged);
			this.dgProject.SelectedIndexChanged += new System.EventHandler(this.Datagrid1_SelectedIndexChanged);
			this.dgDocumentType.PageIndexChanged += new DataGridPageChangedEventHandler(this.dgDocumentType_PageIndexChanged);
			this.dgDocumentType.DeleteCommand += new DataGridCommandEventHandler(this.dgDocumentType_DeleteCommand);
			this.dgDocumentType.SelectedIndexChanged += new System.EventHandler(this.dgDocumentType_SelectedIndexChanged);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion
		/// <summary>
		/// Per-request value: it starts at 0 on each request and is set from the selected project
		/// row just before LoadDocumnetList runs.
		/// </summary>
		int nProjectID = 0;
	
		/// <summary>
		///	页面调出时运行该代码
		/// </summary>
		/// <param name="sender">对象引用</param>
		/// <param name="e">影响因素的参数,如鼠标/键盘动作</param>
		private void Page_Load(object sender, System.EventArgs e)
		{

			// Only the first load binds the grids and dropdown; postbacks keep their contents from
			// view state.
			if (!IsPostBack)
			{
				
				GetProject();
				
				if(dgProject.Items.Count>0)
				{
					// Forces row 0 selected and calls the project handler directly; its null
					// arguments are never read.
					if (dgProject.SelectedIndex<0) dgProject.SelectedIndex=0;
					Datagrid1_SelectedIndexChanged(null,null);
				}
				LoadDataObject();
				// The edit inputs stay locked until Insert or Update unlocks them.
				DocTypeEnabled(false);
			}
		}
		private void LoadDataObject()
		{

			DataDictionaryMasterDB objDataDictionaryMasterDB=new DataDictionaryMasterDB();
			// Asks for all columns with no filter field; each row becomes a list item valued by
			// nObjectID and labelled by sObjectNameCHN.
			DataDictionaryMasterDetail[] objData=objDataDictionaryMasterDB.GetDataDictionaryMasterInfo("*","","");
			DataTable dtDataDictionaryMaster=ArraryToDataTable.rConvertArraryToDataTable(objData,typeof(DataDictionaryMasterDetail));

			ddlDataSource.DataSource=dtDataDictionaryMaster;
			ddlDataSource.DataValueField="nObjectID";
			ddlDataSource.DataTextField="sObjectNameCHN";
			ddlDataSource.DataBind();

		}
		private void GetProject()
		{
			int nCompany=nGetCompanyID();
			RealtyProjectsDB objRealtyProjectsBD=new RealtyProjectsDB();
			// The condition is built as "=" plus the ID, so company 5 gives field "nCompanyID" and
			// condition "=5".
			RealtyProjectsDetail[] objRealtyProjects=objRealtyProjectsBD.GetRealtyProjectsInfo("*","nCompanyID","="+nCompany.ToString());
			DataTable dtRealtyProject=ArraryToDataTable.rConvertArraryToDataTable(objRealtyProjects,typeof(RealtyProjectsDetail));
			dgProject.DataSource=dtRealtyProject;
			dgProject.DataBind();
			// After binding, a grid with no selection gets row 0 selected, because the handlers
			// read SelectedItem.
			if (dgProject.SelectedIndex==-1) dgProject.SelectedIndex=0;
		}
		private void dgDocumentType_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			int nDocType=0;
			if (dgDocumentType.SelectedIndex>=0) 
			{
				// This page reads cells by position: 0 name, 1 data object text, 3 type ID, 4 data
				// object ID, 5 print type.
				nDocType=int.Parse(dgDocumentType.SelectedItem.Cells[3].Text);
				// Errors while selecting the dropdowns are swallowed, so the name is still copied.
				try
				{
					ddlSelected(ddlDataSource,dgDocumentType.SelectedItem.Cells[4].Text);
					ddlSelected(ddlPrintType,dgDocumentType.SelectedItem.Cells[5].Text);
				}
				catch{}

				txtDocName.Text=dgDocumentType.SelectedItem.Cells[0].Text;
			}

		}
		private void ddlSelected(DropDownList ddlObject,string ID)
		{
			// An empty ID, or one that matches no item, leaves the current selection unchanged.
			if (ID!="")
			{
				for(int i=0;i<ddlObject.Items.Count;i++)
					if (ID==ddlObject.Items[i].Value.ToString())
				{
					// The old selection is cleared first because a DropDownList cannot render with
					// two items selected.
					ddlObject.SelectedIndex = -1;
					ddlObject.Items[i].Selected=true;
					break;
				}
			}
		}
		private void dgDocumentType_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			dgDocumentType.CurrentPageIndex=e.NewPageIndex;
			// The project ID is re-read from the selected row because the field does not survive
			// between requests.
			nProjectID=int.Parse(dgProject.SelectedItem.Cells[1].Text);
			LoadDocumnetList();
		}
		private void Datagrid1_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			nProjectID=int.Parse(dgProject.SelectedItem.Cells[1].Text);
			Session["nProjectID"]=nProjectID.ToString();
			LoadDocumnetList();
		}

		private void dgProject_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// If the new page index cannot be set, the grid falls back to page 0 before rebinding.
			try
			{
				dgProject.CurrentPageIndex=e.NewPageIndex;
			}
			catch
			{
				dgProject.CurrentPageIndex=0;
			}
			GetProject();
		}

		private void DcoTypeInsert_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			DocTypeEnabled(true);
			txtDocName.Text ="";
			if (ddlDataSource.Items.Count>0) ddlDataSource.SelectedIndex =0;
			// Mode "1" tells Save to insert a new type.
			txtStatus.Text="1";
		}

		private void DcoTypeCancel_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			DocTypeEnabled(false);
			// Cancel only locks the inputs and resets the mode; their text stays.
			txtStatus.Text="0";
		}

		private void DcoTypeUpdate_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Without a selected type there is nothing to edit.
			if (dgDocumentType.SelectedItem==null) return;
			txtDocName.Text =dgDocumentType.SelectedItem.Cells[0].Text;
			
			if (ddlDataSource.Items.Count>0)
			{
				// The data source is matched by its display text in cell 1, not by ID.
				for(int i=0;i<ddlDataSource.Items.Count;i++)
					if (ddlDataSource.Items[i].Text==dgDocumentType.SelectedItem.Cells[1].Text)
				{
					ddlDataSource.SelectedIndex=i;
					break;
				}
			}
			DocTypeEnabled(true);
			// Mode "0" tells Save to update the selected type.
			txtStatus.Text="0";

		}

		private void DcoTypeDelete_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			if (dgDocumentType.SelectedIndex>=0)
			{ 
				DocumentTypeDB objDocumentType=new DocumentTypeDB();
				objDocumentType.nDeleteDocumentType(int.Parse(dgDocumentType.SelectedItem.Cells[3].Text));
				DocTypeEnabled(false);
				txtStatus.Text="0";
			}
			else
				Response.Write("<script language='JavaScript'>alert(\"请选择文档类型\")</script>");
			// The list is reloaded whether or not a row was deleted.
			LoadDocumnetList();
		}
		private void DcoTypeSave_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			DocumentTypeDB objDocumentType;
			if (txtStatus.Text=="1")
			{
				DocumentTypeDetail objDTDetail=new DocumentTypeDetail();
				// The project comes from nGetProjectID, not from the nProjectID field.
				objDTDetail.nDataObjectID =int.Parse(ddlDataSource.SelectedItem.Value);
				objDTDetail.nProjectID =nGetProjectID();
				objDTDetail.sDocumentName=txtDocName.Text;
				// If the print type cannot be parsed, the detail keeps its default nPrintType.
				try
				{
					objDTDetail.nPrintType =int.Parse(ddlPrintType.SelectedItem.Value);
				}
				catch{}
				objDocumentType=new DocumentTypeDB();
				objDocumentType.nInsertDocumentType(objDTDetail);

			}
			else if (dgDocumentType.SelectedItem!=null)
			{
				objDocumentType=new DocumentTypeDB();
				// The stored record is loaded first so that fields not on this form keep their
				// values; the data object is replaced only if the dropdown has a selection.
				DocumentTypeDetail objDTDetail=objDocumentType.GetDocumentTypeInfo(int.Parse(dgDocumentType.SelectedItem.Cells[3].Text));
				if (ddlDataSource.SelectedIndex>=0) objDTDetail.nDataObjectID=int.Parse(ddlDataSource.SelectedItem.Value);

				objDTDetail.sDocumentName=txtDocName.Text;
				try
				{
					objDTDetail.nPrintType =int.Parse(ddlPrintType.SelectedItem.Value);
				}
				catch{}
				objDocumentType.nUpdateDocumentType(objDTDetail);
			}
			DocTypeEnabled(false);
			txtStatus.Text="0";
			// After either branch, the project grid is rebuilt and the selection handler re-run so
			// the type list shows the change.
			GetProject();
			if(dgProject.Items.Count>0)
			{
				if (dgProject.SelectedIndex<0) dgProject.SelectedIndex=0;
				Datagrid1_SelectedIndexChanged(null,null);
			}
			LoadDocumnetList();
		}
		private void DocTypeEnabled(bool Enabled) 
		{
			txtDocName.Enabled =Enabled;
			ddlPrintType.Enabled =Enabled;
			ddlDataSource.Enabled =Enabled;
		}

		/// <summary>
		/// A row's command opens a new browser window: print type "1" goes to DocumentSet.aspx,
		/// anything else to DocumentDesign.aspx.
		/// </summary>
		private void dgDocumentType_DeleteCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{

			int nDocType=0;
			if (e.Item.ItemIndex>=0)
			{ 
				nDocType=int.Parse(e.Item.Cells[3].Text);
				string sGO = "DocumentDesign.aspx";
				try
				{
					string sPrintType = e.Item.Cells[5].Text;
					if(sPrintType == "1") sGO = "DocumentSet.aspx";
				}
				catch{}

				string sText="<script language='JavaScript'>";
				// For example, type 7, project 2 and data object 3 give
				// DocumentDesign.aspx?nDocumentType=7&nProjectID=2&nDataObjectID=3&sPageCode=DocumentList.
				sText+="	window.open ('"+sGO+"?nDocumentType="+nDocType.ToString()+"&nProjectID="+nGetProjectID().ToString()+"&nDataObjectID="+e.Item.Cells[4].Text+"&sPageCode=DocumentList', '打印模板设置') ";
				sText+="</script>";
				Response.Write(sText);
			}

		}



	}
}
