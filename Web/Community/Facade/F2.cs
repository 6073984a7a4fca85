// Calls the stored procedures (F2_...) of the community site's database (DataAccess.Conn.fire2),
// the same way the site's WebService does, and maps their rows onto the Common data objects.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using Common;
using DataAccess;

namespace Facade
{
    internal static class F2
    {
        /// <summary>Parameters from name/value pairs: "@a", 1, "@b", "x", ...</summary>
        internal static SqlParameter[] Params(object[] pairs)
        {
            // An odd-length list drops its last element: five items give two parameters, because 5
            // / 2 is 2 in integer division.
            SqlParameter[] ps = new SqlParameter[pairs.Length / 2];
            for (int i = 0; i < ps.Length; i++)
                ps[i] = new SqlParameter((string)pairs[2 * i], pairs[2 * i + 1] ?? DBNull.Value);
            return ps;
        }

        internal static DataTable Table(string proc, params object[] pairs)
        {
            // Runs the procedure through ExecuteDataset and keeps only its first result set, which
            // First detaches from the DataSet.
            return First(DAL.SqlHelper.ExecuteDataset(Conn.fire2, CommandType.StoredProcedure, proc, Params(pairs)));
        }

        /// <summary>The first table of a result, on its own and without a name, as a reader's rows loaded into a table
        /// come (the pages put several copies of one into a DataSet).</summary>
        private static DataTable First(DataSet ds)
        {
            // Throws when the procedure returns no result set, because Tables[0] does not exist
            // then.
            DataTable dt = ds.Tables[0];
            // A DataTable belongs to at most one DataSet at a time, so it must be removed here
            // before a caller can add it to a set of its own.
            ds.Tables.Remove(dt);
            dt.TableName = "";
            return dt;
        }

        internal static int Execute(string proc, params object[] pairs)
        {
            // Returns the count that ExecuteNonQuery reports. Callers in Systems.cs compare it
            // with 0 to decide success.
            return DAL.SqlHelper.ExecuteNonQuery(Conn.fire2, CommandType.StoredProcedure, proc, Params(pairs));
        }

        internal static int Int(string proc, params object[] pairs)
        {
            object o = DAL.SqlHelper.ExecuteScalar(Conn.fire2, CommandType.StoredProcedure, proc, Params(pairs));
            // A missing scalar (null) and a SQL NULL both map to 0. Otherwise Convert.ToInt32
            // accepts numbers and numeric text; a decimal 2.6 becomes 3 by rounding.
            return o == null || o == DBNull.Value ? 0 : Convert.ToInt32(o);
        }

        internal static string Text(string proc, params object[] pairs)
        {
            object o = DAL.SqlHelper.ExecuteScalar(Conn.fire2, CommandType.StoredProcedure, proc, Params(pairs));
            // Same null handling as Int, but it yields the empty string, so callers never receive
            // null.
            return o == null || o == DBNull.Value ? "" : o.ToString();
        }

        /// <summary>A table and the procedure's output parameter @total (the count of all rows of a paged list).</summary>
        internal static DataTable Paged(string proc, out int total, params object[] pairs)
        {
            // The procedure must declare an OUTPUT parameter named exactly @total, or the call
            // fails.
            return Output(proc, "@total", out total, pairs);
        }

        /// <summary>A table and the procedure's integer output parameter of the given name.</summary>
        internal static DataTable Output(string proc, string outName, out int total, params object[] pairs)
        {
            // Copies the caller's parameters into a list so that the output parameter can be
            // appended after them.
            List<SqlParameter> ps = new List<SqlParameter>(Params(pairs));
            SqlParameter t = new SqlParameter(outName, SqlDbType.Int);
            t.Direction = ParameterDirection.Output;
            ps.Add(t);
            DataTable dt = First(DAL.SqlHelper.ExecuteDataset(Conn.fire2, CommandType.StoredProcedure, proc, ps.ToArray()));
            // The output value is read only after ExecuteDataset returns, once the results have
            // been consumed. A NULL output becomes 0.
            total = t.Value == null || t.Value == DBNull.Value ? 0 : Convert.ToInt32(t.Value);
            return dt;
        }

        /// <summary>Fills an (empty) column with the encrypted id of another, as the links of the pages carry it.</summary>
        internal static DataTable Encrypted(DataTable dt, string column, string idColumn)
        {
            // The target column must already exist in the table, or the assignment throws. The id
            // is turned into text before encryption, so a DBNull id is encrypted as an empty
            // string.
            foreach (DataRow r in dt.Rows) r[column] = encrypttools.Encrypt(r[idColumn].ToString(), encrypttools.myKey);
            return dt;
        }

