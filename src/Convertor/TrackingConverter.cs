/*
 * Turns a bound tracking id into text: the value is parsed as a long, a positive id gives a label
 * ending in the number, and zero or less gives a fixed text. ConvertBack is unsupported.
 */
namespace RennoRen.Convertor
{
    public class TrackingConverter: IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
           var trackingId=long.Parse(value?.ToString());
            if (trackingId > 0)
                return $"کد رهگیری : {trackingId}";

            return "ارسال نشده";
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
