/*
 * BaseResult is a Result<int> for calls that report only success or an error. SomeMessage is a
 * message record with text titles, a status name and a submit date.
 */
using Newtonsoft.Json;

namespace RennoRen.Model
{
    public class BaseResult:Result<int>
    {
        /// <summary>
        /// These static members hide the ones on Result&lt;T&gt; rather than override them, so the
        /// type named in the call decides which one runs.
        /// </summary>
        public static BaseResult Success() => new BaseResult{ Succeeded = true };

        public static BaseResult Fail(string errorMessage = "") => new BaseResult { ErrorMessage = errorMessage };

        /// <summary>
        /// Unlike Result&lt;T&gt;.Deserialize, this one does not catch a parse error.
        /// </summary>
        public static BaseResult Deserialize(string json)
        {
            return JsonConvert.DeserializeObject<BaseResult>(json);
        }
    }


    public class SomeMessage
    {
        public long MessageId { get; set; }
        public long TrackingId { get; set; }
        public string Note { get; set; }
        public string Address { get; set; }
        public string RegionTitle { get; set; }
        public string AreaTitle { get; set; }
        public string SectorTitle { get; set; }
        public string SubGroupTitle { get; set; }
        public string LastPlace { get; set; }
        public string StatusName { get; set; }
        public string CitMobile { get; set; }
        public string CitTel { get; set; }
        public int Dashboard { get; set; }
        public DateTime SubmitDate { get; set; }
        
        public short HasAttach { get; set; }
        public string Response { get; set; }
    }
}
