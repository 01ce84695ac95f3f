/*
 * Exposes profile notifications as .NET events and opens configuration sections that are kept in
 * the registry. Each event has its own handler field and bit: the first subscriber sets the bit on
 * a native reactor that is built lazily, removing the last subscriber clears it, and internal Fire
 * methods raise the event with this manager as sender. The three Open methods build a key path
 * under the user registry product root, two of them through the profile named by the CPROFILE
 * system variable, and wrap that path in a ConfigurationSectionOnRegistry. Instances come only
 * from Create, because the constructor is private.
 */
namespace EvnoTec.ZaldeLix.ApplicationServices
{
using System;

using EvnoTec.ZaldeLix.DatabaseServices;
using EvnoTec.ZaldeLix.Windows;
using EvnoTec.ZaldeLix.Geometry;
using EvnoTec.ZaldeLix.ApplicationServices.Core;

/// <summary>
/// Zaldelix User Configuration manager
/// </summary>
public sealed partial class UserConfigurationManager: MarshalByRefObject
{
    /// <summary>
    /// Each handler field is null exactly when its event has no subscribers, and the accessors test
    /// that to decide when the reactor bit changes.
    /// </summary>
    private ProfileEventHandler m_pCurrentProfileSavedEvent;
    private ProfileEventHandler m_pCurrentProfileChangingEvent;
    private ProfileEventHandler m_pCurrentProfileSavingEvent;
    private ProfileEventHandler m_pProfileResetEvent;
    private ProfileEventHandler m_pCurrentProfileResetEvent;
    private ProfileEventHandler m_pProfileResettingEvent;
    private ProfileEventHandler m_pCurrentProfileResettingEvent;
    private ProfileEventHandler m_pCurrentProfileChangedEvent;
    private ProfileEventHandler m_pProfileSavingEvent;
    private ProfileEventHandler m_pProfileSavedEvent;

    /// <summary>
    /// Native reactor shared by all events. It is null until the first subscription, and only
    /// reactorAddRef sets it.
    /// </summary>
    private unsafe CProfileMgrReactorImpl* m_profileMgrReactor;
    /// <summary>
    /// Each event has its own bit: 1 current profile changed, 2 current reset, 4 current saved, 8
    /// current resetting, 16 current saving, 32 current changing, 64 reset, 128 saved, 256 saving,
    /// 512 resetting.
    /// </summary>
    public event ProfileEventHandler CurrentProfileChanged
    {
        add
        {
            // Only the first handler sets the bit; later handlers are simply combined into the
            // delegate.
            if (null == m_pCurrentProfileChangedEvent)
            {
                reactorAddRef(1);
            }
            m_pCurrentProfileChangedEvent += value;
        }
        remove
        {
            m_pCurrentProfileChangedEvent -= value;
            // This is tested after the removal, so the bit is cleared only when no handler is
            // left.
            if (null == m_pCurrentProfileChangedEvent)
            {
                reactorRelease(1);
            }
        }
    }

    public event ProfileEventHandler CurrentProfileChanging
    {
        add
        {
            if (null == m_pCurrentProfileChangingEvent)
            {
                reactorAddRef(32);
            }
            m_pCurrentProfileChangingEvent += value;
        }
        remove
        {
            m_pCurrentProfileChangingEvent -= value;
            if (null == m_pCurrentProfileChangingEvent)
            {
                reactorRelease(32);
            }
        }
    }

    public event ProfileEventHandler CurrentProfileReset
    {
        add
        {
            if (null == m_pCurrentProfileResetEvent)
            {
                reactorAddRef(2);
            }
            m_pCurrentProfileResetEvent += value;
        }
        remove
        {
            m_pCurrentProfileResetEvent -= value;
            if (null == m_pCurrentProfileResetEvent)
            {
                reactorRelease(2);
            }
        }
    }

    public event ProfileEventHandler CurrentProfileResetting
    {
        add
        {
            if (null == m_pCurrentProfileResettingEvent)
            {
                reactorAddRef(8);
            }
            m_pCurrentProfileResettingEvent += value;
        }
        remove
        {
            m_pCurrentProfileResettingEvent -= value;
            if (null == m_pCurrentProfileResettingEvent)
            {
                reactorRelease(8);
            }
        }
    }

