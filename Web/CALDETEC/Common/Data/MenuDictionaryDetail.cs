/*
 * Holds one menu entry as plain properties: its name, pictures, order, level, parent and root IDs
 * and status, plus the module and system operation it maps to.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

namespace CALDETEC.Common.Data
{
	/// <summary>One row of MenuDictionary: the columns its pages and layers read and set.</summary>
	[Serializable]
	public class MenuDictionaryDetail
	{
		public int nSystemOperateID { get; set; }
		public string sMenuName { get; set; }
		public int nMenuID { get; set; }
		public int nModuleID { get; set; }
		public string sModuleName { get; set; }
		public string sMenuPicture { get; set; }
		public string sDisableMenuPicture { get; set; }
		public int nMenuOrder { get; set; }
		public int nMenuLevel { get; set; }
		/// <summary>
		/// nParentMenuID, nRootID and nMenuLevel describe a tree only through their values, and
		/// nothing here checks that they agree with each other.
		/// </summary>
		public int nParentMenuID { get; set; }
		public int nRootID { get; set; }
		public int nMenuStatus { get; set; }
	}
}
