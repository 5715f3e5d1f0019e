/*
 * Shared static state and helpers for talking to a contactless smart card through one of two
 * reader libraries, dcrf32 or hyrf32, and for packing and unpacking the card's byte records.
 * initD8 opens the reader chosen by g_cardReader, powers up the card and fills g_fsyz, g_reset,
 * g_resetLen and g_b256. After that, sendCmdD8 routes every command through the same reader, and
 * writeDack, writeMac and write00D6 build their write commands on top of it. getKey,
 * getDiversifyKey, getMac and stsEncrypt derive keys and MACs from g_fsyz, g_block2 and g_keySTS
 * using the DES calls of dcrf32. Every helper that takes a ref offset pre-increments it, so
 * callers pass the index just before the first byte to fill and get back the index of the last
 * byte written.
 */
using System;
using System.Linq;
using System.Security.Policy;
using System.Text;
using System.Net.NetworkInformation;
using System.Runtime.InteropServices;



namespace WebSocketServerforCPU
{
    /// <summary>
    /// Has only static members, so all callers in the process share one reader handle, one set of
    /// card data and one set of command buffers.
    /// </summary>
    class PublicFun
    {
        public static byte g_mt10 = 0x10;
        public static byte g_mt30 = 0x30;
        public static byte g_mtA0 = 0xA0;
        public static byte g_mtB0 = 0xB0;
        public static byte g_mt01 = 0x01;
        public static byte g_mtD1 = 0xD1;
        public static byte g_mt31 = 0x31;

        public static byte g_mtB1 = 0xB1;

        /// <summary>
        /// Starts with the g_mt10 value.
        /// </summary>
        public static byte g_meterType = g_mt10;

        public static string g_meternofromcard = "", g_cardtypefromcard = "", g_syscodefromcard = "", g_usernofromcard = "";

        public static bool gb_stsmeterfromcard = false;

        public static uint guint_meternofromcard = 0;

        public static bool g_bAdapterX = false;

        public static string g_guid = "";

        /// <summary>
        /// Holds the same text as g_sep and as a_alist's default separator, so splitting with any
        /// of them gives the same fields.
        /// </summary>
        public static string sep = "@";
        public static string sepDot = ",";

        public static string sepSem = ";";

        public static byte g_nVersion = 0x00;

        public const byte g_hash32 = 0x20;

        /// <summary>
        /// These are const rather than static fields so that cardType_w_o can use them as case
        /// labels.
        /// </summary>
        public const byte g_card08 = 0x08;
        public const byte g_card02 = 0x02;
        public const byte g_card00 = 0x00;
        public const byte g_card0E = 0x0E;
        public const byte g_card05 = 0x05;
        public const byte g_card0C = 0x0C;
        public const byte g_card13 = 0x13;
        public const byte g_card14 = 0x14;
        public const byte g_card0A = 0x0A;
        public const byte g_card10 = 0x10;
        public const byte g_card2F = 0x2F;
        public const byte g_card42 = 0x42;
        public const byte g_card26 = 0x26;
        public const byte g_card27 = 0x27;
        public const byte g_card2B = 0x2B;
        public const byte g_card2C = 0x2C;
        public const byte g_card2D = 0x2D;
        public const byte g_card2E = 0x2E;
        public const byte g_card44 = 0x44;
        public const byte g_card48 = 0x48;
        public const byte g_card49 = 0x49;
        public const byte g_cardFE = 0xFE;
        public const byte g_cardF9 = 0xF9;


        /// <summary>
        /// GetLocalTime writes the machine's local clock into the struct passed by reference.
        /// </summary>
        [DllImport("Kernel32.dll")]
        public static extern void GetLocalTime(ref SYSTEMTIME sysTime);
        /// <summary>
        /// The fields must keep this order and the ushort width, because they have to match the
        /// Win32 SYSTEMTIME layout that GetLocalTime fills. Reordering them would put the wrong
        /// values in each field.
        /// </summary>
        public struct SYSTEMTIME
        {
            public ushort wYear;
            public ushort wMonth;
            public ushort wDayOfWeek;
            public ushort wDay;
            public ushort wHour;
            public ushort wMinute;
            public ushort wSecond;
            public ushort wMilliseconds;
        }

        public static string g_sep = "@";
        public static bool g_isJavaCard = false;

        public static int g_cardReader = 0; //0 CRF02  1 HY

        /// <summary>
        /// A value of -1 means no dcrf32 device is open. initD8 stores the handle returned by
        /// dc_init here, and closeD8 calls dc_exit only when the value is positive, then resets it
        /// to -1.
        /// </summary>
        public static int g_icdev = -1;

        /// <summary>
        /// initD8 fills these 8 bytes, either from the last 8 bytes of the card's reset response or
        /// from offset 0x48 of a file read. getKey and stsEncrypt use only bytes 4 to 7.
        /// </summary>
        public static byte[] g_fsyz = new byte[8];
        /// <summary>
        /// initD8 copies the card's reset response here and records its length in g_resetLen.
        /// </summary>
        public static byte[] g_reset = new byte[1024];
        public static int g_resetLen = 0;

        /// <summary>
        /// initD8 sets this to true when selecting g_selCmd0012 succeeds and to false when it
        /// fails.
        /// </summary>
        public static bool g_b256 = false;

        public static int g_nSA = 0;

        /// <summary>
        /// These are command templates for sendCmdD8. Callers pass the length explicitly (0x07 for
        /// the seven-byte selects, 0x0F for this fifteen-byte one) instead of relying on the array
        /// length.
        /// </summary>
        public static byte[] g_selCmdAID = new byte[] { 0x00, 0xA4, 0x04, 0x00, 0x09, 0xAE, 0X02, 0x00, 0x00, 0x00, 0x00, 0X02, 0x00, 0x00, 0x00 };
        public static byte[] g_selCmd3F03 = new byte[] { 0x00, 0xA4, 0x00, 0x00, 0x02, 0x3F, 0x03 };
        public static byte[] g_selCmd3F01 = new byte[] { 0x00, 0xA4, 0x00, 0x00, 0x02, 0x3F, 0x01 };
        public static byte[] g_selCmd0001 = new byte[] { 0x00, 0xA4, 0x00, 0x00, 0x02, 0x00, 0x01 };
        public static byte[] g_selCmd0007 = new byte[] { 0x00, 0xA4, 0x00, 0x00, 0x02, 0x00, 0x07 };
        public static byte[] g_selCmd0008 = new byte[] { 0x00, 0xA4, 0x00, 0x00, 0x02, 0x00, 0x08 };
        public static byte[] g_selCmd0009 = new byte[] { 0x00, 0xA4, 0x00, 0x00, 0x02, 0x00, 0x09 };
        public static byte[] g_selCmd0002 = new byte[] { 0x00, 0xA4, 0x00, 0x00, 0x02, 0x00, 0x02 };
        public static byte[] g_selCmd0003 = new byte[] { 0x00, 0xA4, 0x00, 0x00, 0x02, 0x00, 0x03 };
        public static byte[] g_selCmd000B = new byte[] { 0x00, 0xA4, 0x00, 0x00, 0x02, 0x00, 0x0B };
        public static byte[] g_selCmd000C = new byte[] { 0x00, 0xA4, 0x00, 0x00, 0x02, 0x00, 0x0C };
        public static byte[] g_selCmd000D = new byte[] { 0x00, 0xA4, 0x00, 0x00, 0x02, 0x00, 0x0D };
        public static byte[] g_selCmd000E = new byte[] { 0x00, 0xA4, 0x00, 0x00, 0x02, 0x00, 0x0E };
        public static byte[] g_selCmd000F = new byte[] { 0x00, 0xA4, 0x00, 0x00, 0x02, 0x00, 0x0F };
        public static byte[] g_selCmd0010 = new byte[] { 0x00, 0xA4, 0x00, 0x00, 0x02, 0x00, 0x10 };
        public static byte[] g_selCmd0011 = new byte[] { 0x00, 0xA4, 0x00, 0x00, 0x02, 0x00, 0x11 };
        public static byte[] g_selCmd0012 = new byte[] { 0x00, 0xA4, 0x00, 0x00, 0x02, 0x00, 0x12 };
        public static byte[] g_selCmd5741 = new byte[] { 0x00, 0xA4, 0x00, 0x00, 0x02, 0x57, 0x41 };
        public static byte[] g_selCmdEGYHCWW = new byte[] { 0x00, 0xA4, 0x04, 0x00, 0x07, 0x45, 0x47, 0x59, 0x48, 0x43, 0x57, 0X57 };
        public static byte[] g_selCmdEGYHCWW2019 = new byte[] { 0x00, 0xA4, 0x04, 0x00, 0x0B, 0x45, 0x47, 0x59, 0x48, 0x43, 0x57, 0X57, 0x32, 0x30, 0X31, 0x39 };

        public static byte[] g_readCmd = new byte[] { 0x00, 0xB0, 0x00, 0x00, 0x00 };
        /// <summary>
        /// sendCmdD8 overwrites byte 4 of this shared array before each follow-up read. Its value
        /// therefore reflects the last reply that asked for one.
        /// </summary>
        public static byte[] g_readResCmd = new byte[] { 0x00, 0xC0, 0x00, 0x00, 0x00 };
        /// <summary>
        /// writeDack and writeMac send this command and use the start of the reply as their
        /// challenge. writeDack runs it through triple DES, and writeMac uses it as the MAC start
        /// value.
        /// </summary>
        public static byte[] g_rndCmd = new byte[] { 0x00, 0x84, 0x00, 0x00, 0x08 };
        /// <summary>
        /// Only the first 4 bytes are copied. writeMac appends the length byte, the data and the 4
        /// MAC bytes.
        /// </summary>
        public static byte[] g_writeMacCmd = new byte[] { 0x04, 0xD6, 0x00, 0x00 };
        /// <summary>
        /// writeDack and write00D6 copy this 4-byte header and then overwrite bytes 2 and 3 with
        /// the big-endian write offset.
        /// </summary>
        public static byte[] g_writeADF1_EKCmd = new byte[] { 0x00, 0xD6, 0x00, 0x00 };
        /// <summary>
        /// writeDack copies these 5 bytes and appends 8 bytes of encrypted challenge, for a 13-byte
        /// command.
        /// </summary>
        public static byte[] g_ADF1_EKCmd = new byte[] { 0x00, 0x82, 0x00, 0x01, 0x08 };

