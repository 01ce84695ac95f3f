/*
 * Declares a WPF DependencyObject that raises property-change notifications and can be built from
 * a native pointer, a full path name or no argument, plus an ObservableCollection of them; both
 * implement the disposable pattern.
 */
using System;
using System.Windows;
using System.Runtime.InteropServices;
using System.ComponentModel;
using System.Collections.ObjectModel;

public class BlockLibrary : DependencyObject, INotifyPropertyChanged, IDisposable
{
    private void ReleaseManaged() { }
    public virtual event PropertyChangedEventHandler PropertyChanged;
    public unsafe BlockLibrary(ZcBlockLibrary* lib) { }
    public BlockLibrary(System.String sFullPathName) { }
    public BlockLibrary() { }

    /// <summary>
    /// Only disposing true releases managed state; the public Dispose below passes true and then
    /// suppresses finalization.
    /// </summary>
    protected virtual void Dispose([MarshalAs(UnmanagedType.I1)] bool disposing) { if (disposing) { ReleaseManaged(); } }

    public void Dispose() { Dispose(true); GC.SuppressFinalize(this); }
}
[System.Reflection.DefaultMember("Item")]
public class BlockLibraryList : ObservableCollection<BlockLibrary>, IDisposable
{
    private void ReleaseManaged() { }
    public BlockLibraryList() { }
    protected virtual void Dispose([MarshalAs(UnmanagedType.I1)] bool disposing) { if (disposing) { ReleaseManaged(); } }

    public void Dispose() { Dispose(true); GC.SuppressFinalize(this); }
}
