/*
 * Extension helpers over IEnumerable<T>: an eager ForEach that runs the action on each item and
 * returns the same source for chaining, and a FindIndex that first copies the sequence into a
 * list.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace GarteTo.Core.Linq
{
	public static class PortableLinqExtension
	{
        public static IEnumerable<T> ForEach<T>(this IEnumerable<T> source, Action<T> action)
        {
            if (source == null)
            {
                throw new ArgumentNullException("source");
            }

            if (action == null)
            {
                throw new ArgumentNullException("action");
            }

            foreach (T t in source)
            {
                action(t);
            }

            return source;
        }

        /// <summary>
        /// Returns -1 when nothing matches; the whole sequence is enumerated into a new list on
        /// every call.
        /// </summary>
        public static int FindIndex<T>(this IEnumerable<T> list, Predicate<T> finder)
        {
            return list.ToList().FindIndex(finder);
        }
	}
}
