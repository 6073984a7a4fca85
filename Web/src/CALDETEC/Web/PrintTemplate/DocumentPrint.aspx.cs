/*
 * Builds a printable document: it reads the page definition for the requested type, loads the HTML
 * template named by that page's sBackImage, writes it to 1.htm in the application folder, then
 * adds an absolutely positioned text box or label for each stored field value. Project, document
 * type, document and data object come from request parameters, and the project falls back to
 * nGetProjectID. WriteOutHtml opens objStreamWriter, LoadDocumentValue then writes the controls
 * after the template, and LoadAllPage closes it, so these three steps must run in that order.
 */
namespace CALDETEC.Web.PrintTemplate
{
	#region

	using System;
	using System.Web;
	using System.Web.SessionState;
	using System.Web.UI;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;

	using CALDETEC.DataAccess;
	using CALDETEC.Common.Data;
	using CALDETEC.Common;
	using CALDETEC.Common.Debug;

	using System.Text;
	using System.IO;

	#endregion

	public class DocumentPrint : PageBase
	{
		protected System.Web.UI.WebControls.Panel pnlDoc;
		protected System.Web.UI.WebControls.TextBox txtLink;
		System.IO.StreamWriter objStreamWriter;
		/// <summary>
		/// Type and document IDs stay 0 when the request omits them.
		/// </summary>
		int nDocType=0;
		int nDocumentID=0;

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
			
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion
	
		/// <summary>
		///	页面调出时运行该代码
		/// </summary>
		/// <param name="sender">对象引用</param>
		/// <param name="e">影响因素的参数,如鼠标/键盘动作</param>
		private void Page_Load(object sender, System.EventArgs e)
		{
			if(!IsPostBack)
			{

				LoadAllPage();
			}
		}

