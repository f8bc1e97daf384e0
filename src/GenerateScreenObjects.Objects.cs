/*
 * Fills target screen objects from FactoryTalk ScreenFT objects. Each public Generate method
 * receives a ready-made ObjectBase and casts it to the concrete type it expects, so the caller
 * must pass an object of that type. Most conversions run in a try block. It first records the
 * object's name in FtGlobal.currentObjectGenerating, and on any exception it writes one log line
 * with FtGlobal.currentFileGenerating instead of throwing, which leaves the object partly filled.
 * Shared helpers compute the Position from a box or a point list, set border and fill, and attach
 * a command or data-link animation by ref into a fresh one-slot AnimationsList. Buttons with
 * states become a SymbolType that holds one rectangle per state.
 */
using System;
using System.Linq;

namespace FTConverter.ObjectsScreen
{
    public partial class GenerateScreenObjects
    {
        #region Shapes
        /// <summary>
        /// Generate Rectangle
        /// </summary>
        public void GenerateScreenRectangle(ref ObjectBase objectScreen, FactoryTalkParser facTalkParser, ScreenFT.Rectangle rectangle)
        {
            // GenerateBoxShape casts to RectangleType only after SetBox, so a target of another
            // type still gets its Position and then only logs the failed cast.
            GenerateBoxShape(objectScreen, rectangle, "Generate Rectangle");
        }

        /// <summary>
        /// Generate Ellipse
        /// </summary>
        public void GenerateScreenEllipse(ref ObjectBase objectScreen, FactoryTalkParser facTalkParser, ScreenFT.Ellipse ellipse)
        {
            // The ellipse goes through the same RectangleType casts as a rectangle, so its target
            // object must be a RectangleType or derive from it.
            GenerateBoxShape(objectScreen, ellipse, "Generate Ellipse");
        }

        /// <summary>
        /// Generate Rounded Rectangle
        /// </summary>
        public void GenerateScreenRoundedRectangle(ref ObjectBase objectScreen, FactoryTalkParser facTalkParser, ScreenFT.RoundedRectangle roundedRectangle)
        {
            GenerateBoxShape(objectScreen, roundedRectangle, "Generate Rounded Rectangle");
        }

        /// <summary>
        /// Generate Line
        /// </summary>
        public void GenerateScreenLine(ref ObjectBase objectScreen, FactoryTalkParser facTalkParser, ScreenFT.Line line)
        {
            // A Line's points come from its line field, which SetPoints reads as space-separated x
            // y pairs.
            GeneratePointShape(objectScreen, line, line.line, "Generate Line");
        }

        /// <summary>
        /// Generate Polyline
        /// </summary>
        public void GenerateScreenPolyline(ref ObjectBase objectScreen, FactoryTalkParser facTalkParser, ScreenFT.Polyline polyline)
        {
            // A Polyline's path is the same kind of coordinate list; SetPoints derives the
            // Position from its extent.
            GeneratePointShape(objectScreen, polyline, polyline.path, "Generate Polyline");
        }

        /// <summary>
        /// Generate Polygon
        /// </summary>
        public void GenerateScreenPolygon(ref ObjectBase objectScreen, FactoryTalkParser facTalkParser, ScreenFT.Polygon polygon)
        {
            // The helper casts the target to LineType and this method then casts it to
            // ClosedPolygonType, so the target must pass both casts. This second cast and Fill run
            // outside any try, so a failure here reaches the caller instead of the log.
            GeneratePointShape(objectScreen, polygon, polygon.path, "Generate Polygon");
            ((ClosedPolygonType)objectScreen).Background = Fill(polygon.backStyle);
        }

        /// <summary>
        /// Generate Image
        /// </summary>
        public void GenerateScreenImage(ref ObjectBase objectScreen, FactoryTalkParser facTalkParser, ScreenFT.Image image)
        {
            try
            {
                FtGlobal.currentObjectGenerating = image.name;
                // SetBox runs before the cast, so a target that is not a LinkedPictureType keeps
                // its Position and loses only the FileName.
                SetBox(objectScreen, image);
                ((LinkedPictureType)objectScreen).FileName = image.imageName;
            }
            catch
            {
                FtGlobal.Log(FtGlobal.currentFileGenerating, "Generate Image", "Invalid attribute", image.name);
            }
        }
        #endregion

