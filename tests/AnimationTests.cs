/*
 * Checks how a group's animations are converted. Each kind lands in a fixed slot of the resulting
 * AnimationsList, braces are removed from tag expressions, and an invisible true state negates the
 * visibility. Each test builds a group holding one rectangle at left 10 and top 20, 30 wide and 40
 * high.
 */
using FTConverter.ObjectsScreen;
using Xunit;
using ScreenFT = FTConverter.ScreenFT;

namespace FTConverter.Tests
{
    public class AnimationTests
    {
        public AnimationTests()
        {
            // The prefix is static and other tests set it. Clearing it here makes {X} come out as
            // plain X with no prefix added.
            FtGlobal.prefix = null;
        }

        private static ScreenFT.Group Group()
        {
            ScreenFT.Group group = new ScreenFT.Group { name = "G", typeObject = "Group" };
            group.objects.Add(new ScreenFT.Rectangle { typeObject = "Rectangle", left = "10", top = "20", width = "30", height = "40" });
            return group;
        }

        private static ScreenFT.AnimateRange Range(string tag)
        {
            // Wraps the tag in braces the way source expressions do, with a range of 0 to 100 and
            // an offset of 5.
            return new ScreenFT.AnimateRange { expression = "{" + tag + "}", minValue = "0", maxValue = "100", offset = "5", fillDirection = "right" };
        }

        [Fact]
        public void ConvertsEveryAnimationOfAGroupIntoItsSlot()
        {
            ScreenFT.Group group = Group();
            ScreenFT.Animations animations = group.animations;
            animations.animateColor = new ScreenFT.AnimateColor { expression = "{State}" };
            animations.animateColor.color.Add(new ScreenFT.ColorEntry { value = "0", backColor1 = "#FF0000" });
            animations.animateColor.color.Add(new ScreenFT.ColorEntry { value = "1", backColor1 = "#00FF00" });
            animations.animateVisibility = new ScreenFT.AnimateVisibility { expression = "{Shown}", expressionTrueState = "visible" };
            animations.animateHorizontalPosition = Range("X");
            // A horizontal slider and a horizontal position are both given. The assertions show
            // the slider wins the Horizontal range and sets Slider.
            animations.animateHorizontalSlider = Range("Slide");
            animations.animateVerticalPosition = Range("Y");
            animations.animateWidth = Range("W");
            animations.animateHeight = Range("H");
            animations.animateFill = Range("F");

            GroupType result = Convert.Group(group);

            // Four slots are filled, index 4 is null, and the array still has six entries.
            Assert.Equal(6, result.AnimationsList.Length);
            ColorsType colors = Assert.IsType<ColorsType>(result.AnimationsList[0]);
            Assert.Equal("State", colors.TagExpression);
            Assert.Equal(new[] { "0 #FF0000", "1 #00FF00" }, System.Array.ConvertAll(colors.Colors, c => c.Value + " " + c.Color));
            VisibilityPositionType visibility = Assert.IsType<VisibilityPositionType>(result.AnimationsList[1]);
            Assert.Equal("Shown", visibility.Visibility);
            Assert.Equal("Slide 0 100 5", visibility.Horizontal.TagExpression + " " + visibility.Horizontal.Min + " " + visibility.Horizontal.Max + " " + visibility.Horizontal.Offset);
            Assert.Equal("Y", visibility.Vertical.TagExpression);
            Assert.True(visibility.Slider);
            ResizeType resize = Assert.IsType<ResizeType>(result.AnimationsList[2]);
            Assert.Equal("W", resize.Width.TagExpression);
            Assert.Equal("H 0 100", resize.Height.TagExpression + " " + resize.Height.Min + " " + resize.Height.Max);
            BargraphType fill = Assert.IsType<BargraphType>(result.AnimationsList[3]);
            Assert.Equal("F 0 100 right", fill.TagExpression + " " + fill.Min + " " + fill.Max + " " + fill.Direction);
            Assert.Null(result.AnimationsList[4]);

            Assert.Equal(2, result.ObjectsList.Length);
            // The child's box is left, top, left plus width and top plus height: 10, 20, 10+30,
            // 20+40.
            Assert.Equal("10 20 40 60", Convert.Box(result.ObjectsList[0]));
            // A second child, a borderless 0 0 1 1 rectangle, is appended to the group. The
            // group's own box still matches its real child rather than growing to include it.
            RectangleType placeholder = Assert.IsType<RectangleType>(result.ObjectsList[1]);
            Assert.Equal("0 0 1 1", Convert.Box(placeholder));
            Assert.Equal(BorderTypeStyle.NoLine, ((BorderType)placeholder.Item).Style);
            Assert.Equal("10 20 40 60", Convert.Box(result));
        }

        [Fact]
        public void AnInvisibleTrueStateNegatesTheVisibility()
        {
            ScreenFT.Group group = Group();
            group.animations.animateVisibility = new ScreenFT.AnimateVisibility { expression = "{Alarm} > 1", expressionTrueState = "invisible" };
            group.animations.animateVerticalPosition = Range("Y");

            GroupType result = Convert.Group(group);

            VisibilityPositionType visibility = (VisibilityPositionType)result.AnimationsList[1];
            // The braces are removed first and the whole expression is then wrapped, so {Alarm} >
            // 1 becomes NOT (Alarm > 1).
            Assert.Equal("NOT (Alarm > 1)", visibility.Visibility);
            // Only a vertical position is given, so the horizontal range stays null and Slider
            // stays false.
            Assert.Null(visibility.Horizontal);
            Assert.False(visibility.Slider);
        }

        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void AGroupWithOneSizeAnimationResizesOneWay(bool width)
        {
            ScreenFT.Group group = Group();
            if (width)
                group.animations.animateWidth = Range("W");
            else
                group.animations.animateHeight = Range("H");

            GroupType result = Convert.Group(group);

            ResizeType resize = Assert.IsType<ResizeType>(result.AnimationsList[2]);
            // The direction that was not given is null in the resize animation rather than filled
            // with defaults.
            Assert.Equal(width ? "W" : null, resize.Width == null ? null : resize.Width.TagExpression);
            Assert.Equal(width ? null : "H", resize.Height == null ? null : resize.Height.TagExpression);
            // No visibility or position animation was given, so slot 1 is left empty.
            Assert.Null(result.AnimationsList[1]);
        }
    }
}
