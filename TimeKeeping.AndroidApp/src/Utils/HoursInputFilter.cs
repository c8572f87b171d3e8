/*
 * Limits an Android text field to whole numbers within a range by checking each edit against the
 * text it would produce.
 */
using System;
using Android.Text;
using Java.Lang;
using Exception = Java.Lang.Exception;
using String = Java.Lang.String;

namespace TimeKeeping.AndroidApp.Utils
{
    public class HoursInputFilter : Java.Lang.Object, IInputFilter
    {
        /// <summary>
        /// The constructor replaces these defaults, and the bounds may be given in either order.
        /// </summary>
        int _min = 0;
        int _max = 23;
        public HoursInputFilter(int min, int max)
        {
            _min = min;
            _max = max;
        }

        public ICharSequence FilterFormatted(ICharSequence source, int start, int end, ISpanned dest, int dstart, int dend)
        {
            try
            {
                int input;
                // Example: with field "2", typing "5" at position 1 gives "25", which is rejected
                // for 0–23. Deletions always pass, because the returned empty string equals their
                // empty source.
                if (int.TryParse(dest.ToString().Remove(dstart, dend - dstart).Insert(dstart, source.ToString()), out input) && IsInRange(_min, _max, input))
                    return null;
            }
            catch (Exception e)
            {
                throw new System.Exception(e.ToString(), e.InnerException);
            }

            return new String(string.Empty);
        }

        private bool IsInRange(int min, int max, int input)
        {
            // If min equals max, the second branch accepts only that single value.
            if (max > min)
            {
                return input <= max && input >= min;
            }

            return input >= max && input <= min;
        
        }
    }
}
