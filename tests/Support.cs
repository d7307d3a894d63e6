using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json.Nodes;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts the game anew through the example's host, on the example's state file or on a
/// copy of it with some answers changed.
/// </summary>
public abstract class GameTest : System.IDisposable
{
    protected static readonly string Example = Path.GetFullPath(Path.Combine(System.AppContext.BaseDirectory, "../../../../example"));
    protected Shell shell;

    protected void Start(string stateFile = "state.json")
    {
        StartOn(Path.Combine(Example, stateFile));
    }

    /// <summary>
    /// A new start: the scene and the game's statics as a new process has them.
    /// </summary>
    void StartOn(string stateFile)
    {
        Host.Reset();
        ZENDADOR.GameLogic.SceneManager.GetInstance().CurSceneCmd = UI_Config.Scenes.None;
        KuaFuCardSystem.inst.dicKuaFuGroups.Clear();
        KuaFu_ShouYeCtrl.IsNeedShowJingPaiFrame = false;
        shell = new Shell(stateFile);
    }

    /// <summary>
    /// The example's state with the answers to some requests replaced.
    /// </summary>
    protected string StartWith(string requestName, string answer)
    {
        JsonNode state = JsonNode.Parse(File.ReadAllText(Path.Combine(Example, "state.json")));
        state[requestName] = JsonNode.Parse(answer);
        string file = Path.GetTempFileName();
        File.WriteAllText(file, state.ToJsonString());
        StartOn(file);
        return file;
    }

    protected void Run(params string[] commands)
    {
        foreach (string command in commands)
        {
            Assert.Equal(string.Empty, shell.Execute(command));
        }
    }

    protected static string Text(string objectName)
    {
        return Shell.Find(objectName).GetComponent<UILabel>().text;
    }

    /// <summary>
    /// The texts of the active labels under the first active object of that name, in tree order.
    /// </summary>
    protected static List<string> Labels(string objectName)
    {
        return Shell.Find(objectName).GetComponentsInChildren<UILabel>(false).Select(l => l.text).ToList();
    }

    protected static bool Shown(string objectName)
    {
        return Shell.Find(objectName) != null;
    }

    /// <summary>
    /// The names of the active children of the first active object of that name.
    /// </summary>
    protected static List<string> Children(string objectName)
    {
        return Shell.Find(objectName).transform.Cast<Transform>().Where(t => t.gameObject.activeSelf).Select(t => t.gameObject.name).ToList();
    }

    public void Dispose()
    {
        Host.Reset();
    }
}
