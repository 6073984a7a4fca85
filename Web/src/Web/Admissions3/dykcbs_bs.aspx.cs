/*
 * Shows, in a paged grid, every classroom in zs_jsjbxx that has entries in zs_bs_kcap, with its
 * kch value and the lowest and highest ksbh for that room. BindData runs the query from BiuldSQL
 * on the first request and again after page changes. The print handlers collect the cell 0 text of
 * checked rows through GetChkID, store the comma list in Session and open a print page in a new
 * window. dykcbs_bs_print reads Session["kcbh_bs"] set this way.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Admissions5.Component;
namespace Web.Admissions3
{
	public class RoomCourseListPage : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.Label lblNum;
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected System.Web.UI.WebControls.LinkButton Linkbutton2;

		private void Page_Load(object sender, System.EventArgs e)
		{

			// Bound only on the first request; later binds come from the page-change and cancel
			// handlers.
			if(!IsPostBack)
			{
				BindData();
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
			this.Linkbutton2.Click += new System.EventHandler(this.Linkbutton2_Click);
			this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void Imagebutton1_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			HtmlTable newtable = (HtmlTable)this.Page.FindControl("tbedit"); 
			newtable.Visible=false;
		}

		private void cmdAdd_Click(object sender, System.EventArgs e)
		{
			HtmlTable newtable = (HtmlTable)this.Page.FindControl("tbedit"); 
			newtable.Visible=true;
		}


		/// <summary>
		/// ItemIndex is -1 for header, footer and pager items, so only data rows get the hover
		/// colours.
		/// </summary>
		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			if(e.Item.ItemIndex>=0)
			{
				e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#C7F8AE';" ); 
				e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");
			}
		}

		/// <summary>
		/// If DataBind throws, for example because the current page index lies past the last page
		/// after the row count shrank, the grid falls back to its last page and binds again.
		/// </summary>
		private void BindData()
		{
			DataView dv =new Comm().GetList(BiuldSQL()).Tables[0].DefaultView;
			lblNum.Text="总共：("+dv.Count+")个教室";
			dgData.DataSource=dv;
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

		private string BiuldSQL()
		{			
			// kchm is a scalar subquery, so each room is expected to have at most one distinct kch
			// in zs_bs_kcap. kszh and jszh are the room's minimum and maximum ksbh.
			string strSql="select jsdm,kchm=(select distinct kch from zs_bs_kcap where jsbh=a.jsdm),a.dz,";
			strSql+="kszh=(select min(ksbh) from zs_bs_kcap where jsbh=a.jsdm),jszh=(select max(ksbh) from zs_bs_kcap where jsbh=a.jsdm)";
			strSql+=" from zs_jsjbxx a  where a.jsdm in(select distinct jsbh from zs_bs_kcap)";
			strSql+=" order by kchm";
			return strSql;
		}

		private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// The new index is kept in Session as well as on the grid before rebinding.
			Session["pagexwyyjsbq"] = e.NewPageIndex;
			dgData.CurrentPageIndex = e.NewPageIndex;
			this.BindData() ;
		}

		private void BtnCancel_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			this.BindData();
		}

		/// <summary>
		/// Joins with commas the cell 0 text of every row whose chkSel box is checked, then drops
		/// the trailing comma; for example, rows A and C checked give A,C. Returns an empty string
		/// when nothing is checked.
		/// </summary>
		private string GetChkID()
		{
			int i =0;
			string strID = "";
			for(i=0; i<dgData.Items.Count;i++)
			{
				DataGridItem item = dgData.Items[i];
				CheckBox ChkRemove = (CheckBox)item.FindControl("chkSel");
				if(ChkRemove.Checked)
				{
					strID +=item.Cells[0].Text + ","; 
				}
			}
			if(strID != "")
			{
				strID= strID.Substring(0,strID.Length-1);
			}
			return strID;
		}

		/// <summary>
		/// Same steps as Linkbutton2_Click, but the list is stored under kcbh and a different print
		/// page is opened.
		/// </summary>
		private void linkPrint_Click(object sender, System.EventArgs e)
		{
			string idlst = "";
			idlst = GetChkID();
			if(idlst == "")
			{
				 Response.Write("<SCRIPT>alert('请选择要打印的项!')</SCRIPT>");
			}
			else
			{
				Session["kcbh"]= idlst.ToString();
				this.Page.RegisterStartupScript("1","<script language=javascript>window.open('xwyykcbqprint.aspx?xq=')</script>");
			}
		}

		private void Linkbutton1_Click(object sender, System.EventArgs e)
		{
			string idlst = "";
			idlst = GetChkID();
			if(idlst == "")
			{
				Response.Write("<SCRIPT>alert('请选择要打印的项!')</SCRIPT>");
			}
			else
			{
				Session["kcbh"]= idlst.ToString();
				this.Page.RegisterStartupScript("1","<script language=javascript>window.open('xwyykcxxmdprint.aspx?xq= ')</script>");
			}
		}

		/// <summary>
		/// With a selection, the list goes to Session["kcbh_bs"], which dykcbs_bs_print reads and
		/// then removes, and a startup script opens that page. With no selection, an alert script
		/// is written instead.
		/// </summary>
		private void Linkbutton2_Click(object sender, System.EventArgs e)
		{
			string idlst = "";
			idlst = GetChkID();
			if(idlst == "")
			{
				Response.Write("<SCRIPT>alert('请选择要打印的项!')</SCRIPT>");
			}
			else
			{
				Session["kcbh_bs"]= idlst.ToString();
				this.Page.RegisterStartupScript("1","<script language=javascript>window.open('dykcbs_bs_print.aspx')</script>");
			}
		}
	}
}
