/*
 * Fixed VMGold database names; AppDBName returns its argument unchanged.
 */
namespace Bralerio.Shared.VMGold
{
    public static class DBSettings
    {
        public const string SysDBName = "VMGSys";
        public const string DBObjectOwner = "dbo";

        public static string AppDBName(string name)
        {
            return name;
        }
    }
}
