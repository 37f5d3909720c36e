// Stand-in for Unity's scene management (UnityEngine.SceneManagement): the game imports it and
// calls none of it; the host builds the one scene.
namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
    }
}
