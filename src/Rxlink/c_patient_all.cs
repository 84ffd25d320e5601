/*
 * Holds the most recently looked-up patient in static fields that any code can read after calling
 * Setpatientfromcid.
 */
using System;





namespace Rxlink

{
    class c_patient_all

    {

        public static string ptname;

        public static string hn;

        public static string cid;

        public static string bod;

        public static string age_y;

        /// <summary>
        /// Clears all five fields and strips hyphens from the card number. Only when his is "hosxp"
        /// does it fill the fields, from the first patient row with that cid, falling back to the
        /// person table. Callers read the fields afterwards; with no match or any other his value
        /// they stay empty, and each call replaces the previous result.
        /// </summary>
        public static void Setpatientfromcid(string cid_,string his) {

            ptname = "";

            hn = "";

            cid = "";

            bod = "";

            cid_ = cid_.Replace("-", "");

            age_y = "";

            if (his == "hosxp")

            {

                string sql = @"SELECT hn,CONCAT(pname,fname,' ',lname) as ptname,DATE_FORMAT( birthday,'%Y-%m-%d') as bod,cid ,TIMESTAMPDIFF(YEAR,birthday,CURDATE()) as age_y 
FROM
patient
where cid = '" + c_hos.escapesql(cid_) + "';";

                System.Data.DataTable dt = ConnectionStr.executsql(sql);

                if (dt.Rows.Count > 0)

                {

                    ptname = dt.Rows[0]["ptname"].ToString();

                    hn = dt.Rows[0]["hn"].ToString();

                    cid = dt.Rows[0]["cid"].ToString();

                    bod = dt.Rows[0]["bod"].ToString();

                    age_y = dt.Rows[0]["age_y"].ToString();
                    

                }

                else

                {

                    // In person the hn comes from patient_hn and the birth date from birthdate, so
                    // this query aliases them to produce the same bod and age_y columns as the
                    // patient query.
                    sql = @"SELECT patient_hn,CONCAT(pname,fname,' ',lname) as ptname,DATE_FORMAT( birthdate,'%Y-%m-%d') as bod,cid,TIMESTAMPDIFF(YEAR,birthdate,CURDATE()) as age_y
FROM
person
where cid = '" + c_hos.escapesql(cid_) + "'";

                    dt = ConnectionStr.executsql(sql);

                    if (dt.Rows.Count > 0)

                    {

                        ptname = dt.Rows[0]["ptname"].ToString();

                        hn = dt.Rows[0]["patient_hn"].ToString();

                        cid = dt.Rows[0]["cid"].ToString();

                        bod = dt.Rows[0]["bod"].ToString();

                        age_y = dt.Rows[0]["age_y"].ToString();

                    }

                }

            }

        }

    }

}
