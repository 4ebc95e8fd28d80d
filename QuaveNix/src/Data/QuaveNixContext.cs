/*
 * Reads and writes the tax-form data of a password-protected Jet (.mdb) database through an Entity
 * Framework 6 context holding payers, one payee set per form type, users, transmitter settings,
 * e-file records and logs. The parameterless constructor builds the connection string from
 * Settings.DatabaseName. The first model build creates a missing file from an embedded blank
 * database and checks whether it needs a password. SaveChanges wraps the base save with Item
 * hooks, a fresh RowVersion, a last-modified Metadata stamp, SQL deletion of a deleted payer's
 * payees and a user prompt on concurrency conflicts. EnableSecurity and DisableSecurity switch the
 * password, then rewrite stored TINs; the Seed methods fill the database with random test records.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data;
using System.Data.Common;
using System.Data.Entity;
using System.Data.Entity.Infrastructure;
using System.Data.Entity.Infrastructure.Pluralization;
using System.Data.Entity.ModelConfiguration.Conventions;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading.Tasks;
using System.Windows;


namespace QuaveNix.Data
{
    /// <summary>
    /// Instances keep each tracked Item's Context property pointing back at them and raise OnChange
    /// while saving. Build instances through the parameterless or string constructor to get that
    /// wiring, the initializer and the validation setting. The DbConnection constructor sets none
    /// of the three.
    /// </summary>
    public class QuaveNixContext : DbContext
    {
        /// <summary>
        /// Signature of OnChange. The sender is the Item being saved. The changes argument is the
        /// lazy sequence from GetChanges, so each time a handler enumerates it, current and
        /// original values are compared again at that moment.
        /// </summary>
        public delegate void ChangeEvent(object sender, IEnumerable<ChangeItem> changes);

        /// <summary>
        /// Raised from SaveChanges once for each added or modified Item that survives the OkToAdd
        /// check, after that Item's BeforeSave and before the base save writes any row. It is not
        /// raised for Items rejected by OkToAdd, for deleted entities, or for entities that are not
        /// Items.
        /// </summary>
        public event ChangeEvent OnChange;

        /// <summary>
        /// Per-instance flag. It is set from CheckIfSecurityIsEnabled in the parameterless
        /// constructor and in OnModelCreating. EnableSecurity and DisableSecurity also set it, once
        /// their ALTER DATABASE command has succeeded.
        /// </summary>
        public bool IsSecurityEnabled { get; private set; }

        /// <summary>
        /// Static flag shared by every instance. It is written in OnModelCreating, which EF runs
        /// only when it builds the model (by default once per context type per app domain), and by
        /// EnableSecurity and DisableSecurity. It therefore holds the outcome of the latest of
        /// those events, not necessarily the state seen by the instance in hand.
        /// </summary>
        public static bool IsSecurityEnabledOnLastConnection { get; private set; }


        /// <summary>
        /// Used by ResetTins and by callers that want the configured database file. Chaining to the
        /// string constructor first gives the instance its validation setting, initializer and
        /// state-manager subscription before the security probe below runs.
        /// </summary>
        public QuaveNixContext()
            : this(GetConnectionString())
        {
            // Checked for each instance because OnModelCreating, which also sets this flag, does
            // not run again once EF has cached the model. The probe opens the file a second time
            // without a password, separately from this context's own connection.
            IsSecurityEnabled = CheckIfSecurityIsEnabled(this.Database.Connection.DataSource);
        }

        /// <summary>
        /// Takes a connection string or a configuration name and hands it to DbContext unchanged.
        /// Every instance built this way turns off validation on save, re-registers the database
        /// initializer and subscribes to state-manager changes, so Items learn which context tracks
        /// them.
        /// </summary>
        public QuaveNixContext(string nameOrConnectionString) : base(nameOrConnectionString)
        {
            // With this off, the base save runs no validation pass of its own. The only validation
            // left is the ValidateEntity call that SaveChanges makes for each changed entry.
            Configuration.ValidateOnSaveEnabled = false;

            // SetInitializer is static and covers every QuaveNixContext, so repeating it on each
            // construction just replaces the registration with an equivalent
            // QuaveNixDBInitializer.
            Database.SetInitializer<QuaveNixContext>(new QuaveNixDBInitializer());

            (this as IObjectContextAdapter).ObjectContext.ObjectStateManager.ObjectStateManagerChanged += new CollectionChangeEventHandler(ObjectStateManager_ObjectStateManagerChanged);
        }

        /// <summary>
        /// Builds the OLE DB connection string: the Jet 4.0 provider, the fixed database password
        /// and Settings.DatabaseName as the data source. DbConnectionStringBuilder quotes values
        /// that contain separators, so a path with spaces or semicolons stays a single value.
        /// </summary>
        private static string GetConnectionString()
        {
            DbConnectionStringBuilder builder = new DbConnectionStringBuilder();
            builder["Provider"] = "Microsoft.Jet.OLEDB.4.0";
            builder["Jet OLEDB:Database Password"] = "DB_PASSWORD";
            // This data source is the file name that OnModelCreating and the parameterless
            // constructor later read back through Database.Connection.DataSource, to create the
            // file and to probe its password.
            builder["Data Source"] = Settings.DatabaseName;
            return builder.ToString();
        }

        /// <summary>
        /// Wraps an existing connection that the context does not own (contextOwnsConnection is
        /// false), so disposing the context leaves the connection for the caller to close. This
        /// path skips the initializer, the validation setting and the ObjectStateManagerChanged
        /// subscription, so Items loaded through it never get their Context set.
        /// </summary>
        public QuaveNixContext(DbConnection connection) : base(connection, false)
        {
        }

        /// <summary>
        /// Key/value rows. SaveChanges keeps the DateLastModified entry current here, and
        /// CheckIfCurrentYear reads the Year row of a file directly with SQL instead of through
        /// this set.
        /// </summary>
        public DbSet<Metadata> Metadata { get; set; }

        /// <summary>
        /// Each payer's FileType selects which payee set below holds its payees and which table
        /// name GetTableName returns. Deleting a payer makes SaveChanges remove that table's rows
        /// for the payer by SQL.
        /// </summary>
        public DbSet<Payer> Payers { get; set; }
        /// <summary>
        /// One set per form type. CountAllPayees finds these sets by reflection, so a new set whose
        /// element type derives from Payee is counted without extra code. CancelChanges,
        /// GetTableName, SeedPayer and the seeders each list the form types by hand and need their
        /// own entries.
        /// </summary>
        public DbSet<Payee1042S> Payee1042Ss { get; set; }
        public DbSet<Payee1097BTC> Payee1097BTCs { get; set; }
        public DbSet<Payee1098> Payee1098s { get; set; }
        public DbSet<Payee1098C> Payee1098Cs { get; set; }
        public DbSet<Payee1098E> Payee1098Es { get; set; }
        public DbSet<Payee1098F> Payee1098Fs { get; set; }
        public DbSet<Payee1098Q> Payee1098Qs { get; set; }
        public DbSet<Payee1098T> Payee1098Ts { get; set; }
        public DbSet<Payee1099A> Payee1099As { get; set; }
        public DbSet<Payee1099B> Payee1099Bs { get; set; }
        public DbSet<Payee1099C> Payee1099Cs { get; set; }
        public DbSet<Payee1099CAP> Payee1099CAPs { get; set; }
        public DbSet<Payee1099DIV> Payee1099DIVs { get; set; }
        public DbSet<Payee1099G> Payee1099Gs { get; set; }
        public DbSet<Payee1099INT> Payee1099INTs { get; set; }
        public DbSet<Payee1099K> Payee1099Ks { get; set; }
        public DbSet<Payee1099LS> Payee1099LSs { get; set; }
        public DbSet<Payee1099LTC> Payee1099LTCs { get; set; }
        public DbSet<Payee1099MISC> Payee1099MISCs { get; set; }
        public DbSet<Payee1099NEC> Payee1099NECs { get; set; }
        public DbSet<Payee1099OID> Payee1099OIDs { get; set; }
        public DbSet<Payee1099PATR> Payee1099PATRs { get; set; }
        public DbSet<Payee1099Q> Payee1099Qs { get; set; }
        public DbSet<Payee1099R> Payee1099Rs { get; set; }
        public DbSet<Payee1099S> Payee1099Ss { get; set; }
        public DbSet<Payee1099SA> Payee1099SAs { get; set; }
        public DbSet<Payee1099SB> Payee1099SBs { get; set; }
        public DbSet<Payee3921> Payee3921s { get; set; }
        public DbSet<Payee3922> Payee3922s { get; set; }
        public DbSet<Payee5498> Payee5498s { get; set; }
        public DbSet<Payee5498ESA> Payee5498ESAs { get; set; }
        public DbSet<Payee5498SA> Payee5498SAs { get; set; }
        public DbSet<PayeeW2> PayeeW2s { get; set; }
        public DbSet<PayeeW2G> PayeeW2Gs { get; set; }
        public DbSet<Payee1095B> Payee1095Bs { get; set; }
        public DbSet<Payee1095C> Payee1095Cs { get; set; }

        /// <summary>
        /// Seed inserts one user and one transmitter record into these two sets. Nothing else in
        /// this class reads them.
        /// </summary>
        public DbSet<User> Users { get; set; }
        public DbSet<Transmit> Transmits { get; set; }

        /// <summary>
        /// EFileAttachment is the only entity given explicit configuration here; OnModelCreating
        /// ties it to a required Data part. The remaining sets follow conventions plus the
        /// NonPublicColumnAttributeConvention registered there.
        /// </summary>
        public DbSet<EFile> EFiles { get; set; }
        public DbSet<EFileAttachment> EFileAttachments { get; set; }
        public DbSet<EFilePayer> EFilePayers { get; set; }
        public DbSet<EFilePayee> EFilePayees { get; set; }


        public DbSet<Log> Logs { get; set; }
        public DbSet<LogAttachment> LogAttachments { get; set; }

        /// <summary>
        /// For each payer, opens a separate context with automatic change detection off and loads
        /// that payer again by RecordNumber. It then pushes each payee's Tin, and InsuredSSN for
        /// Payee1099LTC, through the property setter by clearing and restoring it. Last it runs
        /// DetectChanges and SaveChanges, so the payees are written back one payer at a time.
        /// </summary>
        private void ResetTins()
        {
            // The outer loop only supplies RecordNumber values. Every write happens in the inner
            // context, so entities tracked by this context are not changed here.
            foreach (Payer payer in this.Payers)
            {
                // A new parameterless context for each payer also runs CheckIfSecurityIsEnabled
                // against the file again. Its IsSecurityEnabled therefore reflects the password
                // that the caller has just set or cleared.
                using (QuaveNixContext context = new QuaveNixContext())
                {
                    // With detection off, the setter calls below are only noticed by the explicit
                    // DetectChanges call before the save.
                    context.Configuration.AutoDetectChangesEnabled = false;

                    // Single throws when no payer, or more than one payer, has this RecordNumber.
                    // The resulting exception reaches EnableSecurity or DisableSecurity and turns
                    // their result into false.
                    foreach (Payee payee in context.Payers.Single(p => (p.RecordNumber == payer.RecordNumber)).Payees())
                    {
                        // The value passed back in is the one the getter returned before the
                        // property was cleared, so the setter runs once with null and once with
                        // that value.
                        var temp = payee.Tin;
                        payee.Tin = null;
                        payee.Tin = temp;
                        // Payee1099LTC also carries the insured person's SSN, which gets the same
                        // clear-and-restore pass as Tin.
                        if (payee is Payee1099LTC)
                        {
                            Payee1099LTC p = payee as Payee1099LTC;
                            string s = p.InsuredSSN;
                            p.InsuredSSN = null;
                            p.InsuredSSN = s;
                        }
                    }
                    // Needed because AutoDetectChangesEnabled is false in this context. The
                    // overridden SaveChanges detects changes again for the same reason, so the
                    // entries are scanned twice.
                    context.ChangeTracker.DetectChanges();
                    context.SaveChanges();
                }
            }
        }

        /// <summary>
        /// Sets the database password with Jet's ALTER DATABASE PASSWORD, giving the fixed password
        /// as the new value and NULL as the old one, over a dedicated exclusive connection. It then
        /// sets both security flags and rewrites TINs through ResetTins. Any exception returns
        /// false. If the exception comes from ResetTins, the password and both flags have already
        /// changed.
        /// </summary>
        public bool EnableSecurity()
        {
            try
            {
                // Jet changes a database password only over an exclusive connection, so this
                // context's own connection is closed first. An open connection from another
                // context or another process makes the exclusive open below throw, and the method
                // returns false.
                if (this.Database.Connection.State == ConnectionState.Open)
                {
                    this.Database.Connection.Close();
                }
                // Appends Mode=Share Exclusive to this context's connection string to open the
                // file exclusively. The using block closes that connection before ResetTins opens
                // ordinary shared connections again.
                using (DbConnection connection = new JetEntityFrameworkProvider.JetConnectionFactory().CreateConnection(this.Database.Connection.ConnectionString + ";Mode=Share Exclusive"))
                {
                    connection.Open();
                    DbCommand command = connection.CreateCommand();
                    // Jet takes the new password first and the old one second, so NULL in the old
                    // position expects a file that has no password yet. A file that already has
                    // one makes ExecuteNonQuery throw, and both flags stay as they were.
                    command.CommandText = "ALTER DATABASE PASSWORD DB_PASSWORD NULL";
                    command.ExecuteNonQuery();
                }

                // Both flags are updated before ResetTins, so any code that reads them while the
                // TINs are rewritten sees security already on.
                IsSecurityEnabled = true;
                IsSecurityEnabledOnLastConnection = true;

                ResetTins();

                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Clears the database password by giving NULL as the new value and the fixed password as
        /// the old one, then clears both flags and rewrites TINs through ResetTins. Unlike
        /// EnableSecurity, it then saves this context's own pending changes. Any exception,
        /// including one from that last save, returns false after whatever steps had already
        /// succeeded.
        /// </summary>
        public bool DisableSecurity()
        {
            try
            {
                if (this.Database.Connection.State == ConnectionState.Open)
                {
                    this.Database.Connection.Close();
                }
                using (DbConnection connection = new JetEntityFrameworkProvider.JetConnectionFactory().CreateConnection(this.Database.Connection.ConnectionString + ";Mode=Share Exclusive"))
                {
                    connection.Open();
                    DbCommand command = connection.CreateCommand();
                    // Throws when the file's current password is not the one given as the old
                    // value. The catch then returns false before either flag changes.
                    command.CommandText = "ALTER DATABASE PASSWORD NULL DB_PASSWORD";
                    command.ExecuteNonQuery();
                }

                // The flags are cleared before ResetTins for the same reason as in EnableSecurity:
                // the rewrite sees the new setting.
                IsSecurityEnabled = false;
                IsSecurityEnabledOnLastConnection = false;

                ResetTins();

                // Only the disable path saves this context too. Its pending changes go through the
                // overridden SaveChanges, with its hooks and conflict prompt, after the password
                // is gone.
                SaveChanges();

                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Maps a form type to the name of its payee table, ignoring case through ToUpper. For
        /// example, "1099misc" becomes "1099MISC" and returns "1099MISCs". A null or unlisted type
        /// returns an empty string.
        /// </summary>
        public static string GetTableName(string fileType)
        {
            // The null-conditional operator turns a null fileType into a switch on null, which no
            // case label matches, so it falls to default.
            switch (fileType?.ToUpper())
            {
                case "1042S":
                    return "1042Ss";
                case "1095B":
                    return "1095Bs";
                case "1095C":
                    return "1095Cs";
                case "1097BTC":
                    return "1097BTCs";
                case "1098":
                    return "1098s";
                case "1098C":
                    return "1098Cs";
                case "1098E":
                    return "1098Es";
                case "1098F":
                    return "1098Fs";
                case "1098Q":
                    return "1098Qs";
                case "1098T":
                    return "1098Ts";
                case "1099A":
                    return "1099As";
                case "1099B":
                    return "1099Bs";
                case "1099C":
                    return "1099Cs";
                case "1099CAP":
                    return "1099CAPs";
                case "1099DIV":
                    return "1099DIVs";
                case "1099G":
                    return "1099Gs";
                case "1099INT":
                    return "1099INTs";
                case "1099K":
                    return "1099Ks";
                case "1099LS":
                    return "1099LSs";
                case "1099LTC":
                    return "1099LTCs";
                case "1099MISC":
                    return "1099MISCs";
                case "1099NEC":
                    return "1099NECs";
                case "1099OID":
                    return "1099OIDs";
                case "1099PATR":
                    return "1099PATRs";
                case "1099Q":
                    return "1099Qs";
                case "1099R":
                    return "1099Rs";
                case "1099S":
                    return "1099Ss";
                case "1099SA":
                    return "1099SAs";
                case "1099SB":
                    return "1099SBs";
                case "3921":
                    return "3921s";
                case "3922":
                    return "3922s";
                case "5498":
                    return "5498s";
                case "5498ESA":
                    return "5498ESAs";
                case "5498SA":
                    return "5498SAs";
                case "W2":
                    return "W2s";
                case "W2G":
                    return "W2Gs";
                // The empty result marks an unknown type. GetViewName and DeletePayees both take
                // this value as input.
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Drops the last character of a table name, which is the plural "s" for every name
        /// GetTableName returns, and appends the payer number. Example: "1099MISCs" with payer 12
        /// gives "1099MISC12". An empty tableName makes Substring(0, -1) throw
        /// ArgumentOutOfRangeException.
        /// </summary>
        internal string GetViewName(string tableName, int payerRecordNumber)
        {
            return tableName.Substring(0, tableName.Length - 1) + payerRecordNumber;
        }

        /// <summary>
        /// Deletes the payer's rows in its form's table with a Jet DELETE * statement built by
        /// string.Format, and returns the affected row count. It runs at once, outside change
        /// tracking, so payee entities already loaded stay tracked as before. Example: a 1099R
        /// payer with RecordNumber 7 sends DELETE * FROM 1099Rs WHERE (PayerRecordNumber = 7).
        /// </summary>
        public int DeletePayees(Payer payer)
        {
            return Database.ExecuteSqlCommand(string.Format("DELETE * FROM {0} WHERE (PayerRecordNumber = {1})", GetTableName(payer.FileType), payer.RecordNumber));
        }

        /// <summary>
        /// Runs the synchronous override on a thread-pool thread, so the hooks, events and the
        /// returned count all come from that thread. A DbContext is not thread-safe, so callers
        /// must not use this context until the task completes.
        /// </summary>
        public override Task<int> SaveChangesAsync()
        {
            return Task.Run(() => { return SaveChanges(); });
        }

        /// <summary>
        /// Saves in stages. It snapshots added and modified entries and deletes payee rows of
        /// deleted payers by SQL. It then lets each Item refuse its own insertion, or else stamps
        /// it and notifies it and OnChange. Next it stamps the last-modified date and runs the base
        /// save, settling concurrency conflicts by asking the user. Finally it calls AfterSave on
        /// each Item and saves a second time, so edits made there are stored. The return value is
        /// the row count of the first base save only.
        /// </summary>
        public override int SaveChanges()
        {
            // With automatic detection off, the entry states read below would miss property edits.
            // Changes are therefore detected once here, before the Added and Modified lists are
            // taken.
            if (!Configuration.AutoDetectChangesEnabled)
            {
                ChangeTracker.DetectChanges();
            }
            // Both lists are materialized now. Later state changes, such as the Remove below or
            // the base save turning entries Unchanged, do not change which entries the loops after
            // the save visit.
            List<DbEntityEntry> added = this.ChangeTracker.Entries().Where(e => e.State == EntityState.Added).ToList();
            List<DbEntityEntry> modified = this.ChangeTracker.Entries().Where(e => e.State == EntityState.Modified).ToList();
            // For each deleted payer, its payee rows are removed by SQL through DeletePayees
            // before the base save deletes the payer row. Any exception there is swallowed, and
            // the save carries on with the next payer.
            foreach (var payer in this.ChangeTracker.Entries<Payer>().Where(e => e.State == EntityState.Deleted).ToList())
            {
                try
                {
                    DeletePayees(payer.Entity);
                }
                catch { }
            }
            // Union is lazy and keeps each entry once. It is evaluated again from the two fixed
            // lists by each of the four passes below: the hook loop, the Any check, the AfterSave
            // loop and the Modified reset.
            IEnumerable<DbEntityEntry> changed = modified.Union(added);
            foreach (DbEntityEntry changedItem in changed)
            {
                // Entities that are not Items skip the hooks, the RowVersion stamp and OnChange,
                // but they still reach the ValidateEntity call.
                Item item = changedItem.Entity as Item;
                if (item != null)
                {
                    // When OkToAdd returns false on an added Item, the Item is removed from its
                    // set, which detaches it so it is never inserted. Its entry stays in the
                    // snapshot lists, so the later passes still call AfterSave on it and clear its
                    // Modified flag.
                    if (changedItem.State == EntityState.Added && !item.OkToAdd())
                    {
                        Set(item.GetType()).Remove(item);
                    }
                    else
                    {
                        // A new Guid is written on every save of an added or modified Item. The
                        // conflict handler below leaves RowVersion out of the differences it shows
                        // to the user.
                        item.RowVersion = Guid.NewGuid();
                        // Taken after RowVersion is replaced. The sequence is lazy, so its content
                        // is whatever differs at the moment BeforeSave or a handler enumerates it.
                        IEnumerable<ChangeItem> changes = GetChanges(changedItem);

                        // BeforeSave runs before the OnChange handlers see the Item, so any values
                        // it adjusts are already in place for them.
                        item.BeforeSave(changes);
                        OnChange?.Invoke(item, changes);
                    }
                }
                // Runs for every entry in the snapshot, Item or not, including an added Item that
                // the OkToAdd check has just detached.
                ValidateEntity(changedItem, null);
            }

            // The backup reminder measures from the last change to the stored records.
            if (changed.Any(e => e.Entity is Item))
            {
                // Data.Metadata names the entity type, because inside this class a bare Metadata
                // refers to the DbSet property. Find looks at tracked entities before it queries,
                // so a stamp added earlier in this context is reused instead of being added twice.
                Metadata lastModified = Metadata.Find(Data.Metadata.Keys.DateLastModified);
                if (lastModified == null)
                {
                    lastModified = Metadata.Add(new Metadata() { Key = Data.Metadata.Keys.DateLastModified });
                }
                // The interpolation formats DateTime.Now with the current culture, so the stored
                // text follows the machine's date and time format.
                lastModified.Value = $"{DateTime.Now}";
            }

            // Stays 0 when the first base save throws DbUpdateConcurrencyException, because the
            // row count of the retry save is not stored.
            int rowsAdded = 0;
            try
            {
                rowsAdded = base.SaveChanges();
            }
            catch (DbUpdateConcurrencyException ex)
            {
                // Each conflicting entry is handled on its own. A row deleted by someone else is
                // detached; for any other row, the user chooses between reloading and keeping the
                // local values.
                foreach (var entry in ex.Entries)
                {
                    // GetDatabaseValues reads the row by key at this moment. Null means the row no
                    // longer exists.
                    var databaseValues = entry.GetDatabaseValues();
                    if (databaseValues == null)
                    {
                        // The stored row no longer exists, so the entry is no longer tracked.
                        entry.State = EntityState.Detached;
                        continue;
                    }
                    var currentValues = entry.CurrentValues;
                    List<object[]> differences = new List<object[]>();
                    foreach (string prop in currentValues.PropertyNames)
                    {
                        // RowVersion, PayeeCount and EFiled are left out of the comparison,
                        // matched without regard to case. A conflict that touches only these
                        // columns yields no differences, so it is resolved without a prompt by
                        // keeping the local values.
                        if (prop.Equals("RowVersion", StringComparison.CurrentCultureIgnoreCase) ||
                            prop.Equals("PayeeCount", StringComparison.CurrentCultureIgnoreCase) ||
                            prop.Equals("EFiled", StringComparison.CurrentCultureIgnoreCase))
                        {
                            continue;
                        }
                        object databaseValue = databaseValues.GetValue<object>(prop);
                        object currentValue = currentValues.GetValue<object>(prop);
                        // Object.Equals treats two nulls as equal and compares boxed values by
                        // value, so 5.00m stored and 5.0m held locally count as equal.
                        if (!Object.Equals(databaseValue, currentValue))
                        {
                            differences.Add(new object[] { prop, databaseValue, currentValue });
                        }
                    }
                    // Each difference adds one line. Example: a Name stored as "A" and held
                    // locally as "B" adds the line "Name - A -- B".
                    StringBuilder message = new StringBuilder();
                    message.AppendLine("Another user has made changes to this record.");
                    foreach (object[] diff in differences)
                    {
                        message.AppendLine(string.Format("{0} - {1} -- {2}", diff[0], diff[1], diff[2]));
                    }
                    message.Append("Discard your changes and reload or overwrite?");
                    // Choosing Yes when there is at least one difference reloads the entry and
                    // drops the local edits for it. Choosing No, or having no differences, copies
                    // the database values into the original values, so the retry compares against
                    // what is stored now and writes the local values over it.
                    if (differences.Count > 0 && AskToDiscardChanges(message.ToString()))
                    {
                        entry.Reload();
                    }
                    else
                    {
                        entry.OriginalValues.SetValues(databaseValues);
                    }
                }
                // The retry is not wrapped in a try. A second conflict, or any other failure,
                // leaves SaveChanges as an exception after the OnChange notifications have already
                // gone out.
                base.SaveChanges();
            }

            // AfterSave runs only once the rows are stored. It runs for every Item in the
            // snapshot, including added Items that OkToAdd rejected.
            foreach (DbEntityEntry changedItem in changed)
            {
                Item item = changedItem.Entity as Item;
                if (item != null)
                {
                    item.AfterSave();
                }
            }
            // Edits made in AfterSave are invisible to the base save when detection is off, so
            // they are detected here before the follow-up save.
            if (!Configuration.AutoDetectChangesEnabled)
            {
                ChangeTracker.DetectChanges();
            }
            // The follow-up write stores whatever AfterSave changed. It bypasses the hooks, the
            // RowVersion stamp and the conflict prompt, and its row count is not returned.
            base.SaveChanges();
            // Clearing Modified last keeps the flag set while AfterSave runs. It is cleared for
            // rejected added Items too.
            foreach (DbEntityEntry changedItem in changed)
            {
                Item item = changedItem.Entity as Item;
                if (item != null)
                {
                    item.Modified = false;
                }
            }
            return rowsAdded;
        }

        /// <summary>
        /// Yields one ChangeItem per property. An Added entry yields every property with
        /// OriginalValue left unset. Any other entry yields only properties whose current and
        /// original values differ under Object.Equals. Example: a modified entry where only Amount
        /// went from 10 to 12 yields one item, with PropertyName "Amount" and OriginalValue 10.
        /// </summary>
        private IEnumerable<ChangeItem> GetChanges(DbEntityEntry entry)
        {
            foreach (var prop in entry.CurrentValues.PropertyNames)
            {
                // The short-circuit leaves OriginalValues unread for Added entries, for which EF
                // does not supply original values.
                if (entry.State == EntityState.Added || !Object.Equals(entry.CurrentValues[prop], entry.OriginalValues[prop]))
                {
                    ChangeItem change = new ChangeItem() { PropertyName = prop };
                    if (entry.State != EntityState.Added)
                    {
                        change.OriginalValue = entry.OriginalValues[prop];
                    }
                    yield return change;
                }
            }
        }

        /// <summary>
        /// Discards pending inserts of payers and payees by removing each Added entity from the set
        /// of its form type, which detaches it. It then marks Modified entries Unchanged and clears
        /// Item.Modified. Added entities of other types, such as users, logs or metadata, and all
        /// Deleted entries are left as they are.
        /// </summary>
        public void CancelChanges()
        {
            foreach (DbEntityEntry entry in this.ChangeTracker.Entries().Where(e => e.State == EntityState.Added))
            {
                // The type tests follow the same order as the DbSet list, and the first test that
                // succeeds chooses the set the entity is removed from.
                if (entry.Entity is Payer)
                {
                    Payers.Remove(entry.Entity as Payer);
                }
                else if (entry.Entity is Payee1042S)
                {
                    Payee1042Ss.Remove(entry.Entity as Payee1042S);
                }
                else if (entry.Entity is Payee1095B)
                {
                    Payee1095Bs.Remove(entry.Entity as Payee1095B);
                }
                else if (entry.Entity is Payee1095C)
                {
                    Payee1095Cs.Remove(entry.Entity as Payee1095C);
                }
                else if (entry.Entity is Payee1097BTC)
                {
                    Payee1097BTCs.Remove(entry.Entity as Payee1097BTC);
                }
                else if (entry.Entity is Payee1098)
                {
                    Payee1098s.Remove(entry.Entity as Payee1098);
                }
                else if (entry.Entity is Payee1098C)
                {
                    Payee1098Cs.Remove(entry.Entity as Payee1098C);
                }
                else if (entry.Entity is Payee1098E)
                {
                    Payee1098Es.Remove(entry.Entity as Payee1098E);
                }
                else if (entry.Entity is Payee1098F)
                {
                    Payee1098Fs.Remove(entry.Entity as Payee1098F);
                }
                else if (entry.Entity is Payee1098Q)
                {
                    Payee1098Qs.Remove(entry.Entity as Payee1098Q);
                }
                else if (entry.Entity is Payee1098T)
                {
                    Payee1098Ts.Remove(entry.Entity as Payee1098T);
                }
                else if (entry.Entity is Payee1099A)
                {
                    Payee1099As.Remove(entry.Entity as Payee1099A);
                }
                else if (entry.Entity is Payee1099B)
                {
                    Payee1099Bs.Remove(entry.Entity as Payee1099B);
                }
                else if (entry.Entity is Payee1099C)
                {
                    Payee1099Cs.Remove(entry.Entity as Payee1099C);
                }
                else if (entry.Entity is Payee1099CAP)
                {
                    Payee1099CAPs.Remove(entry.Entity as Payee1099CAP);
                }
                else if (entry.Entity is Payee1099DIV)
                {
                    Payee1099DIVs.Remove(entry.Entity as Payee1099DIV);
                }
                else if (entry.Entity is Payee1099G)
                {
                    Payee1099Gs.Remove(entry.Entity as Payee1099G);
                }
                else if (entry.Entity is Payee1099INT)
                {
                    Payee1099INTs.Remove(entry.Entity as Payee1099INT);
                }
                else if (entry.Entity is Payee1099K)
                {
                    Payee1099Ks.Remove(entry.Entity as Payee1099K);
                }
                else if (entry.Entity is Payee1099LS)
                {
                    Payee1099LSs.Remove(entry.Entity as Payee1099LS);
                }
                else if (entry.Entity is Payee1099LTC)
                {
                    Payee1099LTCs.Remove(entry.Entity as Payee1099LTC);
                }
                else if (entry.Entity is Payee1099MISC)
                {
                    Payee1099MISCs.Remove(entry.Entity as Payee1099MISC);
                }
                else if (entry.Entity is Payee1099NEC)
                {
                    Payee1099NECs.Remove(entry.Entity as Payee1099NEC);
                }
                else if (entry.Entity is Payee1099OID)
                {
                    Payee1099OIDs.Remove(entry.Entity as Payee1099OID);
                }
                else if (entry.Entity is Payee1099PATR)
                {
                    Payee1099PATRs.Remove(entry.Entity as Payee1099PATR);
                }
                else if (entry.Entity is Payee1099Q)
                {
                    Payee1099Qs.Remove(entry.Entity as Payee1099Q);
                }
                else if (entry.Entity is Payee1099R)
                {
                    Payee1099Rs.Remove(entry.Entity as Payee1099R);
                }
                else if (entry.Entity is Payee1099S)
                {
                    Payee1099Ss.Remove(entry.Entity as Payee1099S);
                }
                else if (entry.Entity is Payee1099SA)
                {
                    Payee1099SAs.Remove(entry.Entity as Payee1099SA);
                }
                else if (entry.Entity is Payee1099SB)
                {
                    Payee1099SBs.Remove(entry.Entity as Payee1099SB);
                }
                else if (entry.Entity is Payee3921)
                {
                    Payee3921s.Remove(entry.Entity as Payee3921);
                }
                else if (entry.Entity is Payee3922)
                {
                    Payee3922s.Remove(entry.Entity as Payee3922);
                }
                else if (entry.Entity is Payee5498)
                {
                    Payee5498s.Remove(entry.Entity as Payee5498);
                }
                else if (entry.Entity is Payee5498ESA)
                {
                    Payee5498ESAs.Remove(entry.Entity as Payee5498ESA);
                }
                else if (entry.Entity is Payee5498SA)
                {
                    Payee5498SAs.Remove(entry.Entity as Payee5498SA);
                }
                else if (entry.Entity is PayeeW2)
                {
                    PayeeW2s.Remove(entry.Entity as PayeeW2);
                }
                else if (entry.Entity is PayeeW2G)
                {
                    PayeeW2Gs.Remove(entry.Entity as PayeeW2G);
                }
            }
            // Setting Unchanged does not bring back the old property values. It makes the current
            // values the new originals, so the entity keeps the edits in memory, but SaveChanges
            // no longer sends them.
            foreach (DbEntityEntry entry in this.ChangeTracker.Entries().Where(e => e.State == EntityState.Modified))
            {
                entry.State = EntityState.Unchanged;
                Item item = entry.Entity as Item;
                if (item != null)
                {
                    item.Modified = false;
                }
            }
        }

        /// <summary>
        /// Keeps Item.Context pointing at the context that tracks the Item. It is set when the
        /// state manager adds the entity and cleared when the manager removes it, for example on
        /// detach or after a deleted entity is saved. Refresh actions and entities that are not
        /// Items are ignored.
        /// </summary>
        internal void ObjectStateManager_ObjectStateManagerChanged(object sender, CollectionChangeEventArgs e)
        {
            Item item = e.Element as Item;
            if (item != null)
            {
                switch (e.Action)
                {
                    case CollectionChangeAction.Add:
                        item.Context = this;
                        break;
                    case CollectionChangeAction.Remove:
                        item.Context = null;
                        break;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Creates a missing database by creating its folder and copying the embedded
        /// QuaveNix.Data.Blank.mdb resource into the file. It returns true when it wrote the file.
        /// When a file already exists it returns false and leaves the file untouched.
        /// </summary>
        public static bool CreateDatabase(string filename)
        {
            if (!File.Exists(filename))
            {
                // CreateDirectory does nothing when the folder already exists, so only the file's
                // existence decides whether anything is written.
                Directory.CreateDirectory(Path.GetDirectoryName(filename));
                using (Stream stream = Assembly.GetExecutingAssembly().GetManifestResourceStream("QuaveNix.Data.Blank.mdb"))
                {
                    using (FileStream fileStream = new FileStream(filename, FileMode.Create))
                    {
                        stream.CopyTo(fileStream);
                    }
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// True only when the file exists, opens with the password, and its Metadata row keyed
        /// "Year" holds the text "2025". A missing row makes ExecuteScalar return null, which gives
        /// false. Any error also gives false.
        /// </summary>
        public static bool CheckIfCurrentYear(string filename)
        {
            if (File.Exists(filename))
            {
                try
                {
                    // Uses the same provider and password as GetConnectionString, but points at
                    // the given file instead of Settings.DatabaseName, so any database file can be
                    // checked without touching a context.
                    DbConnectionStringBuilder builder = new DbConnectionStringBuilder();
                    builder["Provider"] = "Microsoft.Jet.OLEDB.4.0";
                    builder["Jet OLEDB:Database Password"] = "DB_PASSWORD";
                    builder["Data Source"] = filename;
                    using (DbConnection connection = new JetEntityFrameworkProvider.JetConnectionFactory().CreateConnection(builder.ToString()))
                    {
                        connection.Open();
                        using (DbCommand command = connection.CreateCommand())
                        {
                            // The key is a fixed literal formatted into the SQL, so this always
                            // reads the Year row.
                            command.CommandText = string.Format("SELECT Value FROM Metadata WHERE (Key = '{0}')", "Year");
                            var year = command.ExecuteScalar();
                            // ExecuteScalar returns an object. The comparison is against the
                            // string "2025", so a numeric column value would never match.
                            return object.Equals(year, 2025.ToString());
                        }
                    }
                }
                catch { }
            }
            return false;
        }

        /// <summary>
        /// Detects a database password by opening the file without one. A successful open means
        /// there is no password and returns false. Any failure to open returns true, so a locked,
        /// damaged or non-database file is also reported as secured. A missing file returns false
        /// without an attempt to open it.
        /// </summary>
        public static bool CheckIfSecurityIsEnabled(string filename)
        {
            if (File.Exists(filename))
            {
                try
                {
                    DbConnectionStringBuilder builder = new DbConnectionStringBuilder();
                    builder["Provider"] = "Microsoft.Jet.OLEDB.4.0";
                    builder["Data Source"] = filename;
                    using (DbConnection connection = new JetEntityFrameworkProvider.JetConnectionFactory().CreateConnection(builder.ToString()))
                    {
                        connection.Open();
                        return false;
                    }
                }
                catch (Exception)
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// EF calls this when it first builds the model for this context type, before the first
        /// query or save. The method uses that moment to create a missing file, record its password
        /// state in both flags, and register the column convention and the attachment mapping
        /// before the base setup.
        /// </summary>
        protected override void OnModelCreating(DbModelBuilder modelBuilder)
        {
            // Must come before the security check, because CheckIfSecurityIsEnabled reports false
            // for a missing file. Creating the file here also means it exists before the
            // initializer first opens it.
            CreateDatabase(Database.Connection.DataSource);
            IsSecurityEnabled = CheckIfSecurityIsEnabled(Database.Connection.DataSource);
            // Only this model-building step and the two security methods write the static flag, so
            // later instances do not refresh it.
            IsSecurityEnabledOnLastConnection = IsSecurityEnabled;
            modelBuilder.Conventions.Add(new NonPublicColumnAttributeConvention());
            // EFileAttachment and its Data share the EFileAttachments row (table splitting).
            modelBuilder.Entity<EFileAttachment>().HasRequired(a => a.Data).WithRequiredPrincipal(d => d.Attachment);
            base.OnModelCreating(modelBuilder);
        }

        /// <summary>
        /// Fills this context with one test payer for each form type listed below, each with 50
        /// random payees, plus one user and one transmitter, and writes them all in one
        /// SaveChanges. Form types with no call here, such as 1095B and 1095C, get no payer.
        /// Detection is off while the objects are built and is switched back on after the save. If
        /// the save throws, it stays off for this context.
        /// </summary>
        public void Seed()
        {
            QuaveNixContext context = this;
            context.Configuration.AutoDetectChangesEnabled = false;
            // The loop body runs once, for i = 0 only. Raising the bound would add another full
            // set of payers with the same names and TINs.
            for (var i = 0; i < 1; i++)
            {
                // Adding the payer also adds the payees that SeedPayer placed in its collections,
                // because Add marks the whole graph reachable from the payer as Added.
                context.Payers.Add(SeedPayer("1042S", 50, true));
                context.Payers.Add(SeedPayer("1097BTC", 50, true));
                context.Payers.Add(SeedPayer("1098", 50, true));
                context.Payers.Add(SeedPayer("1098C", 50, true));
                context.Payers.Add(SeedPayer("1098E", 50, true));
                context.Payers.Add(SeedPayer("1098F", 50, true));
                context.Payers.Add(SeedPayer("1098Q", 50, true));
                context.Payers.Add(SeedPayer("1098T", 50, true));
                context.Payers.Add(SeedPayer("1099A", 50, true));
                context.Payers.Add(SeedPayer("1099B", 50, true));
                context.Payers.Add(SeedPayer("1099C", 50, true));
                context.Payers.Add(SeedPayer("1099CAP", 50, true));
                context.Payers.Add(SeedPayer("1099DIV", 50, true));
                context.Payers.Add(SeedPayer("1099G", 50, true));
                context.Payers.Add(SeedPayer("1099INT", 50, true));
                context.Payers.Add(SeedPayer("1099K", 50, true));
                context.Payers.Add(SeedPayer("1099LS", 50, true));
                context.Payers.Add(SeedPayer("1099LTC", 50, true));
                context.Payers.Add(SeedPayer("1099MISC", 50, true));
                context.Payers.Add(SeedPayer("1099NEC", 50, true));
                context.Payers.Add(SeedPayer("1099OID", 50, true));
                context.Payers.Add(SeedPayer("1099PATR", 50, true));
                context.Payers.Add(SeedPayer("1099Q", 50, true));
                context.Payers.Add(SeedPayer("1099R", 50, true));
                context.Payers.Add(SeedPayer("1099S", 50, true));
                context.Payers.Add(SeedPayer("1099SA", 50, true));
                context.Payers.Add(SeedPayer("1099SB", 50, true));
                context.Payers.Add(SeedPayer("3921", 50, true));
                context.Payers.Add(SeedPayer("3922", 50, true));
                context.Payers.Add(SeedPayer("5498", 50, true));
                context.Payers.Add(SeedPayer("5498ESA", 50, true));
                context.Payers.Add(SeedPayer("5498SA", 50, true));
                // SeedPayer overwrites includeCorrected with false on entry, so the true or false
                // passed in these calls makes no difference.
                context.Payers.Add(SeedPayer("W2", 50, false));
                context.Payers.Add(SeedPayer("W2G", 50, false));
            }

            User user = new User();
            user.IsAdmin = "Y";
            user.UserName = "ADMIN";
            user.UserPassword = "PASSWORD";
            context.Users.Add(user);

            // The transmitter fields are fixed test text. The business block below copies the
            // transmitter's own name, address, phone, email and contact, so both sets of fields
            // start out the same.
            Transmit transmit = new Transmit();
            transmit.Transmitter1 = "NAME 1";
            transmit.Transmitter2 = "NAME 2";
            transmit.TransmitterAddress = "1234 W MAIN ST";
            transmit.TransmitterCity = "SPOKANE";
            transmit.TransmitterState = "WA";
            transmit.TransmitterZip = "99223";
            transmit.TransmitterContact = "CONTACT";
            transmit.TransmitterEin = "11-1234567";
            transmit.TransmitterEmail = "EMAIL@COMPANY.com";
            transmit.Phone = "(509) 999-9999";
            transmit.TCC = "12345";
            transmit.TCC1042S = "67890";
            transmit.Company = transmit.Transmitter1;
            transmit.Address = transmit.TransmitterAddress;
            transmit.City = transmit.TransmitterCity;
            transmit.State = transmit.TransmitterState;
            transmit.Zip = transmit.TransmitterZip;
            transmit.BusinessPhone = transmit.Phone;
            transmit.BusinessEmail = transmit.TransmitterEmail;
            transmit.BusinessContact = transmit.TransmitterContact;
            // Formats the year to four digits. For example, 2025 gives "2025".
            transmit.YearToFile = string.Format("{0:0000}", Utilities.CurrentYear);
            context.Transmits.Add(transmit);

            // The save goes through the override, so every seeded entity that is an Item passes
            // through OkToAdd, BeforeSave and OnChange, gets a RowVersion, and updates the
            // last-modified stamp.
            context.SaveChanges();

            // Restored only after a successful save.
            context.Configuration.AutoDetectChangesEnabled = true;
        }

        /// <summary>
        /// Builds one unsaved payer of the given form type. It has fixed contact data, a state and
        /// a state number for each entry of StatesList.Default, withholding-agent fields when the
        /// type is 1042S, and numberOfPayees random payees in the collection for its type. Each
        /// seeder is called, but a seeder returns at once unless FileType matches its own type. A
        /// form type with no seeder gets no payees.
        /// </summary>
        public static Payer SeedPayer(string fileType, int numberOfPayees, bool includeCorrected)
        {
            // Overwritten on entry, so the corrected and second-correction branches inside the
            // seeders do not run for payers built here.
            includeCorrected = false;

            Payer payer = new Payer();
            payer.FileType = fileType;
            payer.Address = "1122 N MAIN ST";
            payer.City = "SPOKANE";
            payer.State = "WA";
            payer.Zip = "99201";
            payer.Ein = "23-4234324";
            payer.Contact = "Contact";
            payer.ContactTitle = "title";
            // The phone goes through Utilities.FormatPhoneForDatabase instead of being stored as
            // typed.
            payer.Phone = Utilities.FormatPhoneForDatabase("5551111234");
            payer.Email = "x@x.com";
            payer.FedStateFiling = "Y";
            payer.Name = string.Format("TEST {0}", fileType);
            // State{s} and StateNum{s} are set by reflection for s from 1 to the number of state
            // keys, so Payer must declare that many numbered pairs. GetProperty returns null for a
            // missing one, and SetValue on it then throws NullReferenceException. Example: key
            // "WA" at position 3 with a draw of 123 gives State3 = "WA" and StateNum3 =
            // "WA-0000123".
            var states = StatesList.Default.Keys.ToList();
            for (int s = 1; s <= states.Count; s++)
            {
                payer.GetType().GetProperty(string.Format("State{0}", s)).SetValue(payer, states[s - 1]);
                payer.GetType().GetProperty(string.Format("StateNum{0}", s)).SetValue(payer, string.Format("{0}-{1:0000000}", states[s - 1], random.Next(9999999)));
            }
            // Slot 52 is filled apart from the loop with a fixed code and an eight-digit,
            // zero-padded number. For example, a draw of 4521 gives "00004521".
            payer.State52 = "BE";
            payer.StateNum52 = string.Format("{0:00000000}", random.Next(99999999));

            // Each chapter flag is its own coin flip. If neither comes up, chapter 3 is forced on,
            // so at least one chapter is always set. Statuses are two-digit strings from "00" to
            // "33", since random.Next(34) returns 0 to 33; for example, 7 becomes "07".
            if (fileType == "1042S")
            {
                if (random.Next(2) == 0)
                {
                    payer.WHAgentChapter3 = "Y";
                }
                if (random.Next(2) == 1)
                {
                    payer.WHAgentChapter4 = "Y";
                }
                if (payer.WHAgentChapter3 != "Y" && payer.WHAgentChapter4 != "Y")
                {
                    payer.WHAgentChapter3 = "Y";
                }
                if (payer.WHAgentChapter3 == "Y")
                {
                    payer.WHAgentStatus3 = string.Format("{0:00}", random.Next(34));
                }
                if (payer.WHAgentChapter4 == "Y")
                {
                    payer.WHAgentStatus4 = string.Format("{0:00}", random.Next(34));
                }
            }

            // Called regardless of type, because each seeder checks FileType itself and returns at
            // once on a mismatch.
            SeedPayee1042Ss(payer, numberOfPayees, includeCorrected);
            SeedPayee1097BTCs(payer, numberOfPayees, includeCorrected);
            SeedPayee1098s(payer, numberOfPayees, includeCorrected);
            SeedPayee1098Cs(payer, numberOfPayees, includeCorrected);
            SeedPayee1098Es(payer, numberOfPayees, includeCorrected);
            SeedPayee1098Fs(payer, numberOfPayees, includeCorrected);
            SeedPayee1098Qs(payer, numberOfPayees, includeCorrected);
            SeedPayee1098Ts(payer, numberOfPayees, includeCorrected);
            SeedPayee1099As(payer, numberOfPayees, includeCorrected);
            SeedPayee1099Bs(payer, numberOfPayees, includeCorrected);
            SeedPayee1099Cs(payer, numberOfPayees, includeCorrected);
            SeedPayee1099CAPs(payer, numberOfPayees, includeCorrected);
            SeedPayee1099DIVs(payer, numberOfPayees, includeCorrected);
            SeedPayee1099Gs(payer, numberOfPayees, includeCorrected);
            SeedPayee1099INTs(payer, numberOfPayees, includeCorrected);
            SeedPayee1099Ks(payer, numberOfPayees, includeCorrected);
            SeedPayee1099LSs(payer, numberOfPayees, includeCorrected);
            SeedPayee1099LTCs(payer, numberOfPayees, includeCorrected);
            SeedPayee1099MISCs(payer, numberOfPayees, includeCorrected);
            SeedPayee1099NECs(payer, numberOfPayees, includeCorrected);
            SeedPayee1099OIDs(payer, numberOfPayees, includeCorrected);
            SeedPayee1099PATRs(payer, numberOfPayees, includeCorrected);
            SeedPayee1099Qs(payer, numberOfPayees, includeCorrected);
            SeedPayee1099Rs(payer, numberOfPayees, includeCorrected);
            SeedPayee1099Ss(payer, numberOfPayees, includeCorrected);
            SeedPayee1099SAs(payer, numberOfPayees, includeCorrected);
            SeedPayee1099SBs(payer, numberOfPayees, includeCorrected);
            SeedPayee3921s(payer, numberOfPayees, includeCorrected);
            SeedPayee3922s(payer, numberOfPayees, includeCorrected);
            SeedPayee5498s(payer, numberOfPayees, includeCorrected);
            SeedPayee5498ESAs(payer, numberOfPayees, includeCorrected);
            SeedPayee5498SAs(payer, numberOfPayees, includeCorrected);
            SeedPayeeW2s(payer, numberOfPayees, includeCorrected);
            SeedPayeeW2Gs(payer, numberOfPayees, includeCorrected);

            return payer;
        }

        #region Seeders
        /// <summary>
        /// Adds numberOfPayees 1042-S payees to the payer. Code lists are loaded once before the
        /// loop, and each code is drawn uniformly from its list. Optional fields such as Name2 and
        /// Address2 are set on a coin flip: random.Next(10) &gt;= 5 is true for five of the ten
        /// outcomes.
        /// </summary>
        private static void SeedPayee1042Ss(Payer payer, int numberOfPayees, bool includeCorrected)
        {
            if (payer.FileType == "1042S")
            {
                var lobCodes = new Payee1042S.LOBCodesList().Keys;
                var recipientCodes3 = new Payee1042S.RecipientStatusCodes3List(true).Keys;
                var recipientCodes4 = new Payee1042S.RecipientStatusCodes4List(true).Keys;

                var incomeCodes = Payee1042S.IncomeCodesList.Default.Keys;
                var exemption3 = Payee1042S.ExemptionCodes3List.Default.Keys;
                var exemption4 = Payee1042S.ExemptionCodes4List.Default.Keys;

                var payerStatusCode3 = new Payer.Chapter3StatusesList().Keys;
                var payerStatusCode4 = new Payer.Chapter4StatusesList().Keys;

                for (int i = 0; i < numberOfPayees; i++)
                {
                    Payee1042S payee = new Payee1042S();
                    payee.Payer = payer;
                    // "{0:0000}" pads the loop index to four digits, so i = 7 gives "123-00-0007".
                    // TINs therefore differ between payees of one payer but repeat across payers.
                    payee.Tin = string.Format("123-00-{0:0000}", i);
                    // Unlike most seeders, the name combines the payer's RecordNumber with the
                    // loop index, which tells apart payees of different payers.
                    payee.Name = string.Format("PAYEE {0}-{1}", payer.RecordNumber, i);
                    if (random.Next(10) >= 5)
                    {
                        payee.Name2 = "NAME 2";
                    }
                    payee.Address = string.Format("{0} N MAIN ST", random.Next(9999));
                    if (random.Next(10) >= 5)
                    {
                        payee.Address2 = "ADDRESS 2";
                    }
                    payee.City = "SPOKANE";
                    payee.State = GetRandomState();
                    payee.Zip = "99205";
                    payee.Account = string.Format("{0}", i);
                    // When includeCorrected is set, a draw of 0 to 4 picks the correction mark: 1
                    // gives "Y", 2 gives "2", and any other draw leaves Corrected as it was.
                    if (includeCorrected)
                    {
                        switch (random.Next(5))
                        {
                            case 1:
                                payee.Corrected = "Y";
                                break;
                            case 2:
                                payee.Corrected = "2";
                                break;
                        }
                    }
                    // Picks First, Second or Third from a draw of 0 to 2 whenever Corrected is
                    // anything other than "N".
                    if (payee.Corrected != "N")
                    {
                        switch (random.Next(3))
                        {
                            case 0:
                                payee.AmendmentNumber = Payee1042S.AmendmentNumbers.First;
                                break;
                            case 1:
                                payee.AmendmentNumber = Payee1042S.AmendmentNumbers.Second;
                                break;
                            case 2:
                                payee.AmendmentNumber = Payee1042S.AmendmentNumbers.Third;
                                break;
                            case 3:
                                payee.AmendmentNumber = Payee1042S.AmendmentNumbers.Fourth;
                                break;
                        }
                    }
                    if (random.Next(10) >= 5)
                    {
                        payee.Special = "Special";
                    }

                    // ElementAt walks the key collection up to the drawn index. The draw is always
                    // below Count, so it stays in range for any non-empty list.
                    payee.IncomeCode = incomeCodes.ElementAt(random.Next(incomeCodes.Count));
                    payee.GrossIncome = GetRandomAmount();
                    payee.ExceptionCode3 = exemption3.ElementAt(random.Next(exemption3.Count));

                    // The rate list is rebuilt for every payee, and the same list serves both the
                    // chapter 3 and chapter 4 rates, which are drawn independently.
                    var taxrates = new Payee1042S.TaxRatesList(true);
                    payee.TaxRate3 = taxrates[random.Next(taxrates.Count)];

                    payee.ExceptionCode4 = exemption4.ElementAt(random.Next(exemption4.Count));
                    payee.TaxRate4 = taxrates[random.Next(taxrates.Count)];

                    payee.Withholding = GetRandomAmount();
                    payee.NetIncome = GetRandomAmount();
                    payee.FedTax = GetRandomAmount();
                    if (random.Next(10) >= 5)
                    {
                        payee.NotDepositedUnderEscrow = "Y";
                    }
                    payee.OtherAgents = GetRandomAmount();
                    payee.TaxAssumedByAgents = GetRandomAmount();
                    payee.AmountRepaid = GetRandomAmount();
                    // TaxInd is spread evenly over "0", "1" and "2".
                    switch (random.Next(3))
                    {
                        case 0:
                            payee.TaxInd = "0";
                            break;
                        case 1:
                            payee.TaxInd = "1";
                            break;
                        case 2:
                            payee.TaxInd = "2";
                            break;
                    }

                    payee.RecipientCode3 = recipientCodes3.ElementAt(random.Next(recipientCodes3.Count));
                    payee.RecipientCode4 = recipientCodes4.ElementAt(random.Next(recipientCodes4.Count));

                    payee.CountryCode = Countries.List.Keys.ElementAt(random.Next(Countries.List.Count));
                    // RecipCountryCode is drawn only when the payee's State came back null or
                    // empty.
                    if (string.IsNullOrEmpty(payee.State))
                    {
                        payee.RecipCountryCode = Countries.List.Keys.ElementAt(random.Next(Countries.List.Count));
                    }
                    payee.RecipGIIN = "99-1234";
                    payee.RecipForeignTin = "11-2223";
                    payee.LOBCode = lobCodes.ElementAt(random.Next(lobCodes.Count));
                    payee.RecipDOB = GetRandomDate().ToString("MM/dd/yyyy");
                    payee.WHAgentName = "agent name";
                    payee.WHAgentEIN = "11-222";
                    payee.PayerNameDiff = "diff name";
                    payee.PayerTinDiff = "111-22";
                    payee.PayerGiinDiff = "222-33";
                    payee.PayerStatusCode3 = payerStatusCode3.ElementAt(random.Next(payerStatusCode3.Count));
                    payee.PayerStatusCode4 = payerStatusCode4.ElementAt(random.Next(payerStatusCode4.Count));
                    // A fresh StatesList is built for every payee just to draw StateName1.
                    var stateList = new StatesList(true);
                    payee.StateName1 = stateList.Keys.ElementAt(random.Next(stateList.Count));
                    payee.StateIncTax1 = GetRandomAmount();
                    payee.NQITIN = string.Format("111-22-{0:0000}", i);
                    payee.NQIStatusCode3 = payerStatusCode3.ElementAt(random.Next(payerStatusCode3.Count));
                    payee.NQIStatusCode4 = payerStatusCode4.ElementAt(random.Next(payerStatusCode4.Count));
                    payee.NQIGIIN = string.Format("333-22-{0:0000}", i);
                    payee.NQICountryCode1 = Countries.List.Keys.ElementAt(random.Next(Countries.List.Count));
                    payee.NQICountryCodeLiveIn = Countries.List.Keys.ElementAt(random.Next(Countries.List.Count));
                    payee.NQIForeignTin = string.Format("123-45-{0:0000}", i);

                    payee.NQIName1 = string.Format("nqi name {0}-{1}", payer.RecordNumber, i);
                    if (random.Next(10) >= 5)
                    {
                        payee.NQIName2 = "nqi NAME 2";
                    }
                    payee.NQIAddress = string.Format("{0} N MAIN ST", random.Next(9999));
                    if (random.Next(10) >= 5)
                    {
                        payee.NQIAddress2 = string.Format("{0} N MAIN ST", random.Next(9999));
                    }
                    payee.NQICity = "spo";
                    if (payee.NQICountryCode1 == "")
                    {
                        payee.NQIState = GetRandomState();
                    }
                    payee.NQIZip = "99304";

                    // Payee.Payer was already set above. Adding the payee to the payer's
                    // collection as well gives both ends of the relationship the same value before
                    // EF sees the graph.
                    payer.Payee1042Ss.Add(payee);
                }
            }
        }

        /// <summary>
        /// Same pattern as the 1042-S seeder, with 1097-BTC fields: one of three codes, one of two
        /// bond types, one of two issuer values and twelve independent random amounts. Names follow
        /// "FIRST LAST{index}", so payees of different payers share names.
        /// </summary>
        private static void SeedPayee1097BTCs(Payer payer, int numberOfPayees, bool includeCorrected)
        {
            if (payer.FileType == "1097BTC")
            {
                for (int i = 0; i < numberOfPayees; i++)
                {
                    Payee1097BTC payee = new Payee1097BTC();
                    payee.Payer = payer;
                    payee.Tin = string.Format("123-00-{0:0000}", i);
                    payee.Name = string.Format("FIRST LAST{0}", i);
                    if (random.Next(10) >= 5)
                    {
                        payee.Name2 = "NAME 2";
                    }
                    payee.Address = string.Format("{0} N MAIN ST", random.Next(9999));
                    if (random.Next(10) >= 5)
                    {
                        payee.Address2 = "ADDRESS 2";
                    }
                    payee.City = "SPOKANE";
                    payee.State = GetRandomState();
                    payee.Zip = "99205";
                    payee.Account = string.Format("{0}", i);
                    if (random.Next(10) >= 5)
                    {
                        payee.Special = "Special";
                    }
                    payee.TotalAggregate = GetRandomAmount();
                    switch(random.Next(3))
                    {
                        case 0:
                            payee.Code = "A";
                            break;
                        case 1:
                            payee.Code = "C";
                            break;
                        case 2:
                            payee.Code = "O";
                            break;
                    }
                    payee.UniqueId = string.Format("Unique {0}", random.Next(100));
                    switch (random.Next(2))
                    {
                        case 0:
                            payee.BondType = "101";
                            break;
                        case 1:
                            payee.BondType = "199";
                            break;
                    }
                    payee.Comments = "comments here";
                    switch (random.Next(2))
                    {
                        case 0:
                            payee.Issuer = "1";
                            break;
                        case 1:
                            payee.Issuer = "2";
                            break;
                    }
                    payee.Amt1 = GetRandomAmount();
                    payee.Amt2 = GetRandomAmount();
                    payee.Amt3 = GetRandomAmount();
                    payee.Amt4 = GetRandomAmount();
                    payee.Amt5 = GetRandomAmount();
                    payee.Amt6 = GetRandomAmount();
                    payee.Amt7 = GetRandomAmount();
                    payee.Amt8 = GetRandomAmount();
                    payee.Amt9 = GetRandomAmount();
                    payee.Amt10 = GetRandomAmount();
                    payee.Amt11 = GetRandomAmount();
                    payee.Amt12 = GetRandomAmount();

                    payer.Payee1097BTCs.Add(payee);

                    // The correction draw is random.Next(15) / 5, which maps 0–4 to 0, 5–9 to 1
                    // and 10–14 to 2, one chance in three each. Branch 1 marks the payee
                    // corrected. Branch 2 also adds the copy from CreateSecondCorrection, with "
                    // CORRECTED " put in place of each space, so "FIRST LAST3" becomes "FIRST
                    // CORRECTED LAST3".
                    if (includeCorrected)
                    {
                        switch (random.Next(15) / 5)
                        {
                            case 1:
                                payee.Corrected = "Y";
                                break;
                            case 2:
                                payee.Corrected = "Y";
                                payee = payee.CreateSecondCorrection();
                                payee.Name = payee.Name.Replace(" ", " CORRECTED ");
                                payer.Payee1097BTCs.Add(payee);
                                break;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Seeds 1098 payees with mortgage amounts and dates from the random helpers. PropAddress
        /// and Optional are two-line text joined with Environment.NewLine.
        /// </summary>
        private static void SeedPayee1098s(Payer payer, int numberOfPayees, bool includeCorrected)
        {
            if (payer.FileType == "1098")
            {
                for (int i = 0; i < numberOfPayees; i++)
                {
                    Payee1098 payee = new Payee1098();
                    payee.Payer = payer;
                    payee.Tin = string.Format("123-00-{0:0000}", i);
                    payee.Name = string.Format("FIRST LAST{0}", i);
                    if (random.Next(10) >= 5)
                    {
                        payee.Name2 = "NAME 2";
                    }
                    payee.Address = string.Format("{0} N MAIN ST", random.Next(9999));
                    if (random.Next(10) >= 5)
                    {
                        payee.Address2 = "ADDRESS 2";
                    }
                    payee.City = "SPOKANE";
                    payee.State = GetRandomState();
                    payee.Zip = "99205";
                    payee.Account = string.Format("{0}", i);
                    if (random.Next(10) >= 5)
                    {
                        payee.Special = "Special";
                    }

                    payee.MInt = GetRandomAmount();
                    payee.OutstandingMtg = GetRandomAmount();
                    payee.MtgDate = GetRandomDate();
                    payee.Refund = GetRandomAmount();
                    payee.InsPrem = GetRandomAmount();
                    payee.Points = GetRandomAmount();
                    if (random.Next(10) >= 5)
                    {
                        payee.BorrowerAddressSame = "Y";
                    }
                    payee.PropAddress = "this is the address" + Environment.NewLine + "address line 2";
                    // NumProp is a whole number from 0 to 9998.
                    payee.NumProp = random.Next(9999);
                    payee.Optional = "other desc" + Environment.NewLine + "Other desc line 2";
                    payee.MtgAcquisistionDate = GetRandomDate();

                    payer.Payee1098s.Add(payee);

                    // In case 2 the original payee was already added above, so the second
                    // correction becomes an extra entry next to it, not a replacement.
                    if (includeCorrected)
                    {
                        switch (random.Next(15) / 5)
                        {
                            case 1:
                                payee.Corrected = "Y";
                                break;
                            case 2:
                                payee.Corrected = "Y";
                                payee = payee.CreateSecondCorrection();
                                payee.Name = payee.Name.Replace(" ", " CORRECTED ");
                                payer.Payee1098s.Add(payee);
                                break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Seeds vehicle-donation payees. VehicleYear takes the year from the clock, so its value
        /// depends on when the seed runs. Odometer is a draw from 0 to 199999 stored as text.
        /// </summary>
        private static void SeedPayee1098Cs(Payer payer, int numberOfPayees, bool includeCorrected)
        {
            if (payer.FileType == "1098C")
            {
                for (int i = 0; i < numberOfPayees; i++)
                {
                    Payee1098C payee = new Payee1098C();
                    payee.Payer = payer;
                    payee.Tin = string.Format("123-00-{0:0000}", i);
                    payee.Name = string.Format("FIRST LAST{0}", i);
                    if (random.Next(10) >= 5)
                    {
                        payee.Name2 = "NAME 2";
                    }
                    payee.Address = string.Format("{0} N MAIN ST", random.Next(9999));
                    if (random.Next(10) >= 5)
                    {
                        payee.Address2 = "ADDRESS 2";
                    }
                    payee.City = "SPOKANE";
                    payee.State = GetRandomState();
                    payee.Zip = "99205";
                    payee.Account = string.Format("{0}", i);
                    if (random.Next(10) >= 5)
                    {
                        payee.Special = "Special";
                    }
                    payee.ContributionDate = GetRandomDate();
                    payee.Odometer = string.Format("{0}", random.Next(200000));
                    payee.VehicleYear = string.Format("{0}", DateTime.Now.Year);
                    payee.VehicleMake = "dodge";
                    payee.VehicleModel = "dakota";
                    payee.VIN = "this is the vin";
                    if (random.Next(10) >= 5)
                    {
                        payee.ArmsLength = "Y";
                    }
                    payee.SaleDate = GetRandomDate();
                    payee.Proceeds = GetRandomAmount();
                    if (random.Next(10) >= 5)
                    {
                        payee.Improvements = "Y";
                    }
                    if (random.Next(10) >= 5)
                    {
                        payee.BelowFMV = "Y";
                    }
                    payee.Description = "this is the desc" + Environment.NewLine + "desc line 2";
                    if (random.Next(10) >= 5)
                    {
                        payee.ServExchange = "Y";
                    }
                    payee.ServValue = GetRandomAmount();
                    payee.ServDescription = "service desc" + Environment.NewLine + "service desc line 2";
                    if (random.Next(10) >= 5)
                    {
                        payee.ServReligious = "Y";
                    }
                    if (random.Next(10) >= 5)
                    {
                        payee.Limit500 = "Y";
                    }

                    payer.Payee1098Cs.Add(payee);

                    if (includeCorrected)
                    {
                        switch (random.Next(15) / 5)
                        {
                            case 1:
                                payee.Corrected = "Y";
                                break;
                            case 2:
                                payee.Corrected = "Y";
                                payee = payee.CreateSecondCorrection();
                                payee.Name = payee.Name.Replace(" ", " CORRECTED ");
                                payer.Payee1098Cs.Add(payee);
                                break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Seeds payees with one student-loan interest amount and a coin-flip LoanOrig flag, on top
        /// of the shared name and address fields.
        /// </summary>
        private static void SeedPayee1098Es(Payer payer, int numberOfPayees, bool includeCorrected)
        {
            if (payer.FileType == "1098E")
            {
                for (int i = 0; i < numberOfPayees; i++)
                {
                    Payee1098E payee = new Payee1098E();
                    payee.Payer = payer;
                    payee.Tin = string.Format("123-00-{0:0000}", i);
                    payee.Name = string.Format("FIRST LAST{0}", i);
                    if (random.Next(10) >= 5)
                    {
                        payee.Name2 = "NAME 2";
                    }
                    payee.Address = string.Format("{0} N MAIN ST", random.Next(9999));
                    if (random.Next(10) >= 5)
                    {
                        payee.Address2 = "ADDRESS 2";
                    }
                    payee.City = "SPOKANE";
                    payee.State = GetRandomState();
                    payee.Zip = "99205";
                    payee.Account = string.Format("{0}", i);
                    if (random.Next(10) >= 5)
                    {
                        payee.Special = "Special";
                    }

                    payee.StudentLoanInt = GetRandomAmount();
                    if (random.Next(10) >= 5)
                    {
                        payee.LoanOrig = "Y";
                    }

                    payer.Payee1098Es.Add(payee);

                    if (includeCorrected)
                    {
                        switch (random.Next(15) / 5)
                        {
                            case 1:
                                payee.Corrected = "Y";
                                break;
                            case 2:
                                payee.Corrected = "Y";
                                payee = payee.CreateSecondCorrection();
                                payee.Name = payee.Name.Replace(" ", " CORRECTED ");
                                payer.Payee1098Es.Add(payee);
                                break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Loads the code list once, as a List so it can be indexed, for all payees of this payer.
        /// </summary>
        private static void SeedPayee1098Fs(Payer payer, int numberOfPayees, bool includeCorrected)
        {
            if (payer.FileType == "1098F")
            {
                var codesList = new Payee1098F.CodesList(true).Keys.ToList();

                for (int i = 0; i < numberOfPayees; i++)
                {
                    Payee1098F payee = new Payee1098F();
                    payee.Payer = payer;
                    payee.Tin = string.Format("123-00-{0:0000}", i);
                    payee.Name = string.Format("FIRST LAST{0}", i);
                    if (random.Next(10) >= 5)
                    {
                        payee.Name2 = "NAME 2";
                    }
                    payee.Address = string.Format("{0} N MAIN ST", random.Next(9999));
                    if (random.Next(10) >= 5)
                    {
                        payee.Address2 = "ADDRESS 2";
                    }
                    payee.City = "SPOKANE";
                    payee.State = GetRandomState();
                    payee.Zip = "99205";
                    payee.Account = string.Format("{0}", i);
                    if (random.Next(10) >= 5)
                    {
                        payee.Special = "Special";
                    }

                    payee.RequiredAmt = GetRandomAmount();
                    payee.RestitutionAmt = GetRandomAmount();
                    payee.ComplianceAmt = GetRandomAmount();
                    payee.OrderDate = GetRandomDate();
                    payee.Jurisdiction = "Jurisdiction";
                    payee.CaseNum = string.Format("{0}", random.Next(9999));
                    payee.MatterDesc = "This is the Description of the Matter, Suite, or Agreement";

                    // random.Next(Count - 1) returns an index from 0 up to Count - 2.
                    payee.Code = codesList[random.Next(codesList.Count - 1)];

                    payer.Payee1098Fs.Add(payee);

                    if (includeCorrected)
                    {
                        switch (random.Next(15) / 5)
                        {
                            case 1:
                                payee.Corrected = "Y";
                                break;
                            case 2:
                                payee.Corrected = "Y";
                                payee = payee.CreateSecondCorrection();
                                payee.Name = payee.Name.Replace(" ", " CORRECTED ");
                                payer.Payee1098Fs.Add(payee);
                                break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Seeds 1098-Q payees with annuity amounts, plan fields and a schedule of twelve monthly
        /// amounts, each paired with a day.
        /// </summary>
        private static void SeedPayee1098Qs(Payer payer, int numberOfPayees, bool includeCorrected)
        {
            if (payer.FileType == "1098Q")
            {
                for (int i = 0; i < numberOfPayees; i++)
                {
                    Payee1098Q payee = new Payee1098Q();
                    payee.Payer = payer;
                    payee.Tin = string.Format("123-00-{0:0000}", i);
                    payee.Name = string.Format("FIRST LAST{0}", i);
                    if (random.Next(10) >= 5)
                    {
                        payee.Name2 = "NAME 2";
                    }
                    payee.Address = string.Format("{0} N MAIN ST", random.Next(9999));
                    if (random.Next(10) >= 5)
                    {
                        payee.Address2 = "ADDRESS 2";
                    }
                    payee.City = "SPOKANE";
                    payee.State = GetRandomState();
                    payee.Zip = "99205";
                    payee.Account = string.Format("{0}", i);
                    if (random.Next(10) >= 5)
                    {
                        payee.Special = "Special";
                    }

                    payee.AnnuityAmount = GetRandomAmount();
                    payee.TotalPremium = GetRandomAmount();
                    payee.AnnuityDate = GetRandomDate();
                    if (random.Next(10) >= 5)
                    {
                        payee.DateAccelerated = "Y";
                    }
                    payee.FMVQLAC = GetRandomAmount();
                    payee.JanAmt = GetRandomAmount();
                    // random.Next(1, DaysInMonth) returns 1 up to one less than the month's
                    // length, for example 1 to 30 for a 31-day month. The fixed year passed in
                    // decides February's length.
                    payee.JanDay = string.Format("{0}", random.Next(1, DateTime.DaysInMonth(2020, 1)));
                    payee.FebAmt = GetRandomAmount();
                    payee.FebDay = string.Format("{0}", random.Next(1, DateTime.DaysInMonth(2020, 2)));
                    payee.MarAmt = GetRandomAmount();
                    payee.MarDay = string.Format("{0}", random.Next(1, DateTime.DaysInMonth(2020, 3)));
                    payee.AprAmt = GetRandomAmount();
                    payee.AprDay = string.Format("{0}", random.Next(1, DateTime.DaysInMonth(2020, 4)));
                    payee.MayAmt = GetRandomAmount();
                    payee.MayDay = string.Format("{0}", random.Next(1, DateTime.DaysInMonth(2020, 5)));
                    payee.JunAmt = GetRandomAmount();
                    payee.JunDay = string.Format("{0}", random.Next(1, DateTime.DaysInMonth(2020, 6)));
                    payee.JulAmt = GetRandomAmount();
                    payee.JulDay = string.Format("{0}", random.Next(1, DateTime.DaysInMonth(2020, 7)));
                    payee.AugAmt = GetRandomAmount();
                    payee.AugDay = string.Format("{0}", random.Next(1, DateTime.DaysInMonth(2020, 8)));
                    payee.SepAmt = GetRandomAmount();
                    payee.SepDay = string.Format("{0}", random.Next(1, DateTime.DaysInMonth(2020, 9)));
                    payee.OctAmt = GetRandomAmount();
                    payee.OctDay = string.Format("{0}", random.Next(1, DateTime.DaysInMonth(2020, 10)));
                    payee.NovAmt = GetRandomAmount();
                    payee.NovDay = string.Format("{0}", random.Next(1, DateTime.DaysInMonth(2020, 11)));
                    payee.DecAmt = GetRandomAmount();
                    payee.DecDay = string.Format("{0}", random.Next(1, DateTime.DaysInMonth(2020, 12)));
                    payee.PlanNo = "plan";
                    payee.PlanName = "name";
                    payee.SponsorEIN = "11-2234566";

                    payer.Payee1098Qs.Add(payee);

                    if (includeCorrected)
                    {
                        switch (random.Next(15) / 5)
                        {
                            case 1:
                                payee.Corrected = "Y";
                                break;
                            case 2:
                                payee.Corrected = "Y";
                                payee = payee.CreateSecondCorrection();
                                payee.Name = payee.Name.Replace(" ", " CORRECTED ");
                                payer.Payee1098Qs.Add(payee);
                                break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Seeds tuition payees with five independent amounts and five coin-flip flags; no value
        /// depends on another.
        /// </summary>
        private static void SeedPayee1098Ts(Payer payer, int numberOfPayees, bool includeCorrected)
        {
            if (payer.FileType == "1098T")
            {
                for (int i = 0; i < numberOfPayees; i++)
                {
                    Payee1098T payee = new Payee1098T();
                    payee.Payer = payer;
                    payee.Tin = string.Format("123-00-{0:0000}", i);
                    payee.Name = string.Format("FIRST LAST{0}", i);
                    if (random.Next(10) >= 5)
                    {
                        payee.Name2 = "NAME 2";
                    }
                    payee.Address = string.Format("{0} N MAIN ST", random.Next(9999));
                    if (random.Next(10) >= 5)
                    {
                        payee.Address2 = "ADDRESS 2";
                    }
                    payee.City = "SPOKANE";
                    payee.State = GetRandomState();
                    payee.Zip = "99205";
                    payee.Account = string.Format("{0}", i);
                    if (random.Next(10) >= 5)
                    {
                        payee.Special = "Special";
                    }

                    payee.Box1 = GetRandomAmount();
                    payee.AdjPriorYear = GetRandomAmount();
                    payee.Scholarships = GetRandomAmount();
                    payee.AdjScholarships = GetRandomAmount();
                    if (random.Next(10) >= 5)
                    {
                        payee.JanMarch = "Y";
                    }
                    if (random.Next(10) >= 5)
                    {
                        payee.HalfTime = "Y";
                    }
                    if (random.Next(10) >= 5)
                    {
                        payee.Graduate = "Y";
                    }
                    payee.InsContract = GetRandomAmount();
                    if (random.Next(10) >= 5)
                    {
                        payee.TinCertification = "Y";
                    }

                    payer.Payee1098Ts.Add(payee);

                    if (includeCorrected)
                    {
                        switch (random.Next(15) / 5)
                        {
                            case 1:
                                payee.Corrected = "Y";
                                break;
                            case 2:
                                payee.Corrected = "Y";
                                payee = payee.CreateSecondCorrection();
                                payee.Name = payee.Name.Replace(" ", " CORRECTED ");
                                payer.Payee1098Ts.Add(payee);
                                break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Names use "PAYEE {RecordNumber}-{index}", as in the 1042-S seeder. Address2 is never set
        /// here.
        /// </summary>
        private static void SeedPayee1099As(Payer payer, int numberOfPayees, bool includeCorrected)
        {
            if (payer.FileType == "1099A")
            {
                for (int i = 0; i < numberOfPayees; i++)
                {
                    Payee1099A payee = new Payee1099A();
                    payee.Payer = payer;
                    payee.Tin = string.Format("123-00-{0:0000}", i);
                    payee.Name = string.Format("PAYEE {0}-{1}", payer.RecordNumber, i);
                    if (random.Next(10) >= 5)
                    {
                        payee.Name2 = "NAME 2";
                    }
                    payee.Address = string.Format("{0} N MAIN ST", random.Next(9999));
                    payee.City = "SPOKANE";
                    payee.State = GetRandomState();
                    payee.Zip = "99205";
                    payee.Account = string.Format("{0}", i);
                    if (random.Next(10) >= 5)
                    {
                        payee.Special = "Special";
                    }
                    if (random.Next(10) >= 5)
                    {
                        payee.TinNot = "Y";
                    }
                    payee.ADate = GetRandomDate();
                    payee.DOut = GetRandomAmount();
                    payee.FMV = GetRandomAmount();
                    // An even/odd test on a 0–9 draw gives the same five-in-ten chance as the >= 5
                    // tests elsewhere.
                    if(random.Next(10) %2 == 0)
                    {
                        payee.Liab = "Y";
                    }
                    payee.Description = "This is the property description" + Environment.NewLine + "prop line 2";

                    payer.Payee1099As.Add(payee);

                    if (includeCorrected)
                    {
                        switch (random.Next(15) / 5)
                        {
                            case 1:
                                payee.Corrected = "Y";
                                break;
                            case 2:
                                payee.Corrected = "Y";
                                payee = payee.CreateSecondCorrection();
                                payee.Name = payee.Name.Replace(" ", " CORRECTED ");
                                payer.Payee1099As.Add(payee);
                                break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Seeds 1099-B payees with a fixed CUSIP text, a Form 8949 code, two-line property text,
        /// two random dates and a set of random amounts and flags.
        /// </summary>
        private static void SeedPayee1099Bs(Payer payer, int numberOfPayees, bool includeCorrected)
        {
            if (payer.FileType == "1099B")
            {
                for (int i = 0; i < numberOfPayees; i++)
                {
                    Payee1099B payee = new Payee1099B();
                    payee.Payer = payer;
                    payee.Tin = string.Format("123-00-{0:0000}", i);
                    payee.Name = string.Format("FIRST LAST{0}", i);
                    if (random.Next(10) >= 5)
                    {
                        payee.Name2 = "NAME 2";
                    }
                    payee.Address = string.Format("{0} N MAIN ST", random.Next(9999));
                    if (random.Next(10) >= 5)
                    {
                        payee.Address2 = "ADDRESS 2";
                    }
                    payee.City = "SPOKANE";
                    payee.State = GetRandomState();
                    payee.Zip = "99205";
                    payee.Account = string.Format("{0}", i);
                    if (random.Next(10) >= 5)
                    {
                        payee.Special = "Special";
                    }
                    if (random.Next(10) >= 5)
                    {
                        payee.TinNot = "Y";
                    }
                    payee.Cusip = "cupip";
                    // Draws 0, 1 and 2 give A, B and D, and a draw of 4 gives E. A draw of 3
                    // leaves Form8949Code unset.
                    switch (random.Next(5))
                    {
                        case 0:
                            payee.Form8949Code = "A";
                            break;
                        case 1:
                            payee.Form8949Code = "B";
                            break;
                        case 2:
                            payee.Form8949Code = "D";
                            break;
                        case 4:
                            payee.Form8949Code = "E";
                            break;
                        case 5:
                            payee.Form8949Code = "X";
                            break;
                    }
                    payee.Description = "property desc" + Environment.NewLine + "property line 2";
                    payee.AcqDate = GetRandomDate();
                    payee.SDate = GetRandomDate();
                    payee.Proceeds = GetRandomAmount();
                    payee.CostBasis = GetRandomAmount();
                    payee.MarketDiscount = GetRandomAmount();
                    payee.LossDisallowed = GetRandomAmount();
                    if (random.Next(10) >= 5)
                    {
                        payee.Ordinary = "Y";
                    }
                    // Exactly one of ShortTerm and LongTerm is set for each payee.
                    switch (random.Next(2))
                    {
                        case 0:
                            payee.ShortTerm = "Y";
                            break;
                        case 1:
                            payee.LongTerm = "Y";
                            break;
                    }
                    if (random.Next(10) >= 5)
                    {
                        payee.BasisToIRS = "Y";
                    }
                    payee.FedTax = GetRandomAmount();
                    if (random.Next(10) >= 5)
                    {
                        payee.NonCovered = "Y";
                    }
                    switch (random.Next(2))
                    {
                        case 0:
                            payee.GpInd = "1";
                            break;
                        case 1:
                            payee.GpInd = "2";
                            break;
                    }
                    if (random.Next(10) >= 5)
                    {
                        payee.NoLoss = "Y";
                    }
                    payee.Prof = GetRandomAmount();
                    payee.LastUnProf = GetRandomAmount();
                    payee.ThisUnProf = GetRandomAmount();
                    payee.AggProf = GetRandomAmount();
                    if (random.Next(10) >= 5)
                    {
                        payee.Collectibles = "Y";
                    }
                    if (random.Next(10) >= 5)
                    {
                        payee.QOF = "Y";
                    }
                    payee.Barter = GetRandomAmount();
                    if (!string.IsNullOrEmpty(payee.St1))
                    {
                        payee.StTax1 = GetRandomAmount();
                    }
                    if (!string.IsNullOrEmpty(payee.St2))
                    {
                        payee.StTax2 = GetRandomAmount();
                    }

                    payer.Payee1099Bs.Add(payee);

                    if (includeCorrected)
                    {
                        switch (random.Next(15) / 5)
                        {
                            case 1:
                                payee.Corrected = "Y";
                                break;
                            case 2:
                                payee.Corrected = "Y";
                                payee = payee.CreateSecondCorrection();
                                payee.Name = payee.Name.Replace(" ", " CORRECTED ");
                                payer.Payee1099Bs.Add(payee);
                                break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Seeds cancellation-of-debt payees with a random event date, debt and interest amounts, a
        /// property value and two-line description text.
        /// </summary>
        private static void SeedPayee1099Cs(Payer payer, int numberOfPayees, bool includeCorrected)
        {
            if (payer.FileType == "1099C")
            {
                for (int i = 0; i < numberOfPayees; i++)
                {
                    Payee1099C payee = new Payee1099C();
                    payee.Payer = payer;
                    payee.Tin = string.Format("123-00-{0:0000}", i);
                    payee.Name = string.Format("FIRST LAST{0}", i);
                    if (random.Next(10) >= 5)
                    {
                        payee.Name2 = "NAME 2";
                    }
                    payee.Address = string.Format("{0} N MAIN ST", random.Next(9999));
                    if (random.Next(10) >= 5)
                    {
                        payee.Address2 = "ADDRESS 2";
                    }
                    payee.City = "SPOKANE";
                    payee.State = GetRandomState();
                    payee.Zip = "99205";
                    payee.Account = string.Format("{0}", i);
                    if (random.Next(10) >= 5)
                    {
                        payee.Special = "Special";
                    }
                    if (random.Next(10) >= 5)
                    {
                        payee.TinNot = "Y";
                    }
                    payee.DateIdEvent = GetRandomDate();
                    payee.AmtDebt = GetRandomAmount();
                    payee.Interest = GetRandomAmount();
                    if (random.Next(10) >= 5)
                    {
                        payee.Liab = "Y";
                    }
                    // Draws 0 to 7 map to A through H in order. Draws 8 and 9 leave IdEventCode
                    // unset.
                    switch (random.Next(10))
                    {
                        case 0:
                            payee.IdEventCode = "A";
                            break;
                        case 1:
                            payee.IdEventCode = "B";
                            break;
                        case 2:
                            payee.IdEventCode = "C";
                            break;
                        case 3:
                            payee.IdEventCode = "D";
                            break;
                        case 4:
                            payee.IdEventCode = "E";
                            break;
                        case 5:
                            payee.IdEventCode = "F";
                            break;
                        case 6:
                            payee.IdEventCode = "G";
                            break;
                        case 7:
                            payee.IdEventCode = "H";
                            break;
                    }
                    payee.FMV = GetRandomAmount();
                    payee.Description = "This is the description" + Environment.NewLine + "line 2 of the desc";

                    payer.Payee1099Cs.Add(payee);

                    if (includeCorrected)
                    {
                        switch (random.Next(15) / 5)
                        {
                            case 1:
                                payee.Corrected = "Y";
                                break;
                            case 2:
                                payee.Corrected = "Y";
                                payee = payee.CreateSecondCorrection();
                                payee.Name = payee.Name.Replace(" ", " CORRECTED ");
                                payer.Payee1099Cs.Add(payee);
                                break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Seeds 1099-CAP payees. The share count and the aggregate amount are both random amounts,
        /// and no Address2 is set.
        /// </summary>
        private static void SeedPayee1099CAPs(Payer payer, int numberOfPayees, bool includeCorrected)
        {
            if (payer.FileType == "1099CAP")
            {
                for (int i = 0; i < numberOfPayees; i++)
                {
                    Payee1099CAP payee = new Payee1099CAP();
                    payee.Payer = payer;
                    payee.Tin = string.Format("123-00-{0:0000}", i);
                    payee.Name = string.Format("FIRST LAST{0}", i);
                    if (random.Next(10) >= 5)
                    {
                        payee.Name2 = "NAME 2";
                    }
                    payee.Address = string.Format("{0} N MAIN ST", random.Next(9999));
                    payee.City = "SPOKANE";
                    payee.State = GetRandomState();
                    payee.Zip = "99205";
                    payee.Account = string.Format("{0}", i);
                    if (random.Next(10) >= 5)
                    {
                        payee.Special = "Special";
                    }
                    if (random.Next(10) >= 5)
                    {
                        payee.TinNot = "Y";
                    }
                    payee.SDate = GetRandomDate();
                    payee.ClassesStock = "some";
                    payee.Shares = GetRandomAmount();
                    payee.AggRecd = GetRandomAmount();
                    payee.Description = "This is the desc";

                    payer.Payee1099CAPs.Add(payee);

                    if (includeCorrected)
                    {
                        switch (random.Next(15) / 5)
                        {
                            case 1:
                                payee.Corrected = "Y";
                                break;
                            case 2:
                                payee.Corrected = "Y";
                                payee = payee.CreateSecondCorrection();
                                payee.Name = payee.Name.Replace(" ", " CORRECTED ");
                                payer.Payee1099CAPs.Add(payee);
                                break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Fifteen dividend and distribution amounts, then up to two states, each of which gets a
        /// state tax amount only when GetRandomState returned a non-empty code.
        /// </summary>
        private static void SeedPayee1099DIVs(Payer payer, int numberOfPayees, bool includeCorrected)
        {
            if (payer.FileType == "1099DIV")
            {
                for (int i = 0; i < numberOfPayees; i++)
                {
                    Payee1099DIV payee = new Payee1099DIV();
                    payee.Payer = payer;
                    payee.Tin = string.Format("123-00-{0:0000}", i);
                    payee.Name = string.Format("FIRST LAST{0}", i);
                    if (random.Next(10) >= 5)
                    {
                        payee.Name2 = "NAME 2";
                    }
                    payee.Address = string.Format("{0} N MAIN ST", random.Next(9999));
                    if (random.Next(10) >= 5)
                    {
                        payee.Address2 = "ADDRESS 2";
                    }
                    payee.City = "SPOKANE";
                    payee.State = GetRandomState();
                    payee.Zip = "99205";
                    payee.Account = string.Format("{0}", i);
                    if (random.Next(10) >= 5)
                    {
                        payee.Special = "Special";
                    }
                    if (random.Next(10) >= 5)
                    {
                        payee.TinNot = "Y";
                    }
                    payee.ODiv = GetRandomAmount();
                    payee.QualDiv = GetRandomAmount();
                    payee.TotalCapGain = GetRandomAmount();
                    payee.UnRecap = GetRandomAmount();
                    payee.Sect1202 = GetRandomAmount();
                    payee.REITDiv = GetRandomAmount();
                    payee.RateGain = GetRandomAmount();
                    payee.NonTaxDist = GetRandomAmount();
                    payee.FedTax = GetRandomAmount();
                    payee.InvExp = GetRandomAmount();
                    payee.ForeignTax = GetRandomAmount();
                    payee.CashLiq = GetRandomAmount();
                    payee.NonCashLiq = GetRandomAmount();
                    payee.ExemptInt = GetRandomAmount();
                    payee.BondInt = GetRandomAmount();
                    payee.St1 = GetRandomState();
                    if (!string.IsNullOrEmpty(payee.St1))
                    {
                        payee.StTax1 = GetRandomAmount();
                    }
                    payee.St2 = GetRandomState();
                    if (!string.IsNullOrEmpty(payee.St2))
                    {
                        payee.StTax2 = GetRandomAmount();
                    }

                    payer.Payee1099DIVs.Add(payee);

                    if (includeCorrected)
                    {
                        switch (random.Next(15) / 5)
                        {
                            case 1:
                                payee.Corrected = "Y";
                                break;
                            case 2:
                                payee.Corrected = "Y";
                                payee = payee.CreateSecondCorrection();
                                payee.Name = payee.Name.Replace(" ", " CORRECTED ");
                                payer.Payee1099DIVs.Add(payee);
                                break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// YearCode takes the clock year as text, so it changes with the date of the run.
        /// </summary>
        private static void SeedPayee1099Gs(Payer payer, int numberOfPayees, bool includeCorrected)
        {
            if (payer.FileType == "1099G")
            {
                for (int i = 0; i < numberOfPayees; i++)
                {
                    Payee1099G payee = new Payee1099G();
                    payee.Payer = payer;
                    payee.Tin = string.Format("123-00-{0:0000}", i);
                    payee.Name = string.Format("FIRST LAST{0}", i);
                    if (random.Next(10) >= 5)
                    {
                        payee.Name2 = "NAME 2";
                    }
                    payee.Address = string.Format("{0} N MAIN ST", random.Next(9999));
                    if (random.Next(10) >= 5)
                    {
                        payee.Address2 = "ADDRESS 2";
                    }
                    payee.City = "SPOKANE";
                    payee.State = GetRandomState();
                    payee.Zip = "99205";
                    payee.Account = string.Format("{0}", i);
                    if (random.Next(10) >= 5)
                    {
                        payee.Special = "Special";
                    }
                    if (random.Next(10) >= 5)
                    {
                        payee.TinNot = "Y";
                    }
                    payee.UnComp = GetRandomAmount();
                    payee.StRef = GetRandomAmount();
                    payee.YearCode = string.Format("{0}", DateTime.Now.Year);
                    payee.FedTax = GetRandomAmount();
                    payee.RtaaPmts = GetRandomAmount();
                    payee.Grants = GetRandomAmount();
                    payee.AgPmts = GetRandomAmount();
                    if (random.Next(10) >= 5)
                    {
                        payee.Trade = "Y";
                    }
                    payee.Gain = GetRandomAmount();
                    payee.St1 = GetRandomState();
                    if (!string.IsNullOrEmpty(payee.St1))
                    {
                        payee.StTax1 = GetRandomAmount();
                    }
                    payee.St2 = GetRandomState();
                    if (!string.IsNullOrEmpty(payee.St2))
                    {
                        payee.StTax2 = GetRandomAmount();
                    }

                    payer.Payee1099Gs.Add(payee);

                    if (includeCorrected)
                    {
                        switch (random.Next(15) / 5)
                        {
                            case 1:
                                payee.Corrected = "Y";
                                break;
                            case 2:
                                payee.Corrected = "Y";
                                payee = payee.CreateSecondCorrection();
                                payee.Name = payee.Name.Replace(" ", " CORRECTED ");
                                payer.Payee1099Gs.Add(payee);
                                break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Seeds interest payees with interest-related amounts, a fixed CUSIP text and a coin-flip
        /// foreign country name.
        /// </summary>
        private static void SeedPayee1099INTs(Payer payer, int numberOfPayees, bool includeCorrected)
        {
            if (payer.FileType == "1099INT")
            {
                for (int i = 0; i < numberOfPayees; i++)
                {
                    Payee1099INT payee = new Payee1099INT();
                    payee.Payer = payer;
                    payee.Tin = string.Format("123-00-{0:0000}", i);
                    payee.Name = string.Format("FIRST LAST{0}", i);
                    if (random.Next(10) >= 5)
                    {
                        payee.Name2 = "NAME 2";
                    }
                    payee.Address = string.Format("{0} N MAIN ST", random.Next(9999));
                    if (random.Next(10) >= 5)
                    {
                        payee.Address2 = "ADDRESS 2";
                    }
                    payee.City = "SPOKANE";
                    payee.State = GetRandomState();
                    payee.Zip = "99205";
                    payee.Account = string.Format("{0}", i);
                    if (random.Next(10) >= 5)
                    {
                        payee.Special = "Special";
                    }
                    if (random.Next(10) >= 5)
                    {
                        payee.TinNot = "Y";
                    }
                    payee.SL = GetRandomAmount();
                    payee.Penalty = GetRandomAmount();
                    payee.Bonds = GetRandomAmount();
                    payee.FedTax = GetRandomAmount();
                    payee.InvExp = GetRandomAmount();
                    payee.ForeignTax = GetRandomAmount();
                    if (random.Next(10) >= 5)
                    {
                        payee.ForeignCountry = "Country";
                    }
                    payee.TaxExemptInt = GetRandomAmount();
                    payee.BondInt = GetRandomAmount();
                    payee.MarketDiscount = GetRandomAmount();
                    payee.BondPremium = GetRandomAmount();
                    payee.BondTreasury = GetRandomAmount();
                    payee.BondTaxExempt = GetRandomAmount();
                    payee.Cusip = "test";
                    if (!string.IsNullOrEmpty(payee.St1))
                    {
                        payee.StTax1 = GetRandomAmount();
                    }
                    if (!string.IsNullOrEmpty(payee.St2))
                    {
                        payee.StTax2 = GetRandomAmount();
                    }

                    payer.Payee1099INTs.Add(payee);

                    if (includeCorrected)
                    {
                        switch (random.Next(15) / 5)
                        {
                            case 1:
                                payee.Corrected = "Y";
                                break;
                            case 2:
                                payee.Corrected = "Y";
                                payee = payee.CreateSecondCorrection();
                                payee.Name = payee.Name.Replace(" ", " CORRECTED ");
                                payer.Payee1099INTs.Add(payee);
                                break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// FilerType and PaymentType are each a coin flip between "1" and "2". The twelve monthly
        /// amounts are drawn independently of GrossAmt, so they need not add up to it.
        /// </summary>
        private static void SeedPayee1099Ks(Payer payer, int numberOfPayees, bool includeCorrected)
        {
            if (payer.FileType == "1099K")
            {
                for (int i = 0; i < numberOfPayees; i++)
                {
                    Payee1099K payee = new Payee1099K();
                    payee.Payer = payer;
                    payee.Tin = string.Format("123-00-{0:0000}", i);
                    payee.Name = string.Format("FIRST LAST{0}", i);
                    if (random.Next(10) >= 5)
                    {
                        payee.Name2 = "NAME 2";
                    }
                    payee.Address = string.Format("{0} N MAIN ST", random.Next(9999));
                    if (random.Next(10) >= 5)
                    {
                        payee.Address2 = "ADDRESS 2";
                    }
                    payee.City = "SPOKANE";
                    payee.State = GetRandomState();
                    payee.Zip = "99205";
                    payee.Account = string.Format("{0}", i);
                    if (random.Next(10) >= 5)
                    {
                        payee.Special = "Special";
                    }
                    if (random.Next(10) >= 5)
                    {
                        payee.TinNot = "Y";
                    }
                    payee.GrossAmt = GetRandomAmount();
                    payee.CardNotPresent = GetRandomAmount();
                    payee.MerchantCode = "test";
                    payee.PurchaseTrans = "12a";
                    payee.FedTax = GetRandomAmount();
                    if (random.Next(2) == 1)
                    {
                        payee.FilerType = "1";
                    }
                    else
                    {
                        payee.FilerType = "2";
                    }
                    if (random.Next(2) == 1)
                    {
                        payee.PaymentType = "1";
                    }
                    else
                    {
                        payee.PaymentType = "2";
                    }
                    payee.JanAmt = GetRandomAmount();
                    payee.FebAmt = GetRandomAmount();
                    payee.MarAmt = GetRandomAmount();
                    payee.AprAmt = GetRandomAmount();
                    payee.MayAmt = GetRandomAmount();
                    payee.JunAmt = GetRandomAmount();
                    payee.JulAmt = GetRandomAmount();
                    payee.AugAmt = GetRandomAmount();
                    payee.SepAmt = GetRandomAmount();
                    payee.OctAmt = GetRandomAmount();
                    payee.NovAmt = GetRandomAmount();
                    payee.DecAmt = GetRandomAmount();
                    if (random.Next(10) >= 5)
                    {
                        payee.PseName = "name";
                    }
                    if (random.Next(10) >= 5)
                    {
                        payee.PsePhone = "555-111-2222";
                    }
                    if (!string.IsNullOrEmpty(payee.St1))
                    {
                        payee.StTax1 = GetRandomAmount();
                    }
                    if (!string.IsNullOrEmpty(payee.St2))
                    {
                        payee.StTax2 = GetRandomAmount();
                    }

                    payer.Payee1099Ks.Add(payee);

                    if (includeCorrected)
                    {
                        switch (random.Next(15) / 5)
                        {
                            case 1:
                                payee.Corrected = "Y";
                                break;
                            case 2:
                                payee.Corrected = "Y";
                                payee = payee.CreateSecondCorrection();
                                payee.Name = payee.Name.Replace(" ", " CORRECTED ");
                                payer.Payee1099Ks.Add(payee);
                                break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// AcquirerInfo is a five-line block joined with Environment.NewLine, holding a name, two
        /// address lines, a city line and a phone line.
        /// </summary>
        private static void SeedPayee1099LSs(Payer payer, int numberOfPayees, bool includeCorrected)
        {
            if (payer.FileType == "1099LS")
            {
                for (int i = 0; i < numberOfPayees; i++)
                {
                    Payee1099LS payee = new Payee1099LS();
                    payee.Payer = payer;
                    payee.Tin = string.Format("123-00-{0:0000}", i);
                    payee.Name = string.Format("FIRST LAST{0}", i);
                    if (random.Next(10) >= 5)
                    {
                        payee.Name2 = "NAME 2";
                    }
                    payee.Address = string.Format("{0} N MAIN ST", random.Next(9999));
                    if (random.Next(10) >= 5)
                    {
                        payee.Address2 = "ADDRESS 2";
                    }
                    payee.City = "SPOKANE";
                    payee.State = GetRandomState();
                    payee.Zip = "99205";
                    payee.Account = string.Format("{0}", i);
                    if (random.Next(10) >= 5)
                    {
                        payee.Special = "Special";
                    }
                    if (random.Next(10) >= 5)
                    {
                        payee.TinNot = "Y";
                    }
                    payee.AmtPaid = GetRandomAmount();
                    payee.DateSale = GetRandomDate();
                    payee.IssuerName = "Issuer Name";
                    payee.AcquirerInfo = "Acquirer Name" + Environment.NewLine + "Address Line 1" + Environment.NewLine + "Address Line 2" + Environment.NewLine +
                        "Spokane, WA 99999" + Environment.NewLine + "509-234-5678";

                    payer.Payee1099LSs.Add(payee);

                    if (includeCorrected)
                    {
                        switch (random.Next(15) / 5)
                        {
                            case 1:
                                payee.Corrected = "Y";
                                break;
                            case 2:
                                payee.Corrected = "Y";
                                payee = payee.CreateSecondCorrection();
                                payee.Name = payee.Name.Replace(" ", " CORRECTED ");
                                payer.Payee1099LSs.Add(payee);
                                break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Besides the shared fields, fills in the insured person's block, including InsuredSSN.
        /// ResetTins later rewrites InsuredSSN together with Tin when security is switched.
        /// </summary>
        private static void SeedPayee1099LTCs(Payer payer, int numberOfPayees, bool includeCorrected)
        {
            if (payer.FileType == "1099LTC")
            {
                for (int i = 0; i < numberOfPayees; i++)
                {
                    Payee1099LTC payee = new Payee1099LTC();
                    payee.Payer = payer;
                    payee.Tin = string.Format("123-00-{0:0000}", i);
                    payee.Name = string.Format("FIRST LAST{0}", i);
                    if (random.Next(10) >= 5)
                    {
                        payee.Name2 = "NAME 2";
                    }
                    payee.Address = string.Format("{0} N MAIN ST", random.Next(9999));
                    if (random.Next(10) >= 5)
                    {
                        payee.Address2 = "ADDRESS 2";
                    }
                    payee.City = "SPOKANE";
                    payee.State = GetRandomState();
                    payee.Zip = "99205";
                    payee.Account = string.Format("{0}", i);
                    if (random.Next(10) >= 5)
                    {
                        payee.Special = "Special";
                    }
                    if (random.Next(10) >= 5)
                    {
                        payee.TinNot = "Y";
                    }
                    payee.GrossLTBene = GetRandomAmount();
                    payee.AccelDBPaid = GetRandomAmount();
                    if (random.Next(10) >= 5)
                    {
                        payee.PerDiem = "Y";
                    }
                    if (random.Next(10) >= 5)
                    {
                        payee.ReimbAmt = "Y";
                    }
                    payee.Insured = "Insured";
                    payee.InsuredSSN = "555-11-2345";
                    payee.InsuredAddr = "address";
                    payee.InsuredCity = "spo";
                    payee.InsuredState = GetRandomState();
                    payee.InsuredZip = "99201";
                    if (random.Next(10) >= 5)
                    {
                        payee.QualContract = "Y";
                    }
                    if (random.Next(10) >= 5)
                    {
                        payee.CronicallyIll = "Y";
                    }
                    if (random.Next(10) >= 5)
                    {
                        payee.TerminallyIll = "Y";
                    }
                    payee.DateCertified = GetRandomDate();

                    payer.Payee1099LTCs.Add(payee);

                    if (includeCorrected)
                    {
                        switch (random.Next(15) / 5)
                        {
                            case 1:
                                payee.Corrected = "Y";
                                break;
                            case 2:
                                payee.Corrected = "Y";
                                payee = payee.CreateSecondCorrection();
                                payee.Name = payee.Name.Replace(" ", " CORRECTED ");
                                payer.Payee1099LTCs.Add(payee);
                                break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Eleven payment amounts and a coin-flip Sales flag, then up to two states with tax and
        /// income amounts, drawn only for a non-empty state code.
        /// </summary>
        private static void SeedPayee1099MISCs(Payer payer, int numberOfPayees, bool includeCorrected)
        {
            if (payer.FileType == "1099MISC")
            {
                for (int i = 0; i < numberOfPayees; i++)
                {
                    Payee1099MISC payee = new Payee1099MISC();
                    payee.Payer = payer;
                    payee.Tin = string.Format("123-00-{0:0000}", i);
                    payee.Name = string.Format("FIRST LAST{0}", i);
                    if (random.Next(10) >= 5)
                    {
                        payee.Name2 = "NAME 2";
                    }
                    payee.Address = string.Format("{0} N MAIN ST", random.Next(9999));
                    if (random.Next(10) >= 5)
                    {
                        payee.Address2 = "ADDRESS 2";
                    }
                    payee.City = "SPOKANE";
                    payee.State = GetRandomState();
                    payee.Zip = "99205";
                    payee.Account = string.Format("{0}", i);
                    if (random.Next(10) >= 5)
                    {
                        payee.Special = "Special";
                    }
                    if (random.Next(10) >= 5)
                    {
                        payee.TinNot = "Y";
                    }
                    payee.Rents = GetRandomAmount();
                    payee.Royalties = GetRandomAmount();
                    payee.OtherIncome = GetRandomAmount();
                    payee.FedTax = GetRandomAmount();
                    payee.Boat = GetRandomAmount();
                    payee.Crop = GetRandomAmount();
                    payee.Med = GetRandomAmount();
                    payee.NQDC = GetRandomAmount();
                    payee.Sec409ADeferral = GetRandomAmount();
                    payee.PmtAttorney = GetRandomAmount();
                    payee.SubPmt = GetRandomAmount();
                    if (random.Next(10) >= 5)
                    {
                        payee.Sales = "Y";
                    }

                    payee.St1 = GetRandomState();
                    if (!string.IsNullOrEmpty(payee.St1))
                    {
                        payee.StTax1 = GetRandomAmount();
                        payee.StIncome1 = GetRandomAmount();
                    }
                    payee.St2 = GetRandomState();
                    if (!string.IsNullOrEmpty(payee.St2))
                    {
                        payee.StTax2 = GetRandomAmount();
                        payee.StIncome2 = GetRandomAmount();
                    }

                    payer.Payee1099MISCs.Add(payee);

                    if (includeCorrected)
                    {
                        switch (random.Next(15) / 5)
                        {
                            case 1:
                                payee.Corrected = "Y";
                                break;
                            case 2:
                                payee.Corrected = "Y";
                                payee = payee.CreateSecondCorrection();
                                payee.Name = payee.Name.Replace(" ", " CORRECTED ");
                                payer.Payee1099MISCs.Add(payee);
                                break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Nonemployee compensation and federal tax amounts, plus the same two-state block as the
        /// 1099-MISC seeder.
        /// </summary>
        private static void SeedPayee1099NECs(Payer payer, int numberOfPayees, bool includeCorrected)
        {
            if (payer.FileType == "1099NEC")
            {
                for (int i = 0; i < numberOfPayees; i++)
                {
                    Payee1099NEC payee = new Payee1099NEC();
                    payee.Payer = payer;
                    payee.Tin = string.Format("123-00-{0:0000}", i);
                    payee.Name = string.Format("FIRST LAST{0}", i);
                    if (random.Next(10) >= 5)
                    {
                        payee.Name2 = "NAME 2";
                    }
                    payee.Address = string.Format("{0} N MAIN ST", random.Next(9999));
                    if (random.Next(10) >= 5)
                    {
                        payee.Address2 = "ADDRESS 2";
                    }
                    payee.City = "SPOKANE";
                    payee.State = GetRandomState();
                    payee.Zip = "99205";
                    payee.Account = string.Format("{0}", i);
                    if (random.Next(10) >= 5)
                    {
                        payee.Special = "Special";
                    }
                    if (random.Next(10) >= 5)
                    {
                        payee.TinNot = "Y";
                    }
                    payee.NonEE = GetRandomAmount();
                    payee.FedTax = GetRandomAmount();

                    payee.St1 = GetRandomState();
                    if (!string.IsNullOrEmpty(payee.St1))
                    {
                        payee.StTax1 = GetRandomAmount();
                        payee.StIncome1 = GetRandomAmount();
                    }
                    payee.St2 = GetRandomState();
                    if (!string.IsNullOrEmpty(payee.St2))
                    {
                        payee.StTax2 = GetRandomAmount();
                        payee.StIncome2 = GetRandomAmount();
                    }

                    payer.Payee1099NECs.Add(payee);

                    if (includeCorrected)
                    {
                        switch (random.Next(15) / 5)
                        {
                            case 1:
                                payee.Corrected = "Y";
                                break;
                            case 2:
                                payee.Corrected = "Y";
                                payee = payee.CreateSecondCorrection();
                                payee.Name = payee.Name.Replace(" ", " CORRECTED ");
                                payer.Payee1099NECs.Add(payee);
                                break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Seeds original-issue-discount payees with ten random amounts and two-line description
        /// text.
        /// </summary>
        private static void SeedPayee1099OIDs(Payer payer, int numberOfPayees, bool includeCorrected)
        {
            if (payer.FileType == "1099OID")
            {
                for (int i = 0; i < numberOfPayees; i++)
                {
                    Payee1099OID payee = new Payee1099OID();
                    payee.Payer = payer;
                    payee.Tin = string.Format("123-00-{0:0000}", i);
                    payee.Name = string.Format("FIRST LAST{0}", i);
                    if (random.Next(10) >= 5)
                    {
                        payee.Name2 = "NAME 2";
                    }
                    payee.Address = string.Format("{0} N MAIN ST", random.Next(9999));
                    if (random.Next(10) >= 5)
                    {
                        payee.Address2 = "ADDRESS 2";
                    }
                    payee.City = "SPOKANE";
                    payee.State = GetRandomState();
                    payee.Zip = "99205";
                    payee.Account = string.Format("{0}", i);
                    if (random.Next(10) >= 5)
                    {
                        payee.Special = "Special";
                    }
                    if (random.Next(10) >= 5)
                    {
                        payee.TinNot = "Y";
                    }
                    payee.OIssue = GetRandomAmount();
                    payee.OInt = GetRandomAmount();
                    payee.Penalty = GetRandomAmount();
                    payee.FedTax = GetRandomAmount();
                    payee.MarketDiscount = GetRandomAmount();
                    payee.AcquisitionPrem = GetRandomAmount();
                    payee.Orig = GetRandomAmount();
                    payee.InvExp = GetRandomAmount();
                    payee.BondPremium = GetRandomAmount();
                    payee.TaxExempt = GetRandomAmount();
                    payee.Description = "this is the desc" + Environment.NewLine + "description line 2";
                    if (!string.IsNullOrEmpty(payee.St1))
                    {
                        payee.StTax1 = GetRandomAmount();
                    }
                    if (!string.IsNullOrEmpty(payee.St2))
                    {
                        payee.StTax2 = GetRandomAmount();
                    }

                    payer.Payee1099OIDs.Add(payee);

                    if (includeCorrected)
                    {
                        switch (random.Next(15) / 5)
                        {
                            case 1:
                                payee.Corrected = "Y";
                                break;
                            case 2:
                                payee.Corrected = "Y";
                                payee = payee.CreateSecondCorrection();
                                payee.Name = payee.Name.Replace(" ", " CORRECTED ");
                                payer.Payee1099OIDs.Add(payee);
                                break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Seeds patronage payees with twelve random amounts, a fixed description for the
        /// pass-through amount and a coin-flip MultipleTB flag.
        /// </summary>
        private static void SeedPayee1099PATRs(Payer payer, int numberOfPayees, bool includeCorrected)
        {
            if (payer.FileType == "1099PATR")
            {
                for (int i = 0; i < numberOfPayees; i++)
                {
                    Payee1099PATR payee = new Payee1099PATR();
                    payee.Payer = payer;
                    payee.Tin = string.Format("123-00-{0:0000}", i);
                    payee.Name = string.Format("FIRST LAST{0}", i);
                    if (random.Next(10) >= 5)
                    {
                        payee.Name2 = "NAME 2";
                    }
                    payee.Address = string.Format("{0} N MAIN ST", random.Next(9999));
                    if (random.Next(10) >= 5)
                    {
                        payee.Address2 = "ADDRESS 2";
                    }
                    payee.City = "SPOKANE";
                    payee.State = GetRandomState();
                    payee.Zip = "99205";
                    payee.Account = string.Format("{0}", i);
                    if (random.Next(10) >= 5)
                    {
                        payee.Special = "Special";
                    }
                    if (random.Next(10) >= 5)
                    {
                        payee.TinNot = "Y";
                    }
                    payee.Patron = GetRandomAmount();
                    payee.NonPatron = GetRandomAmount();
                    payee.PerUnit = GetRandomAmount();
                    payee.FedTax = GetRandomAmount();
                    payee.Redempt = GetRandomAmount();
                    payee.Deduction = GetRandomAmount();
                    payee.QualifiedPayments = GetRandomAmount();
                    payee.QualifiedItems = GetRandomAmount();
                    payee.SSTBItems = GetRandomAmount();
                    payee.InvestmentCred = GetRandomAmount();
                    payee.JobCred = GetRandomAmount();
                    payee.PassThrough = GetRandomAmount();
                    payee.PassThroughDesc = "why";
                    if (random.Next(10) >= 5)
                    {
                        payee.MultipleTB = "Y";
                    }

                    payer.Payee1099PATRs.Add(payee);

                    if (includeCorrected)
                    {
                        switch (random.Next(15) / 5)
                        {
                            case 1:
                                payee.Corrected = "Y";
                                break;
                            case 2:
                                payee.Corrected = "Y";
                                payee = payee.CreateSecondCorrection();
                                payee.Name = payee.Name.Replace(" ", " CORRECTED ");
                                payer.Payee1099PATRs.Add(payee);
                                break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Seeds 1099-Q payees with four random amounts, a private/state marker, an optional
        /// distribution code and two coin-flip flags.
        /// </summary>
        private static void SeedPayee1099Qs(Payer payer, int numberOfPayees, bool includeCorrected)
        {
            if (payer.FileType == "1099Q")
            {
                for (int i = 0; i < numberOfPayees; i++)
                {
                    Payee1099Q payee = new Payee1099Q();
                    payee.Payer = payer;
                    payee.Tin = string.Format("123-00-{0:0000}", i);
                    payee.Name = string.Format("FIRST LAST{0}", i);
                    if (random.Next(10) >= 5)
                    {
                        payee.Name2 = "NAME 2";
                    }
                    payee.Address = string.Format("{0} N MAIN ST", random.Next(9999));
                    if (random.Next(10) >= 5)
                    {
                        payee.Address2 = "ADDRESS 2";
                    }
                    payee.City = "SPOKANE";
                    payee.State = GetRandomState();
                    payee.Zip = "99205";
                    payee.Account = string.Format("{0}", i);
                    if (random.Next(10) >= 5)
                    {
                        payee.Special = "Special";
                    }
                    if (random.Next(10) >= 5)
                    {
                        payee.TinNot = "Y";
                    }
                    payee.GrossDist = GetRandomAmount();
                    payee.Earnings = GetRandomAmount();
                    payee.Basis = GetRandomAmount();
                    payee.FMV = GetRandomAmount();
                    // A 0–29 draw is split into thirds: 20–29 gives "P", 10–19 gives "S" and 0–9
                    // gives "C".
                    int privateState = random.Next(30);
                    if (privateState >= 20)
                    {
                        payee.PrivateState = "P";
                    }
                    else if (privateState >= 10)
                    {
                        payee.PrivateState = "S";
                    }
                    else
                    {
                        payee.PrivateState = "C";
                    }
                    // Draws 1 to 5 become "1" to "5". A draw of 0 leaves DistributionCode unset.
                    int distributionCode = random.Next(6);
                    if (distributionCode > 0)
                    {
                        payee.DistributionCode = distributionCode.ToString();
                    }
                    if (random.Next(10) >= 5)
                    {
                        payee.Transfer = "Y";
                    }
                    if (random.Next(10) >= 5)
                    {
                        payee.NotBene = "Y";
                    }

                    payer.Payee1099Qs.Add(payee);

                    if (includeCorrected)
                    {
                        switch (random.Next(15) / 5)
                        {
                            case 1:
                                payee.Corrected = "Y";
                                break;
                            case 2:
                                payee.Corrected = "Y";
                                payee = payee.CreateSecondCorrection();
                                payee.Name = payee.Name.Replace(" ", " CORRECTED ");
                                payer.Payee1099Qs.Add(payee);
                                break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Seeds retirement-distribution payees. OtherPerc and Perc are whole percentages from 0 to
        /// 99, and RothYear is the clock year as text.
        /// </summary>
        private static void SeedPayee1099Rs(Payer payer, int numberOfPayees, bool includeCorrected)
        {
            if (payer.FileType == "1099R")
            {
                for (int i = 0; i < numberOfPayees; i++)
                {
                    Payee1099R payee = new Payee1099R();
                    payee.Payer = payer;
                    payee.Tin = string.Format("123-00-{0:0000}", i);
                    payee.Name = string.Format("FIRST LAST{0}", i);
                    if (random.Next(10) >= 5)
                    {
                        payee.Name2 = "NAME 2";
                    }
                    payee.Address = string.Format("{0} N MAIN ST", random.Next(9999));
                    if (random.Next(10) >= 5)
                    {
                        payee.Address2 = "ADDRESS 2";
                    }
                    payee.City = "SPOKANE";
                    payee.State = GetRandomState();
                    payee.Zip = "99205";
                    payee.Account = string.Format("{0}", i);
                    if (random.Next(10) >= 5)
                    {
                        payee.Special = "Special";
                    }
                    if (random.Next(10) >= 5)
                    {
                        payee.TinNot = "Y";
                    }
                    payee.GDist = GetRandomAmount();
                    payee.TaxAmt = GetRandomAmount();
                    if (random.Next(10) >= 5)
                    {
                        payee.TaNotDet = "Y";
                    }
                    if (random.Next(10) >= 5)
                    {
                        payee.TotDist = "Y";
                    }
                    payee.CapGain = GetRandomAmount();
                    payee.FedTax = GetRandomAmount();
                    payee.EEContrib = GetRandomAmount();
                    payee.ErSec = GetRandomAmount();
                    payee.Category = "code";
                    if (random.Next(10) >= 5)
                    {
                        payee.IraSep = "Y";
                    }
                    payee.OtherAmt = GetRandomAmount();
                    payee.OtherPerc = random.Next(100);
                    payee.Perc = random.Next(100);
                    payee.TotalEmpContrib = GetRandomAmount();
                    payee.Irr = GetRandomAmount();
                    payee.RothYear = string.Format("{0}", DateTime.Now.Year);
                    payee.DateOfPayment = GetRandomDate();
                    if (!string.IsNullOrEmpty(payee.St1))
                    {
                        payee.StTax1 = GetRandomAmount();
                        payee.StDist1 = GetRandomAmount();
                        payee.LocalTax1 = GetRandomAmount();
                        payee.Local1 = string.Format("LOC {0}", random.Next(50));
                        payee.LocalDist1 = GetRandomAmount();
                    }
                    if (!string.IsNullOrEmpty(payee.St2))
                    {
                        payee.StTax2 = GetRandomAmount();
                        payee.StDist2 = GetRandomAmount();
                        payee.LocalTax2 = GetRandomAmount();
                        payee.Local2 = string.Format("LOC {0}", random.Next(50));
                        payee.LocalDist2 = GetRandomAmount();
                    }

                    payer.Payee1099Rs.Add(payee);

                    if (includeCorrected)
                    {
                        switch (random.Next(15) / 5)
                        {
                            case 1:
                                payee.Corrected = "Y";
                                break;
                            case 2:
                                payee.Corrected = "Y";
                                payee = payee.CreateSecondCorrection();
                                payee.Name = payee.Name.Replace(" ", " CORRECTED ");
                                payer.Payee1099Rs.Add(payee);
                                break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Seeds real-estate payees with a closing date, gross proceeds, two-line property address
        /// text, two coin-flip flags and a buyer amount.
        /// </summary>
        private static void SeedPayee1099Ss(Payer payer, int numberOfPayees, bool includeCorrected)
        {
            if (payer.FileType == "1099S")
            {
                for (int i = 0; i < numberOfPayees; i++)
                {
                    Payee1099S payee = new Payee1099S();
                    payee.Payer = payer;
                    payee.Tin = string.Format("123-00-{0:0000}", i);
                    payee.Name = string.Format("FIRST LAST{0}", i);
                    if (random.Next(10) >= 5)
                    {
                        payee.Name2 = "NAME 2";
                    }
                    payee.Address = string.Format("{0} N MAIN ST", random.Next(9999));
                    if (random.Next(10) >= 5)
                    {
                        payee.Address2 = "ADDRESS 2";
                    }
                    payee.City = "SPOKANE";
                    payee.State = GetRandomState();
                    payee.Zip = "99205";
                    payee.Account = string.Format("{0}", i);
                    if (random.Next(10) >= 5)
                    {
                        payee.Special = "Special";
                    }
                    if (random.Next(10) >= 5)
                    {
                        payee.TinNot = "Y";
                    }
                    payee.CloseDate = GetRandomDate();
                    payee.GProceeds = GetRandomAmount();
                    payee.PropAddress = "this is the property address" + Environment.NewLine + "property address line 2";
                    if (random.Next(10) >= 5)
                    {
                        payee.PST = "Y";
                    }
                    if (random.Next(10) >= 5)
                    {
                        payee.ForeignTransferor = "Y";
                    }
                    payee.Buyers = GetRandomAmount();

                    payer.Payee1099Ss.Add(payee);

                    if (includeCorrected)
                    {
                        switch (random.Next(15) / 5)
                        {
                            case 1:
                                payee.Corrected = "Y";
                                break;
                            case 2:
                                payee.Corrected = "Y";
                                payee = payee.CreateSecondCorrection();
                                payee.Name = payee.Name.Replace(" ", " CORRECTED ");
                                payer.Payee1099Ss.Add(payee);
                                break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Seeds 1099-SA payees with three random amounts and a distribution code drawn uniformly
        /// from six values.
        /// </summary>
        private static void SeedPayee1099SAs(Payer payer, int numberOfPayees, bool includeCorrected)
        {
            if (payer.FileType == "1099SA")
            {
                for (int i = 0; i < numberOfPayees; i++)
                {
                    Payee1099SA payee = new Payee1099SA();
                    payee.Payer = payer;
                    payee.Tin = string.Format("123-00-{0:0000}", i);
                    payee.Name = string.Format("FIRST LAST{0}", i);
                    if (random.Next(10) >= 5)
                    {
                        payee.Name2 = "NAME 2";
                    }
                    payee.Address = string.Format("{0} N MAIN ST", random.Next(9999));
                    if (random.Next(10) >= 5)
                    {
                        payee.Address2 = "ADDRESS 2";
                    }
                    payee.City = "SPOKANE";
                    payee.State = GetRandomState();
                    payee.Zip = "99205";
                    payee.Account = string.Format("{0}", i);
                    if (random.Next(10) >= 5)
                    {
                        payee.Special = "Special";
                    }
                    if (random.Next(10) >= 5)
                    {
                        payee.TinNot = "Y";
                    }
                    payee.GrossDistribution = GetRandomAmount();
                    payee.Earnings = GetRandomAmount();
                    payee.FMV = GetRandomAmount();
                    switch (random.Next(6))
                    {
                        case 0:
                            payee.DistCode = Payee1099SA.DistributionCodes.NormalDistribution;
                            break;
                        case 1:
                            payee.DistCode = Payee1099SA.DistributionCodes.ExcessContribution;
                            break;
                        case 2:
                            payee.DistCode = Payee1099SA.DistributionCodes.Disability;
                            break;
                        case 3:
                            payee.DistCode = Payee1099SA.DistributionCodes.DeathDistribution;
                            break;
                        case 4:
                            payee.DistCode = Payee1099SA.DistributionCodes.ProhibitedTransaction;
                            break;
                        case 5:
                            payee.DistCode = Payee1099SA.DistributionCodes.DeathDistributionToNonSpouse;
                            break;
                    }
                    // Exactly one of HSA, Archer and Medi is set, each with one chance in three.
                    switch (random.Next(3))
                    {
                        case 0:
                            payee.HSA = "Y";
                            break;
                        case 1:
                            payee.Archer = "Y";
                            break;
                        case 2:
                            payee.Medi = "Y";
                            break;
                    }

                    payer.Payee1099SAs.Add(payee);

                    if (includeCorrected)
                    {
                        switch (random.Next(15) / 5)
                        {
                            case 1:
                                payee.Corrected = "Y";
                                break;
                            case 2:
                                payee.Corrected = "Y";
                                payee = payee.CreateSecondCorrection();
                                payee.Name = payee.Name.Replace(" ", " CORRECTED ");
                                payer.Payee1099SAs.Add(payee);
                                break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Seeds 1099-SB payees with two random amounts and a fixed issuer name.
        /// </summary>
        private static void SeedPayee1099SBs(Payer payer, int numberOfPayees, bool includeCorrected)
        {
            if (payer.FileType == "1099SB")
            {
                for (int i = 0; i < numberOfPayees; i++)
                {
                    Payee1099SB payee = new Payee1099SB();
                    payee.Payer = payer;
                    payee.Tin = string.Format("123-00-{0:0000}", i);
                    payee.Name = string.Format("FIRST LAST{0}", i);
                    if (random.Next(10) >= 5)
                    {
                        payee.Name2 = "NAME 2";
                    }
                    payee.Address = string.Format("{0} N MAIN ST", random.Next(9999));
                    if (random.Next(10) >= 5)
                    {
                        payee.Address2 = "ADDRESS 2";
                    }
                    payee.City = "SPOKANE";
                    payee.State = GetRandomState();
                    payee.Zip = "99205";
                    payee.Account = string.Format("{0}", i);
                    if (random.Next(10) >= 5)
                    {
                        payee.Special = "Special";
                    }
                    if (random.Next(10) >= 5)
                    {
                        payee.TinNot = "Y";
                    }
                    payee.Investment = GetRandomAmount();
                    payee.SurrenderAmt = GetRandomAmount();
                    payee.IssuersName = "Issuer";

                    payer.Payee1099SBs.Add(payee);

                    if (includeCorrected)
                    {
                        switch (random.Next(15) / 5)
                        {
                            case 1:
                                payee.Corrected = "Y";
                                break;
                            case 2:
                                payee.Corrected = "Y";
                                payee = payee.CreateSecondCorrection();
                                payee.Name = payee.Name.Replace(" ", " CORRECTED ");
                                payer.Payee1099SBs.Add(payee);
                                break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Seeds 3921 payees with two random dates and two random prices. Shares is the fixed value
        /// 1.3 for every payee.
        /// </summary>
        private static void SeedPayee3921s(Payer payer, int numberOfPayees, bool includeCorrected)
        {
            if (payer.FileType == "3921")
            {
                for (int i = 0; i < numberOfPayees; i++)
                {
                    Payee3921 payee = new Payee3921();
                    payee.Payer = payer;
                    payee.Tin = string.Format("123-00-{0:0000}", i);
                    payee.Name = string.Format("FIRST LAST{0}", i);
                    if (random.Next(10) >= 5)
                    {
                        payee.Name2 = "NAME 2";
                    }
                    payee.Address = string.Format("{0} N MAIN ST", random.Next(9999));
                    if (random.Next(10) >= 5)
                    {
                        payee.Address2 = "ADDRESS 2";
                    }
                    payee.City = "SPOKANE";
                    payee.State = GetRandomState();
                    payee.Zip = "99205";
                    payee.Account = string.Format("{0}", i);
                    if (random.Next(10) >= 5)
                    {
                        payee.Special = "Special";
                    }
                    if (random.Next(10) >= 5)
                    {
                        payee.TinNot = "Y";
                    }
                    payee.DateGranted = GetRandomDate();
                    payee.DateExercised = GetRandomDate();
                    payee.PriceExercised = GetRandomAmount();
                    payee.FMVExercised = GetRandomAmount();
                    payee.Shares = 1.3;
                    payee.Description = "this is the desc" + Environment.NewLine + "line 2 of the desc";

                    payer.Payee3921s.Add(payee);

                    if (includeCorrected)
                    {
                        switch (random.Next(15) / 5)
                        {
                            case 1:
                                payee.Corrected = "Y";
                                break;
                            case 2:
                                payee.Corrected = "Y";
                                payee = payee.CreateSecondCorrection();
                                payee.Name = payee.Name.Replace(" ", " CORRECTED ");
                                payer.Payee3921s.Add(payee);
                                break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Seeds 3922 payees with three random dates, three random amounts and the fixed share
        /// count 1.3.
        /// </summary>
        private static void SeedPayee3922s(Payer payer, int numberOfPayees, bool includeCorrected)
        {
            if (payer.FileType == "3922")
            {
                for (int i = 0; i < numberOfPayees; i++)
                {
                    Payee3922 payee = new Payee3922();
                    payee.Payer = payer;
                    payee.Tin = string.Format("123-00-{0:0000}", i);
                    payee.Name = string.Format("FIRST LAST{0}", i);
                    if (random.Next(10) >= 5)
                    {
                        payee.Name2 = "NAME 2";
                    }
                    payee.Address = string.Format("{0} N MAIN ST", random.Next(9999));
                    if (random.Next(10) >= 5)
                    {
                        payee.Address2 = "ADDRESS 2";
                    }
                    payee.City = "SPOKANE";
                    payee.State = GetRandomState();
                    payee.Zip = "99205";
                    payee.Account = string.Format("{0}", i);
                    if (random.Next(10) >= 5)
                    {
                        payee.Special = "Special";
                    }
                    payee.DateGranted = GetRandomDate();
                    payee.DateExercised = GetRandomDate();
                    payee.PriceExercised = GetRandomAmount();
                    payee.FMVGranted = GetRandomAmount();
                    payee.FMVExercised = GetRandomAmount();
                    payee.Shares = 1.3;
                    payee.DateTransferred = GetRandomDate();
                    payee.PriceGrantedDate = Convert.ToDouble(GetRandomAmount());

                    payer.Payee3922s.Add(payee);

                    if (includeCorrected)
                    {
                        switch (random.Next(15) / 5)
                        {
                            case 1:
                                payee.Corrected = "Y";
                                break;
                            case 2:
                                payee.Corrected = "Y";
                                payee = payee.CreateSecondCorrection();
                                payee.Name = payee.Name.Replace(" ", " CORRECTED ");
                                payer.Payee3922s.Add(payee);
                                break;
                        }
                    }
                }
            }
        }

        private static void SeedPayee5498s(Payer payer, int numberOfPayees, bool includeCorrected)
        {
            if (payer.FileType == "5498")
            {
                // Repayment codes are loaded once, as a List so they can be indexed, and reused
                // for every payee.
                var repaymentCodes = new Payee5498.RepaymentCodesList(true).Keys.ToList();

                for (int i = 0; i < numberOfPayees; i++)
                {
                    Payee5498 payee = new Payee5498();
                    payee.Payer = payer;
                    payee.Tin = string.Format("123-00-{0:0000}", i);
                    payee.Name = string.Format("FIRST LAST{0}", i);
                    if (random.Next(10) >= 5)
                    {
                        payee.Name2 = "NAME 2";
                    }
                    payee.Address = string.Format("{0} N MAIN ST", random.Next(9999));
                    if (random.Next(10) >= 5)
                    {
                        payee.Address2 = "ADDRESS 2";
                    }
                    payee.City = "SPOKANE";
                    payee.State = GetRandomState();
                    payee.Zip = "99205";
                    payee.Account = string.Format("{0}", i);
                    if (random.Next(10) >= 5)
                    {
                        payee.Special = "Special";
                    }
                    payee.RegIRA = GetRandomAmount();
                    payee.Rollover = GetRandomAmount();
                    payee.RothConv = GetRandomAmount();
                    payee.Rechar = GetRandomAmount();
                    payee.FMV = GetRandomAmount();
                    payee.LifeIns = GetRandomAmount();
                    payee.SepContributions = GetRandomAmount();
                    payee.SimpleContributions = GetRandomAmount();
                    payee.RothIRA = GetRandomAmount();
                    // The RMD date and amount are set only together with the RMD flag.
                    if (random.Next(10) >= 5)
                    {
                        payee.RMD = "Y";
                        payee.RMDDate = GetRandomDate();
                        payee.RMDAmt = GetRandomAmount();
                    }
                    if (random.Next(10) >= 5)
                    {
                        payee.IRA = "Y";
                    }
                    if (random.Next(10) >= 5)
                    {
                        payee.SEP = "Y";
                    }
                    if (random.Next(10) >= 5)
                    {
                        payee.SIMPLE = "Y";
                    }
                    if (random.Next(10) >= 5)
                    {
                        payee.cbRothIRA = "Y";
                    }
                    payee.Postponed = GetRandomAmount();
                    // Subtracts a 0–3 draw from a fixed year, giving one of four consecutive years
                    // as text.
                    payee.PostponedYear = string.Format("{0}", 2020 - random.Next(4));
                    // Draws 0 to 3 map to the four postponed codes in order. A draw of 4 leaves
                    // PostponedCode unset.
                    switch (random.Next(5))
                    {
                        case 0:
                            payee.PostponedCode = "EO";
                            break;
                        case 1:
                            payee.PostponedCode = "FD";
                            break;
                        case 2:
                            payee.PostponedCode = "SC";
                            break;
                        case 3:
                            payee.PostponedCode = "PL";
                            break;
                    }
                    payee.RepaymentCode = repaymentCodes[random.Next(repaymentCodes.Count)];
                    // A Repayment amount is drawn only when the chosen repayment code is
                    // non-empty.
                    if (!string.IsNullOrEmpty(payee.RepaymentCode))
                    {
                        payee.Repayment = GetRandomAmount();
                    }

                    payee.FMVAssets = GetRandomAmount();
                    // FMVAssetsCode is set only when the amount is above zero. GetRandomAmount can
                    // round down to 0.00.
                    if (payee.FMVAssets > 0)
                    {
                        payee.FMVAssetsCode = "acode";
                    }

                    payer.Payee5498s.Add(payee);

                    if (includeCorrected)
                    {
                        switch (random.Next(15) / 5)
                        {
                            case 1:
                                payee.Corrected = "Y";
                                break;
                            case 2:
                                payee.Corrected = "Y";
                                payee = payee.CreateSecondCorrection();
                                payee.Name = payee.Name.Replace(" ", " CORRECTED ");
                                payer.Payee5498s.Add(payee);
                                break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Seeds Coverdell payees with two random amounts on top of the shared name and address
        /// fields.
        /// </summary>
        private static void SeedPayee5498ESAs(Payer payer, int numberOfPayees, bool includeCorrected)
        {
            if (payer.FileType == "5498ESA")
            {
                for (int i = 0; i < numberOfPayees; i++)
                {
                    Payee5498ESA payee = new Payee5498ESA();
                    payee.Payer = payer;
                    payee.Tin = string.Format("123-00-{0:0000}", i);
                    payee.Name = string.Format("FIRST LAST{0}", i);
                    if (random.Next(10) >= 5)
                    {
                        payee.Name2 = "NAME 2";
                    }
                    payee.Address = string.Format("{0} N MAIN ST", random.Next(9999));
                    if (random.Next(10) >= 5)
                    {
                        payee.Address2 = "ADDRESS 2";
                    }
                    payee.City = "SPOKANE";
                    payee.State = GetRandomState();
                    payee.Zip = "99205";
                    payee.Account = string.Format("{0}", i);
                    if (random.Next(10) >= 5)
                    {
                        payee.Special = "Special";
                    }
                    payee.CoverdellESA = GetRandomAmount();
                    payee.Rollover = GetRandomAmount();

                    payer.Payee5498ESAs.Add(payee);

                    if (includeCorrected)
                    {
                        switch (random.Next(15) / 5)
                        {
                            case 1:
                                payee.Corrected = "Y";
                                break;
                            case 2:
                                payee.Corrected = "Y";
                                payee = payee.CreateSecondCorrection();
                                payee.Name = payee.Name.Replace(" ", " CORRECTED ");
                                payer.Payee5498ESAs.Add(payee);
                                break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Seeds 5498-SA payees with five random amounts and exactly one of HSA, Archer or Medi,
        /// chosen with equal chance.
        /// </summary>
        private static void SeedPayee5498SAs(Payer payer, int numberOfPayees, bool includeCorrected)
        {
            if (payer.FileType == "5498SA")
            {
                for (int i = 0; i < numberOfPayees; i++)
                {
                    Payee5498SA payee = new Payee5498SA();
                    payee.Payer = payer;
                    payee.Tin = string.Format("123-00-{0:0000}", i);
                    payee.Name = string.Format("FIRST LAST{0}", i);
                    if (random.Next(10) >= 5)
                    {
                        payee.Name2 = "NAME 2";
                    }
                    payee.Address = string.Format("{0} N MAIN ST", random.Next(9999));
                    if (random.Next(10) >= 5)
                    {
                        payee.Address2 = "ADDRESS 2";
                    }
                    payee.City = "SPOKANE";
                    payee.State = GetRandomState();
                    payee.Zip = "99205";
                    payee.Account = string.Format("{0}", i);
                    if (random.Next(10) >= 5)
                    {
                        payee.Special = "Special";
                    }
                    payee.EmployeeMSA = GetRandomAmount();
                    payee.TotalMSALastYr = GetRandomAmount();
                    payee.TotalMSAThisYr = GetRandomAmount();
                    payee.MSARollover = GetRandomAmount();
                    payee.FMV = GetRandomAmount();
                    switch (random.Next(3))
                    {
                        case 0:
                            payee.HSA = "Y";
                            break;
                        case 1:
                            payee.Archer = "Y";
                            break;
                        case 2:
                            payee.Medi = "Y";
                            break;
                    }

                    payer.Payee5498SAs.Add(payee);

                    if (includeCorrected)
                    {
                        switch (random.Next(15) / 5)
                        {
                            case 1:
                                payee.Corrected = "Y";
                                break;
                            case 2:
                                payee.Corrected = "Y";
                                payee = payee.CreateSecondCorrection();
                                payee.Name = payee.Name.Replace(" ", " CORRECTED ");
                                payer.Payee5498SAs.Add(payee);
                                break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Sets the payer's EmpType, then builds W-2 payees. Unlike the other seeders, it has no
        /// correction branch, so includeCorrected is not read.
        /// </summary>
        private static void SeedPayeeW2s(Payer payer, int numberOfPayees, bool includeCorrected)
        {
            if (payer.FileType == "W2")
            {
                payer.EmpType = "R";
                for (int i = 0; i < numberOfPayees; i++)
                {

                    PayeeW2 payee = new PayeeW2();
                    payee.Payer = payer;
                    payee.Tin = string.Format("123-00-{0:0000}", i);
                    payee.Name = string.Format("FIRST LAST{0}", i);
                    if (random.Next(10) >= 5)
                    {
                        payee.Name2 = "NAME 2";
                    }

                    payee.Address = string.Format("{0} N MAIN ST", random.Next(9999));
                    payee.City = "SPOKANE";
                    payee.State = GetRandomState();
                    payee.Zip = "99205";
                    payee.Account = string.Format("{0}", i);
                    if (random.Next(10) >= 5)
                    {
                        payee.Special = "Special";
                    }
                    payee.Wages = GetRandomAmount();
                    // FedTax is drawn below Wages. Wages.Value depends on Wages having been set
                    // just above.
                    payee.FedTax = GetRandomAmount(payee.Wages.Value);
                    payee.MediWage = GetRandomAmount();
                    // MediTax is computed by PayeeW2.CalculateMediTax from the drawn Medicare
                    // wage, not drawn at random.
                    payee.MediTax = PayeeW2.CalculateMediTax(payee.MediWage.Value);
                    // SSWage is drawn below the literal cap, and SSTip below what remains of that
                    // cap, so their sum stays within it. Both bounds are whole cents, so rounding
                    // to cents cannot push either value past its bound.
                    payee.SSWage = GetRandomAmount(132900.00m);
                    payee.SSTip = GetRandomAmount(132900.00m - payee.SSWage.Value);
                    // SSTax is computed from the sum of wage and tip.
                    payee.SSTax = PayeeW2.CalculateSSTax(payee.SSWage + payee.SSTip);
                    payee.DCB = GetRandomAmount();
                    payee.NQPNon457 = GetRandomAmount();
                    payee.NQP457 = GetRandomAmount();
                    payee.AllocTip = GetRandomAmount();
                    // Each of the four box-12 slots gets a code, and gets an amount only when that
                    // code is non-empty.
                    payee.BoxCode1 = GetRandomW2Box12Code();
                    if (!string.IsNullOrEmpty(payee.BoxCode1))
                    {
                        payee.BoxAmt1 = GetRandomAmount();
                    }
                    payee.BoxCode2 = GetRandomW2Box12Code();
                    if (!string.IsNullOrEmpty(payee.BoxCode2))
                    {
                        payee.BoxAmt2 = GetRandomAmount();
                    }
                    payee.BoxCode3 = GetRandomW2Box12Code();
                    if (!string.IsNullOrEmpty(payee.BoxCode3))
                    {
                        payee.BoxAmt3 = GetRandomAmount();
                    }
                    payee.BoxCode4 = GetRandomW2Box12Code();
                    if (!string.IsNullOrEmpty(payee.BoxCode4))
                    {
                        payee.BoxAmt4 = GetRandomAmount();
                    }
                    // The four "other" slots always get a code from "CODE 0" to "CODE 9" and an
                    // amount, with no empty case.
                    payee.OtherCode1 = string.Format("CODE {0}", random.Next(10));
                    payee.OtherAmt1 = GetRandomAmount();
                    payee.OtherCode2 = string.Format("CODE {0}", random.Next(10));
                    payee.OtherAmt2 = GetRandomAmount();
                    payee.OtherCode3 = string.Format("CODE {0}", random.Next(10));
                    payee.OtherAmt3 = GetRandomAmount();
                    payee.OtherCode4 = string.Format("CODE {0}", random.Next(10));
                    payee.OtherAmt4 = GetRandomAmount();

                    payee.St1 = GetRandomState();
                    if (!string.IsNullOrEmpty(payee.St1))
                    {
                        payee.StWage1 = GetRandomAmount();
                        payee.StTax1 = GetRandomAmount();
                        payee.LocWage1 = GetRandomAmount();
                        payee.LocTax1 = GetRandomAmount();
                        payee.Loc1 = string.Format("LOC {0}", random.Next(50));
                    }
                    payee.St2 = GetRandomState();
                    if (!string.IsNullOrEmpty(payee.St2))
                    {
                        payee.StWage2 = GetRandomAmount();
                        payee.StTax2 = GetRandomAmount();
                        payee.LocWage2 = GetRandomAmount();
                        payee.LocTax2 = GetRandomAmount();
                        payee.Loc2 = string.Format("LOC {0}", random.Next(50));
                    }
                    if (random.Next(10) >= 5)
                    {
                        payee.Stat = "Y";
                    }
                    if (random.Next(10) >= 5)
                    {
                        payee.PPlan = "Y";
                    }
                    if (random.Next(10) >= 5)
                    {
                        payee.SickPay = "Y";
                    }
                    // Special may already be set by the earlier coin flip. This second flip can
                    // set it but never clears it.
                    if (random.Next(10) >= 5)
                    {
                        payee.Special = "Special";
                    }

                    payer.PayeeW2s.Add(payee);
                }
            }
        }

        /// <summary>
        /// Seeds gambling-winnings payees with a wager type, fixed identifying text and at most one
        /// state block; St2 is not used here.
        /// </summary>
        private static void SeedPayeeW2Gs(Payer payer, int numberOfPayees, bool includeCorrected)
        {
            if (payer.FileType == "W2G")
            {
                for (int i = 0; i < numberOfPayees; i++)
                {
                    PayeeW2G payee = new PayeeW2G();
                    payee.Payer = payer;
                    payee.Tin = string.Format("123-00-{0:0000}", i);
                    payee.Name = string.Format("FIRST LAST{0}", i);
                    if (random.Next(10) >= 5)
                    {
                        payee.Name2 = "NAME 2";
                    }
                    payee.Address = string.Format("{0} N MAIN ST", random.Next(9999));
                    payee.City = "SPOKANE";
                    payee.State = GetRandomState();
                    payee.Zip = "99205";
                    payee.Account = string.Format("{0}", i);
                    if (random.Next(10) >= 5)
                    {
                        payee.Special = "Special";
                    }
                    if (random.Next(10) >= 5)
                    {
                        payee.TinNot = "Y";
                    }
                    payee.GProceeds = GetRandomAmount();
                    payee.DateWon = GetRandomDate();
                    // A 0–8 draw maps to wager types "1" to "9". Only type "9" also fills
                    // OtherWager.
                    switch (random.Next(9))
                    {
                        case 0:
                            payee.Wager = "1";
                            break;
                        case 1:
                            payee.Wager = "2";
                            break;
                        case 2:
                            payee.Wager = "3";
                            break;
                        case 3:
                            payee.Wager = "4";
                            break;
                        case 4:
                            payee.Wager = "5";
                            break;
                        case 5:
                            payee.Wager = "6";
                            break;
                        case 6:
                            payee.Wager = "7";
                            break;
                        case 7:
                            payee.Wager = "8";
                            break;
                        case 8:
                            payee.Wager = "9";
                            payee.OtherWager = "other w";
                            break;
                    }
                    payee.FedTax = GetRandomAmount();
                    payee.TransNum = "tnum";
                    payee.Race = "race";
                    payee.IdentWager = GetRandomAmount();
                    payee.Cashier = "cash";
                    payee.Window = "window";
                    payee.Id1 = "id 1";
                    payee.Id2 = "id 2";

                    payee.St1 = GetRandomState();
                    if (!string.IsNullOrEmpty(payee.St1))
                    {
                        payee.StTax1 = GetRandomAmount();
                        payee.StWinnings1 = GetRandomAmount();
                        payee.Local1 = "local";
                        payee.LocalTax1 = GetRandomAmount();
                        payee.LocalWinnings1 = GetRandomAmount();
                    }

                    payer.PayeeW2Gs.Add(payee);

                    if (includeCorrected)
                    {
                        switch (random.Next(15) / 5)
                        {
                            case 1:
                                payee.Corrected = "Y";
                                break;
                            case 2:
                                payee.Corrected = "Y";
                                payee = payee.CreateSecondCorrection();
                                payee.Name = payee.Name.Replace(" ", " CORRECTED ");
                                payer.PayeeW2Gs.Add(payee);
                                break;
                        }
                    }
                }
            }
        }


        /// <summary>
        /// One Random instance is shared by every seeder and helper. Random is not thread-safe, so
        /// seeding must run on one thread at a time.
        /// </summary>
        static Random random = new Random();

        /// <summary>
        /// Builds the code list on every call and indexes it with random.Next(Count - 1), which
        /// returns 0 up to Count - 2.
        /// </summary>
        private static string GetRandomW2Box12Code()
        {
            var list = new PayeeW2.Box12CodesList(true);
            return list[random.Next(list.Count - 1)];
        }

        /// <summary>
        /// Returns a key of a freshly built StatesList(true), chosen uniformly. ToList copies the
        /// keys so they can be indexed. Callers test the result with string.IsNullOrEmpty before
        /// filling state amounts.
        /// </summary>
        private static string GetRandomState()
        {
            var list = new StatesList(true);
            return list.Keys.ToList()[random.Next(list.Count)];
        }

        /// <summary>
        /// Multiplies the cap by a fraction in [0, 1) divided by a whole divisor from 1 to 9999,
        /// then rounds to cents with Math.Round's default midpoint-to-even rule. Results lie from 0
        /// up to the cap, and most land far below it. Example: cap 999999999.99, fraction 0.5 and
        /// divisor 2000 give 249999.9999975, which rounds to 250000.00.
        /// </summary>
        private static decimal GetRandomAmount(decimal maxValue)
        {
            var decValue = (decimal)random.NextDouble();
            var divisor = (decimal)random.Next(1, 10000);
            return Math.Round(maxValue * (decValue / divisor), 2);
        }

        /// <summary>
        /// Uses a default cap of 999999999.99 for amounts that have no natural bound. Because of
        /// the divisor, most draws land several orders of magnitude below it.
        /// </summary>
        private static decimal GetRandomAmount()
        {
            return GetRandomAmount(999999999.99m);
        }

        /// <summary>
        /// Adds 0 to 364 whole days to the first day of a fixed year, so each result falls inside
        /// that year and carries no time of day.
        /// </summary>
        private static DateTime GetRandomDate()
        {
            return new DateTime(2020, 1, 1).AddDays(random.Next(365));
        }
        #endregion

        /// <summary>
        /// The conflict prompt of SaveChanges: Yes discards the local edits. Kept apart so that
        /// SaveChanges itself names no WPF type (Mono compiles a whole method at once).
        /// </summary>
        private static bool AskToDiscardChanges(string message)
        {
            return MessageBox.Show(message, "Conflict", MessageBoxButton.YesNo) == MessageBoxResult.Yes;
        }

        /// <summary>
        /// The payees of every payer, of every form type (the Light edition allows 100).
        /// </summary>
        public int CountAllPayees()
        {
            // Reflects over this context's public properties and keeps those whose single generic
            // argument derives from Payee, which are the payee DbSets. Each one is cast to
            // IQueryable<Payee> through interface covariance, and Count runs one query per set.
            // The total is summed across sets, so a payer with no payees adds nothing.
            return GetType().GetProperties()
                .Where(p => p.PropertyType.IsGenericType && typeof(Payee).IsAssignableFrom(p.PropertyType.GetGenericArguments()[0]))
                .Sum(p => ((IQueryable<Payee>)p.GetValue(this)).Count());
        }

        /// <summary>
        /// True when the 64-bit ACE OLE DB provider is registered, so a 32-bit process can switch
        /// to 64-bit (Jet 4.0 is 32-bit only).
        /// </summary>
        public static bool Is64BitAceInstalled()
        {
            // RegistryView.Registry64 reads the 64-bit view of the classes root even from a 32-bit
            // process. On a 32-bit system the request falls back to the 32-bit view.
            using (var classes = Microsoft.Win32.RegistryKey.OpenBaseKey(Microsoft.Win32.RegistryHive.ClassesRoot, Microsoft.Win32.RegistryView.Registry64))
            using (var provider = classes.OpenSubKey("Microsoft.ACE.OLEDB.12.0"))
            {
                // Only the presence of the provider's ProgID key is checked. The provider itself
                // is neither loaded nor opened.
                return provider != null;
            }
        }
    }
}
