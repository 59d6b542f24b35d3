using System;

namespace BRASATEC
{
    /// <summary>
    /// Names no other object uses, e.g. for memory maps.
    /// </summary>
    public static class UniqueIdentifier
    {
        public static string Generate()
        {
            return Guid.NewGuid().ToString("N");
        }
    }
}
