/*
 * Drives the third step of a report-definition wizard. It reads the report master and detail
 * tables from session and lists the data-dictionary fields of the report's object. The user builds
 * a list of filter conditions and edits the page layout numbers. Each condition is a list item
 * whose Value is a query fragment and whose Text is a readable description; btNext_Click and
 * btPrintView_Click join them with " and ", and SetCondition splits the stored strings back into
 * items on first load. Page_Load must run bCheckTableExist before the session tables are read, and
 * the field table shared through Session["RPTDetailTemp"] is dropped when the user leaves by Prior
 * or Next.
 */
namespace CALDETEC.Web.StatisticReport.CustomerDefineReport
{
	using System;
	using System.Data;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using CALDETEC.Web.StatisticReport.CustomerDefine;	
	using CALDETEC.Common.Data;
	using CALDETEC.DataAccess;

	/// <summary>
	///		Summary description for ReportStep3.
	/// </summary>
	public class ReportStep3 : PageBase
	{
		protected System.Web.UI.WebControls.Label Label2;
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.ListBox lbField;
		protected System.Web.UI.WebControls.Label Label4;
		protected System.Web.UI.WebControls.Label Label6;
		protected System.Web.UI.WebControls.DropDownList ddlStatement;
		protected System.Web.UI.WebControls.Label Label7;
		protected System.Web.UI.WebControls.TextBox tbValue;
		protected System.Web.UI.WebControls.ImageButton btAdd;
		protected System.Web.UI.WebControls.ImageButton btRemove;
		protected System.Web.UI.WebControls.ListBox lbStatement;
		protected System.Web.UI.WebControls.Label Label3;
		protected System.Web.UI.WebControls.Label Label14;
		protected System.Web.UI.WebControls.TextBox tbPageHeight;
		protected System.Web.UI.WebControls.Label Label13;
		protected System.Web.UI.WebControls.TextBox tbPageWidth;
		protected System.Web.UI.WebControls.Label Label8;
		protected System.Web.UI.WebControls.Label Label9;
		protected System.Web.UI.WebControls.TextBox tbPageTop;
		protected System.Web.UI.WebControls.Label Label10;
		protected System.Web.UI.WebControls.TextBox tbPageBottom;
		protected System.Web.UI.WebControls.Label Label11;
		protected System.Web.UI.WebControls.TextBox tbPageLeft;
		protected System.Web.UI.WebControls.Label Label12;
		protected System.Web.UI.WebControls.TextBox tbPageRight;
		protected System.Web.UI.WebControls.Label Label5;
		protected System.Web.UI.WebControls.TextBox tbTableLines;
		protected System.Web.UI.WebControls.ImageButton btPrintView;
		protected System.Web.UI.WebControls.TextBox tbDataView;
		protected System.Web.UI.WebControls.ImageButton btnPrior;
		protected System.Web.UI.WebControls.ImageButton btNext;

		/// <summary>
		/// Master row for the report being defined, read from session; every use reads only row 0,
		/// so at least one row is expected.
		/// </summary>
		public DataTable RPTMaster;
		public DataTable RPTDetail;
		/// <summary>
		/// One row per data-dictionary field of the report's object. Only sFieldName, sFieldNameCHN
		/// and sFieldType are filled, and the field handlers use it to look up a field's type by
		/// name.
		/// </summary>
		public DataTable RPTDetailTemp;
		/// <summary>
		/// Carries the nProjectID query value across postbacks so the navigation buttons can
		/// rebuild their URLs.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtnProjectID;
		/// <summary>
		/// Scratch row reused on each pass of the loop in GetDataField.
		/// </summary>
		public DataRow NewRow;


