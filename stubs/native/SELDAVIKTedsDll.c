/* Stand-in for SELDAVIKTedsDll.dll, the native TEDS library (TEDS codec) that 011 SELDAVIK.TEDS calls
 * through Modules/NativeMethods.cs (used by SELDAVIK.TEDS.TedsApi).
 * It keeps one TEDS node in memory: the basic TEDS (manufacturer, model, serial number, version),
 * named properties (text or number), a calibration table and polynomial segments.
 * TEDS_GetBinData encodes the node in a simple layout of its own, TEDS_SetBinData decodes such an
 * image and refuses (ERR_NODES) one whose layout or checksum is damaged.
 * Layout: 'S' 'T' version(1) length(2, little endian, whole image), then records
 * [tag][length][data], then one checksum byte that makes the sum of all bytes 0 (mod 256).
 * Only the entry points TedsApi calls are here. */
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <sys/stat.h>

#define ERR_SUCCESS 0
#define ERR_NODES -35
#define ERR_PARAMETERS -34
#define ERR_TDLDIRECTORY -42
#define NO_PARAMETERS -44
#define ERR_NULL_POINTER -48
#define ERR_SIZETOSMALL -49
#define ERR_TDL_PROPERTY_NOT_FOUND -100

#define IMAGE_VERSION 1
#define MAX_TEXT 255
#define MAX_POINTS 255
#define MAX_SEGMENTS 32
#define MAX_COEFFS 30
#define MAX_IMAGE 65535

/* record tags: 1..5 basic TEDS, 0x10 + index: property, 0xE0 one table point, 0xE1 one polynomial segment */
#define TAG_PROPERTY 0x10
#define TAG_POINT 0xE0
#define TAG_SEGMENT 0xE1

/* Same layout as NativeMethods.TEDSBasic (sequential, ANSI, fixed buffers). */
typedef struct {
    char manufacturer[48];
    char model[48];
    char serialNumber[12];
    char versionLetter[2];
    char versionNumber[3];
} teds_basic;

typedef struct { const char *name; int isText; } teds_property;

/* The properties the library knows; the index is the record tag minus TAG_PROPERTY. */
static const teds_property PROPERTIES[] = {
    { "Identification.UserDefinedId", 1 }, { "Identification.ChannelName", 1 }, { "Identification.CalDate", 1 },
    { "Identification.CalInitials", 1 }, { "Identification.CalPeriod", 1 }, { "Identification.LocationId", 1 },
    { "Sensor.GenericType", 1 }, { "Sensor.SensorType", 1 }, { "Sensor.ElecUnit", 1 }, { "Sensor.PhysUnit", 1 },
    { "Sensor.MaxElectrical", 0 }, { "Sensor.ExcitationAmpl", 0 }, { "Sensor.ExcitationFreq", 0 },
    { "Sensor.Impedance", 0 }, { "Sensor.IndexEnable", 0 }, { "Sensor.S2Enable", 0 }, { "Sensor.F4Enable", 0 },
    { "Sensor.Supply", 0 }, { "Scaling.ScalingType", 0 }, { "Scaling.Gain.m", 0 }, { "Scaling.Gain.b", 0 },
    { "Scaling.Straingage.kFactor", 0 }, { "Scaling.Straingage.BridgeFactor", 0 }, { "Scaling.ZeroSpan.ElecZero", 0 },
    { "Scaling.ZeroSpan.ElecSpan", 0 }, { "Scaling.ZeroSpan.PhysSpan", 0 },
    { "SignalConditioning.SignalConditioningUsage", 0 }, { "SignalConditioning.LowpassFilterCharact", 1 },
    { "SignalConditioning.LowpassFilterFreq", 0 }, { "SignalConditioning.HighpassFilterFreq", 0 },
    { "SignalConditioning.ZeroValue", 0 }, { "SignalConditioning.TaraValue", 0 },
};
#define PROPERTY_COUNT ((int)(sizeof PROPERTIES / sizeof PROPERTIES[0]))

typedef struct { double start; int count; double a[MAX_COEFFS]; } teds_segment;

typedef struct {
    char tid[17];
    teds_basic basic;
    int isSet[PROPERTY_COUNT];
    char text[PROPERTY_COUNT][MAX_TEXT + 1];
    double number[PROPERTY_COUNT];
    int pointCount;
    double x[MAX_POINTS], y[MAX_POINTS];
    int segmentCount;
    teds_segment segments[MAX_SEGMENTS];
} teds_node;

