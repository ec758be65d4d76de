using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Windows.Input;
using Ralbevel.ApplicationUtils;
using LORRONIX.ImageProcessor2;

namespace DrameDor.ImageProcessing
{
    internal partial class MCBAPPBFJDFBKKDEECLBANHIMNPCDMNIBNGK : DAJDMGELEPLJOCCJPGNNGDGHAACLINOBDIKA
	{
		public event MCBAPPBFJDFBKKDEECLBANHIMNPCDMNIBNGK.DFHKLBBPOENOBCBKLECPHLLALPACKJKJNEDC ImagesAdded
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			add
			{
				MCBAPPBFJDFBKKDEECLBANHIMNPCDMNIBNGK.DFHKLBBPOENOBCBKLECPHLLALPACKJKJNEDC handler = this.DAGENLLNGHAFAEBDJAMLJLLJFICHJCMECHOB;
				MCBAPPBFJDFBKKDEECLBANHIMNPCDMNIBNGK.DFHKLBBPOENOBCBKLECPHLLALPACKJKJNEDC comparand;
				do
				{
					comparand = handler;
					MCBAPPBFJDFBKKDEECLBANHIMNPCDMNIBNGK.DFHKLBBPOENOBCBKLECPHLLALPACKJKJNEDC combined = (MCBAPPBFJDFBKKDEECLBANHIMNPCDMNIBNGK.DFHKLBBPOENOBCBKLECPHLLALPACKJKJNEDC)Delegate.Combine(comparand, value);
					// Lock-free subscribe: CompareExchange stores the combined delegate only if
					// the field still holds the snapshot; if another thread changed it in between,
					// the loop retries with the newer list so no subscription is lost.
					handler = Interlocked.CompareExchange<MCBAPPBFJDFBKKDEECLBANHIMNPCDMNIBNGK.DFHKLBBPOENOBCBKLECPHLLALPACKJKJNEDC>(ref this.DAGENLLNGHAFAEBDJAMLJLLJFICHJCMECHOB, combined, comparand);
				}
				while (handler != comparand);
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			remove
			{
				MCBAPPBFJDFBKKDEECLBANHIMNPCDMNIBNGK.DFHKLBBPOENOBCBKLECPHLLALPACKJKJNEDC handler = this.DAGENLLNGHAFAEBDJAMLJLLJFICHJCMECHOB;
				MCBAPPBFJDFBKKDEECLBANHIMNPCDMNIBNGK.DFHKLBBPOENOBCBKLECPHLLALPACKJKJNEDC comparand;
				do
				{
					comparand = handler;
					MCBAPPBFJDFBKKDEECLBANHIMNPCDMNIBNGK.DFHKLBBPOENOBCBKLECPHLLALPACKJKJNEDC remaining = (MCBAPPBFJDFBKKDEECLBANHIMNPCDMNIBNGK.DFHKLBBPOENOBCBKLECPHLLALPACKJKJNEDC)Delegate.Remove(comparand, value);
					// Same retry pattern for unsubscribe; removing a handler that was never added
					// leaves the list unchanged and the loop ends after one pass.
					handler = Interlocked.CompareExchange<MCBAPPBFJDFBKKDEECLBANHIMNPCDMNIBNGK.DFHKLBBPOENOBCBKLECPHLLALPACKJKJNEDC>(ref this.DAGENLLNGHAFAEBDJAMLJLLJFICHJCMECHOB, remaining, comparand);
				}
				while (handler != comparand);
			}
		}

