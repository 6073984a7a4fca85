/*
 * Shows one page of a stored document as an HTML preview: a background image with labels and
 * editable text boxes placed at stored coordinates. LoadAllPage runs on every request, fixes
 * nDocType, nDocumentID and the page, binds the page grid and rebuilds pnlDoc. Because the
 * controls are rebuilt on postbacks too, btnSaveData_Click finds them in pnlDoc. It packs the
 * floater values into one "~"-separated string, saves them and reloads the URL. Changing the type
 * or page redirects to DocPreview.aspx with the ids in the query string.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using CALDETEC.Common;
using CALDETEC.Common.Data;
using CALDETEC.DataAccess;
using CALDETEC.Common.Debug;

namespace Sales.StatisticReport.PrintTemplate
{
	/// <summary>
	/// Print 的摘要说明。
	/// </summary>
	public partial class Print : CALDETEC.Web.PageBase
	{
		/// <summary>
		/// Cleared out of pnlDoc and added back first on every rebuild, keeping its URL and sizes.
		/// </summary>
		protected System.Web.UI.WebControls.Image imageBack;
		protected System.Web.UI.WebControls.Panel pnlDoc;
		protected System.Web.UI.WebControls.Label lblVersion;
		protected System.Web.UI.WebControls.DropDownList ddlDocType;
		protected System.Web.UI.WebControls.ImageButton btnSaveData;
		protected System.Web.UI.WebControls.ImageButton btnAdjust;
		protected System.Web.UI.WebControls.ImageButton btnPrint;
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.Label Label2;
		protected System.Web.UI.WebControls.Label Label3;
		protected System.Web.UI.WebControls.ImageButton btnSaveLocation;
		protected System.Web.UI.WebControls.DataGrid dgPage;
		protected System.Web.UI.WebControls.TextBox txtDataObjectID;
		protected System.Web.UI.WebControls.TextBox txtValue;
		protected System.Web.UI.WebControls.TextBox txtDocType;
		protected System.Web.UI.WebControls.Label lbLink;
		protected System.Web.UI.WebControls.TextBox txtLink;
		protected System.Web.UI.WebControls.TextBox txtTop;
		protected System.Web.UI.WebControls.TextBox txtLeft;
		
		//记录当前的状态
		private int nDocType = 0;
		/// <summary>
		/// Both values are recomputed from the request on each request, because fields do not
		/// survive postbacks.
		/// </summary>
		private int nDocumentID = 0;

	
		private void Page_Load(object sender, System.EventArgs e)
		{
			if( !IsPostBack )
			{
				//获取凭证实例版本号码
				LoadDocumentVersion( Request.Params["nDataObjectID"].ToString(),Request.Params["nDocumentType"] );
			}

            // Runs on postbacks as well, so the dynamic controls exist again before any click
            // handler reads them.
            LoadAllPage();
		}

		protected void LoadAllPage()
		{
			if( Request.Params["nProjectID"] != null )
				Session["nProjectID"] = Request.Params["nProjectID"];

			if( Request.Params["nDocumentType"] != null )
			{
				// A type of "0" means use the first entry of ddlDocType.
				if( Request.Params["nDocumentType"].ToString() == "0" )
				{
					if(ddlDocType.Items.Count > 0)
						nDocType = int.Parse(ddlDocType.Items[0].Value.ToString());
				}
				else
				{
					nDocType = int.Parse(Request.Params["nDocumentType"].ToString());
				}
			}
			if( Request.Params["nDocumentID"] != null )
				nDocumentID = int.Parse(Request.Params["nDocumentID"].ToString());

			DocumentPageDB oDocumentPageDB = new DocumentPageDB();
			// Grid cells are read by position: Cells[1] holds the page number and Cells[2] the
			// background image file name.
			DocumentPageDetail[] oDocPageInfo = oDocumentPageDB.GetDocumentPageInfo("*","nDocumentType","="+ nDocType.ToString());
			DataTable dtDocPageInfo = ArraryToDataTable.rConvertArraryToDataTable(oDocPageInfo,typeof(DocumentPageDetail));
			//绑定页面到当前凭证
			dgPage.DataSource = dtDocPageInfo;
			dgPage.DataBind();
			//获取列表中默认的背景地址
			if( dgPage.Items.Count > 0)
			{
				int nPageNum = 0;
				// A page of "0" takes the page number of the first grid row.
				if( Request.Params["nPageNum"].ToString() == "0" )
				{
					dgPage.SelectedIndex = 0;
					nPageNum = int.Parse(dgPage.SelectedItem.Cells[1].Text);
				}
				else
				{
					nPageNum = int.Parse(Request.Params["nPageNum"].ToString());
				}
				// A page past the row count falls back to 1, e.g. 3 pages with page 5 requested
				// shows page 1.
				if( nPageNum > dtDocPageInfo.Rows.Count )
					nPageNum = 1;
				//选中当前页
				GetSelectedPage(nPageNum);
				//默认显示第一页
				this.imageBack.ImageUrl = "images/" + dgPage.SelectedItem.Cells[2].Text;
				LoadDocumentValue(nDocType,nDocumentID,nPageNum,this.nGetProjectID());
			}
		}
		/// <summary>
		/// 根据当前的页面编码选定
		/// </summary>
		/// <param name="nPageNum"></param>
		private void GetSelectedPage(int nPageNum)
		{
			// Compares the cell text with the number's string form and leaves the selection
			// unchanged when no row matches.
			for(int i = 0;i< dgPage.Items.Count;i ++)
			{
				if( dgPage.Items[i].Cells[1].Text == nPageNum.ToString() )
				{
					dgPage.SelectedIndex = i;
					break;
				}
			}
		}

		#region Web Form Designer generated code
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			base.OnInit(e);
			
			//新加的，设置页面的状态
			this.CALDETEC_PageInit(this);
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
			this.ddlDocType.SelectedIndexChanged += new System.EventHandler(this.ddlDocType_SelectedIndexChanged);
			this.btnSaveData.Click += new System.Web.UI.ImageClickEventHandler(this.btnSaveData_Click);
			this.btnAdjust.Click += new System.Web.UI.ImageClickEventHandler(this.btnAdjust_Click);
			this.btnPrint.Click += new System.Web.UI.ImageClickEventHandler(this.btnPrint_Click);
			this.btnSaveLocation.Click += new System.Web.UI.ImageClickEventHandler(this.btnSaveLocation_Click);
			this.dgPage.SelectedIndexChanged += new System.EventHandler(this.DataGrid1_SelectedIndexChanged);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void DataGrid1_SelectedIndexChanged(object sender, EventArgs e)
		{
			if( dgPage.SelectedIndex >= 0 )
			{
				int nPageNum = int.Parse(dgPage.SelectedItem.Cells[1].Text);
				this.imageBack.ImageUrl = "images/" + dgPage.SelectedItem.Cells[2].Text;
				LoadDocumentValue(nDocType,nDocumentID,nPageNum,this.nGetProjectID());

				// The page change is carried as a new request; nDataObjectID is always 3 here.
				Response.Redirect("DocPreview.aspx?nDocumentType=" + ddlDocType.SelectedItem.Value
					+ "&nProjectID=" + Session["nPRojectID"].ToString() + "&nDocumentID=" 
					+ Request.Params["nDocumentID"].ToString() + "&nPagenum=" +dgPage.SelectedItem.Cells[1].Text + "&nDataObjectID=3");

			}
		}

		protected void LoadDocumentValue(int nDocType,int nDocumentID,int nPageNum,int nProjectID)
		{
			// Only a data object of "3" first converts contract data into stored document values
			// before they are read.
			if( Request.Params["nDataObjectID"].ToString() == "3" )
			{
				//先将合同数据转变为单据数据结构
				DocumentValueDB oDocumentValueDB = new DocumentValueDB();
				oDocumentValueDB.nConvertContract2DocumentValue(nDocumentID,nDocType,nProjectID);
			}

			//从页面中抽取数据
			TraceDebug.nWriteLog(4,"打印页面数据：页面层","","nProjectID =" + nProjectID.ToString() + ",nPageNum="+ nPageNum.ToString() + ",nDocumentID = " + nDocumentID.ToString());
			
			DocumentValueDB oDocumentValueDB1		= new DocumentValueDB();
			DocValueDetail[] oDocValueDetail	= oDocumentValueDB1.GetDocumentPageValue(nDocumentID , nDocType ,nPageNum , nProjectID);
			TraceDebug.nWriteLog(4,"打印页面数据：页面层","",oDocValueDetail,typeof(DocValueDetail));
			// Clearing pnlDoc removes imageBack as well, so its URL is kept and reapplied before
			// it is added back.
			string sImageUrl = imageBack.ImageUrl;
			pnlDoc.Controls.Clear();
			this.imageBack.ImageUrl  = sImageUrl;
			//增加背景


			string[] Field = new string[1];
			string[] ParameterName = new string[2];
			string[] Operator = new string[2];

			Field[0]="*";
			ParameterName[0] = "sParameterName";
			Operator[0] = "='PrintProperty'";
			ParameterName[1] = "sParameterValue1";
			// Selects PrintProperty run-time parameters whose first value equals the document
			// type.
			Operator[1] = "=" + nDocType.ToString();

			TraceDebug.nWriteLog(3, "打印信息（打印资料页面层）", "ListAllEntityType()", ParameterName);
			TraceDebug.nWriteLog(3, "打印信息（打印资料页面层）", "ListAllEntityType()", Field);
			TraceDebug.nWriteLog(3, "打印信息（打印资料页面层）", "ListAllEntityType()", Operator);

			RunTimeParameterDB oRunTimeParameter = new RunTimeParameterDB();
			RunTimeParameterDetail[] oRunParams = oRunTimeParameter.GetRunTimeParameterInfo(Field, ParameterName, Operator);
			if(oRunParams != null)
			{
				for(int i = 0; i < oRunParams.Length; i++)
				{
					// nID 1 sets the background width and nID 2 its height, e.g. "800px" through
					// Unit.Parse; other ids are ignored.
					switch(oRunParams[i].nID)
					{
						case 1:
							imageBack.Width= Unit.Parse(oRunParams[i].sParameterValue);
							break;
						case 2:
							imageBack.Height= Unit.Parse(oRunParams[i].sParameterValue);
							break;
						default:
							break;
					}
				}
			}

			this.pnlDoc.Controls.Add(imageBack);

			//插入文本框和标签
			if( oDocValueDetail != null )
			{
				for(int i = 0 ; i < oDocValueDetail.Length;i++)
				{
					if( oDocValueDetail[i].nShowType == (int)CALDETEC.Common.Constant.ShowType.FloaterType )
					{
						//说明是一个可修改文本框
						TextBox oTextBox = new TextBox();
						// Both branches build the same ID from sFieldName and nid, e.g. "Amount"
						// and 12 give "floaterAmount_12", which btnSaveData_Click parses back.
						if( oDocValueDetail[i].sObjectName == "" )
							oTextBox.ID = "floater" + oDocValueDetail[i].sFieldName + "_" + oDocValueDetail[i].nid.ToString();
						else
							oTextBox.ID = "floater" + oDocValueDetail[i].sFieldName + "_" + oDocValueDetail[i].nid.ToString();
						oTextBox.Width = (Unit)(oDocValueDetail[i].nShowWidth);
						oTextBox.Height = (Unit)(oDocValueDetail[i].nShowHeight);

						oTextBox.Style.Add("POSITION", "absolute");
						// Coordinates are written as bare numbers with no unit.
						oTextBox.Style.Add("LEFT",oDocValueDetail[i].nLeftSite.ToString());
						oTextBox.Style.Add("TOP",oDocValueDetail[i].nTopSite.ToString());
						oTextBox.Style.Add("Z-INDEX","150"); 
						oTextBox.Style.Add("font","11pt"); 
						
						// An empty stored value falls back to the default value.
						if(	oDocValueDetail[i].sFieldValue != "")
							oTextBox.Text = oDocValueDetail[i].sFieldValue ;				
						else
							oTextBox.Text = oDocValueDetail[i].sDefaultValue;

						//判断当前高度
						if( oDocValueDetail[i].nShowHeight > 20)
							oTextBox.TextMode =  TextBoxMode.MultiLine;

						this.pnlDoc.Controls.Add(oTextBox);
					}
					else if( oDocValueDetail[i].nShowType == (int)CALDETEC.Common.Constant.ShowType.LabelType )
					{
						//说明是一个标签
						Label oLabel = new Label();
						if( oDocValueDetail[i].sObjectName == "" )
							oLabel.ID = "floater" + oDocValueDetail[i].sTableFieldName + "_" + oDocValueDetail[i].nid.ToString();
						else
							oLabel.ID = "floater" + oDocValueDetail[i].sObjectName + "_" + oDocValueDetail[i].nid.ToString();
						
						if(	oDocValueDetail[i].sFieldValue != "")
							oLabel.Text = HttpUtility.HtmlEncode(oDocValueDetail[i].sFieldValue) ;				
						else
							oLabel.Text = oDocValueDetail[i].sDefaultValue;

						oLabel.Style.Add("POSITION", "absolute");
						oLabel.Style.Add("LEFT",oDocValueDetail[i].nLeftSite.ToString());
						oLabel.Style.Add("TOP",oDocValueDetail[i].nTopSite.ToString());
						oLabel.Style.Add("Z-INDEX","150"); 
						oLabel.Style.Add("font","11pt"); 
						
						if(	oDocValueDetail[i].sDefaultValue != "" && oLabel.Text == "" )
							oLabel.Text = oDocValueDetail[i].sDefaultValue;

						this.pnlDoc.Controls.Add(oLabel);
					}
				}
			}
		}

		private void ImageButton3_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
		}
		/// <summary>
		/// 控制控件是否可见
		/// </summary>
		private void VisibleControl(bool Enabled)
		{
            ddlDocType.Visible = Enabled;
            dgPage.Visible = Enabled;
            lblVersion.Visible = Enabled;

            btnAdjust.Visible = Enabled;
            btnPrint.Visible = Enabled;
            imageBack.Visible = Enabled;
            btnSaveData.Visible = Enabled;
		}
		/// <summary>
		/// 标准功能区：选中Item 变化事件函数
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void ddlDocType_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if( ddlDocType.SelectedIndex >= 0)
			{
				string strLink = "DocPreview.aspx?nDocumentType=" + ddlDocType.SelectedItem.Value
					+ "&nProjectID=" + Session["nPRojectID"].ToString() + "&nDocumentID="
					+ Request.Params["nDocumentID"].ToString() + "&nPageNum=" ;
				if( dgPage.SelectedIndex >= 0)
					strLink = strLink + dgPage.SelectedItem.Cells[1].Text;
				else
					strLink = strLink + "0";

				strLink = strLink + "&nDataObjectID=3";
				
				TraceDebug.nWriteLog(4 ,"DocPreview.Aspx：ddlDocType_SelectedIndexChanged",strLink);
				Response.Redirect(strLink);
			}
		}

		/// <summary>
		/// 标准功能区：保存数据
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void btnSaveData_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			//构造保存的字符串
			string sValues = "";
			for(int i = 0; i < pnlDoc.Controls.Count; i ++)
			{
				string sFieldName;
				// imageBack's ID has no "floater", so only the generated controls are collected.
				if( pnlDoc.Controls[i].ID.IndexOf("floater") >= 0 )
				{
					// Takes the text between "floater" and the last underscore, e.g.
					// "floaterA_B_12" gives "A_B", so field names may contain underscores.
					sFieldName = pnlDoc.Controls[i].ID.Substring(pnlDoc.Controls[i].ID.IndexOf("floater")+7,pnlDoc.Controls[i].ID.LastIndexOf("_") - (pnlDoc.Controls[i].ID.IndexOf("floater")+7));
					if( pnlDoc.Controls[i].GetType().Name == "Lable")
					{
						//Lable
						if( sValues == "" )
							sValues += sFieldName + "~" + ((Label)pnlDoc.Controls[i]).Text;
						else
							sValues = sValues + "~" + sFieldName + "~" + ((Label)pnlDoc.Controls[i]).Text;
					}
					// Entries are joined as name~value~name~value, so neither part can contain "~"
					// without shifting the pairs.
					if( pnlDoc.Controls[i].GetType().Name == "TextBox")
					{
						//TextBox
						if( sValues == "" )
							sValues += sFieldName + "~" + ((TextBox)pnlDoc.Controls[i]).Text;
						else
							sValues = sValues + "~" + sFieldName + "~" + ((TextBox)pnlDoc.Controls[i]).Text;
					}					
				}
			  }	
			TraceDebug.nWriteLog(4 ,"DocPreview.aspx.cs","btnSaveData_Click sValues=",sValues);
			// The page saved is the one selected in dgPage, and the document id comes from the
			// request.
			int nPageNum = int.Parse(dgPage.SelectedItem.Cells[1].Text);
			int nDocType = 0;
			int nDocumentID = 0;
			nDocType = this.nDocType;
			nDocumentID = int.Parse(Request.Params["nDocumentID"]);

			int nProjectID = this.nGetProjectID();

			DocumentValueDB oDocumentValueDB		= new DocumentValueDB();
			int nResult = oDocumentValueDB.nSaveDocumentValue(nDocType,nDocumentID,nPageNum,sValues,nProjectID);
			TraceDebug.nWriteLog(4,"DocPreview.aspx.cs","btnSaveData_Click nResult=",nResult.ToString());
			//保存之后要重新刷新数据
            Response.Redirect(Request.Url.ToString());
		}

		private void btnAdjust_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// URL-encoding plus %27 for apostrophes stops the value from closing the single-quoted
			// JavaScript string below.
			string sDataObjectID = Server.UrlEncode(Request.Params["nDataObjectID"] + "").Replace("'", "%27");
			string sScript="<script language='JavaScript'>";			
			sScript= sScript+
				"\twindow.open ('DocumentDesign.aspx?nDocumentType=" + ddlDocType.SelectedItem.Value + 
				"&nProjectID=" + this.nGetProjectID().ToString() + "&nDataObjectID=" + sDataObjectID + "', 'printView') ";
			sScript += "</script>";
			// The script opens DocumentDesign.aspx for the selected type in a window named
			// printView.
			Response.Write(sScript);
		}

		private void btnPrint_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{		
			//nPageNum
			if( Request.Params["nPageNum"] != null && Request.Params["nDocumentType"] != null )
				Response.Write("<script language='JavaScript'>window.print();</script>");
		}
	}
}
