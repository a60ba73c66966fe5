/*
 * Plain container for the movement settings that EnemyFly.StartFly takes. Its StartFly only copies
 * the arguments into fields, with flyEndless defaulting to 0. It starts no tween, touches no
 * transform and has no delayFlyEndless field.
 */
using UnityEngine;

public class EnemyFlyObject
{
    /// <summary>
    /// The point list is stored as passed, so later changes to the caller's array show up here.
    /// </summary>
    public Vector3[] paths;
    public bool loopPath;
    public bool isCuver;
    public float durationMove;
    public bool hitTofly;
    public float durationHit;
    public bool jumpToChar;
    public float delayJump;
    public bool moveToChar;
    public float durationMoveToChar;
    public bool newType;
    public float delayTimeStart;
    public float flyEndless;

    public void StartFly(Vector3[] paths, bool loopPath, bool isCuver, float durationMove, bool hitTofly,
        float durationHit, bool jumpToChar, float delayJump, bool moveToChar, float durationMoveToChar, bool newType,
        float delayTimeStart, float flyEndless = 0)
    {
        this.paths = paths;
        this.delayTimeStart = delayTimeStart;
        this.loopPath = loopPath;
        this.isCuver = isCuver;
        this.durationMove = durationMove;
        this.hitTofly = hitTofly;
        this.durationHit = durationHit;
        this.jumpToChar = jumpToChar;
        this.delayJump = delayJump;
        this.moveToChar = moveToChar;
        this.durationMoveToChar = durationMoveToChar;
        this.newType = newType;
        this.flyEndless = flyEndless;
    }
}
