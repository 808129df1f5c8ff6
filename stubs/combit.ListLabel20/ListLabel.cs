// Stand-in for List & Label 20, with only the members the program calls. The DOM (Dom/) stores
// templates in its own plain XML format. Print, Export and the preview write what the program
// hands over (variables, fields and each record of the data source) as plain text: Print into
// the preview file (<project>.LL, shown by the preview control), printing from the preview into
// the printer's spool file, Export into the export file. With DefineFields handlers, a first call
// defines the fields and each further call gives one record, until a handler sets IsLastRecord.
// Design opens nothing and keeps the project file.
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;

namespace combit.ListLabel20
{
    /// <summary>The engine object.</summary>
    public class ListLabel : IDisposable
    {
        public ListLabel()
            : this(CultureInfo.CurrentCulture)
        {
        }

        public ListLabel(CultureInfo culture)
        {
            Culture = culture ?? CultureInfo.CurrentCulture;
            Variables = new ElementCollection();
            Fields = new ElementCollection();
            DesignerWorkspace = new DesignerWorkspace();
            Core = new LlCore();
        }

        public string LicensingInfo { get; set; } = "";

        /// <summary>Culture of the values written as text.</summary>
        public CultureInfo Culture { get; }

        public LlLanguage Language { get; set; }

        public bool AutoShowSelectFile { get; set; } = true;

        public bool AutoShowPrintOptions { get; set; } = true;

        public bool NewDataBindingMode { get; set; } = true;

        public string AutoProjectFile { get; set; }

        /// <summary>Print writes into this control's preview; without one it goes to the printer.</summary>
        public ListLabelPreviewControl PreviewControl { get; set; }

        /// <summary>A DataSet, a DataTable, a DataView or any enumeration of objects.</summary>
        public object DataSource { get; set; }

        public ElementCollection Variables { get; }

        public ElementCollection Fields { get; }

        public DesignerWorkspace DesignerWorkspace { get; }

        public LlCore Core { get; }

        public event EventHandler<DefineElementsEventArgs> DefineVariables;

        public event EventHandler<DefineElementsEventArgs> DefineFields;

        public void SetDataBinding(DataSet dataSet)
        {
            DataSource = dataSet;
        }

        /// <summary>
        /// Prints the project with the current data into the preview file (the project file with
        /// the extension .LL) and shows it in PreviewControl, if one is set. The printer gets it
        /// from the preview (ListLabelPreviewControl.PrintAllPages, PreviewFile.Print).
        /// </summary>
        public void Print()
        {
            string text = Render();
            string previewFile = Path.ChangeExtension(AutoProjectFile, ".LL");
            File.WriteAllText(previewFile, text);
            if (PreviewControl != null)
            {
                PreviewControl.ShowPreviewFile(previewFile);
            }
        }

        /// <summary>Writes the project with the current data into the export file.</summary>
        public void Export(ExportConfiguration configuration)
        {
            if (configuration == null || string.IsNullOrEmpty(configuration.ExportFile))
            {
                throw new LL_General_Exception("No export file given.");
            }
            if (!string.IsNullOrEmpty(configuration.ProjectFile))
            {
                AutoProjectFile = configuration.ProjectFile;
            }
            string text = Render();
            foreach (var option in configuration.ExportOptions)
            {
                text = "Export option: " + option.Key + " = " + option.Value + Environment.NewLine + text;
            }
            string folder = Path.GetDirectoryName(Path.GetFullPath(configuration.ExportFile));
            Directory.CreateDirectory(folder);
            File.WriteAllText(configuration.ExportFile, text);
        }

        /// <summary>The designer cannot be had here: it opens nothing and keeps the project file.</summary>
        public void Design()
        {
            CheckProjectFile();
            OnDefine();
            if (DefineFields != null)
            {
                DefineFields(this, new DefineElementsEventArgs());
            }
        }

        public void Dispose()
        {
            PreviewControl = null;
        }

        private void OnDefine()
        {
            DefineVariables?.Invoke(this, new DefineElementsEventArgs());
        }

        /// <summary>
        /// The records of the DefineFields handlers: the first call defines the fields, each
        /// further call gives one record, until a handler sets IsLastRecord.
        /// </summary>
        private void WriteFieldRecords(TextWriter writer)
        {
            DefineFields(this, new DefineElementsEventArgs());
            writer.WriteLine();
            writer.WriteLine("[Data: Fields]");
            int record = 0;
            DefineElementsEventArgs args;
            do
            {
                args = new DefineElementsEventArgs();
                DefineFields(this, args);
                writer.WriteLine("Record " + ++record);
                Fields.WriteTo(writer, Culture, "  ");
            }
            while (!args.IsLastRecord);
        }

        private void CheckProjectFile()
        {
            if (string.IsNullOrEmpty(AutoProjectFile))
            {
                throw new ListLabelException("No project file given (AutoProjectFile).");
            }
        }

        /// <summary>The project's output as text: project, variables, fields, then each record.</summary>
        private string Render()
        {
            CheckProjectFile();
            OnDefine();
            var writer = new StringWriter(Culture);
            writer.WriteLine("Project: " + Path.GetFileName(AutoProjectFile));
            writer.WriteLine();
            writer.WriteLine("[Variables]");
            Variables.WriteTo(writer, Culture);
            if (DefineFields != null)
            {
                WriteFieldRecords(writer);
            }
            else if (Fields.Count > 0)
            {
                writer.WriteLine();
                writer.WriteLine("[Fields]");
                Fields.WriteTo(writer, Culture);
            }
            DataWriter.Write(writer, DataSource, Culture);
            return writer.ToString();
        }
    }

