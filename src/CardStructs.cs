/*
 * Turns raw card file bytes into JSON strings. Decode_Cardsetting picks a field-descriptor table
 * from the static Ps_Area arrays using the card type held in PublicFun.g_cardtypefromcard. It
 * walks the table's entries in order, cuts the matching bytes from one file, stores each decoded
 * value back in its entry and hands the filled entries to the JSON builders.
 * Decode_STSCPUCard_info reads fixed offsets in four files through a single JsonTextWriter, so
 * properties appear in reading order, and uses FitHistoryCount to keep its history loops inside
 * each file. g_cardtypefromcard must already be set when Decode_Cardsetting is called.
 */
using System;
using System.Linq;
using Newtonsoft.Json;
using System.IO;
using Newtonsoft.Json.Linq;
using static WebSocketServerforCPU.CardStructs;

namespace WebSocketServerforCPU
{
    internal partial class CardStructs
    {
 
        /// <summary>
        /// Field-descriptor tables, one per card type; each entry carries a length, source file
        /// name, data type, format, scale, enum and English name. Decode_Cardsetting only reads
        /// these fields: it copies the entries after a fixed number of leading ones (60 for type
        /// 08, 41 for the others) into a new array and writes decoded values through that array.
        /// </summary>
        public static Nodedetail[] Card08_User_Ps_Area;       
        public static Nodedetail[] Card05_Clock_Ps_Area;
        public static Nodedetail[] CardF9_Magneticinterference_Ps_Area;
        public static Nodedetail[] Card0C_Valve_Ps_Area;
        public static Nodedetail[] Card13_Clrsts_Ps_Area;
        public static Nodedetail[] Card14_Sigread_Ps_Area;
        public static Nodedetail[] CardFD_ECDSA_Ps_Area;       
        public static Nodedetail[] Card02_OutFactory_Ps_Area;
        public static Nodedetail[] Card00_Superclear_Ps_Area;
        public static Nodedetail[] Card2E_Changemeter_Ps_Area;
        public static Nodedetail[] Card10_Parameterseting_Ps_area;
        public static Nodedetail[] Card0E_Displayseting_Ps_Area;
        public static Nodedetail[] Card0A_ControllCard_Ps_Area;

