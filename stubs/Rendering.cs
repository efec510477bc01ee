// Stand-in for the engine's renderers and camera: they hold what the scripts set (colours,
// sprites, sorting order) and draw nothing.
namespace UnityEngine
{
    public class Sprite : Object
    {
    }

    public class SpriteRenderer : Component
    {
        public Color color = Color.white;
        public Sprite sprite;
    }

    public class TrailRenderer : Component
    {
        public int sortingOrder;
    }

    public class Animator : Behaviour
    {
    }

    public class Camera : Behaviour
    {
        public Color backgroundColor;

        // The first enabled Camera on an active GameObject in the scene.
        public static Camera main
        {
            get
            {
                foreach (Camera camera in SceneManagement.SceneManager.FindAll<Camera>())
                {
                    if (camera.enabled)
                        return camera;
                }
                return null;
            }
        }
    }
}
