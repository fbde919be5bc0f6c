/*
 * Integer codes that tag display command kinds, with zero meaning Unknown.
 */
namespace Skyhook.Graphics.Core.Commands
{
	static class DisplayCommandTypes
	{
		public const int Unknown = 0;
		public const int Sprite = 1;
		public const int Animation = 2;
		public const int Text = 3;
		public const int Bar = 4;
		public const int Line = 5;
	}
}
