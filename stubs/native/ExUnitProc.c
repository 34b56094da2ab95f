/*
 * Stand-in for the camera extension unit's library (ExUnitProc.DLL / ExUnitProc32.DLL), loaded
 * by ExtensionUnitLib.ExUnit through LoadLibrary. It plays the devices of the virtual cameras:
 * VALMELIN_CAMERAS (0 to 4, default 1) cameras are plugged in, camera i has the device path
 * \\?\usb#vid_636c&pid_9059&mi_00#7&1d2c3b4a&0&000<i>#{...}\global (the same as the DirectShow
 * stand-in lists). GTXU_CreateInstance gives it eid i + 1; the EVA calls name it 89 + i.
 *
 * Requests (GTXU_SendRequest / sendExtensionUnitCommandWithID; isset 1 = set, 0 = get), each
 * answering the byte count, or -1 for no such connected device or an unknown code:
 *   0x05 EX_ISP_EFFECT_CONTROL       set/get 4: [0] image effect
 *   0x08 EX_FIRMWARE_VERSION_CONTROL get 12: int32 firmware version (major << 24 | minor << 16 |
 *                                    patch), int32 release date, int32 production date
 *                                    (yyyy << 16 | MM << 8 | dd)
 *   0x0C EX_UPDATE_CAMCODE_CONTROL   get 16: serial number, ASCII, NUL padded
 *   0x0D EX_PROPERTY_CONTROL         set 4: [3] command: 0x25 auto focus, 0x01 auto focus
 *                                    command, 0x28 near focus, 0x29 far focus, 0x10 LED on,
 *                                    0x12 LED off, 0x14 effect default, 0x30 date ([0] day,
 *                                    [1] month, [2] year - 2000), 0x31 time ([0] s, [1] min, [2] h)
 *                                    get 16: [0] scope mode, [1] lens driver, [2] lens group,
 *                                    [3] focus reading, [4] digital zoom, [5] out of range (0),
 *                                    [6] LED on, [7] capture button pressed (never, here),
 *                                    [8..9] pixel width, [10..11] pixel height (little endian),
 *                                    [12..15] float pixel distance (um per pixel, 0 = lens table)
 *   0x11 EX_PROPERTY_EX_CONTROL      property block: uint16 cmd (group << 12 | type, ExUnit.XuPeCmdSet),
 *                                    uint32 opt. set n with group 0x08 (set): keeps opt for that
 *                                    type (e.g. 0x10 orientation, 0x11 ruler position); set n with
 *                                    another group: a read request for that type; get n: answers
 *                                    the last request with the opt kept for its type (0 until set)
 * VALMELIN_SCOPE_MODE sets the scope mode of every camera (default 0, x40).
 */
#include <stdint.h>
#include <stdlib.h>
#include <string.h>

#define MAX_DEV 4
#define EVA_ID_BASE 89
#define PROPEX_TYPES 0x20

struct device {
    int open;
    int scope_mode, lens_driver, lens_group, focus, digi_zoom, led, effect;
    int version, reldate, proddate;
    int date[3], time[3];
    unsigned char propex[PROPEX_TYPES][4];
    int propex_req;
};

static struct device dev[MAX_DEV];

static int camera_count(void)
{
    const char *s = getenv("VALMELIN_CAMERAS");
    int n = s ? atoi(s) : 1;
    return n < 0 ? 0 : (n > MAX_DEV ? MAX_DEV : n);
}

static struct device *device_at(int index)
{
    struct device *d;
    const char *mode;
    if (index < 0 || index >= camera_count())
        return NULL;
    d = &dev[index];
    if (!d->open) {
        mode = getenv("VALMELIN_SCOPE_MODE");
        memset(d, 0, sizeof *d);
        d->open = 1;
        d->scope_mode = mode ? atoi(mode) : 0;
        d->lens_group = 1;
        d->focus = 150;
        d->led = 1;
        d->version = (1 << 24) | (3 << 16) | (5 + index);
        d->reldate = (2020 << 16) | (6 << 8) | 25;
        d->proddate = (2020 << 16) | (7 << 8) | (12 + index);
    }
    return d;
}

static void put16(unsigned char *p, int v) { p[0] = v & 0xFF; p[1] = (v >> 8) & 0xFF; }

