/*
 * STAND-IN for the native driver EpsStmApiWrapper.dll of a Mivolix check scanner / bank printer:
 * scanning documents from the device folder's feeder (BiSCNMICRFunction and friends), MICR
 * parsing, results by transaction number. See stubs/README.md.
 */
#define _GNU_SOURCE
#include "stub.h"
#include <stdlib.h>
#include <stddef.h>
#include <string.h>
#include <ctype.h>
#include <unistd.h>
#include <dirent.h>
#include <time.h>
#include <sys/stat.h>
#include <leptonica/allheaders.h>

int SetEvent(void *h);
int ResetEvent(void *h);

#define DEV(h) struct device *d = get_device(h); if (!d) return ERR_HANDLE

struct document {
    uint32_t transaction;
    int micr_read, has_micr;
    char micr_line[256];
    PIX *pix[2];
    uint8_t *data[2];
    uint32_t size[2];
    int iqa_done;
    MF_IQA_RESULT iqa;
    BARCODE_DATA *bars;
    int bar_count, bar_done;
    struct document *next;
};

/* The parameters one run works with. */
struct params {
    MF_BASE *base;
    MF_MICR *micr;
    MF_SCAN *scan[2];
    MF_PROCESS *process;
    MF_IQA *iqa;
    MF_BARCODE *barcode[2];
};


static void status(struct device *d, uint32_t tn, int main_status, int sub)
{
    int32_t (*cb)(int32_t, int16_t, int16_t, const char *) = d->scn_cb;
    if (cb) cb((int32_t)tn, (int16_t)main_status, (int16_t)sub, d->path);
}

static struct document *find_document(struct device *d, uint32_t tn)
{
    struct document *doc = d->docs;
    while (doc && doc->transaction != tn) doc = doc->next;
    return doc;
}

/* Hands a copy of a document's image of one side to the caller's structure; the library frees it. */
static int deliver_image(struct document *doc, int side, MF_SCAN *s)
{
    if (!doc->data[side]) return s->iRet = ERR_NO_IMAGE;
    s->lpbImage = malloc(doc->size[side]);
    memcpy(s->lpbImage, doc->data[side], doc->size[side]);
    s->dwImageSize = doc->size[side];
    return s->iRet = SUCCESS;
}

/* ---- MICR ---- */

static int aba_valid(const char *t)
{
    static const int w[] = {3, 7, 1};
    int sum = 0;
    for (int i = 0; i < 9; i++) sum += (t[i] - '0') * w[i % 3];
    return sum % 10 == 0;
}

/* Copies the digits (and dashes, from the letter D) of line[from, to) into out. */
static void field(const char *line, const char *from, const char *to, char *out)
{
    int n = 0;
    (void)line;
    for (const char *c = from; c < to && n < 31; c++) {
        if (isdigit((unsigned char)*c)) out[n++] = *c;
        else if (*c == 'D') out[n++] = '-';
    }
    out[n] = 0;
}

/* Parses an E-13B line: T transit, U on-us, A amount, D dash (see stubs/README.md). */
static int parse_micr(const char *line, MF_MICR *m)
{
    const char *t1 = strchr(line, 'T'), *t2 = t1 ? strchr(t1 + 1, 'T') : 0;
    if (!t2) {
        m->bCheckType = 99;
        m->bCountryCode = 99;
        return ERR_MICR_PARSE;
    }
    field(line, t1 + 1, t2, m->szTransitNumber);
    /* auxiliary on-us before the transit: serial number of a business check */
    const char *u1 = strchr(line, 'U'), *epc_from = line;
    int business = u1 && u1 < t1;
    if (business) {
        const char *u2 = strchr(u1 + 1, 'U');
        if (u2 && u2 < t1) {
            field(line, u1 + 1, u2, m->szSerialNumber);
            epc_from = u2 + 1;
        }
    }
    char epc[32];
    field(line, epc_from, t1, epc);
    if (epc[0]) snprintf(m->szEPC, sizeof m->szEPC, "%c", epc[strlen(epc) - 1]);
    /* on-us: account, then the serial number after its U on a personal check */
    const char *a1 = strchr(t2, 'A'), *end = a1 ? a1 : line + strlen(line);
    const char *u = t2 + 1;
    while (u < end && *u != 'U') u++;
    field(line, t2 + 1, u, m->szAccountNumber);
    if (u < end && !business) field(line, u + 1, end, m->szSerialNumber);
    if (a1) {
        const char *a2 = strchr(a1 + 1, 'A');
        field(line, a1 + 1, a2 ? a2 : line + strlen(line), m->szAmount);
    }
    const char *t = m->szTransitNumber;
    if (strlen(t) == 9 && !strchr(t, '-') && aba_valid(t)) {
        m->bCountryCode = 1;
        snprintf(m->szBankNumber, sizeof m->szBankNumber, "%.4s", t + 4);
    } else if (strlen(t) == 9 && t[5] == '-') {
        m->bCountryCode = 2;
        snprintf(m->szBankNumber, sizeof m->szBankNumber, "%s", t + 6);
    } else {
        m->bCountryCode = 99;
    }
    m->bCheckType = business ? 2 : 1;
    return SUCCESS;
}

