/*
 * Lets a user maintain exam-subject groups for a college and major in zs_bs_kmcj. Each group ties
 * chosen tutors and research directions to subjects from three units, and a save writes one row
 * per combination. Changing the college rebinds majors, tutors, directions and groups, and
 * changing the major or group reloads the chosen lists from stored rows through BindList. The add
 * and remove buttons only edit the selected list boxes until Save replaces the group's rows and
 * its text row in zsml_bs_bzxx. Submit marks every row of the college with tjbj '1', after which
 * Gnkfsz disables all editing controls.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace Web.Admissions2
{
	public class ExamSubjectPage2 : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Button btnTj;
		protected System.Web.UI.WebControls.DropDownList CollegeDropDown;
		protected System.Web.UI.WebControls.DropDownList MajorDropDown;
 
		protected System.Web.UI.WebControls.ListBox Subject2List;
		protected System.Web.UI.WebControls.ListBox Subject3List;
		protected System.Web.UI.WebControls.Button AddSubject2Button;
		protected System.Web.UI.WebControls.Button btnDelkm2;
		protected System.Web.UI.WebControls.Button AddSubject3Button;
		protected System.Web.UI.WebControls.Button btnDelkm3;
		/// <summary>
		/// Filled on load and on college change from the first yxbz of zsml_bs_bzxx for the
		/// college. ExecuteZsjz writes it back to every row of that college, so each row holds the
		/// same value.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox CollegeCodeTextBox;
		protected System.Web.UI.WebControls.TextBox MajorCodeTextBox;
		protected System.Web.UI.WebControls.ListBox SelectedSubject2List;
		protected System.Web.UI.WebControls.ListBox SelectedSubject3List;
	

		protected System.Web.UI.WebControls.Button btnSave;
		
    
 

		protected System.Web.UI.HtmlControls.HtmlTableRow SubjectTableRow;
		protected System.Web.UI.WebControls.ListBox Subject1List;
		protected System.Web.UI.WebControls.ListBox SelectedSubject1List;
		protected System.Web.UI.WebControls.Button AddSubject1Button;
		protected System.Web.UI.WebControls.Button btnDelkm1;
		protected System.Web.UI.WebControls.ListBox TutorList;
		protected System.Web.UI.WebControls.ListBox SelectedTutorList;
		protected System.Web.UI.WebControls.Button btnAddds;
		protected System.Web.UI.WebControls.Button btndel1;
		protected System.Web.UI.WebControls.Button btnAdd;
		protected System.Web.UI.WebControls.ListBox DirectionList;
		protected System.Web.UI.WebControls.ListBox SelectedDirectionList;
		protected System.Web.UI.WebControls.Button AddDirectionButton;
		protected System.Web.UI.WebControls.Button btnDelyjfx;
		/// <summary>
		/// Holds the code of a new group, set by btnAdd_Click. Save reads it only while
		/// GroupNameLabel is visible, and it is cleared after a save and on a major change.
		/// </summary>
		protected System.Web.UI.WebControls.Label GroupCodeLabel;
		protected System.Web.UI.WebControls.DropDownList GroupDropDown;
		/// <summary>
		/// Loaded per group from dsjfxbz on group change and stored by ExecuteZsjz in that group's
		/// zsml_bs_bzxx row.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox TutorDirectionTextBox;
		/// <summary>
		/// Its Visible flag works as a mode switch. True means a new group coded by GroupCodeLabel;
		/// false means the group selected in GroupDropDown is rewritten in place.
		/// </summary>
		protected System.Web.UI.WebControls.Label GroupNameLabel;
		protected System.Web.UI.WebControls.Button DeleteGroupButton;
		protected System.Web.UI.WebControls.TextBox kmid;

		private void Page_Load(object sender, System.EventArgs e)
		{ 
			// Bindings and the lock state are set only on the first request. Later postbacks keep
			// list contents from view state, and the add, remove and save handlers work on those
			// contents.
			if(!Page.IsPostBack)
			{
				// The confirm returns false on cancel, so the postback and the server-side delete
				// never happen.
				DeleteGroupButton.Attributes.Add("OnClick","return confirm('选择组后系统将删除该组数据!,确定吗?')");
				BindDrop();
                Gnkfsz();
				// Only the first row is read because ExecuteZsjz keeps yxbz equal across all rows
				// of a college.
				CollegeCodeTextBox.Text = new Admissions5.Component.Comm().ExecuteScalar("select top 1 yxbz from zsml_bs_bzxx where yxsh='"+EscapeSql(CollegeDropDown.SelectedValue)+"'").ToString();
			}
		}
		/// <summary>
		/// 绑定操作区下拉框
		/// </summary>
	
		private void BindDrop()
		{
			BindYx();
			// BindZy reads the college selection that BindYx has just bound, so this order
			// matters.
			BindZy();
			BindKm();
		}
		/// <summary>
		/// Sets whether editing is open for the selected college. This runs on first load after
		/// BindDrop, so CollegeDropDown.SelectedValue is already the bound college, and again when
		/// another college is chosen.
		/// </summary>
		private void Gnkfsz()
		{
			DataTable dt;
			// This check uses the user's session college, not the dropdown; an empty session value
			// skips it.
			if(Session["Zsgl_LoginUserYx"].ToString()!="")
			{
                dt = new Admissions5.Component.Comm().GetList("select syzt,czzt from zs_ss_zykfsz where lb+gndm='B1yxmlcjwh' and yxsh='"+EscapeSql(Session["Zsgl_LoginUserYx"].ToString())+"'").Tables[0];
				// Only syzt '0' on the first matching row closes the function. No row, or any
				// other value, leaves it open.
				if(dt.Rows.Count>0&&dt.Rows[0]["syzt"].ToString()=="0")
				{
					Admissions5.SystemFramework.PageCtrl.ShowMessage1(this,"该功能已关闭,请与招生办联系！");
					// Response.Write does not end the request, so the lock check below still runs
					// for this response.
					Response.Write("<script language=javascript>history.back();</script>");
				}
			}


            int count = 0;

            // isnull treats a null tjbj as '0', so only rows marked '1' by btnTj_Click count. A
            // single such row anywhere in the college locks the page.
            count = int.Parse(new Admissions5.Component.Comm().ExecuteScalar("select count(tjbj)  from zs_bs_kmcj where yxsh='" + EscapeSql(CollegeDropDown.SelectedValue) + "' and isnull(tjbj,'0')='1'").ToString());

			// The locked branch disables every editing control, save, submit and the group
			// controls. The other branch re-enables all of them, so switching to an unsubmitted
			// college unlocks the page again.
			if(count!=0)
			{
					CollegeCodeTextBox.Enabled=false;
					MajorCodeTextBox.Enabled=false;
					TutorDirectionTextBox.Enabled=false;

					TutorList.Enabled=false;
					SelectedTutorList.Enabled=false;

					DirectionList.Enabled=false;
					SelectedDirectionList.Enabled=false;

					Subject1List.Enabled=false;
					SelectedSubject1List.Enabled=false;
					Subject2List.Enabled=false;
					SelectedSubject2List.Enabled=false;
					Subject3List.Enabled=false;
					SelectedSubject3List.Enabled=false;

					btnAddds.Enabled=false;
					btndel1.Enabled=false;

					AddDirectionButton.Enabled=false;
					btnDelyjfx.Enabled=false;
					
					AddSubject1Button.Enabled=false;
					btnDelkm1.Enabled=false;
					
					AddSubject2Button.Enabled=false;
					btnDelkm2.Enabled=false;
					
					AddSubject3Button.Enabled=false;
					btnDelkm3.Enabled=false;

					btnSave.Enabled=false;
					btnTj.Enabled=false;

					btnAdd.Enabled=false;
					DeleteGroupButton.Enabled=false;
					GroupNameLabel.Enabled=false;
					GroupCodeLabel.Enabled=false;
			}
			else
			{
					CollegeCodeTextBox.Enabled=true;
					MajorCodeTextBox.Enabled=true;
					TutorDirectionTextBox.Enabled=true;

					TutorList.Enabled=true;
					SelectedTutorList.Enabled=true;

					DirectionList.Enabled=true;
					SelectedDirectionList.Enabled=true;

					Subject1List.Enabled=true;
					SelectedSubject1List.Enabled=true;

					Subject2List.Enabled=true;
					SelectedSubject2List.Enabled=true;
					
					Subject3List.Enabled=true;
					SelectedSubject3List.Enabled=true;

					btnAddds.Enabled=true;
					btndel1.Enabled=true;

					AddDirectionButton.Enabled=true;
					btnDelyjfx.Enabled=true;
					
					AddSubject1Button.Enabled=true;
					btnDelkm1.Enabled=true;
					
					AddSubject2Button.Enabled=true;
					btnDelkm2.Enabled=true;

					AddSubject3Button.Enabled=true;
					btnDelkm3.Enabled=true;

					btnSave.Enabled=true;
					btnTj.Enabled=true;

					btnAdd.Enabled=true;
					DeleteGroupButton.Enabled=true;
					GroupNameLabel.Enabled=true;
					GroupCodeLabel.Enabled=true;
			}
		}

		private void BindKm()
		{
			// The display text is the code, an ideographic space, then the name padded with
			// ideographic spaces and cut to 18 characters, then mtyx. For example, a 4-character
			// name gets 14 padding spaces, so mtyx lines up for names of up to 18 characters. Unit
			// 1 has no order by, unlike units 2 and 3.
			Subject1List.DataSource = new Admissions5.Component.Comm().GetList("select kskmdm,kskmdm+'\u3000'+left(kskmmc+'\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000',18)+mtyx as kskmmc from zs_bs_kskm where  dydm='1'").Tables[0].DefaultView;
			Subject1List.DataTextField = "kskmmc";
			Subject1List.DataValueField = "kskmdm";
			Subject1List.DataBind();    

			Subject2List.DataSource = new Admissions5.Component.Comm().GetList("select kskmdm,kskmdm+'\u3000'+left(kskmmc+'\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000',18)+mtyx as kskmmc from zs_bs_kskm where  dydm='2' order by mtyx,kskmdm").Tables[0].DefaultView;
			Subject2List.DataTextField = "kskmmc";
			Subject2List.DataValueField = "kskmdm";
			Subject2List.DataBind(); 
			
			Subject3List.DataSource = new Admissions5.Component.Comm().GetList("select kskmdm,kskmdm+'\u3000'+left(kskmmc+'\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000',18)+mtyx as kskmmc from zs_bs_kskm where  dydm='3' order by mtyx,kskmdm").Tables[0].DefaultView;
			Subject3List.DataTextField = "kskmmc";
			Subject3List.DataValueField = "kskmdm";
			Subject3List.DataBind(); 
		}

		private void BindYx()
		{
			
			// Session Zsgl_LoginUserYx must be set, or ToString throws. A non-empty value filters
			// through LIKE, so a % or _ in it matches more than one college.
			if(Session["Zsgl_LoginUserYx"].ToString()!="")
			{
				CollegeDropDown.DataSource = new Admissions5.Component.Comm().GetList("select * from zs_bs_yxsh where yxsh like '"+EscapeSql(Session["Zsgl_LoginUserYx"].ToString())+"' order by yxsh").Tables[0].DefaultView;
				CollegeDropDown.DataTextField ="yxmc";
				CollegeDropDown.DataValueField ="yxsh";
				CollegeDropDown.DataBind();
			}
			else
			{
				CollegeDropDown.DataSource = new Admissions5.Component.Comm().GetList("select * from zs_bs_yxsh order by yxsh").Tables[0].DefaultView;
				CollegeDropDown.DataTextField ="yxmc";
				CollegeDropDown.DataValueField ="yxsh";
				CollegeDropDown.DataBind();
			}
			// Only the unrestricted list gets the empty placeholder. A college user therefore
			// starts with their college selected, while other users start with SelectedValue ''.
			if(Session["Zsgl_LoginUserYx"].ToString()=="")
				CollegeDropDown.Items.Insert(0,new ListItem("--请选择--",""));
		}

		private void BindZy()
		{
			MajorDropDown.DataSource = new Admissions5.Component.Comm().GetList("select zydm,zymc from zs_bs_zydm where  yxsh='"+EscapeSql(CollegeDropDown.SelectedValue)+"' order by zydm").Tables[0].DefaultView;
			MajorDropDown.DataTextField ="zymc";
			MajorDropDown.DataValueField ="zydm";
			MajorDropDown.DataBind();
			// Because the placeholder is at index 0, a rebind leaves the major unselected, and the
			// queries that follow use zydm=''.
			MajorDropDown.Items.Insert(0,new ListItem("--请选择--",""));			
		}
		private void BindYjfx()
		{
			// The text is code and name joined by a space. With no major chosen, the query filters
			// on zydm=''.
			DirectionList.DataSource = new Admissions5.Component.Comm().GetList("select yjfxm+' '+yjfxmc as yjfxmc,yjfxm from zs_bs_yjfx  where yxsh='"+EscapeSql(CollegeDropDown.SelectedValue)+"' and zydm='"+EscapeSql(MajorDropDown.SelectedValue)+"' order by yjfxm").Tables[0].DefaultView;
            
			DirectionList.DataTextField="yjfxmc";
			DirectionList.DataValueField="yjfxm";
			DirectionList.DataBind();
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
			this.CollegeDropDown.SelectedIndexChanged += new System.EventHandler(this.drpyx_SelectedIndexChanged);
			this.MajorDropDown.SelectedIndexChanged += new System.EventHandler(this.drpzy_SelectedIndexChanged);
			this.GroupDropDown.SelectedIndexChanged += new System.EventHandler(this.drpkmz_SelectedIndexChanged);
			this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
			this.btnAddds.Click += new System.EventHandler(this.btnAddds_Click);
			this.btndel1.Click += new System.EventHandler(this.btndel1_Click);
			this.AddDirectionButton.Click += new System.EventHandler(this.btnAddyjfx_Click);
			this.btnDelyjfx.Click += new System.EventHandler(this.btnDelyjfx_Click);
			this.AddSubject1Button.Click += new System.EventHandler(this.btnAddkm_Click);
			this.btnDelkm1.Click += new System.EventHandler(this.btnDelkm1_Click);
			this.AddSubject2Button.Click += new System.EventHandler(this.btnAddkm2_Click);
			this.btnDelkm2.Click += new System.EventHandler(this.btnDelkm2_Click);
			this.AddSubject3Button.Click += new System.EventHandler(this.btnAddkm3_Click);
			this.btnDelkm3.Click += new System.EventHandler(this.btnDelkm3_Click);
			this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
			this.btnTj.Click += new System.EventHandler(this.btnTj_Click);
			this.DeleteGroupButton.Click += new System.EventHandler(this.btnDelkmz_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		#region 事件
		private void drpyx_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Majors are rebound first, which leaves the major on its placeholder, so tutors,
			// directions and groups load for that empty major. Gnkfsz then applies the new
			// college's lock state.
			BindZy();
			BindDs();
			BindYjfx();

            GetKmz();
			Gnkfsz();

			CollegeCodeTextBox.Text = new Admissions5.Component.Comm().ExecuteScalar("select top 1 yxbz from zsml_bs_bzxx where yxsh='"+EscapeSql(CollegeDropDown.SelectedValue)+"'").ToString();
		}

		/// <summary>
		/// Shows the new-group controls when the group list is empty or on its placeholder, and
		/// hides them when a stored group is selected. btnSave_Click and ExecuteZsjz read
		/// GroupNameLabel.Visible to pick the group code. GetKmz always inserts a placeholder, so
		/// an empty list only occurs before the first bind.
		/// </summary>
		private void OnOffKmz()
		{
			if(GroupDropDown.Items.Count==0)
			{
				GroupCodeLabel.Visible=true;
				GroupNameLabel.Visible=true;
				btnAdd.Visible=true;
			}
			else if(GroupDropDown.SelectedValue=="")
			{
				GroupCodeLabel.Visible=true;
				GroupNameLabel.Visible=true;
				btnAdd.Visible=true;
			}
			else
			{
				GroupCodeLabel.Visible=false;
				GroupNameLabel.Visible=false;
				btnAdd.Visible=false;
			}
		}
		private void drpzy_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// The pending new-group code was computed for the previous major, so it is dropped.
			GroupCodeLabel.Text="";
            // Groups are rebound for the new major with the placeholder first. OnOffKmz then
            // decides the mode, and BindList loads the stored picks for the group selection.
            GetKmz();

			BindDs();
			BindYjfx();


			OnOffKmz();

			BindList(true);
			// The major text comes from zybz for the college and major, which ExecuteZsjz stores
			// with each group's row.
			MajorCodeTextBox.Text = new Admissions5.Component.Comm().ExecuteScalar("select zybz from zsml_bs_bzxx where yxsh='"+EscapeSql(CollegeDropDown.SelectedValue)+"' and zydm='"+EscapeSql(MajorDropDown.SelectedValue)+"'");
		}


		private void BindDs()
		{
			// where 1=1 lets each condition be appended with "and".
			string sql="select dsbh+' '+dsxm as dsxm,dsbh from zs_bs_dsxx where 1=1";
			sql=sql +" and yxsh='"+EscapeSql(CollegeDropDown.SelectedValue)+"'";
			sql=sql +" and zydm='"+EscapeSql(MajorDropDown.SelectedValue)+"'";
			TutorList.DataSource=new Admissions5.Component.Comm().GetList(sql).Tables[0].DefaultView;
			TutorList.DataTextField ="dsxm";
			TutorList.DataValueField ="dsbh";
			TutorList.DataBind();
		}

		/// <summary>
		/// Nothing happens when the flag is false; every caller in this page passes true. Each
		/// selected list is refilled from the rows stored for the chosen college, major and group,
		/// which replaces any unsaved picks.
		/// </summary>
		private void BindList(bool kskmzbh)
		{
			string strSql;
			if(kskmzbh)
			{
				//指导老师
				strSql="select distinct a.dsbh+'  '+b.dsxm as dsxm,a.dsbh from zs_bs_kmcj a,zs_bs_dsxx b where a.dsbh=b.dsbh and a.kskmzbh='"+EscapeSql(GroupDropDown.SelectedValue)+"' and a.yxsh='"+EscapeSql(CollegeDropDown.SelectedValue)+"' and a.zydm='"+EscapeSql(MajorDropDown.SelectedValue)+"'";
				// Tutor names come from an inner join with zs_bs_dsxx, so stored tutor codes that
				// have no zs_bs_dsxx row are not listed.
				SelectedTutorList.DataSource=new Admissions5.Component.Comm().GetList(strSql);
				SelectedTutorList.DataTextField ="dsxm";
				SelectedTutorList.DataValueField ="dsbh";
				SelectedTutorList.DataBind();


				//研究方向
				strSql="select distinct yjfxdm,yjfxmc=(select yjfxmc from zs_bs_yjfx where yxsh='"+EscapeSql(CollegeDropDown.SelectedValue)+"' and zydm='"+EscapeSql(MajorDropDown.SelectedValue)+"' and yjfxm=zs_bs_kmcj.yjfxdm)";
				strSql=strSql+" from zs_bs_kmcj where kskmzbh='"+EscapeSql(GroupDropDown.SelectedValue)+"' and yxsh='"+EscapeSql(CollegeDropDown.SelectedValue)+"' and zydm='"+EscapeSql(MajorDropDown.SelectedValue)+"'";
				SelectedDirectionList.DataSource=new Admissions5.Component.Comm().GetList(strSql);
				SelectedDirectionList.DataTextField ="yjfxmc";
				SelectedDirectionList.DataValueField ="yjfxdm";
				SelectedDirectionList.DataBind();


				//一单元课程
				strSql="select kskmdm,kskmdm+'\u3000'+left(kskmmc+'\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000',18)+mtyx as kskmmc from zs_bs_kskm where dydm='1' and kskmdm in" +
					"(select distinct kskmdm from zs_bs_kmcj where kskmzbh='"+EscapeSql(GroupDropDown.SelectedValue)+"' and yxsh='"+EscapeSql(CollegeDropDown.SelectedValue)+"' and zydm='"+EscapeSql(MajorDropDown.SelectedValue)+"')";
				// The subquery keeps only unit-1 subjects used by this group, with the same text
				// format as BindKm so stored picks match the source list.
				SelectedSubject1List.DataSource=new Admissions5.Component.Comm().GetList(strSql);
				SelectedSubject1List.DataTextField ="kskmmc";
				SelectedSubject1List.DataValueField ="kskmdm";
				SelectedSubject1List.DataBind();

				//二单元课程
				strSql="select kskmdm,kskmdm+'\u3000'+left(kskmmc+'\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000',18)+mtyx as kskmmc from zs_bs_kskm where dydm='2' and kskmdm in" +
					"(select distinct kskmdm from zs_bs_kmcj where kskmzbh='"+EscapeSql(GroupDropDown.SelectedValue)+"' and yxsh='"+EscapeSql(CollegeDropDown.SelectedValue)+"' and zydm='"+EscapeSql(MajorDropDown.SelectedValue)+"')";
				SelectedSubject2List.DataSource=new Admissions5.Component.Comm().GetList(strSql);
				SelectedSubject2List.DataTextField ="kskmmc";
				SelectedSubject2List.DataValueField ="kskmdm";
				SelectedSubject2List.DataBind();


				//三单元课程
				strSql="select kskmdm,kskmdm+'\u3000'+left(kskmmc+'\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000',18)+mtyx as kskmmc from zs_bs_kskm where dydm='3' and kskmdm in" +
					"(select distinct kskmdm from zs_bs_kmcj where kskmzbh='"+EscapeSql(GroupDropDown.SelectedValue)+"' and yxsh='"+EscapeSql(CollegeDropDown.SelectedValue)+"' and zydm='"+EscapeSql(MajorDropDown.SelectedValue)+"')";
				SelectedSubject3List.DataSource=new Admissions5.Component.Comm().GetList(strSql);
				SelectedSubject3List.DataTextField ="kskmmc";
				SelectedSubject3List.DataValueField ="kskmdm";
				SelectedSubject3List.DataBind();
			}

		}

		private void GetKmz()
		{
			// Text and value are both the group code. The placeholder inserted below has an empty
			// value, which the handlers treat as "no group".
			GroupDropDown.DataSource=new Admissions5.Component.Comm().GetList("select distinct kskmzbh from zs_bs_kmcj where yxsh='"+EscapeSql(CollegeDropDown.SelectedValue)+"' and zydm='"+EscapeSql(MajorDropDown.SelectedValue)+"'").Tables[0].DefaultView;
			GroupDropDown.DataTextField ="kskmzbh";
			GroupDropDown.DataValueField ="kskmzbh";
			GroupDropDown.DataBind();
			GroupDropDown.Items.Insert(0,new ListItem("--请选择--",""));
		}

		private void btnAddkm2_Click(object sender, System.EventArgs e)
		{
			// Nothing is added unless the source list has a selection.
			if(Subject2List.SelectedIndex>-1)
			{
				ListItem item = new ListItem();
				// A linear scan by value keeps each subject at most once in the selected list; a
				// match shows a message and adds nothing.
				for(int i=0; i<SelectedSubject2List.Items.Count; i++)
				{
					if(Subject2List.SelectedValue == SelectedSubject2List.Items[i].Value)
					{
						Admissions5.SystemFramework.PageCtrl.ShowMessage(this,"该课程己在己选列表中存在!");
						return;
					}
				}
				item.Value =Subject2List.SelectedValue;
				item.Text = Subject2List.SelectedItem.Text;
				SelectedSubject2List.Items.Add(item);
			}
		}

		private void btnDelkm2_Click(object sender, System.EventArgs e)
		{
			// Removes only the item at SelectedIndex, which is the first selected item.
			if(SelectedSubject2List.SelectedIndex>-1) 
				SelectedSubject2List.Items.RemoveAt(SelectedSubject2List.SelectedIndex);
		}

		private void btnAddkm3_Click(object sender, System.EventArgs e)
		{
			if(Subject3List.SelectedIndex>-1)
			{
				ListItem item = new ListItem();
				for(int i=0; i<SelectedSubject3List.Items.Count; i++)
				{
					if(Subject3List.SelectedValue == SelectedSubject3List.Items[i].Value)
					{
						Admissions5.SystemFramework.PageCtrl.ShowMessage(this,"该课程己在己选列表中存在!");
						return;
					}
				}
				item.Value =Subject3List.SelectedValue;
				item.Text = Subject3List.SelectedItem.Text;
				SelectedSubject3List.Items.Add(item);
			}
		}

		private void btnDelkm3_Click(object sender, System.EventArgs e)
		{
			if(SelectedSubject3List.SelectedIndex>-1) 
				SelectedSubject3List.Items.RemoveAt(SelectedSubject3List.SelectedIndex);
		}

		private void btnSave_Click(object sender, System.EventArgs e)
		{
			// The checks stop at the first empty input, so only one message appears. Every
			// selected list must hold at least one item before anything is written.
			if(CollegeDropDown.SelectedValue=="")
				Admissions5.SystemFramework.PageCtrl.ShowMessage(this,"请选择院系!");
			else if(MajorDropDown.SelectedValue=="")
				Admissions5.SystemFramework.PageCtrl.ShowMessage(this,"请选择专业!");
			else if(SelectedTutorList.Items.Count==0)
				Admissions5.SystemFramework.PageCtrl.ShowMessage(this,"请选择导师");
			else if(SelectedDirectionList.Items.Count==0)
				Admissions5.SystemFramework.PageCtrl.ShowMessage(this,"请选择研究方向!");
			else if(SelectedSubject1List.Items.Count==0)
					Admissions5.SystemFramework.PageCtrl.ShowMessage(this,"请选择一单元");
			else if(SelectedSubject2List.Items.Count==0)
				Admissions5.SystemFramework.PageCtrl.ShowMessage(this,"请选择二单元");
			else if(SelectedSubject3List.Items.Count==0)
				Admissions5.SystemFramework.PageCtrl.ShowMessage(this,"请选择三单元");
			else
			{
				string strSql="";
				int i=0;
				string strYjfx = "";
				string strDs = "";
				string strkmz = "";   //考试科目组编号
				//研究方向
				for(i=0; i<SelectedDirectionList.Items.Count; i++)
				{
					// Values are joined with no separator, so directions 'A' and 'B' give 'AB'.
					// These strings only feed the first column of each inserted row.
					strYjfx += SelectedDirectionList.Items[i].Value;
				}
				//指导老师
				for(i=0; i<SelectedTutorList.Items.Count; i++)
				{
					strDs += SelectedTutorList.Items[i].Value;
				}

				// Hidden labels mean a stored group is selected. Its rows are deleted and
				// rewritten under the same code, so the save replaces the group instead of adding
				// to it.
				if(GroupNameLabel.Visible==false)
				{
					if(GroupDropDown.SelectedValue!="")
					{
						
						new Admissions5.Component.Comm().ExecuteSql("delete from zs_bs_kmcj where yxsh='"+EscapeSql(CollegeDropDown.SelectedValue)+"' and zydm='"+EscapeSql(MajorDropDown.SelectedValue)+"' and kskmzbh='"+EscapeSql(GroupDropDown.SelectedValue)+"'");
						
						strkmz =GroupDropDown.SelectedValue;
					}
					else
					{
						Admissions5.SystemFramework.PageCtrl.ShowMessage(this,"组编号不可为空!");
						return;
					}
				}
				else
				{
					// Visible labels mean a new group whose code came from btnAdd_Click. Without
					// that click the code is empty and the save stops.
					strkmz =GroupCodeLabel.Text;
					if(strkmz=="")
					{
						Admissions5.SystemFramework.PageCtrl.ShowMessage(this,"组编号不可为空!");
						return;
					}
				}

				// One row is built for each direction, tutor and subject. For example, 2
				// directions, 3 tutors and 1+2+1 subjects give 2 × 3 × 4 = 24 inserts. The last
				// column '0' leaves each row unsubmitted.
				for(i=0; i < SelectedDirectionList.Items.Count; i++)
				{
					for(int j=0; j < SelectedTutorList.Items.Count; j++)
					{
						for(int k=0; k < SelectedSubject1List.Items.Count; k++)
						{
							// No column list is given, so the values must follow zs_bs_kmcj's
							// column order. The first value is college, major, strYjfx and strDs
							// concatenated, and it is the same for every row of this save.
							strSql=strSql+"insert into zs_bs_kmcj select '"+EscapeSql(CollegeDropDown.SelectedValue+MajorDropDown.SelectedValue+strYjfx+strDs)+"','"+EscapeSql(CollegeDropDown.SelectedValue)+"','"+EscapeSql(MajorDropDown.SelectedValue)+"','"+EscapeSql(SelectedDirectionList.Items[i].Value)+"','"+EscapeSql(SelectedTutorList.Items[j].Value)+"','"+EscapeSql(strkmz)+"','"+EscapeSql(SelectedSubject1List.Items[k].Value)+"','0'";
						}
 

						for(int l=0; l < SelectedSubject2List.Items.Count; l++)
						{
							strSql=strSql+"insert into zs_bs_kmcj select '"+EscapeSql(CollegeDropDown.SelectedValue+MajorDropDown.SelectedValue+strYjfx+strDs)+"','"+EscapeSql(CollegeDropDown.SelectedValue)+"','"+EscapeSql(MajorDropDown.SelectedValue)+"','"+EscapeSql(SelectedDirectionList.Items[i].Value)+"','"+EscapeSql(SelectedTutorList.Items[j].Value)+"','"+EscapeSql(strkmz)+"','"+EscapeSql(SelectedSubject2List.Items[l].Value)+"','0'";
						}
						for(int m=0; m < SelectedSubject3List.Items.Count; m++)
						{
							strSql=strSql+"insert into zs_bs_kmcj select '"+EscapeSql(CollegeDropDown.SelectedValue+MajorDropDown.SelectedValue+strYjfx+strDs)+"','"+EscapeSql(CollegeDropDown.SelectedValue)+"','"+EscapeSql(MajorDropDown.SelectedValue)+"','"+EscapeSql(SelectedDirectionList.Items[i].Value)+"','"+EscapeSql(SelectedTutorList.Items[j].Value)+"','"+EscapeSql(strkmz)+"','"+EscapeSql(SelectedSubject3List.Items[m].Value)+"','0'";
						}
					}
				}
				// All inserts go to the database as one batch string; the group delete above has
				// already run by this point.
				new Admissions5.Component.Comm().ExecuteSql(strSql);
				// ExecuteZsjz picks the group code from the same visibility state, the group
				// selection and GroupCodeLabel. It therefore runs before GetKmz rebinds the groups
				// and before the label is cleared.
				ExecuteZsjz();
				GetKmz();
				// The labels stay visible after a new group is saved, so the cleared code makes a
				// second save stop until btnAdd_Click runs again.
				GroupCodeLabel.Text="";
				Admissions5.SystemFramework.PageCtrl.ShowMessage(this,"保存成功！");
                
			}
           
		}

		private void ExecuteZsjz()
		{
			//招生简章
			string kskmzbh="";
			if(!GroupNameLabel.Visible)
				kskmzbh=GroupDropDown.SelectedValue;
			else
				kskmzbh=GroupCodeLabel.Text;
			// Delete followed by insert keeps one zsml_bs_bzxx row per college, major and group
			// code. The insert gives its values in the table's column order.
			new Admissions5.Component.Comm().ExecuteSql("Delete from zsml_bs_bzxx where yxsh='"+EscapeSql(CollegeDropDown.SelectedValue)+"' and zydm='"+EscapeSql(MajorDropDown.SelectedValue)+"' and kmzbh='"+EscapeSql(kskmzbh)+"'");

			new Admissions5.Component.Comm().ExecuteSql("Insert Into zsml_bs_bzxx select '"+EscapeSql(CollegeDropDown.SelectedValue)+"','"+EscapeSql(MajorDropDown.SelectedValue)+"','"+EscapeSql(CollegeCodeTextBox.Text)+"','"+EscapeSql(MajorCodeTextBox.Text)+"','"+EscapeSql(kskmzbh)+"','"+EscapeSql(TutorDirectionTextBox.Text)+"'");

			// Copying yxbz to every row of the college keeps the single-row reads on load and
			// college change consistent.
			new Admissions5.Component.Comm().ExecuteSql("update zsml_bs_bzxx set yxbz='"+EscapeSql(CollegeCodeTextBox.Text)+"' where yxsh='"+EscapeSql(CollegeDropDown.SelectedValue)+"'");
		}

		private static string EscapeSql(string value)
		{
			// Doubles each single quote, so O'Neil becomes O''Neil inside a quoted SQL literal. A
			// null is returned as is and concatenates as an empty string.
			return value==null ? value : value.Replace("'","''");
		}

		private void btnTj_Click(object sender, System.EventArgs e)
		{
			// Counts the college's majors that have no rows in zs_bs_kmcj. For example, 5 majors
			// with 4 maintained give 1, which blocks the submit.
			string strSqlCk="select count(zydm) from zs_bs_zydm where yxsh='"+EscapeSql(CollegeDropDown.SelectedValue)+"' and zydm not in";
			strSqlCk=strSqlCk+"(select distinct zydm from zs_bs_kmcj where yxsh='"+EscapeSql(CollegeDropDown.SelectedValue)+"')";
            if (int.Parse(new Admissions5.Component.Comm().ExecuteScalar(strSqlCk).ToString()) > 0)
				Admissions5.SystemFramework.PageCtrl.ShowMessage(this,"维护各专业的考试科目后才可提交!");
			else
			{
				// Marking every row of the college with tjbj '1' is what Gnkfsz counts, so this
				// college stays locked afterwards.
				new Admissions5.Component.Comm().ExecuteSql("Update zs_bs_kmcj set tjbj='1' where yxsh='"+EscapeSql(CollegeDropDown.SelectedValue)+"'");

				// Sets czzt '0' on the same B1/yxmlcjwh entry whose syzt Gnkfsz reads.
				new Admissions5.Component.Comm().ExecuteSql("update zs_ss_zykfsz set czzt='0' where yxsh='"+EscapeSql(CollegeDropDown.SelectedValue)+"' and lb='B1' and gndm='yxmlcjwh'");
				// Called again so the controls are disabled in this same response.
				Gnkfsz();
				Admissions5.SystemFramework.PageCtrl.ShowMessage(this,"提交成功");
			}
		}

		private void btnAddkm_Click(object sender, System.EventArgs e)
		{
			if(Subject1List.SelectedIndex>-1)
			{
				ListItem item = new ListItem();
				for(int i=0; i<SelectedSubject1List.Items.Count; i++)
				{
					if(Subject1List.SelectedValue == SelectedSubject1List.Items[i].Value)
					{
						Admissions5.SystemFramework.PageCtrl.ShowMessage(this,"该课程己在己选列表中存在!");
						return;
					}
				}
				item.Value =Subject1List.SelectedValue;
				item.Text = Subject1List.SelectedItem.Text;
				SelectedSubject1List.Items.Add(item);
			}
			
		}

		private void btnDelkm1_Click(object sender, System.EventArgs e)
		{
			if(SelectedSubject1List.SelectedIndex>-1) 
				SelectedSubject1List.Items.RemoveAt(SelectedSubject1List.SelectedIndex);
		}

 

		private void btnAdd_Click(object sender, System.EventArgs e)
		{
			if(CollegeDropDown.SelectedValue=="" ||MajorDropDown.SelectedValue=="")
				Admissions5.SystemFramework.PageCtrl.ShowMessage(this,"请选择院系专业!");
			else
			{
                // With no rows for the college and major, the first code is '001'. Otherwise the
                // SQL prefixes '1' so leading zeros survive the int conversion. Codes 001 and 002
                // become 1001 and 1002, the maximum plus one is 1003, and its right three
                // characters give '003'.
                if (int.Parse(new Admissions5.Component.Comm().ExecuteScalar("select count(id) from zs_bs_kmcj where yxsh='" + EscapeSql(CollegeDropDown.SelectedValue) + "' and zydm='" + EscapeSql(MajorDropDown.SelectedValue) + "'").ToString()) == 0)
					GroupCodeLabel.Text="001";
				else
					GroupCodeLabel.Text = new Admissions5.Component.Comm().ExecuteScalar("select right(max(convert(int,'1'+kskmzbh)+1),3) from zs_bs_kmcj where yxsh='"+EscapeSql(CollegeDropDown.SelectedValue)+"' and zydm='"+EscapeSql(MajorDropDown.SelectedValue)+"'");
				//加清空
				SelectedTutorList.Items.Clear();
				// Together with the tutor list above, the selected lists are emptied so the new
				// group starts with no picks; the source lists keep their items.
				SelectedDirectionList.Items.Clear();
				SelectedSubject1List.Items.Clear();
				SelectedSubject2List.Items.Clear();
				SelectedSubject3List.Items.Clear();
			}


		}

		private void drpkmz_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Choosing a stored group hides the new-group controls, then loads its stored picks
			// and its dsjfxbz text.
			OnOffKmz();
			BindList(true);
			TutorDirectionTextBox.Text = new Admissions5.Component.Comm().ExecuteScalar("select dsjfxbz from zsml_bs_bzxx where yxsh='"+EscapeSql(CollegeDropDown.SelectedValue)+"' and zydm='"+EscapeSql(MajorDropDown.SelectedValue)+"' and kmzbh='"+EscapeSql(GroupDropDown.SelectedValue)+"'");
		}

		private void btnAddds_Click(object sender, System.EventArgs e)
		{
			// Same pattern as the subject buttons: with a selection, a tutor is added only if its
			// value is not already in the selected list.
			if(TutorList.SelectedIndex>-1)
			{
				ListItem item = new ListItem();
				for(int i=0; i<SelectedTutorList.Items.Count; i++)
				{
					if(TutorList.SelectedValue == SelectedTutorList.Items[i].Value)
					{
						Admissions5.SystemFramework.PageCtrl.ShowMessage(this,"该导师己在己选列表中存在!");
						return;
					}
				}
				item.Value =TutorList.SelectedValue;
				item.Text = TutorList.SelectedItem.Text;
				SelectedTutorList.Items.Add(item);
			}

		}

 
		private void btndel1_Click(object sender, System.EventArgs e)
		{
			if(SelectedTutorList.SelectedIndex>-1) 
				SelectedTutorList.Items.RemoveAt(SelectedTutorList.SelectedIndex);
		}

		private void btnDelyjfx_Click(object sender, System.EventArgs e)
		{
			// Removes only the first selected direction; with none selected, nothing happens.
			if(SelectedDirectionList.SelectedIndex>-1) 
				SelectedDirectionList.Items.RemoveAt(SelectedDirectionList.SelectedIndex);
		}

		private void btnAddyjfx_Click(object sender, System.EventArgs e)
		{
			// A direction is added only when one is selected and its value is not yet in the
			// selected list.
			if(DirectionList.SelectedIndex>-1)
			{
				ListItem item = new ListItem();
				for(int i=0; i<SelectedDirectionList.Items.Count; i++)
				{
					if(DirectionList.SelectedValue == SelectedDirectionList.Items[i].Value)
					{
						Admissions5.SystemFramework.PageCtrl.ShowMessage(this,"该研究方向己选列表中存在!");
						return;
					}
				}
				item.Value =DirectionList.SelectedValue;
				item.Text = DirectionList.SelectedItem.Text;
				SelectedDirectionList.Items.Add(item);
			}

		}


		private void btnDelkmz_Click(object sender, System.EventArgs e)
		{
			// This runs only after the confirm set in Page_Load is accepted, and a placeholder
			// selection is refused.
			if(GroupDropDown.SelectedValue=="")
				Admissions5.SystemFramework.PageCtrl.ShowMessage(this,"请选择需要删除的科目组!");
			else
			{
				// Only the group's zs_bs_kmcj rows are deleted; its zsml_bs_bzxx row stays. The
				// group list and selected lists are then reloaded.
				new Admissions5.Component.Comm().ExecuteSql("delete from zs_bs_kmcj where yxsh='"+EscapeSql(CollegeDropDown.SelectedValue)+"' and zydm='"+EscapeSql(MajorDropDown.SelectedValue)+"' and kskmzbh='"+EscapeSql(GroupDropDown.SelectedValue)+"'");
				GetKmz();
				BindList(true);
			}
		}

		#endregion 
	}
}
