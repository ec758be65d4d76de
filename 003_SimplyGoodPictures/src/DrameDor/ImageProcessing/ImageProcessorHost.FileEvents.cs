/*
 * Keeps six multicast delegate fields, for per-item progress, file start, file finish, overall
 * progress, queued files and completed files, and lets callers subscribe, unsubscribe and raise
 * them. Every add and remove method uses the same lock-free loop. It reads the field, builds a new
 * delegate with Delegate.Combine or Delegate.Remove, and stores it with
 * Interlocked.CompareExchange only if no other thread changed the field in between. Because
 * delegates are immutable, raising always works on the handler list as it stood when the field was
 * read.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using SimplyGoodPictures.DataTypes;

namespace DrameDor.ImageProcessing
{
    internal partial class ImageProcessorHost : ImageProcessorBase
    {
        // Methods
        public void RemoveItemProgressHandler(ImageProgressEventHandler value)
        {
            // This is a snapshot of the field, and it stays valid even if another thread swaps the
            // field a moment later.
            ImageProgressEventHandler current = itemProgress;
            while (true)
            {
                ImageProgressEventHandler prior = current;
                // Delegate.Remove drops the last matching occurrence of value. If value was never
                // subscribed, the same delegate comes back unchanged, and removing the only
                // handler yields null.
                ImageProgressEventHandler updated = (ImageProgressEventHandler)Delegate.Remove(prior, value);
                // CompareExchange writes updated only when the field still holds prior. In every
                // case it returns what the field held, and that becomes the starting point for the
                // next attempt.
                current = Interlocked.CompareExchange(ref itemProgress, updated, prior);
                // Reference equality with prior means the swap succeeded. Otherwise another thread
                // changed the field first, and the loop recomputes from the newer value so that
                // thread's change is not overwritten.
                if ((object)current == prior)
                {
                    break;
                }
            }
        }

        public void RaiseItemProgress(MediaItem item, float progress)
        {
            // The field is read once and cast to object, so the helper receives the handler list
            // as it stood at this moment. That list is null when nobody subscribed. The helper
            // also gets this as sender, plus the item and the progress value.
            AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL((object)itemProgress, this, item, progress);
        }

        public void AddFileStartedHandler(ProgressChangedEventHandler value)
        {
            ProgressChangedEventHandler current = fileStarted;
            while (true)
            {
                ProgressChangedEventHandler prior = current;
                // Combine with a null prior returns value itself, so the first subscriber needs no
                // special case. Adding the same handler twice makes it run twice per raise.
                ProgressChangedEventHandler updated = (ProgressChangedEventHandler)Delegate.Combine(prior, value);
                // Example: the field holds A while threads add B and C at once. One swap stores
                // A+B. The other gets A+B back instead of A, loops, and stores A+B+C.
                current = Interlocked.CompareExchange(ref fileStarted, updated, prior);
                if ((object)current == prior)
                {
                    break;
                }
            }
        }

        public void RemoveFileStartedHandler(ProgressChangedEventHandler value)
        {
            ProgressChangedEventHandler current = fileStarted;
            while (true)
            {
                ProgressChangedEventHandler prior = current;
                ProgressChangedEventHandler updated = (ProgressChangedEventHandler)Delegate.Remove(prior, value);
                current = Interlocked.CompareExchange(ref fileStarted, updated, prior);
                if ((object)current == prior)
                {
                    break;
                }
            }
        }

        public void RaiseFileStarted(MediaItem item, string filePath)
        {
            // Follows the same path as item progress, but passes the file path instead of a
            // progress value.
            AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL((object)fileStarted, this, item, filePath);
        }

        public void AddFileFinishedHandler(ProgressChangedEventHandler value)
        {
            ProgressChangedEventHandler current = fileFinished;
            while (true)
            {
                ProgressChangedEventHandler prior = current;
                ProgressChangedEventHandler updated = (ProgressChangedEventHandler)Delegate.Combine(prior, value);
                current = Interlocked.CompareExchange(ref fileFinished, updated, prior);
                if ((object)current == prior)
                {
                    break;
                }
            }
        }

        public void RemoveFileFinishedHandler(ProgressChangedEventHandler value)
        {
            ProgressChangedEventHandler current = fileFinished;
            while (true)
            {
                ProgressChangedEventHandler prior = current;
                ProgressChangedEventHandler updated = (ProgressChangedEventHandler)Delegate.Remove(prior, value);
                current = Interlocked.CompareExchange(ref fileFinished, updated, prior);
                if ((object)current == prior)
                {
                    break;
                }
            }
        }

        public void RaiseFileFinished(MediaItem item, string filePath)
        {
            // Uses the same helper and arguments as file start, but reads the separate
            // fileFinished list, so subscribers to one never receive the other.
            AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL((object)fileFinished, this, item, filePath);
        }

        public void AddProgressChangedHandler(ImageProgressEventHandler value)
        {
            ImageProgressEventHandler current = progressValueChanged;
            while (true)
            {
                ImageProgressEventHandler prior = current;
                ImageProgressEventHandler updated = (ImageProgressEventHandler)Delegate.Combine(prior, value);
                current = Interlocked.CompareExchange(ref progressValueChanged, updated, prior);
                if ((object)current == prior)
                {
                    break;
                }
            }
        }

        public void RemoveProgressChangedHandler(ImageProgressEventHandler value)
        {
            ImageProgressEventHandler current = progressValueChanged;
            while (true)
            {
                ImageProgressEventHandler prior = current;
                ImageProgressEventHandler updated = (ImageProgressEventHandler)Delegate.Remove(prior, value);
                current = Interlocked.CompareExchange(ref progressValueChanged, updated, prior);
                if ((object)current == prior)
                {
                    break;
                }
            }
        }

        public void RaiseProgressChanged(MediaItem item, float progress)
        {
            // Progress is set before handlers run, so a handler that reads the Progress property
            // already sees the value being reported.
            Progress = progress;
            AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL((object)progressValueChanged, this, item, progress);
        }

        public void AddFilesQueuedHandler(ImagesEventHandler value)
        {
            ImagesEventHandler current = filesQueued;
            while (true)
            {
                ImagesEventHandler prior = current;
                ImagesEventHandler updated = (ImagesEventHandler)Delegate.Combine(prior, value);
                current = Interlocked.CompareExchange(ref filesQueued, updated, prior);
                if ((object)current == prior)
                {
                    break;
                }
            }
        }

        public void RemoveFilesQueuedHandler(ImagesEventHandler value)
        {
            ImagesEventHandler current = filesQueued;
            while (true)
            {
                ImagesEventHandler prior = current;
                ImagesEventHandler updated = (ImagesEventHandler)Delegate.Remove(prior, value);
                current = Interlocked.CompareExchange(ref filesQueued, updated, prior);
                if ((object)current == prior)
                {
                    break;
                }
            }
        }

        public void RaiseFilesQueued(IList<MediaItem> filePaths)
        {
            // The null-conditional operator reads filesQueued once, so a concurrent removal of the
            // last handler cannot cause a null call. With no subscribers nothing happens. This
            // event is invoked directly rather than through the helper the other raise methods
            // use.
            filesQueued?.Invoke(this, filePaths);
        }

        public void AddFilesDoneHandler(FilesDoneEventHandler value)
        {
            FilesDoneEventHandler current = filesDone;
            while (true)
            {
                FilesDoneEventHandler prior = current;
                FilesDoneEventHandler updated = (FilesDoneEventHandler)Delegate.Combine(prior, value);
                current = Interlocked.CompareExchange(ref filesDone, updated, prior);
                if ((object)current == prior)
                {
                    break;
                }
            }
        }

        public void RemoveFilesDoneHandler(FilesDoneEventHandler value)
        {
            FilesDoneEventHandler current = filesDone;
            while (true)
            {
                FilesDoneEventHandler prior = current;
                FilesDoneEventHandler updated = (FilesDoneEventHandler)Delegate.Remove(prior, value);
                current = Interlocked.CompareExchange(ref filesDone, updated, prior);
                if ((object)current == prior)
                {
                    break;
                }
            }
        }

        public void RaiseFilesDone(IList<MediaItem> filePaths)
        {
            // Handlers run synchronously on the calling thread in subscription order. An exception
            // thrown by one handler propagates here, and the handlers after it do not run.
            filesDone?.Invoke(this, filePaths);
        }
    }
}
