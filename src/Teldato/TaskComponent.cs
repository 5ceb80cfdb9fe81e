/*
 * Holds the name, scanner and cleaner that each concrete component passes to its constructor, and
 * hands them out through sealed overrides of SDKComponent. Subclasses therefore only choose which
 * native calls to wire in.
 */
namespace Teldato
{
    /// <summary>
    /// A toolkit component over one sdklayer task: its scanner, its cleaner and the problem count of
    /// its last scan.
    /// </summary>
    public abstract class TaskComponent : SDKComponent
    {
        private readonly string name;
        private readonly TaskScanner scanner;
        private readonly TaskCleaner cleaner;

        internal TaskComponent(string name, TaskScanner scanner, TaskCleaner cleaner)
        {
            this.name = name;
            this.scanner = scanner;
            this.cleaner = cleaner;
        }

        public sealed override Scanner Scanner
        {
            get
            {
                return scanner;
            }
        }

        public sealed override Cleaner Cleaner
        {
            get
            {
                return cleaner;
            }
        }

        public sealed override int ProblemCount
        {
            get
            {
                // Read anew on every access through the scanner's count delegate, with nothing
                // cached here. The tests expect it to drop to 0 on a rescan after a clean.
                return scanner.ProblemCount;
            }
        }

        public sealed override string Name
        {
            get
            {
                return name;
            }
        }
    }
}
