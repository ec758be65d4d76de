using System;
using System.Linq;
using System.Threading;

namespace DrameDor.ImageProcessing
{
	internal partial class MCBAPPBFJDFBKKDEECLBANHIMNPCDMNIBNGK : DAJDMGELEPLJOCCJPGNNGDGHAACLINOBDIKA
	{
		/// <summary>
		/// Adds a subscriber without taking a lock. The other add and remove methods here use the
		/// same retry loop on their own fields.
		/// </summary>
		public void HDMNFGFKIAIEJJLKCHOBKNIOHLLNKAFDKEKD(DPONNKIAEPGIAFOPKDELGPLJANBMEAOPBDPD e)
		{
			DPONNKIAEPGIAFOPKDELGPLJANBMEAOPBDPD handler = NFKPOIMNLNJDCDFNBMGCEECCDLFCOENOPGNL;
			DPONNKIAEPGIAFOPKDELGPLJANBMEAOPBDPD current;
			do
			{
				current = handler;
				// With a null current, Delegate.Combine yields e itself, so the first subscriber
				// needs no special case. Subscribing the same handler twice puts it in the list
				// twice.
				DPONNKIAEPGIAFOPKDELGPLJANBMEAOPBDPD combined = (DPONNKIAEPGIAFOPKDELGPLJANBMEAOPBDPD)Delegate.Combine(current, e);
				// CompareExchange stores the new list only if the field still holds the snapshot
				// read. If another thread changed it in between, the fresh value comes back and
				// the loop retries with it, so a concurrent subscription is not lost.
				handler = Interlocked.CompareExchange(ref NFKPOIMNLNJDCDFNBMGCEECCDLFCOENOPGNL, combined, current);
			}
			while ((object)handler != (object)current);
		}

		/// <summary>
		/// Removes a subscriber from the event that the method above adds to.
		/// </summary>
		public void JAGPJCJGPKCKGJPAJDFHFMHOJCNBHCAKADJF(DPONNKIAEPGIAFOPKDELGPLJANBMEAOPBDPD e)
		{
			DPONNKIAEPGIAFOPKDELGPLJANBMEAOPBDPD handler = NFKPOIMNLNJDCDFNBMGCEECCDLFCOENOPGNL;
			DPONNKIAEPGIAFOPKDELGPLJANBMEAOPBDPD current;
			do
			{
				current = handler;
				// Delegate.Remove drops the last matching occurrence. If e is not subscribed, the
				// list comes back unchanged, and removing the only entry leaves null.
				DPONNKIAEPGIAFOPKDELGPLJANBMEAOPBDPD remaining = (DPONNKIAEPGIAFOPKDELGPLJANBMEAOPBDPD)Delegate.Remove(current, e);
				handler = Interlocked.CompareExchange(ref NFKPOIMNLNJDCDFNBMGCEECCDLFCOENOPGNL, remaining, current);
			}
			while ((object)handler != (object)current);
		}

		public void NNHGCKIJBLAAMCICIADHKHKAEKCPOLCOJOHG(MCEMJEHIFECJPHAGEHEHAGNCKEIPMCNJEEGN e, string o)
		{
			// A picture is skipped both when the same instance is already held and when another
			// held picture has an equal NBDMCKKIKDFCHFJKELEJGCAMONFFNPCECPKF value, so that field
			// acts as a duplicate key.
			if (!Images.Contains(e) && Images.Where(image => image.NBDMCKKIKDFCHFJKELEJGCAMONFFNPCECPKF == e.NBDMCKKIKDFCHFJKELEJGCAMONFFNPCECPKF).Count() == 0)
			{
				Images.Add(e);
				AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL(this, AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL(2792));
			}
			// Subscribers are notified on every call, even when the picture was already present
			// and nothing was added.
			NFKPOIMNLNJDCDFNBMGCEECCDLFCOENOPGNL(this, e, o);
		}

		/// <summary>
		/// Same lock-free add for a second event with this delegate type.
		/// </summary>
		public void GJGBJJAFJKPMJJKLAJKODBMHHCDJAPODGAGD(DPONNKIAEPGIAFOPKDELGPLJANBMEAOPBDPD e)
		{
			DPONNKIAEPGIAFOPKDELGPLJANBMEAOPBDPD handler = EFMIGBFBMKELECELLILBFLBMFHLJPPJLNAHI;
			DPONNKIAEPGIAFOPKDELGPLJANBMEAOPBDPD current;
			do
			{
				current = handler;
				DPONNKIAEPGIAFOPKDELGPLJANBMEAOPBDPD combined = (DPONNKIAEPGIAFOPKDELGPLJANBMEAOPBDPD)Delegate.Combine(current, e);
				handler = Interlocked.CompareExchange(ref EFMIGBFBMKELECELLILBFLBMFHLJPPJLNAHI, combined, current);
			}
			while ((object)handler != (object)current);
		}

