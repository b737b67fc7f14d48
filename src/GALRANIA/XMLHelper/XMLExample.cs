/*
 * Writes one sample XML file per data kind (resources, buildings, operations, tabs, technologies)
 * into an XMLHelper folder under the app's persistent data path. InitializeExample drives five
 * builders. Each builder makes a one-entry list, or four entries for operations, hands it to the
 * shared generic Serialize, and returns it. Operation entries come from OperationInitializer,
 * while the other kinds use local factory methods with fixed sample costs, effects and unlocks.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;


namespace GALRANIA.XMLHelper
{
    /// <summary>
    /// 仅用作示例
    /// </summary>
    public static class XMLExample
    {
        /// <summary>
        /// Runs the five builders in turn. Each one writes its own file and returns its list, but
        /// the lists are discarded here, so the files are the only result.
        /// </summary>
        public static void InitializeExample()
        {
            
            InitializeResources();
            InitializeBuildings();
            InitializeOperations();
            InitializeTabs();
            InitializeTechnology();

        }

        private static List<Res> InitializeResources()
        {
            var data = new List<Res>
            {
                InitializeRes("资源例子"),
            };
            Serialize("ResourcesExample.xml", data);
            return data;
        }
        
        private static List<Building> InitializeBuildings()
        {
            var data = new List<Building>
            {
                InitializeBuilding("建筑例子"),
                
            };



            Serialize("BuildingsExample.xml", data);
            return data;
        }

        private static List<Operation> InitializeOperations()
        {
            
            // One operation of each kind goes into a single List<Operation>, so the one file holds
            // click, building, technology and policy entries side by side.
            var data = new List<Operation>
            {
                OperationInitializer.InitializeClickOperation("单点行为例子"),
                OperationInitializer.InitializeBuildingOperation("建筑行为例子"),
                OperationInitializer.InitializeTechOperation("科技行为例子"),
                OperationInitializer.InitPolicyOperation("政策行为例子"),
                
            };
            
            Serialize("OperationsExample.xml", data);
            return data;
        }
        
        private static List<Tab> InitializeTabs()
        {
            var data = new List<Tab>
            {
                InitializeTab("分栏例子"),
            };
            Serialize("TabsExample.xml", data);
            return data;
        }

        private static List<Technology> InitializeTechnology()
        {
            var data = new List<Technology>
            {
                InitializeTech("科技例子"),
            };
            Serialize("TechsExample.xml", data);
            return data;
        }
        
        ///<summary>
        /// 序列化初始化后的数据
        /// </summary>
        private static void Serialize<T>(string fileName, List<T> data)
        {
            // All example files share this folder. It is created on the first call, and later
            // calls reuse it.
            var path = Application.persistentDataPath + "/XMLHelper/";
            if (!Directory.Exists(path))
            {
                Directory.CreateDirectory(path);
            }
            // Serializes the whole list type. The XML root is therefore the list itself (for
            // example ArrayOfRes), with one child element per entry.
            var xmlS = new XmlSerializer(typeof(List<T>));
            var fs = new FileStream(path+fileName,FileMode.Create);
            xmlS.Serialize(fs,data);
            fs.Close();
        }


        private static Res InitializeRes(string name)
        {
            return new Res(name, "fill", 500, true);
        }

        private static Building InitializeBuilding(string name)
        {

            // Fresh lists per call, so this building's costs and effects are not tied to the
            // static lists in OperationInitializer.
            var costs = new List<Cost>();
            var effects = new List<Effect>();
            
            
            costs.Add(new Cost("人力", 100));
            costs.Add(new Cost("石头", 100));
            

            // One effect unlocks an operation by name. The other scales a resource's growth, with
            // the Growth carrying this building's name and Multiply as its mode.
            effects.Add(new UnlockEffect<Operation>("科技魔法学"));
            effects.Add(new ResGrowthModEffect(new Growth("科学", 0.1f, name, ModType.Multiply)));

            return new Building(name, "fill", 1.15f, true, costs, effects);
        }
        
        private static Tab InitializeTab(string name)
        {

            var data = new Tab(name, true);
            data.AddOperation("收集食物");
            data.AddOperation("收集木头");
            data.AddOperation("收集石头");
            data.AddOperation("不可描述");
            data.AddOperation("煮饭");
            data.AddOperation("研磨");
            data.AddOperation("熔炼");

            return data;
        }
        
        private static Technology InitializeTech(string name)
        {
            // The cost list is left empty, so this technology is written with no costs.
            var costs = new List<Cost>();
            var effects = new List<Effect>();
            
            

            // Effects can unlock both operations and resources, chosen by the generic type
            // argument. The growth modifier records the technology's name as its source.
            effects.Add(new UnlockEffect<Operation>("建筑矿场"));
            effects.Add(new UnlockEffect<Res>("煤炭"));
            effects.Add(new UnlockEffect<Operation>("研磨"));
            effects.Add(new ResGrowthModEffect(new Growth("矿石", 0.2f, name, ModType.Multiply)));

            return new Technology(name, "fill", true, costs, effects);
        }
    }
    
    
}
