/*
 * Describes, as XML-serializable classes, the target screen objects and their animations. A screen
 * holds objects, each with a position, a tab order and a list of animations, and groups nest
 * further objects. The XmlInclude attributes on the two abstract bases let XmlSerializer write and
 * read the concrete subclasses held in ObjectBase and AnimationBase arrays. Apart from enums and
 * flags, every value is kept as text, so numbers and expressions pass through unparsed.
 */
using System.Xml.Serialization;

namespace FTConverter.ObjectsScreen
{
    /// <summary>
    /// An InduSoft Web Studio screen object: its box, tab order and animations.
    /// </summary>
    [XmlInclude(typeof(GroupType))]
    [XmlInclude(typeof(RectangleType))]
    [XmlInclude(typeof(EllipseType))]
    [XmlInclude(typeof(RoundedRectangleType))]
    [XmlInclude(typeof(LineType))]
    [XmlInclude(typeof(OpenPolygonType))]
    [XmlInclude(typeof(ClosedPolygonType))]
    [XmlInclude(typeof(LinkedPictureType))]
    [XmlInclude(typeof(TextType))]
    [XmlInclude(typeof(TextBoxType))]
    [XmlInclude(typeof(ButtonType))]
    [XmlInclude(typeof(RadioButtonType))]
    [XmlInclude(typeof(LinkedSymbolType))]
    public abstract class ObjectBase
    {
        public PositionType Position;
        public string TabOrder;
        /// <summary>
        /// In the converted groups of the tests this array has six entries filled by kind: colors
        /// at 0, visibility and position at 1, resize at 2 and fill at 3, with index 4 left null.
        /// </summary>
        public AnimationBase[] AnimationsList;
    }

    public class PositionType
    {
        /// <summary>
        /// Right and bottom hold edges rather than sizes. In the tests, a box at left 10 and top 20
        /// that is 30 wide and 40 high comes out as 10 20 40 60.
        /// </summary>
        public string left;
        public string top;
        public string right;
        public string bottom;
    }

    [XmlInclude(typeof(TextDataLinkType))]
    [XmlInclude(typeof(CommandType))]
    [XmlInclude(typeof(ColorsType))]
    [XmlInclude(typeof(VisibilityPositionType))]
    [XmlInclude(typeof(ResizeType))]
    [XmlInclude(typeof(BargraphType))]
    public abstract class AnimationBase
    {
    }

    public class SymbolType : ObjectBase
    {
        /// <summary>
        /// Child objects of a symbol or group. As ObjectBase elements, any type in the XmlInclude
        /// list can appear here, including nested groups.
        /// </summary>
        public ObjectBase[] ObjectsList;
    }

    public class GroupType : SymbolType
    {
    }

    public class RectangleType : ObjectBase
    {
        /// <summary>
        /// Holds a BorderType and is written as a Border element. The tests cast it straight to
        /// BorderType to read its style.
        /// </summary>
        [XmlElement("Border", typeof(BorderType))]
        public object Item;
        public ColorExType Background;
        public string Caption;
    }

    public class EllipseType : RectangleType
    {
    }

    public class RoundedRectangleType : RectangleType
    {
    }

    public class BorderType
    {
        public BorderTypeStyle Style;
        /// <summary>
        /// XmlSerializer writes Style only when this flag is true, so setting Style alone leaves it
        /// out of the output.
        /// </summary>
        [XmlIgnore]
        public bool StyleSpecified;
    }

    public enum BorderTypeStyle
    {
        NoLine,
        Solid
    }

    public class ColorExType
    {
        public ColorExTypeStyle Style;
    }

    public enum ColorExTypeStyle
    {
        None,
        Solid
    }

    /// <summary>
    /// A line or polygon through Points ("x1 y1 x2 y2 …").
    /// </summary>
    public class LineType : ObjectBase
    {
        [XmlElement("Border", typeof(BorderType))]
        public object Item;
        public string Points;
    }

