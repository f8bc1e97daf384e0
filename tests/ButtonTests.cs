/*
 * Checks how each kind of source button becomes screen objects and command animations, mostly by
 * calling GenerateScreenAnimationCommand directly and comparing the generated tag actions and
 * script text. Tags in braces come out with a leading $, or with the static prefix P as $P_Pump;
 * each test's constructor clears that prefix first. Buttons with states or a handshake go through
 * Convert.Group, so the results are groups and the screen's WhileOpenScript can be updated. Every
 * helper button is named B, has a 20 by 10 box at the origin and carries the caption Go.
 */
using FTConverter.ObjectsScreen;
using Xunit;
using ScreenFT = FTConverter.ScreenFT;

namespace FTConverter.Tests
{
    public class ButtonTests
    {
        /// <summary>
        /// xUnit creates a new instance of the test class for each test, so this converter carries
        /// nothing from one test to the next.
        /// </summary>
        private readonly GenerateScreenObjects converter = new GenerateScreenObjects();

        public ButtonTests()
        {
            FtGlobal.prefix = null;
        }

        private static T Button<T>(T button, params string[] connections) where T : ScreenFT.Base
        {
            button.name = "B";
            button.left = "0";
            button.top = "0";
            button.width = "20";
            button.height = "10";
            button.caption = "Go";
            // The extra arguments are read in pairs, a connection name followed by its expression,
            // such as Value then {Run}.
            for (int i = 0; i < connections.Length; i += 2)
                button.connections.connection.Add(new ScreenFT.Connection { name = connections[i], expression = connections[i + 1] });
            return button;
        }

        private static T WithStates<T>(T button, params string[] values) where T : ScreenFT.Base
        {
            foreach (string value in values)
                button.states.Add(new ScreenFT.State { value = value, caption = "S" + value });
            return button;
        }

        private CommandType Command(ScreenFT.Base button)
        {
            // The method fills the animation through the ref argument. It starts null, so the test
            // sees only what the call sets.
            AnimationBase animation = null;
            converter.GenerateScreenAnimationCommand(ref animation, button, new FactoryTalkParser());
            return (CommandType)animation;
        }

        private static ScreenFT.GotoButton Goto(string display, string parameterType, string parameterFile, string parameterList, string useVariableDisplay)
        {
            // Every goto helper links Display Name to {Screen}, which matters only when
            // UseVariableDisplay is true. It also sets audio to true, so Beep is expected.
            return Button(new ScreenFT.GotoButton { typeObject = "GotoButton", audio = "true", display = display, parameterType = parameterType, parameterFile = parameterFile, parameterList = parameterList, UseVariableDisplay = useVariableDisplay }, "Display Name", "{Screen}");
        }

