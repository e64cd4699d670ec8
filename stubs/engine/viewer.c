/*
 * Stand-in for the report engine's preview viewer window (the window class the storage library
 * registers for ListLabelPreviewControl) and for user32's SendMessage, through which the control
 * talks to that window. On Mono the control is a plain WinForms control; its messages reach this
 * SendMessage, which keeps a small state per window handle and answers as the viewer would. It
 * draws nothing.
 *
 * Messages (both builds' controls send the same numbers): SETCALLBACK 1067 (lParam the control's
 * callback, wParam its user value; starts the window's state afresh), LOAD 1029 (lParam the
 * storage file, empty or NULL closes it), QUERYPAGECOUNT 1046, QUERYCURPAGE 1045, GOTOPAGE 1044
 * (wParam the page index from 0, kept within the pages; calls back PAGECHANGED 1 with the new
 * index when it changes), SETZOOM 1034 (wParam percent), TIMES2 1038, ZOOMRESET 1037 (100),
 * ZOOMREVERT 1036 (the zoom before the last change), SETOPTION 1030 (wParam 2 toolbar, 3 thumbnails,
 * 8 save-as file name as a string in lParam, 10 back colour, others kept by number),
 * SETOPTIONSTRING 1064 / GETOPTIONSTRING 1065 / QUERYOPTIONSTRINGSIZE 1066 (wParam the option name),
 * SETBUTTONSTATES 1059 (asks the callback REQBUTTONSTATES 9 for each toolbar button and keeps the
 * answers), QUERYBUTTONENABLED 1069 (wParam the button: the kept state as LlViewerButtonState,
 * i.e. the callback's answer + 1; -18 for an unknown button), QUERYCAN_EXIT 1032 (1),
 * PRINTCURRENTPAGE 1055, PRINTALLPAGES 1056, SAVEAS 1061, SENDTO 1063.
 * The settings are readable as option strings: "Zoom", "ShowToolbar", "ShowThumbnails",
 * "SaveAsFileName", "BackColor" (the COLORREF in decimal), "Option<n>" for other SETOPTION numbers.
 * Print, save-as and send-to first call back BUTTONPRESSED 8 with the button (112 print current
 * page, 113 print all pages, 116 save as, 115 send to); a non-zero answer cancels (-99). Otherwise
 * they write a text copy of the pages (the stand-in's storage format): print to
 * "<file without extension>.print.txt", save-as to the save-as file name (or
 * "<file without extension>.saveas.txt" when none is set), send-to to
 * "<file without extension>.sendto.txt" plus a mail into the outbox (see mail.c) with that copy
 * attached and the project name as subject.
 * Texts arrive as UTF-8 in both builds (Mono marshals LPStr and LPTStr so); GETOPTIONSTRING writes
 * UTF-8 into the StringBuilder, or UTF-16 with -DLL_UNICODE (the Unicode build's CharSet.Unicode
 * StringBuilder), and QUERYOPTIONSTRINGSIZE counts in those units. Integer parameters are read from
 * the low 32 bits only (the control passes int).
 */
#define _GNU_SOURCE
#include "engine.h"

#include <pthread.h>
#include <stdint.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>

#ifndef LL_ERR_PARAMETER
#define LL_ERR_PARAMETER		(-18)
#endif
#ifndef LL_ERR_USER_ABORTED
#define LL_ERR_USER_ABORTED		(-99)
#endif
#ifndef LLSTG_ERR_ENDOFLIST
#define LLSTG_ERR_ENDOFLIST		(-1006)
#endif

enum
{
	PVWM_LOAD = 1029,
	PVWM_SETOPTION = 1030,
	PVWM_QUERYCAN_EXIT = 1032,
	PVWM_SETZOOM = 1034,
	PVWM_ZOOMREVERT = 1036,
	PVWM_ZOOMRESET = 1037,
	PVWM_TIMES2 = 1038,
	PVWM_GOTOPAGE = 1044,
	PVWM_QUERYCURPAGE = 1045,
	PVWM_QUERYPAGECOUNT = 1046,
	PVWM_PRINTCURRENTPAGE = 1055,
	PVWM_PRINTALLPAGES = 1056,
	PVWM_SETBUTTONSTATES = 1059,
	TOOLBUTTON_SAVEAS = 1061,
	TOOLBUTTON_SENDTO = 1063,
	PVWM_SETOPTIONSTRING = 1064,
	PVWM_GETOPTIONSTRING = 1065,
	PVWM_QUERYOPTIONSTRINGSIZE = 1066,
	PVWM_SETCALLBACK = 1067,
	PVWM_QUERYBUTTONENABLED = 1069
};

