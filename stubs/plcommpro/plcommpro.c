/*
 * Stand-in for the door controller and its library plcommpro.dll, which cannot be had here.
 * DevServer (007) calls these functions through DllImport; OBMEVAN.dll.config maps plcommpro.dll
 * to this library. A controller is kept in memory for its address, from the first connection to
 * it until the program ends; Disconnect only closes a handle. Its data tables and parameters hold
 * what was written. Data goes in as "Col=v\tCol=v\r\n" records and comes out as
 * "col,col\r\nv,v\r\n"; parameters go in as "Name=v,Name=v" and come out the same way.
 * A new controller starts as a four-door controller: SerialNumber "SN" and its address's four
 * numbers in three digits each (SN127000000005), DeviceName "Controller " and its address,
 * FirmVer "AC Ver 1.0.0", LockCount, ReaderCount, AuxInCount and AuxOutCount 4, IPAddress its
 * address, NetMask 255.255.255.0, GATEIPAddress its address ending in .1. Writes change them.
 * Writing the event table (transaction) or operating a door adds a line to the real-time log.
 * No network is used: an address that is not a dotted IPv4 address does not connect (a 0 handle,
 * and PullLastError gives -306, the program's code for a host error); any other address connects,
 * and searching finds the controllers connected so far.
 */
#include <arpa/inet.h>
#include <ctype.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>
#include <time.h>

#define MAX_DEVICES 64
#define MAX_HANDLES 256

typedef struct { int n, cap; char **keys, **vals; } kvlist;
typedef struct { char name[32]; int n, cap; kvlist *rows; } table;
typedef struct { char name[256]; char *data; int size; } file;
typedef struct {
    int used;
    char address[64];
    kvlist params;
    table tables[16];
    int ntables;
    char *rtlog;
    file files[16];
    int nfiles;
} device;

static device devices[MAX_DEVICES];
/* A handle is the number of a connection; each holds the index of its device plus one. */
static int handles[MAX_HANDLES];
static int last_error;

/* The tables a controller has. */
static const char *known_tables[] = {
    "user", "userauthorize", "templatev10", "fvtemplate", "ssrface7", "firstcard", "holiday",
    "inoutfun", "multimcard", "timezone", "transaction", "doorparameters", "readerproperty",
    "biotemplate", 0
};

static int fail(int code) { last_error = code; return code; }

static char *dupn(const char *s, size_t n)
{
    char *r = malloc(n + 1);
    memcpy(r, s, n);
    r[n] = 0;
    return r;
}

static const char *bare(const char *name) { return name[0] == '~' ? name + 1 : name; }

static int kv_find(kvlist *l, const char *key)
{
    for (int i = 0; i < l->n; i++)
        if (strcasecmp(bare(l->keys[i]), bare(key)) == 0)
            return i;
    return -1;
}

static void kv_set(kvlist *l, const char *key, size_t klen, const char *val, size_t vlen)
{
    char *k = dupn(key, klen);
    int i = kv_find(l, k);
    if (i >= 0) {
        free(k);
        free(l->vals[i]);
        l->vals[i] = dupn(val, vlen);
        return;
    }
    if (l->n == l->cap) {
        l->cap = l->cap ? l->cap * 2 : 8;
        l->keys = realloc(l->keys, l->cap * sizeof(char *));
        l->vals = realloc(l->vals, l->cap * sizeof(char *));
    }
    l->keys[l->n] = k;
    l->vals[l->n++] = dupn(val, vlen);
}

static const char *kv_get(kvlist *l, const char *key)
{
    int i = kv_find(l, key);
    return i >= 0 ? l->vals[i] : 0;
}

static void kv_free(kvlist *l)
{
    for (int i = 0; i < l->n; i++) { free(l->keys[i]); free(l->vals[i]); }
    free(l->keys); free(l->vals);
    memset(l, 0, sizeof *l);
}