		public void KJHBAPPEDMKLGACCMKCKJIDEEAHGMLIKNCOF(DPONNKIAEPGIAFOPKDELGPLJANBMEAOPBDPD e)
		{
			DPONNKIAEPGIAFOPKDELGPLJANBMEAOPBDPD handler = EFMIGBFBMKELECELLILBFLBMFHLJPPJLNAHI;
			DPONNKIAEPGIAFOPKDELGPLJANBMEAOPBDPD current;
			do
			{
				current = handler;
				DPONNKIAEPGIAFOPKDELGPLJANBMEAOPBDPD remaining = (DPONNKIAEPGIAFOPKDELGPLJANBMEAOPBDPD)Delegate.Remove(current, e);
				handler = Interlocked.CompareExchange(ref EFMIGBFBMKELECELLILBFLBMFHLJPPJLNAHI, remaining, current);
			}
			while ((object)handler != (object)current);
		}

		public void GKIKFKGBFNAMFJPIAEMDIHDOCCABMGJHLKFK(MCEMJEHIFECJPHAGEHEHAGNCKEIPMCNJEEGN e, string o)
		{
			// Passes picture e and text o to every handler of this event.
			EFMIGBFBMKELECELLILBFLBMFHLJPPJLNAHI(this, e, o);
		}

		/// <summary>
		/// Subscription for an event whose handlers receive a float value with the picture.
		/// </summary>
		public void PAPLCAGNLLKNIEDABOJHLJOOCHLMEMEJDJJM(KMFCGHDCALIGLENHJHLJACLKIFLODAFLJLJM e)
		{
			KMFCGHDCALIGLENHJHLJACLKIFLODAFLJLJM handler = ABNKPKJEHBBPIDIEKPBBNGGENJHKNNKBHOGH;
			KMFCGHDCALIGLENHJHLJACLKIFLODAFLJLJM current;
			do
			{
				current = handler;
				KMFCGHDCALIGLENHJHLJACLKIFLODAFLJLJM combined = (KMFCGHDCALIGLENHJHLJACLKIFLODAFLJLJM)Delegate.Combine(current, e);
				handler = Interlocked.CompareExchange(ref ABNKPKJEHBBPIDIEKPBBNGGENJHKNNKBHOGH, combined, current);
			}
			while ((object)handler != (object)current);
		}

		public void ENHADFJJMDBPGFHNDOLDAEOCICIKMOLOAHPG(KMFCGHDCALIGLENHJHLJACLKIFLODAFLJLJM e)
		{
			KMFCGHDCALIGLENHJHLJACLKIFLODAFLJLJM handler = ABNKPKJEHBBPIDIEKPBBNGGENJHKNNKBHOGH;
			KMFCGHDCALIGLENHJHLJACLKIFLODAFLJLJM current;
			do
			{
				current = handler;
				KMFCGHDCALIGLENHJHLJACLKIFLODAFLJLJM remaining = (KMFCGHDCALIGLENHJHLJACLKIFLODAFLJLJM)Delegate.Remove(current, e);
				handler = Interlocked.CompareExchange(ref ABNKPKJEHBBPIDIEKPBBNGGENJHKNNKBHOGH, remaining, current);
			}
			while ((object)handler != (object)current);
		}

		/// <summary>
		/// Passes picture e and the value o to every handler of the float-valued event.
		/// </summary>
		public void CEHPNKEINHCJBPPIJBMBBNPHLADGDGDFPCOB(MCEMJEHIFECJPHAGEHEHAGNCKEIPMCNJEEGN e, float o)
		{
			ABNKPKJEHBBPIDIEKPBBNGGENJHKNNKBHOGH(this, e, o);
		}

		public void EIIPFOJBMHAMAOBLJJJGIAKFBJBCPMMLHLMK(DPONNKIAEPGIAFOPKDELGPLJANBMEAOPBDPD e)
		{
			DPONNKIAEPGIAFOPKDELGPLJANBMEAOPBDPD handler = LDJBKOHBBGGPPGBOHAMKAHCADBFNJLECMEJP;
			DPONNKIAEPGIAFOPKDELGPLJANBMEAOPBDPD current;
			do
			{
				current = handler;
				DPONNKIAEPGIAFOPKDELGPLJANBMEAOPBDPD combined = (DPONNKIAEPGIAFOPKDELGPLJANBMEAOPBDPD)Delegate.Combine(current, e);
				handler = Interlocked.CompareExchange(ref LDJBKOHBBGGPPGBOHAMKAHCADBFNJLECMEJP, combined, current);
			}
			while ((object)handler != (object)current);
		}

