using EvnoTec.ZaldeLix.DatabaseServices;
using EvnoTec.ZaldeLix.EditorInput;

using EvnoTec.ZaldeLix.ComponentModel;

namespace EvnoTec.ZaldeLix.DataExtraction
{

  // A descriptor used for MLeader properties.
  internal class MLeaderBlockAttributePropertyDescriptor : PropertyDescriptorBase<MLeader, string>
  {
    /// <summary>
    /// Attribute tag name, used as the display name and as the suffix of the descriptor key.
    /// </summary>
    private string m_tag;

    private string kKey = "MLeaderAttribute.";

    public MLeaderBlockAttributePropertyDescriptor(string tagname, System.Attribute[] att)
        // key for reporter - uses ctor with attribute arg.
        : base("MLeaderAttribute." + tagname, att)
    {
      m_tag = tagname;
    }
    public MLeaderBlockAttributePropertyDescriptor(string tagname)
      : this(tagname, new System.Attribute[] { })
    {
    }

    // getter

    /// <summary>
    /// The value the multileader gives the attribute of its block whose tag is this property's;
    /// null when the block has no such attribute.
    /// </summary>
    public override object GetValue(object component)
    {
      MLeader leader = component as MLeader;
      if (null == leader || null == leader.Database || leader.BlockContentId.IsNull) {
        return null;
      }
      using (ReadOnlyTransaction tr = new ReadOnlyTransaction(leader.Database))
      {
        BlockTableRecord btr = tr.GetObject(leader.BlockContentId) as BlockTableRecord;
        if (null == btr) {
          return null;
        }
        foreach (ObjectId id in btr)
        {
          AttributeDefinition attdef = tr.GetObject(id) as AttributeDefinition;
          if (null != attdef && attdef.Tag == m_tag) {
            return leader.GetBlockAttribute(id).TextString;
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

    // Overrides
    public override string DisplayName
    {
      get { return m_tag; }
    }

    public override string Category
    {
			get
			{
				return LocalResources.GetString("AttributeCategoryName");
			}
    }
  }
}
