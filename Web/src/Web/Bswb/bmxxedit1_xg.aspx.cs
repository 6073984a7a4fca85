/*
 * Lets the signed-in user view and edit one stored record, found by the userid query value, and
 * refuses the request with 403 when that value differs from the session's loginuserid. On the
 * first request the three drop-downs are filled from code tables, and then the record from
 * zs_bswbxxb.GetDetails is copied into the controls, with six-character year-month strings turned
 * into display text. Saving reloads the same record, overwrites it from the controls, checks that
 * each started section is complete, calls Update and moves on to bmxxedit2_xg.aspx. Small buttons
 * empty pairs of text boxes during postbacks.
 */
using System;
using System.Data.SqlClient;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Infragistics.WebUI.WebDataInput;
using Admissions5;
using Admissions5.Common;
using Admissions5.SystemFramework;
using Admissions5.Component;

namespace Web.Bswb
{
	/// <summary>
	/// bmxxedit1 的摘要说明。
	/// </summary>
	public class bmxxedit1_xg : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Button btnSave;
		protected System.Web.UI.WebControls.ValidationSummary valSum;
		/// <summary>
		/// Used by BindDrop for the list queries and by BindData for the scalar lookup; each page
		/// object creates its own instance, so nothing carries over between requests.
		/// </summary>
		Admissions5.Component.Comm comm=new Admissions5.Component.Comm();
		protected System.Web.UI.HtmlControls.HtmlTable tab1;
		
		/// <summary>
		/// The WebDateTimeEdit fields hold year-month text: BindData writes it as yyyy年MM月, and
		/// btnSave_Click tries to parse it back to yyyyMM.
		/// </summary>
		protected Infragistics.WebUI.WebDataInput.WebDateTimeEdit txthswny;
		protected System.Web.UI.WebControls.TextBox txthxsxwzsbh;

		protected System.Web.UI.WebControls.TextBox txtbkbyzsbh;
		protected System.Web.UI.WebControls.DropDownList drphbkxlxs;

		protected Infragistics.WebUI.WebDataInput.WebDateTimeEdit txtssbyny;
		protected System.Web.UI.WebControls.TextBox txtssbyzsbh;
		protected System.Web.UI.WebControls.DropDownList drpzhxl;
		protected System.Web.UI.WebControls.TextBox txtzxszcxh;

