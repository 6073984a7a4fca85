/*
 * Edits three lists of entries for one user, named by the userid query string, which must equal
 * the session's loginuserid or the request gets a 403. On first load BindData reads the user's
 * rows from zs_bswb_zcxm, zs_bswb_cjxm and zs_bswb_shjl into numbered text boxes laid out in the
 * Htmlzcxm, Htmlcjxm and Htmlshjl tables. Both buttons rebuild all three lists: the Get methods
 * turn each numbered box set into a parameterised insert, and the click handlers put a delete for
 * the user before each group, run the whole batch as one command and redirect to the next or
 * previous page.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Admissions5.Component;
using Admissions5.SystemFramework;

namespace Web.Bswb
{
	public class bmxxedit3_xg : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Button btnSave;
		protected System.Web.UI.WebControls.ValidationSummary valSum;
		protected System.Web.UI.HtmlControls.HtmlTable tab1;
		protected System.Web.UI.WebControls.TextBox txtdwdm;
		protected System.Web.UI.WebControls.TextBox txtdwmc;

		protected System.Web.UI.WebControls.DropDownList drpbkyx;
		protected System.Web.UI.WebControls.DropDownList drpbkzy;
		protected System.Web.UI.WebControls.DropDownList drpyjfx;
		protected System.Web.UI.WebControls.DropDownList drpds;
		protected System.Web.UI.WebControls.DropDownList drpksfs;
		protected System.Web.UI.WebControls.DropDownList drpbklb;
		protected System.Web.UI.WebControls.DropDownList drpzxjh;

		protected System.Web.UI.WebControls.TextBox txtgddh;
		protected System.Web.UI.WebControls.TextBox txtyddh;
		protected System.Web.UI.WebControls.TextBox txtksdzyx;
		protected System.Web.UI.WebControls.TextBox txtdxwpdwszd;
		protected System.Web.UI.WebControls.TextBox txtdxwpdwszdm;
		protected System.Web.UI.WebControls.TextBox txtkstxdz;
		protected System.Web.UI.WebControls.TextBox txtkstxdzyzbm;
		protected System.Web.UI.WebControls.TextBox txtdxwpdw;
		protected System.Web.UI.WebControls.DropDownList drpkskm;

		protected System.Web.UI.WebControls.TextBox txtbyxx;
		protected System.Web.UI.WebControls.TextBox txtbyxx1;
		protected System.Web.UI.WebControls.TextBox txtbyxx2;
		protected System.Web.UI.WebControls.TextBox txtbyxx3;


		protected System.Web.UI.WebControls.Button btnback;
		protected System.Web.UI.HtmlControls.HtmlTableRow HtmlWpdwszd;
		protected System.Web.UI.HtmlControls.HtmlTableRow HtmlWpdw;
		protected System.Web.UI.WebControls.Button btn1;
		protected System.Web.UI.WebControls.Label lblbyxx;
		protected System.Web.UI.WebControls.Label lblbyxx1;
		protected System.Web.UI.WebControls.Label lblbyxx2;
		protected System.Web.UI.WebControls.Label lblbyxx3;

		/// <summary>
		/// Four boxes per entry row, suffixes 0 to 4; BindData and Getzcxm find them by building
		/// the id from the prefix plus the row index, so renaming a box or adding a sixth set needs
		/// matching changes in both.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtmcsj0;
		protected System.Web.UI.WebControls.TextBox txtxmjb0;
		protected System.Web.UI.WebControls.TextBox txtxmjf0;
		protected System.Web.UI.WebControls.TextBox txtwcqk0;
		protected System.Web.UI.WebControls.TextBox txtmcsj1;
		protected System.Web.UI.WebControls.TextBox txtxmjb1;
		protected System.Web.UI.WebControls.TextBox txtxmjf1;
		protected System.Web.UI.WebControls.TextBox txtwcqk1;
		protected System.Web.UI.WebControls.TextBox txtmcsj2;
		protected System.Web.UI.WebControls.TextBox txtxmjb2;
		protected System.Web.UI.WebControls.TextBox txtxmjf2;
		protected System.Web.UI.WebControls.TextBox txtwcqk2;
		protected System.Web.UI.WebControls.TextBox txtmcsj3;
		protected System.Web.UI.WebControls.TextBox txtxmjb3;
		protected System.Web.UI.WebControls.TextBox txtxmjf3;
		protected System.Web.UI.WebControls.TextBox txtwcqk3;
		protected System.Web.UI.WebControls.TextBox txtmcsj4;
		protected System.Web.UI.WebControls.TextBox txtxmjb4;
		protected System.Web.UI.WebControls.TextBox txtxmjf4;
		protected System.Web.UI.WebControls.TextBox txtwcqk4;

		/// <summary>
		/// Same layout for the second list: four boxes per entry, suffixes 0 to 4, looked up by
		/// BindData and Getcjxm from these prefixes.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtmchsj0;
		protected System.Web.UI.WebControls.TextBox txtjbjf0;
		protected System.Web.UI.WebControls.TextBox txtbrpx0;
		protected System.Web.UI.WebControls.TextBox txtwcdqk0;
		protected System.Web.UI.WebControls.TextBox txtmchsj1;
		protected System.Web.UI.WebControls.TextBox txtjbjf1;
		protected System.Web.UI.WebControls.TextBox txtbrpx1;
		protected System.Web.UI.WebControls.TextBox txtwcdqk1;
		protected System.Web.UI.WebControls.TextBox txtmchsj2;
		protected System.Web.UI.WebControls.TextBox txtjbjf2;
		protected System.Web.UI.WebControls.TextBox txtbrpx2;
		protected System.Web.UI.WebControls.TextBox txtwcdqk2;
		protected System.Web.UI.WebControls.TextBox txtmchsj3;
		protected System.Web.UI.WebControls.TextBox txtjbjf3;
		protected System.Web.UI.WebControls.TextBox txtbrpx3;
		protected System.Web.UI.WebControls.TextBox txtwcdqk3;
		protected System.Web.UI.WebControls.TextBox txtmchsj4;
		protected System.Web.UI.WebControls.TextBox txtjbjf4;
		protected System.Web.UI.WebControls.TextBox txtbrpx4;
		protected System.Web.UI.WebControls.TextBox txtwcdqk4;

		/// <summary>
		/// Three boxes per entry for the third list, suffixes 0 to 4, looked up by BindData and
		/// Getshjl.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txthjmcsj0;
		protected System.Web.UI.WebControls.TextBox txthjjb0;
		protected System.Web.UI.WebControls.TextBox txtbrdpx0;
		protected System.Web.UI.WebControls.TextBox txthjmcsj1;
		protected System.Web.UI.WebControls.TextBox txthjjb1;
		protected System.Web.UI.WebControls.TextBox txtbrdpx1;
		protected System.Web.UI.WebControls.TextBox txthjmcsj2;
		protected System.Web.UI.WebControls.TextBox txthjjb2;
		protected System.Web.UI.WebControls.TextBox txtbrdpx2;
		protected System.Web.UI.WebControls.TextBox txthjmcsj3;
		protected System.Web.UI.WebControls.TextBox txthjjb3;
		protected System.Web.UI.WebControls.TextBox txtbrdpx3;
		protected System.Web.UI.WebControls.TextBox txthjmcsj4;
		protected System.Web.UI.WebControls.TextBox txthjjb4;
		protected System.Web.UI.WebControls.TextBox txtbrdpx4;

		/// <summary>
		/// Tables whose Rows are walked when loading and saving; BindData treats row 0 of each as a
		/// header and puts record i into row i + 1.
		/// </summary>
		protected System.Web.UI.HtmlControls.HtmlTable Htmlzcxm;
		protected System.Web.UI.HtmlControls.HtmlTable Htmlcjxm;
		protected System.Web.UI.HtmlControls.HtmlTable Htmlshjl;

		Comm comm = new Comm();

		private void Page_Load(object sender, System.EventArgs e)
		{
			// Both the query-string userid and the session's loginuserid pass through Tools.IsNull
			// before the string comparison, and every later query uses the query-string value, so
			// this check is what ties the edited data to the logged-in user.
			if (Tools.IsNull(Request.QueryString["userid"],"").ToString() != Tools.IsNull(Session["loginuserid"],"").ToString())
			{
				// A mismatch answers 403 and ends the response before any data is read or bound.
				Response.StatusCode = 403;
				Response.End();
				return;
			}
			// Boxes are filled only on the first request; on postback the posted text must survive
			// so the save handlers read what the user typed rather than the stored values.
			if (!Page.IsPostBack)
				BindData();
		}

		private void BindData()
		{
			// The userid is put into the literal with single quotes doubled. Records come back in
			// the order the server returns them, and that order decides which numbered box set
			// each lands in.
			DataTable czsj = SQLHelper.ExecuteDataset(SQLHelper.CONN_STRING, "select * from zs_bswb_zcxm where userid='" + Tools.IsNull(Request.QueryString["userid"],"").ToString().Replace("'", "''") + "'").Tables[0];
			if (czsj.Rows.Count > 0)
			{
				// Record i goes to the boxes with suffix i in row i + 1, so this expects at most
				// five records per user, one per box set; a sixth record has no txtmcsj5 to
				// receive it.
				for (int i = 0; i < czsj.Rows.Count; i++)
				{
					TextBox t1 = (TextBox)Htmlzcxm.Rows[i + 1].Cells[0].FindControl("txtmcsj" + i);
					t1.Text = czsj.Rows[i]["zcxmmcsj"].ToString();

					TextBox t2 = (TextBox)Htmlzcxm.Rows[i + 1].Cells[0].FindControl("txtxmjb" + i);
					t2.Text = czsj.Rows[i]["zcxmxmjb"].ToString();

					TextBox t3 = (TextBox)Htmlzcxm.Rows[i + 1].Cells[0].FindControl("txtxmjf" + i);
					t3.Text = czsj.Rows[i]["zcxmxmjf"].ToString();

					TextBox t4 = (TextBox)Htmlzcxm.Rows[i + 1].Cells[0].FindControl("txtwcqk" + i);
					t4.Text = czsj.Rows[i]["zcxmwcqk"].ToString();

				}
			}

			// Same pattern for zs_bswb_cjxm, with its four columns mapped onto the txtmchsj,
			// txtjbjf, txtbrpx and txtwcdqk boxes.
			DataTable qcsj = SQLHelper.ExecuteDataset(SQLHelper.CONN_STRING, "select * from zs_bswb_cjxm where userid='" + Tools.IsNull(Request.QueryString["userid"],"").ToString().Replace("'", "''") + "'").Tables[0];
			if (qcsj.Rows.Count > 0)
			{
				for (int i = 0; i < qcsj.Rows.Count; i++)
				{
					TextBox t1 = (TextBox)Htmlcjxm.Rows[i + 1].Cells[0].FindControl("txtmchsj" + i);
					t1.Text = qcsj.Rows[i]["cjxmmcsj"].ToString();

					TextBox t2 = (TextBox)Htmlcjxm.Rows[i + 1].Cells[0].FindControl("txtjbjf" + i);
					t2.Text = qcsj.Rows[i]["cjxmjbjf"].ToString();

					TextBox t3 = (TextBox)Htmlcjxm.Rows[i + 1].Cells[0].FindControl("txtbrpx" + i);
					t3.Text = qcsj.Rows[i]["cjxmbrpx"].ToString();

					TextBox t4 = (TextBox)Htmlcjxm.Rows[i + 1].Cells[0].FindControl("txtwcdqk" + i);
					t4.Text = qcsj.Rows[i]["cjxmwcqk"].ToString();

				}
			}

			// zs_bswb_shjl supplies three columns, so each row here fills three boxes instead of
			// four.
			DataTable dsj = SQLHelper.ExecuteDataset(SQLHelper.CONN_STRING, "select * from zs_bswb_shjl where userid='" + Tools.IsNull(Request.QueryString["userid"],"").ToString().Replace("'", "''") + "'").Tables[0];
			if (dsj.Rows.Count > 0)
			{
				for (int i = 0; i < dsj.Rows.Count; i++)
				{
					TextBox t1 = (TextBox)Htmlshjl.Rows[i + 1].Cells[0].FindControl("txthjmcsj" + i);
					t1.Text = dsj.Rows[i]["shjlmcsj"].ToString();

					TextBox t2 = (TextBox)Htmlshjl.Rows[i + 1].Cells[0].FindControl("txthjjb" + i);
					t2.Text = dsj.Rows[i]["shjlhjjb"].ToString();

					TextBox t3 = (TextBox)Htmlshjl.Rows[i + 1].Cells[0].FindControl("txtbrdpx" + i);
					t3.Text = dsj.Rows[i]["shjlbrpx"].ToString();
				}
			}

		}

		//主持课题
		private string Getzcxm(System.Web.UI.HtmlControls.HtmlTable tb, List<SqlParameter> parameters)
		{
			// Appends one insert per box set to the returned text and adds that set's parameters
			// to the caller's list, which btnSave_Click and btnback_Click share across all three
			// Get methods.
			System.Web.UI.HtmlControls.HtmlTable mytable = tb;
			string panduans = "";
			// Row index i doubles as the box suffix. With a header and five entry rows, i runs 0
			// to 5: FindControl on a row resolves the id through the row's naming container, so i
			// = 0 to 4 each find their set even while i points one row above it, and at i = 5 no
			// txtmcsj5 exists, reading .Text throws and the empty catch skips that index.
			for (int i = 0; i < mytable.Rows.Count; i++)
			{
				try
				{
					TextBox txt1 = (TextBox)mytable.Rows[i].FindControl("txtmcsj" + i);
					TextBox txt2 = (TextBox)mytable.Rows[i].FindControl("txtxmjb" + i);
					TextBox txt3 = (TextBox)mytable.Rows[i].FindControl("txtxmjf" + i);
					TextBox txt4 = (TextBox)mytable.Rows[i].FindControl("txtwcqk" + i);
					// Names carry the list prefix and the index, e.g. @zcxm2_1 to @zcxm2_4 for the
					// third set, so they never clash with each other or with the other lists'
					// parameters in the same batch.
					string name = "@zcxm" + i + "_";
					SqlParameter p1 = new SqlParameter(name + "1", txt1.Text);
					SqlParameter p2 = new SqlParameter(name + "2", txt2.Text);
					SqlParameter p3 = new SqlParameter(name + "3", txt3.Text);
					SqlParameter p4 = new SqlParameter(name + "4", txt4.Text);
					// Every found set is inserted, even when all its boxes are blank; values go
					// positionally after @userid, so zs_bswb_zcxm's columns must be userid
					// followed by these four fields in this order.
					panduans = panduans + "insert into zs_bswb_zcxm select @userid, " +
						name + "1," +
						name + "2," +
						name + "3," +
						name + "4 ";
					// Parameters are added only after the insert text is appended, and a failed
					// lookup throws before either step, so the SQL text and the parameter list
					// always stay in step.
					parameters.Add(p1);
					parameters.Add(p2);
					parameters.Add(p3);
					parameters.Add(p4);
				}
				catch
				{
				}
			}
			return panduans;
		}

		//参与课题
		private string Getcjxm(System.Web.UI.HtmlControls.HtmlTable tb, List<SqlParameter> parameters)
		{
			System.Web.UI.HtmlControls.HtmlTable mytable = tb;
			string panduans = "";
			for (int i = 0; i < mytable.Rows.Count; i++)
			{
				try
				{
					TextBox txt1 = (TextBox)mytable.Rows[i].FindControl("txtmchsj" + i);
					TextBox txt2 = (TextBox)mytable.Rows[i].FindControl("txtjbjf" + i);
					TextBox txt3 = (TextBox)mytable.Rows[i].FindControl("txtbrpx" + i);
					TextBox txt4 = (TextBox)mytable.Rows[i].FindControl("txtwcdqk" + i);
					// The @cjxm prefix keeps these names apart from Getzcxm's in the shared
					// parameter list.
					string name = "@cjxm" + i + "_";
					SqlParameter p1 = new SqlParameter(name + "1", txt1.Text);
					SqlParameter p2 = new SqlParameter(name + "2", txt2.Text);
					SqlParameter p3 = new SqlParameter(name + "3", txt3.Text);
					SqlParameter p4 = new SqlParameter(name + "4", txt4.Text);
					panduans = panduans + "insert into zs_bswb_cjxm select @userid, " +
						name + "1," +
						name + "2," +
						name + "3," +
						name + "4 ";
					parameters.Add(p1);
					parameters.Add(p2);
					parameters.Add(p3);
					parameters.Add(p4);
				}
				catch
				{
				}
			}
			return panduans;
		}

		//成果奖励
		private string Getshjl(System.Web.UI.HtmlControls.HtmlTable tb, List<SqlParameter> parameters)
		{
			System.Web.UI.HtmlControls.HtmlTable mytable = tb;
			string panduans = "";
			for (int i = 0; i < mytable.Rows.Count; i++)
			{
				try
				{
					TextBox txt1 = (TextBox)mytable.Rows[i].FindControl("txthjmcsj" + i);
					TextBox txt2 = (TextBox)mytable.Rows[i].FindControl("txthjjb" + i);
					TextBox txt3 = (TextBox)mytable.Rows[i].FindControl("txtbrdpx" + i);
					// Three values per set under the @shjl prefix; the insert supplies userid plus
					// these three fields, matching the three columns BindData reads from
					// zs_bswb_shjl.
					string name = "@shjl" + i + "_";
					SqlParameter p1 = new SqlParameter(name + "1", txt1.Text);
					SqlParameter p2 = new SqlParameter(name + "2", txt2.Text);
					SqlParameter p3 = new SqlParameter(name + "3", txt3.Text);
					panduans = panduans + "insert into zs_bswb_shjl select @userid, " +
						name + "1," +
						name + "2," +
						name + "3 ";
					parameters.Add(p1);
					parameters.Add(p2);
					parameters.Add(p3);
				}
				catch
				{
				}
			}
			return panduans;
		}

		private void btnSave_Click(object sender, System.EventArgs e)
		{
			string panduan = "";
			List<SqlParameter> parameters = new List<SqlParameter>();
			// This single @userid parameter is referenced by every delete here and every insert
			// the Get methods produce.
			parameters.Add(new SqlParameter("@userid", Tools.IsNull(Request.QueryString["userid"],"").ToString()));
			// Each list is replaced wholesale: the delete clears the user's old rows, then the
			// generated inserts add the current boxes, e.g. "delete from zs_bswb_zcxm where
			// userid=@userid insert into zs_bswb_zcxm select @userid, @zcxm0_1,...". Deleting
			// after inserting would remove the new rows, so this order must hold.
			panduan = panduan + "delete from zs_bswb_zcxm where userid=@userid " + Getzcxm(Htmlzcxm, parameters) + " ";
			panduan = panduan + "delete from zs_bswb_cjxm where userid=@userid " + Getcjxm(Htmlcjxm, parameters) + " ";
			panduan = panduan + "delete from zs_bswb_shjl where userid=@userid " + Getshjl(Htmlshjl, parameters) + " ";
			// All three delete/insert groups go to the server as one command text with every
			// parameter; the redirect is reached only if this call returns without throwing.
			SQLHelper.ExecuteNonQuery(SQLHelper.CONN_STRING, CommandType.Text, panduan, parameters.ToArray());
			string userid = Tools.IsNull(Request.QueryString["userid"],"").ToString();
			Response.Redirect("bmxxedit4_xg.aspx?userid=" + userid);
		}

		private void btnback_Click(object sender, System.EventArgs e)
		{
			//返回保存数据
			string panduan = "";
			List<SqlParameter> parameters = new List<SqlParameter>();
			parameters.Add(new SqlParameter("@userid", Tools.IsNull(Request.QueryString["userid"],"").ToString()));
			panduan = panduan + "delete from zs_bswb_zcxm where userid=@userid " + Getzcxm(Htmlzcxm, parameters) + " ";
			panduan = panduan + "delete from zs_bswb_cjxm where userid=@userid " + Getcjxm(Htmlcjxm, parameters) + " ";
			panduan = panduan + "delete from zs_bswb_shjl where userid=@userid " + Getshjl(Htmlshjl, parameters) + " ";
			SQLHelper.ExecuteNonQuery(SQLHelper.CONN_STRING, CommandType.Text, panduan, parameters.ToArray());
			string userid = Tools.IsNull(Request.QueryString["userid"],"").ToString();
			Response.Redirect("bmxxedit2_xg.aspx?userid=" + userid);
		}

		#region Web 窗体设计器生成的代码
		/// <summary>
		/// InitializeComponent attaches Load and both button handlers before base.OnInit, so they
		/// are in place when the page raises those events.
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
			this.btnback.Click += new System.EventHandler(this.btnback_Click);
			this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion
	}
}
