namespace FTConverter
{
    /// <summary>
    /// The reader of FactoryTalk exports. The converter hands it through every call; no member of it
    /// is used here.
    /// </summary>
    public class FactoryTalkParser
    {
    }
}
