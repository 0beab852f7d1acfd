/*
 * Holds app-wide values: fixed coordinates, a company id, the base address that BaseService.Post
 * and Get put before each path, and the about text.
 */
namespace RennoRen.Helpers
{
    public class Constatnts
    {
        public const double lat = 36.01267;
        public const double lon = 50.423678;

        public const int CompanyId = 130;

        /// <summary>
        /// Base address that BaseService builds its URLs from; a start may point it at another
        /// server.
        /// </summary>
        public static string ApiBaseAddress= "https://citizen-api.example/api";


        /// <summary>
        /// Fixed Persian text with embedded CR LF line breaks and tab-led bullet lines, ending in
        /// two blank lines.
        /// </summary>
        public const string About = 
"اپلیکیشن چشم شهروند نمونه‌آباد راه ارتباطی شهروندان نمونه‌آباد با شهرداری می باشد. شهروندان میتوانند با استفاده از این اپلیکیشن مشکلات شهری در زمینه های خدمات شهری، عمرانی، فرهنگی و... را به شهرداری ارسال نمایند از قابلیت های این اپلیکیشن میتوان به موارد زیر اشاره نمود\r\n•\tارسال عکس از مشکلات\r\n•\tتعیین آدرس دقیق از طریق نقشه\r\n•\tمشاهده درخواست های ثبت شده\r\n•\tمشاهده درخواست های ثبت شده اخیر شهروندان\r\n•\tامکان پیگیری درخواست ها از طریق کد پیگیری اعلام شده\r\n•\tقابلیت کار بصورت آفلاین، هنگامیکه دسترسی به اینترنت ندارید میتوانید درخواست ها را ثبت کنید و بعد از دسترسی به اینترنت نرم افزار بصورت اتوماتیک درخواست ها را به شهرداری ارسال میکند و کد رهگیری دریافت می نماید\r\n\r\n";

    }
}
