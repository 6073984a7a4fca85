/*
 * Lets a user keep a list of houses that a company customer intends to buy, shown in a grid, with
 * an edit panel for one entry's precedence level and remark. The request parameter sSaveStatus
 * picks the store. With "Insert", entries live as Intent elements under the session user's User
 * node in CustomerIntentHouse.xml; with "Update", they go through CustomerIntentDB for the
 * customer ID held in txtnCustomerID. The hidden txtSaveStatus box separately records whether the
 * panel is adding or editing: the Insert and Update buttons set it and Save reads it. Buttons of
 * the UCButtonList control are wired in OnInit, and each handler ends by rebinding the grid or
 * locking or unlocking the panel.
 */
namespace CALDETEC.Web.CustomerInfo
{
    using Common.Data;
    using DataAccess;
    using System;
    using System.Data;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Xml;

    public class NewCompanyCustomerIntent : Page
    {
        /// <summary>
        /// Each XML-backed method reloads this from CustomerIntentHouse.xml before use, so no state
        /// carries over between calls.
        /// </summary>
        private XmlDocument doc = new XmlDocument();
        protected DataGrid dgdIntent;
        protected Label lblIntentFrame;
        protected Label lblSaleStatus;
        public UserControl myIntentUCButtonList;
        /// <summary>
        /// Holds either a User element or, after FindIntent, a single Intent element, depending on
        /// which method set it last.
        /// </summary>
        private XmlNode OldUser;
        protected Panel pnlIntent;
        protected Label txtBuildArea;
        protected Label txtHouseCode;
        protected TextBox txtHouseID;
        protected TextBox txtHouseStatus;
        protected Label txtHouseType;
        protected Label txtHouseTypeCode;
        public ImageButton ibtnSearch;
        protected TextBox txtnCustomerID;
        protected TextBox txtPrecedenceLevel;
        protected TextBox txtRemark;
        protected TextBox txtSaveStatus;
        protected Label txtTotalPrices;
        protected Label txtUnitPrice;

        /// <summary>
        /// Typed view of myIntentUCButtonList; the cast throws if the control placed there is not a
        /// UCButtonList.
        /// </summary>
        private Include.UCButtonList ButtonList
        {
            get { return (Include.UCButtonList) this.myIntentUCButtonList; }
        }

        /// <summary>
        /// Fills dgdIntent from the store chosen by sSaveStatus. In Insert mode, a user with no
        /// User node gets the button list's insert state and the grid is left unbound; otherwise
        /// each Intent child becomes a row of five string columns. In Update mode, a zero customer
        /// ID binds an empty table. Any other sSaveStatus value also binds an empty table.
        /// </summary>
        public void BindIntentLeader()
        {
            DataTable dataSource = new DataTable();
            if (base.Request.Params["sSaveStatus"] == "Insert")
            {
                this.doc.Load(base.Server.MapPath("CustomerIntentHouse.xml"));
                // Session["nUserID"] must be set, or ToString throws before the lookup.
                this.OldUser = this.doc.SelectSingleNode("Users/User[@UserID='" + base.Session["nUserID"].ToString() + "']");
                if (this.OldUser == null)
                {
                    this.ButtonList.ibtListInsert();
                    return;
                }
                XmlNodeList childNodes = this.OldUser.ChildNodes;
                System.Collections.IEnumerator enumerator = childNodes.GetEnumerator();
                dataSource.Columns.Add("HouseID");
                dataSource.Columns.Add("HouseCode");
                dataSource.Columns.Add("HouseType");
                dataSource.Columns.Add("PrecedenceLevel");
                dataSource.Columns.Add("SaleStatusName");
                while (enumerator.MoveNext())
                {
                    XmlNode current = (XmlNode) enumerator.Current;
                    DataRow row = dataSource.NewRow();
                    // Each child needs all five attributes, or the Value access throws;
                    // IntentHouseInsertToXml always writes them.
                    row["HouseID"] = current.Attributes["HouseID"].Value;
                    row["HouseCode"] = current.Attributes["HouseCode"].Value;
                    row["HouseType"] = current.Attributes["HouseType"].Value;
                    row["PrecedenceLevel"] = current.Attributes["PrecedenceLevel"].Value;
                    row["SaleStatusName"] = current.Attributes["SaleStatusName"].Value;
                    dataSource.Rows.Add(row);
                }
                // Items here still counts rows from the grid's previous binding, because the new
                // table is bound only at the end of the method.
                if (this.dgdIntent.Items.Count > 0)
                {
                    this.ButtonList.ibtListRefresh();
                }
            }
            else if (base.Request.Params["sSaveStatus"] == "Update")
            {
                // Parse throws if the box is empty or not numeric; Page_Load writes a number there
                // on the first request.
                int customerID = int.Parse(this.txtnCustomerID.Text);
                if (customerID != 0)
                {
                    dataSource = new CustomerIntentDB().GetCustomerIntentInfo(customerID);
                }
            }
            this.dgdIntent.DataSource = dataSource;
            this.dgdIntent.DataBind();
        }

