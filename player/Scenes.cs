/*
 * The game's scenes, built in code the way the scene assets would hold them: every object that a
 * script finds by name or is handed in a field. Wire fills the scripts' empty fields by name and
 * type; what a scene needs in a particular form is set by hand.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Builds each scene's objects in code and registers one builder per scene name with SceneManager.
/// Build always runs in the same order: clear the prefab list, add a camera, a canvas and the
/// loading panel, run the scene's own part, then Wire. The part helpers create objects with their
/// components, and give each one a placeholder sprite or clip named after it. Wire then fills every
/// still-null public field of the game's scripts, either by looking up objects by name or by making
/// placeholders. Objects turned into prefabs leave the engine's object list, so the static prefab
/// list is what lets Wire still see them.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Field names that differ from the object they should point to; Wire looks a field's name up
    /// here first, so a field gm finds _GM and bm finds BirdsManager. Names that differ only in
    /// case need no entry, since the match ignores case.
    /// </summary>
    static readonly Dictionary<string, string> aliases = new Dictionary<string, string>
    {
        { "gm", "_GM" }, { "bm", "BirdsManager" }, { "sm", "SoundsManager" }, { "camera", "MainCamera" },
        { "loading", "LoadingScene" }, { "ws", "WebServices" }
    };

    /// <summary>
    /// Prefabs of the scene now being built. Build clears it first, so one scene's templates are
    /// never wired into the next.
    /// </summary>
    static readonly List<GameObject> prefabs = new List<GameObject>();

    public static void Register()
    {
        SceneManager.Register("Start", () => Build(StartScene));
        SceneManager.Register("SetNick", () => Build(SetNick));
        SceneManager.Register("Menu", () => Build(Menu));
        SceneManager.Register("LangSwitch", () => Build(LangSwitch));
        SceneManager.Register("Scores", () => Build(Scores));
        SceneManager.Register("Game", () => Build(Game));
        // The Test scene gets only a camera: no canvas, no loading panel and no wiring.
        SceneManager.Register("Test", () => Camera());
    }

    static void Build(Action<Transform> scene)
    {
        // The camera and canvas come before the scene part so it can parent UI to the canvas. Wire
        // comes last so that every object it may look up already exists.
        prefabs.Clear();
        Camera();
        var canvas = UI("Canvas", null).transform;
        Loading(canvas);
        scene(canvas);
        Wire();
    }

    // ~~~~~~~~~~~~~ SCENES ~~~~~~~~~~~~~~~

    static void StartScene(Transform canvas)
    {
        // Empty markers that only carry positions; both sit at z -10, like the camera.
        Obj("cameraStart", null).transform.position = new Vector3(0, -3, -10);
        Obj("cameraEnd", null).transform.position = new Vector3(0, 0, -10);
        Obj("logoStart", null);
        Obj("logoEnd", null);
        Picture("logoImg", canvas);
        Picture("ralnezo", canvas);
        Picture("black", canvas);
        Picture("tapImg", canvas).AddComponent<BlinkImage>();
        Sound("logoSud", null);
        Obj("_GM", null, typeof(GM_Start));

        var music = Obj("MusicManager", null, typeof(MusicManager)).GetComponent<MusicManager>();
        music.musicKeyList = new[] { "MENU", "GAME" };
        // Each key becomes an AudioSource child of the manager whose clip has the key's name, in
        // key order, so musicList[i] belongs to musicKeyList[i].
        music.musicList = music.musicKeyList.Select(k => Sound(k, music.transform, k)).ToArray();
        Obj("AdMobManager", null, typeof(AdMobManager));
        Obj("AdsManager", null, typeof(AdsManager));
        Obj("RalnezoAdsManager", null, typeof(RalnezoAdsManager));
    }

    static void SetNick(Transform canvas)
    {
        Label("nickTitle", canvas, "NICK_YOUR_NICK");
        UI("nickInput", canvas, typeof(InputField));
        // In this scene only these two buttons get positions; all the other UI stays at the
        // origin.
        Picture("saveButt", canvas).transform.position = new Vector3(800, 200, 0);
        Picture("cancelButt", canvas).transform.position = new Vector3(480, 200, 0);
        Label("randomLab", canvas, "NICK_RANDOM");
        var gm = Obj("_GM", null, typeof(GM_SetNick));
        Sound("sudLock", gm.transform);
        Sound("sudClick", gm.transform);
        Obj("WebServices", null, typeof(WebServices));
    }

    static void Menu(Transform canvas)
    {
        // Each label is named after its own translation key.
        foreach (var key in new[] { "MENU_PLAY", "MENU_SCORES", "MENU_SETTINGS", "MENU_CHANGE_LANG", "MENU_YOUR_NICKNAME" })
        {
            Label(key, canvas, key);
        }
        Label("nicknameLab", canvas);
        foreach (var icon in new[] { "soundNegative", "musicNegative", "vibrationNegative", "screenSizeIcon", "difficultEasy", "difficultNormal", "difficultHard" })
        {
            Picture(icon, canvas);
        }
        var ad = Picture("AdOffline", canvas);
        ad.AddComponent<AdOffline>();
        // The close icon is a child of the ad, so Wire finds it in the ad's own subtree before it
        // searches the whole scene.
        Picture("closeIcon", ad.transform);
        var gm = Obj("_GM", null, typeof(GM_Menu));
        Sound("sudClick", gm.transform);
        Sound("sudLock", gm.transform);
    }

    static void LangSwitch(Transform canvas)
    {
        Label("titleButton", canvas, "SELECT_LANGUAGE_TITLE");
        Label("menuButton", canvas, "SELECT_LANGUAGE_MENU");
        var gm = Obj("_GM", null, typeof(GM_LangSwitch));
        Sound("sudClick", gm.transform);
    }

    static void Scores(Transform canvas)
    {
        Label("difficultLab", canvas);
        Label("gameModeLab", canvas);
        Label("listLab", canvas);
        Label("loadingLab", canvas, "LOADING");
        Label("offlineLab", canvas, "OFFLINE");
        UI("content", canvas);
        // The row is built with no parent and becomes a prefab, so it is not part of the live
        // scene.
        var row = UI("ScoreRow", null, typeof(ScoreRow));
        foreach (var lab in new[] { "noLab", "scoreLab", "timeLab", "waveLab", "nickLab" })
        {
            Label(lab, row.transform);
        }
        Picture("flagImg", row.transform);
        Prefab(row);

        // Set by hand because the field's name does not match the row's name, so Wire would not
        // find it.
        Obj("ScoresManager", null, typeof(ScoresManager)).GetComponent<ScoresManager>().scoreRowTemplate = row.GetComponent<ScoreRow>();
        Obj("WebServices", null, typeof(WebServices));
        Obj("Flags", null, typeof(Flags));
        var gm = Obj("_GM", null, typeof(GM_Scores));
        Sound("sudClick", gm.transform);
    }

    static void Game(Transform canvas)
    {
        foreach (var effect in new[] { "hitBirdEfect", "teleportOutEfect", "teleportInEfect", "pistolShotEfect", "hitEfect" })
        {
            // Each effect becomes a prefab whose sprite has its name. Because prefabs are in
            // Wire's search list, a script field with the same name gets this template.
            Prefab(Obj(effect, null, typeof(SpriteRenderer), typeof(DestroyAfter))).GetComponent<SpriteRenderer>().sprite = new Sprite(effect);
        }
        for (int i = 0; i < 5; i++)
        {
            // Five bird prefabs with points 100 + 50·i. For example, bird3 is worth 250 and only
            // teleports, bird4 is worth 300 and has all three traits, and bird0 is worth 100 and
            // has none.
            var bird = Prefab(Obj("bird" + i, null, typeof(Bird), typeof(Animator), typeof(CircleCollider2D), typeof(SpriteRenderer)));
            bird.tag = "Bird";
            bird.GetComponent<SpriteRenderer>().sprite = new Sprite("bird" + i);
            var b = bird.GetComponent<Bird>();
            b.points = 100 + 50 * i;
            b.sinusMove = i == 1 || i == 4;
            b.fear = i == 2 || i == 4;
            b.teleport = i == 3 || i == 4;
        }
        foreach (var bonus in new[] { "bonusHit2", "bonusHit3", "bonusHitMulti" })
        {
            // Last() is the final character, so bonusHit2 gives GAME_BONUS_HIT_2. The multi bonus
            // needs its own key, because its last character is 'i'.
            var text = Label(bonus, null, bonus == "bonusHitMulti" ? "GAME_BONUS_HIT_MULTI" : "GAME_BONUS_HIT_" + bonus.Last());
            text.gameObject.AddComponent<Shadow>();
            text.gameObject.AddComponent<BonusHit>();
            Prefab(text.gameObject);
        }

        var gameHud = UI("GameHUD", canvas, typeof(HudPanel), typeof(GameHUD));
        foreach (var lab in new[] { "leftLab", "center1Lab", "center2Lab", "rightLab", "waveLab" })
        {
            Label(lab, gameHud.transform);
        }
        // Panel adds HudPanel ahead of EndWaveHUD, a translated title, and leaves the panel
        // inactive.
        var endWave = Panel("EndWaveHUD", canvas, "GAME_NEXT_WAVE", typeof(EndWaveHUD));
        // For each pair this creates a translated label and an empty value label, for example
        // hitsLab with GAME_HITS and hitsVal.
        Pairs(endWave.transform, "hits", "GAME_HITS", "shots", "GAME_SHOTS", "effectiveness", "GAME_OVER_EFFECTIVENESS");
        var gameOver = Panel("GameOverHUD", canvas, "GAME_OVER", typeof(GameOverHUD));
        Pairs(gameOver.transform, "wave", "GAME_OVER_WAVE", "score", "GAME_OVER_SCORE", "effectiveness", "GAME_OVER_EFFECTIVENESS",
            "difficult", "GAME_OVER_DIFFICULT", "best", "GAME_OVER_BEST", "bonus2", "GAME_BONUS_HIT_2", "bonus3", "GAME_BONUS_HIT_3",
            "bonusM", "GAME_BONUS_HIT_MULTI");
        Label("timeLab", gameOver.transform, "GAME_OVER_TIME");
        Label("bestUser", gameOver.transform);
        Picture("bestFlag", gameOver.transform);
        Panel("PauseHUD", canvas, "GAME_PAUSE");

        var sounds = Obj("SoundsManager", null, typeof(SoundsManager));
        // Twenty sources, sc0 to sc19, each with a clip of its own name.
        for (int i = 0; i < 20; i++)
        {
            Sound("sc" + i, sounds.transform);
        }
        var actors = Obj("ActorLayer", null);
        Obj("BirdsManager", null, typeof(BirdsManager));
        Obj("ShotsManager", null, typeof(ShotsManager));
        // Figure appends a SpriteRenderer with a sprite named Dog. The anim field is set by hand
        // rather than left to Wire, which would look for an object named anim.
        var dog = Figure("Dog", null, new Vector3(-9, -3, 0), typeof(Dog), typeof(Animator), typeof(CircleCollider2D));
        dog.tag = "Dog";
        dog.GetComponent<Dog>().anim = dog.GetComponent<Animator>();
        Figure("Duck", actors.transform, new Vector3(0, -3, 0), typeof(Duck), typeof(Animator));

        var clouds = new List<Cloud>();
        for (int i = 0; i < 3; i++)
        {
            // The clouds are collected here and handed to GM_Game by hand further down; Wire only
            // fills single GameObject or component fields, never arrays.
            clouds.Add(Figure("cloud" + i, null, new Vector3(), typeof(Cloud)).GetComponent<Cloud>());
        }

        var ground = Obj("Ground", null, typeof(BackgroundRepeat));
        ground.transform.position = new Vector3(0, -4.5f, 0);
        var tile = Figure("tile", ground.transform, new Vector3(-14, -4.5f, 0), typeof(DestroyAfterCamera));
        tile.GetComponent<SpriteRenderer>().sprite = new Sprite("ground", 2.56f, 1);
        // Disabled, so the engine skips this tile's Start and Update for as long as it stays so.
        tile.GetComponent<DestroyAfterCamera>().enabled = false;
        ground.GetComponent<BackgroundRepeat>().item = tile.GetComponent<SpriteRenderer>();

        // Both leaf prefabs form one array that is shared by every tree.
        var leaves = new[] { Prefab(Figure("leaf0", null, new Vector3())).transform, Prefab(Figure("leaf1", null, new Vector3())).transform };
        var trees = new List<Transform>();
        for (int i = 0; i < 2; i++)
        {
            var tree = Figure("tree" + i, null, new Vector3(), typeof(Tree));
            tree.GetComponent<Tree>().Leafs = leaves;
            // Three empty children, leafPosition0 to leafPosition2, are made before the tree
            // becomes a prefab. Engine.Prefab walks the children, so they go with it.
            tree.GetComponent<Tree>().positions = Enumerable.Range(0, 3).Select(p => Obj("leafPosition" + p, tree.transform).transform).ToArray();
            trees.Add(Prefab(tree).transform);
        }
        var items = Obj("Trees", null, typeof(BackgroundItems)).GetComponent<BackgroundItems>();
        items.itemsToClone = trees.ToArray();
        items.startPosition = Obj("treeStart", items.transform).transform;
        items.startPosition.position = new Vector3(-14, -2.5f, 0);
        Figure("Parallax", null, new Vector3(0, -1, 0), typeof(BackgroundParallax)).GetComponent<BackgroundParallax>().moveSpeed = 0.5f;

        var actor = Figure("DamageActor", null, new Vector3(6, -2.5f, 0), typeof(DamageActor), typeof(CircleCollider2D));
        actor.tag = "DamageActor";
        // Four damage sprites, damage0 to damage3. The skin is a child figure placed at the
        // actor's own position.
        actor.GetComponent<DamageActor>().skins = Enumerable.Range(0, 4).Select(i => new Sprite("damage" + i)).ToArray();
        actor.GetComponent<DamageActor>().skin = Figure("skin", actor.transform, actor.transform.position).GetComponent<SpriteRenderer>();

        Obj("ScoresManager", null, typeof(ScoresManager));
        Obj("WebServices", null, typeof(WebServices));
        Obj("Flags", null, typeof(Flags));
        var gm = Obj("_GM", null, typeof(GM_Game));
        gm.GetComponent<GM_Game>().clouds = clouds.ToArray();
        Sound("sudLock", gm.transform);
    }

    // ~~~~~~~~~~~~~ PARTS ~~~~~~~~~~~~~~~

    static GameObject Obj(string name, Transform parent, params Type[] types)
    {
        // The object is made with all its components first and only then given its parent; a null
        // parent leaves it at the root.
        var go = new GameObject(name, types);
        go.transform.parent = parent;
        return go;
    }

    static GameObject UI(string name, Transform parent, params Type[] types)
    {
        // RectTransform goes first in the type list, which is what marks an object as UI; show
        // checks for it before printing scale.
        return Obj(name, parent, types.Prepend(typeof(RectTransform)).ToArray());
    }

    static GameObject Prefab(GameObject go)
    {
        prefabs.Add(go);
        // Engine.Prefab marks the object and its children and removes it from the live objects.
        // Keeping it here is what lets Wire still reach it.
        return Engine.Prefab(go);
    }

    static void Camera()
    {
        var camera = Obj("MainCamera", null, typeof(Camera));
        // Camera.main in Unity looks for this tag.
        camera.tag = "MainCamera";
        camera.transform.position = new Vector3(0, 0, -10);
    }

    static void Loading(Transform canvas)
    {
        var panel = Picture("LoadingScene", canvas);
        panel.AddComponent<AudioSource>().clip = new AudioClip("slide");
        panel.AddComponent<LoadingScene>();
        // Three points on the canvas, all at x 640 and 720 units apart: 1080 above, 360 in the
        // middle and -360 below.
        Obj("startPoint", canvas).transform.position = new Vector3(640, 1080, 0);
        Obj("loadPoint", canvas).transform.position = new Vector3(640, 360, 0);
        Obj("endPoint", canvas).transform.position = new Vector3(640, -360, 0);
    }

    /// <summary> A label, translated when a key is given </summary>
    static Text Label(string name, Transform parent, string key = null)
    {
        var go = UI(name, parent, typeof(Text));
        // Without a key, the label stays untranslated and its text is left for a script to set.
        if (key != null) go.AddComponent<TranslationLabel>().TranslationKey = key;
        return go.GetComponent<Text>();
    }

    static GameObject Picture(string name, Transform parent)
    {
        var go = UI(name, parent, typeof(Image));
        go.GetComponent<Image>().sprite = new Sprite(name);
        return go;
    }

    static GameObject Figure(string name, Transform parent, Vector3 position, params Type[] types)
    {
        var go = Obj(name, parent, types.Append(typeof(SpriteRenderer)).ToArray());
        go.transform.position = position;
        go.GetComponent<SpriteRenderer>().sprite = new Sprite(name);
        return go;
    }

    static AudioSource Sound(string name, Transform parent, string clip = null)
    {
        var source = Obj(name, parent, typeof(AudioSource)).GetComponent<AudioSource>();
        // The clip takes the given name if there is one, else the object's name, so Sound("MENU",
        // parent, "MENU") and Sound("sudClick", parent) both name their clip after the source.
        source.clip = new AudioClip(clip ?? name);
        return source;
    }

    /// <summary> An inactive HUD panel with its title </summary>
    static GameObject Panel(string name, Transform canvas, string title, params Type[] types)
    {
        var panel = UI(name, canvas, types.Prepend(typeof(HudPanel)).ToArray());
        Label(name + "Title", panel.transform, title);
        // The panel is deactivated only after its title exists, so the whole panel, title
        // included, starts hidden.
        panel.SetActive(false);
        return panel;
    }

    /// <summary> For each name and key: a translated label nameLab and a value label nameVal </summary>
    static void Pairs(Transform panel, params string[] namesAndKeys)
    {
        // Names and keys are read in steps of two, so an odd count throws on the last name.
        for (int i = 0; i < namesAndKeys.Length; i += 2)
        {
            Label(namesAndKeys[i] + "Lab", panel, namesAndKeys[i + 1]);
            Label(namesAndKeys[i] + "Val", panel);
        }
    }

    static IEnumerable<GameObject> Tree(GameObject go)
    {
        // Pre-order walk: the object itself first, then each child's subtree in child order.
        return new[] { go }.Concat(go.transform.Cast<Transform>().SelectMany(t => Tree(t.gameObject)));
    }

    /// <summary> Fills each script's empty fields: placeholders for art and sound, objects by name </summary>
    static void Wire()
    {
        // Live objects followed by every prefab with all its descendants; prefabs are in no other
        // list the engine offers.
        var all = Engine.Objects.Concat(prefabs.SelectMany(Tree)).ToList();
        // Only components from the game's own assembly are filled; engine components are left as
        // they are.
        foreach (var component in all.SelectMany(o => o.GetComponents<Component>()).Where(c => c.GetType().Assembly == typeof(GM_Game).Assembly))
        {
            foreach (var field in component.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
            {
                // Any field that already holds a value is skipped, so whatever a scene part set by
                // hand survives.
                if (field.GetValue(component) != null) continue;
                var type = field.FieldType;
                // Sprite and AudioClip fields get a placeholder named after the field. Any type
                // other than a GameObject or a component stops at the next check.
                if (type == typeof(Sprite)) field.SetValue(component, new Sprite(field.Name));
                if (type == typeof(AudioClip)) field.SetValue(component, new AudioClip(field.Name));
                if (type != typeof(GameObject) && !typeof(Component).IsAssignableFrom(type)) continue;

                var name = aliases.TryGetValue(field.Name, out var alias) ? alias : field.Name;
                // The component's own subtree is searched before everything else, and names match
                // without regard to case. For a component type the object must also carry that
                // component; for example, an AudioSource field sudClick on _GM finds the child
                // sudClick.
                var found = Tree(component.gameObject).Concat(all)
                    .FirstOrDefault(o => string.Equals(o.name, name, StringComparison.OrdinalIgnoreCase) && (type == typeof(GameObject) || o.GetComponent(type) != null));
                // GameObject fields get the object and component fields get the component; if
                // nothing matches, the field stays null.
                if (found != null) field.SetValue(component, type == typeof(GameObject) ? found : (object)found.GetComponent(type));
            }
        }
    }
}
