/*
 * Code-behind for a registration edit page. On the first request it fills every drop-down from
 * lookup tables. When the query string carries an id, it also loads that registration record for
 * the year read from zs_dwxx and copies its fields into the controls. The college list drives the
 * major list, and college plus major drive the research-direction list, both on first load and
 * through the two SelectedIndexChanged handlers. Saving reloads the same record, overwrites it
 * with the control values, passes it to RegistrationService.AddUpdate and redirects to
 * bmgl_ss.aspx. Each handler re-reads zsnd itself, so no year is held in the page between
 * requests.
 */
using System;
using System.Data;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using Admissions5.Common;
using Admissions5.Component;
using Admissions5.SystemFramework;

namespace Web.Enrollment
{
	/// <summary>
	/// BmglEdit 的摘要说明。
	/// </summary>
	public class bmgledit_ss : System.Web.UI.Page
	{
		/// <summary>
		/// ASP.NET binds these fields to the server controls with matching IDs in the page markup,
		/// so each field name must stay equal to its control ID.
		/// </summary>
		protected System.Web.UI.WebControls.DropDownList drpbmd;
		protected System.Web.UI.WebControls.DropDownList drpbkzy;
		protected System.Web.UI.WebControls.TextBox txtxm;
		protected System.Web.UI.WebControls.TextBox txtpy;
		protected System.Web.UI.WebControls.DropDownList drpxb;
		protected System.Web.UI.WebControls.TextBox txtcsrq;
		protected System.Web.UI.WebControls.DropDownList drpzjlx;
		protected System.Web.UI.WebControls.TextBox txtzjhm;
		protected System.Web.UI.WebControls.DropDownList drpmz;
		protected System.Web.UI.WebControls.DropDownList drphf;
		protected System.Web.UI.WebControls.DropDownList drpzzmm;
		protected System.Web.UI.WebControls.DropDownList drpxl;
		protected System.Web.UI.WebControls.DropDownList drpxw;
		protected System.Web.UI.WebControls.DropDownList drpxyjr;
		protected System.Web.UI.WebControls.DropDownList drpksly;
		protected System.Web.UI.WebControls.DropDownList drpksfs;
		protected System.Web.UI.WebControls.DropDownList drpbklb;
		protected System.Web.UI.WebControls.DropDownList drpbyyx;
		protected System.Web.UI.WebControls.TextBox txtbyzy;
		protected System.Web.UI.WebControls.TextBox txtbyny;
		protected System.Web.UI.WebControls.TextBox txtxwzs;
		protected System.Web.UI.WebControls.TextBox txthkdz;
		protected System.Web.UI.WebControls.DropDownList drpcsss;
		protected System.Web.UI.WebControls.TextBox txtcsddz;
		protected System.Web.UI.WebControls.DropDownList drpdass;
		protected System.Web.UI.WebControls.TextBox txtdadw;
		protected System.Web.UI.WebControls.TextBox txtdayb;
		protected System.Web.UI.WebControls.TextBox txtdadz;
		protected System.Web.UI.WebControls.TextBox txtksdw;
		protected System.Web.UI.WebControls.TextBox txttxdz;
		protected System.Web.UI.WebControls.TextBox txtyb;
		protected System.Web.UI.WebControls.TextBox txtdh;
		protected System.Web.UI.WebControls.TextBox txthdjl;
		protected System.Web.UI.WebControls.TextBox txtbz;
		protected System.Web.UI.WebControls.DropDownList drpygw;
		/// <summary>
		/// Save button; its click handler copies the whole form into the registration record and
		/// stores it.
		/// </summary>
		protected System.Web.UI.WebControls.ImageButton Imagebutton1;
		protected System.Web.UI.WebControls.TextBox txtemail;
		protected System.Web.UI.WebControls.DropDownList drpzzll;
		protected System.Web.UI.WebControls.TextBox txtbmh;
		protected System.Web.UI.WebControls.DropDownList drphkss;
		protected System.Web.UI.WebControls.DropDownList drpjgsx;
		protected System.Web.UI.WebControls.TextBox txtzzllcj;
		protected System.Web.UI.WebControls.TextBox txtgwycj;
		protected System.Web.UI.WebControls.TextBox txtywk1cj;
		protected System.Web.UI.WebControls.TextBox txtywk2cj;
		protected System.Web.UI.WebControls.TextBox txtzcj;
		protected System.Web.UI.WebControls.TextBox txtkzyxx;
		protected System.Web.UI.WebControls.ValidationSummary ValidationSummary1;
		protected System.Web.UI.WebControls.RegularExpressionValidator RegularExpressionValidator2;
		protected System.Web.UI.WebControls.RegularExpressionValidator RegularExpressionValidator3;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator23;
		protected System.Web.UI.WebControls.Label lbltjksbh;
		protected System.Web.UI.WebControls.RequiredFieldValidator Requiredfieldvalidator1;
		protected System.Web.UI.WebControls.RequiredFieldValidator Requiredfieldvalidator4;
		protected System.Web.UI.WebControls.RequiredFieldValidator Requiredfieldvalidator2;
		protected System.Web.UI.WebControls.RequiredFieldValidator Requiredfieldvalidator3;
		protected System.Web.UI.WebControls.RequiredFieldValidator Requiredfieldvalidator8;
		protected System.Web.UI.WebControls.RequiredFieldValidator Requiredfieldvalidator11;
		protected System.Web.UI.WebControls.RequiredFieldValidator Requiredfieldvalidator12;
		protected System.Web.UI.WebControls.RequiredFieldValidator Requiredfieldvalidator13;
		protected System.Web.UI.WebControls.RequiredFieldValidator Requiredfieldvalidator14;
		protected System.Web.UI.WebControls.RequiredFieldValidator Requiredfieldvalidator15;
		protected System.Web.UI.WebControls.RequiredFieldValidator Requiredfieldvalidator16;
		protected System.Web.UI.WebControls.RequiredFieldValidator Requiredfieldvalidator17;
		protected System.Web.UI.WebControls.RequiredFieldValidator Requiredfieldvalidator18;
		protected System.Web.UI.WebControls.RequiredFieldValidator Requiredfieldvalidator19;
		protected System.Web.UI.WebControls.RequiredFieldValidator Requiredfieldvalidator20;
		protected System.Web.UI.WebControls.RequiredFieldValidator Requiredfieldvalidator21;
		protected System.Web.UI.WebControls.RequiredFieldValidator Requiredfieldvalidator22;
		protected System.Web.UI.WebControls.RequiredFieldValidator Requiredfieldvalidator24;
		protected System.Web.UI.WebControls.RequiredFieldValidator Requiredfieldvalidator25;
		protected System.Web.UI.WebControls.RequiredFieldValidator Requiredfieldvalidator26;
		protected System.Web.UI.WebControls.RequiredFieldValidator Requiredfieldvalidator27;
		protected System.Web.UI.WebControls.RequiredFieldValidator Requiredfieldvalidator28;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator9;
		protected System.Web.UI.WebControls.RequiredFieldValidator Requiredfieldvalidator39;
		protected System.Web.UI.WebControls.DropDownList drpbkyx;
		protected System.Web.UI.WebControls.DropDownList drpyjfx;
		protected System.Web.UI.WebControls.TextBox txtksbh;
		protected System.Web.UI.WebControls.DropDownList drpywk1;
		protected System.Web.UI.WebControls.DropDownList drpywk2;
		protected System.Web.UI.WebControls.TextBox txtxlzs;
		protected System.Web.UI.WebControls.RequiredFieldValidator Requiredfieldvalidator29;
		protected System.Web.UI.WebControls.RequiredFieldValidator Requiredfieldvalidator30;
		protected System.Web.UI.WebControls.RequiredFieldValidator Requiredfieldvalidator31;
		protected System.Web.UI.WebControls.RequiredFieldValidator Requiredfieldvalidator32;
		protected System.Web.UI.WebControls.RequiredFieldValidator Requiredfieldvalidator33;
		protected System.Web.UI.WebControls.RequiredFieldValidator Requiredfieldvalidator34;
		protected System.Web.UI.WebControls.RequiredFieldValidator Requiredfieldvalidator35;
		protected System.Web.UI.WebControls.RequiredFieldValidator Requiredfieldvalidator36;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator10;
		protected System.Web.UI.WebControls.RequiredFieldValidator Requiredfieldvalidator40;
		protected System.Web.UI.WebControls.TextBox txtyddh;
		protected System.Web.UI.WebControls.DropDownList drpxxxs;
		protected System.Web.UI.WebControls.TextBox txtzcxh;
		protected System.Web.UI.WebControls.DropDownList drpdxwpdwszdm;
		protected System.Web.UI.WebControls.TextBox txtdxwpdw;
		/// <summary>
		/// Image button that leaves for the list page without saving anything.
		/// </summary>
		protected System.Web.UI.WebControls.ImageButton cmdSaveExi;

