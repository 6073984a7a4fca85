/*
 * Builds a single printable HTML file from a batch of documents and lets the user download it. On
 * first load, LoadAllPage reads the current user's XML settings file to get a document type, a
 * project, a data-object id and a comma-separated id list. For each id, LoadDocumentValue fills a
 * Panel with positioned text boxes and labels from DocumentValueDB. The template HTML from
 * sOutPutHtml is then appended, and every panel is rendered into one gb2312 file under PrintDoc
 * named after the user id. btnDownload_Click streams that same per-user file back, so it relies on
 * an earlier generation run having written it.
 */
namespace CALDETEC.Web.PrintTemplate
{
    using System.Web;
    using System.Web.UI;
    using System;
    using System.IO;
    using System.Text;
    using System.Xml;
    using System.Web.UI.WebControls;
    using System.Web.UI.HtmlControls;

    using CALDETEC.Common.Debug;
    using CALDETEC.Common;
    using CALDETEC.Common.Data;
    using CALDETEC.DataAccess;

    /// <summary>
    /// nGetUserID, inherited from PageBase, keys both the settings XML read here and the generated
    /// output file, so two requests for one user share those files.
    /// </summary>
    public class DocumentBatchPrint : PageBase
    {
        //页面控件
        //模板路径名称
        protected System.Web.UI.WebControls.TextBox txtLink;

        protected System.Web.UI.WebControls.Label lblSHow;
        protected System.Web.UI.WebControls.LinkButton btnDownload;
        /// <summary>
        /// Created once per generation run and closed and cleared in the finally block of
        /// LoadAllPage.
        /// </summary>
        StreamWriter objStreamWriter;

        /// <summary>
        /// Overwritten with each id in the batch loop before LoadDocumentValue is called.
        /// </summary>
        private int nDocumentID=0;
        private int nDocType=0;

