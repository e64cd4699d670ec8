/*
 * Stand-in for the report engine's preview storage calls (cmls11.dll: the LlStgsys* entry points
 * LlCore imports). It draws nothing: a storage is the stand-in's own text storage file (format in
 * engine.h), which a print writes. StorageOpen reads the whole file; calls that change it (page
 * option strings, Append, DeleteJob, DeletePage) write it back at once, DeleteFiles deletes it.
 * Convert, Print and StoragePrint write a text copy of the pages, itself a storage file.
 *
 * Numbering: storage handles count from 1; jobs count from 1 (SetJob, DeleteJob); page indices
 * count from 0 within the current job (with bOneJobTranslation all jobs read as one job). Print
 * and StoragePrint take an inclusive page index range (an end below 0 or past the last page means
 * the last page) and write the copy to "<storage file without extension>.print.txt", with the
 * printer name given as the job's Printer line.
 * Page options: besides the job's lines (Project=, Printer=, ...), a page may hold "<Key>=<value>"
 * lines (a key without a space); SetPageOptionString writes such a line, and the page's own line
 * wins over the job's. Option numbers map to keys as in option_key() below.
 * Errors: the LLSTG codes LLException maps (not a storage file -1000, read -1002, write -1003,
 * bad handle -1005, page not found -1006, job not found -1007, read-only -1008, empty file -1009),
 * and -18 for a bad parameter.
 */
#define _GNU_SOURCE
#include "engine.h"

#include <errno.h>
#include <pthread.h>
#include <stdint.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>
#include <unistd.h>

#ifndef LL_ERR_PARAMETER
#define LL_ERR_PARAMETER		(-18)
#endif
#ifndef LL_ERR_BUFFERTOOSMALL
#define LL_ERR_BUFFERTOOSMALL	(-44)
#endif
#ifndef LLSTG_ERR_NOSTORAGE
#define LLSTG_ERR_NOSTORAGE		(-1000)
#endif
#ifndef LLSTG_ERR_READ
#define LLSTG_ERR_READ			(-1002)
#endif
#ifndef LLSTG_ERR_WRITE
#define LLSTG_ERR_WRITE			(-1003)
#endif
#ifndef LLSTG_ERR_BADHANDLE
#define LLSTG_ERR_BADHANDLE		(-1005)
#endif
#ifndef LLSTG_ERR_ENDOFLIST
#define LLSTG_ERR_ENDOFLIST		(-1006)
#endif
#ifndef LLSTG_ERR_BADJOB
#define LLSTG_ERR_BADJOB		(-1007)
#endif
#ifndef LLSTG_ERR_ACCESSDENIED
#define LLSTG_ERR_ACCESSDENIED	(-1008)
#endif
#ifndef LLSTG_ERR_BADSTORAGE
#define LLSTG_ERR_BADSTORAGE	(-1009)
#endif

#define PRINTFLAG_STACKEDCOPIES	0x0002

typedef struct stg_lines
{
	char **items;
	int count;
	int cap;
} stg_lines;

typedef struct stg_page
{
	int number;			/* n of "[Page n]" */
	stg_lines lines;	/* the page's lines, as in the file */
} stg_page;

typedef struct stg_job
{
	stg_lines head;		/* lines between [Job] and the first page: Project=, Printer=, ... */
	stg_page *pages;
	int npages;
} stg_job;

/* A storage file read into memory; viewer.c keeps one per window as well. */
struct stg_doc
{
	stg_lines preamble;	/* lines after the magic line before the first [Job] */
	stg_job *jobs;
	int njobs;
};

typedef struct stg_handle
{
	char *path;
	stg_doc *doc;
	int readonly;
	int onejob;
	int job;			/* current job, from 1 */
	int lasterror;
} stg_handle;

static pthread_mutex_t stg_lock = PTHREAD_MUTEX_INITIALIZER;
static stg_handle **stg_table;
static int stg_count;

/* ---- lines ---- */

static void lines_add(stg_lines *l, const char *s)
{
	if (l->count == l->cap)
	{
		int cap = l->cap ? l->cap * 2 : 8;
		char **items = realloc(l->items, (size_t)cap * sizeof(char *));
		if (!items)
			return;
		l->items = items;
		l->cap = cap;
	}
	l->items[l->count++] = strdup(s);
}

static void lines_free(stg_lines *l)
{
	for (int i = 0; i < l->count; i++)
		free(l->items[i]);
	free(l->items);
	l->items = NULL;
	l->count = l->cap = 0;
}

