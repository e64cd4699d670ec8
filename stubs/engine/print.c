/*
 * Stand-in for the report engine's designer, print and preview (cmll11.dll: LlDefineLayout,
 * LlSelectFileDlgTitleEx, LlPrint*, LlPrintDb*, LlGetUsedIdentifiers, LlPreview*, printer setup).
 * It shows no designer and draws nothing.
 *
 * Design writes the project file, the stand-in's plain text layout (UTF-8):
 *   #LLSTUB-PROJECT 1
 *   Type=<List|Label|Card>
 *   Title=<designer title>
 *   RecordsPerPage=<n>                  records (List) or labels per page, 10 when new
 *   Table <id>=<display name>           the tables, relations and sort orders defined
 *   Relation <relation id>=<child table>;<parent table>;<display name>
 *   SortOrder <table>=<sort order id>;<display name>
 *   UseSortOrder <table>=<sort order id>    (a user may add it: the sort order a table prints in)
 *   Help <name>=<text>                  help texts from INFOLLXTEXT (\n \t \r \\ escaped)
 *   [DesignerFunctions] ... [DesignerObjects] ...     written by llx.c
 *   [Page]                              the page part: one expression per line (variables)
 *   [Row] / [Row <table>]               the table row: one expression per line (fields); with
 *                                       tables defined, a row per table, by the names' prefix
 *   [Chart]                             chart rows: one expression per line (chart fields)
 * New layouts hold each defined name once; a user may edit the lines as in a designer, and a
 * design of an existing layout keeps its lines and RecordsPerPage/UseSortOrder.
 *
 * Print reads it back, evaluates its lines and writes the storage file of engine.h to: the
 * preview file <temp path>/<project name>.ll for Preview/PreviewControl; else Export.Path +
 * Export.File; else <temp path>/<project name>.ll for export target PRV; else
 * <Export.Path or project folder>/<project name>.<target> for another export target; otherwise
 * <project name>.ll beside the project. A list page takes RecordsPerPage records: the next
 * LlPrintFields answers -998 once and takes the same record after the next LlPrint. The tables
 * defined are walked for the data-bound loops: the roots are the master table's children
 * (LlDbSetMasterTable) or else the tables without a parent; after a record whose table has child
 * tables LlPrintFields answers -996 with the first child as current table, LlPrintFieldsEnd
 * goes on to the next child (-996) or back to the parent (0), at the root to the next root table.
 * Notifications: design sends 31, 32 and 30 when it starts and INFOLLXTEXT (35) per variable and
 * field; the help text comes back as a pointer packed into an int, whose upper half
 * ll_restore_pointer() (engine.c) takes from our own heap. Print sends 58 at start and end, 37 per
 * page and record, 51 for a layout line that fails, and with UseHostprinter 40, 52, 53 and 54.
 */
#define _GNU_SOURCE
#include "engine.h"

#include <stdlib.h>
#include <string.h>
#include <strings.h>
#include <sys/stat.h>
#include <unistd.h>

#define PROJECT_MAGIC "#LLSTUB-PROJECT 1"
#define DEFAULT_PER_PAGE 10
enum { SEC_HEAD = 0, SEC_PAGE = 1, SEC_ROW = 2, SEC_CHART = 3, SEC_OTHER = -1 };
#define LINE_NOTIFIED 0x100		/* a line's evaluation error was reported once */

typedef struct ll_project
{
	int type;
	int per_page;
	ll_list tables;		/* Table lines */
	ll_list usesort;	/* UseSortOrder lines: name = table, text = sort order */
	ll_list lines;		/* layout lines: name = expression, type = section, s2 = row table */
} ll_project;

typedef struct ll_frame
{
	int table;			/* index in job->tables */
	int rel;			/* index in job->relations, -1 for a root without relation */
	int childpos;		/* relation index of the child table printing, -1 none yet */
} ll_frame;

typedef struct ll_print
{
	ll_project prj;
	ll_list idents;		/* used names: type = bits 1 page, 2 row, 4 chart */
	char *project;
	int mode;
	int type;
	int page, on_page, full, aborted;
	FILE *out;
	char *outpath;
	int orient, paper, xsize, ysize;
	int roots[64];
	int nroots, root;
	ll_frame fr[32];
	int depth;
} ll_print;

static int print_jobs;

/* ---- small helpers ---- */

static void project_free(ll_project *p)
{
	ll_list_clear(&p->tables);
	free(p->tables.items);
	ll_list_clear(&p->usesort);
	free(p->usesort.items);
	ll_list_clear(&p->lines);
	free(p->lines.items);
	memset(p, 0, sizeof *p);
}

static void add_entry(ll_list *l, const char *name, const char *text, int type, const char *s2)
{
	ll_entry *e = ll_list_add(l);
	if (!e)
		return;
	e->name = strdup(name ? name : "");
	e->text = ll_strdup(text);
	e->type = type;
	e->s2 = ll_strdup(s2);
}

static char *change_ext(const char *path, const char *ext)
{
	const char *slash = strrchr(path, '/'), *dot = strrchr(path, '.');
	size_t stem = (dot && (!slash || dot > slash)) ? (size_t)(dot - path) : strlen(path);
	char *r = malloc(stem + strlen(ext) + 1);
	if (!r)
		return NULL;
	memcpy(r, path, stem);
	strcpy(r + stem, ext);
	return r;
}

static const char *base_name(const char *path)
{
	const char *s = strrchr(path, '/');
	return s ? s + 1 : path;
}

static char *dir_of(const char *path)
{
	const char *s = strrchr(path, '/');
	if (!s)
		return strdup(".");
	if (s == path)
		return strdup("/");
	return strndup(path, s - path);
}

static char *join(const char *dir, const char *name)
{
	char *r;
	if (!dir || !*dir || name[0] == '/')
		return strdup(name);
	if (asprintf(&r, "%s%s%s", dir, dir[strlen(dir) - 1] == '/' ? "" : "/", name) < 0)
		return NULL;
	return r;
}

/* The preview file the component expects: <path>/<project name>.ll, or beside the project. */
static char *preview_file(const char *project, const char *path)
{
	char *ll = change_ext(project, ".ll"), *r;
	if (!ll || !path || !*path)
		return ll;
	r = join(path, base_name(ll));
	free(ll);
	return r;
}

