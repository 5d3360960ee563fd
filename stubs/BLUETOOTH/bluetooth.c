/* Stand-in for BLUETOOTH.dll, the device's native Bluetooth stack, which these machines lack.
 * It is not the real stack and drives no radio: BLUETOOTH_Open reads a simulated neighbourhood
 * from the text file that the environment variable BLUETOOTH_DEVICES names (format in README.md),
 * and every call works on that state, kept in memory for the process until BLUETOOTH_Close.
 * The structs are laid out as .NET marshals those of src/BlueToothNet.cs: sequential, default
 * packing, a bool and an enum as a 4-byte int. */
#include <ctype.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

#define BT_ERROR_SUCCESS            1
#define BT_ERROR_INVALID_PARAMETER  2
#define BT_ERROR_INVALID_HANDLE     3
#define BT_ERROR_NO_MORE            4
#define BT_ERROR_BTEXP_NOT_RUNNING  8
#define BT_ERROR_NO_KEY_AVAILABLE   9

#define BT_DEVICE_AUTHENTICATED  0x0002
#define BT_DEVICE_REMEMBERED     0x0004
#define BT_DEVICE_CONNECTED      0x0008
#define BT_DEVICE_ALL            0x8000

#define BT_CONNECTION_REMEMBERED  1
#define BT_CONNECTION_ACTIVE      2

#define BT_ACTION_SHOW_SETTINGS       1
#define BT_ACTION_DELETE_ALL_DEVICES  2

enum { BT_PROFILE_HID_HOST = 9, BT_PROFILE_HID_DEVICE = 10 };
enum { deUUID_16 = 15, deUUID_32, deUUID_128 };

#define OPEN_OR_FAIL  if (!st.open) return BT_ERROR_BTEXP_NOT_RUNNING

typedef struct { uint8_t b[6]; } BD_ADDR_t;

typedef struct {
	BD_ADDR_t BD_ADDR;
	uint8_t ClassOfDevice[3];
	uint16_t DeviceAttributes;
	char Name[249];
} BT_Device_Info_t;

typedef struct { uint16_t DeviceAttributes; uint8_t InquiryTimeout; } BT_Device_Query_t;

typedef struct {
	uint32_t Size;
	uint8_t Version;
	uint16_t DeviceAttributes;
	uint8_t InquiryTimeout;
	int32_t DeviceType;	/* 0 bdAll, 1 bdHID */
} BT_Device_Query_Ex_t;

typedef union {
	struct { uint32_t RFCOMMServerPort; int32_t UseActiveSync; } RemoteSerialPortProfileInfo;
	struct {
		uint32_t L2CAPControlChannel, L2CAPInterruptChannel;
		uint8_t DeviceSubclass;
		int32_t VirtualCableSupported, DeviceAutomaticReconnect, DeviceNormallyConnectable;
	} RemoteHIDProfileInfo;
} ProfileInformation;

typedef struct {
	int32_t ProfileType;
	uint8_t MajorVersion, MinorVersion;
	char ServiceName[249];
	uint32_t RFCOMMPort;
} BT_Service_Info_t;

typedef struct {
	uint32_t Size, Version;
	int32_t ProfileType;
	uint8_t MajorVersion, MinorVersion;
	char ServiceName[249];
	uint32_t ListIndex;
	ProfileInformation ProfileInfo;
} BT_Service_Info_Ex_t;

typedef struct { int32_t SDP_Data_Element_Type; uint8_t value[16]; } SDP_UUID_Entry_t;

typedef struct {
	BD_ADDR_t BD_ADDR;
	uint16_t NumberServiceUUID;
	const SDP_UUID_Entry_t *Service;
} BT_Service_Query_t;

typedef struct {
	uint32_t ConnectionID;
	BD_ADDR_t BD_ADDR;
	uint32_t RFCOMMPort;
	int32_t LocalCOMPort;
	uint8_t MajorVersion, MinorVersion;
	uint16_t ConnectionAttributes;
	int32_t ProfileType;
} BT_Connection_Info_t;