/* Parses "K=V<sep>K=V" into l; a value runs to the next separator, '=' included. */
static void kv_parse(kvlist *l, const char *s, size_t len, const char *seps)
{
    size_t i = 0;
    while (i < len) {
        size_t end = i;
        while (end < len && !strchr(seps, s[end])) end++;
        const char *eq = memchr(s + i, '=', end - i);
        if (eq) kv_set(l, s + i, eq - (s + i), eq + 1, s + end - eq - 1);
        i = end + 1;
    }
}

static device *dev(intptr_t h)
{
    if (h < 1 || h > MAX_HANDLES || !handles[h - 1]) return 0;
    return &devices[handles[h - 1] - 1];
}

static table *find_table(device *d, const char *name)
{
    int k;
    for (k = 0; known_tables[k]; k++)
        if (strcasecmp(known_tables[k], name) == 0) break;
    if (!known_tables[k]) return 0;
    for (int i = 0; i < d->ntables; i++)
        if (strcasecmp(d->tables[i].name, name) == 0) return &d->tables[i];
    table *t = &d->tables[d->ntables++];
    snprintf(t->name, sizeof t->name, "%s", known_tables[k]);
    return t;
}

/* A row matches a filter when the filter is empty or any of its "K=V\tK=V" lines all match. */
static int matches(kvlist *row, const char *filter)
{
    if (!filter || !*filter) return 1;
    const char *p = filter;
    while (*p) {
        size_t len = strcspn(p, "\r\n");
        if (len) {
            kvlist cond = {0};
            kv_parse(&cond, p, len, "\t,");
            int ok = cond.n > 0;
            for (int i = 0; ok && i < cond.n; i++) {
                const char *v = kv_get(row, cond.keys[i]);
                ok = v && strcmp(v, cond.vals[i]) == 0;
            }
            kv_free(&cond);
            if (ok) return 1;
        }
        p += len;
        while (*p == '\r' || *p == '\n') p++;
    }
    return 0;
}

static void rtlog_add(device *d, const char *line)
{
    size_t old = d->rtlog ? strlen(d->rtlog) : 0;
    d->rtlog = realloc(d->rtlog, old + strlen(line) + 1);
    strcpy(d->rtlog + old, line);
}

static void now(char *buf, size_t size)
{
    time_t t = time(0);
    strftime(buf, size, "%Y-%m-%d %H:%M:%S", localtime(&t));
}

static void set_param(device *d, const char *name, const char *value)
{
    kv_set(&d->params, name, strlen(name), value, strlen(value));
}

/* The device at an address, made with its identity on first use; 0 when there is no room. */
static device *device_at(const char *ip, const unsigned char *a)
{
    int i, free_slot = -1;
    for (i = 0; i < MAX_DEVICES; i++) {
        if (devices[i].used && strcmp(devices[i].address, ip) == 0) return &devices[i];
        if (!devices[i].used && free_slot < 0) free_slot = i;
    }
    if (free_slot < 0) return 0;
    device *d = &devices[free_slot];
    memset(d, 0, sizeof *d);
    d->used = 1;
    snprintf(d->address, sizeof d->address, "%s", ip);
    char v[96];
    snprintf(v, sizeof v, "SN%03d%03d%03d%03d", a[0], a[1], a[2], a[3]);
    set_param(d, "SerialNumber", v);
    snprintf(v, sizeof v, "Controller %s", ip);
    set_param(d, "DeviceName", v);
    set_param(d, "FirmVer", "AC Ver 1.0.0");
    set_param(d, "LockCount", "4");
    set_param(d, "ReaderCount", "4");
    set_param(d, "AuxInCount", "4");
    set_param(d, "AuxOutCount", "4");
    set_param(d, "IPAddress", ip);
    set_param(d, "NetMask", "255.255.255.0");
    snprintf(v, sizeof v, "%d.%d.%d.1", a[0], a[1], a[2]);
    set_param(d, "GATEIPAddress", v);
    return d;
}

