/*
 * A dictionary whose indexer hides the base one. Reading a missing column returns null instead of
 * throwing, and writing either overwrites an existing column or adds a new one.
 */
using System.Collections.Generic;

public class DataRow : Dictionary<string, object>
{
    public object this[string column]
    {
        get 
        {
            if (this.ContainsKey(column))
            {
                return base[column];
            }
            else
            {
                return null;
            }
        }

        set
        {
            if (this.ContainsKey(column))
            {
                base[column] = value;
            }
            else
            {
                this.Add(column, value);
            }
        }

    }
}
