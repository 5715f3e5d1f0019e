using System;
using System.Runtime.InteropServices;

namespace WebSocketServerforCPU
{
    /// <summary>
    /// Platform invoke declarations for the native hyrf32.dll reader library. No EntryPoint is
    /// given, so each method name must equal the exported name; renaming a method breaks its
    /// binding. The library is only resolved when a method is first called, so a missing library
    /// shows up at that call, not when the class loads. Byte arrays are passed as pointers to the
    /// caller's array. The native side writes into that memory and cannot grow it, so each receive
    /// buffer must be allocated large enough before the call. Lengths come back in different ways:
    /// through ref int or ref uint, or through a byte array in the SAM calls. hy_halt takes its
    /// length by value. Only hy_Reader_Open returns int; the rest return short, except EnumHDevice.
    /// The default values of dbModeEn and PPSMod are compiled into each calling site.
    /// </summary>
    class hyrf32
    {
        /// <summary>
        /// Function: Initializes the serial port and opens the communication port when c1 data card is communicating through serial ports, in general, 
        /// please do not call the hy_SetApdu function. This command shouldn’t be called in the same thread for several times.
        /// </summary>
        /// <param name="icdev"></param>
        /// <returns></returns>
        [DllImport("hyrf32.dll")]
        public static extern int hy_Reader_Open(int icdev);

        /// <summary>
        /// Function: Disables the serial port and off the ports when c1 data card is communicating through serial ports.
        /// This command shouldn’t be called in the same thread for several times.
        /// </summary>
        /// <param name="icdev"></param>
        /// <returns></returns>
        [DllImport("hyrf32.dll")]
        public static extern short hy_Reader_Close(int icdev);

        /// <summary>
        /// Function: Set the effective area of the card reader, only specified type of cards can be chosen for setting. This command shouldn’t be called in the same thread for several times.
        /// </summary>
        /// <param name="icdev"></param>
        /// <param name="dbModeEn"></param>
        /// <returns></returns>
        [DllImport("hyrf32.dll")]
        public static extern short hy_fuc_14443(int icdev, int dbModeEn = 0);

        /// <summary>
        /// Function: Set the effective area of the card reader, only specified type of cards can be chosen for setting. This command shouldn’t be called in the same thread for several times.
        /// </summary>
        /// <param name="icdev"></param>
        /// <returns></returns>
        [DllImport("hyrf32.dll")]
        public static extern short hy_fuc_7816(int icdev);

        /// <summary>
        /// Function: Sounds a beep through the reader/writer, length of time of the sound may be set.
        /// </summary>
        /// <param name="icdev"></param>
        /// <param name="_Msec"></param>
        /// <returns></returns>
        [DllImport("hyrf32.dll")]
        public static extern short hy_beep(int icdev, uint _Msec);

        /// <summary>
        /// Function: Set the effective area of the card reader, only 14443A can be set for further operations. This command shouldn’t be called in the same thread for several times.
        /// </summary>
        /// <param name="icdev"></param>
        /// <returns></returns>
        [DllImport("hyrf32.dll")]
        public static extern short hy_reset(int icdev);

        /// <summary>
        /// Function: Reader queries the environment of Type A, receives the signal of card response from Type A
        /// </summary>
        /// <param name="icdev"></param>
        /// <param name="rlen"></param>
        /// <param name="receive_data"></param>
        /// <returns></returns>
        [DllImport("hyrf32.dll")]
        public static extern short hy_request(int icdev, ref int rlen, byte[] receive_data);

        /// <summary>
        /// Function: Random Number Generator, anti-collision request for Type A cards.
        /// </summary>
        /// <param name="icdev"></param>
        /// <param name="rlen"></param>
        /// <param name="receive_data"></param>
        /// <returns></returns>
        [DllImport("hyrf32.dll")]
        public static extern short hy_anticoll(int icdev, ref int rlen, byte[] receive_data);

        /// <summary>
        /// Function: Frame type A card
        /// </summary>
        /// <param name="icdev"></param>
        /// <param name="rlen"></param>
        /// <param name="receive_data"></param>
        /// <returns></returns>
        [DllImport("hyrf32.dll")]
        public static extern short hy_select(int icdev, ref int rlen, byte[] receive_data);

