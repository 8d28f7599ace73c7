/*
 * Fills the position editor control from a given pose. Each entry point copies a 24-value position
 * array into the 24 sliders, copies a reference array into Proof_Positions and calls
 * Reset_All_Brushes. The two open overloads also rebuild the Adaptor_Positions frame from two
 * fixed leading bytes, 24 truncated positions and a trailing 50. They restore speed, delay and the
 * music, continue or stop choice. The serial overload also keeps the port, copies the pose bytes
 * into _defauts and marks the control connected. openFreeMode instead clears Lockers, shows the
 * lock checkboxes, disables the sliders and switches to the free-mode button grid.
 */
using System;
using System.IO.Ports;
using System.Windows;
using System.Windows.Controls;

namespace WPFRobotX
{
    /// <summary>
    /// PositionEditControl.xaml 的交互逻辑
    /// </summary>
    public partial class PositionEditControl : UserControl
    {
        /// <summary>
        /// Offline setup: fills the sliders and the Adaptor_Positions frame without a serial port
        /// and ends with stopping set to true. Positions needs at least 24 entries and
        /// Adaptor_Positions at least 27. Proof_Positions must be at least as long as
        /// _proofpositions, otherwise CopyTo or the indexing below throws partway through.
        /// </summary>
        public void open(double[] Positions, double[] _proofpositions, int Speed_Value, int Delay_Value, int State, int Number)
        {
            // CopyTo overwrites Proof_Positions from index 0; entries past the length of
            // _proofpositions keep their previous values.
            _proofpositions.CopyTo(Proof_Positions, 0);
            Is_To_Write = false;
            // Is_Connected stays false in this overload; only the serial overload sets it true.
            Is_Connected = false;

            // Indexes 0 and 1 of the frame always get the fixed values 253 and 0x08, and index 26
            // gets 50; only indexes 2 to 25 come from the pose.
            Adaptor_Positions[0] = 253;
            Adaptor_Positions[1] = 0x08;
            // Position i lands at frame index i + 2, so Positions[17] goes to index 19. The byte
            // cast drops the fraction, so 90.7 is stored as 90.
            for (int i = 0; i < 24; i++)
            {
                Adaptor_Positions[i + 2] = (byte)Positions[i];
            }
            Adaptor_Positions[26] = 50;
            // Slider order follows the Positions index: 0 to 16 feed the named joint sliders, 17
            // to 23 the Extra_Adaptor sliders.
            LeftThighSlider.Value = Positions[0];
            LeftLegSlider.Value = Positions[1];
            LeftAnkleSlider.Value = Positions[2];
            RightThighSlider.Value = Positions[3];
            RightLegSlider.Value = Positions[4];
            RightAnkleSlider.Value = Positions[5];
            LeftArmSlider.Value = Positions[6];
            RightArmSlider.Value = Positions[7];
            LeftBottomSlider.Value = Positions[8];
            LeftFootSlider.Value = Positions[9];
            RightBottomSlider.Value = Positions[10];
            RightFootSlider.Value = Positions[11];
            BackArmLeftSlider.Value = Positions[12];
            LeftHandSlider.Value = Positions[13];
            BackArmRightSlider.Value = Positions[14];
            RightHandSlider.Value = Positions[15];
            HeadSlider.Value = Positions[16];
            Extra_Adaptor_Slider17.Value = Positions[17];
            Extra_Adaptor_Slider18.Value = Positions[18];
            Extra_Adaptor_Slider19.Value = Positions[19];
            Extra_Adaptor_Slider20.Value = Positions[20];
            Extra_Adaptor_Slider21.Value = Positions[21];
            Extra_Adaptor_Slider22.Value = Positions[22];
            Extra_Adaptor_Slider23.Value = Positions[23];
            // Speed and delay are taken directly from the caller's integers.
            SpeedSlider.Value = Speed_Value;
            TimeSlider.Value = Delay_Value;
            // A new TextBlock replaces Last_Block, so it no longer refers to a label highlighted
            // for an earlier pose.
            Last_Block = new TextBlock();
            Reset_All_Brushes();
            // Is_Initializing becomes true only after every slider value above has been assigned.
            Is_Initializing = true;
            // State picks the music mode. 1 leaves the radio buttons and text boxes as they are. 2
            // selects music and shows Number split into low and high parts. 3 and 4 select
            // continue or stop and blank both boxes. Any other value changes nothing besides
            // Music_State and Music_Bit.
            Music_State = State;
            Music_Bit = Number;
            switch (State)
            {
                case 1:
                    break;
                case 2:
                    Music_RadioButton_L.IsChecked = true;
                    Music_Select_Text_Box_L.IsEnabled = true;
                    // Example: Number 300 shows 300 % 256 = 44 in the low box and 300 / 256 = 1
                    // (integer division) in the high box.
                    Music_Select_Text_Box_L.Text = (Music_Bit % 256).ToString();
                    Music_Select_Text_Box_H.IsEnabled = true;
                    Music_Select_Text_Box_H.Text = (Music_Bit / 256).ToString();
                    break;
                case 3:
                    Continue_RadioButton.IsChecked = true;
                    Music_Select_Text_Box_L.Text = "";
                    Music_Select_Text_Box_H.Text = "";
                    break;
                case 4:
                    Stop_RadioButton.IsChecked = true;
                    Music_Select_Text_Box_L.Text = "";
                    Music_Select_Text_Box_H.Text = "";
                    break;
            }
            // stopping ends true here, while the serial overload leaves it false.
            stopping = true;
        }
        /// <summary>
        /// Connected setup: same pose, frame and music handling as the offline overload. It also
        /// keeps Com_Port, copies the pose bytes into _defauts, sets Is_Connected and Is_Conntinue
        /// true and leaves stopping false. Here the flags change before CopyTo, so a too-short
        /// Proof_Positions throws after they are already set.
        /// </summary>
        public void open(SerialPort Com_Port, double[] Positions, Boolean Need_Change_Position, double[] _proofpositions, int Speed_Value, int Delay_Value, int State, int Number)
        {
            Is_To_Write = false;
            Is_Connected = true;
            Is_Conntinue = true;
            _proofpositions.CopyTo(Proof_Positions, 0);
            // Same frame layout as the offline overload: fixed bytes at 0 and 1, pose bytes at 2
            // to 25, 50 at 26.
            Adaptor_Positions[0] = 253;
            Adaptor_Positions[1] = 0x08;
            for (int i = 0; i < 24; i++)
            {
                Adaptor_Positions[i + 2] = (byte)Positions[i];
            }
            Adaptor_Positions[26] = 50;
            LeftThighSlider.Value = Positions[0];
            LeftLegSlider.Value = Positions[1];
            LeftAnkleSlider.Value = Positions[2];
            RightThighSlider.Value = Positions[3];
            RightLegSlider.Value = Positions[4];
            RightAnkleSlider.Value = Positions[5];
            LeftArmSlider.Value = Positions[6];
            RightArmSlider.Value = Positions[7];
            LeftBottomSlider.Value = Positions[8];
            LeftFootSlider.Value = Positions[9];
            RightBottomSlider.Value = Positions[10];
            RightFootSlider.Value = Positions[11];
            BackArmLeftSlider.Value = Positions[12];
            LeftHandSlider.Value = Positions[13];
            BackArmRightSlider.Value = Positions[14];
            RightHandSlider.Value = Positions[15];
            HeadSlider.Value = Positions[16];
            Extra_Adaptor_Slider17.Value = Positions[17];
            Extra_Adaptor_Slider18.Value = Positions[18];
            Extra_Adaptor_Slider19.Value = Positions[19];
            Extra_Adaptor_Slider20.Value = Positions[20];
            Extra_Adaptor_Slider21.Value = Positions[21];
            Extra_Adaptor_Slider22.Value = Positions[22];
            Extra_Adaptor_Slider23.Value = Positions[23];
            SpeedSlider.Value = Speed_Value;
            TimeSlider.Value = Delay_Value;
            // The port object is stored as given; nothing here opens or configures it.
            _serialPort = Com_Port;
            // _defauts gets the same two leading bytes and the same 24 truncated pose bytes as
            // Adaptor_Positions. Index 26 of _defauts is not written here, so it keeps whatever it
            // held before.
            _defauts[0] = 253;
            _defauts[1] = 0x08;
            for (int i = 0; i < 24; i++)
            {
                _defauts[i + 2] = (byte)Positions[i];
            }
            Last_Block = new TextBlock();
            Reset_All_Brushes();
            Is_Initializing = true;
            Music_State = State;
            Music_Bit = Number;
            // Same State mapping as the offline overload; for example State 2 with Number 513
            // shows 1 in the low box and 2 in the high box.
            switch (State)
            {
                case 1:
                    break;
                case 2:
                    Music_RadioButton_L.IsChecked = true;
                    Music_Select_Text_Box_L.IsEnabled = true;
                    Music_Select_Text_Box_L.Text = (Music_Bit % 256).ToString();
                    Music_Select_Text_Box_H.IsEnabled = true;
                    Music_Select_Text_Box_H.Text = (Music_Bit / 256).ToString();
                    break;
                case 3:
                    Continue_RadioButton.IsChecked = true;
                    Music_Select_Text_Box_L.Text = "";
                    Music_Select_Text_Box_H.Text = "";
                    break;
                case 4:
                    Stop_RadioButton.IsChecked = true;
                    Music_Select_Text_Box_L.Text = "";
                    Music_Select_Text_Box_H.Text = "";
                    break;
            }
            stopping = false;

        }

