/*
 * Extracts one named property from a database object by walking a chain of parameterless methods
 * resolved by reflection. The constructor splits a dotted path into steps and resolves each one
 * against the return type of the step before it. A step may carry a "(TypeName)" prefix, which
 * restarts resolution on that type. InitExtract binds an object whose type matches InputType,
 * GetDxProperty runs the chain on it, and DoneExtract releases it, so callers must keep that
 * order, as DxPropertyExtractors.GetDxProperties does. Serialization keeps the path, the resolved
 * methods, the name, the declaring type and the flags, but not the bound object.
 */
using System;
using System.Reflection;
using System.Runtime.Serialization;
using System.Runtime.InteropServices;
using EvnoTec.ZaldeLix.DatabaseServices;
using EvnoTec.ZaldeLix.Runtime;

namespace EvnoTec.ZaldeLix.DataExtraction
{
	[Serializable]
	internal partial class DxGeneralPropertyExtractor : IDxPropertyExtractor, ISerializable
	{
		protected Type m_declaringType;

		protected string[] m_methodInfoNames;

		/// <summary>
		/// Parallel to m_methodInfoNames. A null step name is skipped and resolution stops at the
		/// first step that cannot be found, so later slots can stay null.
		/// </summary>
		protected MethodInfo[] m_methodInfos;

		protected string m_name;

		protected PropertyFlags m_flags;

		/// <summary>
		/// Set by InitExtract and cleared by DoneExtract; GetDxProperty returns null while it is
		/// unset.
		/// </summary>
		[NonSerialized]
		protected DBObject m_object;

		[NonSerialized]
		protected string m_displayName;

		public virtual Type InputType => m_declaringType;

		public virtual PropertyFlags Flags => m_flags;

		public virtual string Name
		{
			get
			{
				return m_name;
			}
			set
			{
				m_name = value;
			}
		}

		protected virtual string DisplayName => m_displayName;

		public DxGeneralPropertyExtractor(string name, Type declaringType, string methodInfoName, PropertyFlags flags)
		{
			_ = DefaultPropertyExtractors.DefaultPropertyFlags;
			m_name = name;
			m_declaringType = declaringType;
			m_flags = flags;
			if (null != methodInfoName)
			{
				char[] separator = new char[1]
				{
					'.'
				};
				// Example: "A.B" gives step A, resolved on declaringType, then step B, resolved on
				// A's return type. Because of this split, a type name in a step prefix cannot
				// contain dots.
				m_methodInfoNames = methodInfoName.Split(separator);
			}
			string[] methodInfoNames = m_methodInfoNames;
			if (null != methodInfoNames)
			{
				int num = methodInfoNames.Length;
				if (0 != num)
				{
					Type type = declaringType;
					m_methodInfos = new MethodInfo[num];
					for (int i = 0; i < methodInfoNames.Length; i++)
					{
						string text = m_methodInfoNames[i];
						if (null == text)
						{
							continue;
						}
						char[] separator2 = new char[1]
						{
							')'
						};
						// A step such as "(Foo)Bar" splits into "(Foo" and "Bar", so Bar is looked
						// up on Foo instead of on the previous return type.
						string[] array = text.Split(separator2);
						if (null != array)
						{
							if (array.Length > 1)
							{
								text = array[1];
								char[] trimChars = new char[1]
								{
									'('
								};
								string text2 = array[0].TrimStart(trimChars);
								// When Type.GetType finds nothing, the lookup falls back to the
								// EvnoTec.ZaldeLix.DatabaseServices namespace in Database's
								// assembly.
								type = Type.GetType(text2);
								if (null == type)
								{
									type = typeof(Database);
									if (null != type && null != type.Assembly)
									{
										type = type.Assembly.GetType("EvnoTec.ZaldeLix.DatabaseServices." + text2);
									}
								}
							}
							MethodInfo methodInfo = FindMethodInfo(type, text);
							if (null == methodInfo)
							{
								break;
							}
							m_methodInfos[i] = methodInfo;
							// The next step is resolved on what this one returns.
							type = methodInfo.ReturnType;
						}
					}
				}
			}
		}

		public DxGeneralPropertyExtractor(string name, Type declaringType, string methodInfoName)
			: this(name, declaringType, methodInfoName, DefaultPropertyExtractors.DefaultPropertyFlags)
		{
		}