        /// <summary>
        /// Writes the panel to the database in Update mode, and only when both the customer ID and
        /// house ID are nonzero. An edit first loads the stored record, so fields not set from the
        /// panel keep their stored values. An add fills a fresh CustomerIntentDetail and inserts
        /// it.
        /// </summary>
        private void ButtonSave()
        {
            int customerID = int.Parse(this.txtnCustomerID.Text);
            int num2 = int.Parse(this.txtHouseID.Text);
            CustomerIntentDetail info = new CustomerIntentDetail();
            if ((customerID != 0) && (num2 != 0))
            {
                if (this.txtSaveStatus.Text == "Update")
                {
                    info = new CustomerIntentDB().GetCustomerIntentInfo(customerID, num2);
                }
                info.nCustomerID = customerID;
                info.nHouseID = num2;
                info.sHouseCode = this.txtHouseCode.Text;
                info.sHouseType = this.txtHouseType.Text;
                info.sPrecedenceLevel = this.txtPrecedenceLevel.Text;
                info.sRemark = this.txtRemark.Text;
                if (this.txtSaveStatus.Text == "Insert")
                {
                    new CustomerIntentDB().nInsertCustomerIntent(info);
                }
                else if (this.txtSaveStatus.Text == "Update")
                {
                    new CustomerIntentDB().nUpdateCustomerIntent(info);
                }
            }
        }

        /// <summary>
        /// Copies the selected grid row into the panel. Precedence level and remark come from the
        /// matching XML Intent or the database record, GetHouseInfo fills the house fields, and the
        /// panel is then locked for viewing. Nothing happens when no row is selected. In Insert
        /// mode, a missing Intent returns early and leaves the house fields unfilled.
        /// </summary>
        public void DataRefresh()
        {
            if ((this.dgdIntent.SelectedIndex != -1) && (this.dgdIntent.Items.Count > 0))
            {
                // Cell 0 is the bound HouseID column, so its text is the house ID that is parsed
                // below.
                string text = this.dgdIntent.SelectedItem.Cells[0].Text;
                this.txtHouseID.Text = text;
                if (base.Request.Params["sSaveStatus"] == "Insert")
                {
                    this.doc.Load(base.Server.MapPath("CustomerIntentHouse.xml"));
                    string xpath = "Users/User[@UserID='" + base.Session["nUserID"].ToString() + "']";
                    this.OldUser = FindIntent(this.doc.SelectSingleNode(xpath), text);
                    if (this.OldUser == null)
                    {
                        return;
                    }
                    this.txtPrecedenceLevel.Text = this.OldUser.Attributes["PrecedenceLevel"].Value;
                    this.txtRemark.Text = this.OldUser.Attributes["Remark"].Value;
                }
                else if (base.Request.Params["sSaveStatus"] == "Update")
                {
                    int customerID = int.Parse(this.txtnCustomerID.Text);
                    CustomerIntentDetail detail = new CustomerIntentDB().GetCustomerIntentInfo(customerID, int.Parse(text));
                    this.txtPrecedenceLevel.Text = detail.sPrecedenceLevel;
                    this.txtRemark.Text = detail.sRemark;
                }
                this.GetHouseInfo(int.Parse(text));
                this.LockmyUC(this.pnlIntent);
            }
        }

        /// <summary>
        /// Returns the first Intent child whose HouseID attribute equals houseID as an exact
        /// string, or null when the user is null or nothing matches. For example, "12" does not
        /// match " 12", so callers must pass the ID without spaces, as IntentHouseUpdateToXml does
        /// by trimming.
        /// </summary>
        private static XmlNode FindIntent(XmlNode user, string houseID)
        {
            if (user == null)
            {
                return null;
            }
            foreach (XmlNode node in user.SelectNodes("Intent"))
            {
                XmlAttribute attribute = node.Attributes["HouseID"];
                if ((attribute != null) && (attribute.Value == houseID))
                {
                    return node;
                }
            }
            return null;
        }

