/*
 * Turns a stored document type into a filled-in Word file and sends the browser to it. On first
 * load, the two type lists are bound from the same table. If the request names a matching data
 * object, that entry is selected and printed at once. LoadAllPage takes the type's first-page
 * background file, copies it into a new Word document and selects it. LoadDocumentValue then
 * produces the field values and replaces each placeholder through FindAndReplace. The result is
 * saved as PrintDoc/<user id>.doc and Word is always closed.
 */
using System;
using System.Data;

using CALDETEC.Common;
using CALDETEC.Common.Data;
using CALDETEC.Common.Debug;
using CALDETEC.DataAccess;

using Word;
namespace CALDETEC.Web.PrintTemplate
{
	/// <summary>
	/// DocPrintOne 的摘要说明。
	/// </summary>
	public class DocPrintOne : CALDETEC.Web.PageBase
	{
		protected System.Web.UI.WebControls.DropDownList ddlDocType;
		/// <summary>
		/// Bound from the same table as ddlDocType, so row i in both lists is the same document
		/// type; its value is nDataObjectID and its text is the type number.
		/// </summary>
		protected System.Web.UI.WebControls.DropDownList ddlDocType1;
		protected System.Web.UI.WebControls.ImageButton ibtPrint;
		protected System.Web.UI.WebControls.TextBox txtLink;
		/// <summary>
		/// Set from nContractID in LoadAllPage, so the contract id serves as the document id for
		/// value lookup.
		/// </summary>
		private int nDocumentID = 0;
		/// <summary>
		/// Parsed from ddlDocType in LoadAllPage; it stays 0 if that parse fails, and the page
		/// query then uses "=0".
		/// </summary>
		private int nDocType = 0;

	
		private void Page_Load(object sender, System.EventArgs e)
		{
			// Postbacks skip the list binding and rely on view state for the selections that
			// ibtPrint_Click reads.
			if( !IsPostBack )
			{
				//获取凭证实例版本号码
				LoadDocumentVersion();
			}
		}