enum
{
	PVWN_PAGECHANGED = 1,
	PVWN_BUTTONPRESSED = 8,
	PVWN_REQBUTTONSTATES = 9
};

enum
{
	BTN_PRINTCURRENTPAGE = 112,
	BTN_PRINTALLPAGES = 113,
	BTN_SENDTO = 115,
	BTN_SAVEAS = 116
};

static const int viewer_buttons[] = { 100, 101, 102, 103, 104, 105, 108, 112, 113, 114, 115, 116, 117, 124, 125 };
#define NBUTTONS ((int)(sizeof(viewer_buttons) / sizeof(viewer_buttons[0])))
#define ZOOM_DEPTH 32

/* The control's callback: LlStgsysCallbackHandler(short nMsg, IntPtr lParam, int lUserParam). */
typedef int (*viewer_callback)(short nMsg, intptr_t lParam, int lUserParam);


typedef struct viewer
{
	void *hwnd;
	viewer_callback callback;
	int user;
	char *file;
	stg_doc *doc;
	int page;
	int zoom;
	int zoomstack[ZOOM_DEPTH];
	int nzoom;
	char **names;		/* option strings */
	char **values;
	int nopts;
	int buttons[NBUTTONS];	/* callback answers: LlViewerButtonState - 1 */
} viewer;

static pthread_mutex_t viewer_lock = PTHREAD_RECURSIVE_MUTEX_INITIALIZER_NP;
static viewer **viewers;
static int nviewers;

static void viewer_reset(viewer *v)
{
	llstub_stg_free(v->doc);
	v->doc = NULL;
	free(v->file);
	v->file = NULL;
	for (int i = 0; i < v->nopts; i++)
	{
		free(v->names[i]);
		free(v->values[i]);
	}
	free(v->names);
	free(v->values);
	v->names = v->values = NULL;
	v->nopts = 0;
	v->callback = NULL;
	v->user = 0;
	v->page = 0;
	v->zoom = 100;
	v->nzoom = 0;
	for (int i = 0; i < NBUTTONS; i++)
		v->buttons[i] = 0;
}

static viewer *viewer_of(void *hwnd)
{
	viewer **t;
	viewer *v;
	for (int i = 0; i < nviewers; i++)
		if (viewers[i]->hwnd == hwnd)
			return viewers[i];
	t = realloc(viewers, (size_t)(nviewers + 1) * sizeof(viewer *));
	if (!t)
		return NULL;
	viewers = t;
	v = calloc(1, sizeof(viewer));
	if (!v)
		return NULL;
	v->hwnd = hwnd;
	viewer_reset(v);
	viewers[nviewers++] = v;
	return v;
}

static const char *option_get(const viewer *v, const char *name)
{
	for (int i = 0; i < v->nopts; i++)
		if (strcasecmp(v->names[i], name) == 0)
			return v->values[i];
	return NULL;
}

static void option_set(viewer *v, const char *name, const char *value)
{
	char **names, **values;
	char *copy = strdup(value ? value : "");
	if (!copy)
		return;
	for (int i = 0; i < v->nopts; i++)
	{
		if (strcasecmp(v->names[i], name) == 0)
		{
			free(v->values[i]);
			v->values[i] = copy;
			return;
		}
	}
	names = realloc(v->names, (size_t)(v->nopts + 1) * sizeof(char *));
	if (names)
		v->names = names;
	values = realloc(v->values, (size_t)(v->nopts + 1) * sizeof(char *));
	if (values)
		v->values = values;
	if (!names || !values)
	{
		free(copy);
		return;
	}
	v->names[v->nopts] = strdup(name);
	v->values[v->nopts] = copy;
	v->nopts++;
}

static void option_set_int(viewer *v, const char *name, int value)
{
	char text[24];
	snprintf(text, sizeof(text), "%d", value);
	option_set(v, name, text);
}

