/*
 * Edits the list of discount expressions (a Discount value and a DiscountName per row) for one
 * customer, house and payment template. On first load it reads the three IDs from the request and
 * fills the grid. Without a Status parameter the rows come from SaleDiscountDB; with Status
 * "update" they come from a per-user XML file. The working DataTable is kept in ViewState under
 * "dgdList", and the new, delete, text-change and confirm handlers each read it back, change it,
 * store it again and rebind the grid. Confirm saves the table to the XML file and passes the
 * discounts, joined by "X", to the client function SetReturnValue.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Xml;

using CALDETEC.Common;
using CALDETEC.Common.Debug;
using CALDETEC.DataAccess;
using CALDETEC.Common.SessionManagement;

namespace CALDETEC.Web.Sales.FlowControl
{
	/// <summary>
	/// UpdateDiscountExpression 的摘要说明。
	/// </summary> 
	public class UpdateDiscountExpression : PageBase
	{
		#region 定义全局变量区
		protected System.Web.UI.WebControls.TextBox txtDiscount;
		protected System.Web.UI.WebControls.DataGrid dgdList;
		protected System.Web.UI.WebControls.ImageButton ibtNew;
		protected System.Web.UI.WebControls.ImageButton ibtDelete;
		protected System.Web.UI.HtmlControls.HtmlGenericControl Div1;
		protected System.Web.UI.WebControls.ImageButton ibtSure;
		#endregion 

		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
            if(!IsPostBack)
            {
                // Each ID starts at 0, so a missing parameter leaves it at 0. A parse failure
                // keeps the IDs parsed so far and only logs a warning.
                int nCustomerID=0;
                int nHouseID=0;
                int nPaymentTemplateID=0;
                try
                {
                    if(Request.Params["nCustomerID"]!=null)
                        nCustomerID=int.Parse(Request.Params["nCustomerID"].ToString());
                    if(Request.Params["nHouseID"]!=null)
                        nHouseID=int.Parse(Request.Params["nHouseID"].ToString());
                    if(Request.Params["nPaymentTemplateID"]!=null)
                        nPaymentTemplateID=int.Parse(Request.Params["nPaymentTemplateID"].ToString());
                }
                catch(Exception ex)
                {
                    TraceDebug.nWriteLog((int)eLogID.WARN,"修改折扣表达式错误：获取参数：UpdateDiscountExpression",ex.Message);
                }
                TraceDebug.nWriteLog((int)eLogID.INFO,"修改折扣表达式","nCustomerID："+nCustomerID+"  nHouseID："+nHouseID+" nPaymentTemplateID："+nPaymentTemplateID);
                // All three IDs must be positive. Otherwise nothing is bound and ViewState holds
                // no "dgdList" table for the handlers.
                if(nCustomerID>0 && nHouseID>0 && nPaymentTemplateID>0)
                    BindDiscount(nCustomerID,nHouseID,nPaymentTemplateID);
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
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
            this.dgdList.SelectedIndexChanged+=new EventHandler(dgdList_SelectedIndexChanged);
            this.txtDiscount.TextChanged    +=new EventHandler(txtDiscount_TextChanged);
			this.ibtNew.Click		+= new System.Web.UI.ImageClickEventHandler(this.ibtNew_Click);
			this.ibtDelete.Click	+= new System.Web.UI.ImageClickEventHandler(this.ibtDelete_Click);
			this.ibtSure.Click		+= new System.Web.UI.ImageClickEventHandler(this.ibtSure_Click);
            base.Load +=new EventHandler(Page_Load);
		}
		#endregion

        #region 自定义函数
        private void BindDiscount(int nCustomerID,int nHouseID,int nPaymentTemplateID)
        {
            try
            {
                // Any Status value other than "update" binds nothing.
                if(Request.Params["Status"]==null)
                {
                    SaleDiscountDB DiscountDB=new SaleDiscountDB();
                    DataTable dt=DiscountDB.rGetDiscountExpressionTable(nCustomerID,nHouseID,nPaymentTemplateID);
                    dgdList.DataSource=dt;
                    dgdList.DataBind();
                    // The text box starts with the first row's Discount, or stays unchanged when
                    // the query returns no rows.
                    if(dt!=null && dt.Rows.Count>0)
                        txtDiscount.Text=dt.Rows[0]["Discount"].ToString();
                    // Kept in ViewState so the postback handlers edit this same table without
                    // querying again. The XML file is rewritten so a later "update" load sees the
                    // same rows.
                    this.ViewState["dgdList"]=dt;
                    WriteDiscountToXml(dt);
                }
                else if(Request.Params["Status"].ToString()=="update")
                    BindDiscountFormXml();
            }
            catch(Exception err)
            {
                TraceDebug.nWriteLog((int)eLogID.ERROR,"修改折扣表达式:界面层","ibtPrint_Click",err.Message);
            }

        }
        private void BindDiscountFormXml()
        {
            DataTable dt=new DataTable();
            dt.Columns.Add("Discount");
            dt.Columns.Add("DiscountName");
            int nUserID=nGetUserID();
            // The file is named after the user's ID and sits two folders above the page.
            // WriteDiscountToXml uses the same path, so both methods share one file per user.
            string strXmlFile=Server.MapPath("../../"+nUserID.ToString()+".xml");
            XmlDocument doc=new XmlDocument();
            doc.XmlResolver=null;
            doc.Load(strXmlFile);
            // Each Discount element becomes one row, taking its Discount and DiscountName
            // attributes as strings. An empty list gives an empty table with both columns.
            XmlNodeList xnl=doc.SelectNodes("DiscountExpression/AllDiscount/Discount");
            if(xnl.Count>0)
            {
                for(int i=0;i<xnl.Count;i++)
                {
                    DataRow dr=dt.NewRow();
                    dr["Discount"]=((XmlAttribute)xnl[i].Attributes.GetNamedItem("Discount")).Value;
                    dr["DiscountName"]=((XmlAttribute)xnl[i].Attributes.GetNamedItem("DiscountName")).Value;
                    dt.Rows.Add(dr);
                }
                dt.AcceptChanges();
            }
            this.ViewState["dgdList"]=dt;
            dgdList.DataSource=dt;
            dgdList.DataBind();
            if(dt!=null && dt.Rows.Count>0)
                txtDiscount.Text=dt.Rows[0]["Discount"].ToString();
        }
        private void WriteDiscountToXml(DataTable table)
        {
            int nUserID=nGetUserID();
            string strXmlFile=Server.MapPath("../../"+nUserID.ToString()+".xml");
            string strXmlInnerXml="<?xml version='1.0' encoding='utf-8'?><DiscountExpression><AllDiscount></AllDiscount></DiscountExpression>";
            XmlDocument doc=new XmlDocument();
            // The bare skeleton is saved before any rows are added, and the file is saved again
            // after the loop. The file is always fully replaced, so an empty table leaves only the
            // skeleton.
            doc.InnerXml=strXmlInnerXml;
            doc.Save(strXmlFile);
            XmlNode xnl=doc.SelectSingleNode("DiscountExpression/AllDiscount");
            for(int i=0;i<table.Rows.Count;i++)
            {
                XmlElement xn=doc.CreateElement("Discount");
                xn.SetAttribute("Discount",table.Rows[i]["Discount"].ToString());
                xn.SetAttribute("DiscountName",table.Rows[i]["DiscountName"].ToString());
                xnl.AppendChild(xn);
            }
            doc.Save(strXmlFile);
        }
        #endregion

        private void dgdList_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // Cells[1] is read as the discount text, so this depends on the grid's column order.
            txtDiscount.Text = dgdList.SelectedItem.Cells[1].Text;
        }
        private void ibtSure_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            DataTable dt = (DataTable)ViewState["dgdList"];
            // The file is written from the ViewState table, but the returned string below is built
            // from the bound grid items.
            WriteDiscountToXml(dt);
            //保存Discount
            string strDiscount = "";
            if (dgdList != null)
            {
                // Rows are joined with "X". For example, the values 0.95 and 0.9 give "0.95X0.9",
                // and an empty grid gives "".
                for (int i = 0; i < dgdList.Items.Count; i++)
                {
                    if (i == 0)
                        strDiscount += dgdList.Items[i].Cells[1].Text;
                    else
                        strDiscount = strDiscount + "X" + dgdList.Items[i].Cells[1].Text;
                }
            }
            Literal li = new Literal();
            // JavaScriptStringEncode escapes quotes and backslashes so the value stays inside the
            // single-quoted script literal.
            li.Text = "<script>SetReturnValue('" + HttpUtility.JavaScriptStringEncode(strDiscount) + "');</script>";
            Controls.Add(li);
        }
        //更改折扣
        private void txtDiscount_TextChanged(object sender, System.EventArgs e)
        {
            DataTable dt = (DataTable)ViewState["dgdList"];
            if (dgdList.SelectedIndex != -1)
            {
                // The grid is bound from this table in row order, so the selected index is also
                // the row index. With no selection the table is rebound unchanged.
                dt.Rows[dgdList.SelectedIndex]["Discount"] = txtDiscount.Text;
                dt.AcceptChanges();
            }
            this.ViewState["dgdList"] = dt;
            dgdList.DataSource = dt;
            dgdList.DataBind();
        }

        //新增一条折扣
        private void ibtNew_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            DataTable dt = (DataTable)ViewState["dgdList"];
            DataRow dr = dt.NewRow();
            // A new row gets a fixed name and the trimmed text box value, and it is appended at
            // the end of the table.
            dr["DiscountName"] = "自定义折扣";
            dr["Discount"] = txtDiscount.Text.Trim();
            dt.Rows.Add(dr);
            dt.AcceptChanges();
            this.ViewState["dgdList"] = dt;
            dgdList.DataSource = dt;
            dgdList.DataBind();
        }

        //删除一条折扣
        private void ibtDelete_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            DataTable dt = (DataTable)ViewState["dgdList"];
            if (dgdList.SelectedIndex != -1)
            {
                // The selected row is removed by position. AcceptChanges commits the removal, so
                // the table stored back in ViewState holds no pending deletions.
                dt.Rows.RemoveAt(dgdList.SelectedIndex);
                dt.AcceptChanges();
            }
            this.ViewState["dgdList"] = dt;
            dgdList.DataSource = dt;
            dgdList.DataBind();
        }
	}
}