        [Fact]
        public void ConvertsSeveralKindsOfButton()
        {
            // With prefix P, a tag {Pump} becomes $P_Pump in scripts, and P_Mode or P_Stop,
            // without the $, in tag expressions and symbol parameters.
            FtGlobal.prefix = "P";
            Screen data = new Screen();
            ScreenFT.Group group = new ScreenFT.Group { name = "G", typeObject = "Group" };
            group.objects.Add(Button(new ScreenFT.Button { typeObject = "Button", action = new ScreenFT.Action { type = "toggle", tag = "{Pump}" } }));
            // With no parameter type, this goto button opens Main directly. Its converted object
            // is a rectangle with a solid background rather than a ButtonType.
            group.objects.Add(Button(new ScreenFT.GotoButton { typeObject = "GotoButton", audio = "false", display = "Main", parameterFile = "", parameterList = "", UseVariableDisplay = "false" }));
            group.objects.Add(Button(new ScreenFT.KeyButton { typeObject = "KeyButton" }));
            group.objects.Add(Button(new ScreenFT.InterlockedButton { typeObject = "InterlockedButton", value = "3" }, "Value", "{Mode}"));
            // A shutdown button becomes a linked ShutdownButton symbol whose parameter string is
            // #Value: followed by the tag and a trailing space.
            group.objects.Add(Button(new ScreenFT.ShutdownButton { typeObject = "ShutdownButton" }, "Value", "{Stop}"));
            // The Handshake connection makes the conversion append a reset block to the screen's
            // WhileOpenScript, so data must be passed in.
            group.objects.Add(WithStates(Button(new ScreenFT.LatchedButton { typeObject = "LatchedButton", left = "0" }, "Value", "{Run}", "Handshake", "{Ack}"), "0", "1"));

            GroupType result = Convert.Group(group, data);

            ButtonType button = Assert.IsType<ButtonType>(result.ObjectsList[0]);
            Assert.Equal("Go", button.Caption);
            CommandType toggle = Assert.IsType<CommandType>(Assert.Single(button.AnimationsList));
            Assert.Equal(ItemChoiceType.ToggleTag, toggle.OnDown.ItemElementName);
            Assert.Equal("$P_Pump", toggle.OnDown.Item);
            RectangleType gotoButton = Assert.IsType<RectangleType>(result.ObjectsList[1]);
            Assert.Equal("Go", gotoButton.Caption);
            Assert.Equal(ColorExTypeStyle.Solid, gotoButton.Background.Style);
            Assert.Equal("Main", ((CommandType)gotoButton.AnimationsList[0]).OnDown.Item);
            ButtonType key = Assert.IsType<ButtonType>(result.ObjectsList[2]);
            // A key button gets no command, so its AnimationsList stays null rather than empty.
            Assert.Null(key.AnimationsList);
            RadioButtonType interlocked = Assert.IsType<RadioButtonType>(result.ObjectsList[3]);
            Assert.Equal("P_Mode 3 Go", interlocked.TagExpression + " " + interlocked.TrueValue + " " + interlocked.Caption);
            LinkedSymbolType shutdown = Assert.IsType<LinkedSymbolType>(result.ObjectsList[4]);
            Assert.Equal("ShutdownButton #Value:P_Stop ", shutdown.SymbolName + " " + shutdown.Parameters);
            GroupType latched = Assert.IsType<GroupType>(result.ObjectsList[5]);
            Assert.Equal("$P_Run = 1", ((CommandType)latched.AnimationsList[0]).OnDown.Item);
            // The script sets Run back to 0 once Ack is set, with a five-space indent and a
            // closing newline.
            Assert.Equal("If $P_Ack Then\n     $P_Run = 0\nEnd If\n", data.WhileOpenScript);
            // Each child box is 0, 0, 0+20, 0+10, and the group box covers the same area.
            Assert.All(result.ObjectsList, o => Assert.Equal("0 0 20 10", Convert.Box(o)));
            Assert.Equal("0 0 20 10", Convert.Box(result));
        }

        /// <summary>
        /// Setting a tag to one or zero maps to SetTag or ResetTag with only a press action. The
        /// two press-and-release actions become VBScript assignments on both press and release.
        /// </summary>
        [Theory]
        [InlineData("setToOne", ItemChoiceType.SetTag, "$A", null)]
        [InlineData("setToZero", ItemChoiceType.ResetTag, "$A", null)]
        [InlineData("setToZeroOnPressOneOnRelease", ItemChoiceType.VBScript, "$A = 0", "$A = 1")]
        [InlineData("setToOneOnPressZeroOnRelease", ItemChoiceType.VBScript, "$A = 1", "$A = 0")]
        public void AButtonActionSetsItsTag(string action, ItemChoiceType element, string onDown, string onUp)
        {
            // The prefix is null here, so {A} becomes $A.
            CommandType command = Command(Button(new ScreenFT.Button { typeObject = "Button", action = new ScreenFT.Action { type = action, tag = "{A}" } }));

            Assert.Equal(element, command.OnDown.ItemElementName);
            Assert.Equal(onDown, command.OnDown.Item);
            Assert.Equal(onUp, command.OnUp == null ? null : command.OnUp.Item);
        }

        [Fact]
        public void AButtonWithoutActionRunsItsCommandBlock()
        {
            ScreenFT.Button button = Button(new ScreenFT.Button { typeObject = "Button" });
            // With no action set, the press, release and repeat lines are translated: Set gives an
            // assignment, Display gives an $Open call, and Toggle gives a Not of the tag.
            button.command = new ScreenFT.Command { pressAction = "Set {A} 1", releaseAction = "Display Main", repeatAction = "Toggle {B}" };

            CommandType command = Command(button);

            Assert.Equal("$A = 1", command.OnDown.Item);
            Assert.Equal("$Open(\"Main\")", command.OnUp.Item);
            Assert.Equal("$B = Not $B", command.OnWhile.Item);
            Assert.Equal(ItemChoiceType.VBScript, command.OnWhile.ItemElementName);
        }