        public static byte[] g_damk = new byte[] { 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00 };
        public static byte[] g_dack = new byte[] { 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00 };
        /// <summary>
        /// stsEncrypt copies these 8 bytes into a fresh array for each call, so dcrf32.Encryption
        /// never receives the shared array itself.
        /// </summary>
        public static byte[] g_keySTS = new byte[] { 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00 };


        /// <summary>
        /// getKey XORs this into its permuted 16-byte block, byte for byte, to form the final key.
        /// </summary>
        public static byte[] g_block2 = new byte[] { 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00 };
        public static byte[] g_keyStatic = new byte[] { 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00 };

        //--------------------------------------------------


        public static string g_errMsg = "";

        /// <summary>
        /// Builds a 16-byte block from srnd[0..7], the four bytes of meterNo in BitConverter order
        /// (low byte first on a little-endian machine) and g_fsyz[4..7]. It then permutes the block
        /// and XORs it with g_block2 into key. Both srnd and key must hold at least 8 and 16 bytes
        /// respectively.
        /// </summary>
        public static void getKey(byte[] key, byte[] srnd, uint meterNo)
        {
            byte[] xin = new byte[16];

            for (int i = 0; i < 8; i++)
            {
                xin[i] = srnd[i];
            }

            byte[] tmp;
            // For meterNo 0x01020304 on a little-endian machine, this yields 04 03 02 01, which
            // lands in xin[8..11].
            tmp = BitConverter.GetBytes(meterNo);

            for (int i = 0; i < 4; i++)
            {
                xin[8 + i] = tmp[i];
            }

            for (int i = 0; i < 4; i++)
            {
                xin[12 + i] = g_fsyz[i + 4];
            }

            // Each half is shuffled within itself: k[0..7] uses every index of xin[0..7] exactly
            // once, and k[8..15] every index of xin[8..15]. In the meterNo example above, k[8]=04,
            // k[9]=01, k[11]=02 and k[14]=03.
            byte[] k = new byte[16];
            k[0] = xin[3];
            k[1] = xin[5];
            k[2] = xin[1];
            k[3] = xin[6];
            k[4] = xin[7];
            k[5] = xin[2];
            k[6] = xin[4];
            k[7] = xin[0];
            k[8] = xin[8];
            k[9] = xin[11];
            k[10] = xin[13];
            k[11] = xin[10];
            k[12] = xin[14];
            k[13] = xin[15];
            k[14] = xin[9];
            k[15] = xin[12];

            for (int i = 0; i < 16; i++)
            {
                key[i] = (byte)(g_block2[i] ^ k[i]);
            }
        }

        /// <summary>
        /// Computes the Luhn sum for a number that does not yet have its check digit. Walking from
        /// the rightmost character, the digits at even distance from the end (the last one, the
        /// third from last, and so on) are doubled, and 9 is subtracted when the result exceeds 9.
        /// For "12", the 2 becomes 4 and the 1 stays, giving 5. Characters are indexed through
        /// a_byte, so the input should be single-byte ASCII digits.
        /// </summary>
        private static int getLuhnSum(string s)
        {
            byte[] t = a_byte(s);
            int x = s.Length - 1;
            int sum = 0;
            int tmp = 0;

            for (int i = x; i >= 0; i--)
            {
                if (((x - i) % 2) == 0)
                {
                    tmp = 2 * (t[i] - '0');
                    tmp = (tmp > 9) ? tmp - 9 : tmp;
                }
                else
                {
                    tmp = t[i] - '0';
                }

                sum += tmp;
            }

            return sum;
        }

        public static string getLuhnCheck(string s)
        {
            // The outer % 10 turns a result of 10 into 0, so a sum that is already a multiple of
            // ten gives check digit "0". A sum of 5 gives (10-5)%10, which is "5", making "12"
            // into "125".
            return (((10 - (getLuhnSum(s) % 10)) % 10)).ToString();
        }

        /// <summary>
        /// Adds the first len bytes modulo 256. For example, 0xF0 + 0x20 = 0x110 keeps only 0x10.
        /// </summary>
        public static byte getCheck(byte[] x, int len)
        {
            byte sum = 0;
            for (int i = 0; i < len; i++)
            {
                sum = (byte)((sum + x[i]) % 0x100);
            }

            return sum;
        }

        /// <summary>
        /// Uses the last 8 bytes of data as input. It triple-DES encrypts them with key into
        /// dest[0..7], then encrypts their bitwise complement into dest[8..15], so dest must hold
        /// 16 bytes. The method returns -1 only when data is shorter than 8 bytes; otherwise it
        /// returns 0 whatever dc_tripledes reports.
        /// </summary>
        public static short getDiversifyKey(byte[] key, byte[] data, byte[] dest)
        {
            if (data.Length < 8) return -1;

            byte[] checkData = new byte[8], initData = new byte[8];

            System.Buffer.BlockCopy(data, data.Length - 8, initData, 0, 8);

            int result = dcrf32.dc_tripledes(key, initData, checkData, 1);

            Array.Copy(checkData, dest, checkData.Length);

            // The complement flips every bit. Input bytes 00 01 02 … 07 become FF FE FD … F8 for
            // the second half of the result.
            for (int i = 0; i < initData.Length; i++) initData[i] ^= 0xFF;

            result = dcrf32.dc_tripledes(key, initData, checkData, 1);

            System.Buffer.BlockCopy(checkData, 0, dest, 8, checkData.Length);

            return 0;
        }

        /// <summary>
        /// Chains 8-byte blocks with dc_des under the first half of the 16-byte key, starting from
        /// initData[0..7]. It then runs the final block through the first half (mode 1), the second
        /// half (mode 0) and the first half again (mode 1), writing 8 bytes into dest. writeMac
        /// uses only dest[0..3].
        /// </summary>
        public static short getMac(byte[] key, byte[] initData, byte[] data, int dataLen, byte[] dest)
        {
            if (initData.Length < 8) return -1;

            byte[] akey = new byte[8];
            System.Buffer.BlockCopy(key, 0, akey, 0, 8);

            byte[] bkey = new byte[8];
            System.Buffer.BlockCopy(key, 8, bkey, 0, 8);

            int block = dataLen / 8;
            int remain = dataLen % 8;

            byte[] clearData = new byte[8];
            // Padding is always added. A dataLen that is a multiple of 8 gets a whole extra block
            // of 80 00 00 00 00 00 00 00. Otherwise the tail is copied and 0x80 follows it: for
            // dataLen 13 there is 1 full block, and the last block is data[8..12], 80, 00, 00.
            if (remain == 0)
            {
                clearData[0] = 0x80;
            }
            else
            {
                System.Buffer.BlockCopy(data, block * 8, clearData, 0, remain);
                clearData[remain] = 0x80;
            }

            byte[] temp = new byte[8];

            byte[] cData = new byte[8];
            Array.Copy(initData, cData, 8);

            // Each full block is XORed with the running value cData before encryption, so every
            // block affects the final MAC.
            for (int i = 0; i < block; i++)
            {
                for (int j = 0; j < 8; j++) temp[j] = (byte)(cData[j] ^ data[i * 8 + j]);

                dcrf32.dc_des(akey, temp, cData, 1);
            }

            for (int z = 0; z < 8; z++)
            {
                temp[z] = (byte)(cData[z] ^ clearData[z]);
            }

            int r = dcrf32.dc_des(akey, temp, cData, 1);

            r = dcrf32.dc_des(bkey, cData, temp, 0);

            r = dcrf32.dc_des(akey, temp, dest, 1);

            return 0;
        }

        /// <summary>
        /// Closes reader 0, then asks hyrf32 for the device list as '|'-terminated text in a
        /// 1000-byte buffer. Everything after the last '|' is dropped, including the unused zero
        /// bytes. If no '|' is present, LastIndexOf returns -1 and Substring throws. The catch then
        /// leaves the result null, which initD8 turns into -6.
        /// </summary>
        public static string[] HY_ReaderList()
        {
            string port = "";
            int[] cports = new int[10];
            Byte[] readerBuffer = new Byte[1000];
            string[] l = null;
            try
            {
                hyrf32.hy_Reader_Close(0);

                bool bProduct = hyrf32.EnumHDevice(cports, readerBuffer, port);
                string s = System.Text.Encoding.ASCII.GetString(readerBuffer);
                int n = s.LastIndexOf('|');
                s = s.Substring(0, n);
                l = s.Split(new string[] { "|" }, StringSplitOptions.None);
            }
            catch
            {
            }
            return l;
        }




