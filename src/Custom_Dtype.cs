/*
 * Holds static lookup tables that describe the layouts of meter records, codes and flag words, and
 * turns raw record bytes into named JSON text. Record_type rows list the fields of one
 * fixed-length event or card record in byte order. Enum_struct rows map a code string to a
 * description, and ModeWord_type rows give the meaning of each bit of a status or flag word.
 * GetREcordArrayfromstring and GetEnumArrayfromstring pick a table by the number at the end of its
 * name. GetRecordAnalysis slices a byte array field by field using the chosen record table, hands
 * each slice to PublicFun.Analysisfield and collects the results as one JSON object, while
 * GetEnum_description looks up a code's English text. All tables are static arrays that every
 * caller shares.
 */
using System;
using System.IO;
namespace WebSocketServerforCPU
{
    /// <summary>
    /// Static holder for every layout table and the lookup helpers. It keeps no instance state, so
    /// each member is reached through the class name. The lookup methods return the shared static
    /// arrays themselves rather than copies, so a caller that writes into a returned array changes
    /// it for everyone.
    /// </summary>
    class Custom_Dtype
    {
        /// <summary>
        /// One field of a fixed-length record. Each row pairs the whole record's name and total
        /// byte length with the position, name, width, encoding, digit pattern and extra value of
        /// one field. A record table is the ordered list of its fields, and GetRecordAnalysis reads
        /// those rows front to back.
        /// </summary>
        public struct Record_type
        {

            /// <summary>
            /// Record name, repeated on every row of a table. GetRecordAnalysis reads it from row 0
            /// only and puts it in front of the JSON output, for example Overflow Record(...).
            /// </summary>
            public string RT_ENName;
            /// <summary>
            /// Total record length in bytes, repeated on every row. GetRecordAnalysis compares row
            /// 0's value with the input length before slicing. In each table here it equals the sum
            /// of the rows' RT_SubLen; for RT_0002 that is 1+7+1+2 = 11.
            /// </summary>
            public int RT_Len;
            /// <summary>
            /// Two-digit field position as text, with "01" for the first field. Every table here
            /// starts with the record-type byte at "01", and GetRecordAnalysis treats that position
            /// specially by not passing the row's extra value on.
            /// </summary>
            public string RT_SubID;
            /// <summary>
            /// Field name, which becomes the JSON property name for this slice. Names within one
            /// table are kept distinct here so that the output object has unique keys.
            /// </summary>
            public string RT_SubENName;
            /// <summary>
            /// Field width in bytes. GetRecordAnalysis copies exactly this many bytes starting
            /// where the previous field ended, so the order of the rows is the byte order of the
            /// record.
            /// </summary>
            public int RT_SubLen;
            /// <summary>
            /// Encoding tag handed unchanged to PublicFun.Analysisfield. The tables use "HEX",
            /// "BCD" and "HEXS", and GetRecordAnalysis checks only for "HEXS", when it decides
            /// whether to pass the extra value as a format.
            /// </summary>
            public string RT_SubDatatype;
            /// <summary>
            /// Digit pattern handed to PublicFun.Analysisfield, with two characters per byte. For
            /// example, "SSMMHHDDMMYYYY" has 14 characters for a 7-byte time field, and "XXXX" has
            /// 4 for a 2-byte counter.
            /// </summary>
            public string RT_SubdataFormat;
            /// <summary>
            /// Extra value whose role depends on the row. On field "01" it holds the record's own
            /// type code. Elsewhere it can name an enum or mode-word table such as "T_0033" or
            /// "MW_0012", hold a numeric string like "-6" on 8-byte HEXS amounts, or be empty.
            /// GetRecordAnalysis decides how it is passed on.
            /// </summary>
            public string RT_Subdfvalue;
            /// <summary>
            /// Positional constructor: the arguments map one to one onto the fields in declaration
            /// order, which is how every table entry below is written. Swapping two of the string
            /// parameters would still compile but would shift a column in every table.
            /// </summary>
            public Record_type(string sENName,int sLen,string sSubID,string sSubENName,int sSublen,string sSubDatatype,string sSubDataformat,string sSubdfvalue)
            {
                this.RT_ENName = sENName;
                this.RT_Len = sLen;
                this.RT_SubID = sSubID;
                this.RT_SubENName = sSubENName;
                this.RT_SubLen = sSublen;
                this.RT_SubDatatype = sSubDatatype;
                this.RT_SubdataFormat = sSubDataformat;
                this.RT_Subdfvalue = sSubdfvalue;
            }
        }
        /// <summary>
        /// One code of an enumeration: the table's name, the code as text, and two descriptions.
        /// GetEnum_description matches on ET_subID and returns ET_SubEnName; the methods here read
        /// neither ET_Name nor ET_subCNName.
        /// </summary>
        public struct Enum_struct
        {
            /// <summary>
            /// Enumeration name, repeated on each row. Lookups go by table number, not by this
            /// text, so two tables may share a name; T_0025 and T_0053 do so with opposite meanings
            /// for the same codes.
            /// </summary>
            public string ET_Name;
            /// <summary>
            /// Code text compared with == in GetEnum_description, which is an ordinal,
            /// case-sensitive test. "0A" matches but "0a" or a decimal "10" do not, so callers must
            /// format values exactly as written in the table.
            /// </summary>
            public string ET_subID;
            /// <summary>
            /// English description, the value GetEnum_description returns when the code matches.
            /// </summary>
            public string ET_SubEnName;
            /// <summary>
            /// Second description, mostly Chinese text; a few tables such as T_0008, T_0009 and
            /// T_0021 put English here. It is carried along but not returned by the lookup.
            /// </summary>
            public string ET_subCNName;
            /// <summary>
            /// Positional constructor in declaration order. Every argument is a string, so the
            /// compiler cannot catch swapped columns in the tables below.
            /// </summary>
            public Enum_struct(string sName, string ssubID, string sSubEnName, string ssubCNName )
            {
                this.ET_Name = sName;
                this.ET_subID = ssubID;
                this.ET_SubEnName = sSubEnName;
                this.ET_subCNName = ssubCNName;
              
            }
        }
        /// <summary>
        /// Meaning of one bit of a flag or status word. Each table has one row per bit, so its row
        /// count equals MW_Bytes × 8; for example, 4 bytes give the 32 rows of MW_0001.
        /// </summary>
        public struct ModeWord_type
        {
            /// <summary>
            /// Word name, repeated on every row of the table.
            /// </summary>
            public string MW_ENName;
            /// <summary>
            /// Size of the whole word in bytes, which is 1, 2 or 4 here, repeated on every row. The
            /// highest MW_BitID in a table is MW_Bytes × 8 − 1, for example 15 for a 2-byte word.
            /// </summary>
            public int MW_Bytes;
            /// <summary>
            /// Bit position inside the word, counted from 0. Rows are listed in ascending bit order
            /// with no gaps, so a row's index in its array equals its bit number.
            /// </summary>
            public int MW_BitID;
            /// <summary>
            /// Width of the field that starts at this bit. It is 1 for a single flag. A two-bit
            /// field has 2 on its low bit and 0 on the high bit that belongs to it; for example,
            /// MW_0007 bits 0 and 1 carry lengths 2 and 0 for the valve status.
            /// </summary>
            public int MW_Bitlen;
            /// <summary>
            /// Meaning of the field; continuation rows with MW_Bitlen 0 repeat the text of the row
            /// that starts the field.
            /// </summary>
            public string MW_BitMeaning;
            /// <summary>
            /// Text for a clear bit, and empty on reserved bits. In a two-bit field, the start
            /// row's texts cover the two combinations whose high bit is 0, written as D-bit
            /// equations such as "D1=0 D0=0 Open".
            /// </summary>
            public string MW_bitEq0;
            /// <summary>
            /// Text for a set bit. In a two-bit field, the continuation row's pair covers the
            /// combinations whose high bit is 1; for example, MW_0008 bits 8 and 9 list all four
            /// battery-voltage states across their two rows.
            /// </summary>
            public string MW_bitEq1;
            /// <summary>
            /// Default value as text, "0" on most rows. A few rows differ, such as "1" on MW_0009
            /// bit 0 and MW_0005 bit 8, and "00" on the two-bit field at MW_0005 bit 14.
            /// </summary>
            public string MW_bitDefValue;

            /// <summary>
            /// Positional constructor in declaration order. The three ints sBytes, sBitID and
            /// sBitlen sit next to each other, so swapping them would compile yet move bits or
            /// change field widths.
            /// </summary>
            public ModeWord_type(string sENName, int sBytes, int sBitID, int sBitlen, string sBitMeaning, string sbitEq0, string sbitEq1,string sbitDefValue)
            {
                this.MW_ENName = sENName;
                this.MW_Bytes = sBytes;
                this.MW_BitID = sBitID;
                this.MW_Bitlen = sBitlen;
                this.MW_BitMeaning = sBitMeaning;
                this.MW_bitEq0 = sbitEq0;
                this.MW_bitEq1 = sbitEq1;
                this.MW_bitDefValue = sbitDefValue;
            }
        }

        /// <summary>
        /// Four-byte set-parameter flag word. Bits 0 to 9 and bit 15 each gate one parameter group,
        /// with "Not allowed" for 0 and "Allow" for 1; the remaining bits are reserved with empty
        /// texts. All defaults are "0", so an all-clear word allows none of the groups.
        /// </summary>
        public static ModeWord_type[] MW_0001 = new ModeWord_type[] {
            new ModeWord_type("Set parameter type flag",4,0,1,"Meter Basic Information","Not allowed","Allow","0"),
           new ModeWord_type("Set parameter type flag",4,1,1,"Client Basic Information","Not allowed","Allow","0"),
            new ModeWord_type("Set parameter type flag",4,2,1,"Basic Client Parameters","Not allowed","Allow","0"),
            new ModeWord_type("Set parameter type flag",4,3,1,"Monthly Installation Fee","Not allowed","Allow","0"),
            new ModeWord_type("Set parameter type flag",4,4,1,"Step Tariff Parameters","Not allowed","Allow","0"),
            new ModeWord_type("Set parameter type flag",4,5,1,"Friendly Parameters","Not allowed","Allow","0"),
            new ModeWord_type("Set parameter type flag",4,6,1,"Display Config Parameters","Not allowed","Allow","0"),
            new ModeWord_type("Set parameter type flag",4,7,1,"Other Parameters","Not allowed","Allow","0"),
            new ModeWord_type("Set parameter type flag",4,8,1,"Client Activity type","Not allowed","Allow","0"),
            new ModeWord_type("Set parameter type flag",4,9,1,"Payment Mode","Not allowed","Allow","0"),
           new ModeWord_type("Set parameter type flag",4,10,1,"Reserved for system use","","","0"),
           new ModeWord_type("Set parameter type flag",4,11,1,"Reserved","","","0"),
           new ModeWord_type("Set parameter type flag",4,12,1,"Reserved","","","0"),
            new ModeWord_type("Set parameter type flag",4,13,1,"Reserved","","","0"),
               new ModeWord_type("Set parameter type flag",4,14,1,"Reserved","","","0"),
               new ModeWord_type("Set parameter type flag",4,15,1,"Update Public Key","Not allowed","Allow","0"),
               new ModeWord_type("Set parameter type flag",4,16,1,"Reserved","","","0"),
               new ModeWord_type("Set parameter type flag",4,17,1,"Reserved","","","0"),
               new ModeWord_type("Set parameter type flag",4,18,1,"Reserved","","","0"),
               new ModeWord_type("Set parameter type flag",4,19,1,"Reserved","","","0"),
               new ModeWord_type("Set parameter type flag",4,20,1,"Reserved","","","0"),
               new ModeWord_type("Set parameter type flag",4,21,1,"Reserved","","","0"),
               new ModeWord_type("Set parameter type flag",4,22,1,"Reserved","","","0"),
               new ModeWord_type("Set parameter type flag",4,23,1,"Reserved","","","0"),
               new ModeWord_type("Set parameter type flag",4,24,1,"Reserved","","","0"),
               new ModeWord_type("Set parameter type flag",4,25,1,"Reserved","","","0"),
               new ModeWord_type("Set parameter type flag",4,26,1,"Reserved","","","0"),
               new ModeWord_type("Set parameter type flag",4,27,1,"Reserved","","","0"),
               new ModeWord_type("Set parameter type flag",4,28,1,"Reserved","","","0"),
               new ModeWord_type("Set parameter type flag",4,29,1,"Reserved","","","0"),
               new ModeWord_type("Set parameter type flag",4,30,1,"Reserved","","","0"),
               new ModeWord_type("Set parameter type flag",4,31,1,"Reserved","","","0"),


        };

        /// <summary>
        /// Four-byte data-return flag word: bits 0 to 19 each select one block of returned meter
        /// data when set, and bits 20 to 31 are reserved. Current-consumption info 1 to 4 sit at
        /// bits 3, 11, 12 and 13, which are not adjacent, so code that maps block numbers to bits
        /// needs this table rather than an offset.
        /// </summary>
        public static ModeWord_type[] MW_0002 = new ModeWord_type[] {
            new ModeWord_type("Data return type flag",4,0,1,"Meter Info Return","Not allowed","Allow","0"),
            new ModeWord_type("Data return type flag",4,1,1,"Client Info Return","Not allowed","Allow","0"),
            new ModeWord_type("Data return type flag",4,2,1,"Meter Basic Info 1 Return","Not allowed","Allow","0"),
            new ModeWord_type("Data return type flag",4,3,1,"Meter Current Consumption Info 1 Return","Not allowed","Allow","0"),
            new ModeWord_type("Data return type flag",4,4,1,"Meter Historical Water Consumption Info Return","Not allowed","Allow","0"),
            new ModeWord_type("Data return type flag",4,5,1,"Meter Historical Credit Consumption Info Return","Not allowed","Allow","0"),
            new ModeWord_type("Data return type flag",4,6,1,"Meter Basic Event Record Return","Not allowed","Allow","0"),
            new ModeWord_type("Data return type flag",4,7,1,"Installation Fee Parameter Return","Not allowed","Allow","0"),
            new ModeWord_type("Data return type flag",4,8,1,"Step Tariff Parameter Return","Not allowed","Allow","0"),
            new ModeWord_type("Data return type flag",4,9,1,"Friendly Function Parameter Return","Not allowed","Allow","0"),
            new ModeWord_type("Data return type flag",4,10,1,"Meter Basic Info 2 Return","Not allowed","Allow","0"),
            new ModeWord_type("Data return type flag",4,11,1,"Meter Current Consumption Info 2 Return","Not allowed","Allow","0"),
            new ModeWord_type("Data return type flag",4,12,1,"Meter Current Consumption Info 3 Return","Not allowed","Allow","0"),
            new ModeWord_type("Data return type flag",4,13,1,"Meter Current Consumption Info 4 Return","Not allowed","Allow","0"),
            new ModeWord_type("Data return type flag",4,14,1,"Meter Tamper Event Record Return","Not allowed","Allow","0"),
            new ModeWord_type("Data return type flag",4,15,1,"Meter Card Record Return","Not allowed","Allow","0"),
            new ModeWord_type("Data return type flag",4,16,1,"Display Settings Return","Not allowed","Allow","0"),
            new ModeWord_type("Data return type flag",4,17,1,"Meter Basic Info 3 Return","Not allowed","Allow","0"),
            new ModeWord_type("Data return type flag",4,18,1,"Meter Historical Water Consumption Info 2 Return","Not allowed","Allow","0"),
            new ModeWord_type("Data return type flag",4,19,1,"Meter Historical Credit Consumption Info 2 Return","Not allowed","Allow","0"),
            new ModeWord_type("Data return type flag",4,20,1,"Reserved","","","0"),
            new ModeWord_type("Data return type flag",4,21,1,"Reserved","","","0"),
            new ModeWord_type("Data return type flag",4,22,1,"Reserved","","","0"),
            new ModeWord_type("Data return type flag",4,23,1,"Reserved","","","0"),
            new ModeWord_type("Data return type flag",4,24,1,"Reserved","","","0"),
            new ModeWord_type("Data return type flag",4,25,1,"Reserved","","","0"),
            new ModeWord_type("Data return type flag",4,26,1,"Reserved","","","0"),
            new ModeWord_type("Data return type flag",4,27,1,"Reserved","","","0"),
            new ModeWord_type("Data return type flag",4,28,1,"Reserved","","","0"),
            new ModeWord_type("Data return type flag",4,29,1,"Reserved","","","0"),
            new ModeWord_type("Data return type flag",4,30,1,"Reserved","","","0"),
            new ModeWord_type("Data return type flag",4,31,1,"Reserved","","","0"),
            };

