/*
 * Lets a user pick customer analysis groups, enter query conditions for each group, and preview or
 * finish a customer query. Condition values are kept in a per-user XML file, ../{userID}.xml,
 * which CustomerAnalysisQueryMng.LoadXmlData fills from CustomerXML/CustomerAnalysisQuery.xml. On
 * every request ShowControl rebuilds the condition controls in tabControl from that file and
 * GetControl refills their values. WriteDataToXml copies posted values back into the group's node
 * before a group switch, preview or finish. The hidden boxes txtAnalysisGroupID, txtOrder and
 * txtSelectIndex carry the current group across postbacks.
 */
namespace CALDETEC.Web.CustomerInfo {
    using System;
    using System.Data;
    using CALDETEC.Common.Data;
    using CALDETEC.DataAccess;
    using CALDETEC.BusinessRules;
    using CALDETEC.Web.Toolkit;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Xml;
    

	public class CustomerAnalysisQuery : CALDETEC.Web.PageBase {

		protected System.Web.UI.WebControls.DataGrid dgdCustomerList;
		protected System.Web.UI.WebControls.Label lblTitle;
		protected System.Web.UI.WebControls.ImageButton ibtPreview;
		protected System.Web.UI.WebControls.ImageButton ibtReset;
		protected System.Web.UI.WebControls.ImageButton ibtFinish;
		protected System.Web.UI.WebControls.ImageButton ibtCancel;
		protected System.Web.UI.WebControls.Table tabControl;
		protected System.Web.UI.WebControls.Label lblScript;
		protected System.Web.UI.WebControls.DataGrid dgdAnalysisGroup;
		protected System.Web.UI.WebControls.TextBox txtSelectIndex;
		protected System.Web.UI.WebControls.TextBox txtAnalysisGroupID;
		protected System.Web.UI.WebControls.TextBox txtOrder;
		protected CALDETEC.Web.PublicPage.County UCCounty;
		protected System.Web.UI.HtmlControls.HtmlGenericControl Div1;
		protected System.Web.UI.HtmlControls.HtmlGenericControl Div2;
		protected System.Web.UI.HtmlControls.HtmlGenericControl Div3;
		protected System.Web.UI.WebControls.Label lblTotal;

		/// <summary>
		/// One CheckData instance is shared by every method here to build the condition controls
		/// and to read and write their values in the XML node.
		/// </summary>
		private CheckData MyCheckData = new CheckData();

		/// <summary>
		/// On the first request the groups are bound first, so the hidden boxes hold the first
		/// group's ID before the XML is loaded with bStart true. On a postback the controls are
		/// rebuilt every time, because dynamically added controls are not recreated by ASP.NET, and
		/// the click and selection handlers need them.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			if(!IsPostBack)
			{
				BindAnalysisGroup();
				LoadXmlData(true);
			}
			else
				LoadXmlData(false);
			// ShowControl must run before GetControl, because GetControl only fills controls that
			// already exist in tabControl.
			ShowControl(true);
			GetControl();
		}

		override protected void OnInit(EventArgs e)
		{
			// Handlers are wired before base.OnInit so that the Load handler is registered before
			// the Load event fires.
			InitializeComponent();
			base.OnInit(e);
		}
		