		/// <summary>
		/// Page_Load
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void Page_Load(object sender, System.EventArgs e)
		{
			// 检查能否打开此页面
			bCheckTableExist();

			// These casts rely on bCheckTableExist having already redirected when either session
			// entry is missing.
			RPTMaster = (DataTable)Session["RPTMaster"];
			RPTDetail = (DataTable)Session["RPTDetail"];

			// 根据“Data Source”列表（存储报表所有字段）生成临时“Data Source”列表

			// 如果临时列表不存在，则新建一个
			if (Session["RPTDetailTemp"] == null)
			{
				// The column names match the detail table's, though this page fills only the field
				// name, display name and type.
				RPTDetailTemp = new DataTable();
				RPTDetailTemp.Columns.Add(new DataColumn("nAreaType",typeof(int)));
				RPTDetailTemp.Columns.Add(new DataColumn("nControlHandleID",typeof(int)));
				RPTDetailTemp.Columns.Add(new DataColumn("nControlType",typeof(int)));
				RPTDetailTemp.Columns.Add(new DataColumn("nControlWidth",typeof(int)));
				RPTDetailTemp.Columns.Add(new DataColumn("nFieldFontSize",typeof(int)));
				RPTDetailTemp.Columns.Add(new DataColumn("nGroupLevel",typeof(int)));
				RPTDetailTemp.Columns.Add(new DataColumn("nLeftPosition",typeof(int)));
				RPTDetailTemp.Columns.Add(new DataColumn("nSortOrder",typeof(int)));
				RPTDetailTemp.Columns.Add(new DataColumn("nSortUpDown",typeof(int)));
				RPTDetailTemp.Columns.Add(new DataColumn("nTemplateID",typeof(int)));
				RPTDetailTemp.Columns.Add(new DataColumn("nTopPosition",typeof(int)));
				RPTDetailTemp.Columns.Add(new DataColumn("nValueLen",typeof(int)));
				RPTDetailTemp.Columns.Add(new DataColumn("nAtivityStatus",typeof(int)));
				RPTDetailTemp.Columns.Add(new DataColumn("nGroupOrder",typeof(int)));
				RPTDetailTemp.Columns.Add(new DataColumn("nTemplateDetailID",typeof(int)));
				RPTDetailTemp.Columns.Add(new DataColumn("sFieldFont",typeof(string)));
				RPTDetailTemp.Columns.Add(new DataColumn("sFieldFormat",typeof(string)));
				RPTDetailTemp.Columns.Add(new DataColumn("sFieldName",typeof(string)));
				RPTDetailTemp.Columns.Add(new DataColumn("sFieldNameCHN",typeof(string)));
				RPTDetailTemp.Columns.Add(new DataColumn("sFieldType",typeof(string)));
				RPTDetailTemp.Columns.Add(new DataColumn("sFontColor",typeof(string)));
				RPTDetailTemp.Columns.Add(new DataColumn("sGroupFieldName",typeof(string)));
				RPTDetailTemp.Columns.Add(new DataColumn("sGroupType",typeof(string)));
				RPTDetailTemp.Columns.Add(new DataColumn("sValue",typeof(string)));
				RPTDetailTemp.Columns.Add(new DataColumn("sValueType",typeof(string)));

				// Stored in session so that later postbacks reuse this instance and its rows
				// instead of building an empty one.
				Session["RPTDetailTemp"] = RPTDetailTemp;
			}
			else
				RPTDetailTemp = (DataTable)Session["RPTDetailTemp"];

			// 页面为第一次加载
			if (!IsPostBack)
			{				
				// If the query has no nProjectID, the indexer yields null and ToString throws a
				// NullReferenceException.
				txtnProjectID.Text = Request.Params["nProjectID"].ToString();
				// 设置数据源显示视图
				tbDataView.Text += RPTMaster.Rows[0]["sTemplateName"].ToString();
				// The code is appended in angle brackets only when it is not blank; for example,
				// name "Sales" and code "S01" add "Sales<S01>" to the box's existing text.
				if (RPTMaster.Rows[0]["sTemplateCode"].ToString().Trim().Length > 0)
					tbDataView.Text += "<" + RPTMaster.Rows[0]["sTemplateCode"].ToString() +">";
				
				// 标签数据初始化
				setLBFieldData();
			}
		}


