/*
 * Stand-in for the native report engine (cmll11.dll): jobs, options, defined data, tables,
 * parameters, RTF objects and the notification callback, plus the few Windows calls the component
 * makes (user32 GetActiveWindow/ShowWindow, kernel32 LoadLibrary/FreeLibrary/Global*, gdi32
 * GetObjectType/DeleteObject/DeleteEnhMetaFile, msvcrt _controlfp). It renders and draws nothing.
 * Expressions are in expr.c, design, print and preview in print.c.
 *
 * Jobs: handles count from 1 and are never reused (a finalizer may close an old handle late).
 * Options set with handle -1 (the component does so before it opens a job) are defaults that
 * every job opened later starts with.
 *
 * Packed pointers: the component was made for 32-bit and returns the text of callback 35
 * (INFOLLXTEXT) as a pointer cast to int. ll_restore_pointer() restores the upper 32 bits from a
 * malloc of our own made right then on the same thread: Mono allocates that text with malloc on
 * the calling thread just before, so both lie in the same heap region. This fails only when
 * that region crosses a 4 GiB line between the two allocations.
 *
 * Strings from the component arrive as UTF-8 (CharSet.Ansi on Mono). With -DLL_UNICODE (the
 * listlabel11unicode build) the texts of callbacks 35 and 51 are UTF-16, as 001's code reads them.
 */
#define _GNU_SOURCE
#include "engine.h"

#include <pthread.h>
#include <stdarg.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>
#include <sys/stat.h>

/* ---- weak defaults for llx.c (designer functions and objects) ---- */

__attribute__((weak)) void llx_set_interface(int job, int packed)
{
	(void)job;
	(void)packed;
}

__attribute__((weak)) int llx_call(int job, const char *name, int argc, const ll_value *args, ll_value *result, char *err, size_t errlen)
{
	(void)job; (void)name; (void)argc; (void)args; (void)result; (void)err; (void)errlen;
	return 0;
}

__attribute__((weak)) void llx_write_project(int job, FILE *project)
{
	(void)job;
	(void)project;
}

/* ---- helpers ---- */

char *ll_strdup(const char *s)
{
	return s ? strdup(s) : NULL;
}

void ll_set_str(char **slot, const char *s)
{
	char *n = ll_strdup(s);
	free(*slot);
	*slot = n;
}

int ll_copy_out(char *buf, int size, const char *text)
{
	size_t n;

	if (!text)
		text = "";
	n = strlen(text);
	if (!buf || size <= 0)
		return LL_ERR_PARAMETER;
	if (n + 1 > (size_t)size)
	{
		size_t k = (size_t)size - 1;
		while (k > 0 && ((unsigned char)text[k] & 0xC0) == 0x80)
			k--;
		memcpy(buf, text, k);
		buf[k] = 0;
		return LL_ERR_BUFFERTOOSMALL;
	}
	memcpy(buf, text, n + 1);
	return 0;
}

int ll_name_eq(const ll_job *j, const char *a, const char *b)
{
	if (!a || !b)
		return 0;
	return (j && j->opt[46]) ? strcmp(a, b) == 0 : strcasecmp(a, b) == 0;
}

ll_entry *ll_list_find(ll_list *l, const ll_job *j, const char *name)
{
	for (int i = 0; i < l->count; i++)
		if (ll_name_eq(j, l->items[i].name, name))
			return &l->items[i];
	return NULL;
}

ll_entry *ll_list_add(ll_list *l)
{
	if (l->count == l->cap)
	{
		int cap = l->cap ? l->cap * 2 : 16;
		ll_entry *n = realloc(l->items, cap * sizeof(ll_entry));
		if (!n)
			return NULL;
		l->items = n;
		l->cap = cap;
	}
	memset(&l->items[l->count], 0, sizeof(ll_entry));
	return &l->items[l->count++];
}

void ll_list_clear(ll_list *l)
{
	for (int i = 0; i < l->count; i++)
	{
		free(l->items[i].name);
		free(l->items[i].text);
		free(l->items[i].s2);
		free(l->items[i].s3);
	}
	l->count = 0;
}

static void list_free(ll_list *l)
{
	ll_list_clear(l);
	free(l->items);
	memset(l, 0, sizeof *l);
}

/* Defines (or redefines) a named entry. */
static int list_define(ll_job *j, ll_list *l, const char *name, const char *text, int type)
{
	ll_entry *e;

	if (!name || !*name)
		return LL_ERR_PARAMETER;
	e = ll_list_find(l, j, name);
	if (!e)
	{
		e = ll_list_add(l);
		if (!e)
			return -102;
		e->name = strdup(name);
	}
	ll_set_str(&e->text, text ? text : "");
	e->type = type;
	return 0;
}

