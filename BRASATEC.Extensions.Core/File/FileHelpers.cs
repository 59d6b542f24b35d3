using System.IO;

namespace BRASATEC.Extensions.File.Core
{
    public static class FileHelpers
    {
        /// <summary>
        /// True when the file holds anything besides white space.
        /// </summary>
        public static bool ContainsData(string file)
        {
            using (var reader = new StreamReader(file))
            {
                int c;
                while ((c = reader.Read()) >= 0)
                {
                    if (!char.IsWhiteSpace((char)c))
                        return true;
                }
            }

            return false;
        }
    }
}
