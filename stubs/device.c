/*
 * STAND-IN for the native driver EpsStmApiWrapper.dll of a Mivolix check scanner / bank printer:
 * opening a device folder, status and its monitor thread, settings, counters, transaction
 * numbers, identity, maintenance and direct I/O. See stubs/README.md.
 */
#define _GNU_SOURCE
#include "stub.h"
#include <stdarg.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>
#include <ctype.h>
#include <unistd.h>
#include <dirent.h>
#include <sys/stat.h>

void *CreateEventA(void *attributes, int manualReset, int initialState, const char *name);
int CloseHandle(void *h);

#define MAX_DEVICES 16
static struct device devices[MAX_DEVICES + 1];
static pthread_mutex_t devices_lock = PTHREAD_MUTEX_INITIALIZER;

#define DEV(h) struct device *d = get_device(h); if (!d) return ERR_HANDLE

struct device *get_device(int handle)
{
    if (handle < 1 || handle > MAX_DEVICES || !devices[handle].used) return 0;
    return &devices[handle];
}

void device_log(struct device *d, const char *fmt, ...)
{
    char path[1100];
    snprintf(path, sizeof path, "%s/device.log", d->path);
    FILE *f = fopen(path, "a");
    if (!f) return;
    va_list ap;
    va_start(ap, fmt);
    vfprintf(f, fmt, ap);
    va_end(ap);
    fputc('\n', f);
    fclose(f);
}

char *read_file(const char *path, size_t *size)
{
    FILE *f = fopen(path, "rb");
    if (!f) return 0;
    size_t cap = 4096, n = 0, r;
    char *buf = malloc(cap + 1);
    while ((r = fread(buf + n, 1, cap - n, f)) > 0) {
        n += r;
        if (n == cap) buf = realloc(buf, (cap *= 2) + 1);
    }
    fclose(f);
    buf[n] = 0;
    if (size) *size = n;
    return buf;
}

/* Milliseconds since start (CLOCK_MONOTONIC). */
long elapsed_ms(const struct timespec *start)
{
    struct timespec now;
    clock_gettime(CLOCK_MONOTONIC, &now);
    return (now.tv_sec - start->tv_sec) * 1000 + (now.tv_nsec - start->tv_nsec) / 1000000;
}

struct name_bit { const char *name; int32_t bit; };

static const struct name_bit asb_names[] = {
    {"ASB_NO_RESPONSE", 0x1}, {"ASB_PRINT_SUCCESS", 0x2}, {"ASB_DRAWER_KICK", 0x4},
    {"ASB_OFF_LINE", 0x8}, {"ASB_COVER_OPEN", 0x20}, {"ASB_PAPER_FEED", 0x40},
    {"ASB_WAIT_ON_LINE", 0x100}, {"ASB_PANEL_SWITCH", 0x200}, {"ASB_MECHANICAL_ERR", 0x400},
    {"ASB_AUTOCUTTER_ERR", 0x800}, {"ASB_UNRECOVER_ERR", 0x2000}, {"ASB_AUTORECOVER_ERR", 0x4000},
    {"ASB_RECEIPT_NEAR_END", 0x10000}, {"ASB_RECEIPT_END", 0x40000}, {"ASB_SLIP_TOF", 0x200000},
    {"ASB_SLIP_BOF", 0x400000}, {"ASB_SLIP_SELECTED", 0x1000000}, {"ASB_PRINT_SLIP", 0x2000000},
    {"ASB_VALIDATION_SELECTED", 0x4000000}, {"ASB_PRINT_VALIDATION", 0x8000000},
    {"ASB_VALIDATION_TOF", 0x20000000}, {"ASB_VALIDATION_BOF", 0x40000000}, {0, 0}
};

static const struct name_bit ink_names[] = {
    {"INK_ASB_NEAR_END", 0x1}, {"INK_ASB_END", 0x2}, {"INK_ASB_NO_CARTRIDGE", 0x4},
    {"INK_ASB_NO_CARTRIDGE2", 0x8}, {"INK_ASB_CLEANING", 0x20}, {"INK_ASB_NEAR_END2", 0x100},
    {"INK_ASB_END2", 0x200}, {0, 0}
};

