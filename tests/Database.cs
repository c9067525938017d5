/*
 * Helpers for the lookup tests: Create runs SQL batches on a new SqlServerStandIn connection and
 * wraps it in a DataLib named "VMGold"; View, Parameters and Column build inputs and read results
 * back.
 */
using System.Data;
using System.Linq;
using Bralerio.Shared.DataAccess;
using Microsoft.Data.Sqlite;
using Stubs.SqlServer;

namespace Tests
{
    // A DataLib over a fresh stand-in database that holds the test's own tables and procedures.
    internal static class Database
    {
        internal static DataLib Create(params string[] batches)
        {
            SqlServerStandIn connection = new SqlServerStandIn();
            // Batches run in the order given, so a later batch can use tables or procedures made
            // by an earlier one.
            foreach (string batch in batches)
            {
                using (SqliteCommand command = connection.CreateCommand())
                {
                    command.CommandText = batch;
                    command.ExecuteNonQuery();
                }
            }
            return new DataLib(connection, "VMGold");
        }

        internal static DataView View(params object[] lookUpIDs)
        {
            DataTable table = new DataTable();
            // The column type follows the first ID, so View(4, 7, 9) gives an int column and
            // View("B", "A") a string column; View() falls back to int.
            table.Columns.Add("LookUpID", lookUpIDs.Length > 0 ? lookUpIDs[0].GetType() : typeof(int));
            foreach (object lookUpID in lookUpIDs)
            {
                table.Rows.Add(lookUpID);
            }
            return table.DefaultView;
        }

        internal static DBParameters Parameters(params object[] namesAndValues)
        {
            DBParameters parameters = new DBParameters();
            // Arguments alternate name then value, so ("PageNo", 1, "PageSize", 2) adds two
            // parameters; an odd count fails on the last name's missing value.
            for (int i = 0; i < namesAndValues.Length; i += 2)
            {
                parameters.Add((string)namesAndValues[i], namesAndValues[i + 1]);
            }
            return parameters;
        }

        internal static object[] Column(DataTable table, string name)
        {
            // Values come back in row order.
            return table.Rows.Cast<DataRow>().Select(row => row[name]).ToArray();
        }
    }
}
