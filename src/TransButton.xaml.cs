/*
 * Shows either a robot image or a jeep image. Clicking the shown image plays a storyboard, changes
 * the state and raises ClickEvent with the new state. A click that would not change the state does
 * nothing. ChangeImage sets the visible image and state directly, without animation or event.
 */
using System;
using WPFRobotX;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
namespace WPFRobotX
{
    public partial class TransButton : UserControl
    {
        /// <summary>
        /// Either 1 or 2, starting at 1. Each click handler compares against it so that a repeated
        /// click neither replays its storyboard nor raises ClickEvent.
        /// </summary>
        private int mState = 1;

        public TransButton()
        {
            InitializeComponent();
        }
        /// <summary>
        /// true shows the robot image and sets state 2, the same state a jeep click produces. false
        /// shows the jeep image and sets state 1.
        /// </summary>
        public void ChangeImage(bool form)
        {
            if(form)
            {
                Image_Robot.Visibility = Visibility.Visible;
                Image_Jeep.Visibility = Visibility.Hidden;
                mState = 2;
            }
            else
            {
                Image_Jeep.Visibility = Visibility.Visible;
                Image_Robot.Visibility = Visibility.Hidden;
                mState = 1;
            }
        }
        // A delegate type for hooking up click notifications.
        public delegate void ClickEventHandler(object sender, ClickEventArgs e);

        // An event that clients can use to be notified whenever the
        // form of the button changes.
        public event ClickEventHandler ClickEvent;

        private void Image_Jeep_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (mState != 2)
            {
                mState = 2;
                System.Windows.Media.Animation.Storyboard story = (System.Windows.Media.Animation.Storyboard)FindResource("Jeep_Click");
                story.Begin();

                // The null check skips raising the event when no handler is subscribed.
                if (ClickEvent != null)
                    ClickEvent(this, new ClickEventArgs(mState));
            }
        }

        private void Image_Robot_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if(mState !=1)
            {
                mState = 1;
                System.Windows.Media.Animation.Storyboard story = (System.Windows.Media.Animation.Storyboard)FindResource("Robot_Click");
                story.Begin();

                if (ClickEvent != null)
                    ClickEvent(this, new ClickEventArgs(mState));
            }
            
        }

        //
        // Summary:
        //     A class that manages the data passed to click
        //     event handlers.
        public class ClickEventArgs : EventArgs
        {
            // The new state of the button.
            public readonly int Type;

            /// <summary>
            /// Type carries the state the button has just switched to: 1 or 2.
            /// </summary>
            public ClickEventArgs(int type)
            {
                Type = type;
            }
        }
    }
}
