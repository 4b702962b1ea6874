/*
 * On enable, activates or deactivates each form object of the parent Enemy whose form matches,
 * according to show. Other forms are left untouched.
 */
using UnityEngine;

public class ShowEnemyForm : MonoBehaviour {
    public CharacterForm form;
    public bool show;

    Enemy enemy;
    
    void OnEnable()
    {
        enemy = Utilities.GetComponentInParents<Enemy>(transform.parent);

        // Every matching entry is changed, not just the first.
        foreach (CharacterFormInfo formInfo in enemy.characterForms)
        {
            if (formInfo.form == form)
            {
                formInfo.gameObject.SetActive(show);
            }
        }
    }
}
