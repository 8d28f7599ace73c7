/*
 * Connects to a device over a chosen COM port and reads two blocks of position data. Connect_Click
 * opens the port at 9600 8N1 and starts two workers at once. Worker 2 sends "S" repeatedly, while
 * worker 1 records 49 bytes starting at 0xFE into Data. On success, workers 3 and 4 run
 * concurrently: worker 3 sends 0xFD, 0x0F and worker 4 records bytes from 0xFC up to 0xFD into
 * PosData. Worker 4's completion decodes ProofPositions and CurrentPositions. Most state is static
 * and shared through _continue, Is_Connected and Is_Completed. Complete_Button_Click hands the
 * open port to the caller through Com_Port.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.IO.Ports;
using System.Threading;
using System.ComponentModel;
using System.Windows.Threading;

namespace WPFRobotX
{
    /// <summary>
    /// Com_Connect.xaml 的交互逻辑
    /// </summary>
    public partial class Com_Connect : Window
    {
        #region Members…
        private static int message = 0x00;
        /// <summary>
        /// Loop flag for every reader and for the "S" sender. Clearing it stops them after their
        /// current byte or sleep.
        /// </summary>
        private static bool _continue = false;
        private static bool Is_Connected = false;
        private static bool Is_Completed = false;
        private static bool Is_Connect_Canceled = false;
        /// <summary>
        /// Filled by worker 1: Data[0] is the 0xFE marker and Data[1..48] hold the 48 values copied
        /// into ProofPositions.
        /// </summary>
        private static double[] Data = new double[100];//从机返回的有效数据
        /// <summary>
        /// Filled by worker 4 from the first 0xFC onward, ending with two 0xFD markers.
        /// </summary>
        private static double[] PosData = new double[100];
        public string Serial_Name;
        private static SerialPort _serialPort;//端口
        public bool Is_Cannceled = false;
        BackgroundWorker backgroundWorker1 = new BackgroundWorker();
        BackgroundWorker backgroundWorker2 = new BackgroundWorker();
        BackgroundWorker backgroundWorker3 = new BackgroundWorker();
        BackgroundWorker backgroundWorker4 = new BackgroundWorker();
        private static Thread Current_Thread;
        private static Thread Current_Thread2;
        public SerialPort Com_Port;
        /// <summary>
        /// Data[1..48] in order, copied after worker 4 completes.
        /// </summary>
        public double[] ProofPositions = new double[48];
        /// <summary>
        /// Either the bytes between 0xFC and 0xFD in PosData, or the first 24 ProofPositions when
        /// that run is not exactly 24 long.
        /// </summary>
        public double[] CurrentPositions = new double[24];

        #endregion
        public Com_Connect()
        {
            InitializeComponent();
            this.Serial_Name = "";
            // Starts as cancelled, so closing the window any way other than Complete_Button_Click
            // reports a cancel to the caller.
            Is_Cannceled = true;
            Com_List.SelectionMode = SelectionMode.Single;
            string[] Port_Names;
            Port_Names = SerialPort.GetPortNames();
            foreach (string Port_Name in Port_Names)
            {
                ListBoxItem lbi = new ListBoxItem();
                lbi.Content = Port_Name;
                Com_List.Items.Add(lbi);
            }
            backgroundWorker1.DoWork += new DoWorkEventHandler(backgroundWorker1_DoWork);
            backgroundWorker2.DoWork += new DoWorkEventHandler(backgroundWorker2_DoWork);

            backgroundWorker1.RunWorkerCompleted += new RunWorkerCompletedEventHandler(backgroundWorker1_RunWorkerCompleted);
            backgroundWorker1.ProgressChanged += new ProgressChangedEventHandler(backgroundWorker1_ProgressChanged);

            backgroundWorker3.DoWork += new DoWorkEventHandler(backgroundWorker3_DoWork);

            backgroundWorker4.DoWork += new DoWorkEventHandler(backgroundWorker4_DoWork);
            backgroundWorker4.RunWorkerCompleted += new RunWorkerCompletedEventHandler(backgroundWorker4_RunWorkerCompleted);
        }

        private void Cancel_Click(object sender, RoutedEventArgs e)
        {
            Is_Cannceled = true;
            _continue = false;
            // Closes the port only if a port name was ever chosen in Connect_Click.
            if (_serialPort != null && !string.IsNullOrEmpty(Serial_Name))
            {
                _serialPort.Close();
            }
            this.Close();
        }

        private void Connect_Click(object sender, RoutedEventArgs e)
        {
            // With no selection the click does nothing.
            if (null != Com_List.SelectedItem)//如果选取了Item
            {
                // Any port from an earlier attempt is flushed and closed before a new one is
                // built, so only one port from this window stays open.
                if (_serialPort != null)
                {
                    if (_serialPort.IsOpen)
                    {
                        _serialPort.DiscardInBuffer();
                    }
                    _serialPort.Close();
                }
                ListBoxItem lbi = Com_List.SelectedItem as ListBoxItem;
                Serial_Name = lbi.Content as string;

                Connect_Label.Text = "正在连接，请等待";
                Connect_Grid.Visibility = Visibility.Hidden;
                Connect_Progress_Grid.Visibility = Visibility.Visible;

                _serialPort = new SerialPort();
                _serialPort.PortName = Serial_Name;
                _serialPort.BaudRate = 9600;
                _serialPort.Parity = Parity.None;
                _serialPort.DataBits = 8;
                _serialPort.StopBits = StopBits.One;
                _serialPort.Handshake = System.IO.Ports.Handshake.None;
                _serialPort.DataReceived += new SerialDataReceivedEventHandler(_serialPort_DataReceived);
                // 24000 ms read and 12000 ms write timeouts. A silent device therefore ends worker
                // 1 only after about 24 s, through TimeoutException.
                _serialPort.ReadTimeout = 4000 * 6;
                _serialPort.WriteTimeout = 2000 * 6;
                try
                {
                    _serialPort.Open();
                }
                catch (Exception ex)
                {
                    Connect_Label.Text = ex.Message;
                    Connect_Progress_Grid.Visibility = Visibility.Hidden;
                    Connect_Grid.Visibility = Visibility.Visible;
                    return;
                }
                // Drops stale input so worker 1 does not take old bytes for the reply.
                _serialPort.DiscardInBuffer();
                Is_Connect_Canceled = false;
                // Must be set before the workers start, because worker 2 returns at once and
                // worker 1 never loops while it is false.
                _continue = true;
                backgroundWorker2.RunWorkerAsync();//开始读初始位置
                backgroundWorker1.RunWorkerAsync();
            }
        }

        private void _serialPort_DataReceived(object sender, SerialDataReceivedEventArgs e)
        {
        }

        /// <summary>
        /// Writes the two bytes separately, 50 ms apart. It runs alongside worker 4, which is
        /// already reading the reply.
        /// </summary>
        void backgroundWorker3_DoWork(object sender, DoWorkEventArgs e)
        {
            byte[] WriteData = new byte[2];
            WriteData[0] = 0xFD;
            WriteData[1] = 0x0F;
            _serialPort.Write(WriteData, 0, 1);
            System.Threading.Thread.Sleep(50);
            _serialPort.Write(WriteData, 1, 1);
        }

        void backgroundWorker4_DoWork(object sender, DoWorkEventArgs e)
        {
            // Reset to true here because worker 1 left it false after its 49th byte.
            _continue = true;
            int i = 0;
            Is_Connected = false;
            Current_Thread = Thread.CurrentThread;
            while (_continue)
            {
                try
                {
                    message = _serialPort.ReadByte();
                    if (message == 0xFC)
                    {
                        Is_Connected = true;
                    }
                    // Storing starts with the 0xFC byte itself. For FC FC a b … FD, PosData begins
                    // FC FC a b, and the FD is stored by the branch below.
                    if ( Is_Connected && message != 0xFD)
                    {
                        PosData[i] = message;
                        i++;
                    }
                    // Writes 0xFD twice as an end marker, then ends the loop and flushes whatever
                    // remains in the input buffer.
                    if (message == 0xFD)
                    {
                        PosData[i] = 0xFD;
                        ++i;
                        PosData[i] = 0xFD;
                        _continue = false;
                        Is_Completed = true;
                        _serialPort.DiscardInBuffer();
                    }
                }
                catch (TimeoutException)
                {
                    // Each of these failures ends the loop with Is_Completed false, so completion
                    // shows the timeout or the cancel message.
                    _continue = false;
                    Is_Completed = false;
                }
                catch (System.IO.IOException)
                {
                    _continue = false;
                    Is_Completed = false;
                }
                catch (InvalidOperationException)
                {
                    _continue = false;
                    Is_Completed = false;
                }
                System.Threading.Thread.Sleep(100);
            }
        }

        void backgroundWorker4_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {

            if (Is_Completed)//如果这次接受是完成的
            {
                // First loop: ignore values until the first 0xFE, then copy the next 48 into
                // ProofPositions. Since Data[0] is 0xFE, this takes Data[1..48].
                int count = 0, j = 0;
                bool i = false, Is_Out = false;
                for (int Index = 0; Index < Data.Length; Index++)
                {
                    if (!Is_Out)
                    {
                        if (i)
                        {
                            if (count == 48)
                            {
                                Is_Out = true;
                            }
                            if (count < 48)
                            {
                                ProofPositions[count] = Data[Index];
                                ++count;
                            }
                        }
                        else
                        {
                            if (Data[Index] == 0xFE)
                            {
                                i = true;
                            }
                        }
                    }
                }
                bool Is_Begin = false;
                bool Is_Final = false;
                for (int Index = 0; Index < PosData.Length; Index++)
                {
                    // Stops at index 74 (100 - 26), so anything stored after that is never
                    // scanned.
                    if (Index > PosData.Length - 26)
                    {
                        break;
                    }
                    // Skips one or two leading 0xFC bytes, then takes the current index in the
                    // same pass. For FC FC at 0 and 1, copying starts at PosData[2]; for a single
                    // FC at 0, it starts at PosData[1].
                    if (!Is_Begin && PosData[Index] == 0xFC)//第一个byte是0xFC，但从机存在0xFC 0xFC
                    {
                        if (PosData[Index + 1] == 0xFC)
                        {
                            Index += 2;
                        }
                        else
                        {
                            Index++;
                        }
                        Is_Begin = true;
                    }
                    if (Is_Begin && !Is_Final)
                    {
                        if (PosData[Index] != 0xFD)
                        {
                            CurrentPositions[j] = PosData[Index];
                            ++j;
                        }
                        else
                        {
                            Is_Final = true;
                        }
                    }
                }
                // A run of any length other than 24 falls back to the first 24 ProofPositions.
                if (j != 24)
                {
                    CurrentPositions = ProofPositions.Take(24).ToArray();
                }
                Connect_Label.Text = "连接完成";
                Connect_Progress_Grid.Visibility = Visibility.Hidden;
                //可以选择是否设置为当前位置，然后返回位置信息，返回主窗口
                Complete_Grid.Visibility = Visibility.Visible;
            }
            else if( !Is_Completed && !Is_Connect_Canceled )
            {
                // Reached on a timeout or read error, when Cancel_Connect_Click was not used.
                Connect_Label.Text = "连接超时，请重新再试";
                Connect_Progress_Grid.Visibility = Visibility.Hidden;
                Connect_Grid.Visibility = Visibility.Visible;
                Connect_ProgressBar.Value = 0;
                Is_Connected = false;
            }
            else if (!Is_Completed && Is_Connect_Canceled)
            {
                Connect_Label.Text = "请从端口列表中选择一个链接";
                Connect_Progress_Grid.Visibility = Visibility.Hidden;
                Connect_Grid.Visibility = Visibility.Visible;
                Connect_ProgressBar.Value = 0;
                Is_Connected = false;
                Data = new double[100];//清空已接收内容
            }
        }

        void backgroundWorker2_DoWork(object sender, DoWorkEventArgs e)//发送“S”信号
        {
            Current_Thread2 = Thread.CurrentThread;
            // Sends up to 40 times, 50 ms apart (about 2 s). It stops early once _continue is
            // cleared by worker 1 finishing or by a cancel.
            for (int i = 0; i < 40; ++i)
            {
                if (_continue)
                {
                    try
                    {
                        // A closed port throws InvalidOperationException, which clears _continue
                        // and also stops the reader.
                        _serialPort.Write("S");
                    }
                    catch (InvalidOperationException)
                    {
                        _continue = false;
                    }
                }
                else
                {
                    return;
                }
                System.Threading.Thread.Sleep(50);
            }
        }

        void backgroundWorker1_ProgressChanged(object sender, ProgressChangedEventArgs e)//接收到一个byte，表明链接成功
        {
            if (Is_Connected)
            {
                Connect_Label.Text = "已连接，正在接收初始位置";
            }
            Connect_ProgressBar.Value = e.ProgressPercentage;
        }

        void backgroundWorker1_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Decides the next step: on timeout or cancel the port list comes back, and on success
            // the second exchange with workers 3 and 4 begins.
            if (!Is_Completed && !Is_Connect_Canceled)
            {
                Connect_Label.Text = "连接超时，请重新再试";
                Connect_Progress_Grid.Visibility = Visibility.Hidden;
                Connect_Grid.Visibility = Visibility.Visible;
                Connect_ProgressBar.Value = 0;
                Is_Connected = false;
            }
            else if (!Is_Completed && Is_Connect_Canceled)
            {
                Connect_Label.Text = "请从端口列表中选择一个链接";
                Connect_Progress_Grid.Visibility = Visibility.Hidden;
                Connect_Grid.Visibility = Visibility.Visible;
                Connect_ProgressBar.Value = 0;
                Is_Connected = false;
                Data = new double[100];//清空已接收内容
            }
            else if (Is_Completed)//如果这次接受是完成的
            {
                backgroundWorker3.RunWorkerAsync();
                backgroundWorker4.RunWorkerAsync();
            }
        }

        void backgroundWorker1_DoWork(object sender, DoWorkEventArgs e)//接收从机发过来的数据
        {
            BackgroundWorker worker = (sender as BackgroundWorker);
            worker.WorkerReportsProgress = true;
            int i = 0;

            // Cleared here and set again only by a 0xFE, so bytes before that marker are dropped.
            Is_Connected = false;
            Current_Thread = Thread.CurrentThread;
            while (_continue)
            {
                try
                {
                    message = _serialPort.ReadByte();
                    if (message == 0xFE)
                    {
                        Is_Connected = true;
                    }
                    // Each byte from 0xFE on is stored until 49 are held. Progress is i*4, so 25
                    // bytes report 100.
                    if (Is_Connected && i < 49)
                    {
                        Data[i] = message;
                        ++i;
                        worker.ReportProgress(i * 4, i);
                    }
                    // After the 49th byte the loop ends as complete and the input buffer is
                    // flushed before the second exchange.
                    if (i == 49)
                    {
                        _continue = false;
                        Is_Completed = true;
                        _serialPort.DiscardInBuffer();
                    }
                }
                catch (TimeoutException)
                {
                    _continue = false;
                    Is_Completed = false;
                }
                catch (System.IO.IOException)
                {
                    _continue = false;
                    Is_Completed = false;
                }
                catch (InvalidOperationException)
                {
                    _continue = false;
                    Is_Completed = false;
                }
                System.Threading.Thread.Sleep(100);
            }
        }

        private void Complete_Button_Click(object sender, RoutedEventArgs e)
        {
            if (Is_Connected)//如果已经链接从机，返回COM口
            {
                // Lowers the read timeout from 24 s to 2 s before handing the port to the caller
                // through Com_Port.
                _serialPort.ReadTimeout = 2000;
                Com_Port = _serialPort;
                Is_Cannceled = false;
            }
            else//没有正确链接从机，那么Cancel
            {
                Is_Cannceled = true;
            }
            this.Close();
        }

        private void Cancel_Connect_Click(object sender, RoutedEventArgs e)//中断链接
        {
            Is_Connect_Canceled = true;
            // Spins every 30 ms while a read is in progress. If _continue is already false,
            // nothing below runs and the UI is not reset here.
            while (_continue)
            {
                // Closing the port first makes any blocked ReadByte fail, then the reader threads
                // are aborted.
                if (Current_Thread.IsBackground)
                {
                    _serialPort.Close();
                    Current_Thread.Abort();
                    if (Current_Thread2.IsBackground && backgroundWorker2.IsBusy)
                    {
                        Current_Thread2.Abort();
                        backgroundWorker2 = new BackgroundWorker();//因为连接会话终止导致backgroundworker2挂起，所以需要新增加一个线程使之继续，但是Abort并不会让线程取消
                        backgroundWorker2.DoWork += new DoWorkEventHandler(backgroundWorker2_DoWork);
                    }
                    // New workers with their handlers reattached let the next Connect_Click call
                    // RunWorkerAsync.
                    backgroundWorker1 = new BackgroundWorker();//不这样写的话会在调用线程中止方法的时候会提示线程无效，使我需要重新调整逻辑
                    backgroundWorker1.DoWork += new DoWorkEventHandler(backgroundWorker1_DoWork);
                    backgroundWorker1.RunWorkerCompleted += new RunWorkerCompletedEventHandler(backgroundWorker1_RunWorkerCompleted);
                    backgroundWorker1.ProgressChanged += new ProgressChangedEventHandler(backgroundWorker1_ProgressChanged);
                    backgroundWorker4 = new BackgroundWorker();
                    backgroundWorker4.DoWork += new DoWorkEventHandler(backgroundWorker4_DoWork);
                    backgroundWorker4.RunWorkerCompleted += new RunWorkerCompletedEventHandler(backgroundWorker4_RunWorkerCompleted);
                    _continue = false;
                    Connect_Label.Text = "请从端口列表中选择一个链接";
                    Connect_Progress_Grid.Visibility = Visibility.Hidden;
                    Connect_Grid.Visibility = Visibility.Visible;
                    Connect_ProgressBar.Value = 0;
                    Is_Connected = false;
                    Data = new double[100];//清空已接收内容
                }
                System.Threading.Thread.Sleep(30);
            }
        }
    }
}
