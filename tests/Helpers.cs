using System;
using System.IO;
using FTConverter;
using FTConverter.ObjectsScreen;
using Xunit;
using ScreenFT = FTConverter.ScreenFT;

// The converter keeps its prefix and log in static state, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace FTConverter.Tests
{
    /// <summary>
    /// Converts groups as a caller does, and captures what the converter logs.
    /// </summary>
    public static class Convert
    {
        public static GroupType Group(ScreenFT.Group group, Screen data = null)
        {
            ObjectBase symbol = new GroupType();
            new GenerateScreenObjects().GenerateScreenGroup(ref symbol, new FactoryTalkParser(), group, 0, data ?? new Screen());
            return (GroupType)symbol;
        }

        public static GroupType Group(params ScreenFT.Base[] objects)
        {
            ScreenFT.Group group = new ScreenFT.Group { name = "G", typeObject = "Group" };
            group.objects.AddRange(objects);
            return Group(group);
        }

        public static string Log(System.Action action)
        {
            TextWriter error = Console.Error;
            StringWriter log = new StringWriter();
            Console.SetError(log);
            try
            {
                action();
            }
            finally
            {
                Console.SetError(error);
            }
            return log.ToString();
        }

        public static string Box(ObjectBase obj)
        {
            return obj.Position.left + " " + obj.Position.top + " " + obj.Position.right + " " + obj.Position.bottom;
        }
    }
}
