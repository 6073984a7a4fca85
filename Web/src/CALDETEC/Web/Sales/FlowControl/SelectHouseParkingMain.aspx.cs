/*
 * Keeps a per-user list of parking contracts in an XML file named after the user ID, and shows it
 * in a grid where entries can be added, edited and deleted. On the first request, Page_Load can
 * append a parking passed in the nNewParkingID query parameter, then binds the grid and fills the
 * edit fields from the selected row. The handlers that change data reload the shared XmlDocument
 * from disk, change it, save it, and usually rebind the grid, so the file holds the list between
 * requests. Editing takes two steps: ibtUpdate sets the "update" marker and enables the inputs,
 * and ibtSave writes only when that marker is present.
 */
namespace CALDETEC.Web.Sales.FlowControl
{
    using CALDETEC.Common;
    using CALDETEC.Common.Data;
    using CALDETEC.Common.Debug;
    using CALDETEC.Common.Util;
    using CALDETEC.DataAccess;
    using CALDETEC.Web.Include;
    using CALDETEC.Web.Toolkit;
    using System;
    using System.Collections;
    using System.Data;
    using System.Web;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Xml;

    public class SelectHouseParkingMain : PageBase
    {
        protected DataGrid dgdParking;
        protected UserControl myUCButtonList;
        /// <summary>
        /// Shared by every XML method; each one calls Load first, which replaces whatever an
        /// earlier call left in it.
        /// </summary>
        private XmlDocument doc = new XmlDocument();
        protected CheckBox cboJoinHouse;
        protected Label lblParkingName;
        protected Label lblTotalPrice;
        protected TextBox txtSalePrice;
        /// <summary>
        /// Holds the edit mode: ibtUpdate sets it to "update" and ibtCancel clears it.
        /// </summary>
        protected TextBox txtSaveStatus;
        protected TextBox txtXMLPath;
        protected TextBox txtParkingID;

        public SelectHouseParkingMain()
        {
            // With no resolver, Load cannot fetch external DTDs or entities that the file refers
            // to.
            this.doc.XmlResolver = null;
        }

        private string GetXmlFilePath()
        {
            // For user ID 42 this maps "../../42.xml", two folders above this page, to a physical
            // path.
            return base.Server.MapPath("../../" + base.nGetUserID().ToString() + ".xml");
        }

        private void BindParking()
        {
            this.doc.Load(this.GetXmlFilePath());
            XmlNode node = this.doc.SelectSingleNode("Subscribe/ParkingInfo");
            if (node != null)
            {
                // If any entry has an empty ParkingID, RemoveAll clears the whole ParkingInfo node
                // (every entry and its attributes) and saves it, and the grid is not bound on this
                // path.
                if (node.SelectSingleNode("ParkingContracts/ParkingID[.='']") != null)
                {
                    node.RemoveAll();
                    this.doc.Save(this.GetXmlFilePath());
                }
                else
                {
                    // Each ParkingContracts element becomes one row; each of the five child
                    // elements must exist, or reading InnerText throws.
                    XmlNodeList list = node.SelectNodes("ParkingContracts");
                    IEnumerator enumerator = list.GetEnumerator();
                    XmlNode current = null;
                    DataTable table = new DataTable();
                    table.Columns.Add("ParkingID");
                    table.Columns.Add("ParkingCode");
                    table.Columns.Add("ParkingTotalPrice");
                    table.Columns.Add("SalePrice");
                    table.Columns.Add("JoinHouseContract");
                    table.Columns.Add("JoinHouseContractName");
                    while (enumerator.MoveNext())
                    {
                        DataRow row = table.NewRow();
                        current = (XmlNode) enumerator.Current;
                        row["ParkingID"] = current.SelectSingleNode("ParkingID").InnerText;
                        row["ParkingCode"] = current.SelectSingleNode("ParkingCode").InnerText;
                        row["ParkingTotalPrice"] = current.SelectSingleNode("ParkingTotalPrice").InnerText;
                        row["SalePrice"] = current.SelectSingleNode("SalePrice").InnerText;
                        row["JoinHouseContract"] = current.SelectSingleNode("JoinHouseContract").InnerText;
                        // Only the exact text "1" gets the first display label; "0", an empty
                        // value or anything else gets the second.
                        if (row["JoinHouseContract"].ToString() == "1")
                        {
                            row["JoinHouseContractName"] = "是";
                        }
                        else
                        {
                            row["JoinHouseContractName"] = "否";
                        }
                        table.Rows.Add(row);
                    }
                    this.dgdParking.DataSource = table;
                    this.dgdParking.DataBind();
                    // Selects the first row when none is selected; any parse or lookup error is
                    // swallowed so the page still renders.
                    if (this.dgdParking.Items.Count > 0)
                    {
                        try
                        {
                            if (this.dgdParking.SelectedIndex == -1)
                            {
                                this.dgdParking.SelectedIndex = 0;
                            }
                            // Cells[0] is expected to hold the ParkingID, which depends on the
                            // column order set in the page markup.
                            this.txtParkingID.Text = this.dgdParking.SelectedItem.Cells[0].Text;
                            this.DisplayParkingData(int.Parse(this.txtParkingID.Text));
                        }
                        catch
                        {
                        }
                    }
                }
            }
        }

