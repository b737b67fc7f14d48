/*
 * The start: builds the game's scene in code, as the Unity scene holds it, and plays it on the
 * engine stand-in. The first argument, if given, is the data folder (Application.persistentDataPath).
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Main
/// </summary>
public static class Program
{
    /// <summary>
    /// LoadScene only marks scene 0 as pending, so BuildScene runs at the end of the first frame
    /// that Player.Play plays. The data folder is set before that, so it is in place before any
    /// scene code runs. Play then runs until the input has no more lines.
    /// </summary>
    public static void Main(string[] args)
    {
        if (args.Length > 0)
        {
            // A relative argument is resolved against the current directory here, so a later
            // change of directory does not move the data folder.
            Application.persistentDataPath = Path.GetFullPath(args[0]);
        }
        SceneManager.SceneBuilders = new System.Action[] { BuildScene };
        SceneManager.LoadScene(0);
        Player.Play(System.Console.In);
    }

    private static void BuildScene()
    {
        var root = new GameObject("Canvas");
        // The root stays inactive while the tree is built, so AddComponent wakes no behaviour.
        // SetActive(true) at the end then sends Awake and OnEnable only once every object and
        // link, such as the popup's fields, is in place.
        root.SetActive(false);

        var popup = Add<PopupPanel>(root, "Popup");
        popup.Info = Add<TextMeshProUGUI>(popup.gameObject, "PopupInfo");
        popup.Left = AddButton(popup.gameObject, "PopupLeft");
        popup.Right = AddButton(popup.gameObject, "PopupRight");
        Add<TextMeshProUGUI>(Add<InfoPanel>(root, "InfoPanel").gameObject, "InfoText");

        var game = Add<GameManager>(root, "GameManager");
        AddButton(root, "Save").onClick.AddListener(game.SaveGame);
        AddButton(root, "NewGame").onClick.AddListener(game.NewGame);
        AddButton(root, "WatchAd").onClick.AddListener(game.WatchAd);
        AddButton(root, "Example").onClick.AddListener(game.GenerateExample);
        Add<TimeManager>(root, "TimeManager");
        Add<AudioSource>(root, "AudioManager").gameObject.AddComponent<AudioManager>();
        Add<TextMeshProUGUI>(Add<DetailManager>(root, "Detail").gameObject, "DetailText");

        // There is one slot per resource in the shipped default data: an image named ResN with
        // ResNValue and ResNChange texts, N counting from 0.
        var resourceCount = LoadDefault<Res>("AllResources").Count;
        var resources = Add<ResMasterController>(root, "Resources").gameObject;
        for (int i = 0; i < resourceCount; i++)
        {
            var res = Add<Image>(resources, "Res" + i).gameObject;
            res.AddComponent<ResController>();
            Add<TextMeshProUGUI>(res, "Res" + i + "Value");
            Add<TextMeshProUGUI>(res, "Res" + i + "Change");
        }

        var tabs = LoadDefault<Tab>("AllTabs");
        var tabBar = Add<TabMasterController>(root, "Tabs").gameObject;
        for (int i = 0; i < tabs.Count; i++)
        {
            AddButton(tabBar, "Tab" + i).gameObject.AddComponent<TabController>();
        }
        var content = Add<TabContent>(root, "TabContent").gameObject;
        // There are as many operation slots as the most operations any tab has, and each starts
        // inactive. An empty tab list makes Max throw InvalidOperationException.
        for (int i = 0; i < tabs.Max(t => t.Operations.Count); i++)
        {
            var op = Add<OperationController>(content, "Op" + i).gameObject;
            // The Operate button also gets an Image, so its colour is printed on the screen.
            AddButton(op, "Op" + i + "Operate").gameObject.AddComponent<Image>();
            AddButton(op, "Op" + i + "Detail");
            op.SetActive(false);
        }

        var tester = Add<AndroidTester>(root, "AndroidTester");
        AddButton(root, "Toast").onClick.AddListener(tester.MakeToast);
        AddButton(root, "Sum").onClick.AddListener(() => tester.GetSum());
        AddButton(root, "Send").onClick.AddListener(tester.UnitySendAndroid);

        root.SetActive(true);
    }

    /// <summary>
    /// Creates a child named name under parent and gives it one new T; the new object is reached
    /// through the component's gameObject.
    /// </summary>
    private static T Add<T>(GameObject parent, string name) where T : Component, new()
    {
        return new GameObject(name, parent).AddComponent<T>();
    }

    // A button with its text label.
    private static Button AddButton(GameObject parent, string name)
    {
        var button = Add<Button>(parent, name);
        Add<TextMeshProUGUI>(button.gameObject, name + "Text").SetText(name);
        return button;
    }

    /// <summary>
    /// Takes the first TextAsset in Resources/DefaultData whose file name without extension equals
    /// name, and reads its XML as a List&lt;T&gt;. If no asset matches, First throws
    /// InvalidOperationException.
    /// </summary>
    private static List<T> LoadDefault<T>(string name)
    {
        var data = Resources.LoadAll<TextAsset>("DefaultData").First(a => a.name == name);
        return (List<T>)new XmlSerializer(typeof(List<T>)).Deserialize(new StringReader(data.text));
    }
}
