/*
 * Stand-in for the native report engine (cmll11.dll, cmls11.dll) and the few Windows calls the
 * component makes. It renders and draws nothing: it keeps what it is given and writes what it
 * prints as text. Shared declarations of its source files (engine.c, expr.c, llx.c, storage.c,
 * viewer.c, mail.c). Built twice from one source: for listlabel11 (ANSI texts) and, with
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

#endif
