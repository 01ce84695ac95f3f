/*
 * Checks the LivePreview lifecycle. The App extension subscribes to every preview event in
 * Initialize and logs each through Ed.W. The STYLE command queues a delegate, a command and an
 * action to run while the preview is shown. The script runs PREVIEW STYLE, then VETO, then PREVIEW
 * STYLE again, so the second preview is refused at PreviewWillStart.
 */
using Xunit;

namespace ZaldeLix.Tests
{
    public class LivePreviewTests
    {
        /// <summary>
        /// The PreviewWillEnd handler queues one more delegate, and the expected output shows only
        /// its abort callback running because the preview is already ending. Veto is a static flag
        /// copied into AbortPreview on each start.
        /// </summary>
        private const string Plugin = @"
public class App : IExtensionApplication
{
    public static bool Veto;

    public void Initialize()
    {
        LivePreview.PreviewWillStart += (s, e) => { Ed.W(""will start""); e.AbortPreview = Veto; };
        LivePreview.PreviewStarted += (s, e) => Ed.W(""started {0}"", e.Document == Application.DocumentManager.MdiActiveDocument);
        LivePreview.RecordingStarted += (s, e) => Ed.W(""recording"");
        LivePreview.RecordingEnded += (s, e) => Ed.W(""recorded"");
        LivePreview.PreviewWillEnd += (s, e) =>
        {
            Ed.W(""will end"");
            LivePreview.QueueAction(new LivePreviewDelegate(() => Ed.W(""too late""), () => Ed.W(""aborted"")));
        };
        LivePreview.PreviewEnded += (s, e) => Ed.W(""ended"");
    }

    public void Terminate() { }

    [CommandMethod(""STYLE"")]
    public static void Style()
    {
        Ed.W(""style {0} {1}"", LivePreview.IsPreviewStarted(), LivePreview.IsPreviewRecording());
        LivePreview.QueueAction(new LivePreviewDelegate(() => Ed.W(""run {0} {1}"", LivePreview.IsPreviewStarted(), LivePreview.IsPreviewRecording()), null));
        LivePreview.QueueAction(new LivePreviewCommand(""HELLO""));
        LivePreview.QueueAction(new LivePreviewAction(new Action<string>(text => Ed.W(text)), ""action""));
    }

    [CommandMethod(""HELLO"")]
    public static void Hello() { Ed.W(""hello""); }

    [CommandMethod(""VETO"")]
    public static void SetVeto() { Veto = true; }
}";

        [Fact]
        public void APreviewRaisesItsEventsAndRunsTheQueuedActionsWhileShown()
        {
            string output = PromptTests.Run(Plugin, "PREVIEW STYLE\nVETO\nPREVIEW STYLE\n");

            // Trace: start events and recording wrap the STYLE body, which sees both flags True.
            // After recording ends, the queued delegate sees started True and recording False. The
            // action prints before HELLO even though the command was queued first. The second run
            // stops after "will start".
            Assert.Equal(new[]
            {
                "will start", "started True", "recording", "style True True", "recorded",
                "run True False", "action", "hello", "will end", "aborted", "ended",
                "will start"
            }, PromptTests.Marks(output));
            // The vetoed second preview prints this cancelled message instead of any further
            // events.
            Assert.Contains("*Preview cancelled*", output);
        }
    }
}
