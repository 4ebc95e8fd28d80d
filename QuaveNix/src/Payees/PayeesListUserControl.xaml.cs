/*
 * WPF control that loads its markup and exposes its inner data grid to callers.
 */
using System.Windows.Controls;

namespace QuaveNix.Payees
{
    public partial class PayeesListUserControl : UserControl
    {
        public PayeesListUserControl()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Returns the grid field that InitializeComponent assigns in the constructor.
        /// </summary>
        public DataGrid DataGrid => payeeDataGrid;

    }
}
