/*
 * Forwards Start and Stop to the delegates it was handed. It turns the status delegate's raw byte
 * and int into the Progress and TaskState that Cleaner exposes.
 */
using System;

namespace Teldato
{
    /// <summary>
    /// The cleaner of one sdklayer task, handed that task's DelphiInterface calls. Both properties
    /// poll the task's status.
    /// </summary>
    internal sealed class TaskCleaner : Cleaner
    {
        internal delegate void StatusCall(ref byte progress, ref int taskState);

        private readonly Action start;
        private readonly Action stop;
        private readonly StatusCall getStatus;
        /// <summary>
        /// These hold the values from the latest status call. Each property refreshes both of them,
        /// though it returns only one.
        /// </summary>
        private byte progress;
        private int taskState;

        internal TaskCleaner(Action start, Action stop, StatusCall getStatus)
        {
            this.start = start;
            this.stop = stop;
            this.getStatus = getStatus;
        }

        public override int Progress
        {
            get
            {
                getStatus(ref progress, ref taskState);
                return progress;
            }
        }

        public override TaskStates TaskState
        {
            get
            {
                getStatus(ref progress, ref taskState);
                // The raw int is cast to TaskStates as is, so a value outside the enum comes
                // through as a bare number.
                return (TaskStates)taskState;
            }
        }

        public override void Start()
        {
            start();
        }

        public override void Stop()
        {
            stop();
        }
    }
}
