// Stand-in for the List & Label 20 DOM, with only the members the program calls,
// storing templates in its own plain XML format.
using System;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Linq;

namespace combit.ListLabel20.Dom
{
    /// <summary>
    /// A list project (.lst). The stand-in stores it as ISO-8859-1 XML:
    /// &lt;Project&gt; with &lt;Objects&gt; and &lt;Layers&gt;, each DOM object an element
    /// named after its class, each property a child element whose text is the value.
    /// </summary>
    public class ProjectList : IDisposable
    {
        private const string RootName = "Project";
        private static readonly Encoding FileEncoding = Encoding.GetEncoding("iso-8859-1");

        private ProjectRoot root = new ProjectRoot();
        private string file;
        private LlDomAccessMode access;

        public ProjectList(ListLabel ll)
        {
            if (ll == null)
            {
                throw new ArgumentNullException(nameof(ll));
            }
        }

        public Objects Objects
        {
            get { return root.Objects; }
        }

        public Layers Layers
        {
            get { return root.Layers; }
        }

        /// <summary>Loads the file (Open) or starts an empty project for it (Create); ignoreLock is ignored.</summary>
        public void Open(string file, LlDomFileMode mode, LlDomAccessMode access, bool ignoreLock)
        {
            if (file == null)
            {
                throw new ArgumentNullException(nameof(file));
            }
            var newRoot = new ProjectRoot();
            if (mode == LlDomFileMode.Open)
            {
                if (!File.Exists(file))
                {
                    throw new FileNotFoundException("Project file not found.", file);
                }
                XDocument document;
                var settings = new XmlReaderSettings { CheckCharacters = false };
                using (var reader = XmlReader.Create(file, settings))
                {
                    document = XDocument.Load(reader, LoadOptions.PreserveWhitespace);
                }
                if (document.Root == null || document.Root.Name.LocalName != RootName)
                {
                    throw new InvalidDataException("Not a project file of the List & Label stand-in: " + file);
                }
                newRoot.ReadXml(document.Root);
            }
            root = newRoot;
            this.file = file;
            this.access = access;
        }

        /// <summary>Writes the project to the file it was opened with.</summary>
        public void Save()
        {
            if (file == null)
            {
                throw new InvalidOperationException("No project is open.");
            }
            if (access == LlDomAccessMode.ReadOnly)
            {
                throw new InvalidOperationException("The project was opened read-only.");
            }
            var element = new XElement(RootName);
            root.WriteXml(element);
            var settings = new XmlWriterSettings
            {
                Encoding = FileEncoding,
                Indent = true,
                IndentChars = "  ",
                NewLineChars = "\r\n",
                NewLineHandling = NewLineHandling.Entitize,
                CheckCharacters = false
            };
            using (var writer = XmlWriter.Create(file, settings))
            {
                new XDocument(element).Save(writer);
            }
        }

        public void Close()
        {
            root = new ProjectRoot();
            file = null;
        }

        public void Dispose()
        {
            Close();
        }

        private sealed class ProjectRoot : LlDomItem
        {
            internal ProjectRoot()
            {
                Objects = Part("Objects", new Objects());
                Layers = Part("Layers", new Layers());
            }

            internal Objects Objects { get; }

            internal Layers Layers { get; }
        }
    }
}
