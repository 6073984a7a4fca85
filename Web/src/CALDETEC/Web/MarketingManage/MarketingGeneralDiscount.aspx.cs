/*
 * Lets a user pick one of a company's projects, browse that project's payment templates in a paged
 * grid, and change the discount of the selected template. Page_Load fills the project list and
 * then the grid, and the selected grid row fills the edit boxes. ibtConfirm_Click reads those
 * boxes back, reloads the template by ID and saves the new discount through the business layer.
 * The hidden text boxes txtnCurProjectID and txtCurTemplateID carry the current project and
 * template across postbacks. Discounts are stored as fractions and shown multiplied by 100.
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
	/// MarketingGeneralDiscount 的摘要说明。
	/// </summary>
	public class MarketingGeneralDiscount : PageBase
	{
		protected System.Web.UI.WebControls.LinkButton lbtGeneralDis;
		protected System.Web.UI.WebControls.LinkButton lbtIdentityDis;
		protected System.Web.UI.WebControls.LinkButton lbtSalesActDis;
		protected System.Web.UI.WebControls.Label lblProject;
		protected System.Web.UI.WebControls.DropDownList ddlProject;
		protected System.Web.UI.WebControls.Label Label4;
		protected System.Web.UI.WebControls.Image imgGeneral;
		protected System.Web.UI.WebControls.Image imgIdentity;
		protected System.Web.UI.WebControls.Image imgSalesAct;
		protected System.Web.UI.WebControls.Label lblPayment;
		protected System.Web.UI.WebControls.Label lblDiscount;
		protected System.Web.UI.WebControls.TextBox txtPayment;
		protected System.Web.UI.WebControls.TextBox txtDiscount;
		/// <summary>
		/// Holds the project ID between postbacks; the page-change handler parses it to rebind the
		/// grid, so it must hold an integer once the grid is shown.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtnCurProjectID;
		protected System.Web.UI.WebControls.DataGrid dgdGeneralDis;
		/// <summary>
		/// Template ID of the row being edited; Confirm saves only when this text parses as an
		/// integer.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtCurTemplateID;
		protected System.Web.UI.WebControls.ImageButton ibtConfirm;
		protected System.Web.UI.WebControls.ImageButton ibtCancel;
		protected System.Web.UI.WebControls.RegularExpressionValidator vnumDiscount;
		protected System.Web.UI.WebControls.ValidationSummary ValidationSummary1;
	
		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if (!Page.IsPostBack)
			{
				// Only the General tab image differs from the other two tab images on this page.
				imgGeneral.ImageUrl = "../Images/tb-jtb.gif"; 
				imgIdentity.ImageUrl = "../Images/tb-jt.gif"; 
				imgSalesAct.ImageUrl = "../Images/tb-jt.gif"; 
				
				int nCompanyID;
				int nProjectID;
				decimal decDiscount;
				
				// A company ID in the query string wins over nGetCompanyID; either way int.Parse
				// throws if the text is not an integer.
				if (Request.Params["nCompanyID"] != null)
				{
					nCompanyID = int.Parse(Request.Params["nCompanyID"].ToString());
				}
				else
				{
					nCompanyID =int.Parse(nGetCompanyID().ToString()) ;
				}

				// Template binding runs only when the company has projects; otherwise the dropdown
				// holds just the placeholder row and the edit boxes stay empty.
				if (ListAllProject(nCompanyID))
				{
					nProjectID = int.Parse(ddlProject.SelectedItem.Value);
					txtnCurProjectID.Text = ddlProject.SelectedItem.Value;
					if (dgdGeneralDisBind(nProjectID) == 0)
					{
						// Cell 0 holds the template ID, cell 2 the text copied to txtPayment and
						// cell 3 the stored discount fraction, e.g. 0.85 is shown as 85.00.
						txtCurTemplateID.Text = dgdGeneralDis.SelectedItem.Cells[0].Text;
						txtPayment.Text = dgdGeneralDis.SelectedItem.Cells[2].Text;
						decDiscount = decimal.Parse(dgdGeneralDis.SelectedItem.Cells[3].Text) * 100;
						txtDiscount.Text = decDiscount.ToString();
					}
				}
			}
		}

		#region Web 窗体设计器生成的代码
		/// <summary>
		/// InitializeComponent attaches the event handlers before base.OnInit runs, and
		/// CALDETEC_PageInit runs after it.
		/// </summary>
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
			this.ddlProject.SelectedIndexChanged += new System.EventHandler(this.ddlProject_SelectedIndexChanged);
			this.dgdGeneralDis.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgdGeneralDis_PageIndexChanged);
			this.dgdGeneralDis.SelectedIndexChanged += new System.EventHandler(this.dgdGeneralDis_SelectedIndexChanged);
			this.ibtConfirm.Click += new System.Web.UI.ImageClickEventHandler(this.ibtConfirm_Click);
			this.ibtCancel.Click += new System.Web.UI.ImageClickEventHandler(this.ibtCancel_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion
		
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
		/// Binds the company's projects into ddlProject and selects the first; returns true only
		/// when at least one project came back.
		/// </summary>
		private bool ListAllProject(int nCompanyID)
		{
			bool ifReturn=false;

			ddlProject.Items.Clear();
			// The second and third arrays line up by position, pairing each column name with its
			// condition text, here nCompanyID = id.
			string[] strFields = new string[2]{"nProjectID","sProjectName"};
			string[] strTables = new string[1]{"nCompanyID"};
			string[] strFilters = new string[1]{" = "+nCompanyID.ToString()};
			TraceDebug.nWriteLog(0,"营销:常规折扣:界面层","ListAllProject",strFields);
			TraceDebug.nWriteLog(0,"营销:常规折扣:界面层","ListAllProject",strTables);
			TraceDebug.nWriteLog(0,"营销:常规折扣:界面层","ListAllProject",strFilters);

			RealtyProjectsDB objPj = new RealtyProjectsDB();
			RealtyProjectsDetail[] objPjDetail = objPj.GetRealtyProjectsInfo(strFields,strTables,strFilters);
			TraceDebug.nWriteLog(0,"营销:常规折扣:界面层","ListAllProject",objPjDetail,typeof(RealtyProjectsDetail));

			DataTable dt = new DataTable(); 
			if (objPjDetail != null && objPjDetail.Length>0)
			{
				dt = ArraryToDataTable.rConvertArraryToDataTable(objPjDetail,typeof(RealtyProjectsDetail));
				ddlProject.DataSource = dt;
				ddlProject.DataBind();
				ddlProject.SelectedIndex = 0;
				ifReturn=true;
			}
			else
			{	
				// With no projects, a single placeholder row with ID 0 is bound so the dropdown is
				// not empty, and the method returns false.
				dt.Columns.Add("nProjectID");
				dt.Columns.Add("sProjectName");
				DataRow newRow = dt.NewRow();
				newRow["nProjectID"] = "0";
				newRow["sProjectName"] = "选择项目";
				dt.Rows.InsertAt(newRow,0); 
				ddlProject.DataSource = dt;
				ddlProject.DataBind();
			}
			return ifReturn;
		}

		/// <summary>
		/// Loads the project's payment templates whose nProductType is 1, repairs the grid's page
		/// and selection indexes, and binds the grid. Returns 0 if any template exists, otherwise
		/// -1; callers read SelectedItem only on 0.
		/// </summary>
		private int dgdGeneralDisBind(int nProjectID)
		{
			int nReturn=-1;
			//获取所有的数据
			string[] strFields = new string[3]{"nTemplateID","sTemplateName","dlDiscount"};
			string[] strTables = new string[2]{"nProjectID","nProductType"};
			string[] strFilters = new string[2]{"="+nProjectID.ToString(),"=1"};
			TraceDebug.nWriteLog(0,"营销:常规折扣:界面层","dgdGeneralDisBind",strFields);
			TraceDebug.nWriteLog(0,"营销:常规折扣:界面层","dgdGeneralDisBind",strTables);
			TraceDebug.nWriteLog(0,"营销:常规折扣:界面层","dgdGeneralDisBind",strFilters);

			PaymentTemplateDB objTeDB = new PaymentTemplateDB();
			PaymentTemplateDetail[] objTeDetail = 
                        objTeDB.GetPaymentTemplateInfo(strFields,strTables,strFilters);
			TraceDebug.nWriteLog(0,"营销:常规折扣:界面层","dgdGeneralDisBind",
                        objTeDetail,typeof(PaymentTemplateDetail));

			DataTable dt = ArraryToDataTable.rConvertArraryToDataTable(
									objTeDetail,typeof(PaymentTemplateDetail));

			//处理可能执行删除记录后数据不能正确推断
			int nRecordCount = dt.Rows.Count;
			int nMaxPage;
			int nPageSize = dgdGeneralDis.PageSize;
			// Page count rounds up: 25 rows with PageSize 10 gives 25 % 10 = 5, so 25 / 10 + 1 = 3
			// pages; with 0 rows it is 0 and the index resets to 0.
			if (nRecordCount % nPageSize == 0)
			{
				nMaxPage = nRecordCount / nPageSize;
			}
			else
			{
				nMaxPage = nRecordCount / nPageSize + 1;
			}
			// Resets a page index that no longer exists, e.g. page 3 after deletions leave only
			// pages 0 to 2, since DataBind fails on an out-of-range page.
			if (nMaxPage<=dgdGeneralDis.CurrentPageIndex ||
  				dgdGeneralDis.CurrentPageIndex <0)		
			{
				dgdGeneralDis.CurrentPageIndex = 0;
			}
			// Rows from the current page onward are nRecordCount - page * PageSize; with 25 rows
			// on page 2 that is 5, so a SelectedIndex of 7 goes back to 0.
			if (dgdGeneralDis.SelectedIndex <0 ||
				dgdGeneralDis.SelectedIndex>=nRecordCount-dgdGeneralDis.CurrentPageIndex*dgdGeneralDis.PageSize)
			{
				dgdGeneralDis.SelectedIndex = 0;
			}
			//处理完毕



			dgdGeneralDis.DataSource = dt;
			dgdGeneralDis.DataBind();
			if (objTeDetail != null && objTeDetail.Length>0)
			{
				nReturn=0;
			}
			return nReturn;
		}

		/// <summary>
		/// Switches the grid to the chosen project, or clears the edit boxes when that project has
		/// no templates, so values from the previous project are not left behind.
		/// </summary>
		private void ddlProject_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			int nProjectID = int.Parse(ddlProject.SelectedItem.Value);
			txtnCurProjectID.Text = ddlProject.SelectedItem.Value;
			if (dgdGeneralDisBind(nProjectID) == 0)
			{
				txtCurTemplateID.Text = dgdGeneralDis.SelectedItem.Cells[0].Text;
				txtPayment.Text = dgdGeneralDis.SelectedItem.Cells[2].Text;
				decimal decDiscount = decimal.Parse(dgdGeneralDis.SelectedItem.Cells[3].Text) * 100;
				txtDiscount.Text = decDiscount.ToString();
			}
			else
			{
				txtCurTemplateID.Text = "";
				txtPayment.Text = "";
				txtDiscount.Text = "";
			}
		}

		private void dgdGeneralDis_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			CheckData objCk = new CheckData();
			// The ID cell must parse as an integer before the row is copied into the edit boxes.
			if (objCk.IfStrToInt(dgdGeneralDis.SelectedItem.Cells[0].Text))//可能发生类型转换错误的情况
			{
				txtCurTemplateID.Text = dgdGeneralDis.SelectedItem.Cells[0].Text;
				txtPayment.Text = dgdGeneralDis.SelectedItem.Cells[2].Text;
				decimal decDiscount = decimal.Parse(dgdGeneralDis.SelectedItem.Cells[3].Text) * 100;
				txtDiscount.Text = decDiscount.ToString();
			}
		}

		/// <summary>
		/// The new page index is set before rebinding so dgdGeneralDisBind can check it against the
		/// page count; the project comes from txtnCurProjectID.
		/// </summary>
		private void dgdGeneralDis_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			dgdGeneralDis.CurrentPageIndex = e.NewPageIndex;
			dgdGeneralDisBind(int.Parse(txtnCurProjectID.Text));
			CheckData objCk = new CheckData();
			if (objCk.IfStrToInt(dgdGeneralDis.SelectedItem.Cells[0].Text))//可能发生类型转换错误的情况
			{
				txtCurTemplateID.Text = dgdGeneralDis.SelectedItem.Cells[0].Text;
				txtPayment.Text = dgdGeneralDis.SelectedItem.Cells[2].Text;
				decimal decDiscount = decimal.Parse(dgdGeneralDis.SelectedItem.Cells[3].Text) * 100;
				txtDiscount.Text = decDiscount.ToString();
			}
		}

		private void ibtConfirm_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Page.IsValid covers the page validators such as vnumDiscount; the template is
			// reloaded by ID so only its discount changes.
			if(Page.IsValid == true && new CheckData().IfStrToInt(txtCurTemplateID.Text))
			{
				int nTemplateID = int.Parse(txtCurTemplateID.Text);
				PaymentTemplateDB objPD= new PaymentTemplateDB();
				PaymentTemplateDetail objPDetail = objPD.GetPaymentTemplateInfo(nTemplateID);

				CheckData objCk = new CheckData();
				// If the discount text is not a decimal the template is saved with its old
				// discount; otherwise 88 becomes 0.88.
				if(objCk.IfStrToDecimal(txtDiscount.Text))
					objPDetail.dlDiscount = decimal.Parse(txtDiscount.Text)/100;

				//设置操作员信息
				OperatorDetail objOperator = GetOperatorDetail();

				PaymentTemplateMng objMng = new PaymentTemplateMng();
				TraceDebug.nWriteLog(0,"营销:常规折扣:界面层","cmdConfirm_Click",
										objPDetail,typeof(ActionProcessesDetail));
				int nUpdate = objMng.nUpdatePaymentTemplate(objPDetail,objOperator);
				TraceDebug.nWriteLog(0,"营销:常规折扣:界面层","cmdConfirm_Click",
										"Return: "+ nUpdate.ToString());
				// A nonzero result is an error code, shown through a script alert written into the
				// response.
				if (nUpdate != 0)//操作数据库失败
				{
					string sErrOper = "<script language= javascript>alert('" +
						"操作数据库错误：" + CheckData.nErrorNoToErrorString(nUpdate) +
						"');</script>";
					Response.Write(sErrOper);
				}else
				{
					// On success only the grid cell is updated, with the stored fraction, without
					// rebinding.
					dgdGeneralDis.SelectedItem.Cells[3].Text = objPDetail.dlDiscount.ToString();
				}
			}
		}

		private void ibtCancel_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			CheckData objCk = new CheckData();
			// The range check guards SelectedItem before it is read; copying the row back into the
			// edit boxes drops unsaved changes.
			if (dgdGeneralDis.SelectedIndex >= 0 && dgdGeneralDis.SelectedIndex < dgdGeneralDis.Items.Count &&
				objCk.IfStrToInt(dgdGeneralDis.SelectedItem.Cells[0].Text))//可能发生类型转换错误的情况
			{
				txtCurTemplateID.Text = dgdGeneralDis.SelectedItem.Cells[0].Text;
				txtPayment.Text = dgdGeneralDis.SelectedItem.Cells[2].Text;
				decimal decDiscount = decimal.Parse(dgdGeneralDis.SelectedItem.Cells[3].Text) * 100;
				txtDiscount.Text = decDiscount.ToString();
			}
		}
	
	}
}