typedef struct {
	uint32_t Size, Version, ConnectionID;
	BD_ADDR_t BD_ADDR;
	int32_t LocalCOMPort;
	uint8_t MajorVersion, MinorVersion;
	uint16_t ConnectionAttributes;
	int32_t ProfileType;
	void *ListHandle;
	uint32_t ListIndex;
	ProfileInformation ProfileInfo;
} BT_Connection_Info_Ex_t;

typedef struct { uint16_t ConnectionAttributes; } BT_Connection_Query_t;

typedef struct { uint32_t PINLength; uint8_t PINCode[16]; } BT_PIN_t;

typedef int32_t (*BT_Authentication_Callback_t)(BD_ADDR_t BD_ADDR, int8_t Passkey, void *CallbackParameter);
typedef void (*BT_Connection_Callback_t)(uint32_t ConnectionID, int32_t ConnectionState, void *CallbackParameter);

/* The profiles in BT_Profile_Type order, with their 16-bit service class UUIDs. */
static const char *const profile_names[] = { "SPP", "DUN", "FAX", "LAN", "FILE_TRANSFER", "HEADSET",
	"HEADSET_AUDIO_GATEWAY", "HANDS_FREE", "HANDS_FREE_AUDIO_GATEWAY", "HID_HOST", "HID_DEVICE" };
static const uint16_t profile_uuids[] = { 0x1101, 0x1103, 0x1111, 0x1102, 0x1106, 0x1108,
	0x1112, 0x111E, 0x111F, 0x1124, 0x1124 };
/* The BT_DEVICE_* bits 0x1, 0x2, 0x4, 0x8 in order. */
static const char *const attribute_names[] = { "NONE", "AUTHENTICATED", "REMEMBERED", "CONNECTED" };
static const char *const security_names[] = { "NONE", "AUTHENTICATE", "AUTHENTICATE_AND_ENCRYPT" };

#define MAX_PROFILES  16

typedef struct { int32_t type; uint32_t channel; } profile;

typedef struct {
	BT_Device_Info_t info;
	profile profiles[MAX_PROFILES];
	int nprofiles;
	uint32_t sco_state;
	BT_Authentication_Callback_t callback;
	void *callback_parameter;
} device;

typedef struct {
	uint32_t id;	/* 0 once deleted */
	int device, profile, active;
	int32_t com_port;
	BT_Connection_Callback_t callback;
	void *callback_parameter;
} connection;

enum { DEVICE_SEARCH, SERVICE_SEARCH, CONNECTION_SEARCH };

typedef struct {
	uintptr_t handle;
	int kind, position;	/* position: index of the last match given */
	uint32_t filter;	/* device attributes, profile bits of the device, or connection attributes */
	int device, hid_only;
} search;

static struct {
	int open;
	BT_Device_Info_t local;
	device *devices;
	int ndevices;
	connection *connections;
	int nconnections;
	uint32_t last_connection_id;
	search *searches;
	int nsearches;
	uint32_t radio_state, security_mode;
	BT_PIN_t incoming_pin, outgoing_pin;
} st;

/* Never reset, so that a closed search's handle is never given out again. */
static uintptr_t next_handle = 1;

static int name_index(const char *const *names, int count, const char *name)
{
	for (int i = 0; i < count; i++)
		if (!strcmp(names[i], name))
			return i;
	return -1;
}

/* Reads count hex octets, each of two digits, separated by ':' when colons is set. */
static int parse_octets(const char *s, uint8_t *out, int count, int colons)
{
	for (int i = 0; i < count; i++, s += 2) {
		if (i && colons && *s++ != ':')
			return 0;
		if (!isxdigit((unsigned char)s[0]) || !isxdigit((unsigned char)s[1]))
			return 0;
		char octet[3] = { s[0], s[1], 0 };
		out[i] = (uint8_t)strtoul(octet, NULL, 16);
	}
	return *s == 0;
}

