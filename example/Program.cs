// The start: it plays Unity's part. It registers the builders of the scenes that the scripts expect,
// loads "Loading", then reads commands from standard input, one a line (click NAME, wait SECONDS,
// axis NAME VALUE, quit), and prints what shows after each.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Drives the stub engine from text and from the scene builders below. Each builder runs with
/// Engine's building flag set and only gets Awake calls once it returns, so fields wired after
/// AddComponent, as in Loading, are in place before any Awake reads them.
/// </summary>
public static class Program
{
    public static void Main()
    {
        // Start already runs one frame, so the first screen shows the Loading scene after its
        // Awake and Start calls.
        Start();
        Console.WriteLine(Screen());
        string line;
        // Quitted is checked before ReadLine, so after a quit command the loop ends without
        // waiting for another line; end of input (null) also ends it.
        while (!Engine.Quitted && (line = Console.ReadLine()) != null)
        {
            Run(line);
            Console.WriteLine(Screen());
        }
    }

    // registers the scenes and loads the first
    public static void Start()
    {
        // Reset destroys every root, the objects kept across loads among them, so calling Start
        // again begins from nothing instead of stacking a second GlobalManager on the first.
        Engine.Reset();
        Engine.RegisterScene("Loading", Loading);
        Engine.RegisterScene("Menu", Menu);
        // Level_0 to Level_11 all share one builder; which level is played lives in
        // GlobalManager.level, not in the scene.
        for (int i = 0; i < 12; i++)
            Engine.RegisterScene("Level_" + i, Level);
        // LoadScene only records the name; the Frame below runs LoadNow, which builds the scene,
        // wakes its roots and then calls Start.
        SceneManager.LoadScene("Loading");
        Engine.Frame();
    }

    public static void Run(string line)
    {
        // RemoveEmptyEntries drops the gaps left by repeated spaces; an empty line gives no words,
        // FirstOrDefault gives null, and the default branch prints the usage.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        switch (words.FirstOrDefault())
        {
            case "click":
                Click(words[1]);
                break;
            case "wait":
                // InvariantCulture makes "0.5" parse with a dot whatever the machine's locale.
                Wait(float.Parse(words[1], CultureInfo.InvariantCulture));
                break;
            case "axis":
                Engine.SetAxis(words[1], float.Parse(words[2], CultureInfo.InvariantCulture));
                break;
            case "quit":
                Application.Quit();
                break;
            default:
                Console.WriteLine("commands: click NAME, wait SECONDS, axis NAME VALUE, quit");
                break;
        }
    }

    // taps the active, interactable button of that name, then runs a frame
    public static bool Click(string name)
    {
        // Shown only reaches objects still among the roots, and the filter also drops disabled or
        // non-interactable buttons, so the greyed Buy_N of the store cannot be clicked; when two
        // buttons share a name, the first in root and child order is taken.
        Button button = Shown<Button>().FirstOrDefault(b => b.name == name && b.enabled && b.interactable);
        if (button == null)
        {
            Console.WriteLine("no button " + name);
            return false;
        }
        // The listeners run at once; the frame after them lets a scene load, new objects' Start
        // calls and queued Destroy calls caused by the click take effect.
        button.onClick.Invoke();
        Engine.Frame();
        return true;
    }

    public static void Wait(float seconds)
    {
        // The frame count is seconds over 0.02, rounded: wait 1 runs 50 frames, while wait 0.01
        // gives 0.5, which Math.Round takes to the even 0, so no frame runs.
        for (int frame = 0; frame < Math.Round(seconds / Engine.FrameTime); frame++)
            Engine.Frame();
    }

    /// <summary>
    /// Engine.Roots leaves out prefabs taken out of the roots by Engine.Asset or Engine.Store, so
    /// stored templates never appear on screen.
    /// </summary>
    public static T[] Shown<T>() => Engine.Roots.SelectMany(root => root.GetComponentsInChildren<T>()).ToArray();