static teds_node node;
static int segmentCursor;

/* ---- helpers ---- */

static void set_error(char *errText, int errTextSize, const char *fmt, const char *arg)
{
    if (errText && errTextSize > 0) snprintf(errText, (size_t)errTextSize, fmt, arg);
}

static int find_property(const char *name)
{
    int i;
    if (!name) return -1;
    for (i = 0; i < PROPERTY_COUNT; i++)
        if (strcmp(PROPERTIES[i].name, name) == 0) return i;
    return -1;
}

/* Copies text into a fixed field; refuses text that does not fit. */
static int copy_field(char *field, size_t size, const char *text)
{
    if (!text) text = "";
    if (strlen(text) >= size) return ERR_SIZETOSMALL;
    strcpy(field, text);
    return ERR_SUCCESS;
}

/* UTF-16 (as the W functions get it from .NET) to UTF-8; returns the length or -1 if too long. */
static int utf16_to_utf8(const uint16_t *in, char *out, int size)
{
    int n = 0;
    while (*in) {
        uint32_t c = *in++;
        if (c >= 0xD800 && c < 0xDC00 && *in >= 0xDC00 && *in < 0xE000) c = 0x10000 + ((c - 0xD800) << 10) + (*in++ - 0xDC00);
        if (c < 0x80) { if (n + 1 >= size) return -1; out[n++] = (char)c; }
        else if (c < 0x800) { if (n + 2 >= size) return -1; out[n++] = (char)(0xC0 | (c >> 6)); out[n++] = (char)(0x80 | (c & 0x3F)); }
        else if (c < 0x10000) {
            if (n + 3 >= size) return -1;
            out[n++] = (char)(0xE0 | (c >> 12)); out[n++] = (char)(0x80 | ((c >> 6) & 0x3F)); out[n++] = (char)(0x80 | (c & 0x3F));
        } else {
            if (n + 4 >= size) return -1;
            out[n++] = (char)(0xF0 | (c >> 18)); out[n++] = (char)(0x80 | ((c >> 12) & 0x3F));
            out[n++] = (char)(0x80 | ((c >> 6) & 0x3F)); out[n++] = (char)(0x80 | (c & 0x3F));
        }
    }
    out[n] = 0;
    return n;
}

/* UTF-8 to UTF-16 into a buffer of size units; returns 0 or -1 if it does not fit. */
static int utf8_to_utf16(const char *in, uint16_t *out, int size)
{
    const unsigned char *s = (const unsigned char *)in;
    int n = 0;
    while (*s) {
        uint32_t c;
        if (*s < 0x80) c = *s++;
        else if ((*s & 0xE0) == 0xC0) { c = (uint32_t)(*s++ & 0x1F) << 6; c |= *s ? (*s++ & 0x3F) : 0; }
        else if ((*s & 0xF0) == 0xE0) { c = (uint32_t)(*s++ & 0x0F) << 12; if (*s) c |= (uint32_t)(*s++ & 0x3F) << 6; if (*s) c |= *s++ & 0x3F; }
        else { c = (uint32_t)(*s++ & 0x07) << 18; if (*s) c |= (uint32_t)(*s++ & 0x3F) << 12; if (*s) c |= (uint32_t)(*s++ & 0x3F) << 6; if (*s) c |= *s++ & 0x3F; }
        if (c >= 0x10000) {
            if (n + 2 >= size) return -1;
            c -= 0x10000; out[n++] = (uint16_t)(0xD800 + (c >> 10)); out[n++] = (uint16_t)(0xDC00 + (c & 0x3FF));
        } else {
            if (n + 1 >= size) return -1;
            out[n++] = (uint16_t)c;
        }
    }
    out[n] = 0;
    return 0;
}

/* ---- encoding ---- */

static int put_record(unsigned char *img, int *pos, int tag, const void *data, int length)
{
    if (length > 255 || *pos + 2 + length > MAX_IMAGE - 1) return ERR_SIZETOSMALL;
    img[(*pos)++] = (unsigned char)tag;
    img[(*pos)++] = (unsigned char)length;
    memcpy(img + *pos, data, (size_t)length);
    *pos += length;
    return ERR_SUCCESS;
}

