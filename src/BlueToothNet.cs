/*
 * Exposes a native Bluetooth library, BLUETOOTH.dll, to managed code through platform invoke.
 * Groups of constants give command codes, result codes, states and flag bits. Value structs mirror
 * native records, and explicit-layout structs overlay alternative views at offset 0, as C unions
 * do. Private extern declarations bind each native export, and public instance wrappers of
 * matching names pass their arguments straight through and return the native result unchanged,
 * with no instance state of their own. The search wrappers imply a call order: a FindFirst* call
 * writes a handle through its ref IntPtr, and the matching FindNext* and Find*Close calls then
 * take that handle back.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;

namespace BluetoothNet
{
	/// <summary>
	/// The wrappers are instance methods but read no fields, so any instance works and several
	/// instances behave the same; the only shared state is the public static fields below.
	/// </summary>
	public class BlueToothNet
	{
		#region Public Constants

			/// <summary>
			/// Command codes run consecutively from 0 to 23 as bytes. They share numeric values
			/// with the result codes further down (PING and BT_ERROR are both 0), so a bare byte
			/// doesn't say which group it belongs to.
			/// </summary>
			public const byte  PING                            = 0;
			public const byte  BT_FIND_FIRST_DEVICE            = 1;
			public const byte  BT_FIND_NEXT_DEVICE             = 2;
			public const byte  BT_FIND_DEVICE_CLOSE            = 3;
			public const byte  BT_FIND_FIRST_SERVICE           = 4;
			public const byte  BT_FIND_NEXT_SERVICE            = 5;
			public const byte  BT_FIND_SERVICE_CLOSE           = 6;
			public const byte  BT_FIND_FIRST_CONNECTION        = 7;
			public const byte  BT_FIND_NEXT_CONNECTION         = 8;
			public const byte  BT_FIND_CONNECTION_CLOSE        = 9;
			public const byte  BT_CREATE_CONNECTION            = 10;
			public const byte  BT_DELETE_CONNECTION            = 11;
			public const byte  BT_CONNECT                      = 12;
			public const byte  BT_DISCONNECT                   = 13;
			public const byte  BT_SET_AUTHENTICATION_CALLBACK  = 14;
			public const byte  BT_SET_CONNECTION_CALLBACK      = 15;
			public const byte  BT_FIND_LOCAL_DEVICE            = 16;
			public const byte  BT_SET_INCOMING_PIN             = 17;
			public const byte  BT_SET_OUTGOING_PIN             = 18;
			public const byte  BT_PERFORM_ACTION               = 19;
			public const byte  BT_SET_SECURITY_MODE            = 20;
			public const byte  BT_GET_SECURITY_MODE            = 21;
			public const byte  BT_SET_SCO_CONNECTION_STATE     = 22;
			public const byte  BT_GET_SCO_CONNECTION_STATE     = 23;

			// Maximum message data size.
			public const int  MAX_MSG_SIZE  = 1024;

			// Maximum name length supported.
			public const int  MAX_NAME_LENGTH  = 248;

			// Maximum (displayable) name size.  (Don't forget the NULL byte.)
			public const int  BLUETOOTH_MAX_NAME_SIZE  = 249;

			/************************************************************\
			* Bluetooth Error Codes
			\************************************************************/
			public const byte  BT_ERROR                     = 0;
			/// <summary>
			/// In this set 0 is BT_ERROR and success is 1, so a zero result must not be read as
			/// success the way many C APIs use it.
			/// </summary>
			public const byte  BT_ERROR_SUCCESS             = 1;
			public const byte  BT_ERROR_INVALID_PARAMETER   = 2;
			public const byte  BT_ERROR_INVALID_HANDLE      = 3;
			public const byte  BT_ERROR_NO_MORE             = 4;
			public const byte  BT_ERROR_MSG_SEND            = 5;
			public const byte  BT_ERROR_MSG_RECEIVE         = 6;
			public const byte  BT_ERROR_NO_COM_PORT         = 7;
			public const byte  BT_ERROR_BTEXP_NOT_RUNNING   = 8;
			public const byte  BT_ERROR_NO_KEY_AVAILABLE    = 9;

			/************************************************************\
			* Bluetooth Device States.
			\************************************************************/
			public const byte  BT_DEVICE_STATE_OFF  = 0;
			/// <summary>
			/// Off is 0 and on is 1; these are bytes, while SetBluetoothState and GetBluetoothState
			/// carry the state as a uint, so the value is widened on the way in.
			/// </summary>
			public const byte  BT_DEVICE_STATE_ON   = 1;

			/************************************************************\
			* Bluetooth SCO Connection States.
			\************************************************************/
			public const byte  BT_SCO_STATE_DISCONNECTED  = 0;
			/// <summary>
			/// The SCO states 0 and 1 are bytes, but the SCO wrappers and
			/// BT_Set_SCO_Connection_State_To_BTE_t.State use uint, so compare after widening.
			/// </summary>
			public const byte  BT_SCO_STATE_CONNECTED     = 1;

			/************************************************************\
			* Bluetooth Actions.
			\************************************************************/
			public const uint  BT_ACTION_SHOW_SETTINGS        = 0x00000001;
			/// <summary>
			/// Each action is a distinct single bit, and the uint type matches the Action argument
			/// of PerformAction and BT_Perform_Action_To_BTE_t.Action.
			/// </summary>
			public const uint  BT_ACTION_DELETE_ALL_DEVICES   = 0x00000002;

			/************************************************************\
			* Bluetooth Device Types.
			\************************************************************/
			public const uint  BT_DEVICE_NONE           = 0x00000001;
			/// <summary>
			/// Each device type is one bit, so they can be ORed together: AUTHENTICATED | CONNECTED
			/// is 0x0002 | 0x0008 = 0x000A. BT_DEVICE_ALL is bit 15 (0x8000), so every value still
			/// fits in the UInt16 DeviceAttributes fields of the query structs.
			/// </summary>
			public const uint  BT_DEVICE_AUTHENTICATED  = 0x00000002;
			public const uint  BT_DEVICE_REMEMBERED     = 0x00000004;
			public const uint  BT_DEVICE_CONNECTED      = 0x00000008;
			public const uint  BT_DEVICE_ALL            = 0x00008000;

			/************************************************************\
			* Bluetooth Connection Types.
			\************************************************************/
			public const byte  BT_CONNECTION_NONE        = 0;
			/// <summary>
			/// These are sequential values, not bit flags, although ALL (3) happens to equal
			/// REMEMBERED | ACTIVE (1 | 2).
			/// </summary>
			public const byte  BT_CONNECTION_REMEMBERED  = 1;
			public const byte  BT_CONNECTION_ACTIVE      = 2;
			public const byte  BT_CONNECTION_ALL         = 3;

			/************************************************************\
			* Bluetooth Message Information
			\************************************************************/
			// The size of the data header on messages going to stack. sizeof(Non_AL_UNPARSED_HCI_PACKET___)
			public const byte  MESSAGE_TO_BTE_HEADER_SIZE    = 12;

			// The size of the data header on messages coming from the stack. sizeof(DataCallbackIndication_t)
			public const byte  MESSAGE_FROM_BTE_HEADER_SIZE  = 4;

			/// <summary>
			/// Static, so one value is shared by every BlueToothNet instance and every thread. The
			/// wrappers take their search handles as parameters rather than reading these.
			/// </summary>
			public static IntPtr  BT_Device_Find;

			public static IntPtr  BT_Service_Find;

			public static IntPtr  BT_Connection_Find;

			/// <summary>
			/// Same uint type as the ConnectionID parameters of Connect, Disconnect and
			/// DeleteConnection.
			/// </summary>
			public static uint  BT_Connection_ID;

		#endregion

		#region Public Structures

		/************************************************************\
		* Bluetooth Callback Data Information
		\************************************************************/
		[StructLayout(LayoutKind.Explicit)]
		public struct CallbackData
		{
			/// <summary>
			/// Both fields start at offset 0, so writing ConnectionID overwrites the first four
			/// address bytes, and writing BD_ADDR overwrites ConnectionID. Only one view holds a
			/// meaningful value at a time.
			/// </summary>
			[FieldOffset(0)]
			public BD_ADDR_t  BD_ADDR;
			[FieldOffset(0)]
			public uint  ConnectionID;
		}

		/// <summary>
		/// Without a StructLayout attribute a C# struct is laid out sequentially, so these six
		/// bytes sit in declaration order with no padding, BD_ADDR0 first.
		/// </summary>
		public struct BD_ADDR_t
		{
			public byte  BD_ADDR0;
			public byte  BD_ADDR1;
			public byte  BD_ADDR2;
			public byte  BD_ADDR3;
			public byte  BD_ADDR4;
			public byte  BD_ADDR5;
		}

		/// <summary>
		/// Under default interop marshaling each bool becomes a four-byte Win32 BOOL, so the
		/// marshaled size and offsets differ from the one-byte managed bools.
		/// </summary>
		public struct BTHIDProfileInfo_t
		{
			public uint  L2CAPControlChannel;
			public uint  L2CAPInterruptChannel;
			public byte  DeviceSubclass;
			public bool  VirtualCableSupported;
			public bool  DeviceAutomaticReconnect;
			public bool  DeviceNormallyConnectable;
		}

		/// <summary>
		/// UseActiveSync marshals as a four-byte BOOL by default, like the bools in
		/// BTHIDProfileInfo_t.
		/// </summary>
		public struct BTSerialPortProfileInfo_t
		{
			public uint  RFCOMMServerPort;
			public bool  UseActiveSync;
		}

		/// <summary>
		/// Holds managed references (an array, a delegate and an array of further entries), so this
		/// struct is not blittable and can't be overlaid in an explicit-layout union.
		/// </summary>
		public struct BT_Authentication_Callback_Data_t
		{
			public BD_ADDR_t BD_ADDR;
			public System.Array CallbackParameter;
			public BT_Authentication_Callback_t AuthenticationCallback;

			public BT_Authentication_Callback_Data_t[] NextAuthenticationCallbackData;
		}

		/// <summary>
		/// When a delegate of this type is handed to native code, the managed side must keep it
		/// referenced for as long as native code may call it; otherwise the garbage collector can
		/// reclaim it.
		/// </summary>
		public delegate int BT_Authentication_Callback_t(BD_ADDR_t BD_ADDR, sbyte Passkey, IntPtr CallbackParameter);

		/// <summary>
		/// Pairs the kind of callback with a connection state and a CallbackData union, whose
		/// address or connection-ID view fits that kind.
		/// </summary>
		public struct BT_Callback_Notify_Data_t
		{
			public BT_Callback_Type CallbackType;
			public bool ConnectionState;
			private CallbackData _callbackdata;
		}

		/// <summary>
		/// Password is a single signed byte, the same type as the Passkey parameter of
		/// BT_Authentication_Callback_t.
		/// </summary>
		public struct BT_Callback_Reply_Data_t
		{
			public bool Success;
			public sbyte Password;
		}


		/************************************************************\
		* Bluetooth Callback Types.
		\************************************************************/
		public enum BT_Callback_Type
		{
			/// <summary>
			/// Underlying values are 0 for authentication and 1 for connection.
			/// </summary>
			BT_AUTHENTICATION_CALLBACK,
			BT_CONNECTION_CALLBACK
		}

		public struct BT_Connection_Callback_Data_t
		{
			public uint ConnectionID;
			public BT_Connection_Callback_List_t ConnectionCallbackList;

			/// <summary>
			/// Further entries are held as an array of the same struct, so each entry can lead on
			/// to more.
			/// </summary>
			public BT_Connection_Callback_Data_t[] NextConnectionCallbackData;
		}

		public struct BT_Connection_Callback_List_t
		{
			public BT_Connection_Callback_t ConnectionCallback;
			public Array CallbackParameter;

			/// <summary>
			/// The chain continues through an array of the same struct, as in
			/// BT_Connection_Callback_Data_t.
			/// </summary>
			public BT_Connection_Callback_List_t[] NextConnectionCallback;
		}

		/// <summary>
		/// The same lifetime rule as BT_Authentication_Callback_t applies: the delegate must stay
		/// referenced while native code can invoke it.
		/// </summary>
		public delegate void BT_Connection_Callback_t(uint ConnectionID, bool ConnectionState, IntPtr CallbackParameter);

		/// <summary>
		/// The extended connection record adds Size and Version header fields, a list handle and
		/// index, and a profile union that the non-Ex BT_Connection_Info_t lacks.
		/// </summary>
		public struct BT_Connection_Info_Ex_t
		{
			public uint Size;
			public uint Version;
			public uint ConnectionID;
			public BD_ADDR_t BD_ADDR;
			/// <summary>
			/// Signed, unlike the unsigned ID and port fields around it.
			/// </summary>
			public Int32 LocalCOMPort;
			public byte MajorVersion;
			public byte MinorVersion;
			public UInt16 ConnectionAttributes;
			/// <summary>
			/// An enum with no declared base type is a four-byte int, so this field takes four
			/// bytes and is aligned to four.
			/// </summary>
			public BT_Profile_Type ProfileType;
			public IntPtr ListHandle;
			public uint ListIndex;
			/// <summary>
			/// The union doesn't record which view is valid; ProfileType, next to it in this
			/// struct, is the only field here that tells serial-port data from HID data.
			/// </summary>
			public ProfileInformation _profileinformation;
		}

		/// <summary>
		/// The older connection record carries an RFCOMMPort field instead of the Ex header, list
		/// fields and profile union.
		/// </summary>
		public struct BT_Connection_Info_t
		{
			public uint ConnectionID;
			public BD_ADDR_t BD_ADDR;
			public uint RFCOMMPort;
			public Int32 LocalCOMPort;
			public byte MajorVersion;
			public byte MinorVersion;
			public UInt16 ConnectionAttributes;
			public BT_Profile_Type ProfileType;
		}

		public struct BT_Connection_Query_t
		{
			public UInt16 ConnectionAttributes;
		}

		/// <summary>
		/// Bundles three indexes, two counts and two raw list pointers with a connection query. The
		/// IntPtr fields are copied as plain values and never followed by the marshaler.
		/// </summary>
		public struct BT_Connection_Save_t
		{
			public uint index1;
			public uint index2;
			public uint index3;
			public uint numDevices;
			public uint numFavorites;
			public IntPtr RemoteDeviceList;
			public IntPtr FavoriteDeviceList;
			public BT_Connection_Query_t ConnectionQuery;
		}

		/************************************************************\
		* Bluetooth device types.
		\************************************************************/
		public enum BT_DeviceType_t
		{
			/// <summary>
			/// bdAll is 0 and bdHID is 1.
			/// </summary>
			bdAll,
			bdHID
		}


		public struct BT_Device_Info_t
		{
			public BD_ADDR_t BD_ADDR;
			public Class_of_Device_t ClassOfDevice;
			public UInt16 DeviceAttributes;
			/// <summary>
			/// 249 bytes is MAX_NAME_LENGTH (248) plus one byte for the terminating null, the same
			/// as BLUETOOTH_MAX_NAME_SIZE. The buffer is held inline, so CommandData can overlap it.
			/// </summary>
			public BT_Name_t Name;
		}

		/// <summary>
		/// InlineArray repeats the single byte field 249 times in place, so BT_Name_t is exactly
		/// BLUETOOTH_MAX_NAME_SIZE bytes with no managed array behind it, and it can be indexed
		/// like a span (name[i]).
		/// </summary>
		[System.Runtime.CompilerServices.InlineArray(BLUETOOTH_MAX_NAME_SIZE)]
		public struct BT_Name_t
		{
			/// <summary>
			/// The only declared element; the InlineArray attribute supplies the other 248 bytes.
			/// </summary>
			private byte Name0;
		}

		/// <summary>
		/// Sequential layout pads this record: Size at 0, Version at 4, one pad byte,
		/// DeviceAttributes at 6, InquiryTimeout at 8, three pad bytes, and DeviceType at 12, which
		/// makes 16 bytes in all.
		/// </summary>
		public struct BT_Device_Query_Ex_t
		{
			public uint Size;
			public byte Version;
			public UInt16 DeviceAttributes;
			public byte InquiryTimeout;
			public BT_DeviceType_t DeviceType;
		}

		/// <summary>
		/// Laid out as DeviceAttributes at 0 and InquiryTimeout at 2, then padded to 4 bytes so the
		/// size stays a multiple of the UInt16 alignment.
		/// </summary>
		public struct BT_Device_Query_t
		{
			public UInt16 DeviceAttributes;
			public byte InquiryTimeout;
		}

		/// <summary>
		/// Pairs an extended query with a position and a count.
		/// </summary>
		public struct BT_Device_Save_t
		{
			public BT_Device_Query_Ex_t DeviceQueryEx;
			public uint index;
			public uint numDevices;
		}

		/// <summary>
		/// Each close or next request record here wraps one search handle by value, just as the
		/// FindNext* and Find*Close wrappers take the handle.
		/// </summary>
		public struct BT_Find_Connection_Close_To_BTE_t
		{
			public IntPtr ConnectionFind;
		}

		public struct BT_Find_Device_Close_To_BTE_t
		{
			public IntPtr DeviceFind;
		}

		/// <summary>
		/// Carries both the search handle and the first record, mirroring FindFirstConnectionEx,
		/// which yields both; the Next result struct below carries only the record.
		/// </summary>
		public struct BT_Find_First_Connection_From_BTE_t
		{
			public IntPtr ConnectionFind;
			public BT_Connection_Info_Ex_t ConnectionInfo;
		}

		public struct BT_Find_First_Connection_To_BTE_t
		{
			public BT_Connection_Query_t ConnectionQuery;
		}

		public struct BT_Find_First_Device_From_BTE_t
		{
			public IntPtr DeviceFind;
			public BT_Device_Info_t DeviceInfo;
		}

		public struct BT_Find_First_Device_To_BTE_t
		{
			public BT_Device_Query_Ex_t DeviceQuery;
		}

		public struct BT_Find_First_Service_From_BTE_t
		{
			public IntPtr ServiceFind;
			public BT_Service_Info_Ex_t ServiceInfo;
		}

		/// <summary>
		/// Service is typed with the SDP element-type enum, so it holds a type tag and not a UUID
		/// value.
		/// </summary>
		public struct BT_Find_First_Service_To_BTE_t
		{
			public BT_Service_Query_t ServiceQuery;
			public SDP_Data_Element_Type_t Service;
		}

		public struct BT_Find_Local_Device_From_BTE_t
		{
			public BT_Device_Info_t DeviceInfo;
		}

		public struct BT_Find_Next_Connection_From_BTE_t
		{
			public BT_Connection_Info_Ex_t ConnectionInfo;
		}

		public struct BT_Find_Next_Connection_To_BTE_t
		{
			public IntPtr ConnectionFind;
		}

		public struct BT_Find_Next_Device_From_BTE_t
		{
			public BT_Device_Info_t DeviceInfo;
		}

		public struct BT_Find_Next_Device_To_BTE_t
		{
			public IntPtr DeviceFind;
		}

		public struct BT_Find_Next_Service_From_BTE_t
		{
			public BT_Service_Info_Ex_t ServiceInfo;
		}

		public struct BT_Find_Next_Service_To_BTE_t
		{
			public IntPtr ServiceFind;
		}

		public struct BT_Find_Service_Close_To_BTE_t
		{
			public IntPtr ServiceFind;
		}

		public struct BT_Get_SCO_Connection_State_From_BTE_t
		{
			public uint State;
		}

		/// <summary>
		/// Sixteen bytes with no terminator of their own, so BT_PIN_t keeps a length beside them.
		/// </summary>
		public struct BT_PIN_Code_t
		{
			public byte PIN_Code0;
			public byte PIN_Code1;
			public byte PIN_Code2;
			public byte PIN_Code3;
			public byte PIN_Code4;
			public byte PIN_Code5;
			public byte PIN_Code6;
			public byte PIN_Code7;
			public byte PIN_Code8;
			public byte PIN_Code9;
			public byte PIN_Code10;
			public byte PIN_Code11;
			public byte PIN_Code12;
			public byte PIN_Code13;
			public byte PIN_Code14;
			public byte PIN_Code15;
		}

		public struct BT_PIN_t
		{
			/// <summary>
			/// A uint count kept separately from the sixteen code bytes.
			/// </summary>
			public uint PINLength;
			public BT_PIN_Code_t PINCode;
		}

		public struct BT_Perform_Action_From_BTE_t
		{
			public uint Return1;
			public uint Return2;
		}

		/// <summary>
		/// Three uints, matching the Action, Param1 and Param2 arguments of PerformAction;
		/// BT_Perform_Action_From_BTE_t matches its Return1 and Return2.
		/// </summary>
		public struct BT_Perform_Action_To_BTE_t
		{
			public uint Action;
			public uint Param1;
			public uint Param2;
		}

		/************************************************************\
		* Bluetooth profile types.
		\************************************************************/
		public enum BT_Profile_Type
		{
			/// <summary>
			/// SPP is 0, the following profiles count up to HID_DEVICE at 10, and UNKNOWN is
			/// explicitly -1, so the int enum can hold a negative value.
			/// </summary>
			BT_PROFILE_SPP,
			BT_PROFILE_DUN,
			BT_PROFILE_FAX,
			BT_PROFILE_LAN,
			BT_PROFILE_FILE_TRANSFER,
			BT_PROFILE_HEADSET,
			BT_PROFILE_HEADSET_AUDIO_GATEWAY,
			BT_PROFILE_HANDS_FREE,
			BT_PROFILE_HANDS_FREE_AUDIO_GATEWAY,
			BT_PROFILE_HID_HOST,
			BT_PROFILE_HID_DEVICE,
			BT_PROFILE_UNKNOWN = -1
		}

		/************************************************************\
		* Bluetooth security modes.
		\************************************************************/
		public enum BT_Security_Mode_Type
		{
			/// <summary>
			/// The values are 0, 1 and 2 in this order, which is what crosses to native code,
			/// because SetSecurityMode and GetSecurityMode pass this enum by ref.
			/// </summary>
			BTP_SECURITYMODE_NONE,
			BTP_SECURITYMODE_AUTHENTICATE,
			BTP_SECURITYMODE_AUTHENTICATE_AND_ENCRYPT
		}

		public struct BT_Security_Mode_t
		{
			public BT_Security_Mode_Type SecurityMode;
		}

		/************************************************************\
		* Bluetooth Service Information Structures
		\************************************************************/
		public struct BT_Service_Info_Ex_t
		{
			/// <summary>
			/// Size and Version form the same header as in BT_Connection_Info_Ex_t.
			/// </summary>
			public uint Size;
			public uint Version;
			public BT_Profile_Type ProfileType;
			public byte MajorVersion;
			public byte MinorVersion;
			/// <summary>
			/// Stored inline as 249 bytes through BT_Name_t, so this struct stays free of managed
			/// references.
			/// </summary>
			public BT_Name_t ServiceName;
			public uint ListIndex;
			public ProfileInformation _profileinformation;
		}

		/// <summary>
		/// Unlike BT_Service_Info_Ex_t, the name here is a managed byte array, so the struct isn't
		/// blittable and each call copies it to and from the inline native buffer.
		/// </summary>
		public struct BT_Service_Info_t
		{
			public BT_Profile_Type ProfileType;
			public byte MajorVersion;
			public byte MinorVersion;
			/// <summary>
			/// ByValArray with SizeConst 249 makes the marshaler lay out the array as 249 bytes
			/// inside the native struct, not as a pointer.
			/// </summary>
			[MarshalAs(UnmanagedType.ByValArray, SizeConst=BLUETOOTH_MAX_NAME_SIZE)]
			public Byte[] ServiceName;
			public uint RFCOMMPort;
		}

		/// <summary>
		/// Service is a raw pointer, so the marshaler never follows it; the caller has to supply
		/// unmanaged memory for whatever it points to, for example from Marshal.AllocHGlobal, and
		/// keep it valid for the call.
		/// </summary>
		public struct BT_Service_Query_t
		{
			public BD_ADDR_t BD_ADDR;
			public UInt16 NumberServiceUUID;
			public IntPtr Service;
		}

		public struct BT_Service_Save_t
		{
			public BT_Service_Query_t ServiceQuery;
			public uint index;
			public uint numProfiles;
			public IntPtr RemoteProfileList;
		}

		/// <summary>
		/// NotifyMsgQueue is passed as an untyped native handle value.
		/// </summary>
		public struct BT_Set_Connection_Callback_to_BTE_t
		{
			public uint ConnectionID;
			public IntPtr NotifyMsgQueue;
		}

		/// <summary>
		/// State is a uint, while the BT_SCO_STATE_* constants are bytes.
		/// </summary>
		public struct BT_Set_SCO_Connection_State_To_BTE_t
		{
			public BD_ADDR_t BD_ADDR;
			public uint State;
		}

		/// <summary>
		/// Three bytes in declaration order with no padding.
		/// </summary>
		public struct Class_of_Device_t
		{
			public byte Class_of_Device0;
			public byte Class_of_Device1;
			public byte Class_of_Device2;
		}

		/************************************************************\
		* Bluetooth Command Data Information
		\************************************************************/
		[StructLayout(LayoutKind.Explicit)]
		public struct CommandData
		{
			/// <summary>
			/// Every view starts at offset 0, so the union is as large as its largest member, and
			/// writing one view overwrites the bytes of the others. The reader must know from the
			/// command which view to use. Every member is free of managed references, which
			/// explicit overlap requires.
			/// </summary>
			[FieldOffset(0)]
			public BT_Find_First_Device_From_BTE_t FirstDeviceData;
			[FieldOffset(0)]
			public BT_Find_Next_Device_From_BTE_t NextDeviceData;
			[FieldOffset(0)]
			public BT_Find_First_Service_From_BTE_t FirstServiceData;
			[FieldOffset(0)]
			public BT_Find_Next_Service_From_BTE_t NextServiceData;
			[FieldOffset(0)]
			public BT_Find_First_Connection_From_BTE_t FirstConnectionData;
			[FieldOffset(0)]
			public BT_Find_Next_Connection_From_BTE_t NextConnectionData;
			[FieldOffset(0)]
			public BT_Find_Local_Device_From_BTE_t LocalDeviceData;
			[FieldOffset(0)]
			public BT_Get_SCO_Connection_State_From_BTE_t SCOConnectionData;
			[FieldOffset(0)]
			public BT_Connection_Info_Ex_t ConnectionInfo;
			[FieldOffset(0)]
			public BT_PIN_t PINData;
			[FieldOffset(0)]
			public BT_Perform_Action_From_BTE_t ActionResult;
			[FieldOffset(0)]
			public BT_Security_Mode_t SecurityModeData;
		}

		/************************************************************\
		* Bluetooth Message Structures
		\************************************************************/
		public struct Message_From_BTE_t
		{
			/// <summary>
			/// With 4-byte pointers, Result fills offset 0 and _commanddata starts at 4, matching
			/// MESSAGE_FROM_BTE_HEADER_SIZE. The offset follows CommandData's alignment, which
			/// includes IntPtr fields, so it depends on IntPtr.Size.
			/// </summary>
			public int Result;
			public CommandData _commanddata;
		}

		public struct Message_To_BTE_t
		{
			/// <summary>
			/// The command constants are bytes and widen implicitly to this int. With 4-byte
			/// pointers, Command, ResponseQueueHandle and ProcessID sit at 0, 4 and 8, so
			/// _commanddata begins at 12, matching MESSAGE_TO_BTE_HEADER_SIZE. The offset depends
			/// on IntPtr.Size.
			/// </summary>
			public int Command;
			public IntPtr ResponseQueueHandle;
			public uint ProcessID;
			public CommandData _commanddata;
		}

		[StructLayout(LayoutKind.Explicit)]
		public struct ProfileInformation
		{
			/// <summary>
			/// Both profile views start at offset 0, so the HID view's first field shares its bytes
			/// with RFCOMMServerPort.
			/// </summary>
			[FieldOffset(0)]
			public BTSerialPortProfileInfo_t RemoteSerialPortProfileInfo;
			[FieldOffset(0)]
			public BTHIDProfileInfo_t RemoteHIDProfileInfo;
		}

		/// <summary>
		/// Values count up from deNIL at 0, so for example deTextString is 12, deUUID_16 is 15 and
		/// deAlternative is 19.
		/// </summary>
		public enum SDP_Data_Element_Type_t
		{
			deNIL,
			deNULL,
			deUnsignedInteger1Byte,
			deUnsignedInteger2Bytes,
			deUnsignedInteger4Bytes,
			deUnsignedInteger8Bytes,
			deUnsignedInteger16Bytes,
			deSignedInteger1Byte,
			deSignedInteger2Bytes,
			deSignedInteger4Bytes,
			deSignedInteger8Bytes,
			deSignedInteger16Bytes,
			deTextString,
			deBoolean,
			deURL,
			deUUID_16,
			deUUID_32,
			deUUID_128,
			deSequence,
			deAlternative
		}

		/// <summary>
		/// The type tag decides which UUID_Value view to read: deUUID_16 (15) means UUID_16,
		/// deUUID_32 (16) means UUID_32, and deUUID_128 (17) means UUID_128.
		/// </summary>
		public struct SDP_UUID_Entry_t
		{
			public SDP_Data_Element_Type_t SDP_Data_Element_Type;
			public UUID_Value value;
		}

		public struct UUID_128_t
		{
			public byte UUID_Byte0;
			public byte UUID_Byte1;
			public byte UUID_Byte2;
			public byte UUID_Byte3;
			public byte UUID_Byte4;
			public byte UUID_Byte5;
			public byte UUID_Byte6;
			public byte UUID_Byte7;
			public byte UUID_Byte8;
			public byte UUID_Byte9;
			public byte UUID_Byte10;
			public byte UUID_Byte11;
			public byte UUID_Byte12;
			public byte UUID_Byte13;
			public byte UUID_Byte14;
			public byte UUID_Byte15;
		}

		public struct UUID_16_t
		{
			public byte UUID_Byte0;
			public byte UUID_Byte1;
		}

		public struct UUID_32_t
		{
			public byte UUID_Byte0;
			public byte UUID_Byte1;
			public byte UUID_Byte2;
			public byte UUID_Byte3;
		}
		/// <summary>
		/// The union is 16 bytes, the size of UUID_128_t. Assigning UUID_16 writes only bytes 0 and
		/// 1, so if a 128-bit UUID was stored before, bytes 2 to 15 keep their old contents.
		/// </summary>
		[StructLayout(LayoutKind.Explicit)]
		public struct UUID_Value
		{
			[FieldOffset(0)]
			public UUID_16_t UUID_16;
			[FieldOffset(0)]
			public UUID_32_t UUID_32;
			[FieldOffset(0)]
			public UUID_128_t UUID_128;
		}

		#endregion

		#region Import Functions

		/// <summary>
		/// The DLL is loaded and each export is bound on its first call. A missing DLL raises
		/// DllNotFoundException and a missing export raises EntryPointNotFoundException, both at
		/// call time. The bool return is marshaled from a four-byte Win32 BOOL by default.
		/// </summary>
		[DllImport("BLUETOOTH.dll")]
		private extern static bool BLUETOOTH_Open();

		[DllImport("BLUETOOTH.dll")]
		private extern static void BLUETOOTH_Close();

		/// <summary>
		/// A ref struct argument goes to native code as a pointer. Blittable structs are pinned in
		/// place, while others are copied to native memory and copied back after the call.
		/// </summary>
		[DllImport("BLUETOOTH.dll")]
		private extern static int BLUETOOTH_FindLocalDevice(ref BT_Find_Local_Device_From_BTE_t DeviceInfo);

		[DllImport("BLUETOOTH.dll")]
		private extern static int BLUETOOTH_FindFirstDevice(ref IntPtr DeviceFind, ref BT_Device_Info_t DeviceInfo, ref BT_Device_Query_t DeviceQuery);

		[DllImport("BLUETOOTH.dll")]
		private extern static int BLUETOOTH_FindFirstDeviceEx(ref IntPtr DeviceFind, ref BT_Device_Info_t DeviceInfo, ref BT_Device_Query_Ex_t DeviceQuery);

		/// <summary>
		/// The handle goes by value here, so native code can't change the caller's variable.
		/// </summary>
		[DllImport("BLUETOOTH.dll")]
		private extern static int BLUETOOTH_FindNextDevice(IntPtr DeviceFind, ref BT_Device_Info_t DeviceInfo);

		[DllImport("BLUETOOTH.dll")]
		private extern static int BLUETOOTH_FindDeviceClose(IntPtr DeviceFind);

		[DllImport("BLUETOOTH.dll")]
		private extern static int BLUETOOTH_FindFirstService(ref IntPtr ServiceFind, ref BT_Service_Info_t ServiceInfo, ref BT_Service_Query_t ServiceQuery);

		[DllImport("BLUETOOTH.dll")]
		private extern static int BLUETOOTH_FindFirstServiceEx(ref IntPtr ServiceFind, ref BT_Service_Info_Ex_t ServiceInfo, ref BT_Service_Query_t ServiceQuery);

		[DllImport("BLUETOOTH.dll")]
		private extern static int BLUETOOTH_FindNextService(IntPtr ServiceFind, ref BT_Service_Info_t ServiceInfo);

		[DllImport("BLUETOOTH.dll")]
		private extern static int BLUETOOTH_FindNextServiceEx(IntPtr ServiceFind, ref BT_Service_Info_Ex_t ServiceInfo);

		[DllImport("BLUETOOTH.dll")]
		private extern static int BLUETOOTH_FindServiceClose(IntPtr ServiceFind);

		[DllImport("BLUETOOTH.dll")]
		private extern static int BLUETOOTH_FindFirstConnection(ref IntPtr ConnectionFind, ref BT_Connection_Info_t ConnectionInfo, ref BT_Connection_Query_t ConnectionQuery);

		[DllImport("BLUETOOTH.dll")]
		private extern static int BLUETOOTH_FindFirstConnectionEx(ref IntPtr ConnectionFind, ref BT_Connection_Info_Ex_t ConnectionInfoEx, ref BT_Connection_Query_t ConnectionQuery);

		[DllImport("BLUETOOTH.dll")]
		private extern static int BLUETOOTH_FindNextConnection(IntPtr ConnectionFind, ref BT_Connection_Info_t ConnectionInfo);

		/// <summary>
		/// Unlike FindNextConnection, this takes the handle by ref, so the native side receives the
		/// variable's address and can write a new value back into it.
		/// </summary>
		[DllImport("BLUETOOTH.dll")]
		private extern static int BLUETOOTH_FindNextConnectionEx(ref IntPtr ConnectionFind, ref BT_Connection_Info_Ex_t ConnectionInfo);

		[DllImport("BLUETOOTH.dll")]
		private extern static int BLUETOOTH_FindConnectionClose(IntPtr ConnectionFind);

		[DllImport("BLUETOOTH.dll")]
		private extern static int BLUETOOTH_CreateConnection(ref BT_Connection_Info_t ConnectionInfo);

		[DllImport("BLUETOOTH.dll")]
		private extern static int BLUETOOTH_CreateConnectionEx(ref BT_Connection_Info_Ex_t ConnectionInfo);

		[DllImport("BLUETOOTH.dll")]
		private extern static int BLUETOOTH_DeleteConnection(uint ConnectionID);

		[DllImport("BLUETOOTH.dll")]
		private extern static int BLUETOOTH_Connect(uint ConnectionID);

		[DllImport("BLUETOOTH.dll")]
		private extern static int BLUETOOTH_Disconnect(uint ConnectionID);

		[DllImport("BLUETOOTH.dll")]
		private extern static int BLUETOOTH_SetIncomingPIN(ref BT_PIN_t NewPIN, ref BT_PIN_t OldPIN);

		[DllImport("BLUETOOTH.dll")]
		private extern static int BLUETOOTH_SetOutgoingPIN(ref BT_PIN_t NewPIN, ref BT_PIN_t OldPIN);

		[DllImport("BLUETOOTH.dll")]
		private extern static int BLUETOOTH_PerformAction(uint Action, uint Param1, uint Param2, ref uint Return1, ref uint Return2);

		[DllImport("BLUETOOTH.dll")]
		private extern static int BLUETOOTH_SetBluetoothState(uint BluetoothState);

		[DllImport("BLUETOOTH.dll")]
		private extern static int BLUETOOTH_GetBluetoothState(ref uint BluetoothState);

		[DllImport("BLUETOOTH.dll")]
		private extern static int BLUETOOTH_SetSCOConnectionState(ref BD_ADDR_t BD_ADDR, ref uint ConnectionState);

		[DllImport("BLUETOOTH.dll")]
		private extern static int BLUETOOTH_GetSCOConnectionState(ref BD_ADDR_t BD_ADDR, ref uint ConnectionState);

		[DllImport("BLUETOOTH.dll")]
		private extern static int BLUETOOTH_SetSecurityMode(ref BT_Security_Mode_Type SecurityMode);

		[DllImport("BLUETOOTH.dll")]
		private extern static int BLUETOOTH_GetSecurityMode(ref BT_Security_Mode_Type SecurityMode);

		/// <summary>
		/// The delegate argument is passed by ref, so native code receives a pointer to the
		/// marshaled function pointer rather than the function pointer itself.
		/// </summary>
		[DllImport("BLUETOOTH.dll")]
		private extern static int BLUETOOTH_SetAuthenticationCallback(ref BD_ADDR_t BD_ADDR, ref BT_Authentication_Callback_t AuthenticationCallback, ref IntPtr CallbackParameter);

		[DllImport("BLUETOOTH.dll")]
		private extern static int BLUETOOTH_SetConnectionCallback(ref uint ConnectionID, ref BT_Connection_Callback_t ConnectionCallback, ref IntPtr CallbackParameter);


		[DllImport("BLUETOOTH.dll")]
		private extern static int BLUETOOTH_Authentication_Callback(ref BD_ADDR_t BD_ADDR, ref sbyte PassKey, ref IntPtr CallbackParameter);

		[DllImport("BLUETOOTH.dll")]
		private extern static void BLUETOOTH_Connection_Callback(ref uint ConnectionID, ref bool ConnectionState, ref IntPtr CallbackParameter);

		/// <summary>
		/// A StringBuilder is passed as a writable character buffer sized by its Capacity. With the
		/// default ANSI character set, the native side receives single-byte characters, which are
		/// converted back into the builder after the call.
		/// </summary>
		[DllImport("BLUETOOTH.dll")]
		private extern static bool BLUETOOTH_GetVersionInfo(StringBuilder pszVersion);


		#endregion

		#region Public Wrappers
		/// <summary>
		/// Assigns a 16 bit UUID (most significant octet first).
		/// </summary>
		public void ASSIGN_UUID_16(ref UUID_16_t dest, byte a, byte b)
		{
			// The first argument goes to Byte0, so ASSIGN_UUID_16(ref u, 0x12, 0x34) stores 0x12
			// then 0x34, in the same order on any host byte order.
			dest.UUID_Byte0 = a;
			dest.UUID_Byte1 = b;
		}

		/// <summary>
		/// Assigns a 32 bit UUID (most significant octet first).
		/// </summary>
		public void ASSIGN_UUID_32(ref UUID_32_t dest, byte a, byte b, byte c, byte d)
		{
			// Arguments land in Byte0 through Byte3 in the order given, with no byte swapping.
			dest.UUID_Byte0 = a;
			dest.UUID_Byte1 = b;
			dest.UUID_Byte2 = c;
			dest.UUID_Byte3 = d;
		}

		/// <summary>
		/// Assigns a 128 bit UUID (most significant octet first).
		/// </summary>
		public void ASSIGN_UUID_128(ref UUID_128_t dest, byte a, byte b, byte c, byte d, byte e, byte f, byte g, byte h, byte i, byte j, byte k, byte l, byte m, byte n, byte o, byte p)
		{
			// Sixteen arguments map one to one onto Byte0 through Byte15, first argument first.
			dest.UUID_Byte0 = a;
			dest.UUID_Byte1 = b;
			dest.UUID_Byte2 = c;
			dest.UUID_Byte3 = d;
			dest.UUID_Byte4 = e;
			dest.UUID_Byte5 = f;
			dest.UUID_Byte6 = g;
			dest.UUID_Byte7 = h;
			dest.UUID_Byte8 = i;
			dest.UUID_Byte9 = j;
			dest.UUID_Byte10 = k;
			dest.UUID_Byte11 = l;
			dest.UUID_Byte12 = m;
			dest.UUID_Byte13 = n;
			dest.UUID_Byte14 = o;
			dest.UUID_Byte15 = p;
		}

		/// <summary>
		/// Fills the sixteen PIN code bytes of dest.
		/// </summary>
		public void ASSIGN_PIN_CODE(ref BT_PIN_Code_t dest, byte a, byte b, byte c, byte d, byte e, byte f, byte g, byte h, byte i, byte j, byte k, byte l, byte m, byte n, byte o, byte p)
		{
			// Every one of the sixteen bytes is written, so unused trailing bytes must be passed
			// explicitly (for example as 0). The meaningful length is held separately, in
			// BT_PIN_t.PINLength.
			dest.PIN_Code0  = a;
			dest.PIN_Code1  = b;
			dest.PIN_Code2  = c;
			dest.PIN_Code3  = d;
			dest.PIN_Code4  = e;
			dest.PIN_Code5  = f;
			dest.PIN_Code6  = g;
			dest.PIN_Code7  = h;
			dest.PIN_Code8  = i;
			dest.PIN_Code9  = j;
			dest.PIN_Code10 = k;
			dest.PIN_Code11 = l;
			dest.PIN_Code12 = m;
			dest.PIN_Code13 = n;
			dest.PIN_Code14 = o;
			dest.PIN_Code15 = p;
		}
		#region BLUETOOTHPIF Functions
		/// <summary>
		/// Returns the native bool as given, and Close returns nothing, so a failed open is
		/// reported only through this value.
		/// </summary>
		public bool Open()
		{
			return BLUETOOTH_Open();
		}
		public void Close()
		{
			BLUETOOTH_Close();
		}
		/// <summary>
		/// Like the other int wrappers, this returns the native result without checking it and
		/// raises no exception on failure, so the caller must test the value.
		/// </summary>
		public int FindLocalDevice(ref BT_Find_Local_Device_From_BTE_t DeviceInfo)
		{
			return BLUETOOTH_FindLocalDevice(ref DeviceInfo);
		}
		/// <summary>
		/// DeviceFind receives the search handle. That handle is then passed by value to
		/// FindNextDevice for each further record and finally to FindDeviceClose.
		/// </summary>
		public int FindFirstDevice(ref IntPtr DeviceFind, ref BT_Device_Info_t DeviceInfo, ref BT_Device_Query_t DeviceQuery)
		{
			return BLUETOOTH_FindFirstDevice(ref DeviceFind, ref DeviceInfo, ref DeviceQuery);
		}
		/// <summary>
		/// Differs from FindFirstDevice only in taking the extended query, which adds Size, Version
		/// and DeviceType.
		/// </summary>
		public int FindFirstDeviceEx(ref IntPtr DeviceFind, ref BT_Device_Info_t DeviceInfo, ref BT_Device_Query_Ex_t DeviceQuery)
		{
			return BLUETOOTH_FindFirstDeviceEx(ref DeviceFind, ref DeviceInfo, ref DeviceQuery);
		}
		public int FindNextDevice(IntPtr DeviceFind, ref BT_Device_Info_t DeviceInfo)
		{
			return BLUETOOTH_FindNextDevice(DeviceFind, ref DeviceInfo);
		}
		public int FindDeviceClose(IntPtr DeviceFind)
		{
			return BLUETOOTH_FindDeviceClose(DeviceFind);
		}
		/// <summary>
		/// The service search follows the same pattern: the handle written here goes to
		/// FindNextService or FindNextServiceEx and then to FindServiceClose.
		/// </summary>
		public int FindFirstService(ref IntPtr ServiceFind, ref BT_Service_Info_t ServiceInfo, ref BT_Service_Query_t ServiceQuery)
		{
			return BLUETOOTH_FindFirstService(ref ServiceFind, ref ServiceInfo, ref ServiceQuery);
		}
		public int FindFirstServiceEx(ref IntPtr ServiceFind, ref BT_Service_Info_Ex_t ServiceInfo, ref BT_Service_Query_t ServiceQuery)
		{
			return BLUETOOTH_FindFirstServiceEx(ref ServiceFind, ref ServiceInfo, ref ServiceQuery);
		}
		public int FindNextService(IntPtr ServiceFind, ref BT_Service_Info_t ServiceInfo)
		{
			return BLUETOOTH_FindNextService(ServiceFind, ref ServiceInfo);
		}
		public int FindNextServiceEx(IntPtr ServiceFind, ref BT_Service_Info_Ex_t ServiceInfo)
		{
			return BLUETOOTH_FindNextServiceEx(ServiceFind, ref ServiceInfo);
		}
		public int FindServiceClose(IntPtr ServiceFind)
		{
			return BLUETOOTH_FindServiceClose(ServiceFind);
		}
		/// <summary>
		/// The connection search pairs with FindNextConnection and FindConnectionClose. The handle
		/// it writes is taken by value by those calls and by ref by FindNextConnectionEx.
		/// </summary>
		public int FindFirstConnection(ref IntPtr ConnectionFind, ref BT_Connection_Info_t ConnectionInfo, ref BT_Connection_Query_t ConnectionQuery)
		{
			return BLUETOOTH_FindFirstConnection(ref ConnectionFind, ref ConnectionInfo, ref ConnectionQuery);
		}
		public int FindFirstConnectionEx(ref IntPtr ConnectionFind, ref BT_Connection_Info_Ex_t ConnectionInfoEx, ref BT_Connection_Query_t ConnectionQuery)
		{
			return BLUETOOTH_FindFirstConnectionEx(ref ConnectionFind, ref ConnectionInfoEx, ref ConnectionQuery);
		}
		public int FindNextConnection(IntPtr ConnectionFind, ref BT_Connection_Info_t ConnectionInfo)
		{
			return BLUETOOTH_FindNextConnection(ConnectionFind, ref ConnectionInfo);
		}
		public int FindNextConnectionEx(ref IntPtr ConnectionFind, ref BT_Connection_Info_Ex_t ConnectionInfo)
		{
			return BLUETOOTH_FindNextConnectionEx(ref ConnectionFind, ref ConnectionInfo);
		}
		public int FindConnectionClose(IntPtr ConnectionFind)
		{
			return BLUETOOTH_FindConnectionClose(ConnectionFind);
		}
		public int CreateConnection(ref BT_Connection_Info_t ConnectionInfo)
		{
			return BLUETOOTH_CreateConnection(ref ConnectionInfo);
		}
		public int CreateConnectionEx(ref BT_Connection_Info_Ex_t ConnectionInfo)
		{
			return BLUETOOTH_CreateConnectionEx(ref ConnectionInfo);
		}
		public int DeleteConnection(uint ConnectionID)
		{
			return BLUETOOTH_DeleteConnection(ConnectionID);
		}
		public int Connect(uint ConnectionID)
		{
			return BLUETOOTH_Connect(ConnectionID);
		}
		public int Disconnect(uint ConnectionID)
		{
			return BLUETOOTH_Disconnect(ConnectionID);
		}
		/// <summary>
		/// Both PIN records are passed by ref, so native code can both read and write either of
		/// them.
		/// </summary>
		public int SetIncomingPIN(ref BT_PIN_t NewPIN, ref BT_PIN_t OldPIN)
		{
			return BLUETOOTH_SetIncomingPIN(ref NewPIN, ref OldPIN);
		}
		public int SetOutgoingPIN(ref BT_PIN_t NewPIN, ref BT_PIN_t OldPIN)
		{
			return BLUETOOTH_SetOutgoingPIN(ref NewPIN, ref OldPIN);
		}
		/// <summary>
		/// Return1 and Return2 receive the results that the stack writes.
		/// </summary>
		public int PerformAction(uint Action, uint Param1, uint Param2, ref uint Return1, ref uint Return2)
		{
			return BLUETOOTH_PerformAction(Action, Param1, Param2, ref Return1, ref Return2);
		}
		public int SetBluetoothState(uint BluetoothState)
		{
			return BLUETOOTH_SetBluetoothState(BluetoothState);
		}
		public int GetBluetoothState(ref uint BluetoothState)
		{
			return BLUETOOTH_GetBluetoothState(ref BluetoothState);
		}
		/// <summary>
		/// ConnectionState is passed by ref even for the set call, so it arrives as a pointer and
		/// may be written back.
		/// </summary>
		public int SetSCOConnectionState(ref BD_ADDR_t BD_ADDR, ref uint ConnectionState)
		{
			return BLUETOOTH_SetSCOConnectionState(ref BD_ADDR, ref ConnectionState);
		}
		public int GetSCOConnectionState(ref BD_ADDR_t BD_ADDR, ref uint ConnectionState)
		{
			return BLUETOOTH_GetSCOConnectionState(ref BD_ADDR, ref ConnectionState);
		}
		public int SetSecurityMode(ref BT_Security_Mode_Type SecurityMode)
		{
			return BLUETOOTH_SetSecurityMode(ref SecurityMode);
		}
		public int GetSecurityMode(ref BT_Security_Mode_Type SecurityMode)
		{
			return BLUETOOTH_GetSecurityMode(ref SecurityMode);
		}
		/// <summary>
		/// The delegate in AuthenticationCallback must stay referenced, for example in a field, for
		/// as long as native code may call it. Nothing in this wrapper keeps it alive after the
		/// call returns.
		/// </summary>
		public int SetAuthenticationCallback(ref BD_ADDR_t BD_ADDR, ref BT_Authentication_Callback_t AuthenticationCallback, ref IntPtr CallbackParameter)
		{
			return BLUETOOTH_SetAuthenticationCallback(ref BD_ADDR, ref AuthenticationCallback, ref CallbackParameter);
		}
		/// <summary>
		/// The same lifetime rule as SetAuthenticationCallback applies to ConnectionCallback.
		/// </summary>
		public int SetConnectionCallback(ref uint ConnectionID, ref BT_Connection_Callback_t ConnectionCallback, ref IntPtr CallbackParameter)
		{
			return BLUETOOTH_SetConnectionCallback(ref ConnectionID, ref ConnectionCallback, ref CallbackParameter);
		}
		/// <summary>
		/// Calls the native export of this name directly, passing all three arguments by ref.
		/// </summary>
		public int Authentication_Callback(ref BD_ADDR_t BD_ADDR, ref sbyte PassKey, ref IntPtr CallbackParameter)
		{
			return BLUETOOTH_Authentication_Callback(ref BD_ADDR, ref PassKey, ref CallbackParameter);
		}
		public void Connection_Callback(ref uint ConnectionID, ref bool ConnectionState, ref IntPtr CallbackParameter)
		{
			BLUETOOTH_Connection_Callback(ref ConnectionID, ref ConnectionState, ref CallbackParameter);
		}
		#endregion
		#region BLUT_Helper Functions
		/// <summary>
		/// Set strVersion.Capacity large enough beforehand, because the native side writes into a
		/// buffer of that size. The result is read from the builder after the call.
		/// </summary>
		public bool GetVersionInfo(StringBuilder strVersion)
		{
			return BLUETOOTH_GetVersionInfo(strVersion);
		}
		#endregion
		#endregion
	}
}