        /// <summary>
        /// 页面载入
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Page_Load(object sender, System.EventArgs e)
        {
            // Generation runs only on the first request, so the download postback does not rebuild
            // the file.
            if (!IsPostBack)
                LoadAllPage();
        }
        protected void LoadAllPage()
        {
            int nProjectID=0;
            // Defaults to 3 when the settings have no DataObjectID element, which makes
            // LoadDocumentValue run the contract conversion.
            int nDataObjectID=3;
            int nUserID=nGetUserID();
            XmlDocument	objXmlDocument=new XmlDocument();
            objXmlDocument.XmlResolver=null;
            // The settings file sits two folders up and is named by user id, e.g. user 42 reads
            // "../../42.xml"; a missing or malformed file throws here, outside any try block.
            objXmlDocument.Load(Server.MapPath("../../" + nUserID + ".xml"));
            XmlNode	objXmlNode=objXmlDocument.SelectSingleNode("DocumentBatchPrint");
            if (objXmlNode!=null)
            {
                XmlNode	nType=objXmlNode.SelectSingleNode("DocumentType");
                // A missing DocumentType, ProjectID or ContractID element ends the method silently
                // with no message, while DataObjectID is optional; non-numeric text makes
                // int.Parse throw.
                if (nType!=null)
                    nDocType=int.Parse(nType.InnerText);
                else
                    return;

                XmlNode nProject=objXmlNode.SelectSingleNode("ProjectID");
                if (nProject!=null)
                    nProjectID=int.Parse(nProject.InnerText);
                else
                    return;
                
                XmlNode nDataObject=objXmlNode.SelectSingleNode("DataObjectID");
                if (nDataObject!=null)
                    nDataObjectID=int.Parse(nDataObject.InnerText);
                    
                string sContract;
                XmlNode nContract=objXmlNode.SelectSingleNode("ContractID");
                if (nContract!=null)
                    sContract=nContract.InnerText;
                else
                    return;
                // An id list that is empty or only whitespace shows a prompt to choose rooms
                // instead of generating anything.
                if(sContract.Trim()=="")
                {
                    lblSHow.Text="请选择相应的房间！";
                    return;
                }
                // "5,7,9" yields three documents; an empty entry such as "5,,7" makes int.Parse
                // throw inside the try, which is reported as a print failure.
                string[]  IDArray=sContract.Split(',');

                DocumentPageDB	objDocumentPageDB=new DocumentPageDB();
                // Page definitions are filtered by document type, and only the first result's
                // background image is used.
                DocumentPageDetail[] arrDocumentPageDetail=objDocumentPageDB.GetDocumentPageInfo("*",
                    "nDocumentType","="+nDocType.ToString());
                // Only page 1 of each document is ever rendered.
                int nPageNum=1;
                if (arrDocumentPageDetail!=null && arrDocumentPageDetail.Length>0)
                {
                    txtLink.Text=arrDocumentPageDetail[0].sBackImage;
                    // The template is read once and the same text is reused for every document in
                    // the batch.
                    string strHtml=sOutPutHtml();
                    System.IO.StringWriter objStringWriter=new StringWriter();
                    HtmlTextWriter objHtmlTextWriter=new HtmlTextWriter(objStringWriter);
                    string sLink;
                    sLink=Server.MapPath(@"PrintDoc/"+nUserID+".htm");
                    // Passing false replaces any earlier output file; nothing is written to it
                    // until the loop finishes, because rendering goes to objStringWriter.
                    objStreamWriter=new StreamWriter(sLink,false,System.Text.Encoding.GetEncoding("gb2312"));
                    try
                    {
                        int nret=0;

                        for (int i=0; i<IDArray.Length; i++)
                        {//页面循环
                            this.nDocumentID=int.Parse(IDArray[i]);
                            Panel mypnl=new Panel();
                            mypnl.ID=i.ToString();
                            // A negative result aborts the whole batch; the return still passes
                            // through finally, so all writers are closed.
                            nret=LoadDocumentValue(nDataObjectID,nDocType,nDocumentID,nPageNum,nProjectID,mypnl);
                            if (nret<0)
                            {
                                lblSHow.Text="打印失败！";
                                return;
                            }
                            //构造换页
                            Literal ltr=new Literal();
                            // The template literal is added after the field controls, so it
                            // renders after them inside the panel.
                            ltr.Text=strHtml;
                            mypnl.Controls.Add(ltr);
                            mypnl.RenderControl(objHtmlTextWriter);
                            // The same Literal is reused: after the panel renders, its text is
                            // swapped for a page break and rendered alone. For ids "5,7" the
                            // output is panel 0, break, panel 1, break.
                            ltr.Text="<br style='page-break-before:always'>";
                            ltr.RenderControl(objHtmlTextWriter);
                        }
                        // The whole buffered batch is written in one call, so a failure mid-loop
                        // writes none of the pages.
                        objStreamWriter.Write(objStringWriter.ToString());
                        lblSHow.Text="打印文档生成完毕！";
                        btnDownload.Visible=true;
                    }
                    catch (Exception ee)
                    {
                        // Only the exception message is logged, at level 4; the stack trace is not
                        // kept.
                        TraceDebug.nWriteLog(4,"批量打印：",ee.Message);
                        lblSHow.Text="打印失败！";
                    }
                    finally
                    {
                        objStringWriter.Close();
                        objHtmlTextWriter.Close();
                        objStreamWriter.Close();
                        objStreamWriter=null;
                    }
                }

            }
        }

        #region Web Form Designer generated code

        protected override void OnInit(EventArgs e)
        {
            //
            // CODEGEN: This call is required by the ASP.NET Web Form Designer.
            //
            InitializeComponent();
            base.OnInit(e);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.btnDownload.Click += new System.EventHandler(this.btnDownload_Click);
            this.Load += new System.EventHandler(this.Page_Load);
        }

        #endregion
        #region 私有方法

