/*
 * Lists admitted records for the current intake window, filtered by the faculty and exam-type
 * drop-downs, and writes six-digit numbers for them into zs_bs_xjybk. The two drop-down selections
 * are the shared state: BindData, automatic assignment, manual save and clear all read both, while
 * the two DBF exports read only the faculty. Automatic assignment numbers the records that have no
 * number yet, counting up from a typed starting number. Manual save replaces the numbers of the
 * rows on the current grid page with the values typed into the grid. Both run in one transaction,
 * roll back if any xh value is duplicated anywhere in the table, and then rebind the grid.
 */
namespace Web.Admissions
{
	using System;
	using System.Data;
	using System.Data.SqlClient;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using Admissions5.SystemFramework;
	using Admissions5.Component;

	public class StudentIdAssignPage : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Label RecordCountLabel;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		/// <summary>
		/// A paged grid whose rows hold a TextBox with ID txtxh, with cell 1 holding the ksbh
		/// value; cmdsave_Click and dgData_ItemDataBound depend on both.
		/// </summary>
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected System.Web.UI.WebControls.LinkButton lnkToExcel;
		protected System.Web.UI.WebControls.DropDownList FacultyList;
		protected System.Web.UI.HtmlControls.HtmlInputImage Image3;
		protected System.Web.UI.HtmlControls.HtmlInputImage Image1;//自动分配
		protected System.Web.UI.WebControls.LinkButton ExportDataButton;//导出二次分配
		protected System.Web.UI.WebControls.LinkButton cmdsave;

		protected System.Web.UI.WebControls.DropDownList ExamTypeList;
		protected System.Web.UI.WebControls.LinkButton binClear;
		protected System.Web.UI.WebControls.TextBox ExamNoTextBox;//学号

		private void Page_Load(object sender, System.EventArgs e)
		{
			// The drop-downs are filled only on the first request and keep their items across
			// postbacks, so their selections survive; the grid stays empty until a query, a filter
			// change or another action calls BindData.
			if(!Page.IsPostBack)
			{
				BindDrop();//绑定院系
				binClear.Attributes.Add("onclick","return confirm('确定清除学号吗?')");
			}
		}

