/*
 * Footer control whose SecondTinNoticeVisibility dependency property shows or hides the second TIN
 * notice check box. The registered change callback copies each new value into a CLR property of
 * the same name, which stores it in a field and applies it to the check box.
 */
using System.Windows;
using System.Windows.Controls;

namespace QuaveNix.Payees
{
  /// <summary>
  /// Interaction logic for PayeeFooterUserControl.xaml
  /// </summary>
  public partial class PayeeFooterUserControl : UserControl
  {
    public static readonly DependencyProperty SecondTinNoticeVisibilityProperty =
      DependencyProperty.Register("SecondTinNoticeVisibility",
        typeof(Visibility), typeof(PayeeFooterUserControl),
        new PropertyMetadata(OnSecondTinNoticeVisibilityChanged));

    private Visibility secondTinNoticeVisibility;

    public PayeeFooterUserControl()
    {
      InitializeComponent();
    }

    /// <summary>
    /// The getter returns the field and not GetValue, so a value set on this property in code moves
    /// the check box but does not change the dependency property's value.
    /// </summary>
    public Visibility SecondTinNoticeVisibility
    {
      get { return secondTinNoticeVisibility; }
      set
      {
        secondTinNoticeVisibility = value;
        secondTinNoticeCheckBox.Visibility = value;
      }
    }

    /// <summary>
    /// WPF calls this only when the value actually changes, for example when a binding updates.
    /// </summary>
    private static void OnSecondTinNoticeVisibilityChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
      var payeeFooterUserControl = d as PayeeFooterUserControl;
      payeeFooterUserControl.SecondTinNoticeVisibility = (Visibility)e.NewValue;
    }
  }
}
