/*
 * STAND-IN for the native driver EpsStmApiWrapper.dll of a Mivolix check scanner / bank printer:
 * printing. What the device would print is written to the device folder's device.log, a line for
 * each thing printed; held prints (buffered, template) wait in memory. See stubs/README.md.
 */
#define _GNU_SOURCE
#include "stub.h"
#include <stdlib.h>
#include <string.h>
#include <strings.h>
#include <ctype.h>
#include <stdarg.h>
#include <unistd.h>
#include <time.h>
#include <leptonica/allheaders.h>

#define DEV(h) struct device *d = get_device(h); if (!d) return ERR_HANDLE

static char *format(const char *fmt, ...) __attribute__((format(printf, 1, 2)));
static char *format(const char *fmt, ...)
{
    va_list ap;
    char *s = 0;
    va_start(ap, fmt);
    if (vasprintf(&s, fmt, ap) < 0) s = 0;
    va_end(ap);
    return s;
}

static struct print_item *append(struct print_item **list, uint32_t tn, char *line)
{
    struct print_item *item = calloc(1, sizeof *item);
    item->transaction = tn;
    item->line = line;
    while (*list) list = &(*list)->next;
    return *list = item;
}

static void drop(struct print_item **list, int all, uint32_t tn)
{
    while (*list) {
        struct print_item *item = *list;
        if (!all && item->transaction != tn) { list = &item->next; continue; }
        *list = item->next;
        free(item->line);
        free(item);
    }
}

/* What a print does with its line: into the selected template area, held while buffering, or printed. */
static int print_line(struct device *d, char *line)
{
    if (!line) return ERR_NO_MEMORY;
    if (d->area_selected) {
        MF_PRINTAREAINFO *a = &d->area;
        char *held = format("template %u area %u,%u %ux%u unit %u rotate %u: %s", d->area_transaction,
                            a->wOriginX, a->wOriginY, a->wWidth, a->wHeight, a->bMeasure, a->wRotate, line);
        free(line);
        append(&d->template_data, d->area_transaction, held);
    } else if (d->buffering) {
        append(&d->held, 0, line)->station = d->set.print_station;
    } else {
        device_log(d, "%s", line);
        free(line);
        int index = (d->set.print_station & 0x02) ? 0x23 : 0x1E;
        d->counters[index]++;
        d->cumulative[index]++;
    }
    return SUCCESS;
}

/* The station, position, alignment, size and the font given (none: font A, 1x1, no attribute). */
static char *attributes(struct device *d, const MF_DECORATE *dec)
{
    static const char *stations[] = {"rollpaper", "validation", "endorsement-back", "endorsement-front",
                                     "physical-endorsement", "feeder"};
    static const char *alignments[] = {"left", "center", "right"};
    char station[128] = "";
    for (int i = 0; i < 6; i++)
        if (d->set.print_station & (1 << i)) {
            if (station[0]) strcat(station, "+");
            strcat(station, stations[i]);
        }
    return format("%s pos %u,%u align %s size %u,%u font %u scale 0x%X attr 0x%X%s%s", station,
                  d->set.print_x, d->set.print_y, alignments[-d->set.print_alignment - 1],
                  d->set.print_width, d->set.print_height, dec ? dec->wFont : 1u, dec ? dec->wFontSize : 0x11u,
                  dec ? (unsigned)dec->dwAttribute : 0u, dec && dec->szFontName ? " name " : "",
                  dec && dec->szFontName ? dec->szFontName : "");
}

EXPORT int BiPrintTextAtDotNet(int32_t h, const char *text, const MF_DECORATE *dec)
{
    DEV(h);
    if (!text) return ERR_PARAM;
    char *attr = attributes(d, dec);
    int err = print_line(d, format("print %s: %s", attr, text));
    free(attr);
    return err;
}

EXPORT int BiPrintBarCode(int32_t h, const uint8_t *data, int32_t len, int32_t symbol, int32_t hri)
{
    DEV(h);
    if (!data || len <= 0 || symbol < 101 || symbol > 121 || hri < -13 || hri > -11) return ERR_PARAM;
    static const char *hris[] = {"none", "above", "below"};
    char *attr = attributes(d, 0);
    int err = print_line(d, format("barcode %s symbol %d hri %s: %.*s", attr, symbol, hris[-hri - 11], len, (const char *)data));
    free(attr);
    return err;
}

static int print_pix(struct device *d, PIX *pix)
{
    char *attr = attributes(d, 0);
    int err = print_line(d, format("image %s method %d: %dx%d", attr, d->set.print_image_method,
                                   pixGetWidth(pix), pixGetHeight(pix)));
    free(attr);
    pixDestroy(&pix);
    return err;
}

EXPORT int BiPrintImage(int32_t h, const char *file)
{
    DEV(h);
    PIX *pix = file ? pixRead(file) : 0;
    return pix ? print_pix(d, pix) : ERR_IMAGE_FILEOPEN;
}

