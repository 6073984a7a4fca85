/*
 * Publishes a notice. A title, rich-text content, a publication date and an optional uploaded
 * attachment go into zs_tzgg, and one zs_tzgg_yx row links the notice to each checked entry of
 * py_xs. On the first request BindDrop fills the checkbox list, every entry is checked, and the
 * date defaults to today. cmdAdd_Click saves any file into a per-year folder, inserts the notice,
 * takes the largest id in the table as its id and then inserts the links.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

//引用命名空间
using System.Data.SqlClient;
using System.IO;
using Admissions5.Component;
using Admissions5.SystemFramework;
using Infragistics.WebUI.WebDataInput;

namespace Web.tzgg
{
	/// <summary>
	/// tzgg_add 的摘要说明。
	/// </summary>
	public class tzgg_add : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.LinkButton cmdAdd;
		protected System.Web.UI.WebControls.TextBox txttm;
		protected FreeTextBoxControls.FreeTextBox txtContext;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected string sUploadPath;
		protected System.Web.UI.HtmlControls.HtmlInputFile upFile;
		protected string sFileName;
		protected System.Web.UI.WebControls.CheckBoxList ChkListYx;
		protected System.Web.UI.WebControls.CheckBox ChkAll;
		protected Infragistics.WebUI.WebDataInput.WebDateTimeEdit txtfbrq;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if(!Page.IsPostBack)
			{
				BindDrop();
				for(int i=0;i<this.ChkListYx.Items.Count;i++)
					this.ChkListYx.Items[i].Selected=true;
				this.txtfbrq.Text=System.DateTime.Now.ToString("yyyy-MM-dd");
			}



		}

		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e)
		{
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		///		设计器支持所需的方法 - 不要使用代码编辑器修改
		///		此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.cmdAdd.Click += new System.EventHandler(this.cmdAdd_Click);
			this.ChkAll.CheckedChanged += new System.EventHandler(this.ChkAll_CheckedChanged);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void BindDrop()
		{
			Comm comm=new Comm();
			DataTable dt=comm.GetList("select xsbh,xsmc from py_xs").Tables[0];
			this.ChkListYx.DataSource=dt;
			this.ChkListYx.DataTextField="xsmc";
			this.ChkListYx.DataValueField="xsbh";
			this.ChkListYx.DataBind();
		}

		/// <summary>
		/// Doubles single quotes so a value can sit inside a quoted SQL literal. Null passes
		/// through unchanged, and concatenating null then adds nothing between the quotes.
		/// </summary>
		private static string SqlText(string value)
		{
			return value==null?null:value.Replace("'","''");
		}

		private static bool IsBlockedFile(string name)
		{
			// Trailing dots and spaces are trimmed and the extension is lowercased before the
			// lookup, so "a.ASPX. " yields ".aspx" and is blocked.
			string ext=Path.GetExtension(name.TrimEnd('.',' ')).ToLower();
			string[] blocked={".aspx",".asp",".ashx",".asmx",".asax",".ascx",".axd",".config",".cshtml",".vbhtml",".asa",".cer",".cdx",".idc",".shtm",".shtml",".stm",".soap",".rem",".svc"};
			return Array.IndexOf(blocked,ext)>=0;
		}

		private void cmdAdd_Click(object sender, System.EventArgs e)
		{
			if(txttm.Text=="")
			{
				PageCtrl.ShowMessage(this,"标题不能为空！");
				return ;
			}
			// A ContentLength of zero means no file was chosen, and the notice is then saved with
			// all attachment columns set to null.
			if (this.upFile.PostedFile.ContentLength>0)
			{
				string savepath = "";
				string filename="";
				int filesize=0;
				string contenttype="";
				filename=this.upFile.PostedFile.FileName;
				string[] arrStr;
				// Splitting on backslashes keeps only the last part of a full client path, so
				// C:\docs\a.doc becomes a.doc; Path.GetFileName then drops any folder part that
				// remains.
				arrStr=filename.Split('\\');
				filename=Path.GetFileName(arrStr[arrStr.Length-1]);
				if(IsBlockedFile(filename))
				{
					PageCtrl.ShowMessage(this,"不允许上传该类型的文件！");
					return ;
				}
				filesize=this.upFile.PostedFile.ContentLength;
				contenttype=this.upFile.PostedFile.ContentType;
				// Files go into one folder per current year under ./uploadfiles, and the folder is
				// created the first time it is needed.
				savepath="./uploadfiles/"+System.DateTime.Now.ToString("yyyy");
				sUploadPath=savepath;
				if (!System.IO.Directory.Exists(Server.MapPath(savepath)))
					System.IO.Directory.CreateDirectory(Server.MapPath(savepath));

				// From here on savepath holds the physical folder, and that physical path is what
				// the path column stores.
				savepath=Server.MapPath(savepath);//map到服务器上的这个位置

				this.upFile.PostedFile.SaveAs(savepath+"/"+filename);
				string sql1="insert into zs_tzgg(tm,nr,fbrq,fjmc,fjnr,fjlx,path) select '"+SqlText(this.txttm.Text.Trim())+"','"+SqlText(this.txtContext.Text)+"','"+SqlText(this.txtfbrq.Text)+"','"+SqlText(filename)+"',null,null,'"+SqlText(savepath)+"'";
				Comm comm=new Comm();
				comm.ExecuteSql(sql1);
			}
			else
			{
				string sql2="insert into zs_tzgg(tm,nr,fbrq,fjmc,fjnr,fjlx,path) select '"+SqlText(this.txttm.Text.Trim())+"','"+SqlText(this.txtContext.Text)+"','"+SqlText(this.txtfbrq.Text)+"',null,null,null,null";
				Comm comm=new Comm();
				comm.ExecuteSql(sql2);
			}
			// The new notice's id is taken as the largest id in zs_tzgg, and every link row below
			// uses that id.
			string  sql3="select max(id) mid from zs_tzgg";
			string  sql;
			Comm comm2=new Comm();
			DataSet ds2=comm2.GetList(sql3);
			DataTable dt2=ds2.Tables[0];
			string tzggbm=dt2.Rows[0]["mid"].ToString();
			//插入学院关系

			for(int i=0;i<this.ChkListYx.Items.Count;i++)
			{
				// Only checked entries get a link row, and each is inserted with ydbj '0'.
				if (ChkListYx.Items[i].Selected==true)
				{
					sql="";
					sql="insert into zs_tzgg_yx(id,yxsh,ydbj) select '"+SqlText(tzggbm)+"','"+SqlText(this.ChkListYx.Items[i].Value)+"','0'";
					Comm comm3=new Comm();
					comm3.GetList(sql);
				}

			}

			PageCtrl.ShowMessage(this,"发布成功！");
		}

		private void ChkAll_CheckedChanged(object sender, System.EventArgs e)
		{
			if(this.ChkAll.Checked)
			{
				for(int i=0;i<this.ChkListYx.Items.Count;i++)
					this.ChkListYx.Items[i].Selected=false;
			}
			else
			{
				for(int i=0;i<this.ChkListYx.Items.Count;i++)
					this.ChkListYx.Items[i].Selected=true;
			}
		}
	}
}
