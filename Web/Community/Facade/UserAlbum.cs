// The albums and members shown on the album pages (stored procedures of the site's database).
using System.Collections.Generic;
using System.Data;
using Common;

namespace Facade
{
    public static class UserAlbum
    {
        /// <summary>The album id from its encrypted form in the links (0 when it is not one).</summary>
        public static int ParseEncryptAId(string encryptID)
        {
            int id;
            // TryParse gives 0 for decrypted text that is not a whole number. Decrypt failures of
            // the two caught exception types also give 0; any other exception reaches the caller.
            try { return int.TryParse(encrypttools.Decrypt(encryptID, encrypttools.myKey), out id) ? id : 0; }
            catch (System.FormatException) { return 0; }
            catch (System.Security.Cryptography.CryptographicException) { return 0; }
        }

        /// <summary>
        /// The procedure's row count is discarded, so an unknown aid passes silently.
        /// </summary>
        public static void AddAlbumViewTimes(int aid) { F2.Execute("F2_Album_AddViewTimes", "@aid", aid); }

        /// <summary>The tags of an album (tagname, useNum); gives the album owner's id.</summary>
        public static DataTable AlbumGetTagsByID(int aid, out int useridx)
        {
            // The owner's id comes back in the procedure's @useridx output parameter, or 0 when it
            // is NULL.
            return F2.Output("F2_Album_GetTagsByID", "@useridx", out useridx, "@aid", aid);
        }

        /// <summary>The album's counters and owner: uidx, uname, aname, ding, fav, view, gift, tag, s_id, s_uid,
        /// sitename, fid, realname, age, job, province, city, albumcount.</summary>
        public static string[] GetAlbumActionCount(int aid)
        {
            DataTable dt = F2.Table("F2_Album_GetActionCount", "@aid", aid);
            // Always returns 18 entries in the order of the summary; missing values are empty
            // strings. A 10-column row fills indexes 0 to 9 and leaves 10 to 17 empty, and no row
            // leaves all 18 empty.
            string[] values = new string[18];
            for (int i = 0; i < values.Length; i++)
                values[i] = dt.Rows.Count > 0 && i < dt.Columns.Count ? dt.Rows[0][i].ToString() : "";
            return values;
        }

        /// <summary>
        /// Maps only the first row, and gives null when the procedure returns none.
        /// </summary>
        private static AlbumInfo OneAlbum(DataTable dt) { return dt.Rows.Count > 0 ? F2.Album(dt.Rows[0]) : null; }

        public static AlbumInfo GetPrevAlbum(int aid) { return OneAlbum(F2.Table("F2_Album_GetPrev", "@aid", aid)); }
        public static AlbumInfo GetNextAlbum(int aid) { return OneAlbum(F2.Table("F2_Album_GetNext", "@aid", aid)); }
        public static AlbumInfo GetAlbumById(int aid) { return OneAlbum(F2.Table("F2_Album_GetByID", "@aid", aid)); }

        /// <summary>
        /// Uses the same first-row rule as OneAlbum, but with F2.User.
        /// </summary>
        private static UserInfo OneUser(DataTable dt) { return dt.Rows.Count > 0 ? F2.User(dt.Rows[0]) : null; }

        public static UserInfo GetUserById(int fid) { return OneUser(F2.Table("F2_User_GetByID", "@fid", fid)); }
        public static UserInfo GetUserByIdInDB(int fid) { return OneUser(F2.Table("F2_User_GetByIDInDB", "@fid", fid)); }

        public static DataTable PhotoShow(int aid) { return F2.Table("F2_Album_PhotoShow", "@aid", aid); }

        /// <summary>
        /// F2.User is passed as a method group and maps every row.
        /// </summary>
        public static IList<UserInfo> GetAll5ShowUser() { return F2.List(F2.Table("F2_Select_5ShowUser"), F2.User); }

        public static IList<UserInfo> GetAll5ShowUserAll(int pageIndex, int pageSize, out int pageCount)
        {
            // pageCount receives the procedure's @total output value.
            return F2.List(F2.Paged("F2_Select_5ShowUserAll", out pageCount, "@PageIndex", pageIndex, "@PageSize", pageSize), F2.User);
        }

        public static DataTable GetQQ360DownAlbum(int aid) { return F2.Table("F2_QQ360_DownAlbum", "@aid", aid); }
        public static DataTable GetQQ360UpAlbum(int aid) { return F2.Table("F2_QQ360_UpAlbum", "@aid", aid); }
        public static DataTable GetMMInfo(int aid) { return F2.Table("F2_QQ360_MMInfo", "@aid", aid); }
        public static DataTable GetQQ360UpPic(int aid, int idx) { return F2.Table("F2_QQ360_UpPic", "@aid", aid, "@idx", idx); }
        public static DataTable GetQQ360DownPic(int aid, int idx) { return F2.Table("F2_QQ360_DownPic", "@aid", aid, "@idx", idx); }

        public static DataTable GetTagAlbumList(string tagkey, int pageIndex, int pageSize, out int count)
        {
            // The page table must already contain an empty caid column. Encrypted fills it from
            // aid so that links carry the encrypted id, which ParseEncryptAId turns back into an
            // int.
            return F2.Encrypted(F2.Paged("F2_Album_GetTagAlbumList", out count, "@tagkey", tagkey, "@PageIndex", pageIndex, "@PageSize", pageSize), "caid", "aid");
        }
    }
}
