/*
 * A unit effect whose constructor sets its kind to burn.
 */
namespace Skyhook.Tests
{
    public class Burn : UnitEffect
    {
        public Burn() { Kind = "burn"; }
    }
}
