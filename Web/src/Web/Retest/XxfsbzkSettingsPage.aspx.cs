/*
 * Maintains per-major score thresholds in zs_bs_xxfsbzk for one category (drphxlb) and one
 * discipline group (drpxkml). BindData lists every major in the group with its saved scores in a
 * paged grid, and fills the top text boxes from the group-wide row whose zydm equals the group
 * code. Each save first deletes rows, then rebuilds them as one batch of SQL text. Image1 copies
 * the top values to every listed major, while cmdAdd takes each major's own row boxes. Other
 * buttons run a stored procedure for the category or export its data to a file.
 */
using Admissions5.Component;
using SystemFramework;
using System;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Text;

namespace Web.Retest
{
	public class XxfsbzkSettingsPage :  System.Web.UI.Page
	{
		/// <summary>
		/// Paged grid of majors; the save and delete handlers read cell 6 as the school code and
		/// cell 7 as the major code.
		/// </summary>
		protected System.Web.UI.WebControls.DataGrid dgData;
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
		protected System.Web.UI.WebControls.TextBox TextBox1;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator2;
		protected System.Web.UI.WebControls.ImageButton btnSave;
		protected System.Web.UI.HtmlControls.HtmlInputImage Image4;
		protected System.Web.UI.WebControls.Label FourthLabel;
		protected System.Web.UI.WebControls.TextBox txtdkj;
		protected System.Web.UI.WebControls.Label ThirdLabel;
		protected System.Web.UI.WebControls.Label SecondLabel;
		protected System.Web.UI.WebControls.TextBox txtzfc;
		protected System.Web.UI.WebControls.Label FirstLabel;
		/// <summary>
		/// Category selector; its value filters every query and becomes the hxlb column on insert.
		/// </summary>
		protected System.Web.UI.WebControls.DropDownList drphxlb;
		/// <summary>
		/// Group selector; its value is matched to major-code prefixes and is also stored as the
		/// zydm of the group-wide row.
		/// </summary>
		protected System.Web.UI.WebControls.DropDownList drpxkml;
		/// <summary>
		/// The four top boxes hold the group-wide scores: wgycj, ywk1cj, ywk2cj and zf.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtwgycj;
		protected System.Web.UI.WebControls.TextBox txtywk1cj;
		protected System.Web.UI.WebControls.TextBox txtzf;
		protected System.Web.UI.WebControls.TextBox txtzyms;
		protected System.Web.UI.HtmlControls.HtmlInputImage Image1;
		protected System.Web.UI.WebControls.TextBox txtywk2cj;
		protected System.Web.UI.WebControls.LinkButton cmdAdd;
		protected System.Web.UI.WebControls.LinkButton lnkToExcel;
		protected System.Web.UI.WebControls.CheckBox chksel;
	
