/* Stand-in for the vendor's STS cipher library encryption.dll (loaded as
 * encryption.dll.so): the 8 bytes are DES-encrypted in place with the 8-byte
 * key, through OpenSSL's libcrypto. Not the vendor's algorithm. */
#define OPENSSL_SUPPRESS_DEPRECATED
#include <string.h>
#include <openssl/des.h>

short Encryption(unsigned char *data, const unsigned char *key)
{
    DES_key_schedule ks;
    DES_cblock in;
    memcpy(in, data, 8);
    DES_set_key_unchecked((const_DES_cblock *)key, &ks);
    DES_ecb_encrypt(&in, (DES_cblock *)data, &ks, DES_ENCRYPT);
    return 0;
}
