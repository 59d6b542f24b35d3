/*
 * Holds a reference's name; ProjectInfo.References is a collection of these.
 */
namespace Synetors.ColorTuner
{
    public class ReferenceInfo
    {
        public string Name
        {
            get;
            set;
        }
    }
}
