// The start: plays the engine's part. It loads the game scene, then runs the commands that it
// reads from standard input, one a line, and prints a status line after each (see README.md).
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

// Ties the level's name to Build before that name is loaded.
Host.Register(GameScene.Level, GameScene.Build);
Application.LoadLevel(GameScene.Level);
// One frame after loading gives every enabled script its Start before the first command is read.
Host.Run(Host.step);

string line;
// Reading stops at the end of input or once Host.quitting is set.
while (!Host.quitting && (line = Console.ReadLine()) != null)
{
    // Runs of spaces count as one separator, and a blank line is skipped without printing
    // anything.
    var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    if (words.Length == 0) continue;
    try
    {
        // Run returns null on success, so the status line is printed; otherwise its message is
        // printed in place of the status.
        Console.WriteLine(Run(words) ?? Status());
    }
    catch (Exception e)
    {
        // A bad number, a missing word or an unknown key name ends up here, and reading goes on
        // with the next line.
        Console.WriteLine("cannot run '" + line + "': " + e.Message);
    }
}

// Runs one command; says why when it cannot.
static string Run(string[] w)
{
    // The invariant culture makes "0.5" parse the same under any system locale.
    float Seconds(int i) => float.Parse(w[i], CultureInfo.InvariantCulture);
    GameObject Target() => GameObject.Find(w[1]) ?? throw new ArgumentException("no such object: " + w[1]);
    Collider Nose() => GameObject.Find("NoseTrigger").GetComponent<Collider>();
    switch (w[0])
    {
        case "button":
            Target().SendMessage(w[2]);
            // One frame is run so the message's effects show up in the status.
            Host.Run(Host.step);
            break;
        case "press":
            // The key is held for w[2] seconds: "press Space 0.5" runs 25 frames of 0.02 s before
            // releasing it.
            var key = Enum.Parse<KeyCode>(w[1]);
            Host.Hold(key);
            Host.Run(Seconds(2));
            Host.Release(key);
            break;
        case "touch":
            var area = GameObject.Find("TouchArea");
            area.SendMessage("OnMouseDown");
            Host.Run(Seconds(1));
            area.SendMessage("OnMouseUp");
            break;
        case "swipe":
            // Drags by (w[2], w[3]) over w[4] seconds, and runs those seconds here so the drag has
            // played out before the status is printed.
            EasyTouch.Drag(Target(), new Vector2(Seconds(2), Seconds(3)), Seconds(4));
            Host.Run(Seconds(4));
            break;
        case "hit":
            // Hands the target the board's nose collider as OnTriggerEnter without running a
            // frame.
            Target().SendMessage("OnTriggerEnter", Nose());
            break;
        case "rest":
            Host.Rest(GameObject.Find("F1"), new Collision { gameObject = Target(), contacts = new[] { new ContactPoint { thisCollider = Nose() } } }, Seconds(2));
            break;
        case "wait":
            Host.Run(Seconds(1));
            break;
        default:
            return "unknown command: " + w[0];
    }
    return null;
}

// Game time, the board, the camera, the texts and the open panels.
static string Status()
{
    var board = GameObject.Find("F1");
    var ui = UIManager.Instance;
    string Text(string name) => GameObject.Find(name)?.GetComponent<UnityEngine.UI.Text>().text;
    // Without a board, as when no level or some other level is loaded, only the time and the level
    // name are shown.
    if (board == null) return $"t={Time.time:F2} level={Application.loadedLevelName}: no game scene";
    var body = board.GetComponent<Rigidbody>();
    var panels = new[] { ui.hud, ui.pause, ui.gameOver, ui.help }.Where(p => p.activeSelf).Select(p => p.name);
    return $"t={Time.time:F2} pos={board.transform.position} speed={body.velocity.magnitude:F2} rot={board.transform.eulerAngles}"
        + $" air={board.GetComponent<StuntDetect>().isInAir} score={board.GetComponent<StuntDetect>().score}"
        + $" cam={GameObject.Find("Camera").GetComponent<UnityStandardAssets.Cameras.AutoCam>().turnSpeed}"
        + $" Time=\"{Text("Time")}\" StuntMaf=\"{Text("StuntMaf")}\" hint=\"{ui.info.text}\" panels=[{string.Join(",", panels)}]";
}
