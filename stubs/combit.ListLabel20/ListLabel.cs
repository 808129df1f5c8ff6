// Stand-in for the List & Label 20 DOM, with only the members the program calls,
// storing templates in its own plain XML format.
using System;

namespace combit.ListLabel20
{
    /// <summary>The engine object; the stand-in only keeps the licensing text.</summary>
    public class ListLabel : IDisposable
    {
        public string LicensingInfo { get; set; } = "";

        public void Dispose()
        {
        }
    }
}