		#region Web 窗体设计器生成的代码
		/// <summary>
		/// InitializeComponent wires the event handlers, including Page_Load, so it must run before
		/// base.OnInit raises the later page events.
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
			this.FacultyList.SelectedIndexChanged += new System.EventHandler(this.drpyx_SelectedIndexChanged);
			this.ExamTypeList.SelectedIndexChanged += new System.EventHandler(this.drpksfs_SelectedIndexChanged);
			this.ExportDataButton.Click += new System.EventHandler(this.btndcsjecw_Click);
			this.lnkToExcel.Click += new System.EventHandler(this.lnkToExcel_Click);
			this.cmdsave.Click += new System.EventHandler(this.cmdsave_Click);
			this.dgData.ItemCreated+=new DataGridItemEventHandler(dgData_ItemCreated);
			this.dgData.PageIndexChanged+=new DataGridPageChangedEventHandler(dgData_PageIndexChanged);
			this.dgData.ItemDataBound += new DataGridItemEventHandler(dgData_ItemDataBound);
			this.Image3.ServerClick += new System.Web.UI.ImageClickEventHandler(this.Image3_ServerClick);
			this.Image1.ServerClick += new System.Web.UI.ImageClickEventHandler(this.Image1_ServerClick);
			this.binClear.Click += new System.EventHandler(this.binClear_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion


		#region 数据绑定
		/// <summary>
		/// Doubles each single quote so the value can sit inside a quoted SQL literal, for example
		/// O'Neil becomes O''Neil; null becomes an empty string.
		/// </summary>
		private static string SqlEscape(string value)
		{
			return value==null ? "" : value.Replace("'","''");
		}

		private void BindDrop()
		{
			BindYx();
			BindKsfs();
		}
		

		/// <summary>
		/// Session["Zsgl_LoginUserYx"] must be set, since ToString on a missing entry throws. A
		/// non-empty value is used as a LIKE pattern on zs_bs_yxsh with no blank item, so one of
		/// its matches is always selected; an empty value lists zs_ss_yxsh with a leading blank
		/// item that means no faculty filter.
		/// </summary>
		private void BindYx()
		{
			//根据权限显示院系
			if(Session["Zsgl_LoginUserYx"].ToString()!="")
			{
				FacultyList.DataSource = new Admissions5.Component.Comm().GetList("select * from zs_bs_yxsh where yxsh like '"+SqlEscape(Session["Zsgl_LoginUserYx"].ToString())+"' order by yxsh").Tables[0].DefaultView;
				FacultyList.DataTextField="yxmc";
				FacultyList.DataValueField="yxsh";
				FacultyList.DataBind();
			}
			else
			{
				FacultyList.DataSource = new Admissions5.Component.Comm().GetList("select * from zs_ss_yxsh  order by yxsh").Tables[0].DefaultView;
				FacultyList.DataTextField="yxmc";
				FacultyList.DataValueField="yxsh";
				FacultyList.DataBind();
			}

			if(Session["Zsgl_LoginUserYx"].ToString()=="")
				FacultyList.Items.Insert(0,new ListItem("--请选择--",""));
		}

		private void BindKsfs()
		{
			// The source is the whole DataSet, so DataBind takes its first table.
			ExamTypeList.DataSource=new Admissions5.Component.Comm().GetList("select * from dm_ksfs_bs");
			ExamTypeList.DataTextField="dmmc";
			ExamTypeList.DataValueField="dm";
			ExamTypeList.DataBind();
			ExamTypeList.Items.Insert(0,new ListItem("--请选择--",""));
		}

		private void BindData()
		{
			// The query keeps records flagged lqbj='1' in both zs_bs_lqb and zs_bbk, within the
			// rxjj and sqrq window of the zs_bszsbmsz row with currentxq='1'. The *= outer join
			// keeps records with no zs_bs_xjybk row, which show an empty xh.
			string _sql="select c.xh,a.xm,a.ksbh,lqlb=(select bklb from dm_bklbm_bs where bklbm=b.lqlbm),";
			_sql+="lqds=(select top 1 dsxm from zs_bs_dsxx where dsbh=b.dsbh),";
			_sql+="lqzymc=(select zymc from zs_bs_zydm where zydm=(select zydm from zs_bs_lqb where ksbh=a.ksbh) and yxsh=(select yxsm from zs_bs_lqb where ksbh=a.ksbh))";
			_sql+=" from zs_bs_lqb b,zs_bbk a,zs_bs_xjybk c where b.ksbh=a.ksbh and a.ksbh*=c.ksbh and b.lqbj='1' and a.lqbj='1' and a.rxjj=(select rxjj from zs_bszsbmsz where currentxq='1') and a.sqrq between (select wbksrq from zs_bszsbmsz where currentxq='1')  and (select wbjzrq from zs_bszsbmsz where currentxq='1')";
			if(FacultyList.SelectedValue!="")
				_sql+=" and b.yxsm='"+SqlEscape(FacultyList.SelectedValue)+"'";
			if(ExamTypeList.SelectedValue!="")
				_sql+=" and a.ksfsm='"+SqlEscape(ExamTypeList.SelectedValue)+"'";
			_sql+=" order by b.yxsm,b.zydm,b.dsbh,b.ksbh";
			DataSet ds = new Comm().GetList(_sql);
			dgData.DataSource = ds.Tables[0].DefaultView;
			
			// DataBind throws when CurrentPageIndex is past the last page, for example when a
			// filter change cuts the results from five pages to two while index 4 is shown. The
			// catch moves to index PageCount-1 (1 in that example) and binds again.
			try
			{
				dgData.DataBind();
			}
			catch
			{
				dgData.CurrentPageIndex=dgData.PageCount-1;
				dgData.DataBind();
			}
			// Counts every row returned, not only the rows on the visible page.
			RecordCountLabel.Text="列表记录总数："+ds.Tables[0].Rows.Count.ToString();
		}
		#endregion

		#region dgData_ItemCreated
		private void dgData_ItemCreated(object sender, DataGridItemEventArgs e)
		{
			// Header, footer and pager items have ItemIndex -1, so only data rows get the hover
			// colours.
			if(e.Item.ItemIndex>=0)
			{
				e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#CBD5FF';");
				e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");
			}
		}
		#endregion

		#region dgData_PageIndexChanged
		private void dgData_PageIndexChanged(object source, DataGridPageChangedEventArgs e)
		{
			Session["Page_scxjybk_bs"]=e.NewPageIndex;
			dgData.CurrentPageIndex=e.NewPageIndex;
			BindData();
		}
		#endregion

		#region 查询
		private void Image3_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			BindData();
		}
		#endregion