		#region Web 窗体设计器生成的代码
		/// <summary>
		/// InitializeComponent attaches the handlers before base.OnInit, so they are in place
		/// before Load and postback events fire.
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
		///		设计器支持所需的方法 - 不要使用代码编辑器修改
		///		此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.drphxlb.SelectedIndexChanged += new System.EventHandler(this.drphxlb_SelectedIndexChanged);
			this.drpxkml.SelectedIndexChanged += new System.EventHandler(this.drpxkml_SelectedIndexChanged);
			this.lnkToExcel.Click += new System.EventHandler(this.lnkToExcel_Click);
			this.cmdAdd.Click += new System.EventHandler(this.cmdAdd_Click);
			this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
			this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
            this.dgData.DeleteCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_DeleteCommand);
			this.Image1.ServerClick += new System.Web.UI.ImageClickEventHandler(this.Image1_ServerClick);
			this.Image4.ServerClick += new System.Web.UI.ImageClickEventHandler(this.Image4_ServerClick);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		/// <summary>
		/// Binding happens only on the first request; on postbacks the controls keep their state,
		/// and each event handler rebinds after it changes data or filters.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			if (!this.IsPostBack)
			{
				this.BindDrop();
				this.BindData();			
			}
		}

		/// <summary>
		/// Escapes text for a quoted SQL literal by doubling apostrophes, so "O'Neil" becomes
		/// "O''Neil"; null becomes an empty string.
		/// </summary>
		private static string SqlValue(string value)
		{
			return value == null ? "" : value.Replace("'", "''");
		}
	
		/// <summary>
		/// 绑定所有下拉列表
		/// </summary>
		private void BindDrop()
		{
            // Only categories 05, 06 and 07 are offered, shown by name and keyed by hxlbdm.
            this.drphxlb.DataSource = new Admissions5.Component.Comm().GetList("select * from dm_hxlb where hxlbdm in('05','06','07')").Tables[0].DefaultView;
			this.drphxlb.DataTextField="hxmc";
			this.drphxlb.DataValueField="hxlbdm";                  
			this.drphxlb.DataBind();    
	  
			// Each item is shown as code plus name, but its value is the bare code, which BindData
			// compares with the first two characters of every major code.
			string sql="select mldm dm,mldm+' '+mlmc mc from xk_ml";
			this.drpxkml.DataSource=new Admissions5.Component.Comm().GetList(sql).Tables[0].DefaultView;
			this.drpxkml.DataTextField="mc";
			this.drpxkml.DataValueField="dm";
			this.drpxkml.DataBind();
                        
		}
	
		/// <summary>
		/// 绑定相应数据
		/// </summary>
		private void BindData()
		{

			string sql="select distinct yxsh,yxmc=(select yxmc from zs_bs_yxsh where yxsh=a.yxsh),a.zydm,a.zydm+a.zymc as zymc,b.zyms,b.wgycj,b.ywk1cj,b.ywk2cj,b.zf";
			sql=sql+" from zs_bs_zydm a,zs_bs_xxfsbzk b ";
			// The *= operator is SQL Server's old left outer join, so a major with no saved row
			// for this category still appears, with empty score columns; the join compares major
			// code plus school number on both sides.
			sql=sql+" where (left(a.zydm,2)='"+SqlValue(this.drpxkml.SelectedValue)+"'and a.zydm+a.yxsh*=b.zydm+b.hxyxsm and b.hxlb='"+SqlValue(this.drphxlb.SelectedValue)+"')";
            sql = sql + " order by yxsh,a.zydm";

			DataView dv;
            dv = new Admissions5.Component.Comm().GetList(sql).Tables[0].DefaultView;

			// The page index comes from the session, defaulting to 0, so it is kept across
			// category or group changes and across saves.
			this.dgData.CurrentPageIndex =int.Parse(Admissions5.SystemFramework.Tools.IsNull(Session["Xxfsbzwh_bspage"], "0").ToString());
			this.dgData.DataSource=dv;
			try
			{
				this.dgData.DataBind();
			}
			catch
			{
				// If the stored index is past the end, for example 5 when the data now fills three
				// pages, binding throws and the grid falls back to PageCount - 1, here 2, and
				// binds again.
				this.dgData.CurrentPageIndex =this.dgData.PageCount-1;
				this.dgData.DataBind();
			}

            // Reads the group-wide row, whose zydm is the group code itself; when there is none,
            // the top boxes are cleared so they do not keep values from a previous selection.
            string wxcjsql = "select wgycj,ywk1cj,ywk2cj,zf from zs_bs_xxfsbzk where zydm='" + SqlValue(this.drpxkml.SelectedValue) + "' and hxlb='" + SqlValue(this.drphxlb.SelectedValue) + "'";
			DataTable dt = new Admissions5.Component.Comm().GetList(wxcjsql).Tables[0];
			
			if (dt.Rows.Count>0)
			{
				this.txtwgycj.Text =dt.Rows[0]["wgycj"].ToString();
				this.txtywk1cj.Text =dt.Rows[0]["ywk1cj"].ToString();
				this.txtywk2cj.Text =dt.Rows[0]["ywk2cj"].ToString();
				this.txtzf.Text =dt.Rows[0]["zf"].ToString();
			}
			else
			{
				this.txtwgycj.Text ="";
				this.txtywk1cj.Text ="";
				this.txtywk2cj.Text ="";
				this.txtzf.Text ="";
			}
			
		}

		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			// Header, footer and pager items have index -1, so only data rows get the hover
			// highlight.
			if(e.Item.ItemIndex>=0)
			{
				e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#C6D7E7';");
				e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");
			}
		}

		private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{									   
			// Saves the new page in the session, where BindData reads it back.
			this.Session["Xxfsbzwh_bspage"]=e.NewPageIndex;
			this.BindData();
		}
		private void drpzy_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			this.BindData();
		}



        /// <summary>
        /// The grid is rebound afterwards, so both the list and the top boxes show the table after
        /// the delete.
        /// </summary>
        private void dgData_DeleteCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
        {
            // Only the current enrolment year's row for this category, the cell-7 major and the
            // cell-6 school is removed.
            string sql = "delete zs_bs_xxfsbzk where nd=(select zsnd from zs_dwxx) and hxlb='" + SqlValue(this.drphxlb.SelectedValue) + "' and zydm='" + SqlValue(e.Item.Cells[7].Text) + "' and hxyxsm='" + SqlValue(e.Item.Cells[6].Text) + "'";
            new Admissions5.Component.Comm().ExecuteSql(sql);
            this.BindData();

        }

		private void drpksfs_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			this.BindData();
		}

		private void Image3_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			this.BindData();
		}

		/// <summary>
		/// Runs zs_bs_proc_fsmnhx with the selected category code and always shows the success
		/// message once the call returns.
		/// </summary>
		private void Image4_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
            SqlParameter[] prams = {
									   new SqlParameter("@tzxlx",SqlDbType.VarChar)
								   };
            prams[0].Value = this.drphxlb.SelectedValue;
            new Admissions5.Component.Comm().ExecuteStored("zs_bs_proc_fsmnhx", prams);		
            Admissions5.SystemFramework.PageCtrl.ShowMessage(this, this.drphxlb.SelectedItem.Text + "划线成功！");		
		}

		private void drphxlb_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			this.BindData();		
		}

		private void drpxkml_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			this.BindData();
		}

		private void Image1_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
            // This removes the group-wide row for this category, whose zydm equals the group code;
            // the loop removes the row of each listed major, and the loop and the final statement
            // then write them all back.
            new Admissions5.Component.Comm().ExecuteSql("delete from zs_bs_xxfsbzk where hxlb='" + SqlValue(this.drphxlb.SelectedValue) + "' and zydm='" + SqlValue(this.drpxkml.SelectedValue) + "'");

			string sql="";

			// dgData.Items holds only the rows of the current grid page, so only those majors are
			// rewritten; majors on other pages keep their rows.
			foreach(DataGridItem  dgItem in this.dgData.Items)
			{
				sql = sql+" delete from zs_bs_xxfsbzk where hxlb='"+SqlValue(this.drphxlb.SelectedValue)+"' and zydm='"+SqlValue(dgItem.Cells[7].Text)+"' and hxyxsm='"+SqlValue(dgItem.Cells[6].Text)+"'";
				sql = sql+" insert into zs_bs_xxfsbzk ";
				sql = sql+" select zsnd=(select zsnd from zs_dwxx),'"+SqlValue(this.drphxlb.SelectedValue)+"','"+SqlValue(dgItem.Cells[7].Text)+"',null,";
				sql = sql+"'"+SqlValue(dgItem.Cells[6].Text)+"','11','"+SqlValue(txtwgycj.Text)+"','"+SqlValue(txtywk1cj.Text)+"','"+SqlValue(txtywk2cj.Text)+"','"+SqlValue(txtzf.Text)+"'";
			}

            // Each major gets the same four top-box values plus the fixed '11'. The inserts give
            // no column list, so the values must follow the table's column order, and the
            // group-wide row stores null as its school number. If the grid is empty, only the
            // group-wide row is written.
            new Admissions5.Component.Comm().ExecuteSql(sql + " insert into zs_bs_xxfsbzk select zsnd=(select zsnd from zs_dwxx),'" + SqlValue(this.drphxlb.SelectedValue) + "','" + SqlValue(this.drpxkml.SelectedValue) + "',null,null,'11','" + SqlValue(txtwgycj.Text) + "','" + SqlValue(txtywk1cj.Text) + "','" + SqlValue(txtywk2cj.Text) + "','" + SqlValue(txtzf.Text) + "'");

			this.BindData();	

			Admissions5.SystemFramework.PageCtrl.ShowMessage(this,"保存成功!");
		}

		private void cmdAdd_Click(object sender, System.EventArgs e)
		{
            // Same flow as Image1_ServerClick, except that each major's scores come from the text
            // boxes inside its own grid row.
            Admissions5.Component.Comm comm = new Admissions5.Component.Comm();
            comm.ExecuteSql("delete from zs_bs_xxfsbzk where hxlb='" + SqlValue(this.drphxlb.SelectedValue) + "' and zydm='" + SqlValue(this.drpxkml.SelectedValue) + "'");
			string sql="";

			foreach(DataGridItem  dgItem in this.dgData.Items)
			{
				// The row boxes are looked up by ID in each item's template; the four top boxes
				// are page fields and are not null on a postback, so every row is written.
				TextBox txtwgycj1=(TextBox)dgItem.FindControl("txtwgycj1");
				TextBox txtywk1cj1=(TextBox)dgItem.FindControl("txtywk1cj1");
				TextBox txtywk2cj1=(TextBox)dgItem.FindControl("txtywk2cj1");
				TextBox txtzf1=(TextBox)dgItem.FindControl("txtzf1");
				if(this.txtwgycj!=null&&this.txtywk1cj!=null&&this.txtywk2cj!=null&&this.txtzf!=null)
				{
					sql = sql+" delete from zs_bs_xxfsbzk where hxlb='"+SqlValue(this.drphxlb.SelectedValue)+"' and zydm='"+SqlValue(dgItem.Cells[7].Text)+"' and hxyxsm='"+SqlValue(dgItem.Cells[6].Text)+"'";
					sql = sql+" insert into zs_bs_xxfsbzk ";
					sql = sql+" select zsnd=(select zsnd from zs_dwxx),'"+SqlValue(this.drphxlb.SelectedValue)+"','"+SqlValue(dgItem.Cells[7].Text)+"',null,";
					sql = sql+"'"+SqlValue(dgItem.Cells[6].Text)+"','11','"+SqlValue(txtwgycj1.Text)+"','"+SqlValue(txtywk1cj1.Text)+"','"+SqlValue(txtywk2cj1.Text)+"','"+SqlValue(txtzf1.Text)+"'";
				}
			}
            // The group-wide row still takes the top boxes, so it can differ from the per-row
            // values.
            comm.ExecuteSql(sql + " insert into zs_bs_xxfsbzk select zsnd=(select zsnd from zs_dwxx),'" + SqlValue(this.drphxlb.SelectedValue) + "','" + SqlValue(this.drpxkml.SelectedValue) + "',null,null,'11','" + SqlValue(txtwgycj.Text) + "','" + SqlValue(txtywk1cj.Text) + "','" + SqlValue(txtywk2cj.Text) + "','" + SqlValue(txtzf.Text) + "'");

			this.BindData();	

			Admissions5.SystemFramework.PageCtrl.ShowMessage(this,"保存成功!");
		}

		#region 打印数据
        /// <summary>
        /// Exports the rows that p_bsfsxdc_proc returns for the selected category.
        /// </summary>
        private void lnkToExcel_Click(object sender, System.EventArgs e)
        {
            string fileN = "mnhxsz";
            System.Data.SqlClient.SqlParameter[] prams = {
											   new System.Data.SqlClient.SqlParameter("@hxlb",System.Data.SqlDbType.VarChar)
										   };
            prams[0].Value = this.drphxlb.SelectedValue;
            Admissions5.Component.Comm comm = new Admissions5.Component.Comm();
            System.Data.DataSet ds = comm.ExecuteStored("p_bsfsxdc_proc", prams);
            // A new 32-digit GUID folder under ../dbf keeps each export apart from the others, as
            // they all use the file name mnhxsz.
            string sSubDir = Guid.NewGuid().ToString("N");
            SystemFramework.DbFileMapDataSet myTable = new DbFileMapDataSet(this.Server.MapPath("../dbf/" + sSubDir + "/"), fileN, DbFileMapDataSet.TableType.Excel);
            string filename = "";
            if (myTable.Convert(ds))
            {
                filename = "../dbf/" + sSubDir + "/" + fileN + ".dbf";
                // The file is opened in a new browser window by a script written into the
                // response, with the path ending in .dbf.
                this.Response.Write("<script language=javascript>window.open('" + filename + "')</script>");
            }
            else
            {
                // When Convert returns false, no file is opened and only the error message is
                // shown.
                Admissions5.SystemFramework.PageCtrl.ShowMessage(this, "导出失败，请联系管理员!");
            }
		}
		#endregion
	}
}
