/*
 * Dialog of form-type checkboxes where one box sets or clears all the per-form boxes at once, and
 * OK closes the window with a true dialog result for the code that opened it.
 */
using System.Windows;
using System.Windows.Controls;

namespace QuaveNix.Data
{
  /// <summary>
  /// Interaction logic for SeedOptionsWindow.xaml
  /// </summary>
  public partial class SeedOptionsWindow : Window
  {
    /// <summary>
    /// InitializeComponent loads the XAML and fills the checkbox fields; the click handlers below
    /// use those fields, so it must run first.
    /// </summary>
    public SeedOptionsWindow()
    {
      this.InitializeComponent();
    }

    /// <summary>
    /// Copies the state of the all box into each form box, so ticking it selects every form and
    /// clearing it clears them; every box is assigned even when disabled, except 1095C.
    /// </summary>
    private void allCheckBox_Click(object sender, System.Windows.RoutedEventArgs e)
    {
      this.checkbox1042S.IsChecked = allCheckBox.IsChecked;
      this.checkbox1095B.IsChecked = allCheckBox.IsChecked;
      // 1095C is ticked only if the all box is ticked and 1095C is enabled, so a disabled 1095C
      // stays clear. Reading Value needs IsChecked to be non-null, otherwise
      // InvalidOperationException is thrown.
      this.checkbox1095C.IsChecked = allCheckBox.IsChecked.Value && this.checkbox1095C.IsEnabled;
      this.checkbox1097BTC.IsChecked = allCheckBox.IsChecked;
      this.checkbox1098.IsChecked = allCheckBox.IsChecked;
      this.checkbox1098C.IsChecked = allCheckBox.IsChecked;
      this.checkbox1098E.IsChecked = allCheckBox.IsChecked;
      this.checkbox1098F.IsChecked = allCheckBox.IsChecked;
      this.checkbox1098Q.IsChecked = allCheckBox.IsChecked;
      this.checkbox1098T.IsChecked = allCheckBox.IsChecked;
      this.checkbox1099A.IsChecked = allCheckBox.IsChecked;
      this.checkbox1099B.IsChecked = allCheckBox.IsChecked;
      this.checkbox1099C.IsChecked = allCheckBox.IsChecked;
      this.checkbox1099CAP.IsChecked = allCheckBox.IsChecked;
      this.checkbox1099DIV.IsChecked = allCheckBox.IsChecked;
      this.checkbox1099G.IsChecked = allCheckBox.IsChecked;
      this.checkbox1099INT.IsChecked = allCheckBox.IsChecked;
      this.checkbox1099K.IsChecked = allCheckBox.IsChecked;
      this.checkbox1099LS.IsChecked = allCheckBox.IsChecked;
      this.checkbox1099LTC.IsChecked = allCheckBox.IsChecked;
      this.checkbox1099MISC.IsChecked = allCheckBox.IsChecked;
      this.checkbox1099NEC.IsChecked = allCheckBox.IsChecked;
      this.checkbox1099OID.IsChecked = allCheckBox.IsChecked;
      this.checkbox1099PATR.IsChecked = allCheckBox.IsChecked;
      this.checkbox1099Q.IsChecked = allCheckBox.IsChecked;
      this.checkbox1099R.IsChecked = allCheckBox.IsChecked;
      this.checkbox1099S.IsChecked = allCheckBox.IsChecked;
      this.checkbox1099SA.IsChecked = allCheckBox.IsChecked;
      this.checkbox1099SB.IsChecked = allCheckBox.IsChecked;
      this.checkbox3921.IsChecked = allCheckBox.IsChecked;
      this.checkbox3922.IsChecked = allCheckBox.IsChecked;
      this.checkbox5498.IsChecked = allCheckBox.IsChecked;
      this.checkbox5498ESA.IsChecked = allCheckBox.IsChecked;
      this.checkbox5498SA.IsChecked = allCheckBox.IsChecked;
      this.checkboxW2.IsChecked = allCheckBox.IsChecked;
      this.checkboxW2G.IsChecked = allCheckBox.IsChecked;
    }

    private void okButton_Click(object sender, System.Windows.RoutedEventArgs e)
    {
      // ShowDialog passes this true back to the caller; a window closed any other way returns
      // false.
      this.DialogResult = true;
      this.Close();
    }
  }
}
