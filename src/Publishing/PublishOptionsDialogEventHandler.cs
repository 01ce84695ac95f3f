/*
 * Declares the delegate types for publishing events, each taking the sender and an event-args
 * object. Several of them share PublishEventArgs, while the sheet, entity and aggregation events
 * have their own args types.
 */
using System.Windows;
using EvnoTec.ZaldeLix.ApplicationServices;
using EvnoTec.ZaldeLix.PlottingServices;

namespace EvnoTec.ZaldeLix.Publishing
{
	public delegate void InitPublishOptionsDialogEventHandler(object sender, PublishUIEventArgs e);
	public delegate void AboutToBeginPublishingEventHandler(object sender, AboutToBeginPublishingEventArgs e);
	public delegate void AboutToEndPublishingEventHandler(object sender, PublishEventArgs e);
	public delegate void AboutToBeginBackgroundPublishingEventHandler(object sender, AboutToBeginBackgroundPublishingEventArgs e);
	public delegate void AboutToMoveFileEventHandler(object sender, PublishEventArgs e);
	public delegate void CancelledOrFailedPublishingEventHandler(object sender, PublishEventArgs e);
	public delegate void BeginPublishingSheetEventHandler(object sender, BeginPublishingSheetEventArgs e);
	/// <summary>
	/// This shares PublishSheetEventArgs with EndSheetEventHandler, so one method can handle both,
	/// whereas BeginPublishingSheetEventHandler has an args type of its own.
	/// </summary>
	public delegate void BeginSheetEventHandler(object sender, PublishSheetEventArgs e);
	public delegate void BeginAggregationEventHandler(object sender, BeginAggregationEventArgs e);
	public delegate void EndSheetEventHandler(object sender, PublishSheetEventArgs e);
	/// <summary>
	/// The begin and end entity events share PublishEntityEventArgs, so one handler method can be
	/// attached to both.
	/// </summary>
	public delegate void BeginEntityEventHandler(object sender, PublishEntityEventArgs e);
	public delegate void EndEntityEventHandler(object sender, PublishEntityEventArgs e);
	public delegate void EndPublishEventHandler(object sender, PublishEventArgs e);
}
