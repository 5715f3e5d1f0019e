/*
 * Encodes a card data image from an ordered list of Nodedetail field descriptors and decodes card
 * images back into JSON. Files_processing walks the descriptors in order and writes each field
 * into a 2048-byte buffer through one shared write cursor. The data type, length, format and node
 * number of each field choose its encoding, and some fields are built from ones written earlier
 * (the encrypted purchase block, checksums, key-change data). The decode methods walk descriptor
 * lists over raw card bytes with a read pointer, turn each field into a string and serialize the
 * list through GetjsonstringfromNode, merging chosen fields into G_outstr_jsBackbasic.
 * Decode_basicinfo stores the card type and meter number in PublicFun statics that
 * Decode_writebackdata and Decode_PurchaseFrame later read, so it has to run first.
 */
using NLog;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Linq;
using System.Text;
using System.Security.Cryptography;
using System.Runtime.CompilerServices;

namespace WebSocketServerforCPU
{
    internal partial class CardStructs
    {
        /// <summary>
        /// Field numbers (ndNo strings) whose non-blank decoded values Get_jsUsercardbackbasicinfo
        /// copies into G_outstr_jsBackbasic; it must be assigned before that method runs, or the
        /// lookup throws and the merge returns -1.
        /// </summary>
        public static string[] User_ReturnParalist;
        /// <summary>
        /// Text of a JSON object that Get_jsUsercardbackbasicinfo parses, updates and re-serializes
        /// on each call; values merged by one decode call remain for later calls until some field
        /// overwrites them.
        /// </summary>
        public static string G_outstr_jsBackbasic;
        /// <summary>
        /// Descriptor list that Decode_writebackdata copies and fills when the card type read by
        /// Decode_basicinfo is "08".
        /// </summary>
        public static Nodedetail[] Card08_User_Rt_Area;
        /// <summary>
        /// Descriptor list that Decode_writebackdata copies and fills when the card type read by
        /// Decode_basicinfo is "14".
        /// </summary>
        public static Nodedetail[] Card14_Sigread_Rt_Area;