        public void DataRefresh()
        {
            // Copies the selected row into the edit controls; Cells[2] and Cells[3] depend on the
            // markup's column order, and Cells[3] must hold the raw "1"/"0" flag.
            if ((this.dgdParking.SelectedIndex != -1) && (this.dgdParking.Items.Count > 0))
            {
                this.txtSalePrice.Text = this.dgdParking.SelectedItem.Cells[2].Text;
                this.cboJoinHouse.Checked = this.dgdParking.SelectedItem.Cells[3].Text == "1";
                this.txtParkingID.Text = this.dgdParking.SelectedItem.Cells[0].Text;
                this.DisplayParkingData(int.Parse(this.txtParkingID.Text));
                // The inputs stay disabled until Update is pressed.
                this.LockmyUC(false);
            }
        }

        /// <summary>
        /// Linear scan with exact text comparison, so "07" does not match "7"; returns the first
        /// matching ParkingID element, whose parent callers then use.
        /// </summary>
        private XmlNode FindParkingIDNode(string sParkingID)
        {
            XmlNodeList list = this.doc.SelectNodes("Subscribe/ParkingInfo/ParkingContracts/ParkingID");
            foreach (XmlNode item in list)
            {
                if (item.InnerText == sParkingID)
                {
                    return item;
                }
            }
            return null;
        }

        private void DeleteParkingToXml()
        {
            this.doc.Load(this.GetXmlFilePath());
            XmlNode node = null;
            node = this.FindParkingIDNode(this.txtParkingID.Text);
            if (node != null)
            {
                try
                {
                    XmlNode parentNode = node.ParentNode;
                    // Removes the whole ParkingContracts element from ParkingInfo; the file is
                    // saved even if this fails and is only logged.
                    parentNode.ParentNode.RemoveChild(parentNode);
                }
                catch (Exception exception)
                {
                    TraceDebug.nWriteLog(1, "销售管理", "DeleteParkingToXml()", exception.Message);
                }
                this.doc.Save(this.GetXmlFilePath());
            }
        }

        private void DisplayParkingData(int nParkingID)
        {
            // When no record is returned, both labels keep their previous text.
            ParkingsDetail parkingsInfo = new ParkingsDB().GetParkingsInfo(nParkingID);
            if (parkingsInfo != null)
            {
                this.lblParkingName.Text = parkingsInfo.sparkingCode;
                this.lblTotalPrice.Text = parkingsInfo.dlTotalPrices.ToString();
            }
        }

        private void dgdParking_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Sets the ID, after which DataRefresh repeats it, and then the button list is
            // refreshed.
            this.txtParkingID.Text = this.dgdParking.SelectedItem.Cells[0].Text;
            this.DataRefresh();
            ((UCButtonList) this.myUCButtonList).ibtListRefresh();
        }

        private void ibtCancel_Click(object sender, ImageClickEventArgs e)
        {
            // Clearing txtSaveStatus means a later Save does not write; the edit boxes keep any
            // typed text.
            this.LockmyUC(false);
            this.lblParkingName.Text = "";
            this.lblTotalPrice.Text = "";
            this.txtSaveStatus.Text = "";
            try
            {
                if (this.dgdParking.SelectedIndex == -1)
                {
                    this.dgdParking.SelectedIndex = 0;
                }
                this.txtParkingID.Text = this.dgdParking.SelectedItem.Cells[0].Text;
                this.DisplayParkingData(int.Parse(this.txtParkingID.Text));
            }
            catch
            {
            }
        }

        private void ibtDelete_Click(object sender, ImageClickEventArgs e)
        {
            this.DeleteParkingToXml();
            // Rebinding rereads the file, so the grid shows the list without the deleted entry.
            this.BindParking();
        }

        private void ibtInsert_Click(object sender, ImageClickEventArgs e)
        {
            // Navigates away to the selection page, passing the current project ID.
            string[] strArray = new string[] { "SelectHouseParking.aspx?nProjectID=", this.nGetProjectID().ToString() };
            string url = string.Concat(strArray);
            base.Response.Redirect(url);
        }

        private void ibtSave_Click(object sender, ImageClickEventArgs e)
        {
            // The comparison ignores case; without the marker, Save only rebinds the grid and
            // disables the inputs.
            if (this.txtSaveStatus.Text.ToLower() == "update")
            {
                this.UpdateParkingToXml();
            }
            this.BindParking();
            this.LockmyUC(false);
        }

        private void ibtUpdate_Click(object sender, ImageClickEventArgs e)
        {
            this.txtSaveStatus.Text = "update";
            this.LockmyUC(true);
        }