        /// <summary>
        /// Two-byte maintenance card action word: bits 0 to 6 each request one action when set
        /// ("Operation"). Bits 7 to 15 are reserved but still carry the Non-operation/Operation
        /// texts, unlike the empty texts of reserved bits in most tables.
        /// </summary>
        public static ModeWord_type[] MW_0003 = new ModeWord_type[] {
            new ModeWord_type("Maintenance card action type definition",2,0,1,"Set Client Category","Non-operation","Operation","0"),
            new ModeWord_type("Maintenance card action type definition",2,1,1,"Set Step Tariff","Non-operation","Operation","0"),
            new ModeWord_type("Maintenance card action type definition",2,2,1,"Set Friendly Function","Non-operation","Operation","0"),
            new ModeWord_type("Maintenance card action type definition",2,3,1,"Valve Test","Non-operation","Operation","0"),
            new ModeWord_type("Maintenance card action type definition",2,4,1,"Set Meter Clock","Non-operation","Operation","0"),
            new ModeWord_type("Maintenance card action type definition",2,5,1,"Close","Non-operation","Operation","0"),
            new ModeWord_type("Maintenance card action type definition",2,6,1,"Open","Non-operation","Operation","0"),
            new ModeWord_type("Maintenance card action type definition",2,7,1,"Reserved","Non-operation","Operation","0"),
            new ModeWord_type("Maintenance card action type definition",2,8,1,"Reserved","Non-operation","Operation","0"),
            new ModeWord_type("Maintenance card action type definition",2,9,1,"Reserved","Non-operation","Operation","0"),
            new ModeWord_type("Maintenance card action type definition",2,10,1,"Reserved","Non-operation","Operation","0"),
            new ModeWord_type("Maintenance card action type definition",2,11,1,"Reserved","Non-operation","Operation","0"),
            new ModeWord_type("Maintenance card action type definition",2,12,1,"Reserved","Non-operation","Operation","0"),
            new ModeWord_type("Maintenance card action type definition",2,13,1,"Reserved","Non-operation","Operation","0"),
            new ModeWord_type("Maintenance card action type definition",2,14,1,"Reserved","Non-operation","Operation","0"),
            new ModeWord_type("Maintenance card action type definition",2,15,1,"Reserved","Non-operation","Operation","0"),
            };
        /// <summary>
        /// Two-byte config card action word. Bits 0 to 2 choose how the meter is cleared and what
        /// happens to the manufacturer ID, and bit 4 resets the meter clock. Bit 3 and bits 5 to 15
        /// are reserved with empty texts.
        /// </summary>
        public static ModeWord_type[] MW_0004 = new ModeWord_type[] {
            new ModeWord_type("Config card action type definition",2,0,1,"Clear Meter And Set Manufacturer ID","Non-operation","Operation","0"),
            new ModeWord_type("Config card action type definition",2,1,1,"Clear Meter But Keep Manufacturer ID","Non-operation","Operation","0"),
            new ModeWord_type("Config card action type definition",2,2,1,"Clear Meter And Clear Manufacturer ID","Non-operation","Operation","0"),
            new ModeWord_type("Config card action type definition",2,3,1,"Reserved","","","0"),
            new ModeWord_type("Config card action type definition",2,4,1,"Reset Meter Clock","Non-operation","Operation","0"),

            new ModeWord_type("Config card action type definition",2,5,1,"Reserved","","","0"),
            new ModeWord_type("Config card action type definition",2,6,1,"Reserved","","","0"),
            new ModeWord_type("Config card action type definition",2,7,1,"Reserved","","","0"),

            new ModeWord_type("Config card action type definition",2,8,1,"Reserved","","","0"),
            new ModeWord_type("Config card action type definition",2,9,1,"Reserved","","","0"),
            new ModeWord_type("Config card action type definition",2,10,1,"Reserved","","","0"),
            new ModeWord_type("Config card action type definition",2,11,1,"Reserved","","","0"),

            new ModeWord_type("Config card action type definition",2,12,1,"Reserved","","","0"),
            new ModeWord_type("Config card action type definition",2,13,1,"Reserved","","","0"),
            new ModeWord_type("Config card action type definition",2,14,1,"Reserved","","","0"),
            new ModeWord_type("Config card action type definition",2,15,1,"Reserved","","","0"),

            };

        /// <summary>
        /// Two-byte multi-meter reading card word. Bits 0 to 8 select the data to read, with bit 8
        /// defaulting to "1" unlike the rest. Bits 14 and 15 form one two-bit return-data-version
        /// field, whose four codes are spread over the Eq0/Eq1 texts of its two rows.
        /// </summary>
        public static ModeWord_type[] MW_0005 = new ModeWord_type[] {
            new ModeWord_type("Multi-Meter reading card data type",2,0,1,"Step Tariff Reading","Not allowed","Allow","0"),
            new ModeWord_type("Multi-Meter reading card data type",2,1,1,"Installation Fee Reading","Not allowed","Allow","0"),
            new ModeWord_type("Multi-Meter reading card data type",2,2,1,"Friendly Function Parameter Reading","Not allowed","Allow","0"),
            new ModeWord_type("Multi-Meter reading card data type",2,3,1,"Client Information Reading","Not allowed","Allow","0"),
            new ModeWord_type("Multi-Meter reading card data type",2,4,1,"Last Recharge Info Reading","Not allowed","Allow","0"),
            new ModeWord_type("Multi-Meter reading card data type",2,5,1,"Meter Historical Water Consumption Reading","Not allowed","Allow","0"),
            new ModeWord_type("Multi-Meter reading card data type",2,6,1,"Meter Historical Credit Consumption Reading","Not allowed","Allow","0"),
            new ModeWord_type("Multi-Meter reading card data type",2,7,1,"Tamper Event Record Reading","Not allowed","Allow","0"),
            new ModeWord_type("Multi-Meter reading card data type",2,8,1,"Meter Basic Info 1 Reading","Not allowed","Allow","1"),
            new ModeWord_type("Multi-Meter reading card data type",2,9,1,"Reserved","","","0"),
            new ModeWord_type("Multi-Meter reading card data type",2,10,1,"Reserved","","","0"),
            new ModeWord_type("Multi-Meter reading card data type",2,11,1,"Reserved","","","0"),
            new ModeWord_type("Multi-Meter reading card data type",2,12,1,"Reserved","","","0"),
            new ModeWord_type("Multi-Meter reading card data type",2,13,1,"Reserved","","","0"),

            new ModeWord_type("Multi-Meter reading card data type",2,14,2,"Return Data version(Valid when data returned)","00 D15=0 D14=0 Version Information：","01 D15=0 D14=1","00"),
            new ModeWord_type("Multi-Meter reading card data type",2,15,0,"Return Data version(Valid when data returned)","02 D15=1,D14=0 ","11 D15=1 D14=1","0"),


            };

        /// <summary>
        /// Two-byte hardware status word: bits 0 to 8 each report the level of one detector input,
        /// "Low Level" when clear and "High Level" when set. Bits 9 to 15 are reserved.
        /// </summary>
        public static ModeWord_type[] MW_0006 = new ModeWord_type[] {
            new ModeWord_type("Meter hardware status info definition",2,0,1,"Open Cover Detection Status","Low Level","High Level","0"),
            new ModeWord_type("Meter hardware status info definition",2,1,1,"Remove Meter Detection Status","Low Level","High Level","0"),
            new ModeWord_type("Meter hardware status info definition",2,2,1,"Remove Battery Cover Detection Status","Low Level","High Level","0"),
            new ModeWord_type("Meter hardware status info definition",2,3,1,"Pulse Disconnection Detection Status","Low Level","High Level","0"),
            new ModeWord_type("Meter hardware status info definition",2,4,1,"Valve Disconnection Detection Status","Low Level","High Level","0"),
            new ModeWord_type("Meter hardware status info definition",2,5,1,"VTC Detection Status","Low Level","High Level","0"),
            new ModeWord_type("Meter hardware status info definition",2,6,1,"Magnetic Switch Detection Status","Low Level","High Level","0"),
            new ModeWord_type("Meter hardware status info definition",2,7,1,"Battery Detection Status","Low Level","High Level","0"),
            new ModeWord_type("Meter hardware status info definition",2,8,1,"Tilt Detection Status","Low Level","High Level","0"),
            new ModeWord_type("Meter hardware status info definition",2,9,1,"Reserved","","","0"),
            new ModeWord_type("Meter hardware status info definition",2,10,1,"Reserved","","","0"),
            new ModeWord_type("Meter hardware status info definition",2,11,1,"Reserved","","","0"),
            new ModeWord_type("Meter hardware status info definition",2,12,1,"Reserved","","","0"),
            new ModeWord_type("Meter hardware status info definition",2,13,1,"Reserved","","","0"),
            new ModeWord_type("Meter hardware status info definition",2,14,1,"Reserved","","","0"),
            new ModeWord_type("Meter hardware status info definition",2,15,1,"Reserved","","","0"),

            };

        /// <summary>
        /// Four-byte operation status word that mixes single flags with two-bit fields at bits 0–1,
        /// 2–3, 5–6, 8–9, 10–11, 14–15 and 30–31, each marked by MW_Bitlen 2 then 0. Some two-bit
        /// fields list only three codes and leave one text empty, for example the force valve
        /// control field at bits 2–3.
        /// </summary>
        public static ModeWord_type[] MW_0007 = new ModeWord_type[] {
            new ModeWord_type("Meter operation status definition",4,0,2,"Valve Status","D1=0 D0=0 Open","D1=0 D0=1 Close","0"),
            new ModeWord_type("Meter operation status definition",4,1,0,"Valve Status","D1=1 D0=0 Part Open","D1=1 D0=1 Abnormal","0"),

            new ModeWord_type("Meter operation status definition",4,2,2,"Force Valve Control Status","D3=0 D2=0 No Forced Valve Control","D3=0 D2=1 Forced Valve Open","0"),
            new ModeWord_type("Meter operation status definition",4,3,0,"Force Valve Control Status","D3=1 D2=0Forced Valve Close","","0"),

            new ModeWord_type("Meter operation status definition",4,4,1,"Operation Status","In Factory","Out Factory","0"),
            new ModeWord_type("Meter operation status definition",4,5,2,"Payment Mode","D6=0 D5=0 Prepaid Credit Mode","D6=0 D5=1 Prepaid Consumption Mode ","0"),
            new ModeWord_type("Meter operation status definition",4,6,0,"Payment Mode","D6=1 D5=0 Not Prepaid ","D6=1 D5=1 Postpaid","0"),
            new ModeWord_type("Meter operation status definition",4,7,1,"Ultrasonic Metering Module Communication Abnormality","Normal","Abnormal","0"),
            new ModeWord_type("Meter operation status definition",4,8,2,"Prepaid Status","D9=0 D8=0 Manufacturing Status","D9=0 D8=1 Pending Installation Status","0"),
            new ModeWord_type("Meter operation status definition",4,9,0,"Prepaid Status","D9=1 D8=0 Running Status","","0"),

            new ModeWord_type("Meter operation status definition",4,10,2,"Battery Voltage Indicator","D10=0 D11=0: Metering Battery Voltage Normal",
                "D10=0 D11=1: Undervoltage Shutdown Threshold < Metering Battery Voltage <=Undervoltage Alert Threshold","0"),
            new ModeWord_type("Meter operation status definition",4,11,0,"Battery Voltage Indicator","D10=1 D11=1: Metering Battery Voltage ≤ Undervoltage Shutdown Threshold","","0"),
            new ModeWord_type("Meter operation status definition",4,12,1,"Remove Metering Battery","Not Removed","Removed","0"),
            new ModeWord_type("Meter operation status definition",4,13,1,"Reserved","","","0"),
            new ModeWord_type("Meter operation status definition",4,14,2,"Reserved","","","0"),
            new ModeWord_type("Meter operation status definition",4,15,0,"Reserved","","","0"),
            new ModeWord_type("Meter operation status definition",4,16,1,"Meter Lock Status","Non-Locked Meter Shut-Off Status","Locked Meter Shut-Off Status","0"),
            new ModeWord_type("Meter operation status definition",4,17,1,"Reserved","","","0"),
            new ModeWord_type("Meter operation status definition",4,18,1,"Disable Meter Status","disabled","Enabled","0"),
            new ModeWord_type("Meter operation status definition",4,19,1,"Enable Meter Status","disabled","Enabled","0"),
            new ModeWord_type("Meter operation status definition",4,20,1,"Reserved","","","0"),

            new ModeWord_type("Meter operation status definition",4,21,1,"Step Tariff =0 Status","Non-Zero Price Table Shut-Off Status","Zero Price Table Shut-Off Status","0"),
            new ModeWord_type("Meter operation status definition",4,22,1,"Reset Meter Clock Status","Non-Reset Meter Time Shut-Off Status","Reset Meter Time Shut-Off Status","0"),

            new ModeWord_type("Meter operation status definition",4,23,1,"Reserved","","","0"),
            new ModeWord_type("Meter operation status definition",4,24,1,"Reserved","","","0"),
            new ModeWord_type("Meter operation status definition",4,25,1,"Reserved","","","0"),
            new ModeWord_type("Meter operation status definition",4,26,1,"Reserved","","","0"),
            new ModeWord_type("Meter operation status definition",4,27,1,"Reserved","","","0"),
            new ModeWord_type("Meter operation status definition",4,28,1,"Reserved","","","0"),
            new ModeWord_type("Meter operation status definition",4,29,1,"Reserved","","","0"),
            new ModeWord_type("Meter operation status definition",4,30,2,"Reserved","","","0"),
            new ModeWord_type("Meter operation status definition",4,31,0,"Reserved","","","0"),

            };
        /// <summary>
        /// Four-byte alarm word in which most bits are single "Not have"/"Have" alarms. Bits 8–9
        /// (battery voltage) and 10–11 (prepaid credit limit) are two-bit fields whose four states
        /// are split across their two rows: high bit 0 on the first row and high bit 1 on the
        /// second.
        /// </summary>
        public static ModeWord_type[] MW_0008 = new ModeWord_type[] {
            new ModeWord_type("Meter alarm info definiton",4,0,1,"Magnetic Tamper","Not have","Have","0"),
            new ModeWord_type("Meter alarm info definiton",4,1,1,"Empty Pipe","Not have","Have","0"),
            new ModeWord_type("Meter alarm info definiton",4,2,1,"M-Day Without Water Consumption","Not have","Have","0"),
            new ModeWord_type("Meter alarm info definiton",4,3,1,"Reverse Flow","Not have","Have","0"),


            new ModeWord_type("Meter alarm info definiton",4,4,1,"Valve Leakage","Not have","Have","0"),
            new ModeWord_type("Meter alarm info definiton",4,5,1,"Valve Fault","Not have","Have","0"),
            new ModeWord_type("Meter alarm info definiton",4,6,1,"Remove Meter","Not have","Have","0"),
            new ModeWord_type("Meter alarm info definiton",4,7,1,"Open Cover","Not have","Have","0"),
            new ModeWord_type("Meter alarm info definiton",4,8,2,"Battery Voltage Status",
                "D9=0 D8=0 Battery voltage normal, battery voltage > Undervoltage Alert 1",
                "D9=0 D8=1 Undervoltage Alert 2 < Battery voltage <= Undervoltage Alert 1","0"),
            new ModeWord_type("Meter alarm info definiton",4,9,0,"Battery Voltage Status",
                "D9=1 D8=0 Undervoltage Shutdown Threshold < Battery voltage <=Undervoltage Alert 2",
                "D9=1 D8=1 Battery voltage <= Undervoltage Shutdown Threshold","0"),
            new ModeWord_type("Meter alarm info definiton",4,10,2,"Prepaid Credit Limit Alarm",
                "D11=0  D10=0   Normal(Remaining value > Alarm limit)",
                "D11=0 D10=1 0 < Remaining value <= Alarm limit","0"),
            new ModeWord_type("Meter alarm info definiton",4,11,0,"Prepaid Credit Limit Alarm",
                "D11=1  D10=0  Remaining value <= 0 but the credit limit is not fully used",
                "D11=1 D10=1 Remaining value <= 0 and the credit limit has been fully used","0"),
            new ModeWord_type("Meter alarm info definiton",4,12,1,"Continuous Water Leakage","Not have","Have","0"),
            new ModeWord_type("Meter alarm info definiton",4,13,1,"Overflow Limit 1","Not have","Have","0"),
            new ModeWord_type("Meter alarm info definiton",4,14,1,"Sampling Abnormal","Not have","Have","0"),
            new ModeWord_type("Meter alarm info definiton",4,15,1,"Battery Cover Open","Not have","Have","0"),
            new ModeWord_type("Meter alarm info definiton",4,16,1,"Sampling Disconnection","Not have","Have","0"),
            new ModeWord_type("Meter alarm info definiton",4,17,1,"Valve Disconnection","Not have","Have","0"),
            new ModeWord_type("Meter alarm info definiton",4,18,1,"Battery Remove","Not have","Have","0"),
            new ModeWord_type("Meter alarm info definiton",4,19,1,"Monthly Consumption Reach Limit","Not have","Have","0"),
            new ModeWord_type("Meter alarm info definiton",4,20,1,"Level 1 Rapid Leakage","Not have","Have","0"),
            new ModeWord_type("Meter alarm info definiton",4,21,1,"Level 2 Rapid Leakage","Not have","Have","0"),
            new ModeWord_type("Meter alarm info definiton",4,22,1,"Meter Tilt Fault","Not have","Have","0"),
            new ModeWord_type("Meter alarm info definiton",4,23,1,"Level 2 Remaining Value Alarm","Not have","Have","0"),
            new ModeWord_type("Meter alarm info definiton",4,24,1,"Module Cover Removal Fault","Not have","Have","0"),
            new ModeWord_type("Meter alarm info definiton",4,25,1,"Temperature Sensor Fault","Not have","Have","0"),
            new ModeWord_type("Meter alarm info definiton",4,26,1,"Low Temperature Alert","Not have","Have","0"),
            new ModeWord_type("Meter alarm info definiton",4,27,1,"High Temperature Alert","Not have","Have","0"),
            new ModeWord_type("Meter alarm info definiton",4,28,1,"Level 2 Overflow","Not have","Have","0"),
            new ModeWord_type("Meter alarm info definiton",4,29,1,"Magnetic Switch Alarm","Not have","Have","0"),
            new ModeWord_type("Meter alarm info definiton",4,30,1,"Valve Close Fault","Not have","Have","0"),
            new ModeWord_type("Meter alarm info definiton",4,31,1,"Valve Open Fault","Not have","Have","0"),

            };
        /// <summary>
        /// One-byte alarm byte for a multi-meter reading card: bit 0 is battery, bit 1 is valve and
        /// bit 2 is valve fault, with bits 3 to 7 reserved. Bit 0 reads "undervoltage" when clear
        /// and "Normal" when set and defaults to "1", the reverse sense of most flags here.
        /// </summary>
        public static ModeWord_type[] MW_0009 = new ModeWord_type[] {
            new ModeWord_type("Multi-Meter reading card alarm definition",1,0,1,"Battery Voltage Status","undervoltage","Normal","1"),
            new ModeWord_type("Multi-Meter reading card alarm definition",1,1,1,"Valve Status","Close Valve","Open Valve","0"),
            new ModeWord_type("Multi-Meter reading card alarm definition",1,2,1,"Valve Fault","Not have","Have","0"),
            new ModeWord_type("Multi-Meter reading card alarm definition",1,3,1,"Reserved","","","0"),
            new ModeWord_type("Multi-Meter reading card alarm definition",1,4,1,"Reserved","","","0"),
            new ModeWord_type("Multi-Meter reading card alarm definition",1,5,1,"Reserved","","","0"),
            new ModeWord_type("Multi-Meter reading card alarm definition",1,6,1,"Reserved","","","0"),
            new ModeWord_type("Multi-Meter reading card alarm definition",1,7,1,"Reserved","","","0"),

            };

