using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Xunit;
using static BluetoothNet.BlueToothNet;

namespace BluetoothNet.Tests
{
	public class DeviceTests : StackTest
	{
		/// <summary>
		/// The names that a device search gives, from its first result on, after which it must end
		/// with BT_ERROR_NO_MORE.
		/// </summary>
		private List<string> Names(int result, IntPtr find, BT_Device_Info_t info)
		{
			var names = new List<string>();
			for (; result == BT_ERROR_SUCCESS; result = Bt.FindNextDevice(find, ref info))
				names.Add(Text(info.Name));
			Assert.Equal(BT_ERROR_NO_MORE, result);
			Bt.FindDeviceClose(find);
			return names;
		}

		private List<string> Find(uint attributes)
		{
			var find = IntPtr.Zero;
			var info = new BT_Device_Info_t();
			var query = new BT_Device_Query_t { DeviceAttributes = (ushort)attributes };
			return Names(Bt.FindFirstDevice(ref find, ref info, ref query), find, info);
		}

		[Fact]
		public void AllDevicesInFileOrder()
		{
			var find = IntPtr.Zero;
			var info = new BT_Device_Info_t();
			var query = new BT_Device_Query_t { DeviceAttributes = (ushort)BT_DEVICE_ALL };
			Assert.Equal(BT_ERROR_SUCCESS, Bt.FindFirstDevice(ref find, ref info, ref query));
			Assert.Equal(1, info.BD_ADDR.BD_ADDR5);
			Assert.Equal((ushort)BT_DEVICE_NONE, info.DeviceAttributes);
			Assert.Equal(new[] { "Headset", "Printer", "Keyboard" }, Names(BT_ERROR_SUCCESS, find, info));
		}

		[Fact]
		public void AttributeFilterKeepsMatchingDevices()
		{
			Assert.Equal(new[] { "Printer", "Keyboard" }, Find(BT_DEVICE_REMEMBERED));
			Assert.Equal(new[] { "Keyboard" }, Find(BT_DEVICE_AUTHENTICATED | BT_DEVICE_CONNECTED));
			Assert.Empty(Find(BT_DEVICE_CONNECTED));
		}

		[Fact]
		public void ExtendedQueryForHidDevices()
		{
			var find = IntPtr.Zero;
			var info = new BT_Device_Info_t();
			var query = new BT_Device_Query_Ex_t { Size = (uint)Marshal.SizeOf<BT_Device_Query_Ex_t>(), DeviceAttributes = (ushort)BT_DEVICE_ALL, DeviceType = BT_DeviceType_t.bdHID };
			Assert.Equal(new[] { "Keyboard" }, Names(Bt.FindFirstDeviceEx(ref find, ref info, ref query), find, info));

			query.Size = 0;
			Assert.Equal(BT_ERROR_INVALID_PARAMETER, Bt.FindFirstDeviceEx(ref find, ref info, ref query));
		}

		[Fact]
		public void ClosedSearchHandleIsInvalid()
		{
			var find = IntPtr.Zero;
			var info = new BT_Device_Info_t();
			var query = new BT_Device_Query_t { DeviceAttributes = (ushort)BT_DEVICE_ALL };
			Bt.FindFirstDevice(ref find, ref info, ref query);
			Assert.Equal(BT_ERROR_SUCCESS, Bt.FindDeviceClose(find));
			Assert.Equal(BT_ERROR_INVALID_HANDLE, Bt.FindNextDevice(find, ref info));
			Assert.Equal(BT_ERROR_INVALID_HANDLE, Bt.FindDeviceClose(find));
		}
	}
}
