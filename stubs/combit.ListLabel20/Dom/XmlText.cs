// Stand-in for the List & Label 20 DOM, with only the members the program calls,
// storing templates in its own plain XML format.
using System.Linq;
using System.Xml.Linq;

namespace combit.ListLabel20.Dom
{
    /// <summary>
    /// Chooses how a property value is written so that it stays readable in the
    /// ISO-8859-1 file: as a CDATA section when it holds &lt;, &gt; or &amp; (so formulas
    /// such as Skonto&lt;&gt;"" appear verbatim), otherwise as plain text; quotes are never escaped.
    /// </summary>
    internal static class XmlText
    {
        internal static XText Node(string value)
        {
            var special = value.IndexOfAny(new[] { '<', '>', '&' }) >= 0;
            var cdataSafe = !value.Contains("]]>") && value.All(c => c <= '\u00FF' && c != '\r' && (c >= ' ' || c == '\t' || c == '\n'));
            return special && cdataSafe ? new XCData(value) : new XText(value);
        }
    }
}
