/*
 * Animates a UI number counting from begin to end, and can blink the label's children. Roll sets
 * the range and duration; Update then adds a step per second each frame and snaps to end when the
 * time is up. The roll field is inverted: false means counting and true means finished.
 * UpdateHighScore and UpdateHighWave write a stored best value and start a blink of five hide and
 * show cycles through Fade and Fade2.
 */
using UnityEngine;

public class RollNumber : MonoBehaviour
{
    public int begin;
    private float tmp;
    public int end;
    private float speed;
    public bool hightScore;
    public bool highWave;
    public UnityEngine.UI.Text mesh;
    private float sec;
    private bool roll;
    private Transform mTransform;
    /// <summary>
    /// Shows left in the current blink; Fade2 resets it to 5 when done.
    /// </summary>
    int fadeCout = 5;
    private float timeRoll = 1;

    void Awake()
    {
        mTransform = transform;
    }

    void OnEnable()
    {
        // Without Roll, the step covers the whole range in one second.
        speed = (end - begin);
        tmp = begin;
        if (hightScore)
        {
            roll = false;
            mesh.text = PlayerPrefs.GetInt("HighScore" + GameManager.levelScene, 0) + string.Empty;
        }
        if (highWave)
        {
            roll = false;
            mesh.text = PlayerPrefs.GetInt("HighWave", 1) + string.Empty;
        }
    }

    public void SetRoll()
    {
        roll = false;
        // Restarts counting from 0 toward end at the current step; sec is not reset, so the time
        // limit already used still counts.
        begin = 0;
        tmp = begin;
    }

    // Update is called once per frame
    void Update()
    {
        if (roll)
        {
            return;
        }
        sec += Time.deltaTime;
        // Stepping stops once the truncated value equals end; otherwise the time check below
        // forces it.
        if ((int)tmp != end)
        {
            tmp += (Time.deltaTime * speed);

            // Example: Roll(0, 500, 2) gives a step of 250 per second, so the label reads about
            // 250 after one second and is forced to 500 at two seconds. A value at or below 0 also
            // snaps to end.
            if (sec >= timeRoll || tmp <= 0)
            {
                tmp = end;
                begin = end;
                roll = true;
            }
            mesh.text = (int)tmp + string.Empty;
        }
    }

    public void Roll(int start, int finish, float time = 1)
    {
        sec = 0;
        roll = false;
        this.begin = start;
        this.end = finish;
        speed = (end - begin) / time;
        tmp = begin;
        timeRoll = time;
    }
    public void UpdateHighScore()
    {
        mesh.text = PlayerPrefs.GetInt("HighScore" + GameManager.levelScene, 0) + string.Empty;
        Fade();
    }

    public void UpdateHighWave()
    {
        if(GameManager.Instance.isTournament)
        {
            mesh.text = PlayerPrefs.GetInt("HighWaveTournament", 0) + string.Empty;
        }else
        {
            mesh.text = PlayerPrefs.GetInt("HighWave", 1) + string.Empty;
        }

        Fade();
    }

    void Fade()
    {
        for (int i = 0; i < mTransform.childCount; i++)
        {
            mTransform.GetChild(i).gameObject.SetActive(false);
        }
        // Each Fade hides the children for 0.15 s before Fade2 shows them again, so five shows
        // make a blink of about 1.5 s.
        Invoke("Fade2", 0.15f);
    }

    private void Fade2()
    {
        fadeCout--;
        for (int i = 0; i < mTransform.childCount; i++)
        {
            mTransform.GetChild(i).gameObject.SetActive(true);
        }

        if (fadeCout <= 0)
        {
            fadeCout = 5;
            return;
        }
        Invoke("Fade", 0.15f);
    }
}
