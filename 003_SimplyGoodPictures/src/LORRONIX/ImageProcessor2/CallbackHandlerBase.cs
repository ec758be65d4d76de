namespace LORRONIX.ImageProcessor2
{
    using System.Runtime.CompilerServices;
    using LORRONIX.ImageProcessor2.Interop;

    /// <summary>
    /// The base of the wrapper's engine callback handlers: the derived class answers progress and
    /// warnings (false stops the operation); the engine reads how many threads it may use and the
    /// least interval between two progress calls.
    /// </summary>
    public abstract class CallbackHandlerBase : ICallbackHandler
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected CallbackHandlerBase(uint MaxThreads, uint msCallbackInterval)
        {
            this.MaxThreads = MaxThreads;
            this.CallbackInterval = msCallbackInterval;
        }

        public uint MaxThreads { get; }

        /// <summary>
        /// Gets the least interval between two progress calls, in milliseconds.
        /// </summary>
        public uint CallbackInterval { get; }

        public abstract bool HandleProgress(float ProgressPercent);

        public abstract bool HandleWarning(string Message, ResultCode WarningCode, IParamsContainer Params);
    }
}
