/*
 * Pairs a message id with a tracking id and has no behaviour.
 */
namespace RennoRen.Model
{
    public class MessageResult
    {
        public long MessageId { get; set; }
        public long TrackingId { get; set; }
    }
}