        /// <summary>
        /// Returns 0 on success, errReissuecardData when the purchase JSON object is empty, and
        /// errException when any step throws; str_Meterno receives the eight-digit meter number
        /// from node 1017. Fields are emitted strictly in array order, so the byte layout of the
        /// image is the descriptor order with each field's bytes back to back.
        /// </summary>
        public static int Files_processing(Nodedetail[] inComingData, out byte[] fileAlldata, out string str_Meterno)
        {
            str_Meterno = "";
            // Fixed 2048-byte output; a write past its end throws and is reported as errException.
            // Bytes that no field writes stay zero, and the caller always receives the full array.
            fileAlldata = new byte[2048];
            // Filled only when a money field with format MMMMMMMMMMMMMMMM and a supplied value is
            // encoded; node 1049 later uses it as its triple-DES key, so the money field must come
            // before 1049 in the descriptor list.
            Byte[] g_16bytekey = new Byte[16];
            // Receives the eight key-derivation bytes in that same money step, and node 1055
            // writes them out, so 1055 must also follow the money field.
            Byte[] g_8randomtosend = new Byte[8];

            // Write cursor holding the index of the last byte written; starting at -1 makes the
            // first ++n land on index 0. Helpers receive it by ref so each continues from where
            // the previous field ended.
            int n = -1;
            // True for four meter types; it changes how node 1049 is encoded.
            Boolean ld_mtaorpana = false;
            // Captured from node 1043 and compared with "03" by the 12-byte purchase field, so
            // 1043 must come before that field in the list.
            string ls_supplytypebut = "";
            if (PublicFun.g_meterType == PublicFun.g_mtA0 || PublicFun.g_meterType == PublicFun.g_mtD1 || PublicFun.g_meterType == PublicFun.g_mtB0 || PublicFun.g_meterType == PublicFun.g_mtB1)
            {
                ld_mtaorpana = true;
            }

            // Second cursor, into g_48bytemessageto32: NNNNNNNN and MMMMMMMMMMMMMMMM fields write
            // there instead of into the file, assembling the plaintext that is triple-DES
            // encrypted before its first 12 bytes are copied out.
            int x_32 = -1;
            // Parsed from node 1017 and passed to PublicFun.getKey, so 1017 must precede the money
            // field for the key to use the real meter number.
            uint l_meterno32 = 0;
            Byte[] g_48bytemessageto32 = new byte[16];
            int offloadflag = 0;

            try
            {
                for (int i = 0; i < inComingData.Length; i++)
                {
                    Nodedetail nodedeals = inComingData[i];

                    offloadflag += nodedeals.ndValueupflag;

                    int fileSize;
                    string node,format, nodedefaultvalue; 
                    fileSize = nodedeals.ndLen;
                    node = nodedeals.ndNo;
                    format = nodedeals.ndFormat;
                    nodedefaultvalue = nodedeals.ndDefaultValue;

                    // A field whose upflag is not 1 and whose default is blank gets a default of
                    // '0' characters, two per byte: a 4-byte field gets "00000000". When upflag is
                    // 1 the default is left as it is, because the date branches still look for a
                    // "date_time" marker in it.
                    if( nodedeals.ndValueupflag!=1 )
                    {
                        if (nodedefaultvalue.Trim().Length == 0)
                        {
                            nodedefaultvalue = "".PadRight(fileSize * 2, '0');
                        }
                    }

                    // Takes the meter number from the value, or from the default when the value is
                    // blank, and parses it as decimal; a non-numeric value throws and ends in
                    // errException. The field's bytes are still written by the data-type branch
                    // further down.
                    if (nodedeals.ndNo == "1017")
                    {
                        if (nodedeals.ndValue.Trim().Length > 0)
                        {
                            l_meterno32 = UInt32.Parse(nodedeals.ndValue);
                        } else
                        {
                            l_meterno32 = UInt32.Parse(nodedefaultvalue);
                        }
                        // Eight-digit zero-padded text, for example 1234 gives "00001234".
                        str_Meterno = l_meterno32.ToString("D8");
                    }

                   if (nodedeals.ndNo == "1043")
                    {
                        ls_supplytypebut = nodedeals.ndValue.Trim();
                    }  

                    // Node 1050 writes nothing and leaves the cursor where it is, so it takes up
                    // no bytes and the next field starts directly after the previous one.
                    if (nodedeals.ndNo == "1050")  //  CRC
                    {
                        ;
                    }
                    else if (nodedeals.ndENName.ToUpper() == ("reserve").ToUpper())
                    {
                        // Reserve fields are always zero-filled to their length; both the supplied
                        // value and the default are ignored.
                        nodedefaultvalue = "".PadRight(fileSize * 2, '0');
                        PublicFun.s_hex(fileAlldata, ref n, nodedefaultvalue, fileSize);
                    }
                    else
                    {
                       
                        string datatype;
                        datatype = nodedeals.ndDatatype;

                        // Only 2-byte ASCII fields are encoded. Other ASCII lengths write nothing
                        // and leave the cursor unmoved, which shifts all later fields.
                        if (datatype == "ASCII")
                        {
                            switch (fileSize)
                            {
                                case 2:
                                    {
                                        byte[] ascii_1001_2;
                                        string ascii_1001_1;

                                        ascii_1001_2 = new byte[8];
                                        ascii_1001_1 = (nodedeals.ndValueupflag == 1) ? nodedeals.ndValue : nodedefaultvalue;
                                        // Left-pads with '0' up to two characters, so "7" becomes
                                        // "07" before PublicFun.a_byte turns it into bytes, and
                                        // the first two bytes are stored.
                                        for (int l = 0; l < (2 - ascii_1001_1.Length); l++) ascii_1001_1 = "0" + ascii_1001_1;
                                        ascii_1001_2 = PublicFun.a_byte(ascii_1001_1);
                                        fileAlldata[++n] = ascii_1001_2[0];
                                        fileAlldata[++n] = ascii_1001_2[1];
                                    }
                                    break;
                            }
                        }
                        else if (datatype == "BCD")
                        {
                            // BCD fields are hex-digit strings stored as-is. Lengths 3 and 4 write
                            // nothing and leave the cursor unmoved, as does any length not listed.
                            switch (fileSize)
                            {
                                case 1:
                                    if (nodedeals.ndValueupflag == 1 && (nodedeals.ndValue.Length) > 0)
                                    {
                                        // The digit string is read as hex, so "12" becomes byte
                                        // 0x12 and each decimal digit lands in one nibble. A
                                        // supplied value is used only when the upflag is 1 and the
                                        // value is non-empty; otherwise the default is used.
                                        fileAlldata[++n] = System.Convert.ToByte(nodedeals.ndValue, 16);
                                    }
                                    else
                                    {
                                        fileAlldata[++n] = System.Convert.ToByte(nodedefaultvalue, 16);  // BCD码 有AC13 AC4 用于电能累计影响字
                                    }
                                    break;
                                case 2:
                                    if (nodedeals.ndValueupflag == 1 && (nodedeals.ndValue.Length) > 0)
                                    {
                                        // Two-byte BCD goes through PublicFun.s_hex with the field
                                        // length, so the string is expected to carry four hex
                                        // digits.
                                        PublicFun.s_hex(fileAlldata, ref n, nodedeals.ndValue, fileSize);
                                    }
                                    else
                                    {
                                        PublicFun.s_hex(fileAlldata, ref n, nodedefaultvalue, fileSize);
                                    }
                                    break;
                                case 3:
                                    break;
                                case 4:
                                    break;
                                case 5:
                                    if (nodedeals.ndValueupflag == 1 && (nodedeals.ndValue.Length) > 0)
                                    {
                                        PublicFun.s_hex(fileAlldata, ref n, nodedeals.ndValue, fileSize);
                                        ;
                                    }
                                    else
                                    {
                                        PublicFun.s_hex(fileAlldata, ref n, nodedefaultvalue, fileSize);
                                        ;
                                    }
                                    break;
                                case 6:
                                    // Six-byte BCD with a supplied value: 888888888888 copies the
                                    // value's hex digits, MMHHDDMMYYYY goes through date_bcd1, and
                                    // any other format writes the default instead of the value.
                                    if (nodedeals.ndValueupflag == 1 && (nodedeals.ndValue.Length) > 0)
                                    {
                                        if (format == "888888888888")
                                        {
                                            PublicFun.s_hex(fileAlldata, ref n, nodedeals.ndValue, fileSize);
                                            ;
                                        }
                                        else if (format == "MMHHDDMMYYYY")
                                        {
                                            // The "date_time" marker is checked in the default,
                                            // not the value, so a field whose default holds the
                                            // marker always gets the current clock even when a
                                            // value is supplied.
                                            if(nodedefaultvalue.Contains("date_time"))
                                            {
                                                // The local clock is formatted as yyyy-MM-dd
                                                // HH:mm:ss and handed to date_bcd1 in the same place
                                                // where a supplied ndValue would otherwise go.
                                                string currentTimes = System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");  
                                                PublicFun.date_bcd1(fileAlldata, ref n, currentTimes, fileSize);
                                            } else
                                            {
                                                PublicFun.date_bcd1(fileAlldata, ref n, nodedeals.ndValue, fileSize);
                                            }
                                        }
                                        else
                                        {
                                            PublicFun.s_hex(fileAlldata, ref n, nodedefaultvalue, fileSize);
                                        }
                                    }
                                    else
                                    {
                                        // Default path for six-byte BCD: the clock for a date
                                        // field marked "date_time", the hex default for
                                        // 888888888888, and otherwise zero bytes.
                                        if (format == "MMHHDDMMYYYY" && nodedefaultvalue.Contains("date_time") )
                                        {
                                            string currentTimes = System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                                            PublicFun.date_bcd1(fileAlldata, ref n, currentTimes, fileSize);
                                        }
                                        else
                                        {
                                            if (nodedefaultvalue.Length > 0 && format == "888888888888")
                                            {
                                                PublicFun.s_hex(fileAlldata, ref n, nodedefaultvalue, fileSize);
                                            }
                                            else
                                            {
                                                // Zero fill keeps the cursor advancing by exactly
                                                // the field length, so later fields stay at their
                                                // expected offsets.
                                                for (int k = 0; k < fileSize; k++)
                                                {
                                                    fileAlldata[++n] = 0;
                                                }
                                            }


                                        }
                                    }
                                    break;
                                // Seven-byte date fields use date_bcd7. With a supplied value but
                                // a format other than SSMMHHDDMMYYYY, nothing is written and the
                                // cursor does not move.
                                case 7:
                                    if (nodedeals.ndValueupflag == 1 && (nodedeals.ndValue.Length) > 0)
                                    {
                                        if (format == "SSMMHHDDMMYYYY")
                                        {
                                            if (nodedefaultvalue.Contains("date_time"))
                                            {
                                                string currentTimes = System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                                                PublicFun.date_bcd7(fileAlldata, ref n, currentTimes, fileSize);
                                            }
                                            else
                                            {
                                                PublicFun.date_bcd7(fileAlldata, ref n, nodedeals.ndValue, fileSize);
                                            }

                                        }
                                    }
                                    else
                                    {
                                        // The default path here does not look at the format: a
                                        // "date_time" default writes the clock, and anything else
                                        // writes seven zero bytes.
                                        if (nodedefaultvalue.Contains("date_time"))
                                        {
                                            string currentTimes = System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                                            PublicFun.date_bcd7(fileAlldata, ref n, currentTimes, fileSize);
                                        }
                                        else
                                        {
                                            for (int k = 0; k < fileSize; k++)
                                            {
                                                fileAlldata[++n] = 0;
                                            }
                                        }
                                    }
                                    break;
                            }

                        }
                        else if (datatype == "HEX"  )
                        {
                            // HEX fields are dispatched on length 1, 2, 8, 10, 12 and 34; other
                            // lengths write nothing.
                            switch (fileSize)
                            {
                                // One-byte HEX fields: the format string decides whether the byte
                                // is parsed from hex, binary or decimal, is a fixed constant, or
                                // is a checksum of bytes already written.
                                case 1:
                                    if (nodedeals.ndValueupflag == 1 && (nodedeals.ndValue.Length) > 0)
                                    {
                                        if (format == "HH")
                                        {
                                            if ((nodedeals.ndValue.Length) > 0)
                                            {
                                                fileAlldata[++n] = System.Convert.ToByte(nodedeals.ndValue, 16);
                                            }
                                            else
                                            {
                                                fileAlldata[++n] = System.Convert.ToByte(nodedefaultvalue, 16);
                                            }
                                        }
                                        else if (format.Contains("STS"))
                                        {
                                            // Decimal parse, so "7" gives 0x07; values above 255
                                            // or non-numeric text throw and end in errException.
                                            // Both meter-type branches do the same.
                                            if (ld_mtaorpana)
                                            {
                                                fileAlldata[++n] = Byte.Parse(nodedeals.ndValue);
                                            }
                                            else
                                            {
                                                fileAlldata[++n] = Byte.Parse(nodedeals.ndValue);
                                            }

                                        }
                                        else if(format.Contains("BIT"))
                                        {
                                            if ((nodedeals.ndValue.Length) > 0)
                                            {
                                                // Binary text, so "00000101" gives 0x05; a blank
                                                // value falls back to the default, read the same
                                                // way.
                                                fileAlldata[++n] = System.Convert.ToByte(nodedeals.ndValue, 2);
                                            }
                                            else
                                            {
                                                fileAlldata[++n] = System.Convert.ToByte(nodedefaultvalue, 2);
                                            }
                                        }
                                        else if( format == "FH")
                                        {
                                            // FH, FHL and FED write fixed byte values, and both
                                            // the supplied value and the default are ignored.
                                            fileAlldata[++n] = 104;

                                        } else if (format == "FHL")
                                        {
                                            fileAlldata[++n] = 100;
                                        }
                                        else if(format =="FED")
                                        {
                                               fileAlldata[++n] = 22;
                                        }
                                        else if (format =="SUM")
                                        {
                                            // Checksum over the 97 bytes at indices n-97 through
                                            // n-1, added modulo 256 and stored at n+1; the byte at
                                            // n itself is not included. For example, with n = 120
                                            // it sums indices 23..119 and writes index 121. If
                                            // fewer than 97 bytes precede it, the negative start
                                            // index throws.
                                            byte sum = 0;
                                           int start = n - 97;
                                           for (int s = start; s<n;s++)
                                            {
                                                sum = (byte)((sum + fileAlldata[s]) % 256);
                                            }
                                            fileAlldata[++n] = sum;

                                        }
                                        else if (format == "SUM16")
                                        {
                                            // Same rule over 15 bytes (n-15 to n-1); SUM32 and
                                            // SUM48 below cover 31 and 47 bytes. Each result is
                                            // the low byte of the sum, for example 200 + 100 gives
                                            // 44.
                                            byte sum16 = 0;
                                            int start = n - 15;
                                            for (int s16 = start; s16 < n; s16++)
                                            {
                                                sum16 = (byte)((sum16 + fileAlldata[s16]) % 256);
                                            }
                                            fileAlldata[++n] = sum16;
                                        }
                                        else if (format == "SUM32")
                                        {
                                            byte sum32 = 0;
                                            int start = n - 31;
                                            for (int s32 = start; s32 < n; s32++)
                                            {
                                                sum32 = (byte)((sum32 + fileAlldata[s32]) % 256);
                                            }
                                            fileAlldata[++n] = sum32;
                                        }
                                        else if (format == "SUM48")
                                        {
                                            byte sum48 = 0;
                                            int start = n - 47;
                                            for (int s48 = start; s48 < n; s48++)
                                            {
                                                sum48 = (byte)((sum48 + fileAlldata[s48]) % 256);
                                            }
                                            fileAlldata[++n] = sum48;
                                        }
                                        else 
                                        {
                                            // Any other one-byte format parses the value as a
                                            // decimal number from 0 to 255.
                                            fileAlldata[++n] = Byte.Parse(nodedeals.ndValue);
                                        }
                                    }
                                    else
                                    {
                                        // Default path for one-byte HEX. It has the same constant
                                        // and checksum cases, has no STS case, and uses the
                                        // default string in place of the value.
                                        if (format == "HH")
                                        {
                                            fileAlldata[++n] = System.Convert.ToByte(nodedefaultvalue, 16);
                                        }
                                        else if (format == "FH")
                                        {
                                            fileAlldata[++n] = 104;

                                        }
                                        else if (format == "FHL")
                                        {
                                            fileAlldata[++n] = 100;
                                        }
                                        else if (format == "SUM")
                                        {
                                            byte sum = 0;
                                            int start = n - 97;
                                            for (int s = start; s < n; s++)
                                            {
                                                sum = (byte)((sum + fileAlldata[s]) % 256);
                                            }
                                            fileAlldata[++n] = sum;

                                        }
                                        else if (format == "SUM16")
                                        {
                                            byte sum16 = 0;
                                            int start = n - 15;
                                            for (int s16 = start; s16 < n; s16++)
                                            {
                                                sum16 = (byte)((sum16 + fileAlldata[s16]) % 256);
                                            }
                                            fileAlldata[++n] = sum16;
                                        }
                                        else if (format == "SUM32")
                                        {
                                            byte sum32 = 0;
                                            int start = n - 31;
                                            for (int s32 = start; s32 < n; s32++)
                                            {
                                                sum32 = (byte)((sum32 + fileAlldata[s32]) % 256);
                                            }
                                            fileAlldata[++n] = sum32;
                                        }
                                        else if (format == "FED")
                                        {
                                            fileAlldata[++n] = 22;
                                        }

                                        else if (format.Contains("BIT"))
                                        {
                                            fileAlldata[++n] = System.Convert.ToByte(nodedefaultvalue, 2);
                                        }
                                        else 
                                        {
                                            // Unmatched formats, including STS on this path, parse
                                            // the default as a decimal byte; a hex-looking default
                                            // such as "FF" throws.
                                            fileAlldata[++n] = Byte.Parse(nodedefaultvalue);

                                        }
                                    }
                                    break;
                                // Two-byte HEX: decimal text parsed as UInt16 and written by
                                // ushort_byteR; the HEXS branch writes two-byte numbers with
                                // ushort_byte instead, so the two types differ in byte layout.
                                case 2:
                                    if (nodedeals.ndValueupflag == 1 && (nodedeals.ndValue.Length) > 0)
                                    {
                                        PublicFun.ushort_byteR(fileAlldata, ref n, UInt16.Parse(nodedeals.ndValue));
                                    }
                                    else
                                    {
                                        PublicFun.ushort_byteR(fileAlldata, ref n, UInt16.Parse(nodedefaultvalue));
                                    }
                                    break;
                                // Ten-byte HEX fields. Node 1049 always takes 12 bytes in the
                                // file, because two fixed bytes are added after its ten.
                                case 10:
                                    if (nodedeals.ndValueupflag == 1 && (nodedeals.ndValue.Length) > 0)
                                    {
                                        if( nodedeals.ndNo == "1049")
                                        {
                                            if (ld_mtaorpana)
                                            {
                                                byte[] crhostoken;
                                                // The hex token string becomes bytes. The first four
                                                // are written unchanged, and the next six plus two
                                                // fixed bytes form an 8-byte block that is encrypted
                                                // in place under g_16bytekey and then written, for 4
                                                // + 8 = 12 bytes in all. A token shorter than ten
                                                // bytes throws.
                                                crhostoken = PublicFun.a_hex(nodedeals.ndValue);
                                                for( int k = 0;k<4;k++)
                                                {
                                                    fileAlldata[++n] = crhostoken[k];
                                                }

                                                byte[] re_key;
                                                re_key = new byte[8];
                                                for( int k = 0;k<6;k++)
                                                {
                                                    re_key[k] = crhostoken[k + 4];
                                                }
                                                // These two fixed bytes complete the 8-byte block
                                                // before encryption; the other meter types append
                                                // the same two bytes in plain form.
                                                re_key[6] = 0x34;
                                                re_key[7] = 0x12;
                                                dcrf32.dc_tripledes(g_16bytekey, re_key, re_key, 1);

                                                for (int k = 0; k < 8; k++)
                                                {
                                                    fileAlldata[++n] = re_key[k];
                                                }
                                            } else
                                            {
                                                // For the other meter types all ten token bytes are
                                                // copied unencrypted, followed by the same two fixed
                                                // bytes.
                                                byte[] crhostoken;
                                                crhostoken = PublicFun.a_hex(nodedeals.ndValue);
                                                for(int j=0;j<fileSize;j++)
                                                {
                                                    fileAlldata[++n] = crhostoken[j];
                                                }
                                                fileAlldata[++n] = 0x34;
                                                fileAlldata[++n] = 0x12;
                                                
                                                
                                            }
                                        }
                                        else
                                        {
                                            PublicFun.a_hex1(fileAlldata, 10, ref n, nodedeals.ndValue);
                                        }
                                        
                                        
                                    }
                                    else
                                    {
                                        // Default path: ten bytes from the hex default through
                                        // a_hex1, and node 1049 again gets the two extra bytes,
                                        // which keeps its 12-byte footprint the same on every
                                        // path.
                                        PublicFun.a_hex1(fileAlldata, 10, ref n, nodedefaultvalue);
                                        // 报文1049联系持续token报文，特殊处理 平常都是FFFFFFFFFFFF
                                        if (nodedeals.ndNo == "1049")
                                        {
                                            fileAlldata[++n] = 0x34;
                                            fileAlldata[++n] = 0x12;
                                        }
                                    }
                                    break;
                                // Eight-byte HEX: node 1055 always writes the bytes saved by the
                                // money step and ignores both value and default; any other node
                                // copies its hex bytes directly.
                                case 8:
                                    if (nodedeals.ndValueupflag == 1 && (nodedeals.ndValue.Length) > 0)
                                    {
                                        if (nodedeals.ndNo == "1055")  // key change rnd  ll_8param
                                        {
                                            for (int j = 0; j < 8; j++)
                                            {
                                                fileAlldata[++n] = g_8randomtosend[j];
                                            }
                                        }
                                        else
                                        {
                                            // The hex string must decode to at least eight bytes,
                                            // or indexing past its end throws and the call returns
                                            // errException.
                                            byte[] crhostoken;
                                            crhostoken = PublicFun.a_hex(nodedeals.ndValue);
                                            for (int j = 0; j < fileSize; j++)
                                            {
                                                fileAlldata[++n] = crhostoken[j];
                                            }
                                        }
                                    }
                                    else
                                    {
                                        if (nodedeals.ndNo == "1055")  // key change rnd  ll_8param
                                        {
                                            for (int j = 0; j < 8; j++)
                                            {
                                                fileAlldata[++n] = g_8randomtosend[j];
                                            }
                                        }
                                        else
                                        {
                                            byte[] crhostoken;
                                            crhostoken = PublicFun.a_hex(nodedefaultvalue);
                                            for (int j = 0; j < fileSize; j++)
                                            {
                                                fileAlldata[++n] = crhostoken[j];
                                            }
                                        }
                                        
                                    }
                                    break;
                                // Purchase field: when a value is supplied and the supply type
                                // from node 1043 is "03", the value is JSON holding a count under
                                // "1046" and an amount under "1047". In every other case the
                                // 12-byte hex default is written.
                                case 12:  //  ld_12_purchase_money
                                    if (nodedeals.ndValueupflag == 1 && (nodedeals.ndValue.Length) > 0 && ls_supplytypebut == "03")
                                    {
                                        //{"1046":"20221015020219","1047":"1"}
                                        string json = nodedeals.ndValue;                                      
                                        // The cast requires a JSON object; an array or a scalar
                                        // throws and ends in errException.
                                        JObject jsonobj = (JObject)JsonConvert.DeserializeObject(json);
                                        if( jsonobj.HasValues)
                                        {
                                            string pucrechargenumber;
                                            string pucrechargemoney;
                                            pucrechargenumber = jsonobj["1046"].Value<string>();
                                            pucrechargemoney = jsonobj["1047"].Value<string>();
                                            // The count is written as a UInt32 (four bytes), then
                                            // moneyConvert appends the amount, for example
                                            // "20221015020219" as the count and "1" as the amount
                                            // in the shape shown above.
                                            PublicFun.uint_byte(fileAlldata, ref n, UInt32.Parse(pucrechargenumber));
                                            PublicFun.moneyConvert(fileAlldata, ref n, Double.Parse(pucrechargemoney));
                                        } else
                                        {                                       
                                            return errcode.errReissuecardData;
                                        }                                        
                                    }
                                    else
                                    {
                                        // The hex default fills all 12 bytes through a_hex1 with
                                        // an explicit count of 12.
                                        PublicFun.a_hex1(fileAlldata, 12, ref n, nodedefaultvalue);
                                    }

                                    break;
                                // 34-byte fields are copied as hex through a_hex1, from the value
                                // when supplied and from the default otherwise.
                                case 34:
                                    if (nodedeals.ndValueupflag == 1 && (nodedeals.ndValue.Length) > 0)
                                    {
                                        PublicFun.a_hex1(fileAlldata, 34, ref n, nodedeals.ndValue);
                                    }
                                    else
                                    {
                                        PublicFun.a_hex1(fileAlldata, 34, ref n, nodedefaultvalue);
                                    }
                                    break;
                            }
                            
                        }
                        else if (datatype == "HEXS")
                        {
                            // HEXS fields hold numbers that may be scaled or bit-coded, dispatched
                            // on length 2, 4 and 8.
                            switch (fileSize)
                            {
                                // Two-byte HEXS: VVVV stores hex text through s_hexR, BIT reads
                                // binary text, and anything else is decimal, optionally scaled by
                                // ndScale.
                                case 2:
                                    if (nodedeals.ndValueupflag == 1 && (nodedeals.ndValue.Length) > 0)
                                    {
                                        if (format == "VVVV")
                                        {
                                            PublicFun.s_hexR(fileAlldata, ref n, nodedeals.ndValue, fileSize);
                                        }
                                        else if (format.Contains("BIT"))
                                        {
                                            // Binary text becomes a UInt16, is printed as decimal
                                            // and parsed again; the result is the same number, for
                                            // example "0000000100000001" gives 257.
                                            string bit_temp = System.Convert.ToUInt16(nodedeals.ndValue, 2).ToString();
                                            PublicFun.ushort_byte(fileAlldata, ref n, UInt16.Parse(bit_temp));
                                        }
                                        else 
                                        {
                                            // Scale "-1" multiplies by 10 and "-2" by 100 before
                                            // rounding, so "12.3" at -1 gives 123 and "1.25" at -2
                                            // gives 125. Math.Round uses banker's rounding, so an
                                            // exact half such as 12.5 becomes 12.
                                            if (nodedeals.ndScale == "-1")
                                            {
                                                PublicFun.ushort_byte(fileAlldata, ref n, (UInt16)Math.Round(Double.Parse(nodedeals.ndValue) * 10));
                                            }
                                            else if (nodedeals.ndScale == "-2")
                                            {
                                                PublicFun.ushort_byte(fileAlldata, ref n, (UInt16)Math.Round(Double.Parse(nodedeals.ndValue) * 100));
                                            }
                                            else
                                            {
                                                PublicFun.ushort_byte(fileAlldata, ref n, UInt16.Parse(nodedeals.ndValue));
                                            }
                                        }
                                    }
                                    else
                                    {
                                        if (format == "VVVV")
                                        {
                                            PublicFun.s_hexR(fileAlldata, ref n, nodedefaultvalue, fileSize);
                                        }
                                        else if (format.Contains("BIT"))
                                        {
                                            string bit_temp = System.Convert.ToUInt16(nodedefaultvalue, 2).ToString();
                                            PublicFun.ushort_byte(fileAlldata, ref n, UInt16.Parse(bit_temp));
                                        }
                                        else
                                        {
                                            if (nodedeals.ndScale == "-1")
                                            {
                                                PublicFun.ushort_byte(fileAlldata, ref n, (UInt16)Math.Round(Double.Parse(nodedefaultvalue) * 10));
                                            }
                                            else if (nodedeals.ndScale == "-2")
                                            {
                                                PublicFun.ushort_byte(fileAlldata, ref n, (UInt16)Math.Round(Double.Parse(nodedefaultvalue) * 100));
                                            }
                                            else
                                            {
                                                PublicFun.ushort_byte(fileAlldata, ref n, UInt16.Parse(nodedefaultvalue));
                                            }
                                        }
                                    }
                                    break;
                                // Four-byte HEXS: counts, bit fields and decimal values scaled by
                                // ndScale, written as UInt32.
                                case 4:
                                    if (nodedeals.ndValueupflag == 1 && (nodedeals.ndValue.Length) > 0)
                                    {
                                        // NNNNNNNN goes into the message buffer rather than the
                                        // file, so it takes no file bytes of its own and is
                                        // written only inside the encrypted block that the money
                                        // field produces.
                                        if (format == "NNNNNNNN")
                                        {
                                            PublicFun.uint_byte(g_48bytemessageto32, ref x_32, UInt32.Parse(nodedeals.ndValue));
                                        }
                                        else if (format.Contains("BIT"))
                                        {
                                            // Binary text becomes a UInt32 through a decimal round
                                            // trip, for example "101" gives 5.
                                            string bit_temp = System.Convert.ToUInt32(nodedeals.ndValue, 2).ToString();
                                            PublicFun.uint_byte(fileAlldata, ref n, UInt32.Parse(bit_temp));
                                        }
                                        else 
                                        {
                                            // Scale "-1", "-3" and "-6" multiply by 10, 1000 and
                                            // 1,000,000 before rounding, so "1.5" at -3 gives
                                            // 1500; any other scale parses a plain decimal
                                            // integer.
                                            if (nodedeals.ndScale == "-1")
                                            {
                                                PublicFun.uint_byte(fileAlldata, ref n, (UInt32)Math.Round(Double.Parse(nodedeals.ndValue) * 10));
                                            }
                                            else if (nodedeals.ndScale == "-3")
                                            {
                                                PublicFun.uint_byte(fileAlldata, ref n, (UInt32)Math.Round(Double.Parse(nodedeals.ndValue) * 1000));
                                            }
                                            else if (nodedeals.ndScale == "-6")
                                            {
                                                PublicFun.uint_byte(fileAlldata, ref n, (UInt32)Math.Round(Double.Parse(nodedeals.ndValue) * 1000000));
                                            }
                                            else
                                            {
                                                PublicFun.uint_byte(fileAlldata, ref n, UInt32.Parse(nodedeals.ndValue));
                                            }
                                        }
                                    }
                                    else
                                    {
                                        if (format == "NNNNNNNN")
                                        {
                                            PublicFun.uint_byte(g_48bytemessageto32, ref x_32, UInt32.Parse(nodedefaultvalue));
                                        }
                                        else if (format.Contains("BIT"))
                                        {
                                            string bit_temp = System.Convert.ToUInt32(nodedefaultvalue, 2).ToString();
                                            PublicFun.uint_byte(fileAlldata, ref n, UInt32.Parse(bit_temp));
                                        }
                                        else
                                        {
                                            if (nodedeals.ndScale == "-1")
                                            {
                                                PublicFun.uint_byte(fileAlldata, ref n, (UInt32)Math.Round(Double.Parse(nodedefaultvalue) * 10));
                                            }
                                            else if (nodedeals.ndScale == "-3")
                                            {
                                                PublicFun.uint_byte(fileAlldata, ref n, (UInt32)Math.Round(Double.Parse(nodedefaultvalue) * 1000));
                                            }
                                            else if (nodedeals.ndScale == "-6")
                                            {
                                                PublicFun.uint_byte(fileAlldata, ref n, (UInt32)Math.Round(Double.Parse(nodedefaultvalue) * 1000000));
                                            }
                                            else
                                            {
                                                PublicFun.uint_byte(fileAlldata, ref n, UInt32.Parse(nodedefaultvalue));
                                            }
                                        }
                                    }
                                    break;
                                // Eight-byte HEXS: the money format builds and encrypts the
                                // purchase block, and other formats write a quantity or money
                                // value selected by ndScale.
                                case 8:                                    
                                    if (nodedeals.ndValueupflag == 1 && (nodedeals.ndValue.Length) > 0)
                                    {
                                        // The amount is appended to the message buffer after the
                                        // count, then four random bytes and the meter number yield
                                        // a 16-byte key through getKey. The buffer is triple-DES
                                        // encrypted in place, and its first 12 bytes go into the
                                        // file.
                                        if (format == "MMMMMMMMMMMMMMMM")
                                        {
                                            PublicFun.moneyConvert(g_48bytemessageto32, ref x_32, Double.Parse(nodedeals.ndValue));
                                            byte[] keytemp = new byte[4];                                              //8byte random key
                                            using (RandomNumberGenerator rd = RandomNumberGenerator.Create())
                                            {
                                                rd.GetBytes(keytemp);
                                            }
                                            byte[] g_8keytemp = new byte[8];
                                            for (int j = 0; j < 4; j++)
                                            {
                                                // The four random bytes land reversed in the upper
                                                // half of the 8-byte array and the lower half stays
                                                // zero: random bytes a b c d give 00 00 00 00 d c b
                                                // a.
                                                g_8keytemp[4 + j] = keytemp[3 - j];
                                            }
                                            byte[] message16key = new byte[16];
                                            // l_meterno32 must already hold the meter number from
                                            // node 1017 at this point.
                                            PublicFun.getKey(message16key, g_8keytemp, l_meterno32);                           //get 16byte key                                                        
                                                                                                                               //encode purchasewrite                      
                                            dcrf32.dc_tripledes(message16key, g_48bytemessageto32, g_48bytemessageto32, 1);

                                            for (int l = 0; l < 6 * 2; l++)
                                            {
                                                fileAlldata[++n] = g_48bytemessageto32[l];                                       // write 12 bytes list 25 
                                            }
                                            // The key and random bytes are kept only on this
                                            // supplied-value path, and nodes 1049 and 1055 encoded
                                            // later in the same call read them; the default path
                                            // below does not store them.
                                            System.Array.Copy(message16key, g_16bytekey, 16);
                                            // set 8 param
                                            System.Array.Copy(g_8keytemp, g_8randomtosend, 8);                               

                                        }
                                        else
                                        {
                                            // The two scale tests are separate: "-4" writes a
                                            // quantity and "-6" writes money, and any other scale
                                            // writes nothing and leaves the cursor unmoved.
                                            if (nodedeals.ndScale == "-4")
                                            {
                                                PublicFun.qtyConvert(fileAlldata, ref n, Double.Parse(nodedeals.ndValue));
                                            }
                                            if (nodedeals.ndScale == "-6")
                                            {
                                                PublicFun.moneyConvert(fileAlldata, ref n, Double.Parse(nodedeals.ndValue));
                                            }
                                        }
                                    }
                                    else
                                    {
                                        if (format == "MMMMMMMMMMMMMMMM")
                                        {
                                            PublicFun.moneyConvert(g_48bytemessageto32, ref x_32, Double.Parse(nodedefaultvalue));
                                            byte[] keytemp = new byte[4];                                              //8byte random key
                                            using (RandomNumberGenerator rd = RandomNumberGenerator.Create())
                                            {
                                                rd.GetBytes(keytemp);
                                            }
                                            byte[] g_8keytemp = new byte[8];
                                            for (int j = 0; j < 4; j++)
                                            {
                                                g_8keytemp[4 + j] = keytemp[3 - j];
                                            }
                                            byte[] message16key = new byte[16];
                                            PublicFun.getKey(message16key, g_8keytemp, l_meterno32);                           //get 16byte key                                                        
                                                                                                                               //encode purchasewrite                      
                                            dcrf32.dc_tripledes(message16key, g_48bytemessageto32, g_48bytemessageto32, 1);

                                            for (int l = 0; l < 6 * 2; l++)
                                            {
                                                fileAlldata[++n] = g_48bytemessageto32[l];                                       // write 12 bytes list 25   
                                            }
                                        }
                                        else
                                        {
                                            // Non-money defaults copy eight bytes decoded from the
                                            // hex default.
                                            byte[] nshostoken;
                                            nshostoken = PublicFun.a_hex(nodedefaultvalue);
                                            for (int j = 0; j < fileSize; j++)
                                            {
                                                fileAlldata[++n] = nshostoken[j];
                                            }
                                        }
                                    }
                                    break;
                            }

                        }
                        else
                        {
                            // Unknown data types write nothing and do not move the cursor.
                            ;
                        }

                        // special addr+80
                        if (node == "1025")
                        {
                            // After node 1025's own bytes the cursor jumps 80 bytes ahead, leaving
                            // that gap at zero; if 1025 ends at index 29, the next field starts at
                            // index 110. Decode_basicinfo skips the same 80 bytes when reading.
                            n = n + 40 * 2;
                        }

                    }
                }
            }
            catch
            {
                // On any exception the out buffer keeps whatever was written so far, and
                // str_Meterno may already be set.
                return errcode.errException;   // data to list error
            }

            return 0;
        }


