// Stand-in for the InfoWorld EVS CTS MAPI concept type.
namespace InfoWorld.EVS.CTSMAPI
{
    /// <summary>
    /// A coded concept of the EVS vocabulary.
    /// </summary>
    public class CDWithProperties
    {
        public string code;
    }
}