    public event ProfileEventHandler CurrentProfileSaved
    {
        add
        {
            if (null == m_pCurrentProfileSavedEvent)
            {
                reactorAddRef(4);
            }
            m_pCurrentProfileSavedEvent += value;
        }
        remove
        {
            m_pCurrentProfileSavedEvent -= value;
            if (null == m_pCurrentProfileSavedEvent)
            {
                reactorRelease(4);
            }
        }
    }

    public event ProfileEventHandler CurrentProfileSaving
    {
        add
        {
            if (null == m_pCurrentProfileSavingEvent)
            {
                reactorAddRef(16);
            }
            m_pCurrentProfileSavingEvent += value;
        }
        remove
        {
            m_pCurrentProfileSavingEvent -= value;
            if (null == m_pCurrentProfileSavingEvent)
            {
                reactorRelease(16);
            }
        }
    }

    public event ProfileEventHandler ProfileReset
    {
        add
        {
            if (null == m_pProfileResetEvent)
            {
                reactorAddRef(64);
            }
            m_pProfileResetEvent += value;
        }
        remove
        {
            m_pProfileResetEvent -= value;
            if (null == m_pProfileResetEvent)
            {
                reactorRelease(64);
            }
        }
    }

    public event ProfileEventHandler ProfileResetting
    {
        add
        {
            if (null == m_pProfileResettingEvent)
            {
                reactorAddRef(512);
            }
            m_pProfileResettingEvent += value;
        }
        remove
        {
            m_pProfileResettingEvent -= value;
            if (null == m_pProfileResettingEvent)
            {
                reactorRelease(512);
            }
        }
    }

    public event ProfileEventHandler ProfileSaved
    {
        add
        {
            if (null == m_pProfileSavedEvent)
            {
                reactorAddRef(128);
            }
            m_pProfileSavedEvent += value;
        }
        remove
        {
            m_pProfileSavedEvent -= value;
            if (null == m_pProfileSavedEvent)
            {
                reactorRelease(128);
            }
        }
    }

    public event ProfileEventHandler ProfileSaving
    {
        add
        {
            if (null == m_pProfileSavingEvent)
            {
                reactorAddRef(256);
            }
            m_pProfileSavingEvent += value;
        }
        remove
        {
            m_pProfileSavingEvent -= value;
            if (null == m_pProfileSavingEvent)
            {
                reactorRelease(256);
            }
        }
    }

    private unsafe UserConfigurationManager()
    {
        // Clearing the pointer here is what lets reactorAddRef know the reactor still has to be
        // built.
        m_profileMgrReactor = null;
    }

    private unsafe void reactorAddRef(int flag)
    {
        if (null == m_profileMgrReactor)
        {
            // The reactor is allocated once by size. Initialize, given this manager, returns the
            // pointer that every later call uses.
            CProfileMgrReactorImpl* pReactorImpl = (CProfileMgrReactorImpl*)NativeMethods.@new((ulong)sizeof(CProfileMgrReactorImpl));
            m_profileMgrReactor = pReactorImpl->Initialize(this);
        }
        // Sets one bit rather than counting references. The null test on each event field is what
        // keeps the add and remove calls paired.
        m_profileMgrReactor->addFlag(flag);
    }

    private unsafe void reactorRelease(int flag)
    {
        // The reactor is kept after its last bit is cleared, and a later subscription reuses it.
        if (null != m_profileMgrReactor)
        {
            m_profileMgrReactor->removeFlag(flag);
        }
    }

    internal static UserConfigurationManager Create()
    {
        // This is the only way to construct an instance, because the constructor is private.
        return new UserConfigurationManager();
    }

    internal void FireCurrentProfileChanged(ProfileEventArgs e)
    {
        if (null != m_pCurrentProfileChangedEvent)
        {
            // The event is raised synchronously with this manager as sender. The other Fire
            // methods do the same for their own events.
            m_pCurrentProfileChangedEvent(this, e);
        }
    }