        /// <summary>
        /// Writes a flat JSON object with one string property per node, in list order: flag 0 uses
        /// the ndNo as the key, and flag 1 uses "ndNo(ndENName)", for example "1017(meterno)".
        /// Returns 0 in every case shown.
        /// </summary>
        public static int GetjsonstringfromNode(Nodedetail[] node_list, out string str_json, int flag_ret = 0)
        {
            int ret = 0;
            str_json = "";
            // The JSON text is written into a StringWriter and read back from its StringBuilder
            // after the writer is flushed.
            System.IO.StringWriter sw = new System.IO.StringWriter();
            JsonWriter jsonWriter = new JsonTextWriter(sw);
            jsonWriter.WriteStartObject();

            for (int i = 0; i < node_list.Length; i++)
            {
                Nodedetail node = node_list[i];

                if (flag_ret == 0)
                {
                    jsonWriter.WritePropertyName(node.ndNo);
                }
                else if (flag_ret == 1)
                {
                    jsonWriter.WritePropertyName(node.ndNo + "(" + node.ndENName + ")");
                }
                // Every value is written as a JSON string, even numeric text, and a repeated ndNo
                // produces a repeated key in the output.
                jsonWriter.WriteValue(node.ndValue);
            }

            jsonWriter.WriteEndObject();
            jsonWriter.Flush();
            string jsonString = sw.GetStringBuilder().ToString();
            str_json = jsonString;

            return ret;
        }

