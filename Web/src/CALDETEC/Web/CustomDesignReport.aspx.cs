/*
 * Runs a report-template designer page over two session DataTables: RPTMaster's first row holds
 * template settings and RPTDetail holds field and component rows. Components travel between
 * postbacks as one '^'-terminated string in tbComProperty, with eleven fields per component.
 * sGetComponentStr builds that string, ibtAddCom_Click appends to it, CustomDesignReportControl
 * renders it and removes from it, and ibtSave_Click parses it back into rows. Page_Load rebuilds
 * the panels and the preview on every request, and the add and delete handlers call it again after
 * changing the string.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using CALDETEC.Common;
using CALDETEC.Common.Debug;
using CALDETEC.Web.Toolkit;
using CALDETEC.Common.Data;
using CALDETEC.DataAccess;
using CALDETEC.Web;


namespace CALDETEC.Web
{
	/// <summary>
	/// CustomDesignReport 的摘要说明。
	/// </summary>
	public class CustomDesignReport : CALDETEC.Web.PageBase
	{
		protected System.Web.UI.WebControls.Label Label3;
		protected System.Web.UI.WebControls.Label Label4;
		protected System.Web.UI.WebControls.Label Label5;
		protected System.Web.UI.WebControls.Label Label6;
		protected System.Web.UI.WebControls.DropDownList ddlFontName;
		protected System.Web.UI.WebControls.DropDownList ddlFontColor;
		protected System.Web.UI.WebControls.DropDownList ddlFontSize;
		protected System.Web.UI.WebControls.TextBox tbCaption;
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.DropDownList ddlContainer;
		protected System.Web.UI.WebControls.TextBox tbComProperty;
		protected System.Web.UI.WebControls.Panel Panel2;
		protected System.Web.UI.WebControls.Label Label2;
		protected System.Web.UI.WebControls.Label Label8;
		protected System.Web.UI.WebControls.Label Label9;
		protected System.Web.UI.WebControls.TextBox tbModalCode;
		protected System.Web.UI.WebControls.TextBox tbModalName;
		protected System.Web.UI.WebControls.Label Label10;
		protected System.Web.UI.WebControls.RadioButtonList rblRoType;
		protected System.Web.UI.WebControls.Label lbWidth;
		protected System.Web.UI.WebControls.TextBox tbWidth;
		protected System.Web.UI.WebControls.Label Label11;
		protected System.Web.UI.WebControls.RadioButtonList rblPosition;
		protected System.Web.UI.WebControls.Label Label12;
		protected System.Web.UI.WebControls.DropDownList ddlDefaultValue;
		protected System.Web.UI.WebControls.Label lDefaultValue;
		/// <summary>
		/// Draws components into the head, detail and footer panels; a new one is built in every
		/// Page_Load run from the current tbComProperty text.
		/// </summary>
		private CustomDesignReportControl myCDRC;
		/// <summary>
		/// Zero marks a template that has no stored ID; Page_Load then previews through
		/// GetTableNoID instead of loading by ID.
		/// </summary>
		private int nTemplateID = 1;
		protected System.Web.UI.WebControls.Panel plTop;
		protected System.Web.UI.WebControls.Panel plBottom;
		protected System.Web.UI.WebControls.Panel plLeft;
		protected System.Web.UI.WebControls.Panel plRight;
		protected System.Web.UI.WebControls.Panel plHead;
		protected System.Web.UI.WebControls.Panel plDetail;
		protected System.Web.UI.WebControls.Panel plFooter;
		private int nProjectID = 0;
		private int nObjectId = 0;
		/// <summary>
		/// Default filter from the master row with its first four characters removed; both preview
		/// queries receive it.
		/// </summary>
		private string sCustomerCondition = "";
		/// <summary>
		/// Both tables are read from session in Page_Load; RPTDetail rows whose nAreaType is "1"
		/// never enter the designer string and are kept as they are on save.
		/// </summary>
		public System.Data.DataTable RPTMaster; 
		public System.Data.DataTable RPTDetail;
		public System.Data.DataRow NewRow;
		protected System.Web.UI.WebControls.ImageButton ibtAddCom;
		protected System.Web.UI.WebControls.ImageButton ibtDelCom;
		protected System.Web.UI.WebControls.ImageButton ibtSave;
		protected System.Web.UI.WebControls.Panel Panel1;
		protected System.Web.UI.WebControls.TextBox txtsAOM;
		protected System.Web.UI.WebControls.Label Label7;
		protected System.Web.UI.WebControls.ListBox lstCompDel;
		protected System.Web.UI.WebControls.DropDownList ddlContainer2;
		protected System.Web.UI.WebControls.Panel Panel3;
		
		/// <summary>
		/// Defaults only: Page_Load overwrites all seven from the master row before use, and 790
		/// and 1100 are also the fallbacks in SetPageProperty.
		/// </summary>
		private int nPageLines = 30;
		private int nTop = 30;
		private int nBottom = 30;
		private int nLeft = 20;
		private int nWidth = 790;
		private int nHeight = 1100;
		private int nRight = 20;

		public CustomDesignReport()
		{
		}


		/// <summary>
		/// Order matters: the session check must come before the table reads, the margins must be
		/// loaded before SetPageProperty sizes the panels, and the component string must be seeded
		/// (first visit) or posted back before myCDRC draws it.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			bCheckTableExist();
			RPTMaster = (DataTable)Session["RPTMaster"];
			RPTDetail = (DataTable)Session["RPTDetail"];
			CheckData myCheck = new CheckData();
			// A template ID that does not parse as an integer is treated as 0, which means a new
			// template.
			if (myCheck.IfStrToInt(RPTMaster.Rows[0]["nTemplateID"].ToString()))
				nTemplateID = int.Parse(RPTMaster.Rows[0]["nTemplateID"].ToString());
			else
				nTemplateID = 0;
			nProjectID = int.Parse(RPTMaster.Rows[0]["nProjectID"].ToString());
			nObjectId = int.Parse(RPTMaster.Rows[0]["nObjectID"].ToString());
			nTop = int.Parse(RPTMaster.Rows[0]["nTopMargin"].ToString());
			nBottom = int.Parse(RPTMaster.Rows[0]["nBottomMargin"].ToString());
			nLeft = int.Parse(RPTMaster.Rows[0]["nLeftMargin"].ToString());
			nRight = int.Parse(RPTMaster.Rows[0]["nRighMargin"].ToString());
			nWidth = int.Parse(RPTMaster.Rows[0]["nTemplateWidth"].ToString());
			nHeight = int.Parse(RPTMaster.Rows[0]["nTemplateHeight"].ToString());
			SetPageProperty();
			nPageLines = int.Parse(RPTMaster.Rows[0]["nRowCounts"].ToString());
			sCustomerCondition = RPTMaster.Rows[0]["sDefaultCondition"].ToString();
			// A non-blank condition must be at least four characters long; for example, a
			// 10-character value keeps its last 6.
			if (sCustomerCondition.Trim().Length > 0) sCustomerCondition = sCustomerCondition.Substring(4, sCustomerCondition.Length - 4);

			if (!IsPostBack)
			{
				tbModalCode.Text = RPTMaster.Rows[0]["sTemplateCode"].ToString();
				tbModalName.Text = RPTMaster.Rows[0]["sTemplateName"].ToString();
				// txtsAOM tells ibtSave_Click whether to insert ("Add") or update ("Mod") the
				// master row.
				if (nTemplateID > 0)
					txtsAOM.Text = "Mod";
				else
					txtsAOM.Text = "Add";
				// Only component rows (nAreaType not "1") are listed, as "sValue(sFieldName)";
				// ibtAddCom_Click later reads the number that follows "dcobject" in these texts.
				for (int i = 0; i < RPTDetail.Rows.Count; i++)
				{
					if (RPTDetail.Rows[i]["nAreaType"].ToString() != "1")
					{
						ddlContainer.Items.Add(RPTDetail.Rows[i]["sValue"].ToString()
							+ "(" + RPTDetail.Rows[i]["sFieldName"].ToString() + ")");
						ddlContainer2.Items.Add(RPTDetail.Rows[i]["sValue"].ToString()
							+ "(" + RPTDetail.Rows[i]["sFieldName"].ToString() + ")");
					}
				}
				// Seeded only on the first visit; on postbacks the text box keeps the edited
				// string.
				tbComProperty.Text = "";
				tbComProperty.Text += sGetComponentStr();
			}
			myCDRC = new CustomDesignReportControl(plHead, plDetail, plFooter, Label12, ddlContainer2);
			myCDRC.addComponents(tbComProperty.Text);
			// The no-data message stays when the query returns no rows.
			Label12.Text = "没有有效数据！";
			DataTable dt;
			// An unsaved template is previewed from its nAreaType "1" rows; a saved one is loaded
			// by its ID.
			if (nTemplateID == 0)
				dt = GetTableNoID();
			else
				dt = new RptTemplateMasterDB().dtGetReportDataSet(nTemplateID, sCustomerCondition);
			if (dt.Rows.Count > 0) Label12.Text = myCDRC.CreateStaicTable(dt, 0, nPageLines);
		}

		#region Web 窗体设计器生成的代码
		/// <summary>
		/// InitializeComponent attaches Page_Load and the button handlers before base.OnInit runs.
		/// </summary>
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			base.OnInit(e);
			CALDETEC_PageInit(this);
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.rblRoType.SelectedIndexChanged += new System.EventHandler(this.rblRoType_SelectedIndexChanged);
			this.ibtAddCom.Click += new System.Web.UI.ImageClickEventHandler(this.ibtAddCom_Click);
			this.ibtDelCom.Click += new System.Web.UI.ImageClickEventHandler(this.ibtDelCom_Click);
			this.ibtSave.Click += new System.Web.UI.ImageClickEventHandler(this.ibtSave_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion
		/// <summary>
		/// Gives the margins to the border panels and the remainder to the content panels. With a
		/// width of 790 and side margins of 20 and 20, head, detail and footer become 750 wide. If
		/// the margins leave no width, 790 is used instead. The detail height is what is left after
		/// the top and bottom margins and the head and footer panels' own heights, with 1100 as the
		/// fallback page height.
		/// </summary>
		private void SetPageProperty()
		{
			plTop.Height = nTop;
			plBottom.Height = nBottom;
			plLeft.Width = nLeft;
			plRight.Width = nRight;
			if ((nWidth - nLeft - nRight) <= 0) nWidth = 790;
			plHead.Width = nWidth - nLeft - nRight;
			plDetail.Width = nWidth - nLeft - nRight;
			plFooter.Width = nWidth - nLeft - nRight;

			if ((nHeight - nTop - nBottom -
				(int)(plHead.Height.Value + plFooter.Height.Value)) <= 0) nHeight = 1100;
			plDetail.Height = nHeight - nTop - nBottom -
				(int)(plHead.Height.Value + plFooter.Height.Value);
		}

		private void rblRoType_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Index 1 shows the width and default-value inputs that ibtAddCom_Click reads for this
			// type; any other choice hides them and enables the caption again. Both branches clear
			// the caption.
			if (rblRoType.SelectedIndex == 1)//制表符
			{
				lbWidth.Visible = true;
				tbWidth.Visible = true;
				lDefaultValue.Visible = true;
				ddlDefaultValue.Visible = true;
				tbCaption.Text = "";
			}
			else
			{
				lbWidth.Visible = false;
				tbWidth.Visible = false;
				lDefaultValue.Visible = false;
				ddlDefaultValue.Visible = false;
				tbCaption.Enabled = true;
				tbCaption.Text = "";
			}
		}

		/// <summary>
		/// Returns "order^groupOrder^" for the first '^'-separated segment that contains FieldName,
		/// or "0^0^" when none does. For example, with "a&lt;1&lt;2&gt;^b&lt;3&lt;4&gt;^" and "b",
		/// the second segment matches; cutting through two '&lt;' leaves "4&gt;", so the result is
		/// "2^4^".
		/// </summary>
		private string GetOrderNoAndType(string OrderList, string FieldName)
		{
			string retvalue = "0^0^";
			int nOrder = 1;
			int nGroupOrder = 0;
			string sTemp = "";
			string s = OrderList;
			// The scan stops when no '^' remains after position 0, so an empty segment also ends
			// it.
			while (s.IndexOf("^") > 0)
			{
				sTemp = s.Substring(0, s.IndexOf("^"));
				// Matching is by substring, so the first segment that contains FieldName anywhere
				// wins.
				if (sTemp.IndexOf(FieldName) >= 0)
				{
					sTemp = sTemp.Remove(0, sTemp.IndexOf("<") + 1);
					sTemp = sTemp.Remove(0, sTemp.IndexOf("<") + 1);
					nGroupOrder = int.Parse(sTemp.Substring(0, sTemp.IndexOf(">")));
					retvalue = nOrder.ToString() + "^" + nGroupOrder.ToString() + "^";
					break;
				}
				s = s.Remove(0, s.IndexOf("^") + 1);
				nOrder++;
			}
			return retvalue;
		}

		/// <summary>
		/// Adds one component record to the designer string and refreshes the page; a blank caption
		/// adds nothing.
		/// </summary>
		private void ibtAddCom_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			if (tbCaption.Text.Trim().Equals("") || tbCaption.Text == null) return;

			int nItemNO = 1;
			int nMaxNO = 1;
			// Each item text must read like "Name(dcobject3)": the digits between "dcobject" and
			// the final character are parsed, so this example yields 4. The next name is one past
			// the highest number, or dcobject1 when the list is empty.
			for (int i = 0; i < ddlContainer.Items.Count; i++)
			{
				string sValue = ddlContainer.Items[i].Value;
				int ipos = sValue.IndexOf("dcobject");
				sValue = sValue.Substring(ipos + 8, sValue.Length - ipos - 1 - 8);
				nItemNO = int.Parse(sValue) + 1;
				if (nItemNO > nMaxNO) nMaxNO = nItemNO;
			}
			nItemNO = nMaxNO;
			string sName = "dcobject" + nItemNO.ToString();
			// 初始位置
			int nLeft = 40;
			int ntop = 20;
			// 设置标示内容
			string sCap = tbCaption.Text;
			// 控件编号
			int nControlHandleID = nItemNO;
			// 设置内容类型
			int nControlType = rblRoType.SelectedIndex;
			// For type 1 the caption comes from the default-value list, unless the 标示内容 entry is
			// selected, in which case the typed caption is used.
			if (nControlType == 1)
			{
				sCap = ddlDefaultValue.SelectedItem.Text;
				if (sCap == "标示内容") sCap = tbCaption.Text;
			}

			// 设置内容字体
			string sFieldFont = ddlFontName.SelectedItem.ToString();
			// 设置字体大小
			string sFontSize = ddlFontSize.SelectedItem.ToString();
			// 设置字体颜色
			string sFontColor = ddlFontColor.SelectedItem.Value;
			// 设置对齐方式
			int nAreaType = int.Parse(rblPosition.SelectedItem.Value);
			// 宽度
			try
			{
				// A width that is not an integer is replaced by 5 before use.
				int.Parse(tbWidth.Text);
			}
			catch (FormatException e1)
			{
				e1.Message.ToString();
				tbWidth.Text = "5";
			}
			// The width is entered in characters and stored multiplied by 18; for example, 5 gives
			// 90.
			int nControlWidth = int.Parse(tbWidth.Text) * 18;

			ddlContainer.Items.Add(sCap + "(" + sName.ToString() + ")");
			ddlContainer.SelectedIndex = -1;
			ddlContainer.SelectedIndex = ddlContainer.Items.Count - 1;
			// 组织属性

			string sItemValue = null;
			// The record holds eleven '^'-terminated fields in the order sGetComponentStr writes
			// and ibtSave_Click reads: name, left, top, caption, handle ID, type, font, size,
			// colour, area type, width. Nothing is escaped, so no field may contain '^'.
			// Concatenating onto null works because C# treats null as an empty string.
			sItemValue = sItemValue + sName + "^" + nLeft.ToString() + "^" + ntop.ToString() + "^";

			sItemValue = sItemValue + sCap + "^" + nControlHandleID.ToString() + "^" +
				nControlType + "^";

			sItemValue = sItemValue + sFieldFont + "^" + sFontSize + "^"
				+ sFontColor + "^";

			sItemValue = sItemValue + nAreaType.ToString() + "^"
				+ nControlWidth.ToString() + "^";

			// The new record goes at the end of the string.
			tbComProperty.Text += sItemValue;
			// 加入组件
			myCDRC.addComponents(tbComProperty.Text);
			// 刷新数据
			Page_Load(sender, e);
		}

		/// <summary>
		/// Removes the selected component from the list and, through myCDRC, from the designer
		/// string, matched by the item text; the page is then rebuilt.
		/// </summary>
		private void ibtDelCom_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			if (ddlContainer.SelectedItem == null) return;
			string myProperty = tbComProperty.Text;
			string myName = ddlContainer.SelectedItem.Text;
			ddlContainer.Items.Remove(ddlContainer.SelectedItem);
			tbComProperty.Text = myCDRC.removeComponants(myProperty, myName);
			// 刷新数据
			Page_Load(sender, e);
		}

		/// <summary>
		/// Replaces the component rows in RPTDetail with the records parsed from the designer
		/// string, saves the master row, and then stores every detail row under the template ID.
		/// </summary>
		private void ibtSave_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// 保存页面设计
			// 	前台必须不含<%;  %> 符号
			bool bReFresh = true;
			// 删除标志格
			for (int i = 0; i < RPTDetail.Rows.Count; i++)
			{
				if (RPTDetail.Rows[i]["nAreaType"].ToString() == "1")
				{
					continue;
				}
				else
				{
					RPTDetail.Rows.RemoveAt(i);
					// RemoveAt moves the following rows down, so i steps back to check the same
					// index again.
					i--;
				}
			}

			string myProperty = tbComProperty.Text;
			if (myProperty.Trim().Length > 0)
			{
				// The trailing '^' is cut first; two components give 22 fields, 22 / 11 = 2
				// records. Integer division drops any incomplete trailing record.
				myProperty = myProperty.Substring(0, myProperty.Length - 1);
				string[] vProperty = myProperty.Split('^');
				for (int i = 0; i < vProperty.Length / 11; i++)
				{
					string sFieldName = vProperty[i * 11 + 0];
					int nLeft = int.Parse(vProperty[i * 11 + 1]);
					int nTop = int.Parse(vProperty[i * 11 + 2]);
					string sValue = vProperty[i * 11 + 3];
					int nControlHandleID = int.Parse(vProperty[i * 11 + 4]);
					int nControlType = int.Parse(vProperty[i * 11 + 5]);
					string sFieldFont = vProperty[i * 11 + 6];
					// The font size is the list item's text, so it must be an integer here.
					int nFieldFontSize = int.Parse(vProperty[i * 11 + 7]);
					string sFontColor = vProperty[i * 11 + 8];
					int nAreaType = int.Parse(vProperty[i * 11 + 9]);
					int nControlWidth = int.Parse(vProperty[i * 11 + 10]);

					NewRow = RPTDetail.NewRow();
					NewRow["nAreaType"] = nAreaType;
					NewRow["nControlHandleID"] = nControlHandleID.ToString();
					NewRow["nControlType"] = nControlType;
					NewRow["nControlWidth"] = nControlWidth;
					NewRow["nFieldFontSize"] = nFieldFontSize;
					NewRow["nLeftPosition"] = nLeft;
					NewRow["nTopPosition"] = nTop;
					NewRow["sFieldFont"] = sFieldFont;
					NewRow["sFieldName"] = sFieldName;
					// The string carries no separate display name, so the field name is used for
					// both columns.
					NewRow["sFieldNameCHN"] = sFieldName;
					NewRow["sValue"] = sValue;
					NewRow["sFontColor"] = sFontColor;
					RPTDetail.Rows.Add(NewRow);
				}
			}
			CheckData myCheck = new CheckData();
			RPTMaster.Rows[0]["sTemplateCode"] = tbModalCode.Text;
			RPTMaster.Rows[0]["sTemplateName"] = tbModalName.Text;
			RptTemplateMasterDB myMaster = new RptTemplateMasterDB();
			RptTemplateMasterDetail myMasterDetail = new RptTemplateMasterDetail();
			// Each numeric master field is copied only when CheckData says its text is an integer;
			// the others are left unset.
			if (myCheck.IfStrToInt(RPTMaster.Rows[0]["nBottomMargin"].ToString()))
				myMasterDetail.nBottomMargin = int.Parse(RPTMaster.Rows[0]["nBottomMargin"].ToString());
			if (myCheck.IfStrToInt(RPTMaster.Rows[0]["nFieldFontSize"].ToString()))
				myMasterDetail.nFieldFontSize = int.Parse(RPTMaster.Rows[0]["nFieldFontSize"].ToString());
			if (myCheck.IfStrToInt(RPTMaster.Rows[0]["nLeftMargin"].ToString()))
				myMasterDetail.nLeftMargin = int.Parse(RPTMaster.Rows[0]["nLeftMargin"].ToString());
			if (myCheck.IfStrToInt(RPTMaster.Rows[0]["nRighMargin"].ToString()))
				myMasterDetail.nRighMargin = int.Parse(RPTMaster.Rows[0]["nRighMargin"].ToString());
			if (myCheck.IfStrToInt(RPTMaster.Rows[0]["nRowCounts"].ToString()))
				myMasterDetail.nRowCounts = int.Parse(RPTMaster.Rows[0]["nRowCounts"].ToString());
			if (myCheck.IfStrToInt(RPTMaster.Rows[0]["nTemplateHeight"].ToString()))
				myMasterDetail.nTemplateHeight = int.Parse(RPTMaster.Rows[0]["nTemplateHeight"].ToString());
			if (myCheck.IfStrToInt(RPTMaster.Rows[0]["nTemplateWidth"].ToString()))
				myMasterDetail.nTemplateWidth = int.Parse(RPTMaster.Rows[0]["nTemplateWidth"].ToString());
			if (myCheck.IfStrToInt(RPTMaster.Rows[0]["nTopMargin"].ToString()))
				myMasterDetail.nTopMargin = int.Parse(RPTMaster.Rows[0]["nTopMargin"].ToString());
			if (myCheck.IfStrToInt(RPTMaster.Rows[0]["nObjectID"].ToString()))
				myMasterDetail.nObjectID = int.Parse(RPTMaster.Rows[0]["nObjectID"].ToString());
			if (myCheck.IfStrToInt(RPTMaster.Rows[0]["nProjectID"].ToString()))
				myMasterDetail.nProjectID = int.Parse(RPTMaster.Rows[0]["nProjectID"].ToString());
			myMasterDetail.sFieldFont = RPTMaster.Rows[0]["sFieldFont"].ToString();
			myMasterDetail.sModuleCode = RPTMaster.Rows[0]["sModuleCode"].ToString();
			myMasterDetail.sModuleName = RPTMaster.Rows[0]["sModuleName"].ToString();
			myMasterDetail.sTemplateCode = RPTMaster.Rows[0]["sTemplateCode"].ToString();
			myMasterDetail.sTemplateName = RPTMaster.Rows[0]["sTemplateName"].ToString();
			myMasterDetail.sDefaultCondition = RPTMaster.Rows[0]["sDefaultCondition"].ToString();
			myMasterDetail.sChineseCondition = RPTMaster.Rows[0]["sChineseCondition"].ToString();


			TraceDebug.nWriteLog(0, "自定义报表:界面层", "ibtSave_Click", myMasterDetail, typeof(RptTemplateMasterDetail));
			int nReturn = 0;
			// An insert is used on the first save; after that, the ID from the master row selects
			// the record to update.
			if (txtsAOM.Text == "Add")
				nReturn = myMaster.nInsertRptTemplateMaster(myMasterDetail);
			else
			{
				myMasterDetail.nTemplateID = int.Parse(RPTMaster.Rows[0]["nTemplateID"].ToString());
				nReturn = myMaster.nUpdateRptTemplateMaster(myMasterDetail);
			}
			TraceDebug.nWriteLog(0, "自定义报表:界面层", "ibtSave_Click", nReturn.ToString());
			// A positive insert result is taken as the new template ID and written into the master
			// row, which the detail inserts below read. A negative result is an error code: it is
			// shown in an alert and keeps txtsAOM from switching to Mod.
			if (nReturn > 0 && txtsAOM.Text == "Add")
				RPTMaster.Rows[0]["nTemplateID"] = nReturn;
			else if (nReturn < 0)
			{
				string Script = "<script language= javascript>alert('操作数据库错误："
					+ CheckData.nErrorNoToErrorString(nReturn) + "');</script>";
				Response.Write(Script);
				bReFresh = false;
			}
			nReturn = int.Parse(RPTMaster.Rows[0]["nTemplateID"].ToString());
			// When updating, all stored detail rows of the template are deleted first, so the rows
			// stored afterwards match RPTDetail.
			if (txtsAOM.Text != "Add")
				nReturn = myMaster.nDeleteRptTemplateDetailByTemplateID(nReturn);
			if (nReturn < 0)
			{
				string Script = "<script language= javascript>alert('操作数据库错误："
					+ CheckData.nErrorNoToErrorString(nReturn) + "');</script>";
				Response.Write(Script);
			}

			// 将数据写入
			nReturn = int.Parse(RPTMaster.Rows[0]["nTemplateID"].ToString());
			RptTemplateDetailDB myDetail = new RptTemplateDetailDB();
			// Inserts every RPTDetail row, the kept nAreaType "1" rows and the rebuilt components
			// alike. The first failure raises an alert and stops the loop, and the rows inserted
			// before it stay stored.
			for (int i = 0; i < RPTDetail.Rows.Count; i++)
			{
				RptTemplateDetailDetail myDetailDetail = new RptTemplateDetailDetail();
				myDetailDetail.nTemplateID = nReturn;
				if (myCheck.IfStrToInt(RPTDetail.Rows[i]["nAreaType"].ToString()))
					myDetailDetail.nAreaType = int.Parse(RPTDetail.Rows[i]["nAreaType"].ToString());
				if (myCheck.IfStrToInt(RPTDetail.Rows[i]["nControlHandleID"].ToString()))
					myDetailDetail.nControlHandleID = int.Parse(RPTDetail.Rows[i]["nControlHandleID"].ToString());
				if (myCheck.IfStrToInt(RPTDetail.Rows[i]["nControlType"].ToString()))
					myDetailDetail.nControlType = int.Parse(RPTDetail.Rows[i]["nControlType"].ToString());
				if (myCheck.IfStrToInt(RPTDetail.Rows[i]["nControlWidth"].ToString()))
					myDetailDetail.nControlWidth = int.Parse(RPTDetail.Rows[i]["nControlWidth"].ToString());
				if (myCheck.IfStrToInt(RPTDetail.Rows[i]["nFieldFontSize"].ToString()))
					myDetailDetail.nFieldFontSize = int.Parse(RPTDetail.Rows[i]["nFieldFontSize"].ToString());
				if (myCheck.IfStrToInt(RPTDetail.Rows[i]["nGroupLevel"].ToString()))
					myDetailDetail.nGroupLevel = int.Parse(RPTDetail.Rows[i]["nGroupLevel"].ToString());
				if (myCheck.IfStrToInt(RPTDetail.Rows[i]["nLeftPosition"].ToString()))
					myDetailDetail.nLeftPosition = int.Parse(RPTDetail.Rows[i]["nLeftPosition"].ToString());
				if (myCheck.IfStrToInt(RPTDetail.Rows[i]["nSortOrder"].ToString()))
					myDetailDetail.nSortOrder = int.Parse(RPTDetail.Rows[i]["nSortOrder"].ToString());
				if (myCheck.IfStrToInt(RPTDetail.Rows[i]["nSortUpDown"].ToString()))
					myDetailDetail.nSortUpDown = int.Parse(RPTDetail.Rows[i]["nSortUpDown"].ToString());
				if (myCheck.IfStrToInt(RPTDetail.Rows[i]["nTopPosition"].ToString()))
					myDetailDetail.nTopPosition = int.Parse(RPTDetail.Rows[i]["nTopPosition"].ToString());
				if (myCheck.IfStrToInt(RPTDetail.Rows[i]["nValueLen"].ToString()))
					myDetailDetail.nValueLen = int.Parse(RPTDetail.Rows[i]["nValueLen"].ToString());
				if (myCheck.IfStrToInt(RPTDetail.Rows[i]["nAtivityStatus"].ToString()))
					myDetailDetail.nAtivityStatus = int.Parse(RPTDetail.Rows[i]["nAtivityStatus"].ToString());
				if (myCheck.IfStrToInt(RPTDetail.Rows[i]["nGroupOrder"].ToString()))
					myDetailDetail.nGroupOrder = int.Parse(RPTDetail.Rows[i]["nGroupOrder"].ToString());
				myDetailDetail.sFieldFont = RPTDetail.Rows[i]["sFieldFont"].ToString();
				myDetailDetail.sFieldFormat = RPTDetail.Rows[i]["sFieldFormat"].ToString();
				myDetailDetail.sFieldName = RPTDetail.Rows[i]["sFieldName"].ToString();
				myDetailDetail.sFieldNameCHN = RPTDetail.Rows[i]["sFieldNameCHN"].ToString();
				myDetailDetail.sFieldType = RPTDetail.Rows[i]["sFieldType"].ToString();
				myDetailDetail.sFontColor = RPTDetail.Rows[i]["sFontColor"].ToString();
				myDetailDetail.sGroupFieldName = RPTDetail.Rows[i]["sGroupFieldName"].ToString();
				myDetailDetail.sGroupType = RPTDetail.Rows[i]["sGroupType"].ToString();
				myDetailDetail.sValue = RPTDetail.Rows[i]["sValue"].ToString();
				myDetailDetail.sValueType = RPTDetail.Rows[i]["sValueType"].ToString();

				TraceDebug.nWriteLog(0, "自定义报表:界面层", "ibtSave_Click", myDetailDetail, typeof(RptTemplateDetailDetail));
				int nReturn1 = myDetail.nInsertRptTemplateDetail(myDetailDetail);

				TraceDebug.nWriteLog(0, "自定义报表:界面层", "ibtSave_Click", nReturn1.ToString());
				if (nReturn1 < 0)
				{
					string Script = "<script language= javascript>alert('操作数据库错误："
						+ CheckData.nErrorNoToErrorString(nReturn1) + "');</script>";
					Response.Write(Script);
					break;
				}

			}
			// After a successful master insert, the next save goes through the update path.
			if (bReFresh && txtsAOM.Text == "Add") txtsAOM.Text = "Mod";
		}

		/// <summary>
		/// Sends the user back to the module list when either session table is missing;
		/// Response.Redirect with a single argument ends the response, so Page_Load goes no
		/// further.
		/// </summary>
		private void bCheckTableExist()
		{
			if (Session["RPTMaster"] == null || Session["RPTDetail"] == null)
			{
				Response.Redirect("ReportModuleList.aspx");
			}
		}

		/// <summary>
		/// Builds the designer string from the component rows, skipping nAreaType "1". Every value
		/// is followed by '^', in the order that ibtAddCom_Click writes and ibtSave_Click parses.
		/// </summary>
		private string sGetComponentStr()
		{
			string CompString = "";
			for (int i = 0; i < RPTDetail.Rows.Count; i++)
			{
				if (RPTDetail.Rows[i]["nAreaType"].ToString() == "1")
				{
					continue;
				}
				CompString = CompString + RPTDetail.Rows[i]["sFieldName"].ToString() + "^";

				CompString = CompString + RPTDetail.Rows[i]["nLeftPosition"].ToString() + "^";
				CompString = CompString + RPTDetail.Rows[i]["nTopPosition"].ToString() + "^";
				CompString = CompString + RPTDetail.Rows[i]["sValue"].ToString() + "^";
				CompString = CompString + RPTDetail.Rows[i]["nControlHandleID"].ToString() + "^";
				CompString = CompString + RPTDetail.Rows[i]["nControlType"].ToString() + "^";

				CompString = CompString + RPTDetail.Rows[i]["sFieldFont"].ToString() + "^";
				CompString = CompString + RPTDetail.Rows[i]["nFieldFontSize"].ToString() + "^";
				CompString = CompString + RPTDetail.Rows[i]["sFontColor"].ToString() + "^";
				CompString = CompString + RPTDetail.Rows[i]["nAreaType"].ToString() + "^";

				CompString = CompString + RPTDetail.Rows[i]["nControlWidth"].ToString() + "^";

			}
			return CompString;
		}
		/// <summary>
		/// Previews a template that has no stored ID: only the nAreaType "1" rows become detail
		/// objects with template ID 0, and the query receives them together with the condition,
		/// object ID and project ID.
		/// </summary>
		private DataTable GetTableNoID()
		{
			CheckData myCheck = new CheckData();
			int nCount = 0;
			for (int j = 0; j < RPTDetail.Rows.Count; j++)
				if (RPTDetail.Rows[j]["nAreaType"].ToString() != "1")
					nCount++;
			// The array is sized to the nAreaType "1" rows only; for example, 5 rows with 2 such
			// rows give nCount 3 and a length of 2.
			RptTemplateDetailDetail[] vRptTemplateDetail
				= new RptTemplateDetailDetail[RPTDetail.Rows.Count - nCount];
			int i = 0;
			for (int j = 0; j < RPTDetail.Rows.Count; j++)
			{
				if (RPTDetail.Rows[j]["nAreaType"].ToString() != "1")
				{
					continue;

				}
				RptTemplateDetailDetail myDetailDetail = new RptTemplateDetailDetail();
				myDetailDetail.nTemplateID = 0;
				if (myCheck.IfStrToInt(RPTDetail.Rows[j]["nAreaType"].ToString()))
					myDetailDetail.nAreaType = int.Parse(RPTDetail.Rows[j]["nAreaType"].ToString());
				if (myCheck.IfStrToInt(RPTDetail.Rows[j]["nControlHandleID"].ToString()))
					myDetailDetail.nControlHandleID = int.Parse(RPTDetail.Rows[j]["nControlHandleID"].ToString());
				if (myCheck.IfStrToInt(RPTDetail.Rows[j]["nControlType"].ToString()))
					myDetailDetail.nControlType = int.Parse(RPTDetail.Rows[j]["nControlType"].ToString());
				if (myCheck.IfStrToInt(RPTDetail.Rows[j]["nControlWidth"].ToString()))
					myDetailDetail.nControlWidth = int.Parse(RPTDetail.Rows[j]["nControlWidth"].ToString());
				if (myCheck.IfStrToInt(RPTDetail.Rows[j]["nFieldFontSize"].ToString()))
					myDetailDetail.nFieldFontSize = int.Parse(RPTDetail.Rows[j]["nFieldFontSize"].ToString());
				if (myCheck.IfStrToInt(RPTDetail.Rows[j]["nGroupLevel"].ToString()))
					myDetailDetail.nGroupLevel = int.Parse(RPTDetail.Rows[j]["nGroupLevel"].ToString());
				if (myCheck.IfStrToInt(RPTDetail.Rows[j]["nLeftPosition"].ToString()))
					myDetailDetail.nLeftPosition = int.Parse(RPTDetail.Rows[j]["nLeftPosition"].ToString());
				if (myCheck.IfStrToInt(RPTDetail.Rows[j]["nSortOrder"].ToString()))
					myDetailDetail.nSortOrder = int.Parse(RPTDetail.Rows[j]["nSortOrder"].ToString());
				if (myCheck.IfStrToInt(RPTDetail.Rows[j]["nSortUpDown"].ToString()))
					myDetailDetail.nSortUpDown = int.Parse(RPTDetail.Rows[j]["nSortUpDown"].ToString());
				if (myCheck.IfStrToInt(RPTDetail.Rows[j]["nTopPosition"].ToString()))
					myDetailDetail.nTopPosition = int.Parse(RPTDetail.Rows[j]["nTopPosition"].ToString());
				if (myCheck.IfStrToInt(RPTDetail.Rows[j]["nValueLen"].ToString()))
					myDetailDetail.nValueLen = int.Parse(RPTDetail.Rows[j]["nValueLen"].ToString());
				if (myCheck.IfStrToInt(RPTDetail.Rows[j]["nAtivityStatus"].ToString()))
					myDetailDetail.nAtivityStatus = int.Parse(RPTDetail.Rows[j]["nAtivityStatus"].ToString());
				if (myCheck.IfStrToInt(RPTDetail.Rows[j]["nGroupOrder"].ToString()))
					myDetailDetail.nGroupOrder = int.Parse(RPTDetail.Rows[j]["nGroupOrder"].ToString());
				myDetailDetail.sFieldFont = RPTDetail.Rows[j]["sFieldFont"].ToString();
				myDetailDetail.sFieldFormat = RPTDetail.Rows[j]["sFieldFormat"].ToString();
				myDetailDetail.sFieldName = RPTDetail.Rows[j]["sFieldName"].ToString();
				myDetailDetail.sFieldNameCHN = RPTDetail.Rows[j]["sFieldNameCHN"].ToString();
				myDetailDetail.sFieldType = RPTDetail.Rows[j]["sFieldType"].ToString();
				myDetailDetail.sFontColor = RPTDetail.Rows[j]["sFontColor"].ToString();
				myDetailDetail.sGroupFieldName = RPTDetail.Rows[j]["sGroupFieldName"].ToString();
				myDetailDetail.sGroupType = RPTDetail.Rows[j]["sGroupType"].ToString();
				myDetailDetail.sValue = RPTDetail.Rows[j]["sValue"].ToString();
				myDetailDetail.sValueType = RPTDetail.Rows[j]["sValueType"].ToString();
				vRptTemplateDetail[i] = myDetailDetail;
				i++;
			}
			return new RptTemplateMasterDB().dtGetReportDataSet(vRptTemplateDetail, sCustomerCondition, nObjectId, nProjectID);
		}
	}

}