		protected void LoadAllPage()
		{
			int nProjectID=0;
            if(Request.Params["nProjectID"]!=null) 
                nProjectID=int.Parse(Request.Params["nProjectID"].ToString());
			else
				nProjectID=nGetProjectID();

			if(Request.Params["nDocumentType"]!=null) nDocType=int.Parse(Request.Params["nDocumentType"].ToString());
			if(Request.Params["nDocumentID"]!=null) nDocumentID=int.Parse(Request.Params["nDocumentID"].ToString());
			DocumentPageDB objDocPage=new DocumentPageDB();
			CALDETEC.Common.Data.DocumentPageDetail[] docObj=objDocPage.GetDocumentPageInfo("*","nDocumentType","="+nDocType.ToString());
			// Only page 1 of the document is loaded.
			int nPageNum=1;
			// When the type has no pages, nothing is written and the writer is never opened.
			if (docObj!=null&&docObj.Length>0)
			{
				// txtLink holds the template path that sOutPutHtml reads.
				txtLink.Text=docObj[0].sBackImage;
				LoadDocumentValue(nDocType,nDocumentID,nPageNum,nProjectID);
				objStreamWriter.Close();
			}
		}
		protected void LoadDocumentValue(int nDocType,int nDocumentID,int nPageNum,int nProjectID)
		{
			// The nDataObjectID parameter must be present here; the value "3" first runs
			// nConvertContract2DocumentValue before the values are read.
			if (Request.Params["nDataObjectID"].ToString()=="3")
				new CALDETEC.DataAccess.DocumentValueDB().nConvertContract2DocumentValue(nDocumentID,nDocType,nProjectID);
			TraceDebug.nWriteLog(4,"打印页面数据：页面层","","nProjectID ="+nProjectID.ToString()+",nPageNum="+nPageNum.ToString()+",nDocumentID = "+nDocumentID.ToString());
			DocValueDetail[] docObj=new CALDETEC.DataAccess.DocumentValueDB().GetDocumentPageValue(nDocumentID,nDocType,nPageNum,nProjectID);
			TraceDebug.nWriteLog(4,"打印页面数据：页面层","",docObj,typeof(DocValueDetail));

			// The parallel arrays select all columns where sParameterName='PrintProperty' and
			// sParameterValue1 equals the type, so type 7 gives the condition "=7".
			string[] sa_Value_Structure=new string[1];
			string[] sa_Field_Structure=new string[2];
			string[] sa_Condition_Structure=new string[2];
			sa_Value_Structure[0]="*";
			sa_Field_Structure[0]="sParameterName";
			sa_Condition_Structure[0]="='PrintProperty'";
			sa_Field_Structure[1]="sParameterValue1";
			sa_Condition_Structure[1]="="+nDocType.ToString();
			TraceDebug.nWriteLog(3,"打印信息（打印资料页面层）","ListAllEntityType()",sa_Field_Structure);
			TraceDebug.nWriteLog(3,"打印信息（打印资料页面层）","ListAllEntityType()",sa_Value_Structure);
			TraceDebug.nWriteLog(3,"打印信息（打印资料页面层）","ListAllEntityType()",sa_Condition_Structure);
			
			
			RunTimeParameterDB objPrintDB=new RunTimeParameterDB();
			RunTimeParameterDetail[] objPrint=objPrintDB.GetRunTimeParameterInfo(sa_Value_Structure,sa_Field_Structure,sa_Condition_Structure);

			// The template is written to the file first and the controls are appended after it.
			string sOutPut=sOutPutHtml();
			WriteOutHtml(sOutPut);
			// The controls render into a string buffer that is written to the file after the loop.
			StringWriter stringWrite=new StringWriter();
			System.Web.UI.HtmlTextWriter htmlWrite=new HtmlTextWriter(stringWrite);
			if (docObj!=null)
			{
				for(int i=0;i<docObj.Length;i++)
				{
					// TextBox rows become editable boxes, TextField rows become labels, and other
					// show types are skipped.
					if (docObj[i].nShowType==DocumentStructureDetail.ShowType.TextBox) 
					{
						TextBox textBox=new TextBox();
						// The ID is "floater" plus sFieldName, "_" and nid; field sName with nid
						// 12 gives floatersName_12.
						if (docObj[i].sObjectName=="")
							textBox.ID="floater"+docObj[i].sFieldName+"_"+docObj[i].nid.ToString();
						else
							textBox.ID="floater"+docObj[i].sFieldName+"_"+docObj[i].nid.ToString();
						textBox.Width = (Unit)docObj[i].nShowWidth;
						textBox.Height = (Unit)docObj[i].nShowHeight;
						textBox.Style.Add("POSITION", "absolute");
						// LEFT and TOP take the stored coordinates as bare numbers, with no unit.
						textBox.Style.Add("LEFT", docObj[i].nLeftSite.ToString());
						textBox.Style.Add("TOP", docObj[i].nTopSite.ToString());
						textBox.Style.Add("Z-INDEX", "150");
						textBox.Style.Add("font", "11pt");
						if (docObj[i].sFieldValue!="")
							textBox.Text=docObj[i].sFieldValue;
						else
							textBox.Text=docObj[i].sDefaultValue;
						// Boxes taller than 20 render as multi-line text areas.
						if(docObj[i].nShowHeight>20)
						{
							textBox.TextMode=TextBoxMode.MultiLine;
						}
						textBox.RenderControl(htmlWrite);
					}
					else if (docObj[i].nShowType==DocumentStructureDetail.ShowType.TextField) 
					{
						Label label=new Label();
						// The label ID uses sTableFieldName when sObjectName is empty and
						// sObjectName otherwise.
						if ( docObj[i].sObjectName=="")
							label.ID="floater"+docObj[i].sTableFieldName+"_"+docObj[i].nid.ToString();
						else
							label.ID="floater"+docObj[i].sObjectName+"_"+docObj[i].nid.ToString();

						if (docObj[i].sFieldValue!="")
							label.Text=docObj[i].sFieldValue;
						else
							label.Text=docObj[i].sDefaultValue;

						label.Style.Add("POSITION", "absolute");
						label.Style.Add("LEFT", docObj[i].nLeftSite.ToString());
						label.Style.Add("TOP", docObj[i].nTopSite.ToString());
						label.Style.Add("Z-INDEX", "150");
						label.Style.Add("font", "11pt");

						if (docObj[i].sDefaultValue!=""&&label.Text=="") label.Text=docObj[i].sDefaultValue;
						label.RenderControl(htmlWrite);
					}
				}
			}
		
			objStreamWriter.Write(stringWrite.ToString());
		}
		/// <summary> 输出HTML文件所需要的草稿的模板 </summary>
		private string sOutPutHtml()
		{
			string sOutPut="";
			try
			{
				string sLine;
				// The template is resolved through Server.MapPath and read as GB2312.
				StreamReader srFileReader=new StreamReader(Server.MapPath(txtLink.Text),System.Text.Encoding.GetEncoding("gb2312"));
				srFileReader.BaseStream.Seek(0,SeekOrigin.Begin);
				// Lines are joined with tab characters instead of line breaks, and each pass
				// replaces line-height 22.0pt with 12.0pt across all the text read so far.
				while(srFileReader.Peek()>-1)
				{
					sLine=srFileReader.ReadLine();
					sOutPut+=sLine;
					sOutPut=sOutPut.Replace("line-height:22.0pt","line-height:12.0pt");
					sOutPut+=System.Convert.ToChar(9);
				}
				srFileReader.Close();
				srFileReader=null;
			}
			catch(Exception ex)
			{
				// A read failure is only logged, and whatever was read before it, possibly
				// nothing, is returned.
				TraceDebug.nWriteLog(4,"打印设置：OutPutHtml",ex.Message);
			}
			return sOutPut;
		}
		private void WriteOutHtml(string sStr)
		{
			string sFileName=Server.MapPath("1.htm");
			// Each call overwrites 1.htm in GB2312 and leaves the writer open for
			// LoadDocumentValue.
			objStreamWriter=new StreamWriter(sFileName,false,System.Text.Encoding.GetEncoding("gb2312"));
			objStreamWriter.Write(sStr);
			Response.Flush();
		}
		private void btnPrint_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// The print script is written only when both nPageNum and nDocumentType are in the
			// request.
			if(Request.Params["nPageNum"]!=null&&Request.Params["nDocumentType"]!=null)
				Response.Write("<script language='JavaScript'>window.print();</script>");
		}
	
	}
}
