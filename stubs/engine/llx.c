/*
 * Stand-in for the native report engine: its designer functions and designer objects (the
 * component's "LLX" extension). The component hands itself over as option LLXInterface (an
 * IUnknown pointer packed into an int); this file enumerates the DesignerFunction and
 * DesignerObject components through the component's COM interfaces (IDesignerFunctionEnumeration,
 * IDesignerObjectEnumeration, ILLXFunction, ILLXObject), writes them into the project at design
 * and runs the functions when a layout expression calls them. Drawing and editing of designer
 * objects (Show, Edit, ...) need a device context and a designer window the stand-in does not
 * have: they are not called.
 *
 * Restoring the packed pointer. (int)Marshal.GetIUnknownForObject(this) keeps only the low 32
 * bits on 64-bit Mono. Mono allocates a COM callable wrapper with malloc on the thread that asks
 * for it, and the component sets the option on that same thread right after, so the upper
 * 32 bits are taken from a malloc of our own made at that moment (tried: main-thread wrappers
 * and probes both lie in the brk heap, 0x55xx........; worker-thread ones both in that thread's
 * malloc arena, 0x7fxx........). The candidate is accepted only if it looks like a COM object:
 * readable, its vtable readable, and the vtable's first three entries (QueryInterface, AddRef,
 * Release) pointing into executable memory (/proc/self/maps). If it does not (a heap that
 * crosses a 4 GiB line, or an arena switch), the neighbouring upper halves and then every
 * readable-writable mapping that holds an address with these low 32 bits are tried by the same
 * test, in that order.
 *
 * Strings: BSTRs as Mono's marshaller uses them on Linux: a 4-byte byte-length prefix, UTF-16
 * text and a 0 terminator, malloc'd (pointer to the text); freed with the runtime's own
 * mono_free_bstr when the process exports it, otherwise with free() of the block. Bools are
 * 4-byte BOOLs. The arguments and result of CheckSyntax/Execute are VARIANTs: 24 bytes, vt at 0,
 * value at 8. The enumerations' Next hands out each item as an IUnknown pointer. Vtable slots are
 * the ones the interfaces' summaries list (ILLXFunction.cs, ILLXObject.cs,
 * IDesigner*Enumeration.cs). A method that throws returns the exception's HRESULT on Mono
 * (e.g. 0x80004003 for a NullReferenceException).
 *
 * When the option is set, every function and object is taken at once (SetLLJob with the job
 * handle, then its name, description, groups / parameter count / visible flag, or project
 * support and options) and kept until the option is cleared or set again; a call at print runs
 * CheckSyntax and then Execute with the argument values (text as VT_BSTR, number VT_R8, bool
 * VT_BOOL, date VT_DATE). Execute hands back text; the field type it reports turns it back into a
 * number, date or bool. The wrong number of arguments, a CheckSyntax that reports an error and a
 * method that fails make the call fail with a text (the core sends it to NOTIFY_EXPRERROR). A
 * designer object whose GetName or GetDescr fails (DesignerObject throws on an empty ObjectName
 * or Description) is not taken; the project records why. Both builds (LL_UNICODE or not) use the
 * same interfaces: 001's DesignerObject implements 002's ILLXObject.
 *
 * Project lines this file writes (fields separated by tabs; tab, line feed, carriage return and
 * backslash in a text are written as \t \n \r \\):
 *   [DesignerFunctions]
 *   Function <name>  Params=<min>-<max>  Groups=<groups>  Visible=<0|1>  Descr=<description>
 *   [DesignerObjects]
 *   Object <name>  Descr=<description>  Projects=<Label,List,Card supported>  <option>=<value>...
 *   ObjectError <index>  <what failed and its HRESULT>        (a designer object that failed)
 */
#define _GNU_SOURCE
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>
#include <stdint.h>
#include <dlfcn.h>
#include "engine.h"

/* ---- COM basics ---- */

typedef int32_t HRESULT;
typedef uint16_t WCHAR16;
typedef WCHAR16 *BSTR;

typedef struct llx_guid
{
	uint32_t d1;
	uint16_t d2, d3;
	uint8_t d4[8];
} llx_guid;