    internal void FireCurrentProfileChanging(ProfileEventArgs e)
    {
        if (null != m_pCurrentProfileChangingEvent)
        {
            m_pCurrentProfileChangingEvent(this, e);
        }
    }

    internal void FireCurrentProfileReset(ProfileEventArgs e)
    {
        if (null != m_pCurrentProfileResetEvent)
        {
            m_pCurrentProfileResetEvent(this, e);
        }
    }

    internal void FireCurrentProfileResetting(ProfileEventArgs e)
    {
        if (null != m_pCurrentProfileResettingEvent)
        {
            m_pCurrentProfileResettingEvent(this, e);
        }
    }

    internal void FireCurrentProfileSaved(ProfileEventArgs e)
    {
        if (null != m_pCurrentProfileSavedEvent)
        {
            m_pCurrentProfileSavedEvent(this, e);
        }
    }

    internal void FireCurrentProfileSaving(ProfileEventArgs e)
    {
        if (null != m_pCurrentProfileSavingEvent)
        {
            m_pCurrentProfileSavingEvent(this, e);
        }
    }

    internal void FireProfileReset(ProfileEventArgs e)
    {
        if (null != m_pProfileResetEvent)
        {
            m_pProfileResetEvent(this, e);
        }
    }

    internal void FireProfileResetting(ProfileEventArgs e)
    {
        if (null != m_pProfileResettingEvent)
        {
            m_pProfileResettingEvent(this, e);
        }
    }

    internal void FireProfileSaved(ProfileEventArgs e)
    {
        if (null != m_pProfileSavedEvent)
        {
            m_pProfileSavedEvent(this, e);
        }
    }

    internal void FireProfileSaving(ProfileEventArgs e)
    {
        if (null != m_pProfileSavingEvent)
        {
            m_pProfileSavingEvent(this, e);
        }
    }

    public unsafe IConfigurationSection OpenDialogSection(Object dialog)
    {
        // A null dialog throws a NullReferenceException here, from GetType.
        Type dialogType = dialog.GetType();
        string strName = dialogType.FullName;

        // Because inherit is false, only an attribute declared on the dialog's own type renames
        // the section, and the first one returned wins.
        object[] attrs = dialogType.GetCustomAttributes(typeof(ConfigurationSectionNameAttribute), false);
        if (attrs.Length > 0)
        {
            strName = ((ConfigurationSectionNameAttribute)attrs[0]).Name;
        }

        // Example: with product root R, CPROFILE set to P1, and a dialog of type
        // My.Ns.OptionsDialog that has no attribute, the key is
        // R\Profiles\P1\UserInterfaceSettings\My.Ns.OptionsDialog. The CPROFILE value is
        // concatenated through its string form.
        string regKeyName = HostApplicationServices.Current.UserRegistryProductRootKey + @"\Profiles\"
            + EvnoTec.ZaldeLix.ApplicationServices.Core.Application.GetSystemVariable("CPROFILE")
            + @"\UserInterfaceSettings\" + strName;

        // Uses the same root handle value and the same false argument as the other two Open
        // methods; only the key path differs.
        return new ConfigurationSectionOnRegistry(new IntPtr(unchecked((int)0x80000001)), regKeyName, false);
    }

    public unsafe IConfigurationSection OpenCurrentProfile()
    {
        // This is the current profile's key, one level above the UserInterfaceSettings keys used
        // by OpenDialogSection.
        string strRegKeyName = HostApplicationServices.Current.UserRegistryProductRootKey + @"\Profiles\"
            + EvnoTec.ZaldeLix.ApplicationServices.Core.Application.GetSystemVariable("CPROFILE");

        return new ConfigurationSectionOnRegistry(new IntPtr(unchecked((int)0x80000001)), strRegKeyName, false);
    }

    public unsafe IConfigurationSection OpenGlobalSection()
    {
        // The product root itself, which does not depend on CPROFILE, so the same section is
        // returned whichever profile is current.
        return new ConfigurationSectionOnRegistry(new IntPtr(unchecked((int)0x80000001)), 
            HostApplicationServices.Current.UserRegistryProductRootKey, false);
    }
}
}
