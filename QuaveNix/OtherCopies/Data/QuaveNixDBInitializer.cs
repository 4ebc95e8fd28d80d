/*
 * Builds and upgrades the application's database schema by sending raw SQL over the context's own
 * connection. InitializeDatabase passes the connection's data source to
 * QuaveNixContext.CreateDatabase, opens the connection if it is closed, and then calls one
 * validator per table in a fixed order. Each validator reads the Columns schema for its table.
 * When no rows come back it runs CREATE TABLE and, for most child tables, an index and a foreign
 * key; a few validators instead add one missing column to an older table. Parents are validated
 * before children, and Metadata before Payers, because the seed step tests whether Payers exists.
 */
using System;
using System.Data.Common;
using System.Data;
using System.Data.Entity;
using System.Windows;

namespace QuaveNix.Data
{
    /// <summary>
    /// EF6 runs InitializeDatabase with a context instance through the
    /// IDatabaseInitializer&lt;QuaveNixContext&gt; interface. The class keeps no fields, so nothing
    /// carries over between runs and each call rediscovers the schema from the database itself.
    /// Against a database that already has every table and every column checked here, a run issues
    /// only schema queries and no DDL, so calling it again changes nothing.
    /// </summary>
    public class QuaveNixDBInitializer : IDatabaseInitializer<QuaveNixContext>
    {
        /// <summary>
        /// Drives the whole setup. It runs CreateDatabase, opens the connection, and then calls the
        /// validators one after another on that same open connection. Outside the Metadata seed
        /// nothing catches an exception. Any exception from a validator therefore leaves this
        /// method at once, and tables later in the list are not checked in that run. The next run
        /// starts again from the top and skips whatever already exists.
        /// </summary>
        public void InitializeDatabase(QuaveNixContext context)
        {
            // Only the DataSource of the context's connection is passed, so CreateDatabase works
            // from that value rather than from the context. It is called before the connection is
            // opened below.
            QuaveNixContext.CreateDatabase(context.Database.Connection.DataSource);

            // Schema queries and commands on a DbConnection need an open connection. The
            // connection is opened here once, if EF handed it over closed, and every validator
            // then shares it. Nothing later in this class closes it, so the connection is still
            // open when InitializeDatabase returns.
            if (context.Database.Connection.State != ConnectionState.Open)
            {
                context.Database.Connection.Open();
            }

            // Metadata runs first because its seed step decides whether the database is new by
            // checking whether Payers exists. If this call moved below ValidateTablePayers, that
            // check would always find Payers and the seed rows would never be written.
            ValidateTableMetadata(context);
            // Payers has to exist before the form tables below are created. Most of them end with
            // an ALTER TABLE that adds a foreign key to Payers(RecordNumber), and that statement
            // cannot succeed while Payers is absent.
            ValidateTablePayers(context);
            // The form validators from here down to W2Gs reference only Payers and none of each
            // other, so their order among themselves can change freely. Each of them has to stay
            // below the Payers call.
            ValidateTable1042Ss(context);
            ValidateTable1097BTCs(context);
            ValidateTable1098(context);
            ValidateTable1098Cs(context);
            ValidateTable1098Es(context);
            ValidateTable1098Fs(context);
            ValidateTable1098Qs(context);
            ValidateTable1098Ts(context);
            ValidateTable1099As(context);
            ValidateTable1099Bs(context);
            ValidateTable1099Cs(context);
            ValidateTable1099CAPs(context);
            ValidateTable1099DIVs(context);
            ValidateTable1099Gs(context);
            ValidateTable1099INTs(context);
            ValidateTable1099Ks(context);
            ValidateTable1099LSs(context);
            ValidateTable1099LTCs(context);
            ValidateTable1099MISCs(context);
            ValidateTable1099NECs(context);
            ValidateTable1099OIDs(context);
            ValidateTable1099PATRs(context);
            ValidateTable1099Qs(context);
            ValidateTable1099Rs(context);
            ValidateTable1099Ss(context);
            ValidateTable1099SAs(context);
            ValidateTable1099SBs(context);
            ValidateTable3921s(context);
            ValidateTable3922s(context);
            ValidateTable5498s(context);
            ValidateTable5498ESAs(context);
            ValidateTable5498SAs(context);
            ValidateTableW2s(context);
            ValidateTableW2Gs(context);

            // Logs precedes LogAttachments because the attachments table adds a foreign key to
            // Logs(RecordNumber). Reversing the two calls would make that constraint refer to a
            // table that does not exist yet.
            ValidateTableLogs(context);
            ValidateTableLogAttachments(context);

            // Transmit declares no foreign key, and no table created in this class points at it,
            // so its place in the sequence does not matter.
            ValidateTableTransmit(context);

            // EFiles must come before EFilePayers and EFileAttachments, because both of them add a
            // constraint that references EFiles(RecordNumber).
            ValidateTableEFiles(context);
            // EFilePayers sits between EFiles, which its constraint needs, and EFilePayees, whose
            // constraint references EFilePayers(RecordNumber).
            ValidateTableEFilePayers(context);
            ValidateTableEFilePayees(context);
            // EFileAttachments depends only on EFiles, so it can run anywhere after the EFiles
            // call.
            ValidateTableEFileAttachments(context);

            // Users stands alone with no foreign keys. It is reached only if every validator above
            // finished without throwing.
            ValidateTableUsers(context);
        }

        /// <summary>
        /// Looks up one column in a table returned by GetSchema("Columns") and returns its schema
        /// row, or null when the table has no such column. It filters on COLUMN_NAME, the field
        /// that collection uses for each column's name. The callers only compare the result with
        /// null to decide whether to run an ALTER TABLE that adds the column.
        /// </summary>
        private DataRow FindSchemaRow(DataTable schema, string columnName)
        {
            // AsDataView gives a view whose RowFilter can change without altering the DataTable
            // itself. The schema the caller passes in keeps all its rows and can be reused after
            // this call.
            var dv = schema.AsDataView();
            // The name is placed between single quotes in the filter expression without escaping,
            // so callers must pass a literal name that contains no quote character. Every caller
            // here passes a fixed name such as QOF or Email.
            dv.RowFilter = string.Format("COLUMN_NAME = '{0}'", columnName);
            // Only the first matching row is returned. Because the callers test only for null,
            // which row comes first does not affect their behaviour.
            if (dv.Count > 0)
            {
                return dv[0].Row;
            }

            // A null result means the column is missing. Each caller treats that as the signal to
            // add the column with ALTER TABLE.
            return null;
        }

