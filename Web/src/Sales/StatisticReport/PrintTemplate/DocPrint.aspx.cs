/*
 * Renders one page of a stored print document and asks the browser to print it. LoadDocumentValue
 * fetches the field layout for the document type, document, page number and project. It then
 * places one absolutely positioned Label per field inside pnlDoc, growing the panel to fit.
 * Page_Load then writes a script that calls window.print on every load.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using CALDETEC.Common.Log;
using CALDETEC.DataAccess;
using CALDETEC.Web;
using CALDETEC.Common.Debug;
using CALDETEC.Common.Data;

namespace Sales.StatisticReport.PrintTemplate
{
	public class DocPrint : CALDETEC.Web.PageBase
	{
		protected System.Web.UI.WebControls.Panel pnlDoc;
		/// <summary>
		/// 加载页面
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void Page_Load(object sender, System.EventArgs e)
		{
			LoadDocumentValue();
			Response.Write("<script language='JavaScript'> window.print();</script>");
		}

        #region 获取页面参数
        /// <summary>
        /// 获取页面参数
        /// </summary>
        /// <param name="sParamName"></param>
        /// <returns></returns>
        protected string sGetPageParam(string sParamName)
        {
            // A missing or empty parameter becomes "0", so the int.Parse calls below see 0 instead
            // of failing on it.
            if ((Request.Params[sParamName] != null) && (Request.Params[sParamName].ToString() != ""))
                return Request.Params[sParamName];
            else
                return "0";

        }
        #endregion

        protected void LoadDocumentValue()
        {
			int nDocType = int.Parse(sGetPageParam("nDocumentType"));//文档类型:收款单,内部认购书,诚意金.
            int nDocPrintID = int.Parse(sGetPageParam("nDocumentID"));//文档编号,相当于价目表编号
            int nPageNum = int.Parse(sGetPageParam("nPageNum"));//页签号
			// The session's project ID takes precedence over the request's.
			int nProjID =  0;
			if(Session["nProjectID"] != null)
				nProjID = int.Parse(Session["nProjectID"].ToString());
			else
				nProjID = int.Parse(sGetPageParam("nProjectID"));

			TraceDebug.nWriteLog(4, "打印页面数据：页面层", "","nProjectID =" +nProjID.ToString()+",nPageNum="+nPageNum.ToString()+",nDocumentID = "+ nDocPrintID.ToString());
            //获取页面的结构数据
            DocValueDetail[] dbDocValueDetail = (new DocumentValueDB()).GetDocumentPageValue(nDocPrintID, nDocType, nPageNum, nProjID);
			TraceDebug.nWriteLog(4, "打印页面数据：页面层", "", dbDocValueDetail, typeof(DocValueDetail));
            //文档默认大小
            for (int i = 0; i < dbDocValueDetail.Length; i++)
            {
				Label floaterTag = new Label();
				// IDs use the object name, or the table field name when that is empty, plus the
				// record's nid, e.g. floaterAmount_17.
				floaterTag.ID = "floater" + (dbDocValueDetail[i].sObjectName == "" ? dbDocValueDetail[i].sTableFieldName: dbDocValueDetail[i].sObjectName) + "_" + dbDocValueDetail[i].nid.ToString();
				// Field values are HTML-encoded; a default value is used as given when the field
				// value is empty.
				if( dbDocValueDetail[i].sFieldValue != "" )
					floaterTag.Text = HttpUtility.HtmlEncode(dbDocValueDetail[i].sFieldValue);
				else
					floaterTag.Text = dbDocValueDetail[i].sDefaultValue;
                
                //文档的最大大小
                if ((dbDocValueDetail[i].nLeftSite + dbDocValueDetail[i].nShowWidth) > pnlDoc.Width.Value)
                {
                    pnlDoc.Width = Unit.Parse(Convert.ToString(dbDocValueDetail[i].nLeftSite + dbDocValueDetail[i].nShowWidth));
                }
                if ((dbDocValueDetail[i].nTopSite + dbDocValueDetail[i].nShowHeight) > pnlDoc.Height.Value)
                {
                    pnlDoc.Height = Unit.Parse(Convert.ToString(dbDocValueDetail[i].nTopSite + dbDocValueDetail[i].nShowHeight));
                }
                //设置宽度、高度
				floaterTag.Width = Unit.Parse(Convert.ToString(dbDocValueDetail[i].nShowWidth));
				floaterTag.Height = Unit.Parse(Convert.ToString(dbDocValueDetail[i].nShowHeight));
                //设置标签的位置
				floaterTag.Style.Add("POSITION", "absolute");
				// Left and top are written as bare numbers from the stored layout, with a fixed
				// z-index of 150 for every label.
				floaterTag.Style.Add("LEFT", dbDocValueDetail[i].nLeftSite.ToString());
				floaterTag.Style.Add("TOP", dbDocValueDetail[i].nTopSite.ToString());
				floaterTag.Style.Add("Z-INDEX", "150");
                //注：默认值放后面赋可以取到的值，解决页面上与数据库中的顺序
				if ((dbDocValueDetail[i].sDefaultValue != "") && (floaterTag.Text == ""))
					floaterTag.Text = dbDocValueDetail[i].sDefaultValue;
				this.pnlDoc.Controls.Add(floaterTag);
            }
        }

		#region Web 窗体设计器生成的代码
		protected override void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			base.OnInit(e);
			CALDETEC_PageInit(this);
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器
		/// 修改此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion


	}
}
