/*
 * Holds one request record in settable properties with no logic; date and time arrive as separate
 * strings.
 */
namespace Rxlink
{
    public class RequestData
    {
        public int Id { get; set; }

        public string Hos_Request { get; set; }

        public string Hos_Data { get; set; }

        public string Date_Request { get; set; }

        /// <summary>
        /// Kept apart from Date_Request as a string, so nothing here checks or combines their
        /// formats.
        /// </summary>
        public string Time_Request { get; set; }

        public string Nameuser { get; set; }

        public string St { get; set; }

        public string Cid { get; set; }
        public string Hn_Hos_Request { get; set; }
        public string Hn_Hos_Data { get; set; }
        public string Chwpart { get; set; }
        public string ptname { get; set; }
        public string age { get; set; }
    }
}