		protected override void OnInit(EventArgs e)
		{
			//
			// CODEGEN: This call is required by the ASP.NET Web Form Designer.
			//
			InitializeComponent();
			base.OnInit(e);

			//权限处理
			this.CALDETEC_PageInit(this);
		}
		
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{    
			this.lbField.SelectedIndexChanged += new System.EventHandler(this.lbField_SelectedIndexChanged);
			this.btAdd.Click += new System.Web.UI.ImageClickEventHandler(this.btAdd_Click);
			this.btRemove.Click += new System.Web.UI.ImageClickEventHandler(this.btRemove_Click);
			this.btnPrior.Click += new System.Web.UI.ImageClickEventHandler(this.btnPrior_Click);
			this.btNext.Click += new System.Web.UI.ImageClickEventHandler(this.btNext_Click);
			this.btPrintView.Click += new System.Web.UI.ImageClickEventHandler(this.btPrintView_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		}

		/// <summary>
		/// 数据源初始化
		/// </summary>
		/// <param name="ObjectID"></param>
		private void GetDataField(int ObjectID)
		{
			// 初始化标签显示
			lbField.Items.Clear();
			// Both are cleared together so the list box and the temp table hold the same fields in
			// the same order; if the dictionary returns nothing, both stay empty.
			RPTDetailTemp.Rows.Clear();
			DataDictionaryDetailDB myBD = new DataDictionaryDetailDB();
			// The filter is passed as "=" followed by the id, so ObjectID 12 sends "=12".
			DataDictionaryDetailDetail[] myFDS = myBD.GetDataDictionaryDetailInfo("*","nObjectID","="+ObjectID.ToString()) ;
			if (myFDS == null || myFDS.Length == 0)
				return ;
			for (int i=0; i<=myFDS.Length-1; i++)
			{
				// Text is the display name and Value is the field name; the handlers use Value to
				// find the matching temp row.
				lbField.Items.Add(new ListItem(myFDS[i].sFieldNameCHN,myFDS[i].sFieldName));
				
				NewRow = RPTDetailTemp.NewRow();
				NewRow["sFieldName"] = myFDS[i].sFieldName;
				NewRow["sFieldNameCHN"] = myFDS[i].sFieldNameCHN;
				NewRow["sFieldType"] = myFDS[i].sType;

				RPTDetailTemp.Rows.Add(NewRow);
			}
		}
		// 数据绑定
		private void setLBFieldData()
		{
			// 数据源设置
			GetDataField(int.Parse(RPTMaster.Rows[0]["nObjectID"].ToString()));

			// 布局设置
			tbPageTop.Text = RPTMaster.Rows[0]["nTopMargin"].ToString();
			tbPageBottom.Text = RPTMaster.Rows[0]["nBottomMargin"].ToString();
			tbPageLeft.Text = RPTMaster.Rows[0]["nLeftMargin"].ToString();
			tbPageRight.Text = RPTMaster.Rows[0]["nRighMargin"].ToString();
			tbTableLines.Text = RPTMaster.Rows[0]["nRowCounts"].ToString();
			tbPageWidth.Text = RPTMaster.Rows[0]["nTemplateWidth"].ToString();
			tbPageHeight.Text = RPTMaster.Rows[0]["nTemplateHeight"].ToString();

			// 条件设置
			SetCondition(RPTMaster.Rows[0]["sDefaultCondition"].ToString(),RPTMaster.Rows[0]["sChineseCondition"].ToString());
		}


		/// <summary>
		/// 操作过程：当选中某一字段后，根据字段类型确定“Value”的默认值
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void lbField_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// 未选中
			if (lbField.SelectedItem == null)
				return ;

			string sFieldName = lbField.SelectedItem.Value;
			string sFieldType = "";

			// The operator drop-down is reset to its first entry every time a different field is
			// picked.
			ddlStatement.SelectedIndex = 0;

			// 确定字段类型
			for (int i=0;i<RPTDetailTemp.Rows.Count;i++)
				if (RPTDetailTemp.Rows[i]["sFieldName"].ToString() == sFieldName)
				{
					// The first row with a matching name wins. If no row matches, sFieldType stays
					// empty and the value box is cleared.
					sFieldType = RPTDetailTemp.Rows[i]["sFieldType"].ToString();
					break;
				}
			// 根据字段类型确定“Value”的默认值
			if (sFieldType == "int" || sFieldType == "money" || sFieldType == "float" || sFieldType == "numeric" || sFieldType == "decimal")
				tbValue.Text = "0";
			else if (sFieldType == "datetime")
				tbValue.Text = DateTime.Today.ToShortDateString();
			else
				tbValue.Text = "";
		}

