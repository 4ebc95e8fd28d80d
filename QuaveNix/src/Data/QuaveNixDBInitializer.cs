/*
 * Brings six form tables in the database to the expected layout, with one method per table and the
 * same three steps in each. Each method looks up its table in schema snapshots that the caller
 * passes in. A missing table is built with one CREATE TABLE, and four of the methods then add a
 * foreign key to Payers. An existing table instead gets any listed column that the column snapshot
 * lacks. Both paths end by creating IX_PayerRecordNumber and IX_Id when the index snapshot has no
 * entry for them.
 */
using System;
using System.Windows;
using System.Data;
using System.Data.Common;
using System.Data.Entity;

namespace QuaveNix.Data
{
    public partial class QuaveNixDBInitializer : IDatabaseInitializer<QuaveNixContext>
    {
        /// <summary>
        /// Ensures the 1095Cs table, its columns and its two indexes exist. The three DataTables
        /// are read-only snapshots, and nothing in this method adds rows to them. Every lookup
        /// therefore sees the database as it stood when the caller read them, not the changes made
        /// earlier in this call. After creating the table this method adds no foreign key, and for
        /// an existing table it checks only TinStatus.
        /// </summary>
        private void ValidateTable1095Cs(QuaveNixContext context, DataTable tablesSchema, DataTable columnsSchema, DataTable indexesSchema)
        {
            String tableName;

            // Every lookup and SQL statement below reads this one variable. The SQL wraps it in
            // square brackets because the name begins with a digit, and a bare identifier cannot
            // start with one.
            tableName = "1095Cs";

            // A null result means the snapshot has no table of this name, so the whole table is
            // built in one statement. Otherwise the else branch only adds columns the existing
            // table is missing.
            if (FindTableSchemaRow(tablesSchema, tableName) == null)
            {
                // The command is created on the context's existing connection and disposed by the
                // using block. The connection itself is never opened or closed here, so the caller
                // must supply an open one or ExecuteNonQuery throws.
                using (DbCommand cmd = context.Database.Connection.CreateCommand())
                {
                    // RecordNumber is an identity starting at 1 and stepping by 1, so inserted
                    // rows get 1, 2, 3 and so on, and it is the primary key. The only other
                    // not-null columns are PayerRecordNumber and RowVersion, and RowVersion is
                    // filled by its default. An insert therefore has to supply only
                    // PayerRecordNumber. The coverage code, contribution, other code and zip
                    // groups each have an All column plus Jan to Dec, which is 13 columns per
                    // group. Each decimal(18, 2) keeps 2 digits after the point, leaving 16 before
                    // it.
                    cmd.CommandText = "CREATE TABLE [" + tableName + "] (" +
                        "[RecordNumber] int not null identity(1, 1), " +
                        "[PayerRecordNumber] int not null, " +
                        "[Id] varchar(40) null, " +
                        "[ParentId] varchar(40) null, " +
                        "[EntryDate] datetime null, " +
                        "[Account] varchar(20) null, " +
                        "[TinType] varchar(1) null, " +
                        "[Tin] varchar(100) null, " +
                        "[TinStatus] varchar(100) null, " +
                        "[Payee] varchar(40) null, " +
                        "[Payee2] varchar(40) null, " +
                        "[Addr] varchar(40) null, " +
                        "[Addr2] varchar(40) null, " +
                        "[City] varchar(30) null, " +
                        "[State] varchar(2) null, " +
                        "[Zip] varchar(10) null, " +
                        "[Email] varchar(255) null, " +
                        "[EmailSent] varchar(1) null, " +
                        "[EmailConfirmed] varchar(1) null, " +
                        "[NameControl] varchar(2) null, " +
                        "[Special] varchar(70) null, " +
                        "[TinNot] varchar(1) null, " +
                        "[Corrected] varchar(1) null, " +
                        "[EfileStatus] varchar(20) null, " +
                        "[EfileDate] datetime null, " +
                        "[InterfaceId] varchar(50) null, " +
                        "[EfileDescription] varchar(255) null, " +
                        "[BatchPrint] varchar(1) null, " +
                        "[Keywords] varchar(40) null," +
                        "[Other] varchar(100) null," +
                        "[Age] tinyint null," +
                        "[StartMonth] tinyint null," +
                        "[CoverageCodeAll] varchar(2) null," +
                        "[CoverageCodeJan] varchar(2) null," +
                        "[CoverageCodeFeb] varchar(2) null," +
                        "[CoverageCodeMar] varchar(2) null," +
                        "[CoverageCodeApr] varchar(2) null," +
                        "[CoverageCodeMay] varchar(2) null," +
                        "[CoverageCodeJun] varchar(2) null," +
                        "[CoverageCodeJul] varchar(2) null," +
                        "[CoverageCodeAug] varchar(2) null," +
                        "[CoverageCodeSep] varchar(2) null," +
                        "[CoverageCodeOct] varchar(2) null," +
                        "[CoverageCodeNov] varchar(2) null," +
                        "[CoverageCodeDec] varchar(2) null," +
                        "[ContribAll] decimal(18, 2) null," +
                        "[ContribJan] decimal(18, 2) null," +
                        "[ContribFeb] decimal(18, 2) null," +
                        "[ContribMar] decimal(18, 2) null," +
                        "[ContribApr] decimal(18, 2) null," +
                        "[ContribMay] decimal(18, 2) null," +
                        "[ContribJun] decimal(18, 2) null," +
                        "[ContribJul] decimal(18, 2) null," +
                        "[ContribAug] decimal(18, 2) null," +
                        "[ContribSep] decimal(18, 2) null," +
                        "[ContribOct] decimal(18, 2) null," +
                        "[ContribNov] decimal(18, 2) null," +
                        "[ContribDec] decimal(18, 2) null," +
                        "[OtherCodeAll] varchar(2) null," +
                        "[OtherCodeJan] varchar(2) null," +
                        "[OtherCodeFeb] varchar(2) null," +
                        "[OtherCodeMar] varchar(2) null," +
                        "[OtherCodeApr] varchar(2) null," +
                        "[OtherCodeMay] varchar(2) null," +
                        "[OtherCodeJun] varchar(2) null," +
                        "[OtherCodeJul] varchar(2) null," +
                        "[OtherCodeAug] varchar(2) null," +
                        "[OtherCodeSep] varchar(2) null," +
                        "[OtherCodeOct] varchar(2) null," +
                        "[OtherCodeNov] varchar(2) null," +
                        "[OtherCodeDec] varchar(2) null," +
                        "[ZipAll] varchar(10) null," +
                        "[ZipJan] varchar(10) null," +
                        "[ZipFeb] varchar(10) null," +
                        "[ZipMar] varchar(10) null," +
                        "[ZipApr] varchar(10) null," +
                        "[ZipMay] varchar(10) null," +
                        "[ZipJun] varchar(10) null," +
                        "[ZipJul] varchar(10) null," +
                        "[ZipAug] varchar(10) null," +
                        "[ZipSep] varchar(10) null," +
                        "[ZipOct] varchar(10) null," +
                        "[ZipNov] varchar(10) null," +
                        "[ZipDec] varchar(10) null," +
                        "[SelfInsured] varchar(1) null," +
                        "[Individuals] text null," +
                        "[RowVersion] guid DEFAULT genGUID not null," +
                        "Primary Key (RecordNumber))";
                    // If this throws, the exception leaves the method and the index steps below
                    // never run.
                    cmd.ExecuteNonQuery();
                }
            }
            else
            {
                // Reached only when the table already existed, because a table built above already
                // has TinStatus. The column is added without NOT NULL, so rows already in the
                // table get null there and the ALTER needs no default value.
                if (FindColumnSchemaRow(columnsSchema, tableName, "TinStatus") == null)
                {
                    using (DbCommand cmd = context.Database.Connection.CreateCommand())
                    {
                        // The type, varchar(100), matches the TinStatus definition in the CREATE
                        // above. Tables built either way end up with the same column.
                        cmd.CommandText = "ALTER TABLE [" + tableName + "] " +
                            "ADD [TinStatus] varchar(100)";
                        cmd.ExecuteNonQuery();
                    }
                }
            }

            // This step runs for both new and existing tables. A table created in this call has no
            // rows in the index snapshot, so both indexes are created straight after the CREATE
            // TABLE. The lookup takes the table name as well as the index name because every table
            // in this file uses the same two index names.
            if (FindIndexSchemaRow(indexesSchema, tableName, "IX_PayerRecordNumber") == null)
            {
                using (DbCommand cmd = context.Database.Connection.CreateCommand())
                {
                    // Indexes the column that links each row to a payer. On a later run the fresh
                    // snapshot lists this index, so the step is skipped rather than repeated.
                    cmd.CommandText = "CREATE INDEX [IX_PayerRecordNumber] ON [" + tableName + "] ([PayerRecordNumber])";
                    cmd.ExecuteNonQuery();
                }
            }

            // This check is independent of the one above, so either index can be added alone when
            // only one is missing.
            if (FindIndexSchemaRow(indexesSchema, tableName, "IX_Id") == null)
            {
                using (DbCommand cmd = context.Database.Connection.CreateCommand())
                {
                    // Indexes Id, a nullable varchar(40), so rows without an Id are still stored.
                    cmd.CommandText = "CREATE INDEX [IX_Id] ON [" + tableName + "] ([Id])";
                    cmd.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Ensures the 1097BTCs table exists with its columns and indexes. Like its siblings, it
        /// starts with the same 30 columns, from RecordNumber to Other. Its own fields follow:
        /// issuer, aggregate total, code, unique id, bond type, Amt1 to Amt12 and Comments. A newly
        /// built table also gets a foreign key to Payers. An existing table is checked for four
        /// columns in turn.
        /// </summary>
        private void ValidateTable1097BTCs(QuaveNixContext context, DataTable tablesSchema, DataTable columnsSchema, DataTable indexesSchema)
        {
            String tableName;

            // Some lookups and index statements below spell this name as a literal instead of
            // reading the variable. Renaming the table means changing those literals as well.
            tableName = "1097BTCs";

            if (FindTableSchemaRow(tablesSchema, tableName) == null)
            {
                using (DbCommand cmd = context.Database.Connection.CreateCommand())
                {
                    // Amt1 through Amt12 are twelve decimal(18, 2) columns with no month or
                    // category in their names. Code, UniqueId and BondType are each free text up
                    // to 40 characters.
                    cmd.CommandText = "CREATE TABLE [" + tableName + "] (" +
                       "[RecordNumber] int not null identity(1, 1), " +
                        "[PayerRecordNumber] int not null, " +
                        "[Id] varchar(40) null, " +
                        "[ParentId] varchar(40) null, " +
                        "[EntryDate] datetime null, " +
                        "[Account] varchar(20) null, " +
                        "[TinType] varchar(1) null, " +
                        "[Tin] varchar(100) null, " +
                        "[TinStatus] varchar(100) null, " +
                        "[Payee] varchar(40) null, " +
                        "[Payee2] varchar(40) null, " +
                        "[Addr] varchar(40) null, " +
                        "[Addr2] varchar(40) null, " +
                        "[City] varchar(30) null, " +
                        "[State] varchar(2) null, " +
                        "[Zip] varchar(10) null, " +
                        "[Email] varchar(255) null, " +
                        "[EmailSent] varchar(1) null, " +
                        "[EmailConfirmed] varchar(1) null, " +
                        "[NameControl] varchar(2) null, " +
                        "[Special] varchar(70) null, " +
                        "[TinNot] varchar(1) null, " +
                        "[Corrected] varchar(1) null, " +
                        "[EfileStatus] varchar(20) null, " +
                        "[EfileDate] datetime null, " +
                        "[InterfaceId] varchar(50) null, " +
                        "[EfileDescription] varchar(255) null, " +
                        "[BatchPrint] varchar(1) null, " +
                        "[Keywords] varchar(40) null," +
                        "[Other] varchar(100) null," +
                        "[Issuer] varchar(1) null," +
                        "[TotalAggregate] decimal(18, 2) null," +
                        "[Code] varchar(40) null," +
                        "[UniqueId] varchar(40) null," +
                        "[BondType] varchar(40) null," +
                        "[Amt1] decimal(18, 2) null," +
                        "[Amt2] decimal(18, 2) null," +
                        "[Amt3] decimal(18, 2) null," +
                        "[Amt4] decimal(18, 2) null," +
                        "[Amt5] decimal(18, 2) null," +
                        "[Amt6] decimal(18, 2) null," +
                        "[Amt7] decimal(18, 2) null," +
                        "[Amt8] decimal(18, 2) null," +
                        "[Amt9] decimal(18, 2) null," +
                        "[Amt10] decimal(18, 2) null," +
                        "[Amt11] decimal(18, 2) null," +
                        "[Amt12] decimal(18, 2) null," +
                        "[Comments] varchar(65) null," +
                        "[RowVersion] guid DEFAULT genGUID not null," +
                        "Primary Key (RecordNumber))";
                    // The table has to exist before a constraint can be added to it. That is why
                    // the CREATE runs first and the same command object is reused with new text
                    // for the constraint.
                    cmd.ExecuteNonQuery();

                    // The constraint needs a Payers table with a RecordNumber column; if it is
                    // absent, this statement throws. In that case the table created just above
                    // stays in place without the constraint. Once the constraint exists, every
                    // PayerRecordNumber inserted here must match a Payers row.
                    cmd.CommandText = "ALTER TABLE [" + tableName + "] ADD CONSTRAINT [FK_" + tableName + "s_Payers_PayerRecordNumber] FOREIGN KEY ([PayerRecordNumber]) REFERENCES [Payers] ([RecordNumber])";
                    cmd.ExecuteNonQuery();
                }
            }
            else
            {
                // The four column checks are independent, so any subset of them may run. Each uses
                // the snapshot, which was read before this method changed anything.
                if (FindColumnSchemaRow(columnsSchema, "1097BTCs", "ParentId") == null)
                {
                    using (DbCommand cmd = context.Database.Connection.CreateCommand())
                    {
                        // ParentId is added as nullable varchar(40), the same type the CREATE
                        // gives it. Existing rows get null.
                        cmd.CommandText = "ALTER TABLE [" + tableName + "] " +
                            "ADD [ParentId] varchar(40)";
                        cmd.ExecuteNonQuery();
                    }
                }

                // InterfaceId is added as varchar(50), the same width as in the CREATE above.
                if (FindColumnSchemaRow(columnsSchema, "1097BTCs", "InterfaceId") == null)
                {
                    using (DbCommand cmd = context.Database.Connection.CreateCommand())
                    {
                        cmd.CommandText = "ALTER TABLE [" + tableName + "] " +
                            "ADD [InterfaceId] varchar(50)";
                        cmd.ExecuteNonQuery();
                    }
                }

                // The added column is varchar(255), the same width as the description column in
                // the CREATE.
                if (FindColumnSchemaRow(columnsSchema, "1097BTCs", "EFileDescription") == null)
                {
                    using (DbCommand cmd = context.Database.Connection.CreateCommand())
                    {
                        cmd.CommandText = "ALTER TABLE [" + tableName + "] " +
                            "ADD [EFileDescription] varchar(255)";
                        cmd.ExecuteNonQuery();
                    }
                }

                // This lookup passes tableName while the three above pass the literal, but both
                // are the same string here.
                if (FindColumnSchemaRow(columnsSchema, tableName, "TinStatus") == null)
                {
                    using (DbCommand cmd = context.Database.Connection.CreateCommand())
                    {
                        cmd.CommandText = "ALTER TABLE [" + tableName + "] " +
                            "ADD [TinStatus] varchar(100)";
                        cmd.ExecuteNonQuery();
                    }
                }
            }

            // As in the 1095Cs method, a newly created table never appears in the index snapshot,
            // so both indexes are created after the CREATE. For an existing table, only a missing
            // index is created.
            if (FindIndexSchemaRow(indexesSchema, "1097BTCs", "IX_PayerRecordNumber") == null)
            {
                using (DbCommand cmd = context.Database.Connection.CreateCommand())
                {
                    cmd.CommandText = "CREATE INDEX [IX_PayerRecordNumber] ON [1097BTCs] ([PayerRecordNumber])";
                    cmd.ExecuteNonQuery();
                }
            }

            // The table name is written inside the SQL literal here. The lookup also uses the
            // literal, not tableName.
            if (FindIndexSchemaRow(indexesSchema, "1097BTCs", "IX_Id") == null)
            {
                using (DbCommand cmd = context.Database.Connection.CreateCommand())
                {
                    cmd.CommandText = "CREATE INDEX [IX_Id] ON [1097BTCs] ([Id])";
                    cmd.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Ensures the table named 1098s exists, with its columns and indexes. It starts with the
        /// same 30 columns, followed by mortgage-related amounts, dates and text fields. Unlike
        /// four of its siblings, it adds no foreign key after creating the table. An existing table
        /// is checked for ParentId, InterfaceId, the description column and TinStatus.
        /// </summary>
        private void ValidateTable1098(QuaveNixContext context, DataTable tablesSchema, DataTable columnsSchema, DataTable indexesSchema)
        {
            String tableName;

            // The stored name is 1098s, with a trailing s. This differs from the method name, so
            // lookups and SQL go by this string.
            tableName = "1098s";

            if (FindTableSchemaRow(tablesSchema, tableName) == null)
            {
                using (DbCommand cmd = context.Database.Connection.CreateCommand())
                {
                    // MtgDate and the acquisition date column are datetime, while the money fields
                    // are decimal(18, 2). NumProp is float, the only approximate numeric type
                    // among the six tables. BorrowerAddressSame is a one-character flag, and
                    // PropAddress holds up to 100 characters.
                    cmd.CommandText = "CREATE TABLE [" + tableName + "] (" +
                       "[RecordNumber] int not null identity(1, 1), " +
                        "[PayerRecordNumber] int not null, " +
                        "[Id] varchar(40) null, " +
                        "[ParentId] varchar(40) null, " +
                        "[EntryDate] datetime null, " +
                        "[Account] varchar(20) null, " +
                        "[TinType] varchar(1) null, " +
                        "[Tin] varchar(100) null, " +
                        "[TinStatus] varchar(100) null, " +
                        "[Payee] varchar(40) null, " +
                        "[Payee2] varchar(40) null, " +
                        "[Addr] varchar(40) null, " +
                        "[Addr2] varchar(40) null, " +
                        "[City] varchar(30) null, " +
                        "[State] varchar(2) null, " +
                        "[Zip] varchar(10) null, " +
                        "[Email] varchar(255) null, " +
                        "[EmailSent] varchar(1) null, " +
                        "[EmailConfirmed] varchar(1) null, " +
                        "[NameControl] varchar(2) null, " +
                        "[Special] varchar(70) null, " +
                        "[TinNot] varchar(1) null, " +
                        "[Corrected] varchar(1) null, " +
                        "[EfileStatus] varchar(20) null, " +
                        "[EfileDate] datetime null, " +
                        "[InterfaceId] varchar(50) null, " +
                        "[EfileDescription] varchar(255) null, " +
                        "[BatchPrint] varchar(1) null, " +
                        "[Keywords] varchar(40) null," +
                        "[Other] varchar(100) null," +
                        "[MInt] decimal(18, 2) null," +
                        "[OutstandingMtg] decimal(18, 2) null," +
                        "[MtgDate] datetime null," +
                        "[Refund] decimal(18, 2) null," +
                        "[InsPrem] decimal(18, 2) null," +
                        "[Points] decimal(18, 2) null," +
                        "[BorrowerAddressSame] varchar(1) null," +
                        "[PropAddress] varchar(100) null," +
                        "[MtgAcquisistionDate] datetime null," +
                        "[Optional] varchar(67) null," +
                        "[NumProp] float null," +
                        "[RowVersion] guid DEFAULT genGUID not null," +
                        "Primary Key (RecordNumber))";
                    // Only this one statement runs on the create path. The column checks in the
                    // else branch are skipped because the new table already has those columns.
                    cmd.ExecuteNonQuery();
                }
            }
            else
            {
                // ParentId is added nullable when absent, so rows already stored get null for it.
                if (FindColumnSchemaRow(columnsSchema, tableName, "ParentId") == null)
                {
                    using (DbCommand cmd = context.Database.Connection.CreateCommand())
                    {
                        cmd.CommandText = "ALTER TABLE [" + tableName + "] " +
                            "ADD [ParentId] varchar(40)";
                        cmd.ExecuteNonQuery();
                    }
                }

                // InterfaceId is checked apart from the other columns, so it is added even when
                // the rest are already present.
                if (FindColumnSchemaRow(columnsSchema, tableName, "InterfaceId") == null)
                {
                    using (DbCommand cmd = context.Database.Connection.CreateCommand())
                    {
                        cmd.CommandText = "ALTER TABLE [" + tableName + "] " +
                            "ADD [InterfaceId] varchar(50)";
                        cmd.ExecuteNonQuery();
                    }
                }

                // The lookup name is matched against the column snapshot that the caller passes
                // in.
                if (FindColumnSchemaRow(columnsSchema, tableName, "EFileDescription") == null)
                {
                    using (DbCommand cmd = context.Database.Connection.CreateCommand())
                    {
                        cmd.CommandText = "ALTER TABLE [" + tableName + "] " +
                            "ADD [EFileDescription] varchar(255)";
                        cmd.ExecuteNonQuery();
                    }
                }

                // TinStatus is added as varchar(100), the same type as in the CREATE.
                if (FindColumnSchemaRow(columnsSchema, tableName, "TinStatus") == null)
                {
                    using (DbCommand cmd = context.Database.Connection.CreateCommand())
                    {
                        cmd.CommandText = "ALTER TABLE [" + tableName + "] " +
                            "ADD [TinStatus] varchar(100)";
                        cmd.ExecuteNonQuery();
                    }
                }
            }

            // Both index steps run after either branch. A table created in this call gets both
            // indexes because the snapshot predates it.
            if (FindIndexSchemaRow(indexesSchema, tableName, "IX_PayerRecordNumber") == null)
            {
                using (DbCommand cmd = context.Database.Connection.CreateCommand())
                {
                    cmd.CommandText = "CREATE INDEX [IX_PayerRecordNumber] ON [" + tableName + "] ([PayerRecordNumber])";
                    cmd.ExecuteNonQuery();
                }
            }

            // This is the last step. An exception from any earlier ExecuteNonQuery means this line
            // is never reached.
            if (FindIndexSchemaRow(indexesSchema, tableName, "IX_Id") == null)
            {
                using (DbCommand cmd = context.Database.Connection.CreateCommand())
                {
                    cmd.CommandText = "CREATE INDEX [IX_Id] ON [" + tableName + "] ([Id])";
                    cmd.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Ensures the 1098Cs table exists with its columns and indexes. It starts with the same 30
        /// columns, followed by vehicle, sale and service fields. A new table also gets a foreign
        /// key to Payers. An existing table is checked for the same four columns as in the 1098s
        /// method.
        /// </summary>
        private void ValidateTable1098Cs(QuaveNixContext context, DataTable tablesSchema, DataTable columnsSchema, DataTable indexesSchema)
        {
            String tableName;

            tableName = "1098Cs";

            if (FindTableSchemaRow(tablesSchema, tableName) == null)
            {
                using (DbCommand cmd = context.Database.Connection.CreateCommand())
                {
                    // VehicleYear is varchar(4), Odometer varchar(12) and VIN varchar(25), all
                    // stored as text. Proceeds and ServValue are decimal(18, 2) amounts.
                    // ArmsLength, Improvements, BelowFMV, ServExchange, ServReligious and Limit500
                    // are one-character flags.
                    cmd.CommandText = "CREATE TABLE [" + tableName + "] (" +
                         "[RecordNumber] int not null identity(1, 1), " +
                        "[PayerRecordNumber] int not null, " +
                        "[Id] varchar(40) null, " +
                        "[ParentId] varchar(40) null, " +
                        "[EntryDate] datetime null, " +
                        "[Account] varchar(20) null, " +
                        "[TinType] varchar(1) null, " +
                        "[Tin] varchar(100) null, " +
                        "[TinStatus] varchar(100) null, " +
                        "[Payee] varchar(40) null, " +
                        "[Payee2] varchar(40) null, " +
                        "[Addr] varchar(40) null, " +
                        "[Addr2] varchar(40) null, " +
                        "[City] varchar(30) null, " +
                        "[State] varchar(2) null, " +
                        "[Zip] varchar(10) null, " +
                        "[Email] varchar(255) null, " +
                        "[EmailSent] varchar(1) null, " +
                        "[EmailConfirmed] varchar(1) null, " +
                        "[NameControl] varchar(2) null, " +
                        "[Special] varchar(70) null, " +
                        "[TinNot] varchar(1) null, " +
                        "[Corrected] varchar(1) null, " +
                        "[EfileStatus] varchar(20) null, " +
                        "[EfileDate] datetime null, " +
                        "[InterfaceId] varchar(50) null, " +
                        "[EfileDescription] varchar(255) null, " +
                        "[BatchPrint] varchar(1) null, " +
                        "[Keywords] varchar(40) null," +
                        "[Other] varchar(100) null," +
                        "[ContributionDate] datetime null," +
                        "[Odometer] varchar(12) null," +
                        "[VehicleYear] varchar(4) null," +
                        "[VehicleMake] varchar(40) null," +
                        "[VehicleModel] varchar(40) null," +
                        "[VIN] varchar(25) null," +
                        "[ArmsLength] varchar(1) null," +
                        "[SaleDate] datetime null," +
                        "[Proceeds] decimal(18, 2) null," +
                        "[Improvements] varchar(1) null," +
                        "[BelowFMV] varchar(1) null," +
                        "[Description] varchar(200) null," +
                        "[ServExchange] varchar(1) null," +
                        "[ServValue] decimal(18, 2) null," +
                        "[ServDescription] varchar(200) null," +
                        "[ServReligious] varchar(1) null," +
                        "[Limit500] varchar(1) null," +
                        "[RowVersion] guid DEFAULT genGUID not null," +
                        "Primary Key (RecordNumber))";
                    // The table must exist before the constraint statement below can refer to it.
                    cmd.ExecuteNonQuery();

                    // The constraint name is built from the table name. For tableName 1098Cs, the
                    // SQL produces the name FK_1098Cs_Payers_PayerRecordNumber. A Payers table
                    // with RecordNumber must already exist, or this statement throws.
                    cmd.CommandText = "ALTER TABLE [" + tableName + "] ADD CONSTRAINT [FK_" + tableName + "_Payers_PayerRecordNumber] FOREIGN KEY ([PayerRecordNumber]) REFERENCES [Payers] ([RecordNumber])";
                    cmd.ExecuteNonQuery();
                }
            }
            else
            {
                // This branch runs only for a pre-existing table. Each missing column is added on
                // its own command, so an exception partway leaves the earlier columns already
                // added.
                if (FindColumnSchemaRow(columnsSchema, tableName, "ParentId") == null)
                {
                    using (DbCommand cmd = context.Database.Connection.CreateCommand())
                    {
                        cmd.CommandText = "ALTER TABLE [" + tableName + "] " +
                            "ADD [ParentId] varchar(40)";
                        cmd.ExecuteNonQuery();
                    }
                }

                // InterfaceId is added as nullable varchar(50).
                if (FindColumnSchemaRow(columnsSchema, tableName, "InterfaceId") == null)
                {
                    using (DbCommand cmd = context.Database.Connection.CreateCommand())
                    {
                        cmd.CommandText = "ALTER TABLE [" + tableName + "] " +
                            "ADD [InterfaceId] varchar(50)";
                        cmd.ExecuteNonQuery();
                    }
                }

                // The description column is added as nullable varchar(255).
                if (FindColumnSchemaRow(columnsSchema, tableName, "EFileDescription") == null)
                {
                    using (DbCommand cmd = context.Database.Connection.CreateCommand())
                    {
                        cmd.CommandText = "ALTER TABLE [" + tableName + "] " +
                            "ADD [EFileDescription] varchar(255)";
                        cmd.ExecuteNonQuery();
                    }
                }

                // TinStatus is added as nullable varchar(100).
                if (FindColumnSchemaRow(columnsSchema, tableName, "TinStatus") == null)
                {
                    using (DbCommand cmd = context.Database.Connection.CreateCommand())
                    {
                        cmd.CommandText = "ALTER TABLE [" + tableName + "] " +
                            "ADD [TinStatus] varchar(100)";
                        cmd.ExecuteNonQuery();
                    }
                }
            }

            // For a table created in this call, the index snapshot has no row for it, so this
            // index is always created.
            if (FindIndexSchemaRow(indexesSchema, tableName, "IX_PayerRecordNumber") == null)
            {
                using (DbCommand cmd = context.Database.Connection.CreateCommand())
                {
                    cmd.CommandText = "CREATE INDEX [IX_PayerRecordNumber] ON [" + tableName + "] ([PayerRecordNumber])";
                    cmd.ExecuteNonQuery();
                }
            }

            // This step is independent of the index step above, so a table missing only IX_Id gets
            // just that index.
            if (FindIndexSchemaRow(indexesSchema, tableName, "IX_Id") == null)
            {
                using (DbCommand cmd = context.Database.Connection.CreateCommand())
                {
                    cmd.CommandText = "CREATE INDEX [IX_Id] ON [" + tableName + "] ([Id])";
                    cmd.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Ensures the 1098Es table exists with its columns and indexes. It adds only two fields
        /// after the shared 30: a student loan interest amount and a one-character loan origination
        /// flag. A new table also gets a foreign key to Payers. An existing table is checked for
        /// the same four columns as its siblings.
        /// </summary>
        private void ValidateTable1098Es(QuaveNixContext context, DataTable tablesSchema, DataTable columnsSchema, DataTable indexesSchema)
        {
            String tableName;

            tableName = "1098Es";

            if (FindTableSchemaRow(tablesSchema, tableName) == null)
            {
                using (DbCommand cmd = context.Database.Connection.CreateCommand())
                {
                    // The identity is written as identity(1,1) without a space; it still starts at
                    // 1 and steps by 1. StudentLoanInt keeps two decimal places, and LoanOrig
                    // holds one character.
                    cmd.CommandText = "CREATE TABLE [" + tableName + "] (" +
                     "[RecordNumber] int not null identity(1,1), " +
                        "[PayerRecordNumber] int not null, " +
                        "[Id] varchar(40) null, " +
                        "[ParentId] varchar(40) null, " +
                        "[EntryDate] datetime null, " +
                        "[Account] varchar(20) null, " +
                        "[TinType] varchar(1) null, " +
                        "[Tin] varchar(100) null, " +
                        "[TinStatus] varchar(100) null, " +
                        "[Payee] varchar(40) null, " +
                        "[Payee2] varchar(40) null, " +
                        "[Addr] varchar(40) null, " +
                        "[Addr2] varchar(40) null, " +
                        "[City] varchar(30) null, " +
                        "[State] varchar(2) null, " +
                        "[Zip] varchar(10) null, " +
                        "[Email] varchar(255) null, " +
                        "[EmailSent] varchar(1) null, " +
                        "[EmailConfirmed] varchar(1) null, " +
                        "[NameControl] varchar(2) null, " +
                        "[Special] varchar(70) null, " +
                        "[TinNot] varchar(1) null, " +
                        "[Corrected] varchar(1) null, " +
                        "[EfileStatus] varchar(20) null, " +
                        "[EfileDate] datetime null, " +
                        "[InterfaceId] varchar(50) null, " +
                        "[EfileDescription] varchar(255) null, " +
                        "[BatchPrint] varchar(1) null, " +
                        "[Keywords] varchar(40) null," +
                        "[Other] varchar(100) null," +
                        "[StudentLoanInt] decimal(18, 2) null," +
                        "[LoanOrig] varchar(1) null," +
                        "[RowVersion] guid DEFAULT genGUID not null," +
                        "Primary Key (RecordNumber))";
                    // The CREATE has to run before the constraint below.
                    cmd.ExecuteNonQuery();

                    // For tableName 1098Es, the constraint is named
                    // FK_1098Es_Payers_PayerRecordNumber. It ties PayerRecordNumber to
                    // Payers.RecordNumber, so that table must already exist.
                    cmd.CommandText = "ALTER TABLE [" + tableName + "] ADD CONSTRAINT [FK_" + tableName + "_Payers_PayerRecordNumber] FOREIGN KEY ([PayerRecordNumber]) REFERENCES [Payers] ([RecordNumber])";
                    cmd.ExecuteNonQuery();
                }
            }
            else
            {
                // Each check uses the column snapshot from before this call, so each missing
                // column is added once per run.
                if (FindColumnSchemaRow(columnsSchema, tableName, "ParentId") == null)
                {
                    using (DbCommand cmd = context.Database.Connection.CreateCommand())
                    {
                        cmd.CommandText = "ALTER TABLE [" + tableName + "] " +
                            "ADD [ParentId] varchar(40)";
                        cmd.ExecuteNonQuery();
                    }
                }

                // InterfaceId is added nullable, so existing rows get null.
                if (FindColumnSchemaRow(columnsSchema, tableName, "InterfaceId") == null)
                {
                    using (DbCommand cmd = context.Database.Connection.CreateCommand())
                    {
                        cmd.CommandText = "ALTER TABLE [" + tableName + "] " +
                            "ADD [InterfaceId] varchar(50)";
                        cmd.ExecuteNonQuery();
                    }
                }

                // The description column is added as varchar(255).
                if (FindColumnSchemaRow(columnsSchema, tableName, "EFileDescription") == null)
                {
                    using (DbCommand cmd = context.Database.Connection.CreateCommand())
                    {
                        cmd.CommandText = "ALTER TABLE [" + tableName + "] " +
                            "ADD [EFileDescription] varchar(255)";
                        cmd.ExecuteNonQuery();
                    }
                }

                // TinStatus is added as varchar(100).
                if (FindColumnSchemaRow(columnsSchema, tableName, "TinStatus") == null)
                {
                    using (DbCommand cmd = context.Database.Connection.CreateCommand())
                    {
                        cmd.CommandText = "ALTER TABLE [" + tableName + "] " +
                            "ADD [TinStatus] varchar(100)";
                        cmd.ExecuteNonQuery();
                    }
                }
            }

            // The index steps run after both branches, so a new table gets both indexes in the
            // same call.
            if (FindIndexSchemaRow(indexesSchema, tableName, "IX_PayerRecordNumber") == null)
            {
                using (DbCommand cmd = context.Database.Connection.CreateCommand())
                {
                    cmd.CommandText = "CREATE INDEX [IX_PayerRecordNumber] ON [" + tableName + "] ([PayerRecordNumber])";
                    cmd.ExecuteNonQuery();
                }
            }

            // IX_Id covers only the Id column.
            if (FindIndexSchemaRow(indexesSchema, tableName, "IX_Id") == null)
            {
                using (DbCommand cmd = context.Database.Connection.CreateCommand())
                {
                    cmd.CommandText = "CREATE INDEX [IX_Id] ON [" + tableName + "] ([Id])";
                    cmd.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Ensures the 1098Fs table exists with its columns and indexes. It adds required,
        /// violation, restitution and compliance amounts, plus an order date and case details,
        /// after the shared 30 columns. A new table also gets a foreign key to Payers. An existing
        /// table is checked for five columns, starting with ViolationAmt.
        /// </summary>
        private void ValidateTable1098Fs(QuaveNixContext context, DataTable tablesSchema, DataTable columnsSchema, DataTable indexesSchema)
        {
            String tableName;

            tableName = "1098Fs";

            if (FindTableSchemaRow(tablesSchema, tableName) == null)
            {
                using (DbCommand cmd = context.Database.Connection.CreateCommand())
                {
                    // The four amounts are decimal(18, 2), and OrderDate is datetime.
                    // Jurisdiction, CaseNum, MatterDesc and Code are each up to 40 characters.
                    cmd.CommandText = "CREATE TABLE [" + tableName + "] (" +
                        "[RecordNumber] int not null identity(1,1), " +
                        "[PayerRecordNumber] int not null, " +
                        "[Id] varchar(40) null, " +
                        "[ParentId] varchar(40) null, " +
                        "[EntryDate] datetime null, " +
                        "[Account] varchar(20) null, " +
                        "[TinType] varchar(1) null, " +
                        "[Tin] varchar(100) null, " +
                        "[TinStatus] varchar(100) null, " +
                        "[Payee] varchar(40) null, " +
                        "[Payee2] varchar(40) null, " +
                        "[Addr] varchar(40) null, " +
                        "[Addr2] varchar(40) null, " +
                        "[City] varchar(30) null, " +
                        "[State] varchar(2) null, " +
                        "[Zip] varchar(10) null, " +
                        "[Email] varchar(255) null, " +
                        "[EmailSent] varchar(1) null, " +
                        "[EmailConfirmed] varchar(1) null, " +
                        "[NameControl] varchar(2) null, " +
                        "[Special] varchar(70) null, " +
                        "[TinNot] varchar(1) null, " +
                        "[Corrected] varchar(1) null, " +
                        "[EfileStatus] varchar(20) null, " +
                        "[EfileDate] datetime null, " +
                        "[InterfaceId] varchar(50) null, " +
                        "[EfileDescription] varchar(255) null, " +
                        "[BatchPrint] varchar(1) null, " +
                        "[Keywords] varchar(40) null," +
                        "[Other] varchar(100) null," +
                        "[RequiredAmt] decimal(18, 2) null," +
                        "[ViolationAmt] decimal(18, 2) null," +
                        "[RestitutionAmt] decimal(18, 2) null," +
                        "[ComplianceAmt] decimal(18, 2) null," +
                        "[OrderDate] datetime null," +
                        "[Jurisdiction] varchar(40) null," +
                        "[CaseNum] varchar(40) null," +
                        "[MatterDesc] varchar(40) null," +
                        "[Code] varchar(40) null," +
                        "[RowVersion] guid DEFAULT genGUID not null," +
                        "Primary Key (RecordNumber))";
                    cmd.ExecuteNonQuery();

                    // For tableName 1098Fs, the constraint is named
                    // FK_1098Fs_Payers_PayerRecordNumber. The Payers table must already exist with
                    // RecordNumber.
                    cmd.CommandText = "ALTER TABLE [" + tableName + "] ADD CONSTRAINT [FK_" + tableName + "_Payers_PayerRecordNumber] FOREIGN KEY ([PayerRecordNumber]) REFERENCES [Payers] ([RecordNumber])";
                    cmd.ExecuteNonQuery();
                }
            }
            else
            {
                // ViolationAmt is checked first on an existing table. It is added with the same
                // decimal(18, 2) null definition as in the CREATE.
                if (FindColumnSchemaRow(columnsSchema, tableName, "ViolationAmt") == null)
                {
                    using (DbCommand cmd = context.Database.Connection.CreateCommand())
                    {
                        cmd.CommandText = "ALTER TABLE [" + tableName + "] " +
                            "ADD COLUMN [ViolationAmt] decimal(18, 2) null";
                        cmd.ExecuteNonQuery();
                    }
                }

                // ParentId is added as nullable varchar(40).
                if (FindColumnSchemaRow(columnsSchema, tableName, "ParentId") == null)
                {
                    using (DbCommand cmd = context.Database.Connection.CreateCommand())
                    {
                        cmd.CommandText = "ALTER TABLE [" + tableName + "] " +
                            "ADD [ParentId] varchar(40)";
                        cmd.ExecuteNonQuery();
                    }
                }

                // InterfaceId is added as varchar(50).
                if (FindColumnSchemaRow(columnsSchema, tableName, "InterfaceId") == null)
                {
                    using (DbCommand cmd = context.Database.Connection.CreateCommand())
                    {
                        cmd.CommandText = "ALTER TABLE [" + tableName + "] " +
                            "ADD [InterfaceId] varchar(50)";
                        cmd.ExecuteNonQuery();
                    }
                }

                // The added column is nullable varchar(255).
                if (FindColumnSchemaRow(columnsSchema, tableName, "EFileDescription") == null)
                {
                    using (DbCommand cmd = context.Database.Connection.CreateCommand())
                    {
                        cmd.CommandText = "ALTER TABLE [" + tableName + "] " +
                            "ADD [EFileDescription] varchar(255)";
                        cmd.ExecuteNonQuery();
                    }
                }

                // TinStatus is added as nullable varchar(100).
                if (FindColumnSchemaRow(columnsSchema, tableName, "TinStatus") == null)
                {
                    using (DbCommand cmd = context.Database.Connection.CreateCommand())
                    {
                        cmd.CommandText = "ALTER TABLE [" + tableName + "] " +
                            "ADD [TinStatus] varchar(100)";
                        cmd.ExecuteNonQuery();
                    }
                }
            }

            // This runs for both new and existing tables. The lookup needs the table name because
            // the same index name appears on every table.
            if (FindIndexSchemaRow(indexesSchema, tableName, "IX_PayerRecordNumber") == null)
            {
                using (DbCommand cmd = context.Database.Connection.CreateCommand())
                {
                    cmd.CommandText = "CREATE INDEX [IX_PayerRecordNumber] ON [" + tableName + "] ([PayerRecordNumber])";
                    cmd.ExecuteNonQuery();
                }
            }

            // This is the final index. Once it exists, a later run with a fresh snapshot skips
            // this step.
            if (FindIndexSchemaRow(indexesSchema, tableName, "IX_Id") == null)
            {
                using (DbCommand cmd = context.Database.Connection.CreateCommand())
                {
                    cmd.CommandText = "CREATE INDEX [IX_Id] ON [" + tableName + "] ([Id])";
                    cmd.ExecuteNonQuery();
                }
            }
        }
    }
}
