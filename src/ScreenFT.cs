/*
 * Holds the parsed source display objects as plain classes with string fields. Each object has a
 * kind in typeObject, a box given by left, top, width and height, named connections to tag
 * expressions, animations and optional states. Groups nest further objects, and the conversion
 * reads these instances to build the XML screen classes. Collection and sub-object fields start
 * out created, so a new object has empty lists rather than null ones; the members of Animations
 * and Button.action are the exceptions and stay null until set.
 */
using System.Collections.Generic;

namespace FTConverter.ScreenFT
{
    /// <summary>
    /// The attributes that every FactoryTalk display object carries. typeObject names its kind.
    /// </summary>
    public class Base
    {
        /// <summary>
        /// Appears in log messages: the tests find the button name B in a logged line.
        /// </summary>
        public string name;
        public string typeObject;
        public string left;
        public string top;
        /// <summary>
        /// Width and height are sizes; the converted box adds them to left and top.
        /// </summary>
        public string width;
        public string height;
        public string lineStyle;
        public string backStyle;
        public string caption;
        /// <summary>
        /// Named links such as Value, Handshake, Ramp or Limit, each to an expression whose tags
        /// are in braces, like {Run}. The tests show that the name decides which role the tag
        /// plays.
        /// </summary>
        public Connections connections = new Connections();
        public Animations animations = new Animations();
        /// <summary>
        /// Ordered states of multi-position buttons and indicators. The order sets the cycle of a
        /// maintained or multistate button, and in the tests a press writes the second state.
        /// </summary>
        public List<State> states = new List<State>();
    }

    public class Connections
    {
        public List<Connection> connection = new List<Connection>();
    }

    public class Connection
    {
        public string name;
        public string expression;
    }

    public class State
    {
        /// <summary>
        /// Compared against the tag as text, as in If $V = 0. For an indicator, the caption becomes
        /// the label of that state's rectangle.
        /// </summary>
        public string value;
        public string caption;
    }

    public class Group : Base
    {
        public List<Base> objects = new List<Base>();
    }

    /// <summary>
    /// Also the Panel, StringDisplay, NumericDisplay and TimeAndDateDisplay objects.
    /// </summary>
    public class Rectangle : Base
    {
    }

    public class Ellipse : Rectangle
    {
    }

    public class RoundedRectangle : Rectangle
    {
    }

    public class Line : Base
    {
        public string line;
    }

    public class Polygon : Base
    {
        public string path;
    }

    /// <summary>
    /// Also the Freehand object.
    /// </summary>
    public class Polyline : Polygon
    {
    }

    public class Arc : Polyline
    {
        public string startAngle;
        public string endAngle;
        /// <summary>
        /// Created with the arc, so its scale fields can be set without first making a Transform.
        /// </summary>
        public Transform transform = new Transform();
    }

    public class Wedge : Arc
    {
    }

    public class Transform
    {
        public string scaleWidth;
        public string scaleHeight;
    }

    /// <summary>
    /// Also the NumericDisplaySE, StringInputEnable and NumericInputEnable objects.
    /// </summary>
    public class Text : Base
    {
        /// <summary>
        /// All three parts exist on every Text object, whichever of the listed kinds it stands for.
        /// Fields the kind does not use stay null.
        /// </summary>
        public StringInputEnable stringInputEnable = new StringInputEnable();
        public NumericInputEnable numericInputEnable = new NumericInputEnable();
        public NumericDisplaySE numericDisplaySE = new NumericDisplaySE();
    }

    public class StringInputEnable
    {
        public string numberOfInputCharacters;
    }

    public class NumericInputEnable
    {
        public string useVariableMinMax;
        public string minValue;
        public string maxValue;
    }

    public class NumericDisplaySE
    {
        public string format;
        public string fieldLength;
    }

    public class Image : Base
    {
        public string imageName;
    }

    public class StringInput : Base
    {
    }

    public class NumericInput : Base
    {
    }