		public void EPBHKHKJPDPIGEBPMPAKKJKFEJOLKLJHCJBB(DPONNKIAEPGIAFOPKDELGPLJANBMEAOPBDPD e)
		{
			DPONNKIAEPGIAFOPKDELGPLJANBMEAOPBDPD handler = LDJBKOHBBGGPPGBOHAMKAHCADBFNJLECMEJP;
			DPONNKIAEPGIAFOPKDELGPLJANBMEAOPBDPD current;
			do
			{
				current = handler;
				DPONNKIAEPGIAFOPKDELGPLJANBMEAOPBDPD remaining = (DPONNKIAEPGIAFOPKDELGPLJANBMEAOPBDPD)Delegate.Remove(current, e);
				handler = Interlocked.CompareExchange(ref LDJBKOHBBGGPPGBOHAMKAHCADBFNJLECMEJP, remaining, current);
			}
			while ((object)handler != (object)current);
		}

		public void BBEANECHOMMEDMGJMJFCCCPGMJMBGIJNKGMB(MCEMJEHIFECJPHAGEHEHAGNCKEIPMCNJEEGN e, string o)
		{
			LDJBKOHBBGGPPGBOHAMKAHCADBFNJLECMEJP(this, e, o);
		}

		public void MCHKNHEHGHONMJHGGJBCBKLJOCDLBJFILHDI(DPONNKIAEPGIAFOPKDELGPLJANBMEAOPBDPD e)
		{
			DPONNKIAEPGIAFOPKDELGPLJANBMEAOPBDPD handler = CHPKBGIPABNGOBBOLDNDNFMEHKCKPPAJAAFA;
			DPONNKIAEPGIAFOPKDELGPLJANBMEAOPBDPD current;
			do
			{
				current = handler;
				DPONNKIAEPGIAFOPKDELGPLJANBMEAOPBDPD combined = (DPONNKIAEPGIAFOPKDELGPLJANBMEAOPBDPD)Delegate.Combine(current, e);
				handler = Interlocked.CompareExchange(ref CHPKBGIPABNGOBBOLDNDNFMEHKCKPPAJAAFA, combined, current);
			}
			while ((object)handler != (object)current);
		}

		public void FJBOEKDHMPDHPFACPEPBJMMCDGLLPKPOCPOM(DPONNKIAEPGIAFOPKDELGPLJANBMEAOPBDPD e)
		{
			DPONNKIAEPGIAFOPKDELGPLJANBMEAOPBDPD handler = CHPKBGIPABNGOBBOLDNDNFMEHKCKPPAJAAFA;
			DPONNKIAEPGIAFOPKDELGPLJANBMEAOPBDPD current;
			do
			{
				current = handler;
				DPONNKIAEPGIAFOPKDELGPLJANBMEAOPBDPD remaining = (DPONNKIAEPGIAFOPKDELGPLJANBMEAOPBDPD)Delegate.Remove(current, e);
				handler = Interlocked.CompareExchange(ref CHPKBGIPABNGOBBOLDNDNFMEHKCKPPAJAAFA, remaining, current);
			}
			while ((object)handler != (object)current);
		}

		public void IJFFKNLBEOEBAAKPNGJLNKFCDNJFMFMBIHGJ(MCEMJEHIFECJPHAGEHEHAGNCKEIPMCNJEEGN e, string o)
		{
			CHPKBGIPABNGOBBOLDNDNFMEHKCKPPAJAAFA(this, e, o);
		}

		/// <summary>
		/// Lock-free add for a second event with the float-valued delegate type.
		/// </summary>
		public void GIFEEOOHCECHKDAGJLJHEBLLEIOJBPOBBJBH(KMFCGHDCALIGLENHJHLJACLKIFLODAFLJLJM e)
		{
			KMFCGHDCALIGLENHJHLJACLKIFLODAFLJLJM handler = BIFDNBHMHHFDGJKIONEJJDDNAPKEHCOJGHLA;
			KMFCGHDCALIGLENHJHLJACLKIFLODAFLJLJM current;
			do
			{
				current = handler;
				KMFCGHDCALIGLENHJHLJACLKIFLODAFLJLJM combined = (KMFCGHDCALIGLENHJHLJACLKIFLODAFLJLJM)Delegate.Combine(current, e);
				handler = Interlocked.CompareExchange(ref BIFDNBHMHHFDGJKIONEJJDDNAPKEHCOJGHLA, combined, current);
			}
			while ((object)handler != (object)current);
		}
	}
}
