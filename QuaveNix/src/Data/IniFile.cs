/*
 * Reads, writes and deletes keys in INI files, using the Windows profile API when hasProfileApi is
 * set and the ReadText and WriteText methods otherwise. DeleteKey, DeleteSection and KeyExists are
 * all built on Read and Write.
 */
using System.Runtime.InteropServices;
using System.Text;

namespace QuaveNix.Data
{
    public partial class IniFile
    {
        [DllImport("kernel32", EntryPoint = "WritePrivateProfileString", CharSet = CharSet.Unicode)]
        static extern long WritePrivateProfileString(string Section, string Key, string Value, string FilePath);

        [DllImport("kernel32", EntryPoint = "GetPrivateProfileString", CharSet = CharSet.Unicode)]
        static extern int GetPrivateProfileString(string Section, string Key, string Default, StringBuilder RetVal, int Size, string FilePath);

        protected static string Read(string filename, string Key, string Section = null)
        {
            if (!hasProfileApi) return ReadText(filename, Section, Key);
            int size = 255;
            var returnValue = new StringBuilder(size);
            // The API returns size - 1 when the value was cut short, so the buffer grows by 255
            // and the read is retried. For example, a 300-character value returns 254 at size 255,
            // then fits at size 510.
            while (GetPrivateProfileString(Section, Key, "", returnValue, size, filename) == size - 1)
            {
                size += 255;
                returnValue = new StringBuilder(size);
            }
            return returnValue.ToString();
        }

        protected static void Write(string filename, string Key, string Value, string Section = null)
        {
            if (!hasProfileApi) { WriteText(filename, Section, Key, Value); return; }
            WritePrivateProfileString(Section, Key, Value, filename);
        }

        protected static void DeleteKey(string filename, string Key, string Section = null)
        {
            // Through the profile API, a null value removes the key.
            Write(filename, Key, null, Section);
        }

        protected static void DeleteSection(string filename, string Section = null)
        {
            // Through the profile API, a null key removes the whole section.
            Write(filename, null, null, Section);
        }

        protected static bool KeyExists(string filename, string Key, string Section = null)
        {
            // A key whose value is empty also reports false.
            return Read(filename, Key, Section).Length > 0;
        }

        public static class Sections
        {
            public const string GlobalSettings = "Global Settings";
        }
    }
}
