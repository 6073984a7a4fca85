/*
 * Lets a user maintain the contact people (relations) of one customer, working in one of two modes
 * picked by the sSaveStatus request parameter. In "Insert" mode the relations are staged in
 * CustomerRelation.xml, as Relation elements under a User element keyed by the session's nUserID.
 * In "Update" mode they are read and written through CustomerRelationDB for the customer ID held
 * in txtnCustomerID. BindRelationLeader loads the active source into the leader dropdown and the
 * grid. DataRefresh copies the selected grid row into the panel fields. The button-list handlers
 * insert, save, delete, cancel and lock or unlock the panel, and each of them rebinds or refreshes
 * afterwards.
 */
namespace CALDETEC.Web.CustomerInfo
{
    using CALDETEC.Common.Data;
    using CALDETEC.DataAccess;
    using CALDETEC.Web.Include;
    using CALDETEC.Web.Toolkit;
    using System;
    using System.Collections;
    using System.Data;
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Xml;

    /// <summary>
    /// Every handler reloads its data from the XML file or the database, so the page keeps no
    /// relation data in memory between postbacks.
    /// </summary>
    public class NewCompanyCustomerRelation : PageBase
    {
        protected DataGrid dgdRelation;
        /// <summary>
        /// Reloaded from disk by each method that uses it. Changes only persist when a method calls
        /// Save on it.
        /// </summary>
        private XmlDocument doc = new XmlDocument();
        protected DropDownList ddlCertificationName;
        protected DropDownList ddlRelationLeaderID;
        protected TextBox txtCertificationNo;
        protected TextBox txtHeadShip;
        /// <summary>
        /// Holds the current customer ID as text across postbacks. It is read with int.Parse, so it
        /// must always contain an integer; Page_Load writes the query value, or 0.
        /// </summary>
        protected TextBox txtnCustomerID;
        /// <summary>
        /// Holds the selected relation's ID as text. Page_Load starts it at "0", and ButtonSave
        /// treats 0 as "no existing record".
        /// </summary>
        protected TextBox txtnRelationID;
        /// <summary>
        /// Reassigned by each method. It points at a User element in most methods but at a Relation
        /// element after DataRefresh.
        /// </summary>
        private XmlNode OldUser;
        protected Label lblRelationFrame;
        protected Label lblRelationLeaderID;
        protected Panel pnlRelation;
        protected TextBox txtRelationEmail;
        protected TextBox txtRelationFax;
        protected TextBox txtRelationFirstTelephone;
        protected TextBox txtRelationMobile;
        protected TextBox txtRelationName;
        protected TextBox txtRelationRemark;
        protected TextBox txtRelationTelephone;
        /// <summary>
        /// Set to "Insert" or "Update" by the insert and update buttons. ButtonSave reads it, while
        /// the other handlers read the sSaveStatus request parameter instead.
        /// </summary>
        protected TextBox txtSaveStatus;
        public UserControl myRelationUCButtonList;
        protected RadioButtonList rblRelationSex;

