/* Stand-in for the QuantumX device framework SELDAVIK_QX_Framework.dll (used by 013 Seldavik.Api.QuantumX
 * through Core/FrameworkDllWrapper.cs; 003 SELDAVIK.QuantumX declares the same library).
 * It simulates the QuantumX devices of SimulatedDevices.ini (see simdevices.h): a device is reached by its
 * IP address and "seldavikProtocol" port. Its XML views (1 communication, 3 system, 5 connectors,
 * 8 additional connectors) are built from the device's settings lines:
 *   connector = <xml address> <Off|AnalogInChannel> <sensor type Voltage|Bridge> <sensor connected 0|1> [can]
 *   analogout = <xml address> <Off|AnalogOut>
 *   fiber     = <xml address> <number of fiber channels>  (FBG wavelength channels, inactive at first)
 *   digital   = <pin> <DigitalIn|DigitalOut>
 *   signal    = <signal reference> <output rate Hz> <unit> <amplitude> <frequency Hz>
 *               (a fiber channel's peak swings by the amplitude around its reference wavelength)
 *   rates     = <classic|decimal|binary> <output rates of that data-rate domain ...>
 *   sensortypes = <sensor types the connectors accept ...>
 *   calibration = <date of the calibration certificate, yyyy-mm-dd>
 * Writes patch the views by XPath (the written element is merged into the one found; values the module
 * does not accept reject the whole write, adapted output rates are warnings; both are kept as the
 * last-problem reply), and reads return them (only the current choices). Measured values are computed
 * from the time and the signal lines through the connector's current scaling and zero; status, error
 * status, controls, TEDS store (an activated TEDS sets the sensor's identification), LED, default
 * settings, restart and files are kept per device. */
#include "simdevices.h"
#include <libxml/parser.h>
#include <libxml/tree.h>
#include <libxml/xpath.h>
#include <math.h>
#include <pthread.h>
#include <stdarg.h>
#include <stdint.h>
#include <strings.h>
#include <time.h>

/* result codes of the framework (013 Enums/FrameworkDllResultCodes.cs) */
#define QX_SUCCESS 0
#define ERR_SRV_MTHDOUT_TOOMUCH (-1000201)
#define ERR_SRV_MTHDOUT_UNKNOWNMTHD (-1000203)
#define ERR_SRV_PARAMERROR (-1000255)
#define ERR_CON_UUIDUNKNOWN (-1000500)
#define ERR_TCP_CONNECT (-1000626)
#define ERR_PAR_XMLINVALID (-1004103)
#define ERR_PAR_CHOICEINVALID (-1004107)
#define ERR_PAR_OUTOFRANGE (-1004110)
#define ERR_PAR_INVALIDADDR (-1004118)
#define ERR_PAR_PARSING (-1004135)
#define ERR_PAR_XPATHINVALID (-1004138)
#define ERR_PAR_VIEWINVALID (-1004142)
#define ERR_SYS_FILENOTFOUND (-1004201)
#define ERR_TEDS_DATA (-1014374)
#define ERR_SYNC_NOT_IN_SYNC (-1015009)
#define ERR_SENSOR_NOT_CONNECTED (-104204)
#define WARN_CHANGED_OUTPUTRATE 119015
#define PHYSUNIT_NOT_FOUND (-106000)
#define PHYSUNIT_USERDEFINED 100000

#define STATUS_TEDS 0x8
#define STATUS_BITS_CONNECTOR 0x8000
#define STATUS_MODULE_BUSY 0x400000
#define BIT_NOT_CONNECTED 0x1
#define BIT_OVERFLOW 0x20
#define BIT_PARAM_BUSY 0x40
#define BIT_SHUNT 0x2000
#define BIT_FIBER_CONNECTED 0x10

#define OVERFLOW_VALUE 2.0E15
#define FIBER_FIRST_WAVELENGTH 1530.0
#define FIBER_WAVELENGTH_STEP 10.0
#define FIBER_HALF_RANGE 2.0
#define BUSY_AFTER_WRITE 0.2
#define BUSY_AFTER_RESTART 0.5
#define MAX_QX 8
#define MAX_ADDR 32
#define TEDS_MAX 496

typedef struct
{
    char tid[17];
    unsigned char data[TEDS_MAX];
    size_t len;
    int active;
    int damaged;
} teds_slot;

typedef struct
{
    const sim_device *sim;
    uint64_t uuid;
    char ip[64];
    int port;
    int connected;
    xmlDocPtr views[9];
    double start;
    double busy_until;
    double reboot_until;
    double param_busy_until[MAX_ADDR];
    int led[MAX_ADDR];
    int shunt[MAX_ADDR];
    int digital_out[MAX_ADDR];
    double analog_out[MAX_ADDR];
    int can_resets[MAX_ADDR];
    teds_slot teds[MAX_ADDR];
    char last_problems[16384];
    char last_error[1024];
} qx_device;

typedef struct { int code; const char *name; } unit_entry;

/* The unit table of the framework: code <-> name. 100000 stands for a user-defined unit. */
static const unit_entry UNITS[] = {
    {1, "V"}, {2, "mV"}, {3, "mV/V"}, {4, "µV/V"}, {5, "A"}, {6, "mA"}, {7, "Ohm"}, {8, "Hz"}, {9, "N"},
    {10, "kN"}, {11, "bar"}, {12, "Pa"}, {13, "kPa"}, {14, "°C"}, {15, "K"}, {16, "m"}, {17, "mm"},
    {18, "µm/m"}, {19, "g"}, {20, "m/s²"}, {21, "kg"}, {22, "t"}, {23, "Nm"}, {24, "s"}, {25, "%"},
    {26, "nm"}, {27, "mbar"}, {28, "psi"}, {29, "lbf"}, {30, "rpm"}, {0, NULL}
};

typedef struct { int code; const char *text; } error_text;

/* Texts of the codes this library returns. */
static const error_text ERROR_TEXTS[] = {
    {QX_SUCCESS, "Success."},
    {ERR_SRV_MTHDOUT_TOOMUCH, "Error: Too small provided data buffer for receive data (with outgoing command)."},
    {ERR_SRV_MTHDOUT_UNKNOWNMTHD, "Error: Unknown answered command."},
    {ERR_SRV_PARAMERROR, "Error: Parameters passed incorrectly."},
    {ERR_CON_UUIDUNKNOWN, "Error: Unknown UUID."},
    {ERR_TCP_CONNECT, "Error: Connecting to TCP socket."},
    {ERR_PAR_XMLINVALID, "Error: Parameterization contains errors and was rejected."},
    {ERR_PAR_CHOICEINVALID, "Error. Wrong value for selected parameter."},
    {ERR_PAR_OUTOFRANGE, "Error: Parameter value outside of the valid range."},
    {ERR_PAR_INVALIDADDR, "Error: Wrong address for multiplexer."},
    {ERR_PAR_PARSING, "Error: Parsing the XML parameters."},
    {ERR_PAR_XPATHINVALID, "Error: Error in an XPath."},
    {ERR_PAR_VIEWINVALID, "Error: Unknown view."},
    {ERR_SYS_FILENOTFOUND, "Error: File not found."},
    {ERR_TEDS_DATA, "Error: TEDS data could not be read correctly. Probably no TEDS is connected."},
    {ERR_SYNC_NOT_IN_SYNC, "sync: Time sync not possible, not all modules are in sync"},
    {ERR_SENSOR_NOT_CONNECTED, "Sensor is not connected."},
    {WARN_CHANGED_OUTPUTRATE, "Warning: Auto-conversion to QuantumX output rate."},
    {0, NULL}
};

static pthread_mutex_t qx_lock = PTHREAD_MUTEX_INITIALIZER;
static qx_device qx_devices[MAX_QX];
static int qx_count = -1;

/* ---------------------------------------------------------------- helpers */

typedef struct { char *s; size_t len, cap; } sbuf;

static void sb_printf(sbuf *b, const char *fmt, ...)
{
    va_list ap;
    int n;
    va_start(ap, fmt);
    n = vsnprintf(NULL, 0, fmt, ap);
    va_end(ap);
    if (b->len + n + 1 > b->cap) {
        b->cap = (b->len + n + 1) * 2;
        b->s = realloc(b->s, b->cap);
    }
    va_start(ap, fmt);
    vsnprintf(b->s + b->len, n + 1, fmt, ap);
    va_end(ap);
    b->len += n;
}

static double now_seconds(void)
{
    struct timespec ts;
    clock_gettime(CLOCK_MONOTONIC, &ts);
    return ts.tv_sec + ts.tv_nsec / 1e9;
}

static int unit_code(const char *name)
{
    int i;
    for (i = 0; UNITS[i].name; i++)
        if (strcmp(UNITS[i].name, name) == 0) return UNITS[i].code;
    return PHYSUNIT_NOT_FOUND;
}

static const char *unit_name(int code)
{
    int i;
    for (i = 0; UNITS[i].name; i++)
        if (UNITS[i].code == code) return UNITS[i].name;
    return "";
}

static const char *error_text_of(int code)
{
    static char unknown[64];
    int i;
    for (i = 0; ERROR_TEXTS[i].text; i++)
        if (ERROR_TEXTS[i].code == code) return ERROR_TEXTS[i].text;
    snprintf(unknown, sizeof unknown, "Unknown error %d.", code);
    return unknown;
}

/* The signal line of a reference: rate, unit, amplitude, frequency. Returns 0 if there is none. */
static int find_signal(const sim_device *sim, const char *reference, double *rate, char *unit, double *amplitude, double *frequency)
{
    const char *lines[64];
    int i, n = sim_get_all(sim, "signal", lines, 64);
    for (i = 0; i < n && i < 64; i++) {
        char ref[128];
        *amplitude = 0; *frequency = 0;
        if (sscanf(lines[i], "%127s %lf %31s %lf %lf", ref, rate, unit, amplitude, frequency) >= 3 && strcmp(ref, reference) == 0)
            return 1;
    }
    return 0;
}

/* The connector line of an xml address: mode, sensor type, connected, CAN capable. */
static int find_connector(const sim_device *sim, int address, char *mode, char *sensor, int *connected, int *can)
{
    const char *lines[MAX_ADDR];
    int i, n = sim_get_all(sim, "connector", lines, MAX_ADDR);
    for (i = 0; i < n && i < MAX_ADDR; i++) {
        int a; char extra[16] = "";
        if (sscanf(lines[i], "%d %31s %31s %d %15s", &a, mode, sensor, connected, extra) >= 4 && a == address) {
            *can = strcmp(extra, "can") == 0;
            return 1;
        }
    }
    return 0;
}

/* The output rates of a data-rate domain (0 classic, 2 decimal, 3 binary); returns how many. */
static int domain_rates(const sim_device *sim, int domain, double *rates, int max)
{
    const char *lines[8];
    const char *name = domain == 2 ? "decimal" : domain == 3 ? "binary" : "classic";
    int i, n = sim_get_all(sim, "rates", lines, 8);
    for (i = 0; i < n && i < 8; i++) {
        char d[16]; int used, count = 0; const char *p = lines[i];
        if (sscanf(p, "%15s%n", d, &used) != 1 || strcmp(d, name) != 0) continue;
        p += used;
        while (count < max && sscanf(p, "%lf%n", &rates[count], &used) == 1) { p += used; count++; }
        return count;
    }
    return 0;
}

static xmlNodePtr first_element(xmlNodePtr n)
{
    while (n && n->type != XML_ELEMENT_NODE) n = n->next;
    return n;
}

static xmlNodePtr next_element(xmlNodePtr n)
{
    return n ? first_element(n->next) : NULL;
}

static xmlNodePtr child_named(xmlNodePtr parent, const char *name)
{
    xmlNodePtr c;
    for (c = first_element(parent->children); c; c = next_element(c))
        if (strcmp((const char *)c->name, name) == 0) return c;
    return NULL;
}

static int has_element_children(xmlNodePtr n)
{
    return first_element(n->children) != NULL;
}

/* The nodes an XPath selects in doc (caller frees the result), or NULL. */
static xmlXPathObjectPtr xpath_nodes(xmlDocPtr doc, const char *xpath)
{
    xmlXPathContextPtr ctx = xmlXPathNewContext(doc);
    xmlXPathObjectPtr res;
    if (ctx) ctx->node = (xmlNodePtr)doc; /* relative paths start at the document, as absolute ones */
    res = ctx ? xmlXPathEvalExpression((const xmlChar *)xpath, ctx) : NULL;
    if (ctx) xmlXPathFreeContext(ctx);
    if (res && (res->type != XPATH_NODESET || !res->nodesetval || res->nodesetval->nodeNr == 0)) {
        xmlXPathFreeObject(res);
        return NULL;
    }
    return res;
}

