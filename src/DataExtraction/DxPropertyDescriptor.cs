using System;
using System.ComponentModel;
using EvnoTec.ZaldeLix.DatabaseServices;
using EvnoTec.ZaldeLix.Geometry;
using EvnoTec.ZaldeLix.Runtime;
using System.Reflection;

namespace EvnoTec.ZaldeLix.DataExtraction
{
	/// <summary>
	/// Wraps the property descriptor of a drawing object property.
	/// Described in .NET API: DxPropertyDescriptor Class.
	/// </summary>
	[Serializable]
	public class DxPropertyDescriptor : IDxPropertyDescriptor, System.Runtime.Serialization.ISerializable
	{
		[NonSerialized]
		protected bool m_bInitUnitType;
		[NonSerialized]
		protected bool m_bInitDisplayName;
		[NonSerialized]
		protected bool m_bInitCategoryName;
		[NonSerialized]
		protected PropertyDescriptor m_pd;
		protected string m_typeName;
		protected string m_propName;
		protected string m_displayName;
		protected UnitType m_unitType;
		[NonSerialized]
		protected string m_categoryName;
		[NonSerialized]
		private Type m_propValueType;
		[NonSerialized]
		public string GeneralCategory = "General";

		/// <summary>
		/// The deserializing constructor marks display name and unit type as already initialized,
		/// because both values were stored and must not be recomputed from a descriptor that may
		/// not resolve.
		/// </summary>
		protected DxPropertyDescriptor(
			System.Runtime.Serialization.SerializationInfo info, 
			System.Runtime.Serialization.StreamingContext context
			)
		{
			m_typeName = SerializationUtil.GetString("typeName", info);
			m_propName = SerializationUtil.GetString("propName", info);
			m_displayName = SerializationUtil.GetString("displayName", info);
			string strPropValue = SerializationUtil.GetString("propValueType", info);
			// The value type is restored by its assembly-qualified name; if that type cannot be
			// loaded it stays null and PropertyType returns null.
			m_propValueType = Type.GetType(strPropValue);
			m_unitType = SerializationUtil.GetEnum<UnitType>("unitType", info);
			m_bInitDisplayName = true;
			m_bInitUnitType = true;
			Init();
		}

		public DxPropertyDescriptor(
			System.ComponentModel.PropertyDescriptor pd
			)
		{
			if (pd == null)
			{
				throw new System.ArgumentNullException();
			}
			m_pd = pd;
			m_typeName = pd.ComponentType.AssemblyQualifiedName;
			m_propName = GetKeyName(m_pd);
			m_propValueType = m_pd.PropertyType;
			m_displayName = m_pd.DisplayName;
			m_unitType = UnitType.Unitless;
			Init();
		}

		/// <summary>
		/// Retrive the global name of the property descriptor.
		/// </summary>
		public static string GetKeyName(PropertyDescriptor pd)
		{
			return pd.Name;
		}

		public virtual void GetObjectData(
			System.Runtime.Serialization.SerializationInfo info,
			System.Runtime.Serialization.StreamingContext context
			)
		{
			info.AddValue("typeName", m_typeName);
			info.AddValue("propName", m_propName);
			info.AddValue("displayName", m_displayName);
			// The value type must be set before serialization, since its assembly-qualified name
			// is read here without a check.
			info.AddValue("propValueType", m_propValueType.AssemblyQualifiedName);
			info.AddValue("unitType", m_unitType);
		}

		/// <summary>
		/// Retrieve the value of the property on the specified object.
		/// </summary>
		public virtual object GetValue(object obj)
		{
			try
			{
				// After deserialization the descriptor is looked up lazily on the first object
				// read, from the object's own properties.
				if (m_pd == null && m_typeName != null && this.m_propName != null)
				{
					m_pd = TypeDescriptor.GetProperties(obj).Find(m_propName, false);
				}

				if (m_pd != null)
				{
					return m_pd.GetValue(obj);
				}
				return null;
			}
			catch (System.Exception ex)
			{
				// Any failure while reading a property yields null, so callers cannot tell a
				// failed read from a null value.
				return null;
			}
		}

		/// <summary>
		/// Initialization.
		/// </summary>
		protected virtual void Init()
		{
			InitPropertyDescriptor();

			// The category is reset to General here and only replaced on the first Category read.
			m_categoryName = "General";
		}
		/// <summary>
		/// PropertyDescriptor created from Type and Property name if it has 
		/// not being created
		/// </summary>
		protected void InitPropertyDescriptor()
		{
			if (m_pd == null && this.m_typeName != null && this.m_propName != null)
			{

				Type tpe = Type.GetType(m_typeName);
				if (tpe != null)
				{
					m_pd = TypeDescriptor.GetProperties(tpe).Find(this.m_propName, false);
				}
			}
		}
		/// <summary>
		/// Gets the global name of the property.
		/// </summary>
		public virtual string GlobalName
		{
			get
			{
				return m_propName;
			}
		}

