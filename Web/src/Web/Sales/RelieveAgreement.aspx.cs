/*
 * Loads, edits and stores one relieve-extension record for a contract whose ID arrives in the
 * request, then closes the parent window. On first load the contract ID comes from the query, the
 * date defaults to today, and any stored record overwrites the form fields. The add and save
 * buttons both read the record again, insert it when absent or update it when present, log the
 * call, and write a script that closes the parent. Add also sets nIsAgreement to 1, while save
 * never assigns it. Cancel only closes.
 */
using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Microsoft.Web.UI.WebControls;
using CALDETEC.DataAccess;
using CALDETEC.Common.Debug;
using CALDETEC.DataAccess.Shared;
using CALDETEC.Common.Data;
using CALDETEC.BusinessRules;
using CALDETEC.BusinessRules.Shared;
using CALDETEC.Web;
namespace Web.Sales
{
	/// <summary>
	/// RelieveAgreement 的摘要说明。
	/// </summary>
	public class RelieveAgreement : PageBase 
	{
		protected System.Web.UI.WebControls.TextBox txtTransactName;
		protected System.Web.UI.WebControls.TextBox txtRemark;
		protected System.Web.UI.WebControls.ImageButton ImgBtnAdd;
		protected System.Web.UI.WebControls.ImageButton ibtCancel;
		protected System.Web.UI.WebControls.ImageButton ibtPrint;
		protected System.Web.UI.WebControls.TextBox txtContractID;
		protected System.Web.UI.WebControls.ImageButton ibtnSave;
		protected System.Web.UI.WebControls.TextBox txtTransactData;

		private void Page_Load(object sender, System.EventArgs e)
		{
			if (!IsPostBack)
			{
				// If nContractID is absent, txtContractID keeps its markup text, and the int.Parse
				// below throws unless that text is a valid integer.
				if( Request.Params["nContractID"]!=null)
					txtContractID.Text = Request.Params["nContractID"];
				// Set before GetRelieveInfo so that a stored record's date replaces this default;
				// with no record, today's date stays.
				txtTransactData.Text = System.DateTime.Today.ToShortDateString();
				int nContractID = int.Parse(txtContractID.Text);
				GetRelieveInfo(nContractID);
			}
		}
		protected override void OnInit(EventArgs e)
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
			this.ibtnSave.Click += new System.Web.UI.ImageClickEventHandler(this.ibtnSave_Click);
			this.ImgBtnAdd.Click += new System.Web.UI.ImageClickEventHandler(this.ImgBtnAdd_Click);
			this.ibtCancel.Click += new System.Web.UI.ImageClickEventHandler(this.ibtCancel_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		/// <summary>
		/// Fills the form from the stored record for the contract, and when none exists the fields
		/// keep their current values. A record with nIsAgreement equal to 1 swaps the add button's
		/// image.
		/// </summary>
		private void GetRelieveInfo(int nContractID)
		{
			ContractRelieveExtendsDB ContractRelieveExtends  = new  ContractRelieveExtendsDB();
			ContractRelieveExtendsDetail info = ContractRelieveExtends.GetContractRelieveExtendsInfo(nContractID);
			if(info!=null)
			{
				txtTransactName.Text = info.sTransactName;
				txtTransactData.Text = info.dtTransactDate.ToShortDateString();
				txtRemark.Text = info.sRemark;
				if(info.nIsAgreement==1)
					ImgBtnAdd.ImageUrl = "../Images/finan-25.gif";
			}
		}


		private void ImgBtnAdd_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			ContractRelieveExtendsDB ContractRelieveExtends  = new  ContractRelieveExtendsDB();
			// The record is read again on each click rather than kept from page load, so the
			// choice between insert and update follows what is stored at that moment.
			ContractRelieveExtendsDetail info = ContractRelieveExtends.GetContractRelieveExtendsInfo(int.Parse(txtContractID.Text));
			if(info==null)
			{
				info = new ContractRelieveExtendsDetail();
				info.nContractID  = int.Parse(txtContractID.Text);
				info.sRemark = txtRemark.Text;
				// DateTime.Parse throws on text that is not a date, so nothing is inserted in that
				// case.
				info.dtTransactDate = DateTime.Parse(txtTransactData.Text);
				info.sTransactName = txtTransactName.Text;
				// Setting the agreement flag is the only step that differs from ibtnSave_Click.
				info.nIsAgreement = 1;

				ContractRelieveExtendsDB db = new ContractRelieveExtendsDB();
				db.nInsertContractRelieveExtends(info);
				TraceDebug.nWriteLog(2,"销楼指引","nInsertContractRelieveExtends",info,typeof(ContractRelieveExtendsDetail));
			}
			else
			{
				info.nContractID  = int.Parse(txtContractID.Text);
				info.sRemark = txtRemark.Text;
				// An unparsable date throws here, so the stored record is left unchanged.
				info.dtTransactDate = DateTime.Parse(txtTransactData.Text);
				info.sTransactName = txtTransactName.Text;
				info.nIsAgreement = 1;

				ContractRelieveExtendsDB db = new ContractRelieveExtendsDB();
				db.nUpdateContractRelieveExtends(info);
				TraceDebug.nWriteLog(2,"销楼指引","nInsertContractRelieveExtends",info,typeof(ContractRelieveExtendsDetail));
			}
			// The script goes into the response, so the browser closes the parent window once the
			// reply loads.
			Response.Write("<script>parent.close();</script>");
		}

		private void ibtCancel_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			Response.Write("<script>parent.close();</script>");
		}


		/// <summary>
		/// Same insert-or-update path as ImgBtnAdd_Click, but nIsAgreement is never assigned, so an
		/// existing record keeps its stored flag.
		/// </summary>
		private void ibtnSave_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			ContractRelieveExtendsDB ContractRelieveExtends  = new  ContractRelieveExtendsDB();
			ContractRelieveExtendsDetail info = ContractRelieveExtends.GetContractRelieveExtendsInfo(int.Parse(txtContractID.Text));
			if(info==null)
			{
				info = new ContractRelieveExtendsDetail();
				info.nContractID  = int.Parse(txtContractID.Text);
				info.sRemark = txtRemark.Text;
				info.dtTransactDate = DateTime.Parse(txtTransactData.Text);
				info.sTransactName = txtTransactName.Text;

				ContractRelieveExtendsDB db = new ContractRelieveExtendsDB();
				db.nInsertContractRelieveExtends(info);
				TraceDebug.nWriteLog(2,"销楼指引","nInsertContractRelieveExtends",info,typeof(ContractRelieveExtendsDetail));
			}
			else
			{
				info.nContractID  = int.Parse(txtContractID.Text);
				info.sRemark = txtRemark.Text;
				info.dtTransactDate = DateTime.Parse(txtTransactData.Text);
				info.sTransactName = txtTransactName.Text;

				ContractRelieveExtendsDB db = new ContractRelieveExtendsDB();
				db.nUpdateContractRelieveExtends(info);
				TraceDebug.nWriteLog(2,"销楼指引","nInsertContractRelieveExtends",info,typeof(ContractRelieveExtendsDetail));
			}
			Response.Write("<script>parent.close();</script>");
		}

	}
}
