using System;

/// <summary>
/// One rock of a rock wave as CreateDataRock writes it.
/// </summary>
[Serializable]
public class StoneObject {
	public float x;
	public int percentDrop;
	public bool isDrop;
	public int point;
	public int type;
	public float hp;
	public float speed;
	public float delayTime;
}
