/*
 * Abstract base for per-tick logic; subclasses implement Update.
 */
namespace Skyhook
{
    public abstract class Logic
    {
        protected Logic()
        {
        }

        public abstract void Update(int tick);
    }
}