/* Writes a document's MICR result into a caller's structure, as the settings now say. */
static int deliver_micr(struct device *d, struct document *doc, MF_MICR *m)
{
    memset(&m->bStatus, 0, sizeof *m - offsetof(MF_MICR, bStatus));
    int ret = SUCCESS;
    if (!doc->has_micr) {
        m->bStatus = 1;
        return m->iRet = ERR_MICR_NODATA;
    }
    int n = 0, bad = 0;
    for (const char *c = doc->micr_line; *c && n < 255; c++) {
        if (*c == ' ' && d->set.micr_clear_spaces) continue;
        bad += *c == '?';
        m->szMicrStr[n++] = *c;
    }
    m->szMicrStr[n] = 0;
    if (bad) {
        m->bStatus = 2;
        if (d->set.micr_detail_select) m->bDetail = (uint8_t)bad;
        if (d->set.micr_error_select) ret = ERR_MICR_BADDATA;
    }
    if (m->blParsing && !(bad && d->set.micr_char_select == 0)) {
        int r = parse_micr(m->szMicrStr, m);
        if (r && !ret) ret = r;
    }
    return m->iRet = ret;
}

/* ---- the feeder ---- */

static int base_name(const char *file, char *name)
{
    const char *dot = strchr(file, '.');
    size_t n = dot ? (size_t)(dot - file) : strlen(file);
    if (file[0] == '.' || n >= 255) return 0;
    memcpy(name, file, n);
    name[n] = 0;
    return 1;
}

/* Takes the first document of the feeder in name order, waiting up to wait_ms for one. */
static int next_document(struct device *d, char *name, int wait_ms)
{
    char path[1100];
    snprintf(path, sizeof path, "%s/feeder", d->path);
    struct timespec start;
    clock_gettime(CLOCK_MONOTONIC, &start);
    for (;;) {
        DIR *dir = opendir(path);
        struct dirent *e;
        char best[256] = "", cand[256];
        while (dir && (e = readdir(dir)))
            if (base_name(e->d_name, cand) && (!best[0] || strcmp(cand, best) < 0)) strcpy(best, cand);
        if (dir) closedir(dir);
        if (best[0]) { strcpy(name, best); return SUCCESS; }
        if (d->cancel) return ERR_ABORT;
        if (elapsed_ms(&start) >= wait_ms) return ERR_PAPERINSERT_TIMEOUT;
        usleep(10000);
    }
}

/* The file of the feeder named NAME.SUFFIX or NAME.SUFFIX.EXT; 0 when none. */
static int feeder_file(struct device *d, const char *name, const char *suffix, char *out)
{
    char path[1100], cand[256];
    snprintf(path, sizeof path, "%s/feeder", d->path);
    DIR *dir = opendir(path);
    struct dirent *e;
    size_t n = strlen(name) + 1 + strlen(suffix);
    int found = 0;
    while (!found && dir && (e = readdir(dir))) {
        if (!base_name(e->d_name, cand) || strcmp(cand, name) || strncmp(e->d_name + strlen(name) + 1, suffix, strlen(suffix))) continue;
        if (e->d_name[n] == 0 || e->d_name[n] == '.') {
            snprintf(out, 1100, "%s/%s", path, e->d_name);
            found = 1;
        }
    }
    if (dir) closedir(dir);
    return found;
}

