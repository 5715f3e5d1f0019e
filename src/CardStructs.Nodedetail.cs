/*
 * Mutable value type that holds one data item's description, its current value, an update flag and
 * a file name, filled by a constructor that copies each argument into the matching field.
 */
namespace WebSocketServerforCPU
{
#pragma warning disable IDE1006 // 命名样式

    partial class CardStructs
    {
            /// <summary>
            /// 从excel中读取到的信息
            /// </summary>
            public struct Nodedetail
            {
                public string ndNo;//编号
                public string ndName;//名称
                public string ndENName;//英文名
                public string ndDatatype;//数据类型
                public string ndFormat;//数据格式
                /// <summary>
                /// Length is the only numeric field besides the update flag; scale, default value
                /// and enum text stay as raw strings and are not parsed here.
                /// </summary>
                public int ndLen;//数据长度
                public string ndScale;//比例系数
                public string ndUnit;//单位
                public string ndDefaultValue;//默认值
                public string ndEnum;//枚举类型及取值
                /// <summary>
                /// Because this is a struct, assigning or passing it copies every field, so
                /// changing ndValue on a copy leaves the original unchanged.
                /// </summary>
                public string ndValue;//当前值
                public int ndValueupflag;//更新标记
                public string ndFilename;//文件名
                
                /// <summary>
                /// Arguments are positional and mostly strings, so swapping two of them still
                /// compiles but fills the wrong fields.
                /// </summary>
                public Nodedetail(string sNo, string sName, string sEnname, string sDatatype, string sFormat, int sLen, string sScale, string sUnit, string sDefaultV, string sEnum, string sValue, int sUpflag, string sCpufilename)
                {
                    ndNo = sNo;
                    ndName = sName;
                    ndENName = sEnname;
                    ndDatatype = sDatatype;
                    ndFormat = sFormat;
                    ndLen = sLen;
                    ndScale = sScale;
                    ndUnit = sUnit;
                    ndDefaultValue = sDefaultV;
                    ndEnum = sEnum;
                    ndValue = sValue;
                    ndValueupflag = sUpflag;
                    ndFilename = sCpufilename;
                }
            }
    }
}