/* ---- UTF-8 / UTF-16 ---- */

size_t ll_utf16_write(uint16_t *out, const char *utf8)
{
	size_t k = 0;
	const unsigned char *p = (const unsigned char *)utf8;

	while (*p)
	{
		uint32_t c = *p++;
		int more = 0;
		if (c >= 0xF0) { c &= 0x07; more = 3; }
		else if (c >= 0xE0) { c &= 0x0F; more = 2; }
		else if (c >= 0xC0) { c &= 0x1F; more = 1; }
		while (more-- > 0 && (*p & 0xC0) == 0x80)
			c = (c << 6) | (*p++ & 0x3F);
		if (c >= 0x10000)
		{
			c -= 0x10000;
			out[k++] = (uint16_t)(0xD800 + (c >> 10));
			out[k++] = (uint16_t)(0xDC00 + (c & 0x3FF));
		}
		else
			out[k++] = (uint16_t)c;
	}
	out[k] = 0;
	return k;
}

char *ll_utf8_of(const uint16_t *w, size_t n)
{
	size_t k = 0;
	char *s = malloc(n * 3 + 1);

	if (!s)
		return NULL;
	for (size_t i = 0; i < n; i++)
	{
		uint32_t c = w[i];
		if (c >= 0xD800 && c < 0xDC00 && i + 1 < n && w[i + 1] >= 0xDC00 && w[i + 1] < 0xE000)
			c = 0x10000 + ((c - 0xD800) << 10) + (w[++i] - 0xDC00);
		if (c < 0x80)
			s[k++] = (char)c;
		else if (c < 0x800)
		{
			s[k++] = (char)(0xC0 | (c >> 6));
			s[k++] = (char)(0x80 | (c & 0x3F));
		}
		else if (c < 0x10000)
		{
			s[k++] = (char)(0xE0 | (c >> 12));
			s[k++] = (char)(0x80 | ((c >> 6) & 0x3F));
			s[k++] = (char)(0x80 | (c & 0x3F));
		}
		else
		{
			s[k++] = (char)(0xF0 | (c >> 18));
			s[k++] = (char)(0x80 | ((c >> 12) & 0x3F));
			s[k++] = (char)(0x80 | ((c >> 6) & 0x3F));
			s[k++] = (char)(0x80 | (c & 0x3F));
		}
	}
	s[k] = 0;
	return s;
}

void *ll_bstr_of(const char *utf8)
{
	/* Mono frees a BSTR as the block that starts 4 bytes before the text */
	unsigned char *blk = malloc(4 + (strlen(utf8) + 1) * 2);
	uint32_t bytes;

	if (!blk)
		return NULL;
	bytes = (uint32_t)(ll_utf16_write((uint16_t *)(blk + 4), utf8) * 2);
	memcpy(blk, &bytes, 4);
	return blk + 4;
}

char *ll_callback_text(const char *utf8)
{
#ifdef LL_UNICODE
	uint16_t *w;

	if (!utf8)
		utf8 = "";
	w = malloc((strlen(utf8) + 1) * sizeof(uint16_t));
	if (w)
		ll_utf16_write(w, utf8);
	return (char *)w;
#else
	return strdup(utf8 ? utf8 : "");
#endif
}

char *ll_from_callback_text(const void *p)
{
	if (!p)
		return strdup("");
#ifdef LL_UNICODE
	const uint16_t *w = p;
	size_t n = 0;

	while (w[n])
		n++;
	return ll_utf8_of(w, n);
#else
	return strdup((const char *)p);
#endif
}

void *ll_restore_pointer(int packed)
{
	void *probe;
	uintptr_t high;

	if (packed == 0)
		return NULL;
	probe = malloc(16);
	high = (uintptr_t)probe & ~(uintptr_t)0xFFFFFFFFu;
	free(probe);
	return (void *)(high | (uint32_t)packed);
}

/* ---- jobs ---- */

static pthread_mutex_t jobs_lock = PTHREAD_MUTEX_INITIALIZER;
static ll_job **jobs;			/* jobs[h - 1] for handle h; NULL once closed */
static int njobs;
static ll_job pending = { .handle = -1 };	/* options given with handle -1 */
static int pending_set[LL_MAXOPT];
static int debug_flags;
static char *debug_path;
static int dlgbox_mode;

ll_job *ll_job_get(int handle)
{
	ll_job *j = NULL;

	if (handle == -1)
		return &pending;
	pthread_mutex_lock(&jobs_lock);
	if (handle >= 1 && handle <= njobs)
		j = jobs[handle - 1];
	pthread_mutex_unlock(&jobs_lock);
	return j;
}

