/*
 * Stand-in for the LED control card and its library EQ2008_Dll.dll, which this machine lacks,
 * plus Windows' gdi32 DeleteObject. Built with gcc as libEQ2008_Dll.so beside the assemblies.
 * It keeps what each card was told in memory and reports what the card would show, one line
 * each, to standard output or to the file named by EQ2008_REPORT.
 * Cards are the [CardN] sections of EQ2008_Dll_Set.ini (working directory, or the path given
 * to User_ReloadIniFile); a call naming another card fails.
 */
#include <stdarg.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <time.h>

typedef int BOOL;

/* Layouts as src/User_Struct.cs declares them. */
typedef struct { int iX, iY, iWidth, iHeight, iFrameMode, FrameColor; } User_PartInfo;
typedef struct {
    char *strFontName;
    int iFontSize;
    BOOL bFontBold, bFontItaic, bFontUnderline;
    int colorFont, iAlignStyle, iVAlignerStyle, iRowSpace;
} User_FontSet;
typedef struct {
    int iActionType, iActionSpeed;
    BOOL bClear;
    int iHoldTime, iClearSpeed, iClearActionType, iFrameTime;
} User_MoveSet;
typedef struct { char *chContent; User_PartInfo PartInfo; int BkColor; User_FontSet FontInfo; User_MoveSet MoveSet; } User_Text, User_SingleText;
typedef struct { char *strFileName; User_PartInfo PartInfo; User_MoveSet MoveSet; } User_RTF;
typedef struct { User_PartInfo PartInfo; } User_Bmp, User_DateTime, User_Timer, User_Temperature;

/* libgdiplus: Mono's GetHbitmap hands out GDI+ bitmaps. */
extern int GdipGetImageWidth(void *image, unsigned int *width);
extern int GdipGetImageHeight(void *image, unsigned int *height);
extern int GdipDisposeImage(void *image);

#define MAX_CARDS 64
#define MAX_PROGRAMS 32
#define MAX_PARTS 64
#define LINE_SIZE 1024

typedef struct { int iCount; char strLine[MAX_PARTS][LINE_SIZE]; BOOL bPicture[MAX_PARTS]; int iWaitToEnd, iPlayTime; } Program;
typedef struct { int iCardNum; BOOL bConnected; int iProgramCount; Program *programs[MAX_PROGRAMS]; } Card;

static Card g_cards[MAX_CARDS];
static int g_iCardCount = -1;   /* -1: the ini has not been read yet */

static void report(const char *format, ...)
{
    const char *strPath = getenv("EQ2008_REPORT");
    FILE *f = (strPath && *strPath) ? fopen(strPath, "a") : stdout;
    va_list args;
    if (!f)
        return;
    va_start(args, format);
    vfprintf(f, format, args);
    va_end(args);
    fputc('\n', f);
    if (f == stdout)
        fflush(f);
    else
        fclose(f);
}

static void clear_cards(void)
{
    int i, j;
    for (i = 0; i < g_iCardCount; i++)
        for (j = 0; j < g_cards[i].iProgramCount; j++)
            free(g_cards[i].programs[j]);
    g_iCardCount = 0;
}

static void load_ini(const char *strPath)
{
    char strLine[256];
    int iCard;
    FILE *f = fopen(strPath, "r");
    clear_cards();
    if (!f) {
        report("ini %s: cannot open, no cards", strPath);
        return;
    }
    while (fgets(strLine, sizeof strLine, f))
        if (sscanf(strLine, " [Card%d]", &iCard) == 1 && g_iCardCount < MAX_CARDS) {
            memset(&g_cards[g_iCardCount], 0, sizeof(Card));
            g_cards[g_iCardCount++].iCardNum = iCard;
        }
    fclose(f);
    report("ini %s: %d card(s)", strPath, g_iCardCount);
}

static Card *find_card(int CardNum)
{
    int i;
    if (g_iCardCount < 0)
        load_ini("EQ2008_Dll_Set.ini");
    for (i = 0; i < g_iCardCount; i++)
        if (g_cards[i].iCardNum == CardNum)
            return &g_cards[i];
    report("card %d: not configured", CardNum);
    return NULL;
}

