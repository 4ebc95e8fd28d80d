// Replacement of JetEntityFrameworkProvider handing on to System.Data.SQLite, written for this project.
// GetSchema for a JetConnection: the Jet OLE DB collections "Tables", "Columns" and "Indexes" with the
// restriction order and the columns (names and types) that OleDbConnection.GetSchema gives for Jet,
// read from the SQLite catalog. DATA_TYPE holds the OleDbType number of the Jet type.
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;

namespace JetEntityFrameworkProvider
{
    internal static class JetSchema
    {
        public static DataTable Get(SQLiteConnection connection, string collection, string[] restrictions)
        {
            string Restriction(int i) => i < restrictions.Length && !string.IsNullOrEmpty(restrictions[i]) ? restrictions[i] : null;
            bool Matches(string value, int i) => Restriction(i) == null || string.Equals(value, Restriction(i), StringComparison.OrdinalIgnoreCase);

            switch ((collection ?? string.Empty).ToUpperInvariant())
            {
                case "METADATACOLLECTIONS":
                {
                    // Only these three collections are listed, and besides MetaDataCollections
                    // only they are served; OleDbConnection.GetSchema also offers DataTypes,
                    // Restrictions, ReservedWords and more, which here fall to the default branch
                    // and throw.
                    var table = NewTable("MetaDataCollections", "CollectionName:String", "NumberOfRestrictions:Int32", "NumberOfIdentifierParts:Int32");
                    table.Rows.Add("Tables", 4, 3);
                    table.Rows.Add("Columns", 4, 4);
                    table.Rows.Add("Indexes", 5, 4);
                    return table;
                }
                case "TABLES":
                {
                    // Restrictions: TABLE_CATALOG, TABLE_SCHEMA, TABLE_NAME, TABLE_TYPE.
                    var table = NewTable("Tables", "TABLE_CATALOG:String", "TABLE_SCHEMA:String", "TABLE_NAME:String", "TABLE_TYPE:String",
                        "TABLE_GUID:Guid", "DESCRIPTION:String", "TABLE_PROPID:Int64", "DATE_CREATED:DateTime", "DATE_MODIFIED:DateTime");
                    foreach (var (name, type) in Tables(connection))
                    {
                        // Jet also lists its system tables, typed SYSTEM TABLE or ACCESS TABLE;
                        // here Tables drops SQLite's own tables and the password table, and
                        // everything left is TABLE or VIEW.
                        string tableType = type == "view" ? "VIEW" : "TABLE";
                        // Catalog and schema restrictions are not applied, and the columns after
                        // TABLE_TYPE stay null, where Jet fills DATE_CREATED and DATE_MODIFIED.
                        if (Matches(name, 2) && Matches(tableType, 3))
                            table.Rows.Add(null, null, name, tableType);
                    }
                    return table;
                }
                case "COLUMNS":
                {
                    // Restrictions: TABLE_CATALOG, TABLE_SCHEMA, TABLE_NAME, COLUMN_NAME.
                    var table = NewTable("Columns", "TABLE_CATALOG:String", "TABLE_SCHEMA:String", "TABLE_NAME:String", "COLUMN_NAME:String",
                        "COLUMN_GUID:Guid", "COLUMN_PROPID:Int64", "ORDINAL_POSITION:Int64", "COLUMN_HASDEFAULT:Boolean", "COLUMN_DEFAULT:String",
                        "COLUMN_FLAGS:Int64", "IS_NULLABLE:Boolean", "DATA_TYPE:Int32", "TYPE_GUID:Guid", "CHARACTER_MAXIMUM_LENGTH:Int64",
                        "CHARACTER_OCTET_LENGTH:Int64", "NUMERIC_PRECISION:Int32", "NUMERIC_SCALE:Int16", "DATETIME_PRECISION:Int64", "DESCRIPTION:String");
                    foreach (var (name, _) in Tables(connection).Where(t => Matches(t.Name, 2)))
                    {
                        foreach (var c in TableInfo(connection, name).Where(c => Matches(c.Name, 3)))
                        {
                            var (dataType, length, precision, scale) = JetType(c.Type);
                            // COLUMN_FLAGS, the GUID columns, DATETIME_PRECISION and DESCRIPTION
                            // are never set and stay null, where Jet fills COLUMN_FLAGS for every
                            // column.
                            var row = table.NewRow();
                            row["TABLE_NAME"] = name;
                            row["COLUMN_NAME"] = c.Name;
                            row["ORDINAL_POSITION"] = c.Ordinal + 1L;
                            row["COLUMN_HASDEFAULT"] = c.Default != null;
                            row["COLUMN_DEFAULT"] = (object)c.Default ?? DBNull.Value;
                            row["IS_NULLABLE"] = !c.NotNull && !c.PrimaryKey;
                            row["DATA_TYPE"] = dataType;
                            row["CHARACTER_MAXIMUM_LENGTH"] = (object)length ?? DBNull.Value;
                            row["CHARACTER_OCTET_LENGTH"] = length.HasValue ? (object)(length.Value * 2) : DBNull.Value;
                            row["NUMERIC_PRECISION"] = (object)precision ?? DBNull.Value;
                            row["NUMERIC_SCALE"] = (object)scale ?? DBNull.Value;
                            table.Rows.Add(row);
                        }
                    }
                    return table;
                }
                case "INDEXES":
                {
                    // Restrictions: TABLE_CATALOG, TABLE_SCHEMA, INDEX_NAME, TYPE, TABLE_NAME.
                    var table = NewTable("Indexes", "TABLE_CATALOG:String", "TABLE_SCHEMA:String", "TABLE_NAME:String", "INDEX_CATALOG:String",
                        "INDEX_SCHEMA:String", "INDEX_NAME:String", "PRIMARY_KEY:Boolean", "UNIQUE:Boolean", "CLUSTERED:Boolean", "TYPE:Int32",
                        "NULLS:Int32", "ORDINAL_POSITION:Int64", "COLUMN_NAME:String");
                    foreach (var (name, _) in Tables(connection).Where(t => Matches(t.Name, 4)))
                    {
                        foreach (var (index, primary, unique, columns) in Indexes(connection, name).Where(i => Matches(i.Name, 2)))
                        {
                            for (int i = 0; i < columns.Count; i++)
                                table.Rows.Add(null, null, name, null, null, index, primary, unique, false, 1, 1, i + 1L, columns[i]);
                        }
                    }
                    return table;
                }
                default:
                    throw new ArgumentException($"The requested collection ({collection}) is not defined.");
            }
        }