static void zoom_set(viewer *v, int zoom)
{
	if (zoom < 1)
		return;
	if (v->nzoom == ZOOM_DEPTH)
	{
		memmove(v->zoomstack, v->zoomstack + 1, (ZOOM_DEPTH - 1) * sizeof(int));
		v->nzoom--;
	}
	v->zoomstack[v->nzoom++] = v->zoom;
	v->zoom = zoom;
	option_set_int(v, "Zoom", zoom);
}

static int page_count(const viewer *v)
{
	return v->doc ? llstub_stg_total_pages(v->doc) : 0;
}

static int do_load(viewer *v, const char *file)
{
	int err = 0;
	llstub_stg_free(v->doc);
	v->doc = NULL;
	free(v->file);
	v->file = NULL;
	v->page = 0;
	if (!file || !*file)
		return 0;
	v->doc = llstub_stg_load(file, &err);
	if (!v->doc)
		return err;
	v->file = strdup(file);
	return 0;
}

static int do_goto(viewer *v, int page)
{
	int count = page_count(v);
	if (count == 0)
		return 0;
	if (page < 0)
		page = 0;
	if (page >= count)
		page = count - 1;
	if (page != v->page)
	{
		v->page = page;
		if (v->callback)
			v->callback(PVWN_PAGECHANGED, (intptr_t)page, v->user);
	}
	return v->page;
}

static void do_buttonstates(viewer *v)
{
	if (!v->callback)
		return;
	for (int i = 0; i < NBUTTONS; i++)
		v->buttons[i] = v->callback(PVWN_REQBUTTONSTATES, (intptr_t)viewer_buttons[i], v->user);
}

static int button_state(const viewer *v, int button)
{
	for (int i = 0; i < NBUTTONS; i++)
		if (viewer_buttons[i] == button)
			return v->buttons[i] + 1;
	return LL_ERR_PARAMETER;
}

/* Calls back BUTTONPRESSED; 1 when the handler cancels the button's action. */
static int button_cancelled(viewer *v, int button)
{
	return v->callback && v->callback(PVWN_BUTTONPRESSED, (intptr_t)button, v->user) != 0;
}

/* A button that writes the pages: print (current page or all), save as, send to. */
static int do_button(viewer *v, int button)
{
	char *dest = NULL;
	int rc, first = 0, last = -1;

	if (button_cancelled(v, button))
		return LL_ERR_USER_ABORTED;
	if (!v->doc || page_count(v) == 0)
		return LLSTG_ERR_ENDOFLIST;
	switch (button)
	{
	case BTN_PRINTCURRENTPAGE:
		first = last = v->page;
		/* fall through */
	case BTN_PRINTALLPAGES:
		dest = llstub_stg_sibling(v->file, ".print.txt");
		break;
	case BTN_SAVEAS:
	{
		const char *name = option_get(v, "SaveAsFileName");
		dest = (name && *name) ? strdup(name) : llstub_stg_sibling(v->file, ".saveas.txt");
		break;
	}
	default:
		dest = llstub_stg_sibling(v->file, ".sendto.txt");
		break;
	}
	if (!dest)
		return LL_ERR_PARAMETER;
	rc = llstub_stg_write_pages(v->doc, dest, first, last, 1, 0, NULL);
	if (rc == 0 && button == BTN_SENDTO)
	{
		const char *project = llstub_stg_page_value(v->doc, 0, "Project");
		char *full = realpath(dest, NULL);
		const char *names[] = { "Export.Mail.Subject", "Export.Mail.AttachmentList" };
		const char *values[] = { project ? project : "", full ? full : dest };
		rc = llstub_mail_write(2, names, values);
		free(full);
	}
	free(dest);
	return rc;
}

/* Length of UTF-8 text in the units the control's StringBuilder holds. */
static int text_units(const char *s)
{
#ifdef LL_UNICODE
	int n = 0;
	for (const unsigned char *p = (const unsigned char *)s; *p; p++)
	{
		if ((*p & 0xC0) != 0x80)
			n += (*p >= 0xF0) ? 2 : 1;
	}
	return n;
#else
	return (int)strlen(s);
#endif
}

/* Writes the text into the control's StringBuilder buffer (UTF-8, or UTF-16 with LL_UNICODE). */
static void text_out(void *buffer, const char *s)
{
#ifdef LL_UNICODE
	ll_utf16_write(buffer, s);
#else
	strcpy(buffer, s);
#endif
}

