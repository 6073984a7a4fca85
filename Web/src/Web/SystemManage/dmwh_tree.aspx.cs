/*
 * Builds a navigation tree of code tables from c_standardCode under a single root node, rebuilding
 * it only on the first request. Each enabled level-1 row becomes a folder node. A second query per
 * folder lists the enabled rows whose id starts with that folder's id. Each of those becomes a
 * child linking to dmwh.aspx with its table, two field names and display name. The folder holding
 * the table named in the Table query parameter opens expanded.
 */
using System;
using System.Collections;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Admissions5.Component;
using Admissions5.SystemFramework;
using Microsoft.Web.UI.WebControls;
using System.Data.OleDb;

namespace Web.SystemManage
{
	public class dmwh_tree : System.Web.UI.Page
    {
        protected System.Web.UI.WebControls.Label lbl_Curnodeid;
        protected System.Web.UI.WebControls.Label lbl_Error;
        protected Microsoft.Web.UI.WebControls.TreeView TreeView1;
        protected System.Web.UI.WebControls.Label lblParentID;
        public Hashtable table;

		private void Page_Load(object sender, System.EventArgs e)
		{
            if (!Page.IsPostBack)
                BindTree();
		}

		//数据绑定
        private void BindTree()
        {
            // Only level-1 rows become folders, ordered by sortid. A null Enable counts as enabled
            // through isnull(Enable,'1').
            string strSql = "select * from c_standardCode Where isnull(Enable,'1')='1' and levelid='1' order by sortid";

            //实例化一个Comm对象
            Comm objComm = new Comm();

            //执行数据库操作，获取DataSet
            DataView dv = objComm.GetList(strSql).Tables[0].DefaultView;
            // The tree is emptied first and the root is added only after the loop. A failure
            // inside the try therefore leaves the tree empty.
            TreeView1.Nodes.Clear();
     
            string strTable="";
            string strField1 = "";
            string strField2="";
            bool isexpended = false;
            string sTable = "";

            // Names the table whose folder should open. When the parameter is absent it stays
            // empty.
            if (Request.QueryString["Table"] != null)
                sTable = Request.QueryString["Table"].ToString();

            // Any exception while querying or building shows one generic message instead of the
            // tree.
            try
            {
                //创建一个TreeNode每次执行第一次定义
                Microsoft.Web.UI.WebControls.TreeNode FirstNode = new Microsoft.Web.UI.WebControls.TreeNode();

                //设置TreeNode的ID（文本）和客户端图片地址
                FirstNode.ID = "firstnode";
                FirstNode.ImageUrl = "../images/img-globe.gif";
                FirstNode.Text = "所有标准码";

                //记录当前节点的主键（初始化为空）
                string strId = "";

                //遍历返回记录的集合
                foreach (DataRowView dvRow in dv)
                {
                    //记录树中的节点
                    Microsoft.Web.UI.WebControls.TreeNode stuNode = new Microsoft.Web.UI.WebControls.TreeNode();

                    // The folder node takes its ID from codeTable and its label from codeName. The
                    // row's id is the prefix used to find its children.
                    stuNode.ID = dvRow["codeTable"].ToString();
                    stuNode.Text = dvRow["codeName"].ToString();
                    stuNode.ImageUrl = "../images/folder.png";
                    //获得此表的主键
                    strId = dvRow["id"].ToString();

                    //根据上一节点的主键查询此表里所有子节点
                    string strIDSql = "select * from c_standardCode Where substring(id,1," + strId.Length + ")='" + strId + "' and id<>'" + strId + "' and isnull(Enable,'1')='1' order by sortid";

                    //执行数据库操作，查询当前节点的子节点记录
                    DataView dvID = new Comm().GetList(strIDSql).Tables[0].DefaultView;

                    // Children come from the prefix query above. With parent id 01,
                    // substring(id,1,2)='01' matches 0101 and 0102, and id<>'01' drops the parent
                    // itself. The flag is reset for each folder so that only one holding the
                    // requested table expands.
                    isexpended = false;//设置子节点全部关闭

                    //遍历返回记录的集合
                    foreach (DataRowView dviRow in dvID)
                    {
                        //再实例化一个TreeNode用来装标准码，这个节点用来装当前表树的二级树
                        Microsoft.Web.UI.WebControls.TreeNode stuCNode = new Microsoft.Web.UI.WebControls.TreeNode();

                        stuCNode.ID = dviRow["codeTable"].ToString();
                        stuCNode.Text = dviRow["codeName"].ToString();
                        stuCNode.ImageUrl = "../images/add.gif";
                        stuCNode.Target = "_self";

                        strTable = dviRow["codeTable"].ToString();
                        // The comparison with the Table parameter is exact and case-sensitive.
                        if (strTable == sTable)
                            isexpended = true;

                        strField1 = dviRow["codeField1"].ToString();
                        strField2 = dviRow["codeField2"].ToString();

                        // The child's table, its codeField1 and codeField2 values, and its display
                        // name travel to dmwh.aspx in the query string.
                        stuCNode.NavigateUrl = "dmwh.aspx?Table=" + strTable + "&Field1=" + strField1 + "&Field2=" + strField2 + "&Title=" + stuCNode.Text;

                        //将树显示在第三级的地方
                        stuNode.Nodes.Add(stuCNode);
                    }
                    if (isexpended)
                    {
                        stuNode.Expanded = true;
                    }
                    //将树显示在第二级的地方
                    FirstNode.Nodes.Add(stuNode);
                    //向树形结构添加节点，类似于数据结构里结构树的操作如 list的add()方法
                }
                // The root is always expanded, so every folder is visible on load.
                FirstNode.Expanded = true;//设置展开
                TreeView1.Nodes.Add(FirstNode);
            }
            catch
            { PageCtrl.ShowMessage(this, "错误::请重试！"); }
        }

        override protected void OnInit(EventArgs e)
        {
            //
            // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
            //
            InitializeComponent();
            // InitializeComponent runs first so that Page_Load is attached before the Load event.
            base.OnInit(e);
        }

        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.Load += new System.EventHandler(this.Page_Load);

        }
    }
}
