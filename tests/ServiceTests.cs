using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Xunit;
using static BluetoothNet.BlueToothNet;

namespace BluetoothNet.Tests
{
	public class ServiceTests : StackTest
	{
		/// <summary>
		/// The services of the device at 00:00:00:00:00:device that match the UUID entries, as
		/// "NAME:channel", in order.
		/// </summary>
		private List<string> Services(byte device, params SDP_UUID_Entry_t[] uuids)
		{
			int size = Marshal.SizeOf<SDP_UUID_Entry_t>();
			var query = new BT_Service_Query_t { BD_ADDR = Address(device), NumberServiceUUID = (ushort)uuids.Length, Service = Marshal.AllocHGlobal(size * Math.Max(1, uuids.Length)) };
			for (int i = 0; i < uuids.Length; i++)
				Marshal.StructureToPtr(uuids[i], query.Service + i * size, false);
			var find = IntPtr.Zero;
			var info = new BT_Service_Info_t();
			var services = new List<string>();
			int result = Bt.FindFirstService(ref find, ref info, ref query);
			for (; result == BT_ERROR_SUCCESS; result = Bt.FindNextService(find, ref info))
				services.Add(Text(info.ServiceName) + ":" + info.RFCOMMPort);
			Assert.Equal(BT_ERROR_NO_MORE, result);
			Bt.FindServiceClose(find);
			Marshal.FreeHGlobal(query.Service);
			return services;
		}

		[Fact]
		public void AllServicesOfDevice()
		{
			Assert.Equal(new[] { "SPP:1", "FILE_TRANSFER:5" }, Services(2));
		}

		[Fact]
		public void UuidFiltersMatchServiceClass()
		{
			var uuid16 = new SDP_UUID_Entry_t { SDP_Data_Element_Type = SDP_Data_Element_Type_t.deUUID_16 };
			Bt.ASSIGN_UUID_16(ref uuid16.value.UUID_16, 0x11, 0x06);
			Assert.Equal(new[] { "FILE_TRANSFER:5" }, Services(2, uuid16));

			var uuid128 = new SDP_UUID_Entry_t { SDP_Data_Element_Type = SDP_Data_Element_Type_t.deUUID_128 };
			Bt.ASSIGN_UUID_128(ref uuid128.value.UUID_128, 0x00, 0x00, 0x11, 0x1E, 0x00, 0x00, 0x10, 0x00, 0x80, 0x00, 0x00, 0x80, 0x5F, 0x9B, 0x34, 0xFB);
			Assert.Equal(new[] { "HANDS_FREE:3" }, Services(1, uuid128, uuid16));

			// The same 16 bits on another base UUID are another service class.
			uuid128.value.UUID_128.UUID_Byte15 = 0xFC;
			Assert.Empty(Services(1, uuid128));
		}

		[Fact]
		public void ExtendedInfoGivesListIndexAndProfileInformation()
		{
			var query = new BT_Service_Query_t { BD_ADDR = Address(1) };
			var find = IntPtr.Zero;
			var info = new BT_Service_Info_Ex_t { Size = (uint)Marshal.SizeOf<BT_Service_Info_Ex_t>() };
			Assert.Equal(BT_ERROR_SUCCESS, Bt.FindFirstServiceEx(ref find, ref info, ref query));
			Assert.Equal(BT_ERROR_SUCCESS, Bt.FindNextServiceEx(find, ref info));
			Assert.Equal(BT_Profile_Type.BT_PROFILE_HANDS_FREE, info.ProfileType);
			Assert.Equal(1u, info.ListIndex);
			Assert.Equal(3u, info._profileinformation.RemoteSerialPortProfileInfo.RFCOMMServerPort);
			Bt.FindServiceClose(find);

			query.BD_ADDR = Address(3);
			Assert.Equal(BT_ERROR_SUCCESS, Bt.FindFirstServiceEx(ref find, ref info, ref query));
			Assert.Equal(0x13u, info._profileinformation.RemoteHIDProfileInfo.L2CAPInterruptChannel);
			Bt.FindServiceClose(find);
		}

		[Fact]
		public void UnknownDeviceIsInvalidParameter()
		{
			var query = new BT_Service_Query_t { BD_ADDR = Address(9) };
			var find = IntPtr.Zero;
			var info = new BT_Service_Info_t();
			Assert.Equal(BT_ERROR_INVALID_PARAMETER, Bt.FindFirstService(ref find, ref info, ref query));
		}
	}
}
