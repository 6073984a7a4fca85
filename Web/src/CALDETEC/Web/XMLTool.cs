namespace CALDETEC.Web
{
	/// <summary>
	/// Summary description for XMLTool.
	/// </summary>
	/// 
	public class XMLTool
	{
		public XMLTool()
		{
		}

		#region 载入xml文件如果没有就指向模板建立一份
		public void vLoadXML(string sUserXMLPath,string sTemplateXMLPath)
		{
			// Always overwrites sUserXMLPath with the template, whether or not the user file
			// exists. A missing template throws to the caller.
			CALDETEC.Common.Debug.TraceDebug.nWriteLog(1,"XML文件相关处理","XMLTool/vLoadXML()"," sUserXMLPath = "+sUserXMLPath+" sTemplateXMLPath="+sTemplateXMLPath);
			System.Xml.XmlDocument xmlDocTemplate = new System.Xml.XmlDocument();
			xmlDocTemplate.XmlResolver = null;
			xmlDocTemplate.Load(sTemplateXMLPath);
			xmlDocTemplate.Save(sUserXMLPath);
		}
		#endregion
	}
}
