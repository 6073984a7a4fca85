/*
 * HTTP handler that streams an image stored in a database column, or a placeholder picture. With
 * type=1 it builds a select over the table and column named by tbname and tbcol, checks each name
 * with IsSafeName, and turns the pkcolvalue pairs col:value, separated by |, into parameterised
 * equality conditions. The first column of the first row is written as image/gif. Any other
 * non-empty type, a missing row or an empty value falls through to GetNoPic, and bad parameters
 * produce a plain-text message.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using DAL;
using System.Data.SqlClient;
using System.Data;
using System.IO;
using System.Text.RegularExpressions;

namespace Web.Include
{
    /// <summary>
    /// PictureShow 的摘要说明
    /// </summary>
    public class PictureShow : IHttpHandler
    {

        public void ProcessRequest(HttpContext context)
        {
            HisControl.HisLogin.SetHeaderNoCache();
            context.Response.ContentType = "text/plain";
            string type = context.Request.QueryString["type"];
            string tbName = context.Request.QueryString["tbname"];
            string colName = context.Request.QueryString["tbcol"];
            string PKColValue = context.Request.QueryString["pkcolvalue"];
            // && binds tighter than ||, so the table, column and key checks apply only when type
            // is 1; pkcolvalue must hold a colon after at least one character.
            if (type == null || type.Trim() == "" || type == "1" && (tbName == null || tbName.Trim() == "" || colName == null || colName.Trim() == "" || PKColValue == null || PKColValue.IndexOf(":") <= 0))
            {
                context.Response.Write("输入参数不正确");
                return;
            }
            // Starts empty so the length check after the read can tell whether any image bytes
            // were written.
            byte[] bp = new byte[] { };//给字节变量赋初值
            if (type == "1")
            {
                if (!IsSafeName(tbName) || !IsSafeName(colName))
                {
                    context.Response.Write("输入参数不正确");
                    return;
                }
                string strSql = "select " + colName + " from " + tbName + " where 1=1 ";
                List<SqlParameter> paras = new List<SqlParameter>();
                if (PKColValue.LastIndexOf("|") != PKColValue.Length)//传进来的PKColValue最后一位是不是|,如果不是再添一个
                {
                    PKColValue += "|";
                }
                foreach (string onep in PKColValue.Split('|'))//用|符号切分后循环拼值
                {
                    // An empty piece, such as the one left by the trailing |, ends the loop.
                    if (onep == "") { break; }
                    strSql += " and ";
                    string[] oneparr = onep.Split(':');
                    if (!IsSafeName(oneparr[0]))
                    {
                        context.Response.Write("输入参数不正确");
                        return;
                    }
                    string paraName = "@p" + paras.Count;
                    paras.Add(new SqlParameter(paraName, oneparr[1].Trim('\'')));
                    // Value quotes are stripped and bound as @p0, @p1 and so on; e.g.
                    // "PatID:'123'|VisitNo:2" yields "where 1=1  and PatID=@p0 and VisitNo=@p1"
                    // with values 123 and 2.
                    strSql = strSql + oneparr[0] + "=" + paraName;
                }

                SqlDataReader objSdr = null;
                try
                {
                    objSdr = SqlHelper.ExecuteReader(CBase.strConn, CommandType.Text, strSql, paras.ToArray());
                    if (objSdr.Read())
                    {
                        // A value that is not binary fails this cast and lands in the catch below.
                        bp = (byte[])objSdr[0];
                        context.Response.ContentType = "image/gif";
                        context.Response.BinaryWrite(bp);
                    }
                    objSdr.Close();
                    // Only a non-empty image ends the request here; no row or zero bytes falls
                    // through to the placeholder.
                    if (bp.Length > 0)
                    {
                        return;
                    }
                }
                catch (Exception ex)
                {
                    if (objSdr != null) { objSdr.Close(); }
                    // On failure the exception text goes to the response and no placeholder is
                    // sent.
                    context.Response.Write(ex.ToString());
                    return;
                }
            }
            context.Response.ContentType = "image/gif";
            context.Response.BinaryWrite(GetNoPic(context));
        }
        /// <summary>
        /// 表名、列名只允许字母、数字、下划线等字符
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        private static bool IsSafeName(string name)
        {
            // Accepts only word characters, dots and square brackets, so "dbo.[Photo]" passes
            // while names with spaces, quotes or semicolons fail; null fails too.
            return name != null && Regex.IsMatch(name.Trim(), @"^[\w\.\[\]]+$");
        }
        /// <summary>
        /// 取无照片时的背景图
        /// </summary>
        /// <param name="context"></param>
        /// <returns></returns>
        private byte[] GetNoPic(HttpContext context)
        {
            // Reads the whole placeholder file on every call; the file must exist under
            // ~/image/img.
            FileStream objFileStream = new FileStream(context.Server.MapPath("~/image/img/nopic.gif"), FileMode.Open, FileAccess.Read);
            byte[] bp = new byte[objFileStream.Length];
            objFileStream.Read(bp, 0, Convert.ToInt32(objFileStream.Length));
            objFileStream.Close();
            return bp;

        }
        public bool IsReusable
        {
            get
            {
                // Returning false makes ASP.NET use a fresh handler instance for each request.
                return false;
            }
        }
    }
}