static Program *find_program(int CardNum, int iProgramIndex)
{
    Card *card = find_card(CardNum);
    if (!card)
        return NULL;
    if (iProgramIndex < 0 || iProgramIndex >= card->iProgramCount) {
        report("card %d: no program %d", CardNum, iProgramIndex);
        return NULL;
    }
    return card->programs[iProgramIndex];
}

static Card *find_connected(int CardNum)
{
    Card *card = find_card(CardNum);
    if (card && !card->bConnected) {
        report("card %d: realtime not connected", CardNum);
        return NULL;
    }
    return card;
}

static BOOL can_open(const char *strFileName)
{
    FILE *f = strFileName ? fopen(strFileName, "rb") : NULL;
    if (!f)
        return 0;
    fclose(f);
    return 1;
}

static int add_part(int CardNum, int iProgramIndex, BOOL bPicture, const User_PartInfo *part, const char *format, ...)
{
    Program *program = find_program(CardNum, iProgramIndex);
    va_list args;
    int n;
    if (!program || program->iCount >= MAX_PARTS)
        return -1;
    n = snprintf(program->strLine[program->iCount], LINE_SIZE, "at %d,%d %dx%d frame %d color 0x%X ",
        part->iX, part->iY, part->iWidth, part->iHeight, part->iFrameMode, part->FrameColor);
    va_start(args, format);
    vsnprintf(program->strLine[program->iCount] + n, LINE_SIZE - n, format, args);
    va_end(args);
    program->bPicture[program->iCount] = bPicture;
    return program->iCount++;
}

static void append(Program *program, int iBmpPartNum, const char *format, ...)
{
    char *strLine = program->strLine[iBmpPartNum];
    size_t n = strlen(strLine);
    va_list args;
    va_start(args, format);
    vsnprintf(strLine + n, LINE_SIZE - n, format, args);
    va_end(args);
}

#define FONT_FORMAT "font %s %d bold %d italic %d underline %d color 0x%X align %d valign %d rowspace %d"
#define FONT_ARGS(f) (f).strFontName ? (f).strFontName : "", (f).iFontSize, (f).bFontBold, (f).bFontItaic, \
    (f).bFontUnderline, (f).colorFont, (f).iAlignStyle, (f).iVAlignerStyle, (f).iRowSpace
#define MOVE_FORMAT "action %d speed %d hold %d clear %d clearaction %d clearspeed %d frametime %d"
#define MOVE_ARGS(m) (m).iActionType, (m).iActionSpeed, (m).iHoldTime, (m).bClear, (m).iClearActionType, \
    (m).iClearSpeed, (m).iFrameTime

/* Text on one report line: a newline shows as \n, a backslash as \\. */
static const char *one_line(const char *strText, char *strLine)
{
    char *p = strLine;
    for (; strText && *strText && p < strLine + LINE_SIZE - 3; strText++)
        if (*strText == '\n' || *strText == '\\') {
            *p++ = '\\';
            *p++ = *strText == '\n' ? 'n' : '\\';
        } else
            *p++ = *strText;
    *p = 0;
    return strLine;
}

static int add_text(int CardNum, const char *strKind, User_Text *pText, int iProgramIndex)
{
    char strContent[LINE_SIZE];
    return add_part(CardNum, iProgramIndex, 0, &pText->PartInfo, "%s bk 0x%X " FONT_FORMAT " " MOVE_FORMAT " \"%s\"",
        strKind, pText->BkColor, FONT_ARGS(pText->FontInfo), MOVE_ARGS(pText->MoveSet),
        one_line(pText->chContent, strContent));
}

int User_AddProgram(int CardNum, BOOL bWaitToEnd, int iPlayTime)
{
    Card *card = find_card(CardNum);
    Program *program;
    if (!card || card->iProgramCount >= MAX_PROGRAMS)
        return -1;
    program = calloc(1, sizeof(Program));
    program->iWaitToEnd = bWaitToEnd;
    program->iPlayTime = iPlayTime;
    card->programs[card->iProgramCount] = program;
    return card->iProgramCount++;
}

