// Plays Unity's part for the game: turns typed lines into taps, animation events, the enemies'
// calls and time, and shows the scene.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Host
{
    /// <summary>
    /// Seconds per simulated frame for "wait". For example, "wait 1.5" gives Math.Round(1.5 / 0.1)
    /// = 15 frames of 0.1 s each.
    /// </summary>
    public const float FrameTime = 0.1f;

    // Carries out one line, then runs a frame as Unity does before the next input; false once the
    // app has quit.
    public static bool Execute(string line)
    {
        // Null separators split on whitespace, and the count of 2 keeps everything after the first
        // word as one argument. So "tap Open Shop" gives command "tap" and argument "Open Shop". A
        // blank line gives no words and an empty command, which falls to the default case.
        string[] words = line.Split((char[])null, 2, StringSplitOptions.RemoveEmptyEntries);
        string command = words.Length > 0 ? words[0] : "";
        // Trim removes any spaces the split leaves at the end of the argument.
        string argument = words.Length > 1 ? words[1].Trim() : null;
        float number = 0;
        // Invariant culture makes "0.5" parse the same under any locale. When parsing fails,
        // hasNumber is false, so the cases that need a number fail their guards and fall to the
        // default message.
        bool hasNumber = argument != null && float.TryParse(argument, NumberStyles.Float, CultureInfo.InvariantCulture, out number);
        switch (command)
        {
            case "tap" when argument != null:
                Tap(argument);
                break;
            case "event" when argument != null:
                Player.instance.gameObject.SendMessage(argument);
                break;
            case "state":
                // The state behaviour is called directly, with an empty AnimatorStateInfo and
                // layer 0, in place of the Animator entering a state.
                Scene.playerState.OnStateEnter(Player.instance.GetComponent<Animator>(), new AnimatorStateInfo(), 0);
                break;
            case "hit" when hasNumber:
                // The cast truncates toward zero, so "hit 7.9" deals 7.
                Player.control.BeatenByEnemy((int)number);
                break;
            case "exp" when hasNumber:
                PlayerInformation.instance.currentExp += number;
                break;
            case "wait" when hasNumber:
                // The frame count is rounded, so a wait under half a frame runs no frames. For
                // example, "wait 0.04" gives 0.4, which rounds to 0.
                for (int i = 0; i < Math.Round(number / FrameTime); i++)
                {
                    Engine.Frame(FrameTime);
                }
                break;
            case "pause":
                Engine.Pause(true);
                break;
            case "resume":
                Engine.Pause(false);
                break;
            case "quit":
                Application.Quit();
                // Quit returns before the closing frame below, and the false ends the input loop.
                return false;
            case "show":
                Show();
                break;
            default:
                Console.WriteLine("Unknown command or missing argument: " + line);
                break;
        }
        // Every line, even an unknown one, ends with a zero-length frame. Time does not move, but
        // objects the command made active get Awake, OnEnable and Start, and every active
        // component gets one Update before the next input.
        Engine.Frame(0);
        return true;
    }

    // A tap reaches the active, interactable Button named so, or whose label reads so.
    static void Tap(string name)
    {
        // Every object in the scene is searched, including inactive ones and prefabs. So a hidden
        // button is reported as hidden rather than missing. Matches keep the scene's creation
        // order.
        var buttons = Engine.objects.Select(go => go.GetComponent<Button>())
            .Where(button => button != null && (button.gameObject.name == name || Shows(button.gameObject, name))).ToList();
        // The first match that is active in the hierarchy and interactable gets the tap, so at
        // most one button is tapped per command.
        Button tapped = buttons.FirstOrDefault(button => button.gameObject.activeInHierarchy && button.interactable);
        if (tapped != null)
        {
            tapped.onClick.Invoke();
        }
        else
        {
            Console.WriteLine(buttons.Count == 0 ? "There is no button " + name : name + " is hidden or not interactable and takes no tap");
        }
    }

    /// <summary>
    /// Checks the object's own Text, then every descendant's Text depth first, whether active or
    /// not. So a label anywhere under a button names that button.
    /// </summary>
    static bool Shows(GameObject go, string name)
    {
        Text text = go.GetComponent<Text>();
        return (text != null && text.text == name)
            || Enumerable.Range(0, go.transform.childCount).Any(i => Shows(go.transform.GetChild(i).gameObject, name));
    }

    static void Show()
    {
        // Only root objects start a walk; Print visits their children itself.
        foreach (GameObject go in Engine.objects.Where(go => go.transform.parent == null))
        {
            Print(go, 0);
        }
        PlayerInformation info = PlayerInformation.instance;
        Animator animator = Player.instance.GetComponent<Animator>();
        Console.WriteLine($"gold {info.gold}, level {info.level}, exp {info.currentExp} of {info.neededExp}, hp {info.hp} of {info.hpMax}, mp {info.mp} of {info.mpMax}, strikingPower {info.strikingPower}");
        Console.WriteLine($"animator: speed {animator.speed}, controller {animator.runtimeAnimatorController?.name}, Attack {animator.GetBool("Attack")}, hp {animator.GetInteger("hp")}, speed {animator.GetFloat("speed")}, Random {animator.GetFloat("Random")}");
        Console.WriteLine($"enemy cap {EnemyMaker.instance.maxNumberOfEnemy}");
        Console.WriteLine("items: " + string.Join(", ", info.totalItems.Select(item => item.itemName)));
        Console.WriteLine("magics: " + string.Join(", ", info.magics.Select(magic => magic.magicName)));
    }

    static void Print(GameObject go, int depth)
    {
        // An inactive object is left out together with all its children, even children that are
        // active themselves.
        if (!go.activeSelf)
        {
            return;
        }
        string line = new string(' ', 2 * depth) + go.name;
        Text text = go.GetComponent<Text>();
        Image image = go.GetComponent<Image>();
        Button button = go.GetComponent<Button>();
        if (text != null) line += " \"" + text.text + "\"";
        // "0.##" gives at most two decimals and drops trailing zeros: 0.456 prints "0.46" and 1
        // prints "1".
        if (image != null) line += " fill " + image.fillAmount.ToString("0.##", CultureInfo.InvariantCulture);
        if (button != null) line += button.interactable ? " [button]" : " [button, not interactable]";
        Console.WriteLine(line);
        for (int i = 0; i < go.transform.childCount; i++)
        {
            Print(go.transform.GetChild(i).gameObject, depth + 1);
        }
    }
}
