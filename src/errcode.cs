/*
 * Collects the program's integer result codes and a lookup table of four-digit card and meter
 * error codes with English and Chinese texts. The int constants follow one sign rule: zero is
 * success, negative values report failures, and the two positive values act as flags. Self_ErrCode
 * is separate from them: its entries are keyed by strings such as "0101". Those entries are
 * grouped by hundreds into categories whose class-type texts repeat on every entry of a group. The
 * only data held is the static table, so these members can be read without any setup call first.
 */
using System;
using System.Linq;

namespace WebSocketServerforCPU
{
    /// <summary>
    /// The class holds only const ints, one struct and one static array, so nothing needs an
    /// instance of it. Nothing in this class maps the int codes to the string codes in
    /// Self_ErrCode. For example, errMeterType (-13) and the table entry "0104" both concern meter
    /// type, yet no code links them.
    /// </summary>
    class errcode
    {
        /// <summary>
        /// 正确
        /// </summary>
        public const int errNo = 0;

        /// <summary>
        /// 未通过蓝屏验证（无法获取总控制器token号）或表号数字块不对
        /// </summary>
        public const int errHoliday = -2;

        /// <summary>
        ///  总控制器坏了没有正常信息
        /// </summary>
        public const int errInitCardMachine = -3;

        /// <summary>
        ///  发送指令失败（如CPU卡指令）
        /// </summary>
        public const int errSendCmd = -4;
        /// <summary>
        /// 用户号,系统号不符合
        /// </summary>
        public const int errUserCardType = -5;

        /// <summary>
        /// 最新情况不知道
        /// </summary>
        public const int errWriteMac = -6;

        /// <summary>
        /// 写返写卡时失败（一般是卡有故障）
        /// </summary>
        public const int errWriteDack = -7;

        /// <summary>
        /// 表号位数不对 
        /// </summary>
        public const int errMeterNumTooBig = -8;

        /// <summary>
        /// 最新情况不知道
        /// </summary>
        public const int errException = -9;

        /// <summary>
        /// 表号不符合
        /// </summary>
        public const int errMeterNoMismatch = -10;

        /// <summary>
        /// 用户号不符,用户号太大写不了
        /// </summary>
        public const int errCustomNoMismatch = -11;

        /// <summary>
        /// Guid不符
        /// </summary>
        public const int errGuidNoMismatch = -12;

        /// <summary>
        /// 表类型不支持
        /// </summary>
        public const int errMeterType = -13;

        /// <summary>
        /// 卡抄表类型不支持（不要试图在低温版的页面上操作高温的表卡）
        /// </summary>
        public const int errCardTypeUnsupport = -33;



        /// <summary>
        /// 新卡标记
        /// </summary>
        public const int errNewCard = 1;
        /// <summary>
        /// 表未插入标记
        /// </summary>
        public const int errNoInsertMeter = 2;



        /// <summary>
        /// 新增错误 
        /// </summary>
        public const int errCardType = (-139);
        /// <summary>
        /// errFilelength through err_token_toomuch continue errCardType's run one step at a time,
        /// from -140 down to -152. A new code added here should take -153 so the run stays free of
        /// gaps and duplicates. The compiler accepts two constants with the same value, and callers
        /// could not tell such codes apart.
        /// </summary>
        public const int errFilelength = (-140);
        /// <summary>
        /// Because these are const, each value is copied into the calling code when that code is
        /// compiled. Changing a number therefore reaches other assemblies only after they are
        /// rebuilt.
        /// </summary>
        public const int errBasicinfo001 = (-141);
        public const int errPurchaseFrame = (-142);
        public const int errCardsettingdata = (-143);
        public const int errUsercardWriteback = (-144);
        public const int errReissuecardData = (-145);
        /// <summary>
        /// The trailing comments restate the value, so keep them in step if a number is changed.
        /// </summary>
        public const int errSingleReadCardReturnData = (-146);    // -146
        public const int err_input_data = (-147);             // -147
        /// <summary>
        /// This is still a plain failure code, negative like its neighbours, even though its name
        /// reads as a state rather than an error.
        /// </summary>
        public const int err_Already_insert_meter_Cant_modify = (-148);  // -148
        /// <summary>
        /// The two STSCPU codes sit together at -149 and -150, split by card type and customer
        /// number as their names say.
        /// </summary>
        public const int err_STSCPU_Cardtype_wrong = (-149);
        public const int err_STSCPU_CustomerNO_wrong = (-150);
        /// <summary>
        /// -151 and -152 end the run; -152 is the lowest value any constant in this class takes.
        /// </summary>
        public const int err_Card_full = (-151);
        public const int err_token_toomuch = (-152);
        
