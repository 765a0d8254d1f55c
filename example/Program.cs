// Does the engine's part as host: builds the level, then runs each typed line and prints what the screen shows.
using UnityEngine;
using UnityEngine.UI;

// The level is built before the first prompt, so its Start has already run and the first screen
// shows the craft at rest with nothing shown but the bar, the smoke and the running time.
var level = new Level();
Console.WriteLine(level.Screen());
string line;
// The loop stops at end of input, or after a command whose handler calls Application.Quit, because
// that call only raises the quitCalled flag.
while (!Application.quitCalled && (line = Console.ReadLine()) != null)
    Console.WriteLine(level.Command(line));

public class Level
{
    public readonly GameObject craft = new("Craft"), yourScoreIs = new("YourScoreIs"), restart = new("Restart"),
        resume = new("Resume"), off = new("Off"), scoreCounter = new("Score"), finish = new("Finish");
    public readonly PhysicsForPlayer physics;
    public readonly PlayerManager manager;

    /// <summary>
    /// Time and Application keep their state in static fields, so each new Level resets them;
    /// otherwise a pause or quit left by an earlier level would carry over.
    /// </summary>
    public Level()
    {
        Time.timeScale = 1;
        Application.quitCalled = false;
        physics = craft.AddComponent<PhysicsForPlayer>();
        manager = craft.AddComponent<PlayerManager>();
        physics.rb = manager.rb = craft.AddComponent<Rigidbody2D>();
        physics.smoke = craft.AddComponent<ParticleSystem>();
        physics.forceSlider = new GameObject("ForceBar").AddComponent<Slider>();
        physics.restartButton = restart.AddComponent<Button>();
        scoreCounter.AddComponent<Text>();
        manager.yourScoreIs = yourScoreIs;
        manager.restartButton = restart;
        manager.resumeButton = resume;
        manager.offButton = off;
        manager.scoreCounter = scoreCounter;
        manager.playerCode = physics;
        manager.finnish = finish;
        // Start is sent only after every reference above is wired, so the scripts' Start finds its
        // fields set.
        craft.SendMessage("Start");
    }

    // One frame: Update, then, while time runs, FixedUpdate and the physics step.
    public void Frame()
    {
        craft.SendMessage("Update");
        if (Time.timeScale > 0)
        {
            craft.SendMessage("FixedUpdate");
            // The stub Rigidbody2D only changes velocity, so the host moves the craft: at 0.02
            // seconds a frame, a velocity of (0, 1) adds 0.02 to y.
            craft.transform.position += physics.rb.velocity * Time.deltaTime;
        }
        // Only the pressed set is cleared, so a key-down lasts exactly one frame, while held keys
        // stay down until Command has run all its frames.
        Input.pressed.Clear();
    }

    // Runs one typed line ("WD 20", "- 5", "escape", "restart", "resume", "off", "hit NAME") and returns the screen.
    public string Command(string line)
    {
        var word = line.Split(' ')[0];
        // For "WD 20" the word is "WD" and the rest is "20"; for "hit Finish" the rest is the name
        // given to the new object.
        var rest = line[word.Length..].Trim();
        switch (word)
        {
            case "escape": Input.pressed.Add(KeyCode.Escape); Frame(); break;
            case "restart": Click(restart, manager.restartPress); break;
            case "resume": Click(resume, manager.resumePress); break;
            case "off": Click(off, manager.offPress); break;
            case "hit": craft.SendMessage("OnTriggerEnter2D", new GameObject(rest).AddComponent<Collider2D>()); break;
            default:
                // Only the letters W, A, S and D in the word become held keys, so "- 5" or
                // "escape" holds nothing.
                Input.held.UnionWith(word.Where("WASD".Contains).Select(key => Enum.Parse<KeyCode>(key.ToString())));
                // A count that is missing, not a number, zero or negative runs no frame, so the
                // command only returns the screen.
                for (int frames = int.TryParse(rest, out var count) ? count : 0; frames > 0; frames--)
                    Frame();
                Input.held.Clear();
                break;
        }
        return Screen();
    }

    /// <summary>
    /// A hidden button does nothing when clicked, so "off" outside the pause menu is ignored.
    /// </summary>
    static void Click(GameObject button, Action press)
    {
        if (button.activeSelf)
            press();
    }

    public string Screen()
    {
        // The order here fixes the order of names on the screen, and the score counter shows its
        // text, not its name.
        var shown = new[] { yourScoreIs, scoreCounter, restart, resume, off }.Where(shownObject => shownObject.activeSelf)
            .Select(shownObject => shownObject == scoreCounter ? "Score:" + scoreCounter.GetComponent<Text>().text : shownObject.name);
        return $"pos {craft.transform.position} vel {physics.rb.velocity} bar {physics.forceSlider.value}/{physics.forceSlider.maxValue}"
            + $" smoke {(physics.smoke.isPlaying ? "on" : "off")} time {(Time.timeScale > 0 ? "runs" : "stopped")} shown: {string.Join(" ", shown)}";
    }
}