        /// <summary>
        /// Merges nodes listed in User_ReturnParalist into the JSON held in G_outstr_jsBackbasic.
        /// Blank values are skipped so earlier data is kept. Returns -1 when parsing or lookup
        /// fails, and in that case the stored text is left unchanged because it is assigned only at
        /// the end.
        /// </summary>
        public static int Get_jsUsercardbackbasicinfo(Nodedetail[] node_list)
        {
            int ret = 0;

            try
            {
                // The stored text must be a JSON object; anything else fails the cast and the
                // method returns -1.
                JObject person = (JObject)JsonConvert.DeserializeObject(G_outstr_jsBackbasic);

                for (int i = 0; i < node_list.Length; i++)
                {
                    Nodedetail node = node_list[i];

                    // Exact string match against the array entries through LINQ Contains.
                    if (User_ReturnParalist.Contains(node.ndNo))
                    {
                        if (node.ndValue.Trim().Length > 0)
                        {
                            // Assigning by key adds the property or replaces the existing one.
                            person[node.ndNo] = node.ndValue;
                        }
                    }
                }

                // Re-serialized with Json.NET's default indented formatting.
                G_outstr_jsBackbasic = person.ToString();

            }
            catch
            {
                ret = -1;
                return ret;
            }

            return ret;
        }

