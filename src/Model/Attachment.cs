/*
 * Two attachment shapes. Attchment is a SQLite row whose Id the database assigns on insert;
 * CitizenDataBase reads these rows back by Mid or by a TrackingId of 0. CalretroAttchmentDB has no
 * SQLite attributes and is the type that BaseService keeps in its in-memory Attach list.
 */
using SQLite;


namespace RennoRen.Model
{
    public class Attchment
    {
        [PrimaryKey, AutoIncrement]
        public long Id { get; set; }
        public long MessageId { get; set; }
        public long TrackingId { get; set; }
        public byte[] Data { get; set; }
        public string Filename { get; set; }
        public int COMPID { get; set; }
        public string FullPath { get; set; }
        public long Mid { get; set; }
    }
    public class CalretroAttchmentDB
    {
        public long Id { get; set; }
        public long MessageId { get; set; }
        public long TrackingId { get; set; }
        public string? Username { get; set; }
        public string? Descr { get; set; }
        public byte[] Data { get; set; }
        public DateTime SubmitDate { get; set; }
        public string? IP { get; set; }
        public string ContentType { get; set; }
        public string Name { get; set; }
        public int Compid { get; set; }
        public int GroupId { get; set; }
        public string FullPath { get; set; }
        /// <summary>
        /// Only an exactly empty Descr gives the fixed title; a null Descr is returned as null.
        /// </summary>
        public string FullName { get => Descr == "" ? "بدون عنوان" : Descr; }
    }
}
