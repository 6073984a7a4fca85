/*
 * Serves a self-registration form for applicants. On every load it reads the window in zs_tjssqszb
 * to decide whether the form table tab1 or the message table tab2 is shown, and on the first
 * request it fills the school, college and major lists plus any saved application keyed by
 * Session["loginbmh"]. Button1_Click follows one of two paths: with a loginbmh it updates that row
 * unless its absolute sqshzt is 2 or more; without one it validates the fields, rejects an ID
 * number already on file and inserts through SaveData. SaveData builds the next sequential sqbh,
 * and the new number reaches result.aspx through Session["sqbh"]. Concatenated values pass through
 * SqlStr, which doubles single quotes.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Infragistics.WebUI.WebDataInput;
using Admissions5.Component;
using Admissions5.SystemFramework;

namespace Web.Tmsgl
{
	public class register : Page
	{
		protected Label lblmsg;
		protected System.Web.UI.WebControls.Button Button1;
		protected System.Web.UI.HtmlControls.HtmlTable tab1;
		protected System.Web.UI.HtmlControls.HtmlTable tab2;
		protected System.Web.UI.WebControls.ValidationSummary valSum;
		protected System.Web.UI.WebControls.TextBox txtxm;
		protected System.Web.UI.WebControls.DropDownList drpxb;
		protected System.Web.UI.WebControls.TextBox txtzjhm;
		protected System.Web.UI.WebControls.DropDownList drpbyyx;
		protected System.Web.UI.WebControls.TextBox txtbyzy;
		protected System.Web.UI.WebControls.TextBox txtbzyrs;
		protected System.Web.UI.WebControls.TextBox txtbzypm;
		protected System.Web.UI.WebControls.DropDownList drpsfqhb;
		protected System.Web.UI.WebControls.TextBox txtcet4;
		protected System.Web.UI.WebControls.TextBox txtcet6;
		protected System.Web.UI.WebControls.TextBox txtlxdh;
		protected System.Web.UI.WebControls.TextBox txtzgbm;
		protected System.Web.UI.WebControls.TextBox txtyzbm;
		protected System.Web.UI.WebControls.TextBox txtzgbmtxdz;
		protected System.Web.UI.WebControls.DropDownList drpsqyx;
		protected System.Web.UI.WebControls.DropDownList drpsqzy;
		protected FreeTextBoxControls.FreeTextBox txtsqrhjqk;
		protected System.Web.UI.WebControls.Button cmdJBXXSave;
		protected WebDateTimeEdit txtcsrq;
		protected System.Web.UI.WebControls.DropDownList drpsblb;
		protected System.Web.UI.WebControls.TextBox txdz;
		protected System.Web.UI.WebControls.TextBox yzbm;
		protected System.Web.UI.WebControls.TextBox txtxh;
		protected System.Web.UI.HtmlControls.HtmlTableRow sbld;
		protected System.Web.UI.HtmlControls.HtmlTableRow bkxh;
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.HtmlControls.HtmlInputButton Reset1;
		/// <summary>
		/// Static, so one lock object is shared by every request in this application domain, and
		/// only one of them at a time can run SaveData's read-max-then-insert.
		/// </summary>
		private static readonly object saveLock=new object();
		private void Page_Load(object sender, System.EventArgs e)
		{
			// Buffering, a past absolute expiry and no-cache make the browser re-request the page,
			// so the window check below always runs again rather than showing a cached form.
			Response.Buffer = true;
			Response.ExpiresAbsolute = System.DateTime.Now.AddDays(-1); 
			Response.Expires = 0; 
			Response.CacheControl = "no-cache";
			// An empty zs_tjssqszb means no window is set, so the form is hidden and only the
			// message is shown.
			if(new Comm().ExecuteScalar("select count(*) from zs_tjssqszb").ToString()=="0")
			{
				lblmsg.Text="目前不在报名时段内,请与研究生院联系！";
				this.tab1.Visible=false;
				this.tab2.Visible=true;
			}
			else
			{

				// Both dates are fetched as yyyy-mm-dd text (style 120 cut to 10 characters), so
				// any time of day is dropped before parsing.
				DateTime SqJzrq=System.DateTime.Parse(new Comm().ExecuteScalar("select convert(varchar(10),sqjzrq,120) from zs_tjssqszb").ToString());
				DateTime SqKsrq=System.DateTime.Parse(new Comm().ExecuteScalar("select convert(varchar(10),sqksrq,120) from zs_tjssqszb").ToString());
                // Adding one day keeps the whole deadline day open: the form closes only from
                // midnight at the start of the following day.
                if (System.DateTime.Now >= SqJzrq.AddDays(1))
                {
                    lblmsg.Text = "报名截止时间:" + SqJzrq.ToString("yyyy年MM月dd日") + ", 已经过了报名时段,请与研究生院联系!";
                    this.tab1.Visible = false;
                    this.tab2.Visible = true;
                }
                else if (System.DateTime.Now <= SqKsrq)
                {
                    lblmsg.Text = "报名开放时间:" + SqKsrq.ToString("yyyy年MM月dd日") + "--" + SqJzrq.ToString("yyyy年MM月dd日");
                    this.tab1.Visible = false;
                    this.tab2.Visible = true;
                }
                else
                {
                    this.tab1.Visible = true;
                    this.tab2.Visible = false;
                    // Lists and saved data are bound only on the first request; on postbacks the
                    // controls keep their values through view state, and rebinding would overwrite
                    // what the user typed.
                    if (!Page.IsPostBack)
                    {
                        Button1.Attributes.Add("onclick", "return confirm('提交信息后不可以修改,确认提交信息吗?')");
                        BindDrop();
                        // Right after BindDrop the placeholder is selected, so this is false on a
                        // fresh form and both rows start hidden; BindData can show them again.
                        if (this.drpbyyx.SelectedValue == "10288")
                        {
                            this.sbld.Visible = true;
                            this.bkxh.Visible = true;
                        }
                        else
                        {
                            this.sbld.Visible = false;
                            this.bkxh.Visible = false;
                        }
                        BindData();
                    }
                }
			}
		}
		
		/// <summary>
		/// Each list gets a leading placeholder whose value is "", and Button1_Click reads that
		/// empty value as nothing chosen.
		/// </summary>
		private void BindDrop()
		{
			//毕业学校
			drpbyyx.DataSource=new Comm().GetList("select yxmc,yxdm from dm_gdyxdw order by yxmc");
			drpbyyx.DataTextField="yxmc";
			drpbyyx.DataValueField="yxdm";
			drpbyyx.DataBind();
			drpbyyx.Items.Insert(0,new ListItem("--请选择--",""));
			
			//申请学院
			this.drpsqyx.DataSource=new Comm().GetList("select * from zs_ss_yxsh where nd=(select zsnd from zs_dwxx) order by yxsh").Tables[0].DefaultView;
			drpsqyx.DataTextField="yxmc";
			drpsqyx.DataValueField="yxsh";
			drpsqyx.DataBind();
			drpsqyx.Items.Insert(0,new ListItem("--请选择--",""));

			//申请专业
			this.drpsqzy.DataSource=new Comm().GetList("select zydm,zymc from zs_ss_zydm where nd=(select zsnd from zs_dwxx) and yxsh='"+SqlStr(this.drpsqyx.SelectedValue)+"' order by zydm").Tables[0].DefaultView;
			drpsqzy.DataTextField="zymc";
			drpsqzy.DataValueField="zydm";
			drpsqzy.DataBind();
			drpsqzy.Items.Insert(0,new ListItem("--请选择--",""));
			
		}
		

		/// <summary>
		/// Loads the application whose sqbh equals Session["loginbmh"]; without a session value the
		/// lookup uses "", and when no row matches the form stays blank.
		/// </summary>
		private void BindData()
		{
			string strSql;
			strSql="select * from zs_tmsxxb where sqbh='"+SqlStr(Tools.IsNull(Session["loginbmh"],"").ToString())+"'";
			DataSet ds=new Comm().GetList(strSql);
			//绑定数据
			if(ds.Tables[0].Rows.Count>0)
			{
				txtxm.Text=Tools.IsNull(ds.Tables[0].Rows[0]["xm"],"").ToString();
				PageCtrl.SetDrpValue(drpxb,Tools.IsNull(ds.Tables[0].Rows[0]["xb"],"").ToString()); 
				txtcsrq.Text=Tools.IsNull(ds.Tables[0].Rows[0]["csrq"],"").ToString(); 
				txtzjhm.Text=Tools.IsNull(ds.Tables[0].Rows[0]["sfzh"],"").ToString(); 
				// byyx and sfqhb skip the IsNull wrapper, but DBNull.ToString() also gives "", so
				// the result is the same.
				PageCtrl.SetDrpValue(drpbyyx,ds.Tables[0].Rows[0]["byyx"].ToString()); 
				txtbyzy.Text=Tools.IsNull(ds.Tables[0].Rows[0]["byzy"],"").ToString(); 
				txtbzyrs.Text=Tools.IsNull(ds.Tables[0].Rows[0]["bzyrs"],"").ToString(); 
				txtbzypm.Text=Tools.IsNull(ds.Tables[0].Rows[0]["bzypm"],"").ToString(); 
				PageCtrl.SetDrpValue(drpsfqhb,ds.Tables[0].Rows[0]["sfqhb"].ToString()); 
				txtcet4.Text=Tools.IsNull(ds.Tables[0].Rows[0]["cet4cj"],"").ToString(); 
				txtcet6.Text=Tools.IsNull(ds.Tables[0].Rows[0]["cet6cj"],"").ToString(); 
				txtlxdh.Text=Tools.IsNull(ds.Tables[0].Rows[0]["lxdh"],"").ToString(); 
				txtzgbm.Text=Tools.IsNull(ds.Tables[0].Rows[0]["tmzgbm"],"").ToString(); 
				txtyzbm.Text=Tools.IsNull(ds.Tables[0].Rows[0]["yzbm"],"").ToString(); 
				txtzgbmtxdz.Text=Tools.IsNull(ds.Tables[0].Rows[0]["zgbmtxdz"],"").ToString(); 
				PageCtrl.SetDrpValue(drpsqyx,Tools.IsNull(ds.Tables[0].Rows[0]["sqyxsh"],"").ToString()); 

				// The major list must be rebound for the saved college before sqzydm can be
				// selected, because BindDrop filled it for the placeholder.
				this.drpsqzy.DataSource=new Comm().GetList("select zydm,zymc from zs_ss_zydm where nd=(select zsnd from zs_dwxx) and yxsh='"+SqlStr(this.drpsqyx.SelectedValue)+"' order by zydm").Tables[0].DefaultView;
				drpsqzy.DataTextField="zymc";
				drpsqzy.DataValueField="zydm";
				drpsqzy.DataBind();
				drpsqzy.Items.Insert(0,new ListItem("--请选择--",""));

				PageCtrl.SetDrpValue(drpsqzy,Tools.IsNull(ds.Tables[0].Rows[0]["sqzydm"],"").ToString()); 
				
				// SaveData stores this text HTML-encoded, so it is decoded here before going back
				// into the rich-text box.
				txtsqrhjqk.Text=Server.HtmlDecode(ds.Tables[0].Rows[0]["sqrhjqk"].ToString());

				if(Tools.IsNull(ds.Tables[0].Rows[0]["byyx"],"").ToString()=="10288")
				{
					this.sbld.Visible=true;
					this.bkxh.Visible=true;
				}
				else
				{
					this.sbld.Visible=false;
					this.bkxh.Visible=false;
				}
				this.txtxh.Text=Tools.IsNull(ds.Tables[0].Rows[0]["bkxh"],"").ToString();
				this.txdz.Text=Tools.IsNull(ds.Tables[0].Rows[0]["txdz_ks"],"").ToString();
				this.yzbm.Text=Tools.IsNull(ds.Tables[0].Rows[0]["yzbm_ks"],"").ToString();
				// Clears any selection and then marks the first item whose value equals sbldbj;
				// setting i to Count ends the loop after a match, and with no match nothing stays
				// selected.
				this.drpsblb.SelectedIndex=-1;
				for(int i=0;i<this.drpsblb.Items.Count;i++)
				{
					if(this.drpsblb.Items[i].Value==Tools.IsNull(ds.Tables[0].Rows[0]["sbldbj"],"").ToString())
					{
						this.drpsblb.Items[i].Selected=true;
						i=this.drpsblb.Items.Count;
					}
				}
				// An absolute review state of 2 or more locks the record: the text boxes become
				// read-only and Label1 explains why. Button1_Click repeats this check on the
				// server.
				if(int.Parse(new Admissions5.Component.Comm().ExecuteScalar("select abs(sqshzt) from zs_tmsxxb  where sqbh='"+SqlStr(Session["loginbmh"].ToString())+"'").ToString())>=2)
				{
					this.Label1.Visible=true;
					Label1.Text="申请信息院系已审核不可以修改！";
					EnterCtrl(this,"view");
				}
			}
		}
		
		/// <summary>
		/// Visits only the direct children of Form1 and matches the exact type name, so only plain
		/// TextBox instances are affected. "view" clears their attributes and makes them read-only;
		/// any other action makes Enter behave like Tab in single-line boxes by turning keyCode 13
		/// into 9.
		/// </summary>
		public static void EnterCtrl(Page page, string action)
		{
			foreach (Control c in page.FindControl("Form1").Controls)
			{
				switch (c.GetType().ToString())
				{
					case "System.Web.UI.WebControls.TextBox":
						if (action != "view")
						{
							TextBox t = (TextBox) c;
							if (t.TextMode != TextBoxMode.MultiLine)
								t.Attributes.Add("Onkeydown", "if(event.keyCode==13){ event.keyCode=9}");

						}
						else
						{
							TextBox t = (TextBox) c;
							t.Attributes.Clear();
							t.ReadOnly = true;
						}
						break;
					default:
						break;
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
			// InitializeComponent runs before base.OnInit so that Page_Load and the event handlers
			// are attached before the page raises those events.
			base.OnInit(e);
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.drpbyyx.SelectedIndexChanged += new System.EventHandler(this.drpbyyx_SelectedIndexChanged);
			this.drpsqyx.SelectedIndexChanged += new System.EventHandler(this.drpsqyx_SelectedIndexChanged);
			this.Button1.Click += new System.EventHandler(this.Button1_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion
		/// <summary>
		/// The path is chosen by Session["loginbmh"]: a signed-in applicant overwrites their own
		/// row, while anyone else has their input validated and inserted as a new application.
		/// </summary>
		private void Button1_Click(object sender, System.EventArgs e)
		{
			string strSql;
			if(Tools.IsNull(Session["loginbmh"],"").ToString()!="")
			{
				// The lock state is read again here with a parameter, so a reviewed record is
				// refused even when the form was posted without the read-only rendering.
				if(new Comm().GetList("select sqbh from zs_tmsxxb where sqbh=@sqbh and abs(sqshzt)>=2",new SqlParameter[]{new SqlParameter("@sqbh",Session["loginbmh"].ToString())}).Tables[0].Rows.Count>0)
				{
					PageCtrl.ShowMessage(this, "申请信息院系已审核不可以修改！");
					return;
				}
				// Each value is quoted with single quotes doubled by SqlStr; several fields also
				// pass through Tools.StringToAlert, which is not this class's StringToAlert.
				strSql="Update zs_tmsxxb";
				strSql=strSql+" set xm='"+SqlStr(Tools.StringToAlert(this.txtxm.Text))+"',";
				strSql=strSql+"xb='"+SqlStr(this.drpxb.SelectedValue)+"',";
				strSql=strSql+"csrq='"+SqlStr(this.txtcsrq.Text)+"',";
				strSql=strSql+"sfzh='"+SqlStr(Tools.StringToAlert(this.txtzjhm.Text.Trim()))+"',";
				strSql=strSql+"byyx='"+SqlStr(this.drpbyyx.SelectedValue)+"',";
				strSql=strSql+"byzy='"+SqlStr(this.txtbyzy.Text)+"',";
				strSql=strSql+"bzyrs='"+SqlStr(this.txtbzyrs.Text)+"',";
				strSql=strSql+"bzypm='"+SqlStr(this.txtbzypm.Text)+"',";
				strSql=strSql+"sfqhb='"+SqlStr(this.drpsfqhb.SelectedValue)+"',";
				strSql=strSql+"cet4cj='"+SqlStr(Tools.StringToAlert(this.txtcet4.Text))+"',";
				strSql=strSql+"cet6cj='"+SqlStr(Tools.StringToAlert(this.txtcet6.Text))+"',";
				strSql=strSql+"lxdh='"+SqlStr(Tools.StringToAlert(this.txtlxdh.Text))+"',";
				strSql=strSql+"tmzgbm='"+SqlStr(Tools.StringToAlert(this.txtzgbm.Text))+"',";
				strSql=strSql+"yzbm='"+SqlStr(this.txtyzbm.Text)+"',";
				strSql=strSql+"zgbmtxdz='"+SqlStr(Tools.StringToAlert(this.txtzgbmtxdz.Text))+"',";
				strSql=strSql+"sqyxsh='"+SqlStr(this.drpsqyx.SelectedValue)+"',";
				strSql=strSql+"sqzydm='"+SqlStr(this.drpsqzy.SelectedValue)+"',";
				strSql=strSql+"sqrhjqk='"+SqlStr(Tools.StringToAlert(this.txtsqrhjqk.Text))+"',";
				strSql=strSql+"bkxh='"+SqlStr(this.txtxh.Text)+"',";
				strSql=strSql+"yzbm_ks='"+SqlStr(this.yzbm.Text)+"',";
				strSql=strSql+"txdz_ks='"+SqlStr(this.txdz.Text)+"',";
				// The WHERE clause on sqbh restricts the update to the session's own record.
				strSql=strSql+"sbldbj='"+SqlStr(this.drpsblb.SelectedValue)+"'  where sqbh='"+SqlStr(Session["loginbmh"].ToString())+"'";
                try
                {
                    new Comm().ExecuteSql(strSql);
                    PageCtrl.ShowMessage(this, "修改成功!");
                }
                catch (Exception ee)
                {
                    // On an exception the error text is shown and the method returns, so the
                    // success message is never shown.
                    PageCtrl.ShowMessage(this, "保存时发生错误,错误信息:" + Tools.StringToAlert(ee.Message));
                    return;
                }
			}
			else
			{
				// Every failed check is added to one message. The doubled backslashes put a
				// literal backslash-n and backslash-r into the text, not real line breaks.
				string strMsg="";
				if(this.txtxm.Text.Trim()=="")
					strMsg=strMsg+"请输入您的姓名!\\n\\r";
				if(this.txtcsrq.Text.Trim()=="")
					strMsg=strMsg+"请输入您的出生日期!\\n\\r";
				if(this.txtzjhm.Text.Trim()=="")
					strMsg=strMsg+"请输入您的身份证号!\\n\\r";
				if(this.drpbyyx.SelectedValue=="")
					strMsg=strMsg+"请选择您的毕业院校!\\n\\r";
				// The student number is required only for byyx "10288", the same value that makes
				// the bkxh row visible.
				if(this.drpbyyx.SelectedValue=="10288"&&this.txtxh.Text.Trim()=="")
					strMsg=strMsg+"请输入您的学号!\\n\\r";
				if(this.txtbyzy.Text.Trim()=="")
					strMsg=strMsg+"请输入您的所学专业!\\n\\r";
				if(this.txtbzyrs.Text.Trim()=="")
					strMsg=strMsg+"请填写本专业人数!\\n\\r";
				if(this.txtbzypm.Text.Trim()=="")
					strMsg=strMsg+"请填写您的专业排名!\\n\\r";
				if(this.txtlxdh.Text.Trim()=="")
					strMsg=strMsg+"请填写您的联系电话!\\n\\r";
				if(this.txtzgbm.Text.Trim()=="")
					strMsg=strMsg+"请输入推免工作主管部门\\n\\r";
				// The postal code is optional, but when given it must be 6 characters after
				// trimming and pass int.Parse: "123456" passes, "12345" fails the length check and
				// "12345x" fails parsing.
				if(this.txtyzbm.Text.Trim()!="")
				{
					if(this.txtyzbm.Text.Trim().Length!=6)
						strMsg=strMsg+"请正确输入邮政编码\\n\\r";
					else
					{
						try
						{
							int.Parse(this.txtyzbm.Text.Trim());
						}
						catch
						{
							strMsg=strMsg+"请正确输入邮政编码!\\n\\r";
						}
					}
				}
				if(this.drpsqyx.SelectedValue=="")
					strMsg=strMsg+"请选择申请院系!\\n\\r";
				if(this.drpsqzy.SelectedValue=="")
					strMsg=strMsg+"请选择申请专业!\\n\\r";
				if(this.drpsblb.SelectedValue=="")
					strMsg=strMsg+"请选择是否申请硕博连读!\\n\\r";
				

				if(strMsg!="")
				{
					PageCtrl.ShowMessage(this, strMsg);
					return;
				}
		//---------------------------------------限制身份证的注册--------------------------/
				strSql=" select count(sqbh) from zs_tmsxxb where sfzh='"+SqlStr(this.txtzjhm.Text)+"' ";
				if(new Comm().ExecuteScalar(strSql).ToString()!="0")
				{
					PageCtrl.ShowMessage(this, "本人证件号码申请时只能使用一次,请核实!");
					return;
				}
				else
				{
					string _sqbh;
					// Number generation and the insert run together under the lock, so two
					// submissions in this process cannot both read the same maximum sqbh.
					lock(saveLock)
					{
						_sqbh=SaveData();
					}
					// SaveData returns "" after it has already shown the error, so the user stays
					// on the page; otherwise the new number is handed to result.aspx.
					if(_sqbh!="")
					{
						Session["sqbh"]=_sqbh;
						// Response.Redirect(string) ends the response by throwing
						// ThreadAbortException, so nothing after it runs.
						Response.Redirect("result.aspx");
					}
				}
				
			}
		}

		

		/// <summary>
		/// Builds the application number as zsnd plus a four-digit sequence, inserts one row, and
		/// returns the number, or "" after showing an error.
		/// </summary>
		private string SaveData()
		{
			string strSql;
			string zsnd=new Comm().ExecuteScalar("select zsnd from zs_dwxx");
			//生成序列化申请编号
			string sqbh="";
			// Prefixing '1' keeps the leading zeros through the int conversion: ending 0041
			// becomes 10041, then 10042 after the +1, and right(…,4) gives "0042". The maximum is
			// taken over all rows whatever their prefix, and after 9999 the value 19999+1=20000
			// yields "0000".
			if(int.Parse(new Comm().ExecuteScalar("select count(id) from zs_tmsxxb").ToString())!=0)
				sqbh=zsnd+new Comm().ExecuteScalar("select right(max(convert(int,'1'+right(sqbh,4)))+1,4) from zs_tmsxxb");
			else
				sqbh=zsnd+"0001";
			// The column list and the value list are matched by position, so a new column needs
			// its value added at the same place.
			strSql="Insert Into zs_tmsxxb(sqbh,xm,sfzh,ksbh,xb,csrq,byyx,byzy,bzyrs,bzypm,sfqhb,cet4cj,cet6cj,lxdh,tmzgbm,yzbm,zgbmtxdz,sqyxsh,sqzydm,sqrhjqk,sqshzt,msbj,lqyxsh,lqzydm,yxyj,zbyj,lqbj,bz,tjyx,tjzy,tjbj,dsbh,mszy,bkxh,sbldbj,txdz_ks,yzbm_ks)";
			// These fields go through this class's StringToAlert, which deletes single quotes
			// instead of doubling them.
			strSql=strSql+" Select '"+SqlStr(sqbh)+"','"+StringToAlert(this.txtxm.Text)+"',";
			strSql=strSql+"'"+StringToAlert(this.txtzjhm.Text)+"',";
			strSql=strSql+"null,";
			strSql=strSql+"'"+SqlStr(this.drpxb.SelectedValue)+"',";
			strSql=strSql+"'"+SqlStr(this.txtcsrq.Text)+"',";
			strSql=strSql+"'"+SqlStr(this.drpbyyx.SelectedValue)+"',";
			strSql=strSql+"'"+StringToAlert(this.txtbyzy.Text)+"',";
			strSql=strSql+"'"+SqlStr(this.txtbzyrs.Text)+"',";
			strSql=strSql+"'"+SqlStr(this.txtbzypm.Text)+"',";
			strSql=strSql+"'"+SqlStr(this.drpsfqhb.SelectedValue)+"',";
			strSql=strSql+"'"+StringToAlert(this.txtcet4.Text)+"',";
			strSql=strSql+"'"+StringToAlert(this.txtcet6.Text)+"',";
			strSql=strSql+"'"+StringToAlert(this.txtlxdh.Text)+"',";
			strSql=strSql+"'"+StringToAlert(this.txtzgbm.Text)+"',";
			strSql=strSql+"'"+SqlStr(this.txtyzbm.Text)+"',";
			strSql=strSql+"'"+StringToAlert(this.txtzgbmtxdz.Text)+"',";
			strSql=strSql+"'"+SqlStr(this.drpsqyx.SelectedValue)+"',";
			strSql=strSql+"'"+SqlStr(this.drpsqzy.SelectedValue)+"',";
			// Encoded here and decoded again by BindData when the form is shown.
			strSql=strSql+"'"+StringToAlert(Server.HtmlEncode(this.txtsqrhjqk.Text))+"',";
			// By position this is the 21st value, so it fills sqshzt: '1' for byyx "10288" and '0'
			// otherwise, both below the 2 that locks editing.
			if(this.drpbyyx.SelectedValue=="10288")
				strSql=strSql+"'1',";
			else
				strSql=strSql+"'0',";
			// '0' fills msbj, the eleven nulls cover lqyxsh through mszy, and the last four values
			// go to bkxh, sbldbj, txdz_ks and yzbm_ks.
			strSql=strSql+"'0',null,null,null,null,null,null,null,null,null,null,null,'"+SqlStr(this.txtxh.Text)+"','"+SqlStr(this.drpsblb.SelectedValue)+"','"+SqlStr(this.txdz.Text.Trim())+"','"+SqlStr(this.yzbm.Text)+"'  ";
			
			try
			{
				new Comm().ExecuteSql(strSql);
				return sqbh;
			}
			catch(Exception err)
			{
				PageCtrl.ShowMessage(this, "保存时发生错误,错误信息:"+StringToAlert(err.Message));
				return "";
			}
			
		}
		/// <summary>
		/// Removes CR and LF, turns double quotes into spaces and deletes single quotes, so O'Neil
		/// "A" becomes ONeil  A . A null value throws NullReferenceException.
		/// </summary>
		public string StringToAlert(string value)
		{
			string txtValue=value.Replace("\n","");
			txtValue=txtValue.Replace("\r","");
			txtValue=txtValue.Replace('"',' ');
			txtValue=txtValue.Replace("'","");
			return txtValue;
		}

		/// <summary>
		/// Returns "" for null and doubles single quotes otherwise, so it's becomes it''s inside a
		/// quoted SQL literal.
		/// </summary>
		private static string SqlStr(string value)
		{
			if(value==null)
				return "";
			return value.Replace("'","''");
		}

		/// <summary>
		/// Rebinds the majors for the newly chosen college, which resets the major choice to the
		/// placeholder.
		/// </summary>
		private void drpsqyx_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			this.drpsqzy.DataSource=new Comm().GetList("select zydm,zymc from zs_ss_zydm where nd=(select zsnd from zs_dwxx) and yxsh='"+SqlStr(this.drpsqyx.SelectedValue)+"' order by zydm").Tables[0].DefaultView;
			drpsqzy.DataTextField="zymc";
			drpsqzy.DataValueField="zydm";
			drpsqzy.DataBind();
			drpsqzy.Items.Insert(0,new ListItem("--请选择--",""));
		}

		private void btnsq_Click(object sender, System.EventArgs e)
		{
			
		}

		/// <summary>
		/// Shows or hides the sbld and bkxh rows for the chosen school, by the same rule used in
		/// Page_Load and BindData.
		/// </summary>
		private void drpbyyx_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(this.drpbyyx.SelectedValue=="10288")
			{
				this.sbld.Visible=true;
				this.bkxh.Visible=true;
			}
			else
			{
				this.sbld.Visible=false;
				this.bkxh.Visible=false;
			}
		}
	}
}