        /// <summary>
        /// Builds one table and binds it to both the leader dropdown and the grid. Insert mode
        /// builds it from the user's XML Relation children, Update mode from GetCustomerRelation.
        /// Any other mode leaves it empty. Afterwards it sets the button list and selects the first
        /// grid row.
        /// </summary>
        public void BindRelationLeader()
        {
            DataTable dataSource = new DataTable();
            if (Request.Params["sSaveStatus"] == "Insert")
            {
                this.doc.Load(base.Server.MapPath("CustomerRelation.xml"));
                // The XPath is built from Session["nUserID"]. That session value must be set, or
                // ToString throws.
                this.OldUser = this.doc.SelectSingleNode("Users/User[@UserID='" + Session["nUserID"].ToString() + "']");
                if (this.OldUser != null)
                {
                    XmlNodeList childNodes = this.OldUser.ChildNodes;
                    IEnumerator enumerator = childNodes.GetEnumerator();
                    // The columns are only created when a User node exists. Every Relation child
                    // must carry all six attributes, because a missing attribute gives null and
                    // .Value throws.
                    dataSource.Columns.Add("RelationName");
                    dataSource.Columns.Add("RelationFirstTelephone");
                    dataSource.Columns.Add("RelationLeaderName");
                    dataSource.Columns.Add("RelationLeaderID");
                    dataSource.Columns.Add("RelationID");
                    dataSource.Columns.Add("RelationHeadshipName");
                    while (enumerator.MoveNext())
                    {
                        XmlNode current = (XmlNode)enumerator.Current;
                        DataRow row = dataSource.NewRow();
                        row["RelationID"] = current.Attributes["RelationID"].Value;
                        row["RelationName"] = current.Attributes["RelationName"].Value;
                        row["RelationFirstTelephone"] = current.Attributes["RelationFirstTelephone"].Value;
                        row["RelationLeaderName"] = current.Attributes["RelationLeaderName"].Value;
                        row["RelationLeaderID"] = current.Attributes["RelationLeaderID"].Value;
                        row["RelationHeadshipName"] = current.Attributes["RelationHeadshipName"].Value;
                        dataSource.Rows.Add(row);
                    }
                    this.ddlRelationLeaderID.DataSource = dataSource;
                    this.ddlRelationLeaderID.DataBind();
                    // The placeholder is inserted after DataBind because binding replaces the
                    // items. Its value "0" is what a save stores as the leader ID when nobody is
                    // chosen.
                    this.ddlRelationLeaderID.Items.Insert(0, new ListItem(" - -", "0"));
                }
                else
                {
                    this.ddlRelationLeaderID.Items.Insert(0, new ListItem(" - -", "0"));
                    // Returning here skips the grid binding and the button setup, so the grid
                    // keeps the state it had before this call.
                    return;
                }
            }
            else if (Request.Params["sSaveStatus"] == "Update")
            {
                // The value comes from txtnCustomerID, which Page_Load and DataRefresh always fill
                // with an integer.
                int customerID = int.Parse(this.txtnCustomerID.Text);
                if (customerID != 0)
                {
                    dataSource = new CustomerRelationDB().GetCustomerRelation(customerID);
                    this.ddlRelationLeaderID.DataSource = dataSource;
                    this.ddlRelationLeaderID.DataBind();
                }
                // The placeholder is added even when customerID is 0 and nothing was bound.
                this.ddlRelationLeaderID.Items.Insert(0, new ListItem(" - -", "0"));
            }
            this.dgdRelation.DataSource = dataSource;
            this.dgdRelation.DataBind();
            // When the grid has rows, both insert and delete buttons are offered. When it is
            // empty, only insert is offered and the panel's text boxes are cleared.
            if (this.dgdRelation.Items.Count > 0)
            {
                ((UCButtonList)this.myRelationUCButtonList).ibtListInsertAndDelete();
            }
            else
            {
                ((UCButtonList)this.myRelationUCButtonList).ibtListInsert();
                this.unClearUC(this.pnlRelation);
            }
            if ((this.dgdRelation != null) && (this.dgdRelation.Items.Count > 0))
            {
                // Selecting row 0 makes DataRefresh show the first relation. This only happens
                // when CheckData.IfStrToInt returns true for that row's first cell.
                this.dgdRelation.SelectedIndex = 0;
                if (new CheckData().IfStrToInt(this.dgdRelation.SelectedItem.Cells[0].Text))
                {
                    this.DataRefresh();
                }
            }
        }

