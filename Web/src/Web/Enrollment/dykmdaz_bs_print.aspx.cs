/*
 * Prints one answer sheet per subject row. It runs the SQL left in Session["dykmmtz_bs"] again
 * and, for each row, fills the title, code and name cells of that row's own sheet. Rows are
 * grouped into template files of 250 sheets, with one print preview per full group and then one
 * for the smaller remainder group.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Admissions5.Component;

namespace Web.Enrollment
{
	public class dykmdaz_bs_print : System.Web.UI.Page
	{
		protected System.Text.StringBuilder ScriptBuffer = new System.Text.StringBuilder();
    protected System.Data.DataTable ResultTable;

		private void Page_Load(object sender, System.EventArgs e)
		{
		 
			ScriptBuffer.Append("  cWeb.Login( '示例通用报表系统','','YOUR_SERIAL','YOUR_LICENSE_KEY');");
      
			int i,j,m,n,e0;
			string strWhere="";
			string dwjz="";
			// Session["dykmmtz_bs"] is set by BindData on the subject list pages; if it is
			// missing, ToString throws.
			strWhere = Session["dykmmtz_bs"].ToString();
			// dwjz is placed in front of the fixed title on every sheet.
			dwjz=new Comm().ExecuteScalar("select zsnd from zs_dwxx");
		
     
			DataTable dt = new Comm().GetList(strWhere).Tables[0];
			if(dt.Rows.Count>0)
			{
				int pageSize=250;
				//打印部分
				m=dt.Rows.Count/pageSize;//取得总页数
				n=dt.Rows.Count%pageSize;//取得最后一页数据条数
        if(m>0)
        {
          for(i=0;i<m*pageSize;i++)
			    {
					  // The literal 250 here and in the other modulo tests must equal pageSize, or
					  // sheet indexes and group boundaries stop lining up.
					  if(i%250==0)//每250条分一页
					  {
				      ScriptBuffer.Append("cWeb.OpenFile('../celltemplate/kmmtz_bs.cll','');");
						  e0=pageSize-1;
					      ScriptBuffer.Append("cWeb.InsertSheet(1,"+e0+");");
					      for(j=1;j<pageSize;j++)//添加页数
						    ScriptBuffer.Append("cWeb.CopySheet("+j+",0);");
					  }
				
					  // j is the sheet within the current group, so row 260 goes to sheet 10 of
					  // the second file.
					  j=i%250;
					
					  ScriptBuffer.Append("cWeb.SetCurSheet("+j+");");

					  ScriptBuffer.Append("cWeb.SetCellString(2,2,"+j+",'"+JsString(dwjz.ToString())+"示例学院招收攻读博士学位入学考试试题(答案专用)'); ");
					  ScriptBuffer.Append("cWeb.SetCellString(3,3,"+j+",'" + JsString(dt.Rows [i ]["kmdm"].ToString()) + "'); ");
					  ScriptBuffer.Append("cWeb.SetCellString(5,3,"+j+",'" +  JsString(dt.Rows [i ]["kmmc"].ToString().Trim()) + "'); ");
					
					  // The last row of a group emits the print settings and preview for that file
					  // before the next OpenFile.
					  if((i+1)%250==0)
					  {
						  ScriptBuffer.Append("cWeb.PrintSetSheetOpt(3);");
						  ScriptBuffer.Append("cWeb.PrintPreview(0,0);");
					  }
				  }	  
        }
        // When the row count is a multiple of 250, n is 0 and no further file is opened; an empty
        // result emits only the login.
        if(n>0)
        {
          ScriptBuffer.Append("cWeb.OpenFile('../celltemplate/kmmtz_bs.cll','');");
          e0=n-1;
          ScriptBuffer.Append("cWeb.InsertSheet(1,"+e0+");");
          for(j=1;j<n;j++)//添加页数
            ScriptBuffer.Append("cWeb.CopySheet("+j+",0);");
          for(i=m*pageSize;i<dt.Rows.Count;i++)
          {
            // m*pageSize is a multiple of 250, so the remainder rows start again at sheet 0.
            j=i%250;
					
            ScriptBuffer.Append("cWeb.SetCurSheet("+j+");");

            ScriptBuffer.Append("cWeb.SetCellString(2,2,"+j+",'"+JsString(dwjz.ToString())+"示例学院招收攻读博士学位入学考试试题(答案专用)'); ");
            ScriptBuffer.Append("cWeb.SetCellString(3,3,"+j+",'" + JsString(dt.Rows [i ]["kmdm"].ToString()) + "'); ");
            ScriptBuffer.Append("cWeb.SetCellString(5,3,"+j+",'" +  JsString(dt.Rows [i ]["kmmc"].ToString().Trim()) + "'); ");
          }
          ScriptBuffer.Append("cWeb.PrintSetSheetOpt(3);");
          ScriptBuffer.Append("cWeb.PrintPreview(0,0);");
        }
			}
			
		}
    
    #region 字符过滤
    public string StringToAlert(string value)
    {
      string tmp = value.Replace("\n","");            
      tmp = tmp.Replace("\r","");
      tmp = tmp.Replace('"',' ');
      tmp = tmp.Replace("'", "");
      return tmp;
    }

    /// <summary>
    /// Same escaping as in the other print page: quotes, backslashes, line breaks, &lt;, &gt; and
    /// &amp; are escaped, so a value cannot end the quoted literal or the script element.
    /// </summary>
    private static string JsString(string value)
    {
      System.Text.StringBuilder sb = new System.Text.StringBuilder(value.Length);
      foreach (char ch in value)
      {
        switch (ch)
        {
          case '\\': sb.Append("\\\\"); break;
          case '\'': sb.Append("\\'"); break;
          case '"': sb.Append("\\\""); break;
          case '\r': sb.Append("\\r"); break;
          case '\n': sb.Append("\\n"); break;
          case '<': sb.Append("\\u003c"); break;
          case '>': sb.Append("\\u003e"); break;
          case '&': sb.Append("\\u0026"); break;
          default:
            if (ch < ' ' || ch == '\u2028' || ch == '\u2029')
              sb.Append("\\u").Append(((int)ch).ToString("x4"));
            else
              sb.Append(ch);
            break;
        }
      }
      return sb.ToString();
    }
    #endregion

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
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion
	}
}
