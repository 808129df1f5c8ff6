/*
 * Caps a string at 254 characters and returns shorter strings unchanged; for example, 300
 * characters become the first 254.
 */
namespace WelleNex.Extensions.Converter
{
    public static class ShortTextConverter
    {
        public static string Convert(string value)
        {
            string allowedString = value;

            if (allowedString.Length >= 255)
            {
                allowedString = allowedString.Remove(254, allowedString.Length - 254);
            }

            return allowedString;
        }
    }
}
