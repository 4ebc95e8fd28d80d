/*
 * Payee details form that switches between a default layout and a 1042S layout according to
 * FileType and hides optional fields through visibility properties. Each dependency property's
 * change callback forwards the new value to a CLR property of the same name, which stores it in a
 * public field and sets the matching controls. TIN edits and the TIN label's menu items run
 * commands that the hosting window exposes as properties, found by reflection.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using QuaveNix.Data;

namespace QuaveNix.Payees
{
  /// <summary>
  /// Interaction logic for PayeeInformationUserControl.xaml
  /// </summary>
  public partial class PayeeInformationUserControl : UserControl
  {
    /// <summary>
    /// Backing fields for the CLR properties below; the getters read these and not the dependency
    /// property values.
    /// </summary>
    public Visibility emailVisibility;
    public Visibility address2Visibility;
    public Visibility name2Visibility;
    public Visibility correctedVisibility;
    public string fileType;

    /// <summary>
    /// Registered under the name EmailVisibility, which is what XAML and bindings use, although the
    /// field is called EmailVisibleProperty.
    /// </summary>
    public static readonly DependencyProperty EmailVisibleProperty = DependencyProperty.Register(
      "EmailVisibility",
      typeof(Visibility), typeof(PayeeInformationUserControl),
      new PropertyMetadata(OnEmailVisibilityChanged));

    public static readonly DependencyProperty Address2VisibleProperty = DependencyProperty.Register("Address2Visibility",
      typeof(Visibility), typeof(PayeeInformationUserControl),
      new PropertyMetadata(OnAddress2VisibilityChanged));

    public static readonly DependencyProperty Name2VisibleProperty = DependencyProperty.Register("Name2Visibility",
      typeof(Visibility), typeof(PayeeInformationUserControl),
      new PropertyMetadata(OnName2VisibilityChanged));

    public static readonly DependencyProperty FileTypeProperty = DependencyProperty.Register("FileType",
      typeof(string), typeof(PayeeInformationUserControl),
      new PropertyMetadata(OnFileTypeChanged));

    public PayeeInformationUserControl()
    {
      InitializeComponent();
      comboBoxPayeeState.ItemsSource = new StatesList(true);
      // The combo box template is applied only once the control loads, so its inner text box is
      // looked up then.
      comboBoxPayeeState.Loaded += ComboBoxPayeeState_Loaded;

      amendmentNumberComboBox.ItemsSource = new Payee1042S.AmendmentNumbersList(true);

      // The 1042S grid and the TIN certification check box start collapsed until a FileType value
      // shows them.
      _1042SGrid.Visibility = Visibility.Collapsed;
      tinCertificationCheckbox.Visibility = Visibility.Collapsed;
    }

    private void ComboBoxPayeeState_Loaded(object sender, RoutedEventArgs e)
    {
      var comboBox = sender as ComboBox;
      // PART_EditableTextBox is the standard name of the editable combo box's text part; typed
      // entries are limited to two characters and forced to upper case.
      var textBox = comboBox.Template.FindName("PART_EditableTextBox", comboBox) as TextBox;
      textBox.MaxLength = 2;
      textBox.CharacterCasing = CharacterCasing.Upper;
    }

    /// <summary>
    /// Focuses the TIN box of the layout FileType last chose; any other value, null included, picks
    /// the default layout's box.
    /// </summary>
    public void SetDefaultFocus()
    {
      if (string.Equals(this.fileType, "1042S"))
        textBoxTin_1042S.Focus();
      else
        textBoxTin.Focus();
    }

    /// <summary>
    /// One value drives the email label, the text box and all three email status check boxes
    /// together.
    /// </summary>
    public Visibility EmailVisibility
    {
      get { return emailVisibility; }
      set
      {
        emailVisibility = value;
        emailLabel.Visibility = value;
        emailTextBox.Visibility = value;
        emailedCheckBox.Visibility = value;
        emailConfirmedCheckBox.Visibility = value;
        emailOptOutCheckBox.Visibility = value;
      }
    }

    public Visibility Address2Visibility
    {
      get { return address2Visibility; }
      set
      {
        address2Visibility = value;
        address2TextBox.Visibility = value;
      }
    }

    public Visibility Name2Visibility
    {
      get { return name2Visibility; }
      set
      {
        name2Visibility = value;
        name2TextBox.Visibility = value;
      }
    }

    public string FileType
    {
      get { return fileType; }
      set
      {
        fileType = value;
        // The 1042S layout clears the zip code mask and returns before the control number,
        // corrected and certification controls are touched.
        if (value == "1042S")
        {
          defaultGrid.Visibility = Visibility.Collapsed;
          _1042SGrid.Visibility = Visibility.Visible;
          zipCodeMaskedTextBox.Mask = null;
          return;
        }

        // W2 shows the control number panel and hides the corrected panel, while the TIN
        // certification check box keeps its current visibility.
        if (value == "W2")
        {
          defaultGrid.Visibility = Visibility.Visible;
          _1042SGrid.Visibility = Visibility.Collapsed;
          CorrectedStackPanel.Visibility = Visibility.Collapsed;
          ControlNumberStackPanel.Visibility = Visibility.Visible;
          return;
        }

        // Every other value, null included, uses the default layout without the control number
        // panel and leaves CorrectedStackPanel as it was; of these values, only 1098T shows the
        // TIN certification check box.
        defaultGrid.Visibility = Visibility.Visible;
        _1042SGrid.Visibility = Visibility.Collapsed;
        ControlNumberStackPanel.Visibility = Visibility.Collapsed;
        if (value == "1098T")
          tinCertificationCheckbox.Visibility = Visibility.Visible;
        else
          tinCertificationCheckbox.Visibility = Visibility.Collapsed;
      }
    }

    /// <summary>
    /// The four callbacks below only forward the new value, and the CLR setters do the work.
    /// </summary>
    private static void OnEmailVisibilityChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
      var payeeInformationUserControl = d as PayeeInformationUserControl;
      payeeInformationUserControl.EmailVisibility = (Visibility)e.NewValue;
    }

    private static void OnAddress2VisibilityChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
      var payeeInformationUserControl = d as PayeeInformationUserControl;
      payeeInformationUserControl.Address2Visibility = (Visibility)e.NewValue;
    }

    private static void OnName2VisibilityChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
      var payeeInformationUserControl = d as PayeeInformationUserControl;
      payeeInformationUserControl.Name2Visibility = (Visibility)e.NewValue;
    }

    private static void OnFileTypeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
      var payeeInformationUserControl = d as PayeeInformationUserControl;
      payeeInformationUserControl.FileType = e.NewValue as string;
    }

    /// <summary>
    /// When a TIN box loses focus, the hosting window's updatePayeeTinCommand is run. The property
    /// is found by reflection on the window's runtime type, and nothing runs when the control has
    /// no window or the value is not a RelayCommand.
    /// </summary>
    private void TextBox_LostFocus(object sender, RoutedEventArgs e)
    {
      var window = Window.GetWindow(this);
      var updatePayeeTinCommand = window?.GetType().GetProperty("updatePayeeTinCommand").GetValue(window) as RelayCommand;
      updatePayeeTinCommand?.Execute(null);
    }

    /// <summary>
    /// The TIN label's context menu is visible only while Ctrl and Alt are both held, with either
    /// side's key counting; otherwise it is collapsed.
    /// </summary>
    private void TINLabel_PreviewMouseRightButtonDown(object sender, MouseButtonEventArgs e)
    {
      var label = sender as Label;
      var contextMenu = label.ContextMenu;

      if ((Keyboard.IsKeyDown(Key.LeftAlt) || Keyboard.IsKeyDown(Key.RightAlt)) &&
        (Keyboard.IsKeyDown(Key.LeftCtrl) || Keyboard.IsKeyDown(Key.RightCtrl)))
        contextMenu.Visibility = Visibility.Visible;
      else
        contextMenu.Visibility = Visibility.Collapsed;

      // Marking this tunnelling event handled keeps the bubbling MouseRightButtonDown from
      // reaching ordinary handlers.
      e.Handled = true;
    }

    /// <summary>
    /// Runs the window's excludePayeeTinCommand, looked up by reflection in the same way as in
    /// TextBox_LostFocus.
    /// </summary>
    private void ExcludeTINMenuItem_Click(object sender, RoutedEventArgs e)
    {
      var window = Window.GetWindow(this);
      var matchPayeeTinCommand = window?.GetType().GetProperty("excludePayeeTinCommand").GetValue(window) as RelayCommand;
      matchPayeeTinCommand?.Execute(null);
    }

    /// <summary>
    /// Runs the window's matchPayeeTinCommand, looked up the same way.
    /// </summary>
    private void MatchTINMenuItem_Click(object sender, RoutedEventArgs e)
    {
      var window = Window.GetWindow(this);
      var matchPayeeTinCommand = window?.GetType().GetProperty("matchPayeeTinCommand").GetValue(window) as RelayCommand;
      matchPayeeTinCommand?.Execute(null);
    }
  }
}
