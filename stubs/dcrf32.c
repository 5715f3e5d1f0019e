/* Stand-in for the Decard D8 reader library dcrf32.dll (loaded as dcrf32.dll.so):
 * only the functions the program calls. The card is the emulated one in card.c;
 * DES and triple DES hand on to OpenSSL's libcrypto. Not the vendor's code. */
#define OPENSSL_SUPPRESS_DEPRECATED
#include <string.h>
#include <openssl/des.h>
#include "card.h"

#define HANDLE 1

short dc_init(short port, int baud) { (void)port; (void)baud; return HANDLE; }
short dc_exit(int icdev) { (void)icdev; return 0; }
short dc_reset(int icdev, unsigned int sec) { (void)icdev; (void)sec; return 0; }
short dc_config_card(int icdev, char cardtype) { (void)icdev; (void)cardtype; return 0; }
short dc_beep(int icdev, unsigned short msec) { (void)icdev; (void)msec; return 0; }

short dc_card_n(int icdev, unsigned char mode, unsigned int *snrlen, unsigned char *snr)
{
    (void)icdev; (void)mode;
    if (card_uid(snr) < 0)
        return 1;
    *snrlen = 4;
    return 0;
}

short dc_pro_resetInt(int icdev, unsigned char *rlen, unsigned char *data)
{
    (void)icdev;
    if (!card_present())
        return 1;
    *rlen = (unsigned char)card_atr(data);
    return 0;
}

short dc_pro_commandlinkInt(int icdev, unsigned int slen, const unsigned char *send,
                            unsigned int *rlen, unsigned char *data, unsigned char timeout)
{
    (void)icdev; (void)timeout;
    *rlen = card_apdu(send, slen, data);
    return 0;
}

/* m: 1 encrypt, 0 decrypt; one 8-byte block, src and dest may be the same. */
short dc_des(const unsigned char *key, const unsigned char *src, unsigned char *dest, short m)
{
    DES_key_schedule ks;
    DES_cblock in;
    memcpy(in, src, 8);
    DES_set_key_unchecked((const_DES_cblock *)key, &ks);
    DES_ecb_encrypt(&in, (DES_cblock *)dest, &ks, m ? DES_ENCRYPT : DES_DECRYPT);
    return 0;
}

/* Two-key EDE with a 16-byte key. */
short dc_tripledes(const unsigned char *key, const unsigned char *src, unsigned char *dest, short m)
{
    DES_key_schedule k1, k2;
    DES_cblock in;
    memcpy(in, src, 8);
    DES_set_key_unchecked((const_DES_cblock *)key, &k1);
    DES_set_key_unchecked((const_DES_cblock *)(key + 8), &k2);
    DES_ecb3_encrypt(&in, (DES_cblock *)dest, &k1, &k2, &k1, m ? DES_ENCRYPT : DES_DECRYPT);
    return 0;
}