static const char *type_name(int type)
{
	return type == 1 ? "Label" : type == 3 ? "Card" : "List";
}

static void write_clean(FILE *f, const char *s)
{
	for (; s && *s; s++)
		fputc((*s == '\t' || *s == '\n' || *s == '\r') ? ' ' : *s, f);
}

static void write_escaped(FILE *f, const char *s)
{
	for (; s && *s; s++)
	{
		if (*s == '\n') fputs("\\n", f);
		else if (*s == '\t') fputs("\\t", f);
		else if (*s == '\r') fputs("\\r", f);
		else if (*s == '\\') fputs("\\\\", f);
		else fputc(*s, f);
	}
}

/* ---- the project file ---- */

/* 0, LL_ERR_NO_PROJECT when it does not exist, LL_ERR_CFG_BADFILE when it is not a layout. */
static int project_read(const char *path, ll_project *p)
{
	FILE *f;
	char *line = NULL, *table = NULL;
	size_t cap = 0;
	ssize_t len;
	int sec = SEC_HEAD, first = 1, ok = 0;

	memset(p, 0, sizeof *p);
	p->type = 2;
	p->per_page = DEFAULT_PER_PAGE;
	if (!path || !*path || !(f = fopen(path, "r")))
		return LL_ERR_NO_PROJECT;
	while ((len = getline(&line, &cap, f)) >= 0)
	{
		char *eq;
		while (len > 0 && (line[len - 1] == '\n' || line[len - 1] == '\r'))
			line[--len] = 0;
		if (first)
		{
			first = 0;
			if (strcmp(line, PROJECT_MAGIC) != 0)
				break;
			ok = 1;
			continue;
		}
		if (line[0] == '[' && len > 1 && line[len - 1] == ']')
		{
			line[len - 1] = 0;
			free(table);
			table = NULL;
			if (strcmp(line + 1, "Page") == 0)
				sec = SEC_PAGE;
			else if (strcmp(line + 1, "Chart") == 0)
				sec = SEC_CHART;
			else if (strcmp(line + 1, "Row") == 0 || strncmp(line + 1, "Row ", 4) == 0)
			{
				sec = SEC_ROW;
				table = strdup(line[4] ? line + 5 : "");
			}
			else
				sec = SEC_OTHER;
			continue;
		}
		if (sec == SEC_HEAD)
		{
			eq = strchr(line, '=');
			if (!eq)
				continue;
			*eq++ = 0;
			if (strcmp(line, "Type") == 0)
				p->type = strcasecmp(eq, "Label") == 0 ? 1 : strcasecmp(eq, "Card") == 0 ? 3 : 2;
			else if (strcmp(line, "RecordsPerPage") == 0 && atoi(eq) > 0)
				p->per_page = atoi(eq);
			else if (strncmp(line, "Table ", 6) == 0)
				add_entry(&p->tables, line + 6, eq, 0, NULL);
			else if (strncmp(line, "UseSortOrder ", 13) == 0)
				add_entry(&p->usesort, line + 13, eq, 0, NULL);
		}
		else if (sec != SEC_OTHER)
		{
			char *s = line;
			while (*s == ' ' || *s == '\t')
				s++;
			if (*s)
				add_entry(&p->lines, s, NULL, sec, sec == SEC_ROW ? table : NULL);
		}
	}
	free(line);
	free(table);
	fclose(f);
	if (!ok)
	{
		project_free(p);
		return LL_ERR_CFG_BADFILE;
	}
	return 0;
}

static void collect_ident(const char *name, void *ctx)
{
	void **c = ctx;
	ll_list *l = c[0];
	int bit = *(int *)c[1];
	for (int i = 0; i < l->count; i++)
		if (strcmp(l->items[i].name, name) == 0)
		{
			l->items[i].type |= bit;
			return;
		}
	add_entry(l, name, NULL, bit, NULL);
}

/* The names the layout's lines use, in order; type bits: 1 page, 2 row, 4 chart. */
static void project_idents(const ll_project *p, ll_list *out)
{
	for (int i = 0; i < p->lines.count; i++)
	{
		int bit = 1 << ((p->lines.items[i].type & 0xFF) - 1);
		void *ctx[2] = { out, &bit };
		ll_expr_idents(p->lines.items[i].name, collect_ident, ctx);
	}
}

/* ---- design ---- */

static char *default_project(ll_job *j, int type)
{
	char cwd[4096], *r;
	const char *ext = j->ext[type] ? j->ext[type] : type == 1 ? "lbl" : type == 3 ? "crd" : "lst";
	if (!getcwd(cwd, sizeof cwd))
		strcpy(cwd, ".");
	if (asprintf(&r, "%s/report%s%s", cwd, ext[0] == '.' ? "" : ".", ext) < 0)
		return NULL;
	return r;
}

int LlSelectFileDlgTitleExA(int hJob, intptr_t hWnd, const char *title, int nObjType, char *buf, int size, int reserved)
{
	ll_job *j = ll_job_get(hJob);
	char *name;
	int rc, type = nObjType & 0x0F;

	(void)hWnd; (void)title; (void)reserved;
	if (!j)
		return LL_ERR_BAD_JOBHANDLE;
	if (type < 1 || type > 3)
		return LL_ERR_BAD_OBJECTTYPE;
	if (!buf || size <= 0)
		return LL_ERR_PARAMETER;
	if (buf[0])
		return 0;	/* no dialog: the name given is the one chosen */
	name = default_project(j, type);
	rc = ll_copy_out(buf, size, name);
	free(name);
	return rc;
}

/* The table a field name belongs to: its prefix before the first '.', if that is a table. */
static const char *table_of_name(ll_job *j, const char *name)
{
	const char *dot = strchr(name, '.');
	for (int i = 0; dot && i < j->tables.count; i++)
		if (strlen(j->tables.items[i].name) == (size_t)(dot - name) && strncasecmp(name, j->tables.items[i].name, dot - name) == 0)
			return j->tables.items[i].name;
	return "";
}

static void write_section(FILE *f, int *cur_sec, const char **cur_table, int sec, const char *table)
{
	if (*cur_sec == sec && (sec != SEC_ROW || strcmp(*cur_table, table) == 0))
		return;
	if (sec == SEC_PAGE)
		fputs("[Page]\n", f);
	else if (sec == SEC_CHART)
		fputs("[Chart]\n", f);
	else if (*table)
		fprintf(f, "[Row %s]\n", table);
	else
		fputs("[Row]\n", f);
	*cur_sec = sec;
	*cur_table = table;
}

