/*
 * Declares fixed-layout structures that the .NET interop marshaller can copy to and from unmanaged
 * memory as packed binary records. Sequential layout with Pack = 1 puts the fields in declaration
 * order with no padding, so each struct's unmanaged size is the sum of its field sizes. Several
 * structs embed the 4-byte DateTime struct, and MState embeds MalFun, by value, so those bytes sit
 * inline inside the outer record. Every ByValArray field is stored inline at its declared length,
 * so callers that build these structs must supply arrays of exactly that length.
 */
using System;
using System.Runtime.InteropServices;

namespace WebSocketServerforCPU
{
        /// <summary>
        /// Marshals to 10 bytes: two single bytes, then MeterMan as two one-byte characters
        /// (CharSet.Ansi converts each char), then a 2-byte and a 4-byte unsigned integer.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
        public struct MeterID
        {
            [MarshalAs(UnmanagedType.U1, ArraySubType = UnmanagedType.U1, SizeConst = 1)]
            public byte MeterDim;
            [MarshalAs(UnmanagedType.U1, ArraySubType = UnmanagedType.U1, SizeConst = 1)]
            public byte ChargeMode;
            /// <summary>
            /// ByValArray with SizeConst 2 stores the characters inline rather than as a pointer; a
            /// managed array of a different length is rejected when the struct is marshalled.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
            public char[] MeterMan;
            [MarshalAs(UnmanagedType.U2, ArraySubType = UnmanagedType.U2, SizeConst = 1)]
            public ushort MeterOrgin;
            [MarshalAs(UnmanagedType.U4, ArraySubType = UnmanagedType.U4, SizeConst = 1)]
            public uint MeterIDX;
        }
        /// <summary>
        /// Inside this namespace the name DateTime resolves to this struct, not System.DateTime,
        /// because a type in the enclosing namespace takes precedence over the using System
        /// directive. Every DateTime field below is therefore this 4-byte record: a Year byte, a
        /// Mon byte, then a 2-byte Min.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
        public struct DateTime
        {
            [MarshalAs(UnmanagedType.U1, ArraySubType = UnmanagedType.U1, SizeConst = 1)]
            public byte Year;
            [MarshalAs(UnmanagedType.U1, ArraySubType = UnmanagedType.U1, SizeConst = 1)]
            public byte Mon;
            [MarshalAs(UnmanagedType.U2, ArraySubType = UnmanagedType.U2, SizeConst = 1)]
            public ushort Min;
        }
        /// <summary>
        /// Marshals to 9 bytes; with Pack = 1 the 4-byte ClientIDX starts at offset 5, so it is not
        /// 4-byte aligned.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
        public struct ClientID
        {
            [MarshalAs(UnmanagedType.U1, ArraySubType = UnmanagedType.U1, SizeConst = 1)]
            public byte ClientCat;
            [MarshalAs(UnmanagedType.U1, ArraySubType = UnmanagedType.U1, SizeConst = 1)]
            public byte ClientActivity;
            [MarshalAs(UnmanagedType.U1, ArraySubType = UnmanagedType.U1, SizeConst = 1)]
            public byte SewedgeSrv;
            [MarshalAs(UnmanagedType.U2, ArraySubType = UnmanagedType.U2, SizeConst = 1)]
            public ushort NoOfUnits;
            [MarshalAs(UnmanagedType.U4, ArraySubType = UnmanagedType.U4, SizeConst = 1)]
            public uint ClientIDX;
        }
        /// <summary>
        /// Marshals to 19 bytes: three single bytes, two 4-byte unsigned integers, then the two
        /// embedded DateTime records inline at offsets 11 and 15.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
        public struct CardID
        {
            [MarshalAs(UnmanagedType.U1, ArraySubType = UnmanagedType.U1, SizeConst = 1)]
            public byte CompID;
            [MarshalAs(UnmanagedType.U1, ArraySubType = UnmanagedType.U1, SizeConst = 1)]
            public byte CardFun;
            [MarshalAs(UnmanagedType.U1, ArraySubType = UnmanagedType.U1, SizeConst = 1)]
            public byte Mode;
            [MarshalAs(UnmanagedType.U4, ArraySubType = UnmanagedType.U4, SizeConst = 1)]
            public uint CardNo;
            [MarshalAs(UnmanagedType.U4, ArraySubType = UnmanagedType.U4, SizeConst = 1)]
            public uint Min;
            public DateTime IssueDate;
            public DateTime LastTransDate;
        }

