/*
 * Gives managed code the host's command-line input for one document: value, point, entity and
 * selection prompts, drags and jigs, file-name prompts, messages, screen-to-world coordinate
 * conversion and asynchronous commands. Most Get methods wrap a message in an options object and
 * pass it to DoPrompt, which lets the options run the prompt and build the result. Every selection
 * method ends in DoSelect with a mode string. Each public input event keeps its handlers in a
 * managed delegate field and switches a flag on a native reactor created on first use, and the
 * internal Fire methods raise those events. CommandAsync hands the host a callback owned by a
 * nested awaitable, which resumes the awaiting code once the command has run.
 */
using System;
using System.Runtime.InteropServices;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using EvnoTec.ZaldeLix.ApplicationServices;
using EvnoTec.ZaldeLix.Geometry;
using EvnoTec.ZaldeLix.DatabaseServices;
using EvnoTec.ZaldeLix.Runtime;

using EvnoTec.ZaldeLix.Internal;

namespace EvnoTec.ZaldeLix.EditorInput
{
	[Wrapper("ZcEditor")]
	public sealed partial class Editor : MarshalByRefObject
	{
		/// <summary>
		/// Set once by the constructor and handed out by the Document property.
		/// </summary>
		private Document m_doc;

		/// <summary>
		/// Native reactor shared by all the flag-based events below. It is null until the first
		/// subscription to one of them, then created once by addInputContextEvent and kept, so
		/// later subscriptions only register more flags on it.
		/// </summary>
		private unsafe MgInputContextReactorImp* m_contextReactor;
		/// <summary>
		/// Native point filter, created on the first PointFilter subscription. It holds the filter
		/// handlers itself, so there is no managed delegate field for them.
		/// </summary>
		private unsafe ZcMgPointFilter* m_pointFilter;
		/// <summary>
		/// Native point monitor, created on the first PointMonitor subscription. It holds the
		/// monitor handlers the same way the filter does.
		/// </summary>
		private unsafe MgPointMonitorImp* m_pointMonitor;

		/// <summary>
		/// Each field backs one public event. A subscription that finds the field null registers
		/// that event's flag on the reactor before combining, and a removal that leaves the field
		/// null clears the flag again.
		/// </summary>
		private PromptEntityResultEventHandler m_pPromptedForEntityEvent;
		private PromptNestedEntityResultEventHandler m_pPromptedForNestedEntityEvent;
		private PromptStringResultEventHandler m_pPromptedForStringEvent;
		private PromptDoubleResultEventHandler m_pPromptedForDoubleEvent;
		private PromptKeywordOptionsEventHandler m_pPromptingForKeywordEvent;
		private PromptPointOptionsEventHandler m_pPromptingForPointEvent;
		private PromptPointResultEventHandler m_pPromptedForCornerEvent;
		private PromptIntegerOptionsEventHandler m_pPromptingForIntegerEvent;
		private PromptDoubleResultEventHandler m_pPromptedForAngleEvent;
		private PromptPointResultEventHandler m_pPromptedForPointEvent;
		private PromptIntegerResultEventHandler m_pPromptedForIntegerEvent;
		private PromptAngleOptionsEventHandler m_pPromptingForAngleEvent;
		private PromptNestedEntityOptionsEventHandler m_pPromptingForNestedEntityEvent;
		private PromptPointOptionsEventHandler m_pPromptingForCornerEvent;
		private PromptDistanceOptionsEventHandler m_pPromptingForDistanceEvent;
		private PromptDoubleResultEventHandler m_pPromptedForDistanceEvent;
		private PromptStringOptionsEventHandler m_pPromptingForStringEvent;
		private PromptEntityOptionsEventHandler m_pPromptingForEntityEvent;
		private PromptStringResultEventHandler m_pPromptedForKeywordEvent;
		private PromptDoubleOptionsEventHandler m_pPromptingForDoubleEvent;
		private PromptSelectionOptionsEventHandler m_pPromptingForSelectionEvent;
		private SelectionAddedEventHandler m_pSelectionAddedEvent;
		private PromptSelectionResultEventHandler m_pPromptedForSelectionEvent;
		private PromptForSelectionEndingEventHandler m_pPromptForSelectionEndingEvent;
		private PromptForEntityEndingEventHandler m_pPromptForEntityEndingEvent;
		private SelectionRemovedEventHandler m_pSelectionRemovedEvent;

		/// <summary>
		/// The drag, rollover and quiescent-state events use the same field-plus-flag rule as the
		/// prompt events above.
		/// </summary>
		private RolloverEventHandler m_pRolloverEvent;
		private DraggingEventHandler m_pDraggingEvent;
		private DraggingEndedEventHandler m_pDraggingEndedEvent;
		private EventHandler m_pEnteringQuiescentStateEvent;
		private EventHandler m_pLeavingQuiescentStateEvent;
		
		/// <summary>
		/// The escaped literal is one backslash character, not two.
		/// </summary>
		public const string PauseToken = "\\";

		/// <summary>
		/// Only stores the document. The three native helpers start null and are built on demand by
		/// event subscriptions, so an editor nobody subscribes to allocates nothing native.
		/// </summary>
		internal unsafe Editor (Document doc)
		{
			m_doc = doc;
			
			m_pointFilter = (ZcMgPointFilter*)0;
			m_pointMonitor = (MgPointMonitorImp*)0;
			m_contextReactor = (MgInputContextReactorImp*)0;
		}

		/// <summary>
		/// Makes sure the shared reactor exists, then registers flag on it. The reactor is built in
		/// two steps, raw allocation then in-place construction. The constructed flag and the
		/// finally block free the raw block only when construction threw, so a failure neither
		/// leaks memory nor leaves a half-built reactor in the field. If the allocation itself
		/// yields null, construction is skipped and reactor stays null.
		/// </summary>
		private unsafe void addInputContextEvent (ulong flag)
		{
			if (m_contextReactor == (MgInputContextReactorImp*)0) {
				MgInputContextReactorImp* memory = (MgInputContextReactorImp*)Module1.@new(24ul);
				bool constructed = false;
				MgInputContextReactorImp* reactor;
				try {
					if (memory != (MgInputContextReactorImp*)0) {
						// The reactor is bound to this editor when it is built.
						reactor = Module1.MgInputContextReactorImp_Construct(memory, this);
					} else {
						reactor = (MgInputContextReactorImp*)0;
					}
					// Reached only when the branch above finished normally, including the
					// null-allocation case.
					constructed = true;
				} finally {
					if (!constructed) {
						// The size given here matches the one allocated above, and the two must
						// change together.
						Module1.delete((void*)memory, 24ul);
					}
				}
				m_contextReactor = reactor;
			}

			// Runs on every call, not just the first, because each event has its own flag on the
			// one reactor.
			Module1.addInputContextEvent(m_contextReactor, flag);
		}

		/// <summary>
		/// Raises Dragging with this editor as sender. The null check covers the time before the
		/// first subscription and after the last removal. As with any multicast delegate, handlers
		/// run in subscription order, and an exception from one propagates to the caller and skips
		/// the handlers after it.
		/// </summary>
		internal void FireDragging (DraggingEventArgs e)
		{
			if (m_pDraggingEvent != null) {
				m_pDraggingEvent (this, e);
			}
		}

		/// <summary>
		/// Same pattern for the end of a drag. The Fire methods that follow differ only in the
		/// field and the argument type.
		/// </summary>
		internal void FireDraggingEnded (DraggingEndedEventArgs e)
		{
			if (m_pDraggingEndedEvent != null) {
				m_pDraggingEndedEvent (this, e);
			}
		}

		/// <summary>
		/// Entering and leaving the quiescent state carry plain EventArgs, so subscribers get no
		/// data beyond the sender.
		/// </summary>
		internal void FireEnteringQuiescentState (EventArgs e)
		{
			if (m_pEnteringQuiescentStateEvent != null) {
				m_pEnteringQuiescentStateEvent (this, e);
			}
		}

		internal void FireLeavingQuiescentState (EventArgs e)
		{
			if (m_pLeavingQuiescentStateEvent != null) {
				m_pLeavingQuiescentStateEvent (this, e);
			}
		}

		/// <summary>
		/// Angle, distance and double results share PromptDoubleResultEventArgs but have separate
		/// fields and flags, so a handler on PromptedForAngle never sees a distance result.
		/// </summary>
		internal void FirePromptedForAngle (PromptDoubleResultEventArgs e)
		{
			if (m_pPromptedForAngleEvent != null) {
				m_pPromptedForAngleEvent (this, e);
			}
		}