/* The bits named in a file of the device folder: names separated by white space, ',' or '|'. */
static int32_t read_names(struct device *d, const char *file, const struct name_bit *names)
{
    char path[1100];
    snprintf(path, sizeof path, "%s/%s", d->path, file);
    char *text = read_file(path, 0);
    if (!text) return 0;
    int32_t bits = 0;
    for (char *save, *tok = strtok_r(text, " \t\r\n,|", &save); tok; tok = strtok_r(0, " \t\r\n,|", &save))
        for (int i = 0; names[i].name; i++)
            if (!strcmp(tok, names[i].name)) bits |= names[i].bit;
    free(text);
    return bits;
}

int32_t read_asb(struct device *d) { return read_names(d, "status", asb_names); }
int16_t read_ink(struct device *d) { return (int16_t)read_names(d, "ink", ink_names); }

void reset_settings(struct settings *s)
{
    memset(s, 0, sizeof *s);
    s->scan_unit = 0x30;
    s->scan_face = 0;
    s->scan_area[2] = s->scan_area[3] = 255;
    s->image_format = 1;        /* TIFF */
    s->color_depth = 8;
    s->threshold = -128;        /* automatic */
    s->color = 48;              /* monochrome */
    s->ex_option = 50;          /* sharp */
    s->image_type_option = 0;
    s->micr_char_select = 1;
    s->micr_error_select = 1;
    s->print_station = 0x01;    /* roll paper */
    s->print_alignment = -1;    /* left */
    s->cutsheet_number = 1;
    s->endorse_direction = 1;
    s->noprn_interval = s->prn_interval = 100;
    for (int i = 0; i < 8; i++) s->error_eject[i] = -1;
    s->escn_cutsize = 2112;
    s->escn_doc_width = 2112;
    s->escn_doc_height = 1094;
}

static void *monitor(void *arg)
{
    struct device *d = arg;
    while (!__atomic_load_n(&d->stop_monitor, __ATOMIC_SEQ_CST)) {
        usleep((useconds_t)d->set.noprn_interval * 1000);
        int32_t asb = read_asb(d);
        int16_t ink = read_ink(d);
        int32_t (*status_cb)(int32_t, const char *) = d->status_cb;
        int16_t (*ink_cb)(int16_t, const char *) = d->ink_cb;
        if (asb != d->last_asb) {
            d->last_asb = asb;
            if (status_cb) status_cb(asb, d->path);
        }
        if (ink != d->last_ink) {
            d->last_ink = ink;
            if (ink_cb) ink_cb(ink, d->path);
        }
    }
    return 0;
}

EXPORT int32_t BiOpenMonPrinter(int nType, const char *pName)
{
    struct stat st;
    if (nType < 1 || nType > 3) return ERR_TYPE;
    if (!pName || stat(pName, &st) || !S_ISDIR(st.st_mode)) return ERR_NO_PRINTER;
    char real[1024];
    if (!realpath(pName, real)) return ERR_NO_PRINTER;
    pthread_mutex_lock(&devices_lock);
    int h = 0;
    for (int i = 1; i <= MAX_DEVICES; i++) {
        if (devices[i].used && !strcmp(devices[i].path, real)) { h = ERR_OPENED; break; }
        if (!devices[i].used && !h) h = i;
    }
    if (h <= 0) {
        pthread_mutex_unlock(&devices_lock);
        return h ? h : ERR_NO_MEMORY;
    }
    struct device *d = &devices[h];
    memset(d, 0, sizeof *d);
    d->used = 1;
    strcpy(d->path, real);
    pthread_mutex_init(&d->lock, 0);
    reset_settings(&d->set);
    d->increment = 1;
    d->event = (int32_t)(intptr_t)CreateEventA(0, 0, 0, 0);
    d->last_asb = read_asb(d);
    d->last_ink = read_ink(d);
    pthread_create(&d->monitor, 0, monitor, d);
    pthread_mutex_unlock(&devices_lock);
    return h;
}

EXPORT int BiCloseMonPrinter(int32_t h)
{
    DEV(h);
    d->cancel = 1;
    scan_close(d);
    __atomic_store_n(&d->stop_monitor, 1, __ATOMIC_SEQ_CST);
    pthread_join(d->monitor, 0);
    print_close(d);
    image_close(d);
    CloseHandle((void *)(intptr_t)d->event);
    pthread_mutex_lock(&devices_lock);
    d->used = 0;
    pthread_mutex_unlock(&devices_lock);
    return SUCCESS;
}

