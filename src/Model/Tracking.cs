/*
 * A record with nullable text fields and a long Id; SubmitDate is stored as text, not as a
 * DateTime.
 */
namespace RennoRen.Model
{
    public class Tracking
    {
        public string? Note { get; set;  }
        public string? Address { get; set;  }
        public string? SubmitDate { get; set; }
        public string? Point { get; set; }
        public string? Response { get; set; }
        public string? SubGroupTitle { get; set; }
        public long Id { get; set; }
    }
}
