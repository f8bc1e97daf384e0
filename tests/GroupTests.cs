/*
 * Checks Convert.Group, which turns a source group of screen objects into a GroupType. Each child
 * maps to one output object, or two for a filled polyline. Boxes are written as left top right
 * bottom, taken either from left and top plus width and height or from the minimum and maximum of
 * a point list. The group's box spans its children, and an unknown child type is skipped. A
 * position that is not an integer drops the whole group and writes errors to Console.Error.
 */
using System;
using FTConverter.ObjectsScreen;
using Xunit;
using ScreenFT = FTConverter.ScreenFT;

namespace FTConverter.Tests
{
    public class GroupTests
    {
        [Fact]
        public void ConvertsAGroupOfShapes()
        {
            // The rectangle's box is 10 20 (10+30) (20+40), giving "10 20 40 60". The image's box
            // works the same way: 12 14 (12+8) (14+6).
            GroupType result = Convert.Group(
                new ScreenFT.Rectangle { name = "R", typeObject = "Rectangle", left = "10", top = "20", width = "30", height = "40", lineStyle = "none", backStyle = "transparent" },
                new ScreenFT.Ellipse { name = "E", typeObject = "Ellipse", left = "50", top = "5", width = "10", height = "10", lineStyle = "solid", backStyle = "solid" },
                new ScreenFT.RoundedRectangle { name = "RR", typeObject = "RoundedRectangle", left = "15", top = "25", width = "5", height = "5" },
                new ScreenFT.Polygon { name = "P", typeObject = "Polygon", path = "70 80 90 60 80 100", backStyle = "transparent" },
                new ScreenFT.Image { name = "I", typeObject = "Image", left = "12", top = "14", width = "8", height = "6", imageName = "pump.bmp" });

            Assert.Equal(5, result.ObjectsList.Length);
            RectangleType rectangle = Assert.IsType<RectangleType>(result.ObjectsList[0]);
            Assert.Equal("10 20 40 60", Convert.Box(rectangle));
            // lineStyle "none" becomes NoLine with StyleSpecified set, so the style is written
            // out. backStyle "transparent" becomes ColorExTypeStyle.None.
            Assert.Equal(BorderTypeStyle.NoLine, ((BorderType)rectangle.Item).Style);
            Assert.True(((BorderType)rectangle.Item).StyleSpecified);
            Assert.Equal(ColorExTypeStyle.None, rectangle.Background.Style);
            EllipseType ellipse = Assert.IsType<EllipseType>(result.ObjectsList[1]);
            Assert.Equal("50 5 60 15", Convert.Box(ellipse));
            Assert.Equal(BorderTypeStyle.Solid, ((BorderType)ellipse.Item).Style);
            Assert.Equal(ColorExTypeStyle.Solid, ellipse.Background.Style);
            Assert.IsType<RoundedRectangleType>(result.ObjectsList[2]);
            ClosedPolygonType polygon = Assert.IsType<ClosedPolygonType>(result.ObjectsList[3]);
            Assert.Equal("70 80 90 60 80 100", polygon.Points);
            // The polygon's box comes from its points. Its x values are 70, 90 and 80, giving 70
            // to 90, and its y values are 80, 60 and 100, giving 60 to 100.
            Assert.Equal("70 60 90 100", Convert.Box(polygon));
            LinkedPictureType image = Assert.IsType<LinkedPictureType>(result.ObjectsList[4]);
            Assert.Equal("pump.bmp", image.FileName);
            Assert.Equal("12 14 20 20", Convert.Box(image));
            // Direct children carry TabOrder "1". A nested group's own children get "2", as
            // ANestedGroupIsConvertedWithItsOwnBox shows.
            Assert.All(result.ObjectsList, o => Assert.Equal("1", o.TabOrder));
            // The lefts are 10, 50, 15, 70 and 12, so left is 10. The tops are 20, 5, 25, 60 and
            // 14, so top is 5. The rights are 40, 60, 20, 90 and 20, so right is 90. The bottoms
            // are 60, 15, 30, 100 and 20, so bottom is 100.
            Assert.Equal("10 5 90 100", Convert.Box(result));
            Assert.Null(result.AnimationsList);
        }

        [Fact]
        public void AChildAtZeroKeepsTheGroupMinimum()
        {
            // A child at 0 0 must still set the minimum, so the box starts at "0 0" and not at the
            // second child's 50 60. The second child uses typeObject "Panel" and still converts,
            // giving right 60 and bottom 70.
            GroupType result = Convert.Group(
                new ScreenFT.Rectangle { typeObject = "Rectangle", left = "0", top = "0", width = "10", height = "10" },
                new ScreenFT.Rectangle { typeObject = "Panel", left = "50", top = "60", width = "10", height = "10" });

            Assert.Equal("0 0 60 70", Convert.Box(result));
        }

        [Fact]
        public void ALineStoredBackwardsGivesItsRealExtent()
        {
            // The points keep their stored order, but the box is rebuilt from the minimum and
            // maximum of each axis.
            GroupType result = Convert.Group(new ScreenFT.Line { typeObject = "Line", line = "100 80 20 10", lineStyle = "solid" });

            LineType line = Assert.IsType<LineType>(result.ObjectsList[0]);
            Assert.Equal("100 80 20 10", line.Points);
            Assert.Equal("20 10 100 80", Convert.Box(line));
            Assert.Equal("20 10 100 80", Convert.Box(result));
        }

