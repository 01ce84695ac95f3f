/*
 * Exposes publishing notifications as .NET events and forwards publish, DWF-options and
 * publish-dialog requests to native Module1 functions. Each event keeps its handlers in its own
 * delegate field. The first subscriber makes sure one of three lazily created native reactors
 * exists and passes it that event's flag value. Removing the last subscriber clears the flag but
 * keeps the reactor. The public Fire methods raise the matching event with this Publisher as
 * sender. The publishing methods pin their strings and pass the native objects behind the wrappers
 * to Module1, with a null progress dialog or plot config sent as a null pointer.
 */
using System;
using System.Collections.Specialized;
using System.Runtime.InteropServices;
using System.Windows;
using EvnoTec.ZaldeLix.ApplicationServices;
using EvnoTec.ZaldeLix.EditorInput;
using EvnoTec.ZaldeLix.Geometry;
using EvnoTec.ZaldeLix.GraphicsInterface;
using EvnoTec.ZaldeLix.PlottingServices;
using EvnoTec.ZaldeLix.DatabaseServices;
using EvnoTec.ZaldeLix.Windows;
using System.Runtime.CompilerServices;

namespace EvnoTec.ZaldeLix.Publishing
{
    public sealed partial class Publisher : System.MarshalByRefObject
    {
        /// <summary>
        /// Native reactor shared by the eight publish events, which use the values 1, 2, 4, 8, 16,
        /// 32, 64 and 128. It is null until the first of them gets a subscriber, and the remove
        /// methods never release it.
        /// </summary>
        private unsafe MgPublishReactor* m_publishReactor;

        /// <summary>
        /// Reactor used only by InitPublishOptionsDialog. The constructor does not assign it, but
        /// like any unassigned field it starts null.
        /// </summary>
        private unsafe MgPublishUIReactor* m_publishUIReactor;

        /// <summary>
        /// Reactor shared by BeginSheet, BeginEntity, EndEntity and EndSheet, with the values 1, 2,
        /// 4 and 8. These values are separate from the equal numbers used on the publish reactor.
        /// </summary>
        private unsafe MgDwfMetadataManagerReactor* mDMMReactor;

        /// <summary>
        /// Handler list for AboutToBeginBackgroundPublishing. Each event below has its own such
        /// field, and null means no subscribers. The accessors test that to decide when to register
        /// or clear a flag.
        /// </summary>
        private AboutToBeginBackgroundPublishingEventHandler m_pAboutToBeginBackgroundPublishingEvent;

        private AboutToBeginPublishingEventHandler m_pAboutToBeginPublishingEvent;

        private AboutToEndPublishingEventHandler m_pAboutToEndPublishingEvent;

        private AboutToMoveFileEventHandler m_pAboutToMoveFileEvent;

        private BeginAggregationEventHandler m_pBeginAggregationEvent;

        private BeginEntityEventHandler m_pBeginEntityEvent;

        private BeginPublishingSheetEventHandler m_pBeginPublishingSheetEvent;

        private BeginSheetEventHandler m_pBeginSheetEvent;

        private CancelledOrFailedPublishingEventHandler m_pCancelledOrFailedPublishingEvent;

        private EndEntityEventHandler m_pEndEntityEvent;

        private EndPublishEventHandler m_pEndPublishEvent;

        private EndSheetEventHandler m_pEndSheetEvent;

        private InitPublishOptionsDialogEventHandler m_pInitPublishOptionsDialogEvent;

        public event AboutToBeginBackgroundPublishingEventHandler AboutToBeginBackgroundPublishing
        {
            add
            {
                // The value is registered only when the list goes from empty to non-empty, so ten
                // subscribers cause one addPublishEvent call, not ten.
                if (this.m_pAboutToBeginBackgroundPublishingEvent == null)
                {
                    this.addPublishEvent(1);
                }
                // Combine appends. Subscribing the same handler twice keeps two entries, and it
                // runs twice each time the event is raised.
                this.m_pAboutToBeginBackgroundPublishingEvent = (AboutToBeginBackgroundPublishingEventHandler)Delegate.Combine(this.m_pAboutToBeginBackgroundPublishingEvent, value);
            }
            remove
            {
                // Remove drops the last matching entry. The flag is cleared only once the list is
                // empty: after two adds of one handler, it takes two removes.
                AboutToBeginBackgroundPublishingEventHandler value2 = (AboutToBeginBackgroundPublishingEventHandler)Delegate.Remove(this.m_pAboutToBeginBackgroundPublishingEvent, value);
                this.m_pAboutToBeginBackgroundPublishingEvent = value2;
                if (value2 == null)
                {
                    this.removePublishEvent(1);
                }
            }
        }

