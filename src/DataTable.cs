/*
 * An in-memory table of named columns and dictionary-based rows. AddRow maps values to columns by
 * position.
 */
using System;
using System.Collections.Generic;
using System.Linq;

public class DataTable
{
    public DataTable()
    {
        this.Columns = new List<string>();
        this.Rows = new List<DataRow>();
    }

    public List<string> Columns { get; set; }

    public List<DataRow> Rows { get; set; }
    
    public DataRow this[int row]
    {
        get
        {
            return this.Rows[row];
        }
    }

    public void AddRow(object[] values)
    {
        // Values are matched to columns by index. For example, columns [a,b] with values [1,2]
        // give the row {a:1,b:2}. A repeated column name keeps only the later value.
        if (values.Length != this.Columns.Count)
        {
            throw new IndexOutOfRangeException("The number of values in the row must match the number of column");
        }

        DataRow row = new DataRow();
        for (int i = 0; i < values.Length; i++)
        {
            row[this.Columns[i]] = values[i];
        }

        this.Rows.Add(row);
    }
}