typedef struct llx_unk
{
	void (**vtbl)(void);
} llx_unk;

enum { VT_EMPTY = 0, VT_NULL = 1, VT_I2 = 2, VT_I4 = 3, VT_R4 = 4, VT_R8 = 5, VT_CY = 6, VT_DATE = 7,
	VT_BSTR = 8, VT_DISPATCH = 9, VT_BOOL = 11, VT_UNKNOWN = 13, VT_I1 = 16, VT_UI1 = 17, VT_UI2 = 18,
	VT_UI4 = 19, VT_I8 = 20, VT_UI8 = 21, VT_INT = 22, VT_UINT = 23 };

typedef struct llx_variant
{
	uint16_t vt;
	uint16_t reserved1, reserved2, reserved3;
	union
	{
		double dbl;
		float flt;
		int64_t i8;
		int32_t i4;
		int16_t i2;
		int8_t i1;
		void *ptr;
	} v;
	void *record;
} llx_variant;

static const llx_guid IID_ILLXObject =
	{ 0x29E58DC6, 0xC843, 0x4186, { 0xA0, 0x95, 0x3A, 0xAA, 0xE9, 0x17, 0xC1, 0xF8 } };
static const llx_guid IID_ILLXFunction =
	{ 0x06DACB5D, 0xCD20, 0x4820, { 0x9C, 0x89, 0x5E, 0xDA, 0x63, 0x45, 0x7B, 0x07 } };
static const llx_guid IID_IDesignerFunctionEnumeration =
	{ 0x36867D4D, 0xE383, 0x441A, { 0xAF, 0x47, 0xEB, 0xB0, 0x8E, 0x66, 0xBA, 0x79 } };
static const llx_guid IID_IDesignerObjectEnumeration =
	{ 0xAF3F342B, 0xC04C, 0x4E5E, { 0xBF, 0xD5, 0xF5, 0xBA, 0x5E, 0xE7, 0x57, 0xE0 } };

/* vtable slots: IUnknown */
enum { SLOT_QI = 0, SLOT_ADDREF = 1, SLOT_RELEASE = 2 };
/* IDesignerFunctionEnumeration / IDesignerObjectEnumeration: Next, Skip, Reset, Clone */
enum { SLOT_ENUM_NEXT = 3 };
/* ILLXFunction: SetLLJob, SetOption, GetOption, GetName, GetDescr, GetGroups, GetGroupDescr,
   GetParaCount, GetParaTypes, CheckSyntax, Execute, GetVisibleFlag, GetParaValueHint */
enum { FN_SETLLJOB = 3, FN_SETOPTION = 4, FN_GETOPTION = 5, FN_GETNAME = 6, FN_GETDESCR = 7,
	FN_GETGROUPS = 8, FN_GETGROUPDESCR = 9, FN_GETPARACOUNT = 10, FN_GETPARATYPES = 11,
	FN_CHECKSYNTAX = 12, FN_EXECUTE = 13, FN_GETVISIBLEFLAG = 14, FN_GETPARAVALUEHINT = 15 };
/* ILLXObject: SetLLJob, GetName, GetDescr, GetIcon, IsProjectSupported, SetOption, GetOption, ...
   (40 methods, the rest draw, edit or print and are not called here) */
enum { OBJ_SETLLJOB = 3, OBJ_GETNAME = 4, OBJ_GETDESCR = 5, OBJ_GETICON = 6,
	OBJ_ISPROJECTSUPPORTED = 7, OBJ_SETOPTION = 8, OBJ_GETOPTION = 9 };

typedef HRESULT (*qi_fn)(llx_unk *, const llx_guid *, llx_unk **);
typedef uint32_t (*ref_fn)(llx_unk *);
typedef HRESULT (*next_fn)(llx_unk *, int, llx_unk **, int *);
typedef int (*int_int_int_fn)(llx_unk *, int, int);
typedef int (*int_int_pint_fn)(llx_unk *, int, int *);
typedef int (*bstr_out_fn)(llx_unk *, BSTR *);
typedef int (*two_int_out_fn)(llx_unk *, int *, int *);
typedef int (*int_out_fn)(llx_unk *, int *);
typedef int (*check_fn)(llx_unk *, BSTR *, int *, int *, int *, int,
	llx_variant, llx_variant, llx_variant, llx_variant);