		/// <summary>
		/// Corner and point results likewise share PromptPointResultEventArgs while staying
		/// separate events.
		/// </summary>
		internal void FirePromptedForCorner (PromptPointResultEventArgs e)
		{
			if (m_pPromptedForCornerEvent != null) {
				m_pPromptedForCornerEvent (this, e);
			}
		}

		internal void FirePromptedForDistance (PromptDoubleResultEventArgs e)
		{
			if (m_pPromptedForDistanceEvent != null) {
				m_pPromptedForDistanceEvent (this, e);
			}
		}

		internal void FirePromptedForDouble (PromptDoubleResultEventArgs e)
		{
			if (m_pPromptedForDoubleEvent != null) {
				m_pPromptedForDoubleEvent (this, e);
			}
		}

		internal void FirePromptedForEntity (PromptEntityResultEventArgs e)
		{
			if (m_pPromptedForEntityEvent != null) {
				m_pPromptedForEntityEvent (this, e);
			}
		}

		internal void FirePromptedForInteger (PromptIntegerResultEventArgs e)
		{
			if (m_pPromptedForIntegerEvent != null) {
				m_pPromptedForIntegerEvent (this, e);
			}
		}

		/// <summary>
		/// Keyword results reuse the string result argument type, yet they go only to
		/// PromptedForKeyword subscribers and not to PromptedForString ones.
		/// </summary>
		internal void FirePromptedForKeyword (PromptStringResultEventArgs e)
		{
			if (m_pPromptedForKeywordEvent != null) {
				m_pPromptedForKeywordEvent (this, e);
			}
		}

		internal void FirePromptedForNestedEntity (PromptNestedEntityResultEventArgs e)
		{
			if (m_pPromptedForNestedEntityEvent != null) {
				m_pPromptedForNestedEntityEvent (this, e);
			}
		}

		internal void FirePromptedForPoint (PromptPointResultEventArgs e)
		{
			if (m_pPromptedForPointEvent != null) {
				m_pPromptedForPointEvent (this, e);
			}
		}

		internal void FirePromptedForSelection (PromptSelectionResultEventArgs e)
		{
			if (m_pPromptedForSelectionEvent != null) {
				m_pPromptedForSelectionEvent (this, e);
			}
		}

		internal void FirePromptedForString (PromptStringResultEventArgs e)
		{
			if (m_pPromptedForStringEvent != null) {
				m_pPromptedForStringEvent (this, e);
			}
		}

		/// <summary>
		/// The two Ending events have their own argument types, distinct from both the options
		/// arguments and the result arguments.
		/// </summary>
		internal void FirePromptForEntityEnding (PromptForEntityEndingEventArgs e)
		{
			if (m_pPromptForEntityEndingEvent != null) {
				m_pPromptForEntityEndingEvent (this, e);
			}
		}

		internal void FirePromptForSelectionEnding (PromptForSelectionEndingEventArgs e)
		{
			if (m_pPromptForSelectionEndingEvent != null) {
				m_pPromptForSelectionEndingEvent (this, e);
			}
		}
    
		/// <summary>
		/// The Prompting methods pass the options of a prompt that is about to run, while the
		/// Prompted methods above pass the result of one that finished.
		/// </summary>
		internal void FirePromptingForAngle (PromptAngleOptionsEventArgs e)
		{
			if (m_pPromptingForAngleEvent != null) {
				m_pPromptingForAngleEvent (this, e);
			}
		}

		/// <summary>
		/// Corner prompting reuses PromptPointOptionsEventArgs, the type that point prompting uses.
		/// </summary>
		internal void FirePromptingForCorner (PromptPointOptionsEventArgs e)
		{
			if (m_pPromptingForCornerEvent != null) {
				m_pPromptingForCornerEvent (this, e);
			}
		}

		internal void FirePromptingForDistance (PromptDistanceOptionsEventArgs e)
		{
			if (m_pPromptingForDistanceEvent != null) {
				m_pPromptingForDistanceEvent (this, e);
			}
		}

		internal void FirePromptingForDouble (PromptDoubleOptionsEventArgs e)
		{
			if (m_pPromptingForDoubleEvent != null) {
				m_pPromptingForDoubleEvent (this, e);
			}
		}

		internal void FirePromptingForEntity (PromptEntityOptionsEventArgs e)
		{
			if (m_pPromptingForEntityEvent != null) {
				m_pPromptingForEntityEvent (this, e);
			}
		}

		internal void FirePromptingForInteger (PromptIntegerOptionsEventArgs e)
		{
			if (m_pPromptingForIntegerEvent != null) {
				m_pPromptingForIntegerEvent (this, e);
			}
		}

		internal void FirePromptingForKeyword (PromptKeywordOptionsEventArgs e)
		{
			if (m_pPromptingForKeywordEvent != null) {
				m_pPromptingForKeywordEvent (this, e);
			}
		}

		internal void FirePromptingForNestedEntity (PromptNestedEntityOptionsEventArgs e)
		{
			if (m_pPromptingForNestedEntityEvent != null) {
				m_pPromptingForNestedEntityEvent (this, e);
			}
		}

		internal void FirePromptingForPoint (PromptPointOptionsEventArgs e)
		{
			if (m_pPromptingForPointEvent != null) {
				m_pPromptingForPointEvent (this, e);
			}
		}

		internal void FirePromptingForSelection (PromptSelectionOptionsEventArgs e)
		{
			if (m_pPromptingForSelectionEvent != null) {
				m_pPromptingForSelectionEvent (this, e);
			}
		}

		internal void FirePromptingForString (PromptStringOptionsEventArgs e)
		{
			if (m_pPromptingForStringEvent != null) {
				m_pPromptingForStringEvent (this, e);
			}
		}

		internal void FireRollover (RolloverEventArgs e)
		{
			if (m_pRolloverEvent != null) {
				m_pRolloverEvent (this, e);
			}
		}

		/// <summary>
		/// Selection added and selection removed each have their own argument type and their own
		/// flag.
		/// </summary>
		internal void FireSelectionAdded (SelectionAddedEventArgs e)
		{
			if (m_pSelectionAddedEvent != null) {
				m_pSelectionAddedEvent (this, e);
			}
		}

		internal void FireSelectionRemoved (SelectionRemovedEventArgs e)
		{
			if (m_pSelectionRemovedEvent != null) {
				m_pSelectionRemovedEvent (this, e);
			}
		}

		/// <summary>
		/// Returns nothing. The native status goes through Interop.Check instead of reaching the
		/// caller.
		/// </summary>
		public void ApplyCurDwgLayerTableChanges ()
		{
			Interop.Check ((int) Module1.applyCurDwgLayerTableChanges());
		}

		/// <summary>
		/// Builds PromptDragOptions from the three arguments and hands them to the options
		/// overload, so both overloads run the same drag.
		/// </summary>
		public PromptPointResult Drag (SelectionSet selection, string message, DragCallback callback)
		{
			return Drag(new PromptDragOptions (selection, message, callback));
		}

		/// <summary>
		/// The options run the drag themselves. This path does not go through DoPrompt, so there is
		/// no ArgumentNullException check here, and a null argument fails at the DoIt call.
		/// </summary>
		public PromptPointResult Drag(PromptDragOptions options)
		{
			return options.DoIt ();
		}

		public Document Document {
			get { return m_doc; }
		}

		/// <summary>
		/// The message overloads build default options for the prompt and then follow the same path
		/// as the options overloads. The cast relies on the options' DoIt returning the matching
		/// result subtype; any other type would throw InvalidCastException.
		/// </summary>
		public PromptDoubleResult GetAngle(string message)
		{
			return (PromptDoubleResult) DoPrompt(new PromptAngleOptions (message));
		}

		public PromptDoubleResult GetAngle(PromptAngleOptions options)
		{
			return (PromptDoubleResult) DoPrompt(options);
		}
    
		/// <summary>
		/// Returns the host's value converted to int.
		/// </summary>
		public int GetCommandVersion ()
		{
			return (int) Module1.zcedGetCommandVersion ();
		}

		/// <summary>
		/// The base point travels with the options to the corner prompt.
		/// </summary>
		public PromptPointResult GetCorner(string message, Point3d basePoint)
		{
			return(PromptPointResult) DoPrompt(new PromptCornerOptions (message, basePoint));
		}

		public PromptPointResult GetCorner(PromptCornerOptions options)
		{
			return (PromptPointResult) DoPrompt(options);
		}

