/*
 * Brings a Jet database file up to the table layout the entities expect, one table at a time,
 * using plain DDL sent over the context's own connection. InitializeDatabase opens that connection
 * if needed and reads the Tables, Columns and Indexes schema collections once. It then passes
 * those three snapshots to a fixed sequence of per-table methods. Each per-table method asks the
 * Find*SchemaRow helpers whether its table, column or index appears in the snapshot, and issues
 * CREATE TABLE, ALTER TABLE ADD or CREATE INDEX only for what is absent, so a second run over an
 * up-to-date file sends no DDL. Tables that carry foreign keys are created after the tables they
 * point at. The first exception from any statement ends the whole sequence, except in the Metadata
 * seeding, which swallows its own errors.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Data.Entity;

namespace QuaveNix.Data
{
    public partial class QuaveNixDBInitializer
    {
        /// <summary>
        /// Runs each time the context is first used and brings the database file up to the schema
        /// the entities map: missing tables are created, missing columns and indexes added. The
        /// schema is read once; tables with a foreign key come after the table they reference,
        /// and Metadata comes before Payers, because a missing Payers table marks a new database.
        /// </summary>
        public void InitializeDatabase(QuaveNixContext context)
        {
            // CreateDatabase receives only the DataSource string of the context's connection, and
            // it is called before the connection is opened below. Whatever it does with that data
            // source therefore happens before any schema is read or any DDL is sent. If it throws,
            // nothing else in this method runs.
            QuaveNixContext.CreateDatabase(context.Database.Connection.DataSource);

            // GetSchema and ExecuteNonQuery both need an open connection, so the connection is
            // opened here unless it already reports Open. Nothing in this class closes it again,
            // so it is left open for the context once initialization returns.
            if (context.Database.Connection.State != ConnectionState.Open)
            {
                context.Database.Connection.Open();
            }

            // The three schema collections are read once, before any DDL runs, and are never
            // refreshed. Every check below sees the database as it was on entry. On a new file,
            // for example, tablesSchema lacks 1042Ss, so the method creates it; the index check
            // then also consults the old snapshot, finds no IX_PayerRecordNumber row for 1042Ss,
            // and creates that index too. A table, column or index made during this run is never
            // found by a later lookup in the same run.
            DataTable tablesSchema = context.Database.Connection.GetSchema("Tables");
            // The Columns collection has one row per column of every table, matched below on
            // TABLE_NAME and COLUMN_NAME. It is consulted only in the upgrade branches, which run
            // for tables that were already present when the snapshot was taken.
            DataTable columnsSchema = context.Database.Connection.GetSchema("Columns");
            // The Indexes collection is matched on TABLE_NAME and INDEX_NAME. An index that covers
            // several columns can show up as more than one row. That does no harm, because callers
            // only test whether any row was found.
            DataTable indexesSchema = context.Database.Connection.GetSchema("Indexes");

            // Metadata is checked first. Its seeding step looks for Payers in the snapshot taken
            // above, and that snapshot was read before ValidateTablePayers runs, so creating
            // Payers later in this call does not change the new-database answer.
            ValidateTableMetadata(context, tablesSchema, columnsSchema, indexesSchema);
            // Payers must be handled before any form-table method. Each newly created form table
            // gets a FOREIGN KEY on PayerRecordNumber that references Payers.RecordNumber, and the
            // ALTER TABLE adding it cannot succeed against a missing Payers table.
            ValidateTablePayers(context, tablesSchema, columnsSchema, indexesSchema);
            // The form tables follow, each in its own method with the same create-or-upgrade
            // shape. The form-table methods in this class reference only Payers, not each other.
            // An exception in any of them leaves InitializeDatabase at once, so every table later
            // in this list goes unchecked until the next start.
            ValidateTable1042Ss(context, tablesSchema, columnsSchema, indexesSchema);
            // Like the other form tables, 1095Bs gets its foreign key to Payers and its two
            // indexes. It has no column-upgrade step, so an existing 1095Bs is only checked for
            // its indexes.
            ValidateTable1095Bs(context, tablesSchema, columnsSchema, indexesSchema);
            ValidateTable1095Cs(context, tablesSchema, columnsSchema, indexesSchema);
            ValidateTable1097BTCs(context, tablesSchema, columnsSchema, indexesSchema);
            ValidateTable1098(context, tablesSchema, columnsSchema, indexesSchema);
            ValidateTable1098Cs(context, tablesSchema, columnsSchema, indexesSchema);
            ValidateTable1098Es(context, tablesSchema, columnsSchema, indexesSchema);
            ValidateTable1098Fs(context, tablesSchema, columnsSchema, indexesSchema);
            ValidateTable1098Qs(context, tablesSchema, columnsSchema, indexesSchema);
            ValidateTable1098Ts(context, tablesSchema, columnsSchema, indexesSchema);
            ValidateTable1099As(context, tablesSchema, columnsSchema, indexesSchema);
            ValidateTable1099Bs(context, tablesSchema, columnsSchema, indexesSchema);
            ValidateTable1099Cs(context, tablesSchema, columnsSchema, indexesSchema);
            ValidateTable1099CAPs(context, tablesSchema, columnsSchema, indexesSchema);
            ValidateTable1099DIVs(context, tablesSchema, columnsSchema, indexesSchema);
            ValidateTable1099Gs(context, tablesSchema, columnsSchema, indexesSchema);
            ValidateTable1099INTs(context, tablesSchema, columnsSchema, indexesSchema);
            ValidateTable1099Ks(context, tablesSchema, columnsSchema, indexesSchema);
            ValidateTable1099LSs(context, tablesSchema, columnsSchema, indexesSchema);
            ValidateTable1099LTCs(context, tablesSchema, columnsSchema, indexesSchema);
            ValidateTable1099MISCs(context, tablesSchema, columnsSchema, indexesSchema);
            ValidateTable1099NECs(context, tablesSchema, columnsSchema, indexesSchema);
            ValidateTable1099OIDs(context, tablesSchema, columnsSchema, indexesSchema);
            ValidateTable1099PATRs(context, tablesSchema, columnsSchema, indexesSchema);
            ValidateTable1099Qs(context, tablesSchema, columnsSchema, indexesSchema);
            ValidateTable1099Rs(context, tablesSchema, columnsSchema, indexesSchema);
            ValidateTable1099Ss(context, tablesSchema, columnsSchema, indexesSchema);
            ValidateTable1099SAs(context, tablesSchema, columnsSchema, indexesSchema);
            ValidateTable1099SBs(context, tablesSchema, columnsSchema, indexesSchema);
            ValidateTable3921s(context, tablesSchema, columnsSchema, indexesSchema);
            ValidateTable3922s(context, tablesSchema, columnsSchema, indexesSchema);
            ValidateTable5498s(context, tablesSchema, columnsSchema, indexesSchema);
            ValidateTable5498ESAs(context, tablesSchema, columnsSchema, indexesSchema);
            ValidateTable5498SAs(context, tablesSchema, columnsSchema, indexesSchema);
            ValidateTableW2s(context, tablesSchema, columnsSchema, indexesSchema);
            ValidateTableW2Gs(context, tablesSchema, columnsSchema, indexesSchema);
            ValidateTableLogs(context, tablesSchema, columnsSchema, indexesSchema);
            ValidateTableLogAttachments(context, tablesSchema, columnsSchema, indexesSchema);
            // Transmit has no foreign key in either direction. Its place in the list matters only
            // because a failure in any earlier call stops the sequence before it is reached.
            ValidateTableTransmit(context, tablesSchema, columnsSchema, indexesSchema);
            ValidateTableEFiles(context, tablesSchema, columnsSchema, indexesSchema);
            // EFilePayers sits between EFiles and EFilePayees because it is both a child and a
            // parent. Its constraint references EFiles, and the constraint that EFilePayees adds
            // references it.
            ValidateTableEFilePayers(context, tablesSchema, columnsSchema, indexesSchema);
            ValidateTableEFilePayees(context, tablesSchema, columnsSchema, indexesSchema);
            // EFileAttachments depends only on EFiles. Its foreign key on
            // EFileActivityRecordNumber needs EFiles to exist, which the calls above guarantee on
            // a run that gets this far.
            ValidateTableEFileAttachments(context, tablesSchema, columnsSchema, indexesSchema);
            // Users comes last and has no foreign keys. If anything above throws, an existing
            // Users table that lacks Email keeps lacking it until a later start gets this far.
            ValidateTableUsers(context, tablesSchema, columnsSchema, indexesSchema);
        }

        /// <summary>
        /// The schema row of the table, or null when the database has no such table.
        /// </summary>
        private DataRow FindTableSchemaRow(DataTable tables, string table)
        {
            // string.Format puts the name inside single quotes, which makes it a string literal in
            // the DataView filter language, so names that begin with a digit, such as 1042Ss, are
            // compared as text. For example, "Metadata" becomes TABLE_NAME = 'Metadata'.
            return FindSchemaRow(tables, string.Format("TABLE_NAME = '{0}'", table));
        }

        /// <summary>
        /// The schema row of the table's column, or null when the table has no such column.
        /// </summary>
        private DataRow FindColumnSchemaRow(DataTable columns, string table, string column)
        {
            // Both conditions must hold, so a column with the same name in another table is not
            // counted. Table W2s with column TinStatus gives TABLE_NAME = 'W2s' AND COLUMN_NAME =
            // 'TinStatus', which matches only the TinStatus row that belongs to W2s.
            return FindSchemaRow(columns, string.Format("TABLE_NAME = '{0}' AND COLUMN_NAME = '{1}'", table, column));
        }

        /// <summary>
        /// The schema row of the table's index, or null when the table has no such index.
        /// </summary>
        private DataRow FindIndexSchemaRow(DataTable indexes, string table, string index)
        {
            // The same index names, IX_Id and IX_PayerRecordNumber, are used on many tables. The
            // TABLE_NAME term keeps an existing IX_Id on 1099Rs from hiding a missing IX_Id on
            // W2Gs.
            return FindSchemaRow(indexes, string.Format("TABLE_NAME = '{0}' AND INDEX_NAME = '{1}'", table, index));
        }

        /// <summary>
        /// Filters a view of the schema, leaving the schema table itself unchanged. The names are
        /// the fixed ones written in this class.
        /// </summary>
        private DataRow FindSchemaRow(DataTable schema, string filter)
        {
            // A fresh DataView is built for every lookup. Filters therefore never build up between
            // calls, and the schema DataTable itself keeps all its rows for the next search.
            var dv = new DataView(schema);
            // Setting RowFilter parses the expression, after which the view exposes only the rows
            // that satisfy it. Text comparison follows the DataTable's CaseSensitive setting.
            dv.RowFilter = filter;
            // Zero matches means the object is absent, and every caller treats the returned null
            // as a signal to create or add it. When several rows match, the first one in view
            // order is returned; callers only compare it with null.
            if (dv.Count > 0)
            {
                // dv[0] is a DataRowView, and its Row property is the DataRow of the schema table
                // that the view row wraps.
                return dv[0].Row;
            }

            return null;
        }

        /// <summary>
        /// Creates the key/value Metadata table and, on a brand-new database only, records the Year
        /// and the DateCreated value.
        /// </summary>
        private void ValidateTableMetadata(QuaveNixContext context, DataTable tablesSchema, DataTable columnsSchema, DataTable indexesSchema)
        {
            // Table: Metadata
            if (FindTableSchemaRow(tablesSchema, "Metadata") == null)
            {
                // The command is disposed when the using block ends. Only a missing Metadata table
                // leads here; an existing Metadata table is never checked for columns.
                using (var command = context.Database.Connection.CreateCommand())
                {
                    // Key is the primary key, so a second insert with the same key fails. The try
                    // block below is what stops such a failure from escaping this method.
                    command.CommandText = "CREATE TABLE [Metadata] ([Key] varchar(50) not null PRIMARY KEY, [Value] text)"; // Key is PK
                    // If CREATE TABLE fails, the exception leaves this method before the try
                    // block, so no seed row is attempted and InitializeDatabase stops before
                    // reaching Payers.
                    command.ExecuteNonQuery();
                }
            }

            // Any failure while seeding is swallowed, so startup carries on even if the seed rows
            // cannot be written.
            try
            {
                // No Payers table means no earlier run has created the schema, so this
                // is a new database.
                if (FindTableSchemaRow(tablesSchema, "Payers") == null)
                {
                    // One command object serves both inserts, and its CommandText is replaced
                    // between the two ExecuteNonQuery calls.
                    using (var command = context.Database.Connection.CreateCommand())
                    {
                        // Double-quoted literals are accepted as strings by the Jet SQL dialect
                        // used here. The year is a fixed value, not one computed from the clock.
                        command.CommandText = "INSERT INTO Metadata ([Key], [Value]) VALUES (\"Year\", \"2025\")";
                        // Both inserts sit in the same try block. If this one throws, control goes
                        // straight to the empty catch and the DateCreated insert is never
                        // attempted.
                        command.ExecuteNonQuery();
                        // DateTime.Now is written through interpolation, so the stored text
                        // follows the current culture's date format and is not a fixed format. A
                        // reader of this value has to parse it with the same culture.
                        command.CommandText = $"INSERT INTO Metadata ([Key], [Value]) VALUES (\"DateCreated\", \"{DateTime.Now}\")";
                        // The two inserts run outside any transaction. If this second insert
                        // fails, the Year row written just before it stays in the table.
                        command.ExecuteNonQuery();
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// Creates the Payers table only when it has no columns yet. Unlike the form tables, there
        /// is no later column-upgrade branch here.
        /// </summary>
        private void ValidateTablePayers(QuaveNixContext context, DataTable tablesSchema, DataTable columnsSchema, DataTable indexesSchema)
        {
            // Table: Payers
            if (FindTableSchemaRow(tablesSchema, "Payers") == null)
            {
                // A zero column count from GetSchema means the table does not exist. An existing
                // table always reports at least one column.
                using (DbCommand command = context.Database.Connection.CreateCommand())
                {
                    // RecordNumber is an autonumber starting at 1 and serves as the primary key.
                    // Every form table and EFilePayers points back to it through
                    // PayerRecordNumber. RowVersion is filled by Jet's genGUID default, so inserts
                    // do not need to supply it.
                    command.CommandText = "CREATE TABLE [Payers] " +
                        "([RecordNumber] int not null identity(1, 1), " +
                        "[Id] varchar(40) null, " +
                        "[MagFile] varchar(3) null, " +
                        "[BatchPrint] varchar(3) null, " +
                        "[FileName] varchar(40) null, " +
                        "[FileType] varchar(20) null, " +
                        "[Payer] varchar(40) null, " +
                        "[Payer2] varchar(40) null, " +
                        "[Address] varchar(40) null, " +
                        "[Address2] varchar(40) null, " +
                        "[City] varchar(30) null, " +
                        "[State] varchar(2) null, " +
                        "[Zip] varchar(10) null, " +
                        "[TinType] varchar(1) null, " +
                        "[Ein] varchar(100) null, " +
                        "[Description] varchar(40) null, " +
                        "[Contact] varchar(40) null, " +
                        "[ContactTitle] varchar(40) null, " +
                        "[Email] varchar(255) null," +
                        "[Phone] varchar(20) null, " +
                        "[PhoneExt] varchar(20) null, " +
                        "[Fax] varchar(20) null, " +
                        "[TransAgent] varchar(1) null," +
                        "[NameControl] varchar(4) null, " +
                        "[OfficeCode] varchar(4) null," +
                        "[ForeignCorp] varchar(1) null," +
                        "[Fatca] varchar(1) null," +
                        "[FedStateFiling] varchar(1) null," +
                        "[EmpType] varchar(1) null," +
                        "[EmployerKind] varchar(1) null," +
                        "[EstablishNum] varchar(4) null," +
                        "[OtherEIN] varchar(12) null," +
                        "[ThirdPartyAmt] decimal(18,2) null," +
                        "[SickPay] varchar(1) null," +
                        "[WHAgentChapter3] varchar(12) null," +
                        "[WHAgentChapter4] varchar(12) null," +
                        "[WHAgentStatus3] varchar(60) null," +
                        "[WHAgentStatus4] varchar(60) null," +
                        "[WHAgentCountryCode] varchar(20) null," +
                        "[WHAgentCountryCodeOther] varchar(20) null," +
                        "[WHAgentGIIN] varchar(20) null," +
                        "[WHAgentForeignTin] varchar(20) null," +
                        "[WHAgentEIN] varchar(12) null," +
                        "[WHAgentTinTypeEIN] varchar(1) null," +
                        "[WHAgentTinTypeQIEIN] varchar(1) null," +
                        "[WHAgentTinTypeNQIEIN] varchar(1) null," +
                        "[WHAgentProRata] varchar(1) null," +
                        "[WHAgentNominee] varchar(1) null," +
                        "[BtcIssuer] varchar(1) null," +
                        "[KIssuer] varchar(1) null," +
                        "[KPseName] varchar(40) null," +
                        "[KPsePhone] varchar(20) null," +
                        "[KindCheckbox1] varchar(1) null," +
                        "[KindCheckbox2] varchar(1) null," +
                        "[EFiled] datetime null, " +
                        "[PayeeCount] float null, " +
                        "[AmtTIN] float null, " +
                        "[Amt1] decimal(18, 2) null, " +
                        "[Amt2] decimal(18, 2) null, " +
                        "[Amt3] decimal(18, 2) null, " +
                        "[Amt4] decimal(18, 2) null, " +
                        "[Amt5] decimal(18, 2) null, " +
                        "[Amt6] decimal(18, 2) null, " +
                        "[Amt7] decimal(18, 2) null, " +
                        "[Amt8] decimal(18, 2) null, " +
                        "[Amt9] decimal(18, 2) null, " +
                        "[Amt10] decimal(18, 2) null, " +
                        "[Amt11] decimal(18, 2) null, " +
                        "[Amt12] decimal(18, 2) null, " +
                        "[Amt13] decimal(18, 2) null, " +
                        "[Amt14] decimal(18, 2) null, " +
                        "[Amt15] decimal(18, 2) null, " +
                        "[Amt16] decimal(18, 2) null, " +
                        "[Amt17] decimal(18, 2) null, " +
                        "[Amt18] decimal(18, 2) null, " +
                        "[Amt19] decimal(18, 2) null, " +
                        "[Amt20] decimal(18, 2) null, " +
                        "[Amt21] decimal(18, 2) null, " +
                        "[Amt22] decimal(18, 2) null, " +
                        "[Amt23] decimal(18, 2) null, " +
                        "[Amt24] decimal(18, 2) null, " +
                        "[Amt25] decimal(18, 2) null, " +
                        "[Amt26] decimal(18, 2) null, " +
                        "[Amt27] decimal(18, 2) null, " +
                        "[Amt28] decimal(18, 2) null, " +
                        "[Amt29] decimal(18, 2) null, " +
                        "[Amt30] decimal(18, 2) null, " +
                        "[Amt31] decimal(18, 2) null, " +
                        "[Amt32] decimal(18, 2) null, " +
                        "[Amt33] decimal(18, 2) null, " +
                        "[Amt34] decimal(18, 2) null, " +
                        "[Amt35] decimal(18, 2) null, " +
                        "[Amt36] decimal(18, 2) null, " +
                        "[Amt37] decimal(18, 2) null, " +
                        "[Amt38] decimal(18, 2) null, " +
                        "[Amt39] decimal(18, 2) null, " +
                        "[Amt40] decimal(18, 2) null, " +
                        "[Amt41] decimal(18, 2) null, " +
                        "[Amt42] decimal(18, 2) null, " +
                        "[Amt43] decimal(18, 2) null, " +
                        "[Amt44] decimal(18, 2) null, " +
                        "[Amt45] decimal(18, 2) null, " +
                        "[Amt46] decimal(18, 2) null, " +
                        "[Amt47] decimal(18, 2) null, " +
                        "[Amt48] decimal(18, 2) null, " +
                        "[Amt49] decimal(18, 2) null, " +
                        "[Amt50] decimal(18, 2) null, " +
                        "[State1] varchar(2) null," +
                        "[StateNum1] varchar(20) null," +
                        "[State2] varchar(2) null," +
                        "[StateNum2] varchar(20) null," +
                        "[State3] varchar(2) null," +
                        "[StateNum3] varchar(20) null," +
                        "[State4] varchar(2) null," +
                        "[StateNum4] varchar(20) null," +
                        "[State5] varchar(2) null," +
                        "[StateNum5] varchar(20) null," +
                        "[State6] varchar(2) null," +
                        "[StateNum6] varchar(20) null," +
                        "[State7] varchar(2) null," +
                        "[StateNum7] varchar(20) null," +
                        "[State8] varchar(2) null," +
                        "[StateNum8] varchar(20) null," +
                        "[State9] varchar(2) null," +
                        "[StateNum9] varchar(20) null," +
                        "[State10] varchar(2) null," +
                        "[StateNum10] varchar(20) null," +
                        "[State11] varchar(2) null," +
                        "[StateNum11] varchar(20) null," +
                        "[State12] varchar(2) null," +
                        "[StateNum12] varchar(20) null," +
                        "[State13] varchar(2) null," +
                        "[StateNum13] varchar(20) null," +
                        "[State14] varchar(2) null," +
                        "[StateNum14] varchar(20) null," +
                        "[State15] varchar(2) null," +
                        "[StateNum15] varchar(20) null," +
                        "[State16] varchar(2) null," +
                        "[StateNum16] varchar(20) null," +
                        "[State17] varchar(2) null," +
                        "[StateNum17] varchar(20) null," +
                        "[State18] varchar(2) null," +
                        "[StateNum18] varchar(20) null," +
                        "[State19] varchar(2) null," +
                        "[StateNum19] varchar(20) null," +
                        "[State20] varchar(2) null," +
                        "[StateNum20] varchar(20) null," +
                        "[State21] varchar(2) null," +
                        "[StateNum21] varchar(20) null," +
                        "[State22] varchar(2) null," +
                        "[StateNum22] varchar(20) null," +
                        "[State23] varchar(2) null," +
                        "[StateNum23] varchar(20) null," +
                        "[State24] varchar(2) null," +
                        "[StateNum24] varchar(20) null," +
                        "[State25] varchar(2) null," +
                        "[StateNum25] varchar(20) null," +
                        "[State26] varchar(2) null," +
                        "[StateNum26] varchar(20) null," +
                        "[State27] varchar(2) null," +
                        "[StateNum27] varchar(20) null," +
                        "[State28] varchar(2) null," +
                        "[StateNum28] varchar(20) null," +
                        "[State29] varchar(2) null," +
                        "[StateNum29] varchar(20) null," +
                        "[State30] varchar(2) null," +
                        "[StateNum30] varchar(20) null," +
                        "[State31] varchar(2) null," +
                        "[StateNum31] varchar(20) null," +
                        "[State32] varchar(2) null," +
                        "[StateNum32] varchar(20) null," +
                        "[State33] varchar(2) null," +
                        "[StateNum33] varchar(20) null," +
                        "[State34] varchar(2) null," +
                        "[StateNum34] varchar(20) null," +
                        "[State35] varchar(2) null," +
                        "[StateNum35] varchar(20) null," +
                        "[State36] varchar(2) null," +
                        "[StateNum36] varchar(20) null," +
                        "[State37] varchar(2) null," +
                        "[StateNum37] varchar(20) null," +
                        "[State38] varchar(2) null," +
                        "[StateNum38] varchar(20) null," +
                        "[State39] varchar(2) null," +
                        "[StateNum39] varchar(20) null," +
                        "[State40] varchar(2) null," +
                        "[StateNum40] varchar(20) null," +
                        "[State41] varchar(2) null," +
                        "[StateNum41] varchar(20) null," +
                        "[State42] varchar(2) null," +
                        "[StateNum42] varchar(20) null," +
                        "[State43] varchar(2) null," +
                        "[StateNum43] varchar(20) null," +
                        "[State44] varchar(2) null," +
                        "[StateNum44] varchar(20) null," +
                        "[State45] varchar(2) null," +
                        "[StateNum45] varchar(20) null," +
                        "[State46] varchar(2) null," +
                        "[StateNum46] varchar(20) null," +
                        "[State47] varchar(2) null," +
                        "[StateNum47] varchar(20) null," +
                        "[State48] varchar(2) null," +
                        "[StateNum48] varchar(20) null," +
                        "[State49] varchar(2) null," +
                        "[StateNum49] varchar(20) null," +
                        "[State50] varchar(2) null," +
                        "[StateNum50] varchar(20) null," +
                        "[State51] varchar(2) null," +
                        "[StateNum51] varchar(20) null," +
                        "[State52] varchar(2) null," +
                        "[StateNum52] varchar(20) null," +
                        "[State53] varchar(2) null," +
                        "[StateNum53] varchar(20) null," +
                        "[State54] varchar(2) null," +
                        "[StateNum54] varchar(20) null," +
                        "[State55] varchar(2) null," +
                        "[StateNum55] varchar(20) null," +
                        "[State56] varchar(2) null," +
                        "[StateNum56] varchar(20) null," +
                        "[State57] varchar(2) null," +
                        "[StateNum57] varchar(20) null," +
                        "[State58] varchar(2) null," +
                        "[StateNum58] varchar(20) null," +
                        "[State59] varchar(2) null," +
                        "[StateNum59] varchar(20) null," +
                        "[State60] varchar(2) null," +
                        "[StateNum60] varchar(20) null," +
                        "[Extra] varchar(10) null, " +
                        "[Extra1] varchar(20) null, " +
                        "[RowVersion] guid DEFAULT genGUID not null, " +
                        "Primary Key (RecordNumber))";

                    // The DDL is sent as a single statement. If it fails, the exception leaves
                    // InitializeDatabase and none of the later tables are created on this run.
                    command.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Brings the 1042Ss table in line with its entity: created with its payer foreign key
        /// when missing, otherwise given the columns that older databases lack; then its two
        /// lookup indexes.
        /// </summary>
        private void ValidateTable1042Ss(QuaveNixContext context, DataTable tablesSchema, DataTable columnsSchema, DataTable indexesSchema)
        {
            // The table name begins with a digit, so every statement below wraps it in square
            // brackets to have it read as a single identifier. The same local variable feeds the
            // CREATE, the ALTERs, the constraint name and the schema lookups, so all of them stay
            // in step.
            string tableName = "1042Ss";

            // A table absent from the startup snapshot is treated as new. It is created whole and
            // the upgrade branch is skipped, because the CREATE statement already contains every
            // column that the else branch would add.
            if (FindTableSchemaRow(tablesSchema, tableName) == null)
            {
                // One command carries both the CREATE TABLE and the ALTER TABLE that adds the
                // foreign key, with its CommandText swapped between the two calls.
                using (var command = context.Database.Connection.CreateCommand())
                {
                    // The list opens with the columns every form table in this class shares,
                    // RecordNumber through Other, then the columns specific to this table, then
                    // AmendmentNumber, RowVersion and the primary key. RecordNumber is
                    // identity(1,1), so the first row inserted gets 1 and the next gets 2.
                    // PayerRecordNumber is not null, so every row must name a payer.
                    command.CommandText = "CREATE TABLE [" + tableName + "] ([RecordNumber] int not null identity(1,1), [PayerRecordNumber] int not null, [ParentId] varchar(40) null, [Id] varchar(40) null, [EntryDate] datetime null, [Account] varchar(20) null, [TinType] varchar(1) null, [Tin] varchar(100) null, [TinStatus] varchar(100) null, [Payee] varchar(40) null, [Payee2] varchar(40) null, [Addr] varchar(40) null, [Addr2] varchar(40) null, [City] varchar(30) null, [State] varchar(2) null, [Zip] varchar(10) null, [Email] varchar(255) null, [EmailSent] varchar(1) null, [EmailConfirmed] varchar(1) null, [NameControl] varchar(2) null, [Special] varchar(70) null, [TinNot] varchar(1) null, [Corrected] varchar(1) null, [EfileStatus] varchar(20) null, [EfileDate] datetime null, [InterfaceId] varchar(50) null, [EfileDescription] varchar(255) null, [BatchPrint] varchar(1) null, [Keywords] varchar(40) null, [Other] varchar(100) null, [UniqueFormId] varchar(10) null, [TinTypeQEIN] varchar(1) null, [TinNotAvail] varchar(1) null, [IncomeCode] varchar(50) null, [GrossIncome] decimal(18,2) null, [ExceptionCode3] varchar(20) null, [ExceptionCode4] varchar(20) null, [TaxRate3] float null, [TaxRate4] float null, [Withholding] decimal(18,2) null, [NetIncome] decimal(18,2) null, [FedTax] decimal(18,2) null, [NotDepositedUnderEscrow] varchar(1) null, [WithholdingSubsequentYear] varchar(1) null, [OtherAgents] decimal(18,2) null, [TaxAssumedByAgents] decimal(18,2) null, [TotalWithholding] decimal(18,2) null, [AmountRepaid] decimal(18,2) null, [TaxInd] varchar(50) null, [RecipientCode3] varchar(50) null, [RecipientCode4] varchar(50) null, [CountryCode] varchar(50) null, [RecipCountryCode] varchar(50) null, [RecipGIIN] varchar(20) null, [RecipForeignTin] varchar(25) null, [LOBCode] varchar(50) null, [RecipDOB] varchar(12) null, [WHAgentName] varchar(40) null, [WHAgentEIN] varchar(12) null, [PayerNameDiff] varchar(40) null, [PayerTinDiff] varchar(11) null, [PayerGiinDiff] varchar(20) null, [PayerStatusCode3] varchar(50) null, [PayerStatusCode4] varchar(50) null, [StateName1] varchar(2) null, [StateIncTax1] decimal(18,2) null, [NQITIN] varchar(12) null, [NQIStatusCode3] varchar(50) null, [NQIStatusCode4] varchar(50) null, [NQIGIIN] varchar(20) null, [NQICountryCode1] varchar(50) null, [NQICountryCodeLiveIn] varchar(50) null, [NQIForeignTin] varchar(25) null, [NQIName1] varchar(40) null, [NQIName2] varchar(40) null, [NQIAddress] varchar(40) null, [NQIAddress2] varchar(40) null, [NQICity] varchar(30) null, [NQIState] varchar(2) null, [NQIZip] varchar(10) null, [AmendmentNumber] varchar(1) null, [RowVersion] guid DEFAULT genGUID not null, Primary Key (RecordNumber))";
                    // If CREATE TABLE throws, the foreign key and the index checks below are never
                    // reached, and InitializeDatabase stops here.
                    command.ExecuteNonQuery();

                    // The constraint name is built from the table name; for this table it is
                    // FK_1042Ss_Payers_PayerRecordNumber. The constraint is added only in the
                    // create branch, so a 1042Ss table that existed before this call is never
                    // given it here.
                    command.CommandText = "ALTER TABLE [" + tableName + "] ADD CONSTRAINT [FK_" + tableName + "_Payers_PayerRecordNumber] FOREIGN KEY ([PayerRecordNumber]) REFERENCES [Payers] ([RecordNumber])";
                    // Once this statement succeeds, the database refuses any 1042Ss row whose
                    // PayerRecordNumber matches no Payers.RecordNumber.
                    command.ExecuteNonQuery();
                }
            }
            else
            {
                // Each added column is tested on its own against the startup column snapshot. An
                // old table missing only TinStatus gets just that one ALTER, and a table that is
                // already up to date gets none. Among the form tables in this class, only 1042Ss
                // carries AmendmentNumber.
                if (FindColumnSchemaRow(columnsSchema, tableName, "AmendmentNumber") == null)
                {
                    using (var command = context.Database.Connection.CreateCommand())
                    {
                        // ALTER TABLE ADD without NOT NULL creates a nullable column, so rows
                        // already in the table read back null for AmendmentNumber after the
                        // upgrade. The size, varchar(1), matches the CREATE statement.
                        command.CommandText = "ALTER TABLE [" + tableName + "] ADD [AmendmentNumber] varchar(1)";
                        command.ExecuteNonQuery();
                    }
                }
                // None of these column checks depends on another. Each is an independent ALTER on
                // its own command, so their order has no effect on the result.
                if (FindColumnSchemaRow(columnsSchema, tableName, "ParentId") == null)
                {
                    using (var command = context.Database.Connection.CreateCommand())
                    {
                        // ParentId is added as varchar(40), the same size as in the CREATE
                        // statement, so upgraded and new tables end up with the same column type.
                        command.CommandText = "ALTER TABLE [" + tableName + "] ADD [ParentId] varchar(40)";
                        command.ExecuteNonQuery();
                    }
                }
                if (FindColumnSchemaRow(columnsSchema, tableName, "InterfaceId") == null)
                {
                    using (var command = context.Database.Connection.CreateCommand())
                    {
                        // InterfaceId is varchar(50) on the form tables, which is narrower than
                        // the varchar(100) InterfaceId used on EFiles and EFilePayers.
                        command.CommandText = "ALTER TABLE [" + tableName + "] ADD [InterfaceId] varchar(50)";
                        command.ExecuteNonQuery();
                    }
                }
                if (FindColumnSchemaRow(columnsSchema, tableName, "EfileDescription") == null)
                {
                    using (var command = context.Database.Connection.CreateCommand())
                    {
                        // varchar(255) matches the size used in the CREATE statement.
                        command.CommandText = "ALTER TABLE [" + tableName + "] ADD [EfileDescription] varchar(255)";
                        command.ExecuteNonQuery();
                    }
                }
                if (FindColumnSchemaRow(columnsSchema, tableName, "TinStatus") == null)
                {
                    using (var command = context.Database.Connection.CreateCommand())
                    {
                        // TinStatus is varchar(100), as in the CREATE statement. Tin in the shared
                        // column list has the same size.
                        command.CommandText = "ALTER TABLE [" + tableName + "] ADD [TinStatus] varchar(100)";
                        // Earlier ALTERs in this branch are not undone if this one throws; the
                        // columns added before it stay in the table.
                        command.ExecuteNonQuery();
                    }
                }
            }
            // The index checks sit outside the if/else, so they run for new and old tables alike.
            // Because the snapshot predates this call, a table created a moment ago always shows
            // no indexes and gets both of them.
            if (FindIndexSchemaRow(indexesSchema, tableName, "IX_PayerRecordNumber") == null)
            {
                using (var command = context.Database.Connection.CreateCommand())
                {
                    // This is a plain, non-unique index on the foreign-key column, so one payer
                    // can own any number of 1042Ss rows.
                    command.CommandText = "CREATE INDEX [IX_PayerRecordNumber] ON [" + tableName + "] ([PayerRecordNumber])";
                    command.ExecuteNonQuery();
                }
            }
            if (FindIndexSchemaRow(indexesSchema, tableName, "IX_Id") == null)
            {
                using (var command = context.Database.Connection.CreateCommand())
                {
                    // IX_Id is non-unique as well, so nothing in this schema stops two 1042Ss rows
                    // from sharing an Id value.
                    command.CommandText = "CREATE INDEX [IX_Id] ON [" + tableName + "] ([Id])";
                    command.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Brings the 1095Bs table in line with its entity: created with its payer foreign key
        /// when missing, otherwise given the columns that older databases lack; then its two
        /// lookup indexes.
        /// </summary>
        private void ValidateTable1095Bs(QuaveNixContext context, DataTable tablesSchema, DataTable columnsSchema, DataTable indexesSchema)
        {
            // The Individual columns cover eighteen people with four columns each (Name, Tin, Dob
            // and Months), seventy-two in all. They appear in the CREATE statement starting at
            // Individual4Months rather than in number order, but every column is reached by name,
            // so the listing order does not affect how they are used.
            string tableName = "1095Bs";

            // Unlike the other form tables in this class, this method has no else branch. When
            // 1095Bs already exists, none of its columns is checked, so a column added to the
            // CREATE statement would reach only newly created tables.
            if (FindTableSchemaRow(tablesSchema, tableName) == null)
            {
                using (var command = context.Database.Connection.CreateCommand())
                {
                    // Individual1Name and Individual1Tin are declared as varchar(40) and
                    // varchar(11). The Name and Tin columns for the other seventeen people are
                    // text, and every Dob is datetime. The Employer columns follow the same sizes
                    // as the payer address columns in Payers.
                    command.CommandText = "CREATE TABLE [" + tableName + "] ([RecordNumber] int not null identity(1,1), [PayerRecordNumber] int not null, [ParentId] varchar(40) null, [Id] varchar(40) null, [EntryDate] datetime null, [Account] varchar(20) null, [TinType] varchar(1) null, [Tin] varchar(100) null, [TinStatus] varchar(100) null, [Payee] varchar(40) null, [Payee2] varchar(40) null, [Addr] varchar(40) null, [Addr2] varchar(40) null, [City] varchar(30) null, [State] varchar(2) null, [Zip] varchar(10) null, [Email] varchar(255) null, [EmailSent] varchar(1) null, [EmailConfirmed] varchar(1) null, [NameControl] varchar(2) null, [Special] varchar(70) null, [TinNot] varchar(1) null, [Corrected] varchar(1) null, [EfileStatus] varchar(20) null, [EfileDate] datetime null, [InterfaceId] varchar(50) null, [EfileDescription] varchar(255) null, [BatchPrint] varchar(1) null, [Keywords] varchar(40) null, [Other] varchar(100) null, [Individual4Months] text null, [Individual5Name] text null, [Individual5Tin] text null, [Individual5Dob] datetime null, [Individual5Months] text null, [Individual6Name] text null, [Individual6Tin] text null, [Individual6Dob] datetime null, [Individual6Months] text null, [Individual7Name] text null, [Individual7Tin] text null, [Individual7Dob] datetime null, [Individual7Months] text null, [Individual8Name] text null, [Individual8Tin] text null, [Individual8Dob] datetime null, [Individual8Months] text null, [Individual9Name] text null, [Individual9Tin] text null, [Individual9Dob] datetime null, [Individual9Months] text null, [Individual10Name] text null, [Individual10Tin] text null, [Individual10Dob] datetime null, [Individual10Months] text null, [Individual11Name] text null, [Individual11Tin] text null, [Individual11Dob] datetime null, [Individual11Months] text null, [Individual12Name] text null, [Individual12Tin] text null, [Individual12Dob] datetime null, [Individual12Months] text null, [Individual13Name] text null, [Individual13Tin] text null, [Individual13Dob] datetime null, [Individual13Months] text null, [Individual14Name] text null, [Individual14Tin] text null, [Individual14Dob] datetime null, [Individual14Months] text null, [Individual15Name] text null, [Individual15Tin] text null, [Individual15Dob] datetime null, [Individual15Months] text null, [Individual16Name] text null, [Individual16Tin] text null, [Individual16Dob] datetime null, [Individual16Months] text null, [Individual17Name] text null, [Individual17Tin] text null, [Individual17Dob] datetime null, [Individual17Months] text null, [Individual18Name] text null, [Individual18Tin] text null, [Individual18Dob] datetime null, [Individual18Months] text null, [Dob] datetime null, [OriginCode] varchar(1) null, [EmployerName] varchar(40) null, [EmployerEin] varchar(12) null, [EmployerAddress] varchar(40) null, [EmployerCity] varchar(30) null, [EmployerState] varchar(2) null, [EmployerZip] varchar(10) null, [Individual1Name] varchar(40) null, [Individual1Tin] varchar(11) null, [Individual1Dob] datetime null, [Individual1Months] text null, [Individual2Name] text null, [Individual2Tin] text null, [Individual2Dob] datetime null, [Individual2Months] text null, [Individual3Name] text null, [Individual3Tin] text null, [Individual3Dob] datetime null, [Individual3Months] text null, [Individual4Name] text null, [Individual4Tin] text null, [Individual4Dob] datetime null, [RowVersion] guid DEFAULT genGUID not null, Primary Key (RecordNumber))";
                    // A failure here stops the foreign key, both index checks and every table
                    // after 1095Bs in InitializeDatabase.
                    command.ExecuteNonQuery();

                    // For this table the constraint is named FK_1095Bs_Payers_PayerRecordNumber,
                    // following the same FK_table_Payers_PayerRecordNumber pattern.
                    command.CommandText = "ALTER TABLE [" + tableName + "] ADD CONSTRAINT [FK_" + tableName + "_Payers_PayerRecordNumber] FOREIGN KEY ([PayerRecordNumber]) REFERENCES [Payers] ([RecordNumber])";
                    command.ExecuteNonQuery();
                }
            }
            // Even without an upgrade branch the index checks still run for an existing table, so
            // an old 1095Bs that lacks IX_Id gets that index on the next start.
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
        /// Brings the 1099MISCs table in line with its entity: created with its payer foreign key
        /// when missing, otherwise given the columns that older databases lack; then its two
        /// lookup indexes.
        /// </summary>
        private void ValidateTable1099MISCs(QuaveNixContext context, DataTable tablesSchema, DataTable columnsSchema, DataTable indexesSchema)
        {
            // As with the other names that begin with a digit, the brackets in every statement are
            // what keep 1099MISCs readable as an identifier.
            string tableName = "1099MISCs";

            if (FindTableSchemaRow(tablesSchema, tableName) == null)
            {
                using (var command = context.Database.Connection.CreateCommand())
                {
                    // After the shared columns, the amounts are decimal(18,2), which holds up to
                    // 16 digits before the point and 2 after, so 1234567890123456.78 fits. Sales
                    // is a one-character flag. There are two state slots, St1/StTax1/StIncome1 and
                    // St2/StTax2/StIncome2, so a third state has no column.
                    command.CommandText = "CREATE TABLE [" + tableName + "] ([RecordNumber] int not null identity(1,1), [PayerRecordNumber] int not null, [ParentId] varchar(40) null, [Id] varchar(40) null, [EntryDate] datetime null, [Account] varchar(20) null, [TinType] varchar(1) null, [Tin] varchar(100) null, [TinStatus] varchar(100) null, [Payee] varchar(40) null, [Payee2] varchar(40) null, [Addr] varchar(40) null, [Addr2] varchar(40) null, [City] varchar(30) null, [State] varchar(2) null, [Zip] varchar(10) null, [Email] varchar(255) null, [EmailSent] varchar(1) null, [EmailConfirmed] varchar(1) null, [NameControl] varchar(2) null, [Special] varchar(70) null, [TinNot] varchar(1) null, [Corrected] varchar(1) null, [EfileStatus] varchar(20) null, [EfileDate] datetime null, [InterfaceId] varchar(50) null, [EfileDescription] varchar(255) null, [BatchPrint] varchar(1) null, [Keywords] varchar(40) null, [Other] varchar(100) null, [Rents] decimal(18,2) null, [Royalties] decimal(18,2) null, [OtherIncome] decimal(18,2) null, [FedTax] decimal(18,2) null, [Boat] decimal(18,2) null, [Med] decimal(18,2) null, [NQDC] decimal(18,2) null, [SubPmt] decimal(18,2) null, [Sales] varchar(1) null, [Crop] decimal(18,2) null, [PmtAttorney] decimal(18,2) null, [Sec409ADeferral] decimal(18,2) null, [St1] varchar(2) null, [StTax1] decimal(18,2) null, [StIncome1] decimal(18,2) null, [St2] varchar(2) null, [StTax2] decimal(18,2) null, [StIncome2] decimal(18,2) null, [FishResale] decimal(18, 2) null, [NonEE] decimal(18, 2) null, [RowVersion] guid DEFAULT genGUID not null, Primary Key (RecordNumber))";
                    command.ExecuteNonQuery();

                    // For this table the constraint is named
                    // FK_1099MISCs_Payers_PayerRecordNumber.
                    command.CommandText = "ALTER TABLE [" + tableName + "] ADD CONSTRAINT [FK_" + tableName + "_Payers_PayerRecordNumber] FOREIGN KEY ([PayerRecordNumber]) REFERENCES [Payers] ([RecordNumber])";
                    command.ExecuteNonQuery();
                }
            }
            else
            {
                // An existing 1099MISCs table can lack up to six of the checked columns. Each
                // missing one costs a single ALTER on this start, and the next start finds all six
                // and issues none.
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
                if (FindColumnSchemaRow(columnsSchema, tableName, "EfileDescription") == null)
                {
                    using (var command = context.Database.Connection.CreateCommand())
                    {
                        command.CommandText = "ALTER TABLE [" + tableName + "] ADD [EfileDescription] varchar(255)";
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
                // FishResale and NonEE are added as decimal(18, 2), matching the CREATE statement,
                // so upgraded and new tables store these amounts with the same precision.
                if (FindColumnSchemaRow(columnsSchema, tableName, "FishResale") == null)
                {
                    using (var command = context.Database.Connection.CreateCommand())
                    {
                        command.CommandText = "ALTER TABLE [" + tableName + "] ADD [FishResale] decimal(18, 2)";
                        command.ExecuteNonQuery();
                    }
                }
                if (FindColumnSchemaRow(columnsSchema, tableName, "NonEE") == null)
                {
                    using (var command = context.Database.Connection.CreateCommand())
                    {
                        command.CommandText = "ALTER TABLE [" + tableName + "] ADD [NonEE] decimal(18, 2)";
                        command.ExecuteNonQuery();
                    }
                }
            }
            // The index steps run after both branches, so an upgraded 1099MISCs is also checked
            // for IX_PayerRecordNumber and IX_Id.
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
        /// Brings the 1099NECs table in line with its entity: created with its payer foreign key
        /// when missing, otherwise given the columns that older databases lack; then its two
        /// lookup indexes.
        /// </summary>
        private void ValidateTable1099NECs(QuaveNixContext context, DataTable tablesSchema, DataTable columnsSchema, DataTable indexesSchema)
        {
            // 1099NECs follows the same create-or-upgrade shape. Its upgrade list is the only one
            // here that includes a flag column, Sales, alongside a money column.
            string tableName = "1099NECs";

            if (FindTableSchemaRow(tablesSchema, tableName) == null)
            {
                using (var command = context.Database.Connection.CreateCommand())
                {
                    // The table-specific columns are NonEE and FedTax as amounts, two state slots,
                    // the one-character Sales flag, and GPara as decimal(18, 2).
                    command.CommandText = "CREATE TABLE [" + tableName + "] ([RecordNumber] int not null identity(1,1), [PayerRecordNumber] int not null, [ParentId] varchar(40) null, [Id] varchar(40) null, [EntryDate] datetime null, [Account] varchar(20) null, [TinType] varchar(1) null, [Tin] varchar(100) null, [TinStatus] varchar(100) null, [Payee] varchar(40) null, [Payee2] varchar(40) null, [Addr] varchar(40) null, [Addr2] varchar(40) null, [City] varchar(30) null, [State] varchar(2) null, [Zip] varchar(10) null, [Email] varchar(255) null, [EmailSent] varchar(1) null, [EmailConfirmed] varchar(1) null, [NameControl] varchar(2) null, [Special] varchar(70) null, [TinNot] varchar(1) null, [Corrected] varchar(1) null, [EfileStatus] varchar(20) null, [EfileDate] datetime null, [InterfaceId] varchar(50) null, [EfileDescription] varchar(255) null, [BatchPrint] varchar(1) null, [Keywords] varchar(40) null, [Other] varchar(100) null, [NonEE] decimal(18,2) null, [FedTax] decimal(18,2) null, [St1] varchar(2) null, [StTax1] decimal(18,2) null, [StIncome1] decimal(18,2) null, [St2] varchar(2) null, [StTax2] decimal(18,2) null, [StIncome2] decimal(18,2) null, [Sales] varchar(1) null, [GPara] decimal(18, 2) null, [RowVersion] guid DEFAULT genGUID not null, Primary Key (RecordNumber))";
                    command.ExecuteNonQuery();

                    // For this table the constraint is named FK_1099NECs_Payers_PayerRecordNumber.
                    command.CommandText = "ALTER TABLE [" + tableName + "] ADD CONSTRAINT [FK_" + tableName + "_Payers_PayerRecordNumber] FOREIGN KEY ([PayerRecordNumber]) REFERENCES [Payers] ([RecordNumber])";
                    command.ExecuteNonQuery();
                }
            }
            else
            {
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
                if (FindColumnSchemaRow(columnsSchema, tableName, "EfileDescription") == null)
                {
                    using (var command = context.Database.Connection.CreateCommand())
                    {
                        command.CommandText = "ALTER TABLE [" + tableName + "] ADD [EfileDescription] varchar(255)";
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
                // An existing 1099NECs without Sales gets it as varchar(1), the size used in the
                // CREATE statement, and its existing rows read null for it.
                if (FindColumnSchemaRow(columnsSchema, tableName, "Sales") == null)
                {
                    using (var command = context.Database.Connection.CreateCommand())
                    {
                        command.CommandText = "ALTER TABLE [" + tableName + "] ADD [Sales] varchar(1)";
                        command.ExecuteNonQuery();
                    }
                }
                // GPara is added with the same decimal(18, 2) type as in the CREATE statement.
                if (FindColumnSchemaRow(columnsSchema, tableName, "GPara") == null)
                {
                    using (var command = context.Database.Connection.CreateCommand())
                    {
                        command.CommandText = "ALTER TABLE [" + tableName + "] ADD [GPara] decimal(18, 2)";
                        command.ExecuteNonQuery();
                    }
                }
            }
            // These two index checks read only the startup snapshot, so their result does not
            // depend on which branch ran above.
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
        /// Brings the 1099OIDs table in line with its entity: created with its payer foreign key
        /// when missing, otherwise given the columns that older databases lack; then its two
        /// lookup indexes.
        /// </summary>
        private void ValidateTable1099OIDs(QuaveNixContext context, DataTable tablesSchema, DataTable columnsSchema, DataTable indexesSchema)
        {
            // For 1099OIDs, the upgrade branch covers only the four columns that every upgraded
            // form table in this class shares.
            string tableName = "1099OIDs";

            if (FindTableSchemaRow(tablesSchema, tableName) == null)
            {
                using (var command = context.Database.Connection.CreateCommand())
                {
                    // Among the form tables in this class, this is the only one with a Description
                    // column, varchar(40). Its amount columns are decimal(18,2), with two state
                    // slots for tax only and no state income columns.
                    command.CommandText = "CREATE TABLE [" + tableName + "] ([RecordNumber] int not null identity(1,1), [PayerRecordNumber] int not null, [ParentId] varchar(40) null, [Id] varchar(40) null, [EntryDate] datetime null, [Account] varchar(20) null, [TinType] varchar(1) null, [Tin] varchar(100) null, [TinStatus] varchar(100) null, [Payee] varchar(40) null, [Payee2] varchar(40) null, [Addr] varchar(40) null, [Addr2] varchar(40) null, [City] varchar(30) null, [State] varchar(2) null, [Zip] varchar(10) null, [Email] varchar(255) null, [EmailSent] varchar(1) null, [EmailConfirmed] varchar(1) null, [NameControl] varchar(2) null, [Special] varchar(70) null, [TinNot] varchar(1) null, [Corrected] varchar(1) null, [EfileStatus] varchar(20) null, [EfileDate] datetime null, [InterfaceId] varchar(50) null, [EfileDescription] varchar(255) null, [BatchPrint] varchar(1) null, [Keywords] varchar(40) null, [Other] varchar(100) null, [OIssue] decimal(18,2) null, [OInt] decimal(18,2) null, [Penalty] decimal(18,2) null, [FedTax] decimal(18,2) null, [MarketDiscount] decimal(18,2) null, [AcquisitionPrem] decimal(18,2) null, [Orig] decimal(18,2) null, [InvExp] decimal(18,2) null, [BondPremium] decimal(18,2) null, [TaxExempt] decimal(18,2) null, [St1] varchar(2) null, [StTax1] decimal(18,2) null, [St2] varchar(2) null, [StTax2] decimal(18,2) null, [Description] varchar(40) null, [RowVersion] guid DEFAULT genGUID not null, Primary Key (RecordNumber))";
                    command.ExecuteNonQuery();

                    // For this table the constraint is named FK_1099OIDs_Payers_PayerRecordNumber.
                    command.CommandText = "ALTER TABLE [" + tableName + "] ADD CONSTRAINT [FK_" + tableName + "_Payers_PayerRecordNumber] FOREIGN KEY ([PayerRecordNumber]) REFERENCES [Payers] ([RecordNumber])";
                    command.ExecuteNonQuery();
                }
            }
            else
            {
                // Only ParentId, InterfaceId, EfileDescription and TinStatus are checked.
                // Table-specific columns such as Description or BondPremium are never added by
                // this method to an existing 1099OIDs.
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
                if (FindColumnSchemaRow(columnsSchema, tableName, "EfileDescription") == null)
                {
                    using (var command = context.Database.Connection.CreateCommand())
                    {
                        command.CommandText = "ALTER TABLE [" + tableName + "] ADD [EfileDescription] varchar(255)";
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
            // A 1099OIDs table that already has both indexes passes through these checks without
            // sending any statement.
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
        /// Brings the 1099PATRs table in line with its entity: created with its payer foreign key
        /// when missing, otherwise given the columns that older databases lack; then its two
        /// lookup indexes.
        /// </summary>
        private void ValidateTable1099PATRs(QuaveNixContext context, DataTable tablesSchema, DataTable columnsSchema, DataTable indexesSchema)
        {
            // 1099PATRs adds one table-specific column, PatronAdj, on top of the four shared
            // upgrade columns.
            string tableName = "1099PATRs";

            if (FindTableSchemaRow(tablesSchema, tableName) == null)
            {
                using (var command = context.Database.Connection.CreateCommand())
                {
                    // MultipleTB is a one-character flag and PassThroughDesc is varchar(20) text.
                    // Every other table-specific column, PatronAdj included, is a decimal(18,2)
                    // amount.
                    command.CommandText = "CREATE TABLE [" + tableName + "] ([RecordNumber] int not null identity(1,1), [PayerRecordNumber] int not null, [ParentId] varchar(40) null, [Id] varchar(40) null, [EntryDate] datetime null, [Account] varchar(20) null, [TinType] varchar(1) null, [Tin] varchar(100) null, [TinStatus] varchar(100) null, [Payee] varchar(40) null, [Payee2] varchar(40) null, [Addr] varchar(40) null, [Addr2] varchar(40) null, [City] varchar(30) null, [State] varchar(2) null, [Zip] varchar(10) null, [Email] varchar(255) null, [EmailSent] varchar(1) null, [EmailConfirmed] varchar(1) null, [NameControl] varchar(2) null, [Special] varchar(70) null, [TinNot] varchar(1) null, [Corrected] varchar(1) null, [EfileStatus] varchar(20) null, [EfileDate] datetime null, [InterfaceId] varchar(50) null, [EfileDescription] varchar(255) null, [BatchPrint] varchar(1) null, [Keywords] varchar(40) null, [Other] varchar(100) null, [Patron] decimal(18,2) null, [NonPatron] decimal(18,2) null, [PerUnit] decimal(18,2) null, [FedTax] decimal(18,2) null, [Redempt] decimal(18,2) null, [Deduction] decimal(18,2) null, [QualifiedPayments] decimal(18,2) null, [QualifiedItems] decimal(18,2) null, [InvestmentCred] decimal(18,2) null, [SSTBItems] decimal(18,2) null, [JobCred] decimal(18,2) null, [PassThrough] decimal(18,2) null, [PassThroughDesc] varchar(20) null, [MultipleTB] varchar(1) null, [PatronAdj] decimal(18, 2) null, [RowVersion] guid DEFAULT genGUID not null, Primary Key (RecordNumber))";
                    command.ExecuteNonQuery();

                    // For this table the constraint is named
                    // FK_1099PATRs_Payers_PayerRecordNumber.
                    command.CommandText = "ALTER TABLE [" + tableName + "] ADD CONSTRAINT [FK_" + tableName + "_Payers_PayerRecordNumber] FOREIGN KEY ([PayerRecordNumber]) REFERENCES [Payers] ([RecordNumber])";
                    command.ExecuteNonQuery();
                }
            }
            else
            {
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
                if (FindColumnSchemaRow(columnsSchema, tableName, "EfileDescription") == null)
                {
                    using (var command = context.Database.Connection.CreateCommand())
                    {
                        command.CommandText = "ALTER TABLE [" + tableName + "] ADD [EfileDescription] varchar(255)";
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
                // PatronAdj is added as decimal(18, 2), matching the CREATE statement, so existing
                // rows read null for it until it is filled.
                if (FindColumnSchemaRow(columnsSchema, tableName, "PatronAdj") == null)
                {
                    using (var command = context.Database.Connection.CreateCommand())
                    {
                        command.CommandText = "ALTER TABLE [" + tableName + "] ADD [PatronAdj] decimal(18, 2)";
                        command.ExecuteNonQuery();
                    }
                }
            }
            // As in every form table here, the index names are checked per table, so the
            // IX_PayerRecordNumber already present on other tables does not count for this one.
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
        /// Brings the 1099Qs table in line with its entity: created with its payer foreign key
        /// when missing, otherwise given the columns that older databases lack; then its two
        /// lookup indexes.
        /// </summary>
        private void ValidateTable1099Qs(QuaveNixContext context, DataTable tablesSchema, DataTable columnsSchema, DataTable indexesSchema)
        {
            // 1099Qs needs only the four shared upgrade columns; none of its own columns is
            // checked.
            string tableName = "1099Qs";

            if (FindTableSchemaRow(tablesSchema, tableName) == null)
            {
                using (var command = context.Database.Connection.CreateCommand())
                {
                    // DistributionCode is varchar(40). Transfer, PrivateState and NotBene are
                    // one-character flags, and GrossDist, Earnings, Basis and FMV are
                    // decimal(18,2).
                    command.CommandText = "CREATE TABLE [" + tableName + "] ([RecordNumber] int not null identity(1,1), [PayerRecordNumber] int not null, [ParentId] varchar(40) null, [Id] varchar(40) null, [EntryDate] datetime null, [Account] varchar(20) null, [TinType] varchar(1) null, [Tin] varchar(100) null, [TinStatus] varchar(100) null, [Payee] varchar(40) null, [Payee2] varchar(40) null, [Addr] varchar(40) null, [Addr2] varchar(40) null, [City] varchar(30) null, [State] varchar(2) null, [Zip] varchar(10) null, [Email] varchar(255) null, [EmailSent] varchar(1) null, [EmailConfirmed] varchar(1) null, [NameControl] varchar(2) null, [Special] varchar(70) null, [TinNot] varchar(1) null, [Corrected] varchar(1) null, [EfileStatus] varchar(20) null, [EfileDate] datetime null, [InterfaceId] varchar(50) null, [EfileDescription] varchar(255) null, [BatchPrint] varchar(1) null, [Keywords] varchar(40) null, [Other] varchar(100) null, [GrossDist] decimal(18,2) null, [Earnings] decimal(18,2) null, [Basis] decimal(18,2) null, [FMV] decimal(18,2) null, [DistributionCode] varchar(40) null, [Transfer] varchar(1) null, [PrivateState] varchar(1) null, [NotBene] varchar(1) null, [RowVersion] guid DEFAULT genGUID not null, Primary Key (RecordNumber))";
                    command.ExecuteNonQuery();

                    // For this table the constraint is named FK_1099Qs_Payers_PayerRecordNumber.
                    command.CommandText = "ALTER TABLE [" + tableName + "] ADD CONSTRAINT [FK_" + tableName + "_Payers_PayerRecordNumber] FOREIGN KEY ([PayerRecordNumber]) REFERENCES [Payers] ([RecordNumber])";
                    command.ExecuteNonQuery();
                }
            }
            else
            {
                // The upgrade branch runs only when the table was present in the startup snapshot,
                // so it never runs in the same call that created the table.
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
                if (FindColumnSchemaRow(columnsSchema, tableName, "EfileDescription") == null)
                {
                    using (var command = context.Database.Connection.CreateCommand())
                    {
                        command.CommandText = "ALTER TABLE [" + tableName + "] ADD [EfileDescription] varchar(255)";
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
        /// Brings the 1099Rs table in line with its entity: created with its payer foreign key
        /// when missing, otherwise given the columns that older databases lack; then its two
        /// lookup indexes.
        /// </summary>
        private void ValidateTable1099Rs(QuaveNixContext context, DataTable tablesSchema, DataTable columnsSchema, DataTable indexesSchema)
        {
            // 1099Rs follows the shared form-table pattern, with the four common upgrade columns
            // and both lookup indexes.
            string tableName = "1099Rs";

            if (FindTableSchemaRow(tablesSchema, tableName) == null)
            {
                using (var command = context.Database.Connection.CreateCommand())
                {
                    // OtherPerc and Perc are float, not decimal, so they hold binary
                    // floating-point values while the money columns stay decimal(18,2). RothYear
                    // is varchar(4), DateOfPayment is datetime, and each of the two state slots
                    // pairs with a local slot whose Local name is varchar(11).
                    command.CommandText = "CREATE TABLE [" + tableName + "] ([RecordNumber] int not null identity(1,1), [PayerRecordNumber] int not null, [ParentId] varchar(40) null, [Id] varchar(40) null, [EntryDate] datetime null, [Account] varchar(20) null, [TinType] varchar(1) null, [Tin] varchar(100) null, [TinStatus] varchar(100) null, [Payee] varchar(40) null, [Payee2] varchar(40) null, [Addr] varchar(40) null, [Addr2] varchar(40) null, [City] varchar(30) null, [State] varchar(2) null, [Zip] varchar(10) null, [Email] varchar(255) null, [EmailSent] varchar(1) null, [EmailConfirmed] varchar(1) null, [NameControl] varchar(2) null, [Special] varchar(70) null, [TinNot] varchar(1) null, [Corrected] varchar(1) null, [EfileStatus] varchar(20) null, [EfileDate] datetime null, [InterfaceId] varchar(50) null, [EfileDescription] varchar(255) null, [BatchPrint] varchar(1) null, [Keywords] varchar(40) null, [Other] varchar(100) null, [GDist] decimal(18,2) null, [TaxAmt] decimal(18,2) null, [TaNotDet] varchar(1) null, [TotDist] varchar(1) null, [CapGain] decimal(18,2) null, [FedTax] decimal(18,2) null, [EEContrib] decimal(18,2) null, [ErSec] decimal(18,2) null, [Category] varchar(2) null, [IraSep] varchar(1) null, [OtherAmt] decimal(18,2) null, [OtherPerc] float null, [Perc] float null, [TotalEmpContrib] decimal(18,2) null, [Irr] decimal(18,2) null, [RothYear] varchar(4) null, [DateOfPayment] datetime null, [St1] varchar(2) null, [StDist1] decimal(18,2) null, [StTax1] decimal(18,2) null, [Local1] varchar(11) null, [LocalDist1] decimal(18,2) null, [LocalTax1] decimal(18,2) null, [St2] varchar(2) null, [StDist2] decimal(18,2) null, [StTax2] decimal(18,2) null, [Local2] varchar(11) null, [LocalDist2] decimal(18,2) null, [LocalTax2] decimal(18,2) null, [RowVersion] guid DEFAULT genGUID not null, Primary Key (RecordNumber))";
                    command.ExecuteNonQuery();

                    // For this table the constraint is named FK_1099Rs_Payers_PayerRecordNumber.
                    command.CommandText = "ALTER TABLE [" + tableName + "] ADD CONSTRAINT [FK_" + tableName + "_Payers_PayerRecordNumber] FOREIGN KEY ([PayerRecordNumber]) REFERENCES [Payers] ([RecordNumber])";
                    command.ExecuteNonQuery();
                }
            }
            else
            {
                // An existing 1099Rs missing all four shared columns receives four ALTER
                // statements in this order, each on its own command.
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
                if (FindColumnSchemaRow(columnsSchema, tableName, "EfileDescription") == null)
                {
                    using (var command = context.Database.Connection.CreateCommand())
                    {
                        command.CommandText = "ALTER TABLE [" + tableName + "] ADD [EfileDescription] varchar(255)";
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
        /// Brings the 5498SAs table in line with its entity: created with its payer foreign key
        /// when missing, otherwise given the columns that older databases lack; then its two
        /// lookup indexes.
        /// </summary>
        private void ValidateTable5498SAs(QuaveNixContext context, DataTable tablesSchema, DataTable columnsSchema, DataTable indexesSchema)
        {
            // 5498SAs uses the same shared columns and upgrade list as the other form tables.
            string tableName = "5498SAs";

            if (FindTableSchemaRow(tablesSchema, tableName) == null)
            {
                using (var command = context.Database.Connection.CreateCommand())
                {
                    // HSA, Archer and Medi are one-character flags. EmployeeMSA, the two MSA
                    // totals, MSARollover and FMV are decimal(18,2).
                    command.CommandText = "CREATE TABLE [" + tableName + "] ([RecordNumber] int not null identity(1,1), [PayerRecordNumber] int not null, [ParentId] varchar(40) null, [Id] varchar(40) null, [EntryDate] datetime null, [Account] varchar(20) null, [TinType] varchar(1) null, [Tin] varchar(100) null, [TinStatus] varchar(100) null, [Payee] varchar(40) null, [Payee2] varchar(40) null, [Addr] varchar(40) null, [Addr2] varchar(40) null, [City] varchar(30) null, [State] varchar(2) null, [Zip] varchar(10) null, [Email] varchar(255) null, [EmailSent] varchar(1) null, [EmailConfirmed] varchar(1) null, [NameControl] varchar(2) null, [Special] varchar(70) null, [TinNot] varchar(1) null, [Corrected] varchar(1) null, [EfileStatus] varchar(20) null, [EfileDate] datetime null, [InterfaceId] varchar(50) null, [EfileDescription] varchar(255) null, [BatchPrint] varchar(1) null, [Keywords] varchar(40) null, [Other] varchar(100) null, [EmployeeMSA] decimal(18,2) null, [TotalMSALastYr] decimal(18,2) null, [TotalMSAThisYr] decimal(18,2) null, [MSARollover] decimal(18,2) null, [FMV] decimal(18,2) null, [HSA] varchar(1) null, [Archer] varchar(1) null, [Medi] varchar(1) null, [RowVersion] guid DEFAULT genGUID not null, Primary Key (RecordNumber))";
                    command.ExecuteNonQuery();

                    // For this table the constraint is named FK_5498SAs_Payers_PayerRecordNumber.
                    command.CommandText = "ALTER TABLE [" + tableName + "] ADD CONSTRAINT [FK_" + tableName + "_Payers_PayerRecordNumber] FOREIGN KEY ([PayerRecordNumber]) REFERENCES [Payers] ([RecordNumber])";
                    command.ExecuteNonQuery();
                }
            }
            else
            {
                // Only the four shared columns are checked here; the MSA columns are never added
                // to an existing 5498SAs by this method.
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
                if (FindColumnSchemaRow(columnsSchema, tableName, "EfileDescription") == null)
                {
                    using (var command = context.Database.Connection.CreateCommand())
                    {
                        command.CommandText = "ALTER TABLE [" + tableName + "] ADD [EfileDescription] varchar(255)";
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
        /// Brings the W2s table in line with its entity: created with its payer foreign key
        /// when missing, otherwise given the columns that older databases lack; then its two
        /// lookup indexes.
        /// </summary>
        private void ValidateTableW2s(QuaveNixContext context, DataTable tablesSchema, DataTable columnsSchema, DataTable indexesSchema)
        {
            // The W2s table has the widest set of fixed slots among the form tables in this class:
            // four box pairs, four other pairs, two state slots and two local slots.
            string tableName = "W2s";

            if (FindTableSchemaRow(tablesSchema, tableName) == null)
            {
                using (var command = context.Database.Connection.CreateCommand())
                {
                    // The BoxCode/BoxAmt and OtherCode/OtherAmt pairs are fixed slots, four of
                    // each, so a fifth box code has no column to go to. BoxCode is varchar(2),
                    // OtherCode is varchar(15), and Loc1 and Loc2 are varchar(20). Stat, Deceased,
                    // LegRep, EMP942, PPlan, DefComp and SickPay are one-character flags.
                    command.CommandText = "CREATE TABLE [" + tableName + "] ([RecordNumber] int not null identity(1,1), [PayerRecordNumber] int not null, [ParentId] varchar(40) null, [Id] varchar(40) null, [EntryDate] datetime null, [Account] varchar(20) null, [TinType] varchar(1) null, [Tin] varchar(100) null, [TinStatus] varchar(100) null, [Payee] varchar(40) null, [Payee2] varchar(40) null, [Addr] varchar(40) null, [Addr2] varchar(40) null, [City] varchar(30) null, [State] varchar(2) null, [Zip] varchar(10) null, [Email] varchar(255) null, [EmailSent] varchar(1) null, [EmailConfirmed] varchar(1) null, [NameControl] varchar(2) null, [Special] varchar(70) null, [TinNot] varchar(1) null, [Corrected] varchar(1) null, [EfileStatus] varchar(20) null, [EfileDate] datetime null, [InterfaceId] varchar(50) null, [EfileDescription] varchar(255) null, [BatchPrint] varchar(1) null, [Keywords] varchar(40) null, [Other] varchar(100) null, [Stat] varchar(1) null, [Deceased] varchar(1) null, [LegRep] varchar(1) null, [EMP942] varchar(1) null, [PPlan] varchar(1) null, [DefComp] varchar(1) null, [SickPay] varchar(1) null, [AllocTip] decimal(18,2) null, [FedTax] decimal(18,2) null, [Wages] decimal(18,2) null, [SSTax] decimal(18,2) null, [SSWage] decimal(18,2) null, [SSTip] decimal(18,2) null, [MediWage] decimal(18,2) null, [MediTax] decimal(18,2) null, [NQP457] decimal(18,2) null, [NQPNon457] decimal(18,2) null, [DCB] decimal(18,2) null, [Fringe] decimal(18,2) null, [BoxCode1] varchar(2) null, [BoxAmt1] decimal(18,2) null, [BoxCode2] varchar(2) null, [BoxAmt2] decimal(18,2) null, [BoxCode3] varchar(2) null, [BoxAmt3] decimal(18,2) null, [BoxCode4] varchar(2) null, [BoxAmt4] decimal(18,2) null, [OtherCode1] varchar(15) null, [OtherAmt1] decimal(18,2) null, [OtherCode2] varchar(15) null, [OtherAmt2] decimal(18,2) null, [OtherCode3] varchar(15) null, [OtherAmt3] decimal(18,2) null, [OtherCode4] varchar(15) null, [OtherAmt4] decimal(18,2) null, [St1] varchar(2) null, [StWage1] decimal(18,2) null, [StTax1] decimal(18,2) null, [St2] varchar(2) null, [StWage2] decimal(18,2) null, [StTax2] decimal(18,2) null, [Loc1] varchar(20) null, [LocWage1] decimal(18,2) null, [LocTax1] decimal(18,2) null, [Loc2] varchar(20) null, [LocWage2] decimal(18,2) null, [LocTax2] decimal(18,2) null, [RowVersion] guid DEFAULT genGUID not null, Primary Key (RecordNumber))";
                    command.ExecuteNonQuery();

                    // For this table the constraint is named FK_W2s_Payers_PayerRecordNumber.
                    command.CommandText = "ALTER TABLE [" + tableName + "] ADD CONSTRAINT [FK_" + tableName + "_Payers_PayerRecordNumber] FOREIGN KEY ([PayerRecordNumber]) REFERENCES [Payers] ([RecordNumber])";
                    command.ExecuteNonQuery();
                }
            }
            else
            {
                // The four shared columns are checked in the same order here as in the other form
                // tables, and each one is added independently.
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
                if (FindColumnSchemaRow(columnsSchema, tableName, "EfileDescription") == null)
                {
                    using (var command = context.Database.Connection.CreateCommand())
                    {
                        command.CommandText = "ALTER TABLE [" + tableName + "] ADD [EfileDescription] varchar(255)";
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
        /// Brings the W2Gs table in line with its entity: created with its payer foreign key
        /// when missing, otherwise given the columns that older databases lack; then its two
        /// lookup indexes.
        /// </summary>
        private void ValidateTableW2Gs(QuaveNixContext context, DataTable tablesSchema, DataTable columnsSchema, DataTable indexesSchema)
        {
            // W2Gs follows the same create, upgrade and index steps as the form tables above.
            string tableName = "W2Gs";

            if (FindTableSchemaRow(tablesSchema, tableName) == null)
            {
                using (var command = context.Database.Connection.CreateCommand())
                {
                    // DateWon is datetime. Id1 and Id2 are varchar(15) text columns, separate from
                    // the shared Id column that IX_Id indexes. There is one state slot and one
                    // local slot.
                    command.CommandText = "CREATE TABLE [" + tableName + "] ([RecordNumber] int not null identity(1,1), [PayerRecordNumber] int not null, [ParentId] varchar(40) null, [Id] varchar(40) null, [EntryDate] datetime null, [Account] varchar(20) null, [TinType] varchar(1) null, [Tin] varchar(100) null, [TinStatus] varchar(100) null, [Payee] varchar(40) null, [Payee2] varchar(40) null, [Addr] varchar(40) null, [Addr2] varchar(40) null, [City] varchar(30) null, [State] varchar(2) null, [Zip] varchar(10) null, [Email] varchar(255) null, [EmailSent] varchar(1) null, [EmailConfirmed] varchar(1) null, [NameControl] varchar(2) null, [Special] varchar(70) null, [TinNot] varchar(1) null, [Corrected] varchar(1) null, [EfileStatus] varchar(20) null, [EfileDate] datetime null, [InterfaceId] varchar(50) null, [EfileDescription] varchar(255) null, [BatchPrint] varchar(1) null, [Keywords] varchar(40) null, [Other] varchar(100) null, [GProceeds] decimal(18,2) null, [DateWon] datetime null, [Wager] varchar(30) null, [OtherWager] varchar(30) null, [FedTax] decimal(18,2) null, [TransNum] varchar(15) null, [Race] varchar(5) null, [IdentWager] decimal(18,2) null, [Cashier] varchar(5) null, [Window] varchar(5) null, [Id1] varchar(15) null, [Id2] varchar(15) null, [St1] varchar(2) null, [StWinnings1] decimal(18,2) null, [StTax1] decimal(18,2) null, [LocalWinnings1] decimal(18,2) null, [LocalTax1] decimal(18,2) null, [Local1] varchar(11) null, [RowVersion] guid DEFAULT genGUID not null, Primary Key (RecordNumber))";
                    command.ExecuteNonQuery();

                    // For this table the constraint is named FK_W2Gs_Payers_PayerRecordNumber.
                    command.CommandText = "ALTER TABLE [" + tableName + "] ADD CONSTRAINT [FK_" + tableName + "_Payers_PayerRecordNumber] FOREIGN KEY ([PayerRecordNumber]) REFERENCES [Payers] ([RecordNumber])";
                    command.ExecuteNonQuery();
                }
            }
            else
            {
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
                if (FindColumnSchemaRow(columnsSchema, tableName, "EfileDescription") == null)
                {
                    using (var command = context.Database.Connection.CreateCommand())
                    {
                        command.CommandText = "ALTER TABLE [" + tableName + "] ADD [EfileDescription] varchar(255)";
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
            // IX_Id here covers only the shared Id column, not Id1 or Id2.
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
        /// Creates the Logs table when it is absent and otherwise leaves it as it is. Only
        /// tablesSchema is consulted, so no column or index check is made, and Logs has no foreign
        /// key to any other table.
        /// </summary>
        private void ValidateTableLogs(QuaveNixContext context, DataTable tablesSchema, DataTable columnsSchema, DataTable indexesSchema)
        {
            // Table: Logs
            if (FindTableSchemaRow(tablesSchema, "Logs") == null)
            {
                // Logs must be created before LogAttachments, which references it.
                using (DbCommand command = context.Database.Connection.CreateCommand())
                {
                    // RecordNumber is the identity primary key, and the other three data columns
                    // are nullable. An insert that supplies nothing still succeeds, because
                    // RowVersion gets its genGUID default.
                    command.CommandText = "CREATE TABLE [Logs] " +
                        "([RecordNumber] int not null identity(1, 1), " +
                        "[DateCreated] datetime null, " +
                        "[Description] text null, " +
                        "[Data] text null, " +
                        "[RowVersion] guid DEFAULT genGUID not null, " +
                        "Primary Key (RecordNumber))";
                    // A failure here stops InitializeDatabase before LogAttachments and everything
                    // after it.
                    command.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Creates the Transmit table when it is missing, or adds the interface columns an older
        /// table lacks.
        /// </summary>
        private void ValidateTableTransmit(QuaveNixContext context, DataTable tablesSchema, DataTable columnsSchema, DataTable indexesSchema)
        {
            // Table: Transmit
            if (FindTableSchemaRow(tablesSchema, "Transmit") == null)
            {
                // The create branch sends a single statement. Transmit gets no foreign key and no
                // index apart from the one its primary key brings.
                DbCommand command = context.Database.Connection.CreateCommand();
                // Interface, Interface1095 and TCC1095 are already in this definition, so a newly
                // created table never needs the else branch. TCC and TCC1042S are varchar(5) and
                // PIN is varchar(17).
                command.CommandText = "CREATE TABLE [Transmit] " +
                    "([RecordNumber] int not null identity(1, 1), " +
                    "[Company] varchar(80) null, " +
                    "[FileTo] varchar(250) null, " +
                    "[FilingType] varchar(1) null, " +
                    "[WhatToFile] varchar(20) null, " +
                    "[YearToFile] varchar(20) null, " +
                    "[BusinessSameAsPayer] varchar(1) null, " +
                    "[BusinessContact] varchar(40) null, " +
                    "[BusinessEmail] varchar(50) null, " +
                    "[Address] varchar(40) null, " +
                    "[City] varchar(30) null, " +
                    "[State] varchar(2) null, " +
                    "[Zip] varchar(10) null, " +
                    "[BusinessPhone] varchar(20) null, " +
                    "[BusinessPhoneExt] varchar(10) null, " +
                    "[BusinessCountryCode] varchar(50) null, " +
                    "[TransmitterSameAsPayer] varchar(1) null, " +
                    "[TransmitterContact] varchar(40) null, " +
                    "[Transmitter1] varchar(40) null, " +
                    "[Transmitter2] varchar(40) null, " +
                    "[TransmitterAddress] varchar(40) null, " +
                    "[TransmitterCity] varchar(30) null, " +
                    "[TransmitterState] varchar(2) null, " +
                    "[TransmitterZip] varchar(10) null, " +
                    "[TransmitterCountryCode] varchar(50) null, " +
                    "[TransmitterEIN] varchar(12) null, " +
                    "[Phone] varchar(20) null, " +
                    "[PhoneExt] varchar(10) null, " +
                    "[Fax] varchar(20) null, " +
                    "[TransmitterEMail] varchar(50) null, " +
                    "[ForeignCorp] varchar(1) null, " +
                    "[LastFilingYear] varchar(1) null, " +
                    "[RecipientStmtExt] varchar(1) null, " +
                    "[TCC] varchar(5) null, " +
                    "[TCC1042S] varchar(5) null, " +
                    "[PIN] varchar(17) null, " +
                    "[Resubmittal] varchar(20) null, " +
                    "[NotificationCode] varchar(1) null, " +
                    "[PreparerCode] varchar(1) null, " +
                    "[StateFiling] varchar(2) null, " +
                    "[Interface] varchar(20) null, " +
                    "[Interface1095] varchar(20) null, " +
                    "[TCC1095] varchar(5) null, " +
                    "[RowVersion] guid DEFAULT genGUID not null, " +
                    "Primary Key (RecordNumber))";
                command.ExecuteNonQuery();
            }
            else
            {
                // The upgrade branch checks only these three columns. Any other column in the
                // CREATE statement that an existing Transmit lacks is not added here.
                if (FindColumnSchemaRow(columnsSchema, "Transmit", "Interface") == null)
                {
                    using (var command = context.Database.Connection.CreateCommand())
                    {
                        // Interface is added as varchar(20), as in the CREATE statement.
                        command.CommandText = "ALTER TABLE [Transmit] ADD [Interface] varchar(20)";
                        command.ExecuteNonQuery();
                    }
                }
                if (FindColumnSchemaRow(columnsSchema, "Transmit", "Interface1095") == null)
                {
                    using (var command = context.Database.Connection.CreateCommand())
                    {
                        // Interface1095 matches Interface in size, varchar(20).
                        command.CommandText = "ALTER TABLE [Transmit] ADD [Interface1095] varchar(20)";
                        command.ExecuteNonQuery();
                    }
                }
                if (FindColumnSchemaRow(columnsSchema, "Transmit", "TCC1095") == null)
                {
                    using (var command = context.Database.Connection.CreateCommand())
                    {
                        // TCC1095 is varchar(5), the same as TCC and TCC1042S.
                        command.CommandText = "ALTER TABLE [Transmit] ADD [TCC1095] varchar(5)";
                        command.ExecuteNonQuery();
                    }
                }
            }
        }

        /// <summary>
        /// Creates EFiles when it is missing, or adds the service columns an older table lacks.
        /// Both EFilePayers and EFileAttachments reference it, so it must run before them.
        /// </summary>
        private void ValidateTableEFiles(QuaveNixContext context, DataTable tablesSchema, DataTable columnsSchema, DataTable indexesSchema)
        {
            // Table: EFiles
            if (FindTableSchemaRow(tablesSchema, "EFiles") == null)
            {
                // EFiles has no RowVersion column, unlike Payers, the form tables, Logs, Transmit
                // and Users, so its rows carry no generated guid.
                DbCommand command = context.Database.Connection.CreateCommand();
                // The text columns are long-text fields with no length limit, unlike the varchar
                // columns in the other tables.
                command.CommandText = "CREATE TABLE [EFiles] " +
                    "([RecordNumber] int not null identity(1, 1), " +
                    "[DateCreated] datetime null, " +
                    "[Description] text null, " +
                    "[Status] text null, " +
                    "[Data] text null, " +
                    "[Id] varchar(40) null, " +
                    "[Kind] varchar(20) null, " +
                    "[Interface] varchar(20) null, " +
                    "[InterfaceId] varchar(100) null, " +
                    "[OriginalId] varchar(100) null, " +
                    "[ReplacementId] varchar(100) null, " +
                    "[ContactEmail] varchar(255) null, " +
                    "[IsTest] varchar(1) null, " +
                    "[IsOriginal] varchar(1) null, " +
                    "[IsCorrection] varchar(1) null, " +
                    "[IsReplacement] varchar(1) null, " +
                    "[StatusDate] datetime null, " +
                    "[StatusDescription] text null, " +
                    "Primary Key (RecordNumber))";
                // Only RecordNumber is keyed. No index is created on Id, Kind or InterfaceId,
                // either here or in the upgrade branch.
                command.ExecuteNonQuery();
            }
            else
            {
                // Twelve columns are checked one by one. An existing EFiles table that has only
                // RecordNumber, DateCreated, Description, Status and Data receives twelve ALTER
                // statements on this start and none on the next.
                if (FindColumnSchemaRow(columnsSchema, "EFiles", "Id") == null)
                {
                    using (var command = context.Database.Connection.CreateCommand())
                    {
                        command.CommandText = "ALTER TABLE [EFiles] ADD [Id] varchar(40)";
                        command.ExecuteNonQuery();
                    }
                }
                if (FindColumnSchemaRow(columnsSchema, "EFiles", "Kind") == null)
                {
                    using (var command = context.Database.Connection.CreateCommand())
                    {
                        command.CommandText = "ALTER TABLE [EFiles] ADD [Kind] varchar(20)";
                        command.ExecuteNonQuery();
                    }
                }
                if (FindColumnSchemaRow(columnsSchema, "EFiles", "Interface") == null)
                {
                    using (var command = context.Database.Connection.CreateCommand())
                    {
                        command.CommandText = "ALTER TABLE [EFiles] ADD [Interface] varchar(20)";
                        command.ExecuteNonQuery();
                    }
                }
                // InterfaceId is varchar(100) here, while the form tables declare their own
                // InterfaceId as varchar(50).
                if (FindColumnSchemaRow(columnsSchema, "EFiles", "InterfaceId") == null)
                {
                    using (var command = context.Database.Connection.CreateCommand())
                    {
                        command.CommandText = "ALTER TABLE [EFiles] ADD [InterfaceId] varchar(100)";
                        command.ExecuteNonQuery();
                    }
                }
                // OriginalId and ReplacementId share InterfaceId's varchar(100) size in both the
                // CREATE and the ALTER.
                if (FindColumnSchemaRow(columnsSchema, "EFiles", "OriginalId") == null)
                {
                    using (var command = context.Database.Connection.CreateCommand())
                    {
                        command.CommandText = "ALTER TABLE [EFiles] ADD [OriginalId] varchar(100)";
                        command.ExecuteNonQuery();
                    }
                }
                if (FindColumnSchemaRow(columnsSchema, "EFiles", "ReplacementId") == null)
                {
                    using (var command = context.Database.Connection.CreateCommand())
                    {
                        command.CommandText = "ALTER TABLE [EFiles] ADD [ReplacementId] varchar(100)";
                        command.ExecuteNonQuery();
                    }
                }
                if (FindColumnSchemaRow(columnsSchema, "EFiles", "ContactEmail") == null)
                {
                    using (var command = context.Database.Connection.CreateCommand())
                    {
                        command.CommandText = "ALTER TABLE [EFiles] ADD [ContactEmail] varchar(255)";
                        command.ExecuteNonQuery();
                    }
                }
                // IsTest, IsOriginal, IsCorrection and IsReplacement are varchar(1), holding one
                // character each rather than a boolean type.
                if (FindColumnSchemaRow(columnsSchema, "EFiles", "IsTest") == null)
                {
                    using (var command = context.Database.Connection.CreateCommand())
                    {
                        command.CommandText = "ALTER TABLE [EFiles] ADD [IsTest] varchar(1)";
                        command.ExecuteNonQuery();
                    }
                }
                if (FindColumnSchemaRow(columnsSchema, "EFiles", "IsOriginal") == null)
                {
                    using (var command = context.Database.Connection.CreateCommand())
                    {
                        command.CommandText = "ALTER TABLE [EFiles] ADD [IsOriginal] varchar(1)";
                        command.ExecuteNonQuery();
                    }
                }
                if (FindColumnSchemaRow(columnsSchema, "EFiles", "IsCorrection") == null)
                {
                    using (var command = context.Database.Connection.CreateCommand())
                    {
                        command.CommandText = "ALTER TABLE [EFiles] ADD [IsCorrection] varchar(1)";
                        command.ExecuteNonQuery();
                    }
                }
                if (FindColumnSchemaRow(columnsSchema, "EFiles", "IsReplacement") == null)
                {
                    using (var command = context.Database.Connection.CreateCommand())
                    {
                        command.CommandText = "ALTER TABLE [EFiles] ADD [IsReplacement] varchar(1)";
                        command.ExecuteNonQuery();
                    }
                }
                if (FindColumnSchemaRow(columnsSchema, "EFiles", "StatusDate") == null)
                {
                    using (var command = context.Database.Connection.CreateCommand())
                    {
                        // StatusDate is datetime and StatusDescription is text with no declared
                        // length. Both are nullable, like every other added column.
                        command.CommandText = "ALTER TABLE [EFiles] ADD [StatusDate] datetime";
                        command.ExecuteNonQuery();
                    }
                }
                if (FindColumnSchemaRow(columnsSchema, "EFiles", "StatusDescription") == null)
                {
                    using (var command = context.Database.Connection.CreateCommand())
                    {
                        command.CommandText = "ALTER TABLE [EFiles] ADD [StatusDescription] text";
                        command.ExecuteNonQuery();
                    }
                }
            }
        }

        /// <summary>
        /// Creates EFilePayers, whose rows hang off an EFiles row through EFileRecordNumber.
        /// </summary>
        private void ValidateTableEFilePayers(QuaveNixContext context, DataTable tablesSchema, DataTable columnsSchema, DataTable indexesSchema)
        {
            // Table: EFilePayers
            if (FindTableSchemaRow(tablesSchema, "EFilePayers") == null)
            {
                // This command is not wrapped in a using block, so it is not disposed here. The
                // shared connection stays open either way.
                DbCommand command = context.Database.Connection.CreateCommand();
                // EFileRecordNumber is nullable, so a row may exist without an EFiles parent.
                // PayerRecordNumber has an index but no foreign key to Payers.
                command.CommandText = "CREATE TABLE [EFilePayers] " +
                    "([RecordNumber] int not null identity(1, 1), " +
                    "[EFileRecordNumber] int null, " +
                    "[PayerRecordNumber] int not null, " +
                    "[FileType] varchar(20) null, " +
                    "[Name] varchar(40) null, " +
                    "[Name2] varchar(40) null, " +
                    "[Address] varchar(40) null, " +
                    "[Address2] varchar(40) null, " +
                    "[City] varchar(30) null, " +
                    "[State] varchar(2) null, " +
                    "[Zip] varchar(10) null, " +
                    "[Ein] varchar(100) null, " +
                    "[NumberOfPayees] int null, " +
                    "[InterfaceId] varchar(100) null, " +
                    "[Status] varchar(50) null, " +
                    "[StatusDescription] text null, " +
                    "Primary Key (RecordNumber))";
                // The create branch sends four statements on one command: the table, two indexes
                // and the foreign key. If any of them throws, the ones after it are skipped.
                // Because the table then exists, the next start's snapshot shows it and takes the
                // else branch, which never creates indexes or constraints.
                command.ExecuteNonQuery();

                // The index on EFileRecordNumber supports finding all payer rows of one EFiles
                // row.
                command.CommandText = "CREATE INDEX [IX_EFileRecordNumber] ON [EFilePayers] ([EFileRecordNumber])";
                command.ExecuteNonQuery();

                command.CommandText = "CREATE INDEX [IX_PayerRecordNumber] ON [EFilePayers] ([PayerRecordNumber])";
                command.ExecuteNonQuery();

                // EFiles must already exist. ValidateTableEFiles is called just before this
                // method.
                command.CommandText = "ALTER TABLE [EFilePayers] ADD CONSTRAINT [FK_EFilePayers_EFiles_EFileRecordNumber] " +
                    "FOREIGN KEY ([EFileRecordNumber]) REFERENCES [EFiles] ([RecordNumber])";
                // The constraint name FK_EFilePayers_EFiles_EFileRecordNumber follows the same
                // FK_child_parent_column pattern as the form tables.
                command.ExecuteNonQuery();
            }
            else
            {
                // The upgrade branch adds only these four columns. It checks neither index nor
                // constraint, so an existing table keeps whatever keys its create branch produced.
                if (FindColumnSchemaRow(columnsSchema, "EFilePayers", "NumberOfPayees") == null)
                {
                    using (var command = context.Database.Connection.CreateCommand())
                    {
                        // NumberOfPayees is int, so counts up to 2,147,483,647 fit, whereas
                        // PayeeCount in Payers is declared float.
                        command.CommandText = "ALTER TABLE [EFilePayers] ADD [NumberOfPayees] int";
                        command.ExecuteNonQuery();
                    }
                }
                if (FindColumnSchemaRow(columnsSchema, "EFilePayers", "InterfaceId") == null)
                {
                    using (var command = context.Database.Connection.CreateCommand())
                    {
                        command.CommandText = "ALTER TABLE [EFilePayers] ADD [InterfaceId] varchar(100)";
                        command.ExecuteNonQuery();
                    }
                }
                if (FindColumnSchemaRow(columnsSchema, "EFilePayers", "Status") == null)
                {
                    using (var command = context.Database.Connection.CreateCommand())
                    {
                        command.CommandText = "ALTER TABLE [EFilePayers] ADD [Status] varchar(50)";
                        command.ExecuteNonQuery();
                    }
                }
                if (FindColumnSchemaRow(columnsSchema, "EFilePayers", "StatusDescription") == null)
                {
                    using (var command = context.Database.Connection.CreateCommand())
                    {
                        command.CommandText = "ALTER TABLE [EFilePayers] ADD [StatusDescription] text";
                        command.ExecuteNonQuery();
                    }
                }
            }
        }

        /// <summary>
        /// Creates EFilePayees, whose rows hang off an EFilePayers row.
        /// </summary>
        private void ValidateTableEFilePayees(QuaveNixContext context, DataTable tablesSchema, DataTable columnsSchema, DataTable indexesSchema)
        {
            // Table: EFilePayees
            if (FindTableSchemaRow(tablesSchema, "EFilePayees") == null)
            {
                // There is no else branch, so an existing EFilePayees table is never altered by
                // this method.
                DbCommand command = context.Database.Connection.CreateCommand();
                // Both key columns are nullable. PayeeRecordNumber has an index but no constraint,
                // since payee rows live in several different form tables.
                command.CommandText = "CREATE TABLE [EFilePayees] " +
                    "([RecordNumber] int not null identity(1, 1), " +
                    "[EFilePayerRecordNumber] int null, " +
                    "[PayeeRecordNumber] int null, " +
                    "[Tin] varchar(100) null, " +
                    "[Name] varchar(40) null, " +
                    "[Name2] varchar(40) null, " +
                    "[Address] varchar(40) null, " +
                    "[Address2] varchar(40) null, " +
                    "[City] varchar(30) null, " +
                    "[State] varchar(2) null, " +
                    "[Zip] varchar(10) null, " +
                    "Primary Key (RecordNumber))";
                command.ExecuteNonQuery();

                // Both indexes are created before the constraint, all on one command. A failure
                // part-way through leaves the table with whatever was created before it, and later
                // starts do not revisit the table.
                command.CommandText = "CREATE INDEX [IX_EFilePayerRecordNumber] ON [EFilePayees] ([EFilePayerRecordNumber])";
                command.ExecuteNonQuery();

                command.CommandText = "CREATE INDEX [IX_PayeeRecordNumber] ON [EFilePayees] ([PayeeRecordNumber])";
                command.ExecuteNonQuery();

                // EFilePayers must already exist, so this method runs after
                // ValidateTableEFilePayers.
                command.CommandText = "ALTER TABLE [EFilePayees] ADD CONSTRAINT [FK_EFilePayees_EFilePayers_EFilePayerRecordNumber] " +
                    "FOREIGN KEY ([EFilePayerRecordNumber]) REFERENCES [EFilePayers] ([RecordNumber])";
                // The constraint name is FK_EFilePayees_EFilePayers_EFilePayerRecordNumber. It is
                // the only constraint on this table.
                command.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Creates EFileAttachments, whose binary Data column is stored as an image type.
        /// </summary>
        private void ValidateTableEFileAttachments(QuaveNixContext context, DataTable tablesSchema, DataTable columnsSchema, DataTable indexesSchema)
        {
            // Table: EFileAttachments
            if (FindTableSchemaRow(tablesSchema, "EFileAttachments") == null)
            {
                // Three statements run on one command: the table, a single index and the foreign
                // key. OriginalFilename and Kind are text with no length cap.
                DbCommand command = context.Database.Connection.CreateCommand();
                command.CommandText = "CREATE TABLE [EFileAttachments] " +
                    "([RecordNumber] int not null identity(1, 1), " +
                    "[EFileActivityRecordNumber] int null, " +
                    "[EFilePayerRecordNumber] int null, " +
                    "[OriginalFilename] text null, " +
                    "[Kind] text null, " +
                    "[Data] image null, " +
                    "Primary Key (RecordNumber))";
                command.ExecuteNonQuery();

                // Only EFileActivityRecordNumber is indexed. EFilePayerRecordNumber gets neither
                // an index nor a constraint, in the create branch or in the upgrade branch.
                command.CommandText = "CREATE INDEX [IX_EFileActivityRecordNumber] ON [EFileAttachments] ([EFileActivityRecordNumber])";
                command.ExecuteNonQuery();

                // The column is named EFileActivityRecordNumber, but it references
                // EFiles.RecordNumber. EFiles must exist first.
                command.CommandText = "ALTER TABLE [EFileAttachments] ADD CONSTRAINT [FK_EFileAttachments_EFiles_EFileActivityRecordNumber] " +
                    "FOREIGN KEY ([EFileActivityRecordNumber]) REFERENCES [EFiles] ([RecordNumber])";
                command.ExecuteNonQuery();
            }
            else
            {
                // This is the only column an existing EFileAttachments is checked for. It is added
                // as a nullable int, matching the CREATE statement, so attachments already stored
                // read null for it.
                if (FindColumnSchemaRow(columnsSchema, "EFileAttachments", "EFilePayerRecordNumber") == null)
                {
                    using (var command = context.Database.Connection.CreateCommand())
                    {
                        command.CommandText = "ALTER TABLE [EFileAttachments] ADD [EFilePayerRecordNumber] int";
                        command.ExecuteNonQuery();
                    }
                }
            }
        }

        /// <summary>
        /// Creates Users, or adds the Email column to an existing Users table that lacks it.
        /// </summary>
        private void ValidateTableUsers(QuaveNixContext context, DataTable tablesSchema, DataTable columnsSchema, DataTable indexesSchema)
        {
            // Table: Users
            if (FindTableSchemaRow(tablesSchema, "Users") == null)
            {
                // UserName and UserPassword are both varchar(20), which caps each at 20
                // characters. IsAdmin, ActiveStatus and the Can flags, together with MaskView, are
                // one-character columns.
                DbCommand command = context.Database.Connection.CreateCommand();
                // Email is already part of this definition, so a new table skips the upgrade
                // branch.
                command.CommandText = "CREATE TABLE [Users] " +
                    "([RecordNumber] int not null identity(1, 1), " +
                    "[UserName] varchar(20) null, " +
                    "[UserPassword] varchar(20) null, " +
                    "[IsAdmin] varchar(1) null, " +
                    "[ActiveStatus] varchar(1) null, " +
                    "[CanAdd] varchar(1) null, " +
                    "[CanEdit] varchar(1) null, " +
                    "[CanDelete] varchar(1) null, " +
                    "[CanPrint] varchar(1) null, " +
                    "[CanReport] varchar(1) null, " +
                    "[MaskView] varchar(1) null, " +
                    "[RowVersion] guid DEFAULT genGUID not null, " +
                    "[Email] varchar(255) null, " +
                    "Primary Key (RecordNumber))";
                // Users has no foreign key and no index other than its primary key.
                command.ExecuteNonQuery();
            }
            else if (FindColumnSchemaRow(columnsSchema, "Users", "Email") == null)
            {
                // Email is the only column checked. Any other column that an existing Users table
                // lacks is not added by this method.
                using (DbCommand command = context.Database.Connection.CreateCommand())
                {
                    // The column is added as nullable, so existing users read back null for Email.
                    command.CommandText = "ALTER TABLE [Users] ADD [Email] varchar(255)";
                    command.ExecuteNonQuery();
                }
            }
        }
    }
}
