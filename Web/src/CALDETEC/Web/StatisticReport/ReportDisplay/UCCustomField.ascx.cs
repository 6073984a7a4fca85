/*
 * Lets a user pick and arrange the fields of a report, storing the choice in a per-user XML file
 * at ../../<userID>.xml. In that file, a CustomField element holds a Visible part (chosen fields,
 * either plain or nested under group elements) and an InVisible part (fields still available). The
 * host calls CustomField first. It copies this page's entry from FieldCustom.xml into the user
 * file, then binds the group dropdown, the chosen-field grid and the available-field list. Every
 * later button handler reloads the user file, edits it, saves it and rebinds the controls, finding
 * XML nodes through the grid's cell text, so the grid must match the file. Save copies the user's
 * CustomField back into FieldCustom.xml, and Reset refills Visible from a template file and node
 * chosen by the caller.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Xml;


namespace CALDETEC.Web.StatisticReport.ReportDisplay
{
    /// <summary>
    ///		UCCustomField 的摘要说明。
    /// </summary>
    public abstract class UCCustomField : System.Web.UI.UserControl
    {
        /// <summary>
        /// Grid of chosen fields. The code reads cell 0 as the XML element name and cells 2 and 4
        /// as the filter and subtotal flags. Cells 3 and 5 hold the chkGroup and chkTotal
        /// checkboxes, and cell 6 holds the group name, with "0" meaning the field is not inside a
        /// group.
        /// </summary>
        protected System.Web.UI.WebControls.DataGrid dgdSelected;
        protected System.Web.UI.HtmlControls.HtmlGenericControl Div1;
        protected System.Web.UI.WebControls.ImageButton ibtnRight;
        protected System.Web.UI.WebControls.ImageButton ibtnRightAll;
        protected System.Web.UI.WebControls.ImageButton ibtnLeftAll;
        protected System.Web.UI.WebControls.ImageButton ibtnLeft;
        /// <summary>
        /// List of fields not yet chosen; each item's value is an element name under InVisible.
        /// </summary>
        protected System.Web.UI.WebControls.ListBox lstSelect;
        /// <summary>
        /// Holds the user ID; UserXmlPath parses it to locate the per-user file, so every handler
        /// depends on it being filled.
        /// </summary>
        protected System.Web.UI.WebControls.TextBox txtUserID;
        protected System.Web.UI.WebControls.ImageButton ibtUp;
        protected System.Web.UI.WebControls.ImageButton ibtDown;
        /// <summary>
        /// XPath of the node that Reset copies into Visible; set by CustomField.
        /// </summary>
        protected System.Web.UI.WebControls.TextBox txtTempSelect;
        /// <summary>
        /// Template path shown on the form; Reset reads the path from ViewState, not from this box.
        /// </summary>
        protected System.Web.UI.WebControls.TextBox txtTempPath;
        /// <summary>
        /// Group filter: index 0 is the blank "- -" entry meaning all fields, and later entries
        /// carry a group element name as value.
        /// </summary>
        protected System.Web.UI.WebControls.DropDownList ddlGroup;
        protected System.Web.UI.WebControls.ImageButton ibtGroup;
        protected System.Web.UI.HtmlControls.HtmlTable tableCustome;
        protected System.Web.UI.WebControls.ImageButton ibtSave;
        protected System.Web.UI.WebControls.ImageButton ibtCancel;
        protected System.Web.UI.WebControls.ImageButton ibtReset;
        protected System.Web.UI.WebControls.Panel pnlGroup;
        /// <summary>
        /// Declared as a plain UserControl and cast to UCRPTFieldGroup when the group panel is
        /// opened.
        /// </summary>
        protected System.Web.UI.UserControl MyUCRPTFieldGroup;

        private void Page_Load(object sender, System.EventArgs e)
        {
            // 在此处放置用户代码以初始化页面
            if (! IsPostBack)
            {
                // The group panel starts hidden; ibtGroup_Click shows it.
                pnlGroup.Visible = false;
            }
            else if (ViewState["UserID"] != null)
            {
                // Restores the user ID on postbacks before any click handler runs, because all
                // handlers build the file path from txtUserID.
                txtUserID.Text = (string)ViewState["UserID"];
            }
        }

        /// <summary>
        /// Wires all handlers during Init so they are attached before postback events are raised.
        /// </summary>
        protected override void OnInit(EventArgs e)
        {
            //
            // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
            //
            InitializeComponent();
            base.OnInit(e);
            // Hooked after base.OnInit; it sets checkbox states and row shades every time the grid
            // binds.
            dgdSelected.ItemDataBound+=new DataGridItemEventHandler(dgdSelected_ItemDataBound);
        }

        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器
        /// 修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.ibtnLeft.Click+=new ImageClickEventHandler(ibtnLeft_Click);
            this.ibtnLeftAll.Click+=new ImageClickEventHandler(ibtnLeftAll_Click);
            this.ibtnRightAll.Click+=new ImageClickEventHandler(ibtnRightAll_Click);
            this.ibtnRight.Click+=new ImageClickEventHandler(ibtnRight_Click);
            this.ddlGroup.SelectedIndexChanged+=new EventHandler(ddlGroup_SelectedIndexChanged);
            this.ibtGroup.Click+=new ImageClickEventHandler(ibtGroup_Click);
            this.ibtUp.Click+=new ImageClickEventHandler(ibtUp_Click);
            this.ibtDown.Click+=new ImageClickEventHandler(ibtDown_Click);
            this.ibtSave.Click+=new ImageClickEventHandler(ibtSave_Click);
            this.ibtCancel.Click+=new ImageClickEventHandler(ibtCancel_Click);
            this.ibtReset.Click+=new ImageClickEventHandler(ibtReset_Click);
            this.Load+=new EventHandler(Page_Load);
        }
        #region 绑定和前台控制
        /// <summary>
        /// 报表自定义字段选择初始函数
        /// </summary>
        /// <param name="nUserID">用户ID</param>
        /// <param name="sTemplatePath">模板路径</param>
        /// <param name="sTemplateSelect">模板节点路径</param>
        public void CustomField(int nUserID,string sTemplatePath,string sTemplateSelect)
        {
            // Everything below shares one try, so any failure, such as no stored entry for this
            // page and user, is only logged and leaves the controls unbound.
            try
            {
                txtUserID.Text = nUserID.ToString();
                // The ID and template path go into ViewState because Page_Load and Reset read them
                // on later postbacks.
                ViewState["UserID"] = txtUserID.Text;
                txtTempPath.Text = sTemplatePath;
                ViewState["TemplatePath"] = sTemplatePath;
                txtTempSelect.Text = sTemplateSelect;

                XmlDocument xmldoc = new XmlDocument();
                // FieldCustom.xml keeps one entry per report page, matched on Page.ID, and per
                // user.
                xmldoc.Load(Server.MapPath("../ReportDisplay/FieldCustom.xml"));

                // If no entry matches, nodeTemplate is null and the InnerXml copy below throws
                // into the catch.
                XmlNode nodeTemplate = xmldoc.SelectSingleNode("ReportDisplay/ReportName[@Name='"+ Page.ID + "']/UserID[@ID='" + txtUserID.Text + "']");
                XmlDocument xmldocUser = new XmlDocument();
                // The user file must already exist; this method only adds or replaces its
                // CustomField element.
                xmldocUser.Load(Server.MapPath("../../" + nUserID + ".xml"));
                XmlNode nodeUser = xmldocUser.SelectSingleNode("//CustomField");
                if(nodeUser==null)
                {
                    XmlElement  element =xmldocUser.CreateElement("CustomField");
                    element.InnerXml = nodeTemplate.InnerXml;
                    // SelectSingleNode("/") returns the document node, so LastChild is normally
                    // the root element, and CustomField is appended under it.
                    xmldocUser.SelectSingleNode("/").LastChild.AppendChild(element);
                }
                else
                {
                    // Choices already in the user file are overwritten by the stored entry every
                    // time this runs.
                    nodeUser.InnerXml = nodeTemplate.InnerXml;
                }
                xmldocUser.Save(Server.MapPath("../../" + nUserID + ".xml"));

                #region 绑定已选
                // Only direct children of Visible carrying IsGroup='1' become dropdown entries.
                XmlNodeList nodelist = xmldocUser.SelectNodes("//CustomField/Visible/*[@IsGroup='1']");
                BindGroup(nodelist);

                XmlNode nodeCustomField = xmldocUser.SelectSingleNode("//CustomField");
                XmlNode nodeVisible = nodeCustomField.SelectSingleNode("Visible");
                if (nodeVisible != null)
                {
                    XmlNodeList nodeSelectSub = null;
                    // After BindGroup the index is 0 unless the previous one still fits. Index 0
                    // shows all fields with groups expanded; a higher index shows only that
                    // group's fields.
                    if(ddlGroup.SelectedIndex==0)
                    {
                        nodeSelectSub = nodeVisible.ChildNodes;
                    }
                    else if(ddlGroup.SelectedIndex>0)
                    {
                        XmlNode nodeSelect = nodeVisible.SelectSingleNode(ddlGroup.SelectedItem.Value);
                        if (nodeSelect != null)
                        {
                            nodeSelectSub = nodeSelect.ChildNodes;
                        }
                    }
                    BinddgdSelected(nodeSelectSub);
                }
                #endregion

                #region 绑定未选
                XmlNode nodeInVisible = nodeCustomField.SelectSingleNode("InVisible");
                if (nodeInVisible != null)
                {
                    // Every InVisible child becomes an entry of the available list.
                    Bindlst(nodeInVisible.ChildNodes);
                }
                #endregion
            }
            catch (Exception ex)
            {
                CALDETEC.Common.Debug.TraceDebug.nWriteLog( 4,
                     "CustomField","客户自定义报表字段",
                    ex.Message);
            }
        }
        /// <summary>
        /// 用户自定义字段文档路径
        /// </summary>
        private string UserXmlPath()
        {
            // Int32.Parse throws if txtUserID is empty or not numeric, which is why Page_Load must
            // restore it first.
            return Server.MapPath("../../" + Int32.Parse(txtUserID.Text) + ".xml");
        }
        /// <summary>
        /// 保存自定义报表字段选择
        /// </summary>
        private void ibtSave_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            #region 保存xml文档

            #region 保存自定义报表字段选择  已选项
            // 1vs02 填加用户自定义字段记录
            XmlDocument xmlUserDoc = new XmlDocument();
            xmlUserDoc.Load(UserXmlPath());
            XmlNode nodeVisible = xmlUserDoc.SelectSingleNode("//CustomField/Visible");
            if (nodeVisible != null)
            {
                // Flushes the grid's checkbox states into the user document before it is copied
                // below.
                WriteIsFilterToXml(nodeVisible);
            }
            #endregion 保存自定义报表字段选择  已选项
            #region 保存所有自定义字段报表选择
            XmlDocument xmldoc = new XmlDocument();
            xmldoc.Load(Server.MapPath("../ReportDisplay/FieldCustom.xml"));

            // Same page-and-user entry that CustomField copied from.
            XmlNode nodeTemplate = xmldoc.SelectSingleNode("ReportDisplay/ReportName[@Name='"+ Page.ID + "']/UserID[@ID='" + txtUserID.Text + "']");
            XmlNode nodeUser = xmlUserDoc.SelectSingleNode("//CustomField");
            if (nodeUser != null)
            {
                // The user's whole CustomField, with the flags just written, replaces the stored
                // entry; this handler does not save the user file itself.
                nodeTemplate.InnerXml = nodeUser.InnerXml;
            }
            xmldoc.Save(Server.MapPath("../ReportDisplay/FieldCustom.xml"));
            #endregion 保存所有自定义字段报表选择
            #endregion

            RPTPublicMethod myRPTPublicMethod = new RPTPublicMethod();
            // Save and Cancel both call the two RPTPublicMethod hooks with the host page, in
            // opposite order, then hide this control.
            myRPTPublicMethod.UCFieldGetParentMethod(this.Page);
            myRPTPublicMethod.UCCustomFieldGetParentMethod(this.Page);
            // With view state off, the hidden control's state is not kept in the page.
            this.EnableViewState = false;
            this.Visible = false;
        }
        /// <summary>
        /// 取消自定义报表字段选择
        /// </summary>
        private void ibtCancel_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            // Every move made before Cancel was already saved to the user file by its own handler;
            // Cancel only skips the copy into FieldCustom.xml.
            RPTPublicMethod myRPTPublicMethod = new RPTPublicMethod();
            myRPTPublicMethod.UCCustomFieldGetParentMethod(this.Page);
            myRPTPublicMethod.UCFieldGetParentMethod(this.Page);
            this.EnableViewState = false;
            this.Visible = false;
        }
        /// <summary>
        /// 恢复自定义报表字段选择默认值
        /// </summary>
        private void ibtReset_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            // The load and lookups sit outside the try, so a user file without CustomField throws
            // out of the handler.
            XmlDocument xmldocUser = new XmlDocument();
            xmldocUser.Load(UserXmlPath());
            XmlNode nodeCustomFields = xmldocUser.SelectSingleNode("//CustomField");
            XmlNode nodeUserVisible = nodeCustomFields.SelectSingleNode("Visible");
            XmlNode nodeUserInVisible = nodeCustomFields.SelectSingleNode("InVisible");

            try
            {
                XmlDocument xmldoc = new XmlDocument();
                // The template path is loaded exactly as stored, without Server.MapPath, unlike
                // the other files here.
                xmldoc.Load((string)ViewState["TemplatePath"]);
                XmlNode nodeTemplate = xmldoc.SelectSingleNode(txtTempSelect.Text);
                if (nodeTemplate == null)
                {
                    // With no default node, the method returns before anything is changed or
                    // saved.
                    return;		//没有记录则直接返回
                }
                // Default fields replace Visible wholesale and InVisible is emptied, so fields
                // missing from the template vanish from both lists.
                nodeUserVisible.InnerXml = nodeTemplate.InnerXml;
                nodeUserInVisible.InnerXml="";				//清楚节点信息

                xmldocUser.Save(UserXmlPath());

                // Index 0 is the all-fields view, matching the rebind with all of Visible's
                // children.
                ddlGroup.SelectedIndex = 0;
                BinddgdSelected(nodeUserVisible.ChildNodes);
                lstSelect.Items.Clear();			//清空未选项

            }
            catch(Exception ex)
            {
                CALDETEC.Common.Debug.TraceDebug.nWriteLog( 4,
                     "恢复默认值", "ibtReset_Click",
                    ex.Message);
            }
        }
        #endregion 绑定和前台控制

        #region Datagrid
        /// <summary>
        /// Datagrid Item的处理过程,改变背景色
        /// </summary>
        /// <param name="source"></param>
        /// <param name="e"></param>
        protected void dgdSelected_ItemDataBound(object source, DataGridItemEventArgs e)
        {
            // Only data rows carry the checkboxes; other row types go straight to the shading
            // below.
            if (e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem || e.Item.ItemType == ListItemType.SelectedItem)
            {
                // chkGroup mirrors the filter flag in cell 2; a missing control or cell is
                // swallowed so binding continues.
                try
                {
                    ((CheckBox)(e.Item.Cells[3]).FindControl("chkGroup")).Checked = ((e.Item.Cells[2].Text == "1") ? true : false);
                }
                catch
                {
                }
                // chkTotal mirrors the subtotal flag in cell 4, with the same silent handling.
                try
                {
                    ((CheckBox)(e.Item.Cells[5]).FindControl("chkTotal")).Checked = ((e.Item.Cells[4].Text == "1") ? true : false);
                }
                catch
                {
                }
            }
            // Rows switch between RT5 and RT4 each time the group name in cell 6 changes, so one
            // group's fields share a shade. Example: group names 0,0,A,A,0 give
            // RT5,RT5,RT4,RT4,RT5, and the first row is always RT5.
            if (e.Item.ItemIndex > 0)
            {
                /*改变两行的颜色*/
                if (dgdSelected.Items[e.Item.ItemIndex - 1].Cells[6].Text != e.Item.Cells[6].Text)
                {
                    if (dgdSelected.Items[e.Item.ItemIndex - 1].CssClass == "RT5")
                    {
                        e.Item.CssClass = "RT4";
                    }
                    else
                    {
                        e.Item.CssClass = "RT5";
                    }
                }
                else
                {
                    // Same group as the row above, so it keeps that row's shade.
                    e.Item.CssClass = dgdSelected.Items[e.Item.ItemIndex - 1].CssClass;
                }
            }
            else
            {
                e.Item.CssClass = "RT5";
            }
        }
        #endregion Datagrid
        #region 自定义选项选择操作过程
        /// <summary>
        /// 归入右列
        /// </summary>
        private void ibtnRight_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            // Moves only the list items the user has selected.
            bool bToall = false;
            SelectField(bToall);
        }
        /// <summary>
        /// 全部归入右列
        /// </summary>
        private void ibtnRightAll_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            // Moves every list item regardless of selection.
            bool bToall = true;
            SelectField(bToall);
        }
        /// <summary>
        /// 去掉dgdSelected数据中的全部行,返回到集合中.
        /// </summary>
        private void ibtnLeftAll_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            // Returns every row shown in the grid to InVisible; with a group picked in the
            // dropdown, only that group's rows are shown and moved.
            XmlDocument xmldocUser = new XmlDocument();
            xmldocUser.Load(UserXmlPath());
            XmlNode nodeCustomFields = xmldocUser.SelectSingleNode("//CustomField");
            XmlNode nodeUserVisible = nodeCustomFields.SelectSingleNode("Visible");
            XmlNode nodeUserInVisible = nodeCustomFields.SelectSingleNode("InVisible");

            if (nodeUserVisible != null)
            {
                try
                {
                    string sGroupName = "";
                    // Walks the rows from the bottom, so fields land in InVisible in reverse grid
                    // order.
                    for (int i = dgdSelected.Items.Count - 1; i >= 0; i--)
                    {
                        XmlNode nodeCurrent = null;
                        sGroupName = dgdSelected.Items[i].Cells[6].Text;
                        // A group name other than "0" means the field lives under that group
                        // element.
                        if(sGroupName!="0")
                        {   //含分组
                            nodeCurrent = nodeUserVisible.SelectSingleNode(sGroupName + "/" + dgdSelected.Items[i].Cells[0].Text);
                        }
                        else
                        {   //不含分组
                            nodeCurrent = nodeUserVisible.SelectSingleNode(dgdSelected.Items[i].Cells[0].Text);
                        }
                        if (nodeCurrent != null)
                        {
                            // The clone keeps all attributes, including IsFilter and Order. Group
                            // elements themselves stay in Visible, possibly empty.
                            nodeUserInVisible.AppendChild(nodeCurrent.CloneNode(true));
                            nodeCurrent.ParentNode.RemoveChild(nodeCurrent);
                        }
                    }
                    xmldocUser.Save(UserXmlPath());

                    // The grid is emptied directly instead of being rebuilt from the file.
                    dgdSelected.DataSource = null;				//清楚绑定对象
                    dgdSelected.DataBind();						//已选项重绑
                    Bindlst(nodeUserInVisible.ChildNodes);			//未选项重绑
                }
                catch(Exception ex)
                {
                    CALDETEC.Common.Debug.TraceDebug.nWriteLog( 1,
                        "ibtnRight_Click",
                       "将已选择的项全部去掉",
                       ex.Message);
                }
            }
        }
        /// <summary>
        /// 去掉dgdSelected数据中的一行,返回到集合中.
        /// </summary>
        private void ibtnLeft_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            XmlDocument xmldocUser = new XmlDocument();
            xmldocUser.Load(UserXmlPath());
            XmlNode nodeCustomFields = xmldocUser.SelectSingleNode("//CustomField");
            XmlNode nodeUserVisible = nodeCustomFields.SelectSingleNode("Visible");
            XmlNode nodeUserInVisible = nodeCustomFields.SelectSingleNode("InVisible");

            if (nodeUserVisible != null)
            {
                try
                {
                    XmlNode nodeCurrent = null;
                    // Needs a selected grid row; with none, SelectedItem is null and the catch
                    // logs the error.
                    string sGroupName = dgdSelected.SelectedItem.Cells[6].Text;
                    if (sGroupName != "0")
                    {   //含分组
                        nodeCurrent = nodeUserVisible.SelectSingleNode(sGroupName + "/" + dgdSelected.SelectedItem.Cells[0].Text);
                    }
                    else
                    {   //不含分组
                        nodeCurrent = nodeUserVisible.SelectSingleNode(dgdSelected.SelectedItem.Cells[0].Text);
                    }
                    XmlNode newNodeCurrent = nodeCurrent.CloneNode(true);
                    // A field sent back to the available list loses its filter flag.
                    if (newNodeCurrent.Attributes["IsFilter"] != null)
                    {
                        newNodeCurrent.Attributes["IsFilter"].Value = "0";
                    }
                    nodeUserInVisible.AppendChild(newNodeCurrent);		//移动到未选节点部分
                    // If the field is the last child of a group, the emptied group is moved to the
                    // end of Visible and its Order becomes Visible's child count. Example: with 5
                    // children under Visible, the group gets "5".
                    if (nodeCurrent.ParentNode.ChildNodes.Count <= 1 && nodeCurrent.ParentNode.Attributes["IsGroup"] != null)
                    {
                        XmlNode nodeGroup = nodeCurrent.ParentNode;
                        // InsertAfter with a node already in the tree moves it instead of copying
                        // it.
                        nodeGroup.ParentNode.InsertAfter(nodeGroup, nodeGroup.ParentNode.LastChild);
                        nodeGroup.Attributes["Order"].Value = (nodeGroup.ParentNode.ChildNodes.Count).ToString();
                    }
                    // Removal comes after the check above, which still counts this node among its
                    // parent's children.
                    nodeCurrent.ParentNode.RemoveChild(nodeCurrent);		//去掉已选择的项
                    // The removed row is still in the grid, but its lookup now returns null and is
                    // skipped.
                    WriteIsFilterToXml(nodeUserVisible);
                    xmldocUser.Save(UserXmlPath());
                    XmlNodeList nodeSelectSub = null;
                    if(ddlGroup.SelectedIndex==0)
                    {
                        nodeSelectSub = nodeUserVisible.ChildNodes;
                    }
                    else if(ddlGroup.SelectedIndex>0)
                    {
                        XmlNode nodeSelect = nodeUserVisible.SelectSingleNode(ddlGroup.SelectedItem.Value);
                        if (nodeSelect != null)
                        {
                            nodeSelectSub = nodeSelect.ChildNodes;
                        }
                    }
                    BinddgdSelected(nodeSelectSub);								//重绑节点到NewTable
                }
                catch(Exception ex)
                {
                    CALDETEC.Common.Debug.TraceDebug.nWriteLog( 1,
                        "ibtnRight_Click",
                       "将已选择的项去掉",
                       ex.Message);
                }
            }

            // InVisible is looked up again so the list is rebound even when the grid part failed.
            nodeUserInVisible = nodeCustomFields.SelectSingleNode("InVisible");
            if (nodeUserInVisible != null)
            {
                Bindlst(nodeUserInVisible.ChildNodes);			//重绑未选择的项			
            }
        }
        /// <summary>
        /// 选项上移
        /// </summary>
        private void ibtUp_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            WriteUpAndDownToXml(true);
        }
        /// <summary>
        /// 选项下移
        /// </summary>
        private void ibtDown_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            WriteUpAndDownToXml(false);
        }
        /// <summary>
        /// Index 0 shows all of Visible with groups expanded, and another index shows one group's
        /// children. An index below 0 leaves the list null, so BinddgdSelected returns without
        /// rebinding.
        /// </summary>
        private void ddlGroup_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            XmlDocument xmldocUser = new XmlDocument();
            xmldocUser.Load(UserXmlPath());
            XmlNode nodeCustomFields = xmldocUser.SelectSingleNode("//CustomField");
            XmlNode nodeUserVisible = nodeCustomFields.SelectSingleNode("Visible");

            XmlNodeList nodeSelectSub = null;
            if (ddlGroup.SelectedIndex == 0)
            {
                nodeSelectSub = nodeUserVisible.ChildNodes;
            }
            else if (ddlGroup.SelectedIndex > 0)
            {
                XmlNode nodeSelect = nodeUserVisible.SelectSingleNode(ddlGroup.SelectedItem.Value);
                if (nodeSelect != null)
                {
                    nodeSelectSub = nodeSelect.ChildNodes;
                }
            }
            BinddgdSelected(nodeSelectSub);
        }
        private void ibtGroup_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            // Swaps the field table for the group panel and fills the nested group control for
            // this user.
            pnlGroup.Visible = true;
            tableCustome.Visible = false;

            UCRPTFieldGroup uc = (UCRPTFieldGroup)MyUCRPTFieldGroup;
            uc.BindGroup(txtUserID.Text);
        }

        #endregion 选择操作过程
        #region 显示,绑定未选项,已选项过程
        /// <summary>
        /// 将选项转移(从未选到已选项)
        /// </summary>
        /// <param name="bToall">all/one</param>
        private void SelectField(bool bToall)
        {
            XmlDocument xmldocUser = new XmlDocument();
            xmldocUser.Load(UserXmlPath());
            XmlNode nodeCustomFields = xmldocUser.SelectSingleNode("//CustomField");
            XmlNode nodeUserVisible = nodeCustomFields.SelectSingleNode("Visible");
            // With a group picked, fields are added inside that group element; the blank "- -"
            // entry has an empty value and targets Visible itself.
            if (ddlGroup.SelectedItem != null && ddlGroup.SelectedItem.Value != "")
            {
                nodeUserVisible = nodeCustomFields.SelectSingleNode("Visible/" + ddlGroup.SelectedItem.Value);
            }
            // Iterates backward so RemoveAt(i) never shifts items still to be visited.
            for (int i = lstSelect.Items.Count - 1; i >= 0; i--)
            {
                if (lstSelect.Items[i].Selected || bToall)
                {
                    XmlNode nodeCurrent = nodeCustomFields.SelectSingleNode("InVisible/" + lstSelect.Items[i].Value);
                    if (nodeCurrent != null)
                    {
                        // Works on a clone so the original can be removed from InVisible once the
                        // copy is placed.
                        XmlElement xmlCurrent = (XmlElement)nodeCurrent.CloneNode(true);
                        if(xmlCurrent.Attributes["IsFilter"]==null)
                        {
                            xmlCurrent.SetAttribute("IsFilter", "0");
                        }
                        if(xmlCurrent.Attributes["Order"]!=null)
                        {
                            // Order is the target's child count before appending, so it is the new
                            // field's zero-based position. Example: with 3 children already there,
                            // the first moved field gets "3" and the next one "4".
                            xmlCurrent.Attributes["Order"].Value = nodeUserVisible.ChildNodes.Count.ToString();
                        }
                        else
                        {
                            xmlCurrent.SetAttribute("Order", nodeUserVisible.ChildNodes.Count.ToString());
                        }
                        nodeUserVisible.AppendChild(xmlCurrent);				                //移动到已选节点部分
                        nodeCurrent.ParentNode.RemoveChild(nodeCurrent);	                    //去掉未选择的项
                    }
                    // The list item is removed even if no matching InVisible node was found.
                    lstSelect.Items.RemoveAt(i);
                }
            }
            // Saves the grid's checkbox states before the rebind below would discard them.
            WriteIsFilterToXml(nodeUserVisible);
            xmldocUser.Save(UserXmlPath());
            XmlNodeList nodeSelectSub = null;
            // Shows only the target's children, so after adding into a group the grid lists that
            // group alone.
            nodeSelectSub = nodeUserVisible.ChildNodes;
            BinddgdSelected(nodeSelectSub);						//重绑节点
        }
        /// <summary>
        /// 绑定已选项
        /// </summary>
        /// <param name="nodelist">已选择的节点XmlNodeList</param>
        private void BinddgdSelected(XmlNodeList nodelist)
        {
            // On a null list the method returns before binding, so the grid keeps its previous
            // rows.
            DataTable tabCheck = new DataTable();
            tabCheck.Columns.Add("Field");                              //字段名称
            tabCheck.Columns.Add("FieldName");                          //字段显示名称
            tabCheck.Columns.Add("IsFilter");                           //字段过滤
            tabCheck.Columns.Add("IsTotal");                            //小计
            tabCheck.Columns.Add("GroupName");                          //分组名称
            if (nodelist == null)
            {
                return;
            }
            System.Collections.IEnumerator myEnumerator =nodelist.GetEnumerator();

            while(myEnumerator.MoveNext())
            {
                try
                {
                    XmlNode nodeCurrent = (XmlNode)myEnumerator.Current; 
                    // RPTItemIndex children are never shown in the grid.
                    if (nodeCurrent.Name != "RPTItemIndex")
                    {
                        if(ddlGroup.SelectedIndex==0)
                        {
                            // In the all-fields view, any element with an IsGroup attribute is
                            // expanded into its children, each tagged with the group element's
                            // name; plain fields get group "0".
                            if (nodeCurrent.Attributes["IsGroup"] != null)
                            {
                                for (int i = 0; i < nodeCurrent.ChildNodes.Count; i++)
                                {
                                    AddDataRow(tabCheck, nodeCurrent.ChildNodes[i], nodeCurrent.Name);
                                }
                            }
                            else
                            {
                                AddDataRow(tabCheck, nodeCurrent, "0");
                            }
                        }
                        else if (ddlGroup.SelectedIndex > 0)
                        {
                            // In a single-group view every node is tagged with the selected
                            // group's name.
                            AddDataRow(tabCheck, nodeCurrent, ddlGroup.SelectedItem.Value);
                        }
                    }
                }
                catch(Exception ex)
                {
                    // A node that fails, such as one with no Name attribute, is logged and skipped
                    // while the rest still bind.
                    CALDETEC.Common.Debug.TraceDebug.nWriteLog( 4,
                        "BinddgdSelected","客户自定义报表字段(绑定已选项)",
                        ex.Message);
                }
            }
            dgdSelected.DataSource = tabCheck;
            dgdSelected.DataBind();
       
        }
        /// <summary>
        /// 添加报表字段行
        /// </summary>
        /// <param name="tab">table</param>
        /// <param name="nodeCurrent">当前节点</param>
        /// <param name="sGroupName">分组名称</param>
        private void AddDataRow(DataTable tab, XmlNode nodeCurrent, string sGroupName)
        {
            DataRow newRow = tab.NewRow();
            newRow["Field"] = nodeCurrent.Name;
            // The Name attribute is required; a missing one throws to the caller's catch.
            newRow["FieldName"] = nodeCurrent.Attributes["Name"].Value;
            if(nodeCurrent.Attributes["IsFilter"]!=null)
            {
                newRow["IsFilter"] = nodeCurrent.Attributes["IsFilter"].Value;
            }
            else
            {
                // Missing flags default to "0", so their checkboxes start unticked.
                newRow["IsFilter"] = "0";
            }
            if(nodeCurrent.Attributes["IsTotal"]!=null)
            {
                newRow["IsTotal"] = nodeCurrent.Attributes["IsTotal"].Value;
            }
            else
            {
                newRow["IsTotal"] = "0";
            }
            newRow["GroupName"] = sGroupName;
            tab.Rows.Add(newRow);
        }

        /// <summary>
        /// 绑定未选项
        /// </summary>
        /// <param name="nodelist">未选择的节点XmlNodeList</param>
        public void Bindlst(XmlNodeList nodelist)
        {

            // Each InVisible child becomes one row, with its element name as Field and its Name
            // attribute as FieldName.
            System.Collections.IEnumerator myEnumerator =nodelist.GetEnumerator();
            DataTable dgdTable = new DataTable();
            dgdTable.Columns.Add("Field");                              //字段名称
            dgdTable.Columns.Add("FieldName");                          //字段显示名称
            while(myEnumerator.MoveNext())
            {
                try
                {
                    XmlNode nodeCurrent = (XmlNode)myEnumerator.Current; 
                    DataRow row = dgdTable.NewRow();
                    row["Field"] = nodeCurrent.Name;
                    row["FieldName"] = nodeCurrent.Attributes["Name"].Value;
                    dgdTable.Rows.Add (row);
                }
                catch(Exception ex)
                {
                    CALDETEC.Common.Debug.TraceDebug.nWriteLog( 4,
                        "Bindlst","客户自定义报表字段(绑定未选项)",
                        ex.Message);
                }

            }
            lstSelect.DataSource = dgdTable;
            lstSelect.DataBind();
        }
        #endregion 显示,绑定已选择/未选项过程

        #region 将页面控件值写入到Xml文档中
        /// <summary>
        /// 将datagrid选择值写入到自定义报表字段选择Xml文档中
        /// </summary>
        private void WriteIsFilterToXml(XmlNode nodeVisible)
        {
            #region 保存自定义报表字段选择  已选项
            // Copies the grid's checkbox states into the matching Visible nodes: chkGroup drives
            // IsFilter and chkTotal drives IsTotal. Nodes not found are skipped, and any exception
            // silently ends the loop, leaving earlier rows updated.
            try
            {
                string sGroupName = "";
                // 1vs02 填加用户自定义字段记录
                for (int i = 0; i < dgdSelected.Items.Count; i++)
                {
                    sGroupName = dgdSelected.Items[i].Cells[6].Text;
                    XmlNode nodeCurrent = null;
                    // Rows with group "0" are direct children of nodeVisible; the others are found
                    // as group/field below it.
                    if(sGroupName=="0")
                    {
                        nodeCurrent = nodeVisible.SelectSingleNode(dgdSelected.Items[i].Cells[0].Text);
                    }
                    else
                    {
                        nodeCurrent = nodeVisible.SelectSingleNode(sGroupName + "/" + dgdSelected.Items[i].Cells[0].Text);
                    }
                    if (((CheckBox)(dgdSelected.Items[i].Cells[3]).FindControl("chkGroup")).Checked)
                    {
                        if (nodeCurrent != null)
                        {
                            // Ticking creates the attribute if needed; unticking only clears an
                            // existing one and never adds it.
                            if (nodeCurrent.Attributes["IsFilter"] != null)
                                nodeCurrent.Attributes["IsFilter"].Value = "1";
                            else
                                ((XmlElement) nodeCurrent).SetAttribute("IsFilter", "1");
                        }
                    }
                    else
                    {
                        if (nodeCurrent != null && nodeCurrent.Attributes["IsFilter"] != null)
                            nodeCurrent.Attributes["IsFilter"].Value = "0";
                    }
                    if (((CheckBox)(dgdSelected.Items[i].Cells[5]).FindControl("chkTotal")).Checked)
                    {
                        if (nodeCurrent != null)
                        {
                            // IsTotal follows the same rule as IsFilter.
                            if (nodeCurrent.Attributes["IsTotal"] != null)
                                nodeCurrent.Attributes["IsTotal"].Value = "1";
                            else
                                ((XmlElement) nodeCurrent).SetAttribute("IsTotal", "1");
                        }
                    }
                    else
                    {
                        if (nodeCurrent != null && nodeCurrent.Attributes["IsTotal"] != null)
                            nodeCurrent.Attributes["IsTotal"].Value = "0";
                    }
                }
            }
            catch
            {
            }
            #endregion 保存自定义报表字段选择  已选项
        }
        /// <summary>
        /// 选项上下移时向xml文档中的写操作过程
        /// </summary>
        /// <param name="bUp">true上移/false下移</param>
        private void WriteUpAndDownToXml(bool bUp)
        {
            // Moves the selected field one step up or down among its siblings, swaps their Order
            // values, moves the grid selection along with it and rebinds the grid.
            XmlDocument xmldocUser = new XmlDocument();
            xmldocUser.Load(UserXmlPath());
            XmlNode nodeCustomFields = xmldocUser.SelectSingleNode("//CustomField");
            XmlNode nodeVisible = nodeCustomFields.SelectSingleNode("Visible");
            if (nodeVisible != null)
            {
                try
                {
                    // The selected grid row identifies the node; without a selection the catch
                    // logs the error.
                    string sGroup = dgdSelected.SelectedItem.Cells[6].Text;
                    XmlNode nodeCurrent = null;
                    if (sGroup == "0")
                    {
                        nodeCurrent = nodeVisible.SelectSingleNode(dgdSelected.SelectedItem.Cells[0].Text);		//得到当前节点
                    }
                    else
                    {
                        nodeCurrent = nodeVisible.SelectSingleNode(sGroup + "/" + dgdSelected.SelectedItem.Cells[0].Text);		//得到当前节点
                    }
                    string sValue = "";
                    XmlNode parentNode = nodeCurrent.ParentNode;
                    if (bUp)
                    {
                        // At the top of a group, the whole group element moves instead; at the top
                        // of Visible the method returns unchanged.
                        if (parentNode.FirstChild == nodeCurrent)
                        {
                            if (parentNode.Attributes["IsGroup"] != null)
                                nodeCurrent = nodeCurrent.ParentNode;
                            else
                                nodeCurrent = null;
                        }
                        if (nodeCurrent == null)
                            return;
                        XmlNode prevNode = nodeCurrent.PreviousSibling;		//得到上一节点
                        // Empty group elements are skipped so the move passes something visible;
                        // if only empty groups lie above, the first one reached is used.
                        while (prevNode.Attributes["IsGroup"] != null && prevNode.ChildNodes.Count == 0)
                        {
                            if (prevNode.PreviousSibling != null)
                                prevNode = prevNode.PreviousSibling;
                            else
                                break;
                        }

                        // The two nodes swap Order values so the attribute keeps matching document
                        // order.
                        sValue = nodeCurrent.Attributes["Order"].Value;
                        nodeCurrent.Attributes["Order"].Value = prevNode.Attributes["Order"].Value;
                        prevNode.Attributes["Order"].Value = sValue;
                        // Inserting the previous sibling after the current node swaps the two.
                        nodeCurrent.ParentNode.InsertAfter(prevNode, nodeCurrent);	//将当前节点与上一节点互换
                        // The selection follows the moved row: one row past a plain field, or the
                        // group's field count when jumping over a group. Example: a field at row 5
                        // moved above a group of 3 fields ends on row 2.
                        if (prevNode.Attributes["IsGroup"] == null)
                            dgdSelected.SelectedIndex -= 1;							//当前选择项减1
                        else
                            dgdSelected.SelectedIndex -= prevNode.ChildNodes.Count;	//当前选择项减去分组项数
                    }
                    else
                    {
                        if (parentNode.LastChild == nodeCurrent)
                        {
                            // At the bottom of a group, the whole group element moves; at the
                            // bottom of Visible nothing changes.
                            if (parentNode.Attributes["IsGroup"] != null)
                                nodeCurrent = nodeCurrent.ParentNode;
                            else
                                nodeCurrent = null;
                        }
                        if (nodeCurrent == null)
                            return;
                        XmlNode nextNode = nodeCurrent.NextSibling;		//得到下一节点
                        // Empty groups below are skipped the same way as above.
                        while (nextNode.Attributes["IsGroup"] != null && nextNode.ChildNodes.Count == 0)
                        {
                            if (nextNode.NextSibling != null)
                                nextNode = nextNode.NextSibling;
                            else
                                break;
                        }

                        sValue = nodeCurrent.Attributes["Order"].Value;
                        nodeCurrent.Attributes["Order"].Value = nextNode.Attributes["Order"].Value;
                        nextNode.Attributes["Order"].Value = sValue;
                        // Moves the current node after the next one, swapping the two.
                        nodeCurrent.ParentNode.InsertAfter(nodeCurrent, nextNode);	//将当前节点与下一节点互换
                        if (nextNode.Attributes["IsGroup"] == null)
                            dgdSelected.SelectedIndex += 1;							//当前选择项加1
                        else
                            dgdSelected.SelectedIndex += nextNode.ChildNodes.Count;	//当前选择项加上分组项数
                    }

                    // Checkbox states are written before the rebind resets them from the file.
                    WriteIsFilterToXml(nodeVisible);
                    xmldocUser.Save(UserXmlPath());		//保存此文档
                    XmlNodeList nodeSelectSub = null;
                    if(ddlGroup.SelectedIndex==0)
                    {
                        nodeSelectSub = nodeVisible.ChildNodes;
                    }
                    else if(ddlGroup.SelectedIndex>0)
                    {
                        XmlNode nodeSelect = nodeVisible.SelectSingleNode(ddlGroup.SelectedItem.Value);
                        if (nodeSelect != null)
                        {
                            nodeSelectSub = nodeSelect.ChildNodes;
                        }
                    }
                    BinddgdSelected(nodeSelectSub);							//重新绑定
                }
                catch(Exception ex)
                {
                    CALDETEC.Common.Debug.TraceDebug.nWriteLog( 1,
                         "WriteUpAndDownToXml","将选项下移动",
                        ex.Message);
                }
            }
        }
        #endregion

        #region 分组
        /// <summary>
        /// 绑定客户组
        /// </summary>
        private void BindGroup()
        {
            try
            {
                XmlDocument xmldocUser = new XmlDocument();
                xmldocUser.Load(UserXmlPath());
                // Reloads the group list from the user file; errors are only logged.
                XmlNodeList nodelist = xmldocUser.SelectNodes("//CustomField/Visible/*[@IsGroup='1']");
                BindGroup(nodelist);
            }
            catch(Exception ex)
            {
                CALDETEC.Common.Debug.TraceDebug.nWriteLog( 4,
                    "BindGroup","客户自定义报表字段",
                    ex.Message);
            }
        }
        /// <summary>
        /// 绑定客户组
        /// </summary>
        /// <param name="nodelist"></param>
        public void BindGroup(XmlNodeList nodelist)
        {

            // Each group element becomes a row with Field set to its element name and FieldName
            // set to its Name attribute.
            DataTable tabCheck = new DataTable();
            tabCheck.Columns.Add("Field");                              //字段名称
            tabCheck.Columns.Add("FieldName");                          //字段显示名称
            if (nodelist != null)
            {
                System.Collections.IEnumerator myEnumerator = nodelist.GetEnumerator();
                while (myEnumerator.MoveNext())
                {
                    try
                    {
                        XmlNode nodeCurrent = (XmlNode) myEnumerator.Current;
                        DataRow row = tabCheck.NewRow();
                        row["Field"] = nodeCurrent.Name;
                        row["FieldName"] = nodeCurrent.Attributes["Name"].Value;
                        tabCheck.Rows.Add(row);
                    }
                    catch (Exception ex)
                    {
                        CALDETEC.Common.Debug.TraceDebug.nWriteLog(4,
                                              "BindGroup", "绑定分组的选项",
                                              ex.Message);
                    }
                }
            }
            DataRow rowInit = tabCheck.NewRow();
            rowInit["Field"] = "";
            rowInit["FieldName"] = "- -";
            // The blank entry is inserted at position 0, so index 0 always means all fields and
            // its value is empty.
            tabCheck.Rows.InsertAt(rowInit, 0);

            ddlGroup.DataSource = tabCheck;
            ddlGroup.DataBind();
            // If nothing is selected, or the old index is past the new rows, the all-fields entry
            // is selected.
            if(ddlGroup.SelectedIndex == -1||tabCheck.Rows.Count <= ddlGroup.SelectedIndex)
            {
                ddlGroup.SelectedIndex = 0;
            }
        }
        #endregion
    }
}
