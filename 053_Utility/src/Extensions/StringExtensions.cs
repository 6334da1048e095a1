namespace Utility.Extensions
{
    using System.IO;

    /// <summary>
    /// Helpers for strings.
    /// </summary>
    public static class StringExtensions
    {
        /// <summary>
        /// True when the text can name a file: it is not empty, holds no invalid path
        /// characters and ends in a file name without invalid file name characters.
        /// </summary>
        public static bool IsValidFilePath(this string path)
        {
            if (string.IsNullOrWhiteSpace(path) || path.IndexOfAny(Path.GetInvalidPathChars()) >= 0)
            {
                return false;
            }

            var fileName = Path.GetFileName(path);
            return !string.IsNullOrEmpty(fileName) && fileName.IndexOfAny(Path.GetInvalidFileNameChars()) < 0;
        }

        /// <summary>
        /// Returns the text with its first letter in upper case; null and empty text are returned as they are.
        /// </summary>
        public static string ToUpperFirstLetter(this string text)
        {
            if (string.IsNullOrEmpty(text))
            {
                return text;
            }

            return char.ToUpperInvariant(text[0]) + text.Substring(1);
        }
    }
}