static void debug_line(const char *fmt, ...)
{
	FILE *f;
	char *path;
	struct stat st;
	va_list ap;

	if (!(debug_flags & 0x0001) || !(debug_flags & 0x0040) || !debug_path || !*debug_path)
		return;
	if (stat(debug_path, &st) == 0 && S_ISDIR(st.st_mode))
	{
		if (asprintf(&path, "%s/debug.log", debug_path) < 0)
			return;
	}
	else
		path = strdup(debug_path);
	f = path ? fopen(path, "a") : NULL;
	free(path);
	if (!f)
		return;
	va_start(ap, fmt);
	vfprintf(f, fmt, ap);
	va_end(ap);
	fputc('\n', f);
	fclose(f);
}

static int job_open(int lcid)
{
	ll_job *j = calloc(1, sizeof(ll_job)), **n;
	int h;

	if (!j)
		return -102;
	pthread_mutex_lock(&jobs_lock);
	n = realloc(jobs, (njobs + 1) * sizeof(ll_job *));
	if (!n)
	{
		pthread_mutex_unlock(&jobs_lock);
		free(j);
		return -102;
	}
	jobs = n;
	jobs[njobs++] = j;
	h = j->handle = njobs;
	/* options given with handle -1 are defaults for every job opened later */
	for (int i = 0; i < LL_MAXOPT; i++)
	{
		if (pending_set[i] & 1)
			j->opt[i] = pending.opt[i];
		if (pending_set[i] & 2)
			j->optstr[i] = ll_strdup(pending.optstr[i]);
	}
	pthread_mutex_unlock(&jobs_lock);
	if (lcid)
		j->opt[65] = lcid;
	if (!j->optstr[17])
		j->optstr[17] = strdup("PRN;PRV;FILE;TXT");
	if (!j->optstr[18])
		j->optstr[18] = strdup("PRN;PRV;FILE;TXT");
	debug_line("LlJobOpen: job %d", h);
	return h;
}

int LlJobOpen(int nLanguage)
{
	(void)nLanguage;
	return job_open(0);
}

int LlJobOpenLCID(int nLCID)
{
	return job_open(nLCID);
}

void LlJobClose(int hJob)
{
	ll_job *j = NULL;

	pthread_mutex_lock(&jobs_lock);
	if (hJob >= 1 && hJob <= njobs)
	{
		j = jobs[hJob - 1];
		jobs[hJob - 1] = NULL;
	}
	pthread_mutex_unlock(&jobs_lock);
	if (!j)
		return;
	debug_line("LlJobClose: job %d", hJob);
	if (j->opt[53])
		llx_set_interface(hJob, 0);
	ll_print_free(j);
	for (int i = 0; i < LL_MAXOPT; i++)
		free(j->optstr[i]);
	for (int i = 0; i < 16; i++)
		free(j->prnoptstr[i]);
	list_free(&j->vars);
	list_free(&j->fields);
	list_free(&j->charts);
	list_free(&j->sums);
	list_free(&j->tables);
	list_free(&j->relations);
	list_free(&j->sorts);
	list_free(&j->xparams);
	list_free(&j->defparams);
	list_free(&j->prjparams);
	list_free(&j->oldsorts);
	free(j->master);
	free(j->temppath);
	free(j->printer);
	for (int i = 0; i < 4; i++)
		free(j->ext[i]);
	for (int i = 0; i < j->nexprs; i++)
		free(j->exprs[i]);
	free(j->exprs);
	free(j);
}

void LlSetDebug(int nOnOff)
{
	debug_flags = nOnOff;
}

int LlGetVersion(int nCmd)
{
	return nCmd == 1 ? 11 : 0;
}

void LlDebugOutputA(int nIndent, const char *pszText)
{
	debug_line("%*s%s", nIndent > 0 ? nIndent * 2 : 0, "", pszText ? pszText : "");
}

int LlSetNotificationCallback(int hJob, ll_callback cb)
{
	ll_job *j = ll_job_get(hJob);

	if (!j)
		return LL_ERR_BAD_JOBHANDLE;
	j->cb = cb;
	return 0;
}

int ll_notify(ll_job *j, int msg, intptr_t lparam)
{
	if (!j || !j->cb)
		return 0;
	return j->cb((short)msg, lparam, j->opt[7]);
}

void ll_notify_exprerror(ll_job *j, const char *text)
{
	char *t;

	if (!j || !j->cb)
		return;
	t = ll_callback_text(text);
	ll_notify(j, 51, (intptr_t)t);
	free(t);
}

/* ---- options ---- */