        /// <summary>
        /// Writes lenth bytes starting at offset as two uppercase hex digits each, in array order.
        /// For example, {0x0A, 0xFF} gives "0AFF". A null array gives an empty string.
        /// </summary>
        public static string hex_a(byte[] bytes,
             int lenth, int offset = 0)
        {

            string returnStr = string.Empty;
            if (bytes != null)
            {
                StringBuilder sb = new StringBuilder();

                for (int i = 0; i < lenth; i++)
                {
                    sb.Append(bytes[i + offset].ToString("X2"));
                }
                returnStr = sb.ToString();

            }
            return returnStr;
        }
        /// <summary>
        /// Like hex_a, but reads the window from its last byte back to its first. {0x0A, 0xFF}
        /// gives "FF0A". The bcd*_dt methods use this to turn low-byte-first BCD into text that
        /// starts with the most significant digits.
        /// </summary>
        public static string hex_aR(byte[] bytes,
             int lenth, int offset = 0)
        {

            string returnStr = string.Empty;
            if (bytes != null)
            {
                StringBuilder sb = new StringBuilder();

                for (int i = 0; i < lenth; i++)
                {
                    sb.Append(bytes[lenth - 1 - i + offset].ToString("X2"));
                }
                returnStr = sb.ToString();
            }
            return returnStr;
        }
        public static string ReverseStr(string str)
        {
            // Null and empty strings throw ArgumentException instead of returning an empty result.
            if (string.IsNullOrEmpty(str))
            {
                throw new ArgumentException("参数不合法");
            }

            StringBuilder sb = new StringBuilder(str.Length);
            for (int i = str.Length - 1; i >= 0; i--)
            {
                sb.Append(str[i]);
            }

            return sb.ToString();
        }
        /// <summary>
        /// Treats an empty value as 0 and returns its base-2 text, left-padded with zeros to
        /// length. "5" with length 8 gives "00000101". A longer binary result is not cut to length.
        /// Text that does not parse rethrows the conversion exception.
        /// </summary>
        public static string ValueStrTo2String(string value, int length)
        {
            try
            {
                int originalNumber = (value == "" ? 0 : System.Convert.ToInt32(value));
                string binary = System.Convert.ToString(originalNumber, 2).PadLeft(length, '0');
                return binary;
            }
            catch (Exception)
            {
                string a = System.Convert.ToString(0, 2).PadLeft(length, '0');
                throw;
            }
        }

        /// <summary>
        /// Parses hex text two digits at a time, in text order. Odd-length text first gets a
        /// leading "0", so "ABC" becomes 0x0A, 0xBC. Any non-hex pair throws a FormatException from
        /// Convert.ToByte.
        /// </summary>
        public static byte[] a_hex(string hexString)
        {
            if (hexString.Length % 2 != 0) hexString = "0" + hexString;


            byte[] returnBytes = new byte[hexString.Length / 2];

            for (int i = 0; i < hexString.Length / 2; i++)

                returnBytes[i] = Convert.ToByte(hexString.Substring(i * 2, 2), 16);

            return returnBytes;
        }

        /// <summary>
        /// Removes spaces and left-pads with zeros to 2*lenth digits. It then writes the first
        /// lenth bytes at ++offset. "1 23" with lenth 2 gives 0x01, 0x23. Longer text keeps only
        /// its leading bytes.
        /// </summary>
        public static void a_hex1(byte[] bytes, int lenth, ref int offset, string hexString)
        {
            hexString = hexString.Replace(" ", "");
            int l = hexString.Length;
            for (int i = 0; i < 2 * lenth - l; i++)
            {
                hexString = "0" + hexString;
            }

            byte[] returnBytes = new byte[256];

            for (int i = 0; i < lenth; i++)
            {
                bytes[++offset] = Convert.ToByte(hexString.Substring(i * 2, 2), 16);
            }
        }


        public static string[] a_alist(string s, string sep = "@")
        {
            return s.Split(new string[] { sep }, StringSplitOptions.None);
        }


        /// <summary>
        /// Reads 8 hex digits as a big-endian number. "01020304" becomes bytes 01 02 03 04, which
        /// are reversed before BitConverter reads them, giving 0x01020304. With fewer than 8 digits
        /// there are fewer than 4 bytes, and Array.Reverse throws.
        /// </summary>
        public static uint a_uint(string a)
        {
            byte[] b = a_hex(a);
            Array.Reverse(b, 0, 4);
            return BitConverter.ToUInt32(b, 0);
        }

        /// <summary>
        /// Expects text ending in the shape yyyy-MM-dd HH:mm:ss. It picks the two-digit fields at
        /// fixed distances from the end and builds seconds, minutes, hours, day, month and
        /// two-digit year. Because a_hex reads those decimal digits as hex, each field becomes one
        /// BCD byte. A lenDest below 6 skips fields from the seconds end, so 5 writes minutes
        /// through year.
        /// </summary>
        public static int date_bcd(byte[] x, ref int offset, string s, int lenDest = 6)
        {
            int tmp = s.Length;
            string sd = s.Substring(tmp - 2, 2) + s.Substring(tmp - 5, 2) + s.Substring(tmp - 8, 2)
                + s.Substring(tmp - 11, 2) + s.Substring(tmp - 14, 2) + s.Substring(tmp - 17, 2);

            byte[] dh = a_hex(sd);
            for (int i = 6 - lenDest; i < 6; i++)
            {
                x[++offset] = dh[i];
            }
            return 0;
        }

        /// <summary>
        /// Adds the first two characters of a 19-character value, the century, after the two-digit
        /// year. The 7 BCD bytes therefore run from seconds up to century, and the year is stored
        /// low pair first. bcd7_dt reverses this layout.
        /// </summary>
        public static int date_bcd7(byte[] x, ref int offset, string s, int lenDest = 7)
        {
            int tmp = s.Length;
            string sd = s.Substring(tmp - 2, 2) + s.Substring(tmp - 5, 2) + s.Substring(tmp - 8, 2)
                + s.Substring(tmp - 11, 2) + s.Substring(tmp - 14, 2) + s.Substring(tmp - 17, 2) + s.Substring(tmp - 19, 2);

            byte[] dh = a_hex(sd);
            for (int i = 7 - lenDest; i < 7; i++)
            {
                x[++offset] = dh[i];
            }
            return 0;
        }
        /// <summary>
        /// Same picks as date_bcd7 without the seconds, giving minutes, hours, day, month, year and
        /// century as 6 BCD bytes. bcd6_dt1, bcd6_dt and bcd5_dt read this layout back.
        /// </summary>
        public static int date_bcd1(byte[] x, ref int offset, string s, int lenDest = 6)
        {
            int tmp = s.Length;
            string sd = s.Substring(tmp - 5, 2) + s.Substring(tmp - 8, 2)
                + s.Substring(tmp - 11, 2) + s.Substring(tmp - 14, 2) + s.Substring(tmp - 17, 2) + s.Substring(tmp - 19, 2);

            byte[] dh = a_hex(sd);
            for (int i = 6 - lenDest; i < 6; i++)
            {
                x[++offset] = dh[i];
            }
            return 0;
        }

        /// <summary>
        /// Left-pads s with zeros to 2*len digits and writes its bytes in text order at ++offset.
        /// "123" with len 2 gives 0x01, 0x23. Longer text keeps only the first len bytes.
        /// </summary>
        public static int s_hex(byte[] x, ref int offset, string s, int len)
        {
            byte[] bytes = new byte[len];
            int j = 2 * len - s.Length;
            for (int i = 0; i < j; i++)
            {
                s = "0" + s;
            }
            bytes = a_hex(s);
            for (int i = 0; i < len; i++)
            {
                x[++offset] = bytes[i];
            }
            return 0;
        }
        /// <summary>
        /// Writes the first len parsed bytes in reverse order without padding, so "0123" with len 2
        /// gives 0x23, 0x01. s must supply at least len bytes, or the indexing throws.
        /// </summary>
        public static int s_hexR(byte[] x, ref int offset, string s, int len)
        {
            byte[] bytes = new byte[len];
            bytes = a_hex(s);
            for (int i = 0; i < len; i++)
            {
                x[++offset] = bytes[len - 1 - i];
            }
            return 0;
        }


        /// <summary>
        /// Reads BCD day, month and year from bs[3], bs[4] and bs[5], with the year counted from
        /// 2000. A zero day or month is changed to 1 in the caller's array before conversion. Any
        /// value that does not form a valid date falls back to 2000-01-01.
        /// </summary>
        public static System.DateTime byte_sysdt(byte[] bs)
        {
            try
            {
                if (bs[4] == 0x00) bs[4] = 0x01;
                if (bs[3] == 0x00) bs[3] = 0x01;

                return new System.DateTime(2000 + hex_dec(bs[5]),
                    (int)hex_dec(bs[4]),
                    (int)hex_dec(bs[3]));
            }
            catch
            {
                return new System.DateTime(2000, 1, 1);
            }

        }

        /// <summary>
        /// The project DateTime packs day, hour and minute of the month into Min, counted from the
        /// first day at 00:00. For example, Min 1530 gives day 1530/1440+1 = 2, hour 90/60 = 1 and
        /// minute 30. An invalid combination returns 2000-01-01 00:00:00.
        /// </summary>
        public static System.DateTime dt_sysdt(DateTime dt)
        {
            try
            {
                int days = dt.Min / 1440 + 1;
                int hours = dt.Min % 1440 / 60;
                int Minutes = dt.Min % 1440 % 60;
                int Second = 0;
                int Year = dt.Year + 2000;
                int Month = dt.Mon;
                return new System.DateTime(Year, Month, days, hours, Minutes, Second);
            }
            catch
            {
                return new System.DateTime(2000, 1, 1, 0, 0, 0);
            }
        }