/* The next blank-separated field of *line, or NULL when none is left. */
static char *next_field(char **line)
{
	char *start = *line + strspn(*line, " \t"), *end = start + strcspn(start, " \t");
	if (start == end)
		return NULL;
	*line = *end ? end + 1 : end;
	*end = 0;
	return start;
}

static int parse_line(char *line)
{
	char *kind = next_field(&line), *save;
	if (!kind)
		return 1;
	int local = !strcmp(kind, "local");
	if (!local && strcmp(kind, "device"))
		return 0;
	device d = { 0 };
	char *address = next_field(&line), *class_of_device = next_field(&line);
	if (!address || !class_of_device || !parse_octets(address, d.info.BD_ADDR.b, 6, 1)
			|| !parse_octets(class_of_device, d.info.ClassOfDevice, 3, 0))
		return 0;
	if (!local) {
		char *attributes = next_field(&line), *profiles = next_field(&line);
		if (!attributes || !profiles)
			return 0;
		for (char *t = strtok_r(attributes, ",", &save); t; t = strtok_r(NULL, ",", &save)) {
			int bit = name_index(attribute_names, 4, t);
			if (bit < 0)
				return 0;
			d.info.DeviceAttributes |= 1 << bit;
		}
		if (strcmp(profiles, "-"))
			for (char *t = strtok_r(profiles, ",", &save); t; t = strtok_r(NULL, ",", &save)) {
				char *colon = strchr(t, ':'), *end;
				if (!colon || d.nprofiles == MAX_PROFILES)
					return 0;
				*colon = 0;
				int type = name_index(profile_names, 11, t);
				unsigned long channel = strtoul(colon + 1, &end, 10);
				if (type < 0 || end == colon + 1 || *end)
					return 0;
				d.profiles[d.nprofiles++] = (profile){ type, (uint32_t)channel };
			}
	}
	snprintf(d.info.Name, sizeof d.info.Name, "%s", line + strspn(line, " \t"));
	if (local) {
		st.local = d.info;
	} else {
		st.devices = realloc(st.devices, (st.ndevices + 1) * sizeof *st.devices);
		st.devices[st.ndevices++] = d;
	}
	return 1;
}

void BLUETOOTH_Close(void)
{
	free(st.devices);
	free(st.connections);
	free(st.searches);
	memset(&st, 0, sizeof st);
}

int BLUETOOTH_Open(void)
{
	BLUETOOTH_Close();
	const char *path = getenv("BLUETOOTH_DEVICES");
	FILE *file = path ? fopen(path, "r") : NULL;
	if (!file)
		return 0;
	char line[1024];
	int ok = 1;
	while (ok && fgets(line, sizeof line, file)) {
		size_t n = strcspn(line, "#\r\n");
		while (n && isspace((unsigned char)line[n - 1]))
			n--;
		line[n] = 0;
		ok = parse_line(line);
	}
	fclose(file);
	if (!ok) {
		BLUETOOTH_Close();
		return 0;
	}
	st.open = 1;
	st.radio_state = 1;
	return 1;
}

int BLUETOOTH_GetVersionInfo(char *version)
{
	strcpy(version, "BLUETOOTH stand-in 1.0");
	return 1;
}

int BLUETOOTH_FindLocalDevice(BT_Device_Info_t *info)
{
	OPEN_OR_FAIL;
	*info = st.local;
	return BT_ERROR_SUCCESS;
}

static device *find_device(const BD_ADDR_t *address)
{
	for (int i = 0; i < st.ndevices; i++)
		if (!memcmp(&st.devices[i].info.BD_ADDR, address, sizeof *address))
			return &st.devices[i];
	return NULL;
}

/* The index of type in the device's profile list, or -1. */
static int find_profile(const device *d, int32_t type)
{
	for (int i = 0; i < d->nprofiles; i++)
		if (d->profiles[i].type == type)
			return i;
	return -1;
}

static connection *find_connection(uint32_t id)
{
	for (int i = 0; id && i < st.nconnections; i++)
		if (st.connections[i].id == id)
			return &st.connections[i];
	return NULL;
}

/* ---- searches: one handle a search, matches given in list order ---- */

