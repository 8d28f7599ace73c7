/*
 * Uploads stored motion data from a robot over an already-opened serial port and turns it into
 * `PosData` records for the caller. A button click records whether one numbered action or all
 * actions were chosen, then starts a background worker. The worker sends request bytes and reads
 * replies until four 0xFB bytes arrive, collecting every byte into the static `RawDatas`. When the
 * Complete button is clicked, `TranslateRawData` parses that buffer into `Up_Load_Datas`, and
 * `Is_Successed` is set from the static success flag. The status and selection fields are static,
 * so they are shared by every instance of the window.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO.Ports;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace WPFRobotX
{
    /// <summary>
    /// 下载设置窗口
    /// </summary>
    public partial class UploadPositionWindow : Window
    {
        /// <summary>
        /// Copied from the static upload flag only when the Complete button is clicked, so it stays
        /// false if the window is closed any other way.
        /// </summary>
        public bool Is_Successed = false;
        /// <summary>
        /// 串口对象
        /// </summary>
        private static SerialPort _serialPort = new SerialPort();
        /// <summary>
        /// 上传是否成功
        /// </summary>
        private static bool Is_UpLoad_Successed = false;

        /// <summary>
        /// 用于上传数据的后台工作对象
        /// </summary>
        private BackgroundWorker Upload_Worker = new BackgroundWorker();
        /// <summary>
        /// 读取是否发生错误
        /// </summary>
        private static bool Is_Erro = false;
        /// <summary>
        /// 上传的动作文件数据集合
        /// </summary>
        public FlowChartContent.PosData[] Up_Load_Datas = new FlowChartContent.PosData[1];

        /// <summary>
        /// 是否上传所有动作文件数据
        /// </summary>
        private static bool Is_All = true;
        /// <summary>
        /// 选择上传的动作文件编号
        /// </summary>
        private static int SelectedNumber = -1;
        /// <summary>
        /// 从下位机读取回来的原始数据
        /// </summary>
        private static int[] RawDatas = new int[1];
        /// <summary>
        /// Only builds the XAML. It does not attach the worker handlers and does not assign a port.
        /// </summary>
        public UploadPositionWindow()
        {
            InitializeComponent();
        }

        public UploadPositionWindow(SerialPort _port)
        {
            InitializeComponent();
            // The status fields are static and would otherwise keep values from a previous window.
            // `Is_All` and `SelectedNumber` are not reset here, so they carry over between
            // windows.
            Is_UpLoad_Successed = false;
            Is_Erro = false;
            RawDatas = new int[1];
            Upload_Worker.DoWork += new DoWorkEventHandler(Upload_Worker_DoWork);
            Upload_Worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(Upload_Worker_RunWorkerCompleted);
            Upload_Worker.ProgressChanged += new ProgressChangedEventHandler(Upload_Worker_ProgressChanged);
            // The port is used as given and is never opened or closed here. `DoWork` checks that
            // it is open.
            _serialPort = _port;
        }
        /// <summary>
        /// 上传工作进度条变化的事件处理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Upload_Worker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // Receives the wrapping 0–99 counter from `DoWork`, so the bar cycles to show activity
            // rather than a true percentage.
            this.Connect_ProgressBar.Value = e.ProgressPercentage;
        }
        /// <summary>
        /// 后台工作者的事件处理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Upload_Worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // An exception that escaped `DoWork` lands here, such as a `ReadByte` timeout while
            // reading the page list in all-actions mode, which has no try block. It is treated the
            // same as a flagged timeout.
            if (e.Error != null)
            {
                MessageBox.Show(e.Error.Message);
                Is_Erro = true;
            }
            // A read error closes the window without publishing results. Otherwise the completion
            // panel appears and the caller must click Complete for decoding to happen.
            if (Is_Erro)
            {
                this.Close();
            }
            else
            {
                this.Connect_Progress_Grid.Visibility = Visibility.Hidden;
                this.Complete_Grid.Visibility = Visibility.Visible;
                this.Connect_Label.Text = "动作上传成功";
            }
        }
        /// <summary>
        /// 从hml-3600机器人上下载动作文件
        /// </summary>
        private void Upload_Worker_DoWork(object sender,DoWorkEventArgs e)
        {
            BackgroundWorker worker = sender as BackgroundWorker;
            worker.WorkerReportsProgress = true;
            Collection<int> all_collection = new Collection<int>();
            // If the port is closed, nothing is sent or read. No error is flagged, so the
            // completion panel still appears and `RawDatas` keeps its previous contents.
            if (_serialPort.IsOpen)
            {//单步上传
                int progressCounter;
                if (!Is_All)
                {
                    // Single-action request: two fixed bytes followed by the selected number split
                    // into high and low bytes.
                    byte[] requestData = new byte[4];
                    requestData[0] = 0xfd;
                    requestData[1] = 0x04;
                    // For example, `SelectedNumber` 300 is sent as 1 (300/256) and 44 (300%256).
                    requestData[2] = (byte)(SelectedNumber / 256);
                    requestData[3] = (byte)(SelectedNumber % 256);
                    for (int i = 0; i < requestData.Length; i++)
                    {
                        // Bytes go out one at a time with a 50 ms pause after each.
                        _serialPort.Write(requestData, i, 1);
                        Thread.Sleep(50);
                    }
                    bool is_end = false;
                    int FF_counter = 0;
                    progressCounter = 0;
                    while (!is_end)
                    {
                        int the_Byte = -1;
                        try
                        {
                            the_Byte = _serialPort.ReadByte();
                            // 251 is 0xFB. Only four consecutive 0xFB bytes end the reply. Any
                            // other byte resets the count, so one to three 0xFB bytes in the data
                            // do not stop the read.
                            if (the_Byte == 251)
                            {
                                FF_counter++;
                                all_collection.Add(the_Byte);
                                // For example, the byte sequence 251, 251, 7, 251, 251, 251, 251
                                // counts 1, 2, 0, 1, 2, 3, 4 and ends on the last byte. The
                                // terminator bytes are kept in the buffer for `TranslateRawData`
                                // to find.
                                if (FF_counter == 4)
                                {
                                    is_end = true;
                                    Is_UpLoad_Successed = true;
                                }
                            }
                            else
                            {
                                FF_counter = 0;
                                all_collection.Add(the_Byte);
                            }
                        }
                        catch (TimeoutException)
                        {
                            // A timeout stops the loop and sets `Is_Erro`, so the completion
                            // handler closes the window. Bytes already collected are discarded
                            // because the success flag is false.
                            MessageBox.Show("读取超时");
                            Is_UpLoad_Successed = false;
                            is_end = true;
                            Is_Erro = true;
                        }
                        progressCounter++;
                        // The counter counts 1 to 99, then wraps to 0, once per byte read.
                        if (progressCounter == 100)
                        {
                            progressCounter = 0;
                        }
                        worker.ReportProgress(progressCounter, progressCounter);
                    }
                    if (Is_UpLoad_Successed)
                    {
                        // The buffer is copied into the static `RawDatas` only after a complete
                        // reply, so `TranslateRawData` works on whole messages.
                        RawDatas = new int[all_collection.Count];
                        for (int i = 0; i < all_collection.Count; i++)
                        {
                            RawDatas[i] = all_collection[i];
                        }
                    }
                }
                else
                {
                    // All-actions mode first sends a two-byte request. The reply is a list of
                    // action numbers ending in four 0xFB bytes.
                    byte[] requestData = new byte[2];
                    requestData[0] = 0xfd;
                    requestData[1] = 0x0b;
                    for (int i = 0; i < requestData.Length; i++)
                    {
                        _serialPort.Write(requestData, i, 1);
                        Thread.Sleep(50);
                    }
                    bool continueReadPageNumberInformation = false;
                    int footerCounter = 0;
                    Collection<int> pageNumberInformation = new Collection<int>();
                    while (!continueReadPageNumberInformation)
                    {
                        // This read is outside any try block, so a timeout ends `DoWork` with an
                        // exception that the completion handler shows.
                        int currentByte = _serialPort.ReadByte();
                        if (currentByte == 251)
                        {
                            footerCounter++;
                            if (footerCounter == 4)
                            {
                                continueReadPageNumberInformation = true;
                            }
                        }
                        else
                        {
                            footerCounter = 0;
                        }
                        pageNumberInformation.Add(currentByte);
                        Thread.Sleep(50);
                    }
                    // More than four bytes means at least one number precedes the terminator. Each
                    // pair of bytes before the last four is the high and low byte of one action
                    // number.
                    if (pageNumberInformation.Count > 4)
                    {
                        // For example, a reply of 0, 5, 1, 44, 251, 251, 251, 251 has Count 8. The
                        // loop runs for i = 0 and i = 2 and requests actions 5 and 300.
                        for (int i = 0; i < pageNumberInformation.Count - 4; i += 2)
                        {
                            requestData = new byte[4];
                            requestData[0] = 0xfd;
                            requestData[1] = 0x04;
                            // The two bytes are forwarded exactly as received, in the same layout
                            // as the single-action request.
                            requestData[2] = (byte)pageNumberInformation[i];
                            requestData[3] = (byte)pageNumberInformation[i + 1];
                            for (int j = 0; j < requestData.Length; j++)
                            {
                                _serialPort.Write(requestData, j, 1);
                                Thread.Sleep(50);
                            }
                            // Each action's reply is read the same way as in single mode. All
                            // replies go into one collection, each with its own four-byte
                            // terminator, so the decoder sees them back to back.
                            bool is_end = false;
                            int FF_counter = 0;
                            progressCounter = 0;
                            while (!is_end)
                            {
                                int the_Byte = -1;
                                try
                                {
                                    the_Byte = _serialPort.ReadByte();
                                    if (the_Byte == 251)
                                    {
                                        FF_counter++;
                                        all_collection.Add(the_Byte);
                                        if (FF_counter == 4)
                                        {
                                            is_end = true;
                                            // The flag reflects the last action read. A timeout on
                                            // any action sets it false and `Is_Erro` true, but the
                                            // loop still goes on to request the remaining actions.
                                            Is_UpLoad_Successed = true;
                                        }
                                    }
                                    else
                                    {
                                        FF_counter = 0;
                                        all_collection.Add(the_Byte);
                                    }
                                }
                                catch (TimeoutException)
                                {
                                    MessageBox.Show("读取超时");
                                    Is_UpLoad_Successed = false;
                                    is_end = true;
                                    Is_Erro = true;
                                }
                                progressCounter++;
                                if (progressCounter == 100)
                                {
                                    progressCounter = 0;
                                }
                                worker.ReportProgress(progressCounter, progressCounter);
                            }
                        }
                        if (Is_UpLoad_Successed)
                        {
                            RawDatas = new int[all_collection.Count];
                            for (int i = 0; i < all_collection.Count; i++)
                            {
                                RawDatas[i] = all_collection[i];
                            }
                        }
                    }
                }
            }
        }

        private void Button_Cancel_Click(object sender, RoutedEventArgs e)
        {
            // Clearing the static flag here has no effect on `Is_Successed`, which stays false
            // because it is copied only by the Complete button.
            Is_UpLoad_Successed = false;
            this.Close();
        }

        private void Button_DownLoad_Click(object sender, RoutedEventArgs e)
        {
            // Starts only if all actions are chosen or a number has been typed. An empty box in
            // single mode does nothing.
            if (UploadPositionWindow.Is_All || this.NumberText.Text.Length > 0)
            {
                // The inputs are locked so the static selection cannot change while the worker
                // reads it.
                this.NumberText.IsEnabled = false;
                if (!UploadPositionWindow.Is_All)
                    UploadPositionWindow.SelectedNumber = int.Parse(this.NumberText.Text);
                this.Connect_Grid.Visibility = Visibility.Hidden;
                this.Connect_Progress_Grid.Visibility = Visibility.Visible;
                this.Option_All.IsEnabled = false;
                this.Option_Spiecify.IsEnabled = false;
                this.Connect_Label.Text = "正在上传动作数据";
                this.Upload_Worker.RunWorkerAsync();
            }
        }
        /// <summary>
        /// 读取完成按钮的单击事件处理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Complete_Button_Click(object sender, RoutedEventArgs e)
        {
            // Decoding must run before closing, because the caller gets the records only through
            // `Up_Load_Datas`.
            this.TranslateRawData();
            this.Is_Successed = Is_UpLoad_Successed;
            this.Close();
        }
        /// <summary>
        /// 将POS数据解码
        /// </summary>
        private void TranslateRawData()
        {
            int index = 0;
            Collection<FlowChartContent.PosData> upload_datas = new Collection<FlowChartContent.PosData>();
            int number = -1;
            // Parses the whole buffer from the start. Four 0xFB bytes mark the end of an action.
            // Four 0xFD bytes open one, followed by the action number. Any other byte is skipped
            // one at a time.
            while (index + 3 < RawDatas.Length)
            {
                if (RawDatas[index] == 0xfb)
                {//不是POS数据的开头
                    if (RawDatas[index + 1] == 0xfb &&
                        RawDatas[index + 2] == 0xfb &&
                        RawDatas[index + 3] == 0xfb)
                    {
                        // A full terminator is skipped as a unit.
                        index += 4;
                    }
                }
                else if (RawDatas[index] == 0xfd)
                {//是POS数据的开头
                    if (RawDatas[index + 1] == 0xfd &&
                        RawDatas[index + 2] == 0xfd &&
                        RawDatas[index + 3] == 0xfd)
                    {
                        // The action number is the big-endian pair at offsets 5 and 6 from the
                        // marker, and offset 4 is not read. Every record in this action gets this
                        // number.
                        number = RawDatas[index + 5] * 256 + RawDatas[index + 6];
                        index += 7;
                        // Each pass reads one 32-byte record: a loop byte, three sign bytes, 24
                        // magnitudes, speed, delay and two music bytes. Records repeat until the
                        // four-byte terminator.
                        while (index + 3 < RawDatas.Length)
                        {
                            if (RawDatas[index] == 0xfb &&
                                RawDatas[index + 1] == 0xfb &&
                                RawDatas[index + 2] == 0xfb &&
                                RawDatas[index + 3] == 0xfb)
                            {//动作内容的结尾
                                break;
                            }
                            FlowChartContent.PosData data = new FlowChartContent.PosData();
                            // Every field starts at -1 or false, so a field the record does not
                            // set keeps a recognizable default.
                            data.number = -1;
                            data.Loop_Time = -1;
                            data.Is_Loop_Start = false;
                            data.Is_Loop_End = false;
                            data.Delay = -1;
                            data.Speed = -1;
                            data.Pos = new int[24];
                            data.number = number;
                            if (RawDatas[index] != 0x00)//循环标志
                            {
                                // A loop byte above 0x80 starts a loop, with the count in the low
                                // bits; 0x83 gives a start with `Loop_Time` 3. Any nonzero value
                                // up to 0x80 ends a loop with that value, and 0 means no loop
                                // marker.
                                if (RawDatas[index] > 0x80)
                                {
                                    data.Is_Loop_Start = true;
                                    data.Loop_Time = RawDatas[index] - 128;
                                }
                                else
                                {
                                    data.Is_Loop_End = true;
                                    data.Loop_Time = RawDatas[index];
                                }
                            }
                            index++;
                            //从数据中提取出正负值的标志
                            int symbol_a = RawDatas[index];
                            int symbol_b = RawDatas[index + 1];
                            int symbol_c = RawDatas[index + 2];
                            //从数据中提取出24个舵机的数据
                            int[] _pulse = new int[24];
                            // Magnitudes sit after the three sign bytes, at offsets 3 to 26 from
                            // the current index.
                            for (int j = 0; j < 24; j++)
                            {
                                _pulse[j] = RawDatas[index + j + 3];//先以绝对值的方式提取出来
                            }
                            //根据正负值的标志将信号符号还原
                            for (int j = 0; j < 8; j++)
                            {
                                // Bit 7 of each sign byte belongs to the first servo of its group
                                // of eight. For example, `symbol_a` 0x81 negates servos 0 and 7.
                                int value = symbol_a & (int)(Math.Pow(2, (7 - j)));
                                if (value != 0)
                                {
                                    _pulse[j] *= -1;
                                }
                            }

                            for (int j = 0; j < 8; j++)
                            {
                                int value = symbol_b & (int)(Math.Pow(2, (7 - j)));
                                if (value != 0)
                                {
                                    // The second sign byte covers servos 8 to 15 and the third
                                    // covers servos 16 to 23.
                                    _pulse[j + 8] *= -1;
                                }
                            }

                            for (int j = 0; j < 8; j++)
                            {
                                int value = symbol_c & (int)(Math.Pow(2, (7 - j)));
                                if (value != 0)
                                {
                                    _pulse[j + 16] *= -1;
                                }
                            }
                            index += 3;//跳过正负值的标志
                            //将舵机数据放入data中
                            for (int j = 0; j < 24; j++)
                            {
                                data.Pos[j] = _pulse[j];
                            }
                            index += 24;//跳过24个舵机信号
                           
                            //取出Speed信号
                            data.Speed = (int)(RawDatas[index]);
                            index++;
                            //取出Delay信号
                            data.Delay = (int)(RawDatas[index]);
                            index++;
                            int nu = -1;
                            // All four checks must pass, so both bytes must be neither 0xFB nor
                            // 0xFC. The pair then gives a music number, for example 1, 2 gives
                            // 258, with state 2.
                            if (RawDatas[index] != 0xfb &&
                                RawDatas[index + 1] != 0xfb &&
                                RawDatas[index] != 0xfc &&
                                RawDatas[index + 1] != 0xfc)
                            {
                                nu = RawDatas[index] * 256 + RawDatas[index + 1];
                                data.Music_State = 2;
                            }
                            else if (RawDatas[index] == 0xfb && RawDatas[index + 1] == 0xfb)
                            {
                                // A pair of 0xFB bytes gives state 4 and a pair of 0xFC bytes
                                // gives state 3, both with `Music_Number` -1. A mixed pair matches
                                // no branch, so `Music_State` is left unset.
                                data.Music_State = 4;
                            }
                            else if (RawDatas[index] == 0xfc && RawDatas[index + 1] == 0xfc)
                            {
                                data.Music_State = 3;
                            }
                            data.Music_Number = nu;
                            // Both music bytes are skipped whichever branch was taken, keeping
                            // every record exactly 32 bytes long.
                            index++;
                            index++;
                            upload_datas.Add(data);
                        }
                    }
                }
                else
                {
                    index++;
                }
            }
            // Replaces any earlier result with the records from this decode. An empty or unmatched
            // buffer gives a zero-length array.
            Up_Load_Datas = new FlowChartContent.PosData[upload_datas.Count];
            for (int i = 0; i < upload_datas.Count; i++)
            {
                Up_Load_Datas[i] = upload_datas[i];
            }
        }

        private void Option_All_Checked(object sender, RoutedEventArgs e)
        {
            // These option handlers only set the static mode flag that the download button and
            // `DoWork` read.
            UploadPositionWindow.Is_All = true;
        }

        private void Option_Spiecify_Checked(object sender, RoutedEventArgs e)
        {
            UploadPositionWindow.Is_All = false;
        }
        private void NumberText_KeyDown(object sender, KeyEventArgs e)
        {
            // Only the top-row and keypad digit keys without Shift are let through. Every other
            // key is marked handled and dropped.
            if(((e.Key >= Key.D0 && e.Key <= Key.D9)||
                (e.Key >= Key.NumPad0 && e.Key <= Key.NumPad9)) && (Keyboard.Modifiers & ModifierKeys.Shift) == 0)
            {
                e.Handled = false;
            }
            else
            {
                e.Handled = true;
            }
        }

        private void NumberText_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (this.NumberText.Text.Length > 0)
            {
                // Values above 999 are replaced with "999". That text raises this event again but
                // passes the check, so the handler does not repeat.
                if (int.Parse(NumberText.Text) > 999)
                {
                    this.NumberText.Text = "999";
                }
            }
        }

    }
}