        private void dgdIntent_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.DataRefresh();
        }

        private void ddlSelected(DropDownList ddlObject, string ID)
        {
            if (ID != "")
            {
                for (int i = 0; i < ddlObject.Items.Count; i++)
                {
                    if (ID == ddlObject.Items[i].Value.ToString())
                    {
                        ddlObject.SelectedIndex = -1;
                        ddlObject.Items[i].Selected = true;
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Fills the house fields for nHouseID and leaves them unchanged when no house is returned.
        /// The house code joins region, building, unit, floor and house number with no separator.
        /// Area and prices use the n2 format, so 1234.5 shows as 1,234.50 under an en-US culture.
        /// </summary>
        private void GetHouseInfo(int nHouseID)
        {
            HousesDetail housesInfo = new HousesDB().GetHousesInfo(nHouseID);
            if (housesInfo != null)
            {
                this.txtHouseCode.Text = housesInfo.sRegionName + housesInfo.sBuildingName + housesInfo.sUnitName + housesInfo.sFloorName + housesInfo.sHouseNo;
                this.txtHouseType.Text = housesInfo.sHouseTypeName;
                // The numeric status ID kept here is what IntentHouseInsertToXml stores as
                // SaleStatus.
                this.txtHouseStatus.Text = housesInfo.nSaleStatusID.ToString();
                this.txtBuildArea.Text = housesInfo.dlBuildArea.ToString("n2");
                this.txtTotalPrices.Text = housesInfo.dlTotalPrices.ToString("n2");
                this.txtUnitPrice.Text = housesInfo.dlUnitPrice.ToString("n2");
                HouseTypesDetail detail2 = new HouseTypesDB().GetHouseTypesInfo(housesInfo.nHouseTypeID);
                if (detail2 != null)
                {
                    this.txtHouseTypeCode.Text = detail2.sHouseTypeCode;
                }
                // Status IDs 1 and 5 each get their own label text, and every other ID falls
                // through to the third text after the switch.
                switch (housesInfo.nSaleStatusID)
                {
                    case 1:
                        this.lblSaleStatus.Text = "可售";
                        return;

                    case 5:
                        this.lblSaleStatus.Text = "保留";
                        return;
                }
                this.lblSaleStatus.Text = "已售他人";
            }
        }

        /// <summary>
        /// Locks the panel and rebinds the grid; text already typed into the panel is not reset
        /// here.
        /// </summary>
        private void ibtIntentCancel_Click(object sender, ImageClickEventArgs e)
        {
            this.LockmyUC(this.pnlIntent);
            this.BindIntentLeader();
        }

        /// <summary>
        /// Removes the selected entry from the active store, then rebinds. In Update mode the
        /// database call takes the house ID first and the customer ID second. The grid is rebound
        /// even when no row is selected.
        /// </summary>
        public void ibtIntentDelete_Click(object sender, ImageClickEventArgs e)
        {
            if ((this.dgdIntent.SelectedIndex != -1) && (this.dgdIntent.Items.Count > 0))
            {
                string text = this.dgdIntent.SelectedItem.Cells[0].Text;
                if (base.Request.Params["sSaveStatus"] == "Insert")
                {
                    this.doc.Load(base.Server.MapPath("CustomerIntentHouse.xml"));
                    string xpath = "Users/User[@UserID='" + base.Session["nUserID"].ToString() + "']";
                    this.OldUser = this.doc.SelectSingleNode(xpath);
                    try
                    {
                        if (this.OldUser != null)
                        {
                            // Any exception thrown here is discarded by the empty catch, and the
                            // file below is saved either way.
                            this.OldUser.RemoveChild(FindIntent(this.OldUser, text));
                        }
                    }
                    catch
                    {
                    }
                    this.doc.Save(base.Server.MapPath("CustomerIntentHouse.xml"));
                }
                else if (base.Request.Params["sSaveStatus"] == "Update")
                {
                    int num = int.Parse(this.txtnCustomerID.Text);
                    if (num != 0)
                    {
                        new CustomerIntentDB().nDeleteCustomerIntent(int.Parse(text), num);
                    }
                }
                this.LockmyUC(this.pnlIntent);
            }
            this.BindIntentLeader();
        }

        /// <summary>
        /// Starts an add: the mode becomes Insert, and every TextBox directly inside pnlIntent is
        /// enabled and emptied, including any ID boxes placed there.
        /// </summary>
        private void ibtIntentInsert_Click(object sender, ImageClickEventArgs e)
        {
            this.txtSaveStatus.Text = "Insert";
            this.unLockmyUC(this.pnlIntent);
            this.unClearUC(this.pnlIntent);
        }

        /// <summary>
        /// Two flags decide the save. The page's sSaveStatus picks XML or database, and
        /// txtSaveStatus picks add or edit, which ButtonSave also reads for itself. The grid is
        /// then rebound and the panel locked.
        /// </summary>
        private void ibtIntentSave_Click(object sender, ImageClickEventArgs e)
        {
            if (base.Request.Params["sSaveStatus"] == "Insert")
            {
                if (this.txtSaveStatus.Text == "Insert")
                {
                    this.IntentHouseInsertToXml();
                }
                else if (this.txtSaveStatus.Text == "Update")
                {
                    this.IntentHouseUpdateToXml();
                }
            }
            else if (base.Request.Params["sSaveStatus"] == "Update")
            {
                this.ButtonSave();
            }
            this.BindIntentLeader();
            this.LockmyUC(this.pnlIntent);
        }

        private void ibtIntentUpdate_Click(object sender, ImageClickEventArgs e)
        {
            this.txtSaveStatus.Text = "Update";
            this.unLockmyUC(this.pnlIntent);
        }

        /// <summary>
        /// Called from OnInit; attaches the grid selection handler and Page_Load.
        /// </summary>
        private void InitializeComponent()
        {
            this.dgdIntent.SelectedIndexChanged += new EventHandler(this.dgdIntent_SelectedIndexChanged);
            base.Load += new EventHandler(this.Page_Load);
        }

        /// <summary>
        /// Appends a new Intent for the panel's house to the session user's node, creates a User
        /// element under the document root when the user has none yet, then saves the file. No
        /// duplicate check is made, so saving one house twice gives two Intents with equal HouseID,
        /// and FindIntent only ever returns the first.
        /// </summary>
        private void IntentHouseInsertToXml()
        {
            this.doc.Load(base.Server.MapPath("CustomerIntentHouse.xml"));
            this.OldUser = this.doc.SelectSingleNode("Users/User[@UserID='" + base.Session["nUserID"].ToString() + "']");
            XmlElement newChild = this.doc.CreateElement("Intent");
            newChild.SetAttribute("HouseID", this.txtHouseID.Text);
            newChild.SetAttribute("HouseCode", this.txtHouseCode.Text);
            newChild.SetAttribute("HouseType", this.txtHouseType.Text);
            newChild.SetAttribute("PrecedenceLevel", this.txtPrecedenceLevel.Text);
            newChild.SetAttribute("Remark", this.txtRemark.Text);
            newChild.SetAttribute("SaleStatus", this.txtHouseStatus.Text);
            // SaleStatusName stores the label text set by GetHouseInfo, which BindIntentLeader
            // later shows in the grid.
            newChild.SetAttribute("SaleStatusName", this.lblSaleStatus.Text);
            if (this.OldUser != null)
            {
                this.OldUser.AppendChild(newChild);
            }
            else
            {
                XmlElement element3 = this.doc.CreateElement("User");
                element3.SetAttribute("UserID", base.Session["nUserID"].ToString());
                element3.AppendChild(newChild);
                this.doc.DocumentElement.AppendChild(element3);
            }
            this.doc.Save(base.Server.MapPath("CustomerIntentHouse.xml"));
        }

        /// <summary>
        /// Updates the Intent whose HouseID matches the trimmed txtHouseID and saves the file; with
        /// no match, nothing is written. HouseID itself is never rewritten, so an edit stays on the
        /// same house.
        /// </summary>
        private void IntentHouseUpdateToXml()
        {
            this.doc.Load(base.Server.MapPath("CustomerIntentHouse.xml"));
            this.OldUser = FindIntent(this.doc.SelectSingleNode("Users/User[@UserID='" + base.Session["nUserID"].ToString() + "']"), this.txtHouseID.Text.Trim());
            if (this.OldUser != null)
            {
                // If an attribute is missing, the assignments before it stay applied, the
                // exception is discarded, and the file is still saved.
                try
                {
                    this.OldUser.Attributes["PrecedenceLevel"].Value = this.txtPrecedenceLevel.Text;
                    this.OldUser.Attributes["Remark"].Value = this.txtRemark.Text;
                    this.OldUser.Attributes["SaleStatus"].Value = this.txtHouseStatus.Text;
                    this.OldUser.Attributes["SaleStatusName"].Value = this.lblSaleStatus.Text;
                    this.OldUser.Attributes["HouseCode"].Value = this.txtHouseCode.Text;
                    this.OldUser.Attributes["HouseType"].Value = this.txtHouseType.Text;
                }
                catch
                {
                }
                this.doc.Save(base.Server.MapPath("CustomerIntentHouse.xml"));
            }
        }

        /// <summary>
        /// Runs only on the first request. The customer ID defaults to 0 when nCustomerID is absent
        /// and is kept in txtnCustomerID for later postbacks. With nNewHouseID, the page opens
        /// straight in add mode for that house and shows Save and Cancel. Otherwise DataRefresh
        /// runs, but no row is selected yet on a fresh grid.
        /// </summary>
        private void Page_Load(object sender, EventArgs e)
        {
            if (!base.IsPostBack)
            {
                int customerID = 0;
                if (base.Request.Params["nCustomerID"] != null)
                {
                    customerID = int.Parse(base.Request.Params["nCustomerID"].ToString());
                }
                this.txtnCustomerID.Text = customerID.ToString();
                this.BindIntentLeader();
                if (base.Request.Params["nNewHouseID"] != null)
                {
                    this.GetHouseInfo(int.Parse(base.Request.Params["nNewHouseID"].ToString()));
                    this.txtHouseID.Text = base.Request.Params["nNewHouseID"].ToString();
                    this.txtSaveStatus.Text = "Insert";
                    this.ButtonList.ibtListSaveAndCancel();
                }
                else
                {
                    this.DataRefresh();
                }
            }
        }

        /// <summary>
        /// Handlers attached in code are not kept across postbacks, so the button events are wired
        /// on every request, before any click event is raised.
        /// </summary>
        protected override void OnInit(EventArgs e)
        {
            this.InitializeComponent();
            base.OnInit(e);
            this.ButtonList.ibtInsert.Click += new ImageClickEventHandler(this.ibtIntentInsert_Click);
            this.ButtonList.ibtSave.Click += new ImageClickEventHandler(this.ibtIntentSave_Click);
            this.ButtonList.ibtDelete.Click += new ImageClickEventHandler(this.ibtIntentDelete_Click);
            this.ButtonList.ibtCancel.Click += new ImageClickEventHandler(this.ibtIntentCancel_Click);
            this.ButtonList.ibtUpdate.Click += new ImageClickEventHandler(this.ibtIntentUpdate_Click);
        }

        /// <summary>
        /// Disables TextBox, RadioButtonList and DropDownList controls that are direct children of
        /// pnl. Matching is by exact type name, so subclasses and nested controls stay enabled.
        /// </summary>
        public void LockmyUC(Panel pnl)
        {
            foreach (Control control in pnl.Controls)
            {
                if (control.GetType().Name == "TextBox")
                {
                    ((TextBox) control).Enabled = false;
                }
                else if (control.GetType().Name == "RadioButtonList")
                {
                    ((RadioButtonList) control).Enabled = false;
                }
                else if (control.GetType().Name == "DropDownList")
                {
                    ((DropDownList) control).Enabled = false;
                }
            }
        }

        /// <summary>
        /// Sets Text to empty on each TextBox that is a direct child of pnl, matched by exact type
        /// name; labels keep their text.
        /// </summary>
        public void unClearUC(Panel pnl)
        {
            foreach (Control control in pnl.Controls)
            {
                if (control.GetType().Name == "TextBox")
                {
                    ((TextBox) control).Text = "";
                }
            }
        }

        /// <summary>
        /// Enables the same three control types that LockmyUC disables, again only among the direct
        /// children of pnl.
        /// </summary>
        public void unLockmyUC(Panel pnl)
        {
            foreach (Control control in pnl.Controls)
            {
                if (control.GetType().Name == "TextBox")
                {
                    ((TextBox) control).Enabled = true;
                }
                else if (control.GetType().Name == "RadioButtonList")
                {
                    ((RadioButtonList) control).Enabled = true;
                }
                else if (control.GetType().Name == "DropDownList")
                {
                    ((DropDownList) control).Enabled = true;
                }
            }
        }
    }
}
