/*
 * Maintains first-level discipline rows in xk_yjxk (code xkdm, name xkmc, bz, xkjsxz), optionally
 * filtered by a category from xk_ml. The first request fills the category dropdown and then binds
 * the grid. The grid's edit, footer insert, update and delete commands each write through a new
 * Comm and then rebind. Session key pageyjxk keeps the grid page across rebinds and refreshes.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Admissions5.SystemFramework;
using Admissions5.Component;

namespace Web.SystemManage
{
	public class dmwh_yjxk : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Label lblNum;
		protected System.Web.UI.WebControls.LinkButton cmdRefresh;
		
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.DropDownList droMl;
		protected System.Web.UI.HtmlControls.HtmlInputImage Image2;
		protected System.Web.UI.WebControls.DataGrid dgData;
		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e)
		{
			InitializeComponent();
			base.OnInit(e);
		}

		private void InitializeComponent()
		{
			this.cmdRefresh.Click += new System.EventHandler(this.cmdRefresh_Click);
			this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
			this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
			this.dgData.CancelCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_CancelCommand);
			this.dgData.EditCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_EditCommand);
			this.dgData.UpdateCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_UpdateCommand);
			this.dgData.DeleteCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_DeleteCommand);
			this.Image2.ServerClick += new System.Web.UI.ImageClickEventHandler(this.Image2_ServerClick);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion
		
		private void Page_Load(object sender, System.EventArgs e)
		{
			if (!this.Page.IsPostBack)
			{
				BindDrop();
				BindData();
			}
		}

		//绑定数据项
		private void BindDrop()
		{
			// The display text joins code and name, while the value is the bare category code.
			droMl.DataSource=new Comm().GetList("select mldm,mldm+' '+mlmc mlmc from xk_ml order by mldm").Tables[0].DefaultView;
			droMl.DataTextField="mlmc";
			droMl.DataValueField="mldm";
			droMl.DataBind();
			// Inserted after DataBind so binding does not remove it; its empty value is the
			// default and means no filter.
			droMl.Items.Insert(0,new ListItem("全部",""));

		}

		//转义SQL字符串中的单引号
		private static string SqlText(string s)
		{
			return s==null?null:s.Replace("'","''");
		}

		//绑定DataGrid
		private void BindData()
		{
			string Sqlstr="select xkdm,xkmc,bz,xkjsxz from xk_yjxk";
			if(droMl.SelectedValue!="")
				Sqlstr+=" where left(xkdm,2)='"+droMl.SelectedValue+"'";
			DataView myView=new Comm().GetList(Sqlstr).Tables[0].DefaultView;
			// The count always covers the whole table, whatever the filter.
			lblNum.Text="一级学科信息共有：("+new Comm().ExecuteScalar("select count(*) from xk_yjxk")+")条";
			dgData.CurrentPageIndex=int.Parse(Tools.IsNull(Session["pageyjxk"],"0").ToString());
			dgData.DataSource=myView;
			try
			{
				dgData.DataBind();
			}
			catch
			{
				// Recovers from a saved page past the end by binding the last page.
				dgData.CurrentPageIndex=dgData.PageCount-1;
				dgData.DataBind();
			}
		}

		//取消
		private void dgData_CancelCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			dgData.EditItemIndex=-1;
			BindData();
		}

		//编辑
		private void dgData_EditCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			dgData.EditItemIndex=e.Item.ItemIndex;
			BindData();
		}

		//确定
		private void dgData_UpdateCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			TextBox txtdm1;
			TextBox ctrltxtdm1;
			TextBox txtmc1;
			TextBox txtbz1;
			TextBox txtxkjsxz1;

			// A non-negative edit index means an existing row is being saved; otherwise the
			// command came from the footer insert row.
			if(dgData.EditItemIndex>=0)
			{
				if(e.Item.ItemIndex<0 | e.Item.ItemIndex>=dgData.Items.Count)
					return;

				//Get the EditBox values.
				txtdm1=(TextBox)e.Item.FindControl("txtdm1");
				ctrltxtdm1=(TextBox)e.Item.FindControl("txtdm11");
				txtmc1=(TextBox)e.Item.FindControl("txtmc1");
				txtbz1=(TextBox)e.Item.FindControl("txtbz1");
				txtxkjsxz1=(TextBox)e.Item.FindControl("txtxkjsxz1");
			}
			else
			{
				txtdm1=(TextBox)e.Item.FindControl("txtdm");
				// In the insert path the original-key box is the same as the code box; only the
				// update branch reads it.
				ctrltxtdm1=(TextBox)e.Item.FindControl("txtdm");

				txtmc1=(TextBox)e.Item.FindControl("txtmc");
				txtbz1=(TextBox)e.Item.FindControl("txtbz");
				txtxkjsxz1=(TextBox)e.Item.FindControl("txtxkjsxz");
			}
			if(txtdm1.Text=="")
			   Response.Write("<script language=javascript>alert('一级学科代码不可为空!');</script>");
			else if(txtmc1.Text=="")
				Response.Write("<script language=javascript>alert('一级学科名称不可为空!');</script>");
            else
			{
				try
				{
					if(dgData.EditItemIndex>=0)
					{
						// The code itself can be changed; the row is found by the original code
						// held in txtdm11.
						string strupdate="update xk_yjxk set xkdm='"+SqlText(txtdm1.Text)+"',"+
							"xkmc='"+SqlText(txtmc1.Text)+"',"+
							"bz='"+SqlText(txtbz1.Text)+"',"+
							"xkjsxz='"+SqlText(txtxkjsxz1.Text)+"'"+
							" where xkdm='"+SqlText(ctrltxtdm1.Text)+"'";
						new Comm().ExecuteSql(strupdate);
					}
					else
					{
						// Checks for the code before inserting so a duplicate gets its own message
						// rather than a database error.
						DataTable iExist=new Comm().GetList("SELECT XKDM FROM xk_yjxk Where XKDM='"+SqlText(txtdm1.Text)+"'").Tables[0]; 
						
						if(iExist.Rows.Count>0)
						{
							Response.Write("<script language=javascript>alert('一级学科代码不可重复，请确定后输入!');</script>");
							return;
						}
						string sql="Insert xk_yjxk (XKDM,XKMC,BZ,xkjsxz)"+
							" Values('"+
							SqlText(txtdm1.Text)+"','"+SqlText(txtmc1.Text)+"','"+SqlText(txtbz1.Text)+"','"+SqlText(txtxkjsxz1.Text)+"')";
						new Comm().ExecuteSql(sql);
					}
				}
				catch
				{
					// Any database error is reported as the code being referenced, and the row
					// stays in edit mode.
					Response.Write("<script language=javascript>alert('该代码已被引用，不能修改');</script>");
					return;
				}
				dgData.EditItemIndex=-1;
				BindData();
			}
		}

		//删除
		private void dgData_DeleteCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			try
			{
				Label lblDm=(Label)e.Item.FindControl("lbldm");
				string sql="delete xk_yjxk where xkdm='"+SqlText(lblDm.Text)+"'";
				new Comm().ExecuteSql(sql);		
				BindData();
			}
			catch
			{
				// Any failure while deleting is reported as the row being referenced, and the grid
				// is not rebound.
				Response.Write("<script language=javascript>alert('该数据已被引用，不能删除');</script>");
			}
		}


		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			//鼠标经过时，行背景色变化; 
			if(e.Item.ItemIndex >= 0)
			{
				// Only data rows get hover colours; header and footer items have index -1.
				e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#CBD5FF';");
				e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");
			}
			LinkButton del=(LinkButton)e.Item.FindControl("LinkButton1");

			if(del!=null)
				del.Attributes.Add("onclick", "return confirm('确定要删除该记录吗?')");



		}

		
		//换页转向代码
		private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// Stored so later rebinds and refreshes reopen this page.
			Session["pageyjxk"]=e.NewPageIndex;
			BindData();
		}
		//刷新
		private void cmdRefresh_Click(object sender, System.EventArgs e)
		{
			// A fresh GET makes Page_Load rebuild the category list, resetting the filter to all.
			this.Response.Write("<script>location.href='"+this.Request.CurrentExecutionFilePath+"'</script>");
		}
		//查询
		private void Image2_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			BindData();
		}





	}
}
