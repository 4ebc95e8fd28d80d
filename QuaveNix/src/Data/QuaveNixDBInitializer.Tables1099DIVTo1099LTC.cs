/*
 * Creates or upgrades the tables for six 1099 forms, 1099DIVs through 1099LTCs, with one private
 * method per table that each follow the same three steps. Each method looks its table up in the
 * tablesSchema snapshot. If no row comes back, it runs a full CREATE TABLE and then adds a foreign
 * key from PayerRecordNumber to Payers.RecordNumber. Otherwise it adds any of a few later columns
 * that columnsSchema shows as missing. In both cases it then creates the IX_PayerRecordNumber and
 * IX_Id indexes when indexesSchema has no row for them. This code never reloads the three schema
 * DataTables, so every lookup sees the database as it was when they were filled, and the context's
 * connection must already be open because nothing here opens it.
 */
using System.Data;
using System.Data.Common;
using System.Data.Entity;
using System.Runtime.CompilerServices;

namespace QuaveNix.Data
{
    public partial class QuaveNixDBInitializer : IDatabaseInitializer<QuaveNixContext>
    {
        /// <summary>
        /// Validates, and updates, the structure of the 1099DIV table/collection. If the table schema was previously non-existent it will creat it. If a
        /// pre-existing schema is found it will add any missing columns. This will migrate any previous 1099DIV schema to the current version.
        /// </summary>
        /// <param name="context">The database context.</param>
        /// <param name="tablesSchema">The collection of schema table rows.</param>
        /// <param name="columnsSchema">The collection of schema column rows.</param>
        /// <param name="indexesSchema">The collection of schema index rows.</param>
        /// <remarks>At this time this implementation does not support updates to existing columns, only additions.</remarks>
        private void ValidateTable1099DIVs(QuaveNixContext context, DataTable tablesSchema, DataTable columnsSchema, DataTable indexesSchema)
        {
            // This one value is spliced into every statement below and passed to each schema
            // lookup, so the table, its constraint name and its index checks all follow it.
            string tableName = "1099DIVs";

            // A null row means the table is absent and is built from scratch. Any other result
            // sends control to the else block, which only adds columns. The else pairs with this
            // if because the using block is the whole then-branch.
            if (FindTableSchemaRow(tablesSchema, tableName) is null)
                using (DbCommand command = context.Database.Connection.CreateCommand())
                {
                    // The brackets quote the identifier, which starts with a digit. RecordNumber
                    // is an identity that starts at 1, steps by 1 and serves as the primary key.
                    // Each decimal(18, 2) holds 18 digits with 2 after the point, so the largest
                    // amount is 9999999999999999.99. Only RecordNumber, PayerRecordNumber and
                    // RowVersion are not null, and RowVersion takes its column default when an
                    // insert leaves it out.
                    command.CommandText = "CREATE TABLE [" + tableName + "] ([RecordNumber] int not null identity(1, 1), " +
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
                        "[Keywords] varchar(40) null, " +
                        "[Other] varchar(100) null, " +
                        "[ODiv] decimal(18, 2) null, " +
                        "[QualDiv] decimal(18, 2) null, " +
                        "[TotalCapGain] decimal(18, 2) null, " +
                        "[RateGain] decimal(18, 2) null, " +
                        "[UnRecap] decimal(18, 2) null, " +
                        "[Sect1202] decimal(18, 2) null, " +
                        "[Sect897Div] decimal(18, 2) null, " +
                        "[Sect897CapGain] decimal(18, 2) null, " +
                        "[NonTaxDist] decimal(18, 2) null, " +
                        "[FedTax] decimal(18, 2) null, " +
                        "[REITDiv] decimal(18, 2) null, " +
                        "[InvExp] decimal(18, 2) null, " +
                        "[ForeignTax] decimal(18, 2) null, " +
                        "[ForeignCountry] varchar(12) null, " +
                        "[CashLiq] decimal(18, 2) null, " +
                        "[NonCashLiq] decimal(18, 2) null, " +
                        "[ExamptInt] decimal(18, 2) null, " +
                        "[BondInt] decimal(18, 2) null, " +
                        "[St1] varchar(2) null, " +
                        "[StTax1] decimal(18, 2) null, " +
                        "[St2] varchar(2) null, " +
                        "[StTax2] decimal(18, 2) null, " +
                        "[RowVersion] guid DEFAULT genGUID not null, " +
                        "Primary Key (RecordNumber))";
                    // The table has to exist before the constraint below can name it, so this runs
                    // first. The same command object is then reused by assigning a new
                    // CommandText.
                    command.ExecuteNonQuery();
                    // With tableName 1099DIVs, the constraint is named
                    // FK_1099DIVs_Payers_PayerRecordNumber. It references Payers, so that table
                    // must already exist with a RecordNumber column or this statement throws. The
                    // constraint is added only on this creation path; the else branch never checks
                    // for it.
                    command.CommandText = "ALTER TABLE [" + tableName + "] ADD CONSTRAINT [FK_" + tableName +
                        "_Payers_PayerRecordNumber] FOREIGN KEY ([PayerRecordNumber]) REFERENCES [Payers] ([RecordNumber])";
                    // If this statement throws, nothing in this method rolls back the CREATE
                    // above, and the exception leaves the method before either index step runs.
                    command.ExecuteNonQuery();
                }
            else
            {
                // Each check in this branch stands alone, so an old table missing several columns
                // gets one ALTER per missing column, and a table that is already current runs no
                // statement here. REITDiv is checked only for this table.
                if (FindColumnSchemaRow(columnsSchema, tableName, "REITDiv") is null)
                    using (DbCommand command = context.Database.Connection.CreateCommand())
                    {
                        // The column is added as nullable, so rows already in the table get a null
                        // amount instead of needing a value.
                        command.CommandText = "ALTER TABLE [" + tableName + "] ADD COLUMN [REITDiv] decimal(18, 2) null";
                        command.ExecuteNonQuery();
                    }

                // Any CREATE-list column not checked in this branch is expected to exist in an
                // older table already. Only ParentId, InterfaceId, EFileDescription, TinStatus
                // and, for this table, REITDiv are added when absent.
                if (FindColumnSchemaRow(columnsSchema, tableName, "ParentId") is null)
                    using (DbCommand command = context.Database.Connection.CreateCommand())
                    {
                        // With no NOT NULL clause, existing rows can take the new column without a
                        // value. The width of 40 matches ParentId in the CREATE list.
                        command.CommandText = "ALTER TABLE [" + tableName + "] ADD [ParentId] varchar(40)";
                        command.ExecuteNonQuery();
                    }
                // The width of 50 matches InterfaceId in the CREATE list, so a freshly built table
                // and an upgraded one end up with the same size.
                if (FindColumnSchemaRow(columnsSchema, tableName, "InterfaceId") is null)
                    using (DbCommand command = context.Database.Connection.CreateCommand())
                    {
                        command.CommandText = "ALTER TABLE [" + tableName + "] ADD [InterfaceId] varchar(50)";
                        command.ExecuteNonQuery();
                    }
                // varchar(255) matches the CREATE definition, the same width given to Email.
                if (FindColumnSchemaRow(columnsSchema, tableName, "EFileDescription") is null)
                    using (DbCommand command = context.Database.Connection.CreateCommand())
                    {
                        command.CommandText = "ALTER TABLE [" + tableName + "] ADD [EFileDescription] varchar(255)";
                        command.ExecuteNonQuery();
                    }
                // TinStatus gets 100 characters, the same width as Tin in the CREATE list.
                if (FindColumnSchemaRow(columnsSchema, tableName, "TinStatus") is null)
                    using (DbCommand command = context.Database.Connection.CreateCommand())
                    {
                        command.CommandText = "ALTER TABLE [" + tableName + "] ADD [TinStatus] varchar(100)";
                        command.ExecuteNonQuery();
                    }
            }

            // The index steps run after both branches, so new and upgraded tables are checked the
            // same way. The snapshot was taken before any CREATE TABLE above, so a just-built
            // table has no index rows in it and gets both indexes.
            if (FindIndexSchemaRow(indexesSchema, tableName, "IX_PayerRecordNumber") is null)
                using (DbCommand command = context.Database.Connection.CreateCommand())
                {
                    // This indexes the foreign key column, so one payer's rows can be found
                    // without scanning the whole table.
                    command.CommandText = "CREATE INDEX [IX_PayerRecordNumber] ON [" + tableName + "] ([PayerRecordNumber])";
                    command.ExecuteNonQuery();
                }
            // IX_Id is created without UNIQUE, so duplicate or null Id values remain allowed.
            if (FindIndexSchemaRow(indexesSchema, tableName, "IX_Id") is null)
                using (DbCommand command = context.Database.Connection.CreateCommand())
                {
                    // Every table in this file uses these same two index names, so the lookup
                    // above is scoped by tableName to tell them apart.
                    command.CommandText = "CREATE INDEX [IX_Id] ON [" + tableName + "] ([Id])";
                    command.ExecuteNonQuery();
                }
        }