		protected DxGeneralPropertyExtractor(SerializationInfo info, StreamingContext context)
		{
			m_flags = DefaultPropertyExtractors.DefaultPropertyFlags;
			m_declaringType = (Type)SerializationUtil.GetValue("declaringType", typeof(Type), info);
			m_methodInfoNames = (string[])SerializationUtil.GetValue("methodInfoNames", typeof(string[]), info);
			m_methodInfos = (MethodInfo[])SerializationUtil.GetValue("methodInfos", typeof(MethodInfo[]), info);
			m_name = SerializationUtil.GetString("name", info);
			m_flags = (PropertyFlags)SerializationUtil.GetUInt32("flags", info);
		}

		/// <summary>
		/// Written under the keys the deserialization constructor reads.
		/// </summary>
		public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			info.AddValue("declaringType", m_declaringType);
			info.AddValue("methodInfoNames", m_methodInfoNames);
			info.AddValue("methodInfos", m_methodInfos);
			info.AddValue("name", m_name);
			info.AddValue("flags", (uint)m_flags);
		}

		/// <summary>
		/// GetMember matches public members of any kind and the first MethodInfo wins. A property
		/// must therefore be named by its getter, such as get_Name, and the method must take no
		/// arguments, because GetDxProperty invokes it with none.
		/// </summary>
		protected MethodInfo FindMethodInfo(Type tp, string name)
		{
			int num = default(int);
			MemberInfo[] member = tp.GetMember(name);
			if (null != member)
			{
				MethodInfo methodInfo = default(MethodInfo);
				int num2 = member.Length;
				if (0 != num2)
				{
					num = 0;
					if (0 < num2)
					{
						do
						{
							methodInfo = (member[num] as MethodInfo);
							if (null != methodInfo)
							{
								return methodInfo;
							}
							num++;
						}
						while (num < member.Length);
					}
				}
			}
			return null;
		}

		public virtual void DoneExtract()
		{
			m_object = null;
		}

		public virtual IDxProperty GetDxProperty(string globalPropName)
		{
			if (null == m_object)
			{
				return null;
			}
			object obj = m_object;
			ReadOnlyTransaction readOnlyTransaction = null;
			try
			{
				// Created without a database; it is initialized only when an ObjectId.Open step is
				// reached, and only once.
				readOnlyTransaction = new ReadOnlyTransaction();
				MethodInfo[] methodInfos = m_methodInfos;
				foreach (MethodInfo methodInfo in methodInfos)
				{
					// An Open step on ObjectId is not invoked; the id is opened through the
					// read-only transaction instead.
					if (methodInfo.DeclaringType == typeof(ObjectId) && 0 == methodInfo.Name.CompareTo("Open"))
					{
						// Uses the current value when it is an ObjectId, otherwise the bound
						// object's own Id.
						ObjectId id = (obj is ObjectId) ? (ObjectId)obj : m_object.Id;
						if (null == readOnlyTransaction.Transaction && !readOnlyTransaction.Init(m_object.Database))
						{
							return null;
						}
						obj = readOnlyTransaction.GetObject(id);
					}
					else
					{
						obj = methodInfo.Invoke(obj, new object[0]);
					}
					// A null at any step means no property for this object.
					if (null == obj)
					{
						return null;
					}
				}
			}
			finally
			{
				// The finally block disposes the transaction on every exit, the early returns
				// included.
				if (readOnlyTransaction != null)
				{
					readOnlyTransaction.Dispose();
				}
			}
			// The property carries the extractor's own Name, not globalPropName.
			return new DxProperty(Name, DisplayName, this, m_declaringType, m_flags, obj);
		}

		public virtual string[] GetDxPropertyNames()
		{
			return new string[1]
			{
				m_name
			};
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public virtual bool InitExtract(DBObject obj)
		{
			if (null == obj)
			{
				return false;
			}
			Type type = obj.GetType();
			// Accepts the exact InputType or a subclass of it. IsSubclassOf is false for
			// interfaces, so an interface InputType matches nothing.
			if (type != InputType && !type.IsSubclassOf(InputType))
			{
				return false;
			}
			m_object = obj;
			return true;
		}
	}
}
