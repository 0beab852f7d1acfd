/*
 * Holds in-memory state and makes HTTP calls. Lat, Lon, Attach and Test are plain fields set
 * through the methods here, so every holder of the same instance sees the same values. Post and
 * Get join Constatnts.ApiBaseAddress with the given path and create a new HttpClient per call.
 * They parse the body into T with Newtonsoft and wrap it in Result<T>, and any exception becomes a
 * failed Result carrying the exception message.
 */
using RennoRen.Helpers;
using RennoRen.Model;

using System.Net.Http.Json;
using System.Text.Json;

namespace RennoRen.Services
{
    public class BaseService : IBaseService
    {
        public double Lat { get; private set; }
        public double Lon { get; private set; }

        /// <summary>
        /// Starts empty. The getter returns the live list, so callers can also change it directly.
        /// </summary>
        public List<CalretroAttchmentDB> Attach { get; private set; } = new();
        private static readonly HttpClient _httpClient = new HttpClient
        {
            BaseAddress = new Uri("https://portal-api.example/api")
        };


        public string Test { get; private set; } = "Test of Page";

        public void ChangeTest(string test)
        {
            Test=test;
        }

        /// <summary>
        /// Removes only the first entry with that Id; an unknown Id does nothing.
        /// </summary>
        public void Delete(long id)
        {
            var item= Attach.Find(x=>x.Id==id);
            if (item != null)
            Attach.Remove(item);
        }

        public void CLearAttach()
        {
            Attach.Clear();
        }

        public void AddAttach(CalretroAttchmentDB attch)
        {
            Attach.Add(attch);
        }

        public void SetLoacation(double lat, double lon)
        {
            this.Lat = lat;
            this.Lon = lon;
        }

        /// <summary>
        /// Serializes with System.Text.Json while responses are parsed with Newtonsoft, so both
        /// sides must agree on property names.
        /// </summary>
        private StringContent CreateJsonContent(object item)
        {
            return new StringContent(JsonSerializer.Serialize(item), System.Text.Encoding.UTF8,
                "application/json");
        }

        /// <summary>
        /// apiAddress is appended with no separator, so it needs its own leading slash: "/x" after
        /// a base ending in "/api" gives "/api/x". The body is read as T itself, not as a
        /// Result&lt;T&gt; envelope. A non-2xx status throws in EnsureSuccessStatusCode and returns
        /// as Fail.
        /// </summary>
        public async Task<Result<T>> Post<T>(object param,string apiAddress)
        {
            try
            {
                using var client = new HttpClient();
                using var request = new HttpRequestMessage(HttpMethod.Post,$"{Constatnts.ApiBaseAddress}{apiAddress}");
                request.Content = CreateJsonContent(param);

                using var response = await client.SendAsync(request);
                response.EnsureSuccessStatusCode();
                var json = await response.Content.ReadAsStringAsync();

                T result= Newtonsoft.Json.JsonConvert.DeserializeObject<T>(json);
                return new Result<T>
                {
                    Data = result,
                    Succeeded = true
                };
            }
            catch (Exception ex)
            {
                return Result<T>.Fail(ex.Message);
            }
        }



        /// <summary>
        /// Any exception, including a JSON parse error or a timeout, becomes a failed Result, as in
        /// Post.
        /// </summary>
        public async Task<Result<T>> Get<T>(string apiAddress)
        {
            using HttpClient client = new();

            try
            {
                HttpResponseMessage response = await client.GetAsync($"{Constatnts.ApiBaseAddress}{apiAddress}");
                response.EnsureSuccessStatusCode();

                string json = await response.Content.ReadAsStringAsync();
                T result = Newtonsoft.Json.JsonConvert.DeserializeObject<T>(json);

                return new Result<T>
                {
                    Data = result,
                    Succeeded = true
                };
            }
            catch (Exception ex)
            {
                return Result<T>.Fail(ex.Message);
            }
        }
    }
}
