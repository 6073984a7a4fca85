/*
 * Maintains second-level discipline codes in xk_xwzydm, listed in a DataGrid filtered by the
 * first-level discipline chosen in droyjxk. One update handler both edits and adds. When a row is
 * in edit mode it reads that row's edit controls; otherwise it reads the add controls. Before
 * writing, the code's first two characters must exist in xk_ml and its first four in xk_yjxk. The
 * grid page is kept in Session["ejxkpage"] as a 0-based index.
 */
namespace Web.SystemManage
{
	using System;
	using System.Data;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using Admissions5.Component;
	
	/// <summary>
	/// 二级学科代码维护
	/// </summary>
	public class dmwh_ejxk : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Label lblNum;
		protected System.Web.UI.WebControls.LinkButton cmdRefresh;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.DropDownList droyjxk;
		protected System.Web.UI.HtmlControls.HtmlInputImage Image2;
		protected System.Web.UI.WebControls.DataGrid dgData;
		private void Page_Load(object sender, System.EventArgs e)
		{
			if (!this.Page.IsPostBack)
			{
				BindDrop();
				BindData();
			}
		}
		/// <summary>
		/// SQL字符串转义
		/// </summary>
		private static string SafeSql(string value)
		{
			return value==null ? "" : value.Replace("'","''");
		}
		private void BindDrop()
		{
			droyjxk.DataSource=new Comm().GetList("select xkdm,xkdm+' '+xkmc xkmc from xk_yjxk order by xkdm");
			droyjxk.DataTextField="xkmc";
			droyjxk.DataValueField="xkdm";
			// No blank item is added, so the first discipline is selected on first load and the
			// grid starts filtered by it.
			droyjxk.DataBind();
		}
		private void BindData()
		{
			string strSql="select JWZYDM,JWZYMC,BZ,xkjsxz from xk_xwzydm where 1=1";
			if (droyjxk.SelectedValue!="")
				strSql=strSql+" and left(jwzydm,4)='"+SafeSql(droyjxk.SelectedValue)+"'";
			DataView dv=new Comm().GetList(strSql).Tables[0].DefaultView;
			// The total is a separate count on yjxkdm, not the number of rows in the filtered
			// list.
			lblNum.Text="信息共有：("+new Comm().ExecuteScalar("select count(*) from xk_xwzydm where yjxkdm='"+SafeSql(droyjxk.SelectedValue)+"'")+")条";
			//--end
			dgData.CurrentPageIndex = int.Parse(Admissions5.SystemFramework.Tools.IsNull(Session["ejxkpage"],"0").ToString()); 
			dgData.DataSource = dv;
			// A stored page past the end makes DataBind throw, and the grid is then rebound on its
			// last page.
			try{dgData.DataBind();}catch{dgData.CurrentPageIndex = dgData.PageCount -1;dgData.DataBind();}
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
			this.cmdRefresh.Click += new System.EventHandler(this.cmdRefresh_Click);
			this.dgData.ItemCreated += new DataGridItemEventHandler(this.dgData_ItemCreated);
			this.dgData.PageIndexChanged += new DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
			this.dgData.CancelCommand+= new DataGridCommandEventHandler(this.dgData_CancelCommand);
			this.dgData.EditCommand +=new DataGridCommandEventHandler(this.dgData_EditCommand);
			this.dgData.UpdateCommand +=new DataGridCommandEventHandler(this.dgData_UpdateCommand);
			this.dgData.DeleteCommand+= new DataGridCommandEventHandler(this.dgData_DeleteCommand);
			this.Image2.ServerClick +=new System.Web.UI.ImageClickEventHandler(this.Image2_ServerClick);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void dgData_PageIndexChanged(object source, DataGridPageChangedEventArgs e)
		{
			Session["ejxkpage"]= e.NewPageIndex;
			BindData();
		}

		private void cmdRefresh_Click(object sender, System.EventArgs e)
		{
			Response.Write("<script>location.href='"+Request.CurrentExecutionFilePath+"'</script>"); 
		}
		
		private void dgData_CancelCommand(object source, DataGridCommandEventArgs e)
		{
			dgData.EditItemIndex=-1;
			BindData();
		}

		private void dgData_EditCommand(object source, DataGridCommandEventArgs e)
		{
			// Rebinding after setting EditItemIndex renders this row with its edit template, and
			// then the dropdown item matching the label text is selected.
			dgData.EditItemIndex=e.Item.ItemIndex;
			BindData();
			DropDownList drp1=(DropDownList)e.Item.FindControl("droMLDM1");
			Label txt1=(Label)e.Item.FindControl("lblMLDM");
			if (drp1!=null && txt1!=null)
			{
				for (int i=0;i<drp1.Items.Count;i++)
				{
					if (txt1.Text.Trim()==drp1.Items[i].Value.Trim())
						drp1.Items[i].Selected =true;
				}

			}
		}

		private void dgData_UpdateCommand(object source, DataGridCommandEventArgs e)
		{
			TextBox txt1;
			TextBox Txtdm;
			TextBox Txtmc;
			TextBox Txtbz;
			TextBox txtbz2;
			if (dgData.EditItemIndex>=0)
			{
				// Ignores a command from a row outside the current grid items.
				if (e.Item.ItemIndex<0 || e.Item.ItemIndex>=dgData.Items.Count) return;
				// 从表格中获取用户输入的新数据 
				txt1 =(TextBox)e.Item.FindControl("txtdm1");
				// Txtdm holds the code the row had before editing and is used in the where clause,
				// so the code itself can be changed. When adding, it is the same box as txt1.
				Txtdm=(TextBox)e.Item.FindControl("txtdm11");
                Txtmc=(TextBox)e.Item.FindControl("txtmc1");
				Txtbz=(TextBox)e.Item.FindControl("txtbz1");
				txtbz2 =(TextBox)e.Item.FindControl("txtxkjsxz1");
			}
			else
			{
				txt1 =(TextBox)e.Item.FindControl("txtdm");
				Txtdm=(TextBox)e.Item.FindControl("txtdm");
                Txtmc=(TextBox)e.Item.FindControl("txtmc");
				Txtbz=(TextBox)e.Item.FindControl("txtbz");
				txtbz2 =(TextBox)e.Item.FindControl("txtxkjsxz");
			}

			if (txt1.Text=="") 
				Admissions5.SystemFramework.PageCtrl.ShowMessage(this,"二级学科代码不可为空!");
			else if (Txtmc.Text=="") 
				Admissions5.SystemFramework.PageCtrl.ShowMessage(this,"二级学科名称不可为空!");
			else
			{
			try
			{
				// For code 081201, this looks up first-level code 0812 here and category 08 on the
				// next line.
				int i =new Comm().GetList("SELECT XKDM FROM xk_yjxk WHERE XKDM='"+SafeSql(txt1.Text.Substring(0,4))+"'").Tables[0].Rows.Count;
				int j =new Comm().GetList("SELECT MLDM FROM xk_ml WHERE MLDM='" + SafeSql(txt1.Text.Substring(0,2)) + "'").Tables[0].Rows.Count;
				string yjxk="";
				string ml="";
				// The category is checked before the first-level code, so a bad category is the
				// one reported.
				if (j>0)
					ml=txt1.Text.Substring(0,2);
				else
				{
					Admissions5.SystemFramework.PageCtrl.ShowMessage(this,"找不到相对应的门类代码,请确定后输入!");
					return ;
				}
				if (i>0)
					yjxk=txt1.Text.Substring(0,4);
				else
				{
					Admissions5.SystemFramework.PageCtrl.ShowMessage(this,"找不到相对应的一类学科代码,请确定后输入!");
					return ;
				}
				//----如果是编辑
				if (dgData.EditItemIndex>=0)
				{
					string strSql="update xk_xwzydm set JWZYDM='"+SafeSql(txt1.Text)+"',JWZYMC='"+SafeSql(Txtmc.Text)+"',YJXKDM='"+SafeSql(yjxk)+
                        "',MLDM='"+SafeSql(ml)+"',BZ='"+SafeSql(Txtbz.Text)+"',XKJSXZ='"+SafeSql(txtbz2.Text)+"' where JWZYDM='"+SafeSql(Txtdm.Text)+"'";
					new Comm().ExecuteSql(strSql);
				}
				else //--增加
				{
					//--先判断是否有重复,如果不重复,插入表
					DataTable tbl=new Comm().GetList("SELECT JWZYDM FROM xk_xwzydm Where JWZYDM='"+SafeSql(txt1.Text)+"'").Tables[0];
					// Duplicates are checked only when adding a new code.
					if (tbl.Rows.Count>0)
					{
						Admissions5.SystemFramework.PageCtrl.ShowMessage(this,"代码不可重复，请确定后输入!");
						return ;
					}
					else
					{
						string strSql="Insert xk_xwzydm(JWZYDM,JWZYMC,YJXKDM,MLDM,BZ,XKJSXZ) Values ('"+SafeSql(txt1.Text)+"','"+SafeSql(Txtmc.Text)+"','"+SafeSql(yjxk)+
						"','"+SafeSql(ml)+"','"+SafeSql(Txtbz.Text)+"','"+SafeSql(txtbz2.Text)+"')";
						new Comm().ExecuteSql(strSql);
					}
				}
			}
			catch(Exception ex)
			{
				Admissions5.SystemFramework.PageCtrl.ShowMessage(this,ex.Message);
				// On any failure the handler returns before leaving edit mode, so the entered
				// values stay on screen to be corrected.
				return;
			}
			dgData.EditItemIndex=-1;
			BindData();
			}
		}

		private void dgData_DeleteCommand(object source, DataGridCommandEventArgs e)
		{
			Label Txtdm;
			Txtdm =(Label)e.Item.FindControl("lbldm");
			// Deletes by the code shown in the row's lbldm label, then rebinds.
			string strSql="delete xk_xwzydm where JWZYDM='"+SafeSql(Txtdm.Text)+"'";
			new Comm().ExecuteSql(strSql);
			BindData();
			
		}

		private void dgData_ItemCreated(object sender, DataGridItemEventArgs e)
		{
			if ((e.Item.ItemIndex >= 0)) {
				e.Item.Attributes.Add("onMouseOver", "javascript:this.bgColor='#C6D7E7';");
				e.Item.Attributes.Add("onMouseOut", "javascript:this.bgColor='#F0F0E8';");
			}
			//删除按钮添加客户端确认信息
			LinkButton oDel=((LinkButton)e.Item.FindControl("LinkButton1"));
			if (oDel!=null)
				oDel.Attributes.Add("onclick","return confirm('确定要删除该记录吗?')");
		}

		private void Image2_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
            // Rebinds using the current discipline selection.
            BindData();
		}
	}
}
