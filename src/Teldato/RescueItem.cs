using System;

namespace Teldato
{
    /// <summary>
    /// One backup kept by the rescue center: what a committed session changed.
    /// </summary>
    public sealed class RescueItem
    {
        internal RescueItem(DateTime time, long fileSize, int numberOfChanges, string description)
        {
            Time = time;
            FileSize = fileSize;
            NumberOfChanges = numberOfChanges;
            Description = description;
        }

        public DateTime Time { get; private set; }
        public long FileSize { get; private set; }
        public int NumberOfChanges { get; private set; }
        public string Description { get; private set; }
    }
}