static int search_matches(const search *s, int i)
{
	if (s->kind == DEVICE_SEARCH) {
		const device *d = &st.devices[i];
		return st.radio_state && (s->filter == BT_DEVICE_ALL || (d->info.DeviceAttributes & s->filter))
			&& (!s->hid_only || find_profile(d, BT_PROFILE_HID_DEVICE) >= 0);
	}
	if (s->kind == SERVICE_SEARCH)
		return s->filter >> i & 1;
	const connection *c = &st.connections[i];
	return c->id && (s->filter & (c->active ? BT_CONNECTION_ACTIVE : BT_CONNECTION_REMEMBERED));
}

static int search_advance(search *s)
{
	int count = s->kind == DEVICE_SEARCH ? st.ndevices
		: s->kind == SERVICE_SEARCH ? st.devices[s->device].nprofiles : st.nconnections;
	while (++s->position < count)
		if (search_matches(s, s->position))
			return BT_ERROR_SUCCESS;
	return BT_ERROR_NO_MORE;
}

/* Finds the first match of s; only then keeps the search and writes its handle into *find. */
static int search_first(search s, void **find, search **kept)
{
	s.position = -1;
	int result = search_advance(&s);
	if (result != BT_ERROR_SUCCESS)
		return result;
	s.handle = next_handle++;
	*find = (void *)s.handle;
	st.searches = realloc(st.searches, (st.nsearches + 1) * sizeof *st.searches);
	st.searches[st.nsearches] = s;
	*kept = &st.searches[st.nsearches++];
	return BT_ERROR_SUCCESS;
}

static search *find_search(void *find, int kind)
{
	for (int i = 0; i < st.nsearches; i++)
		if (st.searches[i].handle == (uintptr_t)find && st.searches[i].kind == kind)
			return &st.searches[i];
	return NULL;
}

static int search_next(void *find, int kind, search **s)
{
	if (!(*s = find_search(find, kind)))
		return BT_ERROR_INVALID_HANDLE;
	return search_advance(*s);
}

static int search_close(void *find, int kind)
{
	OPEN_OR_FAIL;
	search *s = find_search(find, kind);
	if (!s)
		return BT_ERROR_INVALID_HANDLE;
	*s = st.searches[--st.nsearches];
	return BT_ERROR_SUCCESS;
}

/* ---- devices ---- */

static int device_first(void **find, BT_Device_Info_t *info, uint16_t attributes, int hid_only)
{
	search *s;
	int result = search_first((search){ .kind = DEVICE_SEARCH, .filter = attributes, .hid_only = hid_only }, find, &s);
	if (result == BT_ERROR_SUCCESS)
		*info = st.devices[s->position].info;
	return result;
}

int BLUETOOTH_FindFirstDevice(void **find, BT_Device_Info_t *info, const BT_Device_Query_t *query)
{
	OPEN_OR_FAIL;
	return device_first(find, info, query->DeviceAttributes, 0);
}

int BLUETOOTH_FindFirstDeviceEx(void **find, BT_Device_Info_t *info, const BT_Device_Query_Ex_t *query)
{
	OPEN_OR_FAIL;
	if (query->Size != sizeof *query)
		return BT_ERROR_INVALID_PARAMETER;
	return device_first(find, info, query->DeviceAttributes, query->DeviceType == 1);
}

int BLUETOOTH_FindNextDevice(void *find, BT_Device_Info_t *info)
{
	OPEN_OR_FAIL;
	search *s;
	int result = search_next(find, DEVICE_SEARCH, &s);
	if (result == BT_ERROR_SUCCESS)
		*info = st.devices[s->position].info;
	return result;
}

int BLUETOOTH_FindDeviceClose(void *find)
{
	return search_close(find, DEVICE_SEARCH);
}

/* ---- services ---- */