/* ---- status ---- */

EXPORT int BiGetStatus(int32_t h, int32_t *status) { DEV(h); *status = read_asb(d); return SUCCESS; }
EXPORT int BiGetRealStatus(int32_t h, int32_t *status) { DEV(h); *status = read_asb(d); return SUCCESS; }
EXPORT int BiGetInkStatus(int32_t h, int16_t *status) { DEV(h); *status = read_ink(d); return SUCCESS; }

EXPORT int BiSetStatusBackFunctionEx(int32_t h, int32_t (*cb)(int32_t, const char *))
{
    DEV(h);
    if (!cb) return ERR_PARAM;
    d->status_cb = cb;
    return SUCCESS;
}

EXPORT int BiCancelStatusBack(int32_t h) { DEV(h); d->status_cb = 0; return SUCCESS; }

EXPORT int BiSetInkStatusBackFunctionEx(int32_t h, int16_t (*cb)(int16_t, const char *))
{
    DEV(h);
    if (!cb) return ERR_PARAM;
    d->ink_cb = cb;
    return SUCCESS;
}

EXPORT int BiCancelInkStatusBack(int32_t h) { DEV(h); d->ink_cb = 0; return SUCCESS; }

EXPORT int BiSetMonInterval(int32_t h, uint16_t noPrn, uint16_t prn)
{
    DEV(h);
    if (noPrn == 0 || prn == 0) return ERR_PARAM;
    d->set.noprn_interval = noPrn;
    d->set.prn_interval = prn;
    return SUCCESS;
}

/* The offline code: the four bytes of the ASB (lowest first) and the low byte of the ink ASB. */
static void offline_code(struct device *d, uint8_t code[5])
{
    int32_t asb = read_asb(d);
    for (int i = 0; i < 4; i++) code[i] = (uint8_t)(asb >> (8 * i));
    code[4] = (uint8_t)read_ink(d);
}

EXPORT int BiGetOfflineCode(int32_t h, uint8_t *code)
{
    DEV(h);
    offline_code(d, code);
    return SUCCESS;
}

EXPORT int BiGetOfflineCodeByIndex(int32_t h, int index, uint8_t *code)
{
    DEV(h);
    uint8_t all[5];
    if (index < 0 || index > 4) return ERR_PARAM;
    offline_code(d, all);
    *code = all[index];
    return SUCCESS;
}

EXPORT int BiMICRGetStatus(int32_t h, uint8_t *status) { DEV(h); *status = (uint8_t)d->micr_status; return SUCCESS; }

/* Whether a folder of the device holds any file. */
int folder_has_file(struct device *d, const char *folder)
{
    char path[1100];
    snprintf(path, sizeof path, "%s/%s", d->path, folder);
    DIR *dir = opendir(path);
    if (!dir) return 0;
    struct dirent *e;
    int found = 0;
    while (!found && (e = readdir(dir))) found = e->d_name[0] != '.';
    closedir(dir);
    return found;
}

/* Clamp status: bit 6 set while a document waits in the feeder. */
EXPORT int BiSCNGetClumpStatus(int32_t h, uint8_t *status) { DEV(h); *status = folder_has_file(d, "feeder") ? 0x40 : 0; return SUCCESS; }

EXPORT int BiCancelError(int32_t h) { DEV(h); d->micr_status = 0; device_log(d, "cancel error"); return SUCCESS; }

EXPORT int BiResetPrinter(int32_t h)
{
    DEV(h);
    reset_settings(&d->set);
    device_log(d, "reset");
    return SUCCESS;
}

/* ---- transaction numbers ---- */

EXPORT int BiSetTransactionNumber(int32_t h, int32_t n) { DEV(h); d->transaction = (uint32_t)n; return SUCCESS; }

EXPORT int BiSetTransactionNumberWithIncremental(int32_t h, int32_t n, int32_t inc)
{
    DEV(h);
    d->transaction = (uint32_t)n;
    d->increment = (uint32_t)inc;
    return SUCCESS;
}

