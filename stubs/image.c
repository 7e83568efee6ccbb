/*
 * STAND-IN for the native driver EpsStmApiWrapper.dll of a Mivolix check scanner / bank printer:
 * images (leptonica), barcodes (zbar), OCR-A/OCR-B text (tesseract) and the image store
 * (BiESCN*). See stubs/README.md.
 */
#define _GNU_SOURCE
#include "stub.h"
#include <stdlib.h>
#include <stddef.h>
#include <string.h>
#include <sys/stat.h>
#include <leptonica/allheaders.h>
#include <zbar.h>
#include <tesseract/capi.h>

#define DEV(h) struct device *d = get_device(h); if (!d) return ERR_HANDLE
#define MAX_STORED 100
#define MAX_CROP_AREAS 10

struct stored_image {
    int32_t index;
    char id[64], tag[256], file[1200];
    uint8_t *data;
    size_t size;
    struct stored_image *next;
};

/* Encodes an image in the format, colour depth and threshold of the device's settings. */
int encode_image(struct device *d, PIX *src, int dpi, uint8_t **out, uint32_t *size)
{
    int res = pixGetXRes(src) > 0 ? pixGetXRes(src) : 200;
    PIX *scaled = dpi != res ? pixScale(src, (float)dpi / res, (float)dpi / res) : pixClone(src);
    PIX *pix;
    if (d->set.color_depth == 24) pix = pixConvertTo32(scaled);
    else if (d->set.color_depth == 8) pix = pixConvertTo8(scaled, 0);
    else pix = pixConvertTo1(scaled, d->set.threshold == -128 ? 128 : 128 + d->set.threshold);
    pixDestroy(&scaled);
    if (!pix) return ERR_IMAGE_FILEREAD;
    pixSetResolution(pix, dpi, dpi);
    l_uint8 *data = 0;
    size_t n = 0;
    int ok;
    switch (d->set.image_format) {
    case 2: case 3: ok = pixWriteMem(&data, &n, pix, IFF_BMP); break;
    case 5: case 6: case 7: {
        PIX *p8 = pixGetDepth(pix) == 1 ? pixConvertTo8(pix, 0) : pixClone(pix);
        ok = pixWriteMemJpeg(&data, &n, p8, d->set.image_format == 5 ? 90 : d->set.image_format == 6 ? 75 : 50, 0);
        pixDestroy(&p8);
        break;
    }
    case 8: ok = pixWriteMem(&data, &n, pix, pixGetDepth(pix) == 1 ? IFF_TIFF_G4 : IFF_TIFF_JPEG); break;
    default: ok = pixWriteMem(&data, &n, pix, pixGetDepth(pix) == 1 ? IFF_TIFF_G4 : IFF_TIFF); break;
    }
    pixDestroy(&pix);
    if (ok != 0 || !data) return ERR_IMAGE_FILEREAD;
    *out = malloc(n);
    memcpy(*out, data, n);
    *size = (uint32_t)n;
    lept_free(data);
    return SUCCESS;
}

/* IQA: undersize (under 5.5 x 2.5 inch), oversize (over 9.25 x 4.25 inch), too light (under
 * 0.2% of pixels dark), too dark (over half of pixels dark); other enabled tests: not tested. */
int measure_iqa(PIX *pix, const MF_IQA *iqa, MF_IQA_RESULT *r)
{
    int failed = 0, res = pixGetXRes(pix) > 0 ? pixGetXRes(pix) : 200;
    float w = (float)pixGetWidth(pix) / res, h = (float)pixGetHeight(pix) / res;
    PIX *p8 = pixConvertTo8(pix, 0);
    NUMA *hist = pixGetGrayHistogram(p8, 1);
    float dark = 0, total = (float)pixGetWidth(p8) * pixGetHeight(p8);
    for (int i = 0; i < 128; i++) { float v; numaGetFValue(hist, i, &v); dark += v; }
    numaDestroy(&hist);
    pixDestroy(&p8);
    dark /= total;
    for (int t = 0; t < IQA_TESTS; t++) {
        int fail;
        if (!iqa->bTest[t]) { r->bResult[t] = 0; continue; }
        switch (t) {
        case IQA_UNDERSIZE: fail = w < 5.5f || h < 2.5f; break;
        case IQA_OVERSIZE: fail = w > 9.25f || h > 4.25f; break;
        case IQA_TOOLIGHT: fail = dark < 0.002f; break;
        case IQA_TOODARK: fail = dark > 0.5f; break;
        default: r->bResult[t] = 0; continue;
        }
        r->bResult[t] = fail ? 2 : 1;
        failed |= fail;
    }
    r->iRet = failed ? ERR_SCN_IQA : SUCCESS;
    return r->iRet;
}

