namespace Bralerio.Shared
{
    public static class StringLibrary
    {
        // The value between quotes, each quote inside it escaped: O'Brien gives 'O''Brien'.
        public static string ConvertToEscapeQuote(string value, string quote, string escape)
        {
            return quote + value.Replace(quote, escape + quote) + quote;
        }
    }
}