/* INFOLLXTEXT (35): the help text the application gives for a name, malloc'd or NULL. */
static char *help_text(ll_job *j, const char *name)
{
	char *arg, *text = NULL;
	int packed;
	void *p;

	if (!j->cb)
		return NULL;
	arg = ll_callback_text(name);
	packed = ll_notify(j, 35, (intptr_t)arg);
	free(arg);
	p = ll_restore_pointer(packed);
	if (p)
	{
		text = ll_from_callback_text(p);
		free(p);	/* the component hands the allocation over */
	}
	if (text && !*text)
	{
		free(text);
		text = NULL;
	}
	return text;
}

int LlDefineLayoutA(int hJob, intptr_t hWnd, const char *title, int nObjType, const char *pszObjName)
{
	ll_job *j = ll_job_get(hJob);
	ll_project old;
	int have_old, type = nObjType & 0x0F, cur_sec = -2;
	const char *cur_table = "";
	char *path, *tmp;
	FILE *f;

	(void)hWnd;
	if (!j)
		return LL_ERR_BAD_JOBHANDLE;
	if (type < 1 || type > 3)
		return LL_ERR_BAD_OBJECTTYPE;
	path = (pszObjName && *pszObjName) ? strdup(pszObjName) : default_project(j, type);
	if (!path)
		return LL_ERR_PARAMETER;

	/* the designer starts: its menus and help */
	ll_notify(j, 31, (intptr_t)hJob);
	ll_notify(j, 32, (intptr_t)hJob);
	ll_notify(j, 30, (intptr_t)((1 << 16) | type));

	have_old = project_read(path, &old) == 0;
	if (asprintf(&tmp, "%s.tmp%d", path, (int)getpid()) < 0 || !(f = fopen(tmp, "w")))
	{
		if (have_old)
			project_free(&old);
		free(path);
		return LL_ERR_CANNOTCREATETEMPFILE;
	}
	fprintf(f, "%s\nType=%s\nTitle=", PROJECT_MAGIC, type_name(type));
	write_clean(f, title);
	fprintf(f, "\nRecordsPerPage=%d\n", have_old ? old.per_page : DEFAULT_PER_PAGE);
	for (int i = 0; i < j->tables.count; i++)
		fprintf(f, "Table %s=%s\n", j->tables.items[i].name, j->tables.items[i].text);
	for (int i = 0; i < j->relations.count; i++)
	{
		ll_entry *r = &j->relations.items[i];
		fprintf(f, "Relation %s=%s;%s;%s\n", r->s2, r->name, r->text, r->s3);
	}
	for (int i = 0; i < j->sorts.count; i++)
		fprintf(f, "SortOrder %s=%s;%s\n", j->sorts.items[i].name, j->sorts.items[i].text, j->sorts.items[i].s2);
	for (int i = 0; have_old && i < old.usesort.count; i++)
		fprintf(f, "UseSortOrder %s=%s\n", old.usesort.items[i].name, old.usesort.items[i].text);
	for (int pass = 0; pass < 2; pass++)
	{
		ll_list *l = pass ? &j->fields : &j->vars;
		for (int i = 0; i < l->count; i++)
		{
			char *h = help_text(j, l->items[i].name);
			if (h)
			{
				fprintf(f, "Help %s=", l->items[i].name);
				write_escaped(f, h);
				fputc('\n', f);
				free(h);
			}
		}
	}
	fflush(f);
	llx_write_project(hJob, f);
	fflush(f);
	if (have_old)
	{
		for (int i = 0; i < old.lines.count; i++)
		{
			ll_entry *e = &old.lines.items[i];
			write_section(f, &cur_sec, &cur_table, e->type, e->s2 ? e->s2 : "");
			fprintf(f, "%s\n", e->name);
		}
		project_free(&old);
	}
	else
	{
		write_section(f, &cur_sec, &cur_table, SEC_PAGE, "");
		for (int i = 0; i < j->vars.count; i++)
			fprintf(f, "%s\n", j->vars.items[i].name);
		if (type == 2)
		{
			/* the generic row (when it has lines or there are no tables), then one per table */
			int generic = 0;
			for (int i = 0; i < j->fields.count; i++)
				generic += !*table_of_name(j, j->fields.items[i].name);
			if (generic || !j->tables.count)
				write_section(f, &cur_sec, &cur_table, SEC_ROW, "");
			for (int i = 0; i < j->fields.count; i++)
				if (!*table_of_name(j, j->fields.items[i].name))
					fprintf(f, "%s\n", j->fields.items[i].name);
			for (int t = 0; t < j->tables.count; t++)
			{
				int any = 0;
				for (int i = 0; i < j->fields.count; i++)
					if (table_of_name(j, j->fields.items[i].name) == j->tables.items[t].name)
					{
						if (!any++)
							write_section(f, &cur_sec, &cur_table, SEC_ROW, j->tables.items[t].name);
						fprintf(f, "%s\n", j->fields.items[i].name);
					}
			}
		}
		if (j->charts.count)
		{
			write_section(f, &cur_sec, &cur_table, SEC_CHART, "");
			for (int i = 0; i < j->charts.count; i++)
				fprintf(f, "%s\n", j->charts.items[i].name);
		}
	}
	if (fclose(f) != 0 || rename(tmp, path) != 0)
	{
		unlink(tmp);
		free(tmp);
		free(path);
		return LL_ERR_CANNOTCREATETEMPFILE;
	}
	free(tmp);
	free(path);
	return 0;
}

int LlGetUsedIdentifiersA(int hJob, const char *pszProjectName, char *buf, int size)
{
	ll_job *j = ll_job_get(hJob);
	ll_project p;
	ll_list ids = { 0 };
	size_t n = 1;
	char *s;
	int rc;

	if (!j)
		return LL_ERR_BAD_JOBHANDLE;
	rc = project_read(pszProjectName, &p);
	if (rc)
		return rc;
	project_idents(&p, &ids);
	for (int i = 0; i < ids.count; i++)
		n += strlen(ids.items[i].name) + 1;
	s = calloc(1, n);
	for (int i = 0; s && i < ids.count; i++)
	{
		if (i)
			strcat(s, ";");
		strcat(s, ids.items[i].name);
	}
	if (!s)
		rc = -102;
	else if (!buf || size <= 0)
		rc = (int)strlen(s) + 1;	/* the size needed, with the terminating 0 */
	else
		rc = ll_copy_out(buf, size, s);
	free(s);
	ll_list_clear(&ids);
	free(ids.items);
	project_free(&p);
	return rc;
}

