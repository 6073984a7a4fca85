/*
 * Imports one record from an uploaded XML file into QYXX_ZJ. The click handler checks that a file
 * was chosen and that its last extension is exactly xml. DumpDataByFile then saves, parses and
 * stores the file, returning an empty string on success or an error message otherwise, and the
 * handler shows the result in a script alert before reloading the page. The file's zch value must
 * match a QYXQ_ZJ record, and it decides whether an existing QYXX_ZJ row is updated or a new one
 * inserted.
 */
namespace Web.WebForm
{
    using Com.Nornelia.Model;
    using Com.Nornelia.SQLHelperDAL;
    using System;
    using System.IO;
    using System.Web;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Xml;

    public class DumpData : System.Web.UI.Page
    {
        protected Literal LScript;
        protected Label lblErr;
        protected Button btnDump;

        /// <summary>
        /// The onclick returns checkIsNull's result, so a false return cancels the postback before
        /// btnDump_Click runs.
        /// </summary>
        private void Page_Load(object sender, System.EventArgs e)
        {
            // 在此处放置用户代码以初始化页面
            this.btnDump.Attributes.Add("onclick", "javascript:return checkIsNull();");
        }

        #region Web 窗体设计器生成的代码

        protected override void OnInit(EventArgs e)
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
            this.btnDump.Click += new System.EventHandler(this.btnDump_Click);
            this.Load += new System.EventHandler(this.Page_Load);
        }

        #endregion

        private void btnDump_Click(object sender, System.EventArgs e)
        {
            HttpFileCollection hfc = Request.Files;
            // The request must carry at least one file, since hfc[0] is read.
            string filename = Path.GetFileName(hfc[0].FileName);
            if (filename.Trim().Length > 0)
            {
                // Case-sensitive test on the text after the last dot: a.xml passes, while a.XML
                // and a.txt are rejected.
                if (filename.Split('.')[filename.Split('.').Length - 1] != "xml")
                    Response.Write("<script language=javascript>alert('请选择xml文件进行数据导入。');window.location.href='DumpData.aspx';</script>");
                else
                {
                    string errmsg = "";
                    errmsg= DumpDataByFile(hfc[0]);
                    // An empty message means success; in the failure alert, single quotes become
                    // double quotes so the message cannot end the JavaScript string.
                    if(errmsg=="")
                        Response.Write("<script language=javascript>alert('数据导入成功。');window.location.href='DumpData.aspx';</script>");
                    else
                        Response.Write("<script language=javascript>alert('数据导入失败。"+errmsg.Replace("'","\"")+"');window.location.href='DumpData.aspx';</script>");

                }
            }
            else
                Response.Write("<script language=javascript>alert('请选择要导入的数据文件。');window.location.href='DumpData.aspx';</script>");
        }

