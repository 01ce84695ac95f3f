// Stand-in for the host's Runtime library: access to the host's system-wide objects.
namespace EvnoTec.ZaldeLix.Runtime
{
    public static class SystemObjects
    {
        private static readonly DynamicLinker s_dynamicLinker = new DynamicLinker();

        public static DynamicLinker DynamicLinker
        {
            get { return s_dynamicLinker; }
        }

        /// <summary>
        /// The runtime classes the host has made so far, by name.
        /// </summary>
        public static System.Collections.Generic.IReadOnlyDictionary<string, RXClass> ClassDictionary
        {
            get { return RXClass.All(); }
        }
    }
}