        #region Texts
        /// <summary>
        /// Generate Text
        /// </summary>
        public void GenerateText(ref ObjectBase objectScreen, FactoryTalkParser facTalkParser, ScreenFT.Text text)
        {
            // The helper sets the border from lineStyle and the fill from backStyle. The next line
            // then forces the border to none, so a Text shows no frame whatever its lineStyle.
            // Both assignments and AnalyzeCaption run outside the helper's try.
            GenerateBoxShape(objectScreen, text, "Generate Text");
            ((RectangleType)objectScreen).Item = Border("none");
            ((RectangleType)objectScreen).Caption = AnalyzeCaption(text.caption);
        }

        /// <summary>
        /// Generate Numeric Display
        /// </summary>
        public void GenerateScreenNumericDisplaySE(ref ObjectBase objectScreen, FactoryTalkParser facTalkParser, ScreenFT.Text text)
        {
            // A numeric display and an enabled text input (the method below) take the same path
            // and differ only in the label written to the log.
            GenerateDataLinkText(objectScreen, facTalkParser, text, "Generate Numeric Display");
        }

        /// <summary>
        /// Generate String or Numeric Input Enable
        /// </summary>
        public void GenerateTextInput(ref ObjectBase objectScreen, FactoryTalkParser facTalkParser, ScreenFT.Text text)
        {
            GenerateDataLinkText(objectScreen, facTalkParser, text, "Generate Text Input");
        }

        /// <summary>
        /// Generate String Input
        /// </summary>
        public void GenerateScreenStringInput(ref ObjectBase objectScreen, FactoryTalkParser facTalkParser, ScreenFT.StringInput input)
        {
            // String and numeric inputs are converted identically and differ only in their log
            // label.
            GenerateTextBox(objectScreen, input, "Generate String Input");
        }

        /// <summary>
        /// Generate Numeric Input
        /// </summary>
        public void GenerateScreenNumericInput(ref ObjectBase objectScreen, FactoryTalkParser facTalkParser, ScreenFT.NumericInput input)
        {
            GenerateTextBox(objectScreen, input, "Generate Numeric Input");
        }

        /// <summary>
        /// Generate Bar Graph
        /// </summary>
        public void GenerateScreenBarGraph(ref ObjectBase objectScreen, FactoryTalkParser facTalkParser, ScreenFT.BarGraph barGraph)
        {
            // Box, border and fill come first, inside the helper's try; the next two lines run
            // outside it.
            GenerateBoxShape(objectScreen, barGraph, "Generate Bar Graph");
            // The list is replaced with one slot, so only the bargraph remains. minValue, maxValue
            // and fillDirection pass through as strings, and only the Value connection's
            // expression is converted.
            objectScreen.AnimationsList = new AnimationBase[1];
            objectScreen.AnimationsList[0] = Bargraph(ConnectionExpression(barGraph, "Value"), barGraph.minValue, barGraph.maxValue, barGraph.fillDirection);
        }

        /// <summary>
        /// Generate Gauge
        /// </summary>
        public void GenerateScreenGauge(ref ObjectBase objectScreen, FactoryTalkParser facTalkParser, ScreenFT.Gauge gauge)
        {
            // Becomes a LinkedSymbolType named after the gauge's typeObject, with each connection
            // passed as a parameter. Only the box, typeObject and connections are read.
            GenerateLinkedSymbol(objectScreen, gauge, "Generate Gauge");
        }

        /// <summary>
        /// Generate Scale: a group of majorTicks ticks (at least 2) spread evenly across its box,
        /// vertical along the width when the box is at least as wide as it is high, else horizontal.
        /// </summary>
        public void GenerateScreenScale(ref ObjectBase objectScreen, FactoryTalkParser facTalkParser, ScreenFT.Scale scale)
        {
            try
            {
                FtGlobal.currentObjectGenerating = scale.name;
                SetBox(objectScreen, scale);
                // These are re-read from the Position strings SetBox just wrote, so right and
                // bottom already include width and height.
                int left = int.Parse(objectScreen.Position.left);
                int top = int.Parse(objectScreen.Position.top);
                int right = int.Parse(objectScreen.Position.right);
                int bottom = int.Parse(objectScreen.Position.bottom);
                // A majorTicks of 0, 1 or any negative value becomes 2, which keeps ticks - 1
                // above zero in the spacing below.
                int ticks = Math.Max(2, int.Parse(scale.majorTicks));

                ((SymbolType)objectScreen).ObjectsList = new ObjectBase[ticks];
                for (int i = 0; i < ticks; i++)
                {
                    // Multiplying before dividing keeps integer rounding from drifting. With left
                    // 0, right 100 and 5 ticks, x = 0, 25, 50, 75, 100, and the last tick always
                    // lands exactly on right.
                    int x = left + i * (right - left) / (ticks - 1);
                    int y = top + i * (bottom - top) / (ticks - 1);
                    LineType tick = new LineType();
                    // A box 100 wide and 20 high draws vertical ticks from top to bottom at each
                    // x; a tall box draws horizontal ticks from left to right at each y. A square
                    // box counts as wide. SetPoints also gives each tick its own Position.
                    if (right - left >= bottom - top)
                        tick.Points = SetPoints(tick, x + " " + top + " " + x + " " + bottom);
                    else
                        tick.Points = SetPoints(tick, left + " " + y + " " + right + " " + y);
                    // Ticks always get a solid border, regardless of the scale's lineStyle.
                    tick.Item = Border("solid");
                    ((SymbolType)objectScreen).ObjectsList[i] = tick;
                }
            }
            catch
            {
                FtGlobal.Log(FtGlobal.currentFileGenerating, "Generate Scale", "Invalid attribute", scale.name);
            }
        }
        #endregion

