/*
 * Maintains sales-activity discounts for one project. A paged grid lists the project's discounts,
 * an edit form shows the selected one, and three tabs show the rooms, customer identities and
 * payment templates linked to it. Page_Load binds company, then project, then the activity,
 * identity and payment lists, and finally the grid, which loads its first row into the form
 * through SetDiscountData. Insert, save, delete, modify and cancel come from the shared
 * button-list control; each goes through DiscountMng, then reloads the grid and locks the form.
 * The chosen company, project and discount travel between postbacks in text boxes, and identity
 * and payment links are compared against comma-separated flag strings kept in further text boxes.
 */
using System;
using System.Data;
using System.Text;
using System.Web.UI;
using System.Web.UI.WebControls;

using CALDETEC.BusinessRules;
using CALDETEC.Common;
using CALDETEC.Common.Data;
using CALDETEC.Common.Debug;
using CALDETEC.DataAccess;
using CALDETEC.Web.Include;
using CALDETEC.Web.Toolkit;
using CALDETEC.Web.MarketingManage;

namespace CALDETEC.Web.MarketingManage
{
	/// <summary>
	/// MarketingSalesActDiscount 的摘要说明。
	/// </summary>
	public class MarketingSalesActDiscount : PageBase
	{
		/// <summary>
		/// These three link buttons switch between the general, identity and sales-activity
		/// discount pages by redirecting; this page is the sales-activity one.
		/// </summary>
		protected System.Web.UI.WebControls.LinkButton lbtGeneralDis;
		protected System.Web.UI.WebControls.LinkButton lbtIdentityDis;
		protected System.Web.UI.WebControls.LinkButton lbtSalesActDis;
		protected System.Web.UI.WebControls.Image imgGeneral;
		protected System.Web.UI.WebControls.Label lblDate;
		protected System.Web.UI.WebControls.Label lblDiscount;
		protected System.Web.UI.WebControls.Image imgSalesAct;
		protected System.Web.UI.WebControls.ImageButton ibtAddRoon;
		protected System.Web.UI.WebControls.ImageButton ibtDelRoom;
		protected System.Web.UI.WebControls.Panel Panel1;
		protected System.Web.UI.WebControls.Panel Panel2;
		protected System.Web.UI.WebControls.Panel Panel3;
		protected System.Web.UI.WebControls.Image imgIdentity;
		protected System.Web.UI.WebControls.ImageButton ibtRoom;
		protected System.Web.UI.WebControls.ImageButton ibtIdentity;
		protected System.Web.UI.WebControls.ImageButton ibtPayment;
		protected System.Web.UI.WebControls.CheckBoxList cklstIdentity;
		protected System.Web.UI.WebControls.CheckBoxList cklstPayment;
		protected System.Web.UI.WebControls.TextBox txtEndDate;
		protected System.Web.UI.WebControls.TextBox txtStartDate;
		protected System.Web.UI.WebControls.TextBox txtDiscount;
		/// <summary>
		/// Holds the ID of the discount shown in the form. Empty means a new record, so
		/// ibtSave_Click inserts instead of updating, and every link handler checks that it parses
		/// as an integer before acting.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtnDiscountID;
		protected System.Web.UI.WebControls.ValidationSummary ValidationSummary1;
		protected System.Web.UI.WebControls.RangeValidator vranStartDate;
		protected System.Web.UI.WebControls.RangeValidator vranEndDate;
		protected System.Web.UI.WebControls.RegularExpressionValidator vnumDiscount;
		/// <summary>
		/// Comma-terminated strings with one entry per identity checkbox, in list order. The old
		/// list holds 1 or 0 for whether the item was linked when loaded, the ID list holds the
		/// link row's nID or 0, and the new list is built from the checkboxes on save. Example with
		/// three items where the second is linked as row 57: old "0,1,0," and ID "0,57,0,".
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtNewIdenlst;
		protected System.Web.UI.WebControls.TextBox txtOldIdenlst;
		protected System.Web.UI.WebControls.TextBox txtIDIdenlst;
		protected System.Web.UI.WebControls.ImageButton ibtSaveIdenEntity;
		protected System.Web.UI.WebControls.ImageButton ibtSavePmtEntity;
		/// <summary>
		/// The same three flag strings as the identity ones, but for the payment template checkbox
		/// list.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtNewPmtlst;
		protected System.Web.UI.WebControls.TextBox txtOldPmtlst;
		protected System.Web.UI.WebControls.TextBox txtIDPmtlst;
		protected System.Web.UI.WebControls.Panel pnlRoom;
		protected System.Web.UI.WebControls.Panel pnlIden;
		protected System.Web.UI.WebControls.Panel pnlPayment;
		protected System.Web.UI.WebControls.DataGrid dgdRoom;
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.Label Label2;
		protected System.Web.UI.WebControls.Label Label3;
		protected System.Web.UI.WebControls.Label Label4;
		protected System.Web.UI.WebControls.Label Label6;
		protected System.Web.UI.WebControls.RadioButton rbUse;
		protected System.Web.UI.WebControls.RadioButton rbNo;
		protected System.Web.UI.WebControls.Label Label5;
		protected System.Web.UI.WebControls.DropDownList ddlSalesAct;
		protected System.Web.UI.WebControls.TextBox txtTitle;
		protected System.Web.UI.WebControls.TextBox txtReson;
		protected System.Web.UI.WebControls.TextBox txtRemark;
		protected System.Web.UI.WebControls.DataGrid dgdSalesActDis;
		protected System.Web.UI.WebControls.DropDownList ddlProject;
		protected System.Web.UI.WebControls.DropDownList ddlCompany;
		/// <summary>
		/// Carry the selected company and project IDs between postbacks. ddlProjectBind and every
		/// list query parse these, so they must hold integers before those run.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtnCompanyID;
		protected System.Web.UI.WebControls.TextBox txtnProjectID;
	
		/// <summary>
		/// The shared button-list control. OnInit casts it to UCButtonList to hook its insert,
		/// save, delete, cancel and update buttons, so it must be of that type.
		/// </summary>
		protected System.Web.UI.UserControl MyUCButtonList;

		private void Page_Load(object sender, System.EventArgs e)
		{
			//在此处放置用户代码以初始化页面
			ibtSaveIdenEntity.Attributes["OnClick"]="javascript:return confirm('确认保存修改？')";
			ibtSavePmtEntity.Attributes["OnClick"]="javascript:return confirm('确认保存修改？')";

			if(!IsPostBack)
			{
				// On first load the sales-activity tab arrow gets the tb-jtb image and the other
				// two tabs the plain one, marking this page as the current tab.
				imgGeneral.ImageUrl="../Images/tb-jt.gif";
				imgIdentity.ImageUrl="../Images/tb-jt.gif";
				imgSalesAct.ImageUrl="../Images/tb-jtb.gif";

				int nCompanyID;

				// A company ID in the request wins only when it is present and not blank;
				// otherwise the user's own company from nGetCompanyID is used.
				if(Request.Params["nCompanyID"]!=null && Request.Params["nCompanyID"].Trim() !="")
				{
					nCompanyID = int.Parse(Request.Params["nCompanyID"].ToString());
				}
				else
				{
					nCompanyID=this.nGetCompanyID();
				}

				// Must run before ddlProjectBind, which parses the txtnCompanyID value that
				// ddlCompanyBind sets.
				ddlCompanyBind(nCompanyID);

				int nProjectID = 0;
				if(Request.Params["nProjectID"]!=null)
				{
					nProjectID=int.Parse(Request.Params["nProjectID"].ToString());
				}
				else
				{
					nProjectID=this.nGetProjectID();
				}

				// Stored before ddlProjectBind so that, when the project list is locked, it can
				// select this project; when the list is unlocked, ddlProjectBind overwrites it
				// with the first project.
				this.txtnProjectID.Text=nProjectID.ToString();
				ddlProjectBind();
				
				// The activity, identity and payment lists are filled before GetSaleDiscount
				// because loading a discount selects items in them and builds the flag strings
				// from their item order.
				this.ListAllSalesAct(int.Parse(this.txtnProjectID.Text));
				this.ListAllIdentity(int.Parse(this.txtnProjectID.Text));
				this.ListAllPayment(int.Parse(this.txtnProjectID.Text));

				this.GetSaleDiscount(int.Parse(this.txtnProjectID.Text));
				// The request's nMarkingActivityID is passed to SetDiscountData as a discount ID,
				// which is the value ibtAddRoon_Click sends under that name. It overwrites the
				// form that GetSaleDiscount filled from the grid's first row.
				if(Request.Params["nMarkingActivityID"]!=null)
				{
					this.SetDiscountData(int.Parse(Request.Params["nMarkingActivityID"].ToString()));
				}
			}
		}

		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			// After the base init, the button-list control's buttons are hooked to this page's
			// insert, save, delete, cancel and update handlers; Save chooses between insert and
			// update by txtnDiscountID.
			base.OnInit(e);
	