static uint32_t symbol_of(zbar_symbol_type_t t)
{
    switch (t) {
    case ZBAR_CODABAR: return 1;
    case ZBAR_CODE128: return 2;
    case ZBAR_CODE39: return 4;
    case ZBAR_I25: return 8;
    case ZBAR_EAN13: case ZBAR_EAN8: return 16;
    case ZBAR_UPCA: return 32;
    case ZBAR_UPCE: return 64;
    case ZBAR_DATABAR_EXP: return 512;
    default: return 0;
    }
}

static uint8_t direction_of(zbar_orientation_t o)
{
    switch (o) {
    case ZBAR_ORIENT_RIGHT: return 2;
    case ZBAR_ORIENT_DOWN: return 3;
    case ZBAR_ORIENT_LEFT: return 4;
    default: return 1;
    }
}

/* Decodes the barcodes of one area (in pixels from the info's origin corner; all zero: the whole
 * image), keeping those of the info's symbols and direction; appends them to *list. */
static int decode_area(PIX *pix, const BARCODE_INFO *info, uint32_t mask, BARCODE_DATA **list, int *count)
{
    int W = pixGetWidth(pix), H = pixGetHeight(pix);
    int x0 = 0, y0 = 0, x1 = W, y1 = H, found = 0;
    if (info && (info->wStartX || info->wStartY || info->wEndX || info->wEndY)) {
        x0 = info->wStartX; x1 = info->wEndX; y0 = info->wStartY; y1 = info->wEndY;
        if (info->bOrigin == 2 || info->bOrigin == 3) { int t = W - x1; x1 = W - x0; x0 = t; }
        if (info->bOrigin == 1 || info->bOrigin == 3) { int t = H - y1; y1 = H - y0; y0 = t; }
    }
    BOX *box = boxCreate(x0, y0, x1 - x0, y1 - y0);
    PIX *clip = pixClipRectangle(pix, box, 0);
    boxDestroy(&box);
    if (!clip) return 0;
    PIX *p8 = pixConvertTo8(clip, 0);
    pixDestroy(&clip);
    int w = pixGetWidth(p8), h = pixGetHeight(p8), wpl = pixGetWpl(p8);
    l_uint32 *rows = pixGetData(p8);
    uint8_t *gray = malloc((size_t)w * h);
    for (int y = 0; y < h; y++)
        for (int x = 0; x < w; x++) gray[(size_t)y * w + x] = (uint8_t)GET_DATA_BYTE(rows + y * wpl, x);
    pixDestroy(&p8);

    zbar_image_scanner_t *scanner = zbar_image_scanner_create();
    zbar_image_scanner_set_config(scanner, 0, ZBAR_CFG_ENABLE, 1);
    zbar_image_t *img = zbar_image_create();
    zbar_image_set_format(img, zbar_fourcc('Y', '8', '0', '0'));
    zbar_image_set_size(img, (unsigned)w, (unsigned)h);
    zbar_image_set_data(img, gray, (unsigned long)w * h, 0);
    zbar_scan_image(scanner, img);
    for (const zbar_symbol_t *s = zbar_image_first_symbol(img); s; s = zbar_symbol_next(s)) {
        uint32_t sym = symbol_of(zbar_symbol_get_type(s));
        uint8_t dir = direction_of(zbar_symbol_get_orientation(s));
        if (!(sym & mask) || (info && info->bDirection && info->bDirection != dir)) continue;
        int minx = w, miny = h, maxx = 0, maxy = 0;
        for (unsigned i = 0; i < zbar_symbol_get_loc_size(s); i++) {
            int x = zbar_symbol_get_loc_x(s, i), y = zbar_symbol_get_loc_y(s, i);
            if (x < minx) minx = x;
            if (x > maxx) maxx = x;
            if (y < miny) miny = y;
            if (y > maxy) maxy = y;
        }
        *list = realloc(*list, sizeof(BARCODE_DATA) * (size_t)(*count + 1));
        BARCODE_DATA *b = &(*list)[(*count)++];
        b->dwSymbol = sym;
        b->bDirection = dir;
        b->wStartX = (uint16_t)(x0 + minx); b->wStartY = (uint16_t)(y0 + miny);
        b->wEndX = (uint16_t)(x0 + maxx); b->wEndY = (uint16_t)(y0 + maxy);
        b->dwDataSize = zbar_symbol_get_data_length(s);
        b->pData = malloc(b->dwDataSize ? b->dwDataSize : 1);
        memcpy(b->pData, zbar_symbol_get_data(s), b->dwDataSize);
        found++;
    }
    zbar_image_destroy(img);
    zbar_image_scanner_destroy(scanner);
    free(gray);
    return found;
}