        /// <summary>
        /// Function: Reset Type A CPU cards. This function must be called before operating the parameters of Type A CPU cards. After the command hy_reset_pro is sent, then
        /// hy_fuc_14443 will be automatically sent.
        /// </summary>
        /// <param name="icdev"></param>
        /// <param name="rlen"></param>
        /// <param name="receive_data"></param>
        /// <param name="delay_ms"></param>
        /// <returns></returns>
        [DllImport("hyrf32.dll")]
        public static extern short hy_pro_reset(int icdev, ref int rlen, byte[] receive_data, int delay_ms);

        /// <summary>
        /// Function: Send APDU to Type A cards; used to interact with Type A CPU cards. This passage is transparent, all the operations need to be finished in the host computer. 
        /// One command can only recognize one response. Interactive process must be called in the same thread.
        /// </summary>
        /// <param name="idComDev"></param>
        /// <param name="slen"></param>
        /// <param name="sendbuffer"></param>
        /// <param name="rlen"></param>
        /// <param name="databuffer"></param>
        /// <param name="timeout"></param>
        /// <returns></returns>
        [DllImport("hyrf32.dll")]
        public static extern short hy_pro_commanddirect(int idComDev, int slen, byte[] sendbuffer, ref int rlen, byte[] databuffer, int timeout);

        /// <summary>
        /// Function: Double CPU cards need commands to be configured according to the working environment. The hy_pro_commandlink command is implemented in following scripts:
        /// 7816：command+apdu；14443：command+001c+apdu; PRO：command2 +02 +apdu; Command：   command (Command format is different in 7816 and 14443, only requires to call this function, dcrf32.dll will automatically format the command).
        /// </summary>
        /// <param name="idComDev"></param>
        /// <param name="slen"></param>
        /// <param name="sendbuffer"></param>
        /// <param name="rlen"></param>
        /// <param name="databuffer"></param>
        /// <param name="timeout"></param>
        /// <returns></returns>
        [DllImport("hyrf32.dll")]
        public static extern short hy_pro_commandlink(int idComDev, uint slen, byte[] sendbuffer, ref uint rlen, byte[] databuffer, int timeout);

        /// <summary>
        /// Function: Operate SAM cards via HY1000 card reader. Both T=0 and T=1 are supported
        /// </summary>
        /// <param name="icdev"></param>
        /// <param name="receive_data"></param>
        /// <param name="rlen"></param>
        /// <param name="PPSMod"></param>
        /// <returns></returns>
        [DllImport("hyrf32.dll")]
        public static extern short hy_SamReset(int icdev, [Out] byte[] receive_data, byte[] rlen, int PPSMod = 0);

        /// <summary>
        /// Function: Choose SAM cards via HY1000 card reader. Up to 8 SAM cards can be operated.
        /// </summary>
        /// <param name="icdev"></param>
        /// <param name="SAMID"></param>
        /// <returns></returns>
        [DllImport("hyrf32.dll")]
        public static extern short hy_SamSetSam(int icdev, int SAMID);

        /// <summary>
        /// Function: Works with the command hy_SamReset to send APDU to SAM cards
        /// </summary>
        /// <param name="idComDev"></param>
        /// <param name="slen"></param>
        /// <param name="sendbuffer"></param>
        /// <param name="rlen"></param>
        /// <param name="databuffer"></param>
        /// <returns></returns>
        [DllImport("hyrf32.dll")]
        public static extern short hy_SamApduDirect(int idComDev, byte slen, byte[] sendbuffer, byte[] rlen, byte[] databuffer);

        /// <summary>
        /// Command: Make Type A cards enter into the halt state (10 ms)
        /// </summary>
        /// <param name="icdev"></param>
        /// <param name="rlen"></param>
        /// <param name="receive_data"></param>
        /// <returns></returns>
        [DllImport("hyrf32.dll")]
        public static extern short hy_halt(int icdev, int rlen, byte[] receive_data);

        /// <summary>
        /// This is the only import that sets CharSet.Ansi, so szDevPath is converted to ANSI bytes
        /// before the call. The bool result is marshalled by default as a four-byte Win32 BOOL.
        /// devlist and devInfo are filled in place, so their sizes must be allocated beforehand.
        /// </summary>
        [DllImport("hyrf32.dll", CharSet = CharSet.Ansi)]
        public static extern bool EnumHDevice(int[] devlist, byte[] devInfo, string szDevPath);
    }
}