/* ---- print state ---- */

void ll_print_free(ll_job *j)
{
	ll_print *pr = j->pr;

	if (!pr)
		return;
	if (pr->out)
		fclose(pr->out);
	project_free(&pr->prj);
	ll_list_clear(&pr->idents);
	free(pr->idents.items);
	free(pr->project);
	free(pr->outpath);
	free(pr);
	j->pr = NULL;
}

typedef struct ll_printer	/* LlPrinter.cs */
{
	int nSize;
	int bFirst;
	int nCmd;
	int hWnd;
	int hDC;
	short nOrientation;
	int bPhysPage;
	int nBufSize;
	int pszBuffer;
	int nUniqueNumber;
	int nUniqueNumberCompare;
	int nPaperFormat;
	int xPaperSize;
	int yPaperSize;
} ll_printer;

typedef struct ll_printjobinfo	/* LlPrintJobInfo.cs */
{
	int nSize;
	int hJob;
	char sDeviceName[80];
	int nJobID;
	int nJobStatus;
} ll_printjobinfo;

typedef struct ll_meterinfo		/* LlMeterInfo.cs */
{
	int nSize;
	int hWnd;
	int nTotal;
	int nCurrent;
	int nJob;
} ll_meterinfo;

static const char *printer_name(ll_job *j)
{
	return j->printer && *j->printer ? j->printer : "Text Printer";
}

/* HOSTPRINTER (40) and CMND_CREATEDC/STARTDOC/NEWPAGE (52..54): a handler may change the paper. */
static void host_printer(ll_job *j, int msg, int cmd)
{
	ll_printer p;
	ll_print *pr = j->pr;

	if (!j->opt[13] || !j->cb)
		return;
	memset(&p, 0, sizeof p);
	p.nSize = sizeof p;
	p.bFirst = pr->page <= 1;
	p.nCmd = cmd;
	p.nOrientation = (short)pr->orient;
	p.bPhysPage = 1;
	p.nUniqueNumber = j->handle;
	p.nPaperFormat = pr->paper;
	p.xPaperSize = pr->xsize;
	p.yPaperSize = pr->ysize;
	ll_notify(j, msg, (intptr_t)&p);
	pr->orient = p.nOrientation;
	pr->paper = p.nPaperFormat;
	pr->xsize = p.xPaperSize;
	pr->ysize = p.yPaperSize;
}

static void job_info(ll_job *j, int status)
{
	ll_printjobinfo info;

	if (!j->cb)
		return;
	memset(&info, 0, sizeof info);
	info.nSize = sizeof info;
	info.hJob = j->handle;
	snprintf(info.sDeviceName, sizeof info.sDeviceName, "%s", printer_name(j));
	info.nJobID = print_jobs;
	info.nJobStatus = status;
	ll_notify(j, 58, (intptr_t)&info);
}

static void meter(ll_job *j, int total, int current)
{
	ll_meterinfo m = { sizeof(ll_meterinfo), 0, total, current, 1 };
	if (j->cb && total > 0)
		ll_notify(j, 37, (intptr_t)&m);
}

/* ---- the table walk ---- */

static int walkable(ll_job *j, int t)
{
	ll_print *pr = j->pr;
	if (!pr->prj.tables.count)
		return 1;
	return ll_list_find(&pr->prj.tables, NULL, j->tables.items[t].name) != NULL;
}

static int table_index(ll_job *j, const char *name)
{
	for (int i = 0; name && i < j->tables.count; i++)
		if (strcasecmp(j->tables.items[i].name, name) == 0)
			return i;
	return -1;
}

static void find_roots(ll_job *j)
{
	ll_print *pr = j->pr;
	pr->nroots = 0;
	for (int t = 0; t < j->tables.count && pr->nroots < 64; t++)
	{
		int rel = -1, is_root;
		if (!walkable(j, t))
			continue;
		if (j->master)
		{
			for (int r = 0; r < j->relations.count && rel < 0; r++)
				if (strcasecmp(j->relations.items[r].name, j->tables.items[t].name) == 0
					&& strcasecmp(j->relations.items[r].text, j->master) == 0)
					rel = r;
			is_root = rel >= 0;
		}
		else
		{
			is_root = 1;
			for (int r = 0; r < j->relations.count; r++)
			{
				int parent = table_index(j, j->relations.items[r].text);
				if (strcasecmp(j->relations.items[r].name, j->tables.items[t].name) == 0 && parent >= 0 && walkable(j, parent))
					is_root = 0;
			}
		}
		if (is_root)
		{
			pr->roots[pr->nroots++] = t | (rel + 1) << 16;	/* table, relation + 1 */
		}
	}
	pr->root = 0;
	pr->depth = 0;
	if (pr->nroots)
	{
		pr->depth = 1;
		pr->fr[0].table = pr->roots[0] & 0xFFFF;
		pr->fr[0].rel = (pr->roots[0] >> 16) - 1;
		pr->fr[0].childpos = -1;
	}
}

/* The next child table of the frame's table after relation 'after'; pushes it. */
static int push_child(ll_job *j, int after)
{
	ll_print *pr = j->pr;
	ll_frame *top = &pr->fr[pr->depth - 1];

	if (pr->depth >= 32)
		return 0;
	for (int r = after + 1; r < j->relations.count; r++)
	{
		int child = table_index(j, j->relations.items[r].name);
		if (child < 0 || !walkable(j, child) || (j->master && strcasecmp(j->relations.items[r].name, j->master) == 0))
			continue;
		if (strcasecmp(j->relations.items[r].text, j->tables.items[top->table].name) != 0)
			continue;
		top->childpos = r;
		pr->fr[pr->depth].table = child;
		pr->fr[pr->depth].rel = r;
		pr->fr[pr->depth].childpos = -1;
		pr->depth++;
		return 1;
	}
	return 0;
}

static const char *current_table(ll_job *j)
{
	ll_print *pr = j->pr;
	return (pr && pr->depth) ? j->tables.items[pr->fr[pr->depth - 1].table].name : "";
}

