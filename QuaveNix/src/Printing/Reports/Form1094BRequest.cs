namespace QuaveNix.Printing.Reports
{
    /// <summary>
    /// The filer of a paper 1094-B transmittal: the same as a 1094-C's, and the number of forms.
    /// </summary>
    public class Form1094BRequest : Form1094CRequest
    {
        public int NumForms { get; set; }
    }
}
