using System.Collections.Generic;
using Skyhook.Isometry;

namespace Skyhook.Tests
{
    /// <summary>
    /// A game's view: records each event with the screen position it had then.
    /// </summary>
    public class RecordingView : IsoView
    {
        public List<string> Events = new List<string>();

        public override void OnInitialPut() { Events.Add("initial " + Position); }
        public override void OnPut() { Events.Add("put " + Position); }
        public override void OnRemove() { Events.Add("remove"); }
    }
}