int LlSetOption(int hJob, int nMode, int nValue)
{
	ll_job *j = ll_job_get(hJob);

	if (!j)
		return LL_ERR_BAD_JOBHANDLE;
	if (nMode < 0 || nMode >= LL_MAXOPT)
		return LL_ERR_PARAMETER;
	j->opt[nMode] = nValue;
	if (hJob == -1)
		pending_set[nMode] |= 1;
	if (nMode == 53)
		llx_set_interface(hJob, nValue);
	return 0;
}

int LlGetOption(int hJob, int nMode)
{
	ll_job *j = ll_job_get(hJob);

	if (!j)
		return LL_ERR_BAD_JOBHANDLE;
	if (nMode < 0 || nMode >= LL_MAXOPT)
		return LL_ERR_PARAMETER;
	return j->opt[nMode];
}

int LlSetOptionStringA(int hJob, int nIndex, const char *pszBuffer)
{
	ll_job *j = ll_job_get(hJob);

	if (!j)
		return LL_ERR_BAD_JOBHANDLE;
	if (nIndex < 0 || nIndex >= LL_MAXOPT)
		return LL_ERR_PARAMETER;
	ll_set_str(&j->optstr[nIndex], pszBuffer ? pszBuffer : "");
	if (hJob == -1)
		pending_set[nIndex] |= 2;
	if (nIndex == 43)
		ll_set_str(&debug_path, pszBuffer);
	return 0;
}

int LlGetOptionStringA(int hJob, int nIndex, char *pszBuffer, int nBufSize)
{
	ll_job *j = ll_job_get(hJob);

	if (!j)
		return LL_ERR_BAD_JOBHANDLE;
	if (nIndex < 0 || nIndex >= LL_MAXOPT)
		return LL_ERR_PARAMETER;
	return ll_copy_out(pszBuffer, nBufSize, j->optstr[nIndex]);
}

int LlPrintSetOptionStringA(int hJob, int nIndex, const char *pszBuffer)
{
	ll_job *j = ll_job_get(hJob);

	if (!j)
		return LL_ERR_BAD_JOBHANDLE;
	if (nIndex < 0 || nIndex >= 16)
		return LL_ERR_PARAMETER;
	ll_set_str(&j->prnoptstr[nIndex], pszBuffer ? pszBuffer : "");
	return 0;
}

int LlPrintGetOptionStringA(int hJob, int nIndex, char *pszBuffer, int nBufSize)
{
	ll_job *j = ll_job_get(hJob);

	if (!j)
		return LL_ERR_BAD_JOBHANDLE;
	if (nIndex < 0 || nIndex >= 16)
		return LL_ERR_PARAMETER;
	return ll_copy_out(pszBuffer, nBufSize, j->prnoptstr[nIndex]);
}

void LlSetDlgboxMode(int nMode)
{
	dlgbox_mode = nMode;
}

int LlGetDlgboxMode(void)
{
	return dlgbox_mode;
}

/* ---- defined data ---- */

#define JOB_OR_FAIL(h) ll_job *j = ll_job_get(h); if (!j) return LL_ERR_BAD_JOBHANDLE

static char *handle_text(intptr_t h)
{
	char *s;
	if (asprintf(&s, "%lld", (long long)h) < 0)
		return NULL;
	return s;
}

int LlDefineFieldA(int hJob, const char *name, const char *contents)
{
	JOB_OR_FAIL(hJob);
	return list_define(j, &j->fields, name, contents, LL_TYPE_TEXT);
}

int LlDefineFieldExtA(int hJob, const char *name, const char *contents, int lPara, int lpPtr)
{
	(void)lpPtr;
	JOB_OR_FAIL(hJob);
	return list_define(j, &j->fields, name, contents, lPara);
}

int LlDefineFieldExtHandleA(int hJob, const char *name, intptr_t hContents, int lPara, int lpPtr)
{
	char *t;
	int rc;
	(void)lpPtr;
	JOB_OR_FAIL(hJob);
	t = handle_text(hContents);
	rc = list_define(j, &j->fields, name, t, lPara);
	free(t);
	return rc;
}

void LlDefineFieldStart(int hJob)
{
	ll_job *j = ll_job_get(hJob);
	if (j)
		ll_list_clear(&j->fields);
}

int LlDefineVariableA(int hJob, const char *name, const char *contents)
{
	JOB_OR_FAIL(hJob);
	return list_define(j, &j->vars, name, contents, LL_TYPE_TEXT);
}

int LlDefineVariableExtA(int hJob, const char *name, const char *contents, int lPara, int lpPtr)
{
	(void)lpPtr;
	JOB_OR_FAIL(hJob);
	return list_define(j, &j->vars, name, contents, lPara);
}

