/*
 * Runs the identity-discount tab of the marketing discount pages. It lists the discounts tied to
 * one project or company in a paged grid, and lets the user add, edit or delete them through a
 * shared button bar. Page_Load works out the entity and its type once, keeps them in text boxes,
 * fills the identity dropdown and binds the grid, and later postbacks read those boxes back.
 * Selecting a row copies its ID, percentage and identity into the edit fields. Save inserts when
 * the ID box is empty and updates otherwise, rebinding the grid after each successful change.
 */
using System;
using System.Data;
using System.Drawing;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using CALDETEC.Web.Toolkit;
using CALDETEC.Web.Include;
using CALDETEC.BusinessRules;
using CALDETEC.DataAccess;
using CALDETEC.Common;
using CALDETEC.Common.Data;
using CALDETEC.Common.Debug;

namespace CALDETEC.Web.MarketingManage
{
	/// <summary>
	/// MarketingIdentityDiscount 的摘要说明。
	/// </summary>
	public class MarketingIdentityDiscount : PageBase
	{
		protected System.Web.UI.WebControls.LinkButton lbtGeneralDis;
		protected System.Web.UI.WebControls.LinkButton lbtIdentityDis;
		protected System.Web.UI.WebControls.LinkButton lbtSalesActDis;
		protected System.Web.UI.WebControls.Label Label4;
		protected System.Web.UI.WebControls.DataGrid dgdIdentityDis;
		protected System.Web.UI.WebControls.Label lblIdentity;
		protected System.Web.UI.WebControls.Image imgGeneral;
		protected System.Web.UI.WebControls.Image imgIdentity;
		protected System.Web.UI.WebControls.Label lblDiscount;
		protected System.Web.UI.WebControls.TextBox txtDiscount;
		protected System.Web.UI.WebControls.Image imgSalesAct;
		/// <summary>
		/// Holds the ID of the discount being edited; when it is empty, Save inserts a new record.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtDiscountID;
		/// <summary>
		/// Keeps the project or company ID across postbacks; paging, insert and every rebind parse
		/// it back.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtnCurRelationEntityID;
		/// <summary>
		/// Entity type written to new records: "2" when a project ID is used, "1" for a company.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtType;
		protected System.Web.UI.WebControls.DropDownList ddlIdentity;
		protected System.Web.UI.WebControls.ValidationSummary ValidationSummary1;
		protected System.Web.UI.WebControls.RegularExpressionValidator vnumDiscount;
		protected System.Web.UI.UserControl MyUCButtonList;

