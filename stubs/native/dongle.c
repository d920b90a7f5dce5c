/*
 * Stand-in for System.Data.One.dll, the native driver of the R1 USB dongle (a device these
 * machines lack). It finds no key: R1_Find reports none, and every call that needs an opened key
 * fails with R1_ERR_NO_KEY. It never pretends that a key is present.
 */
#include <stdint.h>
#include <stddef.h>

#define R1_ERR_NO_KEY 0x101

int R1_Find(const unsigned char *pid, int64_t *count) { (void)pid; if (count) *count = 0; return R1_ERR_NO_KEY; }
int R1_Open(void **handle, const unsigned char *pid, int index) { (void)handle; (void)pid; (void)index; return R1_ERR_NO_KEY; }
int R1_Close(void *handle) { (void)handle; return R1_ERR_NO_KEY; }
int R1_GetVersion(void *h, unsigned char *major, unsigned char *minor) { (void)h; (void)major; (void)minor; return R1_ERR_NO_KEY; }
int R1_GetHID(void *h, unsigned char *hid) { (void)h; (void)hid; return R1_ERR_NO_KEY; }
int R1_VerifyUserPin(void *h, const unsigned char *pin, unsigned char *tries) { (void)h; (void)pin; if (tries) *tries = 0; return R1_ERR_NO_KEY; }
int R1_Read(void *h, short offset, short length, unsigned char *buf, short *len, unsigned char type)
{ (void)h; (void)offset; (void)length; (void)buf; (void)type; if (len) *len = 0; return R1_ERR_NO_KEY; }
