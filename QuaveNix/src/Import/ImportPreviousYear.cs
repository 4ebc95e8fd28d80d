using System;
using System.Collections.Generic;
using System.Data.Common;
using QuaveNix.Data;

namespace QuaveNix.Import
{
    /// <summary>
    /// Imports the payers of a previous year's database with their payees' names and addresses
    /// (the amounts belong to that year). The file is read as it is, column by column, so an
    /// older year's tables need not match this year's.
    /// </summary>
    public class ImportPreviousYear : ImportBatchBase
    {
        protected string sourceFilename;

        public ImportPreviousYear()
        {
            ImportNameAndAddressOnly = true;
        }

        protected override bool SelectSource()
        {
            var dlg = new Microsoft.Win32.OpenFileDialog();
            dlg.Filter = "QUAVENIX Database (*.mdb)|*.mdb|QUAVENIX Database (*.accdb)|*.accdb";
            dlg.Multiselect = false;
            dlg.InitialDirectory = Settings.DataPath;
            if (dlg.ShowDialog(Owner) == true)
            {
                sourceFilename = dlg.FileName;
                return true;
            }
            return false;
        }

        protected override void GetPayerAndPayeesRecords()
        {
            PayerAndPayeesRecords = new List<PayerAndPayees>();
            var builder = new DbConnectionStringBuilder();
            builder["Provider"] = "Microsoft.Jet.OLEDB.4.0";
            builder["Jet OLEDB:Database Password"] = "DB_PASSWORD";
            builder["Data Source"] = sourceFilename;
            using (DbConnection connection = new JetEntityFrameworkProvider.JetConnectionFactory().CreateConnection(builder.ToString()))
            {
                connection.Open();
                foreach (var payerRecord in ReadRecords(connection, "SELECT * FROM Payers", null))
                {
                    var payeeRecords = new List<Record>();
                    payerRecord.TryGetValue("FileType", out string fileType);
                    var tableName = QuaveNixContext.GetTableName(fileType);
                    if (!string.IsNullOrEmpty(tableName))
                    {
                        payeeRecords.AddRange(ReadRecords(connection, $"SELECT * FROM [{tableName}] WHERE PayerRecordNumber = @PayerRecordNumber", payerRecord.RecordNumber));
                    }
                    PayerAndPayeesRecords.Add(new PayerAndPayees() { PayerRecord = payerRecord, PayeeRecords = payeeRecords });
                }
            }
        }

        /// <summary>
        /// A row's record, with the row's RecordNumber beside it (the payer's, to find its payees).
        /// </summary>
        private class Row : Record
        {
            public object RecordNumber { get; set; }
        }

        /// <summary>
        /// One record per row, keyed by column name, of the text, amounts and dates; the keys and
        /// other numbers (RecordNumber, PayerRecordNumber, RowVersion) are left out.
        /// </summary>
        private static List<Row> ReadRecords(DbConnection connection, string sql, object payerRecordNumber)
        {
            var records = new List<Row>();
            using (var command = connection.CreateCommand())
            {
                command.CommandText = sql;
                if (payerRecordNumber != null)
                {
                    var parameter = command.CreateParameter();
                    parameter.ParameterName = "@PayerRecordNumber";
                    parameter.Value = payerRecordNumber;
                    command.Parameters.Add(parameter);
                }
                using (var reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        var record = new Row();
                        for (int i = 0; i < reader.FieldCount; i++)
                        {
                            var value = reader.GetValue(i);
                            if (string.Equals(reader.GetName(i), "RecordNumber", StringComparison.CurrentCultureIgnoreCase))
                                record.RecordNumber = value;
                            else if (value is string || value is decimal || value is double || value is float || value is DateTime)
                                record[reader.GetName(i)] = value.ToString();
                        }
                        records.Add(record);
                    }
                }
            }
            return records;
        }
    }
}
