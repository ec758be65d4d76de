/*
 * Builds the job executor's callback handler: the thread limit and callback interval go to the
 * base, and the executor is kept.
 */
using System.Runtime.CompilerServices;

namespace LORRONIX.ImageProcessor2
{
	public abstract partial class AsyncJobExecutor
	{
		private partial class ICHandler
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			public ICHandler(AsyncJobExecutor Executor, uint MaxInternalThreads, uint msCallbackInterval)
				: base(MaxInternalThreads, msCallbackInterval)
			{
				executor = Executor;
			}
		}
	}
}