			((UCButtonList)MyUCButtonList).ibtInsert.Click+=new ImageClickEventHandler(this.ibtAdd_Click);
			((UCButtonList)MyUCButtonList).ibtSave.Click+=new ImageClickEventHandler(this.ibtSave_Click);
			((UCButtonList)MyUCButtonList).ibtDelete.Click+=new ImageClickEventHandler(this.ibtRemove_Click);
			((UCButtonList)MyUCButtonList).ibtCancel.Click+=new ImageClickEventHandler(this.ibtAbandon_Click);
			((UCButtonList)MyUCButtonList).ibtUpdate.Click+=new ImageClickEventHandler(this.ibtModify_Click);

			CALDETEC_PageInit(this);
		}
		
		/// <summary>
		///		设计器支持所需的方法 - 不要使用代码编辑器修改
		///		此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
			this.lbtGeneralDis.Click += new System.EventHandler(this.lbtGeneralDis_Click);
			this.lbtIdentityDis.Click += new System.EventHandler(this.lbtIdentityDis_Click);
			this.lbtSalesActDis.Click += new System.EventHandler(this.lbtSalesActDis_Click);
			this.ddlCompany.SelectedIndexChanged += new System.EventHandler(this.ddlCompany_SelectedIndexChanged);
			this.ddlProject.SelectedIndexChanged += new System.EventHandler(this.ddlProject_SelectedIndexChanged);
			this.dgdSalesActDis.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgdSalesActDis_PageIndexChanged);
			this.dgdSalesActDis.SelectedIndexChanged += new System.EventHandler(this.dgdSalesActDis_SelectedIndexChanged);
			this.ibtRoom.Click += new System.Web.UI.ImageClickEventHandler(this.ibtRoom_Click);
			this.ibtIdentity.Click += new System.Web.UI.ImageClickEventHandler(this.ibtIdentity_Click);
			this.ibtPayment.Click += new System.Web.UI.ImageClickEventHandler(this.ibtPayment_Click);
			this.dgdRoom.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgdRoom_PageIndexChanged);
			this.ibtAddRoon.Click += new System.Web.UI.ImageClickEventHandler(this.ibtAddRoon_Click);
			this.ibtDelRoom.Click += new System.Web.UI.ImageClickEventHandler(this.ibtDelRoom_Click);
			this.ibtSaveIdenEntity.Click += new System.Web.UI.ImageClickEventHandler(this.ibtSaveIdenEntity_Click);
			this.ibtSavePmtEntity.Click += new System.Web.UI.ImageClickEventHandler(this.ibtSavePmtEntity_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		/// <summary>
		/// 绑定项目列表
		/// </summary>
		private void ddlProjectBind()
		{
			// Loads projects for the company in txtnCompanyID and the role in Session nRoleID,
			// then uses Session nSystemRole to decide whether the user may change project.
			RealtyProjectsDB mydb = new RealtyProjectsDB ();
			int companyID=int.Parse(this.txtnCompanyID.Text);

			int roleID=0;
			// If nRoleID is missing or not a number, the catch logs it and the query runs with
			// role 0.
			try
			{
				roleID=int.Parse(Session["nRoleID"].ToString());
				TraceDebug.nWriteLog(0,roleID.ToString());
			}
			catch
			{
				TraceDebug.nWriteLog(1,roleID.ToString());
			}
			DataTable dt=mydb.GetProjects(companyID,roleID);
			//如果没有项目则在项目列表中插入“没有项目”选项
			if(dt.Rows.Count == 0)
			{
				// The placeholder row has ProjectID 0, so the list is never empty and SelectedItem
				// below always exists.
				DataRow dr = dt.NewRow();
				dr["ProjectID"] = "0";
				dr["ProjectName"] = "没有项目";
				dt.Rows.InsertAt(dr,0);
			}


			this.ddlProject.DataValueField = "ProjectID";
			this.ddlProject.DataTextField="ProjectName";
			this.ddlProject.DataSource=dt.DefaultView;
			this.ddlProject.DataBind ();
			// The first project is the default; the role check below may replace it.
			this.ddlProject.SelectedIndex=0;	

			//超市人员不可更改项目
			if(Session["nSystemRole"].ToString() !="5" &&
				Session["nSystemRole"].ToString() !="6" &&
				Session["nSystemRole"].ToString() !="7" &&
				Session["nSystemRole"].ToString() !="8" &&
				Session["nSystemRole"].ToString() !="9" &&
				Session["nSystemRole"].ToString() !="12" &&
				Session["nSystemRole"].ToString() !="13" &&
				Session["nSystemRole"].ToString() !="14" &&
				Session["nSystemRole"].ToString() !="15")
			{
				// Any nSystemRole outside the listed values locks the list and reselects the
				// project already in txtnProjectID. If that ID is not in the list, FindByValue
				// yields nothing and the empty catch swallows the failure.
				this.ddlProject.Enabled=false;
				this.ddlProject.SelectedIndex =-1;
				try
				{
					this.ddlProject.Items.FindByValue(this.txtnProjectID.Text).Selected=true;
				}
				catch
				{}
			}
			else
			{
				// For the listed roles the list stays editable and txtnProjectID follows the first
				// project.
				this.ddlProject.Enabled=true;
				this.txtnProjectID.Text=this.ddlProject.SelectedItem.Value;
			}

		}
		//绑定
		public void ddlCompanyBind(int nCompanyID)
		{
			DataTable dtCompanies=new DataTable();
			//如果是营销角色则只有自己的公司 并且不可操作
			int roleID = 0;
			try
			{
				// Unlike ddlProjectBind's query, this rule reads Session nSystemRole; a missing or
				// non-numeric value falls back to 0, which takes the locked branch.
				roleID=int.Parse(this.Session["nSystemRole"].ToString());
				TraceDebug.nWriteLog(0,roleID.ToString());
			}
			catch
			{
				TraceDebug.nWriteLog(1,roleID.ToString());
			}
			switch(roleID)
			{
				// For system roles 0 to 4 and 11 the list is locked and filled from the requested
				// company. Every other role gets an editable list filled from the user's own
				// company ID.
				case 0:
				case 1:
				case 2:
				case 3:
				case 4:
				case 11:
					this.ddlCompany.Enabled=false;
					dtCompanies=new CompaniesDB().GetCompanies(nCompanyID);
					break;
				default:
					dtCompanies=new CompaniesDB().GetCompanies(this.nGetCompanyID());
					this.ddlCompany.Enabled=true;
					break;
			}
			//如果营销公司不存在，则将ID为nCompanyID的公司插入到列表最上方
			if(dtCompanies.Rows.Count == 0)
			{
				// When the lookup returns nothing, a single row for nCompanyID is added with its
				// name from GetCompaniesInfo, so the requested company still shows. Any failure is
				// logged and the list stays empty.
				try
				{
					DataRow dr = dtCompanies.NewRow();
					dr["CompanyID"] = nCompanyID;
					CompaniesDetail companiesDetail=new CompaniesDB().GetCompaniesInfo(nCompanyID);
					dr["CompanyName"] = companiesDetail.sCompanyName;
					dtCompanies.Rows.InsertAt(dr,0);
				}
				catch(Exception ex)
				{
					TraceDebug.nWriteLog(4,"ddlCompanyBind","绑定公司",ex.Message);
				}
				
			}

			this.ddlCompany.DataTextField="CompanyName";
			this.ddlCompany.DataValueField="CompanyID";
			this.ddlCompany.DataSource=dtCompanies.DefaultView;
			this.ddlCompany.DataBind ();		

			//设置当前选中的营销公司为传过来的值
			try
			{
				// Selects the requested company and copies it into txtnCompanyID. If the list is
				// empty, SelectedItem is null, the exception is swallowed and txtnCompanyID keeps
				// its previous text.
				ddlSelected(this.ddlCompany,nCompanyID.ToString());
				this.txtnCompanyID.Text=this.ddlCompany.SelectedItem.Value;
			}
			catch
			{
			}

		}

		/// <summary>
		/// Selects the item whose value equals ID, using exact string comparison. Clearing the
		/// selection first keeps a DropDownList from holding two selected items, which ASP.NET
		/// rejects when rendering. An empty ID or no match leaves the current selection unchanged.
		/// </summary>
		private void ddlSelected(DropDownList ddlObject, string ID)
		{
			if(ID != "")
			{
				for(int i = 0; i < ddlObject.Items.Count; i++)
				{
					if(ID == ddlObject.Items[i].Value.ToString())
					{
						ddlObject.SelectedIndex = -1;
						ddlObject.Items[i].Selected = true;
						break;
					}
				}
			}
		}
		
		private void lbtGeneralDis_Click(object sender, System.EventArgs e)
		{
			// Passing true ends the current response right after the redirect.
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
		/// 获得促销折扣
		/// </summary>
		/// <param name="nProjectID"></param>
		private void GetSaleDiscount(int nProjectID)
		{
			// The query is passed as parallel arrays: every column, the column nProjectID in
			// sFieldOper, and its condition text in sFieldValue, which is "=12" for project 12.
			string[] sField={"*"};
			string[] sFieldOper={"nProjectID"};
			string[] sFieldValue={"=" + nProjectID.ToString()};

			TraceDebug.nWriteLog(0,"营销:促销折扣:界面层","GetSaleDiscount",sField);
			TraceDebug.nWriteLog(0,"营销:促销折扣:界面层","GetSaleDiscount",sFieldOper);
			TraceDebug.nWriteLog(0,"营销:促销折扣:界面层","GetSaleDiscount",sFieldValue);
			
			SaleDiscountDB myDB=new SaleDiscountDB();

			SaleDiscountDetail[] saleCusDisInfo=myDB.GetSaleDiscountInfo(sField,sFieldOper,sFieldValue);
			TraceDebug.nWriteLog(0,"营销:促销折扣:界面层","GetSaleDiscount",saleCusDisInfo,typeof(SaleDiscountDetail));
			DataTable dt=ArraryToDataTable.rConvertArraryToDataTable(saleCusDisInfo,typeof(SaleDiscountDetail));

			//******设置当前显示的页码**********//
			int nCount=dt.Rows.Count;
			int nMax;
			int nPageSize=this.dgdSalesActDis.PageSize;
			// nMax is the page count rounded up: 23 rows at page size 10 give 2 full pages plus a
			// remainder, so 3, while 20 rows give exactly 2.
			if(nCount%nPageSize==0)
			{
				nMax=nCount/nPageSize;
			}
			else
			{
				nMax=(nCount/nPageSize)+1;
			}

			// An out-of-range page is reset to the first page before binding, because binding a
			// DataGrid past its last page throws. Examples are index 3 when only 3 pages remain
			// after deletions, or any index when the list is empty and nMax is 0.
			if(nMax<=this.dgdSalesActDis.CurrentPageIndex || this.dgdSalesActDis.CurrentPageIndex<0) this.dgdSalesActDis.CurrentPageIndex=0;
			//******设置当前选中行的索引号**********//
			this.dgdSalesActDis.SelectedIndex=0;

			// Row 0 of the page was just made the selection, so each rebind (after paging, saving
			// or deleting) loads the first row of the current page into the form.
			this.dgdSalesActDis.DataSource=dt.DefaultView;
			this.dgdSalesActDis.DataBind();

			// With no rows the form keeps its current contents.
			if(this.dgdSalesActDis.Items.Count==0)
			{
				return;
			}
			// Column 0 of the grid holds the discount ID; a cell that does not parse as an integer
			// is skipped rather than loaded.
			if(new CheckData().IfStrToInt(this.dgdSalesActDis.SelectedItem.Cells[0].Text))
			{
				int nDiscountID=int.Parse(this.dgdSalesActDis.SelectedItem.Cells[0].Text);
				this.SetDiscountData(nDiscountID);
			}

		}

		/// <summary>
		/// 设置界面内容
		/// </summary>
		/// <param name="nDiscountID"></param>
		private void SetDiscountData(int nDiscountID)
		{
			// Fills the form first, then the room grid, then the identity and payment checkboxes.
			// The last two rebuild the flag strings from the current checkbox items, so those
			// lists must already be bound for this project.
			this.GetDiscountData(nDiscountID);
			this.GetDiscountContent_Room(nDiscountID);
			this.GetDiscountContent_Iden(nDiscountID);
			this.GetDiscountContent_Payment(nDiscountID);
		}

		/// <summary>
		/// 锁界面
		/// </summary>
		private void LockUC()
		{
			// Locks only the header fields; the company and project lists and the link checkboxes
			// stay usable.
			this.txtDiscount.Enabled=false;
			this.txtStartDate.Enabled=false;
			this.txtEndDate.Enabled=false;
			this.txtTitle.Enabled=false;
			this.txtReson.Enabled=false;
			this.txtRemark.Enabled=false;
			this.rbNo.Enabled = false;
			this.rbUse.Enabled = false;
			this.ddlSalesAct.Enabled=false;
		}


		/// <summary>
		/// 解锁界面
		/// </summary>
		private void UnLockUC()
		{
			// Reverses LockUC for the same nine controls.
			this.txtDiscount.Enabled=true;
			this.txtStartDate.Enabled=true;
			this.txtEndDate.Enabled=true;
			this.txtTitle.Enabled=true;
			this.txtReson.Enabled=true;
			this.txtRemark.Enabled=true;
			this.rbNo.Enabled = true;
			this.rbUse.Enabled = true;
			this.ddlSalesAct.Enabled=true;
		}


		private void ibtAdd_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Clearing the ID is what makes the next Save insert. The new discount starts at 0
			// percent, with both dates set to today, marked in use, and with the first
			// sales-activity item chosen.
			this.txtnDiscountID.Text = "";
			this.txtDiscount.Text = "0";
			this.txtStartDate.Text = System.DateTime.Today.ToShortDateString();
			this.txtEndDate.Text = System.DateTime.Today.ToShortDateString();
			this.txtTitle.Text = "";
			this.txtReson.Text = "";
			this.txtRemark.Text = "";
			this.rbNo.Checked = false;
			this.rbUse.Checked = true;

			this.ddlSalesAct.SelectedIndex = -1;
			this.ddlSalesAct.SelectedIndex = 0;

			this.UnLockUC();
		}

		private void ibtModify_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Only unlocks the form; txtnDiscountID keeps its value, so a later Save updates that
			// record.
			this.UnLockUC();
		}

		private void ibtSave_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Save does nothing unless the page's validators pass.
			if(Page.IsValid)
			{
				// A blank or whitespace-only ID means a new record.
				if (this.txtnDiscountID.Text.Trim()!="")
				{
					this.UpRecord();
				}
				else
				{
					this.InsRecord();
				}
			}
		}

		private void ibtRemove_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// DelRecord returns silently unless txtnDiscountID holds an integer.
			this.DelRecord();
		}

		private void ibtAbandon_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Cancel discards edits by locking the form and reloading the grid's selected discount
			// from the database, then resets the button-list control.
			this.LockUC();

			// The item-count test comes first so SelectedItem is never read on an empty grid.
			if(this.dgdSalesActDis.Items.Count>0 && new CheckData().IfStrToInt(this.dgdSalesActDis.SelectedItem.Cells[0].Text))
			{
				int nDiscountID=int.Parse(this.dgdSalesActDis.SelectedItem.Cells[0].Text);
				this.SetDiscountData(nDiscountID);
			}

			((UCButtonList)MyUCButtonList).ibtListRefresh();
		
		}


		/// <summary>
		/// 新增促销折扣
		/// </summary>
		private void InsRecord()
		{
			if(Page.IsValid)
			{
				CheckData check = new CheckData();
				SaleDiscountDetail saleDiscountDetail=new SaleDiscountDetail();


				// The form shows the discount as a percentage and the record stores it as a
				// fraction, so 85 becomes 0.85. A value that does not parse as a decimal leaves
				// dlDiscount unset.
				if(check.IfStrToDecimal(this.txtDiscount.Text))
				{
					decimal dlDiscount = decimal.Parse(this.txtDiscount.Text)/100 ;
					saleDiscountDetail.dlDiscount=dlDiscount;
				}
				saleDiscountDetail.dtCreateDate=System.DateTime.Today;
				// Dates that do not parse leave the start or finish time unset instead of failing.
				if(check.IfStrtoDateTime(this.txtStartDate.Text)) saleDiscountDetail.dtStartTime=System.DateTime.Parse(this.txtStartDate.Text);
				if(check.IfStrtoDateTime(this.txtEndDate.Text)) saleDiscountDetail.dtFinishTime=System.DateTime.Parse(this.txtEndDate.Text);
				// A checked rbUse stores nInUse 1; anything else stores 0.
				if (rbUse .Checked ) saleDiscountDetail.nInUse = 1;
				else saleDiscountDetail.nInUse = 0;
				// Choosing the "not linked" item stores -1, its list value, as the activity ID.
				saleDiscountDetail.nMarkingActivityID=int.Parse(this.ddlSalesAct.SelectedItem.Value);
				saleDiscountDetail.nProjectID = int .Parse (this.txtnProjectID.Text) ;
				// nType is always 1 for discounts saved here; the creator is the current user and
				// the create date is today.
				saleDiscountDetail.nType = 1;
				saleDiscountDetail.sDiscountName=this.txtTitle.Text;
				saleDiscountDetail.sReason=this.txtReson.Text;
				saleDiscountDetail.sRemark=this.txtRemark.Text;
				saleDiscountDetail.dtCreateDate = System.DateTime.Today;
				saleDiscountDetail.sCreator=this.sGetUserName();

				TraceDebug.nWriteLog(0,"营销:促销折扣:界面层","InsRecord",saleDiscountDetail,typeof(SaleDiscountDetail));
				OperatorDetail addPerson=GetOperatorDetail();
				DiscountMng saleMng = new DiscountMng ();
				// DiscountMng reports success with 0 or more and failure with a negative code.
				// nErrorNoToErrorString turns that code into text for a browser alert written into
				// the response.
				int nRetVal=saleMng.nInsertSaleDiscount(saleDiscountDetail,addPerson);
				TraceDebug.nWriteLog(0,"营销:促销折扣:界面层","InsRecord",nRetVal.ToString());

				if(nRetVal>=0)
				{
					// After success the grid is reloaded, which puts the first row of its current
					// page into the form, not necessarily the new record.
					this.GetSaleDiscount(int.Parse(this.txtnProjectID.Text));
					this.LockUC();
					((UCButtonList)MyUCButtonList).ibtListRefresh();
				}
				else
				{
					string sTmpSript="<script language= javascript>alert('操作数据库错误："+CheckData.nErrorNoToErrorString(nRetVal)+"');</script>";
					Response.Write(sTmpSript);
				}
							
			}

		}


		/// <summary>
		/// 更新
		/// </summary>
		private void UpRecord()
		{
			
			if(Page.IsValid)
			{
				CheckData check = new CheckData();
				// Stops silently if the ID is not an integer.
				if (!check.IfStrToInt(this.txtnDiscountID.Text))
				{
					return;
				}

				//得到原始数据
				SaleDiscountDB myDB=new SaleDiscountDB();
				// The stored record is read first and only the form's fields are overwritten, so
				// fields the form does not edit, such as the creator and create date, keep their
				// stored values.
				SaleDiscountDetail saleDiscountDetail = myDB.GetSaleDiscountInfo(int.Parse(this.txtnDiscountID.Text));
	   
				if(check.IfStrToDecimal(this.txtDiscount.Text))
				{
					decimal dlDiscount = decimal.Parse(this.txtDiscount.Text) /100 ;
					saleDiscountDetail.dlDiscount=dlDiscount;
				}
				if(check.IfStrtoDateTime(this.txtStartDate.Text)) saleDiscountDetail.dtStartTime=System.DateTime.Parse(this.txtStartDate.Text);
				if(check.IfStrtoDateTime(this.txtEndDate.Text)) saleDiscountDetail.dtFinishTime=System.DateTime.Parse(this.txtEndDate.Text);
				if (rbUse .Checked == true)	saleDiscountDetail.nInUse = 1;
				else saleDiscountDetail.nInUse = 0;
				saleDiscountDetail.nMarkingActivityID=int.Parse(this.ddlSalesAct.SelectedItem.Value);
				saleDiscountDetail.nProjectID = int .Parse (this.txtnProjectID.Text) ;
				saleDiscountDetail.nType = 1;
				saleDiscountDetail.sDiscountName=this.txtTitle.Text;
				saleDiscountDetail.sReason=this.txtReson.Text;
				saleDiscountDetail.sRemark=this.txtRemark.Text;
				
				TraceDebug.nWriteLog(0,"营销:促销折扣:界面层","UpRecord",saleDiscountDetail,typeof(SaleDiscountDetail));

				OperatorDetail addPerson=GetOperatorDetail();
				DiscountMng saleMng = new DiscountMng ();
				// Uses the same result rule as InsRecord: a negative code shows an alert,
				// otherwise the grid is reloaded and the form locked.
				int nRetVal=saleMng.nUpdateSaleDiscount(saleDiscountDetail,addPerson);
				TraceDebug.nWriteLog(0,"营销:促销折扣:界面层","UpRecord",nRetVal.ToString());

				if(nRetVal>=0)
				{
					this.GetSaleDiscount(int.Parse(this.txtnProjectID.Text));
					this.LockUC();
					((UCButtonList)MyUCButtonList).ibtListRefresh();
				}
				else
				{
					string sTmpSript="<script language= javascript>alert('操作数据库错误："+CheckData.nErrorNoToErrorString(nRetVal)+"');</script>";
					Response.Write(sTmpSript);
				}
			}

		}

		/// <summary>
		/// 删除
		/// </summary>
		private void DelRecord()
		{
			CheckData check = new CheckData();
			// Unlike insert and update, delete does not check the page validators; it only needs
			// an integer discount ID.
			if (!check.IfStrToInt(this.txtnDiscountID.Text))
			{
				return;
			}
			OperatorDetail deletePerson=GetOperatorDetail();
			DiscountMng saleMng = new DiscountMng ();
			TraceDebug.nWriteLog(0,"营销:促销折扣:界面层","DelRecord",this.txtnDiscountID.Text);
			int nRetVal=saleMng.nDeleteSaleDiscount(int.Parse(this.txtnDiscountID.Text),deletePerson);
			TraceDebug.nWriteLog(0,"营销:促销折扣:界面层","DelRecord",nRetVal.ToString());

			if(nRetVal>=0)
			{
				// Reloading the grid after deletion puts the first row of the current page into
				// the form.
				this.GetSaleDiscount(int.Parse(this.txtnProjectID.Text));
				this.LockUC();
				((UCButtonList)MyUCButtonList).ibtListRefresh();
			}
			else
			{
				string sTmpSript="<script language= javascript>alert('操作数据库错误："+CheckData.nErrorNoToErrorString(nRetVal)+"');</script>";
				Response.Write(sTmpSript);
			}
		}

		/// <summary>
		/// 读取全部市场活动
		/// </summary>
		/// <param name="nProjectID"></param>
		private void ListAllSalesAct(int nProjectID)
		{
			// Activities are filtered on nEntityID equal to the project ID.
			string[] sField={"*"};
			string[] sFieldOper={"nEntityID"};
			string[] sFieldValue={"=" + nProjectID.ToString()};

			TraceDebug.nWriteLog(0,"营销:促销折扣:界面层","ListAllSalesAct",sField);
			TraceDebug.nWriteLog(0,"营销:促销折扣:界面层","ListAllSalesAct",sFieldOper);
			TraceDebug.nWriteLog(0,"营销:促销折扣:界面层","ListAllSalesAct",sFieldValue);
			
			MarketingActivityDB myDB=new MarketingActivityDB();

			MarketingActivityDetail[] saleCounterInfo=myDB.GetMarketingActivityInfo(sField,sFieldOper,sFieldValue);
			TraceDebug.nWriteLog(0,"营销:促销折扣:界面层","ListAllSalesAct",saleCounterInfo,typeof(MarketingActivityDetail));
			DataTable dt=ArraryToDataTable.rConvertArraryToDataTable(saleCounterInfo,typeof(MarketingActivityDetail));

			this.ddlSalesAct.DataSource=dt.DefaultView;
			this.ddlSalesAct.DataBind();
			// The "not linked" item with value -1 goes first, so GetDiscountData matches a stored
			// nMarkingActivityID of -1 to it.
			this.ddlSalesAct.Items.Insert(0, new ListItem("不关联促销行动","-1"));
			this.ddlSalesAct.SelectedIndex = -1;
			this.ddlSalesAct.SelectedIndex = 0;
		}


		/// <summary>
		/// 得到所有客户身份
		/// </summary>
		/// <param name="nProjectID"></param>
		private void ListAllIdentity(int nProjectID)
		{
			// Cleared first so switching projects does not keep items from the previous one; when
			// no parameters are found the list stays empty.
			cklstIdentity.Items.Clear();

			// Identity types come from runtime parameters whose name is IdentityTypeID, returning
			// nID and sParameterValue.
			string[] sField={"nID","sParameterValue"};
			string[] sFieldOper={"sParameterName",null};
			string[] sFieldValue={"='IdentityTypeID'"};

			TraceDebug.nWriteLog(0,"营销:促销折扣:界面层","ListAllIdentity",sField);
			TraceDebug.nWriteLog(0,"营销:促销折扣:界面层","ListAllIdentity",sFieldOper);
			TraceDebug.nWriteLog(0,"营销:促销折扣:界面层","ListAllIdentity",sFieldValue);			

			RunTimeParameterDB myDB=new RunTimeParameterDB();

			RunTimeParameterDetail[] runTimePramInfo=myDB.GetRunTimeParameterInfo(sField,sFieldOper,sFieldValue);
			TraceDebug.nWriteLog(0,"营销:促销折扣:界面层","ListAllIdentity",runTimePramInfo,typeof(RunTimeParameterDetail));
			if(runTimePramInfo != null && runTimePramInfo.Length > 0)
			{

				DataTable dt=ArraryToDataTable.rConvertArraryToDataTable(runTimePramInfo,typeof(RunTimeParameterDetail));

				this.cklstIdentity.DataSource=dt.DefaultView;
				this.cklstIdentity.DataBind();

			}
		}


		/// <summary>
		/// 绑定付款方式列表
		/// </summary>
		/// <param name="nProjectID"></param>
		private void ListAllPayment(int nProjectID)
		{
			// Payment templates of the project supply nTemplateID and sTemplateName. As with
			// identities, an empty result leaves the list cleared.
			cklstPayment.Items.Clear();

			string[] sField={"nTemplateID","sTemplateName"};
			string[] sFieldOper={"nProjectID"};
			string[] sFieldValue={"=" + nProjectID.ToString()};

			TraceDebug.nWriteLog(0,"营销:促销折扣:界面层","ListAllPayment",sField);
			TraceDebug.nWriteLog(0,"营销:促销折扣:界面层","ListAllPayment",sFieldOper);
			TraceDebug.nWriteLog(0,"营销:促销折扣:界面层","ListAllPayment",sFieldValue);
			

			PaymentTemplateDB myDB=new PaymentTemplateDB();

			PaymentTemplateDetail[] paymentTemplateInfo=myDB.GetPaymentTemplateInfo(sField,sFieldOper,sFieldValue);
			TraceDebug.nWriteLog(0,"营销:促销折扣:界面层","ListAllPayment",paymentTemplateInfo,typeof(PaymentTemplateDetail));

			if(paymentTemplateInfo != null && paymentTemplateInfo.Length > 0)
			{

				DataTable dt=ArraryToDataTable.rConvertArraryToDataTable(paymentTemplateInfo,typeof(PaymentTemplateDetail));

				this.cklstPayment.DataSource=dt.DefaultView;
				this.cklstPayment.DataBind();

			}
		}

		/// <summary>
		/// 获得促销折扣
		/// </summary>
		/// <param name="nDiscountID"></param>
		private void GetDiscountData(int nDiscountID)
		{
			//得到原始数据
			SaleDiscountDB myDB=new SaleDiscountDB();

			SaleDiscountDetail saleDiscountDetail=myDB.GetSaleDiscountInfo(nDiscountID);
			TraceDebug.nWriteLog(0,"营销:促销折扣:界面层","GetSaleDiscount",saleDiscountDetail,typeof(SaleDiscountDetail));

			// A discount that is not found leaves the form as it was.
			if(saleDiscountDetail==null)
			{
				return;
			}

			this.txtnDiscountID.Text=saleDiscountDetail.nDiscountID.ToString();
			this.txtTitle.Text=saleDiscountDetail.sDiscountName;
			// Converts the stored fraction back to a percentage: 0.85 becomes 85, possibly printed
			// with trailing decimal places because decimal keeps its scale.
			decimal lDiscount = saleDiscountDetail.dlDiscount *100 ;
			this.txtDiscount.Text=lDiscount.ToString();
			this.txtStartDate.Text=saleDiscountDetail.dtStartTime.ToShortDateString();
			this.txtEndDate.Text=saleDiscountDetail.dtFinishTime.ToShortDateString();
			this.txtReson.Text=saleDiscountDetail.sReason;
			this.txtRemark.Text=saleDiscountDetail.sRemark;
			
			// Both buttons are cleared first so exactly one ends up checked.
			this.rbUse.Checked = false;
			this.rbNo.Checked = false;

			if(saleDiscountDetail.nInUse==1)
			{
				this.rbUse.Checked = true ;
			}
			else
			{
				this.rbNo.Checked = true ;
			}

			// Item values are parsed as integers and compared with nMarkingActivityID; if none
			// matches, no item is selected.
			this.ddlSalesAct.SelectedIndex=-1;
			for(int i=0;i<this.ddlSalesAct.Items.Count;i++)
			{
				if(int.Parse(this.ddlSalesAct.Items[i].Value)==saleDiscountDetail.nMarkingActivityID)
				{
					this.ddlSalesAct.Items[i].Selected=true;
					break;
				}
			}
		}

		/// <summary>
		/// 获得房间折扣
		/// </summary>
		/// <param name="nDiscountID"></param>
		private void GetDiscountContent_Room(int nDiscountID)
		{
			
			// Room links are this discount's link rows whose entity type is neither 1 (payment
			// template) nor 3 (customer identity), the two types this page writes itself.
			string[] sField={"*"};
			string[] sFieldOper={"nSaleDiscountID","nDiscountEntityTypeID","nDiscountEntityTypeID"};
			string[] sFieldValue={"=" + nDiscountID.ToString(),"<>1","<>3"};

			TraceDebug.nWriteLog(0,"营销:促销折扣:界面层","GetDiscountContent_Room",sField);
			TraceDebug.nWriteLog(0,"营销:促销折扣:界面层","GetDiscountContent_Room",sFieldOper);
			TraceDebug.nWriteLog(0,"营销:促销折扣:界面层","GetDiscountContent_Room",sFieldValue);				

			SaleDiscount2EntityDB myDB=new SaleDiscount2EntityDB();
			SaleDiscount2EntityDetail[] sale2EntityInfo;
			sale2EntityInfo=myDB.GetSaleDiscount2EntityInfo(sField,sFieldOper,sFieldValue);
			TraceDebug.nWriteLog(0,"营销:促销折扣:界面层","GetDiscountContent_Room",sale2EntityInfo,typeof(SaleDiscount2EntityDetail));

			// With no rows, a single new, unfilled detail is bound so the grid still renders a
			// row. ibtDelRoom_Click deletes only when the selected row's first cell is an integer
			// above 0.
			if(sale2EntityInfo==null || sale2EntityInfo.Length<=0)
			{
				sale2EntityInfo=new SaleDiscount2EntityDetail[1];
				SaleDiscount2EntityDetail _sale2EntityInfo=new SaleDiscount2EntityDetail();
				sale2EntityInfo[0]=_sale2EntityInfo;
			}
			
			DataTable dt=ArraryToDataTable.rConvertArraryToDataTable(sale2EntityInfo,typeof(SaleDiscount2EntityDetail));

			//******设置当前显示的页码**********//
			int nCount=dt.Rows.Count;
			int nMax;
			int nPageSize=this.dgdRoom.PageSize;
			if(nCount%nPageSize==0)
			{
				nMax=nCount/nPageSize;
			}
			else
			{
				nMax=(nCount/nPageSize)+1;
			}

			// Applies the same page clamp as GetSaleDiscount. A selected row index past the rows
			// left on this page then falls back to 0; for example, index 5 falls back because 23
			// rows at page size 10 leave 3 rows on page 2.
			if(nMax<=this.dgdRoom.CurrentPageIndex || this.dgdRoom.CurrentPageIndex<0) this.dgdRoom.CurrentPageIndex=0;
			//******设置当前选中行的索引号**********//
			if (dgdRoom.SelectedIndex<0 || dgdRoom.SelectedIndex>=(nCount-dgdRoom.CurrentPageIndex*dgdRoom.PageSize)) this.dgdRoom.SelectedIndex=0;

			this.dgdRoom.DataSource=dt.DefaultView;
			this.dgdRoom.DataBind();
		}


		/// <summary>
		/// 获得客户身份折扣明细
		/// </summary>
		/// <param name="nDiscountID"></param>
		private void GetDiscountContent_Iden(int nDiscountID)
		{
			// The flag strings and checkboxes are reset so they describe only the discount being
			// loaded; the new list is rebuilt at save time.
			txtNewIdenlst.Text = "";
			txtOldIdenlst.Text = "";
			txtIDIdenlst.Text = "";

			for(int i=0; i<cklstIdentity.Items.Count; i++)
				cklstIdentity.Items[i].Selected = false;

			string[] sField={"*"};
			// Identity links are this discount's rows with entity type 3.
			string[] sFieldOper={"nSaleDiscountID","nDiscountEntityTypeID"};
			string[] sFieldValue={"=" + nDiscountID.ToString(),"=3"};	

			TraceDebug.nWriteLog(0,"营销:促销折扣:界面层","GetDiscountContent_Iden",sField);
			TraceDebug.nWriteLog(0,"营销:促销折扣:界面层","GetDiscountContent_Iden",sFieldOper);
			TraceDebug.nWriteLog(0,"营销:促销折扣:界面层","GetDiscountContent_Iden",sFieldValue);					

			SaleDiscount2EntityDB myDB=new SaleDiscount2EntityDB();
			SaleDiscount2EntityDetail[] sale2EntityInfo;
			sale2EntityInfo=myDB.GetSaleDiscount2EntityInfo(sField,sFieldOper,sFieldValue);
			TraceDebug.nWriteLog(0,"营销:促销折扣:界面层","GetDiscountContent_Iden",sale2EntityInfo,typeof(SaleDiscount2EntityDetail));

			// An empty result is replaced by one unfilled detail so the matching loop below has an
			// element to compare.
			if(sale2EntityInfo==null || sale2EntityInfo.Length<=0)
			{
				sale2EntityInfo=new SaleDiscount2EntityDetail[1];
				SaleDiscount2EntityDetail _sale2EntityInfo=new SaleDiscount2EntityDetail();
				sale2EntityInfo[0]=_sale2EntityInfo;
			}

			// For each checkbox in order, a link whose nDiscountEntityID equals the item value
			// checks it and appends 1 and the link's nID; otherwise 0 and 0 are appended. All
			// three strings therefore keep one entry per item. Example: items 4, 7 and 9 with link
			// row 57 for entity 7 give old "0,1,0," and ID "0,57,0,".
			for(int i=0; i<cklstIdentity.Items.Count; i++)
			{
				bool flag = false;

				int j=0;
				for(; j<sale2EntityInfo.Length; j++)
				{
					if(int.Parse(cklstIdentity.Items[i].Value)==sale2EntityInfo[j].nDiscountEntityID)
					{
						cklstIdentity.Items[i].Selected = true;
						txtOldIdenlst.Text += "1,";
						txtIDIdenlst.Text += sale2EntityInfo[j].nID.ToString() + ",";
						flag = true;
						break;
					}
				}

				if(!flag)
				{
					cklstIdentity.Items[i].Selected = false;
					txtOldIdenlst.Text += "0,";
					txtIDIdenlst.Text += "0,";
				}
			}


		}

		/// <summary>
		/// 获得支付方式折扣明细
		/// </summary>
		/// <param name="nDiscountID"></param>
		private void GetDiscountContent_Payment(int nDiscountID)
		{
			txtNewPmtlst.Text = "";
			txtOldPmtlst.Text = "";
			txtIDPmtlst.Text = "";

			for(int i=0; i<cklstPayment.Items.Count; i++)
				cklstPayment.Items[i].Selected = false;

			string[] sField={"*"};
			string[] sFieldOper={"nSaleDiscountID","nDiscountEntityTypeID"};
			// Payment template links are this discount's rows with entity type 1, the type
			// InsRecord_Pmt writes.
			string[] sFieldValue={"=" + nDiscountID.ToString(),"=1"};	

			TraceDebug.nWriteLog(0,"营销:促销折扣:界面层","GetDiscountContent_Payment",sField);
			TraceDebug.nWriteLog(0,"营销:促销折扣:界面层","GetDiscountContent_Payment",sFieldOper);
			TraceDebug.nWriteLog(0,"营销:促销折扣:界面层","GetDiscountContent_Payment",sFieldValue);						

			SaleDiscount2EntityDB myDB=new SaleDiscount2EntityDB();
			SaleDiscount2EntityDetail[] sale2EntityInfo;
			sale2EntityInfo=myDB.GetSaleDiscount2EntityInfo(sField,sFieldOper,sFieldValue);
			TraceDebug.nWriteLog(0,"营销:促销折扣:界面层","GetDiscountContent_Payment",sale2EntityInfo,typeof(SaleDiscount2EntityDetail));

			if(sale2EntityInfo==null || sale2EntityInfo.Length<=0)
			{
				sale2EntityInfo=new SaleDiscount2EntityDetail[1];
				SaleDiscount2EntityDetail _sale2EntityInfo=new SaleDiscount2EntityDetail();
				sale2EntityInfo[0]=_sale2EntityInfo;
			}
			
			// Builds txtOldPmtlst and txtIDPmtlst exactly as the identity version does, with one
			// entry per payment template item.
			for(int i=0; i<cklstPayment.Items.Count; i++)
			{
				bool flag = false;

				int j=0;
				for(; j<sale2EntityInfo.Length; j++)
				{
					if(int.Parse(cklstPayment.Items[i].Value)==sale2EntityInfo[j].nDiscountEntityID)
					{
						cklstPayment.Items[i].Selected = true;
						txtOldPmtlst.Text += "1,";
						txtIDPmtlst.Text += sale2EntityInfo[j].nID.ToString() + ",";
						flag = true;
						break;
					}
				}

				if(!flag)
				{
					cklstPayment.Items[i].Selected = false;
					txtOldPmtlst.Text += "0,";
					txtIDPmtlst.Text += "0,";
				}
			}
		}
				

		/// <summary>
		/// 保存客户身份折扣实体
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void ibtSaveIdenEntity_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Links can only be saved for an existing discount, so a blank or non-integer ID stops
			// here.
			if(!new CheckData().IfStrToInt(this.txtnDiscountID.Text))
			{
				return;
			}

			// Appends to the new list. This relies on GetDiscountContent_Iden having cleared it at
			// the last load, and on the checkbox order being the same as at that load.
			for(int i=0; i<cklstIdentity.Items.Count; i++)
				if(cklstIdentity.Items[i].Selected)
					txtNewIdenlst.Text += "1,";
				else
					txtNewIdenlst.Text += "0,";			

			int nLength = cklstIdentity.Items.Count;
			int[] newlst = ChangeLstToArray(nLength, txtNewIdenlst.Text);
			int[] oldlst = ChangeLstToArray(nLength, txtOldIdenlst.Text);
			int[] idlst = ChangeLstToArray(nLength, txtIDIdenlst.Text);

			// Each item is compared with its loaded state. A newly checked item inserts a link, a
			// newly unchecked item deletes the link row whose nID was recorded, and unchanged
			// items are left alone. Continuing the example, new "1,0,0," inserts entity 4 and
			// deletes row 57.
			for(int i=0; i<nLength; i++)
			{
				if(newlst[i]==1 && oldlst[i]==0)
				{	//新增
					this.InsRecord_Iden(int.Parse(this.cklstIdentity.Items[i].Value), this.cklstIdentity.Items[i].Text);
				}
				else if(newlst[i]==0 && oldlst[i]==1)
				{	//删除
					this.DelRecord_Entity(idlst[i]);
				}
			}

			// Reloading rebuilds the old and ID strings from the database and clears the new one,
			// ready for the next save.
			this.GetDiscountContent_Iden(int.Parse(this.txtnDiscountID.Text));
		}


		/// <summary>
		/// 将标志字替换为数组
		/// </summary>
		/// <param name="nLength"></param>
		/// <param name="sLst"></param>
		/// <returns></returns>
		private int[] ChangeLstToArray(int nLength, string sLst)
		{
			// Parses the first nLength comma-terminated integers of sLst: "1,0,1," with nLength 3
			// gives [1,0,1]. Each pass copies the text before the first comma into a buffer sized
			// to the whole string and parses it. Except on the last pass, it then makes the text
			// after that comma the new remainder. With fewer than nLength entries, IndexOf finds
			// no comma, returns -1, and CopyTo throws.
			TraceDebug.nWriteLog(0,"营销:促销折扣:界面层","ChangeLstToArray",sLst);
			int[] array = new int[nLength];
			string others = sLst;
			int point;
			int nTmp=sLst.Length;

			for(int i=0; i<nLength; i++)
			{
				//存放前面的数
				Char[] firstStrChar = new Char[nTmp];
				//剩余的字符串
				Char[] lastStrChar = new Char[nTmp];
				//真正存放前面的数的地方
				StringBuilder firstString = new StringBuilder();

				//获取第一个标志字的位置
				point = others.IndexOf(",",0);
				//将前面的数存储在firstStrChar
				others.CopyTo(0,firstStrChar,0,point);
				firstString.Append(firstStrChar);
				//将转换后的数添加到数组的下标位置
				array[i] = int.Parse(firstString.ToString());
				
				// The remainder is cut only while more entries are wanted, so whatever follows the
				// last needed comma is never read.
				if(i<(nLength-1))
				{	
					//将剩余的字符放到数组中去
					others.CopyTo(point+1,lastStrChar,0,others.Length-point-1);
					StringBuilder lastString= new StringBuilder();
					lastString.Append(lastStrChar);
					others = lastString.ToString();
				}
			}

			for (int i=0;i<array.Length;i++)
			{
				TraceDebug.nWriteLog(0,"营销:促销折扣:界面层","ChangeLstToArray",array[i].ToString());
			}

			
			return array;
		}

		/// <summary>
		/// 删除次级实体
		/// </summary>
		/// <param name="nID"></param>
		private void DelRecord_Entity(int nID)
		{
			// Deletes one link row by its nID. Only a return of exactly 0 counts as success here;
			// any other value shows the database error alert.
			DiscountMng saleMng = new DiscountMng ();
			OperatorDetail addPerson=GetOperatorDetail();
			TraceDebug.nWriteLog(0,"营销:促销折扣:界面层","DelRecord_Entity",nID.ToString());
			int nRetVal=saleMng.nDeleteSaleDiscount2Entity(nID,addPerson);
			TraceDebug.nWriteLog(0,"营销:促销折扣:界面层","DelRecord_Entity",nRetVal.ToString());

			if(nRetVal!=0)
			{
				string sTmpSript="<script language= javascript>alert('操作数据库错误："+CheckData.nErrorNoToErrorString(nRetVal)+"');</script>";
				Response.Write(sTmpSript);
			}
		}

		/// <summary>
		/// 新增客户身份折扣实体
		/// </summary>
		/// <param name="nID"></param>
		/// <param name="sEntityName"></param>
		private void InsRecord_Iden(int nID, string sEntityName)
		{
			// Builds a type 3 link to the discount in txtnDiscountID, using the checkbox value as
			// entity ID and its text as entity name, and records it under the current user.
			DiscountMng saleMng = new DiscountMng ();
			OperatorDetail addPerson=GetOperatorDetail();
			SaleDiscount2EntityDetail _sale2EntityInfo;
			_sale2EntityInfo = new SaleDiscount2EntityDetail();
			
			_sale2EntityInfo.dtCreateDate = System.DateTime.Today;
			_sale2EntityInfo.nDiscountEntityID = nID;
			_sale2EntityInfo.nDiscountEntityTypeID = 3;
			_sale2EntityInfo.nSaleDiscountID = int.Parse(this.txtnDiscountID.Text);
			_sale2EntityInfo.sDiscountEntityName = sEntityName;
			_sale2EntityInfo.sDiscountEntityTypeName = "客户身份";
			_sale2EntityInfo.nUserID = int.Parse(this.nGetUserID().ToString());
			_sale2EntityInfo.sUserName = this.sGetUserName();
			
			TraceDebug.nWriteLog(0,"营销:促销折扣:界面层","InsRecord_Iden",_sale2EntityInfo,typeof(SaleDiscount2EntityDetail));
			int nRetVal=saleMng.nInsertDiscount2Entity(_sale2EntityInfo,addPerson);
			TraceDebug.nWriteLog(0,"营销:促销折扣:界面层","InsRecord_Iden",nRetVal.ToString());

			// A negative result shows the alert; 0 or more counts as success.
			if(nRetVal<0)
			{
				string sTmpSript="<script language= javascript>alert('操作数据库错误："+CheckData.nErrorNoToErrorString(nRetVal)+"');</script>";
				Response.Write(sTmpSript);
			}
		}

		
		/// <summary>
		/// 保存付款方式实体
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void ibtSavePmtEntity_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Mirrors ibtSaveIdenEntity_Click, using the payment template list and its flag
			// strings.
			if(!new CheckData().IfStrToInt(this.txtnDiscountID.Text))
			{
				return;
			}

			for(int i=0; i<cklstPayment.Items.Count; i++)
				if(cklstPayment.Items[i].Selected)
					txtNewPmtlst.Text += "1,";
				else
					txtNewPmtlst.Text += "0,";	

			int nLength = cklstPayment.Items.Count;
			int[] newlst = ChangeLstToArray(nLength, txtNewPmtlst.Text);
			int[] oldlst = ChangeLstToArray(nLength, txtOldPmtlst.Text);
			int[] idlst = ChangeLstToArray(nLength, txtIDPmtlst.Text);

			for(int i=0; i<nLength; i++)
			{
				if(newlst[i]==1 && oldlst[i]==0)
				{	//新增
					this.InsRecord_Pmt(int.Parse(this.cklstPayment.Items[i].Value), this.cklstPayment.Items[i].Text);
				}
				else if(newlst[i]==0 && oldlst[i]==1)
				{	//删除
					this.DelRecord_Entity(idlst[i]);
				}
			}

			// Reloading rebuilds the payment flag strings from the database so the next save
			// compares against the stored links.
			this.GetDiscountContent_Payment(int.Parse(this.txtnDiscountID.Text));
		}

		/// <summary>
		/// 插入付款方式实体
		/// </summary>
		/// <param name="nID"></param>
		/// <param name="sEntityName"></param>
		private void InsRecord_Pmt(int nID, string sEntityName)
		{
			// Same as InsRecord_Iden, except the link gets entity type 1 and the payment template
			// type name, which is what GetDiscountContent_Payment reads back.
			DiscountMng saleMng = new DiscountMng ();
			OperatorDetail addPerson=GetOperatorDetail();
			SaleDiscount2EntityDetail _sale2EntityInfo;
			_sale2EntityInfo = new SaleDiscount2EntityDetail();
			
			_sale2EntityInfo.dtCreateDate = System.DateTime.Today;
			_sale2EntityInfo.nDiscountEntityID = nID;
			_sale2EntityInfo.nDiscountEntityTypeID = 1;
			_sale2EntityInfo.nSaleDiscountID = int.Parse(this.txtnDiscountID.Text);
			_sale2EntityInfo.sDiscountEntityName = sEntityName;
			_sale2EntityInfo.sDiscountEntityTypeName = "付款模板";
			_sale2EntityInfo.nUserID = int.Parse(this.nGetUserID().ToString());
			_sale2EntityInfo.sUserName = this.sGetUserName();
			
			TraceDebug.nWriteLog(0,"营销:促销折扣:界面层","InsRecord_Pmt",_sale2EntityInfo,typeof(SaleDiscount2EntityDetail));
			int nRetVal=saleMng.nInsertDiscount2Entity(_sale2EntityInfo,addPerson);
			TraceDebug.nWriteLog(0,"营销:促销折扣:界面层","InsRecord_Pmt",nRetVal.ToString());
			
			if(nRetVal<0)
			{
				string sTmpSript="<script language= javascript>alert('操作数据库错误："+CheckData.nErrorNoToErrorString(nRetVal)+"');</script>";
				Response.Write(sTmpSript);
			}
		}

		/// <summary>
		/// 显示房间折扣列表
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void ibtRoom_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Shows only the room panel and gives its button the highlighted image ending in b;
			// the other two buttons get their plain images.
			this.pnlRoom.Visible=true;
			this.pnlIden.Visible=false;
			this.pnlPayment.Visible=false;
			this.ibtRoom.ImageUrl="../Images/Mar-06b.gif";
			this.ibtIdentity.ImageUrl ="../Images/Mar-07.gif";
			this.ibtPayment.ImageUrl ="../Images/Mar-08.gif";
		}

		/// <summary>
		/// 显示客户身份折扣列表
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void ibtIdentity_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Shows only the identity panel and highlights its button the same way.
			this.pnlRoom.Visible=false;
			this.pnlIden.Visible=true;
			this.pnlPayment.Visible=false;
			this.ibtRoom.ImageUrl="../Images/Mar-06.gif";
			this.ibtIdentity.ImageUrl ="../Images/Mar-07b.gif";
			this.ibtPayment.ImageUrl ="../Images/Mar-08.gif";
		}

		/// <summary>
		/// 显示付款方式折扣列表
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void ibtPayment_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Shows only the payment panel and highlights its button the same way.
			this.pnlRoom.Visible=false;
			this.pnlIden.Visible=false;
			this.pnlPayment.Visible=true;
			this.ibtRoom.ImageUrl="../Images/Mar-06.gif";
			this.ibtIdentity.ImageUrl ="../Images/Mar-07.gif";
			this.ibtPayment.ImageUrl ="../Images/Mar-08b.gif";
		}


		/// <summary>
		/// 删除房间折扣明细
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void ibtDelRoom_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Deletes the selected room link only when its first cell is an integer above 0, then
			// reloads the room grid if a discount is loaded.
			if(this.dgdRoom.SelectedItem!=null && new CheckData().IfStrToInt(this.dgdRoom.SelectedItem.Cells[0].Text) && int.Parse(this.dgdRoom.SelectedItem.Cells[0].Text)>0)
			{
				this.DelRecord_Entity(int.Parse(this.dgdRoom.SelectedItem.Cells[0].Text));
			}

			if(!new CheckData().IfStrToInt(this.txtnDiscountID.Text))
			{
				return;
			}
			int nDiscountID=int.Parse(this.txtnDiscountID.Text);
			this.GetDiscountContent_Room(nDiscountID);
		}


		private void ibtAddRoon_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Leaving for the room page needs a percentage that parses as a decimal and a saved
			// discount ID; otherwise nothing happens.
			if(!new CheckData().IfStrToDecimal(this.txtDiscount.Text))
			{
				return;
			}
			// The room page receives the discount as a fraction, for example 85 percent as 0.85,
			// together with the header texts and dates.
			decimal dlDiscount = decimal.Parse(this.txtDiscount.Text) /100;
			if(new CheckData().IfStrToInt(this.txtnDiscountID.Text))
			{
				Response.Redirect("MarketingRoomDiscount.aspx?nSaleDiscountID="+ this.txtnDiscountID.Text +
					"&sSalesDisTitle=" +this.txtTitle.Text +
					"&sSalesDisDiscript="+ this.txtReson.Text+ 
					"&sSalesTimeFm="+ this.txtStartDate.Text+ 
					"&sSalesTimeTo=" +this.txtEndDate.Text +
					"&sSalesDis="+ dlDiscount+
					"&nMarkingActivityID="+ this.txtnDiscountID.Text+
					"&nCompanyID="+ txtnCompanyID.Text+
					"&sPageCode=MarketingGeneralDiscount",true);
			}
		}

		private void dgdRoom_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// Requires txtnDiscountID to hold an integer, since it is parsed without a check.
			this.dgdRoom.CurrentPageIndex = e.NewPageIndex;
			int nDiscountID=int.Parse(this.txtnDiscountID.Text);
			this.GetDiscountContent_Room(nDiscountID);
		}


		private void dgdSalesActDis_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Column 0 of the selected row holds the discount ID; loading it replaces the form and
			// all three link views.
			if(new CheckData().IfStrToInt(this.dgdSalesActDis.SelectedItem.Cells[0].Text))
			{
				int nDiscountID=System.Int32.Parse(this.dgdSalesActDis.SelectedItem.Cells[0].Text);
				this.SetDiscountData(nDiscountID);
			}
		}


		#region 公司和项目选择框变化通知
		private void dgdSalesActDis_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// The new page index is set before GetSaleDiscount so its clamp sees it; the first row
			// of the new page is then loaded into the form.
			this.dgdSalesActDis.CurrentPageIndex = e.NewPageIndex;
			this.GetSaleDiscount(int.Parse(this.txtnProjectID.Text));
		}
		private void ddlCompany_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			try
			{
				// Rebinds projects for the new company, forces the first project, and runs the
				// project handler, which reloads every list and the grid and never reads its null
				// arguments. Any failure is logged and the page keeps what was already bound.
				this.txtnCompanyID.Text=this.ddlCompany.SelectedItem.Value;
				this.ddlProjectBind();

				try
				{
					this.ddlProject.SelectedIndex=0;
					this.txtnProjectID.Text=this.ddlProject.SelectedItem.Value;
				}
				catch
				{}
				
				this.ddlProject_SelectedIndexChanged(null,null);

			}
			catch(Exception ex)
			{
				TraceDebug.nWriteLog(4,"ddlCompany_SelectedIndexChanged","更改公司ID",ex.Message);
			}
		}

		private void ddlProject_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			int nProjectID=0;
			// Parsed outside the try, so a non-numeric project value throws; the reloads below
			// swallow their own failures.
			nProjectID=int.Parse(this.ddlProject.SelectedItem.Value);

			this.txtnProjectID.Text=nProjectID.ToString();
			try
			{
				this.ListAllSalesAct(int.Parse(this.txtnProjectID.Text));
				this.ListAllIdentity(int.Parse(this.txtnProjectID.Text));
				this.ListAllPayment(int.Parse(this.txtnProjectID.Text));
				this.GetSaleDiscount(int.Parse(this.txtnProjectID.Text));
			}
			catch
			{}
		}

		#endregion
	}
}
