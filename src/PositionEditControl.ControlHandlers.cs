/*
 * Event handlers for a WPF pose editor, wiring sliders, text boxes, radio buttons and lock toggles
 * to shared fields of the control. Every exit path (agree, cancel, confirm, free-mode cancel)
 * builds the same 24-entry array of offsets, each slider's value minus the Proof_Positions entry
 * at the same index, and passes it to OnExitEvent with a result code, the truncated speed and
 * time, and Music_State and Music_Bit. Only Agreed_Clicked recomputes the two music values; the
 * other exits pass whatever they last held. Handlers for sliders 17 to 23 copy their value into
 * Adaptor_Positions at the slider number plus two, set Is_To_Write, and some of them also select
 * and rotate a part of the 3D model. Free mode is driven through FreeCmd, Lockers and the
 * per-slider enabled state.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media.Media3D;
using System.Windows.Input;
using System.Windows.Media;
namespace WPFRobotX
{
    public partial class PositionEditControl : UserControl
    {
        #region Functions that offers event handler for UI controls
        #region Initialization buttons
        // Part of Editor Palate Panel
        private void Agreed_Clicked(object sender, RoutedEventArgs e)
        {
            // The music radio buttons decide Music_State and Music_Bit. If none of the three is
            // checked, both fields keep their earlier values.
            if (Music_RadioButton_L.IsChecked == true)
            {
                Music_State = 2;
                if (Music_Select_Text_Box_L.Text != "")
                    Music_Bit = Int32.Parse(Music_Select_Text_Box_L.Text) + Int32.Parse(Music_Select_Text_Box_H.Text) * 256;
                else
                {
                    // An empty low box falls back to state 3 with a zero code and a warning. The
                    // exit event is still raised below with these values.
                    Music_State = 3;
                    Music_Bit = 0;
                    MessageBox.Show("Wrong Music Code!");
                }
            }

            else if (Continue_RadioButton.IsChecked == true)
            {
                Music_State = 3;
                Music_Bit = 64764;
            }
            else if (Stop_RadioButton.IsChecked == true)
            {
                Music_State = 4;
                Music_Bit = 64507;
            }

            // Drops this control's reference to the port before leaving the editor. The same step
            // is done in Cancel_Clicked, but not on the confirm or free-mode exits.
            if (_serialPort != null)
                _serialPort = null;
            // stopping is set before OnExitEvent runs, so any handler reacting to the exit already
            // sees it as true.
            stopping = true;
            // Each entry is an offset from the default pose, in fixed index order 0 to 23. For
            // example, a slider at 120 whose Proof_Positions entry is 100 yields 20, and a slider
            // at its default yields 0.
            double[] arg = { LeftThighSlider.Value - Proof_Positions[0],
                             LeftLegSlider.Value - Proof_Positions[1], LeftAnkleSlider.Value - Proof_Positions[2],
                             RightThighSlider.Value - Proof_Positions[3], RightLegSlider.Value - Proof_Positions[4],
                             RightAnkleSlider.Value - Proof_Positions[5], LeftArmSlider.Value - Proof_Positions[6], RightArmSlider.Value - Proof_Positions[7],
                             LeftBottomSlider.Value - Proof_Positions[8], LeftFootSlider.Value - Proof_Positions[9], RightBottomSlider.Value - Proof_Positions[10],
                             RightFootSlider.Value - Proof_Positions[11], BackArmLeftSlider.Value - Proof_Positions[12], LeftHandSlider.Value - Proof_Positions[13],
                             BackArmRightSlider.Value - Proof_Positions[14], RightHandSlider.Value - Proof_Positions[15], HeadSlider.Value - Proof_Positions[16],
                             Extra_Adaptor_Slider17.Value-Proof_Positions[17],Extra_Adaptor_Slider18.Value-Proof_Positions[18],Extra_Adaptor_Slider19.Value-Proof_Positions[19],
                                Extra_Adaptor_Slider20.Value-Proof_Positions[20],Extra_Adaptor_Slider21.Value-Proof_Positions[21],Extra_Adaptor_Slider22.Value-Proof_Positions[22],
                                Extra_Adaptor_Slider23.Value-Proof_Positions[23]};
            // Result code 1 marks the agree exit. Cancel and free-mode cancel use 2, and confirm
            // uses 3. Speed and time are cast to int, so a fractional slider value is truncated
            // toward zero.
            OnExitEvent(new ExitEventArgs(1, arg, (int)SpeedSlider.Value, (int)TimeSlider.Value, Music_State, Music_Bit));
        }

        private void Cancel_Clicked(object sender, RoutedEventArgs e)
        {
            if (_serialPort != null)
                _serialPort = null;
            stopping = true;
            double[] arg = { LeftThighSlider.Value - Proof_Positions[0],
                             LeftLegSlider.Value - Proof_Positions[1], LeftAnkleSlider.Value - Proof_Positions[2],
                             RightThighSlider.Value - Proof_Positions[3], RightLegSlider.Value - Proof_Positions[4],
                             RightAnkleSlider.Value - Proof_Positions[5], LeftArmSlider.Value - Proof_Positions[6], RightArmSlider.Value - Proof_Positions[7],
                             LeftBottomSlider.Value - Proof_Positions[8], LeftFootSlider.Value - Proof_Positions[9], RightBottomSlider.Value - Proof_Positions[10],
                             RightFootSlider.Value - Proof_Positions[11], BackArmLeftSlider.Value - Proof_Positions[12], LeftHandSlider.Value - Proof_Positions[13],
                             BackArmRightSlider.Value - Proof_Positions[14], RightHandSlider.Value - Proof_Positions[15], HeadSlider.Value - Proof_Positions[16],
                             Extra_Adaptor_Slider17.Value-Proof_Positions[17],Extra_Adaptor_Slider18.Value-Proof_Positions[18],Extra_Adaptor_Slider19.Value-Proof_Positions[19],
                                Extra_Adaptor_Slider20.Value-Proof_Positions[20],Extra_Adaptor_Slider21.Value-Proof_Positions[21],Extra_Adaptor_Slider22.Value-Proof_Positions[22],
                                Extra_Adaptor_Slider23.Value-Proof_Positions[23]};
            OnExitEvent(new ExitEventArgs(2, arg, (int)SpeedSlider.Value, (int)TimeSlider.Value, Music_State, Music_Bit));
        }
        #endregion
        #region TextBox functions
        // Allow users to change textbox's text number and sync it with its corresponding slider
        private void SpeedLevelChanged(object sender, KeyEventArgs e)
        {
            // Only the top-row digit keys and Backspace are left unhandled, so they reach the text
            // box. Every other key, including numeric-keypad digits, is marked handled and never
            // inserts text.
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

        /// <summary>
        /// Keeps the speed box and slider in step. Text that fails to parse reverts to the slider's
        /// current value, anything above 100 is clamped to 100, and an empty box becomes "0". For
        /// example, typing 150 shows 100, and the slider goes to 100.
        /// </summary>
        private void SpeedTextChanged(object sender, TextChangedEventArgs e)
        {
            if (SpeedTextBox.Text != string.Empty)
            {
                int insertedValue = 0;
                if (!Int32.TryParse(SpeedTextBox.Text, out insertedValue))
                {
                    insertedValue = (int)SpeedSlider.Value;
                    // Writing Text from inside TextChanged raises this handler again. On that
                    // second pass the text parses and simply pushes the same value to the slider.
                    SpeedTextBox.Text = insertedValue.ToString();
                }
                if (insertedValue > 100)
                {
                    insertedValue = 100;
                    SpeedTextBox.Text = "100";
                }
                // Only the upper bound is checked here. A value below the slider's Minimum is
                // coerced by the slider itself, but the box keeps the typed text.
                SpeedSlider.Value = insertedValue;
            }
            else
            {
                SpeedTextBox.Text = "0";
                SpeedSlider.Value = 0;
            }
        }
        /// <summary>
        /// Same rules as SpeedTextChanged, applied to the time box and TimeSlider. Unparseable text
        /// reverts to the slider value, values above 100 clamp to 100, and empty text becomes "0".
        /// </summary>
        private void TimeTextChanged(object sender, TextChangedEventArgs e)
        {
            if (TimeTextBox.Text != string.Empty)
            {
                int insertedValue = 0;
                if (!Int32.TryParse(TimeTextBox.Text, out insertedValue))
                {
                    insertedValue = (int)TimeSlider.Value;
                    TimeTextBox.Text = insertedValue.ToString();
                }
                if (insertedValue > 100)
                {
                    insertedValue = 100;
                    TimeTextBox.Text = "100";
                }
                TimeSlider.Value = insertedValue;
            }
            else
            {
                TimeTextBox.Text = "0";
                TimeSlider.Value = 0;
            }
        }
        #endregion
        #region Model View Control Panel
        // Pan the whole robot in all kinds of direction by mouse wheel
        private void ModelView_MouseWheel(object sender, MouseWheelEventArgs e)
        {
            // Works only after a slider handler has set Is_Move_Model and while free mode is off.
            // Integer division turns a standard wheel notch of 120 into 2, or -2 when scrolling
            // the other way. A delta smaller than 60 in size gives 0.
            if (Is_Move_Model && !Is_Free_Mode)
                MoveModel( e.Delta/60);
        }

        // Reset the camera to its original position by clicking the button
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            // Restores the fixed start view, 535 units out on the Z axis and looking back along -Z
            // toward the origin. Other camera properties such as the field of view are left as
            // they are.
            PerspectiveCamera cam = ModelView.Camera as PerspectiveCamera;
            cam.Position = new Point3D(0, 0, 535);
            cam.LookDirection = new Vector3D(0, 0, -1);
        }
        #endregion
        #region Organ Functions
        /// <summary>
        /// Turns the model part by the offset from the default, so a slider at its Proof_Positions
        /// value gives a rotation of 0. This happens only when Is_Need_Move_Model is set.
        /// </summary>
        private void Extra_Adaptor_Slider17_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            if (Is_Need_Move_Model)
                Rotated_RightHand(Extra_Adaptor_Slider17.Value - Proof_Positions[17]);
            int valus = (int)Extra_Adaptor_Slider17.Value;
            if (Is_Initializing == true)
                Select_Organ("Hand_Right");
            // Slider 17 maps to Adaptor_Positions[19]. Sliders 17 to 23 all store at their own
            // number plus two.
            Adaptor_Positions[19] = (byte)valus;
            // The label is checked for null because this handler can run before the label element
            // has been assigned.
            if( Num_Label_Extra_Adaptor17 != null) 
                Num_Label_Extra_Adaptor17.Text = valus.ToString();
            // Is_To_Write flags that the stored positions changed. Is_Move_Model and MovingModel
            // let the mouse wheel act on this part afterwards.
            Is_To_Write = true;
            Is_Move_Model = true;
            MovingModel = "HandRight";
        }

        private void Extra_Adaptor_Slider18_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            // Adds a fixed 175 after removing the default. For example, a slider at 100 with a
            // default of 90 rotates by 10 + 175 = 185.
            if (Is_Need_Move_Model)
                Rotated_Breast(Extra_Adaptor_Slider18.Value - Proof_Positions[18] + 175);
            int valus = (int)Extra_Adaptor_Slider18.Value;
            if (Is_Initializing == true)
            {
                Select_Organ("Breast");
                // Clears the earlier label highlight, marks this label DarkRed and remembers it in
                // Last_Block. That way one adaptor label at a time is marked.
                Reset_All_Textblock();
                Extra_Adaptor18.Foreground = System.Windows.Media.Brushes.DarkRed;
                Last_Block = Extra_Adaptor18;
            }
            Adaptor_Positions[20] = (byte)valus;
            if (Num_Label_Extra_Adaptor18 != null)
                Num_Label_Extra_Adaptor18.Text = valus.ToString();
            Is_To_Write = true;
            Is_Move_Model = true;
            MovingModel = "Breast";
        }

        private void Extra_Adaptor_Slider19_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            // Unlike sliders 17 and 18, this slider sets Is_Move_Model and MovingModel only inside
            // the initializing branch, and it never rotates the model here.
            if (Is_Initializing == true)
            {
                Select_Organ("Tire3");
                Reset_All_Textblock();
                Extra_Adaptor19.Foreground = System.Windows.Media.Brushes.DarkRed;
                Last_Block = Extra_Adaptor19;
                Is_Move_Model = true;
                MovingModel = "TireRight";
            }
            // There is no null guard here, so this label must already exist whenever this slider's
            // value changes.
            Num_Label_Extra_Adaptor19.Text = ((int)Extra_Adaptor_Slider19.Value).ToString();
            // The double is cast straight to byte, dropping any fractional part. It is stored at
            // index 21.
            Adaptor_Positions[21] = (byte)Extra_Adaptor_Slider19.Value;
            Is_To_Write = true;
        }

        private void Extra_Adaptor_Slider20_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            // Same pattern as slider 19. It selects "Tire2", enables wheel moves on "TireLeft" and
            // stores the value at index 22.
            if (Is_Initializing == true)
            {
                Select_Organ("Tire2");
                Reset_All_Textblock();
                Extra_Adaptor20.Foreground = System.Windows.Media.Brushes.DarkRed;
                Last_Block = Extra_Adaptor20;
                Is_Move_Model = true;
                MovingModel = "TireLeft";
            }
            Num_Label_Extra_Adaptor20.Text = ((int)Extra_Adaptor_Slider20.Value).ToString();
            Adaptor_Positions[22] = (byte)Extra_Adaptor_Slider20.Value;
            Is_To_Write = true;
        }

        private void Extra_Adaptor_Slider21_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            // Sliders 21 to 23 only highlight their label, update the number and store the value
            // at indexes 23 to 25. They select no model part.
            if (Is_Initializing == true)
            {
                Reset_All_Textblock();
                Extra_Adaptor21.Foreground = System.Windows.Media.Brushes.DarkRed;
                Last_Block = Extra_Adaptor21;
            }
            Num_Label_Extra_Adaptor21.Text = ((int)Extra_Adaptor_Slider21.Value).ToString();
            Adaptor_Positions[23] = (byte)Extra_Adaptor_Slider21.Value;
            Is_To_Write = true;
        }

        private void Extra_Adaptor_Slider22_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            if (Is_Initializing == true)
            {
                Reset_All_Textblock();
                Extra_Adaptor22.Foreground = System.Windows.Media.Brushes.DarkRed;
                Last_Block = Extra_Adaptor22;
            }
            Num_Label_Extra_Adaptor22.Text = ((int)Extra_Adaptor_Slider22.Value).ToString();
            Adaptor_Positions[24] = (byte)Extra_Adaptor_Slider22.Value;
            Is_To_Write = true;
        }

        private void Extra_Adaptor_Slider23_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            if (Is_Initializing == true)
            {
                Reset_All_Textblock();
                Extra_Adaptor23.Foreground = System.Windows.Media.Brushes.DarkRed;
                Last_Block = Extra_Adaptor23;
            }
            Num_Label_Extra_Adaptor23.Text = ((int)Extra_Adaptor_Slider23.Value).ToString();
            Adaptor_Positions[25] = (byte)Extra_Adaptor_Slider23.Value;
            Is_To_Write = true;
        }
        #endregion
        #region Control Panel
        // The default positions button will restore all sliders to their default positions
        private void Default_Pos_Button_Click(object sender, RoutedEventArgs e)
        {
            // Moving every slider back to its Proof_Positions entry makes each offset in the exit
            // array 0. Each slider whose value actually changes raises its ValueChanged handler,
            // which for sliders 17 to 23 also updates Adaptor_Positions and Is_To_Write.
            LeftThighSlider.Value = Proof_Positions[0];
            LeftLegSlider.Value = Proof_Positions[1];
            LeftAnkleSlider.Value = Proof_Positions[2];
            RightThighSlider.Value = Proof_Positions[3];
            RightLegSlider.Value = Proof_Positions[4];
            RightAnkleSlider.Value = Proof_Positions[5];
            LeftArmSlider.Value = Proof_Positions[6];
            RightArmSlider.Value = Proof_Positions[7];
            LeftBottomSlider.Value = Proof_Positions[8];
            LeftFootSlider.Value = Proof_Positions[9];
            RightBottomSlider.Value = Proof_Positions[10];
            RightFootSlider.Value = Proof_Positions[11];
            BackArmLeftSlider.Value = Proof_Positions[12];
            LeftHandSlider.Value = Proof_Positions[13];
            BackArmRightSlider.Value = Proof_Positions[14];
            RightHandSlider.Value = Proof_Positions[15];
            HeadSlider.Value = Proof_Positions[16];
            Extra_Adaptor_Slider17.Value = Proof_Positions[17];
            Extra_Adaptor_Slider18.Value = Proof_Positions[18];
            Extra_Adaptor_Slider19.Value = Proof_Positions[19];
            Extra_Adaptor_Slider20.Value = Proof_Positions[20];
            Extra_Adaptor_Slider21.Value = Proof_Positions[21];
            Extra_Adaptor_Slider22.Value = Proof_Positions[22];
            Extra_Adaptor_Slider23.Value = Proof_Positions[23];
        }
        // Event handling for Music Pattern
        private void Custom_Text_Changed(object sender, TextChangedEventArgs e)
        {
            // Keeps the low music box within 0 to 255. Non-numeric or empty text becomes "0", and
            // the box rewrites itself, which raises this handler once more with a valid value.
            int temp = 0;
            if (!Int32.TryParse(Music_Select_Text_Box_L.Text, out temp))
                Music_Select_Text_Box_L.Text = "0";
            else if (temp < 0)
                Music_Select_Text_Box_L.Text = "0";
            else if (temp > 255)
                Music_Select_Text_Box_L.Text = "255";
        }
        
        private void Instruct_Text_Changed(object sender, TextChangedEventArgs e)
        {
            int temp = 0;
            // The high music box is capped at 250, not 255, so the combined code in Agreed_Clicked
            // never exceeds 64255.
            if (!Int32.TryParse(Music_Select_Text_Box_H.Text, out temp))
                Music_Select_Text_Box_H.Text = "0";
            else if (temp < 0)
                Music_Select_Text_Box_H.Text = "0";
            else if (temp > 250)
                Music_Select_Text_Box_H.Text = "250";
        }

        /// <summary>
        /// Clears the other two radio buttons directly, then enables both code boxes. Empty boxes
        /// are filled with "0" so Agreed_Clicked finds numbers to parse.
        /// </summary>
        private void Music_L_Checked(object sender, RoutedEventArgs e)
        {
            Continue_RadioButton.IsChecked = false;
            Stop_RadioButton.IsChecked = false;
            Music_Select_Text_Box_L.IsEnabled = true;
            Music_Select_Text_Box_H.IsEnabled = true;
            if (Music_Select_Text_Box_H.Text == "")
                Music_Select_Text_Box_H.Text = "0";

            if (Music_Select_Text_Box_L.Text == "")
                Music_Select_Text_Box_L.Text = "0";
        }

        /// <summary>
        /// Disables and clears both code boxes, because the continue option carries its own fixed
        /// code in Agreed_Clicked.
        /// </summary>
        private void Music_Continue_Checked(object sender, RoutedEventArgs e)
        {
            Music_Select_Text_Box_L.IsEnabled = false;
            Music_Select_Text_Box_H.IsEnabled = false;
            Music_Select_Text_Box_L.Text = "";
            Music_Select_Text_Box_H.Text = "";
        }

        /// <summary>
        /// Same as the continue option: the boxes are disabled and emptied, and the stop option's
        /// fixed code is set in Agreed_Clicked.
        /// </summary>
        private void Music_Stop_Checked(object sender, RoutedEventArgs e)
        {
            Music_Select_Text_Box_L.IsEnabled = false;
            Music_Select_Text_Box_H.IsEnabled = false;
            Music_Select_Text_Box_L.Text = "";
            Music_Select_Text_Box_H.Text = "";
        }

        private void LockChecked(object sender, RoutedEventArgs e)
        {
            // The slider index comes from the toggle's name after its first four characters. For
            // example, "Lock12" gives 12, so every lock toggle must be named this way with a
            // number from 0 to 23.
            ToggleButton tb = sender as ToggleButton;
            int Id = Int32.Parse(tb.Name.Substring(4));
            bool state = false;
            // A three-state toggle with a null IsChecked is treated as unchecked.
            if (tb.IsChecked != null)
                state = (bool)tb.IsChecked;
            // Lockers records 1 for checked and 0 otherwise. In the switch a checked toggle
            // enables its slider, so checked means the slider can be moved.
            Lockers[Id] = (byte)(state ? 1 : 0);
            // An Id outside 0 to 23 matches no case. Lockers is still written for it before the
            // switch.
            switch (Id)
            {
                case 0:
                    LeftThighSlider.IsEnabled = state;
                    break;
                case 1:
                    LeftLegSlider.IsEnabled = state;
                    break;
                case 2:
                    LeftAnkleSlider.IsEnabled = state;
                    break;
                case 3:
                    RightThighSlider.IsEnabled = state;
                    break;
                case 4:
                    RightLegSlider.IsEnabled = state;
                    break;
                case 5:
                    RightAnkleSlider.IsEnabled = state;
                    break;
                case 6:
                    LeftArmSlider.IsEnabled = state;
                    break;
                case 7:
                    RightArmSlider.IsEnabled = state;
                    break;
                case 8:
                    LeftBottomSlider.IsEnabled = state;
                    break;
                case 9:
                    LeftFootSlider.IsEnabled = state;
                    break;
                case 10:
                    RightBottomSlider.IsEnabled = state;
                    break;
                case 11:
                    RightFootSlider.IsEnabled = state;
                    break;
                case 12:
                    BackArmLeftSlider.IsEnabled = state;
                    break;
                case 13:
                    LeftHandSlider.IsEnabled = state;
                    break;
                case 14:
                    BackArmRightSlider.IsEnabled = state;
                    break;
                case 15:
                    RightHandSlider.IsEnabled = state;
                    break;
                case 16:
                    HeadSlider.IsEnabled = state;
                    break;
                case 17:
                    Extra_Adaptor_Slider17.IsEnabled = state;
                    break;
                case 18:
                    Extra_Adaptor_Slider18.IsEnabled = state;
                    break;
                case 19:
                    Extra_Adaptor_Slider19.IsEnabled = state;
                    break;
                case 20:
                    Extra_Adaptor_Slider20.IsEnabled = state;
                    break;
                case 21:
                    Extra_Adaptor_Slider21.IsEnabled = state;
                    break;
                case 22:
                    Extra_Adaptor_Slider22.IsEnabled = state;
                    break;
                case 23:
                    Extra_Adaptor_Slider23.IsEnabled = state;
                    break;
            }
        }
        private void ConfirmBtnClicked(object sender, RoutedEventArgs e)
        {
            // Builds the same offset array as the other exits but raises result code 3. It does
            // not touch stopping or _serialPort.
            double[] arg = { LeftThighSlider.Value - Proof_Positions[0],
                             LeftLegSlider.Value - Proof_Positions[1], LeftAnkleSlider.Value - Proof_Positions[2],
                             RightThighSlider.Value - Proof_Positions[3], RightLegSlider.Value - Proof_Positions[4],
                             RightAnkleSlider.Value - Proof_Positions[5], LeftArmSlider.Value - Proof_Positions[6], RightArmSlider.Value - Proof_Positions[7],
                             LeftBottomSlider.Value - Proof_Positions[8], LeftFootSlider.Value - Proof_Positions[9], RightBottomSlider.Value - Proof_Positions[10],
                             RightFootSlider.Value - Proof_Positions[11], BackArmLeftSlider.Value - Proof_Positions[12], LeftHandSlider.Value - Proof_Positions[13],
                             BackArmRightSlider.Value - Proof_Positions[14], RightHandSlider.Value - Proof_Positions[15], HeadSlider.Value - Proof_Positions[16],
                             Extra_Adaptor_Slider17.Value-Proof_Positions[17],Extra_Adaptor_Slider18.Value-Proof_Positions[18],Extra_Adaptor_Slider19.Value-Proof_Positions[19],
                                Extra_Adaptor_Slider20.Value-Proof_Positions[20],Extra_Adaptor_Slider21.Value-Proof_Positions[21],Extra_Adaptor_Slider22.Value-Proof_Positions[22],
                                Extra_Adaptor_Slider23.Value-Proof_Positions[23]};
            OnExitEvent(new ExitEventArgs(3, arg, (int)SpeedSlider.Value, (int)TimeSlider.Value, Music_State, Music_Bit));
        }

        private void FreeModeCancelClicked(object sender, RoutedEventArgs e)
        {
            // FreeCmd 3 marks leaving free mode. ReadPositionBtnClicked sets it to 2.
            FreeCmd = 3;
            // Puts every slider back to a width of 250.
            LeftThighSlider.Width = 250;
            LeftLegSlider.Width = 250;
            LeftAnkleSlider.Width = 250;
            RightThighSlider.Width = 250;
            RightLegSlider.Width = 250;
            RightAnkleSlider.Width = 250;
            LeftArmSlider.Width = 250;
            RightArmSlider.Width = 250;
            LeftBottomSlider.Width = 250;
            LeftFootSlider.Width = 250;
            RightBottomSlider.Width = 250;
            RightFootSlider.Width = 250;
            BackArmLeftSlider.Width = 250;
            LeftHandSlider.Width = 250;
            BackArmRightSlider.Width = 250;
            RightHandSlider.Width = 250;
            HeadSlider.Width = 250;
            Extra_Adaptor_Slider17.Width = 250;
            Extra_Adaptor_Slider18.Width = 250;
            Extra_Adaptor_Slider19.Width = 250;
            Extra_Adaptor_Slider20.Width = 250;
            Extra_Adaptor_Slider21.Width = 250;
            Extra_Adaptor_Slider22.Width = 250;
            Extra_Adaptor_Slider23.Width = 250;

            // Only Lock0 to Lock18 exist here to hide and uncheck. Sliders 19 to 23 have no lock
            // toggle in this code.
            Lock0.Visibility = Visibility.Collapsed; Lock0.IsChecked = false;
            Lock1.Visibility = Visibility.Collapsed; Lock1.IsChecked = false;
            Lock2.Visibility = Visibility.Collapsed; Lock2.IsChecked = false;
            Lock3.Visibility = Visibility.Collapsed; Lock3.IsChecked = false;
            Lock4.Visibility = Visibility.Collapsed; Lock4.IsChecked = false;
            Lock5.Visibility = Visibility.Collapsed; Lock5.IsChecked = false;
            Lock6.Visibility = Visibility.Collapsed; Lock6.IsChecked = false;
            Lock7.Visibility = Visibility.Collapsed; Lock7.IsChecked = false;
            Lock8.Visibility = Visibility.Collapsed; Lock8.IsChecked = false;
            Lock9.Visibility = Visibility.Collapsed; Lock9.IsChecked = false;
            Lock10.Visibility = Visibility.Collapsed; Lock10.IsChecked = false;
            Lock11.Visibility = Visibility.Collapsed; Lock11.IsChecked = false;
            Lock12.Visibility = Visibility.Collapsed; Lock12.IsChecked = false;
            Lock13.Visibility = Visibility.Collapsed; Lock13.IsChecked = false;
            Lock14.Visibility = Visibility.Collapsed; Lock14.IsChecked = false;
            Lock15.Visibility = Visibility.Collapsed; Lock15.IsChecked = false;
            Lock16.Visibility = Visibility.Collapsed; Lock16.IsChecked = false;
            Lock17.Visibility = Visibility.Collapsed; Lock17.IsChecked = false;
            Lock18.Visibility = Visibility.Collapsed; Lock18.IsChecked = false;

            // Every slider is re-enabled directly, because LockChecked may have left some
            // disabled.
            LeftThighSlider.IsEnabled = true;
            LeftLegSlider.IsEnabled = true;
            LeftAnkleSlider.IsEnabled = true;
            RightThighSlider.IsEnabled = true;
            RightLegSlider.IsEnabled = true;
            RightAnkleSlider.IsEnabled = true;
            LeftArmSlider.IsEnabled = true;
            RightArmSlider.IsEnabled = true;
            LeftBottomSlider.IsEnabled = true;
            LeftFootSlider.IsEnabled = true;
            RightBottomSlider.IsEnabled = true;
            RightFootSlider.IsEnabled = true;
            BackArmLeftSlider.IsEnabled = true;
            LeftHandSlider.IsEnabled = true;
            BackArmRightSlider.IsEnabled = true;
            RightHandSlider.IsEnabled = true;
            HeadSlider.IsEnabled = true;
            Extra_Adaptor_Slider17.IsEnabled = true;
            Extra_Adaptor_Slider18.IsEnabled = true;
            Extra_Adaptor_Slider19.IsEnabled = true;
            Extra_Adaptor_Slider20.IsEnabled = true;
            Extra_Adaptor_Slider21.IsEnabled = true;
            Extra_Adaptor_Slider22.IsEnabled = true;
            Extra_Adaptor_Slider23.IsEnabled = true;

            // Swaps the free-mode button row for the normal edit buttons.
            FreeButtonsGrid.Visibility = Visibility.Hidden;
            EditButtonsGrid.Visibility = Visibility.Visible;

            double[] arg = { LeftThighSlider.Value - Proof_Positions[0],
                       LeftLegSlider.Value - Proof_Positions[1], LeftAnkleSlider.Value - Proof_Positions[2],
                       RightThighSlider.Value - Proof_Positions[3], RightLegSlider.Value - Proof_Positions[4],
                       RightAnkleSlider.Value - Proof_Positions[5], LeftArmSlider.Value - Proof_Positions[6], RightArmSlider.Value - Proof_Positions[7],
                       LeftBottomSlider.Value - Proof_Positions[8], LeftFootSlider.Value - Proof_Positions[9], RightBottomSlider.Value - Proof_Positions[10],
                       RightFootSlider.Value - Proof_Positions[11], BackArmLeftSlider.Value - Proof_Positions[12], LeftHandSlider.Value - Proof_Positions[13],
                       BackArmRightSlider.Value - Proof_Positions[14], RightHandSlider.Value - Proof_Positions[15], HeadSlider.Value - Proof_Positions[16],
                       Extra_Adaptor_Slider17.Value-Proof_Positions[17],Extra_Adaptor_Slider18.Value-Proof_Positions[18],Extra_Adaptor_Slider19.Value-Proof_Positions[19],
                                Extra_Adaptor_Slider20.Value-Proof_Positions[20],Extra_Adaptor_Slider21.Value-Proof_Positions[21],Extra_Adaptor_Slider22.Value-Proof_Positions[22],
                                Extra_Adaptor_Slider23.Value-Proof_Positions[23]};
            // Leaves with result code 2, the same code as Cancel_Clicked, carrying the current
            // offsets.
            OnExitEvent(new ExitEventArgs(2, arg, (int)SpeedSlider.Value, (int)TimeSlider.Value, Music_State, Music_Bit));
        }

        private void ReadPositionBtnClicked(object sender, RoutedEventArgs e)
        {
            // FreeCmd 2 marks a position read. All sliders, the confirm, cancel and read buttons
            // and Lock0 to Lock18 are disabled so nothing can change during the read.
            FreeCmd = 2;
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
            ConfirmButton.IsEnabled = false;
            CancelButton.IsEnabled = false;
            ReadPositionButton.IsEnabled = false;
            Lock0.IsEnabled = false;
            Lock1.IsEnabled = false;
            Lock2.IsEnabled = false;
            Lock3.IsEnabled = false;
            Lock4.IsEnabled = false;
            Lock5.IsEnabled = false;
            Lock6.IsEnabled = false;
            Lock7.IsEnabled = false;
            Lock8.IsEnabled = false;
            Lock9.IsEnabled = false;
            Lock10.IsEnabled = false;
            Lock11.IsEnabled = false;
            Lock12.IsEnabled = false;
            Lock13.IsEnabled = false;
            Lock14.IsEnabled = false;
            Lock15.IsEnabled = false;
            Lock16.IsEnabled = false;
            Lock17.IsEnabled = false;
            Lock18.IsEnabled = false;
        }
        #endregion
        #endregion
    }
}