int LlDefineVariableExtHandleA(int hJob, const char *name, intptr_t hContents, int lPara, int lpPtr)
{
	char *t;
	int rc;
	(void)lpPtr;
	JOB_OR_FAIL(hJob);
	t = handle_text(hContents);
	rc = list_define(j, &j->vars, name, t, lPara);
	free(t);
	return rc;
}

void LlDefineVariableStart(int hJob)
{
	ll_job *j = ll_job_get(hJob);
	if (j)
		ll_list_clear(&j->vars);
}

int LlDefineSumVariableA(int hJob, const char *name, const char *contents)
{
	JOB_OR_FAIL(hJob);
	return list_define(j, &j->sums, name, contents, LL_TYPE_NUMERIC);
}

void LlDefineChartFieldStart(int hJob)
{
	ll_job *j = ll_job_get(hJob);
	if (j)
		ll_list_clear(&j->charts);
}

int LlDefineChartFieldExtA(int hJob, const char *name, const char *contents, int lPara, int lpPtr)
{
	(void)lpPtr;
	JOB_OR_FAIL(hJob);
	return list_define(j, &j->charts, name, contents, lPara);
}

static int contents_of(int hJob, ll_list *(*which)(ll_job *), int missing, const char *name, char *buf, int size)
{
	ll_entry *e;
	JOB_OR_FAIL(hJob);
	e = ll_list_find(which(j), j, name);
	if (!e)
		return missing;
	return ll_copy_out(buf, size, e->text);
}

static ll_list *vars_of(ll_job *j) { return &j->vars; }
static ll_list *fields_of(ll_job *j) { return &j->fields; }
static ll_list *charts_of(ll_job *j) { return &j->charts; }
static ll_list *sums_of(ll_job *j) { return &j->sums; }

int LlGetFieldContentsA(int hJob, const char *name, char *buf, int size)
{
	return contents_of(hJob, fields_of, LL_ERR_UNKNOWNFIELD, name, buf, size);
}

int LlGetVariableContentsA(int hJob, const char *name, char *buf, int size)
{
	return contents_of(hJob, vars_of, LL_ERR_UNKNOWNVARIABLE, name, buf, size);
}

int LlGetSumVariableContentsA(int hJob, const char *name, char *buf, int size)
{
	return contents_of(hJob, sums_of, LL_ERR_UNKNOWNVARIABLE, name, buf, size);
}

int LlGetUserVariableContentsA(int hJob, const char *name, char *buf, int size)
{
	(void)name; (void)buf; (void)size;
	JOB_OR_FAIL(hJob);
	return LL_ERR_UNKNOWNVARIABLE;	/* the stand-in's layouts hold no user variables */
}

int LlGetChartFieldContentsA(int hJob, const char *name, char *buf, int size)
{
	return contents_of(hJob, charts_of, LL_ERR_UNKNOWNFIELD, name, buf, size);
}

int LlGetVariableTypeA(int hJob, const char *name)
{
	ll_entry *e;
	JOB_OR_FAIL(hJob);
	e = ll_list_find(&j->vars, j, name);
	return e ? e->type : LL_ERR_UNKNOWNVARIABLE;
}

int LlGetFieldTypeA(int hJob, const char *name)
{
	ll_entry *e;
	JOB_OR_FAIL(hJob);
	e = ll_list_find(&j->fields, j, name);
	return e ? e->type : LL_ERR_UNKNOWNFIELD;
}

/* Enumeration positions: list number * 0x100000 + index + 1; 0 ends. */
static ll_list *enum_list(ll_job *j, int pos)
{
	switch (pos >> 20)
	{
	case 0: return &j->vars;
	case 1: return &j->fields;
	case 2: return &j->charts;
	default: return NULL;
	}
}

static int enum_from(ll_job *j, int list, int index, int flags)
{
	ll_list *l = enum_list(j, list << 20);

	for (; l && index < l->count; index++)
		if (flags == 0 || (l->items[index].type & flags & 0x7F000000))
			return (list << 20) + index + 1;
	return 0;
}

int LlEnumGetFirstVar(int hJob, int nFlags)
{
	JOB_OR_FAIL(hJob);
	return enum_from(j, 0, 0, nFlags);
}

int LlEnumGetFirstField(int hJob, int nFlags)
{
	JOB_OR_FAIL(hJob);
	return enum_from(j, 1, 0, nFlags);
}

int LlEnumGetFirstChartField(int hJob, int nFlags)
{
	JOB_OR_FAIL(hJob);
	return enum_from(j, 2, 0, nFlags);
}

