/*
 * Provides a drop-down style multi-select filter. DgdBind fills a checkbox grid from a table with
 * Name and SelectFlag columns, ibtnSelect opens the panel div11, and btnSure collects the checked
 * rows and passes the value to the host page. GetProjectValue joins checked rows into
 * comma-separated value and text strings. It stores -1 when every row is checked and swaps the
 * button image to show whether a partial selection is active.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using CALDETEC.DataAccess;
using CALDETEC.Common.Data;
using CALDETEC.BusinessRules;
using CALDETEC.Common.Debug;

namespace CALDETEC.Web.UserControl
{
	/// <summary>
	///		UCFilter 的摘要说明。
	/// </summary>
	public abstract class UCFilter : System.Web.UI.UserControl
	{
		public System.Web.UI.WebControls.ImageButton ibtnSelect;
		protected System.Web.UI.WebControls.DataGrid dgdProject;
		public System.Web.UI.WebControls.Button btnSure;
		public System.Web.UI.WebControls.Button btnCancel;
		protected System.Web.UI.WebControls.TextBox txtValue;
		protected System.Web.UI.WebControls.TextBox txtText;
		public System.Web.UI.HtmlControls.HtmlGenericControl div11;
		protected System.Web.UI.HtmlControls.HtmlGenericControl div;
		protected System.Web.UI.WebControls.TextBox txtProject;
	
		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if (!this.IsPostBack)
			{
				div11.Visible = false;
				GetProjectValue();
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
			   
            this.ibtnSelect.Click += new System.Web.UI.ImageClickEventHandler(this.ibtnSelect_Click);
            this.btnSure.Click += new System.EventHandler(this.btnSure_Click);
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		public void GetProjectValue()
		{
			string sValue="";
			string sText = "";
			// abcd stays true only when every row is checked, which includes an empty grid.
			bool abcd=true;
			if (dgdProject.Items.Count>0)
			{
				System.Web.UI.WebControls.CheckBox chkSelect;
				foreach (DataGridItem Item in dgdProject.Items)
				{
					// Cell 0 holds the checkbox, and cells 1 and 2 are the value and text columns
					// that DgdBind inserts. This layout is assumed here.
					chkSelect = (System.Web.UI.WebControls.CheckBox)Item.Cells[0].FindControl("chkData");

					if (chkSelect.Checked==true)
					{
						if (sValue=="")
						{
							sValue = Item.Cells[1].Text;
							sText = Item.Cells[2].Text;
						}
						else
						{
							// Checked rows A and C give "A,C" for both value and text, since both
							// columns bind Name.
							sValue += ","+Item.Cells[1].Text;
							sText += ","+Item.Cells[2].Text;
						}

					}
                    else abcd=false;

				}
			}
			if (abcd)
			{
				// -1 stands for no restriction and goes with the plain down image. A partial
				// selection stores the joined names and shows down1.
				txtValue.Text="-1";
				ibtnSelect.ImageUrl="../../images/down.gif";
			}
			else
			{
				txtValue.Text = sValue;
				ibtnSelect.ImageUrl="../../images/down1.gif";
			}
			txtText.Text = sText;
			div11.Visible = false;
		}

		public string GetValue()
		{
			return txtValue.Text.Trim();
		}
		public string GetText()
		{
			return txtText.Text.Trim();
		}
		public void DgdBind(DataTable table,string stxtName)
		{
			BoundColumn column1 = new BoundColumn();
			column1.DataField = "Name";
			column1.Visible = false;
			// The columns are inserted at positions 1 and 2, behind the checkbox column at index
			// 0.
			dgdProject.Columns.AddAt(1,column1);
	
			BoundColumn column2 = new BoundColumn();
			column2.DataField = "Name";
			column2.Visible = true;
			dgdProject.Columns.AddAt(2,column2);

			DataView dv = new DataView(table);
			dv.Sort = "Name";

			dgdProject.DataSource = table;
			dgdProject.DataBind();

			bool isnull=false;
			try
			{
				// Rows with SelectFlag 1 start checked. If none are flagged, every row is checked;
				// down1 is shown only when some but not all rows are flagged.
				DataRow[] dr = table.Select("SelectFlag=1");
				if (dr.Length==0)
				{
					isnull=true;
					ibtnSelect.ImageUrl="../../images/down.gif";
				}
				else if (dr.Length<table.Rows.Count)
				     ibtnSelect.ImageUrl="../../images/down1.gif";

			}
			catch{}
			
			for (int i = 0; i < dgdProject.Items.Count; i++) 
			{	
				try
				{
					// If reading SelectFlag throws, for example when the column is absent, the
					// catch checks that row anyway.
					if (table.Rows[i]["SelectFlag"].ToString()=="1" || isnull)
						((CheckBox)dgdProject.Items[i].Cells[0].FindControl("chkData")).Checked=true;
				}
				catch
				{
					((CheckBox)dgdProject.Items[i].Cells[0].FindControl("chkData")).Checked=true;
				}
			}

			// Fewer than three rows shrinks the panel height to 60.
			if (dgdProject.Items.Count<3)
				div.Style["Height"]="60";
			// The value stays -1 until the user confirms a selection with btnSure.
			txtValue.Text="-1";
			txtText.Text="";
			txtProject.Text = "-"+stxtName+"-";
		}

		private void btnSure_Click(object sender, System.EventArgs e)
		{
			GetProjectValue();
			RPTPublicMethod rPB = new RPTPublicMethod();
			// The control ID minus its first two characters is passed as the field name, so an ID
			// of "ucArea" passes "Area".
			rPB.UCFieldGetParentMethod(this.Page,this.ID.Remove(0,2),this.txtValue.Text.Trim());
		}

		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			// Sends the browser back two history entries through an inline script written into the
			// response.
			this.Response.Write("<SCRIPT language=javascript>history.go(-2) ;</SCRIPT>");
		}

		private void ibtnSelect_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			div11.Visible=true;

			try
			{
				// Hides a control named MyUCCustomField on the host page. If it is absent, the
				// null reference is logged rather than rethrown.
				this.Page.FindControl("MyUCCustomField").Visible = false;
			}
			catch(System.NullReferenceException exc)
			{
				TraceDebug.nWriteLog(4, "选择下拉按钮", "ibtnSelect_Click", exc.Message);
			}
		}
	}
}