		// 设置过滤条件
		// (nProjectID = 953 and nProgressID = 13222 and nCurrentPayStage = 1)
		private void SetCondition(string sCondition, string sConditionChn)
		{
			// 检查是否存在条件
			if (sCondition.Trim().Length == 0 && sConditionChn.Trim().Length == 0)
				return ;

			// 将“ and ”替换为分隔符
			sCondition = sCondition.Replace(" and ","\u0001");
			sConditionChn = sConditionChn.Replace(" and ","\u0001");
			
			// 变为数组
			string[] sConditionArry = sCondition.Split('\u0001');
			// A stored string from btNext_Click starts with " and ", so the first element is empty
			// and skipped. For example, " and a = 1 and b = 'x'" gives "", "a = 1" and "b = 'x'".
			// Readable texts are paired by index, and the raw condition is shown when the readable
			// list is shorter.
			string[] sConditionArryChn = sConditionChn.Split('\u0001');
			
			// 得到条件
			for (int i=0;i<sConditionArry.Length;i++)
				if (sConditionArry[i].Trim().Length > 0)
					lbStatement.Items.Add(new ListItem(i < sConditionArryChn.Length ? sConditionArryChn[i] : sConditionArry[i],sConditionArry[i]));
		}
	
		#region 事件
		// 增加
		private void btAdd_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// 未选中
			if (lbField.SelectedItem == null)
				return ;

			// 值定义
			string sFieldName = lbField.SelectedItem.Value;
			// The description is built from the display text, and the fragment from the field
			// name, the operator value and the typed value.
			string sFieldDesc = lbField.SelectedItem.Text;
			string sFieldType = "";

			// 确定字段类型
			for (int i=0;i<RPTDetailTemp.Rows.Count;i++)
				if (RPTDetailTemp.Rows[i]["sFieldName"].ToString() == sFieldName)
				{
					sFieldType = RPTDetailTemp.Rows[i]["sFieldType"].ToString();
					break;
				}
			// 根据字段类型确定“Value”值的处理方式
			if (sFieldType == "int" || sFieldType == "money" || sFieldType == "float" || sFieldType == "numeric" || sFieldType == "decimal")
			{
				// The number shown is the current item count plus one, so with two items already
				// listed the new one reads "条件3 : ...".
				sFieldDesc = "条件" + (lbStatement.Items.Count + 1) + " : " + sFieldDesc + " " + ddlStatement.SelectedItem.Text + " " + tbValue.Text;
				try
				{
					// float.Parse normalises the typed number, so "0012.50" becomes 12.5. A
					// FormatException or OverflowException returns before anything is added,
					// leaving the list unchanged.
					sFieldName = sFieldName + " " + ddlStatement.SelectedItem.Value + " " + float.Parse(tbValue.Text) +" ";
				}
				catch (FormatException)
				{
					return ;
				}
				catch (OverflowException)
				{
					return ;
				}
			}
			else if (sFieldType == "datetime")
			{
				sFieldDesc = "条件" + (lbStatement.Items.Count + 1) + " : " + sFieldDesc + " " + ddlStatement.SelectedItem.Text + " " + tbValue.Text;
				try
				{
					// The date is reparsed and written back as a quoted short date in the current
					// culture; text that is not a date leaves the list unchanged.
					sFieldName = sFieldName + " " + ddlStatement.SelectedItem.Value + " '" + DateTime.Parse(tbValue.Text).ToShortDateString() +"'";
				}
				catch (FormatException)
				{
					return ;
				}
			}
			else
			{
				sFieldDesc = "条件" + (lbStatement.Items.Count + 1) + " : " + sFieldDesc + " " + ddlStatement.SelectedItem.Text + " " + tbValue.Text;
				// Text values get single quotes doubled, and "like" wraps the value in % on both
				// sides. For example, O'Neil with like gives name like '%O''Neil%'.
				if (ddlStatement.SelectedItem.Value == "like")
					sFieldName = sFieldName + " " + ddlStatement.SelectedItem.Value + " '%" + EscapeConditionValue(tbValue.Text) + "%'";
				else
					sFieldName = sFieldName + " " + ddlStatement.SelectedItem.Value + " '" + EscapeConditionValue(tbValue.Text) +"'";
			}
			lbStatement.Items.Add(new ListItem(sFieldDesc,sFieldName));
		}

