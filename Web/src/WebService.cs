/*
 * Web service methods that each run one stored procedure on the Conn.fire2 connection and return
 * the result as XML. Paged methods pass PageIndex and PageSize as ints, and some add a type,
 * keyword or fid filter. Each fills a DataSet table named UserInfo and loads the DataSet's XML
 * text into a new XmlDocument. The element names in the reply therefore come from the DataSet,
 * table and column names.
 */
using System.Data;
using System.Data.SqlClient;
using System.Web.Services;
using System.Web.Services.Protocols;
using DataAccess;
using System.Xml;

/// <summary>
/// Service 的摘要说明。
/// </summary>
[WebService(Namespace="http://tempuri.org/")]
[WebServiceBinding(ConformsTo=WsiProfiles.BasicProfile1_1)]
public class WebService : System.Web.Services.WebService
{
	public WebService()
	{
	}
	#region 会员列表XML
	/// <summary>
	/// Unfiltered paged member list; the paging values go straight to the procedure, so whether
	/// pageIndex starts at 0 or 1 is decided there.
	/// </summary>
	[WebMethod(Description="我秀会员列表")]
	public XmlDocument GetInfo(int pageIndex,int pageSize)
	{	

		DataSet ds = new DataSet();
		// SqlDataAdapter.Fill opens a closed connection itself and closes it again, so no explicit
		// Open is needed.
		SqlDataAdapter da = new SqlDataAdapter("F2_Select_5ShowPhoto",Conn.fire2);
		da.SelectCommand.CommandType = CommandType.StoredProcedure;
		
		da.SelectCommand.Parameters.Add("@PageIndex", SqlDbType.Int,4); 
		da.SelectCommand.Parameters["@PageIndex"].Value=pageIndex;

		da.SelectCommand.Parameters.Add("@PageSize", SqlDbType.Int,4); 
		da.SelectCommand.Parameters["@PageSize"].Value=pageSize;

		// Each result set the procedure returns becomes a table; the first is named UserInfo and
		// later ones UserInfo1, UserInfo2 and so on.
		da.Fill(ds,"UserInfo");
		
		XmlDocument xmldoc=new XmlDocument();
		// GetXml writes the DataSet name as the root, one element per row and one child per
		// non-null column; null columns are left out.
		xmldoc.LoadXml(ds.GetXml());


		return xmldoc;
	}
    [WebMethod(Description = "会员分类筛选")]
	public XmlDocument GetInfoByType(int pageIndex,int pageSize,string type)
	{	

		DataSet ds = new DataSet();
		SqlDataAdapter da = new SqlDataAdapter("F2_Select_5ShowPhotoByType",Conn.fire2);
		da.SelectCommand.CommandType = CommandType.StoredProcedure;
		
		da.SelectCommand.Parameters.Add("@PageIndex", SqlDbType.Int,4); 
		da.SelectCommand.Parameters["@PageIndex"].Value=pageIndex;

		da.SelectCommand.Parameters.Add("@PageSize", SqlDbType.Int,4); 
		da.SelectCommand.Parameters["@PageSize"].Value=pageSize;

		// type is sent as a VarChar of size 50, so longer text is cut to 50 characters.
		da.SelectCommand.Parameters.Add("@type", SqlDbType.VarChar,50); 
		da.SelectCommand.Parameters["@type"].Value=type;

		da.Fill(ds,"UserInfo");
		
		XmlDocument xmldoc=new XmlDocument();
		xmldoc.LoadXml(ds.GetXml());
		return xmldoc;
	}
    [WebMethod(Description = "会员关键字查询")]
	public XmlDocument GetInfoByKey(int pageIndex,int pageSize,string key)
	{	

		DataSet ds = new DataSet();
		SqlDataAdapter da = new SqlDataAdapter("F2_Select_5ShowPhotoByKey",Conn.fire2);
		da.SelectCommand.CommandType = CommandType.StoredProcedure;
		
		da.SelectCommand.Parameters.Add("@PageIndex", SqlDbType.Int,4); 
		da.SelectCommand.Parameters["@PageIndex"].Value=pageIndex;

		da.SelectCommand.Parameters.Add("@PageSize", SqlDbType.Int,4); 
		da.SelectCommand.Parameters["@PageSize"].Value=pageSize;

		// The same 50-character VarChar limit applies to key.
		da.SelectCommand.Parameters.Add("@key",SqlDbType.VarChar,50);
		da.SelectCommand.Parameters["@key"].Value=key;

		da.Fill(ds,"UserInfo");
		
		XmlDocument xmldoc=new XmlDocument();
		xmldoc.LoadXml(ds.GetXml());
		return xmldoc;
	}
    [WebMethod(Description = "会员分类")]
	public XmlDocument GetTypeList()
	{
		// The procedure takes no parameters, so every call returns the same whole list.
		DataSet ds = new DataSet();
		SqlDataAdapter da = new SqlDataAdapter("F2_Select_5ShowPhotoTypeList",Conn.fire2);
		da.SelectCommand.CommandType = CommandType.StoredProcedure;

		da.Fill(ds,"UserInfo");

		XmlDocument xmldoc=new XmlDocument();
		xmldoc.LoadXml(ds.GetXml());
		return xmldoc;
	}
    [WebMethod(Description = "热门关键字")]
	public XmlDocument GetHotSearch()
	{
		DataSet ds = new DataSet();
		SqlDataAdapter da = new SqlDataAdapter("F2_Select_5ShowPhotoHotSearch",Conn.fire2);
		da.SelectCommand.CommandType = CommandType.StoredProcedure;

		da.Fill(ds,"UserInfo");

		XmlDocument xmldoc=new XmlDocument();
		xmldoc.LoadXml(ds.GetXml());
		return xmldoc;
	}
    [WebMethod(Description = "指定会员图片列表")]
	public XmlDocument GetVipByFID(int pageIndex,int pageSize,int fid)
	{
		DataSet ds = new DataSet();
		// Paged picture list for the one member chosen by fid, which is passed as an Int.
		SqlDataAdapter da = new SqlDataAdapter("F2_Select_5ShowPhotoPicByFID",Conn.fire2);
		da.SelectCommand.CommandType = CommandType.StoredProcedure;

		da.SelectCommand.Parameters.Add("@PageIndex", SqlDbType.Int,4); 
		da.SelectCommand.Parameters["@PageIndex"].Value=pageIndex;

		da.SelectCommand.Parameters.Add("@PageSize", SqlDbType.Int,4); 
		da.SelectCommand.Parameters["@PageSize"].Value=pageSize;

		da.SelectCommand.Parameters.Add("@fid", SqlDbType.Int,4); 
		da.SelectCommand.Parameters["@fid"].Value=fid;

		da.Fill(ds,"UserInfo");

		XmlDocument xmldoc=new XmlDocument();
		xmldoc.LoadXml(ds.GetXml());
		return xmldoc;
	}
	
	#endregion

}
