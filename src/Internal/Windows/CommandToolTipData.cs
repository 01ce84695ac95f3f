/*
 * Stores tooltip content for a command as plain settable values: command and macro strings, title,
 * basic and extended content, help source and topic, a user tag, a shortcut, and a help flag.
 */
using EvnoTec.ZaldeLix.Geometry;

namespace EvnoTec.ZaldeLix.Internal.Windows
{
  public class CommandToolTipData
  {
    private bool mbEnableHelp;
    private string msCLICommand;
    private string msMacro;
    private string msTitle;
    private string msHelpSource;
    private string msHelpTopic;
    private string msBasicContent;
    private string msExtendedContentSource;
    private string msExtendedContentKey;
    private string msUserTag;
    private string msShortcut;

    /// <summary>
    /// Every property is virtual with a bare get and set, so a subclass can override any of them;
    /// the base class stores values without checking them, and null is allowed.
    /// </summary>
    public virtual string Shortcut
    {
      get
      {
        return msShortcut;
      }
      set
      {
        msShortcut = value;
      }
    }
    public virtual string UserTag
    {
      get
      {
        return msUserTag;
      }
      set
      {
        msUserTag = value;
      }
    }
    /// <summary>
    /// ExtendedContentKey and ExtendedContentSource are stored independently; nothing here requires
    /// one when the other is set.
    /// </summary>
    public virtual string ExtendedContentKey
    {
      get
      {
        return msExtendedContentKey;
      }
      set
      {
        msExtendedContentKey = value;
      }

    }
    public virtual string ExtendedContentSource
    {
      get
      {
        return msExtendedContentSource;
      }
      set
      {
        msExtendedContentSource = value;
      }
    }
    public virtual string BasicContent
    {
      get
      {
        return msBasicContent;
      }
      set
      {
        msBasicContent = value;
      }
    }
    /// <summary>
    /// HelpTopic and HelpSource likewise stand apart from EnableHelp; turning help on does not
    /// check that either is set.
    /// </summary>
    public virtual string HelpTopic
    {
      get
      {
        return msHelpTopic;
      }
      set
      {
        msHelpTopic = value;
      }
    }
    public virtual string HelpSource
    {
      get
      {
        return msHelpSource;
      }
      set
      {
        msHelpSource = value;
      }
    }
    public virtual string Title
    {
      get
      {
        return msTitle;
      }
      set
      {
        msTitle = value;
      }
    }
    public virtual string Macro
    {
      get
      {
        return msMacro;
      }
      set
      {
        msMacro = value;
      }
    }
    public virtual string CLICommand
    {
      get
      {
        return msCLICommand;
      }
      set
      {
        msCLICommand = value;
      }
    }
    public virtual bool EnableHelp
    {
      get
      {
        return mbEnableHelp;
      }
      set
      {
        mbEnableHelp = value;
      }
    }

    // Constructor
    public CommandToolTipData()
    {
      // Only the help flag is given a value here; every string property starts null until it is
      // assigned.
      mbEnableHelp = false;
    }

  }
}