        /// <summary>
        /// Free-mode setup: stores the port, zeroes all 24 Lockers entries and shows the pose on
        /// sliders widened to 200 and disabled. It makes Lock0 to Lock18 visible and unchecked,
        /// swaps EditButtonsGrid for FreeButtonsGrid and fixes speed at 30 and delay at 0. It does
        /// not touch Adaptor_Positions, Is_Connected, Is_To_Write or the music state fields.
        /// </summary>
        public void openFreeMode(SerialPort Com_Port, double[] Positions, double[] _proofpositions)
        {
            // Unlike the open overloads, Is_Initializing is raised before the slider values
            // change, so it is already true while they are assigned.
            Is_Initializing = true;
            _proofpositions.CopyTo(Proof_Positions, 0);
            _serialPort = Com_Port;
            for (int i = 0; i < 24; i++)
            {
                // Every lock entry starts at 0x00.
                Lockers[i] = 0x00;
            }
            LeftThighSlider.Value = Positions[0];
            LeftLegSlider.Value = Positions[1];
            LeftAnkleSlider.Value = Positions[2];
            RightThighSlider.Value = Positions[3];
            RightLegSlider.Value = Positions[4];
            RightAnkleSlider.Value = Positions[5];
            LeftArmSlider.Value = Positions[6];
            RightArmSlider.Value = Positions[7];
            LeftBottomSlider.Value = Positions[8];
            LeftFootSlider.Value = Positions[9];
            RightBottomSlider.Value = Positions[10];
            RightFootSlider.Value = Positions[11];
            BackArmLeftSlider.Value = Positions[12];
            LeftHandSlider.Value = Positions[13];
            BackArmRightSlider.Value = Positions[14];
            RightHandSlider.Value = Positions[15];
            HeadSlider.Value = Positions[16];
            Extra_Adaptor_Slider17.Value = Positions[17];
            Extra_Adaptor_Slider18.Value = Positions[18];
            Extra_Adaptor_Slider19.Value = Positions[19];
            Extra_Adaptor_Slider20.Value = Positions[20];
            Extra_Adaptor_Slider21.Value = Positions[21];
            Extra_Adaptor_Slider22.Value = Positions[22];
            Extra_Adaptor_Slider23.Value = Positions[23];
            // All 24 sliders get width 200 and, further down, IsEnabled false, so in free mode the
            // values are shown but cannot be dragged.
            LeftThighSlider.Width = 200;
            LeftLegSlider.Width = 200;
            LeftAnkleSlider.Width = 200;
            RightThighSlider.Width = 200;
            RightLegSlider.Width = 200;
            RightAnkleSlider.Width = 200;
            LeftArmSlider.Width = 200;
            RightArmSlider.Width = 200;
            LeftBottomSlider.Width = 200;
            LeftFootSlider.Width = 200;
            RightBottomSlider.Width = 200;
            RightFootSlider.Width = 200;
            BackArmLeftSlider.Width = 200;
            LeftHandSlider.Width = 200;
            BackArmRightSlider.Width = 200;
            RightHandSlider.Width = 200;
            HeadSlider.Width = 200;
            Extra_Adaptor_Slider17.Width = 200;
            Extra_Adaptor_Slider18.Width = 200;
            Extra_Adaptor_Slider19.Width = 200;
            Extra_Adaptor_Slider20.Width = 200;
            Extra_Adaptor_Slider21.Width = 200;
            Extra_Adaptor_Slider22.Width = 200;
            Extra_Adaptor_Slider23.Width = 200;
            // Lock checkboxes exist for indexes 0 to 18; each is made visible here and unchecked
            // in the next block.
            Lock0.Visibility = Visibility.Visible;
            Lock1.Visibility = Visibility.Visible;
            Lock2.Visibility = Visibility.Visible;
            Lock3.Visibility = Visibility.Visible;
            Lock4.Visibility = Visibility.Visible;
            Lock5.Visibility = Visibility.Visible;
            Lock6.Visibility = Visibility.Visible;
            Lock7.Visibility = Visibility.Visible;
            Lock8.Visibility = Visibility.Visible;
            Lock9.Visibility = Visibility.Visible;
            Lock10.Visibility = Visibility.Visible;
            Lock11.Visibility = Visibility.Visible;
            Lock12.Visibility = Visibility.Visible;
            Lock13.Visibility = Visibility.Visible;
            Lock14.Visibility = Visibility.Visible;
            Lock15.Visibility = Visibility.Visible;
            Lock16.Visibility = Visibility.Visible;
            Lock17.Visibility = Visibility.Visible;
            Lock18.Visibility = Visibility.Visible;
            Lock0.IsChecked = false;
            Lock1.IsChecked = false;
            Lock2.IsChecked = false;
            Lock3.IsChecked = false;
            Lock4.IsChecked = false;
            Lock5.IsChecked = false;
            Lock6.IsChecked = false;
            Lock7.IsChecked = false;
            Lock8.IsChecked = false;
            Lock9.IsChecked = false;
            Lock10.IsChecked = false;
            Lock11.IsChecked = false;
            Lock12.IsChecked = false;
            Lock13.IsChecked = false;
            Lock14.IsChecked = false;
            Lock15.IsChecked = false;
            Lock16.IsChecked = false;
            Lock17.IsChecked = false;
            Lock18.IsChecked = false;
            LeftThighSlider.IsEnabled = false;
            LeftLegSlider.IsEnabled = false;
            LeftAnkleSlider.IsEnabled = false;
            RightThighSlider.IsEnabled = false;
            RightLegSlider.IsEnabled = false;
            RightAnkleSlider.IsEnabled = false;
            LeftArmSlider.IsEnabled = false;
            RightArmSlider.IsEnabled = false;
            LeftBottomSlider.IsEnabled = false;
            LeftFootSlider.IsEnabled = false;
            RightBottomSlider.IsEnabled = false;
            RightFootSlider.IsEnabled = false;
            BackArmLeftSlider.IsEnabled = false;
            LeftHandSlider.IsEnabled = false;
            BackArmRightSlider.IsEnabled = false;
            RightHandSlider.IsEnabled = false;
            HeadSlider.IsEnabled = false;
            Extra_Adaptor_Slider17.IsEnabled = false;
            Extra_Adaptor_Slider18.IsEnabled = false;
            Extra_Adaptor_Slider19.IsEnabled = false;
            Extra_Adaptor_Slider20.IsEnabled = false;
            Extra_Adaptor_Slider21.IsEnabled = false;
            Extra_Adaptor_Slider22.IsEnabled = false;
            Extra_Adaptor_Slider23.IsEnabled = false;
            // Only one button grid shows at a time: the edit grid collapses and the free grid
            // appears.
            EditButtonsGrid.Visibility = Visibility.Collapsed;
            FreeButtonsGrid.Visibility = Visibility.Visible;
            // The music boxes are blanked and Continue_RadioButton is selected, the same display
            // State 3 gives in the open overloads.
            Music_Select_Text_Box_L.Text = "";
            Music_Select_Text_Box_H.Text = "";
            SpeedSlider.Value = 30;
            TimeSlider.Value = 0;
            // As in the open overloads, Last_Block is replaced by a new TextBlock before
            // Reset_All_Brushes.
            Last_Block = new TextBlock();
            Continue_RadioButton.IsChecked = true;
            Reset_All_Brushes();
            // Is_Free_Mode and FreeCmd are set last, after all controls are configured; FreeCmd
            // starts at 0x01.
            Is_Free_Mode = true;
            FreeCmd = 0x01;
        }
    }
}