static xmlNodePtr xpath_node(xmlDocPtr doc, const char *xpath)
{
    xmlXPathObjectPtr res = xpath_nodes(doc, xpath);
    xmlNodePtr node = res ? res->nodesetval->nodeTab[0] : NULL;
    if (res) xmlXPathFreeObject(res);
    return node;
}

/* string(xpath) formatted from fmt into out. */
static void xpath_string(xmlDocPtr doc, char *out, size_t size, const char *fmt, ...)
{
    char expr[512], path[480];
    va_list ap;
    xmlXPathContextPtr ctx;
    xmlXPathObjectPtr res;
    va_start(ap, fmt);
    vsnprintf(path, sizeof path, fmt, ap);
    va_end(ap);
    snprintf(expr, sizeof expr, "string(%s)", path);
    *out = 0;
    ctx = xmlXPathNewContext(doc);
    res = ctx ? xmlXPathEvalExpression((const xmlChar *)expr, ctx) : NULL;
    if (res && res->type == XPATH_STRING && res->stringval) snprintf(out, size, "%s", (const char *)res->stringval);
    if (res) xmlXPathFreeObject(res);
    if (ctx) xmlXPathFreeContext(ctx);
}

/* number(xpath) formatted from fmt, or the fallback where the element is missing or empty. */
static double xpath_number(xmlDocPtr doc, double fallback, const char *fmt, ...)
{
    char path[480], value[128];
    va_list ap;
    va_start(ap, fmt);
    vsnprintf(path, sizeof path, fmt, ap);
    va_end(ap);
    xpath_string(doc, value, sizeof value, "%s", path);
    return *value ? atof(value) : fallback;
}

/* The path of a node as the framework reports it in a problem context, e.g.
 * /Amplifier/Connector2/Mode/AnalogInChannel/SyncSignal[@address="1"]/OutputRate */
static void node_path(xmlNodePtr n, char *out, size_t size)
{
    char tail[1024] = "";
    for (; n && n->type == XML_ELEMENT_NODE; n = n->parent) {
        char part[1200];
        xmlChar *address = xmlGetProp(n, (const xmlChar *)"address");
        if (address) snprintf(part, sizeof part, "/%s[@address=\"%s\"]%s", (const char *)n->name, (const char *)address, tail);
        else snprintf(part, sizeof part, "/%s%s", (const char *)n->name, tail);
        if (address) xmlFree(address);
        part[sizeof tail - 1] = 0;
        memcpy(tail, part, strlen(part) + 1);
    }
    snprintf(out, size, "%s", tail);
}

/* ---------------------------------------------------------------- problems of the last write */

static void problems_clear(qx_device *d)
{
    d->last_problems[0] = 0;
}

static void problem_add(qx_device *d, const char *type, int id, const char *text, const char *value, xmlNodePtr context)
{
    char path[1024] = "";
    char message[2048];
    if (context) node_path(context, path, sizeof path);
    snprintf(message, sizeof message, "<Message><Type>%s</Type><Id>%d</Id><Text>%s</Text><Value>%s</Value><Context>%s</Context></Message>",
             type, id, text, value ? value : "", path);
    if (strlen(d->last_problems) + strlen(message) + 16 < sizeof d->last_problems)
        strcat(d->last_problems, message);
}

/* The reply the framework hands out for the last problems. */
static size_t problems_reply(qx_device *d, char *out, size_t size)
{
    if (!d->last_problems[0]) { *out = 0; return 0; }
    snprintf(out, size, "<Reply>%s</Reply>", d->last_problems);
    return strlen(out);
}

/* ---------------------------------------------------------------- views built from the settings */

static void drift_xml(sbuf *b)
{
    sb_printf(b, "<DriftCompensation><Request choice=\"Default\"><Default/><CalOff/><AutoCal><RepetitionTime>300</RepetitionTime></AutoCal>"
                 "<AutoAdjust><RepetitionTime>30</RepetitionTime></AutoAdjust></Request>"
                 "<CurrentState choice=\"AutoCal\"><CalOff/><AutoCal/><AutoAdjust/></CurrentState></DriftCompensation>");
}

/* The electrical range of a sensor type as the connector starts with it. */
static double max_electrical(const char *sensor)
{
    return strcmp(sensor, "Bridge") == 0 ? 2.0 : 10.0;
}

static void analog_in_connector_xml(sbuf *b, qx_device *d, int address)
{
    const sim_device *sim = d->sim;
    char mode[32], sensor[32], unit[32] = "V";
    int connected, can, k, code, any = 0;
    double rate, amplitude = 1, frequency, span;
    find_connector(sim, address, mode, sensor, &connected, &can);
    for (k = 1; k < 8; k++) {
        char ref[64];
        snprintf(ref, sizeof ref, "AnalogIn_Connector%d.Signal%d", address, k);
        if (find_signal(sim, ref, &rate, unit, &amplitude, &frequency)) { any = 1; break; }
    }
    if (!any) { amplitude = 1; snprintf(unit, sizeof unit, "V"); }
    span = amplitude > 0 ? 2 * amplitude : 1;
    code = unit_code(unit);
    sb_printf(b, "<Connector%d><Mode choice=\"%s\"><Off/><AnalogInChannel><ChannelName>Connector %d</ChannelName><OriginOfName>0</OriginOfName>"
                 "<SpeedMode>0</SpeedMode><Sensor><Sensortype choice=\"%s\"><Voltage><MaxElectrical>10</MaxElectrical>",
              address, mode, address, sensor);
    drift_xml(b);
    sb_printf(b, "</Voltage><Bridge><MaxElectrical>2</MaxElectrical><ExciteAmpl>2.5</ExciteAmpl><ExciteFreq>0</ExciteFreq>"
                 "<BridgeType>4</BridgeType><Wiring>6</Wiring><Impedance>350</Impedance>");
    drift_xml(b);
    sb_printf(b, "</Bridge></Sensortype><Scaling><Scalingtype choice=\"ZeroSpan\"><Off/><Internal/><ZeroSpan><ElecZero>0</ElecZero>"
                 "<ElecSpan>%g</ElecSpan><PhysSpan>%g</PhysSpan></ZeroSpan></Scalingtype></Scaling>"
                 "<PhysUnit>%d</PhysUnit><PhysUnitUsr>%s</PhysUnitUsr><Supply>0</Supply><TedsOptions><UseTeds>%d</UseTeds></TedsOptions>"
                 "<Identification><SensorId/><SensorName/><ManuName/><SerialNumber/><TypeName/><CalDate/><CalPeriod>0</CalPeriod>"
                 "<CalInitials/><Location/></Identification></Sensor><ZeroOffset><Target>0</Target><Offset>0</Offset><Inhibit>0</Inhibit></ZeroOffset>",
              max_electrical(sensor), span, code > 0 ? code : PHYSUNIT_USERDEFINED, code > 0 ? "" : unit,
              address < MAX_ADDR && d->teds[address].len > 0 ? 2 : 0); /* TEDS used if available where a chip is plugged, else ignored */
    for (k = 1; k < 8; k++) {
        char ref[64];
        snprintf(ref, sizeof ref, "AnalogIn_Connector%d.Signal%d", address, k);
        if (!find_signal(sim, ref, &rate, unit, &amplitude, &frequency)) continue;
        sb_printf(b, "<SyncSignal address=\"%d\"><SignalName>Connector %d.%d</SignalName><OriginOfName>0</OriginOfName><OutputRate>%g</OutputRate>"
                     "<FilterType choice=\"Lowpass\"><Off/><Lowpass><FiltCharact>1</FiltCharact><FiltFreq>%g</FiltFreq></Lowpass>"
                     "<Highpass><FiltCharact>1</FiltCharact><FiltFreq>0.1</FiltFreq></Highpass></FilterType>"
                     "<Output><SignalReference>%s</SignalReference><Description/><DaqAvailable>1</DaqAvailable><RtAvailable>0</RtAvailable></Output></SyncSignal>",
                  k, address, k, rate, rate / 4, ref);
    }
    sb_printf(b, "</AnalogInChannel>");
    if (can)
        sb_printf(b, "<CanBus><ActiveBitrate>500000</ActiveBitrate><ListenOnly>0</ListenOnly><ActiveSamplePointRatio>0.8</ActiveSamplePointRatio>"
                     "<ActiveSJW>1</ActiveSJW><Termination>0</Termination><Supply>0</Supply><CanRawReceiver address=\"1\"><Active>0</Active>"
                     "<ChannelName>CAN raw</ChannelName><AsyncSignal address=\"1\"><Output><SignalReference>CanRaw_Connector%d.Signal1</SignalReference>"
                     "<DaqAvailable>1</DaqAvailable><RtAvailable>0</RtAvailable></Output></AsyncSignal></CanRawReceiver></CanBus>", address);
    sb_printf(b, "</Mode></Connector%d>", address);
}

/* The value of a settings key, or the fallback. */
static const char *setting(const sim_device *sim, const char *key, const char *fallback)
{
    const char *v = sim_get(sim, key);
    return v ? v : fallback;
}

static xmlDocPtr parse_xml(const char *text, size_t len)
{
    return xmlReadMemory(text, (int)len, "view.xml", "UTF-8", XML_PARSE_NONET | XML_PARSE_NOBLANKS);
}