		/// <summary>
		/// Same shape as GetAngle. Distance, angle and double prompts all return
		/// PromptDoubleResult.
		/// </summary>
		public PromptDoubleResult GetDistance(string message)
		{
			return (PromptDoubleResult) DoPrompt(new PromptDistanceOptions (message));
		}

		public PromptDoubleResult GetDistance(PromptDistanceOptions options)
		{
			return (PromptDoubleResult) DoPrompt(options);
		}

		public PromptDoubleResult GetDouble(string message)
		{
			return (PromptDoubleResult) DoPrompt(new PromptDoubleOptions (message));
		}

		public PromptDoubleResult GetDouble(PromptDoubleOptions options)
		{
			return (PromptDoubleResult) DoPrompt(options);
		}

		/// <summary>
		/// A message-only entity prompt uses PromptEntityOptions with its defaults.
		/// </summary>
		public PromptEntityResult GetEntity(string message)
		{
			return (PromptEntityResult) DoPrompt(new PromptEntityOptions (message));
		}

		public PromptEntityResult GetEntity(PromptEntityOptions options)
		{
			return (PromptEntityResult) DoPrompt(options);
		}

		/// <summary>
		/// File-name prompts skip DoPrompt and run their own options directly, so they return
		/// PromptFileNameResult without a cast.
		/// </summary>
		public PromptFileNameResult GetFileNameForOpen(PromptOpenFileOptions options)
		{
			return options.DoIt ();
		}

		public PromptFileNameResult GetFileNameForOpen (string message)
		{
			return this.GetFileNameForOpen(new PromptOpenFileOptions (message));
		}

		public PromptFileNameResult GetFileNameForSave(PromptSaveFileOptions options)
		{
			return options.DoIt();
		}

		public PromptFileNameResult GetFileNameForSave (string message)
		{
			return this.GetFileNameForSave(new PromptSaveFileOptions (message));
		}

		public PromptIntegerResult GetInteger(string message)
		{
			return (PromptIntegerResult) DoPrompt(new PromptIntegerOptions (message));
		}

		public PromptIntegerResult GetInteger(PromptIntegerOptions options)
		{
			return (PromptIntegerResult) DoPrompt(options);
		}

		/// <summary>
		/// Builds keyword options from plain strings. Each string becomes one keyword, and the
		/// keywords keep the order of the arguments.
		/// </summary>
		public PromptResult GetKeywords(string message, params string[] globalKeywords)
		{
			PromptKeywordOptions options = new PromptKeywordOptions (message);

      		int i = 0;
			// The guard before the do-while keeps an empty array from reading element 0. With no
			// keywords the prompt runs with an empty keyword list.
			if (0 < globalKeywords.Length) {
				do {
					string text = globalKeywords[i];
					// The string is used unchanged for all three names, and both trailing flags
					// are true. For example, GetKeywords("Choose", "Yes", "No") adds an entry
					// Yes/Yes/Yes and then an entry No/No/No.
					options.Keywords.Add(text, text, text, true, true);
					i= i + 1;
				} while (i < globalKeywords.Length);
			}

			return this.GetKeywords(options);
		}

		/// <summary>
		/// Returns the base PromptResult with no cast, as GetString does.
		/// </summary>
		public PromptResult GetKeywords(PromptKeywordOptions options)
		{
			return DoPrompt(options);
		}

		public PromptNestedEntityResult GetNestedEntity(string message)
		{
			return (PromptNestedEntityResult) DoPrompt(new PromptNestedEntityOptions (message));
		}

		public PromptNestedEntityResult GetNestedEntity(PromptNestedEntityOptions options)
		{
			return (PromptNestedEntityResult) DoPrompt(options);
		}

		public PromptPointResult GetPoint(string message)
		{
			return (PromptPointResult) DoPrompt(new PromptPointOptions (message));
		}

		public PromptPointResult GetPoint(PromptPointOptions options)
		{
			return (PromptPointResult) DoPrompt(options);
		}

		/// <summary>
		/// Uses the options but no filter.
		/// </summary>
		public PromptSelectionResult GetSelection(PromptSelectionOptions options)
		{
			return GetSelection(options, null);
		}

		/// <summary>
		/// The cast picks the SelectionFilter overload. A bare null would match both
		/// GetSelection(PromptSelectionOptions) and GetSelection(SelectionFilter) and would not
		/// compile.
		/// </summary>
		public PromptSelectionResult GetSelection()
		{
			return GetSelection((SelectionFilter) null);
		}

		public PromptResult GetString(string message)
		{
			return GetString(new PromptStringOptions (message));
		}

		public PromptResult GetString(PromptStringOptions options)
		{
			return DoPrompt(options);
		}

		/// <summary>
		/// nVersion is cast to byte before the call, so only its low eight bits arrive. In an
		/// unchecked context 257 becomes 1 and -1 becomes 255.
		/// </summary>
		public int InitCommandVersion(int nVersion)
		{
			return Module1.zcedInitCommandVersion ((byte)nVersion);
		}

		public void PostCommandPrompt()
		{
			Module1.zcedPostCommandPrompt ();
		}

		public void Regen()
		{
			Module1.zcedRegen ();
		}

		/// <summary>
		/// The filterless overloads below pass a null filter, which DoSelect turns into a null
		/// native filter.
		/// </summary>
		public PromptSelectionResult SelectAll ()
		{
			return this.SelectAll(null);
		}

		public PromptSelectionResult SelectCrossingPolygon (Point3dCollection polygon)
		{
			return this.SelectCrossingPolygon(polygon, null);
		}

		public PromptSelectionResult SelectCrossingWindow(Point3d pt1, Point3d pt2, SelectionFilter filter)
		{
			// Passing false keeps whole-object selection in the crossing window.
			return this.SelectCrossingWindow(pt1, pt2, filter, false);
		}

		public PromptSelectionResult SelectCrossingWindow (Point3d pt1, Point3d pt2)
		{
			return this.SelectCrossingWindow(pt1, pt2, null, false);
		}

		public PromptSelectionResult SelectFence (Point3dCollection fence)
		{
			return this.SelectFence(fence, null);
		}

		public PromptSelectionResult SelectWindow (Point3d pt1, Point3d pt2)
		{
			return this.SelectWindow(pt1, pt2, null);
		}

		public PromptSelectionResult SelectWindowPolygon (Point3dCollection polygon)
		{
			return this.SelectWindowPolygon(polygon, null);
		}

		/// <summary>
		/// Builds a SelectionSet from the ids and uses the SelectionSet overload, which copies and
		/// frees the set's native name itself.
		/// </summary>
		public void SetImpliedSelection(ObjectId[] selectedObjects)
		{
			SelectionSet set = SelectionSet.FromObjectIds (selectedObjects);
			this.SetImpliedSelection(set);
		}

		/// <summary>
		/// Reading Handle makes Windows Forms create the control's window handle if it does not
		/// exist yet, so the hWnd overload always receives a real handle.
		/// </summary>
		public EditorUserInteraction StartUserInteraction(System.Windows.Forms.Control modalForm)
		{
			IntPtr hWnd = modalForm.Handle;
			return StartUserInteraction(hWnd);
		}

		public EditorUserInteraction StartUserInteraction(IntPtr hWnd)
		{
			// Each call creates a new EditorUserInteraction for this editor and window.
			return new EditorUserInteraction (this, hWnd);
		}

		public EditorUserInteraction StartUserInteraction (System.Windows.Window window)
		{
			return new EditorUserInteraction (this, window);
		}

		/// <summary>
		/// Prints the message on the host's command line as it is; no newline is added.
		/// </summary>
		public void WriteMessage (string message)
		{
			// Braces in message reach the output unchanged, because no formatting is applied here.
			Module1.zcutPrintf (message);
		}

		/// <summary>
		/// The message is a composite format string that is filled in with the parameters first,
		/// for example WriteMessage("\n{0} objects", 3).
		/// </summary>
		public void WriteMessage (string message, params object[] parameter)
		{
			// string.Format runs first. A placeholder with no matching argument, such as {1} with
			// one parameter, throws FormatException before anything is printed, and literal braces
			// must be doubled. A call with only a message binds to the overload above.
			Module1.zcutPrintf (string.Format (message, parameter));
		}

		/// <summary>
		/// Every Get method except the file prompts ends here: the options run their own prompt on
		/// the host's command line and build the matching result type.
		/// </summary>
		internal PromptResult DoPrompt (PromptOptions options)
		{
			// Checking here means every Get method that takes options reports a null argument as
			// ArgumentNullException, instead of failing inside DoIt.
			if (options == null) {
				throw new ArgumentNullException ("options");
			}
			return options.DoIt ();
		}

