/*
 * Shows one applicant's registration record. Page_Load fills the graduating-institution,
 * department and major drop-downs from lookup tables, then loads the zs_tmsxxb row whose sqbh
 * matches the query string into the page controls. BindDrop must run before BindData, because
 * BindData selects values in lists that BindDrop has filled and rebuilds the major list for the
 * department it selects. All queries go through Comm.GetList as concatenated SQL with single
 * quotes doubled. Postbacks skip both steps, so the controls keep their view-state values.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace Web.Tmsgl
{
	/// <summary>
	/// 用户通知考生登记信息页面
	/// </summary>
	public class djxxView : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator8;
		protected System.Web.UI.WebControls.DropDownList drpsqzy;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator3;
		protected System.Web.UI.WebControls.DropDownList drpsqyx;
		protected Infragistics.WebUI.WebDataInput.WebDateTimeEdit txtcsrq;
		protected System.Web.UI.WebControls.TextBox txtzgbmtxdz;
		protected System.Web.UI.WebControls.RegularExpressionValidator RegularExpressionValidator3;
		protected System.Web.UI.WebControls.TextBox txtyzbm;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
		protected System.Web.UI.WebControls.TextBox txtzgbm;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator2;
		protected System.Web.UI.WebControls.TextBox txtlxdh;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator18;
		protected System.Web.UI.WebControls.DropDownList drpsfqhb;
		protected System.Web.UI.WebControls.RequiredFieldValidator Requiredfieldvalidator7;
		protected System.Web.UI.WebControls.TextBox txtbzypm;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator23;
		protected System.Web.UI.WebControls.TextBox txtbzyrs;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator21;
		protected System.Web.UI.WebControls.TextBox txtbyzy;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator10;
		protected System.Web.UI.WebControls.DropDownList drpbyyx;
		protected System.Web.UI.WebControls.RequiredFieldValidator Requiredfieldvalidator4;
		protected System.Web.UI.WebControls.TextBox txtzjhm;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator17;
		protected System.Web.UI.WebControls.DropDownList drpxb;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator5;
		protected System.Web.UI.WebControls.TextBox txtcet4;
		protected System.Web.UI.WebControls.TextBox txtcet6;
		protected System.Web.UI.WebControls.Label lblsqrhjqk;
		protected System.Web.UI.WebControls.TextBox txdz;
		protected System.Web.UI.WebControls.TextBox yzbm;
		protected System.Web.UI.WebControls.DropDownList drpsblb;
		protected System.Web.UI.WebControls.TextBox txtxh;
		/// <summary>
		/// sbld and bkxh are table rows that BindData shows or hides together, depending on the
		/// record's byyx value.
		/// </summary>
		protected System.Web.UI.HtmlControls.HtmlTableRow sbld;
		protected System.Web.UI.HtmlControls.HtmlTableRow bkxh;
		protected System.Web.UI.WebControls.TextBox txtxm;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// DataBind replaces list items, so binding again on a postback would discard what the
			// user has picked.
			if (!this.Page.IsPostBack)
			{
				BindDrop();
				BindData();
			}
		}
		/// <summary>
		/// 绑定下拉列表
		/// </summary>
		private void BindDrop()
		{
			//绑定本科院校下拉列表
			Admissions5.Component.Comm comm = new Admissions5.Component.Comm();
			// The list shows yxmc and posts back yxdm. The blank-valued placeholder is inserted
			// after DataBind because binding would otherwise clear it.
			string sql = "select yxmc,yxdm from dm_gdyxdw order by yxmc";
			drpbyyx.DataSource = comm.GetList(sql);
			drpbyyx.DataTextField = "yxmc";
			drpbyyx.DataValueField = "yxdm";
			drpbyyx.DataBind();
			drpbyyx.Items.Insert(0,new ListItem("--请选择--",""));
			//绑定申请院系下拉列表及所选院系的专业列表
			sql = "select * from zs_ss_yxsh where nd=(select zsnd from zs_dwxx) order by yxsh";
			// Departments and majors are limited to the enrolment year that the subquery reads
			// from zs_dwxx.zsnd; the "=" comparison expects that table to return one row.
			drpsqyx.DataSource = comm.GetList(sql).Tables[0].DefaultView;
			drpsqyx.DataTextField = "yxmc";
			drpsqyx.DataValueField = "yxsh";
			drpsqyx.DataBind();
			drpsqyx.Items.Insert(0,new ListItem("--请选择--",""));
			// Right after the placeholder is inserted, drpsqyx.SelectedValue is the empty string,
			// so this first major list is queried for yxsh=''. BindData rebuilds the list once a
			// record's department is selected.
			sql="select zydm,zymc from zs_ss_zydm where nd=(select zsnd from zs_dwxx) and yxsh='" + drpsqyx.SelectedValue.Replace("'","''") +
				"' order by zydm";
			drpsqzy.DataSource = comm.GetList(sql).Tables[0].DefaultView;
			drpsqzy.DataTextField="zymc";
			drpsqzy.DataValueField="zydm";
			drpsqzy.DataBind();
			drpsqzy.Items.Insert(0,new ListItem("--请选择--",""));
		}
		/// <summary>
		/// 加载考生登记信息
		/// </summary>
		private void BindData()
		{
			// The page expects an sqbh query-string value, placed into the SQL literal with its
			// quotes doubled. With no matching row, the controls stay as BindDrop left them.
			string sql="select * from zs_tmsxxb where sqbh='" + Request.QueryString["sqbh"].ToString().Replace("'","''") + "'";
			Admissions5.Component.Comm comm = new Admissions5.Component.Comm();
			DataSet ds = comm.GetList(sql);
			if (ds.Tables[0].Rows.Count>0)
			{
				//初始化学生的姓名、性别、出生日期、证件编号、本科院校、本科专业、毕业生人数、成绩排名、是否前6、四六级成绩
				txtxm.Text=Admissions5.SystemFramework.Tools.IsNull(ds.Tables[0].Rows[0]["xm"],"").ToString();
				Admissions5.SystemFramework.PageCtrl.SetDrpValue(drpxb,Admissions5.SystemFramework.Tools.IsNull(ds.Tables[0].Rows[0]["xb"],"").ToString());
				txtcsrq.Text=Admissions5.SystemFramework.Tools.IsNull(ds.Tables[0].Rows[0]["csrq"],"").ToString();
				txtzjhm.Text=Admissions5.SystemFramework.Tools.IsNull(ds.Tables[0].Rows[0]["sfzh"],"").ToString();
				Admissions5.SystemFramework.PageCtrl.SetDrpValue(drpbyyx,ds.Tables[0].Rows[0]["byyx"].ToString());
				txtbyzy.Text=Admissions5.SystemFramework.Tools.IsNull(ds.Tables[0].Rows[0]["byzy"],"").ToString();
				txtbzyrs.Text=Admissions5.SystemFramework.Tools.IsNull(ds.Tables[0].Rows[0]["bzyrs"],"").ToString();
				txtbzypm.Text=Admissions5.SystemFramework.Tools.IsNull(ds.Tables[0].Rows[0]["bzypm"],"").ToString();
				Admissions5.SystemFramework.PageCtrl.SetDrpValue(drpsfqhb,ds.Tables[0].Rows[0]["sfqhb"].ToString());
				txtcet4.Text=Admissions5.SystemFramework.Tools.IsNull(ds.Tables[0].Rows[0]["cet4cj"],"").ToString();
				txtcet6.Text=Admissions5.SystemFramework.Tools.IsNull(ds.Tables[0].Rows[0]["cet6cj"],"").ToString();
				//初始化学生的联系电话、自建招生编号、邮政编码、自建编码邮寄地址、报考的院校、报考的专业
				txtlxdh.Text=Admissions5.SystemFramework.Tools.IsNull(ds.Tables[0].Rows[0]["lxdh"],"").ToString();
				txtzgbm.Text=Admissions5.SystemFramework.Tools.IsNull(ds.Tables[0].Rows[0]["tmzgbm"],"").ToString();
				txtyzbm.Text=Admissions5.SystemFramework.Tools.IsNull(ds.Tables[0].Rows[0]["yzbm"],"").ToString();
				txtzgbmtxdz.Text=Admissions5.SystemFramework.Tools.IsNull(ds.Tables[0].Rows[0]["zgbmtxdz"],"").ToString();
				// The department has to be selected before the next query, because that query
				// reads drpsqyx.SelectedValue. The stored major can be selected only after the
				// rebind, when its item exists.
				Admissions5.SystemFramework.PageCtrl.SetDrpValue(drpsqyx,
				Admissions5.SystemFramework.Tools.IsNull(ds.Tables[0].Rows[0]["sqyxsh"],"").ToString());
				sql="select zydm,zymc from zs_ss_zydm where nd=(select zsnd from zs_dwxx) and yxsh='" + drpsqyx.SelectedValue.Replace("'","''") +
				"' order by zydm";
				drpsqzy.DataSource = comm.GetList(sql).Tables[0].DefaultView;
				drpsqzy.DataTextField="zymc";
				drpsqzy.DataValueField="zydm";
				drpsqzy.DataBind();
				drpsqzy.Items.Insert(0,new ListItem("--请选择--",""));
				Admissions5.SystemFramework.PageCtrl.SetDrpValue(drpsqzy,
				Admissions5.SystemFramework.Tools.IsNull(ds.Tables[0].Rows[0]["sqzydm"],"").ToString());
				// Decoding before encoding stops text that is already encoded from being encoded
				// twice. A stored "&amp;" decodes to "&" and is written back as "&amp;", not
				// "&amp;amp;".
				lblsqrhjqk.Text=Server.HtmlEncode(Server.HtmlDecode(ds.Tables[0].Rows[0]["sqrhjqk"].ToString()));
				// The rows appear only when byyx is exactly "10288". A null byyx becomes "" and
				// hides them. The text boxes below are filled either way.
				if (Admissions5.SystemFramework.Tools.IsNull(ds.Tables[0].Rows[0]["byyx"],"").ToString()=="10288")
				{
					sbld.Visible=true;
					bkxh.Visible=true;
				}
				else
				{
					sbld.Visible=false;
					bkxh.Visible=false;
				}
				txtxh.Text=Admissions5.SystemFramework.Tools.IsNull(ds.Tables[0].Rows[0]["bkxh"],"").ToString();
				txdz.Text=Admissions5.SystemFramework.Tools.IsNull(ds.Tables[0].Rows[0]["txdz_ks"],"").ToString();
				yzbm.Text=Admissions5.SystemFramework.Tools.IsNull(ds.Tables[0].Rows[0]["yzbm_ks"],"").ToString();
				// The old selection is cleared first, because a DropDownList with two selected
				// items throws when it renders. The loop selects the first item equal to sbldbj,
				// and setting i to Count ends it. If nothing matches, no item is marked.
				drpsblb.SelectedIndex=-1;
				for (int i=0;i<drpsblb.Items.Count;i++)
				{
					if (drpsblb.Items[i].Value==Admissions5.SystemFramework.Tools.IsNull(ds.Tables[0].Rows[0]["sbldbj"],"").ToString())
					{
						drpsblb.Items[i].Selected=true;
						i=drpsblb.Items.Count;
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
