/*
 * Shows the final score with a reaction line chosen by score band, then on click, Z or Space
 * switches to an adventure part chosen by similar thresholds. Start reads score only once, so
 * SetScore must run before it for the text to match. Input is ignored while the waiter is waiting
 * and until EnableClick is called.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScoreWindow : MonoBehaviour
{
    public Waiter waiter;

    [SerializeField] Text scoreText;
    [SerializeField] Text himeText;

    const int scoreGoal = 20000;
    const int scoreGoal2 = 100000;
    const int scoreGoal3 = 500000;

    int score;

    bool clickEnabled = false;

    // Start is called before the first frame update
    void Start()
    {
        clickEnabled = false;
        scoreText.text = score.ToString();
        string hime = "";
        // Bands are tested from highest down with strict greater-than, so a score of exactly 20000
        // gets the line for the band above 15000.
        if(score > scoreGoal3)
        {
            hime = "＜ｱﾋﾞﾊﾞｰｰｰ!";
        }
        else if (score > scoreGoal2)
        {
            hime = "＜ｶﾅﾘｽｺﾞｲ!";
        }
        else if(score > scoreGoal)
        {
            hime = "＜ｽｺﾞｲ!";
        }
        else if(score > scoreGoal - 5000)
        {
            hime = "＜ﾓｳﾁｮｲ!";
        }
        else if(score > 3000)
        {
            hime = "＜ｶﾞﾝﾊﾞﾚ!";
        }
        else
        {
            hime = "＜ｿﾕｺﾄｱﾙﾖ";
        }

        himeText.text = hime;
    }

    // Update is called once per frame
    void Update()
    {
        if (waiter.isWaiting) { return; }
        if (!clickEnabled) { return; }
        // A mouse release over a UI element does not count, so clicking a button does not also
        // advance; the keys work wherever the pointer is.
        if ((!UnityEngine.EventSystems.EventSystem.current.IsPointerOverGameObject() &&
            Input.GetMouseButtonUp(0)) || Input.GetKeyDown(KeyCode.Z) || Input.GetKeyDown(KeyCode.Space))
        {
            // Unlike the text in Start, every score at or below 20000 leads to the same part.
            if(score > scoreGoal3)
            {
                PartSwitcher.SwitchToAdventurePartWithFade(415);
            }
            else if(score > scoreGoal2)
            {
                PartSwitcher.SwitchToAdventurePartWithFade(414);
            }
            else if(score > scoreGoal)
            {
                PartSwitcher.SwitchToAdventurePartWithFade(401);
            }
            else
            {
                PartSwitcher.SwitchToAdventurePartWithFade(402);
            }
        }
    }

    public void SetScore(int val)
    {
        score = val;
    }

    public void EnableClick()
    {
        clickEnabled = true;
    }

    public void PlaySound()
    {
        AudioController.PlaySE("ヒーロー");
    }
}