        /// <summary>
        /// 加载页面数据值
        /// </summary>
        /// <param name="nDataObjectID">数据对象</param>
        /// <param name="nDocType">表类型</param>
        /// <param name="nDocumentID">表ID</param>
        /// <param name="nPageNum">页码</param>
        /// <param name="nProjectID">项目ID</param>
        /// <param name="pnl">页面容器</param>
        protected int LoadDocumentValue(int nDataObjectID,int nDocType,int nDocumentID,int nPageNum,int nProjectID,Panel pnl)
        {
            int nret=1;
            int nRettt;
            if (nDataObjectID==3)
            {
                // For data object 3, contract data is first converted into document values; only
                // -1001 stops processing, and any other return value is ignored.
                nRettt=new DocumentValueDB().nConvertContract2DocumentValue(nDocumentID,nDocType,nProjectID);
                if (nRettt==-1001)
                    return	-1001;
            }
            TraceDebug.nWriteLog(2,"打印页面数据：页面层","","nProjectID ="+nProjectID+",nPageNum="+nPageNum+",nDocumentID = "+nDocumentID);
            // Values are read for the given document, type, page and project; a null result adds
            // no controls and still returns 1.
            DocValueDetail[] arrDocValueDetail=new DocumentValueDB().GetDocumentPageValue(nDocumentID,nDocType,nPageNum,nProjectID);
            TraceDebug.nWriteLog(2,"打印页面数据：页面层","",arrDocValueDetail,typeof(DocValueDetail));

            //动态添加页面value中的文本框控件和标签控件
            if (arrDocValueDetail!=null)
            {
                for (int j=0; j<arrDocValueDetail.Length; j++)
                {
                    // Show type 3 becomes a text box and type 1 a label; records with any other
                    // show type produce no control.
                    if (arrDocValueDetail[j].nShowType == 3)
                    {//文本框
                        TextBox myTextBox=new TextBox();
                        // The control ID is "floater" plus the field name, an underscore and nid,
                        // e.g. field "Area" with nid 12 gives "floaterArea_12".
                        if (arrDocValueDetail[j].sObjectName=="")
                            myTextBox.ID="floater" + arrDocValueDetail[j].sFieldName + "_" +arrDocValueDetail[j].nid.ToString();
                        else
                            myTextBox.ID="floater" + arrDocValueDetail[j].sFieldName + "_" +arrDocValueDetail[j].nid.ToString();
                        myTextBox.Width=arrDocValueDetail[j].nShowWidth;
                        myTextBox.Height=arrDocValueDetail[j].nShowHeight;
                        myTextBox.Style.Add("POSITION","relative");
                        // LEFT and TOP are written as bare numbers with no unit, offset relative
                        // to the control's normal flow position.
                        myTextBox.Style.Add("LEFT",arrDocValueDetail[j].nLeftSite.ToString());
                        myTextBox.Style.Add("TOP",arrDocValueDetail[j].nTopSite.ToString());
                        myTextBox.Style.Add("Z-INDEX","150");
                        myTextBox.Style.Add("font","11pt");
                        // The stored field value wins; the default value is used only when the
                        // field value is an empty string.
                        if (arrDocValueDetail[j].sFieldValue!="")
                            myTextBox.Text=arrDocValueDetail[j].sFieldValue;
                        else
                            myTextBox.Text=arrDocValueDetail[j].sDefaultValue;
                        // Boxes taller than 20 switch to multi-line mode so longer text wraps.
                        if (arrDocValueDetail[j].nShowHeight>20)
                            myTextBox.TextMode=TextBoxMode.MultiLine;
                        pnl.Controls.Add(myTextBox);
                    }
                    if (arrDocValueDetail[j].nShowType == 1)
                    {//标签
                        Label mylbl=new Label();
                        if (arrDocValueDetail[j].sObjectName=="")
                            mylbl.ID="floater" + arrDocValueDetail[j].sTableFieldName + "_" +arrDocValueDetail[j].nid.ToString();
                        else
                            mylbl.ID="floater" + arrDocValueDetail[j].sObjectName + "_" +arrDocValueDetail[j].nid.ToString();
                        if (arrDocValueDetail[j].sFieldValue!="")
                            mylbl.Text=HttpUtility.HtmlEncode(arrDocValueDetail[j].sFieldValue);
                        else
                            mylbl.Text=HttpUtility.HtmlEncode(arrDocValueDetail[j].sDefaultValue);

                        mylbl.Style.Add("POSITION","relative");
                        mylbl.Style.Add("LEFT",arrDocValueDetail[j].nLeftSite.ToString());
                        mylbl.Style.Add("TOP",arrDocValueDetail[j].nTopSite.ToString());
                        mylbl.Style.Add("Z-INDEX","150");
                        mylbl.Style.Add("font","11pt");
                        if (arrDocValueDetail[j].sDefaultValue!="" && mylbl.Text=="")
                            mylbl.Text=HttpUtility.HtmlEncode(arrDocValueDetail[j].sDefaultValue);
                        pnl.Controls.Add(mylbl);
                    }
                }
            }
            return nret;
        }