/* ---- output ---- */

static const char *xparam(ll_job *j, const char *key)
{
	for (int i = 0; i < j->xparams.count; i++)
		if (j->xparams.items[i].type == 1 && strcasecmp(j->xparams.items[i].name, key) == 0 && *j->xparams.items[i].text)
			return j->xparams.items[i].text;
	return NULL;
}

static char *output_path(ll_job *j)
{
	ll_print *pr = j->pr;
	const char *target = j->prnoptstr[2] && *j->prnoptstr[2] ? j->prnoptstr[2] : NULL;
	const char *file = xparam(j, "Export.File"), *path = xparam(j, "Export.Path");
	char *dir, *r, *name;

	if (pr->mode & 0x0200)
		return preview_file(pr->project, j->temppath);
	if (file || (target && strcasecmp(target, "PRV") != 0))
	{
		dir = path ? strdup(path) : dir_of(pr->project);
		if (file)
			name = strdup(file);
		else
		{
			char *stem = change_ext(base_name(pr->project), "");
			if (asprintf(&name, "%s.%s", stem ? stem : "report", target) < 0)
				name = NULL;
			free(stem);
			for (char *s = name ? strrchr(name, '.') : NULL; s && *s; s++)
				*s = (char)((*s >= 'A' && *s <= 'Z') ? *s + 32 : *s);
		}
		r = name ? join(dir, name) : NULL;
		free(dir);
		free(name);
		return r;
	}
	if (target)
		return preview_file(pr->project, j->temppath);
	return change_ext(pr->project, ".ll");
}

static int ensure_out(ll_job *j)
{
	ll_print *pr = j->pr;

	if (pr->out)
		return 0;
	free(pr->outpath);
	pr->outpath = output_path(j);
	if (!pr->outpath || !(pr->out = fopen(pr->outpath, "w")))
		return LL_ERR_CANNOTCREATETEMPFILE;
	fprintf(pr->out, "%s\n[Job]\nProject=", STORAGE_MAGIC);
	write_clean(pr->out, pr->project);
	fputs("\nPrinter=", pr->out);
	write_clean(pr->out, printer_name(j));
	fputs("\nPrinterPort=FILE:\n", pr->out);
	if (j->prnoptstr[3] && *j->prnoptstr[3])
	{
		fputs("Job=", pr->out);
		write_clean(pr->out, j->prnoptstr[3]);
		fputc('\n', pr->out);
	}
	fprintf(pr->out, "Orientation=%d\nPaperFormat=%d\nPaperSize=%dx%d\nCopies=%d\n", pr->orient, pr->paper,
		pr->xsize, pr->ysize, j->prnopt[0] > 0 ? j->prnopt[0] : 1);
	return 0;
}

/* Evaluates a layout line; errors give an empty value and are reported once (51). */
static char *line_value(ll_job *j, ll_entry *line, int scope)
{
	ll_value v;
	char err[512], *t;

	if (ll_expr(j, line->name, scope, 1, &v, err, sizeof err) != 0)
	{
		if (!(line->type & LINE_NOTIFIED))
		{
			line->type |= LINE_NOTIFIED;
			ll_notify_exprerror(j, err);
		}
		return strdup("");
	}
	t = ll_value_text(j, &v);
	ll_value_free(&v);
	return t ? t : strdup("");
}

/* Writes "<kind> name=value\tname=value..." for the lines of a section (and row table). */
static void write_values(ll_job *j, const char *kind, int sec, const char *table, int scope)
{
	ll_print *pr = j->pr;
	int first = 1;

	fputs(kind, pr->out);
	for (int i = 0; i < pr->prj.lines.count; i++)
	{
		ll_entry *e = &pr->prj.lines.items[i];
		char *t;
		if ((e->type & 0xFF) != sec || (sec == SEC_ROW && strcasecmp(e->s2 ? e->s2 : "", table) != 0))
			continue;
		t = line_value(j, e, scope);
		fputc(first ? ' ' : '\t', pr->out);
		write_clean(pr->out, e->name);
		fputc('=', pr->out);
		write_clean(pr->out, t);
		free(t);
		first = 0;
	}
	fputc('\n', pr->out);
}

static int new_page(ll_job *j)
{
	ll_print *pr = j->pr;
	int rc = ensure_out(j);

	if (rc)
		return rc;
	pr->page++;
	pr->on_page = 0;
	pr->full = 0;
	fprintf(pr->out, "[Page %d]\n", pr->page);
	host_printer(j, 54, 0);
	meter(j, pr->prj.per_page, 0);
	if (pr->type == 2)
	{
		for (int i = 0; i < pr->prj.lines.count; i++)
		{
			ll_entry *e = &pr->prj.lines.items[i];
			char *t;
			if ((e->type & 0xFF) != SEC_PAGE)
				continue;
			t = line_value(j, e, SCOPE_VARS);
			fputs("Var ", pr->out);
			write_clean(pr->out, e->name);
			fputc('=', pr->out);
			write_clean(pr->out, t);
			fputc('\n', pr->out);
			free(t);
		}
	}
	return 0;
}

/* ---- print entry points ---- */

static void ignore_ident(const char *name, void *ctx)
{
	(void)name;
	(void)ctx;
}

static int print_start(int hJob, int nObjType, const char *proj, int mode)
{
	ll_job *j = ll_job_get(hJob);
	ll_print *pr;
	int rc, type = nObjType & 0x0F;

	if (!j)
		return LL_ERR_BAD_JOBHANDLE;
	if (type < 1 || type > 3)
		return LL_ERR_BAD_OBJECTTYPE;
	ll_print_free(j);	/* a job left unfinished is dropped */
	pr = calloc(1, sizeof(ll_print));
	if (!pr)
		return -102;
	rc = project_read(proj, &pr->prj);
	if (rc)
	{
		free(pr);
		return rc;
	}
	j->pr = pr;
	pr->project = strdup(proj);
	pr->mode = mode;
	pr->type = type;
	pr->orient = 1;		/* portrait, A4 in 1/10 mm */
	pr->paper = 9;
	pr->xsize = 2100;
	pr->ysize = 2970;
	memset(j->prnopt, 0, sizeof j->prnopt);
	for (int i = 0; i < 16; i++)
		ll_set_str(&j->prnoptstr[i], NULL);
	project_idents(&pr->prj, &pr->idents);
	/* syntax errors of the layout are reported now */
	for (int i = 0; i < pr->prj.lines.count; i++)
	{
		char err[512];
		ll_entry *e = &pr->prj.lines.items[i];
		if (ll_expr_idents(e->name, ignore_ident, NULL) == 0)
			continue;
		ll_expr(j, e->name, SCOPE_VARS | SCOPE_FIELDS | SCOPE_CHART, 0, NULL, err, sizeof err);
		e->type |= LINE_NOTIFIED;
		ll_notify_exprerror(j, err);
	}
	find_roots(j);
	print_jobs++;
	meter(j, pr->prj.lines.count, pr->prj.lines.count);
	job_info(j, 0x0008);	/* JOB_STATUS_SPOOLING */
	host_printer(j, 40, 1);	/* CreateDC */
	host_printer(j, 52, 1);
	host_printer(j, 53, 0);
	return 0;
}

