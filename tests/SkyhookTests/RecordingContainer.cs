using Skyhook.Isometry;

namespace Skyhook.Tests
{
    /// <summary>
    /// A game's view container holding one recording view, added when it connects to its object.
    /// </summary>
    public class RecordingContainer : IsoViewContainer
    {
        public RecordingView View = new RecordingView();

        protected override void ConnectToObject(IsoObjectStatic obj)
        {
            Views.Add(View);
        }
    }
}