    public static string Screen()
    {
        // Null in the Loading and Menu scenes, whose objects have no Player tag, and then the last
        // line is left out.
        GameObject player = GameObject.FindGameObjectWithTag("Player");
        // Images without a sprite are skipped; unlike Click, buttons that are off still show,
        // marked "(off)".
        return "texts: " + string.Join(" | ", Shown<Text>().Select(t => t.name + ": " + t.text))
            + "\nimages: " + string.Join(" | ", Shown<Image>().Where(i => i.sprite != null).Select(i => i.name + ": " + i.sprite.name))
            + "\nbuttons: " + string.Join(" | ", Shown<Button>().Select(b => b.name + (b.enabled && b.interactable ? "" : " (off)")))
            + (player == null ? "" : "\nPlayer: " + player.transform.position);
    }

    // a named child with its components
    static GameObject Add(Transform parent, string name, params Type[] components)
    {
        var gameObject = new GameObject(name);
        gameObject.transform.parent = parent;
        foreach (Type type in components)
            gameObject.AddComponent(type);
        return gameObject;
    }

    static T Add<T>(Transform parent, string name) where T : Component => Add(parent, name, typeof(T)).GetComponent<T>();

    static Sprite Art(string path)
    {
        // The sprite is named after the path's last part: "Sprites/notice/next" gives "next"; a
        // path without a slash keeps its whole text, since LastIndexOf gives -1 and the cut starts
        // at 0.
        var sprite = new Sprite { name = path.Substring(path.LastIndexOf('/') + 1) };
        Engine.Store(path, sprite);
        return sprite;
    }

    public static void Loading()
    {
        // Stored under the paths that SoundManager.PlaySound loads, "Sounds/" plus the name.
        foreach (string sound in new[] { "Btn", "Bgm", "Pass" })
            Engine.Store("Sounds/" + sound, new AudioClip { name = sound });
        Add(null, "LorbetraPay", typeof(LorbetraPay));
        // Both on one object, so GetComponent<SoundManager> in GlobalManager.Awake finds the sound
        // player.
        Add(null, "GlobalManager", typeof(GlobalManager), typeof(SoundManager));
        var manager = Add<JALRITIA_Manager>(null, "JALRITIA_Manager");
        var notice = Add<JALRITIA_NoticeUI>(null, "Notice");
        notice.NoticeText = Add<Text>(notice.transform, "NoticeText");
        notice.ClickBtn = Add(notice.transform, "ClickBtn", typeof(Button), typeof(Image)).GetComponent<Button>();
        notice.CloseBtn = Add<Button>(notice.transform, "CloseBtn");
        notice.WBtn = Add<Button>(notice.transform, "WBtn");
        notice.GiftIma = Add<Image>(notice.transform, "GiftIma");
        notice.NoticeStr = new[] { "Notice page 1", "Notice page 2" };
        notice.ClickBtnIma = new[] { Art("Sprites/notice/next"), Art("Sprites/notice/get") };
        // Engine.Asset takes the notice out of the roots: it gets no frame calls and never shows;
        // only copies made from it do.
        manager.pfNotice = Engine.Asset(notice.gameObject);
        var pop = Add<JALRITIA_PopUI>(null, "Pop");
        pop.okBtn = Add<Button>(pop.transform, "okBtn");
        pop.text = Add<Text>(pop.transform, "text");
        manager.pfPop = Engine.Asset(pop.gameObject);
        // SuccessBuy and FailBuy become prefabs in the same way, each holding an Info and a Text.
        manager.successBuy = Engine.Asset(Add(null, "SuccessBuy", typeof(Info), typeof(Text)));
        manager.failBuy = Engine.Asset(Add(null, "FailBuy", typeof(Info), typeof(Text)));
        var load = Add<JALRITIA_LoadGame>(null, "LoadGame");
        load.slider = Add<Slider>(load.transform, "Slider");
        load.NeedLoadSceneName = "Menu";
    }

