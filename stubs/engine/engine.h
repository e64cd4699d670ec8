/*
 * Stand-in for the native report engine (cmll11.dll, cmls11.dll) and the few Windows calls the
 * component makes. It renders and draws nothing: it keeps what it is given and writes what it
 * prints as text. Shared declarations of its source files (engine.c, expr.c, print.c, llx.c,
 * storage.c, viewer.c, mail.c). Built twice from one source: for listlabel11 (ANSI texts) and, with
 * -DLL_UNICODE, for listlabel11unicode (callback texts and viewer answers in UTF-16).
 *
 * Storage file (what a print writes; the storage, viewer and preview calls read it), UTF-8 text:
 *   #LLSTUB-STORAGE 1                 first line, marks a storage file
 *   [Job]                             a print job; Append adds more
 *   Project=<project file name>       job options the file holds
 *   Printer=<printer name>
 *   [Page <n>]                        a page, n counts from 1 within the job
 *   Var <name>=<value>                the page part: each layout variable line evaluated
 *   Record <name>=<value>\t<name>=<value>...   one printed record (table row)
 *   Chart <name>=<value>\t...         one declared chart row
 *   Label <name>=<value>\t...         one label / card (Label and Card projects)
 */
#ifndef LLSTUB_ENGINE_H
#define LLSTUB_ENGINE_H

#include <stdio.h>
#include <stddef.h>

#define STORAGE_MAGIC "#LLSTUB-STORAGE 1"

/* A computed value of an expression. */
enum { VAL_TEXT = 0, VAL_NUMBER = 1, VAL_BOOL = 2, VAL_DATE = 3, VAL_DRAWING = 4 };
typedef struct ll_value
{
	int type;
	double num;      /* number, bool (0/1), date */
	char *str;       /* text (malloc'd UTF-8), owned by the value */
} ll_value;

/* llx.c: designer functions and objects reached through the component's COM interfaces. */
void llx_set_interface(int job, int packed);   /* option LLXInterface set; 0 releases all */
/* 1: a designer function of that name ran, *result set; 0: no such function;
   -1: CheckSyntax/Execute failed, err holds the text */
int llx_call(int job, const char *name, int argc, const ll_value *args, ll_value *result, char *err, size_t errlen);
void llx_write_project(int job, FILE *project);   /* design: functions and objects of the job */


/* ---- engine core (engine.c, expr.c, print.c), shared between these files ---- */
#include <stdint.h>

/* Error codes (as LLException maps them) and the two print answers. */
#define LL_ERR_BAD_JOBHANDLE		(-1)
#define LL_ERR_BAD_OBJECTTYPE		(-3)
#define LL_ERR_PRINTING_JOB			(-4)
#define LL_ERR_NOT_YET_PRINTING		(-7)
#define LL_ERR_NO_PROJECT			(-10)
#define LL_ERR_NO_PREVIEWFILES		(-17)
#define LL_ERR_PARAMETER			(-18)
#define LL_ERR_BAD_EXPRESSION		(-19)
#define LL_ERR_EXPRESSION			(-23)
#define LL_ERR_CFG_BADFILE			(-24)
#define LL_ERR_UNKNOWN_OBJECT		(-27)
#define LL_ERR_UNKNOWNVARIABLE		(-35)
#define LL_ERR_UNKNOWNFIELD			(-36)
#define LL_ERR_BUFFERTOOSMALL		(-44)
#define LL_ERR_CANNOTCREATETEMPFILE	(-46)
#define LL_ERR_BAD_DATABASE_STRUCTURE	(-55)
#define LL_WRN_TABLECHANGE			(-996)
#define LL_WRN_REPEAT_DATA			(-998)

/* A named entry of a job: a defined variable/field/chart field (text = contents, type = field
   type), a table (text = display name), a relation (name = child, text = parent, s2 = relation
   id, s3 = display name), a sort order (name = table, text = id, s2 = display name), a parameter. */
typedef struct ll_entry
{
	char *name;
	char *text;
	int type;
	char *s2;
	char *s3;
} ll_entry;

typedef struct ll_list
{
	ll_entry *items;
	int count;
	int cap;
} ll_list;

/* The notification callback as the component declares it (LlCallbackHandler). */
typedef int (*ll_callback)(short msg, intptr_t lparam, int userparam);

#define LL_MAXOPT 256
struct ll_print;

