/* Stand-in for the prepaid CPU card that lies on the reader (shared by the
 * dcrf32 and hyrf32 reader stand-ins). Not the vendor's code.
 * The card is a folder: $CPU_CARD_DIR, else ./card. No folder, no card.
 * One file per elementary file, named by its id (0001, 0007, ...); a file not
 * there yet reads as zeros. A folder holding a file 0012 is a 256K card,
 * any other a 32K card. */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <sys/stat.h>
#include "card.h"

struct ef { unsigned short id; unsigned int size; };

static const struct ef card32k[] = {
    {0x0001, 200}, {0x0002, 100}, {0x0007, 800}, {0x0008, 512}, {0x0009, 256},
    {0x000B, 2}, {0x000C, 2560}, {0x000D, 2560}, {0x0010, 2560}, {0x0011, 4096}, {0, 0}};
static const struct ef card256k[] = {
    {0x0001, 200}, {0x0002, 5120}, {0x0003, 15300}, {0x0012, 256}, {0, 0}};

static const struct ef *selected;

static const char *card_dir(void)
{
    const char *d = getenv("CPU_CARD_DIR");
    return (d && *d) ? d : "card";
}

static void ef_path(char *path, size_t n, unsigned short id)
{
    snprintf(path, n, "%s/%04X", card_dir(), id);
}

int card_present(void)
{
    struct stat st;
    return stat(card_dir(), &st) == 0 && S_ISDIR(st.st_mode);
}

static const struct ef *card_files(void)
{
    char path[4096];
    struct stat st;
    ef_path(path, sizeof path, 0x0012);
    return stat(path, &st) == 0 ? card256k : card32k;
}

int card_atr(unsigned char *atr)
{
    static const unsigned char a[] = {0x3B, 0x8C, 0x80, 0x01, 0x80, 0x31, 0x80, 0x65,
                                      0x19, 0x24, 0x10, 0x01, 0x02, 0x03, 0x04, 0x05};
    selected = NULL;
    memcpy(atr, a, sizeof a);
    return sizeof a;
}

int card_uid(unsigned char *uid)
{
    unsigned char atr[32];
    int n;
    if (!card_present())
        return -1;
    n = card_atr(atr);
    memcpy(uid, atr + n - 4, 4);
    return 4;
}

static unsigned int sw(unsigned char *resp, unsigned int n, unsigned char sw1, unsigned char sw2)
{
    resp[n] = sw1;
    resp[n + 1] = sw2;
    return n + 2;
}

static unsigned int read_binary(unsigned int off, unsigned int le, unsigned char *resp)
{
    char path[4096];
    FILE *f;
    unsigned int n;
    if (!selected || off >= selected->size)
        return sw(resp, 0, 0x6B, 0x00);
    if (le == 0)
        le = 256;
    n = selected->size - off < le ? selected->size - off : le;
    memset(resp, 0, n);
    ef_path(path, sizeof path, selected->id);
    if ((f = fopen(path, "rb")) != NULL) {
        if (fseek(f, off, SEEK_SET) == 0)
            (void)fread(resp, 1, n, f);
        fclose(f);
    }
    return sw(resp, n, 0x90, 0x00);
}

static unsigned int update_binary(unsigned int off, const unsigned char *data, unsigned int n, unsigned char *resp)
{
    char path[4096];
    unsigned char *buf;
    FILE *f;
    if (!selected || off + n > selected->size)
        return sw(resp, 0, 0x6B, 0x00);
    buf = calloc(1, selected->size);
    ef_path(path, sizeof path, selected->id);
    if ((f = fopen(path, "rb")) != NULL) {
        (void)fread(buf, 1, selected->size, f);
        fclose(f);
    }
    memcpy(buf + off, data, n);
    f = fopen(path, "wb");
    if (f) {
        fwrite(buf, 1, selected->size, f);
        fclose(f);
    }
    free(buf);
    return f ? sw(resp, 0, 0x90, 0x00) : sw(resp, 0, 0x65, 0x81);
}

unsigned int card_apdu(const unsigned char *cmd, unsigned int len, unsigned char *resp)
{
    unsigned int off;
    if (!card_present() || len < 4)
        return sw(resp, 0, 0x6F, 0x00);
    off = (cmd[2] << 8) | cmd[3];
    if (cmd[1] == 0xA4) {                      /* select */
        const struct ef *e;
        unsigned short id;
        if (cmd[2] == 0x04 || len < 7)         /* by AID: no Java applet here */
            return sw(resp, 0, 0x6A, 0x82);
        id = (cmd[5] << 8) | cmd[6];
        if (id == 0x3F03 || id == 0x3F01)
            return sw(resp, 0, 0x90, 0x00);
        for (e = card_files(); e->size; e++)
            if (e->id == id) {
                selected = e;
                return sw(resp, 0, 0x90, 0x00);
            }
        return sw(resp, 0, 0x6A, 0x82);
    }
    if (cmd[1] == 0xB0)                        /* read binary */
        return read_binary(off, len > 4 ? cmd[4] : 0, resp);
    if (cmd[1] == 0x84) {                      /* get challenge */
        unsigned int i, n = len > 4 && cmd[4] ? cmd[4] : 8;
        for (i = 0; i < n; i++)
            resp[i] = (unsigned char)rand();
        return sw(resp, n, 0x90, 0x00);
    }
    if (cmd[1] == 0x82)                        /* external authenticate */
        return sw(resp, 0, 0x90, 0x00);
    if (cmd[1] == 0xD6 && len >= 5) {          /* update binary, 04 D6: 4-byte MAC follows */
        unsigned int n = cmd[4];
        if (cmd[0] == 0x04)
            n = n >= 4 ? n - 4 : 0;
        return update_binary(off, cmd + 5, n, resp);
    }
    return sw(resp, 0, 0x6D, 0x00);
}