    public static void Menu()
    {
        // The level pictures end in 0 to 11 and the stars in 0 to 3, the path-plus-index pattern
        // that UIManager.GetSpritesByPath reads; four star sprites cover GetStarByLevel's 0 to 3.
        foreach (string path in new[] { "Sprites/main/main_btn_soundon", "Sprites/main/main_btn_soundoff", "Sprites/shop/shop/shop_btn_buy", "Sprites/UAV/UAV/UAV_btn_use" })
            Art(path);
        for (int i = 0; i < 12; i++)
            Art("Sprites/level/level_pic_l" + i);
        for (int i = 0; i < 4; i++)
            Art("Sprites/level/level_pic_star" + i);
        // The level button is a stored template: Engine.Store removes it from the roots, so it
        // never shows as a live button.
        GameObject levelButton = Add(null, "Level_0_Btn_N", typeof(Button));
        Add(levelButton.transform, "Level_Txt_N", typeof(Text));
        Add(levelButton.transform, "Level_Img_N", typeof(Image));
        Add(levelButton.transform, "Star_N", typeof(Image));
        Add(levelButton.transform, "BestTime", typeof(Text));
        Add(levelButton.transform, "Lock");
        Engine.Store("Prefabs/Menu/Level_0_Btn_N", levelButton);
        Engine.Store("Prefabs/Menu/Own", Add(null, "Own"));
        Engine.Store("Prefabs/Menu/Equiped", Add(null, "Equiped"));
        GameObject price = Add(null, "Price");
        Add(price.transform, "Price_Txt", typeof(Text));
        Engine.Store("Prefabs/Menu/Price", price);

        // UIManager.Awake gathers the children whose names end in "_P"; LoginDay does not, so it
        // is never a panel that SwitchPanel hides.
        GameObject canvas = Add(null, "Canvas", typeof(UIManager));
        canvas.tag = "MainCanvas";
        Transform main = Add(canvas.transform, "Main_P", typeof(MainPanelController)).transform;
        Add(main, "GoldNum_N", typeof(Text));
        Add(main, "Mute_N", typeof(Button), typeof(Image));
        Children(main, typeof(Button), "Level_N", "Store_N", "Gold_N", "Exit_N", "AD_N", "Upgrade_N");
        Children(main, typeof(WidgetsBehaviour), "Drone_N", "Store_Img_N", "Level_Img_N", "Upgrade_Img_N", "AD_Img_N", "Gold_Img_N");

        Transform level = Add(canvas.transform, "Level_P", typeof(LevelPanelController)).transform;
        Add(level, "GoldNum_N", typeof(Text));
        Add(level, "Content_N");
        Children(level, typeof(Button), "Return_N", "Play_N");

        Transform store = Add(canvas.transform, "Store_P", typeof(StorePanelController)).transform;
        Add(store, "GoldNum_N", typeof(Text));
        Children(store, typeof(Button), "Back_N", "Gold_N", "Buy_N");
        // The store's Buy_N starts not interactable, so Click refuses it and the screen marks it
        // "(off)".
        store.Find("Buy_N").GetComponent<Button>().interactable = false;
        Add(store, "Buy_Img_N", typeof(Image));
        Add(store, "Buy_Circle_N", typeof(WidgetsBehaviour));
        for (int i = 0; i < 4; i++)
            Add(store, "Drone_" + i + "_N", typeof(Button), typeof(WidgetsBehaviour));
        for (int i = 0; i < 4; i++)
            Add(store, "State_" + i + "_N");

        Transform gold = Add(canvas.transform, "Gold_P", typeof(GoldPanelController)).transform;
        Add(gold, "GoldNum_N", typeof(Text));
        Children(gold, typeof(Button), "Back_N", "Buy_N");
        Add(gold, "Buy_Circle_N", typeof(WidgetsBehaviour));
        Add(gold, "Selected_N");
        for (int i = 0; i < 4; i++)
            Add(Add(gold, "Slot_" + i).transform, "GoldBtn_" + i + "_N", typeof(Button));

        Transform upgrade = Add(canvas.transform, "Upgrade_P", typeof(UpgradePanelController)).transform;
        Add(upgrade, "GoldNum_N", typeof(Text));
        Children(upgrade, typeof(Button), "Back_N", "Gold_N");
        // Each stat gets four widgets, such as Control_Level_N, Control_Price_N, Control_Btn_N and
        // Control_Bar_N.
        foreach (string stat in new[] { "Control_", "Life_", "Armor_" })
        {
            Children(upgrade, typeof(Text), stat + "Level_N", stat + "Price_N");
            Add(upgrade, stat + "Btn_N", typeof(Button));
            Add(upgrade, stat + "Bar_N", typeof(Image));
        }

        Add(Add(canvas.transform, "Loading_P", typeof(LoadingPanelController)).transform, "Progress_N", typeof(Slider));

        var login = Add<JALRITIA_LoginDayUI>(canvas.transform, "LoginDay");
        login.IsTest = false;
        login.login = Add(login.transform, "Login");
        // One button fills both fields, SignBtn and signBtn.
        login.SignBtn = login.signBtn = Add(login.login.transform, "SignBtn", typeof(Button), typeof(Image)).GetComponent<Button>();
        // Seven markers, Signed_1 to Signed_7, at indexes 0 to 6.
        login.signIma = Enumerable.Range(1, 7).Select(day => Add(login.login.transform, "Signed_" + day)).ToArray();
        login.btnSprite = new[] { Art("Sprites/login/signed"), Art("Sprites/login/sign") };
        login.CloseBtn = Add<Button>(login.transform, "LoginCloseBtn");

        // The menu's drone has only propellers: no Rigidbody and no Player tag, so no Player line
        // shows in the menu.
        Add(null, "Drone", typeof(DronePropelers));
    }

