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

    public override object GetValue(object component)
    {
      // Any read of an attribute value through this descriptor throws.
      throw new System.NotImplementedException();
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
