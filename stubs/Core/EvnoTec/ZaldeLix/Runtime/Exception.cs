// Stand-in for the host's Runtime library: the exception that carries a native error status.
namespace EvnoTec.ZaldeLix.Runtime
{
    public class Exception : System.Exception
    {
        public Exception(ErrorStatus errorStatus)
            : base(errorStatus.ToString())
        {
            ErrorStatus = errorStatus;
        }

        public Exception(ErrorStatus errorStatus, string message)
            : base(message)
        {
            ErrorStatus = errorStatus;
        }

        public ErrorStatus ErrorStatus { get; }

        /// <summary>
        /// An exception that carries no error status (ErrorStatus stays OK).
        /// </summary>
        public Exception()
        {
        }
    }
}