        #region Buttons
        /// <summary>
        /// Generate Button
        /// </summary>
        public void GenerateScreenButton(ref ObjectBase objectScreen, FactoryTalkParser facTalkParser, ScreenFT.Button button)
        {
            // Button, PrintButton and RampButton share this path; the command fills the single
            // animation slot.
            GenerateCaptionButton(objectScreen, facTalkParser, button, "Generate Button", true);
        }

        /// <summary>
        /// Generate Goto Button
        /// </summary>
        public void GenerateScreenGotoButton(ref ObjectBase objectScreen, FactoryTalkParser facTalkParser, ScreenFT.GotoButton button)
        {
            // Go-to, close and return-to buttons are drawn as rectangles with border and fill
            // before the caption and command are added. The plain Button gets neither border nor
            // fill.
            GenerateRectangleButton(objectScreen, facTalkParser, button, "Generate Goto Button");
        }

        /// <summary>
        /// Generate Close Button
        /// </summary>
        public void GenerateScreenCloseButton(ref ObjectBase objectScreen, FactoryTalkParser facTalkParser, ScreenFT.CloseButton button)
        {
            GenerateRectangleButton(objectScreen, facTalkParser, button, "Generate Close Button");
        }

        /// <summary>
        /// Generate Return To Button
        /// </summary>
        public void GenerateScreenReturnToButton(ref ObjectBase objectScreen, FactoryTalkParser facTalkParser, ScreenFT.ReturnToButton button)
        {
            GenerateRectangleButton(objectScreen, facTalkParser, button, "Generate Return To Button");
        }

        /// <summary>
        /// Generate Print Button
        /// </summary>
        public void GenerateScreenPrintButton(ref ObjectBase objectScreen, FactoryTalkParser facTalkParser, ScreenFT.PrintButton button)
        {
            GenerateCaptionButton(objectScreen, facTalkParser, button, "Generate Print Button", true);
        }

        /// <summary>
        /// Generate Ramp Button
        /// </summary>
        public void GenerateScreenRampButton(ref ObjectBase objectScreen, FactoryTalkParser facTalkParser, ScreenFT.RampButton button)
        {
            GenerateCaptionButton(objectScreen, facTalkParser, button, "Generate Ramp Button", true);
        }

        /// <summary>
        /// Generate Key Button: the command conversion has no key-button case, so it gets no command.
        /// </summary>
        public void GenerateScreenKeyButton(ref ObjectBase objectScreen, FactoryTalkParser facTalkParser, ScreenFT.KeyButton button)
        {
            // With withCommand false, the helper leaves AnimationsList as the caller set it.
            GenerateCaptionButton(objectScreen, facTalkParser, button, "Generate Key Button", false);
        }

        /// <summary>
        /// Generate Interlocked Button
        /// </summary>
        public void GenerateScreenInterLockedButton(ref ObjectBase objectScreen, FactoryTalkParser facTalkParser, ScreenFT.InterlockedButton button)
        {
            // Becomes a RadioButtonType. The Value connection's converted expression is its tag,
            // and TrueValue is the button's own value, copied as written without conversion.
            try
            {
                FtGlobal.currentObjectGenerating = button.name;
                SetBox(objectScreen, button);
                ((RadioButtonType)objectScreen).Caption = AnalyzeCaption(button.caption);
                ((RadioButtonType)objectScreen).TagExpression = ConvertExpression(ConnectionExpression(button, "Value"));
                ((RadioButtonType)objectScreen).TrueValue = button.value;
            }
            catch
            {
                FtGlobal.Log(FtGlobal.currentFileGenerating, "Generate Interlocked Button", "Invalid attribute", button.name);
            }
        }