/* Whether the entry names uuid, as a 16-bit UUID, widened to 32 bits, or on the 128-bit base UUID. */
static int uuid_names(const SDP_UUID_Entry_t *entry, uint16_t uuid)
{
	uint8_t wide[16] = { 0, 0, uuid >> 8, uuid & 0xFF, 0x00, 0x00, 0x10, 0x00,
		0x80, 0x00, 0x00, 0x80, 0x5F, 0x9B, 0x34, 0xFB };
	switch (entry->SDP_Data_Element_Type) {
	case deUUID_16: return !memcmp(entry->value, wide + 2, 2);
	case deUUID_32: return !memcmp(entry->value, wide, 4);
	case deUUID_128: return !memcmp(entry->value, wide, 16);
	}
	return 0;
}

static void profile_information(const profile *p, ProfileInformation *information)
{
	memset(information, 0, sizeof *information);
	if (p->type == BT_PROFILE_HID_HOST || p->type == BT_PROFILE_HID_DEVICE) {
		information->RemoteHIDProfileInfo.L2CAPControlChannel = 0x11;
		information->RemoteHIDProfileInfo.L2CAPInterruptChannel = 0x13;
	} else {
		information->RemoteSerialPortProfileInfo.RFCOMMServerPort = p->channel;
	}
}

static void service_info(const search *s, BT_Service_Info_t *info)
{
	const profile *p = &st.devices[s->device].profiles[s->position];
	*info = (BT_Service_Info_t){ .ProfileType = p->type, .MajorVersion = 1, .RFCOMMPort = p->channel };
	strcpy(info->ServiceName, profile_names[p->type]);
}

static void service_info_ex(const search *s, BT_Service_Info_Ex_t *info)
{
	const profile *p = &st.devices[s->device].profiles[s->position];
	*info = (BT_Service_Info_Ex_t){ .Size = info->Size, .Version = info->Version, .ProfileType = p->type,
		.MajorVersion = 1, .ListIndex = s->position };
	strcpy(info->ServiceName, profile_names[p->type]);
	profile_information(p, &info->ProfileInfo);
}

static int service_first(void **find, const BT_Service_Query_t *query, search **s)
{
	device *d = find_device(&query->BD_ADDR);
	if (!d)
		return BT_ERROR_INVALID_PARAMETER;
	search q = { .kind = SERVICE_SEARCH, .device = d - st.devices, .filter = query->NumberServiceUUID ? 0 : ~0u };
	for (int i = 0; i < d->nprofiles; i++)
		for (int j = 0; j < query->NumberServiceUUID; j++)
			if (uuid_names(&query->Service[j], profile_uuids[d->profiles[i].type]))
				q.filter |= 1u << i;
	return search_first(q, find, s);
}

int BLUETOOTH_FindFirstService(void **find, BT_Service_Info_t *info, const BT_Service_Query_t *query)
{
	OPEN_OR_FAIL;
	search *s;
	int result = service_first(find, query, &s);
	if (result == BT_ERROR_SUCCESS)
		service_info(s, info);
	return result;
}

int BLUETOOTH_FindFirstServiceEx(void **find, BT_Service_Info_Ex_t *info, const BT_Service_Query_t *query)
{
	OPEN_OR_FAIL;
	if (info->Size != sizeof *info)
		return BT_ERROR_INVALID_PARAMETER;
	search *s;
	int result = service_first(find, query, &s);
	if (result == BT_ERROR_SUCCESS)
		service_info_ex(s, info);
	return result;
}

int BLUETOOTH_FindNextService(void *find, BT_Service_Info_t *info)
{
	OPEN_OR_FAIL;
	search *s;
	int result = search_next(find, SERVICE_SEARCH, &s);
	if (result == BT_ERROR_SUCCESS)
		service_info(s, info);
	return result;
}

int BLUETOOTH_FindNextServiceEx(void *find, BT_Service_Info_Ex_t *info)
{
	OPEN_OR_FAIL;
	search *s;
	int result = search_next(find, SERVICE_SEARCH, &s);
	if (result == BT_ERROR_SUCCESS)
		service_info_ex(s, info);
	return result;
}

int BLUETOOTH_FindServiceClose(void *find)
{
	return search_close(find, SERVICE_SEARCH);
}