EXPORT int BiGetTransactionNumber(int32_t h, int32_t *n) { DEV(h); *n = (int32_t)d->transaction; return SUCCESS; }

/* ---- counters ---- */

static int counter_kept(int index)
{
    static const uint8_t kept[] = {0x1E, 0x1F, 0x20, 0x21, 0x22, 0x23, 0x3C, 0x3D, 0x3E, 0x46, 0x50, 0x51, 0x52};
    for (size_t i = 0; i < sizeof kept; i++) if (kept[i] == index) return 1;
    return 0;
}

EXPORT int BiGetCounter(int32_t h, uint8_t readno, int32_t *value)
{
    DEV(h);
    int index = readno & 0x7F;
    if (!counter_kept(index)) return ERR_PARAM;
    *value = (readno & 0x80) ? d->cumulative[index] : d->counters[index];
    return SUCCESS;
}

EXPORT int BiResetCounter(int32_t h, uint8_t writeno)
{
    DEV(h);
    if ((writeno & 0x80) || !counter_kept(writeno)) return ERR_PARAM;
    d->counters[writeno] = 0;
    return SUCCESS;
}

/* ---- identity (fixed: see stubs/README.md) ---- */

EXPORT int BiGetType(int32_t h, uint8_t *typeid, uint8_t *font, uint8_t *exrom, uint8_t *euspecial)
{
    DEV(h);
    *typeid = 0x5A;
    *font = 0x01;
    *exrom = 0x00;
    *euspecial = 0x00;
    return SUCCESS;
}

EXPORT int BiGetPrnCapability(int32_t h, uint8_t id, uint8_t *size, uint8_t *buf)
{
    DEV(h);
    static const char *caps[] = {0, "Mivolix", "MV-S9000 stand-in", "ROLL,VALIDATION,ENDORSE,MICR,SCAN", "A,B"};
    if (id < 1 || id > 4) return ERR_PARAM;
    size_t n = strlen(caps[id]) + 1;
    if (n > *size) n = *size;
    memcpy(buf, caps[id], n);
    *size = (uint8_t)n;
    return SUCCESS;
}

EXPORT int BiGetVersion(int32_t driverType, int32_t type, MF_VERSION *v)
{
    static const int drivers[] = {1, 2, 4, 5};
    static const int types[] = {0x01, 0x02, 0x03, 0x00010003, 0x04, 0x05, 0x06, 0x07, 0x11, 0x12, 0x14};
    int ok = 0;
    for (size_t i = 0; i < sizeof drivers / sizeof *drivers; i++) ok |= drivers[i] == driverType;
    if (!ok || !v) return ERR_PARAM;
    for (size_t i = 0; i < sizeof types / sizeof *types; i++) {
        if (types[i] == type) {
            snprintf(v->szVersion, sizeof v->szVersion, "Mivolix stand-in %d.%d 1.00", driverType, type);
            return SUCCESS;
        }
    }
    return ERR_PARAM;
}

/* ---- print settings ---- */

EXPORT int BiSetPrintStation(int32_t h, uint16_t station)
{
    DEV(h);
    if (!station || (station & ~0x3F)) return ERR_PARAM;
    d->set.print_station = station;
    return SUCCESS;
}
EXPORT int BiGetPrintStation(int32_t h, uint16_t *station) { DEV(h); *station = d->set.print_station; return SUCCESS; }

EXPORT int BiSetPrintAlignment(int32_t h, int32_t a)
{
    DEV(h);
    if (a < -3 || a > -1) return ERR_PARAM;
    d->set.print_alignment = a;
    return SUCCESS;
}
EXPORT int BiGetPrintAlignment(int32_t h, int32_t *a) { DEV(h); *a = d->set.print_alignment; return SUCCESS; }

EXPORT int BiSetPrintControl(int32_t h, uint8_t speed, uint8_t direction)
{
    DEV(h);
    if (speed > 2 || direction > 1) return ERR_PARAM;
    d->set.print_speed = speed;
    d->set.print_direction = direction;
    return SUCCESS;
}
EXPORT int BiGetPrintControl(int32_t h, uint8_t *speed, uint8_t *direction)
{
    DEV(h);
    *speed = d->set.print_speed;
    *direction = d->set.print_direction;
    return SUCCESS;
}

