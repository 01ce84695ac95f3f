/*
 * Drives editor prompts through the host. Each test compiles a small plugin with HostRun.Plugin,
 * loads it with NETLOAD, feeds it a script of typed answers through HostRun.Run, and checks the
 * captured command-line output. PromptTests.Marks pulls out what the plugin wrote through Ed.W, in
 * order, so each expected array follows the exact sequence of prompts and replies in the script.
 * The cases cover file-name prompts, hiding a form during user interaction, cursor badges and
 * screen/world conversion, and awaited commands that end normally or by cancel.
 */
using System.IO;
using Xunit;

namespace ZaldeLix.Tests
{
    public class EditorInteractionTests
    {
        [Fact]
        public void FilePromptsAnswerWithTheTypedPathSearchingTheDrawingFolderWhenAsked()
        {
            // The test writes notes.txt into the drawing's own folder, so an open prompt with
            // SearchPath set can resolve the bare name against that folder.
            string drawing = HostRun.Drawing("plan.dwg");
            string folder = Path.GetDirectoryName(drawing);
            File.WriteAllText(Path.Combine(folder, "notes.txt"), "notes");
            string saved = Path.Combine(folder, "new.txt");
            // Backslashes in the save path are doubled because the path is spliced into a regular
            // string literal inside the plugin source.
            string plugin = HostRun.Plugin(PromptTests.Usings + @"
public static class Commands
{
    [CommandMethod(""FILES"")]
    public static void Files()
    {
        PromptOpenFileOptions open = new PromptOpenFileOptions(""Notes"");
        open.SearchPath = true;
        PromptFileNameResult r = Ed.E.GetFileNameForOpen(open);
        Ed.W(""{0} {1}"", r.Status, Path(r.StringResult));
        r = Ed.E.GetFileNameForOpen(""Notes"");
        Ed.W(""{0} {1}"", r.Status, r.StringResult);
        PromptSaveFileOptions save = new PromptSaveFileOptions(""Save as"");
        save.InitialFileName = """ + saved.Replace("\\", "\\\\") + @""";
        r = Ed.E.GetFileNameForSave(save);
        Ed.W(""{0} {1}"", r.Status, Path(r.StringResult));
    }

    static string Path(string file) { return System.IO.Path.GetFileName(file); }
}");
            // Script trace: the searching open prompt takes notes.txt and gives OK notes.txt. The
            // unsearched prompt rejects notes.txt with the can't-find message, and the ^C that
            // follows yields Cancel. The empty line accepts the save prompt's InitialFileName,
            // giving OK new.txt.
            string output = HostRun.Run("NETLOAD " + plugin + "\nFILES\nnotes.txt\nnotes.txt\n^C\n\n", drawing);

            Assert.Contains("Can't find file \"notes.txt\".", output);
            Assert.Equal(new[] { "OK notes.txt", "Cancel", "OK new.txt" }, PromptTests.Marks(output));
        }

        [Fact]
        public void UserInteractionHidesTheDialogWhileTheUserWorksInTheDrawing()
        {
            // The plugin is compiled against WPF assemblies taken from the wpfrefs folder beside
            // the host binaries, passed as full paths after the framework DLL names.
            string wpf = Path.Combine(HostRun.BinDirectory, "wpfrefs");
            string plugin = HostRun.Plugin(PromptTests.Usings + @"
public static class Commands
{
    [CommandMethod(""DIALOG"")]
    public static void Dialog()
    {
        System.Windows.Forms.Form form = new System.Windows.Forms.Form();
        form.Show();
        using (Ed.E.StartUserInteraction(form))
        {
            Ed.W(""during {0}"", form.Visible);
            Ed.W(""{0}"", Ed.E.GetPoint(""\nPick: ""));
        }
        Ed.W(""after {0}"", form.Visible);
        using (Ed.E.StartUserInteraction(form.Handle))
        {
            Ed.W(""by handle {0}"", form.Visible);
        }
        form.Close();

        CursorBadgeUtilities badges = new CursorBadgeUtilities();
        ImageBGRA32 badge = new ImageBGRA32(1, 1, new byte[4]);
        Ed.W(""badge {0} {1}"", badges.AddSupplementalCursorImage(badge, 1), badges.HasSupplementalCursorImage());
        badges.RemoveSupplementalCursorImage(badge);
        Ed.W(""badge {0}"", badges.HasSupplementalCursorImage());

        System.Drawing.Point screen = EditorExtension.PointToScreen(Ed.E, new Point3d(10, 20, 0), EditorExtension.GetViewportNumber(Ed.E, new System.Drawing.Point(1, 1)));
        Ed.W(""screen {0},{1} world {2}"", screen.X, screen.Y, EditorExtension.PointToWorld(Ed.E, screen));
    }
}", "System.Windows.Forms.dll", "System.Drawing.dll", "WindowsBase.dll", "System.Xaml.dll",
                Path.Combine(wpf, "PresentationFramework.dll"), Path.Combine(wpf, "PresentationCore.dll"));
            // The script's only answer, 4,4, goes to the GetPoint prompt, and the point comes back
            // as (OK,(4,4,0)) with Z at 0.
            string output = HostRun.Run("NETLOAD " + plugin + "\nDIALOG\n4,4\n");

            // The form reads hidden inside each StartUserInteraction scope, whether it was given
            // the form or its handle, and visible again after the scope is disposed. The 1x1 badge
            // with 4 bytes of BGRA data is reported added and present, then absent after removal.
            // World (10,20,0) maps to screen 522,364 and converts back to the same world point.
            Assert.Equal(new[] { "during False", "(OK,(4,4,0))", "after True", "by handle False", "badge True True", "badge False", "screen 522,364 world (10,20,0)" }, PromptTests.Marks(output));
        }

        [Fact]
        public void AnAwaitedCommandRunsAfterTheCallerReturnsAndACancelThrows()
        {
            // The first CommandAsync supplies PT's point, so PT needs no typed input. The second
            // passes no point, leaving PT prompting, and the script's ^C cancels that prompt.
            string output = PromptTests.Run(@"
public static class Commands
{
    [CommandMethod(""PT"")]
    public static void Pt() { Ed.W(""{0}"", Ed.E.GetPoint(""\nPoint: "")); }

    [CommandMethod(""TWICE"")]
    public static async void Twice()
    {
        await Ed.E.CommandAsync(""PT"", new Point3d(1, 2, 3));
        Ed.W(""resumed"");
        try
        {
            await Ed.E.CommandAsync(""PT"");
            Ed.W(""not cancelled"");
        }
        catch (EvnoTec.ZaldeLix.Runtime.Exception)
        {
            Ed.W(""cancelled"");
        }
        Ed.W(""returned"");
    }
}", "TWICE\n^C\n");

            // The order shows that each continuation runs only after its awaited command finishes.
            // It also shows that a cancelled prompt inside the awaited command surfaces in the
            // caller as a Runtime.Exception, which skips "not cancelled" but still reaches
            // "returned".
            Assert.Equal(new[] { "(OK,(1,2,3))", "resumed", "(Cancel,(0,0,0))", "cancelled", "returned" }, PromptTests.Marks(output));
        }
    }
}
