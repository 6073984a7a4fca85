/*
 * Lets a user list, add, rename, delete and reorder field groups kept in a per-user XML file,
 * where groups are the children of CustomField/Visible that carry IsGroup='1'. The public
 * BindGroup(string) must run first: it stores the user ID in txtUserID and ViewState, and every
 * later handler uses that ID to find the file. Each edit reloads the file, changes it, saves it,
 * then rebinds this grid and the grandparent UCCustomField so both show the same groups. Insert
 * and update are two-step: one button sets the mode in txtSaveStatus and Save later reads it.
 */
namespace CALDETEC.Web.StatisticReport.ReportDisplay
{
	using System;
	using System.Collections;
	using System.Data;
	using System.Web;
	using System.Web.UI;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
    using System.Xml;

	/// <summary>
	///		UCRPT_FieldGroup 的摘要说明。
	/// </summary>
    public abstract  class UCRPTFieldGroup : System.Web.UI.UserControl
	{
		/// <summary>
		/// The group name being edited; it is enabled only while an insert or update is pending.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtGroupName;
		/// <summary>
		/// The user ID that names the XML file; Page_Load restores it from ViewState on postback.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtUserID;
        /// <summary>
        /// Handlers read Cells[0] of a row as the group's element name and Cells[1] as its display
        /// name.
        /// </summary>
        protected System.Web.UI.WebControls.DataGrid dgdGroup;
        protected System.Web.UI.HtmlControls.HtmlGenericControl Div1;
		protected System.Web.UI.WebControls.ImageButton ibtDown;
		protected System.Web.UI.WebControls.ImageButton ibtUp;
		protected System.Web.UI.WebControls.ImageButton ibtClose;
		/// <summary>
		/// Holds "insert", "update" or empty; ibtSave_Click reads it to choose what to do, and any
		/// other value saves the file unchanged.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtSaveStatus;
		/// <summary>
		/// Must be a CALDETEC.Web.Include.UCButtonList, because OnInit casts it to that type to
		/// hook its buttons.
		/// </summary>
		protected System.Web.UI.UserControl myUCButtonList;

		/// <summary>
		/// Puts the user ID back into txtUserID from ViewState on postbacks, after BindGroup has
		/// stored it there.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if (IsPostBack && ViewState["UserID"] != null)
				this.txtUserID.Text = (string)ViewState["UserID"];
		}

		#region Web 窗体设计器生成的代码
		protected override void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			base.OnInit(e);


