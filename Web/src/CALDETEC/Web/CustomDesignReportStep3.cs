/*
 * Third step of a report design wizard. It takes the report master and detail tables that earlier
 * steps put in session state, lists the detail fields so the user can build filter conditions, and
 * shows the page layout numbers from master row 0. Each condition is kept as a list item: the text
 * is a numbered caption and the value is an SQL fragment that starts with " and ". The next button
 * writes the layout into the master table and opens the designer page in a new window. The preview
 * button opens a preview page with the layout and the joined conditions in its query string, and
 * the prior button redirects to step two.
 */
namespace CALDETEC.Web
{
	using System;
	using System.Data;
	using System.Web;
	using System.Web.UI;
	using System.Web.UI.HtmlControls;
	using System.Web.UI.WebControls;

	/// <summary>
	///		CustomDesignReportStep3 的摘要说明。
	/// </summary>
	public class CustomDesignReportStep3 : PageBase
	{
		protected System.Web.UI.WebControls.Label Label2;
		protected System.Web.UI.WebControls.TextBox tbDataView;
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.ListBox lbField;
		protected System.Web.UI.WebControls.Panel Panel1;
		protected System.Web.UI.WebControls.Label Label4;
		protected System.Web.UI.WebControls.DropDownList ddlStatement;
		protected System.Web.UI.WebControls.Label Label6;
		protected System.Web.UI.WebControls.TextBox tbValue;
		protected System.Web.UI.WebControls.Label Label7;
		protected System.Web.UI.WebControls.ListBox lbStatement;
		protected System.Web.UI.WebControls.TextBox tbTableLines;
		protected System.Web.UI.WebControls.Label Label5;
		protected System.Web.UI.WebControls.TextBox tbPageRight;
		protected System.Web.UI.WebControls.Label Label12;
		protected System.Web.UI.WebControls.TextBox tbPageLeft;
		protected System.Web.UI.WebControls.Label Label11;
		protected System.Web.UI.WebControls.TextBox tbPageBottom;
		protected System.Web.UI.WebControls.Label Label10;
		protected System.Web.UI.WebControls.TextBox tbPageTop;
		protected System.Web.UI.WebControls.Label Label9;
		protected System.Web.UI.WebControls.Label Label3;
		protected System.Web.UI.WebControls.Panel Panel2;
		protected System.Web.UI.WebControls.ImageButton btnAdd;
		protected System.Web.UI.WebControls.Label Label8;
		protected System.Web.UI.WebControls.TextBox tbPageWidth;
		protected System.Web.UI.WebControls.Label Label13;
		protected System.Web.UI.WebControls.TextBox tbPageHeight;
		protected System.Web.UI.WebControls.Label Label14;
		protected System.Web.UI.WebControls.ImageButton btnRemove;
		protected System.Web.UI.WebControls.ImageButton btOutToExcel;
		protected System.Web.UI.WebControls.ImageButton btnPreview;
		protected System.Web.UI.WebControls.ImageButton btnNext;
		protected System.Web.UI.WebControls.ImageButton btnPrior;
		/// <summary>
		/// Both tables are reread from session on every request. Only row 0 of the master table is
		/// ever read or written, and it holds the page layout.
		/// </summary>
		public System.Data.DataTable RPTMaster;
		public System.Data.DataTable RPTDetail;
		public System.Data.DataRow NewRow;
		int nObjectId=0;
		/// <summary>
		/// Holds 8 only until Page_Load parses ProjectID from the request, which it does on every
		/// request.
		/// </summary>
		int nProjectID=8;
		string sObjectName=null;
		/// <summary>
		/// sFieldFormat, sOrderList and sFieldStatistic are not assigned anywhere in this class.
		/// sFieldList is set only by the prior button, and sCustomerCondition is rebuilt from the
		/// condition list by the button handlers.
		/// </summary>
		string sFieldList=null;
		string sFieldFormat=null;
		string sOrderList=null;
		string sFieldStatistic=null;
		string sCustomerCondition=null;
		/// <summary>
		/// Stays "0" and is sent as the ComponentsList query value.
		/// </summary>
		string sComponentsList="0";
		
