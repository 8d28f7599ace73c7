/*
 * Turns robot pose data into serial frames and sends them from a download dialog. The poses come
 * from a .shr file read by shrFileIO.SHRFileLoader (file mode) or from the workspace data given to
 * the constructor, sent as all actions or one chosen in the combo box. Button_DownLoad_Clicked
 * builds the frames with a MakeOutputData overload into the static OutputDatas. backgroundWorker1
 * writes them to the static _port, waiting for an acknowledgement after each action header. On
 * success backgroundWorker2 runs and its completion shows the finished view; on error the dialog
 * returns to its connect view.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using System.IO;
using System.IO.Ports;
using System.ComponentModel;
namespace WPFRobotX
{
    public partial class DownloadWindow : Window
    {
        /// <summary>
        /// Built on the UI thread before backgroundWorker1 starts, then only read by its DoWork.
        /// Static, so every instance of the window shares it.
        /// </summary>
        static byte[][] OutputDatas;
        /// <summary>
        /// Set only by CancelButton_Click, just before the window closes.
        /// </summary>
        public bool Is_Cannceled = false;

        /// <summary>
        /// Filled in file mode from the chosen .shr file and passed to the first MakeOutputData
        /// overload.
        /// </summary>
        static FlowChartContent.PosData[] Poses = new FlowChartContent.PosData[1];
        /// <summary>
        /// Starts as a one-slot placeholder and is replaced only when the constructor receives more
        /// than one workspace pose.
        /// </summary>
        private FlowChartContent.PosData[] Output_Workspace_Data = new FlowChartContent.PosData[1];

        /// <summary>
        /// Copy of the constructor's Proof_Poses. CopyTo throws if that array has more than 24
        /// elements.
        /// </summary>
        static double[] Default_Position = new double[24];

        /// <summary>
        /// backgroundWorker1 sends the frames. backgroundWorker2 is started from its completion
        /// handler so that the finished view appears only after a send that did not fail.
        /// </summary>
        BackgroundWorker backgroundWorker1 = new BackgroundWorker();
        BackgroundWorker backgroundWorker2 = new BackgroundWorker();

        /// <summary>
        /// false selects file mode. Option_Spiecify_Checked and Option_All_Checked set it true for
        /// workspace mode.
        /// </summary>
        private bool DownloadMode = false;
        /// <summary>
        /// Read only in workspace mode: true sends every action, false sends the action picked in
        /// Combo_Button.
        /// </summary>
        static bool isAll = false;
        /// <summary>
        /// Replaced by the constructor's Com_Port. Static, so a later window's port replaces it for
        /// all instances.
        /// </summary>
        static SerialPort _port = new SerialPort();

        // Default constructor
        public DownloadWindow()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Fills Combo_Button with one item per distinct action number, in ascending order, with
        /// the number stored in Tag for Button_DownLoad_Clicked to parse. A workspace of exactly
        /// one pose disables the workspace options and leaves Output_Workspace_Data as its
        /// placeholder.
        /// </summary>
        public DownloadWindow(SerialPort Com_Port, double[] Proof_Poses, FlowChartContent.PosData[] WorkspaceData)
        {
            _port = Com_Port;
            Proof_Poses.CopyTo(Default_Position, 0);
            InitializeComponent();
            // Get the sorted count of Position's used
            ObservableCollection<int> Button_selects = new ObservableCollection<int>();
            // Contains keeps each action number once. For example, numbers 2, 0, 2, 1 collect as
            // 2, 0, 1, and OrderBy then yields 0, 1, 2.
            for (int i = 0; i < WorkspaceData.Length ; i++)
            {
                if (!Button_selects.Contains(WorkspaceData[i].number))
                {
                    Button_selects.Add(WorkspaceData[i].number);
                }
            }
            IEnumerable<int> Sorted_selects = Button_selects.OrderBy(n => n);
            foreach (int button_select in Sorted_selects)
            {
                ComboBoxItem item = new ComboBoxItem();
                item.Content = "第" + button_select.ToString() + "号动作";
                item.Tag = button_select;
                Combo_Button.Items.Add(item);
            }
            if (WorkspaceData.Length != 1)
            {
                Output_Workspace_Data = WorkspaceData;
            }
            else
            {
                Option_All.IsEnabled = false;
                Option_Spiecify.IsEnabled = false;
                Combo_Button.IsEnabled = false;
            }
            backgroundWorker1.DoWork += new DoWorkEventHandler(backgroundWorker1_DoWork);
            backgroundWorker1.RunWorkerCompleted += new RunWorkerCompletedEventHandler(backgroundWorker1_RunWorkerCompleted);
            backgroundWorker1.ProgressChanged += new ProgressChangedEventHandler(backgroundWorker1_ProgressChanged);
            
            backgroundWorker2.DoWork += new DoWorkEventHandler(backgroundWorker2_DoWork);
            backgroundWorker2.RunWorkerCompleted += new RunWorkerCompletedEventHandler(backgroundWorker2_RunWorkerCompleted);
            
        }

        /// <summary>
        /// Runs on the UI thread after the empty DoWork, swapping the progress view for the
        /// completion view.
        /// </summary>
        private void backgroundWorker2_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            Complete_Grid.Visibility = Visibility.Visible;
            Connect_Progress_Grid.Visibility = Visibility.Hidden;
            Connect_Label.Text = "下载完成";
        }

        private void backgroundWorker2_DoWork(object sender, DoWorkEventArgs e)
        { 
        }

        /// <summary>
        /// Marks the dialog as cancelled before closing it. A running backgroundWorker1 is not
        /// stopped by this.
        /// </summary>
        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            Is_Cannceled = true;
            this.Close();
        }

        /// <summary>
        /// The null check covers the handler running while InitializeComponent is still building
        /// controls, before FileLoadPathtextbox exists.
        /// </summary>
        private void FileDownload_Checked(object sender, RoutedEventArgs e)
        {
            DownloadMode = false;
            if (FileLoadPathtextbox != null)
            {
                FileLoadPathtextbox.IsEnabled = true;
                FileBrowserButton.IsEnabled = true;
                Combo_Button.IsEnabled = false;
            }
        }

        /// <summary>
        /// ShowDialog's result is not checked. A cancelled dialog leaves FileName empty, so the
        /// text box keeps its previous path.
        /// </summary>
        private void FileBrowser_Cilcked(object sender, RoutedEventArgs e)
        {
            Microsoft.Win32.OpenFileDialog Openfiledir = new Microsoft.Win32.OpenFileDialog();
            Openfiledir.Filter = "shr动作文件(*.shr)|*.shr";
            Openfiledir.Multiselect = false;
            Openfiledir.Title = "打开动作文件";
            Openfiledir.ShowDialog();
            if (Openfiledir.FileName != "")
            {
                FileLoadPathtextbox.Text = Openfiledir.FileName;
            }
        }

        private void ButtonComplete_Clicked(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Hides the connect view first, and every path that does not start the worker restores it
        /// again (or closes the window). File mode loads the file, then builds frames only if the
        /// port is open. Workspace mode picks the all-actions overload or the single-action one.
        /// With no combo item chosen, it returns quietly to the connect view.
        /// </summary>
        private void Button_DownLoad_Clicked(object sender, RoutedEventArgs e)
        {
            Connect_Grid.Visibility = Visibility.Hidden;
            Connect_Progress_Grid.Visibility = Visibility.Visible;
            if (!this.DownloadMode)
            {
                Connect_Label.Text = "正在打开文件";
                string FilePath = this.FileLoadPathtextbox.Text;

                // A missing file closes the whole dialog rather than returning to the connect
                // view.
                if (!File.Exists(FilePath) || FilePath == "")
                {
                    MessageBox.Show("There's No Such File Exist!");
                    this.Close();
                }
                else
                {
                    //Load prefiles
                    Poses = shrFileIO.SHRFileLoader(FilePath);
                    Connect_Label.Text = "文件已打开";
                    if (_port.IsOpen == true)
                    {
                        Connect_Label.Text = "开始下载";
                        OutputDatas = MakeOutputData(Poses, Default_Position);
                        backgroundWorker1.RunWorkerAsync();
                    }
                    else
                    {
                        MessageBox.Show("COM Port is Closed!");
                        Connect_Grid.Visibility = Visibility.Visible;
                        Connect_Progress_Grid.Visibility = Visibility.Hidden;
                    }
                }
            }
            else
            {
                if (_port.IsOpen == true)
                {
                    Connect_Label.Text = "开始下载";
                    // Make Sure You Choose an item from combobox.
                    if (isAll)
                    {
                        OutputDatas = MakeOutputData(Output_Workspace_Data, Default_Position);
                    }
                    else
                    {
                        ComboBoxItem selectedItem = Combo_Button.SelectedItem as ComboBoxItem;
                        if (selectedItem == null)
                        {
                            Connect_Grid.Visibility = Visibility.Visible;
                            Connect_Progress_Grid.Visibility = Visibility.Hidden;
                            return;
                        }
                        // Tag holds the action number boxed by the constructor, so ToString and
                        // Parse recover it.
                        int iselectedNumber = Int32.Parse(selectedItem.Tag.ToString());
                        OutputDatas = MakeOutputData(Output_Workspace_Data, Default_Position, iselectedNumber);
                    }
                    backgroundWorker1.RunWorkerAsync();
                }
                else
                {
                    MessageBox.Show("COM Port is Closed!");
                    Connect_Grid.Visibility = Visibility.Visible;
                    Connect_Progress_Grid.Visibility = Visibility.Hidden;
                }
            } 
        }

        /// <summary>
        /// Raised on the UI thread. The percentage comes from backgroundWorker1_DoWork's index *
        /// 100 / frame count.
        /// </summary>
        private void backgroundWorker1_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            Connect_ProgressBar.Value = (double)e.ProgressPercentage;
        }

        /// <summary>
        /// Exceptions thrown in DoWork, such as the acknowledgement TimeoutException or serial
        /// write errors, arrive here as e.Error instead of crashing the worker thread.
        /// </summary>
        private void backgroundWorker1_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (e.Error != null)
            {
                MessageBox.Show("Download Failed! " + e.Error.Message);
                Connect_Grid.Visibility = Visibility.Visible;
                Connect_Progress_Grid.Visibility = Visibility.Hidden;
                return;
            }
            backgroundWorker2.RunWorkerAsync();
        }

        /// <summary>
        /// Sends frames in order. Three-byte trailer frames are not sent at all, only replaced by a
        /// 100 ms pause, and do not report progress. Other frames go out one byte at a time with 5
        /// ms between bytes. Only after a five-byte action header does the loop wait for a reply;
        /// the 36-byte pose frames are not acknowledged.
        /// </summary>
        private void backgroundWorker1_DoWork(object sender, DoWorkEventArgs e)
        {
            BackgroundWorker worker = sender as BackgroundWorker;
            worker.WorkerReportsProgress = true;
            // The index increment is left to the body because the trailer branch advances and
            // continues on its own.
            for (int index = 0; index < OutputDatas.Length; )
            {
                bool Is_Receive_Finished = false;
                int time_out_count = 0;
                int data_count = 0;
                if (OutputDatas[index].Length == 3)
                {
                    Thread.Sleep(100);
                    index++;
                    continue;
                }
                for (int byte_index = 0; byte_index < OutputDatas[index].Length; byte_index++)
                {
                    _port.Write(OutputDatas[index], byte_index, 1);
                    Thread.Sleep(5);
                }
                // Needs two 252 bytes in a row. Any other byte resets the run and counts towards
                // the limit of ten. For example, 252, 7, 252, 252 finishes after one miss.
                // ReadByte blocks until a byte arrives, or throws its own TimeoutException when
                // the port's ReadTimeout expires.
                if (OutputDatas[index].Length == 5)
                {
                    // Receive Protocol to be enforced
                    while (Is_Receive_Finished == false)
                    {
                        Thread.Sleep(100);  // Not receiving a single byte of mess, sleep
                        if (_port.ReadByte() != 252)
                        {
                            time_out_count++;
                            data_count = 0;
                        }
                        else
                        {
                            data_count++;
                        }
                        if (data_count == 2)
                        {
                            Is_Receive_Finished = true;
                            data_count = 0;
                            time_out_count = 0;
                        }
                        // time_out_count counts wrong bytes, not elapsed time, and a 252 does not
                        // reset it. Only completing the acknowledgement does.
                        if (time_out_count == 10)  // Time out
                        {
                            throw new TimeoutException("No acknowledgement received.");
                        }
                    }
                    Is_Receive_Finished = false;

                }
                // Computed before the increment, so the bar never reaches 100 in this loop. For
                // example, 10 frames give 90 at index 9.
                worker.ReportProgress(index * 100 / OutputDatas.Length);
                index++;
            }
        }
        /// <summary>
        /// Builds the frames for every action that has more than one pose, in ascending action
        /// number; each action's poses keep their input order. Each chosen action yields a
        /// five-byte header, one 36-byte frame per pose and a three-byte trailer. Actions with a
        /// single pose produce nothing. def_Poses is accepted but not read here.
        /// </summary>
        private byte[][] MakeOutputData(FlowChartContent.PosData[] Poses, double[] def_Poses)
        {
            int Output_Position_Count = 0;
            for (int index = 0; index < Poses.Length; index++)
            {
                // Makes the table size the highest action number plus one, with a floor of 25. For
                // example, a maximum of 30 gives 31, and a maximum of 5 gives 25.
                if (Poses[index].number > (Output_Position_Count - 1))
                {
                    Output_Position_Count = Poses[index].number + 1;
                }
            }
            if (Output_Position_Count < 25)
            {
                Output_Position_Count = 25;
            }
            bool[] Output_POSES = new bool[Output_Position_Count];
            int[] POSES_Numbers = new int[Output_Position_Count];
            int temp_flag = -1;
            for (int index = 0; index < Output_Position_Count; index++)
            {
                POSES_Numbers[index] = 0;
                Output_POSES[index] = false;
            }
            // Both branches increment the same counter, so this simply counts poses per action in
            // any input order. A negative action number would index outside the table and throw.
            for (int index = 0; index < Poses.Length; index++)
            {
                if (Poses[index].number != temp_flag)
                {
                    temp_flag = Poses[index].number;
                    POSES_Numbers[temp_flag]++;
                }
                else
                {
                    POSES_Numbers[temp_flag]++;
                }
            }
            temp_flag = -1;
            int Total_Poses_count = 0;
            // Each chosen action needs its pose count plus two frames. For example, action 0 with
            // 3 poses, action 1 with 1 and action 2 with 2 select actions 0 and 2, giving 5 + 4 =
            // 9 frames.
            for (int index = 0; index < Output_Position_Count; index++)
            {
                if (POSES_Numbers[index] > 1)
                {
                    Output_POSES[index] = true;
                    Total_Poses_count = Total_Poses_count + POSES_Numbers[index] + 2;
                }
                else
                {
                    Output_POSES[index] = false;
                }
            }
            byte[][] OutputDatas_Temp = new byte[Total_Poses_count][];

            int Data_index = 0;
            temp_flag = 0;
            bool looping = false;   // Is Looping?
            int looptime = 0;       // Loop time
            for (int index = 0; index < Output_Position_Count; index++)   // index is current POS number
            {
                temp_flag = index;
                if (Output_POSES[temp_flag] == false)
                {
                    continue;
                }
                // Header bytes FD FD FE, then the action number split high byte first. For
                // example, 300 gives 0x01, 0x2C.
                OutputDatas_Temp[Data_index] = new byte[5];
                OutputDatas_Temp[Data_index][0] = (byte)0xfd;
                OutputDatas_Temp[Data_index][1] = (byte)0xfd;
                OutputDatas_Temp[Data_index][2] = (byte)0xfe;
                OutputDatas_Temp[Data_index][3] = (byte)(temp_flag / 256);
                OutputDatas_Temp[Data_index][4] = (byte)(temp_flag % 256);
                Data_index++;
                for (int index2 = 0; index2 < Poses.Length; index2++)
                {
                    if (temp_flag == Poses[index2].number)
                    {
                        // Pose frame layout: 0–3 marker and action number; 4 loop byte; 5–7 sign
                        // masks; 8–31 joint magnitudes; 32 speed; 33 delay; 34–35 music.
                        OutputDatas_Temp[Data_index] = new byte[36];
                        OutputDatas_Temp[Data_index][0] = (byte)0xfd;
                        OutputDatas_Temp[Data_index][1] = (byte)0x01;
                        OutputDatas_Temp[Data_index][2] = (byte)(temp_flag / 256);
                        OutputDatas_Temp[Data_index][3] = (byte)(temp_flag % 256);
                        // looping and looptime live outside the action loop, so an unfinished loop
                        // carries into the next action. With Loop_Time 3, the start pose gets
                        // 0x83, poses inside get 0x83, the end pose gets 0x03, and poses outside
                        // get 0. A pose flagged as both start and end ends up with the start's
                        // value.
                        if (looping == false)
                        {
                            OutputDatas_Temp[Data_index][4] = (byte)(0x00);
                        }
                        if (looping == true && Poses[index2].Is_Loop_Start == false && Poses[index2].Is_Loop_End == false)
                        {
                            OutputDatas_Temp[Data_index][4] = (byte)(0x80 + looptime);   //Looping
                        }
                        if (Poses[index2].Is_Loop_End == true)
                        {
                            looping = false;
                            OutputDatas_Temp[Data_index][4] = (byte)(looptime);
                            looptime = 0;
                        }
                        if (Poses[index2].Is_Loop_Start == true)
                        {
                            looping = true;
                            looptime = Poses[index2].Loop_Time;
                            OutputDatas_Temp[Data_index][4] = (byte)(0x80 + looptime);
                        }

                        // Bit 7 of each mask is the first joint of its group of eight. For
                        // example, joints 0 and 2 negative give 0x80 + 0x20 = 0xA0 in byte 5, and
                        // joint 8 negative sets bit 7 of byte 6.
                        int Negative_int8 = 0;
                        int Negative_int16 = 0;
                        int Negative_int24 = 0;
                        for (int index3 = 0; index3 < 24; index3++)
                        {
                            if (index3 < 8)
                            {
                                if (Poses[index2].Pos[index3] < 0)
                                {
                                    Negative_int8 = Negative_int8 + (int)Math.Pow(2, 7 - index3);
                                }
                            }
                            if (index3 >= 8 && index3 < 16)
                            {
                                if (Poses[index2].Pos[index3] < 0)
                                {
                                    Negative_int16 = Negative_int16 + (int)Math.Pow(2, 15 - index3);
                                }
                            }
                            if (index3 >= 16)
                            {
                                if (Poses[index2].Pos[index3] < 0)
                                {
                                    Negative_int24 = Negative_int24 + (int)Math.Pow(2, 23 - index3);
                                }
                            }
                        }
                        OutputDatas_Temp[Data_index][5] = (byte)(Negative_int8);
                        OutputDatas_Temp[Data_index][6] = (byte)(Negative_int16);
                        OutputDatas_Temp[Data_index][7] = (byte)(Negative_int24);
                        // The sign bit travels separately, so only the magnitude is stored.
                        // Casting truncates fractions, so -12.7 becomes sign bit set and 12. Pos
                        // needs at least 24 entries.
                        for (int index3 = 0; index3 < 24; index3++)
                        {
                            OutputDatas_Temp[Data_index][index3 + 8] = (byte)Math.Abs(Poses[index2].Pos[index3]);
                        }
                        OutputDatas_Temp[Data_index][32] = (byte)Poses[index2].Speed;
                        OutputDatas_Temp[Data_index][33] = (byte)Poses[index2].Delay;
                        // States 1 and 2 send Music_Number high byte first. States 3 and 4 send
                        // fixed marker pairs. Any other state leaves both bytes at the zeros of
                        // the new array.
                        switch(Poses[index2].Music_State)
                        {
                            case 1:
                            case 2:
                                OutputDatas_Temp[Data_index][34] = (byte)(Poses[index2].Music_Number / 256);
                                OutputDatas_Temp[Data_index][35] = (byte)(Poses[index2].Music_Number % 256);
                                break;
                            case 3:
                                OutputDatas_Temp[Data_index][34] = (byte)(0xfc);
                                OutputDatas_Temp[Data_index][35] = (byte)(0xfc);
                                break;
                            case 4:
                                OutputDatas_Temp[Data_index][34] = (byte)(0xfb);
                                OutputDatas_Temp[Data_index][35] = (byte)(0xfb);
                                break;
                        }
                        Data_index++;
                    }
                }
                // Trailer FD FE FE closes the action. DoWork does not transmit it; it only pauses
                // 100 ms on it.
                OutputDatas_Temp[Data_index] = new byte[3];
                OutputDatas_Temp[Data_index][0] = (byte)0xfd;
                OutputDatas_Temp[Data_index][1] = (byte)0xfe;
                OutputDatas_Temp[Data_index][2] = (byte)0xfe;
                Data_index++;
            }
            // Fills any slots left after the last action with trailer frames, so no element of the
            // returned array is null.
            for (int index = Data_index; index < OutputDatas_Temp.Length; index++)
            {
                OutputDatas_Temp[index] = new byte[3];
                OutputDatas_Temp[index][0] = (byte)0xfd;
                OutputDatas_Temp[index][1] = (byte)0xfe;
                OutputDatas_Temp[index][2] = (byte)0xfe;
            }
            return OutputDatas_Temp;
        }

        /// <summary>
        /// Only download the poses of the selected action.
        /// </summary>
        private byte[][] MakeOutputData(FlowChartContent.PosData[] Poses, double[] def_Poses, int selectedNumber)
        {
            int Output_Position_Count = 0;
            for (int index = 0; index < Poses.Length; index++)
            {
                if (Poses[index].number > (Output_Position_Count - 1))
                {
                    Output_Position_Count = Poses[index].number + 1;
                }
            }
            if (Output_Position_Count < 25)
            {
                Output_Position_Count = 25;
            }
            bool[] Output_POSES = new bool[Output_Position_Count];
            int[] POSES_Numbers = new int[Output_Position_Count];
            int temp_flag = -1;
            for (int index = 0; index < Output_Position_Count; index++)
            {
                POSES_Numbers[index] = 0;
                Output_POSES[index] = false;
            }
            for (int index = 0; index < Poses.Length; index++)
            {
                if (Poses[index].number != temp_flag)
                {
                    temp_flag = Poses[index].number;
                    POSES_Numbers[temp_flag]++;
                }
                else
                {
                    POSES_Numbers[temp_flag]++;
                }
            }
            temp_flag = -1;
            int Total_Poses_count = 0;
            for (int index = 0; index < Output_Position_Count; index++)
            {
                // A selectedNumber beyond the table size matches no index and leaves every entry
                // false.
                if (POSES_Numbers[index] > 1 && index == selectedNumber)
                {
                    Output_POSES[index] = true;
                    Total_Poses_count = Total_Poses_count + POSES_Numbers[index] + 2;
                }
                else
                {
                    Output_POSES[index] = false;
                }
            }
            byte[][] OutputDatas_Temp = new byte[Total_Poses_count][];

            int Data_index = 0;
            temp_flag = 0;
            // Loop state starts fresh here and covers only the selected action's poses.
            bool looping = false;   // Is Looping?
            int looptime = 0;       // Loop time
            for (int index = 0; index < Output_Position_Count; index++)   // index is current POS number
            {
                temp_flag = index;
                if (Output_POSES[temp_flag] == false)
                {
                    continue;
                }
                OutputDatas_Temp[Data_index] = new byte[5];
                OutputDatas_Temp[Data_index][0] = (byte)0xfd;
                OutputDatas_Temp[Data_index][1] = (byte)0xfd;
                OutputDatas_Temp[Data_index][2] = (byte)0xfe;
                OutputDatas_Temp[Data_index][3] = (byte)(temp_flag / 256);
                OutputDatas_Temp[Data_index][4] = (byte)(temp_flag % 256);
                Data_index++;
                for (int index2 = 0; index2 < Poses.Length; index2++)
                {
                    if (temp_flag == Poses[index2].number)
                    {
                        OutputDatas_Temp[Data_index] = new byte[36];
                        OutputDatas_Temp[Data_index][0] = (byte)0xfd;
                        OutputDatas_Temp[Data_index][1] = (byte)0x01;
                        OutputDatas_Temp[Data_index][2] = (byte)(temp_flag / 256);
                        OutputDatas_Temp[Data_index][3] = (byte)(temp_flag % 256);
                        if (looping == false)
                        {
                            OutputDatas_Temp[Data_index][4] = (byte)(0x00);
                        }
                        if (looping == true && Poses[index2].Is_Loop_Start == false && Poses[index2].Is_Loop_End == false)
                        {
                            OutputDatas_Temp[Data_index][4] = (byte)(0x80 + looptime);   //Looping
                        }
                        if (Poses[index2].Is_Loop_End == true)
                        {
                            looping = false;
                            OutputDatas_Temp[Data_index][4] = (byte)(looptime);
                            looptime = 0;
                        }
                        if (Poses[index2].Is_Loop_Start == true)
                        {
                            looping = true;
                            looptime = Poses[index2].Loop_Time;
                            OutputDatas_Temp[Data_index][4] = (byte)(0x80 + looptime);
                        }
                        int Negative_int8 = 0;
                        int Negative_int16 = 0;
                        int Negative_int24 = 0;
                        for (int index3 = 0; index3 < 24; index3++)
                        {
                            if (index3 < 8)
                            {
                                if (Poses[index2].Pos[index3] < 0)
                                {
                                    Negative_int8 = Negative_int8 + (int)Math.Pow(2, 7 - index3);
                                }
                            }
                            if (index3 >= 8 && index3 < 16)
                            {
                                if (Poses[index2].Pos[index3] < 0)
                                {
                                    Negative_int16 = Negative_int16 + (int)Math.Pow(2, 15 - index3);
                                }
                            }
                            if (index3 >= 16)
                            {
                                if (Poses[index2].Pos[index3] < 0)
                                {
                                    Negative_int24 = Negative_int24 + (int)Math.Pow(2, 23 - index3);
                                }
                            }
                        }
                        OutputDatas_Temp[Data_index][5] = (byte)(Negative_int8);
                        OutputDatas_Temp[Data_index][6] = (byte)(Negative_int16);
                        OutputDatas_Temp[Data_index][7] = (byte)(Negative_int24);
                        for (int index3 = 0; index3 < 24; index3++)
                        {
                            OutputDatas_Temp[Data_index][index3 + 8] = (byte)Math.Abs(Poses[index2].Pos[index3]);
                        }
                        OutputDatas_Temp[Data_index][32] = (byte)Poses[index2].Speed;
                        OutputDatas_Temp[Data_index][33] = (byte)Poses[index2].Delay;
                        // Same mapping as the switch in the other overload: states 1 and 2 send
                        // the number, 3 and 4 send fixed markers, and other states leave zeros.
                        if (Poses[index2].Music_State == 1)
                        {
                            OutputDatas_Temp[Data_index][34] = (byte)(Poses[index2].Music_Number / 256);
                            OutputDatas_Temp[Data_index][35] = (byte)(Poses[index2].Music_Number % 256);
                        }
                        if (Poses[index2].Music_State == 2)
                        {
                            OutputDatas_Temp[Data_index][34] = (byte)(Poses[index2].Music_Number / 256);
                            OutputDatas_Temp[Data_index][35] = (byte)(Poses[index2].Music_Number % 256);
                        }
                        if (Poses[index2].Music_State == 3)
                        {
                            OutputDatas_Temp[Data_index][34] = (byte)(0xfc);
                            OutputDatas_Temp[Data_index][35] = (byte)(0xfc);
                        }
                        if (Poses[index2].Music_State == 4)
                        {
                            OutputDatas_Temp[Data_index][34] = (byte)(0xfb);
                            OutputDatas_Temp[Data_index][35] = (byte)(0xfb);
                        }
                        Data_index++;
                    }
                }
                OutputDatas_Temp[Data_index] = new byte[3];
                OutputDatas_Temp[Data_index][0] = (byte)0xfd;
                OutputDatas_Temp[Data_index][1] = (byte)0xfe;
                OutputDatas_Temp[Data_index][2] = (byte)0xfe;
                Data_index++;
            }
            for (int index = Data_index; index < OutputDatas_Temp.Length; index++)
            {
                OutputDatas_Temp[index] = new byte[3];
                OutputDatas_Temp[index][0] = (byte)0xfd;
                OutputDatas_Temp[index][1] = (byte)0xfe;
                OutputDatas_Temp[index][2] = (byte)0xfe;
            }
            return OutputDatas_Temp;
        }

        /// <summary>
        /// Switches to workspace mode with a single action chosen from the combo box. The file
        /// controls are disabled because file mode is no longer in use.
        /// </summary>
        private void Option_Spiecify_Checked(object sender, RoutedEventArgs e)
        {
            isAll = false;
            Combo_Button.IsEnabled = true;
            DownloadMode = true;
            FileLoadPathtextbox.IsEnabled = false;
            FileBrowserButton.IsEnabled = false;
        }

        private void Option_All_Checked(object sender, RoutedEventArgs e)
        {
            isAll = true;
            // Guards against the handler running while InitializeComponent is still creating
            // controls. Until Combo_Button exists, only isAll is set and DownloadMode stays as it
            // was. Clearing SelectedIndex drops any earlier single-action choice.
            if (Combo_Button != null)
            {
                Combo_Button.IsEnabled = false;
                Combo_Button.SelectedIndex = -1;
                DownloadMode = true;
                FileLoadPathtextbox.IsEnabled = false;
                FileBrowserButton.IsEnabled = false;
            }
        }
    }
}
