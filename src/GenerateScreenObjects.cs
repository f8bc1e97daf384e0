/*
 * Converts one source Group into a container symbol, filling its animation slots and then an
 * ObjectsList of converted children, recursing into nested groups. Children are visited in order
 * and dispatched on their typeObject string to per-type generators that write into the current
 * slot by ref, while a running box built from the children's Position strings becomes the symbol's
 * Position. Filled polylines, freehands and arcs take two slots, a fill polygon and then the
 * outline, so the array grows during the loop. Afterwards a 1x1 rectangle fills a reserved last
 * slot when animations exist, null slots are removed, and any uncaught exception nulls the
 * caller's symbol.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Linq;

using FTConverter;

namespace FTConverter.ObjectsScreen
{
    public partial class GenerateScreenObjects
    {
        /// <summary>
        /// Fills the caller's symbol in place through ref, and on any uncaught failure sets that
        /// same ref to null, so the caller's slot ends up empty rather than half built. symbol must
        /// already hold an object that casts to SymbolType, because every ObjectsList access below
        /// casts it. iObjIND + 1 becomes the TabOrder string given to the children. data is passed
        /// on only to LatchedButton children and to nested groups.
        /// </summary>
        public void GenerateScreenGroup(ref ObjectBase symbol, FactoryTalkParser facTalkParser, ScreenFT.Group group, int iObjIND, Screen data)
        {
            // One try covers the whole conversion. A failure in any child without a local handler,
            // such as a failed cast, an Int32.Parse of a non-integer Position string or a null
            // member, therefore discards the entire group and not just that child. Only the Wedge
            // and Arc branches catch their own errors.
            try
            {
                // left and top start at int.MaxValue and take the running minimum, while right and
                // bottom take the running maximum.
                int top = int.MaxValue;
                int left = int.MaxValue;
                // Because right and bottom start at 0, a group whose children all have negative
                // right or bottom values reports 0 on those sides. If the loop runs but no child
                // updates the bounds, the Position written inside the loop holds 2147483647 for
                // top and left and 0 for right and bottom.
                int right = 0;
                int bottom = 0;

                // Set when any of the nine animation members is present. It decides both the one
                // extra ObjectsList slot and the trailing 1x1 rectangle added after the loop, so
                // those two stay in step.
                bool hasAnimations = false;

                // nobjects starts as the source child count. It is raised by one each time a
                // filled Polyline, Freehand or Arc adds a second output object, so the loop bound
                // keeps pace with contador and every source child is still visited once.
                int nobjects = group.objects.Count;
                // contador indexes the output ObjectsList and contadorFT indexes group.objects.
                // The loop header advances both together. contador alone jumps ahead by one for
                // each extra fill polygon, so after k such polygons contador equals contadorFT +
                // k.
                int contador = 0;
                int contadorFT = 0;

                //RSView Animation
                if (group.animations.animateColor != null ||
                    group.animations.animateVisibility != null ||
                    group.animations.animateHorizontalPosition != null ||
                    group.animations.animateVerticalPosition != null ||
                    group.animations.animateHorizontalSlider != null ||
                    group.animations.animateVerticalSlider != null ||
                    group.animations.animateWidth != null ||
                    group.animations.animateHeight != null ||
                    group.animations.animateFill != null)
                {
                    // If group.animations itself were null, the test above would already have
                    // thrown into the outer catch. The array has six slots, and this method writes
                    // only indexes 0 to 3 below, so 4 and 5 stay null here. The array is created
                    // only when at least one animation member is set; otherwise AnimationsList is
                    // not assigned by this method.
                    symbol.AnimationsList = new AnimationBase[6];
                    hasAnimations = true;
                }

                if (group.animations.animateColor != null)
                {
                    // Colour animation goes to slot 0, and this is the only animation builder that
                    // is also given the symbol itself. The array element is passed by ref, so the
                    // builder fills it directly.
                    GenerateScreenAnimationColors(ref symbol.AnimationsList[0], group, facTalkParser, symbol);
                }
                if (group.animations.animateVisibility != null ||
                    group.animations.animateHorizontalPosition != null ||
                    group.animations.animateVerticalPosition != null ||
                    group.animations.animateHorizontalSlider != null ||
                    group.animations.animateVerticalSlider != null)
                {
                    // Visibility and the four position and slider animations all share slot 1.
                    // This single call is made once when any of them is present, so it must handle
                    // whichever subset the group defines.
                    GenerateScreenAnimationVisibilityPosition(ref symbol.AnimationsList[1], group, facTalkParser);
                }
                if (group.animations.animateWidth != null)
                {
                    GenerateScreenAnimationWidth(ref symbol.AnimationsList[2], group, facTalkParser);
                }
                if (group.animations.animateHeight != null)
                {
                    GenerateScreenAnimationHeight(ref symbol.AnimationsList[2], group, facTalkParser);
                }
                if (group.animations.animateFill != null)
                {
                    // Fill animation is written to slot 3, after the width and height builders
                    // above.
                    GenerateScreenAnimationFill(ref symbol.AnimationsList[3], group, facTalkParser);
                }

                // With animations the array gets one extra slot at the end, reserved for the
                // trailing rectangle. For 3 children it has length 4, and index 3 stays empty
                // until after the loop. Array.Resize in the fill branches appends at the end, so
                // this spare slot remains the last one.
                if (hasAnimations)
                {
                    ((SymbolType)symbol).ObjectsList = new ObjectBase[nobjects + 1];
                }
                else
                {
                    ((SymbolType)symbol).ObjectsList = new ObjectBase[nobjects];
                }

                // Trace with three children where the second is a filled Polyline. Pass 1 has
                // contador 0 and contadorFT 0. Pass 2 has 1 and 1: it writes the fill at 1, bumps
                // contador to 2 and nobjects to 4, and writes the outline at 2. Pass 3 has 3 and
                // 2. Then contador 4 is not below 4, and the loop ends having visited each source
                // child once.
                for (contador = 0, contadorFT = 0; contador < nobjects; contador++, contadorFT++)
                {
                    // typeObject is matched by exact, case-sensitive string comparison. A child
                    // whose type has no case falls to default and leaves its slot null. The
                    // removal loop after the conversion drops that slot, and the child's bounds
                    // are not counted.
                    switch (group.objects[contadorFT].typeObject)
                    {
                        // Rectangle is one of five source types that become a RectangleType
                        // through GenerateScreenRectangle with the child cast to
                        // ScreenFT.Rectangle; the others are Panel, StringDisplay, NumericDisplay
                        // and TimeAndDateDisplay. Text, BarGraph and the Goto, Close and ReturnTo
                        // buttons also start from a RectangleType, but their own generators fill
                        // it.
                        case "Rectangle":
                            ((SymbolType)symbol).ObjectsList[contador] = new RectangleType();
                            // Each generator receives the slot by ref, holding the object created
                            // on the line above, together with the source child cast to the class
                            // it expects. A child whose class cannot be cast throws
                            // InvalidCastException, and only the outer catch handles that.
                            GenerateScreenRectangle(ref ((SymbolType)symbol).ObjectsList[contador], facTalkParser, (ScreenFT.Rectangle)group.objects[contadorFT]);
                            ((SymbolType)symbol).ObjectsList[contador].TabOrder = (iObjIND + 1).ToString();
                            //Calculate bounding rectangle 
                            if (System.Int32.Parse(((SymbolType)symbol).ObjectsList[contador].Position.right) > right) right = System.Int32.Parse(((SymbolType)symbol).ObjectsList[contador].Position.right);
                            // Position sides are strings, so each comparison parses them with
                            // Int32.Parse. A value such as "12.5", or a null side, throws and
                            // drops the whole group through the outer catch. right and bottom keep
                            // the largest value seen; left and top keep the smallest.
                            if (System.Int32.Parse(((SymbolType)symbol).ObjectsList[contador].Position.bottom) > bottom) bottom = System.Int32.Parse(((SymbolType)symbol).ObjectsList[contador].Position.bottom);
                            if (System.Int32.Parse(((SymbolType)symbol).ObjectsList[contador].Position.left) < left) left = System.Int32.Parse(((SymbolType)symbol).ObjectsList[contador].Position.left);
                            // Example: one child spans left 10 to right 50 and top 5 to bottom 20,
                            // and a second spans left 30 to right 80 and top 0 to bottom 15. The
                            // running box ends at left 10, right 80, top 0, bottom 20, the
                            // smallest box enclosing both.
                            if (System.Int32.Parse(((SymbolType)symbol).ObjectsList[contador].Position.top) < top) top = System.Int32.Parse(((SymbolType)symbol).ObjectsList[contador].Position.top);
                            break;
                        case "Line":
                            ((SymbolType)symbol).ObjectsList[contador] = new LineType();
                            GenerateScreenLine(ref ((SymbolType)symbol).ObjectsList[contador], facTalkParser, (ScreenFT.Line)group.objects[contadorFT]);
                            ((SymbolType)symbol).ObjectsList[contador].TabOrder = (iObjIND + 1).ToString();
                            //Calculate bounding rectangle 
                            // A line's extent is read from the converted object, whose Position
                            // holds the real extent whatever order the end points are stored in.
                            if (System.Int32.Parse(((SymbolType)symbol).ObjectsList[contador].Position.right) > right) right = System.Int32.Parse(((SymbolType)symbol).ObjectsList[contador].Position.right);
                            if (System.Int32.Parse(((SymbolType)symbol).ObjectsList[contador].Position.bottom) > bottom) bottom = System.Int32.Parse(((SymbolType)symbol).ObjectsList[contador].Position.bottom);
                            if (System.Int32.Parse(((SymbolType)symbol).ObjectsList[contador].Position.left) < left) left = System.Int32.Parse(((SymbolType)symbol).ObjectsList[contador].Position.left);
                            if (System.Int32.Parse(((SymbolType)symbol).ObjectsList[contador].Position.top) < top) top = System.Int32.Parse(((SymbolType)symbol).ObjectsList[contador].Position.top);
                            break;
                        case "Ellipse":
                            ((SymbolType)symbol).ObjectsList[contador] = new EllipseType();
                            GenerateScreenEllipse(ref ((SymbolType)symbol).ObjectsList[contador], facTalkParser, (ScreenFT.Ellipse)group.objects[contadorFT]);
                            ((SymbolType)symbol).ObjectsList[contador].TabOrder = (iObjIND + 1).ToString();
                            //Calculate bounding rectangle 
                            if (System.Int32.Parse(((SymbolType)symbol).ObjectsList[contador].Position.right) > right) right = System.Int32.Parse(((SymbolType)symbol).ObjectsList[contador].Position.right);
                            if (System.Int32.Parse(((SymbolType)symbol).ObjectsList[contador].Position.bottom) > bottom) bottom = System.Int32.Parse(((SymbolType)symbol).ObjectsList[contador].Position.bottom);
                            if (System.Int32.Parse(((SymbolType)symbol).ObjectsList[contador].Position.left) < left) left = System.Int32.Parse(((SymbolType)symbol).ObjectsList[contador].Position.left);
                            if (System.Int32.Parse(((SymbolType)symbol).ObjectsList[contador].Position.top) < top) top = System.Int32.Parse(((SymbolType)symbol).ObjectsList[contador].Position.top);
                            break;
                        case "RoundedRectangle":
                            ((SymbolType)symbol).ObjectsList[contador] = new RoundedRectangleType();
                            // RoundedRectangle has its own target type and generator instead of
                            // sharing the RectangleType path used by Rectangle and Panel.
                            GenerateScreenRoundedRectangle(ref ((SymbolType)symbol).ObjectsList[contador], facTalkParser, (ScreenFT.RoundedRectangle)group.objects[contadorFT]);
                            ((SymbolType)symbol).ObjectsList[contador].TabOrder = (iObjIND + 1).ToString();
                            //Calculate bounding rectangle            
                            if (System.Int32.Parse(((SymbolType)symbol).ObjectsList[contador].Position.right) > right) right = System.Int32.Parse(((SymbolType)symbol).ObjectsList[contador].Position.right);
                            if (System.Int32.Parse(((SymbolType)symbol).ObjectsList[contador].Position.bottom) > bottom) bottom = System.Int32.Parse(((SymbolType)symbol).ObjectsList[contador].Position.bottom);
                            if (System.Int32.Parse(((SymbolType)symbol).ObjectsList[contador].Position.left) < left) left = System.Int32.Parse(((SymbolType)symbol).ObjectsList[contador].Position.left);
                            if (System.Int32.Parse(((SymbolType)symbol).ObjectsList[contador].Position.top) < top) top = System.Int32.Parse(((SymbolType)symbol).ObjectsList[contador].Position.top);
                            break;
                        // A Polyline yields one output object when its backStyle is "transparent"
                        // and two otherwise. The fill polygon, when present, gets no TabOrder and
                        // does not widen the bounds.
                        case "Polyline":
                            // The comparison is exact and case-sensitive. A null backStyle, or any
                            // spelling other than "transparent", therefore produces a fill
                            // polygon.
                            if (((ScreenFT.Polyline)group.objects[contadorFT]).backStyle != "transparent")
                            {
                                //Generate Polygon
                                nobjects++;
                                // Growing the array by one here, in step with nobjects, gives room
                                // for the extra slot. With animations the spare last slot survives
                                // because the new element is appended at the end. For example,
                                // length 4 with one spare becomes 5, and the last index is still
                                // the spare.
                                Array.Resize(ref ((SymbolType)symbol).ObjectsList, ((SymbolType)symbol).ObjectsList.Length + 1);
                                ((SymbolType)symbol).ObjectsList[contador] = new ClosedPolygonType();
                                // The source object in group.objects is changed in place and not
                                // copied. The saved value is therefore what it must hold again
                                // once this branch is done.
                                string lineStyle = ((ScreenFT.Polyline)group.objects[contadorFT]).lineStyle;
                                ((ScreenFT.Polyline)group.objects[contadorFT]).lineStyle = "none";
                                // The fill polygon takes the current slot and is drawn without a border.
                                // The source's lineStyle is then restored and contador advances, so the
                                // outline follows the fill and is drawn over it, as in the Arc branch.
                                GenerateScreenPolygon(ref ((SymbolType)symbol).ObjectsList[contador], facTalkParser, (ScreenFT.Polygon)group.objects[contadorFT]);
                                ((ScreenFT.Polyline)group.objects[contadorFT]).lineStyle = lineStyle;
                                // After this increment, the outline below writes to the next slot,
                                // and the loop header then adds one more, so the next source child
                                // lands after the outline. nobjects was raised above, so the loop
                                // still ends after the last source child.
                                contador++;
                            }
                            ((SymbolType)symbol).ObjectsList[contador] = new OpenPolygonType();
                            // Here contador points at the outline's slot. That is the only slot
                            // for a transparent Polyline, or the one after the fill for a filled
                            // one. The source is cast to ScreenFT.Polyline for this call, whereas
                            // the fill received it cast to ScreenFT.Polygon.
                            GenerateScreenPolyline(ref ((SymbolType)symbol).ObjectsList[contador], facTalkParser, (ScreenFT.Polyline)group.objects[contadorFT]);
                            // The TabOrder and bounding box below are taken from the outline.
                            ((SymbolType)symbol).ObjectsList[contador].TabOrder = (iObjIND + 1).ToString();
                            //Calculate bounding rectangle
                            if (System.Int32.Parse(((SymbolType)symbol).ObjectsList[contador].Position.right) > right) right = System.Int32.Parse(((SymbolType)symbol).ObjectsList[contador].Position.right);
                            if (System.Int32.Parse(((SymbolType)symbol).ObjectsList[contador].Position.bottom) > bottom) bottom = System.Int32.Parse(((SymbolType)symbol).ObjectsList[contador].Position.bottom);
                            if (System.Int32.Parse(((SymbolType)symbol).ObjectsList[contador].Position.left) < left) left = System.Int32.Parse(((SymbolType)symbol).ObjectsList[contador].Position.left);
                            if (System.Int32.Parse(((SymbolType)symbol).ObjectsList[contador].Position.top) < top) top = System.Int32.Parse(((SymbolType)symbol).ObjectsList[contador].Position.top);
                            break;
                        case "Polygon":
                            ((SymbolType)symbol).ObjectsList[contador] = new ClosedPolygonType();
                            // A Polygon becomes a single ClosedPolygonType. Unlike Polyline it
                            // never gets a second object, whatever its backStyle.
                            GenerateScreenPolygon(ref ((SymbolType)symbol).ObjectsList[contador], facTalkParser, (ScreenFT.Polygon)group.objects[contadorFT]);
                            ((SymbolType)symbol).ObjectsList[contador].TabOrder = (iObjIND + 1).ToString();
                            //Calculate bounding rectangle
                            if (System.Int32.Parse(((SymbolType)symbol).ObjectsList[contador].Position.right) > right) right = System.Int32.Parse(((SymbolType)symbol).ObjectsList[contador].Position.right);
                            if (System.Int32.Parse(((SymbolType)symbol).ObjectsList[contador].Position.bottom) > bottom) bottom = System.Int32.Parse(((SymbolType)symbol).ObjectsList[contador].Position.bottom);
                            if (System.Int32.Parse(((SymbolType)symbol).ObjectsList[contador].Position.left) < left) left = System.Int32.Parse(((SymbolType)symbol).ObjectsList[contador].Position.left);
                            if (System.Int32.Parse(((SymbolType)symbol).ObjectsList[contador].Position.top) < top) top = System.Int32.Parse(((SymbolType)symbol).ObjectsList[contador].Position.top);
                            break;
                        // Freehand follows the Polyline branch step for step, including the casts.
                        // A Freehand child must therefore cast to ScreenFT.Polyline, and also to
                        // ScreenFT.Polygon when it is filled.
                        case "Freehand":
                            // backStyle is read through a cast to ScreenFT.Polyline. A Freehand
                            // child that is not one throws here, and outside any local try that
                            // drops the whole group.
                            if (((ScreenFT.Polyline)group.objects[contadorFT]).backStyle != "transparent")
                            {
                                //Generate Polygon
                                nobjects++;
                                Array.Resize(ref ((SymbolType)symbol).ObjectsList, ((SymbolType)symbol).ObjectsList.Length + 1);
                                ((SymbolType)symbol).ObjectsList[contador] = new ClosedPolygonType();
                                // The same save, set to "none" and restore of lineStyle as in
                                // Polyline keeps the change from outliving this branch.
                                string lineStyle = ((ScreenFT.Polyline)group.objects[contadorFT]).lineStyle;
                                ((ScreenFT.Polyline)group.objects[contadorFT]).lineStyle = "none";
                                // The fill polygon takes the current slot and is drawn without a border.
                                // The source's lineStyle is then restored and contador advances, so the
                                // outline follows the fill and is drawn over it, as in the Arc branch.
                                GenerateScreenPolygon(ref ((SymbolType)symbol).ObjectsList[contador], facTalkParser, (ScreenFT.Polygon)group.objects[contadorFT]);
                                ((ScreenFT.Polyline)group.objects[contadorFT]).lineStyle = lineStyle;
                                // As in Polyline, this extra step is balanced by the nobjects
                                // increase above.
                                contador++;
                            }
                            ((SymbolType)symbol).ObjectsList[contador] = new OpenPolygonType();
                            GenerateScreenPolyline(ref ((SymbolType)symbol).ObjectsList[contador], facTalkParser, (ScreenFT.Polyline)group.objects[contadorFT]);
                            // The TabOrder and bounding box below are taken from the outline.
                            ((SymbolType)symbol).ObjectsList[contador].TabOrder = (iObjIND + 1).ToString();
                            //Calculate bounding rectangle
                            if (System.Int32.Parse(((SymbolType)symbol).ObjectsList[contador].Position.right) > right) right = System.Int32.Parse(((SymbolType)symbol).ObjectsList[contador].Position.right);
                            if (System.Int32.Parse(((SymbolType)symbol).ObjectsList[contador].Position.bottom) > bottom) bottom = System.Int32.Parse(((SymbolType)symbol).ObjectsList[contador].Position.bottom);
                            if (System.Int32.Parse(((SymbolType)symbol).ObjectsList[contador].Position.left) < left) left = System.Int32.Parse(((SymbolType)symbol).ObjectsList[contador].Position.left);
                            if (System.Int32.Parse(((SymbolType)symbol).ObjectsList[contador].Position.top) < top) top = System.Int32.Parse(((SymbolType)symbol).ObjectsList[contador].Position.top);
                            break;
                        // A Wedge becomes a closed polygon whose path is the centre point followed
                        // by points along the arc, scaled into the wedge's left, top, width and
                        // height box. The angles are used as radians, since they go straight into
                        // Math.Cos and Math.Sin.
                        case "Wedge":
                            // This local try means a bad wedge only empties its own slot. The
                            // catch sets that slot to null, and the rest of the group carries on.
                            try
                            {
                                // InvariantCulture makes "1.5" parse the same on every machine,
                                // whatever its decimal separator. A null or non-numeric angle
                                // throws into the local catch.
                                double startAngle = double.Parse(((ScreenFT.Wedge)group.objects[contadorFT]).startAngle, System.Globalization.CultureInfo.InvariantCulture);
                                double endAngle = double.Parse(((ScreenFT.Wedge)group.objects[contadorFT]).endAngle, System.Globalization.CultureInfo.InvariantCulture);

                                // Reading transform requires that object to exist; a null
                                // transform throws into the local catch. A null scale member is
                                // skipped and leaves the angles unchanged.
                                if (((ScreenFT.Wedge)group.objects[contadorFT]).transform.scaleHeight != null)
                                {
                                    // scaleHeight is parsed like the angles, but only its sign is
                                    // used here; its size plays no part in the angles.
                                    double sh = double.Parse(((ScreenFT.Wedge)group.objects[contadorFT]).transform.scaleHeight, System.Globalization.CultureInfo.InvariantCulture);
                                    // A negative scaleHeight mirrors the wedge vertically, taking
                                    // each angle a to -a. Start and end are swapped so the sweep
                                    // still runs upward. Example: 0..PI/2 becomes -PI/2..0.
                                    if (sh < 0)
                                    {
                                        double temp1 = startAngle;
                                        double temp2 = endAngle;
                                        startAngle = -temp2;
                                        endAngle = -temp1;
                                    }
                                }

                                if (((ScreenFT.Wedge)group.objects[contadorFT]).transform.scaleWidth != null)
                                {
                                    double sw = double.Parse(((ScreenFT.Wedge)group.objects[contadorFT]).transform.scaleWidth, System.Globalization.CultureInfo.InvariantCulture);
                                    // A negative scaleWidth mirrors horizontally, taking a to PI -
                                    // a, again with start and end swapped. Example: 0..PI/2
                                    // becomes PI/2..PI. With both scales negative the two mirrors
                                    // apply in turn, so 0..PI/2 becomes -PI/2..0 and then
                                    // PI..3PI/2.
                                    if (sw < 0)
                                    {
                                        double temp1 = startAngle;
                                        double temp2 = endAngle;
                                        startAngle = System.Math.PI - temp2;
                                        endAngle = System.Math.PI - temp1;
                                    }
                                }

                                // The sweep always runs upward from startAngle. An end below the
                                // start is carried one full turn on, so 3PI/2..PI/2 becomes
                                // 3PI/2..5PI/2. As in Arc, equal start and end angles also add a
                                // full turn, since a zero sweep would divide by zero below.
                                if (endAngle <= startAngle) endAngle = endAngle + 2 * System.Math.PI;

                                // The two lists collect the unit-circle points that can set the
                                // arc's extents. These are its start and end points plus every
                                // quarter-turn angle strictly inside the sweep, where cos or sin
                                // reaches plus or minus 1.
                                List<double> cosenos = new List<double>();
                                List<double> senos = new List<double>();
                                // This rounds startAngle up to the next multiple of PI/2. For
                                // PI/4, Ceiling(0.5) is 1 and the result is PI/2. For -PI/2 the
                                // result is -PI/2 itself, which the loop below skips as equal to
                                // the start.
                                double angulosquecuadran = System.Math.Ceiling(startAngle / (System.Math.PI / 2)) * System.Math.PI / 2;

                                // The start point always enters the extents, even when the sweep
                                // is shorter than a quarter turn and no quarter angle lies inside
                                // it.
                                cosenos.Add(System.Math.Cos(startAngle));
                                senos.Add(System.Math.Sin(startAngle));

                                // Example for PI/4..5PI/4: the loop visits PI/2 and PI and stops
                                // at 3PI/2. Together with the start and end points, the lists then
                                // hold the angles PI/4, PI/2, PI and 5PI/4.
                                for (double puntos = angulosquecuadran; puntos < endAngle; puntos = puntos + System.Math.PI / 2)
                                {
                                    // A quarter angle equal to the start is skipped because its
                                    // point is already in the lists.
                                    if (puntos != startAngle)
                                    {
                                        cosenos.Add(System.Math.Cos(puntos));
                                        senos.Add(System.Math.Sin(puntos));
                                    }
                                }
                                // The end point is added after the loop, since the loop takes only
                                // quarter angles below endAngle.
                                cosenos.Add(System.Math.Cos(endAngle));
                                senos.Add(System.Math.Sin(endAngle));

                                // The sentinels 2 and -2 lie outside the -1 to 1 range of sine and
                                // cosine, so the first point always replaces them.
                                double smaller = 2; double bigger = -2; double sidesmaller = 2; double sidebigger = -2;

                                // For PI/4..5PI/4 this gives cosines 0.707, 0, -1 and -0.707 and
                                // sines 0.707, 1, 0 and -0.707. smaller ends at -1, bigger at
                                // 0.707, sidesmaller at -0.707 and sidebigger at 1.
                                for (int i = 0; i < cosenos.Count; i++)
                                {
                                    // smaller and bigger track the horizontal extent from the
                                    // cosines; sidesmaller and sidebigger track the vertical
                                    // extent from the sines.
                                    smaller = System.Math.Min(smaller, cosenos[i]);
                                    bigger = System.Math.Max(bigger, cosenos[i]);
                                    sidesmaller = System.Math.Min(sidesmaller, senos[i]);
                                    sidebigger = System.Math.Max(sidebigger, senos[i]);
                                }

                                // These are the arc's width and height on a unit circle: 1.707
                                // each in the PI/4..5PI/4 example, or 1 and 1 for the quarter
                                // 0..PI/2.
                                double widthFromData = bigger - smaller;
                                double heightFromData = sidebigger - sidesmaller;

                                // The wedge's own box is parsed as doubles, so fractional values
                                // are accepted here. The bounds use Int32.Parse on the converted
                                // Position strings instead.
                                double xLeft = double.Parse(((ScreenFT.Wedge)group.objects[contadorFT]).left, System.Globalization.CultureInfo.InvariantCulture);
                                double xWidth = double.Parse(((ScreenFT.Wedge)group.objects[contadorFT]).width, System.Globalization.CultureInfo.InvariantCulture);
                                double xTop = double.Parse(((ScreenFT.Wedge)group.objects[contadorFT]).top, System.Globalization.CultureInfo.InvariantCulture);
                                double xHeight = double.Parse(((ScreenFT.Wedge)group.objects[contadorFT]).height, System.Globalization.CultureInfo.InvariantCulture);

                                // The unit-circle box is stretched onto the wedge's box. x = 0
                                // sits -smaller units right of its left edge, and y = 0 sits
                                // sidebigger units below its top, because screen y grows downward.
                                // Example for 0..PI/2 with left 10, top 20, width 100 and height
                                // 50: centerx is 10 and centery is 70.
                                double centerx = xLeft + (0 - smaller) * xWidth / widthFromData;
                                double centery = xTop + (sidebigger - 0) * xHeight / heightFromData;
                                // The factors are the horizontal and vertical radii in screen
                                // units. In that example they are 100 and 50, since the quarter
                                // arc spans one unit each way.
                                double factorWidth = xWidth / widthFromData;
                                double factorHeight = xHeight / heightFromData;

                                // The step in radians is about 3.49 divided by the larger radius,
                                // so consecutive points stay about 3.49 units apart along the
                                // larger axis whatever the size. Radius 100 gives 0.0349, about
                                // 180 points for a full turn. A zero width and height give an
                                // infinite step, so only the start and end points are emitted.
                                double granularity = 200 * System.Math.PI / 180 / System.Math.Max(factorWidth, factorHeight);

                                ((ScreenFT.Wedge)group.objects[contadorFT]).path += (int)centerx + " ";
                                ((ScreenFT.Wedge)group.objects[contadorFT]).path += (int)centery + " ";

                                // The centre point has already been appended before the arc
                                // points, so the point list runs from the centre out along the
                                // arc. All points are appended to the source wedge's path string
                                // with +=.
                                double ang;
                                // Points are emitted from startAngle in steps of granularity while
                                // below endAngle, then the end point. x uses +cos and y uses -sin
                                // to match screen orientation. Each coordinate is truncated to an
                                // int.
                                for (ang = startAngle; ang < endAngle; ang += granularity)
                                {
                                    ((ScreenFT.Wedge)group.objects[contadorFT]).path += (int)(centerx + factorWidth * System.Math.Cos(ang)) + " ";
                                    ((ScreenFT.Wedge)group.objects[contadorFT]).path += (int)(centery - factorHeight * System.Math.Sin(ang)) + " ";
                                }
                                // The loop stops before endAngle, so the end point is always
                                // emitted after it.
                                ((ScreenFT.Wedge)group.objects[contadorFT]).path += (int)(centerx + factorWidth * System.Math.Cos(endAngle)) + " ";
                                ((ScreenFT.Wedge)group.objects[contadorFT]).path += (int)(centery - factorHeight * System.Math.Sin(endAngle)) + " ";

                                //Generate Polygon
                                ((SymbolType)symbol).ObjectsList[contador] = new ClosedPolygonType();
                                // The source wedge is passed cast to ScreenFT.Polygon, carrying
                                // the path built above. It takes one slot and gets the shared
                                // TabOrder, and its converted Position widens the bounds like the
                                // single-slot shapes.
                                GenerateScreenPolygon(ref ((SymbolType)symbol).ObjectsList[contador], facTalkParser, (ScreenFT.Polygon)group.objects[contadorFT]);
                                ((SymbolType)symbol).ObjectsList[contador].TabOrder = (iObjIND + 1).ToString();
                                //Calculate bounding rectangle
                                if (System.Int32.Parse(((SymbolType)symbol).ObjectsList[contador].Position.right) > right) right = System.Int32.Parse(((SymbolType)symbol).ObjectsList[contador].Position.right);
                                if (System.Int32.Parse(((SymbolType)symbol).ObjectsList[contador].Position.bottom) > bottom) bottom = System.Int32.Parse(((SymbolType)symbol).ObjectsList[contador].Position.bottom);
                                if (System.Int32.Parse(((SymbolType)symbol).ObjectsList[contador].Position.left) < left) left = System.Int32.Parse(((SymbolType)symbol).ObjectsList[contador].Position.left);
                                if (System.Int32.Parse(((SymbolType)symbol).ObjectsList[contador].Position.top) < top) top = System.Int32.Parse(((SymbolType)symbol).ObjectsList[contador].Position.top);
                                // This break leaves the switch from inside the try, so the catch
                                // and the break after it are reached only on failure.
                                break;
                            }
                            catch
                            {
                                // The name is read through a cast to ScreenFT.Polygon, the same
                                // class the wedge was passed as. The null slot left behind is
                                // removed after the loop, and the wedge adds nothing to the
                                // bounds.
                                FtGlobal.Log(FtGlobal.currentFileGenerating, "Generate Wedge - Group", "Error generating object", ((ScreenFT.Polygon)group.objects[contadorFT]).name);
                                ((SymbolType)symbol).ObjectsList[contador] = null;
                            }
                            break;
                        // An Arc goes through the same angle, extent, centre and step calculation
                        // as Wedge, but its path has no centre point. It then produces an outline
                        // and, unless backStyle is "transparent", a fill polygon placed before the
                        // outline.
                        case "Arc":
                            try
                            {
                                // Parsing and both mirror steps match the Wedge branch exactly,
                                // including the swaps of start and end.
                                double startAngle = double.Parse(((ScreenFT.Arc)group.objects[contadorFT]).startAngle, System.Globalization.CultureInfo.InvariantCulture);
                                double endAngle = double.Parse(((ScreenFT.Arc)group.objects[contadorFT]).endAngle, System.Globalization.CultureInfo.InvariantCulture);

                                if (((ScreenFT.Arc)group.objects[contadorFT]).transform.scaleHeight != null)
                                {
                                    double sh = double.Parse(((ScreenFT.Arc)group.objects[contadorFT]).transform.scaleHeight, System.Globalization.CultureInfo.InvariantCulture);
                                    if (sh < 0)
                                    {
                                        double temp1 = startAngle;
                                        double temp2 = endAngle;
                                        startAngle = -temp2;
                                        endAngle = -temp1;
                                    }
                                }

                                if (((ScreenFT.Arc)group.objects[contadorFT]).transform.scaleWidth != null)
                                {
                                    double sw = double.Parse(((ScreenFT.Arc)group.objects[contadorFT]).transform.scaleWidth, System.Globalization.CultureInfo.InvariantCulture);
                                    if (sw < 0)
                                    {
                                        double temp1 = startAngle;
                                        double temp2 = endAngle;
                                        startAngle = System.Math.PI - temp2;
                                        endAngle = System.Math.PI - temp1;
                                    }
                                }

                                // Equal start and end angles add a full turn, so a zero-length
                                // arc becomes a complete circle.
                                if (endAngle <= startAngle) endAngle = endAngle + 2 * System.Math.PI;

                                // Extents are collected as in Wedge: the start, every quarter
                                // angle strictly inside the sweep, and the end.
                                List<double> cosenos = new List<double>();
                                List<double> senos = new List<double>();
                                double angulosquecuadran = System.Math.Ceiling(startAngle / (System.Math.PI / 2)) * System.Math.PI / 2;

                                cosenos.Add(System.Math.Cos(startAngle));
                                senos.Add(System.Math.Sin(startAngle));

                                for (double puntos = angulosquecuadran; puntos < endAngle; puntos = puntos + System.Math.PI / 2)
                                {
                                    if (puntos != startAngle)
                                    {
                                        cosenos.Add(System.Math.Cos(puntos));
                                        senos.Add(System.Math.Sin(puntos));
                                    }
                                }
                                cosenos.Add(System.Math.Cos(endAngle));
                                senos.Add(System.Math.Sin(endAngle));

                                double smaller = 2; double bigger = -2; double sidesmaller = 2; double sidebigger = -2;

                                for (int i = 0; i < cosenos.Count; i++)
                                {
                                    smaller = System.Math.Min(smaller, cosenos[i]);
                                    bigger = System.Math.Max(bigger, cosenos[i]);
                                    sidesmaller = System.Math.Min(sidesmaller, senos[i]);
                                    sidebigger = System.Math.Max(sidebigger, senos[i]);
                                }

                                // A full-turn arc, for example one with equal start and end
                                // angles, spans -1 to 1 both ways. Both values are then 2, and the
                                // radii are half the width and height.
                                double widthFromData = bigger - smaller;
                                double heightFromData = sidebigger - sidesmaller;

                                double xLeft = double.Parse(((ScreenFT.Arc)group.objects[contadorFT]).left, System.Globalization.CultureInfo.InvariantCulture);
                                double xWidth = double.Parse(((ScreenFT.Arc)group.objects[contadorFT]).width, System.Globalization.CultureInfo.InvariantCulture);
                                double xTop = double.Parse(((ScreenFT.Arc)group.objects[contadorFT]).top, System.Globalization.CultureInfo.InvariantCulture);
                                double xHeight = double.Parse(((ScreenFT.Arc)group.objects[contadorFT]).height, System.Globalization.CultureInfo.InvariantCulture);

                                // Centre and radii follow the Wedge formulas. For an arc 0..PI/2
                                // in a box at left 10, top 20, width 100 and height 50, the centre
                                // is (10, 70) and the radii are 100 and 50.
                                double centerx = xLeft + (0 - smaller) * xWidth / widthFromData;
                                double centery = xTop + (sidebigger - 0) * xHeight / heightFromData;
                                double factorWidth = xWidth / widthFromData;
                                double factorHeight = xHeight / heightFromData;

                                //Calculate granularity
                                double granularity = 200 * System.Math.PI / 180 / System.Math.Max(factorWidth, factorHeight);

                                double ang;
                                // Points start at startAngle and advance by the step while below
                                // endAngle. Unlike Wedge, nothing precedes them, so the path
                                // begins on the arc itself.
                                for (ang = startAngle; ang < endAngle; ang += granularity)
                                {
                                    ((ScreenFT.Arc)group.objects[contadorFT]).path += (int)(centerx + factorWidth * System.Math.Cos(ang)) + " ";
                                    ((ScreenFT.Arc)group.objects[contadorFT]).path += (int)(centery - factorHeight * System.Math.Sin(ang)) + " ";
                                }
                                // The loop stops before endAngle, so the end point is always
                                // emitted after it.
                                ((ScreenFT.Arc)group.objects[contadorFT]).path += (int)(centerx + factorWidth * System.Math.Cos(endAngle)) + " ";
                                ((ScreenFT.Arc)group.objects[contadorFT]).path += (int)(centery - factorHeight * System.Math.Sin(endAngle)) + " ";

                                // lineStyle is saved before the fill changes it and written back
                                // after the if on both of its branches, so the outline sees the
                                // source value. For a transparent arc that write leaves the value
                                // as it was.
                                string lineStyle = ((ScreenFT.Arc)group.objects[contadorFT]).lineStyle;

                                // This is the same exact comparison as in Polyline: a null
                                // backStyle or any other spelling counts as filled.
                                if (((ScreenFT.Arc)group.objects[contadorFT]).backStyle != "transparent")
                                {
                                    //Generate Polygon
                                    nobjects++;
                                    // The Arc branch grows the array first, writes the fill
                                    // polygon at the current slot and only then advances contador.
                                    // That puts the fill before the outline, so the outline is
                                    // drawn over it. Polyline and Freehand do the same.
                                    Array.Resize(ref ((SymbolType)symbol).ObjectsList, ((SymbolType)symbol).ObjectsList.Length + 1);
                                    ((SymbolType)symbol).ObjectsList[contador] = new ClosedPolygonType();
                                    ((ScreenFT.Arc)group.objects[contadorFT]).lineStyle = "none";
                                    // The fill uses the same path as the outline. It gets no
                                    // TabOrder and is not counted in the bounds.
                                    GenerateScreenPolygon(ref ((SymbolType)symbol).ObjectsList[contador], facTalkParser, (ScreenFT.Polygon)group.objects[contadorFT]);
                                    // As in Polyline, this step is balanced by the nobjects
                                    // increase above, so the loop still ends after the last source
                                    // child.
                                    contador++;
                                }
                                ((ScreenFT.Arc)group.objects[contadorFT]).lineStyle = lineStyle;
                                ((SymbolType)symbol).ObjectsList[contador] = new OpenPolygonType();
                                // The outline is generated from the arc cast to ScreenFT.Polyline.
                                // Only the outline gets the TabOrder and widens the bounds.
                                GenerateScreenPolyline(ref ((SymbolType)symbol).ObjectsList[contador], facTalkParser, (ScreenFT.Polyline)group.objects[contadorFT]);
                                ((SymbolType)symbol).ObjectsList[contador].TabOrder = (iObjIND + 1).ToString();
                                //Calculate bounding rectangle
                                if (System.Int32.Parse(((SymbolType)symbol).ObjectsList[contador].Position.right) > right) right = System.Int32.Parse(((SymbolType)symbol).ObjectsList[contador].Position.right);
                                if (System.Int32.Parse(((SymbolType)symbol).ObjectsList[contador].Position.bottom) > bottom) bottom = System.Int32.Parse(((SymbolType)symbol).ObjectsList[contador].Position.bottom);
                                if (System.Int32.Parse(((SymbolType)symbol).ObjectsList[contador].Position.left) < left) left = System.Int32.Parse(((SymbolType)symbol).ObjectsList[contador].Position.left);
                                if (System.Int32.Parse(((SymbolType)symbol).ObjectsList[contador].Position.top) < top) top = System.Int32.Parse(((SymbolType)symbol).ObjectsList[contador].Position.top);
                                // As in Wedge, this break leaves from inside the try, so the catch
                                // below runs only on failure.
                                break;
                            }
                            catch
                            {
                                // A failure after the fill was written leaves that fill polygon in
                                // place, while the catch nulls the outline slot. The name is read
                                // through a cast to ScreenFT.Polyline.
                                FtGlobal.Log(FtGlobal.currentFileGenerating, "Generate Arc - Group", "Error generating object", ((ScreenFT.Polyline)group.objects[contadorFT]).name);
                                ((SymbolType)symbol).ObjectsList[contador] = null;
                            }
                            break;
                        // Panel is converted exactly like Rectangle, with the same generator and
                        // target type, so a Panel child must cast to ScreenFT.Rectangle.
                        case "Panel":
                            ((SymbolType)symbol).ObjectsList[contador] = new RectangleType();
                            GenerateScreenRectangle(ref ((SymbolType)symbol).ObjectsList[contador], facTalkParser, (ScreenFT.Rectangle)group.objects[contadorFT]);
                            ((SymbolType)symbol).ObjectsList[contador].TabOrder = (iObjIND + 1).ToString();
                            //Calculate bounding rectangle      
                            if (System.Int32.Parse(((SymbolType)symbol).ObjectsList[contador].Position.right) > right) right = System.Int32.Parse(((SymbolType)symbol).ObjectsList[contador].Position.right);
                            if (System.Int32.Parse(((SymbolType)symbol).ObjectsList[contador].Position.bottom) > bottom) bottom = System.Int32.Parse(((SymbolType)symbol).ObjectsList[contador].Position.bottom);
                            if (System.Int32.Parse(((SymbolType)symbol).ObjectsList[contador].Position.left) < left) left = System.Int32.Parse(((SymbolType)symbol).ObjectsList[contador].Position.left);
                            if (System.Int32.Parse(((SymbolType)symbol).ObjectsList[contador].Position.top) < top) top = System.Int32.Parse(((SymbolType)symbol).ObjectsList[contador].Position.top);
                            break;
                        // Image is the only source type that becomes a LinkedPictureType.
                        case "Image":
                            ((SymbolType)symbol).ObjectsList[contador] = new LinkedPictureType();
                            GenerateScreenImage(ref ((SymbolType)symbol).ObjectsList[contador], facTalkParser, (ScreenFT.Image)group.objects[contadorFT]);
                            ((SymbolType)symbol).ObjectsList[contador].TabOrder = (iObjIND + 1).ToString();
                            //Calculate bounding rectangle       
                            if (System.Int32.Parse(((SymbolType)symbol).ObjectsList[contador].Position.right) > right) right = System.Int32.Parse(((SymbolType)symbol).ObjectsList[contador].Position.right);
                            if (System.Int32.Parse(((SymbolType)symbol).ObjectsList[contador].Position.bottom) > bottom) bottom = System.Int32.Parse(((SymbolType)symbol).ObjectsList[contador].Position.bottom);
                            if (System.Int32.Parse(((SymbolType)symbol).ObjectsList[contador].Position.left) < left) left = System.Int32.Parse(((SymbolType)symbol).ObjectsList[contador].Position.left);
                            if (System.Int32.Parse(((SymbolType)symbol).ObjectsList[contador].Position.top) < top) top = System.Int32.Parse(((SymbolType)symbol).ObjectsList[contador].Position.top);
                            break;

                        // Text starts as a RectangleType but is filled by GenerateText.
                        // StringDisplay and NumericDisplay below use the plain rectangle generator
                        // instead.
                        case "Text":
                            ((SymbolType)symbol).ObjectsList[contador] = new RectangleType();
                            GenerateText(ref ((SymbolType)symbol).ObjectsList[contador], facTalkParser, (ScreenFT.Text)group.objects[contadorFT]);
                            ((SymbolType)symbol).ObjectsList[contador].TabOrder = (iObjIND + 1).ToString();
                            //Calculate bounding rectangle         
                            if (System.Int32.Parse(((SymbolType)symbol).ObjectsList[contador].Position.right) > right) right = System.Int32.Parse(((SymbolType)symbol).ObjectsList[contador].Position.right);
                            if (System.Int32.Parse(((SymbolType)symbol).ObjectsList[contador].Position.bottom) > bottom) bottom = System.Int32.Parse(((SymbolType)symbol).ObjectsList[contador].Position.bottom);
                            if (System.Int32.Parse(((SymbolType)symbol).ObjectsList[contador].Position.left) < left) left = System.Int32.Parse(((SymbolType)symbol).ObjectsList[contador].Position.left);
                            if (System.Int32.Parse(((SymbolType)symbol).ObjectsList[contador].Position.top) < top) top = System.Int32.Parse(((SymbolType)symbol).ObjectsList[contador].Position.top);
                            break;
                        // StringDisplay, NumericDisplay and TimeAndDateDisplay each reuse the
                        // Rectangle path, so each such child must cast to ScreenFT.Rectangle.
                        case "StringDisplay":
                            ((SymbolType)symbol).ObjectsList[contador] = new RectangleType();
                            GenerateScreenRectangle(ref ((SymbolType)symbol).ObjectsList[contador], facTalkParser, (ScreenFT.Rectangle)group.objects[contadorFT]);
                            ((SymbolType)symbol).ObjectsList[contador].TabOrder = (iObjIND + 1).ToString();
                            //Calculate bounding rectangle         
                            if (System.Int32.Parse(((SymbolType)symbol).ObjectsList[contador].Position.right) > right) right = System.Int32.Parse(((SymbolType)symbol).ObjectsList[contador].Position.right);
                            if (System.Int32.Parse(((SymbolType)symbol).ObjectsList[contador].Position.bottom) > bottom) bottom = System.Int32.Parse(((SymbolType)symbol).ObjectsList[contador].Position.bottom);
                            if (System.Int32.Parse(((SymbolType)symbol).ObjectsList[contador].Position.left) < left) left = System.Int32.Parse(((SymbolType)symbol).ObjectsList[contador].Position.left);
                            if (System.Int32.Parse(((SymbolType)symbol).ObjectsList[contador].Position.top) < top) top = System.Int32.Parse(((SymbolType)symbol).ObjectsList[contador].Position.top);
                            break;
                        case "NumericDisplay":
                            ((SymbolType)symbol).ObjectsList[contador] = new RectangleType();
                            GenerateScreenRectangle(ref ((SymbolType)symbol).ObjectsList[contador], facTalkParser, (ScreenFT.Rectangle)group.objects[contadorFT]);
                            ((SymbolType)symbol).ObjectsList[contador].TabOrder = (iObjIND + 1).ToString();
                            //Calculate bounding rectangle         
                            if (System.Int32.Parse(((SymbolType)symbol).ObjectsList[contador].Position.right) > right) right = System.Int32.Parse(((SymbolType)symbol).ObjectsList[contador].Position.right);
                            if (System.Int32.Parse(((SymbolType)symbol).ObjectsList[contador].Position.bottom) > bottom) bottom = System.Int32.Parse(((SymbolType)symbol).ObjectsList[contador].Position.bottom);
                            if (System.Int32.Parse(((SymbolType)symbol).ObjectsList[contador].Position.left) < left) left = System.Int32.Parse(((SymbolType)symbol).ObjectsList[contador].Position.left);
                            if (System.Int32.Parse(((SymbolType)symbol).ObjectsList[contador].Position.top) < top) top = System.Int32.Parse(((SymbolType)symbol).ObjectsList[contador].Position.top);
                            break;
                        // NumericDisplaySE becomes a TextType and is passed cast to ScreenFT.Text,
                        // as are the two Enable input types below.
                        case "NumericDisplaySE":
                            ((SymbolType)symbol).ObjectsList[contador] = new TextType();
                            GenerateScreenNumericDisplaySE(ref ((SymbolType)symbol).ObjectsList[contador], facTalkParser, (ScreenFT.Text)group.objects[contadorFT]);
                            ((SymbolType)symbol).ObjectsList[contador].TabOrder = (iObjIND + 1).ToString();
                            //Calculate bounding rectangle         
                            if (System.Int32.Parse(((SymbolType)symbol).ObjectsList[contador].Position.right) > right) right = System.Int32.Parse(((SymbolType)symbol).ObjectsList[contador].Position.right);
                            if (System.Int32.Parse(((SymbolType)symbol).ObjectsList[contador].Position.bottom) > bottom) bottom = System.Int32.Parse(((SymbolType)symbol).ObjectsList[contador].Position.bottom);
                            if (System.Int32.Parse(((SymbolType)symbol).ObjectsList[contador].Position.left) < left) left = System.Int32.Parse(((SymbolType)symbol).ObjectsList[contador].Position.left);
                            if (System.Int32.Parse(((SymbolType)symbol).ObjectsList[contador].Position.top) < top) top = System.Int32.Parse(((SymbolType)symbol).ObjectsList[contador].Position.top);
                            break;
                        // StringInput and NumericInput both become a TextBoxType, each with its
                        // own generator and source class.
                        case "StringInput":
                            ((SymbolType)symbol).ObjectsList[contador] = new TextBoxType();
                            GenerateScreenStringInput(ref ((SymbolType)symbol).ObjectsList[contador], facTalkParser, (ScreenFT.StringInput)group.objects[contadorFT]);
                            ((SymbolType)symbol).ObjectsList[contador].TabOrder = (iObjIND + 1).ToString();
                            //Calculate bounding rectangle         
                            if (System.Int32.Parse(((SymbolType)symbol).ObjectsList[contador].Position.right) > right) right = System.Int32.Parse(((SymbolType)symbol).ObjectsList[contador].Position.right);
                            if (System.Int32.Parse(((SymbolType)symbol).ObjectsList[contador].Position.bottom) > bottom) bottom = System.Int32.Parse(((SymbolType)symbol).ObjectsList[contador].Position.bottom);
                            if (System.Int32.Parse(((SymbolType)symbol).ObjectsList[contador].Position.left) < left) left = System.Int32.Parse(((SymbolType)symbol).ObjectsList[contador].Position.left);
                            if (System.Int32.Parse(((SymbolType)symbol).ObjectsList[contador].Position.top) < top) top = System.Int32.Parse(((SymbolType)symbol).ObjectsList[contador].Position.top);
                            break;
                        // StringInputEnable and NumericInputEnable share GenerateTextInput and a
                        // TextType target, so the two are converted identically.
                        case "StringInputEnable":
                            ((SymbolType)symbol).ObjectsList[contador] = new TextType();
                            GenerateTextInput(ref ((SymbolType)symbol).ObjectsList[contador], facTalkParser, (ScreenFT.Text)group.objects[contadorFT]);
                            ((SymbolType)symbol).ObjectsList[contador].TabOrder = (iObjIND + 1).ToString();
                            //Calculate bounding rectangle         
                            if (System.Int32.Parse(((SymbolType)symbol).ObjectsList[contador].Position.right) > right) right = System.Int32.Parse(((SymbolType)symbol).ObjectsList[contador].Position.right);
                            if (System.Int32.Parse(((SymbolType)symbol).ObjectsList[contador].Position.bottom) > bottom) bottom = System.Int32.Parse(((SymbolType)symbol).ObjectsList[contador].Position.bottom);
                            if (System.Int32.Parse(((SymbolType)symbol).ObjectsList[contador].Position.left) < left) left = System.Int32.Parse(((SymbolType)symbol).ObjectsList[contador].Position.left);
                            if (System.Int32.Parse(((SymbolType)symbol).ObjectsList[contador].Position.top) < top) top = System.Int32.Parse(((SymbolType)symbol).ObjectsList[contador].Position.top);
                            break;
                        case "NumericInput":
                            ((SymbolType)symbol).ObjectsList[contador] = new TextBoxType();
                            GenerateScreenNumericInput(ref ((SymbolType)symbol).ObjectsList[contador], facTalkParser, (ScreenFT.NumericInput)group.objects[contadorFT]);
                            ((SymbolType)symbol).ObjectsList[contador].TabOrder = (iObjIND + 1).ToString();
                            //Calculate bounding rectangle         
                            if (System.Int32.Parse(((SymbolType)symbol).ObjectsList[contador].Position.right) > right) right = System.Int32.Parse(((SymbolType)symbol).ObjectsList[contador].Position.right);
                            if (System.Int32.Parse(((SymbolType)symbol).ObjectsList[contador].Position.bottom) > bottom) bottom = System.Int32.Parse(((SymbolType)symbol).ObjectsList[contador].Position.bottom);
                            if (System.Int32.Parse(((SymbolType)symbol).ObjectsList[contador].Position.left) < left) left = System.Int32.Parse(((SymbolType)symbol).ObjectsList[contador].Position.left);
                            if (System.Int32.Parse(((SymbolType)symbol).ObjectsList[contador].Position.top) < top) top = System.Int32.Parse(((SymbolType)symbol).ObjectsList[contador].Position.top);
                            break;
                        case "NumericInputEnable":
                            ((SymbolType)symbol).ObjectsList[contador] = new TextType();
                            GenerateTextInput(ref ((SymbolType)symbol).ObjectsList[contador], facTalkParser, (ScreenFT.Text)group.objects[contadorFT]);
                            ((SymbolType)symbol).ObjectsList[contador].TabOrder = (iObjIND + 1).ToString();
                            //Calculate bounding rectangle         
                            if (System.Int32.Parse(((SymbolType)symbol).ObjectsList[contador].Position.right) > right) right = System.Int32.Parse(((SymbolType)symbol).ObjectsList[contador].Position.right);
                            if (System.Int32.Parse(((SymbolType)symbol).ObjectsList[contador].Position.bottom) > bottom) bottom = System.Int32.Parse(((SymbolType)symbol).ObjectsList[contador].Position.bottom);
                            if (System.Int32.Parse(((SymbolType)symbol).ObjectsList[contador].Position.left) < left) left = System.Int32.Parse(((SymbolType)symbol).ObjectsList[contador].Position.left);
                            if (System.Int32.Parse(((SymbolType)symbol).ObjectsList[contador].Position.top) < top) top = System.Int32.Parse(((SymbolType)symbol).ObjectsList[contador].Position.top);
                            break;

                        // InterlockedButton is the only source type mapped to RadioButtonType.
                        case "InterlockedButton":
                            ((SymbolType)symbol).ObjectsList[contador] = new RadioButtonType();
                            GenerateScreenInterLockedButton(ref ((SymbolType)symbol).ObjectsList[contador], facTalkParser, (ScreenFT.InterlockedButton)group.objects[contadorFT]);
                            ((SymbolType)symbol).ObjectsList[contador].TabOrder = (iObjIND + 1).ToString();
                            //Calculate bounding rectangle         
                            if (System.Int32.Parse(((SymbolType)symbol).ObjectsList[contador].Position.right) > right) right = System.Int32.Parse(((SymbolType)symbol).ObjectsList[contador].Position.right);
                            if (System.Int32.Parse(((SymbolType)symbol).ObjectsList[contador].Position.bottom) > bottom) bottom = System.Int32.Parse(((SymbolType)symbol).ObjectsList[contador].Position.bottom);
                            if (System.Int32.Parse(((SymbolType)symbol).ObjectsList[contador].Position.left) < left) left = System.Int32.Parse(((SymbolType)symbol).ObjectsList[contador].Position.left);
                            if (System.Int32.Parse(((SymbolType)symbol).ObjectsList[contador].Position.top) < top) top = System.Int32.Parse(((SymbolType)symbol).ObjectsList[contador].Position.top);
                            break;
                        // RampButton, KeyButton, Button and PrintButton become a ButtonType, each
                        // through its own generator.
                        case "RampButton":
                            ((SymbolType)symbol).ObjectsList[contador] = new ButtonType();
                            GenerateScreenRampButton(ref ((SymbolType)symbol).ObjectsList[contador], facTalkParser, (ScreenFT.RampButton)group.objects[contadorFT]);
                            ((SymbolType)symbol).ObjectsList[contador].TabOrder = (iObjIND + 1).ToString();
                            //Calculate bounding rectangle         
                            if (System.Int32.Parse(((SymbolType)symbol).ObjectsList[contador].Position.right) > right) right = System.Int32.Parse(((SymbolType)symbol).ObjectsList[contador].Position.right);
                            if (System.Int32.Parse(((SymbolType)symbol).ObjectsList[contador].Position.bottom) > bottom) bottom = System.Int32.Parse(((SymbolType)symbol).ObjectsList[contador].Position.bottom);
                            if (System.Int32.Parse(((SymbolType)symbol).ObjectsList[contador].Position.left) < left) left = System.Int32.Parse(((SymbolType)symbol).ObjectsList[contador].Position.left);
                            if (System.Int32.Parse(((SymbolType)symbol).ObjectsList[contador].Position.top) < top) top = System.Int32.Parse(((SymbolType)symbol).ObjectsList[contador].Position.top);
                            break;

                        // BarGraph starts from a RectangleType, which GenerateScreenBarGraph fills
                        // instead of the plain rectangle generator.
                        case "BarGraph":
                            ((SymbolType)symbol).ObjectsList[contador] = new RectangleType();                         
                            GenerateScreenBarGraph(ref ((SymbolType)symbol).ObjectsList[contador], facTalkParser, (ScreenFT.BarGraph)group.objects[contadorFT]);
                            ((SymbolType)symbol).ObjectsList[contador].TabOrder = (iObjIND + 1).ToString();
                            //Calculate bounding rectangle         
                            if (System.Int32.Parse(((SymbolType)symbol).ObjectsList[contador].Position.right) > right) right = System.Int32.Parse(((SymbolType)symbol).ObjectsList[contador].Position.right);
                            if (System.Int32.Parse(((SymbolType)symbol).ObjectsList[contador].Position.bottom) > bottom) bottom = System.Int32.Parse(((SymbolType)symbol).ObjectsList[contador].Position.bottom);
                            if (System.Int32.Parse(((SymbolType)symbol).ObjectsList[contador].Position.left) < left) left = System.Int32.Parse(((SymbolType)symbol).ObjectsList[contador].Position.left);
                            if (System.Int32.Parse(((SymbolType)symbol).ObjectsList[contador].Position.top) < top) top = System.Int32.Parse(((SymbolType)symbol).ObjectsList[contador].Position.top);
                            break;
                        // Gauge and ShutdownButton are the two source types that become a
                        // LinkedSymbolType.
                        case "Gauge":
                            ((SymbolType)symbol).ObjectsList[contador] = new LinkedSymbolType();
                            GenerateScreenGauge(ref ((SymbolType)symbol).ObjectsList[contador], facTalkParser, (ScreenFT.Gauge)group.objects[contadorFT]);
                            ((SymbolType)symbol).ObjectsList[contador].TabOrder = (iObjIND + 1).ToString();
                            //Calculate bounding rectangle         
                            if (System.Int32.Parse(((SymbolType)symbol).ObjectsList[contador].Position.right) > right) right = System.Int32.Parse(((SymbolType)symbol).ObjectsList[contador].Position.right);
                            if (System.Int32.Parse(((SymbolType)symbol).ObjectsList[contador].Position.bottom) > bottom) bottom = System.Int32.Parse(((SymbolType)symbol).ObjectsList[contador].Position.bottom);
                            if (System.Int32.Parse(((SymbolType)symbol).ObjectsList[contador].Position.left) < left) left = System.Int32.Parse(((SymbolType)symbol).ObjectsList[contador].Position.left);
                            if (System.Int32.Parse(((SymbolType)symbol).ObjectsList[contador].Position.top) < top) top = System.Int32.Parse(((SymbolType)symbol).ObjectsList[contador].Position.top);
                            break;

                        case "TimeAndDateDisplay":
                            ((SymbolType)symbol).ObjectsList[contador] = new RectangleType();
                            GenerateScreenRectangle(ref ((SymbolType)symbol).ObjectsList[contador], facTalkParser, (ScreenFT.Rectangle)group.objects[contadorFT]);
                            ((SymbolType)symbol).ObjectsList[contador].TabOrder = (iObjIND + 1).ToString();
                            //Calculate bounding rectangle         
                            if (System.Int32.Parse(((SymbolType)symbol).ObjectsList[contador].Position.right) > right) right = System.Int32.Parse(((SymbolType)symbol).ObjectsList[contador].Position.right);
                            if (System.Int32.Parse(((SymbolType)symbol).ObjectsList[contador].Position.bottom) > bottom) bottom = System.Int32.Parse(((SymbolType)symbol).ObjectsList[contador].Position.bottom);
                            if (System.Int32.Parse(((SymbolType)symbol).ObjectsList[contador].Position.left) < left) left = System.Int32.Parse(((SymbolType)symbol).ObjectsList[contador].Position.left);
                            if (System.Int32.Parse(((SymbolType)symbol).ObjectsList[contador].Position.top) < top) top = System.Int32.Parse(((SymbolType)symbol).ObjectsList[contador].Position.top);
                            break;
                        // The Momentary, Maintained, Latched and Multistate buttons,
                        // MultistateIndicator and Scale all start from a GroupType, as nested
                        // groups do.
                        case "MomentaryButton":
                            ((SymbolType)symbol).ObjectsList[contador] = new GroupType();
                            GenerateScreenMomentaryButton(ref ((SymbolType)symbol).ObjectsList[contador], facTalkParser, (ScreenFT.MomentaryButton)group.objects[contadorFT]);
                            ((SymbolType)symbol).ObjectsList[contador].TabOrder = (iObjIND + 1).ToString();
                            //Calculate bounding rectangle         
                            if (System.Int32.Parse(((SymbolType)symbol).ObjectsList[contador].Position.right) > right) right = System.Int32.Parse(((SymbolType)symbol).ObjectsList[contador].Position.right);
                            if (System.Int32.Parse(((SymbolType)symbol).ObjectsList[contador].Position.bottom) > bottom) bottom = System.Int32.Parse(((SymbolType)symbol).ObjectsList[contador].Position.bottom);
                            if (System.Int32.Parse(((SymbolType)symbol).ObjectsList[contador].Position.left) < left) left = System.Int32.Parse(((SymbolType)symbol).ObjectsList[contador].Position.left);
                            if (System.Int32.Parse(((SymbolType)symbol).ObjectsList[contador].Position.top) < top) top = System.Int32.Parse(((SymbolType)symbol).ObjectsList[contador].Position.top);
                            break;
                        case "MaintainedButton":
                            ((SymbolType)symbol).ObjectsList[contador] = new GroupType();
                            GenerateScreenMaintainedButton(ref ((SymbolType)symbol).ObjectsList[contador], facTalkParser, (ScreenFT.MaintainedButton)group.objects[contadorFT]);
                            ((SymbolType)symbol).ObjectsList[contador].TabOrder = (iObjIND + 1).ToString();
                            //Calculate bounding rectangle         
                            if (System.Int32.Parse(((SymbolType)symbol).ObjectsList[contador].Position.right) > right) right = System.Int32.Parse(((SymbolType)symbol).ObjectsList[contador].Position.right);
                            if (System.Int32.Parse(((SymbolType)symbol).ObjectsList[contador].Position.bottom) > bottom) bottom = System.Int32.Parse(((SymbolType)symbol).ObjectsList[contador].Position.bottom);
                            if (System.Int32.Parse(((SymbolType)symbol).ObjectsList[contador].Position.left) < left) left = System.Int32.Parse(((SymbolType)symbol).ObjectsList[contador].Position.left);
                            if (System.Int32.Parse(((SymbolType)symbol).ObjectsList[contador].Position.top) < top) top = System.Int32.Parse(((SymbolType)symbol).ObjectsList[contador].Position.top);
                            break;
                        case "LatchedButton":
                            ((SymbolType)symbol).ObjectsList[contador] = new GroupType();
                            // LatchedButton is the only leaf type whose generator also receives
                            // the screen data passed into this method.
                            GenerateScreenLatchedButton(ref ((SymbolType)symbol).ObjectsList[contador], data, facTalkParser, (ScreenFT.LatchedButton)group.objects[contadorFT]);
                            ((SymbolType)symbol).ObjectsList[contador].TabOrder = (iObjIND + 1).ToString();
                            //Calculate bounding rectangle         
                            if (System.Int32.Parse(((SymbolType)symbol).ObjectsList[contador].Position.right) > right) right = System.Int32.Parse(((SymbolType)symbol).ObjectsList[contador].Position.right);
                            if (System.Int32.Parse(((SymbolType)symbol).ObjectsList[contador].Position.bottom) > bottom) bottom = System.Int32.Parse(((SymbolType)symbol).ObjectsList[contador].Position.bottom);
                            if (System.Int32.Parse(((SymbolType)symbol).ObjectsList[contador].Position.left) < left) left = System.Int32.Parse(((SymbolType)symbol).ObjectsList[contador].Position.left);
                            if (System.Int32.Parse(((SymbolType)symbol).ObjectsList[contador].Position.top) < top) top = System.Int32.Parse(((SymbolType)symbol).ObjectsList[contador].Position.top);
                            break;
                        case "MultistateButton":
                            ((SymbolType)symbol).ObjectsList[contador] = new GroupType();
                            GenerateScreenMultistateButton(ref ((SymbolType)symbol).ObjectsList[contador], facTalkParser, (ScreenFT.MultistateButton)group.objects[contadorFT]);
                            ((SymbolType)symbol).ObjectsList[contador].TabOrder = (iObjIND + 1).ToString();
                            //Calculate bounding rectangle         
                            if (System.Int32.Parse(((SymbolType)symbol).ObjectsList[contador].Position.right) > right) right = System.Int32.Parse(((SymbolType)symbol).ObjectsList[contador].Position.right);
                            if (System.Int32.Parse(((SymbolType)symbol).ObjectsList[contador].Position.bottom) > bottom) bottom = System.Int32.Parse(((SymbolType)symbol).ObjectsList[contador].Position.bottom);
                            if (System.Int32.Parse(((SymbolType)symbol).ObjectsList[contador].Position.left) < left) left = System.Int32.Parse(((SymbolType)symbol).ObjectsList[contador].Position.left);
                            if (System.Int32.Parse(((SymbolType)symbol).ObjectsList[contador].Position.top) < top) top = System.Int32.Parse(((SymbolType)symbol).ObjectsList[contador].Position.top);
                            break;
                        case "MultistateIndicator":
                            ((SymbolType)symbol).ObjectsList[contador] = new GroupType();
                            GenerateScreenMultistateIndicator(ref ((SymbolType)symbol).ObjectsList[contador], facTalkParser, (ScreenFT.MultistateIndicator)group.objects[contadorFT]);
                            ((SymbolType)symbol).ObjectsList[contador].TabOrder = (iObjIND + 1).ToString();
                            //Calculate bounding rectangle         
                            if (System.Int32.Parse(((SymbolType)symbol).ObjectsList[contador].Position.right) > right) right = System.Int32.Parse(((SymbolType)symbol).ObjectsList[contador].Position.right);
                            if (System.Int32.Parse(((SymbolType)symbol).ObjectsList[contador].Position.bottom) > bottom) bottom = System.Int32.Parse(((SymbolType)symbol).ObjectsList[contador].Position.bottom);
                            if (System.Int32.Parse(((SymbolType)symbol).ObjectsList[contador].Position.left) < left) left = System.Int32.Parse(((SymbolType)symbol).ObjectsList[contador].Position.left);
                            if (System.Int32.Parse(((SymbolType)symbol).ObjectsList[contador].Position.top) < top) top = System.Int32.Parse(((SymbolType)symbol).ObjectsList[contador].Position.top);
                            break;
                        case "ShutdownButton":
                            ((SymbolType)symbol).ObjectsList[contador] = new LinkedSymbolType();
                            GenerateScreenShutdownButton(ref ((SymbolType)symbol).ObjectsList[contador], facTalkParser, (ScreenFT.ShutdownButton)group.objects[contadorFT]);
                            ((SymbolType)symbol).ObjectsList[contador].TabOrder = (iObjIND + 1).ToString();
                            //Calculate bounding rectangle         
                            if (System.Int32.Parse(((SymbolType)symbol).ObjectsList[contador].Position.right) > right) right = System.Int32.Parse(((SymbolType)symbol).ObjectsList[contador].Position.right);
                            if (System.Int32.Parse(((SymbolType)symbol).ObjectsList[contador].Position.bottom) > bottom) bottom = System.Int32.Parse(((SymbolType)symbol).ObjectsList[contador].Position.bottom);
                            if (System.Int32.Parse(((SymbolType)symbol).ObjectsList[contador].Position.left) < left) left = System.Int32.Parse(((SymbolType)symbol).ObjectsList[contador].Position.left);
                            if (System.Int32.Parse(((SymbolType)symbol).ObjectsList[contador].Position.top) < top) top = System.Int32.Parse(((SymbolType)symbol).ObjectsList[contador].Position.top);
                            break;
                        case "KeyButton":
                            ((SymbolType)symbol).ObjectsList[contador] = new ButtonType();
                            GenerateScreenKeyButton(ref ((SymbolType)symbol).ObjectsList[contador], facTalkParser, (ScreenFT.KeyButton)group.objects[contadorFT]);
                            ((SymbolType)symbol).ObjectsList[contador].TabOrder = (iObjIND + 1).ToString();
                            //Calculate bounding rectangle         
                            if (System.Int32.Parse(((SymbolType)symbol).ObjectsList[contador].Position.right) > right) right = System.Int32.Parse(((SymbolType)symbol).ObjectsList[contador].Position.right);
                            if (System.Int32.Parse(((SymbolType)symbol).ObjectsList[contador].Position.bottom) > bottom) bottom = System.Int32.Parse(((SymbolType)symbol).ObjectsList[contador].Position.bottom);
                            if (System.Int32.Parse(((SymbolType)symbol).ObjectsList[contador].Position.left) < left) left = System.Int32.Parse(((SymbolType)symbol).ObjectsList[contador].Position.left);
                            if (System.Int32.Parse(((SymbolType)symbol).ObjectsList[contador].Position.top) < top) top = System.Int32.Parse(((SymbolType)symbol).ObjectsList[contador].Position.top);
                            break;
                        case "Button":
                            ((SymbolType)symbol).ObjectsList[contador] = new ButtonType();
                            GenerateScreenButton(ref ((SymbolType)symbol).ObjectsList[contador], facTalkParser, (ScreenFT.Button)group.objects[contadorFT]);
                            ((SymbolType)symbol).ObjectsList[contador].TabOrder = (iObjIND + 1).ToString();
                            //Calculate bounding rectangle         
                            if (System.Int32.Parse(((SymbolType)symbol).ObjectsList[contador].Position.right) > right) right = System.Int32.Parse(((SymbolType)symbol).ObjectsList[contador].Position.right);
                            if (System.Int32.Parse(((SymbolType)symbol).ObjectsList[contador].Position.bottom) > bottom) bottom = System.Int32.Parse(((SymbolType)symbol).ObjectsList[contador].Position.bottom);
                            if (System.Int32.Parse(((SymbolType)symbol).ObjectsList[contador].Position.left) < left) left = System.Int32.Parse(((SymbolType)symbol).ObjectsList[contador].Position.left);
                            if (System.Int32.Parse(((SymbolType)symbol).ObjectsList[contador].Position.top) < top) top = System.Int32.Parse(((SymbolType)symbol).ObjectsList[contador].Position.top);
                            break;
                        // GotoButton, CloseButton and ReturnToButton start from a RectangleType,
                        // and each is filled by its own generator.
                        case "GotoButton":
                            ((SymbolType)symbol).ObjectsList[contador] = new RectangleType();
                            GenerateScreenGotoButton(ref ((SymbolType)symbol).ObjectsList[contador], facTalkParser, (ScreenFT.GotoButton)group.objects[contadorFT]);
                            ((SymbolType)symbol).ObjectsList[contador].TabOrder = (iObjIND + 1).ToString();
                            //Calculate bounding rectangle         
                            if (System.Int32.Parse(((SymbolType)symbol).ObjectsList[contador].Position.right) > right) right = System.Int32.Parse(((SymbolType)symbol).ObjectsList[contador].Position.right);
                            if (System.Int32.Parse(((SymbolType)symbol).ObjectsList[contador].Position.bottom) > bottom) bottom = System.Int32.Parse(((SymbolType)symbol).ObjectsList[contador].Position.bottom);
                            if (System.Int32.Parse(((SymbolType)symbol).ObjectsList[contador].Position.left) < left) left = System.Int32.Parse(((SymbolType)symbol).ObjectsList[contador].Position.left);
                            if (System.Int32.Parse(((SymbolType)symbol).ObjectsList[contador].Position.top) < top) top = System.Int32.Parse(((SymbolType)symbol).ObjectsList[contador].Position.top);
                            break;
                        case "CloseButton":
                            ((SymbolType)symbol).ObjectsList[contador] = new RectangleType();
                            GenerateScreenCloseButton(ref ((SymbolType)symbol).ObjectsList[contador], facTalkParser, (ScreenFT.CloseButton)group.objects[contadorFT]);
                            ((SymbolType)symbol).ObjectsList[contador].TabOrder = (iObjIND + 1).ToString();
                            //Calculate bounding rectangle         
                            if (System.Int32.Parse(((SymbolType)symbol).ObjectsList[contador].Position.right) > right) right = System.Int32.Parse(((SymbolType)symbol).ObjectsList[contador].Position.right);
                            if (System.Int32.Parse(((SymbolType)symbol).ObjectsList[contador].Position.bottom) > bottom) bottom = System.Int32.Parse(((SymbolType)symbol).ObjectsList[contador].Position.bottom);
                            if (System.Int32.Parse(((SymbolType)symbol).ObjectsList[contador].Position.left) < left) left = System.Int32.Parse(((SymbolType)symbol).ObjectsList[contador].Position.left);
                            if (System.Int32.Parse(((SymbolType)symbol).ObjectsList[contador].Position.top) < top) top = System.Int32.Parse(((SymbolType)symbol).ObjectsList[contador].Position.top);
                            break;
                        case "ReturnToButton":
                            ((SymbolType)symbol).ObjectsList[contador] = new RectangleType();
                            GenerateScreenReturnToButton(ref ((SymbolType)symbol).ObjectsList[contador], facTalkParser, (ScreenFT.ReturnToButton)group.objects[contadorFT]);
                            ((SymbolType)symbol).ObjectsList[contador].TabOrder = (iObjIND + 1).ToString();
                            //Calculate bounding rectangle         
                            if (System.Int32.Parse(((SymbolType)symbol).ObjectsList[contador].Position.right) > right) right = System.Int32.Parse(((SymbolType)symbol).ObjectsList[contador].Position.right);
                            if (System.Int32.Parse(((SymbolType)symbol).ObjectsList[contador].Position.bottom) > bottom) bottom = System.Int32.Parse(((SymbolType)symbol).ObjectsList[contador].Position.bottom);
                            if (System.Int32.Parse(((SymbolType)symbol).ObjectsList[contador].Position.left) < left) left = System.Int32.Parse(((SymbolType)symbol).ObjectsList[contador].Position.left);
                            if (System.Int32.Parse(((SymbolType)symbol).ObjectsList[contador].Position.top) < top) top = System.Int32.Parse(((SymbolType)symbol).ObjectsList[contador].Position.top);
                            break;
                        case "PrintButton":
                            ((SymbolType)symbol).ObjectsList[contador] = new ButtonType();
                            GenerateScreenPrintButton(ref ((SymbolType)symbol).ObjectsList[contador], facTalkParser, (ScreenFT.PrintButton)group.objects[contadorFT]);
                            ((SymbolType)symbol).ObjectsList[contador].TabOrder = (iObjIND + 1).ToString();
                            //Calculate bounding rectangle         
                            if (System.Int32.Parse(((SymbolType)symbol).ObjectsList[contador].Position.right) > right) right = System.Int32.Parse(((SymbolType)symbol).ObjectsList[contador].Position.right);
                            if (System.Int32.Parse(((SymbolType)symbol).ObjectsList[contador].Position.bottom) > bottom) bottom = System.Int32.Parse(((SymbolType)symbol).ObjectsList[contador].Position.bottom);
                            if (System.Int32.Parse(((SymbolType)symbol).ObjectsList[contador].Position.left) < left) left = System.Int32.Parse(((SymbolType)symbol).ObjectsList[contador].Position.left);
                            if (System.Int32.Parse(((SymbolType)symbol).ObjectsList[contador].Position.top) < top) top = System.Int32.Parse(((SymbolType)symbol).ObjectsList[contador].Position.top);
                            break;

                        case "Scale":
                            ((SymbolType)symbol).ObjectsList[contador] = new GroupType();
                            GenerateScreenScale(ref ((SymbolType)symbol).ObjectsList[contador], facTalkParser, (ScreenFT.Scale)group.objects[contadorFT]);
                            ((SymbolType)symbol).ObjectsList[contador].TabOrder = (iObjIND + 1).ToString();
                            //Calculate bounding rectangle         
                            if (System.Int32.Parse(((SymbolType)symbol).ObjectsList[contador].Position.right) > right) right = System.Int32.Parse(((SymbolType)symbol).ObjectsList[contador].Position.right);
                            if (System.Int32.Parse(((SymbolType)symbol).ObjectsList[contador].Position.bottom) > bottom) bottom = System.Int32.Parse(((SymbolType)symbol).ObjectsList[contador].Position.bottom);
                            if (System.Int32.Parse(((SymbolType)symbol).ObjectsList[contador].Position.left) < left) left = System.Int32.Parse(((SymbolType)symbol).ObjectsList[contador].Position.left);
                            if (System.Int32.Parse(((SymbolType)symbol).ObjectsList[contador].Position.top) < top) top = System.Int32.Parse(((SymbolType)symbol).ObjectsList[contador].Position.top);
                            break;

                        case "Group":
                            ((SymbolType)symbol).ObjectsList[contador] = new GroupType();
                            // A nested group recurses with contador as its iObjIND, so its own
                            // children get TabOrder contador + 1, while the next line gives the
                            // nested group this level's value. Its Position is the box of its own
                            // children, which then widens this level's box. If the nested call
                            // fails it nulls this slot; the next line then throws on the null, and
                            // the outer catch discards the enclosing group too.
                            GenerateScreenGroup(ref ((SymbolType)symbol).ObjectsList[contador], facTalkParser, (ScreenFT.Group)group.objects[contadorFT], contador, data);
                            ((SymbolType)symbol).ObjectsList[contador].TabOrder = (iObjIND + 1).ToString();
                            //Calculate bounding rectangle         
                            if (System.Int32.Parse(((SymbolType)symbol).ObjectsList[contador].Position.right) > right) right = System.Int32.Parse(((SymbolType)symbol).ObjectsList[contador].Position.right);
                            if (System.Int32.Parse(((SymbolType)symbol).ObjectsList[contador].Position.bottom) > bottom) bottom = System.Int32.Parse(((SymbolType)symbol).ObjectsList[contador].Position.bottom);
                            if (System.Int32.Parse(((SymbolType)symbol).ObjectsList[contador].Position.left) < left) left = System.Int32.Parse(((SymbolType)symbol).ObjectsList[contador].Position.left);
                            if (System.Int32.Parse(((SymbolType)symbol).ObjectsList[contador].Position.top) < top) top = System.Int32.Parse(((SymbolType)symbol).ObjectsList[contador].Position.top);
                            break;
                        // Unknown types leave their slot null for the removal loop. contador and
                        // contadorFT still advance together, so later children keep their order.
                        default:
                            break;
                    }
                    // A new Position is built from the running bounds after every child, so the
                    // value that remains is the one written after the last child. For an empty
                    // group the loop never runs, and this method does not set Position.
                    symbol.Position = new PositionType();
                    symbol.Position.top = top.ToString();
                    symbol.Position.right = right.ToString();
                    symbol.Position.left = left.ToString();
                    symbol.Position.bottom = bottom.ToString();
                }

                // The rectangle is added after the loop, so it is not included in symbol.Position.
                // It spans 0,0 to 1,1 with no border and a None background style. It sits in the
                // last slot, which was reserved for it and kept last by the resizes.
                if (hasAnimations)
                {
                    //Add last symbol: Rectangle borderless 1x1
                    int ind = ((SymbolType)symbol).ObjectsList.Length - 1;
                    ((SymbolType)symbol).ObjectsList[ind] = new RectangleType();
                    ((RectangleType)((SymbolType)symbol).ObjectsList[ind]).Position = new PositionType();
                    ((RectangleType)((SymbolType)symbol).ObjectsList[ind]).Position.top = "0";
                    ((RectangleType)((SymbolType)symbol).ObjectsList[ind]).Position.left = "0";
                    ((RectangleType)((SymbolType)symbol).ObjectsList[ind]).Position.bottom = "1";
                    ((RectangleType)((SymbolType)symbol).ObjectsList[ind]).Position.right = "1";
                    ((RectangleType)((SymbolType)symbol).ObjectsList[ind]).Item = new BorderType();
                    ((BorderType)((RectangleType)((SymbolType)symbol).ObjectsList[ind]).Item).StyleSpecified = true;
                    ((BorderType)((RectangleType)((SymbolType)symbol).ObjectsList[ind]).Item).Style = BorderTypeStyle.NoLine;
                    ((RectangleType)((SymbolType)symbol).ObjectsList[ind]).Background = new ColorExType();
                    ((RectangleType)((SymbolType)symbol).ObjectsList[ind]).Background.Style = ColorExTypeStyle.None;
                }

                //Remove empty objects
                for (int i = 0, j = ((SymbolType)symbol).ObjectsList.Length; i < j; i++)
                {
                    // Null slots come from unknown types and from Wedge or Arc children that
                    // failed. Example: for [A, null, null, B], index 1 is removed, then the null
                    // that moved into index 1 is removed as well, leaving [A, B].
                    if (((SymbolType)symbol).ObjectsList[i] == null)
                    {
                        ((SymbolType)symbol).ObjectsList = FtGlobal.RemoveIndiceFromArray(((SymbolType)symbol).ObjectsList, i);
                        // Stepping i and j back after each removal makes the next pass check the
                        // element that shifted into index i. It also keeps the bound in line with
                        // an array one element shorter.
                        i--;
                        j--;
                    }
                }
            }
            catch
            {
                // Any exception not caught by the Wedge and Arc handlers lands here and is logged
                // under the group's name. The animations and children already built are no longer
                // reachable through the caller's slot once symbol is nulled.
                FtGlobal.Log(FtGlobal.currentFileGenerating, "Generate Group", "Invalid attribute", group.name);
                // Setting symbol to null clears only the ref passed in. When this call is for a
                // nested group, that ref is the parent's ObjectsList slot.
                symbol = null;
            }
        }
    }
}