        /// <summary>
        /// Writes 6 bytes at a fixed offset, which is neither a ref parameter nor advanced: a zero
        /// byte, then BCD minute, hour, day, month and two-digit year. byte_dt reads this layout
        /// back. Year and Mon are expected to be 0..99 so that dec_hex gives valid BCD.
        /// </summary>
        public static int dt_bcd(byte[] x, int offset, DateTime dt)
        {
            int days = dt.Min / 1440 + 1;
            int hours = dt.Min % 1440 / 60;
            int Minutes = dt.Min % 1440 % 60;

            x[offset] = 0x00;
            x[offset + 1] = dec_hex((byte)Minutes);
            x[offset + 2] = dec_hex((byte)hours);
            x[offset + 3] = dec_hex((byte)days);
            x[offset + 4] = dec_hex(dt.Mon);
            x[offset + 5] = dec_hex(dt.Year);

            return 0;
        }
        /// <summary>
        /// Same fields as dt_bcd without the leading zero byte, so 5 bytes. byte_dt1 reads it back.
        /// </summary>
        public static int dt_bcd2(byte[] x, int offset, DateTime dt)
        {
            int days = dt.Min / 1440 + 1;
            int hours = dt.Min % 1440 / 60;
            int Minutes = dt.Min % 1440 % 60;

            x[offset] =  dec_hex((byte)Minutes);
            x[offset + 1] = dec_hex((byte)hours);
            x[offset + 2] = dec_hex((byte)days);
            x[offset + 3] = dec_hex(dt.Mon);
            x[offset + 4] = dec_hex(dt.Year);

            return 0;
        }
        /// <summary>
        /// Same 5 fields as dt_bcd2, followed by a trailing zero byte.
        /// </summary>
        public static int dt_bcd3(byte[] x, int offset, DateTime dt)
        {
            int days = dt.Min / 1440 + 1;
            int hours = dt.Min % 1440 / 60;
            int Minutes = dt.Min % 1440 % 60;

            x[offset] = dec_hex((byte)Minutes);
            x[offset + 1] = dec_hex((byte)hours);
            x[offset + 2] = dec_hex((byte)days);
            x[offset + 3] = dec_hex(dt.Mon);
            x[offset + 4] = dec_hex(dt.Year);
            x[offset + 5] = 0x00;

            return 0;
        }
        /// <summary>
        /// Writes BCD seconds, minutes, hours, day, month and year minus 2000. Only years 2000 to
        /// 2099 fit in the last byte as two BCD digits.
        /// </summary>
        public static int sysdt_bcd(byte[] x, int offset, System.DateTime dt)
        {
            x[offset] = dec_hex((byte)dt.Second);
            x[offset + 1] = dec_hex((byte)dt.Minute);
            x[offset + 2] = dec_hex((byte)dt.Hour);
            x[offset + 3] = dec_hex((byte)dt.Day);
            x[offset + 4] = dec_hex((byte)dt.Month);
            x[offset + 5] = dec_hex((byte)(dt.Year - 2000));

            return 0;
        }

        /// <summary>
        /// Builds zero-padded yyyy-MM-dd HH:mm:ss text by hand. This is the shape whose fixed
        /// positions date_bcd, date_bcd7 and date_bcd1 read.
        /// </summary>
        public static string sysdt_s(System.DateTime dt)
        {
            string rt = dt.Year.ToString();

            string m = dt.Month.ToString();
            if (m.Length < 2) m = "0" + m;
            rt += "-" + m;

            m = dt.Day.ToString();
            if (m.Length < 2) m = "0" + m;
            rt += "-" + m + " ";

            //h
            m = dt.Hour.ToString();
            if (m.Length < 2) m = "0" + m;

            rt += m;

            m = dt.Minute.ToString();
            if (m.Length < 2) m = "0" + m;

            rt += ":" + m;

            m = dt.Second.ToString();
            if (m.Length < 2) m = "0" + m;
            rt += ":" + m;

            return rt;
        }
        /// <summary>
        /// Both arrays go through byte_sysdt, so their zero day or month bytes are set to 1 in
        /// place. An end before the start gives a negative day count, which the uint cast turns
        /// into a large number: -1 becomes 4294967295.
        /// </summary>
        public static uint dateDiff(byte[] dateStart, byte[] dateEnd)
        {
            System.DateTime a = byte_sysdt(dateStart);
            System.DateTime b = byte_sysdt(dateEnd);
            TimeSpan t = b.Subtract(a);
            return (uint)t.Days;
        }
        public static byte dec_hex(byte b)
        {
            // Packs a decimal 0..99 as two BCD digits: 45 becomes 4*16+5 = 0x45. Values above 99
            // do not give BCD, for example 100 becomes 0xA0.
            return (byte)(b / 10 * 16 + b % 10);
        }

        public static byte hex_dec(byte b)
        {
            // Reverses dec_hex: 0x45 becomes 4*10+5 = 45. A nibble above 9 is taken at face value,
            // so 0x1A gives 20.
            byte b1 = (byte)(b & 0x0F);
            byte b2 = (byte)((b >> 4) & 0x0F);
            return (byte)(b2 * 10 + b1);
        }







        public static string bcd6_dt1(byte[] bytes,
     int lenth = 6, int offset = 0)
        {
            // Reversing the minute-first layout that date_bcd1 writes gives twelve digits starting
            // with century and year. These are cut into yyyy-MM-dd HH:mm with ":00" for seconds.
            // All-zero bytes give "0000-00-00 00:00:00".
            string s = hex_aR(bytes, lenth, offset);

            string sdt = s.Substring(0, 4) + "-" + s.Substring(4, 2) + "-" + s.Substring(6, 2)
                + " " + s.Substring(8, 2) + ":" + s.Substring(10, 2) + ":00";
            return sdt;
        }
        public static string bcd6_dt(byte[] bytes,
     int lenth = 6, int offset = 0)
        {
            string s = hex_aR(bytes, lenth, offset);
            string sdt;
            if (s== "000000000000")
            {
                sdt = s.Substring(0, 4) + "-" + s.Substring(4, 2) + "-" + s.Substring(6, 2)
                + " " + s.Substring(8, 2) + ":" + s.Substring(10, 2) + ":00";
            }
            else
            {
                sdt = s.Substring(0, 4) + "-" + s.Substring(4, 2) + "-" + s.Substring(6, 2)
                + " " + s.Substring(8, 2) + ":" + s.Substring(10, 2) + ":00";
            }
            return sdt;
        }
        public static string bcd7_dt(byte[] bytes,
    int lenth = 7, int offset = 0)
        {
            // Reverses the 7-byte seconds-first layout of date_bcd7 into ccyyMMddHHmmss and
            // inserts the separators, including the real seconds.
            string s = hex_aR(bytes, lenth, offset);

            string sdt = s.Substring(0, 4) + "-" + s.Substring(4, 2) + "-" + s.Substring(6, 2)
                + " " + s.Substring(8, 2) + ":" + s.Substring(10, 2) + ":" + s.Substring(12, 2);
            return sdt;
        }
        public static string bcd5_dt(byte[] bytes,
   int lenth = 6, int offset = 0)
        {
            string s = hex_aR(bytes, lenth, offset);
            string sdt;
            if (s != "000000000000")
            {

                sdt = s.Substring(0, 4) + "-" + s.Substring(4, 2) + "-" + s.Substring(6, 2)
                    + " " + s.Substring(8, 2) + ":" + s.Substring(10, 2) + ":00";
            }
            else
            {
                sdt = s.Substring(0, 4) + "-" + s.Substring(4, 2) + "-" + s.Substring(6, 2)
                    + " " + s.Substring(8, 2) + ":" + s.Substring(10, 2) + ":00";
            }
            return sdt;
        }




        /// <summary>
        /// Reads the dt_bcd layout: bs[offset] is skipped, and then minute, hour, day, month and
        /// year are read as BCD. For day 02, hour 01 and minute 30, Min = (2-1)*1440 + 1*60 + 30 =
        /// 1530.
        /// </summary>
        public static DateTime byte_dt(byte[] bs, int offset = 0)
        {
            DateTime dt = new DateTime();

            dt.Year = PublicFun.hex_dec(bs[5 + offset]);

            dt.Mon = PublicFun.hex_dec(bs[4 + offset]);

            dt.Min = (ushort)((PublicFun.hex_dec(bs[3 + offset]) - 1) * 1440
                + PublicFun.hex_dec(bs[2 + offset]) * 60
                + PublicFun.hex_dec(bs[1 + offset]));

            return dt;
        }
        /// <summary>
        /// Same as byte_dt but for the 5-byte dt_bcd2 layout, which starts directly with the minute
        /// at bs[offset].
        /// </summary>
        public static DateTime byte_dt1(byte[] bs, int offset = 0)
        {
            DateTime dt = new DateTime();

            dt.Year = PublicFun.hex_dec(bs[4 + offset]);

            dt.Mon = PublicFun.hex_dec(bs[3 + offset]);

            dt.Min = (ushort)((PublicFun.hex_dec(bs[2 + offset]) - 1) * 1440
                + PublicFun.hex_dec(bs[1 + offset]) * 60
                + PublicFun.hex_dec(bs[offset]));

            return dt;
        }
        /// <summary>
        /// Stores money in millionths, split at one billion into two little-endian uint32 values
        /// with the high part first. For 1234.5, f is 1234500000, high is 1 and low is 234500000.
        /// Eight bytes are written at ++offset, and moneyConvertR reads them back.
        /// </summary>
        public static int moneyConvert(byte[] x, ref int offset, double money)
        {
            uint cent = 1000 * 1000 * 1000;
            double f = Math.Round(money * 1000 * 1000);
            uint high = (uint)(f / cent);
            uint low = (uint)(f % cent);

            byte[] b = BitConverter.GetBytes(high);
            for (int i = 0; i < 4; i++)
            {
                x[++offset] = b[i];
            }
            b = BitConverter.GetBytes(low);
            for (int i = 0; i < 4; i++)
            {
                x[++offset] = b[i];
            }
            return 0;
        }
        /// <summary>
        /// 转换decimal类型为string，舍弃其中的无效0
        /// </summary>
        /// <param name="hl">输入的decimal</param>
        /// <param name="digits">保留的有效小数位数</param>
        /// <returns>转后的string</returns>
        private static string double_str(decimal hl, int digits = 6)
        {
            // Formats the whole part and the rounded fractional part separately so that trailing
            // zeros disappear. For 1234.5, "0.5" loses its leading 0 through Substring(1), giving
            // "1234.5". The separator is whatever the current culture prints for a decimal.
            long iPart = (long)hl;
            decimal dPart = Math.Round((decimal)(hl % 1), digits);
            string sIPart = iPart.ToString();

            // Casting a negative fraction such as -0.25 to long gives 0, which would lose the
            // sign. The whole part is therefore written as "-0", and the result is "-0.25".
            if (iPart == 0 && dPart < 0) sIPart = "-0";

            if (dPart < 0) dPart = -dPart;

            string dString = "";
            if (dPart == 0) dString = sIPart;
            else dString = sIPart + dPart.ToString().Substring(1);

            return dString;
        }

