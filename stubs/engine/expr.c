/*
 * Stand-in for the report engine's expressions (cmll11.dll LlExpr* entry points and the lines of
 * a layout when it prints). Plain expressions only:
 *   expr := term { '+' term }          numbers add, anything else is joined as text
 *   term := "text" | 'text' | number | True | False | name | name(expr, ...) | (expr)
 * A name is a defined variable (fields too where the caller includes them, chart fields for chart
 * lines); it may hold '.', ':', '@', '$' and inner spaces. External$(text) is answered through the
 * EVALUATE notification (12, LlExtFct); any other call goes to a designer function (llx_call).
 * LlExprEvaluateVar fills a VARIANT as Mono reads one on 64-bit: 24 bytes, vt at 0, value at 8;
 * a string is a BSTR as Mono frees it (malloc'd block: 4-byte byte length, UTF-16 text, 0; the
 * pointer is to the text). Mono turns a VT_DATE into null, so a date is handed over as its text
 * (YYYY-MM-DD, as printed).
 */
#define _GNU_SOURCE
#include "engine.h"

#include <ctype.h>
#include <math.h>
#include <stdarg.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>

typedef struct ex_ctx
{
	ll_job *job;
	const char *src;
	const char *p;
	int scope;
	int eval;
	char *err;
	size_t errlen;
	void (*ident)(const char *, void *);	/* ll_expr_idents */
	void *ctx;
} ex_ctx;

static int ex_sum(ex_ctx *c, ll_value *out);

static int fail(ex_ctx *c, const char *fmt, ...)
{
	va_list ap;

	if (c->err && c->errlen && !c->err[0])
	{
		va_start(ap, fmt);
		vsnprintf(c->err, c->errlen, fmt, ap);
		va_end(ap);
	}
	return -1;
}

static void skip(ex_ctx *c)
{
	while (*c->p == ' ' || *c->p == '\t')
		c->p++;
}

void ll_value_free(ll_value *v)
{
	free(v->str);
	v->str = NULL;
}

static void set_text(ll_value *v, char *owned)
{
	memset(v, 0, sizeof *v);
	v->type = VAL_TEXT;
	v->str = owned;
}

int ll_parse_number(const char *s, double *out)
{
	char *buf, *end, *q;
	double d;

	if (!s)
		return 0;
	while (*s == ' ')
		s++;
	if (!*s)
		return 0;
	/* the component writes numbers in its culture: a ',' decimal separator is read as '.' */
	buf = strdup(s);
	if (!buf)
		return 0;
	if (!strchr(buf, '.') && (q = strchr(buf, ',')) && !strchr(q + 1, ','))
		*q = '.';
	d = strtod(buf, &end);
	while (*end == ' ')
		end++;
	if (*end || end == buf)
	{
		free(buf);
		return 0;
	}
	free(buf);
	*out = d;
	return 1;
}

void ll_value_of_entry(const ll_entry *e, ll_value *out)
{
	const char *t = e->text ? e->text : "";

	memset(out, 0, sizeof *out);
	out->type = VAL_TEXT;
	if (strcmp(t, "(NULL)") == 0)
		return;		/* a null value: text without a string */
	if (e->type & LL_TYPE_DRAWING)
	{
		out->type = VAL_DRAWING;
		out->str = strdup(t);
	}
	else if ((e->type & LL_TYPE_NUMERIC) && !(e->type & LL_TYPE_BARCODE) && ll_parse_number(t, &out->num))
		out->type = VAL_NUMBER;
	else if ((e->type & LL_TYPE_DATE) && !(e->type & LL_TYPE_BARCODE) && ll_parse_number(t, &out->num))
		out->type = VAL_DATE;
	else if ((e->type & LL_TYPE_BOOLEAN) && !(e->type & LL_TYPE_BARCODE))
	{
		out->type = VAL_BOOL;
		out->num = (strcmp(t, "1") == 0 || strcasecmp(t, "true") == 0) ? 1 : 0;
	}
	else
		out->str = strdup(t);
}

static char *number_text(double d)
{
	char *s;
	if (d == 0)
		d = 0;	/* no "-0" */
	if (asprintf(&s, "%.15g", d) < 0)
		return NULL;
	return s;
}

