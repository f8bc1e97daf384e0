using System;

namespace FTConverter
{
    /// <summary>
    /// State shared by the converters: the file and object being generated, the tag prefix, and
    /// the log.
    /// </summary>
    public static class FtGlobal
    {
        public static string currentFileGenerating;
        public static string currentObjectGenerating;
        public static string prefix;

        /// <summary>
        /// Writes one line to standard error with the file, the function, the message and the object.
        /// </summary>
        public static void Log(string file, string function, string message, string objectName)
        {
            Console.Error.WriteLine(file + " | " + function + " | " + message + " | " + objectName);
        }

        /// <summary>
        /// Returns a new array without the element at index.
        /// </summary>
        public static T[] RemoveIndiceFromArray<T>(T[] array, int index)
        {
            T[] result = new T[array.Length - 1];
            Array.Copy(array, 0, result, 0, index);
            Array.Copy(array, index + 1, result, index, array.Length - index - 1);
            return result;
        }
    }
}