        /// <summary>
        /// 解析配置参数卡
        /// </summary>
        /// <param name="file_7"></param>
        /// <param name="js_parasetting"></param>
        /// <returns></returns>
        public static int Decode_Cardsetting(byte[] file_7, out string js_parasetting)
        {
            // retr stays 0, so success returns 0; an unknown type returns -1 and failures return
            // errcode values.
            int retr = 0;
            js_parasetting = "";
            int l_offset = 0;
            string card_reserve = "";
            Nodedetail[] cardbody = null;
            // Chooses the table by the card type as text. For 26, 27, 2B, 2C, 2D, 2F, 42, 44, 48,
            // 49 and FE no table is chosen and cardbody stays null. Once the length check passes,
            // cardbody.Length then throws inside the try and the method returns
            // errcode.errException.
            if (PublicFun.g_cardtypefromcard == "08")
            {
                // Example: a 08 table of 100 entries gives a 40-entry body whose first element is
                // table entry 60.
                cardbody = new Nodedetail[Card08_User_Ps_Area.Count() - 60];
                Array.Copy(Card08_User_Ps_Area, 60, cardbody, 0, Card08_User_Ps_Area.Count() - 60);
            }
            else if (PublicFun.g_cardtypefromcard == "00")
            {
                cardbody = new Nodedetail[Card00_Superclear_Ps_Area.Count() - 41];
                Array.Copy(Card00_Superclear_Ps_Area, 41, cardbody, 0, Card00_Superclear_Ps_Area.Count() - 41);
            }
            else if (PublicFun.g_cardtypefromcard == "02")
            {
                cardbody = new Nodedetail[Card02_OutFactory_Ps_Area.Count() - 41];
                Array.Copy(Card02_OutFactory_Ps_Area, 41, cardbody, 0, Card02_OutFactory_Ps_Area.Count() - 41);
            }
            else if (PublicFun.g_cardtypefromcard == "05")
            {
                cardbody = new Nodedetail[Card05_Clock_Ps_Area.Count() - 41];
                Array.Copy(Card05_Clock_Ps_Area, 41, cardbody, 0, Card05_Clock_Ps_Area.Count() - 41);
            }
            else if (PublicFun.g_cardtypefromcard == "F9")
            {
                cardbody = new Nodedetail[CardF9_Magneticinterference_Ps_Area.Count() - 41];
                Array.Copy(CardF9_Magneticinterference_Ps_Area, 41, cardbody, 0, CardF9_Magneticinterference_Ps_Area.Count() - 41);
            }
            else if (PublicFun.g_cardtypefromcard == "0A")
            {
                cardbody = new Nodedetail[Card0A_ControllCard_Ps_Area.Count() - 41];
                Array.Copy(Card0A_ControllCard_Ps_Area, 41, cardbody, 0, Card0A_ControllCard_Ps_Area.Count() - 41);
            }
            else if (PublicFun.g_cardtypefromcard == "0C")
            {
                cardbody = new Nodedetail[Card0C_Valve_Ps_Area.Count() - 41];
                Array.Copy(Card0C_Valve_Ps_Area, 41, cardbody, 0, Card0C_Valve_Ps_Area.Count() - 41);
            }
            else if (PublicFun.g_cardtypefromcard == "0E")
            {
                cardbody = new Nodedetail[Card0E_Displayseting_Ps_Area.Count() - 41];
                Array.Copy(Card0E_Displayseting_Ps_Area, 41, cardbody, 0, Card0E_Displayseting_Ps_Area.Count() - 41);
            }
            else if (PublicFun.g_cardtypefromcard == "10")
            {
                cardbody = new Nodedetail[Card10_Parameterseting_Ps_area.Count() - 41];
                Array.Copy(Card10_Parameterseting_Ps_area, 41, cardbody, 0, Card10_Parameterseting_Ps_area.Count() - 41);
            }
            else if (PublicFun.g_cardtypefromcard == "13")
            {
                cardbody = new Nodedetail[Card13_Clrsts_Ps_Area.Count() - 41];
                Array.Copy(Card13_Clrsts_Ps_Area, 41, cardbody, 0, Card13_Clrsts_Ps_Area.Count() - 41);
            }
            else if (PublicFun.g_cardtypefromcard == "14")
            {
                cardbody = new Nodedetail[Card14_Sigread_Ps_Area.Count() - 41];
                Array.Copy(Card14_Sigread_Ps_Area, 41, cardbody, 0, Card14_Sigread_Ps_Area.Count() - 41);
            }
            else if (PublicFun.g_cardtypefromcard == "26")
            { }
            else if (PublicFun.g_cardtypefromcard == "27")
            { }
            else if (PublicFun.g_cardtypefromcard == "2B")
            { }
            else if (PublicFun.g_cardtypefromcard == "2C")
            { }
            else if (PublicFun.g_cardtypefromcard == "2D")
            { }
            else if (PublicFun.g_cardtypefromcard == "2E")
            {
                cardbody = new Nodedetail[Card2E_Changemeter_Ps_Area.Count() - 41];
                Array.Copy(Card2E_Changemeter_Ps_Area, 41, cardbody, 0, Card2E_Changemeter_Ps_Area.Count() - 41);
            }
            else if (PublicFun.g_cardtypefromcard == "2F")
            { }
            else if (PublicFun.g_cardtypefromcard == "42")
            { }
            else if (PublicFun.g_cardtypefromcard == "44")
            { }           
            else if (PublicFun.g_cardtypefromcard == "48")
            {}
            else if (PublicFun.g_cardtypefromcard == "49")
            {}           
            else if (PublicFun.g_cardtypefromcard == "FE")
            {

            }
            else if (PublicFun.g_cardtypefromcard == "FD")
            {
                cardbody = new Nodedetail[CardFD_ECDSA_Ps_Area.Count() - 41];
                Array.Copy(CardFD_ECDSA_Ps_Area, 41, cardbody, 0, CardFD_ECDSA_Ps_Area.Count() - 41);

            }
            else
            {
                // Any other type value returns here, before file_7 is looked at.
                return -1;
            }
            try
            {
                string l_sv;
                card_reserve = "";
                // A null file_7 throws here and is caught as errcode.errException; a file of zero
                // or one byte returns errcode.errFilelength.
                if (file_7.Length < 2)
                {
                    return errcode.errFilelength;
                }
                for (int i = 0; i < cardbody.Length; i++)
                {
                    Nodedetail curNode = cardbody[i];
                    int curLen = curNode.ndLen;
                    byte[] l_file = new byte[curLen];
                    string curFilename = curNode.ndFilename;
                    // Only nodes whose file name is 0007 or 0002 take bytes from file_7. They take
                    // them in table order and advance l_offset by ndLen. Other nodes take no bytes
                    // and are decoded from the freshly allocated ndLen-byte buffer. If file_7 runs
                    // out, Array.Copy throws and the method returns errcode.errException.
                    if (curFilename == "0007"|| curFilename == "0002")
                    {

                        Array.Copy(file_7, l_offset, l_file, 0, curLen);
                        l_offset += curLen;
                        //不用显示reserve数据
                        if (curNode.ndENName.ToUpper() == "reserve".ToUpper())
                        {
                            // Reserve bytes skip Analysisfield and are kept as uppercase hex with
                            // no separators; for example 0x0A, 0xFF gives "0AFF". The name match
                            // above ignores case and only applies to 0007/0002 nodes.
                            card_reserve = "";                         
                            foreach (byte b in l_file)
                            {
                                card_reserve = card_reserve + b.ToString("X2");
                            }
                            cardbody[i].ndValue = card_reserve;
                            continue;
                        }
                    }
                    string curDT = curNode.ndDatatype;
                    // Analysisfield turns the bytes into text from the node's data type, format,
                    // scale and enum, and the result replaces ndValue.
                    l_sv = PublicFun.Analysisfield(l_file, curLen, curDT, curNode.ndFormat, curNode.ndScale, curNode.ndEnum);
                    cardbody[i].ndValue = l_sv;
                }
                // Both builders receive the whole body only after every value is set; the first
                // one fills the js_parasetting out parameter.
                GetjsonstringfromNode(cardbody, out js_parasetting, 0);
                Get_jsUsercardbackbasicinfo(cardbody);
            }
            catch
            {
                // Any exception during parsing or JSON building, including a short file_7 or a
                // null body, ends up here.
                return errcode.errException;
            }

            return retr;
        }

