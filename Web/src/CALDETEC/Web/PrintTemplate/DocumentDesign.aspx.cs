/*
 * Edits a print template: the pages of one document type, each with margins, a page number and a
 * background image, and the labels or text boxes placed at absolute positions over that image.
 * OnInit sets the document type. Page_Load reads the dictionary id and the current page, fills the
 * grids on the first request, and rebuilds the panel on every request from the stored structure
 * rows. Two hidden text boxes hold the edit modes: "1" means insert, any other value means update.
 * Positions posted back in fixedtxtProperty are written back through SaveControlLocation.
 */
namespace CALDETEC.Web.PrintTemplate
{
    using CALDETEC.Common;
    using CALDETEC.Common.Data;
    using CALDETEC.Common.Debug;
    using CALDETEC.DataAccess;
    using System;
    using System.Data;
    using System.Drawing;
    using System.IO;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;

    /// <summary>
    /// One page object handles both page records (DocumentPageDB) and the placed field controls
    /// (DocumentStructureDB) of a single document type, sharing nDocumentType and nPage between the
    /// two.
    /// </summary>
    public class DocumentDesign : PageBase
    {
        protected Button btnSelectPic;
        protected ImageButton btnSaveLocation;
        protected ImageButton btnChoose;
        /// <summary>
        /// Lists the data dictionary fields of nDictionaryID; ImageButton1_Click reads the field
        /// name from cell 1 of the selected row.
        /// </summary>
        protected DataGrid dgFieldList;
        /// <summary>
        /// Structure rows of the current page; the code reads width from cell 4, height 5, left 6,
        /// top 7, id 8 and default value 9.
        /// </summary>
        protected DataGrid dgField;
        /// <summary>
        /// Page rows of the document type; the code reads page number from cell 1, background file
        /// 2, left margin 3, top margin 4 and page id 5.
        /// </summary>
        protected DataGrid dgPage;
        protected System.Web.UI.WebControls.CheckBox fixedchkTableField;
        /// <summary>
        /// Holds the document type between requests when the query string does not supply it.
        /// </summary>
        protected System.Web.UI.WebControls.TextBox fixedDocType;
        protected System.Web.UI.WebControls.Image fixedimgBack;
        protected System.Web.UI.WebControls.Panel pnlTemplate;
        protected System.Web.UI.WebControls.TextBox fixedtxtHeight;
        protected System.Web.UI.WebControls.TextBox fixedtxtLeft;
        /// <summary>
        /// Current page number; both nPage and PageNumCondition are taken from this text.
        /// </summary>
        protected System.Web.UI.WebControls.TextBox fixedtxtPage;
        /// <summary>
        /// Receives position records in the form name^left^top, joined by '*', which
        /// SaveControlLocation parses.
        /// </summary>
        protected System.Web.UI.WebControls.TextBox fixedtxtProperty;
        protected System.Web.UI.WebControls.TextBox fixedtxtTop;
        protected System.Web.UI.WebControls.TextBox fixedtxtWidth;
        protected ImageButton ibtCancel;
        protected ImageButton ibtControlDelete;
        protected ImageButton ibtControlCancel;
        protected ImageButton ibtControlInsert;
        protected ImageButton ibtControlSave;
        protected ImageButton ibtControlUpdate;
        protected ImageButton ibtDelete;
        protected ImageButton ibtInsert;
        protected ImageButton ibtSave;
        protected ImageButton ibtUpdate;
        protected System.Web.UI.WebControls.Image ImagePreview;
        protected ImageButton ImageButton3;
        protected System.Web.UI.WebControls.Label Label10;
        protected System.Web.UI.WebControls.Label Label11;
        protected System.Web.UI.WebControls.Label Label12;
        protected System.Web.UI.WebControls.Label Label13;
        protected System.Web.UI.WebControls.Label Label14;
        protected System.Web.UI.WebControls.Label Label7;
        protected System.Web.UI.WebControls.Label Label8;
        protected System.Web.UI.WebControls.Label Label9;
        protected System.Web.UI.WebControls.Label Label6;
        protected System.Web.UI.WebControls.Label Label5;
        protected System.Web.UI.WebControls.Label Label4;
        protected System.Web.UI.WebControls.Label Label3;
        protected System.Web.UI.WebControls.Label Label2;
        protected System.Web.UI.WebControls.Label Label1;
        protected ListBox lbFiles;
        protected Panel pnlfile;
        protected System.Web.UI.WebControls.RangeValidator RangeValidator3;
        protected System.Web.UI.WebControls.RangeValidator RangeValidator1;
        protected System.Web.UI.WebControls.RangeValidator RangeValidator2;
        protected System.Web.UI.WebControls.RangeValidator RangeValidator4;
        protected System.Web.UI.WebControls.RangeValidator RangeValidator5;
        protected System.Web.UI.WebControls.RangeValidator RangeValidator6;
        protected System.Web.UI.WebControls.RangeValidator RangeValidator7;
        /// <summary>
        /// Control edit mode: "1" makes ControlSave_Click insert a new control; anything else makes
        /// it update the selected one.
        /// </summary>
        protected System.Web.UI.WebControls.TextBox txtControlEditStatus;
        protected System.Web.UI.WebControls.TextBox txtLeftMargin;
        protected System.Web.UI.WebControls.TextBox txtBack;
        protected System.Web.UI.WebControls.TextBox txtCurrentObject;
        protected System.Web.UI.WebControls.TextBox txtDefault;
        /// <summary>
        /// Page edit mode: "1" makes btnSavePage_Click insert a page; anything else makes it update
        /// the selected page.
        /// </summary>
        protected System.Web.UI.WebControls.TextBox txtEditStatus;
        protected System.Web.UI.WebControls.TextBox txtPageNum;
        protected System.Web.UI.WebControls.TextBox txtTopMargin;
        protected System.Web.UI.WebControls.CheckBox chkTextBox;
        protected System.Web.UI.WebControls.ValidationSummary ValidationSummary5;