/* Moves the document's files to a pocket (main or sub); no pocket: the document stays. */
static void eject(struct device *d, const char *name, const char *pocket)
{
    char path[1100], to[1200], from[1200], cand[256];
    if (!pocket) return;
    snprintf(to, sizeof to, "%s/%s", d->path, pocket);
    mkdir(to, 0777);
    snprintf(path, sizeof path, "%s/feeder", d->path);
    DIR *dir = opendir(path);
    struct dirent *e;
    while (dir && (e = readdir(dir))) {
        if (!base_name(e->d_name, cand) || strcmp(cand, name)) continue;
        snprintf(from, sizeof from, "%s/%s", path, e->d_name);
        snprintf(to, sizeof to, "%s/%s/%s", d->path, pocket, e->d_name);
        rename(from, to);
    }
    if (dir) closedir(dir);
}

/* MfEjectType (0 discharge, 1 release) or MfEject (0x22 main, 0x24 sub, 0x28 no eject). */
static const char *pocket_of(int v)
{
    return (v == 1 || v == 0x24) ? "sub" : v == 0x28 ? 0 : "main";
}

static int dup_barcodes(const BARCODE_DATA *from, int n, BARCODE_DATA **to)
{
    *to = n ? malloc(sizeof(BARCODE_DATA) * (size_t)n) : 0;
    for (int i = 0; i < n; i++) {
        (*to)[i] = from[i];
        (*to)[i].pData = malloc(from[i].dwDataSize ? from[i].dwDataSize : 1);
        memcpy((*to)[i].pData, from[i].pData, from[i].dwDataSize);
    }
    return n;
}

static void add_barcodes(struct document *doc, const MF_BARCODE *bc)
{
    BARCODE_DATA *copy;
    int n = dup_barcodes(bc->lpData, bc->bDataCount, &copy);
    doc->bars = realloc(doc->bars, sizeof(BARCODE_DATA) * (size_t)(doc->bar_count + n + 1));
    memcpy(doc->bars + doc->bar_count, copy, sizeof(BARCODE_DATA) * (size_t)n);
    doc->bar_count += n;
    doc->bar_done = 1;
    free(copy);
}

