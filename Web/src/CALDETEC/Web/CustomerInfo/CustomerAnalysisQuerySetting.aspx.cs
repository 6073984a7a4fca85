/*
 * Lets a user keep customer analysis groups: a paged grid of groups, a details panel, and a picker
 * that moves analysis items between an available list (lstSelect) and a selected grid
 * (dgdSelected). The picker's working state lives in a per-user XML file at "../{userID}.xml": an
 * AnalysisGroup root with an In element for chosen items and an Out element for available ones.
 * LoadXmlData rebuilds In from the database, ShowSystemAnalysisItem adds the chosen system group's
 * items to Out, and the arrow buttons move AnalysisItem elements between In and Out and then
 * rebind. The Insert and Update buttons unlock the panel and put "Insert" or "Update" in
 * txtSaveStatus, which ButtonSave reads to pick the business call. Each XML step loads the file
 * first, so the file must already exist.
 */
namespace CALDETEC.Web.CustomerInfo
{
	/// <summary>
	/// Web Page Class Generate by VS.NET
	/// </summary>
	public class CustomerAnalysisQuerySetting : CALDETEC.Web.PageBase
	{
		protected System.Web.UI.WebControls.DataGrid dgdAnalysisGroup;
		protected System.Web.UI.WebControls.TextBox txtCreateDate;
		protected System.Web.UI.WebControls.TextBox txtDescription;
		protected System.Web.UI.WebControls.TextBox txtOrder;
		protected System.Web.UI.WebControls.DropDownList ddlSystemGroup;
		protected System.Web.UI.WebControls.ImageButton ibtnLeft;
		protected System.Web.UI.WebControls.ImageButton ibtnLeftAll;
		protected System.Web.UI.WebControls.ImageButton ibtnRightAll;
		protected System.Web.UI.WebControls.ImageButton ibtnRight;
		protected System.Web.UI.WebControls.ListBox lstSelect;
		protected System.Web.UI.WebControls.DataGrid dgdSelected;
		protected System.Web.UI.WebControls.CheckBox chkDisplayFlag;
		protected System.Web.UI.WebControls.TextBox txtAnalysisGroupName;
		/// <summary>
		/// Its Visible flag works as the edit-mode switch: dgdSelected_ItemDataBound enables each
		/// row's drop-down only while it is true.
		/// </summary>
		protected System.Web.UI.HtmlControls.HtmlTable tabHidden;
		protected System.Web.UI.WebControls.Panel pnlAnalysisGroup;
		/// <summary>
		/// Holds "Insert" or "Update", set by the button handlers and read by ButtonSave; any other
		/// value means nothing is saved.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtSaveStatus;
		protected System.Web.UI.UserControl myUCButtonList;
		protected System.Web.UI.HtmlControls.HtmlGenericControl Div1;
		protected System.Web.UI.WebControls.HyperLink hlkQuery;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// Postbacks rely on view state, and the save, delete and paging handlers call PageInit
			// themselves.
			if(!IsPostBack )
				this.PageInit();
		}