EXPORT int BiSetPrintPosition(int32_t h, uint16_t x, uint16_t y) { DEV(h); d->set.print_x = x; d->set.print_y = y; return SUCCESS; }
EXPORT int BiGetPrintPosition(int32_t h, uint16_t *x, uint16_t *y) { DEV(h); *x = d->set.print_x; *y = d->set.print_y; return SUCCESS; }
EXPORT int BiSetPrintSize(int32_t h, uint16_t w, uint16_t ht) { DEV(h); d->set.print_width = w; d->set.print_height = ht; return SUCCESS; }
EXPORT int BiGetPrintSize(int32_t h, uint16_t *w, uint16_t *ht) { DEV(h); *w = d->set.print_width; *ht = d->set.print_height; return SUCCESS; }

EXPORT int BiSetPrintImageMethod(int32_t h, int32_t m)
{
    DEV(h);
    if (m < 0 || m > 1) return ERR_PARAM;
    d->set.print_image_method = m;
    return SUCCESS;
}
EXPORT int BiGetPrintImageMethod(int32_t h, int32_t *m) { DEV(h); *m = d->set.print_image_method; return SUCCESS; }

EXPORT int BiSetPrintCutSheetSettings(int32_t h, uint8_t number, uint8_t scan)
{
    DEV(h);
    if (number < 1 || scan > 1) return ERR_PARAM;
    d->set.cutsheet_number = number;
    d->set.cutsheet_scan = scan;
    return SUCCESS;
}
EXPORT int BiGetPrintCutSheetSettings(int32_t h, uint8_t *number, uint8_t *scan)
{
    DEV(h);
    *number = d->set.cutsheet_number;
    *scan = d->set.cutsheet_scan;
    return SUCCESS;
}

EXPORT int BiSetEndorseDirection(int32_t h, uint8_t direction)
{
    DEV(h);
    if (direction < 1 || direction > 4) return ERR_PARAM;
    d->set.endorse_direction = direction;
    return SUCCESS;
}

/* ---- scanner and MICR settings ---- */

EXPORT int BiSCNSelectScanUnit(int32_t h, uint8_t unit)
{
    DEV(h);
    if (unit != 0x30 && unit != 0x31) return ERR_PARAM;
    d->set.scan_unit = unit;
    device_log(d, "scan unit %s", unit == 0x30 ? "check" : "card");
    return SUCCESS;
}

EXPORT int BiSCNSelectScanFace(int32_t h, uint8_t face)
{
    DEV(h);
    if (face > 1) return ERR_PARAM;
    d->set.scan_face = face;
    return SUCCESS;
}

EXPORT int BiSCNSetScanArea(int32_t h, uint8_t sx, uint8_t sy, uint8_t ex, uint8_t ey)
{
    DEV(h);
    if (sx >= ex || sy >= ey) return ERR_PARAM;
    d->set.scan_area[0] = sx; d->set.scan_area[1] = sy; d->set.scan_area[2] = ex; d->set.scan_area[3] = ey;
    return SUCCESS;
}

EXPORT int BiSCNGetScanArea(int32_t h, uint8_t *sx, uint8_t *sy, uint8_t *ex, uint8_t *ey)
{
    DEV(h);
    *sx = d->set.scan_area[0]; *sy = d->set.scan_area[1]; *ex = d->set.scan_area[2]; *ey = d->set.scan_area[3];
    return SUCCESS;
}

EXPORT int BiSCNSetCroppingArea(int32_t h, uint8_t no, uint8_t sx, uint8_t sy, uint8_t ex, uint8_t ey)
{
    DEV(h);
    if (no < 1 || no > 254 || sx >= ex || sy >= ey) return ERR_PARAM;
    d->set.crop_used[no] = 1;
    d->set.crop[no][0] = sx; d->set.crop[no][1] = sy; d->set.crop[no][2] = ex; d->set.crop[no][3] = ey;
    return SUCCESS;
}

/* Cropping areas as records of 5 bytes: area number, start X, start Y, end X, end Y. */
EXPORT int BiSCNGetCroppingArea(int32_t h, uint16_t *size, uint8_t *buf)
{
    DEV(h);
    uint16_t n = 0;
    for (int no = 1; no <= 254; no++) {
        if (!d->set.crop_used[no]) continue;
        if (n + 5 > *size) return ERR_BUFFER_OVER_FLOW;
        buf[n] = (uint8_t)no;
        memcpy(buf + n + 1, d->set.crop[no], 4);
        n += 5;
    }
    *size = n;
    return SUCCESS;
}

