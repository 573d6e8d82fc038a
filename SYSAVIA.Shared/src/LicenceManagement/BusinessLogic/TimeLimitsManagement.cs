/*
 * Translates TimeLimits values into day counts and list positions through one lazily built shared
 * instance. A value's underlying number is its day count, so FromDayCount and GetDays are bare
 * casts. Positions come from a dictionary that is filled once, in Enum.GetValues order, when the
 * instance is created.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SYSAVIA.Shared.LicenceManagement.DomainItems;

namespace SYSAVIA.Shared.LicenceManagement.BusinessLogic
{
    /// <summary>
    /// Singleton für den Zugriff auf TimeLimit-Elemente von anderen Layers aus...
    /// </summary>
    public class TimeLimitsManagement
    {
        private static TimeLimitsManagement singleton;

        private readonly Dictionary<TimeLimits, int> myDict;

        private TimeLimitsManagement()
        {
            this.myDict = new Dictionary<TimeLimits, int>();
            this.createDictionary();
        }

        public static TimeLimitsManagement GetInstance()
        {
            if (singleton == null)
            {
                singleton = new TimeLimitsManagement();
            }

            return singleton;
        }

        public TimeLimits FromDayCount(int dayCount)
        {
            return (TimeLimits) dayCount;
        }

        /// <summary>
        /// Returns the key at enumeration index pos. A pos below 0, or not less than the member
        /// count, makes ElementAt throw.
        /// </summary>
        public TimeLimits FromPosition(int pos)
        {
            return myDict.ElementAt(pos).Key;
        }

        public int GetDays(TimeLimits tl)
        {
            return (int)tl;
        }

        /// <summary>
        /// An int cast to TimeLimits that names no member, such as one from FromDayCount, is not a
        /// key and gets -1.
        /// </summary>
        public int GetPosition(TimeLimits tl)
        {
            if (myDict.ContainsKey(tl))
            {
                return myDict[tl];
            }

            return -1;
        }

        private void createDictionary()
        {
            this.myDict.Clear();

            int i = 0;
            // If two members shared one value, both would be listed and the second Add would
            // throw.
            foreach (var curVal in Enum.GetValues(typeof(TimeLimits)))
            {
                this.myDict.Add((TimeLimits) curVal, i);
                i++;
            }

        }
    }
}
