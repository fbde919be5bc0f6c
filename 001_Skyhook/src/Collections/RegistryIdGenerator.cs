using System.Collections.Generic;

namespace Skyhook.Collections
{
    /// <summary>
    /// Hands out ids that are not in use; a removed id is handed out again.
    /// </summary>
    public class RegistryIdGenerator
    {
        private Stack<int> Free = new Stack<int>();
        private int Next;

        public int Generate()
        {
            return Free.Count > 0 ? Free.Pop() : Next++;
        }

        public void Remove(int uid)
        {
            Free.Push(uid);
        }
    }
}
