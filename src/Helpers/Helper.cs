/*
 * Extension helpers for JSON request bodies, Persian calendar dates and streams.
 */
namespace RennoRen.Helpers
{
    public static class Helper
    {

        /// <summary>
        /// Serializes with Newtonsoft.Json, unlike BaseService, which builds its request bodies
        /// with System.Text.Json.
        /// </summary>
        public static StringContent ToContent(this object item)
        {
           return new StringContent(Newtonsoft.Json.JsonConvert.SerializeObject(item),System.Text.Encoding.UTF8,"application/json");
        }

        /// <summary>
        /// The first separator found, tested in the order '/', '\\', '-', splits the text; the
        /// three parts are read as Persian year, month and day and converted to a Gregorian
        /// DateTime. Text with none of them returns default(DateTime); fewer than three parts or
        /// non-numeric parts throw.
        /// </summary>
        public static DateTime ToMiladiDate(this string date)
        {
            if (date.Contains("/"))
            { 
                string[] splitDate= date.Split('/');
                System.Globalization.PersianCalendar persianCalendar = new System.Globalization.PersianCalendar();
                return new DateTime(int.Parse(splitDate[0]), int.Parse(splitDate[1]), int.Parse(splitDate[2]), persianCalendar);
            }
            if (date.Contains("\\"))
            {
                string[] splitDate = date.Split('\\');
                System.Globalization.PersianCalendar persianCalendar = new System.Globalization.PersianCalendar();
                return new DateTime(int.Parse(splitDate[0]), int.Parse(splitDate[1]), int.Parse(splitDate[2]), persianCalendar);
            }
            if (date.Contains("-"))
            {
                string[] splitDate = date.Split('-');
                System.Globalization.PersianCalendar persianCalendar = new System.Globalization.PersianCalendar();
                return new DateTime(int.Parse(splitDate[0]), int.Parse(splitDate[1]), int.Parse(splitDate[2]), persianCalendar);
            }
            return default;
           
        }

        /// <summary>
        /// Parts are not zero-padded: month 3 and day 5 come out as year/3/5, not year/03/05, so
        /// the text has no fixed width.
        /// </summary>
        public static string ToPersinSmallDate(this DateTime date) {
            System.Globalization.PersianCalendar pcalendar = new System.Globalization.PersianCalendar();
            return $"{pcalendar.GetYear(date)}/{pcalendar.GetMonth(date)}/{pcalendar.GetDayOfMonth(date)}";
        }

        /// <summary>
        /// Copies from the stream's current position to its end. Disposing the BufferedStream also
        /// disposes the passed stream, so the caller cannot use that stream afterwards.
        /// </summary>
        public static byte[] ToByteArray(this Stream stream)
        {
            using (var bufferedStream = new BufferedStream(stream))
            {
                using (var ms = new MemoryStream())
                {
                    bufferedStream.CopyTo(ms);
                    return ms.ToArray();
                }
            }
        }

    }
}
