/*
 * Writes an array of doubles or bytes to a text file, value after value with two spaces between
 * them. Both overloads share one static counter, so successive calls write Name0.txt, Name1.txt
 * and so on instead of overwriting one file.
 */
using System;
using System.IO.Ports;
using System.IO;
using System.Windows;
namespace WPFRobotX
{
    class Debug
    {
        /// <summary>
        /// Shared by both overloads and never reset, so numbering keeps rising for the life of the
        /// process.
        /// </summary>
        static int Test_Number=0;
        static StreamWriter SW_For_test;
        public static void Test_ComPort(double[] Data_To_Write, string Name)
        {
            string filename = Name+System.Convert.ToString(Debug.Test_Number)+".txt";
            Debug.Test_Number++;
            SW_For_test = new StreamWriter(filename);
            for (int i = 0; i < Data_To_Write.Length; i++)
            {
                SW_For_test.Write(Data_To_Write[i]);
                SW_For_test.Write("  ");
            }
            SW_For_test.Close();
        }
        public static void Test_ComPort(byte[] Data_To_Write, string Name)
        {
            string filename = Name + System.Convert.ToString(Debug.Test_Number) + ".txt";
            Debug.Test_Number++;
            SW_For_test = new StreamWriter(filename);
            for (int i = 0; i < Data_To_Write.Length; i++)
            {
                // The int cast makes the byte print as its decimal number, e.g. 253 rather than a
                // character.
                SW_For_test.Write((int)Data_To_Write[i]);
                SW_For_test.Write("  ");
            }
            SW_For_test.Close();
        }
    }       
}
