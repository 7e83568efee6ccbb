/*
 * STAND-IN for the native driver EpsStmApiWrapper.dll of a Mivolix check scanner / bank printer.
 * Shared declarations of the stand-in: the parameter structures laid out as the library's C#
 * structures (Pack = 1), the state of an open device, and helpers. See stubs/README.md.
 */
#ifndef STUB_H
#define STUB_H

#include <stdint.h>
#include <stdio.h>
#include <pthread.h>
#include <time.h>

#define EXPORT __attribute__((visibility("default")))

/* ErrorCode values of the library */
enum {
    SUCCESS = 0, ERR_TYPE = -10, ERR_OPENED = -20, ERR_NO_PRINTER = -30, ERR_NO_MEMORY = -50,
    ERR_HANDLE = -60, ERR_TIMEOUT = -70, ERR_ACCESS = -80, ERR_PARAM = -90, ERR_NOT_SUPPORT = -100,
    ERR_BUFFER_OVER_FLOW = -140, ERR_ENABLE = -160, ERR_NO_IMAGE = -180, ERR_ENTRY_OVER = -190,
    ERR_CROPAREAID = -200, ERR_NOT_FOUND = -220, ERR_IMAGE_FILEOPEN = -230,
    ERR_IMAGE_UNKNOWNFORMAT = -240, ERR_IMAGE_FILEREAD = -290, ERR_PAPERINSERT_TIMEOUT = -300,
    ERR_EXEC_FUNCTION = -310, ERR_ABORT = -430, ERR_NOT_EXEC = -470, ERR_DATA_INVALID = -480,
    ERR_MICR_NODATA = -1040, ERR_MICR_BADDATA = -1050, ERR_MICR_PARSE = -1060,
    ERR_PAPER_EXIST = -1090, ERR_SCN_IQA = -1120, ERR_BARCODE_NODATA = -1130
};

/* MainStatus of the SCN/MICR status callback */
enum { MF_FUNCTION_START = 200, MF_CHECKPAPER_PROCESS_START = 201, MF_DATARECEIVE_START = 202,
       MF_DATARECEIVE_DONE = 203, MF_CHECKPAPER_PROCESS_DONE = 204, MF_FUNCTION_DONE = 205,
       MF_ERROR_OCCURED = 299 };

#pragma pack(push, 1)
typedef struct {
    int32_t iSize, iVersion, iRet;
    uint32_t dwNotifyType;
    int32_t dwTimeout;
    int32_t *lphNotifyEvent;
    void *hProgressWnd;
    uint16_t wErrorEject;
    uint8_t bBuzzerHz[3], bBuzzerCount[3], bUseNVMemory;
    char cPortName[256];
    uint16_t wSuccessEject;
} MF_BASE;

typedef struct {
    int32_t iSize, iVersion, iRet;
    uint8_t bFont, bMicOcrSelect, blParsing, bStatus, bDetail;
    char szMicrStr[256];
    char szTransitNumber[32], szAccountNumber[32], szSerialNumber[32], szAmount[32],
         szBankNumber[32], szEPC[32];
    uint8_t bCheckType, bCountryCode;
} MF_MICR;

typedef struct {
    int32_t iSize, iVersion, iRet;
    int16_t sResolution;
    uint32_t dwImageSize;
    uint8_t *lpbImage;
} MF_SCAN;

typedef struct {
    int32_t iSize, iVersion, iRet;
    uint8_t bPrintType, bSpeed, bDirection, bEndorsePrintMode;
    char *lpString[3];
    int32_t dwAttribute[3];
    int16_t wFont[3], wFontSize[3];
} MF_PRINT;

typedef struct {
    int32_t iSize, iVersion, iRet;
    uint8_t bActivationMode, bPaperType, bNearFullSelect;
} MF_PROCESS;

#define IQA_TESTS 17
enum { IQA_UNDERSIZE, IQA_OVERSIZE, IQA_MINCOMPRESSED, IQA_MAXCOMPRESSED, IQA_FRONT_REAR,
       IQA_TOOLIGHT, IQA_TOODARK };
typedef struct {
    int32_t iSize, iVersion;
    uint8_t bErrorSelect, bErrorEject, bStamp, bCancel, bTestImage, bImageFormat, bColorDepth;
    int8_t bThreshold;
    uint8_t bColor, bExOption;
    int16_t sResolution;
    uint8_t bTest[IQA_TESTS];
} MF_IQA;

typedef struct {
    int32_t iSize, iVersion, iRet;
    uint8_t bResult[IQA_TESTS];
} MF_IQA_RESULT;

typedef struct {
    int32_t iRet;
    uint8_t bStatus, bDetail;
    uint32_t dwSymbolMask;
    uint8_t bDirection, bOrigin;
    uint16_t wStartX, wStartY, wEndX, wEndY;
} BARCODE_INFO;

typedef struct {
    uint32_t dwSymbol;
    uint8_t bDirection;
    uint16_t wStartX, wStartY, wEndX, wEndY;
    uint32_t dwDataSize;
    uint8_t *pData;
} BARCODE_DATA;

typedef struct {
    int32_t iSize, iVersion, iRet;
    uint8_t bErrorSelect, bErrorEject, bStamp, bCancel;
    uint32_t dwTargetColor;
    int16_t sResolution;
    uint32_t dwInfoMode;
    BARCODE_INFO stInfo[5];
    uint8_t bDataCount;
    BARCODE_DATA *lpData;
} MF_BARCODE;

