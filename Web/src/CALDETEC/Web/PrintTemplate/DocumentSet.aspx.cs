/*
 * Runs a web page for setting up print templates for one document type. It lists the type's pages,
 * the objects placed on the selected page and the data-dictionary fields they can bind to, and it
 * previews the page's Word document as HTML. OnInit resolves the document type and loads the
 * preview control. Page_Load resolves the dictionary id and the current page, then rebuilds the
 * object grid and the preview on every request. Page edits and object edits each swap
 * Insert/Update/Delete for Save/Cancel, and the hidden boxes txtEditStatus and
 * txtControlEditStatus tell the Save handlers whether to insert ("1") or update ("0").
 */
namespace CALDETEC.Web.PrintTemplate
{
	using System;
	using DataAccess;
	using Word;
    using System.Data;
    using System.Web.UI.WebControls;
    using CALDETEC.Common.Data;
    using CALDETEC.Common;
    using CALDETEC.Web;
    using System.IO;

	public class DocumentSet : PageBase
	{
        /// <summary>
        /// Dictionary object whose fields fill dgFieldList; taken from the nDataObjectID query
        /// value and left at 0 when it is absent.
        /// </summary>
        int nDictionaryID = 0;
		/// <summary>
		/// Page number of the selected template page, parsed from fixedtxtPage in Page_Load; new
		/// and repositioned objects are stored under it.
		/// </summary>
		int nPage=0;

        /// <summary>
        /// Document type that filters every page and structure query; set in OnInit from the query
        /// string or the hidden fixedDocType box.
        /// </summary>
        int nDocumentType = 0;
        /// <summary>
        /// Replaced by nGetProjectID() in every Page_Load, so the initial value is seen only before
        /// that call.
        /// </summary>
        private int nProjectID = 8;

        protected System.Web.UI.WebControls.Panel pnlTemplate;
        protected System.Web.UI.WebControls.ValidationSummary ValidationSummary5;
        protected System.Web.UI.WebControls.TextBox fixedtxtProperty;
        protected System.Web.UI.WebControls.Label Label14;
        protected System.Web.UI.WebControls.DataGrid dgField;
        protected System.Web.UI.WebControls.Label Label8;
        protected System.Web.UI.WebControls.Label Label5;
        protected System.Web.UI.WebControls.TextBox txtDefault;
        protected System.Web.UI.WebControls.CheckBox fixedchkTableField;
        protected System.Web.UI.WebControls.CheckBox chkTextBox;
        protected System.Web.UI.WebControls.ImageButton ibtControlInsert;
        protected System.Web.UI.WebControls.ImageButton ibtControlUpdate;
        protected System.Web.UI.WebControls.ImageButton ibtControlDelete;
        protected System.Web.UI.WebControls.ImageButton ibtControlSave;
        protected System.Web.UI.WebControls.ImageButton ibtControlCancel;
        protected System.Web.UI.WebControls.DataGrid dgFieldList;
        protected System.Web.UI.WebControls.TextBox fixedDocType;
        protected System.Web.UI.WebControls.TextBox fixedtxtPage;
        protected System.Web.UI.WebControls.TextBox txtEditStatus;
        protected System.Web.UI.WebControls.TextBox txtControlEditStatus;
        protected System.Web.UI.WebControls.TextBox txtCurrentObject;
        protected System.Web.UI.WebControls.ImageButton ibtCancel;
        protected System.Web.UI.WebControls.ImageButton ibtSave;
        protected System.Web.UI.WebControls.ImageButton ibtDelete;
        protected System.Web.UI.WebControls.ImageButton ibtUpdate;
        protected System.Web.UI.WebControls.ImageButton ibtInsert;
        protected System.Web.UI.WebControls.TextBox txtTopMargin;
        protected System.Web.UI.WebControls.Label Label9;
        protected System.Web.UI.WebControls.TextBox txtLeftMargin;
        protected System.Web.UI.WebControls.Label Label10;
        protected System.Web.UI.WebControls.TextBox txtPageNum;
        protected System.Web.UI.WebControls.Label Label12;
        protected System.Web.UI.WebControls.Label Label13;
        protected System.Web.UI.WebControls.DataGrid dgPage;
        protected System.Web.UI.WebControls.LinkButton lbtUpLoad;
        protected System.Web.UI.WebControls.Label Label6;
        protected System.Web.UI.WebControls.ImageButton ibtUpPic;
        protected System.Web.UI.WebControls.ImageButton ibtCnlPic;
        protected System.Web.UI.WebControls.Panel pnlSelPic;
        protected System.Web.UI.WebControls.TextBox txtFilePath;
        protected System.Web.UI.WebControls.TextBox txtField;
        protected System.Web.UI.WebControls.TextBox txtWordField;
        protected System.Web.UI.WebControls.TextBox txtLocation;
        /// <summary>
        /// Preview control created once per request in OnInit and re-added to pnlTemplate by
        /// LoadAllPageObject.
        /// </summary>
        private System.Web.UI.UserControl UCOutPutHtml;