        /// <summary>
        /// Decodes the basic-information file into JSON using the first 40 descriptors of
        /// Card08_User_Ps_Area. On the way it stores card type, meter type, meter number, system
        /// code and user number in PublicFun statics for the later decoders.
        /// </summary>
        public static int Decode_basicinfo(byte[] file_basic, out string js_basic)
        {
            int ret = 0;
            js_basic = "";
            string g_meternofromcard;
            uint z_meternofromcard;
            int read32file_pointer = 0;
            string json_str;


            // 55 + 55 + 8 + 64 = 182 bytes minimum; shorter input returns errFilelength before
            // anything is decoded.
            if (file_basic.Length < (55 + 55 + 8 + 64))
            {
                return errcode.errFilelength;
            }

            Nodedetail[] node_list = null;

            node_list = new Nodedetail[40];
            // Entries 0 to 39 are copied into a new array, and decoded values are set on those
            // entries rather than on the source array.
            Array.Copy(Card08_User_Ps_Area, 0, node_list, 0, 40);

            try
            {
                json_str = "";

                for (int i = 0; i < node_list.Length; i++)
                {
                    Nodedetail node_deals = node_list[i];

                    int len;
                    len = node_deals.ndLen;
                    byte[] filefrom41 = new byte[len];

                    string filename;
                    filename = node_deals.ndFilename;
                    // Only descriptors whose file is "0001" consume input bytes; any other
                    // descriptor is decoded from its own newly allocated buffer of zeros.
                    if (filename == "0001")
                    {
                        // Reading past the end of file_basic throws and returns errException.
                        Array.Copy(file_basic, read32file_pointer, filefrom41, 0, len);
                        read32file_pointer += len;

                        // Reserve fields are stored as uppercase hex text, for example bytes 0x00
                        // 0xFF give "00FF".
                        if (node_deals.ndENName.ToUpper() == ("reserve").ToUpper())
                        {
                            json_str = "";
                            foreach (Byte element in filefrom41)
                            {
                                json_str = json_str + element.ToString("X2");
                            }
                            node_list[i].ndValue = json_str;
                            continue;
                        }

                        if (node_deals.ndNo == "1003")
                        {
                            // Sets the global card type as two hex digits, for example 8 gives
                            // "08"; Decode_writebackdata selects its descriptor list from this
                            // value.
                            PublicFun.g_cardtypefromcard = filefrom41[0].ToString("X2");
                            node_list[i].ndValue = filefrom41[0].ToString("X2");
                            continue;
                        }
                        if (node_deals.ndNo == "1016")
                        {
                            // Sets the global meter type and raises gb_stsmeterfromcard for the
                            // same four types that Files_processing checks; nothing in this method
                            // sets the flag back to false.
                            PublicFun.g_meterType = filefrom41[0];
                            if (PublicFun.g_meterType == PublicFun.g_mtA0 || PublicFun.g_meterType == PublicFun.g_mtD1
                                || PublicFun.g_meterType == PublicFun.g_mtB0 || PublicFun.g_meterType == PublicFun.g_mtB1)
                            {
                                PublicFun.gb_stsmeterfromcard = true;
                            }
                            node_list[i].ndValue = PublicFun.g_meterType.ToString("X2");
                            continue;
                        }

                        if (node_deals.ndNo == "1017")
                        {
                            // Four bytes read with BitConverter, which follows machine byte order;
                            // on little-endian hosts 01 00 00 00 gives 1 and "00000001". The
                            // numeric copy later feeds key derivation in Decode_PurchaseFrame.
                            z_meternofromcard = System.BitConverter.ToUInt32(filefrom41, 0);
                            PublicFun.guint_meternofromcard = z_meternofromcard;
                            g_meternofromcard = z_meternofromcard.ToString("D8");
                            PublicFun.g_meternofromcard = g_meternofromcard;
                            node_list[i].ndValue = g_meternofromcard;
                            continue;
                        }

                        if (node_deals.ndNo == "1027")
                        {
                            // System code read as a reversed-order 16-bit value and formatted as
                            // four digits.
                            PublicFun.g_syscodefromcard = PublicFun.byte_ushortR(filefrom41,0).ToString("D4");
                            node_list[i].ndValue = PublicFun.g_syscodefromcard;
                            continue;
                        }

                        if (node_deals.ndNo == "1028")
                        {

                            // User number built by PublicFun.hex_a from six bytes.
                            PublicFun.g_usernofromcard = PublicFun.hex_a(filefrom41, 6, 0);
                            node_list[i].ndValue = PublicFun.g_usernofromcard;
                            continue;
                        }

                        // Skips the 80-byte gap that Files_processing leaves after node 1025, then
                        // still decodes 1025's own bytes below, because this branch has no
                        // continue.
                        if (node_deals.ndNo == "1025")
                            read32file_pointer += 40 * 2;

                    }

                    string datatype;
                    string strresultDLT645;
                    datatype = node_deals.ndDatatype;
                    // Generic decoding by data type, format, scale and enumeration through
                    // PublicFun.Analysisfield.
                    strresultDLT645 = PublicFun.Analysisfield(filefrom41, len, datatype, node_deals.ndFormat, node_deals.ndScale, node_deals.ndEnum);
                    node_list[i].ndValue = strresultDLT645;



                }

                // js_basic is keyed by plain ndNo. The merge that follows ignores its return
                // value, so a failed merge still leaves this method returning 0.
                GetjsonstringfromNode(node_list, out js_basic, 0);

                // usercard back data_1  basic info

                Get_jsUsercardbackbasicinfo(node_list);

            }
            catch
            {

                return errcode.errException;
            }


            return ret;
        }


