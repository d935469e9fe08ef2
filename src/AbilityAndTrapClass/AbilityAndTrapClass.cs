/*
 * Serializable data shapes for card effects. An EffectClass holds a top and a bottom list of
 * entries, and each entry pairs a logic part (an Effects value, a PathName and integer values)
 * with a graphic part (a UI Image and Text). The constructors allocate these lists and nested
 * objects, so instances built through them start with empty lists rather than nulls.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

namespace AbilityAndTrapClass
{
    [System.Serializable]
    public class EffectClass
    {
        public List<LogicAndGraphicAbilityTrap> top;
        public List<LogicAndGraphicAbilityTrap> bottom;

        public EffectClass()
        {
            top = new List<LogicAndGraphicAbilityTrap>();
            bottom = new List<LogicAndGraphicAbilityTrap>();
        }
    }

    [System.Serializable]
    public class LogicAndGraphicAbilityTrap
    {
        public LogicAbilityTrap logic;
        public GraphicAbilityTrap graphic;

        public LogicAndGraphicAbilityTrap()
        {
            logic = new LogicAbilityTrap();
            graphic = new GraphicAbilityTrap();
        }
    }
    
    [System.Serializable]
    public class LogicAbilityTrap
    {
        public Effects effect;
        public PathName effectPath;
        public List<int> values;

        public LogicAbilityTrap()
        {
            values = new List<int>();
        }
    }
    
    [System.Serializable]
    public class GraphicAbilityTrap
    {
        /// <summary>
        /// GraphicAbilityTrap has no constructor, so these UI references stay null until they are
        /// assigned.
        /// </summary>
        public Image icon;
        public Text text;
    }
}