/* Processes the next document of the feeder; *stop is set when a run must not go on. */
static int process_document(struct device *d, struct params *p, int mode, int wait_ms, int *stop)
{
    char name[256], file[1100];
    int err = next_document(d, name, wait_ms);
    if (err) return err;
    uint32_t tn = d->transaction;
    struct document *doc = calloc(1, sizeof *doc);
    doc->transaction = tn;
    d->decision_set = 0;
    status(d, tn, MF_CHECKPAPER_PROCESS_START, SUCCESS);
    if (mode == MODE_POSTPRINT) print_endorsement(d, tn);
    if (mode == MODE_CUTSHEET) print_cutsheet_sheet(d, tn);
    status(d, tn, MF_DATARECEIVE_START, SUCCESS);

    int ret = SUCCESS, kind = 0, error_eject = p->base->wErrorEject, stamp = 0;
    if (p->micr && (!p->process || p->process->bPaperType == 1)) {
        doc->micr_read = 1;
        char *text = feeder_file(d, name, "micr", file) ? read_file(file, 0) : 0;
        if (text) {
            doc->has_micr = 1;
            snprintf(doc->micr_line, sizeof doc->micr_line, "%s", text);
            doc->micr_line[strcspn(doc->micr_line, "\r\n")] = 0;
            free(text);
        }
        int r = deliver_micr(d, doc, p->micr);
        d->micr_status = p->micr->bStatus;
        d->counters[0x3C]++;
        d->cumulative[0x3C]++;
        if (r) { ret = r; kind = r == ERR_MICR_NODATA ? 1 : 2; }
    }
    int scanned = 0;
    for (int side = 0; side < 2; side++) {
        MF_SCAN *s = p->scan[side];
        if (!s && !p->barcode[side] && !(side == 0 && p->iqa)) continue;
        int r = SUCCESS;
        PIX *src = 0;
        if (!feeder_file(d, name, side ? "back" : "front", file)) r = ERR_NO_IMAGE;
        else if (!(src = pixRead(file))) r = ERR_IMAGE_FILEREAD;
        else {
            int dpi = s && s->sResolution ? s->sResolution : 200;
            r = encode_image(d, src, dpi, &doc->data[side], &doc->size[side]);
            pixDestroy(&src);
            if (!r) doc->pix[side] = pixReadMem(doc->data[side], doc->size[side]);
            scanned = 1;
        }
        if (s) {
            s->iRet = r;
            if (!r) {
                free(s->lpbImage);  /* a previous document's image the library has not taken */
                deliver_image(doc, side, s);
            }
        }
        if (r && !ret) ret = r;
    }
    if (scanned) { d->counters[0x3D]++; d->cumulative[0x3D]++; }
    if (p->iqa && doc->pix[0]) {
        doc->iqa_done = 1;
        if (measure_iqa(doc->pix[0], p->iqa, &doc->iqa) && p->iqa->bErrorSelect) {
            if (!ret) { ret = ERR_SCN_IQA; kind = 3; }
            error_eject = p->iqa->bErrorEject;
            stamp |= p->iqa->bStamp;
        }
    }
    for (int side = 0; side < 2; side++) {
        MF_BARCODE *bc = p->barcode[side];
        if (!bc || !doc->pix[side]) continue;
        if (decode_barcodes(doc->pix[side], bc) && bc->bErrorSelect) {
            if (!ret) { ret = ERR_BARCODE_NODATA; kind = 4; }
            error_eject = bc->bErrorEject;
            stamp |= bc->bStamp;
        }
        add_barcodes(doc, bc);
    }
    doc->next = d->docs;
    d->docs = doc;
    status(d, tn, MF_DATARECEIVE_DONE, ret);
    if (mode != MODE_POSTPRINT && ret == SUCCESS) print_endorsement(d, tn);

    const char *pocket = pocket_of(ret ? error_eject : p->base->wSuccessEject);
    if (mode == MODE_CONTINUOUSLY && ret) {
        int setting = kind ? d->set.error_eject[kind] : -1;
        if (setting >= 0) pocket = setting == 1 ? "main" : "sub";
        if (setting <= 0) *stop = 1;
    }
    if (d->set.waterfall_mode == 2 && d->inherited_eject) pocket = pocket_of(d->inherited_eject);
    if (d->decision_set) {
        pocket = pocket_of(d->decision_eject);
        stamp = d->decision_stamp;
        if (d->decision_next == 3) *stop = 1;
        if (d->set.waterfall_mode == 2) d->inherited_eject = d->decision_eject;
    }
    if (stamp) device_log(d, "stamp %u", tn);
    if (!pocket) *stop = 1;
    eject(d, name, pocket);
    d->transaction += d->increment;
    status(d, tn, MF_CHECKPAPER_PROCESS_DONE, ret);
    return ret;
}

static int retransfer(struct device *d, uint16_t fn)
{
    struct document *doc = d->docs;
    if (!doc) return ERR_NOT_FOUND;
    if (fn == 2) return d->micr ? deliver_micr(d, doc, d->micr) : ERR_PARAM;
    MF_SCAN *s = fn == 3 ? d->scan_front : d->scan_back;
    int side = fn == 4;
    if (!s) return ERR_PARAM;
    return deliver_image(doc, side, s);
}

struct run { struct device *d; uint16_t fn; int mode; struct params p; };

