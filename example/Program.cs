// The start: it plays the Unity host's part for the scripts of src/. It builds each scene in code as
// its scene file would hold it (blank placeholders, no art), runs frames and turns typed commands
// into the pointer, presses, UI clicks and contacts that the engine would hand the scripts.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

// With no argument the host starts on the main menu. A name that is not registered in the static
// constructor gives index -1, and the build lookup in Engine.Load then throws.
Host.Start(args.Length > 0 ? args[0] : "Main Menu");
string line;
// Console.ReadLine returns null at end of input, so the host runs one command per line until the
// input closes.
while ((line = Console.ReadLine()) != null)
{
    Host.Do(line);
}

public static class Host
{
    /// <summary>
    /// The order fixes each kind's shop value (i + 1), its price (10 per step) and its template
    /// name (kind + "Wall"). For example, Iron at index 4 gets value 5 and price 50.
    /// </summary>
    static readonly string[] wallKinds = { "Bamboo", "Plywood", "Brick", "HollowBlock", "Iron", "IronRoof", "BrickRoof", "WoodenRoof" };

    /// <summary>
    /// Registration order is the build index: Main Menu 0, Stage 1 1, "2" 2.
    /// SceneManager.LoadScene(int) uses these indexes.
    /// </summary>
    static Host()
    {
        Engine.Register("Main Menu", MainMenuScene);
        Engine.Register("Stage 1", Stage1Scene);
        Engine.Register("2", SlingshotScene);
    }

    public static void Start(string sceneName)
    {
        Engine.Load(sceneName);
        // This first frame runs Start on every active script before any command arrives.
        Engine.Frame();
    }

    /// <summary>Runs one typed command.</summary>
    public static void Do(string line)
    {
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // Only a "button" command counts as a pointer on the UI. A script asking
        // EventSystem.IsPointerOverGameObject during a plain click sees false, and during a shop
        // button sees true.
        EventSystem.pointerOnUI = words.FirstOrDefault() == "button";
        switch (words.FirstOrDefault())
        {
            // The button case sends the method name to every script on the named object, then runs
            // a pressed frame, because a UI click also presses the mouse. If the object is missing
            // or inactive, Find prints a line, no case matches, and no frame runs.
            case "button" when Find(words[1]) is GameObject button:
                button.SendMessage(words[2]);
                Engine.Frame(true);
                break;
            case "mouse":
                Input.mousePosition = new Vector3(Number(words[1]), Number(words[2]), 0);
                break;
            case "click":
                var pressed = words.Length > 1 ? Find(words[1]) : null;
                // A bare "click" runs a pressed frame with no object message, for placing at the
                // pointer. "click X" first sends OnMouseDown to X. If X is not found, nothing runs
                // at all.
                if (words.Length == 1 || pressed != null)
                {
                    pressed?.SendMessage("OnMouseDown");
                    Engine.Frame(true);
                }
                break;
            case "drag" when Find(words[1]) is GameObject held:
                // The pointer moves before OnMouseDrag, so the script reads the new position. The
                // frame that follows carries no press.
                Input.mousePosition = new Vector3(Number(words[2]), Number(words[3]), 0);
                held.SendMessage("OnMouseDrag");
                Engine.Frame();
                break;
            case "release" when Find(words[1]) is GameObject released:
                released.SendMessage("OnMouseUp");
                Engine.Frame();
                break;
            case "hit" when Find(words[1]) is GameObject a && Find(words[2]) is GameObject b:
                // Each side gets the other object and an opposite relative velocity along x: "hit
                // A B 6" gives A (6, 0) and B (-6, 0). No frame runs, so any Destroy this causes
                // takes effect only at a later wait or click.
                a.SendMessage("OnCollisionEnter2D", new Collision2D(b, new Vector2(Number(words[3]), 0)));
                b.SendMessage("OnCollisionEnter2D", new Collision2D(a, new Vector2(-Number(words[3]), 0)));
                break;
            // Wind starts hidden, and Find sees only active objects, so this does nothing until a
            // script activates Wind. The collider passed is the first Collider2D-derived
            // component, or null if the object has none.
            case "wind" when Find(words[1]) is GameObject blown && Find("Wind") is GameObject wind:
                wind.SendMessage("OnTriggerStay2D", blown.GetComponent<Collider2D>());
                break;
            case "wait":
                // The limit is parsed again on every pass, and the frames number ceil(seconds ×
                // 64). For example, "wait 0.1" runs 7 frames (0.1 × 64 = 6.4).
                for (float t = 0; t < Number(words[1]); t += Engine.frameTime)
                {
                    Engine.Frame();
                }
                break;
            case "show":
                Show();
                break;
        }
    }

