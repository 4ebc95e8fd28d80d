/*
 * Fills the splash window's year and edition text once, in the constructor, after
 * InitializeComponent creates the text blocks.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace QuaveNix
{
    /// <summary>
    /// Interaction logic for SplashWindow.xaml
    /// </summary>
    public partial class SplashWindow : Window
    {
        public SplashWindow()
        {
            InitializeComponent();
            this.textBlockYear.Text = Utilities.CurrentYearString;
            // The bitness shown is that of the running process, not the operating system.
            this.textBlockEdition.Text = $"{Utilities.CurrentEdition} Edition {(Environment.Is64BitProcess ? "64" : "32")} Bit";
        }
    }
}