static void *worker(void *arg)
{
    struct run *run = arg;
    struct device *d = run->d;
    struct params *p = &run->p;
    int ret = SUCCESS, stop = 0, timeout = p->base->dwTimeout;
    uint32_t tn = d->transaction;
    status(d, tn, MF_FUNCTION_START, SUCCESS);
    if (run->fn >= 2 && run->fn <= 4) {
        ret = retransfer(d, run->fn);
    } else if (run->mode == MODE_CONTINUOUSLY || run->mode == MODE_CUTSHEET) {
        int limit = run->mode == MODE_CUTSHEET ? d->set.cutsheet_number : d->set.number_of_documents;
        for (int n = 0; !stop; n++) {
            if (limit && n >= limit) break;
            int r = process_document(d, p, run->mode, n ? 0 : timeout, &stop);
            if (r == ERR_PAPERINSERT_TIMEOUT && n) break;
            if (r == ERR_PAPERINSERT_TIMEOUT || r == ERR_ABORT || stop) ret = r;
            if (r == ERR_PAPERINSERT_TIMEOUT || r == ERR_ABORT) break;
            if (d->cancel) { ret = ERR_ABORT; break; }
        }
    } else {
        ret = process_document(d, p, run->mode, timeout, &stop);
    }
    tn = d->docs ? d->docs->transaction : tn;
    if (ret) status(d, tn, MF_ERROR_OCCURED, ret);
    p->base->iRet = ret;
    snprintf(p->base->cPortName, sizeof p->base->cPortName, "%s", d->path);
    p->base->lphNotifyEvent = &d->event;
    free(run);
    __atomic_store_n(&d->busy, 0, __ATOMIC_SEQ_CST);
    status(d, tn, MF_FUNCTION_DONE, ret);
    SetEvent((void *)(intptr_t)d->event);
    return 0;
}

static int scan_run(struct device *d, uint16_t fn, int mode)
{
    if (__atomic_load_n(&d->busy, __ATOMIC_SEQ_CST)) return ERR_EXEC_FUNCTION;
    struct params p = {d->base, d->micr, {d->scan_front, d->scan_back}, d->process, d->iqa,
                       {d->barcode_front, d->barcode_back}};
    if (mode == MODE_CUTSHEET) {
        struct params cs = {d->cs_base, 0, {0, 0}, 0, 0, {0, 0}};
        if (d->set.cutsheet_scan == 0) { cs.scan[0] = d->cs_front; cs.scan[1] = d->cs_back; }
        p = cs;
    }
    if (!p.base) return ERR_PARAM;
    if (d->worker_joinable) pthread_join(d->worker, 0);
    d->worker_joinable = 0;
    struct run *run = malloc(sizeof *run);
    run->d = d;
    run->fn = fn;
    run->mode = mode;
    run->p = p;
    d->busy = 1;
    d->cancel = 0;
    d->inherited_eject = 0;
    ResetEvent((void *)(intptr_t)d->event);
    p.base->lphNotifyEvent = &d->event;
    pthread_create(&d->worker, 0, worker, run);
    d->worker_joinable = 1;
    return SUCCESS;
}

void scan_close(struct device *d)
{
    if (d->worker_joinable) pthread_join(d->worker, 0);
    d->worker_joinable = 0;
    while (d->docs) {
        struct document *doc = d->docs;
        d->docs = doc->next;
        for (int i = 0; i < 2; i++) { pixDestroy(&doc->pix[i]); free(doc->data[i]); }
        for (int i = 0; i < doc->bar_count; i++) free(doc->bars[i].pData);
        free(doc->bars);
        free(doc);
    }
}

/* ---- parameters ---- */

