/*
 * Drives the game from console input: once the scenes are registered and one is loaded and framed,
 * each input line is one command. Execute dispatches on the first word. It reaches objects through
 * Engine, script methods through reflection and shared flags through GlobalConstant, and runs one
 * frame after each command that changes state.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Plays Unity's part: loads a scene, runs frames and passes the player's typed actions on
/// (the commands are listed in README.md).
/// </summary>
public static class Program
{
    public static void Main(string[] args)
    {
        Scenes.Register();
        Engine.Load(args.Length > 0 ? args[0] : "MainMenu");
        Engine.Frame();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            try
            {
                // RemoveEmptyEntries drops blanks, so doubled spaces give no empty words and a
                // blank line gives no command at all.
                Execute(line.Split(' ', StringSplitOptions.RemoveEmptyEntries));
            }
            catch (Exception e)
            {
                // Invocation passes DoNotWrapExceptions, so the message printed is the script's
                // own rather than a TargetInvocationException wrapper.
                Console.WriteLine("error: " + e.Message);
            }
        }
    }

    static void Execute(string[] word)
    {
        if (word.Length == 0) return;
        switch (word[0])
        {
            case "click" when word.Length >= 3:
                // Words after the method are rejoined with single spaces as one argument: click X
                // M a b passes "a b", and click X M passes an empty string.
                Click(Find(word[1]), word[2], string.Join(" ", word.Skip(3)));
                break;
            case "enter" or "stay" or "exit" when word.Length == 3:
                string message = "OnTrigger" + char.ToUpper(word[0][0]) + word[0].Substring(1);
                if (!Engine.Contact(message, Find(word[1]), Find(word[2]))) Console.WriteLine("no contact: a collider is missing or off");
                break;
            case "wait" when word.Length == 2:
                // Run already steps the frames, about seconds divided by Time.deltaTime of them,
                // so wait returns before the extra frame below.
                Engine.Run(float.Parse(word[1], CultureInfo.InvariantCulture));
                return;
            case "set" when word.Length == 3:
                FieldInfo field = typeof(GlobalConstant).GetField(word[1]) ?? throw new ArgumentException("GlobalConstant has no field " + word[1]);
                // Only public fields are found, and the text is converted to the field's type, so
                // set passengerInCar true stores a bool.
                field.SetValue(null, Convert.ChangeType(word[2], field.FieldType, CultureInfo.InvariantCulture));
                break;
            case "load" when word.Length == 2:
                Engine.Load(word[1]);
                break;
            case "show":
                Show();
                return;
            default:
                Console.WriteLine("unknown command: " + string.Join(" ", word));
                return;
        }
        // One frame after each change lets Start, Update and any scene load requested during the
        // command take effect before the next line is read.
        Engine.Frame();
    }

    static GameObject Find(string name) => GameObject.Find(name) ?? throw new ArgumentException("no active object named " + name);

    /// <summary>A button press: the public method of the object's script, with the button's argument.</summary>
    static void Click(GameObject target, string method, string argument)
    {
        // Components are tried in order, and only the first with a public method of that name is
        // called.
        foreach (var component in target.GetComponents<Component>())
        {
            MethodInfo m = component.GetType().GetMethod(method);
            if (m == null) continue;
            var p = m.GetParameters();
            // The argument text is converted to the first parameter's type; a method with no
            // parameters ignores it.
            object[] value = p.Length == 0 ? null : new[] { Convert.ChangeType(argument, p[0].ParameterType, CultureInfo.InvariantCulture) };
            m.Invoke(component, BindingFlags.DoNotWrapExceptions, null, value, null);
            return;
        }
        Console.WriteLine(target.name + " has no method " + method);
    }

    static void Show()
    {
        foreach (var o in Engine.objects.Where(o => o.activeSelf))
        {
            string line = o.name;
            var text = o.GetComponent<Text>();
            var image = o.GetComponent<Image>();
            var slider = o.GetComponent<Slider>();
            if (text != null) line += ": \"" + text.text + "\"";
            if (image != null) line += string.Format(CultureInfo.InvariantCulture, ": fill {0:0.00}, alpha {1:0.00}", image.fillAmount, image.color.a);
            if (slider != null) line += ": " + slider.value.ToString(CultureInfo.InvariantCulture);
            Console.WriteLine(line);
        }
        Console.WriteLine("coins: " + Data.Instance.GetCoins());
    }
}