        /// <summary>
        /// Generate Shutdown Button
        /// </summary>
        public void GenerateScreenShutdownButton(ref ObjectBase objectScreen, FactoryTalkParser facTalkParser, ScreenFT.ShutdownButton button)
        {
            // Converted like the gauge: a linked symbol named after its typeObject, with no
            // command attached.
            GenerateLinkedSymbol(objectScreen, button, "Generate Shutdown Button");
        }

        /// <summary>
        /// Generate Momentary Button
        /// </summary>
        public void GenerateScreenMomentaryButton(ref ObjectBase objectScreen, FactoryTalkParser facTalkParser, ScreenFT.MomentaryButton button)
        {
            // The button gets a command but no press script, so the OnDown produced by the command
            // generator is kept.
            GenerateStateGroup(objectScreen, facTalkParser, button, "Generate Momentary Button", true, null);
        }

        /// <summary>
        /// Generate Maintained Button: each press moves the value to the next state.
        /// </summary>
        public void GenerateScreenMaintainedButton(ref ObjectBase objectScreen, FactoryTalkParser facTalkParser, ScreenFT.MaintainedButton button)
        {
            // The script is passed as a lambda so that it is built only after SetCommand has
            // created the command slot it is written into.
            GenerateStateGroup(objectScreen, facTalkParser, button, "Generate Maintained Button", true, () => NextStateScript(button));
        }

        /// <summary>
        /// Generate Latched Button: a press sets the value to 1, and the screen resets it to 0 while
        /// the handshake holds.
        /// </summary>
        public void GenerateScreenLatchedButton(ref ObjectBase objectScreen, Screen data, FactoryTalkParser facTalkParser, ScreenFT.LatchedButton button)
        {
            // Only this generator takes the Screen, which the lambda below captures so it can add
            // to WhileOpenScript. Note that data comes before facTalkParser in its parameters.
            GenerateStateGroup(objectScreen, facTalkParser, button, "Generate Latched Button", true, () =>
            {
                string value = ConvertExpression(ConnectionExpression(button, "Value"), true);
                string handshake = ConnectionExpression(button, "Handshake");
                // Without a Handshake connection, nothing is appended and no reset script is
                // added. Each latched button that has a handshake appends its own If block, so
                // several buttons add several blocks.
                if (handshake != null)
                    data.WhileOpenScript += "If " + ConvertExpression(handshake, true) + " Then\n     " + value + " = 0\nEnd If\n";
                // Replaces the command's OnDown script with a plain assignment of 1.
                return value + " = 1";
            });
        }

        /// <summary>
        /// Generate Multistate Button: each press moves the value to the next state.
        /// </summary>
        public void GenerateScreenMultistateButton(ref ObjectBase objectScreen, FactoryTalkParser facTalkParser, ScreenFT.MultistateButton button)
        {
            // Same stepping script as the maintained button; see NextStateScript for the order of
            // the states.
            GenerateStateGroup(objectScreen, facTalkParser, button, "Generate Multistate Button", true, () => NextStateScript(button));
        }

        /// <summary>
        /// Generate Multistate Indicator
        /// </summary>
        public void GenerateScreenMultistateIndicator(ref ObjectBase objectScreen, FactoryTalkParser facTalkParser, ScreenFT.MultistateIndicator indicator)
        {
            // An indicator gets only the state rectangles: no command and no press script.
            GenerateStateGroup(objectScreen, facTalkParser, indicator, "Generate Multistate Indicator", false, null);
        }
        #endregion

        #region Group Animations
        /// <summary>
        /// Generate Animation Colors: the expression and one colour per value.
        /// </summary>
        public void GenerateScreenAnimationColors(ref AnimationBase animation, ScreenFT.Base group, FactoryTalkParser facTalkParser, ObjectBase symbol)
        {
            try
            {
                FtGlobal.currentObjectGenerating = group.name;
                ColorsType colors = new ColorsType();
                colors.TagExpression = ConvertExpression(group.animations.animateColor.expression);
                // Each FactoryTalk colour entry becomes one value and colour pair; only backColor1
                // is read. A null colour list throws, and the exception is logged.
                colors.Colors = group.animations.animateColor.color.Select(c => new ColorChangeType { Value = c.value, Color = c.backColor1 }).ToArray();
                // The slot is assigned last, so on any exception it keeps whatever the caller
                // passed in.
                animation = colors;
            }
            catch
            {
                FtGlobal.Log(FtGlobal.currentFileGenerating, "Generate Animation Colors", "Invalid attribute", group.name);
            }
        }

