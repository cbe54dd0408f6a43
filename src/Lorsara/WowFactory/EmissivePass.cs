/*
 * Declares a Pass subclass that adds no members or behavior of its own.
 */
using Uno.Scenes;

namespace Lorsara.WowFactory
{
    class EmissivePass : Pass
    {
    }
}