typedef int (*exec_fn)(llx_unk *, llx_variant *, int *, int *, int *, int,
	llx_variant, llx_variant, llx_variant, llx_variant);

#define VCALL(p, slot, type) ((type)((p)->vtbl[slot]))

static HRESULT com_qi(llx_unk *p, const llx_guid *iid, llx_unk **out)
{
	*out = NULL;
	return VCALL(p, SLOT_QI, qi_fn)(p, iid, out);
}

static void com_addref(llx_unk *p)
{
	if (p)
		VCALL(p, SLOT_ADDREF, ref_fn)(p);
}

static void com_release(llx_unk *p)
{
	if (p)
		VCALL(p, SLOT_RELEASE, ref_fn)(p);
}

/* ---- BSTR and text conversion ---- */

static size_t bstr_len(const BSTR b)
{
	return b ? ((const uint32_t *)b)[-1] / 2 : 0;
}

/* UTF-8 copy of a BSTR (malloc'd; "" for NULL). */
static char *utf8_from_bstr(const BSTR b)
{
	return ll_utf8_of(b, bstr_len(b));
}

static void bstr_free(BSTR b)
{
	static int looked;
	static void (*runtime_free)(BSTR);

	if (!b)
		return;
	if (!looked)
	{
		void *sym = dlsym(RTLD_DEFAULT, "mono_free_bstr");

		memcpy(&runtime_free, &sym, sizeof sym);
		looked = 1;
	}
	if (runtime_free)
		runtime_free(b);
	else
		free((char *)b - 4);
}

static void variant_clear(llx_variant *v)
{
	if (v->vt == VT_BSTR)
		bstr_free((BSTR)v->v.ptr);
	else if (v->vt == VT_UNKNOWN || v->vt == VT_DISPATCH)
		com_release((llx_unk *)v->v.ptr);
	memset(v, 0, sizeof *v);
}

static char *dup_text(const char *s)
{
	size_t n = strlen(s) + 1;
	char *d = malloc(n);

	if (d)
		memcpy(d, s, n);
	return d;
}

/* Calls a method that hands out one BSTR; returns a malloc'd UTF-8 text or NULL on failure (*hr). */
static char *call_bstr_out(llx_unk *p, int slot, HRESULT *hr)
{
	BSTR b = NULL;
	char *s;

	*hr = VCALL(p, slot, bstr_out_fn)(p, &b);
	if (*hr != 0)
	{
		bstr_free(b);
		return NULL;
	}
	s = utf8_from_bstr(b);
	bstr_free(b);
	return s;
}

/* ---- restoring the packed pointer ---- */

typedef struct llx_map
{
	uintptr_t start, end;
	int readable, writable, executable;
} llx_map;

static llx_map *read_maps(size_t *count)
{
	FILE *f = fopen("/proc/self/maps", "r");
	llx_map *maps = NULL;
	size_t n = 0, cap = 0;
	char line[512];

	*count = 0;
	if (!f)
		return NULL;
	while (fgets(line, sizeof line, f))
	{
		unsigned long long a, b;
		char perms[8] = "";

		if (sscanf(line, "%llx-%llx %7s", &a, &b, perms) != 3)
			continue;
		if (n == cap)
		{
			llx_map *grown = realloc(maps, (cap = cap ? cap * 2 : 256) * sizeof *maps);

			if (!grown)
				break;
			maps = grown;
		}
		maps[n].start = (uintptr_t)a;
		maps[n].end = (uintptr_t)b;
		maps[n].readable = perms[0] == 'r';
		maps[n].writable = perms[1] == 'w';
		maps[n].executable = perms[2] == 'x';
		n++;
	}
	fclose(f);
	*count = n;
	return maps;
}

static const llx_map *map_of(const llx_map *maps, size_t n, uintptr_t a)
{
	size_t i;

	for (i = 0; i < n; i++)
		if (a >= maps[i].start && a < maps[i].end)
			return &maps[i];
	return NULL;
}

static int readable(const llx_map *maps, size_t n, uintptr_t a, size_t len)
{
	const llx_map *m = map_of(maps, n, a);

	return m && m->readable && a + len <= m->end;
}