		/// <summary>
		/// Resolves ids before any loading, because LoadAllPageObject and the save handlers read
		/// nDictionaryID, nPage and fixedtxtPage.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
            if (Request["nDataObjectID"] != null)
                nDictionaryID = int.Parse(Request["nDataObjectID"].ToString());
            nProjectID = nGetProjectID();
            // A selected page row takes priority over the posted fixedtxtPage value; its Cells[1]
            // holds the page number.
            if (dgPage.SelectedItem!=null)
            fixedtxtPage.Text = dgPage.SelectedItem.Cells[1].Text;

            // nPage stays 0 when no page is known yet, for example when the document type has no
            // pages.
            if (fixedtxtPage.Text != "")
                nPage = int.Parse(fixedtxtPage.Text);


			if(!IsPostBack)
			{
				// On first load this selects the first page, if there is one, which fills
				// fixedtxtPage before LoadAllPageObject below runs.
				LoadDocumentPage(nDocumentType);
				LoadAllDataFields();
			}
			// Runs on every request, postbacks included, so the preview control is added back to
			// the panel and dgField has a DataTable source before any click handler reads it.
			LoadAllPageObject();
			if(!IsPostBack)
				EnabledControlEdit(false);
		}
				
		/// <summary>
		/// Binds dgPage to every page of the given type. If a page exists, it selects row 0, fills
		/// the edit boxes through dgPage_SelectedIndexChanged and switches the next page save to
		/// update mode ("0"). With no pages, the next save inserts ("1") and the upload link shows
		/// its upload caption.
		/// </summary>
		private void LoadDocumentPage(int nDocType)
		{
			DocumentPageDB db=new DocumentPageDB();
			DocumentPageDetail[] details=db.GetDocumentPageInfo("*","nDocumentType","="+nDocType.ToString());

			DataTable dt=ArraryToDataTable.rConvertArraryToDataTable(details,typeof(DocumentPageDetail));
			
            dgPage.DataSource=dt;
            dgPage.DataBind();

			txtEditStatus.Text="1";	
			lbtUpLoad.Text="上传文档";

			if(dgPage.Items.Count>0)
			{
				dgPage.SelectedIndex=0;
				// Called directly with null arguments; the handler only reads dgPage, so the nulls
				// do no harm.
				dgPage_SelectedIndexChanged(null,null);
				lbtUpLoad.Text="更新文档";
				txtEditStatus.Text="0";	
			}
		}

		/// <summary>
		/// Binds dgFieldList to the fields of the dictionary object nDictionaryID; Cells[1] of a
		/// row is later used as the bound table field name.
		/// </summary>
		private void LoadAllDataFields()
		{
            //表信息
            DataDictionaryDetailDB db = new DataDictionaryDetailDB();
            // The filter value is passed as an operator plus a value, so "=12" matches nObjectID
            // 12.
            DataDictionaryDetailDetail[] details = db.GetDataDictionaryDetailInfo("*","nObjectID","="+nDictionaryID.ToString());
            DataTable dt=ArraryToDataTable.rConvertArraryToDataTable(details,typeof(DataDictionaryDetailDetail));

			
			dgFieldList.DataSource = dt;
			dgFieldList.DataBind();
		}

		/// <summary>
		/// Resolves nDocumentType before Page_Load uses it. A query value is also copied into
		/// fixedDocType so that later postbacks without the query value can read the type from that
		/// box.
		/// </summary>
		protected override void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			base.OnInit(e);
			// Runs after the base initialisation, so any shared page setup it does sees a fully
			// initialised page.
			CALDETEC_PageInit(this);

            if (Request["nDocumentType"] != null)
            {
                nDocumentType = int.Parse(Request["nDocumentType"].ToString());
                fixedDocType.Text = nDocumentType.ToString();
            }
            else
                nDocumentType = int.Parse(fixedDocType.Text);

            // When a page is already chosen, the type is read again from fixedDocType, which
            // overrides the query value parsed above.
            if (fixedtxtPage.Text!="")
                nDocumentType = int.Parse(fixedDocType.Text);

