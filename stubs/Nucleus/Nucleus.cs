// Stand-in for the host program's Nucleus add-in enumerators: the object type code of a document (0, as in CR_OBJECTS).

namespace Nucleus.AddInItems.Enumerators
{
    public static partial class ModelProEnumerators
    {
        public enum ObjectType
        {
            Document = 0,
        }
    }
}

