/*
 * Holds static state shared by all windows of this type: byte buffers of 32, 27 and 26 bytes,
 * three flags and one shared SerialPort.
 */
using System.IO.Ports;
using System.Windows;
using System.Windows.Controls;

namespace WPFRobotX
{
	public partial class PrimalJeepPositionEditWindow : Window
	{
		static byte[] OutputData = new byte[32];
		static bool Is_Connected = false;
		static bool Is_Conntinue = true;
		public static bool Is_To_Write = false;
        public static byte[] Adaptor_Positions = new byte[27];
        public static byte[] _defauts = new byte[26];
		static SerialPort _serialPort = new SerialPort();
	}
}