    public class Button : Base
    {
        /// <summary>
        /// Left null when the button has no simple action; the tests show the command block is then
        /// converted instead.
        /// </summary>
        public Action action;
        public Command command = new Command();
    }

    public class Action
    {
        public string type;
        public string tag;
    }

    public class Command
    {
        /// <summary>
        /// Source command lines such as Set {A} 1, Display Main or Toggle {B}. In the tests they
        /// become the press, release and repeat scripts of the converted button.
        /// </summary>
        public string pressAction;
        public string releaseAction;
        public string repeatAction;
    }

    public class GotoButton : Base
    {
        /// <summary>
        /// Text that must read as a boolean, such as true or False. Other text, such as yes, is
        /// logged as an invalid attribute, and no press action is made.
        /// </summary>
        public string audio;
        public string display;
        public string parameterType;
        public string parameterFile;
        /// <summary>
        /// Comma-separated values. Empty entries are skipped, so A,,B becomes the parameters #1:A
        /// #2:B.
        /// </summary>
        public string parameterList;
        /// <summary>
        /// Text true or false. When true, the display comes from the Display Name connection
        /// instead of the display field.
        /// </summary>
        public string UseVariableDisplay;
    }

    public class CloseButton : Base
    {
        public string audio;
    }

    public class ReturnToButton : Base
    {
        public string audio;
    }

    public class PrintButton : Base
    {
    }

    public class KeyButton : Base
    {
    }

    public class ShutdownButton : Base
    {
    }

    public class Gauge : Base
    {
    }

    public class RampButton : Base
    {
        public string audio;
        /// <summary>
        /// Either up or down; it chooses whether the value is raised or lowered towards the limit.
        /// </summary>
        public string rampType;
        /// <summary>
        /// When true, the step comes from the Ramp connection, otherwise from rampValue.
        /// useVariableLimit does the same for the Limit connection and limitValue.
        /// </summary>
        public string useVariableRamp;
        public string rampValue;
        public string useVariableLimit;
        public string limitValue;
    }

    public class InterlockedButton : Base
    {
        /// <summary>
        /// Becomes the radio button's TrueValue.
        /// </summary>
        public string value;
    }

    public class MomentaryButton : Base
    {
        /// <summary>
        /// For normallyOpen, the tests show release calls $Wait with holdTime before writing the
        /// first state back.
        /// </summary>
        public string buttonAction;
        public string holdTime;
    }

    public class MaintainedButton : Base
    {
    }

    public class LatchedButton : Base
    {
    }

    public class MultistateButton : Base
    {
    }

    public class MultistateIndicator : Base
    {
    }

    public class BarGraph : Base
    {
        public string minValue;
        public string maxValue;
        public string fillDirection;
    }

    public class Scale : Base
    {
        public string majorTicks;
    }

    /// <summary>
    /// A group's animations. Each is null when the group has no such animation.
    /// </summary>
    public class Animations
    {
        public AnimateColor animateColor;
        public AnimateVisibility animateVisibility;
        public AnimateRange animateHorizontalPosition;
        public AnimateRange animateVerticalPosition;
        public AnimateRange animateHorizontalSlider;
        public AnimateRange animateVerticalSlider;
        public AnimateRange animateWidth;
        public AnimateRange animateHeight;
        public AnimateRange animateFill;
    }

    public class AnimateColor
    {
        public string expression;
        public List<ColorEntry> color = new List<ColorEntry>();
    }

    public class ColorEntry
    {
        public string value;
        public string backColor1;
    }

    public class AnimateVisibility
    {
        public string expression;
        /// <summary>
        /// Either visible or invisible; invisible makes the conversion negate the expression.
        /// </summary>
        public string expressionTrueState;
    }

    /// <summary>
    /// The position, slider, size and fill animations: an expression over a range.
    /// </summary>
    public class AnimateRange
    {
        public string expression;
        public string minValue;
        public string maxValue;
        public string offset;
        /// <summary>
        /// The tests set it on every range, but only the fill animation has a Direction to carry
        /// it.
        /// </summary>
        public string fillDirection;
    }
}
