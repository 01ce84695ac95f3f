/*
 * Checks that configuration sections opened for a dialog class live inside the current user
 * profile, and that the Options command's profile actions raise the manager's profile events. Each
 * test builds a plug-in on ApplicationTests.Prelude and drives its commands and the Options
 * prompts through one host script, so later commands see what earlier ones stored.
 */
using System;
using Xunit;

namespace ZaldeLix.Tests
{
    public class ProfileTests
    {
        /// <summary>
        /// WRITE stores a Rect, an integer and an empty subsection. READ reads them back, gets the
        /// default 5 for an absent property and null for an absent subsection. It then deletes the
        /// subsection and Count, leaving Bounds, and expects a second delete of Count to throw
        /// Win32Exception and a second Close to pass. The script then switches Options to a new
        /// profile and runs READ again, where the second assertion expects defaults and no
        /// subsection.
        /// </summary>
        [Fact]
        public void DialogSectionsKeepPropertiesAndSubsectionsInTheCurrentProfile()
        {
            // GUID-based names keep a run from meeting sections or profiles left by earlier runs;
            // the "N" format gives 32 hex digits with no separators.
            string section = "Section" + Guid.NewGuid().ToString("N");
            string profile = "Profile" + Guid.NewGuid().ToString("N");
            // WindowsBase.dll is passed along with the source because the plug-in uses
            // System.Windows.Rect.
            string plugin = HostRun.Plugin(ApplicationTests.Prelude + @"
[ConfigurationSectionName(""" + section + @""")]
public class MyDialog { }
public static class Commands
{
    [CommandMethod(""WRITE"")]
    public static void Write()
    {
        using (IConfigurationSection s = Application.UserConfigurationManager.OpenDialogSection(new MyDialog()))
        {
            s.WriteProperty(""Bounds"", new System.Windows.Rect(10, 20, 300, 200));
            s.WriteProperty(""Count"", 7);
            s.CreateSubsection(""Sub"").Close();
        }
    }

    [CommandMethod(""READ"")]
    public static void Read()
    {
        IConfigurationSection s = Application.UserConfigurationManager.OpenDialogSection(new MyDialog());
        Out.W(""bounds "" + s.ReadProperty(""Bounds"", System.Windows.Rect.Empty) + "" count "" + s.ReadProperty(""Count"", 0) + "" missing "" + s.ReadProperty(""Missing"", 5));
        Out.W(""sub "" + s.ContainsSubsection(""Sub"") + "" "" + (s.OpenSubsection(""Other"") == null));
        s.DeleteSubsection(""Sub"");
        s.Delete(""Count"");
        Out.W(""after delete "" + s.ContainsSubsection(""Sub"") + "" "" + s.Contains(""Count"") + "" "" + s.Contains(""Bounds""));
        try { s.Delete(""Count""); }
        catch (System.ComponentModel.Win32Exception) { Out.W(""delete missing failed""); }
        s.Close();
        s.Close();
        using (IConfigurationSection profile = Application.UserConfigurationManager.OpenCurrentProfile())
        using (IConfigurationSection global = Application.UserConfigurationManager.OpenGlobalSection())
        {
            Out.W(""profile "" + profile.OpenSubsection(""UserInterfaceSettings"").ContainsSubsection(""" + section + @""") + "" global "" + global.ContainsSubsection(""Profiles""));
        }
    }
}", "WindowsBase.dll");
            string output = HostRun.Run("NETLOAD " + plugin + "\nWRITE\nREAD\nOPTIONS\nC\n" + profile + "\nX\nREAD\n");

            Assert.Contains("|bounds 10,20,300,200 count 7 missing 5|sub True True|after delete False False True|delete missing failed|profile True global True", output);
            Assert.Contains("|bounds Empty count 0 missing 5|sub False True", output);
        }

        /// <summary>
        /// In the script, C switches to P2, R resets the other profile, S with an empty line saves,
        /// and X leaves Options. Resetting a profile that is not current raises ProfileResetting
        /// and ProfileReset but never CurrentProfileResetting. By the time CurrentProfileChanged
        /// runs, CPROFILE already reads P2. UNWATCH can detach only Saving, the one handler held as
        /// a named method, so the second save still prints saved current but not saving current.
        /// </summary>
        [Fact]
        public void TheOptionsProfilesRaiseTheProfileEventsUntilTheHandlersAreRemoved()
        {
            string other = "Other" + Guid.NewGuid().ToString("N");
            string plugin = HostRun.Plugin(ApplicationTests.Prelude + @"
public static class Commands
{
    static void Saving(object s, ProfileEventArgs e) { Out.W(""saving current""); }

    [CommandMethod(""WATCH"")]
    public static void Watch()
    {
        UserConfigurationManager m = Application.UserConfigurationManager;
        m.CurrentProfileChanging += (s, e) => Out.W(""changing "" + e.ProfileName);
        m.CurrentProfileChanged += (s, e) => Out.W(""changed "" + Application.GetSystemVariable(""CPROFILE""));
        m.ProfileResetting += (s, e) => Out.W(""resetting other"");
        m.ProfileReset += (s, e) => Out.W(""reset other"");
        m.CurrentProfileResetting += (s, e) => Out.W(""resetting current"");
        m.CurrentProfileSaving += Saving;
        m.CurrentProfileSaved += (s, e) => Out.W(""saved current"");
    }

    [CommandMethod(""UNWATCH"")]
    public static void Unwatch() { Application.UserConfigurationManager.CurrentProfileSaving -= Saving; }
}");
            string output = HostRun.Run("NETLOAD " + plugin + "\nWATCH\nOPTIONS\nC\nP2\nR\n" + other + "\nS\n\nX\nUNWATCH\nOPTIONS\nS\n\nX\n");

            Assert.Contains("|changing P2|changed P2", output);
            Assert.Contains("|resetting other|reset other", output);
            Assert.Contains("|saving current|saved current", output);
            Assert.DoesNotContain("resetting current", output);
            // Splitting on the phrase and subtracting one counts how often it occurs.
            Assert.Equal(1, output.Split(new[] { "saving current" }, StringSplitOptions.None).Length - 1);
            // Twice from the Options dialog, once when the host quits.
            Assert.Equal(3, output.Split(new[] { "saved current" }, StringSplitOptions.None).Length - 1);
        }
    }
}
