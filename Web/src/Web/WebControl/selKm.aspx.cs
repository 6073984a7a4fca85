/*
 * Backs a small pop-up page for picking courses into a list. The user moves an item from lstEmp to
 * lstSelEmp with cmdAdd, and removes one from lstSelEmp with cmdDel. After either change, txtempid
 * and txtname are rebuilt from lstSelEmp as comma-terminated lists of the values and the texts.
 * Cancel closes the window on the client side.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace Web.WebControl
{
	/// <summary>
	///		selKm 的摘要说明。
	/// </summary>
	public class selKm : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.ListBox lstEmp;
		protected System.Web.UI.WebControls.ListBox lstSelEmp;
		protected System.Web.UI.WebControls.Button cmdAdd;
		protected System.Web.UI.WebControls.Button cmdDel;
		protected System.Web.UI.WebControls.Label Label3;
		protected System.Web.UI.WebControls.Label Label5;
		protected System.Web.UI.WebControls.Label Label6;
		protected System.Web.UI.WebControls.DropDownList drpPosition;
		protected System.Web.UI.WebControls.LinkButton cmdSeachEmp;
		protected System.Web.UI.WebControls.TextBox txtSeach;
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.TextBox txtempid;
		protected System.Web.UI.WebControls.TextBox txttype;
		protected System.Web.UI.WebControls.TextBox txtname;
		protected System.Web.UI.WebControls.ImageButton cmdCancel;

		#region Funcions
		private void Page_Load(object sender, System.EventArgs e)
		{
			// Cancel closes the pop-up in the browser without a postback.
			cmdCancel.Attributes.Add("onclick","window.close()");
		}

		private void BindEmp()
		{
		}
		#endregion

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
			this.cmdAdd.Click += new System.EventHandler(this.cmdAdd_Click);
			this.cmdDel.Click += new System.EventHandler(this.cmdDel_Click);
			this.drpPosition.SelectedIndexChanged += new System.EventHandler(this.drpPosition_SelectedIndexChanged);
			this.cmdSeachEmp.Click += new System.EventHandler(this.cmdSeachEmp_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		#region 操作
		private void drpPosition_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			BindEmp();
		}

		private void cmdAdd_Click(object sender, System.EventArgs e)
		{
			//如果从lstEmp中选择了支持人
			if(lstEmp.SelectedIndex>-1)
			{
				// A new ListItem is created, so lstSelEmp gets its own entry rather than the item
				// from lstEmp. Picking the same course again adds a second entry.
				ListItem li=new ListItem();
				li.Value=lstEmp.SelectedValue;
				li.Text=lstEmp.SelectedItem.Text;
				this.lstSelEmp.Items.Add(li);
				txtempid.Text="";
				txtname.Text="";
				// Both boxes are rebuilt from scratch each time. Items with values 12 and 15 give
				// "12,15," with a trailing comma.
				for(int i=0;i<lstSelEmp.Items.Count;i++)
				{
					txtempid.Text += lstSelEmp.Items[i].Value + ",";
					txtname.Text += lstSelEmp.Items[i].Text + ",";
				}


			}
			//没有选择任何人提醒
			else
				this.RegisterStartupScript("1","<script language=javascript>alert('请选取课程！')</script>");
		}

		private void cmdDel_Click(object sender, System.EventArgs e)
		{
			// With nothing selected, nothing is removed, but both text boxes are still rebuilt
			// from the current list.
			if(lstSelEmp.SelectedIndex>-1)
				lstSelEmp.Items.RemoveAt(lstSelEmp.SelectedIndex);
			txtempid.Text="";
			txtname.Text="";
			for(int i=0;i<lstSelEmp.Items.Count;i++)
			{
				txtempid.Text += lstSelEmp.Items[i].Value + ",";
				txtname.Text += lstSelEmp.Items[i].Text + ",";
			}
		}

		private void cmdSeachEmp_Click(object sender, System.EventArgs e)
		{
			
		}

		#endregion
	}
}