/* "protocol=TCP,ipaddress=127.0.0.1,port=4370,timeout=2000,passwd=" */
intptr_t Connect(const char *parameters)
{
    kvlist p = {0};
    kv_parse(&p, parameters, strlen(parameters), ",");
    const char *ip = kv_get(&p, "ipaddress");
    unsigned char a[4];
    device *d = 0;
    int ok = ip && inet_pton(AF_INET, ip, a) == 1;
    if (ok) d = device_at(ip, a);
    kv_free(&p);
    if (!ok) return fail(-306), 0;
    for (int h = 0; d && h < MAX_HANDLES; h++) {
        if (!handles[h]) {
            handles[h] = (int)(d - devices) + 1;
            return h + 1;
        }
    }
    return fail(-1), 0;
}

/* Closes the handle; the controller keeps its data. */
void Disconnect(intptr_t h)
{
    if (dev(h)) handles[h - 1] = 0;
}

int PullLastError(void) { return last_error; }

int SetDeviceParam(intptr_t h, const char *items)
{
    device *d = dev(h);
    if (!d) return fail(-1);
    kv_parse(&d->params, items, strlen(items), ",\t\r\n");
    return 0;
}

/* names: "~Name,Name"; answers "Name=v,Name=v" for the parameters that were set. */
int GetDeviceParam(intptr_t h, char *buffer, int size, const char *names)
{
    device *d = dev(h);
    if (!d) return fail(-1);
    size_t used = 0;
    const char *p = names;
    while (*p) {
        size_t len = strcspn(p, ",");
        char *name = dupn(p, len);
        const char *v = kv_get(&d->params, name);
        if (v) {
            int n = snprintf(buffer + used, size - used, "%s%s=%s", used ? "," : "", name, v);
            if (n < 0 || used + n + 1 > (size_t)size) { free(name); return fail(-3); }
            used += n;
        }
        free(name);
        p += len;
        if (*p == ',') p++;
    }
    if (used < (size_t)size) buffer[used] = 0;
    return 0;
}

/* operation 1: output (p1 door or auxiliary, p2 1 = lock 2 = auxiliary, p3 seconds, 0 closes);
 * 2: cancel alarm; 3: restart; 4: normally open on (p1 = 1) or off. */
int ControlDevice(intptr_t h, int operation, int p1, int p2, int p3, int p4, const char *options)
{
    device *d = dev(h);
    if (!d) return fail(-1);
    char line[128], t[32];
    switch (operation) {
    case 1:
        if (p2 == 1) {
            now(t, sizeof t);
            snprintf(line, sizeof line, "%s,0,,%d,%d,2,0\r\n", t, p1, p3 ? 200 : 201);
            rtlog_add(d, line);
        }
        return 0;
    case 2: case 3: case 4:
        return 0;
    default:
        return fail(-13);
    }
}

int SetDeviceData(intptr_t h, const char *tableName, const char *data, const char *options)
{
    device *d = dev(h);
    if (!d) return fail(-1);
    table *t = find_table(d, tableName);
    if (!t) return fail(-100);
    const char *p = data;
    while (*p) {
        size_t len = strcspn(p, "\r\n");
        if (len) {
            if (t->n == t->cap) {
                t->cap = t->cap ? t->cap * 2 : 16;
                t->rows = realloc(t->rows, t->cap * sizeof(kvlist));
            }
            kvlist *row = &t->rows[t->n++];
            memset(row, 0, sizeof *row);
            kv_parse(row, p, len, "\t");
            if (strcasecmp(t->name, "transaction") == 0) {
                char line[512];
                const char *f[] = { "Time_second", "Pin", "Cardno", "DoorID", "EventType", "InOutState", "Verified" };
                size_t n = 0;
                for (int i = 0; i < 7; i++) {
                    const char *v = kv_get(row, f[i]);
                    n += snprintf(line + n, sizeof line - n, "%s%s", i ? "," : "", v ? v : "");
                }
                snprintf(line + n, sizeof line - n, "\r\n");
                rtlog_add(d, line);
            }
        }
        p += len;
        while (*p == '\r' || *p == '\n') p++;
    }
    return 0;
}