typedef struct {
    int32_t iSize, iVersion, iRet;
    uint8_t bOcrType, bDirection;
    uint16_t wLeft, wTop, wRight, wBottom;
    uint8_t bMeasure, bSpaceHandling, bResult;
    char szOcrText[256];
} MF_OCRAB;

typedef struct { char szVersion[128]; } MF_VERSION;

typedef struct {
    uint16_t wOriginX, wOriginY, wWidth, wHeight;
    uint8_t bMeasure;
    uint16_t wRotate;
} MF_PRINTAREAINFO;

typedef struct {
    int32_t dwAttribute;
    uint16_t wFont;
    char *szFontName;
    uint16_t wFontSize;
} MF_DECORATE;
#pragma pack(pop)

/* The settings a device holds; reset_settings() gives the documented defaults. */
struct settings {
    uint8_t scan_unit, scan_face, scan_area[4], image_format, color_depth, color, ex_option;
    int8_t threshold;
    uint32_t image_type_option;
    uint8_t scan_image;
    int32_t brightness, contrast;
    uint32_t gamma;
    uint8_t crop_used[256], crop[256][4];
    uint8_t micr_char_select, micr_detail_select, micr_error_select, micr_clear_spaces;
    uint8_t ocr_origin;
    uint16_t print_station;
    int32_t print_alignment;
    uint8_t print_speed, print_direction;
    uint16_t print_x, print_y, print_width, print_height;
    int32_t print_image_method;
    uint8_t cutsheet_number, cutsheet_scan, endorse_direction;
    uint16_t noprn_interval, prn_interval;
    uint8_t waterfall_mode, number_of_documents;
    int32_t error_eject[8];     /* ErrorEjectSetting by ErrorEjectError, -1: none selected */
    uint8_t escn_autosize, escn_rotate;
    uint16_t escn_cutsize, escn_deskew, escn_doc_width, escn_doc_height;
    uint16_t escn_crop[256][4];
    uint8_t escn_crop_used[256];
};

struct document;    /* a processed document (scan.c) */
struct print_item;  /* a held print (print.c) */

struct device {
    int used;
    char path[1024];            /* the device folder; also the port name */
    pthread_mutex_t lock;
    struct settings set;
    uint32_t transaction, increment;
    int32_t counters[256], cumulative[256];
    int32_t event;              /* notify event (Kernel32 stand-in handle) */
    /* callbacks */
    int32_t (*status_cb)(int32_t, const char *);
    int16_t (*ink_cb)(int16_t, const char *);
    int32_t (*scn_cb)(int32_t, int16_t, int16_t, const char *);
    int32_t (*start_endorse_cb)(int32_t, const char *);
    int32_t (*end_endorse_cb)(int32_t, const char *);
    /* monitor */
    pthread_t monitor;
    int stop_monitor;
    int32_t last_asb;
    int16_t last_ink;
    /* scanning */
    MF_BASE *base;
    MF_MICR *micr;
    MF_SCAN *scan_front, *scan_back;
    MF_PRINT *print;
    MF_PROCESS *process;
    MF_IQA *iqa;
    MF_BARCODE *barcode_front, *barcode_back;
    MF_BASE *cs_base;           /* PrintCutSheet's own parameters */
    MF_SCAN *cs_front, *cs_back;
    int busy, cancel;
    pthread_t worker;
    int worker_joinable;
    struct document *docs;      /* processed documents, newest first */
    int micr_status;
    /* decisions from SetBehaviorToScnResult */
    int decision_set, decision_eject, decision_stamp, decision_next;
    int inherited_eject;
    /* endorsement overrides from UpdateEndorseText */
    int endorse_override;
    char endorse_text[3][256];
    int32_t endorse_attr[3];
    int16_t endorse_font[3], endorse_size[3];
    /* printing */
    int buffering;
    struct print_item *held;    /* buffered prints, in order */
    struct template_area *areas;
    int area_count;
    int area_selected;
    uint32_t area_transaction;
    MF_PRINTAREAINFO area;
    struct print_item *template_data;
    struct print_item *scn_prints;  /* SCNPrintText / SCNPrintMemoryImage, by transaction */
    /* image store */
    struct stored_image *store;
};

struct template_area { char name[64]; MF_PRINTAREAINFO info; };

struct print_item {
    uint32_t transaction;
    uint16_t station;           /* a buffered print: the station it was printed for */
    char *line;
    struct print_item *next;
};

/* device.c */
struct device *get_device(int handle);
void device_log(struct device *d, const char *fmt, ...);
int32_t read_asb(struct device *d);
int16_t read_ink(struct device *d);
void reset_settings(struct settings *s);
char *read_file(const char *path, size_t *size);
long elapsed_ms(const struct timespec *start);
int folder_has_file(struct device *d, const char *folder);

/* scan.c */
struct Pix;
void scan_close(struct device *d);
int document_image(struct device *d, uint32_t transaction, int back, struct Pix **pix);
int last_document_image(struct device *d, struct Pix **pix);

/* print.c */
void print_close(struct device *d);
int print_endorsement(struct device *d, uint32_t transaction);
void print_cutsheet_sheet(struct device *d, uint32_t transaction);

/* image.c */
void image_close(struct device *d);
int encode_image(struct device *d, struct Pix *src, int dpi, uint8_t **out, uint32_t *size);
int measure_iqa(struct Pix *pix, const MF_IQA *iqa, MF_IQA_RESULT *r);
int decode_barcodes(struct Pix *pix, MF_BARCODE *bc);

enum { MODE_ONE = 0, MODE_CONTINUOUSLY = 1, MODE_POSTPRINT = 2, MODE_CUTSHEET = 3 };

#endif