/* Builds view 3, 1, 5 or 8 of the device from its settings. */
static xmlDocPtr build_view(qx_device *d, int view)
{
    const sim_device *sim = d->sim;
    const char *lines[MAX_ADDR];
    sbuf b = {0};
    xmlDocPtr doc;
    int i, n;
    switch (view) {
    case 3:
        sb_printf(&b, "<System><ModuleName>%s</ModuleName><ModuleType>%s</ModuleType><ModuleLabel>%s</ModuleLabel><Extension/><Selection/>"
                      "<Revision>%s</Revision><SpecialVersion/><SpecialFw/><Housing>%s</Housing><ModuleID>%s</ModuleID><SyncStatus>SINGLE</SyncStatus>"
                      "<Platform><FirmwareVersion>%s</FirmwareVersion><HardwareRevision>%s</HardwareRevision><FPGAVersion>%s</FPGAVersion>"
                      "<HardwareIdentification>%s</HardwareIdentification><CtrlLoaderVersion>%s</CtrlLoaderVersion><CtrlLoaderDate/>"
                      "<CtrlApplVersion>%s</CtrlApplVersion><CtrlApplDate/></Platform>"
                      "<DataRateDomain><CurrentState>0</CurrentState><Request>0</Request></DataRateDomain>"
                      "<TimeSource choice=\"Auto\"><Auto/><EtherCAT/><Ntp><IpAddress>127.0.0.1</IpAddress><ThresholdOutOfSync>10000.000000</ThresholdOutOfSync></Ntp>"
                      "<Ptp><DelayMechanism choice=\"Auto\"><Auto/><E2E/><P2P/></DelayMechanism><Transport choice=\"IEEE\"><IEEE/><UDPIPV4/><UDPIPV6/></Transport></Ptp>"
                      "</TimeSource></System>",
                  setting(sim, "name", ""), setting(sim, "type", ""), setting(sim, "label", ""),
                  setting(sim, "hardware", "1"), setting(sim, "housing", "IP20"), setting(sim, "uuid", ""),
                  setting(sim, "firmware", ""), setting(sim, "hardware", "1"), setting(sim, "firmware", ""),
                  setting(sim, "type", ""), setting(sim, "firmware", ""), setting(sim, "firmware", ""));
        break;
    case 1:
        sb_printf(&b, "<Communication><Network><%s><Config>%s</Config><IpAdr>%s</IpAdr><SubMask>%s</SubMask></%s><GateWay>%s</GateWay>"
                      "<TcpPort>%d</TcpPort><Routing><Supported>1</Supported><Enabled>0</Enabled></Routing></Network></Communication>",
                  setting(sim, "interface", "eth0"), strcmp(setting(sim, "method", ""), "dhcp") == 0 ? "1" : "2", d->ip,
                  setting(sim, "netmask", ""), setting(sim, "interface", "eth0"), setting(sim, "gateway", ""), d->port);
        break;
    case 5:
        sb_printf(&b, "<Amplifier>");
        n = sim_get_all(sim, "connector", lines, MAX_ADDR);
        for (i = 0; i < n && i < MAX_ADDR; i++) analog_in_connector_xml(&b, d, atoi(lines[i]));
        sb_printf(&b, "</Amplifier>");
        break;
    case 8:
        sb_printf(&b, "<AdditionalConnector>");
        n = sim_get_all(sim, "analogout", lines, MAX_ADDR);
        for (i = 0; i < n && i < MAX_ADDR; i++) {
            int a; char mode[32];
            if (sscanf(lines[i], "%d %31s", &a, mode) != 2) continue;
            sb_printf(&b, "<Connector address=\"%d\"><Mode choice=\"%s\"><Off/><AnalogOut><Identification><ConnectorId>AO%d</ConnectorId><CalDate/>"
                          "<CalPeriod>0</CalPeriod><CalInitials/><ConnectorName>Analog out %d</ConnectorName></Identification>"
                          "<Input address=\"1\"><ModuleReference/><SignalReference/></Input><Output><SignalReference>AnalogOut_Connector%d.Signal1</SignalReference></Output>"
                          "<Scaling><Scalingtype choice=\"LinTable\"><LinTable><Count>2</Count><Point address=\"1\"><X>0</X><Y>0</Y></Point>"
                          "<Point address=\"2\"><X>10</X><Y>10</Y></Point></LinTable></Scalingtype></Scaling></AnalogOut></Mode></Connector>",
                      a, mode, a, a, a);
        }
        n = sim_get_all(sim, "fiber", lines, MAX_ADDR);
        for (i = 0; i < n && i < MAX_ADDR; i++) {
            int a, channels, k;
            if (sscanf(lines[i], "%d %d", &a, &channels) != 2) continue;
            sb_printf(&b, "<Connector address=\"%d\"><Mode choice=\"Fiber\"><Off/><Fiber><DetectionThreshold>-30</DetectionThreshold>", a);
            for (k = 1; k <= channels; k++) {
                double reference = FIBER_FIRST_WAVELENGTH + FIBER_WAVELENGTH_STEP * (k - 1), rate = 100, amplitude, frequency;
                char ref[128], unit[32];
                snprintf(ref, sizeof ref, "Fiber_Connector%d.Channel%d.Signal1", a, k);
                find_signal(sim, ref, &rate, unit, &amplitude, &frequency);
                sb_printf(&b, "<FiberChannel address=\"%d\"><Active>0</Active><ChannelName>Fiber %d.%d</ChannelName><DetectionRange><WavelengthLow>%g</WavelengthLow>"
                              "<WavelengthHigh>%g</WavelengthHigh></DetectionRange><Sensor><Sensortype choice=\"FBGWavelength\"><FBGWavelength><Type>0</Type></FBGWavelength>"
                              "</Sensortype><RefWavelength>%g</RefWavelength><Scaling><Scalingtype choice=\"Internal\"><Off/><Internal/></Scalingtype></Scaling>"
                              "<PhysUnit>%d</PhysUnit><PhysUnitUsr/><Identification><SensorId/><SensorName/><ManuName/><SerialNumber/><TypeName/><CalDate/>"
                              "<CalPeriod>0</CalPeriod><CalInitials/><Location/></Identification></Sensor><ZeroOffset><Target>0</Target><Offset>0</Offset>"
                              "<Inhibit>0</Inhibit></ZeroOffset><SyncSignal address=\"1\"><SignalName>Fiber %d.%d</SignalName><OriginOfName>0</OriginOfName>"
                              "<OutputRate>%g</OutputRate><FilterType choice=\"Off\"><Off/><Lowpass><FiltCharact>1</FiltCharact><FiltFreq>10</FiltFreq></Lowpass></FilterType>"
                              "<Output><SignalReference>%s</SignalReference><Description/><DaqAvailable>1</DaqAvailable><RtAvailable>0</RtAvailable></Output></SyncSignal></FiberChannel>",
                          k, a, k, reference - FIBER_HALF_RANGE, reference + FIBER_HALF_RANGE, reference, unit_code("nm"), a, k, rate, ref);
            }
            sb_printf(&b, "</Fiber></Mode></Connector>");
        }
        if (n > 0) sb_printf(&b, "<Fiber><MinBandWidth>0.2</MinBandWidth><MinBandGap>0.1</MinBandGap></Fiber>");
        n = sim_get_all(sim, "digital", lines, MAX_ADDR);
        if (n > 0) {
            sb_printf(&b, "<DigitalIO><InputThreshold>0</InputThreshold>");
            for (i = 0; i < n && i < MAX_ADDR; i++) {
                int pin; char mode[32];
                if (sscanf(lines[i], "%d %31s", &pin, mode) != 2) continue;
                sb_printf(&b, "<Pin address=\"%d\"><Mode choice=\"%s\"><DigitalIn><Polarity>0</Polarity><Default>0</Default>"
                              "<Input address=\"1\"><ModuleReference/><SignalReference/></Input></DigitalIn><DigitalOut><Polarity>0</Polarity></DigitalOut></Mode>"
                              "<Signal address=\"1\"><SignalName>Pin %d</SignalName><OriginOfName>0</OriginOfName><Output><SignalReference>DigitalIO_Index%d.Signal1</SignalReference>"
                              "<Description/><DaqAvailable>1</DaqAvailable><RtAvailable>0</RtAvailable></Output></Signal></Pin>",
                          pin, mode, pin, pin);
            }
            sb_printf(&b, "</DigitalIO>");
        }
        sb_printf(&b, "</AdditionalConnector>");
        break;
    default:
        return NULL;
    }
    doc = parse_xml(b.s, b.len);
    free(b.s);
    return doc;
}

static void reset_views(qx_device *d, int keep_communication)
{
    static const int VIEWS[] = {1, 3, 5, 8};
    int i;
    for (i = 0; i < 4; i++) {
        if (keep_communication && VIEWS[i] == 1 && d->views[1]) continue;
        if (d->views[VIEWS[i]]) xmlFreeDoc(d->views[VIEWS[i]]);
        d->views[VIEWS[i]] = build_view(d, VIEWS[i]);
    }
}

static void load_devices(void)
{
    int i;
    if (qx_count >= 0) return;
    qx_count = 0;
    sim_load();
    for (i = 0; i < sim_device_count && qx_count < MAX_QX; i++) {
        const sim_device *sim = &sim_devices[i];
        const char *family = sim_get(sim, "family"), *uuid = sim_get(sim, "uuid"), *ip = sim_get(sim, "ip");
        qx_device *d;
        if (!family || strcmp(family, "QuantumX") != 0 || !uuid) continue;
        d = &qx_devices[qx_count++];
        memset(d, 0, sizeof *d);
        d->sim = sim;
        d->uuid = strtoull(uuid, NULL, 16);
        snprintf(d->ip, sizeof d->ip, "%s", ip ? ip : "");
        d->port = sim_service_port(sim, "seldavikProtocol");
        d->start = now_seconds();
        reset_views(d, 0);
    }
}

static qx_device *connected_device(uint64_t uuid)
{
    int i;
    for (i = 0; i < qx_count; i++)
        if (qx_devices[i].uuid == uuid && qx_devices[i].connected) return &qx_devices[i];
    return NULL;
}

/* ---------------------------------------------------------------- reading the views */

/* A copy of the view holding only the current choices (or all of them). */
static void keep_current_choices(xmlNodePtr n)
{
    xmlNodePtr c, next;
    for (; n; n = n->next) {
        if (n->type != XML_ELEMENT_NODE) continue;
        {
            xmlChar *choice = xmlGetProp(n, (const xmlChar *)"choice");
            if (choice) {
                for (c = first_element(n->children); c; c = next) {
                    next = next_element(c);
                    if (xmlStrcmp(c->name, choice) != 0) { xmlUnlinkNode(c); xmlFreeNode(c); }
                }
                xmlFree(choice);
            }
        }
        keep_current_choices(n->children);
    }
}

static xmlDocPtr view_copy(qx_device *d, int view, int current_choices_only)
{
    xmlDocPtr copy = xmlCopyDoc(d->views[view], 1);
    if (current_choices_only) keep_current_choices(xmlDocGetRootElement(copy));
    return copy;
}

static int copy_out(const char *text, size_t len, unsigned char *buf, size_t *out_len, size_t max)
{
    *out_len = len;
    if (len > max) return ERR_SRV_MTHDOUT_TOOMUCH;
    memcpy(buf, text, len);
    return QX_SUCCESS;
}

static int doc_out(xmlDocPtr doc, unsigned char *buf, size_t *out_len, size_t max)
{
    xmlChar *mem = NULL;
    int size = 0, result;
    xmlDocDumpMemoryEnc(doc, &mem, &size, "UTF-8");
    result = copy_out((const char *)mem, (size_t)size, buf, out_len, max);
    xmlFree(mem);
    return result;
}

static int valid_view(int view)
{
    return view == 1 || view == 3 || view == 5 || view == 8;
}

/* ---------------------------------------------------------------- writing the views */

/* The child of target the written element c stands for: same name and address (Connector with
 * address n also finds Connector<n>), or, without address, the one at the same place among its
 * namesakes. */
static xmlNodePtr matching_child(xmlNodePtr target, xmlNodePtr c, int index)
{
    xmlNodePtr t;
    xmlChar *address = xmlGetProp(c, (const xmlChar *)"address");
    int i = 0;
    for (t = first_element(target->children); t; t = next_element(t)) {
        if (address) {
            char numbered[128];
            xmlChar *ta;
            snprintf(numbered, sizeof numbered, "%s%s", (const char *)c->name, (const char *)address);
            if (strcmp((const char *)t->name, numbered) == 0) break;
            if (xmlStrcmp(t->name, c->name) != 0) continue;
            ta = xmlGetProp(t, (const xmlChar *)"address");
            if (ta && xmlStrcmp(ta, address) == 0) { xmlFree(ta); break; }
            if (ta) xmlFree(ta);
        } else if (xmlStrcmp(t->name, c->name) == 0 && i++ == index) {
            break;
        }
    }
    if (address) xmlFree(address);
    return t;
}

static void merge(xmlNodePtr target, xmlNodePtr src);

/* Sets the text of an element (special characters kept as text). */
static void set_text(xmlNodePtr n, const xmlChar *text)
{
    xmlChar *escaped = xmlEncodeSpecialChars(n->doc, text);
    xmlNodeSetContent(n, escaped);
    xmlFree(escaped);
}

static void merge_children(xmlNodePtr target, xmlNodePtr src)
{
    xmlNodePtr c, m;
    for (c = first_element(src->children); c; c = next_element(c)) {
        int index = 0;
        xmlNodePtr p;
        for (p = first_element(src->children); p != c; p = next_element(p))
            if (xmlStrcmp(p->name, c->name) == 0 && !xmlHasProp(p, (const xmlChar *)"address")) index++;
        m = matching_child(target, c, index);
        if (m) merge(m, c);
        else xmlAddChild(target, xmlDocCopyNode(c, target->doc, 1));
    }
}

static void merge(xmlNodePtr target, xmlNodePtr src)
{
    xmlAttrPtr a;
    for (a = src->properties; a; a = a->next) {
        xmlChar *value = xmlNodeGetContent((xmlNodePtr)a);
        if (xmlStrcmp(a->name, (const xmlChar *)"address") != 0 || xmlHasProp(target, a->name))
            xmlSetProp(target, a->name, value);
        xmlFree(value);
    }
    if (has_element_children(src)) {
        merge_children(target, src);
    } else if (!has_element_children(target)) {
        xmlChar *text = xmlNodeGetContent(src);
        set_text(target, text);
        xmlFree(text);
    }
}

static void set_child_text(xmlNodePtr parent, const char *name, const char *text)
{
    xmlNodePtr c = child_named(parent, name);
    if (c) set_text(c, (const xmlChar *)text);
    else xmlNewTextChild(parent, NULL, (const xmlChar *)name, (const xmlChar *)text);
}

/* What the module does with requested values: it takes them over as its current state. */
static void apply_requests(xmlNodePtr n)
{
    static const char *REQUESTS[][2] = {
        {"Baudrate", "ActiveBitrate"}, {"SamplePointRatio", "ActiveSamplePointRatio"}, {"SJW", "ActiveSJW"}, {NULL, NULL}
    };
    for (; n; n = n->next) {
        int i;
        if (n->type != XML_ELEMENT_NODE) continue;
        for (i = 0; REQUESTS[i][0]; i++) {
            xmlNodePtr req = child_named(n, REQUESTS[i][0]);
            if (req) {
                xmlChar *text = xmlNodeGetContent(req);
                set_child_text(n, REQUESTS[i][1], (const char *)text);
                xmlFree(text);
                xmlUnlinkNode(req);
                xmlFreeNode(req);
            }
        }
        if (strcmp((const char *)n->name, "DataRateDomain") == 0 && child_named(n, "Request")) {
            xmlChar *text = xmlNodeGetContent(child_named(n, "Request"));
            set_child_text(n, "CurrentState", (const char *)text);
            xmlFree(text);
        }
        if (strcmp((const char *)n->name, "DriftCompensation") == 0 && child_named(n, "Request") && child_named(n, "CurrentState")) {
            xmlChar *request = xmlGetProp(child_named(n, "Request"), (const xmlChar *)"choice");
            if (request) {
                xmlSetProp(child_named(n, "CurrentState"), (const xmlChar *)"choice",
                           xmlStrcmp(request, (const xmlChar *)"Default") == 0 ? (const xmlChar *)"AutoCal" : request);
                xmlFree(request);
            }
        }
        apply_requests(n->children);
    }
}

