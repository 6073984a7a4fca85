/*
 * Builds one Word file that holds a filled-in copy of a template for every ID listed in a per-user
 * XML file, saves it under PrintDoc named by the user ID, and shows a link to download it.
 * Page_Load runs LoadAllPage on the first request only. LoadAllPage reads the document type,
 * project, optional data object and a comma-separated ID list from the XML, opens the template
 * found for the type, and pastes one copy per ID at the end of a new document. After each paste it
 * calls LoadDocumentValue, which stores the field values for that ID, reads them back and replaces
 * each placeholder through FindAndReplace. All Word work goes through the one application object
 * in oWordApp, which is quit and set to null when the batch ends or a required XML node is
 * missing.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Xml;
using System.Reflection;
using Word;
using CALDETEC.Common;
using CALDETEC.DataAccess;
using CALDETEC.Common.Data;
using CALDETEC.Common.Debug;
using CALDETEC.Web;

namespace CALDETEC.Web.PrintTemplate
{
	/// <summary>
	/// docBatchPrint 的摘要说明。
	/// </summary>
	public class DocBatchPrint : CALDETEC.Web.PageBase
	{
		protected System.Web.UI.WebControls.TextBox txtLink;
		protected System.Web.UI.WebControls.Label lblSHow;
		protected System.Web.UI.WebControls.HyperLink lnkDownload;
		
		
		/// <summary>
		/// Word instance created with the page; FindAndReplace works on its current Selection, so
		/// whatever LoadAllPage last selected decides which text gets replaced.
		/// </summary>
		Word.Application oWordApp = new Word.ApplicationClass();
		/// <summary>
		/// ID of the record being filled; LoadAllPage sets it from each entry of the ID list before
		/// calling LoadDocumentValue.
		/// </summary>
		int nDocumentID=0;
		/// <summary>
		/// Document type read from the XML; it picks both the template row and the stored field
		/// values.
		/// </summary>
		int nDocType = 0;

		private void Page_Load(object sender, System.EventArgs e)
		{
			
			if(!IsPostBack)
			{
				lblSHow.Text="正在生成打印文档,请稍后......";
				LoadAllPage();
			}
		}

		#region 打印主方法
		/// <summary>
		/// 加载所有的打印内容
		/// </summary>
		protected void LoadAllPage()
		{
			int nProjectID = 0;
			// Keeps 3 unless the XML has a DataObjectID node, and 3 sends LoadDocumentValue down
			// the contract conversion path.
			int nObjectID = 3;	//合同数据对象ID
			//获取用户ID
			int nUserID = nGetUserID();
			// Always 1, so values are stored and read back for page 1 only.
			int nPageNum = 1;
			//通过XML传递数据
			XmlDocument xmlDoc = new XmlDocument();
			// With no resolver the loader does not fetch external DTDs or entities named in the
			// file.
			xmlDoc.XmlResolver = null;
			// The file is named after the user ID and sits two folders above this page; Load
			// throws if it is missing.
			xmlDoc.Load(Server.MapPath("../../"+nUserID+".xml"));
			// Expected root DocumentBatchPrint with children DocumentType, ProjectID, optional
			// DataObjectID and ContractID; without the root the method ends without output.
			XmlNode xNodePrintItem = xmlDoc.SelectSingleNode("DocumentBatchPrint");
			if(xNodePrintItem != null)
			{
				// DocumentType, ProjectID and ContractID are required: if one is absent Word is
				// shut down and the page returns with no message, and int.Parse throws on
				// non-numeric text.
				XmlNode xNode = xNodePrintItem.SelectSingleNode("DocumentType");
				if(xNode != null)
					nDocType = int.Parse(xNode.InnerText);
				else
				{
					ClearWordApp();
					return;
				}
				
				XmlNode xNodePrint = xNodePrintItem.SelectSingleNode("ProjectID");
				if(xNodePrint != null)
					nProjectID = int.Parse(xNodePrint.InnerText);
				else
				{
					ClearWordApp();
					return;
				}
				
				XmlNode xNodeObjectID = xNodePrintItem.SelectSingleNode("DataObjectID");
				if(xNodeObjectID != null)
					nObjectID = int.Parse(xNodeObjectID.InnerText);
				
				string sDocIDValue = "";
				XmlNode xNodePrint_ID = xNodePrintItem.SelectSingleNode("ContractID");
				if(xNodePrint_ID != null)
					sDocIDValue = xNodePrint_ID.InnerText;
				else
				{
					ClearWordApp();
					return;
				}
				#region 当没有选择相应的房间或车位时
				// A ContractID node that is present but blank shows a prompt instead of building
				// anything.
				if(sDocIDValue.Trim()=="")
				{
					lblSHow.Text="请选择相应的房间！";
					ClearWordApp();
					
				}
				#endregion
				else
				{
					//取得合同编号
					string sContractIDValue = sDocIDValue;
					string []sContractID;
					char []cSpit = {','};
					// "12,15,20" gives three IDs and so three template copies; an empty entry such
					// as in "12,,20" makes int.Parse throw inside the loop, which ends in the
					// failure message.
					sContractID = sContractIDValue.Split(cSpit);
					//查询对应的模板
					DocumentPageDetail[] pDocumentPage = new DocumentPageDB().GetDocumentPageInfo("*","nDocumentType","="+nDocType);
					if (pDocumentPage != null && pDocumentPage.Length>0)
					{
						txtLink.Text = pDocumentPage[0].sBackImage;
						string sFileName = Server.MapPath(txtLink.Text);
						object vkFilename = sFileName;
						
						#region 文件创建参数
						// Passed as the ReadOnly argument of Open, so the template file is only
						// read, and oW passed as Visible keeps both documents hidden.
						object newTemplate = true;
						object oW = false;
						object oMissing = System.Reflection.Missing.Value;
						// One output file per user, so each run overwrites that user's previous
						// batch.
						object filename = Server.MapPath("PrintDoc/"+nGetUserID()+".doc");
						Word.Document newTemplateDoc = null;
						Word.Document oWord = null;
						#endregion
						try
						{
							//新建文件，准备填充
							newTemplateDoc = oWordApp.Documents.Add(ref oMissing,ref oMissing,ref oMissing,ref oW);
							oWord = oWordApp.Documents.Open(ref vkFilename,ref oMissing,ref newTemplate,ref oMissing,ref oMissing,
								ref oMissing,ref oMissing,ref oMissing,ref oMissing,ref oMissing,ref oMissing,ref oW,ref oMissing,ref oMissing,ref oMissing);
							//启用插入批量处理的方式
							for(int i=0;i<sContractID.Length;i++)
							{
								// The whole template goes through the clipboard for each copy, so
								// the paste below always starts from the unfilled template, not
								// from a filled copy.
								oWord.Select();	//选中模板
								oWordApp.Selection.Copy();	//复制模板
								// Content.End counts the final paragraph mark; stepping back one
								// puts the insertion point before it, so each paste lands at the
								// end, at position 0 for the empty new document.
								int nBodyLen = newTemplateDoc.Content.End;
								if(nBodyLen > 0) nBodyLen--;
								object oPos = nBodyLen;
								newTemplateDoc.Range(ref oPos,ref oPos).Select();
								oWordApp.Selection.Paste();
								//插入分页符
								if(i<(sContractID.Length-1))
								{
									// A page break follows every copy except the last, so three
									// IDs give three pages with two breaks.
									object insertType = Word.WdBreakType.wdPageBreak;
									oWordApp.Selection.InsertBreak(ref insertType);
								}
								
								// Parsed after the paste, so a bad ID leaves an unfilled copy in
								// the document before the catch is reached.
								nDocumentID=int.Parse(sContractID[i]);
								// Selecting the whole new document lets Replace All reach every
								// copy; earlier copies already had their placeholders replaced, so
								// only the newest one still matches.
								newTemplateDoc.Select();
								//填充文档值
								LoadDocumentValue(nObjectID,nDocType,nDocumentID,nPageNum,nProjectID);
							}
							lblSHow.Text="打印文档生成完毕！";
							lnkDownload.Visible = true;
							// Matches the SaveAs path in the finally block below.
							lnkDownload.NavigateUrl = "PrintDoc/"+nUserID+".doc";		//默认生成的文件名为用户ID
						}
						catch(Exception ex)
						{
							// Any Word, parse or data error ends the loop; the finally block still
							// saves the copies made so far, but the link stays hidden.
							TraceDebug.nWriteLog(4, "批量打印：", ex.Message);
							lblSHow.Text = "打印失败！";					
							lnkDownload.Visible = false;
						}
						finally
						{
							// Documents close without saving again; the SaveAs above is the only
							// write.
							object saveChanges = false;
							try
							{
								// The inner try/finally makes Word close and quit even when SaveAs
								// throws.
								if(newTemplateDoc != null)
									newTemplateDoc.SaveAs(ref filename,ref oMissing,ref oMissing,ref oMissing,ref oMissing,
										ref oMissing,ref oMissing,ref oMissing,ref oMissing,ref oMissing,ref oMissing,ref oMissing,
										ref oMissing,ref oMissing,ref oMissing,ref oMissing);
							}
							finally
							{
								if(oWord != null)
									oWord.Close(ref saveChanges,ref oMissing,ref oMissing);
								if(newTemplateDoc != null)
									newTemplateDoc.Close(ref saveChanges,ref oMissing,ref oMissing);
								// Marking the Normal template saved keeps Quit from asking to save
								// it, which a hidden instance could not answer.
								oWordApp.NormalTemplate.Saved=true;
								oWordApp.Application.Quit(ref oMissing,ref oMissing,ref oMissing);
								newTemplateDoc = null;
								oWord = null;
								// Dropping the references and forcing a collection lets the
								// runtime release the COM wrappers for Word.
								oWordApp = null;
								GC.Collect();						
							}
						}					
					}					
				}				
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
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion
        #region private void 
        /// <summary>
        /// 清除WordApp
        /// </summary>
        private void ClearWordApp()
        {
            // Used on the early exits of LoadAllPage; afterwards oWordApp is null, so no Word
            // method of this page may run in the same request.
            object oMissing = System.Reflection.Missing.Value;
            oWordApp.Application.Quit(ref oMissing, ref oMissing, ref oMissing);
            oWordApp = null;

        }

        /// <summary>
        /// 装载所有打印的内容
        /// </summary>
        /// <param name="nDocType"></param>
        /// <param name="nDocumentID"></param>
        protected void LoadDocumentValue(int nDataObjectID,int nDocType, int nDocumentID, int nPageNum,int nProjectID)
        {
            // Object 3 takes the contract conversion; any other object is converted by
            // nConvertDocumentValue from the table the data dictionary names for it.
            if (nDataObjectID == 3)	//合同数据对象
            {
                new DocumentValueDB().nConvertContract2DocumentValue(nDocumentID, nDocType,nProjectID);
            }
            else//其他数据对象
                nConvertDocumentValue(nDocumentID, nDocType,nProjectID,nDataObjectID);


            TraceDebug.nWriteLog(2, "打印页面数据：页面层", "", "nProjectID =" + nProjectID + ",nPageNum=" + nPageNum
                 + ",nDocumentID = " + nDocumentID);
            //取得各页的文档值
            DocumentValueDB pDocumentValueDB=new DocumentValueDB();

            // Reads back the values just written, keyed by the same ID, type, page and project.
            DocValueDetail[] pDocValueDetail = pDocumentValueDB.GetDocumentPageValue(nDocumentID, nDocType, nPageNum,nProjectID);
            TraceDebug.nWriteLog(2, "打印页面数据：页面层", "", pDocValueDetail,typeof(DocValueDetail));
            if (pDocValueDetail != null)
            {
                for (int i1 = 0; i1 < pDocValueDetail.Length; i1++)
                {
                    // sObjectName is the placeholder text searched for and sFieldValue its
                    // replacement, applied across the current selection.
                    object vk_find = pDocValueDetail[i1].sObjectName.ToString();
                    object vk_replace = pDocValueDetail[i1].sFieldValue;
                    FindAndReplace(vk_find, vk_replace);
                }
            }
        }
        /// <summary>
        /// 查找替换值
        /// </summary>
        /// <param name="vk_find"></param>
        /// <param name="vk_replace"></param>
        private void FindAndReplace(object vk_find, object vk_replace)
        {
            // Execute takes MatchCase, MatchWholeWord, MatchWildcards, MatchSoundsLike,
            // MatchAllWordForms and Format from replaceWhole, so matching is case-insensitive
            // plain text.
            object complex = false, ignoreCase = false, replaceWhole = false;
            object replace1 = true;	//一次性替换
            object replace2 = Word.WdReplace.wdReplaceAll;
            object oMissing = System.Reflection.Missing.Value;
            // Forward is true, Wrap keeps Word's default and wdReplaceAll replaces every match in
            // one call.
            oWordApp.Selection.Find.Execute(ref vk_find, ref replaceWhole, ref replaceWhole, ref replaceWhole, ref replaceWhole,
                ref replaceWhole, ref replace1, ref oMissing, ref replaceWhole, ref vk_replace, ref replace2, ref replaceWhole, ref replaceWhole, ref replaceWhole, ref replaceWhole);
        }
        /// <summary>
        /// 打印控制
        /// </summary>
        /// <param name="oWord"></param>
        private void PrintOutDoc(Word.Document oWord)
        {
            // Values left as Missing keep Word's defaults for those print options.
            object optional = System.Type.Missing;
            object Background = System.Type.Missing;
            object Range = Word.WdPrintOutRange.wdPrintAllDocument;
            object Copies = System.Type.Missing;
            object Pages = System.Type.Missing;
            object PageType = System.Type.Missing;
            object PrintToFile = Word.WdPrintOutItem.wdPrintDocumentContent;
            object Collate = System.Type.Missing;
            object FileName = System.Type.Missing;
            object From = Word.WdPrintOutPages.wdPrintAllPages;
            object To = System.Type.Missing;
            object Item = System.Type.Missing;
            object Duplex = System.Type.Missing;
            object WithMarkup = System.Type.Missing;
            object DefaultDuplexPrinting = System.Type.Missing;
            object Printer = System.Type.Missing;
            object PrintZoom = System.Type.Missing;
            oWord.PrintOut(ref optional, ref Background, ref Range, ref Copies,
                ref Pages, ref PageType, ref PrintToFile, ref Collate, ref FileName,
                ref From, ref To, ref Item, ref Duplex, ref Printer, ref WithMarkup, ref DefaultDuplexPrinting, ref Duplex, ref PrintZoom);

        }
        /// <summary>
        /// 将项目关联表值按照合同ID转化到文档值表中
        /// </summary>
        /// <param name="numContractID"></param>
        /// <returns></returns>
        private int nConvertDocumentValue(int nContractID, int nDocType, int nProjectID,int nObjectID)
        {
            // Result is the last insert's return value: 0 for a non-positive ID or when nothing is
            // inserted, -1 when the data object has no data dictionary entry.
            int numResult = 0;
            if (nContractID > 0)
            {
                //检查数据表是否已经存在
                DataDictionaryMasterDetail pDataDictionaryMasterDetail = new DataDictionaryMasterDB().GetDataDictionaryMasterInfo(nObjectID);
                if (pDataDictionaryMasterDetail == null)
                {
                    TraceDebug.nWriteLog(3, "批量打印：页面", "nConvertDocumentValue ", "DataDictionaryMaster没有相关的数据：nObjectID＝" + nObjectID);
                    return -1;
                }
                // sObjectName names the table that rGetDocumentStructureInfo reads for this ID.
                string strTableName = pDataDictionaryMasterDetail.sObjectName;

                //查询对应的模板
                DocumentStructureDB pDocumentStructureDB = new DocumentStructureDB();
                // Each structure row for the document type is one field to store.
                DocumentStructureDetail[] pectionStructureDetails = pDocumentStructureDB.GetDocumentStructureInfo(new string[] { "*" }, new string[] { "nDocumentType" }, new string[] { " = " + nDocType });
                DocumentValueDB pDocumentValueDB = new DocumentValueDB();
                //以一种方式关联对应的项目关联信息
                DataTable tbl = pDocumentValueDB.rGetDocumentStructureInfo(nContractID, strTableName);
                TraceDebug.nWriteLog(1, "批量打印：页面", "nConvertDocumentValue ", "GetDocumentStructureInfo:合同ID＝" + nContractID + "；查询得到的数据表记录数："
                    + tbl.Rows.Count);
                try
                {
                    for (int i = 0; i < pectionStructureDetails.Length; i++)
                    {
                        // No row for the ID means nothing is inserted; with several rows only the
                        // first is used.
                        if (tbl.Rows.Count > 0)
                        {
                            string strFieldName = pectionStructureDetails[i].sTableFieldName;
                            if (strFieldName != "")
                            {
                                DocumentValueDetail pDocumentValue = new DocumentValueDetail();
                                pDocumentValue.nDocumentID = nContractID;
                                pDocumentValue.nDocumentType = nDocType;
                                // Page 1, the same page LoadDocumentValue reads back.
                                pDocumentValue.nPageNum = 1;
                                pDocumentValue.nProjectID = nProjectID;
                                pDocumentValue.sFieldName = strFieldName;
                                //如果为自动填充，则按值填充，否则填充默认值
                                if (pectionStructureDetails[i].nShowType == 1)
                                {
                                    // nShowType 1 takes the column of the same name from the first
                                    // row; any other type stores sDefaultValue, and a missing
                                    // column throws and ends the loop.
                                    pDocumentValue.sFieldValue = tbl.Rows[0][strFieldName].ToString();	//填充数据库中的值
                                    TraceDebug.nWriteLog(2, "批量打印：页面", "nConvertDocumentValue ", "GetDocValue:DocumentValue.sFieldValue=" + pDocumentValue.sFieldValue);
                                }
                                else
                                    pDocumentValue.sFieldValue = pectionStructureDetails[i].sDefaultValue;//填充默认值
                                numResult = pDocumentValueDB.nInsertDocumentValue(pDocumentValue);
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Errors are only logged; the fields inserted before the error stay stored.
                    TraceDebug.nWriteLog(3, "批量打印：页面", "nConvertDocumentValue ", ex.Message);
                }
            }
            return numResult;
        }
        #endregion		
	}
}
