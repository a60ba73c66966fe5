/*
 * Show fires the Run trigger on the assigned animator.
 */
using UnityEngine;

public class DropCrystalView : Singleton<DropCrystalView>
{
    public Animator anim;
    
    public void Show()
    {
        anim.SetTrigger("Run");
    }
}
