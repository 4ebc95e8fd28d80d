/*
 * Brings an older database up to the current schema by adding the LogAttachments table when it is
 * absent. The table is looked up by name in the tables schema, and if it is missing, one command
 * runs three statements in turn: it creates the table, indexes LogRecordNumber, then links that
 * column to Logs.
 */
using System.Data;
using System.Data.Common;
using System.Data.Entity;

namespace QuaveNix.Data
{

  /// <summary>
  /// Ensure older databases are updated to most current schema
  /// </summary>
  public partial class QuaveNixDBInitializer : IDatabaseInitializer<QuaveNixContext>
  {
    /// <summary>
    /// Ensure LogAttachments table exists for legacy databases
    /// </summary>
    /// <param name="context"></param>
    /// <param name="tablesSchema"></param>
    private void ValidateTableLogAttachments(QuaveNixContext context, DataTable tablesSchema, DataTable columnsSchema, DataTable indexesSchema)
    {
      var tableSchemaRow = this.FindTableSchemaRow(tablesSchema, "LogAttachments");
      // A null row means there is no such table; an existing table is left as it is, so this code
      // creates the table but never alters it.
      if (tableSchemaRow == null)
      {
        DbCommand command;
        using (command = context.Database.Connection.CreateCommand())
        {
          command.CommandText = @"CREATE TABLE [LogAttachments] ([RecordNumber] int not null identity(1, 1), [LogRecordNumber] int not null, [Kind] text null, [Description] text null, [OriginalFilename] text null, [Data] image null, [RowVersion] guid DEFAULT genGUID not null, Primary Key (RecordNumber))";
          command.ExecuteNonQuery();
          command.CommandText = "CREATE INDEX [IX_LogRecordNumber] ON [LogAttachments] ([LogRecordNumber])";
          command.ExecuteNonQuery();
          // Runs last, after the table and index exist, and needs Logs with its RecordNumber key
          // to be present already.
          command.CommandText = "ALTER TABLE [LogAttachments] ADD CONSTRAINT [FK_LogAttachments_Logs_LogRecordNumber] FOREIGN KEY ([LogRecordNumber]) REFERENCES [Logs] ([RecordNumber])";
          command.ExecuteNonQuery();
        }
      }
    }
  }
}