		//导出Excel
		private void lnkToExcel_Click(object sender, System.EventArgs e)
		{
			string _fileName="scxjybk";
			SqlParameter[] parameters=new SqlParameter[1];
			SystemFramework.DbFileMapDataSet dbDataSet=new SystemFramework.DbFileMapDataSet(Server.MapPath("../dbf/"),_fileName,SystemFramework.DbFileMapDataSet.TableType.view);
			parameters[0]=new SqlParameter("@yxsh",SqlDbType.VarChar);
			// When no faculty is chosen, '%' is passed instead; the exam-type filter is not sent
			// to the procedure.
			if(this.FacultyList.SelectedValue!="") parameters[0].Value=this.FacultyList.SelectedValue; else	parameters[0].Value="%";
	
			DataSet ds = new Comm().ExecuteStored("p_scxjybk_bs_proc",parameters);
			string sOutFile="";
			// On success, a script is written that opens the generated file from ../dbf/ in a new
			// browser window.
			if(dbDataSet.Convert(ds))
			{
				sOutFile="../dbf/"+_fileName+".dbf";
				Response.Write("<script language=javascript>window.open('"+sOutFile+"')</script>");
			}
			else
			{
				Admissions5.SystemFramework.PageCtrl.ShowMessage(this,"导出失败，请联系管理员!");
				return;
			}
		}

		//自动分配
		private void Image1_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			int Mod = 0;
			string strSql="";
			if(ExamNoTextBox!=null)
			{
				try
				{
					// int.Parse runs before the length check, so non-numeric input ends in the
					// catch below; the six-character check applies only to text that parses.
					if(ExamNoTextBox.Text.Trim()!="")
					{
						Mod=int.Parse(ExamNoTextBox.Text);
						if(ExamNoTextBox.Text.Length!=6)
						{
							Admissions5.SystemFramework.PageCtrl.ShowMessage(this,"请输入六位学号!");
							return;
						}
					}
					else
					{
						Admissions5.SystemFramework.PageCtrl.ShowMessage(this,"请输入开始学号!");
						return;
					}
				}
				catch
				{
					Admissions5.SystemFramework.PageCtrl.ShowMessage(this,"请输入正确的学号!");
					return;
				}
			}
			
			// Only records with no zs_bs_xjybk row are chosen. The ORDER BY sets the order in
			// which numbers are handed out: faculty, then zydm, dsbh and ksbh.
			string  _sql="select a.ksbh,a.yxsm,a.zydm,b.ksfsm,a.dsbh";
			_sql+=" from zs_bs_lqb a,zs_bbk b where a.ksbh=b.ksbh and b.rxjj=(select rxjj from zs_bszsbmsz where currentxq='1') and b.sqrq between (select wbksrq from zs_bszsbmsz where currentxq='1')  and (select wbjzrq from zs_bszsbmsz where currentxq='1')";
			_sql +=" and a.lqbj='1' and b.lqbj='1' and a.ksbh not in(select ksbh from zs_bs_xjybk)";
			if(FacultyList.SelectedValue!="")
				_sql+=" and a.yxsm='"+SqlEscape(FacultyList.SelectedValue)+"'";
			if(ExamTypeList.SelectedValue!="")
				_sql+=" and b.ksfsm='"+SqlEscape(ExamTypeList.SelectedValue)+"'";
			_sql+=" order by a.yxsm,a.zydm,a.dsbh,a.ksbh";

			DataTable dt = new Admissions5.Component.Comm().GetList(_sql).Tables[0];
			
			SqlConnection conn=new SqlConnection(SQLHelper.CONN_STRING);
			conn.Open();
			SqlTransaction trans=conn.BeginTransaction();
			string strsQl="";

			// The leading "1" keeps leading zeros. "000123" gives 1000123, and Substring(1) writes
			// "000123", then "000124", and so on. Once the counter reaches 2000000, the text
			// written becomes "000000".
			int Xh=int.Parse("1"+ExamNoTextBox.Text);

