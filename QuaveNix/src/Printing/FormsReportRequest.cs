/*
 * Turns a list of payers into the single-table DataSet and the settings a forms report is rendered
 * from. Create filters the payers' payees, names the report definition and hands the payees to
 * CreateDataSet. CreateDataSet builds columns by reflection over the payee class and adds fixed
 * payer columns. It then fills one row per payee by reading each mapped property and copying that
 * payee's payer fields.
 */
using QuaveNix.Data;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data;
using System.Linq;
using System.Reflection;

namespace QuaveNix.Printing
{
    /// <summary>
    /// The form report request PrintSelectionWindow hands to ReportWindow: one row per payee with
    /// the columns of the payee's table and its payer's beside them, as EMailWindow builds them.
    /// It names no WPF type, so the request is also built where WPF does not run.
    /// </summary>
    public static class FormsReportRequest
    {
        /// <summary>
        /// The forms of the payers' payees: all of them, or those whose e-mailed form was not
        /// confirmed, or that were not e-mailed.
        /// </summary>
        public static ReportRequest Create(List<Payer> payers, string fileType, bool isAll, bool isNotConfirmed, bool isNotEmailed, bool substitute)
        {
            // isAll wins. Otherwise a payee is kept if it fails any chosen test, and a null or any
            // value other than "Y" counts as not confirmed or not sent. With all three flags
            // false, the table has its columns but no rows.
            IEnumerable<Payee> payees = payers.SelectMany(p => p.Payees())
                .Where(p => isAll || (isNotConfirmed && p.EmailConfirmed != "Y") || (isNotEmailed && p.EmailSent != "Y"));

            ReportRequest request = new ReportRequest();
            // For example, fileType "1099NEC" with substitute gives
            // "QuaveNix.Printing.Forms.Form1099NECSubstitute.rdlc"; without substitute it gives
            // "QuaveNix.Printing.Forms.Form1099NEC.rdlc".
            request.ReportName = $"QuaveNix.Printing.Forms.Form{fileType}{(substitute ? "Substitute" : "")}.rdlc";
            request.Year = Settings.ReportYear;
            request.Evaluation = !Settings.IsActivated;
            // The columns come only from the first payer's payees type, so all payers must share
            // one type. An empty payers list makes First throw here.
            request.DataSet = CreateDataSet(payers.First().GetPayeesType(), fileType, payees);
            return request;
        }

