/*
 * Lets the user pick a machine number and a total machine count, then sends both over the serial
 * port passed to the constructor and waits for a one-byte reply. The set button stores the two
 * 1-based choices in static fields and then starts two workers: one writes a four-byte frame a
 * byte at a time, the other reads one byte. When the reading worker finishes, the status text
 * reports success or failure and the completion grid is shown. Is_Canceled tells the caller
 * whether Cancel or the completion button closed the window. The parameterless constructor wires
 * no handlers.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.IO.Ports;
using System.ComponentModel;
using System.Threading;

namespace WPFRobotX
{
    public partial class NumberSetWindow : Window
    {
        static SerialPort Port;
        BackgroundWorker Worker1 = new BackgroundWorker();//write operate
        BackgroundWorker Worker2 = new BackgroundWorker();//read operate

        static bool Is_Complete = false;
        /// <summary>
        /// Both hold 1-based values that the set button fills in before the workers start; they
        /// stay -1 until the first set.
        /// </summary>
        static int Number_of_Machine = -1;
        static int Sum_Number_of_Machine = -1;
        public bool Is_Canceled = false;

        public NumberSetWindow()
        {
            InitializeComponent();

           
        }

        public NumberSetWindow(SerialPort Com_Port)
        {
            InitializeComponent();
            Port = Com_Port;
            this.Number_Combo_Box_Copy.SelectionChanged +=new SelectionChangedEventHandler(Number_Combo_Box_Copy_SelectionChanged);
            Worker1.DoWork += new DoWorkEventHandler(Worker1_DoWork);
            Worker2.DoWork += new DoWorkEventHandler(Worker2_DoWork);
            Worker2.RunWorkerCompleted += new RunWorkerCompletedEventHandler(Worker2_RunWorkerCompleted);

        }

        /// <summary>
        /// Keeps one item per machine up to the chosen total, so picking the third total gives
        /// items 1 to 3. The list is rebuilt only when its count differs, because clearing it drops
        /// the current selection.
        /// </summary>
        private void Number_Combo_Box_Copy_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            int Number_Index = Number_Combo_Box_Copy.SelectedIndex + 1;
            if (Number_Index != this.Number_Combo_Box.Items.Count)
            {
                this.Number_Combo_Box.Items.Clear();
                for (int i = 0; i < Number_Index; i++)
                {
                    ComboBoxItem com_ite = new ComboBoxItem();
                    com_ite.Content = (i + 1).ToString() + "号";
                    this.Number_Combo_Box.Items.Add(com_ite);
                }
            }
           
        }

        void Worker2_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (Is_Complete)
            {
                Number_Set_Label.Text = "设定完成";
                Complete_Grid.Visibility = Visibility.Visible;
            }
            else
            {
                Number_Set_Label.Text = "设定失败";
                Complete_Grid.Visibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// Waits for one byte from the port. Only 0xFB marks success; any other byte leaves the
        /// false set by the set button, and a read timeout also means failure.
        /// </summary>
        void Worker2_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                int read_Data;
                read_Data = Port.ReadByte();
                if (read_Data == 0xFB)
                    Is_Complete = true;
            }
            catch (TimeoutException)
            {
                Is_Complete = false;
            }
        }

        void Worker1_DoWork(object sender, DoWorkEventArgs e)
        {
            if (Port.IsOpen)
            {
                byte[] temp = new byte[4];
                temp[0] = 0xFD;
                temp[1] = 0x09;
                // The casts keep the low byte, so machine 2 of 5 gives the frame FD 09 02 05.
                temp[2] = (byte)Number_of_Machine;
                temp[3] = (byte)Sum_Number_of_Machine;
                for (int i = 0; i < 4; i++)
                {
                    Port.Write(temp, i, 1);
                    Thread.Sleep(10);
                }
            }
            else
            {
                MessageBox.Show("RS232 Port Is Closed!");
                Dispatcher.BeginInvoke(new Action(Close));
            }
        }

        private void Button_Cancel_Click(object sender, RoutedEventArgs e)
        {
            Is_Canceled = true;
            Close();
        }

        private void Button_Set_Click(object sender, RoutedEventArgs e)
        {
            // Needs a selected number no higher than the total. Selecting number 4 with total 2
            // (indexes 3 and 1) does nothing.
            if ("" + Number_Combo_Box.SelectedIndex != "-1" && Number_Combo_Box_Copy.SelectedIndex >= Number_Combo_Box.SelectedIndex)
            {
                Number_Set_Label.Text = "设定中，请等待";
                Is_Complete = false;
                Number_of_Machine = Number_Combo_Box.SelectedIndex + 1;
                Sum_Number_of_Machine = Number_Combo_Box_Copy.SelectedIndex + 1;
                Worker1.RunWorkerAsync();
                Worker2.RunWorkerAsync();
                Number_Set_Grid.Visibility = Visibility.Hidden;
            }
        }

        private void Complete_Button_Click(object sender, RoutedEventArgs e)
        {
            Is_Canceled = false;
            Close();
        }

    }
}