        /// <summary>
        /// Validates, and updates, the structure of the 1099Gs table/collection. If the table schema was previously non-existent it will creat it. If a
        /// pre-existing schema is found it will add any missing columns. This will migrate any previous 1099G schema to the current version.
        /// </summary>
        /// <param name="context">The database context.</param>
        /// <param name="tablesSchema">The collection of schema table rows.</param>
        /// <param name="columnsSchema">The collection of schema column rows.</param>
        /// <param name="indexesSchema">The collection of schema index rows.</param>
        /// <remarks>At this time this implementation does not support updates to existing columns, only additions.</remarks>
        private void ValidateTable1099Gs(QuaveNixContext context, DataTable tablesSchema, DataTable columnsSchema, DataTable indexesSchema)
        {
            // The G form follows the DIV steps, but its upgrade branch has no REITDiv check and
            // covers only the four columns shared by the remaining methods.
            string tableName = "1099Gs";

            // When this lookup finds no row, the whole then-branch runs inside one using block and
            // the else below is skipped.
            if (FindTableSchemaRow(tablesSchema, tableName) is null)
                using (DbCommand command = context.Database.Connection.CreateCommand())
                {
                    // YearCode is varchar(4) and Trade holds one character. The columns from
                    // RecordNumber through Other are identical to those in the other five tables.
                    // St1/StTax1 and St2/StTax2 give two code-and-amount pairs, each code limited
                    // to 2 characters.
                    command.CommandText = "CREATE TABLE [" + tableName + "] ([RecordNumber] int not null identity(1, 1), " +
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
                        "[Keywords] varchar(40) null, " +
                        "[Other] varchar(100) null, " +
                        "[UnComp] decimal(18, 2) null, " +
                        "[StRef] decimal(18, 2) null, " +
                        "[YearCode] varchar(4) null, " +
                        "[FedTax] decimal(18, 2) null, " +
                        "[AtaaPmts] decimal(18, 2) null, " +
                        "[Grants] decimal(18, 2) null, " +
                        "[AgPmts] decimal(18, 2) null, " +
                        "[Trade] varchar(1) null, " +
                        "[Gain] decimal(18, 2) null, " +
                        "[St1] varchar(2) null, " +
                        "[StTax1] decimal(18, 2) null, " +
                        "[St2] varchar(2) null, " +
                        "[StTax2] decimal(18, 2) null, " +
                        "[RowVersion] guid DEFAULT genGUID not null, " +
                        "Primary Key (RecordNumber))";
                    // ExecuteNonQuery here needs the context's connection to be open already.
                    command.ExecuteNonQuery();
                    // For 1099Gs, the name built here is FK_1099Gs_Payers_PayerRecordNumber.
                    command.CommandText = "ALTER TABLE [" + tableName + "] ADD CONSTRAINT [FK_" + tableName +
                        "_Payers_PayerRecordNumber] FOREIGN KEY ([PayerRecordNumber]) REFERENCES [Payers] ([RecordNumber])";
                    // The command is disposed when the using block ends; the index steps below
                    // create their own commands.
                    command.ExecuteNonQuery();
                }
            else
            {
                // A statement runs only for a column the snapshot lacks, so with nothing missing
                // this branch issues no SQL.
                if (FindColumnSchemaRow(columnsSchema, tableName, "ParentId") is null)
                    using (DbCommand command = context.Database.Connection.CreateCommand())
                    {
                        // Rows already present get null in ParentId.
                        command.CommandText = "ALTER TABLE [" + tableName + "] ADD [ParentId] varchar(40)";
                        command.ExecuteNonQuery();
                    }
                if (FindColumnSchemaRow(columnsSchema, tableName, "InterfaceId") is null)
                    using (DbCommand command = context.Database.Connection.CreateCommand())
                    {
                        command.CommandText = "ALTER TABLE [" + tableName + "] ADD [InterfaceId] varchar(50)";
                        command.ExecuteNonQuery();
                    }
                if (FindColumnSchemaRow(columnsSchema, tableName, "EFileDescription") is null)
                    using (DbCommand command = context.Database.Connection.CreateCommand())
                    {
                        command.CommandText = "ALTER TABLE [" + tableName + "] ADD [EFileDescription] varchar(255)";
                        command.ExecuteNonQuery();
                    }
                // TinStatus is the last of the four shared upgrade checks, which are ordered the
                // same way in each method after the DIV one.
                if (FindColumnSchemaRow(columnsSchema, tableName, "TinStatus") is null)
                    using (DbCommand command = context.Database.Connection.CreateCommand())
                    {
                        command.CommandText = "ALTER TABLE [" + tableName + "] ADD [TinStatus] varchar(100)";
                        command.ExecuteNonQuery();
                    }
            }

            // IX_PayerRecordNumber and IX_Id are checked separately, so a table that already has
            // one index gets only the other.
            if (FindIndexSchemaRow(indexesSchema, tableName, "IX_PayerRecordNumber") is null)
                using (DbCommand command = context.Database.Connection.CreateCommand())
                {
                    command.CommandText = "CREATE INDEX [IX_PayerRecordNumber] ON [" + tableName + "] ([PayerRecordNumber])";
                    command.ExecuteNonQuery();
                }
            if (FindIndexSchemaRow(indexesSchema, tableName, "IX_Id") is null)
                using (DbCommand command = context.Database.Connection.CreateCommand())
                {
                    command.CommandText = "CREATE INDEX [IX_Id] ON [" + tableName + "] ([Id])";
                    command.ExecuteNonQuery();
                }
        }