		/// <summary>
		/// Does its work only on the first request; on postbacks the lists and selections come back
		/// from the posted page, and rebinding here would replace them and lose the user's choices.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面

			
			if(!this.Page.IsPostBack)
			{
				//绑定下拉列表功能
				this.BindDrop();

				// zsnd picks the year for loading the record and for filtering majors and scores;
				// the query has no WHERE clause, so it relies on zs_dwxx yielding the wanted year
				// as its scalar result.
				String nd = (Tools.IsDBNull(new Comm().ExecuteScalar("select zsnd from zs_dwxx"),"")).ToString();
				// Without an id the page stays an empty form with only the bound lists; with one,
				// the stored record is loaded for editing.
				if((Tools.IsNull(Request.QueryString["id"],"")).ToString() != "")
				{
					zs_sbmData model=new RegistrationService().GetDetails(nd,(Tools.IsNull(Request.QueryString["id"],"")).ToString());
					// The stored ksbh and bmh go into editable boxes, and the save handler writes
					// whatever they then hold back into the record.
					txtksbh.Text =model.ksbh;
					txtbmh.Text=model.bmh;
					// Codes are applied through PageCtrl.SetDrpValue after BindDrop has run, so
					// each list already holds its items when the stored code is looked for.
					PageCtrl.SetDrpValue(drpbmd,model.bmddm); //报名点
					txtxm.Text=	model.xm;
					txtpy.Text=model.xmpy;
					PageCtrl.SetDrpValue(drpzjlx,model.zjlx); //证件类型
					txtzjhm.Text =	model.zjhm;
					txtcsrq.Text = model.csrq ;
					PageCtrl.SetDrpValue(drpmz,model.mzm); //民族
					PageCtrl.SetDrpValue(drpjgsx,model.jgszdm); //籍贯省
					PageCtrl.SetDrpValue(drpxb,model.xbm); //性别
					PageCtrl.SetDrpValue(drphf,model.hfm);//婚否
					PageCtrl.SetDrpValue(drpzzmm,model.zzmmm);//政治面貌

					PageCtrl.SetDrpValue(drphkss,model.hkszdm); //户口省
				
					txthkdz.Text=model.hkszdxxdz;
					PageCtrl.SetDrpValue(drpcsss,model.csdm); //家庭地址省
				
					txtcsddz.Text=model.csdxxdz;
					txtksdw.Text =model.xxgzdw; //现工作单位

					txttxdz.Text =model.txdz;
					txtyb.Text=model.yzbm;
					txtdh.Text =model.lxdh;
					txtemail.Text=model.dzxx.Trim();
					txtbyny.Text=model.byny;
					PageCtrl.SetDrpValue(drpxl,model.xlm);//学历
					txtxlzs.Text=model.xlzsbh;
					PageCtrl.SetDrpValue(drpxw,model.xwm); //学位
					txtxwzs.Text =	model.xwzsbh;
					PageCtrl.SetDrpValue(drpbyyx,model.bydwm);//毕业院校
					txtbyzy.Text =	model.byzymc;
					PageCtrl.SetDrpValue(drpksly,model.kslym);//考生来源

					PageCtrl.SetDrpValue(drpbklb,model.bklbm);
					PageCtrl.SetDrpValue(drpdass,model.daszdwssm);

					txtdadw.Text=model.daszdw;
					txtdadz.Text =model.daszdwdz;
					txtdayb.Text =model.daszdwyzbm.Trim();
				
					txthdjl.Text=model.jlcf;
					txtbz.Text =	model.byxx;
					// Order matters here: the college is selected before the major list is rebound
					// filtered by it, and the major is selected before research directions are
					// filtered by both; reordering would look the stored codes up in the wrong
					// item sets.
					PageCtrl.SetDrpValue(drpbkyx,model.yxsm);//报考院校
					// Single quotes in the selected college code are doubled so the value stays
					// inside its SQL string literal; each item's text is the code and name joined
					// by a space.
					drpbkzy.DataSource=new Comm().GetList("select zydm+' '+zymc as zymc,zydm from zs_ss_zydm where nd='"+nd+"' and yxsh='"+drpbkyx.SelectedValue.Replace("'","''")+"' order by zydm");
					drpbkzy.DataTextField="zymc";
					drpbkzy.DataValueField="zydm";
					drpbkzy.DataBind();
					// The placeholder is inserted after DataBind because DataBind replaces the
					// whole item list; its value is what SelectedValue returns when nothing real
					// is chosen.
					drpbkzy.Items.Insert(0,new ListItem("--请选择--",""));
					PageCtrl.SetDrpValue(drpbkzy,model.bkzydm);//报考专业代码
					PageCtrl.SetDrpValue(drpksfs,model.ksfsm); //考试方式

					//研究方向
					drpyjfx.DataSource=new Comm().GetList("select yjfxmc,yjfxm from zs_ss_yjfx where yxsh='"+drpbkyx.SelectedValue.Replace("'","''")+"' and zydm='"+drpbkzy.SelectedValue.Replace("'","''")+"'");
					drpyjfx.DataTextField="yjfxmc";
					drpyjfx.DataValueField="yjfxm";
					drpyjfx.DataBind();
					drpyjfx.Items.Insert(0,new ListItem("--请选择--",""));
					PageCtrl.SetDrpValue(drpyjfx,model.yjfxm);//研究方向
					PageCtrl.SetDrpValue(drpzzll,model.zzllm);//政治理论
					PageCtrl.SetDrpValue(drpygw,model.wgym);//外国语
					PageCtrl.SetDrpValue(drpywk1,model.ywk1m);//业务科目1
					PageCtrl.SetDrpValue(drpywk2,model.ywk2m);//业务科目2
	
					//成绩
					DataTable tbcj=new Comm().GetList("select * from v_zs_ss_cjk where ksbh=(select ksbh from zs_sbm where bmh='"+(Tools.IsNull(Request.QueryString["id"],"")).ToString().Replace("'","''")+"' and nd='"+nd+"')").Tables[0];
					// When a score row exists, its first row fills the five score boxes and they
					// are disabled, so the browser posts no edits to them; with no row they stay
					// empty and editable.
					if(tbcj.Rows.Count>0)
					{
						txtzzllcj.Text=tbcj.Rows[0]["zzllcj"].ToString();
						txtzzllcj.Enabled=false;
						txtgwycj.Text=tbcj.Rows[0]["wgycj"].ToString();
						txtgwycj.Enabled=false;
						txtywk1cj.Text=tbcj.Rows[0]["ywk1cj"].ToString();
						txtywk1cj.Enabled=false;
						txtywk2cj.Text=tbcj.Rows[0]["ywk2cj"].ToString();
						txtywk2cj.Enabled=false;
						txtzcj.Text=tbcj.Rows[0]["zf"].ToString();
                        txtzcj.Enabled = false;
					}
					
					PageCtrl.SetDrpValue(drpxyjr,model.xyjrm);//新院校代码
					txtkzyxx.Text=model.kzyxx;//院校代码扩展字段
					
					PageCtrl.SetDrpValue(drpxxxs,model.xxxs); //学习形式
					this.txtyddh.Text=model.yddh; //移动电话
					this.txtzcxh.Text=model.zcxh; //注册学号
					PageCtrl.SetDrpValue(drpdxwpdwszdm,model.dxwpdwszdm); //定向委培单位所在省
					this.txtdxwpdw.Text=model.dxwpdw; //定向委培单位
				}
			}
		}
		#region  方法
		/// <summary>
		/// Each block sets the source, the text and value columns, binds, then inserts the
		/// placeholder at index 0. It runs only from Page_Load on the first request, and Page_Load
		/// needs it to finish before any stored code is selected.
		/// </summary>
		private void BindDrop()  //绑定下拉列表
		{
			String nd = (Tools.IsDBNull(new Comm().ExecuteScalar("select zsnd from zs_dwxx"),"")).ToString();
			//报名点
			this.drpbmd.DataSource = new Comm().GetList("select bmddm+' '+bmdmc bmdmc,bmddm from zs_dm_bmd order by bmddm");
			this.drpbmd.DataTextField = "bmdmc";
			this.drpbmd.DataValueField = "bmddm";
			this.drpbmd.DataBind();
			this.drpbmd.Items.Insert(0,new ListItem("--请选择--",""));
			//报考院校代码
			this.drpbkyx.DataSource = new Comm().GetList("select yxsh+' '+yxmc as yxmc,yxsh from zs_ss_yxsh where nd='"+nd.ToString()+"' order by yxsh");
			this.drpbkyx.DataTextField = "yxmc";
			this.drpbkyx.DataValueField = "yxsh";
			this.drpbkyx.DataBind();
			this.drpbkyx.Items.Insert(0,new ListItem("--请选择--",""));
			
			//报考专业
			this.drpbkzy.DataSource =new Comm().GetList("select zydm+' '+zymc as zymc,zydm from zs_ss_zydm where nd='"+nd+"' order by zydm") ;
			this.drpbkzy.DataTextField="zymc";
			this.drpbkzy.DataValueField="zydm";
			this.drpbkzy.DataBind();
			this.drpbkzy.Items.Insert(0,new ListItem("--请选择--",""));
		
			//报考专业研究方向
			this.drpyjfx.DataSource =new Comm().GetList("select yjfxmc,yjfxm from zs_ss_yjfx where yxsh='"+drpbkyx.SelectedValue.Replace("'","''")+"' and zydm='"+drpbkzy.SelectedValue.Replace("'","''")+"'") ;
			this.drpyjfx.DataTextField="yjfxmc";
			this.drpyjfx.DataValueField="yjfxm";
			this.drpyjfx.DataBind();
			this.drpyjfx.Items.Insert(0,new ListItem("--请选择--",""));
			//证件类型
			this.drpzjlx.DataSource =new Comm().GetList("select zjlx,zjlxm from dm_zjlxm order by zjlxm") ;
			this.drpzjlx.DataTextField="zjlx";
			this.drpzjlx.DataValueField="zjlxm";
			this.drpzjlx.DataBind();
			this.drpzjlx.Items.Insert(0,new ListItem("--请选择--",""));
			//民族
			this.drpmz.DataSource =new Comm().GetList("select mz,mzm from dm_mz order by mzm") ;
			this.drpmz.DataTextField="mz";
			this.drpmz.DataValueField="mzm";
			this.drpmz.DataBind();
			this.drpmz.Items.Insert(0,new ListItem("--请选择--",""));
			//政治面貌
			this.drpzzmm.DataSource =new Comm().GetList("select zzmm,zzmmm from dm_zzmm order by zzmmm") ;
			this.drpzzmm.DataTextField="zzmm";
			this.drpzzmm.DataValueField="zzmmm";
			this.drpzzmm.DataBind();
			this.drpzzmm.Items.Insert(0,new ListItem("--请选择--",""));
			//学历
			this.drpxl.DataSource =new Comm().GetList("select xl,xlm from dm_zhxl ") ;
			this.drpxl.DataTextField="xl";
			this.drpxl.DataValueField="xlm";
			this.drpxl.DataBind();
			this.drpxl.Items.Insert(0,new ListItem("--请选择--",""));
			//学位
			this.drpxw.DataSource =new Comm().GetList("select * from dm_zhxw ") ;
			this.drpxw.DataTextField="xw";
			this.drpxw.DataValueField="xwm";
			this.drpxw.DataBind();
			this.drpxw.Items.Insert(0,new ListItem("--请选择--",""));
			//考生来源
			this.drpksly.DataSource =new Comm().GetList("select * from dm_ksly") ;
			this.drpksly.DataTextField="ksly";
			this.drpksly.DataValueField="kslym";
			this.drpksly.DataBind();
			this.drpksly.Items.Insert(0,new ListItem("--请选择--",""));
			//考试方式
			this.drpksfs.DataSource =new Comm().GetList("select * from dm_ksfs") ;
			this.drpksfs.DataTextField="ksfs";
			this.drpksfs.DataValueField="ksfsm";
			this.drpksfs.DataBind();
			this.drpksfs.Items.Insert(0,new ListItem("--请选择--",""));
			//报考类别
			this.drpbklb.DataSource =new Comm().GetList("select * from dm_bklbm") ;
			this.drpbklb.DataTextField="bklb";
			this.drpbklb.DataValueField="bklbm";
			this.drpbklb.DataBind();
			this.drpbklb.Items.Insert(0,new ListItem("--请选择--",""));
			//毕业院校
			this.drpbyyx.DataSource =new Comm().GetList("select yxmc,yxdm from dm_gdyxdw order by yxdm") ;
			this.drpbyyx.DataTextField="yxmc";
			this.drpbyyx.DataValueField="yxdm";
			this.drpbyyx.DataBind();
			this.drpbyyx.Items.Insert(0,new ListItem("--请选择--",""));

			//毕业院校(代码+名称)
			this.drpbyyx.DataSource =new Comm().GetList("select yxdm+' '+yxmc yxmc,yxdm from dm_gdyxdw order by yxdm") ;
			this.drpbyyx.DataTextField="yxmc";
			this.drpbyyx.DataValueField="yxdm";
			this.drpbyyx.DataBind();
			this.drpbyyx.Items.Insert(0,new ListItem("--请选择--",""));
			//籍贯省市
			this.drpjgsx.DataSource =new Comm().GetList("select dm+' '+dmmc dmmc,dm from dm_jg") ;
			this.drpjgsx.DataTextField="dmmc";
			this.drpjgsx.DataValueField="dm";
			this.drpjgsx.DataBind();
			this.drpjgsx.Items.Insert(0,new ListItem("--请选择--",""));
			//户口省市
			this.drphkss.DataSource =new Comm().GetList("select dm+' '+dmmc dmmc,dm from dm_jg") ;
			this.drphkss.DataTextField="dmmc";
			this.drphkss.DataValueField="dm";
			this.drphkss.DataBind();
			this.drphkss.Items.Insert(0,new ListItem("--请选择--",""));
			//家庭地址省市
			this.drpcsss.DataSource =new Comm().GetList("select dm+' '+dmmc dmmc,dm from dm_jg") ;
			this.drpcsss.DataTextField="dmmc";
			this.drpcsss.DataValueField="dm";
			this.drpcsss.DataBind();
			this.drpcsss.Items.Insert(0,new ListItem("--请选择--",""));
			//档案所在地省市
			this.drpdass.DataSource =new Comm().GetList("select xzqh+' '+dqmc dqmc,xzqh from dm_xzqh") ;
			this.drpdass.DataTextField="dqmc";
			this.drpdass.DataValueField="xzqh";
			this.drpdass.DataBind();
			this.drpdass.Items.Insert(0,new ListItem("--请选择--",""));
			//报名信息-政治理论
			this.drpzzll.DataSource =new Comm().GetList("select kskmmc,kskmdm from v_ss_kskm where nd='"+nd.ToString()+"' order by kskmdm") ;
			this.drpzzll.DataTextField="kskmmc";
			this.drpzzll.DataValueField="kskmdm";
			this.drpzzll.DataBind();
			this.drpzzll.Items.Insert(0,new ListItem("--请选择--",""));
			//报名信息-外国语
			this.drpygw.DataSource =new Comm().GetList("select kskmmc,kskmdm from v_ss_kskm where nd='"+nd.ToString()+"' order by kskmdm") ;
			this.drpygw.DataTextField="kskmmc";
			this.drpygw.DataValueField="kskmdm";
			this.drpygw.DataBind();
			this.drpygw.Items.Insert(0,new ListItem("--请选择--",""));
			//报名信息-业务1
			this.drpywk1.DataSource =new Comm().GetList("select kskmmc,kskmdm from v_ss_kskm where nd='"+nd.ToString()+"' order by kskmdm") ;
			this.drpywk1.DataTextField="kskmmc";
			this.drpywk1.DataValueField="kskmdm";
			this.drpywk1.DataBind();
			this.drpywk1.Items.Insert(0,new ListItem("--请选择--",""));
			//报名信息-业务2
			this.drpywk2.DataSource =new Comm().GetList("select kskmmc,kskmdm from v_ss_kskm where nd='"+nd.ToString()+"' order by kskmdm") ;
			this.drpywk2.DataTextField="kskmmc";
			this.drpywk2.DataValueField="kskmdm";
			this.drpywk2.DataBind();
			this.drpywk2.Items.Insert(0,new ListItem("--请选择--",""));
			//学习形式
			this.drpxxxs.DataSource =new Comm().GetList("select * from dm_bkxxxs_ss") ;
			this.drpxxxs.DataTextField="dmmc";
			this.drpxxxs.DataValueField="dm";
			this.drpxxxs.DataBind();
			this.drpxxxs.Items.Insert(0,new ListItem("--请选择--",""));
			//定向委培单位所在省
			this.drpdxwpdwszdm.DataSource =new Comm().GetList("select dm+' '+dmmc dmmc,dm from dm_jg") ;
			this.drpdxwpdwszdm.DataTextField="dmmc";
			this.drpdxwpdwszdm.DataValueField="dm";
			this.drpdxwpdwszdm.DataBind();
			this.drpdxwpdwszdm.Items.Insert(0,new ListItem("--请选择--",""));
		}
		#endregion