/* ---- connections ---- */

static void connection_info(const connection *c, BT_Connection_Info_t *info)
{
	const device *d = &st.devices[c->device];
	*info = (BT_Connection_Info_t){ c->id, d->info.BD_ADDR, d->profiles[c->profile].channel, c->com_port, 1, 0,
		c->active ? BT_CONNECTION_ACTIVE : BT_CONNECTION_REMEMBERED, d->profiles[c->profile].type };
}

static void connection_info_ex(const connection *c, BT_Connection_Info_Ex_t *info)
{
	const device *d = &st.devices[c->device];
	*info = (BT_Connection_Info_Ex_t){ info->Size, info->Version, c->id, d->info.BD_ADDR, c->com_port, 1, 0,
		c->active ? BT_CONNECTION_ACTIVE : BT_CONNECTION_REMEMBERED, d->profiles[c->profile].type,
		info->ListHandle, c->profile };
	profile_information(&d->profiles[c->profile], &info->ProfileInfo);
}

static connection *create_connection(const BD_ADDR_t *address, int32_t type)
{
	device *d = find_device(address);
	int p = d ? find_profile(d, type) : -1;
	if (p < 0)
		return NULL;
	int32_t port = 1;
	for (int i = 0; i < st.nconnections; i++)
		if (st.connections[i].id && st.connections[i].com_port == port) {
			port++;
			i = -1;
		}
	d->info.DeviceAttributes |= BT_DEVICE_REMEMBERED;
	st.connections = realloc(st.connections, (st.nconnections + 1) * sizeof *st.connections);
	st.connections[st.nconnections] = (connection){ ++st.last_connection_id, d - st.devices, p, 0, port };
	return &st.connections[st.nconnections++];
}

int BLUETOOTH_CreateConnection(BT_Connection_Info_t *info)
{
	OPEN_OR_FAIL;
	connection *c = create_connection(&info->BD_ADDR, info->ProfileType);
	if (!c)
		return BT_ERROR_INVALID_PARAMETER;
	connection_info(c, info);
	return BT_ERROR_SUCCESS;
}

int BLUETOOTH_CreateConnectionEx(BT_Connection_Info_Ex_t *info)
{
	OPEN_OR_FAIL;
	connection *c = info->Size == sizeof *info ? create_connection(&info->BD_ADDR, info->ProfileType) : NULL;
	if (!c)
		return BT_ERROR_INVALID_PARAMETER;
	connection_info_ex(c, info);
	return BT_ERROR_SUCCESS;
}

/* Sets the connection's state, keeps its device CONNECTED while any active connection goes to it,
 * and reports the state to the connection's callback. */
static void set_active(connection *c, int active)
{
	device *d = &st.devices[c->device];
	c->active = active;
	d->info.DeviceAttributes &= ~BT_DEVICE_CONNECTED;
	for (int i = 0; i < st.nconnections; i++)
		if (st.connections[i].id && st.connections[i].active && st.connections[i].device == c->device)
			d->info.DeviceAttributes |= BT_DEVICE_CONNECTED;
	if (c->callback)
		c->callback(c->id, active, c->callback_parameter);
}

static int connect_or_disconnect(uint32_t id, int active)
{
	OPEN_OR_FAIL;
	connection *c = find_connection(id);
	if (!c)
		return BT_ERROR_INVALID_HANDLE;
	set_active(c, active);
	return BT_ERROR_SUCCESS;
}

int BLUETOOTH_Connect(uint32_t id)
{
	return connect_or_disconnect(id, 1);
}

int BLUETOOTH_Disconnect(uint32_t id)
{
	return connect_or_disconnect(id, 0);
}

int BLUETOOTH_DeleteConnection(uint32_t id)
{
	OPEN_OR_FAIL;
	connection *c = find_connection(id);
	if (!c)
		return BT_ERROR_INVALID_HANDLE;
	if (c->active)
		set_active(c, 0);
	c->id = 0;
	return BT_ERROR_SUCCESS;
}

