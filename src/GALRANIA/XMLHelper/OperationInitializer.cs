/*
 * Builds the sample operations for the example data. Click and policy operations are given the
 * same static cost and effect lists, which the static constructor fills once before first use.
 * Building and technology operations instead get a prefixed display name plus the bare name. For
 * example, "X" becomes "建筑X" with "X" passed alongside.
 */
using UnityEngine;
using System.Collections.Generic;
namespace GALRANIA.XMLHelper
{
    public static class OperationInitializer
    {
        private static List<Cost> costs;
        private static List<Effect> effects;

        public static Operation InitializeClickOperation(string name)
        {
            return new ClickOperation(name)
            {Costs = costs, OnClickedEffects = effects};
        }

        public static Operation InitPolicyOperation(string name)
        {
            // Prefixes the name, so "X" becomes "政策X". Every policy built here lists the same two
            // fixed names as mutually exclusive, whatever name is passed in.
            return new PolicyOperation("政策" + name)
            {Costs= costs, OnClickedEffects = effects, MutuallyExclusive = new List<string>{"政策一","政策二"}};
        }
        
        public static Operation InitializeBuildingOperation(string name)
        {
            return new BuildingOperation("建筑" + name, name);
        }
        
        public static Operation InitializeTechOperation(string name)
        {
            return new TechnologyOperation("科技" + name, name);
        }

        /// <summary>
        /// Runs once, before the first call to any method here. Every operation built afterwards
        /// receives the same two lists, so they never come back null.
        /// </summary>
        static OperationInitializer()
        {
            costs = new List<Cost>()
            {
                new Cost("人力", 0.5f),
                new Cost("木头", 0.5f),
            };
            
            effects = new List<Effect>()
            {
                new ResDirectChangeEffect("人力", 0.07f),
                new ResDirectChangeEffect("木头", 0.03f),
            
            };


        }
    }
}
