// Stand-in for UnityEngine.SceneManagement: the game names the namespace but calls nothing in it.
namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
    }
}
