/*
 * Lets a user view and edit the reference-book text (cksm) of exam subjects and retest subjects
 * for the current admissions year, then save, submit, print or export it to Excel. Page_Load fills
 * the year and department lists, checks whether the function is open for the user's department,
 * and binds the grid through BindData. BindData also stores the query result in session and reads
 * the grid's sort and page state from session. Save writes each row's text back in one SQL batch.
 * Submit marks rows as submitted, which locks them. Print passes the stored DataSet and a title
 * through session to cksmwh_ss_print.aspx.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Text;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Microsoft.Web.UI.WebControls;
using Admissions5.SystemFramework;
using Admissions5.Component;

namespace Web.Admissions2
{
	/// <summary>
	/// 考试科目参考书目维护。
	/// </summary>
	public class ReferenceBookPage2 : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.DropDownList YearList;
		protected System.Web.UI.WebControls.DropDownList DepartmentList;
		protected System.Web.UI.WebControls.DropDownList MajorList;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected System.Web.UI.WebControls.LinkButton btnSave;
		protected System.Web.UI.WebControls.LinkButton SubmitButton;
		protected System.Web.UI.WebControls.LinkButton cmdPint;
		protected System.Web.UI.WebControls.LinkButton lnkToExcel;
		protected System.Web.UI.HtmlControls.HtmlInputImage Image3;
	
		/// <summary>
		/// Runs only on the first request. The order matters: BindYx filters departments by
		/// YearList.SelectedValue, and Gnkfsz and BindData read DepartmentList.SelectedValue, so
		/// both lists must be bound first.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			if(!Page.IsPostBack)
			{
				BindDrop();
				Gnkfsz();//功能开放设置
				BindData();
			}
		}

		private void BindDrop()
		{
			BindNd();
			BindYx();
		}

		private void BindNd()
		{
            // UNION merges years from zs_sbm and zs_dwxx and drops duplicates. Sorting newest
            // first makes the latest year the first item, which is the default selection.
            DataSet myds = new Admissions5.Component.Comm().GetList("select distinct nd from zs_sbm union select zsnd from zs_dwxx order by nd desc");
			YearList.DataSource = myds.Tables[0].DefaultView;
			YearList.DataTextField = "nd";
			YearList.DataValueField="nd";
			YearList.DataBind();
		}

		/// <summary>
		/// A user tied to a department (non-empty Zsgl_LoginUserYx) sees only that department, with
		/// no blank option, so it is preselected. Any other user gets every department of the
		/// selected year plus a blank first item.
		/// </summary>
		private void BindYx()
		{
			//绑定二级学院列表
			if (Session["Zsgl_LoginUserYx"].ToString() != "")
			{
                // LIKE is given the session value with no added wildcard, so it acts as an
                // equality match unless the value itself holds % or _.
                DepartmentList.DataSource = new Admissions5.Component.Comm().GetList("select * from zs_ss_yxsh where yxsh like '" + SqlText(Session["Zsgl_LoginUserYx"].ToString()) + "' and nd='" + SqlText(YearList.SelectedValue) + "' order by yxsh").Tables[0].DefaultView;
				DepartmentList.DataTextField = "yxmc";
				DepartmentList.DataValueField = "yxsh";
				DepartmentList.DataBind();
			}
			else
			{
                DepartmentList.DataSource = new Admissions5.Component.Comm().GetList("select * from zs_ss_yxsh where nd='" + SqlText(YearList.SelectedValue) + "' order by yxsh").Tables[0].DefaultView;
				DepartmentList.DataTextField = "yxmc";
				DepartmentList.DataValueField = "yxsh";
				DepartmentList.DataBind();
			}

			// The blank item has value "", which BindData and the export read as "no department
			// filter".
			if (Session["Zsgl_LoginUserYx"].ToString() == "")
				DepartmentList.Items.Insert(0, new ListItem("--请选择--",""));
		}

        /// <summary>
        /// 功能开放设置
        /// </summary>
        private void Gnkfsz()
        {
            // Runs only for department-bound users. syzt "0" on the S1cksmwh row shows a message
            // and writes a history.back() script, but execution continues and the grid is still
            // bound.
            if (Session["Zsgl_LoginUserYx"].ToString() != "")
            {
                DataTable myks1 = new Admissions5.Component.Comm().GetList("select syzt,czzt from zs_ss_zykfsz where lb+gndm='S1cksmwh' and yxsh='" + SqlText(Session["Zsgl_LoginUserYx"].ToString()) + "'").Tables[0];
                if (myks1.Rows.Count > 0 && myks1.Rows[0]["syzt"].ToString() == "0")
                {
                    PageCtrl.ShowMessage1(this, "该功能已关闭,请与招生办联系！");
                    Response.Write("<script language=javascript>history.back();</script>");
                }

                // Counts the submitted subject mappings (tjbj='1') for the selected department.
                // Zero means subject collection has not been submitted yet, so the user is
                // prompted to submit it.
                int kmsh = int.Parse(new Admissions5.Component.Comm().ExecuteScalar("select count(zyyjfxid) from zsml_ss_kmdzb where yxsh='" + SqlText(DepartmentList.SelectedValue) + "' and tjbj='1'").ToString());
                if (kmsh == 0)
                    PageCtrl.ShowMessage(this, "请提交院系的科目采集信息!");
            }

        }

		/// <summary>
		/// 科目参考书目信息绑定
		/// </summary>
		private void BindData()
		{
            // Builds one UNION query: exam subjects (px 1) first, then retest subjects (px 2),
            // both for the year in zs_dwxx.zsnd. The year comes from there, not from YearList, so
            // changing the year list does not change the rows.
            string CommandText = "";
            // isnull maps a missing xzbj to "0" and exposes it as tjbj, which dgData_ItemDataBound
            // reads to lock submitted rows. Convert caps cksm at 800 characters.
            CommandText += "select kskmdm,kskmmc,Convert(varchar(800),cksm) cksm,isnull(xzbj,'0') as tjbj,dydm,1 px from zs_ss_kskm where nd=(select zsnd from zs_dwxx)";
            
            // The department filter is added only when a department is chosen. An empty selection
            // lists every department's subjects.
            if (DepartmentList.SelectedValue != "")
                CommandText = CommandText + " and mtyx='" + SqlText(DepartmentList.SelectedValue) + "'";

            CommandText += "and kskmdm in(select kskmdm from zsml_ss_kmdzb where tjbj='1')";

            CommandText += " union ";
            // Retest subjects are aliased to the exam-subject column names so the two halves line
            // up. dydm is fixed at "5".
            CommandText += " select fskmdm as kskmdm,fskmmc as kskmmc,Convert(varchar(800),cksm) cksm,isnull(xzbj,'0') as tjbj,'5' as dydm,2 px from zs_ss_jcfskm where nd=(select zsnd from zs_dwxx)";
            
            if (DepartmentList.SelectedValue != "")
                CommandText = CommandText + " and mtyx='" + SqlText(DepartmentList.SelectedValue) + "'";

            CommandText +=  " and fskmdm in(select kskmdm from zsml_ss_kmdzb where tjbj='1')";
            // px keeps all exam subjects ahead of retest subjects. Within each group, rows sort by
            // dydm and then by code.
            CommandText += " order by px,dydm,kskmdm";

            DataSet ds = new Admissions5.Component.Comm().GetList(CommandText);
			// Read by the print page. cmdPint_Click calls BindData just before opening it, so the
			// stored set matches the current filter.
			Session["cksmwh_ss_Set"] = ds;

			// An empty sort string leaves the query's order.
			ds.Tables[0].DefaultView.Sort = Tools.IsNull(Session["Sortcksmwh_ss"], "").ToString();
			// Session holds a 1-based page number. A missing value defaults to "1", giving index
			// 0; a stored 3 gives index 2.
			dgData.CurrentPageIndex = int.Parse(Tools.IsNull(Session["Pagecksmwh_ss"], "1").ToString()) - 1;
			dgData.DataSource = ds.Tables[0].DefaultView;
			try
			{
				dgData.DataBind();
			}
			catch
			{
				// If the stored page is past the end, for example after a filter leaves fewer
				// rows, DataBind throws. The grid then retries on the last page that PageCount
				// reports.
				dgData.CurrentPageIndex = dgData.PageCount - 1;
				dgData.DataBind();
			}
		}

        /// <summary>
        /// Null becomes "". Each single quote is doubled so the value stays inside a SQL string
        /// literal: a'b becomes a''b.
        /// </summary>
        private static string SqlText(string value)
        {
            return value == null ? "" : value.Replace("'", "''");
        }

		#region Web 窗体设计器生成的代码
		/// <summary>
		/// Handlers are attached before base.OnInit, so Page_Load is registered before the Load
		/// event fires.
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
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
            this.Image3.ServerClick += new System.Web.UI.ImageClickEventHandler(this.Image3_ServerClick);
            this.YearList.SelectedIndexChanged += new System.EventHandler(this.YearList_SelectedIndexChanged);
            this.DepartmentList.SelectedIndexChanged += new System.EventHandler(this.DepartmentList_SelectedIndexChanged);
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            this.SubmitButton.Click += new System.EventHandler(this.SubmitButton_Click);
            this.cmdPint.Click += new System.EventHandler(this.cmdPint_Click);
            this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
            this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
            this.dgData.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.dgData_SortCommand);
            this.dgData.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemDataBound);
            this.lnkToExcel.Click += new System.EventHandler(this.lnkToExcel_Click);
            this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		#region 换页
		/// <summary>
		/// Stored 1-based because BindData subtracts one.
		/// </summary>
		private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			Session["Pagecksmwh_ss"] = e.NewPageIndex + 1;
			BindData();
		}
		#endregion
		
		/// <summary>
		/// 刷新
		/// </summary>
		private void cmdRefresh_Click(object sender, System.EventArgs e)
		{
			// Redirects to the page's own path, starting a fresh non-postback load.
			Response.Write( "<script>location.href='" + Request.CurrentExecutionFilePath + "'</script>");
		}

		private void Image3_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			BindData();
		}

		private void DepartmentList_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			BindData();
		}

		/// <summary>
		/// The page index is stored as received, and BindData subtracts one from it.
		/// </summary>
		private void pager_PageChanged(object src, Wuqi.Webdiyer.PageChangedEventArgs e)
		{
			Session["Pagecksmwh_ss"] = e.NewPageIndex;
			BindData();
		}

		/// <summary>
		/// First strips the arrow images from every header. Clicking the same expression as the
		/// stored one sorts descending with a down arrow; any other click sorts ascending with an
		/// up arrow. Trace: kskmdm gives "kskmdm"; clicking it again gives "kskmdm desc"; a third
		/// click no longer equals "kskmdm desc", so it goes back to ascending.
		/// </summary>
		private void dgData_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
		{
			for (int i = 0; i < dgData.Columns.Count; i++)
				dgData.Columns[i].HeaderText = dgData.Columns[i].HeaderText.Replace("<img src='../images/down_arrow.gif' border=0>","").Replace("<img src='../images/up_arrow.gif' border=0>","");

			if (Tools.IsNull(Session["Sortcksmwh_ss"], "").ToString() == e.SortExpression)
			{
				Session["Sortcksmwh_ss"] = Session["Sortcksmwh_ss"] + " desc";
				for (int i = 0; i < dgData.Columns.Count; i++)
					if (dgData.Columns[i].SortExpression == e.SortExpression)
					{
						dgData.Columns[i].HeaderText = dgData.Columns[i].HeaderText + "<img src='../images/down_arrow.gif' border=0>";
						break;
					}
			}
			else
			{
				Session["Sortcksmwh_ss"] = e.SortExpression;
				for (int i = 0; i < dgData.Columns.Count; i++)
					if (dgData.Columns[i].SortExpression == e.SortExpression)
					{
						dgData.Columns[i].HeaderText = dgData.Columns[i].HeaderText + "<img src='../images/up_arrow.gif' border=0>";
						break;
					}
			}
			BindData();
		}

		/// <summary>
		/// Only the department list is rebuilt. The grid is not rebound.
		/// </summary>
		private void YearList_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			BindYx();
		}

		private void rdo3_CheckedChanged(object sender, System.EventArgs e)
		{
			BindData();
		}

		private void rdo4_CheckedChanged(object sender, System.EventArgs e)
		{
			BindData();
		}

        /// <summary>
        /// Cell 0 holds the subject code. If zs_ss_kskm has that code for any year, the update goes
        /// to zs_ss_kskm; otherwise it goes to zs_ss_jcfskm. The updates are joined into one batch
        /// and run by a single ExecuteSql call after the loop.
        /// </summary>
        private void btnSave_Click(object sender, System.EventArgs e)
        {
            string strsql = "";
            foreach (DataGridItem dr in dgData.Items)
            {
                string kmdm = dr.Cells[0].Text;
                int knd = 0;
                TextBox txtcksm = ((TextBox)dr.FindControl("txtcksm"));
                knd = int.Parse(new Admissions5.Component.Comm().ExecuteScalar("select count(kskmdm) from zs_ss_kskm where kskmdm='" + SqlText(kmdm) + "'").ToString());

                // Rows without the txtcksm box are skipped.
                if (txtcksm != null)
                {
                    if (knd != 0)
                        strsql = strsql + "Update zs_ss_kskm set cksm='" + SqlText(txtcksm.Text) + "' where kskmdm='" + SqlText(dr.Cells[0].Text) + "' and nd=(select zsnd from zs_dwxx) ";
                    else
                        strsql = strsql + "Update zs_ss_jcfskm set cksm='" + SqlText(txtcksm.Text) + "' where fskmdm='" + SqlText(dr.Cells[0].Text) + "' and nd=(select zsnd from zs_dwxx) ";
                }
            }
            new Admissions5.Component.Comm().ExecuteSql(strsql);
            PageCtrl.ShowMessage(this, "保存成功!");
        }

		private void rdocskm_CheckedChanged(object sender, System.EventArgs e)
		{
			BindData();
		}

        private void RadioButton2_CheckedChanged(object sender, System.EventArgs e)
        {
            BindData();
        }

        /// <summary>
        /// Any empty reference text stops the whole submit before any SQL runs, because the batch
        /// executes only after the loop ends. Each accepted row gets xzbj='1', which BindData then
        /// shows as tjbj "1".
        /// </summary>
        private void SubmitButton_Click(object sender, System.EventArgs e)
        {
            string strsql = "";
            foreach (DataGridItem dr in dgData.Items)
            {
                string kmdm = dr.Cells[0].Text;
                int knd = 0;
                TextBox txtcksm = ((TextBox)dr.FindControl("txtcksm"));
                knd = int.Parse(new Admissions5.Component.Comm().ExecuteScalar("select count(kskmdm) from zs_ss_kskm where kskmdm='" + SqlText(kmdm) + "'").ToString());

                if (txtcksm != null)
                {
                    if (txtcksm.Text.Trim() == "")
                    {
                        PageCtrl.ShowMessage(this, "参考书目不可为空！");
                        return;
                    }
                    else
                    {
                        if (knd != 0)
                            strsql = strsql + "Update zs_ss_kskm set xzbj='1' where kskmdm='" + SqlText(dr.Cells[0].Text) + "' and nd=(select zsnd from zs_dwxx) ";
                        else
                            strsql = strsql + "Update zs_ss_jcfskm set xzbj='1' where fskmdm='" + SqlText(dr.Cells[0].Text) + "' and nd=(select zsnd from zs_dwxx) ";
                    }
                }
            }
            new Admissions5.Component.Comm().ExecuteSql(strsql);

            //修改院系命题是否提交信息。
            new Admissions5.Component.Comm().ExecuteSql("update zs_ss_zykfsz set czzt='0' where yxsh='" + SqlText(DepartmentList.SelectedValue) + "' and lb='S1' and gndm='cksmwh'");

            // Rebinding applies the new submitted state, so dgData_ItemDataBound disables the
            // buttons and textboxes.
            BindData();
            PageCtrl.ShowMessage(this, "提交成功");
        }
    

        /// <summary>
        /// One submitted row (lbltjbj "1") disables Save and Submit for the whole page, along with
        /// that row's own textbox.
        /// </summary>
        private void dgData_ItemDataBound(object sender, DataGridItemEventArgs e)
        {
            Label lbltjbj = ((Label)e.Item.FindControl("lbltjbj"));
            TextBox txtcksm = (TextBox)e.Item.FindControl("txtcksm");
            if (lbltjbj != null)
            {
                if (lbltjbj.Text == "1")
                {
                    btnSave.Enabled = false;
                    SubmitButton.Enabled = false;
                    txtcksm.Enabled = false;
                }
            }
        }

        /// <summary>
        /// dgData.Items holds only the current page's rows, so the submitted check looks at that
        /// page alone. flag stays 0 unless at least one of those rows is submitted.
        /// </summary>
        private void cmdPint_Click(object sender, EventArgs e)
        {
            int flag = 0;
            for (int index = 0; index < dgData.Items.Count; index++)
            {
                Label lblxzbj = ((Label)dgData.Items[index].FindControl("lbltjbj"));
                if (lblxzbj != null && lblxzbj.Text=="1")
                {
                    try
                    {
                        flag = flag + int.Parse(lblxzbj.Text);
                    }
                    catch { }
                }
            }
            if (flag == 0)
                PageCtrl.ShowMessage(this, "请提交信息后打印！");
            else
            {
                //绑定数据
                this.BindData();

                //传递数据到打印页。
                if (DepartmentList.SelectedValue != "")
                    Session["zsxx_zsnd"] = YearList.SelectedValue + "年" + DepartmentList.SelectedItem.Text.Trim() + "命题科目参考书目";
                else
                    Session["zsxx_zsnd"] = YearList.SelectedValue + "年各院系命题参考书目";
                // The startup script opens the print page after this response loads. That page
                // reads zsxx_zsnd and cksmwh_ss_Set from session.
                this.Page.RegisterStartupScript("1", "<script language=javascript>window.open('cksmwh_ss_print.aspx')</script>");
            }

        }

        //数据导出到Excel
        private void lnkToExcel_Click(object sender, EventArgs e)
        {
            // Same rows and order as BindData, without the tjbj column, so the export matches the
            // grid across all pages.
            string CommandText = "";
            CommandText += "select kskmdm,kskmmc,Convert(varchar(800),cksm) cksm,dydm,1 px from zs_ss_kskm where nd=(select zsnd from zs_dwxx)";

            if (DepartmentList.SelectedValue != "")
                CommandText = CommandText + " and mtyx='" + SqlText(DepartmentList.SelectedValue) + "'";

            CommandText += "and kskmdm in(select kskmdm from zsml_ss_kmdzb where tjbj='1')";

            CommandText += " union ";
            CommandText += " select fskmdm as kskmdm,fskmmc as kskmmc,Convert(varchar(800),cksm) cksm,'5' as dydm,2 px from zs_ss_jcfskm where nd=(select zsnd from zs_dwxx)";

            if (DepartmentList.SelectedValue != "")
                CommandText = CommandText + " and mtyx='" + SqlText(DepartmentList.SelectedValue) + "'";

            CommandText += " and fskmdm in(select kskmdm from zsml_ss_kmdzb where tjbj='1')";
            CommandText += " order by px,dydm,kskmdm";

            DataTable dtdc = new Admissions5.Component.Comm().GetList(CommandText).Tables[0];
            DataTable2Excel(dtdc);
        }

        /// <summary>
        /// Renders the table as an unpaged HTML grid and sends it with the Excel content type.
        /// Response.End stops all further output, so the table is the whole response. A null table
        /// writes nothing.
        /// </summary>
        public void DataTable2Excel(DataTable dtData)
        {
            System.Web.UI.WebControls.DataGrid dgExport = null;
            // 当前对话 
            System.Web.HttpContext curContext = System.Web.HttpContext.Current;
            // IO用于导出并返回excel文件 
            System.IO.StringWriter strWriter = null;
            System.Web.UI.HtmlTextWriter htmlWriter = null;

            if (dtData != null)
            {
                // 设置编码和附件格式 
                curContext.Response.ContentType = "application/vnd.ms-excel";
                curContext.Response.ContentEncoding = System.Text.Encoding.UTF8;
                curContext.Response.Charset = "";
                // 导出excel文件 
                strWriter = new System.IO.StringWriter();
                htmlWriter = new System.Web.UI.HtmlTextWriter(strWriter);

                // 为了解决dgData中可能进行了分页的情况，需要重新定义一个无分页的DataGrid 
                dgExport = new System.Web.UI.WebControls.DataGrid();
                dgExport.DataSource = dtData.DefaultView;
                dgExport.AllowPaging = false;
                dgExport.DataBind();

                // 返回客户端 
                dgExport.RenderControl(htmlWriter);
                curContext.Response.Write(strWriter.ToString());
                curContext.Response.End();
            }
        }

        /// <summary>
        /// Header, footer and pager items have a negative ItemIndex, so only data rows get the
        /// hover highlight.
        /// </summary>
        private void dgData_ItemCreated(object sender, DataGridItemEventArgs e)
        {
            if (e.Item.ItemIndex >= 0)
            {
                e.Item.Attributes.Add("onMouseOver", "javascript:this.bgColor='#CBD5FF';");
                e.Item.Attributes.Add("onMouseOut", "javascript:this.bgColor='#ffffff';");
            }
        }

    }
}