		/// <summary>
		/// Gets the display name of the property.
		/// </summary>
		public virtual string DisplayName
		{
			get
			{
				if (!m_bInitDisplayName) // Initialize Display Name for the first time
				{
					m_bInitDisplayName = true;
					// The key has the form Property.<component full name>.<property name>; an
					// empty or missing localized name keeps the original display name.
					string displayName = DxLocalizedNameHelper.GetLocalizedName("Property." + m_pd.ComponentType.FullName + "." + m_propName, m_pd.ComponentType);
					if (displayName != null && displayName.Length > 0)
					{
						m_displayName = displayName;
					}
				}
				return m_displayName;
			}
			set
			{
				m_displayName = value;
			}
		}

		/// <summary>
		/// Gets the type of the property.
		/// </summary>
		public virtual System.Type PropertyType
		{
			get
			{
				return m_propValueType;
			}
		}
		/// <summary>
		/// Returns the UnitType of the property.  Unit Types are
		/// "Unit type of property.  Described in .NET API: Unit Types Table."
		/// </summary>
		public virtual UnitType UnitType
		{
			get
			{
				if (!m_bInitUnitType) // Initialize UnitType for the first time
				{
					m_bInitUnitType = true;
					// Point and vector types are always treated as distances and scale types as
					// unitless; other types take the first UnitTypeAttribute, or keep their
					// current unit type.
					if (m_pd.PropertyType == typeof(Point3d)
						|| m_pd.PropertyType == typeof(Point2d)
						|| m_pd.PropertyType == typeof(Vector3d)
						|| m_pd.PropertyType == typeof(Vector2d)
						)
					{
						m_unitType = UnitType.Distance;
					}
					else if (m_pd.PropertyType == typeof(Scale2d)
						|| m_pd.PropertyType == typeof(Scale3d)
						)
					{
						m_unitType = UnitType.Unitless;
					}
					else
					{
						foreach (Attribute attr in m_pd.Attributes)
						{
							// Only an exact UnitTypeAttribute type matches; subclasses of the
							// attribute are ignored.
							if (attr.GetType() == typeof(UnitTypeAttribute))
							{
								UnitTypeAttribute uta = attr as UnitTypeAttribute;
								m_unitType = uta.UnitType;
								break;
							}
						}
					}
				}
				return m_unitType;
			}
		}

		/// <summary>
		/// Gets the TypeDescriptor of the property.
		/// </summary>
		public virtual PropertyDescriptor PropertyDescriptor
		{
			get
			{
				InitPropertyDescriptor();
				return m_pd;
			}
		}
		/// <summary>
		/// Return the Category name for this property
		/// </summary>
		public virtual string Category
		{
			get
			{
				if (!m_bInitCategoryName)
				{
					m_bInitCategoryName = true;
					InitPropertyDescriptor();
					PropertyDescriptor pd = m_pd;
					if (pd != null)
					{
						m_categoryName = pd.Category;
						// Support a CategoryAttribute on the property or on its getter.
						PropertyInfo pi = m_pd.ComponentType.GetProperty(m_pd.Name);
						if (pi != null)
						{
							object[] v = pi.GetCustomAttributes(typeof(CategoryAttribute), true);
							if (0 < v.Length)
							{
								CategoryAttribute ca = v[0] as CategoryAttribute;
								m_categoryName = ca.Category;
								string localizedname = DxLocalizedNameHelper.GetLocalizedName("Category." + m_categoryName, m_pd.ComponentType);
								if (DxUtil.IsStringValid(localizedname))
								{
									m_categoryName = localizedname;
								}
								// Returning here with the flag already set caches the localized
								// category for later reads.
								return m_categoryName;
							}
							MethodInfo[] methods = pi.GetAccessors();
							for (int i = 0; i < methods.Length; ++i)
							{
								MethodInfo mi = methods[i];
								if (mi.Name.StartsWith("get"))
								{
									object[] o = mi.GetCustomAttributes(typeof(CategoryAttribute), true);
									if (0 < o.Length)
									{
										CategoryAttribute ca = o[0] as CategoryAttribute;
										m_categoryName = ca.Category;
										string localizedname = DxLocalizedNameHelper.GetLocalizedName("Category." + m_categoryName, m_pd.ComponentType);
										if (DxUtil.IsStringValid(localizedname))
										{
											m_categoryName = localizedname;
										}
										return m_categoryName;
									}
								}
							}
						}
					}
				}
				return m_categoryName;
			}
		}

