// Runs the example's typed commands (frames, call, key, show) against the loaded scenes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

public class CommandRunner
{
    /// <summary>
    /// Every result and every usage or lookup problem is written here as a line, with problems
    /// beginning with 'error:', rather than being thrown.
    /// </summary>
    private readonly TextWriter output;

    // The transform's members that show prints.
    private static readonly HashSet<string> TransformShown = new HashSet<string> { "position", "eulerAngles", "localScale", "parent" };

    // One instance of each plain (non-component, non-static) game class named by call, kept for the run.
    private readonly Dictionary<Type, object> plainInstances = new Dictionary<Type, object>();

    public CommandRunner(TextWriter output)
    {
        this.output = output;
    }

    /// <summary>
    /// Handles one input line. Blank lines and lines whose first word starts with # do nothing.
    /// Each command checks its word count before acting, so a wrong count only prints that
    /// command's usage.
    /// </summary>
    public void Execute(string line)
    {
        List<string> words = Split(line);
        if (words.Count == 0 || words[0].StartsWith("#"))
            return;

        string command = words[0];
        int count;
        if (command == "frames")
        {
            // The count must be a non-negative integer: 'frames 0' passes the check, while 'frames
            // -1' or 'frames x' prints the usage line.
            if (words.Count == 2 && int.TryParse(words[1], out count) && count >= 0)
                Engine.RunFrames(count);
            else
                output.WriteLine("error: usage: frames N");
        }
        else if (command == "key")
        {
            if (words.Count == 2)
                PressKey(words[1]);
            else
                output.WriteLine("error: usage: key K");
        }
        else if (command == "call")
        {
            // The words after the method name become the arguments, possibly none, so 'call Door
            // Open' passes an empty list.
            if (words.Count >= 3)
                Call(words[1], words[2], words.GetRange(3, words.Count - 3));
            else
                output.WriteLine("error: usage: call OBJECT METHOD [ARG ...]");
        }
        else if (command == "show")
        {
            if (words.Count == 2)
                Show(words[1]);
            else
                output.WriteLine("error: usage: show OBJECT");
        }
        else
        {
            output.WriteLine("error: unknown command '" + command + "' (frames N, call OBJECT METHOD [ARG ...], key K, show OBJECT)");
        }
    }

    private void PressKey(string name)
    {
        KeyCode key;
        // Key names match case-insensitively, so 'space' gives KeyCode.Space. The int check
        // refuses purely numeric text such as '7', which Enum.TryParse would otherwise accept as a
        // raw value.
        if (Enum.TryParse(name, true, out key) && !int.TryParse(name, out _))
            Engine.PressKey(key);
        else
            output.WriteLine("error: no key '" + name + "'");
    }

    // NAME is the first active object of that name; NAME#N the Nth (0-based) in scene order.
    private GameObject FindObject(string reference)
    {
        // Only a '#' that has at least one character before it and an integer after it selects by
        // position. With no '#', a leading '#', or non-integer text after it, as in 'Coin#x', the
        // whole reference goes to GameObject.Find as a plain name.
        int hash = reference.LastIndexOf('#');
        int index;
        if (hash <= 0 || !int.TryParse(reference.Substring(hash + 1), out index))
            return GameObject.Find(reference);

        string name = reference.Substring(0, hash);
        foreach (GameObject go in UnityEngine.Object.FindObjectsOfType<GameObject>())
        {
            // index drops only on name matches and reaches zero at the Nth one. For 'Coin#1' the
            // first Coin turns 1 into 0 and the second Coin matches. A negative index such as
            // 'Coin#-1' never reaches zero and gives null.
            if (go.name == name && index-- == 0)
                return go;
        }
        return null;
    }