static int append(char *buffer, int size, size_t *used, const char *s)
{
    size_t len = strlen(s);
    if (*used + len + 1 > (size_t)size) return -1;
    memcpy(buffer + *used, s, len);
    *used += len;
    buffer[*used] = 0;
    return 0;
}

/* fields: "*" or "Col\tCol"; answers "col,col\r\nv,v\r\n" and the number of rows. */
int GetDeviceData(intptr_t h, char *buffer, int size, const char *tableName, const char *fields, const char *filter, const char *options)
{
    device *d = dev(h);
    if (!d) return fail(-1);
    table *t = find_table(d, tableName);
    if (!t) return fail(-100);
    kvlist cols = {0};
    if (!fields || !*fields || strcmp(fields, "*") == 0) {
        for (int r = 0; r < t->n; r++)
            for (int i = 0; i < t->rows[r].n; i++)
                kv_set(&cols, t->rows[r].keys[i], strlen(t->rows[r].keys[i]), "", 0);
    } else {
        const char *p = fields;
        while (*p) {
            size_t len = strcspn(p, "\t,");
            if (len) kv_set(&cols, p, len, "", 0);
            p += len;
            if (*p) p++;
        }
    }
    size_t used = 0;
    int rows = 0, err = 0;
    for (int i = 0; i < cols.n && !err; i++)
        err = append(buffer, size, &used, i ? "," : "") || append(buffer, size, &used, cols.keys[i]);
    err = err || append(buffer, size, &used, "\r\n");
    for (int r = 0; r < t->n && !err; r++) {
        if (!matches(&t->rows[r], filter)) continue;
        for (int i = 0; i < cols.n && !err; i++) {
            const char *v = kv_get(&t->rows[r], cols.keys[i]);
            err = append(buffer, size, &used, i ? "," : "") || append(buffer, size, &used, v ? v : "");
        }
        err = err || append(buffer, size, &used, "\r\n");
        rows++;
    }
    kv_free(&cols);
    return err ? fail(-3) : rows;
}

int GetDeviceDataCount(intptr_t h, const char *tableName, const char *filter, const char *options)
{
    device *d = dev(h);
    if (!d) return fail(-1);
    table *t = find_table(d, tableName);
    if (!t) return fail(-100);
    int count = 0;
    for (int r = 0; r < t->n; r++)
        count += matches(&t->rows[r], filter);
    return count;
}

/* data: "K=V\tK=V\r\n..." rows to delete; empty deletes every row. */
int DeleteDeviceData(intptr_t h, const char *tableName, const char *data, const char *options)
{
    device *d = dev(h);
    if (!d) return fail(-1);
    table *t = find_table(d, tableName);
    if (!t) return fail(-100);
    int kept = 0;
    for (int r = 0; r < t->n; r++) {
        if (matches(&t->rows[r], data)) kv_free(&t->rows[r]);
        else t->rows[kept++] = t->rows[r];
    }
    t->n = kept;
    return 0;
}

/* Real-time log lines "time,pin,cardno,door,event,inout,verify\r\n", each given once. */
int GetRTLog(intptr_t h, char *buffer, int size)
{
    device *d = dev(h);
    if (!d) return fail(-1);
    int lines = 0;
    size_t used = 0;
    buffer[0] = 0;
    if (d->rtlog) {
        if (append(buffer, size, &used, d->rtlog)) return fail(-3);
        for (const char *p = d->rtlog; *p; p++) lines += *p == '\n';
        free(d->rtlog);
        d->rtlog = 0;
    }
    return lines;
}

/* A parameter's value, or "" when it was never set. */
static const char *param(device *d, const char *name)
{
    const char *v = kv_get(&d->params, name);
    return v ? v : "";
}

/* Lists the controllers connected so far, "MAC=..,IP=..,NetMask=..,GATEIPAddress=..,SN=..,Device=..,Ver=..\r\n";
 * the buffer must hold 64 KiB. */
