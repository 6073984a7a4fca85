/*
 * Appends a timestamped line to a log file in the application's base directory, one file per month
 * named from the "yyyyMM" date. The file is written in UTF-16, and any file error is swallowed.
 */
using System;
using System.IO;
using System.Text;
namespace Web.Controls
{
	public class Common
	{
		public Common()
		{
		}

		/// <summary>
		/// 记录错误日志
		/// </summary>
		/// <param name="nmm_strMessage">错误信息</param>
		public static void WriteLog(string nmm_strMessage)
		{
			string FilePath = AppDomain.CurrentDomain.BaseDirectory +DateTime.Now.ToString("yyyyMM")+"log.txt";
			try
			{
				Stream ms;
				if(File.Exists(FilePath))
					ms = new FileStream(FilePath, FileMode.Append);
				else
					ms = new FileStream(FilePath, FileMode.Create);
				StreamWriter sw = new StreamWriter(ms, System.Text.Encoding.Unicode);
				nmm_strMessage = DateTime.Now.ToString()+ ":  " + nmm_strMessage;
				sw.WriteLine(nmm_strMessage);
				sw.Flush();
				ms.Close();
			}
			catch
			{
				//文件建立错误
			}
		}

	}
}
