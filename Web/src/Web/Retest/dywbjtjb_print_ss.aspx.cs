/*
 * Builds, during page load, a block of client-side script calls on an object named cWeb that fills
 * one template sheet per candidate and then previews the sheets for printing. Page_Load takes the
 * year from session and runs one union query that returns one row per candidate, with lookup
 * names, four scores and their sum. It then runs a second query whose first row supplies the unit
 * name and the photo file prefix. Rows are written in batches of 250: each batch opens the
 * template, grows it to one sheet per row, fills the cells and adds the photo when the file
 * exists, then ends with print options and a preview. StringToAlert cleans the free-text field
 * before it is encoded.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Text;
using Admissions5.Component;

namespace Web.Retest
{
	/// <summary>
	///单位下预报名未完成考生通知单打印处理页面
	/// </summary>
	public class dywbjtjb_print_ss : System.Web.UI.Page
	{
		/// <summary>
		/// Collects every generated script statement in order; a new page instance per request
		/// means each request starts from an empty builder.
		/// </summary>
		protected StringBuilder ScriptBuilder=new StringBuilder();
		//页面加载处理过程
		private void Page_Load(object sender, System.EventArgs e)
		{
			//取得所有单位下的预报名未完成考生数据
			string sql="";
			// Single quotes are doubled because the year is pasted inside SQL string literals
			// below; a missing session value makes ToString throw before any query runs.
			string znd=Session["zsnd"].ToString().Replace("'","''");//年度
			//插入中间页
			ScriptBuilder.Append("  cWeb.Login( '东软通用报表系统','','YOUR_CELL_USER_ID','YOUR_CELL_SERIAL_NUMBER');");
			// zf adds the four scores, counting a null or negative score as 0; for example zzll
			// 65, wgy null, ywk1 -1 and ywk2 80 give 65+0+0+80 = 145.
			sql+="select *,case when isnull(zzll,0)<0 then 0 else isnull(zzll,0) end+";
			sql+="case when isnull(wgy,0)<0 then 0 else isnull(wgy,0) end";
			sql+="+case when isnull(ywk1,0)<0 then 0 else isnull(ywk1,0) end";
			sql+="+case when isnull(ywk2,0)<0 then 0 else isnull(ywk2,0) end  zf";
			// The derived table has two branches that differ only in px and in the postal-code
			// test, so that px can put one group of units ahead of the other when sorting.
			sql+=" from  ( select a.xm,case when a.xbm='1' then '男' else '女'end xb,";
			sql+="mz=(select mz from dm_mz where mzm=a.mzm),a.bmh,a.ksbh,a.zjhm,";
			sql+="ksfs=(select ksfs from dm_ksfs where ksfsm=a.ksfsm),a.lxdh,";
			sql+="zzmm=(select zzmm from dm_zzmm where zzmmm=a.zzmmm),";
			sql+="bkzy=(select mc from py_zy where zydm=a.bkzydm),";
			sql+="zhxl=(select xl from dm_zhxl where xlm=a.xlm),a.bydwmc,";
			sql+="a.byzymc,a.daszdw,a.daszdwdz,a.daszdwyzbm,";
			sql+="zhxw=(select xw from dm_zhxw where xwm=a.xwm),";
			// Subject names are looked up for the session year, while the scores below match on
			// the candidate row's own nd.
			sql+="a.jlcf,wgymc=(select kskmmc from v_ss_kskm where kskmdm=a.wgym and nd='"+znd+"'),";
			sql+="ywk1mc=(select kskmmc from v_ss_kskm where kskmdm=a.ywk1m and nd='"+znd+"'),";
			sql+="ywk2mc=(select kskmmc from v_ss_kskm where kskmdm=a.ywk2m and nd='"+znd+"'),";
			sql+="zzll=(select cj from zs_ss_cscj where nd=a.nd and ksbh=a.ksbh and dydm='1'),";
			sql+="wgy=(select cj from zs_ss_cscj where nd=a.nd and ksbh=a.ksbh and dydm='2'),";
			sql+="ywk1=(select cj from zs_ss_cscj where nd=a.nd and ksbh=a.ksbh and dydm='3'),";
			// The fourth score is read from a row whose dydm is either 4 or 5.
			sql+="ywk2=(select cj from zs_ss_cscj where nd=a.nd and ksbh=a.ksbh and (dydm='4' or dydm='5')),";
			sql+="b.tjdwdm,tjdw=(select dwmc from zs_yzdw where dwdm=b.tjdwdm),'1' px from zs_sbm a  left join zs_ss_tjxxb b on a.ksbh=b.ksbh";
			// Although b and c are left joined, the where tests on b.bz and c.yzbm drop any
			// candidate with no matching b or c row, so only candidates with both are printed.
			sql+=" left join zs_yzdw_txdz c on b.tjdwdm=c.dwdm where a.nd='"+znd+"' and (b.bz='2' or b.bz='3') and left(c.yzbm,4) in('2100','2111','2115','2118')";
			sql+=" and b.ksbh in(select ksbh from zs_ss_wxdcdybj";
			sql+=" where isnull(tjbdybj,'0')='0')";
			// UNION removes identical rows; a row from one branch never merges with one from the
			// other because px differs.
			sql+=" union ";
			sql+=" select a.xm,case when a.xbm='1' then '男' else '女'end xb,";
			sql+="mz=(select mz from dm_mz where mzm=a.mzm),a.bmh,a.ksbh,a.zjhm,";
			sql+="ksfs=(select ksfs from dm_ksfs where ksfsm=a.ksfsm),a.lxdh,";
			sql+="zzmm=(select zzmm from dm_zzmm where zzmmm=a.zzmmm),";
			sql+="bkzy=(select mc from py_zy where zydm=a.bkzydm),";
			sql+="zhxl=(select xl from dm_zhxl where xlm=a.xlm),a.bydwmc,";
			sql+="a.byzymc,a.daszdw,a.daszdwdz,a.daszdwyzbm,";
			sql+="zhxw=(select xw from dm_zhxw where xwm=a.xwm),";
			sql+="a.jlcf,wgymc=(select kskmmc from v_ss_kskm where kskmdm=a.wgym and nd='"+znd+"'),";
			sql+="ywk1mc=(select kskmmc from v_ss_kskm where kskmdm=a.ywk1m and nd='"+znd+"'),";
			sql+="ywk2mc=(select kskmmc from v_ss_kskm where kskmdm=a.ywk2m and nd='"+znd+"'),";
			sql+="zzll=(select cj from zs_ss_cscj where nd=a.nd and ksbh=a.ksbh and dydm='1'),";
			sql+="wgy=(select cj from zs_ss_cscj where nd=a.nd and ksbh=a.ksbh and dydm='2'),";
			sql+="ywk1=(select cj from zs_ss_cscj where nd=a.nd and ksbh=a.ksbh and dydm='3'),";
			sql+="ywk2=(select cj from zs_ss_cscj where nd=a.nd and ksbh=a.ksbh and (dydm='4' or dydm='5')),";
			sql+="b.tjdwdm,tjdw=(select dwmc from zs_yzdw where dwdm=b.tjdwdm),'2' px from zs_sbm a  left join zs_ss_tjxxb b on a.ksbh=b.ksbh";
			sql+=" left join zs_yzdw_txdz c on b.tjdwdm=c.dwdm where a.nd='"+znd+"'";
			// A null yzbm passes neither the IN test above nor this NOT IN test, so such units
			// appear in neither branch.
			sql+=" and (b.bz='2' or b.bz='3') and left(c.yzbm,4) not in('2100','2111','2115','2118')";
			// Sorting by px, then unit code, then ksbh keeps each unit's candidates on consecutive
			// sheets, with the px '1' units first.
			sql+=" and b.ksbh in(select ksbh from zs_ss_wxdcdybj where isnull(tjbdybj,'0')='0')) c order by px,c.tjdwdm,c.ksbh";

			// GetList returns a DataSet, and only its first table is read.
			Comm comm=new Comm();
			DataTable dt=comm.GetList(sql).Tables[0];
			//取得单位名称与年度(单位名称统一不重复处理时前加年度)
			string sql1="select dwdm,dwmc,dwdm+'_'+right(zsnd,2)+'_' nd from zs_dwxx";
			// Only the first row of this table is used below, so when dt has rows and zs_dwxx is
			// empty, Rows[0] throws.
			DataTable dt1=comm.GetList(sql1).Tables[0];
			// With no rows, the script holds only the login call and nothing is opened or
			// previewed.
			if (dt.Rows.Count>0)
			{
				//如采集到数据条数 取得采集成功的数据条数和文件个数
				int k=dt.Rows.Count/250;
				int l=dt.Rows.Count%250;
				int i;
				int j;
				int n;
				int m;
				
				//如采集到数据文件个数>0
				if(k>0)
				{
					//将取得的数据插入打印中间页面循环处理
					//数据条数/每个文件的预设 k
					//需循环文件个数
					for(i=0;i<k*250;i++)
					{
						// Each full batch starts by reopening the template and inserting 249
						// sheets after sheet 0, then calls CopySheet(j,0) once for each j from 1
						// to 249.
						if(i%250==0)
						{
							ScriptBuilder.Append("cWeb.OpenFile('../celltemplate/tjwxb.cll','');");
							n=250-1;
							ScriptBuilder.Append("cWeb.InsertSheet(1,"+n+");");
							for(j=1;j<250;j++)
								ScriptBuilder.Append("cWeb.CopySheet("+j+",0);");
						}
						// m is the row's position inside its batch; for example row index 251 goes
						// to sheet 1 of the second batch.
						m=i%250;
						ScriptBuilder.Append("cWeb.SetCurSheet("+m+");");
						//填充打印内容预设每条记录对应的打印项【本模版中考生号的打印项位置为3：4】
						//页面内容
						ScriptBuilder.Append("cWeb.SetCellString(3,3,"+m+",'"+HttpUtility.JavaScriptStringEncode(dt.Rows[i]["xm"].ToString().Trim())+"'); ");
						ScriptBuilder.Append("cWeb.SetCellString(5,3,"+m+",'"+HttpUtility.JavaScriptStringEncode(dt.Rows[i]["xb"].ToString().Trim())+"'); ");
						ScriptBuilder.Append("cWeb.SetCellString(7,3,"+m+",'"+HttpUtility.JavaScriptStringEncode(dt.Rows[i]["mz"].ToString().Trim())+"'); ");
						ScriptBuilder.Append("cWeb.SetCellString(3,4,"+m+",'"+HttpUtility.JavaScriptStringEncode(dt.Rows[i]["bmh"].ToString().Trim())+"'); ");
						ScriptBuilder.Append("cWeb.SetCellString(6,4,"+m+",'"+HttpUtility.JavaScriptStringEncode(dt.Rows[i]["ksbh"].ToString().Trim())+"'); ");
						ScriptBuilder.Append("cWeb.SetCellString(3,5,"+m+",'"+HttpUtility.JavaScriptStringEncode(dt.Rows[i]["zjhm"].ToString().Trim())+"'); ");
						ScriptBuilder.Append("cWeb.SetCellString(7,5,"+m+",'"+HttpUtility.JavaScriptStringEncode(dt.Rows[i]["ksfs"].ToString().Trim())+"'); ");
						ScriptBuilder.Append("cWeb.SetCellString(3,6,"+m+",'"+HttpUtility.JavaScriptStringEncode(dt.Rows[i]["lxdh"].ToString().Trim())+"'); ");
						ScriptBuilder.Append("cWeb.SetCellString(7,6,"+m+",'"+HttpUtility.JavaScriptStringEncode(dt.Rows[i]["zzmm"].ToString().Trim())+"'); ");
						ScriptBuilder.Append("cWeb.SetCellString(5,1,"+m+",'"+HttpUtility.JavaScriptStringEncode(dt.Rows[i]["tjdwdm"].ToString().Trim())+"'); ");
						ScriptBuilder.Append("cWeb.SetCellString(7,1,"+m+",'"+HttpUtility.JavaScriptStringEncode(dt.Rows[i]["tjdw"].ToString().Trim())+"'); ");
						// The unit name comes from the first row of the second query, so every
						// sheet gets the same name.
						ScriptBuilder.Append("cWeb.SetCellString(3,7,"+m+",'"+HttpUtility.JavaScriptStringEncode(dt1.Rows[0]["dwmc"].ToString().Trim())+"'); ");
						ScriptBuilder.Append("cWeb.SetCellString(7,7,"+m+",'"+HttpUtility.JavaScriptStringEncode(dt.Rows[i]["bkzy"].ToString().Trim())+"'); ");
						ScriptBuilder.Append("cWeb.SetCellString(3,8,"+m+",'"+HttpUtility.JavaScriptStringEncode(dt.Rows[i]["daszdw"].ToString().Trim())+"'); ");
						ScriptBuilder.Append("cWeb.SetCellString(3,9,"+m+",'"+HttpUtility.JavaScriptStringEncode(dt.Rows[i]["daszdwdz"].ToString().Trim())+"'); ");
						ScriptBuilder.Append("cWeb.SetCellString(8,9,"+m+",'"+HttpUtility.JavaScriptStringEncode(dt.Rows[i]["daszdwyzbm"].ToString().Trim())+"'); ");
						ScriptBuilder.Append("cWeb.SetCellString(3,10,"+m+",'"+HttpUtility.JavaScriptStringEncode(dt.Rows[i]["bydwmc"].ToString().Trim())+"'); ");
						ScriptBuilder.Append("cWeb.SetCellString(3,11,"+m+",'"+HttpUtility.JavaScriptStringEncode(dt.Rows[i]["byzymc"].ToString().Trim())+"'); ");
						ScriptBuilder.Append("cWeb.SetCellString(8,10,"+m+",'"+HttpUtility.JavaScriptStringEncode(dt.Rows[i]["zhxl"].ToString().Trim())+"'); ");
						ScriptBuilder.Append("cWeb.SetCellString(8,11,"+m+",'"+HttpUtility.JavaScriptStringEncode(dt.Rows[i]["zhxw"].ToString().Trim())+"'); ");
						// jlcf passes through StringToAlert before encoding and is not trimmed,
						// unlike the other fields.
						ScriptBuilder.Append("cWeb.SetCellString(3,12,"+m+",'"+HttpUtility.JavaScriptStringEncode(StringToAlert(dt.Rows[i]["jlcf"].ToString()).ToString())+"'); ");
						ScriptBuilder.Append("cWeb.SetCellString(4,19,"+m+",'"+HttpUtility.JavaScriptStringEncode(dt.Rows[i]["wgymc"].ToString().Trim())+"'); ");
						ScriptBuilder.Append("cWeb.SetCellString(5,19,"+m+",'"+HttpUtility.JavaScriptStringEncode(dt.Rows[i]["ywk1mc"].ToString().Trim())+"'); ");
						ScriptBuilder.Append("cWeb.SetCellString(7,19,"+m+",'"+HttpUtility.JavaScriptStringEncode(dt.Rows[i]["ywk2mc"].ToString().Trim())+"'); ");
						ScriptBuilder.Append("cWeb.SetCellString(3,20,"+m+",'"+HttpUtility.JavaScriptStringEncode(dt.Rows[i]["zzll"].ToString().Trim())+"'); ");
						ScriptBuilder.Append("cWeb.SetCellString(4,20,"+m+",'"+HttpUtility.JavaScriptStringEncode(dt.Rows[i]["wgy"].ToString().Trim())+"'); ");
						ScriptBuilder.Append("cWeb.SetCellString(5,20,"+m+",'"+HttpUtility.JavaScriptStringEncode(dt.Rows[i]["ywk1"].ToString().Trim())+"'); ");
						ScriptBuilder.Append("cWeb.SetCellString(7,20,"+m+",'"+HttpUtility.JavaScriptStringEncode(dt.Rows[i]["ywk2"].ToString().Trim())+"'); ");
						ScriptBuilder.Append("cWeb.SetCellString(3,21,"+m+",'"+HttpUtility.JavaScriptStringEncode(dt.Rows[i]["zf"].ToString().Trim())+"'); ");
						//照片处理
						if(System.IO.File.Exists(Server.MapPath("../photo/"+dt1.Rows[0]["nd"].ToString().Trim()+ dt.Rows[i]["bmh"].ToString()+ ".jpg")))
						{
							// The photo variable in the client script is reassigned for each row,
							// and the call is emitted only when the file was found.
							ScriptBuilder.Append("photo=cWeb.AddImage('../Photo/"+dt1.Rows[0]["nd"].ToString().Trim()+dt.Rows[i]["bmh"].ToString()+".jpg');");
							ScriptBuilder.Append("cWeb.SetCellImage(8,3,"+m+",photo,1,1,1); ");
						}

						// Because the loop runs to exactly k*250, every full batch reaches its
						// 250th row here and gets its own print settings and preview.
						if((i+1)%250==0)
						{
							////设置sheet打印模式为3
							ScriptBuilder.Append("cWeb.PrintSetSheetOpt(" + 3 + ");");
							//打印预览
							ScriptBuilder.Append("cWeb.PrintPreview(0,0);");
						}
					}

				}
				// The remainder batch is built the same way but with l sheets; when l is 1, no
				// sheets are inserted and the copy loop does not run.
				if(l>0)
				{
					
					// The template is reopened, so the remainder sheets do not build on the last
					// full batch.
					ScriptBuilder.Append("cWeb.OpenFile('../celltemplate/tjwxb.cll','');");
					n=l-1;
					ScriptBuilder.Append("cWeb.InsertSheet(1,"+n+");");
					for(j=1;j<l;j++)
						ScriptBuilder.Append("cWeb.CopySheet("+j+",0);");
					//将取得的数据插入打印中间页面循环处理
					for(i=k*250;i<dt.Rows.Count;i++)
					{
						// Since i starts at k*250, m runs from 0 to l-1 and matches the sheets
						// just created.
						m=i%250;
						ScriptBuilder.Append("cWeb.SetCurSheet("+m+");");
						//填充打印内容预设每条记录对应的打印项【本模版中考生号的打印项位置为3：4】
						//页面内容
						ScriptBuilder.Append("cWeb.SetCellString(3,3,"+m+",'"+HttpUtility.JavaScriptStringEncode(dt.Rows[i]["xm"].ToString().Trim())+"'); ");
						ScriptBuilder.Append("cWeb.SetCellString(5,3,"+m+",'"+HttpUtility.JavaScriptStringEncode(dt.Rows[i]["xb"].ToString().Trim())+"'); ");
						ScriptBuilder.Append("cWeb.SetCellString(7,3,"+m+",'"+HttpUtility.JavaScriptStringEncode(dt.Rows[i]["mz"].ToString().Trim())+"'); ");
						ScriptBuilder.Append("cWeb.SetCellString(3,4,"+m+",'"+HttpUtility.JavaScriptStringEncode(dt.Rows[i]["bmh"].ToString().Trim())+"'); ");
						ScriptBuilder.Append("cWeb.SetCellString(6,4,"+m+",'"+HttpUtility.JavaScriptStringEncode(dt.Rows[i]["ksbh"].ToString().Trim())+"'); ");
						ScriptBuilder.Append("cWeb.SetCellString(3,5,"+m+",'"+HttpUtility.JavaScriptStringEncode(dt.Rows[i]["zjhm"].ToString().Trim())+"'); ");
						ScriptBuilder.Append("cWeb.SetCellString(7,5,"+m+",'"+HttpUtility.JavaScriptStringEncode(dt.Rows[i]["ksfs"].ToString().Trim())+"'); ");
						ScriptBuilder.Append("cWeb.SetCellString(3,6,"+m+",'"+HttpUtility.JavaScriptStringEncode(dt.Rows[i]["lxdh"].ToString().Trim())+"'); ");
						ScriptBuilder.Append("cWeb.SetCellString(7,6,"+m+",'"+HttpUtility.JavaScriptStringEncode(dt.Rows[i]["zzmm"].ToString().Trim())+"'); ");
						ScriptBuilder.Append("cWeb.SetCellString(5,1,"+m+",'"+HttpUtility.JavaScriptStringEncode(dt.Rows[i]["tjdwdm"].ToString().Trim())+"'); ");
						ScriptBuilder.Append("cWeb.SetCellString(7,1,"+m+",'"+HttpUtility.JavaScriptStringEncode(dt.Rows[i]["tjdw"].ToString().Trim())+"'); ");
						ScriptBuilder.Append("cWeb.SetCellString(3,7,"+m+",'"+HttpUtility.JavaScriptStringEncode(dt1.Rows[0]["dwmc"].ToString().Trim())+"'); ");
						ScriptBuilder.Append("cWeb.SetCellString(7,7,"+m+",'"+HttpUtility.JavaScriptStringEncode(dt.Rows[i]["bkzy"].ToString().Trim())+"'); ");
						ScriptBuilder.Append("cWeb.SetCellString(3,8,"+m+",'"+HttpUtility.JavaScriptStringEncode(dt.Rows[i]["daszdw"].ToString().Trim())+"'); ");
						ScriptBuilder.Append("cWeb.SetCellString(3,9,"+m+",'"+HttpUtility.JavaScriptStringEncode(dt.Rows[i]["daszdwdz"].ToString().Trim())+"'); ");
						ScriptBuilder.Append("cWeb.SetCellString(8,9,"+m+",'"+HttpUtility.JavaScriptStringEncode(dt.Rows[i]["daszdwyzbm"].ToString().Trim())+"'); ");
						ScriptBuilder.Append("cWeb.SetCellString(3,10,"+m+",'"+HttpUtility.JavaScriptStringEncode(dt.Rows[i]["bydwmc"].ToString().Trim())+"'); ");
						ScriptBuilder.Append("cWeb.SetCellString(3,11,"+m+",'"+HttpUtility.JavaScriptStringEncode(dt.Rows[i]["byzymc"].ToString().Trim())+"'); ");
						ScriptBuilder.Append("cWeb.SetCellString(8,10,"+m+",'"+HttpUtility.JavaScriptStringEncode(dt.Rows[i]["zhxl"].ToString().Trim())+"'); ");
						ScriptBuilder.Append("cWeb.SetCellString(8,11,"+m+",'"+HttpUtility.JavaScriptStringEncode(dt.Rows[i]["zhxw"].ToString().Trim())+"'); ");
						ScriptBuilder.Append("cWeb.SetCellString(3,12,"+m+",'"+HttpUtility.JavaScriptStringEncode(StringToAlert(dt.Rows[i]["jlcf"].ToString()).ToString())+"'); ");
						ScriptBuilder.Append("cWeb.SetCellString(4,19,"+m+",'"+HttpUtility.JavaScriptStringEncode(dt.Rows[i]["wgymc"].ToString().Trim())+"'); ");
						ScriptBuilder.Append("cWeb.SetCellString(5,19,"+m+",'"+HttpUtility.JavaScriptStringEncode(dt.Rows[i]["ywk1mc"].ToString().Trim())+"'); ");
						ScriptBuilder.Append("cWeb.SetCellString(7,19,"+m+",'"+HttpUtility.JavaScriptStringEncode(dt.Rows[i]["ywk2mc"].ToString().Trim())+"'); ");
						ScriptBuilder.Append("cWeb.SetCellString(3,20,"+m+",'"+HttpUtility.JavaScriptStringEncode(dt.Rows[i]["zzll"].ToString().Trim())+"'); ");
						ScriptBuilder.Append("cWeb.SetCellString(4,20,"+m+",'"+HttpUtility.JavaScriptStringEncode(dt.Rows[i]["wgy"].ToString().Trim())+"'); ");
						ScriptBuilder.Append("cWeb.SetCellString(5,20,"+m+",'"+HttpUtility.JavaScriptStringEncode(dt.Rows[i]["ywk1"].ToString().Trim())+"'); ");
						ScriptBuilder.Append("cWeb.SetCellString(7,20,"+m+",'"+HttpUtility.JavaScriptStringEncode(dt.Rows[i]["ywk2"].ToString().Trim())+"'); ");
						ScriptBuilder.Append("cWeb.SetCellString(3,21,"+m+",'"+HttpUtility.JavaScriptStringEncode(dt.Rows[i]["zf"].ToString().Trim())+"'); ");

						//照片处理
						if(System.IO.File.Exists(Server.MapPath("../photo/"+dt1.Rows[0]["nd"].ToString().Trim()+ dt.Rows[i]["bmh"].ToString()+ ".jpg")))
						{
							ScriptBuilder.Append("photo=cWeb.AddImage('../Photo/"+dt1.Rows[0]["nd"].ToString().Trim()+dt.Rows[i]["bmh"].ToString()+".jpg');");
							ScriptBuilder.Append("cWeb.SetCellImage(8,3,"+m+",photo,1,1,1); ");
						}
					}
					//////设置sheet打印模式为3
					ScriptBuilder.Append("cWeb.PrintSetSheetOpt(" + 3 + ");");
					//打印预览
					ScriptBuilder.Append("cWeb.PrintPreview(0,0);");
						
				}
			}
		}

		/// <summary>
		/// Removes newlines and carriage returns, turns double quotes into spaces and deletes
		/// single quotes; "a\r\n\"b'c" becomes "a bc". The caller passes DataRow text, where a
		/// database null arrives as an empty string.
		/// </summary>
		public string StringToAlert(string value)
		{
			//把单引号替换为空格
			string strString=value.Replace("\n","");
			strString=strString.Replace("\r","");
			strString=strString.Replace('"',' ');
			strString=strString.Replace("'","");
			return strString;
		}
	
		#region Web 窗体设计器生成的代码
		/// <summary>
		/// Load is wired to Page_Load before base.OnInit runs.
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
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion
	}
}