static void lines_copy(stg_lines *to, const stg_lines *from)
{
	for (int i = 0; i < from->count; i++)
		lines_add(to, from->items[i]);
}

/* The value of a "<key>=<value>" line (key without spaces, compared case-insensitively). */
static const char *lines_value(const stg_lines *l, const char *key)
{
	size_t n = strlen(key);
	for (int i = 0; i < l->count; i++)
	{
		const char *s = l->items[i];
		if (strncasecmp(s, key, n) == 0 && s[n] == '=')
			return s + n + 1;
	}
	return NULL;
}

static void lines_set(stg_lines *l, const char *key, const char *value)
{
	size_t n = strlen(key);
	size_t len = n + 1 + strlen(value) + 1;
	char *line = malloc(len);
	if (!line)
		return;
	snprintf(line, len, "%s=%s", key, value);
	for (int i = 0; i < l->count; i++)
	{
		if (strncasecmp(l->items[i], key, n) == 0 && l->items[i][n] == '=')
		{
			free(l->items[i]);
			l->items[i] = line;
			return;
		}
	}
	lines_add(l, line);
	free(line);
}

/* ---- documents ---- */

static stg_job *doc_add_job(stg_doc *doc)
{
	stg_job *jobs = realloc(doc->jobs, (size_t)(doc->njobs + 1) * sizeof(stg_job));
	if (!jobs)
		return NULL;
	doc->jobs = jobs;
	memset(&jobs[doc->njobs], 0, sizeof(stg_job));
	return &jobs[doc->njobs++];
}

static stg_page *job_add_page(stg_job *job, int number)
{
	stg_page *pages = realloc(job->pages, (size_t)(job->npages + 1) * sizeof(stg_page));
	if (!pages)
		return NULL;
	job->pages = pages;
	memset(&pages[job->npages], 0, sizeof(stg_page));
	pages[job->npages].number = number;
	return &pages[job->npages++];
}

static void job_free(stg_job *job)
{
	lines_free(&job->head);
	for (int i = 0; i < job->npages; i++)
		lines_free(&job->pages[i].lines);
	free(job->pages);
	memset(job, 0, sizeof(*job));
}

static void job_copy(stg_job *to, const stg_job *from)
{
	lines_copy(&to->head, &from->head);
	for (int i = 0; i < from->npages; i++)
	{
		stg_page *p = job_add_page(to, from->pages[i].number);
		if (p)
			lines_copy(&p->lines, &from->pages[i].lines);
	}
}

void llstub_stg_free(stg_doc *doc)
{
	if (!doc)
		return;
	lines_free(&doc->preamble);
	for (int i = 0; i < doc->njobs; i++)
		job_free(&doc->jobs[i]);
	free(doc->jobs);
	free(doc);
}

/* Reads a storage file. NULL with *err set when it is missing (-1002), empty (-1009) or not a
   storage file (-1000). */
stg_doc *llstub_stg_load(const char *path, int *err)
{
	FILE *f;
	char *line = NULL;
	size_t cap = 0;
	ssize_t len;
	int first = 1;
	stg_doc *doc;
	stg_job *job = NULL;
	stg_page *page = NULL;

	if (!path || !*path)
	{
		*err = LL_ERR_PARAMETER;
		return NULL;
	}
	f = fopen(path, "rb");
	if (!f)
	{
		*err = LLSTG_ERR_READ;
		return NULL;
	}
	doc = calloc(1, sizeof(stg_doc));
	if (!doc)
	{
		fclose(f);
		*err = LLSTG_ERR_READ;
		return NULL;
	}
	while ((len = getline(&line, &cap, f)) >= 0)
	{
		while (len > 0 && (line[len - 1] == '\n' || line[len - 1] == '\r'))
			line[--len] = 0;
		if (first)
		{
			first = 0;
			/* a UTF-8 byte order mark is allowed */
			const char *s = line;
			if ((unsigned char)s[0] == 0xEF && (unsigned char)s[1] == 0xBB && (unsigned char)s[2] == 0xBF)
				s += 3;
			if (strcmp(s, STORAGE_MAGIC) != 0)
			{
				free(line);
				fclose(f);
				llstub_stg_free(doc);
				*err = LLSTG_ERR_NOSTORAGE;
				return NULL;
			}
			continue;
		}
		if (strcmp(line, "[Job]") == 0)
		{
			job = doc_add_job(doc);
			page = NULL;
		}
		else if (strncmp(line, "[Page", 5) == 0 && line[len - 1] == ']')
		{
			if (!job)
				job = doc_add_job(doc);
			page = job ? job_add_page(job, atoi(line + 5)) : NULL;
		}
		else if (page)
			lines_add(&page->lines, line);
		else if (job)
			lines_add(&job->head, line);
		else
			lines_add(&doc->preamble, line);
	}
	free(line);
	fclose(f);
	if (first)
	{
		llstub_stg_free(doc);
		*err = LLSTG_ERR_BADSTORAGE;
		return NULL;
	}
	*err = 0;
	return doc;
}