EXPORT int BiPrintMemoryImage(int32_t h, const uint8_t *data, uint32_t size)
{
    DEV(h);
    PIX *pix = data ? pixReadMem(data, size) : 0;
    return pix ? print_pix(d, pix) : ERR_IMAGE_UNKNOWNFORMAT;
}

EXPORT int BiPrintMultipleToneImage(int32_t h, uint8_t key1, uint8_t key2)
{
    DEV(h);
    char *attr = attributes(d, 0);
    int err = print_line(d, format("multitone image %s keys %u %u", attr, key1, key2));
    free(attr);
    return err;
}

EXPORT int BiAutoCutRollPaper(int32_t h, int32_t method)
{
    DEV(h);
    if (method < 0 || method > 1) return ERR_PARAM;
    return print_line(d, format("cut%s", method ? " after feed" : ""));
}

EXPORT int BiBufferedPrint(int32_t h, int32_t fn)
{
    DEV(h);
    switch (fn) {
    case 1: d->buffering = 1; return SUCCESS;
    case 2: {
        uint16_t station = d->set.print_station;
        d->buffering = 0;
        for (struct print_item *i = d->held; i; i = i->next) {
            d->set.print_station = i->station;
            print_line(d, strdup(i->line));
        }
        d->set.print_station = station;
        drop(&d->held, 1, 0);
        return SUCCESS;
    }
    case 3: d->buffering = 0; drop(&d->held, 1, 0); return SUCCESS;
    default: return ERR_PARAM;
    }
}

/* ---- validation slot: a paper is any file in the folder's validation/ ---- */

static int wait_validation(struct device *d, int present, int timeout)
{
    struct timespec start;
    clock_gettime(CLOCK_MONOTONIC, &start);
    while (folder_has_file(d, "validation") != present) {
        if (elapsed_ms(&start) >= timeout)
            return present ? ERR_PAPERINSERT_TIMEOUT : ERR_PAPER_EXIST;
        usleep(10000);
    }
    return SUCCESS;
}

EXPORT int BiInsertValidation(int32_t h, int32_t timeout) { DEV(h); return wait_validation(d, 1, timeout); }
EXPORT int BiRemoveValidation(int32_t h, int32_t timeout) { DEV(h); return wait_validation(d, 0, timeout); }

/* ---- endorsement ---- */

EXPORT int BiStartEndorsementSetStatusBackFunction(int32_t h, int32_t (*cb)(int32_t, const char *))
{
    DEV(h);
    if (!cb) return ERR_PARAM;
    d->start_endorse_cb = cb;
    return SUCCESS;
}

EXPORT int BiEndEndorsementSetStatusBackFunction(int32_t h, int32_t (*cb)(int32_t, const char *))
{
    DEV(h);
    if (!cb) return ERR_PARAM;
    d->end_endorse_cb = cb;
    return SUCCESS;
}

EXPORT int BiStartEndorsementCancelStatusBack(int32_t h) { DEV(h); d->start_endorse_cb = 0; return SUCCESS; }
EXPORT int BiEndEndorsementCancelStatusBack(int32_t h) { DEV(h); d->end_endorse_cb = 0; return SUCCESS; }

EXPORT int BiUpdateEndorseText(int32_t h, char **text, int32_t *attr, int16_t *font, int16_t *size)
{
    DEV(h);
    if (!text || !attr || !font || !size) return ERR_PARAM;
    for (int i = 0; i < 3; i++) {
        snprintf(d->endorse_text[i], sizeof d->endorse_text[i], "%s", text[i] ? text[i] : "");
        d->endorse_attr[i] = attr[i];
        d->endorse_font[i] = font[i];
        d->endorse_size[i] = size[i];
    }
    d->endorse_override = 1;
    return SUCCESS;
}

EXPORT int BiSCNPrintText(int32_t h, uint32_t tn, const char *text, const MF_DECORATE *dec)
{
    DEV(h);
    if (!text) return ERR_PARAM;
    append(&d->scn_prints, tn, format("text font %u scale 0x%X attr 0x%X: %s", dec ? dec->wFont : 1u,
                                      dec ? dec->wFontSize : 0x11u, dec ? (unsigned)dec->dwAttribute : 0u, text));
    return SUCCESS;
}

EXPORT int BiSCNPrintMemoryImage(int32_t h, uint32_t tn, const uint8_t *data, uint32_t size)
{
    DEV(h);
    PIX *pix = data ? pixReadMem(data, size) : 0;
    if (!pix) return ERR_IMAGE_UNKNOWNFORMAT;
    append(&d->scn_prints, tn, format("image %dx%d", pixGetWidth(pix), pixGetHeight(pix)));
    pixDestroy(&pix);
    return SUCCESS;
}

/* Prints a document's endorsement when MFPrint is set: its three lines (or those of
 * UpdateEndorseText), then what SCNPrintText / SCNPrintMemoryImage added for the transaction. */
