/*
 * Abstract component pairing a Scanner with a Cleaner and reporting a name and problem count;
 * subclasses supply all four values.
 */
namespace Teldato
{
    public abstract class SDKComponent : Base
    {
        public abstract Scanner Scanner
        {
            get;
        }

        public abstract Cleaner Cleaner
        {
            get;
        }

        public abstract int ProblemCount
        {
            get;
        }

        public abstract string Name
        {
            get;
        }
    }
}