		private void Page_Load(object sender, System.EventArgs e)
		{
			((UCButtonList)MyUCButtonList).ibtInsert.Click += new System.Web.UI.ImageClickEventHandler(this.ibtAdd_Click);
			((UCButtonList)MyUCButtonList).ibtSave.Click += new System.Web.UI.ImageClickEventHandler(this.ibtSave_Click);
			((UCButtonList)MyUCButtonList).ibtDelete.Click +=new System.Web.UI.ImageClickEventHandler(this.ibtRemove_Click);
			((UCButtonList)MyUCButtonList).ibtCancel.Click +=new System.Web.UI.ImageClickEventHandler(this.ibtAbandon_Click);
			((UCButtonList)MyUCButtonList).ibtUpdate.Click +=new System.Web.UI.ImageClickEventHandler(this.ibtModify_Click);

			if (!Page.IsPostBack)
			{				
				// The identity tab gets its own image, while the other two tabs share one.
				imgGeneral.ImageUrl = "../Images/tb-jt.gif"; 
				imgIdentity.ImageUrl = "../Images/tb-jtb.gif"; 
				imgSalesAct.ImageUrl = "../Images/tb-jt.gif"; 

				int nEntityID;
				// A project ID wins when both IDs are given, and with neither the project from
				// nGetProjectID is used. A non-numeric parameter makes int.Parse throw.
				if (Request.Params["nProjectID"] != null)
				{
					txtType.Text = "2";
					nEntityID = int.Parse(Request.Params["nProjectID"].ToString());
				}
				else if (Request.Params["nCompanyID"] != null)
				{
					txtType.Text="1";
					nEntityID =int.Parse(Request.Params["nCompanyID"].ToString()) ;
				}
				else
				{
					nEntityID =int.Parse(nGetProjectID().ToString()) ;
					txtType.Text="2";
				}
				// The dropdown must be filled before binding, because the bind selects the
				// dropdown item whose text matches the selected row.
				ListAllIdentity();
				txtnCurRelationEntityID.Text = nEntityID.ToString();
				dgdIdentityDisBind(nEntityID);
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
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
			this.lbtGeneralDis.Click += new System.EventHandler(this.lbtGeneralDis_Click);
			this.lbtIdentityDis.Click += new System.EventHandler(this.lbtIdentityDis_Click);
			this.lbtSalesActDis.Click += new System.EventHandler(this.lbtSalesActDis_Click);
			this.dgdIdentityDis.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgdIdentityDis_PageIndexChanged);
			this.dgdIdentityDis.SelectedIndexChanged += new System.EventHandler(this.dgdIdentityDis_SelectedIndexChanged);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion
		
		private void lbtGeneralDis_Click(object sender, System.EventArgs e)
		{
			Response.Redirect("MarketingGeneralDiscount.aspx",true);
		}

		private void lbtIdentityDis_Click(object sender, System.EventArgs e)
		{
			Response.Redirect("MarketingIdentityDiscount.aspx?sPageCode=MarketingGeneralDiscount",true);
		}

		private void lbtSalesActDis_Click(object sender, System.EventArgs e)
		{
			Response.Redirect("MarketingSalesActDiscount.aspx?sPageCode=MarketingGeneralDiscount",true);
		}

		/// <summary>
		/// Loads the entity's discounts, brings page and row indexes that a deletion may have left
		/// out of range back into range, binds the grid and copies the selected row into the edit
		/// fields. Returns 0 when at least one record was found and -1 otherwise; the callers
		/// ignore it.
		/// </summary>
		private int dgdIdentityDisBind(int nEntityID)
		{
			int nReturn=-1;
			string[] strFields = new string[3]{"nDiscountID","sDiscountName","dlDiscount"};
			// The second array names the column to filter and the third gives its condition, here
			// nRelationEntityID equal to the entity.
			string[] strTables = new string[1]{"nRelationEntityID"};
			string[] strFilters = new string[1]{"="+nEntityID.ToString()};
			TraceDebug.nWriteLog(0,"营销：身份折扣:界面层","dgdIdentityDisBind",strFields);
			TraceDebug.nWriteLog(0,"营销：身份折扣:界面层","dgdIdentityDisBind",strTables);
			TraceDebug.nWriteLog(0,"营销：身份折扣:界面层","dgdIdentityDisBind",strFilters);

			IdentityDiscountDB objIdDc = new IdentityDiscountDB();
			IdentityDiscountDetail[] objIdDcDetail = 
					objIdDc.GetIdentityDiscountInfo(strFields,strTables,strFilters);
			TraceDebug.nWriteLog(0,"营销：身份折扣:界面层","dgdIdentityDisBind",
				objIdDcDetail,typeof(IdentityDiscountDetail));

			DataTable dt = ArraryToDataTable.rConvertArraryToDataTable(
									objIdDcDetail,typeof(IdentityDiscountDetail));

			//处理可能执行删除记录后数据不能正确推断
			int nRecordCount = dt.Rows.Count;
			int nMaxPage;
			int nPageSize = dgdIdentityDis.PageSize;
			// The page count is rounded up: 25 records at page size 10 give 25/10+1 = 3 pages, and
			// 20 records give exactly 2. With no records it is 0, so any index resets to 0.
			if (nRecordCount % nPageSize == 0)
			{
				nMaxPage = nRecordCount / nPageSize;
			}
			else
			{
				nMaxPage = nRecordCount / nPageSize + 1;
			}
			// If a delete empties the last page, for example 21 records dropping to 20 while on
			// page index 2, that page no longer exists and the grid goes back to the first page.
			if (nMaxPage<=dgdIdentityDis.CurrentPageIndex ||
				dgdIdentityDis.CurrentPageIndex <0)		
			{
				dgdIdentityDis.CurrentPageIndex = 0;
			}
			// Counts the records from the current page on. With 25 records on page index 2 that is
			// 5, so a selected index of 5 or more resets to the first row.
			if (dgdIdentityDis.SelectedIndex <0 ||
				dgdIdentityDis.SelectedIndex>=nRecordCount-dgdIdentityDis.CurrentPageIndex*dgdIdentityDis.PageSize)
			{
				dgdIdentityDis.SelectedIndex = 0;
			}
			//处理完毕

			dgdIdentityDis.DataSource = dt;
			dgdIdentityDis.DataBind();
			if (objIdDcDetail != null && objIdDcDetail.Length>0)
			{
				// Clearing the selection first avoids two items being marked selected, which a
				// DropDownList refuses when it renders.
				ddlIdentity.SelectedIndex = -1;
				// Cell 0 holds the discount ID and cell 2 the identity name compared with the
				// dropdown text. Cell 3 holds the stored fraction, which is shown as a percentage,
				// so 0.85 becomes 85.00.
				txtDiscountID.Text = dgdIdentityDis.SelectedItem.Cells[0].Text;
				decimal decDiscount = decimal.Parse(dgdIdentityDis.SelectedItem.Cells[3].Text)*100;
				txtDiscount.Text = decDiscount.ToString();
				for (int i =0;i<ddlIdentity.Items.Count;i++)
				{
					if (ddlIdentity.Items[i].Text == dgdIdentityDis.SelectedItem.Cells[2].Text)
					{
						ddlIdentity.Items[i].Selected = true;
						break;
					}
				}
				nReturn=0;
			}
			return nReturn;
		}

		private void dgdIdentityDis_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			CheckData objCk = new CheckData();
			// Rows whose first cell is not an integer leave the edit fields as they were.
			if (objCk.IfStrToInt(dgdIdentityDis.SelectedItem.Cells[0].Text))//可能发生类型转换错误的情况
			{
				ddlIdentity.SelectedIndex = -1;
				txtDiscountID.Text = dgdIdentityDis.SelectedItem.Cells[0].Text;
				decimal decDiscount = decimal.Parse(dgdIdentityDis.SelectedItem.Cells[3].Text)*100;
				txtDiscount.Text = decDiscount.ToString();
				for (int i =0;i<ddlIdentity.Items.Count;i++)
				{
					if (ddlIdentity.Items[i].Text == dgdIdentityDis.SelectedItem.Cells[2].Text)
					{
						ddlIdentity.Items[i].Selected = true;
						break;
					}
				}
			}
		}

