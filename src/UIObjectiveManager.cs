/*
 * Displays the current objective: a title label, an optional progress/total counter, an intro line
 * and a completion star. UIController calls SetObjectiveElements first to choose the title and
 * show the counter, then an append or total setter, then progress updates. ShowObjectiveComplete
 * swaps the counter for the star and the "Complete!" text.
 */
using UnityEngine;

public class UIObjectiveManager : MonoBehaviour {

    public UISprite star;
    public UILabel objectiveIntroText;
    public UILabel objectiveText;
    public UILabel objectiveProgress;
    public UILabel objectiveTotal;
    public UILabel objectiveSlashText;

    public void SetIntroObjectiveText(string objectiveText) {
        objectiveIntroText.text = objectiveText;
    }
    
    /// <summary>
    /// Kill and spark objectives turn the counter on, while other types leave its visibility as it
    /// was. An unknown type only logs an error and leaves the title unchanged.
    /// </summary>
    public void SetObjectiveElements(ThriftProtocol.ObjectiveType type) {
        switch (type) {
            case ThriftProtocol.ObjectiveType.MeleeKills:
                SetObjectiveProgressCountActive(true);
                objectiveText.text = "MELEE KILLS";
                break;
            case ThriftProtocol.ObjectiveType.RangedKills:
                SetObjectiveProgressCountActive(true);
                objectiveText.text = "RANGED KILLS";
                break;
            case ThriftProtocol.ObjectiveType.TotalKills:
                SetObjectiveProgressCountActive(true);
                objectiveText.text = "KILLS";
                break;
            case ThriftProtocol.ObjectiveType.LevelScore:
                objectiveText.text = "TARGET SCORE";
                break;
            case ThriftProtocol.ObjectiveType.SparksCollected:
                SetObjectiveProgressCountActive(true);
                objectiveText.text = "ENERGON PACKS"; 
                break;
            case ThriftProtocol.ObjectiveType.Survive:
                objectiveText.text = "SURVIVE";
                break;
            case ThriftProtocol.ObjectiveType.SurviveLimit:
                objectiveText.text = "SURVIVE WITH ";
                break;
            default:
                Debug.LogError("No icon matches objective type "+type);
                break;
        }
    }
    
    /// <summary>
    /// Also limits the title to one line on every call, including the call from
    /// ShowObjectiveComplete.
    /// </summary>
    private void SetObjectiveProgressCountActive(bool state) {
        objectiveProgress.gameObject.SetActive(state);
        objectiveTotal.gameObject.SetActive(state);
        objectiveSlashText.gameObject.SetActive(state);
        objectiveText.maxLineCount = 1;
    }
    
    public void SetObjectiveTotalText(int total) {
        objectiveTotal.text = total.ToString();
    }
    
    /// <summary>
    /// Replays the scale pulse from its start on every call, even if the number has not changed.
    /// </summary>
    public void UpdateObjectiveProgressCount(int newProgress) {
        TweenScale tweenScale = objectiveProgress.GetComponent<TweenScale>();
        tweenScale.ResetToBeginning();
        tweenScale.PlayForward();
        
        objectiveProgress.text = newProgress.ToString();
    }
    
    public void SetLevelScoreTotalText(int total) {
        // Appends rather than replaces; for example, 5000 gives "TARGET SCORE" followed by "5000"
        // on a second line.
        objectiveText.text += "\n" + total.ToString();
    }

    public void SetSurviveLimitText(int total){
        // For example, 25 turns "SURVIVE WITH " into "SURVIVE WITH 25% HP".
        objectiveText.text += total.ToString()+"% HP";
    }

    public void ShowObjectiveComplete() {
        SetObjectiveProgressCountActive(false);
        star.gameObject.SetActive(true);

        TweenScale tweenScale = star.GetComponent<TweenScale>();
        tweenScale.ResetToBeginning();
        tweenScale.PlayForward();

        objectiveText.text = "Complete!";
    }
    
    /// <summary>
    /// Hides only the title and intro labels; the counter and star keep their current state.
    /// </summary>
    public void Hide() {
        objectiveText.gameObject.SetActive(false);
        objectiveIntroText.gameObject.SetActive(false);
    }
}  
