/*
 * Exercises one document's graphics Manager from a single plugin command that logs every fact and
 * event as a bar-prefixed fragment, so the whole run can be checked as one ordered string. The
 * command hooks the view, unload and config events. It then obtains views per viewport, copies
 * between views and viewports, compares GS models, and opens and closes a second drawing.
 * Afterwards the script issues GRAPHICSCONFIG OFF twice.
 */
using Xunit;

namespace ZaldeLix.Tests
{
    public class GraphicsSystemTests
    {
        [Fact]
        public void TheDocumentsGraphicsManagerGivesViewsModelsAndKernelsAndRaisesTheViewEvents()
        {
            string first = HostRun.Drawing("first.dwg");
            string second = HostRun.Drawing("second.dwg");
            // P writes with a leading bar and no newline, so consecutive messages join into the
            // single sequence asserted below.
            string plugin = HostRun.Plugin(@"
using System;
using EvnoTec.ZaldeLix.ApplicationServices;
using EvnoTec.ZaldeLix.GraphicsInterface;
using EvnoTec.ZaldeLix.GraphicsSystem;
using EvnoTec.ZaldeLix.Runtime;

public static class Commands
{
    static void P(object s) { Application.DocumentManager.MdiActiveDocument.Editor.WriteMessage(""|"" + s); }

    [CommandMethod(""GS"")]
    public static void Run()
    {
        Document doc = Application.DocumentManager.MdiActiveDocument;
        Manager m = doc.GraphicsManager;
        P(object.ReferenceEquals(m, doc.GraphicsManager) + "" "" + typeof(Manager).GetProperty(""DeviceIndependentDisplaySize"").GetValue(m, null));
        m.ViewWasCreated += (o, e) => P(""Created "" + (e.View != null));
        m.ViewToBeDestroyed += (o, e) => P(""Destroyed "" + (e.View != null));
        m.ViewToBeUpdated += (o, e) => P(""ToBeUpdated "" + e.viewUpdateFlags);
        m.ViewWasUpdated += (o, e) => P(""WasUpdated "" + e.viewUpdateFlags);
        m.GsToBeUnloaded += (o, e) => P(""Unloaded"");
        m.ConfigWasModified += (o, e) => P(""Config"");
        doc.ViewChanged += (o, e) => P(""ViewChanged"");

        KernelDescriptor kd = new KernelDescriptor();
        Manager.ReleaseGraphicsKernel(Manager.AcquireGraphicsKernel(kd));
        P(m.GetCurrentZcGsView(2) == null);
        View v2 = m.ObtainZcGsView(2, kd);
        View again = m.ObtainZcGsView(2, kd);
        View v3 = m.ObtainZcGsView(3, kd);
        P((again.UnmanagedObject == v2.UnmanagedObject) + "" "" + (m.GetCurrentZcGsView(2).UnmanagedObject == v2.UnmanagedObject));
        m.SetViewportFromView(2, v2);
        m.SetViewportFromView(2, v3, true, false, false);
        m.SetViewFromViewport(v3, 3);
        try { m.SetViewFromViewport(v3, 0); } catch (EvnoTec.ZaldeLix.Runtime.Exception e) { P(e.ErrorStatus); }
        Model model = m.GetGsModel(TransientDrawingMode.Main, 0, 2);
        P((model.UnmanagedObject == m.GetGsModel(TransientDrawingMode.Main, 0, 2).UnmanagedObject) + "" ""
            + (model.UnmanagedObject == m.GetGsModel(TransientDrawingMode.Highlight, 0, 2).UnmanagedObject));
        v2.Dispose(); again.Dispose(); v3.Dispose();

        Document other = Application.DocumentManager.Open(@""" + second + @""", false);
        P(m.GetCurrentZcGsView(2) == null);
        m.ObtainZcGsView(2, kd).Dispose();
        other.CloseAndDiscard();
        P(""closed"");
    }
}");
            // GRAPHICSCONFIG OFF is issued twice, and the Single assertion below expects exactly
            // one Config event, so repeating the same setting must not raise it again.
            string output = HostRun.Run("NETLOAD " + plugin + "\nGS\nGRAPHICSCONFIG OFF\nGRAPHICSCONFIG OFF\n", first);

            // Trace: the same Manager comes back on each read and reports a 1024,768 display size.
            // Acquiring and releasing a kernel raises Unloaded, and viewport 2 starts with no
            // view. Obtaining viewport 2 twice and viewport 3 once raises Created only twice, and
            // the repeat returns the same native view. The copies raise ViewChanged, then a
            // CameraChanged update pair, then ViewChanged. Viewport 0 is refused with
            // InvalidInput. Main models are shared per viewport, while Highlight gives a different
            // one.
            Assert.Contains("|True 1024,768|Unloaded|True|Created True|Created True|True True|ViewChanged"
                + "|ToBeUpdated CameraChanged|WasUpdated CameraChanged|ViewChanged|InvalidInput|True False"
                + "|True|Created True|Destroyed True|closed", output);
            Assert.Single(System.Text.RegularExpressions.Regex.Matches(output, @"\|Config"));
        }
    }
}
