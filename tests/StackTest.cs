using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using Xunit;
using static BluetoothNet.BlueToothNet;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace BluetoothNet.Tests
{
	/// <summary>
	/// Opens the stack on tests/devices.txt before each test and closes it after: the stack is one
	/// per process. The stand-in reads BLUETOOTH_DEVICES with the native getenv, which
	/// Environment.SetEnvironmentVariable does not reach on Linux, so it is set through libc.
	/// </summary>
	public abstract class StackTest : IDisposable
	{
		protected readonly BlueToothNet Bt = new BlueToothNet();

		[DllImport("libc")]
		private static extern int setenv(string name, string value, int overwrite);

		protected bool OpenOn(string path)
		{
			setenv("BLUETOOTH_DEVICES", path, 1);
			return Bt.Open();
		}

		protected StackTest()
		{
			Assert.True(OpenOn(Path.Combine(AppContext.BaseDirectory, "devices.txt")));
		}

		public void Dispose()
		{
			Bt.Close();
		}

		/// <summary>
		/// The address 00:00:00:00:00:last of the test file's devices.
		/// </summary>
		protected static BD_ADDR_t Address(byte last)
		{
			return new BD_ADDR_t { BD_ADDR5 = last };
		}

		protected static string Text(ReadOnlySpan<byte> bytes)
		{
			return Encoding.ASCII.GetString(bytes.Slice(0, bytes.IndexOf((byte)0)));
		}
	}
}
