/*
 * Checks the hospital and patient lookups in c_hos and c_patient_all against rows the test
 * database is expected to hold. Each test reads through the static helpers with no setup of its
 * own. The one exception is the dtdata test, which adds a hospital row and removes it again.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
using Xunit;

namespace Rxlink.Tests
{
    public class CHosTests : DbTest
    {
        [Fact]
        public void HospitalsAreFoundByCodeAndByName()
        {
            Assert.Equal("Rxlink General Hospital", c_hos.gethospname("10669"));
            Assert.Equal("10669", c_hos.gethospcode("Rxlink General Hospital"));
            Assert.Equal("10670", c_hos.gethospcode("St. Mary's Hospital"));
            // A code or name with no match gives an empty string, not null or an exception.
            Assert.Equal("", c_hos.gethospname("99999"));
            Assert.Equal("", c_hos.gethospcode("Nowhere"));
        }

        [Fact]
        public async Task DtdataListsEveryHospitalOfTheTable()
        {
            Func<DataTable, string> rows = t => string.Join("|", t.Rows.Cast<DataRow>().Select(r => r["hospcode"] + " " + r["name"]));
            // replace into overwrites a 99901 row left by an earlier failed run instead of failing
            // on the duplicate key. The finally block deletes it again.
            ConnectionStr.exe_hos_p("replace into hospcode values (@code, @name)", new Dictionary<string, object> { { "@code", "99901" }, { "@name", "New Hospital" } });
            try
            {
                string listed = rows(await c_hos.dtdata());
                Assert.Contains("99901 New Hospital", listed);
                // Comparing with a plain select ordered by hospcode requires dtdata to return
                // every row in that same order.
                Assert.Equal(rows(ConnectionStr.executsql("select hospcode, name from hospcode order by hospcode")), listed);
            }
            finally
            {
                ConnectionStr.exe_hos_p("delete from hospcode where hospcode = '99901'");
            }
        }

        [Fact]
        public void ReturnhnPadsToTheGivenLength()
        {
            Assert.Equal("000001234", c_hos.returnhn(9, "1234"));
            // A value already longer than the requested length comes back unchanged rather than
            // cut.
            Assert.Equal("0123456789", c_hos.returnhn(9, "0123456789"));
        }

        [Fact]
        public void SetpatientfromcidFindsPatientThenPersonAndClearsOnAMiss()
        {
            c_patient_all.Setpatientfromcid("1-1001-00100-01-1", "hosxp");
            DateTime today = DateTime.Today;
            // The CID is passed with dashes and expected back without them. Age is whole years, so
            // while this year's 3 February is still ahead the expected value is the year minus
            // 1980 minus 1.
            Assert.Equal(new[] { "000001234", "Mr.Somchai Jaidee", "1100100100011", "1980-02-03", (today.Year - 1980 - (today < new DateTime(today.Year, 2, 3) ? 1 : 0)).ToString() },
                new[] { c_patient_all.hn, c_patient_all.ptname, c_patient_all.cid, c_patient_all.bod, c_patient_all.age_y });

            // The second CID is expected back with its hn still holding a dash, and age_y is not
            // checked here.
            c_patient_all.Setpatientfromcid("5-1001-00100-03-3", "hosxp");
            Assert.Equal(new[] { "0000-09999", "MissMali Suksan", "5100100100033", "2001-06-15" },
                new[] { c_patient_all.hn, c_patient_all.ptname, c_patient_all.cid, c_patient_all.bod });

            // A CID that matches nothing must clear every field to empty, so values from the
            // previous call must not linger.
            c_patient_all.Setpatientfromcid("9999999999999", "hosxp");
            Assert.All(new[] { c_patient_all.hn, c_patient_all.ptname, c_patient_all.cid, c_patient_all.bod, c_patient_all.age_y }, v => Assert.Equal("", v));
        }

        [Fact]
        public void HnfromcidStripsDashesFromPersonOrPatient()
        {
            Assert.Equal("000009999", c_hos.hnfromcid("5100100100033"));
            // This hn has eight digits and stays that way, so hnfromcid strips dashes without
            // padding to nine.
            Assert.Equal("00005678", c_hos.hnfromcid("3100100100022"));
            Assert.Equal("", c_hos.hnfromcid("9999999999999"));
        }

        [Fact]
        public void DtpatientnewBuildsTheAddressFromTheJoins()
        {
            Assert.Equal("12/3 หมู่ที่ 4 Phra Borom Maha Ratchawang, Phra Nakhon, Bangkok", c_hos.dtpatientnew("000001234").Rows[0]["address"]);
        }

        [Fact]
        public void DtusageallversionPicksSpecialUseOrLockedLines()
        {
            DataRow sp = c_hos.dtusageallversion("guid-sp", "3").Rows[0];
            Assert.Equal("Take 2 tablets when in pain at most 4 times a day", sp["usecommon"]);
            Assert.Equal("Paracetamol 500 mg tab", sp["drugname"]);
            Assert.Equal("20", sp["qty"]);

            DataRow locked = c_hos.dtusageallversion("guid-lock", "4").Rows[0];
            Assert.Equal("Take 2 capsules in the morning for 7 days", locked["usecommon"]);
            Assert.Equal("1x2 pc", locked["shortlist"]);

            // An unknown guid yields one row of empty strings rather than an empty table, so
            // callers can read Rows[0] unconditionally.
            DataTable none = c_hos.dtusageallversion("no-such-guid", "4");
            Assert.Single(none.Rows);
            Assert.All(none.Rows[0].ItemArray, v => Assert.Equal("", v));
        }
    }
}