static void write_lines(FILE *f, const stg_lines *l)
{
	for (int i = 0; i < l->count; i++)
		fprintf(f, "%s\n", l->items[i]);
}

/* Writes the job head, with the Printer line replaced when printer is given. */
static void write_head(FILE *f, const stg_job *job, const char *printer)
{
	int printed = 0;
	fputs("[Job]\n", f);
	for (int i = 0; i < job->head.count; i++)
	{
		const char *s = job->head.items[i];
		if (printer && strncasecmp(s, "Printer=", 8) == 0)
		{
			fprintf(f, "Printer=%s\n", printer);
			printed = 1;
		}
		else
			fprintf(f, "%s\n", s);
	}
	if (printer && !printed)
		fprintf(f, "Printer=%s\n", printer);
}

static void write_page(FILE *f, const stg_page *p)
{
	fprintf(f, "[Page %d]\n", p->number);
	write_lines(f, &p->lines);
}

/* Writes the whole document to path (through a temporary file beside it). */
static int doc_save(const stg_doc *doc, const char *path)
{
	size_t n = strlen(path) + 8;
	char *tmp = malloc(n);
	FILE *f;
	int ok;

	if (!tmp)
		return LLSTG_ERR_WRITE;
	snprintf(tmp, n, "%s.tmp~", path);
	f = fopen(tmp, "wb");
	if (!f)
	{
		free(tmp);
		return LLSTG_ERR_WRITE;
	}
	fprintf(f, "%s\n", STORAGE_MAGIC);
	write_lines(f, &doc->preamble);
	for (int j = 0; j < doc->njobs; j++)
	{
		write_head(f, &doc->jobs[j], NULL);
		for (int i = 0; i < doc->jobs[j].npages; i++)
			write_page(f, &doc->jobs[j].pages[i]);
	}
	ok = (fflush(f) == 0) & (ferror(f) == 0);
	ok &= (fclose(f) == 0);
	if (!ok || rename(tmp, path) != 0)
	{
		unlink(tmp);
		free(tmp);
		return LLSTG_ERR_WRITE;
	}
	free(tmp);
	return 0;
}

int llstub_stg_total_pages(const stg_doc *doc)
{
	int n = 0;
	for (int j = 0; doc && j < doc->njobs; j++)
		n += doc->jobs[j].npages;
	return n;
}

/* Finds page index 'page' counted over all jobs. */
static int locate_global(const stg_doc *doc, int page, int *job, int *index)
{
	if (!doc || page < 0)
		return 0;
	for (int j = 0; j < doc->njobs; j++)
	{
		if (page < doc->jobs[j].npages)
		{
			*job = j;
			*index = page;
			return 1;
		}
		page -= doc->jobs[j].npages;
	}
	return 0;
}

static const char *page_value(const stg_job *job, const stg_page *p, const char *key)
{
	const char *v = lines_value(&p->lines, key);
	return v ? v : lines_value(&job->head, key);
}

/* A page option line of the page (counted over all jobs), else its job's line; NULL if none. */
const char *llstub_stg_page_value(const stg_doc *doc, int page, const char *key)
{
	int j, i;
	if (!locate_global(doc, page, &j, &i))
		return NULL;
	return page_value(&doc->jobs[j], &doc->jobs[j].pages[i], key);
}

/* "<path without its extension><suffix>", malloc'd. */
char *llstub_stg_sibling(const char *path, const char *suffix)
{
	const char *slash = strrchr(path, '/');
	const char *dot = strrchr(path, '.');
	size_t stem = (dot && (!slash || dot > slash + 1)) ? (size_t)(dot - path) : strlen(path);
	size_t n = stem + strlen(suffix) + 1;
	char *r = malloc(n);
	if (!r)
		return NULL;
	memcpy(r, path, stem);
	snprintf(r + stem, n - stem, "%s", suffix);
	return r;
}

