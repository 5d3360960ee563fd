using System;
using System.Collections.Generic;
using Xunit;
using static BluetoothNet.BlueToothNet;

namespace BluetoothNet.Tests
{
	public class CallbackTests : StackTest
	{
		[Fact]
		public void ConnectionCallbackReportsConnectAndDisconnect()
		{
			var info = new BT_Connection_Info_t { BD_ADDR = Address(2), ProfileType = BT_Profile_Type.BT_PROFILE_SPP };
			Bt.CreateConnection(ref info);
			uint id = info.ConnectionID;
			var calls = new List<string>();
			BT_Connection_Callback_t callback = (connectionID, state, parameter) => calls.Add(connectionID + ":" + state + ":" + parameter);
			IntPtr parameter = 42;
			Assert.Equal(BT_ERROR_SUCCESS, Bt.SetConnectionCallback(ref id, ref callback, ref parameter));

			Bt.Connect(id);
			Bt.Disconnect(id);
			bool state = true;
			IntPtr ignored = IntPtr.Zero;
			Bt.Connection_Callback(ref id, ref state, ref ignored);
			Assert.Equal(new[] { "1:True:42", "1:False:42", "1:True:42" }, calls);
			GC.KeepAlive(callback);

			id = 9;
			Assert.Equal(BT_ERROR_INVALID_HANDLE, Bt.SetConnectionCallback(ref id, ref callback, ref parameter));
		}

		[Fact]
		public void AuthenticationCallbackDecides()
		{
			var address = Address(1);
			string received = null;
			BT_Authentication_Callback_t callback = (from, passkey, parameter) =>
			{
				received = from.BD_ADDR5 + ":" + passkey + ":" + parameter;
				return passkey == 5 ? BT_ERROR_SUCCESS : BT_ERROR;
			};
			IntPtr parameter = 7;
			Assert.Equal(BT_ERROR_SUCCESS, Bt.SetAuthenticationCallback(ref address, ref callback, ref parameter));

			sbyte passkey = 4;
			IntPtr ignored = IntPtr.Zero;
			Assert.Equal(BT_ERROR, Bt.Authentication_Callback(ref address, ref passkey, ref ignored));
			Assert.Equal("1:4:7", received);
			var find = IntPtr.Zero;
			var device = new BT_Device_Info_t();
			var query = new BT_Device_Query_t { DeviceAttributes = (ushort)BT_DEVICE_AUTHENTICATED };
			Assert.Equal(BT_ERROR_SUCCESS, Bt.FindFirstDevice(ref find, ref device, ref query));
			Assert.Equal("Keyboard", Text(device.Name));
			Bt.FindDeviceClose(find);

			passkey = 5;
			Assert.Equal(BT_ERROR_SUCCESS, Bt.Authentication_Callback(ref address, ref passkey, ref ignored));
			Assert.Equal(BT_ERROR_SUCCESS, Bt.FindFirstDevice(ref find, ref device, ref query));
			Assert.Equal("Headset", Text(device.Name));
			GC.KeepAlive(callback);

			var other = Address(2);
			Assert.Equal(BT_ERROR_NO_KEY_AVAILABLE, Bt.Authentication_Callback(ref other, ref passkey, ref ignored));
		}
	}
}
