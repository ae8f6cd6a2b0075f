/* Stand-in for the native streaming client SELDAVIK_Streaming.dll (used by 012 Seldavik.Api.Common through
 * Core/Streaming/SELDAVIKStreamingDll.cs, and by 003 SELDAVIK.QuantumX through SELDAVIKStreamingDll.cs).
 * It streams generated values for the signals of the simulated devices of SimulatedDevices.ini (see
 * simdevices.h). A device is found by its IP address and the port of one of its services; its signals are
 *   signal = <path> <sample rate in Hz> <unit> [<amplitude> <frequency in Hz>]
 * lines (the value of sample k is amplitude * sin(2 pi frequency k / rate), computed when it is read) and
 *   array = <path> <elements> <dimensions> <first x value>
 * lines (a spectrum with one peak moving with the time of the read).
 * State is kept per device id: connected (INITIALIZED), signals subscribed (PREPARED), RUNNING. Start and
 * Stop act on all devices of the process together, as the client does. An unknown device, a device id not
 * connected, or a signal path the device lacks is refused with the client's error codes. */
#include "simdevices.h"
#include <math.h>
#include <pthread.h>
#include <stdint.h>
#include <time.h>

#define STREAM_SUCCESS 0
#define STREAM_ERROR (-1)
#define STREAM_WRONG_ID (-3)
#define STREAM_WRONG_STATE (-4)
#define STREAM_INACTIVE (-5)
#define STREAM_SIG_NOT_AVAIL (-100)
#define STREAM_SIG_DATA_NOT_AVAIL (-101)

#define STATE_INITIALIZED 0
#define STATE_PREPARED 1
#define STATE_RUNNING 2

#define INF_MSG_LEN 128
#define SERV_TYPE_LEN 16
#define SIG_PATH_LEN 128
#define SIG_UNIT_LEN 16

#define MAX_DEVICES 32
#define MAX_SIGNALS 64
#define MAX_SUBSCRIPTIONS 64

/* seconds from 1900-01-01 (NTP) to 1970-01-01 (Unix) */
#define NTP_UNIX_OFFSET 2208988800.0

typedef struct
{
    int32_t Code;
    char Message[INF_MSG_LEN];
} stSELDAVIK_Stream_Info;

typedef struct
{
    char Type[SERV_TYPE_LEN];
    uint16_t Port;
} stSELDAVIK_Stream_Service;

/* One entry of SELDAVIK_Stream_ReadDeviceSignalList. */
typedef struct
{
    char Path[SIG_PATH_LEN];
    char Unit[SIG_UNIT_LEN];
    double SampleRate;
} stSELDAVIK_Stream_SignalInfo;

typedef struct
{
    char path[SIG_PATH_LEN];
    char unit[SIG_UNIT_LEN];
    double rate;
    double amplitude;
    double frequency;
    int is_array;
    unsigned elements;
    unsigned dimensions;
    double first_x;
} stream_signal;

typedef struct
{
    int sig_id;
    const stream_signal *signal;
    uint64_t values_read;
    uint64_t timestamps_read;
} subscription;

typedef struct
{
    int used;
    int dev_id;
    int state;
    double connect_time;
    double start_time;
    stream_signal signals[MAX_SIGNALS];
    int signal_count;
    subscription subs[MAX_SUBSCRIPTIONS];
    int sub_count;
    int32_t error_code;
    char error_message[INF_MSG_LEN];
} stream_device;

static pthread_mutex_t lock = PTHREAD_MUTEX_INITIALIZER;
static stream_device devices[MAX_DEVICES];
static int init_count = 0;
static int use_ntp = 0;

static double now_seconds(void)
{
    struct timespec ts;
    clock_gettime(CLOCK_REALTIME, &ts);
    return ts.tv_sec + ts.tv_nsec / 1e9;
}

static stream_device *find_device(int dev_id)
{
    int i;
    for (i = 0; i < MAX_DEVICES; i++)
        if (devices[i].used && devices[i].dev_id == dev_id) return &devices[i];
    return NULL;
}

static subscription *find_subscription(stream_device *d, int sig_id)
{
    int i;
    for (i = 0; i < d->sub_count; i++)
        if (d->subs[i].sig_id == sig_id) return &d->subs[i];
    return NULL;
}

static int set_error(stream_device *d, int code, const char *message, const char *detail)
{
    d->error_code = code;
    snprintf(d->error_message, sizeof d->error_message, "%s%s", message, detail ? detail : "");
    return code;
}