		#region Web 窗体设计器生成的代码
		/// <summary>
		/// InitializeComponent runs before base.OnInit so that the Load handler and control events
		/// are attached before the page raises them.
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
			this.drpbkyx.SelectedIndexChanged += new System.EventHandler(this.drpbkyx_SelectedIndexChanged);
			this.drpbkzy.SelectedIndexChanged += new System.EventHandler(this.drpbkzy_SelectedIndexChanged);
			this.Imagebutton1.Click += new System.Web.UI.ImageClickEventHandler(this.Imagebutton1_Click);
			this.cmdSaveExi.Click += new System.Web.UI.ImageClickEventHandler(this.cmdSaveExi_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		/// <summary>
		/// Rebinds the major list to the majors of the chosen college for the current year; the
		/// research-direction list keeps its old items until a major change triggers
		/// drpbkzy_SelectedIndexChanged.
		/// </summary>
		private void drpbkyx_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			String nd = (Tools.IsDBNull(new Comm().ExecuteScalar("select zsnd from zs_dwxx"),"")).ToString();
			this.drpbkzy.DataSource =new Comm().GetList("select zydm+' '+zymc as zymc,zydm from zs_ss_zydm where nd='"+nd+"' and yxsh='"+drpbkyx.SelectedValue.Replace("'","''")+"' order by zydm") ;
			this.drpbkzy.DataTextField="zymc";
			this.drpbkzy.DataValueField="zydm";
			this.drpbkzy.DataBind();
			this.drpbkzy.Items.Insert(0,new ListItem("--请选择--",""));
		}