int LlEnumGetNextEntry(int hJob, int nPos, int nFlags)
{
	JOB_OR_FAIL(hJob);
	if (nPos <= 0)
		return 0;
	return enum_from(j, nPos >> 20, nPos & 0xFFFFF, nFlags);
}

int LlEnumGetEntryA(int hJob, int nPos, char *name, int nameSize, char *cont, int contSize, int *pHandle, int *pType)
{
	ll_list *l;
	ll_entry *e;
	int index = (nPos & 0xFFFFF) - 1, rc;
	JOB_OR_FAIL(hJob);
	l = nPos > 0 ? enum_list(j, nPos) : NULL;
	if (!l || index < 0 || index >= l->count)
		return LL_ERR_PARAMETER;
	e = &l->items[index];
	rc = ll_copy_out(name, nameSize, e->name);
	if (rc == 0)
		rc = ll_copy_out(cont, contSize, e->text);
	if (pHandle)
		*pHandle = (e->type & LL_TYPE_DRAWING) ? atoi(e->text) : 0;
	if (pType)
		*pType = e->type;
	return rc;
}

/* ---- tables, relations, sort orders ---- */

int LlDbAddTableA(int hJob, const char *id, const char *display)
{
	ll_entry *e;
	JOB_OR_FAIL(hJob);
	if (!id || !*id)
	{
		/* NULL or empty resets the data structure */
		ll_list_clear(&j->tables);
		ll_list_clear(&j->relations);
		ll_list_clear(&j->sorts);
		ll_set_str(&j->master, NULL);
		return 0;
	}
	e = ll_list_find(&j->tables, NULL, id);
	if (!e)
	{
		e = ll_list_add(&j->tables);
		if (!e)
			return -102;
		e->name = strdup(id);
	}
	ll_set_str(&e->text, display && *display ? display : id);
	return 0;
}

int LlDbAddTableRelationA(int hJob, const char *child, const char *parent, const char *relid, const char *display)
{
	ll_entry *e;
	JOB_OR_FAIL(hJob);
	if (!child || !parent || !relid || !*child || !*parent || !*relid)
		return LL_ERR_PARAMETER;
	e = ll_list_add(&j->relations);
	if (!e)
		return -102;
	e->name = strdup(child);
	e->text = strdup(parent);
	e->s2 = strdup(relid);
	e->s3 = strdup(display && *display ? display : relid);
	return 0;
}

int LlDbAddTableSortOrderA(int hJob, const char *table, const char *id, const char *display)
{
	ll_entry *e;
	JOB_OR_FAIL(hJob);
	if (!table || !id || !*table || !*id)
		return LL_ERR_PARAMETER;
	e = ll_list_add(&j->sorts);
	if (!e)
		return -102;
	e->name = strdup(table);
	e->text = strdup(id);
	e->s2 = strdup(display && *display ? display : id);
	return 0;
}

int LlDbSetMasterTableA(int hJob, const char *id)
{
	JOB_OR_FAIL(hJob);
	ll_set_str(&j->master, id && *id ? id : NULL);
	return 0;
}

/* The old single-table sort orders: kept, the first one is reported as chosen. */
int LlDefineSortOrderStart(int hJob)
{
	JOB_OR_FAIL(hJob);
	ll_list_clear(&j->oldsorts);
	return 0;
}

int LlDefineSortOrderA(int hJob, const char *id, const char *text)
{
	JOB_OR_FAIL(hJob);
	return list_define(j, &j->oldsorts, id, text, 0);
}

int LlPrintGetSortOrderA(int hJob, char *buf, int size)
{
	JOB_OR_FAIL(hJob);
	return ll_copy_out(buf, size, j->oldsorts.count ? j->oldsorts.items[0].name : "");
}

/* ---- extension and project parameters ---- */

int LlXSetParameterA(int hJob, int nType, const char *ext, const char *key, const char *value)
{
	ll_entry *e = NULL;
	JOB_OR_FAIL(hJob);
	if (!key || !*key)
		return LL_ERR_PARAMETER;
	for (int i = 0; i < j->xparams.count; i++)
		if (j->xparams.items[i].type == nType && strcasecmp(j->xparams.items[i].name, key) == 0)
			e = &j->xparams.items[i];
	if (!e)
	{
		e = ll_list_add(&j->xparams);
		if (!e)
			return -102;
		e->name = strdup(key);
		e->type = nType;
	}
	ll_set_str(&e->text, value ? value : "");
	ll_set_str(&e->s2, ext ? ext : "");
	return 0;
}