static int looks_like_com_object(const llx_map *maps, size_t n, uintptr_t a)
{
	uintptr_t vt;
	int i;

	if (a == 0 || (a & (sizeof(void *) - 1)) || !readable(maps, n, a, sizeof(void *)))
		return 0;
	vt = *(uintptr_t *)a;
	if ((vt & (sizeof(void *) - 1)) || !readable(maps, n, vt, 3 * sizeof(void *)))
		return 0;
	for (i = 0; i < 3; i++)
	{
		const llx_map *m = map_of(maps, n, ((uintptr_t *)vt)[i]);

		if (!m || !m->executable)
			return 0;
	}
	return 1;
}

static llx_unk *restore_pointer(int packed)
{
	uint32_t low = (uint32_t)packed;
	uintptr_t found = 0;

	if (sizeof(void *) <= 4)
		return (llx_unk *)(uintptr_t)low;
	{
		void *probe = malloc(16);
		uint64_t hi = (uint64_t)(uintptr_t)probe >> 32;
		size_t n = 0, i;
		llx_map *maps = read_maps(&n);
		int d;

		free(probe);
		if (!maps)
			return (llx_unk *)(uintptr_t)((hi << 32) | low);
		/* the probe's upper half, then its neighbours */
		for (d = 0; d < 3 && !found; d++)
		{
			uint64_t h = d == 0 ? hi : d == 1 ? hi - 1 : hi + 1;
			uintptr_t c = (uintptr_t)((h << 32) | low);

			if (looks_like_com_object(maps, n, c))
				found = c;
		}
		/* every readable-writable mapping holding an address with these low 32 bits */
		for (i = 0; i < n && !found; i++)
		{
			uint64_t h, first, last;

			if (!maps[i].readable || !maps[i].writable)
				continue;
			first = (uint64_t)maps[i].start >> 32;
			last = (uint64_t)(maps[i].end - 1) >> 32;
			for (h = first; h <= last && h - first < 65536 && !found; h++)
			{
				uintptr_t c = (uintptr_t)((h << 32) | low);

				if (c >= maps[i].start && c < maps[i].end && looks_like_com_object(maps, n, c))
					found = c;
			}
		}
		free(maps);
	}
	return (llx_unk *)found;
}

/* ---- per job: what the component handed over ---- */

typedef struct llx_function
{
	llx_unk *fn;            /* ILLXFunction, referenced */
	char *name, *descr, *groups;
	int min_params, max_params, visible;
} llx_function;

typedef struct llx_object
{
	llx_unk *obj;           /* ILLXObject, referenced; NULL when it failed */
	char *name, *descr;
	int supported[3];       /* Label, List, Card */
	int options[9];
	char *error;            /* what failed, or NULL */
} llx_object;

/* GetOption queries written into the project (LlxObjectOptions) */
static const struct { int id; const char *name; } object_options[9] = {
	{ 3, "CatchWidth" }, { 4, "UsableInCell" }, { 5, "UsableAsObject" }, { 6, "Placement" },
	{ 10, "IsChartingObject" }, { 11, "HelpID" }, { 12, "AutoSortAxis" }, { 14, "ChangesDC" },
	{ 25, "WantsExportFormat" }
};

typedef struct llx_job
{
	int job;
	llx_unk *base;          /* the component's IUnknown, referenced */
	llx_function *functions;
	int nfunctions;
	llx_object *objects;
	int nobjects;
	struct llx_job *next;
} llx_job;

static llx_job *jobs;

static llx_job *find_job(int job, int create)
{
	llx_job *j;

	for (j = jobs; j; j = j->next)
		if (j->job == job)
			return j;
	if (!create || !(j = calloc(1, sizeof *j)))
		return NULL;
	j->job = job;
	j->next = jobs;
	jobs = j;
	return j;
}