            // Loaded here and not in Page_Load so the same instance exists on every request before
            // LoadAllPageObject places it.
            UCOutPutHtml=(UCOutPutHtml)LoadControl("UCOutPutHtml.ascx");
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
            this.dgPage.SelectedIndexChanged += new System.EventHandler(this.dgPage_SelectedIndexChanged);
            this.lbtUpLoad.Click += new System.EventHandler(this.lbtUpLoad_Click);
            this.ibtInsert.Click += new System.Web.UI.ImageClickEventHandler(this.ibtInsert_Click);
            this.ibtUpdate.Click += new System.Web.UI.ImageClickEventHandler(this.ibtUpdate_Click);
            this.ibtDelete.Click += new System.Web.UI.ImageClickEventHandler(this.ibtDelete_Click);
            this.ibtSave.Click += new System.Web.UI.ImageClickEventHandler(this.ibtSave_Click);
            this.ibtCancel.Click += new System.Web.UI.ImageClickEventHandler(this.ibtCancel_Click);
            this.dgField.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgField_PageIndexChanged);
            this.dgField.SelectedIndexChanged += new System.EventHandler(this.dgField_SelectedIndexChanged);
            this.ibtControlInsert.Click += new System.Web.UI.ImageClickEventHandler(this.ibtControlInsert_Click);
            this.ibtControlUpdate.Click += new System.Web.UI.ImageClickEventHandler(this.ibtControlUpdate_Click);
            this.ibtControlDelete.Click += new System.Web.UI.ImageClickEventHandler(this.ibtControlDelete_Click);
            this.ibtControlSave.Click += new System.Web.UI.ImageClickEventHandler(this.ibtControlSave_Click);
            this.ibtControlCancel.Click += new System.Web.UI.ImageClickEventHandler(this.ibtControlCancel_Click);
            this.dgFieldList.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgFieldList_PageIndexChanged);
            this.dgFieldList.SelectedIndexChanged += new System.EventHandler(this.dgFieldList_SelectedIndexChanged);
            this.ibtUpPic.Click += new System.Web.UI.ImageClickEventHandler(this.ibtUpPic_Click);
            this.ibtCnlPic.Click += new System.Web.UI.ImageClickEventHandler(this.ibtCnlPic_Click);
            this.Load += new System.EventHandler(this.Page_Load);

		}


		/*自动载入指定单据类型的页面*/
		
		private void LoadAllPageObject()
            {
                // Fetches every structure row for the current page number and document type, then
                // rebuilds the preview and the dgField grid.
                DocumentStructureDB dbStr = new DocumentStructureDB();
                DocumentStructureDetail[] dStr;
                DataTable dt;
                string[] paramnames = new string[]{"nPageNum","nDocumentType"};
                // Both filters use "=" plus the value; with page 2 and type 5 the conditions are
                // "=2" and "=5".
                string[] paramvalues = new string[]{"="+fixedtxtPage.Text,"="+nDocumentType.ToString()};
                string[] fieldname = new string[]{"*"};
                dStr = dbStr.GetDocumentStructureInfo(fieldname,paramnames,paramvalues);
			
                CALDETEC.Common.Debug.TraceDebug.nWriteLog(1, "套打设置：页面", "LoadAllPageObject nPageNum", fixedtxtPage.Text);
                CALDETEC.Common.Debug.TraceDebug.nWriteLog(1,"套打设置：页面","LoadAllPageObject",dStr,typeof(DocumentStructureDetail));
			
                // Clearing first keeps the preview control from being added twice when this runs
                // more than once in one request, as it does after several handlers.
                pnlTemplate.Controls.Clear();

                ((UCOutPutHtml)this.UCOutPutHtml).SetSourceFile(txtFilePath.Text);
                ((UCOutPutHtml)this.UCOutPutHtml).OutPutHtml();
                // The control renders txtFilePath, the HTML path of the selected page's Word
                // document.
                pnlTemplate.Controls.Add(UCOutPutHtml);
			
                dt=ArraryToDataTable.rConvertArraryToDataTable(dStr,typeof(DocumentStructureDetail));
				
                dgField.DataSource = dt;
                dgField.DataBind();
		}


		/// <summary>
		/// After paging, the grid is rebound so it shows the new page of rows, and the edit boxes
		/// are locked again.
		/// </summary>
		private void dgField_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			dgField.CurrentPageIndex = e.NewPageIndex;
			LoadAllPageObject();
			LoadAllcontrolData();
			EnabledControlEdit(false);
		}


		/// <summary>
		/// Runs the same structure query as LoadAllPageObject and binds dgField, but leaves the
		/// preview panel alone.
		/// </summary>
		private void LoadAllcontrolData()
        		{
                    DocumentStructureDB dbStr = new DocumentStructureDB();
                            DocumentStructureDetail[] dStr;
                            DataTable dt;
                            string[] paramnames = new string[]{"nPageNum","nDocumentType"};
                            string[] paramvalues = new string[]{"="+fixedtxtPage.Text,"="+nDocumentType.ToString()};
                            string[] fieldname = new string[]{"*"};
                            dStr = dbStr.GetDocumentStructureInfo(fieldname,paramnames,paramvalues);

        			
        			CALDETEC.Common.Debug.TraceDebug.nWriteLog(1, "套打设置：页面", "LoadAllPageObject nPageNum", fixedtxtPage.Text);
        			CALDETEC.Common.Debug.TraceDebug.nWriteLog(1,"套打设置：页面","LoadAllPageObject",dStr,typeof(DocumentStructureDetail));

        			dt = ArraryToDataTable.rConvertArraryToDataTable(dStr,typeof(DocumentStructureDetail));
				
        			dgField.DataSource = dt;
        			dgField.DataBind();
        		}

		
		/*增加页面控件*/
        
		private void ImageButton1_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Builds a structure row for the current type, page and project from the edit boxes.
			// It is reached only from ibtControlSave_Click in insert mode.
			int nret=0;
			DocumentStructureDetail objInfo=new DocumentStructureDetail();
			objInfo.nDocumentType = nDocumentType;
			objInfo.nPageNum = nPage;
            objInfo.nProjectID = nGetProjectID();
			objInfo.sDefaultValue = txtDefault.Text;
			objInfo.sObjectName = txtWordField.Text;
			// nShowType is 3 when the text-box option is checked and 1 otherwise.
			if(chkTextBox.Checked==true)
				objInfo.nShowType = 3;
			else
				objInfo.nShowType = 1;

			// A table-bound object takes its field name from the selected dictionary row. Without
			// a selected row nothing is inserted.
			if(fixedchkTableField.Checked)
			{
				if(dgFieldList.SelectedIndex >=0)
				{				
					objInfo.sTableFieldName = dgFieldList.SelectedItem.Cells[1].Text;
					DocumentStructureDB dbpdoc=new DocumentStructureDB();
					nret = dbpdoc.nInsertDocumentStructure(objInfo);
				}
				else
				{
					Response.Write("javascript:alert('操作错误！');return false;");
				}


			}
			else
			{
				// The DataTable was bound to dgField earlier in this request by Page_Load. With 4
				// object rows on the current page the generated name is "Field5".
				objInfo.sTableFieldName = "Field"+(((DataTable)dgField.DataSource).Rows.Count+1).ToString();
				DocumentStructureDB dbpdoc=new DocumentStructureDB();
				nret = dbpdoc.nInsertDocumentStructure(objInfo);
			}
			
		}



		/*保存页面控件位置*/
		private void btnSave_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// fixedtxtProperty holds the serialized positions of the page objects; it is cleared
			// after saving so the same positions are not applied again.
			if(fixedtxtProperty.Text.Trim() != "")
			{
				SaveControlLocation(fixedtxtProperty.Text);
				this.fixedtxtProperty.Text="";
			}
		}

		/// <summary>
		/// Rebinds the dictionary field list so the new grid page shows.
		/// </summary>
		private void dgFieldList_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			this.dgFieldList.CurrentPageIndex = e.NewPageIndex;
			LoadAllDataFields();
		}

		/*保存位置*/
		private void SaveControlLocation(string sLocation)
		{
			// Parses a string of '*'-separated tokens of the form name^left^top and updates the
			// stored position of each object.
			string[] control;
			control = sLocation.Split( '*' ); //. . . ctrlIDLab002_04^451^139 *
			DocumentStructureDB objCtrl = new DocumentStructureDB();
			for ( int in_i = 0; in_i < control.Length; in_i++ )
			{
                                //ctrlIDLab002_04^451^139
                                string[] words;
				int xint,yint;
				string fieldname;	
				string[] iid;
				words = control[in_i].Split( '^' );  

                                // Tokens with fewer than three parts, such as the empty token
                                // after a trailing '*', are skipped.
                                if (words.Length < 3)
                                {
                                    continue;
                                }

				// The first seven characters are dropped and the rest is split on '_'; the part
				// after the first '_' is the row id. A token "ctrlID_F_12^451^139" gives field
				// name "F_12", nid 12, left 451 and top 139. A name with no '_' or non-numeric
				// parts throws.
				fieldname = words[0].Substring(7,words[0].Length-7);   //ctrlIDLab002_04
				iid = fieldname.Split( '_' );
				xint = int.Parse(words[1]);
				yint = int.Parse(words[2]);
				DocumentStructureDetail objInfo=new DocumentStructureDetail();
				objInfo.nDocumentType = nDocumentType;
				objInfo.nLeftSite = xint;
				objInfo.nid = int.Parse(iid[1]);
				objInfo.nTopSite = yint;
				objInfo.sFieldName = fieldname;
				objInfo.nPageNum = nPage;

				objCtrl.nUpdateControlLocation(objInfo);
			}
		}

		#region CRUD
		
		/*只有编辑控件状态时才能使用*/
		protected void EnabledControlEdit(bool Enabled)
		{
			// Locks or unlocks the three boxes that edit an object's default value, document field
			// name and table field.
			txtDefault.Enabled=Enabled;
			txtWordField.Enabled=Enabled;
			txtField.Enabled=Enabled;
		
		}
		/*当数据字典选择改变时修改页面属性*/
		private void dgFieldList_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Rebuilds the object grid and preview. In insert mode the chosen dictionary field
			// becomes the new object's table field and the document field name is cleared.
			LoadAllPageObject();
			if(this.txtControlEditStatus.Text=="1")
			{
				txtField.Text =  dgFieldList.SelectedItem.Cells[1].Text;
				txtWordField.Text="";
			}
		}
		/*当控件选择改变时修改页面属性*/
		private void dgField_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Copies the selected object's field (Cells[1]), document field name (Cells[2]) and
			// default value (Cells[9]) into the edit boxes. Other handlers call this with null
			// arguments after a reset; when no row is selected the exception is caught and the
			// boxes keep their text.
			try
			{
				txtDefault.Text = dgField.SelectedItem.Cells[9].Text;
				txtField.Text = dgField.SelectedItem.Cells[1].Text;
				txtWordField.Text = dgField.SelectedItem.Cells[2].Text;
			}
			catch
			{

			}


		}

		/*增加控件*/
		private void ibtControlInsert_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Puts object editing into insert mode; ibtControlSave_Click reads this "1" to decide
			// whether to insert.
			this.txtControlEditStatus.Text="1";
			EnabledControlEdit(true);

			ibtControlSave.Visible=true;
			ibtControlCancel.Visible=true;
			
			ibtControlInsert.Visible=false;
			ibtControlUpdate.Visible=false;
			ibtControlDelete.Visible=false;
			txtField.Text="";
			txtWordField.Text="";
		}
		/*修改控件*/
		private void ibtControlUpdate_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Update mode ("0") loads the selected row into the boxes. The Save/Cancel buttons are
			// shown even when no row is selected.
			if(dgField.SelectedIndex >=0)
			{	
				EnabledControlEdit(true);
				this.txtControlEditStatus.Text="0";
				txtDefault.Text = dgField.SelectedItem.Cells[9].Text;
				txtField.Text = dgField.SelectedItem.Cells[1].Text;
				txtWordField.Text = dgField.SelectedItem.Cells[2].Text;			
			}
			else
			{
				Response.Write("javascript:alert('操作错误！');return false;");
			}
			ibtControlSave.Visible=true;
			ibtControlCancel.Visible=true;
			
			ibtControlInsert.Visible=false;
			ibtControlUpdate.Visible=false;
			ibtControlDelete.Visible=false;

		}
		/*删除控件*/
		private void ibtControlDelete_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			if(dgField.SelectedIndex >=0)
			{	
				// Cells[8] holds the structure row id used as the delete key.
				int nid = int.Parse(dgField.SelectedItem.Cells[8].Text);
				DocumentStructureDB objdoc=new DocumentStructureDB();
				int nRet=objdoc.nDeleteDocumentStructure(nid);
				if(nRet<0)
				{
					Response.Write("javascript:alert('操作错误！');return false;");
				}
			}
			else
			{
				Response.Write("javascript:alert('操作错误！');return false;");
			}
			// After the delete, the grid is reloaded and the buttons return to their normal state
			// whether or not the delete succeeded.
			LoadAllcontrolData();
			EnabledControlEdit(false);
			this.txtControlEditStatus.Text="0";
			LoadAllPageObject();

			ibtControlSave.Visible=false;
			ibtControlCancel.Visible=false;
			
			ibtControlInsert.Visible=true;
			ibtControlUpdate.Visible=true;
			ibtControlDelete.Visible=true;

			// Refills the edit boxes from whatever row is still selected, if any.
			dgField_SelectedIndexChanged(null,null);
		}
		/*控件保存*/
		private void ibtControlSave_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Insert mode creates a new object. Update mode first saves any pending positions,
			// then writes the default value and document field name onto the selected row, fetched
			// fresh by its id.
			if(this.txtControlEditStatus.Text=="1")
				ImageButton1_Click(null,null);
			else
			{
				if(fixedtxtProperty.Text.Trim() != "")
				{
					SaveControlLocation(fixedtxtProperty.Text);
					this.fixedtxtProperty.Text="";
				}
			
				if(dgField.SelectedIndex >=0)
				{
				int nid = int.Parse(dgField.SelectedItem.Cells[8].Text);
				DocumentStructureDB objd=new DocumentStructureDB();
				DocumentStructureDetail objdt = objd.GetDocumentStructureInfo(nid);
				objdt.sDefaultValue = txtDefault.Text;
				objdt.sObjectName = txtWordField.Text;
				int nRet=new DocumentStructureDB().nUpdateDocumentStructure(objdt);
				if(nRet<0)
				{
					Response.Write("javascript:alert(\"操作错误\")");
				}
				}
				else
				{
					Response.Write("javascript:alert('操作错误！');return false;");
				}
			}
			// Leaves edit mode and redraws the page, so the new or changed object appears in the
			// grid and the preview.
			EnabledControlEdit(false);
			this.txtControlEditStatus.Text="0";
			LoadAllPageObject();

			ibtControlSave.Visible=false;
			ibtControlCancel.Visible=false;
			
			ibtControlInsert.Visible=true;
			ibtControlUpdate.Visible=true;
			ibtControlDelete.Visible=true;
		}
		/*取消控件编辑*/
		private void ibtControlCancel_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Discards edits by returning to update mode and refilling the boxes from the selected
			// row.
			this.txtControlEditStatus.Text="0";
			EnabledControlEdit(false);

			ibtControlSave.Visible=false;
			ibtControlCancel.Visible=false;
			
			ibtControlInsert.Visible=true;
			ibtControlUpdate.Visible=true;
			ibtControlDelete.Visible=true;
			dgField_SelectedIndexChanged(null,null);
		}
		/*增加页面*/
		private void ibtInsert_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{

			// Insert mode for pages. The boxes are pre-filled from the selected page (left margin
			// Cells[3], top margin Cells[4], page number Cells[1]) as a starting point.
			txtEditStatus.Text="1";
			if(dgPage.SelectedIndex >=0)
			{
				txtLeftMargin.Text = dgPage.SelectedItem.Cells[3].Text;
				txtTopMargin.Text = dgPage.SelectedItem.Cells[4].Text;
				txtPageNum.Text = dgPage.SelectedItem.Cells[1].Text;
				
			}


			ibtCancel.Visible=true;
			ibtSave.Visible=true;

			ibtDelete.Visible=false;
			ibtInsert.Visible=false;
			ibtUpdate.Visible=false;
		}
		/*修改页面*/
		private void ibtUpdate_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{

			// Update mode keeps "0" so ibtSave_Click updates the selected page instead of
			// inserting one.
			if(dgPage.SelectedIndex >=0)
			{	
			
				txtEditStatus.Text="0";
				txtLeftMargin.Text = dgPage.SelectedItem.Cells[3].Text;
				txtTopMargin.Text = dgPage.SelectedItem.Cells[4].Text;
				txtPageNum.Text = dgPage.SelectedItem.Cells[1].Text;

				ibtCancel.Visible=true;
				ibtSave.Visible=true;

				ibtDelete.Visible=false;
				ibtInsert.Visible=false;
				ibtUpdate.Visible=false;
			}
			else
			{
				Response.Write("javascript:alert('操作错误！');return false;");
			}
		}
		/*删除页面*/
		private void ibtDelete_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{

			if(dgPage.SelectedIndex >=0)
			{	
				// Cells[5] holds the page row id.
				int nid = int.Parse(dgPage.SelectedItem.Cells[5].Text);
				CALDETEC.Common.Debug.TraceDebug.nWriteLog(3, "套打设置：页面", "btnDeletePage_Click", "nid = "+nid.ToString());
				DocumentPageDB objdoc=new DocumentPageDB();
				int nRet=objdoc.nDeleteDocumentPage(nid);
				if(nRet<0)
				{
					Response.Write("javascript:alert('请先选择页面！');return false;");
				}
			}
			else
			{
				Response.Write("javascript:alert('操作错误！');return false;");
			}
			// Reloads the pages, which reselects the first remaining page or switches to insert
			// mode if none are left.
			LoadDocumentPage(int.Parse( fixedDocType.Text));
			
			ibtCancel.Visible=false;
			ibtSave.Visible=false;

			ibtDelete.Visible=true;
			ibtInsert.Visible=true;
			ibtUpdate.Visible=true;
		}
		/*保存页面*/
		private void ibtSave_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// "1" inserts a new page and "0" updates the selected one, identified by Cells[5].
			// Either way, txtFilePath, set by the last selection or upload, is saved as the page
			// background.
			if(txtEditStatus.Text=="1")
			{
				DocumentPageDetail objPgInfo=new DocumentPageDetail();
				objPgInfo.nProjectID = nGetProjectID();
				objPgInfo.nDocumentType = nDocumentType;
				objPgInfo.nLeftMargin = DataConvert.nStringToValue(txtLeftMargin.Text);
				objPgInfo.nTopMargin = DataConvert.nStringToValue(txtTopMargin.Text);
				objPgInfo.nDocumentPageNum = DataConvert.nStringToValue(txtPageNum.Text);
				objPgInfo.sBackImage = txtFilePath.Text;

				DocumentPageDB objdoc=new DocumentPageDB();
				int nRet=objdoc.nInsertDocumentPage(objPgInfo);
				if(nRet<0)
				{
					Response.Write("javascript:alert('操作错误！');return false;");
				}
				txtEditStatus.Text="0";
			}

			else
			{
				DocumentPageDetail objPgInfo=new DocumentPageDetail();
				if(dgPage.SelectedIndex >=0)				
					objPgInfo.nID = DataConvert.nStringToValue(dgPage.SelectedItem.Cells[5].Text);
				
				objPgInfo.nProjectID = nGetProjectID();
				objPgInfo.nDocumentType = nDocumentType;
				objPgInfo.nLeftMargin = DataConvert.nStringToValue(txtLeftMargin.Text);
				objPgInfo.nTopMargin = DataConvert.nStringToValue(txtTopMargin.Text);
				objPgInfo.sBackImage = txtFilePath.Text;
				objPgInfo.nDocumentPageNum = DataConvert.nStringToValue(txtPageNum.Text);
		
				DocumentPageDB objdoc=new DocumentPageDB();
				int nRet=objdoc.nUpdateDocumentPage(objPgInfo);
				if(nRet<0)
				{
					Response.Write("javascript:alert('操作错误！');return false;");
				}
			} 
			
			// Reloading selects row 0 again, so the selection moves to the first page after every
			// save.
			LoadDocumentPage(int.Parse( fixedDocType.Text));

			ibtSave.Visible=true;
		}
		/*取消操作*/
		private void ibtCancel_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Returns the page editor to update mode and brings back the normal button set.
			txtEditStatus.Text="0";
			if(dgPage.SelectedIndex >=0)
			{
				txtLeftMargin.Text = dgPage.SelectedItem.Cells[5].Text;
				txtTopMargin.Text = "0";
				txtPageNum.Text = "1";
			}
			
			ibtCancel.Visible=false;
			ibtSave.Visible=false;

			ibtDelete.Visible=true;
			ibtInsert.Visible=true;
			ibtUpdate.Visible=true;

			dgField_SelectedIndexChanged(null,null);
		}
		#endregion

		#region Combox
		
		/// <summary>
		/// Copies the selected page's number, margins and HTML path into the boxes. fixedtxtPage is
		/// set before LoadAllPageObject so the object grid and preview follow the new page.
		/// </summary>
		private void dgPage_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(dgPage.SelectedIndex >=0)
			{
                fixedtxtPage.Text = dgPage.SelectedItem.Cells[1].Text;
				txtLeftMargin.Text = dgPage.SelectedItem.Cells[3].Text;
				txtTopMargin.Text = dgPage.SelectedItem.Cells[4].Text;
				txtPageNum.Text = dgPage.SelectedItem.Cells[1].Text;
				txtFilePath.Text = dgPage.SelectedItem.Cells[2].Text;
				
                EnabledControlEdit(false);
				LoadAllPageObject();
			}

		}
		#endregion

		#region UpLoad File

        /// <summary>
        /// Hides the file picker panel and processes the posted file.
        /// </summary>
        private void ibtUpPic_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            pnlSelPic.Visible = false;
            UpLoadFile();

        }

        /// <summary>
        /// Saves the first posted file under a timestamp name, converts it to HTML and points the
        /// preview at the result. Only an ArgumentException is caught; other failures propagate.
        /// </summary>
        private void UpLoadFile()
        {
            if (Request.Files.Count > 0)
            {
				string sDat;
				// The name joins year, month, day, hour, minute and second, each zero-padded, with
				// the millisecond unpadded, so 7 ms adds "7" and 123 ms adds "123".
				string[] strBuf = new string[7];
				strBuf[0] = System.DateTime.Now.Year.ToString("0000");
				strBuf[1] = System.DateTime.Now.Month.ToString("00");
				strBuf[2] = System.DateTime.Now.Day.ToString("00");
				strBuf[3] = System.DateTime.Now.Hour.ToString("00");
				strBuf[4] = System.DateTime.Now.Minute.ToString("00");
				strBuf[5] = System.DateTime.Now.Second.ToString("00");
				strBuf[6] = System.DateTime.Now.Millisecond.ToString();
				sDat = string.Concat(strBuf);
				//获取文件地址
				try
				{
					System.Web.HttpPostedFile postedFile = base.Request.Files.Get(0);
					// Keeps only the text after the last backslash, so a full client path and a
					// bare file name both give the bare name.
					int ipos = postedFile.FileName.LastIndexOf("\\") + 1;
					string FileName = postedFile.FileName.Substring(ipos, postedFile.FileName.Length - ipos);

					string AttachExt = "";
                    int AttachExtPoint = -1;

                    // A dot at position 0 does not count as an extension, so ".doc" or a name with
                    // no dot ends up with an empty extension and is rejected below.
                    if (FileName.LastIndexOf(".") > 0)
                    {
                        AttachExtPoint = FileName.LastIndexOf(".");

                        AttachExt += FileName.Substring(AttachExtPoint,FileName.Length-AttachExtPoint);
                    }

					string sLowerExt = AttachExt.ToLower();
					// The comparison ignores case, so ".DOCX" passes.
					if (sLowerExt != ".doc" && sLowerExt != ".docx")
					{
						base.Response.Write("<script language= javascript>alert('操作错误！');</script>");
						return;
					}

					FileName =sDat+AttachExt;
				
					string uri = base.Request.ApplicationPath;

					//注意路径最后没有\
					string DirSave = base.Server.MapPath(uri);
					// Saves under the application root in StatisticReport\PrintTemplate\WordDoc,
					// creating the folder on first use.
					DirSave += @"\StatisticReport\PrintTemplate\WordDoc";
					if (!Directory.Exists(DirSave)) 
						Directory.CreateDirectory(DirSave);
					//部分浏览器传的路径不包含路径仅包含文件名
					string AttachSaveName = DirSave+ "\\" +FileName ;
					postedFile.SaveAs(AttachSaveName);
					// Conversion also sets txtFilePath, which ibtSave_Click stores as the page
					// background.
					ConvertToHtml(AttachSaveName);

                    ((UCOutPutHtml)this.UCOutPutHtml).SetSourceFile("WordDoc/" + nDocumentType.ToString() + ".html");
                    ((UCOutPutHtml)this.UCOutPutHtml).OutPutHtml();
				}
				catch(ArgumentException ex)
				{
					// The exception's stack trace is placed inside a script alert for the browser.
					string ArgumentException = @"<script language= javascript>alert('"+   ex.StackTrace     +"');</script>";
					base.Response.Write(ArgumentException);
				}
            }
        }
        /// <summary>
        /// Closes the file picker panel without uploading.
        /// </summary>
        private void ibtCnlPic_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            pnlSelPic.Visible = false;
        }

        /// <summary>
        /// Opens the file picker panel; the upload itself happens in ibtUpPic_Click.
        /// </summary>
        private void lbtUpLoad_Click(object sender, System.EventArgs e)
        {
            pnlSelPic.Visible = true;
        }
		#endregion

        /// <summary>
        /// Opens the saved document in Word read-only and saves it as HTML to WordDoc/{type}.html,
        /// resolved by Server.MapPath. Each document type has one HTML file, and every upload for
        /// that type overwrites it.
        /// </summary>
        protected void ConvertToHtml(string sFile)
        {
            object f = sFile;
            object t = true;
            object miss = System.Reflection.Missing.Value;

            Word.ApplicationClass WordApp = new Word.ApplicationClass();
            Word.Document WordDoc = null;
            try
            {
                // The third argument is ReadOnly and the twelfth is Visible; all other options use
                // Missing.Value so Word applies its defaults.
                WordDoc = WordApp.Documents.Open(
                    ref f, ref miss, ref t,ref miss,ref miss,
                    ref miss,ref miss,ref miss, ref miss, ref miss, ref miss, ref t,
                    ref miss, ref miss, ref miss);

                WordDoc.Activate();
            
                // txtFilePath is set before the save, so it already holds the new path even if the
                // save then fails.
                this.txtFilePath.Text = "WordDoc/"+nDocumentType.ToString()+".html";
                string filenamehtml;
                filenamehtml = Server.MapPath(this.txtFilePath.Text);
                f = filenamehtml;
                object typeHtml = Word.WdSaveFormat.wdFormatHTML;
                WordDoc.SaveAs(ref f, ref typeHtml, ref miss, ref miss, ref miss, ref miss, ref miss, ref miss, ref miss, ref miss, ref miss, ref miss, ref miss, ref miss, ref miss, ref miss);
            }
            finally
            {
                // The finally block closes the document and quits Word even when opening or saving
                // throws, so no Word process is left running.
                if (WordDoc != null)
                    WordDoc.Close(ref miss, ref miss, ref miss);
                WordApp.Quit(ref miss, ref miss, ref miss);
            }

            WordDoc = null;
            WordApp = null;

            // Forces a collection so the released Word objects are finalized promptly rather than
            // waiting for the collector to run.
            System.GC.Collect();
        }
	}
}
