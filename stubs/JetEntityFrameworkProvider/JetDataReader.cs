// Replacement of JetEntityFrameworkProvider handing on to System.Data.SQLite, written for this project.
// The reader of a JetCommand. Like the Jet provider's reader, a typed read converts the stored value to
// the type asked for, so an entity property may be narrower or wider than its column (an int property on
// a float column); SQLite's own reader refuses such reads. Everything else is handed on unchanged.
using System;
using System.Collections;
using System.Data;
using System.Data.Common;
using System.Data.SQLite;
using System.Globalization;

namespace JetEntityFrameworkProvider
{
    public class JetDataReader : DbDataReader
    {
        private readonly SQLiteDataReader inner;

        internal JetDataReader(SQLiteDataReader inner)
        {
            this.inner = inner;
        }

        private T Convert<T>(int ordinal) => (T)System.Convert.ChangeType(inner.GetValue(ordinal), typeof(T), CultureInfo.InvariantCulture);

        public override bool GetBoolean(int ordinal) => Convert<bool>(ordinal);
        public override byte GetByte(int ordinal) => Convert<byte>(ordinal);
        public override char GetChar(int ordinal) => Convert<char>(ordinal);
        public override DateTime GetDateTime(int ordinal) => inner.GetValue(ordinal) is DateTime value ? value : Convert<DateTime>(ordinal);
        public override decimal GetDecimal(int ordinal) => Convert<decimal>(ordinal);
        public override double GetDouble(int ordinal) => Convert<double>(ordinal);
        public override float GetFloat(int ordinal) => Convert<float>(ordinal);
        public override short GetInt16(int ordinal) => Convert<short>(ordinal);
        public override int GetInt32(int ordinal) => Convert<int>(ordinal);
        public override long GetInt64(int ordinal) => Convert<long>(ordinal);
        public override string GetString(int ordinal) => inner.GetValue(ordinal) is string value ? value : Convert<string>(ordinal);
        public override Guid GetGuid(int ordinal) => inner.GetGuid(ordinal);

        public override long GetBytes(int ordinal, long dataOffset, byte[] buffer, int bufferOffset, int length) => inner.GetBytes(ordinal, dataOffset, buffer, bufferOffset, length);
        public override long GetChars(int ordinal, long dataOffset, char[] buffer, int bufferOffset, int length) => inner.GetChars(ordinal, dataOffset, buffer, bufferOffset, length);
        public override string GetDataTypeName(int ordinal) => inner.GetDataTypeName(ordinal);
        public override Type GetFieldType(int ordinal) => inner.GetFieldType(ordinal);
        public override string GetName(int ordinal) => inner.GetName(ordinal);
        public override int GetOrdinal(string name) => inner.GetOrdinal(name);
        public override object GetValue(int ordinal) => inner.GetValue(ordinal);
        public override int GetValues(object[] values) => inner.GetValues(values);
        public override bool IsDBNull(int ordinal) => inner.IsDBNull(ordinal);
        public override DataTable GetSchemaTable() => inner.GetSchemaTable();

        public override int FieldCount => inner.FieldCount;
        public override object this[int ordinal] => inner[ordinal];
        public override object this[string name] => inner[name];
        public override int RecordsAffected => inner.RecordsAffected;
        public override bool HasRows => inner.HasRows;
        public override bool IsClosed => inner.IsClosed;
        public override int Depth => inner.Depth;
        public override bool NextResult() => inner.NextResult();
        public override bool Read() => inner.Read();
        public override IEnumerator GetEnumerator() => new DbEnumerator(this);
        public override void Close() => inner.Close();

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                inner.Dispose();
            base.Dispose(disposing);
        }
    }
}
