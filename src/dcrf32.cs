using System;
using System.Runtime.InteropServices;

namespace WebSocketServerforCPU
{
    /// <summary>
    /// Holds thin P/Invoke bindings to the reader library dcrf32.dll. Nothing here checks
    /// arguments, so every size, buffer and order rule falls on the caller. dc_init must succeed
    /// first and returns its handle as a short; the other calls take icdev as an int, which accepts
    /// that value without a cast. Every [Out] array must be allocated by the caller and be large
    /// enough before the call, because only the array reference is marshalled and no capacity
    /// travels with it. The char argument of dc_config_card goes through the default ANSI
    /// marshalling, so a letter such as 'A' reaches the library as a single byte. If a DLL or entry
    /// point cannot be found, the call throws DllNotFoundException or EntryPointNotFoundException
    /// instead of returning an error code.
    /// </summary>
    class dcrf32
    {
        /// <summary>
        /// Function: Initializes the communication with the serial card reader. It must be the first called function within all the serial device function calls. If the initialization 
        /// succeeds it returns a valid handle for communication with the card reader and  further calls to the others functions of this library. If the initialization fails the function 
        /// will return a negative error code.
        /// Range of the port number： -1:USB; 0: COM1; 1: COM2, and so on.
        /// Range of the baud rate: 9600,19200,38400,57600,115200
        /// </summary>
        /// <param name="port"></param>
        /// <param name="baud"></param>
        /// <returns></returns>
        [DllImport("dcrf32.dll")]
        public static extern short dc_init(short port, int baud);

        /// <summary>
        /// Function: Closes communication with the card reader. This function must be called at the end of the transaction frame. 
        /// If the function executes successfully the return value is zero. After successful execution, the handle value  that represents 
        /// the communication channel with the card writer will be invalid. A  negative return value shows an error in the execution.
        /// </summary>
        /// <param name="icdev"></param>
        /// <returns></returns>
        [DllImport("dcrf32.dll")]
        public static extern short dc_exit(int icdev);

        /// <summary>
        /// Function: This function can be used to test the communication between the card writer and the host. If the test succeeds the return value  
        /// is zero. A negative return value shows an error in the communication test.
        /// </summary>
        /// <param name="icdev"></param>
        /// <param name="sec"></param>
        /// <returns></returns>
        [DllImport("dcrf32.dll")]
        public static extern short dc_reset(int icdev, uint sec);

        /// <summary>
        /// Function： This function is used to set the type of card that was locked. If the locking succeeds a null value returned. In case of failure, a negative value returned. 
        /// This function must be used before "activation for cpucard...", "reset for mifarecard...", "reset for iso15693...", "reset for tagitcard..."or "reset for icodecard..." 
        /// functions called.
        /// Note: Type of card：’A’=iso14443 TypeA；’B’=iso14443 TypeB；’C’=iso14443 TypeA and iso14443 TypeB； ’D’--Type B′ 
        /// </summary>
        /// <param name="icdev"></param>
        /// <param name="cardtype"></param>
        /// <returns></returns>
        [DllImport("dcrf32.dll")]
        public static extern short dc_config_card(int icdev, char cardtype);

        /// <summary>
        /// Function: This function can be used to detect if there are Type-A or Type-B cards in the detect area 
        /// If the card is detected the function will return a null value and the UID of the detected card in SnrLen and Snr. The value of the UID of the detected card is in the 
        /// "Snr" parameter. " Range:The detected card for response will be put into the field effect area once only, after response it will be removed out from the field effective area 
        /// directly until no movement will  discover the card in order to give the card from putting in the field effective area. In case of card detection failure, a negative value 
        /// will be returned. The parameter that contains UID of the detected Type 4, MIFARE and Type 15693  cards must not be null (null pointer), otherwise the function will return an error code. Range
        /// </summary>
        /// <param name="icdev"></param>
        /// <param name="_Mode"></param>
        /// <param name="SnrLen"></param>
        /// <param name="_Snr"></param>
        /// <returns></returns>
        [DllImport("dcrf32.dll")]
        public static extern short dc_card_n(int icdev, byte _Mode, ref uint SnrLen, [Out] byte[] _Snr);

        /// <summary>
        /// Function: This function is used to switch on/off the active beeper in the serial card writer. If the function executes 
        /// successfully the return value is zero. A negative return value shows an error in the execution.
        /// </summary>
        /// <param name="icdev"></param>
        /// <param name="_Msec"></param>
        /// <returns></returns>
        [DllImport("dcrf32.dll")]
        public static extern short dc_beep(int icdev, ushort _Msec);

        /// <summary>
        /// Function: Converts "HEX" format data to ASCII format.If execution succeeded, a null value is returned. In case of error, a negative value is returned
        /// </summary>
        /// <param name="a"></param>
        /// <param name="hex"></param>
        /// <param name="len"></param>
        /// <returns></returns>
        [DllImport("dcrf32.dll")]
        public static extern short a_hex([In] byte[] a, [Out] byte[] hex, short len);

        /// <summary>
        /// Function: Converts  "ASCII" format data to HEX format. If execution succeeded, a null value is returned. In case of error, a negative value is returned.
        /// </summary>
        /// <param name="hex"></param>
        /// <param name="a"></param>
        /// <param name="length"></param>
        /// <returns></returns>
        [DllImport("dcrf32.dll")]
        public static extern short hex_a([In] byte[] hex, [Out] byte[] a, short length);

