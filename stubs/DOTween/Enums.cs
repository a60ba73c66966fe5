// Stand-in for the DOTween tweening library (DG.Tweening): the enums and the callback delegate the
// game names (only the members it uses).
namespace DG.Tweening
{
    public delegate void TweenCallback();

    public enum Ease
    {
        Linear,
        InQuad,
        OutQuad,
        InOutQuad,
        OutCubic,
        OutQuint,
        OutSine
    }

    public enum LoopType
    {
        Restart,
        Yoyo
    }

    public enum RotateMode
    {
        // Each euler axis turns the short way (at most 180 degrees).
        Fast,
        // The euler angles run from the current ones to the given ones, full turns included.
        FastBeyond360
    }

    public enum PathType
    {
        Linear,
        CatmullRom
    }

    public enum PathMode
    {
        // The path moves the target without turning it.
        Ignore
    }
}
