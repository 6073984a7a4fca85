/*
 * Lays out a page of seven collapsible sections (house, apply, check, new house, new contract,
 * poundage, process), each opened and closed on its own by either its link button or its image
 * button. Every click handler passes a fixed section number to Setup. Setup flips that section's
 * panel and then re-syncs the indicator image and button image of all seven sections from their
 * panels' current visibility. Panel visibility is kept in view state, so the open or closed state
 * carries across postbacks and each click toggles only one section.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using CALDETEC.DataAccess;
using CALDETEC.Common.Data;

using Microsoft.Win32;

namespace CALDETEC.Web.Sales.SalesSpecial
{
	public class Template :PageBase
	{
		/// <summary>
		/// Each section has a Panel with its content, an ImageButton whose image shows open or
		/// closed, a LinkButton title, and an Image indicator shown only while the panel is open;
		/// names such as pnlChechInfo and imgPoungage must match the control IDs in the markup
		/// exactly as written.
		/// </summary>
		protected System.Web.UI.WebControls.Panel pnlProcessInfo;
		protected System.Web.UI.WebControls.ImageButton ibtProcessOpen;
		protected System.Web.UI.WebControls.Label Label5;
		protected System.Web.UI.WebControls.Image Image7;
		protected System.Web.UI.WebControls.Panel pnlPoundageInfo;
		protected System.Web.UI.WebControls.ImageButton ibtPoundageOpen;
		protected System.Web.UI.WebControls.Label Label4;
		protected System.Web.UI.WebControls.Image Image6;
		protected System.Web.UI.WebControls.Panel pnlNewContractInfo;
		protected System.Web.UI.WebControls.ImageButton ibtNewContractOpen;
		protected System.Web.UI.WebControls.Label Label3;
		protected System.Web.UI.WebControls.Image Image5;
		protected System.Web.UI.WebControls.Panel pnlNewHouseInfo;
		protected System.Web.UI.WebControls.ImageButton ibtNewHouseOpen;
		protected System.Web.UI.WebControls.Label Label2;
		protected System.Web.UI.WebControls.Image Image4;
		protected System.Web.UI.WebControls.Panel pnlChechInfo;
		protected System.Web.UI.WebControls.ImageButton ibtCheckOpen;
		protected System.Web.UI.WebControls.Label Label8;
		protected System.Web.UI.WebControls.Image Image3;
		protected System.Web.UI.WebControls.Panel pnlApplyInfo;
		protected System.Web.UI.WebControls.ImageButton ibtApplyOpen;
		protected System.Web.UI.WebControls.Label Label7;
		protected System.Web.UI.WebControls.Image Image2;
		protected System.Web.UI.WebControls.Label txtTotalPrices;
		protected System.Web.UI.WebControls.Label txtUnitPrice;
		protected System.Web.UI.WebControls.Label txtGardenArea;
		protected System.Web.UI.WebControls.Label txtBuildArea;
		protected System.Web.UI.WebControls.Label txtUseArea;
		protected System.Web.UI.WebControls.Label txtHouseType;
		protected System.Web.UI.WebControls.Label txtPublicArea;
		protected System.Web.UI.WebControls.Label txtHouseCode;
		protected System.Web.UI.WebControls.Panel pnlHouseInfo;
		protected System.Web.UI.WebControls.ImageButton ibtHouseOpen;
		protected System.Web.UI.WebControls.Label Label6;
		protected System.Web.UI.WebControls.Image Image1;
		protected System.Web.UI.WebControls.TextBox txtProcessID;
		protected System.Web.UI.WebControls.TextBox txtContractID;
		protected System.Web.UI.WebControls.TextBox txtHouseID;
		protected System.Web.UI.WebControls.LinkButton lbtProcess;
		protected System.Web.UI.WebControls.Image imgProcess;
		protected System.Web.UI.WebControls.LinkButton lbtPoundage;
		protected System.Web.UI.WebControls.Image imgPoungage;
		protected System.Web.UI.WebControls.LinkButton lbtNewContract;
		protected System.Web.UI.WebControls.Image imgNewContract;
		protected System.Web.UI.WebControls.LinkButton lbtNewHouse;
		protected System.Web.UI.WebControls.Image imgNewHouse;
		protected System.Web.UI.WebControls.LinkButton lbtCheck;
		protected System.Web.UI.WebControls.Image imgCheck;
		protected System.Web.UI.WebControls.LinkButton lbtApply;
		protected System.Web.UI.WebControls.Image imgApply;
		protected System.Web.UI.WebControls.LinkButton lbtHouse;
		protected System.Web.UI.WebControls.Image imgHouse;
		protected Label Label1;
		protected ImageButton ImageButton1;

		protected System.Web.UI.WebControls.Label lblHouseName;
		protected System.Web.UI.HtmlControls.HtmlGenericControl Div2;

		
		
		private void Page_Load(object sender, System.EventArgs e)
		{
			
		}

		#region Web Form Designer generated code
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: This call is required by the ASP.NET Web Form Designer.
			//
			InitializeComponent();
			base.OnInit(e);

			// CALDETEC_PageInit on PageBase runs only after the designer has wired the handlers
			// and the base init has run, and it receives this page as its argument.
			base.CALDETEC_PageInit(this);
		}
		
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{    
			this.lbtApply.Click += new System.EventHandler(this.lbtApply_Click);
			this.lbtCheck.Click += new System.EventHandler(this.lbtCheck_Click);
			this.lbtNewHouse.Click += new System.EventHandler(this.lbtNewHouse_Click);
			this.lbtNewContract.Click += new System.EventHandler(this.lbtNewContract_Click);
			this.lbtPoundage.Click += new System.EventHandler(this.lbtPoundage_Click);
			this.lbtProcess.Click += new System.EventHandler(this.lbtProcess_Click);
			this.ibtHouseOpen.Click += new System.Web.UI.ImageClickEventHandler(this.ibtHouseOpen_Click);
			this.ibtApplyOpen.Click += new System.Web.UI.ImageClickEventHandler(this.ibtApplyOpen_Click);
			this.ibtCheckOpen.Click += new System.Web.UI.ImageClickEventHandler(this.ibtCheckOpen_Click);
			this.ibtNewHouseOpen.Click += new System.Web.UI.ImageClickEventHandler(this.ibtNewHouseOpen_Click);
			this.ibtNewContractOpen.Click += new System.Web.UI.ImageClickEventHandler(this.ibtNewContractOpen_Click);
			this.ibtPoundageOpen.Click += new System.Web.UI.ImageClickEventHandler(this.ibtPoundageOpen_Click);
			this.ibtProcessOpen.Click += new System.Web.UI.ImageClickEventHandler(this.ibtProcessOpen_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion
		/// <summary>
		/// Section numbers used by all fourteen handlers: 0 house, 1 apply, 2 check, 3 new house, 4
		/// new contract, 5 poundage, 6 process. The link button and the image button of a section
		/// send the same number, so either one toggles it.
		/// </summary>
		private void lbtHouse_Click(object sender, System.EventArgs e)
		{
			Setup(0);
		}

		private void lbtApply_Click(object sender, System.EventArgs e)
		{
			Setup(1);				
		}

		private void lbtCheck_Click(object sender, System.EventArgs e)
		{
			Setup(2);				
		}

		private void lbtNewHouse_Click(object sender, System.EventArgs e)
		{
			Setup(3);				
		}

		private void lbtNewContract_Click(object sender, System.EventArgs e)
		{
			Setup(4);				
		}

		private void lbtPoundage_Click(object sender, System.EventArgs e)
		{
			Setup(5);				
		}

		private void lbtProcess_Click(object sender, System.EventArgs e)
		{	
			Setup(6);		
		}

		/// <summary>
		/// The image buttons repeat the link buttons' mapping; both ways into a section end in the
		/// same Setup call, so the two always act alike.
		/// </summary>
		private void ibtHouseOpen_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			Setup(0);				
		}

		private void ibtApplyOpen_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			Setup(1);				
		}
		
		private void ibtCheckOpen_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			Setup(2);				
		}
		
		private void ibtNewHouseOpen_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			Setup(3);				
		}
		
		private void ibtNewContractOpen_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			Setup(4);				
		}
		
		private void ibtPoundageOpen_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			Setup(5);			
		}
		
		private void ibtProcessOpen_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			Setup(6);	
		}
		/// <summary>
		/// Setup the page, and load data
		/// </summary>
		private void Setup(int nSetupNo)
		{
			// Any exception thrown inside is discarded, so a section toggled before the failure
			// stays toggled while later indicators keep their old images.
			try
			{
				// Only the chosen section changes; numbers outside 0 to 6 match no case and change
				// no panel, yet the indicator pass below still runs. Sections are independent, so
				// several can be open at once.
				switch(nSetupNo)
				{
					case 0:	
						// Flipping Visible works across requests because a control's Visible value
						// is kept in view state: a hidden house panel clicked once opens, and
						// clicked again closes.
						this.pnlHouseInfo.Visible =!this.pnlHouseInfo.Visible ;
						break;
					case 1:	
						this.pnlApplyInfo.Visible =!this.pnlApplyInfo.Visible ;
						break;
					case 2:	
						this.pnlChechInfo.Visible =!this.pnlChechInfo.Visible ;
						break;						
					case 3:	
						this.pnlNewHouseInfo.Visible =!this.pnlNewHouseInfo.Visible ;
						break;						
					case 4:	
						this.pnlNewContractInfo.Visible =!this.pnlNewContractInfo.Visible ;
						break;						
					case 5:	
						this.pnlPoundageInfo.Visible =!this.pnlPoundageInfo.Visible ;
						break;						
					case 6:	
						this.pnlProcessInfo.Visible=!this.pnlProcessInfo.Visible ;
						break;	
					
				}
			
				// Every section's indicator is recomputed, not just the toggled one, so the images
				// always match the panels. Example: with only the house section open, Setup(1)
				// opens apply; imgHouse and imgApply are then both shown and ibtHouseOpen and
				// ibtApplyOpen both get tan-08.gif, while the five closed sections get tan-07.gif
				// and hidden images.
				if(this.pnlHouseInfo.Visible)
				{
					imgHouse.Visible =true;
					this.ibtHouseOpen.ImageUrl ="../../Images/tan-08.gif";
				}
				else
				{
					imgHouse.Visible =false; 
					this.ibtHouseOpen.ImageUrl ="../../Images/tan-07.gif";
				}
				
				if(this.pnlApplyInfo.Visible)
				{
					imgApply.Visible =true;
					this.ibtApplyOpen.ImageUrl ="../../Images/tan-08.gif";
				}
				else
				{
					imgApply.Visible =false;
					this.ibtApplyOpen.ImageUrl ="../../Images/tan-07.gif";
				}
				
				if(this.pnlChechInfo.Visible)
				{
					imgCheck.Visible =true;
					this.ibtCheckOpen.ImageUrl ="../../Images/tan-08.gif";
				}
				else
				{
					imgCheck.Visible =false;
					this.ibtCheckOpen.ImageUrl ="../../Images/tan-07.gif";
				}
				
				if(this.pnlNewHouseInfo.Visible)
				{
					imgNewHouse.Visible =true;
					this.ibtNewHouseOpen.ImageUrl ="../../Images/tan-08.gif";
				}
				else
				{
					imgNewHouse.Visible =false;
					this.ibtNewHouseOpen.ImageUrl ="../../Images/tan-07.gif";
				}
				
				if(this.pnlNewContractInfo.Visible)
				{
					imgNewContract.Visible =true;
					this.ibtNewContractOpen.ImageUrl ="../../Images/tan-08.gif";
				}
				else
				{
					imgNewContract.Visible =false;
					this.ibtNewContractOpen.ImageUrl ="../../Images/tan-07.gif";
				}
				
				if(this.pnlPoundageInfo.Visible)
				{
					imgPoungage.Visible =true;
					this.ibtPoundageOpen.ImageUrl ="../../Images/tan-08.gif";
				}
				else
				{
					imgPoungage.Visible =false;
					this.ibtPoundageOpen.ImageUrl ="../../Images/tan-07.gif";
				}
				
				// Process is the last section; throughout this pass tan-08.gif always marks an
				// open panel and tan-07.gif a closed one.
				if(this.pnlProcessInfo.Visible)
				{
					imgProcess.Visible =true;
					this.ibtProcessOpen.ImageUrl ="../../Images/tan-08.gif";
				}
				else
				{
					imgProcess.Visible =false;
					this.ibtProcessOpen.ImageUrl ="../../Images/tan-07.gif";

				}
			}
			catch
			{
			}
		}

	}
}