        /// <summary>
        /// 金额字节模式转换为明文
        /// </summary>
        /// <param name="x"></param>
        /// <param name="offset">偏移位置【不变】</param>
        /// <returns></returns>
        public static string moneyConvertR(byte[] x, int offset)
        {
            // Rebuilds the millionths value as high*1e9 + low. With high 1 and low 234500000, that
            // is 1234500000, which divides back to "1234.5". decimal keeps this exact before
            // formatting.
            decimal high = (decimal)BitConverter.ToUInt32(x, offset);
            decimal low = (decimal)BitConverter.ToUInt32(x, offset + 4);

            decimal m = high * 1000 * 1000 * 1000 + low;

            return double_str(m / 1000 / 1000, 6);
        }
        public static string moneyConvertR1(byte[] x, int offset)
        {
            // Same as moneyConvertR but reads both halves as signed Int32, so a half with its top
            // bit set counts as negative.
            decimal high = (decimal)BitConverter.ToInt32(x, offset);
            decimal low = (decimal)BitConverter.ToInt32(x, offset + 4);

            decimal m = high * 1000 * 1000 * 1000 + low;

            return double_str(m / 1000 / 1000, 6);
        }


        /// <summary>
        /// Stores quantity with four decimals as an integer part and a ten-thousandths part. For
        /// 12.3456, f is 123456, high is 12 and low is 3456. Each part is written as a
        /// little-endian uint32.
        /// </summary>
        public static int qtyConvert(byte[] x, ref int offset, double qty)
        {
            uint cent = 10000;
            double f = Math.Round(qty * cent);
            uint high = (uint)(f / cent);
            uint low = (uint)(f % cent);

            byte[] b = BitConverter.GetBytes(high);
            for (int i = 0; i < 4; i++)
            {
                x[++offset] = b[i];
            }
            b = BitConverter.GetBytes(low);
            for (int i = 0; i < 4; i++)
            {
                x[++offset] = b[i];
            }
            return 0;
        }
        public static string qtyConvertR(byte[] x, int offset)
        {
            decimal high = (decimal)BitConverter.ToUInt32(x, offset);
            decimal low = (decimal)BitConverter.ToUInt32(x, offset + 4);

            // Uses 10000 as the multiplier to match qtyConvert, so 12 and 3456 rebuild 123456,
            // formatted as "12.3456".
            decimal m = high * 10000 + low;

            return double_str(m / 10000, 4);
        }




        public static int uint_byte(byte[] x, ref int offset, uint value)
        {
            // Writes value in BitConverter order, which is low byte first on a little-endian
            // machine.
            byte[] tmp = BitConverter.GetBytes(value);

            for (int i = 0; i < 4; i++)
            {
                x[++offset] = tmp[i];
            }
            return 0;
        }
        public static int int_byte(byte[] x, ref int offset, int value)
        {
            byte[] tmp = BitConverter.GetBytes(value);

            for (int i = 0; i < 4; i++)
            {
                x[++offset] = tmp[i];
            }
            return 0;
        }

        //16进制表现的10进制
        public static int uint_byteR(byte[] x, ref int offset, uint value)
        {
            // Reads the decimal digits of value as hex and writes the 4 bytes high byte first,
            // which gives packed BCD. For 1234 that is 0x1234, written as 00 00 12 34. Values with
            // more than 8 decimal digits overflow in Convert.ToUInt32. byte_uintR reverses this.
            byte[] tmp = BitConverter.GetBytes(Convert.ToUInt32(value.ToString(), 16));
            for (int i = 0; i < 4; i++)
            {
                x[++offset] = tmp[3 - i];
            }
            return 0;
        }

        public static int uint_byteR1(byte[] x, ref int offset, uint value)
        {
            // Same BCD conversion as uint_byteR, but the bytes are written low byte first: 1234
            // gives 34 12 00 00.
            byte[] tmp = BitConverter.GetBytes(Convert.ToUInt32(value.ToString(), 16));
            for (int i = 0; i < 4; i++)
            {
                x[++offset] = tmp[i];
            }
            return 0;
        }


        public static string uint_s(uint value)
        {
            byte[] tmp1 = new byte[8];

            byte[] b = new byte[4];
            // The bytes are reversed to high byte first before they go to dcrf32.hex_a with an
            // 8-byte output buffer. That buffer is then decoded as text.
            b = BitConverter.GetBytes(value);
            Array.Reverse(b, 0, 4);

            dcrf32.hex_a(b, tmp1, 4);
            return byte_a(tmp1);
        }

        public static int ushort_byte(byte[] x, ref int offset, ushort value)
        {
            byte[] tmp = BitConverter.GetBytes(value);

            for (int i = 0; i < 2; i++)
            {
                x[++offset] = tmp[i];
            }
            return 0;
        }
        public static int ushort_byteR(byte[] x, ref int offset, ushort value)
        {
            // Writes the high byte first: 0x1234 gives 12 34.
            byte[] tmp = BitConverter.GetBytes(value);

            for (int i = 0; i < 2; i++)
            {
                x[++offset] = tmp[1 - i];
            }
            return 0;
        }
        public static ushort byte_ushort(byte[] x, ref int offset)
        {
            // Treats the two bytes as text and parses it as a decimal number. The bytes '1' and
            // '2' give 12. Bytes that are not digits make ushort.Parse throw.
            byte[] tmp = new byte[2];
            tmp[0] = x[++offset];
            tmp[1] = x[++offset];

            return ushort.Parse(byte_a(tmp));
        }

        /// <summary>
        /// Reads two bytes high first without advancing any offset. 0x12, 0x34 gives 0x1234, which
        /// is 4660. Analysisfield uses this for 2-byte HEX fields.
        /// </summary>
        public static ushort byte_ushortR(byte[] x, int offset)
        {
            byte[] tmp = new byte[2];
            tmp[1] = x[offset];
            tmp[0] = x[offset + 1];

            return BitConverter.ToUInt16(tmp, 0);
        }

        /// <summary>
        /// Reads four big-endian BCD bytes and returns their digits as a number, undoing
        /// uint_byteR: 00 00 12 34 gives "1234", which is 1234. A nibble from A to F makes
        /// uint.Parse throw.
        /// </summary>
        public static uint byte_uintR(byte[] x, ref int offset)
        {
            byte[] tmp = new byte[4];
            tmp[3] = x[++offset];
            tmp[2] = x[++offset];
            tmp[1] = x[++offset];
            tmp[0] = x[++offset];

            return uint.Parse(BitConverter.ToUInt32(tmp, 0).ToString("X"));
        }



        public static DateTime getDateTime(System.DateTime dtSrc)
        {
            // Converts to the project's packed form: year minus 2000 as a byte, the month, and
            // minutes since the start of the first day of the month in Min.
            DateTime dtDest = new DateTime();

            dtDest.Year = (byte)(dtSrc.Year - 2000);
            dtDest.Mon = (byte)dtSrc.Month;
            dtDest.Min = (ushort)((dtSrc.Day - 1) * 24 * 60 + dtSrc.Hour * 60 + dtSrc.Minute);

            return dtDest;
        }

        /// <summary>
        /// Maps card-type bytes to small codes and returns 0xFF for anything unlisted. g_card08 and
        /// g_card14 both give 0, and g_card2C and g_card44 both give 4.
        /// </summary>
        public static byte cardType_w_o(byte cardType)
        {
            switch (cardType)
            {
                case PublicFun.g_card08:
                    return 0;
                case PublicFun.g_card14:
                    return 0;

                case PublicFun.g_card2F:
                    return 0x02;

                case PublicFun.g_card2D:
                    return 0x03;

                case PublicFun.g_card2C:
                case PublicFun.g_card44:
                    return 0x04;
                default:
                    return 0xFF;
            }
        }
        /// <summary>
        /// Returns a single constant for each code, so g_card14 and g_card44 do not survive a round
        /// trip through cardType_w_o. Code 1 and any other unlisted code give 0xFF.
        /// </summary>
        public static byte cardType_o_w(byte cardType)
        {
            switch (cardType)
            {
                case 0:
                    return PublicFun.g_card08;
                case 2:
                    return PublicFun.g_card2F;

                case 3:
                    return PublicFun.g_card2D;

                case 4:
                    return PublicFun.g_card2C;
                default:
                    return 0xFF;
            }
        }

        public static byte[] a_byte(string str)
        {
            // Uses the platform's default encoding. Byte counts match character counts only for
            // single-byte text.
            return System.Text.Encoding.Default.GetBytes(str);
        }

        public static string byte_a(byte[] b)
        {
            return System.Text.Encoding.Default.GetString(b);
        }

        /// <summary>
        /// Returns null only when the struct size exceeds the whole array. The caller must also
        /// make sure that offset plus the struct size fits, because Marshal.Copy reads from offset
        /// onward.
        /// </summary>
        public static object BytesToStuct(byte[] bytes, Type type, int offset = 0)
        {
            //得到结构体的大小

            int size = Marshal.SizeOf(type);

            //byte数组长度小于结构体的大小

            if (size > bytes.Length)

            {

                //返回空

                return null;

            }

            //分配结构体大小的内存空间

            IntPtr structPtr = Marshal.AllocHGlobal(size);

            //将byte数组拷到分配好的内存空间

            Marshal.Copy(bytes, offset, structPtr, size);

            //将内存空间转换为目标结构体

            object obj = Marshal.PtrToStructure(structPtr, type);

            //释放内存空间

            Marshal.FreeHGlobal(structPtr);