int LlPrintStartA(int hJob, int nObjType, const char *proj, int nPrintOptions, int dummy)
{
	(void)dummy;
	return print_start(hJob, nObjType, proj, nPrintOptions);
}

int LlPrintWithBoxStartA(int hJob, int nObjType, const char *proj, int nPrintOptions, int nBoxType, intptr_t hWnd, const char *title)
{
	(void)nBoxType; (void)hWnd; (void)title;
	return print_start(hJob, nObjType, proj, nPrintOptions);
}

#define PRINT_OR_FAIL(h) ll_job *j = ll_job_get(h); ll_print *pr; if (!j) return LL_ERR_BAD_JOBHANDLE; \
	pr = j->pr; if (!pr) return LL_ERR_PRINTING_JOB

int LlPrint(int hJob)
{
	int rc;
	PRINT_OR_FAIL(hJob);
	if (pr->aborted)
		return -99;
	if (pr->type == 2)
		return new_page(j);
	/* labels and cards: each call prints one */
	if (pr->page == 0 || pr->on_page >= pr->prj.per_page)
	{
		int list = pr->type;
		pr->type = 0;
		rc = new_page(j);
		pr->type = list;
		if (rc)
			return rc;
	}
	write_values(j, "Label", SEC_PAGE, "", SCOPE_VARS);
	pr->on_page++;
	meter(j, pr->prj.per_page, pr->on_page);
	return 0;
}

int LlPrintFields(int hJob)
{
	int rc;
	PRINT_OR_FAIL(hJob);
	if (pr->aborted)
		return -99;
	if (pr->type != 2)
		return -32;
	if (pr->page == 0 || pr->full)
	{
		if ((rc = new_page(j)) != 0)
			return rc;
	}
	else if (pr->on_page >= pr->prj.per_page)
	{
		pr->full = 1;
		return LL_WRN_REPEAT_DATA;
	}
	{
		const char *t = current_table(j);
		int has = 0;
		for (int i = 0; *t && i < pr->prj.lines.count && !has; i++)
			has = (pr->prj.lines.items[i].type & 0xFF) == SEC_ROW && pr->prj.lines.items[i].s2
				&& strcasecmp(pr->prj.lines.items[i].s2, t) == 0;
		write_values(j, "Record", SEC_ROW, has ? t : "", SCOPE_FIELDS | SCOPE_VARS);
	}
	pr->on_page++;
	meter(j, pr->prj.per_page, pr->on_page);
	if (pr->depth && push_child(j, -1))
		return LL_WRN_TABLECHANGE;
	return 0;
}

int LlPrintFieldsEnd(int hJob)
{
	PRINT_OR_FAIL(hJob);
	if (pr->aborted)
		return -99;
	if (pr->depth > 1)
	{
		pr->depth--;
		return push_child(j, pr->fr[pr->depth - 1].childpos) ? LL_WRN_TABLECHANGE : 0;
	}
	if (pr->depth == 1)
	{
		pr->root = pr->root + 1 < pr->nroots ? pr->root + 1 : 0;
		pr->fr[0].table = pr->roots[pr->root] & 0xFFFF;
		pr->fr[0].rel = (pr->roots[pr->root] >> 16) - 1;
		pr->fr[0].childpos = -1;
		return pr->root ? LL_WRN_TABLECHANGE : 0;
	}
	return 0;
}

int LlPrintDeclareChartRow(int hJob, int nFlags)
{
	ll_job *j = ll_job_get(hJob);
	int has = 0, rc;

	(void)nFlags;
	if (!j)
		return LL_ERR_BAD_JOBHANDLE;
	if (!j->pr || j->pr->aborted)
		return 0;	/* outside a print (design) nothing is written */
	for (int i = 0; i < j->pr->prj.lines.count && !has; i++)
		has = (j->pr->prj.lines.items[i].type & 0xFF) == SEC_CHART;
	if (!has)
		return 0;
	if (j->pr->page == 0)
	{
		if ((rc = new_page(j)) != 0)
			return rc;
	}
	write_values(j, "Chart", SEC_CHART, "", SCOPE_CHART | SCOPE_VARS);
	return 0;
}

int LlPrintEnd(int hJob, int nPages)
{
	int rc = 0;
	(void)nPages;
	PRINT_OR_FAIL(hJob);
	if (pr->aborted)
	{
		if (pr->out)
		{
			fclose(pr->out);
			pr->out = NULL;
			unlink(pr->outpath);
		}
	}
	else
	{
		rc = ensure_out(j);
		if (pr->out && fclose(pr->out) != 0)
			rc = LL_ERR_CANNOTCREATETEMPFILE;
		pr->out = NULL;
		job_info(j, 0x0080);	/* JOB_STATUS_PRINTED */
	}
	ll_print_free(j);
	return rc;
}

int LlPrintAbort(int hJob)
{
	PRINT_OR_FAIL(hJob);
	pr->aborted = 1;
	return 0;
}

int LlPrintResetProjectState(int hJob)
{
	PRINT_OR_FAIL(hJob);
	find_roots(j);
	pr->full = 0;
	return 0;
}

int LlPrintResetObjectStates(int hJob)
{
	PRINT_OR_FAIL(hJob);
	(void)pr;
	return 0;
}

int LlPrintIsVariableUsedA(int hJob, const char *name);

