// Stand-in for the List & Label 20 DOM, with only the members the program calls,
// storing templates in its own plain XML format.
using System;
using System.Globalization;

namespace combit.ListLabel20.Dom
{
    /// <summary>Base of the objects in ProjectList.Objects.</summary>
    public abstract class LlDomObject : LlDomItem
    {
        internal LlDomObject(Objects objects)
        {
            if (objects == null)
            {
                throw new ArgumentNullException(nameof(objects));
            }
            Position = Part("Position", new PropertyPosition());
            Filling = Part("Filling", new PropertyFilling());
            objects.Attach(this);
        }

        public string Name { get => Get("Name"); set => Set("Name", value); }

        public string Condition { get => Get("Condition"); set => Set("Condition", value); }

        /// <summary>Id of the layer the object is on (the LayerId of a Layer); 0 when not set.</summary>
        public int LayerId
        {
            get
            {
                int id;
                return int.TryParse(Get("LayerId"), NumberStyles.Integer, CultureInfo.InvariantCulture, out id) ? id : 0;
            }
            set
            {
                Set("LayerId", value.ToString(CultureInfo.InvariantCulture));
            }
        }

        public PropertyPosition Position { get; }

        public PropertyFilling Filling { get; }
    }

    public class ObjectReportContainer : LlDomObject
    {
        public ObjectReportContainer(Objects objects)
            : base(objects)
        {
            DefaultFont = Part("DefaultFont", new PropertyFont());
            SubItems = Part("SubItems", new SubItems());
        }

        public PropertyFont DefaultFont { get; }

        public SubItems SubItems { get; }
    }

    public class ObjectText : LlDomObject
    {
        public ObjectText(Objects objects)
            : base(objects)
        {
            Paragraphs = Part("Paragraphs", new Paragraphs());
        }

        public Paragraphs Paragraphs { get; }
    }

    public class Paragraph : LlDomItem
    {
        public Paragraph(Paragraphs paragraphs)
        {
            if (paragraphs == null)
            {
                throw new ArgumentNullException(nameof(paragraphs));
            }
            Font = Part("Font", new PropertyFont());
            paragraphs.Attach(this);
        }

        public string Contents { get => Get("Contents"); set => Set("Contents", value); }

        public PropertyFont Font { get; }
    }

    public class Layer : LlDomItem
    {
        /// <summary>Appends a layer with the next free LayerId ("1" in a project without layers).</summary>
        public Layer(Layers layers)
        {
            if (layers == null)
            {
                throw new ArgumentNullException(nameof(layers));
            }
            var next = 1;
            foreach (var layer in layers)
            {
                int id;
                if (int.TryParse(layer.LayerId, NumberStyles.Integer, CultureInfo.InvariantCulture, out id) && id >= next)
                {
                    next = id + 1;
                }
            }
            LayerId = next.ToString(CultureInfo.InvariantCulture);
            layers.Attach(this);
        }

        public string Name { get => Get("Name"); set => Set("Name", value); }

        public string Visible { get => Get("Visible"); set => Set("Visible", value); }

        public string Condition { get => Get("Condition"); set => Set("Condition", value); }

        public string Color { get => Get("Color"); set => Set("Color", value); }

        public string LayerId { get => Get("LayerId"); set => Set("LayerId", value); }
    }
}