/* Deletes one cropping area; area 0xFF deletes all of them. */
EXPORT int BiSCNDeleteCroppingArea(int32_t h, uint8_t no)
{
    DEV(h);
    if (no == 0xFF) {
        memset(d->set.crop_used, 0, sizeof d->set.crop_used);
        return SUCCESS;
    }
    if (!d->set.crop_used[no]) return ERR_CROPAREAID;
    d->set.crop_used[no] = 0;
    return SUCCESS;
}

EXPORT int BiSCNSetImageFormat(int32_t h, uint8_t format)
{
    DEV(h);
    if (format < 1 || format > 8) return ERR_PARAM;
    d->set.image_format = format;
    return SUCCESS;
}
EXPORT int BiSCNGetImageFormat(int32_t h, uint8_t *format) { DEV(h); *format = d->set.image_format; return SUCCESS; }

EXPORT int BiSCNSetImageQuality(int32_t h, uint8_t depth, int8_t threshold, uint8_t color, uint8_t exOption)
{
    DEV(h);
    if ((depth != 1 && depth != 8 && depth != 24) || (color != 48 && color != 49)
        || exOption < 49 || exOption > 53 || (depth == 24 && color != 49))
        return ERR_PARAM;
    d->set.color_depth = depth;
    d->set.threshold = threshold;
    d->set.color = color;
    d->set.ex_option = exOption;
    return SUCCESS;
}

EXPORT int BiSCNGetImageQuality(int32_t h, uint8_t *depth, int8_t *threshold, uint8_t *color, uint8_t *exOption)
{
    DEV(h);
    *depth = d->set.color_depth;
    *threshold = d->set.threshold;
    *color = d->set.color;
    *exOption = d->set.ex_option;
    return SUCCESS;
}

EXPORT int BiSCNSetImageTypeOption(int32_t h, uint32_t option)
{
    DEV(h);
    if (option > 0x13) return ERR_PARAM;
    d->set.image_type_option = option;
    return SUCCESS;
}
EXPORT int BiSCNGetImageTypeOption(int32_t h, uint32_t *option) { DEV(h); *option = d->set.image_type_option; return SUCCESS; }

EXPORT int BiSCNSelectScanImage(int32_t h, uint8_t image)
{
    DEV(h);
    static const char *names[] = {"visible", "infrared", "merged", "merged2"};
    if (image > 3) return ERR_PARAM;
    d->set.scan_image = image;
    device_log(d, "scan image %s", names[image]);
    return SUCCESS;
}

EXPORT int BiSCNSetImageAdjustment(int32_t h, int32_t brightness, int32_t contrast, uint32_t gamma)
{
    DEV(h);
    if (brightness < -100 || brightness > 100 || contrast < -100 || contrast > 100
        || (gamma != 0 && gamma != 0x0A && gamma != 0x12 && gamma != 0x16))
        return ERR_PARAM;
    d->set.brightness = brightness;
    d->set.contrast = contrast;
    d->set.gamma = gamma;
    return SUCCESS;
}

EXPORT int BiSCNGetImageAdjustment(int32_t h, int32_t *brightness, int32_t *contrast, uint32_t *gamma)
{
    DEV(h);
    *brightness = d->set.brightness;
    *contrast = d->set.contrast;
    *gamma = d->set.gamma;
    return SUCCESS;
}

EXPORT int BiMICRSelectDataHandling(int32_t h, uint8_t charSelect, uint8_t detailSelect, uint8_t errorSelect)
{
    DEV(h);
    if (charSelect > 1 || detailSelect > 1 || errorSelect > 1) return ERR_PARAM;
    d->set.micr_char_select = charSelect;
    d->set.micr_detail_select = detailSelect;
    d->set.micr_error_select = errorSelect;
    return SUCCESS;
}

EXPORT int BiMICRClearSpaces(int32_t h, uint8_t clear)
{
    DEV(h);
    if (clear > 1) return ERR_PARAM;
    d->set.micr_clear_spaces = clear;
    return SUCCESS;
}