		/// <summary>
		/// Runs a command asynchronously: the parameters are the command name and the answers to
		/// its prompts (text, numbers, points, object ids). The host runs the command once the
		/// calling command has handed control back, and then resumes the code awaiting the result.
		/// </summary>
		public unsafe CommandResult CommandAsync (params object[] parameter)
		{
			// Converts every parameter before any native work and keeps the argument order. An
			// unsupported value, such as a long, a bool or a null element, throws
			// ArgumentException with no side effects.
			TypedValue[] values = new TypedValue[parameter.Length];
			for (int i = 0; i < parameter.Length; i++) {
				values[i] = ToCommandValue (parameter[i]);
			}
			// Created before the native call, because its Callback is what the host receives.
			CommandResult result = new CommandResult ();
			// Turns the converted values into the native result-buffer list the host reads.
			resbuf* rb = (resbuf*)Runtime.Marshaler.TypedValuesToResbuf (values).ToPointer ();
			try {
				// Any status other than OK throws, and the result is then never handed out.
				if (Module1.zcedCmdC (result.Callback, rb) != (int)PromptStatus.OK) {
					throw new Runtime.Exception (ErrorStatus.InvalidInput);
				}
			} finally {
				// Releases the list on every path, including the exception thrown above.
				Module1.zcutRelRb (rb);
			}
			// Normally returned before the command has run. Awaiting it stores the continuation
			// that Callback will run.
			return result;
		}

		/// <summary>
		/// A command parameter as the result-buffer value the host reads.
		/// </summary>
		private static TypedValue ToCommandValue (object value)
		{
			// Each supported CLR type maps to its own type code. The checks are disjoint, so their
			// order does not change the outcome.
			if (value is string)
				return new TypedValue (5005, value);
			// A float is widened to double and shares the double code; for example, 2.5f is sent
			// as 2.5.
			if (value is double || value is float)
				return new TypedValue (5001, Convert.ToDouble (value));
			// short and int get different codes. A long or byte value falls through to the
			// exception below.
			if (value is short)
				return new TypedValue (5003, value);
			if (value is int)
				return new TypedValue (5010, value);
			// 3D and 2D points have separate codes.
			if (value is Point3d)
				return new TypedValue (5009, value);
			if (value is Point2d)
				return new TypedValue (5002, value);
			if (value is ObjectId)
				return new TypedValue (5006, value);
			// A null value also ends here, since every is test above is false for null.
			throw new ArgumentException ("parameter");
		}

		/// <summary>
		/// The counterpart of addInputContextEvent. While the reactor does not exist no flag was
		/// ever set, so there is nothing to clear.
		/// </summary>
		private unsafe void removeInputContextEvent (ulong flag)
		{
			// The reactor is left in place even when its last flag is cleared.
			if (m_contextReactor != (MgInputContextReactorImp*)0) {
				Module1.removeInputContextEvent (m_contextReactor, flag);
			}
		}

		/// <summary>
		/// Runs the jig: the host drags, calling the jig's sampler, until the user picks or answers
		/// otherwise. The result is the one the last acquisition made, cancelled when the sampler
		/// cancelled the drag; when the sampler acquired nothing, the result only carries the drag's
		/// status.
		/// </summary>
		public unsafe PromptResult Drag (Jig jig)
		{
			if (jig == null) {
				throw new ArgumentNullException ("jig");
			}
			// Clears the result of any earlier drag with the same jig, so a stale acquisition is
			// not reported as this drag's result.
			jig.Prompts.ClearResult ();
			// The native jig behind the managed one runs the drag, and its returned status decides
			// the result below.
			ZcEdJig.DragStatus status = jig.GetImpObj ()->drag ();
			PromptResult result = jig.Prompts.Result;
			// A cancelled drag overrides the status of whatever the sampler acquired last. Callers
			// therefore see Cancel even when the result still holds a value.
			if (result != null && status == ZcEdJig.DragStatus.kCancel) {
				result.SetStatus (PromptStatus.Cancel);
			}
			if (result == null) {
				result = new PromptResult ();
				// Maps each drag status onto the matching prompt status. Any status not listed
				// becomes Other.
				switch (status) {
					case ZcEdJig.DragStatus.kNormal:
						result.SetStatus (PromptStatus.OK);
						break;
					case ZcEdJig.DragStatus.kNull:
						result.SetStatus (PromptStatus.None);
						break;
					case ZcEdJig.DragStatus.kCancel:
						result.SetStatus (PromptStatus.Cancel);
						break;
					case ZcEdJig.DragStatus.kModeless:
						result.SetStatus (PromptStatus.Modeless);
						break;
					default:
						result.SetStatus (PromptStatus.Other);
						break;
				}
			}
			return result;
		}

		/// <summary>
		/// With options the user selects interactively, under the options' messages, keywords and
		/// mode flags; a null filter selects every kind of object.
		/// </summary>
		public PromptSelectionResult GetSelection (PromptSelectionOptions options, SelectionFilter filter)
		{
			if (options == null) {
				throw new ArgumentNullException ("options");
			}
			// The options supply the mode string, and no points are passed.
			return DoSelect (options.GetModeString (), null, filter, options);
		}

		public PromptSelectionResult GetSelection (SelectionFilter filter)
		{
			// With no options the mode string is empty, and DoSelect passes null messages, no
			// keywords and no input raisers.
			return DoSelect ("", null, filter, null);
		}

		/// <summary>
		/// The non-interactive selections: every object of the drawing, or those inside or crossing
		/// a window or polygon, or crossing a fence, that pass the filter.
		/// </summary>
		public PromptSelectionResult SelectAll (SelectionFilter filter)
		{
			return DoSelect ("X", null, filter, null);
		}

		public PromptSelectionResult SelectCrossingPolygon (Point3dCollection polygon, SelectionFilter filter)
		{
			// The polygon's points go in collection order. A null collection fails at ToArray.
			return DoSelect ("CP", polygon.ToArray (), filter, null);
		}

		/// <summary>
		/// forceSubEntitySelection selects the subentities inside the window rather than whole
		/// objects.
		/// </summary>
		public PromptSelectionResult SelectCrossingWindow (Point3d pt1, Point3d pt2, SelectionFilter filter, bool forceSubEntitySelection)
		{
			// The two corners go in the order given.
			return DoSelect (forceSubEntitySelection ? "C:V" : "C", new Point3d[] { pt1, pt2 }, filter, null);
		}

		public PromptSelectionResult SelectFence (Point3dCollection fence, SelectionFilter filter)
		{
			return DoSelect ("F", fence.ToArray (), filter, null);
		}

		public PromptSelectionResult SelectWindow (Point3d pt1, Point3d pt2, SelectionFilter filter)
		{
			return DoSelect ("W", new Point3d[] { pt1, pt2 }, filter, null);
		}

		public PromptSelectionResult SelectWindowPolygon (Point3dCollection polygon, SelectionFilter filter)
		{
			return DoSelect ("WP", polygon.ToArray (), filter, null);
		}

		/// <summary>
		/// Runs the host's selection and marshals the selected ids into the result, which keeps the
		/// host's selection set (freed when the result's set is disposed); the native filter is
		/// freed before returning.
		/// </summary>
		private unsafe PromptSelectionResult DoSelect (string mode, Point3d[] points, SelectionFilter filter, PromptSelectionOptions options)
		{
			// A null filter, or a filter whose GetFilter yields null, becomes a null native
			// filter.
			TypedValue[] values = filter == null ? null : filter.GetFilter ();
			resbuf* rbFilter = values == null ? (resbuf*)0 : (resbuf*)Runtime.Marshaler.TypedValuesToResbuf (values).ToPointer ();
			ZdsName name = new ZdsName ();
			int status;
			// The finally frees the native filter whether zcedSSGet returns or throws.
			try {
				if (options != null) {
					// With options, the messages are normalized first, and the keyword list and
					// the keyword and unknown-input raisers are passed, so the options can respond
					// to such input during the selection.
					status = Module1.zcedSSGet (mode, PromptSelectionOptions.NormalizeMessage (options.MessageForAdding), PromptSelectionOptions.NormalizeMessage (options.MessageForRemoval),
						options.Keywords.ToNativeList (), points, rbFilter, options.GetKeywordInputRaiser (), options.GetUnknownInputRaiser (), (long*)&name);
				} else {
					// Without options, only the mode, the points and the filter shape the
					// selection.
					status = Module1.zcedSSGet (mode, null, null, "", points, rbFilter, null, null, (long*)&name);
				}
			} finally {
				if (rbFilter != (resbuf*)0) {
					Module1.zcutRelRb (rbFilter);
				}
			}

			// On failure the result gets a null id pointer and no set name, so it owns nothing
			// native.
			if (status != (int)PromptStatus.OK) {
				return new PromptSelectionResult (status, (Cd_ObjectId*)0);
			}
			// Reads the ids of the selection set named by name.
			Cd_ObjectId* ids = Module1.zcedSSGetObjectIds ((long*)&name);
			try {
				// The PromptSelectionResult constructor must take what it needs from ids during
				// the call, because the finally deletes that buffer as soon as the constructor
				// returns. The set name itself passes into the result.
				return new PromptSelectionResult (status, ids, name);
			} finally {
				Module1.delete ((void*)ids, 16ul);
			}
		}