		/// <summary>
		/// ObjectName, ProjectID and ObjectId are required: ToString on a missing value, or
		/// int.Parse on non-numeric text, throws before anything else runs. The field list and
		/// layout boxes are filled only on the first load, and view state carries them through
		/// postbacks.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			RPTMaster=(DataTable)Session["RPTMaster"];
			RPTDetail=(DataTable)Session["RPTDetail"];

			tbDataView.Text=Request.QueryString["ObjectName"].ToString();

			nProjectID=int.Parse( Request.Params["ProjectID"].ToString()   );
			nObjectId=int.Parse( Request.Params["ObjectId"].ToString()   );

			if (!Page.IsPostBack)
			{
				setLBFieldData();
			}
		}

		/// <summary>
		/// Each detail row becomes one field item, with the caption column as text and sFieldName
		/// as value. lbField_SelectedIndexChanged and btnAdd_Click match that value against
		/// sFieldName to find the field's type.
		/// </summary>
		private void setLBFieldData()
		{
			for(int i=0;i<RPTDetail.Rows.Count;i++)
			{
				lbField.Items.Add(new ListItem(RPTDetail.Rows[i]["sFieldNameCHN"].ToString(),RPTDetail.Rows[i]["sFieldName"].ToString()));
			}

			// With an empty master table, the layout boxes keep the values they have in the
			// markup.
			if (RPTMaster.Rows.Count>0)
			{
				tbPageTop.Text=RPTMaster.Rows[0]["nTopMargin"].ToString();
				tbPageBottom.Text=RPTMaster.Rows[0]["nBottomMargin"].ToString();
				tbPageLeft.Text=RPTMaster.Rows[0]["nLeftMargin"].ToString();
				// The column is named nRighMargin, and ImageButton8_Click writes it back under the
				// same name.
				tbPageRight.Text=RPTMaster.Rows[0]["nRighMargin"].ToString();
				tbTableLines.Text=RPTMaster.Rows[0]["nRowCounts"].ToString();
				tbPageWidth.Text=RPTMaster.Rows[0]["nTemplateWidth"].ToString();
				tbPageHeight.Text=RPTMaster.Rows[0]["nTemplateHeight"].ToString();
			}
	
		}