EXPORT int BiSetOcrABAreaOrigin(int32_t h, uint8_t origin)
{
    DEV(h);
    if (origin > 3) return ERR_PARAM;
    d->set.ocr_origin = origin;
    return SUCCESS;
}

EXPORT int BiSetPaperThickness(int32_t h, uint16_t threshold) { DEV(h); device_log(d, "paper thickness %u", threshold); return SUCCESS; }

EXPORT int BiSelectJamDetect(int32_t h, int32_t jam)
{
    DEV(h);
    if (jam < 0 || jam > 1) return ERR_PARAM;
    device_log(d, "jam detect %s", jam ? "without upper left sensor" : "with upper left sensor");
    return SUCCESS;
}

EXPORT int BiSetConfigure(int32_t h, uint32_t id, uint32_t type)
{
    DEV(h);
    if (id > 6 || id == 4 || type > 1) return ERR_PARAM;
    device_log(d, "configure %u %u", id, type);
    return SUCCESS;
}

EXPORT int BiSetWaterfallMode(int32_t h, uint8_t mode)
{
    DEV(h);
    if (mode > 2) return ERR_PARAM;
    d->set.waterfall_mode = mode;
    return SUCCESS;
}

EXPORT int BiSetNumberOfDocuments(int32_t h, uint8_t n) { DEV(h); d->set.number_of_documents = n; return SUCCESS; }

EXPORT int BiSelectErrorEjectAtContinuously(int32_t h, int32_t error, int32_t setting)
{
    DEV(h);
    if (error < 1 || error > 4 || setting < 0 || setting > 2) return ERR_PARAM;
    d->set.error_eject[error] = setting;
    return SUCCESS;
}

/* LoadAPISettings: "name=value" a line; '#' starts a comment. Each name is the setting's call. */
EXPORT int BiLoadAPISettings(int32_t h, const char *file)
{
    DEV(h);
    char *text = file ? read_file(file, 0) : 0;
    if (!text) return ERR_NOT_FOUND;
    int err = SUCCESS;
    for (char *save, *line = strtok_r(text, "\r\n", &save); line && !err; line = strtok_r(0, "\r\n", &save)) {
        while (isspace((unsigned char)*line)) line++;
        if (!*line || *line == '#') continue;
        char *eq = strchr(line, '=');
        if (!eq) { err = ERR_PARAM; break; }
        *eq = 0;
        for (char *e = eq - 1; e >= line && isspace((unsigned char)*e); e--) *e = 0;
        long v = strtol(eq + 1, 0, 0);
        if (!strcmp(line, "ScanUnit")) err = BiSCNSelectScanUnit(h, (uint8_t)v);
        else if (!strcmp(line, "ScanFace")) err = BiSCNSelectScanFace(h, (uint8_t)v);
        else if (!strcmp(line, "ImageFormat")) err = BiSCNSetImageFormat(h, (uint8_t)v);
        else if (!strcmp(line, "ImageTypeOption")) err = BiSCNSetImageTypeOption(h, (uint32_t)v);
        else if (!strcmp(line, "ScanImage")) err = BiSCNSelectScanImage(h, (uint8_t)v);
        else if (!strcmp(line, "ClearSpaces")) err = BiMICRClearSpaces(h, (uint8_t)v);
        else if (!strcmp(line, "OcrOrigin")) err = BiSetOcrABAreaOrigin(h, (uint8_t)v);
        else if (!strcmp(line, "PrintStation")) err = BiSetPrintStation(h, (uint16_t)v);
        else if (!strcmp(line, "PrintAlignment")) err = BiSetPrintAlignment(h, (int32_t)v);
        else if (!strcmp(line, "PrintImageMethod")) err = BiSetPrintImageMethod(h, (int32_t)v);
        else if (!strcmp(line, "WaterfallMode")) err = BiSetWaterfallMode(h, (uint8_t)v);
        else if (!strcmp(line, "NumberOfDocuments")) err = BiSetNumberOfDocuments(h, (uint8_t)v);
        else if (!strcmp(line, "TransactionNumber")) err = BiSetTransactionNumber(h, (int32_t)v);
        else if (!strcmp(line, "TransactionIncrement")) d->increment = (uint32_t)v;
        else err = ERR_PARAM;
    }
    free(text);
    return err;
}

