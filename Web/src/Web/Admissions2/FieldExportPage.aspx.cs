/*
 * Lets the user pick a year and a database table, tick some of that table's columns, and export
 * the matching rows as a dBase III file that the browser then opens. Page_Load fills drpnd with
 * years and drpmc with user table names. Choosing a table in drpmc reloads CheckBoxList1 with that
 * table's columns, and CheckBox1 inverts the ticks. lnkToExcel_Click builds a select of the ticked
 * columns, adds a year filter when the table has an nd column, converts the rows into the ../dbf/
 * folder and writes a script that opens the file.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Admissions5.Component;
using Admissions5.SystemFramework;

namespace Web.Admissions2
{
	/// <summary>
	/// FieldExportPage 的摘要说明。
	/// </summary>
	public class FieldExportPage : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.DropDownList drpmc;
		protected System.Web.UI.WebControls.DropDownList drpnd;
		protected System.Web.UI.WebControls.CheckBoxList CheckBoxList1;
		protected System.Web.UI.WebControls.CheckBox CheckBox1;
		protected System.Web.UI.WebControls.LinkButton lnkToExcel;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
	
		/// <summary>
		/// The lists are filled only on the first request. On post-backs the items and the user's
		/// selection are kept in view state, so rebinding here would reset them.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if(!this.Page.IsPostBack)
			{
				//年度
				drpnd.DataSource=new Comm().GetList("select distinct nd from zs_sbm union select zsnd from zs_dwxx order by nd desc").Tables[0].DefaultView; 
				// The union merges zs_sbm.nd and zs_dwxx.zsnd without duplicates and sorts newest
				// first, so the latest year is selected by default.
				drpnd.DataTextField="nd";
				drpnd.DataValueField="nd";
				drpnd.DataBind();

				
				drpmc.Items.Clear();
				// Only user tables (xtype 'U') are listed, and each item's text and value are both
				// the table name.
				drpmc.DataSource=new Comm().GetList("select name,name from sysobjects where xtype='U' order by name").Tables[0].DefaultView;
				drpmc.DataTextField="name";
				drpmc.DataValueField="name";
				drpmc.DataBind();
				// The placeholder's value is empty, so SelectedValue stays "" until a table is
				// picked.
				drpmc.Items.Insert(0,new ListItem("--请选择--",""));
				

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
        this.drpmc.SelectedIndexChanged += new System.EventHandler(this.drpmc_SelectedIndexChanged);
        this.CheckBox1.CheckedChanged += new System.EventHandler(this.CheckBox1_CheckedChanged);
        this.lnkToExcel.Click += new System.EventHandler(this.lnkToExcel_Click);
        this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

        private void lnkToExcel_Click(object sender, System.EventArgs e)
        {
            //得到要导出的字段
            string ziduan="";
            string sql=" ";


            for (int i=0;i< CheckBoxList1.Items.Count;i++)
            {
                if (CheckBoxList1.Items[i].Selected == true)
                {
                    // Each ticked column is put in brackets with any ] doubled, so a column named
                    // a]b becomes [a]]b]. A comma follows every entry.
                    ziduan += "[" + CheckBoxList1.Items[i].Value.Replace("]", "]]") + "],";
                }
            }
            if (ziduan=="")
            {
                PageCtrl.ShowMessage(this, "请选择导出字段！");
                return ;
            }
            else
            {
                // Drops the trailing comma, so "[x],[y]," becomes "[x],[y]".
                ziduan=ziduan.Substring(0,ziduan.Length-1);
            }

            sql="select " + ziduan + "  from  [" + drpmc.SelectedValue.Replace("]", "]]") + "]";
            //判断所选表中是否存在nd字段
            if (new Comm().ExecuteScalar("select  count(*)   from  syscolumns where    id=object_id('" + drpmc.SelectedValue.Replace("'", "''") + "') and name='nd'" ).ToString()!="0")
            {
                // The year filter is added only when syscolumns reports a column named nd in the
                // chosen table; otherwise every row is exported.
                sql=sql + " where nd='" + drpnd.SelectedValue.Replace("'", "''") + "'"+ "  ";
            }
            


            //定义DBF类
            SystemFramework.DbFileMapDataSet dbMap = new SystemFramework.DbFileMapDataSet(Server.MapPath("../dbf/"),drpmc.SelectedValue,SystemFramework.DbFileMapDataSet.TableType.dBase3);
            System.Data.DataSet TestdataSet = new Comm().GetList(sql);
            string FilePath="";
            //转成dbf文件
            if (dbMap.Convert(TestdataSet))
            {
                //转换为dbf成功
                if (drpmc.SelectedValue.ToString().Length>=9)
                {
                    // Table names of nine or more characters are cut to their first eight for the
                    // link, so zs_sbm_bak becomes ../dbf/zs_sbm_b.dbf. Shorter names are used
                    // whole.
                    FilePath="../dbf/" + drpmc.SelectedValue.ToString().Substring(0,8) + ".dbf";
                }
                else
                {
                    FilePath="../dbf/" + drpmc.SelectedValue + ".dbf";
                }

                Response.Write("<script language=javascript>window.open('" + FilePath + "')</script>");
            }
            else
            {
                PageCtrl.ShowMessage(this, "导出失败，请联系管理员!");
                return ;
            }




        }

        /// <summary>
        /// Replaces CheckBoxList1's items with the chosen table's columns in colid order, so
        /// earlier ticks are lost whenever the table changes.
        /// </summary>
        private void drpmc_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            //查找表的字段，构建checkboxlist
            CheckBoxList1.DataSource=new Comm().GetList("select  name, name    from   syscolumns     where     id=object_id('" + drpmc.SelectedValue.Replace("'", "''") + "') order by colid" ).Tables[0].DefaultView; 
            CheckBoxList1.DataTextField="name";
            CheckBoxList1.DataValueField="name";
            CheckBoxList1.DataBind();




        }

        /// <summary>
        /// Inverts every tick. The continue after each change stops the second test from seeing an
        /// item that was just cleared and ticking it again.
        /// </summary>
        private void CheckBox1_CheckedChanged(object sender, System.EventArgs e)
        {
            for (int i=0;i< CheckBoxList1.Items.Count;i++)
            {
                if (CheckBoxList1.Items[i].Selected == true)
                {
                    CheckBoxList1.Items[i].Selected=false;
                    continue;
                }

                if( CheckBoxList1.Items[i].Selected==false )
                {
                    CheckBoxList1.Items[i].Selected=true;
                    continue;
                }
     
            }
        }

  
	}
}