        /// <summary>
        /// Second one-byte layout under the same MW_ENName as MW_0009. It splits the valve fault
        /// into a close fault at bit 2 and an open fault at bit 3, and defaults bit 0 to "0". A
        /// reader must choose between the two tables by context, since the name text is identical.
        /// </summary>
        public static ModeWord_type[] MW_0010 = new ModeWord_type[] {
            new ModeWord_type("Multi-Meter reading card alarm definition",1,0,1,"Battery Voltage Status","undervoltage","Normal","0"),
            new ModeWord_type("Multi-Meter reading card alarm definition",1,1,1,"Valve Status","Close Valve","Open Valve","0"),
            new ModeWord_type("Multi-Meter reading card alarm definition",1,2,1,"Valve Close Fault","Not have","Have","0"),
            new ModeWord_type("Multi-Meter reading card alarm definition",1,3,1,"Valve Open Fault","Not have","Have","0"),
            new ModeWord_type("Multi-Meter reading card alarm definition",1,4,1,"Reserved","","","0"),
            new ModeWord_type("Multi-Meter reading card alarm definition",1,5,1,"Reserved","","","0"),
            new ModeWord_type("Multi-Meter reading card alarm definition",1,6,1,"Reserved","","","0"),
            new ModeWord_type("Multi-Meter reading card alarm definition",1,7,1,"Reserved","","","0"),
            };
        /// <summary>
        /// Four-byte clear-fault permission word: bits 0 to 15 each permit clearing one alarm or
        /// tamper state when set, and bits 16 to 31 are reserved.
        /// </summary>
        public static ModeWord_type[] MW_0011 = new ModeWord_type[] {
            new ModeWord_type("Clear Fault flag definition",4,0,1,"Clear Magnetic Tamper","Not allowed","Allow","0"),
            new ModeWord_type("Clear Fault flag definition",4,1,1,"Clear Remove Meter Alarm","Not allowed","Allow","0"),
            new ModeWord_type("Clear Fault flag definition",4,2,1,"Clear Open Cover Tamper","Not allowed","Allow","0"),
            new ModeWord_type("Clear Fault flag definition",4,3,1,"Clear Battery Cover Open Tamper","Not allowed","Allow","0"),
            new ModeWord_type("Clear Fault flag definition",4,4,1,"Clear Reverse Flow Tamper","Not allowed","Allow","0"),
            new ModeWord_type("Clear Fault flag definition",4,5,1,"Clear Valve Fault Alarm","Not allowed","Allow","0"),
            new ModeWord_type("Clear Fault flag definition",4,6,1,"Clear Continuous Water Leakage Alarm","Not allowed","Allow","0"),
            new ModeWord_type("Clear Fault flag definition",4,7,1,"Clear Battery Cover/Battery Low Voltage Alarm","Not allowed","Allow","0"),
            new ModeWord_type("Clear Fault flag definition",4,8,1,"Clear Sampling Abnormal Alarm","Not allowed","Allow","0"),
            new ModeWord_type("Clear Fault flag definition",4,9,1,"Clear Sampling Disconnection Alarm","Not allowed","Allow","0"),
            new ModeWord_type("Clear Fault flag definition",4,10,1,"Clear Valve Disconnection Alarm","Not allowed","Allow","0"),
            new ModeWord_type("Clear Fault flag definition",4,11,1,"Clear Overflow Alarm","Not allowed","Allow","0"),
            new ModeWord_type("Clear Fault flag definition",4,12,1,"Clear M-Day Without Consumption Alarm","Not allowed","Allow","0"),
            new ModeWord_type("Clear Fault flag definition",4,13,1,"Is Rapid Leakage Clearance Allowed?","Not allowed","Allow","0"),
            new ModeWord_type("Clear Fault flag definition",4,14,1,"Is Meter Tilt Clearance Allowed?","Not allowed","Allow","0"),
            new ModeWord_type("Clear Fault flag definition",4,15,1,"Is Module Cover Removal Fault Clearance Allowed?","Not allowed","Allow","0"),
            new ModeWord_type("Clear Fault flag definition",4,16,1,"Reserved","","","0"),
            new ModeWord_type("Clear Fault flag definition",4,17,1,"Reserved","","","0"),
            new ModeWord_type("Clear Fault flag definition",4,18,1,"Reserved","","","0"),
            new ModeWord_type("Clear Fault flag definition",4,19,1,"Reserved","","","0"),
            new ModeWord_type("Clear Fault flag definition",4,20,1,"Reserved","","","0"),
            new ModeWord_type("Clear Fault flag definition",4,21,1,"Reserved","","","0"),
            new ModeWord_type("Clear Fault flag definition",4,22,1,"Reserved","","","0"),
            new ModeWord_type("Clear Fault flag definition",4,23,1,"Reserved","","","0"),
            new ModeWord_type("Clear Fault flag definition",4,24,1,"Reserved","","","0"),
            new ModeWord_type("Clear Fault flag definition",4,25,1,"Reserved","","","0"),
            new ModeWord_type("Clear Fault flag definition",4,26,1,"Reserved","","","0"),
            new ModeWord_type("Clear Fault flag definition",4,27,1,"Reserved","","","0"),
            new ModeWord_type("Clear Fault flag definition",4,28,1,"Reserved","","","0"),
            new ModeWord_type("Clear Fault flag definition",4,29,1,"Reserved","","","0"),
            new ModeWord_type("Clear Fault flag definition",4,30,1,"Reserved","","","0"),
            new ModeWord_type("Clear Fault flag definition",4,31,1,"Reserved","","","0"),
            };

        /// <summary>
        /// Four-byte valve control status word 1, in which each labelled bit flags one reason the
        /// valve logic asks to close ("Need close valve" when set). The valve open and valve close
        /// records RT_0019 and RT_0020 name this table in the extra value of their field "05".
        /// </summary>
        public static ModeWord_type[] MW_0012 = new ModeWord_type[] {
            new ModeWord_type("Valve cotrol status flag definition 1",4,0,1,"Low Battery Voltage-Valve Control","No need close valve","Need close valve","0"),
            new ModeWord_type("Valve cotrol status flag definition 1",4,1,1,"Auto Mantain Valve Open","No need close valve","Need close valve","0"),
            new ModeWord_type("Valve cotrol status flag definition 1",4,2,1,"Auto Mantain Valve Close","No need close valve","Need close valve","0"),
            new ModeWord_type("Valve cotrol status flag definition 1",4,3,1,"Force Vlave Open","No need close valve","Need close valve","0"),
            new ModeWord_type("Valve cotrol status flag definition 1",4,4,1,"Force Vlave Close","No need close valve","Need close valve","0"),
            new ModeWord_type("Valve cotrol status flag definition 1",4,5,1,"Low Credit Limit Valve-Control","No need close valve","Need close valve","0"),
            new ModeWord_type("Valve cotrol status flag definition 1",4,6,1,"Overdraft Reminder-Valve Control","No need close valve","Need close valve","0"),
            new ModeWord_type("Valve cotrol status flag definition 1",4,7,1,"Magnetic Tamper-Valve Control","No need close valve","Need close valve","0"),

            new ModeWord_type("Valve cotrol status flag definition 1",4,8,1,"Reserved","","","0"),

            new ModeWord_type("Valve cotrol status flag definition 1",4,9,1,"M-Day Without Consumption-Valve Control","No need close valve","Need close valve","0"),
            new ModeWord_type("Valve cotrol status flag definition 1",4,10,1,"Remove Meter Tamper-Valve Control","No need close valve","Need close valve","0"),
            new ModeWord_type("Valve cotrol status flag definition 1",4,11,1,"Open Cover Tamper-Valve Control","No need close valve","Need close valve","0"),
            new ModeWord_type("Valve cotrol status flag definition 1",4,12,1,"Close Valve Requirement due to Level 1 Overflow","No need close valve","Need close valve","0"),
            new ModeWord_type("Valve cotrol status flag definition 1",4,13,1,"Reverse Flow-Valve Control","No need close valve","Need close valve","0"),
            new ModeWord_type("Valve cotrol status flag definition 1",4,14,1,"Reserved","No need close valve","Need close valve","0"),
            new ModeWord_type("Valve cotrol status flag definition 1",4,15,1,"Non Working Day-Valve Control","No need close valve","Need close valve","0"),
            new ModeWord_type("Valve cotrol status flag definition 1",4,16,1,"Friendly Time-Valve Control","No need close valve","Need close valve","0"),
            new ModeWord_type("Valve cotrol status flag definition 1",4,17,1,"Continuous Water Leakage-Valve Control","No need close valve","Need close valve","0"),
            new ModeWord_type("Valve cotrol status flag definition 1",4,18,1,"Sampling Abnormal-Valve Control","No need close valve","Need close valve","0"),
            new ModeWord_type("Valve cotrol status flag definition 1",4,19,1,"Monthly Consumption Limit-Valve Control","No need close valve","Need close valve","0"),
            new ModeWord_type("Valve cotrol status flag definition 1",4,20,1,"Battery Cover Open-Vlave Control","No need close valve","Need close valve","0"),
            new ModeWord_type("Valve cotrol status flag definition 1",4,21,1,"Reserved","","","0"),
            new ModeWord_type("Valve cotrol status flag definition 1",4,22,1,"Reserved","","","0"),
            new ModeWord_type("Valve cotrol status flag definition 1",4,23,1,"Reserved","","","0"),
            new ModeWord_type("Valve cotrol status flag definition 1",4,24,1,"Reserved for Lock Meter-Valve Control","No need close valve","Need close valve","0"),
            new ModeWord_type("Valve cotrol status flag definition 1",4,25,1,"Tamper but without clear fault status-Valve Control","No need close valve","Need close valve","0"),
            new ModeWord_type("Valve cotrol status flag definition 1",4,26,1,"Sampling Disconnection-Valve Control","No need close valve","Need close valve","0"),
            new ModeWord_type("Valve cotrol status flag definition 1",4,27,1,"Valve Disconnection--Valve Control","No need close valve","Need close valve","0"),
            new ModeWord_type("Valve cotrol status flag definition 1",4,28,1,"Remote Valve Open-Valve Control","No need close valve","Need close valve","0"),
            new ModeWord_type("Valve cotrol status flag definition 1",4,29,1,"Remote Valve Close-Valve Control","No need close valve","Need close valve","0"),
            new ModeWord_type("Valve cotrol status flag definition 1",4,30,1,"Overdraft Reminder in Friendly time-Valve Control","No need close valve","Need close valve","0"),
            new ModeWord_type("Valve cotrol status flag definition 1",4,31,1,"Reserved","","","0"),

            };

        /// <summary>
        /// Four-byte valve control status word 2, the companion of MW_0012 named by field "06" of
        /// RT_0019 and RT_0020. Bits 0 to 5, 7, 8 and 31 flag further close-valve reasons, and the
        /// other bits are reserved.
        /// </summary>
        public static ModeWord_type[] MW_0013 = new ModeWord_type[] {
            new ModeWord_type("Valve cotrol status flag definition 2",4,0,1,"Step Tariff =0 -Valve Control","No need close valve","Need close valve","0"),
            new ModeWord_type("Valve cotrol status flag definition 2",4,1,1,"Reset Meter Clock -Valve Control","No need close valve","Need close valve","0"),
            new ModeWord_type("Valve cotrol status flag definition 2",4,2,1,"Level 1 Fast Leakage-Valve Control","No need close valve","Need close valve","0"),
            new ModeWord_type("Valve cotrol status flag definition 2",4,3,1,"Level 2 Fast Leakage-Valve Control","No need close valve","Need close valve","0"),
            new ModeWord_type("Valve cotrol status flag definition 2",4,4,1,"Meter Tilt Alarm-Valave Control","No need close valve","Need close valve","0"),
            new ModeWord_type("Valve cotrol status flag definition 2",4,5,1,"Request to Close Valve Due to Insufficient Metering Battery Power","No need close valve","Need close valve","0"),
            new ModeWord_type("Valve cotrol status flag definition 2",4,6,1,"Reserved","","","0"),
            new ModeWord_type("Valve cotrol status flag definition 2",4,7,1,"Request to Close Valve Due to Module Cover Removal","No need close valve","Need close valve","0"),
            new ModeWord_type("Valve cotrol status flag definition 2",4,8,1,"Request to Close Valve Due to Level 2 Flow Overload","No need close valve","Need close valve","0"),
            new ModeWord_type("Valve cotrol status flag definition 2",4,9,1,"Reserved","","","0"),
            new ModeWord_type("Valve cotrol status flag definition 2",4,10,1,"Reserved","","","0"),
            new ModeWord_type("Valve cotrol status flag definition 2",4,11,1,"Reserved","","","0"),
            new ModeWord_type("Valve cotrol status flag definition 2",4,12,1,"Reserved","","","0"),
            new ModeWord_type("Valve cotrol status flag definition 2",4,13,1,"Reserved","","","0"),
            new ModeWord_type("Valve cotrol status flag definition 2",4,14,1,"Reserved","","","0"),
            new ModeWord_type("Valve cotrol status flag definition 2",4,15,1,"Reserved","","","0"),
            new ModeWord_type("Valve cotrol status flag definition 2",4,16,1,"Reserved","","","0"),
            new ModeWord_type("Valve cotrol status flag definition 2",4,17,1,"Reserved","","","0"),
            new ModeWord_type("Valve cotrol status flag definition 2",4,18,1,"Reserved","","","0"),

            new ModeWord_type("Valve cotrol status flag definition 2",4,19,1,"Reserved","","","0"),
            new ModeWord_type("Valve cotrol status flag definition 2",4,20,1,"Reserved","","","0"),
            new ModeWord_type("Valve cotrol status flag definition 2",4,21,1,"Reserved","","","0"),
            new ModeWord_type("Valve cotrol status flag definition 2",4,22,1,"Reserved","","","0"),
            new ModeWord_type("Valve cotrol status flag definition 2",4,23,1,"Reserved","","","0"),
            new ModeWord_type("Valve cotrol status flag definition 2",4,24,1,"Reserved","","","0"),
            new ModeWord_type("Valve cotrol status flag definition 2",4,25,1,"Reserved","","","0"),
            new ModeWord_type("Valve cotrol status flag definition 2",4,26,1,"Reserved","","","0"),
            new ModeWord_type("Valve cotrol status flag definition 2",4,27,1,"Reserved","","","0"),
            new ModeWord_type("Valve cotrol status flag definition 2",4,28,1,"Reserved","","","0"),
            new ModeWord_type("Valve cotrol status flag definition 2",4,29,1,"Reserved","","","0"),
            new ModeWord_type("Valve cotrol status flag definition 2",4,30,1,"Reserved","","","0"),
            new ModeWord_type("Valve cotrol status flag definition 2",4,31,1,"Close Valve Requirement after N Days of Recharge","No need close valve","Need close valve","0"),

            };
        /// <summary>
        /// One-byte monthly deduction word: bits 0 to 3 each switch one deduction rule, with
        /// Chinese texts for clear and set, and bits 4 to 7 are reserved.
        /// </summary>
        public static ModeWord_type[] MW_0014 = new ModeWord_type[] {
            new ModeWord_type("Monthly deduction parameter definition",1,0,1,"Monthly Fixed Fee Deduction","不进行总的月扣费金额1扣费 ","进行总的月扣费金额1扣费","0"),
            new ModeWord_type("Monthly deduction parameter definition",1,1,1,"Per Unit Fee Deduction","不进行总的月扣费金额2扣费","进行总的月扣费金额2扣费","0"),
            new ModeWord_type("Monthly deduction parameter definition",1,2,1,"Step Fee Dedeuction","不进行扣费","进行扣费","0"),
            new ModeWord_type("Monthly deduction parameter definition",1,3,1,"Include No. of Unit in Calculation","不进行扣费","进行扣费","0"),
            new ModeWord_type("Monthly deduction parameter definition",1,4,1,"Reserved","","","0"),
            new ModeWord_type("Monthly deduction parameter definition",1,5,1,"Reserved","","","0"),
            new ModeWord_type("Monthly deduction parameter definition",1,6,1,"Reserved","","","0"),
            new ModeWord_type("Monthly deduction parameter definition",1,7,1,"Reserved","","","0"),

            };

        /// <summary>
        /// One-byte workday mask: bits 0 to 6 stand for Saturday through Friday in that order, so
        /// Saturday is bit 0 and Monday is bit 2. A set bit marks a work day, and bit 7 is
        /// reserved. Example: 0x7C sets bits 2 to 6, Monday to Friday.
        /// </summary>
        public static ModeWord_type[] MW_0015 = new ModeWord_type[] {
            new ModeWord_type("Working day and Weekend definition",1,0,1,"Saturday","Rest day","Work day","0"),
            new ModeWord_type("Working day and Weekend definition",1,1,1,"Sunday","Rest day","Work day","0"),
            new ModeWord_type("Working day and Weekend definition",1,2,1,"Monday","Rest day","Work day","0"),
            new ModeWord_type("Working day and Weekend definition",1,3,1,"Tuesday","Rest day","Work day","0"),
            new ModeWord_type("Working day and Weekend definition",1,4,1,"Wednesday","Rest day","Work day","0"),
            new ModeWord_type("Working day and Weekend definition",1,5,1,"Thursday","Rest day","Work day","0"),
            new ModeWord_type("Working day and Weekend definition",1,6,1,"Friday","Rest day","Work day","0"),
            new ModeWord_type("Working day and Weekend definition",1,7,1,"Reserved","","","0"),

            };

