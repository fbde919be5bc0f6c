namespace Skyhook.Graphics.Resources.Datas
{
	/// <summary>
	/// The comment below forbids changing these values; Direct is 5, so the codes are not
	/// single-bit flags.
	/// </summary>
	public static class SpriteEncodings
	{
		/// <summary>
		/// !IMPORTANT!
		/// NEVER CHANGE THE VALUES OF THIS FLAGS!
		/// This flags are a map to a sprite pieces required functionality.
		/// </summary>
		public const uint Unknown = 0;
		public const uint Opaque = 1;
		public const uint Shadow = 2;
		public const uint Common = 3;
		public const uint Direct = 5;
	}
}
