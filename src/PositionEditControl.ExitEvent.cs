/*
 * Holds static state shared by every instance of the control: connection and mode flags, byte
 * buffers, a serial port and a stop flag. It also defines the event data and delegate used to
 * report how editing ended.
 */
using System;
using System.IO.Ports;

using System.Windows;
using System.Windows.Controls;


namespace WPFRobotX
{
    public partial class PositionEditControl : UserControl
    {
        private static bool Is_Connected = false;
        private static bool Is_Conntinue = true;
        private static bool Is_Free_Mode = false;
        private static int FreeCmd = -1;
        public static bool Is_To_Write = false;
        public static byte[] Adaptor_Positions = new byte[27];
        public static byte[] _defauts = new byte[26];
        private static byte[] outputData = new byte[24];
        private static SerialPort _serialPort = new SerialPort();
        private static bool stopping = true;

        // Necessary public types for event argument and handler
        public class ExitEventArgs : EventArgs
        {
            public readonly int Type;
            public readonly double[] Positions;
            public readonly int Speed;
            public readonly int Delay;
            public readonly int MusicState;
            public readonly int MusicNumber;
            /// <summary>
            /// This constructor leaves Positions null and the numeric fields at zero, so handlers
            /// must allow for a null Positions.
            /// </summary>
            public ExitEventArgs(int exitType)
            {
                Type = exitType;
            }
            public ExitEventArgs(int exitType, double[] exitPositions, int exitSpeed, int exitDelay, int exitMusicState, int exitMusicNumber)
            {
                Type = exitType;
                // Positions always gets its own 24-element array. CopyTo throws if exitPositions
                // is longer than 24, and leaves zeros at the end if it is shorter.
                Positions = new double[24];
                exitPositions.CopyTo(Positions, 0);
                Speed = exitSpeed;
                Delay = exitDelay;
                MusicState = exitMusicState;
                MusicNumber = exitMusicNumber;
            }
        }

        public delegate void ExitEventHandler(object sender, ExitEventArgs e);
    }
}