		protected void LoadAllPage()
		{
			//这里传入的项目公司编号;

			int nProjectID = 0;
			// Default only; the request value replaces it, and the ddlDocType1 selection replaces
			// both whenever it parses.
			int nDataObjectID = 26;
			int nUserID = nGetUserID();
			int nPageNum = 1;
			int nContractID = 0;

			// A failed parse is only logged, so values set before the failure are kept and the
			// rest keep their defaults.
			try
			{
				if( Request.Params["nProjectID"] != null )
					nProjectID = int.Parse(Request.Params["nProjectID"].ToString());
				else
					nProjectID = nGetProjectID();

				//打印的data_object_id
				if(Request.Params["nDataObjectID"]!=null)
					nDataObjectID = int.Parse(Request.Params["nDataObjectID"].ToString());

				//传入要打印的呢
				if( Request.Params["nContractID"] != null)
					nContractID = int.Parse(Request.Params["nContractID"].ToString());
				
				//获取相关表的码编
				nDocType = int.Parse(ddlDocType.SelectedItem.Value);
				nDataObjectID = int.Parse(ddlDocType1.SelectedItem.Value);
			}
			catch
			{
				TraceDebug.nWriteLog(4,"打印：LoadAllPage" ,"传人参数不正确！");
			}

			DocumentPageDB oDocumentPageDB = new DocumentPageDB();
			// Only the first page record of the type is used; its sBackImage is opened as a Word
			// file.
			DocumentPageDetail[] oDocPageInfo = oDocumentPageDB.GetDocumentPageInfo("*","nDocumentType","="+ nDocType.ToString());
			if( oDocPageInfo != null && oDocPageInfo.Length > 0 )
			{
				object imageBack = this.Server.MapPath(oDocPageInfo[0].sBackImage);
				//查询背景信息
				object oTrue = true;
				object format = false;
				object missing = System.Reflection.Missing.Value;

				ApplicationClass oWordApp = new ApplicationClass();
				// One output file per user, e.g. user 17 writes PrintDoc/17.doc, so each print
				// overwrites that user's previous file. The link is set before any Word work, so
				// the caller redirects even if a later step only logs an error.
				object wordLinkPath = this.Server.MapPath("PrintDoc/" + this.nGetUserID().ToString() +  ".doc");
				//路径添加到空间中，并提供打印链接
				txtLink.Text = "PrintDoc/" + this.nGetUserID().ToString() +  ".doc";

				Document oTargetDoc = null;
				Document oContentDoc = null;
				try
				{
					object objNULL = System.Reflection.Missing.Value;
					//新建输出文档
					oTargetDoc = oWordApp.Documents.Add(ref objNULL,ref objNULL,ref objNULL,ref format);
					// Third argument opens the background read-only, and the Visible argument
					// (format = false) keeps it hidden, as the Add call does for the new document.
					oContentDoc = oWordApp.Documents.Open(ref imageBack,ref missing,
						ref oTrue,ref missing,ref missing,ref missing,
						ref missing,ref missing,ref missing,ref missing,
						ref missing,ref format,ref missing,ref missing,ref missing);
					//选中源文档全部内容
					oContentDoc.Select();

					//复制到目标文档
					oWordApp.Selection.Copy();
					//目标文档
					int end = oTargetDoc.Content.End;
					// A new document's Content.End sits after its final paragraph mark (e.g. 1),
					// so stepping back one gives a collapsed range at 0 where the paste lands.
					if(end>0)
						end--;
					object myobj=end;
					oTargetDoc.Range(ref myobj, ref myobj).Select();
					oWordApp.Selection.Paste();
					nDocumentID = nContractID;
					// Selecting the whole target makes Selection.Find in FindAndReplace search all
					// of the pasted content.
					oTargetDoc.Select();
					
					//从页面中抽取数据
					LoadDocumentValue(nDataObjectID,nDocType,nDocumentID,nPageNum,nProjectID,oWordApp);
				}
				catch(Exception myex)
				{
					// Errors are logged only; the finally block still saves whatever was built so
					// far.
					TraceDebug.nWriteLog(4,"批量打印：" ,myex.Message);
				}
				finally 
				{
					object oFalse = false;
					// The inner finally makes sure both documents are closed and Word quits even
					// when SaveAs throws.
					try
					{
						if(oTargetDoc != null)
							oTargetDoc.SaveAs(ref wordLinkPath, ref missing , ref missing , ref missing , ref missing , ref missing , 
								ref missing , ref missing, ref missing , ref missing , ref missing , ref missing , ref missing , ref missing , ref missing , ref missing);
					}
					finally
					{
						if(oContentDoc != null)
							oContentDoc.Close(ref oFalse,ref missing ,ref missing );
						if(oTargetDoc != null)
							oTargetDoc.Close(ref oFalse , ref missing , ref missing );
						// Marking the Normal template saved keeps Quit from stopping on a save
						// prompt.
						oWordApp.NormalTemplate.Saved = true;
						oWordApp.Application.Quit(ref missing, ref missing , ref missing);
						oTargetDoc = null;
						oContentDoc = null;
						oWordApp = null;
						// Dropping the references and collecting releases the Word COM objects
						// within this request.
						GC.Collect();
					}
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
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
			this.ibtPrint.Click += new System.Web.UI.ImageClickEventHandler(this.ibtPrint_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		/// <summary>
		/// 根据相关参数，加载页面信息
		/// </summary>
		protected void LoadDocumentValue(int nDataObjectID, int nDocType,int nDocumentID, int nPageNum, int nProjectID,ApplicationClass oWordApp)
		{
			// Data object 3 takes the contract conversion in DocumentValueDB; any other id is
			// converted here from dictionary and structure definitions.
			if( nDataObjectID == 3 )
			{
				//先将合同数据转变为单据数据结构
				DocumentValueDB oDocumentValueDB = new DocumentValueDB();
				oDocumentValueDB.nConvertContract2DocumentValue(nDocumentID,nDocType,nProjectID);
			}
			else
			{
				//直接使用请求的ObejctID号码
				this.nConvertDocumentValue(nDocumentID,nDocType , nProjectID , nDataObjectID);
			}

			//从页面中抽取数据
			TraceDebug.nWriteLog(2,"打印页面数据：页面层","","nProjectID =" + nProjectID.ToString() + ",nPageNum="+ nPageNum.ToString() + ",nDocumentID = " + nDocumentID.ToString());
			DocumentValueDB oDocumentValueDB1		= new DocumentValueDB();
			// LoadAllPage always passes page 1, so only the first page's values are applied.
			DocValueDetail[] oDocValueDetail	= oDocumentValueDB1.GetDocumentPageValue(nDocumentID , nDocType ,nPageNum , nProjectID);
			TraceDebug.nWriteLog(2,"打印页面数据：页面层" ,"",oDocValueDetail,typeof(DocValueDetail));
			
			if( oDocValueDetail != null)
			{
				//暂时将查询重新请求单据数据模型
				for(int i = 0; i < oDocValueDetail.Length; i++)
				{
                    // sObjectName is the placeholder text in the document. Replacements run in
                    // array order, so a value containing a later placeholder would be replaced
                    // again.
                    object vk_find = oDocValueDetail[i].sObjectName.ToString();
					object vk_replace = oDocValueDetail[i].sFieldValue;
					
                    //Find，Replace
					FindAndReplace(vk_find,vk_replace,oWordApp);
				}
			}
		}

		/// <summary>
		/// 查找关键字，并替换成为新的字符
		/// </summary>
		/// <param name="vk_find">要替换的关键字</param>
		/// <param name="vk_replace">要替换的目标字符</param>
		/// <param name="oWordApp">传入的目标对象</param>
		private void FindAndReplace(object vk_find, object vk_replace, ApplicationClass oWordApp)
		{
			object format = false;
			object confirm = false;
			object oFalse = false;
			object oTrue = true;
			// Despite its name, this fills the Replace argument of Find.Execute, where 2 is
			// wdReplaceAll, so every occurrence is replaced.
			object nPageNum = 2;
			object missing = System.Type.Missing;

			//Find，Replace
            oWordApp.Selection.Find.Execute(ref vk_find, ref oFalse, ref oFalse, ref oFalse, ref oFalse, ref oFalse, ref oTrue, ref missing, ref oFalse, ref vk_replace, ref nPageNum, ref oFalse, ref oFalse, ref oFalse, ref oFalse);
		}

		
		/// <summary>
		/// 将合同转变为凭证模型
		/// </summary>
		/// <param name="nContractID"></param>
		/// <param name="nDocType"></param>
		/// <param name="nObjectID"></param>
		/// <returns></returns>
		private int nConvertDocumentValue(int nContractID, int nDocType,int nProjectID , int nObjectID)
		{
			// Returns the result of the last insert. It is 0 when nContractID is not positive or
			// no row was found, and -1 when the dictionary entry is missing.
			int nResult = 0;
			if( nContractID > 0 )
			{
				//查询Object需要的ObejectName
				DataDictionaryMasterDB oDicMasterDB	= new DataDictionaryMasterDB();
				DataDictionaryMasterDetail oDicMasterDetail = oDicMasterDB.GetDataDictionaryMasterInfo(nObjectID);
				if( oDicMasterDetail == null )
				{
					TraceDebug.nWriteLog(3,"批量打印：页面","nConvertDocumentValue ","DataDictionaryMaster没有相关的数据："+ "nObjectID＝" + nObjectID.ToString());
					return -1;
				}
				string sObjectName			= oDicMasterDetail.sObjectName;
				
				//查询此凭证类型的结构数据
				DocumentStructureDB oDocStructDB= new CALDETEC.DataAccess.DocumentStructureDB();
				DocumentStructureDetail[] oDocStructDetail = 
					oDocStructDB.GetDocumentStructureInfo(new string[]{"*"},new string[]{"nDocumentType"},new string[] {" = " + nDocType});

				//查询合同的数据，然后编为凭证数据结构
				DocumentValueDB oDocumentValueDB	= new DocumentValueDB();
							
				//获取查到的数据
				DataTable dtDocValue				= oDocumentValueDB.rGetDocumentStructureInfo(nContractID, sObjectName);
				
				//判断必须不为空
				TraceDebug.nWriteLog(1,"批量打印：页面","nConvertDocumentValue " , "GetDocumentStructureInfo:合同ID＝" + nContractID+ "；查询得到的数据表记录数："+ dtDocValue.Rows.Count);

				try
				{
					//得到Structure_Info
					for(int i = 0; i < oDocStructDetail.Length; i ++)
					{
						//判断此次查询获取的数据
						if( dtDocValue.Rows.Count > 0)
						{
							//从返回的数据集中匹配
							string sFieldName			= oDocStructDetail[i].sTableFieldName;
							// Structure entries without a table field are skipped.
							if(sFieldName != "")
							{
								//查询此项目公司对应的单据凭证类型
								DocumentValueDetail oDocValueDetail = new DocumentValueDetail();
								oDocValueDetail.nDocumentID					= nContractID;
								oDocValueDetail.nDocumentType				= nDocType;
								oDocValueDetail.nPageNum					= 1;
								oDocValueDetail.nProjectID					= nProjectID;
								oDocValueDetail.sFieldName					= sFieldName;

								// Label fields take their value from the data row column named
								// sTableFieldName; all other show types store the structure's
								// default value.
								if(oDocStructDetail[i].nShowType == (int)CALDETEC.Common.Constant.ShowType.LabelType)
									oDocValueDetail.sFieldValue				= dtDocValue.Rows[0][sFieldName].ToString();
								else
									oDocValueDetail.sFieldValue				= oDocStructDetail[i].sDefaultValue;

								//插入数据返回结果值
								nResult	= oDocumentValueDB.nInsertDocumentValue(oDocValueDetail);
							}
						}
					}
					return nResult;
				}
				catch(Exception ex)
				{
					// After logging, control falls through to the final return, which gives the
					// last insert result reached before the failure.
					TraceDebug.nWriteLog(3 ,"批量打印：页面","nConvertDocumentValue " , ex.Message);
				}
			}
			return nResult;
		}

		/// <summary>
		/// 加载取得凭证类型数据
		/// </summary>
		private void LoadDocumentVersion()
		{
			//加载凭证类型列表
			string[] ParameterName	= new string[3];
			ParameterName[0] = "nDocumentType";
			ParameterName[1] = "sDocumentName";
			ParameterName[2] = "nDataObjectID";	//这个地方是为了获取quotation的类型

			string[] Field			= new string[2];
			string[] Operator		= new string[2];

			Field[0]				= "nProjectID";
			// Lists only types of the current project with nPrintType = 1.
			Operator[0]				= " = " + this.nGetProjectID(); 
			Field[1]				= "nPrintType";
			Operator[1]				= " = 1";
			
			DocumentTypeDB oDocumentTypeDB			= new DocumentTypeDB();
			DocumentTypeDetail[] oDocumentType	= oDocumentTypeDB.GetDocumentTypeInfo(ParameterName,Field,Operator);

			DataTable dtDocumentType		= ArraryToDataTable.rConvertArraryToDataTable(oDocumentType,typeof(DocumentTypeDetail));
			ddlDocType.DataSource = dtDocumentType;
			ddlDocType.DataValueField="nDocumentType";
			ddlDocType.DataTextField="sDocumentName";
			ddlDocType.DataBind();

			ddlDocType1.DataValueField="nDataObjectID";
			ddlDocType1.DataTextField="nDocumentType";
			ddlDocType1.DataSource = dtDocumentType;
			ddlDocType1.DataBind();

			//先加载前面页面传过来的数据
			if(Request.Params["nDataObjectID"]!=null)
			{
				string strDataObjectID=Request.Params["nDataObjectID"].ToString();
				// Both lists share a source, so setting the same index selects the same type in
				// each. Response.Redirect in ibtPrint_Click ends the request, so at most one match
				// is printed.
				for(int i=0;i<ddlDocType1.Items.Count;i++)
				{
					if(ddlDocType1.Items[i].Value==strDataObjectID)
					{
						ddlDocType1.SelectedIndex=i;
						ddlDocType.SelectedIndex=i;
						ibtPrint_Click(null,null);
						//批处理
					}
				}
			}
		}

		private void ibtPrint_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Cleared so the redirect only happens when this LoadAllPage found a page record and
			// set the link.
			txtLink.Text = "";
			LoadAllPage();
			if(txtLink.Text != "")
				Response.Redirect(txtLink.Text);
		}
	}
}
