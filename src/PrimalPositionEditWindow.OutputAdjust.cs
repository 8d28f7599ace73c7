/*
 * Edits the robot's motor calibration. The constructor shows a version number taken from the
 * shared Adaptor_Positions buffer. Output_Click copies the text boxes into Adaptor_Positions,
 * _defauts and Motor_Positions, hands them to serialport and Properties, raises Is_To_Write and
 * closes. CheckBox_Changed rebuilds one switch-output byte from six check boxes and writes it to
 * the port. The fields are static, so every instance of the window shares them and their values
 * carry over between openings.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.IO.Ports;
using TreeViewStyleLib;
using WPFRobotX.RobotModel;

namespace WPFRobotX
{
    /// <summary>
    /// PrimalPositionEditWindow.xaml 的交互逻辑
    /// </summary>
    public partial class PrimalPositionEditWindow : Window
    {
        public static byte[] Motor_Positions;

        public PrimalPositionEditWindow()
        {
            this.InitializeComponent();
            
            //初始化串口
            string[] Serial_Names = SerialPort.GetPortNames();

            // Byte 24 is shown as its tens and units digits side by side, so 23 appears as "V23"
            // and 105 as "V105".
            Information[1] = Information[1] + ": V" + (((int)Adaptor_Positions[24]) / 10).ToString() + ((int)Adaptor_Positions[24] % 10).ToString();
        }
        private void Output_Click(object sender, RoutedEventArgs e)
        {
            // Motor_Positions must be assigned before this runs and must hold at least 100 bytes,
            // because indices 0–4, 8, 9–28 and 80–99 are written. Convert.ToByte throws on text
            // that is not a whole number from 0 to 255.
            byte parsed;
            for (int i = 0; i < 26; i++)
            {
                if ((i < 20 && !byte.TryParse(_Adjust_Value[i].Text, out parsed)) || !byte.TryParse(Textbox_Defaults[i].Text, out parsed))
                {
                    MessageBox.Show("Each value must be a whole number from 0 to 255.");
                    return;
                }
            }
            for (int i = 0; i < 20; i++)
            {
                Adaptor_Positions[i] = Convert.ToByte(_Adjust_Value[i].Text);
                _defauts[i] = Convert.ToByte(Textbox_Defaults[i].Text);
                // The arithmetic runs in int with integer division. An adjust value of 123 gives
                // (123-105)/18+60 = 61, and 100 gives -5/18 = 0, so 60.
                Motor_Positions[9 + i] = (byte)((Adaptor_Positions[i] - 105) / 18 + 60);//校对完成的当前各电机位置
                Motor_Positions[i + 80] = _defauts[i];
                
            }
            // The sum is computed as an int and cast back to a byte, so it wraps past 255: typing
            // 240 here stores 12.
            Motor_Positions[0] = (byte)(Convert.ToByte(Textbox_Defaults[20].Text) + 28);
            Motor_Positions[1] = Convert.ToByte(Textbox_Defaults[21].Text);
            Motor_Positions[2] = (byte)(Convert.ToByte(Textbox_Defaults[22].Text) + 60);
            Motor_Positions[3] = Convert.ToByte(Textbox_Defaults[23].Text);
            Motor_Positions[4] = Convert.ToByte(Textbox_Defaults[24].Text);
            Motor_Positions[8] = Convert.ToByte(Textbox_Defaults[25].Text);
            //以下是使观察者序列不同，在本程序（HandControlWindow.cs）中运用不同的观察者刷新显示
            serialport.Alldefaults = _defauts;
            serialport.Is_Updating_Defaults = true;
            serialport.Now_Motor_Positions = Motor_Positions;
            Properties.Motor_Position = Motor_Positions;
            // The flag is raised only on this path, after the shared arrays and references above
            // have all been filled.
            Is_To_Write = true;
            Close();
        }
        /// <summary>
        /// No text box is read here, so Is_To_Write and the shared arrays keep whatever values they
        /// already had.
        /// </summary>
        private void Button_Cancel_Click(object sender, RoutedEventArgs e)
        {
            if (_serialPort != null)
            {
                _serialPort.Close();
            }
            Is_Conntinue = false;
            Close();
        }

        

        /// <summary>
        /// Each box sets or clears its own bit, 0x01 through 0x20, so byte 1 is rebuilt from all
        /// six boxes on every change while bits 6 and 7 keep their values. The (bool) casts throw
        /// if a box is left indeterminate.
        /// </summary>
        private void CheckBox_Changed(object sender, RoutedEventArgs e)
        {
            if ((bool)Out11_1.IsChecked)
            {
                OutputData[1] = (byte)(OutputData[1] | 0x01);
            }
            else
            {
                OutputData[1] = (byte)(OutputData[1] & 0xfe);
            }
            if ((bool)Out11_2.IsChecked)
            {
                OutputData[1] = (byte)(OutputData[1] | 0x02);
            }
            else
            {
                OutputData[1] = (byte)(OutputData[1] & 0xfd);
            }
            if ((bool)Out11_3.IsChecked)
            {
                OutputData[1] = (byte)(OutputData[1] | 0x04);
            }
            else
            {
                OutputData[1] = (byte)(OutputData[1] & 0xfb);
            }
            if ((bool)Out11_4.IsChecked)
            {
                OutputData[1] = (byte)(OutputData[1] | 0x08);
            }
            else
            {
                OutputData[1] = (byte)(OutputData[1] & 0xf7);
            }
            if ((bool)Out11_5.IsChecked)
            {
                OutputData[1] = (byte)(OutputData[1] | 0x10);
            }
            else
            {
                OutputData[1] = (byte)(OutputData[1] & 0xef);
            }
            if ((bool)Out11_6.IsChecked)
            {
                OutputData[1] = (byte)(OutputData[1] | 0x20);
            }
            else
            {
                OutputData[1] = (byte)(OutputData[1] & 0xdf);
            }

            //Output all
            _serialPort.Write(OutputData, 0, 2);
            return;
        }


        /// <summary>
        /// The adjust window is shown non-modally, so this window stays open and usable beside it.
        /// </summary>
        private void OutputAdjustValue_Click(object sender, RoutedEventArgs e)
        {
            OutputAdjustWindow OutputAdjustwindow = new OutputAdjustWindow();
            OutputAdjustwindow.Show();
        }


    }


}