static void release_all(llx_job *j)
{
	int i;

	for (i = 0; i < j->nfunctions; i++)
	{
		com_release(j->functions[i].fn);
		free(j->functions[i].name);
		free(j->functions[i].descr);
		free(j->functions[i].groups);
	}
	for (i = 0; i < j->nobjects; i++)
	{
		com_release(j->objects[i].obj);
		free(j->objects[i].name);
		free(j->objects[i].descr);
		free(j->objects[i].error);
	}
	free(j->functions);
	free(j->objects);
	com_release(j->base);
	j->functions = NULL;
	j->objects = NULL;
	j->nfunctions = j->nobjects = 0;
	j->base = NULL;
}

/* Next until the count is 0 (the component restarts its enumerator only after that); each item
   (an IUnknown pointer) is queried for iid and kept with the query's reference; failures[i] holds
   the query's HRESULT when items[i] is NULL. Returns the items, *count set. */
static llx_unk **enumerate(llx_unk *enumeration, const llx_guid *iid, int *count, HRESULT **failures)
{
	llx_unk **items = NULL;
	int n = 0, cap = 0, guard;

	*failures = NULL;
	for (guard = 0; guard < 100000; guard++)
	{
		llx_unk *item = NULL, *p = NULL;
		int got = 0;
		HRESULT hr;

		hr = VCALL(enumeration, SLOT_ENUM_NEXT, next_fn)(enumeration, 1, &item, &got);
		if (hr != 0 || got <= 0)
		{
			com_release(item);
			break;
		}
		hr = item ? com_qi(item, iid, &p) : (HRESULT)0x80004002;   /* E_NOINTERFACE */
		com_release(item);
		if (n == cap)
		{
			llx_unk **grown = realloc(items, (cap = cap ? cap * 2 : 8) * sizeof *items);
			HRESULT *fgrown;

			if (grown)
				items = grown;
			fgrown = grown ? realloc(*failures, cap * sizeof **failures) : NULL;
			if (!fgrown)
			{
				while (n > 0)
					com_release(items[--n]);
				free(items);
				free(*failures);
				*failures = NULL;
				com_release(p);
				*count = 0;
				return NULL;
			}
			*failures = fgrown;
		}
		(*failures)[n] = hr != 0 ? hr : (p ? 0 : (HRESULT)0x80004002);
		items[n++] = hr == 0 ? p : NULL;
	}
	*count = n;
	return items;
}

static void take_functions(llx_job *j, int job)
{
	llx_unk *e = NULL, **items;
	HRESULT *failures;
	int n, i;

	if (com_qi(j->base, &IID_IDesignerFunctionEnumeration, &e) != 0 || !e)
		return;
	items = enumerate(e, &IID_ILLXFunction, &n, &failures);
	com_release(e);
	j->functions = calloc(n > 0 ? n : 1, sizeof *j->functions);
	for (i = 0; i < n && j->functions; i++)
	{
		llx_function *f = &j->functions[j->nfunctions];
		llx_unk *p = items[i];
		HRESULT hr;
		int visible = 0;

		if (!p)
			continue;
		VCALL(p, FN_SETLLJOB, int_int_int_fn)(p, job, 0);
		f->fn = p;
		f->name = call_bstr_out(p, FN_GETNAME, &hr);
		if (!f->name || !*f->name)
		{
			/* a function without a name cannot be called: not taken */
			free(f->name);
			com_release(p);
			memset(f, 0, sizeof *f);
			continue;
		}
		f->descr = call_bstr_out(p, FN_GETDESCR, &hr);
		f->groups = call_bstr_out(p, FN_GETGROUPS, &hr);
		if (VCALL(p, FN_GETPARACOUNT, two_int_out_fn)(p, &f->min_params, &f->max_params) != 0)
			f->min_params = f->max_params = 0;
		f->visible = VCALL(p, FN_GETVISIBLEFLAG, int_out_fn)(p, &visible) == 0 ? visible != 0 : 1;
		j->nfunctions++;
	}
	if (!j->functions)
		for (i = 0; i < n; i++)
			com_release(items[i]);
	free(items);
	free(failures);
}