typedef struct page_ref
{
	int job;
	int index;
} page_ref;

static void write_refs(FILE *f, const stg_doc *doc, const page_ref *refs, int n, const char *printer)
{
	int lastjob = -1;
	fprintf(f, "%s\n", STORAGE_MAGIC);
	for (int k = 0; k < n; k++)
	{
		const stg_job *job = &doc->jobs[refs[k].job];
		if (refs[k].job != lastjob)
		{
			write_head(f, job, printer);
			lastjob = refs[k].job;
		}
		write_page(f, &job->pages[refs[k].index]);
	}
}

/* Writes a storage file holding the pages first..last (counted over all jobs, inclusive), each
   page 'copies' times: stacked (1,1,2,2) or collated (1,2,1,2). printer replaces the jobs'
   Printer line when not NULL or empty. */
int llstub_stg_write_pages(const stg_doc *doc, const char *dest, int first, int last, int copies, int stacked, const char *printer)
{
	int total = llstub_stg_total_pages(doc);
	int span, n = 0;
	page_ref *refs;
	FILE *f;
	int ok;

	if (!dest || !*dest)
		return LL_ERR_PARAMETER;
	if (copies < 1)
		copies = 1;
	if (first < 0)
		first = 0;
	if (last < 0 || last >= total)
		last = total - 1;
	if (total > 0 && first > last)
		return LL_ERR_PARAMETER;
	span = total > 0 ? last - first + 1 : 0;
	refs = malloc(sizeof(page_ref) * (size_t)(span * copies + 1));
	if (!refs)
		return LL_ERR_PARAMETER;
	if (stacked)
	{
		for (int p = first; p <= last && span > 0; p++)
			for (int c = 0; c < copies; c++, n++)
				locate_global(doc, p, &refs[n].job, &refs[n].index);
	}
	else
	{
		for (int c = 0; c < copies && span > 0; c++)
			for (int p = first; p <= last; p++, n++)
				locate_global(doc, p, &refs[n].job, &refs[n].index);
	}
	f = fopen(dest, "wb");
	if (!f)
	{
		free(refs);
		return LLSTG_ERR_WRITE;
	}
	write_refs(f, doc, refs, n, (printer && *printer) ? printer : NULL);
	ok = (ferror(f) == 0);
	ok &= (fclose(f) == 0);
	free(refs);
	return ok ? 0 : LLSTG_ERR_WRITE;
}

/* ---- handles ---- */

static stg_handle *get_handle(int h)
{
	if (h < 1 || h > stg_count)
		return NULL;
	return stg_table[h - 1];
}

/* Number of jobs the handle shows: one-job translation shows all jobs as one. */
static int view_jobs(const stg_handle *s)
{
	if (s->onejob)
		return s->doc->njobs > 0 ? 1 : 0;
	return s->doc->njobs;
}

/* Number of pages the handle shows: the current job's, or all with one-job translation. */
static int view_pages(const stg_handle *s)
{
	if (s->onejob)
		return llstub_stg_total_pages(s->doc);
	if (s->job < 1 || s->job > s->doc->njobs)
		return 0;
	return s->doc->jobs[s->job - 1].npages;
}

/* Page index of the handle's view → page index over all jobs; -1 if not found. */
static int view_to_global(const stg_handle *s, int page)
{
	int base = 0;
	if (page < 0 || page >= view_pages(s))
		return -1;
	if (s->onejob)
		return page;
	for (int j = 0; j < s->job - 1; j++)
		base += s->doc->jobs[j].npages;
	return base + page;
}

static int view_locate(const stg_handle *s, int page, int *job, int *index)
{
	int g = view_to_global(s, page);
	return g >= 0 && locate_global(s->doc, g, job, index);
}

static int finish(stg_handle *s, int rc)
{
	if (s)
		s->lasterror = rc < 0 ? rc : 0;
	return rc;
}

/* Takes the storage lock and looks the handle up (NULL for a bad one); stg_leave ends the call. */
static stg_handle *stg_enter(int hStg)
{
	pthread_mutex_lock(&stg_lock);
	return get_handle(hStg);
}

/* Keeps rc as the handle's last error, releases the lock and gives rc back. */
static int stg_leave(stg_handle *s, int rc)
{
	rc = finish(s, rc);
	pthread_mutex_unlock(&stg_lock);
	return rc;
}