        /// <summary>
        /// Writes the form to the database, and only does so when a customer ID is set. For an
        /// update with a nonzero relation ID it first loads the stored record, so fields not on the
        /// form keep their stored values. Otherwise it starts from an empty CustomerRelationDetail.
        /// </summary>
        private void ButtonSave()
        {
            int num = int.Parse(this.txtnRelationID.Text);
            int customerID = int.Parse(this.txtnCustomerID.Text);
            CustomerRelationDetail detail = new CustomerRelationDetail();
            if (customerID != 0)
            {
                if ((this.txtSaveStatus.Text == "Update") && (num != 0))
                {
                    detail = new CustomerRelationDB().GetCustomerRelationInfo(num);
                }
                detail.sRelationCertificateNo = this.txtCertificationNo.Text;
                detail.nCustomerID = int.Parse(this.txtnCustomerID.Text);
                detail.sRelationEmail = this.txtRelationEmail.Text;
                detail.sRelationFax = this.txtRelationFax.Text;
                detail.sRelationFirstTelephone = this.txtRelationFirstTelephone.Text;
                detail.sRelationMobile = this.txtRelationMobile.Text;
                detail.sRelationName = this.txtRelationName.Text;
                detail.sRelationRemark = this.txtRelationRemark.Text;
                detail.sRelationTelephone = this.txtRelationTelephone.Text;
                // The dropdown always holds at least the " - -" item, whose value "0" parses to a
                // leader ID of 0.
                detail.nRelationLeaderID = int.Parse(this.ddlRelationLeaderID.SelectedItem.Value);
                // A sex must be selected, because SelectedItem is dereferenced.
                detail.sRelationSex = this.rblRelationSex.SelectedItem.Value;
                detail.sRelationHeadshipName = this.txtHeadShip.Text;
                // txtSaveStatus decides between insert and update. An "Update" with relation ID 0
                // writes nothing.
                if (this.txtSaveStatus.Text == "Insert")
                {
                    new CustomerRelationDB().nInsertCustomerRelation(detail);
                }
                else if ((this.txtSaveStatus.Text == "Update") && (num != 0))
                {
                    new CustomerRelationDB().nUpdateCustomerRelation(detail);
                }
            }
        }

        /// <summary>
        /// Moves to the new page and selects its first row. Rebinding then also refreshes the form
        /// fields for that row.
        /// </summary>
        private void dgdRelation_PageIndexChanged(object source, DataGridPageChangedEventArgs e)
        {
            this.dgdRelation.CurrentPageIndex = e.NewPageIndex;
            this.dgdRelation.SelectedIndex = 0;
            this.BindRelationLeader();
        }

        private void dgdRelation_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.DataRefresh();
        }