        /// <summary>
        /// Validates, and updates, the structure of the 1099INTs table/collection. If the table schema was previously non-existent it will creat it. If a
        /// pre-existing schema is found it will add any missing columns. This will migrate any previous 1099INT schema to the current version.
        /// </summary>
        /// <param name="context">The database context.</param>
        /// <param name="tablesSchema">The collection of schema table rows.</param>
        /// <param name="columnsSchema">The collection of schema column rows.</param>
        /// <param name="indexesSchema">The collection of schema index rows.</param>
        /// <remarks>At this time this implementation does not support updates to existing columns, only additions.</remarks>
        private void ValidateTable1099INTs(QuaveNixContext context, DataTable tablesSchema, DataTable columnsSchema, DataTable indexesSchema)
        {
            // This is the key for the INT form; the constraint name, the index lookups and every
            // statement below are built from it.
            string tableName = "1099INTs";

            // A missing table is created in full with its foreign key; an existing one only has
            // missing columns added, and neither path drops or alters a column.
            if (FindTableSchemaRow(tablesSchema, tableName) is null)
                using (DbCommand command = context.Database.Connection.CreateCommand())
                {
                    // After Other, every added column is a decimal(18, 2) amount except
                    // ForeignCountry, which is varchar(12), Cusip, which is varchar(13), and the
                    // two 2-character state codes St1 and St2.
                    command.CommandText = "CREATE TABLE [" + tableName + "] ([RecordNumber] int not null identity(1, 1), " +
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
                        "[Keywords] varchar(40) null, " +
                        "[Other] varchar(100) null, " +
                        "[SL] decimal(18, 2) null, " +
                        "[Penalty] decimal(18, 2) null, " +
                        "[Bonds] decimal(18, 2) null, " +
                        "[FedTax] decimal(18, 2) null, " +
                        "[InvExp] decimal(18, 2) null, " +
                        "[ForeignTax] decimal(18, 2) null, " +
                        "[ForeignCountry] varchar(12) null, " +
                        "[TaxExemptInt] decimal(18, 2) null, " +
                        "[BondInt] decimal(18, 2) null, " +
                        "[MarketDiscount] decimal(18, 2) null, " +
                        "[BondPremium] decimal(18, 2) null, " +
                        "[BondTreasury] decimal(18, 2) null, " +
                        "[BondTaxExempt] decimal(18, 2) null, " +
                        "[Cusip] varchar(13) null, " +
                        "[St1] varchar(2) null, " +
                        "[StTax1] decimal(18, 2) null, " +
                        "[St2] varchar(2) null, " +
                        "[StTax2] decimal(18, 2) null, " +
                        "[RowVersion] guid DEFAULT genGUID not null, " +
                        "Primary Key (RecordNumber))";
                    // This must finish before the ALTER below, which names this table.
                    command.ExecuteNonQuery();
                    // Because PayerRecordNumber is not null and now references Payers, every row
                    // inserted later must carry the RecordNumber of an existing payer.
                    command.CommandText = "ALTER TABLE [" + tableName + "] ADD CONSTRAINT [FK_" + tableName +
                        "_Payers_PayerRecordNumber] FOREIGN KEY ([PayerRecordNumber]) REFERENCES [Payers] ([RecordNumber])";
                    command.ExecuteNonQuery();
                }
            else
            {
                // The INT upgrade checks the same four columns, in the same order, as the G, K, LS
                // and LTC methods.
                if (FindColumnSchemaRow(columnsSchema, tableName, "ParentId") is null)
                    using (DbCommand command = context.Database.Connection.CreateCommand())
                    {
                        command.CommandText = "ALTER TABLE [" + tableName + "] ADD [ParentId] varchar(40)";
                        command.ExecuteNonQuery();
                    }
                if (FindColumnSchemaRow(columnsSchema, tableName, "InterfaceId") is null)
                    using (DbCommand command = context.Database.Connection.CreateCommand())
                    {
                        command.CommandText = "ALTER TABLE [" + tableName + "] ADD [InterfaceId] varchar(50)";
                        command.ExecuteNonQuery();
                    }
                if (FindColumnSchemaRow(columnsSchema, tableName, "EFileDescription") is null)
                    using (DbCommand command = context.Database.Connection.CreateCommand())
                    {
                        command.CommandText = "ALTER TABLE [" + tableName + "] ADD [EFileDescription] varchar(255)";
                        command.ExecuteNonQuery();
                    }
                if (FindColumnSchemaRow(columnsSchema, tableName, "TinStatus") is null)
                    using (DbCommand command = context.Database.Connection.CreateCommand())
                    {
                        command.CommandText = "ALTER TABLE [" + tableName + "] ADD [TinStatus] varchar(100)";
                        command.ExecuteNonQuery();
                    }
            }

            // This runs whether the table was just created or already existed.
            if (FindIndexSchemaRow(indexesSchema, tableName, "IX_PayerRecordNumber") is null)
                using (DbCommand command = context.Database.Connection.CreateCommand())
                {
                    command.CommandText = "CREATE INDEX [IX_PayerRecordNumber] ON [" + tableName + "] ([PayerRecordNumber])";
                    command.ExecuteNonQuery();
                }
            if (FindIndexSchemaRow(indexesSchema, tableName, "IX_Id") is null)
                using (DbCommand command = context.Database.Connection.CreateCommand())
                {
                    // The Id index is built last, after the foreign key column's index.
                    command.CommandText = "CREATE INDEX [IX_Id] ON [" + tableName + "] ([Id])";
                    command.ExecuteNonQuery();
                }
        }