static const char *option_key(int option)
{
	switch (option)
	{
	case 0: return "PageNumber";
	case 1: return "Copies";
	case 2: return "Orientation";
	case 3: return "PhysicalPage";
	case 4: return "PixelsOffsetX";
	case 5: return "PixelsOffsetY";
	case 6: return "PixelsX";
	case 7: return "PixelsY";
	case 8: return "PhysicalPagesX";
	case 9: return "PhysicalPagesY";
	case 10: return "PixelsPerInchX";
	case 11: return "PixelsPerInchY";
	case 12: return "PrinterIndex";
	case 100: return "Project";
	case 101: return "Job";
	case 102: return "Printer";
	case 103: return "PrinterDevice";
	case 104: return "PrinterPort";
	case 105: return "UserValue";
	case 106: return "Creation";
	case 107: return "CreationApplication";
	case 108: return "CreationDll";
	case 109: return "CreationUser";
	case 200: return "Has16BitPages";
	case 201: return "BoxType";
	case 203: return "Units";
	case 204: return "PrinterCount";
	case 205: return "IsStorage";
	case 206: return "EmfResolution";
	default: return NULL;
	}
}

/* Value of a numeric option with no line in the file. */
static int option_default(int option)
{
	switch (option)
	{
	case 1: case 2: case 3: case 204: case 205:
		return 1;
	default:
		return 0;
	}
}

/* Copies UTF-8 text into a caller's buffer of size bytes; -44 when it does not fit. */
static int copy_out(char *buffer, int size, const char *text)
{
	size_t n = strlen(text);
	if (!buffer || size <= 0)
		return LL_ERR_PARAMETER;
	if (n + 1 > (size_t)size)
	{
		size_t k = (size_t)size - 1;
		while (k > 0 && ((unsigned char)text[k] & 0xC0) == 0x80)
			k--;
		memcpy(buffer, text, k);
		buffer[k] = 0;
		return LL_ERR_BUFFERTOOSMALL;
	}
	memcpy(buffer, text, n + 1);
	return 0;
}

/* ---- entry points ---- */

int LlStgsysStorageOpenA(const char *lpszFilename, const char *pszTempPath, int bReadOnly, int bOneJobTranslation)
{
	int err = 0;
	stg_doc *doc;
	stg_handle *s;
	int h;

	(void)pszTempPath;
	if (!lpszFilename || !*lpszFilename)
		return LL_ERR_PARAMETER;
	doc = llstub_stg_load(lpszFilename, &err);
	if (!doc && err == LLSTG_ERR_READ && !bReadOnly && access(lpszFilename, F_OK) != 0 && errno == ENOENT)
	{
		/* a writable storage that does not exist yet starts empty (e.g. as the target of Append) */
		doc = calloc(1, sizeof(stg_doc));
		if (doc && (err = doc_save(doc, lpszFilename)) != 0)
		{
			llstub_stg_free(doc);
			doc = NULL;
		}
	}
	if (!doc)
		return err ? err : LLSTG_ERR_READ;
	s = calloc(1, sizeof(stg_handle));
	if (!s)
	{
		llstub_stg_free(doc);
		return LLSTG_ERR_READ;
	}
	s->path = strdup(lpszFilename);
	s->doc = doc;
	s->readonly = bReadOnly != 0;
	s->onejob = bOneJobTranslation != 0;
	s->job = 1;

	pthread_mutex_lock(&stg_lock);
	for (h = 1; h <= stg_count; h++)
		if (!stg_table[h - 1])
			break;
	if (h > stg_count)
	{
		stg_handle **t = realloc(stg_table, (size_t)(stg_count + 1) * sizeof(stg_handle *));
		if (!t)
		{
			pthread_mutex_unlock(&stg_lock);
			llstub_stg_free(doc);
			free(s->path);
			free(s);
			return LLSTG_ERR_READ;
		}
		stg_table = t;
		stg_count++;
	}
	stg_table[h - 1] = s;
	pthread_mutex_unlock(&stg_lock);
	return h;
}

void LlStgsysStorageClose(int hStg)
{
	stg_handle *s;
	s = stg_enter(hStg);
	if (s)
	{
		stg_table[hStg - 1] = NULL;
		llstub_stg_free(s->doc);
		free(s->path);
		free(s);
	}
	pthread_mutex_unlock(&stg_lock);
}

int LlStgsysGetAPIVersion(int hStg)
{
	int rc;
	pthread_mutex_lock(&stg_lock);
	rc = get_handle(hStg) ? 1 : LLSTG_ERR_BADHANDLE;
	pthread_mutex_unlock(&stg_lock);
	return rc;
}

