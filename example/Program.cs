/*
 * Runs a SQL script on a fresh connection, wraps that connection in a DataLib for the VMGold
 * database, and prints three lookups: MF AMC, MF FundOfAMC filtered by an AMCID of 1 passed in a
 * DBParameters, and MI InsuName. LookUp takes the DataLib in its constructor, while LookUpMI gets
 * it through DataLibrary, which is set before its LookUpData call.
 */
using System;
using System.Data;
using Bralerio.AppServices.DataAccess.SQLServerDAL.VMGold.MF;
using Bralerio.Shared.DataAccess;
using Bralerio.Shared.VMGold.MF;
using Stubs.SqlServer;

namespace Example
{
    public class Program
    {
        public static void Main()
        {
            // In production a SqlConnection to the VMGold server takes the stand-in's place.
            SqlServerStandIn connection = new SqlServerStandIn();
            connection.RunScript(System.IO.Path.Combine(AppContext.BaseDirectory, "VMGold.sql"));
            DataLib dataLib = new DataLib(connection, "VMGold");

            LookUp lookUp = new LookUp(dataLib);
            Print("MF lookup AMC", lookUp.LookUpData(MFLookUpType.AMC));

            DBParameters parameters = new DBParameters();
            parameters.Add("AMCID", 1);
            Print("MF lookup FundOfAMC for AMC 1", lookUp.LookUpData(MFLookUpType.FundOfAMC, parameters));

            LookUpMI lookUpMI = new LookUpMI();
            lookUpMI.DataLibrary = dataLib;
            Print("MI lookup InsuName", lookUpMI.LookUpData(MILookUpType.InsuName));
        }

        private static void Print(string title, DataTable table)
        {
            Console.WriteLine(title);
            foreach (DataRow row in table.Rows)
            {
                // string.Join calls ToString on each value in ItemArray, so a DBNull cell prints
                // as an empty field.
                Console.WriteLine("  " + string.Join(" | ", row.ItemArray));
            }
        }
    }
}