        /// <summary>
        /// 解析stscpukey卡
        /// </summary>
        /// <param name="file01"></param>
        /// <param name="file07"></param>       
        /// <returns></returns>
        public static int Decode_STSCPUCard_info(byte[] file01, byte[] file07,byte[] file08, byte[] file0C, out string json_STSCPUinfo, out string json_basicinfo)
        {
            // Nothing in this method catches exceptions. A file shorter than the fixed offsets
            // below makes Array.Copy or an index throw to the caller, so the method can only
            // return 0.
            int retr = 0;
            json_basicinfo = "";
            StringWriter sw = new StringWriter();
            JsonWriter jsonWriter = new JsonTextWriter(sw);
            // One root object holds every property in reading order; only the "000C:" block is
            // nested.
            jsonWriter.WriteStartObject();

            int l_offset = 0;
            


            byte[] fc = new byte[2];
            // file01 as read: bytes 0-1 hold the sequence number, byte 2 is skipped, and byte 3
            // holds the card type.
            Array.Copy(file01, l_offset, fc, 0, 2);        
            l_offset = l_offset + 2 + 1;

            string str_Transaction_Sequence_Number = PublicFun.hex_aR(fc, 2, 0);
            jsonWriter.WritePropertyName("1001");
            jsonWriter.WriteValue(str_Transaction_Sequence_Number);
            fc = new byte[1];
            Array.Copy(file01, l_offset, fc, 0, 1);
            string str_CardType = fc[0].ToString("X2");
            jsonWriter.WritePropertyName("1003");
            jsonWriter.WriteValue(str_CardType);
            // 3 + 1 + 48 + 100 + 3 = 155. This skips the card type byte and the 151 bytes after
            // it, so the six value bytes are 155-160.
            l_offset = l_offset + 1 + 48 + 100 + 3;
            fc = new byte[6];
            Array.Copy(file01, l_offset, fc, 0, 6);
            string str_Value = PublicFun.hex_a(fc, 6, 0);
            jsonWriter.WritePropertyName("1004");
            jsonWriter.WriteValue(str_Value);

            // file07 as read: byte 0 is skipped and bytes 1-2 hold the tariff index, decoded by
            // byte_ushortR.
            l_offset = 0;
            l_offset ++;
            fc = new byte[2];
            Array.Copy(file07, l_offset, fc, 0, 2);
            string str_Tariff_Index = PublicFun.byte_ushortR(fc, 0).ToString();
            jsonWriter.WritePropertyName("1027");
            jsonWriter.WriteValue(str_Tariff_Index);
            // json_basicinfo repeats the four values as a hand-built JSON string; it is complete
            // before the rest of file07 is read.
            json_basicinfo = "{ \"1001\": \"" + str_Transaction_Sequence_Number + "\", \"1003\": \"" + str_CardType + "\", \"1004\": \"" + str_Value + "\",\"1027\": \"" + str_Tariff_Index + "\" }";

            l_offset = l_offset + 2;

            // Runs once, for byte 3. Both possible status strings contain "Operate", so the status
            // and the 7 bytes at offset 9 (3 + 6) are written whatever byte 3 holds.
            for (int i = 0; i < 1; i++)
            {
                string ele_astatus = file07[l_offset + i].ToString("X2") == "01" ? "Operated" : "Not Operate";//哪些Token被使用过.
                if (ele_astatus.Contains("Operate"))
                {
                    fc = new byte[7];
                    Array.Copy(file07, l_offset + 6 + i * 7, fc, 0, 7);
                    string ele_str_a = PublicFun.hex_a(fc, 7, 0);
                    jsonWriter.WritePropertyName("Water meter Token Status:");
                    jsonWriter.WriteValue(ele_astatus);
                    jsonWriter.WritePropertyName("1005.:");
                    jsonWriter.WriteValue(ele_str_a);
                }
            }

            l_offset = 51;
            // Byte 53 is read as a decimal count, so 0x05 gives "05" and then 5. "1087:" gets the
            // raw count, while the loops use the count capped by FitHistoryCount. A count larger
            // than file07 can hold therefore prints fewer records than "1087:" shows.
            str_Value = file07[53].ToString("D2");
            int HistoryIndexPtr = FitHistoryCount(int.Parse(str_Value), 60, file07.Length);
            jsonWriter.WritePropertyName("1087:");
            jsonWriter.WriteValue(str_Value);
            fc = new byte[6];
            Array.Copy(file07, 54, fc, 0, 6);
            str_Value = PublicFun.bcd5_dt(fc, 6, 0);
            jsonWriter.WritePropertyName("1088:");
            jsonWriter.WriteValue(str_Value);
            l_offset = 60;
            // Records start at 60 and are 8 bytes each. The first 4 bytes, unsigned and divided by
            // 1000, give 1101; the next 4, divided by 10, give 1102. BitConverter reads them in
            // the machine's byte order. All but the last record write both values. Example with a
            // count of 3: records at 60 and 68 give 1101-1, 1102-1, 1101-2 and 1102-2, and the
            // record at 76 gives 1101-3 only.
            for (int i = 0; i < HistoryIndexPtr - 1; i++)
            {
                fc = new byte[4];
                Array.Copy(file07, l_offset + i * 8, fc, 0, 4);
                str_Value = (BitConverter.ToUInt32(fc, 0) / 1000.0).ToString();
                jsonWriter.WritePropertyName("1101-" + (i + 1).ToString() +":");
                jsonWriter.WriteValue(str_Value);
                fc = new byte[4];
                Array.Copy(file07, l_offset + i * 8 + 4, fc, 0, 4);
                str_Value = (BitConverter.ToUInt32(fc, 0) / 10.0).ToString();
                jsonWriter.WritePropertyName("1102-" + (i + 1).ToString() + ":");
                jsonWriter.WriteValue(str_Value);
            }
            // A count of 0 skips both the loop and this last record.
            if (HistoryIndexPtr > 0)
            {
                l_offset = 60 + (HistoryIndexPtr - 1) * 8;
                fc = new byte[4];
                Array.Copy(file07, l_offset, fc, 0, 4);
                str_Value = (BitConverter.ToUInt32(fc, 0) / 1000.0).ToString();
                jsonWriter.WritePropertyName("1101-" + (HistoryIndexPtr).ToString() + ":");
                jsonWriter.WriteValue(str_Value);
            }
          
            // Two 8-byte money fields, at 188 and 196, sit at fixed offsets whatever the history
            // count is.
            l_offset = 188;
            fc = new byte[8];
            Array.Copy(file07, l_offset , fc, 0, 8);
            l_offset = l_offset + 8;
            str_Value = PublicFun.moneyConvertR1(fc, 0);
            jsonWriter.WritePropertyName("1271:");
            jsonWriter.WriteValue(str_Value);
            fc = new byte[8];
            Array.Copy(file07, l_offset, fc, 0, 8);
            str_Value = PublicFun.moneyConvertR1(fc, 0);
            jsonWriter.WritePropertyName("1306:");
            jsonWriter.WriteValue(str_Value);



            // Stays "00" unless file08 byte 0 holds something else; this value later decides
            // whether file0C is read at all.
            string strProcessingflag = "00";
            l_offset = 0;
            for (int i = 0; i < 1; i++)
            {
                string ele_Processingflag = file08[l_offset + i].ToString("X2");
                strProcessingflag = ele_Processingflag;

                    // On a two-character hex string these Contains checks match only the exact
                    // values 00, 01 and FE. Any other flag writes nothing from file08 but still
                    // counts as "not 00" for file0C.
                    if (ele_Processingflag.Contains("00") || ele_Processingflag.Contains("01") || ele_Processingflag.Contains("FE"))
                    {
                        string Processingflagname = "";
                        if (ele_Processingflag.Contains("00"))
                        {
                            Processingflagname = "Unprocess it";
                        }
                        if (ele_Processingflag.Contains("01"))
                        {
                            Processingflagname = "Processed";
                        }
                        if (ele_Processingflag.Contains("FE"))
                        {
                            Processingflagname = "Part Processed";
                        }

                        jsonWriter.WritePropertyName("Tokens Processing flag:");
                        jsonWriter.WriteValue(Processingflagname);
                        if (!ele_Processingflag.Contains("00"))
                        {
                            // The 120 bytes from offset 4 hold 10 per-token flags, then 10 error
                            // codes, then ten 10-byte tokens; token ii starts at 20 + ii*10.
                            fc = new byte[120];
                            Array.Copy(file08, l_offset + 4 + i * 120, fc, 0, 120);

                            for (int ii = 0; ii < 10; ii++)
                            {
                                string ele_Processing = fc[ii].ToString("X2");
                                // A flag of FF ends the list, so no token after the first FF is
                                // written.
                                if (ele_Processing.Contains("FF"))
                                {
                                    break;
                                }
                                jsonWriter.WritePropertyName("Token " + (ii + 1) + " processing flag:");
                                jsonWriter.WriteValue(ele_Processing);
                                string ele_Processingerr = fc[ii + 10].ToString("X2");
                                jsonWriter.WritePropertyName("Token " + (ii + 1) + " processing error code:");
                                jsonWriter.WriteValue(ele_Processingerr);

                                byte[] fc2 = new byte[10];
                                Array.Copy(fc, 20 + ii * 10, fc2, 0, 10);
                                string ele_str_a = PublicFun.hex_a(fc2, 10, 0);
                                jsonWriter.WritePropertyName("Token " + (ii + 1) + " is:");
                                jsonWriter.WriteValue(ele_str_a);
                            }
                        }
                    }
            }


            l_offset = 0;
            // file0C is read only when file08's flag is not 00; otherwise it is never touched and
            // may be of any length.
            if (strProcessingflag != "00")
            {
                for (int i = 0; i < 1; i++)
                {
                    {
                        
                        // Offsets 0 and 8 hold a money value for 1309 and a quantity for 1317.
                        // Both are written at the top level, outside "000C:".
                        fc = new byte[8];
                        Array.Copy(file0C, l_offset, fc, 0, 8);
                        l_offset = l_offset + 8;
                        str_Value = PublicFun.moneyConvertR1(fc, 0);
                        jsonWriter.WritePropertyName("1309:");
                        jsonWriter.WriteValue(str_Value);
                        fc = new byte[8];
                        Array.Copy(file0C, l_offset, fc, 0, 8);
                        l_offset = l_offset + 8;
                        str_Value = PublicFun.qtyConvertR(fc, 0);
                        jsonWriter.WritePropertyName("1317:");
                        jsonWriter.WriteValue(str_Value);
                    }


                }
                //表回写的费率参数与 0007 的同名，放在 "000C:" 之下
                jsonWriter.WritePropertyName("000C:");
                jsonWriter.WriteStartObject();
                // Same layout as file07, shifted by 12 bytes: count at 65, time at 66, records
                // from 72, money at 200 and 208. The history is capped the same way, with base 72.
                str_Value = file0C[65].ToString("D2");
                HistoryIndexPtr = FitHistoryCount(int.Parse(str_Value), 72, file0C.Length);
                jsonWriter.WritePropertyName("1087:");
                jsonWriter.WriteValue(str_Value);
                fc = new byte[6];
                Array.Copy(file0C, 66, fc, 0, 6);
                str_Value = PublicFun.bcd5_dt(fc, 6, 0);
                jsonWriter.WritePropertyName("1088:");
                jsonWriter.WriteValue(str_Value);
                l_offset = 72;
                for (int i = 0; i < HistoryIndexPtr - 1; i++)
                {
                    fc = new byte[4];
                    Array.Copy(file0C, l_offset + i * 8, fc, 0, 4);
                    str_Value = (BitConverter.ToUInt32(fc, 0) / 1000.0).ToString();
                    jsonWriter.WritePropertyName("1101-" + (i + 1).ToString() + ":");
                    jsonWriter.WriteValue(str_Value);
                    fc = new byte[4];
                    Array.Copy(file0C, l_offset + i * 8 + 4, fc, 0, 4);
                    str_Value = (BitConverter.ToUInt32(fc, 0) / 10.0).ToString();
                    jsonWriter.WritePropertyName("1102-" + (i + 1).ToString() + ":");
                    jsonWriter.WriteValue(str_Value);
                }
                if (HistoryIndexPtr > 0)
                {
                    l_offset = 72 + (HistoryIndexPtr - 1) * 8;
                    fc = new byte[4];
                    Array.Copy(file0C, l_offset, fc, 0, 4);
                    str_Value = (BitConverter.ToUInt32(fc, 0) / 1000.0).ToString();
                    jsonWriter.WritePropertyName("1101-" + (HistoryIndexPtr).ToString() + ":");
                    jsonWriter.WriteValue(str_Value);
                }

                l_offset = 200;
                fc = new byte[8];
                Array.Copy(file0C, l_offset, fc, 0, 8);
                l_offset = l_offset + 8;
                str_Value = PublicFun.moneyConvertR1(fc, 0);
                jsonWriter.WritePropertyName("1271:");
                jsonWriter.WriteValue(str_Value);
                fc = new byte[8];
                Array.Copy(file0C, l_offset, fc, 0, 8);
                str_Value = PublicFun.moneyConvertR1(fc, 0);
                jsonWriter.WritePropertyName("1306:");
                jsonWriter.WriteValue(str_Value);
                jsonWriter.WriteEndObject();
            }

            // Closes the root object; Flush pushes the buffered text into sw before it is read
            // out.
            jsonWriter.WriteEndObject();

            jsonWriter.Flush();

            string str = sw.GetStringBuilder().ToString();

            json_STSCPUinfo = str;

            return retr;
        }

        /// <summary>
        /// Caps count so that the last record's 4-byte read, at baseOffset + (n-1)*8, stays inside
        /// the file. Example: fileLength 188 and baseOffset 60 give room 124 and max 124/8 + 1 =
        /// 16, so record 16 starts at 180 and ends at 184. A negative room gives 0, and a room of
        /// 0-7 gives 1.
        /// </summary>
        private static int FitHistoryCount(int count, int baseOffset, int fileLength)
        {
            int room = fileLength - baseOffset - 4;
            int max = room < 0 ? 0 : room / 8 + 1;
            return Math.Min(count, max);
        }
    }
}
