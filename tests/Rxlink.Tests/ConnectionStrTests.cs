/*
 * Exercises the static ConnectionStr helpers against live MySQL databases through MySqlConnector.
 * It covers login checks, reads and scalars on each named connection, parameterised queries,
 * pharmacy writes, connection-pool release, SQL echoing and date rounding. Several tests change
 * shared static state. sqllist, Console.Out and the thread culture are restored in finally blocks,
 * but the edits to strcon and strcon_dhdc are not reverted here. The pharmacy tests build their
 * own scratch tables, dropping them first, so a rerun starts clean.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using MySqlConnector;
using Xunit;

namespace Rxlink.Tests
{
    public class ConnectionStrTests : DbTest
    {
        [Fact]
        public void ConnectionChecksTellAnOpenServerFromAFailedLogin()
        {
            Assert.True(ConnectionStr.chkmysql("127.0.0.1", "hosxp", "rxlink", "rxlink"));
            // The same host and database with a wrong password must give false, so chkmysql
            // reports a failed login as a result instead of throwing.
            Assert.False(ConnectionStr.chkmysql("127.0.0.1", "hosxp", "rxlink", "wrong"));

            // testconnectmysqldhdc reports through the static dhdcconn flag rather than a return
            // value, so the flag is read after each call.
            ConnectionStr.testconnectmysqldhdc();
            Assert.True(ConnectionStr.dhdcconn);
            // Pointing the connection string at port 1 makes the next check fail, which must clear
            // the flag the previous check set.
            ConnectionStr.strcon_dhdc = "Server=127.0.0.1;Port=1;User ID=rxlink;Password=rxlink;SslMode=none";
            ConnectionStr.testconnectmysqldhdc();
            Assert.False(ConnectionStr.dhdcconn);
        }

        [Fact]
        public void HosxpQueriesReadRowsAndScalars()
        {
            // Two patient rows are expected. The empty-scalar case below shows that a query
            // returning no row gives an empty string, not null.
            Assert.Equal(2, ConnectionStr.executsql("select hn from patient").Rows.Count);
            Assert.Equal("000001234", ConnectionStr.hosxp_scalar("select hn from patient where cid = '1100100100011'"));
            Assert.Equal("", ConnectionStr.hosxp_scalar("select hn from patient where cid = 'none'"));
        }

        [Fact]
        public async Task ParameterisedHosxpReadsTakeAValueHoldingAQuote()
        {
            const string sql = "select hospcode from hospcode where name = @name";
            // The apostrophe would break a query built by string concatenation, so a match proves
            // that each helper binds the dictionary as real parameters.
            var name = new Dictionary<string, object> { { "@name", "St. Mary's Hospital" } };

            Assert.Equal("10670", ConnectionStr.exe_hos_p(sql, name).Rows[0][0]);
            Assert.Equal("10670", ConnectionStr.ExecuteSqlWithParameters(sql, name).Rows[0][0]);
            Assert.Equal("10670", (await ConnectionStr.executsqlAsync(sql, name)).Rows[0][0]);
            Assert.Equal("10670", (await ConnectionStr.GetDataAsync_hosxp(sql, name)).Rows[0][0]);
            // HosxpReader takes MySqlParameter objects instead of a dictionary and returns an open
            // reader that the caller must dispose.
            using (MySqlDataReader dr = ConnectionStr.HosxpReader("select hn from patient where cid = @cid", new[] { new MySqlParameter("@cid", "1100100100011") }))
            {
                Assert.True(dr.Read());
                Assert.Equal("000001234", dr.GetString(0));
            }
        }

        [Fact]
        public void EachNamedConnectionReachesItsOwnDatabase()
        {
            // database() returns the schema each connection string selects, so every helper is
            // checked against its own target. intra and intra2 both reach phar.
            const string sql = "select database()";
            Func<DataTable, object> db = dt => dt.Rows[0][0];

            Assert.Equal("hosxp2", db(ConnectionStr.executsql_hos2(sql)));
            Assert.Equal("hos_edit", db(ConnectionStr.executsql_edit(sql)));
            Assert.Equal("phar", db(ConnectionStr.executsql_intra(sql)));
            Assert.Equal("phar", db(ConnectionStr.executsql_intra2(sql)));
            Assert.Equal("q_seltabex", db(ConnectionStr.execut_q_seltabex(sql)));
            Assert.Equal("risk", db(ConnectionStr.executsql_risk(sql)));
            Assert.Equal("jallevia", db(ConnectionStr.executsql_jallevia(sql)));
            Assert.Equal("gotowin", db(ConnectionStr.execut_gotowin(sql)));
            Assert.Equal("kph", db(ConnectionStr.execut_kph(sql)));
            Assert.Equal("me", db(ConnectionStr.executme(sql)));
            Assert.Equal("inter", db(ConnectionStr.execut_internet(sql)));
            Assert.Equal("dhdc", db(ConnectionStr.execute_dhdc(sql)));
            using (MySqlDataReader dr = ConnectionStr.KphReader(sql))
            {
                Assert.True(dr.Read());
                Assert.Equal("kph", dr.GetString(0));
            }
        }

        [Fact]
        public void SilentHelpersReturnNullOnBadSql()
        {
            // These two helpers swallow the SQL error and return null, so callers must check for
            // null instead of catching.
            Assert.Null(ConnectionStr.execut_kph("select nothing from nowhere"));
            Assert.Null(ConnectionStr.execut_q_seltabex("select nothing from nowhere"));
        }

        [Fact]
        public async Task PharmacyWritesChangeRowsThatTheReadsSee()
        {
            // Dropping the table first lets the test rerun after a failure that left it behind.
            ConnectionStr.ins_phar("drop table if exists rx_test");
            ConnectionStr.ins_phar("create table rx_test (id int primary key, name varchar(50))");
            ConnectionStr.ins_phar("insert into rx_test values (1, 'one')");
            ConnectionStr.ins_phar_time("insert into rx_test values (2, 'two')");
            ConnectionStr.upd_phar("update rx_test set name = 'uno' where id = 1");
            ConnectionStr.del_phar("delete from rx_test where id = 2");
            ConnectionStr.phar_insert("insert into rx_test values (@id, @name)", new Dictionary<string, object> { { "@id", 3 }, { "@name", "O'Neil" } });

            // Rows 1 and 2 are inserted, 1 is renamed uno, 2 is deleted and 3 is added as O'Neil.
            // That leaves two rows, read back in id order as uno, O'Neil.
            Assert.Equal("2", ConnectionStr.phar_scalar("select count(*) from rx_test"));
            var names = new List<string>();
            using (MySqlDataReader dr = ConnectionStr.PharReader("select name from rx_test order by id"))
            {
                while (dr.Read())
                {
                    names.Add(dr.GetString(0));
                }
            }
            Assert.Equal(new[] { "uno", "O'Neil" }, names);
            DataTable dt = await ConnectionStr.GetDataAsync_phar("select id from rx_test where name = @name", new Dictionary<string, object> { { "@name", "O'Neil" } });
            Assert.Equal(3, Convert.ToInt32(dt.Rows[0][0]));
        }

        [Fact]
        public void PharScalarRunsItsQueryOnce()
        {
            ConnectionStr.ins_phar("drop table if exists rx_once");
            ConnectionStr.ins_phar("create table rx_once (id int auto_increment primary key)");

            // The insert and the count share one command text. On the fresh table the count is 1
            // only if phar_scalar ran the text once, and would be 2 if it ran twice.
            Assert.Equal("1", ConnectionStr.phar_scalar("insert into rx_once values (); select count(*) from rx_once"));
            // With no matching row, the scalar comes back as an empty string.
            Assert.Equal("", ConnectionStr.phar_scalar("select id from rx_once where id = 0"));
        }

        [Fact]
        public void HosxpScalarGivesItsConnectionBack()
        {
            // The pool holds three connections and waits one second for a free one. The loop makes
            // six calls per pass, eighteen in all. These only succeed if hosxp_scalar releases
            // each connection, including after an empty result; otherwise the fourth open times
            // out.
            ConnectionStr.strcon += ";Maximum Pool Size=3;Connection Timeout=1";
            for (int i = 0; i < 3; i++)
            {
                Assert.Equal("", ConnectionStr.hosxp_scalar("select 1 from dual where false"));
                Assert.Equal("1", ConnectionStr.hosxp_scalar("select 1"));
            }
        }

        [Fact]
        public void HosxpReadersGiveTheirConnectionsBackWhenDisposed()
        {
            // With two pooled connections, the third reader would wait one second and fail unless
            // disposing each reader releases its connection. This is checked for both HosxpReader
            // and HosxpReadernew.
            ConnectionStr.strcon += ";Maximum Pool Size=2;Connection Timeout=1";
            for (int i = 0; i < 3; i++)
            {
                using (MySqlDataReader dr = ConnectionStr.HosxpReader("select 1"))
                {
                    Assert.True(dr.Read());
                }
                using (MySqlDataReader dr = ConnectionStr.HosxpReadernew("select 1"))
                {
                    Assert.True(dr.Read());
                }
            }
        }

        [Fact]
        public void AddsqlWritesTheSqlToTheConsoleOnlyWhenSqllistIsOn()
        {
            // Console output is captured in a StringWriter and restored in finally, together with
            // sqllist, so later tests neither echo SQL nor write into this capture.
            TextWriter console = Console.Out;
            var log = new StringWriter();
            Console.SetOut(log);
            try
            {
                ConnectionStr.hosxp_scalar("select 'off'");
                ConnectionStr.sqllist = true;
                ConnectionStr.hosxp_scalar("select 'on'");
            }
            finally
            {
                ConnectionStr.sqllist = false;
                Console.SetOut(console);
            }
            // Only the query run while sqllist was true may appear in the capture.
            Assert.Contains("select 'on'", log.ToString());
            Assert.DoesNotContain("select 'off'", log.ToString());
        }

        [Fact]
        public void DatesKeepTheirDayWhateverTheMachinesCulture()
        {
            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            try
            {
                // th-TH defaults to the Thai Buddhist calendar, so a round trip through
                // culture-formatted strings would shift the year. The results must therefore match
                // under both cultures.
                foreach (string name in new[] { "th-TH", "en-US" })
                {
                    Thread.CurrentThread.CurrentCulture = new CultureInfo(name);
                    // Getdate drops the time to midnight, and Getdateend sets 23:59:59 on the same
                    // day. For example, 10:30 becomes 00:00:00 and 23:59:59 of that date.
                    Assert.Equal(new DateTime(2024, 5, 1), ConnectionStr.Getdate(new DateTime(2024, 5, 1, 10, 30, 0)));
                    Assert.Equal(new DateTime(2024, 5, 1, 23, 59, 59), ConnectionStr.Getdateend(new DateTime(2024, 5, 1, 10, 30, 0)));
                }
            }
            finally
            {
                // Restoring the culture keeps the Thai or US setting from leaking into later tests
                // on this thread.
                Thread.CurrentThread.CurrentCulture = culture;
            }
        }
    }
}