/* Decodes within each info that names symbols (none names any: the whole image, every symbol).
 * The list and each datum are malloc'd: the library frees them. */
int decode_barcodes(PIX *pix, MF_BARCODE *bc)
{
    BARCODE_DATA *list = 0;
    int count = 0, used = 0;
    for (int i = 0; i < 5; i++) {
        BARCODE_INFO *info = &bc->stInfo[i];
        if (!info->dwSymbolMask) continue;
        used = 1;
        int n = decode_area(pix, info, info->dwSymbolMask, &list, &count);
        info->iRet = n ? SUCCESS : ERR_BARCODE_NODATA;
        info->bStatus = (uint8_t)n;
    }
    if (!used) decode_area(pix, 0, 0xFFFFFFFF, &list, &count);
    if (count > 255) count = 255;
    bc->bDataCount = (uint8_t)count;
    bc->lpData = list;
    bc->iRet = count ? SUCCESS : ERR_BARCODE_NODATA;
    return bc->iRet;
}

EXPORT int BiDecodeBarcode(int32_t h, const char *file, MF_BARCODE *bc)
{
    DEV(h);
    (void)d;
    if (!bc || !file) return ERR_PARAM;
    PIX *pix = pixRead(file);
    if (!pix) return ERR_IMAGE_FILEOPEN;
    int err = decode_barcodes(pix, bc);
    pixDestroy(&pix);
    return err;
}

EXPORT int BiDecodeBarcodeMemory(int32_t h, const uint8_t *data, uint32_t size, MF_BARCODE *bc)
{
    DEV(h);
    (void)d;
    if (!bc || !data) return ERR_PARAM;
    PIX *pix = pixReadMem(data, size);
    if (!pix) return ERR_IMAGE_UNKNOWNFORMAT;
    int err = decode_barcodes(pix, bc);
    pixDestroy(&pix);
    return err;
}

/* ---- OCR-A / OCR-B ---- */

static const char *ocr_chars(uint8_t type)
{
    switch (type & 0x0F) {
    case 0x01: return (type & 0x20) ? "0123456789<>#+-*/" : "0123456789";
    case 0x02: return "ABCDEFGHIJKLMNOPQRSTUVWXYZ";
    case 0x07: return "ABCDEFGHIJKLMNPQRSTUVWXYZ0123456789";
    case 0x0b: return "ABCDEFGHIJKLMNOPQRSTUVWXYZ123456789";
    default: return "ABCDEFGHIJKLMNOPQRSTUVWXYZ0123456789";
    }
}

EXPORT int BiGetOcrABText(int32_t h, uint32_t transaction, uint8_t source, const char *file, MF_OCRAB *o)
{
    DEV(h);
    if (!o || source > 1) return ERR_PARAM;
    PIX *pix = 0;
    if (source == 1) {
        if (!file || !(pix = pixRead(file))) return ERR_IMAGE_FILEOPEN;
    } else {
        int err = document_image(d, transaction, 0, &pix);
        if (err) return err;
    }
    int W = pixGetWidth(pix), H = pixGetHeight(pix), res = pixGetXRes(pix) > 0 ? pixGetXRes(pix) : 200;
    if (!(o->wLeft == 0xFFFF && o->wTop == 0xFFFF && o->wRight == 0xFFFF && o->wBottom == 0xFFFF)) {
        /* area in mm, or in 0.1 inch, from the corner SetOcrABAreaOrigin names */
        float unit = o->bMeasure ? res / 10.0f : res / 25.4f;
        int x0 = (int)(o->wLeft * unit), x1 = (int)(o->wRight * unit);
        int y0 = (int)(o->wTop * unit), y1 = (int)(o->wBottom * unit);
        uint8_t origin = d->set.ocr_origin;
        if (origin == 2 || origin == 3) { int t = W - x1; x1 = W - x0; x0 = t; }
        if (origin == 1 || origin == 3) { int t = H - y1; y1 = H - y0; y0 = t; }
        BOX *box = boxCreate(x0, y0, x1 - x0, y1 - y0);
        PIX *clip = pixClipRectangle(pix, box, 0);
        boxDestroy(&box);
        pixDestroy(&pix);
        if (!clip) return ERR_PARAM;
        pix = clip;
    }
    int quads = o->bDirection == 2 ? 3 : o->bDirection == 3 ? 2 : o->bDirection == 4 ? 1 : 0;
    if (quads) { PIX *r = pixRotateOrth(pix, quads); pixDestroy(&pix); pix = r; }
    TessBaseAPI *api = TessBaseAPICreate();
    if (TessBaseAPIInit3(api, 0, "eng") != 0) { TessBaseAPIDelete(api); pixDestroy(&pix); return ERR_NOT_SUPPORT; }
    TessBaseAPISetVariable(api, "tessedit_char_whitelist", ocr_chars(o->bOcrType));
    TessBaseAPISetPageSegMode(api, PSM_SINGLE_BLOCK);
    TessBaseAPISetImage2(api, pix);
    char *text = TessBaseAPIGetUTF8Text(api);
    int *conf = TessBaseAPIAllWordConfidences(api), partial = 0;
    for (int i = 0; conf && conf[i] >= 0; i++) partial |= conf[i] < 50;    /* a word read only in part */
    TessDeleteIntArray(conf);
    int pos = 0;
    for (char *c = text; c && *c && pos < 255; c++) {
        if (*c == '\n') { if (pos && o->szOcrText[pos - 1] != ' ') o->szOcrText[pos++] = ' '; continue; }
        if (*c == ' ' && !o->bSpaceHandling) continue;
        o->szOcrText[pos++] = *c;
    }
    while (pos && o->szOcrText[pos - 1] == ' ') pos--;
    o->szOcrText[pos] = 0;
    TessDeleteText(text);
    TessBaseAPIEnd(api);
    TessBaseAPIDelete(api);
    pixDestroy(&pix);
    o->bResult = (uint8_t)partial;
    o->iRet = pos ? SUCCESS : ERR_DATA_INVALID;
    return o->iRet;
}