        private static DataSet CreateDataSet(Type payeesType, string fileType, IEnumerable<Payee> payees)
        {
            DataSet dataSet = new DataSet();
            DataTable payeesDataTable = dataSet.Tables.Add(QuaveNixContext.GetTableName(fileType));
            Dictionary<DataColumn, PropertyInfo> payeeColumnMappings = new Dictionary<DataColumn, PropertyInfo>();

            // The table's columns are the stored properties under their column names; each is
            // filled from the public property of that name (the Tin column holds the plain Tin).
            foreach (PropertyInfo stored in payeesType.GetProperties(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
            {
                ColumnAttribute columnAttribute = stored.GetCustomAttribute<ColumnAttribute>();
                Type type = Nullable.GetUnderlyingType(stored.PropertyType) ?? stored.PropertyType;
                // A property is kept when it is settable, not an indexer and not marked NotMapped,
                // has a public getter or a Column attribute, and is a string or a value type
                // (nullables unwrapped). So a private property with [Column("Tin")] is kept, while
                // a public List property is not.
                if (stored.IsDefined(typeof(NotMappedAttribute)) || stored.SetMethod == null || stored.GetIndexParameters().Length > 0
                    || (!stored.GetMethod.IsPublic && columnAttribute == null) || (type != typeof(string) && !type.IsValueType))
                    continue;

                string columnName = columnAttribute?.Name ?? stored.Name;
                // When two properties give the same column name, the first one met keeps the
                // column and the other is dropped.
                if (payeesDataTable.Columns.Contains(columnName))
                    continue;
                // The column takes the unwrapped type, so an int? property gives an int column,
                // and its nulls are stored as DBNull below.
                DataColumn column = payeesDataTable.Columns.Add(columnName, type);

                var property = payeesType.GetProperty(Utilities.ConvertToNewFieldName(columnName), BindingFlags.Instance | BindingFlags.Public | BindingFlags.IgnoreCase);
                // Without a matching public property, the column is still added but stays DBNull
                // in every row.
                if (property != null)
                    payeeColumnMappings.Add(column, property);
            }

            // The payer columns follow the payee columns. A payee column already using one of
            // these names would make Add throw a DuplicateNameException.
            payeesDataTable.Columns.Add("PayerEin", typeof(string));
            payeesDataTable.Columns.Add("PayerName", typeof(string));
            payeesDataTable.Columns.Add("PayerName2", typeof(string));
            payeesDataTable.Columns.Add("PayerAddress", typeof(string));
            payeesDataTable.Columns.Add("PayerAddress2", typeof(string));
            payeesDataTable.Columns.Add("PayerCity", typeof(string));
            payeesDataTable.Columns.Add("PayerState", typeof(string));
            payeesDataTable.Columns.Add("PayerZip", typeof(string));
            payeesDataTable.Columns.Add("PayerPhone", typeof(string));
            payeesDataTable.Columns.Add("PayerFatca", typeof(string));

            if (payeesDataTable.Columns.Contains("St1"))
                payeesDataTable.Columns.Add("StNumber1", typeof(string));
            if (payeesDataTable.Columns.Contains("St2"))
                payeesDataTable.Columns.Add("StNumber2", typeof(string));
            bool is1042S = string.Equals(fileType, "1042S", StringComparison.CurrentCultureIgnoreCase);
            // The comparison ignores case, so "1042s" also gets the withholding agent columns.
            if (is1042S)
            {
                payeesDataTable.Columns.Add("StateNumber1", typeof(string));
                payeesDataTable.Columns.Add("PayerWHAgentProRata", typeof(string));
                payeesDataTable.Columns.Add("PayerWHAgentCountryCode", typeof(string));
                payeesDataTable.Columns.Add("PayerWHAgentCountryCodeOther", typeof(string));
                payeesDataTable.Columns.Add("PayerWHAgentGIIN", typeof(string));
                payeesDataTable.Columns.Add("PayerWHAgentForeignTin", typeof(string));
                payeesDataTable.Columns.Add("PayerWHAgentStatus3", typeof(string));
                payeesDataTable.Columns.Add("PayerWHAgentStatus4", typeof(string));
                payeesDataTable.Columns.Add("PayerWHAgentChapter3", typeof(string));
                payeesDataTable.Columns.Add("PayerWHAgentChapter4", typeof(string));
            }

            foreach (Payee payee in payees)
            {
                // Each row takes its own payee's payer, so one DataSet can hold the forms of
                // several payers.
                Payer payer = payee.Payer;
                DataRow row = payeesDataTable.NewRow();

                row["PayerEin"] = payer.Ein;
                row["PayerName"] = payer.Name;
                row["PayerName2"] = payer.Name2;
                row["PayerAddress"] = payer.Address;
                row["PayerAddress2"] = payer.Address2;
                row["PayerCity"] = payer.City;
                row["PayerState"] = payer.State;
                row["PayerZip"] = payer.Zip;
                row["PayerPhone"] = payer.Phone;
                row["PayerFatca"] = payer.Fatca;

                if (is1042S)
                {
                    row["PayerWHAgentProRata"] = payer.WHAgentProRata;
                    row["PayerWHAgentCountryCode"] = payer.WHAgentCountryCode;
                    row["PayerWHAgentCountryCodeOther"] = payer.WHAgentCountryCodeOther;
                    row["PayerWHAgentGIIN"] = payer.WHAgentGIIN;
                    row["PayerWHAgentForeignTin"] = payer.WHAgentForeignTin;
                    row["PayerWHAgentStatus3"] = payer.WHAgentStatus3;
                    row["PayerWHAgentStatus4"] = payer.WHAgentStatus4;
                    row["PayerWHAgentChapter3"] = payer.WHAgentChapter3;
                    row["PayerWHAgentChapter4"] = payer.WHAgentChapter4;
                }

                foreach (KeyValuePair<DataColumn, PropertyInfo> mapping in payeeColumnMappings)
                    row[mapping.Key] = mapping.Value.GetValue(payee) ?? DBNull.Value;

                if (payeesDataTable.Columns.Contains("St1"))
                    row["StNumber1"] = payer.GetStateNumber(row["St1"]?.ToString());
                else if (payeesDataTable.Columns.Contains("StateName1"))
                    row["StateNumber1"] = payer.GetStateNumber(row["StateName1"]?.ToString());
                if (payeesDataTable.Columns.Contains("St2"))
                    row["StNumber2"] = payer.GetStateNumber(row["St2"]?.ToString());

                payeesDataTable.Rows.Add(row);
            }
            return dataSet;
        }
    }
}