        /// <summary>
        /// Describes one entry of Self_ErrCode: the code string, plus an English and a Chinese text
        /// for both the specific meaning and its category. As a struct, an element read out of the
        /// array into a local is a copy, so changing that copy's fields leaves the table untouched.
        /// Assigning through Self_ErrCode[i] directly does change the stored entry.
        /// </summary>
        public struct SError_type
        {
            /// <summary>
            /// The code is kept as text so its leading zeros survive. A numeric status of 2 must be
            /// formatted to four digits, "0002", before it can match an entry.
            /// </summary>
            public String ER_code;
            /// <summary>
            /// Most entries hold a full English sentence here, but "0800" holds only a bracketed
            /// tag while its Chinese text carries the longer explanation.
            /// </summary>
            public String ER_ENmeaning;
            public String ER_CNmeaning;
            /// <summary>
            /// Every entry in a group repeats the same string, for example "Match Meter and Card
            /// Error" on all 01xx codes, so this field works as a grouping key.
            /// </summary>
            public String ER_ENClasstype;
            /// <summary>
            /// The Chinese category names follow the same grouping, so grouping by either
            /// class-type field gives the same five groups.
            /// </summary>
            public String ER_CNClasstype;
            /// <summary>
            /// Sets all five fields from the arguments in this order: code, English meaning,
            /// Chinese meaning, English class, Chinese class. Every initializer in Self_ErrCode
            /// follows that order.
            /// </summary>
            public SError_type(String scode, string sENmeaning, string sCNmeaning, string sENClasstype, string sCNClasstype)
            {
                ER_code = scode;
                ER_ENmeaning = sENmeaning;
                ER_CNmeaning = sCNmeaning;
                ER_ENClasstype = sENClasstype;
                ER_CNClasstype = sCNClasstype;
            }
        }