        /// <summary>
        /// Reads the template line by line and joins the lines with a tab character (char 9) in
        /// place of the line breaks. Each step rewrites "line-height:22.0pt" to 12.0pt in the text
        /// gathered so far. Read errors are only logged, and whatever was read, possibly an empty
        /// string, is returned.
        /// </summary>
        private string sOutPutHtml()
        {
            string sRet="";
            try
            {
                StreamReader objReader=new StreamReader(Server.MapPath(txtLink.Text),System.Text.Encoding.GetEncoding("gb2312"));
                //从文件开始处读取
                objReader.BaseStream.Seek(0,0);
                //读下一行是否不为空，如果不为空就读一行。
                while(objReader.Peek() > -1)
                {
                    //遍历输出
                    sRet=sRet+objReader.ReadLine();
                    sRet=sRet.Replace("line-height:22.0pt","line-height:12.0pt");
                    sRet=sRet+System.Convert.ToChar(9);
                }
                //关闭流
                objReader.Close();
                objReader=null;
            }
            catch	(Exception ee)
            {
                TraceDebug.nWriteLog(4,"打印设置：OutPutHtml",ee.Message);
            }
            return sRet;
        }

        private void btnPrint_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            // The print script is written only when both nPageNum and nDocumentType are present in
            // the request parameters.
            if (Request.Params["nPageNum"]!=null && Request.Params["nDocumentType"]!=null)
            {
                Response.Write("<script language='JavaScript'>window.print();</script>");
            }
        }

        /// <summary>
        /// 下载打印文档
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnDownload_Click(object sender, System.EventArgs e)
        {
            // 清除流中的内容
            Response.Buffer = true;
            // Expires 0 with Clear discards any buffered page output so only the file content is
            // sent.
            Response.Expires = 0;
            Response.Clear();
            Response.AppendHeader("Content-Disposition", "attachment; filename="); 
            Response.AppendHeader("content-type", "text/html");
            Response.AppendHeader("Content-Transfer-Encoding", "base64");
            // The gb2312 file is re-encoded as UTF-16 (Encoding.Unicode) on the way to the client.
            StreamWriter sw = new StreamWriter(Response.OutputStream, Encoding.Unicode);//输出
            StreamReader objReader;
            string sLink;
            // Same path that LoadAllPage writes to; if no file was generated for this user,
            // opening it throws.
            sLink=Server.MapPath(@"PrintDoc/"+nGetUserID()+".htm");
            //有编码方式
            objReader=new StreamReader(sLink,System.Text.Encoding.GetEncoding("gb2312"));
            //从文件开始处读取
            objReader.BaseStream.Seek(0,0);
            string strRet;
            //读下一行是否不为空，如果不为空就 读一行并输出到客户端。
            while(objReader.Peek() > -1)
            {
                // ReadLine drops line endings and WriteLine restores them, so line breaks follow
                // the writer's newline setting.
                strRet=objReader.ReadLine();
                //遍历输出
                sw.WriteLine(strRet);
            }
            //关闭流
            objReader.Close();
            objReader=null;
            sw.Close();
            // Ending the response stops the normal page rendering from being appended after the
            // file.
            Response.End();
        }

        #endregion
    }
}