    /// <summary>
    /// Picks the targets first, then walks them in order and invokes the first public, non-generic
    /// method with the right name whose parameters accept the arguments. Overloads and components
    /// are tried in reflection and component order, and only the first one that fits is called.
    /// </summary>
    private void Call(string objectName, string methodName, List<string> args)
    {
        GameObject go = FindObject(objectName);
        List<object> targets = new List<object>();
        if (go != null)
        {
            // A button that is not interactable ignores the press, as in Unity.
            Button button = go.GetComponent<Button>();
            // The lock is checked before any method lookup, so it refuses every call on that
            // object, including calls to methods of its other components.
            if (button != null && !button.interactable)
            {
                output.WriteLine("error: " + objectName + " is locked (its Button is not interactable)");
                return;
            }
            // Components are searched in the object's own order, with Transform first because
            // GameObject's constructor adds it first. When two components share a method name, the
            // earlier component is called.
            targets.AddRange(go.GetComponents<Component>());
        }
        else
        {
            // Not an object: a game class such as SecurePlayerPrefs (static) or LanguageDictionary (one kept instance).
            Type type = typeof(GameManager).Assembly.GetType(objectName);
            if (type == null || typeof(UnityEngine.Object).IsAssignableFrom(type))
            {
                output.WriteLine("error: no active object '" + objectName + "'");
                return;
            }
            targets.Add(type);
        }

        bool named = false;
        foreach (object target in targets)
        {
            Type type = target as Type ?? target.GetType();
            // A class target lists both static and instance methods, while a component target
            // lists only instance methods, so static methods of a component class cannot be called
            // by object name.
            BindingFlags flags = BindingFlags.Public | (target is Type ? BindingFlags.Static | BindingFlags.Instance : BindingFlags.Instance);
            foreach (MethodInfo method in type.GetMethods(flags))
            {
                // Generic method definitions are skipped because a command line has no way to
                // supply their type arguments.
                if (method.Name != methodName || method.IsGenericMethodDefinition)
                    continue;
                // named is set on any name match, even if the arguments then fail, which lets the
                // final message tell a wrong argument list apart from a missing method.
                named = true;
                object[] values = Parse(method.GetParameters(), args);
                if (values == null)
                    continue;

                object instance = target;
                if (target is Type)
                    instance = method.IsStatic ? null : PlainInstance(type);
                if (!method.IsStatic && instance == null)
                    output.WriteLine("error: no instance of " + objectName + " to call " + methodName + " on");
                else
                    Invoke(method, instance, values, objectName);
                // Returns after the first method that fits, even when the call printed an error,
                // so later overloads and components are not tried.
                return;
            }
        }

        // Example: 'call Door Open 1', where every public Open takes no parameters, prints 'the
        // arguments don't fit Door.Open (1 given)'.
        if (named)
            output.WriteLine("error: the arguments don't fit " + objectName + "." + methodName + " (" + args.Count + " given)");
        else
            output.WriteLine("error: no public method " + methodName + " on '" + objectName + "'");
    }

    /// <summary>
    /// Builds the instance on first request with the public parameterless constructor and returns
    /// that same instance afterwards, so state set by one call is seen by the next. Abstract
    /// classes (static classes count as abstract) and classes without such a constructor give null
    /// and are not cached.
    /// </summary>
    private object PlainInstance(Type type)
    {
        object instance;
        if (!plainInstances.TryGetValue(type, out instance))
        {
            if (type.IsAbstract || type.GetConstructor(Type.EmptyTypes) == null)
                return null;
            instance = Activator.CreateInstance(type);
            plainInstances[type] = instance;
        }
        return instance;
    }

    /// <summary>
    /// Exceptions thrown inside the method arrive wrapped in TargetInvocationException and are
    /// reported by the inner exception's type and message. Any other failure of Invoke is reported
    /// as not callable. Only non-void methods print their result, through Format; a void method
    /// prints nothing on success.
    /// </summary>
    private void Invoke(MethodInfo method, object instance, object[] values, string objectName)
    {
        object result;
        try
        {
            result = method.Invoke(instance, values);
        }
        catch (TargetInvocationException e)
        {
            output.WriteLine("error: " + objectName + "." + method.Name + " threw " + e.InnerException.GetType().Name + ": " + e.InnerException.Message);
            return;
        }
        catch (Exception e)
        {
            output.WriteLine("error: " + objectName + "." + method.Name + " can't be called: " + e.Message);
            return;
        }
        if (method.ReturnType != typeof(void))
            output.WriteLine(Format(result));
    }

    // Values for the parameters, or null when the count differs or an argument doesn't parse.
    private static object[] Parse(ParameterInfo[] parameters, List<string> args)
    {
        // Optional parameters still need a word each, so a method taking (int a, int b = 2) does
        // not fit 'call X M 1'. An array parameter takes a single word, such as '1,2,3'.
        if (parameters.Length != args.Count)
            return null;
        object[] values = new object[args.Count];
        for (int i = 0; i < args.Count; i++)
        {
            if (!TryParse(args[i], parameters[i].ParameterType, out values[i]))
                return null;
        }
        return values;
    }