			((CALDETEC.Web.Include.UCButtonList)this.myUCButtonList).ibtInsert.Click += new System.Web.UI.ImageClickEventHandler(this.ibtInsert_Click);
			((CALDETEC.Web.Include.UCButtonList)this.myUCButtonList).ibtSave.Click += new System.Web.UI.ImageClickEventHandler(this.ibtSave_Click);
			((CALDETEC.Web.Include.UCButtonList)this.myUCButtonList).ibtDelete.Click += new System.Web.UI.ImageClickEventHandler(this.ibtDelete_Click);
			((CALDETEC.Web.Include.UCButtonList)this.myUCButtonList).ibtCancel.Click += new System.Web.UI.ImageClickEventHandler(this.ibtCancel_Click);
			((CALDETEC.Web.Include.UCButtonList)this.myUCButtonList).ibtUpdate.Click += new System.Web.UI.ImageClickEventHandler(this.ibtUpdate_Click);
		}

		/// <summary>
		///		设计器支持所需的方法 - 不要使用代码编辑器修改
		///		此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.dgdGroup.SelectedIndexChanged += new System.EventHandler(this.dgdGroup_SelectedIndexChanged);
			this.ibtUp.Click += new System.Web.UI.ImageClickEventHandler(this.ibtUp_Click);
			this.ibtDown.Click += new System.Web.UI.ImageClickEventHandler(this.ibtDown_Click);
			this.ibtClose.Click += new System.Web.UI.ImageClickEventHandler(this.ibtClose_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion
        /// <summary>
        /// 绑定分组
        /// </summary>
        /// <param name="sUserID"></param>
        public void BindGroup(string sUserID)
        {
            // Any failure, such as a missing file or an invalid path, is written to the log and
            // the grid keeps its previous contents.
            try
            {
                XmlDocument objXx = new XmlDocument();	
                // With no resolver, loading does not fetch external resources such as DTDs.
                objXx.XmlResolver = null;
                 this.txtUserID.Text=sUserID;
                // Stored in ViewState so the ID survives postbacks, where Page_Load copies it back
                // into the text box.
                ViewState["UserID"] = sUserID;
                objXx.Load(this.UserXmlPath());
                // Picks every direct child of Visible marked IsGroup='1', in document order, which
                // sets the row order of the grid.
                XmlNodeList objGNodeL = objXx.SelectNodes("//CustomField/Visible/*[@IsGroup='1']");
                this.BindGroup(objGNodeL);   
            }
            catch (Exception ex)
            {
                Common.Debug.TraceDebug.nWriteLog(4, "BindGroup", "客户自定义报表字段分组", ex.Message);   
            }
        }
        private string UserXmlPath()
        {
            // Builds the file path as <user ID>.xml two folders above this control and makes sure
            // it stays inside that folder. For example, an ID of "..\x" resolves outside the base,
            // and an ArgumentException is thrown.
            string strBase = System.IO.Path.GetFullPath(Server.MapPath("../../"));
            if (!strBase.EndsWith(System.IO.Path.DirectorySeparatorChar.ToString()))
                strBase += System.IO.Path.DirectorySeparatorChar;
            string strPath = System.IO.Path.GetFullPath(System.IO.Path.Combine(strBase, this.txtUserID.Text + ".xml"));
            if (!strPath.StartsWith(strBase, StringComparison.OrdinalIgnoreCase))
                throw new ArgumentException("用户文件路径无效");
            return strPath;
        }
        #region  绑定分组
          /// <summary>
          /// Turns the group nodes into a two-column table, using the element name as Field and the
          /// Name attribute as FieldName, and binds it to the grid. A null or empty list binds an
          /// empty table.
          /// </summary>
          private void BindGroup(XmlNodeList nodeGroup )
        {
            DataTable dtbGroup = new DataTable();
            dtbGroup.Columns.Add("Field");
            dtbGroup.Columns.Add("FieldName"); 
            if (nodeGroup != null && nodeGroup.Count > 0)
            {
                IEnumerator objE = nodeGroup.GetEnumerator();
                while (objE.MoveNext())
                {
                    XmlNode objNode = (XmlNode)objE.Current;
                    DataRow drw = dtbGroup.NewRow();
                    drw["Field"] = objNode.Name.ToString();
                    drw["FieldName"] = objNode.Attributes["Name"].Value;
                    dtbGroup.Rows.Add(drw);
                }
            }
            this.dgdGroup.DataSource = dtbGroup;
            this.dgdGroup.DataBind();     
            // With no rows the name box is cleared. A missing or out-of-range selection is reset
            // to row 0, so 2 rows with SelectedIndex 2 gives 0, and its name is shown read-only. A
            // selection still in range is kept and the name box is left as it was.
            if(this.dgdGroup.Items.Count==0)
                this.txtGroupName.Text = "";
            else if (this.dgdGroup.SelectedIndex == -1 ||  (dtbGroup.Rows.Count) <= this.dgdGroup.SelectedIndex)
            {
                this.dgdGroup.SelectedIndex=0;
                this.txtGroupName.Text=this.dgdGroup.SelectedItem.Cells[1].Text;
                this.txtGroupName.Enabled=false;
            }
        }
        #endregion
        #region  插入分组
        /// <summary>
        /// Clears and unlocks the name box and sets the mode so the next Save appends a new group.
        /// </summary>
        private void ibtInsert_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            this.txtGroupName.Text = "";
            this.txtSaveStatus.Text = "insert";
            this.txtGroupName.Enabled = true;
        }
        #endregion
        #region  保存分组
        private void ibtSave_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
           
            try
            {
                XmlDocument objXx = new XmlDocument();
                objXx.XmlResolver = null;
                objXx.Load(this.UserXmlPath());
                XmlNode objRootNode = objXx.SelectSingleNode("//CustomField/Visible");
                XmlElement objElement;
                XmlNode objUpdateNode;
                if (this.txtSaveStatus.Text == "insert")
                {
                    // The new number starts at the child count and is raised above the highest
                    // numeric Order. For example, two children with Orders 0 and 5 give 6, and the
                    // loop below moves it further on while a Group6 element already exists.
                    int intNo = objRootNode.ChildNodes.Count;
                    foreach (XmlNode objChild in objRootNode.ChildNodes)
                    {
                        if (objChild.Attributes != null && objChild.Attributes["Order"] != null)
                        {
                            int intOrder;
                            if (int.TryParse(objChild.Attributes["Order"].Value, out intOrder) && intOrder >= intNo)
                                intNo = intOrder + 1;
                        }
                    }
                    while (objRootNode.SelectSingleNode("Group" + intNo) != null)
                        intNo++;
                    // The new element is named Group<n>, and the same n is used as its Order.
                    objElement = objXx.CreateElement("Group" + intNo);
                    objElement.SetAttribute("Name", txtGroupName.Text);
                    objElement.SetAttribute("IsGroup", "1");
                    objElement.SetAttribute("Order", intNo.ToString());
                    objRootNode.AppendChild(objElement);
                  
                }
                else if (this.txtSaveStatus.Text == "update")
                {
                    // Finds the selected group under Visible by the element name in Cells[0] and
                    // renames it; this needs a selected row.
                    objUpdateNode = objRootNode.SelectSingleNode(this.dgdGroup.SelectedItem.Cells[0].Text);
                    objUpdateNode.Attributes["Name"].Value = this.txtGroupName.Text;
                }
               
                objXx.Save(Server.MapPath("../../" + this.txtUserID.Text + ".xml"));
                // Rebinds from the file just saved, then locks the name box and refreshes the
                // grandparent's group table from the changed document.
                this.BindGroup (this.txtUserID.Text);
                this.txtGroupName.Enabled = false;                
                XmlNodeList objGNodeL = objXx.SelectNodes("//CustomField/Visible/*[@IsGroup='1']");
                ((UCCustomField)this.Parent.Parent).BindGroup(objGNodeL);   //绑定相应的Table属性
            }
            catch (Exception ex)
            {
                Common.Debug.TraceDebug.nWriteLog(4, "BindGroup", "客户自定义报表字段分组", ex.Message);
            }

        }
        #endregion
        #region 删除分组
        /// <summary>
        /// Removes the selected group and moves the fields it held into CustomField/InVisible, so
        /// they become unused fields again.
        /// </summary>
        private void ibtDelete_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
          
            try
            {
                XmlDocument objXx = new XmlDocument();
                objXx.XmlResolver = null;
                objXx.Load(this.UserXmlPath());
                XmlNode objRootNode = objXx.SelectSingleNode("//CustomField/Visible");
                XmlNode objDeleteNode= objRootNode.SelectSingleNode(this.dgdGroup.SelectedItem.Cells[0].Text);

                // The inner XML is read before the node is removed and then appended as text to
                // InVisible's InnerXml.
                string strTemp = objDeleteNode.InnerXml;
                objRootNode.RemoveChild(objDeleteNode);

                XmlNode objinVisableNode = objXx.SelectSingleNode("//CustomField/InVisible");
                objinVisableNode.InnerXml += strTemp;    //删除分组 将其中包含的字段全部加入到未使用字段中  

                objXx.Save(Server.MapPath("../../" + this.txtUserID.Text + ".xml"));
                XmlNodeList objGNodeL = objXx.SelectNodes("//CustomField/Visible/*[@IsGroup='1']");
                // Refreshes this grid, the parent control's group table and its unused-field list
                // from the changed document.
                this.BindGroup(objGNodeL);        //绑定当前自定义分组列表
                this.txtGroupName.Enabled = false;
                ((UCCustomField)this.Parent.Parent).BindGroup(objGNodeL);   //绑定相应的Table属性
                ((UCCustomField)this.Parent.Parent).Bindlst(objinVisableNode.ChildNodes);   //绑定未使用字段
            }
            catch (Exception ex)
            {
                Common.Debug.TraceDebug.nWriteLog(4, "BindGroup", "客户自定义报表字段分组", ex.Message);
            }
        }
        #endregion
        #region   修改分组
        /// <summary>
        /// Unlocks the selected group's name for editing; the rename happens only when Save is
        /// clicked.
        /// </summary>
        private void ibtUpdate_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            this.txtSaveStatus.Text = "update";
            this.txtGroupName.Enabled = true;
        }
        #endregion
        /// <summary>
        /// Leaves edit mode by locking the name box and clearing the mode, so a later Save makes no
        /// change.
        /// </summary>
        private void ibtCancel_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            this.txtGroupName.Enabled = false;
            this.txtSaveStatus.Text = "";
        }
        #region  选择分组
        /// <summary>
        /// Shows the newly selected row's display name in the name box.
        /// </summary>
        private void dgdGroup_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.txtGroupName.Text = this.dgdGroup.SelectedItem.Cells[1].Text; 
        }
        #endregion
        #region  关闭编辑分组窗口
        /// <summary>
        /// Hides the containing control and shows tableCustome in the grandparent; any exception
        /// while finding or showing that table is ignored.
        /// </summary>
        private void ibtClose_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            this.Parent.Visible = false;
            try
            {
                ((HtmlTable)this.Parent.Parent.FindControl("tableCustome")).Visible = true;
            }
            catch
            {
            }
        }