        /// <summary>
        /// Four-byte other-parameter setting word 1. Each set bit says the matching threshold or
        /// detection switch is being written ("Setting"), and a clear bit means "Do not set"; only
        /// bit 30 is reserved.
        /// </summary>
        public static ModeWord_type[] MW_0016 = new ModeWord_type[] {
            new ModeWord_type("Other Parameter Setting definition 1",4,0,1,"M-Day Without Water Consumption Limit Setting","Do not set","Setting","0"),
            new ModeWord_type("Other Parameter Setting definition 1",4,1,1,"Reverse Flow Limit Setting","Do not set","Setting","0"),
            new ModeWord_type("Other Parameter Setting definition 1",4,2,1,"Valve Auto Manain Date Setting","Do not set","Setting","0"),
            new ModeWord_type("Other Parameter Setting definition 1",4,3,1,"Open Cover Detection Setting","Do not set","Setting","0"),
            new ModeWord_type("Other Parameter Setting definition 1",4,4,1,"Remove Meter Detection Setting","Do not set","Setting","0"),
            new ModeWord_type("Other Parameter Setting definition 1",4,5,1,"Battery Cover Open Detection Setting","Do not set","Setting","0"),
            new ModeWord_type("Other Parameter Setting definition 1",4,6,1,"Continuous Water Leakage Detection Setting","Do not set","Setting","0"),
            new ModeWord_type("Other Parameter Setting definition 1",4,7,1,"Friendly Function Setting","Do not set","Setting","0"),
            new ModeWord_type("Other Parameter Setting definition 1",4,8,1,"Pulse Disconnection Detection Setting","Do not set","Setting","0"),
            new ModeWord_type("Other Parameter Setting definition 1",4,9,1,"Valve Disconnection Detection Setting","Do not set","Setting","0"),
            new ModeWord_type("Other Parameter Setting definition 1",4,10,1,"Valve Leakage Limit Setting","Do not set","Setting","0"),
            new ModeWord_type("Other Parameter Setting definition 1",4,11,1,"Magnetic Tamper Detection Setting","Do not set","Setting","0"),
            new ModeWord_type("Other Parameter Setting definition 1",4,12,1,"Battery Remove Detection Setting","Do not set","Setting","0"),
            new ModeWord_type("Other Parameter Setting definition 1",4,13,1,"Reverse Flow Detection Setting","Do not set","Setting","0"),
            new ModeWord_type("Other Parameter Setting definition 1",4,14,1,"Sampling Abnormal Detection Setting","Do not set","Setting","0"),
            new ModeWord_type("Other Parameter Setting definition 1",4,15,1,"Valve Leakage Detection Setting","Do not set","Setting","0"),
            new ModeWord_type("Other Parameter Setting definition 1",4,16,1,"M-Day Without Water Consumption Detection Setting","Do not set","Setting","0"),
            new ModeWord_type("Other Parameter Setting definition 1",4,17,1,"Overflow Detection Setting","Do not set","Setting","0"),
            new ModeWord_type("Other Parameter Setting definition 1",4,18,1,"Overflow Limit Setting","Do not set","Setting","0"),
            new ModeWord_type("Other Parameter Setting definition 1",4,19,1,"Credit Reach to 0, Close Valve Function Setting (When meter has overdraft enabled)","Do not set","Setting","0"),
            new ModeWord_type("Other Parameter Setting definition 1",4,20,1,"LCD triggerd only by card at Outfactory mode Setting","Do not set","Setting","0"),
            new ModeWord_type("Other Parameter Setting definition 1",4,21,1,"Reverse Flow with Volume Limit Setting","Do not set","Setting","0"),
            new ModeWord_type("Other Parameter Setting definition 1",4,22,1,"Reverse Flow with Time Limit Setting","Do not set","Setting","0"),
            new ModeWord_type("Other Parameter Setting definition 1",4,23,1,"Magnetic Swtich Detection Setting","Do not set","Setting","0"),
            new ModeWord_type("Other Parameter Setting definition 1",4,24,1,"Meter Tilt Detection Function Enable Flag Setting","Do not set","Setting","0"),
            new ModeWord_type("Other Parameter Setting definition 1",4,25,1,"Rapid Leakage Detection Function Enable Flag Setting","Do not set","Setting","0"),
            new ModeWord_type("Other Parameter Setting definition 1",4,26,1,"Level 1 Rapid Leakage Time Threshold Setting","Do not set","Setting","0"),
            new ModeWord_type("Other Parameter Setting definition 1",4,27,1,"Level 2 Rapid Leakage Time Threshold Setting","Do not set","Setting","0"),
            new ModeWord_type("Other Parameter Setting definition 1",4,28,1,"Continuous Running Water Leakage Time Threshold Setting","Do not set","Setting","0"),
            new ModeWord_type("Other Parameter Setting definition 1",4,29,1,"Meter Fault Detection Enable Flag Setting","Do not set","Setting","0"),
            new ModeWord_type("Other Parameter Setting definition 1",4,30,1,"Reserved","","","0"),
            new ModeWord_type("Other Parameter Setting definition 1",4,31,1,"Maximum Consecutive Judgment Times for Meter Head Magnetic Interference Setting","Do not set","Setting","0"),

         };

        /// <summary>
        /// Four-byte other-parameter setting word 2, with the same Do not set/Setting sense as
        /// MW_0016; bits 9, 10, 14, 15 and 29 are reserved. Bits 0 to 8, 11 and 12 carry nearly the
        /// same close-valve labels as the same bits of MW_0018.
        /// </summary>
        public static ModeWord_type[] MW_0017 = new ModeWord_type[] {
            new ModeWord_type("Other Parameter Setting definition 2",4,0,1,"Battery Cover Open-Close Valve Setting","Do not set","Setting","0"),
            new ModeWord_type("Other Parameter Setting definition 2",4,1,1,"Remove Meter-Close Valve Setting","Do not set","Setting","0"),
            new ModeWord_type("Other Parameter Setting definition 2",4,2,1,"Open Cover-Close Valve Setting","Do not set","Setting","0"),
            new ModeWord_type("Other Parameter Setting definition 2",4,3,1,"Pulse Disconnection-Close Valve Setting","Do not set","Setting","0"),
            new ModeWord_type("Other Parameter Setting definition 2",4,4,1,"Valve Disconnection-Close Valve Setting","Do not set","Setting","0"),
            new ModeWord_type("Other Parameter Setting definition 2",4,5,1,"Reverse Flow-Close Valve Setting","Do not set","Setting","0"),
            new ModeWord_type("Other Parameter Setting definition 2",4,6,1,"Meter Tilt Fault Shut-Off Enable Flag Setting","Do not set","Setting","0"),
            new ModeWord_type("Other Parameter Setting definition 2",4,7,1,"Continuous Water Leakage-Close Valve Setting","Do not set","Setting","0"),
            new ModeWord_type("Other Parameter Setting definition 2",4,8,1,"Overflow-Close Valve Setting","Do not set","Setting","0"),
            new ModeWord_type("Other Parameter Setting definition 2",4,9,1,"Reserved","","","0"),
            new ModeWord_type("Other Parameter Setting definition 2",4,10,1,"Reserved","","","0"),
            new ModeWord_type("Other Parameter Setting definition 2",4,11,1,"Monthly Consumption Reach Limit-Close Valve Setting","Do not set","Setting","0"),
            new ModeWord_type("Other Parameter Setting definition 2",4,12,1,"M-Day Without Consumption-Close Valve Setting","Do not set","Setting","0"),
            new ModeWord_type("Other Parameter Setting definition 2",4,13,1,"Module Cover Removal Valve Close Enable Flag Setting","Do not set","Setting","0"),
            new ModeWord_type("Other Parameter Setting definition 2",4,14,1,"Reserved","","","0"),
            new ModeWord_type("Other Parameter Setting definition 2",4,15,1,"Reserved","","","0"),
            new ModeWord_type("Other Parameter Setting definition 2",4,16,1,"Module Cover Removal Detection Enable Flag Setting","Do not set","Setting","0"),
            new ModeWord_type("Other Parameter Setting definition 2",4,17,1,"Low Temperature Alert Detection Function Enable Flag Setting","Do not set","Setting","0"),
            new ModeWord_type("Other Parameter Setting definition 2",4,18,1,"High Temperature Alert Detection Function Enable Flag Setting","Do not set","Setting","0"),
            new ModeWord_type("Other Parameter Setting definition 2",4,19,1,"Low Temperature Threshold Setting Flag","Do not set","Setting","0"),
            new ModeWord_type("Other Parameter Setting definition 2",4,20,1,"High Temperature Threshold Setting Flag","Do not set","Setting","0"),
            new ModeWord_type("Other Parameter Setting definition 2",4,21,1,"Level 1 Flow Overload Threshold Setting Flag","Do not set","Setting","0"),
            new ModeWord_type("Other Parameter Setting definition 2",4,22,1,"Level 2 Flow Overload Threshold Setting Flag","Do not set","Setting","0"),
            new ModeWord_type("Other Parameter Setting definition 2",4,23,1,"Level 1 Rapid Leakage Threshold Setting Flag","Do not set","Setting","0"),
            new ModeWord_type("Other Parameter Setting definition 2",4,24,1,"Level 2 Rapid Leakage Threshold Setting Flag","Do not set","Setting","0"),
            new ModeWord_type("Other Parameter Setting definition 2",4,25,1,"Continuous Leakage Threshold Setting Flag","Do not set","Setting","0"),
            new ModeWord_type("Other Parameter Setting definition 2",4,26,1,"Maximum Daily Activation Times for Infrared Function Setting Flag","Do not set","Setting","0"),
            new ModeWord_type("Other Parameter Setting definition 2",4,27,1,"Magnetic Tamper-Close Valve Setting","Do not set","Setting","0"),
            new ModeWord_type("Other Parameter Setting definition 2",4,28,1,"Sampling Abnormal-Close Valve Setting","Do not set","Setting","0"),
            new ModeWord_type("Other Parameter Setting definition 2",4,29,1,"Reserved","","","0"),
            new ModeWord_type("Other Parameter Setting definition 2",4,30,1,"Semi-Open Valve Angle Percentage Setting Flag","Do not set","Setting","0"),
            new ModeWord_type("Other Parameter Setting definition 2",4,31,1,"Credit Open Valve Function Enable Flag Setting","Do not set","Setting","0"),

         };
        /// <summary>
        /// Two-byte fault shut-off enable word: each of bits 0 to 13 enables closing the valve on
        /// one fault when set ("Enable"), and bits 14 and 15 are reserved.
        /// </summary>
        public static ModeWord_type[] MW_0018 = new ModeWord_type[] {
            new ModeWord_type("Meter Fault Off Valve Enabled Flag",2,0,1,"Battery Cover Open-Close Valve Setting","Disable","Enable","0"),
            new ModeWord_type("Meter Fault Off Valve Enabled Flag",2,1,1,"Remove Meter-Close Valve Setting","Disable","Enable","0"),
            new ModeWord_type("Meter Fault Off Valve Enabled Flag",2,2,1,"Open Cover-Close Valve Setting","Disable","Enable","0"),
            new ModeWord_type("Meter Fault Off Valve Enabled Flag",2,3,1,"Pulse Disconnection-Close Valve Setting","Disable","Enable","0"),
            new ModeWord_type("Meter Fault Off Valve Enabled Flag",2,4,1,"Valve Disconnection-Close Valve Setting","Disable","Enable","0"),
            new ModeWord_type("Meter Fault Off Valve Enabled Flag",2,5,1,"Reverse Flow-Close Valve Setting","Disable","Enable","0"),
            new ModeWord_type("Meter Fault Off Valve Enabled Flag",2,6,1,"Meter Tilt Fault Shut-Off Enable Flag","Disable","Enable","0"),
            new ModeWord_type("Meter Fault Off Valve Enabled Flag",2,7,1,"Continuous Water Leakage-Close Valve Setting","Disable","Enable","0"),
            new ModeWord_type("Meter Fault Off Valve Enabled Flag",2,8,1,"Overflow-Close Valve Setting","Disable","Enable","0"),
            new ModeWord_type("Meter Fault Off Valve Enabled Flag",2,9,1,"Level 1 Rapid Leakage Fault Shut-Off Enable Flag","Disable","Enable","0"),
            new ModeWord_type("Meter Fault Off Valve Enabled Flag",2,10,1,"Level 2 Rapid Leakage Fault Shut-Off Enable Flag","Disable","Enable","0"),
            new ModeWord_type("Meter Fault Off Valve Enabled Flag",2,11,1,"Monthly Consumption Reach Limit-Close Valve Setting","Disable","Enable","0"),
            new ModeWord_type("Meter Fault Off Valve Enabled Flag",2,12,1,"M-Day Without Consumption-Close Valve Setting","Disable","Enable","0"),
            new ModeWord_type("Meter Fault Off Valve Enabled Flag",2,13,1,"Module Cover Removal Fault Shut-Off Enable Flag","Disable","Enable","0"),
            new ModeWord_type("Meter Fault Off Valve Enabled Flag",2,14,1,"Reserved","","","0"),
            new ModeWord_type("Meter Fault Off Valve Enabled Flag",2,15,1,"Reserved","","","0"),

         };
        /// <summary>
        /// 16-byte charge record made of the type byte (table value "27"), a 7-byte BCD time and an
        /// 8-byte HEXS amount: 1+7+8 = 16. It is one of the two record names for which
        /// GetRecordAnalysis passes the amount's "-6" as the format argument.
        /// </summary>
        public static Record_type[] RT_0001 = new Record_type[] {
            new Record_type("Charge Record definition",16,"01","Record_type",1,"HEX","DD","27"),
            new Record_type("Charge Record definition",16,"02","Recharge time",7,"BCD","SSMMHHDDMMYYYY",""),
            new Record_type("Charge Record definition",16,"03","Recharge Currency",8,"HEXS","XXXXXXXXXXXXXXXX","-6")
        };

        /// <summary>
        /// 11-byte valve switch record: the type byte, the time, a 1-byte valve status whose extra
        /// value names enum table T_0033, and a 2-byte count, giving 1+7+1+2 = 11.
        /// </summary>
        public static Record_type[] RT_0002 = new Record_type[] {
            new Record_type("Record of Valve Switched",11,"01","Record_type",1,"HEX","DD","24"),
            new Record_type("Record of Valve Switched",11,"02","Record time",7,"BCD","SSMMHHDDMMYYYY",""),
            new Record_type("Record of Valve Switched",11,"03","Status of Valve",1,"HEX","XX","T_0033"),
            new Record_type("Record of Valve Switched",11,"04","Number of valve switches",2,"HEXS","XXXX","")

        };

        /// <summary>
        /// 10-byte magnetic interference event made of the type byte, a 7-byte BCD time and a
        /// 2-byte HEXS count: 1+7+2 = 10. Most event records below share this shape.
        /// </summary>
        public static Record_type[] RT_0003 = new Record_type[] {
            new Record_type("Record of Magnetic interference",10,"01","Record_type",1,"HEX","DD","03"),
            new Record_type("Record of Magnetic interference",10,"02","Event time",7,"BCD","SSMMHHDDMMYYYY",""),
            new Record_type("Record of Magnetic interference",10,"03","Number of Magnetic interference ",2,"HEXS","XXXX",""),

        };

        /// <summary>
        /// Open-cover event in the common 10-byte shape. GetRecordAnalysis emits the properties
        /// Record_type, Open Cover time and Number of Opening cover in that order.
        /// </summary>
        public static Record_type[] RT_0004 = new Record_type[] {
            new Record_type("Record of Opening cover",10,"01","Record_type",1,"HEX","DD","10"),
            new Record_type("Record of Opening cover",10,"02","Open Cover time",7,"BCD","SSMMHHDDMMYYYY",""),
            new Record_type("Record of Opening cover",10,"03","Number of Opening cover",2,"HEXS","XXXX",""),

        };

        /// <summary>
        /// Meter removal event, 10 bytes, laid out as type, time and count. The count occupies
        /// bytes 8 and 9 of the record, because the read offset reaches 8 after the first two
        /// fields.
        /// </summary>
        public static Record_type[] RT_0005 = new Record_type[] {
            new Record_type("Record of Remove meter",10,"01","Record_type",1,"HEX","DD","09"),
            new Record_type("Record of Remove meter",10,"02","Remove meter time",7,"BCD","SSMMHHDDMMYYYY",""),
            new Record_type("Record of Remove meter",10,"03","Number of Remove meter",2,"HEXS","XXXX",""),
        };

        /// <summary>
        /// Battery cover event, 10 bytes. A 9- or 11-byte input fails the RT_Len check and yields
        /// "Record data error" before any field is read.
        /// </summary>
        public static Record_type[] RT_0006 = new Record_type[] {
            new Record_type("Record of Open battery cover",10,"01","Record_type",1,"HEX","DD","23"),
            new Record_type("Record of Open battery cover",10,"02","Open battery cover time",7,"BCD","SSMMHHDDMMYYYY",""),
            new Record_type("Record of Open battery cover",10,"03","Number of Open battery cover",2,"HEXS","XXXX",""),
        };

        /// <summary>
        /// Sampling anomaly event in the 10-byte shape. Its time field's pattern has 14 digits, two
        /// per BCD byte.
        /// </summary>
        public static Record_type[] RT_0007 = new Record_type[] {
            new Record_type("Record of Sampling anomaly",10,"01","Record_type",1,"HEX","DD","21"),
            new Record_type("Record of Sampling anomaly",10,"02","Sampling Anomaly time",7,"BCD","SSMMHHDDMMYYYY",""),
            new Record_type("Record of Sampling anomaly",10,"03","Number of Sampling Anomaly",2,"HEXS","XXXX",""),
        };

