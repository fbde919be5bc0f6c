/*
 * A unit effect whose constructor sets its kind to freeze.
 */
namespace Skyhook.Tests
{
    public class Freeze : UnitEffect
    {
        public Freeze() { Kind = "freeze"; }
    }
}