int LlXGetParameterA(int hJob, int nType, const char *ext, const char *key, char *buf, int size)
{
	(void)ext;
	JOB_OR_FAIL(hJob);
	for (int i = 0; key && i < j->xparams.count; i++)
		if (j->xparams.items[i].type == nType && strcasecmp(j->xparams.items[i].name, key) == 0)
			return ll_copy_out(buf, size, j->xparams.items[i].text);
	return ll_copy_out(buf, size, "");
}

int LlSetDefaultProjectParameterA(int hJob, const char *name, const char *value, int flags)
{
	JOB_OR_FAIL(hJob);
	return list_define(j, &j->defparams, name, value, flags);
}

int LlGetDefaultProjectParameterA(int hJob, const char *name, char *buf, int size, int *pFlags)
{
	ll_entry *e;
	JOB_OR_FAIL(hJob);
	e = ll_list_find(&j->defparams, NULL, name);
	if (!e)
		return LL_ERR_PARAMETER;
	if (pFlags)
		*pFlags = e->type;
	return ll_copy_out(buf, size, e->text);
}

int LlPrintSetProjectParameterA(int hJob, const char *name, const char *value, int flags)
{
	JOB_OR_FAIL(hJob);
	return list_define(j, &j->prjparams, name, value, flags);
}

int LlPrintGetProjectParameterA(int hJob, const char *name, int bEvaluated, char *buf, int size, int flags)
{
	ll_entry *e;
	(void)flags;
	JOB_OR_FAIL(hJob);
	e = ll_list_find(&j->prjparams, NULL, name);
	if (!e)
		e = ll_list_find(&j->defparams, NULL, name);
	if (!e)
		return LL_ERR_PARAMETER;
	if (bEvaluated && !(e->type & 0x20000000))
	{
		/* a formula parameter gives its value */
		ll_value v;
		char err[256];
		if (ll_expr(j, e->text, SCOPE_VARS, 1, &v, err, sizeof err) == 0)
		{
			char *t = ll_value_text(j, &v);
			int rc = ll_copy_out(buf, size, t);
			free(t);
			ll_value_free(&v);
			return rc;
		}
	}
	return ll_copy_out(buf, size, e->text);
}

/* ---- designer, viewer and dialog settings: nothing to show, accepted ---- */

int LlDesignerProhibitAction(int hJob, int nMenuID) { (void)nMenuID; JOB_OR_FAIL(hJob); (void)j; return 0; }
int LlDesignerProhibitFunctionA(int hJob, const char *f) { (void)f; JOB_OR_FAIL(hJob); (void)j; return 0; }
int LlDesignerProhibitEditingObjectA(int hJob, const char *o) { (void)o; JOB_OR_FAIL(hJob); (void)j; return 0; }
int LlViewerProhibitAction(int hJob, int nMenuID) { (void)nMenuID; JOB_OR_FAIL(hJob); (void)j; return 0; }
int LlAddCtlSupportA(intptr_t hWnd, int nFlags, const char *ini) { (void)hWnd; (void)nFlags; (void)ini; return 0; }
int LlSetPrinterDefaultsDirA(int hJob, const char *dir) { (void)dir; JOB_OR_FAIL(hJob); (void)j; return 0; }

int LlSetFileExtensionsA(int hJob, int nObjType, const char *prj, const char *prn, const char *sketch)
{
	(void)prn; (void)sketch;
	JOB_OR_FAIL(hJob);
	if ((nObjType & 0x0F) < 1 || (nObjType & 0x0F) > 3)
		return LL_ERR_BAD_OBJECTTYPE;
	ll_set_str(&j->ext[nObjType & 0x0F], prj && *prj ? prj : NULL);
	return 0;
}

/* No dialog: the formula text is kept as it is. */
int LlDlgEditLineA(int hJob, intptr_t hWnd, char *buf, int size)
{
	(void)hWnd; (void)buf; (void)size;
	JOB_OR_FAIL(hJob);
	(void)j;
	return 0;
}

int LlDlgEditLineExA(int hJob, intptr_t hWnd, char *buf, int size, int types, const char *title, int bTable, int reserved)
{
	(void)hWnd; (void)buf; (void)size; (void)types; (void)title; (void)bTable; (void)reserved;
	JOB_OR_FAIL(hJob);
	(void)j;
	return 0;
}

/* ---- RTF objects: kept text; the plain form drops control words and groups' braces ---- */

static char **rtf_texts;
static int nrtf;

int LlRTFCreateObject(int hJob)
{
	char **n;
	JOB_OR_FAIL(hJob);
	(void)j;
	n = realloc(rtf_texts, (nrtf + 1) * sizeof(char *));
	if (!n)
		return -102;
	rtf_texts = n;
	rtf_texts[nrtf++] = strdup("");
	return nrtf;
}