		/// <summary>
		/// The objects of the pickfirst (implied) selection, those the user selected before the
		/// command; Error when there are none.
		/// </summary>
		public PromptSelectionResult SelectImplied ()
		{
			return DoSelect ("I", null, null, null);
		}

		/// <summary>
		/// Makes the objects the pickfirst selection, as if the user had selected them before a
		/// command; a null set clears it.
		/// </summary>
		public unsafe void SetImpliedSelection (SelectionSet selectionSet)
		{
			// A null set clears the implied selection, and the status of that call is not checked.
			if (selectionSet == null) {
				Module1.zcedSSSetFirst ((long*)0, (long*)0);
				return;
			}
			// Works on a copy of the set's native name, which the finally releases on success and
			// on failure alike.
			ZdsName name = selectionSet.GetZdsNameCopy ();
			try {
				// Any status other than OK throws InvalidInput.
				if (Module1.zcedSSSetFirst ((long*)&name, (long*)0) != (int)PromptStatus.OK) {
					throw new Runtime.Exception (ErrorStatus.InvalidInput);
				}
			} finally {
				SelectionSet.FreeZdsName (selectionSet, name);
			}
		}

		/// <summary>
		/// The number of the viewport under the screen point, 0 for none.
		/// </summary>
		public int GetViewportNumber (System.Windows.Point point)
		{
			// Passes the screen coordinates on as doubles.
			return Module1.zcedGetWinNum (point.X, point.Y);
		}

		public System.Windows.Point PointToScreen (Point3d pt, int viewportNumber)
		{
			double x;
			double y;
			// When the native conversion reports failure, the method throws ArgumentException with
			// viewportNumber as its message.
			if (!Module1.zcedCoordFromWorldToPixel (viewportNumber, pt, out x, out y)) {
				throw new ArgumentException ("viewportNumber");
			}
			return new System.Windows.Point (x, y);
		}

		public Point3d PointToWorld (System.Windows.Point pt, int viewportNumber)
		{
			Point3d world;
			// Mirrors PointToScreen, including the ArgumentException when the conversion reports
			// failure.
			if (!Module1.zcedCoordFromPixelToWorld (viewportNumber, pt.X, pt.Y, out world)) {
				throw new ArgumentException ("viewportNumber");
			}
			return world;
		}

		/// <summary>
		/// Uses the viewport under the screen point.
		/// </summary>
		public Point3d PointToWorld (System.Windows.Point pt)
		{
			// A point over no viewport gives 0, which is passed on as it is.
			return PointToWorld (pt, GetViewportNumber (pt));
		}

		// Events

		public event DraggingEventHandler Dragging {
			// Registers the flag before combining, and only when the field is null, so a second
			// subscriber does not register it again.
			add {
				if (m_pDraggingEvent == null) {
					addInputContextEvent ((ulong)MgInputContextReactorEvents.Dragging);
				}
				m_pDraggingEvent = (DraggingEventHandler) Delegate.Combine(m_pDraggingEvent, (DraggingEventHandler) value);

			}
			// Removes the handler first, then clears the flag if no handler is left. Removing a
			// handler that was never added leaves the chain unchanged. Removing from an empty
			// chain gives null, so the flag is cleared again.
			remove {
				DraggingEventHandler temp = (DraggingEventHandler) Delegate.Remove(m_pDraggingEvent, (DraggingEventHandler) value);
				m_pDraggingEvent = temp;

				if (temp == null) {
					removeInputContextEvent ((ulong) MgInputContextReactorEvents.Dragging);
				}
			}
		}

		public event DraggingEndedEventHandler DraggingEnded {
			add {
				// Same add and remove rule as Dragging, with the DraggingEnded flag.
				if (m_pDraggingEndedEvent == null) {
					addInputContextEvent((ulong) MgInputContextReactorEvents.DraggingEnded);
				}
				m_pDraggingEndedEvent = (DraggingEndedEventHandler) Delegate.Combine(m_pDraggingEndedEvent, (DraggingEndedEventHandler) value);
			}
			remove {
				DraggingEndedEventHandler temp = (DraggingEndedEventHandler) Delegate.Remove(m_pDraggingEndedEvent, (DraggingEndedEventHandler) value);
				m_pDraggingEndedEvent = temp;

				if (temp ==  null)
					removeInputContextEvent ((ulong) MgInputContextReactorEvents.DraggingEnded);
			}
		}

		public event EventHandler EnteringQuiescentState {
			add {
				// The quiescent-state events use plain EventHandler delegates, each with its own
				// flag.
				if (m_pEnteringQuiescentStateEvent == null) {
					addInputContextEvent ((ulong) MgInputContextReactorEvents.EnteringQuiescent);
				}
				m_pEnteringQuiescentStateEvent = (EventHandler) Delegate.Combine(m_pEnteringQuiescentStateEvent, (EventHandler) value);
			}
			remove {
				Delegate temp = Delegate.Remove(m_pEnteringQuiescentStateEvent, (EventHandler) value);
				m_pEnteringQuiescentStateEvent = (EventHandler) temp;

				if (temp == null)
					removeInputContextEvent ((ulong) MgInputContextReactorEvents.EnteringQuiescent);
			}
		}

		public event EventHandler LeavingQuiescentState {
			add {
				if (m_pLeavingQuiescentStateEvent == null) {
					addInputContextEvent ((ulong) MgInputContextReactorEvents.LeavingQuiescent);
				}
				m_pLeavingQuiescentStateEvent = (EventHandler) Delegate.Combine(m_pLeavingQuiescentStateEvent, (EventHandler) value);
			}
			remove {
				Delegate temp = Delegate.Remove(m_pLeavingQuiescentStateEvent, (EventHandler) value);
				m_pLeavingQuiescentStateEvent = (EventHandler) temp;
      
				if (temp ==  null)
					removeInputContextEvent ((ulong) MgInputContextReactorEvents.LeavingQuiescent);
			}
		}

		public unsafe event PointFilterEventHandler PointFilter {
			add {
				// The native filter is built lazily, in the same allocate-then-construct way as
				// the reactor, with its own size.
				if (m_pointFilter == (ZcMgPointFilter*)0) {
					ZcMgPointFilter* memory = (ZcMgPointFilter*)Module1.@new(40ul);
					bool constructed = false;
					ZcMgPointFilter* filter;
					try {
						if (memory != (ZcMgPointFilter*)0) {
							filter = Module1.ZcMgPointFilter_Construct(memory, this);
						} else {
							filter = (ZcMgPointFilter*)0;
						}
						constructed = true;
					} finally {
						if (!constructed) {
							Module1.delete((void*)memory, 40ul);
						}
					}
					m_pointFilter = filter;
				}
				// Every handler goes to the native filter, which keeps the list; nothing is stored
				// in a managed field.
				Module1.ZcMgPointFilter_OnFilterPoint(m_pointFilter, value);	
			}
			remove {
				// Removal goes straight to the native filter, and the filter object is not
				// released here.
				Module1.ZcMgPointFilter_OffFilterPoint(m_pointFilter, value);
			}
		}

