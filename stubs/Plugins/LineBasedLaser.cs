// Stand-in for 2D Laser Pack's TwoDLaserPack.LineBasedLaser: nothing is drawn; the laser holds the
// settings the game gives it (which sub-beam list is active, the arc's vertical extent).
using UnityEngine;

namespace TwoDLaserPack
{
    public class LineBasedLaser : MonoBehaviour
    {
        public int activeSubList;
        public float arcYMin;
        public float arcYMax;

        public void ActiveSubList(int index)
        {
            activeSubList = index;
        }

        public void SetArcY(float min, float max)
        {
            arcYMin = min;
            arcYMax = max;
        }
    }
}
