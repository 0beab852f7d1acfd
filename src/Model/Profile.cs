/*
 * One local profile row. Id stays 0 until the first insert assigns it, and SaveProfileAsync uses
 * that to choose between insert and update.
 */
using SQLite;

namespace RennoRen.Model
{
    public class Profile
    {
        [PrimaryKey, AutoIncrement]
        public int Id { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string Gender { get; set; }
        public string Email { get; set; }
        public string Mobile { get; set; }
        public string Tel { get; set; }
        public string IMEI { get; set; }
        public bool Approved { get; set; }
    }
}