/* The "signal" and "array" lines of the settings file's device into d->signals. */
static void load_signals(stream_device *d, const sim_device *sim)
{
    const char *lines[MAX_SIGNALS];
    int i, n;
    d->signal_count = 0;
    n = sim_get_all(sim, "signal", lines, MAX_SIGNALS);
    for (i = 0; i < n && i < MAX_SIGNALS; i++) {
        stream_signal *s = &d->signals[d->signal_count];
        memset(s, 0, sizeof *s);
        s->amplitude = 1.0;
        s->frequency = 1.0;
        if (sscanf(lines[i], "%127s %lf %15s %lf %lf", s->path, &s->rate, s->unit, &s->amplitude, &s->frequency) >= 3)
            d->signal_count++;
    }
    n = sim_get_all(sim, "array", lines, MAX_SIGNALS);
    for (i = 0; i < n && i < MAX_SIGNALS && d->signal_count < MAX_SIGNALS; i++) {
        stream_signal *s = &d->signals[d->signal_count];
        memset(s, 0, sizeof *s);
        s->is_array = 1;
        if (sscanf(lines[i], "%127s %u %u %lf", s->path, &s->elements, &s->dimensions, &s->first_x) == 4)
            d->signal_count++;
    }
}

/* How many samples of a running subscription exist by now, counted from the start. */
static uint64_t samples_produced(const stream_device *d, const subscription *s)
{
    double elapsed = now_seconds() - d->start_time;
    if (d->state != STATE_RUNNING || s->signal->is_array || elapsed < 0) return 0;
    return (uint64_t)floor(elapsed * s->signal->rate) + 1;
}

/* How many samples after the cursor (values or timestamps read so far) can be read now. */
static uint64_t samples_available(const stream_device *d, const subscription *s, uint64_t cursor)
{
    uint64_t produced = samples_produced(d, s);
    return produced > cursor ? produced - cursor : 0;
}

/* Timestamp of sample k: NTP seconds when NTP timestamps are enabled, else seconds since the connection. */
static double sample_time(const stream_device *d, double offset)
{
    return (use_ntp ? d->start_time + NTP_UNIX_OFFSET : d->start_time - d->connect_time) + offset;
}

int SELDAVIK_Stream_Init(void)
{
    pthread_mutex_lock(&lock);
    if (init_count++ == 0) memset(devices, 0, sizeof devices);
    pthread_mutex_unlock(&lock);
    return STREAM_SUCCESS;
}

int SELDAVIK_Stream_Exit(void)
{
    pthread_mutex_lock(&lock);
    if (init_count > 0 && --init_count == 0) {
        memset(devices, 0, sizeof devices);
        use_ntp = 0;
    }
    pthread_mutex_unlock(&lock);
    return STREAM_SUCCESS;
}

int SELDAVIK_Stream_EnableNtpTimestampUsage(void)
{
    pthread_mutex_lock(&lock);
    use_ntp = 1;
    pthread_mutex_unlock(&lock);
    return STREAM_SUCCESS;
}

int SELDAVIK_Stream_ConnectDevice(int DevId, const char *IPAddr, stSELDAVIK_Stream_Service *IPServ, size_t Num, unsigned Timeout)
{
    int i, j, result = STREAM_ERROR;
    (void)Timeout;
    pthread_mutex_lock(&lock);
    if (init_count == 0) result = STREAM_INACTIVE;
    else if (find_device(DevId)) result = STREAM_WRONG_STATE;
    else {
        sim_load();
        for (i = 0; i < sim_device_count && result != STREAM_SUCCESS; i++) {
            const char *ip = sim_get(&sim_devices[i], "ip");
            if (!ip || !IPAddr || strcmp(ip, IPAddr) != 0) continue;
            for (j = 0; j < (int)Num; j++) {
                char type[SERV_TYPE_LEN + 1];
                snprintf(type, sizeof type, "%.*s", SERV_TYPE_LEN, IPServ[j].Type);
                if (sim_service_port(&sim_devices[i], type) == IPServ[j].Port) break;
            }
            if (j == (int)Num) continue;
            for (j = 0; j < MAX_DEVICES && devices[j].used; j++) ;
            if (j == MAX_DEVICES) break;
            memset(&devices[j], 0, sizeof devices[j]);
            devices[j].used = 1;
            devices[j].dev_id = DevId;
            devices[j].state = STATE_INITIALIZED;
            devices[j].connect_time = now_seconds();
            load_signals(&devices[j], &sim_devices[i]);
            result = STREAM_SUCCESS;
        }
    }
    pthread_mutex_unlock(&lock);
    return result;
}

int SELDAVIK_Stream_DisconnectDevice(int DevId)
{
    int result = STREAM_WRONG_ID;
    stream_device *d;
    pthread_mutex_lock(&lock);
    if ((d = find_device(DevId)) != NULL) {
        d->used = 0;
        result = STREAM_SUCCESS;
    }
    pthread_mutex_unlock(&lock);
    return result;
}

