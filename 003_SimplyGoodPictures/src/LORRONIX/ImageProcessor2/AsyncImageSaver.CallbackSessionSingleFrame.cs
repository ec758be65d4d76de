/*
 * Builds the save operation's single-frame callback session: the thread limit and callback
 * interval go to the base, and the parent saver is kept.
 */
using System.Runtime.CompilerServices;

namespace LORRONIX.ImageProcessor2
{
	public abstract partial class AsyncImageSaver
	{
		private partial class CallbackSessionSingleFrame
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			public CallbackSessionSingleFrame(AsyncImageSaver ParentOperation, uint MaxInternalThreads, uint msCallbackInterval)
				: base(MaxInternalThreads, msCallbackInterval)
			{
				this.parentOperation = ParentOperation;
			}
		}
	}
}