static void object_failed(llx_object *o, const char *what, HRESULT hr)
{
	char text[160];
	const char *meaning = "";

	switch ((uint32_t)hr)
	{
	case 0x80004003u: meaning = " (NullReferenceException)"; break;
	case 0x80004002u: meaning = " (no ILLXObject)"; break;
	case 0x80070057u: meaning = " (ArgumentException)"; break;
	case 0x80131509u: meaning = " (InvalidOperationException)"; break;
	case 0x80131515u: meaning = " (NotSupportedException)"; break;
	}
	snprintf(text, sizeof text, "%s failed: 0x%08X%s", what, (unsigned)hr, meaning);
	free(o->error);
	o->error = dup_text(text);
	com_release(o->obj);
	o->obj = NULL;
}

static void take_objects(llx_job *j, int job)
{
	llx_unk *e = NULL, **items;
	HRESULT *failures;
	int n, i, k;

	if (com_qi(j->base, &IID_IDesignerObjectEnumeration, &e) != 0 || !e)
		return;
	items = enumerate(e, &IID_ILLXObject, &n, &failures);
	com_release(e);
	j->objects = calloc(n > 0 ? n : 1, sizeof *j->objects);
	if (!j->objects)
	{
		for (i = 0; i < n; i++)
			com_release(items[i]);
		n = 0;
	}
	for (i = 0; i < n; i++)
	{
		llx_object *o = &j->objects[i];
		llx_unk *p = items[i];
		HRESULT hr;

		j->nobjects++;
		o->obj = p;
		if (!p)
		{
			object_failed(o, "QueryInterface", failures[i]);
			continue;
		}
		VCALL(p, OBJ_SETLLJOB, int_int_int_fn)(p, job, 0);
		o->name = call_bstr_out(p, OBJ_GETNAME, &hr);
		if (!o->name)
		{
			object_failed(o, "GetName", hr);
			continue;
		}
		if (!*o->name)
		{
			object_failed(o, "GetName (empty name)", (HRESULT)0x80070057);
			continue;
		}
		o->descr = call_bstr_out(p, OBJ_GETDESCR, &hr);
		if (!o->descr)
		{
			object_failed(o, "GetDescr", hr);
			continue;
		}
		for (k = 0; k < 3; k++)
		{
			int supported = 0;

			hr = VCALL(p, OBJ_ISPROJECTSUPPORTED, int_int_pint_fn)(p, k + 1, &supported);
			o->supported[k] = hr == 0 && supported != 0;
		}
		for (k = 0; k < 9; k++)
		{
			int value = 0;

			if (VCALL(p, OBJ_GETOPTION, int_int_pint_fn)(p, object_options[k].id, &value) == 0)
				o->options[k] = value;
		}
	}
	free(items);
	free(failures);
}

void llx_set_interface(int job, int packed)
{
	llx_job *j = find_job(job, packed != 0);
	llx_unk *base;

	if (j)
		release_all(j);
	if (packed == 0 || !j)
		return;
	base = restore_pointer(packed);
	if (!base)
		return;
	com_addref(base);
	j->base = base;
	take_functions(j, job);
	take_objects(j, job);
}

/* ---- designer functions at print ---- */

/* Function names match without regard to case, as in a designer's formula editor. */
static llx_function *find_function(llx_job *j, const char *name)
{
	int i;

	for (i = 0; j && i < j->nfunctions; i++)
		if (strcasecmp(j->functions[i].name, name) == 0)
			return &j->functions[i];
	return NULL;
}

static llx_variant variant_of(const ll_value *v)
{
	llx_variant r;

	memset(&r, 0, sizeof r);
	switch (v->type)
	{
	case VAL_NUMBER:
		r.vt = VT_R8;
		r.v.dbl = v->num;
		break;
	case VAL_BOOL:
		r.vt = VT_BOOL;
		r.v.i2 = v->num != 0 ? -1 : 0;
		break;
	case VAL_DATE:
		r.vt = VT_DATE;
		r.v.dbl = v->num;
		break;
	default:
		r.vt = VT_BSTR;
		r.v.ptr = ll_bstr_of(v->str ? v->str : "");
		break;
	}
	return r;
}

