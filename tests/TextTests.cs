using FTConverter.ObjectsScreen;
using Xunit;
using ScreenFT = FTConverter.ScreenFT;

namespace FTConverter.Tests
{
    public class TextTests
    {
        private readonly GenerateScreenObjects converter = new GenerateScreenObjects();

        public TextTests()
        {
            // Keeps tag names unprefixed, so {Flow} is expected as "Flow" and not "P_Flow".
            FtGlobal.prefix = null;
        }

        private static T WithValue<T>(T obj, string expression) where T : ScreenFT.Base
        {
            // The connection named "Value" is the one read as the tag expression; its braces are
            // gone in the output, so {SP} becomes "SP".
            obj.connections.connection.Add(new ScreenFT.Connection { name = "Value", expression = expression });
            return obj;
        }

        private TextDataLinkType DataLink(ScreenFT.Text text)
        {
            AnimationBase animation = null;
            // The animation is returned through the ref argument, and text.caption is changed as a
            // side effect.
            converter.GenerateScreenAnimationTextDataLink(ref animation, text, new FactoryTalkParser());
            return (TextDataLinkType)animation;
        }

        [Fact]
        public void ConvertsTextsInputsDisplaysBarGraphsGaugesAndScales()
        {
            // Field length 6 gives a caption of six #. The "Minimum" connection becomes Min "Lo",
            // and a display is not input-enabled.
            ScreenFT.Text display = WithValue(new ScreenFT.Text { typeObject = "NumericDisplaySE", left = "0", top = "20", width = "40", height = "10", caption = "" }, "{Flow}");
            display.numericDisplaySE.format = "decimal";
            display.numericDisplaySE.fieldLength = "6";
            display.connections.connection.Add(new ScreenFT.Connection { name = "Minimum", expression = "{Lo}" });
            // A caption of "Name" with 4 input characters becomes "Name: ####", and this one is
            // input-enabled.
            ScreenFT.Text stringEnable = WithValue(new ScreenFT.Text { typeObject = "StringInputEnable", left = "0", top = "30", width = "40", height = "10", caption = "Name" }, "{Name}");
            stringEnable.stringInputEnable.numberOfInputCharacters = "4";
            ScreenFT.Text numericEnable = WithValue(new ScreenFT.Text { typeObject = "NumericInputEnable", left = "0", top = "40", width = "40", height = "10", caption = "" }, "{SP}");
            numericEnable.numericInputEnable.useVariableMinMax = "false";
            numericEnable.numericInputEnable.minValue = "0";
            numericEnable.numericInputEnable.maxValue = "100";
            ScreenFT.Gauge gauge = WithValue(new ScreenFT.Gauge { typeObject = "Gauge", left = "50", top = "0", width = "30", height = "30" }, "{P}");
            gauge.connections.connection.Add(new ScreenFT.Connection { name = "Max", expression = "{P.Max}" });

            // The first text's embedded N:4 value with DP:2 becomes {Format("%.2f",Motor_Speed)},
            // with the backslash turned into an underscore, while "Speed " and " rpm" are kept.
            // Its lineStyle is "solid", yet the border comes out as NoLine.
            GroupType result = Convert.Group(
                new ScreenFT.Text { typeObject = "Text", left = "0", top = "0", width = "40", height = "10", lineStyle = "solid", backStyle = "solid", caption = "Speed /*N:4 {Motor\\Speed} NOFILL DP:2*/ rpm" },
                display, stringEnable, numericEnable,
                WithValue(new ScreenFT.StringInput { typeObject = "StringInput", left = "0", top = "50", width = "40", height = "10" }, "{Operator}"),
                WithValue(new ScreenFT.NumericInput { typeObject = "NumericInput", left = "0", top = "60", width = "40", height = "10" }, "{Count}"),
                WithValue(new ScreenFT.BarGraph { typeObject = "BarGraph", left = "50", top = "40", width = "10", height = "30", minValue = "0", maxValue = "100", fillDirection = "up" }, "{Level}"),
                gauge,
                new ScreenFT.Scale { typeObject = "Scale", left = "0", top = "80", width = "100", height = "20", majorTicks = "3" });

            RectangleType text = Assert.IsType<RectangleType>(result.ObjectsList[0]);
            Assert.Equal("Speed {Format(\"%.2f\",Motor_Speed)} rpm", text.Caption);
            Assert.Equal(BorderTypeStyle.NoLine, ((BorderType)text.Item).Style);
            Assert.Equal(ColorExTypeStyle.Solid, text.Background.Style);
            Assert.Equal("0 0 40 10", Convert.Box(text));

            TextType numericDisplay = Assert.IsType<TextType>(result.ObjectsList[1]);
            Assert.Equal("######", numericDisplay.Caption);
            TextDataLinkType link = Assert.IsType<TextDataLinkType>(Assert.Single(numericDisplay.AnimationsList));
            Assert.Equal("Flow", link.TagExpression);
            Assert.Equal("Lo", link.Min);
            Assert.Equal(OutputFormatType.Decimal, link.Format);
            Assert.False(link.InputEnabled);
            Assert.Equal("0 20 40 30", Convert.Box(numericDisplay));

            TextType stringInputEnable = Assert.IsType<TextType>(result.ObjectsList[2]);
            Assert.Equal("Name: ####", stringInputEnable.Caption);
            Assert.Equal("Name", ((TextDataLinkType)stringInputEnable.AnimationsList[0]).TagExpression);
            Assert.True(((TextDataLinkType)stringInputEnable.AnimationsList[0]).InputEnabled);

            TextType numericInputEnable = Assert.IsType<TextType>(result.ObjectsList[3]);
            Assert.Equal("#######", numericInputEnable.Caption);
            Assert.Equal("SP", ((TextDataLinkType)numericInputEnable.AnimationsList[0]).TagExpression);

            Assert.Equal("Operator", Assert.IsType<TextBoxType>(result.ObjectsList[4]).TagExpression);
            Assert.Equal("Count", Assert.IsType<TextBoxType>(result.ObjectsList[5]).TagExpression);
            Assert.Equal("0 60 40 70", Convert.Box(result.ObjectsList[5]));

            RectangleType barGraph = Assert.IsType<RectangleType>(result.ObjectsList[6]);
            BargraphType bar = Assert.IsType<BargraphType>(Assert.Single(barGraph.AnimationsList));
            // The bar graph's tag, limits and fill direction are copied unchanged onto the
            // animation.
            Assert.Equal("Level 0 100 up", bar.TagExpression + " " + bar.Min + " " + bar.Max + " " + bar.Direction);
            Assert.Equal("50 40 60 70", Convert.Box(barGraph));

            LinkedSymbolType gaugeSymbol = Assert.IsType<LinkedSymbolType>(result.ObjectsList[7]);
            Assert.Equal("Gauge", gaugeSymbol.SymbolName);
            // Each connection adds "#name:tag " in order, so the string ends with a space.
            Assert.Equal("#Value:P #Max:P.Max ", gaugeSymbol.Parameters);
            Assert.Equal("50 0 80 30", Convert.Box(gaugeSymbol));

            GroupType scale = Assert.IsType<GroupType>(result.ObjectsList[8]);
            // The scale is wider (100) than high (20), so its three ticks are vertical lines
            // across the full height. They sit at x 0, 50 and 100, spaced 100/(3-1) apart.
            Assert.Equal(new[] { "0 80 0 100", "50 80 50 100", "100 80 100 100" }, System.Array.ConvertAll(scale.ObjectsList, t => ((LineType)t).Points));
            Assert.Equal(BorderTypeStyle.Solid, ((BorderType)((LineType)scale.ObjectsList[1]).Item).Style);
            Assert.Equal("50 80 50 100", Convert.Box(scale.ObjectsList[1]));
            Assert.Equal("0 80 100 100", Convert.Box(scale));

            Assert.All(result.ObjectsList, o => Assert.Equal("1", o.TabOrder));
            // The scale reaches 100 on the right and 80+20 at the bottom, so the outer box ends at
            // 100 100.
            Assert.Equal("0 0 100 100", Convert.Box(result));
        }

