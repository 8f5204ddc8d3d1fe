// The example program: it does the host's part for the game's scripts on the stand-ins in stubs/. It
// registers the scenes, loads scene 0 and runs the frame loop at 60 frames a second, reading a
// player's input from standard input, one command a line (README.md lists them).
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Host
{
    public static void Main(string[] args)
    {
        Start(args.Length > 0 ? args[0] : "playerprefs.txt");
        string line;
        while (!Application.quitRequested && (line = Console.ReadLine()) != null)
            Run(line);
        // Closing the game saves PlayerPrefs, as quitting does.
        PlayerPrefs.Save();
    }

    /// <summary>A fresh engine with its PlayerPrefs file, in the menu.</summary>
    public static void Start(string prefsPath)
    {
        Engine.Reset();
        PlayerPrefs.path = prefsPath;
        Scenes.Register();
        SceneManager.LoadScene(0);
        Engine.Frame();
    }

    public static void Run(string line)
    {
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        float Number(int i) => float.Parse(words[i], CultureInfo.InvariantCulture);
        try
        {
            switch (words.FirstOrDefault())
            {
                case "click": Click(words[1]); break;
                case "press": Touch(Number(1), Number(2), true, false); break;
                case "move": Touch(Number(1), Number(2), false, false); break;
                case "release": Touch(Input.mousePosition.x, Input.mousePosition.y, false, true); break;
                case "hit": Hit(words[1], words[2]); break;
                case "wait": Wait(Number(1)); break;
                case "show": Console.Write(Show()); break;
                case null: break;
                default: Console.WriteLine("commands: click NAME, press X Y, move X Y, release, hit A B, wait S, show"); break;
            }
        }
        catch (Exception e)
        {
            Console.WriteLine(e.Message);
        }
    }

    public static void Click(string name)
    {
        var button = Engine.Find(name)?.GetComponent<Button>() ?? throw new InvalidOperationException("no active button " + name);
        // An image drawn over the button, such as a level's lock, takes the touch.
        if (button.transform.Cast<Transform>().Any(c => c.gameObject.activeSelf && c.GetComponent<Image>()))
            throw new InvalidOperationException(name + " is locked");
        button.onClick.Invoke();
        Engine.Frame();
    }

    /// <summary>The finger at screen pixels x y for one frame, going down or coming up.</summary>
    public static void Touch(float x, float y, bool down, bool up)
    {
        Input.mousePosition = new Vector3(x, y);
        Input.buttonDown = down;
        Input.buttonUp = up;
        Engine.Frame();
        Input.buttonDown = Input.buttonUp = false;
    }

    /// <summary>A and B touch, as the physics would report it; a solid contact turns bodies back.</summary>
    public static void Hit(string a, string b) => Hit(Get(a), Get(b));

    public static void Hit(GameObject first, GameObject second)
    {
        bool trigger = new[] { first, second }.Any(g => g.GetComponent<Collider2D>()?.isTrigger == true);
        Contact(first, second, trigger);
        Contact(second, first, trigger);
        if (!trigger)
            foreach (var body in new[] { first, second }.Select(g => g.GetComponent<Rigidbody2D>()).Where(body => body))
                body.velocity = -body.velocity;
        Engine.Frame();
    }

    static GameObject Get(string name) => Engine.Find(name) ?? throw new InvalidOperationException("no active object " + name);

    static void Contact(GameObject self, GameObject other, bool trigger)
    {
        if (trigger)
            self.SendMessage("OnTriggerEnter2D", other.GetComponent<Collider2D>());
        else
            self.SendMessage("OnCollisionEnter2D", new Collision2D { gameObject = other });
    }

    public static void Wait(float seconds)
    {
        for (int i = 0; i < Math.Round(seconds * 60); i++)
            Engine.Frame();
    }

    /// <summary>The loaded scene, then each active object under its parent, with what it shows.</summary>
    public static string Show()
    {
        var text = new StringBuilder("scene " + Engine.LoadedScene + "\n");
        foreach (var root in Engine.Roots)
            Describe(root, "", text);
        return text.ToString();
    }

    static void Describe(GameObject g, string indent, StringBuilder text)
    {
        if (!g.activeSelf)
            return;
        text.Append(indent + g.name);
        if (g.GetComponent<Text>() is Text label)
            text.Append(" \"" + label.text + "\"");
        if (g.GetComponent<Image>() is Image image)
            text.Append(" alpha " + image.color.a.ToString(CultureInfo.InvariantCulture));
        if (g.GetComponent<Animation>()?.lastPlayed is string clip)
            text.Append(" [played " + clip + "]");
        text.AppendLine();
        foreach (Transform child in g.transform)
            Describe(child.gameObject, indent + "  ", text);
    }
}