/* ---- image store ---- */

static int store_type = -1;     /* BiESCNEnable: 0 memory, 1 files; -1 not enabled */
static int stored_files;        /* numbers each stored file, so that each image has its own */

EXPORT int BiESCNEnable(uint8_t type)
{
    if (type > 1) return ERR_PARAM;
    store_type = type;
    return SUCCESS;
}

EXPORT int BiESCNDefineCropArea(int32_t h, uint8_t id, uint16_t sx, uint16_t sy, uint16_t ex, uint16_t ey)
{
    DEV(h);
    if (id < 1 || id > MAX_CROP_AREAS) return ERR_CROPAREAID;
    if (sx >= ex || sy >= ey) return ERR_PARAM;
    d->set.escn_crop_used[id] = 1;
    d->set.escn_crop[id][0] = sx; d->set.escn_crop[id][1] = sy;
    d->set.escn_crop[id][2] = ex; d->set.escn_crop[id][3] = ey;
    return SUCCESS;
}

static int stored_count(struct device *d)
{
    int n = 0;
    for (struct stored_image *s = d->store; s; s = s->next) n++;
    return n;
}

EXPORT int BiESCNStoreImage(int32_t h, int32_t index, const char *id, const char *tag, uint8_t crop)
{
    DEV(h);
    if (store_type < 0) return ERR_ENABLE;
    if (crop < 1 || crop > MAX_CROP_AREAS || !d->set.escn_crop_used[crop]) return ERR_CROPAREAID;
    if (stored_count(d) >= MAX_STORED) return ERR_ENTRY_OVER;
    PIX *pix;
    int err = last_document_image(d, &pix);
    if (err) return err;
    uint16_t *a = d->set.escn_crop[crop];
    BOX *box = boxCreate(a[0], a[1], a[2] - a[0], a[3] - a[1]);
    PIX *clip = pixClipRectangle(pix, box, 0);
    boxDestroy(&box);
    pixDestroy(&pix);
    if (!clip) return ERR_CROPAREAID;
    if (d->set.escn_rotate) { PIX *r = pixRotateOrth(clip, 1); pixDestroy(&clip); clip = r; }
    l_uint8 *data = 0;
    size_t n = 0;
    pixWriteMem(&data, &n, clip, pixGetDepth(clip) == 1 ? IFF_TIFF_G4 : IFF_TIFF);
    pixDestroy(&clip);
    struct stored_image *s = calloc(1, sizeof *s);
    s->index = index;
    snprintf(s->id, sizeof s->id, "%s", id ? id : "");
    snprintf(s->tag, sizeof s->tag, "%s", tag ? tag : "");
    s->size = n;
    if (store_type == 1) {
        snprintf(s->file, sizeof s->file, "%s/store", d->path);
        mkdir(s->file, 0777);
        snprintf(s->file, sizeof s->file, "%s/store/%d_%s_%d.tif", d->path, index, s->id, ++stored_files);
        FILE *f = fopen(s->file, "wb");
        if (!f) { free(s); lept_free(data); return ERR_ACCESS; }
        fwrite(data, 1, n, f);
        fclose(f);
    } else {
        s->data = malloc(n);
        memcpy(s->data, data, n);
    }
    lept_free(data);
    s->next = d->store;
    d->store = s;
    return SUCCESS;
}

