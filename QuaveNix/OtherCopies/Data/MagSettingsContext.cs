/*
 * Sets up an Entity Framework 6 context over a Jet database file, MagSettings.mdb, in the folder
 * given by Settings.ApplicationDataPath, and exposes three entity sets. When the model is first
 * built, OnModelCreating calls CreateDatabase, which copies the file from the application folder
 * if that copy is newer or the local file is missing. It then registers a convention that maps
 * non-public properties marked with ColumnAttribute. A migrations configuration allows automatic
 * schema changes, including ones that lose data.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data;
using System.Data.Common;
using System.Data.Entity;
using System.Data.Entity.Migrations;
using System.Data.Entity.ModelConfiguration.Conventions;
using System.Data.OleDb;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace QuaveNix.Data
{
  public class MagSettingsContext : DbContext
  {
    public MagSettingsContext() : this(GetConnectionString())
    {
    }

    /// <summary>
    /// Turns off validation on save and sets a null initializer, so EF neither creates nor checks
    /// the database schema. The file must already be present when the context first queries.
    /// </summary>
    public MagSettingsContext(string nameOrConnectionString)
      : base(nameOrConnectionString)
    {
      Configuration.ValidateOnSaveEnabled = false;
      Database.SetInitializer<MagSettingsContext>(null);
    }

    /// <summary>
    /// contextOwnsConnection is false, so disposing the context leaves the connection for the
    /// caller to close and dispose.
    /// </summary>
    public MagSettingsContext(DbConnection connection)
      : base(connection, false)
    {
    }

    private static string GetConnectionString()
    {
      OleDbConnectionStringBuilder builder = new OleDbConnectionStringBuilder
      {
        Provider = "Microsoft.Jet.OLEDB.4.0",
        DataSource = Path.Combine(Settings.ApplicationDataPath, "MagSettings.mdb")
      };

      return builder.ToString();
    }

    /// <summary>
    /// Only the file name of the argument is used; the source and target folders both come from
    /// Settings. Copying happens only when Settings.IsRunningLocal is true, and the method returns
    /// true in every case. A local file with a later timestamp than the source is kept as it is.
    /// </summary>
    public static bool CreateDatabase(string filename)
    {
      string cname = Path.GetFileName(filename);

      // Copy the database from the application folder when it is newer or missing locally
      string serverpath = System.IO.Path.Combine(Settings.ApplicationPath, cname);

      if (Settings.IsRunningLocal)
      {
        string dataFile = Path.Combine(Settings.ApplicationDataPath, cname);

        // Create Data Directory if it doesn't exist
        if (!Directory.Exists(Settings.ApplicationDataPath))
        {
          Directory.CreateDirectory(Settings.ApplicationDataPath);
        }

        DateTime serverModify = new FileInfo(serverpath).LastWriteTime;
        DateTime localModify = DateTime.MinValue;

        if (File.Exists(dataFile))
        {
          localModify = (new FileInfo(dataFile)).LastWriteTime;
        }

        if (serverModify > localModify)
        {
          File.Copy(serverpath, dataFile, true);
        }
      }

      return true;
    }

    protected override void OnModelCreating(DbModelBuilder modelBuilder)
    {
      // EF6 builds the model once per context type per application domain and caches it, so this
      // copy check runs on first use of the context, not on every instance.
      CreateDatabase( Database.Connection.DataSource );

      modelBuilder.Conventions.Add(new NonPublicColumnAttributeConvention());

      base.OnModelCreating(modelBuilder);
    }

    public DbSet<DC1> DC1s { get; set; }
    public DbSet<DC2> DC2s { get; set; }
    public DbSet<DC3> DC3s { get; set; }
  }

  public sealed class MagSettingsMigrationConfiguration : DbMigrationsConfiguration<MagSettingsContext>
  {
    public MagSettingsMigrationConfiguration()
    {
      // Lets EF change the schema without explicit migration classes, including changes that drop
      // columns or tables along with their data.
      AutomaticMigrationsEnabled = true;
      AutomaticMigrationDataLossAllowed = true;
    }
  }

  public sealed class NonPublicColumnAttributeConvention : Convention
  {
    public NonPublicColumnAttributeConvention()
    {
      this
        .Types()
        .Having(NonPublicProperties)
        .Configure((config, properties) =>
        {
          foreach (var propInfo in properties)
            config.Property(propInfo);
        });
    }

    /// <summary>
    /// Yields non-public instance properties that carry ColumnAttribute, looking at the type and
    /// its immediate base type only. Such properties further up the hierarchy are not mapped by
    /// this convention.
    /// </summary>
    IEnumerable<PropertyInfo> NonPublicProperties(Type type)
    {
      foreach (var propInfo in
          type
          .GetProperties(BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.GetProperty | BindingFlags.SetProperty)
          .Where(propInfo => propInfo.GetCustomAttributes(typeof(ColumnAttribute), true).Length > 0))
      {
        yield return propInfo;
      }

      foreach (var propInfo in
          type.BaseType
          .GetProperties(BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.GetProperty | BindingFlags.SetProperty)
          .Where(propInfo => propInfo.GetCustomAttributes(typeof(ColumnAttribute), true).Length > 0))
      {
        yield return propInfo;
      }
    }
  }
}