		private void dgdIdentityDis_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// The DataGrid does not rebind itself on paging, so the new index is set and the data
			// reloaded for the stored entity.
			dgdIdentityDis.CurrentPageIndex = e.NewPageIndex;
			dgdIdentityDisBind( int.Parse(txtnCurRelationEntityID.Text));
		}

		/// <summary>
		/// Builds a new record from the edit fields and the stored entity ID and type, stamped with
		/// today's date and the current user's name.
		/// </summary>
		private void InsRecord()
		{
			IdentityDiscountDetail objDetail = new IdentityDiscountDetail();
			
			objDetail.sDiscountName = ddlIdentity.SelectedItem.Text;
			objDetail.nIdentityTypeID = int.Parse(ddlIdentity.SelectedItem.Value);
			// The user enters a percentage and the record stores a fraction, so 15 becomes 0.15.
			decimal decDiscount = decimal.Parse(txtDiscount.Text)/100;
			objDetail.dlDiscount = decDiscount;
			objDetail.dtCreateDate = DateTime.Today;
			objDetail.nRelationEntityType =int.Parse(txtType.Text);
			objDetail.nRelationEntityID = int.Parse(txtnCurRelationEntityID.Text);
			objDetail.sCreator = sGetUserName();
			
			//设置操作员信息
			OperatorDetail objOperator = GetOperatorDetail();
			
			DiscountMng objMng = new DiscountMng();
			TraceDebug.nWriteLog(0,"营销:身份折扣:界面层","InsRecord",
									objDetail,typeof(IdentityDiscountDetail));
			int nInsert = objMng.nInsertIdentityDiscount(objDetail,objOperator);

			TraceDebug.nWriteLog(0,"营销:身份折扣:界面层","InsRecord",
									"Return: "+ nInsert.ToString());
			// Insert counts any non-negative return as success, while update and delete need
			// exactly 0. A failure code is turned into message text and shown as a browser alert.
			if (nInsert >=0)
			{
				dgdIdentityDisBind( int.Parse(txtnCurRelationEntityID.Text));
				// The fields stay locked after saving until Add or Modify unlocks them again.
				ddlIdentity.Enabled = false;
				txtDiscount.Enabled = false;
            }
			else
			{
				string sErrOper = "<script language= javascript>alert('" +
					"操作数据库错误：" + CheckData.nErrorNoToErrorString(nInsert) +
					"');</script>";
				Response.Write(sErrOper);
			}

		}