		protected System.Web.UI.WebControls.TextBox txthxsxwdw;
		protected System.Web.UI.WebControls.TextBox txthxsxwdwm;
		protected System.Web.UI.WebControls.TextBox txtbkbydw;
		protected System.Web.UI.WebControls.TextBox txtbkbydwm;
		protected System.Web.UI.WebControls.TextBox txthssxwdw;
		protected System.Web.UI.WebControls.TextBox txthssxwdwm;
		protected Infragistics.WebUI.WebDataInput.WebDateTimeEdit txthssxwny;
		protected Infragistics.WebUI.WebDataInput.WebDateTimeEdit txtbkbyny;
		protected System.Web.UI.WebControls.Button btnback;
		protected System.Web.UI.WebControls.TextBox txtssbyzym;
		protected System.Web.UI.WebControls.DropDownList drphssxwfs;
		protected System.Web.UI.WebControls.TextBox txthssxwzsbh;
		protected System.Web.UI.WebControls.TextBox txtssbydw;
		protected System.Web.UI.WebControls.TextBox txtssbydwm;
		protected System.Web.UI.WebControls.TextBox txtssbyzy;
		protected System.Web.UI.WebControls.TextBox txthssxwzym;
		protected System.Web.UI.WebControls.TextBox txthssxwzy;
		protected System.Web.UI.WebControls.TextBox txtzhxw;
		protected System.Web.UI.WebControls.TextBox txtzhxwm;
		protected System.Web.UI.WebControls.TextBox txtbkbyzy;
		protected System.Web.UI.WebControls.TextBox txtbkbyzym;
		protected System.Web.UI.WebControls.TextBox txthxsxwzy;
		protected System.Web.UI.WebControls.TextBox txthxsxwzym;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator16;
		protected System.Web.UI.WebControls.RequiredFieldValidator Requiredfieldvalidator1;
		/// <summary>
		/// btn1 and Button1 to Button8 each empty one pair of text boxes; see the handlers at the
		/// end of the class.
		/// </summary>
		protected System.Web.UI.WebControls.Button btn1;
		protected System.Web.UI.WebControls.Button Button1;
		protected System.Web.UI.WebControls.Button Button2;
		protected System.Web.UI.WebControls.Button Button3;
		protected System.Web.UI.WebControls.Button Button4;
		protected System.Web.UI.WebControls.Button Button5;
		protected System.Web.UI.WebControls.Button Button6;
		protected System.Web.UI.WebControls.Button Button7;
		protected System.Web.UI.WebControls.Button Button8;
		protected System.Web.UI.WebControls.TextBox txthbsxwdw;
		protected System.Web.UI.WebControls.TextBox txthbsxwdwm;
		protected System.Web.UI.WebControls.TextBox txthbsxwzy;
		protected System.Web.UI.WebControls.TextBox txthbsxwzym;
		protected System.Web.UI.WebControls.TextBox txtbsbydw;
		protected System.Web.UI.WebControls.TextBox txtbsbydwm;
		protected Infragistics.WebUI.WebDataInput.WebDateTimeEdit txthbsxwny;
		protected Infragistics.WebUI.WebDataInput.WebDateTimeEdit txtbsbyny;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// Both the query value and the session value go through Tools.IsNull with an empty
			// default before the string compare. This runs on every request, postbacks included,
			// so a mismatch stops the page before any data is read or written.
			if(Tools.IsNull(Request.QueryString["userid"],"").ToString()!=Tools.IsNull(Session["loginuserid"],"").ToString())
			{
				Response.StatusCode=403;
				Response.End();
				return;
			}
			// Binding only on the first request lets view state carry the user's edits, and the
			// values emptied by the clear buttons, through postbacks; rebinding here would
			// overwrite them with stored data. BindDrop must run before BindData because BindData
			// picks values in the drop-downs that BindDrop fills.
			if(!(this.Page.IsPostBack))
			{
				BindDrop();
				BindData();
			}
		}

		private void BindDrop()
		{
			//本科学习形式
			this.drphbkxlxs.DataSource=comm.GetList("select * from dm_bkxxxs_bs");
			this.drphbkxlxs.DataTextField="dmmc";
			this.drphbkxlxs.DataValueField="dm";
			this.drphbkxlxs.DataBind();
			// The placeholder has an empty value, and btnSave_Click tests for exactly that to find
			// a list where nothing was chosen.
			this.drphbkxlxs.Items.Insert(0,new ListItem("--请选择--",""));

			//获硕士学位方式
			this.drphssxwfs.DataSource=comm.GetList("select * from dm_xwfs_bs");
			// This code table uses xwfs and xwfsm as its text and value columns rather than dmmc
			// and dm, so a column change in one list does not carry over to the others.
			this.drphssxwfs.DataTextField="xwfs";
			this.drphssxwfs.DataValueField="xwfsm";
			this.drphssxwfs.DataBind();
			this.drphssxwfs.Items.Insert(0,new ListItem("--请选择--",""));

			//最高学历
			this.drpzhxl.DataSource=comm.GetList("select * from dm_zhxl_bs");
			this.drpzhxl.DataTextField="xl";
			this.drpzhxl.DataValueField="xlm";
			this.drpzhxl.DataBind();
			// drpzhxl gets the same empty placeholder, but btnSave_Click never validates it, so an
			// empty selection is stored as it is.
			this.drpzhxl.Items.Insert(0,new ListItem("--请选择--",""));
		}

		private void BindData()
		{
			Admissions5.Common.zs_bswbxxbData M_zs_bswbxxbData=new Admissions5.Common.zs_bswbxxbData();
			Admissions5.Component.zs_bswbxxb M_zs_bswbxxb=new Admissions5.Component.zs_bswbxxb();
			
			string strUserId=Tools.IsNull(Request.QueryString["userid"],"").ToString();
			// The record is looked up by the query-string userid, which Page_Load has already
			// matched to the session value.
			M_zs_bswbxxbData=M_zs_bswbxxb.GetDetails(strUserId);

			//获学士学位信息
			txthxsxwdw.Text=M_zs_bswbxxbData.xsxwdw;
			txthxsxwdwm.Text=M_zs_bswbxxbData.xsxwdwm;
			txthxsxwzy.Text=M_zs_bswbxxbData.xsxwzymc;
			txthxsxwzym.Text=M_zs_bswbxxbData.xsxwzydm;
			// Stored year-months are six-character yyyyMM strings: characters 0 to 3 become the
			// year and 4 to 5 the month, giving yyyy年MM月. An empty value leaves the date control
			// untouched, and the same pattern repeats for each date below.
			if(M_zs_bswbxxbData.xsxwny.Trim()!="")
				txthswny.Text=M_zs_bswbxxbData.xsxwny.Substring(0,4)+"年"+M_zs_bswbxxbData.xsxwny.Substring(4,2)+"月";
			txthxsxwzsbh.Text=M_zs_bswbxxbData.xsxwzsbh;

			//本科毕业信息
			txtbkbydw.Text=M_zs_bswbxxbData.bkbydwmc;
			txtbkbydwm.Text=M_zs_bswbxxbData.bkbydwm;
			txtbkbyzy.Text=M_zs_bswbxxbData.bkbyzymc;
			txtbkbyzym.Text=M_zs_bswbxxbData.bkbyzydm;
			if(M_zs_bswbxxbData.bkbyny.Trim()!="")
				txtbkbyny.Text=M_zs_bswbxxbData.bkbyny.Substring(0,4)+"年"+M_zs_bswbxxbData.bkbyny.Substring(4,2)+"月";
			txtbkbyzsbh.Text=M_zs_bswbxxbData.bkbyzsbh;
			// Selects the stored value in the list that BindDrop filled.
			PageCtrl.SetDrpValue(drphbkxlxs,M_zs_bswbxxbData.bkxxxs); //学习形式

			//获硕士学位信息
			txthssxwdw.Text=M_zs_bswbxxbData.ssxwdw;
			txthssxwdwm.Text=M_zs_bswbxxbData.ssxwdwm;
			txthssxwzy.Text=M_zs_bswbxxbData.ssxwzymc;
			txthssxwzym.Text=M_zs_bswbxxbData.ssxwzydm;

			//获博士学位信息
			txthbsxwdw.Text=M_zs_bswbxxbData.bsxwdw;
			txthbsxwdwm.Text=M_zs_bswbxxbData.bsxwdwm;
			txthbsxwzy.Text=M_zs_bswbxxbData.bsxwzymc;
			txthbsxwzym.Text=M_zs_bswbxxbData.bsxwzydm;
			if(M_zs_bswbxxbData.bsxwny.Trim()!="")
				txthbsxwny.Text=M_zs_bswbxxbData.bsxwny.Substring(0,4)+"年"+M_zs_bswbxxbData.bsxwny.Substring(4,2)+"月";
	
			//博士毕业信息
			txtbsbydw.Text=M_zs_bswbxxbData.bsbydw;
			txtbsbydwm.Text=M_zs_bswbxxbData.bsbydwm;
			if(M_zs_bswbxxbData.bsbyny.Trim()!="")
				txtbsbyny.Text=M_zs_bswbxxbData.bsbyny.Substring(0,4)+"年"+M_zs_bswbxxbData.bsbyny.Substring(4,2)+"月";

			//获硕士学历

			txtssbyzy.Text=M_zs_bswbxxbData.ssbyzymc;
			txtssbyzym.Text=M_zs_bswbxxbData.ssbyzydm;
			PageCtrl.SetDrpValue(drphssxwfs,M_zs_bswbxxbData.ssxwfs); //学位方式
			txtssbydw.Text=M_zs_bswbxxbData.ssbydw;
			txtssbydwm.Text=M_zs_bswbxxbData.ssbydwm;
			txthssxwzsbh.Text=M_zs_bswbxxbData.ssxwzsbh;
			if(M_zs_bswbxxbData.ssxwny.Trim()!="")
				txthssxwny.Text=M_zs_bswbxxbData.ssxwny.Substring(0,4)+"年"+M_zs_bswbxxbData.ssxwny.Substring(4,2)+"月";
			if(M_zs_bswbxxbData.ssbyny.Trim()!="")
				txtssbyny.Text=M_zs_bswbxxbData.ssbyny.Substring(0,4)+"年"+M_zs_bswbxxbData.ssbyny.Substring(4,2)+"月";
			txtssbyzsbh.Text=M_zs_bswbxxbData.ssbyzsbh;

			//最高学位，最高学历
			txtzhxw.Text=Tools.IsNull(comm.ExecuteScalar("select dmmc from dm_xwlx_bs where dm='"+(M_zs_bswbxxbData.xwm+"").Replace("'","''")+"'"),"").ToString();
			txtzhxwm.Text=M_zs_bswbxxbData.xwm;
			PageCtrl.SetDrpValue(drpzhxl,M_zs_bswbxxbData.xlm);
			txtzxszcxh.Text=M_zs_bswbxxbData.zcxh;

			

		}
		
		private void btnSave_Click(object sender, System.EventArgs e)
		{
			
			Admissions5.Common.zs_bswbxxbData M_zs_bswbxxbData=new Admissions5.Common.zs_bswbxxbData();
			Admissions5.Component.zs_bswbxxb M_zs_bswbxxb=new Admissions5.Component.zs_bswbxxb();
			string strUserId=Tools.IsNull(Request.QueryString["userid"],"").ToString();
			// Starts from the stored record rather than a new one, so any field this page never
			// sets goes back to Update with its stored value.
			M_zs_bswbxxbData=M_zs_bswbxxb.GetDetails(strUserId);

			//获学士学位信息
			M_zs_bswbxxbData.xsxwdw=txthxsxwdw.Text;
			M_zs_bswbxxbData.xsxwdwm=txthxsxwdwm.Text;
			M_zs_bswbxxbData.xsxwzymc=txthxsxwzy.Text;
			M_zs_bswbxxbData.xsxwzydm=txthxsxwzym.Text;
			try
			{
				// Appends "01" to the text, parses it and reformats it to yyyyMM. If the text does
				// not parse, the empty catch keeps the value that GetDetails loaded; the same
				// pattern repeats for each date control below.
				M_zs_bswbxxbData.xsxwny=DateTime.Parse(txthswny.Text+"01").ToString("yyyyMM");
			}
			catch{}
			M_zs_bswbxxbData.xsxwzsbh=Tools.StringToAlert(txthxsxwzsbh.Text.Trim());

			//本科毕业信息
			M_zs_bswbxxbData.bkbydwmc=txtbkbydw.Text.Trim();
			M_zs_bswbxxbData.bkbydwm=txtbkbydwm.Text.Trim();
			M_zs_bswbxxbData.bkbyzymc=txtbkbyzy.Text;
			M_zs_bswbxxbData.bkbyzydm=txtbkbyzym.Text;
			try
			{
				M_zs_bswbxxbData.bkbyny=DateTime.Parse(txtbkbyny.Text+"01").ToString("yyyyMM");
			}
			catch{}
			M_zs_bswbxxbData.bkbyzsbh=Tools.StringToAlert(txtbkbyzsbh.Text.Trim());
			// SelectedValue is empty when the placeholder is chosen. The check further down
			// rejects that only when txtbkbydw has text.
			M_zs_bswbxxbData.bkxxxs=this.drphbkxlxs.SelectedValue;

			//获硕士学位信息
			M_zs_bswbxxbData.ssxwdw=txthssxwdw.Text.Trim();
			M_zs_bswbxxbData.ssxwzydm=txthssxwzym.Text;
			M_zs_bswbxxbData.ssxwzymc=txthssxwzy.Text;
			M_zs_bswbxxbData.ssxwdwm=txthssxwdwm.Text.Trim();
			try
			{
				M_zs_bswbxxbData.ssxwny=DateTime.Parse(txthssxwny.Text+"01").ToString("yyyyMM");
			}
			catch{}

			//获博士学位信息
			M_zs_bswbxxbData.bsxwdw=txthbsxwdw.Text.Trim();
			M_zs_bswbxxbData.bsxwzydm=txthbsxwzym.Text;
			M_zs_bswbxxbData.bsxwzymc=txthbsxwzy.Text;
			M_zs_bswbxxbData.bsxwdwm=txthbsxwdwm.Text.Trim();
			try
			{
				M_zs_bswbxxbData.bsxwny=DateTime.Parse(txthbsxwny.Text+"01").ToString("yyyyMM");
			}
			catch{}
			M_zs_bswbxxbData.bsbydw=txtbsbydw.Text;
			M_zs_bswbxxbData.bsbydwm=txtbsbydwm.Text;
			try
			{
				M_zs_bswbxxbData.bsbyny=DateTime.Parse(txtbsbyny.Text+"01").ToString("yyyyMM");
			}
			catch{}
			M_zs_bswbxxbData.ssxwzsbh=Tools.StringToAlert(txthssxwzsbh.Text);
			M_zs_bswbxxbData.ssxwfs=drphssxwfs.SelectedValue; //获学位方式
			M_zs_bswbxxbData.ssbydw=txtssbydw.Text;
			M_zs_bswbxxbData.ssbydwm=txtssbydwm.Text;
			M_zs_bswbxxbData.ssbyzydm=txtssbyzym.Text;
			M_zs_bswbxxbData.ssbyzymc=txtssbyzy.Text;


			//判断数据的完整性

			if(txthxsxwdw.Text.Trim()!="")
			{
				if(txthxsxwzy.Text.Trim()=="")
				{
					PageCtrl.ShowMessage(this,"请选择获学士学位专业!");
					return;
				}
				if(txthswny.Text.Trim()=="")
				{
					PageCtrl.ShowMessage(this,"请填写获学士学位年月!");
					return;
				}
				if(txthxsxwzsbh.Text.Trim()=="")
				{
					PageCtrl.ShowMessage(this,"请填写获学士学位证书编号!");
					return;
				}
			}
			if(txtbkbydw.Text.Trim()!="")
			{
				if(txtbkbyzy.Text.Trim()=="")
				{
					PageCtrl.ShowMessage(this,"请选择本科毕业专业!");
					return;
				}
				if(txtbkbyny.Text=="")
				{
					PageCtrl.ShowMessage(this,"请填写本科毕业年月!");
					return;
				}
				if(txtbkbyzsbh.Text.Trim()=="")
				{
					PageCtrl.ShowMessage(this,"请填写本科毕业证书编号!");
					return;
				}
				if(this.drphbkxlxs.SelectedValue=="")
				{
					PageCtrl.ShowMessage(this,"请选择取得本科学历的学习形式!");
					return;
				}
			}
			if( txthssxwdw.Text.Trim()!="")
			{
				if(txthssxwzy.Text=="")
				{
					PageCtrl.ShowMessage(this,"请填写获硕士学位专业!");
					return;
				}
				if(txthssxwny.Text.Trim()=="")
				{
					PageCtrl.ShowMessage(this,"请填写获硕士学位年月!");
					return;
				}
				if(this.drphssxwfs.SelectedValue=="")
				{
					PageCtrl.ShowMessage(this,"请选择获硕士学位方式!");
					return;
				}
			}

			//获硕士学历
			try
			{
				// This parse runs after the checks, but because a failed check returns before
				// Update, its position does not change what is saved.
				M_zs_bswbxxbData.ssbyny=DateTime.Parse(txtssbyny.Text+"01").ToString("yyyyMM");
			}
			catch{}
			M_zs_bswbxxbData.ssbyzsbh=Tools.StringToAlert(txtssbyzsbh.Text.Trim());

			//最高学位，最高学历
			M_zs_bswbxxbData.xwm=txtzhxwm.Text;
			M_zs_bswbxxbData.xlm=drpzhxl.SelectedValue;
			M_zs_bswbxxbData.zcxh=Tools.StringToAlert(txtzxszcxh.Text.Trim());

			// Update receives the whole record object, and afterwards the same userid is passed on
			// to bmxxedit2_xg.aspx.
			M_zs_bswbxxb.Update(M_zs_bswbxxbData);
			string strid=Tools.IsNull(Request.QueryString["userid"],"").ToString();
			Response.Redirect("bmxxedit2_xg.aspx?userid="+strid); 

		}

		private void btnback_Click(object sender, System.EventArgs e)
		{
			string strid=Tools.IsNull(Request.QueryString["userid"],"").ToString();
			// Leaves without calling Update, so edits made on this page are not written.
			Response.Redirect("bmxxedit_xg.aspx?userid="+strid);
		}

		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			// InitializeComponent runs first, so the Load handler and the button handlers are
			// attached before the base class raises any events.
			base.OnInit(e);
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
			this.btn1.Click += new System.EventHandler(this.btn1_Click);
			this.Button1.Click += new System.EventHandler(this.Button1_Click);
			this.Button2.Click += new System.EventHandler(this.Button2_Click);
			this.Button3.Click += new System.EventHandler(this.Button3_Click);
			this.Button4.Click += new System.EventHandler(this.Button4_Click);
			this.Button5.Click += new System.EventHandler(this.Button5_Click);
			this.Button6.Click += new System.EventHandler(this.Button6_Click);
			this.Button7.Click += new System.EventHandler(this.Button7_Click);
			this.Button8.Click += new System.EventHandler(this.Button8_Click);
			this.btnback.Click += new System.EventHandler(this.btnback_Click);
			this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		/// <summary>
		/// Empties both boxes of a pair together so they stay in step. Page_Load does not rebind on
		/// postback, so the empty values stay until they are saved or the page is requested fresh.
		/// </summary>
		private void btn1_Click(object sender, System.EventArgs e)
		{
			this.txthxsxwdw.Text="";
			this.txthxsxwdwm.Text="";
		}

		private void Button1_Click(object sender, System.EventArgs e)
		{
			this.txthxsxwzy.Text="";
			this.txthxsxwzym.Text="";
		}

		private void Button2_Click(object sender, System.EventArgs e)
		{
			this.txtbkbydw.Text="";
			this.txtbkbydwm.Text="";
		}

		private void Button3_Click(object sender, System.EventArgs e)
		{
			this.txtbkbyzy.Text="";
			this.txtbkbyzym.Text="";
		}

		private void Button4_Click(object sender, System.EventArgs e)
		{
			this.txthssxwdw.Text="";
			this.txthssxwdwm.Text="";
		}

		private void Button5_Click(object sender, System.EventArgs e)
		{
			this.txthssxwzy.Text="";
			this.txthssxwzym.Text="";
		}

		private void Button6_Click(object sender, System.EventArgs e)
		{
			this.txtssbydw.Text="";
			this.txtssbydwm.Text="";
		}

		private void Button7_Click(object sender, System.EventArgs e)
		{
			this.txtssbyzy.Text="";
			this.txtssbyzym.Text="";
		}

		private void Button8_Click(object sender, System.EventArgs e)
		{
			// Emptying txtzhxwm here means btnSave_Click will store an empty xwm.
			this.txtzhxw.Text="";
			this.txtzhxwm.Text="";
		}


	}
}