int SELDAVIK_Stream_GetDeviceState(int DevId)
{
    int result = STREAM_WRONG_ID;
    stream_device *d;
    pthread_mutex_lock(&lock);
    if ((d = find_device(DevId)) != NULL) result = d->state;
    pthread_mutex_unlock(&lock);
    return result;
}

int SELDAVIK_Stream_ReadDeviceErrorInfo(int DevId, stSELDAVIK_Stream_Info *pErrorInfo)
{
    int result = STREAM_WRONG_ID;
    stream_device *d;
    pthread_mutex_lock(&lock);
    if ((d = find_device(DevId)) != NULL && pErrorInfo) {
        pErrorInfo->Code = d->error_code;
        snprintf(pErrorInfo->Message, INF_MSG_LEN, "%s", d->error_message);
        result = STREAM_SUCCESS;
    }
    pthread_mutex_unlock(&lock);
    return result;
}

/* Lists the (scalar) signals of a connected device. Called twice: with pSignals NULL for *Avail, then
 * with a buffer of *Max entries; *Max returns how many were written. */
int SELDAVIK_Stream_ReadDeviceSignalList(int DevId, stSELDAVIK_Stream_SignalInfo *pSignals, size_t *Max, size_t *Avail)
{
    int i, result = STREAM_WRONG_ID;
    size_t written = 0, available = 0;
    stream_device *d;
    pthread_mutex_lock(&lock);
    if ((d = find_device(DevId)) != NULL) {
        for (i = 0; i < d->signal_count; i++) {
            if (d->signals[i].is_array) continue;
            if (pSignals && Max && written < *Max) {
                snprintf(pSignals[written].Path, SIG_PATH_LEN, "%s", d->signals[i].path);
                snprintf(pSignals[written].Unit, SIG_UNIT_LEN, "%s", d->signals[i].unit);
                pSignals[written].SampleRate = d->signals[i].rate;
                written++;
            }
            available++;
        }
        if (Max) *Max = written;
        if (Avail) *Avail = available;
        result = STREAM_SUCCESS;
    }
    pthread_mutex_unlock(&lock);
    return result;
}

int SELDAVIK_Stream_InitDeviceSignal(int DevId, int SigId, const char *SigPath)
{
    int i, result;
    stream_device *d;
    pthread_mutex_lock(&lock);
    if ((d = find_device(DevId)) == NULL) result = STREAM_WRONG_ID;
    else if (d->state == STATE_RUNNING) result = set_error(d, STREAM_WRONG_STATE, "Streaming is running", NULL);
    else if (find_subscription(d, SigId) || d->sub_count == MAX_SUBSCRIPTIONS)
        result = set_error(d, STREAM_WRONG_ID, "Signal id already used or too many signals", NULL);
    else {
        result = set_error(d, STREAM_SIG_NOT_AVAIL, "Signal not available: ", SigPath);
        for (i = 0; i < d->signal_count; i++) {
            if (SigPath && strcmp(d->signals[i].path, SigPath) == 0) {
                subscription *s = &d->subs[d->sub_count++];
                memset(s, 0, sizeof *s);
                s->sig_id = SigId;
                s->signal = &d->signals[i];
                d->state = STATE_PREPARED;
                result = set_error(d, STREAM_SUCCESS, "", NULL);
                break;
            }
        }
    }
    pthread_mutex_unlock(&lock);
    return result;
}

/* Starts every device with subscribed signals. */
int SELDAVIK_Stream_Start(unsigned Timeout)
{
    int i, result = STREAM_WRONG_STATE;
    double now = now_seconds();
    (void)Timeout;
    pthread_mutex_lock(&lock);
    if (init_count == 0) result = STREAM_INACTIVE;
    for (i = 0; i < MAX_DEVICES && init_count > 0; i++) {
        if (devices[i].used && devices[i].state == STATE_PREPARED) {
            devices[i].state = STATE_RUNNING;
            devices[i].start_time = now;
            result = STREAM_SUCCESS;
        }
    }
    pthread_mutex_unlock(&lock);
    return result;
}

/* Stops every running device; its subscriptions end with it. */
int SELDAVIK_Stream_Stop(void)
{
    int i, result = STREAM_WRONG_STATE;
    pthread_mutex_lock(&lock);
    for (i = 0; i < MAX_DEVICES; i++) {
        if (devices[i].used && devices[i].state == STATE_RUNNING) {
            devices[i].state = STATE_INITIALIZED;
            devices[i].sub_count = 0;
            result = STREAM_SUCCESS;
        }
    }
    pthread_mutex_unlock(&lock);
    return result;
}

unsigned SELDAVIK_Stream_GetDeviceSignalMinMeasurements(int DevId, int SigId)
{
    unsigned result = 0;
    stream_device *d;
    subscription *s;
    pthread_mutex_lock(&lock);
    if ((d = find_device(DevId)) != NULL && (s = find_subscription(d, SigId)) != NULL && d->state == STATE_RUNNING)
        result = (unsigned)samples_available(d, s, s->values_read);
    pthread_mutex_unlock(&lock);
    return result;
}

