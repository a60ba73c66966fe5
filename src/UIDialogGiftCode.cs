/*
 * Gift code popup: checkcode sends the typed code to FirebaseManager.GetAwardByCode. It loads the
 * "Gift" scene on success, and on failure swaps the hint text for an error text.
 */
using UnityEngine;
using UnityEngine.UI;
public class UIDialogGiftCode : SingletonPopup<UIDialogGiftCode>
{
    public Button btnClose;
    public GameObject TextEr, FillText;
    public InputField _InputFiled;
    /// <summary>
    /// action blocks a second request while one is pending; IsEr records that an error for a
    /// rejected code is on screen.
    /// </summary>
    bool IsEr = false, action=true;

    void Start()
    {
        FillText.SetActive(true);
        TextEr.SetActive(false);
        IsEr = false;
        btnClose.onClick.AddListener(delegate {
            Hide();
        });
    }


    public void Show()
    {
        this.Show(analytic: false);
    }
    public void checkcode()
    {
        if (action)
        {
            action = false;
            // Once an error is shown, the next check closes the popup instead of sending another
            // code.
            if (!IsEr)
            {
                string a = _InputFiled.text;
                FirebaseManager.Instance.GetAwardByCode(a, delegate (bool callback)
                {
                    if(callback)
                    {
                        Debug.Log("Callback true");
                        WaitScene.Instance.LoadScene("Gift");
                        Hide();
                    }
                    else
                    {
                        Debug.Log("Callback false");
                        FillText.SetActive(false);
                        TextEr.SetActive(true);
                        IsEr = true;
                        // Checking is enabled again only after a failure; the success path hides
                        // the popup instead.
                        action = true;
                    }

                });
            }
            else
            {
                action = true;
                Hide();
                return;
            }
        }                    
    }
}