        /// <summary>
        /// No parameters opens the screen by name, while a parameter file or list switches to a
        /// VBScript $Open call carrying the file or a #n:value list. When UseVariableDisplay is
        /// true, the name comes from the Display Name tag, written {$Screen} for OpenScreen and
        /// $Screen inside $Open.
        /// </summary>
        [Theory]
        [InlineData("Main", "", "", "", "false", ItemChoiceType.OpenScreen, "Main")]
        [InlineData("Main", "parameterFile", "tank.par", "", "false", ItemChoiceType.VBScript, "$Open(\"Main\",-1, -1, -1, -1, 1, 0,\"tank.par\")")]
        [InlineData("Main", "parameterList", "", "A,,B", "false", ItemChoiceType.VBScript, "$Open(\"Main\",-1, -1, -1, -1, 1, 0,\"#1:A #2:B \")")]
        [InlineData("Main", "", "", "", "true", ItemChoiceType.OpenScreen, "{$Screen}")]
        [InlineData("Main", "parameterFile", "tank.par", "", "true", ItemChoiceType.VBScript, "$Open(\"$Screen\",-1, -1, -1, -1, 1, 0,\"tank.par\")")]
        [InlineData("Main", "parameterList", "", "A", "true", ItemChoiceType.VBScript, "$Open(\"$Screen\",-1, -1, -1, -1, 1, 0,\"#1:A \")")]
        public void AGotoButtonOpensItsDisplay(string display, string parameterType, string parameterFile, string parameterList, string useVariableDisplay, ItemChoiceType element, string item)
        {
            CommandType command = Command(Goto(display, parameterType, parameterFile, parameterList, useVariableDisplay));

            Assert.True(command.Beep);
            Assert.Equal(element, command.OnDown.ItemElementName);
            Assert.Equal(item, command.OnDown.Item);
        }

        [Fact]
        public void CloseReturnAndPrintButtonsRunTheirCommand()
        {
            // Capital False still reads as a boolean and turns Beep off, unlike yes in the logging
            // test.
            CommandType close = Command(Button(new ScreenFT.CloseButton { typeObject = "CloseButton", audio = "False" }));
            CommandType back = Command(Button(new ScreenFT.ReturnToButton { typeObject = "ReturnToButton", audio = "true" }));
            CommandType print = Command(Button(new ScreenFT.PrintButton { typeObject = "PrintButton" }));

            Assert.Equal(ItemChoiceType.CloseScreen, close.OnDown.ItemElementName);
            Assert.False(close.Beep);
            // Return and print act on release rather than on press, and print leaves OnDown null.
            Assert.Equal("$OpenPrevious()", back.OnUp.Item);
            Assert.True(back.Beep);
            Assert.Equal("$PrintSetup()", print.OnUp.Item);
            Assert.Null(print.OnDown);
        }

        /// <summary>
        /// Up compares with &lt; and adds, down compares with &gt; and subtracts. Each Use flag
        /// picks the Ramp or Limit connection tag instead of the fixed 5 or 100.
        /// </summary>
        [Theory]
        [InlineData("up", "false", "false", "If $V < 100 Then\n     $V = $V + 5\nEnd If")]
        [InlineData("up", "true", "true", "If $V < $Top Then\n     $V = $V + $Step\nEnd If")]
        [InlineData("down", "false", "true", "If $V > $Top Then\n     $V = $V - 5\nEnd If")]
        [InlineData("down", "true", "false", "If $V > 100 Then\n     $V = $V - $Step\nEnd If")]
        public void ARampButtonStepsTowardsItsLimit(string rampType, string useVariableRamp, string useVariableLimit, string script)
        {
            ScreenFT.RampButton ramp = Button(new ScreenFT.RampButton { typeObject = "RampButton", audio = "true", rampType = rampType, useVariableRamp = useVariableRamp, rampValue = "5", useVariableLimit = useVariableLimit, limitValue = "100" }, "Value", "{V}", "Ramp", "{Step}", "Limit", "{Top}");

            CommandType command = Command(ramp);

            Assert.Equal(script, command.OnDown.Item);
            Assert.True(command.Beep);
        }