/* An image matches when every key given (index not 0, ID and tag not empty) is its own. */
static int matches(struct stored_image *s, int32_t index, const char *id, const char *tag)
{
    return (!index || s->index == index) && (!id || !*id || !strcmp(s->id, id))
        && (!tag || !*tag || !strcmp(s->tag, tag));
}

EXPORT int BiESCNRetrieveImage(int32_t h, int32_t index, const char *id, const char *tag, int32_t *size, uint8_t *buf)
{
    DEV(h);
    struct stored_image *s = d->store;
    while (s && !matches(s, index, id, tag)) s = s->next;
    if (!s) return ERR_NOT_FOUND;
    if ((size_t)*size < s->size) { *size = (int32_t)s->size; return ERR_BUFFER_OVER_FLOW; }
    if (s->data) {
        memcpy(buf, s->data, s->size);
    } else {
        size_t n;
        char *data = read_file(s->file, &n);
        if (!data) return ERR_IMAGE_FILEREAD;
        memcpy(buf, data, n < s->size ? n : s->size);
        free(data);
    }
    *size = (int32_t)s->size;
    return SUCCESS;
}

EXPORT int BiESCNClearImage(int32_t h, uint8_t flag, int32_t index, const char *id, const char *tag)
{
    DEV(h);
    if (flag > 3) return ERR_PARAM;
    int cleared = 0;
    for (struct stored_image **p = &d->store; *p;) {
        struct stored_image *s = *p;
        int hit = flag == 0 || (flag == 1 && s->index == index) || (flag == 2 && id && !strcmp(s->id, id))
            || (flag == 3 && tag && !strcmp(s->tag, tag));
        if (!hit) { p = &s->next; continue; }
        *p = s->next;
        if (s->file[0]) remove(s->file);
        free(s->data);
        free(s);
        cleared++;
    }
    return (cleared || flag == 0) ? SUCCESS : ERR_NOT_FOUND;
}

void image_close(struct device *d)
{
    while (d->store) {
        struct stored_image *s = d->store;
        d->store = s->next;
        free(s->data);
        free(s);
    }
}

EXPORT int BiESCNGetRemainingImages(int32_t h, uint8_t *n) { DEV(h); *n = (uint8_t)(MAX_STORED - stored_count(d)); return SUCCESS; }
EXPORT int BiESCNGetMaxCropAreas(int32_t h, uint8_t *n) { DEV(h); *n = MAX_CROP_AREAS; return SUCCESS; }

EXPORT int BiESCNSetAutoSize(int32_t h, uint8_t v) { DEV(h); if (v > 1) return ERR_PARAM; d->set.escn_autosize = v; return SUCCESS; }
EXPORT int BiESCNGetAutoSize(int32_t h, uint8_t *v) { DEV(h); *v = d->set.escn_autosize; return SUCCESS; }
EXPORT int BiESCNSetCutSize(int32_t h, uint16_t v) { DEV(h); d->set.escn_cutsize = v; return SUCCESS; }
EXPORT int BiESCNGetCutSize(int32_t h, uint16_t *v) { DEV(h); *v = d->set.escn_cutsize; return SUCCESS; }
EXPORT int BiESCNSetRotate(int32_t h, uint8_t v) { DEV(h); if (v > 1) return ERR_PARAM; d->set.escn_rotate = v; return SUCCESS; }
EXPORT int BiESCNGetRotate(int32_t h, uint8_t *v) { DEV(h); *v = d->set.escn_rotate; return SUCCESS; }
EXPORT int BiESCNSetDeSkew(int32_t h, uint16_t v) { DEV(h); if (v > 45) return ERR_PARAM; d->set.escn_deskew = v; return SUCCESS; }
EXPORT int BiESCNGetDeSkew(int32_t h, uint16_t *v) { DEV(h); *v = d->set.escn_deskew; return SUCCESS; }
EXPORT int BiESCNSetDocumentSize(int32_t h, uint16_t w, uint16_t ht) { DEV(h); d->set.escn_doc_width = w; d->set.escn_doc_height = ht; return SUCCESS; }
EXPORT int BiESCNGetDocumentSize(int32_t h, uint16_t *w, uint16_t *ht) { DEV(h); *w = d->set.escn_doc_width; *ht = d->set.escn_doc_height; return SUCCESS; }
