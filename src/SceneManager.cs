/// <summary>
/// UI_Config.Scenes names the game's scenes, with None first. SceneManager is one shared instance
/// whose CurSceneCmd starts as None, and screens read it to decide which line-up they belong to.
/// </summary>
public class UI_Config
{
    public enum Scenes
    {
        None,
        ShiLiCardGroupEdit,
        KuaFuCardGroupEdit,
        KuaFuBeginbattle,
        KuaFuMingRenTangMain,
        KuaFuGroup,
    }
}

namespace ZENDADOR.GameLogic
{
    public class SceneManager
    {
        private static readonly SceneManager _inst = new SceneManager();

        public UI_Config.Scenes CurSceneCmd = UI_Config.Scenes.None;

        public static SceneManager GetInstance()
        {
            return _inst;
        }
    }
}