static int encode(unsigned char *img, int *imageLength)
{
    int pos = 5, i, j, r = ERR_SUCCESS;
    unsigned char sum = 0, data[8 + MAX_COEFFS * 8];
    const char *basic[5] = { node.basic.manufacturer, node.basic.model, node.basic.serialNumber,
                             node.basic.versionLetter, node.basic.versionNumber };

    for (i = 0; i < 5 && r == ERR_SUCCESS; i++) r = put_record(img, &pos, i + 1, basic[i], (int)strlen(basic[i]));
    for (i = 0; i < PROPERTY_COUNT && r == ERR_SUCCESS; i++) {
        if (!node.isSet[i]) continue;
        if (PROPERTIES[i].isText) r = put_record(img, &pos, TAG_PROPERTY + i, node.text[i], (int)strlen(node.text[i]));
        else r = put_record(img, &pos, TAG_PROPERTY + i, &node.number[i], 8);
    }
    for (i = 0; i < node.pointCount && r == ERR_SUCCESS; i++) {
        memcpy(data, &node.x[i], 8);
        memcpy(data + 8, &node.y[i], 8);
        r = put_record(img, &pos, TAG_POINT, data, 16);
    }
    for (i = 0; i < node.segmentCount && r == ERR_SUCCESS; i++) {
        teds_segment *s = &node.segments[i];
        memcpy(data, &s->start, 8);
        for (j = 0; j < s->count; j++) memcpy(data + 8 + 8 * j, &s->a[j], 8);
        r = put_record(img, &pos, TAG_SEGMENT, data, 8 + 8 * s->count);
    }
    if (r != ERR_SUCCESS) return r;

    img[0] = 'S';
    img[1] = 'T';
    img[2] = IMAGE_VERSION;
    img[3] = (unsigned char)((pos + 1) & 0xFF);
    img[4] = (unsigned char)((pos + 1) >> 8);
    for (i = 0; i < pos; i++) sum = (unsigned char)(sum + img[i]);
    img[pos++] = (unsigned char)(0x100 - sum);
    *imageLength = pos;
    return ERR_SUCCESS;
}

/* Decodes an image into n; bytes after the image's own length (padding of a fixed-size read) are ignored. */
static int decode(const unsigned char *img, int size, teds_node *n)
{
    int length, pos = 5, i;
    unsigned char sum = 0;

    if (size < 6 || img[0] != 'S' || img[1] != 'T' || img[2] != IMAGE_VERSION) return ERR_NODES;
    length = img[3] | (img[4] << 8);
    if (length < 6 || length > size) return ERR_NODES;
    for (i = 0; i < length; i++) sum = (unsigned char)(sum + img[i]);
    if (sum != 0) return ERR_NODES;

    memset(n, 0, sizeof *n);
    while (pos < length - 1) {
        int tag, len;
        const unsigned char *data;
        if (pos + 2 > length - 1) return ERR_NODES;
        tag = img[pos];
        len = img[pos + 1];
        data = img + pos + 2;
        pos += 2 + len;
        if (pos > length - 1) return ERR_NODES;

        if (tag >= 1 && tag <= 5) {
            char *fields[5] = { n->basic.manufacturer, n->basic.model, n->basic.serialNumber,
                                n->basic.versionLetter, n->basic.versionNumber };
            size_t sizes[5] = { sizeof n->basic.manufacturer, sizeof n->basic.model, sizeof n->basic.serialNumber,
                                sizeof n->basic.versionLetter, sizeof n->basic.versionNumber };
            if ((size_t)len >= sizes[tag - 1]) return ERR_NODES;
            memcpy(fields[tag - 1], data, (size_t)len);
            fields[tag - 1][len] = 0;
        } else if (tag >= TAG_PROPERTY && tag < TAG_PROPERTY + PROPERTY_COUNT) {
            int p = tag - TAG_PROPERTY;
            if (PROPERTIES[p].isText) {
                memcpy(n->text[p], data, (size_t)len);
                n->text[p][len] = 0;
            } else {
                if (len != 8) return ERR_NODES;
                memcpy(&n->number[p], data, 8);
            }
            n->isSet[p] = 1;
        } else if (tag == TAG_POINT) {
            if (len != 16 || n->pointCount >= MAX_POINTS) return ERR_NODES;
            memcpy(&n->x[n->pointCount], data, 8);
            memcpy(&n->y[n->pointCount], data + 8, 8);
            n->pointCount++;
        } else if (tag == TAG_SEGMENT) {
            teds_segment *s;
            if (len < 16 || (len - 8) % 8 != 0 || (len - 8) / 8 > MAX_COEFFS || n->segmentCount >= MAX_SEGMENTS) return ERR_NODES;
            s = &n->segments[n->segmentCount++];
            memcpy(&s->start, data, 8);
            s->count = (len - 8) / 8;
            for (i = 0; i < s->count; i++) memcpy(&s->a[i], data + 8 + 8 * i, 8);
        } else {
            return ERR_NODES;
        }
    }
    return ERR_SUCCESS;
}

