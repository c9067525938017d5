/*
 * Builds and drops # temp tables on a connection the caller supplies. CreateTempTable copies one
 * column of a DataView into a new single-column #table, one row at a time, and DropTempTable
 * removes that table. Both send their SQL through Execute, which runs one command with at most one
 * @value parameter.
 */
using System;
using System.Data;

namespace Bralerio.Shared.DataAccess
{
    public class CommonLib
    {
        public CommonLib(DataLib dataLib)
        {
        }

        public string CreateTempTable(IDbConnection connection, string tableName, DataView view, string columnName)
        {
            Type columnType = view.Table.Columns[columnName].DataType;
            // Integer columns of 16, 32 or 64 bits map to BIGINT, and every other type, including
            // decimals and dates, is stored as NVARCHAR(255).
            string sqlType = columnType == typeof(int) || columnType == typeof(long) || columnType == typeof(short) ? "BIGINT" : "NVARCHAR(255)";
            // Dropping first lets the same name be created again on this connection without a
            // table-exists error.
            DropTempTable(connection, tableName);
            Execute(connection, "CREATE TABLE #" + tableName + " (" + columnName + " " + sqlType + ")", null);
            foreach (DataRowView rowView in view)
            {
                // Each row sends one INSERT with its value as @value. Only the rows the view shows
                // are sent, so rows hidden by its filter are left out.
                Execute(connection, "INSERT INTO #" + tableName + " (" + columnName + ") VALUES (@value)", rowView[columnName]);
            }
            // The returned name keeps the # prefix so later SQL on the same connection can use it
            // directly.
            return "#" + tableName;
        }

        public void DropTempTable(IDbConnection connection, string tableName)
        {
            Execute(connection, "DROP TABLE IF EXISTS #" + tableName, null);
        }

        private void Execute(IDbConnection connection, string sql, object value)
        {
            using (IDbCommand command = connection.CreateCommand())
            {
                command.CommandText = sql;
                if (value != null)
                {
                    IDbDataParameter parameter = command.CreateParameter();
                    parameter.ParameterName = "@value";
                    parameter.Value = value;
                    command.Parameters.Add(parameter);
                }
                command.ExecuteNonQuery();
            }
        }
    }
}
