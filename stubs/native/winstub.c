/*
 * Stand-in for the Windows DLL entries ValriZo P/Invokes (gdi32, user32, kernel32), for Mono on
 * Linux. App.config maps gdi32.dll, user32.dll and kernel32.dll to this library.
 *
 * Under Mono, Graphics.GetHdc() on a bitmap hands out the libgdiplus graphics pointer and
 * Font.ToHfont() the libgdiplus font pointer, and CharSet.Auto strings arrive as UTF-8.
 * TextOut therefore fills the text's extent with the background colour and draws the text in
 * the text colour through libgdiplus, as GDI's opaque TextOut does. libgdiplus refuses to draw
 * on a graphics whose DC is held, so TextOut hands the DC back while it draws and takes it again.
 * libgdiplus draws the glyphs up to one pixel row below the box it measures (underscores, the
 * foot of kanji), where the next row's fill would cover them: the text is drawn one pixel higher.
 * The display stand-in reports 96 DPI; Linux has no short path names.
 */
#include <stdint.h>
#include <string.h>

typedef int GpStatus;
typedef uint16_t WCHAR;
typedef struct { float X, Y, Width, Height; } RectF;

GpStatus GdipMeasureString(void *graphics, const WCHAR *string, int length, void *font, const RectF *layoutRect,
                           void *stringFormat, RectF *boundingBox, int *codepointsFitted, int *linesFilled);
GpStatus GdipDrawString(void *graphics, const WCHAR *string, int length, void *font, const RectF *layoutRect,
                        void *stringFormat, void *brush);
GpStatus GdipCreateSolidFill(uint32_t color, void **brush);
GpStatus GdipDeleteBrush(void *brush);
GpStatus GdipFillRectangle(void *graphics, void *brush, float x, float y, float width, float height);
GpStatus GdipGetDC(void *graphics, void **hdc);
GpStatus GdipReleaseDC(void *graphics, void *hdc);
GpStatus GdipStringFormatGetGenericTypographic(void **format);
GpStatus GdipCloneStringFormat(void *format, void **newFormat);
GpStatus GdipGetStringFormatFlags(void *format, int *flags);
GpStatus GdipSetStringFormatFlags(void *format, int flags);

#define STRINGFORMAT_MEASURE_TRAILING_SPACES 0x0800
#define STRINGFORMAT_NO_WRAP 0x1000
#define MAX_DC 16

/* Per-DC state: selected font and colours (COLORREF 0x00BBGGRR) */
typedef struct {
    void *hdc;
    void *font;
    uint32_t textColor;
    uint32_t bkColor;
} DcState;

static DcState states[MAX_DC];
static void *textFormat;

static DcState *getState(void *hdc)
{
    int i, freeSlot = -1;
    for (i = 0; i < MAX_DC; i++) {
        if (states[i].hdc == hdc)
            return &states[i];
        if (freeSlot < 0 && states[i].hdc == NULL)
            freeSlot = i;
    }
    if (freeSlot < 0)
        freeSlot = (int)(((uintptr_t)hdc >> 4) % MAX_DC);
    memset(&states[freeSlot], 0, sizeof(DcState));
    states[freeSlot].hdc = hdc;
    states[freeSlot].bkColor = 0x00FFFFFF;
    return &states[freeSlot];
}

static uint32_t toArgb(uint32_t colorRef)
{
    return 0xFF000000u | ((colorRef & 0xFF) << 16) | (colorRef & 0xFF00) | ((colorRef >> 16) & 0xFF);
}

