using System;
using System.Collections.Generic;

namespace Skyhook.Tests
{
    /// <summary>
    /// A game's logic: records its ticks and runs the given action on each.
    /// </summary>
    public class TickLogic : Logic
    {
        public List<int> Ticks = new List<int>();
        private Action<int> OnTick;

        public TickLogic(Action<int> ontick)
        {
            OnTick = ontick;
        }

        public override void Update(int tick)
        {
            Ticks.Add(tick);
            OnTick(tick);
        }
    }
}
