/*
 * Reads and writes string values in one INI file, whose path is fixed at construction, through the
 * Windows kernel32 profile-string functions.
 */
using System.Text;
using System.Runtime.InteropServices;

namespace WebSocketServerforCPU
{
    class INIFile
    {
        public string path;

        [DllImport("kernel32")]
            private static extern long WritePrivateProfileString(string section,string key,string val,string filePath);
        [DllImport("kernel32")]
            private static extern int GetPrivateProfileString(string section,string key,string def,StringBuilder retVal,int size,string filePath);


        public INIFile(string INIPath)
        {
            path = INIPath;
        }
        public void Write(string section,string key,string value)
            {
                WritePrivateProfileString(section,key,value,this.path);
            }

            public string Read(string section,string key)
            {
                // The buffer holds 255 characters, so longer stored values come back cut short.
                StringBuilder temp = new StringBuilder(255);
                // Passing an empty default means a missing section or key yields "", which cannot
                // be told apart from a key stored with an empty value.
                int i = GetPrivateProfileString(section,key,"",temp,255,this.path);
                return temp.ToString();
            }
        }
}