		private void InitializeComponent()
		{    
			this.dgdAnalysisGroup.SelectedIndexChanged += new System.EventHandler(this.dgdAnalysisGroup_SelectedIndexChanged);
			this.ibtPreview.Click += new System.Web.UI.ImageClickEventHandler(this.ibtPreview_Click);
			this.ibtReset.Click += new System.Web.UI.ImageClickEventHandler(this.ibtReset_Click);
			this.ibtFinish.Click += new System.Web.UI.ImageClickEventHandler(this.ibtFinish_Click);
			this.ibtCancel.Click += new System.Web.UI.ImageClickEventHandler(this.ibtCancel_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		}

		private void BindAnalysisGroup()
		{
			int nUserID = nGetUserID();
			// The page type value is passed unchanged to rGetCustomerAnalysisGroup.
			int nPageTypeID = 4;
			DataTable dt = new CustomerAnalysisGroupDB().rGetCustomerAnalysisGroup(nUserID, nPageTypeID);
			dgdAnalysisGroup.DataSource = dt;
			dgdAnalysisGroup.DataBind();
			// The first row is chosen only when nothing is selected yet. From here on, cell 1
			// holds the group ID, cell 2 the title and cell 4 the order.
			if(dgdAnalysisGroup.Items.Count > 0 && dgdAnalysisGroup.SelectedIndex == -1)
			{
				dgdAnalysisGroup.SelectedIndex = 0;
				txtAnalysisGroupID.Text = dgdAnalysisGroup.SelectedItem.Cells[1].Text;
				txtOrder.Text = dgdAnalysisGroup.SelectedItem.Cells[4].Text;
				txtSelectIndex.Text = "0";
				lblTitle.Text = dgdAnalysisGroup.SelectedItem.Cells[2].Text;
			}
		}

		private void LoadXmlData(bool bStart)
		{
			// Any parse failure, such as an empty txtAnalysisGroupID when the grid has no rows, is
			// swallowed by the empty catch, so the page renders without loading the XML.
			int nAnalysisGroupID = 0;
			int nOrder = 0;
			try
			{
				nAnalysisGroupID = int.Parse(txtAnalysisGroupID.Text);
				nOrder = int.Parse(txtOrder.Text);
				string sSourcePath = Server.MapPath("CustomerXML/CustomerAnalysisQuery.xml");
				// This per-user path is the same file that every other method reads and writes.
				string sDestPath = Server.MapPath("../" + nGetUserID() + ".xml");
				new CustomerAnalysisQueryMng().LoadXmlData(bStart, nAnalysisGroupID, nOrder, nGetUserID(), sSourcePath, sDestPath);
			}
			catch
			{
			}
		}

		private void ShowControl(bool bEnabled)
		{
			int nAnalysisGroupID = 0;
			try
			{
				// If parsing fails the ID stays 0, and that 0 is what AddControlToTable receives.
				nAnalysisGroupID = int.Parse(txtAnalysisGroupID.Text);
			}
			catch
			{
			}
			string sPath = Server.MapPath("../" + nGetUserID() + ".xml");
			// The returned table replaces the field, so later loops walk the rebuilt controls.
			tabControl = MyCheckData.AddControlToTable(bEnabled, tabControl, sPath, nAnalysisGroupID, this.Page);
		}

		private void dgdAnalysisGroup_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Order matters. WriteDataToXml runs while txtAnalysisGroupID still holds the previous
			// group, so the old conditions are saved under that group's own node. Only after that
			// are the hidden boxes switched to the new group. Any exception ends the handler
			// silently.
			try
			{
				int nSelectIndex = int.Parse(txtSelectIndex.Text);
				txtSelectIndex.Text = dgdAnalysisGroup.SelectedIndex.ToString();
				lblTitle.Text = dgdAnalysisGroup.SelectedItem.Cells[2].Text;
				WriteDataToXml();		//如果是由非常规的方法选择时，需要保存先前条件项到XML文件中
				// With false, no data source is assigned and no alert is written, but DataBind
				// still runs.
				BindCustomer(false);
				txtAnalysisGroupID.Text = dgdAnalysisGroup.SelectedItem.Cells[1].Text;
				txtOrder.Text = dgdAnalysisGroup.SelectedItem.Cells[4].Text;
				// Old controls are cleared so the new group's controls are not added alongside
				// them.
				tabControl.Controls.Clear();
				LoadXmlData(false);
				ShowControl(true);
				GetControl();
			}
			catch
			{
			}
		}