/* Checks the patched view against what the module accepts; adapts output rates. Returns the number of errors. */
static int check_view(qx_device *d, xmlDocPtr before, xmlNodePtr n, double *rates, int rate_count)
{
    int errors = 0;
    for (; n; n = n->next) {
        xmlChar *choice;
        if (n->type != XML_ELEMENT_NODE) continue;
        choice = xmlGetProp(n, (const xmlChar *)"choice");
        if (choice) {
            xmlNodePtr chosen = child_named(n, (const char *)choice);
            char path[1024], xpath[1200];
            node_path(n, path, sizeof path);
            snprintf(xpath, sizeof xpath, "%s/%s", path, (const char *)choice);
            if (!chosen || (!has_element_children(chosen) && !xpath_node(before, xpath))) {
                problem_add(d, "error", ERR_PAR_CHOICEINVALID, "Wrong value for selected parameter.", (const char *)choice, n);
                errors++;
            } else if (strcmp((const char *)n->name, "Sensortype") == 0 && sim_get(d->sim, "sensortypes")) {
                /* fiber channels take the FBG sensors, the other connectors the sensor types of the settings */
                char types[512], *tok, *save;
                int fiber = n->parent && n->parent->parent && strcmp((const char *)n->parent->parent->name, "FiberChannel") == 0;
                int found = fiber && strncmp((const char *)choice, "FBG", 3) == 0;
                snprintf(types, sizeof types, " %s ", sim_get(d->sim, "sensortypes"));
                for (tok = strtok_r(types, " ", &save); tok && !fiber; tok = strtok_r(NULL, " ", &save))
                    if (strcmp(tok, (const char *)choice) == 0) found = 1;
                if (!found) {
                    problem_add(d, "error", ERR_PAR_CHOICEINVALID, "Sensor type not supported by the connector.", (const char *)choice, n);
                    errors++;
                }
            }
            xmlFree(choice);
        }
        if (strcmp((const char *)n->name, "ExciteAmpl") == 0) {
            xmlChar *text = xmlNodeGetContent(n);
            double v = atof((const char *)text);
            if (v != 0.5 && v != 1 && v != 2.5 && v != 5) {
                problem_add(d, "error", ERR_PAR_OUTOFRANGE, "Excitation voltage outside of the valid range (0.5, 1, 2.5, 5 V).", (const char *)text, n);
                errors++;
            }
            xmlFree(text);
        }
        if (strcmp((const char *)n->name, "PhysUnit") == 0 || strcmp((const char *)n->name, "UnitId") == 0) {
            xmlChar *text = xmlNodeGetContent(n);
            int code = atoi((const char *)text);
            if (code != PHYSUNIT_USERDEFINED && !*unit_name(code)) {
                problem_add(d, "error", ERR_PAR_OUTOFRANGE, "Unknown physical unit.", (const char *)text, n);
                errors++;
            }
            xmlFree(text);
        }
        if (strcmp((const char *)n->name, "Request") == 0 && n->parent && strcmp((const char *)n->parent->name, "DataRateDomain") == 0) {
            xmlChar *text = xmlNodeGetContent(n);
            double unused[64];
            int domain = atoi((const char *)text);
            if ((domain != 0 && domain != 2 && domain != 3) || domain_rates(d->sim, domain, unused, 64) == 0) {
                problem_add(d, "error", ERR_PAR_OUTOFRANGE, "Data-rate domain not supported by the module.", (const char *)text, n);
                errors++;
            }
            xmlFree(text);
        }
        if (strcmp((const char *)n->name, "OutputRate") == 0 && rate_count > 0) {
            xmlChar *text = xmlNodeGetContent(n);
            double v = atof((const char *)text), best = rates[0];
            int i;
            for (i = 1; i < rate_count; i++)
                if (fabs(rates[i] - v) < fabs(best - v)) best = rates[i];
            if (fabs(best - v) > 1e-9 * (fabs(v) + 1)) {
                char adapted[64];
                snprintf(adapted, sizeof adapted, "%g", best);
                problem_add(d, "warning", WARN_CHANGED_OUTPUTRATE, "Auto-conversion to QuantumX output rate.", (const char *)text, n->parent);
                set_text(n, (const xmlChar *)adapted);
            }
            xmlFree(text);
        }
        errors += check_view(d, before, n->children, rates, rate_count);
    }
    return errors;
}

static int current_domain(qx_device *d)
{
    char value[32];
    xpath_string(d->views[3], value, sizeof value, "/System/DataRateDomain/CurrentState");
    return atoi(value);
}

/* The connectors a write touched are busy parametrising for a moment. */
static void mark_param_busy(qx_device *d, const char *xpath, xmlNodePtr written)
{
    const char *p = strstr(xpath, "Connector");
    int address = p ? atoi(p + strlen("Connector")) : 0;
    double until = now_seconds() + BUSY_AFTER_WRITE;
    if (address <= 0 && written && strncmp((const char *)written->name, "Connector", 9) == 0)
        address = atoi((const char *)written->name + 9);
    if (address > 0 && address < MAX_ADDR) d->param_busy_until[address] = until;
    d->busy_until = until;
}

/* The module takes over the network settings of view 1 as its address. */
static void apply_network(qx_device *d)
{
    char value[64];
    xpath_string(d->views[1], value, sizeof value, "/Communication/Network/*[IpAdr]/IpAdr");
    if (*value) snprintf(d->ip, sizeof d->ip, "%s", value);
    xpath_string(d->views[1], value, sizeof value, "/Communication/Network/TcpPort");
    if (atoi(value) > 0) d->port = atoi(value);
}

/* Patches the view (xpath NULL: the whole view) with the written XML. */
static int write_view(qx_device *d, int view, const char *xpath, const unsigned char *data, size_t len)
{
    xmlDocPtr patched, fragment;
    xmlNodePtr target, c;
    sbuf b = {0};
    double rates[64];
    char domain_text[16];
    int errors;
    const unsigned char *declaration_end = len > 5 && memcmp(data, "<?xml", 5) == 0 ? memchr(data, '>', len) : NULL;
    problems_clear(d);
    if (!valid_view(view)) return ERR_PAR_VIEWINVALID;
    if (declaration_end) { /* a view written back as read: its XML declaration may not stand inside <Written> */
        len -= (size_t)(declaration_end + 1 - data);
        data = declaration_end + 1;
    }
    sb_printf(&b, "<Written>%.*s</Written>", (int)len, (const char *)data);
    fragment = parse_xml(b.s, b.len);
    free(b.s);
    if (!fragment) {
        problem_add(d, "error", ERR_PAR_PARSING, "Parsing the XML parameters.", "", NULL);
        return ERR_PAR_PARSING;
    }
    patched = xmlCopyDoc(d->views[view], 1);
    target = xpath ? xpath_node(patched, xpath) : xmlDocGetRootElement(patched);
    if (!target) {
        problem_add(d, "error", ERR_PAR_XPATHINVALID, "Error in an XPath.", xpath, NULL);
        xmlFreeDoc(patched);
        xmlFreeDoc(fragment);
        return ERR_PAR_XPATHINVALID;
    }
    for (c = first_element(xmlDocGetRootElement(fragment)->children); c; c = next_element(c)) {
        if (xmlStrcmp(c->name, target->name) == 0) merge(target, c);
        else {
            xmlNodePtr holder = xmlNewNode(NULL, target->name);
            xmlAddChild(holder, xmlCopyNode(c, 1));
            merge_children(target, holder);
            xmlFreeNode(holder);
        }
    }
    apply_requests(xmlDocGetRootElement(patched));
    xpath_string(view == 3 ? patched : d->views[3], domain_text, sizeof domain_text, "/System/DataRateDomain/CurrentState");
    errors = check_view(d, d->views[view], xmlDocGetRootElement(patched), rates, domain_rates(d->sim, atoi(domain_text), rates, 64));
    mark_param_busy(d, xpath ? xpath : "", first_element(xmlDocGetRootElement(fragment)->children));
    xmlFreeDoc(fragment);
    if (errors > 0) {
        xmlFreeDoc(patched);
        return ERR_PAR_XMLINVALID;
    }
    xmlFreeDoc(d->views[view]);
    d->views[view] = patched;
    if (view == 1) apply_network(d);
    if (view == 3) {
        /* a new data-rate domain adapts the output rates of the connectors */
        int count = domain_rates(d->sim, current_domain(d), rates, 64);
        check_view(d, d->views[5], xmlDocGetRootElement(d->views[5]), rates, count);
    }
    /* only warnings are left: the write was taken with adapted values */
    return d->last_problems[0] ? WARN_CHANGED_OUTPUTRATE : QX_SUCCESS;
}

/* ---------------------------------------------------------------- signals and values */

typedef struct { char reference[128]; int connector; int fiber_channel; int pin; int signal; double rate; } signal_entry;

static void add_signal(signal_entry *e, const char *reference, int connector, int fiber_channel, int pin, int signal, double rate)
{
    snprintf(e->reference, sizeof e->reference, "%s", reference);
    e->connector = connector;
    e->fiber_channel = fiber_channel;
    e->pin = pin;
    e->signal = signal;
    e->rate = rate;
}

/* The signals of the active connectors, in the order of the signal list. */
static int active_signals(qx_device *d, signal_entry *out, int max)
{
    int n = 0, i;
    xmlXPathObjectPtr res = xpath_nodes(d->views[5], "/Amplifier/*[Mode/@choice='AnalogInChannel']/Mode/AnalogInChannel/SyncSignal");
    for (i = 0; res && i < res->nodesetval->nodeNr && n < max; i++) {
        xmlNodePtr s = res->nodesetval->nodeTab[i];
        xmlNodePtr connector = s->parent->parent->parent;
        xmlChar *address = xmlGetProp(s, (const xmlChar *)"address");
        xmlNodePtr output = child_named(s, "Output"), rate = child_named(s, "OutputRate");
        xmlChar *ref = output && child_named(output, "SignalReference") ? xmlNodeGetContent(child_named(output, "SignalReference")) : NULL;
        xmlChar *rate_text = rate ? xmlNodeGetContent(rate) : NULL;
        add_signal(&out[n++], ref ? (const char *)ref : "", atoi((const char *)connector->name + 9), 0, 0,
                   address ? atoi((const char *)address) : 1, rate_text ? atof((const char *)rate_text) : 0);
        if (address) xmlFree(address);
        if (ref) xmlFree(ref);
        if (rate_text) xmlFree(rate_text);
    }
    if (res) xmlXPathFreeObject(res);
    res = xpath_nodes(d->views[8], "/AdditionalConnector/Connector[Mode/@choice='Fiber']/Mode/Fiber/FiberChannel[Active='1' or Active='True' or Active='true']");
    for (i = 0; res && i < res->nodesetval->nodeNr && n < max; i++) {
        xmlNodePtr channel = res->nodesetval->nodeTab[i];
        xmlChar *connector = xmlGetProp(channel->parent->parent->parent, (const xmlChar *)"address");
        xmlChar *address = xmlGetProp(channel, (const xmlChar *)"address");
        char path[256], ref[128], rate[32];
        snprintf(path, sizeof path, "/AdditionalConnector/Connector[@address='%s']/Mode/Fiber/FiberChannel[@address='%s']/SyncSignal",
                 connector ? (const char *)connector : "0", address ? (const char *)address : "0");
        xpath_string(d->views[8], ref, sizeof ref, "%s/Output/SignalReference", path);
        xpath_string(d->views[8], rate, sizeof rate, "%s/OutputRate", path);
        add_signal(&out[n++], ref, connector ? atoi((const char *)connector) : 0, address ? atoi((const char *)address) : 0, 0, 1, atof(rate));
        if (connector) xmlFree(connector);
        if (address) xmlFree(address);
    }
    if (res) xmlXPathFreeObject(res);
    res = xpath_nodes(d->views[8], "/AdditionalConnector/DigitalIO/Pin");
    for (i = 0; res && i < res->nodesetval->nodeNr && n < max; i++) {
        xmlNodePtr pin = res->nodesetval->nodeTab[i];
        xmlChar *address = xmlGetProp(pin, (const xmlChar *)"address");
        char ref[128];
        xpath_string(d->views[8], ref, sizeof ref, "/AdditionalConnector/DigitalIO/Pin[@address='%s']/Signal/Output/SignalReference", address ? (const char *)address : "0");
        add_signal(&out[n++], ref, 0, 0, address ? atoi((const char *)address) : 0, 1, 2400);
        if (address) xmlFree(address);
    }
    if (res) xmlXPathFreeObject(res);
    return n;
}

