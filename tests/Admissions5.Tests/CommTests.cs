/*
 * Unit tests that need no database: they check how Comm builds commands and reads scalars, and
 * what SQL the table services generate from data objects and keys. BuildCommand must copy the
 * command type, the text and every parameter. An input parameter left without a value goes out as
 * DBNull, while an output parameter keeps its null. ToData turns a DataRow's typed cells into the
 * text, number and null fields of a data object, and the services reject keys or updates that do
 * not fit their table.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Admissions5.Common;
using Admissions5.Component;
using Xunit;

namespace Admissions5.Tests
{
	public class CommTests
	{
		[Fact]
		public void Stored_procedure_commands_carry_their_parameters_with_null_sent_as_database_null()
		{
			SqlParameter nd = new SqlParameter("@nd", SqlDbType.VarChar, 4) { Value = "2008" };
			// Given no value on purpose. The assertion that it comes out as DBNull.Value shows
			// BuildCommand puts database null in place of a null input value.
			SqlParameter yx = new SqlParameter("@yxsh", SqlDbType.VarChar, 3);
			// Output direction: unlike @yxsh, its null value stays null in the built command. The
			// substitution does not reach it.
			SqlParameter count = new SqlParameter("@count", SqlDbType.Int) { Direction = ParameterDirection.Output };
			SqlCommand cmd = Comm.BuildCommand(CommandType.StoredProcedure, "p_kmcjjd_ss_proc", new[] { nd, yx, count });
			Assert.Equal(CommandType.StoredProcedure, cmd.CommandType);
			Assert.Equal("p_kmcjjd_ss_proc", cmd.CommandText);
			Assert.Equal(3, cmd.Parameters.Count);
			Assert.Equal("2008", cmd.Parameters["@nd"].Value);
			Assert.Equal(DBNull.Value, cmd.Parameters["@yxsh"].Value);
			Assert.Null(cmd.Parameters["@count"].Value);
			// A null parameter array is accepted and gives a command with an empty parameter
			// collection, not an exception.
			Assert.Empty(Comm.BuildCommand(CommandType.Text, "select 1", null).Parameters);
		}

		[Fact]
		public void Scalar_text_is_empty_for_no_row_and_for_a_database_null()
		{
			// Both "no row" (null) and a database null come back as an empty string. Any other
			// value is given as its text, so 12 gives "12".
			Assert.Equal("", Comm.ScalarText(null));
			Assert.Equal("", Comm.ScalarText(DBNull.Value));
			Assert.Equal("12", Comm.ScalarText(12));
		}

		[Fact]
		public void Statements_in_a_transaction_need_the_transaction()
		{
			// Both the instance ExecuteSql and the static ExecuteNonQuery take the transaction
			// first. Passing null for it is answered with ArgumentNullException.
			Assert.Throws<ArgumentNullException>(() => new Comm("Data Source=127.0.0.1").ExecuteSql(null, CommandType.Text, "delete from zs_bs_xjybk"));
			Assert.Throws<ArgumentNullException>(() => Comm.ExecuteNonQuery(null, CommandType.Text, "update zs_ss_lqb set lqbj='1'"));
		}

		[Fact]
		public void Table_services_build_parameterised_statements_from_the_data_fields()
		{
			t_comm_usergroup groups = new t_comm_usergroup();
			t_comm_usergroupData g = new t_comm_usergroupData { groupcode = "01", groupdesc = "Office" };

			// Insert lists every field set on the data object, in the same order as its
			// parameters.
			SqlCommand insert = groups.InsertCommand(g);
			Assert.Equal("insert into t_comm_usergroup(groupcode,groupdesc) values(@groupcode,@groupdesc)", insert.CommandText);
			Assert.Equal("Office", insert.Parameters["@groupdesc"].Value);

			SqlCommand update = groups.UpdateCommand(g);
			// Update sets the non-key fields and matches on the key. Here groupdesc is the only
			// field set and groupcode is the only key.
			Assert.Equal("update t_comm_usergroup set groupdesc=@groupdesc where groupcode=@groupcode", update.CommandText);
			Assert.Equal("01", update.Parameters["@groupcode"].Value);

			Assert.Equal("delete from t_comm_usergroup where groupcode=@groupcode", groups.DeleteCommand("01").CommandText);
			// This table's key has two parts, so SelectCommand takes two values and matches both,
			// joined by and.
			Assert.Equal("select * from zs_ss_tjxxb where nd=@nd and ksbh=@ksbh", new TransferRecordService().SelectCommand("2008", "1001").CommandText);
			// An empty where text leaves out the where keyword, and an order column adds order by.
			// In the next line an empty order adds nothing, and the where text is added after
			// "where " exactly as given, which is why the result has two spaces.
			Assert.Equal("select * from t_comm_usergroup order by groupcode", groups.DynamicSql("", "groupcode"));
			Assert.Equal("select * from sys_user where  userid='a'", new sys_user().DynamicSql(" userid='a'", ""));
		}

		[Fact]
		public void Table_services_refuse_a_wrong_key_or_an_empty_update()
		{
			// A single value for the two-part key is refused. So is an update that sets only the
			// key field, because it would leave nothing to set.
			Assert.Throws<ArgumentException>(() => new TransferRecordService().SelectCommand("1001"));
			Assert.Throws<ArgumentException>(() => new t_comm_usergroup().UpdateCommand(new t_comm_usergroupData { groupcode = "01" }));
		}

		[Fact]
		public void Rows_become_data_objects_with_text_and_score_fields()
		{
			DataTable t = new DataTable();
			t.Columns.Add("nd");
			t.Columns.Add("ksbh");
			t.Columns.Add("zcj", typeof(decimal));
			t.Columns.Add("wgycj", typeof(int));
			t.Columns.Add("csrq", typeof(DateTime));
			t.Columns.Add("bmsj", typeof(DateTime));
			t.Columns.Add("xm");
			t.Rows.Add("2008", "1001", 352m, DBNull.Value, new DateTime(1985, 3, 1), new DateTime(2008, 1, 2, 9, 30, 0), DBNull.Value);

			// Tracing the row: zcj 352m gives 352 and the DBNull in wgycj gives null. csrq is a
			// date only and is formatted yyyy-MM-dd. bmsj has a time and is formatted yyyy-MM-dd
			// HH:mm:ss. The null text in xm gives "", and bz has no column, so it stays null.
			zs_ss_tjxxbData d = TransferRecordService.ToData(t.Rows[0]);
			Assert.Equal("2008", d.nd);
			Assert.Equal("1001", d.ksbh);
			Assert.Equal(352, d.zcj);
			Assert.Null(d.wgycj);
			Assert.Equal("1985-03-01", d.csrq);
			Assert.Equal("2008-01-02 09:30:00", d.bmsj);
			Assert.Equal("", d.xm);
			Assert.Null(d.bz);
			// A null row still yields a data object rather than null.
			Assert.NotNull(TransferRecordService.ToData(null));
		}
	}
}
