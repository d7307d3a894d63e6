/*
 * Drives the game's screens without the engine or its menus. The constructor points the server at
 * a state file, creates the App object and runs one frame. Execute then reads one text command,
 * hands it to screen opening, scene switching, click or message delivery, waiting or printing, and
 * runs one more frame. Open keeps at most one screen alive in _screen, and Scene keeps at most one
 * line-up editor in _editor, destroying the older one before making the next. Find and Show walk
 * Host.Roots and skip inactive objects, so clicks and printouts only see what is active.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Text;
using GameServer;
using UnityEngine;
using ZENDADOR.GameLogic;

/// <summary>
/// The host's part, as the engine and the game's menus would do it: starts App, opens screens,
/// forwards to scenes, delivers clicks and button messages, runs frames and prints what shows.
/// </summary>
public class Shell
{
    /// <summary>
    /// Root GameObject of the last opened screen, found by climbing from the component its Show
    /// call returns, so destroying it removes the whole screen.
    /// </summary>
    private GameObject _screen;
    /// <summary>
    /// Object carrying the line-up editor controller made by Scene; it is replaced on every Scene
    /// command.
    /// </summary>
    private GameObject _editor;

    public Shell(string stateFile)
    {
        // Set before App is created, because AddComponent on an active object runs App's Awake and
        // OnEnable at once.
        Server.StateFile = stateFile;
        new GameObject("App").AddComponent<App>();
        Host.RunFrames(1);
    }

    /// <summary>
    /// Runs one command, then one frame; returns what it prints.
    /// </summary>
    public string Execute(string line)
    {
        // Splits into at most two parts, the command word and the rest verbatim: "open desc two
        // words" gives "open" and "desc two words".
        string[] words = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
        string rest = words.Length > 1 ? words[1] : string.Empty;
        try
        {
            // A blank line gives the empty word and returns nothing, without running a frame.
            switch (words.Length > 0 ? words[0] : string.Empty)
            {
                case "open":
                    Open(rest);
                    break;
                case "scene":
                    Scene(rest.Split(' '));
                    break;
                case "click":
                    GameObject target = Find(rest);
                    if (target == null)
                    {
                        return "no active object " + rest + "\n";
                    }
                    // Calls the parameterless OnClick of every component on that one object.
                    target.SendMessage("OnClick");
                    break;
                case "send":
                    // Roots are searched newest first, among active MonoBehaviours only, for a
                    // type with an instance method of that name, so the most recently opened
                    // screen takes the message.
                    GameObject receiver = Host.Roots.Reverse().SelectMany(r => r.GetComponentsInChildren<MonoBehaviour>(false))
                        .Where(mb => mb.GetType().GetMethod(rest, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic) != null)
                        .Select(mb => mb.gameObject).FirstOrDefault();
                    if (receiver == null)
                    {
                        return "no screen takes " + rest + "\n";
                    }
                    receiver.SendMessage(rest);
                    break;
                case "wait":
                    // A bad number makes float.Parse throw, which the catch turns into an error
                    // line.
                    Host.Wait(float.Parse(rest));
                    return string.Empty;
                case "show":
                    return Show();
                case "":
                    return string.Empty;
                default:
                    return "commands: open, scene, click, send, wait, show\n";
            }
        }
        catch (Exception e)
        {
            // Parse errors, missing dictionary keys and bad arguments all end here as one "Error:"
            // line, and the command's frame is skipped.
            return "Error: " + e.Message + "\n";
        }
        // Only commands that leave the switch by break reach this frame; wait, show, blank,
        // unknown and failing commands return first.
        Host.RunFrames(1);
        return string.Empty;
    }

    /// <summary>
    /// A new screen closes the one opened before it.
    /// </summary>
    void Open(string line)
    {
        // The first word names the screen; args are the remainder split on single spaces, or empty
        // when there is no remainder.
        string[] words = line.Split(' ', 2);
        string[] args = words.Length > 1 ? words[1].Split(' ') : new string[0];
        ShowDescCtr desc = _screen != null ? _screen.GetComponent<ShowDescCtr>() : null;
        // While a desc screen is open, "open desc" refreshes its text instead of replacing it;
        // "open desc" with no text throws on words[1].
        if (words[0] == "desc" && desc != null)
        {
            desc.Refresh(words[1]);
            return;
        }
        if (_screen != null)
        {
            // The old screen is gone before the new one is built, so a command that then fails
            // leaves no screen open.
            GameObject.Destroy(_screen);
        }
        Component screen;
        switch (words[0])
        {
            case "cardequip":
                // "open cardequip 2 1005" shows card 1005 of line-up 2; OpenCardEquip picks which
                // kind of line-up.
                screen = OpenCardEquip(int.Parse(args[0]), int.Parse(args[1]));
                break;
            case "fenjie":
                // Only equips that no line-up uses are offered for melting.
                screen = EquipFenjieCtrl.Show(null, EquipSystem.GetInstance().getCanMeltEquips(), true);
                break;
            case "hangup":
                screen = EquipHangUpCtrl.Show();
                break;
            case "kuafu":
                // This prefab has no controller to call, so its own Transform stands in as the
                // returned component.
                screen = (GameObject.Instantiate(Resources.Load("ScenePrefabs/KuaFu/KuaFu_ShouYe")) as GameObject).transform;
                break;
            case "cost":
                CostEquipInfo costEquip = null;
                // With exactly three args, "cost 4,3,10 17 2" costs 10 of material 3 plus 2 equips
                // like peid 17. own counts every owned equip of the same rarity and grade, peid 17
                // included, since the except list is empty. Any other count gives no equip cost,
                // and an unowned peid throws inside the count.
                if (args.Length == 3)
                {
                    EquipModel equip = EquipSystem.GetInstance().GetOwnEquipByPeid(int.Parse(args[1]));
                    int own = EquipSystem.GetInstance().GetOwnEquipExceptList(new System.Collections.Generic.List<EquipModel>())
                        .Count(e => e.rarity == equip.rarity && e.grade == equip.grade);
                    costEquip = new CostEquipInfo(equip, int.Parse(args[2]), own);
                }
                screen = EquipDevelopCostCtrl.Show(null, AwardSystem.GetAwardListByTypeIdAndNum(args[0]), costEquip);
                break;
            case "desc":
                screen = ShowDescCtr.Show(null, 0, words[1], Vector3.zero);
                break;
            case "choose":
                // "choose 5 Long sword" gives id 5 and text "Long sword"; choosing prints that
                // pair.
                string[] item = words[1].Split(' ', 2);
                screen = CommonChooseItemCtrl.Show(null, new IdAndDescItemData(int.Parse(item[0]), item[1]), 0, "Default",
                    data => Console.WriteLine("chosen: " + data.id + " " + data.desc));
                break;
            default:
                // The usage text reaches the user as an error line.
                throw new ArgumentException("screens: cardequip <groupNum> <pcId>, fenjie, hangup, kuafu, cost <awards> [<peid> <need>], desc <text>, choose <id> <text>");
        }
        Transform root = screen.transform;
        // Show may return a component nested inside a frame, so climbing to the topmost parent
        // lets one Destroy remove the frame too.
        while (root.parent != null)
        {
            root = root.parent;
        }
        _screen = root.gameObject;
    }

    /// <summary>
    /// The card of that line-up: KuaFu in its editor's scene, else ShiLi, yuanjun when its editor
    /// shows yuanjun.
    /// </summary>
    static Component OpenCardEquip(int groupNum, int pcId)
    {
        // In the KuaFu editor the card uses that KuaFu line-up; any other scene, None included,
        // uses ShiLi group groupNum. A missing group number throws KeyNotFoundException.
        UI_Config.Scenes scene = SceneManager.GetInstance().CurSceneCmd;
        if (scene == UI_Config.Scenes.KuaFuCardGroupEdit)
        {
            return CardInfoBehaviour.Show(new CardModel(pcId), KuaFuCardSystem.inst.dicKuaFuGroups[groupNum], GroupModelType.KuaFu);
        }
        ShiliGroupModel shili = ShiLiCardSystem.inst.dicShiliGroups[groupNum];
        // The yuanjun group is only chosen inside the ShiLi editor with its yuanjun view on;
        // everywhere else the normal group is used.
        if (scene == UI_Config.Scenes.ShiLiCardGroupEdit && ShiLiCardGroupEditCtrl.inst.isYuanjunView)
        {
            return CardInfoBehaviour.Show(new CardModel(pcId), shili.groupYuanjun, GroupModelType.Yuanjun);
        }
        return CardInfoBehaviour.Show(new CardModel(pcId), shili.groupNormal, GroupModelType.Normal);
    }

    /// <summary>
    /// The line-up editors' scenes get their controller, with the group number and, for ShiLi,
    /// whether it shows the yuanjun group.
    /// </summary>
    void Scene(string[] args)
    {
        // A scene name that is not in the enum throws here, before the old editor is touched.
        UI_Config.Scenes scene = (UI_Config.Scenes)Enum.Parse(typeof(UI_Config.Scenes), args[0]);
        if (_editor != null)
        {
            // The old editor goes for every scene, even one that gets no editor.
            GameObject.Destroy(_editor);
            _editor = null;
        }
        if (scene == UI_Config.Scenes.KuaFuCardGroupEdit)
        {
            // As the KuaFu buttons do: the line-ups are loaded before the editor opens.
            KuaFuCardSystem.inst.RequestKuaFuCards(null, null);
            _editor = new GameObject(args[0]);
            // curGroupNum is set after AddComponent has already run Awake and OnEnable, so only
            // later calls such as Start or the forward see it.
            _editor.AddComponent<KuaFucardGroupEditCtrl>().curGroupNum = int.Parse(args[1]);
        }
        else if (scene == UI_Config.Scenes.ShiLiCardGroupEdit)
        {
            _editor = new GameObject(args[0]);
            ShiLiCardGroupEditCtrl editor = _editor.AddComponent<ShiLiCardGroupEditCtrl>();
            editor.curGroupNum = int.Parse(args[1]);
            // "scene ShiLiCardGroupEdit 3 yuanjun" opens group 3 in the yuanjun view; any other
            // third word, or none, opens the normal view.
            editor.isYuanjunView = args.Length > 2 && args[2] == "yuanjun";
        }
        // Forwarding happens for every scene, after its editor, if any, exists.
        App.Forward(scene);
    }

    /// <summary>
    /// The first active object of that name, depth first from the oldest root.
    /// </summary>
    public static GameObject Find(string name)
    {
        // When names repeat, the first object in depth-first order wins, such as the oldest
        // screen's "slot0".
        return Host.Roots.SelectMany(r => r.GetComponentsInChildren<Transform>(false))
            .Select(t => t.gameObject).FirstOrDefault(go => go.name == name);
    }

    /// <summary>
    /// The active objects as an indented tree, with each label's text and each texture's image.
    /// </summary>
    public static string Show()
    {
        StringBuilder text = new StringBuilder();
        foreach (GameObject root in Host.Roots)
        {
            print(root.transform, 0, text);
        }
        return text.ToString();
    }

    /// <summary>
    /// Only activeSelf is checked, because an inactive object returns at once and its children are
    /// never reached. Each line has two spaces per depth, the name, ": text" for a label, " [name]"
    /// for a loaded texture and " (checked)"; a depth-1 label "levelLabel" showing Lv.3 prints as "
    /// levelLabel: Lv.3".
    /// </summary>
    static void print(Transform tr, int indent, StringBuilder text)
    {
        if (!tr.gameObject.activeSelf)
        {
            return;
        }
        text.Append(' ', indent * 2).Append(tr.gameObject.name);
        UILabel label = tr.GetComponent<UILabel>();
        UITexture texture = tr.GetComponent<UITexture>();
        if (label != null)
        {
            text.Append(": ").Append(label.text);
        }
        if (texture != null && texture.mainTexture != null)
        {
            text.Append(" [").Append(texture.mainTexture.name).Append(']');
        }
        UICheckbox checkbox = tr.GetComponent<UICheckbox>();
        if (checkbox != null && checkbox.isChecked)
        {
            text.Append(" (checked)");
        }
        text.AppendLine();
        foreach (Transform child in tr)
        {
            print(child, indent + 1, text);
        }
    }
}
