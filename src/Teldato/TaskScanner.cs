/*
 * Forwards Start and Stop to the delegates it was handed. On each property read it calls the
 * status delegate once, which refreshes progress, current item, totals and state together, and the
 * property then returns its own field. ProblemCount goes its own way: it calls the count delegate
 * and stores nothing.
 */
using System;
using System.Text;

namespace Teldato
{
    /// <summary>
    /// The scanner of one sdklayer task, handed that task's DelphiInterface calls. Every property
    /// polls the task's status.
    /// </summary>
    internal sealed class TaskScanner : Scanner
    {
        /// <summary>
        /// The native side writes the current item into the buffer, bounded by bufferSize, and
        /// fills the other values by reference.
        /// </summary>
        internal delegate void StatusCall(ref byte progress, StringBuilder buffer, int bufferSize, ref int totalScanned, ref int totalDetected, ref int taskState);

        internal delegate void CountCall(ref int count);

        private readonly Action start;
        private readonly Action stop;
        private readonly StatusCall getStatus;
        private readonly CountCall getProblemCount;
        /// <summary>
        /// These are the last values a status call wrote. Every property read overwrites all of
        /// them, so two reads in a row can come from different polls.
        /// </summary>
        private byte progress;
        private string currentItem;
        private int totalScanned;
        private int totalDetected;
        private int taskState;

        internal TaskScanner(Action start, Action stop, StatusCall getStatus, CountCall getProblemCount)
        {
            this.start = start;
            this.stop = stop;
            this.getStatus = getStatus;
            this.getProblemCount = getProblemCount;
        }

        public override void Start()
        {
            start();
        }

        public override void Stop()
        {
            stop();
        }

        public override int Progress
        {
            get
            {
                Poll();
                return progress;
            }
        }

        public override string CurrentItem
        {
            get
            {
                Poll();
                return currentItem;
            }
        }

        public override int TotalScanned
        {
            get
            {
                Poll();
                return totalScanned;
            }
        }

        public override int TotalDetected
        {
            get
            {
                Poll();
                return totalDetected;
            }
        }

        public override TaskStates TaskState
        {
            get
            {
                Poll();
                return (TaskStates)taskState;
            }
        }

        internal int ProblemCount
        {
            get
            {
                int count = 0;
                getProblemCount(ref count);
                return count;
            }
        }

        private void Poll()
        {
            // Each poll uses a fresh 260-char buffer, and its Capacity is passed as the size the
            // native side may write. If nothing is written, CurrentItem is empty.
            StringBuilder buffer = new StringBuilder(260);
            getStatus(ref progress, buffer, buffer.Capacity, ref totalScanned, ref totalDetected, ref taskState);
            currentItem = buffer.ToString();
        }
    }
}