		public event MCBAPPBFJDFBKKDEECLBANHIMNPCDMNIBNGK.DFHKLBBPOENOBCBKLECPHLLALPACKJKJNEDC ImagesRemoved
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			add
			{
				MCBAPPBFJDFBKKDEECLBANHIMNPCDMNIBNGK.DFHKLBBPOENOBCBKLECPHLLALPACKJKJNEDC handler = this.LAMMCANJENBNBNLCKIAIAEMHGOMJMBIOMEBB;
				MCBAPPBFJDFBKKDEECLBANHIMNPCDMNIBNGK.DFHKLBBPOENOBCBKLECPHLLALPACKJKJNEDC comparand;
				do
				{
					comparand = handler;
					MCBAPPBFJDFBKKDEECLBANHIMNPCDMNIBNGK.DFHKLBBPOENOBCBKLECPHLLALPACKJKJNEDC combined = (MCBAPPBFJDFBKKDEECLBANHIMNPCDMNIBNGK.DFHKLBBPOENOBCBKLECPHLLALPACKJKJNEDC)Delegate.Combine(comparand, value);
					handler = Interlocked.CompareExchange<MCBAPPBFJDFBKKDEECLBANHIMNPCDMNIBNGK.DFHKLBBPOENOBCBKLECPHLLALPACKJKJNEDC>(ref this.LAMMCANJENBNBNLCKIAIAEMHGOMJMBIOMEBB, combined, comparand);
				}
				while (handler != comparand);
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			remove
			{
				MCBAPPBFJDFBKKDEECLBANHIMNPCDMNIBNGK.DFHKLBBPOENOBCBKLECPHLLALPACKJKJNEDC handler = this.LAMMCANJENBNBNLCKIAIAEMHGOMJMBIOMEBB;
				MCBAPPBFJDFBKKDEECLBANHIMNPCDMNIBNGK.DFHKLBBPOENOBCBKLECPHLLALPACKJKJNEDC comparand;
				do
				{
					comparand = handler;
					MCBAPPBFJDFBKKDEECLBANHIMNPCDMNIBNGK.DFHKLBBPOENOBCBKLECPHLLALPACKJKJNEDC remaining = (MCBAPPBFJDFBKKDEECLBANHIMNPCDMNIBNGK.DFHKLBBPOENOBCBKLECPHLLALPACKJKJNEDC)Delegate.Remove(comparand, value);
					handler = Interlocked.CompareExchange<MCBAPPBFJDFBKKDEECLBANHIMNPCDMNIBNGK.DFHKLBBPOENOBCBKLECPHLLALPACKJKJNEDC>(ref this.LAMMCANJENBNBNLCKIAIAEMHGOMJMBIOMEBB, remaining, comparand);
				}
				while (handler != comparand);
			}
		}

		public event MCBAPPBFJDFBKKDEECLBANHIMNPCDMNIBNGK.IOLNEJIMCAPPEKCNIKLKGCCDAFILABPEBMBH ImageAdded
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			add
			{
				MCBAPPBFJDFBKKDEECLBANHIMNPCDMNIBNGK.IOLNEJIMCAPPEKCNIKLKGCCDAFILABPEBMBH handler = this.JENPDOIPAHMFCPPLPJEGEDHFABNMCEKJHMFG;
				MCBAPPBFJDFBKKDEECLBANHIMNPCDMNIBNGK.IOLNEJIMCAPPEKCNIKLKGCCDAFILABPEBMBH comparand;
				do
				{
					comparand = handler;
					MCBAPPBFJDFBKKDEECLBANHIMNPCDMNIBNGK.IOLNEJIMCAPPEKCNIKLKGCCDAFILABPEBMBH combined = (MCBAPPBFJDFBKKDEECLBANHIMNPCDMNIBNGK.IOLNEJIMCAPPEKCNIKLKGCCDAFILABPEBMBH)Delegate.Combine(comparand, value);
					handler = Interlocked.CompareExchange<MCBAPPBFJDFBKKDEECLBANHIMNPCDMNIBNGK.IOLNEJIMCAPPEKCNIKLKGCCDAFILABPEBMBH>(ref this.JENPDOIPAHMFCPPLPJEGEDHFABNMCEKJHMFG, combined, comparand);
				}
				while (handler != comparand);
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			remove
			{
				MCBAPPBFJDFBKKDEECLBANHIMNPCDMNIBNGK.IOLNEJIMCAPPEKCNIKLKGCCDAFILABPEBMBH handler = this.JENPDOIPAHMFCPPLPJEGEDHFABNMCEKJHMFG;
				MCBAPPBFJDFBKKDEECLBANHIMNPCDMNIBNGK.IOLNEJIMCAPPEKCNIKLKGCCDAFILABPEBMBH comparand;
				do
				{
					comparand = handler;
					MCBAPPBFJDFBKKDEECLBANHIMNPCDMNIBNGK.IOLNEJIMCAPPEKCNIKLKGCCDAFILABPEBMBH remaining = (MCBAPPBFJDFBKKDEECLBANHIMNPCDMNIBNGK.IOLNEJIMCAPPEKCNIKLKGCCDAFILABPEBMBH)Delegate.Remove(comparand, value);
					handler = Interlocked.CompareExchange<MCBAPPBFJDFBKKDEECLBANHIMNPCDMNIBNGK.IOLNEJIMCAPPEKCNIKLKGCCDAFILABPEBMBH>(ref this.JENPDOIPAHMFCPPLPJEGEDHFABNMCEKJHMFG, remaining, comparand);
				}
				while (handler != comparand);
			}
		}