			if(dt.Rows.Count>0)
			{
				try
				{
					// All INSERT statements are joined into one batch and run as a single command
					// inside the transaction.
					for(int i=0;i<dt.Rows.Count;i++)
					{
						strsQl +=" insert into zs_bs_xjybk " ;
						strsQl +=" select datepart(yy,getdate()),'"+SqlEscape(dt.Rows[i]["ksbh"].ToString())+"',";
						strsQl +="'"+SqlEscape(dt.Rows[i]["yxsm"].ToString())+"','"+SqlEscape(dt.Rows[i]["zydm"].ToString())+"',";
						strsQl +="'"+SqlEscape(dt.Rows[i]["ksfsm"].ToString())+"','"+Xh.ToString().Substring(1,Xh.ToString().Length-1)+"'";

						Xh +=1;
					}

					new Admissions5.Component.Comm().ExecuteSql(trans,CommandType.Text,strsQl);
					// Groups the whole table by xh, not just the filtered rows. Any xh that occurs
					// more than once is returned non-empty, so duplicates with numbers assigned
					// earlier are also caught.
					string strYzSql="select case when count(xh)>1 then xh else '' end xh from zs_bs_xjybk where 1=1";
					strYzSql +=" group by xh";
					DataTable dtYz = new Admissions5.Component.Comm().GetList(trans,CommandType.Text,strYzSql).Tables[0];
					foreach(DataRow dr in dtYz.Rows)
						if(dr["xh"].ToString() !="")
							strSql +="学号："+dr["xh"].ToString()+"已存在，请重新分配!\\n\\r";

					// Throwing sends control to the catch, which rolls back every insert from this
					// batch.
					if(strSql!="")
						throw new Exception(strSql);
					trans.Commit();
				}
				catch(Exception ex)
				{
					trans.Rollback();
					Admissions5.SystemFramework.PageCtrl.ShowMessage(this,"保存出错!"+ex.Message);
					return;
				}
				finally
				{
					// The finally block runs on success and on the early return from the catch, so
					// the connection is closed and the grid refreshed in both cases.
					conn.Close();
					BindData();
				}
				Admissions5.SystemFramework.PageCtrl.ShowMessage(this,"分配成功！");
			}
			else
				conn.Close();
			// Reached only on success or when there was nothing to assign; the no-rows case shows
			// no message.
			BindData();

		}

		//导出二次分配

		private void btndcsjecw_Click(object sender, System.EventArgs e)
		{
			string _fileName="dcsjdcw";
			SqlParameter[] parameters=new SqlParameter[1];
			SystemFramework.DbFileMapDataSet dbDataSet=new SystemFramework.DbFileMapDataSet(Server.MapPath("../dbf/"),_fileName,SystemFramework.DbFileMapDataSet.TableType.view);
			parameters[0]=new SqlParameter("@yxsh",SqlDbType.VarChar);
			// Like the other export, '%' stands for no faculty and the exam type is ignored.
			if(this.FacultyList.SelectedValue!="") parameters[0].Value=this.FacultyList.SelectedValue; else	parameters[0].Value="%";
			
			DataSet ds = new Comm().ExecuteStored("p_dcsjdcw_bs_proc",parameters);
			string sOutFile="";
			if(dbDataSet.Convert(ds))
			{
				sOutFile="../dbf/"+_fileName+".dbf";
				Response.Write("<script language=javascript>window.open('"+sOutFile+"')</script>");
			}
			else
			{
				Admissions5.SystemFramework.PageCtrl.ShowMessage(this,"导出失败，请联系管理员!");
				return;
			}
		}

		private void drpksfs_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			BindData();
		}

		private void drpyx_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			BindData();
		}

		private void dgData_ItemDataBound(object sender, DataGridItemEventArgs e)
		{
			// Rewrites Enter (keyCode 13) to Tab (9) in the browser event for each row's txtxh
			// box.
			TextBox xh = (TextBox)e.Item.FindControl("txtxh");
			if(xh!=null)
				xh.Attributes.Add("Onkeydown","if(event.keyCode==13){ event.keyCode=9}");
		}

		private void cmdsave_Click(object sender, System.EventArgs e)
		{

			int Mod=0;
			string strSql="";//保存ksbh
			string strYz="";//验证ksbh

			SqlConnection conn=new SqlConnection(SQLHelper.CONN_STRING);
			conn.Open();
			SqlTransaction trans=conn.BeginTransaction();

			//删除当前院系及考试方式下重复数据,第二次保存
			string strDelSql="";
			// Deletes the existing rows for the ksbh values on the current grid page before
			// re-inserting them. A box left blank therefore removes that record's number instead
			// of keeping it.
			strDelSql +="delete from zs_bs_xjybk where 1=1";
			if(FacultyList.SelectedValue!="")
				strDelSql+=" and yxsh='"+SqlEscape(FacultyList.SelectedValue)+"'";
			if(ExamTypeList.SelectedValue!="")
				strDelSql+=" and ksfsm='"+SqlEscape(ExamTypeList.SelectedValue)+"'";
			// Starts the list with '' so the IN clause is never empty, even when the page has no
			// txtxh rows.
			string strDelKsbh="''";
			// Cell index 1 is read as ksbh, so reordering the grid's columns changes which records
			// are deleted and inserted.
			foreach(DataGridItem delRow in dgData.Items)
				if(delRow.FindControl("txtxh")!=null)
					strDelKsbh+=",'"+SqlEscape(delRow.Cells[1].Text)+"'";
			strDelSql+=" and ksbh in("+strDelKsbh+")";
			new Admissions5.Component.Comm().ExecuteSql(trans,CommandType.Text,strDelSql);

			try
			{
				foreach(DataGridItem row in dgData.Items)
				{
					TextBox txt=(TextBox)row.FindControl("txtxh");
					if(txt!=null)
					{
						try
						{
							if(txt.Text.Trim()!="")
							{
								Mod=int.Parse(txt.Text);
								if(txt.Text.Length!=6)
								{
									Admissions5.SystemFramework.PageCtrl.ShowMessage(this,"请输入六位学号!");
									// Returning here still runs the finally block, which closes
									// the connection and rebinds; the transaction is not
									// committed.
									return;
								}
								strSql+="insert into zs_bs_xjybk";
								// Takes the year from zs_dwxx.zsnd and ksfsm from zs_bbk, while
								// automatic assignment uses the current year. The typed text is
								// stored as entered, so leading zeros are kept.
								strSql +=" select (select zsnd from zs_dwxx),ksbh,yxsm,zydm,(select ksfsm from zs_bbk where ksbh=zs_bs_lqb.ksbh),'"+SqlEscape(txt.Text)+"' from zs_bs_lqb where ksbh='"+SqlEscape(row.Cells[1].Text)+"'";
							}
						}
						catch
						{
							Admissions5.SystemFramework.PageCtrl.ShowMessage(this,"请输入正确的学号!");
							return;
						}
					}
				}
				new Admissions5.Component.Comm().ExecuteSql(trans,CommandType.Text,strSql);

				// Same table-wide duplicate check as automatic assignment, run inside the
				// transaction so that it sees the rows just inserted.
				string strYzSql="select case when count(xh)>1 then xh else '' end xh from zs_bs_xjybk where 1=1";
				strYzSql +=" group by xh";
				DataTable dt = new Admissions5.Component.Comm().GetList(trans,CommandType.Text,strYzSql).Tables[0];
				foreach(DataRow dr in dt.Rows)
					if(dr["xh"].ToString() !="")
						strYz +="学号："+dr["xh"].ToString()+"已存在，请重新分配!\\n\\r";

				if(strYz!="")
					throw new Exception(strYz);
				trans.Commit();
			}
			catch(Exception ex)
			{
				trans.Rollback();
				Admissions5.SystemFramework.PageCtrl.ShowMessage(this,"保存出错!"+ex.Message);
				return;
			}
			finally
			{
				conn.Close();
				BindData();
			}
			Admissions5.SystemFramework.PageCtrl.ShowMessage(this,"分配成功！");
		}

		private void binClear_Click(object sender, System.EventArgs e)
		{
			string strSql="";
			// Runs without a transaction. With no faculty and no exam type selected, the WHERE
			// clause matches every row in zs_bs_xjybk; the confirm added in Page_Load is the only
			// prompt.
			strSql +="delete from zs_bs_xjybk where 1=1";
			if(FacultyList.SelectedValue!="")
				strSql+=" and yxsh='"+SqlEscape(FacultyList.SelectedValue)+"'";
			if(ExamTypeList.SelectedValue!="")
				strSql+=" and ksfsm='"+SqlEscape(ExamTypeList.SelectedValue)+"'";
			new Admissions5.Component.Comm().ExecuteSql(strSql);

			BindData();
			Admissions5.SystemFramework.PageCtrl.ShowMessage(this,"清除成功!");
		}
	}
}
