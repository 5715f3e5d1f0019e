/* Stand-in for the prepaid CPU card that lies on the reader (shared by the
 * dcrf32 and hyrf32 reader stand-ins). Not the vendor's code. */
#ifndef CARD_H
#define CARD_H

int card_present(void);
/* The card's 4-byte UID (the last 4 bytes of its serial); -1 with no card. */
int card_uid(unsigned char *uid);
/* Reset answer: fixed bytes ending in the 8-byte card serial. Returns its length. */
int card_atr(unsigned char *atr);
/* One APDU in, response data and status word out. Returns the response length. */
unsigned int card_apdu(const unsigned char *cmd, unsigned int len, unsigned char *resp);

#endif
