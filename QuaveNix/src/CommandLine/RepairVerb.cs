using System;
using System.IO;

namespace QuaveNix.CommandLine
{
    public class RepairVerb
    {
        [Option(HelpText = "Do not show any UI")]
        public bool Silent { get; set; }

        public void Validate()
        {
            Globals.Silent = Silent;
        }

        /// <summary>
        /// Compacts and repairs the database as the Compact &amp; Repair button does: the old file is
        /// kept beside the new one under a timestamped name. Returns 1 when it fails.
        /// </summary>
        public int Execute()
        {
            string databaseName = Settings.DatabaseName; // e.g. c:\temp\foo.mdb
            var ldb = Path.ChangeExtension(databaseName, "ldb");
            string backupFilename = Path.Combine(Path.GetDirectoryName(databaseName), $"{Path.GetFileNameWithoutExtension(databaseName)}_{DateTime.Now:yyyy-MM-dd-HH-mm-ss}{Path.GetExtension(databaseName)}"); // e.g. c:\temp\foo_2019-01-08-17-35-54.mdb
            string tempFilename = Path.ChangeExtension(backupFilename, "tmp"); // e.g. c:\temp\foo_2019-01-08-17-35-54.tmp

            dynamic dbe = null;
            try
            {
                // delete the *.LDB file if last one didn't go well
                if (File.Exists(ldb))
                {
                    File.Delete(ldb);
                }

                dbe = new JRO.JetEngine();

                // System.Data.OleDb is not implemented on Mono; the plain builder writes the same strings
                var sourceDB = new System.Data.Common.DbConnectionStringBuilder()
                {
                    ["Provider"] = "Microsoft.Jet.OLEDB.4.0",
                    ["Jet OLEDB:Database Password"] = "DB_PASSWORD",
                    ["Data Source"] = databaseName,
                };
                var destinationDB = new System.Data.Common.DbConnectionStringBuilder()
                {
                    ["Provider"] = "Microsoft.Jet.OLEDB.4.0",
                };
                if (Data.QuaveNixContext.CheckIfSecurityIsEnabled(databaseName) == true)
                {
                    destinationDB["Jet OLEDB:Database Password"] = "DB_PASSWORD";
                }
                destinationDB["Data Source"] = tempFilename;

                dbe.CompactDatabase(sourceDB.ToString(), destinationDB.ToString());

                File.Move(databaseName, backupFilename);
                File.Move(tempFilename, databaseName);

                Console.WriteLine("The database (" + databaseName + ") was Compacted & Repaired");
                return 0;
            }
            catch (Exception ex)
            {
                try
                {
                    File.Delete(tempFilename);
                }
                catch
                {
                }
                Console.WriteLine(ex.Message);
                return 1;
            }
            finally
            {
                if (dbe != null && System.Runtime.InteropServices.Marshal.IsComObject(dbe))
                {
                    System.Runtime.InteropServices.Marshal.FinalReleaseComObject(dbe);
                }
            }
        }
    }
}