        private static DataTable NewTable(string name, params string[] columns)
        {
            var table = new DataTable(name) { Locale = CultureInfo.InvariantCulture };
            foreach (var column in columns)
            {
                var parts = column.Split(':');
                table.Columns.Add(parts[0], Type.GetType("System." + parts[1]));
            }
            return table;
        }

        private static IEnumerable<(string Name, string Type)> Tables(SQLiteConnection connection)
        {
            var tables = new List<(string, string)>();
            using (var command = connection.CreateCommand())
            {
                command.CommandText = "SELECT name, type FROM sqlite_master WHERE type IN ('table', 'view') AND name NOT LIKE 'sqlite!_%' ESCAPE '!' AND name <> @hidden ORDER BY name";
                command.Parameters.AddWithValue("@hidden", JetConnection.PasswordTable);
                using (var reader = command.ExecuteReader())
                    while (reader.Read())
                        tables.Add((reader.GetString(0), reader.GetString(1)));
            }
            return tables;
        }

        private sealed class ColumnInfo
        {
            public int Ordinal;
            public string Name, Type, Default;
            public bool NotNull, PrimaryKey;
        }

        private static List<ColumnInfo> TableInfo(SQLiteConnection connection, string table)
        {
            var columns = new List<ColumnInfo>();
            using (var command = connection.CreateCommand())
            {
                command.CommandText = $"PRAGMA table_info([{table}])";
                using (var reader = command.ExecuteReader())
                    while (reader.Read())
                        columns.Add(new ColumnInfo
                        {
                            Ordinal = Convert.ToInt32(reader.GetValue(0), CultureInfo.InvariantCulture),
                            Name = reader.GetString(1),
                            Type = reader.IsDBNull(2) ? "" : reader.GetString(2),
                            NotNull = Convert.ToInt64(reader.GetValue(3), CultureInfo.InvariantCulture) != 0,
                            Default = reader.IsDBNull(4) ? null : reader.GetValue(4).ToString(),
                            PrimaryKey = Convert.ToInt64(reader.GetValue(5), CultureInfo.InvariantCulture) != 0,
                        });
            }
            return columns;
        }

