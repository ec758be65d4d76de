using System;
using System.Collections.Generic;
using System.Threading;

namespace DrameDor.ImageProcessing
{
    internal partial class MCBAPPBFJDFBKKDEECLBANHIMNPCDMNIBNGK : DAJDMGELEPLJOCCJPGNNGDGHAACLINOBDIKA
    {
        // Methods
        public void RemoveItemProgressHandler(KMFCGHDCALIGLENHJHLJACLKIFLODAFLJLJM value)
        {
            // Reads the field once as the starting snapshot. Each retry reuses the value the
            // exchange returned instead of reading the field again.
            KMFCGHDCALIGLENHJHLJACLKIFLODAFLJLJM current = BIFDNBHMHHFDGJKIONEJJDDNAPKEHCOJGHLA;
            while (true)
            {
                KMFCGHDCALIGLENHJHLJACLKIFLODAFLJLJM prior = current;
                // Builds the new handler list from the snapshot in prior. The shared field is not
                // touched until the exchange below, so a lost race only throws this value away.
                KMFCGHDCALIGLENHJHLJACLKIFLODAFLJLJM updated = (KMFCGHDCALIGLENHJHLJACLKIFLODAFLJLJM)cl(prior, value);
                // Stores updated only if the field still holds prior, and returns what the field
                // held. If another thread added or removed a handler in between, that newer list
                // comes back and the loop rebuilds from it, so no concurrent change is
                // overwritten.
                current = Interlocked.CompareExchange(ref BIFDNBHMHHFDGJKIONEJJDDNAPKEHCOJGHLA, updated, prior);
                // The cast to object makes this a reference check, which is what the exchange
                // used. Delegate == compares invocation lists, so a distinct but equal list would
                // end the loop even though updated was never stored.
                if ((object)current == prior)
                {
                    break;
                }
            }
        }

        /// <summary>
        /// Only passes the value on; unlike RaiseProgressChanged it does not record it in Progress.
        /// </summary>
        public void RaiseItemProgress(MCEMJEHIFECJPHAGEHEHAGNCKEIPMCNJEEGN e, float progress)
        {
            // The field is read once here, so listeners added or removed on another thread during
            // this call do not change who receives it.
            AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL((object)BIFDNBHMHHFDGJKIONEJJDDNAPKEHCOJGHLA, this, e, progress);
        }

        /// <summary>
        /// Same retry loop as the remove methods, over the file-started list. A handler also passed
        /// to AddFileFinishedHandler sits in two separate lists and must be removed from each.
        /// </summary>
        public void AddFileStartedHandler(DPONNKIAEPGIAFOPKDELGPLJANBMEAOPBDPD value)
        {
            DPONNKIAEPGIAFOPKDELGPLJANBMEAOPBDPD current = PENOAFCKFKIKAACAAIAECJAEBIKHBFGHCFJC;
            while (true)
            {
                DPONNKIAEPGIAFOPKDELGPLJANBMEAOPBDPD prior = current;
                DPONNKIAEPGIAFOPKDELGPLJANBMEAOPBDPD updated = (DPONNKIAEPGIAFOPKDELGPLJANBMEAOPBDPD)ck(prior, value);
                current = Interlocked.CompareExchange(ref PENOAFCKFKIKAACAAIAECJAEBIKHBFGHCFJC, updated, prior);
                if ((object)current == prior)
                {
                    break;
                }
            }
        }

        public void RemoveFileStartedHandler(DPONNKIAEPGIAFOPKDELGPLJANBMEAOPBDPD value)
        {
            DPONNKIAEPGIAFOPKDELGPLJANBMEAOPBDPD current = PENOAFCKFKIKAACAAIAECJAEBIKHBFGHCFJC;
            while (true)
            {
                DPONNKIAEPGIAFOPKDELGPLJANBMEAOPBDPD prior = current;
                DPONNKIAEPGIAFOPKDELGPLJANBMEAOPBDPD updated = (DPONNKIAEPGIAFOPKDELGPLJANBMEAOPBDPD)cl(prior, value);
                current = Interlocked.CompareExchange(ref PENOAFCKFKIKAACAAIAECJAEBIKHBFGHCFJC, updated, prior);
                if ((object)current == prior)
                {
                    break;
                }
            }
        }

