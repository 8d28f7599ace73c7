/*
 * Runs an erase command over a serial port and waits for the device to confirm it. The download
 * button checks that the port is open and starts the Down worker, which writes 0xFD then 0x05 as
 * two separate bytes. When it finishes without error, the Read worker polls the port until it sees
 * 0xFB, and then the window shows its completion grid. The port is a static field shared by every
 * instance. OnClosed detaches the handlers and cancels the read loop.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using System.IO.Ports;
using System.ComponentModel;

namespace WPFRobotX
{
    /// <summary>
    /// ClearPosWindow
    /// </summary>
    public partial class ClearPosWindow : Window
    {
        #region Members…
        /// <summary>
        /// Static, so every ClearPosWindow shares this one port, and the SerialPort constructor
        /// overwrites it for all of them.
        /// </summary>
        public static SerialPort _serialport = new SerialPort();
        private BackgroundWorker backgroundworker_Down = new BackgroundWorker();
        private BackgroundWorker backgroundworker_Read = new BackgroundWorker();
        #endregion
        /// <summary>
        /// Wires the workers but keeps whatever the static field already holds. Unless an earlier
        /// window set an open port, the download button finds it closed.
        /// </summary>
        public ClearPosWindow()
        {
            InitializeComponent();
            backgroundworker_Down.DoWork += new DoWorkEventHandler(backgroundworker_Down_DoWork);
            backgroundworker_Down.RunWorkerCompleted += new RunWorkerCompletedEventHandler(backgroundworker_Down_RunWorkerCompleted);
            backgroundworker_Down.ProgressChanged += new ProgressChangedEventHandler(backgroundworker_Down_ProgressChanged);
            backgroundworker_Read.DoWork += new DoWorkEventHandler(backgroundworker_Read_DoWork);
            backgroundworker_Read.RunWorkerCompleted += new RunWorkerCompletedEventHandler(backgroundworker_Read_RunWorkerCompleted);
        }
        
        public ClearPosWindow(SerialPort Port)
        {
            InitializeComponent();
            backgroundworker_Down.DoWork += new DoWorkEventHandler(backgroundworker_Down_DoWork);
            backgroundworker_Down.RunWorkerCompleted += new RunWorkerCompletedEventHandler(backgroundworker_Down_RunWorkerCompleted);
            backgroundworker_Down.ProgressChanged += new ProgressChangedEventHandler(backgroundworker_Down_ProgressChanged);
            backgroundworker_Read.DoWork += new DoWorkEventHandler(backgroundworker_Read_DoWork);
            backgroundworker_Read.RunWorkerCompleted += new RunWorkerCompletedEventHandler(backgroundworker_Read_RunWorkerCompleted);
            _serialport = Port;
            // OnClosed removes this subscription, so the port carries no handler from this window
            // after it closes.
            _serialport.DataReceived += new SerialDataReceivedEventHandler(_serialport_DataReceived);
        }

        private void _serialport_DataReceived(object sender, SerialDataReceivedEventArgs e)
        {
            MessageBox.Show("!");
        }
        void backgroundworker_Read_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // On failure only a message box appears and the progress grid stays visible.
            if (e.Error != null)
            {
                MessageBox.Show(e.Error.Message);
                return;
            }
            Complete_Grid.Visibility = Visibility.Visible;
            Connect_Progress_Grid.Visibility = Visibility.Hidden;
            Connect_Label.Text = "擦除完成";
        }

        void backgroundworker_Down_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            Connect_ProgressBar.Value = e.ProgressPercentage;
        }

        void backgroundworker_Down_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (e.Error != null)
            {
                MessageBox.Show(e.Error.Message);
                return;
            }
            // The read loop starts only after both bytes were written without an exception, so the
            // reply is awaited after the whole command has gone out.
            backgroundworker_Read.RunWorkerAsync();
        }

        void backgroundworker_Read_DoWork(object sender, DoWorkEventArgs e)
        {
            BackgroundWorker worker = sender as BackgroundWorker;
            bool Is_Completed = false;
            // Ends on 0xFB or on cancellation. A TimeoutException just retries, and the continue
            // skips the 50 ms sleep. Any other exception ends the worker and reaches
            // RunWorkerCompleted as e.Error.
            while (!Is_Completed && !worker.CancellationPending)
            {
                int message = 0;
                try
                {
                    message = _serialport.ReadByte();
                }
                catch (TimeoutException)
                {
                    continue;
                }
                if (message == 0xFB)
                {
                    Is_Completed = true;
                }
                System.Threading.Thread.Sleep(50);
            }
        }

        void backgroundworker_Down_DoWork(object sender, DoWorkEventArgs e)
        {
            BackgroundWorker worker = sender as BackgroundWorker;
            // ReportProgress throws unless WorkerReportsProgress is true, so it is enabled before
            // the first report.
            worker.WorkerReportsProgress = true;
            byte[] WriteData = new byte[2];
            WriteData[0] = 0xFD;
            WriteData[1] = 0x05;
            // The two bytes go out one at a time with 50 ms between them. Progress is i*100/2,
            // which gives 50 and then 100.
            _serialport.Write(WriteData, 0, 1);
            int i = 1;
            worker.ReportProgress(i * 100 / 2);
            System.Threading.Thread.Sleep(50);
            _serialport.Write(WriteData, 1, 1);
            i += 1;
            worker.ReportProgress(i * 100 / 2);
            System.Threading.Thread.Sleep(50);
        }

        private void Button_Cancel_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private void Button_DownLoad_Click(object sender, RoutedEventArgs e)
        {
            // If the port is closed, the window shows a message and closes without writing
            // anything.
            if (_serialport.IsOpen)
            {
                Connect_Label.Text = "开始擦除";
                Connect_Grid.Visibility = Visibility.Hidden;
                Connect_Progress_Grid.Visibility = Visibility.Visible;
                backgroundworker_Down.RunWorkerAsync();
            }
            else
            {
                System.Windows.MessageBox.Show("SerialPort is Closed!");
                Close();
            }
        }

        private void Complete_Button_Click( object sender,RoutedEventArgs e)
        {
            this.Close();
        }

        protected override void OnClosed(EventArgs e)
        {
            _serialport.DataReceived -= _serialport_DataReceived;
            backgroundworker_Down.RunWorkerCompleted -= backgroundworker_Down_RunWorkerCompleted;
            backgroundworker_Read.RunWorkerCompleted -= backgroundworker_Read_RunWorkerCompleted;
            // CancelAsync throws unless cancellation is supported, so it is enabled first. A
            // ReadByte that is already blocked still waits for its timeout before the loop sees
            // CancellationPending.
            backgroundworker_Read.WorkerSupportsCancellation = true;
            backgroundworker_Read.CancelAsync();
            base.OnClosed(e);
        }
    }
}
