// stand-in for the Unity engine: renderers, materials, cameras and canvases, which draw nothing
namespace UnityEngine
{
    public class Material : Object
    {
        public Color color = Color.white;
    }

    public class Renderer : Component
    {
        // each renderer has its own material, as Unity's renderer.material gives
        public Material material = new Material();

        internal override Component copy()
        {
            Renderer copy = (Renderer)base.copy();
            copy.material = new Material { color = material.color };
            return copy;
        }
    }

    public class Camera : Behaviour
    {
    }

    public class Canvas : Behaviour
    {
    }
}
