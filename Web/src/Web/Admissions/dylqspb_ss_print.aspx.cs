/*
 * Builds a client-side script that fills in and print-previews admission registration forms, one
 * sheet per selected record. Page_Load reads a selection query and a year from session, loads the
 * records and a unit-info row, and appends calls on a client object named cWeb to ScriptBuffer.
 * Records are handled in batches of 250: each batch reopens the template, adds one sheet per
 * record, writes each record's fields and optional photo into its sheet, and then emits a print
 * preview. StringToAlert escapes every interpolated value before it goes into a quoted script
 * literal. The session values are cleared at the end, so the script is built once per selection.
 */
using System;
using System.IO;
using System.Text;
using System.Data;
using System.Data.OleDb;
using Microsoft.Web.UI.WebControls;
using System.Web.SessionState;
using Admissions5.Component;
namespace Web.Admissions
{
	/// <summary>
	/// dylqspb_ss_print 的摘要说明。
	/// </summary>
	public class dylqspb_ss_print : System.Web.UI.Page
	{
		/// <summary>
		/// Holds the generated script text. Page_Load only appends to it and nothing in this class
		/// writes it out; it is protected, so the page markup derived from this class can read it.
		/// </summary>
		protected System.Text.StringBuilder ScriptBuffer = new System.Text.StringBuilder();
		protected System.Data.DataSet dsXsInfo;
		/// <summary>
		/// Builds the whole script in one pass: a Login call, then batches of up to 250 records,
		/// each ending in a print preview, then removal of the session keys. The two record loops
		/// below repeat the same cell writes and must be kept in step when a field or cell position
		/// changes.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			// Both session values must be set by the selecting page beforehand. Without the
			// selection (removed after each print) no script is built.
			if(Session["sprs"]==null)
				return;
			// The stored selection is passed as-is to GetList as query text, and the first table
			// of its result supplies one record per form. The loops read columns from it by name.
			string xhs=Session["sprs"].ToString();
			string zsnd=Session["zsnd"].ToString();
			DataTable dt=new Comm().GetList(xhs).Tables[0];
			// Single quotes in the year are doubled so it stays inside the SQL string literal, and
			// right(...,2) keeps its last two characters as nd. Only the first row is used, for
			// the photo file prefix, so zs_dwxx needs at least one row whenever records exist, or
			// Rows[0] throws.
			DataTable dt1=new Comm().GetList("select zsnd,right('"+zsnd.Replace("'","''")+"',2) as nd,dwdm,dwmc from zs_dwxx").Tables[0];
			