		/// <summary>
		/// Builds a ksbh from dwdm, the last character of zsnd, the second character of the
		/// selected drpksfs value, the selected college code and a five-digit sequence. The SQL
		/// takes the largest last five characters of any ksbh in zs_sbm, adds one and left-pads
		/// with zeros by length: a maximum of '00042' becomes 43, whose length 2 picks '000',
		/// giving '00043'.
		/// </summary>
		private string GetMaxKsbh()  //考生编号
		{
			string sql = "select case when len(max(right(ksbh,5))+1)=1 then '0000'+convert(varchar,max(right(ksbh,5))+1)";
			sql+=" when len(max(right(ksbh,5))+1)=2 then '000'+convert(varchar,max(right(ksbh,5))+1)";
			sql+=" when len(max(right(ksbh,5))+1)=3 then '00'+convert(varchar,max(right(ksbh,5))+1)";
			sql+=" when len(max(right(ksbh,5))+1)=4 then '0'+convert(varchar,max(right(ksbh,5))+1) ";
			sql+=" else convert(varchar,max(right(ksbh,5))+1) end maxksbh from zs_sbm";

			String dwdm= (Tools.IsDBNull(new Comm().ExecuteScalar("select dwdm from zs_dwxx"),"")).ToString();
			String nd=(Tools.IsDBNull(new Comm().ExecuteScalar("select right(zsnd,1) from zs_dwxx"),"")).ToString();
			// drpksfs must hold a value of at least two characters, or Substring throws; the
			// placeholder's value is too short.
			string ksfs=this.drpksfs.SelectedValue.Substring(1,1);
			// With no rows in zs_sbm, max is NULL, so every len test fails and the else branch
			// also yields NULL.
			String id = (new Comm().ExecuteScalar(sql)).ToString();
			// The parts are joined with no separator, so the result's length depends on the
			// lengths of dwdm and of the college code.
			return dwdm+nd+ksfs+this.drpbkyx.SelectedValue+id;
		}