/* The generated value of a signal line at the time of the call (0 without a line). */
static double generated(qx_device *d, const char *reference)
{
    double rate, amplitude, frequency;
    char unit[32];
    if (!find_signal(d->sim, reference, &rate, unit, &amplitude, &frequency)) return 0;
    return amplitude * sin(2.0 * M_PI * frequency * (now_seconds() - d->start));
}

/* The electrical value of a connector's signal: the generated value through the scaling the connector
 * started with, plus the shunt step while the shunt is on. Overflow without a connected sensor. */
static double electrical_value(qx_device *d, int connector, const char *reference)
{
    char mode[32], sensor[32];
    int connected = 0, can;
    double span, rate, amplitude = 1, frequency, elec;
    char unit[32];
    if (!find_connector(d->sim, connector, mode, sensor, &connected, &can) || !connected) return OVERFLOW_VALUE;
    find_signal(d->sim, reference, &rate, unit, &amplitude, &frequency);
    span = amplitude > 0 ? 2 * amplitude : 1;
    elec = generated(d, reference) * max_electrical(sensor) / span;
    if (connector < MAX_ADDR && d->shunt[connector]) elec += max_electrical(sensor) / 2;
    return elec;
}

/* The physical value: the electrical value through the connector's current scaling, minus its zero offset. */
static double physical_value(qx_device *d, int connector, const char *reference)
{
    char channel[64], scaling[32];
    double elec = electrical_value(d, connector, reference), phys = elec;
    if (elec >= OVERFLOW_VALUE) return elec;
    snprintf(channel, sizeof channel, "/Amplifier/Connector%d/Mode/AnalogInChannel", connector);
    xpath_string(d->views[5], scaling, sizeof scaling, "%s/Sensor/Scaling/Scalingtype/@choice", channel);
    if (strcmp(scaling, "ZeroSpan") == 0) {
        double zero = xpath_number(d->views[5], 0, "%s/Sensor/Scaling/Scalingtype/ZeroSpan/ElecZero", channel);
        double espan = xpath_number(d->views[5], 1, "%s/Sensor/Scaling/Scalingtype/ZeroSpan/ElecSpan", channel);
        double pspan = xpath_number(d->views[5], 1, "%s/Sensor/Scaling/Scalingtype/ZeroSpan/PhysSpan", channel);
        phys = espan != 0 ? (elec - zero) * pspan / espan : 0;
    } else if (strcmp(scaling, "LinTable") == 0) {
        int count = (int)xpath_number(d->views[5], 0, "%s/Sensor/Scaling/Scalingtype/LinTable/Count", channel), i;
        for (i = 1; i < count; i++) {
            double x1 = xpath_number(d->views[5], 0, "%s/Sensor/Scaling/Scalingtype/LinTable/Point[@address='%d']/X", channel, i);
            double y1 = xpath_number(d->views[5], 0, "%s/Sensor/Scaling/Scalingtype/LinTable/Point[@address='%d']/Y", channel, i);
            double x2 = xpath_number(d->views[5], 0, "%s/Sensor/Scaling/Scalingtype/LinTable/Point[@address='%d']/X", channel, i + 1);
            double y2 = xpath_number(d->views[5], 0, "%s/Sensor/Scaling/Scalingtype/LinTable/Point[@address='%d']/Y", channel, i + 1);
            if ((elec <= x2 || i == count - 1) && x2 != x1) { phys = y1 + (elec - x1) * (y2 - y1) / (x2 - x1); break; }
        }
    }
    return phys - xpath_number(d->views[5], 0, "%s/ZeroOffset/Offset", channel);
}

static double fiber_number(qx_device *d, int connector, int channel, const char *element)
{
    return xpath_number(d->views[8], 0, "/AdditionalConnector/Connector[@address='%d']/Mode/Fiber/FiberChannel[@address='%d']/%s",
                        connector, channel, element);
}

/* The wavelength of a fiber channel's peak: its reference wavelength moved by the signal line; a peak
 * outside the channel's detection range is not found (overflow). */
static double fiber_wavelength(qx_device *d, int connector, int channel)
{
    char ref[128];
    double wavelength;
    snprintf(ref, sizeof ref, "Fiber_Connector%d.Channel%d.Signal1", connector, channel);
    wavelength = fiber_number(d, connector, channel, "Sensor/RefWavelength") + generated(d, ref);
    if (wavelength < fiber_number(d, connector, channel, "DetectionRange/WavelengthLow") ||
        wavelength > fiber_number(d, connector, channel, "DetectionRange/WavelengthHigh"))
        return OVERFLOW_VALUE;
    return wavelength;
}

static double signal_value(qx_device *d, const signal_entry *s)
{
    char mode[32];
    if (s->fiber_channel > 0) {
        /* the wavelength sensors measure relative to their reference wavelength (Type 0) or absolute (1) */
        double wavelength = fiber_wavelength(d, s->connector, s->fiber_channel);
        if (wavelength >= OVERFLOW_VALUE) return wavelength;
        if (fiber_number(d, s->connector, s->fiber_channel, "Sensor/Sensortype/FBGWavelength/Type") == 0)
            wavelength -= fiber_number(d, s->connector, s->fiber_channel, "Sensor/RefWavelength");
        return wavelength - fiber_number(d, s->connector, s->fiber_channel, "ZeroOffset/Offset");
    }
    if (s->pin > 0) {
        xpath_string(d->views[8], mode, sizeof mode, "/AdditionalConnector/DigitalIO/Pin[@address='%d']/Mode/@choice", s->pin);
        if (strcmp(mode, "DigitalOut") == 0) return s->pin < MAX_ADDR ? d->digital_out[s->pin] : 0;
        return generated(d, s->reference) > 0 ? 1 : 0;
    }
    return physical_value(d, s->connector, s->reference);
}

/* ---------------------------------------------------------------- status */

static int connector_bits(qx_device *d, int address)
{
    char mode[32], sensor[32];
    int connected = 0, can, bits = 0;
    double now = now_seconds();
    if (!find_connector(d->sim, address, mode, sensor, &connected, &can) || !connected) bits |= BIT_NOT_CONNECTED | BIT_OVERFLOW;
    if (address < MAX_ADDR && now < d->param_busy_until[address]) bits |= BIT_PARAM_BUSY;
    if (address < MAX_ADDR && d->shunt[address]) bits |= BIT_SHUNT;
    return bits;
}

/* TEDS state of a connector as the TedsValidation value: 0 none, 1 valid, 5 busy, 9 not used. */
static int teds_state(qx_device *d, int address)
{
    char use[16];
    teds_slot *t = &d->teds[address];
    if (t->len > 0 && t->damaged) return 2;
    if (t->len == 0 || !t->active) return 0;
    if (now_seconds() < d->param_busy_until[address]) return 5;
    xpath_string(d->views[5], use, sizeof use, "/Amplifier/Connector%d/Mode/AnalogInChannel/Sensor/TedsOptions/UseTeds", address);
    return strcmp(use, "0") == 0 ? 9 : 1;
}

static void module_status_xml(qx_device *d, sbuf *b)
{
    xmlXPathObjectPtr res = xpath_nodes(d->views[5], "/Amplifier/*[Mode/@choice='AnalogInChannel']");
    int i;
    sb_printf(b, "<?xml version=\"1.0\" encoding=\"UTF-8\"?><ModuleStatus><Status><StatusId>%d</StatusId><Value>%d</Value><Connector>0</Connector><Channel>0</Channel></Status>",
              STATUS_MODULE_BUSY, now_seconds() < d->busy_until ? 1 : 0);
    for (i = 0; res && i < res->nodesetval->nodeNr; i++) {
        int address = atoi((const char *)res->nodesetval->nodeTab[i]->name + 9);
        if (address <= 0 || address >= MAX_ADDR) continue;
        sb_printf(b, "<Status><StatusId>%d</StatusId><Value>%d</Value><Connector>%d</Connector><Channel>1</Channel></Status>",
                  STATUS_BITS_CONNECTOR, connector_bits(d, address), address);
        sb_printf(b, "<Status><StatusId>%d</StatusId><Value>%d</Value><Connector>%d</Connector><Channel>1</Channel></Status>",
                  STATUS_TEDS, teds_state(d, address), address);
    }
    if (res) xmlXPathFreeObject(res);
    /* fiber channels: bit 4 tells that the channel's peak is found */
    res = xpath_nodes(d->views[8], "/AdditionalConnector/Connector[Mode/@choice='Fiber']/Mode/Fiber/FiberChannel");
    for (i = 0; res && i < res->nodesetval->nodeNr; i++) {
        xmlNodePtr channel = res->nodesetval->nodeTab[i];
        xmlChar *connector = xmlGetProp(channel->parent->parent->parent, (const xmlChar *)"address");
        xmlChar *address = xmlGetProp(channel, (const xmlChar *)"address");
        int a = connector ? atoi((const char *)connector) : 0, k = address ? atoi((const char *)address) : 0;
        sb_printf(b, "<Status><StatusId>%d</StatusId><Value>%d</Value><Connector>%d</Connector><Channel>%d</Channel></Status>",
                  STATUS_BITS_CONNECTOR, fiber_wavelength(d, a, k) < OVERFLOW_VALUE ? BIT_FIBER_CONNECTED : 0, a, k);
        if (connector) xmlFree(connector);
        if (address) xmlFree(address);
    }
    if (res) xmlXPathFreeObject(res);
    sb_printf(b, "</ModuleStatus>");
}

static int ntp_in_sync(qx_device *d, char *server, size_t size)
{
    char choice[32];
    xpath_string(d->views[3], choice, sizeof choice, "/System/TimeSource/@choice");
    xpath_string(d->views[3], server, size, "/System/TimeSource/Ntp/IpAddress");
    return strcmp(choice, "Ntp") != 0 || strcmp(server, "127.0.0.1") == 0 || strcmp(server, "localhost") == 0;
}

static void error_status_xml(qx_device *d, sbuf *b)
{
    xmlXPathObjectPtr res = xpath_nodes(d->views[5], "/Amplifier/*[Mode/@choice='AnalogInChannel']");
    char server[128];
    int i;
    sb_printf(b, "<?xml version=\"1.0\" encoding=\"UTF-8\"?><ErrorStatus>");
    for (i = 0; res && i < res->nodesetval->nodeNr; i++) {
        int address = atoi((const char *)res->nodesetval->nodeTab[i]->name + 9);
        if (connector_bits(d, address) & BIT_NOT_CONNECTED)
            sb_printf(b, "<Error><ErrCode>%d</ErrCode><Connector>%d</Connector><Channel>1</Channel><Text>%s</Text></Error>",
                      ERR_SENSOR_NOT_CONNECTED, address, error_text_of(ERR_SENSOR_NOT_CONNECTED));
    }
    if (res) xmlXPathFreeObject(res);
    if (!ntp_in_sync(d, server, sizeof server))
        sb_printf(b, "<Error><ErrCode>%d</ErrCode><Text>%s (NTP server %s not reached)</Text></Error>", ERR_SYNC_NOT_IN_SYNC, error_text_of(ERR_SYNC_NOT_IN_SYNC), server);
    sb_printf(b, "</ErrorStatus>");
}

/* ---------------------------------------------------------------- exports: library and connection */

int SELDAVIK_Init(void)
{
    pthread_mutex_lock(&qx_lock);
    xmlInitParser();
    load_devices();
    pthread_mutex_unlock(&qx_lock);
    return 1;
}

void SELDAVIK_Unload(void)
{
    int i;
    pthread_mutex_lock(&qx_lock);
    for (i = 0; i < qx_count; i++) qx_devices[i].connected = 0;
    pthread_mutex_unlock(&qx_lock);
}

int SELDAVIK_XCOM_ConnectToTcpIpDev(const char *ip, uint16_t port, uint64_t *uuid)
{
    int i, result = ERR_TCP_CONNECT;
    pthread_mutex_lock(&qx_lock);
    load_devices();
    *uuid = 0;
    for (i = 0; i < qx_count; i++) {
        qx_device *d = &qx_devices[i];
        /* a module that is rebooting does not answer */
        if (ip && strcmp(d->ip, ip) == 0 && d->port == port && now_seconds() >= d->reboot_until) {
            d->connected = 1;
            *uuid = d->uuid;
            result = QX_SUCCESS;
            break;
        }
    }
    pthread_mutex_unlock(&qx_lock);
    return result;
}

void SELDAVIK_XCOM_Disconnect(uint64_t uuid)
{
    qx_device *d;
    pthread_mutex_lock(&qx_lock);
    if ((d = connected_device(uuid)) != NULL) d->connected = 0;
    pthread_mutex_unlock(&qx_lock);
}

