/*
 * Declares an empty Pass subclass. ShadowMapLightRenderer pushes one of these as the active pass
 * while it renders shadow maps.
 */
using Uno.Scenes;

namespace Lorsara.WowFactory
{
    class DepthPass : Pass
    {
    }
}