int SearchDevice(const char *commType, const char *address, char *buffer)
{
    int found = 0;
    size_t used = 0;
    buffer[0] = 0;
    for (int i = 0; i < MAX_DEVICES; i++) {
        device *d = &devices[i];
        if (!d->used) continue;
        char line[512];
        snprintf(line, sizeof line, "MAC=%s,IP=%s,NetMask=%s,GATEIPAddress=%s,SN=%s,Device=%s,Ver=%s\r\n",
                 param(d, "MAC"), param(d, "IPAddress"), param(d, "NetMask"), param(d, "GATEIPAddress"),
                 param(d, "SerialNumber"), param(d, "DeviceName"), param(d, "FirmVer"));
        if (append(buffer, 64 * 1024, &used, line)) return fail(-3);
        found++;
    }
    return found;
}

/* buffer: "MAC=..,Name=v,..": sets the parameters of the device whose MAC it names. */
int ModifyIPAddress(const char *commType, const char *address, const char *buffer)
{
    kvlist items = {0};
    kv_parse(&items, buffer, strlen(buffer), ",");
    const char *mac = kv_get(&items, "MAC");
    int result = fail(-1);
    for (int i = 0; mac && i < MAX_DEVICES; i++) {
        device *d = &devices[i];
        const char *m = d->used ? kv_get(&d->params, "MAC") : 0;
        if (m && strcasecmp(m, mac) == 0) {
            for (int k = 0; k < items.n; k++)
                kv_set(&d->params, items.keys[k], strlen(items.keys[k]), items.vals[k], strlen(items.vals[k]));
            result = 0;
        }
    }
    kv_free(&items);
    return result;
}

int SetDeviceFileData(intptr_t h, const char *fileName, const char *buffer, int size, const char *options)
{
    device *d = dev(h);
    if (!d) return fail(-1);
    file *f = 0;
    for (int i = 0; i < d->nfiles; i++)
        if (strcmp(d->files[i].name, fileName) == 0) f = &d->files[i];
    if (!f) {
        if (d->nfiles == 16) return fail(-18);
        f = &d->files[d->nfiles++];
        snprintf(f->name, sizeof f->name, "%s", fileName);
    }
    free(f->data);
    f->data = dupn(buffer, size);
    f->size = size;
    return 0;
}

int GetDeviceFileData(intptr_t h, char *buffer, int *size, const char *fileName, const char *options)
{
    device *d = dev(h);
    if (!d) return fail(-1);
    for (int i = 0; i < d->nfiles; i++) {
        if (strcmp(d->files[i].name, fileName) == 0) {
            if (d->files[i].size > *size) return fail(-3);
            memcpy(buffer, d->files[i].data, d->files[i].size);
            *size = d->files[i].size;
            return 0;
        }
    }
    return fail(-17);
}

/*
 * USB-disk table files (*.u). The row description is the table's line of tabledesc.u,
 * "table=...,Field=KIND,Field=KIND,...", where KIND starts with CHR (text) or NUM (integer).
 * This stand-in's own binary layout: a u16 padding length P and P zero bytes (room for the
 * column line when the file is decoded in place), then one record after another: a byte holding
 * the number of fields, then each field in description order as a u16 length and its bytes.
 */
typedef struct { int n; char *names[64]; int num[64]; } description;

static int parse_description(const char *prostruct, description *d)
{
    const char *p = strchr(prostruct, ',');
    d->n = 0;
    while (p && *p) {
        p++;
        size_t len = strcspn(p, ",\r\n");
        const char *eq = memchr(p, '=', len);
        if (eq && d->n < 64) {
            d->names[d->n] = dupn(p, eq - p);
            d->num[d->n] = strncasecmp(eq + 1, "NUM", 3) == 0;
            d->n++;
        }
        p += len;
        if (*p != ',') break;
    }
    return d->n;
}

static void free_description(description *d)
{
    for (int i = 0; i < d->n; i++) free(d->names[i]);
}

