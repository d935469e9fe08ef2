/*
 * Serializable record of one equipment card: its name, type, and sold and equipped flags. Its
 * setters fire no save topic, so a change here reaches none until some other setter fires one.
 */
using System;
using UnityEngine;
using Package.EventManager;

[Serializable]
public class EquipmentCardInstanceData
{
	[SerializeField] EquipmentCardEnum name;
	[SerializeField] EquipmentType type;
	[SerializeField] bool sold;
	[SerializeField] bool equipped;

	public EquipmentCardEnum Name
	{
		get
		{
			return name;
		}

		set
		{
			name = value;
		}
	}

	public EquipmentType Type
	{
		get
		{
			return type;
		}

		set
		{
			type = value;
		}
	}

	public bool Sold
	{
		get
		{
			return sold;
		}

		set
		{
			sold = value;
		}
	}

	public bool Equipped
	{
		get
		{
			return equipped;
		}

		set
		{
			equipped = value;
		}
	}
}