/* ---- entry points ---- */

int TEDS_Reset(void)
{
    memset(&node, 0, sizeof node);
    segmentCursor = 0;
    return ERR_SUCCESS;
}

/* The TDL directory must exist; this stand-in needs no templates from it, and grants every access right. */
int TEDS_Init(const char *dir, unsigned char rights)
{
    struct stat st;
    (void)rights;
    if (!dir || stat(dir, &st) != 0 || !S_ISDIR(st.st_mode)) return ERR_TDLDIRECTORY;
    return TEDS_Reset();
}

/* Starts the (single) node with the TID of its chip; returns the node index 0. */
int TEDS_AddNode(const char *tid)
{
    TEDS_Reset();
    if (copy_field(node.tid, sizeof node.tid, tid) != ERR_SUCCESS) return ERR_PARAMETERS;
    return 0;
}

int TEDS_SetBasicInfo(const char *manufacturer, const char *model, const char *serialNumber,
                      const char *versionLetter, const char *versionNumber)
{
    teds_basic b;
    memset(&b, 0, sizeof b);
    if (copy_field(b.manufacturer, sizeof b.manufacturer, manufacturer) != ERR_SUCCESS
        || copy_field(b.model, sizeof b.model, model) != ERR_SUCCESS
        || copy_field(b.serialNumber, sizeof b.serialNumber, serialNumber) != ERR_SUCCESS
        || copy_field(b.versionLetter, sizeof b.versionLetter, versionLetter) != ERR_SUCCESS
        || copy_field(b.versionNumber, sizeof b.versionNumber, versionNumber) != ERR_SUCCESS)
        return ERR_SIZETOSMALL;
    node.basic = b;
    return ERR_SUCCESS;
}

int TEDS_GetBasicInfoOnly(teds_basic *basic)
{
    if (!basic) return ERR_NULL_POINTER;
    *basic = node.basic;
    return ERR_SUCCESS;
}

int TEDS_SetPropertyW(const char *property, const uint16_t *text, char *errText, int errTextSize)
{
    int p = find_property(property);
    if (p < 0) { set_error(errText, errTextSize, "unknown property %s", property ? property : ""); return ERR_TDL_PROPERTY_NOT_FOUND; }
    if (!PROPERTIES[p].isText) { set_error(errText, errTextSize, "%s is a number", property); return ERR_PARAMETERS; }
    if (!text) return ERR_NULL_POINTER;
    if (utf16_to_utf8(text, node.text[p], MAX_TEXT + 1) < 0) { set_error(errText, errTextSize, "%s is too long", property); return ERR_SIZETOSMALL; }
    node.isSet[p] = 1;
    return ERR_SUCCESS;
}

int TEDS_SetPropertyNumValue(const char *property, double value, char *errText, int errTextSize)
{
    int p = find_property(property);
    if (p < 0) { set_error(errText, errTextSize, "unknown property %s", property ? property : ""); return ERR_TDL_PROPERTY_NOT_FOUND; }
    if (PROPERTIES[p].isText) { set_error(errText, errTextSize, "%s is a text", property); return ERR_PARAMETERS; }
    node.number[p] = value;
    node.isSet[p] = 1;
    return ERR_SUCCESS;
}

int TEDS_GetPropertyStringValueW(const char *property, uint16_t *text, int textSize)
{
    int p = find_property(property);
    if (p < 0) return ERR_TDL_PROPERTY_NOT_FOUND;
    if (!PROPERTIES[p].isText) return ERR_PARAMETERS;
    if (!text) return ERR_NULL_POINTER;
    if (!node.isSet[p]) return NO_PARAMETERS;
    return utf8_to_utf16(node.text[p], text, textSize) < 0 ? ERR_SIZETOSMALL : ERR_SUCCESS;
}

int TEDS_GetPropertyNumValue(const char *property, double *value)
{
    int p = find_property(property);
    if (p < 0) return ERR_TDL_PROPERTY_NOT_FOUND;
    if (PROPERTIES[p].isText) return ERR_PARAMETERS;
    if (!value) return ERR_NULL_POINTER;
    if (!node.isSet[p]) return NO_PARAMETERS;
    *value = node.number[p];
    return ERR_SUCCESS;
}

