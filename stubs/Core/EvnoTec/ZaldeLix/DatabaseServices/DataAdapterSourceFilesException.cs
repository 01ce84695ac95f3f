// Stand-in for the host's drawing database: a data adapter could not give all of a link's source
// files; the ones it knows are with the error.
using System.Collections;
using EvnoTec.ZaldeLix.Runtime;

namespace EvnoTec.ZaldeLix.DatabaseServices
{
    public class DataAdapterSourceFilesException : Runtime.Exception
    {
        public DataAdapterSourceFilesException(ErrorStatus errorStatus, ArrayList sourceFiles)
            : base(errorStatus)
        {
            SourceFiles = sourceFiles ?? new ArrayList();
        }

        public ArrayList SourceFiles { get; }
    }
}