        /// <summary>
        /// M-days-without-water event, 10 bytes. The extra value of field "01" is not passed on, so
        /// Analysisfield receives an empty last argument for the type byte.
        /// </summary>
        public static Record_type[] RT_0008 = new Record_type[] {
            new Record_type("M days without water Records",10,"01","Record_type",1,"HEX","DD","04"),
            new Record_type("M days without water Records",10,"02","M days without water time",7,"BCD","SSMMHHDDMMYYYY",""),
            new Record_type("M days without water Records",10,"03","Number of M days without water",2,"HEXS","XXXX",""),
        };

        /// <summary>
        /// Upstream event record, 10 bytes. GetREcordArrayfromstring selects it for any name ending
        /// in "09", such as "RT_0009".
        /// </summary>
        public static Record_type[] RT_0009 = new Record_type[] {
            new Record_type("Record of Upstream",10,"01","Record_type",1,"HEX","DD","05"),
            new Record_type("Record of Upstream",10,"02","Upstream time",7,"BCD","SSMMHHDDMMYYYY",""),
            new Record_type("Record of Upstream",10,"03","Number of Upstream",2,"HEXS","XXXX",""),
        };

        /// <summary>
        /// Continuous water leakage event, 10 bytes. Its count is decoded with the "HEXS" tag and
        /// the "XXXX" pattern.
        /// </summary>
        public static Record_type[] RT_0010 = new Record_type[] {
            new Record_type("Continuous water leakage record",10,"01","Record_type",1,"HEX","DD","06"),
            new Record_type("Continuous water leakage record",10,"02","Continuous water leakage time",7,"BCD","SSMMHHDDMMYYYY",""),
            new Record_type("Continuous water leakage record",10,"03","Number of Continuous water leakage",2,"HEXS","XXXX",""),
        };

        /// <summary>
        /// Valve leakage event, 10 bytes. The field offsets are 0 for the type, 1 to 7 for the time
        /// and 8 to 9 for the count.
        /// </summary>
        public static Record_type[] RT_0011 = new Record_type[] {
            new Record_type("Abnormal valve leakage record",10,"01","Record_type",1,"HEX","DD","07"),
            new Record_type("Abnormal valve leakage record",10,"02","Abnormal valve leakage time",7,"BCD","SSMMHHDDMMYYYY",""),
            new Record_type("Abnormal valve leakage record",10,"03","Number of Abnormal valve leakage",2,"HEXS","XXXX",""),
        };

        /// <summary>
        /// Valve failure event, 10 bytes, in the same layout. The trailing space in the count's
        /// name ends up inside the JSON property name, because names are written as they stand.
        /// </summary>
        public static Record_type[] RT_0012 = new Record_type[] {
            new Record_type("Valve failure record",10,"01","Record_type",1,"HEX","DD","08"),
            new Record_type("Valve failure record",10,"02","Valve Failed time",7,"BCD","SSMMHHDDMMYYYY",""),
            new Record_type("Valve failure record",10,"03","Number of Valve Failed ",2,"HEXS","XXXX",""),
        };

        /// <summary>
        /// Pulse line broken event, 10 bytes, reached through case 13 of the record lookup.
        /// </summary>
        public static Record_type[] RT_0013 = new Record_type[] {
            new Record_type("Pulse line broken record",10,"01","Record_type",1,"HEX","DD","28"),
            new Record_type("Pulse line broken record",10,"02","Pulse line broken time",7,"BCD","SSMMHHDDMMYYYY",""),
            new Record_type("Pulse line broken record",10,"03","Number of Pulse line broken",2,"HEXS","XXXX",""),
        };

        /// <summary>
        /// Valve line broken event, 10 bytes, reached through case 14 of the record lookup.
        /// </summary>
        public static Record_type[] RT_0014 = new Record_type[] {
            new Record_type("Valve line broken record",10,"01","Record_type",1,"HEX","DD","29"),
            new Record_type("Valve line broken record",10,"02","Valve line broken time",7,"BCD","SSMMHHDDMMYYYY",""),
            new Record_type("Valve line broken record",10,"03","Number of Valve line broken",2,"HEXS","XXXX",""),
        };

        /// <summary>
        /// Low battery voltage event, 10 bytes, in the same type–time–count order.
        /// </summary>
        public static Record_type[] RT_0015 = new Record_type[] {
            new Record_type("Battery low voltage record",10,"01","Record_type",1,"HEX","DD","11"),
            new Record_type("Battery low voltage record",10,"02","Battery low voltage time",7,"BCD","SSMMHHDDMMYYYY",""),
            new Record_type("Battery low voltage record",10,"03","Number of Battery low voltage",2,"HEXS","XXXX",""),
        };

        /// <summary>
        /// Battery pull-out event, 10 bytes. The output begins with its record name text exactly as
        /// spelled in the table.
        /// </summary>
        public static Record_type[] RT_0016 = new Record_type[] {
            new Record_type("Pul-out battery record",10,"01","Record_type",1,"HEX","DD","13"),
            new Record_type("Pul-out battery record",10,"02","Pull-out Battery time",7,"BCD","SSMMHHDDMMYYYY",""),
            new Record_type("Pul-out battery record",10,"03","Number of Pull-out Battery",2,"HEXS","XXXX",""),
        };

        /// <summary>
        /// Serious undervoltage power failure event, 10 bytes. Its long field names are copied into
        /// the JSON keys unchanged.
        /// </summary>
        public static Record_type[] RT_0017 = new Record_type[] {
            new Record_type("Serious undervoltage power failure record",10,"01","Record_type",1,"HEX","DD","12"),
            new Record_type("Serious undervoltage power failure record",10,"02","Serious undervoltage power failure time",7,"BCD","SSMMHHDDMMYYYY",""),
            new Record_type("Serious undervoltage power failure record",10,"03","Number of Serious undervoltage power failure",2,"HEXS","XXXX",""),
        };

        /// <summary>
        /// 15-byte function card record: the type byte, the time, a 2-byte count, a 1-byte BCD card
        /// type whose extra value names T_0034, and a 4-byte serial, giving 1+7+2+1+4 = 15.
        /// </summary>
        public static Record_type[] RT_0018 = new Record_type[] {
            new Record_type("Function Cards Inserted Successful Record",15,"01","Record_type",1,"HEX","DD","25"),
            new Record_type("Function Cards Inserted Successful Record",15,"02","Function cards insterted time",7,"BCD","SSMMHHDDMMYYYY",""),
            new Record_type("Function Cards Inserted Successful Record",15,"03","Number of Inserted Function Card",2,"HEXS","XXXX",""),
            new Record_type("Function Cards Inserted Successful Record",15,"04","Function Card type",1,"BCD","88","T_0034"),
            new Record_type("Function Cards Inserted Successful Record",15,"05","Function card Serial number",4,"HEXS","XXXXXXXX",""),
        };

        /// <summary>
        /// 20-byte valve open record: type and time, then the valve status before and after (each
        /// naming T_0033), then control words 1 and 2 of 4 bytes each (naming MW_0012 and MW_0013),
        /// then a 2-byte count. That gives 1+7+1+1+4+4+2 = 20.
        /// </summary>
        public static Record_type[] RT_0019 = new Record_type[] {
            new Record_type("Valve Open Record",20,"01","Record_type",1,"HEX","DD","16"),
            new Record_type("Valve Open Record",20,"02","Valve Open time",7,"BCD","SSMMHHDDMMYYYY",""),
            new Record_type("Valve Open Record",20,"03","Valve status before opening",1,"HEX","XX","T_0033"),
            new Record_type("Valve Open Record",20,"04","Valve status after opening",1,"HEX","XX","T_0033"),
            new Record_type("Valve Open Record",20,"05","Valve control logic Status word 1",4,"HEXS","XXXXXXXX","MW_0012"),
            new Record_type("Valve Open Record",20,"06","Valve control logic Status word 2",4,"HEXS","XXXXXXXX","MW_0013"),
            new Record_type("Valve Open Record",20,"07","Number of Opening Valve",2,"HEXS","XXXX","")
        };

        /// <summary>
        /// Valve close record with the same 20-byte layout as RT_0019; only the field names and the
        /// type code text differ.
        /// </summary>
        public static Record_type[] RT_0020 = new Record_type[] {
            new Record_type("Valve Close Record",20,"01","Record_type",1,"HEX","DD","17"),
            new Record_type("Valve Close Record",20,"02","Valve close time",7,"BCD","SSMMHHDDMMYYYY",""),
            new Record_type("Valve Close Record",20,"03","Valve status before closing",1,"HEX","XX","T_0033"),
            new Record_type("Valve Close Record",20,"04","Valve status after closing",1,"HEX","XX","T_0033"),
            new Record_type("Valve Close Record",20,"05","Valve control logic Status word 1",4,"HEXS","XXXXXXXX","MW_0012"),
            new Record_type("Valve Close Record",20,"06","Valve control logic Status word 2",4,"HEXS","XXXXXXXX","MW_0013"),
            new Record_type("Valve Close Record",20,"07","Number of closing Valve",2,"HEXS","XXXX","")
        };

        /// <summary>
        /// 74-byte meter replacement record: type, time, two 4-byte values, seven 8-byte HEXS
        /// amounts and a 2-byte count, giving 1+7+4+4+7×8+2 = 74. Like RT_0001, it is named in
        /// GetRecordAnalysis so that the "-6" extra value of its amounts is also passed as the
        /// format argument.
        /// </summary>
        public static Record_type[] RT_0021 = new Record_type[] {
            new Record_type("Replace meter record",74,"01","Record_type",1,"HEX","DD","30"),
            new Record_type("Replace meter record",74,"02","Replace Meter time",7,"BCD","SSMMHHDDMMYYYY",""),
            new Record_type("Replace meter record",74,"03","Meter No. of be replaced",4,"HEXS","XXXXXXXX",""),
            new Record_type("Replace meter record",74,"04","Recharge times when meter been replaced",4,"HEXS","XXXXXXXX",""),
            new Record_type("Replace meter record",74,"05","Recharge Amount when replaced",8,"HEXS","XXXXXXXXXXXXXXXX","-6"),
            new Record_type("Replace meter record",74,"06","Total Recharge Amount(H) when replaced",8,"HEXS","XXXXXXXXXXXXXXXX","-6"),
            new Record_type("Replace meter record",74,"07","Total used Money when replaced",8,"HEXS","XXXXXXXXXXXXXXXX","-6"),
            new Record_type("Replace meter record",74,"08","Remaining Amount when replaced",8,"HEXS","XXXXXXXXXXXXXXXX","-6"),
            new Record_type("Replace meter record",74,"09","Total used amount when replaced",8,"HEXS","XXXXXXXXXXXXXXXX","-6"),
            new Record_type("Replace meter record",74,"10","Total used Forward Amount when replaced",8,"HEXS","XXXXXXXXXXXXXXXX","-6"),
            new Record_type("Replace meter record",74,"11","Total used reverse Amount when replaced",8,"HEXS","XXXXXXXXXXXXXXXX","-6"),
            new Record_type("Replace meter record",74,"12","Number of Meter replaced",2,"HEXS","XXXX",""),

        };

        /// <summary>
        /// 14-byte user card swipe record: the type byte, the time, a 2-byte count and a 4-byte
        /// card number, giving 1+7+2+4 = 14. RT_0022 to RT_0038 all use this layout and differ only
        /// in names and type code text.
        /// </summary>
        public static Record_type[] RT_0022 = new Record_type[] {
            new Record_type("Swipe User Card Record",14,"01","Record_type",1,"HEX","DD","30"),
            new Record_type("Swipe User Card Record",14,"02","Swipe Card time",7,"BCD","SSMMHHDDMMYYYY",""),
            new Record_type("Swipe User Card Record",14,"03","Number of swipe card",2,"HEXS","XXXX",""),
            new Record_type("Swipe User Card Record",14,"04","Card No.",4,"HEXS","XXXXXXXX","")
        };

        /// <summary>
        /// Single meter read card swipe, 14 bytes. The card number starts at offset 10, once the
        /// type, time and count have been consumed.
        /// </summary>
        public static Record_type[] RT_0023 = new Record_type[] {
            new Record_type("Swipe Single meter read card Record",14,"01","Record_type",1,"HEX","DD","31"),
            new Record_type("Swipe Single meter read card Record",14,"02","Swipe Card time",7,"BCD","SSMMHHDDMMYYYY",""),
            new Record_type("Swipe Single meter read card Record",14,"03","Number of swipe card",2,"HEXS","XXXX",""),
            new Record_type("Swipe Single meter read card Record",14,"04","Card No.",4,"HEXS","XXXXXXXX","")
        };

        /// <summary>
        /// Parameter setting card swipe, 14 bytes, in the swipe layout.
        /// </summary>
        public static Record_type[] RT_0024 = new Record_type[] {
            new Record_type("Swipe Parameter Setting Card Record",14,"01","Record_type",1,"HEX","DD","32"),
            new Record_type("Swipe Parameter Setting Card Record",14,"02","Swipe Card time",7,"BCD","SSMMHHDDMMYYYY",""),
            new Record_type("Swipe Parameter Setting Card Record",14,"03","Number of swipe card",2,"HEXS","XXXX",""),
            new Record_type("Swipe Parameter Setting Card Record",14,"04","Card No.",4,"HEXS","XXXXXXXX","")
        };

        /// <summary>
        /// Clock setting card swipe, 14 bytes. The table value "33" for its type byte also appears
        /// in RT_0039; lookup goes by the table name, not by this value.
        /// </summary>
        public static Record_type[] RT_0025 = new Record_type[] {
            new Record_type("Swipe Clock Setting Card Record",14,"01","Record_type",1,"HEX","DD","33"),
            new Record_type("Swipe Clock Setting Card Record",14,"02","Swipe Card time",7,"BCD","SSMMHHDDMMYYYY",""),
            new Record_type("Swipe Clock Setting Card Record",14,"03","Number of swipe card",2,"HEXS","XXXX",""),
            new Record_type("Swipe Clock Setting Card Record",14,"04","Card No.",4,"HEXS","XXXXXXXX","")
        };

        /// <summary>
        /// Valve testing card swipe, 14 bytes. The four properties emitted are Record_type, Swipe
        /// Card time, Number of swipe card and Card No.
        /// </summary>
        public static Record_type[] RT_0026 = new Record_type[] {
            new Record_type("Swipe Valve Testing Card Record",14,"01","Record_type",1,"HEX","DD","34"),
            new Record_type("Swipe Valve Testing Card Record",14,"02","Swipe Card time",7,"BCD","SSMMHHDDMMYYYY",""),
            new Record_type("Swipe Valve Testing Card Record",14,"03","Number of swipe card",2,"HEXS","XXXX",""),
            new Record_type("Swipe Valve Testing Card Record",14,"04","Card No.",4,"HEXS","XXXXXXXX","")
        };

        /// <summary>
        /// Display configure card swipe, 14 bytes, in the swipe layout.
        /// </summary>
        public static Record_type[] RT_0027 = new Record_type[] {
            new Record_type("Swipe Display Configure card record",14,"01","Record_type",1,"HEX","DD","35"),
            new Record_type("Swipe Display Configure card record",14,"02","Swipe Card time",7,"BCD","SSMMHHDDMMYYYY",""),
            new Record_type("Swipe Display Configure card record",14,"03","Number of swipe card",2,"HEXS","XXXX",""),
            new Record_type("Swipe Display Configure card record",14,"04","Card No.",4,"HEXS","XXXXXXXX","")
        };

        /// <summary>
        /// Clear status card swipe, 14 bytes, selected by a name ending in "28".
        /// </summary>
        public static Record_type[] RT_0028 = new Record_type[] {
            new Record_type("Swipe Clear Status Card record",14,"01","Record_type",1,"HEX","DD","36"),
            new Record_type("Swipe Clear Status Card record",14,"02","Swipe Card time",7,"BCD","SSMMHHDDMMYYYY",""),
            new Record_type("Swipe Clear Status Card record",14,"03","Number of swipe card",2,"HEXS","XXXX",""),
            new Record_type("Swipe Clear Status Card record",14,"04","Card No.",4,"HEXS","XXXXXXXX","")
        };

        /// <summary>
        /// STS key update card swipe, 14 bytes, in the swipe layout.
        /// </summary>
        public static Record_type[] RT_0029 = new Record_type[] {
            new Record_type("Swipe STS Key Update Card record",14,"01","Record_type",1,"HEX","DD","37"),
            new Record_type("Swipe STS Key Update Card record",14,"02","Swipe Card time",7,"BCD","SSMMHHDDMMYYYY",""),
            new Record_type("Swipe STS Key Update Card record",14,"03","Number of swipe card",2,"HEXS","XXXX",""),
            new Record_type("Swipe STS Key Update Card record",14,"04","Card No.",4,"HEXS","XXXXXXXX","")
        };

        /// <summary>
        /// Maintenance card swipe, 14 bytes, selected by a name ending in "30".
        /// </summary>
        public static Record_type[] RT_0030 = new Record_type[] {
            new Record_type("Swipe Maintenance card record",14,"01","Record_type",1,"HEX","DD","38"),
            new Record_type("Swipe Maintenance card record",14,"02","Swipe Card time",7,"BCD","SSMMHHDDMMYYYY",""),
            new Record_type("Swipe Maintenance card record",14,"03","Number of swipe card",2,"HEXS","XXXX",""),
            new Record_type("Swipe Maintenance card record",14,"04","Card No.",4,"HEXS","XXXXXXXX","")
        };

        /// <summary>
        /// Meter setting card swipe, 14 bytes, in the swipe layout.
        /// </summary>
        public static Record_type[] RT_0031 = new Record_type[] {
            new Record_type("Swipe Meter Setting Card Record",14,"01","Record_type",1,"HEX","DD","39"),
            new Record_type("Swipe Meter Setting Card Record",14,"02","Swipe Card time",7,"BCD","SSMMHHDDMMYYYY",""),
            new Record_type("Swipe Meter Setting Card Record",14,"03","Number of swipe card",2,"HEXS","XXXX",""),
            new Record_type("Swipe Meter Setting Card Record",14,"04","Card No.",4,"HEXS","XXXXXXXX","")
        };

