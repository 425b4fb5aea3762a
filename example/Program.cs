// The example: does the engine's part for a round of the game, played from commands read one a
// line from standard input (see README). What the engine and the stand-ins log is printed as it happens.
using System;
using System.Globalization;
using UnityEngine;

// The builder must be registered before the load. The one frame that follows gives each behaviour
// built by the level its Start before the first command is read.
GamePlayScene.Register();
Player.LoadLevel("GamePlay");
GamePlayScene.Wait(GamePlayScene.FrameTime);
string line;
// Stops at end of input or at a line that is just quit; blank lines give no words and are skipped.
while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
{
    string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    if (words.Length > 0 && !Run(words))
    {
        Console.WriteLine("Can't read: " + line);
    }
}
Player.Quit();

static bool Run(string[] words)
{
    float x = 0.0f, y = 0.0f;
    // point holds only for exactly three words whose last two parse as numbers, so "tap 0 3" gives
    // x 0, y 3. x and y start at 0 because && may skip the parses.
    bool point = words.Length == 3 && Number(words[1], out x) && Number(words[2], out y);
    switch (words[0])
    {
        case "down" when point:
            Player.MouseDown(new Vector3(x, y, 0.0f));
            break;
        case "up" when point:
            Player.MouseUp(new Vector3(x, y, 0.0f));
            break;
        case "tap" when point:
            GamePlayScene.Tap(x, y);
            return true;
        // Enum.TryParse is case-sensitive and also accepts a number, even one that KeyCode doesn't
        // name.
        case "key" when words.Length == 2 && Enum.TryParse(words[1], out KeyCode key):
            Player.Key(key);
            break;
        case "wait" when words.Length == 2 && Number(words[1], out float seconds):
            GamePlayScene.Wait(seconds);
            return true;
        case "enter":
        case "exit":
            return Contact(words);
        case "show":
            Show();
            return true;
        default:
            return false;
    }
    // down, up and key get one frame here so that Update can read the input before Frame resets
    // it; tap and wait run their own frames and return above.
    GamePlayScene.Wait(GamePlayScene.FrameTime);
    return true;
}

static bool Number(string word, out float value)
{
    // With the invariant culture the decimal point is '.', whatever the machine's locale.
    return float.TryParse(word, NumberStyles.Float, CultureInfo.InvariantCulture, out value);
}

// enter cup N FISH, exit cup N FISH, enter fall FISH: stand in for the physics engine.
static bool Contact(string[] words)
{
    GameObject trigger = null;
    // Cups are numbered from 1, as in Show, so "enter cup 2 Fish3" uses bowls[1]. A destroyed bowl
    // converts to false and the command is refused.
    if (words.Length == 4 && words[1] == "cup" && int.TryParse(words[2], out int n) && n >= 1 && n <= GamePlayScene.bowls.Count && GamePlayScene.bowls[n - 1])
    {
        trigger = GamePlayScene.bowls[n - 1].m_enterTrigger.gameObject;
    }
    else if (words.Length == 3 && words[0] == "enter" && words[1] == "fall")
    {
        trigger = GamePlayScene.Find("FallTrigger");
    }
    // The fish is the last word, looked up by name; only an object tagged Ball is accepted.
    GameObject fish = GamePlayScene.Find(words[^1]);
    if (trigger == null || fish == null || fish.tag != "Ball")
    {
        return false;
    }
    Player.Contact(trigger, words[0] == "enter" ? "OnTriggerEnter2D" : "OnTriggerExit2D", fish);
    return true;
}

static void Show()
{
    foreach (GameObject go in Player.scene)
    {
        TextMesh text = go.GetComponent<TextMesh>();
        Ball ball = go.GetComponent<Ball>();
        if (!go.activeInHierarchy)
        {
            continue;
        }
        // Texts are checked first, so a text under a screen prints as a text and not as a screen.
        if (text != null)
        {
            Console.WriteLine("Text " + go.name + ": " + text.text);
        }
        else if (go.name.Contains("Screen"))
        {
            Console.WriteLine("Screen: " + go.name);
        }
        else if (go.name.StartsWith("Gate"))
        {
            Console.WriteLine(go.name + ": angle " + (int)Math.Round(GamePlayScene.Angle(go)));
        }
        else if (ball != null)
        {
            Color c = go.GetComponent<SpriteRenderer>().color;
            Console.WriteLine(go.name + ": value " + ball.m_value + ", colour (" + c.r + ", " + c.g + ", " + c.b + "), kinematic "
                + go.rigidbody2D.isKinematic + ", parent " + (go.transform.parent == null ? "none" : go.transform.parent.name));
        }
    }
    for (int i = 0; i < GamePlayScene.bowls.Count; i++)
    {
        if (GamePlayScene.bowls[i])
        {
            Console.WriteLine("Bowl " + (i + 1) + ": heading to waypoint " + GamePlayScene.bowls[i].m_pointIndex
                + ", angle " + (int)Math.Round(GamePlayScene.Angle(GamePlayScene.bowls[i].gameObject)));
        }
    }
}
