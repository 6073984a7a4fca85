/*
 * Lists the exam rooms that have rows in zs_bs_kcap, optionally narrowed to the room chosen in
 * drpkc, together with each room's candidate-number range, capacity, candidate count, room number
 * and invigilators. BindDrop fills the room list once, and BindData rebuilds the query from the
 * current selection on every call. BindData also saves that query in Session["kcapsyb_sql"], which
 * the print page kcapsyb_bs_print reruns. Print and CSV export both call BindData first, so they
 * work from the current filter.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.OleDb;
using Admissions5.Component;
using Admissions5.SystemFramework;
namespace Web.Admissions3
{
    public class ExamRoomArrangementList : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.HyperLink lnkExit;		
        protected System.Web.UI.WebControls.DataGrid dgData;
        protected string sUploadPath;	
		protected System.Web.UI.WebControls.LinkButton linkPrint;
		protected System.Web.UI.WebControls.DropDownList drpyx;
		protected System.Web.UI.WebControls.ImageButton btnSearch;
        protected System.Web.UI.WebControls.DropDownList drpkc;
		protected System.Web.UI.WebControls.LinkButton lnkToExcel;
		protected string sFileName;

		
		/// <summary>
		/// Binding happens only on the first request. On postback the drop-down and grid keep their
		/// state, and the click handlers rebind when they need to.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			if(!Page.IsPostBack)
			{
				BindDrop();
				BindData();
			}

		}		
		/// <summary>
		/// Offers only the rooms referenced in zs_bs_kcap, sorted by address. The blank item is
		/// inserted after DataBind so binding does not remove it, and its empty value means no
		/// filter.
		/// </summary>
		private void BindDrop()
		{
            DataSet ds = new Comm().GetList("select jsdm,dz from zs_jsjbxx where jsdm in(select jsbh from zs_bs_kcap)  order by dz");
			drpkc.DataSource=ds.Tables[0].DefaultView;
			drpkc.DataTextField="dz";
			drpkc.DataValueField="jsdm";
			drpkc.DataBind();
			drpkc.Items.Insert(0,new ListItem("--请选择--",""));
		}
		private void BindData()
		{
			// The ksbh column joins the smallest and largest candidate number in the room with
			// four dashes. For example, min '001' and max '040' give '001----040'.
			string strsql="select jsdm,(select min(ksbh) from zs_bs_kcap where jsbh=zs_jsjbxx.jsdm)+'----'" ;
				strsql+="+(select max(ksbh) from zs_bs_kcap where jsbh=zs_jsjbxx.jsdm) as ksbh,";
				strsql+="ksrl,dz,yprs=(select count(distinct ksbh) from zs_bs_kcap where jsbh=zs_jsjbxx.jsdm),";
				strsql+="kch=(select distinct kch from zs_bs_kcap where jsbh=zs_jsjbxx.jsdm),";
				// jkry comes from jkls1 on a single arrangement row, with the last character
				// dropped when the value is not empty. For example, 'A,B,' becomes 'A,B'.
				strsql+="jkry=(select top 1 case when len(jkls1)>0 then substring(jkls1,1,len(jkls1)-1) else '' end jkls1 from zs_bs_kcap where jsbh=zs_jsjbxx.jsdm) from zs_jsjbxx";
			strsql+=" where jsdm in(select jsbh from zs_bs_kcap)";
			if(drpkc.SelectedValue!="")
			{
				// Single quotes are doubled so the selected value stays inside the SQL string
				// literal.
				strsql=strsql+" and jsdm='"+drpkc.SelectedValue.Replace("'","''")+"'";
			}
			strsql+=" order by kch";
            DataSet ds = new Comm().GetList(strsql);
            // Stored on every bind, so the print page always sees the latest filter.
            Session["kcapsyb_sql"] = strsql;
			dgData.DataSource=ds.Tables[0].DefaultView;
			// The DataGrid rejects a CurrentPageIndex past its page count, which can happen when a
			// new filter returns fewer rows. On any failure the index moves to the last page and
			// the grid binds again.
			try
			{
				dgData.DataBind();
			}
			catch
			{
				dgData.CurrentPageIndex=dgData.PageCount-1;
				dgData.DataBind();
			}
		}
 
		#region Web 窗体设计器生成的代码
		protected override void OnInit(EventArgs e)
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
			this.btnSearch.Click += new System.Web.UI.ImageClickEventHandler(this.btnSearch_Click);
			this.linkPrint.Click += new System.EventHandler(this.linkPrint_Click);
			this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
			this.lnkToExcel.Click += new System.EventHandler(this.lnkToExcel_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		/// <summary>
		/// Header, footer and pager items have a negative ItemIndex, so only data rows get the
		/// hover colours.
		/// </summary>
		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			if(e.Item.ItemIndex>=0)
			{
				e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#C7F8AE';");
				e.Item.Attributes.Add("onMouseOut",

					"javascript:this.bgColor='#ffffff';");

			}
		}
		/// <summary>
		/// Joins the cell-1 text of every row whose chkSel box is ticked, separated by commas with
		/// no trailing comma. Returns an empty string when nothing is ticked.
		/// </summary>
		private string GetChkID()
		{
			int i=0; string sReturn="";
			for(i=0;i<dgData.Items.Count;i++)
			{
				DataGridItem dggoods=dgData.Items[i];
				CheckBox cb=(CheckBox)dggoods.FindControl("chkSel");
				if(cb.Checked)
				{
					sReturn=sReturn+dggoods.Cells[1].Text+",";
				}
			}
			if(sReturn!="")
                sReturn = sReturn.Substring(0, sReturn.Length - 1);
			return sReturn;
		}
		private void linkPrint_Click(object sender, System.EventArgs e)
		{
            // The rebind refreshes Session["kcapsyb_sql"] before the browser opens the print
            // window.
            BindData();
            Page.RegisterStartupScript("1", "<script language=javascript>window.open('kcapsyb_bs_print.aspx')</script>");
		}

		private void btnSearch_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			BindData();
		}
		private void lnkToExcel_Click(object sender, System.EventArgs e)
		{
            BindData();
            // Exports columns 1 up to the last, leaving out the first grid column (the check
            // boxes).
            Response.Write(Admissions5.SystemFramework.PageCtrl.ExportDvToCsvFile(this, dgData, 1, (dgData.Columns.Count) - 1, "kcapsyb"));
		}
	}
}