static int is_used(ll_job *j, const char *name, int bits)
{
	ll_print *pr = j->pr;
	size_t n;
	int prefix;

	if (!pr || !pr->idents.count || !name)
		return 1;	/* no project names known */
	n = strlen(name);
	prefix = n > 0 && name[n - 1] == '*';
	for (int i = 0; i < pr->idents.count; i++)
	{
		ll_entry *e = &pr->idents.items[i];
		if (!(e->type & bits))
			continue;
		if (prefix ? (j->opt[46] ? strncmp(e->name, name, n - 1) : strncasecmp(e->name, name, n - 1)) == 0
			: ll_name_eq(j, e->name, name))
			return 1;
	}
	return 0;
}

int LlPrintIsVariableUsedA(int hJob, const char *name)
{
	ll_job *j = ll_job_get(hJob);
	return j ? is_used(j, name, 1 | 2 | 4) : LL_ERR_BAD_JOBHANDLE;
}

int LlPrintIsFieldUsedA(int hJob, const char *name)
{
	ll_job *j = ll_job_get(hJob);
	return j ? is_used(j, name, 2) : LL_ERR_BAD_JOBHANDLE;
}

int LlPrintIsChartFieldUsedA(int hJob, const char *name)
{
	ll_job *j = ll_job_get(hJob);
	return j ? is_used(j, name, 4) : LL_ERR_BAD_JOBHANDLE;
}

int LlPrintGetChartObjectCount(int hJob, int nType)
{
	ll_job *j = ll_job_get(hJob);
	(void)nType;
	if (!j)
		return LL_ERR_BAD_JOBHANDLE;
	for (int i = 0; j->pr && i < j->pr->prj.lines.count; i++)
		if ((j->pr->prj.lines.items[i].type & 0xFF) == SEC_CHART)
			return 1;
	return 0;
}

/* ---- print options and queries ---- */

int LlPrintSetOption(int hJob, int nIndex, int nValue)
{
	ll_job *j = ll_job_get(hJob);
	if (!j)
		return LL_ERR_BAD_JOBHANDLE;
	if (nIndex < 0 || nIndex >= 64)
		return LL_ERR_PARAMETER;
	j->prnopt[nIndex] = nValue;
	return 0;
}

int LlPrintGetOption(int hJob, int nIndex)
{
	ll_job *j = ll_job_get(hJob);
	int mode;

	if (!j)
		return LL_ERR_BAD_JOBHANDLE;
	if (nIndex < 0 || nIndex >= 64)
		return LL_ERR_PARAMETER;
	mode = j->pr ? j->pr->mode : 0;
	switch (nIndex)
	{
	case 0: return j->prnopt[0] > 0 ? j->prnopt[0] : 1;		/* Copies */
	case 1: return j->prnopt[1] > 0 ? j->prnopt[1] : 1;		/* StartPage */
	case 3: return 1;										/* Copies_Supported */
	case 5: return 1;										/* FirstPage */
	case 6: return j->prnopt[6] > 0 ? j->prnopt[6] : 99999;	/* LastPage */
	case 7: return j->pr ? j->pr->page : 0;					/* JobPages */
	case 11: return 1;										/* DefaultPrinterInstalled */
	case 13:												/* Dialog_Destination */
		return (mode & 0x0200) ? 2 : (mode & 0x0C00) ? 4 : 1;
	default: return j->prnopt[nIndex];
	}
}

int LlPrintGetPrinterInfoA(int hJob, char *prn, int prnLen, char *port, int portLen)
{
	ll_job *j = ll_job_get(hJob);
	int rc;
	if (!j)
		return LL_ERR_BAD_JOBHANDLE;
	rc = ll_copy_out(prn, prnLen, printer_name(j));
	return rc ? rc : ll_copy_out(port, portLen, "FILE:");
}

int LlPrintGetCurrentPage(int hJob) { PRINT_OR_FAIL(hJob); return pr->page; }
int LlPrintGetItemsPerPage(int hJob) { PRINT_OR_FAIL(hJob); return pr->prj.per_page; }
int LlPrintGetItemsPerTable(int hJob) { PRINT_OR_FAIL(hJob); return pr->prj.per_page; }
int LlPrintCheckLineFit(int hJob) { PRINT_OR_FAIL(hJob); return pr->on_page < pr->prj.per_page; }

int LlPrintGetRemainingItemsPerTableA(int hJob, const char *field)
{
	(void)field;
	PRINT_OR_FAIL(hJob);
	return pr->prj.per_page - pr->on_page;
}

int LlPrintGetRemainingSpacePerTableA(int hJob, const char *field, int nDimension)
{
	(void)field; (void)nDimension;
	PRINT_OR_FAIL(hJob);
	return pr->prj.per_page - pr->on_page;
}

int LlPrintGetColumnInfoA(int hJob, const char *obj, int nCol, void *pCol)
{
	(void)obj; (void)nCol; (void)pCol;
	PRINT_OR_FAIL(hJob);
	(void)pr;
	return LL_ERR_UNKNOWN_OBJECT;	/* the layout has no table objects with columns */
}

int LlPrintEnableObjectA(int hJob, const char *obj, int bEnable)
{
	ll_job *j = ll_job_get(hJob);
	(void)bEnable;
	if (!j)
		return LL_ERR_BAD_JOBHANDLE;
	return (!obj || !*obj) ? 0 : LL_ERR_UNKNOWN_OBJECT;
}

int LlPrintGetFilterExpressionA(int hJob, char *buf, int size)
{
	ll_job *j = ll_job_get(hJob);
	return j ? ll_copy_out(buf, size, "") : LL_ERR_BAD_JOBHANDLE;
}

int LlPrintWillMatchFilter(int hJob) { return ll_job_get(hJob) ? 1 : LL_ERR_BAD_JOBHANDLE; }
int LlPrintDidMatchFilter(int hJob) { return ll_job_get(hJob) ? 1 : LL_ERR_BAD_JOBHANDLE; }

