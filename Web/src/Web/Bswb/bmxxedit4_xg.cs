/*
 * Edits an applicant's supplementary details, held as one row per userid in zs_bswb_qtxx, and
 * uploads the applicant's photo. Every request first requires the userid query value to equal the
 * session's loginuserid. On the first load, BindData fills the text boxes and the photo. btnback,
 * btnsave and Button1 all rewrite the row the same way: a delete and an insert sent as one batch.
 * They then differ: btnback goes to bmxxedit3_xg.aspx, btnsave only reports, and Button1 also
 * marks the application as submitted. LinkButton1 saves the upload as ./zp/{userid}.jpg.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using System.Data;
using FreeTextBoxControls;

using Admissions5.Component;
using Admissions5.SystemFramework;

namespace Web.Bswb
{
	public class bmxxedit4_xg : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Button btnback;
		protected System.Web.UI.WebControls.Button Button1;
		protected System.Web.UI.WebControls.ValidationSummary valSum;

		protected System.Web.UI.HtmlControls.HtmlTable tab1;
		protected System.Web.UI.WebControls.TextBox txtcbcg;
		protected System.Web.UI.WebControls.TextBox txtzbqk;
		protected System.Web.UI.WebControls.TextBox txtggfx;
		protected System.Web.UI.WebControls.TextBox txtzwwy;
		protected System.Web.UI.WebControls.TextBox txtbrzdwt;
		protected System.Web.UI.WebControls.TextBox txtzyshgxzdwt;
		protected System.Web.UI.WebControls.TextBox txtsslwtm;
		protected System.Web.UI.WebControls.TextBox txtjsxmjzc;
		protected System.Web.UI.WebControls.TextBox txtjttxc;
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.Button btnsave;
		protected System.Web.UI.WebControls.TextBox txtbrzyjjly;
		protected System.Web.UI.WebControls.Image imgPhoto;
		protected System.Web.UI.HtmlControls.HtmlInputFile file1;
		protected System.Web.UI.WebControls.LinkButton LinkButton1;
		protected System.Web.UI.WebControls.TextBox txtbslwtm;
		protected System.Web.UI.WebControls.TextBox txtwysp;
		protected System.Web.UI.WebControls.TextBox txtkszs;
		protected Infragistics.WebUI.WebDataInput.WebDateTimeEdit txtdbrq;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// This check sits outside the IsPostBack test, so it runs on postbacks too. Later code
			// can therefore treat the query userid and the session user as the same person.
			if(Tools.IsNull(Request.QueryString["userid"],"").ToString()!=Tools.IsNull(Session["loginuserid"],"").ToString())
			{
				Response.StatusCode=403;
				Response.End();
				return;
			}
			if(!this.Page.IsPostBack)
			{
				BindData();	
				this.Button1.Attributes.Add("onclick","return confirm('报名信息及照片信息提交后不可以修改，确认提交吗?')");
			}
		}

		/// <summary>
		/// Doubles single quotes so the text can be placed between quotes in the SQL strings built
		/// below; null becomes an empty string.
		/// </summary>
		private static string SqlText(object value)
		{
			return value==null ? "" : value.ToString().Replace("'","''");
		}

		private void BindData()
		{
			//报名考生姓名
			Label1.Text = new Comm().ExecuteScalar("select xm from zs_bswbxxb where userid='"+SqlText(Tools.IsNull(Request.QueryString["userid"],""))+"'").ToString();
			//附加信息
			System.Data.DataTable dt=SQLHelper.ExecuteDataset(SQLHelper.CONN_STRING,CommandType.Text,"select * from zs_bswb_qtxx where userid='"+SqlText(Tools.IsNull(Request.QueryString["userid"],""))+"'").Tables[0];

			// Only the first row is used. When the user has no row yet, the boxes keep their
			// default text.
			if(dt.Rows.Count>0)
			{
				System.Data.DataRow dr = dt.Rows[0];
				this.txtbrzyjjly.Text=dr["brzyjjly"].ToString();
				this.txtjttxc.Text=dr["jttxc"].ToString();
				this.txtjsxmjzc.Text=dr["jsxmjzc"].ToString();
				this.txtsslwtm.Text=dr["sslwtm"].ToString();
				this.txtdbrq.Text=dr["dbrq"].ToString();
				this.txtzyshgxzdwt.Text=dr["zyshgxzdwt"].ToString();
				this.txtbrzdwt.Text=dr["brzdwt"].ToString();
				this.txtzwwy.Text=dr["zwwy"].ToString();
				this.txtggfx.Text=dr["ggfx"].ToString();
				this.txtzbqk.Text=dr["zbqk"].ToString();
				this.txtcbcg.Text=dr["cbcg"].ToString();
				this.txtbslwtm.Text=dr["bslwtm"].ToString();
				this.txtwysp.Text=dr["wysp"].ToString();
				this.txtkszs.Text=dr["kszs"].ToString();
			}
						
			//查看照片信息
			if(System.IO.File.Exists(Server.MapPath("./zp/"+Tools.IsNull(Request.QueryString["userid"],"")+".jpg")))
				this.imgPhoto.ImageUrl="./zp/"+Tools.IsNull(Request.QueryString["userid"],"")+".jpg";
			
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
			this.LinkButton1.Click += new System.EventHandler(this.LinkButton1_Click);
			this.btnback.Click += new System.EventHandler(this.btnback_Click);
			this.btnsave.Click += new System.EventHandler(this.btnsave_Click);
			this.Button1.Click += new System.EventHandler(this.Button1_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		/// <summary>
		/// Despite the name, this handler saves before it navigates. It replaces the row and then
		/// redirects to bmxxedit3_xg.aspx with the same userid.
		/// </summary>
		private void btnback_Click(object sender, System.EventArgs e)
		{
			//保存更改
			string strsql="";
			// Deleting first means the insert always leaves exactly one row for the user, whether
			// or not a row existed before.
			strsql+="delete from zs_bswb_qtxx where userid='"+SqlText(Tools.IsNull(Request.QueryString["userid"],""))+"' ";

			//插入			
			strsql+="insert into zs_bswb_qtxx ( userid,brzyjjly,jttxc,jsxmjzc,sslwtm,dbrq,zyshgxzdwt,brzdwt,zwwy,ggfx,zbqk,cbcg,bslwtm,wysp,kszs) select '";
			strsql+=SqlText(Tools.IsNull(Request.QueryString["userid"],""))+"','"+SqlText(txtbrzyjjly.Text.Trim())+"','";
			strsql+=SqlText(txtjttxc.Text.Trim())+"','";
			strsql+=SqlText(txtjsxmjzc.Text.Trim())+"',";
			strsql+="'"+SqlText(txtsslwtm.Text.Trim())+"','";
			strsql+=SqlText(txtdbrq.Text.Trim())+"','";
			strsql+=SqlText(txtzyshgxzdwt.Text.Trim())+"','";
			strsql+=SqlText(txtbrzdwt.Text.Trim())+"',";
			// Limits are applied to the trimmed raw text before quotes are doubled, so at most
			// this many characters are stored. For example, a 150-character zwwy keeps its first
			// 100 characters. The other limits are 300 for ggfx, zbqk, wysp and kszs, and 200 for
			// cbcg. Fields without a check are passed whole.
			if(txtzwwy.Text.Trim().Length>100)
				strsql+="'"+SqlText(txtzwwy.Text.Trim().Substring(0,100))+"',";
			else
				strsql+="'"+SqlText(txtzwwy.Text.Trim())+"',";
			if(this.txtggfx.Text.Trim().Length>300)
				strsql+="'"+SqlText(txtggfx.Text.Trim().Substring(0,300))+"',";
			else
				strsql+="'"+SqlText(txtggfx.Text.Trim())+"',";
			if(txtzbqk.Text.Trim().Length>300)
				strsql+="'"+SqlText(txtzbqk.Text.Trim().Substring(0,300))+"',";
			else
				strsql+="'"+SqlText(txtzbqk.Text.Trim())+"',";
			if(txtcbcg.Text.Trim().Length>200)
				strsql+="'"+SqlText(txtcbcg.Text.Trim().Substring(0,200))+"',";
			else
				strsql+="'"+SqlText(txtcbcg.Text.Trim())+"',";
			strsql+="'"+SqlText(txtbslwtm.Text.Trim())+"',";
			if(txtwysp.Text.Trim().Length>300)
				strsql+="'"+SqlText(txtwysp.Text.Trim().Substring(0,300))+"',";
			else
				strsql+="'"+SqlText(txtwysp.Text.Trim())+"',";
			if(txtkszs.Text.Trim().Length>300)
				strsql+="'"+SqlText(txtkszs.Text.Trim().Substring(0,300))+"' ";
			else
				strsql+="'"+SqlText(txtkszs.Text.Trim())+"' ";
				
			// The delete and the insert go out as one command text, separated by a space.
			SQLHelper.ExecuteNonQuery(SQLHelper.CONN_STRING,CommandType.Text,strsql);

			string sesx=Tools.IsNull(Request.QueryString["userid"],"").ToString();
				
			Response.Redirect("bmxxedit3_xg.aspx?userid="+sesx);
		}

		/// <summary>
		/// Saves the same way as btnsave_Click and then sets sqshzt to "1" and sqrq to today as
		/// yyyy-MM-dd. The print page treats status "1" as not printable.
		/// </summary>
		private void Button1_Click(object sender, System.EventArgs e)
		{
			string strsql="";			

			strsql+="delete from zs_bswb_qtxx where userid='"+SqlText(Tools.IsNull(Request.QueryString["userid"],""))+"' ";

			//插入			
			strsql+="insert into zs_bswb_qtxx ( userid,brzyjjly,jttxc,jsxmjzc,sslwtm,dbrq,zyshgxzdwt,brzdwt,zwwy,ggfx,zbqk,cbcg,bslwtm,wysp,kszs) select '";
			strsql+=SqlText(Tools.IsNull(Request.QueryString["userid"],""))+"','"+SqlText(txtbrzyjjly.Text.Trim())+"','";
			strsql+=SqlText(txtjttxc.Text.Trim())+"','";
			strsql+=SqlText(txtjsxmjzc.Text.Trim())+"',";
			strsql+="'"+SqlText(txtsslwtm.Text.Trim())+"','";
			strsql+=SqlText(txtdbrq.Text.Trim())+"','";
			strsql+=SqlText(txtzyshgxzdwt.Text.Trim())+"','";
			strsql+=SqlText(txtbrzdwt.Text.Trim())+"',";
			if(txtzwwy.Text.Trim().Length>100)
				strsql+="'"+SqlText(txtzwwy.Text.Trim().Substring(0,100))+"',";
			else
				strsql+="'"+SqlText(txtzwwy.Text.Trim())+"',";
			if(this.txtggfx.Text.Trim().Length>300)
				strsql+="'"+SqlText(txtggfx.Text.Trim().Substring(0,300))+"',";
			else
				strsql+="'"+SqlText(txtggfx.Text.Trim())+"',";
			if(txtzbqk.Text.Trim().Length>300)
				strsql+="'"+SqlText(txtzbqk.Text.Trim().Substring(0,300))+"',";
			else
				strsql+="'"+SqlText(txtzbqk.Text.Trim())+"',";
			if(txtcbcg.Text.Trim().Length>200)
				strsql+="'"+SqlText(txtcbcg.Text.Trim().Substring(0,200))+"',";
			else
				strsql+="'"+SqlText(txtcbcg.Text.Trim())+"',";
			strsql+="'"+SqlText(txtbslwtm.Text.Trim())+"',";
			if(txtwysp.Text.Trim().Length>300)
				strsql+="'"+SqlText(txtwysp.Text.Trim().Substring(0,300))+"',";
			else
				strsql+="'"+SqlText(txtwysp.Text.Trim())+"',";
			if(txtkszs.Text.Trim().Length>300)
				strsql+="'"+SqlText(txtkszs.Text.Trim().Substring(0,300))+"' ";
			else
				strsql+="'"+SqlText(txtkszs.Text.Trim())+"' ";

			SQLHelper.ExecuteNonQuery(SQLHelper.CONN_STRING,CommandType.Text,strsql);

			//申请状态改为1
			Admissions5.Common.zs_bswbxxbData rsbm=new Admissions5.Common.zs_bswbxxbData();
			Admissions5.Component.zs_bswbxxb bmxx=new Admissions5.Component.zs_bswbxxb();
			// The session user is used here while the row above uses the query userid; the
			// Page_Load check makes them equal.
			rsbm=bmxx.GetDetails(Tools.IsNull(Session["loginuserid"],"").ToString());
			rsbm.sqshzt="1";
			rsbm.sqrq=System.DateTime.Now.ToString("yyyy-MM-dd");
			bmxx.Update(rsbm);

			PageCtrl.ShowMessage(this,"提交成功!");
		}

		/// <summary>
		/// Replaces the row with the current box contents and reports success; the application
		/// status is not changed.
		/// </summary>
		private void btnsave_Click(object sender, System.EventArgs e)
		{
			string strsql="";
			strsql+="delete from zs_bswb_qtxx where userid='"+SqlText(Tools.IsNull(Request.QueryString["userid"],""))+"' ";

			//插入			
			strsql+="insert into zs_bswb_qtxx ( userid,brzyjjly,jttxc,jsxmjzc,sslwtm,dbrq,zyshgxzdwt,brzdwt,zwwy,ggfx,zbqk,cbcg,bslwtm,wysp,kszs) select '";
			strsql+=SqlText(Tools.IsNull(Request.QueryString["userid"],""))+"','"+SqlText(txtbrzyjjly.Text.Trim())+"','";
			strsql+=SqlText(txtjttxc.Text.Trim())+"','";
			strsql+=SqlText(txtjsxmjzc.Text.Trim())+"',";
			strsql+="'"+SqlText(txtsslwtm.Text.Trim())+"','";
			strsql+=SqlText(txtdbrq.Text.Trim())+"','";
			strsql+=SqlText(txtzyshgxzdwt.Text.Trim())+"','";
			strsql+=SqlText(txtbrzdwt.Text.Trim())+"',";
			if(txtzwwy.Text.Trim().Length>100)
				strsql+="'"+SqlText(txtzwwy.Text.Trim().Substring(0,100))+"',";
			else
				strsql+="'"+SqlText(txtzwwy.Text.Trim())+"',";
			if(this.txtggfx.Text.Trim().Length>300)
				strsql+="'"+SqlText(txtggfx.Text.Trim().Substring(0,300))+"',";
			else
				strsql+="'"+SqlText(txtggfx.Text.Trim())+"',";
			if(txtzbqk.Text.Trim().Length>300)
				strsql+="'"+SqlText(txtzbqk.Text.Trim().Substring(0,300))+"',";
			else
				strsql+="'"+SqlText(txtzbqk.Text.Trim())+"',";
			if(txtcbcg.Text.Trim().Length>200)
				strsql+="'"+SqlText(txtcbcg.Text.Trim().Substring(0,200))+"',";
			else
				strsql+="'"+SqlText(txtcbcg.Text.Trim())+"',";
			strsql+="'"+SqlText(txtbslwtm.Text.Trim())+"',";
			if(txtwysp.Text.Trim().Length>300)
				strsql+="'"+SqlText(txtwysp.Text.Trim().Substring(0,300))+"',";
			else
				strsql+="'"+SqlText(txtwysp.Text.Trim())+"',";
			if(txtkszs.Text.Trim().Length>300)
				strsql+="'"+SqlText(txtkszs.Text.Trim().Substring(0,300))+"' ";
			else
				strsql+="'"+SqlText(txtkszs.Text.Trim())+"' ";

			SQLHelper.ExecuteNonQuery(SQLHelper.CONN_STRING,CommandType.Text,strsql);

			PageCtrl.ShowMessage(this,"保存成功!");
		}

		private void LinkButton1_Click(object sender, System.EventArgs e)
		{
			//保存文件
			try
			{
				// An empty or missing upload is thrown so that it reaches the same failure message
				// as a failed save.
				if(file1.PostedFile==null || file1.PostedFile.ContentLength==0)
					throw new System.IO.IOException();
				// The file is always named {userid}.jpg, whatever was uploaded, and replaces any
				// earlier photo. Path.GetFileName keeps only the last path segment of the userid.
				file1.PostedFile.SaveAs(Server.MapPath("./zp/"+System.IO.Path.GetFileName(Tools.IsNull(Request.QueryString["userid"],"").ToString())+".jpg"));
				this.imgPhoto.ImageUrl="./zp/"+System.IO.Path.GetFileName(Tools.IsNull(Request.QueryString["userid"],"").ToString())+".jpg";
			}
			catch
			{
				PageCtrl.ShowMessage(this,"上传失败!请注意上传文件类型!");
			}
		}
	}
}