/* Common part of the value and timestamp reads: finds the subscription and how many samples may be read
 * from the cursor on (the values cursor, or the timestamps cursor when timestamps is set). */
static int begin_read(int DevId, int SigId, int timestamps, unsigned MaxValues, stream_device **d, subscription **s, unsigned *count)
{
    uint64_t available;
    if ((*d = find_device(DevId)) == NULL) return STREAM_WRONG_ID;
    if ((*s = find_subscription(*d, SigId)) == NULL || (*s)->signal->is_array)
        return set_error(*d, STREAM_SIG_NOT_AVAIL, "Signal not subscribed", NULL);
    if ((*d)->state != STATE_RUNNING) return set_error(*d, STREAM_SIG_DATA_NOT_AVAIL, "Streaming is not running", NULL);
    available = samples_available(*d, *s, timestamps ? (*s)->timestamps_read : (*s)->values_read);
    *count = available < MaxValues ? (unsigned)available : MaxValues;
    return STREAM_SUCCESS;
}

int SELDAVIK_Stream_ReadDeviceSignalValues(int DevId, int SigId, double *pValues, uint32_t MaxValues, uint32_t *NumValuesRead)
{
    int result;
    unsigned i, count = 0;
    stream_device *d;
    subscription *s;
    pthread_mutex_lock(&lock);
    result = begin_read(DevId, SigId, 0, MaxValues, &d, &s, &count);
    if (result == STREAM_SUCCESS) {
        for (i = 0; i < count; i++) {
            double t = (double)(s->values_read + i) / s->signal->rate;
            pValues[i] = s->signal->amplitude * sin(2.0 * M_PI * s->signal->frequency * t);
        }
        s->values_read += count;
    }
    if (NumValuesRead) *NumValuesRead = count;
    pthread_mutex_unlock(&lock);
    return result;
}

int SELDAVIK_Stream_ReadDeviceSignalTimestamps(int DevId, int SigId, double *pTimestamps, uint32_t MaxTimestamps, uint32_t *NumTimestampsRead)
{
    int result;
    unsigned i, count = 0;
    stream_device *d;
    subscription *s;
    pthread_mutex_lock(&lock);
    result = begin_read(DevId, SigId, 1, MaxTimestamps, &d, &s, &count);
    if (result == STREAM_SUCCESS) {
        for (i = 0; i < count; i++)
            pTimestamps[i] = sample_time(d, (double)(s->timestamps_read + i) / s->signal->rate);
        s->timestamps_read += count;
    }
    if (NumTimestampsRead) *NumTimestampsRead = count;
    pthread_mutex_unlock(&lock);
    return result;
}

/* Reads the current spectrum of a subscribed array signal: its elements (flattened over all dimensions),
 * the timestamp of the read and the x value of the first element. */
int SELDAVIK_Stream_ReadDeviceArrayValues(int DevId, int SigId, double *pValues, uint32_t MaxValues, uint32_t *NumValuesRead,
    uint32_t *Dimensions, double *Timestamp, double *FirstXValue)
{
    int result = STREAM_SUCCESS;
    unsigned i, count = 0;
    stream_device *d;
    subscription *s = NULL;
    pthread_mutex_lock(&lock);
    if ((d = find_device(DevId)) == NULL) result = STREAM_WRONG_ID;
    else if ((s = find_subscription(d, SigId)) == NULL || !s->signal->is_array)
        result = set_error(d, STREAM_SIG_NOT_AVAIL, "Array signal not subscribed", NULL);
    else if (d->state != STATE_RUNNING) result = set_error(d, STREAM_SIG_DATA_NOT_AVAIL, "Streaming is not running", NULL);
    else {
        double now = now_seconds() - d->start_time;
        unsigned elements = s->signal->elements * (s->signal->dimensions > 0 ? s->signal->dimensions : 1);
        double center = s->signal->elements * (0.5 + 0.25 * sin(2.0 * M_PI * 0.5 * now));
        double width = s->signal->elements / 20.0 + 1.0;
        count = elements < MaxValues ? elements : MaxValues;
        for (i = 0; i < count; i++) {
            double x = (i % s->signal->elements) - center;
            pValues[i] = exp(-(x * x) / (width * width));
        }
        if (Dimensions) *Dimensions = s->signal->dimensions;
        if (Timestamp) *Timestamp = sample_time(d, now);
        if (FirstXValue) *FirstXValue = s->signal->first_x;
    }
    if (NumValuesRead) *NumValuesRead = count;
    pthread_mutex_unlock(&lock);
    return result;
}