        [Fact]
        public void AWedgeWithEqualAnglesIsAFullTurn()
        {
            // The box 10 10 100 100 puts the centre at 60 60. The first point after the centre is
            // the right edge, 110 60, and the list ends there again, closing a full turn; the
            // group's right edge is 110.
            GroupType result = Convert.Group(new ScreenFT.Wedge { typeObject = "Wedge", startAngle = "0", endAngle = "0", left = "10", top = "10", width = "100", height = "100" });

            ClosedPolygonType wedge = Assert.IsType<ClosedPolygonType>(result.ObjectsList[0]);
            Assert.StartsWith("60 60 110 60 ", wedge.Points);
            Assert.EndsWith(" 110 60", wedge.Points);
            Assert.Equal("110", result.Position.right);
        }

        [Theory]
        [InlineData("Arc")]
        [InlineData("Wedge")]
        public void AnArcEndsAtItsEndAngle(string type)
        {
            ScreenFT.Arc arc = type == "Arc" ? new ScreenFT.Arc { backStyle = "transparent" } : new ScreenFT.Wedge();
            arc.typeObject = type;
            arc.startAngle = "0";
            // The "R" format with the invariant culture writes a value that parses back to the
            // same double whatever the machine's culture.
            arc.endAngle = (Math.PI / 2).ToString("R", System.Globalization.CultureInfo.InvariantCulture);
            arc.left = "10";
            arc.top = "20";
            arc.width = "50";
            arc.height = "50";

            GroupType result = Convert.Group(arc);

            string points = ((LineType)result.ObjectsList[0]).Points;
            // 60 70 is left+width and top+height, and 10 20 is left and top.
            Assert.Contains("60 70 ", points);
            Assert.EndsWith(" 10 20", points);
        }

        [Theory]
        [InlineData("Polyline")]
        [InlineData("Freehand")]
        public void AFilledPolylineHasItsFillFirstAndItsOutlineOnTop(string type)
        {
            // A filled polyline is split in two. A closed polygon with NoLine and no TabOrder
            // holds the fill, then an open polygon with the source line style is drawn over it.
            // The source object's lineStyle stays "solid".
            ScreenFT.Polyline polyline = new ScreenFT.Polyline { typeObject = type, path = "0 0 40 30 80 0", lineStyle = "solid", backStyle = "solid" };

            GroupType result = Convert.Group(polyline, new ScreenFT.Rectangle { typeObject = "Rectangle", left = "5", top = "5", width = "1", height = "1" });

            Assert.Equal(3, result.ObjectsList.Length);
            ClosedPolygonType fill = Assert.IsType<ClosedPolygonType>(result.ObjectsList[0]);
            Assert.Equal(BorderTypeStyle.NoLine, ((BorderType)fill.Item).Style);
            Assert.Null(fill.TabOrder);
            OpenPolygonType outline = Assert.IsType<OpenPolygonType>(result.ObjectsList[1]);
            Assert.Equal(BorderTypeStyle.Solid, ((BorderType)outline.Item).Style);
            Assert.Equal("1", outline.TabOrder);
            Assert.IsType<RectangleType>(result.ObjectsList[2]);
            Assert.Equal("solid", polyline.lineStyle);
            // The points span x 0 to 80 and y 0 to 30. The 1×1 rectangle at 5 5 lies inside, so
            // the box does not grow.
            Assert.Equal("0 0 80 30", Convert.Box(result));
        }

        [Fact]
        public void ANestedGroupIsConvertedWithItsOwnBox()
        {
            // The nested group gets its own box from its only child, 30 40 (30+10) (40+10). The
            // outer box runs from the first rectangle's 0 0 to that box's 40 50.
            ScreenFT.Group inner = new ScreenFT.Group { name = "Inner", typeObject = "Group" };
            inner.objects.Add(new ScreenFT.Rectangle { typeObject = "Rectangle", left = "30", top = "40", width = "10", height = "10" });

            GroupType result = Convert.Group(new ScreenFT.Rectangle { typeObject = "Rectangle", left = "0", top = "0", width = "5", height = "5" }, inner);

            GroupType nested = Assert.IsType<GroupType>(result.ObjectsList[1]);
            Assert.Equal("30 40 40 50", Convert.Box(nested));
            Assert.Equal("1", nested.TabOrder);
            Assert.Equal("2", nested.ObjectsList[0].TabOrder);
            Assert.Equal("0 0 40 50", Convert.Box(result));
        }

        [Fact]
        public void AnUnknownObjectTypeIsDropped()
        {
            // The ActiveXControl entry has no mapping, so the result has a single child and the
            // box comes only from the rectangle.
            GroupType result = Convert.Group(
                new ScreenFT.Base { typeObject = "ActiveXControl" },
                new ScreenFT.Rectangle { typeObject = "Rectangle", left = "1", top = "2", width = "3", height = "4" });

            RectangleType rectangle = Assert.IsType<RectangleType>(Assert.Single(result.ObjectsList));
            Assert.Equal("1 2 4 6", Convert.Box(rectangle));
        }

        [Fact]
        public void ANonIntegerPositionDropsTheWholeGroupAndLogs()
        {
            // Starting from a non-null GroupType means Assert.Null shows that Group returned null,
            // not that the assignment never ran.
            GroupType result = new GroupType();
            // "1.5" is not an integer. The log names the failing child, "Bad", and then the group,
            // "G", which is the name given by Convert.Group(params).
            string log = Convert.Log(() => result = Convert.Group(
                new ScreenFT.Rectangle { typeObject = "Rectangle", left = "1", top = "2", width = "3", height = "4" },
                new ScreenFT.Rectangle { name = "Bad", typeObject = "Rectangle", left = "1.5", top = "2", width = "3", height = "4" }));

            Assert.Null(result);
            Assert.Contains("Generate Rectangle | Invalid attribute | Bad", log);
            Assert.Contains("Generate Group | Invalid attribute | G", log);
        }
    }
}
