/*
 * Asks for a loop repeat count. The key filter and the text-changed clamp keep the box at a whole
 * number from 2 to 127, so the confirm button can parse it straight into Loop_Number. The caller
 * reads Is_Canceled and Loop_Number once the window closes.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace WPFRobotX
{
    /// <summary>
    /// LoopEditWindow.xaml 的交互逻辑
    /// </summary>
    public partial class LoopEditWindow : Window
    {
        /// <summary>
        /// Cleared only by the confirm button, so closing with the title bar's X counts as cancel.
        /// </summary>
        public bool Is_Canceled = true;
        public int Loop_Number = 0;

        public LoopEditWindow()
        {
            InitializeComponent();
            LoopTextBox.Text = "2";
        }
        public LoopEditWindow(int LoopNumber)
        {
            InitializeComponent();
            // This value passes through the text-changed clamp, so 0 shows as 2 and 300 shows as
            // 127.
            LoopTextBox.Text = LoopNumber.ToString();
        }

        /// <summary>
        /// Only the top-row digit keys and Backspace get through; keypad digits, Delete and every
        /// other key are marked handled and dropped.
        /// </summary>
        private void LoopTextBox_KeyDown_Handler(object sender, KeyEventArgs e)
        {
            switch (e.Key)
            {
                case Key.D0:
                    break;
                case Key.D1:
                    break;
                case Key.D2:
                    break;
                case Key.D3:
                    break;
                case Key.D4:
                    break;
                case Key.D5:
                    break;
                case Key.D6:
                    break;
                case Key.D7:
                    break;
                case Key.D8:
                    break;
                case Key.D9:
                    break;
                case Key.Back:
                    break;
                default:
                    e.Handled = true;
                    break;
            }
        }

        private void ConfirmButton_Click_Handler(object sender, RoutedEventArgs e)
        {
            Loop_Number = Int32.Parse(LoopTextBox.Text);
            this.Is_Canceled = false;
            this.Close();
        }

        private void CancelButton_Click_Handler(object sender, RoutedEventArgs e)
        {
            this.Is_Canceled = true;
            this.Close();
        }

        /// <summary>
        /// Setting Text here raises this handler again with an in-range value, which changes
        /// nothing on the second pass. Example: "12" plus a typed 8 gives 128, shown as 127;
        /// clearing the box gives 2.
        /// </summary>
        private void LoopTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (LoopTextBox.Text != "")
            {
                int LoopNumber;
                if (!Int32.TryParse(LoopTextBox.Text, out LoopNumber))
                {
                    LoopTextBox.Text = "2";
                    return;
                }
                if (LoopNumber < 2)
                {
                    LoopTextBox.Text = "2";
                }
                if (LoopNumber > 127)
                {
                    LoopTextBox.Text = "127";
                }
            }
            else
            {
                LoopTextBox.Text = "2";
            }
        }
    }
}
