/*
 * Lists each room in zs_jsjbxx that appears in zs_bs_kcap, with its kch, its address and the
 * lowest and highest ksbh assigned to it, and lets the user tick rows to print. BindData runs the
 * query from BiuldSQL, shows the row count in lblNum and binds the paged grid. Paging stores the
 * new index in session and rebinds. Linkbutton2 collects the ticked rows through GetChkID, saves
 * them in Session["kcbh_bs"] and opens dyzwbq_bs_print.aspx.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Admissions5.Common;
using Admissions5.Component;

namespace Web.Admissions3
{
	/// <summary>
	/// dyzwbq_bs 的摘要说明。
	/// </summary>
	public class dyzwbq_bs : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.Label lblNum;
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected System.Web.UI.WebControls.LinkButton Linkbutton2;

		
		private void Page_Load(object sender, System.EventArgs e)
		{
			// Binding only on the first request keeps the checkbox states from ViewState for
			// GetChkID; rebinding on postback would clear them.
			if (!IsPostBack)
                BindData();	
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
			this.Linkbutton2.Click += new System.EventHandler(this.Linkbutton2_Click);
			this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void Imagebutton1_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			HtmlTable tb=(HtmlTable)Page.FindControl("tbedit");
			tb.Visible=false;
			
		}


		private void cmdAdd_Click(object sender, System.EventArgs e)
		{
			HtmlTable tb=(HtmlTable)Page.FindControl("tbedit");
			tb.Visible=true;
		}

		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			if (e.Item.ItemIndex >= 0)
			{
				e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#C7F8AE';");
				e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");			
			}		
		}

		private void BindData()
		{
           
			DataView dv = new Comm().GetList(BiuldSQL()).Tables[0].DefaultView;
			// dv.Count counts every row returned, across all grid pages.
			lblNum.Text ="总共：("+dv.Count+")个教室";
			
			dgData.DataSource = dv;
			// If the current page index is past the new data's pages, DataBind throws, and the
			// grid is moved to its last page and bound again.
			try
			{
				dgData.DataBind();
			}
			catch
			{
				dgData.CurrentPageIndex = dgData.PageCount-1;
				dgData.DataBind();
			}			
            

		}
		private string BiuldSQL()
		{
			//进行查询
			
			string sql="select jsdm,kchm=(select distinct kch from zs_bs_kcap where jsbh=a.jsdm),a.dz,";
			// kszh and jszh are the smallest and largest ksbh placed in the room.
			sql+="kszh=(select min(ksbh) from zs_bs_kcap where jsbh=a.jsdm),jszh=(select max(ksbh) from zs_bs_kcap where jsbh=a.jsdm)";
			// Only rooms that have at least one arrangement row are listed.
			sql+=" from zs_jsjbxx a  where a.jsdm in(select distinct jsbh from zs_bs_kcap)";
			
			
			sql+=" order by kchm";
			return sql;
		}
		
		private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// The new index is kept in session, and CurrentPageIndex is set before BindData
			// because the bind renders that page.
			Session["pagexwyyjsbq"]=e.NewPageIndex;
			dgData.CurrentPageIndex=e.NewPageIndex;
			BindData();
		}

		private void BtnCancel_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
         BindData();
		}
		
		/// <summary>
		/// 得到选择的标签号
		/// </summary>
		private string GetChkID()
		{
			int i=0;
			string id="";
			// dgData.Items holds only the rows of the current page, so ticks on other pages are
			// not collected.
			for (i=0;i<dgData.Items.Count;i++)
			{
				DataGridItem dgi = dgData.Items[i];
				CheckBox cb=(CheckBox)dgi.FindControl("chkSel");
				if (cb.Checked)
				{
					id+=dgi.Cells[0].Text+",";

				}

			}
			// Strips the trailing comma, so "A01,A02," becomes "A01,A02"; with nothing ticked the
			// result is "".
			if (id!="")
				id=id.Substring(0,id.Length-1);
			return id;
		}

		private void linkPrint_Click(object sender, System.EventArgs e)
		{
			string kcbh="";
			kcbh=GetChkID();
			if (kcbh=="")
				Response.Write("<SCRIPT>alert('请选择要打印的项!')</SCRIPT>");
			else
			{
				Session["kcbh"]=kcbh.ToString();
				this.RegisterStartupScript("1","<script language=javascript>window.open('xwyykcbqprint.aspx?xq=')</script>");
			}
		}

		private void Linkbutton1_Click(object sender, System.EventArgs e)
		{
			string kcbh="";
			kcbh=GetChkID();
			if (kcbh=="")
				Response.Write("<SCRIPT>alert('请选择要打印的项!')</SCRIPT>");
			else
			{
				Session["kcbh"]=kcbh.ToString();
				this.RegisterStartupScript("1","<script language=javascript>window.open('xwyykcxxmdprint.aspx?xq= ')</script>");
			}

		}

		private void Linkbutton2_Click(object sender, System.EventArgs e)
		{
			string kcbh="";
			kcbh=GetChkID();
			// With nothing ticked, only an alert is written and the session is left unchanged.
			if (kcbh=="")
				Response.Write("<SCRIPT>alert('请选择要打印的项!')</SCRIPT>");
			else
			{
				// The IDs are stored in session before the window opens, because the print page is
				// a separate request that reads them from there.
				Session["kcbh_bs"]=kcbh.ToString();
				this.RegisterStartupScript("1","<script language=javascript>window.open('dyzwbq_bs_print.aspx')</script>");
			}
			
		}

	}


	
}
