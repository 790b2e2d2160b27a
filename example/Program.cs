// The console start: the server stand-in (its accounts kept in the saves folder), the PlayerPrefs folder, the scene, then one
// command a line from standard input.
using System;
using System.Collections;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public partial class GameScene
{
    /// <summary>
    /// Takes the saves folder from SAVES_DIR, defaulting to "saves", and lets a later "--saves DIR"
    /// pair override it. It starts the server before Build so the scene can be given the server's
    /// URL. Then it runs commands until standard input ends, skipping blank lines and lines
    /// starting with '#', and echoes each command with "&gt; " before its output. Because Do
    /// catches every exception, one failing command never ends the loop, and the server is stopped
    /// only at end of input.
    /// </summary>
    static void Main(string[] args)
    {
        string saves = Environment.GetEnvironmentVariable("SAVES_DIR") ?? "saves";
        // The bound i + 1 < args.Length makes sure a value follows the flag, so a trailing
        // "--saves" with nothing after it is ignored. When the flag appears twice, the last pair
        // wins.
        for (int i = 0; i + 1 < args.Length; i++) if (args[i] == "--saves") saves = args[i + 1];
        // The accounts file path is made absolute here, against the directory the process started
        // in.
        var server = new Stubs.GameServer(Stubs.GameServer.FreePort(), Path.GetFullPath(Path.Combine(saves, "Accounts.json")));
        server.Start();
        Facebook.Unity.FB.SetAccount("1001", "Sam Reed", "Sam", "Reed", "sam@example.com");
        var scene = Build(Path.GetFullPath(saves), server.Url);
        // Build returns the scene inactive, and nothing in it runs until this call.
        scene.root.SetActive(true);
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            line = line.Trim();
            if (line.Length == 0 || line.StartsWith("#")) continue;
            scene.Out("> " + line);
            scene.Do(line);
        }
        server.Stop();
    }

    /// <summary>
    /// Invariant culture makes "0.5" parse with a dot whatever the machine's locale; Click's
    /// argument conversion and Show's number formats use it too.
    /// </summary>
    static readonly CultureInfo Inv = CultureInfo.InvariantCulture;

    /// <summary>Runs one command: wait S, press/release D, click TYPE METHOD [ARG], type TYPE.FIELD[I] TEXT,
    /// toggle TYPE.FIELD[I] | toggle NAME, open NAME, rate RATED|REMIND|DECLINED, show, map.</summary>
    public void Do(string line)
    {
        // Splitting at most in two keeps everything after the first space as one argument. For
        // example "type A.b[0] hello world" gives the command "type" and the rest "A.b[0] hello
        // world", and the type case splits that once more into spec and the text "hello world".
        var w = line.Trim().Split(new[] { ' ' }, 2);
        string rest = w.Length > 1 ? w[1].Trim() : "";
        // Any exception from a command, such as an unparsable number or a throwing invoked method,
        // is logged through Debug.LogException and the next line still runs.
        try
        {
            switch (w[0])
            {
                // A bad number makes float.Parse throw, which the catch below logs.
                case "wait": Engine.Run(float.Parse(rest, Inv)); break;
                case "press": case "release": Press(rest, w[0] == "press"); break;
                // At most three parts, so the last argument may hold spaces; RemoveEmptyEntries
                // drops doubled spaces between words.
                case "click": Click(rest.Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries)); break;
                case "type": var p = rest.Split(new[] { ' ' }, 2); Type(p[0], p.Length > 1 ? p[1] : ""); break;
                case "toggle": Toggle(rest); break;
                case "open": Open(rest); break;
                case "rate": Rate(rest); break;
                case "show": Show(); break;
                case "map": Map(); break;
                default: Out("unknown command: " + w[0]); break;
            }
        }
        catch (Exception e) { Debug.LogException(e); }
    }

    /// <summary>
    /// The direction is matched by enum name, ignoring case. Only arrows on active objects are
    /// found. A press leaves the arrow held until a matching release command.
    /// </summary>
    void Press(string dir, bool down)
    {
        eMovementDirection d;
        if (!Enum.TryParse(dir, true, out d)) { Out("no arrow " + dir); return; }
        var arrow = UnityEngine.Object.FindObjectsOfType<PointerListener>().FirstOrDefault(l => l.Direction == d);
        if (arrow == null) { Out("the " + d + " arrow is not showing"); return; }
        if (down) arrow.OnPointerDown(new PointerEventData()); else arrow.OnPointerUp(new PointerEventData());
    }

    // The active components of that type; where several have a buttonObject, the one whose button is showing.
    Component Target(string typeName)
    {
        // Components are matched by short type name only, so types with the same name in different
        // namespaces are treated alike.
        var all = UnityEngine.Object.FindObjectsOfType<MonoBehaviour>().Where(b => b.GetType().Name == typeName).ToList();
        if (all.Count == 0) { Out("no active " + typeName); return null; }
        // The buttonObject field is looked up on the first match's type. When that type has no
        // such field, or only one component matched, the first match is returned.
        var button = all[0].GetType().GetField("buttonObject");
        if (button == null || all.Count == 1) return all[0];
        var shown = all.FirstOrDefault(b => ((GameObject)button.GetValue(b)).activeInHierarchy);
        if (shown == null) Out("no " + typeName + " button is showing");
        return shown;
    }

    /// <summary>
    /// The steps run in order: usage check, loading panel, target component, method by name and
    /// argument count, button gate, then the call itself. Each failed step prints why and stops the
    /// command.
    /// </summary>
    void Click(string[] a)
    {
        if (a.Length < 2) { Out("click TYPE METHOD [ARG]"); return; }
        if (Covered()) return;
        var c = Target(a[0]);
        if (c == null) return;
        // One argument when ARG was given, none otherwise; only methods with exactly that many
        // parameters qualify.
        int n = a.Length > 2 ? 1 : 0;
        var m = c.GetType().GetMethods().FirstOrDefault(x => x.Name == a[1] && x.GetParameters().Length == n);
        if (m == null) { Out(a[0] + " has no public " + a[1] + " taking " + n + " argument(s)"); return; }
        Selectable gate;
        // The gate key is "TYPE.METHOD", for example "GuiManage.BuyItems", as registered in the
        // gates table when the scene is built.
        if (gates.TryGetValue(a[0] + "." + a[1], out gate) && !gate.interactable) { Out(gate.name + " is not interactable"); return; }
        var pt = n == 1 ? m.GetParameters()[0].ParameterType : null;
        // A string parameter gets ARG unchanged, and any other type is converted with invariant
        // culture, so "3" becomes the int 3 for an int parameter.
        var r = m.Invoke(c, n == 0 ? null : new[] { pt == typeof(string) ? a[2] : Convert.ChangeType(a[2], pt, Inv) });
        // A method returning an enumerator is started as a coroutine on the same component, so its
        // body runs instead of being dropped.
        if (r is IEnumerator e) ((MonoBehaviour)c).StartCoroutine(e);
    }

    /// <summary>
    /// Only click and open check this; press, type and toggle still act while the loading panel is
    /// up.
    /// </summary>
    bool Covered()
    {
        bool covered = NewGridSpawner.instance.loadingPanelObject.activeInHierarchy;
        if (covered) Out("the loading panel covers the screen");
        return covered;
    }

    // Shows the scene's object of that name, as the scene's own buttons do (the menu's Log In and Register, the in-game tabs).
    void Open(string name)
    {
        if (Covered()) return;
        var g = Find(name);
        if (g == null) Out("no object named " + name);
        else g.SetActive(true);
    }

    void Rate(string answer)
    {
        MNDialogResult r;
        // IsDefined rejects numeric text such as "99", which TryParse accepts but which names no
        // answer.
        if (!Enum.TryParse(answer, true, out r) || !Enum.IsDefined(r)) { Out("rate RATED|REMIND|DECLINED"); return; }
        if (!MobileNativeRateUs.Press(r)) Out("no rate dialog is showing");
    }

    // TYPE.FIELD or TYPE.FIELD[I]: the component's field, or that element of it.
    T Field<T>(string spec) where T : class
    {
        // For example "RegisterData.loginField[1]" matches with type RegisterData, field
        // loginField and index 1; the index part is optional.
        var mt = Regex.Match(spec, @"^(\w+)\.(\w+)(?:\[(\d+)\])?$");
        if (!mt.Success) { Out("expected TYPE.FIELD[I]: " + spec); return null; }
        // Inactive objects are included here, unlike Target, so text can be typed into a panel
        // before it is shown.
        var b = UnityEngine.Object.FindObjectsOfType<MonoBehaviour>(true).FirstOrDefault(x => x.GetType().Name == mt.Groups[1].Value);
        var f = b == null ? null : b.GetType().GetField(mt.Groups[2].Value);
        object v = f == null ? null : f.GetValue(b);
        // An index past the end yields null, and an index on a field that is not an array is
        // ignored, leaving the field's own value to be checked.
        if (v is Array arr && mt.Groups[3].Success) { int i = int.Parse(mt.Groups[3].Value); v = i < arr.Length ? arr.GetValue(i) : null; }
        if (!(v is T)) Out("no " + typeof(T).Name + " at " + spec);
        return v as T;
    }

    void Type(string spec, string text)
    {
        var f = Field<InputField>(spec);
        if (f != null) f.text = text;
    }

    void Toggle(string what)
    {
        // A spec with a dot goes through Field. Otherwise the first active toggle whose own object
        // or any ancestor carries that name is taken.
        var t = what.Contains(".") ? Field<Toggle>(what)
            : UnityEngine.Object.FindObjectsOfType<Toggle>().FirstOrDefault(x => Named(x.transform, what));
        // For a dotted spec, Field has already printed why it failed, so only the name form prints
        // here.
        if (t == null) { if (!what.Contains(".")) Out("no toggle showing at " + what); return; }
        // Setting isOn raises the toggle's onValueChanged, so listeners added in the scene, such
        // as the sound and music ones, run as if it had been tapped.
        t.isOn = !t.isOn;
    }

    static bool Named(Transform t, string name)
    {
        for (; t != null; t = t.parent) if (t.name == name) return true;
        return false;
    }

    // Hidden by a popup that waits off screen, or faded out.
    static bool InView(Graphic g)
    {
        // Alpha 0 covers texts made with Faded, which stay invisible until the game raises their
        // alpha.
        if (g.color.a <= 0) return false;
        for (var t = g.transform; t != null; t = t.parent)
            if (t is RectTransform rt && rt.anchoredPosition.y >= 1000) return false;
        return true;
    }

    public void Show()
    {
        // Markup tags are removed and line breaks become " | ", so each text prints on one line.
        foreach (var t in UnityEngine.Object.FindObjectsOfType<Text>().Where(t => t.text.Length > 0 && InView(t)))
            Out(t.name + ": " + Regex.Replace(t.text, "<[^>]*>", "").Replace("\n", " | "));
        foreach (var i in UnityEngine.Object.FindObjectsOfType<Image>().Where(InView))
            Out(i.name + ": fill " + i.fillAmount.ToString("0.00", Inv));
        var pm = PlayerMovement.instance;
        var pd = PlayerData.instance;
        // Texts and images still print when the drill or player data is missing; only the drill
        // line is skipped.
        if (pm == null || pd == null) return;
        bool maze = SpecialPower.isMazeSpecial;
        // In the maze the maze row and column are printed. On the grid, a negative row means the
        // drill is on the surface, so the column comes from its rounded x position instead. {7}
        // adds the "(maze) " prefix.
        Out(string.Format(Inv, "drill: {7}row {0} column {1} fuel {2:0.##} health {3:0.##} cargo {4}/{5} money {6}", maze ? pm.MazecurrentRow : pm.currentRow,
            maze ? pm.MazecurentColom : pm.currentRow < 0 ? Mathf.RoundToInt(pm.transform.position.x) : pm.curentColom, pd.fuelCapacity, pd.totalHealth, pd.totalItemStore, pd.cargoCapacity, MoneyManage.totalMoney, maze ? "(maze) " : ""));
    }

    /// <summary>
    /// One character per mineValue 0 to 26, the same 27 as the mineral sprites and colours the
    /// scene makes: mineValue 0 prints '.', 13 prints 'x'.
    /// </summary>
    const string Content = ".cnmsogaupredxXfF*****SLUMC";

    /// <summary>7 rows above and below the drill: '#' hidden, content letter ('.' none) shown, ' ' dug, 'D' the drill.</summary>
    public void Map()
    {
        var pm = PlayerMovement.instance;
        if (pm == null) { Out("no grid yet"); return; }
        // In the maze, the grid of the current maze level is used; otherwise it is the main grid's
        // row container.
        var grid = SpecialPower.isMazeSpecial ? MazeGridSpawner._instance.gridRowsContainer[specialPowerManage.mazeLevelNo] : NewGridSpawner.instance.gridRowsContainer;
        if (grid.gridRows == null || grid.gridRows.Count == 0) { Out("no grid yet"); return; }
        Vector3 o = grid.transform.position, p = pm.transform.position;
        // One tile per unit, with rows growing downward, so a grid origin at y 0 and a drill at y
        // -5, x 15 give dr 5 and dc 15. The column count comes from the first row.
        int dr = Mathf.RoundToInt(o.y - p.y), dc = Mathf.RoundToInt(p.x - o.x), cols = grid.gridRows[0].tiles == null ? 0 : grid.gridRows[0].tiles.Count;
        // Coin positions are turned into (row, column) the same way as the drill's, so they can be
        // compared cell by cell.
        var coins = UnityEngine.Object.FindObjectsOfType<CoinCollect>().Select(k => (Mathf.RoundToInt(o.y - k.transform.position.y), Mathf.RoundToInt(k.transform.position.x - o.x))).ToList();
        Out("map: # hidden, . empty, c n m s o g a u p r e d ores, x X stone, f F fuel, * gem, S L U M C powers, ' ' dug, D drill, = rock, $ coin; surface: M U T $ B machines");
        // The window runs from dr - 7 to dr + 7, clamped to the grid. On the main grid it may
        // start at -1, the surface line, but in the maze it starts at 0. For example, dr 3 gives
        // rows -1 to 10.
        for (int r = Math.Max(SpecialPower.isMazeSpecial ? 0 : -1, dr - 7); r <= Math.Min(grid.gridRows.Count - 1, dr + 7); r++)
        {
            var sb = new StringBuilder();
            for (int c = 0; c < cols; c++)
            {
                char ch = ' ';
                // The drill wins over a coin, a coin wins over the surface machines, and those win
                // over the tile.
                if (r == dr && c == dc) ch = 'D';
                else if (coins.Contains((r, c))) ch = '$';
                else if (r < 0) ch = Machine(o.x + c);
                else if (grid.gridRows[r] != null && grid.gridRows[r].tiles != null && grid.gridRows[r].tiles[c] != null)
                {
                    var t = grid.gridRows[r].tiles[c];
                    // colorIndex 0 prints '#' and 2 prints ' '. A stone with mineValue above 14
                    // prints '=', any other value is looked up in Content, and a value outside 0
                    // to 26 prints '?'. A maze rim tile (stone, 16) prints '=' and a maze wall
                    // (stone, 13) prints 'x'.
                    ch = t.colorIndex == 0 ? '#' : t.colorIndex == 2 ? ' ' : t.isStone && t.mineValue > 14 ? '=' : t.mineValue >= 0 && t.mineValue < Content.Length ? Content[t.mineValue] : '?';
                }
                sb.Append(ch);
            }
            // The surface line is labelled "surf"; grid rows show their number padded to four
            // characters.
            Out((r < 0 ? "surf" : r.ToString().PadLeft(4)) + " |" + sb + "|");
        }
    }

    // On the surface line, the machines: M mission, U upgrade, T teleport, $ sell, B resource shop.
    static char Machine(float x)
    {
        // Machines match on rounded x. The scene puts them on the surface at columns 3, 7, 24, 11
        // and 19 of a grid whose first tile is at x 0.
        var m = UnityEngine.Object.FindObjectsOfType<MachineTrigger>().FirstOrDefault(t => Mathf.RoundToInt(t.transform.position.x) == Mathf.RoundToInt(x));
        // The enum value indexes the letters. The scene's machines use values 1 to 5, giving M, U,
        // T, $ and B, while '_' marks surface columns with no machine.
        return m == null ? '_' : "_MUT$B"[(int)m.machieneType];
    }
}