        /// <summary>
        /// Replace meter card swipe, 14 bytes, selected by a name ending in "32".
        /// </summary>
        public static Record_type[] RT_0032 = new Record_type[] {
            new Record_type("Swipe Replace Meter card record",14,"01","Record_type",1,"HEX","DD","40"),
            new Record_type("Swipe Replace Meter card record",14,"02","Swipe Card time",7,"BCD","SSMMHHDDMMYYYY",""),
            new Record_type("Swipe Replace Meter card record",14,"03","Number of swipe card",2,"HEXS","XXXX",""),
            new Record_type("Swipe Replace Meter card record",14,"04","Card No.",4,"HEXS","XXXXXXXX","")
        };

        /// <summary>
        /// Multiple meter reading card swipe, 14 bytes, in the swipe layout.
        /// </summary>
        public static Record_type[] RT_0033 = new Record_type[] {
            new Record_type("Swipe multiple meter reading card record",14,"01","Record_type",1,"HEX","DD","41"),
            new Record_type("Swipe multiple meter reading card record",14,"02","Swipe Card time",7,"BCD","SSMMHHDDMMYYYY",""),
            new Record_type("Swipe multiple meter reading card record",14,"03","Number of swipe card",2,"HEXS","XXXX",""),
            new Record_type("Swipe multiple meter reading card record",14,"04","Card No.",4,"HEXS","XXXXXXXX","")
        };

        /// <summary>
        /// Token input card swipe, 14 bytes, selected by a name ending in "34".
        /// </summary>
        public static Record_type[] RT_0034 = new Record_type[] {
            new Record_type("Swipe Token Input Card Record",14,"01","Record_type",1,"HEX","DD","42"),
            new Record_type("Swipe Token Input Card Record",14,"02","Swipe Card time",7,"BCD","SSMMHHDDMMYYYY",""),
            new Record_type("Swipe Token Input Card Record",14,"03","Number of swipe card",2,"HEXS","XXXX",""),
            new Record_type("Swipe Token Input Card Record",14,"04","Card No.",4,"HEXS","XXXXXXXX","")
        };

        /// <summary>
        /// Initialize STS key card swipe, 14 bytes, in the swipe layout.
        /// </summary>
        public static Record_type[] RT_0035 = new Record_type[] {
            new Record_type("Swipe Initialize STS Key Card Record",14,"01","Record_type",1,"HEX","DD","43"),
            new Record_type("Swipe Initialize STS Key Card Record",14,"02","Swipe Card time",7,"BCD","SSMMHHDDMMYYYY",""),
            new Record_type("Swipe Initialize STS Key Card Record",14,"03","Number of swipe card",2,"HEXS","XXXX",""),
            new Record_type("Swipe Initialize STS Key Card Record",14,"04","Card No.",4,"HEXS","XXXXXXXX","")
        };

        /// <summary>
        /// Out factory setting card swipe, 14 bytes, selected by a name ending in "36".
        /// </summary>
        public static Record_type[] RT_0036 = new Record_type[] {
            new Record_type("Swipe Out Factory Setting Card Record",14,"01","Record_type",1,"HEX","DD","44"),
            new Record_type("Swipe Out Factory Setting Card Record",14,"02","Swipe Card time",7,"BCD","SSMMHHDDMMYYYY",""),
            new Record_type("Swipe Out Factory Setting Card Record",14,"03","Number of swipe card",2,"HEXS","XXXX",""),
            new Record_type("Swipe Out Factory Setting Card Record",14,"04","Card No.",4,"HEXS","XXXXXXXX","")
        };

        /// <summary>
        /// Super clear card swipe, 14 bytes, in the swipe layout.
        /// </summary>
        public static Record_type[] RT_0037 = new Record_type[] {
            new Record_type("Swipe Super Clear Card Record",14,"01","Record_type",1,"HEX","DD","45"),
            new Record_type("Swipe Super Clear Card Record",14,"02","Swipe Card time",7,"BCD","SSMMHHDDMMYYYY",""),
            new Record_type("Swipe Super Clear Card Record",14,"03","Number of swipe card",2,"HEXS","XXXX",""),
            new Record_type("Swipe Super Clear Card Record",14,"04","Card No.",4,"HEXS","XXXXXXXX","")
        };

        /// <summary>
        /// Control card swipe, the last of the 14-byte swipe records.
        /// </summary>
        public static Record_type[] RT_0038 = new Record_type[] {
            new Record_type("Swipe Control Card Record",14,"01","Record_type",1,"HEX","DD","46"),
            new Record_type("Swipe Control Card Record",14,"02","Swipe Card time",7,"BCD","SSMMHHDDMMYYYY",""),
            new Record_type("Swipe Control Card Record",14,"03","Number of swipe card",2,"HEXS","XXXX",""),
            new Record_type("Swipe Control Card Record",14,"04","Card No.",4,"HEXS","XXXXXXXX","")
        };

        /// <summary>
        /// Meter tilt event, which returns to the 10-byte type–time–count shape.
        /// </summary>
        public static Record_type[] RT_0039 = new Record_type[] {
            new Record_type("Water Meter Tilt Record",10,"01","Record_type",1,"HEX","DD","33"),
            new Record_type("Water Meter Tilt Record",10,"02","Time of Tilt event",7,"BCD","SSMMHHDDMMYYYY",""),
            new Record_type("Water Meter Tilt Record",10,"03","Number of meter tilt",2,"HEXS","XXXX",""),
        };

        /// <summary>
        /// Overflow event, 10 bytes, selected by a name ending in "40".
        /// </summary>
        public static Record_type[] RT_0040 = new Record_type[] {
            new Record_type("Overflow Record",10,"01","Record_type",1,"HEX","DD","20"),
            new Record_type("Overflow Record",10,"02","Time of Overflow",7,"BCD","SSMMHHDDMMYYYY",""),
            new Record_type("Overflow Record",10,"03","Number of meter Overflow",2,"HEXS","XXXX",""),
        };

        /// <summary>
        /// Level 1 rapid leakage event, 10 bytes. Its field names match those of RT_0042, so the
        /// JSON keys alone don't tell the two apart; the RT_ENName prefix does.
        /// </summary>
        public static Record_type[] RT_0041 = new Record_type[] {
            new Record_type("Record of Level 1 Rapid Leakage",10,"01","Record_type",1,"HEX","DD","34"),
            new Record_type("Record of Level 1 Rapid Leakage",10,"02","Time of Leakage",7,"BCD","SSMMHHDDMMYYYY",""),
            new Record_type("Record of Level 1 Rapid Leakage",10,"03","Number of meter Leakage",2,"HEXS","XXXX",""),
        };
        /// <summary>
        /// Level 2 rapid leakage event, 10 bytes, in the same layout as RT_0041.
        /// </summary>
        public static Record_type[] RT_0042 = new Record_type[] {
            new Record_type("Record of Level 2 Rapid Leakage",10,"01","Record_type",1,"HEX","DD","35"),
            new Record_type("Record of Level 2 Rapid Leakage",10,"02","Time of Leakage",7,"BCD","SSMMHHDDMMYYYY",""),
            new Record_type("Record of Level 2 Rapid Leakage",10,"03","Number of meter Leakage",2,"HEXS","XXXX",""),
        };
        /// <summary>
        /// Level 2 overflow event, 10 bytes, selected by a name ending in "43".
        /// </summary>
        public static Record_type[] RT_0043 = new Record_type[] {
            new Record_type("Level 2 Overflow Record",10,"01","Record_type",1,"HEX","DD","36"),
            new Record_type("Level 2 Overflow Record",10,"02","Time of Level 2 Overflow",7,"BCD","SSMMHHDDMMYYYY",""),
            new Record_type("Level 2 Overflow Record",10,"03","Number of meter Level 2 Overflow",2,"HEXS","XXXX",""),
        };

        /// <summary>
        /// Communication module cover removal event, 10 bytes.
        /// </summary>
        public static Record_type[] RT_0044 = new Record_type[] {
            new Record_type("Record of Communication Module Cover Removal",10,"01","Record_type",1,"HEX","DD","37"),
            new Record_type("Record of Communication Module Cover Removal",10,"02","Time of Communication Module Cover Removal",7,"BCD","SSMMHHDDMMYYYY",""),
            new Record_type("Record of Communication Module Cover Removal",10,"03","Number of Communication Module Cover Removal",2,"HEXS","XXXX",""),
        };
        /// <summary>
        /// Low temperature alert event, 10 bytes, selected by a name ending in "45".
        /// </summary>
        public static Record_type[] RT_0045 = new Record_type[] {
            new Record_type("Low Temperature Alert Record",10,"01","Record_type",1,"HEX","DD","38"),
            new Record_type("Low Temperature Alert Record",10,"02","Time of Low Temperature",7,"BCD","SSMMHHDDMMYYYY",""),
            new Record_type("Low Temperature Alert Record",10,"03","Number of Low Temperature",2,"HEXS","XXXX",""),
        };

        /// <summary>
        /// High temperature alert event, 10 bytes, the highest record number the lookup handles.
        /// Names ending in "47" to "99" or in "00" get a null table.
        /// </summary>
        public static Record_type[] RT_0046 = new Record_type[] {
            new Record_type("High Temperature Alert Record",10,"01","Record_type",1,"HEX","DD","39"),
            new Record_type("High Temperature Alert Record",10,"02","Time of High Temperature",7,"BCD","SSMMHHDDMMYYYY",""),
            new Record_type("High Temperature Alert Record",10,"03","Number of High Temperature",2,"HEXS","XXXX",""),
        };
		
		/// <summary>
		/// Meter type codes. Unlike the other tables its IDs carry a "0x" prefix, so
		/// GetEnum_description finds them only when the caller passes, for example, "0x10" rather
		/// than "10".
		/// </summary>
		public static Enum_struct[] T_0001 = new Enum_struct[] {
            new Enum_struct("Meter_type","0x01","Water meter (prepaid Amount)","量水表（预付水量）"),
            new Enum_struct("Meter_type","0x10","Stepped water meter (Prepaid Currency)","阶梯水表（预付水费）"),
            new Enum_struct("Meter_type","0x30","Step gas meter (prepaid Currency)","阶梯气表（预付气费）"),
            new Enum_struct("Meter_type","0x31","Gas meter (prepaid Amount)","量气表（预付气量）"),
            new Enum_struct("Meter_type","0xA0","Step water meter (prepaid Currency + STS)","阶梯水表（预付水费+ STSToken方式）"),
            new Enum_struct("Meter_type","0xB0","Step gas meter (prepaid Currency + STS)","阶梯气表（预付气费+ STSToken方式）"),
            new Enum_struct("Meter_type","0xB1","Gas meter (prepaid Amount  + STS)","量气表（预付气量+ STSToken方式）"),
            new Enum_struct("Meter_type","0xD1","Water meter (prepaid Amount + STS)","量水表（预付水量+ STSToken方式）"),

        };


        /// <summary>
        /// Card type codes written as two uppercase hex digits such as "0A", "2B" and "FE". The
        /// match is case-sensitive, so "0a" returns an empty string.
        /// </summary>
        public static Enum_struct[] T_0002 = new Enum_struct[] {
            new Enum_struct("Card_Type","00","Super clear card","超级清零卡"),
             new Enum_struct("Card_Type","02","Out  of Factory setting card","出厂设置卡"),
              new Enum_struct("Card_Type","05","Clock card","时钟卡"),
               new Enum_struct("Card_Type","08","User card","用户卡"),
                new Enum_struct("Card_Type","0A","Control card","控制卡"),
                  new Enum_struct("Card_Type","0C","Valve test card","阀门测试卡"),
                    new Enum_struct("Card_Type","0E","Display configuration card","显示配置卡"),
                      new Enum_struct("Card_Type","10","Parameter setting card","参数设置卡"),
                        new Enum_struct("Card_Type","13","Clear fault status card","清故障状态卡"),
                        new Enum_struct("Card_Type","14","Single meter reading card","单台抄表卡"),
                        new Enum_struct("Card_Type","26","TOKEN key change card","TOKEN密钥 修改卡"),
                        new Enum_struct("Card_Type","27","TOKEN entry card","TOKEN输入卡"),
                        new Enum_struct("Card_Type","2B","Initializing the STS key card","初始化 TOKEN密钥卡"),
                        new Enum_struct("Card_Type","2C","Meter setting card","表设置卡"),
                        new Enum_struct("Card_Type","2D","Maintenance card","维修卡"),
                        new Enum_struct("Card_Type","2E","Meter change card","换表卡"),
                        new Enum_struct("Card_Type","2F","Large capacity multi meter read card","大容量 多台表抄读卡"),
                        new Enum_struct("Card_Type","42","Small capacity multi meter read card","小容量 多台表抄读卡"),
                        new Enum_struct("Card_Type","44","New Meter Settings card","新表设置卡"),
                        new Enum_struct("Card_Type","48","Lock/unlock card","锁定/解锁卡"),
                        new Enum_struct("Card_Type","49","Static key setting card","静态密钥设置卡"),
                        new Enum_struct("Card_Type","FE","ECC key copy card","ECC密钥抄读卡"),

        };
        /// <summary>
        /// Card system mode codes. "04" is absent, so that value yields an empty description.
        /// </summary>
        public static Enum_struct[] T_0003 = new Enum_struct[] {
            new Enum_struct("Card_sys_mode","00","New Card","新卡"),
             new Enum_struct("Card_sys_mode","01","Active Card","活动卡"),
              new Enum_struct("Card_sys_mode","02","itialize Card","初始化卡"),
               new Enum_struct("Card_sys_mode","03","Replacement Card","更换卡"),
                new Enum_struct("Card_sys_mode","05","Inactive Card","非激活卡"),


        };
        /// <summary>
        /// Card meter mode codes, where "FF" records that the meter did not write the byte.
        /// </summary>
        public static Enum_struct[] T_0004 = new Enum_struct[] {
            new Enum_struct("Card_Meter_mode","01","Active Card","活动卡"),
             new Enum_struct("Card_Meter_mode","05","Inactive Card","非激活卡"),
              new Enum_struct("Card_Meter_mode","FF","Meter didn't write this type","表计未写该字节"),

        };

        /// <summary>
        /// Need/no-need flag, with "00" for no need and "01" for need.
        /// </summary>
        public static Enum_struct[] T_0005 = new Enum_struct[] {
   new Enum_struct("Need_or_Noneed","00","No need","不需要"),
    new Enum_struct("Need_or_Noneed","01","Need","需要"),
   };

