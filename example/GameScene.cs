/*
 * Builds the "Game" scene's objects in code, wires them into Game, GameScreen, WinScreen and their
 * number displays, and reads the result back as text for the host. Register only maps the name to
 * Build. Application.LoadLevel destroys every object and then calls Build, so each load replaces
 * all the static fields and both lookup tables. Prefabs are kept inactive, and displays and panels
 * are recorded by name so that Print can list the ones in view. Print finds tiles under Map by
 * their "row,column" names and tells a highlighted tile by its colour.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The host's part: builds the "Game" scene in code, as Unity's scene would hold it, and prints
/// what the screen shows. The objects of the scene last built are kept here for the host.
/// </summary>
public static class GameScene
{
    public static Game Game;
    public static GameScreen Screen;
    public static DelAudio Music;
    public static Camera Camera;
    public static GameObject Map;
    public static EffectAnimation Sparkle;
    /// <summary>
    /// Keyed by the label Print writes before each display's digits; Shown reads the digits under
    /// the display.
    /// </summary>
    static Dictionary<string, MonoBehaviour> numbers;
    /// <summary>
    /// Keyed by the line Print writes while that panel is active.
    /// </summary>
    static Dictionary<string, GameObject> panels;

    public static void Register()
    {
        // Build does not run here; each LoadLevel runs it after destroying every object, so a
        // restart rebuilds everything.
        Engine.Scenes["Game"] = Build;
    }

    static void Build()
    {
        Camera = new GameObject("Main Camera").AddComponent<Camera>();
        // With the camera centred on the origin, world (0, 0) lands at screen (320, 480), the stub
        // screen's centre, which TilePoint relies on.
        Camera.transform.position = new Vector3(0, 0, -10);
        Map = new GameObject("Map");
        // One inactive prefab per character, so Shown can read a clone's name back as its
        // character; "/" serves both Num3's tenth slot and Num4's G slot.
        Dictionary<char, GameObject> digits = "0123456789XG/".ToDictionary(c => c, c => Prefab<SpriteRenderer>(c.ToString()).gameObject);

        Game = new GameObject("Game").AddComponent<Game>();
        Game.m_Map = Map;
        Game.m_PreCircle = Prefab<Circle>("Circle").gameObject;
        Game.m_PreChicken = Prefab<Chicken>("Chicken").gameObject;
        Game.m_PreEagle = Prefab<Eagle>("Eagle").gameObject;
        Game.m_PreHinder = Prefab<Hinder>("Hinder").gameObject;
        Game.m_PreSmallChicken = Prefab<SmallChicken>("SmallChicken").gameObject;
        Game.m_PreWo = Prefab<IdleObject>("Wo").gameObject;
        Game.m_PreGold = Prefab<Gold>("Gold").gameObject;
        Game.m_PreClip = Prefab<Clip>("Clip").gameObject;
        Fox fox = Prefab<Fox>("Fox");
        // The stun effect is wired onto the Fox prefab itself, so every fox cloned from it carries
        // the same effect prefab.
        fox.StunEffectPrefab = Prefab<SpriteRenderer>("Stun").gameObject;
        Game.m_PreFox = fox.gameObject;

        numbers = new Dictionary<string, MonoBehaviour>();
        // The item counters sit in a row along the bottom, 1.2 apart; level and chicks sit at the
        // top.
        Game.m_NumHinder = Number<Num>("stone", digits, -2.4f, -4.2f);
        Game.m_NumClearHinder = Number<Num>("clear", digits, -1.2f, -4.2f);
        Game.m_NumClip = Number<Num>("trap", digits, 0f, -4.2f);
        Game.m_NumLightning = Number<Num>("lightning", digits, 1.2f, -4.2f);
        Game.m_NumFast = Number<Num>("fast", digits, 2.4f, -4.2f);
        Game.m_Num2Level = Number<Num2>("level", digits, 2.4f, 4.2f);
        Game.m_Num3 = Number<Num3>("chicks", digits, -2.4f, 4.2f);
        Game.m_Coming = new GameObject("Coming").AddComponent<Image>();
        Game.m_ImgBuffFast = new GameObject("BuffFast").AddComponent<Image>();
        Game.m_ImgRound1 = new GameObject("Round1").AddComponent<Image>();
        Game.m_ImgRound2 = new GameObject("Round2").AddComponent<Image>();

        Screen = new GameObject("GameScreen").AddComponent<GameScreen>();
        // Game is given the screen's GameObject, not the GameScreen component.
        Game.m_GameScreen = Screen.gameObject;
        panels = new Dictionary<string, GameObject>();
        Screen.m_PauseScreen = Panel("pause");
        // The order must match ShowOverScreen's index: 0 too few chicks, 1 no move left, 2 trap.
        Screen.m_OverScreens = new[] { Panel("over: too few chicks left"), Panel("over: no move left"), Panel("over: caught in a trap") };
        Screen.m_BuyScreen = Panel("buy");
        Screen.m_UseCZ = Panel("tip: clear");
        Screen.m_UseClip = Panel("tip: trap");
        Screen.m_HinderSelect = Panel("mode: stone");
        Screen.m_ClearHinderSelect = Panel("mode: clear");
        Screen.m_ClipSelect = Panel("mode: trap");
        Screen.m_FastSelect = Panel("mode: fast");
        Screen.m_NumGold = Number<Num>("gold", digits, 0f, 4.2f);
        GameObject win = Panel("win");
        Screen.m_WinScreen = win.AddComponent<WinScreen>();
        // These two displays are children of the win panel, so Print lists them only while that
        // panel is active.
        Screen.m_WinScreen.m_HelpNum = Number<Num4>("win: rescued", digits, 0f, 1f, win);
        Screen.m_WinScreen.m_GlodNum = Number<Num4>("win: gold", digits, 0f, 0f, win);
        Screen.m_WinScreen.m_ImageSelect = new GameObject("Select").AddComponent<Image>();
        Screen.m_WinScreen.m_ImageSelect.transform.SetParent(win.transform);

        GameObject music = new GameObject("Music");
        Music = music.AddComponent<DelAudio>();
        // The AudioSource shares the Music object with DelAudio; Print reads its isPlaying flag.
        Music.m_Music = music.AddComponent<AudioSource>();

        GameObject sparkle = new GameObject("Sparkle");
        sparkle.transform.position = new Vector3(3.28f, 2.34f, -2);
        sparkle.AddComponent<SpriteRenderer>();
        Sparkle = sparkle.AddComponent<EffectAnimation>();
    }

    /// <summary>An inactive prefab: a SpriteRenderer and the piece's own component.</summary>
    static T Prefab<T>(string name) where T : Component
    {
        GameObject go = new GameObject(name);
        // Set inactive before any component is added, so the frame loop never runs Start or Update
        // on the prefab itself.
        go.SetActive(false);
        go.AddComponent<SpriteRenderer>();
        // GetComponent comes first so that for T = SpriteRenderer the renderer just added is
        // returned instead of a second one being added.
        return go.GetComponent<T>() ?? go.AddComponent<T>();
    }

    static GameObject Panel(string name)
    {
        GameObject go = new GameObject(name);
        go.SetActive(false);
        // A repeated name would replace the earlier panel in the table.
        panels[name] = go;
        return go;
    }

    /// <summary>
    /// A number display with every digit prefab wired: m_NumN and AltDigitPrefabN to N, m_NumX to
    /// X, m_NumG to G (to "/" in Num4) and Num3's m_Num10 to "/".
    /// </summary>
    static T Number<T>(string name, Dictionary<char, GameObject> digits, float x, float y, GameObject parent = null) where T : MonoBehaviour
    {
        GameObject go = new GameObject(name);
        go.transform.position = new Vector3(x, y, -1);
        go.transform.SetParent(parent?.transform);
        T number = go.AddComponent<T>();
        // Only public fields are visited, so the private lists a display builds in Start are left
        // alone.
        foreach (FieldInfo field in typeof(T).GetFields())
        {
            // For example, "m_Num7" gives "7", "AltDigitPrefab3" gives "3", "m_NumX" gives "X",
            // "m_NumWidth" gives "Width" and Num3's "m_Num10" gives "10".
            string key = field.Name.Replace("m_Num", "").Replace("AltDigitPrefab", "");
            if (key == "Width")
            {
                // 0.3 is the gap between digits.
                field.SetValue(number, 0.3f);
            }
            else if (field.FieldType == typeof(GameObject))
            {
                // Any other key takes its first character; a key that is not in digits throws
                // KeyNotFoundException.
                field.SetValue(number, digits[key == "10" || (key == "G" && number is Num4) ? '/' : key[0]]);
            }
        }
        numbers[name] = number;
        return number;
    }

    /// <summary>The screen position of the tile at column x, row y.</summary>
    public static Vector3 TilePoint(int x, int y)
    {
        // The stub camera maps one world unit to 96 pixels (960 / 10), so a tile at world (1, 2)
        // gives screen (416, 672).
        return Camera.WorldToScreenPoint(Tile(x, y).position);
    }

    public static Transform Tile(int x, int y)
    {
        // Tiles are named row first, so column 3, row 5 is "5,3". This is a linear scan, and First
        // throws InvalidOperationException when no tile has that name.
        return Enumerable.Range(0, Map.transform.childCount).Select(Map.transform.GetChild).First(t => t.name == y + "," + x);
    }

    /// <summary>Whether the tile at column x, row y is highlighted as a move for the hen.</summary>
    public static bool Lit(int x, int y)
    {
        // Circle.SetColor gives a lit tile red 0.6 and a plain tile red 1, so red below 1 means
        // lit.
        return Tile(x, y).GetComponent<SpriteRenderer>().color.r < 1;
    }

    /// <summary>What a number display shows, read from the digit objects under it.</summary>
    public static string Shown(string name)
    {
        Transform t = numbers[name].transform;
        // Children are read in the order SetText made them, so digits named "X" and "3" give "X3".
        return string.Concat(Enumerable.Range(0, t.childCount).Select(i => t.GetChild(i).name.Replace("(Clone)", "")));
    }

    /// <summary>
    /// The board, row 8 at the top and even rows half a cell right, each cell showing its pieces
    /// (up to two); then the numbers, the panels and tips that are up, and the music.
    /// </summary>
    public static string Print()
    {
        // Tiles are left out. The stable sort by Rank puts the hen first, then hunters, chicks,
        // other pieces and stones, so a cell's two shown symbols are its highest ranked.
        BaseObject[] pieces = Object.FindObjectsOfType<BaseObject>().Where(p => !(p is Circle)).OrderBy(Rank).ToArray();
        StringBuilder text = new StringBuilder("    0 1 2 3 4 5 6 7 8\n");
        for (int y = 8; y >= 0; y--)
        {
            // Even rows get one more space, which shifts them half a cell right.
            text.Append(y).Append(y % 2 == 0 ? "   " : "  ");
            for (int x = 0; x < 9; x++)
            {
                string cell = string.Concat(pieces.Where(p => p.GetX() == x && p.GetY() == y).Select(Symbol).Take(2));
                if (cell == "")
                {
                    // An empty cell shows "*" when its tile is lit, otherwise ".".
                    cell = Lit(x, y) ? "*" : ".";
                }
                // One-symbol cells are padded so every cell is two characters wide.
                text.Append(cell.PadRight(2));
            }
            text.Append('\n');
        }
        // Only displays with no parent, or whose parent is active, are printed as "label digits",
        // two spaces apart.
        text.Append(string.Join("  ", numbers.Keys.Where(k => numbers[k].transform.parent == null || numbers[k].transform.parent.gameObject.activeSelf).Select(k => k + " " + Shown(k)))).Append('\n');
        foreach (string panel in panels.Keys.Where(p => panels[p].activeSelf))
        {
            text.Append(panel).Append('\n');
        }
        text.Append("music ").Append(Music.m_Music.isPlaying ? "on" : "off").Append('\n');
        return text.ToString();
    }

    /// <summary>
    /// Ranks: hen 0, eagle or fox 1, chick 2, traps, gold and any other piece 3, stone 4.
    /// </summary>
    static int Rank(BaseObject p) => p is Chicken ? 0 : p is Eagle || p is Fox ? 1 : p is SmallChicken ? 2 : p is Hinder ? 4 : 3;

    static string Symbol(BaseObject p)
    {
        switch (p)
        {
            case Chicken _: return "H";
            // A hunter prints lower case while its hold count is above 0.
            case Eagle e: return e.GetHoldCount() > 0 ? "e" : "E";
            case Fox f: return f.GetHoldCount() > 0 ? "f" : "F";
            // "o" for a chick that follows the hen, "c" for one that does not.
            case SmallChicken c: return c.IsFollow ? "o" : "c";
            case Hinder _: return "#";
            case Clip _: return "^";
            case Gold _: return "$";
            default: return "N";
        }
    }
}
