using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Xunit;
using static BluetoothNet.BlueToothNet;

namespace BluetoothNet.Tests
{
	public class ConnectionTests : StackTest
	{
		/// <summary>
		/// The connections that a search for attributes lists, as "ID:attributes".
		/// </summary>
		private List<string> Connections(byte attributes)
		{
			var find = IntPtr.Zero;
			var info = new BT_Connection_Info_t();
			var query = new BT_Connection_Query_t { ConnectionAttributes = attributes };
			var connections = new List<string>();
			int result = Bt.FindFirstConnection(ref find, ref info, ref query);
			for (; result == BT_ERROR_SUCCESS; result = Bt.FindNextConnection(find, ref info))
				connections.Add(info.ConnectionID + ":" + info.ConnectionAttributes);
			Assert.Equal(BT_ERROR_NO_MORE, result);
			Bt.FindConnectionClose(find);
			return connections;
		}

		private uint Create(byte device, BT_Profile_Type profile)
		{
			var info = new BT_Connection_Info_t { BD_ADDR = Address(device), ProfileType = profile };
			Assert.Equal(BT_ERROR_SUCCESS, Bt.CreateConnection(ref info));
			return info.ConnectionID;
		}

		[Fact]
		public void CreateConnectDisconnectDelete()
		{
			var info = new BT_Connection_Info_t { BD_ADDR = Address(1), ProfileType = BT_Profile_Type.BT_PROFILE_HANDS_FREE };
			Assert.Equal(BT_ERROR_SUCCESS, Bt.CreateConnection(ref info));
			Assert.Equal(3u, info.RFCOMMPort);
			uint second = Create(1, BT_Profile_Type.BT_PROFILE_HEADSET);
			Assert.Equal(new[] { "1:1", "2:1" }, Connections(BT_CONNECTION_REMEMBERED));

			Assert.Equal(BT_ERROR_SUCCESS, Bt.Connect(info.ConnectionID));
			Assert.Equal(BT_ERROR_SUCCESS, Bt.Connect(second));
			Assert.Equal(new[] { "1:2", "2:2" }, Connections(BT_CONNECTION_ACTIVE));
			var find = IntPtr.Zero;
			var device = new BT_Device_Info_t();
			var query = new BT_Device_Query_t { DeviceAttributes = (ushort)BT_DEVICE_CONNECTED };
			Assert.Equal(BT_ERROR_SUCCESS, Bt.FindFirstDevice(ref find, ref device, ref query));
			Assert.Equal("Headset", Text(device.Name));
			Assert.Equal((ushort)(BT_DEVICE_NONE | BT_DEVICE_REMEMBERED | BT_DEVICE_CONNECTED), device.DeviceAttributes);
			Bt.FindDeviceClose(find);

			// The device stays connected while its other connection is active.
			Assert.Equal(BT_ERROR_SUCCESS, Bt.Disconnect(info.ConnectionID));
			Assert.Equal(new[] { "1:1", "2:2" }, Connections(BT_CONNECTION_ALL));
			Assert.Equal(BT_ERROR_SUCCESS, Bt.FindFirstDevice(ref find, ref device, ref query));
			Bt.FindDeviceClose(find);
			Assert.Equal(BT_ERROR_SUCCESS, Bt.DeleteConnection(second));
			Assert.Equal(BT_ERROR_NO_MORE, Bt.FindFirstDevice(ref find, ref device, ref query));

			Assert.Equal(BT_ERROR_SUCCESS, Bt.DeleteConnection(info.ConnectionID));
			Assert.Empty(Connections(BT_CONNECTION_ALL));
			Assert.Equal(BT_ERROR_INVALID_HANDLE, Bt.Connect(second));
		}

		[Fact]
		public void ProfileTheDeviceLacksIsInvalidParameter()
		{
			var info = new BT_Connection_Info_t { BD_ADDR = Address(2), ProfileType = BT_Profile_Type.BT_PROFILE_HEADSET };
			Assert.Equal(BT_ERROR_INVALID_PARAMETER, Bt.CreateConnection(ref info));
		}

		[Fact]
		public void ExtendedForms()
		{
			uint size = (uint)Marshal.SizeOf<BT_Connection_Info_Ex_t>();
			var info = new BT_Connection_Info_Ex_t { BD_ADDR = Address(2), ProfileType = BT_Profile_Type.BT_PROFILE_FILE_TRANSFER };
			Assert.Equal(BT_ERROR_INVALID_PARAMETER, Bt.CreateConnectionEx(ref info));
			info.Size = size;
			Assert.Equal(BT_ERROR_SUCCESS, Bt.CreateConnectionEx(ref info));
			uint first = info.ConnectionID;
			info.ProfileType = BT_Profile_Type.BT_PROFILE_SPP;
			Assert.Equal(BT_ERROR_SUCCESS, Bt.CreateConnectionEx(ref info));
			Assert.Equal(2, info.LocalCOMPort);

			var find = IntPtr.Zero;
			var query = new BT_Connection_Query_t { ConnectionAttributes = BT_CONNECTION_ALL };
			info = new BT_Connection_Info_Ex_t { Size = size };
			Assert.Equal(BT_ERROR_SUCCESS, Bt.FindFirstConnectionEx(ref find, ref info, ref query));
			Assert.Equal(first, info.ConnectionID);
			Assert.Equal(1u, info.ListIndex);
			Assert.Equal(5u, info._profileinformation.RemoteSerialPortProfileInfo.RFCOMMServerPort);
			Assert.Equal(BT_ERROR_SUCCESS, Bt.FindNextConnectionEx(ref find, ref info));
			Assert.Equal(BT_Profile_Type.BT_PROFILE_SPP, info.ProfileType);
			Assert.Equal(BT_ERROR_NO_MORE, Bt.FindNextConnectionEx(ref find, ref info));
			Assert.Equal(BT_ERROR_SUCCESS, Bt.FindConnectionClose(find));
		}
	}
}