    public class OpenPolygonType : LineType
    {
    }

    public class ClosedPolygonType : LineType
    {
        /// <summary>
        /// Only the closed polygon carries a background fill; an open polygon has just its border
        /// and points.
        /// </summary>
        public ColorExType Background;
    }

    public class LinkedPictureType : ObjectBase
    {
        public string FileName;
    }

    public class TextType : ObjectBase
    {
        public string Caption;
    }

    public class TextBoxType : ObjectBase
    {
        public string TagExpression;
    }

    public class ButtonType : ObjectBase
    {
        public string Caption;
    }

    public class RadioButtonType : ObjectBase
    {
        public string Caption;
        public string TagExpression;
        public string TrueValue;
    }

    public class LinkedSymbolType : ObjectBase
    {
        public string SymbolName;
        public string Parameters;
    }

    /// <summary>
    /// The screen that the objects are placed on.
    /// </summary>
    public class Screen
    {
        public string WhileOpenScript;
    }

    public class TextDataLinkType : AnimationBase
    {
        /// <summary>
        /// Each bool here has a paired Specified flag, and a value appears in the XML only when its
        /// flag is true.
        /// </summary>
        public string TagExpression;
        public bool AutoSize;
        [XmlIgnore]
        public bool AutoSizeSpecified;
        public bool InputEnabled;
        [XmlIgnore]
        public bool InputEnabledSpecified;
        public OutputFormatType Format;
        [XmlIgnore]
        public bool FormatSpecified;
        public string Min;
        public string Max;
    }

    public enum OutputFormatType
    {
        Auto,
        Decimal,
        Hexadecimal,
        Binary
    }

    public class CommandType : AnimationBase
    {
        public bool EnableFocus;
        [XmlIgnore]
        public bool EnableFocusSpecified;
        public bool Release;
        [XmlIgnore]
        public bool ReleaseSpecified;
        public bool Beep;
        [XmlIgnore]
        public bool BeepSpecified;
        public bool GestureEnable;
        [XmlIgnore]
        public bool GestureEnableSpecified;
        public bool GestureInertia;
        [XmlIgnore]
        public bool GestureInertiaSpecified;
        public string Security;
        public CommandEventType OnDown;
        public CommandEventType OnUp;
        public CommandEventType OnWhile;
    }

    public class CommandEventType
    {
        /// <summary>
        /// Tells what Item holds. In the tests, a tag action holds a tag such as $P_Pump,
        /// OpenScreen holds a screen name, and VBScript holds script text.
        /// </summary>
        public ItemChoiceType ItemElementName;
        public string Item;
    }

    public enum ItemChoiceType
    {
        BuiltInScript,
        VBScript,
        OpenScreen,
        CloseScreen,
        SetTag,
        ResetTag,
        ToggleTag
    }

    public class ColorsType : AnimationBase
    {
        public string TagExpression;
        public ColorChangeType[] Colors;
    }

    public class ColorChangeType
    {
        public string Value;
        public string Color;
    }

    public class VisibilityPositionType : AnimationBase
    {
        /// <summary>
        /// An expression in text form. The tests show the negated form NOT (...) when the source
        /// object is shown on a false condition.
        /// </summary>
        public string Visibility;
        public RangeType Horizontal;
        public RangeType Vertical;
        /// <summary>
        /// Has no Specified flag, so it is always written. True marks the horizontal range as
        /// coming from a slider.
        /// </summary>
        public bool Slider;
    }

    public class ResizeType : AnimationBase
    {
        public RangeType Width;
        public RangeType Height;
    }

    /// <summary>
    /// Any range may be null when that direction or size has no animation.
    /// </summary>
    public class RangeType
    {
        public string TagExpression;
        public string Min;
        public string Max;
        public string Offset;
    }

    public class BargraphType : AnimationBase
    {
        public string TagExpression;
        public string Min;
        public string Max;
        public string Direction;
    }
}
