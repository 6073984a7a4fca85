/*
 * Assigns users to a user group using two list boxes. On first load, msel_SelectFrom0 gets users
 * outside the group and msel_SelectTo0 gets its members; both show "userid_username" text. The
 * four move buttons post back and shift ListItems between the lists on the server, each ending
 * with msel_MoveItems to enable or disable buttons by list emptiness. cmdAdd_Click deletes the
 * group's membership rows, inserts one row per user left in msel_SelectTo0, and then redirects to
 * UserGroupList.aspx.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Admissions5.Common;
using Admissions5.Component;
using Admissions5.SystemFramework;
using Wuqi.Webdiyer;

namespace Web.SystemManage
{
	/// <summary>
	/// UserGroupManageUser 的摘要说明。
	/// </summary>
	public class UserGroupManageUser : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Label lbgroupcode;
		protected System.Web.UI.WebControls.Label lbgroupdesc;
		protected System.Web.UI.WebControls.TextBox groupID;
		protected System.Web.UI.HtmlControls.HtmlSelect msel_SelectFrom0;
		protected System.Web.UI.HtmlControls.HtmlSelect msel_SelectTo0;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.LinkButton cmdAdd;
		protected System.Web.UI.HtmlControls.HtmlButton msel_AddAll0;
		protected System.Web.UI.HtmlControls.HtmlButton msel_Remove0;
		protected System.Web.UI.HtmlControls.HtmlButton msel_RemoveAll0;
		protected System.Web.UI.HtmlControls.HtmlButton msel_Add0;
		private t_comm_usergroup t_comm_usergroup1 = new t_comm_usergroup();

		private void Page_Load(object sender, System.EventArgs e)
		{
			if(!Page.IsPostBack)
			{
				t_comm_usergroupData cugData = t_comm_usergroup1.GetDetails(Tools.IsNull(Request.QueryString["id"],"0").ToString());
				
				this.lbgroupdesc.Text = cugData.groupdesc;
				this.lbgroupcode.Text = cugData.groupcode;
				this.groupID.Text = cugData.groupcode;


			
				string sql_L="";
				// The display column joins userid and username with an underscore under the alias
				// username. An empty group code is replaced by "0" for both queries.
				sql_L=" select userid,userid+'_'+username username from sys_user where userid not in (select userid from t_comm_useringroup where groupcode='"+Tools.IsStringEmpty(cugData.groupcode,"0").ToString().Replace("'","''")+"' )";
				sql_L+=" order by userid";
				DataTable dtall = new Comm().GetList(sql_L).Tables[0];
				msel_SelectFrom0.DataSource = dtall.DefaultView;
				msel_SelectFrom0.DataBind();
    
				// This is the complement of the first query, so each user starts in exactly one
				// list.
				string sqlr="  select userid,userid+'_'+username username from sys_user where userid  in (select userid from t_comm_useringroup where groupcode='"+Tools.IsStringEmpty(cugData.groupcode,"0").ToString().Replace("'","''")+"')";
				sqlr+=" order by userid";
				DataTable dtR=new Comm().GetList(sqlr).Tables[0];
				msel_SelectTo0.DataSource = dtR.DefaultView;
				msel_SelectTo0.DataBind();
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
			this.cmdAdd.Click += new System.EventHandler(this.cmdAdd_Click);
			this.msel_Add0.ServerClick += new System.EventHandler(this.msel_Add0_ServerClick);
			this.msel_AddAll0.ServerClick += new System.EventHandler(this.msel_AddAll0_ServerClick);
			this.msel_Remove0.ServerClick += new System.EventHandler(this.msel_Remove0_ServerClick);
			this.msel_RemoveAll0.ServerClick += new System.EventHandler(this.msel_RemoveAll0_ServerClick);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void cmdAdd_Click(object sender, System.EventArgs e)
		{
			string groupID="";
			// Quotes are doubled once here, and the result is then spliced directly into each
			// statement below.
			string groupcode=lbgroupcode.Text.Replace("'","''");
			//将单选框的多选TOSOURCE选择的值加到groupID
			for(int i = 0; i < this.msel_SelectTo0.Items.Count; i++)
			{
				if(groupID=="")
					groupID=groupID + "'" + this.msel_SelectTo0.Items[i].Value.Replace("'","''") + "'";
				else
					groupID=groupID + ",'" + this.msel_SelectTo0.Items[i].Value.Replace("'","''") + "'";
			}
			// True whenever the group code is non-empty, even with no members, so saving an empty
			// list still clears the group.
			if(groupID!="" || groupcode!="" )
			{
				// The delete runs on its own before the inserts, outside the try block.
				string sql="delete t_comm_useringroup where groupcode='"+groupcode+"';";//删除原来的
				new Comm().ExecuteSql(sql);
				try
				{
					// Splitting on commas yields one quoted id per element, so each pass inserts
					// at most one user. With no members, Split yields one empty string, and the "
					// and 1=2" branch makes that single insert add nothing.
					string[] a=groupID.Split(',');
					for(int i=0;i<a.Length;i++)
					{
					
						sql = "insert into t_comm_useringroup"
							+" (userid,groupcode)"+" select userid,'"+groupcode+"'"+" from sys_user where 1=1";
						if(groupID!="")
							sql=sql+" and userid in ("+a[i].ToString()+")";
						else
							sql+= " and 1=2";
						new Comm().ExecuteSql(sql);
					}
					Response.Redirect("UserGroupList.aspx");
				}
				catch(Exception ds)
				{
					PageCtrl.ShowMessage(this, "保存出错!" + ds.Message);
				}
			}
		}

		private void msel_Add0_ServerClick(object sender, System.EventArgs e)
		{
			// The count is saved because the removal loop below shrinks the list while it runs.
			int i = msel_SelectFrom0.Items.Count;
			for(int x=0;x < msel_SelectFrom0.Items.Count;x++)
			{
				if (msel_SelectFrom0.Items[x].Selected == true)
				{
					// The same ListItem object is added to the target list, so it keeps its
					// Selected state there.
					msel_SelectTo0.Items.Add(msel_SelectFrom0.Items[x]);
				}
			}
			// h counts removals so that x-h points at the next unvisited item as items shift left.
			// For example, with A, B and C where A and B are selected: x=0 removes A; x=1 checks
			// index 0, which is B, and removes it; x=2 checks index 0, which is C.
			for(int x=0,h=0;x < i;x++)
			{
				if (msel_SelectFrom0.Items[x-h].Selected == true)
				{
					msel_SelectFrom0.Items.Remove(msel_SelectFrom0.Items[x-h]);
					h = h + 1;
				}
			}
			msel_MoveItems();
		}

		private void msel_AddAll0_ServerClick(object sender, System.EventArgs e)
		{
			int i = msel_SelectFrom0.Items.Count;
			for(int x=0;x < msel_SelectFrom0.Items.Count;x++)
			{
				msel_SelectTo0.Items.Add(msel_SelectFrom0.Items[x]);
			}
			// Removing index 0 as many times as the saved count empties the list, whose items were
			// already added to the other side.
			for(int x=0;x < i;x++)
			{
				msel_SelectFrom0.Items.RemoveAt(0);
			}
			msel_MoveItems();
		}

		private void msel_Remove0_ServerClick(object sender, System.EventArgs e)
		{
			int i = msel_SelectTo0.Items.Count;
			for(int x=0;x < msel_SelectTo0.Items.Count;x++)
			{
				if (msel_SelectTo0.Items[x].Selected == true)
				{
					msel_SelectFrom0.Items.Add(msel_SelectTo0.Items[x]);
				}
			}
			// Same shifting-index removal as in msel_Add0_ServerClick, applied to the right-hand
			// list.
			for(int x=0,h=0;x < i;x++)
			{
				if (msel_SelectTo0.Items[x-h].Selected == true)
				{
					msel_SelectTo0.Items.Remove(msel_SelectTo0.Items[x-h]);
					h = h + 1;
				}
			}

			msel_MoveItems();
		}

		private void msel_RemoveAll0_ServerClick(object sender, System.EventArgs e)
		{
			int i = msel_SelectTo0.Items.Count;
			for(int x=0;x < msel_SelectTo0.Items.Count;x++)
			{
				msel_SelectFrom0.Items.Add(msel_SelectTo0.Items[x]);
			}
			for(int x=0;x < i;x++)
			{
				msel_SelectTo0.Items.RemoveAt(0);
			}

			msel_MoveItems();
		}
		
				
		/// <summary>
		/// 单选框多选移动的时候修改添加删除按钮是否可用的状态
		/// </summary>
		private void msel_MoveItems() 
		{
			// Add buttons are disabled when the left list is empty, and remove buttons when the
			// right list is empty, so no move runs on an empty source.
			if(msel_SelectFrom0.Items.Count == 0) 
			{
				msel_AddAll0.Disabled = true;
				msel_Add0.Disabled = true;
			}
			else 
			{
				msel_AddAll0.Disabled = false;
				msel_Add0.Disabled = false;
			}
			if(msel_SelectTo0.Items.Count == 0) 
			{
				msel_Remove0.Disabled = true;
				msel_RemoveAll0.Disabled = true;
			}       		
			else 
			{
				msel_Remove0.Disabled = false;
				msel_RemoveAll0.Disabled = false;
			}
		}
	}
}