/* ---- maintenance ---- */

EXPORT int BiMICRCleaning(int32_t h) { DEV(h); device_log(d, "cleaning micr"); return SUCCESS; }
EXPORT int BiInkHeadCleaning(int32_t h) { DEV(h); device_log(d, "cleaning ink head"); return SUCCESS; }

EXPORT int BiRingBuzzer(int32_t h, uint8_t tone, uint8_t count, uint16_t on, uint16_t off)
{
    DEV(h);
    if (tone > 2) return ERR_PARAM;
    device_log(d, "buzzer tone %u count %u on %u off %u", tone, count, on, off);
    return SUCCESS;
}

EXPORT int BiOpenDrawer(int32_t h, uint8_t drawer, uint8_t pulse)
{
    DEV(h);
    if (drawer != 1 || pulse < 1 || pulse > 8) return ERR_PARAM;
    device_log(d, "drawer %u pulse %u00%%", drawer, pulse);
    return SUCCESS;
}

/* ---- direct I/O ---- */

static void log_bytes(struct device *d, const char *what, const uint8_t *data, size_t n)
{
    char *hex = malloc(n * 3 + 1), *p = hex;
    *p = 0;
    for (size_t i = 0; i < n; i++) p += sprintf(p, i ? " %02X" : "%02X", data[i]);
    device_log(d, "%s %s", what, hex);
    free(hex);
}

/* The answer: the folder's reply file, cut at a NUL when asked and to the caller's buffer. */
static int reply(struct device *d, int32_t *len, uint8_t *buf, int nullTerminate)
{
    if (*len <= 0) { *len = 0; return SUCCESS; }
    char path[1100];
    size_t n;
    snprintf(path, sizeof path, "%s/reply", d->path);
    char *data = read_file(path, &n);
    if (!data) { *len = 0; return ERR_TIMEOUT; }
    if (nullTerminate) n = strnlen(data, n);
    if (n > (size_t)*len) n = (size_t)*len;
    memcpy(buf, data, n);
    *len = (int32_t)n;
    free(data);
    return SUCCESS;
}

static int direct_io(int32_t h, int32_t wlen, const uint8_t *cmd, int32_t *rlen, uint8_t *buf, int nullTerminate)
{
    DEV(h);
    if (wlen < 0) return ERR_PARAM;
    log_bytes(d, "write", cmd, (size_t)wlen);
    return reply(d, rlen, buf, nullTerminate);
}

EXPORT int BiDeviceIO(int32_t h, int32_t wlen, const uint8_t *cmd, int32_t *rlen, uint8_t *buf, int32_t timeout, int nullTerminate, uint8_t option)
{
    (void)timeout; (void)option;
    return direct_io(h, wlen, cmd, rlen, buf, nullTerminate);
}

EXPORT int BiDirectIOEx(int32_t h, int32_t wlen, const uint8_t *cmd, int32_t *rlen, uint8_t *buf, int32_t timeout, int nullTerminate, uint8_t option)
{
    (void)timeout; (void)option;
    return direct_io(h, wlen, cmd, rlen, buf, nullTerminate);
}

EXPORT int BiDirectSendRead(int32_t h, const char *cmdName, const char *readName, int32_t *len, uint8_t *buf, int32_t timeout, int nullTerminate)
{
    (void)timeout;
    DEV(h);
    size_t n;
    char *cmd = cmdName ? read_file(cmdName, &n) : 0;
    if (!cmd) return ERR_NOT_FOUND;
    log_bytes(d, "write", (uint8_t *)cmd, n);
    free(cmd);
    int err = reply(d, len, buf, nullTerminate);
    if (err == SUCCESS && readName) {
        FILE *f = fopen(readName, "wb");
        if (!f) return ERR_ACCESS;
        fwrite(buf, 1, (size_t)*len, f);
        fclose(f);
    }
    return err;
}

EXPORT int BiSendDataFile(int32_t h, const char *file)
{
    DEV(h);
    size_t n;
    char *data = file ? read_file(file, &n) : 0;
    if (!data) return ERR_NOT_FOUND;
    log_bytes(d, "write", (uint8_t *)data, n);
    free(data);
    return SUCCESS;
}
