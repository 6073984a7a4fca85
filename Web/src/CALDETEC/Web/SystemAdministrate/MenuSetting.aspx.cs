/*
 * Builds the menu administration tree on the first request, with one root node per module and that
 * module's menus nested beneath it by parent ID. Each node opens MenuModify.aspx in the frame
 * named treeModify, passing nModuleID for modules and nMenuID for menus. Top-level menus also get
 * Level=1 so their picture fields appear. The first module supplies the frame's initial page.
 */
using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Microsoft.Web.UI.WebControls;
using TreeNode = Microsoft.Web.UI.WebControls.TreeNode;

using CALDETEC.Common.Data;
using CALDETEC.DataAccess;
using CALDETEC.Common.Const;
using CALDETEC.Common;

namespace CALDETEC.Web.SystemAdministrate
{
	public class MenuSetting : PageBase
	{
		protected Microsoft.Web.UI.WebControls.TreeView treMenu;
		protected System.Web.UI.WebControls.Label lblFrame;
		protected System.Web.UI.HtmlControls.HtmlGenericControl treeModify;
	
		#region 页面初始化相关

		private void Page_Load(object sender, System.EventArgs e)
		{
			if( !this.Page.IsPostBack ) 
			{	
				InitTree();
			}
		}

		protected override void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			base.OnInit(e);
			CALDETEC_PageInit(this);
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

		#region 初始UserTree
		private void InitTree()
		{
			ModulesDB myModulesDB=new ModulesDB();
			ModulesDetail[] myModulesDetail;
			myModulesDetail=myModulesDB.GetModulesInfo("*","","");
			for(int j=0;j<myModulesDetail.Length;j++)
			{
				TreeNode childNode1= new TreeNode();
				childNode1.Text=myModulesDetail[j].sModuleName;
				childNode1.NavigateUrl="MenuModify.aspx?nModuleID="+myModulesDetail[j].nModuleID.ToString();
				childNode1.NodeData=myModulesDetail[j].nModuleID.ToString();
				childNode1.Target="treeModify";
				// Menus with parent ID 0 form the module's top level; AddFirstNode recurses down
				// from there.
				AddFirstNode(childNode1,myModulesDetail[j].nModuleID,0) ;
				treMenu.Nodes.Add(childNode1);

				// Only the first module sets the frame source; if there are no modules, the label
				// text is never set.
				if( j ==0 )
					lblFrame.Text ="<IFRAME id='treeModify' style='WIDTH: 580px; HEIGHT: 445px' " +
						"name='treeModify' src='MenuModify.aspx?nModuleID="+myModulesDetail[j].nModuleID.ToString()+"' frameBorder='0' scrolling='auto' runat='server'>" +
						"</IFRAME>";										
			}
		}

		private TreeNode AddFirstNode(TreeNode node,int nModuleID,int nParentMenuID)
		{
			string[] myFieldNames=new string[1];
			string[] myFieldNames2=new string[2];
			string[] myFieldValues=new string[2];
			myFieldNames[0]="*";
			myFieldNames2[0]="nModuleID";
			// Each value carries its own operator; for example, module 3 with parent 0 gives =3
			// for nModuleID and =0 for nParentMenuID.
			myFieldValues[0]="="+ nModuleID.ToString() ;
			myFieldNames2[1]="nParentMenuID";
			myFieldValues[1]="="+ nParentMenuID.ToString() ;
			MenuDictionaryDB myMenuDictionaryDB=new MenuDictionaryDB();
			MenuDictionaryDetail[] myMenuDictionaryDetail=myMenuDictionaryDB.GetMenuDictionaryInfo(myFieldNames,myFieldNames2,myFieldValues);
			// A null or empty result ends the recursion on this branch.
			if(myMenuDictionaryDetail!=null)
			{
				for(int j=0;j<myMenuDictionaryDetail.Length;j++)
				{
					TreeNode childNode1= new TreeNode();
					childNode1.Text=myMenuDictionaryDetail[j].sMenuName;
					childNode1.NodeData=myMenuDictionaryDetail[j].nMenuID.ToString();
					// For example, top-level menu 7 links to MenuModify.aspx?nMenuID=7&Level=1,
					// while its child 12 links to MenuModify.aspx?nMenuID=12.
					if(nParentMenuID==0)
						childNode1.NavigateUrl="MenuModify.aspx?nMenuID="+myMenuDictionaryDetail[j].nMenuID.ToString()+"&Level=1";
					else
						childNode1.NavigateUrl="MenuModify.aspx?nMenuID="+myMenuDictionaryDetail[j].nMenuID.ToString();
					childNode1.Target="treeModify";
					// The tree is built depth-first with one query per menu, and each node
					// receives its children before it is added to its parent.
					AddFirstNode(childNode1,myMenuDictionaryDetail[j].nModuleID,myMenuDictionaryDetail[j].nMenuID) ;
					node.Nodes.Add(childNode1);
				}
			}			
			return node;
		}
		#endregion
	}
}