		public unsafe event PointMonitorEventHandler PointMonitor {
			add {
				// Built lazily like the point filter, with its own allocation size.
				if (m_pointMonitor == (MgPointMonitorImp*) 0) {
					MgPointMonitorImp* memory = (MgPointMonitorImp*)Module1.@new(56ul);
					bool constructed = false;
					MgPointMonitorImp* monitor;
					try {
						if (memory != (MgPointMonitorImp*)0) {
							monitor = Module1.MgPointMonitorImp_Construct(memory, this);
						} else {
							monitor = (MgPointMonitorImp*)0;
						}
						constructed = true;
					} finally {
						if (!constructed) {
							Module1.delete((void*)memory, 56ul);
						}
					}
					m_pointMonitor = monitor;
				}
				// The monitor keeps its handlers natively, as the filter does.
				Module1.MgPointMonitorImp_OnPointMonitor(m_pointMonitor, value);
			}
			remove {
				// The monitor object is not released here either.
				Module1.MgPointMonitorImp_OffPointMonitor(m_pointMonitor, value);
			}
		}

		public event PromptDoubleResultEventHandler PromptedForAngle {
			add {
				// Angle results get their own flag, even though the handler type is shared with
				// distance and double results.
				if (m_pPromptedForAngleEvent == null) {
					addInputContextEvent ((ulong)MgInputContextReactorEvents.PromptedForAngle);
				}
				m_pPromptedForAngleEvent = (PromptDoubleResultEventHandler) Delegate.Combine(m_pPromptedForAngleEvent, (PromptDoubleResultEventHandler) value);
			}
			remove {
				Delegate temp = Delegate.Remove(m_pPromptedForAngleEvent, (PromptDoubleResultEventHandler) value);
				m_pPromptedForAngleEvent = (PromptDoubleResultEventHandler) temp;

				if (temp == null)
					removeInputContextEvent ((ulong) MgInputContextReactorEvents.PromptedForAngle);
			}
		}

		public event PromptPointResultEventHandler PromptedForCorner {
			add {
				// Corner results have their own flag, though they share the point result handler
				// type.
				if (m_pPromptedForCornerEvent == null) {
					addInputContextEvent((ulong) MgInputContextReactorEvents.PromptedForCorner);
				}
				m_pPromptedForCornerEvent = (PromptPointResultEventHandler) Delegate.Combine(m_pPromptedForCornerEvent, (PromptPointResultEventHandler) value);
			}
			remove {
				Delegate temp = Delegate.Remove(m_pPromptedForCornerEvent, (PromptPointResultEventHandler) value);
				m_pPromptedForCornerEvent = (PromptPointResultEventHandler) temp;

				if (temp == null)
					removeInputContextEvent ((ulong) MgInputContextReactorEvents.PromptedForCorner);
			}
		}

		public event PromptDoubleResultEventHandler PromptedForDistance {
			add {
				if (m_pPromptedForDistanceEvent == null) {
					addInputContextEvent((ulong) MgInputContextReactorEvents.PromptedForDistance);
				}
				m_pPromptedForDistanceEvent = (PromptDoubleResultEventHandler) Delegate.Combine(m_pPromptedForDistanceEvent, (PromptDoubleResultEventHandler) value);
			}
			remove {
				Delegate temp = Delegate.Remove(m_pPromptedForDistanceEvent, (PromptDoubleResultEventHandler) value);
				m_pPromptedForDistanceEvent = (PromptDoubleResultEventHandler) temp;

				if (temp == null)
					removeInputContextEvent ((ulong) MgInputContextReactorEvents.PromptedForDistance);
			}
		}

		public event PromptDoubleResultEventHandler PromptedForDouble {
			add {
				if (m_pPromptedForDoubleEvent == null) {
					addInputContextEvent((ulong) MgInputContextReactorEvents.PromptedForDouble);
				}
				m_pPromptedForDoubleEvent = (PromptDoubleResultEventHandler) Delegate.Combine(m_pPromptedForDoubleEvent, (PromptDoubleResultEventHandler) value);
			}
			remove {
				Delegate temp = Delegate.Remove(m_pPromptedForDoubleEvent, (PromptDoubleResultEventHandler) value);
				m_pPromptedForDoubleEvent = (PromptDoubleResultEventHandler) temp;

				if (temp == null)
					removeInputContextEvent((ulong) MgInputContextReactorEvents.PromptedForDouble);
			}
		}

		public event PromptEntityResultEventHandler PromptedForEntity {
			add {
				// Each remaining event repeats the add and remove rule of Dragging with its own
				// field and flag.
				if (m_pPromptedForEntityEvent == null) {
					addInputContextEvent((ulong) MgInputContextReactorEvents.PromptedForEntity);
				}
				m_pPromptedForEntityEvent = (PromptEntityResultEventHandler) Delegate.Combine(m_pPromptedForEntityEvent, (PromptEntityResultEventHandler) value);
			}
			remove {
				Delegate temp = Delegate.Remove(m_pPromptedForEntityEvent, (PromptEntityResultEventHandler) value);
				m_pPromptedForEntityEvent = (PromptEntityResultEventHandler) temp;

				if (temp == null)
					removeInputContextEvent ((ulong) MgInputContextReactorEvents.PromptedForEntity);
			}
		}

		public event PromptIntegerResultEventHandler PromptedForInteger {
			add {
				if (m_pPromptedForIntegerEvent == null) {
					addInputContextEvent((ulong) MgInputContextReactorEvents.PromptedForInteger);
				}
				m_pPromptedForIntegerEvent = (PromptIntegerResultEventHandler) Delegate.Combine(m_pPromptedForIntegerEvent, (PromptIntegerResultEventHandler) value);
			}
			remove {
				Delegate temp = Delegate.Remove(m_pPromptedForIntegerEvent, (PromptIntegerResultEventHandler) value);
				m_pPromptedForIntegerEvent = (PromptIntegerResultEventHandler) temp;

				if (temp == null)
					removeInputContextEvent ((ulong) MgInputContextReactorEvents.PromptedForInteger);
			}
		}

		public event PromptStringResultEventHandler PromptedForKeyword {
			add {
				// PromptedForKeyword is separate from PromptedForString despite the shared handler
				// type.
				if (m_pPromptedForKeywordEvent == null) {
					addInputContextEvent((ulong) MgInputContextReactorEvents.PromptedForKeyword);
				}
				// value already has the field's type, so it is combined without a cast.
				m_pPromptedForKeywordEvent = (PromptStringResultEventHandler) Delegate.Combine(m_pPromptedForKeywordEvent, value);

			}
			remove {
				Delegate temp = Delegate.Remove(m_pPromptedForKeywordEvent, (PromptStringResultEventHandler) value);
				m_pPromptedForKeywordEvent = (PromptStringResultEventHandler) temp;

				if (temp == null)
					removeInputContextEvent ((ulong) MgInputContextReactorEvents.PromptedForKeyword);
			}
		}

		public event PromptNestedEntityResultEventHandler PromptedForNestedEntity {
			add {
				if (m_pPromptedForNestedEntityEvent == null) {
					addInputContextEvent((ulong) MgInputContextReactorEvents.PromptedForNestedEntity);
				}
				m_pPromptedForNestedEntityEvent = (PromptNestedEntityResultEventHandler) Delegate.Combine(m_pPromptedForNestedEntityEvent, (PromptNestedEntityResultEventHandler) value);

			}
			remove {
				Delegate temp = Delegate.Remove(m_pPromptedForNestedEntityEvent, (PromptNestedEntityResultEventHandler) value);
				m_pPromptedForNestedEntityEvent = (PromptNestedEntityResultEventHandler) temp;

				if (temp == null)
					removeInputContextEvent ((ulong) MgInputContextReactorEvents.PromptedForNestedEntity);
			}
		}

		public event PromptPointResultEventHandler PromptedForPoint {
			add {
				if (m_pPromptedForPointEvent == null) {
					addInputContextEvent((ulong) MgInputContextReactorEvents.PromptedForPoint);
				}
				m_pPromptedForPointEvent = (PromptPointResultEventHandler) Delegate.Combine(m_pPromptedForPointEvent, (PromptPointResultEventHandler) value);
			}
			remove {
				Delegate temp = Delegate.Remove(m_pPromptedForPointEvent, (PromptPointResultEventHandler) value);
				m_pPromptedForPointEvent = (PromptPointResultEventHandler) temp;

				if (temp == null)
					removeInputContextEvent((ulong) MgInputContextReactorEvents.PromptedForPoint);
			}
		}
    
		public event PromptSelectionResultEventHandler PromptedForSelection {
			add {
				if (m_pPromptedForSelectionEvent == null) {
					addInputContextEvent((ulong) MgInputContextReactorEvents.PromptedForSelection);
				}
				m_pPromptedForSelectionEvent = (PromptSelectionResultEventHandler) Delegate.Combine(m_pPromptedForSelectionEvent, (PromptSelectionResultEventHandler) value);

			}
			remove {
				Delegate temp = Delegate.Remove(m_pPromptedForSelectionEvent, (PromptSelectionResultEventHandler) value);
				m_pPromptedForSelectionEvent = (PromptSelectionResultEventHandler) temp;

				if (temp == null)
					removeInputContextEvent ((ulong) MgInputContextReactorEvents.PromptedForSelection);
			}
		}

