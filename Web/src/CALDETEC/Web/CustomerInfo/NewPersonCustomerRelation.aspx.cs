/*
 * Code-behind for a page that keeps a customer's contact persons ("relations") in two modes,
 * chosen per request by the sSaveStatus request parameter. In Insert mode the rows live in
 * CustomerRelation.xml, grouped under a User element keyed by the session's nUserID. In Update
 * mode they are read and written through CustomerRelationDB by customer and relation ID. Every
 * handler follows the same cycle: act on the XML file or the database, rebind the grid with
 * BindRelationLeader, copy the selected row into the panel's inputs with DataRefresh, then lock or
 * unlock the panel. The UCButtonList user control supplies the buttons and the visible button set.
 */
using System;
using System.Collections;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using CALDETEC.Web.Include;
using CALDETEC.Web.Toolkit;
using System.Xml;
using CALDETEC.DataAccess;
using CALDETEC.Common;
using CALDETEC.Common.Data;
using CALDETEC.Common.Debug;

namespace CALDETEC.Web.CustomerInfo
{
    /// <summary>
    /// NewPersonCustomerRelation 的摘要说明。
    /// </summary>
    public class NewPersonCustomerRelation : PageBase
    {
        protected System.Web.UI.WebControls.DataGrid dgdRelation;
        protected System.Web.UI.WebControls.TextBox txtRelationName;
        protected System.Web.UI.WebControls.RadioButtonList rblRelationSex;
        protected System.Web.UI.WebControls.DropDownList ddlCertificationName;
        protected System.Web.UI.WebControls.TextBox txtCertificationNo;
        protected System.Web.UI.WebControls.TextBox txtRelationMobile;
        protected System.Web.UI.WebControls.TextBox txtRelationFirstTelephone;
        protected System.Web.UI.WebControls.TextBox txtRelationFax;
        protected System.Web.UI.WebControls.TextBox txtRelationTelephone;
        protected System.Web.UI.WebControls.DropDownList ddlRelationLeaderID;
        protected System.Web.UI.WebControls.TextBox txtRelationEmail;
        protected System.Web.UI.WebControls.TextBox txtRelationRemark;
        protected System.Web.UI.WebControls.TextBox txtSaveStatus;
        protected System.Web.UI.WebControls.Panel pnlRelation;
        public System.Web.UI.UserControl myRelationUCButtonList;
        protected System.Web.UI.WebControls.TextBox txtnCustomerID;
        protected System.Web.UI.WebControls.TextBox txtnRelationID;
        /// <summary>
        /// Shared by every handler in one request: each XML path reloads it from disk, edits it and
        /// saves it back, so no XML state survives between postbacks.
        /// </summary>
        private System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
        /// <summary>
        /// Reused for two kinds of node: RelationInsert and the delete handler store the User
        /// element here, while DataRefresh stores the matched Relation element in it.
        /// </summary>
        private XmlNode OldUser;

        public NewPersonCustomerRelation()
        {
            // With no resolver, Load does not fetch external DTDs or entities that the XML file
            // refers to.
            doc.XmlResolver = null;
        }