static int connection_first(void **find, const BT_Connection_Query_t *query, connection **c)
{
	search *s;
	int result = search_first((search){ .kind = CONNECTION_SEARCH, .filter = query->ConnectionAttributes }, find, &s);
	if (result == BT_ERROR_SUCCESS)
		*c = &st.connections[s->position];
	return result;
}

int BLUETOOTH_FindFirstConnection(void **find, BT_Connection_Info_t *info, const BT_Connection_Query_t *query)
{
	OPEN_OR_FAIL;
	connection *c;
	int result = connection_first(find, query, &c);
	if (result == BT_ERROR_SUCCESS)
		connection_info(c, info);
	return result;
}

int BLUETOOTH_FindFirstConnectionEx(void **find, BT_Connection_Info_Ex_t *info, const BT_Connection_Query_t *query)
{
	OPEN_OR_FAIL;
	connection *c;
	int result = connection_first(find, query, &c);
	if (result == BT_ERROR_SUCCESS)
		connection_info_ex(c, info);
	return result;
}

int BLUETOOTH_FindNextConnection(void *find, BT_Connection_Info_t *info)
{
	OPEN_OR_FAIL;
	search *s;
	int result = search_next(find, CONNECTION_SEARCH, &s);
	if (result == BT_ERROR_SUCCESS)
		connection_info(&st.connections[s->position], info);
	return result;
}

int BLUETOOTH_FindNextConnectionEx(void **find, BT_Connection_Info_Ex_t *info)
{
	OPEN_OR_FAIL;
	search *s;
	int result = search_next(*find, CONNECTION_SEARCH, &s);
	if (result == BT_ERROR_SUCCESS)
		connection_info_ex(&st.connections[s->position], info);
	return result;
}

int BLUETOOTH_FindConnectionClose(void *find)
{
	return search_close(find, CONNECTION_SEARCH);
}

/* ---- PINs, actions and settings ---- */

static int set_pin(BT_PIN_t *pin, const BT_PIN_t *new_pin, BT_PIN_t *old_pin)
{
	OPEN_OR_FAIL;
	if (new_pin->PINLength > 16)
		return BT_ERROR_INVALID_PARAMETER;
	BT_PIN_t replaced = *pin;
	*pin = *new_pin;
	*old_pin = replaced;
	return BT_ERROR_SUCCESS;
}

int BLUETOOTH_SetIncomingPIN(const BT_PIN_t *new_pin, BT_PIN_t *old_pin)
{
	return set_pin(&st.incoming_pin, new_pin, old_pin);
}

int BLUETOOTH_SetOutgoingPIN(const BT_PIN_t *new_pin, BT_PIN_t *old_pin)
{
	return set_pin(&st.outgoing_pin, new_pin, old_pin);
}

/* The stand-in has no settings screen: it prints the settings and gives the number of lines. */
static uint32_t show_settings(void)
{
	uint32_t lines = 4;
	printf("radio: %s\nsecurity mode: %s\nincoming PIN length: %u\noutgoing PIN length: %u\n",
		st.radio_state ? "ON" : "OFF", security_names[st.security_mode],
		st.incoming_pin.PINLength, st.outgoing_pin.PINLength);
	for (int i = 0; i < st.ndevices; i++) {
		const BT_Device_Info_t *d = &st.devices[i].info;
		if (d->DeviceAttributes & BT_DEVICE_REMEMBERED) {
			const uint8_t *a = d->BD_ADDR.b;
			printf("remembered device: %02X:%02X:%02X:%02X:%02X:%02X %s\n", a[0], a[1], a[2], a[3], a[4], a[5], d->Name);
			lines++;
		}
	}
	fflush(stdout);
	return lines;
}

