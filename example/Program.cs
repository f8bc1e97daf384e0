/*
 * Sets the shared tag prefix, builds a ScreenFT group "Tank" with a visibility animation and four
 * child objects, converts it into a GroupType through GenerateScreenGroup with a new parser and an
 * empty Screen, and writes the result to standard output as XML.
 */
using System;
using System.Xml.Serialization;
using FTConverter;
using FTConverter.ObjectsScreen;
using ScreenFT = FTConverter.ScreenFT;

namespace Example
{
    /// <summary>
    /// Builds a small FactoryTalk group in code, converts it and prints the result as XML.
    /// </summary>
    public static class Program
    {
        public static void Main()
        {
            // Set before conversion starts, since FtGlobal.prefix is static state shared by the
            // converters.
            FtGlobal.prefix = "P";
            ScreenFT.Group group = new ScreenFT.Group { name = "Tank", typeObject = "Group" };
            group.animations.animateVisibility = new ScreenFT.AnimateVisibility { expression = "{Tank\\Visible}", expressionTrueState = "visible" };
            group.objects.Add(new ScreenFT.Rectangle { name = "Frame", typeObject = "Rectangle", left = "10", top = "10", width = "200", height = "120", lineStyle = "solid", backStyle = "solid" });
            group.objects.Add(new ScreenFT.Text { name = "Level", typeObject = "Text", left = "20", top = "110", width = "120", height = "16", backStyle = "transparent", caption = "Level: /*N:5 {Tank\\Level} NOFILL DP:1*/ m" });
            group.objects.Add(new ScreenFT.GotoButton { name = "Next", typeObject = "GotoButton", left = "150", top = "100", width = "50", height = "20", lineStyle = "solid", backStyle = "solid", caption = "Next", audio = "false", display = "Overview", parameterFile = "", parameterList = "", UseVariableDisplay = "false" });
            // A path of three x y pairs, which SetPoints in the converter reads to find the
            // Position.
            group.objects.Add(new ScreenFT.Polyline { name = "Pipe", typeObject = "Polyline", path = "20 100 60 40 120 40", lineStyle = "solid", backStyle = "solid" });

            ObjectBase symbol = new GroupType();
            // The symbol is passed by ref, so the generator can fill it in place or replace it.
            new GenerateScreenObjects().GenerateScreenGroup(ref symbol, new FactoryTalkParser(), group, 0, new Screen());

            // The serializer is built for GroupType, so symbol must still hold a GroupType after
            // conversion.
            new XmlSerializer(typeof(GroupType)).Serialize(Console.Out, symbol);
            Console.WriteLine();
        }
    }
}