		/// <summary>
		/// Falls back to the literal General when no localized name exists for the general
		/// category.
		/// </summary>
		internal static string GetGeneralCategoryDisplayName()
		{
			string localizedname = DxLocalizedNameHelper.GetLocalizedName("Category.General", typeof(DatabaseServices.Entity));
			if (DxUtil.IsStringValid(localizedname))
			{
				return localizedname;
			}
			return "General";
		}
	}

	/// <summary>
	/// Describes a sub property, or property of object type, of a .NET object. 
	/// </summary>
	[Serializable]
	public class DxSubPropertyDescriptor : DxPropertyDescriptor, System.Runtime.Serialization.ISerializable
	{
		protected string m_subpropName;
		[NonSerialized]
		protected PropertyDescriptor m_spd;
		[NonSerialized]
		protected Type m_subpropValueType;

		public DxSubPropertyDescriptor(PropertyDescriptor bpd, PropertyDescriptor spd, string displayName)
			:
			base(bpd)
		{
			// The sub property name must be set before Init runs, because Init throws when it is
			// empty; the base constructor's call, made before it is set, does nothing.
			m_subpropName = spd.Name;
			m_spd = spd;
			m_displayName = displayName;
			m_bInitDisplayName = true;
			Init();
		}

		/// <summary>
		/// Initializes a new instance of the sub property descriptor from serialization.
		/// </summary>
		/// <param name="info">SerializationInfo for serialization</param>
		/// <param name="context">And StreamingContext for serialization </param>
		protected DxSubPropertyDescriptor
			(
			System.Runtime.Serialization.SerializationInfo info,
			System.Runtime.Serialization.StreamingContext context 
			)
			:
			base(info, context)
		{
			m_subpropName = SerializationUtil.GetString("SubPropertyName", info);
			// Init runs here, since the base constructor called it before the sub property name
			// was read, when it did nothing.
			Init();
		}

		/// <summary>
		/// Fills a System.Runtime.Serialization.SerializationInfo with the data needed to serialize the target object.
		/// </summary>
		/// <param name="info">SerializationInfo for serialization</param>
		/// <param name="context">And StreamingContext for serialization </param>
		public override void GetObjectData(
			System.Runtime.Serialization.SerializationInfo info,
			System.Runtime.Serialization.StreamingContext context
			)
		{
			if (info != null)
			{
				base.GetObjectData(info, context);
				info.AddValue("SubPropertyName", m_subpropName);
			}
		}

		/// <summary>
		/// Retrieve the value of the property on the specified object.
		/// </summary>
		public override object GetValue(object obj)
		{
			if (obj == null)
			{
				return null;
			}
			if (m_pd != null && m_spd != null)
			{
				try
				{
					object bobj = base.GetValue(obj);
					if (bobj == null)
					{
						return null;
					}
					// The sub property is read from the value of the base property, so a null base
					// value gives null.
					return this.m_spd.GetValue(bobj);
				}
				catch (System.Exception ex)
				{
					return null;
				}
			}
			return null;
		}

		protected override void Init()
		{
			if (this.m_subpropName == null)
			{
				return;
			}
			if (this.m_subpropName.Length != 0)
			{
				base.Init();
				if (m_pd != null && this.m_spd == null)
				{
					Type propType = m_pd.PropertyType;
					this.m_spd = TypeDescriptor.GetProperties(propType).Find(this.m_subpropName, false);
				}
			}
			else
			{
				// A sub property descriptor without a sub property name is rejected with
				// ArgumentNullException.
				throw new System.ArgumentNullException();
			}
		}

		/// <summary>
		/// Gets the global name of the sub property.
		/// </summary>
		public override string GlobalName
		{
			get
			{
				// For example, base property Position with sub property X gives the global name
				// Position.X.
				return string.Concat(new string[]
				{
					this.m_propName,
					".",
					this.m_subpropName
				});
			}
		}

		/// <summary>
		/// Gets the type of the sub propert.
		/// </summary>   
		public override Type PropertyType
		{
			get
			{
				PropertyDescriptor pd = this.m_spd;
				return (pd == null) ? null : pd.PropertyType;
			}
		}

		public string BaseGlobalName
		{
			get
			{
				return base.GlobalName;
			}
		}
		public System.Type BasePropertyType
		{
			get
			{
				return base.PropertyType;
			}
		}
	}

}
