/*
 * Gives each thread its own Random, seeded from a shared counter that starts at the tick count, so
 * each thread gets a different seed.
 */
using System;
using System.Threading;

namespace Speed_farmers {
    public static class StaticRandom {
        private static int seed;

        private static ThreadLocal<Random> threadLocal = new ThreadLocal<Random>
            (() => new Random(Interlocked.Increment(ref seed)));

        static StaticRandom() {
            seed = Environment.TickCount;
        }

        public static Random Instance { get { return threadLocal.Value; } }
    }
}
