/*
 * Draws a grid of GUI buttons with one column per circuit: three race scenes named circuit plus
 * difficulty letter, then three training scenes named circuit plus " Training" plus the letter.
 * Clicking a button loads the scene with exactly that label, so scene names must match.
 */
using UnityEngine;

public class LevelDesignSwitcher : MonoBehaviour {
    private string[] circuitsName = new string[] { "Monaco", "Abu Dhabi", "Spa", "Shangai", "Singapour", "MoonRace" };
    private string[] difficultyName = new string[] { "B", "P", "E" };

    public int heightButton = 50;
    public int widthButton = 100;


	void Start () {

	}
	
    void OnGUI()
    {
        int posX = 20;
        int posY = 0; 

        for(int i = 0; i < circuitsName.Length; i++)
        {
            // The first button sits heightButton + 10 below the top, and each button steps down by
            // heightButton + 20; with height 50, race buttons are at y 60, 130 and 200, and
            // training buttons follow at 270, 340 and 410.
            int posYRace = posY + heightButton + 10;

            for (int j = 0; j < difficultyName.Length; j++)
            {
                string name = circuitsName[i] + difficultyName[j];
                if (GUI.Button(new Rect(posX, posYRace, widthButton, heightButton), name))
                {
                    Application.LoadLevel(name);
                }
                posYRace += heightButton + 20;

            }

            int posYTraining = posYRace;

            for (int j = 0; j < difficultyName.Length; j++)
            {
                string name = circuitsName[i] + " Training" + difficultyName[j];
                if (GUI.Button(new Rect(posX, posYTraining, widthButton, heightButton), name))
                {
                    Application.LoadLevel(name);
                }
                posYTraining += heightButton + 20;
            }

            // Columns are widthButton + 20 apart, starting at x = 20: 20, 140, 260 with the
            // default width.
            posX += widthButton + 20;
        }
    }
}
