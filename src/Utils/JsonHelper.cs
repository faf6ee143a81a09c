using System.Text;

namespace TinyDataCollection.Core.Utils
{
    /// <summary>
    /// Helpers for JSON that is built by hand.
    /// </summary>
    internal static class JsonHelper
    {
        /// <summary>
        /// Escapes a value for use inside a JSON string; null gives an empty string.
        /// </summary>
        public static string ReplaceQuotes(string value)
        {
            if (value == null)
            {
                return string.Empty;
            }

            var builder = new StringBuilder(value.Length);
            foreach (var c in value)
            {
                switch (c)
                {
                    case '\\': builder.Append("\\\\"); break;
                    case '"': builder.Append("\\\""); break;
                    case '\r': builder.Append("\\r"); break;
                    case '\n': builder.Append("\\n"); break;
                    case '\t': builder.Append("\\t"); break;
                    default:
                        if (c < ' ')
                        {
                            // Any other control character would make the JSON string invalid.
                            builder.Append("\\u").Append(((int) c).ToString("x4"));
                        }
                        else
                        {
                            builder.Append(c);
                        }
                        break;
                }
            }
            return builder.ToString();
        }
    }
}
