/*
 * Renders a print preview of a custom-designed report and lets the user page through it, print it
 * or export it to Excel. Page_Load reads the template id, margins, page size, row count and
 * component list from the request, and takes the design tables and filter condition from session
 * or the stored template. It then sizes the layout panels and, on first load only, draws page 0.
 * Fields do not survive between postbacks: the page-number text boxes carry the current and
 * maximum page. Each navigation button recomputes the page number and calls ViewmyCDRC, which
 * fetches the data again and renders one page into Label12. When the template id is 0, the unsaved
 * design in session RPTDetail drives the query instead of a stored template.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using CALDETEC.DataAccess;
using CALDETEC.Common.Data;
using CALDETEC.Web.Toolkit;

namespace CALDETEC.Web
{
	/// <summary>
	/// Every request builds a fresh instance, so the member variables below start at their defaults
	/// and are refilled by Page_Load before any button handler runs.
	/// </summary>
	public class CustomDesignPerview : PageBase
	{
		protected System.Web.UI.WebControls.Label Label12;
		protected System.Web.UI.WebControls.Panel plTop;
		protected System.Web.UI.WebControls.Panel plBottom;
		protected System.Web.UI.WebControls.Panel plLeft;
		protected System.Web.UI.WebControls.Panel plRight;
		protected System.Web.UI.WebControls.Panel plHead;
		protected System.Web.UI.WebControls.Panel plDetail;
		protected System.Web.UI.WebControls.Panel plFooter;
		protected System.Web.UI.WebControls.TextBox tbCurrentPageNo;
		protected System.Web.UI.WebControls.TextBox tbMaxPageNo;
		protected System.Web.UI.WebControls.Panel Panel1;
		/// <summary>
		/// Copied from session in Page_Load; RPTDetail is read only when nTemplateID is 0, one row
		/// per design element.
		/// </summary>
		public System.Data.DataTable RPTMaster;
		public System.Data.DataTable RPTDetail;
		public System.Data.DataRow NewRow;
		protected System.Web.UI.WebControls.TextBox txtTotalPage;
		protected System.Web.UI.WebControls.ImageButton ImageButton1;
		protected System.Web.UI.WebControls.ImageButton ImageButton4;
		protected System.Web.UI.WebControls.ImageButton ImageButton5;
		protected System.Web.UI.WebControls.ImageButton ImageButton6;
		protected System.Web.UI.WebControls.ImageButton ImageButton2;
		protected System.Web.UI.WebControls.ImageButton ImageButton3;
		protected System.Web.UI.WebControls.Label lblPageNo;

		#region Member Variables
		/// <summary>
		/// Created in Page_Load over the head, detail and footer panels and Label12; ViewmyCDRC,
		/// and so every navigation handler, depends on it being built first.
		/// </summary>
		CustomDesignReportControl myCDRC;
		string sComponentsList="";
		string sCustomerCondition="";
		int nTemplateID=0;
		int nObjectId = 0;
		int nProjectID = 0;
		/// <summary>
		/// These defaults are replaced on every request, because Page_Load reads margins, size and
		/// rows per page from the query parameters.
		/// </summary>
		int nPageLines = 30;
		int nTop = 30;
		int nBottom = 30;
		int nLeft = 20;
		int nRight = 20;
		int nWidth = 790;
		int nHeight = 1100;
		/// <summary>
		/// ViewmyCDRC takes its page number as a parameter, so this field only seeds the first
		/// render.
		/// </summary>
		int nPageNo =0;
		#endregion
		public CustomDesignPerview()
		{
		}

		#region Event Handler
		private void Page_Load(object sender, System.EventArgs e)
		{
			// A template id of 0 means a design that has not been saved yet, previewed from the
			// session tables.
			if(Request.Params["nTemplateID"]!= null)
				nTemplateID = int.Parse(Request.Params["nTemplateID"].ToString());
			// Response.Redirect ends the request here, so the session reads below never run with
			// the unsaved design missing.
			if(nTemplateID==0)
				bCheckTableExist();
			if(Session["RPTMaster"]!=null)
				RPTMaster =(DataTable)Session["RPTMaster"];
			
			if(Session["RPTDetail"]!=null)
				RPTDetail =(DataTable)Session["RPTDetail"];

			// Each of these parameters is required: a missing one throws on ToString, and a
			// non-numeric one throws in int.Parse. The right margin is read from the key
			// nRighMargin.
			nTop = int.Parse(Request.Params["nTopMargin"].ToString());
			nBottom = int.Parse(Request.Params["nBottomMargin"].ToString());
			nLeft = int.Parse(Request.Params["nLeftMargin"].ToString());
			nRight = int.Parse(Request.Params["nRighMargin"].ToString());
			nHeight = int.Parse(Request.Params["nTemplateHeight"].ToString());
			nWidth = int.Parse(Request.Params["nTemplateWidth"].ToString());
			nObjectId = int.Parse(Request.Params["nObjectID"].ToString());
			nProjectID= int.Parse(Request.Params["nProjectID"].ToString());
			// Must run after all margins and sizes are read, since it derives the panel sizes from
			// them.
			SetPageProperty();
			// Rows per page; ViewmyCDRC divides by this, so it must not be 0.
			nPageLines =  int.Parse(Request.Params["nRowCounts"].ToString());
			sComponentsList = Request.Params["sComponentsList"].ToString();
			tbMaxPageNo.Text = Request.Params["nMaxPageNo"].ToString();
			// 条件为设计页面放在会话中的条件，否则为模板保存的条件，不取自请求
			if(Session["sDefaultCondition" + nTemplateID] != null)
				sCustomerCondition = Session["sDefaultCondition" + nTemplateID].ToString();
			else
			{
				RptTemplateMasterDetail[] vMaster = new RptTemplateMasterDB().GetRptTemplateMasterInfo(new string[]{"*"},new string[]{"nTemplateID"},new string[]{"=" + nTemplateID});
				if(vMaster != null && vMaster.Length > 0 && vMaster[0].sDefaultCondition != null)
					sCustomerCondition = vMaster[0].sDefaultCondition;
			}
			// Drops the first four characters of a non-blank condition, so stored conditions are
			// expected to carry a four-character prefix before the clause itself. A non-blank
			// value shorter than four characters makes Substring throw.
			if(sCustomerCondition.Trim().Length>0)
			{
				sCustomerCondition = sCustomerCondition.Substring(4,sCustomerCondition.Length - 4);

			}
			// Built on postbacks too, because the button handlers render through it.
			myCDRC = new CustomDesignReportControl(plHead,plDetail,plFooter,Label12,null);
			// On a postback the clicked button's handler runs after Page_Load and renders its own
			// page instead.
			if(!Page.IsPostBack)
			{
				nPageNo =0;
				tbCurrentPageNo.Text = nPageNo.ToString();
				// A maximum page of 0 means a single page, so the next and last buttons are
				// disabled.
				if(int.Parse(tbMaxPageNo.Text)==nPageNo)
				{
					ImageButton4.Enabled = false;
					ImageButton5.Enabled = false;
				}
				ViewmyCDRC(nPageNo);
			}
		}
		#endregion

		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
			this.ImageButton1.Click += new System.Web.UI.ImageClickEventHandler(this.ImageButton1_Click);
			this.ImageButton2.Click += new System.Web.UI.ImageClickEventHandler(this.ImageButton2_Click);
			this.ImageButton3.Click += new System.Web.UI.ImageClickEventHandler(this.ImageButton3_Click);
			this.ImageButton4.Click += new System.Web.UI.ImageClickEventHandler(this.ImageButton4_Click);
			this.ImageButton5.Click += new System.Web.UI.ImageClickEventHandler(this.ImageButton5_Click);
			this.ImageButton6.Click += new System.Web.UI.ImageClickEventHandler(this.ImageButton6_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		/// <summary>
		/// Turns margins into panel sizes. Content width is nWidth - nLeft - nRight, e.g. 790 - 20
		/// - 20 = 750 pixels for the head, detail and footer panels. Detail height is what remains
		/// after the margins and the head and footer heights set in markup, e.g. 1100 - 30 - 30 -
		/// (100 + 80) = 860. A non-positive result resets the width to 790 or the height to 1100
		/// first.
		/// </summary>
		private void SetPageProperty()
		{
			plTop.Height = Unit.Pixel(nTop);
			plBottom.Height = Unit.Pixel(nBottom);
			plLeft.Width = Unit.Pixel(nLeft);
			plRight.Width = Unit.Pixel(nRight);
			if(nWidth - nLeft - nRight <= 0)
				nWidth = 790;
			plHead.Width = Unit.Pixel(nWidth - nLeft - nRight);
			plDetail.Width = Unit.Pixel(nWidth - nLeft - nRight);
			plFooter.Width = Unit.Pixel(nWidth - nLeft - nRight);

			if(nHeight -nTop -nBottom -(int)((plHead.Height.Value+plFooter.Height.Value ))<=0)
				nHeight = 1100;

			plDetail.Height = Unit.Pixel(nHeight -nTop -nBottom
				-(int)((plHead.Height.Value+plFooter.Height.Value )));
		}

		/// <summary>
		/// Fetches the report data and renders page nPageNo into Label12, then adds the component
		/// list. Label12 keeps the no-data message when the query returns no rows, and the
		/// components are added either way.
		/// </summary>
		private void ViewmyCDRC(int nPageNo)
		{
			Label12.Text="没有有效数据！";
			CheckData myCheckData = new CheckData();
			DataTable dt;
			if(nTemplateID==0)
			{
				// Counts the rows outside area type 1 so the array below is sized for exactly the
				// area-type-1 rows, which are the only ones passed to the query.
				int nTemp = 0;
				for(int i=0;i<RPTDetail.Rows.Count;i++)
				{
					if(RPTDetail.Rows[i]["nAreaType"].ToString()!="1")
									   nTemp++;
				}
			    RptTemplateDetailDetail [] RPTDetailClass =new RptTemplateDetailDetail[RPTDetail.Rows.Count - nTemp];
				int x = 0;
				for(int i=0;i<RPTDetail.Rows.Count;i++)
				{
					if(RPTDetail.Rows[i]["nAreaType"].ToString()!="1")
						continue;
					RptTemplateDetailDetail Temp = new RptTemplateDetailDetail();
					Temp.nTemplateID = 0;
					// Integer columns are copied only when CheckData accepts the text as an
					// integer, so blank or non-numeric cells leave the property unset instead of
					// throwing.
					if(myCheckData.IfStrToInt(RPTDetail.Rows[i]["nAreaType"].ToString())) 
						Temp.nAreaType = int.Parse(RPTDetail.Rows[i]["nAreaType"].ToString());
					if(myCheckData.IfStrToInt(RPTDetail.Rows[i]["nControlHandleID"].ToString())) 
						Temp.nControlHandleID = int.Parse(RPTDetail.Rows[i]["nControlHandleID"].ToString());
					if(myCheckData.IfStrToInt(RPTDetail.Rows[i]["nControlType"].ToString())) 
						Temp.nControlType = int.Parse(RPTDetail.Rows[i]["nControlType"].ToString());
					if(myCheckData.IfStrToInt(RPTDetail.Rows[i]["nControlWidth"].ToString())) 
						Temp.nControlWidth = int.Parse(RPTDetail.Rows[i]["nControlWidth"].ToString());
					if(myCheckData.IfStrToInt(RPTDetail.Rows[i]["nFieldFontSize"].ToString())) 
						Temp.nFieldFontSize = int.Parse(RPTDetail.Rows[i]["nFieldFontSize"].ToString());
					if(myCheckData.IfStrToInt(RPTDetail.Rows[i]["nGroupLevel"].ToString())) 
						Temp.nGroupLevel = int.Parse(RPTDetail.Rows[i]["nGroupLevel"].ToString());
					if(myCheckData.IfStrToInt(RPTDetail.Rows[i]["nLeftPosition"].ToString())) 
						Temp.nLeftPosition = int.Parse(RPTDetail.Rows[i]["nLeftPosition"].ToString());
					if(myCheckData.IfStrToInt(RPTDetail.Rows[i]["nSortOrder"].ToString())) 
						Temp.nSortOrder = int.Parse(RPTDetail.Rows[i]["nSortOrder"].ToString());
					if(myCheckData.IfStrToInt(RPTDetail.Rows[i]["nSortUpDown"].ToString())) 
						Temp.nSortUpDown = int.Parse(RPTDetail.Rows[i]["nSortUpDown"].ToString());
					if(myCheckData.IfStrToInt(RPTDetail.Rows[i]["nTopPosition"].ToString())) 
						Temp.nTopPosition = int.Parse(RPTDetail.Rows[i]["nTopPosition"].ToString());
					if(myCheckData.IfStrToInt(RPTDetail.Rows[i]["nValueLen"].ToString())) 
						Temp.nValueLen = int.Parse(RPTDetail.Rows[i]["nValueLen"].ToString());
					if(myCheckData.IfStrToInt(RPTDetail.Rows[i]["nAtivityStatus"].ToString())) 
						Temp.nAtivityStatus = int.Parse(RPTDetail.Rows[i]["nAtivityStatus"].ToString());
					if(myCheckData.IfStrToInt(RPTDetail.Rows[i]["nGroupOrder"].ToString())) 
						Temp.nGroupOrder = int.Parse(RPTDetail.Rows[i]["nGroupOrder"].ToString());
					Temp.sFieldFont = RPTDetail.Rows[i]["sFieldFont"].ToString();
					Temp.sFieldFormat= RPTDetail.Rows[i]["sFieldFormat"].ToString();
					Temp.sFieldName= RPTDetail.Rows[i]["sFieldName"].ToString();
					Temp.sFieldNameCHN= RPTDetail.Rows[i]["sFieldNameCHN"].ToString();
					Temp.sFieldType= RPTDetail.Rows[i]["sFieldType"].ToString();
					Temp.sFontColor= RPTDetail.Rows[i]["sFontColor"].ToString();
					Temp.sGroupFieldName= RPTDetail.Rows[i]["sGroupFieldName"].ToString();
					Temp.sGroupType= RPTDetail.Rows[i]["sGroupType"].ToString();
					Temp.sValue= RPTDetail.Rows[i]["sValue"].ToString();
					Temp.sValueType= RPTDetail.Rows[i]["sValueType"].ToString();
					// x advances only for kept rows, filling the array with no gaps.
					RPTDetailClass[x] = Temp;
					x++;
				}
				// Unsaved design: the query is built from the element list, the condition, the
				// object id and the project id.
				dt =new RptTemplateMasterDB().dtGetReportDataSet(RPTDetailClass,sCustomerCondition,nObjectId,nProjectID);
			}
			else
			{
				// Saved template: the query is looked up by template id.
				dt =new RptTemplateMasterDB().dtGetReportDataSet(nTemplateID,sCustomerCondition);
			}
			if(dt.Rows.Count>0)
			{
				Label12.Text= myCDRC.CreateStaicTable(dt,nPageNo,nPageLines);
				// Page count is integer division plus one. For example, 65 rows at 30 per page
				// gives 65 / 30 + 1 = 3, stored in txtTotalPage for the last-page button. The
				// label shows ntemp + 1, so the first page reads 第 1 页 共 4 页. An exact multiple
				// such as 60 rows also gives 3.
				int ntemp = dt.Rows.Count / nPageLines + 1;
				txtTotalPage.Text =(ntemp).ToString();
				lblPageNo.Text="第 " + (nPageNo+1).ToString() + " 页 共 " + (ntemp+1)+" 页";  
			}
			myCDRC.addComponents(sComponentsList);
		}

		/// <summary>
		/// Called only when nTemplateID is 0.
		/// </summary>
		private void bCheckTableExist()
		{
			if(Session["RPTMaster"]== null || Session["RPTDetail"]== null)
				Response.Redirect ("ReportModuleList.aspx");
		}

		#region 按钮事件
		/// <summary>
		/// Writes a script block into the response, which calls window.print when the returned page
		/// loads in the browser.
		/// </summary>
		private void ImageButton1_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			string script= "<script language='JavaScript'>window.print();</script>";
			Response.Write(script);
		}

		/// <summary>
		/// Jumps to page number 1, turning off the first and previous buttons and turning on next
		/// and last.
		/// </summary>
		private void ImageButton2_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			int nTemp = 1;
			ImageButton2.Enabled = false;
			ImageButton3.Enabled= false;
			ImageButton4.Enabled= true;
			ImageButton5.Enabled= true;
			tbCurrentPageNo.Text = nTemp.ToString();
			ViewmyCDRC(nTemp);
		}

		private void ImageButton3_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// The previous page is computed from the current-page text box, which holds the page
			// across postbacks. Anything at or below 1 is clamped to 1; e.g. current 2 gives 1 and
			// disables the first and previous buttons.
			int nTemp =int.Parse(tbCurrentPageNo.Text) -1;
			if(nTemp <= 1)
			{
				ImageButton2.Enabled = false;
				ImageButton3.Enabled= false;
				ImageButton4.Enabled= true;
				ImageButton5.Enabled= true;
				nTemp = 1;

			}
			else
			{
				ImageButton2.Enabled = true;
				ImageButton3.Enabled= true;
				ImageButton4.Enabled= true;
				ImageButton5.Enabled= true;

			}
			tbCurrentPageNo.Text = nTemp.ToString();
			ViewmyCDRC(nTemp);
		}

		private void ImageButton4_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Next page, clamped to tbMaxPageNo. With a maximum of 3 and current page 2, nTemp
			// becomes 3, the next and last buttons are disabled, and page 3 is shown.
			int nTemp = int.Parse(tbCurrentPageNo.Text) +1;
			if(nTemp>= int.Parse(tbMaxPageNo.Text))
			{
				ImageButton2.Enabled = true;
				ImageButton3.Enabled= true;
				ImageButton4.Enabled= false;
				ImageButton5.Enabled= false;
				nTemp = int.Parse(tbMaxPageNo.Text);
			}
			else
			{
				ImageButton2.Enabled = true;
				ImageButton3.Enabled= true;
				ImageButton4.Enabled= true;
				ImageButton5.Enabled= true;

			}
			tbCurrentPageNo.Text = nTemp.ToString();
			ViewmyCDRC(nTemp);
		}

		private void ImageButton5_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// txtTotalPage is set only by a render that found rows, so the last page comes from
			// the most recent such render.
			int nTemp = int.Parse(txtTotalPage.Text);
			
			ImageButton2.Enabled = true;
			ImageButton3.Enabled= true;
			ImageButton4.Enabled= false;
			ImageButton5.Enabled= false;
			tbCurrentPageNo.Text = nTemp.ToString();
			ViewmyCDRC(nTemp);
		}

		/// <summary>
		/// Exports the full result set rather than one page. It rebuilds the same element list and
		/// query as ViewmyCDRC and, when there are rows, passes the table to ExportExcel under the
		/// name TempExecl; with no rows nothing is written.
		/// </summary>
		private void ImageButton6_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			CheckData myCheckData = new CheckData();
			DataTable dt;
			
			// Uses the same area-type-1 filtering as ViewmyCDRC, so the preview and the export
			// only match while both copies are changed together.
			if(nTemplateID==0)
			{
				int nTemp = 0;
				int i=0;
				for(i=0;i<RPTDetail.Rows.Count;i++)
				{
					if(RPTDetail.Rows[i]["nAreaType"].ToString()!="1")
						   nTemp++;
				}
			    RptTemplateDetailDetail [] RPTDetailClass =new RptTemplateDetailDetail[RPTDetail.Rows.Count - nTemp];
				int x = 0;
				for(i=0;i<RPTDetail.Rows.Count;i++)
				{
					if(RPTDetail.Rows[i]["nAreaType"].ToString()!="1")
						continue;
					RptTemplateDetailDetail Temp = new RptTemplateDetailDetail();
					Temp.nTemplateID = 0;
					if(myCheckData.IfStrToInt(RPTDetail.Rows[i]["nAreaType"].ToString())) 
						Temp.nAreaType = int.Parse(RPTDetail.Rows[i]["nAreaType"].ToString());
					if(myCheckData.IfStrToInt(RPTDetail.Rows[i]["nControlHandleID"].ToString())) 
						Temp.nControlHandleID = int.Parse(RPTDetail.Rows[i]["nControlHandleID"].ToString());
					if(myCheckData.IfStrToInt(RPTDetail.Rows[i]["nControlType"].ToString())) 
						Temp.nControlType = int.Parse(RPTDetail.Rows[i]["nControlType"].ToString());
					if(myCheckData.IfStrToInt(RPTDetail.Rows[i]["nControlWidth"].ToString())) 
						Temp.nControlWidth = int.Parse(RPTDetail.Rows[i]["nControlWidth"].ToString());
					if(myCheckData.IfStrToInt(RPTDetail.Rows[i]["nFieldFontSize"].ToString())) 
						Temp.nFieldFontSize = int.Parse(RPTDetail.Rows[i]["nFieldFontSize"].ToString());
					if(myCheckData.IfStrToInt(RPTDetail.Rows[i]["nGroupLevel"].ToString())) 
						Temp.nGroupLevel = int.Parse(RPTDetail.Rows[i]["nGroupLevel"].ToString());
					if(myCheckData.IfStrToInt(RPTDetail.Rows[i]["nLeftPosition"].ToString())) 
						Temp.nLeftPosition = int.Parse(RPTDetail.Rows[i]["nLeftPosition"].ToString());
					if(myCheckData.IfStrToInt(RPTDetail.Rows[i]["nSortOrder"].ToString())) 
						Temp.nSortOrder = int.Parse(RPTDetail.Rows[i]["nSortOrder"].ToString());
					if(myCheckData.IfStrToInt(RPTDetail.Rows[i]["nSortUpDown"].ToString())) 
						Temp.nSortUpDown = int.Parse(RPTDetail.Rows[i]["nSortUpDown"].ToString());
					if(myCheckData.IfStrToInt(RPTDetail.Rows[i]["nTopPosition"].ToString())) 
						Temp.nTopPosition = int.Parse(RPTDetail.Rows[i]["nTopPosition"].ToString());
					if(myCheckData.IfStrToInt(RPTDetail.Rows[i]["nValueLen"].ToString())) 
						Temp.nValueLen = int.Parse(RPTDetail.Rows[i]["nValueLen"].ToString());
					if(myCheckData.IfStrToInt(RPTDetail.Rows[i]["nAtivityStatus"].ToString())) 
						Temp.nAtivityStatus = int.Parse(RPTDetail.Rows[i]["nAtivityStatus"].ToString());
					if(myCheckData.IfStrToInt(RPTDetail.Rows[i]["nGroupOrder"].ToString())) 
						Temp.nGroupOrder = int.Parse(RPTDetail.Rows[i]["nGroupOrder"].ToString());
					Temp.sFieldFont = RPTDetail.Rows[i]["sFieldFont"].ToString();
					Temp.sFieldFormat= RPTDetail.Rows[i]["sFieldFormat"].ToString();
					Temp.sFieldName= RPTDetail.Rows[i]["sFieldName"].ToString();
					Temp.sFieldNameCHN= RPTDetail.Rows[i]["sFieldNameCHN"].ToString();
					Temp.sFieldType= RPTDetail.Rows[i]["sFieldType"].ToString();
					Temp.sFontColor= RPTDetail.Rows[i]["sFontColor"].ToString();
					Temp.sGroupFieldName= RPTDetail.Rows[i]["sGroupFieldName"].ToString();
					Temp.sGroupType= RPTDetail.Rows[i]["sGroupType"].ToString();
					Temp.sValue= RPTDetail.Rows[i]["sValue"].ToString();
					Temp.sValueType= RPTDetail.Rows[i]["sValueType"].ToString();
					RPTDetailClass[x] = Temp;
					x++;
				}
				dt =new RptTemplateMasterDB().dtGetReportDataSet(RPTDetailClass,sCustomerCondition,nObjectId,nProjectID);
			}
			else
			{
				dt =new RptTemplateMasterDB().dtGetReportDataSet(nTemplateID,sCustomerCondition);
			}

			if(dt.Rows.Count>0)
			{
				ExportExcel.exportToExcel(Response,Server,dt,"TempExecl");
			}
		}
		#endregion
	}
}