		public event MCBAPPBFJDFBKKDEECLBANHIMNPCDMNIBNGK.PMEDEHADHNNJMLGCFKEAKBEGAGPIMLACALCH ResultReported
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			add
			{
				MCBAPPBFJDFBKKDEECLBANHIMNPCDMNIBNGK.PMEDEHADHNNJMLGCFKEAKBEGAGPIMLACALCH handler = this.ICDIDPGOKIFBKLIEDFADGKLGLOPCBPHJNFBI;
				MCBAPPBFJDFBKKDEECLBANHIMNPCDMNIBNGK.PMEDEHADHNNJMLGCFKEAKBEGAGPIMLACALCH comparand;
				do
				{
					comparand = handler;
					MCBAPPBFJDFBKKDEECLBANHIMNPCDMNIBNGK.PMEDEHADHNNJMLGCFKEAKBEGAGPIMLACALCH combined = (MCBAPPBFJDFBKKDEECLBANHIMNPCDMNIBNGK.PMEDEHADHNNJMLGCFKEAKBEGAGPIMLACALCH)Delegate.Combine(comparand, value);
					handler = Interlocked.CompareExchange<MCBAPPBFJDFBKKDEECLBANHIMNPCDMNIBNGK.PMEDEHADHNNJMLGCFKEAKBEGAGPIMLACALCH>(ref this.ICDIDPGOKIFBKLIEDFADGKLGLOPCBPHJNFBI, combined, comparand);
				}
				while (handler != comparand);
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			remove
			{
				MCBAPPBFJDFBKKDEECLBANHIMNPCDMNIBNGK.PMEDEHADHNNJMLGCFKEAKBEGAGPIMLACALCH handler = this.ICDIDPGOKIFBKLIEDFADGKLGLOPCBPHJNFBI;
				MCBAPPBFJDFBKKDEECLBANHIMNPCDMNIBNGK.PMEDEHADHNNJMLGCFKEAKBEGAGPIMLACALCH comparand;
				do
				{
					comparand = handler;
					MCBAPPBFJDFBKKDEECLBANHIMNPCDMNIBNGK.PMEDEHADHNNJMLGCFKEAKBEGAGPIMLACALCH remaining = (MCBAPPBFJDFBKKDEECLBANHIMNPCDMNIBNGK.PMEDEHADHNNJMLGCFKEAKBEGAGPIMLACALCH)Delegate.Remove(comparand, value);
					handler = Interlocked.CompareExchange<MCBAPPBFJDFBKKDEECLBANHIMNPCDMNIBNGK.PMEDEHADHNNJMLGCFKEAKBEGAGPIMLACALCH>(ref this.ICDIDPGOKIFBKLIEDFADGKLGLOPCBPHJNFBI, remaining, comparand);
				}
				while (handler != comparand);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void RaiseImagesAdded(IList<MCEMJEHIFECJPHAGEHEHAGNCKEIPMCNJEEGN> images)
		{
			// The field is read twice, once for the check and once for the call; these raisers
			// assume subscribe and unsubscribe do not race with raising.
			if (this.DAGENLLNGHAFAEBDJAMLJLLJFICHJCMECHOB != null)
			{
				this.DAGENLLNGHAFAEBDJAMLJLLJFICHJCMECHOB(this, images);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void RaiseImagesRemoved(IList<MCEMJEHIFECJPHAGEHEHAGNCKEIPMCNJEEGN> images)
		{
			if (this.LAMMCANJENBNBNLCKIAIAEMHGOMJMBIOMEBB != null)
			{
				this.LAMMCANJENBNBNLCKIAIAEMHGOMJMBIOMEBB(this, images);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void AddImage(MCEMJEHIFECJPHAGEHEHAGNCKEIPMCNJEEGN image, float progress)
		{
			// The picture sits in a separate state object because the match predicate passed to
			// Where is a method on that object and reads the picture from it.
			MCBAPPBFJDFBKKDEECLBANHIMNPCDMNIBNGK.NDEFBLPANLPNGDLFPNHNNGAKNAHJNCHOAIJL state = new MCBAPPBFJDFBKKDEECLBANHIMNPCDMNIBNGK.NDEFBLPANLPNGDLFPNHNNGAKNAHJNCHOAIJL();
			state.MBNFJBFJFPPLDPJEEHOMOFGAJLDBDFHNJGIN = image;
			// A picture is added only when the same instance is absent and no listed picture
			// passes the state's match predicate, so a second entry for an equal picture is
			// skipped. The ImageAdded listeners below still run in both cases, so a duplicate call
			// reports the picture and its progress again without changing the list.
			if (!this.Images.Contains(state.MBNFJBFJFPPLDPJEEHOMOFGAJLDBDFHNJGIN) && this.Images.Where(new Func<MCEMJEHIFECJPHAGEHEHAGNCKEIPMCNJEEGN, bool>(state.BAMFKOOOPMODBLKMDONGIJIJKKNDDBBEMEHN)).Count<MCEMJEHIFECJPHAGEHEHAGNCKEIPMCNJEEGN>() == 0)
			{
				this.Images.Add(state.MBNFJBFJFPPLDPJEEHOMOFGAJLDBDFHNJGIN);
				// Listeners are told the list changed only when a picture was really added, never
				// on a skipped duplicate.
				this.OnPropertyChanged((string)GetString(2792));
			}
			// With no ImageAdded subscriber the method ends here; the list update above has
			// already happened.
			if (this.JENPDOIPAHMFCPPLPJEGEDHFABNMCEKJHMFG == null)
			{
				return;
			}
			this.JENPDOIPAHMFCPPLPJEGEDHFABNMCEKJHMFG(this, state.MBNFJBFJFPPLDPJEEHOMOFGAJLDBDFHNJGIN, progress);
		}

		/// <summary>
		/// The optional dispatcher is handed to listeners unchanged and may be null; this method
		/// does not switch threads itself.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void ReportResult(DPNCENLHHGLHEAKLFBOGEGHJAGCCPHDBPGPK result, SafeDispatcher dispatcher = null)
		{
			if (this.ICDIDPGOKIFBKLIEDFADGKLGLOPCBPHJNFBI != null)
			{
				this.ICDIDPGOKIFBKLIEDFADGKLGLOPCBPHJNFBI(this, result, dispatcher);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private bool MatchesFilterPattern(string text)
		{
			string[] value = new string[]
			{
				(string)GetString(4094),
				MCBAPPBFJDFBKKDEECLBANHIMNPCDMNIBNGK.OpenFileFilterDirectory,
				(string)GetString(4108),
				(string)bm(MCBAPPBFJDFBKKDEECLBANHIMNPCDMNIBNGK.OpenFileFilterDirectory),
				(string)GetString(4126)
			};
			// The pattern is built from three looked-up strings plus OpenFileFilterDirectory, both
			// as given and as passed through bm, so the text can match either form of the folder.
			return cm(text, bn(value));
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void InvalidateCommands()
		{
			// Makes WPF ask every command's CanExecute again, so buttons bound to commands refresh
			// after state changes that WPF would not detect on its own.
			CommandManager.InvalidateRequerySuggested();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static bool ReturnsTrue()
		{
			return true;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static bool ReturnsFalse()
		{
			return false;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void RunHelper()
		{
			JGHHLPOEPGKIEHFGGBENOCLKFFPKDCCLNLGO.DGKPAOFAHGPANBKCELJHMGDBPFIKHLIACGPJ.PGNPDGCFJMEKIIKJFOIFKDCELBGFIPIDIEKB();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetString(int id)
		{
			// Looked-up strings come back as object, so callers cast them to string, as AddImage
			// and MatchesFilterPattern do.
			return GNLMOCJGBDCGBMDKABJLMLFNKDHCIPNFPHFN.KDCBGDCBCAPMLPPKAJEJHDAMKOBGHJMHFHOJ.IPKPDNAAIIMNGNAIJCBMICEIOHNCJBCNFEJN(id);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static bool IsNullOrWhiteSpace(object text)
		{
			// The cast throws InvalidCastException for a non-string argument; a null argument
			// gives true.
			return string.IsNullOrWhiteSpace((string)text);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static bool DirectoryExists(object o)
		{
			// Directory.Exists returns false, rather than throwing, for null, empty or malformed
			// paths and for paths it cannot access.
			return Directory.Exists((string)o);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetFolderPath(Environment.SpecialFolder folder)
		{
			return Environment.GetFolderPath(folder);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetTracer(object o)
		{
			// The argument must be an AppHelper, or the cast throws.
			return ((AppHelper)o).Tracer;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetExceptionMessage(object o)
		{
			return ((Exception)o).Message;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void TraceEvent(object o, TraceEventType eventType, int id, object message)
		{
			((TraceSource)o).TraceEvent(eventType, id, (string)message);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void RaisePropertyChanged(object o, object propertyName)
		{
			((DAJDMGELEPLJOCCJPGNNGDGHAACLINOBDIKA)o).OnPropertyChanged((string)propertyName);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object Concat(object o, object s)
		{
			// string.Concat treats null as empty, so Concat(null, "a") gives "a".
			return string.Concat((string)o, (string)s);
		}
	}
}