#endregion
        #region  分组上升
        /// <summary>
        /// Moves the selected group one place up. It swaps its Order value with the group above it
        /// and moves its element before that group, so both the file order and Order match the
        /// grid.
        /// </summary>
        private void ibtUp_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            try
            {
                XmlDocument objXx = new XmlDocument();
                objXx.XmlResolver = null;
                objXx.Load(this.UserXmlPath());
                XmlNode objUpNode = objXx.SelectSingleNode("//CustomField/Visible/" + this.dgdGroup.SelectedItem.Cells[0].Text);
                int index = this.dgdGroup.SelectedIndex;
                // The first row cannot move up, so the handler returns without saving.
                if (index <= 0) return;
                index--;
                XmlNode objDownNode = objXx.SelectSingleNode("//CustomField/Visible/" + this.dgdGroup.Items[index].Cells[0].Text);
                if (objUpNode != null && objDownNode != null)
                {
                    XmlNode objParent = objUpNode.ParentNode;
                    string strOrder = objUpNode.Attributes["Order"].Value;
                    objUpNode.Attributes["Order"].Value = objDownNode.Attributes["Order"].Value;
                    objDownNode.Attributes["Order"].Value = strOrder;
                    objParent.InsertBefore(objUpNode, objDownNode);
                   
                    objXx.Save(Server.MapPath("../../" + this.txtUserID.Text + ".xml"));
                }
                // The selection follows the moved group. BindGroup keeps it because it is still in
                // range.
                this.dgdGroup.SelectedIndex = index;
                XmlNodeList objGNodeL = objXx.SelectNodes("//CustomField/Visible/*[@IsGroup='1']");
                this.BindGroup(objGNodeL);
                ((UCCustomField)this.Parent.Parent).BindGroup(objGNodeL);
               
            }
            catch (Exception ex)
            {
                Common.Debug.TraceDebug.nWriteLog(4, "ibtUp_Click", "客户自定义报表字段分组(Up)", ex.Message);   
            }

        }
        #endregion
        #region   分组下降
        /// <summary>
        /// Moves the selected group one place down, mirroring ibtUp_Click. It swaps Order with the
        /// next group and places its element after that group.
        /// </summary>
        private void ibtDown_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            try
            {
                XmlDocument objXx = new XmlDocument();
                objXx.XmlResolver = null;
                objXx.Load(this.UserXmlPath());
                XmlNode objDownNode = objXx.SelectSingleNode("//CustomField/Visible/" + this.dgdGroup.SelectedItem.Cells[0].Text);
                int index = this.dgdGroup.SelectedIndex;
                // The last row cannot move down, so the handler returns without saving.
                if (index >= this.dgdGroup.Items.Count - 1) return;
                index++;
                XmlNode objUpNode = objXx.SelectSingleNode("//CustomField/Visible/" + this.dgdGroup.Items[index].Cells[0].Text);
                if (objUpNode != null && objDownNode != null)
                {
                    XmlNode objParent = objDownNode.ParentNode;
                    string strOrder = objDownNode.Attributes["Order"].Value;
                    objDownNode.Attributes["Order"].Value = objUpNode.Attributes["Order"].Value;
                    objUpNode.Attributes["Order"].Value = strOrder;
                    objParent.InsertAfter(objDownNode, objUpNode);
                    objXx.Save(Server.MapPath("../../" + this.txtUserID.Text + ".xml"));
                }
                this.dgdGroup.SelectedIndex = index;
                XmlNodeList objGNodeL = objXx.SelectNodes("//CustomField/Visible/*[@IsGroup='1']");
                this.BindGroup(objGNodeL);
                ((UCCustomField)this.Parent.Parent).BindGroup(objGNodeL);
            }
            catch (Exception ex)
            {
                Common.Debug.TraceDebug.nWriteLog(4, "ibtDown_Click","客户自定义报表字段分组(Down)", ex.Message);   

            }
        }
        #endregion



    }
}