        /// <summary>
        /// Same pattern as above, with value 2 on the publish reactor.
        /// </summary>
        public event AboutToBeginPublishingEventHandler AboutToBeginPublishing
        {
            add
            {
                if (this.m_pAboutToBeginPublishingEvent == null)
                {
                    this.addPublishEvent(2);
                }
                this.m_pAboutToBeginPublishingEvent = (AboutToBeginPublishingEventHandler)Delegate.Combine(this.m_pAboutToBeginPublishingEvent, value);
            }
            remove
            {
                AboutToBeginPublishingEventHandler value2 = (AboutToBeginPublishingEventHandler)Delegate.Remove(this.m_pAboutToBeginPublishingEvent, value);
                this.m_pAboutToBeginPublishingEvent = value2;
                if (value2 == null)
                {
                    this.removePublishEvent(2);
                }
            }
        }

        /// <summary>
        /// Same pattern, with value 16 on the publish reactor.
        /// </summary>
        public event AboutToEndPublishingEventHandler AboutToEndPublishing
        {
            add
            {
                if (this.m_pAboutToEndPublishingEvent == null)
                {
                    this.addPublishEvent(16);
                }
                this.m_pAboutToEndPublishingEvent = (AboutToEndPublishingEventHandler)Delegate.Combine(this.m_pAboutToEndPublishingEvent, value);
            }
            remove
            {
                AboutToEndPublishingEventHandler value2 = (AboutToEndPublishingEventHandler)Delegate.Remove(this.m_pAboutToEndPublishingEvent, value);
                this.m_pAboutToEndPublishingEvent = value2;
                if (value2 == null)
                {
                    this.removePublishEvent(16);
                }
            }
        }

        /// <summary>
        /// Same pattern, with value 32 on the publish reactor.
        /// </summary>
        public event AboutToMoveFileEventHandler AboutToMoveFile
        {
            add
            {
                if (this.m_pAboutToMoveFileEvent == null)
                {
                    this.addPublishEvent(32);
                }
                this.m_pAboutToMoveFileEvent = (AboutToMoveFileEventHandler)Delegate.Combine(this.m_pAboutToMoveFileEvent, value);
            }
            remove
            {
                AboutToMoveFileEventHandler value2 = (AboutToMoveFileEventHandler)Delegate.Remove(this.m_pAboutToMoveFileEvent, value);
                this.m_pAboutToMoveFileEvent = value2;
                if (value2 == null)
                {
                    this.removePublishEvent(32);
                }
            }
        }

        /// <summary>
        /// Same pattern, with value 8 on the publish reactor.
        /// </summary>
        public event BeginAggregationEventHandler BeginAggregation
        {
            add
            {
                if (this.m_pBeginAggregationEvent == null)
                {
                    this.addPublishEvent(8);
                }
                this.m_pBeginAggregationEvent = (BeginAggregationEventHandler)Delegate.Combine(this.m_pBeginAggregationEvent, value);
            }
            remove
            {
                BeginAggregationEventHandler value2 = (BeginAggregationEventHandler)Delegate.Remove(this.m_pBeginAggregationEvent, value);
                this.m_pBeginAggregationEvent = value2;
                if (value2 == null)
                {
                    this.removePublishEvent(8);
                }
            }
        }

        /// <summary>
        /// Goes to the metadata reactor instead. Value 2 is added through
        /// addDwfMetadataManagerReactorFlag and cleared through
        /// removeDwfMetadataManagerReactorEvent.
        /// </summary>
        public event BeginEntityEventHandler BeginEntity
        {
            add
            {
                if (this.m_pBeginEntityEvent == null)
                {
                    this.addDwfMetadataManagerReactorFlag(2);
                }
                this.m_pBeginEntityEvent = (BeginEntityEventHandler)Delegate.Combine(this.m_pBeginEntityEvent, value);
            }
            remove
            {
                BeginEntityEventHandler value2 = (BeginEntityEventHandler)Delegate.Remove(this.m_pBeginEntityEvent, value);
                this.m_pBeginEntityEvent = value2;
                if (value2 == null)
                {
                    this.removeDwfMetadataManagerReactorEvent(2);
                }
            }
        }

