/*
 * Holds one report record in settable properties with no logic, so callers do any checking or
 * conversion.
 */
namespace Rxlink
{
    public class ReportData
    {
        public int Id { get; set; }

        public string Cid { get; set; }

        public string HosData { get; set; }

        public string ReportDate { get; set; }

        public string Agent { get; set; }

        public string Symptom { get; set; }

        public string Note { get; set; }

        public string RelationName { get; set; }

        public string DateUpdate { get; set; }

        /// <summary>
        /// Starts false unless a caller sets it.
        /// </summary>
        public bool FlagUpdate { get; set; }
    }
}
