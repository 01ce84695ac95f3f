// Stand-in for the host's Runtime library: turns native status codes into exceptions.
namespace EvnoTec.ZaldeLix.Runtime
{
    public static class Interop
    {
        public static void Check(int errorStatus)
        {
            if (errorStatus != (int)ErrorStatus.OK)
            {
                throw new Exception((ErrorStatus)errorStatus);
            }
        }

        /// <summary>
        /// For native calls that report failure as false (0).
        /// </summary>
        public static void CheckBoolean(int result)
        {
            if (result == 0)
            {
                throw new Exception(ErrorStatus.InvalidInput);
            }
        }

        /// <summary>
        /// For the ZDS library's calls, which return RTNORM (5100) on success.
        /// </summary>
        public static void CheckZds(int status)
        {
            if (status != 5100)
            {
                throw new Exception(ErrorStatus.InvalidInput);
            }
        }

        /// <summary>
        /// Throws the exception that carries the status; OK throws nothing.
        /// </summary>
        public static void ThrowExceptionForErrorStatus(int errorStatus)
        {
            Check(errorStatus);
        }

        /// <summary>
        /// Sets whether the wrapper deletes its native object when it is disposed, as when the
        /// object passes to or from an owner on the native side.
        /// </summary>
        public static void SetAutoDelete(DisposableWrapper wrapper, bool autoDelete)
        {
            wrapper.Attach(wrapper.UnmanagedObject, autoDelete);
        }
    }
}
