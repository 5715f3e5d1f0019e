/*
 * Erases, writes and reads the smart cards used with meters through a card reader. It turns JSON
 * requests into card file bytes, and card files back into '@'-joined JSON text. Each public method
 * opens the shared reader with PublicFun.initD8, selects 3F03 and then 3F01, and works on numbered
 * files through sendCmdD8, writeMac or writeDack with keys from getDiversifyKey. The reader is
 * closed again on the way out. writeCard builds type FA files by hand from what readSTScardfile
 * returns, and packs every other type through a CardStructs node table and Files_processing.
 * readCard reads the same files back and hands them to CardStructs decoders. Results are errcode
 * values, with 0 for success.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Globalization;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace WebSocketServerforCPU
{
    /// <summary>
    /// Holds only static members. All of them use the one reader that PublicFun opens and closes,
    /// and writeCard and readCard both overwrite CardStructs.G_outstr_jsBackbasic, so interleaved
    /// calls share that state.
    /// </summary>
    class RWCFunc
    {
        /// <summary>
        /// Copied from PublicFun.g_bAdapterX once, when this class is first initialized; a later
        /// change to that field is not seen here.
        /// </summary>
        public static bool g_bAdapter = PublicFun.g_bAdapterX;

        /// <summary>
        /// Erases a card by overwriting its files with zero bytes. Returns 0 on success, or the
        /// errcode of the first step that fails. An exception is reduced to errException, with its
        /// message left in PublicFun.g_errMsg. The finally block closes the reader on every path,
        /// including a failed initD8, because the open call sits inside the try.
        /// </summary>
        public static int recycleCard(byte[] inData=null)
        {
            try
            {
                // Every method here opens the reader with the same settings, USB, 'A' and 115200,
                // before its first card command.
                int nRet = PublicFun.initD8("usb", 'A', 115200);
                if (nRet != 0) return errcode.errInitCardMachine;

                // One 1024-byte receive buffer serves both directory selects; their responses are
                // not examined, only the return codes.
                byte[] pRecvData = new byte[1024];
                UInt32 pRecvLen = 0;

                // Selects 3F03 and then 3F01. Every method in this class sends this pair before it
                // touches a numbered file such as 0001 or 0007.
                nRet = PublicFun.sendCmdD8(PublicFun.g_selCmd3F03, 7, pRecvData, ref pRecvLen);

                if (nRet != 0) return errcode.errSendCmd;

                nRet = PublicFun.sendCmdD8(PublicFun.g_selCmd3F01, 7, pRecvData, ref pRecvLen);

                if (nRet != 0) return errcode.errSendCmd;

                // One zero-filled buffer serves every erase below. At 16384 bytes it covers the
                // largest length written, the 15300 bytes of the g_b256 branch.
                int clearLen = 16384;
                byte[] clearData = new byte[clearLen];

                byte[] Diversifykey = new byte[16];
                // The key derived from g_damk and g_fsyz goes to writeMac; the second key, from
                // g_dack, goes to writeDack.
                PublicFun.getDiversifyKey(PublicFun.g_damk, PublicFun.g_fsyz, Diversifykey);

                // Zeroes the first 200 bytes of file 0001. Afterwards readCard and writeCard find
                // its first two bytes at 0 and treat the card as blank (errNewCard when reading).
                if (PublicFun.writeMac(Diversifykey, PublicFun.g_selCmd0001, clearData, 200) != 0)
                {
                    return errcode.errWriteMac;
                }

                byte[] Diversifykey1 = new byte[16];
                PublicFun.getDiversifyKey(PublicFun.g_dack, PublicFun.g_fsyz, Diversifykey1);

                // g_b256 chooses between two file sets. Without it, file 0002 and eight more files
                // are cleared at fixed lengths. With it, only file 0002 and one further file are
                // cleared.
                if (!PublicFun.g_b256)
                {
                    // In this branch file 0002 gets writeMac with the g_damk key, while the g_b256
                    // branch clears the same file with writeDack and the g_dack key.
                    if (PublicFun.writeMac(Diversifykey, PublicFun.g_selCmd0002, clearData, 100) != 0)
                    {
                        return errcode.errWriteMac;
                    }
                    // Each writeDack clears the given length from the start of its file. The chain
                    // stops at the first failure, so later files keep their old content.
                    if (PublicFun.writeDack(PublicFun.g_selCmd0007, clearData, 800, Diversifykey1) != 0) return errcode.errWriteDack;
                    if (PublicFun.writeDack(PublicFun.g_selCmd0008, clearData, 512, Diversifykey1) != 0) return errcode.errWriteDack;
                    if (PublicFun.writeDack(PublicFun.g_selCmd0009, clearData, 256, Diversifykey1) != 0) return errcode.errWriteDack;
                    if (PublicFun.writeDack(PublicFun.g_selCmd000B, clearData, 2, Diversifykey1) != 0) return errcode.errWriteDack;
                    if (PublicFun.writeDack(PublicFun.g_selCmd000C, clearData, 2560, Diversifykey1) != 0) return errcode.errWriteDack;
                    if (PublicFun.writeDack(PublicFun.g_selCmd000D, clearData, 2560, Diversifykey1) != 0) return errcode.errWriteDack;
                    if (PublicFun.writeDack(PublicFun.g_selCmd0010, clearData, 2560, Diversifykey1) != 0) return errcode.errWriteDack;
                    if (PublicFun.writeDack(PublicFun.g_selCmd0011, clearData, 4096, Diversifykey1) != 0) return errcode.errWriteDack;
                }
                else
                {
                    if (PublicFun.writeDack(PublicFun.g_selCmd0002, clearData, 5120, Diversifykey1) != 0) return errcode.errWriteDack;

                    // The selector is copied, so its last byte can change without touching the
                    // shared PublicFun.g_selCmd0003.
                    byte[] selCmd = new byte[7];
                    Array.Copy(PublicFun.g_selCmd0003, selCmd, 7);
                    // The loop body runs once, with i = 0, so the selector's last byte becomes 3
                    // and that one file receives 15300 zero bytes.
                    for (int i = 0; i < 1; i++)
                    {
                        selCmd[6] = (byte)(3 + i);
                        if (PublicFun.writeDack(selCmd, clearData, 15300, Diversifykey1) != 0) return errcode.errWriteDack;
                    }
                }
            }
            catch (Exception e)
            {
                // Only the message survives, in the shared PublicFun.g_errMsg, for the caller to
                // read after getting errException.
                PublicFun.g_errMsg = e.Message;
                return errcode.errException;
            }
            finally
            {
                PublicFun.closeD8();
            }

            return 0;
        }

        /// <summary>
        /// Writes one card from a JSON request passed as bytes in inData. Key 1003 picks the path:
        /// a value containing FA is built by hand here, and every other type goes through a
        /// CardStructs node table. On success outData holds a JSON reply and the result is 0.
        /// Otherwise the result is an errcode value, or the raw value 1 when a registered card's
        /// type byte does not match in the table-driven branches. outData can already be set when a
        /// later step fails. Exceptions while the request is parsed are not caught here and reach
        /// the caller.
        /// </summary>
        public static int writeCard(byte[] inData, out byte[] outData)
        {
            outData = null;
            int nRet = 0;
            // Builds a default reply in which each name in CardStructs.User_ReturnParalist maps to
            // "0000". For example, names A and B give {"A":"0000","B":"0000"}. The text is also
            // stored in the shared CardStructs.G_outstr_jsBackbasic.
            CardStructs.G_outstr_jsBackbasic = "";
            StringWriter outputString = new StringWriter();
            JsonWriter outData1 = new JsonTextWriter(outputString);
            outData1.WriteStartObject();
            for (int i = 0; i < CardStructs.User_ReturnParalist.Length; i++)
            {
                outData1.WritePropertyName(CardStructs.User_ReturnParalist[i]);
                outData1.WriteValue("0000");
            }
            outData1.WriteEndObject();
            outData1.Flush();
            CardStructs.G_outstr_jsBackbasic = outputString.GetStringBuilder().ToString();
            // Parsed back into a JObject, so the table-driven branch can overwrite single entries
            // before serialising it again.
            JObject jsobjB = (JObject)JsonConvert.DeserializeObject(CardStructs.G_outstr_jsBackbasic);
            CardStructs.Nodedetail[] cardNodes = null;
            // PublicFun.byte_a turns the request bytes into text. The cast to JObject throws
            // unless that text is a JSON object.
            string tmP0 = PublicFun.byte_a(inData);
            JObject js = (JObject)JsonConvert.DeserializeObject(tmP0);
            string cardType = js["1003"].Value<string>();
            // The test is Contains, not equality, so any type text that includes FA takes this
            // path.
            if (cardType.Contains("FA"))
            {
                byte[] stffile0001 = null;
                byte[] stffile0007 = null;
                byte[] stffile0008 = null;
                byte[] stffile000C = null;
                bool bNeedRead = true;

                // readSTScardfile opens the reader, reads 0001, 0007, 0008 and 000C into memory,
                // and closes it again. All the work below edits those memory copies, and the write
                // session further down reopens the reader.
                nRet = readSTScardfile(out stffile0001, out stffile0007, out stffile0008, out stffile000C);
                if (nRet != 0)
                {
                    return nRet;
                }

                // Zero in the first two bytes of file 0001 marks a blank card. That case builds
                // file 0001 from scratch and writes it later. For a registered card, the type and
                // ID are checked instead, and only files 0007 and 0008 are written.
                if (stffile0001[0] == 0 && stffile0001[1] == 0)
                {
                    bNeedRead = true;
                    int j = -1;
                    // Builds file 0001 with "2001" first, 250 (0xFA) at index 3 and the 1004 value
                    // as 6 bytes further on. The registered-card branch below reads the type from
                    // index 3 and the ID from index 3 + 1 + 48 + 100 + 3 = 155, so this j
                    // arithmetic must stay in step with those offsets.
                    PublicFun.s_hexR(stffile0001, ref j, "2001", 2);
                    j++;
                    stffile0001[++j] = 250;
                    j = j + 151;
                    string strfmid = js["1004"].Value<string>();
                    PublicFun.s_hex(stffile0001, ref j, strfmid, 6);
                    j = -1;
                    // File 0007 starts with 1 and then key 1027 through ushort_byteR. UInt16.Parse
                    // throws for text outside 0 to 65535, before the reader is opened.
                    stffile0007[++j] = 1;
                    string purchaserecord_sys = js["1027"].Value<string>();
                    PublicFun.ushort_byteR(stffile0007, ref j, UInt16.Parse(js["1027"].Value<string>()));
                    string meterType = js["1016"].Value<string>();
                    string tempmeterno = js["1005"].Value<string>();
                    // Substring needs at least 9 characters in key 1005 and throws
                    // ArgumentOutOfRangeException otherwise. The value written to the card is the
                    // left-padded form below, as 7 bytes; text longer than 14 characters is not
                    // shortened.
                    string meterno = tempmeterno.Substring(tempmeterno.Length - 1 - 8, 8);
                    tempmeterno = tempmeterno.PadLeft(14, '0');
                    // The reply fixes 1001 and 1003 and echoes the request's 1004 and 1027 values,
                    // joined into JSON text by concatenation.
                    string str0 = "{ \"1001\": \"2001\", \"1003\": \"FA\", \"1004\": \"" + strfmid +  "\",\"1027\": \"" + purchaserecord_sys + "\" }";
                    outData = System.Text.Encoding.Default.GetBytes(str0);
                    // Only MW meter types get the meter block: byte 3 set to 1, five zero bytes,
                    // then the 7-byte meter number. This is where the registered-card branch later
                    // reads byte 3 and the 7 bytes from index 9.
                    if (meterType.Contains("MW"))
                    {
                        stffile0007[++j] = 1;
                        for (int i = 0; i < 5; i++)
                        {
                            stffile0007[++j] = 0x0;
                        }
                        PublicFun.s_hex(stffile0007, ref j, tempmeterno, 7);
                    }
                    // Feature bits. Each complete key group that is present sets one character of
                    // this eight-character binary string: positions 7, 6 and 5 for the price
                    // group, 1271 and 1306. Convert.ToByte(tmP2, 2) reads the string with its
                    // rightmost character as bit 0, so "00000011" becomes 3 and "00000100" becomes
                    // 4.
                    string tmP2 = "00000000";
                    if (js.ContainsKey("1087") && js.ContainsKey("1088") && js.ContainsKey("1101") && js.ContainsKey("1102"))
                    {
                        tmP2 = PublicFun.ReplaceCharAtPosition(tmP2, 7, '1');
                    }
                    if (js.ContainsKey("1271"))
                    {
                        tmP2 = PublicFun.ReplaceCharAtPosition(tmP2, 6, '1');
                    }
                    if (js.ContainsKey("1306"))
                    {
                        tmP2 = PublicFun.ReplaceCharAtPosition(tmP2, 5, '1');
                    }

                    // Skips 35 positions before the feature byte. These relative steps fix where
                    // each field sits in file 0007, which CardStructs.Decode_STSCPUCard_info reads
                    // back in readCard.
                    j += 35;
                    stffile0007[++j] = Convert.ToByte(tmP2, 2);

                    //费率切换
                    int m_rateA = -3;
                    // The byte cast of -3 stores 253 (0xFD).
                    stffile0007[++j] = (byte)m_rateA;
                   

                    string m_time = "";
                    if (js.ContainsKey("1087"))
                    {
                        m_time = js["1087"].Value<string>();
                    }
                    // j advances even when 1087 is absent, so the slot keeps the byte read from
                    // the card. int.Parse throws on non-numeric text, and the byte cast keeps only
                    // the low 8 bits, so 300 would store 44.
                    j++;
                    if (!string.IsNullOrEmpty(m_time))
                    {
                        int m_timehours = int.Parse(m_time);
                        stffile0007[j] = (byte)m_timehours;
                    }
                    
                    //后付费时间处理
                    string m_timeB = "2000-01-01 00:00:00";
                    // Without key 1088, the fixed default text above is written.
                    if (js.ContainsKey("1088"))
                    {
                        m_timeB = js["1088"].Value<string>();
                    }

                    string dateFormat = "yyyy-MM-dd HH:mm:ss";

                    // 使用TryParseExact尝试解析
                    System.DateTime parsedDateTimeTmp;
                    // The exact pattern is tried first. Other text that DateTime.Parse accepts
                    // under the invariant culture is rewritten into that pattern. Text that
                    // neither call accepts throws FormatException, which nothing in this method
                    // catches.
                    bool isValid = System.DateTime.TryParseExact(m_timeB, dateFormat, CultureInfo.InvariantCulture, DateTimeStyles.None, out parsedDateTimeTmp);

                    if (!isValid)
                    {
                        parsedDateTimeTmp = System.DateTime.Parse(m_timeB, CultureInfo.InvariantCulture);
                        m_timeB =  parsedDateTimeTmp.ToString(dateFormat);
                    }

                    PublicFun.date_bcd1(stffile0007, ref j, m_timeB, 6);

                    string[] price_tmp = null;
                    if (js.ContainsKey("1101"))
                    {
                        price_tmp = js["1101"].Value<string>().Split(',');
                    }
                    string[] price_done = null;
                    if (js.ContainsKey("1102"))
                    {
                        price_done = js["1102"].Value<string>().Split(',');
                    }
                    // Prices are written only when both lists exist and 1101 has exactly one more
                    // entry than 1102. Each 1101 value times 1000 is followed by the matching 1102
                    // value times 10, and the last 1101 value closes the run. For example, 1101 =
                    // "1.2,1.5" and 1102 = "100" write 1200, 1000 and 1500. Any other count
                    // pairing writes nothing, and double.Parse follows the current culture.
                    if (price_tmp != null && price_done != null)
                    {
                        if (price_tmp.Length - price_done.Length == 1)
                        {
                            for (int kj = 0; kj < price_done.Length; kj++)
                            {
                                PublicFun.uint_byte(stffile0007, ref j, (uint)Math.Round(double.Parse(price_tmp[kj]) * 1000));
                                PublicFun.uint_byte(stffile0007, ref j, (uint)Math.Round(double.Parse(price_done[kj]) * 10));
                            }
                            PublicFun.uint_byte(stffile0007, ref j, (uint)Math.Round(double.Parse(price_tmp[price_tmp.Length - 1]) * 1000));
                        }
                    }
                    //偏移
                    j = 154 + 33;
                    if (js.ContainsKey("1271"))
                    {
                        PublicFun.moneyConvert(stffile0007, ref j, double.Parse(js["1271"].Value<string>()));
                    }
                    else
                    {
                        j += 8;
                    }


                    if (js.ContainsKey("1306"))
                    {
                        PublicFun.moneyConvert(stffile0007, ref j, double.Parse(js["1306"].Value<string>()));
                    }
                    else
                    {
                        j += 8;
                    }
                    //透支金额判断
                    string overmoney = "0";
                    if (js.ContainsKey("1103"))
                    {
                        overmoney = js["1103"].Value<string>();
                    }

                    // Key 1006 is a comma list. Spaces are removed and empty items dropped, so "A,
                    // B,,C" gives the three entries A, B and C. More than 10 entries returns
                    // err_token_toomuch before anything is written.
                    string discount = js["1006"].Value<string>();
                    discount = discount.Replace(" ", ""); //去除字符串内的空格
                    string[] discount_done = discount.Split(',');
                    string[] discount_tmp = discount_done.Where(s => !string.IsNullOrEmpty(s)).ToArray();

                    int r_length = discount_tmp.Length;

                    if (r_length > 10)//寄存器共16位，前6位ID，后10位数量
                    {
                        nRet = errcode.err_token_toomuch;
                        return nRet;
                    }

                    j = -1;
                    // Blank MW layout of file 0008: byte 0 = 0, bytes 1 to 3 = 0xFF, then 20 flag
                    // bytes with 0x7F for each supplied entry and 0xFF for the rest, then each
                    // entry through s_hex as 10 bytes. With 3 entries the flags are three 0x7F
                    // followed by seventeen 0xFF. Non-MW types leave 0008 as read.
                    if (meterType.Contains("MW"))
                    {
                        stffile0008[++j] = 0;
                        stffile0008[++j] = 0xff;
                        stffile0008[++j] = 0xff;
                        stffile0008[++j] = 0xff;
                        for (int i = 0; i < 20; i++)
                        {
                            if (i < r_length)
                            {
                                stffile0008[++j] = 0x7f;
                            }
                            else
                                stffile0008[++j] = 0xff;
                        }
                        for (int i = 0; i < r_length; i++)
                        {
                            PublicFun.s_hex(stffile0008, ref j, discount_tmp[i], 10);
                        }
                    }
                }
                else//read
                {
                    // Registered card: file 0001 is not rewritten. Its fields are parsed here to
                    // check type and ID against the request.
                    bNeedRead = false;

                    // Reads two bytes at index 0 through hex_aR, the type at index 3 and six bytes
                    // at index 155. These are the offsets the blank-card branch uses when it
                    // builds the file.
                    int j = 0;
                    byte[] stffile0001tmp = new byte[2];
                    Array.Copy(stffile0001, j, stffile0001tmp, 0, 2);
                    j = j + 2 + 1;
                    string transactionSeqNo = PublicFun.hex_aR(stffile0001tmp, 2, 0);
                    stffile0001tmp = new byte[1];
                    Array.Copy(stffile0001, j, stffile0001tmp, 0, 1);
                    string stype = stffile0001tmp[0].ToString("X2");
                    j = j + 1 + 48 + 100 + 3;
                    stffile0001tmp = new byte[6];
                    Array.Copy(stffile0001, j, stffile0001tmp, 0, 6);
                    string strfmid = PublicFun.hex_a(stffile0001tmp, 6, 0);

                    string strfmidTmp = js["1004"].Value<string>();//MW-X系列ID
                    // stype is the two-digit hex text of one byte, so it contains FA only when
                    // that byte is 0xFA.
                    if (!stype.Contains("FA"))
                    {
                        nRet = errcode.err_STSCPU_Cardtype_wrong;
                        return nRet;
                    }
                    // The card ID passes when it equals key 1004, or when it merely contains the
                    // 1004 text. A 1004 value matching any part of the card ID is therefore
                    // accepted, and an empty one always matches.
                    if (!string.Equals(strfmid, strfmidTmp))
                    {

                        if (!strfmid.Contains(strfmidTmp))
                        {
                            nRet = errcode.err_STSCPU_CustomerNO_wrong;//CID不相同
                            return nRet;
                        }
                    }

                    // Rebuilds bytes 0 to 2 of 0007 from the request, as in the blank-card branch.
                    // The rest of the file stays as read from the card, including byte 3 and the
                    // meter number from index 9, until the checks below change it.
                    j = -1;
                    stffile0007[++j] = 1;
                    PublicFun.ushort_byteR(stffile0007, ref j, UInt16.Parse(js["1027"].Value<string>()));
                    string meterType = js["1016"].Value<string>();

                    string tempmeterno = js["1005"].Value<string>();
                    string meterno = tempmeterno.Substring(tempmeterno.Length - 1 - 8, 8);
                    tempmeterno = tempmeterno.PadLeft(14, '0');

                    string discount = js["1006"].Value<string>();
                    discount = discount.Replace(" ", ""); //去除字符串内的空格
                    {
                        // Same reply shape as the blank-card branch, using the request's 1004
                        // value.
                        string str0 = "{ \"1001\": \"2001\", \"1003\": \"FA\", \"1004\": \"" + strfmidTmp + "\",\"1027\": \"" + js["1027"].Value<string>() + "\" }";
                        outData = System.Text.Encoding.Default.GetBytes(str0);
                        string[] discount_done = discount.Split(',');
                        string[] discount_tmp = discount_done.Where(s => !string.IsNullOrEmpty(s)).ToArray();

                        int r_length = discount_tmp.Length;

                        if (r_length > 10)//寄存器共16位，前6位ID，后10位数量
                        {
                            nRet = errcode.err_token_toomuch;
                            return nRet;
                        }

                        // Captured before byte 3 is overwritten below. The different-meter branch
                        // needs the value as it was on the card.
                        int cidChangeByte = stffile0007[0 + 3];
                        byte[] tmpdata_fa = new byte[7];
                        // The 7 bytes from index 9 hold the card's meter number. They are read as
                        // hex text to compare with the padded 1005 value.
                        Array.Copy(stffile0007, 0 + 2 + 7, tmpdata_fa, 0, 7);
                        string tempidstr = PublicFun.hex_a(tmpdata_fa, 7, 0);//MW-X系列表

                        // Two-digit hex text of byte 0 of file 0008. It contains "00" only when
                        // that byte is 0.
                        string tmpidstr = stffile0008[0].ToString("X2");

                        //以下验证写卡CID对比写入后CID是否发生变化，
                        if (tmpidstr.Contains("00"))
                        {
                            stffile0007[0 + 3] = 1;
                        }
                        else
                        {
                            stffile0007[0 + 3] = 0;
                        }
                        //以下验证表号是否相同决定写优惠券调价
                        j = -1;

                        // Non-MW meter types skip every check below, and the files keep the edits
                        // made so far.
                        if (meterType.Contains("MW"))
                        {
                            // Same meter: the card's 14 hex digits must appear in the padded
                            // request number, which for a 14-character request means they are
                            // equal.
                            if (tempmeterno.Contains(tempidstr))//meter is sample
                            {
                                // A file 0008 whose byte 0 is 0 already holds entries, so the new
                                // ones are appended. Any other value rebuilds the file in the else
                                // branch.
                                if (tmpidstr.Contains("00"))
                                {
                                    // j ends at 3, and the 120 bytes from index 4 are copied. Only
                                    // the first 10 of them, the start of the flag area, are
                                    // examined.
                                    j = 0;
                                    j += 3;
                                    byte[] discountflags = new byte[120];
                                    Array.Copy(stffile0008, ++j, discountflags, 0, 120);
                                    j--;
                                    // The first flag that is not 0x7F is free slot i, and r_length
                                    // + i above 10 is rejected. Otherwise 20 - i flags are
                                    // rewritten from index 4 + i, and the new entries follow the i
                                    // existing 10-byte entries. Example: i = 2 and r_length = 3
                                    // give 0x7F at indexes 6 to 8, 0xFF at 9 to 23, and the three
                                    // entries after the two kept ones. If all ten flags are 0x7F,
                                    // nothing is appended and no error is returned.
                                    for (int i = 0; i < 10; i++)
                                    {
                                        string flagstr = discountflags[i].ToString("X2");
                                        if (flagstr != "7F")
                                        {
                                            if (r_length + i > 10)
                                            {
                                                nRet = errcode.err_token_toomuch;
                                                return nRet;
                                            }
                                            j += i;
                                            for (int k = 0; k < 20 - i; k++)
                                            {
                                                if (k < r_length)
                                                {
                                                    stffile0008[++j] = 0x7f;
                                                }
                                                else
                                                    stffile0008[++j] = 0xff;
                                            }
                                            j += i * 10;
                                            for (int k = 0; k < r_length; k++)
                                            {
                                                PublicFun.s_hex(stffile0008, ref j, discount_tmp[k], 10);
                                            }
                                            stffile0007[0 + 3] = 1;//CID change byte
                                            break;
                                        }
                                    }
                                }
                                else
                                {
                                    // Byte 0 of 0008 was not zero, so the file is rebuilt with the
                                    // blank MW layout and byte 3 of 0007 is set.
                                    j = -1;
                                    stffile0008[++j] = 0;
                                    j += 3;
                                    for (int i = 0; i < 20; i++)
                                    {
                                        if (i < r_length)
                                        {
                                            stffile0008[++j] = 0x7f;
                                        }
                                        else
                                            stffile0008[++j] = 0xff;
                                    }
                                    for (int i = 0; i < r_length; i++)
                                    {
                                        PublicFun.s_hex(stffile0008, ref j, discount_tmp[i], 10);
                                    }
                                    stffile0007[0 + 3] = 1;//CID change byte
                                }
                            }
                            else//meter is person
                            {
                                // Different meter: the card may move to the new meter only when
                                // byte 3 of 0007 was 0 on the card. In that case the padded meter
                                // number is written at the usual index, because n counts 1 + 7
                                // like the blank-card branch, and 0008 is rebuilt. Otherwise
                                // err_Card_full is returned before the reader is opened.
                                if (cidChangeByte == 0)
                                {
                                    int n = 1;
                                    stffile0007[0 + 3] = 1;
                                    n += 7;
                                    PublicFun.s_hex(stffile0007, ref n, tempmeterno, 7);
                                    j = -1;
                                    stffile0008[++j] = 0;
                                    j += 3;
                                    for (int i = 0; i < 20; i++)
                                    {
                                        if (i < r_length)
                                        {
                                            stffile0008[++j] = 0x7f;
                                        }
                                        else
                                            stffile0008[++j] = 0xff;
                                    }
                                    for (int i = 0; i < r_length; i++)
                                    {
                                        PublicFun.s_hex(stffile0008, ref j, discount_tmp[i], 10);
                                    }
                                }
                                else
                                {
                                    nRet = errcode.err_Card_full;
                                    return nRet;
                                }
                            }
                        }
                    }
                }


                // Second reader session. Everything above changed only the memory copies of the
                // files.
                if (PublicFun.initD8("usb", 'A', 115200) != 0)
                {
                    nRet = errcode.errInitCardMachine;
                    return nRet;
                }


                try
                {
                    byte[] pRecvData = new byte[256];
                    UInt32 pRecvLen = 0;

                    nRet = PublicFun.sendCmdD8(PublicFun.g_selCmd3F03, 7, pRecvData, ref pRecvLen);

                    if (nRet != 0)
                    {
                        nRet = errcode.errSendCmd;
                        return nRet;
                    }

                    nRet = PublicFun.sendCmdD8(PublicFun.g_selCmd3F01, 7, pRecvData, ref pRecvLen);

                    if (nRet != 0)
                    {
                        nRet = errcode.errSendCmd;
                        return nRet;
                    }
                    // Only a blank card gets file 0001 written. A registered card keeps the 0001
                    // whose type and ID were checked above.
                    if (bNeedRead)
                    {
                        byte[] Diversifykey = new byte[16];

                        PublicFun.getDiversifyKey(PublicFun.g_damk, PublicFun.g_fsyz, Diversifykey);

                        byte[] tmpdata = new byte[1024];

                        nRet = PublicFun.sendCmdD8(PublicFun.g_selCmd0001, 7, tmpdata, ref pRecvLen);

                        if (nRet != 0)
                        {
                            nRet = errcode.errSendCmd;
                            return nRet;
                        }

                        nRet = PublicFun.writeMac(Diversifykey, PublicFun.g_selCmd0001, stffile0001, 200);
                        if (nRet != 0)
                        {
                            nRet = errcode.errWriteMac;
                            return nRet;
                        }
                    }

                    byte[] Diversifykey1 = new byte[16];
                    PublicFun.getDiversifyKey(PublicFun.g_dack, PublicFun.g_fsyz, Diversifykey1);

                    // 105 + 151 = 256, the whole of stffile0007. File 0008 is written as all 512
                    // bytes, matching the two 256-byte reads in readSTScardfile.
                    nRet = PublicFun.writeDack(PublicFun.g_selCmd0007, stffile0007, 105+151, Diversifykey1);
                    if (nRet != 0)
                    {
                        nRet = errcode.errWriteDack;
                        return nRet;
                    }

                    nRet = PublicFun.writeDack(PublicFun.g_selCmd0008, stffile0008, 512, Diversifykey1);
                    if (nRet != 0)
                    {
                        nRet = errcode.errWriteDack;
                        return nRet;
                    }
                }
                catch
                {
                    // Any exception in the session becomes errException. Unlike recycleCard, no
                    // message is kept.
                    nRet = errcode.errException;
                    return nRet;
                }
                finally
                {
                    PublicFun.closeD8();
                }
                nRet = 0;

            }

            else//高级卡写卡
            {
                // Table-driven branch. The reply is the default JSON with 1003, 1016 and 1027
                // copied from the request. Key S001 gives the write mode, and its value "7"
                // changes the checks for type 08 below.
                jsobjB["1003"] = js["1003"].Value<string>();
                jsobjB["1016"] = js["1016"].Value<string>();
                jsobjB["1027"] = js["1027"].Value<string>();
                CardStructs.G_outstr_jsBackbasic = jsobjB.ToString();
                outData = System.Text.Encoding.Default.GetBytes(CardStructs.G_outstr_jsBackbasic);
                string writeMode = js["S001"].Value<string>();
                // Each supported type copies its CardStructs node table into a new array, which
                // the request then fills. Type 08 also puts the request's 1046 and 1047 into reply
                // keys 1300 and 1311, along with 1017, 1028 and 1004.
                if (cardType == "08")
                {
                    cardNodes = new CardStructs.Nodedetail[CardStructs.Card08_User_Ps_Area.Count()];
                    Array.Copy(CardStructs.Card08_User_Ps_Area, cardNodes, CardStructs.Card08_User_Ps_Area.Count());

                    jsobjB["1300"] = js["1046"].Value<string>();
                    jsobjB["1311"] = js["1047"].Value<string>();

                    jsobjB["1017"] = js["1017"].Value<string>();
                    jsobjB["1028"] = js["1028"].Value<string>();
                    jsobjB["1004"] = js["1004"].Value<string>();

                    CardStructs.G_outstr_jsBackbasic = jsobjB.ToString();
                    outData = System.Text.Encoding.Default.GetBytes(CardStructs.G_outstr_jsBackbasic);

                }
                else if (cardType == "00")
                {
                    cardNodes = new CardStructs.Nodedetail[CardStructs.Card00_Superclear_Ps_Area.Count()];
                    Array.Copy(CardStructs.Card00_Superclear_Ps_Area, cardNodes, CardStructs.Card00_Superclear_Ps_Area.Count());
                }
                else if (cardType == "02")
                {
                    cardNodes = new CardStructs.Nodedetail[CardStructs.Card02_OutFactory_Ps_Area.Count()];
                    Array.Copy(CardStructs.Card02_OutFactory_Ps_Area, cardNodes, CardStructs.Card02_OutFactory_Ps_Area.Count());
                }
                else if (cardType == "05")
                {
                    cardNodes = new CardStructs.Nodedetail[CardStructs.Card05_Clock_Ps_Area.Count()];
                    Array.Copy(CardStructs.Card05_Clock_Ps_Area, cardNodes, CardStructs.Card05_Clock_Ps_Area.Count());
                }
                else if (cardType == "F9")
                {
                    cardNodes = new CardStructs.Nodedetail[CardStructs.CardF9_Magneticinterference_Ps_Area.Count()];
                    Array.Copy(CardStructs.CardF9_Magneticinterference_Ps_Area, cardNodes, CardStructs.CardF9_Magneticinterference_Ps_Area.Count());
                }
                else if (cardType == "0A")
                {
                    cardNodes = new CardStructs.Nodedetail[CardStructs.Card0A_ControllCard_Ps_Area.Count()];
                    Array.Copy(CardStructs.Card0A_ControllCard_Ps_Area, cardNodes, CardStructs.Card0A_ControllCard_Ps_Area.Count());
                }
                else if (cardType == "0C")
                {
                    cardNodes = new CardStructs.Nodedetail[CardStructs.Card0C_Valve_Ps_Area.Count()];
                    Array.Copy(CardStructs.Card0C_Valve_Ps_Area, cardNodes, CardStructs.Card0C_Valve_Ps_Area.Count());
                }
                else if (cardType == "0E")
                {
                    cardNodes = new CardStructs.Nodedetail[CardStructs.Card0E_Displayseting_Ps_Area.Count()];
                    Array.Copy(CardStructs.Card0E_Displayseting_Ps_Area, cardNodes, CardStructs.Card0E_Displayseting_Ps_Area.Count());
                }
                else if (cardType == "10")
                {
                    cardNodes = new CardStructs.Nodedetail[CardStructs.Card10_Parameterseting_Ps_area.Count()];
                    Array.Copy(CardStructs.Card10_Parameterseting_Ps_area, cardNodes, CardStructs.Card10_Parameterseting_Ps_area.Count());
                }
                else if (cardType == "13")
                {
                    cardNodes = new CardStructs.Nodedetail[CardStructs.Card13_Clrsts_Ps_Area.Count()];
                    Array.Copy(CardStructs.Card13_Clrsts_Ps_Area, cardNodes, CardStructs.Card13_Clrsts_Ps_Area.Count());
                }
                else if (cardType == "14")
                {
                    cardNodes = new CardStructs.Nodedetail[CardStructs.Card14_Sigread_Ps_Area.Count()];
                    Array.Copy(CardStructs.Card14_Sigread_Ps_Area, cardNodes, CardStructs.Card14_Sigread_Ps_Area.Count());
                }
                else if ((cardType == "26") || (cardType == "27") || (cardType == "2B") || (cardType == "2C") || (cardType == "2D"))
                {
                }
                else if (cardType == "2E")
                {
                    cardNodes = new CardStructs.Nodedetail[CardStructs.Card2E_Changemeter_Ps_Area.Count()];
                    Array.Copy(CardStructs.Card2E_Changemeter_Ps_Area, cardNodes, CardStructs.Card2E_Changemeter_Ps_Area.Count());
                }
                else if (cardType == "2F")
                {
                }
                else if (cardType == "42")
                {
                }
                else if (cardType == "44")
                {
                }
                else if (cardType == "48")
                {
                }
                else if (cardType == "49")
                {
                }
                else if (cardType == "FE")
                {
                }
                else if (cardType == "FD")
                {
                    cardNodes = new CardStructs.Nodedetail[CardStructs.CardFD_ECDSA_Ps_Area.Count()];
                    Array.Copy(CardStructs.CardFD_ECDSA_Ps_Area, cardNodes, CardStructs.CardFD_ECDSA_Ps_Area.Count());
                }
                else
                {
                    nRet = errcode.errCardType; //无此类卡
                    return nRet;
                }
                // A listed type that selected no node table ends here.
                if (cardNodes == null)
                {
                    nRet = errcode.errCardType; //无此类卡结构
                    return nRet;
                }

                //将接收的json字符串消息，传导类
                nRet = 0;
                // Each request key is matched against every node's ndNo. A value that is not blank
                // is stored as text in ndValue, and ndValueupflag is set to 1. Keys with no
                // matching node are ignored, and whitespace-only values leave their node
                // unchanged. Each pair is also printed to the console.
                if (js.HasValues)
                {
                    foreach (KeyValuePair<string, JToken> pairP in js)
                    {
                        //解析文件，代码个数值给缓存数据结构
                        string name = pairP.Key;
                        string valuetmp = (pairP.Value).ToString();
                        Console.WriteLine("{0}:{1}", name, valuetmp);
                        if (valuetmp.Trim().Length > 0)
                        {
                            for (int ya = 0; ya < cardNodes.Length; ya++)

                            {

                                if (cardNodes[ya].ndNo == name)
                                {
                                    cardNodes[ya].ndValue = valuetmp;
                                    cardNodes[ya].ndValueupflag = 1;    //为修改，表头修改约定

                                }

                            }
                        }



                    }
                }
                else
                {
                    nRet = errcode.err_input_data;
                    return nRet;
                }


                // The reader is opened before Files_processing packs the nodes into m_sendDatb. A
                // nonzero result from Files_processing is reported as err_input_data.
                nRet = PublicFun.initD8("usb", 'A', 115200);


                if (nRet != 0)
                {
                    nRet = errcode.errInitCardMachine;
                    return nRet;
                }

                byte[] m_sendDatb;
                string str_Meterno;
                int processRet = CardStructs.Files_processing(cardNodes, out m_sendDatb, out str_Meterno);
                if (processRet != 0)
                {
                    nRet = errcode.err_input_data;
                    return nRet;
                }

                // The first 200 packed bytes always feed file 0001, of which 183 are written.
                // m_SendData1 holds each type's block for file 0007 and is large enough for the
                // biggest block copied into it, 700 bytes for type 10.
                byte[] m_SendData = new byte[200];
                byte[] m_SendData1 = new byte[800];

                System.Buffer.BlockCopy(m_sendDatb, 0, m_SendData, 0, 200);

                // Type 08 splits the packed data into bytes 200 to 299 for file 0002 and bytes 300
                // to 973 (674 bytes) for file 0007, then zeroes 2560 bytes of 000C. readCard reads
                // 0007 back as 256 + 256 + 162 = 674 bytes.
                if (cardType == "08")
                {
                    byte[] m_SendData0 = new byte[100];

                    System.Buffer.BlockCopy(m_sendDatb, 200, m_SendData0, 0, 100);
                    System.Buffer.BlockCopy(m_sendDatb, 300, m_SendData1, 0, 674);
                    try
                    {
                        byte[] pRecvData = new byte[256];

                        UInt32 pRecvLen = 0;

                        nRet = PublicFun.sendCmdD8(PublicFun.g_selCmd3F03, 7, pRecvData, ref pRecvLen);

                        if (nRet != 0)
                        {
                            nRet = errcode.errSendCmd;
                            return nRet;
                        }
                        nRet = PublicFun.sendCmdD8(PublicFun.g_selCmd3F01, 7, pRecvData, ref pRecvLen);

                        if (nRet != 0)
                        {
                            nRet = errcode.errSendCmd;
                            return nRet;
                        }

                        byte[] Diversifykey = new byte[16];

                        PublicFun.getDiversifyKey(PublicFun.g_damk, PublicFun.g_fsyz, Diversifykey);

                        byte[] tmpdata = new byte[1024];

                        nRet = PublicFun.sendCmdD8(PublicFun.g_selCmd0001, 7, tmpdata, ref pRecvLen);

                        if (nRet != 0)
                        {
                            nRet = errcode.errSendCmd;
                            return nRet;
                        }
                        nRet = PublicFun.sendCmdD8(PublicFun.g_readCmd, 5, tmpdata, ref pRecvLen);

                        if (nRet != 0)
                        {
                            nRet = errcode.errSendCmd;
                            return nRet;
                        }

                        bool bNeedRead = true;

                        // Convert.ToByte(cardType, 16) turns "08" into 8 for comparison with byte
                        // 3 of the card's file 0001. UInt32.Parse throws on a non-numeric meter
                        // number, and the catch turns that into errException.
                        byte cardTypeByte = Convert.ToByte(cardType, 16);
                        UInt32 meterNo = UInt32.Parse(str_Meterno);

                        // A registered card is checked only when g_nSA is 0. The checks are the
                        // type byte at index 3, the meter number as a 32-bit value at index 53 in
                        // host byte order, and the user number from 6 bytes at index 155. When
                        // g_nSA is not 0, bNeedRead stays true, as for a blank card.
                        if (((tmpdata[0] != 0x00) || (tmpdata[1] != 0x00)) && PublicFun.g_nSA == 0) //非初始
                        {
                            if (tmpdata[3] != cardTypeByte)
                            {
                                nRet = errcode.errCardType;  //无此类卡
                                return nRet;
                            }

                            UInt32 cardMeterNo = BitConverter.ToUInt32(tmpdata, 53);
                            if (meterNo != cardMeterNo)
                            {
                                nRet = errcode.errMeterNoMismatch;
                                return nRet;
                            }

                            string userNo = js["1028"].Value<string>();
                            string cardUserNo = PublicFun.hex_a(tmpdata, 6, 155);

                            // Only the last userNo.Length hex digits of the card value are
                            // compared, so card text 000000123456 matches a 1028 value of 123456.
                            // A 1028 value longer than 12 characters makes Substring throw, which
                            // ends in errException.
                            cardUserNo = cardUserNo.Substring(cardUserNo.Length - userNo.Length, userNo.Length);
                            if (cardUserNo != userNo)
                            {
                                nRet = errcode.errCustomNoMismatch;
                                return nRet;
                            }
                            bNeedRead = false;
                        }
                        // For a registered card, file 000C shows whether anything was written
                        // back: zero in its first two bytes means empty. Mode "7" is allowed only
                        // while it is empty, and every other mode only once it holds data.
                        if (!bNeedRead)
                        {
                            nRet = PublicFun.sendCmdD8(PublicFun.g_selCmd000C, 7, tmpdata, ref pRecvLen);

                            if (nRet != 0)
                            {
                                nRet = errcode.errSendCmd;
                                return nRet;
                            }

                            nRet = PublicFun.sendCmdD8(PublicFun.g_readCmd, 5, tmpdata, ref pRecvLen);

                            if (nRet != 0)
                            {
                                nRet = errcode.errSendCmd;
                                return nRet;
                            }

                            if ((tmpdata[0] == 0x00) && (tmpdata[1] == 0x00))
                            {
                                if (writeMode != "7")
                                {
                                    nRet = errcode.errNoInsertMeter;
                                    return nRet;
                                }
                            }
                            else
                            {
                                if (writeMode == "7")
                                {
                                    nRet = errcode.err_Already_insert_meter_Cant_modify;
                                    return nRet;
                                }
                            }
                        }

                        // bz comes from key 1043, where byte.Parse throws above 255, and meterType
                        // from key 1016 read as hex.
                        byte bz = byte.Parse(js["1043"].Value<string>());
                        byte meterType = Convert.ToByte(js["1016"].Value<string>(), 16);

                        // Applies only to meter types other than the four PublicFun.g_mt values.
                        // Because && binds tighter than ||, the write is refused when bz is 0 or 2
                        // on a blank card, or 1 or 3 on a registered one. The refusal needs g_nSA
                        // to be 0 and the mode not to be "7".
                        if (meterType != PublicFun.g_mtA0 && meterType != PublicFun.g_mtB0 && meterType != PublicFun.g_mtB1 && meterType != PublicFun.g_mtD1)
                        {
                            //初始时或者极自己初，需先初始化卡，也可为适配008表作准备
                            if ((((bz == 0) || (bz == 2)) && bNeedRead || (bz == 1 || bz == 3) && !bNeedRead) && (PublicFun.g_nSA == 0) && (writeMode != "7"))
                            {
                                nRet = errcode.errUserCardType;
                                return nRet;
                            }
                        }

                        // Writes 183 bytes of file 0001 and then 100 bytes of file 0002, both with
                        // the g_damk key; the last two writes use the g_dack key.
                        nRet = PublicFun.writeMac(Diversifykey, PublicFun.g_selCmd0001, m_SendData, 183);
                        if (nRet != 0)
                        {
                            nRet = errcode.errWriteMac;
                            return nRet;
                        }

                        nRet = PublicFun.writeMac(Diversifykey, PublicFun.g_selCmd0002, m_SendData0, 100);
                        if (nRet != 0)
                        {
                            nRet = errcode.errWriteMac;
                            return nRet;
                        }

                        byte[] Diversifykey1 = new byte[16];

                        PublicFun.getDiversifyKey(PublicFun.g_dack, PublicFun.g_fsyz, Diversifykey1);

                        nRet = PublicFun.writeDack(PublicFun.g_selCmd0007, m_SendData1, 674, Diversifykey1);

                        if (nRet != 0)
                        {
                            nRet = errcode.errWriteDack;
                            return nRet;
                        }

                        // Writes 2560 zero bytes to file 000C. The next write of this card
                        // therefore finds 000C empty in the check above.
                        byte[] aa = new byte[0x0a00];

                        nRet = PublicFun.writeDack(PublicFun.g_selCmd000C, aa, 0x0A00, Diversifykey1);

                        if (nRet != 0)
                        {
                            nRet = errcode.errWriteDack;
                            return nRet;
                        }
                    }
                    catch
                    {
                        nRet = errcode.errException;
                        return nRet;
                    }
                    finally
                    {
                        PublicFun.closeD8();
                    }
                }
                else if (cardType == "00")
                {
                    // Type 00 writes a fixed 16-byte block to file 0007 instead of packed data.
                    // The block is 8 bytes from stsEncrypt of a constant 4-byte input, then 7 zero
                    // bytes, then at index 15 the byte getCheck returns for length 15.
                    byte[] encData = new byte[8];
                    byte[] plainData = new byte[] { 0x12, 0x34, 0x56, 0x78 };
                    PublicFun.stsEncrypt(encData, plainData);
                    int j = -1;
                    for (int i = 0; i < 8; i++)
                    {
                        m_SendData1[++j] = encData[i];
                    }
                    for (int i = 0; i < 7; i++)
                    {
                        m_SendData1[++j] = 0;
                    }
                    j++;
                    m_SendData1[j] = PublicFun.getCheck(m_SendData1, j);

                    try
                    {
                        byte[] pRecvData = new byte[256];

                        UInt32 pRecvLen = 0;

                        nRet = PublicFun.sendCmdD8(PublicFun.g_selCmd3F03, 7, pRecvData, ref pRecvLen);

                        if (nRet != 0)
                        {
                            nRet = errcode.errSendCmd;
                            return nRet;
                        }

                        nRet = PublicFun.sendCmdD8(PublicFun.g_selCmd3F01, 7, pRecvData, ref pRecvLen);

                        if (nRet != 0)
                        {
                            nRet = errcode.errSendCmd;
                            return nRet;
                        }

                        byte[] Diversifykey = new byte[16];

                        PublicFun.getDiversifyKey(PublicFun.g_damk, PublicFun.g_fsyz, Diversifykey);

                        byte[] tmpdata = new byte[1024];

                        nRet = PublicFun.sendCmdD8(PublicFun.g_selCmd0001, 7, tmpdata, ref pRecvLen);

                        if (nRet != 0)
                        {
                            nRet = errcode.errSendCmd;
                            return nRet;
                        }

                        nRet = PublicFun.sendCmdD8(PublicFun.g_readCmd, 5, tmpdata, ref pRecvLen);

                        if (nRet != 0)
                        {
                            nRet = errcode.errSendCmd;
                            return nRet;
                        }

                        byte cardTypeByte = Convert.ToByte(cardType, 16);

                        // A registered card of another type gets the raw value 1 rather than an
                        // errcode constant. A blank card of any type is accepted.
                        if (((tmpdata[0] != 0x00) || (tmpdata[1] != 0x00)) && (tmpdata[3] != cardTypeByte))
                        {
                            nRet = 1;
                            return nRet;
                        }

                        nRet = PublicFun.writeMac(Diversifykey, PublicFun.g_selCmd0001, m_SendData, 183);

                        if (nRet != 0)
                        {
                            nRet = errcode.errWriteMac;
                            return nRet;
                        }

                        byte[] Diversifykey1 = new byte[16];

                        PublicFun.getDiversifyKey(PublicFun.g_dack, PublicFun.g_fsyz, Diversifykey1);

                        nRet = PublicFun.writeDack(PublicFun.g_selCmd0007, m_SendData1, 16, Diversifykey1);

                        if (nRet != 0)
                        {
                            nRet = errcode.errWriteDack;
                            return nRet;
                        }
                    }
                    catch
                    {
                        nRet = errcode.errException;
                        return nRet;
                    }
                    finally
                    {
                        PublicFun.closeD8();
                    }
                }
                else if ((cardType == "02") || (cardType == "05") || (cardType == "0C") || (cardType == "13") || (cardType == "F9"))
                {
                    System.Buffer.BlockCopy(m_sendDatb, 200, m_SendData1, 0, 16);

                    try
                    {
                        byte[] pRecvData = new byte[256];

                        UInt32 pRecvLen = 0;

                        nRet = PublicFun.sendCmdD8(PublicFun.g_selCmd3F03, 7, pRecvData, ref pRecvLen);

                        if (nRet != 0)
                        {
                            nRet = errcode.errSendCmd;
                            return nRet;
                        }

                        nRet = PublicFun.sendCmdD8(PublicFun.g_selCmd3F01, 7, pRecvData, ref pRecvLen);

                        if (nRet != 0)
                        {
                            nRet = errcode.errSendCmd;
                            return nRet;
                        }

                        byte[] Diversifykey = new byte[16];

                        PublicFun.getDiversifyKey(PublicFun.g_damk, PublicFun.g_fsyz, Diversifykey);

                        byte[] tmpdata = new byte[1024];

                        nRet = PublicFun.sendCmdD8(PublicFun.g_selCmd0001, 7, tmpdata, ref pRecvLen);

                        if (nRet != 0)
                        {
                            nRet = errcode.errSendCmd;
                            return nRet;
                        }

                        nRet = PublicFun.sendCmdD8(PublicFun.g_readCmd, 5, tmpdata, ref pRecvLen);

                        if (nRet != 0)
                        {
                            nRet = errcode.errSendCmd;
                            return nRet;
                        }

                        byte cardTypeByte = Convert.ToByte(cardType, 16);

                        if (((tmpdata[0] != 0x00) || (tmpdata[1] != 0x00)) && (tmpdata[3] != cardTypeByte))
                        {
                            nRet = 1;
                            return nRet;
                        }

                        nRet = PublicFun.writeMac(Diversifykey, PublicFun.g_selCmd0001, m_SendData, 183);

                        if (nRet != 0)
                        {
                            nRet = errcode.errWriteMac;
                            return nRet;
                        }

                        byte[] Diversifykey1 = new byte[16];

                        PublicFun.getDiversifyKey(PublicFun.g_dack, PublicFun.g_fsyz, Diversifykey1);

                        nRet = PublicFun.writeDack(PublicFun.g_selCmd0007, m_SendData1, 16, Diversifykey1);

                        if (nRet != 0)
                        {
                            nRet = errcode.errWriteDack;
                            return nRet;
                        }
                    }
                    catch
                    {
                        nRet = errcode.errException;
                        return nRet;
                    }
                    finally
                    {
                        PublicFun.closeD8();
                    }
                }
                else if ((cardType == "0E") || (cardType == "0A"))
                {
                    // Types 0E and 0A write 68 bytes from offset 200 to file 0007, after the same
                    // session steps as the other table types.
                    System.Buffer.BlockCopy(m_sendDatb, 200, m_SendData1, 0, 68);

                    try
                    {
                        byte[] pRecvData = new byte[256];

                        UInt32 pRecvLen = 0;

                        nRet = PublicFun.sendCmdD8(PublicFun.g_selCmd3F03, 7, pRecvData, ref pRecvLen);

                        if (nRet != 0)
                        {
                            nRet = errcode.errSendCmd;
                            return nRet;
                        }

                        nRet = PublicFun.sendCmdD8(PublicFun.g_selCmd3F01, 7, pRecvData, ref pRecvLen);

                        if (nRet != 0)
                        {
                            nRet = errcode.errSendCmd;
                            return nRet;
                        }

                        byte[] Diversifykey = new byte[16];

                        PublicFun.getDiversifyKey(PublicFun.g_damk, PublicFun.g_fsyz, Diversifykey);

                        byte[] tmpdata = new byte[1024];

                        nRet = PublicFun.sendCmdD8(PublicFun.g_selCmd0001, 7, tmpdata, ref pRecvLen);

                        if (nRet != 0)
                        {
                            nRet = errcode.errSendCmd;
                            return nRet;
                        }

                        nRet = PublicFun.sendCmdD8(PublicFun.g_readCmd, 5, tmpdata, ref pRecvLen);

                        if (nRet != 0)
                        {
                            nRet = errcode.errSendCmd;
                            return nRet;
                        }

                        byte cardTypeByte = Convert.ToByte(cardType, 16);

                        if (((tmpdata[0] != 0x00) || (tmpdata[1] != 0x00)) && (tmpdata[3] != cardTypeByte))
                        {
                            nRet = 1;
                            return nRet;
                        }

                        nRet = PublicFun.writeMac(Diversifykey, PublicFun.g_selCmd0001, m_SendData, 183);

                        if (nRet != 0)
                        {
                            nRet = errcode.errWriteMac;
                            return nRet;
                        }

                        byte[] Diversifykey1 = new byte[16];

                        PublicFun.getDiversifyKey(PublicFun.g_dack, PublicFun.g_fsyz, Diversifykey1);

                        nRet = PublicFun.writeDack(PublicFun.g_selCmd0007, m_SendData1, 68, Diversifykey1);

                        if (nRet != 0)
                        {
                            nRet = errcode.errWriteDack;
                            return nRet;
                        }
                    }
                    catch
                    {
                        nRet = errcode.errException;
                        return nRet;
                    }
                    finally
                    {
                        PublicFun.closeD8();
                    }
                }
                else if (cardType == "10")
                {
                    // Type 10 writes 700 bytes from offset 200 to file 0007. readCard reads this
                    // back as 256 + 256 + 188 = 700 bytes.
                    System.Buffer.BlockCopy(m_sendDatb, 200, m_SendData1, 0, 700);

                    try
                    {
                        byte[] pRecvData = new byte[256];

                        UInt32 pRecvLen = 0;

                        nRet = PublicFun.sendCmdD8(PublicFun.g_selCmd3F03, 7, pRecvData, ref pRecvLen);

                        if (nRet != 0)
                        {
                            nRet = errcode.errSendCmd;
                            return nRet;
                        }

                        nRet = PublicFun.sendCmdD8(PublicFun.g_selCmd3F01, 7, pRecvData, ref pRecvLen);

                        if (nRet != 0)
                        {
                            nRet = errcode.errSendCmd;
                            return nRet;
                        }

                        byte[] Diversifykey = new byte[16];

                        PublicFun.getDiversifyKey(PublicFun.g_damk, PublicFun.g_fsyz, Diversifykey);

                        byte[] tmpdata = new byte[1024];

                        nRet = PublicFun.sendCmdD8(PublicFun.g_selCmd0001, 7, tmpdata, ref pRecvLen);

                        if (nRet != 0)
                        {
                            nRet = errcode.errSendCmd;
                            return nRet;
                        }

                        nRet = PublicFun.sendCmdD8(PublicFun.g_readCmd, 5, tmpdata, ref pRecvLen);

                        if (nRet != 0)
                        {
                            nRet = errcode.errSendCmd;
                            return nRet;
                        }

                        byte cardTypeByte = Convert.ToByte(cardType, 16);

                        if (((tmpdata[0] != 0x00) || (tmpdata[1] != 0x00)) && (tmpdata[3] != cardTypeByte))
                        {
                            nRet = 1;
                            return nRet;
                        }

                        nRet = PublicFun.writeMac(Diversifykey, PublicFun.g_selCmd0001, m_SendData, 183);

                        if (nRet != 0)
                        {
                            nRet = errcode.errWriteMac;
                            return nRet;
                        }

                        byte[] Diversifykey1 = new byte[16];

                        PublicFun.getDiversifyKey(PublicFun.g_dack, PublicFun.g_fsyz, Diversifykey1);

                        nRet = PublicFun.writeDack(PublicFun.g_selCmd0007, m_SendData1, 700, Diversifykey1);

                        if (nRet != 0)
                        {
                            nRet = errcode.errWriteDack;
                            return nRet;
                        }
                    }
                    catch
                    {
                        nRet = errcode.errException;
                        return nRet;
                    }
                    finally
                    {
                        PublicFun.closeD8();
                    }
                }
                else if (cardType == "14")
                {
                    // Type 14 writes only file 0001; its other data is read from files 0011 and
                    // 0010 in readCard.
                    try
                    {
                        byte[] pRecvData = new byte[256];

                        UInt32 pRecvLen = 0;

                        nRet = PublicFun.sendCmdD8(PublicFun.g_selCmd3F03, 7, pRecvData, ref pRecvLen);

                        if (nRet != 0)
                        {
                            nRet = errcode.errSendCmd;
                            return nRet;
                        }

                        nRet = PublicFun.sendCmdD8(PublicFun.g_selCmd3F01, 7, pRecvData, ref pRecvLen);

                        if (nRet != 0)
                        {
                            nRet = errcode.errSendCmd;
                            return nRet;
                        }

                        byte[] Diversifykey = new byte[16];

                        PublicFun.getDiversifyKey(PublicFun.g_damk, PublicFun.g_fsyz, Diversifykey);

                        byte[] tmpdata = new byte[1024];

                        nRet = PublicFun.sendCmdD8(PublicFun.g_selCmd0001, 7, tmpdata, ref pRecvLen);

                        if (nRet != 0)
                        {
                            nRet = errcode.errSendCmd;
                            return nRet;
                        }

                        nRet = PublicFun.sendCmdD8(PublicFun.g_readCmd, 5, tmpdata, ref pRecvLen);

                        if (nRet != 0)
                        {
                            nRet = errcode.errSendCmd;
                            return nRet;
                        }

                        byte cardTypeByte = Convert.ToByte(cardType, 16);

                        if (((tmpdata[0] != 0x00) || (tmpdata[1] != 0x00)) && (tmpdata[3] != cardTypeByte))
                        {
                            nRet = 1;
                            return nRet;
                        }

                        nRet = PublicFun.writeMac(Diversifykey, PublicFun.g_selCmd0001, m_SendData, 183);

                        if (nRet != 0)
                        {
                            nRet = errcode.errWriteMac;
                            return nRet;
                        }
                    }
                    catch
                    {
                        nRet = errcode.errException;
                        return nRet;
                    }
                    finally
                    {
                        PublicFun.closeD8();
                    }
                }
                else if (cardType == "2E")
                {
                    // Type 2E needs g_b256 and writes a 32-byte block to file 0002. Bytes 0 to 15
                    // follow the same encrypt-and-check pattern as type 00 with a different
                    // constant. Bytes 16 to 30 are 15 bytes from offset 216 of the packed data,
                    // and byte 31 is getCheck over length 31.
                    if (PublicFun.g_b256)
                    {
                        byte[] tmpdata2E = new byte[100];
                        byte[] encData = new byte[8];
                        byte[] plainData = new byte[] { 0x85, 0x68, 0x49, 0x72 };
                        PublicFun.stsEncrypt(encData, plainData);
                        int j = -1;
                        for (int i = 0; i < 8; i++)
                        {
                            tmpdata2E[++j] = encData[i];
                        }
                        for (int i = 0; i < 7; i++)
                        {
                            tmpdata2E[++j] = 0;
                        }
                        j++;
                        tmpdata2E[j] = PublicFun.getCheck(tmpdata2E, j);
                        System.Buffer.BlockCopy(m_sendDatb, 216, tmpdata2E, 16, 15);
                        tmpdata2E[31] = PublicFun.getCheck(tmpdata2E, 31);

                        try
                        {
                            byte[] pRecvData = new byte[256];

                            UInt32 pRecvLen = 0;

                            nRet = PublicFun.sendCmdD8(PublicFun.g_selCmd3F03, 7, pRecvData, ref pRecvLen);

                            if (nRet != 0)
                            {
                                nRet = errcode.errSendCmd;
                                return nRet;
                            }

                            nRet = PublicFun.sendCmdD8(PublicFun.g_selCmd3F01, 7, pRecvData, ref pRecvLen);

                            if (nRet != 0)
                            {
                                nRet = errcode.errSendCmd;
                                return nRet;
                            }

                            byte[] Diversifykey = new byte[16];

                            PublicFun.getDiversifyKey(PublicFun.g_damk, PublicFun.g_fsyz, Diversifykey);

                            byte[] tmpdata = new byte[1024];

                            nRet = PublicFun.sendCmdD8(PublicFun.g_selCmd0001, 7, tmpdata, ref pRecvLen);

                            if (nRet != 0)
                            {
                                nRet = errcode.errSendCmd;
                                return nRet;
                            }

                            nRet = PublicFun.sendCmdD8(PublicFun.g_readCmd, 5, tmpdata, ref pRecvLen);

                            if (nRet != 0)
                            {
                                nRet = errcode.errSendCmd;
                                return nRet;
                            }

                            byte cardTypeByte = Convert.ToByte(cardType, 16);

                            if (((tmpdata[0] != 0x00) || (tmpdata[1] != 0x00)) && (tmpdata[3] != cardTypeByte))
                            {
                                nRet = 1;
                                return nRet;
                            }

                            nRet = PublicFun.writeMac(Diversifykey, PublicFun.g_selCmd0001, m_SendData, 183);

                            if (nRet != 0)
                            {
                                nRet = errcode.errWriteMac;
                                return nRet;
                            }

                            byte[] Diversifykey1 = new byte[16];

                            PublicFun.getDiversifyKey(PublicFun.g_dack, PublicFun.g_fsyz, Diversifykey1);

                            nRet = PublicFun.writeDack(PublicFun.g_selCmd0002, tmpdata2E, 32, Diversifykey1);

                            if (nRet != 0)
                            {
                                nRet = errcode.errWriteDack;
                                return nRet;
                            }
                        }
                        catch
                        {
                            nRet = errcode.errException;
                            return nRet;
                        }
                        finally
                        {
                            PublicFun.closeD8();
                        }
                    }
                    else
                    {
                        nRet = errcode.errCardType;
                        return nRet;
                    }
                }
                else if (cardType == "FD")
                {
                    // Type FD writes 520 bytes from offset 200 of the packed data to file 0007.
                    System.Buffer.BlockCopy(m_sendDatb, 200, m_SendData1, 0, 520);

                    try
                    {
                        byte[] pRecvData = new byte[256];

                        UInt32 pRecvLen = 0;

                        nRet = PublicFun.sendCmdD8(PublicFun.g_selCmd3F03, 7, pRecvData, ref pRecvLen);

                        if (nRet != 0)
                        {
                            nRet = errcode.errSendCmd;
                            return nRet;
                        }

                        nRet = PublicFun.sendCmdD8(PublicFun.g_selCmd3F01, 7, pRecvData, ref pRecvLen);

                        if (nRet != 0)
                        {
                            nRet = errcode.errSendCmd;
                            return nRet;
                        }

                        byte[] Diversifykey = new byte[16];

                        PublicFun.getDiversifyKey(PublicFun.g_damk, PublicFun.g_fsyz, Diversifykey);

                        byte[] tmpdata = new byte[1024];

                        nRet = PublicFun.sendCmdD8(PublicFun.g_selCmd0001, 7, tmpdata, ref pRecvLen);

                        if (nRet != 0)
                        {
                            nRet = errcode.errSendCmd;
                            return nRet;
                        }

                        nRet = PublicFun.sendCmdD8(PublicFun.g_readCmd, 5, tmpdata, ref pRecvLen);

                        if (nRet != 0)
                        {
                            nRet = errcode.errSendCmd;
                            return nRet;
                        }

                        byte cardTypeByte = Convert.ToByte(cardType, 16);

                        if (((tmpdata[0] != 0x00) || (tmpdata[1] != 0x00)) && (tmpdata[3] != cardTypeByte))
                        {
                            nRet = 1;
                            return nRet;
                        }

                        nRet = PublicFun.writeMac(Diversifykey, PublicFun.g_selCmd0001, m_SendData, 183);

                        if (nRet != 0)
                        {
                            nRet = errcode.errWriteMac;
                            return nRet;
                        }

                        byte[] Diversifykey1 = new byte[16];

                        PublicFun.getDiversifyKey(PublicFun.g_dack, PublicFun.g_fsyz, Diversifykey1);

                        nRet = PublicFun.writeDack(PublicFun.g_selCmd0007, m_SendData1, 520, Diversifykey1);

                        if (nRet != 0)
                        {
                            nRet = errcode.errWriteDack;
                            return nRet;
                        }
                    }
                    catch
                    {
                        nRet = errcode.errException;
                        return nRet;
                    }
                    finally
                    {
                        PublicFun.closeD8();
                    }
                }

                // Reached only when the chosen branch finished without an early return.
                nRet = 0;
            }

            return nRet;
        }

        /// <summary>
        /// Reads the card in the reader and returns text in outData: segments joined with '@',
        /// starting with a reply object followed by strings from CardStructs decoders. For example,
        /// a type 08 card gives reply@basic@purchase@settings@write-back. A blank card gives
        /// errNewCard. A card whose write-back file is empty gives errNoInsertMeter with the
        /// segments read so far.
        /// </summary>
        public static int readCard(out byte[] outData)
        {
            // Builds the same all-"0000" default reply as writeCard and stores it in
            // CardStructs.G_outstr_jsBackbasic.
            CardStructs.G_outstr_jsBackbasic = "";
            StringWriter outputString = new StringWriter();
            JsonWriter outData1 = new JsonTextWriter(outputString);
            outData1.WriteStartObject();
            for (int i = 0; i < CardStructs.User_ReturnParalist.Length; i++)
            {
                outData1.WritePropertyName(CardStructs.User_ReturnParalist[i]);
                outData1.WriteValue("0000");
            }
            outData1.WriteEndObject();
            outData1.Flush();
            CardStructs.G_outstr_jsBackbasic = outputString.GetStringBuilder().ToString();
            JObject jsonB = (JObject)JsonConvert.DeserializeObject(CardStructs.G_outstr_jsBackbasic);
            outData = null;
            // Opened before the try, so a failed open returns without closeD8. After this point
            // the finally block closes the reader on every return.
            if (PublicFun.initD8("usb", 'A', 115200) != 0)
            {
                return errcode.errInitCardMachine;/****485/usb error!****/
            }
            try//try read
            {
                byte[] pRecvData = new byte[256];
                UInt32 pRecvLen = 0;
                if (PublicFun.sendCmdD8(PublicFun.g_selCmd3F03, 7, pRecvData, ref pRecvLen) != 0) return errcode.errSendCmd;
                if (PublicFun.sendCmdD8(PublicFun.g_selCmd3F01, 7, pRecvData, ref pRecvLen) != 0) return errcode.errSendCmd;
                if (PublicFun.sendCmdD8(PublicFun.g_selCmd0001, 7, pRecvData, ref pRecvLen) != 0) return errcode.errSendCmd;
                if (PublicFun.sendCmdD8(PublicFun.g_readCmd, 5, pRecvData, ref pRecvLen) != 0) return errcode.errSendCmd;
                // Byte 3 of file 0001 is the type byte that writeCard also checks. Value 0xFA
                // means the layout built by writeCard's FA path.
                byte cardTypeByte = pRecvData[3];
                if (cardTypeByte == 0xFA)
                {
                    byte[] stffile0007 = new byte[256];
                    byte[] stffile0008 = new byte[512];
                    byte[] stffile000C = new byte[256];
                    // A blank FA card is reported before any other file is read.
                    if ((pRecvData[0] == 0x00) && (pRecvData[1] == 0x00))/****Unregistered***/
                    {
                        return errcode.errNewCard;
                    }
                    byte[] fileData = new byte[300];
                    if (PublicFun.sendCmdD8(PublicFun.g_selCmd0007, 7, fileData, ref pRecvLen) != 0) return errcode.errSendCmd;
                    if (PublicFun.sendCmdD8(PublicFun.g_readCmd, 5, fileData, ref pRecvLen) != 0) return errcode.errSendCmd;
                    Array.Copy(fileData, 0, stffile0007, 0, 256);
                    fileData = new byte[300];
                    if (PublicFun.sendCmdD8(PublicFun.g_selCmd0008, 7, fileData, ref pRecvLen) != 0) return errcode.errSendCmd;
                    if (PublicFun.sendCmdD8(PublicFun.g_readCmd, 5, fileData, ref pRecvLen) != 0) return errcode.errSendCmd;
                    Array.Copy(fileData, 0, stffile0008, 0, 256);
                    // Reads the second 256 bytes of file 0008 with a copy of the read command
                    // whose bytes 2 and 3 get the high and low byte of the offset. On a
                    // little-endian host, BitConverter.GetBytes(256) gives 00 01 00 00, so bytes 2
                    // and 3 become 0x01 and 0x00.
                    byte[] tempdata3 = new byte[5];
                    Array.Copy(PublicFun.g_readCmd, tempdata3, 5);
                    byte[] tempLength = BitConverter.GetBytes(256);
                    tempdata3[2] = tempLength[1];
                    tempdata3[3] = tempLength[0];
                    if (PublicFun.sendCmdD8(tempdata3, 5, fileData, ref pRecvLen)!= 0) return errcode.errSendCmd;
                    Array.Copy(fileData, 0, stffile0008, 256, 256);
                    fileData = new byte[300];
                    if (PublicFun.sendCmdD8(PublicFun.g_selCmd000C, 7, fileData, ref pRecvLen) != 0) return errcode.errSendCmd;
                    if (PublicFun.sendCmdD8(PublicFun.g_readCmd, 5, fileData, ref pRecvLen) != 0) return errcode.errSendCmd;
                    Array.Copy(fileData, 0, stffile000C, 0, 256);

                    string json_basicinfo = "";
                    string json_STSCPUinfo = "";
                    // The FA reply is the basic-info text, '@', then the file text built from
                    // 0001, 0007, 0008 and 000C.
                    int nRet = CardStructs.Decode_STSCPUCard_info(pRecvData, stffile0007, stffile0008, stffile000C, out json_STSCPUinfo, out json_basicinfo);
                    string TempMsg = json_basicinfo + "@" + json_STSCPUinfo;
                    outData = System.Text.Encoding.Default.GetBytes(TempMsg);

                    return 0;
                }
                

                // A blank card of any other type returns the all-"0000" reply together with
                // errNewCard.
                if ((pRecvData[0] == 0x00) && (pRecvData[1] == 0x00))/****Unregistered***/
                {
                    outData = System.Text.Encoding.Default.GetBytes(CardStructs.G_outstr_jsBackbasic);
                    return errcode.errNewCard;
                }

                // Clears the PublicFun card fields so values from an earlier card cannot appear in
                // this reply. jsonB reads them back after Decode_basicinfo has run.
                PublicFun.g_meternofromcard = "";
                PublicFun.g_cardtypefromcard = "";
                PublicFun.g_syscodefromcard = "";
                PublicFun.g_usernofromcard = "";
                PublicFun.gb_stsmeterfromcard = false;
                PublicFun.guint_meternofromcard = 0;
                string strInfRd = "";

                string stfiles8 = "";
                string purchaserecord_s = "";
                string cardSet = "";
                string jsonData = "";
                string switchType = "";

                    // Decode_basicinfo turns file 0001 into strInfRd. A nonzero result ends the
                    // read with errBasicinfo001.
                    if (CardStructs.Decode_basicinfo(pRecvData, out strInfRd) != 0)
                    {
                        return errcode.errBasicinfo001;
                    }
                    jsonB["1003"] = PublicFun.g_cardtypefromcard;
                    jsonB["1016"] = PublicFun.g_meterType.ToString("X2");
                    jsonB["1017"] = PublicFun.g_meternofromcard;
                    jsonB["1027"] = PublicFun.g_syscodefromcard;
                    jsonB["1028"] = PublicFun.g_usernofromcard;


                    if (PublicFun.g_cardtypefromcard == "08")
                    {
                        byte[] pRecvData1 = new byte[128];

                        // File 0002 is decoded as the purchase record segment.
                        if (PublicFun.sendCmdD8(PublicFun.g_selCmd0002, 7, pRecvData1, ref pRecvLen) != 0) return errcode.errSendCmd;

                        if (PublicFun.sendCmdD8(PublicFun.g_readCmd, 5, pRecvData1, ref pRecvLen) != 0) return errcode.errSendCmd;

                        if (CardStructs.Decode_PurchaseFrame(pRecvData1, out purchaserecord_s) != 0)
                        {
                            return errcode.errPurchaseFrame;
                        }

                        byte[] pRecvData3 = new byte[300];
                        byte[] pRecvData4 = new byte[1024];
                        byte[] pRecvData2 = new byte[2048];


                        // File 0007 is read as 256 + 256 + 162 = 674 bytes, the length writeCard
                        // writes for this type, using the same offset scheme as the FA branch.
                        if (PublicFun.sendCmdD8(PublicFun.g_selCmd0007, 7, pRecvData3, ref pRecvLen) != 0) return errcode.errSendCmd;

                        if (PublicFun.sendCmdD8(PublicFun.g_readCmd, 5, pRecvData3, ref pRecvLen) != 0) return errcode.errSendCmd;

                        System.Array.Copy(pRecvData3, 0, pRecvData4, 0, 256);

                        byte[] tempdata3 = new byte[5];
                        Array.Copy(PublicFun.g_readCmd, tempdata3, 5);
                        byte[] tempLength = BitConverter.GetBytes(256);
                        tempdata3[2] = tempLength[1];
                        tempdata3[3] = tempLength[0];

                        if (PublicFun.sendCmdD8(tempdata3, 5, pRecvData3, ref pRecvLen) != 0) return errcode.errSendCmd;
                        System.Array.Copy(pRecvData3, 0, pRecvData4, 256, 256);

                        tempLength = BitConverter.GetBytes(512);
                        tempdata3[2] = tempLength[1];
                        tempdata3[3] = tempLength[0];

                        if (PublicFun.sendCmdD8(tempdata3, 5, pRecvData3, ref pRecvLen) != 0) return errcode.errSendCmd;

                        System.Array.Copy(pRecvData3, 0, pRecvData4, 512, 162);

                        if (CardStructs.Decode_Cardsetting(pRecvData4, out stfiles8) != 0)
                        {
                            return errcode.errCardsettingdata;
                        }

                        if (PublicFun.sendCmdD8(PublicFun.g_selCmd000C, 7, pRecvData2, ref pRecvLen) != 0) return errcode.errSendCmd;

                        // 1496 / 256 = 5.84, and the loop runs while i < 5.84, so i goes from 0 to
                        // 5. Six blocks, 1536 bytes, fill the 2048-byte buffer. Each pass puts the
                        // offset into bytes 2 and 3: i = 5 gives 1280 = 0x0500, so the bytes are
                        // 0x05 and 0x00.
                        double m_blocks = 1496.0 / 256;
                        int m_nb = (int)Math.Ceiling(m_blocks);
                        byte[] tmpdata_j = new byte[5];

                        Array.Copy(PublicFun.g_readCmd, tmpdata_j, 5);

                        for (int i = 0; i < m_blocks; i++)
                        {
                            tempLength = BitConverter.GetBytes(i * 256);
                            tmpdata_j[2] = tempLength[1];
                            tmpdata_j[3] = tempLength[0];
                            if (PublicFun.sendCmdD8(tmpdata_j, 5, pRecvData3, ref pRecvLen) != 0) return errcode.errSendCmd;
                            System.Array.Copy(pRecvData3, 0, pRecvData2, i * 256, 256);
                        }

                        // An empty write-back file ends here with errNoInsertMeter. The reply
                        // carries everything read so far.
                        if ((pRecvData2[0] == 0x00) && (pRecvData2[1] == 0x00))
                        {
                            CardStructs.G_outstr_jsBackbasic = jsonB.ToString();
                            jsonData = CardStructs.G_outstr_jsBackbasic + "@" + strInfRd+ "@" + purchaserecord_s+ "@" + stfiles8;
                            outData = System.Text.Encoding.Default.GetBytes(jsonData);
                            return errcode.errNoInsertMeter;
                        }

                        // Decode_writebackdata turns the 000C data into the last segment.
                        if (CardStructs.Decode_writebackdata(pRecvData2, out cardSet) != 0)
                        {
                            return errcode.errUsercardWriteback;
                        }

                        jsonData = CardStructs.G_outstr_jsBackbasic + "@" + strInfRd + "@" + purchaserecord_s + "@" + stfiles8 + "@" + cardSet;
                        outData = System.Text.Encoding.Default.GetBytes(jsonData);
                        return 0;
                    }
                    else if ((PublicFun.g_cardtypefromcard == "02") || (PublicFun.g_cardtypefromcard == "00") || (PublicFun.g_cardtypefromcard == "05") || (PublicFun.g_cardtypefromcard == "0C") || (PublicFun.g_cardtypefromcard == "13") || (PublicFun.g_cardtypefromcard == "F9") || (PublicFun.g_cardtypefromcard == "0E") || (PublicFun.g_cardtypefromcard == "0A"))
                    {
                        // These types read one 256-byte block of file 0007 for the settings
                        // decoder. writeCard writes 16 or 68 bytes of it.
                        byte[] pRecvData3 = new byte[300];
                        byte[] pRecvData4 = new byte[1024];

                        if (PublicFun.sendCmdD8(PublicFun.g_selCmd0007, 7, pRecvData3, ref pRecvLen) != 0) return errcode.errSendCmd;

                        if (PublicFun.sendCmdD8(PublicFun.g_readCmd, 5, pRecvData3, ref pRecvLen) != 0) return errcode.errSendCmd;

                        System.Array.Copy(pRecvData3, 0, pRecvData4, 0, 256);

                        if (CardStructs.Decode_Cardsetting(pRecvData4, out stfiles8) != 0)
                        {
                            return errcode.errCardsettingdata;
                        }

                        jsonData = jsonB.ToString() + "@" + strInfRd + "@" + stfiles8;
                        outData = System.Text.Encoding.Default.GetBytes(jsonData);
                        return 0;

                    }
                    else if (PublicFun.g_cardtypefromcard == "14")
                    {
                        // Type 14 reads file 0011 as 4096 / 256 = 16 blocks into a 5120-byte
                        // buffer; an empty first pair of bytes returns errNoInsertMeter.
                        byte[] pRecvData1 = new byte[5 * 1024];
                        byte[] pRecvData2 = new byte[1024];
                        byte[] pRecvData3 = new byte[300];

                        if (PublicFun.sendCmdD8(PublicFun.g_selCmd0011, 7, pRecvData1, ref pRecvLen) != 0) return errcode.errSendCmd;

                        byte[] tmpLength = BitConverter.GetBytes(256);

                        double m_blocks = 4096.0 / 256;
                        int m_nb = (int)Math.Ceiling(m_blocks);

                        byte[] tmpdata_j = new byte[5];

                        Array.Copy(PublicFun.g_readCmd, tmpdata_j, 5);

                        for (int i = 0; i < m_blocks; i++)
                        {
                            tmpLength = BitConverter.GetBytes(i * 256);
                            tmpdata_j[2] = tmpLength[1];
                            tmpdata_j[3] = tmpLength[0];
                            if (PublicFun.sendCmdD8(tmpdata_j, 5, pRecvData3, ref pRecvLen) != 0) return errcode.errSendCmd;
                            System.Array.Copy(pRecvData3, 0, pRecvData1, i * 256, 256);
                        }

                        if ((pRecvData1[0] == 0x00) && (pRecvData1[1] == 0x00))
                        {
                            CardStructs.G_outstr_jsBackbasic = jsonB.ToString();
                            jsonData = CardStructs.G_outstr_jsBackbasic+ "@" + strInfRd;
                            outData = System.Text.Encoding.Default.GetBytes(jsonData);
                            return errcode.errNoInsertMeter;
                        }

                        // When byte 4002 of that data is 1, file 0010 is also read, as 4 blocks.
                        // Its first 0x32C (812) bytes go to offset 0x1000 (4096), so the decoder
                        // gets 4908 bytes in one buffer.
                        if (pRecvData1[4002] == 1)
                        {
                            if (PublicFun.sendCmdD8(PublicFun.g_selCmd0010, 7, pRecvData2, ref pRecvLen) != 0) return errcode.errSendCmd;

                            m_blocks = 4 * 256 / 256;
                            m_nb = (int)Math.Ceiling(m_blocks);

                            Array.Copy(PublicFun.g_readCmd, tmpdata_j, 5);

                            for (int i = 0; i < m_blocks; i++)
                            {
                                tmpLength = BitConverter.GetBytes(i * 256);
                                tmpdata_j[2] = tmpLength[1];
                                tmpdata_j[3] = tmpLength[0];

                                if (PublicFun.sendCmdD8(tmpdata_j, 5, pRecvData3, ref pRecvLen) != 0) return errcode.errSendCmd;

                                System.Array.Copy(pRecvData3, 0, pRecvData2, i * 256, 256);
                            }
                            System.Buffer.BlockCopy(pRecvData2, 0, pRecvData1, 0x1000, 0x32c);
                        }

                        // The combined 0011 and 0010 data goes to the same write-back decoder used
                        // for type 08, and a nonzero result gives errSingleReadCardReturnData.
                        if (CardStructs.Decode_writebackdata(pRecvData1, out switchType) != 0)
                        {
                            return errcode.errSingleReadCardReturnData;
                        }
                        jsonData = CardStructs.G_outstr_jsBackbasic + "@" + strInfRd + "@" + switchType;
                        outData = System.Text.Encoding.Default.GetBytes(jsonData);
                        return 0;
                    }
                    else if (PublicFun.g_cardtypefromcard == "44" || PublicFun.g_cardtypefromcard == "2D")
                    {
                        byte[] pRecvData1 = new byte[1024];
                        byte[] pRecvData2 = new byte[2048];
                        byte[] pRecvData3 = new byte[2048];
                        byte[] pRecvData4 = new byte[1024 * 6];
                    }
                    else if (PublicFun.g_cardtypefromcard == "42")
                    {
                        byte[] pRecvData2 = new byte[2048];
                        byte[] pRecvData3 = new byte[2048];

                        byte[] pRecvData4 = new byte[1024 * 6];
                    }
                    
                    else if (PublicFun.g_cardtypefromcard == "2E")
                    {
                        // Type 2E needs g_b256, the same condition writeCard sets for it, and
                        // reads file 0002, the file writeCard writes for this type.
                        if (PublicFun.g_b256 == false)
                        {
                            return errcode.errCardType;
                        }

                        byte[] pRecvData3 = new byte[300];
                        byte[] pRecvData4 = new byte[256];

                        if (PublicFun.sendCmdD8(PublicFun.g_selCmd0002, 7, pRecvData3, ref pRecvLen) != 0) return errcode.errSendCmd;

                        if (PublicFun.sendCmdD8(PublicFun.g_readCmd, 5, pRecvData3, ref pRecvLen) != 0) return errcode.errSendCmd;

                        System.Array.Copy(pRecvData3, 0, pRecvData4, 0, 256);

                        if (CardStructs.Decode_Cardsetting(pRecvData4, out stfiles8) != 0)
                        {
                            return errcode.errCardsettingdata;
                        }
                        jsonData = jsonB.ToString() + "@" + strInfRd + "@" + stfiles8;
                        outData = System.Text.Encoding.Default.GetBytes(jsonData);
                        return 0;
                    }
                    else if (PublicFun.g_cardtypefromcard == "10")
                    {
                        // Type 10 reads file 0007 as 256 + 256 + 188 = 700 bytes, the length
                        // writeCard writes for this type.
                        byte[] pRecvData3 = new byte[300];
                        byte[] pRecvData4 = new byte[1024];

                        if (PublicFun.sendCmdD8(PublicFun.g_selCmd0007, 7, pRecvData3, ref pRecvLen) != 0) return errcode.errSendCmd;

                        if (PublicFun.sendCmdD8(PublicFun.g_readCmd, 5, pRecvData3, ref pRecvLen)!= 0) return errcode.errSendCmd;

                        System.Array.Copy(pRecvData3, 0, pRecvData4, 0, 256);
                        byte[] tempdata3 = new byte[5];
                        Array.Copy(PublicFun.g_readCmd, tempdata3, 5);
                        byte[] tempLength = BitConverter.GetBytes(256);
                        tempdata3[2] = tempLength[1];
                        tempdata3[3] = tempLength[0];
                        if (PublicFun.sendCmdD8(tempdata3, 5, pRecvData3, ref pRecvLen)!= 0) return errcode.errSendCmd;
                        System.Array.Copy(pRecvData3, 0, pRecvData4, 256, 256);

                        tempLength = BitConverter.GetBytes(512);
                        tempdata3[2] = tempLength[1];
                        tempdata3[3] = tempLength[0];
                        if (PublicFun.sendCmdD8(tempdata3, 5, pRecvData3, ref pRecvLen) != 0) return errcode.errSendCmd;
                        System.Array.Copy(pRecvData3, 0, pRecvData4, 512, 188);

                        if (CardStructs.Decode_Cardsetting(pRecvData4, out stfiles8) != 0)
                        {
                            return errcode.errCardsettingdata;
                        }

                        jsonData = jsonB.ToString() + "@" + strInfRd + "@" + stfiles8;
                        outData = System.Text.Encoding.Default.GetBytes(jsonData);
                        return 0;
                    }
            }
            catch
            {
                // Any exception, including one thrown by a CardStructs decoder, becomes
                // errException.
                return errcode.errException;
            }
            finally
            {
                PublicFun.closeD8();
            }

            return 0;
        }
        /// <summary>
        /// Reads files 0001 (256 bytes), 0007 (256), 0008 (512, in two reads) and 000C (256) in one
        /// reader session. The out arrays are created before the reader opens, so callers get
        /// zero-filled arrays even on failure. The reader is closed again before the method
        /// returns, so writeCard must reopen it to write.
        /// </summary>
        public static int readSTScardfile(out byte[] stffile0001, out byte[] stffile0007, out byte[] stffile0008, out byte[] stffile000C)
        {
            stffile0001 = new byte[256];
            stffile0007 = new byte[256];
            stffile0008 = new byte[512];
            stffile000C = new byte[256];

            if (PublicFun.initD8("usb", 'A', 115200) != 0)
            {
                return errcode.errInitCardMachine;
            }
            try//read file
            {
                byte[] stffile0001tmp = new byte[256];
                UInt32 pRecvLen = 0;
                // The selects use stffile0001 as their receive buffer. The read command that
                // follows fills it with the content of file 0001.
                if (PublicFun.sendCmdD8(PublicFun.g_selCmd3F03, 7, stffile0001, ref pRecvLen) != 0) return errcode.errSendCmd;
                if (PublicFun.sendCmdD8(PublicFun.g_selCmd3F01, 7, stffile0001, ref pRecvLen) != 0) return errcode.errSendCmd;
                if (PublicFun.sendCmdD8(PublicFun.g_selCmd0001, 7, stffile0001, ref pRecvLen) != 0) return errcode.errSendCmd;
                if (PublicFun.sendCmdD8(PublicFun.g_readCmd, 5, stffile0001, ref pRecvLen) != 0) return errcode.errSendCmd;
                // Only the first 256 bytes of each 300-byte read buffer are copied out.
                byte[] fileData = new byte[300];
                if (PublicFun.sendCmdD8(PublicFun.g_selCmd0007, 7, fileData, ref pRecvLen) != 0) return errcode.errSendCmd;

                if (PublicFun.sendCmdD8(PublicFun.g_readCmd, 5, fileData, ref pRecvLen) != 0) return errcode.errSendCmd;

                Array.Copy(fileData, 0, stffile0007, 0, 256);
                fileData = new byte[300];
                if (PublicFun.sendCmdD8(PublicFun.g_selCmd0008, 7, fileData, ref pRecvLen) != 0) return errcode.errSendCmd;
                if (PublicFun.sendCmdD8(PublicFun.g_readCmd, 5, fileData, ref pRecvLen) != 0) return errcode.errSendCmd;
                Array.Copy(fileData, 0, stffile0008, 0, 256);
                // Reads the second 256 bytes of file 0008 with the offset in bytes 2 and 3 of a
                // copied read command, high byte first, as in readCard.
                byte[] tempdata3 = new byte[5];
                Array.Copy(PublicFun.g_readCmd, tempdata3, 5);
                byte[] tempLength = BitConverter.GetBytes(256);
                tempdata3[2] = tempLength[1];
                tempdata3[3] = tempLength[0];
                if (PublicFun.sendCmdD8(tempdata3, 5, fileData, ref pRecvLen) != 0) return errcode.errSendCmd;
                Array.Copy(fileData, 0, stffile0008, 256, 256);
                fileData = new byte[300];
                if (PublicFun.sendCmdD8(PublicFun.g_selCmd000C, 7, fileData, ref pRecvLen) != 0) return errcode.errSendCmd;
                if (PublicFun.sendCmdD8(PublicFun.g_readCmd, 5, fileData, ref pRecvLen) != 0) return errcode.errSendCmd;
                Array.Copy(fileData, 0, stffile000C, 0, 256);
            }
            catch
            {
                return errcode.errException;
            }
            finally
            {
                PublicFun.closeD8();
            }
            return 0;
        }

        /// <summary>
        /// Reports 0xFF when PublicFun.g_b256 is set and 0x20 otherwise. The reader is opened and
        /// closed, but no command is sent, so the value depends only on g_b256. If opening fails,
        /// errInitCardMachine is returned and card_capacity stays 0.
        /// </summary>
        public static int readCardCapacity(out byte card_capacity)
        {
            card_capacity = 0;
            if (PublicFun.initD8("usb", 'A', 115200)!=0) return errcode.errInitCardMachine;

            if (PublicFun.g_b256)
            {
                card_capacity = 0xff;
            }
            else
            {
                card_capacity = 0x20;
            }
            PublicFun.closeD8();

            return 0;
        }
    }
}
