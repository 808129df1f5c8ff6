// Stand-in for List & Label 20: the enumerations the program names.
namespace combit.ListLabel20
{
    public enum LlFieldType
    {
        Text,
        String,
        Memo,
        Markup,
        RTF,
        Container,
        Script,
        MultipleLineText,
        Calculated,
        Boolean,
        Bool,
        BoolRB,
        Numeric,
        Date
    }

    public enum LlExportTarget
    {
        Pdf,
        Xlsx,
        Excel,
        Excel2007
    }

    public enum LlExportOption
    {
        PdfPDFAMode
    }

    public enum LlLanguage
    {
        Default,
        German
    }

    public enum LlDesignerAction
    {
        TableInsertNewField,
        TableFormatLabel,
        TableMergeAllRowHeads,
        TableDeleteLabel,
        TableCopyLabel,
        TableInsertCol,
        TableDelCol,
        TableInsertRow,
        TableDelRow,
        ExprInsertParameter,
        ExprInsertVariable
    }

    public enum LlOption
    {
        AllowDatafieldAllTables
    }

    public enum LlButtonState
    {
        Default,
        Invisible
    }

    public enum LlZoomMode
    {
        WholePage
    }
}
