/*
 * Maintains the rows of table xk_ml (columns MLDM, MLMC) through a paged DataGrid with in-place
 * edit, update and delete. Page_Load binds only on the first request. Each grid command handler
 * changes EditItemIndex or writes to the database, then calls BindData, so the grid reloads from
 * the table after every change. The page number is kept in session so that it survives postbacks.
 * BindData falls back to the last page when the stored page no longer exists.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Admissions5.Component;
using Admissions5.SystemFramework;

namespace Web.SystemManage
{
	public class CodeCategoryPage : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Label lblNum;
		protected System.Web.UI.WebControls.LinkButton cmdRefresh;
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected System.Web.UI.WebControls.HyperLink lnkExit;

		private void Page_Load(object sender, System.EventArgs e)
		{
			if(!Page.IsPostBack)
				BindData();
		}

		//SQL 字符串转义
		private static string SqlText(string value)
		{
			// Doubles every single quote so the value can sit inside a '...' SQL literal, so
			// O'Neil becomes O''Neil. A null value passes through unchanged.
			return value==null ? value : value.Replace("'","''");
		}

		//数据绑定
		private void BindData()
		{
		    string strSql="select MLDM,MLMC from XK_ML";
			Comm objComm=new Comm();				//实例化一个Comm对象
			// The grid binds to the DefaultView of the first table. The count shown below comes
			// from a separate count(*) query, not from this view.
			DataView dv=objComm.GetList(strSql).Tables[0].DefaultView;
			//显示门类条数
			lblNum.Text="门类信息共有："+ "(" + objComm.ExecuteScalar("select count(*) from xk_ml") + ")条";
			// Restores the page index that dgData_PageIndexChanged saved, or 0 when the session
			// holds none. int.Parse throws if the stored value is not an integer.
			dgData.CurrentPageIndex=int.Parse(Tools.IsNull(Session["pageml"],"0").ToString());
			dgData.DataSource=dv;
			try
			{
				dgData.DataBind();
			}
			catch
			{
				// DataBind throws when the restored index is past the last page, for example index
				// 3 saved before the rows shrank to two pages. The retry then shows the last page:
				// PageCount 2 gives index 1.
				dgData.CurrentPageIndex=(dgData.PageCount-1);
				dgData.DataBind();
			}

		}


		private void dgData_CancelCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			// Setting -1 leaves edit mode. The rebind is needed so that the row renders with its
			// display template again.
			dgData.EditItemIndex=-1;
			BindData();
		}

		private void dgData_EditCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			// The row's index selects which item renders with the edit template on this rebind.
			dgData.EditItemIndex=e.Item.ItemIndex;
			BindData();
		}

		private void dgData_UpdateCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{   
			System.Web.UI.WebControls.TextBox txt1;
			System.Web.UI.WebControls.TextBox txt10;
			System.Web.UI.WebControls.TextBox txt11;
			
			// In edit mode, txtmldm1 gives the code to write, txtmldm11 gives the code matched in
			// the WHERE clause, and txtmlmc1 gives the name. Otherwise the txtmldm and txtmlmc
			// boxes are read, and the same code box serves as both values.
			if(dgData.EditItemIndex>=0)
			{
				// Ignores a command whose row index is outside the currently bound items.
				if(e.Item.ItemIndex<0||e.Item.ItemIndex>=dgData.Items.Count)
					return;
				txt1=(System.Web.UI.WebControls.TextBox)e.Item.FindControl("txtmldm1");
				txt10=(System.Web.UI.WebControls.TextBox)e.Item.FindControl("txtmldm11");
				txt11=(System.Web.UI.WebControls.TextBox)e.Item.FindControl("txtmlmc1");
			}
			else
			{
				txt1=(System.Web.UI.WebControls.TextBox)e.Item.FindControl("txtmldm");
				txt10=(System.Web.UI.WebControls.TextBox)e.Item.FindControl("txtmldm");
				txt11=(System.Web.UI.WebControls.TextBox)e.Item.FindControl("txtmlmc");
				
				
			}
			// Both fields are required. An empty one shows a message and leaves the grid as it is,
			// with no database call.
			if(txt1.Text=="")
				PageCtrl.ShowMessage(this,"门类代码不可为空!");
			else if(txt11.Text=="")
				PageCtrl.ShowMessage(this,"门类名称不可为空!");
			else
			{
				try
				{				
					// The update matches on the key from txtmldm11, so the code itself can be
					// changed. The insert branch first looks up the code and refuses a duplicate.
					if((dgData.EditItemIndex>=0))
					{
						string strupdate="update xk_ml set mldm='" +SqlText(txt1.Text)+"',mlmc='"+SqlText(txt11.Text)+"'"+" where mldm='"+ SqlText(txt10.Text)+"' ";
						//执行数据库操作
						Comm objAdd=new Comm();	
						objAdd.ExecuteSql(strupdate);
					}
					else
					{
						DataTable dt=new Comm().GetList("SELECT mldm FROM xk_ml Where mldm='"+SqlText(txt1.Text)+"'").Tables[0];
						if(dt.Rows.Count>0)
						{
							PageCtrl.ShowMessage(this,"代码不可重复，请确定后输入!");
							return;
						}
						string strInsert="Insert xk_ml (mldm,mlmc)  values ('"+SqlText(txt1.Text)+"','"+SqlText(txt11.Text)+"')";

						//执行数据库操作
						Comm objAdd=new Comm();	
						objAdd.ExecuteSql(strInsert);
					}
				}
				catch
				{
					// Any database error in either branch gives this one message. The
					// EditItemIndex reset below is skipped, so the grid stays in edit mode.
					PageCtrl.ShowMessage(this,"代码已被引用，不可以修改！");
					return;
				}
				
				//取消编辑状态
				dgData.EditItemIndex=-1;
				//数据绑定				
			BindData();
			}
		}
		/// <summary>
		/// Deletes by the code in the row's lblmldm label. On an error the grid is not rebound, and
		/// a script alert is written into the response.
		/// </summary>
		private void dgData_DeleteCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			try
			{
				System.Web.UI.WebControls.Label lbl1=(System.Web.UI.WebControls.Label)e.Item.FindControl("lblmldm");
				string strdelete="delete xk_ml"+ " where mldm='"+ SqlText(lbl1.Text)+"'";
				//执行数据库操作
				Comm objDel=new Comm();
				objDel.ExecuteSql(strdelete);
				//数据绑定
				BindData();
			}
			catch
			{
				Response.Write("<script language=javascript>alert('该数据已被引用，不能删除');</script>");
			}
		
		}

		//鼠标移动事件
		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			// ItemIndex is negative for header, footer and pager items, so only data rows get the
			// hover colours.
			if(e.Item.ItemIndex>=0)
			{
				//原来颜色
				e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#CBD5FF';");
				e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");
			}
			//判断是否已经点击过删除按钮
			System.Web.UI.WebControls.LinkButton button=(System.Web.UI.WebControls.LinkButton)e.Item.FindControl("LinkButton1");
			// Any item containing LinkButton1 gets a client-side confirm. Returning false from it
			// cancels the postback, so answering no keeps the row.
			if(button!=null)
				button.Attributes.Add("onclick","return confirm('确定要删除该记录吗?')");
		
		}

		override protected void OnInit(EventArgs e)
		{
			InitializeComponent();
			// InitializeComponent runs before base.OnInit so that the handlers are attached before
			// Load and the grid events are raised.
			base.OnInit(e);
		}
		private void InitializeComponent()
		{    
			this.cmdRefresh.Click += new System.EventHandler(this.cmdRefresh_Click);
			this.dgData.ItemCreated += new DataGridItemEventHandler(this.dgData_ItemCreated);
			this.dgData.PageIndexChanged += new DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
			this.dgData.CancelCommand += new DataGridCommandEventHandler(this.dgData_CancelCommand);
			this.dgData.EditCommand += new DataGridCommandEventHandler(this.dgData_EditCommand);
			this.dgData.UpdateCommand += new DataGridCommandEventHandler(this.dgData_UpdateCommand);
			this.dgData.DeleteCommand += new DataGridCommandEventHandler(this.dgData_DeleteCommand);
			this.Load += new System.EventHandler(this.Page_Load);

		}

		//分页
		private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// Stores the new page so that BindData and later requests restore it. The rebind shows
			// that page.
			this.Session["pageML"] = e.NewPageIndex;
			BindData();
		}

		//刷新页面
		private void cmdRefresh_Click(object sender, System.EventArgs e)
		{
			// Reloads the page by its path without a query string. The new GET request is not a
			// postback, so Page_Load rebinds and any edit state is dropped.
			Response.Write("<script>location.href='"+Request.CurrentExecutionFilePath+"'</script>");
		}		
	}
}