    /// <summary>Variables or fields by name; adding a name again replaces its value.</summary>
    public class ElementCollection
    {
        private readonly List<string> _names = new List<string>();
        private readonly Dictionary<string, Tuple<object, LlFieldType>> _values = new Dictionary<string, Tuple<object, LlFieldType>>();

        public int Count
        {
            get { return _names.Count; }
        }

        public void Add(string name, object value)
        {
            Add(name, value, value is bool ? LlFieldType.Boolean : value is DateTime ? LlFieldType.Date : IsNumber(value) ? LlFieldType.Numeric : LlFieldType.Text);
        }

        public void Add(string name, object value, LlFieldType fieldType)
        {
            if (!_values.ContainsKey(name))
            {
                _names.Add(name);
            }
            _values[name] = Tuple.Create(value, fieldType);
        }

        /// <summary>Removes every name, as before a new print job.</summary>
        public void Clear()
        {
            _names.Clear();
            _values.Clear();
        }

        internal void WriteTo(TextWriter writer, CultureInfo culture, string indent = "")
        {
            foreach (string name in _names)
            {
                writer.WriteLine(indent + name + " = " + DataWriter.Format(_values[name].Item1, culture));
            }
        }

        private static bool IsNumber(object value)
        {
            return value is int || value is long || value is short || value is decimal || value is double || value is float;
        }
    }

    /// <summary>Arguments of the DefineVariables and DefineFields events.</summary>
    public class DefineElementsEventArgs : EventArgs
    {
        /// <summary>Set by a DefineFields handler on the last record.</summary>
        public bool IsLastRecord { get; set; }
    }

    public class DesignerWorkspace
    {
        public List<LlDesignerAction> ProhibitedActions { get; } = new List<LlDesignerAction>();
    }

    /// <summary>The engine's option calls; the stand-in keeps the values.</summary>
    public class LlCore
    {
        private readonly Dictionary<LlOption, int> _options = new Dictionary<LlOption, int>();

        public int LlSetOption(LlOption option, int value)
        {
            _options[option] = value;
            return 0;
        }
    }

    public class ExportConfiguration
    {
        public ExportConfiguration(LlExportTarget exportTarget, string exportFile, string projectFile)
        {
            ExportTarget = exportTarget;
            ExportFile = exportFile;
            ProjectFile = projectFile;
        }

        public LlExportTarget ExportTarget { get; }

        public string ExportFile { get; }

        public string ProjectFile { get; }

        /// <summary>Options of the export target, e.g. PDF/A for PDF.</summary>
        public Dictionary<LlExportOption, string> ExportOptions { get; } = new Dictionary<LlExportOption, string>();
    }

    /// <summary>A preview file (.LL) written by Print, printed again to a printer.</summary>
    public class PreviewFile : IDisposable
    {
        private string _file;

        public PreviewFile(string file, bool readOnly)
        {
            if (!File.Exists(file))
            {
                throw new ListLabelException("Preview file not found: " + file);
            }
            _file = file;
        }

        /// <summary>Writes pages firstPage..lastPage (0-based, lastPage inclusive) copies times to the printers.</summary>
        public void Print(string printerName, string printerNameFollowingPages, int firstPage, int lastPage, int copies)
        {
            string[] pages = Pages.Split(File.ReadAllText(_file));
            int last = Math.Min(lastPage, pages.Length - 1);
            for (int page = Math.Max(firstPage, 0); page <= last; page++)
            {
                Spool.Write(page == firstPage ? printerName : printerNameFollowingPages, pages[page], copies);
            }
        }

        public void Dispose()
        {
            _file = null;
        }
    }

    /// <summary>Pages of a preview are separated by form feeds.</summary>
    internal static class Pages
    {
        public static string[] Split(string text)
        {
            return text.Split('\f');
        }
    }

    /// <summary>
    /// The printer's spool: each job is a text file in %TEMP%\combit.ListLabel20\Spool, named
    /// after the printer.
    /// </summary>
    public static class Spool
    {
        public static string Folder
        {
            get { return Path.Combine(Path.GetTempPath(), "combit.ListLabel20", "Spool"); }
        }

        public static string Write(string printerName, string text, int copies)
        {
            Directory.CreateDirectory(Folder);
            string printer = string.IsNullOrEmpty(printerName) ? "Default" : printerName;
            foreach (char c in Path.GetInvalidFileNameChars())
            {
                printer = printer.Replace(c, '_');
            }
            string file = Path.Combine(Folder, printer + "_" + DateTime.Now.ToString("yyyyMMdd-HHmmss-fff", CultureInfo.InvariantCulture) + "_" + Guid.NewGuid().ToString("N").Substring(0, 6) + ".txt");
            using (var writer = new StreamWriter(file))
            {
                for (int copy = 0; copy < Math.Max(copies, 1); copy++)
                {
                    writer.Write(text);
                    writer.Write('\f');
                }
            }
            return file;
        }
    }

    public class ListLabelException : Exception
    {
        public ListLabelException(string message)
            : base(message)
        {
        }
    }

    public class LL_General_Exception : ListLabelException
    {
        public LL_General_Exception(string message)
            : base(message)
        {
        }
    }
}
