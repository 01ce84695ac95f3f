// Stand-in for the host CAD's publish engine: the publish, DWF metadata and publish-UI reactors
// registered with it, and the notifications a publish job sends them, step by step.
using System;
using System.Collections.Generic;
using EvnoTec.ZaldeLix.Internal.PlottingServices;

internal sealed unsafe class HostPublisher
{
    private static HostPublisher s_instance;
    private readonly List<HostPublishReactor> m_reactors = new List<HostPublishReactor>();
    private readonly List<HostDwfMetadataReactor> m_metadataReactors = new List<HostDwfMetadataReactor>();
    private readonly List<HostPublishUIReactor> m_uiReactors = new List<HostPublishUIReactor>();

    private HostPublisher()
    {
        Native = (ZcPublishReactorMgr*)NativeHeap.Alloc(this, (ulong)sizeof(ZcPublishReactorMgr));
    }

    public static HostPublisher Instance
    {
        get
        {
            if (s_instance == null)
            {
                s_instance = new HostPublisher();
            }
            return s_instance;
        }
    }

    public ZcPublishReactorMgr* Native { get; private set; }

    public void AddReactor(HostPublishReactor reactor)
    {
        if (!m_reactors.Contains(reactor))
        {
            m_reactors.Add(reactor);
        }
    }

    public void RemoveReactor(HostPublishReactor reactor)
    {
        m_reactors.Remove(reactor);
    }

    public void AddMetadataReactor(HostDwfMetadataReactor reactor)
    {
        if (!m_metadataReactors.Contains(reactor))
        {
            m_metadataReactors.Add(reactor);
        }
    }

    public void AddUIReactor(HostPublishUIReactor reactor)
    {
        if (!m_uiReactors.Contains(reactor))
        {
            m_uiReactors.Add(reactor);
        }
    }

    private static void Notify<T>(List<T> reactors, Action<T> notification)
    {
        foreach (T reactor in reactors.ToArray())
        {
            notification(reactor);
        }
    }

    public void OnAboutToBeginBackgroundPublishing(ZcPlDSDData* dsdData) { Notify(m_reactors, r => r.AboutToBeginBackgroundPublishing(dsdData)); }
    public void OnAboutToBeginPublishing(ZcPlDSDData* dsdData) { Notify(m_reactors, r => r.AboutToBeginPublishing(dsdData)); }
    public void OnBeginPublishingSheet(ZcPlDSDEntry* dsdEntry) { Notify(m_reactors, r => r.BeginPublishingSheet(dsdEntry)); }
    public void OnBeginAggregation() { Notify(m_reactors, r => r.BeginAggregation()); }
    public void OnAboutToEndPublishing() { Notify(m_reactors, r => r.AboutToEndPublishing()); }
    public void OnAboutToMoveFile() { Notify(m_reactors, r => r.AboutToMoveFile()); }
    public void OnEndPublish() { Notify(m_reactors, r => r.EndPublish()); }
    public void OnCancelledOrFailedPublishing() { Notify(m_reactors, r => r.CancelledOrFailedPublishing()); }

    public void OnBeginSheet() { Notify(m_metadataReactors, r => r.BeginSheet()); }
    public void OnBeginEntity() { Notify(m_metadataReactors, r => r.BeginEntity()); }
    public void OnEndEntity() { Notify(m_metadataReactors, r => r.EndEntity()); }
    public void OnEndSheet() { Notify(m_metadataReactors, r => r.EndSheet()); }

    public void OnInitPublishOptionsDialog() { Notify(m_uiReactors, r => r.InitPublishOptionsDialog()); }
}
