/*
 * Declares a wrapper, tied to the native name CCategoryCollectable through the Wrapper attribute,
 * that inherits everything from CollectableObject and adds only a parameterless constructor.
 */
using EvnoTec.ZaldeLix.Runtime;

namespace EvnoTec.ZaldeLix.Internal.PropertyInspector
{
    //==============================================================
    //==============================================================
    //==============================================================
        // Class CCategoryCollectable
    [Wrapper("CCategoryCollectable")]
    public class CategoryCollectable : CollectableObject
    {
        public CategoryCollectable(){}
    }
}