        /// <summary>
        /// Function: Data encryption/decryption via Triple-DES algorithm,If execution succeeded, a null value is returned. In case of error, a negative value is returned.
        /// </summary>
        /// <param name="key"></param>
        /// <param name="src"></param>
        /// <param name="dest"></param>
        /// <param name="m"></param>
        /// <returns></returns>
        [DllImport("dcrf32.dll")]
        public static extern short dc_tripledes([In] byte[] key, [In] byte[] src, [Out] byte[] dest, short m);

        /// <summary>
        /// Function: Data encryption/decryption via DES algorithm ,If execution succeeded, a null value is returned. In case of error, a negative value is returned.
        /// </summary>
        /// <param name="key"></param>
        /// <param name="src"></param>
        /// <param name="dest"></param>
        /// <param name="m"></param>
        /// <returns></returns>
        [DllImport("dcrf32.dll")]
        public static extern short dc_des([In] byte[] key, [In] byte[] src, [Out] byte[] dest, short m);

        /// <summary>
        /// Function: This function has different formats according to Double Interface CPU card's different 7816/14443 mode, it has different formats of Command APDU,
        /// "icdev": communication handle; "rlen": data length of RST return；"receive_data": returned data of RST. When 14443 mode, atr returns more 2 bytes than 7816 mode
        /// when formatting commands. Execution succeeded, return 0; execution failure, return a negative number.
        /// </summary>
        /// <param name="icdev"></param>
        /// <param name="rlen"></param>
        /// <param name="receive_data"></param>
        /// <returns></returns>
        [DllImport("dcrf32.dll")]
        public static extern short dc_pro_resetInt(int icdev, ref byte rlen, [Out] byte[] receive_data);

        /// <summary>
        /// Function: Send the API commands of the Double Interface CPU card, has different formats when in 7816 and 14443 environment, The Command Block of 
        /// commands are transmitted through the generic applications of uplink line communication.
        /// </summary>
        /// <param name="icdev"></param>
        /// <param name="slen"></param>
        /// <param name="sendbuffer"></param>
        /// <param name="rlen"></param>
        /// <param name="databuffer"></param>
        /// <param name="timeout"></param>
        /// <returns></returns>
        [DllImport("dcrf32.dll")]
        public static extern short dc_pro_commandlinkInt(int icdev, uint slen, [In] byte[] sendbuffer, ref uint rlen, [Out] byte[] databuffer, byte timeout);

        /// <summary>
        /// Has the same argument order as dc_pro_commandlinkInt but takes signed byte arrays, so
        /// byte values of 0x80 and above read back as negatives in C#. The caller allocates
        /// databuffer before the call, and rlen receives the number of bytes the native side wrote
        /// into it.
        /// </summary>
        [DllImport("dcrf32.dll")]
        public static extern short dc_pro_commandlinkInt_hex(int icdev, uint slen, [In] sbyte[] sendbuffer, ref uint rlen, [Out] sbyte[] databuffer, byte timeout);

        /// <summary>
        /// Function: Sets the active work status for the CPU interface of the Double-Interface CPU cards. 7816 interface or both 7816+14443A interface. This function 
        /// must be called before calling any other APIs regarding the operations on a Double-Interface CPU card.
        /// </summary>
        /// <param name="icdev"></param>
        /// <param name="_Byte"></param>
        /// <returns></returns>
        [DllImport("dcrf32.dll")]
        public static extern short dc_setcpu(int icdev, [In] byte _Byte);

        /// <summary>
        /// Function: "sztype": Card type (null value: 14,443A; non-null value: CPU 7816); sztype: Card type ( \ 0 \ 0 \ 0 \ 0: 14,443A; A \ 0 \ 0 \ 0: 7816)
        /// </summary>
        /// <param name="icdev"></param>
        /// <param name="rlen"></param>
        /// <param name="databuffer"></param>
        /// <returns></returns>
        [DllImport("dcrf32.dll")]
        public static extern short dc_cpureset(int icdev, ref byte rlen, [Out] byte[] databuffer);

        /// <summary>
        /// Function: It is used to send the API commands of the CPU card and  transmitted through the generic applications of uplink line communication.
        /// </summary>
        /// <param name="icdev"></param>
        /// <param name="slen"></param>
        /// <param name="sendbuffer"></param>
        /// <param name="rlen"></param>
        /// <param name="databuffer"></param>
        /// <returns></returns>
        [DllImport("dcrf32.dll")]
        public static extern short dc_cpuapduInt(int icdev, uint slen, [In] byte[] sendbuffer, ref uint rlen, [Out] byte[] databuffer);

        /// <summary>
        /// Lives in a separate native library, encryption.dll, which is loaded on its first call
        /// and must sit beside dcrf32.dll on the probing path. No length is passed, so both arrays
        /// must already have whatever size the native side expects. The arrays carry no [In]/[Out]
        /// attributes, so the byte arrays are pinned rather than copied, and any in-place changes
        /// the native code makes to data are visible to the caller after the call.
        /// </summary>
        [DllImport("encryption.dll")]
        public static extern short Encryption(byte[] data, byte[] key);

        /// <summary>
        /// Has the same signature and marshalling as Encryption. The data buffer is passed without
        /// a length and is pinned, so the caller must size it and must not resize or reuse it
        /// expecting the original contents once the call returns.
        /// </summary>
        [DllImport("encryption.dll")]
        public static extern short Decryption(byte[] data, byte[] key);
    }
}
