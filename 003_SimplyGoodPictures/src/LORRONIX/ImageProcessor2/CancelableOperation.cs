namespace LORRONIX.ImageProcessor2
{
    using System.Threading.Tasks;

    /// <summary>
    /// An asynchronous operation that a following operation can ask to stop and then wait for.
    /// </summary>
    public interface CancelableOperation
    {
        /// <summary>
        /// Gets the task that runs the operation (null until it has been started).
        /// </summary>
        Task CurrentTask { get; }

        /// <summary>
        /// Asks the operation to stop as soon as it can.
        /// </summary>
        void SignalCancelation();
    }
}