/* An OLE date (days since 1899-12-30) as YYYY-MM-DD, with the time when there is one. */
static char *date_text(double d)
{
	long long days = (long long)floor(d);
	long secs = lround((d - (double)days) * 86400.0);
	long long z, era, doe, yoe, y, doy, mp, dd, mm;
	char *s;

	if (secs >= 86400)
	{
		days++;
		secs -= 86400;
	}
	z = days - 25569 + 719468;	/* days since 0000-03-01 (25569 = 1970-01-01) */
	era = (z >= 0 ? z : z - 146096) / 146097;
	doe = z - era * 146097;
	yoe = (doe - doe / 1460 + doe / 36524 - doe / 146096) / 365;
	y = yoe + era * 400;
	doy = doe - (365 * yoe + yoe / 4 - yoe / 100);
	mp = (5 * doy + 2) / 153;
	dd = doy - (153 * mp + 2) / 5 + 1;
	mm = mp < 10 ? mp + 3 : mp - 9;
	if (mm <= 2)
		y++;
	if (secs)
		return asprintf(&s, "%04lld-%02lld-%02lld %02ld:%02ld:%02ld", y, mm, dd, secs / 3600, secs / 60 % 60, secs % 60) < 0 ? NULL : s;
	return asprintf(&s, "%04lld-%02lld-%02lld", y, mm, dd) < 0 ? NULL : s;
}

char *ll_value_text(const ll_job *j, const ll_value *v)
{
	switch (v->type)
	{
	case VAL_NUMBER: return number_text(v->num);
	case VAL_BOOL: return strdup(v->num != 0 ? "True" : "False");
	case VAL_DATE: return date_text(v->num);
	case VAL_DRAWING: return strdup("[Drawing]");
	default:
		if (!v->str)
			return strdup(j && j->optstr[49] ? j->optstr[49] : "");	/* NullValue */
		return strdup(v->str);
	}
}

/* ---- names and calls ---- */

static ll_entry *lookup(ex_ctx *c, const char *name)
{
	ll_entry *e = NULL;

	if (!c->job)
		return NULL;
	if ((c->scope & SCOPE_CHART) && (e = ll_list_find(&c->job->charts, c->job, name)))
		return e;
	if ((c->scope & SCOPE_FIELDS) && (e = ll_list_find(&c->job->fields, c->job, name)))
		return e;
	if ((c->scope & SCOPE_VARS) && (e = ll_list_find(&c->job->vars, c->job, name)))
		return e;
	return NULL;
}

#pragma pack(push, 1)
typedef struct ll_extfct	/* LlExtFct.cs, Pack=1 */
{
	int nSize;
	char *pszContents;
	int bEvaluate;
	char szNewValue[16385];
	int bError;
	char szError[128];
} ll_extfct;
#pragma pack(pop)

static int external(ex_ctx *c, const ll_value *arg, ll_value *out)
{
	ll_extfct *x = calloc(1, sizeof(ll_extfct));
	char *text = ll_value_text(c->job, arg), *shown = ll_value_text(c->job, arg);
	int rc = 0;

	if (!x || !text || !shown)
	{
		free(x);
		free(text);
		free(shown);
		return fail(c, "External$: out of memory");
	}
	x->nSize = sizeof(ll_extfct);
	x->pszContents = text;	/* malloc'd: the component frees it and hands back its own copy */
	x->bEvaluate = 1;
	ll_notify(c->job, 12, (intptr_t)x);
	x->szNewValue[sizeof x->szNewValue - 1] = 0;
	x->szError[sizeof x->szError - 1] = 0;
	if (x->bError)
		rc = fail(c, "External$(%s): %s", shown, x->szError[0] ? x->szError : "error");
	else
		set_text(out, strdup(x->szNewValue));
	free(x->pszContents);
	free(x);
	free(shown);
	return rc;
}

static int call(ex_ctx *c, const char *name, int argc, ll_value *args, ll_value *out)
{
	char err[512] = "";
	int rc;

	if (strcasecmp(name, "External$") == 0)
	{
		if (argc != 1)
			return fail(c, "External$: 1 parameter expected");
		return c->eval ? external(c, &args[0], out) : 0;
	}
	if (!c->eval)
		return 0;	/* designer functions are known to llx.c only when they run */
	memset(out, 0, sizeof *out);
	rc = llx_call(c->job ? c->job->handle : -1, name, argc, args, out, err, sizeof err);
	if (rc == 0)
		return fail(c, "Unknown function: %s", name);
	if (rc < 0)
		return fail(c, "%s", err[0] ? err : name);
	if (out->type == VAL_TEXT && !out->str)
		out->str = strdup("");
	return 0;
}

static int is_name_char(char ch)
{
	return ch && !strchr("(),+\"'", ch);
}