static int viewer_message(viewer *v, unsigned msg, intptr_t wParam, intptr_t lParam)
{
	int wInt = (int)wParam;
	int lInt = (int)lParam;

	switch (msg)
	{
	case PVWM_SETCALLBACK:
		viewer_reset(v);
		v->callback = (viewer_callback)lParam;
		v->user = wInt;
		return 0;
	case PVWM_LOAD:
		return do_load(v, (const char *)lParam);
	case PVWM_QUERYPAGECOUNT:
		return page_count(v);
	case PVWM_QUERYCURPAGE:
		return v->page;
	case PVWM_GOTOPAGE:
		return do_goto(v, wInt);
	case PVWM_SETZOOM:
		zoom_set(v, wInt);
		return 0;
	case PVWM_TIMES2:
		zoom_set(v, v->zoom * 2);
		return 0;
	case PVWM_ZOOMRESET:
		zoom_set(v, 100);
		return 0;
	case PVWM_ZOOMREVERT:
		if (v->nzoom > 0)
		{
			v->zoom = v->zoomstack[--v->nzoom];
			option_set_int(v, "Zoom", v->zoom);
		}
		return 0;
	case PVWM_SETOPTION:
		switch (wInt)
		{
		case 2:
			option_set_int(v, "ShowToolbar", lInt);
			break;
		case 3:
			option_set_int(v, "ShowThumbnails", lInt);
			break;
		case 8:
			option_set(v, "SaveAsFileName", (const char *)lParam);
			break;
		case 10:
			option_set_int(v, "BackColor", lInt);
			break;
		default:
		{
			char name[24];
			snprintf(name, sizeof(name), "Option%d", wInt);
			option_set_int(v, name, lInt);
			break;
		}
		}
		return 0;
	case PVWM_SETOPTIONSTRING:
		if (!wParam)
			return LL_ERR_PARAMETER;
		if (strcasecmp((const char *)wParam, "Zoom") == 0 && lParam)
			zoom_set(v, atoi((const char *)lParam));
		else
			option_set(v, (const char *)wParam, (const char *)lParam);
		return 0;
	case PVWM_QUERYOPTIONSTRINGSIZE:
	{
		const char *value = wParam ? option_get(v, (const char *)wParam) : NULL;
		return text_units(value ? value : "");
	}
	case PVWM_GETOPTIONSTRING:
	{
		const char *value = wParam ? option_get(v, (const char *)wParam) : NULL;
		if (!lParam)
			return LL_ERR_PARAMETER;
		text_out((void *)lParam, value ? value : "");
		return 0;
	}
	case PVWM_SETBUTTONSTATES:
		do_buttonstates(v);
		return 0;
	case PVWM_QUERYBUTTONENABLED:
		return button_state(v, wInt);
	case PVWM_QUERYCAN_EXIT:
		return 1;
	case PVWM_PRINTCURRENTPAGE:
		return do_button(v, BTN_PRINTCURRENTPAGE);
	case PVWM_PRINTALLPAGES:
		return do_button(v, BTN_PRINTALLPAGES);
	case TOOLBUTTON_SAVEAS:
		return do_button(v, BTN_SAVEAS);
	case TOOLBUTTON_SENDTO:
		return do_button(v, BTN_SENDTO);
	default:
		return 0;
	}
}

/* user32 SendMessage: only the preview control sends messages here. */
int SendMessage(void *hwnd, unsigned msg, intptr_t wParam, intptr_t lParam)
{
	viewer *v;
	int rc;
	pthread_mutex_lock(&viewer_lock);
	v = viewer_of(hwnd);
	rc = v ? viewer_message(v, msg, wParam, lParam) : 0;
	pthread_mutex_unlock(&viewer_lock);
	return rc;
}

/* The suffixed names, in case the runtime looks them up for CharSet.Ansi / CharSet.Unicode. */
int SendMessageA(void *hwnd, unsigned msg, intptr_t wParam, intptr_t lParam)
{
	return SendMessage(hwnd, msg, wParam, lParam);
}

int SendMessageW(void *hwnd, unsigned msg, intptr_t wParam, intptr_t lParam)
{
	return SendMessage(hwnd, msg, wParam, lParam);
}
