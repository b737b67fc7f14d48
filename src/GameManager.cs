/*
 * Owns the game's save and the static lookup collections for resources, operations, buildings,
 * tabs and technologies. Awake loads either Save.xml from persistentDataPath or the default XML
 * lists. It registers each list by name so effects can resolve items through the static Get, and
 * it starts a save every 120 real seconds. Offline time counts as one in-game day per real minute,
 * is capped by OfflineMax and is credited to every resource through popups. Editor-only keys in
 * Update grant rewards, fill or empty resources and take screenshots.
 */
using GALRANIA.DataLoader;
using GALRANIA.XMLHelper;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameManager : MonoBehaviour
{
    /// <summary>
    /// Only the first instance sets this; a later instance leaves it unchanged and stays active.
    /// </summary>
    public static GameManager Ins;

    /// <summary>
    /// Serialized so the save is visible in the Inspector; this is also the object that is written
    /// to and read from Save.xml.
    /// </summary>
    [SerializeField]
    private PlayerData _save = new PlayerData();

    //所有资源, 到时候通过名字来找(也可以通过类型?)
    private static Collection<Res> _allRes = new Collection<Res>();
    /// <summary>
    /// These are static so Effect classes can resolve items by name through Get without an
    /// instance; the dictionaries hold the same objects as the lists in _save.
    /// </summary>
    private static Collection<Operation> _allOps = new Collection<Operation>();
    private static Collection<Building> _allBuildings = new Collection<Building>();
    private static Collection<Tab> _allTabs = new Collection<Tab>();
    private static Collection<Technology> _allTechs = new Collection<Technology>();

    //获取游戏截图
    private static int _screenshotCount = 0;
    //记录离线时间
    private int _offlineTime;

    private int _adWatchTimes;


    private void Awake()
    {
        if (Ins == null)
        {
            Ins = this;
        }

        //开发时用的, 生成初始化Xml
        CreatDefaultFiles();
        LoadGame();

        // WaitForSecondsRealtime ignores Time.timeScale, so saves stay 120 real seconds apart.
        StartCoroutine(AutoSave(120));
    }

    private void OnApplicationFocus(bool focus)
    {
        if (focus)
        {
            //在游戏回到前台时, 计算离线收益
            if (_save == null)
            {
                return;
            }

            // LastOnline moves forward only on save or when more than 5 days are credited, so
            // shorter absences keep accumulating from the same point.
            CalcOfflineProgress(_save.LastOnline);
        }
    }

    private int click = 0;
    private void Update()
    {
        if (Application.isEditor)
        {
            if (Input.GetMouseButtonDown(0))
            {
                // Logs Time.time at the first and the fiftieth click, which gives the time taken
                // for 50 clicks.
                if (click == 0)
                {
                    Debug.Log(Time.time);
                }
                click++;
                if (click == 50)
                {
                    Debug.Log(Time.time);
                }
            }

            //获得100天的收益
            if (Input.GetKeyDown(KeyCode.Q))
            {
                CalcReward(100);
            }
            //资源加满
            if (Input.GetKeyDown(KeyCode.F))
            {
                foreach (var item in _allRes.ToList())
                {
                    item.FullUp();
                }
            }
            //资源清零
            if (Input.GetKeyDown(KeyCode.E))
            {
                foreach (var item in _allRes.ToList())
                {
                    item.Zero();
                }
            }
            //屏幕截图
            if (Input.GetKeyDown(KeyCode.G))
            {
                // The counter is static and restarts at 0 on each run, so the numbering repeats
                // across runs.
                ScreenCapture.CaptureScreenshot("Assets/screenshot" + _screenshotCount + ".png");
                _screenshotCount++;
            }
        }
    }

    public void GenerateExample()
    {
        XMLExample.InitializeExample();
    }

    //开发时使用, 用来创建原始存档文件
    public void CreatDefaultFiles()
    {
        DataLoader.CreateDefaultFiles();
    }

    //重新开始游戏(删除存档)
    public void NewGame()
    {
        //先询问用户"是否想重置游戏"
        PopupPanel.Ins.DisplayPanel(
            "是否要重新开始游戏?", "是的", "不是",           
            () => Invoke("DoubleCheck", 0.5f),
            () =>
            {
                //继续游戏
                Debug.Log("继续游戏");
            }
            );
    }

    /// <summary>
    /// NewGame invokes this by name after 0.5 seconds, so renaming it breaks that call; this second
    /// prompt swaps the answer labels, so the reset runs from the second callback.
    /// </summary>
    private void DoubleCheck()
    {
        PopupPanel.Ins.DisplayPanel(
            "真的要重新开始游戏?", "不是", "是的",
            () =>
            {
                //继续游戏
                Debug.Log("继续游戏");
            },
            () =>
            {
                //清除所有DetailDisplay的显示, 避免报错
                DetailManager.SetDisplay(null);

                //删除存档
                string playerdataPath = Application.persistentDataPath + "/PlayerData/" + "Save.xml";
                // With Save.xml deleted, the scene reload below reruns Awake, and LoadGame then
                // starts from the default XML.
                if (File.Exists(playerdataPath))
                {
                    File.Delete(playerdataPath);
                }

                //刷新游戏
                SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
            }
            );
    }

    public void WatchAd()
    {
        //询问是否要观看广告
        PopupPanel.Ins.DisplayPanel(
            "是否要观看广告获得100天离线收益?", "是的", "不是",
            () =>
            {
                CalcReward(100);
            },
            () =>
            {
                //继续游戏
                Debug.Log("继续游戏");
            }
            );
    }

    public static T Get<T>(string name) where T : Unlockable
    {
        // Dispatches on T to the matching collection; any other type logs and returns null, and a
        // missing name also returns null.
        if (typeof(T) == typeof(Res))
        {
            return _allRes.GetByName(name) as T;
        }
        if (typeof(T) == typeof(Operation))
        {
            return _allOps.GetByName(name) as T;
        }
        if (typeof(T) == typeof(Building))
        {
            return _allBuildings.GetByName(name) as T;
        }
        if (typeof(T) == typeof(Tab))
        {
            return _allTabs.GetByName(name) as T;
        }
        if (typeof(T) == typeof(Technology))
        {
            return _allTechs.GetByName(name) as T;
        }

        Debug.Log("did not find" + name);
        return null;
    }



    public static List<T> GetList<T>() where T : Unlockable
    {
        // Only Res and Tab are handled, and any other T returns null; the as cast succeeds because
        // T is exactly the list's element type.
        if (typeof(T) == typeof(Res))
        {
            return _allRes.ToList() as List<T>;
        }
        if (typeof(T) == typeof(Tab))
        {
            return _allTabs.ToList() as List<T>;
        }
        return null;
    }

    //******************  Load里所有的咩~************************
    /// <summary>
    /// 载入游戏
    /// </summary>
    private void LoadGame()
    {
        string playerdataPath = Application.persistentDataPath + "/PlayerData/";
        Debug.Log(playerdataPath);
        XmlSerializer xmlSerializer = new XmlSerializer(typeof(PlayerData));
        if (!Directory.Exists(playerdataPath))
        {
            Directory.CreateDirectory(playerdataPath);
        }

        //第一次游玩, 读取初始化数组
        if (!File.Exists(playerdataPath + "Save.xml"))
        {
            // A first run builds everything from the defaults and returns early, so no offline
            // progress is computed.
            FreshGameFromXML();
            return;
        }

        // Trims anything after the closing PlayerData tag before deserializing.
        CheckDocComplete();

        using (FileStream stream = new FileStream(playerdataPath + "Save.xml", FileMode.Open))
        {
            _save = xmlSerializer.Deserialize(stream) as PlayerData;
        }

        // The collections must be rebuilt from the loaded lists before CalcOfflineProgress, which
        // credits rewards through _allRes.
        InitCollection();

        //计算离线进度
        CalcOfflineProgress(_save.LastOnline);
    }

    /// <summary>
    /// 后期遍历运行保存游戏数据
    /// </summary>
    /// <returns></returns>
    private IEnumerator AutoSave(float time)
    {
        while (true)
        {
            yield return new WaitForSecondsRealtime(time);
            SaveGame();
        }
    }

    /// <summary>
    /// 保存游戏
    /// </summary>
    public void SaveGame()
    {
        InfoPanel.Ins.DisplayInfo("正在保存...\n(游戏每2分钟会自动保存, 但还是记得要保存重要节点哦)", 1);
        string playerdataPath = Application.persistentDataPath + "/PlayerData" + "/";
        Debug.Log(playerdataPath);
        XmlSerializer xmlSerializer = new XmlSerializer(typeof(PlayerData));
        if (!Directory.Exists(playerdataPath))
        {
            Directory.CreateDirectory(playerdataPath);
        }

        //记录退出时间
        _save.LastOnline = System.DateTime.Now;

        // FileMode.Create truncates any existing save before writing.
        FileStream stream = new FileStream(playerdataPath + "Save.xml", FileMode.Create);
        xmlSerializer.Serialize(stream, _save);
        stream.Close();
        Debug.Log("saved");
    }

    //根据读取到的XML文档重新统计所有数据
    private void FreshGameFromXML()
    {
        //设置离线增加时间
        _save.OfflineMax = 100;
        _save.LastOnline = System.DateTime.Now;

        #region 初始化
        //加载资源
        _save.AllRes = DataLoader.LoadDefaultFromXML<Res>("AllResources.xml");
        _allRes.Initialize(_save.AllRes);
        //加载建筑
        _save.AllBuildings = DataLoader.LoadDefaultFromXML<Building>("AllBuildings.xml");
        _allBuildings.Initialize(_save.AllBuildings);

        _save.AllTech = DataLoader.LoadDefaultFromXML<Technology>("AllTechs.xml");
        _allTechs.Initialize(_save.AllTech);

        _save.AllTabs = DataLoader.LoadDefaultFromXML<Tab>("AllTabs.xml");
        _allTabs.Initialize(_save.AllTabs);

        // Operations load after buildings and techs are registered, because the generators below
        // look those up through Get; _allOps is filled last so the generated operations are
        // included.
        _save.AllOperations = DataLoader.LoadDefaultFromXML<Operation>("AllOperations.xml");



        GenerateBuildingOperations(_save.AllBuildings);
        GenerateTechOperations(_save.AllTech);

        _allOps.Initialize(_save.AllOperations);
        #endregion
    }

    private void InitCollection()
    {
        _allRes.Initialize(_save.AllRes);
        _allTechs.Initialize(_save.AllTech);
        _allTabs.Initialize(_save.AllTabs);
        _allBuildings.Initialize(_save.AllBuildings);
        _allOps.Initialize(_save.AllOperations);
    }

    //用建筑的表来初始化操作的表
    private void GenerateBuildingOperations(List<Building> buildings)
    {
        foreach(var building in buildings)
        {
            // The prefix separates a building's operation from a technology's with the same name,
            // since the collection rejects duplicate names.
            var op = new BuildingOperation("建筑" + building.Name, building.Name);
            op.IsUnlocked = Get<Building>(building.Name).IsUnlocked;
            _save.AllOperations.Add(op);
        }
    }

    private void GenerateTechOperations(List<Technology> techs)
    {
        foreach (var tech in techs)
        {
            var op = new TechnologyOperation("研究" + tech.Name, tech.Name);
            op.IsUnlocked = Get<Technology>(tech.Name).IsUnlocked;
            _save.AllOperations.Add(op);
        }
    }

    public void IncreaseOfflineMax(int days)
    {
        // Grows the cap used by CalcOfflineProgress; OfflineProgressEffect calls this.
        _save.OfflineMax += days;
    }

    private void CalcOfflineProgress(System.DateTime date)
    {
        //参考SAOSG的离线计算方式, 离线x秒, 现实中的1分钟等于游戏中的一天, 最大可以离线多少天
        _offlineTime = (int)(System.DateTime.Now - date).TotalSeconds / 60;
        if (_offlineTime > _save.OfflineMax)
        {
            _offlineTime = _save.OfflineMax;
        }

        //如果离开时间不超过5天算了吧
        if (_offlineTime <= 5)
        {
            // Up to 5 days credits nothing and leaves LastOnline unchanged.
            return;
        }
        // LastOnline moves forward before the popup so the same absence is not credited again on
        // the next focus or load.
        _save.LastOnline = System.DateTime.Now;
        // The first callback credits the counted days and the second twice as many, so 30 days
        // become 60.
        PopupPanel.Ins.DisplayPanel(
            $"你离开了{_offlineTime}天, 是否观看广告获得双倍离线收益?(现实中60秒, 游戏中一天, 最大离线天数{_save.OfflineMax})",
            "不看广告", "观看广告",
            () =>
            {
                // The callbacks read _offlineTime when they are invoked, not when the popup opens.
                CalcReward(_offlineTime);
            },
            () =>
            {
                CalcReward(_offlineTime * 2);
            }
        );
    }

    //统计所有的资源
    private void CalcReward(float days)
    {
        foreach (var item in _allRes.ToList())
        {
            item.Offline(days);
        }
    }

    //在存储路径下面确认store文件是否正确保存了, 并做修正
    private void CheckDocComplete()
    {
        //在存储路径下面确认store文件是否正确保存了
        string path = Application.persistentDataPath + "/PlayerData/Save.xml";
        //读取文件内容, 可能有读取不全的情况
        string content;
        using (StreamReader reader = new StreamReader(path))
        {
            content = reader.ReadToEnd();
        }

        //找最后的数据是否保存了
        int endIndex = content.IndexOf("</PlayerData>");
        // When no closing tag is found, the file is left untouched; otherwise the text is cut at
        // endIndex + 13, the length of </PlayerData>, so the tag is kept and only what follows it
        // is dropped.
        if (endIndex < 0)
        {
            return;
        }
        //只保留到结束标签为止的文本
        content = content.Substring(0, endIndex + 13);

        using (StreamWriter writer = new StreamWriter(path))
        {
            writer.Write(content);
        }
    }
}