static char **rtf_slot(int h)
{
	return (h >= 1 && h <= nrtf && rtf_texts[h - 1]) ? &rtf_texts[h - 1] : NULL;
}

int LlRTFDeleteObject(int hJob, int hRTF)
{
	char **s = rtf_slot(hRTF);
	(void)hJob;
	if (!s)
		return LL_ERR_PARAMETER;
	free(*s);
	*s = NULL;
	return 0;
}

int LlRTFSetTextA(int hJob, int hRTF, const char *text)
{
	char **s = rtf_slot(hRTF);
	(void)hJob;
	if (!s)
		return LL_ERR_PARAMETER;
	ll_set_str(s, text ? text : "");
	return 0;
}

static char *rtf_text(const char *s, int flags)
{
	char *out = malloc(strlen(s) + 1), *o = out;
	const char *p = s;

	if (!out || !(flags & 1))
	{
		free(out);
		return strdup(s);
	}
	while (*p)
	{
		if (*p == '{' || *p == '}' || *p == '\r' || *p == '\n')
			p++;
		else if (*p == '\\' && (p[1] == '\\' || p[1] == '{' || p[1] == '}'))
		{
			*o++ = p[1];
			p += 2;
		}
		else if (*p == '\\')
		{
			const char *w = ++p;
			while ((*p >= 'a' && *p <= 'z') || (*p >= 'A' && *p <= 'Z'))
				p++;
			if (p - w == 3 && strncmp(w, "par", 3) == 0)
				*o++ = (flags & 2) ? '\n' : ' ';
			while (*p == '-' || (*p >= '0' && *p <= '9'))
				p++;
			if (*p == ' ')
				p++;
		}
		else
			*o++ = *p++;
	}
	*o = 0;
	return out;
}

int LlRTFGetTextLength(int hJob, int hRTF, int nFlags)
{
	char **s = rtf_slot(hRTF), *t;
	int n;
	(void)hJob;
	if (!s)
		return LL_ERR_PARAMETER;
	t = rtf_text(*s, nFlags);
	n = t ? (int)strlen(t) + 1 : 1;
	free(t);
	return n;
}

int LlRTFGetTextA(int hJob, int hRTF, int nFlags, char *buf, int size)
{
	char **s = rtf_slot(hRTF), *t;
	int rc;
	(void)hJob;
	if (!s)
		return LL_ERR_PARAMETER;
	t = rtf_text(*s, nFlags);
	rc = ll_copy_out(buf, size, t);
	free(t);
	return rc;
}

int LlRTFEditObject(int hJob, int hRTF, intptr_t hWnd, intptr_t hDC, int nType, int bModal)
{
	(void)hJob; (void)hWnd; (void)hDC; (void)nType; (void)bModal;
	return rtf_slot(hRTF) ? 0 : LL_ERR_PARAMETER;
}

int LlRTFCopyToClipboard(int hJob, int hRTF) { (void)hJob; return rtf_slot(hRTF) ? 0 : LL_ERR_PARAMETER; }
int LlRTFDisplay(int hJob, int hRTF, intptr_t hDC, int pRC, int bRestart, intptr_t pnState)
{
	(void)hJob; (void)hDC; (void)pRC; (void)bRestart; (void)pnState;
	return rtf_slot(hRTF) ? 0 : LL_ERR_PARAMETER;
}
int LlRTFEditorProhibitAction(int hJob, int hRTF, int nControlID) { (void)hJob; (void)nControlID; return rtf_slot(hRTF) ? 0 : LL_ERR_PARAMETER; }

/* ---- Windows calls ---- */

int GetActiveWindow(void) { return 0; }
int ShowWindow(intptr_t hWnd, int nCmdShow) { (void)hWnd; (void)nCmdShow; return 0; }
int LoadLibrary(const char *name) { (void)name; return 0; }	/* no library is stood in for */
int LoadLibraryA(const char *name) { (void)name; return 0; }
int LoadLibraryW(const void *name) { (void)name; return 0; }
void FreeLibrary(int h) { (void)h; }
int GlobalLock(int h) { return h; }
int GlobalUnlock(int h) { (void)h; return 0; }
int GlobalFree(int h) { (void)h; return 0; }
int GetObjectType(intptr_t h) { (void)h; return 0; }	/* no GDI objects: the component deletes nothing */
int DeleteObject(intptr_t h) { (void)h; return 1; }
int DeleteEnhMetaFile(intptr_t h) { (void)h; return 1; }
int _controlfp(int n, int mask) { (void)n; (void)mask; return 0x0009001F; }	/* fixed word, changes nothing */
