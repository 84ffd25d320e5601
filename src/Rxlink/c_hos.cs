/*
 * Looks up hospitals and patients by building SQL text and running it through
 * ConnectionStr.executsql, and fetches a hospital list over HTTP. Every value placed inside a
 * quoted SQL literal first passes through escapesql. Lookups that expect a single value read only
 * the first row and return an empty string when nothing matches. dtusageallversion reshapes the
 * first row of a dispensing query into a fixed fourteen-column table that always holds exactly one
 * row.
 */
using System;


using System.Linq;


using System.Threading.Tasks;

using System.Data;

using System.Net.Http;

using Newtonsoft.Json;

namespace Rxlink

{
    class c_hos

    {

        /// <summary>
        /// One HttpClient is shared by every dtdata call for the life of the process, rather than
        /// being created for each request.
        /// </summary>
        static readonly HttpClient client = new HttpClient();

        /// <summary>
        /// Doubles backslashes and single quotes so the value can sit inside a single-quoted SQL
        /// literal; for example O'Neil becomes O''Neil. A null value becomes an empty string, so
        /// the query then matches against ''.
        /// </summary>
        public static string escapesql(string value)

        {

            if (value == null)

            {

                return "";

            }

            return value.Replace("\\", "\\\\").Replace("'", "''");

        }

        /// <summary>
        /// Returns the name from the first hospcode row whose code matches, or an empty string when
        /// none does; gethospcode below does the reverse lookup by name.
        /// </summary>
        public static string gethospname(string hospcode)

        {

            string sql = @"SELECT `name` as hospname
FROM
hospcode
where hospcode = '" + escapesql(hospcode) + @"' ";

            DataTable dt = ConnectionStr.executsql(sql);

            if (dt.Rows.Count > 0)

            {

                return dt.Rows[0]["hospname"].ToString();

            }

            else

            {

                return "";

            }

        }
        public static string gethospcode(string hospname)