			// This call is emitted before any template is opened and is emitted even when no
			// records were found.
			ScriptBuffer.Append("  cWeb.Login( '东软通用报表系统','','00000000','0000-0000-0000-0000');");
			if(dt.Rows.Count>0)
			{
				// Example: 530 records give intPageCount 2 full batches of 250 and intPageSize 30
				// left over; 250 records give 1 and 0, so no remainder batch; 120 records give 0
				// and 120, so only the remainder branch runs.
				int intPageCount=dt.Rows.Count/250;    //整除
				int intPageSize=dt.Rows.Count%250;//取余
				if(intPageCount>0)
				{
					// Covers only the records of the full batches, indices 0 through
					// intPageCount*250-1; the leftover records are handled after this loop.
					for(int i=0;i<intPageCount*250;i=i+1)
					{
						// At the first record of each batch a fresh copy of the template is
						// opened, so every batch starts from an empty form set.
						if(i%250==0)
						{
							ScriptBuffer.Append("cWeb.OpenFile('../celltemplate/lqdjb_ss.cll','');");
							// j is one less than the batch size; the CopySheet loop then emits
							// CopySheet(k,0) for k from 1 to 249, one call per sheet after sheet
							// 0.
							int j=249;
							ScriptBuffer.Append("cWeb.InsertSheet(1,"+j+");");
							for(int k=1;k<250;k++)
								ScriptBuffer.Append("cWeb.CopySheet(" +k+ ",0);");
						}

						// m is the record's position inside its batch and is used as the sheet
						// index for every cell write. Example: record 251 goes to sheet 1 of the
						// second batch.
						int m=i%250;
						ScriptBuffer.Append("cWeb.SetCurSheet("+m+");");

						// Looks first for a photo named from the unit code, the two-character year
						// and the trimmed bmh; only if that file is absent does it try the name
						// built from the fixed prefix and ksbh. If neither exists, no image is
						// placed.
						if(File.Exists(Server.MapPath("../photo/"+dt1.Rows[0]["dwdm"].ToString()+"_"+dt1.Rows[0]["nd"].ToString()+"_"+dt.Rows[i]["bmh"].ToString().Trim()+".jpg"))) //查看图片是否存在
						{
							// The path is passed through StringToAlert because it is embedded in a
							// single-quoted script literal.
							ScriptBuffer.Append("photo=cWeb.AddImage('"+StringToAlert("../Photo/"+dt1.Rows[0]["dwdm"].ToString()+"_"+dt1.Rows[0]["nd"].ToString()+"_"+dt.Rows[i]["bmh"].ToString().Trim()+".jpg")+"');");
							ScriptBuffer.Append("cWeb.SetCellImage(17,5,"+m+",photo,1,1,1); ");
						}
						//存在图片
						else if(File.Exists(Server.MapPath("../photo/10286YZ01_"+dt.Rows[i]["ksbh"].ToString().Trim()+".jpg")))
						{
							ScriptBuffer.Append("photo=cWeb.AddImage('"+StringToAlert("../Photo/10286YZ01_"+dt.Rows[i]["ksbh"].ToString().Trim()+".jpg")+"');");
							ScriptBuffer.Append("cWeb.SetCellImage(17,5,"+m+",photo,1,1,1); ");
						}
						// The form title is the session year followed by the fixed heading text.
						ScriptBuffer.Append("cWeb.SetCellString(2,2,"+m+",'"+StringToAlert(zsnd)+"年攻读硕士学位研究生录取登记表'); ");
						//准考证号
						ScriptBuffer.Append("cWeb.SetCellString(14,4,"+m+",'"+StringToAlert(dt.Rows[i]["xh"].ToString())+"'); ");
						//姓名
						ScriptBuffer.Append("cWeb.SetCellString(3,5,"+m+",'"+StringToAlert(dt.Rows[i]["xm"].ToString())+"'); ");
						//民族
						ScriptBuffer.Append("cWeb.SetCellString(8,5,"+m+",'"+StringToAlert(dt.Rows[i]["mz"].ToString())+"'); ");
						//性别
						ScriptBuffer.Append("cWeb.SetCellString(14,5,"+m+",'"+StringToAlert(dt.Rows[i]["xb"].ToString())+"'); ");
						//报名号
						ScriptBuffer.Append("cWeb.SetCellString(3,6,"+m+",'"+StringToAlert(dt.Rows[i]["bmh"].ToString())+"'); ");
						//考生编号
						ScriptBuffer.Append("cWeb.SetCellString(8,6,"+m+",'"+StringToAlert(dt.Rows[i]["ksbh"].ToString())+"'); ");
						//户口
						ScriptBuffer.Append("cWeb.SetCellString(14,6,"+m+",'"+StringToAlert(dt.Rows[i]["hf"].ToString())+"'); ");
						//证件类型
						ScriptBuffer.Append("cWeb.SetCellString(3,7,"+m+",'"+StringToAlert(dt.Rows[i]["zjlx"].ToString())+"'); ");
						//证件号码
						ScriptBuffer.Append("cWeb.SetCellString(8,7,"+m+",'"+StringToAlert(dt.Rows[i]["zjhm"].ToString())+"'); ");
						//出生日期
						ScriptBuffer.Append("cWeb.SetCellString(14,7,"+m+",'"+StringToAlert(dt.Rows[i]["csrq"].ToString())+"'); ");
						//考试地点
						ScriptBuffer.Append("cWeb.SetCellString(3,8,"+m+",'"+StringToAlert(dt.Rows[i]["ksly"].ToString())+"'); ");
						//考试方式
						ScriptBuffer.Append("cWeb.SetCellString(8,8,"+m+",'"+StringToAlert(dt.Rows[i]["ksfs"].ToString())+"'); ");
						//报考类别
						ScriptBuffer.Append("cWeb.SetCellString(14,8,"+m+",'"+StringToAlert(dt.Rows[i]["bklb"].ToString())+"'); ");
						//户口所在地详细地址
						ScriptBuffer.Append("cWeb.SetCellString(5,9,"+m+",'"+StringToAlert(dt.Rows[i]["hkszdxxdz"].ToString())+"'); ");
						//应届生所在学校工作单位
						ScriptBuffer.Append("cWeb.SetCellString(5,10,"+m+",'"+StringToAlert(dt.Rows[i]["xxgzdw1"].ToString())+"'); ");
						//通讯地址
						ScriptBuffer.Append("cWeb.SetCellString(4,11,"+m+",'"+StringToAlert(dt.Rows[i]["txdz"].ToString().Trim())+"'); ");
						//邮政编码
						ScriptBuffer.Append("cWeb.SetCellString(18,11,"+m+",'"+StringToAlert(dt.Rows[i]["yzbm"].ToString())+"'); ");
						//档案所在单位
						ScriptBuffer.Append("cWeb.SetCellString(6,12,"+m+",'"+StringToAlert(dt.Rows[i]["daszdw"].ToString())+"'); ");
						//档案所在单位地址
						ScriptBuffer.Append("cWeb.SetCellString(6,13,"+m+",'"+StringToAlert(dt.Rows[i]["daszdwdz"].ToString().Trim())+"'); ");
						//档案所在单位邮政编码
						ScriptBuffer.Append("cWeb.SetCellString(18,12,"+m+",'"+StringToAlert(dt.Rows[i]["daszdwyzbm"].ToString())+"'); ");
						//毕业学校及系
						ScriptBuffer.Append("cWeb.SetCellString(4,14,"+m+",'"+StringToAlert(dt.Rows[i]["bydwmc"].ToString())+"'); ");
						//专业名称
						ScriptBuffer.Append("cWeb.SetCellString(4,16,"+m+",'"+StringToAlert(dt.Rows[i]["byzymc"].ToString().Trim())+"'); ");
						//毕业时间
						ScriptBuffer.Append("cWeb.SetCellString(4,18,"+m+",'"+StringToAlert(dt.Rows[i]["byny"].ToString())+"'); ");
						//学历
						ScriptBuffer.Append("cWeb.SetCellString(11,14,"+m+",'"+StringToAlert(dt.Rows[i]["xl"].ToString())+"'); ");
						//学位
						ScriptBuffer.Append("cWeb.SetCellString(11,17,"+m+",'"+StringToAlert(dt.Rows[i]["xw"].ToString())+"'); ");
						//学历证书编号
						ScriptBuffer.Append("cWeb.SetCellString(15,14,"+m+",'"+StringToAlert(dt.Rows[i]["xlzsbh"].ToString())+"'); ");
						//学位证书编号
						ScriptBuffer.Append("cWeb.SetCellString(15,17,"+m+",'"+StringToAlert(dt.Rows[i]["xwzsbh"].ToString())+"'); ");
						//政治理论考试科目
						ScriptBuffer.Append("cWeb.SetCellString(3,21,"+m+",'"+StringToAlert(dt.Rows[i]["zzllmc"].ToString().Trim())+"'); ");
						//外国语考试科目
						ScriptBuffer.Append("cWeb.SetCellString(5,21,"+m+",'"+StringToAlert(dt.Rows[i]["wgymc"].ToString().Trim())+"'); ");
						//业务课1
						ScriptBuffer.Append("cWeb.SetCellString(8,21,"+m+",'"+StringToAlert(dt.Rows[i]["ywk1mc"].ToString().Trim())+"'); ");
						//业务课2
						ScriptBuffer.Append("cWeb.SetCellString(12,21,"+m+",'"+StringToAlert(dt.Rows[i]["ywk2mc"].ToString().Trim())+"'); ");
						//政治理论成绩
						ScriptBuffer.Append("cWeb.SetCellString(3,22,"+m+",'"+StringToAlert(dt.Rows[i]["zzllcj"].ToString())+"'); ");
						//外国语成绩
						ScriptBuffer.Append("cWeb.SetCellString(5,22,"+m+",'"+StringToAlert(dt.Rows[i]["wgycj"].ToString())+"'); ");
						//业务课1成绩
						ScriptBuffer.Append("cWeb.SetCellString(8,22,"+m+",'"+StringToAlert(dt.Rows[i]["ywk1cj"].ToString())+"'); ");
						//业务课2成绩
						ScriptBuffer.Append("cWeb.SetCellString(12,22,"+m+",'"+StringToAlert(dt.Rows[i]["ywk2cj"].ToString())+"'); ");
						//复试总分
						ScriptBuffer.Append("cWeb.SetCellString(18,22,"+m+",'"+StringToAlert(dt.Rows[i]["zf"].ToString())+"'); ");
						//复试综合成绩
						ScriptBuffer.Append("cWeb.SetCellString(2,25,"+m+",'"+StringToAlert(dt.Rows[i]["fszhcj"].ToString())+"'); ");
						//综合成绩
						ScriptBuffer.Append("cWeb.SetCellString(4,25,"+m+",'"+StringToAlert(dt.Rows[i]["zhcj"].ToString())+"'); ");
						//加试科目1
						ScriptBuffer.Append("cWeb.SetCellString(5,27,"+m+",'"+StringToAlert(dt.Rows[i]["jskm1"].ToString())+"'); ");
						//加试成绩1
						ScriptBuffer.Append("cWeb.SetCellString(5,28,"+m+",'"+StringToAlert(dt.Rows[i]["jscj1"].ToString())+"'); ");
						//加试科目2
						ScriptBuffer.Append("cWeb.SetCellString(10,27,"+m+",'"+StringToAlert(dt.Rows[i]["jskm2"].ToString())+"'); ");
						//加试成绩2
						ScriptBuffer.Append("cWeb.SetCellString(10,28,"+m+",'"+StringToAlert(dt.Rows[i]["jscj2"].ToString())+"'); ");
						// For records whose ksfsm is "22", the subject names, scores and
						// extra-test cells written just above are overwritten in the same cells
						// with fixed text. This block must stay after those writes, or the
						// record's values would replace the fixed text.
						if(dt.Rows[i]["ksfsm"].ToString()=="22")
						{
							ScriptBuffer.Append("cWeb.SetCellString(3,21,"+m+",'无'); ");
							ScriptBuffer.Append("cWeb.SetCellString(5,21,"+m+",'无'); ");
							ScriptBuffer.Append("cWeb.SetCellString(8,21,"+m+",'无'); ");
							ScriptBuffer.Append("cWeb.SetCellString(12,21,"+m+",'无'); ");
							ScriptBuffer.Append("cWeb.SetCellString(3,22,"+m+",'免试'); ");
							ScriptBuffer.Append("cWeb.SetCellString(5,22,"+m+",'免试'); ");
							ScriptBuffer.Append("cWeb.SetCellString(8,22,"+m+",'免试'); ");
							ScriptBuffer.Append("cWeb.SetCellString(12,22,"+m+",'免试'); ");
							ScriptBuffer.Append("cWeb.SetCellString(18,22,"+m+",'免试'); ");
							ScriptBuffer.Append("cWeb.SetCellString(2,25,"+m+",'免试'); ");
							ScriptBuffer.Append("cWeb.SetCellString(4,25,"+m+",'免试'); ");
							ScriptBuffer.Append("cWeb.SetCellString(5,27,"+m+",'无'); ");
							ScriptBuffer.Append("cWeb.SetCellString(10,27,"+m+",'无'); ");
							ScriptBuffer.Append("cWeb.SetCellString(5,28,"+m+",'免试'); ");
							ScriptBuffer.Append("cWeb.SetCellString(10,28,"+m+",'免试'); ");
						}
						//拟录取院系
						ScriptBuffer.Append("cWeb.SetCellString(4,30,"+m+",'"+StringToAlert(dt.Rows[i]["yxmc"].ToString())+"'); ");
						//拟录取专业
						ScriptBuffer.Append("cWeb.SetCellString(4,31,"+m+",'"+StringToAlert(dt.Rows[i]["lqzy"].ToString())+"'); ");
						//培养类别
						ScriptBuffer.Append("cWeb.SetCellString(13,30,"+m+",'"+StringToAlert(dt.Rows[i]["pylb"].ToString())+"'); ");
						//档案（工资）转寄单位
						ScriptBuffer.Append("cWeb.SetCellString(4,32,"+m+",'"+StringToAlert(dt.Rows[i]["dxwpdw"].ToString())+"'); ");
						//填写日期
						ScriptBuffer.Append("cWeb.SetCellString(13,36,"+m+",'"+System.DateTime.Now.ToString("yyyy年MM月dd日")+"'); ");
                      
						// On the last record of a full batch (i = 249, 499, ...) the print options
						// and preview are emitted, so each batch is previewed before the next
						// OpenFile replaces it.
						if((i+1)%250==0)
						{
							ScriptBuffer.Append("cWeb.PrintSetSheetOpt(3);");
							ScriptBuffer.Append("cWeb.PrintPreview(0,0);");
						}
					}
				}
				// Handles the leftover records that do not fill a whole batch, using the same
				// per-record writes as the loop above.
				if(intPageSize>0)
				{
					ScriptBuffer.Append("cWeb.OpenFile('../celltemplate/lqdjb_ss.cll','');");
					// The sheet count matches the leftover count. Example: 30 leftovers give
					// InsertSheet(1,29) and CopySheet for k from 1 to 29; a single leftover gives
					// InsertSheet(1,0) and no CopySheet call.
					int j=intPageSize-1;
					ScriptBuffer.Append("cWeb.InsertSheet(1,"+j+");");
					for(int k=1;k<intPageSize;k++)
						ScriptBuffer.Append("cWeb.CopySheet(" +k+ ",0);");

									  
					// Starts right after the last full batch. Since intPageCount*250 is a multiple
					// of 250, m below runs from 0 to intPageSize-1, matching the sheets just
					// created; with 530 records, records 500 to 529 go to sheets 0 to 29.
					for(int i=intPageCount*250;i<dt.Rows.Count;i=i+1)
					{
						int m=i%250;
						ScriptBuffer.Append("cWeb.SetCurSheet("+m+");");

						// Same two-step photo lookup as in the full-batch loop.
						if(File.Exists(Server.MapPath("../photo/"+dt1.Rows[0]["dwdm"].ToString()+"_"+dt1.Rows[0]["nd"].ToString()+"_"+dt.Rows[i]["bmh"].ToString().Trim()+".jpg"))) //查看图片是否存在
						{
							ScriptBuffer.Append("photo=cWeb.AddImage('"+StringToAlert("../Photo/"+dt1.Rows[0]["dwdm"].ToString()+"_"+dt1.Rows[0]["nd"].ToString()+"_"+dt.Rows[i]["bmh"].ToString().Trim()+".jpg")+"');");
							ScriptBuffer.Append("cWeb.SetCellImage(17,5,"+m+",photo,1,1,1); ");
						}
						//存在图片
						else if(File.Exists(Server.MapPath("../photo/10286YZ01_"+dt.Rows[i]["ksbh"].ToString().Trim()+".jpg")))
						{
							ScriptBuffer.Append("photo=cWeb.AddImage('"+StringToAlert("../Photo/10286YZ01_"+dt.Rows[i]["ksbh"].ToString().Trim()+".jpg")+"');");
							ScriptBuffer.Append("cWeb.SetCellImage(17,5,"+m+",photo,1,1,1); ");
						}
						// Same title text as for the full batches.
						ScriptBuffer.Append("cWeb.SetCellString(2,2,"+m+",'"+StringToAlert(zsnd)+"年攻读硕士学位研究生录取登记表'); ");
						//准考证号
						ScriptBuffer.Append("cWeb.SetCellString(14,4,"+m+",'"+StringToAlert(dt.Rows[i]["xh"].ToString())+"'); ");
						//姓名
						ScriptBuffer.Append("cWeb.SetCellString(3,5,"+m+",'"+StringToAlert(dt.Rows[i]["xm"].ToString())+"'); ");
						//民族
						ScriptBuffer.Append("cWeb.SetCellString(8,5,"+m+",'"+StringToAlert(dt.Rows[i]["mz"].ToString())+"'); ");
						//性别
						ScriptBuffer.Append("cWeb.SetCellString(14,5,"+m+",'"+StringToAlert(dt.Rows[i]["xb"].ToString())+"'); ");
						//报名号
						ScriptBuffer.Append("cWeb.SetCellString(3,6,"+m+",'"+StringToAlert(dt.Rows[i]["bmh"].ToString())+"'); ");
						//考生编号
						ScriptBuffer.Append("cWeb.SetCellString(8,6,"+m+",'"+StringToAlert(dt.Rows[i]["ksbh"].ToString())+"'); ");
						//户口
						ScriptBuffer.Append("cWeb.SetCellString(14,6,"+m+",'"+StringToAlert(dt.Rows[i]["hf"].ToString())+"'); ");
						//证件类型
						ScriptBuffer.Append("cWeb.SetCellString(3,7,"+m+",'"+StringToAlert(dt.Rows[i]["zjlx"].ToString())+"'); ");
						//证件号码
						ScriptBuffer.Append("cWeb.SetCellString(8,7,"+m+",'"+StringToAlert(dt.Rows[i]["zjhm"].ToString())+"'); ");
						//出生日期
						ScriptBuffer.Append("cWeb.SetCellString(14,7,"+m+",'"+StringToAlert(dt.Rows[i]["csrq"].ToString())+"'); ");
						//考试地点
						ScriptBuffer.Append("cWeb.SetCellString(3,8,"+m+",'"+StringToAlert(dt.Rows[i]["ksly"].ToString())+"'); ");
						//考试方式
						ScriptBuffer.Append("cWeb.SetCellString(8,8,"+m+",'"+StringToAlert(dt.Rows[i]["ksfs"].ToString())+"'); ");
						//报考类别
						ScriptBuffer.Append("cWeb.SetCellString(14,8,"+m+",'"+StringToAlert(dt.Rows[i]["bklb"].ToString())+"'); ");
						//户口所在地详细地址
						ScriptBuffer.Append("cWeb.SetCellString(5,9,"+m+",'"+StringToAlert(dt.Rows[i]["hkszdxxdz"].ToString())+"'); ");
						//应届生所在学校工作单位
						ScriptBuffer.Append("cWeb.SetCellString(5,10,"+m+",'"+StringToAlert(dt.Rows[i]["xxgzdw1"].ToString())+"'); ");
						//通讯地址
						ScriptBuffer.Append("cWeb.SetCellString(4,11,"+m+",'"+StringToAlert(dt.Rows[i]["txdz"].ToString().Trim())+"'); ");
						//邮政编码
						ScriptBuffer.Append("cWeb.SetCellString(18,11,"+m+",'"+StringToAlert(dt.Rows[i]["yzbm"].ToString())+"'); ");
						//档案所在单位
						ScriptBuffer.Append("cWeb.SetCellString(6,12,"+m+",'"+StringToAlert(dt.Rows[i]["daszdw"].ToString())+"'); ");
						//档案所在单位地址
						ScriptBuffer.Append("cWeb.SetCellString(6,13,"+m+",'"+StringToAlert(dt.Rows[i]["daszdwdz"].ToString().Trim())+"'); ");
						//档案所在单位邮政编码
						ScriptBuffer.Append("cWeb.SetCellString(18,12,"+m+",'"+StringToAlert(dt.Rows[i]["daszdwyzbm"].ToString())+"'); ");
						//毕业学校及系
						ScriptBuffer.Append("cWeb.SetCellString(4,14,"+m+",'"+StringToAlert(dt.Rows[i]["bydwmc"].ToString())+"'); ");
						//专业名称
						ScriptBuffer.Append("cWeb.SetCellString(4,16,"+m+",'"+StringToAlert(dt.Rows[i]["byzymc"].ToString().Trim())+"'); ");
						//毕业时间
						ScriptBuffer.Append("cWeb.SetCellString(4,18,"+m+",'"+StringToAlert(dt.Rows[i]["byny"].ToString())+"'); ");
						//学历
						ScriptBuffer.Append("cWeb.SetCellString(11,14,"+m+",'"+StringToAlert(dt.Rows[i]["xl"].ToString())+"'); ");
						//学位
						ScriptBuffer.Append("cWeb.SetCellString(11,17,"+m+",'"+StringToAlert(dt.Rows[i]["xw"].ToString())+"'); ");
						//学历证书编号
						ScriptBuffer.Append("cWeb.SetCellString(15,14,"+m+",'"+StringToAlert(dt.Rows[i]["xlzsbh"].ToString())+"'); ");
						//学位证书编号
						ScriptBuffer.Append("cWeb.SetCellString(15,17,"+m+",'"+StringToAlert(dt.Rows[i]["xwzsbh"].ToString())+"'); ");
						//政治理论考试科目
						ScriptBuffer.Append("cWeb.SetCellString(3,21,"+m+",'"+StringToAlert(dt.Rows[i]["zzllmc"].ToString().Trim())+"'); ");
						//外国语考试科目
						ScriptBuffer.Append("cWeb.SetCellString(5,21,"+m+",'"+StringToAlert(dt.Rows[i]["wgymc"].ToString().Trim())+"'); ");
						//业务课1
						ScriptBuffer.Append("cWeb.SetCellString(8,21,"+m+",'"+StringToAlert(dt.Rows[i]["ywk1mc"].ToString().Trim())+"'); ");
						//业务课2
						ScriptBuffer.Append("cWeb.SetCellString(12,21,"+m+",'"+StringToAlert(dt.Rows[i]["ywk2mc"].ToString().Trim())+"'); ");
						//政治理论成绩
						ScriptBuffer.Append("cWeb.SetCellString(3,22,"+m+",'"+StringToAlert(dt.Rows[i]["zzllcj"].ToString())+"'); ");
						//外国语成绩
						ScriptBuffer.Append("cWeb.SetCellString(5,22,"+m+",'"+StringToAlert(dt.Rows[i]["wgycj"].ToString())+"'); ");
						//业务课1成绩
						ScriptBuffer.Append("cWeb.SetCellString(8,22,"+m+",'"+StringToAlert(dt.Rows[i]["ywk1cj"].ToString())+"'); ");
						//业务课2成绩
						ScriptBuffer.Append("cWeb.SetCellString(12,22,"+m+",'"+StringToAlert(dt.Rows[i]["ywk2cj"].ToString())+"'); ");
						//复试总分
						ScriptBuffer.Append("cWeb.SetCellString(18,22,"+m+",'"+StringToAlert(dt.Rows[i]["zf"].ToString())+"'); ");
						//复试综合成绩
						ScriptBuffer.Append("cWeb.SetCellString(2,25,"+m+",'"+StringToAlert(dt.Rows[i]["fszhcj"].ToString())+"'); ");
						//综合成绩
						ScriptBuffer.Append("cWeb.SetCellString(4,25,"+m+",'"+StringToAlert(dt.Rows[i]["zhcj"].ToString())+"'); ");
						//加试科目1
						ScriptBuffer.Append("cWeb.SetCellString(5,27,"+m+",'"+StringToAlert(dt.Rows[i]["jskm1"].ToString())+"'); ");
						//加试成绩1
						ScriptBuffer.Append("cWeb.SetCellString(5,28,"+m+",'"+StringToAlert(dt.Rows[i]["jscj1"].ToString())+"'); ");
						//加试科目2
						ScriptBuffer.Append("cWeb.SetCellString(10,27,"+m+",'"+StringToAlert(dt.Rows[i]["jskm2"].ToString())+"'); ");
						//加试成绩2
						ScriptBuffer.Append("cWeb.SetCellString(10,28,"+m+",'"+StringToAlert(dt.Rows[i]["jscj2"].ToString())+"'); ");
						// Same override as in the full-batch loop: it must follow the field writes
						// so the fixed text wins.
						if(dt.Rows[i]["ksfsm"].ToString()=="22")
						{
							ScriptBuffer.Append("cWeb.SetCellString(3,21,"+m+",'无'); ");
							ScriptBuffer.Append("cWeb.SetCellString(5,21,"+m+",'无'); ");
							ScriptBuffer.Append("cWeb.SetCellString(8,21,"+m+",'无'); ");
							ScriptBuffer.Append("cWeb.SetCellString(12,21,"+m+",'无'); ");
							ScriptBuffer.Append("cWeb.SetCellString(3,22,"+m+",'免试'); ");
							ScriptBuffer.Append("cWeb.SetCellString(5,22,"+m+",'免试'); ");
							ScriptBuffer.Append("cWeb.SetCellString(8,22,"+m+",'免试'); ");
							ScriptBuffer.Append("cWeb.SetCellString(12,22,"+m+",'免试'); ");
							ScriptBuffer.Append("cWeb.SetCellString(18,22,"+m+",'免试'); ");
							ScriptBuffer.Append("cWeb.SetCellString(2,25,"+m+",'免试'); ");
							ScriptBuffer.Append("cWeb.SetCellString(4,25,"+m+",'免试'); ");
							ScriptBuffer.Append("cWeb.SetCellString(5,27,"+m+",'无'); ");
							ScriptBuffer.Append("cWeb.SetCellString(10,27,"+m+",'无'); ");
							ScriptBuffer.Append("cWeb.SetCellString(5,28,"+m+",'免试'); ");
							ScriptBuffer.Append("cWeb.SetCellString(10,28,"+m+",'免试'); ");
						}
						//拟录取院系
						ScriptBuffer.Append("cWeb.SetCellString(4,30,"+m+",'"+StringToAlert(dt.Rows[i]["yxmc"].ToString())+"'); ");
						//拟录取专业
						ScriptBuffer.Append("cWeb.SetCellString(4,31,"+m+",'"+StringToAlert(dt.Rows[i]["lqzy"].ToString())+"'); ");
						//培养类别
						ScriptBuffer.Append("cWeb.SetCellString(13,30,"+m+",'"+StringToAlert(dt.Rows[i]["pylb"].ToString())+"'); ");
						//档案（工资）转寄单位
						ScriptBuffer.Append("cWeb.SetCellString(4,32,"+m+",'"+StringToAlert(dt.Rows[i]["dxwpdw"].ToString())+"'); ");
						//填写日期
						ScriptBuffer.Append("cWeb.SetCellString(13,36,"+m+",'"+System.DateTime.Now.ToString("yyyy年MM月dd日")+"'); ");
					}
					// Only one preview is emitted for the leftover batch, after all its sheets are
					// filled.
					ScriptBuffer.Append("cWeb.PrintSetSheetOpt(3);");
					ScriptBuffer.Append("cWeb.PrintPreview(0,0);");
				}
			}
			// Runs even when no records were found, so an empty selection also clears both keys,
			// and a reload then returns early at the null check.
			Session.Remove("sprs");
			Session.Remove("zsnd");

		}
		/// <summary>
		/// Makes a value fit inside a single-quoted script literal. Backslashes are doubled first,
		/// so the backslashes added by the later hex escapes are not doubled again. Line breaks are
		/// dropped, double quotes become spaces, single quotes are removed, and angle brackets
		/// become \x3C and \x3E, so no closing script tag can appear. Example: O'Neil &lt;a&gt;
		/// becomes ONeil \x3Ca\x3E. A null value throws, but every caller passes a ToString()
		/// result.
		/// </summary>
		public string StringToAlert(string value)
		{
			string rev=value.Replace("\\","\\\\");
			rev=rev.Replace("\n","");
			rev=rev.Replace("\r","");
			rev=rev.Replace('"',' ');
			rev=rev.Replace("'","");
			rev=rev.Replace("<","\\x3C");
			rev=rev.Replace(">","\\x3E");
			return rev;
		}
		#region Web 窗体设计器生成的代码
		/// <summary>
		/// InitializeComponent runs before base.OnInit, so the Load handler is attached before the
		/// page raises Load.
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