        /// <summary>
        /// Decodes write-back data with the descriptor list chosen by the card type that
        /// Decode_basicinfo stored, and returns JSON keyed as "ndNo(ndENName)".
        /// </summary>
        public static int Decode_writebackdata(byte[] file_rback, out string js_writeback)
        {
            int ret = 0;
            js_writeback = "";
            int read32file_pointer = 0;
            string json_str;
            Nodedetail[] node_list = null;


            // "08" and "14" copy their lists into a new array so decoded values stay out of the
            // source arrays.
            if (PublicFun.g_cardtypefromcard == "08")
            {
                node_list = new Nodedetail[Card08_User_Rt_Area.Count()];
                Array.Copy(Card08_User_Rt_Area, node_list, Card08_User_Rt_Area.Count());
            }
            else if (PublicFun.g_cardtypefromcard == "02" || PublicFun.g_cardtypefromcard == "FD")
            {
            }
            else if (PublicFun.g_cardtypefromcard == "14")
            {
                node_list = new Nodedetail[Card14_Sigread_Rt_Area.Count()];
                Array.Copy(Card14_Sigread_Rt_Area, node_list, Card14_Sigread_Rt_Area.Count());
            }
            else
            {

                // Any card type that matches none of the listed values returns -1 before anything
                // is read.
                return -1;
            }

            try
            {

                json_str = "";

                // Input shorter than two bytes returns errFilelength.
                if (file_rback.Length < 2)
                {
                    return errcode.errFilelength;
                }

                for (int i = 0; i < node_list.Length; i++)
                {
                    Nodedetail node_deals = node_list[i];
                    int len;
                    len = node_deals.ndLen;
                    byte[] filefrom41 = new byte[len];

                    string filename;
                    filename = node_deals.ndFilename;

                    // Fields of files "000C" and "0011" share one read pointer, so their bytes
                    // must follow each other in file_rback in descriptor order; other descriptors
                    // decode a buffer of zeros.
                    if (filename =="000C" || filename == "0011" )
                    {
                        Array.Copy(file_rback, read32file_pointer, filefrom41, 0, len);
                        read32file_pointer += len;

                        if (node_deals.ndENName.ToUpper() == ("reserve").ToUpper())
                        {
                            json_str = "";
                            foreach (Byte element in filefrom41)
                            {
                                json_str = json_str + element.ToString("X2");
                            }
                            node_list[i].ndValue = json_str;
                            continue;
                        }

                    }

                    string datatype;
                    string strresultDLT645;
                    datatype = node_deals.ndDatatype;
                    strresultDLT645 = "";
                    // RECORD fields go to Custom_Dtype.GetRecordAnalysis with the descriptor's
                    // enumeration; everything else goes to Analysisfield.
                    if ( datatype == "RECORD")
                    {
                        strresultDLT645 = Custom_Dtype.GetRecordAnalysis(node_deals.ndEnum, filefrom41);
                    } else
                    {
                        strresultDLT645 = PublicFun.Analysisfield(filefrom41, len, datatype, node_deals.ndFormat, node_deals.ndScale, node_deals.ndEnum);
                    }
                    node_list[i].ndValue = strresultDLT645;
                   


                }
                // Keys include the English name, for example "1017(meterno)", unlike the
                // basic-information JSON.
                GetjsonstringfromNode(node_list, out js_writeback, 1);

                // usercard back data  special to basic area

                if (PublicFun.g_cardtypefromcard == "08")
                {
                    Get_jsUsercardbackbasicinfo(node_list);
                }
            }
            catch
            {

                return errcode.errException;
            }


            return ret;
        }