        /// <summary>
        /// Marshals to 55 bytes: five single bytes, then HolidayMonth at offset 5 and HolidayDay at
        /// offset 30, each 25 bytes inline.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
        public struct OffTimes
        {
            [MarshalAs(UnmanagedType.U1, ArraySubType = UnmanagedType.U1, SizeConst = 1)]
            public byte WrkDays;
            [MarshalAs(UnmanagedType.U1, ArraySubType = UnmanagedType.U1, SizeConst = 1)]
            public byte CutOffTime;
            [MarshalAs(UnmanagedType.U1, ArraySubType = UnmanagedType.U1, SizeConst = 1)]
            public byte GracePeriod;
            [MarshalAs(UnmanagedType.U1, ArraySubType = UnmanagedType.U1, SizeConst = 1)]
            public byte WStartHr;
            [MarshalAs(UnmanagedType.U1, ArraySubType = UnmanagedType.U1, SizeConst = 1)]
            public byte WEndHr;
            /// <summary>
            /// Both holiday arrays must hold exactly 25 elements when the struct is marshalled,
            /// because SizeConst fixes their inline length.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, ArraySubType = UnmanagedType.U1, SizeConst = 25)]
            public byte[] HolidayMonth;
            [MarshalAs(UnmanagedType.ByValArray, ArraySubType = UnmanagedType.U1, SizeConst = 25)]
            public byte[] HolidayDay;
        }
        /// <summary>
        /// Marshals to 70 bytes. Offsets: Pricing 0, SwgPerCent 1, MonthFees 2, PerMeterFees 4,
        /// SwgPrice 6, AppDate 8, size 12, aStepMax 16, aPrice 34.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
        public struct PriceSched
        {
            [MarshalAs(UnmanagedType.U1, ArraySubType = UnmanagedType.U1, SizeConst = 1)]
            public byte Pricing;
            [MarshalAs(UnmanagedType.U1, ArraySubType = UnmanagedType.U1, SizeConst = 1)]
            public byte SwgPerCent;
            [MarshalAs(UnmanagedType.U2, ArraySubType = UnmanagedType.U2, SizeConst = 1)]
            public ushort MonthFees;
            [MarshalAs(UnmanagedType.U2, ArraySubType = UnmanagedType.U2, SizeConst = 1)]
            public ushort PerMeterFees;
            [MarshalAs(UnmanagedType.U2, ArraySubType = UnmanagedType.U2, SizeConst = 1)]
            public ushort SwgPrice;
            public DateTime AppDate;
            /// <summary>
            /// With no MarshalAs attribute, this field uses the default int marshalling: a 4-byte
            /// signed integer.
            /// </summary>
            public int size;
            /// <summary>
            /// Nine 2-byte values occupy 18 bytes, so aPrice follows at offset 34 as nine 4-byte
            /// floats, ending at byte 70.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, ArraySubType = UnmanagedType.U2, SizeConst = 9)]
            public ushort[] aStepMax;
            [MarshalAs(UnmanagedType.ByValArray, ArraySubType = UnmanagedType.R4, SizeConst = 9)]
            public float[] aPrice;
        }
        /// <summary>
        /// Marshals to 112 bytes: two doubles, then MonthlyConsumption as twelve inline doubles
        /// starting at offset 16.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
        public struct ReadingsQty
        {
            [MarshalAs(UnmanagedType.R8, ArraySubType = UnmanagedType.R8, SizeConst = 1)]
            public double Reading;
            [MarshalAs(UnmanagedType.R8, ArraySubType = UnmanagedType.R8, SizeConst = 1)]
            public double QuantityTotalNeg;
            [MarshalAs(UnmanagedType.ByValArray, ArraySubType = UnmanagedType.R8, SizeConst = 12)]
            public double[] MonthlyConsumption;
        }
        /// <summary>
        /// Marshals to 132 bytes: four doubles (32 bytes), twelve UsedMonthly doubles (96 bytes),
        /// then the 4-byte AppDate at offset 128.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
        public struct CreditBalance
        {
            [MarshalAs(UnmanagedType.R8, ArraySubType = UnmanagedType.R8, SizeConst = 1)]
            public double RemainCredit;
            [MarshalAs(UnmanagedType.R8, ArraySubType = UnmanagedType.R8, SizeConst = 1)]
            public double OverDraftCredit;
            [MarshalAs(UnmanagedType.R8, ArraySubType = UnmanagedType.R8, SizeConst = 1)]
            public double ConsumedCredit;
            [MarshalAs(UnmanagedType.R8, ArraySubType = UnmanagedType.R8, SizeConst = 1)]
            public double CumulativeCharge;
            [MarshalAs(UnmanagedType.ByValArray, ArraySubType = UnmanagedType.R8, SizeConst = 12)]
            public double[] UsedMonthly;
            public DateTime AppDate;
        }
        /// <summary>
        /// Marshals to 10 bytes: a 2-byte TimesEffective, then StartCustomerID at offset 2 and
        /// EndCustomerID at offset 6.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
        public struct MultiMeterExt
        {
            [MarshalAs(UnmanagedType.U2, ArraySubType = UnmanagedType.U2, SizeConst = 1)]
            public ushort TimesEffective;
            [MarshalAs(UnmanagedType.U4, ArraySubType = UnmanagedType.U4, SizeConst = 1)]
            public uint StartCustomerID;
            [MarshalAs(UnmanagedType.U4, ArraySubType = UnmanagedType.U4, SizeConst = 1)]
            public uint EndCustomerID;
        }

