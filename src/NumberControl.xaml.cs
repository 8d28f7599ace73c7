/*
 * Shows a fixed number, given at construction, in both a text block and a label, and returns it on
 * request.
 */
using System.Windows;
using System.Windows.Controls;

namespace WPFRobotX
{
    public partial class NumberControl : UserControl
    {
        int Number;
        public NumberControl(int number)
        {
            InitializeComponent();
            Number = number;
            NumberTextBlock.Text = Number.ToString();
            NumberLabel.Content = Number.ToString();
        }

        public int GetNumber()
        {
            return Number;
        }

    }
}
