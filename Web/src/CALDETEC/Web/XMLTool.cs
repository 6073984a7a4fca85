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
			// Keeps a user file that is already there with the template's root element, else
			// writes the template over sUserXMLPath (the path is shared with the files of other
			// templates and pages). A missing template throws to the caller.
			CALDETEC.Common.Debug.TraceDebug.nWriteLog(1,"XML文件相关处理","XMLTool/vLoadXML()"," sUserXMLPath = "+sUserXMLPath+" sTemplateXMLPath="+sTemplateXMLPath);
			System.Xml.XmlDocument xmlDocTemplate = new System.Xml.XmlDocument();
			xmlDocTemplate.XmlResolver = null;
			xmlDocTemplate.Load(sTemplateXMLPath);
			if(System.IO.File.Exists(sUserXMLPath))
			{
				System.Xml.XmlDocument xmlDocUser = new System.Xml.XmlDocument();
				xmlDocUser.XmlResolver = null;
				try
				{
					xmlDocUser.Load(sUserXMLPath);
				}
				catch(System.Xml.XmlException)
				{
				}
				if(xmlDocUser.DocumentElement != null && xmlDocUser.DocumentElement.Name == xmlDocTemplate.DocumentElement.Name)
					return;
			}
			xmlDocTemplate.Save(sUserXMLPath);
		}
		#endregion
	}
}