            //返回结构体
            return obj;

        }

        public static byte[] StructToBytes<T>(T obj)
        {
            // The size comes from the marshalled layout of T, which can differ from its managed
            // size.
            int size = Marshal.SizeOf(typeof(T));

            IntPtr buffer = Marshal.AllocHGlobal(size);

            try
            {
                Marshal.StructureToPtr(obj, buffer, false);
                byte[] bytes = new byte[size];
                Marshal.Copy(buffer, bytes, 0, size);
                return bytes;
            }
            catch (Exception ex)
            {
                // Any marshalling failure is rethrown as a plain Exception whose message starts
                // with this prefix. The finally block still frees the buffer.
                throw (new Exception("Error in StructToBytes ! " + ex.Message));
            }
            finally
            {
                // 自动释放创建的缓冲区。
                Marshal.FreeHGlobal(buffer);
            }

        }





        /// <summary>
        /// 获取当前时间
        /// </summary>
        /// <returns></returns>
        public static string getLocaltime()
        {
            // Fields are joined without zero padding, so a single-digit month or minute appears as
            // one digit. This differs from the padded text of sysdt_s.
            PublicFun.SYSTEMTIME sysTime = new PublicFun.SYSTEMTIME();
            PublicFun.GetLocalTime(ref sysTime);
            return sysTime.wYear.ToString()
                + "-" + sysTime.wMonth.ToString()
                + "-" + sysTime.wDay.ToString()
                + " " + sysTime.wHour.ToString()
                + ":" + sysTime.wMinute.ToString()
                + ":" + sysTime.wSecond.ToString();
        }




        /// <summary>
        /// 初始化读卡器
        /// </summary>
        /// <param name="sPort"></param>
        /// <param name="cardType"></param>
        /// <returns></returns>
        public static short initD8(string sPort = "usb", char cardType = 'A', int nBaund = 115200)
        {
            // Closes any previously opened device first, so calling initD8 again does not leave
            // the old handle open.
            closeD8();
            if (PublicFun.g_cardReader == 0)
            {
                // Maps the port text: "usb" and any unmatched text give 0x64, "comN" gives N-1 (so
                // "com3" gives 2), and "PCSC" gives 200. The check for "com" is case-sensitive, so
                // "COM3" falls back to 0x64.
                short port = 0x64;
                if (sPort == "usb")
                {
                    port = 0x64;
                }
                else if (sPort.StartsWith("com"))
                {
                    string sCom = sPort.Substring(3);
                    port = (Int16)(Convert.ToInt32(sCom));
                    port--;
                }
                else if (sPort == "PCSC")
                    port = 200;
                int a = dcrf32.dc_init(port, nBaund);
                // dc_init returns the device handle. Zero or a negative value counts as failure,
                // and nothing is stored.
                if (a <= 0)
                    return -1;
                else
                {
                    g_icdev = a;
                    dcrf32.dc_beep(a, 10);

                    int rst = dcrf32.dc_reset(a, 1);
                    byte[] tmpIn = new byte[100], tmpOut = new byte[100];

                    uint ulLen = 0;
                    rst = dcrf32.dc_config_card(a, cardType);
                    rst = dcrf32.dc_card_n(a, 0, ref ulLen, tmpIn);
                    // No card found: the device is closed and -2 is returned.
                    if (rst != 0)
                    {
                        PublicFun.closeD8();
                        return -2;
                    }

                    byte resetLength = 0;
                    byte[] initD8Resp = new byte[256];
                    byte[] initD8Resp1 = new byte[256];

                    rst = dcrf32.dc_pro_resetInt(a, ref resetLength, initD8Resp);

                    if (rst != 0)
                    {
                        PublicFun.closeD8();
                        return -3;
                    }

                    //select 0001
                    byte[] initD8Cmd = new byte[1024];

                    uint olen = 0;

                    // If selecting g_selCmdAID fails, g_fsyz takes the last 8 bytes of the reset
                    // response when there are at least 8. Otherwise file 0001 is selected and
                    // read, and 8 bytes at offset 0x48 of that reply fill g_fsyz.
                    if (sendCmdD8(PublicFun.g_selCmdAID, 0X0F, initD8Cmd, ref olen) != 0)
                    {
                        if (resetLength >= 8)
                            System.Buffer.BlockCopy(initD8Resp, resetLength - 8, PublicFun.g_fsyz, 0, 8);
                    }
                    else
                    {
                        if (sendCmdD8(PublicFun.g_selCmd0001, 0x07, initD8Cmd, ref olen) != 0)
                            return -4;

                        if (sendCmdD8(PublicFun.g_readCmd, 0x05, initD8Cmd, ref olen) != 0)
                            return -4;

                        //fsyz[8]                    

                        System.Buffer.BlockCopy(initD8Cmd, 0x48, PublicFun.g_fsyz, 0, 8);
                    }

                    // Keeps the reset response for later use. Its length comes from the reader,
                    // and g_reset holds up to 1024 bytes.
                    PublicFun.g_resetLen = resetLength;

                    Array.Copy(initD8Resp, PublicFun.g_reset, PublicFun.g_resetLen);
                }
            }
            else
            {
                // An empty device list ends here with -6, before any port is opened.
                string[] rs = PublicFun.HY_ReaderList();
                if (rs == null)
                {
                    return -6;
                }

                // Port 0 is used here and is also hard-coded in sendCmdD8 and closeD8 for the
                // hyrf32 path, so they address the same reader.
                int nPortList = 0;
                hyrf32.hy_Reader_Close(nPortList);

                int rst = hyrf32.hy_Reader_Open(nPortList);
                if (rst <= 0)
                {
                    return -1;
                }
                else
                {
                    hyrf32.hy_beep(nPortList, 10);
                    // The hyrf32 path reuses -4 and -5 for different steps (-5 for both
                    // anticollision and the reset), so a return code alone does not tell which
                    // call failed.
                    rst = hyrf32.hy_fuc_14443(nPortList, 0);
                    if (rst != 0)
                    {
                        hyrf32.hy_Reader_Close(nPortList);
                        return -2;
                    }
                    rst = hyrf32.hy_reset(nPortList);
                    if (rst != 0)
                    {
                        hyrf32.hy_Reader_Close(nPortList);
                        return -3;
                    }
                    int a = 0;
                    byte[] tmp = new byte[256];
                    rst = hyrf32.hy_request(nPortList, ref a, tmp);
                    if (rst != 0)
                    {
                        hyrf32.hy_Reader_Close(nPortList);
                        return -4;
                    }
                    rst = hyrf32.hy_anticoll(nPortList, ref a, tmp);
                    if (rst != 0)
                    {
                        hyrf32.hy_Reader_Close(nPortList);
                        return -5;
                    }

                    rst = hyrf32.hy_select(nPortList, ref a, tmp);
                    if (rst != 0)
                    {
                        hyrf32.hy_Reader_Close(nPortList);
                        return -6;
                    }
                    rst = hyrf32.hy_pro_reset(nPortList, ref a, tmp, 0);
                    if (rst != 0)
                    {
                        hyrf32.hy_Reader_Close(nPortList);
                        return -5;
                    }
                    byte[] initD8Cmd = new byte[1024];

                    uint olen = 0;

                    // Same g_fsyz rule as the dcrf32 branch, with a holding the reset length
                    // reported by hy_pro_reset.
                    if (sendCmdD8(PublicFun.g_selCmdAID, 0X0F, initD8Cmd, ref olen) != 0)
                    {
                        if (a >= 8)
                            System.Buffer.BlockCopy(tmp, a - 8, PublicFun.g_fsyz, 0, 8);
                    }
                    else
                    {
                        if (sendCmdD8(PublicFun.g_selCmd0001, 0x07, initD8Cmd, ref olen) != 0)
                            return -4;

                        if (sendCmdD8(PublicFun.g_readCmd, 0x05, initD8Cmd, ref olen) != 0)
                            return -4;

                        //fsyz[8]                    

                        System.Buffer.BlockCopy(initD8Cmd, 0x48, PublicFun.g_fsyz, 0, 8);
                    }

                    PublicFun.g_resetLen = a;

                    Array.Copy(tmp, PublicFun.g_reset, PublicFun.g_resetLen);

                }

            }



            //file
            byte[] initD8Cmd1 = new byte[1024];

            uint olen1 = 0;
            // Both reader paths end here. 3F03 and then 3F01 must select successfully, or -4 is
            // returned. Whether 0012 also selects only sets g_b256, and 0 is returned either way.
            if (sendCmdD8(PublicFun.g_selCmd3F03, 0x07, initD8Cmd1, ref olen1) != 0)
                return -4;
            else if (sendCmdD8(PublicFun.g_selCmd3F01, 0x07, initD8Cmd1, ref olen1) != 0)
                return -4;
            else
            {
                if (sendCmdD8(PublicFun.g_selCmd0012, 0x07, initD8Cmd1, ref olen1) != 0)
                    PublicFun.g_b256 = false;
                else
                    PublicFun.g_b256 = true;

                return 0;
            }
        }

