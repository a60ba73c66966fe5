/*
 * Greys out a title, a text and a button while ItemManager.isDrag is false, and restores them when
 * it turns true. It polls the flag every frame.
 */
using UnityEngine;

public class CheckingTouch : MonoBehaviour
{
    public TextMesh title;
    public TextMesh content;

    public Collider2D boxButton;
    public SpriteRenderer clButton;
    bool check;

    // Use this for initialization
    void Start()
    {
        // check is seeded as the opposite of the current state, so the first Update always applies
        // the matching look.
        if (ItemManager.isDrag)
            check = false;
        else
            check = true;
    }

    // Update is called once per frame
    void Update()
    {
        UpdateColor();
    }

    void UpdateColor()
    {
        if (ItemManager.isDrag)
        {
            // check remembers the applied state, so the components are only touched when isDrag
            // changes.
            if (check)
                return;
            check = true;
            Color clText = Color.white;
            clText.a = 1;
            title.color = clText;
            content.color = clText;
            boxButton.enabled = true;
            clButton.color = clText;
        }
        else
        {
            if (!check)
                return;
            check = false;
            Color clText = Color.white;
            clText.a = 0.3f;
            title.color = clText;
            content.color = clText;
            boxButton.enabled = false;
            clButton.color = clText;
        }
    }
}