/* No dialogs and no box: accepted. */
int LlPrintOptionsDialogA(int hJob, intptr_t hWnd, const char *text) { (void)hWnd; (void)text; return ll_job_get(hJob) ? 0 : LL_ERR_BAD_JOBHANDLE; }
int LlPrintOptionsDialogTitleA(int hJob, intptr_t hWnd, const char *title, const char *text) { (void)hWnd; (void)title; (void)text; return ll_job_get(hJob) ? 0 : LL_ERR_BAD_JOBHANDLE; }
int LlPrintSelectOffsetEx(int hJob, intptr_t hWnd) { (void)hWnd; return ll_job_get(hJob) ? 0 : LL_ERR_BAD_JOBHANDLE; }
int LlPrintSetBoxTextA(int hJob, const char *text, int nPercentage) { (void)text; (void)nPercentage; return ll_job_get(hJob) ? 0 : LL_ERR_BAD_JOBHANDLE; }
int LlPrintUpdateBox(int hJob) { return ll_job_get(hJob) ? 0 : LL_ERR_BAD_JOBHANDLE; }
int LlPrinterSetupA(int hJob, intptr_t hWnd, int nObjType, const char *proj) { (void)hWnd; (void)nObjType; (void)proj; return ll_job_get(hJob) ? 0 : LL_ERR_BAD_JOBHANDLE; }
int LlCreateSketchA(int hJob, int nObjType, const char *proj) { (void)nObjType; (void)proj; return ll_job_get(hJob) ? 0 : LL_ERR_BAD_JOBHANDLE; }

int LlSetPrinterToDefaultA(int hJob, int nObjType, const char *proj)
{
	ll_job *j = ll_job_get(hJob);
	(void)nObjType; (void)proj;
	if (!j)
		return LL_ERR_BAD_JOBHANDLE;
	ll_set_str(&j->printer, NULL);
	return 0;
}

int LlSetPrinterInPrinterFileW(int hJob, int nObjType, const uint16_t *proj, int nPrinter, const uint16_t *printer, int pDevMode)
{
	ll_job *j = ll_job_get(hJob);
	char *name;
	size_t n = 0;
	(void)nObjType; (void)proj; (void)nPrinter; (void)pDevMode;
	if (!j)
		return LL_ERR_BAD_JOBHANDLE;
	if (!printer)
		return LL_ERR_PARAMETER;
	while (printer[n])
		n++;
	name = malloc(n + 1);	/* printer names are ASCII; others become '?' */
	if (!name)
		return -102;
	for (size_t i = 0; i <= n; i++)
		name[i] = printer[i] < 0x80 ? (char)printer[i] : '?';
	free(j->printer);
	j->printer = name;
	return 0;
}

int LlPrintCopyPrinterConfigurationA(int hJob, const char *file, int nFunction)
{
	ll_job *j = ll_job_get(hJob);
	FILE *f;
	char line[512];

	if (!j)
		return LL_ERR_BAD_JOBHANDLE;
	if (!file || !*file)
		return LL_ERR_PARAMETER;
	if (nFunction == 1)	/* Save */
	{
		if (!(f = fopen(file, "w")))
			return -39;
		fprintf(f, "Printer=%s\n", printer_name(j));
		return fclose(f) == 0 ? 0 : -39;
	}
	if (!(f = fopen(file, "r")))
		return -38;
	if (!fgets(line, sizeof line, f) || strncmp(line, "Printer=", 8) != 0)
	{
		fclose(f);
		return -38;
	}
	fclose(f);
	line[strcspn(line, "\r\n")] = 0;
	ll_set_str(&j->printer, line + 8);
	return 0;
}

/* ---- LlPrintDb*: the table walk ---- */

int LlPrintDbGetRootTableCount(int hJob)
{
	ll_job *j = ll_job_get(hJob);
	if (!j)
		return LL_ERR_BAD_JOBHANDLE;
	return j->pr ? j->pr->nroots : 0;
}

int LlPrintDbGetCurrentTableA(int hJob, char *buf, int size, int bCompletePath)
{
	char *path = NULL;
	int rc;
	PRINT_OR_FAIL(hJob);
	if (!bCompletePath || pr->depth <= 1)
		return ll_copy_out(buf, size, current_table(j));
	for (int i = 0; i < pr->depth; i++)
	{
		char *n;
		if (asprintf(&n, "%s%s%s", path ? path : "", path ? "." : "", j->tables.items[pr->fr[i].table].name) < 0)
			n = NULL;
		free(path);
		path = n;
	}
	rc = ll_copy_out(buf, size, path);
	free(path);
	return rc;
}

int LlPrintDbGetCurrentTableRelationA(int hJob, char *buf, int size)
{
	PRINT_OR_FAIL(hJob);
	if (!pr->depth || pr->fr[pr->depth - 1].rel < 0)
		return ll_copy_out(buf, size, "");
	return ll_copy_out(buf, size, j->relations.items[pr->fr[pr->depth - 1].rel].s2);
}

int LlPrintDbGetCurrentTableSortOrderA(int hJob, char *buf, int size)
{
	ll_entry *e;
	PRINT_OR_FAIL(hJob);
	e = ll_list_find(&pr->prj.usesort, NULL, current_table(j));
	return ll_copy_out(buf, size, e ? e->text : "");
}

/* ---- preview ---- */

int LlPreviewSetTempPathA(int hJob, const char *path)
{
	ll_job *j = ll_job_get(hJob);
	if (!j)
		return LL_ERR_BAD_JOBHANDLE;
	ll_set_str(&j->temppath, path && *path ? path : NULL);
	return 0;
}

static int preview_exists(int hJob, const char *proj, const char *path)
{
	char *file;
	struct stat st;
	int rc;

	if (!ll_job_get(hJob))
		return LL_ERR_BAD_JOBHANDLE;
	if (!proj || !*proj)
		return LL_ERR_PARAMETER;
	file = preview_file(proj, path);
	rc = (file && stat(file, &st) == 0) ? 0 : LL_ERR_NO_PREVIEWFILES;
	free(file);
	return rc;
}

int LlPreviewDisplayA(int hJob, const char *proj, const char *path, intptr_t hWnd)
{
	(void)hWnd;
	return preview_exists(hJob, proj, path);	/* nothing is shown */
}

int LlPreviewDisplayExA(int hJob, const char *proj, const char *path, intptr_t hWnd, int nOptions, int pOptions)
{
	(void)hWnd; (void)nOptions; (void)pOptions;
	return preview_exists(hJob, proj, path);
}

int LlPreviewDeleteFilesA(int hJob, const char *proj, const char *path)
{
	char *file;
	if (!ll_job_get(hJob))
		return LL_ERR_BAD_JOBHANDLE;
	if (!proj || !*proj)
		return LL_ERR_PARAMETER;
	file = preview_file(proj, path);
	if (file)
		unlink(file);
	free(file);
	return 0;
}