		#region Web Form Designer generated code
		protected override void OnInit(System.EventArgs e)
		{
			//
			// CODEGEN: This call is required by the ASP.NET Web Form Designer.
			//
			InitializeComponent();
			base.OnInit(e);

			//权限验证方法
			this.CALDETEC_PageInit(this);

			//
			//UCButtonList生成代码
			//
			((CALDETEC.Web.Include.UCButtonList)this.myUCButtonList).ibtInsert.Click	+=new System.Web.UI.ImageClickEventHandler(this.ibtInsert_Click);
			((CALDETEC.Web.Include.UCButtonList)this.myUCButtonList).ibtDelete.Click	+=new System.Web.UI.ImageClickEventHandler(this.ibtDelete_Click);
			((CALDETEC.Web.Include.UCButtonList)this.myUCButtonList).ibtCancel.Click	+=new System.Web.UI.ImageClickEventHandler(this.ibtCancel_Click);
			((CALDETEC.Web.Include.UCButtonList)this.myUCButtonList).ibtUpdate.Click	+=new System.Web.UI.ImageClickEventHandler(this.ibtUpdate_Click);
			((CALDETEC.Web.Include.UCButtonList)this.myUCButtonList).ibtSave.Click	+=new System.Web.UI.ImageClickEventHandler(this.ibtSave_Click);


			// Runs for each bound row of dgdSelected to set the enabled state and saved condition
			// of its drop-down.
			this.dgdSelected.ItemDataBound	+=new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgdSelected_ItemDataBound);
		}
		
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.chkDisplayFlag.CheckedChanged += new System.EventHandler(this.chkDisplayFlag_CheckedChanged);
			this.dgdAnalysisGroup.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgdAnalysisGroup_PageIndexChanged);
			this.dgdAnalysisGroup.SelectedIndexChanged += new System.EventHandler(this.dgdAnalysisGroup_SelectedIndexChanged);
			this.ddlSystemGroup.SelectedIndexChanged += new System.EventHandler(this.ddlSystemGroup_SelectedIndexChanged);
			this.ibtnLeft.Click += new System.Web.UI.ImageClickEventHandler(this.ibtnLeft_Click);
			this.ibtnLeftAll.Click += new System.Web.UI.ImageClickEventHandler(this.ibtnLeftAll_Click);
			this.ibtnRightAll.Click += new System.Web.UI.ImageClickEventHandler(this.ibtnRightAll_Click);
			this.ibtnRight.Click += new System.Web.UI.ImageClickEventHandler(this.ibtnRight_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion
		#region 初始化
		/// <summary>
		/// Order matters: the group grid must be bound before ShowAnalysisGroup reads its
		/// SelectedItem, and the XML In element must be rebuilt before ShowSystemAnalysisItem,
		/// which leaves items already in In out of the available list.
		/// </summary>
		private void PageInit()
		{
			//第一次进入的时候条用方法

			this.BindAnalysisGroup();
			this.ShowAnalysisGroup();
			this.LockmyUC(this.pnlAnalysisGroup, false);
			this.BindSystemAnalysisGroup();
			this.ShowSystemAnalysisItem();	
			
			
		}

		#endregion

		#region 自定义过程--显示
		/// <summary>
		/// 绑定客户分析组
		/// </summary>
		private void BindAnalysisGroup()
		{
			
			int nUserID = nGetUserID();
			// nType is passed as 2, or as 4 when chkDisplayFlag is checked, to choose which groups
			// rGetCustomerAnalysisGroup returns.
			int nType = 2;
			if(this.chkDisplayFlag.Checked == true)
				nType = 4;
			System.Data.DataTable dtbDgd = new CALDETEC.DataAccess.CustomerAnalysisGroupDB().rGetCustomerAnalysisGroup(nUserID,nType);
			
			//
			//处理当前页超过最大页的情况，如果当前页为最后一页，记录删除已尽，则返回第一页。用于分页显示，可重复使用。
			//
			int nSumPage;
			int nSumRow = dtbDgd.Rows.Count;
			int nPageSize =this.dgdAnalysisGroup.PageSize; 

			// Ceiling division, e.g. 23 rows at page size 10 gives 23%10=3, so 3 pages; 20 rows
			// gives 2; 0 rows gives 0, so the index below resets to 0.
			if(nSumRow%nPageSize <= 0 )
				nSumPage = nSumRow/nPageSize; 
			else 		
				nSumPage = nSumRow/nPageSize + 1;
			// Example: CurrentPageIndex 2 with 20 rows means 2 pages, and 2 <= 2 resets it to 0.
			if(nSumPage <= this.dgdAnalysisGroup.CurrentPageIndex || this.dgdAnalysisGroup.CurrentPageIndex < 0)
				this.dgdAnalysisGroup.CurrentPageIndex = 0;

			// SelectedIndex is checked against the rows remaining from the start of the current
			// page.
			if(this.dgdAnalysisGroup.SelectedIndex == -1 || this.dgdAnalysisGroup.SelectedIndex >= nSumRow - this.dgdAnalysisGroup.CurrentPageIndex * nPageSize)
				this.dgdAnalysisGroup.SelectedIndex = 0;
			// Example for the SelectedIndex check: 23 rows on page index 2 at size 10 leaves
			// 23-20=3 rows, so a SelectedIndex of 5 falls back to 0.
			this.dgdAnalysisGroup.DataSource = dtbDgd;
			this.dgdAnalysisGroup.DataBind();
		}
	
		/// <summary>
		/// 显示客户分析组
		/// </summary>
		private void ShowAnalysisGroup()
		{
			// nID stays 0 if there is no selected row or the cell is not a number; the fields then
			// keep their previous values.
			int nID = 0;
			try
			{
				nID = int.Parse(this.dgdAnalysisGroup.SelectedItem.Cells[0].Text);
			}
			catch{}
			

			if(nID > 0)
			{
				CALDETEC.Common.Data.CustomerAnalysisGroupDetail item = new CALDETEC.DataAccess.CustomerAnalysisGroupDB().GetCustomerAnalysisGroupInfo(nID);
				if(item != null)
				{
					this.txtAnalysisGroupName.Text = item.sAnalysisGroupName;
					this.txtCreateDate.Text = item.dtCreateDate.ToShortDateString();
					this.txtDescription.Text = item.sDescription;
					this.txtOrder.Text = item.nOrder.ToString();
					this.tabHidden.Visible = false;
					// The button list's state depends on whether the group's nType is 1.
					if(item.nType == 1)
						((CALDETEC.Web.Include.UCButtonList)this.myUCButtonList).ibtListInsert();
					else
						((CALDETEC.Web.Include.UCButtonList)this.myUCButtonList).ibtListRefresh();
				}
			}
			// Runs even when nID is 0, which resets the XML file to an empty In.
			this.LoadXmlData();
			ShowAnalysisItem();
		}
		/// <summary>
		/// 根据选中的项，把XML数据冲掉最初状态，添加相应数据内容
		/// </summary>
		private void LoadXmlData()
		{		
			// Cells[0] holds the group ID and Cells[1] its type; both keep their defaults if
			// parsing fails.
			int nID = 0;
			int nType = 2;
			try
			{

				nID = int.Parse(this.dgdAnalysisGroup.SelectedItem.Cells[0].Text);
				nType = int.Parse(this.dgdAnalysisGroup.SelectedItem.Cells[1].Text);
			}
			catch{}
			
			System.Data.DataTable dtbAnalysisItem = new System.Data.DataTable();
			dtbAnalysisItem = new CALDETEC.DataAccess.CustomerAnalysisItemDB().rGetCustomerAnalysisItemInfo(nID);
			System.Xml.XmlDocument xmlDocument=new System.Xml.XmlDocument();
			// The file is loaded only to get a document and then cleared, so its old contents are
			// discarded; it must still exist and parse.
			xmlDocument.Load(Server.MapPath("../" + this.nGetUserID() + ".xml"));
			xmlDocument.RemoveAll();
			System.Xml.XmlElement root;
			root=xmlDocument.CreateElement("AnalysisGroup");
			xmlDocument.AppendChild(root);
			System.Xml.XmlElement xmlInNode;		//In Node
			// Builds <AnalysisGroup><In GroupID=..>items</In><Out GroupID=../></AnalysisGroup>;
			// Out starts empty and ShowSystemAnalysisItem fills it.
			xmlInNode=xmlDocument.CreateElement("In");
			xmlInNode.SetAttribute("GroupID",nID.ToString());
			root.AppendChild(xmlInNode);
			System.Xml.XmlElement xmlOutNode;		//Out Node
			xmlOutNode=xmlDocument.CreateElement("Out");
			xmlOutNode.SetAttribute("GroupID",nID.ToString());
			root.AppendChild(xmlOutNode);
			for(int i=0;i < dtbAnalysisItem.Rows.Count;i++)
			{
				System.Data.DataRow dr = dtbAnalysisItem.Rows[i];
				System.Xml.XmlElement xmlItemNode;
				xmlItemNode=xmlDocument.CreateElement("AnalysisItem");
				// These three attribute names are read back by BinddgdSelected and the move
				// handlers.
				xmlItemNode.SetAttribute("ID",dr["SystemAnalysisItemID"].ToString());
				xmlItemNode.SetAttribute("Name",dr["FieldCHNName"].ToString());
				xmlItemNode.SetAttribute("MatchingCondition",dr["MatchingCondition"].ToString());
				xmlInNode.AppendChild(xmlItemNode);
			}
			xmlDocument.Save(Server.MapPath("../" + this.nGetUserID() + ".xml"));
			
		}
		private void ShowAnalysisItem()
		{ 
			System.Xml.XmlDocument xmlDocument=new System.Xml.XmlDocument();
			xmlDocument.Load(Server.MapPath("../" + this.nGetUserID() + ".xml"));
			// If the In element is missing, dgdSelected is not rebound and keeps its old rows.
			System.Xml.XmlNode xmlInNode=xmlDocument.SelectSingleNode("AnalysisGroup/In");
			if(xmlInNode != null)
				BinddgdSelected(xmlInNode.ChildNodes);
		}
		private void BinddgdSelected(System.Xml.XmlNodeList nodelist)
		{
			System.Data.DataTable dtbSelectedItem = new System.Data.DataTable();
			// Other methods read Cells[0] of each grid row as the item ID and Cells[3] as the
			// condition to preselect in the "ddl" drop-down in Cells[2], so these depend on the
			// grid's column layout.
			dtbSelectedItem.Columns.Add("SystemAnalysisItemID");
			dtbSelectedItem.Columns.Add("FieldCHNName");
			dtbSelectedItem.Columns.Add("MatchingCondition");

			foreach(System.Xml.XmlNode xmlChildNode in nodelist)
			{
				System.Data.DataRow dr;
				dr = dtbSelectedItem.NewRow();
				// An AnalysisItem element missing any of the three attributes raises a
				// NullReferenceException here.
				dr["SystemAnalysisItemID"] = xmlChildNode.Attributes["ID"].Value;
				dr["FieldCHNName"]  = xmlChildNode.Attributes["Name"].Value;
				dr["MatchingCondition"] = xmlChildNode.Attributes["MatchingCondition"].Value;
				dtbSelectedItem.Rows.Add(dr);
			}
			this.dgdSelected.DataSource = dtbSelectedItem;
			this.dgdSelected.DataBind();
		}
		/// <summary>
		/// 绑定数据到系统分析组
		/// </summary>
		private void BindSystemAnalysisGroup()
		{			

			// The drop-down's item values are parsed as integers by ShowSystemAnalysisItem.
			System.Data.DataTable dtbGroup = new CALDETEC.DataAccess.CustomerAnalysisItemDB().rGetCustomerAnalysisKind();
			this.ddlSystemGroup.DataSource = dtbGroup;
			this.ddlSystemGroup.DataBind();
		}
		/// <summary>
		/// 显示客系统分析组下拉选中的项
		/// </summary>
		private void ShowSystemAnalysisItem()
		{
			
			int nID = 0;
			try
			{
				// nID stays 0 when nothing is selected or the value is not an integer.
				nID = int.Parse(this.ddlSystemGroup.SelectedItem.Value);
			}
			catch{}
			
			System.Data.DataTable dtbItem = new CALDETEC.DataAccess.CustomerAnalysisItemDB().rGetCustomerSystemAnalysisItemInfo(nID);
			System.Xml.XmlDocument xmlDocument=new System.Xml.XmlDocument();
			xmlDocument.Load(Server.MapPath("../" + nGetUserID() + ".xml"));
			System.Xml.XmlNode xmlOutNode=xmlDocument.SelectSingleNode("AnalysisGroup/Out");
			// Returns before rebinding, so lstSelect keeps its previous items when there is no Out
			// element.
			if(xmlOutNode == null)return;
			for(int i=0;i<dtbItem.Rows.Count;i++)
			{
				System.Data.DataRow dr = dtbItem.Rows[i];
				// Items already in In are marked deleted in the table, so they are not offered
				// again; the others go into Out with the default condition "=".
				System.Xml.XmlNode node = xmlDocument.SelectSingleNode("AnalysisGroup/In/AnalysisItem[@ID=\"" + dr["SystemAnalysisItemID"].ToString() + "\"]");
				if(node == null)
				{
					System.Xml.XmlElement xmlItemNode;
					xmlItemNode=xmlDocument.CreateElement("AnalysisItem");
					xmlItemNode.SetAttribute("ID",dr["SystemAnalysisItemID"].ToString());
					xmlItemNode.SetAttribute("Name",dr["FieldCHNName"].ToString());
					xmlItemNode.SetAttribute("MatchingCondition",System.Convert.ToString("="));
					xmlOutNode.AppendChild(xmlItemNode);
				}
				else
					dr.Delete();
			}
			// Committing the deletes drops those rows, so lstSelect lists only items not yet
			// chosen.
			dtbItem.AcceptChanges ();
			xmlDocument.Save(Server.MapPath("../" + nGetUserID() + ".xml"));
			this.lstSelect.DataSource = dtbItem;
			this.lstSelect.DataBind();
			
		}
		#endregion 自定义过程--显示

		#region 自定义过程--实现锁定

		/// <summary>
		/// 批量解锁控件
		/// </summary>
		/// <param name="pnl">包含要解锁控件的控件</param>
		/// <param name="bEnabled">0/1,1为解锁状态，0为锁定状态</param>
		private void LockmyUC(System.Web.UI.WebControls.Panel pnl,bool bEnabled)
		{
			// Only direct children of the panel are changed, and types are matched by exact name,
			// so nested controls and subclasses are skipped.
			foreach(System.Web.UI.Control obj in pnl.Controls)
			{
				string sTypeName = obj.GetType().Name;
				if(sTypeName == "TextBox"){((System.Web.UI.WebControls.TextBox)obj).Enabled = bEnabled;continue;}
				if(sTypeName == "RadioButtonList"){((System.Web.UI.WebControls.RadioButtonList)obj).Enabled = bEnabled;continue;}
				if(sTypeName == "DropDownList"){((System.Web.UI.WebControls.DropDownList)obj).Enabled = bEnabled;continue;}
				
			}
		}
		private void LockmyDgd(bool bEnabled)
		{
			// Each row must have a "ddl" control in Cells[2], or the cast result is null and this
			// throws.
			for(int i =0;i<this.dgdSelected.Items.Count;i++)
				((System.Web.UI.WebControls.DropDownList)this.dgdSelected.Items[i].Cells[2].FindControl("ddl")).Enabled = bEnabled;
		}
		#endregion

		#region 自定义过程--清空

		/// <summary>
		/// 批量清空TextBox数据
		/// </summary>
		/// <param name="pnl">包含要解锁控件的控件</param>
		private void unClearUC(System.Web.UI.WebControls.Panel pnl)
		{
			// Blanks only TextBoxes that are direct children of the panel.
			foreach(System.Web.UI.Control obj in pnl.Controls)
				if(obj.GetType().Name == "TextBox")((System.Web.UI.WebControls.TextBox)obj).Text = "";
		}
		#endregion

		#region 按钮事件
		/// <summary>
		/// Starts a new group: unlocks and clears the panel, empties In, and rebuilds the available
		/// list so every item of the chosen system group can be picked.
		/// </summary>
		private void ibtInsert_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			this.LockmyUC(pnlAnalysisGroup,true);//解锁主信息
			//清空操作
			this.unClearUC(this.pnlAnalysisGroup);
			System.Xml.XmlDocument xmlDocument=new System.Xml.XmlDocument();
			xmlDocument.Load(Server.MapPath("../" + this.nGetUserID() + ".xml"));
			System.Xml.XmlNode xmlNodeIn = xmlDocument.SelectSingleNode("AnalysisGroup/In");			//初始化Xml内容
			// RemoveAll on an element also drops its GroupID attribute, not only its child items.
			if(xmlNodeIn != null)
				xmlNodeIn.RemoveAll();
			xmlDocument.Save(Server.MapPath("../" + this.nGetUserID() + ".xml"));
			this.dgdSelected.DataSource = null;
			this.dgdSelected.DataBind();
			this.BindSystemAnalysisGroup();			//刷新系统分析组数据绑定
			this.ShowSystemAnalysisItem();			//刷新系统分析组显示
			this.txtSaveStatus.Text = "Insert";		//隐含框显示状态
			this.tabHidden.Visible = true;
		}

		private void ibtSave_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// PageInit runs whether or not ButtonSave saved anything, so the grid is reloaded and
			// the panel locked again.
			this.ButtonSave();
			this.PageInit();
		}

		private void ibtUpdate_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Rebuilds the XML from the database for the selected group, which discards any
			// unsaved picker moves, before unlocking.
			this.LoadXmlData();
			ShowAnalysisItem();
			this.BindSystemAnalysisGroup();			//刷新系统分析组数据绑定
			this.ShowSystemAnalysisItem();			//刷新系统分析组显示
			LockmyUC(pnlAnalysisGroup,true);
			this.tabHidden.Visible = true;
			// Needed because ShowAnalysisItem rebound the grid while tabHidden was still hidden,
			// which left each drop-down disabled.
			this.LockmyDgd(true);
			this.txtSaveStatus.Text = "Update";

		}

		private void ibtCancel_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Only relocks the controls; the fields and XML file keep their edits until the next
			// reload.
			LockmyUC(pnlAnalysisGroup,false);
			this.tabHidden.Visible = false;
			this.LockmyDgd(false);
		}

		private void ibtDelete_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			int nID = 0;
			try
			{
				nID = int.Parse(this.dgdAnalysisGroup.SelectedItem.Cells[0].Text);
			}
			catch{}
			// Deletes only when a positive ID was parsed; PageInit then lets BindAnalysisGroup
			// pull the page index back if the last page emptied.
			if(nID > 0)
				new CALDETEC.DataAccess.CustomerAnalysisGroupDB().nDeleteCustomerAnalysisGroup(nID);
			this.PageInit();
		}
	
		#endregion

		#region datagrid comboBox 数据绑定
		protected void dgdSelected_ItemDataBound(object source, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			// Header, footer, pager and edit rows are skipped, so only data rows are touched.
			if (e.Item.ItemType  == System.Web.UI.WebControls.ListItemType.Item || e.Item.ItemType==System.Web.UI.WebControls.ListItemType.AlternatingItem || e.Item.ItemType==System.Web.UI.WebControls.ListItemType.SelectedItem)
			{
				((System.Web.UI.WebControls.DropDownList)e.Item.Cells[2].FindControl("ddl")).Enabled = this.tabHidden.Visible;
				// FindByValue returns null when the stored condition is not among the drop-down's
				// items; the exception is swallowed and the default selection stays.
				try
				{
					((System.Web.UI.WebControls.DropDownList)e.Item.Cells[2].FindControl("ddl")).Items.FindByValue(e.Item.Cells[3].Text).Selected = true;
				}
				catch{}
				
			}
					
		}
		#endregion
		#region 组合查询
		/// <summary>
		/// 分析右边列表框内容改变时执行。
		/// </summary>
		private void ddlSystemGroup_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Rebuilds the available list for the newly chosen system group.
			ShowSystemAnalysisItem();	
		}

		/// <summary>
		/// Moves list entries, the selected ones or all when bToall is true, from Out to In and
		/// rebinds the grid from In.
		/// </summary>
		private void RightToLeft(bool bToall)
		{
			System.Xml.XmlDocument xmlDocument=new System.Xml.XmlDocument();
			xmlDocument.Load(Server.MapPath("../" + this.nGetUserID() + ".xml"));
			System.Xml.XmlNode root=xmlDocument.SelectSingleNode("AnalysisGroup");
			System.Xml.XmlNode xmlNodeIn = root.SelectSingleNode("In");						//已选结果
			//遍历左边，选择从右边到左边的选项
			for(int i=this.lstSelect.Items.Count-1;i>=0;i--)
			{
				// The loop runs backwards so RemoveAt(i) does not shift entries not yet visited.
				if(this.lstSelect.Items[i].Selected || bToall)
				{
					System.Xml.XmlNode xmlNodeOutItem=root.SelectSingleNode("Out/AnalysisItem[@ID='" + this.lstSelect.Items[i].Value + "']");
					if(xmlNodeOutItem != null)
					{
						// The clone is added to In before the original is removed from Out.
						System.Xml.XmlNode xmlnodeNew = xmlNodeOutItem.CloneNode(true);
						xmlNodeIn.AppendChild(xmlnodeNew);
						xmlNodeOutItem.ParentNode.RemoveChild(xmlNodeOutItem);
					}
					// The entry leaves the list even when no matching Out element was found.
					this.lstSelect.Items.RemoveAt(i);
				}
			}
			xmlDocument.Save(Server.MapPath("../" + this.nGetUserID() + ".xml"));
			System.Xml.XmlNodeList nodelist = xmlNodeIn.ChildNodes;
			this.BinddgdSelected(nodelist);
		}
		/// <summary>
		/// Moves the grid's selected item from In back to Out. A missing selection or item throws
		/// before Save, so the file stays unchanged and the error is only logged.
		/// </summary>
		private void ibtnRight_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			System.Xml.XmlDocument xmlDocument=new System.Xml.XmlDocument();
			xmlDocument.Load(Server.MapPath("../" + this.nGetUserID() + ".xml"));
			System.Xml.XmlNode xmlNodeIn=xmlDocument.SelectSingleNode("AnalysisGroup/In");
			System.Xml.XmlNode xmlNodeOut=xmlDocument.SelectSingleNode("AnalysisGroup/Out");
			if(xmlNodeIn != null)
			{
				try
				{
					int nId = int.Parse(this.dgdSelected.SelectedItem.Cells[0].Text);
					System.Xml.XmlNode xmlItemIn=xmlNodeIn.SelectSingleNode("AnalysisItem[@ID='"+nId+"']");
					xmlNodeOut.AppendChild(xmlItemIn.CloneNode(true));
					xmlNodeIn.RemoveChild(xmlItemIn);
					System.Xml.XmlNodeList nodelist = xmlNodeIn.ChildNodes;
					this.BinddgdSelected(nodelist);
					xmlDocument.Save(Server.MapPath("../" + this.nGetUserID() + ".xml"));
					// Rebuilds the list from the database; the removed item shows again because it
					// is no longer in In.
					this.ShowSystemAnalysisItem();
				}
				catch(System.Exception ex)
				{
					CALDETEC.Common.Debug.TraceDebug.nWriteLog(1,"ibtnRight_Click","将已选择的项去掉",ex.Message);			//错误写进文件
				}
			}
		}

		private void ibtnRightAll_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			
			System.Xml.XmlDocument xmlDocument=new System.Xml.XmlDocument();
			xmlDocument.Load(Server.MapPath("../" + this.nGetUserID() + ".xml"));
			System.Xml.XmlNode xmlNodeIn=xmlDocument.SelectSingleNode("AnalysisGroup/In");
			System.Xml.XmlNode xmlNodeOut=xmlDocument.SelectSingleNode("AnalysisGroup/Out");
			if(xmlNodeIn != null)
			{
				try
				{
					int nId=0;
					// Walks all grid rows and moves each item found in In to Out.
					for(int i=this.dgdSelected.Items.Count-1;i >= 0;i--)
					{
						nId = int.Parse(this.dgdSelected.Items[i].Cells[0].Text);
						System.Xml.XmlNode xmlItemIn=xmlNodeIn.SelectSingleNode("AnalysisItem[@ID='"+nId+"']");
						if(xmlItemIn != null)
						{
							xmlNodeOut.AppendChild(xmlItemIn.CloneNode(true));
							xmlNodeIn.RemoveChild(xmlItemIn);
						}
					}
					// Emptied directly instead of rebound from In, since every listed item has
					// just been moved out.
					this.dgdSelected.DataSource = null;
					this.dgdSelected.DataBind();
					xmlDocument.Save(Server.MapPath("../" + this.nGetUserID() + ".xml"));
					this.ShowSystemAnalysisItem();
				}
				catch(System.Exception ex)
				{
					CALDETEC.Common.Debug.TraceDebug.nWriteLog(1,"ibtnRight_Click","将已选择的项全部去掉",ex.Message);			//错误写进文件
				}
			}
		}

		private void ibtnLeft_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			bool bToall = false;
			this.RightToLeft(bToall);
		}

		private void ibtnLeftAll_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			bool bToall = true;
			this.RightToLeft(bToall);
		}
		#endregion


		#region 保存程序
		/// <summary>
		/// Comma-joined item IDs and matching conditions, built by GetAnalysisItem and passed to
		/// the insert or update call.
		/// </summary>
		private string sAnalysisItemIDSerial = "";
		private string sMatchingSerial = "";

		/// <summary>
		/// 获取上传的页面控件信息
		/// </summary>
		private void GetAnalysisItem()
		{
			// Reset first so repeated saves do not append to earlier values.
			sAnalysisItemIDSerial = "";
			sMatchingSerial = "";
			//遍历所有内容
			for(int i=0;i<this.dgdSelected.Items.Count;i++)
			{
				sAnalysisItemIDSerial += this.dgdSelected.Items[i].Cells[0].Text;
				try
				{
					// The nth entry of both strings describes the same row, e.g. rows 5 and 8 give
					// "5,8", and an unreadable drop-down adds "=".
					sMatchingSerial += ((System.Web.UI.WebControls.DropDownList)this.dgdSelected.Items[i].Cells[2].FindControl("ddl")).SelectedItem.Value;
				}
				catch{sMatchingSerial += "=";}
				// No trailing comma is added; an empty grid leaves both strings empty.
				if(i != this.dgdSelected.Items.Count-1)
				{
					sAnalysisItemIDSerial += ",";
					sMatchingSerial += ",";
				}
			}
		}


		/// <summary>
		/// 保存客户分析项信息
		/// </summary>
		private void ButtonSave()
		{
			
			GetAnalysisItem();
			
			CALDETEC.Web.Toolkit.CheckData oCheck = new CALDETEC.Web.Toolkit.CheckData();
			int nID = 0;
			try
			{
				// nID is used only in Update mode, to fetch the stored group.
				nID = int.Parse(this.dgdAnalysisGroup.SelectedItem.Cells[0].Text);
			}
			catch{}
			CALDETEC.Common.Data.CustomerAnalysisGroupDetail oCustomerAnalysisGroup = new CALDETEC.Common.Data.CustomerAnalysisGroupDetail();
			oCustomerAnalysisGroup.nProjectID = nGetProjectID();
			oCustomerAnalysisGroup.nUserID = nGetUserID();
			// In Update mode the database copy replaces the new object, so the project and user
			// IDs set above apply only to inserts; a null result ends the save silently.
			if(this.txtSaveStatus.Text == "Update")
				oCustomerAnalysisGroup = new CALDETEC.DataAccess.CustomerAnalysisGroupDB().GetCustomerAnalysisGroupInfo(nID);
			if(oCustomerAnalysisGroup == null)
				return;
			// A non-integer order becomes 0.
			if(oCheck.IfStrToInt(this.txtOrder.Text))
				oCustomerAnalysisGroup.nOrder = System.Int32.Parse(this.txtOrder.Text);
			else
				oCustomerAnalysisGroup.nOrder = 0;
			oCustomerAnalysisGroup.sAnalysisGroupName = this.txtAnalysisGroupName.Text;
			oCustomerAnalysisGroup.sDescription = this.txtDescription.Text;
			// Every saved group gets nType 2.
			oCustomerAnalysisGroup.nType = 2;
			// An unparsable date is replaced by the current time.
			if(oCheck.IfStrtoDateTime(this.txtCreateDate.Text))
				oCustomerAnalysisGroup.dtCreateDate = System.DateTime.Parse(this.txtCreateDate.Text);
			else
				oCustomerAnalysisGroup.dtCreateDate = System.DateTime.Now;

			//
			//获取OperationLog信息
			//
			CALDETEC.Common.Data.OperatorDetail item = new CALDETEC.Common.Data.OperatorDetail();
			// Operator details go with the group to the business layer for its operation log.
			item.nCompanyID=nGetCompanyID();									//获取操作员所属的公司ID
			item.nOperatorID=nGetUserID();										//获取操作员ID
			item.nProjectID=nGetProjectID();									//获取操作员所属的项目ID
			item.dtOperatorDate=System.DateTime.Now.Date;						//获取当前操作时间
			//
			//写调试信息到XML文件
			//
			CALDETEC.Common.Debug.TraceDebug.nWriteLog(0,"客户高级查询定义（页面层）","Insert()新增或修改客户高级查询分析组入口参数：(^_^)",oCustomerAnalysisGroup,typeof(CALDETEC.Common.Data.CustomerAnalysisGroupDetail));
			// Starts positive, so a txtSaveStatus that is neither "Insert" nor "Update" counts as
			// success without saving.
			int nInsertResult = 1;
			try
			{
				if(this.txtSaveStatus.Text == "Insert")
				{
					// On insert only, a true result means the order number is already used; the
					// alert is written and the save stops.
					if(new CALDETEC.DataAccess.CustomerAnalysisGroupDB().bCheckOrder(nGetUserID(),oCustomerAnalysisGroup.nOrder))
					{
						string sResponse = "<script language= javascript>alert('顺序号重复！');</script>";
						Response.Write(sResponse);
						return ;
					}
					else
					{
						//执行保存操作:nInsertResult-执行保存操作后的返回值
						nInsertResult = new CALDETEC.BusinessRules.CustomerAnalysisQueryMng().nInsertCustomerAnalysisGroup(oCustomerAnalysisGroup,this.sAnalysisItemIDSerial,this.sMatchingSerial,item);
					}
				}
				else if(this.txtSaveStatus.Text == "Update")
				{
					nInsertResult = new CALDETEC.BusinessRules.CustomerAnalysisQueryMng().nUpdateAnalysisQueryGroup(oCustomerAnalysisGroup,this.sAnalysisItemIDSerial,this.sMatchingSerial,item);
				}
				
			}
			catch
			{
				// Any exception is turned into this fixed negative code so the error branch below
				// shows a message.
				nInsertResult = -31601;
			}
	
			
			//
			//返回操作是否成功信息
			//
			CALDETEC.Common.Debug.TraceDebug.nWriteLog(0,"客户高级查询定义（页面层）","Insert()新增或修改客户高级查询分析组返回参数：(^_^)nInsertResult=",nInsertResult.ToString());

			//nInsertResult<0，保存失败，弹出错误信息
			if(nInsertResult<0)
			{
				// The description is looked up by result code; if the lookup throws or returns
				// null, the fallback alert is written.
				try
				{
					//取得错误ID
					CALDETEC.Common.Data.ErrorInformationsDetail oErrorInformations = new CALDETEC.DataAccess.ErrorInformationsDB().GetErrorInformationsInfo(nInsertResult);   
					string sResponse = "<script language= javascript>alert('操作数据库错误：" + oErrorInformations.sErrorDescription + "');</script>";
					Response.Write(sResponse);					
				}
				catch
				{
					string sResponse = "<script language= javascript>alert('调用GetErrorInformationsInfo()错误!');</script>";
					Response.Write(sResponse);					
				}

			}
		}
		#endregion

		/// <summary>
		/// Shows the newly selected group and rebuilds the XML In element from it.
		/// </summary>
		private void dgdAnalysisGroup_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			this.ShowAnalysisGroup();
		}

		private void dgdAnalysisGroup_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			try
			{
					// PageInit rebinds the grid at the new page and resets the picker; any
					// exception is swallowed.
					this.dgdAnalysisGroup.CurrentPageIndex = e.NewPageIndex;
					this.PageInit();
			}
			catch{}
		}

		private void chkDisplayFlag_CheckedChanged(object sender, System.EventArgs e)
		{
			// Reloads the grid with the other nType; BindAnalysisGroup corrects the page and
			// selection for the new row count.
			this.BindAnalysisGroup();
			this.ShowAnalysisGroup();
		}
	}
}
