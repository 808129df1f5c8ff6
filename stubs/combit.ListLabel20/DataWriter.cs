// Stand-in for List & Label 20: writes the records of a data source as plain text.
using System;
using System.Collections;
using System.Data;
using System.Globalization;
using System.IO;
using System.Reflection;

namespace combit.ListLabel20
{
    internal static class DataWriter
    {
        /// <summary>Writes each table of a DataSet, a DataTable, a DataView, or each object of an enumeration (or one object).</summary>
        public static void Write(TextWriter writer, object dataSource, CultureInfo culture)
        {
            if (dataSource == null)
            {
                return;
            }
            if (dataSource is DataSet dataSet)
            {
                foreach (DataTable table in dataSet.Tables)
                {
                    WriteTable(writer, table.TableName, table.DefaultView, culture);
                }
            }
            else if (dataSource is DataTable dataTable)
            {
                WriteTable(writer, dataTable.TableName, dataTable.DefaultView, culture);
            }
            else if (dataSource is DataView dataView)
            {
                WriteTable(writer, dataView.Table.TableName, dataView, culture);
            }
            else if (dataSource is IEnumerable enumerable && !(dataSource is string))
            {
                WriteObjects(writer, enumerable, culture);
            }
            else
            {
                WriteObjects(writer, new[] { dataSource }, culture);
            }
        }

        private static void WriteTable(TextWriter writer, string name, DataView view, CultureInfo culture)
        {
            writer.WriteLine();
            writer.WriteLine("[Data: " + name + "]");
            int record = 0;
            foreach (DataRowView row in view)
            {
                writer.WriteLine("Record " + ++record);
                foreach (DataColumn column in view.Table.Columns)
                {
                    writer.WriteLine("  " + column.ColumnName + " = " + Format(row[column.ColumnName], culture));
                }
            }
        }

        private static void WriteObjects(TextWriter writer, IEnumerable objects, CultureInfo culture)
        {
            int record = 0;
            foreach (object item in objects)
            {
                if (record == 0)
                {
                    writer.WriteLine();
                    writer.WriteLine("[Data: " + item.GetType().Name + "]");
                }
                writer.WriteLine("Record " + ++record);
                foreach (PropertyInfo property in item.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance))
                {
                    if (property.GetIndexParameters().Length == 0)
                    {
                        writer.WriteLine("  " + property.Name + " = " + Format(property.GetValue(item, null), culture));
                    }
                }
            }
        }

        public static string Format(object value, CultureInfo culture)
        {
            if (value == null || value == DBNull.Value)
            {
                return "";
            }
            if (value is IFormattable formattable)
            {
                return formattable.ToString(null, culture);
            }
            if (value is ICollection collection && !(value is string))
            {
                return "(" + collection.Count + ")";
            }
            return value.ToString();
        }
    }
}
