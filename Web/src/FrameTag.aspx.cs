/*
 * Lets a logged-in user add tags to an album, up to five per user, where the album id arrives
 * encrypted in the aid query value. On first load, Page_Load and DataBindPage check login and the
 * user's tag count, and disable the input once five tags exist. btnAdd_Click repeats the same
 * login and count checks, saves each new tag, then rebuilds the album's joined tag list. Both
 * paths fill the shared user and album fields, and info holds the status message for the page.
 */
using System;
using System.Collections;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using DataAccess;
using Common;
using Facade;

public class FrameTag : System.Web.UI.Page {
	#region Fields
	/// <summary>
	/// Status message set by both paths; after a save with fb present it also holds a script
	/// element.
	/// </summary>
	protected string info;
	protected string userid;
	protected int useridx;
	protected int aid;

	protected System.Web.UI.HtmlControls.HtmlHead Head1;
	protected System.Web.UI.WebControls.TextBox txtTag;
	protected System.Web.UI.WebControls.Button btnAdd;
	protected System.Web.UI.HtmlControls.HtmlForm form1;
	#endregion

	#region Method
	protected void Page_Load(object sender, System.EventArgs e)
	{
		if(!IsPostBack )
		{
			// A missing aid stops at the message, and DataBindPage is never reached, so the
			// controls stay enabled.
			if(js.GetQuertString("aid")==null)
			{
				info= "参数不全!";
			}
			else
			{
				DataBindPage();
			}				
			
		}
	}

	public void DataBindPage()
	{
		userid = MediaUtil.ReturnUserIDX().ToString();
		useridx = MediaUtil.ReturnUserIDX();
		// Convert.ToInt32 throws if the decrypted text is not a number, and this runs before the
		// login check.
		aid = Convert.ToInt32( encrypttools.Decrypt(js.GetQuertString("aid").ToString(), encrypttools.myKey));
		if(useridx == 0 || userid == "")
		{
			// The current absolute address is URL-encoded so it can travel as the go value to the
			// login page.
			string url  = Server.UrlEncode(HttpContext.Current.Request.Url.AbsoluteUri);						
			js.Redirct("FrameLogin.aspx?go="+url);
			return;
		}
		int cnt = ActionSystem.AlbumGetTagsCountByUser(aid, userid);
		// More than four existing tags means the five-tag limit is reached; for example, a cnt of
		// 5 disables both controls.
		if(cnt >4 )
		{
			info="您已经加满5个标签不能再加了!";
			txtTag.Enabled = false;
			btnAdd.Enabled  = false;
			
		}
	}

	
	#endregion

	protected void btnAdd_Click(object sender, System.EventArgs e)
	{
		userid = MediaUtil.ReturnUserIDX().ToString();
		useridx = MediaUtil.ReturnUserIDX();
		aid = Convert.ToInt32( encrypttools.Decrypt(js.GetQuertString("aid").ToString(), encrypttools.myKey));

		if(useridx == 0 || userid == "")
		{
			string url  = Server.UrlEncode(HttpContext.Current.Request.Url.AbsoluteUri);						
			js.Redirct("FrameLogin.aspx?go="+url);
			return;
		}

		string photo = MediaUtil.ReturnUserPhoto();
		if(photo.Trim() == "")
		{
			photo = "http://images.example/nophoto.jpg";
		}
		// Full-width commas are turned into ASCII commas so either separator splits tags.
		string tags = txtTag.Text.Trim().Replace("，",",");
		int cnt = ActionSystem.AlbumGetTagsCountByUser(aid, userid);
		if(cnt >4 )
		{
			info="您已经加满5个标签不能再加了!";
			return;
		}

		ArrayList al = new ArrayList(tags.Split(','));
		// Only as many entries as there are free slots are taken; with cnt 3 and input "a,b,c",
		// tcnt is 2 and "c" is dropped.
		int tcnt = 5 - cnt;
		if(tcnt > al.Count)tcnt = al.Count;
		
		for(int i=0; i< tcnt; i++)
		{
			string tag = al[i].ToString().Trim();
			// Blank entries, for example from "a,,b", are not saved, but they still use one of the
			// tcnt places.
			if(tag != "" )
			{								
					
				ActionSystem.AlbumSetTag(aid,userid,photo,
					MediaUtil.HTMLEncode(tag));	
				
			}			
		}
		// With fb, the message also calls the parent-window function of that name; the name is
		// JavaScript-string-encoded before it goes into the script.
		if(js.GetQuertString("fb")!=null)
		{
			info=String.Format(@"<script type=""text/javascript"">parent[""{1}""]();</script>添加成功，您给该相册贡献了{0}个火点!",tcnt,
				HttpUtility.JavaScriptStringEncode(js.GetQuertString("fb").ToString()));
		}
		else
		{
			info=String.Format("添加成功，您给该相册贡献了{0}个火点!",tcnt);
		}
		// After saving, every tag name for the album is read back and stored as one comma-joined
		// string, so the stored list covers tags from all users.
		DataTable dt =ActionSystem.AlbumGetTagsByID(aid);
		string[] tagflow = new string[dt.Rows.Count];
		for(int i=0; i< dt.Rows.Count; i++)
		{
			tagflow[i]=dt.Rows[i]["tagname"].ToString();
		}
		ActionSystem.AlbumUpdateTagsView(aid,String.Join(",",tagflow));
		txtTag.Text = "";
	}
}