    // int, float, bool, string, enums, vectors written x,y[,z] and arrays written a,b,c.
    private static bool TryParse(string text, Type type, out object value)
    {
        value = null;
        CultureInfo culture = CultureInfo.InvariantCulture;
        if (type == typeof(string))
        {
            value = text;
            return true;
        }
        if (type == typeof(int))
        {
            int i;
            // Invariant culture with NumberStyles.Integer allows a sign and surrounding spaces but
            // no decimal point, so '1.5' fails for an int.
            if (!int.TryParse(text, NumberStyles.Integer, culture, out i))
                return false;
            value = i;
            return true;
        }
        if (type == typeof(float))
        {
            float f;
            // Invariant culture makes the decimal separator '.' whatever the machine's locale.
            // NumberStyles.Float also accepts exponents such as '1e3' but not thousands
            // separators.
            if (!float.TryParse(text, NumberStyles.Float, culture, out f))
                return false;
            value = f;
            return true;
        }
        if (type == typeof(bool))
        {
            bool b;
            // bool.TryParse takes 'true' or 'false' in any letter case; '1' and 'yes' fail.
            if (!bool.TryParse(text, out b))
                return false;
            value = b;
            return true;
        }
        if (type.IsEnum)
        {
            object e;
            // Enum names match case-insensitively, and numeric text is refused just as it is for
            // keys, so an enum argument must be written by name.
            if (int.TryParse(text, out _) || !Enum.TryParse(type, text, true, out e))
                return false;
            value = e;
            return true;
        }
        if (type == typeof(Vector2) || type == typeof(Vector3))
        {
            string[] parts = text.Split(',');
            float[] v = new float[3];
            // A Vector2 needs exactly two parts and a Vector3 two or three. A missing z stays 0
            // because v starts zeroed, so '1,2' gives the Vector3 (1, 2, 0), while '1,2,3' fails
            // for a Vector2.
            if (parts.Length < 2 || parts.Length > (type == typeof(Vector2) ? 2 : 3))
                return false;
            for (int i = 0; i < parts.Length; i++)
            {
                if (!float.TryParse(parts[i], NumberStyles.Float, culture, out v[i]))
                    return false;
            }
            value = type == typeof(Vector2) ? (object)new Vector2(v[0], v[1]) : new Vector3(v[0], v[1], v[2]);
            return true;
        }
        if (type.IsArray)
        {
            // Each comma part is parsed recursively as the element type, so '1,2,3' fills an
            // int[3]. Vectors cannot be array elements because this split has already taken their
            // commas. An empty word gives one empty element, which fails for numbers but gives one
            // empty string for string[].
            string[] parts = text.Split(',');
            Array array = Array.CreateInstance(type.GetElementType(), parts.Length);
            for (int i = 0; i < parts.Length; i++)
            {
                object element;
                if (!TryParse(parts[i], type.GetElementType(), out element))
                    return false;
                array.SetValue(element, i);
            }
            value = array;
            return true;
        }
        // Any other parameter type, such as GameObject, never parses, so methods that take one
        // cannot be called.
        return false;
    }

    /// <summary>
    /// Prints the object's name, tag and layer, then each component, marked when it is a disabled
    /// Behaviour. Under each component it lists the public fields and readable properties declared
    /// on its class and on its bases below MonoBehaviour, Behaviour or Component.
    /// </summary>
    private void Show(string objectName)
    {
        GameObject go = FindObject(objectName);
        if (go == null)
        {
            output.WriteLine("error: no active object '" + objectName + "'");
            return;
        }

        output.WriteLine(go.name + " (tag " + go.tag + ", layer " + go.layer + ")");
        foreach (Component component in go.GetComponents<Component>())
        {
            Behaviour behaviour = component as Behaviour;
            output.WriteLine("  " + component.GetType().Name + (behaviour != null && !behaviour.enabled ? " (disabled)" : ""));
            // DeclaredOnly makes each level list only its own members, so inherited members appear
            // once, under the class that declares them. For a RectTransform the walk passes
            // through Transform, where only the TransformShown members print, while all of
            // RectTransform's own members print.
            for (Type type = component.GetType(); type != typeof(MonoBehaviour) && type != typeof(Behaviour) && type != typeof(Component); type = type.BaseType)
            {
                BindingFlags flags = BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly;
                foreach (FieldInfo field in type.GetFields(flags))
                    output.WriteLine("    " + field.Name + " = " + Format(field.GetValue(component)));
                foreach (PropertyInfo property in type.GetProperties(flags))
                {
                    if (type == typeof(Transform) && !TransformShown.Contains(property.Name))
                        continue;
                    // Write-only properties and indexers are skipped because they cannot be read
                    // without arguments.
                    if (property.CanRead && property.GetIndexParameters().Length == 0)
                        output.WriteLine("    " + property.Name + " = " + ReadProperty(property, component));
                }
            }
        }
    }

