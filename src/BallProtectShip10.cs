/*
 * Caches a damage value, read from the ship controller's ball damage table at the player's current
 * bullet level on every enable.
 */
using PathologicalGames;
using UnityEngine;

public class BallProtectShip10 : MonoBehaviour
{
    public Ship10Controller ship10Controller;
    public float dmg;

    public BallProtectShip10()
    {
    }

    private void OnEnable()
    {
        this.dmg = this.ship10Controller.dmgBall[PlayerController.Instance.levelBull];
    }
}
