/*
 * Singleton holding shared game state; the campaign level cap starts at SyncDataUtil.MAX_LEVEL.
 */
using UnityEngine;
public class GameContext : TSingleton<GameContext>
{
	public float lastSpawShipTime;
	public bool isTutorial;
	public int maxLevelCampain = SyncDataUtil.MAX_LEVEL;
}
