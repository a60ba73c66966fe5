/*
 * Shows one to three star objects for a level, first hiding all of them and then placing the
 * visible ones on x: one star at 0, two at +20 and -20, three at 0, -40 and +40; any other count
 * leaves every star hidden.
 */
using UnityEngine;
using UnityEngine.UI;

public class StarOfLevel : MonoBehaviour
{
    public GameObject star1, star2, star3;

    public void Show(int star)
    {
        HiddenAll();
        if (star == 1)
        {
            star1.SetActive(true);
            star1.transform.localPosition = Vector3.zero;
        }
        else if (star == 2)
        {
            star1.SetActive(true);
            star1.transform.localPosition = new Vector3(20, 0, 0);
            star2.SetActive(true);
            star2.transform.localPosition = new Vector3(-20, 0, 0);
        }
        else if (star ==3)
        {
            star1.SetActive(true);
            star1.transform.localPosition = new Vector3(0, 0, 0);
            star2.SetActive(true);
            star2.transform.localPosition = new Vector3(-40, 0, 0);
            star3.SetActive(true);
            star3.transform.localPosition = new Vector3(40, 0, 0);
        }
    }

    void HiddenAll()
    {
        star1.SetActive(false);
        star2.SetActive(false);
        star3.SetActive(false);
    }
}
