/*
 * Stand-in for the report engine's mail calls (cmls11.dll: LsMailJobOpen, LsMailJobClose,
 * LsMailSetOptionStringA, LsMailSendFile, LsMailConfigurationDialogA, LsSetDebug). It reaches no
 * mail server: a mail job keeps its option strings (Export.Mail.TO, .CC, .BCC, .Subject, .Body,
 * .Body:text/html, .Provider, .ShowDialog, .AttachmentList with tab-separated paths, or any other
 * name), and LsMailSendFile writes the mail as one new text file into the folder that the
 * environment variable LL_MAIL_OUTBOX names (default "outbox" in the current folder; created when
 * missing). It shows no dialog.
 *
 * Mail file (UTF-8), named mail-<date>-<time>-<pid>-<n>.txt:
 *   #LLSTUB-MAIL 1
 *   <option name>=<value>     one line per option set, in the order first set, the last value
 * In values a backslash is written as \\, a line feed as \n and a carriage return as \r; nothing
 * else is changed (tabs stay tabs).
 * An attachment that does not exist is refused with -18 (LL_ERR_PARAMETER) and no mail is written;
 * an unknown mail job handle gives -1 (LL_ERR_BAD_JOBHANDLE), a mail file that cannot be written
 * -1003.
 */
#define _GNU_SOURCE
#include "engine.h"

#include <errno.h>
#include <pthread.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>
#include <sys/stat.h>
#include <time.h>
#include <unistd.h>

#ifndef LL_ERR_BAD_JOBHANDLE
#define LL_ERR_BAD_JOBHANDLE	(-1)
#endif
#ifndef LL_ERR_PARAMETER
#define LL_ERR_PARAMETER		(-18)
#endif
#ifndef LLSTG_ERR_WRITE
#define LLSTG_ERR_WRITE			(-1003)
#endif

typedef struct mail_job
{
	int open;
	char **names;
	char **values;
	int count;
} mail_job;

static pthread_mutex_t mail_lock = PTHREAD_MUTEX_INITIALIZER;
static mail_job *mail_jobs;
static int mail_count;
static int mail_serial;

static mail_job *get_job(int h)
{
	if (h < 1 || h > mail_count || !mail_jobs[h - 1].open)
		return NULL;
	return &mail_jobs[h - 1];
}

static void job_clear(mail_job *job)
{
	for (int i = 0; i < job->count; i++)
	{
		free(job->names[i]);
		free(job->values[i]);
	}
	free(job->names);
	free(job->values);
	memset(job, 0, sizeof(*job));
}

static int mkdirs(const char *dir)
{
	char *path = strdup(dir);
	int rc = 0;
	if (!path)
		return -1;
	for (char *p = path + 1; *p && rc == 0; p++)
	{
		if (*p == '/')
		{
			*p = 0;
			if (mkdir(path, 0777) != 0 && errno != EEXIST)
				rc = -1;
			*p = '/';
		}
	}
	if (rc == 0 && mkdir(path, 0777) != 0 && errno != EEXIST)
		rc = -1;
	free(path);
	return rc;
}

static void write_escaped(FILE *f, const char *s)
{
	for (; *s; s++)
	{
		if (*s == '\\')
			fputs("\\\\", f);
		else if (*s == '\n')
			fputs("\\n", f);
		else if (*s == '\r')
			fputs("\\r", f);
		else
			fputc(*s, f);
	}
}

/* Writes one mail file into the outbox (also used by the viewer's send-to button). */
int llstub_mail_write(int count, const char *const *names, const char *const *values)
{
	const char *outbox = getenv("LL_MAIL_OUTBOX");
	char stamp[32];
	char *file;
	size_t n;
	time_t now = time(NULL);
	struct tm tm;
	FILE *f;
	int ok, serial;

	if (!outbox || !*outbox)
		outbox = "outbox";
	if (mkdirs(outbox) != 0)
		return LLSTG_ERR_WRITE;
	localtime_r(&now, &tm);
	strftime(stamp, sizeof(stamp), "%Y%m%d-%H%M%S", &tm);
	serial = __atomic_add_fetch(&mail_serial, 1, __ATOMIC_SEQ_CST);
	n = strlen(outbox) + strlen(stamp) + 64;
	file = malloc(n);
	if (!file)
		return LLSTG_ERR_WRITE;
	snprintf(file, n, "%s/mail-%s-%ld-%d.txt", outbox, stamp, (long)getpid(), serial);
	f = fopen(file, "wb");
	free(file);
	if (!f)
		return LLSTG_ERR_WRITE;
	fputs("#LLSTUB-MAIL 1\n", f);
	for (int i = 0; i < count; i++)
	{
		fprintf(f, "%s=", names[i]);
		write_escaped(f, values[i] ? values[i] : "");
		fputc('\n', f);
	}
	ok = (ferror(f) == 0);
	ok &= (fclose(f) == 0);
	return ok ? 0 : LLSTG_ERR_WRITE;
}