static int ex_term(ex_ctx *c, ll_value *out)
{
	memset(out, 0, sizeof *out);
	skip(c);
	if (*c->p == '"' || *c->p == '\'')
	{
		char q = *c->p++;
		const char *start = c->p;
		while (*c->p && *c->p != q)
			c->p++;
		if (*c->p != q)
			return fail(c, "Syntax error at %d: missing %c", (int)(start - c->src), q);
		set_text(out, strndup(start, c->p - start));
		c->p++;
		return 0;
	}
	if (*c->p == '(')
	{
		c->p++;
		if (ex_sum(c, out))
			return -1;
		skip(c);
		if (*c->p != ')')
		{
			ll_value_free(out);
			return fail(c, "Syntax error at %d: ')' expected", (int)(c->p - c->src));
		}
		c->p++;
		return 0;
	}
	if (isdigit((unsigned char)*c->p) || ((*c->p == '-' || *c->p == '.') && isdigit((unsigned char)c->p[1])))
	{
		char *end;
		double d = strtod(c->p, &end);
		if (!is_name_char(*end) || *end == ' ')
		{
			c->p = end;
			out->type = VAL_NUMBER;
			out->num = d;
			return 0;
		}
	}
	if (is_name_char(*c->p))
	{
		const char *start = c->p;
		char *name;
		size_t n;

		while (is_name_char(*c->p))
			c->p++;
		n = c->p - start;
		while (n > 0 && (start[n - 1] == ' ' || start[n - 1] == '\t'))
			n--;
		name = strndup(start, n);
		if (!name)
			return fail(c, "out of memory");
		skip(c);
		if (*c->p == '(')
		{
			ll_value args[8];
			int argc = 0, rc = 0;

			c->p++;
			skip(c);
			if (*c->p == ')')
				c->p++;
			else
			{
				for (;;)
				{
					if (argc == 8)
					{
						rc = fail(c, "%s: too many parameters", name);
						break;
					}
					if (ex_sum(c, &args[argc]))
					{
						rc = -1;
						break;
					}
					argc++;
					skip(c);
					if (*c->p == ',')
					{
						c->p++;
						continue;
					}
					if (*c->p == ')')
					{
						c->p++;
						break;
					}
					rc = fail(c, "Syntax error at %d: ',' or ')' expected", (int)(c->p - c->src));
					break;
				}
			}
			if (rc == 0)
				rc = call(c, name, argc, args, out);
			for (int i = 0; i < argc; i++)
				ll_value_free(&args[i]);
			free(name);
			return rc;
		}
		if (c->ident)
		{
			c->ident(name, c->ctx);
			free(name);
			return 0;
		}
		{
			ll_entry *e = lookup(c, name);
			if (e)
				ll_value_of_entry(e, out);
			else if (strcasecmp(name, "True") == 0 || strcasecmp(name, "False") == 0)
			{
				out->type = VAL_BOOL;
				out->num = strcasecmp(name, "True") == 0;
			}
			else
			{
				fail(c, "Unknown identifier: %s", name);
				free(name);
				return -1;
			}
		}
		free(name);
		return 0;
	}
	if (!*c->p)
		return fail(c, "Syntax error: expression expected");
	return fail(c, "Syntax error at %d: unexpected '%c'", (int)(c->p - c->src), *c->p);
}

static int ex_sum(ex_ctx *c, ll_value *out)
{
	if (ex_term(c, out))
		return -1;
	for (;;)
	{
		ll_value r;
		skip(c);
		if (*c->p != '+')
			return 0;
		c->p++;
		if (ex_term(c, &r))
		{
			ll_value_free(out);
			return -1;
		}
		if (out->type == VAL_NUMBER && r.type == VAL_NUMBER)
			out->num += r.num;
		else
		{
			char *a = ll_value_text(c->job, out), *b = ll_value_text(c->job, &r), *s = NULL;
			if (a && b && asprintf(&s, "%s%s", a, b) < 0)
				s = NULL;
			free(a);
			free(b);
			ll_value_free(out);
			set_text(out, s ? s : strdup(""));
		}
		ll_value_free(&r);
	}
}

static int run(ex_ctx *c, ll_value *out)
{
	ll_value v;

	if (!c->src)
		return fail(c, "Syntax error: no expression");
	if (ex_sum(c, &v))
		return -1;
	skip(c);
	if (*c->p)
	{
		ll_value_free(&v);
		return fail(c, "Syntax error at %d: unexpected '%c'", (int)(c->p - c->src), *c->p);
	}
	if (out)
		*out = v;
	else
		ll_value_free(&v);
	return 0;
}

int ll_expr(ll_job *j, const char *text, int scope, int eval, ll_value *out, char *err, size_t errlen)
{
	ex_ctx c = { j, text, text, scope, eval, err, errlen, NULL, NULL };

	if (err && errlen)
		err[0] = 0;
	if (out)
		memset(out, 0, sizeof *out);
	return run(&c, out);
}

