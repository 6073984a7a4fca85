/*
 * A toolbar user control with five image buttons (insert, update, delete, save, cancel) and a
 * status label. It switches between a browse layout, where insert, update and delete show, and an
 * editing layout, where only save and cancel show. The insert and update click handlers enter the
 * editing layout; save, delete and cancel return to browse through ibtListRefresh. Host pages can
 * call the public ibtList methods to force other button combinations, and one of the two
 * ChangeImgUrl methods to pick an image set and table background.
 */
namespace CALDETEC.Web.Include
{
	using System;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;

	/// <summary>
	///		UCButtonList 的摘要说明。
	/// </summary>
	public abstract class UCButtonList : System.Web.UI.UserControl
	{
		protected System.Web.UI.WebControls.Label lblStatus;
		protected System.Web.UI.HtmlControls.HtmlTable tblButton;
		/// <summary>
		/// The buttons are public, so a host page can attach its own Click handlers or change the
		/// buttons directly, alongside the handlers wired in InitializeComponent.
		/// </summary>
		public System.Web.UI.WebControls.ImageButton ibtSave;
		public System.Web.UI.WebControls.ImageButton ibtInsert;
		public System.Web.UI.WebControls.ImageButton ibtUpdate;
		public System.Web.UI.WebControls.ImageButton ibtDelete;
		public System.Web.UI.WebControls.ImageButton ibtCancel;

		private void Page_Load(object sender, System.EventArgs e)
		{

			// 在此处放置用于初始化页面的用户代码
			
			
			if (this.IsPostBack==false)
			{
				// This is set only on the first request, and only when no OnClick was already
				// supplied. Attributes live in view state, so the prompt survives postbacks. If
				// confirm returns false, the postback is cancelled and ibtDelete_Click does not
				// run.
				if (ibtDelete.Attributes["OnClick"]==null)
				{
					ibtDelete.Attributes["OnClick"]="javascript:return confirm('确认删除？')";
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
			base.OnInit(e);
		}
		
		/// <summary>
		///		设计器支持所需的方法 - 不要使用代码编辑器修改
		///		此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
			this.ibtInsert.Click +=new System.Web.UI.ImageClickEventHandler(this.ibtInsert_Click);
			this.ibtUpdate.Click +=new System.Web.UI.ImageClickEventHandler(this.ibtUpdate_Click);
			this.ibtDelete.Click +=new System.Web.UI.ImageClickEventHandler(this.ibtDelete_Click);
			this.ibtSave.Click +=new System.Web.UI.ImageClickEventHandler(this.ibtSave_Click);
			this.ibtCancel.Click +=new System.Web.UI.ImageClickEventHandler(this.ibtCancel_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		/// <summary>
		/// Hiding the three action buttons means the user can only leave this layout through save
		/// or cancel.
		/// </summary>
		private void ibtInsert_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			ibtInsert.Visible=false;
			ibtUpdate.Visible=false;
			ibtDelete.Visible=false;
			ibtSave.Visible=true;
			ibtCancel.Visible=true;
			lblStatus.Text="正在新增……";
		}

		/// <summary>
		/// This is the same layout as insert; only the status text differs. It matches what
		/// ibtListSaveAndCancel sets.
		/// </summary>
		private void ibtUpdate_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			ibtInsert.Visible=false;
			ibtUpdate.Visible=false;
			ibtDelete.Visible=false;
			ibtSave.Visible=true;
			ibtCancel.Visible=true;
			lblStatus.Text="正在修改……";
		}

		/// <summary>
		/// The control does no saving itself; it only restores the browse layout. A host page can
		/// add its own Click handler on the public ibtSave.
		/// </summary>
		private void ibtSave_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			this.ibtListRefresh();
		}

		private void ibtDelete_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			this.ibtListRefresh();
		}