		/// <summary>
		/// Finds the GroupID element whose text equals the current ID, moves up to its parent, and
		/// stores each control's value under that control's ID. A non-numeric ID throws here, since
		/// there is no catch. A missing node returns without saving.
		/// </summary>
		private void WriteDataToXml()
		{
			int nAnalysisGroupID = int.Parse(txtAnalysisGroupID.Text);
			if(nAnalysisGroupID > 0)
			{
				int nUserID = nGetUserID();
				int nOrder = int.Parse(txtOrder.Text);
				XmlDocument doc = new XmlDocument();
				doc.Load(Server.MapPath("../" + nGetUserID() + ".xml"));
				XmlNode xn = doc.SelectSingleNode("CustomerAnalysisQuery/QueryConditionPart/AnalysisGroup/GroupID[.=\"" + nAnalysisGroupID + "\"]");
				if(xn == null)
					return;
				xn = xn.ParentNode;
				foreach(TableRow tr in tabControl.Rows)
				{
					foreach(TableCell tc in tr.Cells)
					{
						foreach(Control c in tc.Controls)
						{
							string ControlName = "";
							// Controls are matched by exact runtime type name, so a subclass of
							// these controls would be skipped.
							if(c.GetType().Name == "TextBox")
							{
								ControlName = ((TextBox)c).ID;
								MyCheckData.SetXmlNodeText(xn, ControlName, ((TextBox)c).Text, nAnalysisGroupID);
							}
							else if(c.GetType().Name == "County_ascx")
							{
								ControlName = ((CALDETEC.Web.PublicPage.County)c).ID;
								// A county value of "0" is stored as an empty string.
								if(((CALDETEC.Web.PublicPage.County)c).GetCountyValue() != "0")
									MyCheckData.SetXmlNodeText(xn, ControlName, ((CALDETEC.Web.PublicPage.County)c).GetCountyValue(), nAnalysisGroupID);
								else
									MyCheckData.SetXmlNodeText(xn, ControlName, "", nAnalysisGroupID);
							}
							else if(c.GetType().Name == "DropDownList")
							{
								ControlName = ((DropDownList)c).ID;
								try
								{
									// The value is read from the posted form by control ID. If it
									// is absent, ToString on null throws, the catch skips the
									// write, and the earlier XML value stays.
									if(Request.Params[ControlName].ToString() != "0")
										MyCheckData.SetXmlNodeText(xn, ControlName, Request.Params[ControlName].ToString(), nAnalysisGroupID);
									else
										MyCheckData.SetXmlNodeText(xn, ControlName, "", nAnalysisGroupID);
								}
								catch
								{
								}
							}
							else if(c.GetType().Name == "RadioButtonList")
							{
								ControlName = ((RadioButtonList)c).ID;
								try
								{
									MyCheckData.SetXmlNodeText(xn, ControlName, Request.Params[ControlName].ToString(), nAnalysisGroupID);
								}
								catch
								{
								}
							}
							else if(c.GetType().Name == "CheckBoxList")
							{
								ControlName = ((CheckBoxList)c).ID;
								string sSelectedValue = "";
								// Selected values are joined and the trailing comma is dropped.
								// For example, ticked values 3 and 7 give "3,7," and then "3,7".
								// With nothing ticked, an empty string is stored.
								if(((CheckBoxList)c).SelectedIndex > -1)
								{
									foreach(ListItem li in ((CheckBoxList)c).Items)
										if(li.Selected)
											sSelectedValue = sSelectedValue + li.Value + ",";
									sSelectedValue = sSelectedValue.Remove(sSelectedValue.Length - 1, 1);
								}
								MyCheckData.SetXmlNodeText(xn, ControlName, sSelectedValue, nAnalysisGroupID);
							}
						}
					}
				}
				doc.Save(Server.MapPath("../" + nGetUserID() + ".xml"));
			}
		}

