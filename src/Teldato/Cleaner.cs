/*
 * Abstract cleaning task that callers start, stop, and poll for progress and state.
 */
using System;

namespace Teldato
{
    public abstract class Cleaner
    {
        public abstract int Progress
        {
            get;
        }

        public abstract TaskStates TaskState
        {
            get;
        }

        public abstract void Start();
        public abstract void Stop();
    }
}