int User_DelProgram(int CardNum, int iProgramIndex)
{
    Card *card;
    if (!find_program(CardNum, iProgramIndex))
        return 0;
    card = find_card(CardNum);
    free(card->programs[iProgramIndex]);
    memmove(&card->programs[iProgramIndex], &card->programs[iProgramIndex + 1],
        (card->iProgramCount - iProgramIndex - 1) * sizeof(Program *));
    card->iProgramCount--;
    return 1;
}

BOOL User_DelAllProgram(int CardNum)
{
    Card *card = find_card(CardNum);
    if (!card)
        return 0;
    while (card->iProgramCount > 0)
        free(card->programs[--card->iProgramCount]);
    return 1;
}

int User_AddText(int CardNum, User_Text *pText, int iProgramIndex)
{
    return add_text(CardNum, "text", pText, iProgramIndex);
}

int User_AddSingleText(int CardNum, User_SingleText *pSingleText, int iProgramIndex)
{
    return add_text(CardNum, "singletext", pSingleText, iProgramIndex);
}

int User_AddRTF(int CardNum, User_RTF *pRTF, int iProgramIndex)
{
    if (!find_program(CardNum, iProgramIndex))
        return -1;
    if (!can_open(pRTF->strFileName)) {
        report("card %d: cannot open %s", CardNum, pRTF->strFileName ? pRTF->strFileName : "");
        return -1;
    }
    return add_part(CardNum, iProgramIndex, 0, &pRTF->PartInfo, "rtf " MOVE_FORMAT " file %s",
        MOVE_ARGS(pRTF->MoveSet), pRTF->strFileName);
}

int User_AddTime(int CardNum, User_DateTime *pdateTime, int iProgramIndex)
{
    return add_part(CardNum, iProgramIndex, 0, &pdateTime->PartInfo, "time");
}

int User_AddTimeCount(int CardNum, User_Timer *pTimeCount, int iProgramIndex)
{
    return add_part(CardNum, iProgramIndex, 0, &pTimeCount->PartInfo, "timer");
}

int User_AddTemperature(int CardNum, User_Temperature *pTemperature, int iProgramIndex)
{
    return add_part(CardNum, iProgramIndex, 0, &pTemperature->PartInfo, "temperature");
}

int User_AddBmpZone(int CardNum, User_Bmp *pBmp, int iProgramIndex)
{
    return add_part(CardNum, iProgramIndex, 1, &pBmp->PartInfo, "picture");
}

static Program *find_picture(int CardNum, int iBmpPartNum, int iProgramIndex)
{
    Program *program = find_program(CardNum, iProgramIndex);
    if (program && (iBmpPartNum < 0 || iBmpPartNum >= program->iCount || !program->bPicture[iBmpPartNum])) {
        report("card %d: program %d has no picture area %d", CardNum, iProgramIndex, iBmpPartNum);
        return NULL;
    }
    return program;
}

static BOOL bitmap_size(int CardNum, void *hBitmap, unsigned int *iWidth, unsigned int *iHeight)
{
    if (!hBitmap || GdipGetImageWidth(hBitmap, iWidth) != 0 || GdipGetImageHeight(hBitmap, iHeight) != 0) {
        report("card %d: bad bitmap handle", CardNum);
        return 0;
    }
    return 1;
}

BOOL User_AddBmp(int CardNum, int iBmpPartNum, void *hBitmap, User_MoveSet *pMoveSet, int iProgramIndex)
{
    Program *program = find_picture(CardNum, iBmpPartNum, iProgramIndex);
    unsigned int iWidth, iHeight;
    if (!program || !bitmap_size(CardNum, hBitmap, &iWidth, &iHeight))
        return 0;
    append(program, iBmpPartNum, " | image %ux%u " MOVE_FORMAT, iWidth, iHeight, MOVE_ARGS(*pMoveSet));
    return 1;
}

BOOL User_AddBmpFile(int CardNum, int iBmpPartNum, const char *strFileName, User_MoveSet *pMoveSet, int iProgramIndex)
{
    Program *program = find_picture(CardNum, iBmpPartNum, iProgramIndex);
    if (!program)
        return 0;
    if (!can_open(strFileName)) {
        report("card %d: cannot open %s", CardNum, strFileName ? strFileName : "");
        return 0;
    }
    append(program, iBmpPartNum, " | file %s " MOVE_FORMAT, strFileName, MOVE_ARGS(*pMoveSet));
    return 1;
}

