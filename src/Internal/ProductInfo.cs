/*
 * Holds product metadata as plain settable properties with no logic; update is typed ValueType, so
 * it holds any boxed value type or null.
 */
using System;

namespace EvnoTec.ZaldeLix.Internal {
    public class ProductInfo {
        public string highlightsFile { get; set; }
        public string productRootKey { get; set; }
        public string info { get; set; }
        public ValueType update { get; set; }
        public string version { get; set; }
        public string name { get; set; }

    }
}