        {

            string sql = @"SELECT hospcode 
FROM
hospcode
where `name` = '" + escapesql(hospname) + @"' ";

            DataTable dt = ConnectionStr.executsql(sql);

            if (dt.Rows.Count > 0)

            {

                return dt.Rows[0]["hospcode"].ToString();

            }

            else

            {

                return "";

            }

        }
        /// <summary>
        /// Requests the hospital list and deserializes the JSON array into a DataTable whose
        /// columns come from the JSON property names. A non-success status, a network failure or
        /// malformed JSON all yield the empty table created up front, so callers can't tell a
        /// failure from an empty list; the exception message is only written to the console.
        /// </summary>
        public static async Task<DataTable> dtdata()
        {
            DataTable dt = new DataTable();
            string apiUrl = "http://localhost:7099/api/hospital";
            try
            {
                HttpResponseMessage response = await client.GetAsync(apiUrl);
               
                if (response.IsSuccessStatusCode)
                {
                    string result = await response.Content.ReadAsStringAsync();
                    dt = JsonConvert.DeserializeObject<DataTable>(result);
                    
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("Error: " + ex.Message);
            }
            return dt;

        }
        /// <summary>
        /// Left-pads hntxt with zeros to a width of hnc. With hnc 7 and "1234", the loop runs 7-4=3
        /// times and gives "0001234". Text of equal length gets no zeros, and longer text is
        /// returned unchanged.
        /// </summary>
        public static string returnhn(int hnc, string hntxt)

        {

            string ss = "";

            if (hntxt.Length <= hnc)

            {

                for (int i = 0; i < (hnc - hntxt.Length); i++)

                {

                    ss = "0" + ss;

                }

            }

            return ss + hntxt;

        }

        /// <summary>
        /// Returns every patient row for the hn with display fields built in SQL: full name, an
        /// address from house number, village number and the thaiaddress full_name joined on the
        /// combined province, district and subdistrict codes, and age in whole years. The left
        /// joins keep the patient when pttype or address rows are missing, and COALESCE keeps a
        /// null house or village part from blanking the address.
        /// </summary>
        public static DataTable dtpatientnew(string hn)

        {

            string sql = @"select concat(pname,fname,' ',lname) as ptname ,hometel,p.moopart,p.addrpart,p.addr_soi,t.full_name ,birthday,date_format(birthday,'%Y-%m-%d') as birthday_c
,drugallergy ,p.cid ,p.*
,CONCAT(COALESCE(addrpart,''),' หมู่ที่ ',COALESCE(moopart,''),' ',t.full_name) as address
,CONCAT(COALESCE(addrpart,''),' หมู่ที่ ',COALESCE(moopart,'')) as address_pre 
,concat(p.chwpart,p.amppart,p.tmbpart) as addressid 
,t.full_name 
,mobile_phone_number, concat(p.chwpart,p.amppart) as p ,hometel,informtel ,TIMESTAMPDIFF(YEAR,birthday,CURDATE()) as age_y,pt.name as pttypename ,p.chwpart,p.amppart,p.tmbpart ,pname,fname,lname 
from patient p left outer join pttype pt on pt.pttype=p.pttype 
left outer join thaiaddress t on t.addressid=concat(p.chwpart,p.amppart,p.tmbpart) where hn = '" + escapesql(hn) + @"'";

            DataTable dt = ConnectionStr.executsql(sql);

            return dt;

        }

        /// <summary>
        /// Checks person first and falls back to patient. Returns the hn of the first matching row
        /// with hyphens removed, or an empty string when neither table has the cid.
        /// </summary>
        public static string hnfromcid(string cid)

        {

            string sql = @"SELECT patient_hn
FROM
person
where cid = '" + escapesql(cid) + "'";

            DataTable dt = ConnectionStr.executsql(sql);

            if (dt.Rows.Count > 0)

            {

                return dt.Rows[0]["patient_hn"].ToString().Replace("-","");

            }

            else

            {

                sql = @"SELECT hn 
FROM
patient 
where cid = '" + escapesql(cid) + "'";

                dt = ConnectionStr.executsql(sql);

                if (dt.Rows.Count > 0)

                {

                    return dt.Rows[0]["hn"].ToString().Replace("-", "");

                }

                else

                {

                    return "";

                }

            }

        }

        /// <summary>
        /// Builds a one-row table describing how to take the drug on order item hos_guid, using
        /// only the first query row. When v is "4", label lines come from opi_dispense if
        /// usage_lock is 'Y' and from drugusage otherwise. Any other v uses the sp_use lines when
        /// the item has a special use and the drugusage lines otherwise.
        /// </summary>
        public static DataTable dtusageallversion(string hos_guid,string v)

        {

            DataTable tb = new DataTable();

            

            // Rows are added by position, so this column order must match the argument order of
            // both Rows.Add calls below.
            tb.Columns.Add("shortlist", typeof(string));

            tb.Columns.Add("line1", typeof(string));

            tb.Columns.Add("line2", typeof(string));

            tb.Columns.Add("line3", typeof(string));

            tb.Columns.Add("common_name", typeof(string));

            tb.Columns.Add("opi_time_code", typeof(string));

            tb.Columns.Add("time_breakfast", typeof(string));

            tb.Columns.Add("time_lunch", typeof(string));

            tb.Columns.Add("time_dinner", typeof(string));

            tb.Columns.Add("time_bedtime", typeof(string));

            tb.Columns.Add("full", typeof(string));

            tb.Columns.Add("usecommon", typeof(string));

            tb.Columns.Add("drugname", typeof(string));

            tb.Columns.Add("qty", typeof(string));

            // The _v3 and _v4 column pairs let one query serve both label versions. opi_dispense
            // is joined on hos_guid, so its columns are null when no dispense record exists.
            string sql = @"SELECT 
If(oi.usage_lock = 'Y'
, Concat_Ws('', oi.usage_line1, ' '
, oi.usage_line2, ' ', oi.usage_line3)
, Concat_Ws(' ',COALESCE( du.shortlist,''),COALESCE(du.name1,''), COALESCE(du.name2,''),COALESCE( du.name3,'')))
AS usagedrug
,if(o.sp_use <> '',s.name1,du.name1) as line1_v3
,if(o.sp_use <> '',s.name2,du.name2) as line2_v3
,if(o.sp_use <> '',s.name3,du.name3) as line3_v3
,If(oi.usage_lock = 'Y',oi.usage_line1, du.name1) as line1_v4
,If(oi.usage_lock = 'Y',oi.usage_line2, du.name2) as line2_v4
,If(oi.usage_lock = 'Y',oi.usage_line3, du.name3) as line3_v4
,du.shortlist,du.common_name,du.opi_time_code  , oi.shortlist as opi_shortlist, oi.dose,du.opi_dose ,oi.time_code ,o.sp_use, concat(d.name,' ',d.strength,' ',d.units ) as drugname,o.qty    
FROM opitemrece o 
left OUTER JOIN drugusage du on du.drugusage=o.drugusage
LEFT OUTER JOIN opi_dispense oi ON oi.hos_guid = o.hos_guid 
left OUTER JOIN sp_use s on s.sp_use=o.sp_use
  left outer join drugitems d on d.icode=o.icode 
where o.hos_guid = '" + escapesql(hos_guid) + "';";

            DataTable dt = ConnectionStr.executsql(sql);

            if (dt.Rows.Count > 0)

            {

                // These four values fill time_breakfast, time_lunch, time_dinner and time_bedtime,
                // and they are passed as empty strings.
                string pn_h_b = "";

                string pn_h_l = "";

                string pn_h_d = "";

                string pn_h_h = "";

                string pn_p = "";

                // pn_p becomes the usecommon column. It holds the three special-use lines joined
                // by spaces when sp_use is set, and the drugusage shortlist otherwise.
                if (dt.Rows[0]["sp_use"].ToString() != "")

                {

                    pn_p = dt.Rows[0]["line1_v3"].ToString() + " "  + dt.Rows[0]["line2_v3"].ToString() + " " + dt.Rows[0]["line3_v3"].ToString();

                }

                else

                {

                    pn_p = dt.Rows[0]["shortlist"].ToString();

                }

                // For version 4, a non-empty opi_shortlist overrides pn_p with the version 4
                // lines. The full column always gets the lines joined by single spaces, so three
                // empty lines produce two spaces.
                if (v == "4")

                {

                    if(dt.Rows[0]["opi_shortlist"].ToString() !="")

                    {

                        pn_p = dt.Rows[0]["line1_v4"].ToString() + " " + dt.Rows[0]["line2_v4"].ToString() + " " + dt.Rows[0]["line3_v4"].ToString();

                    }

                    tb.Rows.Add(dt.Rows[0]["shortlist"].ToString(),

                        dt.Rows[0]["line1_v4"].ToString(),

                        dt.Rows[0]["line2_v4"].ToString(),

                        dt.Rows[0]["line3_v4"].ToString(),

                        dt.Rows[0]["common_name"].ToString(),

                        dt.Rows[0]["opi_time_code"].ToString(),

                        pn_h_b,

                        pn_h_l,

                        pn_h_d, pn_h_h,

                        dt.Rows[0]["line1_v4"].ToString() + " "+ dt.Rows[0]["line2_v4"].ToString() + " " + dt.Rows[0]["line3_v4"].ToString(),

                        pn_p

                        , dt.Rows[0]["drugname"].ToString(),

                       dt.Rows[0]["qty"].ToString()
                        );

                }

                else

                {

                    tb.Rows.Add(dt.Rows[0]["shortlist"].ToString(),

                        dt.Rows[0]["line1_v3"].ToString(),

                        dt.Rows[0]["line2_v3"].ToString(),

                        dt.Rows[0]["line3_v3"].ToString(),


                        dt.Rows[0]["common_name"].ToString(),

                        dt.Rows[0]["opi_time_code"].ToString(),

                        pn_h_b,

                        pn_h_l,

                        pn_h_d, pn_h_h,

                        dt.Rows[0]["line1_v3"].ToString() + " " + dt.Rows[0]["line2_v3"].ToString() + " " + dt.Rows[0]["line3_v3"].ToString(),

                        pn_p,dt.Rows[0]["drugname"].ToString(),

                       dt.Rows[0]["qty"].ToString()
                        );

                }

            }

            else

            {

                // With no matching order item, the table still gets one row of fourteen empty
                // strings, so callers can read Rows[0] without checking the count.
                tb.Rows.Add("", "", "", "", "", "", "", "", "", "", "", "","","");

            }

            return tb;

        }

    }

}