        /// <summary>
        /// Fields read here (nDictionaryID, nPage) must be set before the click handlers run,
        /// because SaveControlLocation and ImageButton1_Click use them. Postback click events are
        /// raised after Load, so handlers attached in this method still receive the click of the
        /// current request.
        /// </summary>
        private void Page_Load(object sender, System.EventArgs e)
        {
            if (Request[("nDataObjectID")] != null)
                nDictionaryID = int.Parse(Request[("nDataObjectID")].ToString());
            nProjectID = nGetProjectID();
            // A selected row in dgPage takes precedence over whatever page number the text box
            // already held.
            if (this.dgPage.SelectedItem != null)
                this.fixedtxtPage.Text = this.dgPage.SelectedItem.Cells[1].Text;
            if (this.fixedtxtPage.Text != "")
                nPage = int.Parse(this.fixedtxtPage.Text);
            // First request only: binding the page grid selects its first row, which also fills
            // the page fields and builds the panel.
            if (!IsPostBack)
            {
                this.LoadDocumentPage(nDocumentType);
                this.LoadAllDataFields();
            }
            // The panel's labels and text boxes are created in code and are not restored by view
            // state, so they must be rebuilt on every request.
            this.LoadAllPageObject();
            this.ibtInsert.Click += new System.Web.UI.ImageClickEventHandler(this.btnAddPage_Click);
            this.ibtSave.Click += new System.Web.UI.ImageClickEventHandler(this.btnSavePage_Click);
            this.ibtDelete.Click += new System.Web.UI.ImageClickEventHandler(this.btnDeletePage_Click);
            this.ibtCancel.Click += new System.Web.UI.ImageClickEventHandler(this.btnCancelPage_Click);
            this.ibtUpdate.Click += new System.Web.UI.ImageClickEventHandler(this.btnUpdatePage_Click);
            this.ibtControlInsert.Click += new System.Web.UI.ImageClickEventHandler(this.ControlInsert_Click);
            this.ibtControlSave.Click += new System.Web.UI.ImageClickEventHandler(this.ControlSave_Click);
            this.ibtControlDelete.Click += new System.Web.UI.ImageClickEventHandler(this.ControlDelete_Click);
            this.ibtControlCancel.Click += new System.Web.UI.ImageClickEventHandler(this.ControlCancel_Click);
            this.ibtControlUpdate.Click += new System.Web.UI.ImageClickEventHandler(this.ControlUpdate_Click);
            // Both edit groups start disabled; on later requests their Enabled state is whatever
            // the handlers set and view state kept.
            if (!IsPostBack)
            {
                this.EnabledControlEdit(false);
                this.EnabledEditControl(false);
            }
        }

        /// <summary>
        /// Builds the condition string by prefixing "=", so nDictionaryID 12 queries nObjectID with
        /// "=12". The detail array is turned into a DataTable for binding.
        /// </summary>
        private void LoadAllDataFields()
        {
            DataDictionaryDetailDetail[] details = new DataDictionaryDetailDB().GetDataDictionaryDetailInfo("*", "nObjectID", "=" + nDictionaryID.ToString());
            DataTable table = ArraryToDataTable.rConvertArraryToDataTable(details, typeof(DataDictionaryDetailDetail));
            dgFieldList.DataSource = table;
            dgFieldList.DataBind();
        }

        /// <summary>
        /// Binds all pages of the type. When at least one exists, it selects row 0 and calls the
        /// selection handler directly so the page fields, background and panel follow that page.
        /// When there are no rows, the selection and panel are left untouched.
        /// </summary>
        private void LoadDocumentPage(int nDocType)
        {
            DocumentPageDetail[] details = new DocumentPageDB().GetDocumentPageInfo("*", "nDocumentType", "=" + nDocType.ToString());
            DataTable table = ArraryToDataTable.rConvertArraryToDataTable(details, typeof(DocumentPageDetail));
            dgPage.DataSource = table;
            this.dgPage.DataBind();
            if (this.dgPage.Items.Count > 0)
            {
                this.dgPage.SelectedIndex = 0;
                this.dgPage_SelectedIndexChanged(null, null);
            }
        }

        /// <summary>
        /// InitializeComponent runs before base.OnInit so the Load handler and control events are
        /// wired before the page raises them. The document type comes from the query string and is
        /// echoed into fixedDocType. Without the query value, it is parsed from that box, and
        /// int.Parse throws if the box is empty or not numeric.
        /// </summary>
        protected override void OnInit(System.EventArgs e)
        {
            this.InitializeComponent();
            base.OnInit(e);
            this.CALDETEC_PageInit(this);
            if (Request["nDocumentType"] != null)
            {
                nDocumentType = int.Parse(Request["nDocumentType"].ToString());
                this.fixedDocType.Text = nDocumentType.ToString();
            }
            else
                nDocumentType = int.Parse(this.fixedDocType.Text);
            if (this.fixedtxtPage.Text != "")
                nDocumentType = int.Parse(this.fixedDocType.Text);
        }