		private void ibtCancel_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			this.ibtListRefresh();
		}

		/// <summary>
		/// Browse layout: the inverse of the editing layout, with the status label cleared. It is
		/// public so host pages can reset the toolbar after their own processing.
		/// </summary>
		public void ibtListRefresh()
		{
			ibtInsert.Visible=true;
			ibtUpdate.Visible=true;
			ibtDelete.Visible=true;
			ibtSave.Visible=false;
			ibtCancel.Visible=false;
			lblStatus.Text="";
		}
		
		/// <summary>
		/// This gives the same result as clicking update, but a host page can apply it without that
		/// button's postback.
		/// </summary>
		public void ibtListSaveAndCancel()
		{
			ibtInsert.Visible=false;
			ibtUpdate.Visible=false;
			ibtDelete.Visible=false;
			ibtSave.Visible=true;
			ibtCancel.Visible=true;
			lblStatus.Text="正在修改……";
		}
		/// <summary>
		/// Only update and cancel are shown. Unlike the editing layouts, the status text is
		/// cleared.
		/// </summary>
		public void ibtListUpdateAndCancel()
		{
			ibtInsert.Visible=false;
			ibtUpdate.Visible=true;
			ibtDelete.Visible=false;
			ibtSave.Visible=false;
			ibtCancel.Visible=true;
			lblStatus.Text="";
		}		
		/// <summary>
		/// Only update is shown; there is no way back to insert or delete from this toolbar until
		/// another method is called.
		/// </summary>
		public void ibtListUpdate()
		{
			ibtInsert.Visible=false;
			ibtUpdate.Visible=true;
			ibtDelete.Visible=false;
			ibtSave.Visible=false;
			ibtCancel.Visible=false;
			lblStatus.Text="";
		}
		/// <summary>
		/// Only insert is shown.
		/// </summary>
		public void ibtListInsert()
		{
			ibtInsert.Visible=true;
			ibtUpdate.Visible=false;
			ibtDelete.Visible=false;
			ibtSave.Visible=false;
			ibtCancel.Visible=false;
			lblStatus.Text="";
		}
		public void ibtListInsertAndDelete()
		{
			ibtInsert.Visible=true;
			ibtUpdate.Visible=false;
			ibtDelete.Visible=true;
			ibtSave.Visible=false;
			ibtCancel.Visible=false;
			lblStatus.Text="";
		}
		public void ibtListUpdateAndDelete()
		{
			ibtInsert.Visible=false;
			ibtUpdate.Visible=true;
			ibtDelete.Visible=true;
			ibtSave.Visible=false;
			ibtCancel.Visible=false;
			lblStatus.Text="";
		}


		/// <summary>
		/// The string is assigned as-is to the table's background color. ChangeImgUrlWithBackColor
		/// passes an empty string here.
		/// </summary>
		public void ShowBackColor(string sColor)
		{
			tblButton.BgColor=sColor;
		}

		/// <summary>
		/// This selects the image set whose names end in 1, on a colored table. Paths are RootPath
		/// plus a fixed file name; if the RootPath setting is absent, the null concatenates as
		/// empty, giving /Images/an-new1.gif.
		/// </summary>
		public void ChangeImgUrl()
		{
			ShowBackColor("#3c7486");
			string sRootPath=System.Configuration.ConfigurationSettings.AppSettings["RootPath"];
			//增加按钮代码放在此处
			ibtInsert.ImageUrl = sRootPath +"/Images/an-new1.gif";
			ibtUpdate.ImageUrl = sRootPath +"/Images/an-amend1.gif";
			ibtDelete.ImageUrl = sRootPath +"/Images/an-delete1.gif";
			ibtSave.ImageUrl = sRootPath +"/Images/an-Save1.gif";
			ibtCancel.ImageUrl = sRootPath +"/Images/an-abandon1.gif";
			//客户信息，按钮控制
			try
			{

				// The customer is looked up only when the request carries nCustomerID and the
				// session's nSystemRole is "1". When that customer's nDevelopTypeID is 4, only
				// update and delete are hidden.
				if (this.Request.Params["nCustomerID"]!=null)
				{					
					if(this.Session["nSystemRole"].ToString()=="1")
					{					
					
						int nCustomerID=int.Parse(this.Request.Params["nCustomerID"].ToString());						
						CALDETEC.DataAccess.CustomersDB objCustomersDB=new CALDETEC.DataAccess.CustomersDB();
						CALDETEC.Common.Data.CustomersDetail myCustomers=objCustomersDB.GetCustomersInfo(nCustomerID);						
				
						//只启用“新增”，其他都隐藏
						if (myCustomers.nDevelopTypeID==4)
						{
							ibtUpdate.Visible=false;
							ibtDelete.Visible=false;
						}
					}
				}


			}
			catch (Exception exp)
			{
				// Any exception above is logged here, such as a missing session key, a non-numeric
				// ID or a null customer. The images and color set earlier stay in place, and
				// update and delete keep their prior visibility.
				CALDETEC.Common.Debug.TraceDebug.nWriteLog(4,
					"UCButtonList:ChangeImgUrl",
					"签约客户不允许业务员修改客户信息",
					exp.Message);
			}
		}
		/// <summary>
		/// This is the counterpart of ChangeImgUrl: it uses the image set without the suffix and an
		/// empty background, with no customer check.
		/// </summary>
		public void ChangeImgUrlWithBackColor()
		{
			ShowBackColor("");
			string sRootPath=System.Configuration.ConfigurationSettings.AppSettings["RootPath"];
			ibtInsert.ImageUrl = sRootPath +"/Images/an-new.gif";
			ibtUpdate.ImageUrl = sRootPath +"/Images/an-amend.gif";
			ibtDelete.ImageUrl = sRootPath +"/Images/an-delete.gif";
			ibtSave.ImageUrl = sRootPath +"/Images/an-Save.gif";
			ibtCancel.ImageUrl = sRootPath +"/Images/an-abandon.gif";
		}
	}
}