		/// <summary>
		/// Reloads the stored record by the ID in the edit box, so fields not on the form keep
		/// their values, then overwrites the name, identity type and discount.
		/// </summary>
		private void UpRecord()
		{
			int nDiscountID = int.Parse(txtDiscountID.Text);

			IdentityDiscountDB objDC = new IdentityDiscountDB();
			IdentityDiscountDetail objDetail = objDC.GetIdentityDiscountInfo(nDiscountID);
			// the record shown was deleted (the list's last one, or by another user): nothing to change
			if (objDetail == null) return;
			objDetail.sDiscountName = ddlIdentity.SelectedItem.Text;
			objDetail.nIdentityTypeID = int.Parse(ddlIdentity.SelectedItem.Value);
			decimal decDiscount = decimal.Parse(txtDiscount.Text)/100;
			objDetail.dlDiscount = decDiscount;

			//设置操作员信息
			OperatorDetail objOperator = GetOperatorDetail();
			
			DiscountMng objMng = new DiscountMng();
			TraceDebug.nWriteLog(0,"营销:身份折扣:界面层","UpRecord",
									objDetail,typeof(IdentityDiscountDetail));
			int nUpdate = objMng.nUpdateIdentityDiscount(objDetail,objOperator);
			TraceDebug.nWriteLog(0,"营销:身份折扣:界面层","UpRecord",
									"Return: "+ nUpdate.ToString());
			if (nUpdate !=0)
			{
				string sErrOper = "<script language= javascript>alert('" +
					"操作数据库错误：" + CheckData.nErrorNoToErrorString(nUpdate) +
					"');</script>";
				Response.Write(sErrOper);
			}
			else
			{
				dgdIdentityDisBind(int.Parse(txtnCurRelationEntityID.Text));
				ddlIdentity.Enabled = false;
				txtDiscount.Enabled = false;
			}


		}

		private void DelRecord()
		{
			CheckData objCk = new CheckData();
			// After Add the ID box is empty, so Delete then does nothing.
			if (!objCk.IfStrToInt(txtDiscountID.Text)) return;
			int nDiscountID = int.Parse(txtDiscountID.Text);
			
			//设置操作员信息
			OperatorDetail objOperator = GetOperatorDetail();
	

			DiscountMng objMng = new DiscountMng();
			int nDelete = objMng.nDeleteIdentityDiscount(nDiscountID,objOperator);
			TraceDebug.nWriteLog(0,"营销:身份折扣:界面层","UpRecord",
									"Return: "+ nDelete.ToString());
			if (nDelete !=0)
			{
				string sErrOper = "<script language= javascript>alert('" +
					"操作数据库错误：" + CheckData.nErrorNoToErrorString(nDelete) +
					"');</script>";
				Response.Write(sErrOper);
			}
			else
			{
				// Rebinding after a delete relies on the index repair in dgdIdentityDisBind, since
				// the removed row may have been the last on its page.
				dgdIdentityDisBind(int.Parse(txtnCurRelationEntityID.Text));
			}
		}

