/*
 * Brings six tables (1098Qs, 1098Ts, 1099As, 1099Bs, 1099Cs and 1099CAPs) up to the shape the
 * entities expect by running raw SQL over the context's own connection. Each helper gets three
 * DataTable snapshots, one each of existing tables, columns and indexes, and asks the shared
 * Find*SchemaRow lookups whether a table, column or index is there. It issues CREATE or ALTER only
 * for what the snapshot lacks, so nothing runs when every checked object is present. A missing
 * table is built whole with its foreign key to Payers. An existing table only gets a fixed set of
 * columns added, and the index checks run in both cases.
 */
using System.ComponentModel.DataAnnotations.Schema;
using System.Data;
using System.Data.Entity;
using System.Data.Entity.Infrastructure;
using System.Data.Entity.ModelConfiguration;

namespace QuaveNix.Data
{
    public partial class QuaveNixDBInitializer : IDatabaseInitializer<QuaveNixContext>
    {
        #region Helpers
        /// <summary>
        /// Builds 1098Qs in full when the tables snapshot has no row for it, including twelve
        /// monthly amount/day pairs. Otherwise it adds whichever of four columns the columns
        /// snapshot lacks, and then adds either index the indexes snapshot lacks. The method only
        /// reads the three snapshots and never updates them, so a change made here is not visible
        /// to later lookups in the same call.
        /// </summary>
        void ValidateTable1098Qs(
            QuaveNixContext context,
            DataTable tablesSchema,
            DataTable columnsSchema,
            DataTable indexesSchema)
        {
            // The name begins with a digit, so every statement below wraps it in square brackets;
            // an undelimited SQL identifier cannot start with a digit.
            string tableName = "1098Qs";

            // Create or modify database schema to match entities.

            if (FindTableSchemaRow(tablesSchema, tableName) == null)
            {
                // One command object runs both the CREATE TABLE and the foreign-key ALTER, with
                // CommandText replaced between them. The using block disposes it even if either
                // statement throws. ExecuteNonQuery needs the context's connection to be open
                // already, because CreateCommand does not open it.
                using (var command = context.Database.Connection.CreateCommand())
                {
                    // The columns up to Other are identical in all six tables in this file, and
                    // the Amt/Day pairs after them belong to this table only. RecordNumber is the
                    // identity primary key, starting at 1 and stepping by 1, so inserts must not
                    // supply it. Amounts are decimal(18, 2): 18 digits in all with 2 after the
                    // point, so the largest value is 9999999999999999.99. RowVersion may not be
                    // null and takes its value from the genGUID default on insert.
                    command.CommandText = "CREATE TABLE [" + tableName + "] ([RecordNumber] int not null identity(1,1), [PayerRecordNumber] int not null, [ParentId] varchar(40) null, [Id] varchar(40) null, [EntryDate] datetime null, [Account] varchar(20) null, [TinType] varchar(1) null, [Tin] varchar(100) null, [TinStatus] varchar(100) null, [Payee] varchar(40) null, [Payee2] varchar(40) null, [Addr] varchar(40) null, [Addr2] varchar(40) null, [City] varchar(30) null, [State] varchar(2) null, [Zip] varchar(10) null, [Email] varchar(255) null, [EmailSent] varchar(1) null, [EmailConfirmed] varchar(1) null, [NameControl] varchar(2) null, [Special] varchar(70) null, [TinNot] varchar(1) null, [Corrected] varchar(1) null, [EfileStatus] varchar(20) null, [EfileDate] datetime null, [InterfaceId] varchar(50) null, [EfileDescription] varchar(255) null, [BatchPrint] varchar(1) null, [Keywords] varchar(40) null, [Other] varchar(100) null, [AnnuityAmount] decimal(18, 2) null, [AnnuityDate] datetime null, [DateAccelerated] varchar(1) null, [TotalPremium] decimal(18, 2) null, [FMVQLAC] decimal(18, 2) null, [JanAmt] decimal(18, 2) null, [JanDay] varchar(2) null, [FebAmt] decimal(18, 2) null, [FebDay] varchar(2) null, [MarAmt] decimal(18, 2) null, [MarDay] varchar(2) null, [AprAmt] decimal(18, 2) null, [AprDay] varchar(2) null, [MayAmt] decimal(18, 2) null, [MayDay] varchar(2) null, [JunAmt] decimal(18, 2) null, [JunDay] varchar(2) null, [JulAmt] decimal(18, 2) null, [JulDay] varchar(2) null, [AugAmt] decimal(18, 2) null, [AugDay] varchar(2) null, [SepAmt] decimal(18, 2) null, [SepDay] varchar(2) null, [OctAmt] decimal(18, 2) null, [OctDay] varchar(2) null, [NovAmt] decimal(18, 2) null, [NovDay] varchar(2) null, [DecAmt] decimal(18, 2) null, [DecDay] varchar(2) null, [PlanNo] varchar(40) null, [PlanName] varchar(40) null, [SponsorEIN] varchar(12) null, [RowVersion] guid DEFAULT genGUID not null, Primary Key (RecordNumber))";
                    command.ExecuteNonQuery();

                    // Add FK constraints

                    command.CommandText = "ALTER TABLE [" + tableName + "] ADD CONSTRAINT [FK_" + tableName + "_Payers_PayerRecordNumber] FOREIGN KEY ([PayerRecordNumber]) REFERENCES [Payers] ([RecordNumber])";
                    // The constraint is a separate statement that needs the table created just
                    // above and references Payers.RecordNumber. The Payers table must therefore
                    // already exist with that column, or this statement throws after the CREATE
                    // has run. The constraint is attempted only in the pass that creates the
                    // table; the branch for an existing table never adds it.
                    command.ExecuteNonQuery();
                }
            }
            else
            {
                // Create or modify table columns to match entities.

                if (FindColumnSchemaRow(columnsSchema, tableName, "ParentId") == null)
                {
                    // Each missing column gets its own command and its own ExecuteNonQuery. If one
                    // ALTER throws, those before it stay applied, and a later run whose snapshot
                    // includes them will skip them.
                    using (var command = context.Database.Connection.CreateCommand())
                    {
                        // Columns added here carry no NOT NULL, so the ALTER works on a table that
                        // already holds rows. Type and length match the CREATE statement, so a
                        // created table and an upgraded one end up with the same definition.
                        command.CommandText = "ALTER TABLE [" + tableName + "] ADD [ParentId] varchar(40)";
                        command.ExecuteNonQuery();
                    }
                }
                // InterfaceId is also in the CREATE statement, so this check only matters for a
                // table that exists but lacks the column.
                if (FindColumnSchemaRow(columnsSchema, tableName, "InterfaceId") == null)
                {
                    using (var command = context.Database.Connection.CreateCommand())
                    {
                        command.CommandText = "ALTER TABLE [" + tableName + "] ADD [InterfaceId] varchar(50)";
                        command.ExecuteNonQuery();
                    }
                }
                // The four checks do not depend on one another, so one call can add any subset of
                // the columns. Their order only decides where each added column lands, at the end
                // of the table.
                if (FindColumnSchemaRow(columnsSchema, tableName, "EFileDescription") == null)
                {
                    using (var command = context.Database.Connection.CreateCommand())
                    {
                        command.CommandText = "ALTER TABLE [" + tableName + "] ADD [EFileDescription] varchar(255)";
                        command.ExecuteNonQuery();
                    }
                }
                // TinStatus is varchar(100), the same size as Tin in the CREATE statement.
                if (FindColumnSchemaRow(columnsSchema, tableName, "TinStatus") == null)
                {
                    using (var command = context.Database.Connection.CreateCommand())
                    {
                        command.CommandText = "ALTER TABLE [" + tableName + "] ADD [TinStatus] varchar(100)";
                        command.ExecuteNonQuery();
                    }
                }
            }
            // The index checks sit outside the if/else, so they run both for a table just created
            // and for one that already existed. The CREATE TABLE above builds only the primary
            // key, not these indexes. If the indexes snapshot was read before the table was
            // created, it holds no rows for it, both lookups return null, and both indexes are
            // built.
            if (FindIndexSchemaRow(indexesSchema, tableName, "IX_PayerRecordNumber") == null)
            {
                using (var command = context.Database.Connection.CreateCommand())
                {
                    // Every table in this file uses the same index names, so the lookup is given
                    // tableName as well as the index name.
                    command.CommandText = "CREATE INDEX [IX_PayerRecordNumber] ON [" + tableName + "] ([PayerRecordNumber])";
                    command.ExecuteNonQuery();
                }
            }
            // IX_Id is a plain, non-unique index on the nullable Id column, so duplicate and null
            // Ids are still accepted.
            if (FindIndexSchemaRow(indexesSchema, tableName, "IX_Id") == null)
            {
                using (var command = context.Database.Connection.CreateCommand())
                {
                    command.CommandText = "CREATE INDEX [IX_Id] ON [" + tableName + "] ([Id])";
                    command.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Follows the same three steps as the 1098Qs helper: create the table or patch four
        /// columns, then check both indexes. This table's own columns run from TinCertification
        /// through Graduate.
        /// </summary>
        void ValidateTable1098Ts(
            QuaveNixContext context,
            DataTable tablesSchema,
            DataTable columnsSchema,
            DataTable indexesSchema)
        {
            string tableName = "1098Ts";

            // Create or modify database schema to match entities.

            if (FindTableSchemaRow(tablesSchema, tableName) == null)
            {
                using (var command = context.Database.Connection.CreateCommand())
                {
                    // Here Id comes before ParentId, the reverse of 1098Qs. Column order in the
                    // CREATE only sets physical position and does not affect the name-based
                    // lookups used in this file. JanMarch, HalfTime, Graduate and TinCertification
                    // are varchar(1), so each holds a single character.
                    command.CommandText = "CREATE TABLE [" + tableName + "] ([RecordNumber] int not null identity(1,1), [PayerRecordNumber] int not null, [Id] varchar(40) null, [ParentId] varchar(40) null, [EntryDate] datetime null, [Account] varchar(20) null, [TinType] varchar(1) null, [Tin] varchar(100) null, [TinStatus] varchar(100) null, [Payee] varchar(40) null, [Payee2] varchar(40) null, [Addr] varchar(40) null, [Addr2] varchar(40) null, [City] varchar(30) null, [State] varchar(2) null, [Zip] varchar(10) null, [Email] varchar(255) null, [EmailSent] varchar(1) null, [EmailConfirmed] varchar(1) null, [NameControl] varchar(2) null, [Special] varchar(70) null, [TinNot] varchar(1) null, [Corrected] varchar(1) null, [EfileStatus] varchar(20) null, [EfileDate] datetime null, [InterfaceId] varchar(50) null, [EfileDescription] varchar(255) null, [BatchPrint] varchar(1) null, [Keywords] varchar(40) null, [Other] varchar(100) null, [TinCertification] varchar(1) null, [Box1] decimal(18, 2) null, [AdjPriorYear] decimal(18, 2) null, [Scholarships] decimal(18, 2) null, [AdjScholarships] decimal(18, 2) null, [JanMarch] varchar(1) null, [InsContract] decimal(18, 2) null, [HalfTime] varchar(1) null, [Graduate] varchar(1) null, [RowVersion] guid DEFAULT genGUID not null, Primary Key (RecordNumber))";
                    command.ExecuteNonQuery();

                    // Add FK constraints

                    command.CommandText = "ALTER TABLE [" + tableName + "] ADD CONSTRAINT [FK_" + tableName + "_Payers_PayerRecordNumber] FOREIGN KEY ([PayerRecordNumber]) REFERENCES [Payers] ([RecordNumber])";
                    // As in every helper here, this ALTER needs the Payers table and its
                    // RecordNumber column to exist first.
                    command.ExecuteNonQuery();
                }
            }
            else
            {
                // Create or modify table columns to match entities.

                if (FindColumnSchemaRow(columnsSchema, tableName, "ParentId") == null)
                {
                    using (var command = context.Database.Connection.CreateCommand())
                    {
                        command.CommandText = "ALTER TABLE [" + tableName + "] ADD [ParentId] varchar(40)";
                        command.ExecuteNonQuery();
                    }
                }
                // If the snapshot lists the column, no statement is sent; a table built by the
                // CREATE above already has all four of these columns.
                if (FindColumnSchemaRow(columnsSchema, tableName, "InterfaceId") == null)
                {
                    using (var command = context.Database.Connection.CreateCommand())
                    {
                        command.CommandText = "ALTER TABLE [" + tableName + "] ADD [InterfaceId] varchar(50)";
                        command.ExecuteNonQuery();
                    }
                }
                if (FindColumnSchemaRow(columnsSchema, tableName, "EFileDescription") == null)
                {
                    using (var command = context.Database.Connection.CreateCommand())
                    {
                        command.CommandText = "ALTER TABLE [" + tableName + "] ADD [EFileDescription] varchar(255)";
                        command.ExecuteNonQuery();
                    }
                }
                if (FindColumnSchemaRow(columnsSchema, tableName, "TinStatus") == null)
                {
                    using (var command = context.Database.Connection.CreateCommand())
                    {
                        // This is the last column patch for 1098Ts. Nothing in this branch touches
                        // the foreign key or the table's own columns such as Box1.
                        command.CommandText = "ALTER TABLE [" + tableName + "] ADD [TinStatus] varchar(100)";
                        command.ExecuteNonQuery();
                    }
                }
            }
            // Runs whether or not the table was created above, so an existing 1098Ts table missing
            // either index gets it here.
            if (FindIndexSchemaRow(indexesSchema, tableName, "IX_PayerRecordNumber") == null)
            {
                using (var command = context.Database.Connection.CreateCommand())
                {
                    command.CommandText = "CREATE INDEX [IX_PayerRecordNumber] ON [" + tableName + "] ([PayerRecordNumber])";
                    command.ExecuteNonQuery();
                }
            }
            if (FindIndexSchemaRow(indexesSchema, tableName, "IX_Id") == null)
            {
                using (var command = context.Database.Connection.CreateCommand())
                {
                    command.CommandText = "CREATE INDEX [IX_Id] ON [" + tableName + "] ([Id])";
                    command.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Works the same way for 1099As, whose own columns are ADate, DOut, Fmv, Liab and
        /// Description. An existing table is patched only with the four columns common to every
        /// helper.
        /// </summary>
        void ValidateTable1099As(
            QuaveNixContext context,
            DataTable tablesSchema,
            DataTable columnsSchema,
            DataTable indexesSchema)
        {
            string tableName = "1099As";

            // Create or modify database schema to match entities.

            if (FindTableSchemaRow(tablesSchema, tableName) == null)
            {
                using (var command = context.Database.Connection.CreateCommand())
                {
                    // Description is varchar(100) here, while the same-named column in 1099Bs is
                    // varchar(40). Liab is a single character and ADate is a datetime.
                    command.CommandText = "CREATE TABLE [" + tableName + "] ([RecordNumber] int not null identity(1,1), [PayerRecordNumber] int not null, [Id] varchar(40) null, [ParentId] varchar(40) null, [EntryDate] datetime null, [Account] varchar(20) null, [TinType] varchar(1) null, [Tin] varchar(100) null, [TinStatus] varchar(100) null, [Payee] varchar(40) null, [Payee2] varchar(40) null, [Addr] varchar(40) null, [Addr2] varchar(40) null, [City] varchar(30) null, [State] varchar(2) null, [Zip] varchar(10) null, [Email] varchar(255) null, [EmailSent] varchar(1) null, [EmailConfirmed] varchar(1) null, [NameControl] varchar(2) null, [Special] varchar(70) null, [TinNot] varchar(1) null, [Corrected] varchar(1) null, [EfileStatus] varchar(20) null, [EfileDate] datetime null, [InterfaceId] varchar(50) null, [EfileDescription] varchar(255) null, [BatchPrint] varchar(1) null, [Keywords] varchar(40) null, [Other] varchar(100) null, [ADate] datetime null, [DOut] decimal(18, 2) null, [Fmv] decimal(18, 2) null, [Liab] varchar(1) null, [Description] varchar(100) null, [RowVersion] guid DEFAULT genGUID not null, Primary Key (RecordNumber))";
                    command.ExecuteNonQuery();

                    // Add FK constraints

                    command.CommandText = "ALTER TABLE [" + tableName + "] ADD CONSTRAINT [FK_" + tableName + "_Payers_PayerRecordNumber] FOREIGN KEY ([PayerRecordNumber]) REFERENCES [Payers] ([RecordNumber])";
                    // The constraint name embeds the table name, giving
                    // FK_1099As_Payers_PayerRecordNumber, so each table's constraint name is
                    // distinct.
                    command.ExecuteNonQuery();
                }
            }
            else
            {
                // Create or modify table columns to match entities.

                if (FindColumnSchemaRow(columnsSchema, tableName, "ParentId") == null)
                {
                    using (var command = context.Database.Connection.CreateCommand())
                    {
                        command.CommandText = "ALTER TABLE [" + tableName + "] ADD [ParentId] varchar(40)";
                        command.ExecuteNonQuery();
                    }
                }
                if (FindColumnSchemaRow(columnsSchema, tableName, "InterfaceId") == null)
                {
                    using (var command = context.Database.Connection.CreateCommand())
                    {
                        command.CommandText = "ALTER TABLE [" + tableName + "] ADD [InterfaceId] varchar(50)";
                        command.ExecuteNonQuery();
                    }
                }
                if (FindColumnSchemaRow(columnsSchema, tableName, "EFileDescription") == null)
                {
                    using (var command = context.Database.Connection.CreateCommand())
                    {
                        command.CommandText = "ALTER TABLE [" + tableName + "] ADD [EFileDescription] varchar(255)";
                        command.ExecuteNonQuery();
                    }
                }
                if (FindColumnSchemaRow(columnsSchema, tableName, "TinStatus") == null)
                {
                    using (var command = context.Database.Connection.CreateCommand())
                    {
                        command.CommandText = "ALTER TABLE [" + tableName + "] ADD [TinStatus] varchar(100)";
                        command.ExecuteNonQuery();
                    }
                }
            }
            // Both index checks follow the column branch, so an index is never created on a table
            // the code has not already created or found.
            if (FindIndexSchemaRow(indexesSchema, tableName, "IX_PayerRecordNumber") == null)
            {
                using (var command = context.Database.Connection.CreateCommand())
                {
                    command.CommandText = "CREATE INDEX [IX_PayerRecordNumber] ON [" + tableName + "] ([PayerRecordNumber])";
                    command.ExecuteNonQuery();
                }
            }
            if (FindIndexSchemaRow(indexesSchema, tableName, "IX_Id") == null)
            {
                using (var command = context.Database.Connection.CreateCommand())
                {
                    command.CommandText = "CREATE INDEX [IX_Id] ON [" + tableName + "] ([Id])";
                    command.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Runs the create-or-patch steps for 1099Bs, which has the longest table-specific column
        /// list in this file. It is the only helper that checks five columns on an existing table:
        /// QOF first, then the four shared by all six helpers.
        /// </summary>
        void ValidateTable1099Bs(
            QuaveNixContext context,
            DataTable tablesSchema,
            DataTable columnsSchema,
            DataTable indexesSchema)
        {
            string tableName = "1099Bs";

            // Create or modify database schema to match entities.

            if (FindTableSchemaRow(tablesSchema, tableName) == null)
            {
                using (var command = context.Database.Connection.CreateCommand())
                {
                    // The table-specific list runs from Cusip to StTax2. St1 and St2 are
                    // two-character columns, each paired with a decimal StTax amount. The
                    // varchar(1) columns such as ShortTerm, LongTerm, NonCovered and QOF hold a
                    // single character each. AcqDate and Sdate are datetime, and Proceeds,
                    // CostBasis and the Prof columns are decimal(18, 2).
                    command.CommandText = "CREATE TABLE [" + tableName + "] ([RecordNumber] int not null identity(1,1), [PayerRecordNumber] int not null, [Id] varchar(40) null, [ParentId] varchar(40) null, [EntryDate] datetime null, [Account] varchar(20) null, [TinType] varchar(1) null, [Tin] varchar(100) null, [TinStatus] varchar(100) null, [Payee] varchar(40) null, [Payee2] varchar(40) null, [Addr] varchar(40) null, [Addr2] varchar(40) null, [City] varchar(30) null, [State] varchar(2) null, [Zip] varchar(10) null, [Email] varchar(255) null, [EmailSent] varchar(1) null, [EmailConfirmed] varchar(1) null, [NameControl] varchar(2) null, [Special] varchar(70) null, [TinNot] varchar(1) null, [Corrected] varchar(1) null, [EfileStatus] varchar(20) null, [EfileDate] datetime null, [InterfaceId] varchar(50) null, [EfileDescription] varchar(255) null, [BatchPrint] varchar(1) null, [Keywords] varchar(40) null, [Other] varchar(100) null, [Cusip] varchar(13) null, [Form8949Code] varchar(20) null, [Description] varchar(40) null, [AcqDate] datetime null, [Sdate] datetime null, [Proceeds] decimal(18, 2) null, [CostBasis] decimal(18, 2) null, [MarketDiscount] decimal(18, 2) null, [LossDisallowed] decimal(18, 2) null, [ShortTerm] varchar(1) null, [LongTerm] varchar(1) null, [Ordinary] varchar(1) null, [BasisToIRS] varchar(1) null, [Fedtax] decimal(18, 2) null, [NonCovered] varchar(1) null, [GpInd] varchar(1) null, [NoLoss] varchar(1) null, [Prof] decimal(18, 2) null, [LastUnProf] decimal(18, 2) null, [ThisUnProf] decimal(18, 2) null, [AggProf] decimal(18, 2) null, [Collectibles] varchar(1) null, [QOF] varchar(1) null, [Barter] decimal(18, 2) null, [St1] varchar(2) null, [StTax1] decimal(18, 2) null, [St2] varchar(2) null, [StTax2] decimal(18, 2) null, [RowVersion] guid DEFAULT genGUID not null, Primary Key (RecordNumber))";
                    command.ExecuteNonQuery();

                    // Add FK constraints

                    command.CommandText = "ALTER TABLE [" + tableName + "] ADD CONSTRAINT [FK_" + tableName + "_Payers_PayerRecordNumber] FOREIGN KEY ([PayerRecordNumber]) REFERENCES [Payers] ([RecordNumber])";
                    command.ExecuteNonQuery();
                }
            }
            else
            {
                // Create or modify table columns to match entities.
                if (FindColumnSchemaRow(columnsSchema, tableName, "QOF") == null)
                {
                    using (var command = context.Database.Connection.CreateCommand())
                    {
                        // QOF is the one table-specific column this file adds to an existing
                        // table. It is checked before the shared columns, and each check is
                        // independent.
                        command.CommandText = "ALTER TABLE [" + tableName + "] ADD COLUMN [QOF] varchar(1) null";
                        command.ExecuteNonQuery();
                    }
                }

                if (FindColumnSchemaRow(columnsSchema, tableName, "ParentId") == null)
                {
                    using (var command = context.Database.Connection.CreateCommand())
                    {
                        // From here on, the column patches are the same four that every helper in
                        // this file applies.
                        command.CommandText = "ALTER TABLE [" + tableName + "] ADD [ParentId] varchar(40)";
                        command.ExecuteNonQuery();
                    }
                }
                if (FindColumnSchemaRow(columnsSchema, tableName, "InterfaceId") == null)
                {
                    using (var command = context.Database.Connection.CreateCommand())
                    {
                        command.CommandText = "ALTER TABLE [" + tableName + "] ADD [InterfaceId] varchar(50)";
                        command.ExecuteNonQuery();
                    }
                }
                if (FindColumnSchemaRow(columnsSchema, tableName, "EFileDescription") == null)
                {
                    using (var command = context.Database.Connection.CreateCommand())
                    {
                        command.CommandText = "ALTER TABLE [" + tableName + "] ADD [EFileDescription] varchar(255)";
                        command.ExecuteNonQuery();
                    }
                }
                if (FindColumnSchemaRow(columnsSchema, tableName, "TinStatus") == null)
                {
                    using (var command = context.Database.Connection.CreateCommand())
                    {
                        command.CommandText = "ALTER TABLE [" + tableName + "] ADD [TinStatus] varchar(100)";
                        command.ExecuteNonQuery();
                    }
                }
            }
            if (FindIndexSchemaRow(indexesSchema, tableName, "IX_PayerRecordNumber") == null)
            {
                using (var command = context.Database.Connection.CreateCommand())
                {
                    // Uses the same index name as the other tables; the lookup above is told which
                    // table to look in.
                    command.CommandText = "CREATE INDEX [IX_PayerRecordNumber] ON [" + tableName + "] ([PayerRecordNumber])";
                    command.ExecuteNonQuery();
                }
            }
            if (FindIndexSchemaRow(indexesSchema, tableName, "IX_Id") == null)
            {
                using (var command = context.Database.Connection.CreateCommand())
                {
                    command.CommandText = "CREATE INDEX [IX_Id] ON [" + tableName + "] ([Id])";
                    command.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Runs the create-or-patch steps for 1099Cs, whose own columns run from DateIdEvent
        /// through Description. An existing table gets only the four shared columns.
        /// </summary>
        void ValidateTable1099Cs(
            QuaveNixContext context,
            DataTable tablesSchema,
            DataTable columnsSchema,
            DataTable indexesSchema)
        {
            string tableName = "1099Cs";

            // Create or modify database schema to match entities.

            if (FindTableSchemaRow(tablesSchema, tableName) == null)
            {
                using (var command = context.Database.Connection.CreateCommand())
                {
                    // FMV is written in capitals here and as Fmv in 1099As. Each table keeps its
                    // own spelling, and any code that looks the column up by name must use the
                    // spelling for that table. AmtDebt, Interest and Penalty are decimal(18, 2),
                    // and IdEventCode is varchar(40).
                    command.CommandText = "CREATE TABLE [" + tableName + "] ([RecordNumber] int not null identity(1,1), [PayerRecordNumber] int not null, [Id] varchar(40) null, [ParentId] varchar(40) null, [EntryDate] datetime null, [Account] varchar(20) null, [TinType] varchar(1) null, [Tin] varchar(100) null, [TinStatus] varchar(100) null, [Payee] varchar(40) null, [Payee2] varchar(40) null, [Addr] varchar(40) null, [Addr2] varchar(40) null, [City] varchar(30) null, [State] varchar(2) null, [Zip] varchar(10) null, [Email] varchar(255) null, [EmailSent] varchar(1) null, [EmailConfirmed] varchar(1) null, [NameControl] varchar(2) null, [Special] varchar(70) null, [TinNot] varchar(1) null, [Corrected] varchar(1) null, [EfileStatus] varchar(20) null, [EfileDate] datetime null, [InterfaceId] varchar(50) null, [EfileDescription] varchar(255) null, [BatchPrint] varchar(1) null, [Keywords] varchar(40) null, [Other] varchar(100) null, [DateIdEvent] datetime null, [AmtDebt] decimal(18, 2) null, [Interest] decimal(18, 2) null, [Penalty] decimal(18, 2) null, [Liab] varchar(1) null, [IdEventCode] varchar(40) null, [FMV] decimal(18, 2) null, [Description] varchar(100) null, [RowVersion] guid DEFAULT genGUID not null, Primary Key (RecordNumber))";
                    command.ExecuteNonQuery();

                    // Add FK constraints

                    command.CommandText = "ALTER TABLE [" + tableName + "] ADD CONSTRAINT [FK_" + tableName + "_Payers_PayerRecordNumber] FOREIGN KEY ([PayerRecordNumber]) REFERENCES [Payers] ([RecordNumber])";
                    // If Payers is missing, this throws after the 1099Cs table has already been
                    // created, and no later step of this method runs.
                    command.ExecuteNonQuery();
                }
            }
            else
            {
                // Create or modify table columns to match entities.

                if (FindColumnSchemaRow(columnsSchema, tableName, "ParentId") == null)
                {
                    using (var command = context.Database.Connection.CreateCommand())
                    {
                        command.CommandText = "ALTER TABLE [" + tableName + "] ADD [ParentId] varchar(40)";
                        command.ExecuteNonQuery();
                    }
                }
                if (FindColumnSchemaRow(columnsSchema, tableName, "InterfaceId") == null)
                {
                    using (var command = context.Database.Connection.CreateCommand())
                    {
                        command.CommandText = "ALTER TABLE [" + tableName + "] ADD [InterfaceId] varchar(50)";
                        command.ExecuteNonQuery();
                    }
                }
                if (FindColumnSchemaRow(columnsSchema, tableName, "EFileDescription") == null)
                {
                    using (var command = context.Database.Connection.CreateCommand())
                    {
                        command.CommandText = "ALTER TABLE [" + tableName + "] ADD [EFileDescription] varchar(255)";
                        command.ExecuteNonQuery();
                    }
                }
                if (FindColumnSchemaRow(columnsSchema, tableName, "TinStatus") == null)
                {
                    using (var command = context.Database.Connection.CreateCommand())
                    {
                        command.CommandText = "ALTER TABLE [" + tableName + "] ADD [TinStatus] varchar(100)";
                        command.ExecuteNonQuery();
                    }
                }
            }
            // Checked after the column branch so both a new and an existing 1099Cs table end up
            // with this index.
            if (FindIndexSchemaRow(indexesSchema, tableName, "IX_PayerRecordNumber") == null)
            {
                using (var command = context.Database.Connection.CreateCommand())
                {
                    command.CommandText = "CREATE INDEX [IX_PayerRecordNumber] ON [" + tableName + "] ([PayerRecordNumber])";
                    command.ExecuteNonQuery();
                }
            }
            if (FindIndexSchemaRow(indexesSchema, tableName, "IX_Id") == null)
            {
                using (var command = context.Database.Connection.CreateCommand())
                {
                    command.CommandText = "CREATE INDEX [IX_Id] ON [" + tableName + "] ([Id])";
                    command.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Runs the create-or-patch steps for 1099CAPs, the last helper in the region. Its own
        /// columns are Sdate, AggRecd, Shares, ClassesStock and Description. The column patches and
        /// index checks are the same as in the other helpers.
        /// </summary>
        void ValidateTable1099CAPs(
            QuaveNixContext context,
            DataTable tablesSchema,
            DataTable columnsSchema,
            DataTable indexesSchema)
        {
            string tableName = "1099CAPs";

            // Create or modify database schema to match entities.

            if (FindTableSchemaRow(tablesSchema, tableName) == null)
            {
                using (var command = context.Database.Connection.CreateCommand())
                {
                    // Shares is decimal(18, 2), so a share count keeps at most two decimal places;
                    // 10.125 cannot be stored exactly. ClassesStock is varchar(12) and AggRecd is
                    // an amount like the others.
                    command.CommandText = "CREATE TABLE [" + tableName + "] ([RecordNumber] int not null identity(1,1), [PayerRecordNumber] int not null, [Id] varchar(40) null, [ParentId] varchar(40) null, [EntryDate] datetime null, [Account] varchar(20) null, [TinType] varchar(1) null, [Tin] varchar(100) null, [TinStatus] varchar(100) null, [Payee] varchar(40) null, [Payee2] varchar(40) null, [Addr] varchar(40) null, [Addr2] varchar(40) null, [City] varchar(30) null, [State] varchar(2) null, [Zip] varchar(10) null, [Email] varchar(255) null, [EmailSent] varchar(1) null, [EmailConfirmed] varchar(1) null, [NameControl] varchar(2) null, [Special] varchar(70) null, [TinNot] varchar(1) null, [Corrected] varchar(1) null, [EfileStatus] varchar(20) null, [EfileDate] datetime null, [InterfaceId] varchar(50) null, [EfileDescription] varchar(255) null, [BatchPrint] varchar(1) null, [Keywords] varchar(40) null, [Other] varchar(100) null, [Sdate] datetime null, [AggRecd] decimal(18, 2) null, [Shares] decimal(18, 2) null, [ClassesStock] varchar(12) null, [Description] varchar(100) null, [RowVersion] guid DEFAULT genGUID not null, Primary Key (RecordNumber))";
                    command.ExecuteNonQuery();

                    // Add FK constraints

                    command.CommandText = "ALTER TABLE [" + tableName + "] ADD CONSTRAINT [FK_" + tableName + "_Payers_PayerRecordNumber] FOREIGN KEY ([PayerRecordNumber]) REFERENCES [Payers] ([RecordNumber])";
                    // Once this succeeds, the index checks after the if/else finish the new table.
                    command.ExecuteNonQuery();
                }
            }
            else
            {
                // Create or modify table columns to match entities.

                if (FindColumnSchemaRow(columnsSchema, tableName, "ParentId") == null)
                {
                    using (var command = context.Database.Connection.CreateCommand())
                    {
                        command.CommandText = "ALTER TABLE [" + tableName + "] ADD [ParentId] varchar(40)";
                        command.ExecuteNonQuery();
                    }
                }
                if (FindColumnSchemaRow(columnsSchema, tableName, "InterfaceId") == null)
                {
                    using (var command = context.Database.Connection.CreateCommand())
                    {
                        command.CommandText = "ALTER TABLE [" + tableName + "] ADD [InterfaceId] varchar(50)";
                        command.ExecuteNonQuery();
                    }
                }
                if (FindColumnSchemaRow(columnsSchema, tableName, "EFileDescription") == null)
                {
                    using (var command = context.Database.Connection.CreateCommand())
                    {
                        command.CommandText = "ALTER TABLE [" + tableName + "] ADD [EFileDescription] varchar(255)";
                        command.ExecuteNonQuery();
                    }
                }
                if (FindColumnSchemaRow(columnsSchema, tableName, "TinStatus") == null)
                {
                    using (var command = context.Database.Connection.CreateCommand())
                    {
                        // This is the last column patch in the file. Like the others, it adds the
                        // column as nullable with the same size as the CREATE statement.
                        command.CommandText = "ALTER TABLE [" + tableName + "] ADD [TinStatus] varchar(100)";
                        command.ExecuteNonQuery();
                    }
                }
            }
            if (FindIndexSchemaRow(indexesSchema, tableName, "IX_PayerRecordNumber") == null)
            {
                using (var command = context.Database.Connection.CreateCommand())
                {
                    command.CommandText = "CREATE INDEX [IX_PayerRecordNumber] ON [" + tableName + "] ([PayerRecordNumber])";
                    command.ExecuteNonQuery();
                }
            }
            // This is the last index check in the file. Neither index is unique, so existing
            // duplicate Ids do not stop it from being built.
            if (FindIndexSchemaRow(indexesSchema, tableName, "IX_Id") == null)
            {
                using (var command = context.Database.Connection.CreateCommand())
                {
                    command.CommandText = "CREATE INDEX [IX_Id] ON [" + tableName + "] ([Id])";
                    command.ExecuteNonQuery();
                }
            }
        }
        #endregion
    }
}