        /// <summary>
        /// Same pattern, with value 4 on the publish reactor.
        /// </summary>
        public event BeginPublishingSheetEventHandler BeginPublishingSheet
        {
            add
            {
                if (this.m_pBeginPublishingSheetEvent == null)
                {
                    this.addPublishEvent(4);
                }
                this.m_pBeginPublishingSheetEvent = (BeginPublishingSheetEventHandler)Delegate.Combine(this.m_pBeginPublishingSheetEvent, value);
            }
            remove
            {
                BeginPublishingSheetEventHandler value2 = (BeginPublishingSheetEventHandler)Delegate.Remove(this.m_pBeginPublishingSheetEvent, value);
                this.m_pBeginPublishingSheetEvent = value2;
                if (value2 == null)
                {
                    this.removePublishEvent(4);
                }
            }
        }

        /// <summary>
        /// Metadata reactor, value 1.
        /// </summary>
        public event BeginSheetEventHandler BeginSheet
        {
            add
            {
                if (this.m_pBeginSheetEvent == null)
                {
                    this.addDwfMetadataManagerReactorFlag(1);
                }
                this.m_pBeginSheetEvent = (BeginSheetEventHandler)Delegate.Combine(this.m_pBeginSheetEvent, value);
            }
            remove
            {
                BeginSheetEventHandler value2 = (BeginSheetEventHandler)Delegate.Remove(this.m_pBeginSheetEvent, value);
                this.m_pBeginSheetEvent = value2;
                if (value2 == null)
                {
                    this.removeDwfMetadataManagerReactorEvent(1);
                }
            }
        }

        /// <summary>
        /// Same pattern, with value 128 on the publish reactor.
        /// </summary>
        public event CancelledOrFailedPublishingEventHandler CancelledOrFailedPublishing
        {
            add
            {
                if (this.m_pCancelledOrFailedPublishingEvent == null)
                {
                    this.addPublishEvent(128);
                }
                this.m_pCancelledOrFailedPublishingEvent = (CancelledOrFailedPublishingEventHandler)Delegate.Combine(this.m_pCancelledOrFailedPublishingEvent, value);
            }
            remove
            {
                CancelledOrFailedPublishingEventHandler value2 = (CancelledOrFailedPublishingEventHandler)Delegate.Remove(this.m_pCancelledOrFailedPublishingEvent, value);
                this.m_pCancelledOrFailedPublishingEvent = value2;
                if (value2 == null)
                {
                    this.removePublishEvent(128);
                }
            }
        }

        /// <summary>
        /// Metadata reactor, value 4.
        /// </summary>
        public event EndEntityEventHandler EndEntity
        {
            add
            {
                if (this.m_pEndEntityEvent == null)
                {
                    this.addDwfMetadataManagerReactorFlag(4);
                }
                this.m_pEndEntityEvent = (EndEntityEventHandler)Delegate.Combine(this.m_pEndEntityEvent, value);
            }
            remove
            {
                EndEntityEventHandler value2 = (EndEntityEventHandler)Delegate.Remove(this.m_pEndEntityEvent, value);
                this.m_pEndEntityEvent = value2;
                if (value2 == null)
                {
                    this.removeDwfMetadataManagerReactorEvent(4);
                }
            }
        }

        /// <summary>
        /// Same pattern, with value 64 on the publish reactor.
        /// </summary>
        public event EndPublishEventHandler EndPublish
        {
            add
            {
                if (this.m_pEndPublishEvent == null)
                {
                    this.addPublishEvent(64);
                }
                this.m_pEndPublishEvent = (EndPublishEventHandler)Delegate.Combine(this.m_pEndPublishEvent, value);
            }
            remove
            {
                EndPublishEventHandler value2 = (EndPublishEventHandler)Delegate.Remove(this.m_pEndPublishEvent, value);
                this.m_pEndPublishEvent = value2;
                if (value2 == null)
                {
                    this.removePublishEvent(64);
                }
            }
        }

        /// <summary>
        /// Metadata reactor, value 8.
        /// </summary>
        public event EndSheetEventHandler EndSheet
        {
            add
            {
                if (this.m_pEndSheetEvent == null)
                {
                    this.addDwfMetadataManagerReactorFlag(8);
                }
                this.m_pEndSheetEvent = (EndSheetEventHandler)Delegate.Combine(this.m_pEndSheetEvent, value);
            }
            remove
            {
                EndSheetEventHandler value2 = (EndSheetEventHandler)Delegate.Remove(this.m_pEndSheetEvent, value);
                this.m_pEndSheetEvent = value2;
                if (value2 == null)
                {
                    this.removeDwfMetadataManagerReactorEvent(8);
                }
            }
        }