static size_t header_length(description *d)
{
    size_t h = 2;
    for (int i = 0; i < d->n; i++) h += strlen(d->names[i]) + (i ? 1 : 0);
    return h;
}

/* Decodes Datalen bytes of a table file in place into "col,col\r\nv,v\r\n"; answers the number of rows. */
int BufferToProtocolData(const char *prostruct, char *buffer, int datalen)
{
    description d;
    if (!parse_description(prostruct, &d)) return fail(-100);
    char *in = dupn(buffer, datalen);
    int rows = 0, err = 0;
    size_t pos = 2, used = 0, cap = (size_t)datalen * 3;
    if (datalen < 2) err = -105;
    else pos += (unsigned char)in[0] | (unsigned char)in[1] << 8;
    for (int i = 0; i < d.n && !err; i++) {
        size_t len = strlen(d.names[i]);
        if (used + len + 3 > cap) err = -3;
        else {
            if (i) buffer[used++] = ',';
            memcpy(buffer + used, d.names[i], len);
            used += len;
        }
    }
    if (!err) { buffer[used++] = '\r'; buffer[used++] = '\n'; }
    while (!err && pos < (size_t)datalen) {
        if ((unsigned char)in[pos++] != d.n) { err = -105; break; }
        for (int i = 0; i < d.n && !err; i++) {
            if (pos + 2 > (size_t)datalen) { err = -105; break; }
            size_t len = (unsigned char)in[pos] | (unsigned char)in[pos + 1] << 8;
            pos += 2;
            if (pos + len > (size_t)datalen) { err = -105; break; }
            if (used + len + 2 > cap) { err = -3; break; }
            memcpy(buffer + used, in + pos, len);
            used += len;
            pos += len;
            buffer[used++] = i + 1 == d.n ? '\r' : ',';
            if (i + 1 == d.n) buffer[used++] = '\n';
        }
        rows++;
    }
    if (!err && used < cap) buffer[used] = 0;
    free(in);
    free_description(&d);
    return err ? fail(err) : rows;
}

static size_t utf8_chars(const char *s)
{
    size_t n = 0;
    for (; *s; s++) n += ((unsigned char)*s & 0xC0) != 0x80;
    return n;
}

/* Encodes "Col=v\tCol=v\r\n" records into a table file; answers the number of bytes written. The
 * buffer holds as many bytes as Datas has characters. */
int ProtocolDataToBuffer(char *buffer, const char *datas, const char *prostruct, const char *tableName)
{
    description d;
    if (!parse_description(prostruct, &d)) return fail(-100);
    size_t cap = utf8_chars(datas), padding = (header_length(&d) + 2) / 3, used = 2 + padding;
    int err = used > cap ? -3 : 0;
    if (!err) {
        buffer[0] = padding & 0xFF;
        buffer[1] = padding >> 8;
        memset(buffer + 2, 0, padding);
    }
    const char *p = datas;
    while (*p && !err) {
        size_t len = strcspn(p, "\r\n");
        if (len) {
            kvlist rec = {0};
            kv_parse(&rec, p, len, "\t");
            if (used + 1 > cap) err = -3;
            else buffer[used++] = (char)d.n;
            for (int i = 0; i < d.n && !err; i++) {
                const char *v = kv_get(&rec, d.names[i]);
                size_t vlen = v ? strlen(v) : 0;
                if (d.num[i] && vlen) {
                    char *end;
                    strtol(v, &end, 10);
                    if (*end) { err = -11; break; }
                }
                if (used + 2 + vlen > cap || vlen > 0xFFFF) { err = -3; break; }
                buffer[used++] = vlen & 0xFF;
                buffer[used++] = vlen >> 8;
                memcpy(buffer + used, v, vlen);
                used += vlen;
            }
            kv_free(&rec);
        }
        p += len;
        while (*p == '\r' || *p == '\n') p++;
    }
    free_description(&d);
    return err ? fail(err) : (int)used;
}
