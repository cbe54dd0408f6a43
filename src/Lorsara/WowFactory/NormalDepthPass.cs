using Uno.Scenes;

namespace Lorsara.WowFactory
{
    class NormalDepthPass : Pass
    {
    }
}
