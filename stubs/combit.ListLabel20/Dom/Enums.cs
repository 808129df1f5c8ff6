// Stand-in for the List & Label 20 DOM, with only the members the program calls,
// storing templates in its own plain XML format.
namespace combit.ListLabel20.Dom
{
    public enum LlDomFileMode
    {
        Open,
        Create
    }

    public enum LlDomAccessMode
    {
        ReadOnly,
        ReadWrite
    }
}
