using System;
using QuaveNix.Data;
using QuaveNix.Import.AccountingCS;
using QuaveNix.Import.Predefined;
using QuaveNix.Import.Quickbooks;

namespace QuaveNix.Import
{
    public static class ImportFactory
    {
        /// <summary>
        /// The importer for a layout: FType "D" reads a delimited (CSV) file, "S" a fixed format
        /// file. A layout of any other FType reads a PDF of printed forms, the program that printed
        /// them named in FDescription ("QuickBooks Online", "AccountingCS", else QuickBooks) and
        /// the form by FormNum (1099-MISC, else W-2). The source file is read as named.
        /// </summary>
        public static ImportBase Create(DC1 dc1, ref string sourceFilename)
        {
            if (dc1.FType == DC1.FTypes.Delimeted)
            {
                return new PredefinedImportDelimited(dc1);
            }
            if (dc1.FType == DC1.FTypes.System)
            {
                return new PredefinedImportSystem(dc1);
            }
            var description = dc1.FDescription ?? string.Empty;
            if (description.IndexOf("QuickBooks Online", StringComparison.CurrentCultureIgnoreCase) >= 0)
            {
                return new QuickbooksOnlineW2sPDF(dc1);
            }
            if (description.IndexOf("AccountingCS", StringComparison.CurrentCultureIgnoreCase) >= 0)
            {
                return new AccountingCSW2sPDF(dc1);
            }
            if (dc1.FormNum == DC1.FormNums.Payee1099MISC)
            {
                return new Quickbooks1099MISCsPDF(dc1);
            }
            return new QuickbooksW2sPDF(dc1);
        }
    }
}