        /// <summary>The values of the first column.</summary>
        internal static ArrayList Column(DataTable dt)
        {
            ArrayList list = new ArrayList();
            // Strings are trimmed, which removes the padding of fixed-width char columns. Other
            // values, DBNull included, are added unchanged.
            foreach (DataRow r in dt.Rows) list.Add(r[0] is string ? ((string)r[0]).Trim() : r[0]);
            return list;
        }

        internal static T Get<T>(DataRow r, string column)
        {
            // A missing column or a SQL NULL gives default(T): 0, false, null, or
            // DateTime.MinValue. UpdateUserInfo treats DateTime.MinValue as "no birthday".
            if (!r.Table.Columns.Contains(column) || r[column] == DBNull.Value) return default(T);
            object v = r[column];
            // Lets a bool property read an integer flag column: any non-zero number gives true and
            // 0 gives false.
            if (typeof(T) == typeof(bool) && !(v is bool)) return (T)(object)(Convert.ToInt32(v) != 0);
            // ChangeType converts, for example, a decimal 12.0 to the int 12, or an int to a
            // string. It throws when the value cannot become T.
            return (T)Convert.ChangeType(v, typeof(T));
        }

        internal static UserInfo User(DataRow r)
        {
            // Copies only the columns present in the row, and every other property keeps its
            // default. Because of this, one mapper serves procedures that return different column
            // sets.
            UserInfo u = new UserInfo();
            u.Fid = Get<int>(r, "fid");
            u.Fname = Get<string>(r, "fname");
            u.NickName = Get<string>(r, "nickname");
            u.Type = Get<int>(r, "type");
            u.Hidden = Get<bool>(r, "hidden");
            u.SiteName = Get<string>(r, "sitename");
            u.OriginalSiteId = Get<int>(r, "s_id");
            u.OriginalUserId = Get<string>(r, "s_uid");
            u.UserHeadPic = Get<string>(r, "userheadpic");
            u.FireNums = Get<int>(r, "firenums");
            u.ViewNums = Get<int>(r, "viewnums");
            u.Birthday = Get<DateTime>(r, "birthday");
            u.City = Get<string>(r, "city");
            u.HomeCity = Get<string>(r, "homecity");
            u.BodyHeight = Get<int>(r, "bodyheight");
            u.BodyWeight = Get<int>(r, "bodyweight");
            u.ChestLine = Get<int>(r, "chestline");
            u.WaistLine = Get<int>(r, "waistline");
            u.HipLine = Get<int>(r, "hipline");
            u.Job = Get<string>(r, "job");
            return u;
        }

        internal static AlbumInfo Album(DataRow r)
        {
            AlbumInfo a = new AlbumInfo();
            a.AlbumId = Get<int>(r, "aid");
            a.UserIdx = Get<int>(r, "fid");
            a.AlbumName = Get<string>(r, "aname");
            a.AlbumNumber = Get<int>(r, "anum");
            a.Cover = Get<string>(r, "acover");
            return a;
        }

        internal static PicInfo Pic(DataRow r)
        {
            PicInfo p = new PicInfo();
            p.PicId = Get<int>(r, "pid");
            p.AlbumId = Get<int>(r, "aid");
            p.PicUrl = Get<string>(r, "purl");
            p.SmallPicUrl = Get<string>(r, "spurl");
            p.PicDesc = Get<string>(r, "picdesc");
            p.Width = Get<int>(r, "width");
            p.Height = Get<int>(r, "height");
            return p;
        }

        internal static MemberInfo Member(DataTable dt)
        {
            MemberInfo m = new MemberInfo();
            // With no row, this returns an empty MemberInfo rather than null. A failed lookup
            // therefore yields an object whose UserIDX is 0.
            if (dt.Rows.Count == 0) return m;
            DataRow r = dt.Rows[0];
            m.UserIDX = Get<int>(r, "useridx");
            m.NickName = Get<string>(r, "nickname");
            m.UserEmail = Get<string>(r, "useremail");
            m.UserPhoto = Get<string>(r, "userphoto");
            return m;
        }

        internal static IList<T> List<T>(DataTable dt, Func<DataRow, T> map)
        {
            // The list's capacity is set to the row count, and map is applied to the rows in table
            // order.
            List<T> list = new List<T>(dt.Rows.Count);
            foreach (DataRow r in dt.Rows) list.Add(map(r));
            return list;
        }
    }
}