        /// <summary>
        /// 命令桥接
        /// </summary>
        /// <param name="cmd"></param>
        /// <param name="cmdLen"></param>
        /// <param name="outData"></param>
        /// <param name="outLen"></param>
        /// <returns></returns>
        public static short sendCmdD8(byte[] cmd, uint cmdLen, byte[] outData, ref uint outLen)
        {
            // Returns 0 only when the reply ends in 90 00. Otherwise it returns -1, including when
            // the reader call fails or leaves fewer than 2 bytes. outLen holds the reply length,
            // and outData must be large enough for it.
            if (PublicFun.g_cardReader == 0)
            {
                int r = dcrf32.dc_pro_commandlinkInt(PublicFun.g_icdev, cmdLen, cmd, ref outLen, outData, 0x07);

                if (outLen >= 2)
                {
                    // A reply of exactly two bytes starting with 0x61 means more data is waiting.
                    // Its second byte becomes the length byte of g_readResCmd, which is sent at
                    // once, and its reply replaces outData and outLen.
                    if (outData[0] == 0x61 && outLen == 2)
                    {
                        PublicFun.g_readResCmd[4] = outData[1];
                        r = dcrf32.dc_pro_commandlinkInt(PublicFun.g_icdev, 0X05, PublicFun.g_readResCmd, ref outLen, outData, 0x07);
                    }
                    if (outLen >= 2)
                    {
                        if (outData[outLen - 2] == 0x90 && outData[outLen - 1] == 0x00)
                        {
                            return 0;
                        }
                    }
                }
            }
            else
            {
                int r = hyrf32.hy_pro_commandlink(0, cmdLen, cmd, ref outLen, outData, 4500);

                if (outLen >= 2)
                {
                    if (outData[0] == 0x61 && outLen == 2)
                    {
                        PublicFun.g_readResCmd[4] = outData[1];
                        r = hyrf32.hy_pro_commandlink(0, 0X05, PublicFun.g_readResCmd, ref outLen, outData, 4500);
                    }
                    if (outLen >= 2)
                    {
                        if (outData[outLen - 2] == 0x90 && outData[outLen - 1] == 0x00)
                        {
                            return 0;
                        }
                    }
                }
            }




            return -1;
        }


        /// <summary>
        /// 关闭设备
        /// </summary>
        /// <returns></returns>
        public static short closeD8()
        {
            // Returns 0 whether or not anything was open. On the dcrf32 path it is a no-op while
            // g_icdev is -1.
            if (PublicFun.g_cardReader == 0)
            {
                if (PublicFun.g_icdev > 0)
                {
                    dcrf32.dc_exit(PublicFun.g_icdev); // 关闭端口
                    PublicFun.g_icdev = -1;
                }
            }
            else
            {
                hyrf32.hy_Reader_Close(0);
            }


            return 0;
        }





        /// <summary>
        /// Selects selFile, fetches a challenge and triple-DES encrypts it with key. It sends the
        /// first 8 bytes of the result after the g_ADF1_EKCmd header, then writes data in chunks of
        /// up to 255 bytes. Any failed step returns -1 at once.
        /// </summary>
        public static short writeDack(byte[] selFile, byte[] data, int dataLen, byte[] key)
        {
            byte[] initD8Resp = new byte[256];
            uint olen = 0;

            if (sendCmdD8(selFile, 0x07, initD8Resp, ref olen) != 0)
                return -1;

            if (sendCmdD8(g_rndCmd, 0x05, initD8Resp, ref olen) != 0)
                return -1;

            byte[] ek = new byte[16];
            dcrf32.dc_tripledes(key, initD8Resp, ek, 1);

            byte[] cmd = new byte[16];
            Array.Copy(PublicFun.g_ADF1_EKCmd, cmd, 5);
            System.Buffer.BlockCopy(ek, 0, cmd, 5, 8);
            if (sendCmdD8(cmd, 0x0D, initD8Resp, ref olen) != 0)
                return -1;

            //offset,len

            int oneLen = 255;
            // j counts full 255-byte chunks and k is the remainder. For dataLen 600 the chunks
            // start at 0, 255 and 510 with lengths 255, 255 and 90. For dataLen 510 the loop
            // breaks on i == 2, after two chunks. For dataLen 0 nothing is written, although the
            // select, challenge and key steps have already run.
            int j = dataLen / oneLen;
            int k = dataLen % oneLen;
            for (int i = 0; i < j + 1; i++)
            {
                UInt16 offset = (UInt16)(i * oneLen);
                int len = oneLen;

                if (i == j)
                {
                    if (k == 0)
                    {
                        break;
                    }
                    else
                        len = k;

                }

                byte[] cmd1 = new byte[512];
                Array.Copy(PublicFun.g_writeADF1_EKCmd, cmd1, 4);
                byte[] bOffset = BitConverter.GetBytes(offset);

                // Bytes 2 and 3 take the chunk offset high byte first, so offset 255 becomes 00
                // FF.
                cmd1[2] = bOffset[1];
                cmd1[3] = bOffset[0];

                cmd1[4] = (byte)len;
                System.Buffer.BlockCopy(data, offset, cmd1, 5, len);
                if (sendCmdD8(cmd1, (uint)(len + 5), initD8Resp, ref olen) != 0)
                    return -1;
            }

            return 0;
        }

        /// <summary>
        /// Builds an 8-byte block from g_fsyz[4..7] followed by inData[0..3]. It passes that block
        /// and a copy of g_keySTS to dcrf32.Encryption. outData must hold at least 8 bytes, and the
        /// method always returns 0.
        /// </summary>
        public static short stsEncrypt(byte[] outData, byte[] inData)
        {
            for (int i = 0; i < 4; i++)
            {
                outData[i] = PublicFun.g_fsyz[i + 4];
            }

            for (int i = 0; i < 4; i++)
            {
                outData[4 + i] = inData[i];
            }

            byte[] key = new byte[8];
            Array.Copy(PublicFun.g_keySTS, key, 8);
            dcrf32.Encryption(outData, key);

            return 0;
        }

        /// <summary>
        /// Selects file and fetches a challenge, which becomes the MAC start value. It builds the
        /// header, length and data, computes getMac over those dataLen+5 bytes, appends the first 4
        /// MAC bytes and sends dataLen+9 bytes. For dataLen 10, the length byte is 14, the MAC
        /// covers 15 bytes and 19 bytes are sent.
        /// </summary>
        public static short writeMac(byte[] key, byte[] file, byte[] data, int dataLen)
        {
            byte[] initData = new byte[1024];
            uint outLen = 0;


            if (sendCmdD8(file, 0x07, initData, ref outLen) != 0)
                return -1;

            if (sendCmdD8(g_rndCmd, 0x05, initData, ref outLen) != 0)
                return -1;

            byte[] cmd = new byte[1024];
            System.Array.Copy(g_writeMacCmd, cmd, 4);
            // The length byte counts the data plus the 4 MAC bytes that follow it. dataLen must
            // therefore stay at or below 251 to fit in one byte.
            cmd[4] = (byte)(dataLen + 4);//len+4
            System.Buffer.BlockCopy(data, 0, cmd, 5, dataLen);

            byte[] mac = new byte[16];
            getMac(key, initData, cmd, dataLen + 5, mac);

            for (int i = 0; i < 4; i++)
            {
                cmd[dataLen + 5 + i] = mac[i];
            }

            if (sendCmdD8(cmd, (uint)(dataLen + 5 + 4), initData, ref outLen) != 0)
                return -1;


            return 0;
        }

        /// <summary>
        /// src is laid out with 5 bytes ahead of the file content, so file offset n is read from
        /// src[5+n]. The offset goes into bytes 2 and 3 high byte first: 300 gives 0x01, 0x2C, and
        /// the data is read from src[305]. The result is that of sendCmdD8.
        /// </summary>
        public static short write00D6(byte[] src, int offset, int dataLen)
        {
            byte[] cmd = new byte[512];
            System.Array.Copy(g_writeADF1_EKCmd, cmd, 4);

            byte[] bOffset = BitConverter.GetBytes(offset);
            cmd[2] = bOffset[1];
            cmd[3] = bOffset[0];
            cmd[4] = (byte)dataLen;

            System.Buffer.BlockCopy(src, 5 + offset, cmd, 5, dataLen);

            byte[] outData = new byte[512];
            uint outLen = 0;

            return sendCmdD8(cmd, (uint)(dataLen + 5), outData, ref outLen);
        }

        /// <summary>
        /// Needs at least 8 characters. It checks swd[7] down to swd[1], mapping them to Saturday
        /// through Friday, and ignores swd[0]. "00000011" gives "Saturday Sunday ". Every name
        /// except Friday carries a trailing space, and no set flag gives "No".
        /// </summary>
        public static string getWorkDays(string swd)
        {
            string[] wk = new string[] { "Saturday ", "Sunday ", "Monday ", "Tuesday ", "Wednesday ", "Thursday ", "Friday" };
            string wd = "";
            for (int i = 0; i < 7; i++)
            {
                if (swd[7 - i] == '1')
                    wd += wk[i];
            }
            if (wd == "")
                wd = "No";

            return wd;
        }

        //将 数字 转化为 字符串  (二进制)
        public static  string ToBinary32(uint k)
        {
            // Writes bits from 31 down to 0, most significant first. For i = 31 the mask is
            // negative, and k & a is computed as long. The sign-extended mask still isolates only
            // bit 31, because k has no higher bits.
            char[] c = new char[32];
            for (int i = 31; i >= 0; i--)
            {
                int a = 1 << i;
                if ((k & a) != 0)
                {
                    c[31 - i] = '1';
                }
                else
                {
                    c[31 - i] = '0';
                }
            }
            return new string(c);
        }
        public static string ToBinary16(uint k)
        {
            // Shows only the low 16 bits, most significant first, so 5 becomes "0000000000000101".
            char[] c = new char[16];
            for (int i = 15; i >= 0; i--)
            {
                int a = 1 << i;
                if ((k & a) != 0)
                {
                    c[15 - i] = '1';
                }
                else
                {
                    c[15 - i] = '0';
                }
            }
            return new string(c);
        }