/* ---------------------------------------------------------------- exports: views */

/* The view (xpath NULL) or the element an XPath selects, with only the current choices if asked. */
static int read_view(uint64_t uuid, uint32_t view, uint32_t current_choices_only, const char *xpath, unsigned char *data, size_t *len, size_t max)
{
    qx_device *d;
    int result;
    pthread_mutex_lock(&qx_lock);
    *len = 0;
    if ((d = connected_device(uuid)) == NULL) result = ERR_CON_UUIDUNKNOWN;
    else if (!valid_view((int)view)) result = ERR_PAR_VIEWINVALID;
    else {
        xmlDocPtr copy = view_copy(d, (int)view, (int)current_choices_only);
        xmlNodePtr node = xpath ? xpath_node(copy, xpath) : NULL;
        if (!xpath) result = doc_out(copy, data, len, max);
        else if (!node) result = ERR_PAR_XPATHINVALID;
        else {
            xmlBufferPtr buf = xmlBufferCreate();
            xmlNodeDump(buf, copy, node, 0, 0);
            result = copy_out((const char *)xmlBufferContent(buf), (size_t)xmlBufferLength(buf), data, len, max);
            xmlBufferFree(buf);
        }
        xmlFreeDoc(copy);
    }
    pthread_mutex_unlock(&qx_lock);
    return result;
}

int SELDAVIK_XPAR_ReadXML(uint64_t uuid, uint32_t view, uint32_t current_choices_only, unsigned char *data, size_t *len, size_t max)
{
    return read_view(uuid, view, current_choices_only, NULL, data, len, max);
}

/* The schema of a view, derived from its elements; the data-rate domain request lists the domains the module
 * has (value: the request number, text: the domain name). */
static void schema_of(qx_device *d, xmlNodePtr n, sbuf *b)
{
    static const char *DOMAINS[] = {"classic", NULL, "decimal", "binary"};
    xmlNodePtr c;
    double rates[64];
    int i;
    if (strcmp((const char *)n->name, "Request") == 0 && n->parent && strcmp((const char *)n->parent->name, "DataRateDomain") == 0) {
        sb_printf(b, "<xs:element name=\"Request\"><xs:simpleType><xs:restriction base=\"xs:string\">");
        for (i = 0; i < 4; i++)
            if (DOMAINS[i] && domain_rates(d->sim, i, rates, 64) > 0) sb_printf(b, "<xs:enumeration value=\"%d\">%s</xs:enumeration>", i, DOMAINS[i]);
        sb_printf(b, "</xs:restriction></xs:simpleType></xs:element>");
        return;
    }
    if (!has_element_children(n) && !n->properties) {
        sb_printf(b, "<xs:element name=\"%s\" type=\"xs:string\"/>", (const char *)n->name);
        return;
    }
    sb_printf(b, "<xs:element name=\"%s\"><xs:complexType><xs:sequence>", (const char *)n->name);
    for (c = first_element(n->children); c; c = next_element(c)) {
        xmlNodePtr p;
        int repeated = 0;
        for (p = first_element(n->children); p != c; p = next_element(p))
            if (xmlStrcmp(p->name, c->name) == 0) repeated = 1;
        if (!repeated) schema_of(d, c, b);
    }
    sb_printf(b, "</xs:sequence>");
    if (n->properties) sb_printf(b, "<xs:attribute name=\"%s\" type=\"xs:string\"/>", (const char *)n->properties->name);
    sb_printf(b, "</xs:complexType></xs:element>");
}

int SELDAVIK_XPAR_ReadXSD(uint64_t uuid, uint32_t view, unsigned char *data, size_t *len, size_t max)
{
    qx_device *d;
    int result;
    pthread_mutex_lock(&qx_lock);
    *len = 0;
    if ((d = connected_device(uuid)) == NULL) result = ERR_CON_UUIDUNKNOWN;
    else if (!valid_view((int)view)) result = ERR_PAR_VIEWINVALID;
    else {
        sbuf b = {0};
        sb_printf(&b, "<?xml version=\"1.0\" encoding=\"UTF-8\"?><xs:schema xmlns:xs=\"http://www.w3.org/2001/XMLSchema\">");
        schema_of(d, xmlDocGetRootElement(d->views[view]), &b);
        sb_printf(&b, "</xs:schema>");
        result = copy_out(b.s, b.len, data, len, max);
        free(b.s);
    }
    pthread_mutex_unlock(&qx_lock);
    return result;
}

int SELDAVIK_XPAR_ReadXMLSect(uint64_t uuid, uint32_t view, uint32_t current_choices_only, const char *xpath, unsigned char *data, size_t *len, size_t max)
{
    return xpath ? read_view(uuid, view, current_choices_only, xpath, data, len, max) : ERR_PAR_XPATHINVALID;
}

int SELDAVIK_XPAR_WriteXML(uint64_t uuid, uint32_t view, const unsigned char *data, size_t len)
{
    qx_device *d;
    int result;
    pthread_mutex_lock(&qx_lock);
    result = (d = connected_device(uuid)) == NULL ? ERR_CON_UUIDUNKNOWN : write_view(d, (int)view, NULL, data, len);
    pthread_mutex_unlock(&qx_lock);
    return result;
}

int SELDAVIK_XPAR_WriteXMLSect(uint64_t uuid, uint32_t view, const char *xpath, const unsigned char *data, size_t len)
{
    qx_device *d;
    int result;
    pthread_mutex_lock(&qx_lock);
    result = (d = connected_device(uuid)) == NULL ? ERR_CON_UUIDUNKNOWN : write_view(d, (int)view, xpath, data, len);
    pthread_mutex_unlock(&qx_lock);
    return result;
}

int SELDAVIK_XPAR_GetLastErrMsgByUuid(uint64_t uuid, const char **data, size_t *len)
{
    static char reply[sizeof ((qx_device *)0)->last_problems + 32];
    qx_device *d;
    pthread_mutex_lock(&qx_lock);
    *data = reply;
    *len = (d = connected_device(uuid)) != NULL ? problems_reply(d, reply, sizeof reply) : 0;
    pthread_mutex_unlock(&qx_lock);
    return d ? QX_SUCCESS : ERR_CON_UUIDUNKNOWN;
}

int SELDAVIK_XPAR_GetLastErrMsg(const char **data, size_t *len)
{
    int i;
    for (i = 0; i < qx_count; i++)
        if (qx_devices[i].connected && qx_devices[i].last_problems[0])
            return SELDAVIK_XPAR_GetLastErrMsgByUuid(qx_devices[i].uuid, data, len);
    *data = NULL;
    *len = 0;
    return QX_SUCCESS;
}

int SELDAVIK_XPAR_ActivateAllDefaultSettings(uint64_t uuid)
{
    qx_device *d;
    int result = ERR_CON_UUIDUNKNOWN;
    pthread_mutex_lock(&qx_lock);
    if ((d = connected_device(uuid)) != NULL) {
        problems_clear(d);
        reset_views(d, 1);
        memset(d->shunt, 0, sizeof d->shunt);
        memset(d->digital_out, 0, sizeof d->digital_out);
        memset(d->analog_out, 0, sizeof d->analog_out);
        d->busy_until = now_seconds() + BUSY_AFTER_WRITE;
        result = QX_SUCCESS;
    }
    pthread_mutex_unlock(&qx_lock);
    return result;
}

/* ---------------------------------------------------------------- exports: measurement */

/* Builds a text of a connected device and hands it out (status strings, signal list). */
static int text_export(uint64_t uuid, void (*build)(qx_device *, sbuf *), unsigned char *data, size_t *len, size_t max)
{
    qx_device *d;
    int result = ERR_CON_UUIDUNKNOWN;
    pthread_mutex_lock(&qx_lock);
    *len = 0;
    if ((d = connected_device(uuid)) != NULL) {
        sbuf b = {0};
        build(d, &b);
        result = copy_out(b.s, b.len, data, len, max);
        free(b.s);
    }
    pthread_mutex_unlock(&qx_lock);
    return result;
}

static void signal_list_xml(qx_device *d, sbuf *b)
{
    signal_entry signals[128];
    int n = active_signals(d, signals, 128), i;
    sb_printf(b, "<?xml version=\"1.0\" encoding=\"UTF-8\"?><SignalList><SrvParams>");
    for (i = 0; i < n; i++)
        sb_printf(b, "<Signal address=\"%d\"><SignalReference>%s</SignalReference><OutputRate>%g</OutputRate></Signal>",
                  i + 1, signals[i].reference, signals[i].rate);
    sb_printf(b, "</SrvParams></SignalList>");
}

int SELDAVIK_XDAQ_GetSignalListString(uint64_t uuid, unsigned char *data, size_t *len, size_t max)
{
    return text_export(uuid, signal_list_xml, data, len, max);
}

int SELDAVIK_XDAQ_GetAllMeasVals(uint64_t uuid, int32_t enabled_only, size_t *count, double *values, size_t max)
{
    qx_device *d;
    int result = ERR_CON_UUIDUNKNOWN;
    (void)enabled_only;
    pthread_mutex_lock(&qx_lock);
    *count = 0;
    if ((d = connected_device(uuid)) != NULL) {
        signal_entry signals[128];
        int n = active_signals(d, signals, 128), i;
        for (i = 0; i < n && (size_t)i < max; i++) values[i] = signal_value(d, &signals[i]);
        *count = (size_t)i;
        result = QX_SUCCESS;
    }
    pthread_mutex_unlock(&qx_lock);
    return result;
}

int SELDAVIK_XDAQ_GetAnalogMeasVal(uint64_t uuid, uint32_t connector, uint32_t signal, uint32_t scale_type, double *value)
{
    qx_device *d;
    int result = ERR_CON_UUIDUNKNOWN;
    pthread_mutex_lock(&qx_lock);
    if ((d = connected_device(uuid)) != NULL) {
        char ref[128];
        xpath_string(d->views[5], ref, sizeof ref, "/Amplifier/Connector%d[Mode/@choice='AnalogInChannel']/Mode/AnalogInChannel/SyncSignal[@address='%d']/Output/SignalReference",
                     (int)connector, (int)signal);
        if (!*ref) result = ERR_PAR_INVALIDADDR;
        else {
            *value = scale_type == 1 ? electrical_value(d, (int)connector, ref) : physical_value(d, (int)connector, ref);
            result = QX_SUCCESS;
        }
    }
    pthread_mutex_unlock(&qx_lock);
    return result;
}

/* ---------------------------------------------------------------- exports: status */

int SELDAVIK_XSTAT_GetModuleStatusString(uint64_t uuid, unsigned char *data, size_t *len, size_t max)
{
    return text_export(uuid, module_status_xml, data, len, max);
}

int SELDAVIK_XSTAT_GetErrorStatusString(uint64_t uuid, unsigned char *data, size_t *len, size_t max)
{
    return text_export(uuid, error_status_xml, data, len, max);
}

/* ---------------------------------------------------------------- exports: controls */

/* A connector of the module, at an address the per-connector state (TEDS, LED) has room for. */
static int existing_connector(qx_device *d, int address)
{
    char path[128];
    if (address <= 0 || address >= MAX_ADDR) return 0;
    snprintf(path, sizeof path, "/Amplifier/Connector%d", address);
    if (xpath_node(d->views[5], path)) return 1;
    snprintf(path, sizeof path, "/AdditionalConnector/Connector[@address='%d']", address);
    return xpath_node(d->views[8], path) != NULL;
}

