using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using BANFJCLDPBOEOLCLIBAPJNFOLCFDKAGONLP;
using LORRONIX.ImageProcessor2;

namespace DrameDor.ImageProcessing
{
	internal partial class MCBAPPBFJDFBKKDEECLBANHIMNPCDMNIBNGK : DAJDMGELEPLJOCCJPGNNGDGHAACLINOBDIKA
	{
		public event MIJDIJLNDLHDCJFJGBPJCCJMDGIKKGLONIFD OnProcessorWatermarkRender2DEvent
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			add
			{
				MIJDIJLNDLHDCJFJGBPJCCJMDGIKKGLONIFD expected;
				MIJDIJLNDLHDCJFJGBPJCCJMDGIKKGLONIFD current = this.EBJMIDBBLKAPIAEAOJKJMKECACFNJJNMHPPI;
				// Lock-free subscribe. If another thread swapped the field between the read and
				// CompareExchange, the returned value differs from expected and the combine is
				// retried on that newer list, so no concurrent subscription is lost.
				do
				{
					expected = current;
					// Combine with a null list returns value itself, so the first subscriber needs
					// no special case.
					MIJDIJLNDLHDCJFJGBPJCCJMDGIKKGLONIFD combined = (MIJDIJLNDLHDCJFJGBPJCCJMDGIKKGLONIFD)Delegate.Combine(expected, value);
					current = Interlocked.CompareExchange(
						ref this.EBJMIDBBLKAPIAEAOJKJMKECACFNJJNMHPPI, combined, expected);
				}
				while ((object)current != expected);
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			remove
			{
				MIJDIJLNDLHDCJFJGBPJCCJMDGIKKGLONIFD expected;
				MIJDIJLNDLHDCJFJGBPJCCJMDGIKKGLONIFD current = this.EBJMIDBBLKAPIAEAOJKJMKECACFNJJNMHPPI;
				do
				{
					expected = current;
					// Remove drops the last matching occurrence. A handler that was never added
					// leaves the list unchanged, and removing the only one yields null.
					MIJDIJLNDLHDCJFJGBPJCCJMDGIKKGLONIFD remaining = (MIJDIJLNDLHDCJFJGBPJCCJMDGIKKGLONIFD)Delegate.Remove(expected, value);
					current = Interlocked.CompareExchange(
						ref this.EBJMIDBBLKAPIAEAOJKJMKECACFNJJNMHPPI, remaining, expected);
				}
				while ((object)current != expected);
			}
		}

		public event PEGPHLMNKHFFLIOCBPNCHGKJAKENOPNFODMK OnParameterChangeRequestEvent
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			add
			{
				PEGPHLMNKHFFLIOCBPNCHGKJAKENOPNFODMK expected;
				PEGPHLMNKHFFLIOCBPNCHGKJAKENOPNFODMK current = ALENEBDEIJEADNIKDHHBAFKKPGOMNGAGDAAL;
				do
				{
					expected = current;
					PEGPHLMNKHFFLIOCBPNCHGKJAKENOPNFODMK combined = (PEGPHLMNKHFFLIOCBPNCHGKJAKENOPNFODMK)Delegate.Combine(expected, value);
					current = Interlocked.CompareExchange(
						ref this.ALENEBDEIJEADNIKDHHBAFKKPGOMNGAGDAAL, combined, expected);
				}
				while ((object)current != expected);
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			remove
			{
				PEGPHLMNKHFFLIOCBPNCHGKJAKENOPNFODMK expected;
				PEGPHLMNKHFFLIOCBPNCHGKJAKENOPNFODMK current = ALENEBDEIJEADNIKDHHBAFKKPGOMNGAGDAAL;
				do
				{
					expected = current;
					PEGPHLMNKHFFLIOCBPNCHGKJAKENOPNFODMK remaining = (PEGPHLMNKHFFLIOCBPNCHGKJAKENOPNFODMK)Delegate.Remove(expected, value);
					current = Interlocked.CompareExchange(
						ref this.ALENEBDEIJEADNIKDHHBAFKKPGOMNGAGDAAL, remaining, expected);
				}
				while ((object)current != expected);
			}
		}