        /// <summary>
        /// Selects the item whose value equals ID. An empty ID, or an ID with no match, leaves the
        /// current selection unchanged.
        /// </summary>
        private void ddlSelected(DropDownList ddlObject, string ID)
        {
            if (ID != "")
            {
                for (int i = 0; i < ddlObject.Items.Count; i++)
                {
                    if (ID == ddlObject.Items[i].Value.ToString())
                    {
                        // Clearing the old selection first is needed because a DropDownList throws
                        // at render time if more than one item is marked Selected.
                        ddlObject.SelectedIndex = -1;
                        ddlObject.Items[i].Selected = true;
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Fills the panel from the selected grid row. Insert mode looks the relation up by name in
        /// the user's XML node. Update mode loads it from the database by the ID in the second
        /// cell, then locks the panel.
        /// </summary>
        public void DataRefresh()
        {
            if ((this.dgdRelation.SelectedIndex != -1) && (this.dgdRelation.Items.Count > 0))
            {
                CustomerRelationDetail detail;
                // The first cell's text is the key that FindRelation compares with the
                // RelationName attribute.
                string customerName = this.dgdRelation.SelectedItem.Cells[0].Text;
                if (Request.Params["sSaveStatus"] == "Insert")
                {
                    this.doc.Load(base.Server.MapPath("CustomerRelation.xml"));
                    XmlNode userNode = this.doc.SelectSingleNode("Users/User[@UserID='" + Session["nUserID"].ToString() + "']");
                    // From here on OldUser holds the matching Relation element, or null when there
                    // is no User node or no match.
                    this.OldUser = (userNode != null) ? this.FindRelation(userNode, customerName) : null;
                    if (this.OldUser != null)
                    {
                        this.txtnRelationID.Text = this.OldUser.Attributes["RelationID"].Value;
                        this.txtRelationName.Text = this.OldUser.Attributes["RelationName"].Value;
                        this.txtRelationEmail.Text = this.OldUser.Attributes["RelationEmail"].Value;
                        this.txtRelationFax.Text = this.OldUser.Attributes["RelationFax"].Value;
                        this.txtRelationFirstTelephone.Text = this.OldUser.Attributes["RelationFirstTelephone"].Value;
                        this.txtRelationMobile.Text = this.OldUser.Attributes["RelationMobile"].Value;
                        this.txtRelationTelephone.Text = this.OldUser.Attributes["RelationTelephone"].Value;
                        this.txtRelationRemark.Text = this.OldUser.Attributes["RelationRemark"].Value;
                        this.txtCertificationNo.Text = this.OldUser.Attributes["RelationCertificateNo"].Value;
                        this.txtHeadShip.Text = this.OldUser.Attributes["RelationHeadshipName"].Value;
                        // Any value other than the first radio item's selects index 1, so the list
                        // needs at least two items.
                        if (this.OldUser.Attributes["RelationSex"].Value == this.rblRelationSex.Items[0].Value)
                        {
                            this.rblRelationSex.SelectedIndex = 0;
                        }
                        else
                        {
                            this.rblRelationSex.SelectedIndex = 1;
                        }
                        // Any exception from a missing attribute is swallowed, which leaves both
                        // dropdowns on their current selection.
                        try
                        {
                            this.ddlSelected(this.ddlRelationLeaderID, this.OldUser.Attributes["RelationLeaderID"].Value);
                            this.ddlSelected(this.ddlCertificationName, this.OldUser.Attributes["RelationCertificateName"].Value);
                        }
                        catch
                        {
                        }
                    }
                }
                else if (Request.Params["sSaveStatus"] == "Update")
                {
                    // The second cell must hold an integer relation ID, or int.Parse throws.
                    int nRelationID = int.Parse(this.dgdRelation.SelectedItem.Cells[1].Text);
                    this.txtnRelationID.Text = nRelationID.ToString();
                    if (nRelationID != 0)
                    {
                        detail = new CustomerRelationDB().GetCustomerRelationInfo(nRelationID);
                        this.txtCertificationNo.Text = detail.sRelationCertificateNo;
                        // Overwrites the customer ID with the one stored on the record.
                        this.txtnCustomerID.Text = detail.nCustomerID.ToString();
                        this.txtRelationEmail.Text = detail.sRelationEmail;
                        this.txtRelationFax.Text = detail.sRelationFax;
                        this.txtRelationFirstTelephone.Text = detail.sRelationFirstTelephone;
                        this.txtRelationMobile.Text = detail.sRelationMobile;
                        this.txtRelationName.Text = detail.sRelationName;
                        this.txtRelationRemark.Text = detail.sRelationRemark;
                        this.txtRelationTelephone.Text = detail.sRelationTelephone;
                        this.txtHeadShip.Text = detail.sRelationHeadshipName;
                        this.ddlSelected(this.ddlRelationLeaderID, detail.nRelationLeaderID.ToString());
                        this.ddlSelected(this.ddlCertificationName, detail.sRelationCertificateName);
                        this.rblSelected(this.rblRelationSex, detail.sRelationSex);
                    }
                    // The panel is locked in Update mode even when the ID is 0 and nothing was
                    // loaded.
                    this.LockmyUC(this.pnlRelation);
                }
            }
        }

        /// <summary>
        /// Returns the first Relation child whose RelationName equals relationName, so among
        /// duplicate names the first one wins. Returns null when nothing matches or the attribute
        /// is absent.
        /// </summary>
        private XmlNode FindRelation(XmlNode user, string relationName)
        {
            foreach (XmlNode node in user.SelectNodes("Relation"))
            {
                XmlAttribute attribute = node.Attributes["RelationName"];
                if ((attribute != null) && (attribute.Value == relationName))
                {
                    return node;
                }
            }
            return null;
        }

        /// <summary>
        /// Only switches the save mode to "Update" and enables the fields. The loaded values stay
        /// as they are.
        /// </summary>
        private void ibtIntentUpdate_Click(object sender, ImageClickEventArgs e)
        {
            this.txtSaveStatus.Text = "Update";
            this.unLockmyUC(this.pnlRelation);
        }

        /// <summary>
        /// Re-locks the fields without reloading them. Any edits made stay visible until the next
        /// rebind.
        /// </summary>
        private void ibtRelationCancel_Click(object sender, ImageClickEventArgs e)
        {
            if (Request.Params["sSaveStatus"] == "Insert")
            {
                ((UCButtonList)this.myRelationUCButtonList).ibtListInsertAndDelete();
            }
            this.LockmyUC(this.pnlRelation);
        }

        /// <summary>
        /// In Insert mode it removes the XML relation that matches the selected name; in Update
        /// mode it deletes the database row by ID. The grid is then reset to page 0 and rebound,
        /// even when no row was selected.
        /// </summary>
        public void ibtRelationDelete_Click(object sender, ImageClickEventArgs e)
        {
            if ((this.dgdRelation.SelectedIndex != -1) && (this.dgdRelation.Items.Count > 0))
            {
                string str = "";
                string xpath = "";
                if (Request.Params["sSaveStatus"] == "Insert")
                {
                    str = this.dgdRelation.SelectedItem.Cells[0].Text;
                    this.doc.Load(base.Server.MapPath("CustomerRelation.xml"));
                    xpath = "Users/User[@UserID='" + Session["nUserID"].ToString() + "']";
                    this.OldUser = this.doc.SelectSingleNode(xpath);
                    try
                    {
                        if (this.OldUser != null)
                        {
                            // Any exception from the lookup or the removal is swallowed, and the
                            // file is saved anyway.
                            this.OldUser.RemoveChild(this.FindRelation(this.OldUser, str));
                        }
                    }
                    catch
                    {
                    }
                    this.doc.Save(base.Server.MapPath("CustomerRelation.xml"));
                    ((UCButtonList)this.myRelationUCButtonList).ibtListInsertAndDelete();
                }
                else if (Request.Params["sSaveStatus"] == "Update")
                {
                    int nRelationID = int.Parse(this.dgdRelation.SelectedItem.Cells[1].Text);
                    if (nRelationID != 0)
                    {
                        // An ID of 0 means there is no stored row, so nothing is deleted.
                        new CustomerRelationDB().nDeleteCustomerRelation(nRelationID);
                    }
                }
                this.LockmyUC(this.pnlRelation);
            }
            this.dgdRelation.CurrentPageIndex = 0;
            this.BindRelationLeader();
        }

        /// <summary>
        /// Clears and enables the fields for a new entry. The dropdowns and the radio list keep
        /// their previous selections.
        /// </summary>
        private void ibtRelationInsert_Click(object sender, ImageClickEventArgs e)
        {
            this.txtSaveStatus.Text = "Insert";
            this.unLockmyUC(this.pnlRelation);
            this.unClearUC(this.pnlRelation);
        }

        /// <summary>
        /// The request parameter, not txtSaveStatus, chooses between the XML store and ButtonSave.
        /// Rebinding afterwards shows the saved row, and the fields are then locked.
        /// </summary>
        private void ibtRelationSave_Click(object sender, ImageClickEventArgs e)
        {
            if (Request.Params["sSaveStatus"] == "Insert")
            {
                this.RelationInsert();
                ((UCButtonList)this.myRelationUCButtonList).ibtListInsertAndDelete();
            }
            else if (Request.Params["sSaveStatus"] == "Update")
            {
                this.ButtonSave();
            }
            this.BindRelationLeader();
            this.LockmyUC(this.pnlRelation);
        }

        /// <summary>
        /// Attaches the grid's paging and selection handlers and the page's Load handler.
        /// </summary>
        private void InitializeComponent()
        {
            this.dgdRelation.PageIndexChanged += new DataGridPageChangedEventHandler(this.dgdRelation_PageIndexChanged);
            this.dgdRelation.SelectedIndexChanged += new EventHandler(this.dgdRelation_SelectedIndexChanged);
            base.Load += new EventHandler(this.Page_Load);
        }

        /// <summary>
        /// Fills a dropdown with the runtime parameters whose sParameterName equals the given name,
        /// using nID as the value and sParameterCaption as the text. When the lookup returns
        /// nothing it binds a single placeholder row with ID 0.
        /// </summary>
        private void ListRunTimeParame(DropDownList ddlObject, string sParameterName)
        {
            string[] filedName = new string[2];
            string[] tableName = new string[1];
            string[] condition = new string[1];
            filedName[0] = "nID";
            filedName[1] = "sParameterCaption";
            tableName[0] = "sParameterName";
            // The condition is an operator-and-literal fragment that pairs with the entry in
            // tableName.
            condition[0] = "='" + sParameterName + "'";
            Common.Debug.TraceDebug.nWriteLog(3, "客户信息（客户资料页面层）", "ListRunTimeParame()", tableName);
            Common.Debug.TraceDebug.nWriteLog(3, "客户信息（客户资料页面层）", "ListRunTimeParame()", filedName);
            Common.Debug.TraceDebug.nWriteLog(3, "客户信息（客户资料页面层）", "ListRunTimeParame()", condition);
            RunTimeParameterDetail[] arrayInfo = new RunTimeParameterDB().GetRunTimeParameterInfo(filedName, tableName, condition);
            if (arrayInfo != null)
            {
                DataTable dataTable = CALDETEC.Common.ArraryToDataTable.rConvertArraryToDataTable(arrayInfo, typeof(RunTimeParameterDetail));
                // An empty result still gets a placeholder row, so the dropdown is never empty.
                if (dataTable.Rows.Count == 0)
                {
                    DataRow row = dataTable.NewRow();
                    row["nID"] = "0";
                    row["sParameterCaption"] = "没有数据";
                    dataTable.Rows.InsertAt(row, 0);
                }
                ddlObject.DataTextField = "sParameterCaption";
                ddlObject.DataValueField = "nID";
                ddlObject.DataSource = dataTable;
                ddlObject.DataBind();
            }
            else
            {
                // A null result gets a hand-built table with the same two column names, so the
                // binding settings below stay valid.
                DataTable table2 = new DataTable();
                table2.Columns.Add(new DataColumn("nID", typeof(int)));
                table2.Columns.Add(new DataColumn("sParameterCaption", typeof(string)));
                DataRow row2 = table2.NewRow();
                row2["nID"] = "0";
                row2["sParameterCaption"] = "没有数据";
                table2.Rows.InsertAt(row2, 0);
                ddlObject.DataTextField = "sParameterCaption";
                ddlObject.DataValueField = "nID";
                ddlObject.DataSource = table2;
                ddlObject.DataBind();
            }
        }

        /// <summary>
        /// InitializeComponent runs before base.OnInit so the Load handler is attached before Load
        /// fires. The button events are then routed to this page, which requires
        /// myRelationUCButtonList to be a UCButtonList.
        /// </summary>
        protected override void OnInit(EventArgs e)
        {
            this.InitializeComponent();
            base.OnInit(e);
            ((UCButtonList)this.myRelationUCButtonList).ibtInsert.Click += new ImageClickEventHandler(this.ibtRelationInsert_Click);
            ((UCButtonList)this.myRelationUCButtonList).ibtSave.Click += new ImageClickEventHandler(this.ibtRelationSave_Click);
            ((UCButtonList)this.myRelationUCButtonList).ibtDelete.Click += new ImageClickEventHandler(this.ibtRelationDelete_Click);
            ((UCButtonList)this.myRelationUCButtonList).ibtCancel.Click += new ImageClickEventHandler(this.ibtRelationCancel_Click);
            ((UCButtonList)this.myRelationUCButtonList).ibtUpdate.Click += new ImageClickEventHandler(this.ibtIntentUpdate_Click);
        }

        /// <summary>
        /// Disables the TextBox, RadioButtonList and DropDownList controls that sit directly in the
        /// panel. Matching is on the exact type name, so nested controls and subclasses are left
        /// unchanged.
        /// </summary>
        public void LockmyUC(Panel pnl)
        {
            foreach (Control control in pnl.Controls)
            {
                if (control.GetType().Name == "TextBox")
                {
                    ((TextBox)control).Enabled = false;
                }
                else if (control.GetType().Name == "RadioButtonList")
                {
                    ((RadioButtonList)control).Enabled = false;
                }
                else if (control.GetType().Name == "DropDownList")
                {
                    ((DropDownList)control).Enabled = false;
                }
            }
        }

        /// <summary>
        /// Runs only on the first request. Postbacks rely on the handlers and on view state.
        /// </summary>
        private void Page_Load(object sender, EventArgs e)
        {
            if (!base.IsPostBack)
            {
                int result = 0;
                if (base.Request.Params["nCustomerID"] != null)
                {
                    // A non-numeric nCustomerID makes int.Parse throw. A missing one leaves the
                    // customer ID at 0.
                    result = int.Parse(base.Request.Params["nCustomerID"].ToString());
                }
                this.txtnCustomerID.Text = result.ToString();
                this.txtnRelationID.Text = "0";
                this.BindRelationLeader();
                this.ListRunTimeParame(this.ddlCertificationName, "Certification");
                // BindRelationLeader may call DataRefresh before the certificate list is bound.
                // This second call lets the certificate selection find its item.
                this.DataRefresh();
            }
        }

        /// <summary>
        /// Works like ddlSelected, but for a radio list: an empty or unmatched ID keeps the current
        /// choice.
        /// </summary>
        private void rblSelected(RadioButtonList rblObject, string ID)
        {
            if (ID != "")
            {
                for (int i = 0; i < rblObject.Items.Count; i++)
                {
                    if (ID == rblObject.Items[i].Value.ToString())
                    {
                        rblObject.SelectedIndex = -1;
                        rblObject.Items[i].Selected = true;
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Appends the form as a new Relation element under the current user's User element,
        /// creating that User element if it is missing. The whole file is then saved.
        /// </summary>
        private void RelationInsert()
        {
            XmlElement newChild;
            this.doc.Load(base.Server.MapPath("CustomerRelation.xml"));
            this.OldUser = this.doc.SelectSingleNode("Users/User[@UserID='" + Session["nUserID"].ToString() + "']");
            XmlElement element = this.doc.CreateElement("Relation");
            // Items.Count counts the rows on the current grid page. With three rows shown, the new
            // element gets RelationID "4".
            element.SetAttribute("RelationID", (this.dgdRelation.Items.Count + 1).ToString());
            element.SetAttribute("RelationName", this.txtRelationName.Text);
            element.SetAttribute("RelationEmail", this.txtRelationEmail.Text);
            element.SetAttribute("RelationFax", this.txtRelationFax.Text);
            element.SetAttribute("RelationFirstTelephone", this.txtRelationFirstTelephone.Text);
            element.SetAttribute("RelationMobile", this.txtRelationMobile.Text);
            element.SetAttribute("RelationTelephone", this.txtRelationTelephone.Text);
            element.SetAttribute("RelationRemark", this.txtRelationRemark.Text);
            element.SetAttribute("RelationSex", this.rblRelationSex.SelectedItem.Value);
            // Stores the certificate's value (its nID), not its caption.
            element.SetAttribute("RelationCertificateName", this.ddlCertificationName.SelectedItem.Value);
            element.SetAttribute("RelationCertificateNo", this.txtCertificationNo.Text);
            // The headship ID is always written as "0". Only the name comes from the form.
            element.SetAttribute("RelationHeadshipID", "0");
            element.SetAttribute("RelationHeadshipName", this.txtHeadShip.Text);
            // If the leader dropdown has no selected item, the catch stores leader ID "0" and an
            // empty name.
            try
            {
                element.SetAttribute("RelationLeaderID", this.ddlRelationLeaderID.SelectedItem.Value);
                element.SetAttribute("RelationLeaderName", this.ddlRelationLeaderID.SelectedItem.Text);
            }
            catch
            {
                element.SetAttribute("RelationLeaderID", "0");
                element.SetAttribute("RelationLeaderName", "");
            }
            if (this.OldUser != null)
            {
                this.OldUser.AppendChild(element);
            }
            else
            {
                newChild = this.doc.CreateElement("User");
                newChild.SetAttribute("UserID", Session["nUserID"].ToString());
                newChild.AppendChild(element);
                // The file must already have a root element for the new User element to be
                // appended to.
                this.doc.DocumentElement.AppendChild(newChild);
            }
            this.doc.Save(base.Server.MapPath("CustomerRelation.xml"));
        }

        /// <summary>
        /// Despite its name, it empties the text of the TextBox controls that sit directly in the
        /// panel. Other control types keep their values.
        /// </summary>
        public void unClearUC(Panel pnl)
        {
            foreach (Control control in pnl.Controls)
            {
                if (control.GetType().Name == "TextBox")
                {
                    ((TextBox)control).Text = "";
                }
            }
        }

        /// <summary>
        /// Mirrors LockmyUC, enabling the same direct-child control types.
        /// </summary>
        public void unLockmyUC(Panel pnl)
        {
            foreach (Control control in pnl.Controls)
            {
                if (control.GetType().Name == "TextBox")
                {
                    ((TextBox)control).Enabled = true;
                }
                else if (control.GetType().Name == "RadioButtonList")
                {
                    ((RadioButtonList)control).Enabled = true;
                }
                else if (control.GetType().Name == "DropDownList")
                {
                    ((DropDownList)control).Enabled = true;
                }
            }
        }
    }
}