        [Fact]
        public void AScaleHigherThanWideHasAtLeastTwoHorizontalTicks()
        {
            // A scale higher (40) than wide (10) gets horizontal ticks instead. Even with
            // majorTicks "1" there are two, at the top (0) and the bottom (40), each spanning x 5
            // to 15.
            GroupType result = Convert.Group(new ScreenFT.Scale { typeObject = "Scale", left = "5", top = "0", width = "10", height = "40", majorTicks = "1" });

            GroupType scale = (GroupType)result.ObjectsList[0];
            Assert.Equal(new[] { "5 0 15 0", "5 40 15 40" }, System.Array.ConvertAll(scale.ObjectsList, t => ((LineType)t).Points));
        }

        /// <summary>
        /// Only the first embedded value becomes the link. The caption keeps the text before it
        /// plus one # per width digit, and anything after it is dropped. N:0 and SDT give four #
        /// and turn AutoSize on. LS yields a quoted string, LN a formatted number, and S the bare
        /// tag.
        /// </summary>
        [Theory]
        [InlineData("Lvl /*N:3 {A} NOFILL DP:1*/ dropped", "Lvl ###", "Format(\"%.1f\",A)", false)]
        [InlineData("/*LN:2 12.5 NOFILL DP:0*/", "##", "Format(\"%.0f\",12.5)", false)]
        [InlineData("/*LS:2 Hi*/", "##", "\"Hi\"", false)]
        [InlineData("/*S:2 {B}*/", "##", "B", false)]
        [InlineData("/*N:0 {A} NOFILL DP:2*/", "####", "Format(\"%.2f\",A)", true)]
        [InlineData("Now /*SDT*/", "Now ####", "Date + \" \" + Time", true)]
        public void ADataLinkTakesTheFirstEmbeddedValue(string caption, string expectedCaption, string expectedTag, bool autoSize)
        {
            ScreenFT.Text text = new ScreenFT.Text { typeObject = "Text", caption = caption };

            TextDataLinkType link = DataLink(text);

            Assert.Equal(expectedCaption, text.caption);
            Assert.Equal(expectedTag, link.TagExpression);
            Assert.Equal(autoSize, link.AutoSize);
        }

