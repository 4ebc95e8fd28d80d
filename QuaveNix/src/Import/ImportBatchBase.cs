using QuaveNix.Data;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Reflection;
using System.Windows;

namespace QuaveNix.Import
{
    /// <summary>
    /// Base class for importing a batch of records.
    /// </summary>
    public abstract class ImportBatchBase
    {
        /// <summary>
        /// Record class.
        /// </summary>
        public class Record : Dictionary<string, string>
        {
        }

        /// <summary>
        /// PayerAndPayees class.
        /// </summary>
        public class PayerAndPayees
        {
            public ImportBatchBase.Record PayerRecord { get; set; }
            public List<Record> PayeeRecords { get; set; }
        }

        /// <summary>
        /// Gets or sets the owner window (used for the source selection dialog). Kept as an object
        /// so the class loads where WPF is absent.
        /// </summary>
        protected Window Owner { get { return owner as Window; } set { owner = value; } }
        private object owner;

        /// <summary>
        /// Gets or sets the estimates of the number of payers and payees.
        /// </summary>
        protected List<int> Estimates { get; set; }

        /// <summary>
        /// Gets or sets the PayerAndPayeesRecords.
        /// </summary>
        protected List<PayerAndPayees> PayerAndPayeesRecords { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether payers should be imported without payees.
        /// </summary>
        public bool ImportPayersOnly { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether only the name, address, city, state, zip, TIN and email should be imported.
        /// </summary>
        public bool ImportNameAndAddressOnly { get; set; }

        /// <summary>
        /// The entry point for the import operation.
        /// </summary>
        /// <param name="owner">The owner window (used for the source selection dialog)</param>
        /// <returns>true if the operation completed successfully; otherwise, false</returns>
        public bool Import(Window owner)
        {
            this.Owner = owner;
            // The steps must run in this order, because each later step relies on state set by the
            // one before it. A cancelled selection returns false before any database work starts.
            if (SelectSource())
            {
                GetEstimatedNumberOfPayersAndPayees();
                GetPayerAndPayeesRecords();
                // Merging is disabled here. Subclasses that want merging must call
                // ConvertPayersAndPayees themselves with true arguments.
                ConvertPayersAndPayees(false, false);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Select the source of the import operation.
        /// </summary>
        /// <returns>true if a source was selected; otherwise, false</returns>
        protected abstract bool SelectSource();

        /// <summary>
        /// The base version only supplies an empty list. Subclasses that can count payers and
        /// payees override it to fill in the estimates.
        /// </summary>
        protected virtual void GetEstimatedNumberOfPayersAndPayees()
        {
            this.Estimates = new List<int>();
        }

        /// <summary>
        /// Extract the PayerAndPayeesRecords.
        /// </summary>
        protected abstract void GetPayerAndPayeesRecords();

        /// <summary>
        /// Converts list PayerAndPayeesRecords to Payers and Payees.
        /// </summary>
        protected virtual List<Payer> ConvertPayersAndPayees(bool combineMatchingPayers, bool combineMatchingPayees)
        {
            var payers = new List<Payer>();
            using (var dbContext = new QuaveNixContext())
            {
                // For better performance, turn off AutoDetectChanges
                dbContext.Configuration.AutoDetectChangesEnabled = false;
                var payersLocal = dbContext.Payers.Local;
                foreach (var payerAndPayees in this.PayerAndPayeesRecords)
                {
                    // Convert the Payer record to a Payer object.
                    var payer = this.ConvertRecordToObject(payerAndPayees.PayerRecord, typeof(Payer), false) as Payer;
                    // ConvertRecordToObject always returns an instance of the requested type. This
                    // check skips the record only if that instance is not a Payer.
                    if (payer == null)
                        continue;

                    // Process the payer only if it has any relevant data.
                    if (!String.IsNullOrWhiteSpace(payer.Ein) || !String.IsNullOrWhiteSpace(payer.Name) || !String.IsNullOrWhiteSpace(payer.Name2))
                    {
                        // If the combineMatchingPayers method argument is true then attempt to find an existing payer matching 
                        // the EIN - provided that one is specified.
                        Payer existing = null;
                        if (combineMatchingPayers && !String.IsNullOrWhiteSpace(payer.Ein))
                            existing = payersLocal.FirstOrDefault(p => p.Ein == payer.Ein && p.FileType == payer.FileType);

                        // A merged payer is still added to the result list once for each source
                        // record, so the list can hold the same instance more than once.
                        if (existing == null)
                            // Add the new payer.
                            payersLocal.Add(payer);
                        else
                            // Use the existing payer instead of the new one.
                            payer = existing;

                        // Process the payee records only if we are not importing the payers only.
                        if (!this.ImportPayersOnly)
                        {
                            // Determine the type of the payees of the payer.
                            var payeeType = payer.GetPayeesType();
                            // Payee records are converted with the type from GetPayeesType, so the
                            // payer must already be resolved, whether new or merged, before this
                            // loop runs.
                            foreach (var record in payerAndPayees.PayeeRecords)
                            {
                                // Convert the payee record to an object of payeeType type.
                                var payee = this.ConvertRecordToObject(record, payeeType, this.ImportNameAndAddressOnly) as Payee;

                                // Process the payee only if there is at least one relevant value.
                                if (!String.IsNullOrWhiteSpace(payee.Tin) || !String.IsNullOrWhiteSpace(payee.Name) || !String.IsNullOrWhiteSpace(payee.Name2))
                                {
                                    // If the combineMatchingPayees method argument is true then attempt to find an existing payee matching 
                                    // the payer and payee's TIN.
                                    Payee existingPayee = null;
                                    if (combineMatchingPayees && !String.IsNullOrWhiteSpace(payee.Tin))
                                        existingPayee = payer.Payees().FirstOrDefault(p => p.Tin == payee.Tin);

                                    // A payee whose TIN matches one already under the payer is
                                    // dropped, not merged field by field. Any values it carries
                                    // beyond the existing payee's are lost.
                                    if (existingPayee == null)
                                        // Add the new payee to the payer.
                                        payer.Payees2().Add(payee);
                                }
                            }
                        }

                        // Add the payer to the list of converted payers that will be the return value.
                        payers.Add(payer);
                    }
                }
                // All payers and payees are saved in one call at the end. If the save throws,
                // nothing from the batch is stored and the exception reaches Import.
                dbContext.SaveChanges();
            }
            return payers;
        }

        /// <summary>
        /// Converts a dictionary of values to an object of the specified type.
        /// </summary>
        /// <param name="record">The source dictionary that contains the values to be copied</param>
        /// <param name="objectType">The destination type</param>
        /// <returns>The converted object</returns>
        protected object ConvertRecordToObject(Record record, Type objectType, bool nameAndAddressOnly)
        {
            // https://stackoverflow.com/questions/3974192/c-sharp-cast-dictionarystring-string-to-object

            // Create a dynamic instance of the specified type.
            var obj = Activator.CreateInstance(objectType);
            // Properties are read from the runtime type, so derived payee types expose their own
            // fields for mapping.
            var objProps = obj.GetType().GetProperties();
            foreach (var kvp in record)
            {
                // Get the new field name
                var propertyName = Utilities.ConvertToNewFieldName(kvp.Key);

                // Skip the PayeeCount field:
                if (String.Equals(propertyName, "PayeeCount", StringComparison.CurrentCultureIgnoreCase))
                    continue;

                // If we are importing name and address only, then only import the following field names:
                if (nameAndAddressOnly && 
                !String.Equals(propertyName, "Name", StringComparison.CurrentCultureIgnoreCase) && !String.Equals(propertyName, "Name2", StringComparison.CurrentCultureIgnoreCase) &&
                !String.Equals(propertyName, "Address", StringComparison.CurrentCultureIgnoreCase) && !String.Equals(propertyName, "Address2", StringComparison.CurrentCultureIgnoreCase) && !String.Equals(propertyName, "City", StringComparison.CurrentCultureIgnoreCase) && 
                !String.Equals(propertyName, "State", StringComparison.CurrentCultureIgnoreCase) && !String.Equals(propertyName, "Zip", StringComparison.CurrentCultureIgnoreCase) && !String.Equals(propertyName, "Tin", StringComparison.CurrentCultureIgnoreCase) && 
                !String.Equals(propertyName, "Email", StringComparison.CurrentCultureIgnoreCase))
                    continue;

                // Property names match case-insensitively using the current culture, so a mapped
                // field "ein" sets Ein. A field with no matching property is ignored without
                // error.
                var prop = objProps.FirstOrDefault(p => String.Equals(p.Name, propertyName, StringComparison.CurrentCultureIgnoreCase));
                if (prop != null)
                {
                    var value = kvp.Value;
                    if (prop.PropertyType == typeof(decimal) || prop.PropertyType == typeof(decimal?))
                    {
                        decimal value2;
                        // Numeric text goes through ImportBase.ProcessFunction with code 39 before
                        // parsing. If parsing fails, the property keeps its default value and no
                        // error is raised.
                        if (decimal.TryParse(ImportBase.ProcessFunction(value, 39), out value2))
                            prop.SetValue(obj, value2);
                    }
                    else if (prop.PropertyType == typeof(double) || prop.PropertyType == typeof(double?))
                    {
                        double value2;
                        if (double.TryParse(ImportBase.ProcessFunction(value, 39), out value2))
                            prop.SetValue(obj, value2);
                    }
                    else if (prop.PropertyType == typeof(float) || prop.PropertyType == typeof(float?))
                    {
                        float value2;
                        if (Single.TryParse(ImportBase.ProcessFunction(value, 39), out value2))
                            prop.SetValue(obj, value2);
                    }
                    else if (prop.PropertyType == typeof(DateTime) || prop.PropertyType == typeof(DateTime?))
                    {
                        DateTime value2;
                        // Dates are parsed with the current culture. A value that does not parse
                        // leaves the property at its default, DateTime.MinValue for a non-nullable
                        // DateTime.
                        if (DateTime.TryParse(value, out value2))
                            prop.SetValue(obj, value2);
                    }
                    else
                        prop.SetValue(obj, value);
                }
            }
            return obj;
        }
    }
}
