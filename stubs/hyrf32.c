/* Stand-in for the HY reader library hyrf32.dll (loaded as hyrf32.dll.so):
 * only the functions the program calls, on the emulated card of card.c.
 * Not the vendor's code. */
#include <string.h>
#include "card.h"

int hy_Reader_Open(int icdev) { (void)icdev; return 1; }
short hy_Reader_Close(int icdev) { (void)icdev; return 0; }
short hy_fuc_14443(int icdev, int mode) { (void)icdev; (void)mode; return 0; }
short hy_beep(int icdev, unsigned int msec) { (void)icdev; (void)msec; return 0; }
short hy_reset(int icdev) { (void)icdev; return 0; }

/* Lists the one reader as "NAME|". */
int EnumHDevice(int *devlist, unsigned char *devinfo, const char *path)
{
    static const char name[] = "HY-USB|";
    (void)path;
    devlist[0] = 0;
    memcpy(devinfo, name, sizeof name - 1);
    return 1;
}

static short uid(int *rlen, unsigned char *data)
{
    if (card_uid(data) < 0)
        return 1;
    *rlen = 4;
    return 0;
}

short hy_request(int icdev, int *rlen, unsigned char *data) { (void)icdev; return uid(rlen, data); }
short hy_anticoll(int icdev, int *rlen, unsigned char *data) { (void)icdev; return uid(rlen, data); }
short hy_select(int icdev, int *rlen, unsigned char *data) { (void)icdev; return uid(rlen, data); }

short hy_pro_reset(int icdev, int *rlen, unsigned char *data, int delay_ms)
{
    (void)icdev; (void)delay_ms;
    if (!card_present())
        return 1;
    *rlen = card_atr(data);
    return 0;
}

short hy_pro_commandlink(int icdev, unsigned int slen, const unsigned char *send,
                         unsigned int *rlen, unsigned char *data, int timeout)
{
    (void)icdev; (void)timeout;
    *rlen = card_apdu(send, slen, data);
    return 0;
}