		public event PromptStringResultEventHandler PromptedForString {
			add {
				if (m_pPromptedForStringEvent == null) {
					addInputContextEvent((ulong) MgInputContextReactorEvents.PromptedForString);
				}
				m_pPromptedForStringEvent = (PromptStringResultEventHandler) Delegate.Combine(m_pPromptedForStringEvent, (PromptStringResultEventHandler) value);

			}
			remove {
				Delegate temp = Delegate.Remove(m_pPromptedForStringEvent, (PromptStringResultEventHandler) value);
				m_pPromptedForStringEvent = (PromptStringResultEventHandler) temp;

				if (temp == null)
					removeInputContextEvent ((ulong) MgInputContextReactorEvents.PromptedForString);
			}
		}

		public event PromptForEntityEndingEventHandler PromptForEntityEnding {
			add {
				if (m_pPromptForEntityEndingEvent == null) {
					// The Ending events register the PromptForEntityEnd and PromptForSelectionEnd
					// flags.
					addInputContextEvent((ulong) MgInputContextReactorEvents.PromptForEntityEnd);
				}
				m_pPromptForEntityEndingEvent = (PromptForEntityEndingEventHandler) Delegate.Combine(m_pPromptForEntityEndingEvent, (PromptForEntityEndingEventHandler) value);
			}
			remove {
				Delegate temp = Delegate.Remove(m_pPromptForEntityEndingEvent, (PromptForEntityEndingEventHandler) value);
				m_pPromptForEntityEndingEvent = (PromptForEntityEndingEventHandler) temp;

				if (temp == null)
					removeInputContextEvent ((ulong) MgInputContextReactorEvents.PromptForEntityEnd);
			}
		}

		public event PromptForSelectionEndingEventHandler PromptForSelectionEnding {
			add {
				if (m_pPromptForSelectionEndingEvent == null) {
					addInputContextEvent((ulong) MgInputContextReactorEvents.PromptForSelectionEnd);
				}
				m_pPromptForSelectionEndingEvent = (PromptForSelectionEndingEventHandler) Delegate.Combine(m_pPromptForSelectionEndingEvent, (PromptForSelectionEndingEventHandler) value);
			}
			remove {
				Delegate temp = Delegate.Remove(m_pPromptForSelectionEndingEvent, (PromptForSelectionEndingEventHandler) value);
				m_pPromptForSelectionEndingEvent = (PromptForSelectionEndingEventHandler) temp;

				if (temp == null)
					removeInputContextEvent ((ulong) MgInputContextReactorEvents.PromptForSelectionEnd);
			}
		}

		public event PromptAngleOptionsEventHandler PromptingForAngle {
			add {
				// The Prompting events register the flags named PromptFor..., while the Prompted
				// events above register the PromptedFor... flags. Swapping them would subscribe to
				// the wrong phase of the prompt.
				if (m_pPromptingForAngleEvent == null) {
					addInputContextEvent((ulong) MgInputContextReactorEvents.PromptForAngle);
				}
				m_pPromptingForAngleEvent = (PromptAngleOptionsEventHandler) Delegate.Combine(m_pPromptingForAngleEvent, (PromptAngleOptionsEventHandler) value);
			}
			remove {
				Delegate temp = Delegate.Remove(m_pPromptingForAngleEvent, (PromptAngleOptionsEventHandler) value);
				m_pPromptingForAngleEvent = (PromptAngleOptionsEventHandler) temp;

				if (temp == null)
					removeInputContextEvent((ulong) MgInputContextReactorEvents.PromptForAngle);
			}
		}

		public event PromptPointOptionsEventHandler PromptingForCorner {
			add {
				// Corner prompting has its own flag, separate from point prompting, though both
				// handlers take point options.
				if (m_pPromptingForCornerEvent == null) {
					addInputContextEvent((ulong) MgInputContextReactorEvents.PromptForCorner);
				}
				m_pPromptingForCornerEvent = (PromptPointOptionsEventHandler) Delegate.Combine(m_pPromptingForCornerEvent, (PromptPointOptionsEventHandler) value);
			}
			remove {
				Delegate temp = Delegate.Remove(m_pPromptingForCornerEvent, (PromptPointOptionsEventHandler) value);
				m_pPromptingForCornerEvent = (PromptPointOptionsEventHandler) temp;

				if (temp == null)
					removeInputContextEvent ((ulong) MgInputContextReactorEvents.PromptForCorner);
			}
		}

		public event PromptDistanceOptionsEventHandler PromptingForDistance {
			add {
				if (m_pPromptingForDistanceEvent == null) {
					addInputContextEvent((ulong) MgInputContextReactorEvents.PromptForDistance);
				}
				m_pPromptingForDistanceEvent = (PromptDistanceOptionsEventHandler) Delegate.Combine(m_pPromptingForDistanceEvent, (PromptDistanceOptionsEventHandler) value);
			}
			remove {
				Delegate temp = Delegate.Remove(m_pPromptingForDistanceEvent, (PromptDistanceOptionsEventHandler) value);
				m_pPromptingForDistanceEvent = (PromptDistanceOptionsEventHandler) temp;

				if (temp == null)
					removeInputContextEvent ((ulong) MgInputContextReactorEvents.PromptForDistance);
			}
		}

		public event PromptDoubleOptionsEventHandler PromptingForDouble {
			add {
				if (m_pPromptingForDoubleEvent == null) {
					addInputContextEvent((ulong) MgInputContextReactorEvents.PromptForDouble);
				}
				m_pPromptingForDoubleEvent = (PromptDoubleOptionsEventHandler) Delegate.Combine(m_pPromptingForDoubleEvent, (PromptDoubleOptionsEventHandler) value);
			}
			remove {
				Delegate temp = Delegate.Remove(m_pPromptingForDoubleEvent, (PromptDoubleOptionsEventHandler) value);
				m_pPromptingForDoubleEvent = (PromptDoubleOptionsEventHandler) temp;

				if (temp == null)
					removeInputContextEvent ((ulong) MgInputContextReactorEvents.PromptForDouble);
			}
		}

		public event PromptEntityOptionsEventHandler PromptingForEntity {
			add {
				if (m_pPromptingForEntityEvent == null) {
					addInputContextEvent((ulong) MgInputContextReactorEvents.PromptForEntity);
				}
				m_pPromptingForEntityEvent = (PromptEntityOptionsEventHandler) Delegate.Combine(m_pPromptingForEntityEvent, (PromptEntityOptionsEventHandler) value);
			}
			remove {
				Delegate temp = Delegate.Remove(m_pPromptingForEntityEvent, (PromptEntityOptionsEventHandler) value);
				m_pPromptingForEntityEvent = (PromptEntityOptionsEventHandler) temp;

				if (temp == null)
					removeInputContextEvent ((ulong) MgInputContextReactorEvents.PromptForEntity);
			}
		}

		public event PromptIntegerOptionsEventHandler PromptingForInteger {
			add {
				if (m_pPromptingForIntegerEvent == null) {
					addInputContextEvent((ulong) MgInputContextReactorEvents.PromptForInteger);
				}
				m_pPromptingForIntegerEvent = (PromptIntegerOptionsEventHandler) Delegate.Combine(m_pPromptingForIntegerEvent, (PromptIntegerOptionsEventHandler) value);
			}
			remove {
				Delegate temp = Delegate.Remove(m_pPromptingForIntegerEvent, (PromptIntegerOptionsEventHandler) value);
				m_pPromptingForIntegerEvent = (PromptIntegerOptionsEventHandler) temp;

				if (temp == null)
					removeInputContextEvent ((ulong) MgInputContextReactorEvents.PromptForInteger);
			}
		}
    
		public event PromptKeywordOptionsEventHandler PromptingForKeyword {
			add {
				if (m_pPromptingForKeywordEvent == null) {
					addInputContextEvent((ulong) MgInputContextReactorEvents.PromptForKeyword);
				}
				m_pPromptingForKeywordEvent = (PromptKeywordOptionsEventHandler) Delegate.Combine(m_pPromptingForKeywordEvent, (PromptKeywordOptionsEventHandler) value);
			}
			remove {
				Delegate temp = Delegate.Remove(m_pPromptingForKeywordEvent, (PromptKeywordOptionsEventHandler) value);
				m_pPromptingForKeywordEvent = (PromptKeywordOptionsEventHandler) temp;

				if (temp == null)
					removeInputContextEvent ((ulong) MgInputContextReactorEvents.PromptForKeyword);
			}
		}

