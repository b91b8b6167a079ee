// The engine's part: builds the scene, runs its first frames, then turns the player's typed commands,
// one a line, into button presses, touches and frames, until the input ends.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using HedgehogTeam.EasyTouch;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    /// <summary>
    /// Builds the scene once, then reads standard input until it ends, running each line as one
    /// command; an exception from a command is printed as its type name and message and the loop
    /// goes on, so one bad line does not end the session.
    /// </summary>
    public static void Main()
    {
        Scene.Build();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            // Quoted text becomes one word without its quotes and other words split on whitespace,
            // so `press Game Load "two words"` gives press, Game, Load and two words, and `""`
            // gives one empty word.
            List<string> words = Regex.Matches(line, "\"([^\"]*)\"|\\S+")
                .Select(m => m.Groups[1].Success ? m.Groups[1].Value : m.Value).ToList();
            try
            {
                // A blank line gives no words and is skipped.
                if (words.Count > 0)
                    Run(words);
            }
            catch (Exception e)
            {
                // Press calls methods through MethodInfo.Invoke, which wraps whatever the method
                // throws in a TargetInvocationException, so the inner exception is printed to show
                // the game's own error.
                Exception inner = e is TargetInvocationException ? e.InnerException : e;
                Console.WriteLine(inner.GetType().Name + ": " + inner.Message);
            }
        }
    }

    private static void Run(List<string> words)
    {
        // Each case checks its word count in a when guard, so a known command with the wrong
        // number of words falls through to the usage line.
        switch (words[0])
        {
            case "press" when words.Count >= 3:
                Press(words[1], words[2], words.Skip(3).ToList());
                break;
            case "tap" when words.Count >= 3:
                // With no object named, the touch goes to TouchArea, which sits under GameUI and
                // so is found only while GameUI is active.
                string overName = words.Count > 3 ? words[3] : "TouchArea";
                GameObject over = Scene.Find(overName);
                if (over == null)
                    Console.WriteLine("No active object named " + overName);
                else
                    EasyTouch.Touch(new Vector2(float.Parse(words[1], CultureInfo.InvariantCulture), float.Parse(words[2], CultureInfo.InvariantCulture)), over);
                break;
            case "wait" when words.Count == 2:
                // Advances simulated time by the given seconds; a number that does not parse
                // throws, and Main prints the error.
                Engine.Run(float.Parse(words[1], CultureInfo.InvariantCulture));
                break;
            case "waitfor" when words.Count == 2:
                // The texts of active objects are checked before each frame, so text already shown
                // returns with no frame run; the match is a case-sensitive substring, and the
                // count of frames times their length gives up at 30 simulated seconds.
                for (int i = 0; !Engine.Objects().Where(o => o.activeInHierarchy).SelectMany(Texts).Any(t => t.Contains(words[1])); i++)
                {
                    if (i * Engine.FrameLength >= 30f)
                    {
                        Console.WriteLine("\"" + words[1] + "\" did not show in 30 seconds");
                        break;
                    }
                    Engine.Step();
                }
                break;
            // With no argument every active object is listed; with one, the object's local
            // position is printed and then it and its descendants.
            case "show" when words.Count <= 2:
                IEnumerable<GameObject> shown = Engine.Objects().Where(o => o.activeInHierarchy);
                if (words.Count == 2)
                {
                    GameObject root = Scene.Find(words[1]);
                    if (root == null)
                    {
                        Console.WriteLine("No active object named " + words[1]);
                        break;
                    }
                    Console.WriteLine(root.name + " at (" + Number(root.transform.localPosition.x) + ", " + Number(root.transform.localPosition.y) + ")");
                    shown = root.GetComponentsInChildren<Transform>().Select(t => t.gameObject);
                }
                foreach (GameObject go in shown)
                {
                    List<string> seen = Seen(go);
                    // Objects with nothing visible are left out.
                    if (seen.Count > 0)
                        Console.WriteLine(go.name + ": " + string.Join(", ", seen));
                }
                break;
            default:
                Console.WriteLine("Unknown command: " + string.Join(" ", words) + " (press OBJECT METHOD [ARG], tap X Y [OBJECT], wait SECONDS, waitfor TEXT, show [OBJECT])");
                break;
        }
    }

    // What a button's On Click does: METHOD on the object, or on the first of its components that has it.
    private static void Press(string objectName, string methodName, List<string> args)
    {
        GameObject go = Scene.Find(objectName);
        if (go == null)
        {
            Console.WriteLine("No active object named " + objectName);
            return;
        }
        // The GameObject itself is tried before its components, and the filter keeps components of
        // child objects out, so the first target with a matching method wins.
        IEnumerable<object> targets = new object[] { go }.Concat(go.GetComponentsInChildren<Component>().Where(c => c.gameObject == go));
        foreach (object target in targets)
        {
            // The first public instance method with that name and at least as many parameters as
            // arguments is taken; GetMethods returns methods in no set order, so for overloads the
            // pick is not fixed, and passing more arguments than any overload takes gives the
            // not-found message.
            MethodInfo method = target.GetType().GetMethods()
                .FirstOrDefault(m => m.Name == methodName && !m.IsStatic && m.GetParameters().Length >= args.Count);
            if (method != null)
            {
                // Parameters left without an argument get their default value.
                object[] values = method.GetParameters()
                    .Select((p, i) => i < args.Count ? Argument(args[i], p.ParameterType) : p.ParameterType.IsValueType ? Activator.CreateInstance(p.ParameterType) : null)
                    .ToArray();
                method.Invoke(target, values);
                return;
            }
        }
        Console.WriteLine(objectName + " has no method " + methodName);
    }

    // A number, true or false, an enum value's name, or an object's name (its component of that type).
    private static object Argument(string arg, Type type)
    {
        // Enum.Parse is case-sensitive here and also takes a number string.
        if (type.IsEnum)
            return Enum.Parse(type, arg);
        // Unity objects are looked up by active name; unlike Press, the component may come from a
        // child object, and an unknown name gives null.
        if (typeof(UnityEngine.Object).IsAssignableFrom(type))
        {
            GameObject go = Scene.Find(arg);
            if (go == null || type == typeof(GameObject))
                return go;
            return go.GetComponentsInChildren<Component>().FirstOrDefault(type.IsInstanceOfType);
        }
        // Covers numbers, true or false in any case, and strings; parsing is invariant, so 0.5 is
        // read as one half in any locale.
        return Convert.ChangeType(arg, type, CultureInfo.InvariantCulture);
    }

    // The texts of the object's Text and TextMeshProUGUI.
    private static IEnumerable<string> Texts(GameObject go)
    {
        Text text = go.GetComponent<Text>();
        TextMeshProUGUI tmp = go.GetComponent<TextMeshProUGUI>();
        if (text != null)
            yield return text.text;
        if (tmp != null)
            yield return tmp.text;
    }

    // What a player sees of the object: its texts, its image's sprite, its button and its scrollbar's value.
    private static List<string> Seen(GameObject go)
    {
        // Order is texts, then sprite name, then button state, then scrollbar value.
        List<string> seen = Texts(go).ToList();
        Image image = go.GetComponent<Image>();
        Button button = go.GetComponent<Button>();
        Scrollbar scrollbar = go.GetComponent<Scrollbar>();
        if (image != null && image.sprite != null)
            seen.Add(image.sprite.name);
        if (button != null)
            seen.Add(button.interactable ? "button" : "button, disabled");
        if (scrollbar != null)
            seen.Add(Number(scrollbar.value));
        return seen;
    }

    private static string Number(float value)
    {
        // At most two decimals and no trailing zeros: 0.5 gives 0.5, -600 gives -600, 0.333 gives
        // 0.33.
        return value.ToString("0.##", CultureInfo.InvariantCulture);
    }
}
