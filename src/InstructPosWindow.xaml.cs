/*
 * Dialog that lets the user pick one instruction and a music setting for a flow chart block, and
 * hands both back through public fields after it closes. The caller builds it with a mode (and,
 * when editing, the current number and music values), shows it, then reads Is_Canceled,
 * Instruct_Pos_Number, Music_State and Music_Bit. Modes 3 and 4 replace the combo box list, and
 * mode 3 also maps between list positions and stored numbers, so the constructor and the Accept
 * handler must keep that mapping in step. The four music radio buttons are kept mutually exclusive
 * by their Checked handlers, and the two text boxes discard any text that is not an integer.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace WPFRobotX
{
    /// <summary>
    /// 如果按下Cancel按钮，Is_Canceled的值将为true。
    /// </summary>
    public partial class InstructPosWindow : Window
    {
        /// <summary>
        /// Starts true so that closing the window any way other than Accept with a list selection
        /// reports a cancel.
        /// </summary>
        public bool Is_Canceled = true;
        /// <summary>
        /// Stays -1 until a position control is clicked or Accept copies the combo box selection,
        /// so it is only meaningful when Is_Canceled is false.
        /// </summary>
        public int Instruct_Pos_Number = -1;

        /// <summary>
        /// Defaults returned when no music radio button is checked at Accept; the four-argument
        /// constructor overwrites both with the caller's values.
        /// </summary>
        public int Music_Bit = 1028;
        public int Music_State = 3;
        /// <summary>
        /// Mode 0, set by the parameterless constructor, matches no branch in
        /// Button_Accept_Clicked, so in that mode the number comes only from the position click
        /// handlers.
        /// </summary>
        private int Mode = 0;

        public InstructPosWindow()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Builds the dialog for a new block: only the list contents and enabled positions depend
        /// on Mode_Code, and nothing is preselected.
        /// </summary>
        public InstructPosWindow(int Mode_Code)
        {
            InitializeComponent();
            Mode = Mode_Code;
            // Mode 2 disables the InstructPos_0 and InstructPos_8 controls, so those two positions
            // cannot be clicked.
            if (Mode == 2)
            {
                InstructPos_0.IsEnabled = false;
                InstructPos_8.IsEnabled = false;
            }
            else if (Mode == 3)
            {
                // Clearing first replaces the markup's items with four entries; list index 3 is
                // later stored as 20, see Button_Accept_Clicked.
                Instruct_ComboBox.Items.Clear();
                ComboBoxItem Item0 = new ComboBoxItem(); Item0.Content = "1. 左转"; Instruct_ComboBox.Items.Add(Item0);
                ComboBoxItem Item1 = new ComboBoxItem(); Item1.Content = "2. 前进"; Instruct_ComboBox.Items.Add(Item1);
                ComboBoxItem Item2 = new ComboBoxItem(); Item2.Content = "3. 右转"; Instruct_ComboBox.Items.Add(Item2);
                ComboBoxItem Item3 = new ComboBoxItem(); Item3.Content = "4. 舞蹈"; Instruct_ComboBox.Items.Add(Item3);
            }
            else if (Mode == 4)
            {
                // Mode 4 replaces the list with five entries whose indices are stored unchanged.
                Instruct_ComboBox.Items.Clear();
                ComboBoxItem Item0 = new ComboBoxItem(); Item0.Content = "1. 前翻"; Instruct_ComboBox.Items.Add(Item0);
                ComboBoxItem Item1 = new ComboBoxItem(); Item1.Content = "2. 后翻"; Instruct_ComboBox.Items.Add(Item1);
                ComboBoxItem Item2 = new ComboBoxItem(); Item2.Content = "3. 前进一步"; Instruct_ComboBox.Items.Add(Item2);
                ComboBoxItem Item3 = new ComboBoxItem(); Item3.Content = "4. 前进三步"; Instruct_ComboBox.Items.Add(Item3);
                ComboBoxItem Item4 = new ComboBoxItem(); Item4.Content = "5. 连续前进"; Instruct_ComboBox.Items.Add(Item4);
            }
        }

        /// <summary>
        /// Builds the dialog for editing an existing block. State picks the radio button: 1 checks
        /// high and puts Music in the high text box, 2 checks low and puts Music in the low text
        /// box, 4 checks stop; 3 and any other value leave the buttons as InitializeComponent set
        /// them.
        /// </summary>
        public InstructPosWindow(int Seted_Number, int Mode_Code, int Music, int State)
        {
            InitializeComponent();
            Mode = Mode_Code;
            Music_State = State;
            Music_Bit = Music;
            switch (State)
            {
                case 1:
                    Music_RadioButton_H.IsChecked = true;
                    Continue_RadioButton.IsChecked = false;
                    Stop_RadioButton.IsChecked = false;
                    Music_RadioButton_L.IsChecked = false;
                    Music_Select_Text_Box_H.IsEnabled = true;
                    Music_Select_Text_Box_L.IsEnabled = false;
                    Music_Select_Text_Box_H.Text = Music.ToString(); break;
                case 2:
                    Continue_RadioButton.IsChecked = false;
                    Music_RadioButton_H.IsChecked = false;
                    Stop_RadioButton.IsChecked = false;
                    Music_RadioButton_L.IsChecked = false;
                    Music_RadioButton_L.IsChecked = true;
                    Music_Select_Text_Box_H.IsEnabled = false;
                    Music_Select_Text_Box_L.IsEnabled = true;
                    Music_Select_Text_Box_L.Text = Music.ToString(); break;
                case 3:
                    break;
                case 4:
                    Music_RadioButton_H.IsChecked = false;
                    Continue_RadioButton.IsChecked = false;
                    Music_RadioButton_L.IsChecked = false;
                    Stop_RadioButton.IsChecked = true; break;
                default:
                    break;
            }
            if (Mode == 2)
            {
                InstructPos_0.IsEnabled = false;
                InstructPos_8.IsEnabled = false;
            }
            else if (Mode == 3)
            {
                Instruct_ComboBox.Items.Clear();
                ComboBoxItem Item0 = new ComboBoxItem(); Item0.Content = "1. 左转"; Instruct_ComboBox.Items.Add(Item0);
                ComboBoxItem Item1 = new ComboBoxItem(); Item1.Content = "2. 前进"; Instruct_ComboBox.Items.Add(Item1);
                ComboBoxItem Item2 = new ComboBoxItem(); Item2.Content = "3. 右转"; Instruct_ComboBox.Items.Add(Item2);
                ComboBoxItem Item3 = new ComboBoxItem(); Item3.Content = "4. 舞蹈"; Instruct_ComboBox.Items.Add(Item3);
            }
            else if (Mode == 4)
            {
                Instruct_ComboBox.Items.Clear();
                ComboBoxItem Item0 = new ComboBoxItem(); Item0.Content = "1. 前翻"; Instruct_ComboBox.Items.Add(Item0);
                ComboBoxItem Item1 = new ComboBoxItem(); Item1.Content = "2. 后翻"; Instruct_ComboBox.Items.Add(Item1);
                ComboBoxItem Item2 = new ComboBoxItem(); Item2.Content = "3. 前进一步"; Instruct_ComboBox.Items.Add(Item2);
                ComboBoxItem Item3 = new ComboBoxItem(); Item3.Content = "4. 前进三步"; Instruct_ComboBox.Items.Add(Item3);
                ComboBoxItem Item4 = new ComboBoxItem(); Item4.Content = "5. 连续前进"; Instruct_ComboBox.Items.Add(Item4);
            }

            // Restores the selection from Seted_Number; modes 1, 2 and 4 store the list index
            // itself.
            if (Mode == 1 || Mode == 2 || Mode == 4)
            {
                Instruct_ComboBox.SelectedIndex = Seted_Number;
            }
            else if(Mode == 3)
            {
                // Mode 3 inverts the Accept mapping: 20 selects index 3, and 1, 2 or 3 select
                // index 0, 1 or 2, so Seted_Number 2 selects index 1.
                if (Seted_Number == 20)
                {
                    Instruct_ComboBox.SelectedIndex = 3;
                }
                else
                {
                    Instruct_ComboBox.SelectedIndex = Seted_Number-1;
                }
            }
        }

        /// <summary>
        /// Each position control's left button release stores its fixed number from 0 to 20; Accept
        /// overwrites this whenever the combo box has a selection in modes 1 to 4.
        /// </summary>
        private void InstructPos_0_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            Instruct_Pos_Number = 0;
        }

        private void InstructPos_1_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            Instruct_Pos_Number = 1;
        }

        private void InstructPos_2_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            Instruct_Pos_Number = 2;
        }

        private void InstructPos_3_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            Instruct_Pos_Number = 3;
        }

        private void InstructPos_4_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            Instruct_Pos_Number = 4;
        }

        private void InstructPos_5_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            Instruct_Pos_Number = 5;
        }

        private void InstructPos_6_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            Instruct_Pos_Number = 6;
        }

        private void InstructPos_7_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            Instruct_Pos_Number = 7;
        }

        private void InstructPos_8_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            Instruct_Pos_Number = 8;
        }

        private void InstructPos_9_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            Instruct_Pos_Number = 9;
        }

        private void InstructPos_10_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            Instruct_Pos_Number = 10;
        }

        private void InstructPos_11_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            Instruct_Pos_Number = 11;
        }

        private void InstructPos_12_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            Instruct_Pos_Number = 12;
        }

        private void InstructPos_13_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            Instruct_Pos_Number = 13;
        }

        private void InstructPos_14_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            Instruct_Pos_Number = 14;
        }

        private void InstructPos_15_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            Instruct_Pos_Number = 15;
        }

        private void InstructPos_16_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            Instruct_Pos_Number = 16;
        }

        private void InstructPos_17_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            Instruct_Pos_Number = 17;
        }

        private void InstructPos_18_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            Instruct_Pos_Number = 18;
        }

        private void InstructPos_19_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            Instruct_Pos_Number = 19;
        }

        private void InstructPos_20_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            Instruct_Pos_Number = 20;
        }

        private void Button_Accept_Clicked(object sender, RoutedEventArgs e)
        {
            // With no list selection the dialog reports a cancel and leaves both music fields and
            // any clicked number as they were.
            if (Instruct_ComboBox.SelectedIndex == -1) 
            {
                Is_Canceled = true;
            }
            else
            {
                if (Mode == 1 || Mode == 2 || Mode == 4)
                {
                    Instruct_Pos_Number = Instruct_ComboBox.SelectedIndex;
                }
                else if (Mode == 3)
                {
                    // Mode 3 maps index to stored number: 0, 1 and 2 become 1, 2 and 3, and index
                    // 3 becomes 20, the inverse of the constructor.
                    Instruct_Pos_Number = Instruct_ComboBox.SelectedIndex;
                    if (Instruct_Pos_Number == 3)
                    {
                        Instruct_Pos_Number = 20;
                    }
                    else
                    {
                        Instruct_Pos_Number += 1;
                    }
                }
                // The first checked button in this order decides Music_State 1 to 4 and Music_Bit;
                // with none checked both keep their earlier values.
                if (Music_RadioButton_H.IsChecked == true)
                {
                    Music_State = 1;
                    if (Music_Select_Text_Box_H.Text != "")
                    {
                        Music_Bit = int.Parse(Music_Select_Text_Box_H.Text);
                        // The high code range is 0 to 65535; an out-of-range or empty entry sets
                        // Music_Bit to 0 and warns, but Accept still completes with Is_Canceled
                        // false.
                        if (Music_Bit < 0 || Music_Bit > 65535)
                        {
                            Music_Bit = 0;
                            MessageBox.Show("Wrong Music Code!");
                        }
                    }
                    else
                    {
                        Music_Bit = 0;
                        MessageBox.Show("Wrong Music Code!");
                    }
                }
                else if (Music_RadioButton_L.IsChecked == true)
                {
                    Music_State = 2;
                    if (Music_Select_Text_Box_L.Text != "")
                    {
                        Music_Bit = int.Parse(Music_Select_Text_Box_L.Text);
                        // The low code range is 0 to 32767, handled the same way as the high box.
                        if (Music_Bit < 0 || Music_Bit > 32767)
                        {
                            Music_Bit = 0;
                            MessageBox.Show("Wrong Music Code!");
                        }
                    }
                    else
                    {
                        Music_Bit = 0;
                        MessageBox.Show("Wrong Music Code!");
                    }
                }
                else if (Continue_RadioButton.IsChecked == true)
                {
                    Music_State = 3;
                    // Both bytes are 0x64, giving 100 * 256 + 100 = 25700; Stop below uses 0x65 in
                    // both bytes, giving 25957.
                    Music_Bit = 0x64 * 256 + 0x64;
                }
                else if (Stop_RadioButton.IsChecked == true)
                {
                    Music_State = 4;
                    Music_Bit = 0x65 * 256 + 0x65;
                }
                // Reached whenever a list item is selected, even after a music warning was shown.
                Is_Canceled = false;
            }
            this.Close();
        }

        private void Button_Cancel_Clicked(object sender, RoutedEventArgs e)
        {
            // Marks the dialog canceled regardless of any clicks or selection made so far.
            Is_Canceled = true;
            this.Close();
        }


        /// <summary>
        /// Continue and Stop uncheck the other three options but leave the text boxes' enabled
        /// state as it was.
        /// </summary>
        private void Continue_Button_Checked(object sender, RoutedEventArgs e)
        {
            Stop_RadioButton.IsChecked = false;
            Music_RadioButton_H.IsChecked = false;
            Music_RadioButton_L.IsChecked = false;

        }

        private void Stop_Button_Checked(object sender, RoutedEventArgs e)
        {
            Continue_RadioButton.IsChecked = false;
            Music_RadioButton_H.IsChecked = false;
            Music_RadioButton_L.IsChecked = false;
        }

        /// <summary>
        /// Unchecks every option except the low music button and enables only the low text box, so
        /// the box read at Accept matches the checked button.
        /// </summary>
        private void Custom_Button_Checked(object sender, RoutedEventArgs e)
        {
            Continue_RadioButton.IsChecked = false;
            Stop_RadioButton.IsChecked = false;
            Music_RadioButton_H.IsChecked = false;
            Music_Select_Text_Box_L.IsEnabled = true;
            Music_Select_Text_Box_H.IsEnabled = false;
        }

        /// <summary>
        /// Mirror of Custom_Button_Checked for the high music button and high text box.
        /// </summary>
        private void Instruct_Button_Checked(object sender, RoutedEventArgs e)
        {
            Continue_RadioButton.IsChecked = false;
            Stop_RadioButton.IsChecked = false;
            Music_RadioButton_L.IsChecked = false;
            Music_Select_Text_Box_H.IsEnabled = true;
            Music_Select_Text_Box_L.IsEnabled = false;
        }

        /// <summary>
        /// Clears the low text box whenever its text does not parse as an Int32, so a non-numeric
        /// entry is dropped whole; an empty box then makes Accept use 0 with a warning.
        /// </summary>
        private void Custom_Text_Input(object sender, TextChangedEventArgs e)
        {
            Int32 num;
            if (!Int32.TryParse(Music_Select_Text_Box_L.Text, out num))
            {
                Music_Select_Text_Box_L.Text = ""; 
            }
        }

        /// <summary>
        /// Same filter as Custom_Text_Input, applied to the high text box.
        /// </summary>
        private void Instruct_Text_Input(object sender, TextChangedEventArgs e)
        {
            Int32 num;
            if (!Int32.TryParse(Music_Select_Text_Box_H.Text, out num))
            {
                Music_Select_Text_Box_H.Text = "";
            }
        }


    }
}
