using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using CsvHelper;
using QuaveNix.Data;

namespace QuaveNix.Import
{
    /// <summary>
    /// Imports a batch file of payers and payees, in the layout Export writes and the batch import
    /// documentation describes: a payer row "0, payer format, payee format, payer fields (at their
    /// Pos1 + 3)", then that payer's payee rows (payee fields at their Pos1, in the payer's form's
    /// layout of the payee format). Header rows (the first field "RecordInd", or a payee row
    /// holding the first field's name) are skipped.
    /// </summary>
    public class ImportBatch : ImportBatchBase
    {
        private string sourceFilename;

        public new Window Owner { get { return base.Owner; } set { base.Owner = value; } }

        /// <summary>
        /// The steps of the base Import, for a file the caller has chosen.
        /// </summary>
        public bool Import(string filename)
        {
            sourceFilename = filename;
            if (SelectSource())
            {
                GetEstimatedNumberOfPayersAndPayees();
                GetPayerAndPayeesRecords();
                ConvertPayersAndPayees(false, false);
                return true;
            }
            return false;
        }

        protected override bool SelectSource()
        {
            return File.Exists(sourceFilename);
        }

        protected override void GetPayerAndPayeesRecords()
        {
            PayerAndPayeesRecords = new List<PayerAndPayees>();
            using (var settingsContext = new MagSettingsContext())
            using (var reader = new StreamReader(sourceFilename))
            using (var parser = new CsvParser(reader))
            {
                List<DC2> payeeFields = null;
                string[] fields;
                while ((fields = parser.Read()) != null)
                {
                    if (fields.Length == 0 || string.Equals(fields[0], "RecordInd", StringComparison.CurrentCultureIgnoreCase))
                        continue;
                    if (fields[0] == "0" && fields.Length > 3)
                    {
                        Float.TryParse(fields[1], out float? payerFormat);
                        Float.TryParse(fields[2], out float? payeeFormat);
                        var payerFields = settingsContext.DC1s.First(d => d.FormNum == DC1.FormNums.Payer && d.Format == payerFormat).Fields.ToList();
                        var payerRecord = ConvertFieldsToRecord(fields, payerFields, 3);
                        payerRecord.TryGetValue("FileType", out string fileType);
                        var formNum = Utilities.ConvertFileTypeToFormNumber(fileType);
                        payeeFields = settingsContext.DC1s.FirstOrDefault(d => d.FormNum == formNum && d.Format == payeeFormat)?.Fields.OrderBy(f => f.Pos1).ToList();
                        PayerAndPayeesRecords.Add(new PayerAndPayees() { PayerRecord = payerRecord, PayeeRecords = new List<Record>() });
                    }
                    else if (payeeFields?.Count > 0 && PayerAndPayeesRecords.Count > 0)
                    {
                        var first = payeeFields[0];
                        if (string.Equals(fields.ElementAtOrDefault((int)(first.Pos1 ?? 0) - 1), first.Fld, StringComparison.CurrentCultureIgnoreCase))
                            continue;
                        PayerAndPayeesRecords.Last().PayeeRecords.Add(ConvertFieldsToRecord(fields, payeeFields, 0));
                    }
                }
            }
        }

        private static Record ConvertFieldsToRecord(string[] fields, List<DC2> fieldMappings, int offset)
        {
            var record = new Record();
            foreach (var f in fieldMappings)
            {
                var index = (int)(f.Pos1 ?? 0) - 1 + offset;
                if (index >= offset && index < fields.Length)
                    record[Utilities.ConvertToNewFieldName(f.Fld)] = ImportBase.ProcessFunction(fields[index], f.Func1);
            }
            return record;
        }
    }
}