        /// <summary>
        /// Uses the publish UI reactor, value 1, through addPublishUIEvent and
        /// removePublishUIEvent.
        /// </summary>
        public event InitPublishOptionsDialogEventHandler InitPublishOptionsDialog
        {
            add
            {
                if (this.m_pInitPublishOptionsDialogEvent == null)
                {
                    this.addPublishUIEvent(1);
                }
                this.m_pInitPublishOptionsDialogEvent = (InitPublishOptionsDialogEventHandler)Delegate.Combine(this.m_pInitPublishOptionsDialogEvent, value);
            }
            remove
            {
                InitPublishOptionsDialogEventHandler value2 = (InitPublishOptionsDialogEventHandler)Delegate.Remove(this.m_pInitPublishOptionsDialogEvent, value);
                this.m_pInitPublishOptionsDialogEvent = value2;
                if (value2 == null)
                {
                    this.removePublishUIEvent(1);
                }
            }
        }
        /// <summary>
        /// Internal, so instances are made only within this assembly. No reactor exists yet; the
        /// add methods create each one on demand.
        /// </summary>
        internal unsafe Publisher()
        {
            this.m_publishReactor = null;
            this.mDMMReactor = null;
        }
        /// <summary>
        /// Creates the metadata reactor on first use, then passes the flag to it. The raw block
        /// from Module1.@new is handed with this Publisher to Module1.eio, and eio's result becomes
        /// the stored pointer. If eio throws, the block is freed with the same size and the
        /// exception rethrown. The field is assigned only after eio returns, so a failed setup
        /// leaves it null and a later subscription tries again.
        /// </summary>
        private unsafe void addDwfMetadataManagerReactorFlag(int Zwflag)
        {
            if (this.mDMMReactor == null)
            {
                MgDwfMetadataManagerReactor* ptr = (MgDwfMetadataManagerReactor*)Module1.@new((ulong)sizeof(MgDwfMetadataManagerReactor));
                try
                {
                    if (ptr != null)
                    {
                        this.mDMMReactor = Module1.eio(ptr, this);
                    }
                    else
                    {
                        this.mDMMReactor = null;
                    }
                }
                catch
                {
                    Module1.delete((void*)ptr, (ulong)sizeof(MgDwfMetadataManagerReactor));
                    throw;
                }
            }
            // Runs on every call, so a second event on an existing reactor only passes its own
            // flag to Module1.eir.
            Module1.eir(this.mDMMReactor, Zwflag);
        }
        /// <summary>
        /// Same create-then-flag steps for the publish reactor, using Module1.eit to set it up and
        /// Module1.eiw to pass the flag.
        /// </summary>
        private unsafe void addPublishEvent(int Zwflag)
        {
            if (this.m_publishReactor == null)
            {
                MgPublishReactor* ptr = (MgPublishReactor*)Module1.@new((ulong)sizeof(MgPublishReactor));
                try
                {
                    if (ptr != null)
                    {
                        this.m_publishReactor = Module1.eit(ptr, this);
                    }
                    else
                    {
                        this.m_publishReactor = null;
                    }
                }
                catch
                {
                    // The size given here matches the one allocated above, and the rethrow lets
                    // the caller's subscription fail with the original exception.
                    Module1.delete((void*)ptr, (ulong)sizeof(MgPublishReactor));
                    throw;
                }
            }
            Module1.eiw(this.m_publishReactor, Zwflag);
        }
        /// <summary>
        /// Same create-then-flag steps for the UI reactor, using Module1.eiy to set it up and
        /// Module1.ejb to pass the flag.
        /// </summary>
        private unsafe void addPublishUIEvent(int Zwflag)
        {
            if (this.m_publishUIReactor == null)
            {
                MgPublishUIReactor* ptr = (MgPublishUIReactor*)Module1.@new((ulong)sizeof(MgPublishUIReactor));
                try
                {
                    if (ptr != null)
                    {
                        this.m_publishUIReactor = Module1.eiy(ptr, this);
                    }
                    else
                    {
                        this.m_publishUIReactor = null;
                    }
                }
                catch
                {
                    Module1.delete((void*)ptr, (ulong)sizeof(MgPublishUIReactor));
                    throw;
                }
            }
            Module1.ejb(this.m_publishUIReactor, Zwflag);
        }
        /// <summary>
        /// Clears the flag on the metadata reactor, so that callback is no longer passed on. The
        /// reactor itself stays for later subscriptions.
        /// </summary>
        private unsafe void removeDwfMetadataManagerReactorEvent(int Zwflag)
        {
            // The null check is needed because removing a handler from an event that never had one
            // still reaches this method. If no add has created the reactor yet, there is nothing
            // to clear.
            if (this.mDMMReactor != null)
            {
                this.mDMMReactor->removeFlag(Zwflag);
            }
        }
        /// <summary>
        /// Same as the metadata reactor, for the publish reactor.
        /// </summary>
        private unsafe void removePublishEvent(int Zwflag)
        {
            if (this.m_publishReactor != null)
            {
                this.m_publishReactor->removeFlag(Zwflag);
            }
        }
        /// <summary>
        /// Same as the metadata reactor, for the publish UI reactor.
        /// </summary>
        private unsafe void removePublishUIEvent(int Zwflag)
        {
            if (this.m_publishUIReactor != null)
            {
                this.m_publishUIReactor->removeFlag(Zwflag);
            }
        }
        /// <summary>
        /// Raises the event synchronously on the calling thread, with this Publisher as sender.
        /// With no subscribers it does nothing. An exception from one handler skips the rest of the
        /// list and reaches the caller.
        /// </summary>
        public void FireAboutToBeginBackgroundPublishing(AboutToBeginBackgroundPublishingEventArgs e)
        {
            if (this.m_pAboutToBeginBackgroundPublishingEvent != null)
            {
                this.m_pAboutToBeginBackgroundPublishingEvent(this, e);
            }
        }
        /// <summary>
        /// Same raise-if-subscribed pattern for AboutToBeginPublishing.
        /// </summary>
        public void FireAboutToBeginPublishing(AboutToBeginPublishingEventArgs e)
        {
            if (this.m_pAboutToBeginPublishingEvent != null)
            {
                this.m_pAboutToBeginPublishingEvent(this, e);
            }
        }
        /// <summary>
        /// AboutToEndPublishing, AboutToMoveFile, CancelledOrFailedPublishing and EndPublish all
        /// take plain PublishEventArgs.
        /// </summary>
        public void FireAboutToEndPublishing(PublishEventArgs e)
        {
            if (this.m_pAboutToEndPublishingEvent != null)
            {
                this.m_pAboutToEndPublishingEvent(this, e);
            }
        }
        public void FireAboutToMoveFile(PublishEventArgs e)
        {
            if (this.m_pAboutToMoveFileEvent != null)
            {
                this.m_pAboutToMoveFileEvent(this, e);
            }
        }
        public void FireBeginAggregation(BeginAggregationEventArgs e)
        {
            if (this.m_pBeginAggregationEvent != null)
            {
                this.m_pBeginAggregationEvent(this, e);
            }
        }
        /// <summary>
        /// BeginEntity and EndEntity share PublishEntityEventArgs.
        /// </summary>
        public void FireBeginEntity(PublishEntityEventArgs e)
        {
            if (this.m_pBeginEntityEvent != null)
            {
                this.m_pBeginEntityEvent(this, e);
            }
        }
        public void FireBeginPublishingSheet(BeginPublishingSheetEventArgs e)
        {
            if (this.m_pBeginPublishingSheetEvent != null)
            {
                this.m_pBeginPublishingSheetEvent(this, e);
            }
        }
        /// <summary>
        /// BeginSheet and EndSheet share PublishSheetEventArgs.
        /// </summary>
        public void FireBeginSheet(PublishSheetEventArgs e)
        {
            if (this.m_pBeginSheetEvent != null)
            {
                this.m_pBeginSheetEvent(this, e);
            }
        }
        public void FireCancelledOrFailedPublishing(PublishEventArgs e)
        {
            if (this.m_pCancelledOrFailedPublishingEvent != null)
            {
                this.m_pCancelledOrFailedPublishingEvent(this, e);
            }
        }
        public void FireEndEntity(PublishEntityEventArgs e)
        {
            if (this.m_pEndEntityEvent != null)
            {
                this.m_pEndEntityEvent(this, e);
            }
        }
        public void FireEndPublish(PublishEventArgs e)
        {
            if (this.m_pEndPublishEvent != null)
            {
                this.m_pEndPublishEvent(this, e);
            }
        }
        public void FireEndSheet(PublishSheetEventArgs e)
        {
            if (this.m_pEndSheetEvent != null)
            {
                this.m_pEndSheetEvent(this, e);
            }
        }
        /// <summary>
        /// Raised the same way, with the UI arguments type.
        /// </summary>
        public void FireInitPublishOptionsDialog(PublishUIEventArgs e)
        {
            if (this.m_pInitPublishOptionsDialogEvent != null)
            {
                this.m_pInitPublishOptionsDialogEvent(this, e);
            }
        }
        /// <summary>
        /// Publishes the sheets the DSD file describes through the host's publisher, which reports
        /// its progress on the dialog when one is given. Returns the host's status: 0 once the job
        /// is done, else the error status of what stopped it.
        /// </summary>
        public unsafe int PublishDsd(string dsdFile, PlotProgressDialog plotProgressDialog)
        {
            // A null dialog becomes a null pointer, so the publish runs without a progress dialog.
            ZcPlPlotProgressDialog* pProgress = (plotProgressDialog != null) ? plotProgressDialog.GetImpObj() : null;
            // The path stays pinned only while the native call runs. A null string pins as a null
            // pointer.
            fixed (char* pDsdFile = dsdFile)
            {
                // The native status comes back unchanged; nothing here throws on a failed publish.
                return Module1.zcplPublishDsd(pDsdFile, pProgress);
            }
        }
        /// <summary>
        /// Publishes the layouts selected in the active drawing's window; bOverride publishes them
        /// to DWF instead of the devices of their page setups.
        /// </summary>
        public void PublishSelectedLayouts([MarshalAs(UnmanagedType.U1)] bool bOverride)
        {
            // The native status goes to Runtime.Interop.Check instead of being returned, so
            // callers get no status value from this method.
            Runtime.Interop.Check(Module1.zcplPublishSelectedLayouts(bOverride));
        }
        /// <summary>
        /// Shows the host's DWF options dialog over the job description, which the dialog edits
        /// in place. The result struct carries nothing, so it is always the default value.
        /// </summary>
        public unsafe OptionsDialogResult ShowDwfOptionsDialog(DsdData dsdData, PlotConfig plotConfig, string optionsDialogTitle)
        {
            OptionsDialogResult result = default(OptionsDialogResult);
            // The plot config is optional; null is passed as a null pointer.
            ZcPlPlotConfig* pConfig = (plotConfig != null) ? plotConfig.GetImpObj() : null;
            fixed (char* pTitle = optionsDialogTitle)
            {
                // dsdData is dereferenced with no check, so a null job description throws
                // NullReferenceException before the dialog opens.
                Module1.zcplShowDwfOptionsDialog(dsdData.GetImpObj(), pConfig, pTitle);
            }
            return result;
        }
        /// <summary>
        /// Shows the host's publish dialog over the job description, offering the named page
        /// setups (with the drawings they come from) for its sheets; the dialog publishes the job.
        /// </summary>
        public unsafe void ShowPublishDialog(DsdData dsdData, PlotConfig plotConfig, StringCollection namePageSetups, StringCollection namePageSetupPaths, string optionsDialogTitle, string optionsButtonText)
        {
            // Each StringCollection is copied into an array of its own length, and a null
            // collection becomes an empty array. For example, three page setup names give a
            // three-element array filled from index 0.
            string[] names = new string[(namePageSetups != null) ? namePageSetups.Count : 0];
            string[] paths = new string[(namePageSetupPaths != null) ? namePageSetupPaths.Count : 0];
            if (namePageSetups != null)
            {
                namePageSetups.CopyTo(names, 0);
            }
            if (namePageSetupPaths != null)
            {
                namePageSetupPaths.CopyTo(paths, 0);
            }
            ZcPlPlotConfig* pConfig = (plotConfig != null) ? plotConfig.GetImpObj() : null;
            // Both strings are pinned together in one fixed statement and stay pinned only for the
            // native call.
            fixed (char* pTitle = optionsDialogTitle, pButton = optionsButtonText)
            {
                Module1.zcplShowPublishDialog(dsdData.GetImpObj(), pConfig, names, paths, pTitle, pButton);
            }
        }
        public string CurrentPublishedSheetSetPath
        {
            get
            {
                // Always null.
                return null;
            }
        }
    }
}
