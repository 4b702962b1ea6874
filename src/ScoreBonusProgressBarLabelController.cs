/*
 * Shows a multiplier such as x1.5 and a shortened score; highlight turns the multiplier green, and
 * nothing in this class sets it back.
 */
using UnityEngine;

public class ScoreBonusProgressBarLabelController : MonoBehaviour
{
    public UILabel multiplierText;
    public UILabel scoreText;
    
    public void SetDetails(double multiplier, int score, bool highlight)
    {
        multiplierText.text = "x" + multiplier;
        scoreText.text = Utilities.ShrinkIntToThousands(score);
        if (highlight)
        {
            multiplierText.color = Color.green;
        }
    }
}
