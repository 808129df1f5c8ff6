// Stand-in for the List & Label 20 DOM, with only the members the program calls,
// storing templates in its own plain XML format.
using System;

namespace combit.ListLabel20.Dom
{
    public class SubItemTable : LlDomItem
    {
        public SubItemTable(SubItems subItems)
        {
            if (subItems == null)
            {
                throw new ArgumentNullException(nameof(subItems));
            }
            DefaultFrame = Part("DefaultFrame", new PropertyFrame());
            Lines = Part("Lines", new TableLines());
            subItems.Attach(this);
        }

        public string TableId { get => Get("TableId"); set => Set("TableId", value); }

        public PropertyFrame DefaultFrame { get; }

        public TableLines Lines { get; }
    }

    /// <summary>Base of the table lines.</summary>
    public abstract class TableLine : LlDomItem
    {
        internal TableLine()
        {
            Fields = Part("Fields", new Fields());
        }

        public string Name { get => Get("Name"); set => Set("Name", value); }

        public string Condition { get => Get("Condition"); set => Set("Condition", value); }

        public Fields Fields { get; }
    }

    public class TableLineHeader : TableLine
    {
        public TableLineHeader(TableLinesHeader lines)
        {
            if (lines == null)
            {
                throw new ArgumentNullException(nameof(lines));
            }
            ReservedSpace = Part("ReservedSpace", new PropertyReservedSpace());
            lines.Attach(this);
        }

        public PropertyReservedSpace ReservedSpace { get; }
    }

    public class TableLineData : TableLine
    {
        public TableLineData(TableLinesData lines)
        {
            if (lines == null)
            {
                throw new ArgumentNullException(nameof(lines));
            }
            lines.Attach(this);
        }
    }

    public class TableLineFooter : TableLine
    {
        public TableLineFooter(TableLinesFooter lines)
        {
            if (lines == null)
            {
                throw new ArgumentNullException(nameof(lines));
            }
            ReservedSpace = Part("ReservedSpace", new PropertyReservedSpace());
            lines.Attach(this);
        }

        public PropertyReservedSpace ReservedSpace { get; }
    }

    /// <summary>Base of the fields in a table line.</summary>
    public abstract class TableField : LlDomItem
    {
        internal TableField(Fields fields, int index)
        {
            if (fields == null)
            {
                throw new ArgumentNullException(nameof(fields));
            }
            if (index < -1 || index > fields.Count)
            {
                throw new ArgumentOutOfRangeException(nameof(index));
            }
            Filling = Part("Filling", new PropertyFilling());
            fields.Attach(this, index);
        }

        public string Name { get => Get("Name"); set => Set("Name", value); }

        public string Condition { get => Get("Condition"); set => Set("Condition", value); }

        public string Width { get => Get("Width"); set => Set("Width", value); }

        public PropertyFilling Filling { get; }
    }

    public class TableFieldRtf : TableField
    {
        public TableFieldRtf(Fields fields)
            : base(fields, -1)
        {
            Frame = Part("Frame", new PropertyFrame());
        }

        /// <summary>Inserts the field at index.</summary>
        public TableFieldRtf(Fields fields, int index)
            : base(fields, index >= 0 ? index : throw new ArgumentOutOfRangeException(nameof(index)))
        {
            Frame = Part("Frame", new PropertyFrame());
        }

        public string Contents { get => Get("Contents"); set => Set("Contents", value); }

        public PropertyFrame Frame { get; }
    }

    public class TableFieldText : TableField
    {
        public TableFieldText(Fields fields)
            : base(fields, -1)
        {
            AlignmentHorizontal = Part("AlignmentHorizontal", new PropertyAlignmentHorizontal());
        }

        public string Contents { get => Get("Contents"); set => Set("Contents", value); }

        public PropertyAlignmentHorizontal AlignmentHorizontal { get; }
    }
}