int ll_expr_idents(const char *text, void (*fn)(const char *name, void *ctx), void *ctx)
{
	ex_ctx c = { NULL, text, text, 0, 0, NULL, 0, fn, ctx };
	return run(&c, NULL);
}

/* ---- LlExpr* entry points ---- */

/* Parsed expressions are kept per job as "<scope digit><text>", handle = index + 1. */
static const char *expr_of(ll_job *j, int h, int *scope)
{
	if (!j || h < 1 || h > j->nexprs || !j->exprs[h - 1])
		return NULL;
	*scope = j->exprs[h - 1][0] - '0';
	return j->exprs[h - 1] + 1;
}

int LlExprParseA(int hJob, const char *text, int bIncludeFields)
{
	ll_job *j = ll_job_get(hJob);
	int scope = SCOPE_VARS | (bIncludeFields ? SCOPE_FIELDS : 0);
	char **n, *s;

	if (!j)
		return 0;
	if (ll_expr(j, text, scope, 0, NULL, j->experr, sizeof j->experr))
	{
		ll_notify_exprerror(j, j->experr);
		return 0;
	}
	j->experr[0] = 0;
	n = realloc(j->exprs, (j->nexprs + 1) * sizeof(char *));
	if (!n || asprintf(&s, "%d%s", scope, text) < 0)
	{
		if (n)
			j->exprs = n;
		return 0;
	}
	j->exprs = n;
	j->exprs[j->nexprs++] = s;
	return j->nexprs;
}

void LlExprErrorA(int hJob, char *buf, int size)
{
	ll_job *j = ll_job_get(hJob);
	ll_copy_out(buf, size, j ? j->experr : "bad job handle");
}

void LlExprFree(int hJob, int h)
{
	ll_job *j = ll_job_get(hJob);
	int scope;

	if (expr_of(j, h, &scope))
	{
		free(j->exprs[h - 1]);
		j->exprs[h - 1] = NULL;
	}
}

static int evaluate(int hJob, int h, ll_job **pj, ll_value *v)
{
	ll_job *j = ll_job_get(hJob);
	const char *text;
	int scope;

	*pj = j;
	if (!j)
		return LL_ERR_BAD_JOBHANDLE;
	text = expr_of(j, h, &scope);
	if (!text)
		return LL_ERR_PARAMETER;
	if (ll_expr(j, text, scope, 1, v, j->experr, sizeof j->experr))
	{
		ll_notify_exprerror(j, j->experr);
		return LL_ERR_BAD_EXPRESSION;
	}
	return 0;
}

int LlExprType(int hJob, int h)
{
	ll_job *j;
	ll_value v;
	int rc = evaluate(hJob, h, &j, &v);

	if (rc)
		return rc;
	ll_value_free(&v);
	switch (v.type)
	{
	case VAL_NUMBER: return 1;
	case VAL_DATE: return 2;
	case VAL_BOOL: return 4;
	case VAL_DRAWING: return 5;
	default: return 3;
	}
}

int LlExprEvaluateA(int hJob, int h, char *buf, int size)
{
	ll_job *j;
	ll_value v;
	char *t;
	int rc = evaluate(hJob, h, &j, &v);

	if (rc)
		return rc;
	t = ll_value_text(j, &v);
	rc = ll_copy_out(buf, size, t);
	free(t);
	ll_value_free(&v);
	return rc;
}

int LlExprEvaluateVar(int hJob, int h, void *pVar)
{
	ll_job *j;
	ll_value v;
	unsigned char *var = pVar;
	uint16_t vt;
	int rc;

	if (!var)
		return LL_ERR_PARAMETER;
	rc = evaluate(hJob, h, &j, &v);
	if (rc)
		return rc;
	memset(var, 0, 24);
	switch (v.type)
	{
	case VAL_NUMBER:
		vt = 5;	/* VT_R8 */
		memcpy(var + 8, &v.num, sizeof(double));
		break;
	case VAL_BOOL:
	{
		int16_t b = v.num != 0 ? -1 : 0;
		vt = 11;	/* VT_BOOL */
		memcpy(var + 8, &b, sizeof b);
		break;
	}
	default:
		if (v.type == VAL_TEXT && !v.str)
			vt = 0;	/* VT_EMPTY: a null value */
		else
		{
			char *t = ll_value_text(j, &v);
			void *b = ll_bstr_of(t ? t : "");
			free(t);
			vt = 8;	/* VT_BSTR */
			memcpy(var + 8, &b, sizeof b);
		}
		break;
	}
	memcpy(var, &vt, sizeof vt);
	ll_value_free(&v);
	return 0;
}