    public static void Level()
    {
        GameObject canvas = Add(null, "Canvas", typeof(UIManager));
        canvas.tag = "MainCanvas";
        GameObject result = Add(canvas.transform, "Result_P", typeof(ResultPanelController));
        Transform pass = Add(result.transform, "Pass_N").transform;
        Add(pass, "TimeSpend_N", typeof(Text));
        Sprite star = Art("Sprites/level/level_pic_star1");
        for (int i = 1; i <= 3; i++)
            Add<Image>(pass, "Star_" + i + "_N").sprite = star;
        Children(pass, typeof(Button), "Pass_Again_N", "Pass_Back_N", "Pass_Next_N");
        Children(Add(result.transform, "Fail_N").transform, typeof(Button), "Fail_Again_N", "Fail_Back_N");
        // The result panel is built and then switched off; ChildrenRegister also gathers inactive
        // children, so its pass and fail widgets can still be found while it is hidden.
        result.SetActive(false);

        GameObject drone = Add(null, "Drone", typeof(Rigidbody), typeof(DroneMovement), typeof(DronePropelers));
        // DroneGameManager.Start and the camera's Awake find the drone by this tag.
        drone.tag = "Player";
        drone.transform.position = new Vector3(0f, 5f, 0f);
        GameObject end = Add(null, "End");
        end.tag = "End";
        // The end is 40 along z at the start's height; the finish needs a distance under 2, so the
        // drone must cover more than 38 units, while sinking from 5 to 0 fails the run.
        end.transform.position = new Vector3(0f, 5f, 40f);
        Add(null, "Camera", typeof(DroneCamera), typeof(CameraController));
        Add(null, "DroneGameManager", typeof(DroneGameManager));
    }

    /// <summary>
    /// One child per name, each with the same single component.
    /// </summary>
    static void Children(Transform parent, Type component, params string[] names)
    {
        foreach (string name in names)
            Add(parent, name, component);
    }
}