        /// <summary>
        /// Marshals to 13 bytes: Month at offset 0, AppDate at offsets 1 to 4, and the 8-byte
        /// MonthFees double at offset 5.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
        public struct Deductions
        {
            [MarshalAs(UnmanagedType.U1, ArraySubType = UnmanagedType.U1, SizeConst = 1)]
            public byte Month;
            public DateTime AppDate;
            [MarshalAs(UnmanagedType.R8, ArraySubType = UnmanagedType.R8, SizeConst = 1)]
            public double MonthFees;
        }
        /// <summary>
        /// Four single bytes, 4 bytes in all; MState repeats this layout five times.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
        public struct MalFun
        {
            [MarshalAs(UnmanagedType.U1, ArraySubType = UnmanagedType.U1, SizeConst = 1)]
            public byte MalFuncID;
            [MarshalAs(UnmanagedType.U1, ArraySubType = UnmanagedType.U1, SizeConst = 1)]
            public byte MalFuncCount;
            [MarshalAs(UnmanagedType.U1, ArraySubType = UnmanagedType.U1, SizeConst = 1)]
            public byte Month;
            [MarshalAs(UnmanagedType.U1, ArraySubType = UnmanagedType.U1, SizeConst = 1)]
            public byte Day;
        }
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
        public struct MState
        {
            /// <summary>
            /// Holds five MalFun records inline, 20 bytes in all, each marshalled field by field in
            /// sequence; the array must have exactly five elements.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 5)]
            public MalFun[] MeterState;
        }
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
        public struct ThisCreditInfo
        {
            /// <summary>
            /// Marshals to 13 bytes: one byte, a 4-byte ChargeNo at offset 1, and an 8-byte
            /// ChargeAmount at offset 5.
            /// </summary>
            [MarshalAs(UnmanagedType.U1, ArraySubType = UnmanagedType.I1, SizeConst = 1)]
            public byte CutOffWarnLmt;
            [MarshalAs(UnmanagedType.U4, ArraySubType = UnmanagedType.U4, SizeConst = 1)]
            public uint ChargeNo;
            [MarshalAs(UnmanagedType.R8, ArraySubType = UnmanagedType.R8, SizeConst = 1)]
            public double ChargeAmount;
        }
    }