		#region Web 窗体设计器生成的代码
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
		///		设计器支持所需的方法 - 不要使用代码编辑器修改
		///		此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.lbField.SelectedIndexChanged += new System.EventHandler(this.lbField_SelectedIndexChanged);
			this.btnAdd.Click += new System.Web.UI.ImageClickEventHandler(this.btnAdd_Click);
			this.btnRemove.Click += new System.Web.UI.ImageClickEventHandler(this.btnRemove_Click);
			this.tbValue.TextChanged += new System.EventHandler(this.tbValue_TextChanged);
			this.btnNext.Click += new System.Web.UI.ImageClickEventHandler(this.ImageButton8_Click);
			this.btnPrior.Click += new System.Web.UI.ImageClickEventHandler(this.ImageButton7_Click);
			this.btnPreview.Click += new System.Web.UI.ImageClickEventHandler(this.ImageButton1_Click);
			this.btOutToExcel.Click += new System.Web.UI.ImageClickEventHandler(this.ImageButton2_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		/// <summary>
		/// Builds the designer URL with every layout number and every query string, then opens it
		/// through a script written into the response. A blank or non-numeric layout box makes
		/// int.Parse throw before the script is written.
		/// </summary>
		private void btNext_Click(object sender, System.EventArgs e)
		{
			int i=0;
			for ( i=0;i<lbStatement.Items.Count ;i++)
			{
				// sCustomerCondition starts null on each request because the page object is new,
				// so it holds only this request's conditions. Items are joined with two spaces;
				// for example, " and nPrice > 100" and " and nArea < 90" give " and nPrice > 100
				// and nArea < 90  ".
				sCustomerCondition=sCustomerCondition+lbStatement.Items[i].Value+"  ";
			}
			int cpPageTop=int.Parse(tbPageTop.Text);
			int cpPageBottom=int.Parse(tbPageBottom.Text);
			int cpPageLeft=int.Parse(tbPageLeft.Text);
			int cpPageRight=int.Parse(tbPageRight.Text);
			int cpPageLines=int.Parse(tbTableLines.Text);
			string cpPathName="CustomDesignReport.aspx?Top="+cpPageTop;
			cpPathName=cpPathName+"&Bottom="+cpPageBottom;
			cpPathName=cpPathName+"&Left="+cpPageLeft;
			cpPathName=cpPathName+"&Right="+cpPageRight;
			cpPathName=cpPathName+"&PageLines="+cpPageLines;
			cpPathName=cpPathName+"&PageWidth="+int.Parse(tbPageWidth.Text);
			cpPathName=cpPathName+"&PageHeight="+int.Parse(tbPageHeight.Text);
			cpPathName=cpPathName+"&ComponentsList="+Server.UrlEncode(sComponentsList);
			cpPathName=cpPathName+"&FieldList="+Server.UrlEncode(sFieldList);
			cpPathName=cpPathName+"&FieldFormat="+Server.UrlEncode(sFieldFormat);
			cpPathName=cpPathName+"&OrderList="+Server.UrlEncode(sOrderList);
			cpPathName=cpPathName+"&CustomerCondition="+Server.UrlEncode(sCustomerCondition);
			cpPathName=cpPathName+"&FieldStatistic="+Server.UrlEncode(sFieldStatistic);
			cpPathName=cpPathName+"&ProjectID="+nProjectID;
			cpPathName=cpPathName+"&ObjectId="+nObjectId;
			// TemplateCode and TemplateName are always sent empty.
			cpPathName=cpPathName+"&TemplateCode=&TemplateName=";
			string cpScript="<script language='JavaScript'>";
			cpScript=cpScript+"\t\twindow.open ('"+cpPathName+"', 'Print') ";
			cpScript=cpScript+"</script>";
			// The script is written ahead of the rendered page, and the browser opens a window
			// named Print, reusing it if one with that name is already open.
			Response.Write(cpScript);
		}

		private void btAdd_Click(object sender, System.EventArgs e)
		{
		
		}

		/// <summary>
		/// Looks up the selected field's sFieldType in the detail table and seeds the value box:
		/// "0" for the numeric SQL types, today's short date for datetime, and empty otherwise. The
		/// operator list is reset to its first entry. If no detail row matches, sFieldType stays ""
		/// and the box is cleared.
		/// </summary>
		private void lbField_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			
			if(lbField.SelectedItem==null)
			{
				return ;
			}

			string cpValues=lbField.SelectedItem.Value;
			string sFieldType="";
			ddlStatement.SelectedIndex=0;
			for(int i=0;i<RPTDetail.Rows.Count;i++)
			{
				if (RPTDetail.Rows[i]["sFieldName"].ToString()==cpValues)
				{
					sFieldType=RPTDetail.Rows[i]["sFieldType"].ToString();
					break;
				}
			}
			if( sFieldType=="int" || sFieldType=="money" || sFieldType=="float" || sFieldType=="numeric" || sFieldType=="decimal")
			{
				tbValue.Text="0";
			}
			else if(sFieldType=="datetime")
			{
				tbValue.Text=System.DateTime.Today.ToShortDateString();
			}
			else
				tbValue.Text="";	
		}

		private void btRemove_Click(object sender, System.EventArgs e)
		{
			if(lbStatement.SelectedItem==null)
				return;
			lbStatement.Items.RemoveAt(lbStatement.SelectedIndex);
		}

		private void tbTableLines_TextChanged(object sender, System.EventArgs e)
		{
		
		}

		private void tbValue_TextChanged(object sender, System.EventArgs e)
		{

		}
		
		private void btPrintView_Click(object sender, System.EventArgs e)
		{
		
		}

		private void Button1_Click(object sender, System.EventArgs e)
		{
		
		}

		private void btOutToExcel_Click(object sender, System.EventArgs e)
		{
		
		}