/* A number as the component's ToString writes it ("2.5", "2,5", "-1E+20"); 0 if it is not one. */
static int parse_number(const char *s, double *out)
{
	double mant = 0, scale = 1;
	int neg = 0, digits = 0, sep = 0, exp = 0, eneg = 0;

	if (*s == '-' || *s == '+')
		neg = *s++ == '-';
	for (; *s; s++)
	{
		if (*s >= '0' && *s <= '9')
		{
			mant = mant * 10 + (*s - '0');
			if (sep)
				scale *= 10;
			digits++;
		}
		else if ((*s == '.' || *s == ',') && !sep)
			sep = 1;
		else
			break;
	}
	if (!digits)
		return 0;
	if (*s == 'E' || *s == 'e')
	{
		s++;
		if (*s == '-' || *s == '+')
			eneg = *s++ == '-';
		if (!(*s >= '0' && *s <= '9'))
			return 0;
		while (*s >= '0' && *s <= '9')
			exp = exp * 10 + (*s++ - '0');
	}
	if (*s)
		return 0;
	mant /= scale;
	while (exp-- > 0)
		mant = eneg ? mant / 10 : mant * 10;
	*out = neg ? -mant : mant;
	return 1;
}

/* The result VARIANT as an ll_value; the field type (LlFieldType) says what a text stands for. */
static void value_of(llx_variant *v, int field_type, ll_value *out)
{
	memset(out, 0, sizeof *out);
	out->type = VAL_TEXT;
	switch (v->vt)
	{
	case VT_BSTR:
		out->str = utf8_from_bstr((BSTR)v->v.ptr);
		break;
	case VT_R8: out->type = VAL_NUMBER; out->num = v->v.dbl; break;
	case VT_R4: out->type = VAL_NUMBER; out->num = v->v.flt; break;
	case VT_I1: out->type = VAL_NUMBER; out->num = v->v.i1; break;
	case VT_UI1: out->type = VAL_NUMBER; out->num = (uint8_t)v->v.i1; break;
	case VT_I2: out->type = VAL_NUMBER; out->num = v->v.i2; break;
	case VT_UI2: out->type = VAL_NUMBER; out->num = (uint16_t)v->v.i2; break;
	case VT_I4: case VT_INT: out->type = VAL_NUMBER; out->num = v->v.i4; break;
	case VT_UI4: case VT_UINT: out->type = VAL_NUMBER; out->num = (uint32_t)v->v.i4; break;
	case VT_I8: out->type = VAL_NUMBER; out->num = (double)v->v.i8; break;
	case VT_UI8: out->type = VAL_NUMBER; out->num = (double)(uint64_t)v->v.i8; break;
	case VT_CY: out->type = VAL_NUMBER; out->num = (double)v->v.i8 / 10000.0; break;
	case VT_BOOL: out->type = VAL_BOOL; out->num = v->v.i2 != 0; break;
	case VT_DATE: out->type = VAL_DATE; out->num = v->v.dbl; break;
	default:
		break;
	}
	if (out->type == VAL_TEXT && !out->str)
		out->str = dup_text("");
	if (out->type != VAL_TEXT || !out->str)
		return;
	/* Execute hands back text; its declared type makes it a number, bool or date again */
	if ((field_type & 0x08000000) && parse_number(out->str, &out->num))
		out->type = VAL_NUMBER;
	else if ((field_type & 0x04000000) && parse_number(out->str, &out->num))
		out->type = VAL_DATE;
	else if (field_type & 0x02000000)
	{
		const char *s = out->str;

		if ((s[0] == 'T' || s[0] == 't') && (s[1] | 0x20) == 'r' && (s[2] | 0x20) == 'u' && (s[3] | 0x20) == 'e' && !s[4])
			out->type = VAL_BOOL, out->num = 1;
		else if ((s[0] == 'F' || s[0] == 'f') && (s[1] | 0x20) == 'a' && (s[2] | 0x20) == 'l'
			&& (s[3] | 0x20) == 's' && (s[4] | 0x20) == 'e' && !s[5])
			out->type = VAL_BOOL, out->num = 0;
	}
	if (out->type != VAL_TEXT)
	{
		free(out->str);
		out->str = NULL;
	}
}

