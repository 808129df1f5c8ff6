// Stand-in for the List & Label 20 DOM, with only the members the program calls,
// storing templates in its own plain XML format.
using System.Collections;
using System.Collections.Generic;
using System.Xml.Linq;

namespace combit.ListLabel20.Dom
{
    /// <summary>Base of the child collections; each item is written as an element named after its class.</summary>
    public abstract class LlDomCollection
    {
        internal LlDomCollection()
        {
        }

        internal abstract void ReadXml(XElement element);

        internal abstract void WriteXml(XElement element);
    }

    public abstract class LlDomCollection<T> : LlDomCollection, IEnumerable<T> where T : LlDomItem
    {
        private readonly List<T> items = new List<T>();

        internal LlDomCollection()
        {
        }

        public int Count
        {
            get { return items.Count; }
        }

        public T this[int index]
        {
            get { return items[index]; }
        }

        public bool Remove(T item)
        {
            return items.Remove(item);
        }

        public void RemoveAt(int index)
        {
            items.RemoveAt(index);
        }

        public IEnumerator<T> GetEnumerator()
        {
            return items.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        internal void Attach(T item, int index = -1)
        {
            if (index < 0)
            {
                items.Add(item);
            }
            else
            {
                items.Insert(index, item);
            }
        }

        /// <summary>Creates (and so appends) an item for an element name; null for unknown classes, which are skipped.</summary>
        internal abstract T CreateItem(string className);

        internal override void ReadXml(XElement element)
        {
            foreach (var child in element.Elements())
            {
                var item = CreateItem(child.Name.LocalName);
                if (item != null)
                {
                    item.ReadXml(child);
                }
            }
        }

        internal override void WriteXml(XElement element)
        {
            foreach (var item in items)
            {
                var itemElement = new XElement(item.GetType().Name);
                item.WriteXml(itemElement);
                element.Add(itemElement);
            }
        }
    }

    public class Objects : LlDomCollection<LlDomObject>
    {
        internal Objects()
        {
        }

        /// <summary>The first object with that Name, or null.</summary>
        public LlDomObject this[string name]
        {
            get
            {
                foreach (var item in this)
                {
                    if (item.Name == name)
                    {
                        return item;
                    }
                }
                return null;
            }
        }

        internal override LlDomObject CreateItem(string className)
        {
            switch (className)
            {
                case nameof(ObjectReportContainer):
                    return new ObjectReportContainer(this);
                case nameof(ObjectText):
                    return new ObjectText(this);
                // Only text objects and report containers are read back; any other element is
                // skipped on load and so is not written on the next save, although the real DOM
                // has classes for further objects such as rectangles, lines and pictures.
                default:
                    return null;
            }
        }
    }

    public class Layers : LlDomCollection<Layer>
    {
        internal Layers()
        {
        }

        /// <summary>The first layer with that Name, or null.</summary>
        public Layer this[string name]
        {
            get
            {
                foreach (var item in this)
                {
                    if (item.Name == name)
                    {
                        return item;
                    }
                }
                return null;
            }
        }

        internal override Layer CreateItem(string className)
        {
            return className == nameof(Layer) ? new Layer(this) : null;
        }
    }

    public class SubItems : LlDomCollection<SubItemTable>
    {
        internal SubItems()
        {
        }

        internal override SubItemTable CreateItem(string className)
        {
            return className == nameof(SubItemTable) ? new SubItemTable(this) : null;
        }
    }

    public class TableLinesHeader : LlDomCollection<TableLineHeader>
    {
        internal TableLinesHeader()
        {
        }

        internal override TableLineHeader CreateItem(string className)
        {
            return className == nameof(TableLineHeader) ? new TableLineHeader(this) : null;
        }
    }

    public class TableLinesData : LlDomCollection<TableLineData>
    {
        internal TableLinesData()
        {
        }

        internal override TableLineData CreateItem(string className)
        {
            return className == nameof(TableLineData) ? new TableLineData(this) : null;
        }
    }

    public class TableLinesFooter : LlDomCollection<TableLineFooter>
    {
        internal TableLinesFooter()
        {
        }

        internal override TableLineFooter CreateItem(string className)
        {
            return className == nameof(TableLineFooter) ? new TableLineFooter(this) : null;
        }
    }

    public class Fields : LlDomCollection<TableField>
    {
        internal Fields()
        {
        }

        internal override TableField CreateItem(string className)
        {
            switch (className)
            {
                case nameof(TableFieldRtf):
                    return new TableFieldRtf(this);
                case nameof(TableFieldText):
                    return new TableFieldText(this);
                // Only RTF and text fields are known here; other field elements are skipped on
                // load and not written back, although the real DOM also has further field classes
                // such as barcode and drawing fields.
                default:
                    return null;
            }
        }
    }

    public class Paragraphs : LlDomCollection<Paragraph>
    {
        internal Paragraphs()
        {
        }

        internal override Paragraph CreateItem(string className)
        {
            return className == nameof(Paragraph) ? new Paragraph(this) : null;
        }
    }
}