		public event PromptNestedEntityOptionsEventHandler PromptingForNestedEntity {
			add {
				if (m_pPromptingForNestedEntityEvent == null) {
					addInputContextEvent((ulong) MgInputContextReactorEvents.PromptForNestedEntity);
				}
				m_pPromptingForNestedEntityEvent = (PromptNestedEntityOptionsEventHandler) Delegate.Combine(m_pPromptingForNestedEntityEvent, (PromptNestedEntityOptionsEventHandler) value);
			}
			remove {
				Delegate temp = Delegate.Remove(m_pPromptingForNestedEntityEvent, (PromptNestedEntityOptionsEventHandler) value);
				m_pPromptingForNestedEntityEvent = (PromptNestedEntityOptionsEventHandler) temp;

				if (temp == null)
					removeInputContextEvent ((ulong) MgInputContextReactorEvents.PromptForNestedEntity);
			}
		}
    
		public event PromptPointOptionsEventHandler PromptingForPoint {
			add {
				if (m_pPromptingForPointEvent == null) {
					addInputContextEvent((ulong) MgInputContextReactorEvents.PromptForPoint);
				}
				m_pPromptingForPointEvent = (PromptPointOptionsEventHandler) Delegate.Combine(m_pPromptingForPointEvent, (PromptPointOptionsEventHandler) value);
			}
			remove {
				Delegate temp = Delegate.Remove(m_pPromptingForPointEvent, (PromptPointOptionsEventHandler) value);

				m_pPromptingForPointEvent = (PromptPointOptionsEventHandler) temp;

				if (temp == null)
					removeInputContextEvent ((ulong) MgInputContextReactorEvents.PromptForPoint);
			}
		}

		public event PromptSelectionOptionsEventHandler PromptingForSelection {
			add {
				if (m_pPromptingForSelectionEvent == null) {
					addInputContextEvent((ulong) MgInputContextReactorEvents.PromptForSelection);
				}
				m_pPromptingForSelectionEvent = (PromptSelectionOptionsEventHandler) Delegate.Combine(m_pPromptingForSelectionEvent, (PromptSelectionOptionsEventHandler) value);
			}
			remove {
				Delegate temp = Delegate.Remove(m_pPromptingForSelectionEvent, (PromptSelectionOptionsEventHandler) value);
				m_pPromptingForSelectionEvent = (PromptSelectionOptionsEventHandler) temp;

				if (temp == null)
					removeInputContextEvent ((ulong) MgInputContextReactorEvents.PromptForSelection);
			}
		}

		public event PromptStringOptionsEventHandler PromptingForString {
			add {
				if (m_pPromptingForStringEvent == null) {
					addInputContextEvent((ulong) MgInputContextReactorEvents.PromptForString);
				}
				m_pPromptingForStringEvent = (PromptStringOptionsEventHandler) Delegate.Combine(m_pPromptingForStringEvent, (PromptStringOptionsEventHandler) value);
			}
			remove {
				Delegate temp = Delegate.Remove(m_pPromptingForStringEvent, (PromptStringOptionsEventHandler) value);
				m_pPromptingForStringEvent = (PromptStringOptionsEventHandler) temp;

				if (temp == null)
					removeInputContextEvent ((ulong) MgInputContextReactorEvents.PromptForString);
			}
		}

		public event RolloverEventHandler Rollover {
			add {
				if (m_pRolloverEvent == null) {
					// Rollover registers its own flag, like the rest.
					addInputContextEvent((ulong) MgInputContextReactorEvents.Rollover);
				}
				m_pRolloverEvent = (RolloverEventHandler) Delegate.Combine(m_pRolloverEvent, (RolloverEventHandler) value);
			}
			remove {
				Delegate temp = Delegate.Remove(m_pRolloverEvent, (RolloverEventHandler) value);
				m_pRolloverEvent = (RolloverEventHandler) temp;

				if (temp == null)
					removeInputContextEvent ((ulong) MgInputContextReactorEvents.Rollover);
			}
		}    
    
		public event SelectionAddedEventHandler SelectionAdded {
			add {
				if (m_pSelectionAddedEvent == null) {
					// SelectionAdded and SelectionRemoved are independent: subscribing to one does
					// not turn on the other's flag.
					addInputContextEvent((ulong) MgInputContextReactorEvents.SelectionAdded);
				}
				m_pSelectionAddedEvent = (SelectionAddedEventHandler) Delegate.Combine(m_pSelectionAddedEvent, (SelectionAddedEventHandler) value);
			}
			remove {
				Delegate temp = Delegate.Remove(m_pSelectionAddedEvent, (SelectionAddedEventHandler) value);
				m_pSelectionAddedEvent = (SelectionAddedEventHandler) temp;

				if (temp == null)
					removeInputContextEvent ((ulong) MgInputContextReactorEvents.SelectionAdded);
			}
		}

		public event SelectionRemovedEventHandler SelectionRemoved {
			add {
				if (m_pSelectionRemovedEvent == null) {
					addInputContextEvent((ulong) MgInputContextReactorEvents.SelectionRemoved);
				}
				m_pSelectionRemovedEvent = (SelectionRemovedEventHandler) Delegate.Combine (m_pSelectionRemovedEvent, (SelectionRemovedEventHandler) value);
			}
			remove {
				Delegate temp = Delegate.Remove(m_pSelectionRemovedEvent, (SelectionRemovedEventHandler) value);
				m_pSelectionRemovedEvent = (SelectionRemovedEventHandler) temp;

				if (temp == null)
					removeInputContextEvent ((ulong) MgInputContextReactorEvents.SelectionRemoved);
			}
		}            
    
		/// <summary>
		/// Awaitable returned by CommandAsync. GetAwaiter returns the object itself, so await
		/// editor.CommandAsync(...) uses IsCompleted, OnCompleted and GetResult below. It stays
		/// incomplete until the host calls Callback.
		/// </summary>
		public sealed class CommandResult : INotifyCompletion
		{
			/// <summary>
			/// These are the status values Callback returns to the host, one for success and one
			/// for failure.
			/// </summary>
			private const int RTNORM = 5100;
			private const int RTCAN = -5002;
			/// <summary>
			/// Passed to Interop.ThrowExceptionForErrorStatus when the host reports that the
			/// command was cancelled.
			/// </summary>
			private const int CommandCancelledStatus = 180;

			/// <summary>
			/// The single continuation stored by OnCompleted, which Callback invokes.
			/// </summary>
			private Action m_continuation;
			/// <summary>
			/// Becomes true only in Callback.
			/// </summary>
			private bool m_completed;

			internal CommandResult ()
			{
				m_completed = false;
			}

			/// <summary>
			/// Runs on the host's callback once the command has run. It marks completion first,
			/// then runs the continuation synchronously, which resumes the awaiting method up to
			/// its next await. An exception escaping that code is shown by UnhandledExceptionFilter
			/// and turned into RTCAN for the host, so it does not cross into native code. The
			/// continuation must already be stored; awaiting stores it while IsCompleted is still
			/// false.
			/// </summary>
			internal int Callback()
			{
				int ret;

				try {
					m_completed = true;
					m_continuation ();
					return RTNORM;
				} catch (System.Exception err) {
					UnhandledExceptionFilter.CerOrShowExceptionDialog (err);
					ret = RTCAN;
				}
				return ret;
			}

			public CommandResult GetAwaiter ()
			{
				return this;
			}

			/// <summary>
			/// Called when the awaiting code resumes. It throws when the host reports the command
			/// cancelled, and otherwise returns normally, since the command yields no value.
			/// </summary>
			public void GetResult ()
			{
				if (Module1.zcedCmdCWasCancelled ()) {
					Interop.ThrowExceptionForErrorStatus(CommandCancelledStatus);
				}
			}

			/// <summary>
			/// Keeps only the last continuation, so a second await on the same result replaces the
			/// first one's continuation.
			/// </summary>
			public void OnCompleted (Action continuation)
			{
				m_continuation = continuation;
			}

			/// <summary>
			/// The getter's bool is marshaled as one byte when it crosses to native code.
			/// </summary>
			public bool IsCompleted {
				[return: MarshalAs(UnmanagedType.U1)]
				get { return m_completed; }
			}
		}
	}
}
