/*
 * Shows a splash window whose OnLoaded1 storyboard, once finished, opens the flow chart window in
 * its place.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;

namespace WPFRobotX
{
    public partial class LogoWindow : Window
    {
        public LogoWindow()
        {
            this.InitializeComponent();

            Storyboard End_animation = this.FindResource("OnLoaded1") as Storyboard;
            End_animation.Completed += new EventHandler(s_Completed);
    
            
        }
        void s_Completed(object sender, EventArgs e)
        {
            FlowChartContent newWindow1 = new FlowChartContent();
            // MainWindow moves to the new window before this one closes, so closing the splash is
            // not handled as closing the application's main window.
            Application.Current.MainWindow = newWindow1;
            this.Close();
            newWindow1.Show();
        }
    }
}