        private void InitializeComponent()
        {
            this.dgdParking.SelectedIndexChanged += new EventHandler(this.dgdParking_SelectedIndexChanged);
            base.Load += new EventHandler(this.Page_Load);
        }

        public void LockmyUC(bool bEnabled)
        {
            this.txtSalePrice.Enabled = bEnabled;
            this.cboJoinHouse.Enabled = bEnabled;
        }

        private void NewParkingToXml()
        {
            this.doc.Load(this.GetXmlFilePath());
            XmlNode node = null;
            node = this.doc.SelectSingleNode("Subscribe/ParkingInfo");
            if ((node != null) && (this.FindParkingIDNode(this.txtParkingID.Text) == null))
            {
                // Appends only when no entry with the same ID exists. If ParkingInfo
                // is absent, nothing is written.
                XmlElement newChild = this.doc.CreateElement("ParkingContracts");
                node.AppendChild(newChild);
                XmlElement element2 = this.doc.CreateElement("ParkingID");
                newChild.AppendChild(element2);
                element2.InnerText = this.txtParkingID.Text;
                XmlElement element3 = this.doc.CreateElement("ParkingCode");
                newChild.AppendChild(element3);
                element3.InnerText = this.lblParkingName.Text;
                XmlElement element4 = this.doc.CreateElement("ParkingTotalPrice");
                newChild.AppendChild(element4);
                // Stores the label texts, so DisplayParkingData must already have filled them, as
                // Page_Load does before calling this.
                element4.InnerText = this.lblTotalPrice.Text;
                XmlElement element5 = this.doc.CreateElement("SalePrice");
                newChild.AppendChild(element5);
                element5.InnerText = this.txtSalePrice.Text;
                XmlElement element6 = this.doc.CreateElement("JoinHouseContract");
                newChild.AppendChild(element6);
                // Writes the same "1"/"0" flag that BindParking reads back.
                element6.InnerText = this.cboJoinHouse.Checked ? "1" : "0";
                this.doc.Save(this.GetXmlFilePath());
            }
        }

        private void Page_Load(object sender, EventArgs e)
        {
            if (!base.IsPostBack)
            {
                this.txtXMLPath.Text = "../../" + base.nGetUserID().ToString() + ".xml";
                // IfStrToInt is checked before int.Parse; any other failure in the block is
                // swallowed and the page still binds.
                if ((base.Request.Params["nNewParkingID"] != null) && new CheckData().IfStrToInt(base.Request.Params["nNewParkingID"].ToString()))
                {
                    try
                    {
                        this.DisplayParkingData(int.Parse(base.Request.Params["nNewParkingID"].ToString()));
                        this.txtParkingID.Text = base.Request.Params["nNewParkingID"].ToString();
                        // A new entry starts with its sale price equal to the database total and
                        // is not joined to the house contract.
                        this.txtSalePrice.Text = this.lblTotalPrice.Text;
                        this.cboJoinHouse.Checked = false;
                        this.NewParkingToXml();
                    }
                    catch
                    {
                    }
                }
                // BindParking selects row 0 when rows exist, which lets DataRefresh fill the edit
                // fields straight after.
                this.BindParking();
                this.DataRefresh();
            }
        }

        protected override void OnInit(EventArgs e)
        {
            // InitializeComponent runs before base.OnInit so that Page_Load is attached before the
            // Load event fires.
            this.InitializeComponent();
            base.OnInit(e);
            ((UCButtonList) this.myUCButtonList).ibtInsert.Click += new ImageClickEventHandler(this.ibtInsert_Click);
            ((UCButtonList) this.myUCButtonList).ibtSave.Click += new ImageClickEventHandler(this.ibtSave_Click);
            ((UCButtonList) this.myUCButtonList).ibtCancel.Click += new ImageClickEventHandler(this.ibtCancel_Click);
            ((UCButtonList) this.myUCButtonList).ibtUpdate.Click += new ImageClickEventHandler(this.ibtUpdate_Click);
            ((UCButtonList) this.myUCButtonList).ibtDelete.Click += new ImageClickEventHandler(this.ibtDelete_Click);
        }

        private void UpdateParkingToXml()
        {
            this.doc.Load(this.GetXmlFilePath());
            XmlNode node = null;
            node = this.FindParkingIDNode(this.txtParkingID.Text);
            if (node != null)
            {
                try
                {
                    XmlNode parentNode = node.ParentNode;
                    // Only SalePrice and JoinHouseContract change; if either element is missing,
                    // the exception is logged and the file is still saved.
                    parentNode.SelectSingleNode("SalePrice").InnerText = this.txtSalePrice.Text;
                    parentNode.SelectSingleNode("JoinHouseContract").InnerText = this.cboJoinHouse.Checked ? "1" : "0";
                }
                catch (Exception exception)
                {
                    TraceDebug.nWriteLog(1, "销售管理", "UpdateParkingToXml()", exception.Message);
                }
                this.doc.Save(this.GetXmlFilePath());
            }
        }
    }
}
