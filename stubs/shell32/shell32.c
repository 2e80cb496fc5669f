/*
 * Stand-in for Windows' shell32.dll, for running mvFile under Mono on Linux: only
 * SHFileOperationA, and of it only FO_MOVE and FO_COPY, which Form1.runButton_Click calls.
 * The project's build makes it libshell32.so beside mvFile.exe, where Mono's
 * DllImport("shell32.dll") finds it. fFlags, dialogs and name mappings are left out.
 */
#include <errno.h>
#include <fcntl.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <sys/stat.h>
#include <unistd.h>

#define FO_MOVE 1
#define FO_COPY 2

typedef struct {
	void *hwnd;
	int wFunc;
	char *pFrom;
	char *pTo;
	int fFlags;
	int fAnyOperationsAborted;
	void *hNameMappings;
	char *lpszProgressTitle;
} SHFILEOPSTRUCTA;

/* A copy of path with each '\' read as the separator '/'. */
static char *unixPath(const char *path)
{
	char *p = strdup(path);
	for (char *c = p; *c; c++) {
		if (*c == '\\') *c = '/';
	}
	return p;
}

/* Copies the file from into to, keeping its times and mode as Windows does; 0 on success. */
static int copyFile(const char *from, const char *to)
{
	struct stat st;
	int in = open(from, O_RDONLY);
	if (in < 0 || fstat(in, &st) != 0) {
		if (in >= 0) close(in);
		return -1;
	}
	int out = open(to, O_WRONLY | O_CREAT | O_TRUNC, st.st_mode & 0777);
	if (out < 0) {
		close(in);
		return -1;
	}
	char buf[65536];
	ssize_t n;
	int rc = 0;
	while ((n = read(in, buf, sizeof buf)) > 0) {
		if (write(out, buf, n) != n) {
			rc = -1;
			break;
		}
	}
	if (n < 0) rc = -1;
	struct timespec times[2] = { st.st_atim, st.st_mtim };
	if (rc == 0) futimens(out, times);
	close(in);
	if (close(out) != 0) rc = -1;
	return rc;
}

/* Copies or moves each file of pFrom, a list that ends with two NULs, into the folder pTo.
   Returns 0 when all went well, else the number of files that failed. */
int SHFileOperationA(SHFILEOPSTRUCTA *op)
{
	int failed = 0;
	char *dir = unixPath(op->pTo);
	for (const char *item = op->pFrom; *item; item += strlen(item) + 1) {
		char *from = unixPath(item);
		const char *name = strrchr(from, '/') ? strrchr(from, '/') + 1 : from;
		char *to = malloc(strlen(dir) + strlen(name) + 2);
		sprintf(to, "%s/%s", dir, name);
		int rc = -1;
		if (op->wFunc == FO_COPY) {
			rc = copyFile(from, to);
		} else if (op->wFunc == FO_MOVE) {
			rc = rename(from, to);
			/* Across file systems a move is a copy and a delete. */
			if (rc != 0 && errno == EXDEV && copyFile(from, to) == 0) rc = unlink(from);
		}
		if (rc != 0) failed++;
		free(from);
		free(to);
	}
	free(dir);
	return failed;
}
