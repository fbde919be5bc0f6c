/*
 * Callback contract that receives the BoundedObject whose bound has changed.
 */
namespace Skyhook.Graphics.Core.Objects
{
	interface IBoundChangeListener
	{
		void OnBoundChanged(BoundedObject obj);
	}
}
