/*
 * Stand-in for the native "mediaplayer" video plugin: no decoding and no rendering. It opens a
 * readable local file or file:// URL, keeps whether it plays, and prints a line for each call
 * but nativeRender. C's int stands for the C# bool.
 */
#include <stdio.h>
#include <string.h>

static int texture_id = -1;
static char opened[4096];
static int playing = 0;

void videoplugin_setTextureId(int id) {
	texture_id = id;
	printf("mediaplayer: texture %d\n", id);
	fflush(stdout);
}

int videoplugin_openStream(const char *url) {
	const char *path = strncmp(url, "file://", 7) == 0 ? url + 7 : url;
	FILE *file = fopen(path, "rb");
	opened[0] = '\0';
	playing = 0;
	if (file != NULL) {
		fclose(file);
		snprintf(opened, sizeof opened, "%s", url);
	}
	printf("mediaplayer: open %s: %s\n", url, file != NULL ? "ok" : "failed");
	fflush(stdout);
	return file != NULL;
}

void videoplugin_initRendering(void) {
	printf("mediaplayer: rendering into texture %d\n", texture_id);
	fflush(stdout);
}

void videoplugin_start(void) {
	playing = opened[0] != '\0';
	printf("mediaplayer: start %s\n", playing ? opened : "(nothing open)");
	fflush(stdout);
}

void videoplugin_stop(void) {
	playing = 0;
	printf("mediaplayer: stop\n");
	fflush(stdout);
}

void videoplugin_nativeRender(void) {
}

/* For the host and tests: copies what is open into url and tells whether it plays. */
int videoplugin_query(char *url, int size) {
	snprintf(url, size, "%s", opened);
	return playing;
}
