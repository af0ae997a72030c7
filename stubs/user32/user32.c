/*
 * Stand-in for the Win32 edit control, which does not exist on this machine: a small native library,
 * loaded in place of user32, that exports SendMessage and answers the edit-control messages that
 * SimpleDocument sends. Each control made by CreateEditControl keeps one text and one selection.
 * The text is kept in UTF-16 code units, the characters an edit control counts, and crosses to and
 * from .NET as UTF-8, the way .NET on Linux marshals a StringBuilder.
 * Build: cc -shared -fPIC -o libuser32.dll.so user32.c
 */
#include <stdint.h>
#include <stdlib.h>
#include <string.h>

#define WM_SETTEXT 0x0C
#define WM_GETTEXT 0x0D
#define WM_GETTEXTLENGTH 0x0E
#define EM_GETSEL 0xB0
#define EM_SETSEL 0xB1
#define EM_REPLACESEL 0xC2

typedef struct
{
    uint16_t *text;
    int length;
    int start;
    int end;
} EditControl;

static EditControl *controls;
static int controlCount;

/* Makes a new empty control; its handle is its number, counted from 1. */
intptr_t CreateEditControl(void)
{
    controls = realloc(controls, (controlCount + 1) * sizeof(EditControl));
    memset(&controls[controlCount], 0, sizeof(EditControl));
    return ++controlCount;
}

/* Decodes null-terminated UTF-8 into a new buffer of UTF-16 units; returns their count. */
static int DecodeUtf8(const unsigned char *s, uint16_t **units)
{
    uint16_t *out = malloc((strlen((const char *)s) + 1) * sizeof(uint16_t));
    int count = 0;
    while (*s)
    {
        uint32_t c = *s++;
        int more = c >= 0xF0 ? 3 : c >= 0xE0 ? 2 : c >= 0xC0 ? 1 : 0;
        if (more)
            c &= 0x3F >> more;
        for (; more > 0 && (*s & 0xC0) == 0x80; more--)
            c = (c << 6) | (*s++ & 0x3F);
        if (c >= 0x10000)
        {
            c -= 0x10000;
            out[count++] = 0xD800 | (c >> 10);
            c = 0xDC00 | (c & 0x3FF);
        }
        out[count++] = c;
    }
    *units = out;
    return count;
}

/* Writes count UTF-16 units as UTF-8 with a terminating null. */
static void EncodeUtf8(const uint16_t *units, int count, unsigned char *out)
{
    for (int i = 0; i < count; i++)
    {
        uint32_t c = units[i];
        if (c >= 0xD800 && c < 0xDC00 && i + 1 < count)
            c = 0x10000 + ((c - 0xD800) << 10) + (units[++i] - 0xDC00);
        if (c < 0x80)
            *out++ = c;
        else
        {
            int more = c < 0x800 ? 1 : c < 0x10000 ? 2 : 3;
            *out++ = (0xFF00 >> (more + 1)) | (c >> (6 * more));
            while (more-- > 0)
                *out++ = 0x80 | ((c >> (6 * more)) & 0x3F);
        }
    }
    *out = 0;
}

/* Replaces the units from..to of the text with UTF-8 text; the caret goes after it. */
static void Replace(EditControl *control, int from, int to, const char *utf8)
{
    uint16_t *inserted;
    int count = DecodeUtf8((const unsigned char *)utf8, &inserted);
    int length = control->length - (to - from) + count;
    uint16_t *text = malloc((length + 1) * sizeof(uint16_t));
    memcpy(text, control->text, from * sizeof(uint16_t));
    memcpy(text + from, inserted, count * sizeof(uint16_t));
    memcpy(text + from + count, control->text + to, (control->length - to) * sizeof(uint16_t));
    free(control->text);
    free(inserted);
    control->text = text;
    control->length = length;
    control->start = control->end = from + count;
}

static int Clamp(int pos, int length)
{
    return pos < 0 ? 0 : pos > length ? length : pos;
}

/* wParam and lParam hold plain ints, pointers to ints or a character buffer, as the message needs. */
intptr_t SendMessage(intptr_t hwnd, int msg, intptr_t wParam, intptr_t lParam)
{
    if (hwnd < 1 || hwnd > controlCount)
        return 0;
    EditControl *control = &controls[hwnd - 1];
    switch (msg)
    {
    case WM_GETTEXTLENGTH:
        return control->length;
    case WM_GETTEXT:
    {
        int count = Clamp((int)wParam - 1, control->length);
        EncodeUtf8(control->text, count, (unsigned char *)lParam);
        return count;
    }
    case WM_SETTEXT:
        Replace(control, 0, control->length, (const char *)lParam);
        control->start = control->end = 0;
        return 1;
    case EM_GETSEL:
        *(int *)wParam = control->start;
        *(int *)lParam = control->end;
        return (control->start & 0xFFFF) | (control->end & 0xFFFF) << 16;
    case EM_SETSEL:
    {
        int start = Clamp((int)wParam, control->length);
        int end = (int)lParam == -1 ? control->length : Clamp((int)lParam, control->length);
        control->start = start < end ? start : end;
        control->end = start < end ? end : start;
        return 1;
    }
    case EM_REPLACESEL:
        Replace(control, control->start, control->end, (const char *)lParam);
        return 1;
    }
    return 0;
}
