/*
 * Lets a user choose a SQL Server and a database, test a connection, and store it as the
 * HISSqlConnect appSetting in the web.config beside this page. Server names come from a SQL-DMO
 * network scan (btnRefresh) and database names from querying master with the typed credentials
 * (btn). btnSetConfig builds the connection string from the text boxes and runs a probe query, and
 * only on success rewrites the config. The static Get* helpers fill the caller's array through a
 * ref parameter and rethrow any error; the page handlers catch it and show the message in
 * labMessage.
 */
namespace Web
{
    using AjaxPro;
    using DAL;
    using System;
    using System.Data;
    using System.Data.SqlClient;
    using System.IO;
    using System.Net;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Xml;
    using System.Xml.XPath;

    public class SetWebConfig : Page
    {
        protected Button btn;
        protected Button btnRefresh;
        protected Button btnSetConfig;
        protected DropDownList drpDataBase;
        protected DropDownList drpSqlserver;
        protected HtmlForm form1;
        protected HtmlGenericControl labMessage;
        /// <summary>
        /// Stays null until a refresh fills it through GetServers; it is then bound to
        /// drpSqlserver.
        /// </summary>
        public string[] p_strServerList;
        protected ScriptManager ScriptManager1;
        /// <summary>
        /// Filled from the error query value so the markup can show it.
        /// </summary>
        protected string strError = "";
        protected TextBox txtDataBase;
        protected TextBox txtPwd;
        protected TextBox txtSqlserver;
        protected TextBox txtUserName;

        /// <summary>
        /// On failure the message goes to labMessage and the method returns before binding, so
        /// drpSqlserver keeps its earlier items.
        /// </summary>
        private void BindDrpServer()
        {
            try
            {
                GetServers(ref this.p_strServerList);
            }
            catch (Exception ex)
            {
                this.labMessage.InnerHtml = "加载失败<br />" + ex.Message;
                return;
            }
            this.drpSqlserver.DataSource = this.p_strServerList;
            this.drpSqlserver.DataBind();
        }

        public static void GetHostName()
        {
            string ips = "";
            string hostName = Dns.GetHostName();
            foreach (IPAddress address in Dns.GetHostByName(Dns.GetHostName()).AddressList)
            {
                ips = ips + address.ToString();
            }
        }

