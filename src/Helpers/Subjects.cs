/*
 * Supplies a fixed list of subject groups with numeric ids and Persian titles. Subjects is both
 * the item type and its source: GetAll is an instance method, so a caller creates an instance just
 * to call it. Each call builds a fresh list, so a caller may sort or edit its copy without
 * affecting later calls. Every entry has Type 1 and a distinct GroupId.
 */
namespace RennoRen.Helpers
{
    /// <summary>
    /// Has no constructor logic, so a new instance holds 0, 0 and null until its properties are
    /// set.
    /// </summary>
    public class Subjects
    {
        /// <summary>
        /// Ids are neither contiguous nor in order: 26 and 29 follow 47, 137 comes before 131, and
        /// 1000 is last. Look an entry up by GroupId, not by its position in the list.
        /// </summary>
        public int GroupId { get; set; }
        /// <summary>
        /// Titles are kept exactly as written, and some have leading or trailing spaces, so an
        /// exact string comparison must include those spaces.
        /// </summary>
        public string GroupTitle { get; set; }
        /// <summary>
        /// Every entry of GetAll sets this to 1, and nothing here branches on it.
        /// </summary>
        public int Type { get; set; }

        /// <summary>
        /// Returns 55 entries in the order written in the initializer. No cache holds the list, so
        /// every call allocates new objects.
        /// </summary>
        public List<Subjects> GetAll()
        {
            return new List<Subjects>()
            {
                new Subjects { Type = 1,GroupId = 1, GroupTitle = "رفع آب افتادگي سطحی"},
                new Subjects { Type = 1, GroupId = 3,GroupTitle="پاکسازی و لایروبی چاه و قنات" },
                new Subjects { Type = 1, GroupId = 8,GroupTitle="ترمیم و رفع مشکل آسفالت (لکه گیری، روکش آسفالت، شیب بندی و ...)"},
                new Subjects { Type = 1, GroupId = 11,GroupTitle="ترمیم جداول "},
                new Subjects { Type = 1, GroupId = 12,GroupTitle="ترمیم پل"},
                new Subjects { Type = 1, GroupId = 14,GroupTitle="در این محل متکدی یا کارتن خواب وجود دارد"},
                new Subjects { Type = 1, GroupId = 16,GroupTitle="شکایت از راننده اتوبوس یا مینی بوس و یا وضعیت اتوبوس یا مینی بوس"},
                new Subjects { Type = 1, GroupId = 24,GroupTitle="رفع لغزندگی معابر"},
                new Subjects { Type = 1, GroupId = 34,GroupTitle="تعمیر تجهیزات و تاسیسات پارک"},
                new Subjects { Type = 1, GroupId = 35,GroupTitle="نگهداری درختان و گیاهان پارک (آبیاری، سم پاشی، هرس و..)"},
                new Subjects { Type = 1, GroupId = 36,GroupTitle="روشنايي پارك هاو فضاي سبز "},
                new Subjects { Type = 1, GroupId = 37,GroupTitle="درخواست نصب تجهیزات در پارک و یا فضای"},
                new Subjects { Type = 1, GroupId = 38,GroupTitle="نظافت سرویس های بهداشتی، چمن و محوطه پارک و فضای سبز "},
                new Subjects { Type = 1, GroupId = 41,GroupTitle="شکایت از راننده تاکسی و یا وضعیت تاکسی"},
                new Subjects { Type = 1, GroupId = 44,GroupTitle="درخواست تعمیر  و مرمت ايستگاه تاکسی"},
                new Subjects { Type = 1, GroupId = 47,GroupTitle="خط كشي ترافيكي  خیابان ها "},
                new Subjects { Type = 1, GroupId = 26,GroupTitle="نصب تابلو اطلاع رساني يا هدايت مسير مناسب به پاركينگ "},
                new Subjects { Type = 1, GroupId = 29,GroupTitle="شکایت از عوامل پارکبان و پارکینگ"},
                new Subjects { Type = 1, GroupId = 49,GroupTitle="تغيير كاربري  غیر مجاز "},
                new Subjects { Type = 1, GroupId = 53,GroupTitle="شکایت از ماشین ها و ماموران جمع آوری و بازیافت"},
                new Subjects { Type = 1, GroupId = 51,GroupTitle="عدم جمع آوری زباله هاي تفكيكي شهروندان"},
                new Subjects { Type = 1, GroupId = 54,GroupTitle="درخواست نصب سرعت گير"},
                new Subjects { Type = 1, GroupId = 55,GroupTitle="درخواست نصب چراغ راهنمايي "},
                new Subjects { Type = 1, GroupId = 56,GroupTitle="درخواست نصب نرده "},
                new Subjects { Type = 1, GroupId = 57,GroupTitle="درخواست نصب  گاردريل"},
                new Subjects { Type = 1, GroupId = 58,GroupTitle="درخواست نصب تابلو شناسايي معابر "},
                new Subjects { Type = 1, GroupId = 60,GroupTitle="درخواست نصب سطل زباله"},
                new Subjects { Type = 1, GroupId = 65,GroupTitle="درخواست نصب پل هم سطح روی جوی یا کانال دفع آب های سطحی جهت عبور عابرین ومعلولین "},
                new Subjects { Type = 1, GroupId = 67,GroupTitle="درخواست نصب  مانع برای خیابان یا کوچه"},
                new Subjects { Type = 1, GroupId = 59,GroupTitle="درخواست جمع آوری تبلیغات غیر مجاز"},
                new Subjects { Type = 1, GroupId = 61,GroupTitle="درخواست جمع آوری نخاله های ساختمانی داخل معابر و کوچه ها"},
                new Subjects { Type = 1, GroupId = 62,GroupTitle="درخواست جمع آوری خودرو اسقاطی"},
                new Subjects { Type = 1, GroupId = 74,GroupTitle="جمع آوري لاشه حيوانات "},
                new Subjects { Type = 1, GroupId = 77,GroupTitle="مزاحمت سگهاي ولگرد "},
                new Subjects { Type = 1, GroupId = 75,GroupTitle="درخواست طعمه گذاري به منظور مبارزه با حيوانات موذي"},
                new Subjects { Type = 1, GroupId = 86,GroupTitle="گزارش قطع درخت"},
                new Subjects { Type = 1, GroupId = 88,GroupTitle="درخواست هرس درخت"},
                new Subjects { Type = 1, GroupId = 100,GroupTitle="جمع آوري زباله و سرشاخه و ضايعات"},
                new Subjects { Type = 1, GroupId = 105,GroupTitle="ساخت و ساز غير مجاز "},
                new Subjects { Type = 1, GroupId = 127,GroupTitle="سد معبر اصناف"},
                new Subjects { Type = 1, GroupId = 128,GroupTitle="سد معبر دستفروشان وفروشندگان دوره گرد"},
                new Subjects { Type = 1, GroupId = 129,GroupTitle="شستشوی جدول و جوی "},
                new Subjects { Type = 1, GroupId = 137,GroupTitle="شستشوی مخزن زباله"},
                new Subjects { Type = 1, GroupId = 131,GroupTitle="شستشوی معابر"},
                new Subjects { Type = 1, GroupId = 134,GroupTitle="شستشوی ايستگاه اتوبوس و تاکسی"},
                new Subjects { Type = 1, GroupId = 147,GroupTitle=" لايروبي جوی"},
                new Subjects { Type = 1, GroupId = 151,GroupTitle="مرمت  و تعمیر تابلو راهنمايي ترافيكي "},
                new Subjects { Type = 1, GroupId = 152,GroupTitle="مرمت  و تعمیر چراغ راهنمايي"},
                new Subjects { Type = 1, GroupId = 159,GroupTitle="تعمیر یا تعویض مخزن زباله"},
                new Subjects { Type = 1, GroupId = 164,GroupTitle="مزاحمت واحد صنفي يا كارگاه"},
                new Subjects { Type = 1, GroupId = 195,GroupTitle="نظافت معابر"},
                new Subjects { Type = 1, GroupId = 205,GroupTitle="نامگذاری معابر "},
                new Subjects { Type = 1, GroupId = 216,GroupTitle="نظافت سرویس بهداشتی کثیف جایگاه CNG"},
                new Subjects { Type = 1, GroupId = 218,GroupTitle="برخورد نامناسب متصدی جایگاه CNG"},
                new Subjects { Type = 1, GroupId = 1000,GroupTitle="سایر موارد"}
                
                
            };
        }


    }
}