		/// <summary>
		/// Does the reverse of WriteDataToXml, pushing the stored values from the group's node into
		/// the rebuilt controls.
		/// </summary>
		private void GetControl()//绑定控件
		{
			int nAnalysisGroupID = int.Parse(txtAnalysisGroupID.Text);
			if(nAnalysisGroupID > 0)
			{
				int nUserID = nGetUserID();
				XmlDocument doc = new XmlDocument();
				doc.Load(Server.MapPath("../" + nGetUserID() + ".xml"));
				XmlNode xn = doc.SelectSingleNode("CustomerAnalysisQuery/QueryConditionPart/AnalysisGroup/GroupID[.=\"" + nAnalysisGroupID + "\"]");
				if(xn == null)
					return;
				xn = xn.ParentNode;
				// Cleared first so the SetValue scripts are not emitted twice on repeated calls.
				lblScript.Controls.Clear();
				foreach(TableRow tr in tabControl.Rows)
				{
					foreach(TableCell tc in tr.Cells)
					{
						foreach(Control c in tc.Controls)
						{
							string ControlName = "";
							if(c.GetType().Name == "TextBox")
							{
								ControlName = ((TextBox)c).ID;
								((TextBox)c).Text = MyCheckData.sGetXmlNodeValue(xn, ControlName, nAnalysisGroupID);
							}
							else if(c.GetType().Name == "County_ascx")
							{
								ControlName = ((CALDETEC.Web.PublicPage.County)c).ID;
								((CALDETEC.Web.PublicPage.County)c).ShowCounty(MyCheckData.nGetXmlNodeValue(xn, ControlName, nAnalysisGroupID).ToString(), ControlName + "_", false);
							}
							else if(c.GetType().Name == "DropDownList")
							{
								ControlName = ((DropDownList)c).ID;
								// The source condition is stripped of "ParameterName=" and quotes.
								// An empty result means no script is emitted for that list.
								string sParam = MyCheckData.sGetXmlNodeSourceCondition(xn, ControlName, nAnalysisGroupID).Replace("ParameterName=","").Replace("'","").Trim();
								if(sParam != "")
								{
									System.Web.UI.LiteralControl ltrCtrl = new System.Web.UI.LiteralControl();
									// The drop-down value is set in the browser by a SetValue call
									// that gets the stored value, the control ID and the
									// parameter.
									ltrCtrl.Text = "<script language=javascript>SetValue(" + MyCheckData.nGetXmlNodeValue(xn, ControlName, nAnalysisGroupID) + ",\"" + ControlName + "\",\"" + sParam + "\");</script>";
									this.lblScript.Controls.Add(ltrCtrl);
								}
							}
							else if(c.GetType().Name == "RadioButtonList")
							{
								ControlName = ((RadioButtonList)c).ID;
								try
								{
									((RadioButtonList)c).Items.FindByValue(MyCheckData.nGetXmlRadNodeValue(xn, ControlName, nAnalysisGroupID).ToString()).Selected = true;
								}
								catch
								{
									try
									{
										((RadioButtonList)c).Items.FindByText(MyCheckData.nGetXmlNodeValue(xn, ControlName, nAnalysisGroupID).ToString()).Selected = true;
									}
									catch
									{
										((RadioButtonList)c).SelectedIndex=-1;
									}
								}
							}
							else if(c.GetType().Name == "CheckBoxList")
							{
								ControlName = ((CheckBoxList)c).ID;
								// Each stored value is ticked if an item has it, and unknown
								// values are skipped by the catch. Items already ticked are never
								// unticked here.
								string[] sNodeValueArray = MyCheckData.sGetXmlNodeValue(xn, ControlName, nAnalysisGroupID).Split(',');
								for(int i=0;i<sNodeValueArray.Length;i++)
								{
									try
									{
										((CheckBoxList)c).Items.FindByValue(sNodeValueArray[i].ToString()).Selected=true;
									}
									catch
									{
									}
								}
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Runs the customer query for the current group. The project ID comes from the query
		/// string when it parses, and from the base page otherwise.
		/// </summary>
		private void BindCustomer(bool bBind)
		{
			int nAnalysisGroupID = int.Parse(txtAnalysisGroupID.Text);
			DataTable dt = new DataTable();
			if(nAnalysisGroupID > 0)
			{
				int nProjectID = 0;
				try
				{
					if(Request.Params["nProjectID"] != null)
						nProjectID = int.Parse(Request.Params["nProjectID"].ToString());
					else
						nProjectID = nGetProjectID();
				}
				catch
				{
					nProjectID = nGetProjectID();
				}
				int nSystemRoleID = nGetSystemRole();
				int nUserID = nGetUserID();
				string sCleanXmlPath = Server.MapPath("../" + nUserID + ".xml");
				CALDETEC.Common.Data.AnalysisQueryConditionDetail condition = new CALDETEC.Common.Data.AnalysisQueryConditionDetail();
				condition.nAnalysisGroupID = nAnalysisGroupID;
				condition.nOrder = int.Parse(txtOrder.Text);
				// The three-element array is replaced by the returned array. Element 0 holds item
				// IDs, element 1 holds values, and a non-empty element 2 marks that some condition
				// value exists.
				string[] sSerial = new string[3];
				string sAnalysisGroupID = GetAnalysisGroupID();
				sSerial = new CustomerAnalysisQueryMng().arrayGetAnalysisItem(sAnalysisGroupID, nUserID, sCleanXmlPath);
				condition.sAnalysisItemIDSerial = sSerial[0];
				condition.sAnalysisItemValueSerial = sSerial[1];
				bool bItemValueExist = false;
				// When no value exists and bBind is true, an alert is written, but the query still
				// runs with bItemValueExist false.
				if(sSerial[2] != "")
					bItemValueExist = true;
				else if(bBind)
					Response.Write("<script language=javascript>alert('请至少输入一个查询条件!')</script>");
				dt = new CustomerAnalysisQueryMng().rGetUtilityCustomerInfo(condition, nProjectID, nSystemRoleID, nUserID, sCleanXmlPath, bItemValueExist);
			}
			// Only a bound run sets the total and the data source. Otherwise DataBind is called
			// without assigning the queried table.
			if(bBind)
			{
				lblTotal.Text = dt.Rows.Count.ToString();
				dgdCustomerList.DataSource = dt;
			}
			dgdCustomerList.DataBind();
		}

		/// <summary>
		/// Collects the IDs from cell 1 of every row whose chkData3 box is ticked. For example,
		/// ticked IDs 5 and 9 give "5,9", and no ticks give "".
		/// </summary>
		private string GetAnalysisGroupID()
		{
			string sAnalysisGroupID = "";
			for(int i=0;i<dgdAnalysisGroup.Items.Count;i++)
				if(((CheckBox)dgdAnalysisGroup.Items[i].Cells[0].FindControl("chkData3")).Checked == true)
					sAnalysisGroupID = sAnalysisGroupID + dgdAnalysisGroup.Items[i].Cells[1].Text + ",";
			if(sAnalysisGroupID.Length > 0)
				sAnalysisGroupID = sAnalysisGroupID.Substring(0, sAnalysisGroupID.Length - 1);
			return sAnalysisGroupID;
		}

		private void ibtPreview_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			string sAnalysisGroupID = GetAnalysisGroupID();//获取分析分组字符串
			// Preview needs at least one ticked group. Otherwise it alerts and stops before
			// saving.
			if(sAnalysisGroupID.Length <= 0)
			{
				Response.Write("<script language=javascript>alert('请选择左边的分组!')</script>");
				return;
			}
			// Save, refill, then query, so the result reflects the conditions just posted.
			WriteDataToXml();
			GetControl();
			BindCustomer(true);
		}

		private void ibtReset_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			int nAnalysisGroupID = int.Parse(txtAnalysisGroupID.Text);
			if(nAnalysisGroupID > 0)
			{
				int nUserID = nGetUserID();
				int nOrder = int.Parse(txtOrder.Text);
				XmlDocument doc = new XmlDocument();
				doc.Load(Server.MapPath("../" + nGetUserID() + ".xml"));
				XmlNode xn = doc.SelectSingleNode("CustomerAnalysisQuery/QueryConditionPart/AnalysisGroup/GroupID[.=\"" + nAnalysisGroupID + "\"]");
				if(xn == null)
					return;
				// Every ItemValue under the current group is blanked, then saved, then pushed back
				// into the controls by GetControl.
				XmlNodeList xnlist = xn.ParentNode.SelectNodes("AnalysisItem/ItemValue");
				if(xnlist == null && xnlist.Count == 0)
					return;
				for(int i=0;i<xnlist.Count;i++)
				{
					xnlist.Item(i).InnerText = "";
				}
				doc.Save(Server.MapPath("../" + nGetUserID() + ".xml"));
				GetControl();
			}
		}

		private void ibtFinish_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			int nAnalysisGroupID = 0;
			try
			{
				nAnalysisGroupID = int.Parse(txtAnalysisGroupID.Text);
			}
			catch
			{
			}
			// Posted conditions are saved before the result query reads the XML file.
			WriteDataToXml();
			int nProjectID = nGetProjectID();
			int nCompanyID = nGetCompanyID();
			// The query-string IDs override the base page's IDs only when they parse.
			try
			{
				if(Request.Params["nProjectID"] != null)
					nProjectID = int.Parse(Request.Params["nProjectID"].ToString());
			}
			catch
			{
				nProjectID = nGetProjectID();
			}
			try
			{
				if(Request.Params["nCompanyID"] != null)
					nCompanyID = int.Parse(Request.Params["nCompanyID"].ToString());
			}
			catch
			{
				nCompanyID = nGetCompanyID();
			}
			if(nAnalysisGroupID > 0)
			{
				int nSystemRoleID = nGetSystemRole();
				int nUserID = nGetUserID();
				string sCleanXmlPath = Server.MapPath("../" + nUserID + ".xml");
				CALDETEC.Common.Data.AnalysisQueryConditionDetail condition = new CALDETEC.Common.Data.AnalysisQueryConditionDetail();
				condition.nAnalysisGroupID = nAnalysisGroupID;
				condition.nOrder = int.Parse(txtOrder.Text);
				string[] sSerial = new string[3];
				string sAnalysisGroupID = GetAnalysisGroupID();
				sSerial = new CustomerAnalysisQueryMng().arrayGetAnalysisItem(sAnalysisGroupID, nUserID, sCleanXmlPath);
				condition.sAnalysisItemIDSerial = sSerial[0];
				condition.sAnalysisItemValueSerial = sSerial[1];
				new CustomerAnalysisQueryMng().sGetResultCustomerIDSerial(condition, nProjectID, nSystemRoleID, nUserID, sCleanXmlPath);
			}
			// The current group ID is passed as sAnalysisGroupID even when it is 0.
			Response.Redirect("CustomerInfo.aspx?sAnalysisGroupID=" + nAnalysisGroupID + "&nCompanyID=" + nCompanyID + "&nProjectID=" + nProjectID);
		}

		private void ibtCancel_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			int nProjectID = nGetProjectID();
			int nCompanyID = nGetCompanyID();
			try
			{
				if(Request.Params["nProjectID"] != null)
					nProjectID = int.Parse(Request.Params["nProjectID"].ToString());
			}
			catch
			{
				nProjectID = nGetProjectID();
			}
			try
			{
				if(Request.Params["nCompanyID"] != null)
					nCompanyID = int.Parse(Request.Params["nCompanyID"].ToString());
			}
			catch
			{
				nCompanyID = nGetCompanyID();
			}
			// Returns without saving any conditions and without passing a group ID.
			Response.Redirect("CustomerInfo.aspx?nCompanyID=" + nCompanyID + "&nProjectID=" + nProjectID);
		}
	}
}