		// 条件值中的单引号转义为两个单引号
		private string EscapeConditionValue(string sValue)
		{
			// Doubles each single quote, so "it's" becomes "it''s" inside a quoted literal.
			return sValue.Replace("'", "''");
		}

		// 对URL参数值进行编码
		private string EncodeUrlValue(string sValue)
		{
			// UrlEncode leaves apostrophes as they are, so they are replaced with %27 to keep the
			// value from ending the single-quoted string in the window.open script.
			return HttpUtility.UrlEncode(sValue).Replace("'", "%27");
		}

		// 删除
		private void btRemove_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			if (lbStatement.SelectedItem == null)
				return ;
			// Removes only the selected condition; the numbers in the other items' texts are left
			// as they were.
			lbStatement.Items.RemoveAt(lbStatement.SelectedIndex);
		}

		// 返回
		private void btnPrior_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Dropping the session entry makes Page_Load build a fresh field table on the next
			// visit.
			RPTDetailTemp.Rows.Clear();
			Session["RPTDetailTemp"] = null;

			string url = "ReportStep2.aspx";
			url = url + "?nProjectID=" + this.txtnProjectID.Text;
			url = url + "&sPageCode=ReportModuleList";
			Response.Redirect(url);
		}

		// 下一步
		private void btNext_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			RPTDetailTemp.Rows.Clear();
			Session["RPTDetailTemp"] = null;

			// 过滤条件
			string sCondition = "";
			string sConditionChn = "";
			for (int i=0;i<lbStatement.Items.Count;i++)
			{
				// Each item is prefixed with " and ", so the result starts with " and " or is
				// empty when there are no items. SetCondition depends on this leading separator
				// when it splits the string.
				sCondition = sCondition + " and " + lbStatement.Items[i].Value;
				sConditionChn = sConditionChn + " and " + lbStatement.Items[i].Text;
			}

			// 保存打印参数
			RPTMaster.Rows[0]["nTopMargin"] = int.Parse(tbPageTop.Text);
			RPTMaster.Rows[0]["nBottomMargin"] = int.Parse(tbPageBottom.Text);
			RPTMaster.Rows[0]["nLeftMargin"] = int.Parse(tbPageLeft.Text);
			RPTMaster.Rows[0]["nRighMargin"] = int.Parse(tbPageRight.Text);
			RPTMaster.Rows[0]["nRowCounts"] = int.Parse(tbTableLines.Text);
			RPTMaster.Rows[0]["nTemplateHeight"] = int.Parse(tbPageHeight.Text);
			RPTMaster.Rows[0]["nTemplateWidth"] = int.Parse(tbPageWidth.Text);
			RPTMaster.Rows[0]["sDefaultCondition"] = sCondition;
			RPTMaster.Rows[0]["sChineseCondition"] = sConditionChn;

			string url = "CustomDesignReport.aspx";
			url = url + "?nProjectID=" + EncodeUrlValue(this.txtnProjectID.Text);
			url = url + "&sPageCode=ReportModuleList";

			// The design page opens in a window named Print through an inline script instead of a
			// redirect, so this page stays loaded.
			string s = "<script language='JavaScript'>";
			s += "\t\twindow.open ('" + url + "', 'Print') ";
			s += "</script>";
			Response.Write(s);
		}
		
		// 预览
		private void btPrintView_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// 报表没创建，无法查看
			if (RPTMaster.Rows.Count == 0 || !(new CALDETEC.Web.Toolkit.CheckData().IfStrToInt(RPTMaster.Rows[0]["nTemplateID"].ToString())))
				return ;

			// 过滤条件
			string sCondition = "";
			// Reaching this point needs a master row whose nTemplateID passes the integer check.
			// The condition string is built the same way as in btNext_Click.
			for (int i=0;i<lbStatement.Items.Count;i++)
				sCondition = sCondition + " and " + lbStatement.Items[i].Value;
			// The condition goes into a session key made per template instead of into the URL;
			// template 7 uses "sDefaultCondition7".
			Session["sDefaultCondition" + RPTMaster.Rows[0]["nTemplateID"].ToString()] = sCondition;

			// 表内容
			string sComponentsList = "";
			for (int i=0;i<RPTDetail.Rows.Count;i++)
			{
				// Rows whose area type is "1" are left out of the preview component list.
				if (RPTDetail.Rows[i]["nAreaType"].ToString() == "1")
					continue;
				// Each included row adds eleven values in this fixed order, each followed by "^",
				// so two rows make a flat list of 22 values.
				sComponentsList = sComponentsList + RPTDetail.Rows[i]["sFieldName"].ToString() + "^"; //字段名
				sComponentsList = sComponentsList + RPTDetail.Rows[i]["nLeftPosition"].ToString() + "^"; //横坐标
				sComponentsList = sComponentsList + RPTDetail.Rows[i]["nTopPosition"].ToString() + "^"; //纵坐标
				sComponentsList = sComponentsList + RPTDetail.Rows[i]["sValue"].ToString() + "^";
				sComponentsList = sComponentsList + RPTDetail.Rows[i]["nControlHandleID"].ToString() + "^";
				sComponentsList = sComponentsList + RPTDetail.Rows[i]["nControlType"].ToString() + "^";
				sComponentsList = sComponentsList + RPTDetail.Rows[i]["sFieldFont"].ToString() + "^";
				sComponentsList = sComponentsList + RPTDetail.Rows[i]["nFieldFontSize"].ToString() + "^";
				sComponentsList = sComponentsList + RPTDetail.Rows[i]["sFontColor"].ToString() + "^";
				sComponentsList = sComponentsList + RPTDetail.Rows[i]["nAreaType"].ToString() + "^";
				sComponentsList = sComponentsList + RPTDetail.Rows[i]["nControlWidth"].ToString() + "^";
			}

			string url = "CustomDesignPerview.aspx";
			url = url + "?nProjectID=" + RPTMaster.Rows[0]["nProjectID"].ToString();
			url = url + "&nObjectID=" + RPTMaster.Rows[0]["nObjectID"].ToString();
			url = url + "&nTemplateID=" + RPTMaster.Rows[0]["nTemplateID"].ToString();
			url = url + "&nTopMargin=" + tbPageTop.Text;
			url = url + "&nBottomMargin=" + tbPageBottom.Text ;
			url = url + "&nLeftMargin=" + tbPageLeft.Text ;
			url = url + "&nRighMargin=" + tbPageRight.Text ;
			url = url + "&nTemplateHeight=" + tbPageHeight.Text ;
			url = url + "&nTemplateWidth=" + tbPageWidth.Text ;
			url = url + "&nRowCounts=" + tbTableLines.Text ;
			// The preview is always given a maximum page number of 1000.
			url = url + "&nMaxPageNo=1000";
			url = url + "&sComponentsList=" + sComponentsList;


			string s = "<script language='JavaScript'>";
			// The whole URL goes through JavaScriptStringEncode so quotes or backslashes in the
			// layout values or component list don't break the single-quoted script literal.
			s += "\t\twindow.open ('" + HttpUtility.JavaScriptStringEncode(url) + "', 'PrintView') ";
			s += "</script>";
			Response.Write(s);
		}
		#endregion

		/// <summary>
		/// 检查能否打开此页面
		/// </summary>
		private void bCheckTableExist()
		{
			// The one-argument Response.Redirect ends the response, so Page_Load stops before it
			// reads the missing tables.
			if (Session["RPTMaster"] == null || Session["RPTDetail"] == null)
				Response.Redirect("ReportModuleList.aspx");
		}
	}
}