int llx_call(int job, const char *name, int argc, const ll_value *args, ll_value *result, char *err, size_t errlen)
{
	llx_job *j = find_job(job, 0);
	llx_function *f = name ? find_function(j, name) : NULL;
	llx_variant a[4], res;
	BSTR error = NULL;
	int type_res = 0, type_res_ll = 0, decs = 0, i, rc = 1, call;

	if (!f)
		return 0;
	if (err && errlen)
		err[0] = 0;
	if (argc < f->min_params || argc > f->max_params || argc > 4 || argc < 0)
	{
		if (f->min_params == f->max_params)
			snprintf(err, errlen, "%s: %d parameter(s) given, %d expected", f->name, argc, f->max_params);
		else
			snprintf(err, errlen, "%s: %d parameter(s) given, %d to %d expected", f->name, argc,
				f->min_params, f->max_params);
		return -1;
	}
	memset(a, 0, sizeof a);
	for (i = 0; i < argc; i++)
		a[i] = variant_of(&args[i]);

	call = VCALL(f->fn, FN_CHECKSYNTAX, check_fn)(f->fn, &error, &type_res, &type_res_ll, &decs, argc,
		a[0], a[1], a[2], a[3]);
	if (call != 0)
	{
		snprintf(err, errlen, "%s: syntax check failed (0x%08X)", f->name, (unsigned)call);
		rc = -1;
	}
	else if (type_res == -1 || bstr_len(error) > 0)
	{
		char *text = utf8_from_bstr(error);

		if (text && *text)
			snprintf(err, errlen, "%s", text);
		else
			snprintf(err, errlen, "%s: invalid call", f->name);
		free(text);
		rc = -1;
	}
	bstr_free(error);

	if (rc == 1)
	{
		memset(&res, 0, sizeof res);
		call = VCALL(f->fn, FN_EXECUTE, exec_fn)(f->fn, &res, &type_res, &type_res_ll, &decs, argc,
			a[0], a[1], a[2], a[3]);
		if (call != 0)
		{
			snprintf(err, errlen, "%s: evaluation failed (0x%08X)", f->name, (unsigned)call);
			rc = -1;
		}
		else
			value_of(&res, type_res_ll, result);
		variant_clear(&res);
	}
	for (i = 0; i < 4; i++)
		variant_clear(&a[i]);
	return rc;
}

/* ---- design: the project lines ---- */

static void write_text(FILE *out, const char *s)
{
	for (; s && *s; s++)
	{
		switch (*s)
		{
		case '\t': fputs("\\t", out); break;
		case '\n': fputs("\\n", out); break;
		case '\r': fputs("\\r", out); break;
		case '\\': fputs("\\\\", out); break;
		default: fputc(*s, out); break;
		}
	}
}

void llx_write_project(int job, FILE *project)
{
	static const char *types[3] = { "Label", "List", "Card" };
	llx_job *j = find_job(job, 0);
	int i, k;

	if (!j || !project || (j->nfunctions == 0 && j->nobjects == 0))
		return;
	if (j->nfunctions > 0)
	{
		fputs("[DesignerFunctions]\n", project);
		for (i = 0; i < j->nfunctions; i++)
		{
			llx_function *f = &j->functions[i];

			fputs("Function ", project);
			write_text(project, f->name);
			fprintf(project, "\tParams=%d-%d\tGroups=", f->min_params, f->max_params);
			write_text(project, f->groups);
			fprintf(project, "\tVisible=%d\tDescr=", f->visible);
			write_text(project, f->descr);
			fputc('\n', project);
		}
	}
	if (j->nobjects > 0)
	{
		fputs("[DesignerObjects]\n", project);
		for (i = 0; i < j->nobjects; i++)
		{
			llx_object *o = &j->objects[i];
			const char *sep = "";

			if (o->error)
			{
				fprintf(project, "ObjectError %d\t", i + 1);
				write_text(project, o->error);
				fputc('\n', project);
				continue;
			}
			fputs("Object ", project);
			write_text(project, o->name);
			fputs("\tDescr=", project);
			write_text(project, o->descr);
			fputs("\tProjects=", project);
			for (k = 0; k < 3; k++)
				if (o->supported[k])
				{
					fprintf(project, "%s%s", sep, types[k]);
					sep = ",";
				}
			for (k = 0; k < 9; k++)
				fprintf(project, "\t%s=%d", object_options[k].name, o->options[k]);
			fputc('\n', project);
		}
	}
}