        /// <summary>
        /// Validates, and updates, the structure of the 1099K table/collection. If the table schema was previously non-existent it will creat it. If a
        /// pre-existing schema is found it will add any missing columns. This will migrate any previous 1099K schema to the current version.
        /// </summary>
        /// <param name="context">The database context.</param>
        /// <param name="tablesSchema">The collection of schema table rows.</param>
        /// <param name="columnsSchema">The collection of schema column rows.</param>
        /// <param name="indexesSchema">The collection of schema index rows.</param>
        /// <remarks>At this time this implementation does not support updates to existing columns, only additions.</remarks>
        private void ValidateTable1099Ks(QuaveNixContext context, DataTable tablesSchema, DataTable columnsSchema, DataTable indexesSchema)
        {
            // This is the key for the K form, used for the CREATE, the constraint, the column
            // checks and the index checks.
            string tableName = "1099Ks";

            // A non-null row sends control to the else block; a null row builds the table along
            // with its constraint.
            if (FindTableSchemaRow(tablesSchema, tableName) is null)
                using (DbCommand command = context.Database.Connection.CreateCommand())
                {
                    // Besides the shared columns, this table holds GrossAmt and twelve month
                    // amounts, JanAmt through DecAmt, each decimal(18, 2). MerchantCode is limited
                    // to 4 characters, PsePhone to 20, and FilerType and PaymentType to one
                    // character each.
                    command.CommandText = "CREATE TABLE [" + tableName + "] ([RecordNumber] int not null identity(1, 1), " +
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
                        "[Keywords] varchar(40) null, " +
                        "[Other] varchar(100) null, " +
                        "[FilerType] varchar(1) null, " +
                        "[PaymentType] varchar(1) null, " +
                        "[PseName] varchar(40) null, " +
                        "[PsePhone] varchar(20) null, " +
                        "[GrossAmt] decimal(18, 2) null, " +
                        "[CardNotPresent] decimal(18, 2) null, " +
                        "[MerchantCode] varchar(4) null, " +
                        "[PurchaseTrans] varchar(20) null, " +
                        "[FedTax] decimal(18, 2) null, " +
                        "[JanAmt] decimal(18, 2) null, " +
                        "[FebAmt] decimal(18, 2) null, " +
                        "[MarAmt] decimal(18, 2) null, " +
                        "[AprAmt] decimal(18, 2) null, " +
                        "[MayAmt] decimal(18, 2) null, " +
                        "[JunAmt] decimal(18, 2) null, " +
                        "[JulAmt] decimal(18, 2) null, " +
                        "[AugAmt] decimal(18, 2) null, " +
                        "[SepAmt] decimal(18, 2) null, " +
                        "[OctAmt] decimal(18, 2) null, " +
                        "[NovAmt] decimal(18, 2) null, " +
                        "[DecAmt] decimal(18, 2) null, " +
                        "[St1] varchar(2) null, " +
                        "[StTax1] decimal(18, 2) null, " +
                        "[St2] varchar(2) null, " +
                        "[StTax2] decimal(18, 2) null, " +
                        "[RowVersion] guid DEFAULT genGUID not null, " +
                        "Primary Key (RecordNumber))";
                    // The CREATE runs first so that the constraint below has a table to attach to.
                    command.ExecuteNonQuery();
                    // For 1099Ks, the name built here is FK_1099Ks_Payers_PayerRecordNumber.
                    command.CommandText = "ALTER TABLE [" + tableName + "] ADD CONSTRAINT [FK_" + tableName +
                        "_Payers_PayerRecordNumber] FOREIGN KEY ([PayerRecordNumber]) REFERENCES [Payers] ([RecordNumber])";
                    command.ExecuteNonQuery();
                }
            else
            {
                // None of the K-specific columns, such as the month amounts, are checked here, so
                // an existing table is expected to already have them.
                if (FindColumnSchemaRow(columnsSchema, tableName, "ParentId") is null)
                    using (DbCommand command = context.Database.Connection.CreateCommand())
                    {
                        command.CommandText = "ALTER TABLE [" + tableName + "] ADD [ParentId] varchar(40)";
                        command.ExecuteNonQuery();
                    }
                if (FindColumnSchemaRow(columnsSchema, tableName, "InterfaceId") is null)
                    using (DbCommand command = context.Database.Connection.CreateCommand())
                    {
                        command.CommandText = "ALTER TABLE [" + tableName + "] ADD [InterfaceId] varchar(50)";
                        command.ExecuteNonQuery();
                    }
                if (FindColumnSchemaRow(columnsSchema, tableName, "EFileDescription") is null)
                    using (DbCommand command = context.Database.Connection.CreateCommand())
                    {
                        command.CommandText = "ALTER TABLE [" + tableName + "] ADD [EFileDescription] varchar(255)";
                        command.ExecuteNonQuery();
                    }
                if (FindColumnSchemaRow(columnsSchema, tableName, "TinStatus") is null)
                    using (DbCommand command = context.Database.Connection.CreateCommand())
                    {
                        command.CommandText = "ALTER TABLE [" + tableName + "] ADD [TinStatus] varchar(100)";
                        command.ExecuteNonQuery();
                    }
            }

            // The index checks read the same pre-run snapshot as the table and column checks.
            if (FindIndexSchemaRow(indexesSchema, tableName, "IX_PayerRecordNumber") is null)
                using (DbCommand command = context.Database.Connection.CreateCommand())
                {
                    command.CommandText = "CREATE INDEX [IX_PayerRecordNumber] ON [" + tableName + "] ([PayerRecordNumber])";
                    command.ExecuteNonQuery();
                }
            if (FindIndexSchemaRow(indexesSchema, tableName, "IX_Id") is null)
                using (DbCommand command = context.Database.Connection.CreateCommand())
                {
                    command.CommandText = "CREATE INDEX [IX_Id] ON [" + tableName + "] ([Id])";
                    command.ExecuteNonQuery();
                }
        }

