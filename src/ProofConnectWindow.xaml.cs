/*
 * Finds the robot on a chosen serial port and reads its calibration bytes. Connect_Click opens the
 * port and starts two workers together: one sends "S" every 300 ms for about 12 seconds, and the
 * other reads bytes until 254 arrives, then stores 24 bytes and reports progress. When reading
 * ends, the completion handler either copies the values into ProofPositions and shows the finish
 * button, or reports a timeout and shows the connect buttons again. After the window closes, the
 * caller reads Serial_Name, Is_Cannceled and ProofPositions.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.ComponentModel;
using System.Threading;
using System.IO.Ports;

namespace WPFRobotX
{
	/// <summary>
	/// Interaction logic for ProofConnectWindow.xaml
	/// </summary>
	public partial class ProofConnectWindow : Window
	{
		/// <summary>
		/// Both workers share this flag. The reader clears it when it finishes or times out, and
		/// that also stops the sender's writes.
		/// </summary>
		private static bool _continue = false;
		private static SerialPort _serialPort;
		/// <summary>
		/// These flags and Data are static, so their values carry over to a later instance of the
		/// window; Connect_Click clears Is_Connected before each read.
		/// </summary>
		private static bool Is_Connected = false;
		private static bool Is_Completed = false;
		private static double [] Data = new double[100];
		public string Serial_Name;
		public bool Is_Cannceled;
		BackgroundWorker backgroundWorker1 = new BackgroundWorker();
		BackgroundWorker backgroundWorker2 = new BackgroundWorker();
		public double[] ProofPositions = new double[17];

		public ProofConnectWindow()
		{
			this.InitializeComponent();
			this.Serial_Name = "";
			this.Is_Cannceled = true;
			//初始化串口
			this.Com_List.SelectionMode = SelectionMode.Single;
			// Only ports present when the window opens are listed; a port added later appears only
			// in a new window.
			string[] Serial_Names = SerialPort.GetPortNames();
			foreach (String Serial_Name in Serial_Names)
			{
				ListBoxItem item = new ListBoxItem();
				item.Content = Serial_Name;
				this.Com_List.Items.Add(item);
			}

			backgroundWorker1.DoWork += new DoWorkEventHandler(backgroundWorker1_DoWork);
			backgroundWorker2.DoWork += new DoWorkEventHandler(backgroundWorker2_DoWork);
			backgroundWorker1.RunWorkerCompleted += new RunWorkerCompletedEventHandler(backgroundWorker1_RunWorkerCompleted);
			backgroundWorker1.ProgressChanged += new ProgressChangedEventHandler(backgroundWorker1_ProgressChanged);
		}

		private void Cancel_Click(object sender, RoutedEventArgs e)
		{
			if (_serialPort != null)
			{
				_serialPort.Close();
			}

			Is_Cannceled = true;
			this.Close();
		}

		private void Connect_Click(object sender, RoutedEventArgs e)
		{
			if (Com_List.SelectedItem != null)
			{
				// Closing the earlier port first lets the user retry on the same port or another
				// one after a timeout.
				if (_serialPort != null)
				{
					_serialPort.Close();
				}
				ListBoxItem selected_item = Com_List.SelectedItem as ListBoxItem;
				Serial_Name = selected_item.Content as String;
				Progress_Label.Text = "正在连接，请等待";
				ButtonGrid.Visibility = Visibility.Hidden;
				ProgressGrid.Visibility = Visibility.Visible;
				_serialPort = new SerialPort();
				_serialPort.PortName = Serial_Name;
				_serialPort.BaudRate = 9600;
				_serialPort.Parity = Parity.None;
				_serialPort.DataBits = 8;
				_serialPort.StopBits = StopBits.One;
				_serialPort.Handshake = Handshake.None;
				// If no byte arrives within 12 s, ReadByte throws TimeoutException and the reader
				// stops with Is_Completed false.
				_serialPort.ReadTimeout = 12000;
				_serialPort.WriteTimeout = 12000;
				try
				{
					_serialPort.Open();
				}
				catch (Exception ex)
				{
					Progress_Label.Text = ex.Message;
					ProgressGrid.Visibility = Visibility.Hidden;
					ButtonGrid.Visibility = Visibility.Visible;
					return;
				}
				Is_Connected = false;
				_continue = true;
				// The sender starts first and the reader right after, so reading is under way
				// while the polling writes go out.
				backgroundWorker2.RunWorkerAsync();
				backgroundWorker1.RunWorkerAsync();
			}
		}

		private void Button_Complete_Click(object sender, RoutedEventArgs e)
		{
			// This handler is reachable only once reading has completed, because the finish button
			// is shown only then.
			if (Is_Connected)
			{
				this.Is_Cannceled = false;
			}
			else
			{
				this.Is_Cannceled = true;
			}
			_serialPort.Close();
			this.Close();
		}

		void backgroundWorker2_DoWork(object sender, DoWorkEventArgs e)
		{
			// The loop runs a fixed 40 rounds, about 12 s. Once _continue clears it stops writing
			// but keeps sleeping until all rounds are done.
			for (int i = 0; i < 40; i++)
			{
                if (_continue)
                {
                    _serialPort.Write("S");
                }
				Thread.Sleep(300);
			}
		}
		void backgroundWorker1_ProgressChanged(object sender, ProgressChangedEventArgs e)
		{
			if (Is_Connected)
			{
				Progress_Label.Text = "已连接，正在进行校对";
			}
			// The percentage is the byte count times 4, so it peaks at 96 once all 24 bytes are
			// in.
			ProofProgressBar.Value = e.ProgressPercentage;
		}

		void backgroundWorker1_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
		{
			if (Is_Completed)
			{
				// Data[0] holds the 254 byte itself, so the 17 values come from Data[1] to
				// Data[17]; Data[18] to Data[23] are not copied.
				for (int i = 0; i < 17; i++)
				{
					this.ProofPositions[i] = Data[i + 1];
				}
                Progress_Label.Text = "校对完成";
				ProgressGrid.Visibility = Visibility.Hidden;
                CompleteGrid.Visibility = Visibility.Visible;
			}
			else
			{
                Progress_Label.Text = "连接超时，请重新再试";
				ProgressGrid.Visibility = Visibility.Hidden;
				ButtonGrid.Visibility = Visibility.Visible;
				ProofProgressBar.Value = 0;
			}

		}

		void backgroundWorker1_DoWork(object sender, DoWorkEventArgs e)
		{
			BackgroundWorker senders = sender as BackgroundWorker;
			// ReportProgress checks this property when it is called, so it must be true before the
			// first report.
			senders.WorkerReportsProgress = true;
			int i = 0;
			while (_continue)
			{
				try
				{
					int dataread = 0;
					dataread = _serialPort.ReadByte();
					
					// Is_Connected is set before the store below, so the 254 byte becomes Data[0]
					// and every byte before it is discarded.
					if (dataread == 254)
					{
						Is_Connected = true;
					}
					if (Is_Connected && i < 24)
					{
						Data[i] = dataread;
						i++;
                        senders.ReportProgress(i*4, i);
					}
					if (i == 24)
					{
						_continue = false;
						Is_Completed = true;
					}
				}
				catch (System.TimeoutException)
				{
					_continue = false;
					Is_Completed = false;
				}
				// The 100 ms pause after each byte slows reading; meanwhile incoming bytes wait in
				// the port's receive buffer.
				Thread.Sleep(100);
			}
		}
	}
}
