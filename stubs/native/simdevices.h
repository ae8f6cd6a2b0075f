/* Stand-in support: reads stubs/SimulatedDevices.ini, the one settings file of the simulated
 * devices, for every native stand-in (scan service, QX framework, streaming client, TEDS).
 * Path: environment variable SELDAVIK_SIM_DEVICES, else SimulatedDevices.ini beside this library. */
#ifndef SIMDEVICES_H
#define SIMDEVICES_H
#define _GNU_SOURCE
#include <dlfcn.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

#define SIM_MAX_DEVICES 32
#define SIM_MAX_ENTRIES 256

typedef struct { char key[64]; char value[512]; } sim_entry;
typedef struct { sim_entry entries[SIM_MAX_ENTRIES]; int count; } sim_device;

static sim_device sim_devices[SIM_MAX_DEVICES];
static int sim_device_count = -1;

static char *sim_trim(char *s)
{
    char *e;
    while (*s == ' ' || *s == '\t') s++;
    e = s + strlen(s);
    while (e > s && (e[-1] == ' ' || e[-1] == '\t' || e[-1] == '\r' || e[-1] == '\n')) *--e = 0;
    return s;
}

static void sim_path(char *path, size_t size)
{
    Dl_info info;
    const char *env = getenv("SELDAVIK_SIM_DEVICES");
    if (env && *env) { snprintf(path, size, "%s", env); return; }
    if (dladdr((void *)sim_path, &info) && info.dli_fname) {
        const char *slash = strrchr(info.dli_fname, '/');
        int len = slash ? (int)(slash - info.dli_fname) : 0;
        snprintf(path, size, "%.*s%sSimulatedDevices.ini", len, info.dli_fname, slash ? "/" : "");
        return;
    }
    snprintf(path, size, "SimulatedDevices.ini");
}

/* Loads the file once (sim_reload forces it again); returns the number of devices. */
static int sim_reload(void)
{
    char path[1024], line[1024];
    FILE *f;
    sim_device_count = 0;
    sim_path(path, sizeof path);
    f = fopen(path, "r");
    if (!f) return 0;
    while (fgets(line, sizeof line, f)) {
        char *l = sim_trim(line), *eq;
        if (*l == '#' || *l == 0) continue;
        if (strcmp(l, "[device]") == 0) {
            if (sim_device_count < SIM_MAX_DEVICES) sim_devices[sim_device_count++].count = 0;
            continue;
        }
        eq = strchr(l, '=');
        if (!eq || sim_device_count == 0) continue;
        *eq = 0;
        {
            sim_device *d = &sim_devices[sim_device_count - 1];
            if (d->count >= SIM_MAX_ENTRIES) continue;
            snprintf(d->entries[d->count].key, sizeof d->entries[0].key, "%s", sim_trim(l));
            snprintf(d->entries[d->count].value, sizeof d->entries[0].value, "%s", sim_trim(eq + 1));
            d->count++;
        }
    }
    fclose(f);
    return sim_device_count;
}

static int sim_load(void)
{
    return sim_device_count < 0 ? sim_reload() : sim_device_count;
}

/* The first value of key, or NULL. */
__attribute__((unused)) static const char *sim_get(const sim_device *d, const char *key)
{
    int i;
    for (i = 0; i < d->count; i++)
        if (strcmp(d->entries[i].key, key) == 0) return d->entries[i].value;
    return NULL;
}

/* Every value of key (in file order) into out; returns how many there are. */
__attribute__((unused)) static int sim_get_all(const sim_device *d, const char *key, const char **out, int max)
{
    int i, n = 0;
    for (i = 0; i < d->count; i++)
        if (strcmp(d->entries[i].key, key) == 0) { if (n < max) out[n] = d->entries[i].value; n++; }
    return n;
}

/* The device whose key has the given value, or NULL. */
__attribute__((unused)) static sim_device *sim_find(const char *key, const char *value)
{
    int i;
    sim_load();
    for (i = 0; i < sim_device_count; i++) {
        const char *v = sim_get(&sim_devices[i], key);
        if (v && value && strcmp(v, value) == 0) return &sim_devices[i];
    }
    return NULL;
}

/* The port of the device's service of the given type, or -1. */
__attribute__((unused)) static int sim_service_port(const sim_device *d, const char *type)
{
    const char *all[16];
    int i, n = sim_get_all(d, "service", all, 16);
    for (i = 0; i < n && i < 16; i++) {
        char t[64]; int port;
        if (sscanf(all[i], "%63s %d", t, &port) == 2 && strcmp(t, type) == 0) return port;
    }
    return -1;
}
#endif
