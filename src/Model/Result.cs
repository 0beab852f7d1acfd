/*
 * Wraps an outcome as Succeeded, Data and ErrorMessage; Fail leaves Succeeded false and Data at
 * its default.
 */
using Newtonsoft.Json;

namespace RennoRen.Model
{
    public class Result<T>
    {
        public bool Succeeded { get; set; }
        public T Data { get; set; }
        public string ErrorMessage { get; set; }

        public static Result<T> Success(T data) => new Result<T> { Data = data, Succeeded = true };

        public static Result<T> Fail(string errorMessage = "") => new Result<T> { ErrorMessage = errorMessage };

        /// <summary>
        /// Text that does not parse as Result&lt;T&gt; is parsed again as BaseResult, and only its
        /// ErrorMessage is kept. A failure in that second parse propagates to the caller.
        /// </summary>
        public static Result<T> Deserialize(string json)
        {
            try
            {
                return JsonConvert.DeserializeObject<Result<T>>(json);
            }
            catch (Exception)
            {
                BaseResult result= JsonConvert.DeserializeObject<BaseResult>(json);
                return new Result<T> { ErrorMessage = result.ErrorMessage };
            }
         
        }
    }
}