static void defaults(void *ptr, uint16_t fn)
{
    switch (fn) {
    case 0x30: {
        MF_BASE *b = ptr;
        b->dwTimeout = 5000;
        b->wErrorEject = 1;
        b->wSuccessEject = 0;
        memset(b->bBuzzerHz, 0, 3);
        memset(b->bBuzzerCount, 0, 3);
        b->bUseNVMemory = 0;
        break;
    }
    case 0x31: {
        MF_MICR *m = ptr;
        m->bFont = 0;
        m->bMicOcrSelect = 1;
        m->blParsing = 1;
        break;
    }
    case 0x32: case 0x33: ((MF_SCAN *)ptr)->sResolution = 200; break;
    case 0x34: {
        MF_PRINT *pr = ptr;
        pr->bPrintType = 0;
        pr->bSpeed = 0;
        pr->bDirection = 0;
        pr->bEndorsePrintMode = 0;
        break;
    }
    case 0x35: {
        MF_PROCESS *pc = ptr;
        pc->bActivationMode = 0;
        pc->bPaperType = 1;
        pc->bNearFullSelect = 0;
        break;
    }
    case 0x36: {
        MF_IQA *q = ptr;
        memset(&q->bErrorSelect, 0, sizeof *q - offsetof(MF_IQA, bErrorSelect));
        q->bErrorSelect = 1;
        q->bErrorEject = 0x24;
        q->bImageFormat = 1;
        q->bColorDepth = 8;
        q->bColor = 48;
        q->bExOption = 50;
        q->sResolution = 200;
        q->bTest[IQA_UNDERSIZE] = q->bTest[IQA_OVERSIZE] = q->bTest[IQA_TOOLIGHT] = q->bTest[IQA_TOODARK] = 1;
        break;
    }
    case 0x37: case 0x38: {
        MF_BARCODE *bc = ptr;
        memset(&bc->bErrorSelect, 0, offsetof(MF_BARCODE, bDataCount) - offsetof(MF_BARCODE, bErrorSelect));
        bc->bErrorEject = 0x22;
        bc->sResolution = 200;
        break;
    }
    }
}

static int set_param(struct device *d, void *ptr, uint16_t fn, int cutsheet)
{
    if (fn >= 0x30 && fn <= 0x38) {
        if (!ptr || (cutsheet && fn != 0x30 && fn != 0x32 && fn != 0x33)) return ERR_PARAM;
        defaults(ptr, fn);
        return SUCCESS;
    }
    if (cutsheet) {
        switch (fn) {
        case 0x10: if (!ptr) return ERR_PARAM; d->cs_base = ptr; d->cs_base->lphNotifyEvent = &d->event; return SUCCESS;
        case 0x12: if (!ptr) return ERR_PARAM; d->cs_front = ptr; return SUCCESS;
        case 0x13: if (!ptr) return ERR_PARAM; d->cs_back = ptr; return SUCCESS;
        case 0x20: d->cs_base = 0; d->cs_front = d->cs_back = 0; return SUCCESS;
        case 0x22: d->cs_front = 0; return SUCCESS;
        case 0x23: d->cs_back = 0; return SUCCESS;
        default: return ERR_PARAM;
        }
    }
    void **slot[] = {(void **)&d->base, (void **)&d->micr, (void **)&d->scan_front, (void **)&d->scan_back,
                     (void **)&d->print, (void **)&d->process, (void **)&d->iqa,
                     (void **)&d->barcode_front, (void **)&d->barcode_back};
    if (fn >= 0x10 && fn <= 0x18) {
        if (!ptr) return ERR_PARAM;
        *slot[fn - 0x10] = ptr;
        if (fn == 0x10) d->base->lphNotifyEvent = &d->event;
        if (fn == 0x14) d->endorse_override = 0;    /* new print parameters replace UpdateEndorseText */
        return SUCCESS;
    }
    if (fn == 0x20) {
        for (int i = 0; i < 9; i++) *slot[i] = 0;
        return SUCCESS;
    }
    if (fn > 0x20 && fn <= 0x28) {
        *slot[fn - 0x20] = 0;
        return SUCCESS;
    }
    return ERR_PARAM;
}

EXPORT int BiSCNMICRFunction(int32_t h, void *ptr, uint16_t fn)
{
    DEV(h);
    if (fn <= 4) return scan_run(d, fn, MODE_ONE);
    return set_param(d, ptr, fn, 0);
}

EXPORT int BiSCNMICRFunctionContinuously(int32_t h, void *ptr, uint16_t fn)
{
    DEV(h);
    if (fn == 0) return scan_run(d, fn, MODE_CONTINUOUSLY);
    return fn <= 4 ? ERR_PARAM : set_param(d, ptr, fn, 0);
}

EXPORT int BiSCNMICRFunctionPostPrint(int32_t h, void *ptr, uint16_t fn)
{
    DEV(h);
    if (fn == 0) return scan_run(d, fn, MODE_POSTPRINT);
    return fn <= 4 ? ERR_PARAM : set_param(d, ptr, fn, 0);
}

