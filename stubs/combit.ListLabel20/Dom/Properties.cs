// Stand-in for the List & Label 20 DOM, with only the members the program calls,
// storing templates in its own plain XML format.
namespace combit.ListLabel20.Dom
{
    public class PropertyPosition : LlDomItem
    {
        internal PropertyPosition()
        {
        }

        public string Left { get => Get("Left"); set => Set("Left", value); }

        public string Top { get => Get("Top"); set => Set("Top", value); }

        public string Width { get => Get("Width"); set => Set("Width", value); }

        public string Height { get => Get("Height"); set => Set("Height", value); }
    }

    public class PropertyFilling : LlDomItem
    {
        internal PropertyFilling()
        {
        }

        public string Style { get => Get("Style"); set => Set("Style", value); }
    }

    public class PropertyFont : LlDomItem
    {
        internal PropertyFont()
        {
        }

        public string Default { get => Get("Default"); set => Set("Default", value); }

        public string Bold { get => Get("Bold"); set => Set("Bold", value); }

        public string Size { get => Get("Size"); set => Set("Size", value); }
    }

    public class PropertyFrameLine : LlDomItem
    {
        internal PropertyFrameLine()
        {
        }

        public string Visible { get => Get("Visible"); set => Set("Visible", value); }
    }

    public class PropertyFrameSide : LlDomItem
    {
        internal PropertyFrameSide()
        {
            Line = Part("Line", new PropertyFrameLine());
        }

        public PropertyFrameLine Line { get; }

        public string Space { get => Get("Space"); set => Set("Space", value); }
    }

    public class PropertyFrame : LlDomItem
    {
        internal PropertyFrame()
        {
            Top = Part("Top", new PropertyFrameSide());
            Right = Part("Right", new PropertyFrameSide());
            Bottom = Part("Bottom", new PropertyFrameSide());
            Left = Part("Left", new PropertyFrameSide());
        }

        public string Default { get => Get("Default"); set => Set("Default", value); }

        public PropertyFrameSide Top { get; }

        public PropertyFrameSide Right { get; }

        public PropertyFrameSide Bottom { get; }

        public PropertyFrameSide Left { get; }
    }

    public class PropertyReservedSpace : LlDomItem
    {
        internal PropertyReservedSpace()
        {
        }

        public string Left { get => Get("Left"); set => Set("Left", value); }

        public string Bottom { get => Get("Bottom"); set => Set("Bottom", value); }
    }

    public class PropertyAlignmentHorizontal : LlDomItem
    {
        internal PropertyAlignmentHorizontal()
        {
        }

        public string Alignment { get => Get("Alignment"); set => Set("Alignment", value); }
    }

    /// <summary>The line lists of a table.</summary>
    public class TableLines : LlDomItem
    {
        internal TableLines()
        {
            Header = Part("Header", new TableLinesHeader());
            Data = Part("Data", new TableLinesData());
            Footer = Part("Footer", new TableLinesFooter());
        }

        public TableLinesHeader Header { get; }

        public TableLinesData Data { get; }

        public TableLinesFooter Footer { get; }
    }
}
