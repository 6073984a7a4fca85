// A member's albums and pictures, and the album lists of the site (stored procedures of the site's database).
using System.Collections.Generic;
using System.Data;
using Common;

namespace Facade
{
    public static class AlbumSystem
    {
        /// <summary>
        /// Each method names one stored procedure and passes its parameters as alternating name and
        /// value arguments; the bool results are true only when F2.Execute returns more than zero.
        /// </summary>
        public static bool DeletePic(int memberid, int aid, int pid) { return F2.Execute("F2_Pic_Delete", "@fid", memberid, "@aid", aid, "@pid", pid) > 0; }
        public static bool UpdateUserHead(int memberid, string path) { return F2.Execute("F2_User_UpdateHead", "@fid", memberid, "@userheadpic", path) > 0; }
        public static bool UpdateAlbumCover(int memberid, int aid, string path) { return F2.Execute("F2_Album_UpdateCover", "@fid", memberid, "@aid", aid, "@acover", path) > 0; }
        /// <summary>The new album's id.</summary>
        public static int AddAlbum(int memberid, string name) { return F2.Int("F2_Album_Add", "@fid", memberid, "@aname", name); }
        public static bool DeleteAlbum(int memberid, int aid) { return F2.Execute("F2_Album_Delete", "@fid", memberid, "@aid", aid) > 0; }
        public static bool UpdateAlbumName(int memberid, int aid, string name) { return F2.Execute("F2_Album_UpdateName", "@fid", memberid, "@aid", aid, "@aname", name) > 0; }

        /// <summary>The albums of a member registered on this site.</summary>
        public static DataTable SomeonesAlbumByMemberId(int fid) { return F2.Table("F2_Album_SomeonesByMemberId", "@fid", fid); }
        /// <summary>The albums of a member taken from another site.</summary>
        public static DataTable SomeonesAlbum(int fid) { return F2.Table("F2_Album_Someones", "@fid", fid); }

        /// <summary>Type 1: recommended albums; type 2: the hot search keys.</summary>
        public static DataTable RecommendAlbumOrSearchKey(int type) { return F2.Table("F2_Album_RecommendOrSearchKey", "@type", type); }
        /// <summary>
        /// The table from F2_Album_IndexHot goes through F2.Encrypted with the column names caid
        /// and aid before it is returned.
        /// </summary>
        public static DataTable GetIndexHotAlbum() { return F2.Encrypted(F2.Table("F2_Album_IndexHot"), "caid", "aid"); }

        /// <summary>The count of members and of today's pictures.</summary>
        public static int[] GetUserAndTodayPicCount()
        {
            DataTable dt = F2.Table("F2_Stat_UserAndTodayPic");
            // An empty result gives {0, 0}; otherwise the first row's usercount and todaypics
            // columns fill the two places, in that order.
            return dt.Rows.Count == 0 ? new int[2] : new int[] { F2.Get<int>(dt.Rows[0], "usercount"), F2.Get<int>(dt.Rows[0], "todaypics") };
        }

        /// <summary>
        /// GetNoveltyByMemberId and GetNovelty differ only in the procedure they call; both take
        /// fid.
        /// </summary>
        public static DataTable GetNoveltyByMemberId(int fid) { return F2.Table("F2_Album_NoveltyByMemberId", "@fid", fid); }
        public static DataTable GetNovelty(int fid) { return F2.Table("F2_Album_Novelty", "@fid", fid); }
        public static DataTable GetAllProviceAndCity() { return F2.Table("F2_Select_ProvinceAndCity"); }
        public static DataTable GetAllTypeAndTag() { return F2.Table("F2_Select_TypeAndTag"); }
        public static DataTable GetAllJob() { return F2.Table("F2_Select_Job"); }

        /// <summary>A page of the members' spaces: the two filters (sex and member type, or ranking and order) as the pages pass them.</summary>
        public static DataTable belleSpace(int filter1, int filter2, int pageIndex, int pageSize, ref int total)
        {
            // total is passed on as an out argument, so its incoming value is never read and
            // F2.Paged always replaces it. The page then goes to F2.Encrypted with cfid and fid.
            return F2.Encrypted(F2.Paged("F2_BelleSpace", out total, "@filter1", filter1, "@filter2", filter2, "@PageIndex", pageIndex, "@PageSize", pageSize), "cfid", "fid");
        }

        public static IList<PicInfo> GetAlbumPicByPage(int aid, int pageIndex, int pageSize, out int pageCount)
        {
            // The paged table and F2.Pic go to F2.List to yield the IList<PicInfo>.
            return F2.List(F2.Paged("F2_Pic_GetByPage", out pageCount, "@aid", aid, "@PageIndex", pageIndex, "@PageSize", pageSize), F2.Pic);
        }

        public static IList<AlbumInfo> GetAlbumByPage(int fid, int pageIndex, int pageSize, out int pageCount)
        {
            // Has the same shape as the picture page, with F2.Album yielding the AlbumInfo items.
            return F2.List(F2.Paged("F2_Album_GetByPage", out pageCount, "@fid", fid, "@PageIndex", pageIndex, "@PageSize", pageSize), F2.Album);
        }

        /// <summary>
        /// Unlike the other lists, fid is a string here and in userGiftList, and the DataTable is
        /// returned as it comes.
        /// </summary>
        public static DataTable collectionList(string fid, int pageIndex, int pageSize, out int pageCount)
        {
            return F2.Paged("F2_Fav_List", out pageCount, "@fid", fid, "@PageIndex", pageIndex, "@PageSize", pageSize);
        }

        public static DataTable userGiftList(string fid, int pageIndex, int pageSize, out int pageCount)
        {
            return F2.Paged("F2_Gift_UserList", out pageCount, "@fid", fid, "@PageIndex", pageIndex, "@PageSize", pageSize);
        }

        public static bool AddNewPic(int fid, int aid, string picUrl, string smallPicUrl, string picDesc, int width, int height, int size)
        {
            // The eight values map one to one onto the procedure's parameters, with width, height
            // and size passed as ints.
            return F2.Execute("F2_Pic_Add", "@fid", fid, "@aid", aid, "@picurl", picUrl, "@smallpicurl", smallPicUrl,
                "@picdesc", picDesc, "@width", width, "@height", height, "@size", size) > 0;
        }
    }
}