        /// <summary>
        /// Water meter diameter codes: the IDs run "00" to "09", continue as "10" to "13" and end
        /// with "FE". Some texts keep trailing spaces, which are returned as they stand.
        /// </summary>
        public static Enum_struct[] T_0006 = new Enum_struct[] {
            new Enum_struct("Water_Meter_diameter","00","DN15","DN15"),
             new Enum_struct("Water_Meter_diameter","01","DN20","DN20"),
              new Enum_struct("Water_Meter_diameter","02","DN25","DN25"),
               new Enum_struct("Water_Meter_diameter","03","DN32","DN32"),
                new Enum_struct("Water_Meter_diameter","04","DN40","DN40"),
                new Enum_struct("Water_Meter_diameter","05","DN50","DN50"),
                new Enum_struct("Water_Meter_diameter","06","DN65","DN65"),
                new Enum_struct("Water_Meter_diameter","07","DN80","DN80"),
                new Enum_struct("Water_Meter_diameter","08","DN100","DN100"),
                new Enum_struct("Water_Meter_diameter","09","DN125","DN125"),
                new Enum_struct("Water_Meter_diameter","10","DN150","DN150"),
                new Enum_struct("Water_Meter_diameter","11","DN200  ","DN200  "),
                new Enum_struct("Water_Meter_diameter","12","DN250 ","DN250 "),
                new Enum_struct("Water_Meter_diameter","13","DN300  ","DN300  "),
                new Enum_struct("Water_Meter_diameter","FE","Others","其它非标准口径"),

        };
        /// <summary>
        /// Gas meter size codes "00" to "08" plus "FE"; as in T_0006, trailing spaces in the texts
        /// are kept.
        /// </summary>
        public static Enum_struct[] T_0007 = new Enum_struct[] {
             new Enum_struct("Gas_Meter_diameter","00","G1.6 ","G1.6 "),
              new Enum_struct("Gas_Meter_diameter","01","G2.5 ","G2.5 "),
               new Enum_struct("Gas_Meter_diameter","02","G4 ","G4 "),
                new Enum_struct("Gas_Meter_diameter","03","G6","G6"),
                new Enum_struct("Gas_Meter_diameter","04","G10   ","G10   "),
                new Enum_struct("Gas_Meter_diameter","05","G16  ","G16  "),
                new Enum_struct("Gas_Meter_diameter","06","G25 ","G25 "),
                new Enum_struct("Gas_Meter_diameter","07","G40 ","G40 "),
                new Enum_struct("Gas_Meter_diameter","08","G65 ","G65 "),
                new Enum_struct("Gas_Meter_diameter","FE","Others","其它非标准口径"),

        };
        /// <summary>
        /// Permit flag, "00" or "01"; its second text holds English, not Chinese.
        /// </summary>
        public static Enum_struct[] T_0008 = new Enum_struct[] {
            new Enum_struct("Permit_or_Notpermit","00","Not Permit","Not allowed"),
             new Enum_struct("Permit_or_Notpermit","01","Permit","Allow"),

        };
        /// <summary>
        /// Payment mode, with "00" for prepaid and "01" for postpaid.
        /// </summary>
        public static Enum_struct[] T_0009 = new Enum_struct[] {
            new Enum_struct("Payment_mode","00","Prepaid","Prepaid"),
             new Enum_struct("Payment_mode","01","Postpaid","Postpaid"),
        };
        /// <summary>
        /// How the meter number is handled at account opening, "00" or "01".
        /// </summary>
        public static Enum_struct[] T_0010 = new Enum_struct[] {
           new Enum_struct("Meterno_deal_mode","00","Account opening direct judge meter number","开户直接判断表号"),
             new Enum_struct("Meterno_deal_mode","01","Account opening setting Meter number","开户设置表号"),
        };
        /// <summary>
        /// Meter application scenario codes "01" to "08". T_0036 lists similar categories under a
        /// different code order (there "02" is service, here commerce), so the two tables cannot be
        /// swapped.
        /// </summary>
        public static Enum_struct[] T_0011 = new Enum_struct[] {
            new Enum_struct("Meter_app_scenario","01","resident","居民"),
             new Enum_struct("Meter_app_scenario","02","commerce","商业"),
              new Enum_struct("Meter_app_scenario","03","Government","政府用"),
               new Enum_struct("Meter_app_scenario","04","service","服务"),
                new Enum_struct("Meter_app_scenario","05","travel","旅游"),
                new Enum_struct("Meter_app_scenario","06","industry","工业"),
                new Enum_struct("Meter_app_scenario","07","other","其他 "),
                new Enum_struct("Meter_app_scenario","08","Sports club","体育俱乐部"),
        };
        /// <summary>
        /// Enable flag with "00" for disable and "01" for enable; T_0052 uses the opposite sense.
        /// </summary>
        public static Enum_struct[] T_0012 = new Enum_struct[] {
            new Enum_struct("Using_or_notUsing","00","disable","不启用"),
             new Enum_struct("Using_or_notUsing","01","enable","启用"),
        };
        /// <summary>
        /// Flag marking whether the meter is provided for STS certification use.
        /// </summary>
        public static Enum_struct[] T_0013 = new Enum_struct[] {
            new Enum_struct("For_STS_Cert_orNot","00","It does not provide for STS certification","不提供STS认证使用"),
             new Enum_struct("For_STS_Cert_orNot","01","It is provided for STS authentication","提供给STS认证使用"),
        };
        /// <summary>
        /// Update flag, with "00" for not update and "01" for update.
        /// </summary>
        public static Enum_struct[] T_0014 = new Enum_struct[] {
            new Enum_struct("Update_or_not","00","Not update","不更新"),
             new Enum_struct("Update_or_not","01","update","更新"),
        };
        /// <summary>
        /// Flag for whether the company number is checked, "00" or "01".
        /// </summary>
        public static Enum_struct[] T_0015 = new Enum_struct[] {
            new Enum_struct("Judge_companyNo_orNot","00","nonjudgment","不判断"),
             new Enum_struct("Judge_companyNo_orNot","01","judgment","判断"),
        };
        /// <summary>
        /// User charge card kinds "00" to "03", from account cancel to reissue.
        /// </summary>
        public static Enum_struct[] T_0016 = new Enum_struct[] {
            new Enum_struct("User_Charge_Cardtype","00","Account Cancel card","销户卡  "),
             new Enum_struct("User_Charge_Cardtype","01","Opening Account card","开户卡 "),
              new Enum_struct("User_Charge_Cardtype","02","Water recharge card","购水卡  "),
               new Enum_struct("User_Charge_Cardtype","03","Reissue card (for non-STS water meter)","补卡(对非STS水表起作用)"),
        };
        /// <summary>
        /// Recharge flag, with "00" for no recharge and "01" for recharge.
        /// </summary>
        public static Enum_struct[] T_0017 = new Enum_struct[] {
            new Enum_struct("Charge_or_NotCharge","00","Non-Recharge","不充值"),
             new Enum_struct("Charge_or_NotCharge","01","Recharge","充值"),
        };
        /// <summary>
        /// Flag for whether the STS key is changed, "00" or "01".
        /// </summary>
        public static Enum_struct[] T_0018 = new Enum_struct[] {
            new Enum_struct("Change_STS_Key_orNot","00","NO","否"),
             new Enum_struct("Change_STS_Key_orNot","01","Yes","是"),
        };
        /// <summary>
        /// The only table with single-digit IDs, "0" and "1", so a caller passing "00" gets an
        /// empty string.
        /// </summary>
        public static Enum_struct[] T_0019 = new Enum_struct[] {
            new Enum_struct("Fixed_or_percentage","0","By percentage","按百分比"),
             new Enum_struct("Fixed_or_percentage","1","By fixed value","按固定值"),
        };
        /// <summary>
        /// Mode used to compute the money alarm, "00" or "01".
        /// </summary>
        public static Enum_struct[] T_0020 = new Enum_struct[] {
            new Enum_struct("Alarm_Money_mode","00","Residual alarm threshold pattern","剩余报警门限模式"),
             new Enum_struct("Alarm_Money_mode","01","Average water usage pattern in the last 3 days","最近3天平均用水费模式"),
        };
        /// <summary>
        /// Step calculation mode; both text fields are English.
        /// </summary>
        public static Enum_struct[] T_0021 = new Enum_struct[] {
            new Enum_struct("Calculate_mode","00","per Step","per Step"),
             new Enum_struct("Calculate_mode","01","Accumulative","Accumulative"),
        };
        /// <summary>
        /// Billing period codes "01", "02", "03", "06" and "12". Any value in between returns an
        /// empty description.
        /// </summary>
        public static Enum_struct[] T_0022 = new Enum_struct[] {
            new Enum_struct("Billing_Period","01","1 month","1个月结"),
             new Enum_struct("Billing_Period","02","2 months","2个月结"),
              new Enum_struct("Billing_Period","03","Seasonal","季节结"),
               new Enum_struct("Billing_Period","06","Semiannual","半年结"),
                new Enum_struct("Billing_Period","12","Annual","一年结"),
        };
        /// <summary>
        /// Flag for whether the number of users takes part in step usage processing.
        /// </summary>
        public static Enum_struct[] T_0023 = new Enum_struct[] {
            new Enum_struct("Nusers_to_1meter_StepAmount_flag","00","The number of users does not participate in the step usage processing","用户数不参与阶梯用量的处理"),
             new Enum_struct("Nusers_to_1meter_StepAmount_flag","01","The number of users participates in the processing of the step usage","用户数参与阶梯用量的处理"),
        };
        /// <summary>
        /// Decimal place codes "00" to "03".
        /// </summary>
        public static Enum_struct[] T_0024 = new Enum_struct[] {
            new Enum_struct("Decimal_Place","00","Zero decimal place","0位小数"),
             new Enum_struct("Decimal_Place","01","One-place decimal","1位小数"),
              new Enum_struct("Decimal_Place","02","Two-place decimal","2位小数"),
               new Enum_struct("Decimal_Place","03","Three-place decimal","3位小数"),
        };
        /// <summary>
        /// Set flag in which "00" means do not set. T_0053 carries the same ET_Name with "00"
        /// meaning set, so the table number decides how a code is read.
        /// </summary>
        public static Enum_struct[] T_0025 = new Enum_struct[] {
            new Enum_struct("Set_or_Not","00","Do not set","不设置"),
             new Enum_struct("Set_or_Not","01","set","设置"),
        };
        /// <summary>
        /// Water quantity sampling type codes "00" to "03".
        /// </summary>
        public static Enum_struct[] T_0026 = new Enum_struct[] {
            new Enum_struct("Waterqty_sampling_type","00","Ordinary pulse sampling (reed pipe)","普通脉冲采样(干簧管)  "),
             new Enum_struct("Waterqty_sampling_type","01","No magnetic pulse sampling","无磁脉冲采样"),
              new Enum_struct("Waterqty_sampling_type","02","General pulse sampling (Hall)","普通脉冲采样(霍尔)"),
               new Enum_struct("Waterqty_sampling_type","03","Ordinary pulse sampling (Hall Special Mode 1)","普通脉冲采样(霍尔特殊模式1)"),
        };
        /// <summary>
        /// STS key algorithm codes "00" and "01"; this ET_Name contains a space.
        /// </summary>
        public static Enum_struct[] T_0027 = new Enum_struct[] {
            new Enum_struct("STS_Key algorithm","00","EA07","EA07"),
             new Enum_struct("STS_Key algorithm","01","EA11","EA11"),
        };
        /// <summary>
        /// Pulse metering codes "00" to "02".
        /// </summary>
        public static Enum_struct[] T_0028 = new Enum_struct[] {
            new Enum_struct("Pulse_Metering","00","Monopulse metering","单脉冲计量"),
             new Enum_struct("Pulse_Metering","01","Dual pulse metering","双脉冲计量"),
              new Enum_struct("Pulse_Metering","02","Three-pulse metering","三脉冲计量"),
        };
        /// <summary>
        /// Minimum base meter accuracy codes "00" to "04".
        /// </summary>
        public static Enum_struct[] T_0029 = new Enum_struct[] {
            new Enum_struct("Min_accuracy_basemeter","00","0.001 cubic meter (M3)","0.001立方米（M3)"),
             new Enum_struct("Min_accuracy_basemeter","01","0.01 cubic meter (M3)","0.01立方米（M3)"),
              new Enum_struct("Min_accuracy_basemeter","02","0.1 cubic meter (M3)","0.1立方米（M3)"),
               new Enum_struct("Min_accuracy_basemeter","03","1 cubic meter (M3)","1立方米（M3)"),
                new Enum_struct("Min_accuracy_basemeter","04","10 cubic meters (M3)","10立方米（M3)"),
        };
        /// <summary>
        /// Maximum integer digit codes: "00" maps to the text "5", and each following code adds
        /// one, up to "8" for "03".
        /// </summary>
        public static Enum_struct[] T_0030 = new Enum_struct[] {
            new Enum_struct("Max_integer_number","00","5","5位"),
             new Enum_struct("Max_integer_number","01","6","6位"),
              new Enum_struct("Max_integer_number","02","7","7位"),
               new Enum_struct("Max_integer_number","03","8","8位"),
        };
        /// <summary>
        /// Water prepaid mode, "00" or "01".
        /// </summary>
        public static Enum_struct[] T_0031 = new Enum_struct[] {
            new Enum_struct("Water_Prepaid_mode","00","Prepayment currency mode","预付水费模式"),
             new Enum_struct("Water_Prepaid_mode","01","Prepaid water amount mode","预付水量模式"),
        };
        /// <summary>
        /// Base meter signal mode, "00" or "01".
        /// </summary>
        public static Enum_struct[] T_0032 = new Enum_struct[] {
            new Enum_struct("Basemeter_signal_mode","00","Pairwise coincidence mode","两两重合模式"),
             new Enum_struct("Basemeter_signal_mode","01","Non-pairwise coincidence mode","非两两重合模式"),
        };
        /// <summary>
        /// Valve status codes "01" to "03", named by record fields in RT_0002, RT_0019 and RT_0020.
        /// GetEnumArrayfromstring("T_0033") picks this table because characters 4 and 5 of the name
        /// are "33".
        /// </summary>
        public static Enum_struct[] T_0033 = new Enum_struct[] {
            new Enum_struct("Valve_Status","01","Fully open","全开到位"),
             new Enum_struct("Valve_Status","02","Fully close","全关到位"),
              new Enum_struct("Valve_Status","03","Abnormal valve","阀门异常"),
        };
        /// <summary>
        /// Function card type codes, named by field "04" of RT_0018.
        /// </summary>
        public static Enum_struct[] T_0034 = new Enum_struct[] {
            new Enum_struct("Function_Card_type","05","Clock card","时钟卡"),
             new Enum_struct("Function_Card_type","12","Valve rollover test card","阀门翻转测试卡"),
              new Enum_struct("Function_Card_type","14","Display configuration card","显示配置卡"),
               new Enum_struct("Function_Card_type","16","User parameter setting card","用户参数设置卡"),
                new Enum_struct("Function_Card_type","19","Clear fault status card","故障清状态卡"),
                new Enum_struct("Function_Card_type","20","Single meter reading card","单表抄读卡"),
        };
        /// <summary>
        /// Meter key status codes "01" to "03".
        /// </summary>
        public static Enum_struct[] T_0035 = new Enum_struct[] {
            new Enum_struct("Meter_Current_KeyStatus","01","default state","默认状态"),
             new Enum_struct("Meter_Current_KeyStatus","02","initialize state","初始化状态"),
              new Enum_struct("Meter_Current_KeyStatus","03","personlize state","个性化状态"),

        };
        /// <summary>
        /// Resident type codes "01" to "10", the same categories as T_0011 in a different order
        /// plus two extra codes.
        /// </summary>
        public static Enum_struct[] T_0036 = new Enum_struct[] {
           new Enum_struct("New_types_of_residents","01","resident","居民"),
            new Enum_struct("New_types_of_residents","02","service","服务"),
             new Enum_struct("New_types_of_residents","03","Government","政府用"),
              new Enum_struct("New_types_of_residents","04","commerce","商业"),
               new Enum_struct("New_types_of_residents","05","industry","工业"),
                new Enum_struct("New_types_of_residents","06","travel","旅游"),
                new Enum_struct("New_types_of_residents","07","other","其他 "),
                new Enum_struct("New_types_of_residents","08","Sports club","体育俱乐部"),
            new Enum_struct("New_types_of_residents","09","non-residential","非住宅 "),
             new Enum_struct("New_types_of_residents","10","Frontier province","边境省份"),
        };
        /// <summary>
        /// Valve normal status codes, the same three codes as T_0033 with different texts.
        /// </summary>
        public static Enum_struct[] T_0037 = new Enum_struct[] {
            new Enum_struct("Valve_Normal_status","01","Valve Open","开阀"),
             new Enum_struct("Valve_Normal_status","02","Valve Closed","关阀"),
              new Enum_struct("Valve_Normal_status","03","Valve Abnormal","阀门异常"),

        };
       
