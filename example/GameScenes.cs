// Registers the build's scenes and holds the small helpers that the scene builders share.
using System.IO;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The build: 0 MENUScene, 1 CoreScene (under every level), 2 FieldGuideScene, then the levels from
/// build index 3 (LevelManager.levelStartOffset): level 0 the tutorial up to level 3, the last one.
/// </summary>
public static class GameScenes
{
    public const int MenuIndex = 0;
    public const int CoreIndex = 1;
    public const int FieldGuideIndex = 2;
    public const int LevelStartOffset = 3;

    // LevelManager.maxLevelsInGame: the last level's build index, so the levels 0 to 3 at build
    // indices 3 to 6 each get a button and level 3 is the last.
    public const int MaxLevelsInGame = 6;

    // LevelManager.menuLevelsStart: levels 2 and 3 may show behind the menu.
    public const int MenuLevelsStart = 5;

    // SocialManager.disableSocial, the Inspector value of every scene's SocialManager.
    public static bool DisableSocial;

    internal static GameObject beePrefab;
    internal static GameObject levelButtonPrefab;
    internal static GameObject splashPrefab;

    public static void Register()
    {
        Prefabs.Make();

        Engine.RegisterScene(MenuIndex, "MENUScene", MenuScenes.BuildMenu);
        Engine.RegisterScene(CoreIndex, "CoreScene", CoreScene.Build);
        Engine.RegisterScene(FieldGuideIndex, "FieldGuideScene", MenuScenes.BuildFieldGuide);
        Engine.RegisterScene(3, "Level00_Tutorial", LevelScenes.BuildTutorial);
        Engine.RegisterScene(4, "Level01_Forest", LevelScenes.BuildForest);
        Engine.RegisterScene(5, "Level02_Swamp", LevelScenes.BuildSwamp);
        Engine.RegisterScene(6, "Level03_Hive", LevelScenes.BuildHive);
    }

    // x and y are local to the parent. Parts of a prefab are made with Engine.CreatePrefab, so they
    // never join a scene.
    internal static GameObject New(string name, GameObject parent = null, float x = 0f, float y = 0f, string tag = null)
    {
        GameObject go = Prefabs.making ? Engine.CreatePrefab(name) : new GameObject(name);
        if (parent != null)
            go.transform.SetParent(parent.transform, false);
        go.transform.localPosition = new Vector3(x, y, 0f);
        if (tag != null)
            go.tag = tag;
        return go;
    }

    // A UI text, translated by LanguageTextController when it has a key.
    internal static Text Label(string name, GameObject parent, string key = null, string text = "")
    {
        Text label = New(name, parent).AddComponent<Text>();
        label.text = text;
        if (key != null)
        {
            LanguageTextController controller = label.gameObject.AddComponent<LanguageTextController>();
            controller.targetLabel = label;
            controller.translationKey = key;
        }
        return label;
    }

    // A UI button with its translated label NAME_Label; what it calls on click is typed as a call command.
    internal static GameObject UiButton(string name, GameObject parent, string key, string text = "")
    {
        GameObject button = New(name, parent);
        button.AddComponent<Image>();
        button.AddComponent<Button>();
        Label(name + "_Label", button, key, text);
        return button;
    }

    internal static Canvas UiCanvas(string name, bool shown)
    {
        Canvas canvas = New(name).AddComponent<Canvas>();
        canvas.enabled = shown;
        return canvas;
    }

    internal static BoxCollider2D Box(GameObject go, float width, float height, bool trigger)
    {
        BoxCollider2D box = go.AddComponent<BoxCollider2D>();
        box.size = new Vector2(width, height);
        box.isTrigger = trigger;
        return box;
    }

    // A camera block: a tall 3D trigger that the camera's BoxCollider enters.
    internal static GameObject CameraBlock(string name, float x, string tag)
    {
        GameObject block = New(name, null, x, 0f, tag);
        BoxCollider box = block.AddComponent<BoxCollider>();
        box.size = new Vector3(2f, 60f, 100f);
        box.isTrigger = true;
        return block;
    }

    // PlayOnAwake for the sources that play by themselves; the scripts start the others.
    internal static AudioSource Sound(GameObject go, string clip = null, bool playOnAwake = false)
    {
        AudioSource source = go.AddComponent<AudioSource>();
        source.playOnAwake = playOnAwake;
        if (clip != null)
            source.clip = Resources.Load("Music/" + clip) as AudioClip;
        return source;
    }

    // A blank placeholder sprite (no art), one white pixel unless colours are given.
    internal static Sprite Blank(string name, params Color[] pixels)
    {
        Color[] colors = pixels.Length > 0 ? pixels : new[] { Color.white };
        Texture2D texture = new Texture2D(colors.Length, 1);
        texture.SetPixels(colors);
        Sprite sprite = Sprite.Create(texture, new Rect(0f, 0f, texture.width, 1f), new Vector2(0.5f, 0.5f));
        sprite.name = name;
        return sprite;
    }

    internal static TextAsset ReadText(string path)
    {
        return new TextAsset(File.ReadAllBytes(path));
    }
}