        public void RaiseFileStarted(MCEMJEHIFECJPHAGEHEHAGNCKEIPMCNJEEGN e, string filePath)
        {
            AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL((object)PENOAFCKFKIKAACAAIAECJAEBIKHBFGHCFJC, this, e, filePath);
        }

        public void AddFileFinishedHandler(DPONNKIAEPGIAFOPKDELGPLJANBMEAOPBDPD value)
        {
            DPONNKIAEPGIAFOPKDELGPLJANBMEAOPBDPD current = DGLMNKNFEOCILHGIBBJENGJBIHHGFIJBIJPP;
            while (true)
            {
                DPONNKIAEPGIAFOPKDELGPLJANBMEAOPBDPD prior = current;
                DPONNKIAEPGIAFOPKDELGPLJANBMEAOPBDPD updated = (DPONNKIAEPGIAFOPKDELGPLJANBMEAOPBDPD)ck(prior, value);
                current = Interlocked.CompareExchange(ref DGLMNKNFEOCILHGIBBJENGJBIHHGFIJBIJPP, updated, prior);
                if ((object)current == prior)
                {
                    break;
                }
            }
        }

        public void RemoveFileFinishedHandler(DPONNKIAEPGIAFOPKDELGPLJANBMEAOPBDPD value)
        {
            DPONNKIAEPGIAFOPKDELGPLJANBMEAOPBDPD current = DGLMNKNFEOCILHGIBBJENGJBIHHGFIJBIJPP;
            while (true)
            {
                DPONNKIAEPGIAFOPKDELGPLJANBMEAOPBDPD prior = current;
                DPONNKIAEPGIAFOPKDELGPLJANBMEAOPBDPD updated = (DPONNKIAEPGIAFOPKDELGPLJANBMEAOPBDPD)cl(prior, value);
                current = Interlocked.CompareExchange(ref DGLMNKNFEOCILHGIBBJENGJBIHHGFIJBIJPP, updated, prior);
                if ((object)current == prior)
                {
                    break;
                }
            }
        }

        public void RaiseFileFinished(MCEMJEHIFECJPHAGEHEHAGNCKEIPMCNJEEGN e, string filePath)
        {
            AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL((object)DGLMNKNFEOCILHGIBBJENGJBIHHGFIJBIJPP, this, e, filePath);
        }

        public void AddProgressChangedHandler(KMFCGHDCALIGLENHJHLJACLKIFLODAFLJLJM value)
        {
            KMFCGHDCALIGLENHJHLJACLKIFLODAFLJLJM current = DPLGAJJBMJLPJAKBFFNOEAAEFIGEFEBEDECL;
            while (true)
            {
                KMFCGHDCALIGLENHJHLJACLKIFLODAFLJLJM prior = current;
                KMFCGHDCALIGLENHJHLJACLKIFLODAFLJLJM updated = (KMFCGHDCALIGLENHJHLJACLKIFLODAFLJLJM)ck(prior, value);
                current = Interlocked.CompareExchange(ref DPLGAJJBMJLPJAKBFFNOEAAEFIGEFEBEDECL, updated, prior);
                if ((object)current == prior)
                {
                    break;
                }
            }
        }

        public void RemoveProgressChangedHandler(KMFCGHDCALIGLENHJHLJACLKIFLODAFLJLJM value)
        {
            KMFCGHDCALIGLENHJHLJACLKIFLODAFLJLJM current = DPLGAJJBMJLPJAKBFFNOEAAEFIGEFEBEDECL;
            while (true)
            {
                KMFCGHDCALIGLENHJHLJACLKIFLODAFLJLJM prior = current;
                KMFCGHDCALIGLENHJHLJACLKIFLODAFLJLJM updated = (KMFCGHDCALIGLENHJHLJACLKIFLODAFLJLJM)cl(prior, value);
                current = Interlocked.CompareExchange(ref DPLGAJJBMJLPJAKBFFNOEAAEFIGEFEBEDECL, updated, prior);
                if ((object)current == prior)
                {
                    break;
                }
            }
        }

        public void RaiseProgressChanged(MCEMJEHIFECJPHAGEHEHAGNCKEIPMCNJEEGN e, float progress)
        {
            // Assigned before notifying, so the stored value is already current when listeners
            // run. If a listener throws, Progress stays updated.
            Progress = progress;
            AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL((object)DPLGAJJBMJLPJAKBFFNOEAAEFIGEFEBEDECL, this, e, progress);
        }