EXPORT int BiPrintCutSheet(int32_t h, void *ptr, uint16_t fn)
{
    DEV(h);
    if (fn == 0) return scan_run(d, fn, MODE_CUTSHEET);
    return fn <= 4 ? ERR_PARAM : set_param(d, ptr, fn, 1);
}

EXPORT int BiSCNMICRCancelFunction(int32_t h, uint16_t eject)
{
    DEV(h);
    (void)eject;
    if (!__atomic_load_n(&d->busy, __ATOMIC_SEQ_CST)) return ERR_NOT_EXEC;
    d->cancel = 1;
    return SUCCESS;
}

EXPORT int BiSCNMICRSetStatusBackFunction(int32_t h, int32_t (*cb)(int32_t, int16_t, int16_t, const char *))
{
    DEV(h);
    if (!cb) return ERR_PARAM;
    d->scn_cb = cb;
    return SUCCESS;
}

EXPORT int BiSCNMICRCancelStatusBack(int32_t h) { DEV(h); d->scn_cb = 0; return SUCCESS; }

EXPORT int BiSetBehaviorToScnResult(int32_t h, uint8_t eject, uint8_t stamp, uint8_t next)
{
    DEV(h);
    if ((eject != 0x22 && eject != 0x24 && eject != 0x28) || stamp > 1 || next < 1 || next > 3) return ERR_PARAM;
    d->decision_eject = eject;
    d->decision_stamp = stamp;
    d->decision_next = next;
    d->decision_set = 1;
    return SUCCESS;
}

/* ---- results by transaction number ---- */

EXPORT int BiGetMicrText(int32_t h, int32_t tn, MF_MICR *m)
{
    DEV(h);
    struct document *doc = find_document(d, (uint32_t)tn);
    if (!m) return ERR_PARAM;
    if (!doc || !doc->micr_read) return ERR_NOT_FOUND;
    return deliver_micr(d, doc, m);
}

/* The side is the one SCNSelectScanFace selected. */
EXPORT int BiGetScanImage(int32_t h, int32_t tn, MF_SCAN *s)
{
    DEV(h);
    struct document *doc = find_document(d, (uint32_t)tn);
    int side = d->set.scan_face;
    if (!s) return ERR_PARAM;
    if (!doc) return ERR_NOT_FOUND;
    return deliver_image(doc, side, s);
}

EXPORT int BiGetIqaResult(int32_t h, uint32_t tn, MF_IQA_RESULT *r)
{
    DEV(h);
    struct document *doc = find_document(d, tn);
    if (!r) return ERR_PARAM;
    if (!doc || !doc->iqa_done) return ERR_NOT_FOUND;
    r->iRet = doc->iqa.iRet;
    memcpy(r->bResult, doc->iqa.bResult, IQA_TESTS);
    return SUCCESS;
}

EXPORT int BiGetBarcodeData(int32_t h, uint32_t tn, MF_BARCODE *bc)
{
    DEV(h);
    struct document *doc = find_document(d, tn);
    if (!bc) return ERR_PARAM;
    if (!doc || !doc->bar_done) return ERR_NOT_FOUND;
    bc->bDataCount = (uint8_t)dup_barcodes(doc->bars, doc->bar_count, &bc->lpData);
    return bc->iRet = doc->bar_count ? SUCCESS : ERR_BARCODE_NODATA;
}

int document_image(struct device *d, uint32_t tn, int back, PIX **pix)
{
    struct document *doc = find_document(d, tn);
    if (!doc) return ERR_NOT_FOUND;
    if (!doc->pix[back]) return ERR_NO_IMAGE;
    *pix = pixClone(doc->pix[back]);
    return SUCCESS;
}

int last_document_image(struct device *d, PIX **pix)
{
    if (!d->docs || !(d->docs->pix[0] || d->docs->pix[1])) return ERR_NO_IMAGE;
    *pix = pixClone(d->docs->pix[0] ? d->docs->pix[0] : d->docs->pix[1]);
    return SUCCESS;
}
