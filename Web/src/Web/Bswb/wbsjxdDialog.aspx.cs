/*
 * Lists applicants in zs_bswbxxb whose sqshzt and bmfbj flags disagree, shows two counts, and
 * exports the same rows as a .dbf file. The page binds on every request, postbacks included, so
 * counts and grid follow the current table. The export handler runs after that load and queries
 * the table again.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.OleDb;
using SystemFramework;
using Admissions5.SystemFramework;
using Admissions5.Component;

namespace Web.Bswb
{
    public class wbsjxdDialog : System.Web.UI.Page
    {
        protected System.Web.UI.WebControls.DataGrid dgData;
        protected System.Web.UI.WebControls.Label unpaidCountLabel;
        protected System.Web.UI.WebControls.LinkButton lnkToExcel;
        protected System.Web.UI.WebControls.Label materialsCountLabel;

        private void Page_Load(object sender, System.EventArgs e)
        {
            BindData();
        }
        private void BindData()
        {
            // Both counts cover the whole table, not the grid rows: the first counts sqshzt='4',
            // the second bmfbj='1'.
            unpaidCountLabel.Text = new Comm().ExecuteScalar("select count(sqshzt) from zs_bswbxxb where sqshzt='4'");
            materialsCountLabel.Text = new Comm().ExecuteScalar("select count(sqshzt) FROM zs_bswbxxb where bmfbj='1'");
            string sql="";
            // Keeps rows where exactly one of sqshzt='4' and bmfbj='1' holds and labels each with
            // the matching status text. Rows with NULL in either column fail both branches and are
            // dropped, and ordering by status groups the two kinds.
            sql = "select userid,xm,bkyxsmc,sqshzt,bmfbj,lxdh,yddh,case when sqshzt='4' and bmfbj<>'1' then '报名费未收到' when sqshzt<>'4' and bmfbj='1' then '材料未收到' end status from zs_bswbxxb where (sqshzt='4' and bmfbj<>'1') or (sqshzt<>'4' and bmfbj='1') order by status,userid";
            DataTable dt = new Comm().GetList(sql).Tables[0];
            // Names are HTML-encoded in the bound table so that markup in a name shows as text in
            // the grid; the export below queries again and gets the raw names.
            foreach (DataRow row in dt.Rows) row["xm"] = HttpUtility.HtmlEncode(Convert.ToString(row["xm"]));
            dgData.DataSource = dt.DefaultView;
            dgData.DataBind();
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
            this.lnkToExcel.Click += new System.EventHandler(this.lnkToExcel_Click);
            this.Load += new System.EventHandler(this.Page_Load);

        }
        #endregion

        private void lnkToExcel_Click(object sender, System.EventArgs e)
        {
            string fName = "info";
            string sql ="";
            sql = "select userid,xm,bkyxsmc,sqshzt,bmfbj,lxdh,yddh,case when sqshzt='4' and bmfbj<>'1' then '报名费未收到' when sqshzt<>'4' and bmfbj='1' then '材料未收到' end status from zs_bswbxxb where (sqshzt='4' and bmfbj<>'1') or (sqshzt<>'4' and bmfbj='1') order by status,userid";
            // A new GUID in "N" form (32 hex digits, no hyphens) gives each export its own folder
            // under ../dbf, so two exports do not write to the same info.dbf.
            string sSubDir = Guid.NewGuid().ToString("N");
            DbFileMapDataSet df = new DbFileMapDataSet(Server.MapPath("../dbf/" + sSubDir + "/"),fName,DbFileMapDataSet.TableType.ACCESS);
            DataSet ds = new Comm().GetList(sql);
            string sPath = "";
            // The script opening the file is written only when Convert reports success, and its
            // path is relative to this page.
            if(df.Convert(ds))
            {
                sPath = "../dbf/" + sSubDir + "/" + fName + ".dbf";
                Response.Write("<script language=javascript>window.open('" + sPath + "')</script>");
            }
            else
            {
                PageCtrl.ShowMessage(this,"导出失败，请联系管理员!");
            }
        }
    }
}
