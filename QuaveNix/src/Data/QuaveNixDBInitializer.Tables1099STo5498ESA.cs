/*
 * Brings seven form tables in the SQL database in line with the layout this code expects, one
 * private method per table, all following one pattern. Each method takes the context and three
 * schema DataTables for tables, columns and indexes. It asks the shared FindTableSchemaRow,
 * FindColumnSchemaRow and FindIndexSchemaRow helpers whether its pieces exist, and sends DDL over
 * context.Database.Connection only where a lookup returns null. A missing table is created whole,
 * then tied to Payers by a foreign key. An existing one gets the columns it lacks, and 1099SBs may
 * also have IssuersName widened. Both paths end in the same two index checks.
 */
using System.Data;
using System.Data.Entity;

namespace QuaveNix.Data {
    public partial class QuaveNixDBInitializer : IDatabaseInitializer<QuaveNixContext> {
        #region Tables

        /// <summary>
        /// Makes sure 1099Ss exists with its expected columns and indexes. Every step sends its own
        /// statement through ExecuteNonQuery, and an exception from any of them leaves the method
        /// at once, skipping the steps after it. The three schema tables are read but never updated
        /// here, so a column or index added by one step is not seen by later lookups in this call.
        /// Since each step is guarded by a lookup, a later call given fresh schema tables redoes
        /// only what is still absent.
        /// </summary>
        private void ValidateTable1099Ss(QuaveNixContext context, DataTable tablesSchema, DataTable columnsSchema, DataTable indexesSchema) {
            // Every statement below wraps this name in square brackets, which SQL Server needs
            // because an unquoted identifier cannot begin with a digit, as 1099Ss does.
            string tableName = "1099Ss";
            //Validate that the table exists on the sql server
            if (FindTableSchemaRow(tablesSchema, tableName) == null) {
                //Table doesn't exist, add it
                using (var command = context.Database.Connection.CreateCommand()) {
                    // Builds the table from the thirty leading columns that every CREATE statement
                    // in this file shares, RecordNumber through Other, then six columns of its
                    // own, with RowVersion last. Only RecordNumber, PayerRecordNumber and
                    // RowVersion are not null. RecordNumber is identity(1, 1) and the primary key,
                    // so the first row inserted gets 1, the next 2, and so on. Amounts are
                    // decimal(18, 2): at most 16 digits before the point and exactly 2 after, so
                    // 1234.5 is stored as 1234.50.
                    command.CommandText = $"CREATE TABLE [{tableName}] ([RecordNumber] int not null identity(1, 1), [PayerRecordNumber] int not null, [Id] varchar(40) null, [ParentId] varchar(40) null, [EntryDate] datetime null, [Account] varchar(20) null, [TinType] varchar(1) null, [Tin] varchar(100) null, [TinStatus] varchar(100) null, [Payee] varchar(40) null, [Payee2] varchar(40) null, [Addr] varchar(40) null, [Addr2] varchar(40) null, [City] varchar(30) null, [State] varchar(2) null, [Zip] varchar(10) null, [Email] varchar(255) null, [EmailSent] varchar(1) null, [EmailConfirmed] varchar(1) null, [NameControl] varchar(2) null, [Special] varchar(70) null, [TinNot] varchar(1) null, [Corrected] varchar(1) null, [EfileStatus] varchar(20) null, [EfileDate] datetime null, [InterfaceId] varchar(50) null, [EfileDescription] varchar(255) null, [BatchPrint] varchar(1) null, [Keywords] varchar(40) null, [Other] varchar(100) null, [CloseDate] datetime null, [GProceeds] decimal(18, 2) null, [PST] varchar(1) null, [ForeignTransferor] varchar(1) null, [Buyers] decimal(18, 2) null, [PropAddress] varchar(100) null, [RowVersion] guid DEFAULT genGUID not null, Primary Key (RecordNumber))";
                    // The table must exist before the next statement can attach a constraint to
                    // it, so this CREATE has to run first.
                    command.ExecuteNonQuery();

                    // Ties PayerRecordNumber to Payers.RecordNumber. SQL Server rejects this
                    // statement if the Payers table is not there yet, so Payers has to be in place
                    // before a missing 1099Ss is created. Afterwards, any insert or update whose
                    // PayerRecordNumber matches no payer row fails.
                    command.CommandText = $"ALTER TABLE [{tableName}] ADD CONSTRAINT [FK_{tableName}_Payers_PayerRecordNumber] FOREIGN KEY ([PayerRecordNumber]) REFERENCES [Payers] ([RecordNumber])";
                    // One command object serves both statements by replacing CommandText, and the
                    // using block disposes it only after the constraint is added.
                    command.ExecuteNonQuery();
                }
            } else {
                //Table exists, check for any missing columns
                if (FindColumnSchemaRow(columnsSchema, tableName, "ParentId") == null) {
                    // Added columns are nullable with no default, which SQL Server accepts even
                    // when the table already holds rows; those rows simply read NULL in the new
                    // column. A NOT NULL column without a default would fail on a non-empty table.
                    using (var command = context.Database.Connection.CreateCommand()) {
                        command.CommandText = $"ALTER TABLE [{tableName}] ADD [ParentId] varchar(40)";
                        command.ExecuteNonQuery();
                    }
                }
                // Width varchar(50) matches the CREATE statement, so a patched table and a freshly
                // built one end up with the same InterfaceId size.
                if (FindColumnSchemaRow(columnsSchema, tableName, "InterfaceId") == null) {
                    using (var command = context.Database.Connection.CreateCommand()) {
                        command.CommandText = $"ALTER TABLE [{tableName}] ADD [InterfaceId] varchar(50)";
                        command.ExecuteNonQuery();
                    }
                }
                // The four column checks are independent. A table lacking all of them receives
                // four separate ALTER statements in this order, and one that has them all receives
                // none.
                if (FindColumnSchemaRow(columnsSchema, tableName, "EFileDescription") == null) {
                    using (var command = context.Database.Connection.CreateCommand()) {
                        command.CommandText = $"ALTER TABLE [{tableName}] ADD [EFileDescription] varchar(255)";
                        command.ExecuteNonQuery();
                    }
                }
                // TinStatus gets varchar(100), the same width the CREATE statement gives it.
                // Existing rows hold NULL here until a value is written.
                if (FindColumnSchemaRow(columnsSchema, tableName, "TinStatus") == null) {
                    using (var command = context.Database.Connection.CreateCommand()) {
                        command.CommandText = $"ALTER TABLE [{tableName}] ADD [TinStatus] varchar(100)";
                        command.ExecuteNonQuery();
                    }
                }
            }

            //Validate that the table's indexes exist
            if (FindIndexSchemaRow(indexesSchema, tableName, "IX_PayerRecordNumber") == null) {
                using (var command = context.Database.Connection.CreateCommand()) {
                    // The index checks sit outside the if/else, so they also run right after
                    // CREATE TABLE. If indexesSchema was read together with tablesSchema, it has
                    // no rows for a table that did not exist, so both lookups return null and a
                    // new table leaves this method with both indexes. SQL Server does not index
                    // foreign key columns by itself, so this index is what serves lookups and
                    // joins by payer.
                    command.CommandText = $"CREATE INDEX [IX_PayerRecordNumber] ON [{tableName}] ([PayerRecordNumber])";
                    command.ExecuteNonQuery();
                }
            }
            if (FindIndexSchemaRow(indexesSchema, tableName, "IX_Id") == null) {
                using (var command = context.Database.Connection.CreateCommand()) {
                    // A plain CREATE INDEX is nonclustered and non-unique, so duplicate Id values
                    // remain allowed. In SQL Server, index names only need to be unique per table,
                    // which is why every table here can reuse IX_Id and IX_PayerRecordNumber.
                    command.CommandText = $"CREATE INDEX [IX_Id] ON [{tableName}] ([Id])";
                    command.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Follows the same steps as ValidateTable1099Ss; only the table name and the trailing form
        /// columns of the CREATE statement differ. A change to the shared thirty columns, the patch
        /// list or the indexes has to be repeated in every method of this file, or the tables drift
        /// apart.
        /// </summary>
        private void ValidateTable1099SAs(QuaveNixContext context, DataTable tablesSchema, DataTable columnsSchema, DataTable indexesSchema) {
            string tableName = "1099SAs";
            //Validate that the table exists on the sql server
            if (FindTableSchemaRow(tablesSchema, tableName) == null) {
                //Table doesn't exist, add it
                using (var command = context.Database.Connection.CreateCommand()) {
                    // After the shared columns come GrossDistribution, Earnings and FMV as
                    // decimal(18, 2) amounts, DistCode as text up to 20 characters, and HSA,
                    // Archer and Medi as one-character columns.
                    command.CommandText = $"CREATE TABLE [{tableName}] ([RecordNumber] int not null identity(1, 1), [PayerRecordNumber] int not null, [Id] varchar(40) null, [ParentId] varchar(40) null, [EntryDate] datetime null, [Account] varchar(20) null, [TinType] varchar(1) null, [Tin] varchar(100) null, [TinStatus] varchar(100) null, [Payee] varchar(40) null, [Payee2] varchar(40) null, [Addr] varchar(40) null, [Addr2] varchar(40) null, [City] varchar(30) null, [State] varchar(2) null, [Zip] varchar(10) null, [Email] varchar(255) null, [EmailSent] varchar(1) null, [EmailConfirmed] varchar(1) null, [NameControl] varchar(2) null, [Special] varchar(70) null, [TinNot] varchar(1) null, [Corrected] varchar(1) null, [EfileStatus] varchar(20) null, [EfileDate] datetime null, [InterfaceId] varchar(50) null, [EfileDescription] varchar(255) null, [BatchPrint] varchar(1) null, [Keywords] varchar(40) null, [Other] varchar(100) null, [GrossDistribution] decimal(18, 2) null, [Earnings] decimal(18, 2) null, [DistCode] varchar(20) null, [FMV] decimal(18, 2) null, [HSA] varchar(1) null, [Archer] varchar(1) null, [Medi] varchar(1) null, [RowVersion] guid DEFAULT genGUID not null, Primary Key (RecordNumber))";
                    command.ExecuteNonQuery();

                    // The constraint name is built as FK_ plus the table name plus
                    // _Payers_PayerRecordNumber, giving FK_1099SAs_Payers_PayerRecordNumber here.
                    // Constraint names must be unique within a schema, and the table name inside
                    // it keeps the names from colliding.
                    command.CommandText = $"ALTER TABLE [{tableName}] ADD CONSTRAINT [FK_{tableName}_Payers_PayerRecordNumber] FOREIGN KEY ([PayerRecordNumber]) REFERENCES [Payers] ([RecordNumber])";
                    command.ExecuteNonQuery();
                }
            } else {
                //Table exists, check for any missing columns
                if (FindColumnSchemaRow(columnsSchema, tableName, "ParentId") == null) {
                    using (var command = context.Database.Connection.CreateCommand()) {
                        // Existing rows get NULL for ParentId; the column is varchar(40), the same
                        // width as Id.
                        command.CommandText = $"ALTER TABLE [{tableName}] ADD [ParentId] varchar(40)";
                        command.ExecuteNonQuery();
                    }
                }
                if (FindColumnSchemaRow(columnsSchema, tableName, "InterfaceId") == null) {
                    using (var command = context.Database.Connection.CreateCommand()) {
                        command.CommandText = $"ALTER TABLE [{tableName}] ADD [InterfaceId] varchar(50)";
                        command.ExecuteNonQuery();
                    }
                }
                if (FindColumnSchemaRow(columnsSchema, tableName, "EFileDescription") == null) {
                    using (var command = context.Database.Connection.CreateCommand()) {
                        command.CommandText = $"ALTER TABLE [{tableName}] ADD [EFileDescription] varchar(255)";
                        command.ExecuteNonQuery();
                    }
                }
                if (FindColumnSchemaRow(columnsSchema, tableName, "TinStatus") == null) {
                    using (var command = context.Database.Connection.CreateCommand()) {
                        command.CommandText = $"ALTER TABLE [{tableName}] ADD [TinStatus] varchar(100)";
                        command.ExecuteNonQuery();
                    }
                }
            }

            //Validate that the table's indexes exist
            if (FindIndexSchemaRow(indexesSchema, tableName, "IX_PayerRecordNumber") == null) {
                using (var command = context.Database.Connection.CreateCommand()) {
                    // Skipped when indexesSchema already lists IX_PayerRecordNumber for 1099SAs,
                    // so repeated calls with an up-to-date schema issue no index DDL.
                    command.CommandText = $"CREATE INDEX [IX_PayerRecordNumber] ON [{tableName}] ([PayerRecordNumber])";
                    command.ExecuteNonQuery();
                }
            }
            if (FindIndexSchemaRow(indexesSchema, tableName, "IX_Id") == null) {
                using (var command = context.Database.Connection.CreateCommand()) {
                    command.CommandText = $"CREATE INDEX [IX_Id] ON [{tableName}] ([Id])";
                    command.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Differs from the other methods by one extra step on an existing table: IssuersName is
        /// widened to 39 characters when narrower, before the missing columns are added. Its CREATE
        /// statement already declares IssuersName as varchar(39).
        /// </summary>
        private void ValidateTable1099SBs(QuaveNixContext context, DataTable tablesSchema, DataTable columnsSchema, DataTable indexesSchema) {
            string tableName = "1099SBs";
            //Validate that the table exists on the sql server
            if (FindTableSchemaRow(tablesSchema, tableName) == null) {
                //Table doesn't exist, add it
                using (var command = context.Database.Connection.CreateCommand()) {
                    // Form columns here are Investment and SurrenderAmt as decimal(18, 2) and
                    // IssuersName as varchar(39). The 39 matches the width the update branch below
                    // enforces on existing tables.
                    command.CommandText = $"CREATE TABLE [{tableName}] ([RecordNumber] int not null identity(1, 1), [PayerRecordNumber] int not null, [Id] varchar(40) null, [ParentId] varchar(40) null, [EntryDate] datetime null, [Account] varchar(20) null, [TinType] varchar(1) null, [Tin] varchar(100) null, [TinStatus] varchar(100) null, [Payee] varchar(40) null, [Payee2] varchar(40) null, [Addr] varchar(40) null, [Addr2] varchar(40) null, [City] varchar(30) null, [State] varchar(2) null, [Zip] varchar(10) null, [Email] varchar(255) null, [EmailSent] varchar(1) null, [EmailConfirmed] varchar(1) null, [NameControl] varchar(2) null, [Special] varchar(70) null, [TinNot] varchar(1) null, [Corrected] varchar(1) null, [EfileStatus] varchar(20) null, [EfileDate] datetime null, [InterfaceId] varchar(50) null, [EfileDescription] varchar(255) null, [BatchPrint] varchar(1) null, [Keywords] varchar(40) null, [Other] varchar(100) null, [Investment] decimal(18, 2) null, [SurrenderAmt] decimal(18, 2) null, [IssuersName] varchar(39) null, [RowVersion] guid DEFAULT genGUID not null, Primary Key (RecordNumber))";
                    command.ExecuteNonQuery();

                    command.CommandText = $"ALTER TABLE [{tableName}] ADD CONSTRAINT [FK_{tableName}_Payers_PayerRecordNumber] FOREIGN KEY ([PayerRecordNumber]) REFERENCES [Payers] ([RecordNumber])";
                    command.ExecuteNonQuery();
                }
            } else {
                //Table exists, check for any missing columns
                if (long.Parse(FindColumnSchemaRow(columnsSchema, tableName, "IssuersName")["CHARACTER_MAXIMUM_LENGTH"].ToString()) < 39) {
                    using (var command = context.Database.Connection.CreateCommand()) {
                        // ALTER COLUMN changes the width in place. Going wider keeps every
                        // existing value, since each one already fits the old, smaller width.
                        command.CommandText = $"ALTER TABLE [{tableName}] ALTER COLUMN IssuersName varchar(39)";
                        command.ExecuteNonQuery();
                    }
                }
                // From here the update branch matches the other tables: the four shared columns
                // are added only when their lookups return null.
                if (FindColumnSchemaRow(columnsSchema, tableName, "ParentId") == null) {
                    using (var command = context.Database.Connection.CreateCommand()) {
                        command.CommandText = $"ALTER TABLE [{tableName}] ADD [ParentId] varchar(40)";
                        command.ExecuteNonQuery();
                    }
                }
                if (FindColumnSchemaRow(columnsSchema, tableName, "InterfaceId") == null) {
                    using (var command = context.Database.Connection.CreateCommand()) {
                        command.CommandText = $"ALTER TABLE [{tableName}] ADD [InterfaceId] varchar(50)";
                        command.ExecuteNonQuery();
                    }
                }
                if (FindColumnSchemaRow(columnsSchema, tableName, "EFileDescription") == null) {
                    using (var command = context.Database.Connection.CreateCommand()) {
                        command.CommandText = $"ALTER TABLE [{tableName}] ADD [EFileDescription] varchar(255)";
                        command.ExecuteNonQuery();
                    }
                }
                if (FindColumnSchemaRow(columnsSchema, tableName, "TinStatus") == null) {
                    using (var command = context.Database.Connection.CreateCommand()) {
                        command.CommandText = $"ALTER TABLE [{tableName}] ADD [TinStatus] varchar(100)";
                        command.ExecuteNonQuery();
                    }
                }
            }

            //Validate that the table's indexes exist
            if (FindIndexSchemaRow(indexesSchema, tableName, "IX_PayerRecordNumber") == null) {
                using (var command = context.Database.Connection.CreateCommand()) {
                    // Index creation reads only the passed schema tables, so it behaves the same
                    // whether the table was just created or already existed and was patched.
                    command.CommandText = $"CREATE INDEX [IX_PayerRecordNumber] ON [{tableName}] ([PayerRecordNumber])";
                    command.ExecuteNonQuery();
                }
            }
            if (FindIndexSchemaRow(indexesSchema, tableName, "IX_Id") == null) {
                using (var command = context.Database.Connection.CreateCommand()) {
                    command.CommandText = $"CREATE INDEX [IX_Id] ON [{tableName}] ([Id])";
                    command.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Same flow as the tables above. The form-specific part is the set of columns in the
        /// CREATE statement; an existing 3921s is checked only for the four shared columns, not for
        /// those form columns.
        /// </summary>
        private void ValidateTable3921s(QuaveNixContext context, DataTable tablesSchema, DataTable columnsSchema, DataTable indexesSchema) {
            string tableName = "3921s";
            //Validate that the table exists on the sql server
            if (FindTableSchemaRow(tablesSchema, tableName) == null) {
                //Table doesn't exist, add it
                using (var command = context.Database.Connection.CreateCommand()) {
                    // Shares is declared float, an approximate binary type, unlike the decimal(18,
                    // 2) price columns: a value such as 0.1 is stored as the nearest binary
                    // fraction rather than exactly. DateGranted and DateExercised are datetime,
                    // and Description holds up to 100 characters.
                    command.CommandText = $"CREATE TABLE [{tableName}] ([RecordNumber] int not null identity(1, 1), [PayerRecordNumber] int not null, [Id] varchar(40) null, [ParentId] varchar(40) null, [EntryDate] datetime null, [Account] varchar(20) null, [TinType] varchar(1) null, [Tin] varchar(100) null, [TinStatus] varchar(100) null, [Payee] varchar(40) null, [Payee2] varchar(40) null, [Addr] varchar(40) null, [Addr2] varchar(40) null, [City] varchar(30) null, [State] varchar(2) null, [Zip] varchar(10) null, [Email] varchar(255) null, [EmailSent] varchar(1) null, [EmailConfirmed] varchar(1) null, [NameControl] varchar(2) null, [Special] varchar(70) null, [TinNot] varchar(1) null, [Corrected] varchar(1) null, [EfileStatus] varchar(20) null, [EfileDate] datetime null, [InterfaceId] varchar(50) null, [EfileDescription] varchar(255) null, [BatchPrint] varchar(1) null, [Keywords] varchar(40) null, [Other] varchar(100) null, [DateGranted] datetime null, [DateExercised] datetime null, [PriceExercised] decimal(18, 2) null, [FMVExercised] decimal(18, 2) null, [Shares] float null, [Description] varchar(100) null, [RowVersion] guid DEFAULT genGUID not null, Primary Key (RecordNumber))";
                    command.ExecuteNonQuery();

                    command.CommandText = $"ALTER TABLE [{tableName}] ADD CONSTRAINT [FK_{tableName}_Payers_PayerRecordNumber] FOREIGN KEY ([PayerRecordNumber]) REFERENCES [Payers] ([RecordNumber])";
                    command.ExecuteNonQuery();
                }
            } else {
                //Table exists, check for any missing columns
                if (FindColumnSchemaRow(columnsSchema, tableName, "ParentId") == null) {
                    using (var command = context.Database.Connection.CreateCommand()) {
                        command.CommandText = $"ALTER TABLE [{tableName}] ADD [ParentId] varchar(40)";
                        command.ExecuteNonQuery();
                    }
                }
                if (FindColumnSchemaRow(columnsSchema, tableName, "InterfaceId") == null) {
                    using (var command = context.Database.Connection.CreateCommand()) {
                        command.CommandText = $"ALTER TABLE [{tableName}] ADD [InterfaceId] varchar(50)";
                        command.ExecuteNonQuery();
                    }
                }
                if (FindColumnSchemaRow(columnsSchema, tableName, "EFileDescription") == null) {
                    using (var command = context.Database.Connection.CreateCommand()) {
                        command.CommandText = $"ALTER TABLE [{tableName}] ADD [EFileDescription] varchar(255)";
                        command.ExecuteNonQuery();
                    }
                }
                if (FindColumnSchemaRow(columnsSchema, tableName, "TinStatus") == null) {
                    using (var command = context.Database.Connection.CreateCommand()) {
                        command.CommandText = $"ALTER TABLE [{tableName}] ADD [TinStatus] varchar(100)";
                        command.ExecuteNonQuery();
                    }
                }
            }

            //Validate that the table's indexes exist
            if (FindIndexSchemaRow(indexesSchema, tableName, "IX_PayerRecordNumber") == null) {
                using (var command = context.Database.Connection.CreateCommand()) {
                    command.CommandText = $"CREATE INDEX [IX_PayerRecordNumber] ON [{tableName}] ([PayerRecordNumber])";
                    command.ExecuteNonQuery();
                }
            }
            if (FindIndexSchemaRow(indexesSchema, tableName, "IX_Id") == null) {
                using (var command = context.Database.Connection.CreateCommand()) {
                    command.CommandText = $"CREATE INDEX [IX_Id] ON [{tableName}] ([Id])";
                    command.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Builds or patches 3922s with the same steps. Besides the name, it differs from 3921s
        /// only in its form columns: FMVGranted, DateTransferred and PriceGrantedDate are added and
        /// Description is absent.
        /// </summary>
        private void ValidateTable3922s(QuaveNixContext context, DataTable tablesSchema, DataTable columnsSchema, DataTable indexesSchema) {
            string tableName = "3922s";
            //Validate that the table exists on the sql server
            if (FindTableSchemaRow(tablesSchema, tableName) == null) {
                //Table doesn't exist, add it
                using (var command = context.Database.Connection.CreateCommand()) {
                    // Shares and PriceGrantedDate are float, so they hold approximate values,
                    // while FMVGranted, FMVExercised and PriceExercised are exact decimal(18, 2)
                    // amounts. DateTransferred is datetime and nullable like the other form
                    // columns.
                    command.CommandText = $"CREATE TABLE [{tableName}] ([RecordNumber] int not null identity(1, 1), [PayerRecordNumber] int not null, [Id] varchar(40) null, [ParentId] varchar(40) null, [EntryDate] datetime null, [Account] varchar(20) null, [TinType] varchar(1) null, [Tin] varchar(100) null, [TinStatus] varchar(100) null, [Payee] varchar(40) null, [Payee2] varchar(40) null, [Addr] varchar(40) null, [Addr2] varchar(40) null, [City] varchar(30) null, [State] varchar(2) null, [Zip] varchar(10) null, [Email] varchar(255) null, [EmailSent] varchar(1) null, [EmailConfirmed] varchar(1) null, [NameControl] varchar(2) null, [Special] varchar(70) null, [TinNot] varchar(1) null, [Corrected] varchar(1) null, [EfileStatus] varchar(20) null, [EfileDate] datetime null, [InterfaceId] varchar(50) null, [EfileDescription] varchar(255) null, [BatchPrint] varchar(1) null, [Keywords] varchar(40) null, [Other] varchar(100) null, [DateGranted] datetime null, [DateExercised] datetime null, [FMVGranted] decimal(18, 2) null, [FMVExercised] decimal(18, 2) null, [PriceExercised] decimal(18, 2) null, [Shares] float null, [DateTransferred] datetime null, [PriceGrantedDate] float null, [RowVersion] guid DEFAULT genGUID not null, Primary Key (RecordNumber))";
                    command.ExecuteNonQuery();

                    command.CommandText = $"ALTER TABLE [{tableName}] ADD CONSTRAINT [FK_{tableName}_Payers_PayerRecordNumber] FOREIGN KEY ([PayerRecordNumber]) REFERENCES [Payers] ([RecordNumber])";
                    command.ExecuteNonQuery();
                }
            } else {
                //Table exists, check for any missing columns
                if (FindColumnSchemaRow(columnsSchema, tableName, "ParentId") == null) {
                    using (var command = context.Database.Connection.CreateCommand()) {
                        command.CommandText = $"ALTER TABLE [{tableName}] ADD [ParentId] varchar(40)";
                        command.ExecuteNonQuery();
                    }
                }
                if (FindColumnSchemaRow(columnsSchema, tableName, "InterfaceId") == null) {
                    using (var command = context.Database.Connection.CreateCommand()) {
                        command.CommandText = $"ALTER TABLE [{tableName}] ADD [InterfaceId] varchar(50)";
                        command.ExecuteNonQuery();
                    }
                }
                if (FindColumnSchemaRow(columnsSchema, tableName, "EFileDescription") == null) {
                    using (var command = context.Database.Connection.CreateCommand()) {
                        command.CommandText = $"ALTER TABLE [{tableName}] ADD [EFileDescription] varchar(255)";
                        command.ExecuteNonQuery();
                    }
                }
                if (FindColumnSchemaRow(columnsSchema, tableName, "TinStatus") == null) {
                    using (var command = context.Database.Connection.CreateCommand()) {
                        command.CommandText = $"ALTER TABLE [{tableName}] ADD [TinStatus] varchar(100)";
                        command.ExecuteNonQuery();
                    }
                }
            }

            //Validate that the table's indexes exist
            if (FindIndexSchemaRow(indexesSchema, tableName, "IX_PayerRecordNumber") == null) {
                using (var command = context.Database.Connection.CreateCommand()) {
                    command.CommandText = $"CREATE INDEX [IX_PayerRecordNumber] ON [{tableName}] ([PayerRecordNumber])";
                    command.ExecuteNonQuery();
                }
            }
            if (FindIndexSchemaRow(indexesSchema, tableName, "IX_Id") == null) {
                using (var command = context.Database.Connection.CreateCommand()) {
                    command.CommandText = $"CREATE INDEX [IX_Id] ON [{tableName}] ([Id])";
                    command.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Creates or patches 5498s, the widest table in this file, with twenty-three form columns
        /// after the shared thirty. As elsewhere, an existing table is checked only for the four
        /// shared columns and the two indexes.
        /// </summary>
        private void ValidateTable5498s(QuaveNixContext context, DataTable tablesSchema, DataTable columnsSchema, DataTable indexesSchema) {
            string tableName = "5498s";
            //Validate that the table exists on the sql server
            if (FindTableSchemaRow(tablesSchema, tableName) == null) {
                //Table doesn't exist, add it
                using (var command = context.Database.Connection.CreateCommand()) {
                    // Amount columns such as RegIra, Rollover and RMDAmt are decimal(18, 2). IRA,
                    // SEP, SIMPLE, cbRothIRA and RMD are one-character columns, PostponedYear
                    // holds up to four characters and PostponedCode up to eight. RothIRA, an
                    // amount, and cbRothIRA, a single character, are separate columns.
                    command.CommandText = $"CREATE TABLE [{tableName}] ([RecordNumber] int not null identity(1, 1), [PayerRecordNumber] int not null, [Id] varchar(40) null, [ParentId] varchar(40) null, [EntryDate] datetime null, [Account] varchar(20) null, [TinType] varchar(1) null, [Tin] varchar(100) null, [TinStatus] varchar(100) null, [Payee] varchar(40) null, [Payee2] varchar(40) null, [Addr] varchar(40) null, [Addr2] varchar(40) null, [City] varchar(30) null, [State] varchar(2) null, [Zip] varchar(10) null, [Email] varchar(255) null, [EmailSent] varchar(1) null, [EmailConfirmed] varchar(1) null, [NameControl] varchar(2) null, [Special] varchar(70) null, [TinNot] varchar(1) null, [Corrected] varchar(1) null, [EfileStatus] varchar(20) null, [EfileDate] datetime null, [InterfaceId] varchar(50) null, [EfileDescription] varchar(255) null, [BatchPrint] varchar(1) null, [Keywords] varchar(40) null, [Other] varchar(100) null, [RegIra] decimal(18, 2) null, [Rollover] decimal(18, 2) null, [RothConv] decimal(18, 2) null, [Rechar] decimal(18, 2) null, [FMV] decimal(18, 2) null, [LifeIns] decimal(18, 2) null, [IRA] varchar(1) null, [SEP] varchar(1) null, [SIMPLE] varchar(1) null, [cbRothIRA] varchar(1) null, [SepContributions] decimal(18, 2) null, [SimpleContributions] decimal(18, 2) null, [RothIRA] decimal(18, 2) null, [RMD] varchar(1) null, [RMDDate] datetime null, [RMDAmt] decimal(18, 2) null, [Postponed] decimal(18, 2) null, [PostponedYear] varchar(4) null, [PostponedCode] varchar(8) null, [Repayment] decimal(18, 2) null, [RepaymentCode] varchar(40) null, [FMVAssets] decimal(18, 2) null, [FMVAssetsCode] varchar(40) null, [RowVersion] guid DEFAULT genGUID not null, Primary Key (RecordNumber))";
                    command.ExecuteNonQuery();

                    command.CommandText = $"ALTER TABLE [{tableName}] ADD CONSTRAINT [FK_{tableName}_Payers_PayerRecordNumber] FOREIGN KEY ([PayerRecordNumber]) REFERENCES [Payers] ([RecordNumber])";
                    command.ExecuteNonQuery();
                }
            } else {
                //Table exists, check for any missing columns
                if (FindColumnSchemaRow(columnsSchema, tableName, "ParentId") == null) {
                    using (var command = context.Database.Connection.CreateCommand()) {
                        command.CommandText = $"ALTER TABLE [{tableName}] ADD [ParentId] varchar(40)";
                        command.ExecuteNonQuery();
                    }
                }
                if (FindColumnSchemaRow(columnsSchema, tableName, "InterfaceId") == null) {
                    using (var command = context.Database.Connection.CreateCommand()) {
                        command.CommandText = $"ALTER TABLE [{tableName}] ADD [InterfaceId] varchar(50)";
                        command.ExecuteNonQuery();
                    }
                }
                if (FindColumnSchemaRow(columnsSchema, tableName, "EFileDescription") == null) {
                    using (var command = context.Database.Connection.CreateCommand()) {
                        command.CommandText = $"ALTER TABLE [{tableName}] ADD [EFileDescription] varchar(255)";
                        command.ExecuteNonQuery();
                    }
                }
                if (FindColumnSchemaRow(columnsSchema, tableName, "TinStatus") == null) {
                    using (var command = context.Database.Connection.CreateCommand()) {
                        command.CommandText = $"ALTER TABLE [{tableName}] ADD [TinStatus] varchar(100)";
                        command.ExecuteNonQuery();
                    }
                }
            }

            //Validate that the table's indexes exist
            if (FindIndexSchemaRow(indexesSchema, tableName, "IX_PayerRecordNumber") == null) {
                using (var command = context.Database.Connection.CreateCommand()) {
                    command.CommandText = $"CREATE INDEX [IX_PayerRecordNumber] ON [{tableName}] ([PayerRecordNumber])";
                    command.ExecuteNonQuery();
                }
            }
            if (FindIndexSchemaRow(indexesSchema, tableName, "IX_Id") == null) {
                using (var command = context.Database.Connection.CreateCommand()) {
                    command.CommandText = $"CREATE INDEX [IX_Id] ON [{tableName}] ([Id])";
                    command.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Creates or patches 5498ESAs, the narrowest table here: the shared thirty columns plus
        /// CoverdellESA and Rollover, both decimal(18, 2). Its update and index steps match every
        /// other method in this file, apart from the IssuersName step that only 1099SBs has.
        /// </summary>
        private void ValidateTable5498ESAs(QuaveNixContext context, DataTable tablesSchema, DataTable columnsSchema, DataTable indexesSchema) {
            string tableName = "5498ESAs";
            //Validate that the table exists on the sql server
            if (FindTableSchemaRow(tablesSchema, tableName) == null) {
                //Table doesn't exist, add it
                using (var command = context.Database.Connection.CreateCommand()) {
                    command.CommandText = $"CREATE TABLE [{tableName}] ([RecordNumber] int not null identity(1, 1), [PayerRecordNumber] int not null, [Id] varchar(40) null, [ParentId] varchar(40) null, [EntryDate] datetime null, [Account] varchar(20) null, [TinType] varchar(1) null, [Tin] varchar(100) null, [TinStatus] varchar(100) null, [Payee] varchar(40) null, [Payee2] varchar(40) null, [Addr] varchar(40) null, [Addr2] varchar(40) null, [City] varchar(30) null, [State] varchar(2) null, [Zip] varchar(10) null, [Email] varchar(255) null, [EmailSent] varchar(1) null, [EmailConfirmed] varchar(1) null, [NameControl] varchar(2) null, [Special] varchar(70) null, [TinNot] varchar(1) null, [Corrected] varchar(1) null, [EfileStatus] varchar(20) null, [EfileDate] datetime null, [InterfaceId] varchar(50) null, [EfileDescription] varchar(255) null, [BatchPrint] varchar(1) null, [Keywords] varchar(40) null, [Other] varchar(100) null, [CoverdellESA] decimal(18, 2) null, [Rollover] decimal(18, 2) null, [RowVersion] guid DEFAULT genGUID not null, Primary Key (RecordNumber))";
                    command.ExecuteNonQuery();

                    command.CommandText = $"ALTER TABLE [{tableName}] ADD CONSTRAINT [FK_{tableName}_Payers_PayerRecordNumber] FOREIGN KEY ([PayerRecordNumber]) REFERENCES [Payers] ([RecordNumber])";
                    // Runs only when this method has just created the table; the existing-table
                    // branch does not look for the constraint.
                    command.ExecuteNonQuery();
                }
            } else {
                //Table exists, check for any missing columns
                if (FindColumnSchemaRow(columnsSchema, tableName, "ParentId") == null) {
                    using (var command = context.Database.Connection.CreateCommand()) {
                        command.CommandText = $"ALTER TABLE [{tableName}] ADD [ParentId] varchar(40)";
                        command.ExecuteNonQuery();
                    }
                }
                if (FindColumnSchemaRow(columnsSchema, tableName, "InterfaceId") == null) {
                    using (var command = context.Database.Connection.CreateCommand()) {
                        command.CommandText = $"ALTER TABLE [{tableName}] ADD [InterfaceId] varchar(50)";
                        command.ExecuteNonQuery();
                    }
                }
                if (FindColumnSchemaRow(columnsSchema, tableName, "EFileDescription") == null) {
                    using (var command = context.Database.Connection.CreateCommand()) {
                        command.CommandText = $"ALTER TABLE [{tableName}] ADD [EFileDescription] varchar(255)";
                        command.ExecuteNonQuery();
                    }
                }
                if (FindColumnSchemaRow(columnsSchema, tableName, "TinStatus") == null) {
                    using (var command = context.Database.Connection.CreateCommand()) {
                        command.CommandText = $"ALTER TABLE [{tableName}] ADD [TinStatus] varchar(100)";
                        command.ExecuteNonQuery();
                    }
                }
            }

            //Validate that the table's indexes exist
            if (FindIndexSchemaRow(indexesSchema, tableName, "IX_PayerRecordNumber") == null) {
                using (var command = context.Database.Connection.CreateCommand()) {
                    command.CommandText = $"CREATE INDEX [IX_PayerRecordNumber] ON [{tableName}] ([PayerRecordNumber])";
                    command.ExecuteNonQuery();
                }
            }
            if (FindIndexSchemaRow(indexesSchema, tableName, "IX_Id") == null) {
                using (var command = context.Database.Connection.CreateCommand()) {
                    // Last step for 5498ESAs. Like the rest, it acts only when the passed
                    // indexesSchema has no IX_Id row for this table.
                    command.CommandText = $"CREATE INDEX [IX_Id] ON [{tableName}] ([Id])";
                    command.ExecuteNonQuery();
                }
            }
        }
        #endregion
    }
}