		/// <summary>
		/// Goes back to step two, passing the current object name, the object id, the FieldList
		/// this page was opened with, and the project id. Response.Redirect ends the request here.
		/// </summary>
		private void ImageButton7_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			sObjectName=tbDataView.Text;
			sFieldList=Request.QueryString["FieldList"];
			string cpPathName="CustomDesignReportStep2.aspx?ObjectName="+Server.UrlEncode(sObjectName)+"&ObjectID="+nObjectId+"&FieldList="+Server.UrlEncode(sFieldList);
			cpPathName=cpPathName+"&ProjectID="+nProjectID.ToString().Trim();
			Response.Redirect(cpPathName);
		}

		/// <summary>
		/// With an empty master table, a new row gets the layout plus the object and project ids.
		/// The second block then runs as well, because the count is now 1, and writes the same
		/// layout values to row 0 again. With an existing row, only the layout columns change and
		/// its ids keep their old values.
		/// </summary>
		private void ImageButton8_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// 增加报表说明模板  RPTMaster
			if(RPTMaster.Rows.Count==0)
			{
				NewRow=RPTMaster.NewRow();
				NewRow["nTopMargin"]=int.Parse(tbPageTop.Text);
				NewRow["nBottomMargin"]=int.Parse(tbPageBottom.Text);
				NewRow["nLeftMargin"]=int.Parse(tbPageLeft.Text);
				NewRow["nRighMargin"]=int.Parse(tbPageRight.Text);
				NewRow["nRowCounts"]=int.Parse(tbTableLines.Text);
				NewRow["nTemplateHeight"]=	int.Parse(tbPageHeight.Text);
				NewRow["nTemplateWidth"]=int.Parse(tbPageWidth.Text);
				NewRow["nObjectID"]=nObjectId;
				NewRow["nProjectID"]=nProjectID;
				RPTMaster.Rows.Add(NewRow);
			}
			if(RPTMaster.Rows.Count>0)
			{
				RPTMaster.Rows[0]["nTopMargin"]=int.Parse(tbPageTop.Text);
				RPTMaster.Rows[0]["nBottomMargin"]=int.Parse(tbPageBottom.Text);
				RPTMaster.Rows[0]["nLeftMargin"]=int.Parse(tbPageLeft.Text);
				RPTMaster.Rows[0]["nRighMargin"]=int.Parse(tbPageRight.Text);
				RPTMaster.Rows[0]["nRowCounts"]=int.Parse(tbTableLines.Text);
				RPTMaster.Rows[0]["nTemplateHeight"]=	int.Parse(tbPageHeight.Text);
				RPTMaster.Rows[0]["nTemplateWidth"]=int.Parse(tbPageWidth.Text);
			}
			
			// No query string is passed here, unlike the preview.
			string cpPathName="CustomDesignReport.aspx";
			string cpScript="<script language='JavaScript'>";
			cpScript=cpScript+"\t\twindow.open ('"+cpPathName+"', 'Print') ";
			cpScript=cpScript+"</script>";
			Response.Write(cpScript);
		}

		/// <summary>
		/// Builds the same query string as btNext_Click, but targets the preview page, adds
		/// PageNo=1 and uses the window name printView. A blank or non-numeric layout box throws in
		/// int.Parse.
		/// </summary>
		private void ImageButton1_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			int i=0;
			for ( i=0;i<lbStatement.Items.Count ;i++)
			{
				sCustomerCondition=sCustomerCondition+lbStatement.Items[i].Value+"  ";
			}
			int cpPageTop=int.Parse(tbPageTop.Text);
			int cpPageBottom=int.Parse(tbPageBottom.Text);
			int cpPageLeft=int.Parse(tbPageLeft.Text);
			int cpPageRight=int.Parse(tbPageRight.Text);
			int cpPageLines=int.Parse(tbTableLines.Text);
	
			string cpPathName="CustomDesignPerview.aspx?Top="+cpPageTop;
			cpPathName=cpPathName+"&Bottom="+cpPageBottom;
			cpPathName=cpPathName+"&Left="+cpPageLeft;
			cpPathName=cpPathName+"&Right="+cpPageRight;
			cpPathName=cpPathName+"&PageLines="+cpPageLines;
			cpPathName=cpPathName+"&PageWidth="+int.Parse(tbPageWidth.Text);
			cpPathName=cpPathName+"&PageHeight="+int.Parse(tbPageHeight.Text);
			cpPathName=cpPathName+"&ComponentsList="+Server.UrlEncode(sComponentsList);
			cpPathName=cpPathName+"&FieldList="+Server.UrlEncode(sFieldList);
			cpPathName=cpPathName+"&FieldFormat="+Server.UrlEncode(sFieldFormat);
			cpPathName=cpPathName+"&OrderList="+Server.UrlEncode(sOrderList);
			cpPathName=cpPathName+"&CustomerCondition="+Server.UrlEncode(sCustomerCondition);
			cpPathName=cpPathName+"&FieldStatistic="+Server.UrlEncode(sFieldStatistic);
			cpPathName=cpPathName+"&ProjectID="+nProjectID;
			cpPathName=cpPathName+"&ObjectId="+nObjectId;
			cpPathName=cpPathName+"&PageNo=1";

			string cpScript="<script language='JavaScript'>";
			cpScript=cpScript+"\t\twindow.open ('"+cpPathName+"', 'printView') ";
			cpScript=cpScript+"</script>";
			Response.Write(cpScript);
		}

		private void ImageButton2_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			int i=0;
			for ( i=0;i<lbStatement.Items.Count ;i++)
			{
				sCustomerCondition=sCustomerCondition+lbStatement.Items[i].Value+"  ";
			}
		}

		/// <summary>
		/// Turns the selected field, the operator and the typed value into one condition item.
		/// Numeric types pass the value through float.Parse. Dates pass through DateTime.Parse and
		/// are written as a quoted short date. Anything else is quoted with its single quotes
		/// doubled; for example, field sName with operator value = and input O'Neil gives " and
		/// sName = 'O''Neil'".
		/// </summary>
		private void btnAdd_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			if(lbField.SelectedItem==null)
			{
				return ;
			}
			string cpValues=lbField.SelectedItem.Value;
			string cpTexts=lbField.SelectedItem.Text;
			string sFieldType="";
			ddlStatement.SelectedIndex=0;
			for(int i=0;i<RPTDetail.Rows.Count;i++)
			{
				if (RPTDetail.Rows[i]["sFieldName"].ToString()==cpValues)
				{
					sFieldType=RPTDetail.Rows[i]["sFieldType"].ToString();
					break;
				}
			}
			try
			{
			if( sFieldType=="int" || sFieldType=="money" || sFieldType=="float" || sFieldType=="numeric" || sFieldType=="decimal")
			{
				// The caption number is the list count plus one. With three items, removing one
				// and then adding one gives a second caption numbered 3.
				cpTexts="条件"+(lbStatement.Items.Count+1)+" : "+cpTexts+" "+ddlStatement.SelectedItem.Text+" "+tbValue.Text;
				cpValues=" and " + cpValues+" " +ddlStatement.SelectedItem.Value+" "+float.Parse(tbValue.Text);
			}
			else if(sFieldType=="datetime")
			{
				cpTexts="条件"+(lbStatement.Items.Count+1)+" : "+cpTexts+" "+ddlStatement.SelectedItem.Text+" "+tbValue.Text;
				cpValues=" and " +cpValues+" "+ddlStatement.SelectedItem.Value+" '"+System.DateTime.Parse(tbValue.Text).ToShortDateString()+"'";
			}
			else
			{
				cpTexts="条件"+(lbStatement.Items.Count+1)+" : "+cpTexts+" "+ddlStatement.SelectedItem.Text+" "+tbValue.Text;
				cpValues=" and " +cpValues+" "+ddlStatement.SelectedItem.Value+" '"+tbValue.Text.Replace("'","''")+"'";
			}
			}
			catch(FormatException)
			{
				return;
			}
			lbStatement.Items.Add(new ListItem(cpTexts,cpValues));
		}

		/// <summary>
		/// Removes only the selected condition. The remaining captions keep their numbers.
		/// </summary>
		private void btnRemove_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			if(lbStatement.SelectedItem==null)
				return;
			lbStatement.Items.RemoveAt(lbStatement.SelectedIndex);		
		}
	}
}