int LsMailJobOpen(int nLanguage)
{
	int h;
	(void)nLanguage;
	pthread_mutex_lock(&mail_lock);
	for (h = 1; h <= mail_count; h++)
		if (!mail_jobs[h - 1].open)
			break;
	if (h > mail_count)
	{
		mail_job *t = realloc(mail_jobs, (size_t)(mail_count + 1) * sizeof(mail_job));
		if (!t)
		{
			pthread_mutex_unlock(&mail_lock);
			return -102;
		}
		mail_jobs = t;
		mail_count++;
	}
	memset(&mail_jobs[h - 1], 0, sizeof(mail_job));
	mail_jobs[h - 1].open = 1;
	pthread_mutex_unlock(&mail_lock);
	return h;
}

int LsMailJobClose(int hMailJob)
{
	mail_job *job;
	int rc = 0;
	pthread_mutex_lock(&mail_lock);
	job = get_job(hMailJob);
	if (job)
		job_clear(job);
	else
		rc = LL_ERR_BAD_JOBHANDLE;
	pthread_mutex_unlock(&mail_lock);
	return rc;
}

int LsMailSetOptionStringA(int hMailJob, const char *pszOption, const char *pszValue)
{
	mail_job *job;
	char *value;
	int rc = 0;

	if (!pszOption || !*pszOption)
		return LL_ERR_PARAMETER;
	pthread_mutex_lock(&mail_lock);
	job = get_job(hMailJob);
	value = strdup(pszValue ? pszValue : "");
	if (!job)
		rc = LL_ERR_BAD_JOBHANDLE;
	else if (!value)
		rc = -102;
	else
	{
		int i;
		for (i = 0; i < job->count; i++)
			if (strcasecmp(job->names[i], pszOption) == 0)
				break;
		if (i < job->count)
		{
			free(job->values[i]);
			job->values[i] = value;
			value = NULL;
		}
		else
		{
			char **names = realloc(job->names, (size_t)(job->count + 1) * sizeof(char *));
			char **values;
			if (names)
				job->names = names;
			values = realloc(job->values, (size_t)(job->count + 1) * sizeof(char *));
			if (values)
				job->values = values;
			if (!names || !values)
				rc = -102;
			else
			{
				job->names[job->count] = strdup(pszOption);
				job->values[job->count] = value;
				job->count++;
				value = NULL;
			}
		}
	}
	free(value);
	pthread_mutex_unlock(&mail_lock);
	return rc;
}

/* 1 when every tab-separated path of the list exists (empty entries are skipped). */
static int attachments_exist(const char *list)
{
	char *copy, *save = NULL;
	int ok = 1;
	if (!list || !*list)
		return 1;
	copy = strdup(list);
	if (!copy)
		return 0;
	for (char *p = strtok_r(copy, "\t", &save); p && ok; p = strtok_r(NULL, "\t", &save))
	{
		struct stat st;
		if (*p && (stat(p, &st) != 0 || S_ISDIR(st.st_mode)))
			ok = 0;
	}
	free(copy);
	return ok;
}

int LsMailSendFile(int hMailJob, void *hWnd)
{
	mail_job *job;
	int rc;
	(void)hWnd;
	pthread_mutex_lock(&mail_lock);
	job = get_job(hMailJob);
	if (!job)
		rc = LL_ERR_BAD_JOBHANDLE;
	else
	{
		const char *list = NULL;
		for (int i = 0; i < job->count; i++)
			if (strcasecmp(job->names[i], "Export.Mail.AttachmentList") == 0)
				list = job->values[i];
		if (!attachments_exist(list))
			rc = LL_ERR_PARAMETER;
		else
			rc = llstub_mail_write(job->count, (const char *const *)job->names, (const char *const *)job->values);
	}
	pthread_mutex_unlock(&mail_lock);
	return rc;
}

/* Would open the mail settings dialog: nothing to show. */
int LsMailConfigurationDialogA(void *hWnd, const char *pszSubkey, int nFlags, int nLanguage)
{
	(void)hWnd;
	(void)pszSubkey;
	(void)nFlags;
	(void)nLanguage;
	return 0;
}

int LsSetDebug(int nEnable)
{
	(void)nEnable;
	return 0;
}