        private void Page_Load(object sender, System.EventArgs e)
        {
            // Only the first request seeds the hidden IDs and lists; postbacks keep them from view
            // state.
            if (!IsPostBack)
            {
                int myCustomerID = 0;
                // A missing nCustomerID leaves the customer ID at 0, which makes ButtonSave and
                // the Update branch of BindRelationLeader do nothing. A non-numeric value makes
                // int.Parse throw.
                if (Request.Params["nCustomerID"] != null)
                    myCustomerID = int.Parse(Request.Params["nCustomerID"].ToString());

                txtnCustomerID.Text = myCustomerID.ToString();
                // A relation ID of 0 means no stored record is selected, so ButtonSave will not
                // take its Update path.
                txtnRelationID.Text = "0";
                // The grid is bound before DataRefresh runs, because DataRefresh reads the
                // selected grid row.
                BindRelationLeader();
                // Fills the certificate list with the run-time parameters named "Certification".
                ListRunTimeParame(ddlCertificationName, "Certification");
                DataRefresh();
            }
        }
        override protected void OnInit(EventArgs e)
        {
            // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
            InitializeComponent();
            // InitializeComponent runs before base.OnInit so that the Page_Load handler is
            // attached before the Load event fires. The button handlers are then attached on every
            // request, so postback clicks reach them.
            base.OnInit(e);
            ((UCButtonList)myRelationUCButtonList).ibtInsert.Click += new ImageClickEventHandler(ibtRelationInsert_Click);
            ((UCButtonList)myRelationUCButtonList).ibtSave.Click += new ImageClickEventHandler(ibtRelationSave_Click);
            ((UCButtonList)myRelationUCButtonList).ibtDelete.Click += new ImageClickEventHandler(ibtRelationDelete_Click);
            ((UCButtonList)myRelationUCButtonList).ibtCancel.Click += new ImageClickEventHandler(ibtRelationCancel_Click);
            ((UCButtonList)myRelationUCButtonList).ibtUpdate.Click += new ImageClickEventHandler(ibtIntentUpdate_Click);
        }

        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.dgdRelation.PageIndexChanged += new DataGridPageChangedEventHandler(this.dgdRelation_PageIndexChanged);
            this.dgdRelation.SelectedIndexChanged += new System.EventHandler(this.dgdRelation_SelectedIndexChanged);
            this.Load += new System.EventHandler(this.Page_Load);
        }

        private void ibtRelationSave_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            // In Insert mode a save goes only to the XML file. In Update mode ButtonSave decides
            // between a database insert and a database update from txtSaveStatus.
            if (Request.Params["sSaveStatus"] == "Insert")
            {
                RelationInsert();
                ((UCButtonList)myRelationUCButtonList).ibtListInsertAndDelete();
            }
            else if (Request.Params["sSaveStatus"] == "Update")
                ButtonSave();

