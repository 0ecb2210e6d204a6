// Stand-in for the InfoWorld HL7 ITS data type II: an instance identifier.
namespace InfoWorld.HL7.ITS
{
    /// <summary>
    /// An identifier: its root (the issuer) and its extension (the identifier within the root).
    /// </summary>
    public class II
    {
        public II(string root, string extension)
        {
            this.root = root;
            this.extension = extension;
        }

        public string root;

        public string extension;
    }
}