        /// <summary>
        /// Validates, and updates, the structure of the 1099LS table/collection. If the table schema was previously non-existent it will creat it. If a
        /// pre-existing schema is found it will add any missing columns. This will migrate any previous 1099LS schema to the current version.
        /// </summary>
        /// <param name="context">The database context.</param>
        /// <param name="tablesSchema">The collection of schema table rows.</param>
        /// <param name="columnsSchema">The collection of schema column rows.</param>
        /// <param name="indexesSchema">The collection of schema index rows.</param>
        /// <remarks>At this time this implementation does not support updates to existing columns, only additions.</remarks>
        private void ValidateTable1099LSs(QuaveNixContext context, DataTable tablesSchema, DataTable columnsSchema, DataTable indexesSchema)
        {
            // This is the key for the LS form. The name ends in LSs, and that spelling is used in
            // the constraint name and the index lookups as well.
            string tableName = "1099LSs";

            // A null row builds the table; any other result runs only the column checks in the
            // else block.
            if (FindTableSchemaRow(tablesSchema, tableName) is null)
                using (DbCommand command = context.Database.Connection.CreateCommand())
                {
                    // This table is shorter than the others: after Other it has only FilerType,
                    // AmtPaid, DateSale, IssuerName and AcquirerInfo, with no St1/StTax1 pairs.
                    // AcquirerInfo allows 200 characters and DateSale is a datetime.
                    command.CommandText = "CREATE TABLE [" + tableName + "] ([RecordNumber] int not null identity(1, 1), " +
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
                        "[Keywords] varchar(40) null, " +
                        "[Other] varchar(100) null, " +
                        "[FilerType] varchar(1) null, " +
                        "[AmtPaid] decimal(18, 2) null, " +
                        "[DateSale] datetime null, " +
                        "[IssuerName] varchar(40) null, " +
                        "[AcquirerInfo] Varchar(200) null, " +
                        "[RowVersion] guid DEFAULT genGUID not null, " +
                        "Primary Key (RecordNumber))";
                    // The table has to exist before the constraint statement that follows.
                    command.ExecuteNonQuery();
                    // For 1099LSs, the name built here is FK_1099LSs_Payers_PayerRecordNumber; its
                    // creation fails unless Payers already exists.
                    command.CommandText = "ALTER TABLE [" + tableName + "] ADD CONSTRAINT [FK_" + tableName +
                        "_Payers_PayerRecordNumber] FOREIGN KEY ([PayerRecordNumber]) REFERENCES [Payers] ([RecordNumber])";
                    command.ExecuteNonQuery();
                }
            else
            {
                // As with the other tables, each missing column gets its own ALTER, and a column
                // that is present is left as it is.
                if (FindColumnSchemaRow(columnsSchema, tableName, "ParentId") is null)
                    using (DbCommand command = context.Database.Connection.CreateCommand())
                    {
                        command.CommandText = "ALTER TABLE [" + tableName + "] ADD [ParentId] varchar(40)";
                        command.ExecuteNonQuery();
                    }
                if (FindColumnSchemaRow(columnsSchema, tableName, "InterfaceId") is null)
                    using (DbCommand command = context.Database.Connection.CreateCommand())
                    {
                        command.CommandText = "ALTER TABLE [" + tableName + "] ADD [InterfaceId] varchar(50)";
                        command.ExecuteNonQuery();
                    }
                if (FindColumnSchemaRow(columnsSchema, tableName, "EFileDescription") is null)
                    using (DbCommand command = context.Database.Connection.CreateCommand())
                    {
                        command.CommandText = "ALTER TABLE [" + tableName + "] ADD [EFileDescription] varchar(255)";
                        command.ExecuteNonQuery();
                    }
                if (FindColumnSchemaRow(columnsSchema, tableName, "TinStatus") is null)
                    using (DbCommand command = context.Database.Connection.CreateCommand())
                    {
                        command.CommandText = "ALTER TABLE [" + tableName + "] ADD [TinStatus] varchar(100)";
                        command.ExecuteNonQuery();
                    }
            }

            // The index steps run in both branches, after the create or upgrade work has finished.
            if (FindIndexSchemaRow(indexesSchema, tableName, "IX_PayerRecordNumber") is null)
                using (DbCommand command = context.Database.Connection.CreateCommand())
                {
                    command.CommandText = "CREATE INDEX [IX_PayerRecordNumber] ON [" + tableName + "] ([PayerRecordNumber])";
                    command.ExecuteNonQuery();
                }
            if (FindIndexSchemaRow(indexesSchema, tableName, "IX_Id") is null)
                using (DbCommand command = context.Database.Connection.CreateCommand())
                {
                    command.CommandText = "CREATE INDEX [IX_Id] ON [" + tableName + "] ([Id])";
                    command.ExecuteNonQuery();
                }
        }

