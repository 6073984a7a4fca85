/*
 * Provides a multi-select project picker. DgdBind adds a hidden value column and a visible text
 * column from caller-named fields and checks every row. ibtnSelect shows the panel div1, and
 * btnSure hides it and records the checked rows. GetProjectValue joins those rows into
 * comma-separated value and text strings, storing -1 as the value when all rows are checked.
 * GetValue and GetText return those strings trimmed.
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
	///		UCProject 的摘要说明。
	/// </summary>
	public abstract class UCProject : System.Web.UI.UserControl
	{
		protected System.Web.UI.WebControls.ImageButton ibtnSelect;
		protected System.Web.UI.WebControls.DataGrid dgdProject;
		protected System.Web.UI.WebControls.Button btnSure;
		protected System.Web.UI.WebControls.Button btnCancel;
		protected System.Web.UI.WebControls.TextBox txtValue;
		protected System.Web.UI.WebControls.TextBox txtText;
		protected System.Web.UI.HtmlControls.HtmlGenericControl div1;
		protected System.Web.UI.WebControls.TextBox txtProject;
	
		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if (!this.IsPostBack)
			{
				div1.Visible = false;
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
            this.btnSure.Click += new System.EventHandler(this.btnSure_Click);
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            this.ibtnSelect.Click += new System.Web.UI.ImageClickEventHandler(this.ibtnSelect_Click);
            this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void ibtnSelect_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			div1.Visible=true;
		}

		private void btnSure_Click(object sender, System.EventArgs e)
		{
			// The panel is hidden before the selection is read; hiding it does not change the
			// checkbox states in the grid.
			div1.Visible = false;
			GetProjectValue();
		}

		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			// Cancel only hides the panel, so the stored value and text keep their last confirmed
			// state.
			div1.Visible = false;
		}

        private void GetProjectValue()
        {
            string sValue = "";
            string sText = "";
            // abcd stays true only when no row is unchecked, which includes an empty grid.
            bool abcd = true;
            if (dgdProject.Items.Count > 0)
            {
                System.Web.UI.WebControls.CheckBox chkSelect;
                foreach (DataGridItem Item in dgdProject.Items)
                {
                    chkSelect = (System.Web.UI.WebControls.CheckBox)Item.Cells[0].FindControl("chkData");

                    if (chkSelect.Checked == true)
                    {
                        if (sValue == "")
                        {
                            sValue = Item.Cells[1].Text;
                            sText = Item.Cells[2].Text;
                        }
                        else
                        {
                            // For checked rows with values 3 and 7, the value becomes "3,7" and
                            // the text joins the matching names the same way.
                            sValue += "," + Item.Cells[1].Text;
                            sText += "," + Item.Cells[2].Text;
                        }

                    }
                    else abcd = false;

                }
            }
            // All rows checked stores -1 as the value, but the text still lists every name.
            if (abcd == true)
            {
                txtValue.Text = "-1";
            }
            else
            {
                txtValue.Text = sValue;
            }
            txtText.Text = sText;
        }

        public string GetValue()
        {
            return txtValue.Text.Trim();
        }
        public string GetText()
        {
            return txtText.Text.Trim();
        }
        /// <summary>
        /// col1 feeds the hidden value column at cell 1 and col2 the visible text column at cell 2,
        /// next to the checkbox in cell 0 that GetProjectValue reads.
        /// </summary>
        public void DgdBind(DataTable table,string col1,string col2)
        {
            BoundColumn column1 = new BoundColumn();
            column1.DataField = col1;
            column1.Visible = false;
            dgdProject.Columns.AddAt(1, column1);

            BoundColumn column2 = new BoundColumn();
            column2.DataField = col2;
            column2.Visible = true;
            dgdProject.Columns.AddAt(2, column2);


            dgdProject.DataSource = table;
            dgdProject.DataBind();

            // Every row starts checked, which matches the -1 value set below.
            for (int i = 0; i < dgdProject.Items.Count; i++)
            {
                ((CheckBox)dgdProject.Items[i].Cells[0].FindControl("chkData")).Checked = true;
            }

            // The value stays -1 until btnSure records a selection.
            txtValue.Text = "-1";
            txtText.Text = "";
        }
	}
}