		private void ibtAdd_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Clearing the ID makes the next Save insert rather than update.
			txtDiscountID.Text = "";
			ddlIdentity.SelectedIndex = -1;
			txtDiscount.Text = "";
			ddlIdentity.Enabled = true;
			txtDiscount.Enabled = true;
		}

		private void ibtModify_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			ddlIdentity.Enabled = true;
			txtDiscount.Enabled = true;
		}

		private void ibtSave_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Nothing happens when validation fails; otherwise a non-blank ID selects an update
			// and a blank one an insert.
			if(CheckPageValid())
				if (txtDiscountID.Text.Trim() != "")
					UpRecord();
				else
					InsRecord();
		}

		private void ibtRemove_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			DelRecord();
		}

		private void ibtAbandon_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Discards edits by copying the selected grid row back into the fields. The row count
			// check makes sure there is a selected item to read.
			if (dgdIdentityDis.Items.Count >0)
			{
				CheckData objCk = new CheckData();
				if (objCk.IfStrToInt(dgdIdentityDis.SelectedItem.Cells[0].Text))//可能发生类型转换错误的情况
				{
					ddlIdentity.SelectedIndex = -1;
					txtDiscountID.Text = dgdIdentityDis.SelectedItem.Cells[0].Text;
					decimal decDiscount = decimal.Parse(dgdIdentityDis.SelectedItem.Cells[3].Text)*100;
					txtDiscount.Text = decDiscount.ToString();
					for (int i =0;i<ddlIdentity.Items.Count;i++)
					{
						if (ddlIdentity.Items[i].Text == dgdIdentityDis.SelectedItem.Cells[2].Text)
						{
							ddlIdentity.Items[i].Selected = true;
							break;
						}
					}
				}
			}
			ddlIdentity.Enabled = false;
			txtDiscount.Enabled = false;
			((UCButtonList)MyUCButtonList).ibtListRefresh();
		}

		/// <summary>
		/// The page is valid only when an identity is chosen and the discount text passes
		/// IfStrToDecimal, which the later decimal.Parse depends on.
		/// </summary>
		private bool CheckPageValid()
		{
			CheckData objCk = new CheckData();
			if (ddlIdentity.SelectedIndex >= 0	&&
				objCk.IfStrToDecimal(txtDiscount.Text)	)
				return true;
			else
				return false;
		}

		/// <summary>
		/// Fills the identity dropdown from run-time parameters named IdentityTypeID. InsRecord and
		/// UpRecord read each item's value as the identity type ID and its text as the discount
		/// name. When no parameters are found the dropdown is not bound, and Save cannot pass
		/// validation without a selected item.
		/// </summary>
		private void ListAllIdentity()
		{
			string[] strFields = new string[2]{"nID","sParameterValue"};
			string[] strTables = new string[1]{"sParameterName"};
			string[] strFilters = new string[1]{"='IdentityTypeID'"};
			RunTimeParameterDB objPm = new RunTimeParameterDB();
			RunTimeParameterDetail[] objPmDetail = objPm.GetRunTimeParameterInfo(strFields,strTables,strFilters);
			if (objPmDetail != null && objPmDetail.Length>0)
			{
				DataTable dt = ArraryToDataTable.rConvertArraryToDataTable(objPmDetail,typeof(RunTimeParameterDetail));
				ddlIdentity.DataSource = dt;
				ddlIdentity.DataBind();
			}
		}
	}
}