        /// <summary>
        /// The IDs "ABCD" and "Others" are literal text. Only a value equal to one of these exact
        /// strings matches; any other value gives an empty string.
        /// </summary>
        public static Enum_struct[] T_0038 = new Enum_struct[] {
            new Enum_struct("Certified_discrete_factor_Updateornot","ABCD","Update","更新"),
             new Enum_struct("Certified_discrete_factor_Updateornot","Others","Not Update","不更新"),

        };
        /// <summary>
        /// Application version state, "00" or "01".
        /// </summary>
        public static Enum_struct[] T_0039 = new Enum_struct[] {
            new Enum_struct("Application_Version","00","Initialize Value","初始值"),
            new Enum_struct("Application_Version","01","Enabled","已启用"),
        };
        /// <summary>
        /// Four-character card return flags "0000", "1234", "7856" and "FEFE". A two-character
        /// value never matches them.
        /// </summary>
        public static Enum_struct[] T_0040 = new Enum_struct[] {
            new Enum_struct("Flag_Card_returndata","0000","The meter is not processed and no data is written back","表计未处理且没有返写数据"),
            new Enum_struct("Flag_Card_returndata","1234","The meter has been processed successfully, and the user card is written back legally","表计已成功处理，用户卡合法返写"),
            new Enum_struct("Flag_Card_returndata","7856","The meter is not processed and the user card is invalid","表计未处理且用户卡不合法"),
            new Enum_struct("Flag_Card_returndata","FEFE","The meter was processed successfully, but the user card did not write back data","表计已成功处理，但用户卡没有返写数据"),
        };
        /// <summary>
        /// STS certification test flag; "XX" is literal, so only "01" or the text "XX" itself find
        /// a description.
        /// </summary>
        public static Enum_struct[] T_0041 = new Enum_struct[] {
            new Enum_struct("Flag_STS_Certtest","01","STS certification test","STS认证测试"),
            new Enum_struct("Flag_STS_Certtest","XX","Non-sts certification test","非STS认证测试"),
        };
        /// <summary>
        /// Token recharge result codes "00" to "03".
        /// </summary>
        public static Enum_struct[] T_0042 = new Enum_struct[] {
            new Enum_struct("Flag_Recharge_Tokendeal","00","The recharged TOKEN is not processed","充值TOKEN未处理"),
            new Enum_struct("Flag_Recharge_Tokendeal","01","Recharge Successful","充值成功"),
            new Enum_struct("Flag_Recharge_Tokendeal","02","The Recharged TOKEN is used","充值TOKEN已使用"),
            new Enum_struct("Flag_Recharge_Tokendeal","03","Recharged TOKEN error","充值TOKEN错误"),
        };
        /// <summary>
        /// Function flag with "00" for open and "01" for close; T_0046 maps the same codes the
        /// other way.
        /// </summary>
        public static Enum_struct[] T_0043 = new Enum_struct[] {
            new Enum_struct("Enable_function_flag","00","open","开启"),
            new Enum_struct("Enable_function_flag","01","Close","关闭"),
        };
        /// <summary>
        /// Return-data flag; "01" means valid, and "XX" matches only the literal text "XX".
        /// </summary>
        public static Enum_struct[] T_0044 = new Enum_struct[] {
            new Enum_struct("New_returnData_enabled","01","Valid","有效"),
            new Enum_struct("New_returnData_enabled","XX","Invalid","无效"),
        };
        /// <summary>
        /// Reverse-flow shutoff threshold mode codes "00" to "02".
        /// </summary>
        public static Enum_struct[] T_0045 = new Enum_struct[] {
            new Enum_struct("Reverse_shutoff_threshold_mode","00","Only Water mode","单独走水量模式"),
            new Enum_struct("Reverse_shutoff_threshold_mode","01","Only time mode","单独时间模式"),
            new Enum_struct("Reverse_shutoff_threshold_mode","02","Both the water and the time Mode","同时走水量模式和时间模式"),
        };
        /// <summary>
        /// Function flag with "00" for close and "01" for open, the reverse of T_0043.
        /// </summary>
        public static Enum_struct[] T_0046 = new Enum_struct[] {
            new Enum_struct("Enable_function_flag1","00","Close","关闭"),
            new Enum_struct("Enable_function_flag1","01","open","开启"),
        };
        /// <summary>
        /// Time synchronization source codes "00" to "02".
        /// </summary>
        public static Enum_struct[] T_0047 = new Enum_struct[] {
            new Enum_struct("Time_synchronization_mode","00","Clock synchronization by System","系统校时"),
            new Enum_struct("Time_synchronization_mode","01","Clock synchronization by Tool","工装校时"),
            new Enum_struct("Time_synchronization_mode","02","Clock synchronization by Manually","手动校时"),
        };
        /// <summary>
        /// Valve control type codes "01" to "04".
        /// </summary>
        public static Enum_struct[] T_0048 = new Enum_struct[] {
            new Enum_struct("Valve_control_type","01","Forced valve opening","强制开阀"),
            new Enum_struct("Valve_control_type","02","Forced valve closing","强制关阀"),
            new Enum_struct("Valve_control_type","03","Cancel the forced valve control","取消强制阀控"),
            new Enum_struct("Valve_control_type","04","Valve rollover test","阀门翻转测试"),
        };
        /// <summary>
        /// Flag for whether the STS key is updated, "00" or "01".
        /// </summary>
        public static Enum_struct[] T_0049 = new Enum_struct[] {
            new Enum_struct("Update_STSKey_Ornot","00","Not update the key","不修改密钥"),
            new Enum_struct("Update_STSKey_Ornot","01","Update the key","修改密钥"),
        };
        /// <summary>
        /// Flag for whether the STS key is initialized, "00" or "01".
        /// </summary>
        public static Enum_struct[] T_0050 = new Enum_struct[] {
            new Enum_struct("Init_STSKey_Ornot","00","Do not initializing","不进行初始化"),
            new Enum_struct("Init_STSKey_Ornot","01","Initializing","进行初始化"),
        };
        /// <summary>
        /// Lock function selector, with "00" for locking and "01" for unlocking.
        /// </summary>
        public static Enum_struct[] T_0051 = new Enum_struct[] {
            new Enum_struct("Lock_Function_flag","00","Locking function","锁定功能"),
            new Enum_struct("Lock_Function_flag","01","Unlock function","解锁功能"),
        };
        /// <summary>
        /// Lock function enable flag, where "00" means enable, the reverse of T_0012.
        /// </summary>
        public static Enum_struct[] T_0052 = new Enum_struct[] {
            new Enum_struct("Enable_Lock_function","00","Enable","启用"),
            new Enum_struct("Enable_Lock_function","01","Disable","不启用"),
        };
        /// <summary>
        /// Set flag where "00" means set, the reverse of T_0025 under the same name.
        /// </summary>
        public static Enum_struct[] T_0053 = new Enum_struct[] {
            new Enum_struct("Set_or_Not","00","set","设置"),
            new Enum_struct("Set_or_Not","01","Do not set","不设置"),
        };
        /// <summary>
        /// Meter number change flag, where "00" means change.
        /// </summary>
        public static Enum_struct[] T_0054 = new Enum_struct[] {
            new Enum_struct("Change_meterno_or_Not","00","Change","更换表号"),
            new Enum_struct("Change_meterno_or_Not","01","Not Change","不更换表号"),
        };
        /// <summary>
        /// Four-character flag for whether change-meter data is present, "0000" or "1234".
        /// </summary>
        public static Enum_struct[] T_0055 = new Enum_struct[] {
            new Enum_struct("There_are_changemeterdata_or_not","0000","There are not change meter data.","无换表数据"),
            new Enum_struct("There_are_changemeterdata_or_not","1234","Already have change meter data.","有换表数据"),
        };
        /// <summary>
        /// Magnetic interference compensation flag, "00" to disable and "01" to enable.
        /// </summary>
        public static Enum_struct[] T_0056 = new Enum_struct[] {
            new Enum_struct("Magnetic_Interference_Compensation_Function_Flag","00","Disable Magnetic Interference Compensation Function","关闭磁干扰补偿功能"),
            new Enum_struct("Magnetic_Interference_Compensation_Function_Flag","01","Enable Magnetic Interference Compensation Function","开启磁干扰补偿功能"),
        };
        /// <summary>
        /// Valve actuator mechanism type codes "00" to "04".
        /// </summary>
        public static Enum_struct[] T_0057 = new Enum_struct[] {
            new Enum_struct("Valve_Actuator_Mechanism_Type","00","DN15_DN20(8 seconds）","DN15_DN20(8秒）"),
            new Enum_struct("Valve_Actuator_Mechanism_Type","01","DN25（15 seconds）","DN25（15秒）"),
            new Enum_struct("Valve_Actuator_Mechanism_Type","02","DN32_DN40_DN50（40 seconds）","DN32_DN40_DN50（40秒）"),
            new Enum_struct("Valve_Actuator_Mechanism_Type","03","DN65_DN80_DN100（160 seconds）","DN65_DN80_DN100（160秒）"),
            new Enum_struct("Valve_Actuator_Mechanism_Type","04","DN15_DN20（14 seconds）","DN15_DN20（14秒）"),
        };
        /// <summary>
        /// Returns the enumeration table whose number sits in characters 4 and 5 of the name:
        /// "T_0033" gives "33", then 33, then T_0033. Characters 0 to 3 and anything after index 5
        /// are ignored. A name shorter than 6 characters makes Substring throw
        /// ArgumentOutOfRangeException, and non-digit text makes Int16.Parse throw FormatException.
        /// Numbers 1 to 57 select a table; 0 or 58 to 99 leave the result null.
        /// </summary>
        public static Enum_struct[] GetEnumArrayfromstring(string strEnum_type)
        {
            // Stays null when no case matches, and the caller receives that null as is.
            Enum_struct[] ET= null;
            // Takes two characters from index 4; for "T_0001" that is "01", which parses to 1, so
            // the leading zero is harmless.
            string iStr= strEnum_type.Substring(4, 2);
            // Int16.Parse with its default style also accepts a leading sign, so "-1" parses to -1
            // and falls through every case.
            int iT = Int16.Parse(iStr);
            // Each case maps number n to the table whose name ends in that number; a new table
            // needs both a field above and a case here.
            switch (iT)
            {
                case 1:
                    ET = T_0001;
                    break;
                case 2:
                    ET = T_0002;
                    break;
                case 3:
                    ET = T_0003;
                    break;
                case 4:
                    ET = T_0004;
                    break;

                case 5:
                    ET = T_0005;
                    break;
                case 6:
                    ET = T_0006;
                    break;
                case 7:
                    ET = T_0007;
                    break;
                case 8:
                    ET = T_0008;
                    break;

                case 9:
                    ET = T_0009;
                    break;
                case 10:
                    ET = T_0010;
                    break;
                case 11:
                    ET = T_0011;
                    break;
                case 12:
                    ET = T_0012;
                    break;

                case 13:
                    ET = T_0013;
                    break;
                case 14:
                    ET = T_0014;
                    break;
                case 15:
                    ET = T_0015;
                    break;
                case 16:
                    ET = T_0016;
                    break;

                case 17:
                    ET = T_0017;
                    break;
                case 18:
                    ET = T_0018;
                    break;
                case 19:
                    ET = T_0019;
                    break;
                case 20:
                    ET = T_0020;
                    break;

                case 21:
                    ET = T_0021;
                    break;
                case 22:
                    ET = T_0022;
                    break;
                case 23:
                    ET = T_0023;
                    break;
                case 24:
                    ET = T_0024;
                    break;

                case 25:
                    ET = T_0025;
                    break;
                case 26:
                    ET = T_0026;
                    break;
                case 27:
                    ET = T_0027;
                    break;
                case 28:
                    ET = T_0028;
                    break;

                case 29:
                    ET = T_0029;
                    break;
                case 30:
                    ET = T_0030;
                    break;
                case 31:
                    ET = T_0031;
                    break;
                case 32:
                    ET = T_0032;
                    break;

                case 33:
                    ET = T_0033;
                    break;
                case 34:
                    ET = T_0034;
                    break;
                case 35:
                    ET = T_0035;
                    break;
                case 36:
                    ET = T_0036;
                    break;

                case 37:
                    ET = T_0037;
                    break;
                case 38:
                    ET = T_0038;
                    break;
                case 39:
                    ET = T_0039;
                    break;
                case 40:
                    ET = T_0040;
                    break;

                case 41:
                    ET = T_0041;
                    break;
                case 42:
                    ET = T_0042;
                    break;
                case 43:
                    ET = T_0043;
                    break;
                case 44:
                    ET = T_0044;
                    break;

                case 45:
                    ET = T_0045;
                    break;
                case 46:
                    ET = T_0046;
                    break;
                case 47:
                    ET = T_0047;
                    break;
                case 48:
                    ET = T_0048;
                    break;

                case 49:
                    ET = T_0049;
                    break;
                case 50:
                    ET = T_0050;
                    break;
                case 51:
                    ET = T_0051;
                    break;
                case 52:
                    ET = T_0052;
                    break;

                case 53:
                    ET = T_0053;
                    break;
                case 54:
                    ET = T_0054;
                    break;
                case 55:
                    ET = T_0055;
                    break;
                case 56:
                    ET = T_0056;
                    break;
                case 57:
                    ET = T_0057;
                    break;
            }
            // Returns the shared static array reference itself, not a copy.
            return ET;
        }
        /// <summary>
        /// Returns the record table numbered by the last two characters of the name: "RT_0019"
        /// gives "19", then RT_0019. Only those two characters count, so "RT_0119" also returns
        /// RT_0019. Names shorter than two characters throw ArgumentOutOfRangeException. Numbers 1
        /// to 46 select a table; any other number that parses leaves the result null.
        /// </summary>
        public static Record_type[] GetREcordArrayfromstring(string strRecord_type)
        {
            // Stays null unless one of the cases below matches.
            Record_type[] RType = null;
            // Length − 2 takes the tail of the name, so unlike the enum lookup this does not
            // depend on a fixed prefix length.
            int iR = Int16.Parse(strRecord_type.Substring(strRecord_type.Length - 2, 2));
            // One case per RT table; adding a table needs a matching case here, or lookups for it
            // return null.
            switch (iR)
            {
                case 1:
                    RType = RT_0001;
                    break;
                case 2:
                    RType = RT_0002;
                    break;
                case 3:
                    RType = RT_0003;
                    break;
                case 4:
                    RType = RT_0004;
                    break;

                case 5:
                    RType = RT_0005;
                    break;
                case 6:
                    RType = RT_0006;
                    break;
                case 7:
                    RType = RT_0007;
                    break;
                case 8:
                    RType = RT_0008;
                    break;

                case 9:
                    RType = RT_0009;
                    break;
                case 10:
                    RType = RT_0010;
                    break;
                case 11:
                    RType = RT_0011;
                    break;
                case 12:
                    RType = RT_0012;
                    break;

                case 13:
                    RType = RT_0013;
                    break;
                case 14:
                    RType = RT_0014;
                    break;
                case 15:
                    RType = RT_0015;
                    break;
                case 16:
                    RType = RT_0016;
                    break;

                case 17:
                    RType = RT_0017;
                    break;
                case 18:
                    RType = RT_0018;
                    break;
                case 19:
                    RType = RT_0019;
                    break;
                case 20:
                    RType = RT_0020;
                    break;

                case 21:
                    RType = RT_0021;
                    break;
                case 22:
                    RType = RT_0022;
                    break;
                case 23:
                    RType = RT_0023;
                    break;
                case 24:
                    RType = RT_0024;
                    break;

                case 25:
                    RType = RT_0025;
                    break;
                case 26:
                    RType = RT_0026;
                    break;
                case 27:
                    RType = RT_0027;
                    break;
                case 28:
                    RType = RT_0028;
                    break;

                case 29:
                    RType = RT_0029;
                    break;
                case 30:
                    RType = RT_0030;
                    break;
                case 31:
                    RType = RT_0031;
                    break;
                case 32:
                    RType = RT_0032;
                    break;

                case 33:
                    RType = RT_0033;
                    break;
                case 34:
                    RType = RT_0034;
                    break;
                case 35:
                    RType = RT_0035;
                    break;
                case 36:
                    RType = RT_0036;
                    break;

                case 37:
                    RType = RT_0037;
                    break;
                case 38:
                    RType = RT_0038;
                    break;
                case 39:
                    RType = RT_0039;
                    break;
                case 40:
                    RType = RT_0040;
                    break;

                case 41:
                    RType = RT_0041;
                    break;
                case 42:
                    RType = RT_0042;
                    break;
                case 43:
                    RType = RT_0043;
                    break;
                case 44:
                    RType = RT_0044;
                    break;

                case 45:
                    RType = RT_0045;
                    break;
                case 46:
                    RType = RT_0046;
                    break;

            }
            // Returns the shared static array itself, so callers read the live table.
            return RType;
        }
        /// <summary>
        /// Translates one code into its English text. It fetches the table through
        /// GetEnumArrayfromstring and returns ET_SubEnName of the first row whose ET_subID equals
        /// Enum_value; for example, ("T_0033", "02") gives "Fully close". An unmatched value
        /// returns the empty string. An unknown table number makes ET null, and the foreach then
        /// throws NullReferenceException.
        /// </summary>
        public static string GetEnum_description(string Enum_type,string Enum_value)
        {
            // The empty string is the not-found result.
            string strRet = "";
            Enum_struct[] ET = GetEnumArrayfromstring(Enum_type);
            // Linear scan in table order; if an ID were repeated, the first matching row would
            // win.
            foreach(Enum_struct ES in ET)
            {
                string strEE = ES.ET_subID;
                // Ordinal, case-sensitive string equality; a null Enum_value matches nothing.
                if(strEE== Enum_value)
                {
                    strRet = ES.ET_SubEnName;
                    // Stops at the first match, so later rows are never consulted.
                    break;
                }
            }
            return strRet;
        }
        /// <summary>
        /// Decodes one fixed-length record into the string Name({json}). It selects the field table
        /// by Rd_name and rejects input whose length differs from the table's RT_Len. It then walks
        /// the fields in order, copies each RT_SubLen-byte slice, passes it to
        /// PublicFun.Analysisfield and writes each result as a JSON string property. The error
        /// result is plain text, not JSON, so callers must check for it before treating the output
        /// as Name(json).
        /// </summary>
        public static string GetRecordAnalysis(string Rd_name, byte[] Rd_data)
        {
            // Holds either the error text or the final Name(json) string.
            string strRet = "";
            // Read offset into Rd_data. Each field advances it by its width, so after n fields it
            // equals the sum of their RT_SubLen.
            int iInex = 0;
            StringWriter sw = new StringWriter();
            // Newtonsoft.Json writer over the StringWriter. The object is opened before the length
            // check, but on that error path the partial text is never read.
            Newtonsoft.Json.JsonWriter jw = new Newtonsoft.Json.JsonTextWriter(sw);
            jw.WriteStartObject();
            // An unmatched name gives null here, and RType[0] on the next line then throws
            // NullReferenceException; each matched table has a row 0.
            Record_type[] RType = GetREcordArrayfromstring(Rd_name);
            // Only row 0's RT_Len is checked, because every row of a table repeats it. Each
            // table's field widths sum to RT_Len, so passing this check keeps every Array.Copy
            // below inside Rd_data. A null Rd_data throws NullReferenceException here.
            if (RType[0].RT_Len != Rd_data.Length)
            {
                // Returned instead of JSON, with no field decoded.
                strRet = "Record data error";
                return strRet;
            }

            // Walks the fields in table order, which is their byte order. For RT_0002 the slices
            // are byte 0, bytes 1–7, byte 8 and bytes 9–10, with the offset going 0, 1, 8, 9, 11.
            foreach (Record_type RD in RType)
            {
                int iChildLen = RD.RT_SubLen;
                byte[] btChildData = new byte[iChildLen];
                // Array.Copy would throw ArgumentException if a table's widths ran past Rd_data;
                // the RT_Len check above rules that out for the tables here.
                Array.Copy(Rd_data, iInex, btChildData, 0, iChildLen);
                iInex = iInex + iChildLen;
                string strDfvalue = "";
                string strFormat = "";
                // Field "01" is the record-type byte. Its extra value, the type code text, is not
                // passed on, so Analysisfield gets an empty string for it. Other fields pass their
                // table name, numeric string or empty value.
                if (RD.RT_SubID != "01")
                {
                    strDfvalue = RD.RT_Subdfvalue;
                }
                // The format argument is set only for 8-byte HEXS fields of RT_0001 and RT_0021,
                // the rows whose extra value is "-6", so those fields get "-6" in both of the last
                // two arguments. The name test is exact, so a name that resolves to those tables
                // another way, such as "RT_0101", leaves the format empty.
                if (RD.RT_SubDatatype == "HEXS" && RD.RT_SubLen == 8 && (Rd_name == "RT_0001" || Rd_name == "RT_0021"))
                {
                    strFormat = RD.RT_Subdfvalue;
                }
                // Decoding is delegated to PublicFun.Analysisfield, which receives the slice, its
                // width, the encoding tag, the digit pattern, the format and the extra value; its
                // result is written as it stands.
                string strAnsys = PublicFun.Analysisfield(btChildData, iChildLen, RD.RT_SubDatatype, RD.RT_SubdataFormat, strFormat, strDfvalue);
                // Each field becomes one property in table order, named by RT_SubENName exactly,
                // including any spaces.
                jw.WritePropertyName(RD.RT_SubENName);
                // WriteValue(string) quotes and escapes the text, so even numeric results arrive
                // as JSON strings.
                jw.WriteValue(strAnsys);
            }

            // Closes the object opened before the loop; Flush on the next line pushes any buffered
            // text into the StringWriter before it is read.
            jw.WriteEndObject();
            jw.Flush();
            // Reads everything written so far from the writer's underlying StringBuilder.
            string jsonText = sw.GetStringBuilder().ToString();

            // Prefixes the record name from row 0 and wraps the JSON in parentheses, for example
            // Valve Open Record({...}).
            strRet = RType[0].RT_ENName + "(" + jsonText + ")";
            return strRet;
        }
    }
}
