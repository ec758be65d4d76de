using System;

namespace Ralbevel.ApplicationUtils
{
    public static class StringExtensions
    {
        /// <summary>
        /// True for an absolute http or https address.
        /// </summary>
        public static bool IsValidUrl(this string text)
        {
            Uri uri;
            return Uri.TryCreate(text, UriKind.Absolute, out uri)
                && (uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps);
        }

        /// <summary>
        /// Null-safe form of String.IsNullOrWhiteSpace.
        /// </summary>
        public static bool IsNullOrWhiteSpace(this string text)
        {
            return String.IsNullOrWhiteSpace(text);
        }
    }
}
