using UnityEngine;

/// <summary>
/// Ends the level when something enters this trigger. A hero tagged MyChar is left to the MyChar
/// check, so it ends the level once.
/// </summary>
public class LevelCompleteConditionCheck : MonoBehaviour {

        private void OnTriggerEnter(Collider other)
        {
            if (other.gameObject.name == "outerCollider")
            {
                StaticVariables.Is_LevelComplete = true;
                GameManager.Instance.LevelComplete_Page();
            }
            if (other.gameObject.tag != "MyChar" && (other.gameObject.name == "SPIDER_MAN" || other.gameObject.name == "SUPER_MAN" || other.gameObject.name == "HULK_MAN"))
            {
                StaticVariables.Is_LevelComplete = true;
                GameManager.Instance.LevelComplete_Page();
            }
            // Only this path also hides the joystick and shows the play-area UI before the page
            // opens.
            if (other.gameObject.tag == "MyChar")
            {
                GameManager.Instance.Joystick_UI.gameObject.SetActive(false);
                GameManager.Instance.PlayArea_UI.gameObject.SetActive(true);
                StaticVariables.Is_LevelComplete = true;
                GameManager.Instance.LevelComplete_Page();
                Debug.Log("mychar");
            }
        }
}
