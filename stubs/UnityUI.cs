// Stand-in for Unity's UI and scene manager (UnityEngine.UI, UnityEngine.SceneManagement): the fields the scripts touch.
using UnityEngine;

namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
        public string text = string.Empty;
        public Color color = Color.white;
    }
    //------------------------------------------------------
    public class Image : MonoBehaviour
    {
        public Sprite sprite = null;
        public Color color = Color.white;
    }
    //------------------------------------------------------
    public class Button : MonoBehaviour
    {
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex;
    }
    //------------------------------------------------------
    static public class SceneManager
    {
        // the game has one scene
        static public Scene GetActiveScene() { return new Scene(); }

        static public void LoadScene(int sceneBuildIndex) { EngineLoop.RequestLoadScene(); }
    }
}
