/*
 * Ordered list of DBParameter entries, added by name and value and read back by position or by
 * name. Enumeration yields the DBParameter objects in the order they were added.
 */
using System.Collections;
using System.Collections.Generic;

namespace Bralerio.Shared.DataAccess
{
    public class DBParameters : IEnumerable
    {
        private List<DBParameter> parameters = new List<DBParameter>();

        public int Count
        {
            get { return parameters.Count; }
        }

        public void Add(string name, object value)
        {
            parameters.Add(new DBParameter(name, value));
        }

        public DBParameter Item(int index)
        {
            return parameters[index];
        }

        public DBParameter Item(string name)
        {
            // Returns the first entry whose name matches exactly, with case counting, or null when
            // none does. Add does not reject duplicate names.
            return parameters.Find(parameter => parameter.Name == name);
        }

        public void Remove(int index)
        {
            parameters.RemoveAt(index);
        }

        public IEnumerator GetEnumerator()
        {
            return parameters.GetEnumerator();
        }
    }
}
