/*
 * Command kinds, where Query and StoreProc alias Text and StoredProcedure.
 */
namespace Bralerio.Shared
{
    public enum DBCommandType
    {
        Text,
        StoredProcedure,
        Query = Text,
        StoreProc = StoredProcedure
    }
}
