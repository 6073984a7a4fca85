/*
 * Lets a user set syzt and czzt for the zs_ss_zykfsz rows whose lb starts with B, one yxsh from
 * zs_bs_yxsh at a time. Page_Load binds drpyx through BindYx, then the grid through BindData,
 * which preselects each row's radio buttons from hidden labels. cmdAdd_Click writes every row
 * back. When Chkyxqy is checked it writes to every yxsh. Otherwise it writes to the selected yxsh
 * and runs p_zykfsz_bs_proc. drpyx changes and cmdRefresh rebind the grid.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Microsoft.Web.UI.WebControls;
using Admissions5.Component; 
using Admissions5.SystemFramework;
namespace Web.SystemManage
{
	public class zykfsz_bs : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.LinkButton cmdRefresh;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.LinkButton cmdAdd;
		protected System.Web.UI.WebControls.DropDownList drpyx;
		protected System.Web.UI.WebControls.CheckBox Chkyxqy;
		protected System.Web.UI.WebControls.DataGrid dgData;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// Binding only on the first load keeps the user's radio choices in ViewState across
			// postbacks, so cmdAdd_Click can read them.
			if (!Page.IsPostBack)
			{
				BindYx();
				BindData();
			}
		}

		private static string SqlText(object value)
		{
			return Convert.ToString(value).Replace("'","''");
		}

		private void BindYx()
		{
		    // zs_bs_yxsh is read without any year filter; an empty session value lists all of it,
		    // and any other value is a LIKE pattern on yxsh.
		    if(Session["Zsgl_LoginUserYx"].ToString()!="")
			{
				this.drpyx.DataSource =new Admissions5.Component.Comm().GetList("select * from zs_bs_yxsh where yxsh like '" + Session["Zsgl_LoginUserYx"].ToString() + "' order by yxsh").Tables[0].DefaultView;  
				this.drpyx.DataTextField="yxmc";
				this.drpyx.DataValueField ="yxsh";
				this.drpyx.DataBind();
			}
			else
			{
				this.drpyx.DataSource =new Admissions5.Component.Comm().GetList("select * from zs_bs_yxsh  order by yxsh").Tables[0].DefaultView;  
				this.drpyx.DataTextField="yxmc";
				this.drpyx.DataValueField ="yxsh";
				this.drpyx.DataBind();
			}
		}

		private void BindData()
		{
			// Rows still come from zs_ss_zykfsz; only the B prefix on lb selects this page's rows.
			string strSql = "select * from zs_ss_zykfsz where yxsh='" + SqlText(this.drpyx.SelectedValue) + "'" ;
			strSql += " and left(lb,1)='B'";
			strSql += "order by lb,xh";

			DataTable dt=new Admissions5.Component.Comm().GetList(strSql).Tables[0];

			dgData.DataSource=dt;
		   
			// A CurrentPageIndex past the last page of the new data makes DataBind throw. The
			// catch clamps it to PageCount - 1 (index 3 with four pages) and binds again.
			try
			{
				dgData.DataBind();
			}
			catch
			{
				dgData.CurrentPageIndex = dgData.PageCount -1;
				dgData.DataBind(); 
			}

			// Each item template must supply the four named controls; a radio item is selected
			// only when its Value equals the label text exactly.
			for(int i=0;i<dgData.Items.Count;i++)
			{
				RadioButtonList rdosyzt=(RadioButtonList)dgData.Items[i].FindControl("rdosyzt");
				Label lblsyzt=(Label)dgData.Items[i].FindControl("lblsyzt");
				for(int k=0;k<rdosyzt.Items.Count;k++)
				{
					if (rdosyzt.Items[k].Value==lblsyzt.Text)
					{
						rdosyzt.Items[k].Selected=true;
					}
				}

				RadioButtonList rdoczzt=(RadioButtonList)dgData.Items[i].FindControl("rdoczzt");
				Label lblczzt=(Label)dgData.Items[i].FindControl("lblczzt");
				for(int k=0;k<rdoczzt.Items.Count;k++)
				{
					if (rdoczzt.Items[k].Value==lblczzt.Text)
					{
						rdoczzt.Items[k].Selected=true;
					}
				}
			}
		}


		#region Web 窗体设计器生成的代码
		/// <summary>
		/// InitializeComponent attaches Page_Load and the control handlers before base.OnInit, so
		/// they are in place before ASP.NET raises Load and the postback events.
		/// </summary>
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器 
		/// 修改此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.drpyx.SelectedIndexChanged += new System.EventHandler(this.drpyx_SelectedIndexChanged);
			this.cmdAdd.Click += new System.EventHandler(this.cmdAdd_Click);
			this.cmdRefresh.Click += new System.EventHandler(this.cmdRefresh_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void cmdAdd_Click(object sender, System.EventArgs e)
		{
			string sql;
			for(int i=0;i<dgData.Items.Count;i++)
			{
				RadioButtonList rdosyzt=(RadioButtonList)dgData.Items[i].FindControl("rdosyzt");
				Label lblxh=(Label)dgData.Items[i].FindControl("lblxh");
				Label lbllb=(Label)dgData.Items[i].FindControl("lbllb");
				Label lblgndm=(Label)dgData.Items[i].FindControl("lblgndm");
				RadioButtonList rdoczzt=(RadioButtonList)dgData.Items[i].FindControl("rdoczzt");
			
				// With Chkyxqy checked, the update omits yxsh, so the same xh, lb and gndm row
				// changes under every yxsh, and p_zykfsz_bs_proc is skipped.
				if (Chkyxqy.Checked)
				{
					sql = "update zs_ss_zykfsz set syzt='" + SqlText(rdosyzt.SelectedValue) + "',czzt='" + SqlText(rdoczzt.SelectedValue) + "' where xh='" + SqlText(lblxh.Text) +"' and lb='" + SqlText(lbllb.Text) + "' and gndm='" + SqlText(lblgndm.Text)+ "'";
					new Admissions5.Component.Comm().ExecuteSql(sql);
				}
				else
				{
					sql = "update zs_ss_zykfsz set syzt='" + SqlText(rdosyzt.SelectedValue) + "',czzt='" + SqlText(rdoczzt.SelectedValue) + "' where xh='" + SqlText(lblxh.Text) +"' and lb='" + SqlText(lbllb.Text) + "' and gndm='" + SqlText(lblgndm.Text)+ "' and yxsh='" + SqlText(this.drpyx.SelectedValue)+ "'";
					new Admissions5.Component.Comm().ExecuteSql(sql);

					// The procedure runs inside the loop, once per row, with the selected yxsh
					// passed as an NVarChar(3) @yxsh.
					SqlParameter[] Paramsout=new SqlParameter[1];
					Paramsout[0]=new SqlParameter("@yxsh",SqlDbType.NVarChar,3);
					Paramsout[0].Value=this.drpyx.SelectedValue;
					new Admissions5.Component.Comm().ExecuteStored("p_zykfsz_bs_proc",Paramsout);
				}
			}
			PageCtrl.ShowMessage(this ,"保存成功！");
		}

		private void drpyx_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			BindData();
		}

		private void cmdRefresh_Click(object sender, System.EventArgs e)
		{
			BindData();
		}

		private void rdos_CheckedChanged(object sender, System.EventArgs e)
		{
			BindData();
		}

		private void rdob_CheckedChanged(object sender, System.EventArgs e)
		{
			BindData();
		}

 
	}
}