/* UTF-8 to UTF-16, at most max units */
static int utf8ToUtf16(const char *s, WCHAR *out, int max)
{
    const unsigned char *p = (const unsigned char *)s;
    int n = 0;
    while (*p && n < max) {
        uint32_t c;
        if (*p < 0x80) {
            c = *p++;
        } else if ((*p & 0xE0) == 0xC0 && p[1]) {
            c = ((p[0] & 0x1F) << 6) | (p[1] & 0x3F);
            p += 2;
        } else if ((*p & 0xF0) == 0xE0 && p[1] && p[2]) {
            c = ((p[0] & 0x0F) << 12) | ((p[1] & 0x3F) << 6) | (p[2] & 0x3F);
            p += 3;
        } else if ((*p & 0xF8) == 0xF0 && p[1] && p[2] && p[3]) {
            c = ((p[0] & 0x07) << 18) | ((p[1] & 0x3F) << 12) | ((p[2] & 0x3F) << 6) | (p[3] & 0x3F);
            p += 4;
        } else {
            c = '?';
            p++;
        }
        if (c >= 0x10000) {
            if (n + 2 > max)
                break;
            c -= 0x10000;
            out[n++] = (WCHAR)(0xD800 + (c >> 10));
            out[n++] = (WCHAR)(0xDC00 + (c & 0x3FF));
        } else {
            out[n++] = (WCHAR)c;
        }
    }
    return n;
}

/* ---- gdi32 ---- */

int TextOut(void *hdc, int x, int y, const char *text, int count)
{
    DcState *st = getState(hdc);
    WCHAR buf[1024];
    RectF layout = { (float)x, (float)y, 0, 0 };
    RectF textAt = { (float)x, (float)y - 1, 0, 0 };
    RectF box;
    void *brush = NULL;
    int len;

    if (text == NULL || count <= 0 || st->font == NULL)
        return 0;
    if (textFormat == NULL) {
        void *generic;
        int flags = 0;
        GdipStringFormatGetGenericTypographic(&generic);
        GdipCloneStringFormat(generic, &textFormat);
        GdipGetStringFormatFlags(textFormat, &flags);
        GdipSetStringFormatFlags(textFormat, flags | STRINGFORMAT_MEASURE_TRAILING_SPACES | STRINGFORMAT_NO_WRAP);
    }
    len = utf8ToUtf16(text, buf, count < 1024 ? count : 1024);
    if (len == 0)
        return 1;

    if (GdipMeasureString(hdc, buf, len, st->font, &layout, textFormat, &box, NULL, NULL) != 0)
        return 0;
    GdipReleaseDC(hdc, hdc);
    GdipCreateSolidFill(toArgb(st->bkColor), &brush);
    GdipFillRectangle(hdc, brush, (float)x, (float)y, box.Width, box.Height);
    GdipDeleteBrush(brush);

    GdipCreateSolidFill(toArgb(st->textColor), &brush);
    GdipDrawString(hdc, buf, len, st->font, &textAt, textFormat, brush);
    GdipDeleteBrush(brush);
    GdipGetDC(hdc, &hdc);
    return 1;
}

void *SelectObject(void *hdc, void *obj)
{
    DcState *st = getState(hdc);
    void *old = st->font;
    st->font = obj;
    return old;
}

/* The font belongs to Mono's Font object: nothing to free here */
int DeleteObject(void *obj)
{
    return obj != NULL;
}

uint32_t SetTextColor(void *hdc, uint32_t color)
{
    DcState *st = getState(hdc);
    uint32_t old = st->textColor;
    st->textColor = color;
    return old;
}

uint32_t SetBkColor(void *hdc, uint32_t color)
{
    DcState *st = getState(hdc);
    uint32_t old = st->bkColor;
    st->bkColor = color;
    return old;
}

/* ---- user32 ---- */

unsigned int GetDpiForWindow(void *hwnd)
{
    return 96;
}

unsigned int GetDpiForSystem(void)
{
    return 96;
}

/* ---- kernel32 ---- */

int GetShortPathName(const char *longPath, char *shortPath, int size)
{
    int len = (int)strlen(longPath);
    if (shortPath == NULL || size <= len)
        return len + 1;
    memcpy(shortPath, longPath, len + 1);
    return len;
}