		public event DCIMAHFGGFFGDIEOCJIJJCHMJLBDOICBONLM OnProcessorBatchStartEvent
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			add
			{
				DCIMAHFGGFFGDIEOCJIJJCHMJLBDOICBONLM expected;
				DCIMAHFGGFFGDIEOCJIJJCHMJLBDOICBONLM current = FMFKBENACEOONOPOOKOHOEIDGOGLEKAJHIDO;
				do
				{
					expected = current;
					DCIMAHFGGFFGDIEOCJIJJCHMJLBDOICBONLM combined = (DCIMAHFGGFFGDIEOCJIJJCHMJLBDOICBONLM)Delegate.Combine(expected, value);
					current = Interlocked.CompareExchange(
						ref this.FMFKBENACEOONOPOOKOHOEIDGOGLEKAJHIDO, combined, expected);
				}
				while ((object)current != expected);
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			remove
			{
				DCIMAHFGGFFGDIEOCJIJJCHMJLBDOICBONLM expected;
				DCIMAHFGGFFGDIEOCJIJJCHMJLBDOICBONLM current = FMFKBENACEOONOPOOKOHOEIDGOGLEKAJHIDO;
				do
				{
					expected = current;
					DCIMAHFGGFFGDIEOCJIJJCHMJLBDOICBONLM remaining = (DCIMAHFGGFFGDIEOCJIJJCHMJLBDOICBONLM)Delegate.Remove(expected, value);
					current = Interlocked.CompareExchange(
						ref this.FMFKBENACEOONOPOOKOHOEIDGOGLEKAJHIDO, remaining, expected);
				}
				while ((object)current != expected);
			}
		}

		public event DCIMAHFGGFFGDIEOCJIJJCHMJLBDOICBONLM OnProcessorBatchEndEvent
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			add
			{
				DCIMAHFGGFFGDIEOCJIJJCHMJLBDOICBONLM expected;
				DCIMAHFGGFFGDIEOCJIJJCHMJLBDOICBONLM current = HPBPMDCKJFMBFAEDEGPIDNNJOHGCHAPPELPM;
				do
				{
					expected = current;
					DCIMAHFGGFFGDIEOCJIJJCHMJLBDOICBONLM combined = (DCIMAHFGGFFGDIEOCJIJJCHMJLBDOICBONLM)Delegate.Combine(expected, value);
					current = Interlocked.CompareExchange(
						ref this.HPBPMDCKJFMBFAEDEGPIDNNJOHGCHAPPELPM, combined, expected);
				}
				while ((object)current != expected);
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			remove
			{
				DCIMAHFGGFFGDIEOCJIJJCHMJLBDOICBONLM expected;
				DCIMAHFGGFFGDIEOCJIJJCHMJLBDOICBONLM current = HPBPMDCKJFMBFAEDEGPIDNNJOHGCHAPPELPM;
				do
				{
					expected = current;
					DCIMAHFGGFFGDIEOCJIJJCHMJLBDOICBONLM remaining = (DCIMAHFGGFFGDIEOCJIJJCHMJLBDOICBONLM)Delegate.Remove(expected, value);
					current = Interlocked.CompareExchange(
						ref this.HPBPMDCKJFMBFAEDEGPIDNNJOHGCHAPPELPM, remaining, expected);
				}
				while ((object)current != expected);
			}
		}