        /// <summary>Indexes of a table with their Jet names; the INTEGER PRIMARY KEY shows as "PrimaryKey".</summary>
        private static List<(string Name, bool Primary, bool Unique, List<string> Columns)> Indexes(SQLiteConnection connection, string table)
        {
            var indexes = new List<(string, bool, bool, List<string>)>();
            var list = new List<(string Name, bool Unique, string Origin)>();
            using (var command = connection.CreateCommand())
            {
                command.CommandText = $"PRAGMA index_list([{table}])";
                using (var reader = command.ExecuteReader())
                    while (reader.Read())
                        list.Add((reader.GetString(1), Convert.ToInt64(reader.GetValue(2), CultureInfo.InvariantCulture) != 0, reader.GetString(3)));
                foreach (var (name, unique, origin) in list)
                {
                    var columns = new List<string>();
                    command.CommandText = $"PRAGMA index_info([{name}])";
                    using (var reader = command.ExecuteReader())
                        while (reader.Read())
                            columns.Add(reader.IsDBNull(2) ? null : reader.GetString(2));
                    string prefix = JetSql.IndexName(table, "");
                    // Any index SQLite made for a PRIMARY KEY is named PrimaryKey, also when the
                    // key was declared with CONSTRAINT name PRIMARY KEY, which Jet lists under
                    // that constraint name.
                    string jetName = origin == "pk" ? "PrimaryKey"
                        : name.StartsWith(prefix, StringComparison.OrdinalIgnoreCase) ? name.Substring(prefix.Length) : name;
                    indexes.Add((jetName, origin == "pk", unique, columns));
                }
            }
            if (!list.Any(i => i.Origin == "pk"))
            {
                var key = TableInfo(connection, table).Where(c => c.PrimaryKey).Select(c => c.Name).ToList();
                if (key.Count > 0)
                    indexes.Insert(0, ("PrimaryKey", true, true, key));
            }
            return indexes;
        }

        /// <summary>The OleDbType number, and the length/precision/scale Jet reports, for a declared type.</summary>
        private static (int DataType, long? Length, int? Precision, short? Scale) JetType(string declared)
        {
            var m = Regex.Match(declared ?? "", @"^\s*([A-Za-z]+)\s*(?:\(\s*(\d+)\s*(?:,\s*(\d+)\s*)?\))?");
            string name = m.Groups[1].Value.ToUpperInvariant();
            int? a = m.Groups[2].Success ? int.Parse(m.Groups[2].Value, CultureInfo.InvariantCulture) : (int?)null;
            int? b = m.Groups[3].Success ? int.Parse(m.Groups[3].Value, CultureInfo.InvariantCulture) : (int?)null;
            switch (name)
            {
                case "VARCHAR": case "NVARCHAR": case "CHAR": case "NCHAR":
                    return (130, a ?? 255, null, null);    // WChar
                // A declared TEXT(50) lands here and reports length 0, its 50 dropped, where Jet
                // takes TEXT(50) as a Text field of 50 characters and reports 50.
                case "TEXT": case "MEMO":
                    return (130, 0, null, null);           // WChar, Memo
                case "INT": case "INTEGER":
                    return (3, null, 10, null);            // Integer (Jet Long)
                case "SMALLINT":
                    return (2, null, 5, null);             // SmallInt
                case "TINYINT":
                    return (17, null, 3, null);            // UnsignedTinyInt (Jet Byte)
                case "FLOAT": case "DOUBLE":
                    return (5, null, 15, null);            // Double
                case "REAL":
                    return (4, null, 7, null);             // Single
                case "DECIMAL": case "NUMERIC":
                    return (131, null, a ?? 18, (short)(b ?? 0)); // Numeric
                case "DATETIME":
                    return (7, null, null, null);          // Date
                case "BIT":
                    return (11, null, null, null);         // Boolean
                case "UNIQUEIDENTIFIER":
                    return (72, null, null, null);         // Guid
                case "BLOB":
                    return (128, 0, null, null);           // Binary (Jet OLE Object)
                default:
                    return (130, a, null, null);
            }
        }
    }
}