        /// <summary>
        /// Validates, and updates, the structure of the 1099LTCs table/collection. If the table schema was previously non-existent it will creat it. If a
        /// pre-existing schema is found it will add any missing columns. This will migrate any previous 1099LTC schema to the current version.
        /// </summary>
        /// <param name="context">The database context.</param>
        /// <param name="tablesSchema">The collection of schema table rows.</param>
        /// <param name="columnsSchema">The collection of schema column rows.</param>
        /// <param name="indexesSchema">The collection of schema index rows.</param>
        /// <remarks>At this time this implementation does not support updates to existing columns, only additions.</remarks>
        private void ValidateTable1099LTCs(QuaveNixContext context, DataTable tablesSchema, DataTable columnsSchema, DataTable indexesSchema)
        {
            // This is the key for the LTC form, shared by the statements, the constraint name and
            // the lookups below.
            string tableName = "1099LTCs";

            // A null row means the table has to be created with its constraint; otherwise only
            // missing columns are added.
            if (FindTableSchemaRow(tablesSchema, tableName) is null)
                using (DbCommand command = context.Database.Connection.CreateCommand())
                {
                    // After Other come GrossLTBene and AccelDBPaid as decimal amounts, then text
                    // columns for the insured person and DateCertified. InsuredZip allows 9
                    // characters where Zip allows 10, and InsuredSSN is 100 wide like Tin. There
                    // are no St1/StTax1 columns.
                    command.CommandText = "CREATE TABLE [" + tableName + "] ([RecordNumber] int not null identity(1, 1), " +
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
                        "[Keywords] varchar(40) null, " +
                        "[Other] varchar(100) null, " +
                        "[GrossLTBene] decimal(18, 2) null, " +
                        "[AccelDBPaid] decimal(18, 2) null, " +
                        "[PerDiem] varchar(1) null, " +
                        "[ReimbAmt] varchar(1) null, " +
                        "[Insured] varchar(40) null, " +
                        "[Insured2] varchar(40) null, " +
                        "[InsuredAddr] varchar(40) null, " +
                        "[InsuredCity] varchar(30) null, " +
                        "[InsuredState] varchar(2) null, " +
                        "[InsuredZip] varchar(9) null, " +
                        "[InsuredSSN] varchar(100) null, " +
                        "[QualContract] varchar(1) null, " +
                        "[CronicallyIll] varchar(1) null, " +
                        "[TerminallyIll] varchar(1) null, " +
                        "[DateCertified] datetime null, " +
                        "[RowVersion] guid DEFAULT genGUID not null, " +
                        "Primary Key (RecordNumber))";
                    // The CREATE must finish before the constraint statement below refers to this
                    // table.
                    command.ExecuteNonQuery();
                    // For 1099LTCs, the name built here is FK_1099LTCs_Payers_PayerRecordNumber.
                    command.CommandText = "ALTER TABLE [" + tableName + "] ADD CONSTRAINT [FK_" + tableName +
                        "_Payers_PayerRecordNumber] FOREIGN KEY ([PayerRecordNumber]) REFERENCES [Payers] ([RecordNumber])";
                    command.ExecuteNonQuery();
                }
            else
            {
                // Only the four shared columns are checked, so the insured columns are expected to
                // exist in any older table.
                if (FindColumnSchemaRow(columnsSchema, tableName, "ParentId") is null)
                    using (DbCommand command = context.Database.Connection.CreateCommand())
                    {
                        command.CommandText = "ALTER TABLE [" + tableName + "] ADD [ParentId] varchar(40)";
                        command.ExecuteNonQuery();
                    }
                if (FindColumnSchemaRow(columnsSchema, tableName, "InterfaceId") is null)
                    using (DbCommand command = context.Database.Connection.CreateCommand())
                    {
                        command.CommandText = "ALTER TABLE [" + tableName + "] ADD [InterfaceId] varchar(50)";
                        command.ExecuteNonQuery();
                    }
                if (FindColumnSchemaRow(columnsSchema, tableName, "EFileDescription") is null)
                    using (DbCommand command = context.Database.Connection.CreateCommand())
                    {
                        command.CommandText = "ALTER TABLE [" + tableName + "] ADD [EFileDescription] varchar(255)";
                        command.ExecuteNonQuery();
                    }
                if (FindColumnSchemaRow(columnsSchema, tableName, "TinStatus") is null)
                    using (DbCommand command = context.Database.Connection.CreateCommand())
                    {
                        command.CommandText = "ALTER TABLE [" + tableName + "] ADD [TinStatus] varchar(100)";
                        command.ExecuteNonQuery();
                    }
            }

            // The lookup is scoped by tableName, because every table in this file uses the index
            // name IX_PayerRecordNumber.
            if (FindIndexSchemaRow(indexesSchema, tableName, "IX_PayerRecordNumber") is null)
                using (DbCommand command = context.Database.Connection.CreateCommand())
                {
                    command.CommandText = "CREATE INDEX [IX_PayerRecordNumber] ON [" + tableName + "] ([PayerRecordNumber])";
                    command.ExecuteNonQuery();
                }
            if (FindIndexSchemaRow(indexesSchema, tableName, "IX_Id") is null)
                using (DbCommand command = context.Database.Connection.CreateCommand())
                {
                    // As in the other methods, the Id index is non-unique and is the final
                    // statement this method can run.
                    command.CommandText = "CREATE INDEX [IX_Id] ON [" + tableName + "] ([Id])";
                    command.ExecuteNonQuery();
                }
        }
    }
}
