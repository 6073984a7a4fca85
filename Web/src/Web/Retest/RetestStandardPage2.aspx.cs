/*
 * Maintains the rows of zs_ss_xxfsbzk for the year chosen in SearchNd1 and the chosen hxlb and
 * ksfsm values. The grid lists them and supports edit, insert and delete, with each change written
 * as SQL keyed by nd, hxlb, zydm and ksfsm. The grid page is kept in Session["Xxfsbzwh_sspage"]
 * across binds. A checkbox and two text boxes are shown only when ksfsm is "21", and Image4 sends
 * their values to the zs_ss_proc_fsmnhx procedure. BindDrop must run before BindData, because
 * every query reads the selected values.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using Admissions5.Component;
using Admissions5.SystemFramework;


namespace Web.Retest
{
	/// <summary>
	/// RetestStandardPage2 的摘要说明。
	/// </summary>
	public class RetestStandardPage2 :System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected System.Web.UI.HtmlControls.HtmlInputImage Image3;
		protected System.Web.UI.WebControls.LinkButton cmdRefresh;
		protected System.Web.UI.HtmlControls.HtmlInputImage Image2;
		protected System.Web.UI.WebControls.TextBox txtbszf;
		protected System.Web.UI.WebControls.TextBox txtbsxs;
		protected System.Web.UI.WebControls.TextBox txtmszf;
		protected System.Web.UI.WebControls.TextBox txtmsxs;
		protected System.Web.UI.WebControls.TextBox txtzsfs;
		protected System.Web.UI.WebControls.TextBox txtkyzff;
		protected System.Web.UI.WebControls.TextBox txtkyxss;
		protected System.Web.UI.WebControls.TextBox txtkyzf;
		protected System.Web.UI.WebControls.TextBox txtkyxs;
		protected System.Web.UI.WebControls.TextBox txttlxss;
		protected System.Web.UI.WebControls.TextBox txtbzz;
		protected System.Web.UI.WebControls.TextBox txttlxs;
		protected System.Web.UI.WebControls.TextBox txtbz;
		protected System.Web.UI.WebControls.Button btnGx;
		protected System.Web.UI.WebControls.TextBox txttlzf;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.DropDownList drphxlb;
		protected System.Web.UI.WebControls.DropDownList drpksfs;
		protected System.Web.UI.WebControls.TextBox TextBox1;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator2;
		protected System.Web.UI.WebControls.ImageButton btnSave;
		protected System.Web.UI.HtmlControls.HtmlInputImage Image4;
		protected System.Web.UI.WebControls.Label lbl4;
		protected System.Web.UI.WebControls.TextBox txtdkj;
		protected System.Web.UI.WebControls.Label lbl3;
		protected System.Web.UI.WebControls.Label lbl2;
		protected System.Web.UI.WebControls.TextBox txtzfc;
		protected System.Web.UI.WebControls.Label lbl1;
        protected System.Web.UI.WebControls.CheckBox chksel;
        protected Web.WebControl.SearchNd SearchNd1;



		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if(!Page.IsPostBack)
			{

				// Order matters: BindData builds its filter from the lists that BindDrop fills.
				BindDrop();
				BindData();
			}
		
		}
		/// <summary>
		/// 转义SQL字符串中的单引号
		/// </summary>
		private static string SqlText(string value)
		{
			// Doubles each single quote for use inside quoted SQL literals; null becomes an empty
			// string.
			return value == null ? "" : value.Replace("'", "''");
		}
		/// <summary>
		/// 绑定复试科目和考生方式的下拉列表
		/// </summary>
		private void BindDrop()
		{
            SearchNd1.BindDrop(true);
			//复试科目
			drphxlb.DataSource = new Comm().GetList("select * from dm_hxlb where hxlbdm in('05','06','07')").Tables[0].DefaultView;
			drphxlb.DataTextField ="hxmc";
			drphxlb.DataValueField ="hxlbdm";
			drphxlb.DataBind();
			//考生方式
			drpksfs.DataSource = new Comm().GetList("select * from dm_ksfs").Tables[0].DefaultView;
			drpksfs.DataTextField = "ksfs";
			drpksfs.DataValueField = "ksfsm";
			drpksfs.DataBind();
		}
		/// <summary>
		/// 绑定类别(部分科目)
		/// </summary>
		private void BindData()
		{
			string StrSql="";
			StrSql ="select zydm,zyms,zzcj,wgycj,ywk1cj,ywk2cj,";
			StrSql = StrSql + "zf from zs_ss_xxfsbzk where nd='"+SqlText(SearchNd1.NdValue)+"'";
			StrSql = StrSql + " and hxlb='"+SqlText(drphxlb.SelectedValue)+"'";
			StrSql = StrSql + " and ksfsm='"+SqlText(drpksfs.SelectedValue)+"'";
			if(SearchNd1.NdValue !="")StrSql = StrSql + " and nd='"+SqlText(SearchNd1.NdValue)+"'";
			DataView Dv = new Comm().GetList(StrSql).Tables[0].DefaultView;
			// The page index is restored from the session, or 0 when nothing is stored yet.
			dgData.CurrentPageIndex=int.Parse(Tools.IsNull(Session["Xxfsbzwh_sspage"],"0").ToString());
			dgData.DataSource = Dv;
			try
			{
				dgData.DataBind();
			}
			catch
			{
				// When the stored page no longer exists, for example a stored 3 after a filter
				// leaves 2 pages, the grid falls back to the last page (index 1); the session
				// value is not changed.
				dgData.CurrentPageIndex = dgData.PageCount - 1;
				dgData.DataBind();
			}
			// Runs on every bind so the extra controls always match the current ksfsm.
			VisibleText();
		}

		/// <summary>
		/// 设置模拟复试的可见性
		/// </summary>
		private void VisibleText()
		{
			if(drpksfs.SelectedValue=="21")
			{
				chksel.Visible=true;
				lbl1.Visible=true;
				txtzfc.Visible=true;
				lbl2.Visible=true;
				lbl3.Visible=true;
				txtdkj.Visible=true;
				lbl4.Visible=true;
			}
			else
			{
				chksel.Visible=false;
				lbl1.Visible=false;
				txtzfc.Visible=false;
				lbl2.Visible=false;
				lbl3.Visible=false;
				txtdkj.Visible=false;
				lbl4.Visible=false;
			}

		}
		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			if(e.Item.ItemIndex>=0)
			{
				e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#C6D7E7';");
				e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");
			}
			// The confirm returns false when the user cancels, which stops the delete postback for
			// that row.
			LinkButton mylink=(LinkButton)e.Item.FindControl("LinkButton1"); 
			if (mylink != null) 
			{ 
				mylink.Attributes.Add("onclick","return confirm('确定要删除该记录吗?')"); 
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
			this.drphxlb.SelectedIndexChanged += new System.EventHandler(this.drphxlb_SelectedIndexChanged);
			this.drpksfs.SelectedIndexChanged += new System.EventHandler(this.drpksfs_SelectedIndexChanged);
			this.chksel.CheckedChanged += new System.EventHandler(this.chksel_CheckedChanged);
			this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
			this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
			this.dgData.CancelCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_CancelCommand);
			this.dgData.EditCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_EditCommand);
			this.dgData.UpdateCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_UpdateCommand);
			this.dgData.DeleteCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_DeleteCommand);
			this.Image3.ServerClick += new System.Web.UI.ImageClickEventHandler(this.Image3_ServerClick);
			this.Image4.ServerClick += new System.Web.UI.ImageClickEventHandler(this.Image4_ServerClick);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void dgData_PageIndexChanged(object source, DataGridPageChangedEventArgs e)
		{
			Session["Xxfsbzwh_sspage"]=e.NewPageIndex;
			this.BindData();
		}

		private void drpzy_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			BindData();
		}


		private void dgData_UpdateCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			 TextBox zydm;
			 TextBox zyms;
			 TextBox zzcj;
			 TextBox wgycj;
			 TextBox ywk1cj;
			 TextBox ywk2cj;
			 TextBox zf;
			// Two modes share this handler. With a row in edit mode, the "1"-suffixed edit
			// controls update that row. With no row in edit mode, the unsuffixed controls of the
			// item that raised the command supply a new row.
			if(dgData.EditItemIndex>=0)
			{
				// Leaves when the command did not come from a data row in the current Items list.
				if (e.Item.ItemIndex < 0 || e.Item.ItemIndex >= dgData.Items.Count)
					return;
				zydm=(TextBox)e.Item.FindControl("txtzydm1");
				zyms=(TextBox)e.Item.FindControl("txtzyms1");
				zzcj=(TextBox)e.Item.FindControl("txtzzcj1");
				wgycj=(TextBox)e.Item.FindControl("txtwgycj1");
				ywk1cj=(TextBox)e.Item.FindControl("txtywk1cj1");
				ywk2cj=(TextBox)e.Item.FindControl("txtywk2cj1");
				zf=(TextBox)e.Item.FindControl("txtzf1");
			}
			else
			{
				zydm=(TextBox)e.Item.FindControl("txtzydm");
				zyms=(TextBox)e.Item.FindControl("txtzyms");
				zzcj=(TextBox)e.Item.FindControl("txtzzcj");
				wgycj=(TextBox)e.Item.FindControl("txtwgycj");
				ywk1cj=(TextBox)e.Item.FindControl("txtywk1cj");
				ywk2cj=(TextBox)e.Item.FindControl("txtywk2cj");
				zf=(TextBox)e.Item.FindControl("txtzf");
			}
			//--------------------------
			//执行更新操作数据库语句
			try
			{
				string strsql="";
				if(dgData.EditItemIndex>=0)
				{
					strsql="update zs_ss_xxfsbzk set zyms='"+SqlText(zyms.Text)+"',zzcj='"+SqlText(zzcj.Text)+"',";
					strsql=strsql+"wgycj='"+SqlText(wgycj.Text)+"',ywk1cj='"+SqlText(ywk1cj.Text)+"',";
					strsql=strsql+"ywk2cj='"+SqlText(ywk2cj.Text)+"',zf='"+SqlText(zf.Text)+"'";
					// The row is found by the page's current filters plus the zydm text box, and
					// only the score fields and zyms are changed.
					strsql=strsql+"where nd='"+SqlText(SearchNd1.NdValue)+"' and hxlb='"+SqlText(drphxlb.SelectedValue)+"'";
					strsql=strsql+" and zydm='"+SqlText(zydm.Text)+"' and ksfsm='"+SqlText(drpksfs.SelectedValue)+"'";
				}
				else
				{
					// Counts existing rows with the same four key values; a nonzero count stops
					// the insert and shows a message.
					int tempSum= int.Parse(new Comm().ExecuteScalar("select count(*) from zs_ss_xxfsbzk where nd='"+SqlText(SearchNd1.NdValue)+"' and hxlb='"+SqlText(drphxlb.SelectedValue)+"' and zydm='"+SqlText(zydm.Text)+"' and ksfsm='"+SqlText(drpksfs.SelectedValue)+"'").ToString());
					if(tempSum!=0)
					{
						PageCtrl.ShowMessage(this,"该复试标准已经维护!请确定后提交");
						return;
					}
					// The INSERT has no column list, so its values depend on the table's column
					// order: nd, hxlb, zydm, zyms, ksfsm, zzcj, wgycj, ywk1cj, ywk2cj, zf.
					strsql="Insert zs_ss_xxfsbzk select '"+SqlText(SearchNd1.NdValue)+"','"+SqlText(drphxlb.SelectedValue)+"','"+SqlText(zydm.Text)+"','"+SqlText(zyms.Text)+"','"+SqlText(drpksfs.SelectedValue)+"',";
					strsql=strsql+"'"+SqlText(zzcj.Text)+"','"+SqlText(wgycj.Text)+"','"+SqlText(ywk1cj.Text)+"','"+SqlText(ywk2cj.Text)+"','"+SqlText(zf.Text)+"'";
				}
				new Comm().ExecuteSql(strsql);

			}
			catch (Exception ex)
			{
				// Returns before leaving edit mode, so the row stays editable after a failed
				// write.
				PageCtrl.ShowMessage(this,ex.Message);
				return;
			}
			//----------------------------
			dgData.EditItemIndex = -1;
			BindData();
		}

		private void dgData_EditCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			// Rebinding is needed for the grid to render the chosen row with its edit template.
			dgData.EditItemIndex = e.Item.ItemIndex;

			this.BindData();
		}

		private void dgData_CancelCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			dgData.EditItemIndex = -1;

			this.BindData();
		}

		private void dgData_DeleteCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			// Deletes the row matching lblzydm and the current year, hxlb and ksfsm filters.
			Label zydm=(Label)e.Item.FindControl("lblzydm");
			//取query
			string strSql;	
			strSql="delete zs_ss_xxfsbzk where nd='"+SqlText(SearchNd1.NdValue)+"' and hxlb='"+SqlText(drphxlb.SelectedValue)+"'";
			strSql=strSql+" and zydm='"+SqlText(zydm.Text)+"' and ksfsm='"+SqlText(drpksfs.SelectedValue)+"'";
			new Comm().ExecuteSql(strSql);
			this.BindData();
		}
		private void drphxlb_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			BindData();
		}

		private void drpksfs_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Column 6 (the seventh column) gets a different header for value "27"; the header is
			// set before BindData renders the grid.
			VisibleText();
			if(drpksfs.SelectedValue=="27")//业务课
				dgData.Columns[6].HeaderText="业务课总分";
			else
				dgData.Columns[6].HeaderText="总分";
			BindData();
		}

		private void Image3_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			BindData();
		}

		private void Image4_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			SqlParameter[] prams={             
									 new SqlParameter("@tzxlx",    SqlDbType.NVarChar),	//考试方式标志		
									 new SqlParameter("@jfbj",    SqlDbType.NVarChar),		//部分还是面试			
									 new SqlParameter("@fs_zf",    SqlDbType.NVarChar),		//总分									
									 new SqlParameter("@jf_dkjffs",   SqlDbType.NVarChar)		//等级分										
		
								 };
			prams[0].Value =drphxlb.SelectedValue;
			if(chksel.Checked==true)
				prams[1].Value ="1";
			else
				prams[1].Value ="0";
			prams[2].Value =	txtzfc.Text;
			prams[3].Value =txtdkj.Text;
			new Comm().ExecuteStored("zs_ss_proc_fsmnhx",prams);
			// The success message shows only if ExecuteStored returns without throwing.
			PageCtrl.ShowMessage(this,"保存成功！");

		}



		private void chksel_CheckedChanged(object sender, System.EventArgs e)
		{
			// The two text boxes are editable only while the checkbox is ticked.
			if(chksel.Checked==true)
			{
				txtzfc.Enabled =true;
				txtdkj.Enabled =true;

			}
			else
			{
				txtzfc.Enabled =false;
				txtdkj.Enabled=false;

			}
		}



	}
}