int LlStgsysGetFileVersion(int hStg)
{
	return LlStgsysGetAPIVersion(hStg);
}

/* The name of the file that holds job nJob's page nFile: one file holds them all, so the
   storage file's own name (nJob -1 or 0 means the current job, nFile -1 the storage itself). */
int LlStgsysGetFilenameA(int hStg, int nJob, int nFile, char *pszBuffer, int nBufSize)
{
	stg_handle *s;
	int rc;
	s = stg_enter(hStg);
	if (!s)
		rc = LLSTG_ERR_BADHANDLE;
	else if (nJob < -1 || nJob > (s->onejob ? 1 : s->doc->njobs))
		rc = LLSTG_ERR_BADJOB;
	else if (nFile < -1 || nFile >= (nJob > 0 && !s->onejob ? s->doc->jobs[nJob - 1].npages : view_pages(s)))
		rc = LLSTG_ERR_ENDOFLIST;
	else
	{
		char *full = realpath(s->path, NULL);
		rc = copy_out(pszBuffer, nBufSize, full ? full : s->path);
		free(full);
	}
	return stg_leave(s, rc);
}

int LlStgsysGetJobCount(int hStg)
{
	stg_handle *s;
	int rc;
	s = stg_enter(hStg);
	rc = s ? view_jobs(s) : LLSTG_ERR_BADHANDLE;
	return stg_leave(s, rc);
}

int LlStgsysSetJob(int hStg, int nJob)
{
	stg_handle *s;
	int rc;
	s = stg_enter(hStg);
	if (!s)
		rc = LLSTG_ERR_BADHANDLE;
	else if (nJob < 1 || nJob > view_jobs(s))
		rc = LLSTG_ERR_BADJOB;
	else
	{
		s->job = nJob;
		rc = 0;
	}
	return stg_leave(s, rc);
}

int LlStgsysGetPageCount(int hStg)
{
	stg_handle *s;
	int rc;
	s = stg_enter(hStg);
	rc = s ? view_pages(s) : LLSTG_ERR_BADHANDLE;
	return stg_leave(s, rc);
}

int LlStgsysGetJobOptionValue(int hStg, int nOption)
{
	stg_handle *s;
	int rc;
	s = stg_enter(hStg);
	if (!s)
		rc = LLSTG_ERR_BADHANDLE;
	else
	{
		const char *key = option_key(nOption);
		const char *v = NULL;
		if (!key)
			rc = LL_ERR_PARAMETER;
		else
		{
			if (s->job >= 1 && s->job <= s->doc->njobs)
				v = lines_value(&s->doc->jobs[s->job - 1].head, key);
			rc = v ? atoi(v) : option_default(nOption);
		}
	}
	return stg_leave(s, rc);
}

int LlStgsysGetPageOptionValue(int hStg, int nPageIndex, int nOption)
{
	stg_handle *s;
	int rc, j, i;
	s = stg_enter(hStg);
	if (!s)
		rc = LLSTG_ERR_BADHANDLE;
	else if (!view_locate(s, nPageIndex, &j, &i))
		rc = LLSTG_ERR_ENDOFLIST;
	else
	{
		const char *key = option_key(nOption);
		const stg_page *p = &s->doc->jobs[j].pages[i];
		const char *v;
		if (!key)
			rc = LL_ERR_PARAMETER;
		else if (nOption == 0 && !lines_value(&p->lines, key))
			rc = p->number;
		else
		{
			v = page_value(&s->doc->jobs[j], p, key);
			rc = v ? atoi(v) : option_default(nOption);
		}
	}
	return stg_leave(s, rc);
}

int LlStgsysGetPageOptionStringA(int hStg, int nPageIndex, int nOption, char *pszBuffer, int nBufSize)
{
	stg_handle *s;
	int rc, j, i;
	s = stg_enter(hStg);
	if (!s)
		rc = LLSTG_ERR_BADHANDLE;
	else if (!view_locate(s, nPageIndex, &j, &i))
		rc = LLSTG_ERR_ENDOFLIST;
	else
	{
		const char *key = option_key(nOption);
		const char *v;
		if (!key)
			rc = LL_ERR_PARAMETER;
		else
		{
			v = page_value(&s->doc->jobs[j], &s->doc->jobs[j].pages[i], key);
			rc = copy_out(pszBuffer, nBufSize, v ? v : "");
		}
	}
	return stg_leave(s, rc);
}