    static float Number(string word)
    {
        // The invariant culture makes "0.5" parse the same in every locale. A malformed word
        // throws FormatException.
        return float.Parse(word, CultureInfo.InvariantCulture);
    }

    static GameObject Find(string name)
    {
        var found = GameObject.Find(name);
        if (found == null)
        {
            // The message makes a mistyped or hidden object visible. The command that asked for it
            // then does nothing.
            Console.WriteLine("No active object is named " + name);
        }
        return found;
    }

    static void Show()
    {
        Console.WriteLine("Scene: " + SceneManager.GetActiveScene().name);
        foreach (var g in Engine.Active())
        {
            // Transform is always component 0, so Skip(1) drops it; its position is printed on its
            // own.
            Console.WriteLine(g.name + " " + g.transform.position + string.Concat(g.GetComponents<Component>().Skip(1).Select(Values)));
        }
        Engine.GUI();
    }

    static string Values(Component c)
    {
        // Only public instance fields of simple types appear, so properties and object references
        // are left out.
        var members = c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance)
            .Select(f => (f.Name, value: f.GetValue(c)))
            .Where(v => v.value is float or int or bool or string or Vector2 or Vector3 or Enum)
            .Select(v => v.Name + "=" + v.value);
        if (c is Animator animator)
        {
            // An Animator has no such fields, so its bools replace the field list.
            members = animator.bools.Select(b => b.Key + "=" + b.Value);
        }
        return " " + c.GetType().Name + "{" + string.Join(" ", members) + "}";
    }

    static GameObject Add(string name, float x = 0, float y = 0, float z = 0)
    {
        var g = new GameObject(name);
        g.transform.position = new Vector3(x, y, z);
        return g;
    }

    /// <summary>
    /// The object is in the scene but inactive, so Find, tag searches and frames skip it until a
    /// script calls SetActive(true).
    /// </summary>
    static GameObject Hidden(string name)
    {
        var g = new GameObject(name);
        g.SetActive(false);
        return g;
    }

    static void MainMenuScene()
    {
        var menu = Add("MainMenu").AddComponent<MainMenu>();
        menu.MainOption = Add("Options");
        menu.aboutOption = Hidden("About");
    }

    static void Stage1Scene()
    {
        var manager = Add("GameManager").AddComponent<GameManager>();
        manager.playerCurrency = 100;
        // One WallBreak template is shared as the destroyed effect of every wall kind.
        var wallBreak = Engine.Template("WallBreak");
        manager.wallList = new GameObject[wallKinds.Length];
        for (int i = 0; i < wallKinds.Length; i++)
        {
            var button = Add(wallKinds[i]).AddComponent<WallPrices>();
            button._GameManager = manager;
            button.choosenValue = i + 1;
            button.choosenPrice = 10 * (i + 1);
            // Templates stay out of the scene list, so this tagged original is never returned by a
            // tag search. Only Instantiate copies, which take over the tag, count as placed walls.
            var wall = Engine.Template(wallKinds[i] + "Wall");
            wall.tag = "Walls";
            var walls = wall.AddComponent<Walls>();
            // Every kind starts with the same health, 10; only wallStrength and price grow with
            // the index.
            walls.health = 10;
            walls.wallStrength = i + 1;
            walls.price = button.choosenPrice;
            walls.destroyedEffect = wallBreak;
            wall.AddComponent<Rigidbody2D>();
            wall.AddComponent<BoxCollider2D>();
            manager.wallList[i] = wall;
        }
        // Mass goes to the Rigidbody2D, where AddForce divides by it. A Rock (mass 2) therefore
        // gains half a Branch's velocity from the same force.
        manager.flyingObj = new[] { Debris("Branch", 1, 3), Debris("Rock", 2, 5) };
        manager.flyingObjSpawnPoints = new[] { Add("SpawnPoint1", -8, 3).transform, Add("SpawnPoint2", 0, 4).transform, Add("SpawnPoint3", 8, 3).transform };
        manager.Money = Add("Money").AddComponent<Text>();
        manager._moveAwayHUD = Add("HUD").AddComponent<moveAwayHUD>();
        manager._moveAwayHUD._gameManager = manager;
        manager._moveAwayHUD.gameObject.AddComponent<Animator>();
        manager._background = Add("Background").AddComponent<Background>();
        manager._background._gameManager = manager;
        manager._background.gameObject.AddComponent<Animator>();
        // Wind starts inactive, so "wind" commands find no trigger until the game activates it.
        manager.windGameObject = Hidden("Wind");
        manager.windGameObject.AddComponent<WindSample>()._gameManager = manager;
        var player = Add("Player", 0, -3).AddComponent<Player>();
        player._gameManager = manager;
        player.player = Add("Character", 0, -3);
        player.playerDeathEffect = Engine.Template("PlayerDeath");
        player.gameOverHUD = Hidden("GameOver");
        player.gameObject.AddComponent<Rigidbody2D>();
        player.gameObject.AddComponent<BoxCollider2D>();
        MainCamera();
        Add("EventSystem").AddComponent<EventSystem>();
    }

    static GameObject Debris(string name, float mass, float health)
    {
        var debris = Engine.Template(name);
        debris.tag = "FlyingObj";
        var flyingObj = debris.AddComponent<FlyingObj>();
        flyingObj.health = health;
        flyingObj.destroyedEffect = Engine.Template("DebrisBreak");
        debris.AddComponent<Rigidbody2D>().mass = mass;
        debris.AddComponent<BoxCollider2D>();
        return debris;
    }

    static void SlingshotScene()
    {
        var hook = Add("Hook").AddComponent<Rigidbody2D>();
        hook.isKinematic = true;
        // Ball2 is built first and hidden, so Ball can hold it as nextBall. Ball2 itself has no
        // next ball.
        var ball2 = Ball("Ball2", hook, null);
        ball2.SetActive(false);
        Ball("Ball", hook, ball2);
        var enemyDeath = Engine.Template("EnemyDeath");
        Add("Enemy1", 6, 0).AddComponent<Enemy>().deathEffect = enemyDeath;
        Add("Enemy2", 8, 0).AddComponent<Enemy>().deathEffect = enemyDeath;
        MainCamera();
    }

    static GameObject Ball(string name, Rigidbody2D hook, GameObject nextBall)
    {
        var g = Add(name);
        var ball = g.AddComponent<Ball>();
        ball.redball = g.AddComponent<Rigidbody2D>();
        ball.hook = hook;
        ball.nextBall = nextBall;
        g.AddComponent<SpringJoint2D>();
        return g;
    }

    static void MainCamera()
    {
        // The z of -10 carries into ScreenToWorldPoint, which adds the screen point's z to the
        // camera's z.
        var g = Add("Camera", 0, 0, -10);
        g.tag = "MainCamera";
        var camera = g.AddComponent<Camera>();
        // With the default orthographicSize 5, one pixel is 10/600 world units, measured from the
        // screen centre (400, 300). For example, mouse (500, 400) maps to world (1.667, 1.667).
        camera.pixelWidth = 800;
        camera.pixelHeight = 600;
        g.AddComponent<MouseCurrentLocation>();
    }
}