int SELDAVIK_XCTRL_Execute(uint64_t uuid, const char *control, uint64_t timestamp, size_t argc, const char **argv)
{
    qx_device *d;
    int result = ERR_CON_UUIDUNKNOWN;
    (void)timestamp;
    pthread_mutex_lock(&qx_lock);
    if ((d = connected_device(uuid)) != NULL) {
        int address = argc > 0 && argv[0] ? atoi(argv[0]) : 0;
        const char *arg = argc > 1 && argv[1] ? argv[1] : "";
        char mode[32];
        snprintf(d->last_error, sizeof d->last_error, "%s", "");
        if (!control) result = ERR_SRV_PARAMERROR;
        else if (strcmp(control, "SETDIGITALIO") == 0) {
            xpath_string(d->views[8], mode, sizeof mode, "/AdditionalConnector/DigitalIO/Pin[@address='%d']/Mode/@choice", address);
            if (argc < 2 || address <= 0 || address >= MAX_ADDR || strcmp(mode, "DigitalOut") != 0) result = ERR_PAR_INVALIDADDR;
            else {
                d->digital_out[address] = strcmp(arg, "1") == 0 || strcasecmp(arg, "High") == 0 || strcasecmp(arg, "true") == 0;
                result = QX_SUCCESS;
            }
        } else if (strcmp(control, "SHUNTCALIBRATION") == 0) {
            xpath_string(d->views[5], mode, sizeof mode, "/Amplifier/Connector%d/Mode/@choice", address);
            if (argc < 2 || address <= 0 || address >= MAX_ADDR || strcmp(mode, "AnalogInChannel") != 0) result = ERR_PAR_INVALIDADDR;
            else { d->shunt[address] = strcmp(arg, "1") == 0; result = QX_SUCCESS; }
        } else if (strcmp(control, "RESETCANCONTROLLER") == 0) {
            xpath_string(d->views[5], mode, sizeof mode, "/Amplifier/Connector%d/Mode/@choice", address);
            if (strcmp(mode, "CanBus") != 0) {
                xpath_string(d->views[8], mode, sizeof mode, "/AdditionalConnector/Connector[@address='%d']/Mode/@choice", address);
            }
            if (address <= 0 || address >= MAX_ADDR || strcmp(mode, "CanBus") != 0) result = ERR_PAR_INVALIDADDR;
            else { d->can_resets[address]++; result = QX_SUCCESS; }
        } else if (strcmp(control, "SETANALOGOUTPUTVOLTAGE") == 0) {
            xpath_string(d->views[8], mode, sizeof mode, "/AdditionalConnector/Connector[@address='%d']/Mode/@choice", address);
            if (argc < 2 || address <= 0 || address >= MAX_ADDR || strcmp(mode, "AnalogOut") != 0) result = ERR_PAR_INVALIDADDR;
            else if (fabs(atof(arg)) > 10) result = ERR_PAR_OUTOFRANGE;
            else { d->analog_out[address] = atof(arg); result = QX_SUCCESS; }
        } else {
            result = ERR_SRV_MTHDOUT_UNKNOWNMTHD;
        }
        if (result != QX_SUCCESS)
            snprintf(d->last_error, sizeof d->last_error, "%s: %s", control ? control : "", error_text_of(result));
    }
    pthread_mutex_unlock(&qx_lock);
    return result;
}

/* The value of <ParN> of the control parameters. */
static void control_par(const char *xml, int n, char *out, size_t size)
{
    char tag[16];
    const char *p, *e;
    *out = 0;
    if (!xml) return;
    snprintf(tag, sizeof tag, "<Par%d>", n);
    if ((p = strstr(xml, tag)) == NULL) return;
    p += strlen(tag);
    if ((e = strchr(p, '<')) == NULL) return;
    snprintf(out, size, "%.*s", (int)(e - p), p);
}

int SELDAVIK_XCTRL_ExecuteXMLPars(uint64_t uuid, const char *control, uint64_t timestamp, const char *xml_args, unsigned char *data, size_t *len, size_t max)
{
    qx_device *d;
    int result = ERR_CON_UUIDUNKNOWN;
    (void)timestamp;
    pthread_mutex_lock(&qx_lock);
    *len = 0;
    if ((d = connected_device(uuid)) != NULL) {
        char par1[32], server[128], choice[32];
        sbuf b = {0};
        struct timespec real;
        control_par(xml_args, 1, par1, sizeof par1);
        clock_gettime(CLOCK_REALTIME, &real);
        xpath_string(d->views[3], choice, sizeof choice, "/System/TimeSource/@choice");
        if (!control || strcmp(control, "GETVALUES") != 0) result = ERR_SRV_MTHDOUT_UNKNOWNMTHD;
        else if (strcmp(par1, "4") == 0) {
            /* NTP quality: server stratum reach delay jitter poll when state offset(ms) frequency */
            int sync = ntp_in_sync(d, server, sizeof server) && strcmp(choice, "Ntp") == 0;
            double offset_ms = sync ? (real.tv_nsec % 1000000) / 1.0e6 : 1.0e6;
            sb_printf(&b, "<?xml version=\"1.0\" encoding=\"UTF-8\"?><Values><NTPQuality>%s %d %d %.3f %.3f %d %d %s %.6f %.3f</NTPQuality></Values>",
                      server, sync ? 2 : 16, sync ? 377 : 0, sync ? 0.2 : 0.0, sync ? 0.05 : 0.0, 64,
                      (int)(now_seconds() - d->start) % 64, sync ? "SYNC" : "NOSYNC", offset_ms, 0.0);
            result = QX_SUCCESS;
        } else if (strcmp(par1, "15") == 0) {
            int ptp = strcmp(choice, "Ptp") == 0;
            sb_printf(&b, "<?xml version=\"1.0\" encoding=\"UTF-8\"?><Values><PTPQuality><PTPMasterOffset>%ld</PTPMasterOffset>"
                          "<PTPGrandmasterID>%012llX</PTPGrandmasterID><PTPSyncMode>%s</PTPSyncMode><PTPTimeScaleFlags>%d</PTPTimeScaleFlags>"
                          "<PTPUtcOffset>37</PTPUtcOffset><PTPUtcOffsetUsed>%d</PTPUtcOffsetUsed></PTPQuality></Values>",
                      ptp ? real.tv_nsec % 1000 : 0L, (unsigned long long)d->uuid, ptp ? "SLAVE" : "DISABLED", ptp ? 1 : 0, ptp ? 1 : 0);
            result = QX_SUCCESS;
        } else if (strcmp(par1, "20") == 0) {
            sbuf status = {0};
            module_status_xml(d, &status);
            sb_printf(&b, "<?xml version=\"1.0\" encoding=\"UTF-8\"?><Values>%s</Values>", status.s);
            free(status.s);
            result = QX_SUCCESS;
        } else {
            result = ERR_SRV_PARAMERROR;
        }
        if (result == QX_SUCCESS) result = copy_out(b.s, b.len, data, len, max);
        free(b.s);
    }
    pthread_mutex_unlock(&qx_lock);
    return result;
}

int SELDAVIK_XCTRL_SetLedMode(uint64_t uuid, uint32_t led, uint32_t mode)
{
    qx_device *d;
    int result = ERR_CON_UUIDUNKNOWN;
    pthread_mutex_lock(&qx_lock);
    if ((d = connected_device(uuid)) != NULL) {
        if (mode > 3) result = ERR_PAR_OUTOFRANGE;
        else if (led != 0 && !existing_connector(d, (int)led)) result = ERR_PAR_INVALIDADDR;
        else { d->led[led] = (int)mode; result = QX_SUCCESS; }
    }
    pthread_mutex_unlock(&qx_lock);
    return result;
}

int SELDAVIK_XSYS_DoRestartSystem(uint64_t uuid, int32_t reserved, int use_udp)
{
    qx_device *d;
    int result = ERR_CON_UUIDUNKNOWN;
    (void)reserved; (void)use_udp;
    pthread_mutex_lock(&qx_lock);
    if ((d = connected_device(uuid)) != NULL) {
        /* the module reboots: the connection drops, outputs and LEDs start anew, parameters stay */
        d->connected = 0;
        memset(d->led, 0, sizeof d->led);
        memset(d->shunt, 0, sizeof d->shunt);
        memset(d->digital_out, 0, sizeof d->digital_out);
        memset(d->analog_out, 0, sizeof d->analog_out);
        d->reboot_until = now_seconds() + BUSY_AFTER_RESTART;
        d->busy_until = d->reboot_until + BUSY_AFTER_WRITE;
        result = QX_SUCCESS;
    }
    pthread_mutex_unlock(&qx_lock);
    return result;
}

/* ---------------------------------------------------------------- exports: TEDS */

int SELDAVIK_XPAR_ReadTedsBinary(uint64_t uuid, uint32_t connector, char *tid, unsigned char *data, size_t *len, size_t max)
{
    qx_device *d;
    int result = ERR_CON_UUIDUNKNOWN;
    pthread_mutex_lock(&qx_lock);
    if ((d = connected_device(uuid)) != NULL) {
        problems_clear(d);
        if (!existing_connector(d, (int)connector)) result = ERR_PAR_INVALIDADDR;
        else if (d->teds[connector].len == 0) {
            problem_add(d, "error", ERR_TEDS_DATA, error_text_of(ERR_TEDS_DATA), "", NULL);
            result = ERR_TEDS_DATA;
        } else if (d->teds[connector].len > max) result = ERR_SRV_MTHDOUT_TOOMUCH;
        else {
            memcpy(data, d->teds[connector].data, d->teds[connector].len);
            *len = d->teds[connector].len;
            if (tid) strcpy(tid, d->teds[connector].tid);
            result = QX_SUCCESS;
        }
    }
    pthread_mutex_unlock(&qx_lock);
    return result;
}

int SELDAVIK_XPAR_WriteTedsBinary(uint64_t uuid, uint32_t connector, const char *tid, const unsigned char *data, size_t size)
{
    qx_device *d;
    int result = ERR_CON_UUIDUNKNOWN;
    pthread_mutex_lock(&qx_lock);
    if ((d = connected_device(uuid)) != NULL) {
        problems_clear(d);
        if (!existing_connector(d, (int)connector)) result = ERR_PAR_INVALIDADDR;
        else if (size == 0 || size > TEDS_MAX) {
            problem_add(d, "error", ERR_PAR_OUTOFRANGE, "TEDS image size outside of the valid range (1..496 bytes).", "", NULL);
            result = ERR_PAR_OUTOFRANGE;
        } else {
            teds_slot *t = &d->teds[connector];
            memcpy(t->data, data, size);
            t->len = size;
            snprintf(t->tid, sizeof t->tid, "%s", tid ? tid : "");
            t->active = 0;
            t->damaged = 0;
            result = QX_SUCCESS;
        }
    }
    pthread_mutex_unlock(&qx_lock);
    return result;
}

/* Activating a TEDS parametrises the connector's sensor from the basic TEDS (manufacturer, model, serial
 * number) of the image, in the layout of the TEDS library stand-in: 'S' 'T' version(1) length(2, little
 * endian) records [tag][length][data] and a checksum byte making the byte sum 0. Returns 0 for a damaged image. */
static int apply_teds(qx_device *d, int connector)
{
    static const char *IDENTIFICATION[] = {"ManuName", "TypeName", "SerialNumber"};
    const teds_slot *t = &d->teds[connector];
    xmlNodePtr identification;
    char path[160];
    size_t length, pos = 5, i;
    unsigned char sum = 0;
    if (t->len < 6 || t->data[0] != 'S' || t->data[1] != 'T' || t->data[2] != 1) return 0;
    length = (size_t)(t->data[3] | (t->data[4] << 8));
    if (length < 6 || length > t->len) return 0;
    for (i = 0; i < length; i++) sum = (unsigned char)(sum + t->data[i]);
    if (sum != 0) return 0;
    snprintf(path, sizeof path, "/Amplifier/Connector%d/Mode/AnalogInChannel/Sensor/Identification", connector);
    identification = xpath_node(d->views[5], path);
    while (pos + 2 <= length - 1) {
        int tag = t->data[pos], len = t->data[pos + 1];
        if (pos + 2 + (size_t)len > length - 1) return 0;
        if (tag >= 1 && tag <= 3 && identification) {
            char text[256];
            snprintf(text, sizeof text, "%.*s", len, (const char *)t->data + pos + 2);
            set_child_text(identification, IDENTIFICATION[tag - 1], text);
        }
        pos += 2 + (size_t)len;
    }
    return 1;
}

int SELDAVIK_XCTRL_ActivateTeds(uint64_t uuid, uint32_t connector, uint64_t timestamp)
{
    qx_device *d;
    int result = ERR_CON_UUIDUNKNOWN;
    (void)timestamp;
    pthread_mutex_lock(&qx_lock);
    if ((d = connected_device(uuid)) != NULL) {
        problems_clear(d);
        if (!existing_connector(d, (int)connector)) result = ERR_PAR_INVALIDADDR;
        else if (d->teds[connector].len == 0) {
            problem_add(d, "error", ERR_TEDS_DATA, error_text_of(ERR_TEDS_DATA), "", NULL);
            result = ERR_TEDS_DATA;
        } else if (!apply_teds(d, (int)connector)) {
            d->teds[connector].damaged = 1;
            problem_add(d, "error", ERR_TEDS_DATA, "TEDS checksum incorrect.", "", NULL);
            result = ERR_TEDS_DATA;
        } else {
            d->teds[connector].active = 1;
            d->param_busy_until[connector] = now_seconds() + BUSY_AFTER_WRITE;
            result = QX_SUCCESS;
        }
    }
    pthread_mutex_unlock(&qx_lock);
    return result;
}

/* ---------------------------------------------------------------- exports: files */

static uint32_t crc32_of(const unsigned char *p, size_t n)
{
    uint32_t crc = 0xFFFFFFFFu;
    size_t i;
    int k;
    for (i = 0; i < n; i++) {
        crc ^= p[i];
        for (k = 0; k < 8; k++) crc = (crc >> 1) ^ (0xEDB88320u & (0u - (crc & 1u)));
    }
    return ~crc;
}