static int request(int index, int code, unsigned char *data, int len, int isset)
{
    struct device *d = device_at(index);
    unsigned char st[16];
    float dist = 0;
    if (!d || !data || len <= 0)
        return -1;
    switch (code) {
    case 0x05:
        if (isset)
            d->effect = data[0];
        else
            data[0] = (unsigned char)d->effect;
        return len;
    case 0x08:
        if (isset || len < 12)
            return -1;
        memcpy(data, &d->version, 4);
        memcpy(data + 4, &d->reldate, 4);
        memcpy(data + 8, &d->proddate, 4);
        return 12;
    case 0x0C:
        if (isset)
            return -1;
        memset(data, 0, len);
        strncpy((char *)data, index == 0 ? "VM20A0001" : index == 1 ? "VM20A0002" : index == 2 ? "VM20A0003" : "VM20A0004", len - 1);
        return len;
    case 0x0D:
        if (isset) {
            if (len < 4)
                return -1;
            switch (data[3]) {
            case 0x25: case 0x01: d->focus = 150; break;
            case 0x28: d->focus = d->focus >= 10 ? d->focus - 10 : 0; break;
            case 0x29: d->focus = d->focus <= 245 ? d->focus + 10 : 255; break;
            case 0x10: d->led = 1; break;
            case 0x12: d->led = 0; break;
            case 0x14: d->effect = 0; break;
            case 0x30: d->date[0] = data[0]; d->date[1] = data[1]; d->date[2] = data[2]; break;
            case 0x31: d->time[0] = data[0]; d->time[1] = data[1]; d->time[2] = data[2]; break;
            default: return -1;
            }
            return len;
        }
        memset(st, 0, sizeof st);
        st[0] = d->scope_mode;
        st[1] = d->lens_driver;
        st[2] = d->lens_group;
        st[3] = d->focus;
        st[4] = d->digi_zoom;
        st[6] = d->led;
        put16(st + 8, 1280);
        put16(st + 10, 720);
        memcpy(st + 12, &dist, 4);
        memcpy(data, st, len < 16 ? len : 16);
        return len < 16 ? len : 16;
    case 0x11:
        if (len < 2 || ((data[0] | data[1] << 8) & 0xFFF) >= PROPEX_TYPES)
            return -1;
        if (isset && (data[1] & 0x80))
            memcpy(d->propex[(data[0] | data[1] << 8) & 0xFFF], data + 2, len - 2 < 4 ? len - 2 : 4);
        else if (isset)
            d->propex_req = data[0] | data[1] << 8;
        else {
            put16(data, d->propex_req);
            memcpy(data + 2, d->propex[d->propex_req & 0xFFF], len - 2 < 4 ? len - 2 : 4);
        }
        return len;
    }
    return -1;
}

/* "...&000<i>#..." in the device path names virtual camera i */
static int alias_index(const uint16_t *alias)
{
    char s[512];
    const char *p;
    int n = 0;
    while (alias && alias[n] && n < (int)sizeof s - 1) {
        s[n] = alias[n] < 128 ? (char)alias[n] : '?';
        n++;
    }
    s[n] = 0;
    if (!strstr(s, "vid_636c&pid_905") || !(p = strstr(s, "&000")))
        return -1;
    return p[4] - '0';
}

void GTXU_CreateDebugConsole(int level) { (void)level; }
void GTXU_DestroyDebugConsole(void) {}
void GTXU_SetRequestDelay(int msec) { (void)msec; }

int GTXU_CreateInstance(const uint16_t *alias)
{
    int index = alias_index(alias);
    return device_at(index) ? index + 1 : -1;
}

int GTXU_ReleaseInstance(int eid)
{
    if (eid < 1 || eid > MAX_DEV)
        return -1;
    dev[eid - 1].open = 0;
    return 0;
}

int GTXU_IsConnected(int eid)
{
    return device_at(eid - 1) ? 0 : -1;
}

int GTXU_SendRequest(int eid, int code, unsigned char *data, int length, int isset)
{
    return request(eid - 1, code, data, length, isset);
}

int createInstanceEVA(int id) { return device_at(id - EVA_ID_BASE) ? 0 : -1; }
int getInstanceEVA(int id) { return device_at(id - EVA_ID_BASE) ? id : -1; }
int isConnectedEVA(int id) { return device_at(id - EVA_ID_BASE) ? 1 : 0; }

int releaseEVA(int id)
{
    if (id < EVA_ID_BASE || id >= EVA_ID_BASE + MAX_DEV)
        return -1;
    dev[id - EVA_ID_BASE].open = 0;
    return 0;
}

int sendExtensionUnitCommandWithID(int code, int isset, unsigned char *data, int length, int id)
{
    return request(id - EVA_ID_BASE, code, data, length, isset);
}