BOOL User_SendToScreen(int CardNum)
{
    Card *card = find_card(CardNum);
    int i, j;
    if (!card)
        return 0;
    report("card %d: send %d program(s)", CardNum, card->iProgramCount);
    for (i = 0; i < card->iProgramCount; i++) {
        report("card %d: program %d wait %d play %d, %d area(s)", CardNum, i,
            card->programs[i]->iWaitToEnd, card->programs[i]->iPlayTime, card->programs[i]->iCount);
        for (j = 0; j < card->programs[i]->iCount; j++)
            report("card %d: program %d area %d %s", CardNum, i, j, card->programs[i]->strLine[j]);
    }
    return 1;
}

static BOOL card_event(int CardNum, Card *card, const char *strEvent)
{
    if (!card)
        return 0;
    report("card %d: %s", CardNum, strEvent);
    return 1;
}

BOOL User_OpenScreen(int CardNum)
{
    return card_event(CardNum, find_card(CardNum), "screen on");
}

BOOL User_CloseScreen(int CardNum)
{
    return card_event(CardNum, find_card(CardNum), "screen off");
}

BOOL User_SetScreenLight(int CardNum, int iLightDegreen)
{
    char strEvent[64];
    snprintf(strEvent, sizeof strEvent, "brightness %d", iLightDegreen);
    return card_event(CardNum, find_card(CardNum), strEvent);
}

BOOL User_AdjustTime(int CardNum)
{
    char strEvent[64];
    time_t now = time(NULL);
    strftime(strEvent, sizeof strEvent, "clock set to %Y-%m-%d %H:%M:%S", localtime(&now));
    return card_event(CardNum, find_card(CardNum), strEvent);
}

void User_ReloadIniFile(const char *strEQ2008_Dll_Set_Path)
{
    load_ini(strEQ2008_Dll_Set_Path ? strEQ2008_Dll_Set_Path : "");
}

BOOL User_RealtimeConnect(int CardNum)
{
    Card *card = find_card(CardNum);
    if (card)
        card->bConnected = 1;
    return card_event(CardNum, card, "realtime connected");
}

BOOL User_RealtimeDisConnect(int CardNum)
{
    Card *card = find_connected(CardNum);
    if (card)
        card->bConnected = 0;
    return card_event(CardNum, card, "realtime disconnected");
}

BOOL User_RealtimeScreenClear(int CardNum)
{
    return card_event(CardNum, find_connected(CardNum), "realtime clear");
}

BOOL User_RealtimeSendText(int CardNum, int x, int y, int iWidth, int iHeight, const char *strText, User_FontSet *pFontInfo)
{
    Card *card = find_connected(CardNum);
    char strLine[LINE_SIZE];
    if (card)
        report("card %d: realtime text at %d,%d %dx%d " FONT_FORMAT " \"%s\"", CardNum, x, y, iWidth, iHeight,
            FONT_ARGS(*pFontInfo), one_line(strText, strLine));
    return card != NULL;
}

BOOL User_RealtimeSendData(int CardNum, int x, int y, int iWidth, int iHeight, void *hBitmap)
{
    Card *card = find_connected(CardNum);
    unsigned int iBmpWidth, iBmpHeight;
    if (!card || !bitmap_size(CardNum, hBitmap, &iBmpWidth, &iBmpHeight))
        return 0;
    report("card %d: realtime image %ux%u at %d,%d %dx%d", CardNum, iBmpWidth, iBmpHeight, x, y, iWidth, iHeight);
    return 1;
}

BOOL User_RealtimeSendBmpData(int CardNum, int x, int y, int iWidth, int iHeight, const char *strFileName)
{
    Card *card = find_connected(CardNum);
    if (!card)
        return 0;
    if (!can_open(strFileName)) {
        report("card %d: cannot open %s", CardNum, strFileName ? strFileName : "");
        return 0;
    }
    report("card %d: realtime file %s at %d,%d %dx%d", CardNum, strFileName, x, y, iWidth, iHeight);
    return 1;
}

/* gdi32's DeleteObject, for the handles that GetHbitmap made. */
BOOL DeleteObject(void *hObject)
{
    return hObject && GdipDisposeImage(hObject) == 0;
}
