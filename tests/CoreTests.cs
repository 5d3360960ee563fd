using System.IO;
using System.Text;
using Xunit;
using static BluetoothNet.BlueToothNet;

namespace BluetoothNet.Tests
{
	public class CoreTests : StackTest
	{
		[Fact]
		public void OpenGivesVersionAndLocalRadio()
		{
			var version = new StringBuilder(256);
			Assert.True(Bt.GetVersionInfo(version));
			Assert.Contains("stand-in", version.ToString());

			var local = new BT_Find_Local_Device_From_BTE_t();
			Assert.Equal(BT_ERROR_SUCCESS, Bt.FindLocalDevice(ref local));
			var address = local.DeviceInfo.BD_ADDR;
			Assert.Equal(new byte[] { 0x00, 0x11, 0x22, 0x33, 0x44, 0x55 }, new[] { address.BD_ADDR0, address.BD_ADDR1, address.BD_ADDR2, address.BD_ADDR3, address.BD_ADDR4, address.BD_ADDR5 });
			var cod = local.DeviceInfo.ClassOfDevice;
			Assert.Equal(new byte[] { 0x1A, 0x2B, 0x3C }, new[] { cod.Class_of_Device0, cod.Class_of_Device1, cod.Class_of_Device2 });
			Assert.Equal("Test Radio", Text(local.DeviceInfo.Name));

			var reply = new Message_From_BTE_t();
			reply._commanddata.LocalDeviceData = local;
			Assert.Equal("Test Radio", Text(reply._commanddata.LocalDeviceData.DeviceInfo.Name));
		}

		[Fact]
		public void OpenFailsForMissingOrMalformedFile()
		{
			Assert.False(OpenOn("/nonexistent/devices.txt"));
			string malformed = Path.GetTempFileName();
			File.WriteAllText(malformed, "device 00:00:00:00:00:01 200404 NONE WALKIE_TALKIE:1 Radio\n");
			Assert.False(OpenOn(malformed));
			File.Delete(malformed);
		}

		[Fact]
		public void CallAfterCloseIsNotRunning()
		{
			Bt.Close();
			var local = new BT_Find_Local_Device_From_BTE_t();
			Assert.Equal(BT_ERROR_BTEXP_NOT_RUNNING, Bt.FindLocalDevice(ref local));
		}
	}
}
