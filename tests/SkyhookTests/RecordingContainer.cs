using Skyhook.Isometry;

namespace Skyhook.Tests
{
    /// <summary>
    /// A game's view container holding one recording view.
    /// </summary>
    public class RecordingContainer : IsoViewContainer
    {
        public RecordingView View = new RecordingView();

        public RecordingContainer()
        {
            Views.Add(View);
        }

        protected override void ConnectToObject(IsoObjectStatic obj)
        {
        }
    }
}
