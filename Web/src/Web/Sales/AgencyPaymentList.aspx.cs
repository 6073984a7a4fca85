/*
 * Lists the agency payment items of one contract and operation, and lets the user insert, update
 * and delete them. The grid's rows live in a DataTable kept in ViewState["dgd"]. Every change
 * edits that table, rebinds the grid and rewrites the whole table into a per-user XML file. The
 * insert and update buttons put a mode into txtSaveStatus and enable the edit fields. Save then
 * applies that mode. Deleted rows with a nonzero ProcessID are also recorded under a Delete
 * element in the XML file.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Xml;
using CALDETEC.BusinessRules;
using CALDETEC.Common;
using CALDETEC.Common.Data;
using CALDETEC.DataAccess;
using CALDETEC.Common.Debug;

namespace Web.Sales
{
	/// <summary>
	/// AgencyPaymentList 的摘要说明。
	/// </summary>
	public class AgencyPaymentList : CALDETEC.Web.PageBase
	{

		protected System.Web.UI.WebControls.DropDownList ddlCurrencySystem;
		protected System.Web.UI.WebControls.TextBox txtMoneyToPay;
		protected System.Web.UI.WebControls.TextBox txtMoneyPayed;
		protected System.Web.UI.WebControls.TextBox txtFinishTimeLimit;
		protected System.Web.UI.HtmlControls.HtmlGenericControl Div1;
		protected System.Web.UI.WebControls.DropDownList ddlFundTypeName;
		/// <summary>
		/// Holds "insert" or "update" between the edit-button postback and the Save postback; it is
		/// never cleared, so a later Save repeats the last mode.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtSaveStatus;
		/// <summary>
		/// Paged grid whose source is always the ViewState["dgd"] table, so page-relative indexes
		/// must be converted to table rows.
		/// </summary>
		protected System.Web.UI.WebControls.DataGrid dgdAgencyPayment;
		protected System.Web.UI.UserControl myUCButtonList;
		

        private void Page_Load(object sender, System.EventArgs e)
        {
            // 在此处放置用户代码以初始化页面
            if (!IsPostBack)
            {
                int nContractID=0;						//合同标识
                int nSystemOperateID=0;						//操作标识
                int nCompanyID=0;
                if (Request.Params["nContractID"]!=null)
                    nContractID=int.Parse(Request.Params["nContractID"].ToString());
                if (Request.Params["nSystemOperateID"]!=null)
                    nSystemOperateID=int.Parse(Request.Params["nSystemOperateID"].ToString());
                
                // The request's company ID is kept only when it equals the current company, so
                // nCompanyID always ends up as nGetCompanyID().
                if (Request.Params["nCompanyID"]!=null && Request.Params["nCompanyID"].Trim()==nGetCompanyID().ToString())
                    nCompanyID=int.Parse(Request.Params["nCompanyID"].ToString());
                  else
                      nCompanyID=nGetCompanyID();

                // The dropdowns are filled before the list so ShowDetail can find matching values
                // in them.
                vBindFundTypes(nCompanyID);
                vBindCurrencySystem();
                vGetAgencyPaymentList(nContractID,nSystemOperateID,nCompanyID);
                // Fills the edit fields from the selected row; ShowDetail does nothing while no
                // row is selected.
                dgdAgencyPayment_SelectedIndexChanged(null,null);
            }
        }
		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e)
		{
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			InitializeComponent();
			// The button handlers are attached on every request, after init, so clicks on the user
			// control reach this page during postbacks.
			base.OnInit(e);
            ((CALDETEC.Web.Include.UCButtonList)myUCButtonList).ibtInsert.Click+=new ImageClickEventHandler(ibtInsert_Click);
            ((CALDETEC.Web.Include.UCButtonList)myUCButtonList).ibtSave.Click+=new ImageClickEventHandler(ibtSave_Click);
            ((CALDETEC.Web.Include.UCButtonList)myUCButtonList).ibtDelete.Click+=new ImageClickEventHandler(ibtDelete_Click);
            ((CALDETEC.Web.Include.UCButtonList)myUCButtonList).ibtCancel.Click+=new ImageClickEventHandler(ibtCancel_Click);
            ((CALDETEC.Web.Include.UCButtonList)myUCButtonList).ibtUpdate.Click+=new ImageClickEventHandler(ibtUpdate_Click);
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
			this.dgdAgencyPayment.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgdAgencyPayment_PageIndexChanged);
			this.dgdAgencyPayment.SelectedIndexChanged += new System.EventHandler(this.dgdAgencyPayment_SelectedIndexChanged);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion
        /// <summary>
        /// Loads the list and stores it in ViewState["dgd"], which every later handler reads back.
        /// It passes 0 to the XML writer so no deletion is recorded.
        /// </summary>
        private void vGetAgencyPaymentList(int nContractID,int nSystemOperateID,int nCompanyID)
        {
            System.Data.DataTable dtbl=new System.Data.DataTable();
            FundTypesMng myFundTypesMng = new FundTypesMng();
            ProcessMng myProcess=new ProcessMng();
            dtbl=myFundTypesMng.rGetAgencyPaymentList(nContractID,nSystemOperateID,nCompanyID);
            dtbl=myProcess.dtAddModifyColumnForTable(dtbl);
            ViewState["dgd"]=dtbl;
            dgdAgencyPayment.DataSource=dtbl;
            dgdAgencyPayment.DataBind();
            WriteAgencyPaymentToXml(dtbl,0);
        }
        
        /// <summary>
        /// Reads the selected grid row by cell position: 2 amount to pay, 3 amount paid, 4 currency
        /// code, 5 time limit, 6 fund type ID, 7 status. Any exception is swallowed and the fields
        /// keep their old values.
        /// </summary>
        private void ShowDetail()
        {
             //根据选中的记录显示详细信息
             try
            {
                if (dgdAgencyPayment.SelectedIndex > -1 && dgdAgencyPayment != null && dgdAgencyPayment.Items.Count > 0)
                {
                    DataGridItem seldgr = dgdAgencyPayment.SelectedItem;
                
                    txtFinishTimeLimit.Text = seldgr.Cells[5].Text;
                    // A "1900-1-1" time limit is shown as an empty box.
                    if (txtFinishTimeLimit.Text.Trim() == "1900-1-1")
                        txtFinishTimeLimit.Text = "";
                    txtMoneyPayed.Text = seldgr.Cells[3].Text;
                    txtMoneyToPay.Text = seldgr.Cells[2].Text;
                    ddlSelected(ddlCurrencySystem,seldgr.Cells[4].Text);
                    ddlSelected(ddlFundTypeName,seldgr.Cells[6].Text);

                    // A row whose status is "已收" (received) gets a different button state from the
                    // user control than any other row.
                    if (dgdAgencyPayment.SelectedItem.Cells[7].Text.Trim() == "已收")
                        ((CALDETEC.Web.Include.UCButtonList)myUCButtonList).ibtListInsert();
                    else
                        ((CALDETEC.Web.Include.UCButtonList)myUCButtonList).ibtListRefresh();

                }
            }
            catch
            {
            }
        }
        private void dgdAgencyPayment_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            ShowDetail();
        }
        /// <summary>
        /// Selects the item whose Value equals ID. An empty ID or an ID with no match leaves the
        /// current selection unchanged.
        /// </summary>
        private void ddlSelected(System.Web.UI.WebControls.DropDownList ddlObject, string ID)
        {
            if (ID != "")
            {
                for (int i = 0; i < ddlObject.Items.Count; i++)
                {
                    if (ID == ddlObject.Items[i].Value.ToString())
                    {
                        // Clears the previous selection first, because a DropDownList with two
                        // selected items throws when it renders.
                        ddlObject.SelectedIndex = -1;
                        ddlObject.Items[i].Selected = true;
                        break;
                    }
                }
            }
        }
        private void vBindCurrencySystem()
        {
            CurrencySystemsDB myCurrency = new CurrencySystemsDB();
            CurrencySystemsDetail[] detail;
            // Only currencies of the current company are loaded; the filter is passed as a field
            // name and an "=id" condition.
            detail = myCurrency.GetCurrencySystemsInfo("*", "nCompanyID", "=" + nGetCompanyID().ToString());

            ddlCurrencySystem.Items.Clear();
            for (int i = 0; i < detail.Length; i++)
                ddlCurrencySystem.Items.Add(new ListItem(detail[i].sCurrencySystemCode,detail[i].sCurrencySystemCode));
        }
        private void vBindFundTypes(int nCompanyID)
        {
            FundTypesMng myFundTypesMng=new FundTypesMng();
            CALDETEC.Common.Data.FundTypesDetail[] detail;
            
            // Converts the fund type array to a DataTable so a blank row can be added before
            // binding.
            detail =myFundTypesMng.rGetFundTypesInfoForAgency(nCompanyID);
            System.Data.DataTable dtbl = CALDETEC.Common.ArraryToDataTable.rConvertArraryToDataTable( detail,typeof(CALDETEC.Common.Data.FundTypesDetail));
            ddlFundTypeName.DataTextField = "sFundTypeName";
            ddlFundTypeName.DataValueField = "nFundTypeID";

            System.Data.DataRow objRow = dtbl.NewRow();
            objRow["sFundTypeName"] = "";
            objRow["nFundTypeID"] = "";
            // The blank row at index 0 makes the list open with an empty choice; ddlSelected never
            // selects it because it skips empty IDs.
            dtbl.Rows.InsertAt(objRow, 0);

            ddlFundTypeName.DataSource = dtbl;
            ddlFundTypeName.DataBind();

        }
        
        /// <summary>
        /// XML文档写操作
        /// </summary>
        /// <param name="table">数据集合</param>
        private void WriteAgencyPaymentToXml(System.Data.DataTable table,int nDelete)
        {
            int nUserID = nGetUserID();
            // The file is named after the user ID and sits one folder above the page's folder, so
            // each user has one file.
            string xmlFilePath = Server.MapPath("../" + nUserID + ".xml");
           
            XmlDocument xmlDoc = new XmlDocument();
            // With no resolver, loading does not fetch external DTDs or entities.
            xmlDoc.XmlResolver = null;
            XmlNode root;
            
            
            try
            {
                xmlDoc.Load(xmlFilePath);
                root = xmlDoc.SelectSingleNode(".//AgencyPayment");
                if (root == null)
                {
                    XmlElement creNode = xmlDoc.CreateElement("AgencyPayment");
                    // A missing AgencyPayment element is appended to the last child of the
                    // document node, which is the root element of a well-formed file.
                    xmlDoc.SelectSingleNode("/").LastChild.AppendChild(creNode);
                  
                }

            }
            catch (System.Exception ex)
            {
                // A file that is missing or cannot be parsed is replaced by a new document holding
                // only an empty AgencyPayment root.
                string NewNodes = "<?xml version='1.0' encoding='utf-8'?><AgencyPayment></AgencyPayment>";
                xmlDoc.InnerXml=NewNodes;
                xmlDoc.Save(xmlFilePath);
                TraceDebug.nWriteLog(3,"代收费清单:界面层","WriteAgencyPaymentToXml",ex.Message);
            }
           
            root = xmlDoc.SelectSingleNode("//AgencyPayment");
            if (root == null)
                return;

            TraceDebug.nWriteLog(1,"代收费清单:界面层","WriteAgencyPaymentToXml",root.InnerXml);

            string strOuter = "";
            XmlNode delfld = root.SelectSingleNode("Delete");
            // Earlier deletion records are kept only on postbacks; a fresh page load drops the
            // Delete element.
            if(delfld!=null && this.IsPostBack)
                strOuter= delfld.OuterXml;
            
            //保存文档
            DataSet ds=new DataSet();
            // Renaming the table makes each row serialize as a Detail element.
            table.TableName="Detail";
            // A DataTable can belong to only one DataSet, so this Add throws if the table is
            // already in another one.
            ds.Tables.Add(table);
            XmlDataDocument xmlDataDoc = new XmlDataDocument(ds);
            //将数据集写入XmlNode文档
            XmlElement mynode;
            
            for (int i = 0; i < table.Rows.Count; i++)
            {
                mynode = xmlDataDoc.GetElementFromRow(ds.Tables[0].Rows[i]);
                strOuter +=mynode.OuterXml;
            }

            // Replaces the element's contents with the kept Delete element plus one Detail element
            // per row.
            root.InnerXml = strOuter;

            TraceDebug.nWriteLog(1,"代收费清单:界面层","WriteAgencyPaymentToXml",root.InnerXml);
           if(nDelete>0)
           {
                if(delfld==null)
                {
                    XmlElement fcreNode = xmlDoc.CreateElement("Delete");
                    root.AppendChild(fcreNode);
                }
                delfld = root.SelectSingleNode("Delete");
                XmlElement secreNode = xmlDoc.CreateElement("ProcessID");
                secreNode.InnerText=nDelete.ToString();
                // Each deletion adds another ProcessID, so Delete collects every ID deleted since
                // the last fresh load.
                delfld.AppendChild(secreNode);
           }
           xmlDoc.Save(xmlFilePath);
        }

        private void dgdAgencyPayment_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
        {
            // Only the page index changes; SelectedIndex stays page-relative and points at the
            // same position on the new page.
            dgdAgencyPayment.CurrentPageIndex = e.NewPageIndex;
            System.Data.DataTable dtbl = (System.Data.DataTable)ViewState["dgd"];

            dgdAgencyPayment.DataSource = dtbl;
            dgdAgencyPayment.DataBind();
        }


        private void ibtInsert_Click(object sender, ImageClickEventArgs e)
        {
            txtSaveStatus.Text = "insert";
            // Passing true enables the edit controls.
            LockmyUC(true);

        }

        private void ibtUpdate_Click(object sender,ImageClickEventArgs e)
        {
            txtSaveStatus.Text = "update";
            LockmyUC(true);


        }

        private void ibtSave_Click(object sender, ImageClickEventArgs e)
        {
            // Disables the edit controls again before the mode is applied; a mode other than
            // insert or update saves nothing.
            LockmyUC(false);
            if(txtSaveStatus.Text.ToLower()=="insert")
                vInsert();
            else if(txtSaveStatus.Text.ToLower()=="update")
                vUpdate();
            
        }

        private void vUpdate()
        {
            System.Data.DataTable myTable = (System.Data.DataTable)ViewState["dgd"];
            if (dgdAgencyPayment.SelectedIndex > -1 && myTable!=null)
            {
                // Converts the page-relative selection into a table row: page index 1, page size
                // 10 and selection 3 give row 13.
                int seletedIndex=dgdAgencyPayment.CurrentPageIndex * dgdAgencyPayment.PageSize + dgdAgencyPayment.SelectedIndex;
                myTable.Rows[seletedIndex]["FundTypeName"] = ddlFundTypeName.SelectedItem.Text;
                myTable.Rows[seletedIndex]["FundTypeID"] = ddlFundTypeName.SelectedItem.Value;
                myTable.Rows[seletedIndex]["CurrencySystemCode"] = ddlCurrencySystem.SelectedItem.Value;
                myTable.Rows[seletedIndex]["MoneyToPay"] = txtMoneyToPay.Text;
                myTable.Rows[seletedIndex]["FinishTimeLimit"] = txtFinishTimeLimit.Text;
                // ModifyFlag "1" marks the row as changed. After AcceptChanges the DataRow state
                // no longer shows the edit, so the flag and the XML file carry it.
                myTable.Rows[seletedIndex]["ModifyFlag"] = "1";  
                myTable.AcceptChanges();

            }
            ViewState["dgd"] = myTable;
            WriteAgencyPaymentToXml(myTable,0);

            dgdAgencyPayment.DataSource=myTable;
            dgdAgencyPayment.DataBind();
        }

        private void vInsert()
        {
            System.Data.DataTable myTable = (System.Data.DataTable)ViewState["dgd"];
            if (myTable != null)
            {
                System.Data.DataRow objRow = myTable.NewRow();
                objRow["FundTypeName"] =ddlFundTypeName.SelectedItem.Text;
                objRow["FundTypeID"] = ddlFundTypeName.SelectedItem.Value;
                objRow["MoneyToPay"] = txtMoneyToPay.Text;
                objRow["FinishTimeLimit"] = txtFinishTimeLimit.Text;
                objRow["ModifyFlag"] = "1";
                objRow["MoneyPayed"] = txtMoneyPayed.Text;
                objRow["CurrencySystemCode"] =ddlCurrencySystem.SelectedItem.Value;
                // ProcessID "0" marks a new row. Deleting it passes 0 to the XML writer, so no
                // deletion is recorded.
                objRow["ProcessID"] = "0";
                objRow["userid"] = nGetUserID();
                objRow["ProductType"] = "1";
                // New rows start as "未收" (not received), so ShowDetail takes the non-received
                // branch for them.
                objRow["CompleteStatus"] = "未收";

                myTable.Rows.Add(objRow);
                myTable.AcceptChanges();
            }
            ViewState["dgd"] = myTable;
            WriteAgencyPaymentToXml(myTable, 0);

            dgdAgencyPayment.DataSource = myTable;
            dgdAgencyPayment.DataBind();
        }

        public void ibtDelete_Click(object sender, ImageClickEventArgs e)
        {
            try
            {
                if (dgdAgencyPayment.SelectedIndex > -1)
                {
                    System.Data.DataTable myTable = (System.Data.DataTable)ViewState["dgd"];
                   
                    int nDeleteID=0;
                    int nRowIndex = dgdAgencyPayment.CurrentPageIndex * dgdAgencyPayment.PageSize + dgdAgencyPayment.SelectedIndex;
                    // The ProcessID is read before RemoveAt, which makes the row unreachable.
                    nDeleteID = int.Parse(myTable.Rows[nRowIndex]["ProcessID"].ToString());
                    myTable.Rows.RemoveAt(nRowIndex);
                    myTable.AcceptChanges();

                    ViewState["dgd"] = myTable;
                    WriteAgencyPaymentToXml(myTable, nDeleteID);


                    int totRow = myTable.Rows.Count;
                    //如果该页的数据数少于pagesize，则dgSheet的CurrentPageIndex必须小于原来的值
                    //否则数据不会被删除，必须处理
                    int pages;
                    int pageSize = dgdAgencyPayment.PageSize;
                    // Page count is rounded up: 21 rows at page size 10 give 3 pages; 20 rows give
                    // 2. With 0 rows it is 0, and the page index is reset to 0.
                    if (totRow % pageSize == 0) pages = totRow / pageSize;
                    else pages = totRow / pageSize + 1;
                    if (pages <= dgdAgencyPayment.CurrentPageIndex || dgdAgencyPayment.CurrentPageIndex < 0) dgdAgencyPayment.CurrentPageIndex = 0;
                    // SelectedIndex is page-relative but is compared with the total row count
                    // here, so it is reset only when it is -1 or exceeds the table size.
                    if (dgdAgencyPayment.SelectedIndex == -1 || dgdAgencyPayment.SelectedIndex >= totRow) dgdAgencyPayment.SelectedIndex = 0;


                    dgdAgencyPayment.DataSource = myTable;
                    dgdAgencyPayment.DataBind();

                    // Only the text boxes are cleared when the grid is empty; the dropdowns keep
                    // their selection.
                    if (dgdAgencyPayment.Items.Count == 0)
                    {
                        txtFinishTimeLimit.Text = "";
                        txtMoneyPayed.Text = "";
                        txtMoneyToPay.Text = "";
                    }
                }
            }
            catch (System.Exception ex)
            {
                // Any failure, such as a non-numeric ProcessID or an index past the table end, is
                // logged and the page carries on unchanged.
                TraceDebug.nWriteLog(1, "代收费清单:界面层", "dgdAgencyPayment_DeleteCommand", ex.Message);
            }
        }

        private void ibtCancel_Click(object sender, ImageClickEventArgs e)
        {
            // Disables editing and reloads the fields from the selected row, discarding unsaved
            // input; txtSaveStatus is left as it was.
            LockmyUC(false);
            ShowDetail();
        }

        /// <summary>
        /// True enables the amount, time limit, fund type and currency controls, and false disables
        /// them. The amount-paid box is never touched.
        /// </summary>
        private void LockmyUC(bool bLock)
        {
            txtMoneyToPay.Enabled = bLock;
            txtFinishTimeLimit.Enabled = bLock;
            ddlFundTypeName.Enabled = bLock;
            ddlCurrencySystem.Enabled = bLock;

        }


    }
}