		/// <summary>
		/// Saves the edited record. The stored record is loaded first so that any field the form
		/// does not set keeps its stored value; then each control overwrites its own field.
		/// </summary>
		private void Imagebutton1_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{//报名信息管理保存操作
			String nd = (Tools.IsDBNull(new Comm().ExecuteScalar("select zsnd from zs_dwxx"),"")).ToString();
			zs_sbmData data=new zs_sbmData(); 
			RegistrationService ctrl=new RegistrationService();
			// Uses the same year and query-string id as Page_Load; with no id the call still runs,
			// with an empty id.
			data=new RegistrationService().GetDetails(nd,(Tools.IsNull(Request.QueryString["id"],"")).ToString());
			data.nd=nd;
			data.bmh=txtbmh.Text;
			data.bmddm=this.drpbmd.SelectedValue;
			data.ksbh=txtksbh.Text;
			data.xm=this.txtxm.Text;
			data.xmpy=txtpy.Text;
			
			data.zjlx=this.drpzjlx.SelectedValue;
			data.zjhm=this.txtzjhm.Text;
			data.csrq=txtcsrq.Text;
			data.mzm=this.drpmz.SelectedValue;
			data.jgszdm=this.drpjgsx.SelectedValue;
			data.xbm=this.drpxb.SelectedValue;
			data.hfm=this.drphf.SelectedValue;
			data.zzmmm=this.drpzzmm.SelectedValue;

			data.hkszdm=this.drphkss.SelectedValue;
			data.hkszdxxdz=	this.txthkdz.Text;
			data.csdm=this.drpcsss.SelectedValue;
			data.csdxxdz=this.txtcsddz.Text;
			data.xxgzdw=this.txtksdw.Text;

			data.txdz=this.txttxdz.Text;
			data.yzbm=this.txtyb.Text;
			data.lxdh=this.txtdh.Text;
			data.dzxx=this.txtemail.Text;
			data.byny=this.txtbyny.Text;

			data.xlm=this.drpxl.SelectedValue;
			data.xlzsbh=txtxlzs.Text;
			data.xwm=this.drpxw.SelectedValue;
			data.xwzsbh=this.txtxwzs.Text;
			data.bydwm=this.drpbyyx.SelectedValue;
			// Name fields are taken from SelectedItem.Text, so the saved bydwmc includes the code
			// prefix from BindDrop; with the placeholder selected, the code is empty and the name
			// is the placeholder text.
			data.bydwmc= this.drpbyyx.SelectedItem.Text;
			data.byzymc=this.txtbyzy.Text;
			data.kslym=this.drpksly.SelectedValue;

			data.bklbm=this.drpbklb.SelectedValue;
			data.daszdwssm=this.drpdass.SelectedValue;
			data.daszdw=this.txtdadw.Text;
			data.daszdwdz=this.txtdadz.Text;
			data.daszdwyzbm=this.txtdayb.Text;
			
			data.jlcf=	this.txthdjl.Text;
			data.byxx=this.txtbz.Text;
			
			data.bkzydm=this.drpbkzy.SelectedValue;
			data.ksfsm=this.drpksfs.SelectedValue;
			data.yxsm=this.drpbkyx.SelectedValue;
			data.yjfxm=this.drpyjfx.SelectedValue;

			//报名信息表-政治理论编码和名称
			data.zzllm=this.drpzzll.SelectedValue;
			// kskmmc text from the bound view is stored next to the code, so the name is saved as
			// it read when the record was saved.
			data.zzllmc=drpzzll.SelectedItem.Text;

			//报名信息表-外国语编码和名称
			data.wgym=drpygw.SelectedValue;
			data.wgymc=this.drpygw.SelectedItem.Text;
			//报名信息表-业务课一编码和名称
			data.ywk1m=drpywk1.SelectedValue;
			data.ywk1mc=this.drpywk1.SelectedItem.Text;

			//报名信息表-业务课二编码和名称
			data.ywk2m=this.drpywk2.SelectedValue;
			data.ywk2mc=this.drpywk2.SelectedItem.Text;
			//新院校代码
			data.xyjrm=this.drpxyjr.SelectedValue;
			//院校代码扩展字段
			data.kzyxx=this.txtkzyxx.Text;
			//移动电话
			data.yddh=this.txtyddh.Text;
			//学习形式
			data.xxxs=this.drpxxxs.SelectedValue ;
			//注册学号
			data.zcxh=this.txtzcxh.Text;
			//定向委培单位所在省
			data.dxwpdwszdm=this.drpdxwpdwszdm.SelectedValue ;
			//定向委培单位
			data.dxwpdw=this.txtdxwpdw.Text;

			try
			{
				// Only when AddUpdate returns without an exception does the page go to the list.
				// Otherwise the exception text goes to Tools.StringToAlert and the user stays on
				// the filled form.
				ctrl.AddUpdate(data);
				Response.Redirect("bmgl_ss.aspx");
			}
			catch(Exception ex)
			{
				Tools.StringToAlert(ex.ToString());
			}		
		}



		private void cmdSaveExi_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{//返回列表
			// No data is read or stored; the user simply goes back to the list.
			Response.Redirect("bmgl_ss.aspx");
		}



		/// <summary>
		/// Reloads research directions for the chosen college and major; like the first-load query
		/// it applies no year filter, and single quotes in both codes are doubled.
		/// </summary>
		private void drpbkzy_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			drpyjfx.DataSource =new Comm().GetList("select  yjfxmc,yjfxm from zs_ss_yjfx where yxsh='"+drpbkyx.SelectedValue.Replace("'","''")+"' and zydm='" +drpbkzy.SelectedValue.Replace("'","''") + "'") ;
			this.drpyjfx.DataTextField="yjfxmc";
			this.drpyjfx.DataValueField="yjfxm";
			this.drpyjfx.DataBind();
			this.drpyjfx.Items.Insert(0,new ListItem("--请选择--",""));
		}
	}
}
