/*
 * Lets users enter, save and submit three scores per grid row (bkzhcj, jccscj, fscj) with a
 * derived total, and bulk-import jccscj values from an uploaded file. On first load it checks that
 * zcjqzwh_tms has rows for the current zsnd, then fills the year, yx and zy lists in that order,
 * because each list's query filters on the one before; every request also checks zs_ss_zykfsz so
 * the page can be closed for a restricted yx. BuildSQL turns the list selections and radio buttons
 * into the grid query and BindData runs it, while the TextChanged handlers recompute a row's total
 * through ReturnZhcj from the maxima and weights in zcjqzwh_tms. cmdAdd_Click and btntj_Click
 * check every row, then replace each row's records with one batched delete-and-insert script, and
 * btntj forces tjbj to '1'. The grid page index is kept in Session across postbacks, and
 * sUploadPath and sFileName carry state from UploadFile to DataImp within one request.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Wuqi.Webdiyer;
using Admissions5.Component;
using Admissions5.SystemFramework;
using System.IO; 
namespace Web.Tmsgl
{
	/// <summary>
	/// Page state lives in the server controls and in the Session keys Zsgl_LoginUserYx,
	/// Fscjlr_sspage, tmscj_sql and tmscj_zsnd; a non-empty Zsgl_LoginUserYx limits the user to one
	/// yx throughout.
	/// </summary>
	public class fscjlr_tms : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected System.Web.UI.HtmlControls.HtmlInputImage Image3;
		protected System.Web.UI.WebControls.Label lblNum;
		protected System.Web.UI.WebControls.DropDownList drpyx;
		protected System.Web.UI.WebControls.DropDownList drpzy;
		protected System.Web.UI.WebControls.LinkButton cmdAdd;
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
		protected System.Web.UI.WebControls.DataGrid dgData1;
		protected AspNetPager pager1;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.TextBox TextBox1;
		protected System.Web.UI.WebControls.LinkButton btntj;
		protected System.Web.UI.WebControls.TextBox Textbox2;
		protected System.Web.UI.WebControls.TextBox Textbox3;
		protected System.Web.UI.WebControls.RadioButton rdowx;
		protected System.Web.UI.WebControls.RadioButton rdobx;
		protected System.Web.UI.WebControls.LinkButton cmdPint;
		protected System.Web.UI.HtmlControls.HtmlTableRow jccs;
		protected System.Web.UI.WebControls.DropDownList drpnd1;
		protected System.Web.UI.WebControls.ImageButton Imagebutton1;
		protected System.Web.UI.HtmlControls.HtmlInputFile upFile;
		protected System.Web.UI.WebControls.DropDownList drpnd;
		/// <summary>
		/// Set by UploadFile and read by DataImp in the same request; a new page instance serves
		/// each request, so neither value survives a postback and the upload and import must run
		/// together, as Imagebutton1_Click does.
		/// </summary>
		protected string sUploadPath,sFileName;

		private void Page_Load(object sender, System.EventArgs e)
		{
			if (!this.Page.IsPostBack)
			{
                // Tools.IsNull turns a null scalar into "0", so a missing count and a zero count
                // both stop here; the early return skips binding the lists, wiring the confirm
                // prompts and the Gnkfsz check, but the page still renders.
                if (Tools.IsNull(new Comm().ExecuteScalar("select count(*) from zcjqzwh_tms where nd=(select zsnd from zs_dwxx)"), "0").ToString() == "0")
				{
					Response.Write("<script>alert('复试成绩权重没有维护,请联系研究生院!')</script>");
					return;
				}
				// A non-empty Zsgl_LoginUserYx marks a user bound to one yx; such users never see
				// the jccs row.
				if (Session["Zsgl_LoginUserYx"].ToString()!="")
					jccs.Visible = false;
				else
					jccs.Visible = true;
				// Runs only on first load; on later postbacks the list items come back from view
				// state.
				BindDrop();
				cmdAdd.Attributes.Add("onclick","return confirm('确定保存吗?')");
				btntj.Attributes.Add("onclick","return confirm('提交成绩成后，成绩不可以修改确定提交吗?')");
			}
			// Runs on every request, postbacks included, so closing the function in zs_ss_zykfsz
			// takes effect even on a page that is already open.
			Gnkfsz();
		}

		private void Gnkfsz()
		{
            if (Session["Zsgl_LoginUserYx"].ToString() != "")
            {
                // lb and gndm are concatenated in SQL and compared with one string, so a stored
                // row must split that string between the two columns; only the first matching
                // row's syzt counts.
                string sqlstr1 = "select syzt,czzt from zs_ss_zykfsz where lb+gndm='S1fscjlr_tms' and yxsh='" + SqlStr(Session["Zsgl_LoginUserYx"].ToString()) + "'";
                DataTable dt = new Comm().GetList(sqlstr1).Tables[0];
                if (dt.Rows.Count > 0)
                {
                    if (dt.Rows[0]["syzt"].ToString() == "0")
                    {
                        PageCtrl.ShowMessage1(this, "该功能已关闭,请与招生办联系！");
                        // The message and the history.back script are written, but page processing
                        // continues, so any postback event handler still runs for this request.
                        Response.Write("<script language=javascript>history.back();</script>");
                    }
                }
            }
		}

		/// <summary>
		/// 绑定数据
		/// </summary>
		private void BindDrop()
		{
			//绑定年度
			BindNd();
			//绑定院系
			BindYx();
			//绑定专业
			BindZy();
		}

		/// <summary>
		/// 绑定数据
		/// </summary>
		private void BindNd()
		{
			Comm comm = new Comm();
            // The union drops duplicate years and adds zsnd even when zs_sbm has no rows for it;
            // descending order makes the newest year the default selection.
            this.drpnd.DataSource = comm.GetList("select distinct nd from zs_sbm union select zsnd from zs_dwxx order by nd desc").Tables[0].DefaultView;
			this.drpnd.DataTextField="nd";
			this.drpnd.DataValueField="nd";
			this.drpnd.DataBind();
			//基础测试年度
			this.drpnd1.DataSource = comm.GetList("select distinct nd from zs_sbm union select zsnd from zs_dwxx order by nd desc").Tables[0].DefaultView;
			this.drpnd1.DataTextField="nd";
			this.drpnd1.DataValueField="nd";
			this.drpnd1.DataBind();
		}
        /// <summary>
		/// 绑定数据

		/// </summary>
		private void BindYx()
		{
			Comm comm = new  Comm();
			// Restricted users get only their own yx for the chosen year, matched with like, so no
			// placeholder is added and their yx is selected by default.
			if (Session["Zsgl_LoginUserYx"].ToString()!="")
			{
				this.drpyx.DataSource=comm.GetList("select * from zs_ss_yxsh where yxsh like '"+SqlStr(Session["Zsgl_LoginUserYx"].ToString())+"' and nd='"+SqlStr(this.drpnd.SelectedValue)+"' order by yxsh").Tables[0].DefaultView;
				this.drpyx.DataTextField="yxmc";
				this.drpyx.DataValueField="yxsh";
				this.drpyx.DataBind();
			}
			else
			{
				this.drpyx.DataSource=comm.GetList("select * from zs_ss_yxsh where nd='"+SqlStr(this.drpnd.SelectedValue)+"' order by yxsh").Tables[0].DefaultView;
				this.drpyx.DataTextField="yxmc";
				this.drpyx.DataValueField="yxsh";
				this.drpyx.DataBind();
			}
			// The empty-valued placeholder lets unrestricted users list every yx; cmdAdd_Click and
			// btntj_Click refuse to save while it is selected.
			if (Session["Zsgl_LoginUserYx"].ToString()=="")
				this.drpyx.Items.Insert(0,new ListItem("--请选择--",""));
		}


		/// <summary>
		/// 绑定数据
		/// </summary>
		private void BindZy()
		{
			Comm comm = new  Comm();
			// Reads drpyx.SelectedValue, so BindYx must run first; while the placeholder is
			// selected, the query filters on an empty yxsh.
			this.drpzy.DataSource=comm.GetList("select zydm,zymc from zs_ss_zydm where nd='"+SqlStr(this.drpnd.SelectedValue)+"' and yxsh='"+SqlStr(this.drpyx.SelectedValue)+"' order by zydm").Tables[0].DefaultView;
			this.drpzy.DataTextField="zymc";
			this.drpzy.DataValueField="zydm";
			this.drpzy.DataBind();
			this.drpzy.Items.Insert(0,new ListItem("--请选择--",""));
		}

        private void BindData()
		{
			
			// Columns 1 and 7 are hidden when rdowx is checked; ReturnZhcj's rdowx formula also
			// leaves bkzhcj out of the total.
			if(rdowx.Checked)
			{
				this.dgData.Columns[1].Visible=false;
				this.dgData.Columns[7].Visible=false;
			}
			else
			{
				this.dgData.Columns[1].Visible=true;
				this.dgData.Columns[7].Visible=true;
			}
			DataView dataView1 = new Comm().GetList(BuildSQL()).Tables[0].DefaultView;
			this.lblNum.Text = "信息共有：(" + dataView1.Table.Rows.Count + ")条";
			// The page index comes from Session, where dgData_PageIndexChanged stores it, so it
			// survives filter changes and saves; with nothing stored it is page 0.
			this.dgData.CurrentPageIndex = int.Parse(Tools.IsNull(Session["Fscjlr_sspage"], "0").ToString());
			this.dgData.DataSource = dataView1;
			// If the stored index lies past the last page of the new result, DataBind throws and
			// the grid drops to the last page; for example, stored index 4 with 3 pages rebinds at
			// index 2.
			try 
			{
				this.dgData.DataBind();
			} 
			catch 
			{
				this.dgData.CurrentPageIndex = this.dgData.PageCount - 1;
				this.dgData.DataBind();
			}
		}

		private string BuildSQL()
		{
			// Left joins keep rows that have no scores yet, so bkzhcj, jccscj, fscj, zcj and tjbj
			// from b and c come back null for them.
			string sql="select a.sqbh,a.xm,a.bkxh,";
			sql+="byyx=(select yxmc from dm_gdyxdw where yxdm=a.byyx),";
			sql+="sqyx=(select yxmc from zs_ss_yxsh where nd='" + SqlStr(this.drpnd.SelectedValue) + "' and yxsh=a.sqyxsh),";
			sql+="mszy=(select zymc from zs_ss_zydm where nd='" + SqlStr(this.drpnd.SelectedValue) + "' and yxsh=a.sqyxsh and zydm=a.mszy ),";
			sql+=" b.bkzhcj,c.jccscj,b.fscj,b.zcj,b.tjbj ";
			// The first four characters of sqbh must equal the selected year, while c is joined by
			// bkxh to xh regardless of year.
			sql+=" from zs_tmsxxb a left join zs_ss_tmscj b on  a.sqbh=b.sqbh  left join jccscj_tms c  on a.bkxh=c.xh where  left(a.sqbh,4)='" + SqlStr(this.drpnd.SelectedValue) + "' ";
            // Only rows with an absolute sqshzt of at least 2 and msbj '1' are listed; null counts
            // as 0 and '0'.
            sql += " and abs(isnull(a.sqshzt,0))>=2 and isnull(a.msbj,'0')='1' ";
			if(this.drpyx.SelectedValue!="")
			{
				// A row belongs to the yx through sqyxsh while tjbj is 0, or through tjyx once
				// tjbj is 1, so a moved row appears only under its new yx.
				sql+=" and ((a.sqyxsh='"+SqlStr(this.drpyx.SelectedValue)+"' and isnull(a.tjbj,'0')='0') or (a.tjyx='"+SqlStr(this.drpyx.SelectedValue)+"' and isnull(a.tjbj,'0')='1'))";
			}
			
			if (this.drpzy.SelectedValue!="")
				sql+=" and a.mszy='"+SqlStr(this.drpzy.SelectedValue)+"'";
			// rdobx keeps rows whose byyx appears in zs_dwxx.dwdm and rdowx keeps the rest; with
			// neither checked, no filter is added.
			if(rdobx.Checked)
			{
				sql+=" and a.byyx in(select distinct dwdm From zs_dwxx)";
			}
			if(rdowx.Checked)
			{
				sql+=" and a.byyx not in (select distinct dwdm From zs_dwxx)";
			}
			sql+=" order by a.bkxh,a.sqbh";
			return sql;
		}

		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			// Header and footer items have ItemIndex -1, so only data rows get the hover
			// highlight.
			if (e.Item.ItemIndex >=0 ) 
			{
				e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#CBD5FF';");
				e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");
			}
		}


		/// <summary>
		/// Recomputes lblzcj for the row whose jccscj box changed; the next two handlers follow the
		/// same steps and differ only in the tag written to Textbox2.
		/// </summary>
		protected void txtjccscj_TextChanged(object sender, System.EventArgs e)
		{
			TextBox txtjccscj=(TextBox)sender;
			// Walks from TextBox to TableCell to DataGridItem, so the box must sit directly in a
			// grid cell.
			TableCell cell=(TableCell)txtjccscj.Parent;
			DataGridItem item=(DataGridItem)cell.Parent;

			TextBox txtbkzhcj=(TextBox)item.FindControl("txtbkzhcj");
			TextBox txtjcscj=(TextBox)item.FindControl("txtjccscj");
			TextBox txtfscj=(TextBox)item.FindControl("txtfscj");
			Label lblzcj=(Label)item.FindControl("lblzcj");
			decimal bkzhcj=0,jccscj=0,fscj=0;
			if(txtbkzhcj.Text!="")
			{
				// Unparsable text leaves the score at 0 and the calculation goes on; the save
				// handlers reject such text later.
				try
				{
					bkzhcj = decimal.Parse(txtbkzhcj.Text);
				}
				catch{}
				// bkzhcj is always checked against the lbid '1' maximum, whichever radio button is
				// set.
				if(bkzhcj>decimal.Parse(new Comm().ExecuteScalar("select pscjmf from zcjqzwh_tms  where nd='" + SqlStr(this.drpnd.SelectedValue) + "' and lbid='1' ").ToString()))
				{
					// When the maximum is exceeded, the box is cleared and the method returns
					// before updating lblzcj, so the label keeps its previous total.
					txtbkzhcj.Text="";
					PageCtrl.ShowMessage(this,"本科综合成绩不得大于本科综合成绩满分!");
					return;
				}
			}
			else
				bkzhcj=0;
			if(txtjcscj.Text!="")
			{
				
				try
				{
					jccscj = decimal.Parse(txtjcscj.Text);
				}
				catch{}
				// jccscj and fscj maxima come from the lbid '1' row when rdobx is checked and from
				// lbid '0' otherwise, including when neither is checked.
				if(rdobx.Checked)
				{
					if(jccscj>decimal.Parse(new Comm().ExecuteScalar("select jccjmf from zcjqzwh_tms  where nd='" + SqlStr(this.drpnd.SelectedValue) + "' and lbid='1' ").ToString()))
					{
						txtjcscj.Text="";
						PageCtrl.ShowMessage(this,"基础测试成绩不得大于基础测试成绩满分!");
						return;
					}
				}
				else
				{
					if(jccscj>decimal.Parse(new Comm().ExecuteScalar("select jccjmf from zcjqzwh_tms  where nd='" + SqlStr(this.drpnd.SelectedValue) + "' and lbid='0' ").ToString()))
					{
						txtjcscj.Text="";
						PageCtrl.ShowMessage(this,"基础测试成绩不得大于基础测试成绩满分!");
						return;
					}
				}

			}
			else
				jccscj=0;
			if(txtfscj.Text!="")
			{
				try
				{
					fscj = decimal.Parse(txtfscj.Text);
				}
				catch{}
				if(rdobx.Checked)
				{
					if(fscj>decimal.Parse(new Comm().ExecuteScalar("select fscjmf from zcjqzwh_tms  where nd='" + SqlStr(this.drpnd.SelectedValue) + "' and lbid='1' ").ToString()))
					{
						txtfscj.Text="";
						PageCtrl.ShowMessage(this,"复试成绩不得大于复试成绩满分!");
						return;
					}
				}
				else
				{
					if(fscj>decimal.Parse(new Comm().ExecuteScalar("select fscjmf from zcjqzwh_tms  where nd='" + SqlStr(this.drpnd.SelectedValue) + "' and lbid='0' ").ToString()))
					{
						txtfscj.Text="";
						PageCtrl.ShowMessage(this,"复试成绩不得大于复试成绩满分!");
						return;
					}
				}
			}
			else
				fscj=0;
			lblzcj.Text=ReturnZhcj(bkzhcj,jccscj,fscj).ToString();
			// TextBox1 and Textbox2 record which row and which field changed last.
			TextBox1.Text=item.ItemIndex.ToString();
			Textbox2.Text="jccscj";
		}

		/// <summary>
		/// Same steps as txtjccscj_TextChanged, triggered by the bkzhcj box; txtbkzhcj2 is the same
		/// control, looked up by ID.
		/// </summary>
		protected void txtbkzhcj_TextChanged(object sender, System.EventArgs e)
		{
			TextBox txtbkzhcj=(TextBox)sender;
			TableCell cell=(TableCell)txtbkzhcj.Parent;
			DataGridItem item=(DataGridItem)cell.Parent;

			TextBox txtbkzhcj2=(TextBox)item.FindControl("txtbkzhcj");
			TextBox txtjccscj=(TextBox)item.FindControl("txtjccscj");
			TextBox txtfscj=(TextBox)item.FindControl("txtfscj");
			Label lblzcj=(Label)item.FindControl("lblzcj");
			decimal bkzhcj=0,jccscj=0,fscj=0;
			if(txtbkzhcj2.Text!="")
			{
				try
				{
					bkzhcj = decimal.Parse(txtbkzhcj2.Text);
				}
				catch{}
				if(bkzhcj>decimal.Parse(new Comm().ExecuteScalar("select pscjmf from zcjqzwh_tms  where nd='" + SqlStr(this.drpnd.SelectedValue) + "' and lbid='1' ").ToString()))
				{
					txtbkzhcj2.Text="";
					PageCtrl.ShowMessage(this,"本科综合成绩不得大于本科综合成绩满分!");
					return;
				}
			}
			else
				bkzhcj=0;
			if(txtjccscj.Text!="")
			{
				
				try
				{
					jccscj = decimal.Parse(txtjccscj.Text);
				}
				catch{}
				if(rdobx.Checked)
				{
					if(jccscj>decimal.Parse(new Comm().ExecuteScalar("select jccjmf from zcjqzwh_tms  where nd='" + SqlStr(this.drpnd.SelectedValue) + "' and lbid='1' ").ToString()))
					{
						txtjccscj.Text="";
						PageCtrl.ShowMessage(this,"基础测试成绩不得大于基础测试成绩满分!");
						return;
					}
				}
				else
				{
					if(jccscj>decimal.Parse(new Comm().ExecuteScalar("select jccjmf from zcjqzwh_tms  where nd='" + SqlStr(this.drpnd.SelectedValue) + "' and lbid='0' ").ToString()))
					{
						txtjccscj.Text="";
						PageCtrl.ShowMessage(this,"基础测试成绩不得大于基础测试成绩满分!");
						return;
					}
				}

			}
			else
				jccscj=0;
			if(txtfscj.Text!="")
			{
				try
				{
					fscj = decimal.Parse(txtfscj.Text);
				}
				catch{}
				if(rdobx.Checked)
				{
					if(fscj>decimal.Parse(new Comm().ExecuteScalar("select fscjmf from zcjqzwh_tms  where nd='" + SqlStr(this.drpnd.SelectedValue) + "' and lbid='1' ").ToString()))
					{
						txtfscj.Text="";
						PageCtrl.ShowMessage(this,"复试成绩不得大于复试成绩满分!");
						return;
					}
				}
				else
				{
					if(fscj>decimal.Parse(new Comm().ExecuteScalar("select fscjmf from zcjqzwh_tms  where nd='" + SqlStr(this.drpnd.SelectedValue) + "' and lbid='0' ").ToString()))
					{
						txtfscj.Text="";
						PageCtrl.ShowMessage(this,"复试成绩不得大于复试成绩满分!");
						return;
					}
				}
			}
			else
				fscj=0;
			lblzcj.Text=ReturnZhcj(bkzhcj,jccscj,fscj).ToString();
			TextBox1.Text=item.ItemIndex.ToString();
			Textbox2.Text="bkzhcj";
		}

		/// <summary>
		/// Same steps again for the fscj box; the tag written to Textbox2 is "fscj".
		/// </summary>
		protected void txtfscj_TextChanged(object sender, System.EventArgs e)
		{
			TextBox txtfscj=(TextBox)sender;
			TableCell cell=(TableCell)txtfscj.Parent;
			DataGridItem item=(DataGridItem)cell.Parent;

			TextBox txtbkzhcj=(TextBox)item.FindControl("txtbkzhcj");
			TextBox txtjccscj=(TextBox)item.FindControl("txtjccscj");
			TextBox txtfscj2=(TextBox)item.FindControl("txtfscj");
			Label lblzcj=(Label)item.FindControl("lblzcj");
			decimal bkzhcj=0,jccscj=0,fscj=0;
			if(txtbkzhcj.Text!="")
			{
				try
				{
					bkzhcj = decimal.Parse(txtbkzhcj.Text);
				}
				catch{}
				if(bkzhcj>decimal.Parse(new Comm().ExecuteScalar("select pscjmf from zcjqzwh_tms  where nd='" + SqlStr(this.drpnd.SelectedValue) + "' and lbid='1' ").ToString()))
				{
					txtbkzhcj.Text="";
					PageCtrl.ShowMessage(this,"本科综合成绩不得大于本科综合成绩满分!");
					return;
				}
			}
			else
				bkzhcj=0;
			if(txtjccscj.Text!="")
			{
				
				try
				{
					jccscj = decimal.Parse(txtjccscj.Text);
				}
				catch{}
				if(rdobx.Checked)
				{
					if(jccscj>decimal.Parse(new Comm().ExecuteScalar("select jccjmf from zcjqzwh_tms  where nd='" + SqlStr(this.drpnd.SelectedValue) + "' and lbid='1' ").ToString()))
					{
						txtjccscj.Text="";
						PageCtrl.ShowMessage(this,"基础测试成绩不得大于基础测试成绩满分!");
						return;
					}
				}
				else
				{
					if(jccscj>decimal.Parse(new Comm().ExecuteScalar("select jccjmf from zcjqzwh_tms  where nd='" + SqlStr(this.drpnd.SelectedValue) + "' and lbid='0' ").ToString()))
					{
						txtjccscj.Text="";
						PageCtrl.ShowMessage(this,"基础测试成绩不得大于基础测试成绩满分!");
						return;
					}
				}

			}
			else
				jccscj=0;
			if(txtfscj2.Text!="")
			{
				try
				{
					fscj = decimal.Parse(txtfscj2.Text);
				}
				catch{}
				if(rdobx.Checked)
				{
					if(fscj>decimal.Parse(new Comm().ExecuteScalar("select fscjmf from zcjqzwh_tms  where nd='" + SqlStr(this.drpnd.SelectedValue) + "' and lbid='1' ").ToString()))
					{
						txtfscj2.Text="";
						PageCtrl.ShowMessage(this,"复试成绩不得大于复试成绩满分!");
						return;
					}
				}
				else
				{
					if(fscj>decimal.Parse(new Comm().ExecuteScalar("select fscjmf from zcjqzwh_tms  where nd='" + SqlStr(this.drpnd.SelectedValue) + "' and lbid='0' ").ToString()))
					{
						txtfscj2.Text="";
						PageCtrl.ShowMessage(this,"复试成绩不得大于复试成绩满分!");
						return;
					}
				}
			}
				
			else
				fscj=0;
			lblzcj.Text=ReturnZhcj(bkzhcj,jccscj,fscj).ToString();
			TextBox1.Text=item.ItemIndex.ToString();
			Textbox2.Text="fscj";
		}

		private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// Stored before rebinding because BindData always reads the index from Session.
			Session["Fscjlr_sspage"] = e.NewPageIndex;
			BindData();
		}

		private void cmdRefresh_Click(object sender, System.EventArgs e)
		{
			// A client-side redirect to the same path drops view state and gives a fresh first
			// load; the page index stored in Session remains.
			Response.Write("<script>location.href='" + Request.CurrentExecutionFilePath + "'</script>");
		}

		private void Image3_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			this.BindData();
		}

		private void drpyx_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// The zy list is rebuilt before BindData because BuildSQL filters on
			// drpzy.SelectedValue.
			BindZy();
			BindData();
		}

		private void drpzy_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			BindData();
		}

		/// <summary>
		/// Saves in two passes: first every non-empty score is parsed and failures are collected
		/// per row, and only if none fail is the batch built, so one bad entry blocks the whole
		/// save.
		/// </summary>
		private void cmdAdd_Click(object sender, System.EventArgs e)
		{
			if(drpyx.SelectedValue=="")
				PageCtrl.ShowMessage(this,"请选择院系");
			else
			{
				string sFlag="";
				foreach(DataGridItem item in dgData.Items)
				{
					TextBox txtbkzhcj=(TextBox)item.FindControl("txtbkzhcj");
					TextBox txtjccscj=(TextBox)item.FindControl("txtjccscj");
					TextBox txtfscj=(TextBox)item.FindControl("txtfscj");
					string xm=item.Cells[1].Text;
					if(txtbkzhcj!=null && txtjccscj!=null && txtfscj!=null)
					{
						if(txtbkzhcj.Text.Trim()!="")
						{
							try{decimal.Parse(txtbkzhcj.Text);}
							catch{sFlag+="姓名为:"+ xm +"的学生录入的分数不是合法数值!\\n\\r";}
						}
						if(txtjccscj.Text.Trim()!="")
						{
							try{decimal.Parse(txtjccscj.Text);}
							catch{sFlag+="姓名为:"+ xm +"的学生录入的分数不是合法数值!\\n\\r";}
						}
						if(txtfscj.Text.Trim()!="")
						{
							try{decimal.Parse(txtfscj.Text);}
							catch{sFlag+="姓名为:"+ xm +"的学生录入的分数不是合法数值!\\n\\r";}
						}
					}
				}
				if(sFlag.Length!=0)
					PageCtrl.ShowMessage(this,sFlag);
				else
				{
					decimal bkzhcj=0,jccscj=0,fscj=0,zcj=0;
					string sql="";
					foreach(DataGridItem item in dgData.Items)
					{
						TextBox txtbkzhcj=(TextBox)item.FindControl("txtbkzhcj");
						TextBox txtjccscj=(TextBox)item.FindControl("txtjccscj");
						TextBox txtfscj=(TextBox)item.FindControl("txtfscj");	
						Label lblzcj=(Label)item.FindControl("lblzcj");
						if(txtbkzhcj!=null && txtjccscj!=null && lblzcj!=null && txtfscj!=null)
						{
							if(txtbkzhcj.Text.Trim()!="")
								bkzhcj = decimal.Parse(txtbkzhcj.Text);
							else
								bkzhcj = 0;
							if(txtjccscj.Text.Trim()!="")
								jccscj = decimal.Parse(txtjccscj.Text);
							else
								jccscj = 0;
							if(txtfscj.Text.Trim()!="")
								fscj = decimal.Parse(txtfscj.Text);
							else
								fscj = 0;
							// zcj is taken from the lblzcj text as last rendered and is not
							// recomputed here, so it reflects the latest TextChanged calculation
							// or whatever the label already held.
							if(lblzcj.Text.Trim()!="")
								zcj = decimal.Parse(lblzcj.Text);
							else
								zcj	=0;
						}
						// Each row is replaced by a delete then an insert keyed on the Cells[0]
						// text, so repeated saves never duplicate rows; pm is reset to null.
						sql+=" delete from zs_ss_tmscj where sqbh='"+ SqlStr(item.Cells[0].Text)+"' ";
						sql+=" insert into zs_ss_tmscj (sqbh,bkzhcj,jccscj,fscj,zcj,pm,tjbj)";
						sql+=" select '"+SqlStr(item.Cells[0].Text)+"','"+ bkzhcj+"','"+ jccscj+"','"+ fscj+"',";

						// tjbj stays '1' only if the cell at index 10 reads exactly "1"; anything
						// else, including an empty cell rendered as a non-breaking space, saves
						// '0'.
						sql+=" '"+ zcj+"',null,'"+(item.Cells[10].Text=="1"?"1":"0")+"'  ";

						// jccscj_tms is rewritten too, keyed on the drpnd year and the Cells[1]
						// text, so the jccscj in the grid flows back to that table.
						sql+="   delete from jccscj_tms where nd='"+SqlStr(this.drpnd.SelectedValue)+"'and xh='"+SqlStr(item.Cells[1].Text)+"' ";
						sql+=" insert into jccscj_tms(nd,xh,jccscj) select '"+SqlStr(this.drpnd.SelectedValue)+"','"+SqlStr(item.Cells[1].Text)+"','"+jccscj+"'";

					}
					// All statements go out as one script in a single ExecuteSql call, after which
					// the grid is rebound from the database.
					new Comm().ExecuteSql(sql);
					PageCtrl.ShowMessage(this,"保存成功");
					BindData();
				}
				

				
			}

		}

		/// <summary>
		/// Runs for every bound item, header and footer included, which is why the score boxes are
		/// null-checked.
		/// </summary>
		private void dgData_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			TextBox txtbkzhcj=(TextBox)e.Item.FindControl("txtbkzhcj");
			TextBox txtjccscj=(TextBox)e.Item.FindControl("txtjccscj");
			TextBox txtfscj=(TextBox)e.Item.FindControl("txtfscj");
			if(txtbkzhcj!=null && txtjccscj!=null && txtfscj!=null)
			{
				// Rewriting keyCode 13 to 9 makes Enter act like Tab in browsers that allow
				// changing event.keyCode, moving focus to the next box instead of submitting.
				txtbkzhcj.Attributes.Add("Onkeydown","if(event.keyCode==13){ event.keyCode=9}");
				txtjccscj.Attributes.Add("Onkeydown","if(event.keyCode==13){ event.keyCode=9}");
				txtfscj.Attributes.Add("Onkeydown","if(event.keyCode==13){ event.keyCode=9}");
				txtbkzhcj.Attributes.Add("onFocus","javascript:select();");
				txtjccscj.Attributes.Add("onFocus","javascript:select();");
				txtfscj.Attributes.Add("onFocus","javascript:select();");
			}
            // Restricted users can never edit jccscj here; once the cell at index 10 reads "1",
            // the other two boxes lock as well, which is the state btntj_Click produces.
            if (Session["Zsgl_LoginUserYx"].ToString() != "")
            {
                // The empty catch absorbs the exception raised for items without score boxes, such
                // as the header, when they reach the Enabled assignments.
                try
                {

                    if (e.Item.Cells[10].Text == "1")
                    {
                        txtbkzhcj.Enabled = false;
                        txtjccscj.Enabled = false;
                        txtfscj.Enabled = false;
                    }
                    else
                    {
                        txtbkzhcj.Enabled = true;
                        txtjccscj.Enabled = false;
                        txtfscj.Enabled = true;
                    }
                }
                catch
                {
                }
            }
		}

		/// <summary>
		/// Reads all zcjqzwh_tms rows for the year ordered by lbid descending, so with lbid values
		/// '1' and '0', row 0 is lbid '1' and row 1 is lbid '0'. Each score is scaled to its share
		/// of zcjmf and weighted by its coefficient taken as a percentage.
		/// </summary>
		private decimal ReturnZhcj(decimal bkzhcj,decimal jccscj, decimal fscj)
		{
			DataTable dt = new Comm().GetList("select * from zcjqzwh_tms where nd='"+SqlStr(this.drpnd.SelectedValue)+"'  order by nd,lbid desc ").Tables[0];
			decimal zhcj=0,bkzhxs = 0,jccjxs = 0, fscjxs = 0, bkzhmf = 0, jccjmf = 0, fscjmf = 0,zcjmf = 0;
			decimal jccjxs1 = 0, fscjxs1 = 0, jccjmf1 = 0, fscjmf1 = 0, zcjmf1 = 0;
			if (dt.Rows.Count > 0)
			{
				bkzhxs = decimal.Parse(dt.Rows[0]["pscjxs"].ToString());
				bkzhmf = decimal.Parse(dt.Rows[0]["pscjmf"].ToString());
				jccjxs = decimal.Parse(dt.Rows[0]["jccjxs"].ToString());
				jccjmf = decimal.Parse(dt.Rows[0]["jccjmf"].ToString());
				fscjxs = decimal.Parse(dt.Rows[0]["fscjxs"].ToString());
				fscjmf = decimal.Parse(dt.Rows[0]["fscjmf"].ToString());
				zcjmf = decimal.Parse(dt.Rows[0]["zcjmf"].ToString());

				if (dt.Rows.Count > 1)
				{
				jccjxs1 = decimal.Parse(dt.Rows[1]["jccjxs"].ToString());
				jccjmf1 = decimal.Parse(dt.Rows[1]["jccjmf"].ToString());
				fscjxs1 = decimal.Parse(dt.Rows[1]["fscjxs"].ToString());
				fscjmf1 = decimal.Parse(dt.Rows[1]["fscjmf"].ToString());
				zcjmf1 = decimal.Parse(dt.Rows[1]["zcjmf"].ToString());
				}
			}
			// rdowx uses only row 1 and leaves out bkzhcj; otherwise all three terms use row 0.
			if (rdowx.Checked)
			{
				zhcj = jccscj/jccjmf1*zcjmf1*jccjxs1/100 + fscj/fscjmf1*zcjmf1*fscjxs1/100;
				return decimal.Round(zhcj,6);
			}
			else
			{
				// Example: bkzhcj 80 of 100, jccscj 60 of 100, fscj 90 of 100, zcjmf 100 and
				// coefficients 50, 20 and 30 give 40 + 12 + 27 = 79, rounded to 6 places.
				zhcj = bkzhcj/bkzhmf*zcjmf*bkzhxs/100+jccscj/jccjmf*zcjmf*jccjxs/100+fscj/fscjmf*zcjmf*fscjxs/100;
				return decimal.Round(zhcj,6);
			}
		}

		private void drpnd_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Rebinds yx and then zy for the new year but leaves the grid alone; it refreshes on
			// the next Image3 click or list change.
			BindYx();
			BindZy();
		}

		/// <summary>
		/// Same checks and batch as cmdAdd_Click, except tjbj is written as '1' for every listed
		/// row; for restricted users, ItemDataBound then disables all score boxes on those rows.
		/// </summary>
		private void btntj_Click(object sender, System.EventArgs e)
		{
			if(drpyx.SelectedValue=="")
				PageCtrl.ShowMessage(this,"请选择院系");
			else
			{
				string sFlag="";
				foreach(DataGridItem item in dgData.Items)
				{
					TextBox txtbkzhcj=(TextBox)item.FindControl("txtbkzhcj");
					TextBox txtjccscj=(TextBox)item.FindControl("txtjccscj");
					TextBox txtfscj=(TextBox)item.FindControl("txtfscj");
					string xm=item.Cells[1].Text;
					if(txtbkzhcj!=null && txtjccscj!=null && txtfscj!=null)
					{
						if(txtbkzhcj.Text.Trim()!="")
						{
							try{decimal.Parse(txtbkzhcj.Text);}
							catch{sFlag+="姓名为:"+ xm +"的学生录入的分数不是合法数值!\\n\\r";}
						}
						if(txtjccscj.Text.Trim()!="")
						{
							try{decimal.Parse(txtjccscj.Text);}
							catch{sFlag+="姓名为:"+ xm +"的学生录入的分数不是合法数值!\\n\\r";}
						}
						if(txtfscj.Text.Trim()!="")
						{
							try{decimal.Parse(txtfscj.Text);}
							catch{sFlag+="姓名为:"+ xm +"的学生录入的分数不是合法数值!\\n\\r";}
						}
					}
				}
				if(sFlag.Length!=0)
					PageCtrl.ShowMessage(this,sFlag);
				else
				{
					decimal bkzhcj=0,jccscj=0,fscj=0,zcj=0;
					string sql="";
					foreach(DataGridItem item in dgData.Items)
					{
						TextBox txtbkzhcj=(TextBox)item.FindControl("txtbkzhcj");
						TextBox txtjccscj=(TextBox)item.FindControl("txtjccscj");
						TextBox txtfscj=(TextBox)item.FindControl("txtfscj");	
						Label lblzcj=(Label)item.FindControl("lblzcj");
						if(txtbkzhcj!=null && txtjccscj!=null && lblzcj!=null && txtfscj!=null)
						{
							if(txtbkzhcj.Text.Trim()!="")
								bkzhcj = decimal.Parse(txtbkzhcj.Text);
							else
								bkzhcj = 0;
							if(txtjccscj.Text.Trim()!="")
								jccscj = decimal.Parse(txtjccscj.Text);
							else
								jccscj = 0;
							if(txtfscj.Text.Trim()!="")
								fscj = decimal.Parse(txtfscj.Text);
							else
								fscj = 0;
							if(lblzcj.Text.Trim()!="")
								zcj = decimal.Parse(lblzcj.Text);
							else
								zcj	=0;
						}
						sql+=" delete from zs_ss_tmscj where sqbh='"+ SqlStr(item.Cells[0].Text)+"' ";
						sql+=" insert into zs_ss_tmscj (sqbh,bkzhcj,jccscj,fscj,zcj,pm,tjbj)";
						sql+=" select '"+SqlStr(item.Cells[0].Text)+"','"+ bkzhcj+"','"+ jccscj+"','"+ fscj+"',";

						sql+=" '"+ zcj+"',null,'1'  ";

						sql+="   delete from jccscj_tms where nd='"+SqlStr(this.drpnd.SelectedValue)+"'and xh='"+SqlStr(item.Cells[1].Text)+"' ";
						sql+=" insert into jccscj_tms(nd,xh,jccscj) select '"+SqlStr(this.drpnd.SelectedValue)+"','"+SqlStr(item.Cells[1].Text)+"','"+jccscj+"'";

					}
					new Comm().ExecuteSql(sql);
					PageCtrl.ShowMessage(this,"保存成功");
					BindData();
				}	
			}
		}

		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			// Handlers are attached before base.OnInit, so they are in place when Load fires.
			base.OnInit(e);
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.drpnd.SelectedIndexChanged += new System.EventHandler(this.drpnd_SelectedIndexChanged);
			this.drpyx.SelectedIndexChanged += new System.EventHandler(this.drpyx_SelectedIndexChanged);
			this.drpzy.SelectedIndexChanged += new System.EventHandler(this.drpzy_SelectedIndexChanged);
			this.rdowx.CheckedChanged += new System.EventHandler(this.rdowx_CheckedChanged);
			this.rdobx.CheckedChanged += new System.EventHandler(this.rdobx_CheckedChanged);
			this.cmdPint.Click += new System.EventHandler(this.cmdPint_Click);
			this.cmdAdd.Click += new System.EventHandler(this.cmdAdd_Click);
			this.btntj.Click += new System.EventHandler(this.btntj_Click);
			this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
			this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
			this.dgData.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemDataBound);
			this.Image3.ServerClick += new System.Web.UI.ImageClickEventHandler(this.Image3_ServerClick);
			this.Imagebutton1.Click += new System.Web.UI.ImageClickEventHandler(this.Imagebutton1_Click);
			this.cmdRefresh.Click += new System.EventHandler(this.cmdRefresh_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void rdobx_CheckedChanged(object sender, System.EventArgs e)
		{
			// Switching between rdobx and rdowx rebinds the grid, which changes the row filter in
			// BuildSQL along with the maxima and formula used for totals.
			BindData();
		}

		private void rdowx_CheckedChanged(object sender, System.EventArgs e)
		{
			BindData();	
		}

		private void cmdPint_Click(object sender, System.EventArgs e)
		{
			// Passes the current query and a title to tmscjdy.aspx through Session, then opens
			// that page in a new window with a startup script; the title names the selected yx or
			// all yx.
			Session["tmscj_sql"]=BuildSQL();
			if(this.drpyx.SelectedValue!="")
			{
				Session["tmscj_zsnd"]=this.drpnd.SelectedValue+ "年" + this.drpyx.SelectedItem.Text.Trim() + "免试生成绩";
			}
			else
			{
				Session["tmscj_zsnd"]=this.drpnd.SelectedValue+"年各院系考生成绩";
			}
			this.Page.RegisterStartupScript("1","<script language=javascript>window.open('tmscjdy.aspx')</script>");
		}

		private void Imagebutton1_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// ContentLength is 0 when no file was chosen.
			if(this.upFile.PostedFile.ContentLength<=0)
				PageCtrl.ShowMessage(this,"请选择上传的数据文件!");
			else
			{

				// The type is read from the last three characters of the client file name,
				// upper-cased, so "a.xls" and "A.XLS" both pass.
				string sLx=this.upFile.PostedFile.FileName.Substring(this.upFile.PostedFile.FileName.Length-3,3).ToUpper();
				if(sLx!="DBF" & sLx!="XLS" & sLx!="MDB" & sLx!="XML" )
				{
					PageCtrl.ShowMessage(this,"请选择正确的ACCESS/EXCEL/DBF/XML文件!");
				}
				else
				{
					// UploadFile must run first: it sets sUploadPath and returns the bare file
					// name that DataImp reads back from the field.
					this.sFileName=UploadFile();
					try
					{
						if(DataImp())
							this.BindData();
					}
					catch(Exception ep)
					{
						PageCtrl.ShowMessage(this,ep.Message);
						this.BindData();
					}
				}
			}
		}
		//上传文件
		private string UploadFile()
		{
			if(this.upFile.PostedFile.ContentLength > 0)
			{
				string sFileName=this.upFile.PostedFile.FileName;
				// Splitting on both separators keeps only the last segment when the browser sends
				// a full client path.
				string[] s = sFileName.Split('\\','/');
				sFileName = s[s.Length - 1];
				int i=this.upFile.PostedFile.ContentLength;
				string j=this.upFile.PostedFile.ContentType;
				//上传路径
				string sUploadFolder="./uploadfiles/"+ DateTime.Now.ToString("yyyy")+"/";
				this.sUploadPath=sUploadFolder;
				if(!Directory.Exists(Server.MapPath(sUploadFolder))) 
					Directory.CreateDirectory(Server.MapPath(sUploadFolder));  
				sUploadFolder=Server.MapPath(sUploadFolder);
				this.upFile.PostedFile.SaveAs( sUploadFolder + @"/" + sFileName);
				return sFileName;
			}
			else
				return "";
		}

		private static string SqlStr(string value)
		{
			// Doubles each single quote so the value stays inside a single-quoted SQL literal, for
			// example a'b becomes a''b; null becomes an empty string.
			return value == null ? "" : value.Replace("'", "''");
		}

		// 导入基础成绩
		private bool DataImp()
		{
			string sFile=this.sFileName ;   
			string sFileType=sFile.Substring(sFile.Length-3,3).ToUpper();
			//获取上传路径（绝对路径）
			string sUploadFolder=Server.MapPath(this.sUploadPath);
			string sRetMsg="";
			DataSet dataSet=new DataSet();
			// Imagebutton1_Click has already limited the extension, so exactly one branch runs;
			// only the MDB branch passes a full file path, while the others pass folder and file
			// name separately.
			if(sFileType=="MDB")
			{
				SystemFramework.DbFileMapDataSet dbFileMapDataSet=new SystemFramework.DbFileMapDataSet(System.IO.Path.Combine(sUploadFolder,sFile),sFile,SystemFramework.DbFileMapDataSet.TableType.ACCESS);
				dataSet=dbFileMapDataSet.Convert();
			}
			if(sFileType=="DBF")
			{
				SystemFramework.DbFileMapDataSet dbFileMapDataSet=new SystemFramework.DbFileMapDataSet(sUploadFolder,sFile,SystemFramework.DbFileMapDataSet.TableType.DBASE);
				dataSet=dbFileMapDataSet.Convert();
			}
			if(sFileType=="XLS")
			{
				SystemFramework.DbFileMapDataSet dbFileMapDataSet=new SystemFramework.DbFileMapDataSet(sUploadFolder,sFile,SystemFramework.DbFileMapDataSet.TableType.EXCEL);
				dataSet=dbFileMapDataSet.Convert();
			}
			if(sFileType=="XML")
			{
				SystemFramework.DbFileMapDataSet dbFileMapDataSet=new SystemFramework.DbFileMapDataSet(sUploadFolder,sFile,SystemFramework.DbFileMapDataSet.TableType.XMLFILE);
				dataSet=dbFileMapDataSet.Convert();
			}
			int cnt=0;
			string skey="";
			// The first table must have xh and jccscj columns, and each row is written under the
			// drpnd1 year, not drpnd.
			foreach(DataRow dr in dataSet.Tables[0].Rows)
			{
				string sql;
				sql=" delete from jccscj_tms where nd='"+SqlStr(this.drpnd1.SelectedValue)+"'and xh='"+SqlStr(dr["xh"].ToString())+"' ";
				sql+=" insert into jccscj_tms(nd,xh,jccscj) select '"+SqlStr(this.drpnd1.SelectedValue)+"','"+SqlStr(dr["xh"].ToString())+"','"+SqlStr(dr["jccscj"].ToString())+"'";
				// Each row runs in its own call, so one failure doesn't stop the rest; cnt counts
				// failed rows and the message names the row's xh.
				try
				{
					new Comm().ExecuteSql(sql);
				}
				catch(Exception ex)
				{
					cnt=cnt+1;
					skey=dr["xh"].ToString();
					sRetMsg=sRetMsg+Tools.StringToAlert(ex.Message)+" 错误在第"+cnt+"行,关键字："+ skey +"'<br>";
				}
				

			} 
			// Success shows an alert and returns true; any failure throws the collected text, so
			// the method never returns false.
			if(sRetMsg.Length==0)
				this.Page.RegisterStartupScript("1","<script language=javascript>alert('导入成功');</script>");
			else
				throw new Exception(sRetMsg);
			return true;
		}
		
	}
}
