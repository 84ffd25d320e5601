/*
 * Sets the HOSxP connection, opens the library's connections, looks up a patient by CID, then
 * prints the patient, a hospital name, the network hospitals and one usage value.
 */
using System;
using System.Data;

namespace Rxlink.Example
{
    /// <summary>
    /// Looks up one patient, one hospital and one dispensed item through the library.
    /// Arguments: HOSxP connection string, CID, hospital code, hos_guid.
    /// </summary>
    class Program
    {
        static void Main(string[] args)
        {
            // This has to be set before connnectsql runs.
            ConnectionStr.connect_hosxp = args[0];
            ConnectionStr.connnectsql();

            // Later lines read hn and the other patient fields from c_patient_all, so this lookup
            // runs first.
            c_patient_all.Setpatientfromcid(args[1], "hosxp");
            Console.WriteLine("patient: " + c_patient_all.ptname + ", HN " + c_patient_all.hn + ", born " + c_patient_all.bod + ", age " + c_patient_all.age_y);
            Console.WriteLine("HN of 9: " + c_hos.returnhn(9, c_patient_all.hn));
            DataTable patient = c_hos.dtpatientnew(c_patient_all.hn);
            // If the HN has no rows, an empty address is printed instead of failing on Rows[0].
            Console.WriteLine("address: " + (patient.Rows.Count > 0 ? patient.Rows[0]["address"] : ""));
            Console.WriteLine("hospital " + args[2] + ": " + c_hos.gethospname(args[2]));
            foreach (DataRow row in c_hos.dtdata().Result.Rows)
            {
                Console.WriteLine("network hospital: " + row["hospcode"] + " " + row["name"]);
            }
            Console.WriteLine("usage: " + c_hos.dtusageallversion(args[3], "4").Rows[0]["usecommon"]);
        }
    }
}
