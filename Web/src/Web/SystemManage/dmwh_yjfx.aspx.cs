/*
 * An ASP.NET Web Forms page that maintains research-direction rows in zs_ss_yjfx for each college
 * and major of the admission year held in zs_dwxx. On the first request, Page_Load fills the
 * college list, then the major list, then the grid, because each step filters by the selection of
 * the one before. Grid edit, update, delete and add commands write through Comm and then rebind.
 * An upload replaces the table's contents from a file inside one transaction. Submitting marks a
 * college's rows with tjbj '1', which makes item binding hide the editing controls. The grid page
 * index is shared across requests through Session["pagedmwh_yjfx"].
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.IO;
using Admissions5.SystemFramework;
using Admissions5.Component;

namespace Web.SystemManage
{
	public class dmwh_yjfx : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Label lblNum;
		protected System.Web.UI.WebControls.LinkButton cmdRefresh;
	
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.HtmlControls.HtmlInputImage Image2;
	
		protected System.Web.UI.WebControls.DropDownList drpzy;
		protected System.Web.UI.WebControls.DropDownList drpyx;
		protected System.Web.UI.WebControls.ImageButton Imagebutton1;
		protected System.Web.UI.HtmlControls.HtmlInputFile upFile;
		protected System.Web.UI.WebControls.DataGrid dgData;
		/// <summary>
		/// Relative upload folder. UploadFile sets it and DataImp maps it, so both must run in the
		/// same postback, since page fields are not kept between requests.
		/// </summary>
		protected string sUploadPath;
		/// <summary>
		/// Visible only when the session college code is empty.
		/// </summary>
		protected System.Web.UI.HtmlControls.HtmlTableRow HtmlTr;
		protected System.Web.UI.WebControls.LinkButton btntj;
		/// <summary>
		/// File name saved by UploadFile in Imagebutton1_Click and read by DataImp during the same
		/// postback.
		/// </summary>
		protected string sFileName;
		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e)
		{
			InitializeComponent();
			base.OnInit(e);
		}

		private void InitializeComponent()
		{
			this.Imagebutton1.Click += new System.Web.UI.ImageClickEventHandler(this.Imagebutton1_Click);
			this.drpyx.SelectedIndexChanged += new System.EventHandler(this.drpyx_SelectedIndexChanged);
			this.drpzy.SelectedIndexChanged += new System.EventHandler(this.drpzy_SelectedIndexChanged);
			this.btntj.Click += new System.EventHandler(this.btntj_Click);
			this.cmdRefresh.Click += new System.EventHandler(this.cmdRefresh_Click);
			this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
			this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
			this.dgData.CancelCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_CancelCommand);
			this.dgData.EditCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_EditCommand);
			this.dgData.UpdateCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_UpdateCommand);
			this.dgData.DeleteCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_DeleteCommand);
			this.dgData.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemDataBound);
			this.Image2.ServerClick += new System.Web.UI.ImageClickEventHandler(this.Image2_ServerClick);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion
		
		private void Page_Load(object sender, System.EventArgs e)
		{
			// Binding happens only on the first request; on postbacks view state keeps the lists
			// and the event handlers rebind what they change.
			if (!this.Page.IsPostBack)
			{
				BindDrop();
				BindData();
				// An empty session college means the user is not limited to one college.
				if(Session["Zsgl_LoginUserYx"].ToString()!="")
					HtmlTr.Visible=false;
				else
					HtmlTr.Visible=true;
				// When the function is closed, a message is shown and a script sends the browser
				// back a page.
				Gnkfsz();
			}
		}

		
		//绑定数据项
		private void BindDrop()
		{
			// This order is required: BindZy reads drpyx.SelectedValue, which after DataBind is
			// the first college unless the user picks another.
			BindYx();
			BindZy();
		}

		private void BindYx()
		{
			if(Session["Zsgl_LoginUserYx"].ToString()!="")
			{
				// LIKE is given the session value with no wildcards added, so it compares against
				// that college code.
				DataTable dt=new Comm().GetList("select * from zs_ss_yxsh where yxsh like '"+Session["Zsgl_LoginUserYx"].ToString()+"' and nd=(select zsnd from zs_dwxx) order by yxsh").Tables[0];
				drpyx.DataSource=dt.DefaultView;
				drpyx.DataTextField="yxmc";
				drpyx.DataValueField="yxsh";
				drpyx.DataBind();
			}
			else
			{
				DataTable dt=new Comm().GetList("select * from zs_ss_yxsh where nd=(select zsnd from zs_dwxx) order by yxsh").Tables[0];
				drpyx.DataSource=dt.DefaultView;
				drpyx.DataTextField="yxmc";
				drpyx.DataValueField="yxsh";
				drpyx.DataBind();
			}
		}

		private void BindZy()
		{
			// The display text joins code and name with a space, so code "A1" and name "B" show as
			// "A1 B".
			DataTable dt=new Comm().GetList("select zydm,zydm+' '+zymc zymc from zs_ss_zydm where nd=(select zsnd from zs_dwxx) and yxsh='"+drpyx.SelectedValue+"' order by zydm").Tables[0];
			drpzy.DataSource=dt.DefaultView;
			drpzy.DataTextField="zymc";
			drpzy.DataValueField="zydm";
			drpzy.DataBind();
		}

		private void Gnkfsz()
		{
			if(Session["Zsgl_LoginUserYx"].ToString()!="")
			{
				// Matches lb 'S1' with gndm 'yxyjfxwh' by joining the two. Only the first row's
				// syzt is checked; "0" means closed, and no row leaves the page open.
				DataTable dt=new Comm().GetList("select syzt,czzt from zs_ss_zykfsz where lb+gndm='S1yxyjfxwh' and yxsh='"+Session["Zsgl_LoginUserYx"].ToString()+"'").Tables[0];
				if(dt.Rows.Count>0 && dt.Rows[0]["syzt"].ToString()=="0")
				{
					PageCtrl.ShowMessage1(this,"该功能已关闭,请与招生办联系！");
					this.Response.Write("<script language=javascript>history.back();</script>");
				}
			}
		}

		//转义SQL字符串中的单引号
		private static string SqlText(string s)
		{
			// Doubles single quotes, so O'Neil becomes O''Neil; null is passed through.
			return s==null?null:s.Replace("'","''");
		}

		//绑定DataGrid
		private void BindData()
		{
			// id joins yxsh+zydm+yjfxm into the composite key that the update and delete
			// statements match on. A null tjbj reads as '0'.
			string Sqlstr="select  a.yjfxm,a.yjfxmc,id=(yxsh+zydm+yjfxm),a.zydm,isnull(a.tjbj,'0') as tjbj " +
				" from zs_ss_yjfx a where 1=1";
			Sqlstr=Sqlstr+" and a.zydm='"+drpzy.SelectedValue+"' and a.yxsh='"+drpyx.SelectedValue+"'";
			DataView myView=new Comm().GetList(Sqlstr).Tables[0].DefaultView;
			// This count filters by major only, not by college.
			lblNum.Text="信息共有：("+new Comm().ExecuteScalar("select count(*) from zs_ss_yjfx where  zydm is not null and zydm='"+drpzy.SelectedValue+"'")+")条";
			// Restores the page index from the session, defaulting to 0.
			dgData.CurrentPageIndex=int.Parse(Tools.IsNull(Session["pagedmwh_yjfx"],"0").ToString());
			dgData.DataSource=myView;
			try
			{
				dgData.DataBind();
			}
			catch
			{
				// If the stored index is past the end, for example index 3 when only 3 pages
				// remain after deletes, DataBind throws and the grid falls back to the last page
				// (2).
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
			// The index is set before rebinding so that this row renders with its edit templates.
			dgData.EditItemIndex=e.Item.ItemIndex;
			BindData();
			TextBox txtdm1=(TextBox)e.Item.FindControl("txtdm1");
			TextBox txtmc1=(TextBox)e.Item.FindControl("txtmc1");
			TextBox txtzydm1=(TextBox)e.Item.FindControl("txtzydm1");
			TextBox txtdm11=(TextBox)e.Item.FindControl("txtdm11");
		}

		//确定
		private void dgData_UpdateCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			TextBox ctrltxtdm1=null;
			TextBox txtdm1;
			TextBox txtmc1;
			TextBox txtzydm1;
			// With a row in edit mode this is an update of that row; otherwise it is an insert
			// read from the txtdm, txtmc and txtzydm controls of the item that raised the command.
			if(dgData.EditItemIndex>=0)
			{
				// Rejects items that are not data rows, such as the footer, whose ItemIndex is -1.
				if(e.Item.ItemIndex<0 | e.Item.ItemIndex>=dgData.Items.Count)
					return;

				//Get the EditBox values.
				txtdm1=(TextBox)e.Item.FindControl("txtdm1");
				txtmc1=(TextBox)e.Item.FindControl("txtmc1");
				txtzydm1=(TextBox)e.Item.FindControl("txtzydm1");
				// txtdm11 holds the row's original composite key, so the update still finds the
				// row after its code is changed.
				ctrltxtdm1=(TextBox)e.Item.FindControl("txtdm11");
			}
			else
			{
				txtdm1=(TextBox)e.Item.FindControl("txtdm");
				txtmc1=(TextBox)e.Item.FindControl("txtmc");
				txtzydm1=(TextBox)e.Item.FindControl("txtzydm");
				txtzydm1.Text=drpzy.SelectedValue;

			}
			// The checks run in order; the first failure shows its message and nothing is written.
			if(txtdm1.Text=="")
				PageCtrl.ShowMessage(this,"研究方向码不能为空!");
			else if(txtmc1.Text=="")
				PageCtrl.ShowMessage(this,"研究方向名称不可为空!");
			else if(drpyx.SelectedValue=="")
				PageCtrl.ShowMessage(this,"请选择院系！");
			else if(drpzy.SelectedValue=="")
				PageCtrl.ShowMessage(this,"请选择专业！");
			else
			{
				try
				{
					if(dgData.EditItemIndex>=0)
					{
						// The update moves the row to the currently selected college and major and
						// resets tjbj to '0'.
						string strupdate="update zs_ss_yjfx set yjfxm='"+SqlText(txtdm1.Text)+"',"+"yjfxmc='"+SqlText(txtmc1.Text)+"',"+
							"zydm='"+drpzy.SelectedValue+"',"+"yxsh='"+drpyx.SelectedValue+"',tjbj='0' where yxsh+zydm+yjfxm='"+SqlText(ctrltxtdm1.Text)+"'";
						new Comm().ExecuteSql(strupdate);
					}
					else
					{
						// Looks for an existing row with the same composite key before inserting.
						int iExist=new Comm().GetList("SELECT yjfxm FROM zs_ss_yjfx WHERE  yxsh+zydm+yjfxm='"+drpyx.SelectedValue+drpzy.SelectedValue+SqlText(txtdm1.Text.Trim())+"'").Tables[0].Rows.Count;
						if(iExist>0)
						{
							PageCtrl.ShowMessage(this,"此研究方向码已存在!");
							return;
						}
						string sql="Insert into zs_ss_yjfx(yxsh,zydm,yjfxm,yjfxmc,tjbj) Values ('"+drpyx.SelectedValue+"','"+drpzy.SelectedValue+"','"+SqlText(txtdm1.Text)+"','"+SqlText(txtmc1.Text)+"','0')";
						new Comm().ExecuteSql(sql);
					}
				}
				catch(Exception ex)
				{
					PageCtrl.ShowMessage(this,ex.Message);
					return;
				}
				// Edit mode is left only after a successful write; the catch returns early and
				// keeps the row in edit mode.
				dgData.EditItemIndex=-1;
				BindData();
            }
		}

		//删除
		private void dgData_DeleteCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			// lbldm1 shows the composite id built in BindData.
			Label lblDm=(Label)e.Item.FindControl("lbldm1");
			string sql="delete from zs_ss_yjfx where yxsh+zydm+yjfxm='"+SqlText(lblDm.Text)+"'";
			new Comm().ExecuteSql(sql);		
			BindData();
		}


		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			//鼠标经过时，行背景色变化; 
			if(e.Item.ItemIndex >= 0)
			{
				// ItemIndex is -1 for the header, footer and pager, so only data rows get the
				// hover colour.
				e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#C7F8AE';");
				e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");
			}
			LinkButton del=(LinkButton)e.Item.FindControl("LinkButton1");

			if(del!=null)
				del.Attributes.Add("onclick", "return confirm('确定要删除该记录吗?')");
		}

		
		//换页转向代码
		private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// Stored in the session so that BindData and later requests reopen the same page.
			Session["pagedmwh_yjfx"]=e.NewPageIndex;
			BindData();
		}
		//刷新
		private void cmdRefresh_Click(object sender, System.EventArgs e)
		{
			// Reloads the same path in the browser and drops the postback state; the stored page
			// index is kept.
			this.Response.Write("<script>location.href='"+this.Request.CurrentExecutionFilePath+"'</script>");
		}
		//查询
		private void Image2_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			BindData();
		}

		private void dgData_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			Label lbltjbj=(Label)e.Item.FindControl("lbltjbj");
			LinkButton Linkbutton1=(LinkButton)e.Item.FindControl("Linkbutton1");
			LinkButton Linkbutton3=(LinkButton)e.Item.FindControl("Linkbutton3");
		
			if(lbltjbj!=null)
			{	
				// Any row with tjbj "1" disables Submit and hides the footer for the whole grid,
				// but hides only that row's own Linkbutton1 and Linkbutton3.
				if(lbltjbj.Text=="1")
				{
					this.btntj.Enabled=false; //标志为1,提交后不可以再编辑
					Linkbutton1.Visible=false;
					Linkbutton3.Visible=false;
					dgData.ShowFooter=false;
				}
			}
		}

		private void drpyx_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Majors are rebound first because the college changed and BindData filters by the new
			// major.
			BindZy();
			BindData();
		}

		private void drpzy_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			BindData();
		}

		//导入数据函数
		private bool DataImp()
		{			
			string p_FileName=sFileName;
			// The extension is the last three characters in upper case: "a.xls" gives "XLS".
			string p_FileExtend=p_FileName.Substring(p_FileName.Length-3,3).ToUpper();
			string p_Path=Server.MapPath(sUploadPath);
			string errStr="";
			DataSet lsmd=new DataSet();

			if(p_FileExtend =="MDB")
			{
				// Access is given the full file path; the other types get the folder and the file
				// name separately.
				SystemFramework.DbFileMapDataSet myData=new SystemFramework.DbFileMapDataSet(p_Path+p_FileName,p_FileName,SystemFramework.DbFileMapDataSet.TableType.Access);
				lsmd= myData.Convert();
			}
			if(p_FileExtend =="DBF")
			{
				SystemFramework.DbFileMapDataSet myData=new SystemFramework.DbFileMapDataSet(p_Path,p_FileName,SystemFramework.DbFileMapDataSet.TableType.DBF);
				lsmd= myData.Convert();
			}
			if(p_FileExtend =="XLS")
			{
				SystemFramework.DbFileMapDataSet myData=new SystemFramework.DbFileMapDataSet(p_Path,p_FileName,SystemFramework.DbFileMapDataSet.TableType.Excel);
				lsmd= myData.Convert();
			}


			if(p_FileExtend =="XML")
			{
				SystemFramework.DbFileMapDataSet myData=new SystemFramework.DbFileMapDataSet(p_Path,p_FileName,SystemFramework.DbFileMapDataSet.TableType.XML);
				lsmd= myData.Convert();
			}

            string key="";
			int i=0;
			string 
				str="";
			Comm comm=new Comm();
			// All four columns must exist; if one is missing, the method returns before anything
			// is deleted.
			foreach(string col in new string[]{"yxsdm","zydm","yjfxdm","yjfxmc"})
			{
				if(!lsmd.Tables[0].Columns.Contains(col))
				{
					PageCtrl.ShowMessage(this,"导入文件缺少字段："+col);
					return false;
				}
			}
			//删除与导入在同一事务中，有一行出错则全部回滚
			SqlTransaction trans=comm.GetTran();
			SqlConnection conn=trans.Connection;
			try
			{
				// Clears every row of the table, not just those of the selected college. A failure
				// here is added to errStr, which later forces a rollback.
				comm.ExecuteSql(trans,CommandType.Text,"delete from zs_ss_yjfx");
			}
			catch(Exception ex)
			{
				errStr+=Tools.StringToAlert(ex.Message);
			}

			foreach (DataRow dr in lsmd.Tables[0].Rows)
			{
				i++;
				str="";
				// The first column's value is used only to identify the row in error text.
				key=dr[0].ToString();
				str+="insert into zs_ss_yjfx(yxsh,zydm,yjfxm,yjfxmc) values('"+SqlText(dr["yxsdm"].ToString().Trim())+"',"; 
				str+="'"+SqlText(dr["zydm"].ToString().Trim())+"','"+SqlText(dr["yjfxdm"].ToString().Trim())+"','"+SqlText(dr["yjfxmc"].ToString().Trim())+"')";
				try
				{
					comm.ExecuteSql(trans,CommandType.Text,str);
				}
				catch(Exception ex)
				{
					// i counts data rows from 1.
					errStr+=Tools.StringToAlert(ex.Message)+ " 错误在第"+i.ToString()+"行,关键字："+key+"'<br>";
				}
			}
			// The transaction is committed only if neither the delete nor any insert failed;
			// otherwise all of it is rolled back.
			if(errStr.Length==0)
				trans.Commit();
			else
				trans.Rollback();
			comm.CloseConnection(conn);
		   if(errStr.Length==0)
				Page.RegisterStartupScript("1", "<script language=javascript>alert('导入成功');</script>");
			else
				PageCtrl.ShowMessage(this,errStr);
		
			// Returns true even after a rollback, so the caller rebinds; false is returned only
			// for missing columns.
			return true;
		}

		//上传文件
		private string UploadFile()
			{
				if(upFile.PostedFile.ContentLength> 0)
				{
					string fName = upFile.PostedFile.FileName;
					System.String[] strName;
					// Keeps only the part after the last backslash, in case the browser sends a
					// full client path.
					strName=fName.Split('\\');
					fName=Path.GetFileName(strName[strName.Length-1]);
					int fLength = upFile.PostedFile.ContentLength;
					string fContentType = upFile.PostedFile.ContentType;
					// Files go into a subfolder named for the current four-digit year, which is
					// created if it is missing.
					string fUploadPath="./uploadfiles/"+DateTime.Now.ToString("yyyy")+"/";
					sUploadPath=fUploadPath;
					if(!System.IO.Directory.Exists(Server.MapPath(fUploadPath)))
						System.IO.Directory.CreateDirectory(Server.MapPath(fUploadPath));
					fUploadPath = Server.MapPath(fUploadPath);

					// A file with the same name in that folder is overwritten.
					upFile.PostedFile.SaveAs( fUploadPath+"/" + fName);
					return fName;
				}
				else
				{
					return "";
				}
			}



        //上传主动作
        private void Imagebutton1_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {	
            if(upFile.PostedFile.ContentLength<=0)
                PageCtrl.ShowMessage(this,"请选择上传的数据文件!");
            else
            {
                string str=upFile.PostedFile.FileName.Substring(upFile.PostedFile.FileName.Length-3,3).ToUpper();

                // Any extension other than these four is rejected before anything is saved.
                if(str!="DBF" & str != "XLS" & str !="MDB" & str!="XML")
                    PageCtrl.ShowMessage(this,"请选择正确的ACCESS/EXCEL/DBF/XML文件!");
                else
                {	
                    sFileName=UploadFile();
                    if(DataImp())
                        BindData();
                }
            }
        }

		//提交按钮
		private void btntj_Click(object sender, System.EventArgs e)
		{
			//判断本院系下每个专业是否维护了研究方向
			int icount =drpzy.Items.Count;
			// Counts the distinct majors that have rows for this college. If the dropdown lists 5
			// majors but only 4 have rows, 5 > 4 and submission is refused.
			string scount="select count(distinct zydm) from zs_ss_yjfx where yxsh='"+drpyx.SelectedValue+"'";
			if(icount>int.Parse(new Comm().ExecuteScalar(scount).ToString()))
			{
				PageCtrl.ShowMessage(this,"该院系部分专业研究方向没有维护,不可以提交!");
			}
			else
			{
				string ssql="Update zs_ss_yjfx set tjbj='1' where yxsh='"+drpyx.SelectedValue+"'";
				new Comm().ExecuteSql(ssql);
				// Sets czzt to '0' on the college's S1/yxyjfxwh row in zs_ss_zykfsz.
				ssql="update zs_ss_zykfsz set czzt='0' where yxsh='"+drpyx.SelectedValue+"' and lb='S1' and gndm='yxyjfxwh'"; //提交后不可编辑
				new Comm().ExecuteSql(ssql);
				// Rebinding lets ItemDataBound see tjbj '1' and lock the grid.
				BindData();
				PageCtrl.ShowMessage(this,"提交成功!");
			}

		}


	}
}
