/*
 * A user control that shows and edits one building region record. It loads a record by ID into its
 * text boxes, clears them for a new record, enables or disables them, and saves or deletes through
 * HouseMaintanceMng before asking the hosting RegionManage page to rebind its grid. The txtStatus
 * text box holds "AddNew" or "Modify" and decides whether SaveRecord inserts or updates, while
 * txtnRegionID and txtProject carry the IDs between postbacks. A picture is uploaded through a
 * selection panel into the application's HousePicture folder, and the resulting URL in imgPicture1
 * is what gets saved with the record. ParentPage is only set in Page_Load, so the save and delete
 * paths depend on Load having run.
 */
using System;
using System.Drawing;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Web.UI;
using CALDETEC.Common.Data;
using CALDETEC.Common.Debug;
using CALDETEC.Web.Toolkit;
using CALDETEC.Web.Configuration;
using CALDETEC.DataAccess;
using CALDETEC.BusinessRules;

namespace CALDETEC.Web.ProjectSetting.HouseMaintenance
{
	/// <summary>
	/// The protected control fields are bound by ID to the controls declared in the matching .ascx
	/// markup, so an ID renamed in one place must be renamed in the other.
	/// </summary>
	public abstract class UCRegionDetail : System.Web.UI.UserControl
	{
		#region 控件成员定义
		protected System.Web.UI.WebControls.Label lblsRegionName;
		protected System.Web.UI.WebControls.TextBox txtsRegionName;
		protected System.Web.UI.WebControls.Label Label5;
		/// <summary>
		/// Holds the edit mode: NewRecord sets "AddNew", and loading, inserting or deleting a
		/// record sets "Modify"; SaveRecord branches on this text.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtStatus;
		/// <summary>
		/// Project ID as text; UpRecord and DelRecord parse it back, and InsRecord fills it from
		/// its argument.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtProject;
		protected System.Web.UI.WebControls.TextBox txtProjectName;
		/// <summary>
		/// Region ID of the loaded record, empty after NewRecord; it is never editable, because
		/// UnLockUC also leaves it disabled.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtnRegionID;
		protected System.Web.UI.WebControls.Label lblsPeriodNo;
		protected System.Web.UI.WebControls.TextBox txtsPeriodNo;
		protected System.Web.UI.WebControls.Label lbldlBuildArea;
		protected System.Web.UI.WebControls.TextBox txtdlBuildArea;
		protected System.Web.UI.WebControls.RegularExpressionValidator revBuildArea;
		protected System.Web.UI.WebControls.Label lblsRegionCode;
		protected System.Web.UI.WebControls.TextBox txtsRegionCode;
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.Label lbldlUseArea;
		protected System.Web.UI.WebControls.TextBox txtdlUseArea;
		protected System.Web.UI.WebControls.RegularExpressionValidator revUserArea;
		protected System.Web.UI.WebControls.Label lbldtStartTime;
		protected System.Web.UI.WebControls.TextBox txtdtStartTime;
		protected System.Web.UI.WebControls.Label lbldlGreenArea;
		protected System.Web.UI.WebControls.TextBox txtdlGreenArea;
		protected System.Web.UI.WebControls.RegularExpressionValidator revGreenArea;
		protected System.Web.UI.WebControls.Label lbldtFinishTime;
		protected System.Web.UI.WebControls.TextBox txtdtFinishTime;
		protected System.Web.UI.WebControls.Label lbldlHouseAmount;
		protected System.Web.UI.WebControls.TextBox txtdlHouseAmount;
		protected System.Web.UI.WebControls.RegularExpressionValidator revHouseAmount;
		protected System.Web.UI.WebControls.Label lblsPlace;
		protected System.Web.UI.WebControls.TextBox txtsPlace;
		protected System.Web.UI.WebControls.Label lbldlPriceExpected;
		protected System.Web.UI.WebControls.TextBox txtdlPriceExpected;
		protected System.Web.UI.WebControls.RegularExpressionValidator revPriceExpect;
		protected System.Web.UI.WebControls.Label lblsDescription;
		protected System.Web.UI.WebControls.TextBox txtsDescription;
		protected System.Web.UI.WebControls.Label lblsPlanePicture;
		protected System.Web.UI.WebControls.Image imgPicture1;
		protected System.Web.UI.WebControls.Button btnUpLoad1;
		protected System.Web.UI.WebControls.Button btnClear1;
		protected System.Web.UI.WebControls.ValidationSummary ValidationSummary1;
		protected System.Web.UI.WebControls.RequiredFieldValidator rfvReginName;
		protected System.Web.UI.WebControls.RequiredFieldValidator rfvRegionCode;
		protected System.Web.UI.WebControls.RangeValidator rgvStarttime;
		protected System.Web.UI.WebControls.RangeValidator rgvEndtime;
		protected System.Web.UI.WebControls.Label Label2;
		protected System.Web.UI.WebControls.ImageButton ibtUpPic;
		protected System.Web.UI.WebControls.ImageButton ibtCnlPic;
		protected System.Web.UI.WebControls.Panel pnlSelPic;
		/// <summary>
		/// Holds "0" while the picture panel is open and "-1" after upload or cancel; UpLoadFile
		/// reads it, though both of its switch branches set the same image.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtPicno;
		#endregion