        /// <summary>
        /// Sizes the array to the number of servers SQL-DMO finds on the network. SQL-DMO lists are
        /// 1-based, so slot i takes Item(i + 1). A null name leaves its slot null. With no servers
        /// found the array is left as passed in, and the method returns true whenever nothing
        /// throws.
        /// </summary>
        public static bool GetServers(ref string[] p_strServerList)
        {
            SQLDMO.Application app;
            try
            {
                string ips = "";
                string hostName = Dns.GetHostName();
                foreach (IPAddress address in Dns.GetHostByName(Dns.GetHostName()).AddressList)
                {
                    ips = ips + address.ToString();
                }
                app = new SQLDMO.ApplicationClass();
                SQLDMO.NameList databases = app.ListAvailableSQLServers();
                app.UseCurrentUserServerGroups.ToString();
                if (databases.Count > 0)
                {
                    p_strServerList = new string[databases.Count];
                    for (int i = 0; i < databases.Count; i++)
                    {
                        string sqlserver = databases.Item(i + 1);
                        if (sqlserver != null)
                        {
                            p_strServerList[i] = sqlserver;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                throw e;
            }
            return true;
        }

        /// <summary>
        /// Opens master with the given server and credentials and lists database names in ascending
        /// order. The array is sized exactly to the row count, so no databases gives a zero-length
        /// array.
        /// </summary>
        public static bool GetDataBases(ref string[] p_strDataBaseList, string p_strServer, string p_strUser, string p_strPWD)
        {
            try
            {
                string strConn = "Data Source=" + p_strServer + ";Initial Catalog=master;Persist Security Info=True;User ID=" + p_strUser + ";Password=" + p_strPWD + ";Max Pool Size = 512";
                int j = 0;
                DataSet dsDataBaseList = SqlHelper.ExecuteDataset(strConn, CommandType.Text, "SELECT Name FROM Master..SysDatabases ORDER BY Name asc");
                p_strDataBaseList = new string[dsDataBaseList.Tables[0].Rows.Count];
                foreach (DataRow myRow in dsDataBaseList.Tables[0].Rows)
                {
                    p_strDataBaseList[j] = myRow[0].ToString();
                    j++;
                }
                return true;
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Connects through SQL-DMO and walks the 1-based database list until a name equals
        /// p_strDataBase exactly, using case-sensitive comparison. It then fills the array with
        /// that database's procedure names. The loop breaks only after filling, so a missing
        /// database, or one with no procedures, leaves the array as passed in.
        /// </summary>
        public static bool GetProcedures(ref string[] p_strProcedureList, string p_strServer, string p_strUser, string p_strPWD, string p_strDataBase)
        {
            try
            {
                SQLDMO.SQLServer mySqlServer = new SQLDMO.SQLServerClass();
                mySqlServer.Connect(p_strServer, p_strUser, p_strPWD);
                for (int i = 0; i < mySqlServer.Databases.Count; i++)
                {
                    if (mySqlServer.Databases.Item(i + 1, "dbo").Name == p_strDataBase)
                    {
                        SQLDMO._Database database = mySqlServer.Databases.Item(i + 1, "dbo");
                        if (database.StoredProcedures.Count > 0)
                        {
                            p_strProcedureList = new string[database.StoredProcedures.Count];
                            for (int j = 0; j < database.StoredProcedures.Count; j++)
                            {
                                p_strProcedureList[j] = database.StoredProcedures.Item(j + 1, "dbo").Name;
                            }
                            break;
                        }
                    }
                }
                return true;
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Follows the same search as GetProcedures but collects table names.
        /// </summary>
        public static bool GetTables(ref string[] p_strTableList, string p_strServer, string p_strUser, string p_strPWD, string p_strDataBase)
        {
            try
            {
                SQLDMO.SQLServer mySqlServer = new SQLDMO.SQLServerClass();
                mySqlServer.Connect(p_strServer, p_strUser, p_strPWD);
                for (int i = 0; i < mySqlServer.Databases.Count; i++)
                {
                    if (mySqlServer.Databases.Item(i + 1, "dbo").Name == p_strDataBase)
                    {
                        SQLDMO._Database database = mySqlServer.Databases.Item(i + 1, "dbo");
                        if (database.Tables.Count > 0)
                        {
                            p_strTableList = new string[database.Tables.Count];
                            for (int j = 0; j < database.Tables.Count; j++)
                            {
                                p_strTableList[j] = database.Tables.Item(j + 1, "dbo").Name;
                            }
                            break;
                        }
                    }
                }
                return true;
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Follows the same search as GetProcedures but collects view names.
        /// </summary>
        public static bool GetViews(ref string[] p_strViewList, string p_strServer, string p_strUser, string p_strPWD, string p_strDataBase)
        {
            try
            {
                SQLDMO.SQLServer mySqlServer = new SQLDMO.SQLServerClass();
                mySqlServer.Connect(p_strServer, p_strUser, p_strPWD);
                for (int i = 0; i < mySqlServer.Databases.Count; i++)
                {
                    if (mySqlServer.Databases.Item(i + 1, "dbo").Name == p_strDataBase)
                    {
                        SQLDMO._Database database = mySqlServer.Databases.Item(i + 1, "dbo");
                        if (database.Views.Count > 0)
                        {
                            p_strViewList = new string[database.Views.Count];
                            for (int j = 0; j < database.Views.Count; j++)
                            {
                                p_strViewList[j] = database.Views.Item(j + 1, "dbo").Name;
                            }
                            break;
                        }
                    }
                }
                return true;
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Only the error query value is read here. Both dropdowns stay empty until a button is
        /// pressed.
        /// </summary>
        private void Page_Load(object sender, EventArgs e)
        {
            if (base.Request.QueryString["error"] != null)
            {
                this.strError = base.Request.QueryString["error"].Trim();
            }
        }

        protected void btnRefresh_Click(object sender, EventArgs e)
        {
            this.BindDrpServer();
        }

        /// <summary>
        /// Uses the server typed into txtSqlserver, not the dropdown selection. Despite its name,
        /// p_strViewList receives database names for drpDataBase. The user name and password are
        /// not trimmed.
        /// </summary>
        protected void btn_Click(object sender, EventArgs e)
        {
            string[] p_strViewList = null;
            string strServer = this.txtSqlserver.Text.Trim();
            string strUser = this.txtUserName.Text;
            string strPWD = this.txtPwd.Text;
            try
            {
                GetDataBases(ref p_strViewList, strServer, strUser, strPWD);
                this.drpDataBase.DataSource = p_strViewList;
                this.drpDataBase.DataBind();
            }
            catch (Exception ex)
            {
                this.labMessage.InnerHtml = "加载失败<br />" + ex.Message;
            }
        }

        /// <summary>
        /// The database name comes from txtDataBase, not drpDataBase, and an empty name only
        /// produces a message.
        /// </summary>
        protected void btn_SetConfig(object sender, EventArgs e)
        {
            string strConfigName = "HISSqlConnect";
            string strSouce = this.txtSqlserver.Text.Trim();
            string strDatabase = this.txtDataBase.Text.Trim();
            string strUser = this.txtUserName.Text;
            string strPwd = this.txtPwd.Text;
            if (strDatabase.Length <= 0)
            {
                this.labMessage.InnerHtml = "数据库不能为空";
            }
            else
            {
                // Server SRV and database HIS give "Data Source=SRV;Initial Catalog=HIS;Persist
                // Security Info=True;User ID=...;Password=...;Max Pool Size = 512".
                string strvalue = "Data Source=" + strSouce + ";Initial Catalog=" + strDatabase + ";Persist Security Info=True;User ID=" + strUser + ";Password=" + strPwd + ";Max Pool Size = 512";
                try
                {
                    // A probe query. A bad login, an unknown database or a missing G_B_Hospital
                    // table all land in the catch, which returns before web.config is touched.
                    SqlHelper.ExecuteNonQuery(strvalue, CommandType.Text, "select 1 from G_B_Hospital");
                }
                catch (Exception ex)
                {
                    this.labMessage.InnerHtml = "数据库访问出错<br />" + ex.Message;
                    return;
                }
                this.SetConfig(strConfigName, strvalue);
            }
        }

        /// <summary>
        /// Edits the web.config in this page's own directory, found by mapping
        /// TemplateSourceDirectory.
        /// </summary>
        private void SetConfig(string name, string values)
        {
            string Path = base.MapPath(this.TemplateSourceDirectory) + @"\web.config";
            string sFileConfig = Path;
            try
            {
                // Clears ReadOnly so Save can write the file. Setting Normal also removes any
                // other attributes the file had.
                if (File.GetAttributes(sFileConfig).ToString().IndexOf("ReadOnly") != -1)
                {
                    File.SetAttributes(sFileConfig, FileAttributes.Normal);
                }
                XmlDocument xdoc = new XmlDocument();
                xdoc.Load(sFileConfig);
                // Only direct children of the root named appSettings, compared case-insensitively,
                // are searched.
                XmlNodeList list = xdoc.DocumentElement.ChildNodes;
                foreach (XmlNode elem in list)
                {
                    if (elem.Name.ToLower() == "appsettings")
                    {
                        XmlNodeList nodes = elem.ChildNodes;
                        if (nodes.Count > 0)
                        {
                            foreach (XmlNode node in nodes)
                            {
                                // Every entry whose trimmed key equals name is updated. A matching
                                // entry without a value attribute throws, and the catch below
                                // reports it. If no entry matches, the file is saved unchanged and
                                // success is still reported.
                                if ((node != null) && (node.Attributes != null) && (node.Attributes["key"] != null) && (node.Attributes["key"].InnerXml.Trim() == name))
                                {
                                    node.Attributes["value"].Value = values;
                                }
                            }
                        }
                    }
                }
                xdoc.Save(sFileConfig);
                // On success the browser asks whether to close the window.
                base.Response.Write("<script>");
                base.Response.Write("        if (confirm('设置成功,是否关闭窗口')) window.close();");
                base.Response.Write("</script>");
            }
            catch (Exception ex)
            {
                this.labMessage.InnerHtml = "保存设置失败<br />" + ex.Message;
            }
        }
    }
}