        /// <summary>
        /// Lookup table grouped by the first two digits: 00xx card operation, 01xx meter and card
        /// matching, 02xx data, 03xx encryption validation, and from 0400 upward multiples of 100
        /// under Other. Finding an entry means scanning for a matching ER_code. Some codes are
        /// absent, for example "0003", "0111" or "0600", so callers need a fallback when no entry
        /// is found. Each code appears once and in ascending order, and equal-length digit strings
        /// sort like their numbers. A binary search over ER_code therefore also works, as long as
        /// new entries keep that order.
        /// </summary>
        public static SError_type[] Self_ErrCode = new SError_type[]
        {
            //Card Operation Error 卡操作出错
            new SError_type("0002","Card has response but meter not supported","卡有应答信息，但非表所使用的卡物理类型","Card Operation Error","卡操作出错"),
            new SError_type("0004","Card read error","读卡错误","Card Operation Error","卡操作出错"),
            new SError_type("0005","Card write error","写卡错误","Card Operation Error","卡操作出错"),
            new SError_type("0006","Card reset error","卡复位错","Card Operation Error","卡操作出错"),
            new SError_type("0007","Card select file error","选卡文件错误","Card Operation Error","卡操作出错"),
            new SError_type("0008","Card is invalid","无效卡","Card Operation Error","卡操作出错"),
            new SError_type("0009","Card is expired","卡超过有效期","Card Operation Error","卡操作出错"),

            //Match Meter and Card Error  表卡对应信息出错
            new SError_type("0101","Client ID error","用户号错误","Match Meter and Card Error","表卡对应信息出错"),
            new SError_type("0102","System code error","系统号错误","Match Meter and Card Error","表卡对应信息出错"),
            new SError_type("0103","The card cannot be used in current meter payment mode","表计当前预付费逻辑状态不接受此卡","Match Meter and Card Error","表卡对应信息出错"),
            new SError_type("0104","Meter type error","表类型错误","Match Meter and Card Error","表卡对应信息出错"),
            new SError_type("0105","There is no legal open account information, please use the new open account card","未找到合法的开户信息，请使用新的开户卡","Match Meter and Card Error","表卡对应信息出错"),
            new SError_type("0106","The meter already opened account","此表已开户","Match Meter and Card Error","表卡对应信息出错"),
            new SError_type("0107","Card type error","卡类型错误","Match Meter and Card Error","表卡对应信息出错"),
            new SError_type("0108","Sub Meter No. Error","分表号错误","Match Meter and Card Error","表卡对应信息出错"),
            new SError_type("0109","Meter does not support the protocol version of this card","表不支持此卡数据协议版本","Match Meter and Card Error","表卡对应信息出错"),
            new SError_type("0110","Meter does not support this type of meter reading data","表不支持抄读此数据抄读类型","Match Meter and Card Error","表卡对应信息出错"),
            new SError_type("0113","Meter does not include in card’s supported range of Custom ID","表不在此功能卡用户号范围内","Match Meter and Card Error","表卡对应信息出错"),
            new SError_type("0114","Meter number error","表号错误","Match Meter and Card Error","表卡对应信息出错"),
            new SError_type("0115","The meter number return back in the card is full","卡内水表表号已满","Match Meter and Card Error","表卡对应信息出错"),
            new SError_type("0116","Not support this type of TOKEN","此卡不支持此TOKEN类型","Match Meter and Card Error","表卡对应信息出错"),
            new SError_type("0117","User card id not matched","非本表支持的用户卡（卡号不正确）","Match Meter and Card Error","表卡对应信息出错"),
            new SError_type("0118","Replace meter type is not matched (256k card)","表不支持换表卡内换表数据版本","Match Meter and Card Error","表卡对应信息出错"),
            new SError_type("0119","User card is used by another meter","此用户卡卡已使用","Match Meter and Card Error","表卡对应信息出错"),
            new SError_type("0120","Replace meter card is used by another meter"," 被换表数据处于非用户使用数据 ","Match Meter and Card Error","表卡对应信息出错"),
            new SError_type("0121","Company Id error","公司代码错误","Match Meter and Card Error","表卡对应信息出错"),
            new SError_type("0122","Types of Step tariff schedule not supported by meter (i.e.: the type of residents in the maintenance card or the type of sewage service does not match the meter)","非本表支持的阶梯价格表类型（即：维修卡内的居民类型或污水服务类型与表计不符）","Match Meter and Card Error","表卡对应信息出错"),
            new SError_type("0123","The times effective of card is used out","卡的使用次数已满","Match Meter and Card Error","表卡对应信息出错"),
            new SError_type("0124","‘No. of unit’ is not set in meter (‘No. of Unit’ is 0)","表内用户数为0，未设置","Match Meter and Card Error","表卡对应信息出错"),
            new SError_type("0125","Error of meter information (Size/Tender Year/Manufacture)","表信息错（包括：表口径，表的招表年份，表的厂商代码）","Match Meter and Card Error","表卡对应信息出错"),
            new SError_type("0126","The payment mode in meter does not support this operation","表计当前预付费逻辑状态不接受此操作","Match Meter and Card Error","表卡对应信息出错"),
            new SError_type("0127","Jave card type not supported by meter","非本表支持的JAVA卡","Match Meter and Card Error","表卡对应信息出错"),
            new SError_type("0128","The unlock times in card is 0, not allowed to unlock meter","此卡允许解锁次数为0，不允许进行解锁处理","Match Meter and Card Error","表卡对应信息出错"),
            new SError_type("0129","This functional card is locked, can not use on meter","此功能卡被锁，禁止操作","Match Meter and Card Error","表卡对应信息出错"),




            //Data Error 数据异常错误(数据格式或校验信息出错）
            new SError_type("0201","Data format error","数据格式错误","Data Error","数据异常错误(数据格式或校验信息出错)"),
            new SError_type("0202","Checksum error","校验信息出错","Data Error","数据异常错误(数据格式或校验信息出错)"),
            new SError_type("0203","Data error","数据错误","Data Error","数据异常错误(数据格式或校验信息出错)"),
            
            //Encryption Validation Error 密码验证失败
            new SError_type("0301","Card read password verify error","卡读密码验证错误","Encryption Validation Error","密码验证失败"),
            new SError_type("0302","Card write password verify error","卡写密码验证错误","Encryption Validation Error","密码验证失败"),
            new SError_type("0303","Password verify error","数据密码验证错误","Encryption Validation Error","密码验证失败"),
            new SError_type("0304","CPU card external certification error","CPU卡外部认证错误","Encryption Validation Error","密码验证失败"),
            new SError_type("0305","Encryption of Signature is not valid","数据签名验签错误 ","Encryption Validation Error","密码验证失败"),
            new SError_type("0306","Meter not set with initial public key","表计公用密钥未设置","Encryption Validation Error","密码验证失败"),
            new SError_type("0307","Public Key with wrong format","卡内公用密钥格式不对","Encryption Validation Error","密码验证失败"),
            new SError_type("0308","Java card obtain data failed","JAVA卡获取数据失败","Encryption Validation Error","密码验证失败"),
            new SError_type("0309","Java validation access failed","JAVA卡验证访问策略失败","Encryption Validation Error","密码验证失败"),
            new SError_type("0310","Java card initial session command failed","JAVA卡初始化会话命令失败","Encryption Validation Error","密码验证失败"),
            new SError_type("0311","Java card password validation failed","JAVA卡密码验证失败","Encryption Validation Error","密码验证失败"),
            new SError_type("0312","Java card update Crypto status failed","JAVA卡更新Crypto的状态失败","Encryption Validation Error","密码验证失败"),
            new SError_type("0313","Java card type error","JAVA卡卡类型错误","Encryption Validation Error","密码验证失败"),
            new SError_type("0314","Control card not support personalized security action","控制卡不支持个性化安全操作","Encryption Validation Error","密码验证失败"),
            new SError_type("0315","When meter in Personalize status, the control card doesn’t support re- Initialize operation.","当表计处于个性化状态时，控制卡不允许支持重新初始化操作","Encryption Validation Error","密码验证失败"),
            new SError_type("0316","Client card doesn’t support the operation of Reset system/Reset factory","用户卡不支持Reset System/Factory操作","Encryption Validation Error","密码验证失败"),
            new SError_type("0317","When meter in Personalize status, the client card doesn’t support re- Initialize operation.","当表计处于个性化状态时，用户卡不允许支持重新初始化操作","Encryption Validation Error","密码验证失败"),
            new SError_type("0318","When meter in Personalize status, the Card UUID in Client card doesn’t match the Card UUID supported by meter.","当表计处于个性化状态时，该用户卡UUID与本表支持的用户卡UUID不一致","Encryption Validation Error","密码验证失败"),
            new SError_type("0319","The Data Retrieval card doesn’t support Reset system/Reset factory, Initialize and Personalize operations.","抄表卡禁止Reset System/Factory操作、初始化操作，个性化操作","Encryption Validation Error","密码验证失败"),
            new SError_type("0320","When meter in Default status, it is now allowed to do Personalize operations.","表计处于默认状态，不允许只执行个性化操作","Encryption Validation Error","密码验证失败"),
            new SError_type("0321","The operation of Reset system is only allowed in Personalize status.","只允许在个性化状态下进行reset system操作","Encryption Validation Error","密码验证失败"),
            new SError_type("0322","The meter is in non-Personalize status, the card is rejected (Neither the client card with initialize nor personalize operations)","表计处于非个性化状态，拒绝接受此用户卡（此用户卡不进行初始化操作也不进行个性化操作）","Encryption Validation Error","密码验证失败"),
            new SError_type("0323","When meter in Default status, it is not allowed to accept Data Retrieval card.","当表计处于非个性化状态时，不接受抄表卡","Encryption Validation Error","密码验证失败"),
            new SError_type("0324","The meter is in the default state and does not allow only the Reset System/Factory security operation","表计处于默认状态，不允许仅执行Reset System/Factory安全操作","Encryption Validation Error","密码验证失败"),
            new SError_type("0325","The JAVA card terminated session command failed.","JAVA卡结束会话命令失败","Encryption Validation Error","密码验证失败"),



            //Other 其他
            new SError_type("0400","Purchase times error","购买次数错","Other","其他"),
            new SError_type("0500","Card operation does not finish","提前取卡，未完成操作","Other","其他"),
            new SError_type("0700","Over hoarding limit","超限错误，用户的新购金额与表内的剩余金额之和大于预置的“囤积门限”","Other","其他"),
            new SError_type("0800","[INVALID_DATA]","表计不接受卡内阶梯价格表，开户后卡内阶梯价格表启用日期小于表计当前表计运行的价格表的启用日期。开户时卡内阶梯价格表启用日期大于表计当前日期","Other","其他"),
            new SError_type("0900","Tamper still exist, cannot accept the clear tamper card or there is no tamper in the meter.","故障未消失，禁止插故障清状态卡解除","Other","其他"),
            new SError_type("1000","There is no tamper, and it cannot perform “open valve in tampering “operations ","未发生窃水，不能设置窃水开阀控制","Other","其他"),
            new SError_type("1200","Not support this STS encryption algorithm","不支持该STS解加密算法","Other","其他"),
            new SError_type("1300","User card charge procedure is completed, but read back data (from meter to card) is not completed, please insert this card again","表计已充值，但用户卡未返写数据，需再次插卡","Other","其他"),
            new SError_type("1400","STS TOKEN operation failed","STS的TOKEN操作失败","Other","其他"),
            new SError_type("1500","The command error of STS TOKEN in RF mode","RF模式的STS的TOKEN指令错误","Other","其他"),
            new SError_type("1600","Replace meter procedure is not complete, please insert this card again","换表未完成，请重新插卡","Other","其他"),
            new SError_type("1700","Meter detected new tamper event, cannot accept the card","表计内新的窃水事件，禁止此操作","Other","其他"),
            new SError_type("1800","Must set new step tariff when set new client category","设置了新的居民类型，但未设置阶梯价格表","Other","其他"),
            new SError_type("1900","The company ID in meter is not 0，then not allowed to set new company ID.","表内CompanyID不为0，不允许设置新的CompanyID","Other","其他"),


        };

    }
}
