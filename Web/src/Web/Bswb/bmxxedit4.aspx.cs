/*
 * Lets a logged-in user fill in, save and finally submit a set of free-text fields and a photo,
 * but only inside an open/close date window read from the settings row where currentxq='1'.
 * Page_Load checks the session. On first load it uses that window to show either the edit table or
 * a message table, and fills the form through BindData. Every handler re-checks CanEdit before
 * writing. CanEdit combines the window with the user's sqshzt status. Save, back and submit each
 * replace the user's row in zs_bswb_qtxx with a delete followed by an insert. Submit then sets the
 * status to 1, which locks the form.
 */
namespace Web.Bswb{
	using System;
	using System.Data;
	using System.Drawing;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using System.Data.SqlClient;
	using Admissions5.Component;
	using Admissions5.Common;
	using Admissions5.SystemFramework;
	/// <summary>
	///		bmxxedit4 的摘要说明。
	/// </summary>
	public class bmxxedit4 : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Label lblmsg;
		protected System.Web.UI.WebControls.Button btnback;
		protected System.Web.UI.WebControls.Button Button1;
		protected System.Web.UI.WebControls.ValidationSummary valSum;
		/// <summary>
		/// Shown instead of tab1 when the window is closed; lblmsg explains why.
		/// </summary>
		protected System.Web.UI.HtmlControls.HtmlTable tab2;
		protected System.Web.UI.HtmlControls.HtmlTable tab1;
		protected System.Web.UI.WebControls.TextBox txtcbcg;
		protected System.Web.UI.WebControls.TextBox txtzbqk;
		protected System.Web.UI.WebControls.TextBox txtggfx;
		protected System.Web.UI.WebControls.TextBox txtzwwy;
		protected System.Web.UI.WebControls.TextBox txtbrzdwt;
		protected System.Web.UI.WebControls.TextBox txtzyshgxzdwt;
		protected System.Web.UI.WebControls.TextBox txtjsxmjzc;
		protected System.Web.UI.WebControls.TextBox txtjttxc;
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.Button btnsave;
		protected System.Web.UI.WebControls.TextBox txtbrzyjjly;
		protected System.Web.UI.WebControls.Image imgPhoto;
		protected System.Web.UI.HtmlControls.HtmlInputFile file1;
		protected System.Web.UI.WebControls.LinkButton LinkButton1;
		protected System.Web.UI.WebControls.TextBox txtbslwtm;
		protected System.Web.UI.WebControls.TextBox txtsslwtm;
		protected System.Web.UI.WebControls.TextBox txtwysp;
		protected System.Web.UI.WebControls.TextBox txtkszs;
		/// <summary>
		/// The row's dbrq value is written into this editor's Text as a plain string and read back
		/// the same way on save.
		/// </summary>
		protected Infragistics.WebUI.WebDataInput.WebDateTimeEdit txtdbrq;
		private void Page_Load(object sender, System.EventArgs e)
		{
			// Load runs before any click handler, and Redirect with true ends the request. The
			// handlers below therefore run only with a non-null loginuserid.
			if(Session["loginuserid"] ==null)
			{
				Response.Redirect("login.aspx",true);
			}
			else
			{
				if(!Page.IsPostBack)
				{
					// These headers make the browser fetch the form again instead of showing a
					// cached copy.
					Response.Buffer = true;
					Response.ExpiresAbsolute = System.DateTime.Now.AddDays(-1); 
					Response.Expires =0;
					Response.CacheControl= "no-cache";
					//判断当前时间与截止时间的关系
					System.DateTime endtime=System.DateTime.Now;
					System.DateTime begintime=System.DateTime.Now;
					// Style 120 cut to 10 characters yields a yyyy-mm-dd string, which
					// DateTime.Parse reads. An empty result leaves the bound at the current time,
					// and the query is then run a second time to parse it.
					if(new Comm().ExecuteScalar("select convert(varchar(10),isnull(wbjzrq,''),120) from zs_bszsbmsz where currentxq='1' ").ToString()!="")
					{endtime=System.DateTime.Parse(new Comm().ExecuteScalar("select convert(varchar(10),isnull(wbjzrq,''),120) from zs_bszsbmsz where currentxq='1'  ").ToString());}
					
					if(new Comm().ExecuteScalar("select convert(varchar(10),isnull(wbksrq,''),120) from zs_bszsbmsz where currentxq='1' ").ToString()!="")
					{begintime=System.DateTime.Parse(new Comm().ExecuteScalar("select convert(varchar(10),isnull(wbksrq,''),120) from zs_bszsbmsz where currentxq='1' ").ToString());}

					// The end date counts in full. With end date D, the form closes from midnight
					// at the start of D+1.
					if(System.DateTime.Now >= endtime.AddDays(1))
					{
						lblmsg.Text="报名截止时间:"+endtime.ToString("yyyy年MM月dd日")+
							", 已经过了报名时段,请与研究生院联系!";
						tab1.Visible=false;
						tab2.Visible=true;
					}
					else if(System.DateTime.Now <= begintime)
					{
						lblmsg.Text="报名开放时间:"+begintime.ToString("yyyy年MM月dd日")+"--"
							+endtime.ToString("yyyy年MM月dd日");
						tab1.Visible=false;
						tab2.Visible=true;
					}
					else
					{
						tab1.Visible=true;
						tab2.Visible=false;
					   BindData();	
					   // A false answer in the browser's confirm dialog returns false and cancels
					   // the postback.
					   Button1.Attributes.Add("onclick","return confirm('报名信息及照片信息提交后不可以修改，确认提交吗?')");
					}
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
			// Handlers are attached before base.OnInit, so they are in place before the Load
			// phase.
			base.OnInit(e);
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.LinkButton1.Click += new System.EventHandler(this.LinkButton1_Click);
			this.btnback.Click += new System.EventHandler(this.btnback_Click);
			this.btnsave.Click += new System.EventHandler(this.btnsave_Click);
			this.Button1.Click += new System.EventHandler(this.Button1_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		//SQL 字符串转义
		private static string SqlText(string value)
		{
			// Doubles each single quote so the value stays inside one quoted SQL literal. For
			// example, O'Neil becomes O''Neil. Null becomes an empty string.
			return value==null ? "" : value.Replace("'","''");
		}

		//判断当前是否在报名时段内且报名信息尚未提交
		private bool CanEdit()
		{
			// Int32.Parse throws if sqshzt is not numeric text.
			string bmshzt=new Comm().ExecuteScalar("select sqshzt from zs_bswbxxb where userid='"+SqlText(Tools.IsNull(Session["loginuserid"],"").ToString())  +"'").ToString();
			int zt=Int32.Parse(bmshzt);
			// Statuses 1, 2 and 4 lock editing whatever the date. Button1 sets 1 itself.
			if(zt==1||zt==2||zt==4)
			{
				return false;
			}
			System.DateTime endtime=System.DateTime.Now;
			System.DateTime begintime=System.DateTime.Now;
			string jzrq=new Comm().ExecuteScalar("select convert(varchar(10),isnull(wbjzrq,''),120) from zs_bszsbmsz where currentxq='1' ").ToString();
			if(jzrq!="")
			{endtime=System.DateTime.Parse(jzrq);}
			string ksrq=new Comm().ExecuteScalar("select convert(varchar(10),isnull(wbksrq,''),120) from zs_bszsbmsz where currentxq='1' ").ToString();
			if(ksrq!="")
			{begintime=System.DateTime.Parse(ksrq);}
			// The same window as Page_Load. With no end date, endtime is the call time plus one
			// day. With no start date, begintime is the call time, which a later Now passes.
			return System.DateTime.Now < endtime.AddDays(1) && System.DateTime.Now > begintime;
		}

		//取得数据
		private void BindData()
		{
			//获得基本信息
			Label1.Text=new Comm().ExecuteScalar("select xm from zs_bswbxxb where userid='"+ SqlText(Convert.ToString(Session["loginuserid"]))  +"'").ToString();	
            //获得其他信息
			DataTable dt=SQLHelper.ExecuteDataset(SQLHelper.CONN_STRING,CommandType.Text,"select * from zs_bswb_qtxx where userid='"+SqlText(Convert.ToString(Session["loginuserid"]))  +"'").Tables[0];
			// With no saved row, the boxes keep their markup values.
			if (dt.Rows.Count>0)
			{
				DataRow dr=dt.Rows[0];
				txtbrzyjjly.Text=dr["brzyjjly"].ToString();
				txtjttxc.Text=dr["jttxc"].ToString();
				txtjsxmjzc.Text=dr["jsxmjzc"].ToString();
				txtsslwtm.Text=dr["sslwtm"].ToString();
				txtdbrq.Text=dr["dbrq"].ToString();
				txtzyshgxzdwt.Text=dr["zyshgxzdwt"].ToString();
				txtbrzdwt.Text=dr["brzdwt"].ToString();
				txtzwwy.Text=dr["zwwy"].ToString();
				txtggfx.Text=dr["ggfx"].ToString();
				txtzbqk.Text=dr["zbqk"].ToString();
				txtcbcg.Text=dr["cbcg"].ToString();
				txtbslwtm.Text=dr["bslwtm"].ToString();
				txtwysp.Text=dr["wysp"].ToString();
				txtkszs.Text=dr["kszs"].ToString();
			}
			//判断相关当前字段是否可以编辑
			PageEnable();
			// The photo is stored by user id under ./zp; if no file exists yet, imgPhoto keeps its
			// markup URL.
			if(System.IO.File.Exists(Server.MapPath("./zp/"+Session["loginuserid"] .ToString()+".jpg")))
			{
			imgPhoto.ImageUrl="./zp/"+Session["loginuserid"] .ToString()+".jpg";
			}
		}


 
		private void btnback_Click(object sender, System.EventArgs e)
		{
			// When editing is not allowed, it leaves without saving anything.
			if(!CanEdit())
			{
				Response.Redirect("bmxxedit3.aspx");
				return;
			}
			string sqlstr="";
			// Delete then insert in one command text, so this code keeps at most one row per user.
			// The same statement is built in btnsave_Click and Button1_Click; any column change
			// must be made in all three.
			sqlstr=sqlstr+"delete from zs_bswb_qtxx where userid='"+SqlText(Session["loginuserid"].ToString())  +"' ";
            // Values are appended in exactly the order of this column list. The last value ends
            // without a comma.
            sqlstr=sqlstr+"insert into zs_bswb_qtxx ( userid,brzyjjly,jttxc,jsxmjzc,sslwtm,dbrq,zyshgxzdwt,brzdwt,zwwy,ggfx,zbqk,cbcg,bslwtm,wysp,kszs)" +
				" select '"+SqlText(Session["loginuserid"].ToString()) +"','"+SqlText(txtbrzyjjly.Text.Trim())+"','"+SqlText(txtjttxc.Text.Trim())+"','"+SqlText(txtjsxmjzc.Text.Trim()) +
				"',";
			sqlstr=sqlstr+"'"+SqlText(txtsslwtm.Text.Trim()) +"','"+SqlText(txtdbrq.Text.Trim()) +"','"+SqlText(txtzyshgxzdwt.Text.Trim()) +"','"+SqlText(txtbrzdwt.Text.Trim()) +
				"',";
			// Length limits apply to the trimmed text before quotes are doubled. For example, 150
			// characters in txtzwwy are stored as the first 100. The limits are 100 for zwwy, 300
			// for ggfx, zbqk, wysp and kszs, and 200 for cbcg; the other fields are not cut.
			if(txtzwwy.Text.Trim().Length>100)
				sqlstr=sqlstr +"'"+SqlText(txtzwwy.Text.Trim().Substring(0,100)) +"',";
			else
				sqlstr=sqlstr +"'"+SqlText(txtzwwy.Text.Trim()) +"',";
			if(txtggfx.Text.Trim().Length>300)
				sqlstr=sqlstr +"'"+SqlText(txtggfx.Text.Trim().Substring(0,300)) +"',";
			else
				sqlstr=sqlstr +"'"+SqlText(txtggfx.Text.Trim()) +"',";
			if(txtzbqk.Text.Trim().Length>300)
				sqlstr=sqlstr +"'"+SqlText(txtzbqk.Text.Trim().Substring(0,300)) +"',";
			else
				sqlstr=sqlstr +"'"+SqlText(txtzbqk.Text.Trim()) +"',";
			if(txtcbcg.Text.Trim().Length>200)
				sqlstr=sqlstr +"'"+SqlText(txtcbcg.Text.Trim().Substring(0,200)) +"',";
			else
				sqlstr=sqlstr +"'"+SqlText(txtcbcg.Text.Trim()) +"',";
			sqlstr=sqlstr+"'"+SqlText(txtbslwtm.Text.Trim()) +"',";
			if(txtwysp.Text.Trim().Length>300)
				sqlstr=sqlstr +"'"+SqlText(txtwysp.Text.Trim().Substring(0,300)) +"',";
			else
				sqlstr=sqlstr +"'"+SqlText(txtwysp.Text.Trim()) +"',";
			if(txtkszs.Text.Trim().Length>300)
				sqlstr=sqlstr +"'"+SqlText(txtkszs.Text.Trim().Substring(0,300)) +"' ";
			else
				sqlstr=sqlstr +"'"+SqlText(txtkszs.Text.Trim()) +"' ";
			SQLHelper.ExecuteNonQuery(SQLHelper.CONN_STRING,CommandType.Text,sqlstr);
			Response.Redirect("bmxxedit3.aspx");
		}

		private void Button1_Click(object sender, System.EventArgs e)
		{
			// PageEnable is called again so that a page now locked by status shows disabled
			// controls along with the message.
			if(!CanEdit())
			{
				PageEnable();
				PageCtrl.ShowMessage(this,"当前不可以修改报名信息!");
				return;
			}
			string sqlstr="";
			sqlstr=sqlstr+"delete from zs_bswb_qtxx where userid='"+SqlText(Session["loginuserid"].ToString())  +"' ";
            sqlstr=sqlstr+"insert into zs_bswb_qtxx ( userid,brzyjjly,jttxc,jsxmjzc,sslwtm,dbrq,zyshgxzdwt,brzdwt,zwwy,ggfx,zbqk,cbcg,bslwtm,wysp,kszs)" +
				" select '"+SqlText(Session["loginuserid"].ToString()) +"','"+SqlText(txtbrzyjjly.Text.Trim())+"','"+SqlText(txtjttxc.Text.Trim())+"','"+SqlText(txtjsxmjzc.Text.Trim()) +
				"',";
			sqlstr=sqlstr+"'"+SqlText(txtsslwtm.Text.Trim()) +"','"+SqlText(txtdbrq.Text.Trim()) +"','"+SqlText(txtzyshgxzdwt.Text.Trim()) +"','"+SqlText(txtbrzdwt.Text.Trim()) +
				"',";
			if(txtzwwy.Text.Trim().Length>100)
				sqlstr=sqlstr +"'"+SqlText(txtzwwy.Text.Trim().Substring(0,100)) +"',";
			else
				sqlstr=sqlstr +"'"+SqlText(txtzwwy.Text.Trim()) +"',";
			if(txtggfx.Text.Trim().Length>300)
				sqlstr=sqlstr +"'"+SqlText(txtggfx.Text.Trim().Substring(0,300)) +"',";
			else
				sqlstr=sqlstr +"'"+SqlText(txtggfx.Text.Trim()) +"',";
			if(txtzbqk.Text.Trim().Length>300)
				sqlstr=sqlstr +"'"+SqlText(txtzbqk.Text.Trim().Substring(0,300)) +"',";
			else
				sqlstr=sqlstr +"'"+SqlText(txtzbqk.Text.Trim()) +"',";
			if(txtcbcg.Text.Trim().Length>200)
				sqlstr=sqlstr +"'"+SqlText(txtcbcg.Text.Trim().Substring(0,200)) +"',";
			else
				sqlstr=sqlstr +"'"+SqlText(txtcbcg.Text.Trim()) +"',";
			sqlstr=sqlstr+"'"+SqlText(txtbslwtm.Text.Trim()) +"',";
			if(txtwysp.Text.Trim().Length>300)
				sqlstr=sqlstr +"'"+SqlText(txtwysp.Text.Trim().Substring(0,300)) +"',";
			else
				sqlstr=sqlstr +"'"+SqlText(txtwysp.Text.Trim()) +"',";
			if(txtkszs.Text.Trim().Length>300)
				sqlstr=sqlstr +"'"+SqlText(txtkszs.Text.Trim().Substring(0,300)) +"' ";
			else
				sqlstr=sqlstr +"'"+SqlText(txtkszs.Text.Trim()) +"' ";
			// The answers are written first; the status change below is a separate update through
			// the business object.
			SQLHelper.ExecuteNonQuery(SQLHelper.CONN_STRING,CommandType.Text,sqlstr);
			zs_bswbxxbData bdata=new zs_bswbxxbData();
			zs_bswbxxb l_business=new zs_bswbxxb();
			bdata=l_business.GetDetails(Tools.IsNull(Session["loginuserid"],"").ToString());
			// Status 1 marks the record submitted. From then on CanEdit returns false, and the
			// PageEnable call below disables the form.
			bdata.sqshzt="1";
			bdata.sqrq=System.DateTime.Now.ToString("yyyy-MM-dd");
			l_business.Update(bdata);
			PageEnable();
			PageCtrl.ShowMessage(this,"提交成功!");
		}

		/// <summary>
		/// Only ever disables. Nothing here re-enables a control for other statuses. file1 and
		/// LinkButton1 are left enabled, but the upload handler still checks CanEdit.
		/// </summary>
		private void PageEnable()
		{
			string bmshzt=new Comm().ExecuteScalar("select sqshzt from zs_bswbxxb where userid='"+SqlText(Tools.IsNull(Session["loginuserid"],"").ToString())  +"'").ToString();
            // The same locked statuses as CanEdit: 1, 2 and 4.
            if(Int32.Parse(bmshzt)==1||Int32.Parse(bmshzt)==2||Int32.Parse(bmshzt)==4)
			{
				txtbrzyjjly.Enabled=false;
				txtjttxc.Enabled=false;
				txtjsxmjzc.Enabled=false;
				txtsslwtm.Enabled=false;
				txtbslwtm.Enabled=false;
				txtwysp.Enabled=false;
				txtkszs.Enabled=false;
				txtdbrq.Enabled=false;
				txtzyshgxzdwt.Enabled=false;
				txtbrzdwt.Enabled=false;
				txtzwwy.Enabled=false;
				txtggfx.Enabled=false;
				txtzbqk.Enabled=false;
				txtcbcg.Enabled=false;
				Button1.Enabled=false;
				btnsave.Enabled=false;
			}
		}

		private void btnsave_Click(object sender, System.EventArgs e)
		{
			if(!CanEdit())
			{
				PageEnable();
				PageCtrl.ShowMessage(this,"当前不可以修改报名信息!");
				return;
			}
			string sqlstr="";
			sqlstr=sqlstr+"delete from zs_bswb_qtxx where userid='"+SqlText(Session["loginuserid"].ToString())  +"' ";
            sqlstr=sqlstr+"insert into zs_bswb_qtxx ( userid,brzyjjly,jttxc,jsxmjzc,sslwtm,dbrq,zyshgxzdwt,brzdwt,zwwy,ggfx,zbqk,cbcg,bslwtm,wysp,kszs)" +
				" select '"+SqlText(Session["loginuserid"].ToString()) +"','"+SqlText(txtbrzyjjly.Text.Trim())+"','"+SqlText(txtjttxc.Text.Trim())+"','"+SqlText(txtjsxmjzc.Text.Trim()) +
				"',";
			sqlstr=sqlstr+"'"+SqlText(txtsslwtm.Text.Trim()) +"','"+SqlText(txtdbrq.Text.Trim()) +"','"+SqlText(txtzyshgxzdwt.Text.Trim()) +"','"+SqlText(txtbrzdwt.Text.Trim()) +
				"',";
			if(txtzwwy.Text.Trim().Length>100)
				sqlstr=sqlstr +"'"+SqlText(txtzwwy.Text.Trim().Substring(0,100)) +"',";
			else
				sqlstr=sqlstr +"'"+SqlText(txtzwwy.Text.Trim()) +"',";
			if(txtggfx.Text.Trim().Length>300)
				sqlstr=sqlstr +"'"+SqlText(txtggfx.Text.Trim().Substring(0,300)) +"',";
			else
				sqlstr=sqlstr +"'"+SqlText(txtggfx.Text.Trim()) +"',";
			if(txtzbqk.Text.Trim().Length>300)
				sqlstr=sqlstr +"'"+SqlText(txtzbqk.Text.Trim().Substring(0,300)) +"',";
			else
				sqlstr=sqlstr +"'"+SqlText(txtzbqk.Text.Trim()) +"',";
			if(txtcbcg.Text.Trim().Length>200)
				sqlstr=sqlstr +"'"+SqlText(txtcbcg.Text.Trim().Substring(0,200)) +"',";
			else
				sqlstr=sqlstr +"'"+SqlText(txtcbcg.Text.Trim()) +"',";
			sqlstr=sqlstr+"'"+SqlText(txtbslwtm.Text.Trim()) +"',";
			if(txtwysp.Text.Trim().Length>300)
				sqlstr=sqlstr +"'"+SqlText(txtwysp.Text.Trim().Substring(0,300)) +"',";
			else
				sqlstr=sqlstr +"'"+SqlText(txtwysp.Text.Trim()) +"',";
			if(txtkszs.Text.Trim().Length>300)
				sqlstr=sqlstr +"'"+SqlText(txtkszs.Text.Trim().Substring(0,300)) +"' ";
			else
				sqlstr=sqlstr +"'"+SqlText(txtkszs.Text.Trim()) +"' ";
			// Unlike Button1_Click, this saves without changing sqshzt, so the user can keep
			// editing.
			SQLHelper.ExecuteNonQuery(SQLHelper.CONN_STRING,CommandType.Text,sqlstr);
			PageCtrl.ShowMessage(this,"保存成功!");
		}

		private void LinkButton1_Click(object sender, System.EventArgs e)
		{
			if(!CanEdit())
			{
				PageEnable();
				PageCtrl.ShowMessage(this,"当前不可以修改报名信息!");
				return;
			}
			try
			{
			// A missing or empty upload is turned into an exception so it reaches the same failure
			// message as any other error in this block.
			if(file1.PostedFile==null || file1.PostedFile.ContentLength==0)
				throw new System.IO.IOException();
			// The file is named <userid>.jpg whatever type was uploaded, and the path matches the
			// one BindData checks.
			file1.PostedFile.SaveAs(Server.MapPath("./zp/"+Session["loginuserid"] .ToString()+".jpg"));
			imgPhoto.ImageUrl="./zp/"+Session["loginuserid"] .ToString()+".jpg";
			}
			catch
			{
			PageCtrl.ShowMessage(this,"上传失败!请注意上传文件类型!");
			}
		}
	}
}
