using UnityEngine;
using UnityEngine.EventSystems;


/// <summary>
/// Scales a collider object up on hover and raises OnClickButton on release.
/// </summary>
public class EventClickButton : MonoBehaviour
{

    public SoundFollow sound;

    public delegate void ClickButton();

    public event ClickButton OnClickButton;

    public string methodName;
    Vector3 saveScale;
    public bool dontScale;
	private Transform mTransform;


	/// To make my life a little easier, I keep a cached copy of the Transform
	/// around. It's not technically necessary under Unity 5, as this script
	/// will always have a Transform -- but, I don't want to go through and 
	/// replace all of my existing Transform references, so caching one here
	/// will let the rest of the script keep working.
	void Awake ()
	{
		mTransform = transform;
	}


    void Start()
    {
        // The scale is saved in Start, so changes made before Start become the reset scale.
        saveScale = transform.localScale;

    }

	// This function gets caled whenever the pointer is positioned over the
	// GameObject that this script has been assigned it.
	public void OnMouseEnter()
    {
		if(!dontScale)
		{
			
			// Multiplies rather than sets, so two enters without an exit grow it twice; exit and
			// click restore the saved scale.
			mTransform.localScale *= 1.1f;
		}
	}

	// This function gets called whenever a the pointer is moved off the
	// top of the GameObject with this script assigned to it. 
	public void OnMouseExit()
	{
		mTransform.localScale = saveScale;

	}

    public void OnMouseUpAsButton()
    {
		mTransform.localScale = saveScale;
		if (OnClickButton != null)
            OnClickButton.Invoke();

    }

}