typedef struct ll_job
{
	int handle;
	int opt[LL_MAXOPT];			/* LlSetOption */
	char *optstr[LL_MAXOPT];	/* LlSetOptionString */
	int prnopt[64];				/* LlPrintSetOption */
	char *prnoptstr[16];		/* LlPrintSetOptionString */
	ll_list vars, fields, charts, sums;
	ll_list tables, relations, sorts, xparams, defparams, prjparams;
	ll_list oldsorts;			/* LlDefineSortOrder */
	char *master;				/* LlDbSetMasterTable */
	ll_callback cb;
	char *temppath;				/* LlPreviewSetTempPath */
	char *printer;				/* LlSetPrinterInPrinterFile */
	char *ext[4];				/* LlSetFileExtensions: project extension per type 1..3 */
	char experr[1024];			/* LlExprError */
	char **exprs;				/* LlExprParse handles (index + 1) */
	int nexprs;
	struct ll_print *pr;		/* print job, NULL when none runs */
} ll_job;

/* Field type groups (LlFieldType). */
#define LL_TYPE_TEXT	0x10000000
#define LL_TYPE_NUMERIC	0x08000000
#define LL_TYPE_DATE	0x04000000
#define LL_TYPE_BOOLEAN	0x02000000
#define LL_TYPE_RTF		0x01000000
#define LL_TYPE_DRAWING	0x20000000
#define LL_TYPE_BARCODE	0x40000000

/* engine.c */
ll_job *ll_job_get(int handle);				/* NULL for a handle that is not open; -1 = pending options */
char *ll_strdup(const char *s);				/* NULL stays NULL */
void ll_set_str(char **slot, const char *s);
int ll_copy_out(char *buf, int size, const char *text);	/* 0, or -44 when it does not fit */
int ll_name_eq(const ll_job *j, const char *a, const char *b);	/* VarsCaseSensitive decides */
ll_entry *ll_list_find(ll_list *l, const ll_job *j, const char *name);
ll_entry *ll_list_add(ll_list *l);
void ll_list_clear(ll_list *l);
int ll_notify(ll_job *j, int msg, intptr_t lparam);	/* 0 when no callback is registered */
void *ll_restore_pointer(int packed);		/* upper half from our own heap, see engine.c */
size_t ll_utf16_write(uint16_t *out, const char *utf8);	/* UTF-16 and a 0 into out (room: strlen + 1 units); the units written */
char *ll_utf8_of(const uint16_t *w, size_t n);	/* malloc'd UTF-8 of n UTF-16 units */
void *ll_bstr_of(const char *utf8);			/* a BSTR as Mono frees it: malloc'd block of 4-byte byte length, UTF-16, 0 */
char *ll_callback_text(const char *utf8);	/* malloc'd: UTF-16 in the Unicode build, else UTF-8 */
char *ll_from_callback_text(const void *p);	/* malloc'd UTF-8 of a callback text (ditto) */
void ll_notify_exprerror(ll_job *j, const char *text);

/* storage.c: the storage file, shared with viewer.c. */
typedef struct stg_doc stg_doc;
stg_doc *llstub_stg_load(const char *path, int *err);
void llstub_stg_free(stg_doc *doc);
int llstub_stg_total_pages(const stg_doc *doc);
const char *llstub_stg_page_value(const stg_doc *doc, int page, const char *key);
int llstub_stg_write_pages(const stg_doc *doc, const char *dest, int first, int last, int copies, int stacked, const char *printer);
char *llstub_stg_sibling(const char *path, const char *suffix);
/* mail.c: writes one mail file into the outbox, shared with viewer.c. */
int llstub_mail_write(int count, const char *const *names, const char *const *values);

/* expr.c: expressions. scope: which names are visible. */
#define SCOPE_VARS		1
#define SCOPE_FIELDS	2
#define SCOPE_CHART		4
/* Parses (eval 0) or evaluates (eval 1) text; 0 on success, else -1 with err set. */
int ll_expr(ll_job *j, const char *text, int scope, int eval, ll_value *out, char *err, size_t errlen);
/* Calls fn for each identifier the expression uses (not function names); -1 on a syntax error. */
int ll_expr_idents(const char *text, void (*fn)(const char *name, void *ctx), void *ctx);
/* Value of a defined entry (contents and field type). */
void ll_value_of_entry(const ll_entry *e, ll_value *out);
/* Printable text of a value (malloc'd); null values print the NullValue option string. */
char *ll_value_text(const ll_job *j, const ll_value *v);
void ll_value_free(ll_value *v);
int ll_parse_number(const char *s, double *out);

/* print.c */
void ll_print_free(ll_job *j);

#endif