        /// <summary>
        /// Turns a raw field into text, chosen by fd_dtype and fd_len and refined by fd_format and
        /// fd_scail. An fd_Enum containing "MW_" returns a bit string immediately, without the
        /// "T_0" description. Multi-byte numbers in the MW_ and HEXS paths are read low byte first.
        /// Any length or format without a branch returns empty text.
        /// </summary>
        public static string Analysisfield(byte[] fd_value,int fd_len,string fd_dtype,string fd_format, string fd_scail, string fd_Enum)
        {
            string fd_txtvalue = "";
            if(fd_Enum.Contains("MW_"))
            {
                switch (fd_len)
                {
                    case 1://8
                        // PadLeft only widens the binary text and the Substring keeps its last 8
                        // characters, so 5 becomes "00000101".
                        fd_txtvalue = System.Convert.ToString(fd_value[0], 2).PadLeft(8, '0');
                        int kk = fd_txtvalue.Length;
                        fd_txtvalue = fd_txtvalue.Substring(kk - 8, 8);
                        break;
                    case 2://16
                        uint tmp16 = BitConverter.ToUInt16(fd_value, 0);
                        fd_txtvalue = ToBinary16(tmp16);
                        break;
                    case 4://32
                        uint tmp32 = BitConverter.ToUInt32(fd_value, 0);
                        fd_txtvalue = ToBinary32(tmp32);
                        break;
                }


                return fd_txtvalue;
            }

            if (fd_dtype == "ASCII")
            {
                char ch1 = '0';
                char ch2 = '0';

                switch (fd_len)
                {
                    case 1:
                        ch1 = (char)fd_value[0];

                        fd_txtvalue = ch1.ToString();

                        break;
                    case 2:
                        ch1 = (char)fd_value[0];
                        ch2 = (char)fd_value[1];
                        fd_txtvalue = ch1.ToString() + ch2.ToString();
                        break;
                    case 3:
                        break;

                    // Six bytes are decoded with the platform default encoding. Other lengths not
                    // listed here, including 3, give an empty value.
                    case 6:
                        fd_txtvalue = Encoding.Default.GetString(fd_value, 0, 6);
                        break;

                }
            }
            else if (fd_dtype == "BCD")
            {
                switch (fd_len)
                {
                    case 1:
                        fd_txtvalue = fd_value[0].ToString("X2");
                        break;
                    case 7:
                        fd_txtvalue = PublicFun.bcd7_dt(fd_value, 7, 0);

                        break;
                    case 2:
                        fd_txtvalue = PublicFun.hex_a(fd_value, 2, 0);
                        break;
                    case 3:
                        fd_txtvalue = PublicFun.hex_a(fd_value, 3, 0);
                        break;
                    case 4:
                        fd_txtvalue = PublicFun.hex_a(fd_value, 4, 0);
                        break;
                    case 5:
                        fd_txtvalue = PublicFun.hex_a(fd_value, 5, 0);
                        break;
                    // Formats other than these two leave 6-byte BCD fields empty. The MMHHDDMMYYYY
                    // branch expects the minute-first layout read by bcd5_dt.
                    case 6:
                        if(fd_format == "888888888888")
                        {
                            fd_txtvalue = PublicFun.hex_a(fd_value, 6, 0);
                        }
                        if (fd_format == "MMHHDDMMYYYY")
                        {
                            fd_txtvalue = PublicFun.bcd5_dt(fd_value, 6, 0);
                        }
                        break;
                }
            }
            else if (fd_dtype == "HEX")
            {
                switch (fd_len)
                {
                    case 1:
                        if (fd_format == "DD")
                        {
                            // "DD" prints the byte as decimal with at least two digits: 7 gives
                            // "07" and 200 gives "200".
                            if (fd_value[0] < 100)
                            {
                                fd_txtvalue = fd_value[0].ToString("D2");
                            }
                            else
                            {
                                fd_txtvalue = fd_value[0].ToString("D3");
                            }

                        }
                        else
                        {
                            fd_txtvalue = fd_value[0].ToString("X2");
                        }
                        break;
                    case 2:
                        // Two-byte HEX fields are read high byte first, unlike the HEXS ones
                        // below: 0x12, 0x34 gives "4660".
                        fd_txtvalue = PublicFun.byte_ushortR(fd_value, 0).ToString();
                        break;
                    case 4:
                        fd_txtvalue = PublicFun.hex_a(fd_value, 4, 0);
                        break;

                    case 8:
                        fd_txtvalue = PublicFun.hex_a(fd_value, 8, 0);
                        break;
                    case 10:
                        fd_txtvalue = PublicFun.hex_a(fd_value, 10, 0);
                        break;
                    case 12:
                        // 采用新STS卡时，12位12充 对应 12位ACD 条件
                        if (PublicFun.gb_stsmeterfromcard)
                        {
                            string ss12 = PublicFun.hex_a(fd_value, 2, 0);
                            fd_txtvalue = ss12 + PublicFun.hex_a(fd_value, 10, 2);
                        }
                        else
                        {
                            // Otherwise the first 4 bytes are a little-endian count and bytes
                            // 4..11 a money value in moneyConvertR's layout. For count 3 and
                            // 1234.5 the result is {'Recharge times':'3','Recharge
                            // Amount':'1234.5'}.
                            string aa12 = System.BitConverter.ToUInt32(fd_value, 0).ToString();
                            string bb12 = PublicFun.moneyConvertR(fd_value, 4).ToString();
                            fd_txtvalue = "{'Recharge times':'" + aa12 + "','Recharge Amount':'" + bb12 + "'}";
                        }

                        break;
                    case 34:
                        fd_txtvalue = PublicFun.hex_a(fd_value, 34, 0);
                        break;
                    default:
                        fd_txtvalue = PublicFun.hex_a(fd_value, fd_len, 0);
                        break;

                }
            }
            else if (fd_dtype == "HEXS")
            {

                switch (fd_len)
                {
                    case 1:
                        fd_txtvalue = fd_value[0].ToString();
                        break;
                    case 2:
                        if (fd_format == "RHEX")
                        {
                            fd_txtvalue = PublicFun.hex_aR(fd_value, 2, 0);
                            // When fd_Enum contains "Err", the byte-reversed hex code is compared
                            // with each errcode.Self_ErrCode entry, and a match appends that
                            // entry's ER_ENmeaning in parentheses.
                            if (fd_Enum.Contains("Err"))
                            {
                                for(int aj=0;aj< errcode.Self_ErrCode.Length;aj++)
                                {
                                    errcode.SError_type t_ER_code = errcode.Self_ErrCode[aj];
                                    if (t_ER_code.ER_code == fd_txtvalue)
                                    {
                                        fd_txtvalue = fd_txtvalue + "(" + t_ER_code.ER_ENmeaning + ")";
                                    }
                                }
                            }
                        }
                        else if (fd_format == "VVVV")
                        {
                            fd_txtvalue = PublicFun.hex_aR(fd_value, 2, 0);
                        }
                        else if (fd_scail == "-1")
                        {
                            fd_txtvalue = (BitConverter.ToUInt16(fd_value, 0) / 10.0).ToString();
                        }
                        else if (fd_scail == "-2")
                        {
                            fd_txtvalue = (BitConverter.ToUInt16(fd_value, 0) / 100.0).ToString();
                        }
                        else if (fd_format == "STSFIX")
                        {
                                fd_txtvalue = BitConverter.ToUInt16(fd_value, 0).ToString("X4");
                    }
                        else
                        {
                            fd_txtvalue = BitConverter.ToUInt16(fd_value, 0).ToString();

                        }
                        break;
                    case 4:
                        if (fd_scail == "-1")
                        {
                            fd_txtvalue = (BitConverter.ToUInt32(fd_value, 0) / 10.0).ToString();
                        }
                        else if (fd_scail == "-2")
                        {
                            fd_txtvalue = (BitConverter.ToUInt32(fd_value, 0) / 100.0).ToString();
                        }
                        else if (fd_scail == "-3")
                        {
                            fd_txtvalue = (BitConverter.ToUInt32(fd_value, 0) / 1000.0).ToString();
                        }
                        else if (fd_scail == "-6")
                        {
                            fd_txtvalue = (BitConverter.ToUInt32(fd_value, 0) / 1000000.0).ToString();
                        }
                        else
                        {
                            fd_txtvalue = BitConverter.ToUInt32(fd_value, 0).ToString();

                        }


                        break;
                    case 6:
                        break;
                    case 8:
                        // Eight-byte values are shown only with scale -4 (the qtyConvert layout)
                        // or -6 (the moneyConvert layout). Any other scale leaves them empty.
                        if (fd_scail == "-4")
                        {
                            fd_txtvalue = PublicFun.qtyConvertR(fd_value, 0).ToString();
                        }
                        else if (fd_scail == "-6")
                        {
                            fd_txtvalue = PublicFun.moneyConvertR(fd_value, 0).ToString();
                        }

                        break;
                }
            }


            // For enum names containing "T_0", the text from Custom_Dtype.GetEnum_description is
            // appended in parentheses, but only when it is non-empty.
            if (fd_Enum.Contains("T_0"))
            {
                string apply = Custom_Dtype.GetEnum_description(fd_Enum, fd_txtvalue);
                if (apply.Length>0)
                {
                    fd_txtvalue = fd_txtvalue +"(" + apply + ")";
                }
            }

            return fd_txtvalue;
        }


        public static string Getnumbersum(string str_number)
        {
            // Adds the string as two-digit decimal numbers and keeps the last two digits of the
            // total, zero-padded. "123456" gives 12+34+56 = 102, returned as "02". The input needs
            // an even number of digit characters, or Substring or Int32.Parse throws.
            int sum = 0;
            for (int i = 0; i < str_number.Length; i += 2)
            {
                string tp = str_number.Substring(i, 2);
                int p_int = Int32.Parse(tp);
                sum += p_int;
            }
            int dw = 0;
            dw = sum % 100;

            string Cdw = dw.ToString().PadLeft(2, '0');
            return Cdw;

        }

        public static string ReplaceCharAtPosition(string str, int position, char newValue)
        {
            // Positions outside the string throw instead of extending it. "abc" with position 1
            // and 'x' gives "axc".
            if (position < 0 || position >= str.Length)
            {
                throw new ArgumentOutOfRangeException(nameof(position));
            }

            return str.Substring(0, position) + newValue + str.Substring(position + 1);
        }

    }
}