        /// <summary>
        /// Generate Animation Visibility and Position: the visibility, and the horizontal and vertical
        /// ranges from a slider if set, else from a position animation.
        /// </summary>
        public void GenerateScreenAnimationVisibilityPosition(ref AnimationBase animation, ScreenFT.Base group, FactoryTalkParser facTalkParser)
        {
            try
            {
                FtGlobal.currentObjectGenerating = group.name;
                ScreenFT.Animations animations = group.animations;
                VisibilityPositionType visibility = new VisibilityPositionType();
                if (animations.animateVisibility != null)
                {
                    // An "invisible" true state is wrapped as NOT (...) before conversion, so
                    // "{Tank\Visible}" becomes "NOT ({Tank\Visible})", which is true exactly when
                    // the object should show. Without a visibility animation, Visibility stays
                    // unset.
                    if (animations.animateVisibility.expressionTrueState == "invisible")
                        visibility.Visibility = ConvertExpression("NOT (" + animations.animateVisibility.expression + ")");
                    else
                        visibility.Visibility = ConvertExpression(animations.animateVisibility.expression);
                }
                // A slider wins over a position animation on the same axis. With neither, Range
                // returns null and the axis stays empty.
                visibility.Horizontal = Range(animations.animateHorizontalSlider ?? animations.animateHorizontalPosition);
                visibility.Vertical = Range(animations.animateVerticalSlider ?? animations.animateVerticalPosition);
                // Slider is true if either axis took its range from a slider, even when the other
                // axis used a position animation.
                visibility.Slider = animations.animateHorizontalSlider != null || animations.animateVerticalSlider != null;
                animation = visibility;
            }
            catch
            {
                FtGlobal.Log(FtGlobal.currentFileGenerating, "Generate Animation Visibility Position", "Invalid attribute", group.name);
            }
        }

        /// <summary>
        /// Generate Animation Width: the width range of the Resize dynamic in the slot.
        /// </summary>
        public void GenerateScreenAnimationWidth(ref AnimationBase animation, ScreenFT.Base group, FactoryTalkParser facTalkParser)
        {
            try
            {
                FtGlobal.currentObjectGenerating = group.name;
                // An existing ResizeType in the slot is reused, so the width and height animations
                // merge into one Resize dynamic whichever runs first. Any other value in the slot
                // is replaced.
                ResizeType resize = animation as ResizeType ?? new ResizeType();
                resize.Width = Range(group.animations.animateWidth);
                animation = resize;
            }
            catch
            {
                FtGlobal.Log(FtGlobal.currentFileGenerating, "Generate Animation Width", "Invalid attribute", group.name);
            }
        }

        /// <summary>
        /// Generate Animation Height: the height range of the Resize dynamic in the slot.
        /// </summary>
        public void GenerateScreenAnimationHeight(ref AnimationBase animation, ScreenFT.Base group, FactoryTalkParser facTalkParser)
        {
            try
            {
                FtGlobal.currentObjectGenerating = group.name;
                // Shares the Resize dynamic with the width method above.
                ResizeType resize = animation as ResizeType ?? new ResizeType();
                resize.Height = Range(group.animations.animateHeight);
                animation = resize;
            }
            catch
            {
                FtGlobal.Log(FtGlobal.currentFileGenerating, "Generate Animation Height", "Invalid attribute", group.name);
            }
        }

        /// <summary>
        /// Generate Animation Fill
        /// </summary>
        public void GenerateScreenAnimationFill(ref AnimationBase animation, ScreenFT.Base group, FactoryTalkParser facTalkParser)
        {
            try
            {
                FtGlobal.currentObjectGenerating = group.name;
                ScreenFT.AnimateRange fill = group.animations.animateFill;
                // Uses the same bargraph as the Bar Graph object, but takes the fill animation's
                // own expression instead of a connection.
                animation = Bargraph(fill.expression, fill.minValue, fill.maxValue, fill.fillDirection);
            }
            catch
            {
                FtGlobal.Log(FtGlobal.currentFileGenerating, "Generate Animation Fill", "Invalid attribute", group.name);
            }
        }
        #endregion

