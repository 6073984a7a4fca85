/*
 * Maintains the zs_xzqh table of administrative division rows through a paged, filterable
 * DataGrid. Each change runs SQL through Comm and then calls BindData, which rebuilds the grid
 * from a fresh query. Changes come from an inline edit, a row of input boxes used outside edit
 * mode, a delete, or a bulk import of an uploaded Access, dBase, Excel or XML file. The city and
 * district drop-downs narrow that query, and the district list is refilled whenever the city
 * changes. The current page and sort order come from session state, and every piece of user text
 * goes through SqlText before it is placed inside a quoted SQL literal.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.IO;
using System.Data.OleDb;
using System.Text;
using Admissions5.SystemFramework;
using Admissions5.Component;
using System.Data.SqlClient;
using Wuqi.Webdiyer;

namespace Web.SystemManage
{
	public class AdministrativeDivisionPage : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Label lblNum;
		protected System.Web.UI.WebControls.LinkButton cmdRefresh;
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected System.Web.UI.WebControls.ImageButton Imagebutton1;
		protected System.Web.UI.HtmlControls.HtmlInputFile upFile;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected Wuqi.Webdiyer.AspNetPager pager;
		/// <summary>
		/// Set by UploadFile to the virtual upload folder and read by DataImp in the same request,
		/// since page fields do not survive a postback.
		/// </summary>
		protected string sUploadPath;
		protected System.Web.UI.WebControls.DropDownList CityDropDown;
		protected System.Web.UI.WebControls.DropDownList DistrictDropDown;
		protected System.Web.UI.WebControls.ImageButton btnSearch;
		/// <summary>
		/// Holds the saved file name returned by UploadFile and is passed on to DataImp.
		/// </summary>
		protected string sFileName;

		/// <summary>
		/// Binds only on the first request, so postbacks keep the drop-down selections held in view
		/// state.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			if (!Page.IsPostBack)
			{
				BindData();
				BindDrop();
			}
		}
		private void BindData()
		{
			// The "1=1" lets each optional filter be appended with " and". The placeholder item
			// has the value "", so leaving a list on it adds no filter.
			string sql="select * from zs_xzqh where 1=1";
			//20090621 区县地区所需代码
			if(this.CityDropDown.SelectedValue!="")sql=sql+" and ssdm='"+SqlText(this.CityDropDown.SelectedValue) +"'";
			if(this.DistrictDropDown.SelectedValue!="")sql=sql+" and qxdm='"+SqlText(this.DistrictDropDown.SelectedValue) +"'";
			sql=sql+"order by qxdm";

			DataSet ds=new Admissions5.Component.Comm().GetList(sql);

			dgData.PageSize=15;
			pager.PageSize=15;
			// The count covers the full result, because paging is done in memory by the grid and
			// not in SQL.
			pager.RecordCount = ds.Tables[0].Rows.Count;
			// The session page defaults to "1" and is 1-based for the pager, while the grid index
			// below is 0-based. For example, a session value of 3 gives pager page 3 and grid
			// index 2.
			pager.CurrentPageIndex=int.Parse(Tools.IsNull(Session["Pagexzqhsz"],"1").ToString());
			pager.CustomInfoText = "记录总数：<font color='blue'><b>"+pager.RecordCount.ToString()+"</b></font>";
			pager.CustomInfoText +=" 总页数：<font color='blue'><b>"+pager.PageCount.ToString()+"</b></font>";
			pager.CustomInfoText +=" 当前页：<font color='red'><b>"+	pager.CurrentPageIndex.ToString()+"</b></font>";
			pager.CustomInfoText +=" 每页：<font color='blue'><b>"+pager.PageSize.ToString()+"</b></font>条记录";

			// An empty sort expression leaves the view in query order.
			ds.Tables[0].DefaultView.Sort=Tools.IsNull(Session["Sortxzqhsz"],"").ToString();
			dgData.CurrentPageIndex=int.Parse(Tools.IsNull(Session["Pagexzqhsz"],"1").ToString())-1;
			dgData.DataSource=ds.Tables[0].DefaultView;

			// DataBind throws when the page index is past the last page, for example after deletes
			// shrink the data. If page 5 is requested when only 4 pages exist, the retry binds
			// index 3, which is the last page.
			try
			{
				dgData.DataBind();
			}
			catch
			{
				dgData.CurrentPageIndex=dgData.PageCount-1;
				dgData.DataBind();
			}

		}
		private void BindDrop()
		{
			//20090621 区县地区所需代码
			this.CityDropDown.DataSource =new Admissions5.Component.Comm().GetList("select distinct ssdm,ssmc from zs_xzqh");
			this.CityDropDown.DataTextField="ssmc";
			this.CityDropDown.DataValueField="ssdm";
			this.CityDropDown.DataBind();
			// The blank item is inserted after DataBind so that it sits at index 0 and means "no
			// city filter".
			this.CityDropDown.Items.Insert(0,new ListItem ("--请选择--",""));
		}
		/// <summary>
		/// Resetting to -1 renders the row with its item template again.
		/// </summary>
		private void dgData_CancelCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			dgData.EditItemIndex=-1;
			BindData();
		}

		private void dgData_EditCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			dgData.EditItemIndex = e.Item.ItemIndex;
			BindData();
		}

		/// <summary>
		/// Handles both saving an edited row and adding a new one. EditItemIndex decides which set
		/// of text boxes is looked up. In edit mode, txtqxdm11 supplies the WHERE key, so the code
		/// in txtqxdm1 can itself be rewritten.
		/// </summary>
		private void dgData_UpdateCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{

		
			
			TextBox txtqxdm1;
			TextBox txtqxdm11;
			TextBox txtqxmc1;
			TextBox txtssdm1;
			TextBox txtssmc1;
			TextBox txtdjsdm1;
			TextBox txtdjsmc1;
			TextBox txtxjsdm1;
			TextBox txtxjsmc1;
			if(this.dgData.EditItemIndex>=0)
			{
				// Ignores a command whose row index is not among the grid's current items.
				if ( e.Item.ItemIndex < 0 || e.Item.ItemIndex >= dgData.Items.Count ) 
					return;

				txtqxdm1=( (TextBox)e.Item.FindControl("txtqxdm1") );
				txtqxdm11=( (TextBox)e.Item.FindControl("txtqxdm11") );
				txtqxmc1=( (TextBox)e.Item.FindControl("txtqxmc1") );
				txtssdm1=( (TextBox)e.Item.FindControl("txtssdm1") );
				txtssmc1=( (TextBox)e.Item.FindControl("txtssmc1") );
				txtdjsdm1=( (TextBox)e.Item.FindControl("txtdjsdm1") );
				txtdjsmc1=( (TextBox)e.Item.FindControl("txtdjsmc1") );
				txtxjsdm1=( (TextBox)e.Item.FindControl("txtxjsdm1") );
				txtxjsmc1=( (TextBox)e.Item.FindControl("txtxjsmc1") );
				
				
			}
			else
			{
				txtqxdm1=( (TextBox)e.Item.FindControl("txtqxdm") );
				txtqxdm11=( (TextBox)e.Item.FindControl("txtqxdm12") );
				txtqxmc1=( (TextBox)e.Item.FindControl("txtqxmc") );
				txtssdm1=( (TextBox)e.Item.FindControl("txtssdm") );
				txtssmc1=( (TextBox)e.Item.FindControl("txtssmc") );
				txtdjsdm1=( (TextBox)e.Item.FindControl("txtdjsdm") );
				txtdjsmc1=( (TextBox)e.Item.FindControl("txtdjsmc") );
				txtxjsdm1=( (TextBox)e.Item.FindControl("txtxjsdm") );
				txtxjsmc1=( (TextBox)e.Item.FindControl("txtxjsmc") );
			}
            
			// Only the code and the name are required. The other fields may be empty.
			if(txtqxdm1 .Text=="")
			{
				PageCtrl.ShowMessage(this,"区县代码不可为空!");
				return;
			}
			if(txtqxmc1.Text=="")
			{
				PageCtrl.ShowMessage(this,"区县名称不可为空!");
				return;
			}
			try
			{
				if(this.dgData.EditItemIndex>=0)
				{
					 
					string strSql = "update zs_xzqh set qxdm='" + SqlText(txtqxdm1 .Text) + "',qxmc='" + SqlText(txtqxmc1.Text) + "',ssdm='" + SqlText(txtssdm1.Text) + "',ssmc='" + SqlText(txtssmc1.Text) + "'";
					strSql=strSql+",djsdm='"+SqlText(txtdjsdm1.Text)+"',djsmc='"+SqlText(txtdjsmc1.Text)+"',xjsdm='"+SqlText(txtxjsdm1.Text)+"',xjsmc='"+SqlText(txtxjsmc1.Text)+"' where qxdm='"+SqlText(txtqxdm11.Text)+"' ";
					 
					new Admissions5.Component.Comm().ExecuteSql(strSql);
				}
				else
				{
					DataTable mydataTable;
					// Looks up the value of the box held in txtqxdm11 and stops with a message
					// when a row with that code already exists.
					mydataTable=new Admissions5.Component.Comm().GetList("SELECT qxdm FROM zs_xzqh Where qxdm='"+SqlText(txtqxdm11 .Text)+"'").Tables[0];
					if(mydataTable.Rows.Count>0)
					{
						PageCtrl.ShowMessage(this,"代码不可重复，请确定后输入!");
						return;
					}
					string sql="Insert into zs_xzqh(qxdm,qxmc,ssdm,ssmc,djsdm,djsmc,xjsdm,xjsmc)";
					sql=sql+" values ('"+SqlText(txtqxdm1.Text)+"','"+SqlText(txtqxmc1.Text)+"','"+SqlText(txtssdm1.Text)+"','"+SqlText(txtssmc1.Text)+"'";
					sql=sql+",'"+SqlText(txtdjsdm1.Text)+"','"+SqlText(txtdjsmc1.Text)+"','"+SqlText(txtxjsdm1.Text)+"','"+SqlText(txtxjsmc1.Text)+"')";
				   
					new Admissions5.Component.Comm().ExecuteSql(sql);
				}


			}
			catch
			{
				PageCtrl.ShowMessage(this,"代码已被引用，不可以修改！");
				return;
			}
			// Edit mode is left only after the SQL has succeeded.
			dgData.EditItemIndex=-1;
			BindData();
		}

		private void dgData_DeleteCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			try
			{
        

				// The key comes from the row's lblqxdm label. If the delete fails, an alert is
				// written straight into the response and the grid is not rebound.
				Label qxdm=(Label)e.Item.FindControl("lblqxdm");
				string sql="delete zs_xzqh where qxdm='"+SqlText(qxdm.Text)+"'";
				
				new Admissions5.Component.Comm().ExecuteSql(sql);
          
				BindData();

			}
			catch
			{
				Response.Write("<script language=javascript>alert('该数据已被引用，不能删除');</script>");
			}

		}

		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			// Header, footer and pager items have an index of -1, so only data rows get the hover
			// colouring.
			if( e.Item.ItemIndex >=0 )
			{
				e.Item.Attributes.Add("onMouseOver", "javascript:this.bgColor='#CBD5FF';" );
				e.Item.Attributes.Add("onMouseOut", "javascript:this.bgColor='#ffffff';" ); 
			}
			LinkButton btnDelete = (LinkButton) e.Item.FindControl("LinkButton1");
			// FindControl returns null on items without the button. When the confirm dialog
			// returns false, the click's postback is cancelled.
			if(btnDelete != null)
				btnDelete.Attributes.Add("onclick","return confirm('确定要删除该记录吗?')");
		}

		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			// The handlers are wired before base.OnInit, so the Load handler is in place when Load
			// fires.
			base.OnInit(e);
		}


	
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
			this.Imagebutton1.Click += new System.Web.UI.ImageClickEventHandler(this.Imagebutton1_Click);
			this.CityDropDown.SelectedIndexChanged += new System.EventHandler(this.CityDropDown_SelectedIndexChanged);
			this.cmdRefresh.Click += new System.EventHandler(this.cmdRefresh_Click);
			this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
			this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
			this.dgData.CancelCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_CancelCommand);
			this.dgData.EditCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_EditCommand);
			this.dgData.UpdateCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_UpdateCommand);
			this.dgData.DeleteCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_DeleteCommand);
			this.pager.PageChanged += new Wuqi.Webdiyer.PageChangedEventHandler(this.pager_PageChanged);
			this.btnSearch.Click += new System.Web.UI.ImageClickEventHandler(this.btnSearch_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			Session["pagexzqhsz"]=e.NewPageIndex;
			BindData();

		}

		private void cmdRefresh_Click(object sender, System.EventArgs e)
		{
			// A client-side redirect to the same path makes a fresh GET, so IsPostBack is false
			// and the filters are cleared. The session page and sort are kept.
			Response.Write("<script>location.href='"+Request.CurrentExecutionFilePath+"'</script>");
		}
	
		/// <summary>
		/// Picks a reader from the last three characters of the file name, upper-cased. Access gets
		/// the full path; the other types get the folder and the name. Every required column is
		/// checked before the table is touched. Then all rows are deleted and each file row is
		/// inserted inside one transaction. Returns false only when a column is missing, so the
		/// caller rebinds even after a rollback.
		/// </summary>
		private bool DataImp()
		{
			string fn=sFileName;
			string xlsPath=Server .MapPath(sUploadPath);

			string ext  =  fn.Substring(fn.Length -3,3).ToUpper(); 
			string strMess="";
			DataSet myDataSet=new DataSet();
			
			if( ext=="MDB" )
			{
				SystemFramework.DbFileMapDataSet myDbSet=new SystemFramework.DbFileMapDataSet(Path.Combine(xlsPath,fn),fn,SystemFramework.DbFileMapDataSet.TableType.Access);
				myDataSet=myDbSet.Convert();
			}
			if(ext=="DBF")
			{
				SystemFramework.DbFileMapDataSet myDbSet=new SystemFramework.DbFileMapDataSet(xlsPath,fn,SystemFramework.DbFileMapDataSet.TableType.DbaseMemo);
				myDataSet=myDbSet.Convert();
			}
			if(ext=="XLS")
			{
        
				SystemFramework.DbFileMapDataSet myDbSet=new SystemFramework.DbFileMapDataSet(xlsPath,fn,SystemFramework.DbFileMapDataSet.TableType.Excel);
				myDataSet=myDbSet.Convert();
              
			}
			if(ext=="XML")
			{
				SystemFramework.DbFileMapDataSet myDbSet=new SystemFramework.DbFileMapDataSet(xlsPath,fn,SystemFramework.DbFileMapDataSet.TableType.XML);
				myDataSet=myDbSet.Convert();
			}

			// n numbers the file rows from 1 for the error text, and strid keeps the row's first
			// column. If the third row fails, the message reads "第3行" followed by that key.
			int n=0;
			string strid="";


			Comm myComm=new Comm();
			foreach(string col in new string[]{"qxdm","qxmc","ssdm","ssmc","djsdm","djsmc","xjsdm","xjsmc"})
			{
				if(!myDataSet.Tables[0].Columns.Contains(col))
				{
					PageCtrl.ShowMessage(this,"导入文件缺少字段："+col);
					return false;
				}
			}
			//删除与导入在同一事务中，有一行出错则全部回滚
			SqlTransaction trans=myComm.GetTran();
			SqlConnection conn=trans.Connection;
			try
			{
				// A failed delete is recorded, but the inserts still run so that their errors are
				// listed too. The rollback undoes everything.
				myComm.ExecuteSql(trans,CommandType.Text,"delete from zs_xzqh");
			}
			catch(Exception ex)
			{
				strMess+=Tools.StringToAlert(ex.Message);
			}

			foreach( DataRow row in myDataSet.Tables[0].Rows )
			{
				n++;
				string strSql="";
				strid=row[0].ToString();
             
				strSql="insert into zs_xzqh(qxdm,qxmc,ssdm,ssmc,djsdm,djsmc,xjsdm,xjsmc) values('"+SqlText(row["qxdm"].ToString())+"','"+SqlText(row["qxmc"].ToString())+"',";
				strSql=strSql+"'"+SqlText(row["ssdm"].ToString())+"','"+SqlText(row["ssmc"].ToString())+"','"+SqlText(row["djsdm"].ToString())+"','"+SqlText(row["djsmc"].ToString())+"','"+SqlText(row["xjsdm"].ToString())+"',";
				strSql=strSql+"'"+SqlText(row["xjsmc"].ToString())+"')";   

				try
				{
					myComm.ExecuteSql(trans,CommandType.Text,strSql);
				}
				catch(Exception ex)
				{
					strMess+=Tools.StringToAlert( ex.Message)+" 错误在第"+n.ToString()+"行,关键字："+strid +"'<br>";
				}
			}

			// Any recorded error discards the whole import, so the table is either fully replaced
			// or left unchanged.
			if(strMess.Length==0)
				trans.Commit();
			else
				trans.Rollback();
			// The connection is closed only after the commit or rollback has finished.
			myComm.CloseConnection(conn);
			if(strMess.Length==0)
				this.RegisterStartupScript("1","<script language=javascript>alert('导入成功');</script>");
			else PageCtrl.ShowMessage(this,strMess);

			return true;

		}
		/// <summary>
		/// Returns "" when the upload is empty. Otherwise it saves into
		/// ./uploadfiles/&lt;year&gt;/, creating the folder if needed, and overwrites any file with
		/// the same name.
		/// </summary>
		private string UploadFile()
		{
			if(upFile.PostedFile.ContentLength>0)
			{
				string fullPath=upFile.PostedFile.FileName ;

				// Some browsers send the full client path, so the name is split on both separators
				// and only the last segment is kept.
				string[] pathSp=fullPath.Split(new Char[]{'\\','/'});

				string fileName=pathSp [pathSp.Length -1];
				
				System.Int32 fileSize=upFile.PostedFile.ContentLength;
				string fileType=upFile.PostedFile.ContentType ;
				string uploadPath="./uploadfiles/"+System.DateTime.Now.ToString("yyyy")+"/";

				sUploadPath=uploadPath;

				if(! System.IO.Directory.Exists( Server.MapPath(uploadPath)))
					System.IO.Directory.CreateDirectory (Server.MapPath(uploadPath));
				uploadPath=Server.MapPath( uploadPath);
				

				upFile.PostedFile.SaveAs(uploadPath+"/"+fileName);
				return fileName ;
			}
			else
			{
				return "";
			}


		}

		private void Imagebutton1_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{

			


			if(upFile.PostedFile.ContentLength<=0)
			{
				PageCtrl.ShowMessage(this,"请选择上传的数据文件!");
				return;
			}

			
			// Uses the same last-three-characters rule as DataImp, so both agree on the type.
			// "data.xls" gives "XLS", while "data.xlsx" gives "LSX" and is rejected.
			string ext1=upFile.PostedFile.FileName.Substring(upFile.PostedFile.FileName.Length-3,3).ToUpper();

			if((ext1!="DBF")&&(ext1!="XLS")&&(ext1!="MDB")&&(ext1!="XML")) 
			{
				PageCtrl.ShowMessage(this,"请选择正确的ACCESS/EXCEL/DBF/XML文件!");
				return;
			}

			
			sFileName=UploadFile();
			if( DataImp () )
				BindData();
		}

		/// <summary>
		/// The pager's index is 1-based and is stored as-is, which is the form BindData reads.
		/// </summary>
		private void pager_PageChanged(object src, Wuqi.Webdiyer.PageChangedEventArgs e)
		{
			Session["Pagexzqhsz"]=e.NewPageIndex;
			BindData();
		}

		private void btnSearch_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// BindData reads the filters straight from the drop-downs, so a rebind is all a search
			// needs.
			BindData();
		}

		private void CityDropDown_SelectedIndexChanged(object sender, System.EventArgs e)
		{
           

			//20090621 区县地区所需代码
			this.DistrictDropDown.DataSource =new Admissions5.Component.Comm().GetList("select qxdm,qxmc from zs_xzqh where left(qxdm,2)='"+SqlText(this.CityDropDown.SelectedValue)+"'");
			this.DistrictDropDown.DataTextField="qxmc";
			this.DistrictDropDown.DataValueField="qxdm";
			this.DistrictDropDown.DataBind();
			this.DistrictDropDown.Items.Insert(0,new ListItem ("--请选择--",""));
		}

		/// <summary>
		/// Doubles each single quote so the text can sit inside a '...' literal; for example, a'b
		/// becomes a''b. Null becomes "".
		/// </summary>
		private static string SqlText(string value)
		{
			if(value==null) return "";
			return value.Replace("'","''");
		}

	}
}