		/// <summary>
		/// Set by casting the hosting page in Page_Load, so the control can only sit on a
		/// RegionManage page; any other page makes the cast throw InvalidCastException.
		/// </summary>
		private RegionManage ParentPage;

		#region 页面加载
		private void Page_Load(object sender, System.EventArgs e)
		{
			this.ParentPage = (RegionManage)this.Page;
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
		
		private void InitializeComponent()
		{
			this.btnUpLoad1.Click += new System.EventHandler(this.btnUpLoad1_Click);
			this.btnClear1.Click += new System.EventHandler(this.btnClear1_Click);
			this.ibtUpPic.Click += new System.Web.UI.ImageClickEventHandler(this.ibtUpPic_Click);
			this.ibtCnlPic.Click += new System.Web.UI.ImageClickEventHandler(this.ibtCnlPic_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		#region 自定义成员
		/// <summary>
		/// Loads one region through three parallel one-element arrays (field list, column,
		/// condition) and copies the first returned row into the controls.
		/// </summary>
		public void DataRefash(int nRegionID)
		{
			#region 初始化
            String[] Sfields = new String[1];
			String[] STables = new String[1];
			String[] SWhere = new String[1];

			Sfields[0] = "*";
			// Despite the array name, the entry is the nRegionID column, paired by position with
			// the condition in SWhere; for ID 12 the condition becomes "=12".
			STables[0] = "nRegionID";
			SWhere[0] = "=" + nRegionID.ToString();
			TraceDebug.nWriteLog(0,"项目：小区:界面层","DataRefash",Sfields);
			TraceDebug.nWriteLog(0,"项目：小区:界面层","DataRefash",STables);
			TraceDebug.nWriteLog(0,"项目：小区:界面层","DataRefash",SWhere);
			#endregion
			

			#region 数据更新初始化
			BuildingRegionsDB myDB = new BuildingRegionsDB();
			BuildingRegionsDetail[] myDataArray;
			
			myDataArray = myDB.GetBuildingRegionsInfo(Sfields,STables,SWhere);
			
			// A null result returns early and leaves every control, including txtStatus, as it
			// was.
			if (myDataArray == null)
				return;

			TraceDebug.nWriteLog(0,"项目：小区:界面层","DataRefash",myDataArray,typeof(BuildingRegionsDetail));

			#endregion
			

			#region 数据更新
			//nRegionID
			txtnRegionID.Text=myDataArray[0].nRegionID.ToString();
			txtsRegionCode.Text=myDataArray[0].sRegionCode;
			txtsRegionName.Text=myDataArray[0].sRegionName;
			txtsPeriodNo.Text= myDataArray[0].sPeriodNo;
			// ToShortDateString and the later DateTime.Parse both use the current culture, so the
			// text round-trips only while that culture stays the same.
			txtdtStartTime.Text = myDataArray[0].dtStartTime.ToShortDateString();
			txtdtFinishTime.Text = myDataArray[0].dtFinishTime.ToShortDateString();
			txtdlBuildArea.Text = myDataArray[0].dlBuildArea.ToString();
			txtdlUseArea.Text = myDataArray[0].dlUseArea.ToString();
			txtdlGreenArea.Text = myDataArray[0].dlGreenArea.ToString();
			txtdlHouseAmount.Text = myDataArray[0].dlHouseAmount.ToString();
			txtdlPriceExpected.Text = myDataArray[0].dlPriceExpected.ToString();
			txtsPlace.Text = myDataArray[0].sPlace;
			// The stored picture URL goes straight into the image, and InsRecord and UpRecord read
			// it back from there when saving.
			this.imgPicture1.ImageUrl = myDataArray[0].sPlanePicture;
			txtsDescription.Text = myDataArray[0].sDescription;
			txtProject.Text = myDataArray[0].nProjectID.ToString();
			txtProjectName.Text = myDataArray[0].sProjectName;

			 
			// Marking the form "Modify" makes the next SaveRecord update this record rather than
			// insert a new one.
			txtStatus.Text =  "Modify";

			#endregion
		}

		/// <summary>
		/// Puts the form into read-only display and hides the picture buttons; txtProject and
		/// txtProjectName are left untouched.
		/// </summary>
		public void LockUC()
		{
			txtnRegionID.Enabled = false;
			txtsRegionCode.Enabled= false;
			txtsRegionName.Enabled= false;
			txtsPeriodNo.Enabled= false;
			txtdtStartTime.Enabled = false;
			txtdtFinishTime.Enabled = false;
			txtdlBuildArea.Enabled = false;
			txtdlUseArea.Enabled = false;
			txtdlGreenArea.Enabled = false;
			txtdlHouseAmount.Enabled = false;
			txtdlPriceExpected.Enabled = false;
			txtsPlace.Enabled = false;
			txtsDescription.Enabled = false;
			btnClear1.Visible=false;
			btnUpLoad1.Visible=false;
		}
		public void UnLockUC()
		{
			
			txtnRegionID.Enabled = false;
			txtsRegionCode.Enabled= true;
			txtsRegionName.Enabled= true;
			txtsPeriodNo.Enabled= true;
			txtdtStartTime.Enabled = true;
			txtdtFinishTime.Enabled = true;
			txtdlBuildArea.Enabled = true;
			txtdlUseArea.Enabled = true;
			txtdlGreenArea.Enabled = true;
			txtdlHouseAmount.Enabled = true;
			txtdlPriceExpected.Enabled = true;
			txtsPlace.Enabled = true;
			txtsDescription.Enabled = true;
			btnClear1.Visible=true;
			btnUpLoad1.Visible=true;
		}
		/// <summary>
		/// Resets the form for an insert: dates default to today, numeric fields to "0.0", and the
		/// image to the default picture. Enabled state is not changed here, so callers use UnLockUC
		/// separately.
		/// </summary>
		public void NewRecord()
		{
			txtnRegionID.Text="";
			txtsRegionCode.Text="";
			txtsRegionName.Text="";
			txtsPeriodNo.Text="";
			txtdtStartTime.Text = System.DateTime.Today.Date.ToShortDateString();
			txtdtFinishTime.Text = System.DateTime.Today.Date.ToShortDateString();
			txtdlBuildArea.Text = "0.0";
			txtdlUseArea.Text = "0.0";
			txtdlGreenArea.Text = "0.0";
			txtdlHouseAmount.Text = "0.0";
			txtdlPriceExpected.Text = "0.0";
			txtsPlace.Text = "";
			txtsDescription.Text = "";
			txtProject.Text = "";
			txtProjectName.Text = "";
			this.imgPicture1.ImageUrl = "../../Images/PicDefault.gif";
			txtStatus.Text ="AddNew";
		}

		/// <summary>
		/// Any status other than "AddNew", including empty, goes to UpRecord. nProjectID is used
		/// only for inserts, because an update reads the project from txtProject.
		/// </summary>
		public void SaveRecord(int nProjectID )
		{
			if(txtStatus.Text =="AddNew")
				InsRecord(nProjectID);
			else
				UpRecord();
		}
		/// <summary>
		/// Returns silently if either ID text is not an integer, as after NewRecord. On a zero
		/// return it rebinds the grid and leaves a blank, locked form with status "Modify";
		/// otherwise it writes an alert built from the error code.
		/// </summary>
		public void DelRecord()
		{
            CheckData myCheck=new  CheckData();
			if (!myCheck.IfStrToInt(txtnRegionID.Text))
				return;
			if (!myCheck.IfStrToInt(txtProject.Text))
				return;
			int nRegionID = int.Parse(txtnRegionID.Text);
			int nProjectID = int.Parse(txtProject.Text);
			TraceDebug.nWriteLog(0,"项目：小区:界面层","DelRecord","DelRecordID: "+nRegionID.ToString());
			// Operator details come from a new PageBase instance and are passed to every business
			// call in this control.
			OperatorDetail myOperator = new CALDETEC.Web.PageBase().GetOperatorDetail();

			HouseMaintanceMng mdbproject = new HouseMaintanceMng();
			int nReturn = mdbproject.nDeleteRegion(nRegionID,myOperator);
			TraceDebug.nWriteLog(0,"项目：小区:界面层","DelRecord","Return: "+nReturn.ToString());
			
			if(nReturn==0)
			{
				ParentPage.RefrashDataGridBind(nProjectID);
				NewRecord();
				txtStatus.Text ="Modify";
				LockUC();
			}
			else
			{
				// Response.Write puts the alert script into the response ahead of the page's own
				// markup.
				String sErrMsg = "<script language= javascript>alert('操作数据库错误："+CheckData.nErrorNoToErrorString(nReturn)+"');</script>";
				Response.Write(sErrMsg);
			}
		}
		/// <summary>
		/// Page.IsValid reflects the required, range and regular-expression validators, and ASP.NET
		/// throws if it is read before validation has run.
		/// </summary>
		public void InsRecord(int nProjectID)
		{
			if(this.Page.IsValid == true)
			{
				#region 初始化小区
				CALDETEC.Common.Data.BuildingRegionsDetail myData = new CALDETEC.Common.Data.BuildingRegionsDetail();
                CALDETEC.Web.Toolkit.CheckData myCheck=new CALDETEC.Web.Toolkit.CheckData();
				
				// Storing the project ID here lets a later update or delete of the new record
				// parse it back.
				txtProject.Text = nProjectID.ToString();
				myData.nProjectID = nProjectID;
				myData.sRegionCode=txtsRegionCode.Text;
				myData.sRegionName=txtsRegionName.Text;
				myData.sPeriodNo=txtsPeriodNo.Text;
				myData.sPlace=txtsPlace.Text;
				myData.sPlanePicture = imgPicture1.ImageUrl ;
				myData.sDescription=txtsDescription.Text;
				// A value that fails its check is skipped, so that property keeps whatever a new
				// BuildingRegionsDetail holds instead of raising an error.
				if (myCheck.IfStrtoDateTime(txtdtStartTime.Text))
					myData.dtStartTime = DateTime.Parse(txtdtStartTime.Text);
				if (myCheck.IfStrtoDateTime(txtdtFinishTime.Text))
					myData.dtFinishTime = DateTime.Parse(txtdtFinishTime.Text);
				if (myCheck.IfStrToDecimal(txtdlBuildArea.Text))
					myData.dlBuildArea = Decimal.Parse(txtdlBuildArea.Text);
				if (myCheck.IfStrToDecimal(txtdlUseArea.Text))
					myData.dlUseArea = Decimal.Parse(txtdlUseArea.Text);
				if (myCheck.IfStrToDecimal(txtdlGreenArea.Text))
					myData.dlGreenArea = Decimal.Parse(txtdlGreenArea.Text);
				if (myCheck.IfStrToDecimal(txtdlHouseAmount.Text))
					myData.dlHouseAmount = Decimal.Parse(txtdlHouseAmount.Text);
				if (myCheck.IfStrToDecimal(txtdlPriceExpected.Text))
					myData.dlPriceExpected = Decimal.Parse(txtdlPriceExpected.Text);
				
				#endregion
				TraceDebug.nWriteLog(0,"项目：小区:界面层","InsRecord",myData,myData.GetType());
				#region 数据库操作

				OperatorDetail myOperator = new CALDETEC.Web.PageBase().GetOperatorDetail();
				
				HouseMaintanceMng mdbproject = new HouseMaintanceMng();
				int nReturn = mdbproject.nInsertRegion(myData,myOperator);
				TraceDebug.nWriteLog(0,"项目：小区:界面层","InsRecord","Return: "+nReturn.ToString());
				
				// A non-negative return is taken as the new region ID and a negative one as an
				// error code; a return of 57, for example, puts "57" in txtnRegionID and reloads
				// record 57. Update and delete accept only 0.
				if(nReturn >= 0)
				{
					txtnRegionID.Text = nReturn.ToString();
					txtStatus.Text ="Modify";
					// Reloading from the database shows the values as stored, including the
					// project name, which the form does not collect.
					DataRefash(nReturn);
					ParentPage.RefrashDataGridBind(nProjectID);
					LockUC();

				}
				else
				{
					String sErrMsg = "<script language= javascript>alert('操作数据库错误："+CheckData.nErrorNoToErrorString(nReturn)+"');</script>";
					Response.Write(sErrMsg);
				}
				#endregion
			}
			else
			{
				String sErrMsg = "<script language= javascript>alert('数据不完整！');</script>";
				Response.Write(sErrMsg);
			}
		}
		/// <summary>
		/// Requires txtnRegionID and txtProject to hold integers, as they do after DataRefash;
		/// otherwise int.Parse throws a FormatException before any validation message.
		/// </summary>
		public void UpRecord()
		{
			if(this.Page.IsValid == true)
			{
				#region 初始化小区
                CALDETEC.Common.Data.BuildingRegionsDetail myData = new CALDETEC.Common.Data.BuildingRegionsDetail();
				CheckData myCheck=new CheckData();
				
				int nRegionID = int.Parse(txtnRegionID.Text);
				myData.nRegionID=nRegionID;
				int nProjectID = int.Parse(txtProject.Text);
				myData.nProjectID = nProjectID;
				myData.sRegionCode=txtsRegionCode.Text;
				myData.sRegionName=txtsRegionName.Text;
				myData.sPeriodNo=txtsPeriodNo.Text;
				myData.sPlace=txtsPlace.Text;
				myData.sPlanePicture = imgPicture1.ImageUrl ;
				myData.sDescription=txtsDescription.Text;
                if (myCheck.IfStrtoDateTime(txtdtStartTime.Text))
					myData.dtStartTime = DateTime.Parse(txtdtStartTime.Text);
				if (myCheck.IfStrtoDateTime(txtdtFinishTime.Text))
					myData.dtFinishTime = DateTime.Parse(txtdtFinishTime.Text);
				if (myCheck.IfStrToDecimal(txtdlBuildArea.Text))
					myData.dlBuildArea = Decimal.Parse(txtdlBuildArea.Text);
				if (myCheck.IfStrToDecimal(txtdlUseArea.Text))
					myData.dlUseArea = Decimal.Parse(txtdlUseArea.Text);
				if (myCheck.IfStrToDecimal(txtdlGreenArea.Text))
					myData.dlGreenArea = Decimal.Parse(txtdlGreenArea.Text);
				if (myCheck.IfStrToDecimal(txtdlHouseAmount.Text))
					myData.dlHouseAmount = Decimal.Parse(txtdlHouseAmount.Text);
				if (myCheck.IfStrToDecimal(txtdlPriceExpected.Text))
					myData.dlPriceExpected = Decimal.Parse(txtdlPriceExpected.Text);

				TraceDebug.nWriteLog(0,"项目：小区:界面层","UpRecord",myData,myData.GetType());
				#endregion
				#region 数据库操作
				OperatorDetail myOperator = new CALDETEC.Web.PageBase().GetOperatorDetail();
				
				HouseMaintanceMng mdbproject = new HouseMaintanceMng();
				int nReturn = mdbproject.nUpdateRegion(myData,myOperator);
				TraceDebug.nWriteLog(0,"项目：小区:界面层","UpRecord","Return: "+nReturn.ToString());
				
				if(nReturn == 0)
				{
					DataRefash(nRegionID);
					ParentPage.RefrashDataGridBind(nProjectID);
					LockUC();
				}
				else
				{
					String sErrMsg = "<script language= javascript>alert('操作数据库错误："+CheckData.nErrorNoToErrorString(nReturn)+"');</script>";
					Response.Write(sErrMsg);
				}
				#endregion
			}
			else
			{
				String sErrMsg = "<script language= javascript>alert('数据不完整或类型不对！');</script>";
				Response.Write(sErrMsg);
			}
		}
		/// <summary>
		/// A server-side check that fails at the first blank required field, or at the first date
		/// or decimal text that does not parse, and returns true only when every check passes.
		/// </summary>
		private bool bCheckPageValid()
		{
			TraceDebug.nWriteLog(0,"小区设置","bCheckPageValid","Check Valid");

			bool bValid= false;
			CheckData myCheck= new CheckData();
			
			if (txtsRegionName.Text.Trim().Length == 0)
				return bValid;
			if (txtsRegionCode.Text.Trim().Length == 0)
				return bValid;
			if (txtdtStartTime.Text.Trim().Length == 0)
				return bValid;
			if (txtdtFinishTime.Text.Trim().Length == 0)
				return bValid;
			if (txtdlBuildArea.Text.Trim().Length == 0)
				return bValid;
			if (txtdlUseArea.Text.Trim().Length == 0)
				return bValid;
			if (txtdlGreenArea.Text.Trim().Length == 0)
				return bValid;
			if (txtdlHouseAmount.Text.Trim().Length == 0)
				return bValid;
			if (txtdlPriceExpected.Text.Trim().Length == 0)
				return bValid;
			if (!myCheck.IfStrtoDateTime(txtdtStartTime.Text))
				return bValid;
			if (!myCheck.IfStrtoDateTime(txtdtFinishTime.Text))
				return bValid;
			if (!myCheck.IfStrToDecimal(txtdlBuildArea.Text))
				return bValid;
			if (!myCheck.IfStrToDecimal(txtdlUseArea.Text))
				return bValid;
			if (!myCheck.IfStrToDecimal(txtdlGreenArea.Text))
				return bValid;
			if (!myCheck.IfStrToDecimal(txtdlHouseAmount.Text))
				return bValid;
			if (!myCheck.IfStrToDecimal(txtdlPriceExpected.Text))
				return bValid;
		
			bValid=true;
			return bValid;
		}
		#endregion



		/// <summary>
		/// Only the URL is cleared, so the next save stores an empty picture path; any uploaded
		/// file stays on disk.
		/// </summary>
		private void btnClear1_Click(object sender, System.EventArgs e)
		{
			imgPicture1.ImageUrl = "";
		}


		private void btnUpLoad1_Click(object sender, System.EventArgs e)
		{
			pnlSelPic.Visible = true;
			txtPicno.Text = "0";
		}
		/// <summary>
		/// Hides the panel first, then resets the slot marker only after UpLoadFile has read it.
		/// </summary>
		private void ibtUpPic_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			pnlSelPic.Visible = false;
			UpLoadFile();
			txtPicno.Text = "-1";
		}
		private void ibtCnlPic_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			pnlSelPic.Visible = false;
			txtPicno.Text = "-1";
		}
		/// <summary>
		/// Takes the first posted file and names it by the current time, with the year padded to
		/// four digits, the other parts to two, and the milliseconds appended unpadded.
		/// </summary>
		private void UpLoadFile()
		{
			int nPic = int.Parse(txtPicno.Text);
			if(Request.Files.Count>0)
			{
				String sDatetime = DateTime.Now.Year.ToString("0000") + DateTime.Now.Month.ToString("00") + DateTime.Now.Day.ToString("00")
					+ DateTime.Now.Hour.ToString("00") + DateTime.Now.Minute.ToString("00") + DateTime.Now.Second.ToString("00") 
					+ DateTime.Now.Millisecond.ToString();
          
				try
				{
					HttpPostedFile f = Request.Files.Get(0);
					// Keeps only the text after the last backslash; for a bare name LastIndexOf
					// gives -1, so nPos is 0 and the whole name is kept.
					int nPos = f.FileName.LastIndexOf("\\") +1;
					String sFileName = f.FileName.Substring(nPos,f.FileName.Length - nPos);
					String sFex = "";
					int nExPos = -1;
					// The client extension is taken only when the dot is not the first character,
					// so a name like ".png" yields an empty extension.
					if(sFileName.LastIndexOf(".") > 0)
					{
						nExPos    = sFileName.LastIndexOf(".");
						sFex      =  sFex + sFileName.Substring(nExPos,sFileName.Length - nExPos) ;
					}
					// Decoding the upload confirms it is an image; Image.FromStream throws
					// ArgumentException for non-image data, which the catch below turns into an
					// alert.
					sFex = GetImageExtension(f.InputStream, sFex);
					if(sFex == null)
						return;
					// Rewinds the input stream that the decoding step has read.
					f.InputStream.Position = 0;
					sFileName = sDatetime + sFex;

					String sReqUrl = Request.Url.ToString();
					String sFilePath = Request.ApplicationPath;
					// The URL is relative to this control's folder, two levels below the
					// application root, while the file itself is saved under the application
					// root's HousePicture folder.
					String sUrl = "../../HousePicture/"+ sFileName ;

					sFilePath = Server.MapPath(sFilePath);
					sFilePath = sFilePath+"\\HousePicture";
					if(!System.IO.Directory.Exists(sFilePath)) 
						System.IO.Directory.CreateDirectory(sFilePath);
					 
					String sSaveFileName= sFilePath + "\\" + sFileName;
					f.SaveAs(sSaveFileName);

					switch(nPic)
					{
						case 0:
							imgPicture1.ImageUrl = sUrl;
							break;
						default:
							imgPicture1.ImageUrl = sUrl;
							break;
					}

				}
				catch (System.ArgumentException error)
				{
					String sErrMsg = "<script language= javascript>alert('图片上传失败！');</script>";
					Response.Write(sErrMsg);
				}
			}
		}
		/// <summary>
		/// Finds the GDI+ decoder whose format ID matches the decoded image. If the client
		/// extension is among that codec's patterns it is returned unchanged; otherwise the first
		/// pattern is returned. For example, ".jpeg" on JPEG data stays ".jpeg", while ".gif" on
		/// PNG data becomes ".png".
		/// </summary>
		private static String GetImageExtension(System.IO.Stream stream, String sClientExt)
		{
			using(System.Drawing.Image img = System.Drawing.Image.FromStream(stream))
			{
				foreach(System.Drawing.Imaging.ImageCodecInfo codec in System.Drawing.Imaging.ImageCodecInfo.GetImageDecoders())
				{
					if(codec.FormatID != img.RawFormat.Guid)
						continue;
					String[] sExts = codec.FilenameExtension.Split(';');
					foreach(String sExt in sExts)
					{
						// Codec patterns look like "*.PNG", so trimming the asterisk leaves
						// ".PNG", which compares case-insensitively with the client's ".png".
						if(String.Compare(sExt.Trim().TrimStart('*'), sClientExt, true) == 0)
							return sClientExt;
					}
					// Returns on the first matching codec, lower-cased, so later decoders are
					// never examined.
					return sExts[0].Trim().TrimStart('*').ToLower();
				}
			}
			// Null means no decoder matched the image format, and UpLoadFile then returns without
			// saving.
			return null;
		}
	}
}