        /// <summary>
        /// Wires the grid, file picker and location-save events once per request. The page and
        /// control edit buttons are wired in Page_Load instead.
        /// </summary>
        private void InitializeComponent()
        {
            this.btnSaveLocation.Click += new System.Web.UI.ImageClickEventHandler(this.btnSaveLocation_Click);
            this.dgPage.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgPage_PageIndexChanged);
            this.dgPage.SelectedIndexChanged += new System.EventHandler(this.dgPage_SelectedIndexChanged);
            this.btnSelectPic.Click += new System.EventHandler(this.btnSelectPic_Click);
            this.dgFieldList.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgFieldList_PageIndexChanged);
            this.dgFieldList.SelectedIndexChanged += new System.EventHandler(this.dgFieldList_SelectedIndexChanged);
            lbFiles.SelectedIndexChanged += new System.EventHandler(this.lbFiles_SelectedIndexChanged);
            this.btnChoose.Click += new System.Web.UI.ImageClickEventHandler(this.btnChoose_Click);
            this.ImageButton3.Click += new System.Web.UI.ImageClickEventHandler(this.ImageButton3_Click);
            this.Load += new System.EventHandler(this.Page_Load);
        }

        /// <summary>
        /// Copies the selected page row into the page edit fields and points the background at
        /// "Images/" plus cell 2; for example "p1.jpg" becomes "Images/p1.jpg". It then locks both
        /// edit groups and rebuilds the panel for the new page.
        /// </summary>
        private void dgPage_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (this.dgPage.SelectedIndex >= 0)
            {
                this.fixedtxtPage.Text = this.dgPage.SelectedItem.Cells[1].Text;
                this.fixedimgBack.ImageUrl = "Images/" + this.dgPage.SelectedItem.Cells[2].Text;
                this.txtLeftMargin.Text = this.dgPage.SelectedItem.Cells[3].Text;
                this.txtBack.Text = this.dgPage.SelectedItem.Cells[2].Text;
                this.txtTopMargin.Text = this.dgPage.SelectedItem.Cells[4].Text;
                this.txtPageNum.Text = this.dgPage.SelectedItem.Cells[1].Text;
                EnabledEditControl(false);
                EnabledControlEdit(false);
                // Needed because fixedtxtPage has just changed, and the panel built earlier in
                // Page_Load belongs to the previous page.
                LoadAllPageObject();
            }
        }

        /// <summary>
        /// Queries the structure rows matching both the current page condition and the document
        /// type; the column and condition arrays are paired by index. Page "2" and type 5 give "=2"
        /// and "=5". The same array rebuilds the panel and feeds dgField, so the two always show
        /// the same rows.
        /// </summary>
        private void LoadAllPageObject()
        {
            DocumentStructureDB dStructure = new DocumentStructureDB();
            DocumentStructureDetail[] detail =
                dStructure.GetDocumentStructureInfo(new string[] { "*" }, new string[] { "nPageNum", "nDocumentType" }, new string[] { PageNumCondition(), "=" + nDocumentType.ToString() });
            CALDETEC.Common.Debug.TraceDebug.nWriteLog(4, "套打设置：页面", "LoadAllPageObject nPageNum", this.fixedtxtPage.Text);
            CALDETEC.Common.Debug.TraceDebug.nWriteLog(4, "套打设置：页面", "LoadAllPageObject", detail, typeof(DocumentStructureDetail));
            this.AddAllComtrols(detail);
            DataTable table = ArraryToDataTable.rConvertArraryToDataTable(detail, typeof(DocumentStructureDetail));
            this.dgField.DataSource = table;
            this.dgField.DataBind();
        }

        /// <summary>
        /// Clears the panel and re-adds the background image first, which keeps it at index 0
        /// (DeleteControl relies on this). Then one control is added per row: nShowType 3 gives a
        /// TextBox and 1 gives a Label, while any other value adds nothing. Each ID is "floater" +
        /// name + "_" + nid, for example "floaterAmount_42". SaveControlLocation later strips the
        /// 7-character prefix and reads the nid after the underscore.
        /// </summary>
        private void AddAllComtrols(CALDETEC.Common.Data.DocumentStructureDetail[] detail)
        {
            string sImage = "";
            // sImage is still empty here, so the choice depends only on whether a page row is
            // selected; with no selection the image URL already set is kept.
            if (this.dgPage.SelectedIndex >= 0 && sImage == "")
                sImage = "Images/" + this.dgPage.SelectedItem.Cells[2].Text;
            else
                sImage = this.fixedimgBack.ImageUrl;
            this.pnlTemplate.Controls.Clear();
            this.fixedimgBack.ImageUrl = sImage;
            this.pnlTemplate.Controls.Add(this.fixedimgBack);
            if (detail != null)
            {
                for (int i = 0; i < detail.Length;
                    i++)
                {
                    if (detail[i].nShowType == 3)
                    {
                        TextBox floater = new TextBox();
                        if (detail[i].sObjectName == "")
                        {
                            // Text boxes take their ID from sFieldName while showing
                            // sTableFieldName or sObjectName, depending on whether an object name
                            // is set.
                            floater.ID = "floater" + detail[i].sFieldName + "_" + detail[i].nid.ToString();
                            floater.Text = detail[i].sTableFieldName;
                        }
                        else
                        {
                            floater.ID = "floater" + detail[i].sFieldName + "_" + detail[i].nid.ToString();
                            floater.Text = detail[i].sObjectName;
                        }
                        // Width and height apply only to text boxes; labels size to their text.
                        floater.Width = detail[i].nShowWidth;
                        floater.Height = detail[i].nShowHeight;
                        floater.Style.Add("POSITION", "absolute");
                        // The coordinates are written without a unit, as the stored integers.
                        floater.Style.Add("LEFT", detail[i].nLeftSite.ToString());
                        floater.Style.Add("TOP", detail[i].nTopSite.ToString());
                        floater.Style.Add("Z-INDEX", "150");
                        // For text boxes a non-empty default value always replaces the field or
                        // object name shown.
                        if (detail[i].sDefaultValue != "")
                            floater.Text = detail[i].sDefaultValue;
                        // Heights over 20 switch the box to multi-line; for example 40 gives a
                        // text area and 18 stays single-line.
                        if (detail[i].nShowHeight > 20)
                            floater.TextMode = TextBoxMode.MultiLine;
                        this.pnlTemplate.Controls.Add(floater);
                    }
                    else
                    {
                        if (detail[i].nShowType == 1)
                        {
                            Label floater = new Label();
                            // Labels build the ID from whichever name they display, unlike text
                            // boxes, which always use sFieldName.
                            if (detail[i].sObjectName == "")
                            {
                                floater.ID = "floater" + detail[i].sTableFieldName + "_" + detail[i].nid.ToString();
                                floater.Text = detail[i].sTableFieldName;
                            }
                            else
                            {
                                floater.ID = "floater" + detail[i].sObjectName + "_" + detail[i].nid.ToString();
                                floater.Text = detail[i].sObjectName;
                            }
                            floater.Style.Add("POSITION", "absolute");
                            floater.Style.Add("LEFT", detail[i].nLeftSite.ToString());
                            floater.Style.Add("TOP", detail[i].nTopSite.ToString());
                            floater.Style.Add("Z-INDEX", "150");
                            // For labels the default value is used only when no name text was set.
                            if (detail[i].sDefaultValue != "" && floater.Text == "")
                                floater.Text = detail[i].sDefaultValue;
                            this.pnlTemplate.Controls.Add(floater);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Copies the selected structure row into the control edit fields. A height above 20 also
        /// turns txtDefault into a multi-line box of that height, so "40" gives a 40-pixel text
        /// area. It ends by locking the control fields and rebuilding the panel.
        /// </summary>
        private void dgDocContent_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            this.fixedtxtWidth.Text = this.dgField.SelectedItem.Cells[4].Text;
            this.fixedtxtHeight.Text = this.dgField.SelectedItem.Cells[5].Text;
            if (int.Parse(this.fixedtxtHeight.Text) > 20)
            {
                this.txtDefault.TextMode = TextBoxMode.MultiLine;
                this.txtDefault.Height = int.Parse(this.fixedtxtHeight.Text);
            }
            this.txtDefault.Text = this.dgField.SelectedItem.Cells[9].Text;
            this.fixedtxtLeft.Text = this.dgField.SelectedItem.Cells[6].Text;
            this.fixedtxtTop.Text = this.dgField.SelectedItem.Cells[7].Text;
            DocumentStructureDB dStructure = new DocumentStructureDB();
            DocumentStructureDetail[] detail =
                dStructure.GetDocumentStructureInfo(new string[] { "*" }, new string[] { "nPageNum", "nDocumentType" }, new string[] { PageNumCondition(), "=" + nDocumentType.ToString() });
            TraceDebug.nWriteLog(4, "套打设置：页面", "LoadAllPageObject nPageNum", this.fixedtxtPage.Text);
            TraceDebug.nWriteLog(4, "套打设置：页面", "LoadAllPageObject", detail, typeof(DocumentStructureDetail));
            this.EnabledControlEdit(false);
            this.LoadAllPageObject();
        }

        /// <summary>
        /// Moves the page grid to the requested page and re-reads the document type from
        /// fixedDocType. It then rebinds, and LoadDocumentPage selects row 0 of the new grid page.
        /// </summary>
        private void dgPage_PageIndexChanged(object source, DataGridPageChangedEventArgs e)
        {
            this.dgPage.CurrentPageIndex = e.NewPageIndex;
            this.nDocumentType = int.Parse(this.fixedDocType.Text);
            this.dgPage_SelectedIndexChanged(null, null);
            this.LoadDocumentPage(this.nDocumentType);
            this.LoadAllPageObject();
        }

        /// <summary>
        /// Changes the page of dgField, then rebinds it from the database and locks the control
        /// fields.
        /// </summary>
        private void dgField_PageIndexChanged(object source, DataGridPageChangedEventArgs e)
        {
            this.dgField.CurrentPageIndex = e.NewPageIndex;
            this.LoadAllPageObject();
            this.LoadAllcontrolData();
            this.EnabledControlEdit(false);
        }

        /// <summary>
        /// Normalises the page number through int.Parse, so " 03" gives "=3". An empty box gives
        /// the bare "=", and non-numeric text throws.
        /// </summary>
        private string PageNumCondition()
        {
            string sPage = this.fixedtxtPage.Text;
            if (sPage == "")
                return "=";
            return "=" + int.Parse(sPage).ToString();
        }

        /// <summary>
        /// Same query as LoadAllPageObject but only rebinds dgField, leaving the panel as it is.
        /// </summary>
        private void LoadAllcontrolData()
        {
            DocumentStructureDB dStructure = new DocumentStructureDB();
            DocumentStructureDetail[] detail =
                dStructure.GetDocumentStructureInfo(new string[] { "*" }, new string[] { "nPageNum", "nDocumentType" }, new string[] { PageNumCondition(), "=" + nDocumentType.ToString() });
            TraceDebug.nWriteLog(4, "套打设置：页面", "LoadAllPageObject nPageNum", this.fixedtxtPage.Text);
            TraceDebug.nWriteLog(4, "套打设置：页面", "LoadAllPageObject", detail, typeof(DocumentStructureDetail));
            DataTable table = ArraryToDataTable.rConvertArraryToDataTable(detail, typeof(DocumentStructureDetail));
            this.dgField.DataSource = table;
            this.dgField.DataBind();
        }

        /// <summary>
        /// Inserts a new structure row from the control edit fields and adds a matching control to
        /// the panel, so it shows without another rebuild. It is called from ControlSave_Click when
        /// txtControlEditStatus is "1".
        /// </summary>
        private void ImageButton1_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            int result = 0;
            TextBox floater = new TextBox();
            Label floater1 = new Label();
            DocumentStructureDetail strucure = new DocumentStructureDetail();
            strucure.nDocumentType = nDocumentType;
            strucure.nPageNum = nPage;
            // Left and top go through int.Parse, so they must be numeric, while width and height
            // use DataConvert.nStringToValue.
            strucure.nLeftSite = int.Parse(this.fixedtxtLeft.Text);
            strucure.nProjectID = nGetProjectID();
            strucure.nTopSite = int.Parse(this.fixedtxtTop.Text);
            strucure.sDefaultValue = this.txtDefault.Text;
            strucure.nShowHeight = DataConvert.nStringToValue((this.fixedtxtHeight.Text.ToString()));
            strucure.nShowWidth = DataConvert.nStringToValue((this.fixedtxtWidth.Text.ToString()));
            // Checked means a text box (nShowType 3); unchecked means a label (1). AddAllComtrols
            // uses the same two values.
            if (this.chkTextBox.Checked)
                strucure.nShowType = 3;
            else
                strucure.nShowType = 1;
            strucure.sDefaultValue = this.txtDefault.Text;
            // Bound to a dictionary field, the row takes its name from the selected dgFieldList
            // row and is inserted only when such a row is selected.
            if (this.fixedchkTableField.Checked)
            {
                if (this.dgFieldList.SelectedIndex >= 0)
                {
                    strucure.sTableFieldName = this.dgFieldList.SelectedItem.Cells[1].Text;
                    result = new DocumentStructureDB().nInsertDocumentStructure(strucure);
                }
                else
                    Response.Write("javascript:alert('操作错误！');return false;");
            }
            else
            {
                // Free fields are named from the panel count plus one. A panel holding the
                // background and four controls has count 5, which gives "Field6".
                strucure.sTableFieldName = "Field" + (this.pnlTemplate.Controls.Count + 1).ToString();
                result = new DocumentStructureDB().nInsertDocumentStructure(strucure);
            }
            // A positive result is taken as the new row's id and becomes the "_" suffix of the
            // control ID, which SaveControlLocation parses back.
            if (result > 0)
            {
                if (this.fixedchkTableField.Checked)
                {
                    if (this.dgFieldList.SelectedIndex >= 0)
                    {
                        if (chkTextBox.Checked)
                        {
                            floater.Text = this.dgFieldList.SelectedItem.Cells[1].Text;
                            if (this.fixedtxtWidth.Text.Trim() != "")
                                floater.Width = int.Parse(fixedtxtWidth.Text);
                            if (this.fixedtxtHeight.Text.Trim() != "")
                                floater.Height = int.Parse(fixedtxtHeight.Text);
                            floater.ID = "floater" + this.dgFieldList.SelectedItem.Cells[1].Text + "_" + result.ToString();
                            floater.Style.Add("POSITION", "absolute");
                            // These assignments replace the sizes parsed just above with the
                            // values stored in the row.
                            floater.Width = strucure.nShowWidth;
                            floater.Height = strucure.nShowHeight;
                            floater.Style.Add("LEFT", strucure.nLeftSite.ToString());
                            floater.Style.Add("TOP", strucure.nTopSite.ToString());
                            floater.Style.Add("Z-INDEX", "150");
                        }
                        else
                        {
                            floater1.Text = this.dgFieldList.SelectedItem.Cells[1].Text;
                            floater1.ID = "floater" + this.dgFieldList.SelectedItem.Cells[1].Text + "_" + result.ToString();
                            floater1.Style.Add("POSITION", "absolute");
                            floater1.Style.Add("LEFT", strucure.nLeftSite.ToString());
                            floater1.Style.Add("TOP", strucure.nTopSite.ToString());
                            floater1.Style.Add("Z-INDEX", "150");
                        }
                    }
                }
                else
                {
                    if (chkTextBox.Checked)
                    {
                        floater.Text = this.txtDefault.Text;
                        if (this.fixedtxtWidth.Text.Trim() != "")
                            floater.Width = int.Parse(fixedtxtWidth.Text);
                        if (this.fixedtxtHeight.Text.Trim() != "")
                            floater.Height = int.Parse(fixedtxtHeight.Text);
                        // The panel count is read before the new control is added, so the ID
                        // matches the "Field" name stored above.
                        floater.ID = "floaterField" + (this.pnlTemplate.Controls.Count + 1).ToString() + "_" + result.ToString();
                        floater.Style.Add("POSITION", "absolute");
                        floater.Width = strucure.nShowWidth;
                        floater.Height = strucure.nShowHeight;
                        floater.Style.Add("LEFT", strucure.nLeftSite.ToString());
                        floater.Style.Add("TOP", strucure.nTopSite.ToString());
                        floater.Style.Add("Z-INDEX", "150");
                    }
                    else
                    {
                        floater1.Text = this.txtDefault.Text;
                        floater1.ID = "floaterField" + (this.pnlTemplate.Controls.Count + 1).ToString() + "_" + result.ToString();
                        floater1.Style.Add("POSITION", "absolute");
                        floater1.Style.Add("LEFT", strucure.nLeftSite.ToString());
                        floater1.Style.Add("TOP", strucure.nTopSite.ToString());
                        floater1.Style.Add("Z-INDEX", "150");
                    }
                }
                //最后，将TextBox 控件加入Panel内，完成动态控件的配置
                if (chkTextBox.Checked)
                    this.pnlTemplate.Controls.Add(floater);
                else
                    this.pnlTemplate.Controls.Add(floater1);
            }

        }

        /// <summary>
        /// Writes any posted position records and then clears the box, so the same records are not
        /// applied twice.
        /// </summary>
        private void btnSave_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            if (this.fixedtxtProperty.Text.Trim() != "")
            {
                this.SaveControlLocation(this.fixedtxtProperty.Text);
                this.fixedtxtProperty.Text = "";
            }
        }

        private void dgFieldList_PageIndexChanged(object source, DataGridPageChangedEventArgs e)
        {
            this.dgFieldList.CurrentPageIndex = e.NewPageIndex;
            this.LoadAllDataFields();
        }

        /// <summary>
        /// After saving positions it reselects the page, so the panel is rebuilt with the stored
        /// coordinates.
        /// </summary>
        private void btnSaveLocation_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            TraceDebug.nWriteLog(5, "^^^^^^^^^^^^^^^^^^^^^^^", this.fixedtxtProperty.Text);
            if (this.fixedtxtProperty.Text.Trim() != "")
            {
                this.SaveControlLocation(this.fixedtxtProperty.Text);
                this.fixedtxtProperty.Text = "";
                this.dgPage_SelectedIndexChanged(null, null);
                this.LoadAllPageObject();
            }
        }

        /// <summary>
        /// Applies position records such as "floaterAmount_42^120^80*floaterNote_43^10^15",
        /// updating nid 42 to left 120, top 80 and nid 43 to left 10, top 15. All records use the
        /// current nDocumentType and nPage.
        /// </summary>
        private void SaveControlLocation(string sLocation)
        {
            string s = sLocation;
            string[] sProper = s.Split('*');
            DocumentStructureDB dStructure = new DocumentStructureDB();
            for (int n = 0; n < sProper.Length;
                n++)
            {
                string sControlLocation = sProper[n];
                string[] sCotrolProper = sControlLocation.Split('^');
                // Records with fewer than three parts are skipped, including the empty one after a
                // trailing '*'.
                if (sCotrolProper.Length < 3)
                {
                    continue;
                }
                // Drops the 7 characters of the "floater" prefix; "floaterAmount_42" becomes
                // "Amount_42", which is also stored as sFieldName.
                string sName = (sCotrolProper[0]).Substring(7, sCotrolProper[0].Length - 7);
                string[] sControlID = sName.Split('_');
                // int.Parse throws on a non-numeric coordinate, which stops the loop and leaves
                // later records unsaved.
                int nLeft = int.Parse(sCotrolProper[1]);
                int nTop = int.Parse(sCotrolProper[2]);
                DocumentStructureDetail structure = new DocumentStructureDetail();
                structure.nDocumentType = nDocumentType;
                structure.nLeftSite = nLeft;
                structure.nid = int.Parse(sControlID[1]);
                structure.nTopSite = nTop;
                structure.sFieldName = sName;
                structure.nPageNum = nPage;
                dStructure.nUpdateControlLocation(structure);
            }
        }

        /// <summary>
        /// Deletes the page whose id is in cell 5 of the selected row, then rebinds the grid and
        /// restores the browse button set (Insert, Update, Delete).
        /// </summary>
        private void btnDeletePage_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            if (this.dgPage.SelectedIndex >= 0)
            {
                int nid = int.Parse(this.dgPage.SelectedItem.Cells[5].Text);
                TraceDebug.nWriteLog(3, "套打设置：页面", "btnDeletePage_Click", "nid = " + nid.ToString());
                int result = new DocumentPageDB().nDeleteDocumentPage(nid);
                if (result < 0)
                    Response.Write("javascript:alert('请先选择页面！');return false;");
            }
            else
                Response.Write("javascript:alert('操作错误！');return false;");
            this.LoadDocumentPage(int.Parse(this.fixedDocType.Text));
            this.ibtCancel.Visible = false;
            this.ibtSave.Visible = false;
            this.ibtDelete.Visible = true;
            this.ibtInsert.Visible = true;
            this.ibtUpdate.Visible = true;
        }

        /// <summary>
        /// Enters update mode ("0"), copies the selected row into the page fields and unlocks them.
        /// The button set switches to Save and Cancel.
        /// </summary>
        private void btnUpdatePage_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            if (this.dgPage.SelectedIndex >= 0)
            {
                this.txtEditStatus.Text = "0";
                this.txtLeftMargin.Text = this.dgPage.SelectedItem.Cells[3].Text;
                this.txtBack.Text = this.dgPage.SelectedItem.Cells[2].Text;
                this.txtTopMargin.Text = this.dgPage.SelectedItem.Cells[4].Text;
                this.txtPageNum.Text = this.dgPage.SelectedItem.Cells[1].Text;
                EnabledEditControl(true);
            }
            else
                Response.Write("javascript:alert('请先选择页面！');return false;");
            this.LoadAllPageObject();
            this.ibtCancel.Visible = true;
            this.ibtSave.Visible = true;
            this.ibtDelete.Visible = false;
            this.ibtInsert.Visible = false;
            this.ibtUpdate.Visible = false;
        }

        /// <summary>
        /// Enters insert mode ("1"). A selected row only prefills the fields as a starting point;
        /// the new page is still inserted as a separate record.
        /// </summary>
        private void btnAddPage_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            this.txtEditStatus.Text = "1";
            if (this.dgPage.SelectedIndex >= 0)
            {
                this.txtLeftMargin.Text = this.dgPage.SelectedItem.Cells[3].Text;
                this.txtBack.Text = this.dgPage.SelectedItem.Cells[2].Text;
                this.txtTopMargin.Text = this.dgPage.SelectedItem.Cells[4].Text;
                this.txtPageNum.Text = this.dgPage.SelectedItem.Cells[1].Text;
            }
            EnabledEditControl(true);
            this.ibtCancel.Visible = true;
            this.ibtSave.Visible = true;
            this.ibtDelete.Visible = false;
            this.ibtInsert.Visible = false;
            this.ibtUpdate.Visible = false;
        }

        /// <summary>
        /// Leaves page edit mode and locks the fields without saving anything.
        /// </summary>
        private void btnCancelPage_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            this.txtEditStatus.Text = "0";
            if (this.dgPage.SelectedIndex >= 0)
            {
                this.txtLeftMargin.Text = this.dgPage.SelectedItem.Cells[5].Text;
                this.txtTopMargin.Text = "0";
                this.txtPageNum.Text = "0";
            }
            EnabledEditControl(false);
            this.ibtCancel.Visible = false;
            this.ibtSave.Visible = false;
            this.ibtDelete.Visible = true;
            this.ibtInsert.Visible = true;
            this.ibtUpdate.Visible = true;
        }

        /// <summary>
        /// Insert mode builds a new page record from the fields. Update mode writes over the page
        /// whose id is in cell 5, and without a selected row nID keeps its default value.
        /// Afterwards the grid is rebound, which reselects its first row.
        /// </summary>
        private void btnSavePage_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            if (this.txtEditStatus.Text == "1")
            {
                CALDETEC.Common.Data.DocumentPageDetail page = new CALDETEC.Common.Data.DocumentPageDetail();
                page.nProjectID = nGetProjectID();
                page.nDocumentType = nDocumentType;
                page.nLeftMargin = DataConvert.nStringToValue(this.txtLeftMargin.Text);
                page.nTopMargin = DataConvert.nStringToValue(this.txtTopMargin.Text);
                page.nDocumentPageNum = DataConvert.nStringToValue(this.txtPageNum.Text);
                page.sBackImage = this.txtBack.Text;
                int result = new CALDETEC.DataAccess.DocumentPageDB().nInsertDocumentPage(page);
                if (result < 0)
                    Response.Write("javascript:alert('操作错误！');return false;");
                this.txtEditStatus.Text = "0";
            }
            else
            {
                CALDETEC.Common.Data.DocumentPageDetail page = new CALDETEC.Common.Data.DocumentPageDetail();
                if (this.dgPage.SelectedIndex >= 0)
                    page.nID = DataConvert.nStringToValue(this.dgPage.SelectedItem.Cells[5].Text);
                page.nProjectID = nGetProjectID();
                page.nDocumentType = nDocumentType;
                page.nLeftMargin = DataConvert.nStringToValue(this.txtLeftMargin.Text);
                page.nTopMargin = DataConvert.nStringToValue(this.txtTopMargin.Text);
                page.nDocumentPageNum = DataConvert.nStringToValue(this.txtPageNum.Text);
                page.sBackImage = this.txtBack.Text;
                int result = new CALDETEC.DataAccess.DocumentPageDB().nUpdateDocumentPage(page);
                if (result < 0)
                    Response.Write("javascript:alert('操作错误！');return false;");
            }
            EnabledEditControl(false);
            this.LoadDocumentPage((int.Parse(this.fixedDocType.Text)));
            this.ibtCancel.Visible = false;
            this.ibtSave.Visible = false;
            this.ibtDelete.Visible = true;
            this.ibtInsert.Visible = true;
            this.ibtUpdate.Visible = true;
        }

        /// <summary>
        /// Locks or unlocks the page fields and the picture chooser.
        /// </summary>
        protected void EnabledEditControl(bool Enabled)
        {
            this.txtLeftMargin.Enabled = Enabled;
            this.txtBack.Enabled = Enabled;
            this.txtTopMargin.Enabled = Enabled;
            this.txtPageNum.Enabled = Enabled;
            this.btnSelectPic.Enabled = Enabled;
        }

        /// <summary>
        /// Locks or unlocks the fields that describe a placed control.
        /// </summary>
        protected void EnabledControlEdit(bool Enabled)
        {
            this.fixedtxtHeight.Enabled = Enabled;
            this.fixedtxtLeft.Enabled = Enabled;
            this.fixedtxtTop.Enabled = Enabled;
            this.fixedtxtWidth.Enabled = Enabled;
            this.txtDefault.Enabled = Enabled;
        }

        /// <summary>
        /// Enters control insert mode; the row is written only when ControlSave_Click runs.
        /// </summary>
        protected void ControlInsert_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            this.txtControlEditStatus.Text = "1";
            this.EnabledControlEdit(true);
            this.ibtControlSave.Visible = true;
            this.ibtControlCancel.Visible = true;
            this.ibtControlInsert.Visible = false;
            this.ibtControlUpdate.Visible = false;
            this.ibtControlDelete.Visible = false;
        }

        /// <summary>
        /// Enters control update mode and prefills the fields from the selected dgField row.
        /// </summary>
        protected void ControlUpdate_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            if (this.dgField.SelectedIndex >= 0)
            {
                this.EnabledControlEdit(true);
                this.txtControlEditStatus.Text = "0";
                this.fixedtxtLeft.Text = this.dgField.SelectedItem.Cells[6].Text;
                this.fixedtxtTop.Text = this.dgField.SelectedItem.Cells[7].Text;
                this.fixedtxtWidth.Text = this.dgField.SelectedItem.Cells[4].Text;
                this.fixedtxtHeight.Text = this.dgField.SelectedItem.Cells[5].Text;
                this.txtDefault.Text = this.dgField.SelectedItem.Cells[9].Text;
            }
            else
                Response.Write("javascript:alert('操作错误！');return false;");
            this.ibtControlSave.Visible = true;
            this.ibtControlCancel.Visible = true;
            this.ibtControlInsert.Visible = false;
            this.ibtControlUpdate.Visible = false;
            this.ibtControlDelete.Visible = false;
        }

        /// <summary>
        /// Deletes the structure row whose id is in cell 8. The panel is then rebuilt from the
        /// database, so the removed control disappears whatever DeleteControl found.
        /// </summary>
        protected void ControlDelete_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            if (this.dgField.SelectedIndex >= 0)
            {
                int nid = int.Parse(this.dgField.SelectedItem.Cells[8].Text);
                int result = new DocumentStructureDB().nDeleteDocumentStructure(nid);
                DeleteControl(nid);
                if (result < 0)
                    Response.Write("javascript:alert('操作错误！');return false;");
            }
            else
                Response.Write("javascript:alert('操作错误！');return false;");
            this.LoadAllcontrolData();
            this.EnabledControlEdit(false);
            this.txtControlEditStatus.Text = "0";
            this.LoadAllPageObject();
            this.ibtControlSave.Visible = false;
            this.ibtControlCancel.Visible = false;
            this.ibtControlInsert.Visible = true;
            this.ibtControlUpdate.Visible = true;
            this.ibtControlDelete.Visible = true;
        }

        /// <summary>
        /// Starts at index 1 to leave the background image alone. It matches controls by the "_" +
        /// id part that AddAllComtrols and ImageButton1_Click put into each ID.
        /// </summary>
        private void DeleteControl(int nID)
        {
            for (int i = 1; i < this.pnlTemplate.Controls.Count - 1; i++)
                if (pnlTemplate.Controls[i].GetType().Name == "Lable" || pnlTemplate.Controls[i].GetType().Name == "TextBox")
                    if ((pnlTemplate.Controls[i].ID).IndexOf("_" + nID.ToString()) > 0)
                        pnlTemplate.Controls.Remove(pnlTemplate.Controls[i]);

        }

        /// <summary>
        /// Insert mode delegates to ImageButton1_Click. Update mode first applies any posted
        /// position records, then loads the selected row by id and overwrites its position, size
        /// and default value from the fields. Both paths end by leaving edit mode and rebuilding
        /// the panel.
        /// </summary>
        protected void ControlSave_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            if (this.txtControlEditStatus.Text == "1")
            {
                this.ImageButton1_Click(null, null);
            }
            else
            {
                // Pending positions are saved before the row is read, so the edited values below
                // are applied on top of them.
                if (this.fixedtxtProperty.Text.Trim() != "")
                {
                    this.SaveControlLocation(this.fixedtxtProperty.Text);
                    this.fixedtxtProperty.Text = "";
                }
                if (this.dgField.SelectedIndex >= 0)
                {
                    int nid = int.Parse(this.dgField.SelectedItem.Cells[8].Text);
                    CALDETEC.Common.Data.DocumentStructureDetail strucure1 = new DocumentStructureDB().GetDocumentStructureInfo(nid);
                    strucure1.nLeftSite = DataConvert.nStringToValue(this.fixedtxtLeft.Text);
                    strucure1.nTopSite = DataConvert.nStringToValue(this.fixedtxtTop.Text);
                    strucure1.nShowHeight = DataConvert.nStringToValue(this.fixedtxtHeight.Text);
                    strucure1.nShowWidth = DataConvert.nStringToValue(this.fixedtxtWidth.Text);
                    strucure1.sDefaultValue = this.txtDefault.Text;
                    int result = new CALDETEC.DataAccess.DocumentStructureDB().nUpdateDocumentStructure(strucure1);
                    if (result < 0)
                        Response.Write("javascript:alert(\"操作错误\")");
                }
                else
                    Response.Write("javascript:alert(\"操作错误\")");
            }
            this.EnabledControlEdit(false);
            this.txtControlEditStatus.Text = "0";
            this.LoadAllPageObject();
            this.ibtControlSave.Visible = false;
            this.ibtControlCancel.Visible = false;
            this.ibtControlInsert.Visible = true;
            this.ibtControlUpdate.Visible = true;
            this.ibtControlDelete.Visible = true;
        }

        /// <summary>
        /// Leaves control edit mode without writing anything.
        /// </summary>
        protected void ControlCancel_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            this.txtControlEditStatus.Text = "0";
            this.EnabledControlEdit(false);
            this.ibtControlSave.Visible = false;
            this.ibtControlCancel.Visible = false;
            this.ibtControlInsert.Visible = true;
            this.ibtControlUpdate.Visible = true;
            this.ibtControlDelete.Visible = true;
        }

        /// <summary>
        /// Only rebuilds the panel; the new selection is read later by ImageButton1_Click.
        /// </summary>
        private void dgFieldList_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            LoadAllPageObject();
        }


        /// <summary>
        /// Directory.CreateDirectory returns the existing folder if there is one, so the list
        /// always has a source. File names are appended to lbFiles on each click, and the picker
        /// panel is shown at the top left.
        /// </summary>
        private void btnSelectPic_Click(object sender, System.EventArgs e)
        {
            String str = Server.MapPath(".");
            DirectoryInfo di = Directory.CreateDirectory(str + "\\images");
            FileInfo[] fis = di.GetFiles();
            if (fis.Length > 0)
            {
                for (int i = 0; i < fis.Length; i++)
                    lbFiles.Items.Add(fis[i].Name);
            }
            pnlfile.Style.Add("LEFT", "0");
            pnlfile.Style.Add("TOP", "0");
            pnlfile.Visible = true;
        }

        /// <summary>
        /// Shows the chosen file from the images folder next to the list.
        /// </summary>
        private void lbFiles_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            ImagePreview.Visible = true;
            ImagePreview.ImageUrl = "images\\" + lbFiles.SelectedItem.Text;
        }

        /// <summary>
        /// Copies the chosen file name into txtBack; btnSavePage_Click stores it as sBackImage, and
        /// it is later shown under "Images/".
        /// </summary>
        private void btnChoose_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            this.pnlfile.Visible = false;
            this.txtBack.Text = lbFiles.SelectedItem.Text;
        }

        /// <summary>
        /// Closes the picker without changing txtBack.
        /// </summary>
        private void ImageButton3_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            pnlfile.Visible = false;
        }

        /// <summary>
        /// Set in OnInit on every request.
        /// </summary>
        private int nDocumentType = 0;
        /// <summary>
        /// Replaced in Page_Load by nGetProjectID().
        /// </summary>
        private int nProjectID = 8;
        /// <summary>
        /// Set from fixedtxtPage in Page_Load; stays 0 when that box is empty.
        /// </summary>
        private int nPage = 0;
        /// <summary>
        /// Set only when the query string has nDataObjectID.
        /// </summary>
        private int nDictionaryID = 0;
    }
}
