/*
 * Data for equipment cards. EquipmentCard composes an instance graphic, instance data, a list of
 * buff elements, an economy block and settings holding the rarity. Each buff element pairs logic
 * (an Effects value with an integer) with its UI Image and Text references. The constructors of
 * the buff classes pre-allocate their list and nested objects.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using UnityEngine.UI;

namespace EquipmentCardClass
{
    [System.Serializable]
    public class BuffElementsClass
    {
        /// <summary>
        /// Starts empty, never null, when built through the constructor below.
        /// </summary>
        public List<BuffElementClass> elements;

        public BuffElementsClass()
        {
            elements = new List<BuffElementClass>();
        }
    }
    
    [System.Serializable]
    public class BuffElementClass
    {
        public LogicBuffClass logic;
        public GraphicBuffClass graphic;

        public BuffElementClass()
        {
            logic = new LogicBuffClass();
            graphic = new GraphicBuffClass();
        }
    }
    
    [System.Serializable]
    public class LogicBuffClass
    {
        public Effects effect;
        public int value; 
    }
    
    [System.Serializable]
    public class GraphicBuffClass
    {
        /// <summary>
        /// UI references, left null by the constructor of BuffElementClass and assigned elsewhere.
        /// </summary>
        public Image element;
        public Image icon;
        public Text valueText;
    }
    
    [System.Serializable]
    public class EconomyEquipmentClass
    {
        public int priceValue;
        public Text priceText; 
        
        /// <summary>
        /// Only the number is set; priceText stays null until a UI Text is assigned.
        /// </summary>
        public EconomyEquipmentClass(int _price)
        {
            priceValue = _price;
        }
    }
    
    [System.Serializable]
    public class InstanceEquipmentGraphicClass
    {
        public Sprite backCard;
        /// <summary>
        /// Image shown as an outline around the card when it is equipped.
        /// </summary>
        public Image outlineEquippedCard;
    }
    
    [System.Serializable]
    public class EquipmentCardSettings
    {
        public RarityCard rarity;
    }
}

public class EquipmentCard : Card
{
    public EquipmentCardClass.InstanceEquipmentGraphicClass graphicInstanceData;
    
    public EquipmentCardInstanceData instanceData;
    public EquipmentCardClass.BuffElementsClass buffsData;
    public EquipmentCardClass.EconomyEquipmentClass economyData;
    public EquipmentCardClass.EquipmentCardSettings settings;
}