        [Fact]
        public void ANonBooleanAudioIsLogged()
        {
            ScreenFT.GotoButton button = Goto("Main", "", "", "", "false");
            button.audio = "yes";
            CommandType command = null;

            // Convert.Log runs the action and returns what was logged meanwhile; the command is
            // still produced.
            string log = Convert.Log(() => command = Command(button));

            Assert.Contains("Generate Animation Command | Invalid attribute | B", log);
            Assert.False(command.Beep);
            // The invalid audio leaves Beep off, and no press action is generated.
            Assert.Null(command.OnDown);
        }

        [Fact]
        public void AMomentaryButtonSetsItsValueWhilePressed()
        {
            // Normally open: press writes the second state, and release waits holdTime, then
            // writes the first state back.
            GroupType result = Convert.Group(WithStates(Button(new ScreenFT.MomentaryButton { typeObject = "MomentaryButton", buttonAction = "normallyOpen", holdTime = "500" }, "Value", "{M}"), "0", "1"));

            // A momentary button converts to a group whose first animation is the command.
            CommandType command = (CommandType)((GroupType)result.ObjectsList[0]).AnimationsList[0];
            Assert.Equal("$M = 1", command.OnDown.Item);
            Assert.Equal("$Wait(500)\n$M = 0", command.OnUp.Item);
        }

        [Fact]
        public void MaintainedAndMultistateButtonsMoveToTheNextState()
        {
            // Given two source objects, Convert.Group puts their results in the same order in
            // ObjectsList.
            GroupType result = Convert.Group(
                WithStates(Button(new ScreenFT.MaintainedButton { typeObject = "MaintainedButton" }, "Value", "{V}"), "0", "1"),
                WithStates(Button(new ScreenFT.MultistateButton { typeObject = "MultistateButton" }, "Value", "{V}"), "1", "2", "3"));

            // Each press moves to the next state in list order; from the last state, or from any
            // value not in the list, it goes back to the first.
            Assert.Equal("If $V = 0 Then\n     $V = 1\nElse\n     $V = 0\nEnd If", ((CommandType)result.ObjectsList[0].AnimationsList[0]).OnDown.Item);
            Assert.Equal("If $V = 1 Then\n     $V = 2\nElseIf $V = 2 Then\n     $V = 3\nElse\n     $V = 1\nEnd If", ((CommandType)result.ObjectsList[1].AnimationsList[0]).OnDown.Item);
        }

        [Fact]
        public void ALatchedButtonWithoutHandshakeLeavesTheScreenScript()
        {
            // The existing script text must survive when no Handshake connection is present.
            Screen data = new Screen { WhileOpenScript = "x\n" };
            ScreenFT.Group group = new ScreenFT.Group { name = "G", typeObject = "Group" };
            group.objects.Add(WithStates(Button(new ScreenFT.LatchedButton { typeObject = "LatchedButton" }, "Value", "{L}"), "0", "1"));

            GroupType result = Convert.Group(group, data);

            Assert.Equal("$L = 1", ((CommandType)result.ObjectsList[0].AnimationsList[0]).OnDown.Item);
            Assert.Equal("x\n", data.WhileOpenScript);
        }

        [Fact]
        public void AnIndicatorShowsOneRectanglePerState()
        {
            // The Indicator connection decides which rectangle shows, and Value is also given.
            GroupType result = Convert.Group(WithStates(Button(new ScreenFT.MultistateIndicator { typeObject = "MultistateIndicator" }, "Value", "{V}", "Indicator", "{I}"), "0", "1"));

            // The indicator group itself has no animations; all the behavior is on its children.
            GroupType indicator = (GroupType)result.ObjectsList[0];
            Assert.Null(indicator.AnimationsList);
            Assert.Equal(2, indicator.ObjectsList.Length);
            RectangleType state = Assert.IsType<RectangleType>(indicator.ObjectsList[1]);
            Assert.Equal("S1", state.Caption);
            Assert.Equal("0 0 20 10", Convert.Box(state));
            Assert.Equal(BorderTypeStyle.Solid, ((BorderType)state.Item).Style);
            // There is one rectangle per state, with the state caption, the button's box and a
            // solid border. It is shown when the Indicator tag, written without $ or braces,
            // equals that state's value.
            Assert.Equal("I = 1", ((VisibilityPositionType)state.AnimationsList[0]).Visibility);
            Assert.Equal("I = 0", ((VisibilityPositionType)indicator.ObjectsList[0].AnimationsList[0]).Visibility);
        }
    }
}
