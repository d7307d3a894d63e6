using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts the game anew on a state file: the example's state or one of tests/states.
/// </summary>
public abstract class GameTest : System.IDisposable
{
    protected readonly Shell shell;

    protected GameTest(string stateFile = "../../../../example/state.json")
    {
        Host.Reset();
        shell = new Shell(Path.GetFullPath(Path.Combine(System.AppContext.BaseDirectory, stateFile)));
    }

    protected static string Text(string objectName)
    {
        return Shell.Find(objectName).GetComponent<UILabel>().text;
    }

    public void Dispose()
    {
        Host.Reset();
    }
}
