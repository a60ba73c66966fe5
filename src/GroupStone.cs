/*
 * A serializable container that collects StoneObject instances in an untyped ArrayList through
 * AddStone.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class GroupStone
{
	public ArrayList arraySo;
	public GroupStone()
	{
		this.arraySo = new ArrayList();
	}
	public void AddStone(StoneObject stone)
	{
		this.arraySo.Add(stone);
	}
}