int LlStgsysSetPageOptionStringA(int hStg, int nPageIndex, int nOption, const char *pszBuffer)
{
	stg_handle *s;
	int rc, j, i;
	s = stg_enter(hStg);
	if (!s)
		rc = LLSTG_ERR_BADHANDLE;
	else if (s->readonly)
		rc = LLSTG_ERR_ACCESSDENIED;
	else if (!view_locate(s, nPageIndex, &j, &i))
		rc = LLSTG_ERR_ENDOFLIST;
	else if (nOption < 100 || nOption > 109 || !pszBuffer || strchr(pszBuffer, '\n'))
		rc = LL_ERR_PARAMETER;
	else
	{
		lines_set(&s->doc->jobs[j].pages[i].lines, option_key(nOption), pszBuffer);
		rc = doc_save(s->doc, s->path);
	}
	return stg_leave(s, rc);
}

/* Appends all jobs of the second storage to the first one's file. */
int LlStgsysAppend(int hStg, int hStgToAppend)
{
	stg_handle *s, *t;
	int rc;
	s = stg_enter(hStg);
	t = get_handle(hStgToAppend);
	if (!s || !t)
		rc = LLSTG_ERR_BADHANDLE;
	else if (s->readonly)
		rc = LLSTG_ERR_ACCESSDENIED;
	else
	{
		int n = t->doc->njobs;
		stg_job *copies = calloc((size_t)n + 1, sizeof(stg_job));
		rc = 0;
		if (!copies)
			rc = LLSTG_ERR_WRITE;
		for (int k = 0; rc == 0 && k < n; k++)
			job_copy(&copies[k], &t->doc->jobs[k]);
		for (int k = 0; rc == 0 && k < n; k++)
		{
			stg_job *job = doc_add_job(s->doc);
			if (job)
				*job = copies[k];
			else
				job_free(&copies[k]);
		}
		free(copies);
		if (rc == 0)
			rc = doc_save(s->doc, s->path);
	}
	return stg_leave(s, rc);
}

int LlStgsysDeleteJob(int hStg, int nJobIndex)
{
	stg_handle *s;
	int rc;
	s = stg_enter(hStg);
	if (!s)
		rc = LLSTG_ERR_BADHANDLE;
	else if (s->readonly)
		rc = LLSTG_ERR_ACCESSDENIED;
	else if (nJobIndex < 1 || nJobIndex > s->doc->njobs)
		rc = LLSTG_ERR_BADJOB;
	else
	{
		stg_doc *d = s->doc;
		job_free(&d->jobs[nJobIndex - 1]);
		memmove(&d->jobs[nJobIndex - 1], &d->jobs[nJobIndex], (size_t)(d->njobs - nJobIndex) * sizeof(stg_job));
		d->njobs--;
		if (s->job > d->njobs)
			s->job = d->njobs > 0 ? d->njobs : 1;
		rc = doc_save(d, s->path);
	}
	return stg_leave(s, rc);
}

int LlStgsysDeletePage(int hStg, int nPageIndex)
{
	stg_handle *s;
	int rc, j, i;
	s = stg_enter(hStg);
	if (!s)
		rc = LLSTG_ERR_BADHANDLE;
	else if (s->readonly)
		rc = LLSTG_ERR_ACCESSDENIED;
	else if (!view_locate(s, nPageIndex, &j, &i))
		rc = LLSTG_ERR_ENDOFLIST;
	else
	{
		stg_job *job = &s->doc->jobs[j];
		lines_free(&job->pages[i].lines);
		memmove(&job->pages[i], &job->pages[i + 1], (size_t)(job->npages - i - 1) * sizeof(stg_page));
		job->npages--;
		rc = doc_save(s->doc, s->path);
	}
	return stg_leave(s, rc);
}

/* The stand-in draws nothing: no metafile. */
int LlStgsysGetPageMetafile(int hStg, int nPageIndex)
{
	(void)hStg;
	(void)nPageIndex;
	return 0;
}

int LlStgsysGetPageMetafile16(int hStg, int nPageIndex)
{
	(void)hStg;
	(void)nPageIndex;
	return 0;
}

int LlStgsysDestroyMetafile(int hMF)
{
	(void)hMF;
	return 0;
}

/* Draws nothing; checks the handle and the page index. pRC is a pointer the component packs into
   an int: it is not followed. */
