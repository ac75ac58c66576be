/*
 * Stand-in for Termb.dll, the library of an ID-card reader (a device), which cannot be had here.
 * IDReader (007) calls it; OBMEVAN.dll.config maps Termb.dll to this library. The reader is the
 * folder that the environment variable OBMEVAN_IDREADER_DIR names: a card lies on it when the
 * folder holds the card's wz.txt record (and its photo, xp.wlt); the reader's SAM id is the text
 * of samid.txt there. Reading a card copies wz.txt and xp.wlt into the current folder, as the
 * reader library does; this stand-in's photo format (.wlt) is the bitmap itself. Without a card
 * nothing is found.
 */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

static int opened;

static FILE *reader_file(const char *name, const char *mode)
{
    const char *dir = getenv("OBMEVAN_IDREADER_DIR");
    char path[4096];
    if (!dir || !*dir) return 0;
    snprintf(path, sizeof path, "%s/%s", dir, name);
    return fopen(path, mode);
}

static int card_present(void)
{
    FILE *f = reader_file("wz.txt", "rb");
    if (!f) return 0;
    fclose(f);
    return 1;
}

static int copy(FILE *from, const char *to)
{
    FILE *out = fopen(to, "wb");
    char buf[8192];
    size_t n;
    if (!out) { fclose(from); return 0; }
    while ((n = fread(buf, 1, sizeof buf, from)) > 0) fwrite(buf, 1, n, out);
    fclose(from);
    fclose(out);
    return 1;
}

/* The reader is on the USB port 1001. */
int InitCommExt(void) { opened = 1; return 1001; }

int CloseComm(void) { opened = 0; return 1; }

int Authenticate(void) { return opened && card_present() ? 1 : 0; }

int GetSAMID(unsigned char *samid)
{
    if (!opened) return -102;
    FILE *f = reader_file("samid.txt", "rb");
    if (!f) return -100;
    memset(samid, 0, 64);
    fread(samid, 1, 63, f);
    fclose(f);
    return 1;
}

int Read_Content(int active)
{
    if (!opened || !card_present()) return 0;
    if (!copy(reader_file("wz.txt", "rb"), "wz.txt")) return -1;
    FILE *photo = reader_file("xp.wlt", "rb");
    if (photo) copy(photo, "xp.wlt");
    return 1;
}

/* Writes zp.bmp beside the .wlt file. */
int GetBmpPhoto(const char *wltFilePath)
{
    char path[4096], bmp[4096];
    snprintf(path, sizeof path, "%s", wltFilePath);
    for (char *p = path; *p; p++) if (*p == '\\') *p = '/';
    FILE *in = fopen(path, "rb");
    if (!in) return -3;
    snprintf(bmp, sizeof bmp, "%s", path);
    char *slash = strrchr(bmp, '/');
    snprintf(slash ? slash + 1 : bmp, sizeof bmp - (slash ? slash + 1 - bmp : 0), "zp.bmp");
    return copy(in, bmp) ? 1 : -1;
}
