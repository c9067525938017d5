/*
 * Wraps one IDbConnection and runs text or stored-procedure commands against it, turning every
 * result set into a DataTable. GetConnection opens the shared connection only when it is closed
 * and then leaves it open. ExecuteDataset builds a command with "@"-prefixed parameters and reads
 * each result set through ReadTable. GetDataTable keeps only the first of those tables. Nothing
 * here closes or disposes the connection, so its lifetime belongs to whoever passed it in.
 */
using System.Collections.Generic;
using System.Data;

namespace Bralerio.Shared.DataAccess
{
    public class DataLib
    {
        private IDbConnection connection = null;
        /// <summary>
        /// Only stored and exposed through DBInUse; no method in this class reads it.
        /// </summary>
        private string dbInUse = "";

        public DataLib(IDbConnection connection, string dbInUse)
        {
            this.connection = connection;
            this.dbInUse = dbInUse;
        }

        public string DBInUse
        {
            get { return dbInUse; }
        }

        public IDbConnection GetConnection()
        {
            // Any state other than Closed, such as Open, returns the connection as it is.
            if (connection.State == ConnectionState.Closed)
            {
                connection.Open();
            }
            return connection;
        }

        public DataTable GetDataTable(string sql, DBParameters parameters = null)
        {
            // Tables[0] exists whenever the reader yields a result set, because ExecuteDataset
            // adds the current table before it calls NextResult.
            return ExecuteDataset(CommandType.Text, sql, parameters).Tables[0];
        }

        public DataSet ExecuteDataset(CommandType commandType, string sql, DBParameters parameters = null)
        {
            DataSet dataSet = new DataSet();
            using (IDbCommand command = GetConnection().CreateCommand())
            {
                command.CommandType = commandType;
                command.CommandText = sql;
                if (parameters != null)
                {
                    foreach (DBParameter parameter in parameters)
                    {
                        IDbDataParameter dbParameter = command.CreateParameter();
                        // Callers pass bare names, so "AMCID" is sent as "@AMCID".
                        dbParameter.ParameterName = "@" + parameter.Name;
                        dbParameter.Value = parameter.Value;
                        command.Parameters.Add(dbParameter);
                    }
                }
                using (IDataReader reader = command.ExecuteReader())
                {
                    // Adding before NextResult means one SELECT gives one table and two SELECTs
                    // give two, which is how the paged lookups get both their page and their
                    // count.
                    do
                    {
                        dataSet.Tables.Add(ReadTable(reader));
                    }
                    while (reader.NextResult());
                }
            }
            return dataSet;
        }

        private DataTable ReadTable(IDataReader reader)
        {
            DataTable table = new DataTable();
            // Rows are buffered first because each column's type is taken from the data, and the
            // data must be read before Columns can be added.
            List<object[]> rows = new List<object[]>();
            while (reader.Read())
            {
                object[] values = new object[reader.FieldCount];
                reader.GetValues(values);
                rows.Add(values);
            }
            for (int i = 0; i < reader.FieldCount; i++)
            {
                // The type comes from the first non-DBNull value in the column, or from the
                // reader's declared type when there are no rows or every value is DBNull; a column
                // holding DBNull then 40 takes the runtime type of 40.
                object first = rows.Find(values => values[i] != System.DBNull.Value)?[i];
                table.Columns.Add(reader.GetName(i), first == null ? reader.GetFieldType(i) : first.GetType());
            }
            foreach (object[] values in rows)
            {
                // Each array is in reader column order, which matches the order Columns were
                // added.
                table.Rows.Add(values);
            }
            return table;
        }
    }
}