int LlStgsysDrawPage(int hStg, void *hDC, int hPrnDC, int bAskPrinter, int pRC, int nPageIndex, int bFit, int pReserved)
{
	stg_handle *s;
	int rc, j, i;
	(void)hDC;
	(void)hPrnDC;
	(void)bAskPrinter;
	(void)pRC;
	(void)bFit;
	(void)pReserved;
	s = stg_enter(hStg);
	if (!s)
		rc = LLSTG_ERR_BADHANDLE;
	else if (!view_locate(s, nPageIndex, &j, &i))
		rc = LLSTG_ERR_ENDOFLIST;
	else
		rc = 0;
	return stg_leave(s, rc);
}

int LlStgsysGetLastError(int hStg)
{
	stg_handle *s;
	int rc;
	s = stg_enter(hStg);
	rc = s ? s->lasterror : LLSTG_ERR_BADHANDLE;
	pthread_mutex_unlock(&stg_lock);
	return rc;
}

/* Deletes the storage file; the handle stays open on an empty storage until closed. */
int LlStgsysDeleteFiles(int hStg)
{
	stg_handle *s;
	int rc;
	s = stg_enter(hStg);
	if (!s)
		rc = LLSTG_ERR_BADHANDLE;
	else if (s->readonly)
		rc = LLSTG_ERR_ACCESSDENIED;
	else if (unlink(s->path) != 0 && errno != ENOENT)
		rc = LLSTG_ERR_WRITE;
	else
	{
		llstub_stg_free(s->doc);
		s->doc = calloc(1, sizeof(stg_doc));
		s->job = 1;
		rc = s->doc ? 0 : LLSTG_ERR_WRITE;
	}
	return stg_leave(s, rc);
}

/* Prints pages of the handle's view: writes their text copy to "<storage>.print.txt". */
static int print_view(stg_handle *s, const char *printer1, const char *printer2, int start, int end, int copies, int flags)
{
	int count = view_pages(s);
	int gfirst, glast;
	char *dest;
	int rc;

	if (count == 0)
		return LLSTG_ERR_ENDOFLIST;
	if (start < 0)
		start = 0;
	if (end < 0 || end >= count)
		end = count - 1;
	if (start > end)
		return LLSTG_ERR_ENDOFLIST;
	gfirst = view_to_global(s, start);
	glast = view_to_global(s, end);
	dest = llstub_stg_sibling(s->path, ".print.txt");
	if (!dest)
		return LLSTG_ERR_WRITE;
	rc = llstub_stg_write_pages(s->doc, dest, gfirst, glast, copies, (flags & PRINTFLAG_STACKEDCOPIES) != 0,
		(printer1 && *printer1) ? printer1 : printer2);
	free(dest);
	return rc;
}

int LlStgsysPrintA(int hStg, const char *pszPrinterName1, const char *pszPrinterName2, int nStartPageIndex, int nEndPageIndex, int nCopies, int nFlags, const char *pszMessage, void *hWndParent)
{
	stg_handle *s;
	int rc;
	(void)pszMessage;
	(void)hWndParent;
	s = stg_enter(hStg);
	rc = s ? print_view(s, pszPrinterName1, pszPrinterName2, nStartPageIndex, nEndPageIndex, nCopies, nFlags) : LLSTG_ERR_BADHANDLE;
	return stg_leave(s, rc);
}

int LlStgsysStoragePrintA(const char *lpszFilename, const char *pszTempPath, const char *pszPrinterName1, const char *pszPrinterName2, int nStartPageIndex, int nEndPageIndex, int nCopies, int nFlags, const char *pszMessage, void *hWndParent)
{
	int h = LlStgsysStorageOpenA(lpszFilename, pszTempPath, 1, 0);
	int rc;
	if (h < 0)
		return h;
	rc = LlStgsysPrintA(h, pszPrinterName1, pszPrinterName2, nStartPageIndex, nEndPageIndex, nCopies, nFlags, pszMessage, hWndParent);
	LlStgsysStorageClose(h);
	return rc;
}

/* Writes a text copy of all jobs and pages to pszDestFilename; the format name is not used (every
   format is the stand-in's text storage format). */
int LlStgsysConvertA(int hStg, const char *pszDestFilename, const char *pszFormat)
{
	stg_handle *s;
	int rc;
	(void)pszFormat;
	s = stg_enter(hStg);
	if (!s)
		rc = LLSTG_ERR_BADHANDLE;
	else if (!pszDestFilename || !*pszDestFilename)
		rc = LL_ERR_PARAMETER;
	else
		rc = doc_save(s->doc, pszDestFilename);
	return stg_leave(s, rc);
}