            // Rebinds so the grid shows the saved row, then disables the inputs until Insert or
            // Update is pressed again.
            BindRelationLeader();
            LockmyUC(pnlRelation);
        }

        private void ibtRelationInsert_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            // txtSaveStatus records which button opened the panel; ButtonSave reads it later to
            // choose between insert and update.
            txtSaveStatus.Text = "Insert";
            unLockmyUC(pnlRelation);
            // Only TextBoxes are emptied, so the radio list and the drop-downs keep their last
            // selection as defaults for the new entry.
            unClearUC(pnlRelation);
        }

        private void ibtIntentUpdate_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            txtSaveStatus.Text = "Update";
            unLockmyUC(pnlRelation);
        }

        private void ButtonSave()
        {
            // Both hidden IDs must hold integers; Page_Load and DataRefresh always write numbers
            // into them.
            int myRelationID = int.Parse(txtnRelationID.Text);
            int myCustomerID = int.Parse(txtnCustomerID.Text);
            CustomerRelationDetail customerrelationinfo = new CustomerRelationDetail();
            // A customer ID of 0 means there is no customer yet, so nothing is written.
            if (myCustomerID != 0)
            {
                // For an update the stored record is loaded first, so that fields this form does
                // not edit keep their stored values. For an insert a fresh detail object is filled
                // instead.
                if (txtSaveStatus.Text == "Update" && myRelationID != 0)
                    customerrelationinfo = new CustomerRelationDB().GetCustomerRelationInfo(myRelationID);

                customerrelationinfo.sRelationCertificateNo = txtCertificationNo.Text;
                customerrelationinfo.sRelationCertificateName = ddlCertificationName.SelectedItem.Value;
                customerrelationinfo.nCustomerID = int.Parse(txtnCustomerID.Text);
                customerrelationinfo.sRelationEmail = txtRelationEmail.Text;
                customerrelationinfo.sRelationFax = txtRelationFax.Text;
                customerrelationinfo.sRelationFirstTelephone = txtRelationFirstTelephone.Text;
                customerrelationinfo.sRelationMobile = txtRelationMobile.Text;
                customerrelationinfo.sRelationName = txtRelationName.Text;
                customerrelationinfo.sRelationRemark = txtRelationRemark.Text;
                customerrelationinfo.sRelationTelephone = txtRelationTelephone.Text;
                // The relation drop-down supplies nRelationTypeID. SelectedItem is null when the
                // list is empty, which makes this line throw.
                customerrelationinfo.nRelationTypeID = int.Parse(ddlRelationLeaderID.SelectedItem.Value);
                customerrelationinfo.sRelationSex = rblRelationSex.SelectedItem.Value;

                // If txtSaveStatus is Update but no relation is selected (ID 0), neither branch
                // runs and the edits are dropped.
                if (txtSaveStatus.Text == "Insert")
                    new CustomerRelationDB().nInsertCustomerRelation(customerrelationinfo);
                else if (txtSaveStatus.Text == "Update" && myRelationID != 0)
                    new CustomerRelationDB().nUpdateCustomerRelation(customerrelationinfo);
            }
        }

        private void RelationInsert()
        {
            doc.Load(Server.MapPath("CustomerRelation.xml"));
            // Finds this user's group of scratch relations. It is null the first time the user
            // saves, which the code further down handles.
            OldUser = doc.SelectSingleNode("Users/User[@UserID='" + Session["nUserID"].ToString() + "']");

            XmlElement xeRelation = doc.CreateElement("Relation");
            // The ID is the grid's current row count plus one; for example, with 2 rows shown the
            // new relation gets "3". Rows are looked up by RelationName, not by this ID.
            xeRelation.SetAttribute("RelationID", (dgdRelation.Items.Count + 1).ToString());
            xeRelation.SetAttribute("RelationName", txtRelationName.Text);
            xeRelation.SetAttribute("RelationEmail", txtRelationEmail.Text);
            xeRelation.SetAttribute("RelationFax", txtRelationFax.Text);
            xeRelation.SetAttribute("RelationFirstTelephone", txtRelationFirstTelephone.Text);
            xeRelation.SetAttribute("RelationMobile", txtRelationMobile.Text);
            xeRelation.SetAttribute("RelationTelephone", txtRelationTelephone.Text);
            xeRelation.SetAttribute("RelationRemark", txtRelationRemark.Text);
            xeRelation.SetAttribute("RelationSex", rblRelationSex.SelectedItem.Value);
            xeRelation.SetAttribute("RelationCertificateName", ddlCertificationName.SelectedItem.Value);
            xeRelation.SetAttribute("RelationCertificateNo", txtCertificationNo.Text);
            try
            {
                // SelectedItem is null when the relation drop-down has no items. The
                // NullReferenceException this raises is caught, and the leader is stored as "0"
                // with an empty name.
                xeRelation.SetAttribute("RelationLeaderID", ddlRelationLeaderID.SelectedItem.Value);
                xeRelation.SetAttribute("RelationLeaderName", ddlRelationLeaderID.SelectedItem.Text);
            }
            catch
            {
                xeRelation.SetAttribute("RelationLeaderID", "0");
                xeRelation.SetAttribute("RelationLeaderName", "");
            }
            if (OldUser != null)
                OldUser.AppendChild(xeRelation);

            else
            {
                // The first relation a user saves also creates that user's User element under the
                // root. This requires the file to already have a document element.
                XmlElement xeUser = doc.CreateElement("User");
                xeUser.SetAttribute("UserID", Session["nUserID"].ToString());
                xeUser.AppendChild(xeRelation);
                doc.DocumentElement.AppendChild(xeUser);
            }
            // The whole document is written back, so concurrent requests can overwrite each
            // other's changes.
            doc.Save(Server.MapPath("CustomerRelation.xml"));
        }

        public void ibtRelationDelete_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            // The handler only acts when a row is both present and selected. It still resets the
            // page and rebinds in every case.
            if (dgdRelation.SelectedIndex != -1 && dgdRelation.Items.Count > 0)
            {
                if (Request.Params["sSaveStatus"] == "Insert")
                {
                    // Cell 0 holds the relation name, which is the key FindRelationNode matches in
                    // the XML.
                    string myRelationName = dgdRelation.SelectedItem.Cells[0].Text;

                    doc.Load(Server.MapPath("CustomerRelation.xml"));
                    string strPath = "Users/User[@UserID='" + Session["nUserID"].ToString() + "']";
                    OldUser = doc.SelectSingleNode(strPath);
                    // RemoveChild throws when no node with that name is found. The empty catch
                    // swallows this, so the file is saved back unchanged.
                    try
                    {
                        if (OldUser != null)
                            OldUser.RemoveChild(FindRelationNode(OldUser, myRelationName));
                    }
                    catch { }
                    doc.Save(Server.MapPath("CustomerRelation.xml"));
                    ((UCButtonList)myRelationUCButtonList).ibtListInsertAndDelete();
                }
                else if (Request.Params["sSaveStatus"] == "Update")
                {
                    // Cell 1 holds the database relation ID. It must parse as an integer, and a
                    // value of 0 skips the delete.
                    int myRelationID = int.Parse(dgdRelation.SelectedItem.Cells[1].Text);
                    if (myRelationID != 0)
                        new CustomerRelationDB().nDeleteCustomerRelation(myRelationID);
                }
                LockmyUC(pnlRelation);
            }
            // Returns to the first page, since the deleted row may have been the last row on the
            // current page.
            dgdRelation.CurrentPageIndex = 0;
            BindRelationLeader();
        }

        private void ibtRelationCancel_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            LockmyUC(pnlRelation);
            if (Request.Params["sSaveStatus"] == "Insert")
                ((UCButtonList)myRelationUCButtonList).ibtListInsertAndDelete();
        }

        public void LockmyUC(System.Web.UI.WebControls.Panel pnl)
        {
            // Only direct children of the panel are visited. Types are matched by exact class
            // name, so subclasses of these controls or controls nested in containers are not
            // affected.
            foreach (Control mycontrl in pnl.Controls)
            {
                // Applying this to txtSaveStatus or the hidden ID boxes only matters if they are
                // direct children of the panel; disabled TextBoxes are not posted back.
                if (mycontrl.GetType().Name == "TextBox")
                    ((TextBox)mycontrl).Enabled = false;
                else if (mycontrl.GetType().Name == "RadioButtonList")
                    ((RadioButtonList)mycontrl).Enabled = false;
                else if (mycontrl.GetType().Name == "DropDownList")
                    ((DropDownList)mycontrl).Enabled = false;
            }
        }

        public void unLockmyUC(System.Web.UI.WebControls.Panel pnl)
        {
            foreach (Control mycontrl in pnl.Controls)
            {
                if (mycontrl.GetType().Name == "TextBox")
                    ((TextBox)mycontrl).Enabled = true;
                else if (mycontrl.GetType().Name == "RadioButtonList")
                    ((RadioButtonList)mycontrl).Enabled = true;
                else if (mycontrl.GetType().Name == "DropDownList")
                    ((DropDownList)mycontrl).Enabled = true;
            }
        }

        public void unClearUC(System.Web.UI.WebControls.Panel pnl)
        {
            foreach (Control mycontrl in pnl.Controls)
            {
                // Only TextBox Text is cleared; selections in lists are left as they are.
                if (mycontrl.GetType().Name == "TextBox")
                    ((TextBox)mycontrl).Text = "";
            }
        }

        public void BindRelationLeader()
        {
            DataTable dt = new DataTable();

            // If sSaveStatus is neither Insert nor Update, an empty table is bound and the grid
            // shows no rows.
            if (Request.Params["sSaveStatus"] == "Insert")
            {
                doc.Load(Server.MapPath("CustomerRelation.xml"));
                OldUser = doc.SelectSingleNode("Users/User[@UserID='" + Session["nUserID"].ToString() + "']");
                // If the user has no saved relations, this returns before binding. The grid and
                // the button set are then left as they were.
                if (OldUser == null)
                    return;
                XmlNodeList nodelist = OldUser.ChildNodes;
                IEnumerator myEnumerator = nodelist.GetEnumerator();

                // These column names are the fields the grid binds to. RelationTypeName is filled
                // from the XML RelationLeaderName attribute, so both modes show the same column.
                dt.Columns.Add("RelationName");
                dt.Columns.Add("RelationFirstTelephone");
                dt.Columns.Add("RelationTypeName");
                dt.Columns.Add("RelationLeaderID");
                dt.Columns.Add("RelationID");
                while (myEnumerator.MoveNext())
                {
                    XmlNode myXmlNode = (XmlNode)myEnumerator.Current;
                    DataRow dr = dt.NewRow();

                    // Every child of the User element must carry all five attributes. A missing
                    // attribute gives a null XmlAttribute, and reading its Value throws.
                    dr["RelationID"] = myXmlNode.Attributes["RelationID"].Value;
                    dr["RelationName"] = myXmlNode.Attributes["RelationName"].Value;
                    dr["RelationFirstTelephone"] = myXmlNode.Attributes["RelationFirstTelephone"].Value;
                    dr["RelationTypeName"] = myXmlNode.Attributes["RelationLeaderName"].Value;
                    dr["RelationLeaderID"] = myXmlNode.Attributes["RelationLeaderID"].Value;
                    dt.Rows.Add(dr);
                }
            }
            else if (Request.Params["sSaveStatus"] == "Update")
            {
                int myCustomerID = int.Parse(txtnCustomerID.Text);

                // With customer ID 0 the table keeps no columns and binds as an empty grid.
                if (myCustomerID != 0)
                    dt = new CustomerRelationDB().GetCustomerRelation(myCustomerID);
            }

            dgdRelation.DataSource = dt;
            dgdRelation.DataBind();

            // With rows, both Insert and Delete are offered. With none, only Insert is offered and
            // the text inputs are cleared.
            if (dgdRelation.Items.Count > 0)
                ((UCButtonList)myRelationUCButtonList).ibtListInsertAndDelete();
            else
            {
                ((UCButtonList)myRelationUCButtonList).ibtListInsert();
                unClearUC(pnlRelation);
            }

            if (dgdRelation != null && dgdRelation.Items.Count > 0)
            {
                // Always selects the first row of the current page. DataRefresh then fills the
                // form, but only when CheckData().IfStrToInt accepts the text in the first cell.
                dgdRelation.SelectedIndex = 0;
                if (new CheckData().IfStrToInt(dgdRelation.SelectedItem.Cells[0].Text))
                {
                    DataRefresh();
                }
            }
        }

        private void dgdRelation_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            DataRefresh();
        }

        public void DataRefresh()
        {
            // Does nothing without a selected row, so the inputs keep whatever they last held.
            if (dgdRelation.SelectedIndex != -1 && dgdRelation.Items.Count > 0)
            {
                if (Request.Params["sSaveStatus"] == "Insert")
                {
                    string strSelectName = dgdRelation.SelectedItem.Cells[0].Text;
                    doc.Load(Server.MapPath("CustomerRelation.xml"));
                    string strPath = "Users/User[@UserID='" + Session["nUserID"].ToString() + "']";

                    // FindRelationNode returns the first Relation whose RelationName equals the
                    // grid text. When two relations share a name, the later one can never be
                    // shown.
                    OldUser = FindRelationNode(doc.SelectSingleNode(strPath), strSelectName);

                    if (OldUser == null) return;
                    txtRelationName.Text = OldUser.Attributes["RelationName"].Value;
                    txtRelationEmail.Text = OldUser.Attributes["RelationEmail"].Value;
                    txtRelationFax.Text = OldUser.Attributes["RelationFax"].Value;
                    txtRelationFirstTelephone.Text = OldUser.Attributes["RelationFirstTelephone"].Value;
                    txtRelationMobile.Text = OldUser.Attributes["RelationMobile"].Value;
                    txtRelationTelephone.Text = OldUser.Attributes["RelationTelephone"].Value;
                    txtRelationRemark.Text = OldUser.Attributes["RelationRemark"].Value;
                    txtCertificationNo.Text = OldUser.Attributes["RelationCertificateNo"].Value;
                    // Any sex value other than the first item's selects item 1. The radio list
                    // must therefore have at least two items.
                    if (OldUser.Attributes["RelationSex"].Value == rblRelationSex.Items[0].Value)
                        rblRelationSex.SelectedIndex = 0;
                    else
                        rblRelationSex.SelectedIndex = 1;

                    // The catch covers a missing leader or certificate attribute. An unmatched
                    // value already leaves the current selection unchanged, without throwing.
                    try
                    {
                        ddlSelected(ddlRelationLeaderID, OldUser.Attributes["RelationLeaderID"].Value);
                        ddlSelected(ddlCertificationName, OldUser.Attributes["RelationCertificateName"].Value);
                    }
                    catch { }
                }
                else if (Request.Params["sSaveStatus"] == "Update")
                {
                    int myRelationID = int.Parse(dgdRelation.SelectedItem.Cells[1].Text);
                    // Storing the ID here is what lets a later ButtonSave update this record
                    // instead of doing nothing.
                    txtnRelationID.Text = myRelationID.ToString();

                    if (myRelationID != 0)
                    {
                        CustomerRelationDetail customerrelationinfo = new CustomerRelationDB().GetCustomerRelationInfo(myRelationID);
                        txtCertificationNo.Text = customerrelationinfo.sRelationCertificateNo;
                        // The customer ID is refreshed from the stored record, which keeps later
                        // saves tied to that record's customer.
                        txtnCustomerID.Text = customerrelationinfo.nCustomerID.ToString();
                        txtRelationEmail.Text = customerrelationinfo.sRelationEmail;
                        txtRelationFax.Text = customerrelationinfo.sRelationFax;
                        txtRelationFirstTelephone.Text = customerrelationinfo.sRelationFirstTelephone;
                        txtRelationMobile.Text = customerrelationinfo.sRelationMobile;
                        txtRelationName.Text = customerrelationinfo.sRelationName;
                        txtRelationRemark.Text = customerrelationinfo.sRelationRemark;
                        txtRelationTelephone.Text = customerrelationinfo.sRelationTelephone;

                        ddlSelected(ddlRelationLeaderID, customerrelationinfo.nRelationTypeID.ToString());
                        ddlSelected(ddlCertificationName, customerrelationinfo.sRelationCertificateName);
                        rblSelected(rblRelationSex, customerrelationinfo.sRelationSex);
                    }
                    // In Update mode the form is shown read-only until Update is pressed. The
                    // Insert branch leaves the lock state as it is.
                    LockmyUC(pnlRelation);
                }
            }
        }

        private XmlNode FindRelationNode(XmlNode userNode, string relationName)
        {
            // A null user node gives null, which lets DataRefresh pass the result of
            // SelectSingleNode straight in.
            if (userNode == null)
                return null;
            foreach (XmlNode relationNode in userNode.SelectNodes("Relation"))
            {
                XmlAttribute nameAttribute = relationNode.Attributes["RelationName"];
                // Matching is exact and case-sensitive. Relations without a RelationName attribute
                // are skipped.
                if (nameAttribute != null && nameAttribute.Value == relationName)
                    return relationNode;
            }
            return null;
        }

        //在下拉菜单中选中值为ID的选项
        private void ddlSelected(System.Web.UI.WebControls.DropDownList ddlObject, string ID)
        {
            // An empty ID, or one that matches no item, leaves the current selection unchanged.
            if (ID != "")
            {
                for (int i = 0; i < ddlObject.Items.Count; i++)
                {
                    if (ID == ddlObject.Items[i].Value.ToString())
                    {
                        // Clearing first matters because a DropDownList with more than one item
                        // marked Selected throws when it renders.
                        ddlObject.SelectedIndex = -1;
                        ddlObject.Items[i].Selected = true;
                        break;
                    }
                }
            }
        }

        ///<summary>
        ///列出下拉菜单ddl列的选项
        ///</summary>
        private void ListRunTimeParame(System.Web.UI.WebControls.DropDownList ddlObject, string sParameterName)
        {
            // These three arrays are parallel inputs to GetRunTimeParameterInfo: the columns to
            // select, and the filter column with its comparison text. For "Certification" the
            // filter is sParameterName ='Certification'.
            string[] mysSelectStructs = new string[2];
            String[] mysParameterNames = new String[1];

            String[] mysValues = new String[1];

            mysSelectStructs[0] = "nID";
            mysSelectStructs[1] = "sParameterCaption";
            mysParameterNames[0] = "sParameterName";
            mysValues[0] = "='" + sParameterName + "'";

            // Logs the query inputs at level 3 before the lookup.
            TraceDebug.nWriteLog(3, "客户信息（客户资料页面层）", "ListRunTimeParame()", mysParameterNames);
            TraceDebug.nWriteLog(3, "客户信息（客户资料页面层）", "ListRunTimeParame()", mysSelectStructs);
            TraceDebug.nWriteLog(3, "客户信息（客户资料页面层）", "ListRunTimeParame()", mysValues);

            RunTimeParameterDetail[] runtimeparameterdetailinfo = new RunTimeParameterDB().GetRunTimeParameterInfo(mysSelectStructs, mysParameterNames, mysValues);

            if (runtimeparameterdetailinfo != null)
            {
                DataTable dtListValue = ArraryToDataTable.rConvertArraryToDataTable(runtimeparameterdetailinfo, typeof(RunTimeParameterDetail));

                // An empty result still gets a single placeholder row with value "0" and caption
                // "没有数据" ("no data"). This keeps the list from being empty, so SelectedItem is not
                // null.
                if (dtListValue.Rows.Count == 0)
                {
                    DataRow dr = dtListValue.NewRow();
                    dr["nID"] = "0";
                    dr["sParameterCaption"] = "没有数据";
                    dtListValue.Rows.InsertAt(dr, 0);
                }

                ddlObject.DataTextField = "sParameterCaption";
                ddlObject.DataValueField = "nID";
                ddlObject.DataSource = dtListValue;
                ddlObject.DataBind();
            }
            else
            {
                // The null result builds the same placeholder table by hand, because there is no
                // detail array to convert.
                DataTable dtListValue = new DataTable();

                dtListValue.Columns.Add(new DataColumn("nID", typeof(Int32)));
                dtListValue.Columns.Add(new DataColumn("sParameterCaption", typeof(string)));

                DataRow dr = dtListValue.NewRow();
                dr["nID"] = "0";
                dr["sParameterCaption"] = "没有数据";
                dtListValue.Rows.InsertAt(dr, 0);

                ddlObject.DataTextField = "sParameterCaption";
                ddlObject.DataValueField = "nID";
                ddlObject.DataSource = dtListValue;
                ddlObject.DataBind();
            }

        }

        //在选择框中选中值为ID的选项
        private void rblSelected(System.Web.UI.WebControls.RadioButtonList rblObject, string ID)
        {
            if (ID != "")
            {
                for (int i = 0; i < rblObject.Items.Count; i++)
                {
                    if (ID == rblObject.Items[i].Value.ToString())
                    {
                        // Clears the old choice before marking the new one, so only one radio
                        // button ends up selected.
                        rblObject.SelectedIndex = -1;
                        rblObject.Items[i].Selected = true;
                        break;
                    }
                }
            }
        }

        private void dgdRelation_PageIndexChanged(object source, DataGridPageChangedEventArgs e)
        {
            // Selecting row 0 before rebinding keeps the selection inside the new page.
            // BindRelationLeader selects row 0 again when that page has rows.
            dgdRelation.CurrentPageIndex = e.NewPageIndex;
            dgdRelation.SelectedIndex = 0;
            BindRelationLeader();
        }
    }
}
