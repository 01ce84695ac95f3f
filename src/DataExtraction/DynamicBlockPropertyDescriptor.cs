/*
 * Exposes one named dynamic-block property of a BlockReference as a read-only property descriptor,
 * keyed by "BlockReferenceDynamicProperty." plus the name. GetValue searches the block's dynamic
 * property collection for that name, starting where the previous match was found, so every read
 * moves a cursor held by the descriptor. PropertyType turns the stored units type into string or
 * double for consumers.
 */
using EvnoTec.ZaldeLix.ComponentModel;
using EvnoTec.ZaldeLix.DatabaseServices;
using EvnoTec.ZaldeLix.EditorInput;
using EvnoTec.ZaldeLix.Runtime;

namespace EvnoTec.ZaldeLix.DataExtraction
{


  // A descriptor used for dynamic block properties.
  public class DynamicBlockPropertyDescriptor : PropertyDescriptorBase<BlockReference, string>
  {
    /// <summary>
    /// Position of the last match. It is kept across GetValue calls and across different blocks.
    /// </summary>
    private int m_lastIndex; // index to collection - initially 0
    private string m_name;
    private DynamicBlockReferencePropertyUnitsType m_type;

    //constructors -
    // dyn property - has already been set up as an attribute, so don't need anything
    private string kKey = "BlockReferenceDynamicProperty.";
    public DynamicBlockPropertyDescriptor(string name, DynamicBlockReferencePropertyUnitsType dtype, System.Attribute[] att)
      : base("BlockReferenceDynamicProperty." + name, // key for reporter - uses ctor with attribute arg.
      att)
    {
      m_name = name;
      m_type = dtype;
    }

    public DynamicBlockPropertyDescriptor(string name, DynamicBlockReferencePropertyUnitsType dtype)
      : this(name, dtype, new System.Attribute[] { })
    {
    }

    // getter

    public override object GetValue(object component)
    {
      if (null == component) {
        return null;
      }

      // The type must match exactly, so an object of a type derived from BlockReference yields
      // null.
      if (typeof(BlockReference) == component.GetType()) {
        var bb = component as BlockReference;
        if ( null == bb || bb.IsDynamicBlock == false) {
          return null;
        }

        using (var coll = bb.DynamicBlockReferencePropertyCollection)
        {
          if (null == coll) {
            return null;
          }

          // Probes at most Count entries, wrapping around from the cursor. Example: with three
          // properties, the cursor at 2 and the wanted name at 0, probe 2 misses and the cursor
          // becomes 3. It is then reset to 0, and the second probe matches, leaving the cursor at
          // 0 for the next block.
          for (int index = 0; index < coll.Count; index++) {
            if (m_lastIndex >= coll.Count) {
              m_lastIndex = 0; // reset last index
            }
            var dpbr = (bb.DynamicBlockReferencePropertyCollection)[m_lastIndex];

            if (null == dpbr) {
              m_lastIndex++;
              continue;
            }

            if (dpbr.PropertyName == m_name) {
              // A matching property that is hidden, or not visible in the current visibility
              // state, reads as null, and the search stops there.
              return (dpbr.Show && dpbr.VisibleInCurrentVisibilityState) ? dpbr.Value : null;
            }
            m_lastIndex++;
          }
        }
      }

      return null;
    }

    // setter

    public override void SetValue(object component, object value)
    {
      throw new System.Exception("The method or operation is not implemented.");
    }

    // Abstracts
    public override string DisplayName
    {
      get { return m_name; }
    }

    public override string Category
    {
      get { return LocalResources.GetString("DynamicCategoryName"); }
    }

    public override System.Type PropertyType
    {
      get
      {
        // Undefined units give string, and angle, area and distance give double. Any other units
        // type uses the base descriptor's type.
        switch (m_type)
        {
            case EvnoTec.ZaldeLix.DatabaseServices.DynamicBlockReferencePropertyUnitsType.Undefined:
            return typeof(string);

            case EvnoTec.ZaldeLix.DatabaseServices.DynamicBlockReferencePropertyUnitsType.Angular:
            case EvnoTec.ZaldeLix.DatabaseServices.DynamicBlockReferencePropertyUnitsType.Area:
            case EvnoTec.ZaldeLix.DatabaseServices.DynamicBlockReferencePropertyUnitsType.Distance:
            return typeof(double);

          default:
            return base.PropertyType;
        }
      }

    }
  }

}