        public void AddFilesQueuedHandler(DFHKLBBPOENOBCBKLECPHLLALPACKJKJNEDC value)
        {
            DFHKLBBPOENOBCBKLECPHLLALPACKJKJNEDC current = FKCBCAPMHMFGBLKDCFMMAEFGLJEEMCDAHIMH;
            while (true)
            {
                DFHKLBBPOENOBCBKLECPHLLALPACKJKJNEDC prior = current;
                DFHKLBBPOENOBCBKLECPHLLALPACKJKJNEDC updated = (DFHKLBBPOENOBCBKLECPHLLALPACKJKJNEDC)ck(prior, value);
                current = Interlocked.CompareExchange(ref FKCBCAPMHMFGBLKDCFMMAEFGLJEEMCDAHIMH, updated, prior);
                if ((object)current == prior)
                {
                    break;
                }
            }
        }

        public void RemoveFilesQueuedHandler(DFHKLBBPOENOBCBKLECPHLLALPACKJKJNEDC value)
        {
            DFHKLBBPOENOBCBKLECPHLLALPACKJKJNEDC current = FKCBCAPMHMFGBLKDCFMMAEFGLJEEMCDAHIMH;
            while (true)
            {
                DFHKLBBPOENOBCBKLECPHLLALPACKJKJNEDC prior = current;
                DFHKLBBPOENOBCBKLECPHLLALPACKJKJNEDC updated = (DFHKLBBPOENOBCBKLECPHLLALPACKJKJNEDC)cl(prior, value);
                current = Interlocked.CompareExchange(ref FKCBCAPMHMFGBLKDCFMMAEFGLJEEMCDAHIMH, updated, prior);
                if ((object)current == prior)
                {
                    break;
                }
            }
        }

        public void RaiseFilesQueued(IList<MCEMJEHIFECJPHAGEHEHAGNCKEIPMCNJEEGN> filePaths)
        {
            // The null-conditional reads the field once. With no listeners it is null and nothing
            // is called. A handler removed on another thread after that read can still receive
            // this call.
            FKCBCAPMHMFGBLKDCFMMAEFGLJEEMCDAHIMH?.Invoke(this, filePaths);
        }

        public void AddFilesDoneHandler(NGOBMMGNDNOIBGCNACJCJDKNEGNJIJMANEPM value)
        {
            NGOBMMGNDNOIBGCNACJCJDKNEGNJIJMANEPM current = GIPCIGPPJAHAJPAOBFLENHJEBCDPBGLECHNC;
            while (true)
            {
                NGOBMMGNDNOIBGCNACJCJDKNEGNJIJMANEPM prior = current;
                NGOBMMGNDNOIBGCNACJCJDKNEGNJIJMANEPM updated = (NGOBMMGNDNOIBGCNACJCJDKNEGNJIJMANEPM)ck(prior, value);
                current = Interlocked.CompareExchange(ref GIPCIGPPJAHAJPAOBFLENHJEBCDPBGLECHNC, updated, prior);
                if ((object)current == prior)
                {
                    break;
                }
            }
        }

        public void RemoveFilesDoneHandler(NGOBMMGNDNOIBGCNACJCJDKNEGNJIJMANEPM value)
        {
            NGOBMMGNDNOIBGCNACJCJDKNEGNJIJMANEPM current = GIPCIGPPJAHAJPAOBFLENHJEBCDPBGLECHNC;
            while (true)
            {
                NGOBMMGNDNOIBGCNACJCJDKNEGNJIJMANEPM prior = current;
                NGOBMMGNDNOIBGCNACJCJDKNEGNJIJMANEPM updated = (NGOBMMGNDNOIBGCNACJCJDKNEGNJIJMANEPM)cl(prior, value);
                current = Interlocked.CompareExchange(ref GIPCIGPPJAHAJPAOBFLENHJEBCDPBGLECHNC, updated, prior);
                if ((object)current == prior)
                {
                    break;
                }
            }
        }

        public void RaiseFilesDone(IList<MCEMJEHIFECJPHAGEHEHAGNCKEIPMCNJEEGN> filePaths)
        {
            // Same as RaiseFilesQueued: one read of the list, and no call when it is null.
            GIPCIGPPJAHAJPAOBFLENHJEBCDPBGLECHNC?.Invoke(this, filePaths);
        }
    }
}
