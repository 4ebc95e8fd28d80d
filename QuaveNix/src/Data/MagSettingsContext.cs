using JetEntityFrameworkProvider;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Markup;
using System.Reflection;
using System.Data.Entity;
using System.Data.Entity.ModelConfiguration.Conventions;
using System.Data.Entity.Migrations;
using System.Data.Common;

namespace QuaveNix.Data
{
  public class MagSettingsContext : DbContext
  {
    /// <summary>
    /// Builds a Jet connection to MagSettings.mdb in the application data folder and hands it to
    /// the DbConnection constructor, which does not let the context own or dispose it.
    /// </summary>
    public MagSettingsContext() : this(factory.CreateConnection(GetConnectionString())) { }

    public MagSettingsContext(string nameOrConnectionString)
        : base(nameOrConnectionString)
    {
      // Both constructors turn off the database initializer, so EF never creates or drops this
      // database itself; the file is supplied by CreateDatabase instead.
      this.Configuration.ValidateOnSaveEnabled = false;
      Database.SetInitializer<MagSettingsContext>(null);
    }

    /// <summary>
    /// The goal is to provide more functionality for the Jet Entity Framework provider.
    /// This constructor is required to be able to attach the Entity Framework's Code-First Migrations generated DbMigrationsConfiguration.
    /// </summary>
    /// <param name="connection">The connection to the database. A new database will be created if the database does not exist.</param>
    public MagSettingsContext(DbConnection connection)
        : base(connection, false)
    {
      Database.SetInitializer<MagSettingsContext>(null);
    }

    public DbSet<DC1> DC1s { get; set; }
    public DbSet<DC2> DC2s { get; set; }
    public DbSet<DC3> DC3s { get; set; }

    private static JetConnectionFactory factory = new JetConnectionFactory();

    private static string GetConnectionString()
    {
      var builder = new DbConnectionStringBuilder();
      // The 64-bit process needs the ACE provider because the Jet 4.0 OLE DB provider is only
      // available to 32-bit processes.
      if (Environment.Is64BitProcess)
      {
        builder["Provider"] = "Microsoft.ACE.OLEDB.12.0";
      }
      else
      {
        builder["Provider"] = "Microsoft.Jet.OLEDB.4.0";
      }

      builder["Data Source"] = Path.Combine(Settings.ApplicationDataPath, "MagSettings.mdb");
      return builder.ToString();
    }

    /// <summary>
    /// Create an empty database from the embedded resource resource if it is not present.
    /// </summary>
    /// <param name="filename">Output filename of database.</param>
    /// <returns>Whether database existed</returns>
    public static bool CreateDatabase(string filename)
    {
      // Only the file name is kept, so the application-directory copy is looked up under the same
      // name whatever folder the target path names.
      var magSettingsDataBaseName = Path.GetFileName(filename);
      var theFileInApplicationPath = Path.Combine(Settings.ApplicationPath, magSettingsDataBaseName); // this is the file in the application directory
      bool fileExists = File.Exists(filename);

      if (!fileExists)
      {
        // The target folder may not exist on first run; CreateDirectory does nothing when it
        // already does.
        Directory.CreateDirectory(Path.GetDirectoryName(filename));

        // The empty database ships as an embedded resource under this exact name; if the resource
        // is renamed, stream is null and CopyTo throws.
        using (var stream = Assembly.GetExecutingAssembly().GetManifestResourceStream("QuaveNix.Data.MagSettings.mdb"))
        {
          using (var fileStream = new FileStream(filename, FileMode.Create))
          {
            stream.CopyTo(fileStream);
          }
        }
      }

      // Running locally, the copy in ApplicationDataPath is replaced when the one in the application directory is newer.
      if (Settings.IsRunningLocal)
      {
        var localUserFileName = Path.Combine(Settings.ApplicationDataPath, magSettingsDataBaseName); // this is the file the user would use normally
        if (!Directory.Exists(Settings.ApplicationDataPath)) Directory.CreateDirectory(Settings.ApplicationDataPath);
        var appDirectoryFile = new FileInfo(theFileInApplicationPath);
        var appDataDirectoryFile = new FileInfo(localUserFileName);
        var appDirectoryFileTime = appDirectoryFile.LastWriteTime;
        // A missing user copy counts as infinitely old, so any application-directory file wins and
        // is copied over it.
        var appDataDirectoryFileTime = DateTime.MinValue;
        if (File.Exists(localUserFileName)) appDataDirectoryFileTime = appDataDirectoryFile.LastWriteTime;
        // A newer file in the application directory overwrites the user copy, discarding any
        // settings saved in it.
        if (appDirectoryFileTime > appDataDirectoryFileTime) File.Copy(theFileInApplicationPath, localUserFileName, true);
      }

      // Always returns true, whether or not the file existed beforehand.
      return true;
    }

    /// <summary>
    /// Configure the database conventions to map non-public properties marked with [Column] for Jet Entity Framework Provider.
    /// </summary>
    /// <param name="modelBuilder"></param>
    protected override void OnModelCreating(DbModelBuilder modelBuilder)
    {
      // this will create the database if it does not exist
      MagSettingsContext.CreateDatabase(this.Database.Connection.DataSource); 
      // Without this convention EF only maps public properties, so non-public properties marked
      // with Column would never be stored.
      modelBuilder.Conventions.Add<NonPublicColumnAttributeConvention>();
      base.OnModelCreating(modelBuilder);
    }
  }

  /// <summary>
  /// This settings is for enabling code-first migration.
  /// </summary>
  public sealed class MagSettingsMigrationConfiguration : DbMigrationsConfiguration<MagSettingsContext>
  {
    public MagSettingsMigrationConfiguration()
    {
      // Automatic migrations may drop columns or tables when the model changes, losing the data in
      // them.
      AutomaticMigrationsEnabled = true;
      AutomaticMigrationDataLossAllowed = true;
    }
  }

  /// <summary>
  /// Convention for the Entity Framework to recongize NonPublicColumn properties
  /// </summary>
  public sealed class NonPublicColumnAttributeConvention : Convention
  {
    public NonPublicColumnAttributeConvention()
    {
      this.Types()
          .Having(NonPublicProperties)
          .Configure((config, properties) =>
          {
            foreach (var prop in properties)
            {
              config.Property(prop);
            }
          });
    }

    private IEnumerable<PropertyInfo> NonPublicProperties(Type type)
    {
      // Only properties carrying ColumnAttribute are returned; non-public properties without it
      // stay unmapped.
      foreach (var prop in type.GetProperties(BindingFlags.GetProperty | BindingFlags.SetProperty | BindingFlags.NonPublic | BindingFlags.Instance).
          Where(propInfo => propInfo.GetCustomAttributes(typeof(System.ComponentModel.DataAnnotations.Schema.ColumnAttribute), true).Length > 0))
      {
        yield return prop;
      }
      // The direct base type is searched as well, because reflection does not return private
      // properties declared on a base class; only one level up is searched, and a type without a
      // base type makes this line throw.
      foreach (var prop in type.BaseType.GetProperties(BindingFlags.GetProperty | BindingFlags.SetProperty | BindingFlags.NonPublic | BindingFlags.Instance).
          Where(propInfo => propInfo.GetCustomAttributes(typeof(System.ComponentModel.DataAnnotations.Schema.ColumnAttribute), true).Length > 0))
      {
        yield return prop;
      }
      yield break;
    }
  }
}