int TEDS_WriteCalTable(int nOfPoints, const double *x, const double *y)
{
    if (nOfPoints < 0 || nOfPoints > MAX_POINTS) return ERR_PARAMETERS;
    if (nOfPoints > 0 && (!x || !y)) return ERR_NULL_POINTER;
    node.pointCount = nOfPoints;
    memcpy(node.x, x, sizeof(double) * (size_t)nOfPoints);
    memcpy(node.y, y, sizeof(double) * (size_t)nOfPoints);
    return ERR_SUCCESS;
}

int TEDS_ReadCalTable(int *nOfPoints, double *x, double *y)
{
    if (!nOfPoints || !x || !y) return ERR_NULL_POINTER;
    if (*nOfPoints < node.pointCount) return ERR_SIZETOSMALL;
    memcpy(x, node.x, sizeof(double) * (size_t)node.pointCount);
    memcpy(y, node.y, sizeof(double) * (size_t)node.pointCount);
    *nOfPoints = node.pointCount;
    return ERR_SUCCESS;
}

/* Appends a segment. The coefficients are kept normalized to the divisors:
 * y / divisorPhy = sum a'_i (x / divisorElec)^i, so a'_i = a_i * divisorElec^i / divisorPhy. */
int TEDS_WriteCalPolynom(double segmentStart, int nOfCoeffs, const double *a, double divisorElec, double divisorPhy)
{
    teds_segment *s;
    double f = 1.0;
    int i;
    if (nOfCoeffs < 1 || nOfCoeffs > MAX_COEFFS || node.segmentCount >= MAX_SEGMENTS || divisorElec == 0 || divisorPhy == 0) return ERR_PARAMETERS;
    if (!a) return ERR_NULL_POINTER;
    s = &node.segments[node.segmentCount++];
    s->start = segmentStart / divisorElec;
    s->count = nOfCoeffs;
    for (i = 0; i < nOfCoeffs; i++, f *= divisorElec) s->a[i] = a[i] * f / divisorPhy;
    return ERR_SUCCESS;
}

/* Gives the next segment of the node (from the first after TEDS_SetBinData); NO_PARAMETERS when none is left. */
int TEDS_ReadCalPolynom(double *segmentStart, int *nOfCoeffs, double *a, double divisorElec, double divisorPhy)
{
    teds_segment *s;
    double f = 1.0;
    int i;
    if (!segmentStart || !nOfCoeffs || !a) return ERR_NULL_POINTER;
    if (divisorElec == 0 || divisorPhy == 0) return ERR_PARAMETERS;
    if (segmentCursor >= node.segmentCount) return NO_PARAMETERS;
    s = &node.segments[segmentCursor];
    if (*nOfCoeffs < s->count) return ERR_SIZETOSMALL;
    *segmentStart = s->start * divisorElec;
    for (i = 0; i < s->count; i++, f *= divisorElec) a[i] = s->a[i] * divisorPhy / f;
    *nOfCoeffs = s->count;
    segmentCursor++;
    return ERR_SUCCESS;
}

/* Encodes the node; returns the image length, or ERR_SIZETOSMALL if it does not fit the buffer. */
int TEDS_GetBinData(unsigned char *tedsBuf, int tedsBufSize)
{
    static unsigned char image[MAX_IMAGE];
    int length = 0, r;
    if (!tedsBuf) return ERR_NULL_POINTER;
    r = encode(image, &length);
    if (r != ERR_SUCCESS) return r;
    if (length > tedsBufSize) return ERR_SIZETOSMALL;
    memcpy(tedsBuf, image, (size_t)length);
    return length;
}

/* Decodes an image into the node. errStr and wrnStr come in as plain (input) strings from
 * NativeMethods, so nothing is written into them. A refused image leaves no node behind. */
int TEDS_SetBinData(const char *tid, const unsigned char *tedsBuf, int tedsBufSize, const char *errStr, const char *wrnStr)
{
    static teds_node decoded;
    int r;
    (void)errStr;
    (void)wrnStr;
    if (!tedsBuf) return ERR_NULL_POINTER;
    segmentCursor = 0;
    r = decode(tedsBuf, tedsBufSize, &decoded);
    if (r != ERR_SUCCESS) {
        memset(&node, 0, sizeof node);
        return r;
    }
    node = decoded;
    if (copy_field(node.tid, sizeof node.tid, tid) != ERR_SUCCESS) return ERR_PARAMETERS;
    return ERR_SUCCESS;
}
