/*
 * A locally stored report row. Its Id is assigned by the caller, because the key has no
 * AutoIncrement.
 */
using Newtonsoft.Json;
using SQLite;


namespace RennoRen.Model
{
    public class Message
    {
        [PrimaryKey]
        public long Id { get; set; }
        public long MessageId { get; set; }
        public long TrackingId { get; set; }
        public string Note { get; set; }
        public string Address { get; set; }
        public int Region { get; set; }
        public int Area { get; set; }
        public int Sector { get; set; }
        public string CitName { get; set; }
        public string Mobile { get; set; }
        public string Tel { get; set; }
        public string Email { get; set; }
        public string Point { get; set; }
        public byte ConnectType { get; set; }
        public int CompId { get; set; }
        public int GroupId { get; set; }

        /// <summary>
        /// True once a positive tracking id is set; CitizenDataBase treats TrackingId 0 as still
        /// waiting.
        /// </summary>
        public bool Status { get => TrackingId > 0; }

    }
}
