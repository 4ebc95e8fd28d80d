/*
 * Window listing the Payee1099S records of one payer, whose grid gets six hand-built read-only
 * columns before Utilities.LoadColumns runs. Each column binds one Payee1099S property one-way,
 * may set formatting and alignment, and shows that field's ShortDescription from Payee1099S.Fields
 * as a header tooltip. The columns are appended in the order they are built.
 */
using QuaveNix.Data;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace QuaveNix.Payees
{
    public partial class Payee1099SsWindow : PayeesWindow<Payee1099S>
    {
        public Payee1099SsWindow(int payerRecordNumber) : base(payerRecordNumber)
        {
            // The binding is one-way because the grid only displays values; MM/dd/yyyy puts the
            // month first and pads month and day to two digits.
            DataGridBoundColumn col = new DataGridTextColumn()
            {
                Header = "Date of closing",
                Binding = new Binding("CloseDate")
                {
                    Mode = BindingMode.OneWay,
                    StringFormat = "MM/dd/yyyy",
                }
            };
            // Each column gets its own new header style holding only the tooltip setter; the
            // Fields key is the same string as the binding path.
            col.HeaderStyle = new Style(typeof(System.Windows.Controls.Primitives.DataGridColumnHeader));
            col.HeaderStyle.Setters.Add(new Setter(ToolTipProperty, QuaveNix.Data.Payee1099S.Fields["CloseDate"].ShortDescription));
            payeesListUserControl.DataGrid.Columns.Add(col);

            // The variable col is reused, but each column was already added to the grid before
            // reassignment, so earlier columns stay. "C" is the currency format in the binding's
            // culture, so 1234.5 shows as $1,234.50 under en-US.
            col = new DataGridTextColumn()
            {
                Header = "Gross Proceeds",
                Binding = new Binding("GProceeds")
                {
                    Mode = BindingMode.OneWay,
                    StringFormat = "C",
                }
            };
            // TryFindResource returns null instead of throwing when the resource is missing, which
            // leaves the default element style.
            col.ElementStyle = (Style)payeesListUserControl.TryFindResource("DataGridCellRightAlign");
            col.HeaderStyle = new Style(typeof(System.Windows.Controls.Primitives.DataGridColumnHeader));
            col.HeaderStyle.Setters.Add(new Setter(ToolTipProperty, QuaveNix.Data.Payee1099S.Fields["GProceeds"].ShortDescription));
            payeesListUserControl.DataGrid.Columns.Add(col);

            // There is no StringFormat here, so the address shows as the bound value's own text.
            col = new DataGridTextColumn()
            {
                Header = "Property Address",
                Binding = new Binding("PropAddress")
                {
                    Mode = BindingMode.OneWay,
                }
            };
            col.HeaderStyle = new Style(typeof(System.Windows.Controls.Primitives.DataGridColumnHeader));
            col.HeaderStyle.Setters.Add(new Setter(ToolTipProperty, QuaveNix.Data.Payee1099S.Fields["PropAddress"].ShortDescription));
            payeesListUserControl.DataGrid.Columns.Add(col);

            // The PST and ForeignTransferor columns are centered through DataGridCellCenterAlign
            // and show their values without formatting.
            col = new DataGridTextColumn()
            {
                Header = "Transferred",
                Binding = new Binding("PST")
                {
                    Mode = BindingMode.OneWay,
                }
            };
            col.ElementStyle = (Style)payeesListUserControl.TryFindResource("DataGridCellCenterAlign");
            col.HeaderStyle = new Style(typeof(System.Windows.Controls.Primitives.DataGridColumnHeader));
            col.HeaderStyle.Setters.Add(new Setter(ToolTipProperty, QuaveNix.Data.Payee1099S.Fields["PST"].ShortDescription));
            payeesListUserControl.DataGrid.Columns.Add(col);

            col = new DataGridTextColumn()
            {
                Header = "Foreign",
                Binding = new Binding("ForeignTransferor")
                {
                    Mode = BindingMode.OneWay,
                }
            };
            col.ElementStyle = (Style)payeesListUserControl.TryFindResource("DataGridCellCenterAlign");
            col.HeaderStyle = new Style(typeof(System.Windows.Controls.Primitives.DataGridColumnHeader));
            col.HeaderStyle.Setters.Add(new Setter(ToolTipProperty, QuaveNix.Data.Payee1099S.Fields["ForeignTransferor"].ShortDescription));
            payeesListUserControl.DataGrid.Columns.Add(col);

            // This is the second currency column, right-aligned the same way as GProceeds.
            col = new DataGridTextColumn()
            {
                Header = "Buyers Part",
                Binding = new Binding("Buyers")
                {
                    Mode = BindingMode.OneWay,
                    StringFormat = "C",
                }
            };
            col.ElementStyle = (Style)payeesListUserControl.TryFindResource("DataGridCellRightAlign");
            col.HeaderStyle = new Style(typeof(System.Windows.Controls.Primitives.DataGridColumnHeader));
            col.HeaderStyle.Setters.Add(new Setter(ToolTipProperty, QuaveNix.Data.Payee1099S.Fields["Buyers"].ShortDescription));
            payeesListUserControl.DataGrid.Columns.Add(col);

            // This runs after the six columns are added, so it works on a grid that already holds
            // them.
            Utilities.LoadColumns((DataGrid)payeesListUserControl.DataGrid);
        }
    }
}