        [Theory]
        [InlineData("false", "0", "100")]
        [InlineData("true", "Lo", "Hi")]
        public void ANumericInputTakesFixedOrVariableLimits(string useVariableMinMax, string min, string max)
        {
            // Fixed limits come from minValue and maxValue, while variable ones come from the
            // Minimum and Maximum connections. In both cases "SP" becomes "SP: #####".
            ScreenFT.Text text = WithValue(new ScreenFT.Text { typeObject = "NumericInputEnable", caption = "SP" }, "{SP}");
            text.connections.connection.Add(new ScreenFT.Connection { name = "Minimum", expression = "{Lo}" });
            text.connections.connection.Add(new ScreenFT.Connection { name = "Maximum", expression = "{Hi}" });
            text.numericInputEnable = new ScreenFT.NumericInputEnable { useVariableMinMax = useVariableMinMax, minValue = "0", maxValue = "100" };

            TextDataLinkType link = DataLink(text);

            Assert.Equal("SP", link.TagExpression);
            Assert.Equal(min, link.Min);
            Assert.Equal(max, link.Max);
            Assert.Equal("SP: #####", text.caption);
        }

        [Theory]
        [InlineData("decimal", OutputFormatType.Decimal)]
        [InlineData("hexadecimal", OutputFormatType.Hexadecimal)]
        [InlineData("binary", OutputFormatType.Binary)]
        [InlineData("exponential", OutputFormatType.Auto)]
        public void ANumericDisplayTakesItsFormat(string format, OutputFormatType expected)
        {
            // Field length 3 gives "###". "exponential" falls back to Auto, and FormatSpecified is
            // set so the format is written out.
            ScreenFT.Text text = new ScreenFT.Text { typeObject = "NumericDisplaySE", caption = "" };
            text.numericDisplaySE = new ScreenFT.NumericDisplaySE { format = format, fieldLength = "3" };

            TextDataLinkType link = DataLink(text);

            Assert.Equal(expected, link.Format);
            Assert.True(link.FormatSpecified);
            Assert.Equal("###", text.caption);
        }

        [Fact]
        public void ABadFieldLengthIsLogged()
        {
            // "wide" is not a number, so the error is logged under the name "D1". The format is
            // still applied and the caption stays empty.
            ScreenFT.Text text = new ScreenFT.Text { name = "D1", typeObject = "NumericDisplaySE", caption = "" };
            text.numericDisplaySE = new ScreenFT.NumericDisplaySE { format = "binary", fieldLength = "wide" };
            TextDataLinkType link = null;

            string log = Convert.Log(() => link = DataLink(text));

            Assert.Contains("Generate Animation Text Data Link | Invalid attribute | D1", log);
            Assert.Equal(OutputFormatType.Binary, link.Format);
            Assert.Equal("", text.caption);
        }

        [Fact]
        public void ACaptionTranslatesEveryEmbeddedValue()
        {
            string caption = converter.AnalyzeCaption("A=/*N:2 {A} NOFILL DP:1*/ B=/*S:3 {B}*/ C=/*LS:2 Hi*/ D=/*LN:2 7 NOFILL DP:0*/ at /*T*/");

            Assert.Equal("A={Format(\"%.1f\",A)} B={B} C={\"Hi\"} D={Format(\"%.0f\",7)} at {ClockGetDate(GetClock()) + \" \" + ClockGetTime(GetClock(),GetTimeZone())}", caption);
            Assert.Equal("Plain /* text", converter.AnalyzeCaption("Plain /* text"));
        }
    }
}
