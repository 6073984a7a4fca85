/*
 * Builds a printable, read-only sheet of one applicant's doctoral registration record. On the
 * first load only, BindData reads one row from zs_bswbxxb, picked by the userid query string.
 * Subqueries in that query turn code columns into display text from lookup tables, and a second
 * query on zs_bszsbmsz supplies the year and unit name for the title. Plain columns are
 * HTML-encoded into Labels. Four columns hold delimited lists, which are split and spread across
 * fixed five-row label grids. Nothing is written back, and postbacks skip binding.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using Admissions5.Component;
using Admissions5.SystemFramework;
using Infragistics.WebUI.WebDataInput;

namespace Web.Bswb
{
	/// <summary>
	/// bmxxprint2 报名信息直接打印
	/// </summary>
	public class bmxxprint2 : System.Web.UI.Page
	{
		/// <summary>
		/// All Labels are filled only by BindData. A label whose column is not set keeps whatever
		/// text the page markup gives it.
		/// </summary>
		protected System.Web.UI.WebControls.Label lblxb;
		protected System.Web.UI.WebControls.Label lblsqbh;
		protected System.Web.UI.WebControls.Label lblTitle;
		protected System.Web.UI.WebControls.Label lblmz;
		protected System.Web.UI.WebControls.Label lblxmpy;
		protected System.Web.UI.WebControls.Label lblhf;
		protected System.Web.UI.WebControls.Label lblksly;
		protected System.Web.UI.WebControls.Label lblzjlx;
		protected System.Web.UI.WebControls.Label lblzjhm;
		protected System.Web.UI.WebControls.Label lblcsrq;
		protected System.Web.UI.WebControls.Label lblzzmm;
		protected System.Web.UI.WebControls.Label lblxyjr;
		protected System.Web.UI.WebControls.Label lblcsd;
		protected System.Web.UI.WebControls.Label lbljgd;
		protected System.Web.UI.WebControls.Label lblhkszd;
		protected System.Web.UI.WebControls.Label lbldsszd;
		protected System.Web.UI.WebControls.Label lbldaszdw;
		protected System.Web.UI.WebControls.Label lbldaszdwdz;
		protected System.Web.UI.WebControls.Label lbldaszdwyzbm;
		/// <summary>
		/// Work-history grid: row i is lblny{i}, lblzhdw{i} and lblrhzw{i}, filled three at a time
		/// from the split xxgzjl list.
		/// </summary>
		protected System.Web.UI.WebControls.Label lblny0;
		protected System.Web.UI.WebControls.Label lblny1;
		protected System.Web.UI.WebControls.Label lblny2;
		protected System.Web.UI.WebControls.Label lblny3;
		protected System.Web.UI.WebControls.Label lblny4;
		/// <summary>
		/// Reward and punishment grid: row i is lbljlcfsj{i}, lbljlcfdw{i} and lbljlcf{i}, filled
		/// three at a time from the split jlcf list.
		/// </summary>
		protected System.Web.UI.WebControls.Label lbljlcfsj0;
		protected System.Web.UI.WebControls.Label lbljlcfsj1;
		protected System.Web.UI.WebControls.Label lbljlcfsj2;
		protected System.Web.UI.WebControls.Label lbljlcfsj3;
		protected System.Web.UI.WebControls.Label lbljlcfsj4;
		protected System.Web.UI.WebControls.Label lbljlcfdw0;
		protected System.Web.UI.WebControls.Label lbljlcfdw1;
		protected System.Web.UI.WebControls.Label lbljlcfdw2;
		protected System.Web.UI.WebControls.Label lbljlcfdw3;
		protected System.Web.UI.WebControls.Label lbljlcfdw4;
		protected System.Web.UI.WebControls.Label lbljlcf0;
		protected System.Web.UI.WebControls.Label lbljlcf1;
		protected System.Web.UI.WebControls.Label lbljlcf2;
		protected System.Web.UI.WebControls.Label lbljlcf3;
		protected System.Web.UI.WebControls.Label lbljlcf4;
		protected System.Web.UI.WebControls.Label lblzhdw0;
		protected System.Web.UI.WebControls.Label lblrhzw0;
		protected System.Web.UI.WebControls.Label lblzhdw1;
		protected System.Web.UI.WebControls.Label lblrhzw1;
		protected System.Web.UI.WebControls.Label lblzhdw2;
		protected System.Web.UI.WebControls.Label lblrhzw2;
		protected System.Web.UI.WebControls.Label lblzhdw3;
		protected System.Web.UI.WebControls.Label lblrhzw3;
		protected System.Web.UI.WebControls.Label lblzhdw4;
		protected System.Web.UI.WebControls.Label lblrhzw4;
		/// <summary>
		/// Family grid: row i is lblxm{i}, lblybrgx{i}, lblgzdw{i} and lbllxdh{i}, filled four at a
		/// time from the split jtcy list. Note that lbllxdh0 and lbllxdh1 are declared apart from
		/// lbllxdh2 to lbllxdh4.
		/// </summary>
		protected System.Web.UI.WebControls.Label lblxm0;
		protected System.Web.UI.WebControls.Label lblxm1;
		protected System.Web.UI.WebControls.Label lblxm2;
		protected System.Web.UI.WebControls.Label lblxm3;
		protected System.Web.UI.WebControls.Label lblxm4;
		protected System.Web.UI.WebControls.Label lblybrgx0;
		protected System.Web.UI.WebControls.Label lblybrgx1;
		protected System.Web.UI.WebControls.Label lblybrgx2;
		protected System.Web.UI.WebControls.Label lblybrgx3;
		protected System.Web.UI.WebControls.Label lblybrgx4;
		protected System.Web.UI.WebControls.Label lblgzdw0;
		protected System.Web.UI.WebControls.Label lblgzdw1;
		protected System.Web.UI.WebControls.Label lblgzdw2;
		protected System.Web.UI.WebControls.Label lblgzdw3;
		protected System.Web.UI.WebControls.Label lblgzdw4;
		protected System.Web.UI.WebControls.Label lbllxdh0;
		protected System.Web.UI.WebControls.Label lbllxdh1;
		/// <summary>
		/// Representative-work grid: row i is lblkw{i} and lbllwzzmc{i}, filled in pairs from the
		/// split fblwzz list.
		/// </summary>
		protected System.Web.UI.WebControls.Label lblkw0;
		protected System.Web.UI.WebControls.Label lblkw1;
		protected System.Web.UI.WebControls.Label lblkw2;
		protected System.Web.UI.WebControls.Label lblkw3;
		protected System.Web.UI.WebControls.Label lblkw4;
		protected System.Web.UI.WebControls.Label lbllwzzmc0;
		protected System.Web.UI.WebControls.Label lbllwzzmc1;
		protected System.Web.UI.WebControls.Label lbllwzzmc2;
		protected System.Web.UI.WebControls.Label lbllwzzmc3;
		protected System.Web.UI.WebControls.Label lbllwzzmc4;
		protected System.Web.UI.WebControls.Label lbllxdh2;
		protected System.Web.UI.WebControls.Label lbllxdh3;
		protected System.Web.UI.WebControls.Label lbllxdh4;
		protected System.Web.UI.WebControls.Label lblhxsxwdw;
		protected System.Web.UI.WebControls.Label lblhxsxwzy;
		/// <summary>
		/// Receives the formatted xsxwny value, even though its name differs from the neighbouring
		/// lblhxsxw labels.
		/// </summary>
		protected System.Web.UI.WebControls.Label lblhswny;
		protected System.Web.UI.WebControls.Label lblhxsxwzsbh;
		protected System.Web.UI.WebControls.Label lblbkbydw;
		protected System.Web.UI.WebControls.Label lblbkbyzy;
		protected System.Web.UI.WebControls.Label lblbkbyny;
		protected System.Web.UI.WebControls.Label lblbkbyzsbh;
		protected System.Web.UI.WebControls.Label lblhbkxlxs;
		protected System.Web.UI.WebControls.Label lblhssxwdw;
		protected System.Web.UI.WebControls.Label lblhssxwzy;
		protected System.Web.UI.WebControls.Label lblhssxwny;
		protected System.Web.UI.WebControls.Label lblhssxwzsbh;
		protected System.Web.UI.WebControls.Label lblssbydw;
		protected System.Web.UI.WebControls.Label lblssbyzy;
		protected System.Web.UI.WebControls.Label lblssbyny;
		protected System.Web.UI.WebControls.Label lblssbyzsbh;
		protected System.Web.UI.WebControls.Label lblzhxwm;
		protected System.Web.UI.WebControls.Label lblzhxl;
		protected System.Web.UI.WebControls.Label lblzxszcxh;
		protected System.Web.UI.WebControls.Label lbldwmc;
		protected System.Web.UI.WebControls.Label lblbkyx;
		protected System.Web.UI.WebControls.Label lblbkzym;
		protected System.Web.UI.WebControls.Label lblbkzy;
		protected System.Web.UI.WebControls.Label lblbkbsxm;
		protected System.Web.UI.WebControls.Label lblyjfx;
		protected System.Web.UI.WebControls.Label lblksfs;
		protected System.Web.UI.WebControls.Label lblbklb;
		protected System.Web.UI.WebControls.Label lblzxjh;
		protected System.Web.UI.WebControls.Label lbldxwpdw;
		protected System.Web.UI.WebControls.Label lblkstxdz;
		protected System.Web.UI.WebControls.Label lblkstxdzyzbm;
		protected System.Web.UI.WebControls.Label lblgddh;
		protected System.Web.UI.WebControls.Label lblyddh;
		protected System.Web.UI.WebControls.Label lblksdzyx;
		protected System.Web.UI.WebControls.Label lblwgym;
		protected System.Web.UI.WebControls.Label lblwgymc;
		protected System.Web.UI.WebControls.Label lblywk1m;
		protected System.Web.UI.WebControls.Label lblywk1mc;
		protected System.Web.UI.WebControls.Label lblywk2m;
		protected System.Web.UI.WebControls.Label lblywk2mc;
		protected System.Web.UI.WebControls.Label lblxm;



		/// <summary>
		/// Binding runs only when IsPostBack is false, so a postback does not query the database
		/// again.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			if(!Page.IsPostBack)
				BindData();
		}

		/// <summary>
		/// Reads the applicant row and the settings row, then pushes every value into its label. If
		/// the applicant query returns no rows, it binds nothing at all, not even the title.
		/// </summary>
		private void BindData()
		{
			// The SELECT is built by string concatenation. For sex, a NULL xbm is treated as '1',
			// so only a non-NULL code other than '1' gives the second text.
			string strSql="select a.xm,xb=case when isnull(a.xbm,'1')='1' then '男' else '女' end,";
			// Only hfm equal to '0' gives the negative text. NULL, empty and any other code all
			// give the positive one.
			strSql+="hf=case when isnull(hfm,'')='0' then '否' else '是' end,";
			// Each scalar subquery returns NULL when no lookup row matches. NULL later prints as
			// an empty label, because DataRow values of DBNull convert to "".
			strSql+="mz=(select mz from dm_mz where mzm=a.mzm),xmpy,ksly=(select ksly from dm_ksly_bs where kslym=a.kslym),";
		
			strSql+="zjlx=(select zjlx from dm_zjlxm where zjlxm=a.zjlx),";
			// Style 120 formats as yyyy-mm-dd hh:mi:ss, and varchar(10) keeps only the first ten
			// characters. A stored datetime therefore prints as just its date part.
			strSql+="convert(varchar(10),csrq,120) as csrq,";
			strSql+="zzmm=(select zzmm from dm_zzmm where zzmmm=a.zzmmm),";
			// An empty or NULL code and code '3' both map to the negative text, and '1' and '2'
			// map to named categories. Any other code matches no WHEN and has no ELSE, so the
			// column is NULL and prints empty.
			strSql+="xyjr=case when isnull(xyjrm,'')='' then '否' when isnull(xyjrm,'')='3' then '否' when isnull(xyjrm,'')='1' then '军队在职干部' when isnull(xyjrm,'')='2' then '军校学员' end,";
			// Places such as csd, and jgd, hkszd and daszd below, all resolve through the same
			// dm_xzqh table, using a different code column on the applicant row.
			strSql+="zjhm,csd=(select dqmc from dm_xzqh where xzqh=a.csdm),";

			strSql+="jgd=(select dqmc from dm_xzqh where xzqh=a.jgdm),";
			strSql+="hkszd=(select dqmc from dm_xzqh where xzqh=a.hkszdm),";
			strSql+="daszd=(select dqmc from dm_xzqh where xzqh=a.daszdm),daszdw,";
			// xxgzjl, jlcf, jtcy and fblwzz come back raw. They are delimited lists that the
			// regions further down split into the label grids.
			strSql+="daszdwdz,daszdwyzbm,xxgzjl,jlcf,jtcy,fblwzz,xsxwdw,xsxwzymc,";
			strSql+="xsxwny,xsxwzsbh,bkbydwmc,bkbyzymc,bkbyny,bkbyzsbh,bkxxxs=(select dmmc from dm_bkxxxs_bs where dm=a.bkxxxs),";

			strSql+="ssxwdw,ssxwzymc,ssxwny,ssxwzsbh,ssbydw,ssbyzymc,ssbyny,ssbyzsbh,";
			strSql+="zhxw=(select dmmc from dm_xwlx_bs where dm=a.xwm),zhxl=(select xl from dm_zhxl_bs where xlm=a.xlm),";
			// bkzydm is selected as the raw code and bound to lblbkzym. The readable major name
			// comes from bkzymc on the next line.
			strSql+="zcxh,bkyx=(select xsmc from py_xs where xsbh=a.bkyxsm),bkzydm,";
			strSql+="bkzymc,";
			// The supervisor name is looked up in the gmis database by matching dsbh to the row's
			// bkbdbh.
			strSql+="dsxm=(select dsxm from gmis.dbo.xk_dsxx where dsbh=a.bkbdbh),";
			strSql+="bkyjfxmc,";
			strSql+="ksfs=(select dmmc from dm_ksfs_bs where dm=a.ksfsm),bklb=(select bklb from dm_bklbm_bs where bklbm=a.bklbm),";
			strSql+="zxjh=(select zxjh from dm_zxjh where zxjhm=a.zxjh),dxwpdw,txdz,yzbm,lxdh,yddh,dzxx,";
			// Each language or exam code comes with its name column. Further down, a name is
			// printed only when its code is non-empty.
			strSql+="wgym,wgymc,ywk1m,ywk1mc,ywk2m,ywk2mc";

			// A missing userid falls back to "" through Tools.IsNull. Single quotes are doubled so
			// that the value stays inside the SQL string literal.
			strSql+=" from zs_bswbxxb a where userid='"+Tools.IsNull(Request.QueryString["userid"],"").ToString().Replace("'","''")+"'";

			// Only the first table of the returned DataSet is used. Just Rows[0] is read later, so
			// any extra matching rows are ignored.
			DataTable dt=new Comm().GetList(strSql).Tables[0];

			// Settings are filtered to currentxq='1', and only the first such row feeds the title.
			DataTable dtzsnd=new Comm().GetList("select zsnd,dwmc from zs_bszsbmsz where currentxq='1'").Tables[0];
			if(dt.Rows.Count>0)
			{
				// The title is zsnd, then the fixed text 年报考, then dwmc, then the fixed suffix for
				// the doctoral information sheet. These two values are not HTML-encoded, unlike
				// the applicant fields.
				lblTitle.Text=dtzsnd.Rows[0]["zsnd"].ToString()+"年报考"+dtzsnd.Rows[0]["dwmc"].ToString()+"博士学位研究生信息表";
				// The application number shown is the userid exactly as passed in the query
				// string, encoded for HTML.
				lblsqbh.Text=HttpUtility.HtmlEncode(Tools.IsNull(Request.QueryString["userid"],"").ToString());

				// Label.Text is rendered as raw markup, so every applicant value goes through
				// HtmlEncode before it is assigned.
				lblxm.Text=HttpUtility.HtmlEncode(dt.Rows[0]["xm"].ToString());
				lblxb.Text=HttpUtility.HtmlEncode(dt.Rows[0]["xb"].ToString());
				lblhf.Text=HttpUtility.HtmlEncode(dt.Rows[0]["hf"].ToString());
				lblmz.Text=HttpUtility.HtmlEncode(dt.Rows[0]["mz"].ToString());
				lblxmpy.Text=HttpUtility.HtmlEncode(dt.Rows[0]["xmpy"].ToString());
				
				lblksly.Text=HttpUtility.HtmlEncode(dt.Rows[0]["ksly"].ToString());
				lblzjlx.Text=HttpUtility.HtmlEncode(dt.Rows[0]["zjlx"].ToString());
				lblzjhm.Text=HttpUtility.HtmlEncode(dt.Rows[0]["zjhm"].ToString());
				lblcsrq.Text=HttpUtility.HtmlEncode(dt.Rows[0]["csrq"].ToString());
				lblzzmm.Text=HttpUtility.HtmlEncode(dt.Rows[0]["zzmm"].ToString());
				lblxyjr.Text=HttpUtility.HtmlEncode(dt.Rows[0]["xyjr"].ToString());
				lblcsd.Text=HttpUtility.HtmlEncode(dt.Rows[0]["csd"].ToString());

				lbljgd.Text=HttpUtility.HtmlEncode(dt.Rows[0]["jgd"].ToString());
				lblhkszd.Text=HttpUtility.HtmlEncode(dt.Rows[0]["hkszd"].ToString());
				lbldsszd.Text=HttpUtility.HtmlEncode(dt.Rows[0]["daszd"].ToString());
				lbldaszdw.Text=HttpUtility.HtmlEncode(dt.Rows[0]["daszdw"].ToString());
				lbldaszdwdz.Text=HttpUtility.HtmlEncode(dt.Rows[0]["daszdwdz"].ToString());
				lbldaszdwyzbm.Text=HttpUtility.HtmlEncode(dt.Rows[0]["daszdwyzbm"].ToString());

				#region 工作经历

				// '#' is first turned into '|', so text using either separator splits the same
				// way. The parts are then read in groups of three: year-month, unit, post.
				string s=dt.Rows[0]["xxgzjl"].ToString().Replace("#","|");
				string[] myArray=s.Split('|');
				// A value with no separator splits into one element, and this also covers an empty
				// column. That case skips the whole grid, so a single undelimited entry is never
				// shown.
				if(myArray.Length>1)
				{	
					// count is the number of split parts, including empty ones. For example,
					// "a#b#c#" gives 4 parts with the last one empty.
					int count=myArray.Length;   

					// Each label is set only when the array reaches its index. Any count above 16
					// fails every check and leaves the grid blank. For example, "a#b#c#d" gives 4
					// parts: row 0 gets a, b and c, lblny1 gets d, and later labels keep their
					// defaults.
					if(count>=1&&count<=16) { lblny0.Text=HttpUtility.HtmlEncode(myArray[0].ToString());};
					if(count>=2&&count<=16){ lblzhdw0.Text=HttpUtility.HtmlEncode(myArray[1].ToString());};
					if(count>=3&&count<=16) { lblrhzw0.Text=HttpUtility.HtmlEncode(myArray[2].ToString());};

                    if (count >= 4 && count <= 16) { lblny1.Text = HttpUtility.HtmlEncode(myArray[3].ToString()); };
                    if (count >= 5 && count <= 16) { lblzhdw1.Text = HttpUtility.HtmlEncode(myArray[4].ToString()); };
                    if (count >= 6 && count <= 16) { lblrhzw1.Text = HttpUtility.HtmlEncode(myArray[5].ToString()); };
                    if (count >= 7 && count <= 16) { lblny2.Text = HttpUtility.HtmlEncode(myArray[6].ToString()); };
                    if (count >= 8 && count <= 16) { lblzhdw2.Text = HttpUtility.HtmlEncode(myArray[7].ToString()); };
                    if (count >= 9 && count <= 16) { lblrhzw2.Text = HttpUtility.HtmlEncode(myArray[8].ToString()); };
                    if (count >= 10 && count <= 16) { lblny3.Text = HttpUtility.HtmlEncode(myArray[9].ToString()); };
                    if (count >= 11 && count <= 16) { lblzhdw3.Text = HttpUtility.HtmlEncode(myArray[10].ToString()); };
                    if (count >= 12 && count <= 16) { lblrhzw3.Text = HttpUtility.HtmlEncode(myArray[11].ToString()); };
                    if (count >= 13 && count <= 16) { lblny4.Text = HttpUtility.HtmlEncode(myArray[12].ToString()); };
                    if (count >= 14 && count <= 16) { lblzhdw4.Text = HttpUtility.HtmlEncode(myArray[13].ToString()); };
                    // Index 14 is the last one read, so a 16th part, which can come from a
                    // trailing separator, is accepted but not displayed.
                    if (count >= 15 && count <= 16) { lblrhzw4.Text = HttpUtility.HtmlEncode(myArray[14].ToString()); };
				}

				#endregion

				#region 奖励惩处

				// Same split rule as the work history, in triples of time, unit and content, with
				// the same upper bound of 16 parts.
				string s2=dt.Rows[0]["jlcf"].ToString().Replace("#","|");
				string[] myArray2=s2.Split('|');
				// A jlcf value without any separator is skipped entirely, just as in the
				// work-history block.
				if(myArray2.Length>1)
				{	
					int count=myArray2.Length;   

                    if (count >= 1 && count <= 16) { lbljlcfsj0.Text = HttpUtility.HtmlEncode(myArray2[0].ToString()); };
                    if (count >= 2 && count <= 16) { lbljlcfdw0.Text = HttpUtility.HtmlEncode(myArray2[1].ToString()); };
                    if (count >= 3 && count <= 16) { lbljlcf0.Text = HttpUtility.HtmlEncode(myArray2[2].ToString()); };

                    if (count >= 4 && count <= 16) { lbljlcfsj1.Text = HttpUtility.HtmlEncode(myArray2[3].ToString()); };
                    if (count >= 5 && count <= 16) { lbljlcfdw1.Text = HttpUtility.HtmlEncode(myArray2[4].ToString()); };
                    if (count >= 6 && count <= 16) { lbljlcf1.Text = HttpUtility.HtmlEncode(myArray2[5].ToString()); };
                    if (count >= 7 && count <= 16) { lbljlcfsj2.Text = HttpUtility.HtmlEncode(myArray2[6].ToString()); };
                    if (count >= 8 && count <= 16) { lbljlcfdw2.Text = HttpUtility.HtmlEncode(myArray2[7].ToString()); };
                    if (count >= 9 && count <= 16) { lbljlcf2.Text = HttpUtility.HtmlEncode(myArray2[8].ToString()); };
                    if (count >= 10 && count <= 16) { lbljlcfsj3.Text = HttpUtility.HtmlEncode(myArray2[9].ToString()); };
                    if (count >= 11 && count <= 16) { lbljlcfdw3.Text = HttpUtility.HtmlEncode(myArray2[10].ToString()); };
                    if (count >= 12 && count <= 16) { lbljlcf3.Text = HttpUtility.HtmlEncode(myArray2[11].ToString()); };
                    if (count >= 13 && count <= 16) { lbljlcfsj4.Text = HttpUtility.HtmlEncode(myArray2[12].ToString()); };
                    if (count >= 14 && count <= 16) { lbljlcfdw4.Text = HttpUtility.HtmlEncode(myArray2[13].ToString()); };
                    // Five rows of three give 15 slots, so the reward grid never shows more than
                    // five entries.
                    if (count >= 15 && count <= 16) { lbljlcf4.Text = HttpUtility.HtmlEncode(myArray2[14].ToString()); };

				
				}

				#endregion

				#region 家庭成员

				// Family members use four fields each. The bound is 21 parts, which allows five
				// members plus one trailing empty part.
				string s3=dt.Rows[0]["jtcy"].ToString().Replace("#","|");
				string[] myArray3=s3.Split('|');
				if(myArray3.Length>1)
				{	
					int count=myArray3.Length;   

                    // For example, "name#rel#unit#tel#name2" gives 5 parts: row 0 is complete,
                    // lblxm1 gets name2, and the rest of row 1 stays untouched.
                    if (count >= 1 && count <= 21) { lblxm0.Text = HttpUtility.HtmlEncode(myArray3[0].ToString()); };
                    if (count >= 2 && count <= 21) { lblybrgx0.Text = HttpUtility.HtmlEncode(myArray3[1].ToString()); };
                    if (count >= 3 && count <= 21) { lblgzdw0.Text = HttpUtility.HtmlEncode(myArray3[2].ToString()); };
                    if (count >= 4 && count <= 21) { lbllxdh0.Text = HttpUtility.HtmlEncode(myArray3[3].ToString()); };

                    if (count >= 5 && count <= 21) { lblxm1.Text = HttpUtility.HtmlEncode(myArray3[4].ToString()); };
                    if (count >= 6 && count <= 21) { lblybrgx1.Text = HttpUtility.HtmlEncode(myArray3[5].ToString()); };
                    if (count >= 7 && count <= 21) { lblgzdw1.Text = HttpUtility.HtmlEncode(myArray3[6].ToString()); };
                    if (count >= 8 && count <= 21) { lbllxdh1.Text = HttpUtility.HtmlEncode(myArray3[7].ToString()); };
                    if (count >= 9 && count <= 21) { lblxm2.Text = HttpUtility.HtmlEncode(myArray3[8].ToString()); };
                    if (count >= 10 && count <= 21) { lblybrgx2.Text = HttpUtility.HtmlEncode(myArray3[9].ToString()); };
                    if (count >= 11 && count <= 21) { lblgzdw2.Text = HttpUtility.HtmlEncode(myArray3[10].ToString()); };
                    if (count >= 12 && count <= 21) { lbllxdh2.Text = HttpUtility.HtmlEncode(myArray3[11].ToString()); };
                    if (count >= 13 && count <= 21) { lblxm3.Text = HttpUtility.HtmlEncode(myArray3[12].ToString()); };
                    if (count >= 14 && count <= 21) { lblybrgx3.Text = HttpUtility.HtmlEncode(myArray3[13].ToString()); };
                    if (count >= 15 && count <= 21) { lblgzdw3.Text = HttpUtility.HtmlEncode(myArray3[14].ToString()); };
                    if (count >= 16 && count <= 21) { lbllxdh3.Text = HttpUtility.HtmlEncode(myArray3[15].ToString()); };

                    if (count >= 17 && count <= 21) { lblxm4.Text = HttpUtility.HtmlEncode(myArray3[16].ToString()); };
                    if (count >= 18 && count <= 21) { lblybrgx4.Text = HttpUtility.HtmlEncode(myArray3[17].ToString()); };
                    if (count >= 19 && count <= 21) { lblgzdw4.Text = HttpUtility.HtmlEncode(myArray3[18].ToString()); };
                    // Index 19 is the last field read. A 21st part, at index 20, is allowed by the
                    // bound but not shown.
                    if (count >= 20 && count <= 21) { lbllxdh4.Text = HttpUtility.HtmlEncode(myArray3[19].ToString()); };

				
				}

				#endregion

				#region 代表作

				// Representative works come in pairs: lblkw{i} gets the even index and
				// lbllwzzmc{i} gets the odd index. The list may have up to 11 parts.
				string s4=dt.Rows[0]["fblwzz"].ToString().Replace("#","|");
				string[] myArray4=s4.Split('|');
				if(myArray4.Length>1)
				{	
					int count=myArray4.Length;   

                    // Any list of 12 or more parts fails every check, so no works are shown at
                    // all.
                    if (count >= 1 && count <= 11) { lblkw0.Text = HttpUtility.HtmlEncode(myArray4[0].ToString()); };
                    if (count >= 2 && count <= 11) { lbllwzzmc0.Text = HttpUtility.HtmlEncode(myArray4[1].ToString()); };
                    if (count >= 3 && count <= 11) { lblkw1.Text = HttpUtility.HtmlEncode(myArray4[2].ToString()); };
                    if (count >= 4 && count <= 11) { lbllwzzmc1.Text = HttpUtility.HtmlEncode(myArray4[3].ToString()); };
                    if (count >= 5 && count <= 11) { lblkw2.Text = HttpUtility.HtmlEncode(myArray4[4].ToString()); };
                    if (count >= 6 && count <= 11) { lbllwzzmc2.Text = HttpUtility.HtmlEncode(myArray4[5].ToString()); };
                    if (count >= 7 && count <= 11) { lblkw3.Text = HttpUtility.HtmlEncode(myArray4[6].ToString()); };
                    if (count >= 8 && count <= 11) { lbllwzzmc3.Text = HttpUtility.HtmlEncode(myArray4[7].ToString()); };
                    if (count >= 9 && count <= 11) { lblkw4.Text = HttpUtility.HtmlEncode(myArray4[8].ToString()); };
                    if (count >= 10 && count <= 11) { lbllwzzmc4.Text = HttpUtility.HtmlEncode(myArray4[9].ToString()); };

				}

				#endregion

				


				// Degree and graduation details are bound directly. Only the year-month fields
				// below get reformatting.
				lblhxsxwdw.Text=HttpUtility.HtmlEncode(dt.Rows[0]["xsxwdw"].ToString());
				lblhxsxwzy.Text=HttpUtility.HtmlEncode(dt.Rows[0]["xsxwzymc"].ToString());
				// The stored value is read as four year digits followed by two month digits.
				// YYYYMM becomes YYYY年MM月, and an empty value leaves the label unset.
				if(dt.Rows[0]["xsxwny"].ToString()!="")
					lblhswny.Text=HttpUtility.HtmlEncode(dt.Rows[0]["xsxwny"].ToString().Substring(0,4)+"年"+dt.Rows[0]["xsxwny"].ToString().Substring(4,2)+"月");
				lblhxsxwzsbh.Text=HttpUtility.HtmlEncode(dt.Rows[0]["xsxwzsbh"].ToString());

				lblbkbydw.Text=HttpUtility.HtmlEncode(dt.Rows[0]["bkbydwmc"].ToString());
				lblbkbyzy.Text=HttpUtility.HtmlEncode(dt.Rows[0]["bkbyzymc"].ToString());
				// Same year-month rewrite for the undergraduate graduation date in bkbyny.
				if(dt.Rows[0]["bkbyny"].ToString()!="")
					lblbkbyny.Text=HttpUtility.HtmlEncode(dt.Rows[0]["bkbyny"].ToString().Substring(0,4)+"年"+dt.Rows[0]["bkbyny"].ToString().Substring(4,2)+"月");
				lblbkbyzsbh.Text=HttpUtility.HtmlEncode(dt.Rows[0]["bkbyzsbh"].ToString());
				// bkxxxs is the lookup text from dm_bkxxxs_bs, not the raw code stored on the
				// applicant row.
				lblhbkxlxs.Text=HttpUtility.HtmlEncode(dt.Rows[0]["bkxxxs"].ToString());

				lblhssxwdw.Text=HttpUtility.HtmlEncode(dt.Rows[0]["ssxwdw"].ToString());
				lblhssxwzy.Text=HttpUtility.HtmlEncode(dt.Rows[0]["ssxwzymc"].ToString());
				// Same year-month rewrite for the master's degree date.
				if(dt.Rows[0]["ssxwny"].ToString()!="")
					lblhssxwny.Text=HttpUtility.HtmlEncode(dt.Rows[0]["ssxwny"].ToString().Substring(0,4)+"年"+dt.Rows[0]["ssxwny"].ToString().Substring(4,2)+"月");
				lblhssxwzsbh.Text=HttpUtility.HtmlEncode(dt.Rows[0]["ssxwzsbh"].ToString());
				lblssbydw.Text=HttpUtility.HtmlEncode(dt.Rows[0]["ssbydw"].ToString());
				lblssbyzy.Text=HttpUtility.HtmlEncode(dt.Rows[0]["ssbyzymc"].ToString());
				// Same year-month rewrite for the master's graduation date.
				if(dt.Rows[0]["ssbyny"].ToString()!="")
					lblssbyny.Text=HttpUtility.HtmlEncode(dt.Rows[0]["ssbyny"].ToString().Substring(0,4)+"年"+dt.Rows[0]["ssbyny"].ToString().Substring(4,2)+"月");
				lblssbyzsbh.Text=HttpUtility.HtmlEncode(dt.Rows[0]["ssbyzsbh"].ToString());

				lblzhxwm.Text=HttpUtility.HtmlEncode(dt.Rows[0]["zhxw"].ToString());
				lblzhxl.Text=HttpUtility.HtmlEncode(dt.Rows[0]["zhxl"].ToString());
				lblzxszcxh.Text=HttpUtility.HtmlEncode(dt.Rows[0]["zcxh"].ToString());
                // This unit name comes from a separate scalar query on gmis.dbo.zs_bszsbmsz1, not
                // from the applicant row or the title settings. Unlike the neighbouring labels, it
                // is assigned without HtmlEncode.
                lbldwmc.Text = new Comm().ExecuteScalar("select dwmc from gmis.dbo.zs_bszsbmsz1").ToString();
				// lblbkzym shows the major code, and lblbkzy two lines down shows the major name.
				lblbkzym.Text=HttpUtility.HtmlEncode(dt.Rows[0]["bkzydm"].ToString());
				lblbkyx.Text=HttpUtility.HtmlEncode(dt.Rows[0]["bkyx"].ToString());
				lblbkzy.Text=HttpUtility.HtmlEncode(dt.Rows[0]["bkzymc"].ToString());
				// Shows the supervisor name resolved through the cross-database subquery in the
				// SELECT.
				lblbkbsxm.Text=HttpUtility.HtmlEncode(dt.Rows[0]["dsxm"].ToString());

				lblyjfx.Text=HttpUtility.HtmlEncode(dt.Rows[0]["bkyjfxmc"].ToString());
				lblksfs.Text=HttpUtility.HtmlEncode(dt.Rows[0]["ksfs"].ToString());
				lblbklb.Text=HttpUtility.HtmlEncode(dt.Rows[0]["bklb"].ToString());
				lblzxjh.Text=HttpUtility.HtmlEncode(dt.Rows[0]["zxjh"].ToString());
				lbldxwpdw.Text=HttpUtility.HtmlEncode(dt.Rows[0]["dxwpdw"].ToString());
				
				// The code label is always set. The paired name label is forced to "" when the
				// code is empty, so a leftover name is never printed without its code.
				lblwgym.Text=HttpUtility.HtmlEncode(dt.Rows[0]["wgym"].ToString());
				if(dt.Rows[0]["wgym"].ToString()=="")
					lblwgymc.Text="";
				else
					lblwgymc.Text=HttpUtility.HtmlEncode(dt.Rows[0]["wgymc"].ToString());
				// Same code-then-name rule for the first subject.
				lblywk1m.Text=HttpUtility.HtmlEncode(dt.Rows[0]["ywk1m"].ToString());
				if(dt.Rows[0]["ywk1m"].ToString()=="")
					lblywk1mc.Text="";
				else
					lblywk1mc.Text=HttpUtility.HtmlEncode(dt.Rows[0]["ywk1mc"].ToString());
				// Same code-then-name rule for the second subject.
				lblywk2m.Text=HttpUtility.HtmlEncode(dt.Rows[0]["ywk2m"].ToString());
				if(dt.Rows[0]["ywk2m"].ToString()=="")
					lblywk2mc.Text="";
				else
					lblywk2mc.Text=HttpUtility.HtmlEncode(dt.Rows[0]["ywk2mc"].ToString());

				// The contact columns feed labels with different names: lxdh goes to lblgddh, yddh
				// to lblyddh, and dzxx to lblksdzyx.
				lblkstxdz.Text=HttpUtility.HtmlEncode(dt.Rows[0]["txdz"].ToString());
				lblkstxdzyzbm.Text=HttpUtility.HtmlEncode(dt.Rows[0]["yzbm"].ToString());
				lblgddh.Text=HttpUtility.HtmlEncode(dt.Rows[0]["lxdh"].ToString());
				lblyddh.Text=HttpUtility.HtmlEncode(dt.Rows[0]["yddh"].ToString());
				lblksdzyx.Text=HttpUtility.HtmlEncode(dt.Rows[0]["dzxx"].ToString());				
			}

		}


		#region Web 窗体设计器生成的代码
		/// <summary>
		/// Page_Load is attached to Load through InitializeComponent before base.OnInit runs, so
		/// the handler is in place well before the load phase raises it.
		/// </summary>
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			// Calling the base class keeps the standard Init event and its handlers running after
			// the local wiring.
			base.OnInit(e);
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion
	}
}