int BLUETOOTH_PerformAction(uint32_t action, uint32_t param1, uint32_t param2, uint32_t *return1, uint32_t *return2)
{
	OPEN_OR_FAIL;
	const uint16_t cleared = BT_DEVICE_REMEMBERED | BT_DEVICE_AUTHENTICATED | BT_DEVICE_CONNECTED;
	if (action == BT_ACTION_SHOW_SETTINGS) {
		*return1 = show_settings();
	} else if (action == BT_ACTION_DELETE_ALL_DEVICES) {
		for (int i = 0; i < st.nconnections; i++)
			if (st.connections[i].id)
				BLUETOOTH_DeleteConnection(st.connections[i].id);
		*return1 = 0;
		for (int i = 0; i < st.ndevices; i++) {
			uint16_t *attributes = &st.devices[i].info.DeviceAttributes;
			*return1 += (*attributes & cleared) != 0;
			*attributes &= ~cleared;
		}
	} else {
		return BT_ERROR_INVALID_PARAMETER;
	}
	return BT_ERROR_SUCCESS;
}

int BLUETOOTH_SetBluetoothState(uint32_t state)
{
	OPEN_OR_FAIL;
	if (state > 1)
		return BT_ERROR_INVALID_PARAMETER;
	st.radio_state = state;
	return BT_ERROR_SUCCESS;
}

int BLUETOOTH_GetBluetoothState(uint32_t *state)
{
	OPEN_OR_FAIL;
	*state = st.radio_state;
	return BT_ERROR_SUCCESS;
}

int BLUETOOTH_SetSCOConnectionState(const BD_ADDR_t *address, const uint32_t *state)
{
	OPEN_OR_FAIL;
	device *d = find_device(address);
	if (!d || *state > 1)
		return BT_ERROR_INVALID_PARAMETER;
	d->sco_state = *state;
	return BT_ERROR_SUCCESS;
}

int BLUETOOTH_GetSCOConnectionState(const BD_ADDR_t *address, uint32_t *state)
{
	OPEN_OR_FAIL;
	device *d = find_device(address);
	if (!d)
		return BT_ERROR_INVALID_PARAMETER;
	*state = d->sco_state;
	return BT_ERROR_SUCCESS;
}

int BLUETOOTH_SetSecurityMode(const uint32_t *mode)
{
	OPEN_OR_FAIL;
	if (*mode > 2)
		return BT_ERROR_INVALID_PARAMETER;
	st.security_mode = *mode;
	return BT_ERROR_SUCCESS;
}

int BLUETOOTH_GetSecurityMode(uint32_t *mode)
{
	OPEN_OR_FAIL;
	*mode = st.security_mode;
	return BT_ERROR_SUCCESS;
}

/* ---- callbacks ---- */

int BLUETOOTH_SetAuthenticationCallback(const BD_ADDR_t *address, BT_Authentication_Callback_t *callback, void **parameter)
{
	OPEN_OR_FAIL;
	device *d = find_device(address);
	if (!d)
		return BT_ERROR_INVALID_PARAMETER;
	d->callback = *callback;
	d->callback_parameter = *parameter;
	return BT_ERROR_SUCCESS;
}

int BLUETOOTH_Authentication_Callback(const BD_ADDR_t *address, const int8_t *passkey, void **parameter)
{
	OPEN_OR_FAIL;
	device *d = find_device(address);
	if (!d || !d->callback)
		return BT_ERROR_NO_KEY_AVAILABLE;
	int32_t result = d->callback(*address, *passkey, d->callback_parameter);
	if (result == BT_ERROR_SUCCESS)
		d->info.DeviceAttributes |= BT_DEVICE_AUTHENTICATED;
	return result;
}

int BLUETOOTH_SetConnectionCallback(const uint32_t *id, BT_Connection_Callback_t *callback, void **parameter)
{
	OPEN_OR_FAIL;
	connection *c = find_connection(*id);
	if (!c)
		return BT_ERROR_INVALID_HANDLE;
	c->callback = *callback;
	c->callback_parameter = *parameter;
	return BT_ERROR_SUCCESS;
}

void BLUETOOTH_Connection_Callback(const uint32_t *id, const int32_t *state, void **parameter)
{
	connection *c = find_connection(*id);
	if (c && c->callback)
		c->callback(c->id, *state, c->callback_parameter);
}
