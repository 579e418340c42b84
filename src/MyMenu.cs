/*
 * Menu scene that stores the participant ID and the chosen condition in PlayerPrefs, which
 * GameController reads in the Main scene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class MyMenu : MonoBehaviour {

    public InputField subj;
    public Text Ptext;
    public Text Ctext;
    public Button StartGame;
    public Button SelectPredictive;
    public Button SelectConcurrent;

    public static string mycondition;
    public static string myname;

    public int cond_selected;
    
    void Start()
    {        
        // Clears all stored keys, so a condition must be chosen again on every visit to the menu.
        PlayerPrefs.DeleteAll();
        subj.GetComponent<InputField>().onEndEdit.AddListener(displayText);
        StartGame.onClick.AddListener(() => { ButtonClicked(1); });
        SelectPredictive.onClick.AddListener(() => { ButtonClicked(2); });
        SelectConcurrent.onClick.AddListener(() => { ButtonClicked(3); });
    }

    void displayText(string textInField)
    {
        
        myname = subj.text;        
        // Saved when editing ends, not on every keystroke.
        PlayerPrefs.SetString("ParticipantID", myname);
    }

    void ButtonClicked(int buttonNo)
    {

        if (buttonNo == 2)
        {
            PlayerPrefs.SetString("Condition", "Pred");
            cond_selected = 1;
        }

        if (buttonNo == 3)
        {
            PlayerPrefs.SetString("Condition", "Conc");
            cond_selected = 1;
        }
            
        // The Start button loads Main only after a condition button has set cond_selected, and
        // either condition button can be pressed again before that.
        if (buttonNo == 1 && cond_selected == 1)
        {
            SceneManager.LoadScene("Main");            
        }
                
        // Writes the preferences to disk after every click.
        PlayerPrefs.Save();
        
    }
}