        private string DumpDataByFile(HttpPostedFile cfile)
        {
            string err_msg = "";
            string[] userinfo = Request.UserHostAddress.Split('.', ':');
            string filename = Server.MapPath("Export/Dumping") + userinfo[userinfo.Length - 1] + ".xml";
            cfile.SaveAs(filename);     

            XmlDocument xmldoc = new XmlDocument();
            // With a null resolver, external references in the file are not fetched while it
            // loads.
            xmldoc.XmlResolver = null;
            try
            {
                xmldoc.Load(filename);
                
            }
            catch (Exception err)
            {
                err_msg = "xml文件格式错误，" + err.Message;
                return err_msg;
            }
            string zch = "";
            XmlNode dataNode = xmldoc.SelectSingleNode("data");
            if (dataNode == null)
            {
                err_msg = "xml文件格式错误，没有发现data节点。";
                return err_msg;
            }
            XmlNodeList xnl = dataNode.ChildNodes;
            // Each child of data is cast to XmlElement, so only element children may appear there;
            // the first zch wins and must hold a value child.
            foreach (XmlNode xnf in xnl)
            {
                XmlElement xe = (XmlElement)xnf;
                if (xe.LocalName.ToLower() == "zch")
                {
                    XmlNode xn = xe.SelectSingleNode("value");
                    zch = xn.InnerText;
                    break;
                }
            }
            if (zch == "")
            {
                err_msg = "没有发现企业的机构代码，请确认xml文件的数据内容。";
                return err_msg;
            }
            // The zch value must exist in QYXQ_ZJ, whose MSG_ID becomes GS_ID when a new row is
            // inserted.
            QYXQ_ZJ qxz = new QYXQ_ZJ();
            QYXQ_ZJInfo qxzInfo = qxz.GetQYXQ_ZJInfoByYYZZZCH_ZJ(zch);
            if (qxzInfo == null)
            {
                err_msg = "没有在QYXQ_ZJ中发现企业的信息，请确认xml文件的数据内容。";
                return err_msg;
            }
            bool bupdate = false;
            QYXX_ZJ qxx = new QYXX_ZJ();
            // An existing row is overwritten field by field, so elements missing from the file
            // keep their stored values on update.
            QYXX_ZJInfo qxxInfo = qxx.GetQYXX_ZJInfoByYYZZZCH(zch);
            if(qxxInfo==null)
                qxxInfo = new QYXX_ZJInfo();
            else
                bupdate=true;

            // Names match case-insensitively and unknown names are ignored; if a name repeats, the
            // last value is kept.
            foreach(XmlNode xnf in xnl)
            {
                XmlElement xe = (XmlElement)xnf;
                switch (xe.LocalName.ToLower())
                {
                    case "jgdm":
                        qxxInfo.ZZJGDM_ZJ = xe.SelectSingleNode("value").InnerText;
                        break;
                     case "jgmc":
                        qxxInfo.QYMC_ZJ = xe.SelectSingleNode("value").InnerText;
                        break;
                     case "jjhy":
                        qxxInfo.QYLXBM_ZJ = xe.SelectSingleNode("value").InnerText;
                        break;
                    case "zcrq":
                        // An empty date leaves FMRQ_ZJ unchanged; an unparsable one returns before
                        // anything is saved, though the uploaded file stays on disk.
                        if (xe.SelectSingleNode("value").InnerText != "")
                        {
                            DateTime fmrq;
                            if (!DateTime.TryParse(xe.SelectSingleNode("value").InnerText, out fmrq))
                            {
                                err_msg = "注册日期格式错误，请确认xml文件的数据内容。";
                                return err_msg;
                            }
                            qxxInfo.FMRQ_ZJ = fmrq;
                        }
                        break;
                    case "dhhm":
                        qxxInfo.DH_ZJ = xe.SelectSingleNode("value").InnerText;
                        break;
                     case "yzbm":
                        qxxInfo.YZBM_ZJ = xe.SelectSingleNode("value").InnerText ;
                        break;
                    case "zch":
                        qxxInfo.YYZZZCH = xe.SelectSingleNode("value").InnerText ;
                        break;
                     case "jglx":
                        qxxInfo.JGLXBM_ZJ = xe.SelectSingleNode("value").InnerText ;
                        break;
                     case "pzjgmc":
                        qxxInfo.PZJGMC_ZJ = xe.SelectSingleNode("value").InnerText ;
                        break;
                     case "pzjgdm":
                        qxxInfo.PZJGDM_ZJ = xe.SelectSingleNode("value").InnerText ;
                        break;
                }
            }
            // MSG_OP is 2 for an update and 1 for an insert; both mark the row NEW with the
            // current time.
            if (bupdate)
            {
                qxxInfo.MSG_DATE = DateTime.Now;
                qxxInfo.MSG_STATUS = "NEW";
                qxxInfo.MSG_OP = 2;
            }
            else
            {
                qxxInfo.GS_ID = qxzInfo.MSG_ID;
                qxxInfo.QY_STATUS = "";
                qxxInfo.MSG_DATE = DateTime.Now;
                qxxInfo.MSG_STATUS = "NEW";
                qxxInfo.MSG_OP = 1;
            }
            // A database exception becomes the returned message, so the caller reports a failed
            // import instead of the request erroring.
            try
            {
                if (bupdate)
                    qxx.UpdateQYXX_ZJByMSG_ID(qxxInfo);
                else
                    qxx.InsertQYXX_ZJ(qxxInfo);
            }
            catch (Exception eri)
            {
                err_msg = eri.Message;
            }
            return err_msg;
        }
    }
}