        /// <summary>
        /// Creates the key/value Metadata table when the Columns schema has no rows for it. On a
        /// database that has no Payers table yet, it also writes two seed rows. The seed step does
        /// not depend on whether Metadata was just created. It runs on any call where Payers is
        /// absent, including a database where Metadata survived but Payers did not.
        /// </summary>
        private void ValidateTableMetadata(QuaveNixContext context)
        {
            // Table: Metadata
            if (context.Database.Connection.GetSchema("Columns", new[] { null, null, "Metadata" }).Rows.Count == 0)
            {
                // Key is varchar(50), so any key written to Metadata must fit in 50 characters.
                // Value is declared as text and has no length bound in this statement.
                using (var command = context.Database.Connection.CreateCommand())
                {
                    command.CommandText = "CREATE TABLE [Metadata] ([Key] varchar(50) not null PRIMARY KEY, [Value] text)"; // Key is PK
                    command.ExecuteNonQuery();
                }
            }

            // The seed test uses the Tables collection for Payers rather than the Columns
            // collection used elsewhere. On a first run Payers does not exist yet, because
            // ValidateTablePayers runs after this method, so both rows are inserted.
            try
            {
                if (context.Database.Connection.GetSchema("Tables", new[] { null, null, "Payers" }).Rows.Count == 0)
                {
                    using (var command = context.Database.Connection.CreateCommand())
                    {
                        // Both inserts share one command by swapping CommandText. If Payers is
                        // missing but Metadata already holds these keys, the primary key rejects
                        // the first insert. The empty catch then swallows that exception, so the
                        // second insert is skipped as well and initialization continues.
                        command.CommandText = "INSERT INTO Metadata ([Key], [Value]) VALUES (\"Year\", \"2020\")";
                        command.ExecuteNonQuery();
                        // String interpolation formats DateTime.Now with the current culture. The
                        // stored DateCreated text therefore follows the regional settings of the
                        // machine that ran this code, and anything reading it back has to parse it
                        // with a compatible format.
                        command.CommandText = $"INSERT INTO Metadata ([Key], [Value]) VALUES (\"DateCreated\", \"{DateTime.Now}\")";
                        command.ExecuteNonQuery();
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// Creates the Payers table when the Columns schema lists nothing for it. This validator
        /// has no upgrade branch, so an existing Payers table is never altered. A column added to
        /// this CREATE statement reaches new databases only, unless a FindSchemaRow check with an
        /// ALTER TABLE is added beside it, as the 1042Ss validator does.
        /// </summary>
        private void ValidateTablePayers(QuaveNixContext context)
        {
            // Table: Payers
            if (context.Database.Connection.GetSchema("Columns", new[] { null, null, "Payers" }).Rows.Count == 0)
            {
                // The using block disposes the command when the block ends, even if
                // ExecuteNonQuery throws. RecordNumber is an identity column that starts at 1,
                // steps by 1 and is the primary key. The form tables store this number in
                // PayerRecordNumber to tie each form row to its payer.
                using (DbCommand command = context.Database.Connection.CreateCommand())
                {
                    // The statement is a single string built from fragments. Each fragment must
                    // end with a comma so the next column follows, and the last one closes the
                    // list with the primary key clause. Amt1 to Amt50 are decimal(18,2), with 16
                    // digits before the point and 2 after, so the largest value is
                    // 9999999999999999.99. State1 to State60 pair with StateNum1 to StateNum60.
                    // PayeeCount and AmtTIN are float, an approximate type, unlike the decimal
                    // amounts.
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

                    // One statement creates the whole table. Payers references no other table, so
                    // no index or constraint statements follow. The child tables' constraints
                    // point at its RecordNumber primary key.
                    command.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Creates 1042Ss with its payer index and foreign key when the table is missing. Otherwise
        /// it upgrades an older table by adding AmendmentNumber if that column is absent. The
        /// Columns schema is fetched once into a local, so the same rows serve both the existence
        /// test and the column lookup.
        /// </summary>
        private void ValidateTable1042Ss(QuaveNixContext context)
        {
            // Table: 1042Ss
            var schema1042Ss = context.Database.Connection.GetSchema("Columns", new[] { null, null, "1042Ss" });
            // Zero rows is read as "table absent". The Columns collection returns one row per
            // column of the named table, so any existing table yields at least one row.
            if (schema1042Ss.Rows.Count == 0)
            {
                using (DbCommand command = context.Database.Connection.CreateCommand())
                {
                    // AmendmentNumber comes right after RowVersion, at the end of the column list.
                    // A fresh table and an upgraded one therefore both end with this column. Any
                    // new column added to this statement also needs its own FindSchemaRow branch
                    // below, or existing databases never receive it.
                    command.CommandText = "CREATE TABLE [1042Ss] " +
                        "([RecordNumber] int not null identity(1, 1), " +
                        "[PayerRecordNumber] int not null, " +
                        "[Id] varchar(40) null, " +
                        "[EntryDate] datetime null, " +
                        "[Account] varchar(20) null, " +
                        "[TinType] varchar(1) null, " +
                        "[Tin] varchar(100) null, " +
                        "[Payee] varchar(40) null, " +
                        "[Payee2] varchar(40) null, " +
                        "[Addr] varchar(40) null, " +
                        "[Addr2] varchar(40) null, " +
                        "[City] varchar(30) null, " +
                        "[State] varchar(2) null, " +
                        "[Zip] varchar(10) null, " +
                        "[Email] varchar(255) null, " +
                        "[EmailSent] varchar(1)  null, " +
                        "[EmailConfirmed] varchar(1) null, " +
                        "[NameControl] varchar(2) null, " +
                        "[Special] varchar(70) null, " +
                        "[TinNot] varchar(1) null, " +
                        "[Corrected] varchar(1) null, " +
                        "[EfileStatus] varchar(20) null, " +
                        "[EfileDate] datetime null, " +
                        "[BatchPrint] varchar(1) null, " +
                        "[Keywords] varchar(40) null, " +
                        "[Other] varchar(100) null, " +
                        "[UniqueFormId] varchar(10) null, " +
                        "[TinTypeQEIN] varchar(1) null, " +
                        "[TinNotAvail] varchar(1) null, " +
                        "[IncomeCode] varchar(50) null, " +
                        "[GrossIncome] decimal(18,2) null, " +
                        "[ExceptionCode3] varchar(20) null, " +
                        "[ExceptionCode4] varchar(20) null, " +
                        "[TaxRate3] float null, " +
                        "[TaxRate4] float null, " +
                        "[Withholding] decimal(18,2) null, " +
                        "[NetIncome] decimal(18,2) null, " +
                        "[FedTax] decimal(18,2) null, " +
                        "[NotDepositedUnderEscrow] varchar(1) null, " +
                        "[WithholdingSubsequentYear] varchar(1) null, " +
                        "[OtherAgents] decimal(18,2) null, " +
                        "[TaxAssumedByAgents] decimal(18,2) null, " +
                        "[TotalWithholding] decimal(18,2) null, " +
                        "[AmountRepaid] decimal(18,2) null, " +
                        "[TaxInd] varchar(50) null, " +
                        "[RecipientCode3] varchar(50) null, " +
                        "[RecipientCode4] varchar(50) null, " +
                        "[CountryCode] varchar(50) null, " +
                        "[RecipCountryCode] varchar(50) null, " +
                        "[RecipGIIN] varchar(20) null, " +
                        "[RecipForeignTin] varchar(25) null, " +
                        "[LOBCode] varchar(50) null, " +
                        "[RecipDOB] varchar(12) null, " +
                        "[WHAgentName] varchar(40) null, " +
                        "[WHAgentEIN] varchar(12) null, " +
                        "[PayerNameDiff] varchar(40) null, " +
                        "[PayerTinDiff] varchar(11) null, " +
                        "[PayerGiinDiff] varchar(20) null, " +
                        "[PayerStatusCode3] varchar(50) null, " +
                        "[PayerStatusCode4] varchar(50) null, " +
                        "[StateName1] varchar(2) null, " +
                        "[StateIncTax1] decimal(18,2) null, " +
                        "[NQITIN] varchar(12) null, " +
                        "[NQIStatusCode3] varchar(50) null, " +
                        "[NQIStatusCode4] varchar(50) null, " +
                        "[NQIGIIN] varchar(20) null, " +
                        "[NQICountryCode1] varchar(50) null, " +
                        "[NQICountryCodeLiveIn] varchar(50) null, " +
                        "[NQIForeignTin] varchar(25) null, " +
                        "[NQIName1] varchar(40) null, " +
                        "[NQIName2] varchar(40) null, " +
                        "[NQIAddress] varchar(40) null, " +
                        "[NQIAddress2] varchar(40) null, " +
                        "[NQICity] varchar(30) null, " +
                        "[NQIState] varchar(2) null, " +
                        "[NQIZip] varchar(10) null, " +
                        "[RowVersion] guid DEFAULT genGUID not null, " +
                        "[AmendmentNumber] varchar(1) null, " +
                        "Primary Key (RecordNumber))";
                    // The CREATE has to run first, because the index and the constraint below name
                    // the table and fail if it does not exist.
                    command.ExecuteNonQuery();

                    // This reuses the command by replacing its CommandText. The index covers
                    // PayerRecordNumber, the column that the constraint below ties to Payers. No
                    // transaction is started in this method. If a statement after the CREATE
                    // throws and the table remains, the next run sees its columns and skips both
                    // the index and the constraint.
                    command.CommandText = "CREATE INDEX [IX_PayerRecordNumber] ON [1042Ss] ([PayerRecordNumber])";
                    command.ExecuteNonQuery();

                    // PayerRecordNumber is declared not null, and this constraint also requires it
                    // to match an existing Payers.RecordNumber. Inserts with an unknown payer
                    // number are rejected, and a plain foreign key like this one blocks deleting a
                    // payer that still has rows here.
                    command.CommandText = "ALTER TABLE [1042Ss] ADD CONSTRAINT [FK_1042Ss_Payers_PayerRecordNumber] " +
                        "FOREIGN KEY ([PayerRecordNumber]) REFERENCES [Payers] ([RecordNumber])";
                    command.ExecuteNonQuery();
                }
            }
            else if (FindSchemaRow(schema1042Ss, "AmendmentNumber") == null)
            {
                // This branch is reached only when the table already exists. A table created in
                // the branch above already has AmendmentNumber, so this ALTER runs at most once
                // per database: the first time an older table is found without the column.
                using (DbCommand command = context.Database.Connection.CreateCommand())
                {
                    // The column is added as varchar(1), the same width as in the CREATE
                    // statement, so upgraded and freshly created tables accept the same values.
                    command.CommandText = "ALTER TABLE [1042Ss] ADD [AmendmentNumber] varchar(1)";
                    command.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Creates 1097BTCs with its payer index and foreign key when the Columns schema lists
        /// nothing for it. No column-level upgrade exists here, so an existing 1097BTCs table keeps
        /// the columns it was created with.
        /// </summary>
        private void ValidateTable1097BTCs(QuaveNixContext context)
        {
            // Table: 1097BTCs
            if (context.Database.Connection.GetSchema("Columns", new[] { null, null, "1097BTCs" }).Rows.Count == 0)
            {
                using (DbCommand command = context.Database.Connection.CreateCommand())
                {
                    // PayerRecordNumber through Other form the same leading block, with the same
                    // types, that the other form tables start with. Zip as varchar(10) fits a
                    // value like 12345-6789 exactly. Amt1 to Amt12 are decimal(18,2), and Comments
                    // holds at most 30 characters.
                    command.CommandText = "CREATE TABLE [1097BTCs] " +
                        "([RecordNumber] int not null identity(1, 1), " +
                        "[PayerRecordNumber] int not null, " +
                        "[Id] varchar(40) null, " +
                        "[EntryDate] datetime null, " +
                        "[Account] varchar(20) null, " +
                        "[TinType] varchar(1) null, " +
                        "[Tin] varchar(100) null, " +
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
                        "[BatchPrint] varchar(1) null, " +
                        "[Keywords] varchar(40) null, " +
                        "[Other] varchar(100) null, " +
                        "[Issuer] varchar(1) null, " +
                        "[TotalAggregate] decimal(18,2) null, " +
                        "[Code] varchar(40) null, " +
                        "[UniqueId] varchar(40) null, " +
                        "[BondType] varchar(40) null, " +
                        "[Amt1] decimal(18,2) null, " +
                        "[Amt2] decimal(18,2) null, " +
                        "[Amt3] decimal(18,2) null, " +
                        "[Amt4] decimal(18,2) null, " +
                        "[Amt5] decimal(18,2) null, " +
                        "[Amt6] decimal(18,2) null, " +
                        "[Amt7] decimal(18,2) null, " +
                        "[Amt8] decimal(18,2) null, " +
                        "[Amt9] decimal(18,2) null, " +
                        "[Amt10] decimal(18,2) null, " +
                        "[Amt11] decimal(18,2) null, " +
                        "[Amt12] decimal(18,2) null, " +
                        "[Comments] varchar(30) null, " +
                        "[RowVersion] guid DEFAULT genGUID not null, " +
                        "Primary Key (RecordNumber))";
                    command.ExecuteNonQuery();

                    command.CommandText = "CREATE INDEX [IX_PayerRecordNumber] ON [1097BTCs] ([PayerRecordNumber])";
                    command.ExecuteNonQuery();

                    // The constraint is added with a separate ALTER TABLE after the table and its
                    // index exist. It needs Payers to be present already, which the call order in
                    // InitializeDatabase provides.
                    command.CommandText = "ALTER TABLE [1097BTCs] ADD CONSTRAINT [FK_1097BTCs_Payers_PayerRecordNumber] " +
                        "FOREIGN KEY ([PayerRecordNumber]) REFERENCES [Payers] ([RecordNumber])";
                    command.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Creates the 1098s table when it is missing and has no upgrade branch. Apart from the
        /// shared leading block, its columns are mortgage-style amounts and dates: decimal(18,2)
        /// amounts, datetime dates, and a float count in NumProp.
        /// </summary>
        private void ValidateTable1098(QuaveNixContext context)
        {
            // Table: 1098s
            if (context.Database.Connection.GetSchema("Columns", new[] { null, null, "1098s" }).Rows.Count == 0)
            {
                using (DbCommand command = context.Database.Connection.CreateCommand())
                {
                    // Optional holds at most 67 characters, and PropAddress at most 100.
                    // BorrowerAddressSame is a one-character flag, like the other varchar(1)
                    // columns in these tables.
                    command.CommandText = "CREATE TABLE [1098s] " +
                        "([RecordNumber] int not null identity(1, 1), " +
                        "[PayerRecordNumber] int not null, " +
                        "[Id] varchar(40) null, " +
                        "[EntryDate] datetime null, " +
                        "[Account] varchar(20) null, " +
                        "[TinType] varchar(1) null, " +
                        "[Tin] varchar(100) null, " +
                        "[Payee] varchar(40) null, " +
                        "[Payee2] varchar(40) null, " +
                        "[Addr] varchar(40) null, " +
                        "[Addr2] varchar(40) null, " +
                        "[City] varchar(30) null, " +
                        "[State] varchar(2) null, " +
                        "[Zip] varchar(10) null, " +
                        "[Email] varchar(255) null, " +
                        "[EmailSent] varchar(1)  null, " +
                        "[EmailConfirmed] varchar(1) null, " +
                        "[NameControl] varchar(2) null, " +
                        "[Special] varchar(70) null, " +
                        "[TinNot] varchar(1) null, " +
                        "[Corrected] varchar(1) null, " +
                        "[EfileStatus] varchar(20) null, " +
                        "[EfileDate] datetime null, " +
                        "[BatchPrint] varchar(1) null, " +
                        "[Keywords] varchar(40) null, " +
                        "[Other] varchar(100) null, " +
                        "[MInt] decimal(18,2) null, " +
                        "[OutstandingMtg] decimal(18,2) null, " +
                        "[MtgDate] datetime null, " +
                        "[Refund] decimal(18,2) null, " +
                        "[InsPrem] decimal(18,2) null, " +
                        "[Points] decimal(18,2) null, " +
                        "[BorrowerAddressSame] varchar(1) null, " +
                        "[PropAddress] varchar(100) null, " +
                        "[MtgAcquisistionDate] datetime null, " +
                        "[Optional] varchar(67) null, " +
                        "[NumProp] float null, " +
                        "[RowVersion] guid DEFAULT genGUID not null, " +
                        "Primary Key (RecordNumber))";
                    command.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Creates 1098Cs with its index and payer foreign key when the Columns schema has no rows
        /// for it. There is no upgrade path for existing tables.
        /// </summary>
        private void ValidateTable1098Cs(QuaveNixContext context)
        {
            // Table: 1098Cs
            if (context.Database.Connection.GetSchema("Columns", new[] { null, null, "1098Cs" }).Rows.Count == 0)
            {
                using (DbCommand command = context.Database.Connection.CreateCommand())
                {
                    // VehicleYear is varchar(4), so a year is stored as text such as 2019 rather
                    // than as a number. VIN allows 25 characters, and Description and
                    // ServDescription allow 200 each, wider than most text columns in these
                    // tables.
                    command.CommandText = "CREATE TABLE [1098Cs] " +
                        "([RecordNumber] int not null identity(1, 1), " +
                        "[PayerRecordNumber] int not null, " +
                        "[Id] varchar(40) null, " +
                        "[EntryDate] datetime null, " +
                        "[Account] varchar(20) null, " +
                        "[TinType] varchar(1) null, " +
                        "[Tin] varchar(100) null, " +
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
                        "[BatchPrint] varchar(1) null, " +
                        "[Keywords] varchar(40) null, " +
                        "[Other] varchar(100) null, " +
                        "[ContributionDate] datetime null, " +
                        "[Odometer] varchar(12) null, " +
                        "[VehicleYear] varchar(4) null, " +
                        "[VehicleMake] varchar(40) null, " +
                        "[VehicleModel] varchar(40) null, " +
                        "[VIN] varchar(25) null, " +
                        "[ArmsLength] varchar(1) null, " +
                        "[SaleDate] datetime null, " +
                        "[Proceeds] decimal(18,2) null, " +
                        "[Improvements] varchar(1) null, " +
                        "[BelowFMV] varchar(1) null, " +
                        "[Description] varchar(200) null, " +
                        "[ServExchange] varchar(1) null, " +
                        "[ServValue] decimal(18,2) null, " +
                        "[ServDescription] varchar(200) null, " +
                        "[ServReligious] varchar(1) null, " +
                        "[Limit500] varchar(1) null, " +
                        "[RowVersion] guid DEFAULT genGUID not null, " +
                        "Primary Key (RecordNumber))";
                    command.ExecuteNonQuery();

                    command.CommandText = "CREATE INDEX [IX_PayerRecordNumber] ON [1098Cs] ([PayerRecordNumber])";
                    command.ExecuteNonQuery();

                    // As in the other form tables, the constraint keeps each row tied to a payer
                    // that exists. Removing a payer first requires removing its 1098Cs rows.
                    command.CommandText = "ALTER TABLE [1098Cs] ADD CONSTRAINT [FK_1098Cs_Payers_PayerRecordNumber] " +
                        "FOREIGN KEY ([PayerRecordNumber]) REFERENCES [Payers] ([RecordNumber])";
                    command.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Creates 1098Es with its payer index and foreign key when missing. Besides the shared
        /// block it adds only StudentLoanInt, a decimal(18,2) amount, and LoanOrig, a one-character
        /// flag.
        /// </summary>
        private void ValidateTable1098Es(QuaveNixContext context)
        {
            // Table: 1098Es
            if (context.Database.Connection.GetSchema("Columns", new[] { null, null, "1098Es" }).Rows.Count == 0)
            {
                using (DbCommand command = context.Database.Connection.CreateCommand())
                {
                    // identity(1,1) here and identity(1, 1) elsewhere differ only in spacing. Both
                    // make RecordNumber start at 1 and grow by 1 for each inserted row.
                    command.CommandText = "CREATE TABLE [1098Es] " +
                        "([RecordNumber] int not null identity(1,1), " +
                        "[PayerRecordNumber] int not null, " +
                        "[Id] varchar(40) null, " +
                        "[EntryDate] datetime null, " +
                        "[Account] varchar(20) null, " +
                        "[TinType] varchar(1) null, " +
                        "[Tin] varchar(100) null, " +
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
                        "[BatchPrint] varchar(1) null, " +
                        "[Keywords] varchar(40) null, " +
                        "[Other] varchar(100) null, " +
                        "[StudentLoanInt] decimal(18,2) null, " +
                        "[LoanOrig] varchar(1) null, " +
                        "[RowVersion] guid DEFAULT genGUID not null, " +
                        "Primary Key (RecordNumber))";
                    command.ExecuteNonQuery();

                    command.CommandText = "CREATE INDEX [IX_PayerRecordNumber] ON [1098Es] ([PayerRecordNumber])";
                    command.ExecuteNonQuery();

                    // This constraint, together with the index above, completes the same
                    // three-step pattern used by the other form tables: create, index, link to
                    // Payers.
                    command.CommandText = "ALTER TABLE [1098Es] ADD CONSTRAINT [FK_1098Es_Payers_PayerRecordNumber] " +
                        "FOREIGN KEY ([PayerRecordNumber]) REFERENCES [Payers] ([RecordNumber])";
                    command.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Creates 1098Fs with its payer index and foreign key when the table is absent. No upgrade
        /// branch checks for later columns.
        /// </summary>
        private void ValidateTable1098Fs(QuaveNixContext context)
        {
            // Table: 1098Fs
            if (context.Database.Connection.GetSchema("Columns", new[] { null, null, "1098Fs" }).Rows.Count == 0)
            {
                using (DbCommand command = context.Database.Connection.CreateCommand())
                {
                    // RequiredAmt, RestitutionAmt and ComplianceAmt are decimal(18,2).
                    // Jurisdiction, CaseNum, MatterDesc and Code each hold up to 40 characters,
                    // and OrderDate is a datetime.
                    command.CommandText = "CREATE TABLE [1098Fs] " +
                        "([RecordNumber] int not null identity(1,1), " +
                        "[PayerRecordNumber] int not null, " +
                        "[Id] varchar(40) null, " +
                        "[EntryDate] datetime null, " +
                        "[Account] varchar(20) null, " +
                        "[TinType] varchar(1) null, " +
                        "[Tin] varchar(100) null, " +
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
                        "[BatchPrint] varchar(1) null, " +
                        "[Keywords] varchar(40) null, " +
                        "[Other] varchar(100) null, " +
                        "[RequiredAmt] decimal(18,2) null, " +
                        "[RestitutionAmt] decimal(18,2) null, " +
                        "[ComplianceAmt] decimal(18,2) null, " +
                        "[OrderDate] datetime null, " +
                        "[Jurisdiction] varchar(40) null, " +
                        "[CaseNum] varchar(40) null, " +
                        "[MatterDesc] varchar(40) null, " +
                        "[Code] varchar(40) null, " +
                        "[RowVersion] guid DEFAULT genGUID not null, " +
                        "Primary Key (RecordNumber))";
                    command.ExecuteNonQuery();

                    command.CommandText = "CREATE INDEX [IX_PayerRecordNumber] ON [1098Fs] ([PayerRecordNumber])";
                    command.ExecuteNonQuery();

                    command.CommandText = "ALTER TABLE [1098Fs] ADD CONSTRAINT [FK_1098Fs_Payers_PayerRecordNumber] " +
                        "FOREIGN KEY ([PayerRecordNumber]) REFERENCES [Payers] ([RecordNumber])";
                    command.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Creates 1098Qs with its payer index and foreign key when the Columns schema lists
        /// nothing for it. Existing tables are left untouched.
        /// </summary>
        private void ValidateTable1098Qs(QuaveNixContext context)
        {
            // Table: 1098Qs
            if (context.Database.Connection.GetSchema("Columns", new[] { null, null, "1098Qs" }).Rows.Count == 0)
            {
                using (DbCommand command = context.Database.Connection.CreateCommand())
                {
                    // The $ prefix interpolates nothing, because the fragments contain no braces.
                    // A brace added to this text would be read as a placeholder. Each month has an
                    // amount and a day pair: JanAmt is decimal(18,2), and JanDay is varchar(2),
                    // which holds a day as text of at most two characters, such as 31.
                    command.CommandText = $"CREATE TABLE [1098Qs] " +
                        "([RecordNumber] int not null identity(1,1), " +
                        "[PayerRecordNumber] int not null, " +
                        "[Id] varchar(40) null, " +
                        "[EntryDate] datetime null, " +
                        "[Account] varchar(20) null, " +
                        "[TinType] varchar(1) null, " +
                        "[Tin] varchar(100) null, " +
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
                        "[BatchPrint] varchar(1) null, " +
                        "[Keywords] varchar(40) null, " +
                        "[Other] varchar(100) null, " +
                        "[AnnuityAmount] decimal(18,2) null, " +
                        "[AnnuityDate] datetime null, " +
                        "[DateAccelerated] varchar(1) null, " +
                        "[TotalPremium] decimal(18,2) null, " +
                        "[FMVQLAC] decimal(18,2) null, " +
                        "[JanAmt] decimal(18,2) null, " +
                        "[JanDay] varchar(2) null, " +
                        "[FebAmt] decimal(18,2) null, " +
                        "[FebDay] varchar(2) null, " +
                        "[MarAmt] decimal(18,2) null, " +
                        "[MarDay] varchar(2) null, " +
                        "[AprAmt] decimal(18,2) null, " +
                        "[AprDay] varchar(2) null, " +
                        "[MayAmt] decimal(18,2) null, " +
                        "[MayDay] varchar(2) null, " +
                        "[JunAmt] decimal(18,2) null, " +
                        "[JunDay] varchar(2) null, " +
                        "[JulAmt] decimal(18,2) null, " +
                        "[JulDay] varchar(2) null, " +
                        "[AugAmt] decimal(18,2) null, " +
                        "[AugDay] varchar(2) null, " +
                        "[SepAmt] decimal(18,2) null, " +
                        "[SepDay] varchar(2) null, " +
                        "[OctAmt] decimal(18,2) null, " +
                        "[OctDay] varchar(2) null, " +
                        "[NovAmt] decimal(18,2) null, " +
                        "[NovDay] varchar(2) null, " +
                        "[DecAmt] decimal(18,2) null, " +
                        "[DecDay] varchar(2) null, " +
                        "[PlanNo] varchar(40) null, " +
                        "[PlanName] varchar(40) null, " +
                        "[SponsorEIN] varchar(12) null, " +
                        "[RowVersion] guid DEFAULT genGUID not null, " +
                        "Primary Key (RecordNumber))";
                    command.ExecuteNonQuery();

                    // The index and constraint strings also carry a $ prefix with no placeholders,
                    // so they send exactly the text written.
                    command.CommandText = $"CREATE INDEX [IX_PayerRecordNumber] ON [1098Qs] ([PayerRecordNumber])";
                    command.ExecuteNonQuery();

                    command.CommandText = $"ALTER TABLE [1098Qs] ADD CONSTRAINT [FK_1098Qs_Payers_PayerRecordNumber] " +
                        "FOREIGN KEY ([PayerRecordNumber]) REFERENCES [Payers] ([RecordNumber])";
                    command.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Creates 1098Ts with its payer index and foreign key when missing. There is no column
        /// upgrade for older tables.
        /// </summary>
        private void ValidateTable1098Ts(QuaveNixContext context)
        {
            // Table: 1098Ts
            if (context.Database.Connection.GetSchema("Columns", new[] { null, null, "1098Ts" }).Rows.Count == 0)
            {
                using (DbCommand command = context.Database.Connection.CreateCommand())
                {
                    // Box1, AdjPriorYear, Scholarships, AdjScholarships and InsContract are
                    // decimal(18,2) amounts. TinCertification, JanMarch, HalfTime and Graduate are
                    // one-character flags.
                    command.CommandText = $"CREATE TABLE [1098Ts] " +
                        "([RecordNumber] int not null identity(1,1), " +
                        "[PayerRecordNumber] int not null, " +
                        "[Id] varchar(40) null, " +
                        "[EntryDate] datetime null, " +
                        "[Account] varchar(20) null, " +
                        "[TinType] varchar(1) null, " +
                        "[Tin] varchar(100) null, " +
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
                        "[BatchPrint] varchar(1) null, " +
                        "[Keywords] varchar(40) null, " +
                        "[Other] varchar(100) null, " +
                        "[TinCertification] varchar(1) null, " +
                        "[Box1] decimal(18,2) null, " +
                        "[AdjPriorYear] decimal(18,2) null, " +
                        "[Scholarships] decimal(18,2) null, " +
                        "[AdjScholarships] decimal(18,2) null, " +
                        "[JanMarch] varchar(1) null, " +
                        "[InsContract] decimal(18,2) null, " +
                        "[HalfTime] varchar(1) null, " +
                        "[Graduate] varchar(1) null, " +
                        "[RowVersion] guid DEFAULT genGUID not null, " +
                        "Primary Key (RecordNumber))";
                    command.ExecuteNonQuery();

                    command.CommandText = "CREATE INDEX [IX_PayerRecordNumber] ON [1098Ts] ([PayerRecordNumber])";
                    command.ExecuteNonQuery();

                    command.CommandText = "ALTER TABLE [1098Ts] ADD CONSTRAINT [FK_1098Ts_Payers_PayerRecordNumber] " +
                        "FOREIGN KEY ([PayerRecordNumber]) REFERENCES [Payers] ([RecordNumber])";
                    command.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Creates 1099As with its payer index and foreign key when the table is absent. There is
        /// no upgrade branch.
        /// </summary>
        private void ValidateTable1099As(QuaveNixContext context)
        {
            // Table: 1099As
            if (context.Database.Connection.GetSchema("Columns", new[] { null, null, "1099As" }).Rows.Count == 0)
            {
                using (DbCommand command = context.Database.Connection.CreateCommand())
                {
                    // ADate is a datetime. DOut and Fmv are decimal(18,2), Liab is a one-character
                    // flag, and Description allows 100 characters.
                    command.CommandText = "CREATE TABLE [1099As] " +
                        "([RecordNumber] int not null identity(1,1), " +
                        "[PayerRecordNumber] int not null, " +
                        "[Id] varchar(40) null, " +
                        "[EntryDate] datetime null, " +
                        "[Account] varchar(20) null, " +
                        "[TinType] varchar(1) null, " +
                        "[Tin] varchar(100) null, " +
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
                        "[BatchPrint] varchar(1) null, " +
                        "[Keywords] varchar(40) null, " +
                        "[Other] varchar(100) null, " +
                        "[ADate] datetime null, " +
                        "[DOut] decimal(18,2) null, " +
                        "[Fmv] decimal(18,2) null, " +
                        "[Liab] varchar(1) null, " +
                        "[Description] varchar(100) null, " +
                        "[RowVersion] guid DEFAULT genGUID not null, " +
                        "Primary Key (RecordNumber))";
                    command.ExecuteNonQuery();

                    command.CommandText = "CREATE INDEX [IX_PayerRecordNumber] ON [1099As] ([PayerRecordNumber])";
                    command.ExecuteNonQuery();

                    command.CommandText = "ALTER TABLE [1099As] ADD CONSTRAINT [FK_1099As_Payers_PayerRecordNumber] " +
                        "FOREIGN KEY ([PayerRecordNumber]) REFERENCES [Payers] ([RecordNumber])";
                    command.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Creates 1099Bs with its index and payer foreign key. If the table already exists, it
        /// adds QOF when that column is missing. The schema is read once and reused for both
        /// checks.
        /// </summary>
        private void ValidateTable1099Bs(QuaveNixContext context)
        {
            // Table: 1099Bs
            var schema1099Bs = context.Database.Connection.GetSchema("Columns", new[] { null, null, "1099Bs" });
            if (schema1099Bs.Rows.Count == 0)
            {
                using (DbCommand command = context.Database.Connection.CreateCommand())
                {
                    // QOF sits between Collectibles and Barter here. The upgrade below appends it
                    // to an existing table instead, so column positions differ between fresh and
                    // upgraded tables; code that reads columns by ordinal would see different
                    // layouts. Cusip allows 13 characters, and St1 and St2 pair a two-letter state
                    // with its tax amount.
                    command.CommandText = "CREATE TABLE [1099Bs] " +
                        "([RecordNumber] int not null identity(1,1), " +
                        "[PayerRecordNumber] int not null, " +
                        "[Id] varchar(40) null, " +
                        "[EntryDate] datetime null, " +
                        "[Account] varchar(20) null, " +
                        "[TinType] varchar(1) null, " +
                        "[Tin] varchar(100) null, " +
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
                        "[BatchPrint] varchar(1) null, " +
                        "[Keywords] varchar(40) null, " +
                        "[Other] varchar(100) null, " +
                        "[Cusip] varchar(13) null, " +
                        "[Form8949Code] varchar(20) null, " +
                        "[Description] varchar(40) null, " +
                        "[AcqDate] datetime null, " +
                        "[Sdate] datetime null, " +
                        "[Proceeds] decimal(18,2) null, " +
                        "[CostBasis] decimal(18,2) null, " +
                        "[MarketDiscount] decimal(18,2) null, " +
                        "[LossDisallowed] decimal(18,2) null, " +
                        "[ShortTerm] varchar(1) null, " +
                        "[LongTerm] varchar(1) null, " +
                        "[Ordinary] varchar(1) null, " +
                        "[BasisToIRS] varchar(1) null, " +
                        "[Fedtax] decimal(18,2) null, " +
                        "[NonCovered] varchar(1) null, " +
                        "[GpInd] varchar(1) null, " +
                        "[NoLoss] varchar(1) null, " +
                        "[Prof] decimal(18,2) null, " +
                        "[LastUnProf] decimal(18,2) null, " +
                        "[ThisUnProf] decimal(18,2) null, " +
                        "[AggProf] decimal(18,2) null, " +
                        "[Collectibles] varchar(1) null, " +
                        "[QOF] varchar(1) null, " +
                        "[Barter] decimal(18,2) null, " +
                        "[St1] varchar(2) null, " +
                        "[StTax1] decimal(18,2) null, " +
                        "[St2] varchar(2) null, " +
                        "[StTax2] decimal(18,2) null, " +
                        "[RowVersion] guid DEFAULT genGUID not null, " +
                        "Primary Key (RecordNumber))";
                    command.ExecuteNonQuery();

                    command.CommandText = "CREATE INDEX [IX_PayerRecordNumber] ON [1099Bs] ([PayerRecordNumber])";
                    command.ExecuteNonQuery();

                    command.CommandText = "ALTER TABLE [1099Bs] ADD CONSTRAINT [FK_1099Bs_Payers_PayerRecordNumber] " +
                        "FOREIGN KEY ([PayerRecordNumber]) REFERENCES [Payers] ([RecordNumber])";
                    command.ExecuteNonQuery();
                }
            }
            else if (FindSchemaRow(schema1099Bs, "QOF") == null)
            {
                // Reached only for an existing 1099Bs table that lacks QOF. Once the column is
                // added, FindSchemaRow finds it on later runs and this branch is skipped.
                using (DbCommand command = context.Database.Connection.CreateCommand())
                {
                    // QOF is added as varchar(1) null, the same type as in the CREATE statement,
                    // so code that maps this column sees the same type in upgraded and freshly
                    // created tables.
                    command.CommandText = "ALTER TABLE [1099Bs] ADD COLUMN [QOF] varchar(1) null";
                    command.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Creates 1099Cs with its payer index and foreign key when the Columns schema has no rows
        /// for it. No later-column check follows.
        /// </summary>
        private void ValidateTable1099Cs(QuaveNixContext context)
        {
            // Table: 1099Cs
            if (context.Database.Connection.GetSchema("Columns", new[] { null, null, "1099Cs" }).Rows.Count == 0)
            {
                using (DbCommand command = context.Database.Connection.CreateCommand())
                {
                    // DateIdEvent is a datetime. AmtDebt, Interest, Penalty and FMV are
                    // decimal(18,2), IdEventCode allows 40 characters, and Description allows 100.
                    command.CommandText = "CREATE TABLE [1099Cs] " +
                        "([RecordNumber] int not null identity(1,1), " +
                        "[PayerRecordNumber] int not null, " +
                        "[Id] varchar(40) null, " +
                        "[EntryDate] datetime null, " +
                        "[Account] varchar(20) null, " +
                        "[TinType] varchar(1) null, " +
                        "[Tin] varchar(100) null, " +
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
                        "[BatchPrint] varchar(1) null, " +
                        "[Keywords] varchar(40) null, " +
                        "[Other] varchar(100) null, " +
                        "[DateIdEvent] datetime null, " +
                        "[AmtDebt] decimal(18,2) null, " +
                        "[Interest] decimal(18,2) null, " +
                        "[Penalty] decimal(18,2) null, " +
                        "[Liab] varchar(1) null, " +
                        "[IdEventCode] varchar(40) null, " +
                        "[FMV] decimal(18,2) null, " +
                        "[Description] varchar(100) null, " +
                        "[RowVersion] guid DEFAULT genGUID not null, " +
                        "Primary Key (RecordNumber))";
                    command.ExecuteNonQuery();

                    command.CommandText = "CREATE INDEX [IX_PayerRecordNumber] ON [1099Cs] ([PayerRecordNumber])";
                    command.ExecuteNonQuery();

                    command.CommandText = "ALTER TABLE [1099Cs] ADD CONSTRAINT [FK_1099Cs_Payers_PayerRecordNumber] " +
                        "FOREIGN KEY ([PayerRecordNumber]) REFERENCES [Payers] ([RecordNumber])";
                    command.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Creates 1099CAPs with its payer index and foreign key when missing. Existing tables are
        /// not altered.
        /// </summary>
        private void ValidateTable1099CAPs(QuaveNixContext context)
        {
            // Table: 1099CAPs
            if (context.Database.Connection.GetSchema("Columns", new[] { null, null, "1099CAPs" }).Rows.Count == 0)
            {
                using (DbCommand command = context.Database.Connection.CreateCommand())
                {
                    // Shares is decimal(18,2) here, so share counts keep two decimal places, while
                    // the 3921s and 3922s tables store Shares as float. ClassesStock holds at most
                    // 12 characters.
                    command.CommandText = "CREATE TABLE [1099CAPs] " +
                        "([RecordNumber] int not null identity(1,1), " +
                        "[PayerRecordNumber] int not null, " +
                        "[Id] varchar(40) null, " +
                        "[EntryDate] datetime null, " +
                        "[Account] varchar(20) null, " +
                        "[TinType] varchar(1) null, " +
                        "[Tin] varchar(100) null, " +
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
                        "[BatchPrint] varchar(1) null, " +
                        "[Keywords] varchar(40) null, " +
                        "[Other] varchar(100) null, " +
                        "[Sdate] datetime null, " +
                        "[AggRecd] decimal(18,2) null, " +
                        "[Shares] decimal(18,2) null, " +
                        "[ClassesStock] varchar(12) null, " +
                        "[Description] varchar(100) null, " +
                        "[RowVersion] guid DEFAULT genGUID not null, " +
                        "Primary Key (RecordNumber))";
                    command.ExecuteNonQuery();

                    command.CommandText = "CREATE INDEX [IX_PayerRecordNumber] ON [1099CAPs] ([PayerRecordNumber])";
                    command.ExecuteNonQuery();

                    command.CommandText = "ALTER TABLE [1099CAPs] ADD CONSTRAINT [FK_1099CAPs_Payers_PayerRecordNumber] " +
                        "FOREIGN KEY ([PayerRecordNumber]) REFERENCES [Payers] ([RecordNumber])";
                    command.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Creates 1099DIVs with its payer index and foreign key. On an existing table it adds
        /// REITDiv if that column is absent, using the schema rows it fetched once at the start.
        /// </summary>
        private void ValidateTable1099DIVs(QuaveNixContext context)
        {
            // Table: 1099DIVs
            var schema1099DIVs = context.Database.Connection.GetSchema("Columns", new[] { null, null, "1099DIVs" });
            if (schema1099DIVs.Rows.Count == 0)
            {
                using (DbCommand command = context.Database.Connection.CreateCommand())
                {
                    // REITDiv sits between FedTax and InvExp in this statement, but the upgrade
                    // below appends it to an older table. A fresh table and an upgraded one can
                    // therefore differ in column order. ForeignCountry is limited to 12
                    // characters.
                    command.CommandText = "CREATE TABLE [1099DIVs] " +
                        "([RecordNumber] int not null identity(1, 1), " +
                        "[PayerRecordNumber] int not null, " +
                        "[Id] varchar(40) null, " +
                        "[EntryDate] datetime null, " +
                        "[Account] varchar(20) null, " +
                        "[TinType] varchar(1) null, " +
                        "[Tin] varchar(100) null, " +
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
                        "[BatchPrint] varchar(1) null, " +
                        "[Keywords] varchar(40) null, " +
                        "[Other] varchar(100) null, " +
                        "[ODiv] decimal(18,2) null, " +
                        "[QualDiv] decimal(18,2) null, " +
                        "[TotalCapGain] decimal(18,2) null, " +
                        "[RateGain] decimal(18,2) null, " +
                        "[UnRecap] decimal(18,2) null, " +
                        "[Sect1202] decimal(18,2) null, " +
                        "[NonTaxDist] decimal(18,2) null, " +
                        "[FedTax] decimal(18,2) null, " +
                        "[REITDiv] decimal(18,2) null, " +
                        "[InvExp] decimal(18,2) null, " +
                        "[ForeignTax] decimal(18,2) null, " +
                        "[ForeignCountry] varchar(12) null, " +
                        "[CashLiq] decimal(18,2) null, " +
                        "[NonCashLiq] decimal(18,2) null, " +
                        "[ExamptInt] decimal(18,2) null, " +
                        "[BondInt] decimal(18,2) null, " +
                        "[St1] varchar(2) null, " +
                        "[StTax1] decimal(18,2) null, " +
                        "[St2] varchar(2) null, " +
                        "[StTax2] decimal(18,2) null, " +
                        "[RowVersion] guid DEFAULT genGUID not null, " +
                        "Primary Key (RecordNumber))";
                    command.ExecuteNonQuery();

                    command.CommandText = "CREATE INDEX [IX_PayerRecordNumber] ON [1099DIVs] ([PayerRecordNumber])";
                    command.ExecuteNonQuery();

                    command.CommandText = "ALTER TABLE [1099DIVs] ADD CONSTRAINT [FK_1099DIVs_Payers_PayerRecordNumber] " +
                        "FOREIGN KEY ([PayerRecordNumber]) REFERENCES [Payers] ([RecordNumber])";
                    command.ExecuteNonQuery();
                }
            }
            else if (FindSchemaRow(schema1099DIVs, "REITDiv") == null)
            {
                // Runs only for an existing 1099DIVs table that lacks REITDiv. A table created in
                // the branch above already has it, so the two branches never both run in one call.
                using (DbCommand command = context.Database.Connection.CreateCommand())
                {
                    // The new column is decimal(18,2) null, the same type as in the CREATE
                    // statement. Rows that existed before the upgrade get null in REITDiv.
                    command.CommandText = "ALTER TABLE [1099DIVs] ADD COLUMN [REITDiv] decimal(18,2) null";
                    command.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Creates 1099Gs with its payer index and foreign key when the table is absent. There is
        /// no upgrade path.
        /// </summary>
        private void ValidateTable1099Gs(QuaveNixContext context)
        {
            // Table: 1099Gs
            if (context.Database.Connection.GetSchema("Columns", new[] { null, null, "1099Gs" }).Rows.Count == 0)
            {
                using (DbCommand command = context.Database.Connection.CreateCommand())
                {
                    // YearCode is varchar(4), so a year is stored as text. Trade is a
                    // one-character flag. The amounts, including UnComp, StRef, FedTax and Gain,
                    // are decimal(18,2).
                    command.CommandText = "CREATE TABLE [1099Gs] " +
                        "([RecordNumber] int not null identity(1, 1), " +
                        "[PayerRecordNumber] int not null, " +
                        "[Id] varchar(40) null, " +
                        "[EntryDate] datetime null, " +
                        "[Account] varchar(20) null, " +
                        "[TinType] varchar(1) null, " +
                        "[Tin] varchar(100) null, " +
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
                        "[BatchPrint] varchar(1) null, " +
                        "[Keywords] varchar(40) null, " +
                        "[Other] varchar(100) null, " +
                        "[UnComp] decimal(18,2) null, " +
                        "[StRef] decimal(18,2) null, " +
                        "[YearCode] varchar(4) null, " +
                        "[FedTax] decimal(18,2) null, " +
                        "[AtaaPmts] decimal(18,2) null, " +
                        "[Grants] decimal(18,2) null, " +
                        "[AgPmts] decimal(18,2) null, " +
                        "[Trade] varchar(1) null, " +
                        "[Gain] decimal(18,2) null, " +
                        "[St1] varchar(2) null, " +
                        "[StTax1] decimal(18,2) null, " +
                        "[St2] varchar(2) null, " +
                        "[StTax2] decimal(18,2) null, " +
                        "[RowVersion] guid DEFAULT genGUID not null, " +
                        "Primary Key (RecordNumber))";
                    command.ExecuteNonQuery();

                    command.CommandText = "CREATE INDEX [IX_PayerRecordNumber] ON [1099Gs] ([PayerRecordNumber])";
                    command.ExecuteNonQuery();

                    command.CommandText = "ALTER TABLE [1099Gs] ADD CONSTRAINT [FK_1099Gs_Payers_PayerRecordNumber] " +
                        "FOREIGN KEY ([PayerRecordNumber]) REFERENCES [Payers] ([RecordNumber])";
                    command.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Creates 1099INTs with its payer index and foreign key when the Columns schema lists
        /// nothing for it. Existing tables keep their columns.
        /// </summary>
        private void ValidateTable1099INTs(QuaveNixContext context)
        {
            // Table: 1099INTs
            if (context.Database.Connection.GetSchema("Columns", new[] { null, null, "1099INTs" }).Rows.Count == 0)
            {
                using (DbCommand command = context.Database.Connection.CreateCommand())
                {
                    // Cusip allows 13 characters, the same width as in 1099Bs. ForeignCountry
                    // allows 12. All the interest, tax and bond amounts are decimal(18,2).
                    command.CommandText = "CREATE TABLE [1099INTs] " +
                        "([RecordNumber] int not null identity(1, 1), " +
                        "[PayerRecordNumber] int not null, " +
                        "[Id] varchar(40) null, " +
                        "[EntryDate] datetime null, " +
                        "[Account] varchar(20) null, " +
                        "[TinType] varchar(1) null, " +
                        "[Tin] varchar(100) null, " +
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
                        "[BatchPrint] varchar(1) null, " +
                        "[Keywords] varchar(40) null, " +
                        "[Other] varchar(100) null, " +
                        "[SL] decimal(18,2) null, " +
                        "[Penalty] decimal(18,2) null, " +
                        "[Bonds] decimal(18,2) null, " +
                        "[FedTax] decimal(18,2) null, " +
                        "[InvExp] decimal(18,2) null, " +
                        "[ForeignTax] decimal(18,2) null, " +
                        "[ForeignCountry] varchar(12) null, " +
                        "[TaxExemptInt] decimal(18,2) null, " +
                        "[BondInt] decimal(18,2) null, " +
                        "[MarketDiscount] decimal(18,2) null, " +
                        "[BondPremium] decimal(18,2) null, " +
                        "[BondTreasury] decimal(18,2) null, " +
                        "[BondTaxExempt] decimal(18,2) null, " +
                        "[Cusip] varchar(13) null, " +
                        "[St1] varchar(2) null, " +
                        "[StTax1] decimal(18,2) null, " +
                        "[St2] varchar(2) null, " +
                        "[StTax2] decimal(18,2) null, " +
                        "[RowVersion] guid DEFAULT genGUID not null, " +
                        "Primary Key (RecordNumber))";
                    command.ExecuteNonQuery();

                    command.CommandText = "CREATE INDEX [IX_PayerRecordNumber] ON [1099INTs] ([PayerRecordNumber])";
                    command.ExecuteNonQuery();

                    command.CommandText = "ALTER TABLE [1099INTs] ADD CONSTRAINT [FK_1099INTs_Payers_PayerRecordNumber] " +
                        "FOREIGN KEY ([PayerRecordNumber]) REFERENCES [Payers] ([RecordNumber])";
                    command.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Creates 1099Ks with its payer index and foreign key when missing. No column is added to
        /// older tables.
        /// </summary>
        private void ValidateTable1099Ks(QuaveNixContext context)
        {
            // Table: 1099Ks
            if (context.Database.Connection.GetSchema("Columns", new[] { null, null, "1099Ks" }).Rows.Count == 0)
            {
                using (DbCommand command = context.Database.Connection.CreateCommand())
                {
                    // JanAmt through DecAmt hold one decimal(18,2) amount per month, without the
                    // day columns that 1098Qs has. MerchantCode is varchar(4), so a code longer
                    // than four characters is rejected or cut off, depending on the engine.
                    command.CommandText = "CREATE TABLE [1099Ks] " +
                        "([RecordNumber] int not null identity(1, 1), " +
                        "[PayerRecordNumber] int not null, " +
                        "[Id] varchar(40) null, " +
                        "[EntryDate] datetime null, " +
                        "[Account] varchar(20) null, " +
                        "[TinType] varchar(1) null, " +
                        "[Tin] varchar(100) null, " +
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
                        "[BatchPrint] varchar(1) null, " +
                        "[Keywords] varchar(40) null, " +
                        "[Other] varchar(100) null, " +
                        "[FilerType] varchar(1) null, " +
                        "[PaymentType] varchar(1) null, " +
                        "[PseName] varchar(40) null, " +
                        "[PsePhone] varchar(20) null, " +
                        "[GrossAmt] decimal(18,2) null, " +
                        "[CardNotPresent] decimal(18,2) null, " +
                        "[MerchantCode] varchar(4) null, " +
                        "[PurchaseTrans] varchar(20) null, " +
                        "[FedTax] decimal(18,2) null, " +
                        "[JanAmt] decimal(18,2) null, " +
                        "[FebAmt] decimal(18,2) null, " +
                        "[MarAmt] decimal(18,2) null, " +
                        "[AprAmt] decimal(18,2) null, " +
                        "[MayAmt] decimal(18,2) null, " +
                        "[JunAmt] decimal(18,2) null, " +
                        "[JulAmt] decimal(18,2) null, " +
                        "[AugAmt] decimal(18,2) null, " +
                        "[SepAmt] decimal(18,2) null, " +
                        "[OctAmt] decimal(18,2) null, " +
                        "[NovAmt] decimal(18,2) null, " +
                        "[DecAmt] decimal(18,2) null, " +
                        "[St1] varchar(2) null, " +
                        "[StTax1] decimal(18,2) null, " +
                        "[St2] varchar(2) null, " +
                        "[StTax2] decimal(18,2) null, " +
                        "[RowVersion] guid DEFAULT genGUID not null, " +
                        "Primary Key (RecordNumber))";
                    command.ExecuteNonQuery();

                    command.CommandText = "CREATE INDEX [IX_PayerRecordNumber] ON [1099Ks] ([PayerRecordNumber])";
                    command.ExecuteNonQuery();

                    command.CommandText = "ALTER TABLE [1099Ks] ADD CONSTRAINT [FK_1099Ks_Payers_PayerRecordNumber] " +
                        "FOREIGN KEY ([PayerRecordNumber]) REFERENCES [Payers] ([RecordNumber])";
                    command.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Creates 1099LSs with its payer index and foreign key when the table is absent. There is
        /// no upgrade branch.
        /// </summary>
        private void ValidateTable1099LSs(QuaveNixContext context)
        {
            // Table: 1099LSs
            if (context.Database.Connection.GetSchema("Columns", new[] { null, null, "1099LSs" }).Rows.Count == 0)
            {
                using (DbCommand command = context.Database.Connection.CreateCommand())
                {
                    // Varchar is written with a capital V in AcquirerInfo. SQL type names are not
                    // case-sensitive, so it behaves like the other varchar columns and allows 200
                    // characters.
                    command.CommandText = "CREATE TABLE [1099LSs] " +
                        "([RecordNumber] int not null identity(1, 1), " +
                        "[PayerRecordNumber] int not null, " +
                        "[Id] varchar(40) null, " +
                        "[EntryDate] datetime null, " +
                        "[Account] varchar(20) null, " +
                        "[TinType] varchar(1) null, " +
                        "[Tin] varchar(100) null, " +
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
                        "[BatchPrint] varchar(1) null, " +
                        "[Keywords] varchar(40) null, " +
                        "[Other] varchar(100) null, " +
                        "[FilerType] varchar(1) null, " +
                        "[AmtPaid] decimal(18,2) null, " +
                        "[DateSale] datetime null, " +
                        "[IssuerName] varchar(40) null, " +
                        "[AcquirerInfo] Varchar(200) null, " +
                        "[RowVersion] guid DEFAULT genGUID not null, " +
                        "Primary Key (RecordNumber))";
                    command.ExecuteNonQuery();

                    command.CommandText = "CREATE INDEX [IX_PayerRecordNumber] ON [1099LSs] ([PayerRecordNumber])";
                    command.ExecuteNonQuery();

                    command.CommandText = "ALTER TABLE [1099LSs] ADD CONSTRAINT [FK_1099LSs_Payers_PayerRecordNumber] " +
                        "FOREIGN KEY ([PayerRecordNumber]) REFERENCES [Payers] ([RecordNumber])";
                    command.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Creates 1099LTCs with its payer index and foreign key when the Columns schema has no
        /// rows for it. Existing tables are not upgraded.
        /// </summary>
        private void ValidateTable1099LTCs(QuaveNixContext context)
        {
            // Table: 1099LTCs
            if (context.Database.Connection.GetSchema("Columns", new[] { null, null, "1099LTCs" }).Rows.Count == 0)
            {
                using (DbCommand command = context.Database.Connection.CreateCommand())
                {
                    // InsuredZip is varchar(9), one character narrower than Zip. A ZIP+4 value
                    // with its hyphen, such as 12345-6789, fits Zip but not InsuredZip, where only
                    // the nine digits fit. The $ on the second fragment interpolates nothing.
                    command.CommandText = "CREATE TABLE [1099LTCs] " +
                        $"([RecordNumber] int not null identity(1, 1), " +
                        "[PayerRecordNumber] int not null, " +
                        "[Id] varchar(40) null, " +
                        "[EntryDate] datetime null, " +
                        "[Account] varchar(20) null, " +
                        "[TinType] varchar(1) null, " +
                        "[Tin] varchar(100) null, " +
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
                        "[BatchPrint] varchar(1) null, " +
                        "[Keywords] varchar(40) null, " +
                        "[Other] varchar(100) null, " +
                        "[GrossLTBene] decimal(18,2) null, " +
                        "[AccelDBPaid] decimal(18,2) null, " +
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
                    command.ExecuteNonQuery();

                    command.CommandText = "CREATE INDEX [IX_PayerRecordNumber] ON [1099LTCs] ([PayerRecordNumber])";
                    command.ExecuteNonQuery();

                    command.CommandText = "ALTER TABLE [1099LTCs] ADD CONSTRAINT [FK_1099LTCs_Payers_PayerRecordNumber] " +
                        "FOREIGN KEY ([PayerRecordNumber]) REFERENCES [Payers] ([RecordNumber])";
                    command.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Creates 1099MISCs with its payer index and foreign key when missing. There is no upgrade
        /// for older tables.
        /// </summary>
        private void ValidateTable1099MISCs(QuaveNixContext context)
        {
            // Table: 1099MISCs
            if (context.Database.Connection.GetSchema("Columns", new[] { null, null, "1099MISCs" }).Rows.Count == 0)
            {
                using (DbCommand command = context.Database.Connection.CreateCommand())
                {
                    // Sales is a one-character flag, while the neighbouring columns are
                    // decimal(18,2) amounts. Each state slot has a code, a tax amount and an
                    // income amount: St1, StTax1, StIncome1, and the same set for slot 2.
                    command.CommandText = "CREATE TABLE [1099MISCs] " +
                        "([RecordNumber] int not null identity(1, 1), " +
                        "[PayerRecordNumber] int not null, " +
                        "[Id] varchar(40) null, " +
                        "[EntryDate] datetime null, " +
                        "[Account] varchar(20) null, " +
                        "[TinType] varchar(1) null, " +
                        "[Tin] varchar(100) null, " +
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
                        "[BatchPrint] varchar(1) null, " +
                        "[Keywords] varchar(40) null, " +
                        "[Other] varchar(100) null, " +
                        "[Rents] decimal(18,2) null, " +
                        "[Royalties] decimal(18,2) null, " +
                        "[OtherIncome] decimal(18,2) null, " +
                        "[FedTax] decimal(18,2) null, " +
                        "[Boat] decimal(18,2) null, " +
                        "[Med] decimal(18,2) null, " +
                        "[NQDC] decimal(18,2) null, " +
                        "[GPara] decimal(18,2) null, " +
                        "[SubPmt] decimal(18,2) null, " +
                        "[Sales] varchar(1) null, " +
                        "[Crop] decimal(18,2) null, " +
                        "[PmtAttorney] decimal(18,2) null, " +
                        "[Sec409ADeferral] decimal(18,2) null, " +
                        "[St1] varchar(2) null, " +
                        "[StTax1] decimal(18,2) null, " +
                        "[StIncome1] decimal(18,2) null, " +
                        "[St2] varchar(2) null, " +
                        "[StTax2] decimal(18,2) null, " +
                        "[StIncome2] decimal(18,2) null, " +
                        "[RowVersion] guid DEFAULT genGUID not null, " +
                        "Primary Key (RecordNumber))";
                    command.ExecuteNonQuery();

                    command.CommandText = "CREATE INDEX [IX_PayerRecordNumber] ON [1099MISCs] ([PayerRecordNumber])";
                    command.ExecuteNonQuery();

                    command.CommandText = "ALTER TABLE [1099MISCs] ADD CONSTRAINT [FK_1099MISCs_Payers_PayerRecordNumber] " +
                        "FOREIGN KEY ([PayerRecordNumber]) REFERENCES [Payers] ([RecordNumber])";
                    command.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Creates 1099NECs when the Columns schema lists nothing for it. Then it adds an index on
        /// PayerRecordNumber.
        /// </summary>
        private void ValidateTable1099NECs(QuaveNixContext context)
        {
            // Table: 1099NECs
            if (context.Database.Connection.GetSchema("Columns", new[] { null, null, "1099NECs" }).Rows.Count == 0)
            {
                using (DbCommand command = context.Database.Connection.CreateCommand())
                {
                    // The $ prefix interpolates nothing here. Besides the shared block, the table
                    // carries NonEE and FedTax plus two state slots, each with a code, a tax
                    // amount and an income amount.
                    command.CommandText = $"CREATE TABLE [1099NECs] " +
                        "([RecordNumber] int not null identity(1, 1), " +
                        "[PayerRecordNumber] int not null, " +
                        "[Id] varchar(40) null, " +
                        "[EntryDate] datetime null, " +
                        "[Account] varchar(20) null, " +
                        "[TinType] varchar(1) null, " +
                        "[Tin] varchar(100) null, " +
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
                        "[BatchPrint] varchar(1) null, " +
                        "[Keywords] varchar(40) null, " +
                        "[Other] varchar(100) null, " +
                        "[NonEE] decimal(18,2) null, " +
                        "[FedTax] decimal(18,2) null, " +
                        "[St1] varchar(2) null, " +
                        "[StTax1] decimal(18,2) null, " +
                        "[StIncome1] decimal(18,2) null, " +
                        "[St2] varchar(2) null, " +
                        "[StTax2] decimal(18,2) null, " +
                        "[StIncome2] decimal(18,2) null, " +
                        "[RowVersion] guid DEFAULT genGUID not null, " +
                        "Primary Key (RecordNumber))";
                    command.ExecuteNonQuery();

                    command.CommandText = $"CREATE INDEX [IX_PayerRecordNumber] ON [1099NECs] ([PayerRecordNumber])";
                    command.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Creates 1099OIDs with its payer index and foreign key when the table is absent. No
        /// later-column check exists.
        /// </summary>
        private void ValidateTable1099OIDs(QuaveNixContext context)
        {
            // Table: 1099OIDs
            if (context.Database.Connection.GetSchema("Columns", new[] { null, null, "1099OIDs" }).Rows.Count == 0)
            {
                using (DbCommand command = context.Database.Connection.CreateCommand())
                {
                    // Description comes after the state columns, just before RowVersion, instead
                    // of next to the other text columns. Code that reads by position has to follow
                    // this order. The amounts are all decimal(18,2).
                    command.CommandText = "CREATE TABLE [1099OIDs] " +
                        "([RecordNumber] int not null identity(1, 1), " +
                        "[PayerRecordNumber] int not null, " +
                        "[Id] varchar(40) null, " +
                        "[EntryDate] datetime null, " +
                        "[Account] varchar(20) null, " +
                        "[TinType] varchar(1) null, " +
                        "[Tin] varchar(100) null, " +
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
                        "[BatchPrint] varchar(1) null, " +
                        "[Keywords] varchar(40) null, " +
                        "[Other] varchar(100) null, " +
                        "[OIssue] decimal(18,2) null, " +
                        "[OInt] decimal(18,2) null, " +
                        "[Penalty] decimal(18,2) null, " +
                        "[FedTax] decimal(18,2) null, " +
                        "[MarketDiscount] decimal(18,2) null, " +
                        "[AcquisitionPrem] decimal(18,2) null, " +
                        "[Orig] decimal(18,2) null, " +
                        "[InvExp] decimal(18,2) null, " +
                        "[BondPremium] decimal(18,2) null, " +
                        "[TaxExempt] decimal(18,2) null, " +
                        "[St1] varchar(2) null, " +
                        "[StTax1] decimal(18,2) null, " +
                        "[St2] varchar(2) null, " +
                        "[StTax2] decimal(18,2) null, " +
                        "[Description] varchar(40) null, " +
                        "[RowVersion] guid DEFAULT genGUID not null, " +
                        "Primary Key (RecordNumber))";
                    command.ExecuteNonQuery();

                    command.CommandText = "CREATE INDEX [IX_PayerRecordNumber] ON [1099OIDs] ([PayerRecordNumber])";
                    command.ExecuteNonQuery();

                    command.CommandText = "ALTER TABLE [1099OIDs] ADD CONSTRAINT [FK_1099OIDs_Payers_PayerRecordNumber] " +
                        "FOREIGN KEY ([PayerRecordNumber]) REFERENCES [Payers] ([RecordNumber])";
                    command.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Creates 1099PATRs with its payer index and foreign key when missing. Existing tables are
        /// left as they are.
        /// </summary>
        private void ValidateTable1099PATRs(QuaveNixContext context)
        {
            // Table: 1099PATRs
            if (context.Database.Connection.GetSchema("Columns", new[] { null, null, "1099PATRs" }).Rows.Count == 0)
            {
                using (DbCommand command = context.Database.Connection.CreateCommand())
                {
                    // The comma that ends the MultipleTB column starts the next fragment instead
                    // of ending its own. SQL sees the same column list either way. Insert new
                    // columns before RowVersion with a separating comma kept on one side.
                    // PassThroughDesc allows 20 characters.
                    command.CommandText = "CREATE TABLE [1099PATRs] " +
                        "([RecordNumber] int not null identity(1, 1), " +
                        "[PayerRecordNumber] int not null, " +
                        "[Id] varchar(40) null, " +
                        "[EntryDate] datetime null, " +
                        "[Account] varchar(20) null, " +
                        "[TinType] varchar(1) null, " +
                        "[Tin] varchar(100) null, " +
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
                        "[BatchPrint] varchar(1) null, " +
                        "[Keywords] varchar(40) null, " +
                        "[Other] varchar(100) null, " +
                        "[Patron] decimal(18,2) null, " +
                        "[NonPatron] decimal(18,2) null, " +
                        "[PerUnit] decimal(18,2) null, " +
                        "[FedTax] decimal(18,2) null, " +
                        "[Redempt] decimal(18,2) null, " +
                        "[Deduction] decimal(18,2) null, " +
                        "[QualifiedPayments] decimal(18,2) null, " +
                        "[QualifiedItems] decimal(18,2) null, " +
                        "[InvestmentCred] decimal(18,2) null, " +
                        "[SSTBItems] decimal(18,2) null, " +
                        "[JobCred] decimal(18,2) null, " +
                        "[PassThrough] decimal(18,2) null, " +
                        "[PassThroughDesc] varchar(20) null, " +
                        "[MultipleTB] varchar(1) null " +
                        ", [RowVersion] guid DEFAULT genGUID not null, " +
                        "Primary Key (RecordNumber))";
                    command.ExecuteNonQuery();

                    command.CommandText = "CREATE INDEX [IX_PayerRecordNumber] ON [1099PATRs] ([PayerRecordNumber])";
                    command.ExecuteNonQuery();

                    command.CommandText = "ALTER TABLE [1099PATRs] ADD CONSTRAINT [FK_1099PATRs_Payers_PayerRecordNumber] " +
                        "FOREIGN KEY ([PayerRecordNumber]) REFERENCES [Payers] ([RecordNumber])";
                    command.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Creates 1099Qs with its payer index and foreign key when the Columns schema has no rows
        /// for it. There is no upgrade branch.
        /// </summary>
        private void ValidateTable1099Qs(QuaveNixContext context)
        {
            // Table: 1099Qs
            if (context.Database.Connection.GetSchema("Columns", new[] { null, null, "1099Qs" }).Rows.Count == 0)
            {
                using (DbCommand command = context.Database.Connection.CreateCommand())
                {
                    // DistributionCode allows 40 characters. Transfer, PrivateState and NotBene
                    // are one-character flags. GrossDist, Earnings, Basis and FMV are
                    // decimal(18,2).
                    command.CommandText = "CREATE TABLE [1099Qs] " +
                        "([RecordNumber] int not null identity(1, 1), " +
                        "[PayerRecordNumber] int not null, " +
                        "[Id] varchar(40) null, " +
                        "[EntryDate] datetime null, " +
                        "[Account] varchar(20) null, " +
                        "[TinType] varchar(1) null, " +
                        "[Tin] varchar(100) null, " +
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
                        "[BatchPrint] varchar(1) null, " +
                        "[Keywords] varchar(40) null, " +
                        "[Other] varchar(100) null, " +
                        "[GrossDist] decimal(18,2) null, " +
                        "[Earnings] decimal(18,2) null, " +
                        "[Basis] decimal(18,2) null, " +
                        "[FMV] decimal(18,2) null, " +
                        "[DistributionCode] varchar(40) null, " +
                        "[Transfer] varchar(1) null, " +
                        "[PrivateState] varchar(1) null, " +
                        "[NotBene] varchar(1) null, " +
                        "[RowVersion] guid DEFAULT genGUID not null, " +
                        "Primary Key (RecordNumber))";
                    command.ExecuteNonQuery();

                    command.CommandText = "CREATE INDEX [IX_PayerRecordNumber] ON [1099Qs] ([PayerRecordNumber])";
                    command.ExecuteNonQuery();

                    command.CommandText = "ALTER TABLE [1099Qs] ADD CONSTRAINT [FK_1099Qs_Payers_PayerRecordNumber] " +
                        "FOREIGN KEY ([PayerRecordNumber]) REFERENCES [Payers] ([RecordNumber])";
                    command.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Creates 1099Rs with its payer index and foreign key. On an existing table it adds
        /// DateOfPayment if that column is missing. The Columns schema is read once and serves both
        /// checks.
        /// </summary>
        private void ValidateTable1099Rs(QuaveNixContext context)
        {
            // Table: 1099Rs
            var schema1099Rs = context.Database.Connection.GetSchema("Columns", new[] { null, null, "1099Rs" });
            if (schema1099Rs.Rows.Count == 0)
            {
                using (DbCommand command = context.Database.Connection.CreateCommand())
                {
                    // DateOfPayment sits before St1 here, so an older table that gets it through
                    // the upgrade below holds it at the end instead. OtherPerc and Perc are float.
                    // Category is varchar(2) and RothYear is varchar(4) text. Local1 and Local2
                    // allow 11 characters.
                    command.CommandText = "CREATE TABLE [1099Rs] " +
                        "([RecordNumber] int not null identity(1, 1), " +
                        "[PayerRecordNumber] int not null, " +
                        "[Id] varchar(40) null, " +
                        "[EntryDate] datetime null, " +
                        "[Account] varchar(20) null, " +
                        "[TinType] varchar(1) null, " +
                        "[Tin] varchar(100) null, " +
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
                        "[BatchPrint] varchar(1) null, " +
                        "[Keywords] varchar(40) null, " +
                        "[Other] varchar(100) null, " +
                        "[GDist] decimal(18,2) null, " +
                        "[TaxAmt] decimal(18,2) null, " +
                        "[TaNotDet] varchar(1) null, " +
                        "[TotDist] varchar(1) null, " +
                        "[CapGain] decimal(18,2) null, " +
                        "[FedTax] decimal(18,2) null, " +
                        "[EEContrib] decimal(18,2) null, " +
                        "[ErSEc] decimal(18,2) null, " +
                        "[Category] varchar(2) null, " +
                        "[IraSep] varchar(1) null, " +
                        "[OtherAmt] decimal(18,2) null, " +
                        "[OtherPerc] float null, " +
                        "[Perc] float null, " +
                        "[TotalEmpContrib] decimal(18,2) null, " +
                        "[Irr] decimal(18,2) null, " +
                        "[RothYear] varchar(4) null, " +
                        "[DateOfPayment] datetime null, " +
                        "[St1] varchar(2) null, " +
                        "[StDist1] decimal(18,2) null, " +
                        "[StTax1] decimal(18,2) null, " +
                        "[Local1] varchar(11) null, " +
                        "[LocalDist1] decimal(18,2) null, " +
                        "[LocalTax1] decimal(18,2) null, " +
                        "[St2] varchar(2) null, " +
                        "[StDist2] decimal(18,2) null, " +
                        "[StTax2] decimal(18,2) null, " +
                        "[Local2] varchar(11) null, " +
                        "[LocalDist2] decimal(18,2) null, " +
                        "[LocalTax2] decimal(18,2) null, " +
                        "[RowVersion] guid DEFAULT genGUID not null, " +
                        "Primary Key (RecordNumber))";
                    command.ExecuteNonQuery();

                    command.CommandText = "CREATE INDEX [IX_PayerRecordNumber] ON [1099Rs] ([PayerRecordNumber])";
                    command.ExecuteNonQuery();

                    command.CommandText = "ALTER TABLE [1099Rs] ADD CONSTRAINT [FK_1099Rs_Payers_PayerRecordNumber] " +
                        "FOREIGN KEY ([PayerRecordNumber]) REFERENCES [Payers] ([RecordNumber])";
                    command.ExecuteNonQuery();
                }
            }
            else if (FindSchemaRow(schema1099Rs, "DateOfPayment") == null)
            {
                // Runs only when 1099Rs already exists without DateOfPayment. After one successful
                // run the column is present and later runs skip this branch.
                using (DbCommand command = context.Database.Connection.CreateCommand())
                {
                    // The column is added as datetime null, matching the CREATE statement. Rows
                    // that existed before the upgrade have no payment date until they are written
                    // again.
                    command.CommandText = "ALTER TABLE [1099Rs] ADD COLUMN [DateOfPayment] datetime null";
                    command.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Creates 1099Ss with its payer index and foreign key when missing. Existing tables are
        /// not upgraded.
        /// </summary>
        private void ValidateTable1099Ss(QuaveNixContext context)
        {
            // Table: 1099Ss
            if (context.Database.Connection.GetSchema("Columns", new[] { null, null, "1099Ss" }).Rows.Count == 0)
            {
                using (DbCommand command = context.Database.Connection.CreateCommand())
                {
                    // CloseDate is a datetime. GProceeds and Buyers are decimal(18,2), PST and
                    // ForeignTransferor are one-character flags, and PropAddress allows 100
                    // characters, the same width as PropAddress in 1098s.
                    command.CommandText = "CREATE TABLE [1099Ss] " +
                        "([RecordNumber] int not null identity(1, 1), " +
                        "[PayerRecordNumber] int not null, " +
                        "[Id] varchar(40) null, " +
                        "[EntryDate] datetime null, " +
                        "[Account] varchar(20) null, " +
                        "[TinType] varchar(1) null, " +
                        "[Tin] varchar(100) null, " +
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
                        "[BatchPrint] varchar(1) null, " +
                        "[Keywords] varchar(40) null, " +
                        "[Other] varchar(100) null, " +
                        "[CloseDate] datetime null, " +
                        "[GProceeds] decimal(18,2) null, " +
                        "[PST] varchar(1) null, " +
                        "[ForeignTransferor] varchar(1) null, " +
                        "[Buyers] decimal(18,2) null, " +
                        "[PropAddress] varchar(100) null, " +
                        "[RowVersion] guid DEFAULT genGUID not null, " +
                        "Primary Key (RecordNumber))";
                    command.ExecuteNonQuery();

                    command.CommandText = "CREATE INDEX [IX_PayerRecordNumber] ON [1099Ss] ([PayerRecordNumber])";
                    command.ExecuteNonQuery();

                    command.CommandText = "ALTER TABLE [1099Ss] ADD CONSTRAINT [FK_1099Ss_Payers_PayerRecordNumber] " +
                        "FOREIGN KEY ([PayerRecordNumber]) REFERENCES [Payers] ([RecordNumber])";
                    command.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Creates 1099SAs with its payer index and foreign key when the Columns schema lists
        /// nothing for it. There is no upgrade path.
        /// </summary>
        private void ValidateTable1099SAs(QuaveNixContext context)
        {
            // Table: 1099SAs
            if (context.Database.Connection.GetSchema("Columns", new[] { null, null, "1099SAs" }).Rows.Count == 0)
            {
                using (DbCommand command = context.Database.Connection.CreateCommand())
                {
                    // HSA, Archer and Medi are separate one-character flags, the same three
                    // columns that 5498SAs declares. DistCode allows 20 characters.
                    command.CommandText = "CREATE TABLE [1099SAs] " +
                        "([RecordNumber] int not null identity(1, 1), " +
                        "[PayerRecordNumber] int not null, " +
                        "[Id] varchar(40) null, " +
                        "[EntryDate] datetime null, " +
                        "[Account] varchar(20) null, " +
                        "[TinType] varchar(1) null, " +
                        "[Tin] varchar(100) null, " +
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
                        "[BatchPrint] varchar(1) null, " +
                        "[Keywords] varchar(40) null, " +
                        "[Other] varchar(100) null, " +
                        "[GrossDistribution] decimal(18,2) null, " +
                        "[Earnings] decimal(18,2) null, " +
                        "[DistCode] varchar(20) null, " +
                        "[FMV] decimal(18,2) null, " +
                        "[HSA] varchar(1) null, " +
                        "[Archer] varchar(1) null, " +
                        "[Medi] varchar(1) null, " +
                        "[RowVersion] guid DEFAULT genGUID not null, " +
                        "Primary Key (RecordNumber))";
                    command.ExecuteNonQuery();

                    command.CommandText = "CREATE INDEX [IX_PayerRecordNumber] ON [1099SAs] ([PayerRecordNumber])";
                    command.ExecuteNonQuery();

                    command.CommandText = "ALTER TABLE [1099SAs] ADD CONSTRAINT [FK_1099SAs_Payers_PayerRecordNumber] " +
                        "FOREIGN KEY ([PayerRecordNumber]) REFERENCES [Payers] ([RecordNumber])";
                    command.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Creates 1099SBs with its payer index and foreign key when the table is absent. Older
        /// tables keep their columns.
        /// </summary>
        private void ValidateTable1099SBs(QuaveNixContext context)
        {
            // Table: 1099SBs
            if (context.Database.Connection.GetSchema("Columns", new[] { null, null, "1099SBs" }).Rows.Count == 0)
            {
                using (DbCommand command = context.Database.Connection.CreateCommand())
                {
                    // IssuersName allows only 20 characters, half the width of the Payee columns.
                    // Investment and SurrenderAmt are decimal(18,2).
                    command.CommandText = "CREATE TABLE [1099SBs] " +
                        "([RecordNumber] int not null identity(1, 1), " +
                        "[PayerRecordNumber] int not null, " +
                        "[Id] varchar(40) null, " +
                        "[EntryDate] datetime null, " +
                        "[Account] varchar(20) null, " +
                        "[TinType] varchar(1) null, " +
                        "[Tin] varchar(100) null, " +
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
                        "[BatchPrint] varchar(1) null, " +
                        "[Keywords] varchar(40) null, " +
                        "[Other] varchar(100) null, " +
                        "[Investment] decimal(18,2) null, " +
                        "[SurrenderAmt] decimal(18,2) null, " +
                        "[IssuersName] varchar(20) null, " +
                        "[RowVersion] guid DEFAULT genGUID not null, " +
                        "Primary Key (RecordNumber))";
                    command.ExecuteNonQuery();

                    command.CommandText = "CREATE INDEX [IX_PayerRecordNumber] ON [1099SBs] ([PayerRecordNumber])";
                    command.ExecuteNonQuery();
                    // The constraint runs right after the index, on the same command. A failure in
                    // either statement leaves the already created table in place, and later runs
                    // see its columns and skip this block.
                    command.CommandText = "ALTER TABLE [1099SBs] ADD CONSTRAINT [FK_1099SBs_Payers_PayerRecordNumber] " +
                        "FOREIGN KEY ([PayerRecordNumber]) REFERENCES [Payers] ([RecordNumber])";
                    command.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Creates 3921s with its payer index and foreign key when missing. No column-level upgrade
        /// exists.
        /// </summary>
        private void ValidateTable3921s(QuaveNixContext context)
        {
            // Table: 3921s
            if (context.Database.Connection.GetSchema("Columns", new[] { null, null, "3921s" }).Rows.Count == 0)
            {
                using (DbCommand command = context.Database.Connection.CreateCommand())
                {
                    // Shares is float, an approximate type, so a share count read back may differ
                    // in its last digits from what was written. PriceExercised and FMVExercised
                    // are exact decimal(18,2) values.
                    command.CommandText = "CREATE TABLE [3921s] " +
                        "([RecordNumber] int not null identity(1, 1), " +
                        "[PayerRecordNumber] int not null, " +
                        "[Id] varchar(40) null, " +
                        "[EntryDate] datetime null, " +
                        "[Account] varchar(20) null, " +
                        "[TinType] varchar(1) null, " +
                        "[Tin] varchar(100) null, " +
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
                        "[BatchPrint] varchar(1) null, " +
                        "[Keywords] varchar(40) null, " +
                        "[Other] varchar(100) null, " +
                        "[DateGranted] datetime null, " +
                        "[DateExercised] datetime null, " +
                        "[PriceExercised] decimal(18,2) null, " +
                        "[FMVExercised] decimal(18,2) null, " +
                        "[Shares] float null, " +
                        "[Description] varchar(100) null, " +
                        "[RowVersion] guid DEFAULT genGUID not null, " +
                        "Primary Key (RecordNumber))";
                    command.ExecuteNonQuery();

                    command.CommandText = "CREATE INDEX [IX_PayerRecordNumber] ON [3921s] ([PayerRecordNumber])";
                    command.ExecuteNonQuery();

                    command.CommandText = "ALTER TABLE [3921s] ADD CONSTRAINT [FK_3921s_Payers_PayerRecordNumber] " +
                        "FOREIGN KEY ([PayerRecordNumber]) REFERENCES [Payers] ([RecordNumber])";
                    command.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Creates 3922s with its payer index and foreign key when the Columns schema has no rows
        /// for it. Existing tables are not altered.
        /// </summary>
        private void ValidateTable3922s(QuaveNixContext context)
        {
            // Table: 3922s
            if (context.Database.Connection.GetSchema("Columns", new[] { null, null, "3922s" }).Rows.Count == 0)
            {
                using (DbCommand command = context.Database.Connection.CreateCommand())
                {
                    // PriceGrantedDate is declared float, an approximate number, unlike the
                    // decimal(18,2) price columns around it. DateTransferred and the other date
                    // columns are datetime.
                    command.CommandText = "CREATE TABLE [3922s] " +
                        "([RecordNumber] int not null identity(1, 1), " +
                        "[PayerRecordNumber] int not null, " +
                        "[Id] varchar(40) null, " +
                        "[EntryDate] datetime null, " +
                        "[Account] varchar(20) null, " +
                        "[TinType] varchar(1) null, " +
                        "[Tin] varchar(100) null, " +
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
                        "[BatchPrint] varchar(1) null, " +
                        "[Keywords] varchar(40) null, " +
                        "[Other] varchar(100) null, " +
                        "[DateGranted] datetime null, " +
                        "[DateExercised] datetime null, " +
                        "[FMVGranted] decimal(18,2) null, " +
                        "[FMVExercised] decimal(18,2) null, " +
                        "[PriceExercised] decimal(18,2) null, " +
                        "[Shares] float null, " +
                        "[DateTransferred] datetime null, " +
                        "[PriceGrantedDate] float null, " +
                        "[RowVersion] guid DEFAULT genGUID not null, " +
                        "Primary Key (RecordNumber))";
                    command.ExecuteNonQuery();

                    command.CommandText = "CREATE INDEX [IX_PayerRecordNumber] ON [3922s] ([PayerRecordNumber])";
                    command.ExecuteNonQuery();

                    command.CommandText = "ALTER TABLE [3922s] ADD CONSTRAINT [FK_3922s_Payers_PayerRecordNumber] " +
                        "FOREIGN KEY ([PayerRecordNumber]) REFERENCES [Payers] ([RecordNumber])";
                    command.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Creates 5498s with its payer index and foreign key when the table is absent. There is no
        /// upgrade branch.
        /// </summary>
        private void ValidateTable5498s(QuaveNixContext context)
        {
            // Table: 5498s
            if (context.Database.Connection.GetSchema("Columns", new[] { null, null, "5498s" }).Rows.Count == 0)
            {
                using (DbCommand command = context.Database.Connection.CreateCommand())
                {
                    // cbRothIRA is a one-character flag and RothIRA is a decimal(18,2) amount.
                    // They are distinct columns with different types, so mapping code must not
                    // swap them. PostponedYear is varchar(4) and PostponedCode is varchar(8).
                    command.CommandText = "CREATE TABLE [5498s] " +
                        "([RecordNumber] int not null identity(1, 1), " +
                        "[PayerRecordNumber] int not null, " +
                        "[Id] varchar(40) null, " +
                        "[EntryDate] datetime null, " +
                        "[Account] varchar(20) null, " +
                        "[TinType] varchar(1) null, " +
                        "[Tin] varchar(100) null, " +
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
                        "[BatchPrint] varchar(1) null, " +
                        "[Keywords] varchar(40) null, " +
                        "[Other] varchar(100) null, " +
                        "[RegIra] decimal(18,2) null, " +
                        "[Rollover] decimal(18,2) null, " +
                        "[RothConv] decimal(18,2) null, " +
                        "[Rechar] decimal(18,2) null, " +
                        "[FMV] decimal(18,2) null, " +
                        "[LifeIns] decimal(18,2) null, " +
                        "[IRA] varchar(1) null, " +
                        "[SEP] varchar(1) null, " +
                        "[SIMPLE] varchar(1) null, " +
                        "[cbRothIRA] varchar(1) null, " +
                        "[SepContributions] decimal(18,2) null, " +
                        "[SimpleContributions] decimal(18,2) null, " +
                        "[RothIRA] decimal(18,2) null, " +
                        "[RMD] varchar(1) null, " +
                        "[RMDDate] datetime null, " +
                        "[RMDAmt] decimal(18,2) null, " +
                        "[Postponed] decimal(18,2) null, " +
                        "[PostponedYear] varchar(4) null, " +
                        "[PostponedCode] varchar(8) null, " +
                        "[Repayment] decimal(18,2) null, " +
                        "[RepaymentCode] varchar(40) null, " +
                        "[FMVAssets] decimal(18,2) null, " +
                        "[FMVAssetsCode] varchar(40) null, " +
                        "[RowVersion] guid DEFAULT genGUID not null, " +
                        "Primary Key (RecordNumber))";
                    command.ExecuteNonQuery();

                    command.CommandText = "CREATE INDEX [IX_PayerRecordNumber] ON [5498s] ([PayerRecordNumber])";
                    command.ExecuteNonQuery();
                    // As in the other form tables, this constraint needs the Payers table and its
                    // RecordNumber key to exist before it runs.
                    command.CommandText = "ALTER TABLE [5498s] ADD CONSTRAINT [FK_5498s_Payers_PayerRecordNumber] " +
                        "FOREIGN KEY ([PayerRecordNumber]) REFERENCES [Payers] ([RecordNumber])";
                    command.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Creates 5498ESAs with its payer index and foreign key when missing. Its only columns
        /// beyond the shared block are CoverdellESA and Rollover, both decimal(18,2).
        /// </summary>
        private void ValidateTable5498ESAs(QuaveNixContext context)
        {
            // Table: 5498ESAs
            if (context.Database.Connection.GetSchema("Columns", new[] { null, null, "5498ESAs" }).Rows.Count == 0)
            {
                using (DbCommand command = context.Database.Connection.CreateCommand())
                {
                    // The statement follows the common form layout: identity key, not-null
                    // PayerRecordNumber, the shared text block, form amounts, then RowVersion and
                    // the primary key clause.
                    command.CommandText = "CREATE TABLE [5498ESAs] " +
                        "([RecordNumber] int not null identity(1, 1), " +
                        "[PayerRecordNumber] int not null, " +
                        "[Id] varchar(40) null, " +
                        "[EntryDate] datetime null, " +
                        "[Account] varchar(20) null, " +
                        "[TinType] varchar(1) null, " +
                        "[Tin] varchar(100) null, " +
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
                        "[BatchPrint] varchar(1) null, " +
                        "[Keywords] varchar(40) null, " +
                        "[Other] varchar(100) null, " +
                        "[CoverdellESA] decimal(18,2) null, " +
                        "[Rollover] decimal(18,2) null, " +
                        "[RowVersion] guid DEFAULT genGUID not null, " +
                        "Primary Key (RecordNumber))";
                    command.ExecuteNonQuery();

                    command.CommandText = "CREATE INDEX [IX_PayerRecordNumber] ON [5498ESAs] ([PayerRecordNumber])";
                    command.ExecuteNonQuery();

                    command.CommandText = "ALTER TABLE [5498ESAs] ADD CONSTRAINT [FK_5498ESAs_Payers_PayerRecordNumber] " +
                        "FOREIGN KEY ([PayerRecordNumber]) REFERENCES [Payers] ([RecordNumber])";
                    command.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Creates 5498SAs with its payer index and foreign key when the Columns schema lists
        /// nothing for it. No upgrade branch follows.
        /// </summary>
        private void ValidateTable5498SAs(QuaveNixContext context)
        {
            // Table: 5498SAs
            if (context.Database.Connection.GetSchema("Columns", new[] { null, null, "5498SAs" }).Rows.Count == 0)
            {
                using (DbCommand command = context.Database.Connection.CreateCommand())
                {
                    // TotalMSALastYr and TotalMSAThisYr hold two separate decimal(18,2) totals.
                    // HSA, Archer and Medi are one-character flags, as in 1099SAs.
                    command.CommandText = "CREATE TABLE [5498SAs] " +
                        "([RecordNumber] int not null identity(1, 1), " +
                        "[PayerRecordNumber] int not null, " +
                        "[Id] varchar(40) null, " +
                        "[EntryDate] datetime null, " +
                        "[Account] varchar(20) null, " +
                        "[TinType] varchar(1) null, " +
                        "[Tin] varchar(100) null, " +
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
                        "[BatchPrint] varchar(1) null, " +
                        "[Keywords] varchar(40) null, " +
                        "[Other] varchar(100) null, " +
                        "[EmployeeMSA] decimal(18,2) null, " +
                        "[TotalMSALastYr] decimal(18,2) null, " +
                        "[TotalMSAThisYr] decimal(18,2) null, " +
                        "[MSARollover] decimal(18,2) null, " +
                        "[FMV] decimal(18,2) null, " +
                        "[HSA] varchar(1) null, " +
                        "[Archer] varchar(1) null, " +
                        "[Medi] varchar(1) null, " +
                        "[RowVersion] guid DEFAULT genGUID not null, " +
                        "Primary Key (RecordNumber))";
                    command.ExecuteNonQuery();

                    command.CommandText = "CREATE INDEX [IX_PayerRecordNumber] ON [5498SAs] ([PayerRecordNumber])";
                    command.ExecuteNonQuery();

                    command.CommandText = "ALTER TABLE [5498SAs] ADD CONSTRAINT [FK_5498SAs_Payers_PayerRecordNumber] " +
                        "FOREIGN KEY ([PayerRecordNumber]) REFERENCES [Payers] ([RecordNumber])";
                    command.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Creates W2s with its payer index and foreign key when the table is absent. Existing
        /// tables keep their columns.
        /// </summary>
        private void ValidateTableW2s(QuaveNixContext context)
        {
            // Table: W2s
            if (context.Database.Connection.GetSchema("Columns", new[] { null, null, "W2s" }).Rows.Count == 0)
            {
                using (DbCommand command = context.Database.Connection.CreateCommand())
                {
                    // Coded amounts come in pairs. BoxCode1 to BoxCode4 are varchar(2) with
                    // BoxAmt1 to BoxAmt4, and OtherCode1 to OtherCode4 are varchar(15) with
                    // OtherAmt1 to OtherAmt4. State slots hold a code, wage and tax; local slots
                    // use Loc1 and Loc2 of up to 20 characters.
                    command.CommandText = "CREATE TABLE [W2s] " +
                        "([RecordNumber] int not null identity(1, 1), " +
                        "[PayerRecordNumber] int not null, " +
                        "[Id] varchar(40) null, " +
                        "[EntryDate] datetime null, " +
                        "[Account] varchar(20) null, " +
                        "[TinType] varchar(1) null, " +
                        "[Tin] varchar(100) null, " +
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
                        "[BatchPrint] varchar(1) null, " +
                        "[Keywords] varchar(40) null, " +
                        "[Other] varchar(100) null, " +
                        "[Stat] varchar(1) null, " +
                        "[Deceased] varchar(1) null, " +
                        "[LegRep] varchar(1) null, " +
                        "[EMP942] varchar(1) null, " +
                        "[PPlan] varchar(1) null, " +
                        "[DefComp] varchar(1) null, " +
                        "[SickPay] varchar(1) null, " +
                        "[AllocTip] decimal(18,2) null, " +
                        "[FedTax] decimal(18,2) null, " +
                        "[Wages] decimal(18,2) null, " +
                        "[SSTax] decimal(18,2) null, " +
                        "[SSWage] decimal(18,2) null, " +
                        "[SSTip] decimal(18,2) null, " +
                        "[MediWage] decimal(18,2) null, " +
                        "[MediTax] decimal(18,2) null, " +
                        "[NQP457] decimal(18,2) null, " +
                        "[NQPNon457] decimal(18,2) null, " +
                        "[DCB] decimal(18,2) null, " +
                        "[Fringe] decimal(18,2) null, " +
                        "[BoxCode1] varchar(2) null, " +
                        "[BoxAmt1] decimal(18,2) null, " +
                        "[BoxCode2] varchar(2) null, " +
                        "[BoxAmt2] decimal(18,2) null, " +
                        "[BoxCode3] varchar(2) null, " +
                        "[BoxAmt3] decimal(18,2) null, " +
                        "[BoxCode4] varchar(2) null, " +
                        "[BoxAmt4] decimal(18,2) null, " +
                        "[OtherCode1] varchar(15) null, " +
                        "[OtherAmt1] decimal(18,2) null, " +
                        "[OtherCode2] varchar(15) null, " +
                        "[OtherAmt2] decimal(18,2) null, " +
                        "[OtherCode3] varchar(15) null, " +
                        "[OtherAmt3] decimal(18,2) null, " +
                        "[OtherCode4] varchar(15) null, " +
                        "[OtherAmt4] decimal(18,2) null, " +
                        "[St1] varchar(2) null, " +
                        "[StWage1] decimal(18,2) null, " +
                        "[StTax1] decimal(18,2) null, " +
                        "[St2] varchar(2) null, " +
                        "[StWage2] decimal(18,2) null, " +
                        "[StTax2] decimal(18,2) null, " +
                        "[Loc1] varchar(20) null, " +
                        "[LocWage1] decimal(18,2) null, " +
                        "[LocTax1] decimal(18,2) null, " +
                        "[Loc2] varchar(20) null, " +
                        "[LocWage2] decimal(18,2) null, " +
                        "[LocTax2] decimal(18,2) null, " +
                        "[RowVersion] guid DEFAULT genGUID not null, " +
                        "Primary Key (RecordNumber))";
                    command.ExecuteNonQuery();

                    command.CommandText = "CREATE INDEX [IX_PayerRecordNumber] ON [W2s] ([PayerRecordNumber])";
                    command.ExecuteNonQuery();

                    command.CommandText = "ALTER TABLE [W2s] ADD CONSTRAINT [FK_W2s_Payers_PayerRecordNumber] " +
                        "FOREIGN KEY ([PayerRecordNumber]) REFERENCES [Payers] ([RecordNumber])";
                    command.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Creates W2Gs with its payer index and foreign key when missing. This is the last of the
        /// form tables linked to Payers.
        /// </summary>
        private void ValidateTableW2Gs(QuaveNixContext context)
        {
            // Table: W2Gs
            if (context.Database.Connection.GetSchema("Columns", new[] { null, null, "W2Gs" }).Rows.Count == 0)
            {
                using (DbCommand command = context.Database.Connection.CreateCommand())
                {
                    // Race, Cashier and Window allow only 5 characters each, and TransNum, Id1 and
                    // Id2 allow 15. Local1 is varchar(11), the same width as in 1099Rs.
                    command.CommandText = "CREATE TABLE [W2Gs] " +
                        "([RecordNumber] int not null identity(1, 1), " +
                        "[PayerRecordNumber] int not null, " +
                        "[Id] varchar(40) null, " +
                        "[EntryDate] datetime null, " +
                        "[Account] varchar(20) null, " +
                        "[TinType] varchar(1) null, " +
                        "[Tin] varchar(100) null, " +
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
                        "[BatchPrint] varchar(1) null, " +
                        "[Keywords] varchar(40) null, " +
                        "[Other] varchar(100) null, " +
                        "[GProceeds] decimal(18,2) null, " +
                        "[DateWon] datetime null, " +
                        "[Wager] varchar(30) null, " +
                        "[OtherWager] varchar(30) null, " +
                        "[FedTax] decimal(18,2) null, " +
                        "[TransNum] varchar(15) null, " +
                        "[Race] varchar(5) null, " +
                        "[IdentWager] decimal(18,2) null, " +
                        "[Cashier] varchar(5) null, " +
                        "[Window] varchar(5) null, " +
                        "[Id1] varchar(15) null, " +
                        "[Id2] varchar(15) null, " +
                        "[St1] varchar(2) null, " +
                        "[StWinnings1] decimal(18,2) null, " +
                        "[StTax1] decimal(18,2) null, " +
                        "[LocalWinnings1] decimal(18,2) null, " +
                        "[LocalTax1] decimal(18,2) null, " +
                        "[Local1] varchar(11) null, " +
                        "[RowVersion] guid DEFAULT genGUID not null, " +
                        "Primary Key (RecordNumber))";
                    command.ExecuteNonQuery();

                    command.CommandText = "CREATE INDEX [IX_PayerRecordNumber] ON [W2Gs] ([PayerRecordNumber])";
                    command.ExecuteNonQuery();

                    command.CommandText = "ALTER TABLE [W2Gs] ADD CONSTRAINT [FK_W2Gs_Payers_PayerRecordNumber] " +
                        "FOREIGN KEY ([PayerRecordNumber]) REFERENCES [Payers] ([RecordNumber])";
                    command.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Creates EFilePayers when the Columns schema has no rows for it. It then adds an index on
        /// each of its two link columns and a foreign key to EFiles. There is no upgrade branch.
        /// </summary>
        private void ValidateTableEFilePayers(QuaveNixContext context)
        {
            // Table: EFilePayers
            if (context.Database.Connection.GetSchema("Columns", new[] { null, null, "EFilePayers" }).Rows.Count == 0)
            {
                DbCommand command = context.Database.Connection.CreateCommand();
                // EFileRecordNumber is nullable, so an EFilePayers row can exist without an EFiles
                // parent. A non-null value must match an EFiles row once the constraint below is
                // in place. PayerRecordNumber is not null. The table has no RowVersion column.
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
                    "Primary Key (RecordNumber))";
                command.ExecuteNonQuery();

                // The two CREATE INDEX statements target different columns, EFileRecordNumber and
                // PayerRecordNumber, each under its own index name.
                command.CommandText = "CREATE INDEX [IX_EFileRecordNumber] ON [EFilePayers] ([EFileRecordNumber])";
                command.ExecuteNonQuery();

                command.CommandText = "CREATE INDEX [IX_PayerRecordNumber] ON [EFilePayers] ([PayerRecordNumber])";
                command.ExecuteNonQuery();

                // The constraint names EFiles, so ValidateTableEFiles must already have run.
                // InitializeDatabase calls it just before this method.
                command.CommandText = "ALTER TABLE [EFilePayers] ADD CONSTRAINT [FK_EFilePayers_EFiles_EFileRecordNumber] " +
                    "FOREIGN KEY ([EFileRecordNumber]) REFERENCES [EFiles] ([RecordNumber])";
                command.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Creates EFilePayees when the table is absent. It adds indexes on both link columns and a
        /// foreign key to EFilePayers.
        /// </summary>
        private void ValidateTableEFilePayees(QuaveNixContext context)
        {
            // Table: EFilePayees
            if (context.Database.Connection.GetSchema("Columns", new[] { null, null, "EFilePayees" }).Rows.Count == 0)
            {
                DbCommand command = context.Database.Connection.CreateCommand();
                // Both EFilePayerRecordNumber and PayeeRecordNumber are nullable. Tin allows 100
                // characters, and the name and address columns use the same widths as the form
                // tables' payee columns.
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

                // The two indexes cover the two link columns, so rows can be looked up by either
                // value.
                command.CommandText = "CREATE INDEX [IX_EFilePayerRecordNumber] ON [EFilePayees] ([EFilePayerRecordNumber])";
                command.ExecuteNonQuery();

                command.CommandText = "CREATE INDEX [IX_PayeeRecordNumber] ON [EFilePayees] ([PayeeRecordNumber])";
                command.ExecuteNonQuery();

                // Only EFilePayerRecordNumber is constrained. Its values must match an
                // EFilePayers.RecordNumber or be null, which is why EFilePayers is validated
                // first.
                command.CommandText = "ALTER TABLE [EFilePayees] ADD CONSTRAINT [FK_EFilePayees_EFilePayers_EFilePayerRecordNumber] " +
                    "FOREIGN KEY ([EFilePayerRecordNumber]) REFERENCES [EFilePayers] ([RecordNumber])";
                command.ExecuteNonQuery();
            }
        }


        /// <summary>
        /// Creates EFiles, the parent of EFilePayers and EFileAttachments, when the Columns schema
        /// lists nothing for it. It adds no index or constraint of its own.
        /// </summary>
        private void ValidateTableEFiles(QuaveNixContext context)
        {
            // Table: EFiles
            if (context.Database.Connection.GetSchema("Columns", new[] { null, null, "EFiles" }).Rows.Count == 0)
            {
                DbCommand command = context.Database.Connection.CreateCommand();
                // Description, Status and Data are text columns with no declared length.
                // DateCreated is a nullable datetime, so a row can be inserted before any of these
                // values are known.
                command.CommandText = "CREATE TABLE [EFiles] " +
                    "([RecordNumber] int not null identity(1, 1), " +
                    "[DateCreated] datetime null, " +
                    "[Description] text null, " +
                    "[Status] text null, " +
                    "[Data] text null, " +
                    "Primary Key (RecordNumber))";
                command.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Creates EFileAttachments when the table is absent. It indexes the link column and ties
        /// it to EFiles with a foreign key.
        /// </summary>
        private void ValidateTableEFileAttachments(QuaveNixContext context)
        {
            // Table: EFileAttachments
            if (context.Database.Connection.GetSchema("Columns", new[] { null, null, "EFileAttachments" }).Rows.Count == 0)
            {
                DbCommand command = context.Database.Connection.CreateCommand();
                // Data is an image column, so attachment contents are kept as binary in the row.
                // OriginalFilename and Kind are unbounded text. EFileActivityRecordNumber is
                // nullable.
                command.CommandText = "CREATE TABLE [EFileAttachments] " +
                    "([RecordNumber] int not null identity(1, 1), " +
                    "[EFileActivityRecordNumber] int null, " +
                    "[OriginalFilename] text null, " +
                    "[Kind] text null, " +
                    "[Data] image null, " +
                    "Primary Key (RecordNumber))";
                command.ExecuteNonQuery();

                command.CommandText = "CREATE INDEX [IX_EFileActivityRecordNumber] ON [EFileAttachments] ([EFileActivityRecordNumber])";
                command.ExecuteNonQuery();

                // Although the column is named EFileActivityRecordNumber, the constraint points it
                // at EFiles(RecordNumber). Non-null values must be existing EFiles record numbers.
                command.CommandText = "ALTER TABLE [EFileAttachments] ADD CONSTRAINT [FK_EFileAttachments_EFiles_EFileActivityRecordNumber] " +
                    "FOREIGN KEY ([EFileActivityRecordNumber]) REFERENCES [EFiles] ([RecordNumber])";
                command.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Creates Transmit when the Columns schema has no rows for it. It is a standalone table
        /// with an identity key and no links to other tables.
        /// </summary>
        private void ValidateTableTransmit(QuaveNixContext context)
        {
            // Table: Transmit
            if (context.Database.Connection.GetSchema("Columns", new[] { null, null, "Transmit" }).Rows.Count == 0)
            {
                DbCommand command = context.Database.Connection.CreateCommand();
                // TCC and TCC1042S are varchar(5), PIN is varchar(17), and StateFiling is
                // varchar(2). The SameAsPayer columns are one-character flags. BusinessEmail and
                // TransmitterEMail allow 50 characters, narrower than the 255 used by Email
                // elsewhere.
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
                    "[RowVersion] guid DEFAULT genGUID not null, " +
                    "Primary Key (RecordNumber))";
                command.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Creates Users when it is missing. Otherwise it adds Email to an older Users table that
        /// lacks it. The schema rows are fetched once and used for both checks.
        /// </summary>
        private void ValidateTableUsers(QuaveNixContext context)
        {
            // Table: Users
            var schemaUsers = context.Database.Connection.GetSchema("Columns", new[] { null, null, "Users" });
            if (schemaUsers.Rows.Count == 0)
            {
                DbCommand command = context.Database.Connection.CreateCommand();
                // Email follows RowVersion at the end of the column list, so a fresh table and one
                // upgraded by the ALTER below both end with Email. The permission columns are
                // one-character flags.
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
                command.ExecuteNonQuery();
            }
            else if (FindSchemaRow(schemaUsers, "Email") == null)
            {
                // This branch runs only for an existing Users table without Email. A table created
                // just above already has the column, so at most one of the two branches runs per
                // call.
                using (DbCommand command = context.Database.Connection.CreateCommand())
                {
                    // Email is added as varchar(255), the same width as in the CREATE statement.
                    command.CommandText = "ALTER TABLE [Users] ADD [Email] varchar(255)";
                    command.ExecuteNonQuery();
                }
            }
        }

        // Table: Logs
        private void ValidateTableLogs(QuaveNixContext context)
        {
            // Table: Logs
            if (context.Database.Connection.GetSchema("Columns", new[] { null, null, "Logs" }).Rows.Count == 0)
            {
                // Creates Logs when the Columns schema lists nothing for it. It is the parent that
                // LogAttachments references through LogRecordNumber, so it must exist before that
                // validator runs.
                using (DbCommand command = context.Database.Connection.CreateCommand())
                {
                    // Description and Data are unbounded text. DateCreated is a nullable datetime.
                    // RowVersion is not null but has the genGUID default, so inserts that leave it
                    // out still succeed.
                    command.CommandText = "CREATE TABLE [Logs] " +
                        "([RecordNumber] int not null identity(1, 1), " +
                        "[DateCreated] datetime null, " +
                        "[Description] text null, " +
                        "[Data] text null, " +
                        "[RowVersion] guid DEFAULT genGUID not null, " +
                        "Primary Key (RecordNumber))";
                    command.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Creates LogAttachments when the table is absent, then indexes its link column and adds a
        /// foreign key to Logs. There is no upgrade branch.
        /// </summary>
        private void ValidateTableLogAttachments(QuaveNixContext context)
        {
            // Table: LogAttachments
            if (context.Database.Connection.GetSchema("Columns", new[] { null, null, "LogAttachments" }).Rows.Count == 0)
            {
                using (DbCommand command = context.Database.Connection.CreateCommand())
                {
                    // LogRecordNumber is not null, so every attachment must name a log. Data is an
                    // image column that holds the attachment's bytes in the row.
                    command.CommandText = "CREATE TABLE [LogAttachments] " +
                        "([RecordNumber] int not null identity(1, 1), " +
                        "[LogRecordNumber] int not null, " +
                        "[Kind] text null, " +
                        "[Description] text null, " +
                        "[OriginalFilename] text null, " +
                        "[Data] image null, " +
                        "[RowVersion] guid DEFAULT genGUID not null, " +
                        "Primary Key (RecordNumber))";
                    command.ExecuteNonQuery();

                    // Indexes LogRecordNumber, the column the constraint below ties to Logs.
                    command.CommandText = "CREATE INDEX [IX_LogRecordNumber] ON [LogAttachments] ([LogRecordNumber])";
                    command.ExecuteNonQuery();

                    // Every LogRecordNumber must match an existing Logs.RecordNumber. With a plain
                    // foreign key like this, a log that still has attachments cannot be deleted
                    // until its attachments are removed.
                    command.CommandText = "ALTER TABLE [LogAttachments] ADD CONSTRAINT [FK_LogAttachments_Logs_LogRecordNumber] " +
                        "FOREIGN KEY ([LogRecordNumber]) REFERENCES [Logs] ([RecordNumber])";
                    command.ExecuteNonQuery();
                }
            }
        }
    }
}