		public event BEGNFPIADJBLNKHCPINOLDMNKOLCCEOMCPOI OnProcessorLoadedImageEvent
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			add
			{
				BEGNFPIADJBLNKHCPINOLDMNKOLCCEOMCPOI expected;
				BEGNFPIADJBLNKHCPINOLDMNKOLCCEOMCPOI current = this.OGJNANLCNHPCIKKLJAHLPLLIHIPOAEKBGMDO;
				do
				{
					expected = current;
					BEGNFPIADJBLNKHCPINOLDMNKOLCCEOMCPOI combined = (BEGNFPIADJBLNKHCPINOLDMNKOLCCEOMCPOI)Delegate.Combine(expected, value);
					current = Interlocked.CompareExchange(
						ref this.OGJNANLCNHPCIKKLJAHLPLLIHIPOAEKBGMDO, combined, expected);
				}
				while ((object)current != expected);
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			remove
			{
				BEGNFPIADJBLNKHCPINOLDMNKOLCCEOMCPOI expected;
				BEGNFPIADJBLNKHCPINOLDMNKOLCCEOMCPOI current = this.OGJNANLCNHPCIKKLJAHLPLLIHIPOAEKBGMDO;
				do
				{
					expected = current;
					BEGNFPIADJBLNKHCPINOLDMNKOLCCEOMCPOI remaining = (BEGNFPIADJBLNKHCPINOLDMNKOLCCEOMCPOI)Delegate.Remove(expected, value);
					current = Interlocked.CompareExchange(
						ref this.OGJNANLCNHPCIKKLJAHLPLLIHIPOAEKBGMDO, remaining, expected);
				}
				while ((object)current != expected);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void OnProcessorWatermarkRender2D(IP2ViewModel.IP2BatchType batchType, IList<MCEMJEHIFECJPHAGEHEHAGNCKEIPMCNJEEGN> images, MCEMJEHIFECJPHAGEHEHAGNCKEIPMCNJEEGN image, float value)
		{
			// The null-conditional reads the field once, so a concurrent unsubscribe cannot null
			// it between the check and the call.
			EBJMIDBBLKAPIAEAOJKJMKECACFNJJNMHPPI?.Invoke(this, batchType, images, image, value);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void OnParameterChangeRequest(IP2ViewModel.IP2BatchType batchType, IList<MCEMJEHIFECJPHAGEHEHAGNCKEIPMCNJEEGN> images, float value)
		{
			ALENEBDEIJEADNIKDHHBAFKKPGOMNGAGDAAL?.Invoke(this, batchType, images, value);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void OnProcessorBatchStart(IP2ViewModel.IP2BatchType batchType, IList<MCEMJEHIFECJPHAGEHEHAGNCKEIPMCNJEEGN> images)
		{
			// Only Main batches add to the queue. Other batch types just pass through to the start
			// event below.
			if (batchType == IP2ViewModel.IP2BatchType.Main)
			{
				for (int index = 0; index < images.Count; index++)
				{
					// An image is queued only if it is neither the same object nor shares an ID
					// with one already queued. This also keeps duplicates inside one incoming list
					// from being added twice.
					if (!Images.Contains(images[index]) && Images.Where((MCEMJEHIFECJPHAGEHEHAGNCKEIPMCNJEEGN image) => images[index].ID.Equals(image.ID)).Count() == 0)
					{
						Images.Add(images[index]);
						// Raised once per image actually added, so the queue count updates as it
						// grows. An empty list adds nothing, but the event below still fires.
						OnPropertyChanged(nameof(NumberOfImagesInQueue));
					}
				}
			}
			// Subscribers are notified after queueing, so handlers already see the new images in
			// Images.
			FMFKBENACEOONOPOOKOHOEIDGOGLEKAJHIDO?.Invoke(this, batchType, images);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void OnProcessorBatchEnd(IP2ViewModel.IP2BatchType batchType, IList<MCEMJEHIFECJPHAGEHEHAGNCKEIPMCNJEEGN> images)
		{
			HPBPMDCKJFMBFAEDEGPIDNNJOHGCHAPPELPM?.Invoke(this, batchType, images);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public bool OnProcessorLoadedImage(IP2ViewModel.IP2BatchType batchType, IList<MCEMJEHIFECJPHAGEHEHAGNCKEIPMCNJEEGN> images, MCEMJEHIFECJPHAGEHEHAGNCKEIPMCNJEEGN image, DPNCENLHHGLHEAKLFBOGEGHJAGCCPHDBPGPK loadedImage, SafeDispatcher dispatcher = null)
		{
			// Returns true when nobody subscribes. With several subscribers, only the last
			// handler's return value is returned, because a multicast delegate call yields the
			// result of its final target.
			return this.OGJNANLCNHPCIKKLJAHLPLLIHIPOAEKBGMDO == null || this.OGJNANLCNHPCIKKLJAHLPLLIHIPOAEKBGMDO(this, batchType, images, image, loadedImage, dispatcher);
		}
	}
}
