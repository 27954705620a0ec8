// Stands in for the Unity engine's UI and scene management.

namespace UnityEngine.UI
{
    public class Slider : Component
    {
        public float value, minValue, maxValue;
    }

    public class Text : Component
    {
        public string text;
    }

    public class Image : Component
    {
        public Sprite sprite;
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>At the end of the frame every scene object is destroyed and the scene is built again
        /// from the build's list of scenes.</summary>
        public static void LoadScene(string sceneName)
        {
            if (Engine.scenes.ContainsKey(sceneName))
            {
                Engine.sceneToLoad = sceneName;
            }
            else
            {
                Debug.Log("Scene '" + sceneName + "' couldn't be loaded because it has not been added to the build settings");
            }
        }
    }
}
