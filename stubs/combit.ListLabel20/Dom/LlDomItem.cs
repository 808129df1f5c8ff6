// Stand-in for the List & Label 20 DOM, with only the members the program calls,
// storing templates in its own plain XML format.
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace combit.ListLabel20.Dom
{
    /// <summary>
    /// Base of every DOM object and property group. Holds string values, nested
    /// property groups and child collections by name, and reads/writes them as
    /// child elements: values as element text, groups and collections as nested elements.
    /// </summary>
    public abstract class LlDomItem
    {
        private readonly List<string> names = new List<string>();
        private readonly Dictionary<string, object> entries = new Dictionary<string, object>();

        internal LlDomItem()
        {
        }

        internal string Get(string name)
        {
            object value;
            return entries.TryGetValue(name, out value) && value is string ? (string)value : "";
        }

        internal void Set(string name, string value)
        {
            Put(name, value ?? "");
        }

        /// <summary>Registers a typed property group or child collection under its element name.</summary>
        internal T Part<T>(string name, T part) where T : class
        {
            Put(name, part);
            return part;
        }

        private void Put(string name, object value)
        {
            if (!entries.ContainsKey(name))
            {
                names.Add(name);
            }
            entries[name] = value;
        }

        internal void ReadXml(XElement element)
        {
            foreach (var child in element.Elements())
            {
                var name = child.Name.LocalName;
                object existing;
                entries.TryGetValue(name, out existing);
                if (existing is LlDomCollection)
                {
                    ((LlDomCollection)existing).ReadXml(child);
                }
                else if (existing is LlDomItem)
                {
                    ((LlDomItem)existing).ReadXml(child);
                }
                else if (child.HasElements)
                {
                    // Unknown group: kept as it is and written back on save.
                    var group = new UnknownGroup();
                    group.ReadXml(child);
                    Put(name, group);
                }
                else
                {
                    Put(name, child.Value);
                }
            }
        }

        internal void WriteXml(XElement element)
        {
            foreach (var name in names.Where(n => entries[n] is string))
            {
                element.Add(new XElement(name, XmlText.Node((string)entries[name])));
            }
            foreach (var name in names.Where(n => entries[n] is LlDomItem))
            {
                var group = (LlDomItem)entries[name];
                if (group.HasContent)
                {
                    var groupElement = new XElement(name);
                    group.WriteXml(groupElement);
                    element.Add(groupElement);
                }
            }
            foreach (var name in names.Where(n => entries[n] is LlDomCollection))
            {
                var collectionElement = new XElement(name);
                ((LlDomCollection)entries[name]).WriteXml(collectionElement);
                element.Add(collectionElement);
            }
        }

        private bool HasContent
        {
            get
            {
                return entries.Values.Any(v => !(v is LlDomItem) || ((LlDomItem)v).HasContent);
            }
        }

        private sealed class UnknownGroup : LlDomItem
        {
        }
    }
}