static void put16(FILE *f, unsigned v) { fputc(v & 0xFF, f); fputc((v >> 8) & 0xFF, f); }
static void put32(FILE *f, uint32_t v) { put16(f, v & 0xFFFF); put16(f, v >> 16); }

/* Writes a zip archive (stored) holding one file. */
static int write_zip(const char *path, const char *name, const char *content)
{
    FILE *f = fopen(path, "wb");
    size_t n = strlen(content), name_len = strlen(name);
    uint32_t crc = crc32_of((const unsigned char *)content, n), central;
    if (!f) return 0;
    put32(f, 0x04034b50); put16(f, 20); put16(f, 0); put16(f, 0); put16(f, 0); put16(f, 0x21);
    put32(f, crc); put32(f, (uint32_t)n); put32(f, (uint32_t)n); put16(f, (unsigned)name_len); put16(f, 0);
    fwrite(name, 1, name_len, f); fwrite(content, 1, n, f);
    central = (uint32_t)ftell(f);
    put32(f, 0x02014b50); put16(f, 20); put16(f, 20); put16(f, 0); put16(f, 0); put16(f, 0); put16(f, 0x21);
    put32(f, crc); put32(f, (uint32_t)n); put32(f, (uint32_t)n); put16(f, (unsigned)name_len); put16(f, 0); put16(f, 0);
    put16(f, 0); put16(f, 0); put32(f, 0); put32(f, 0);
    fwrite(name, 1, name_len, f);
    put32(f, 0x06054b50); put16(f, 0); put16(f, 0); put16(f, 1); put16(f, 1);
    put32(f, (uint32_t)(30 + 16 + name_len)); put32(f, central); put16(f, 0);
    fclose(f);
    return 1;
}

int SELDAVIK_XSYS_ReadFile(uint64_t uuid, const char *file, const char *src_path, const char *dst_dir)
{
    qx_device *d;
    int result = ERR_CON_UUIDUNKNOWN;
    pthread_mutex_lock(&qx_lock);
    if ((d = connected_device(uuid)) != NULL) {
        const char *date = sim_get(d->sim, "calibration");
        /* the module's parameter folder holds the calibration certificates when the module has been calibrated */
        if (!file || !src_path || strcmp(src_path, "/par/") != 0 || strcmp(file, "CalibrationCertificates.zip") != 0 || !date)
            result = ERR_SYS_FILENOTFOUND;
        else {
            char path[1024], name[256], name_text[128], type[64], serial[64], firmware[64];
            sbuf b = {0};
            xpath_string(d->views[3], name_text, sizeof name_text, "/System/ModuleName");
            xpath_string(d->views[3], type, sizeof type, "/System/ModuleType");
            xpath_string(d->views[3], serial, sizeof serial, "/System/ModuleID");
            xpath_string(d->views[3], firmware, sizeof firmware, "/System/Platform/FirmwareVersion");
            snprintf(name, sizeof name, "%s_%s_%s_Calibration.xml", type, serial, date);
            sb_printf(&b, "<?xml version=\"1.0\" encoding=\"UTF-8\"?><CalibrationData><Module><Name>%s</Name><Type>%s</Type><SerialNumber>%s</SerialNumber>"
                          "<FirmwareVersion>%s</FirmwareVersion></Module><CalibrationDate>%s</CalibrationDate><Connectors>", name_text, type, serial, firmware, date);
            {
                xmlXPathObjectPtr res = xpath_nodes(d->views[5], "/Amplifier/*");
                int i;
                for (i = 0; res && i < res->nodesetval->nodeNr; i++)
                    sb_printf(&b, "<Connector><Number>%s</Number><Result>passed</Result></Connector>", (const char *)res->nodesetval->nodeTab[i]->name + 9);
                if (res) xmlXPathFreeObject(res);
            }
            sb_printf(&b, "</Connectors></CalibrationData>");
            snprintf(path, sizeof path, "%s/%s", dst_dir ? dst_dir : ".", file);
            result = write_zip(path, name, b.s) ? QX_SUCCESS : ERR_SRV_PARAMERROR;
            free(b.s);
        }
        if (result != QX_SUCCESS) snprintf(d->last_error, sizeof d->last_error, "%s%s: %s", src_path ? src_path : "", file ? file : "", error_text_of(result));
    }
    pthread_mutex_unlock(&qx_lock);
    return result;
}

/* ---------------------------------------------------------------- exports: units and texts */

const char *SELDAVIK_XUTIL_GetUnitNameFromCode(uint32_t code)
{
    return unit_name((int)code);
}

int SELDAVIK_XUTIL_GetUnitCodeFromName(const char *name)
{
    return name ? unit_code(name) : PHYSUNIT_NOT_FOUND;
}

const char *SELDAVIK_XUTIL_GetText(int code)
{
    return error_text_of(code);
}

const char *SELDAVIK_XUTIL_GetTextFromModule(uint64_t uuid, int code)
{
    (void)uuid;
    return error_text_of(code);
}

int SELDAVIK_XCOM_GetSyncReqrSrvLastErrDatByUuid(uint64_t uuid, const char **data, size_t *len)
{
    qx_device *d;
    pthread_mutex_lock(&qx_lock);
    d = connected_device(uuid);
    *data = d ? d->last_error : NULL;
    *len = d ? strlen(d->last_error) : 0;
    pthread_mutex_unlock(&qx_lock);
    return d ? QX_SUCCESS : ERR_CON_UUIDUNKNOWN;
}

int SELDAVIK_XCOM_GetSyncReqrSrvLastErrDat(const char **data, size_t *len)
{
    int i;
    for (i = 0; i < qx_count; i++)
        if (qx_devices[i].connected && qx_devices[i].last_error[0])
            return SELDAVIK_XCOM_GetSyncReqrSrvLastErrDatByUuid(qx_devices[i].uuid, data, len);
    *data = NULL;
    *len = 0;
    return QX_SUCCESS;
}

/* ==================================================================================================
 * Exports only part 003 calls (SELDAVIK.QuantumX: QXSystem and QXSimpleDAQ). They use the per-device
 * state above: connections, views, signals, values and status.
 * ================================================================================================== */

/* The log tasks of SELDAVIK_XUTIL_ParamLogfile (003 eLogTaskType) and the file modes (003 eLogFileMode). */
#define LOG_TASKS 3
#define LOG_MODE_CONSOLE 0
#define LOG_MODE_LOGVIEWER 2

static const char *LOG_TASK_NAMES[LOG_TASKS] = {"ComPort", "Error", "Debug"};

/* One entry of the module status list, Pack = 1 (003 QXFramework.stModStatItem). */
#define MAX_STATUSLIST_ITEMS_EX 550
typedef struct __attribute__((packed))
{
    uint32_t Connector;
    uint32_t Channel;
    uint32_t Signal;
    uint32_t Id;
    uint64_t Value;
    char Info[128];
} stModStatItem;

typedef struct __attribute__((packed))
{
    uint32_t Count;
    stModStatItem Item[MAX_STATUSLIST_ITEMS_EX];
} stModStatListEx;

/* Parameterizes a log task: the log file is created anew with a line naming the task, its sources, format
 * and size limit (a log-viewer file marks itself as such); console mode writes that line to stderr. */
int SELDAVIK_XUTIL_ParamLogfile(unsigned type, const char *name, unsigned mode, unsigned format, unsigned size, unsigned source)
{
    FILE *f = stderr;
    if (type >= LOG_TASKS || mode > LOG_MODE_LOGVIEWER) return ERR_SRV_PARAMERROR;
    if (mode != LOG_MODE_CONSOLE && (!name || !*name || (f = fopen(name, "w")) == NULL)) return ERR_SYS_FILENOTFOUND;
    fprintf(f, "%s%s log, sources 0x%08X, format %u, at most %u bytes\n", mode == LOG_MODE_LOGVIEWER ? "#LogViewer " : "",
            LOG_TASK_NAMES[type], source, format, size);
    if (f != stderr) fclose(f);
    return QX_SUCCESS;
}

static void status_item(stModStatListEx *list, uint32_t id, uint64_t value, int connector, int channel)
{
    stModStatItem *item;
    if (list->Count >= MAX_STATUSLIST_ITEMS_EX) return;
    item = &list->Item[list->Count++];
    memset(item, 0, sizeof *item);
    item->Id = id;
    item->Value = value;
    item->Connector = (uint32_t)connector;
    item->Channel = (uint32_t)channel;
}

/* The module status as a list: the entries of SELDAVIK_XSTAT_GetModuleStatusString. */
int SELDAVIK_XSTAT_GetModuleStatusEx(uint64_t uuid, stModStatListEx *list)
{
    qx_device *d;
    int result = ERR_CON_UUIDUNKNOWN;
    pthread_mutex_lock(&qx_lock);
    list->Count = 0;
    if ((d = connected_device(uuid)) != NULL) {
        xmlXPathObjectPtr res = xpath_nodes(d->views[5], "/Amplifier/*[Mode/@choice='AnalogInChannel']");
        int i;
        status_item(list, STATUS_MODULE_BUSY, now_seconds() < d->busy_until ? 1 : 0, 0, 0);
        for (i = 0; res && i < res->nodesetval->nodeNr; i++) {
            int address = atoi((const char *)res->nodesetval->nodeTab[i]->name + 9);
            if (address <= 0 || address >= MAX_ADDR) continue;
            status_item(list, STATUS_BITS_CONNECTOR, (uint64_t)connector_bits(d, address), address, 1);
            status_item(list, STATUS_TEDS, (uint64_t)teds_state(d, address), address, 1);
        }
        if (res) xmlXPathFreeObject(res);
        result = QX_SUCCESS;
    }
    pthread_mutex_unlock(&qx_lock);
    return result;
}

/* The current value of a signal of the signal list, by its reference. */
int SELDAVIK_XDAQ_GetMeasVal(uint64_t uuid, const char *reference, double *value)
{
    qx_device *d;
    int result = ERR_CON_UUIDUNKNOWN;
    pthread_mutex_lock(&qx_lock);
    if ((d = connected_device(uuid)) != NULL) {
        signal_entry signals[128];
        int n = active_signals(d, signals, 128), i;
        result = ERR_PAR_INVALIDADDR;
        for (i = 0; i < n; i++) {
            if (reference && strcmp(signals[i].reference, reference) == 0) {
                *value = signal_value(d, &signals[i]);
                result = QX_SUCCESS;
                break;
            }
        }
    }
    pthread_mutex_unlock(&qx_lock);
    return result;
}

/* The network settings of a module: its current address and the services of the settings file. */
int SELDAVIK_XCOM_ReadNetSettings(uint64_t uuid, unsigned char *data, size_t *len, size_t max)
{
    qx_device *d;
    int result = ERR_CON_UUIDUNKNOWN;
    pthread_mutex_lock(&qx_lock);
    *len = 0;
    if ((d = connected_device(uuid)) != NULL) {
        const char *services[16];
        int n = sim_get_all(d->sim, "service", services, 16), i;
        sbuf b = {0};
        sb_printf(&b, "<?xml version=\"1.0\" encoding=\"UTF-8\"?><NetSettings><IpAdr>%s</IpAdr>", d->ip);
        for (i = 0; i < n && i < 16; i++) {
            char type[64];
            int port;
            if (sscanf(services[i], "%63s %d", type, &port) != 2) continue;
            /* the protocol port follows the module's current one */
            sb_printf(&b, "<Service type=\"%s\" port=\"%d\"/>", type, strcmp(type, "seldavikProtocol") == 0 ? d->port : port);
        }
        sb_printf(&b, "</NetSettings>");
        result = copy_out(b.s, b.len, data, len, max);
        free(b.s);
    }
    pthread_mutex_unlock(&qx_lock);
    return result;
}

/* The modules the framework is connected to. */
int SELDAVIK_XSTAT_GetTopologyString(unsigned char *data, size_t *len, size_t max)
{
    int i, result;
    sbuf b = {0};
    pthread_mutex_lock(&qx_lock);
    sb_printf(&b, "<?xml version=\"1.0\" encoding=\"UTF-8\"?><Topology>");
    for (i = 0; i < qx_count; i++)
        if (qx_devices[i].connected)
            sb_printf(&b, "<Module><UUID>%012llX</UUID><Name>%s</Name></Module>", (unsigned long long)qx_devices[i].uuid, setting(qx_devices[i].sim, "name", ""));
    sb_printf(&b, "</Topology>");
    result = copy_out(b.s, b.len, data, len, max);
    free(b.s);
    pthread_mutex_unlock(&qx_lock);
    return result;
}