int print_endorsement(struct device *d, uint32_t tn)
{
    MF_PRINT *p = d->print;
    if (!p) return SUCCESS;
    int32_t (*start)(int32_t, const char *) = d->start_endorse_cb, (*end)(int32_t, const char *) = d->end_endorse_cb;
    if (start) start((int32_t)tn, d->path);
    for (int i = 0; i < 3; i++) {
        const char *text = d->endorse_override ? d->endorse_text[i] : p->lpString[i];
        if (!text || !*text) continue;
        device_log(d, "endorse %u line %d type %u direction %u font %d scale 0x%X attr 0x%X: %s", tn, i + 1,
                   p->bPrintType, d->set.endorse_direction,
                   d->endorse_override ? d->endorse_font[i] : p->wFont[i],
                   (unsigned)(uint16_t)(d->endorse_override ? d->endorse_size[i] : p->wFontSize[i]),
                   (unsigned)(d->endorse_override ? d->endorse_attr[i] : p->dwAttribute[i]), text);
    }
    for (struct print_item *i = d->scn_prints; i; i = i->next)
        if (i->transaction == tn) device_log(d, "endorse %u %s", tn, i->line);
    drop(&d->scn_prints, 0, tn);
    if (end) end((int32_t)tn, d->path);
    return SUCCESS;
}

/* ---- templates: "name x y width height [unit rotate]" a line ---- */

EXPORT int BiLoadTemplatePrintArea(int32_t h, const char *file, int32_t *count)
{
    DEV(h);
    *count = 0;
    char *text = file ? read_file(file, 0) : 0;
    if (!text) return ERR_NOT_FOUND;
    struct template_area *areas = 0;
    int n = 0, err = SUCCESS;
    for (char *save, *line = strtok_r(text, "\r\n", &save); line; line = strtok_r(0, "\r\n", &save)) {
        while (isspace((unsigned char)*line)) line++;
        if (!*line || *line == '#') continue;
        struct template_area a = {0};
        unsigned x, y, w, ht, unit = 0, rotate = 0;
        int k = sscanf(line, "%63s %u %u %u %u %u %u", a.name, &x, &y, &w, &ht, &unit, &rotate);
        if (k < 5 || unit > 1 || rotate % 90 || rotate > 270) { err = ERR_PARAM; break; }
        a.info = (MF_PRINTAREAINFO){(uint16_t)x, (uint16_t)y, (uint16_t)w, (uint16_t)ht, (uint8_t)unit, (uint16_t)rotate};
        areas = realloc(areas, sizeof *areas * (size_t)(n + 1));
        areas[n++] = a;
    }
    free(text);
    if (err) { free(areas); return err; }
    free(d->areas);
    d->areas = areas;
    d->area_count = n;
    *count = n;
    return SUCCESS;
}

EXPORT int BiSetTemplatePrintArea(int32_t h, int32_t mode, const char *name, MF_PRINTAREAINFO *info, uint32_t tn)
{
    DEV(h);
    if (mode == 0) {
        int i = 0;
        while (i < d->area_count && (!name || strcmp(d->areas[i].name, name))) i++;
        if (i == d->area_count) return ERR_NOT_FOUND;
        d->area = d->areas[i].info;
        if (info) *info = d->area;
    } else if (mode == 1) {
        if (!info) return ERR_PARAM;
        d->area = *info;
    } else {
        return ERR_PARAM;
    }
    d->area_selected = 1;
    d->area_transaction = tn;
    return SUCCESS;
}

EXPORT int BiTemplatePrint(int32_t h, int32_t mode)
{
    DEV(h);
    if (mode < 0 || mode > 3) return ERR_PARAM;
    if (mode == 0) return SUCCESS;
    d->area_selected = 0;
    if (mode == 1 || mode == 3)
        for (struct print_item *i = d->template_data; i; i = i->next) device_log(d, "%s", i->line);
    if (mode != 3) drop(&d->template_data, 1, 0);
    return SUCCESS;
}

EXPORT int BiClearTemplatePrintData(int32_t h, uint32_t tn)
{
    DEV(h);
    int found = 0;
    for (struct print_item *i = d->template_data; i; i = i->next) found |= i->transaction == tn;
    if (!found) return ERR_NOT_FOUND;
    drop(&d->template_data, 0, tn);
    return SUCCESS;
}

/* A cut sheet gets the buffered prints. */
void print_cutsheet_sheet(struct device *d, uint32_t tn)
{
    for (struct print_item *i = d->held; i; i = i->next) device_log(d, "cut sheet %u %s", tn, i->line);
}

void print_close(struct device *d)
{
    drop(&d->held, 1, 0);
    drop(&d->template_data, 1, 0);
    drop(&d->scn_prints, 1, 0);
    free(d->areas);
    d->areas = 0;
}