        /// <summary>
        /// Decodes the purchase file with descriptors 41 to 59 of Card08_User_Ps_Area and decrypts
        /// the encrypted purchase count and amount. It needs the meter number that Decode_basicinfo
        /// stored, so it must run after that method.
        /// </summary>
        public static int Decode_PurchaseFrame(byte[] file_2, out string js_frame)
        {
            int ret = 0;
            js_frame = "";
            int read32file_pointer = 0;
            string json_str;


            // 20 + 60 + 20 = 100 bytes minimum; shorter input returns errFilelength.
            if (file_2.Length < (20 + 60 + 20))
            {
                return errcode.errFilelength;
            }

            Nodedetail[] node_list = null;

            node_list = new Nodedetail[19];
            // Index 40 is skipped, so these 19 descriptors start right after the 40 used by
            // Decode_basicinfo, with one descriptor in between.
            Array.Copy(Card08_User_Ps_Area, 41, node_list, 0, 19);

            try
            {
                json_str = "";
                // Holds the encrypted block taken from fields 1046 and 1047 and is decrypted in
                // place.
                Byte[] randenccode = new Byte[12];
                Byte[] randdeccode = new Byte[4];

                for (int i = 0; i < node_list.Length; i++)
                {
                    Nodedetail node_deals = node_list[i];

                    int len;
                    len = node_deals.ndLen;
                    byte[] filefrom41 = new byte[len];

                    string filename;
                    filename = node_deals.ndFilename;
                    if (filename == "0002")
                    {
                        Array.Copy(file_2, read32file_pointer, filefrom41, 0, len);
                        read32file_pointer += len;

                        if (node_deals.ndENName.ToUpper() == ("reserve").ToUpper())
                        {
                            json_str = "";
                            foreach (Byte element in filefrom41)
                            {
                                json_str = json_str + element.ToString("X2");
                            }
                            node_list[i].ndValue = json_str;
                            continue;
                        }
                        // 1046 copies its raw bytes to the start of the block, and its length must
                        // not exceed 12. Its decoded value is set only when 1047 is reached.
                        if (node_deals.ndNo == "1046")
                        {
                            Array.Copy(filefrom41, 0, randenccode, 0, len);
                            continue;
                        }

                        // 1047 places its first four bytes at block offset 4, then derives the key
                        // and decrypts the block in mode 0, the counterpart of the mode 1
                        // encryption used when writing.
                        if (node_deals.ndNo == "1047")
                        {
                            Array.Copy(filefrom41, 0, randenccode, 4, 4);
                            Byte[] message16key = new byte[16];
                            Byte[] random8bytefrombuy = new byte[8];                       //71 -78
                            // The eight key-derivation bytes come from fixed offsets 71 to 78 of
                            // the file, whatever the read pointer holds.
                            Buffer.BlockCopy(file_2, 71, random8bytefrombuy, 0, 8);
                            PublicFun.getKey(message16key, random8bytefrombuy, PublicFun.guint_meternofromcard);            //16byte key
                                                                                                                            // 3des decode 
                            dcrf32.dc_tripledes(message16key, randenccode, randenccode, 0);

                            // The decrypted first four bytes form the count and are stored on the
                            // previous descriptor, so 1046 must come immediately before 1047 in
                            // the list.
                            node_list[i - 1].ndValue = BitConverter.ToUInt32(randenccode, 0).ToString();         //  1046  send amout
                            // Bytes 4 to 7 of the raw 1047 field overwrite block offsets 8 to 11
                            // after decryption, and moneyConvertR then reads the block starting at
                            // index 4.
                            Buffer.BlockCopy(filefrom41, 4, randenccode, 8, 4);
                            // The converted amount becomes 1047's value in the JSON output.
                            node_list[i].ndValue = PublicFun.moneyConvertR(randenccode, 4).ToString();           // 1047   ndvalue    with vout has data 24 let 24
                            continue;
                        }
                    }

                    string datatype;
                    string strresultDLT645;
                    datatype = node_deals.ndDatatype;
                    strresultDLT645 = PublicFun.Analysisfield(filefrom41, len, datatype, node_deals.ndFormat, node_deals.ndScale, node_deals.ndEnum);
                    node_list[i].ndValue = strresultDLT645;


                }

                // js_frame is keyed by plain ndNo, like the basic-information JSON; unlike the
                // other decoders, nothing here is merged into G_outstr_jsBackbasic.
                GetjsonstringfromNode(node_list, out js_frame, 0);

            }
            catch
            {

                return errcode.errException;
            }


            return ret;
        }

    }
}
