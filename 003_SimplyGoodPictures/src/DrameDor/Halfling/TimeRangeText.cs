/*
 * Formats a start and an end time, given as fractional hours, as text built from whole hours,
 * minutes, seconds and hundredths of a second. The constructor stores both values after the
 * runtime setup calls. Each getter passes one value to the shared Format helper, which splits the
 * rounded centisecond count and joins the pieces with separator strings from StringResources.
 */
using System;
using System.Runtime.CompilerServices;

namespace DrameDor.Halfling
{
    internal partial class TimeRangeText
    {
        private double startHours;
        private double endHours;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public TimeRangeText(double startHours, double endHours)
        {
            AppRuntime.Initialize();
            Register(this);
            this.startHours = startHours;
            this.endHours = endHours;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public string GetStartText()
        {
            return Format(startHours);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public string GetEndText()
        {
            return Format(endHours);
        }

        private static string Format(double hours)
        {
            // Rounding to whole centiseconds first makes every later field come from one count:
            // 1.5 hours gives 540000, so 1 h, 30 min, 0 s, 0 cs.
            double centiseconds = Math.Round(hours * 360000d);
            double seconds = Math.Floor(centiseconds / 100d) % 60d;
            double minutes = Math.Floor(centiseconds / 6000d) % 60d;
            double wholeHours = Math.Floor(centiseconds / 360000d);
            centiseconds %= 100d;

            string minutesText = minutes.ToString();
            string secondsText = seconds.ToString();
            string centisecondsText = centiseconds.ToString();

            // Fields below ten get a resource-string prefix; the hours field never does and is not
            // wrapped.
            if (minutes < 10d)
            {
                minutesText = Text(11162) + minutes.ToString();
            }
            if (seconds < 10d)
            {
                secondsText = Text(11162) + seconds.ToString();
            }
            if (centiseconds < 10d)
            {
                centisecondsText = Text(11162) + centiseconds.ToString();
            }

            return string.Concat(new string[]
            {
                wholeHours.ToString(),
                Text(11168),
                minutesText,
                Text(11176),
                secondsText,
                Text(9826),
                centisecondsText,
                Text(10166)
            });
        }

        private static string Text(int id)
        {
            return (string)StringResources.Get(id);
        }
    }
}