    /// <summary>
    /// A getter that throws is shown as the exception type in parentheses, so one failing property
    /// does not stop the listing. Exceptions other than TargetInvocationException still propagate.
    /// </summary>
    private static string ReadProperty(PropertyInfo property, object target)
    {
        try
        {
            return Format(property.GetValue(target));
        }
        catch (TargetInvocationException e)
        {
            return "(" + e.InnerException.GetType().Name + ")";
        }
    }

    /// <summary>
    /// The checks run in an order that matters: Unity objects first, then strings, formattable
    /// values, collections, and finally types that have no text of their own.
    /// </summary>
    private static string Format(object value)
    {
        if (value == null)
            return "null";
        UnityEngine.Object unityObject = value as UnityEngine.Object;
        // ReferenceEquals bypasses UnityEngine.Object's overloaded ==, so a destroyed object gets
        // past this check and then prints 'null' through the bool test below.
        if (!ReferenceEquals(unityObject, null))
        {
            if (!unityObject)
                return "null";
            return value is GameObject ? unityObject.name : unityObject.name + " (" + value.GetType().Name + ")";
        }
        // Strings are caught before the IEnumerable check, since string implements IEnumerable;
        // this way they print quoted rather than as a list of characters.
        if (value is string)
            return "\"" + value + "\"";
        // Numbers and enums format through the invariant culture, so 0.5 prints as '0.5' on any
        // locale and an enum prints its name.
        if (value is IFormattable)
            return ((IFormattable)value).ToString(null, CultureInfo.InvariantCulture);
        // Arrays, lists and other collections print as [a, b], with each item formatted by this
        // same method.
        if (value is IEnumerable)
        {
            List<string> items = new List<string>();
            foreach (object item in (IEnumerable)value)
                items.Add(Format(item));
            return "[" + string.Join(", ", items) + "]";
        }
        Type type = value.GetType();
        // A type whose ToString is still the one inherited from object or ValueType has no text of
        // its own, so its public fields and readable properties are listed as {name=value, ...}
        // instead.
        if (type.GetMethod("ToString", Type.EmptyTypes).DeclaringType == (type.IsValueType ? typeof(ValueType) : typeof(object)))
        {
            // A value without its own text, such as LevelManager.ChapterMenu or AnimatorStateInfo.
            List<string> members = new List<string>();
            foreach (FieldInfo field in type.GetFields(BindingFlags.Public | BindingFlags.Instance))
                members.Add(field.Name + "=" + Format(field.GetValue(value)));
            foreach (PropertyInfo property in type.GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                if (property.CanRead && property.GetIndexParameters().Length == 0)
                    members.Add(property.Name + "=" + ReadProperty(property, value));
            }
            return "{" + string.Join(", ", members) + "}";
        }
        return value.ToString();
    }

    // Words split on spaces; "double quotes" keep a word with spaces.
    private static List<string> Split(string line)
    {
        List<string> words = new List<string>();
        StringBuilder word = new StringBuilder();
        bool quoted = false;
        bool any = false;
        // A quote toggles quoting and is dropped wherever it stands, so a"b c"d becomes the single
        // word ab cd. Two adjacent quotes still make an empty word because they set any. An
        // unclosed quote runs to the end of the line.
        foreach (char c in line)
        {
            if (c == '"')
            {
                quoted = !quoted;
                any = true;
            }
            else if (char.IsWhiteSpace(c) && !quoted)
            {
                // Runs of spaces add no empty words, since any is false after the first space.
                if (any)
                    words.Add(word.ToString());
                word.Clear();
                any = false;
            }
            else
            {
                word.Append(c);
                any = true;
            }
        }
        if (any)
            words.Add(word.ToString());
        return words;
    }
}
