/*
 * File access contract registered with INavisworksService under a scheme string. OpenFile returns
 * an IntPtr handle that ReadFile fills byte arrays from at a ulong offset and that CloseFile
 * releases; GetAggregateInfo returns a file kind and sets a JSON string through ref.
 */
using System;

namespace EvnoTec.ZaldeLix.Internal
{
    public enum NavisworksFileType
    {
        Aggregate = 0,
        Model = 1,
        Error = 2
    }

    public interface INavisworksFileProtocol
    {
        void CloseFile(IntPtr filehandle);
        NavisworksFileType GetAggregateInfo(string filename, ref string aggregateJson);
        NavisworksFileInfo GetFileInfo(string filename);
        IntPtr OpenFile(string filename);
        bool ReadFile(IntPtr filehandle, ulong offset, ulong numbytes, byte[] bytes);
    }

    public interface INavisworksService
    {
        void RegisterFileProtocol(string scheme, INavisworksFileProtocol fileprotocol);
    }
}