        #region Common Methods
        /// <summary>
        /// Converts a FT command in a VBScript statement: Set, Toggle and Display, else an expression.
        /// </summary>
        public string ConvertCommand(string command)
        {
            // Null and empty commands come back unchanged, with no conversion.
            if (String.IsNullOrEmpty(command))
                return command;

            // Splits the command into the keyword and the rest: "Set {Tank\Level} 5" gives "Set"
            // and "{Tank\Level} 5". The keyword test below ignores case.
            string[] words = command.Trim().Split(new char[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
            switch (words[0].ToLowerInvariant())
            {
                case "set":
                    // The rest is split at its first space into target and value, so a value that
                    // holds spaces stays whole. Each side is converted separately and joined by "
                    // = ".
                    string[] operands = words[1].Trim().Split(new char[] { ' ' }, 2);
                    return ConvertExpression(operands[0], true) + " = " + ConvertExpression(operands[1], true);
                case "toggle":
                    // The same operand is converted twice, once as the target and once after Not.
                    return ConvertExpression(words[1], true) + " = Not " + ConvertExpression(words[1], true);
                case "display":
                    // The display name is trimmed and quoted as it is, without conversion:
                    // "Display Overview" gives $Open("Overview").
                    return "$Open(\"" + words[1].Trim() + "\")";
                default:
                    // Any other command is converted whole, its first word included, as one
                    // expression.
                    return ConvertExpression(command, true);
            }
        }

        // Box, border and fill: Rectangle, Ellipse, RoundedRectangle and the rectangle buttons.
        private void GenerateBoxShape(ObjectBase objectScreen, ScreenFT.Base source, string kind)
        {
            try
            {
                FtGlobal.currentObjectGenerating = source.name;
                // Position is set before the casts, so a target of the wrong type keeps its
                // Position and the failure is logged under kind.
                SetBox(objectScreen, source);
                ((RectangleType)objectScreen).Item = Border(source.lineStyle);
                ((RectangleType)objectScreen).Background = Fill(source.backStyle);
            }
            catch
            {
                FtGlobal.Log(FtGlobal.currentFileGenerating, kind, "Invalid attribute", source.name);
            }
        }

        // Points and border: Line, Polyline and Polygon.
        private void GeneratePointShape(ObjectBase objectScreen, ScreenFT.Base source, string points, string kind)
        {
            // The LineType cast on the left is evaluated before SetPoints runs, so a target of the
            // wrong type gets no Position.
            try
            {
                FtGlobal.currentObjectGenerating = source.name;
                ((LineType)objectScreen).Points = SetPoints(objectScreen, points);
                ((LineType)objectScreen).Item = Border(source.lineStyle);
            }
            catch
            {
                FtGlobal.Log(FtGlobal.currentFileGenerating, kind, "Invalid attribute", source.name);
            }
        }

        // Box, then the text data link and the caption it built: displays and enabled inputs.
        private void GenerateDataLinkText(ObjectBase objectScreen, FactoryTalkParser facTalkParser, ScreenFT.Text text, string kind)
        {
            try
            {
                FtGlobal.currentObjectGenerating = text.name;
                SetBox(objectScreen, text);
                // A fresh one-slot list is filled by ref through the array element, so the data
                // link is stored straight into AnimationsList[0]. Any earlier animations are
                // dropped.
                objectScreen.AnimationsList = new AnimationBase[1];
                GenerateScreenAnimationTextDataLink(ref objectScreen.AnimationsList[0], text, facTalkParser);
                ((TextType)objectScreen).Caption = text.caption;
            }
            catch
            {
                FtGlobal.Log(FtGlobal.currentFileGenerating, kind, "Invalid attribute", text.name);
            }
        }

        // Box and the converted value: string and numeric inputs.
        private void GenerateTextBox(ObjectBase objectScreen, ScreenFT.Base input, string kind)
        {
            try
            {
                FtGlobal.currentObjectGenerating = input.name;
                SetBox(objectScreen, input);
                ((TextBoxType)objectScreen).TagExpression = ConvertExpression(ConnectionExpression(input, "Value"));
            }
            catch
            {
                FtGlobal.Log(FtGlobal.currentFileGenerating, kind, "Invalid attribute", input.name);
            }
        }

        // Box, the object's type as the symbol, and "#name:expression " for each connection.
        private void GenerateLinkedSymbol(ObjectBase objectScreen, ScreenFT.Base source, string kind)
        {
            // Parameters is one string of "#name:expression " entries in connection order, each
            // with a trailing space. For example, connections Value and Max give "#Value:a #Max:b
            // ", where a and b are the converted expressions.
            try
            {
                FtGlobal.currentObjectGenerating = source.name;
                SetBox(objectScreen, source);
                ((LinkedSymbolType)objectScreen).SymbolName = source.typeObject;
                ((LinkedSymbolType)objectScreen).Parameters = string.Concat(source.connections.connection.Select(c => "#" + c.name + ":" + ConvertExpression(c.expression) + " "));
            }
            catch
            {
                FtGlobal.Log(FtGlobal.currentFileGenerating, kind, "Invalid attribute", source.name);
            }
        }

        // Box and caption, and the command when withCommand: Button, PrintButton, RampButton, KeyButton.
        private void GenerateCaptionButton(ObjectBase objectScreen, FactoryTalkParser facTalkParser, ScreenFT.Base button, string kind, bool withCommand)
        {
            try
            {
                FtGlobal.currentObjectGenerating = button.name;
                SetBox(objectScreen, button);
                ((ButtonType)objectScreen).Caption = AnalyzeCaption(button.caption);
                if (withCommand)
                    SetCommand(objectScreen, facTalkParser, button);
            }
            catch
            {
                FtGlobal.Log(FtGlobal.currentFileGenerating, kind, "Invalid attribute", button.name);
            }
        }

        // As a rectangle, plus caption and command: GotoButton, CloseButton, ReturnToButton.
        private void GenerateRectangleButton(ObjectBase objectScreen, FactoryTalkParser facTalkParser, ScreenFT.Base button, string kind)
        {
            // The box shape logs its own failures inside its try, but the caption and command
            // below run outside it and throw to the caller.
            GenerateBoxShape(objectScreen, button, kind);
            ((RectangleType)objectScreen).Caption = AnalyzeCaption(button.caption);
            SetCommand(objectScreen, facTalkParser, button);
        }

        // A group of one rectangle per state, each visible while the indicator (else the value)
        // holds that state's value. Buttons also get the command, whose press script pressScript
        // writes when given.
        private void GenerateStateGroup(ObjectBase objectScreen, FactoryTalkParser facTalkParser, ScreenFT.Base source, string kind, bool withCommand, Func<string> pressScript)
        {
            try
            {
                FtGlobal.currentObjectGenerating = source.name;
                SetBox(objectScreen, source);
                // When an Indicator connection is present, it drives the display instead of Value.
                // The same converted expression is used in every state's condition.
                string indicator = ConvertExpression(ConnectionExpression(source, "Indicator") ?? ConnectionExpression(source, "Value"));
                ((SymbolType)objectScreen).ObjectsList = new ObjectBase[source.states.Count];
                for (int i = 0; i < source.states.Count; i++)
                {
                    RectangleType state = new RectangleType { Item = Border("solid"), Background = Fill("solid"), Caption = AnalyzeCaption(source.states[i].caption) };
                    // Every state rectangle gets the whole button's box, so the rectangles lie on
                    // top of one another and only visibility decides which one shows.
                    SetBox(state, source);
                    // The condition is plain concatenation with the state value as written:
                    // indicator X with states 0 and 1 gives "X = 0" and "X = 1".
                    state.AnimationsList = new AnimationBase[] { new VisibilityPositionType { Visibility = indicator + " = " + source.states[i].value } };
                    ((SymbolType)objectScreen).ObjectsList[i] = state;
                }
                if (withCommand)
                    SetCommand(objectScreen, facTalkParser, source);
                // The press script is written into the OnDown of the CommandType that SetCommand
                // placed in slot 0, so it needs withCommand true; every caller that passes a
                // script does so. A different type in that slot fails the cast, and the failure is
                // logged.
                if (pressScript != null)
                    ((CommandType)objectScreen.AnimationsList[0]).OnDown.Item = pressScript();
            }
            catch
            {
                FtGlobal.Log(FtGlobal.currentFileGenerating, kind, "Invalid attribute", source.name);
            }
        }

        // "If V = s0 Then V = s1 ElseIf V = s1 Then V = s2 … Else V = s0 End If" in VBScript.
        private string NextStateScript(ScreenFT.Base button)
        {
            // Converted with the second argument true, the same form ConvertCommand uses for its
            // VBScript statements.
            string value = ConvertExpression(ConnectionExpression(button, "Value"), true);
            string script = string.Empty;
            // States 0, 1 and 2 give "If V = 0 Then V = 1", "ElseIf V = 1 Then V = 2" and "Else V
            // = 0". Each state steps to the next, and any other value, including the last state,
            // goes back to the first.
            for (int i = 0; i < button.states.Count - 1; i++)
                script += (i == 0 ? "If " : "ElseIf ") + value + " = " + button.states[i].value + " Then\n     " + value + " = " + button.states[i + 1].value + "\n";
            return script + "Else\n     " + value + " = " + button.states[0].value + "\nEnd If";
        }

        private void SetCommand(ObjectBase objectScreen, FactoryTalkParser facTalkParser, ScreenFT.Base source)
        {
            // Replaces AnimationsList with a fresh one-slot array, dropping any animation set
            // earlier. The command generator then fills that slot by ref.
            objectScreen.AnimationsList = new AnimationBase[1];
            GenerateScreenAnimationCommand(ref objectScreen.AnimationsList[0], source, facTalkParser);
        }

        // A range animation with its expression converted, or null when there is none.
        private RangeType Range(ScreenFT.AnimateRange range)
        {
            // A null range yields null, which leaves that animation unset.
            if (range == null)
                return null;
            // Only the expression is converted; min, max and offset are copied as strings.
            return new RangeType { TagExpression = ConvertExpression(range.expression), Min = range.minValue, Max = range.maxValue, Offset = range.offset };
        }

        private BargraphType Bargraph(string expression, string min, string max, string direction)
        {
            // As in Range, only the expression is converted.
            return new BargraphType { TagExpression = ConvertExpression(expression), Min = min, Max = max, Direction = direction };
        }

        // The expression of the connection with that name, or null.
        private static string ConnectionExpression(ScreenFT.Base source, string name)
        {
            // Takes the first connection whose name matches exactly, case included.
            ScreenFT.Connection connection = source.connections.connection.Find(c => c.name == name);
            return connection == null ? null : connection.expression;
        }

        // Position: left, top, left + width, top + height.
        private static void SetBox(ObjectBase objectScreen, ScreenFT.Base source)
        {
            // Each field is parsed as an int, so text such as "10.5" throws FormatException, which
            // the callers' try blocks turn into a log line.
            int left = int.Parse(source.left);
            int top = int.Parse(source.top);
            int right = left + int.Parse(source.width);
            int bottom = top + int.Parse(source.height);
            // Left 10, top 10, width 200 and height 120 give left 10, top 10, right 210, bottom
            // 130, stored back as strings.
            objectScreen.Position = new PositionType { left = left.ToString(), top = top.ToString(), right = right.ToString(), bottom = bottom.ToString() };
        }

        // Position from the extent of "x1 y1 x2 y2 …"; returns the numbers joined by single spaces.
        private static string SetPoints(ObjectBase objectScreen, string points)
        {
            // Numbers are split on spaces with empty entries dropped; even positions are x and odd
            // positions are y.
            int[] numbers = points.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries).Select(int.Parse).ToArray();
            int[] x = numbers.Where((n, i) => i % 2 == 0).ToArray();
            int[] y = numbers.Where((n, i) => i % 2 == 1).ToArray();
            // "20 100 60 40 120 40" gives x 20, 60, 120 and y 100, 40, 40, so the Position is left
            // 20, top 40, right 120, bottom 100. An empty list makes Min throw.
            objectScreen.Position = new PositionType { left = x.Min().ToString(), top = y.Min().ToString(), right = x.Max().ToString(), bottom = y.Max().ToString() };
            // The returned points are the parsed numbers rejoined with single spaces, so extra
            // spaces in the source are removed.
            return string.Join(" ", numbers);
        }

        private static BorderType Border(string lineStyle)
        {
            // Only "none" gives no line; any other style, null included, becomes solid.
            // StyleSpecified makes XmlSerializer write Style.
            return new BorderType { StyleSpecified = true, Style = lineStyle == "none" ? BorderTypeStyle.NoLine : BorderTypeStyle.Solid };
        }

        private static ColorExType Fill(string backStyle)
        {
            // Only "transparent" gives no fill; every other back style, null included, is solid.
            return new ColorExType { Style = backStyle == "transparent" ? ColorExTypeStyle.None : ColorExTypeStyle.Solid };
        }
        #endregion
    }
}
