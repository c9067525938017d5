/*
 * A named value for a command, whose name is fixed and whose value can be changed.
 */
namespace Bralerio.Shared.DataAccess
{
    public class DBParameter
    {
        public DBParameter(string name, object value)
        {
            Name = name;
            Value = value;
        }

        public string Name { get; }

        public object Value { get; set; }
    }
}
