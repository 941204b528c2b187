/*
 * Fills a level dropdown from the build scenes and keeps HUD texts for waves, score, objective
 * progress and win/loss in step with GameManager events. Start subscribes four handlers, then
 * calls three of them with the current values, so the HUD is correct before any event fires. A win
 * message appears when objective progress reaches its target, and a loss message when OnGameOver
 * arrives.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Collections.Generic;

public class MainUI : MonoBehaviour
{
    [System.Serializable]
    public struct ObjectiveIcon
    {
        public Obstacle.Type objective;
        public Sprite icon;
    }

    [SerializeField]
    private Text waves;
    [SerializeField]
    private Text score;
    [SerializeField]
    private Text objectiveType;

    [SerializeField]
    private Image objectiveIcon;
    [SerializeField]
    private ObjectiveIcon[] objectiveIcons;

    [SerializeField]
    private Text objectiveValue;

    [SerializeField]
    private Text winLooseText;

    [SerializeField]
    private Dropdown levelSelector;

    private void Start()
    {
        levelSelector.ClearOptions();
        var options = new List<string>();
        // N build scenes give N options. Option i is passed to LoadScene as build index i, and
        // option 0, "Select", maps to scene 0.
        for (int i = 0; i < SceneManager.sceneCountInBuildSettings; i++)
        {
            if (i == 0)
                options.Add("Select");
            else
                options.Add("Level " + i);
        }
        levelSelector.AddOptions(options);
        
        levelSelector.onValueChanged.AddListener((x) => { SceneManager.LoadScene(x); });

        GameManager.Instance.OnScoreChanged += ScoreChanged;
        GameManager.Instance.OnWavesChanged += WavesChanged;
        GameManager.Instance.OnObjectiveChanged += ObjectiveChanged;
        GameManager.Instance.OnGameOver += GameOver;
        WavesChanged(GameManager.Instance.WavesLeft);
        ScoreChanged(GameManager.Instance.Score);
        ObjectiveChanged(GameManager.Instance.ObjectiveType, GameManager.Instance.ObjectiveValue, GameManager.Instance.ObjectiveTarget);
        // This runs after the ObjectiveChanged call, so a level whose value already meets its
        // target still starts with the message hidden.
        winLooseText.enabled = false;
    }

    void GameOver(Obstacle.Type objective)
    {

        // The loss text is set only when the field is assigned; Default adds an empty second line,
        // leaving just "You Lost!".
        if (winLooseText)
        {
            string text = "You Lost!\n";

            switch (objective)
            {
                case Obstacle.Type.Default:
                    text += "";
                    break;
                case Obstacle.Type.PowerPlant:
                    text += "Mankind will continue producing Nuclear Waste";
                    break;
                case Obstacle.Type.OilRig:
                    text += "Mankind will continue to produce CO2 and ruin the oceans";
                    break;
                case Obstacle.Type.City:
                    text += "Mankind will continue to ecploit the planet";
                    break;
                default:
                    break;
            }

            winLooseText.text = text;
            winLooseText.enabled = true;
        }
    }

    /// <summary>
    /// Called with the current progress value and its target, it rewrites the type label, icon,
    /// counter and win state together.
    /// </summary>
    void ObjectiveChanged(Obstacle.Type objective, int value, int target)
    {
        if (objectiveType)
        {
            switch (objective)
            {
                case Obstacle.Type.Default:
                    objectiveType.text = "Destroy all Normal Buildings";
                    break;
                case Obstacle.Type.PowerPlant:
                    objectiveType.text = "Destroy all Power Plants";
                    break;
                case Obstacle.Type.OilRig:
                    objectiveType.text = "Destroy all Oil Rigs";
                    break;
                case Obstacle.Type.City:
                    objectiveType.text = "Destroy all Cities";
                    break;
                default:
                    break;
            }
        }

        if (objectiveIcon)
        {
            // The first entry with a matching objective is used; with no match the previous sprite
            // stays.
            foreach (var item in objectiveIcons)
            {
                if (item.objective == objective)
                {
                    objectiveIcon.sprite = item.icon;
                    break;
                }
            }
        }

        if (objectiveValue)
        {
            // Shows progress as value/target, so 3 of 5 destroyed reads 3/5.
            objectiveValue.text = string.Format("{0}/{1}", value, target);
        }

        if (winLooseText)
        {
            // Reaching or passing the target shows the win text; any lower value hides the text,
            // whatever it shows.
            if (value >= target)
            {
                
                string text = "You Won!\n";

                switch (objective)
                {
                    case Obstacle.Type.Default:
                        text += "";
                        break;
                    case Obstacle.Type.PowerPlant:
                        text += "German Chancelor Merkel proclaims \nend of Nuclear Power";
                        break;
                    case Obstacle.Type.OilRig:
                        text += "German Chancelor Merkel proclaims \nend of Fossile Fuels";
                        break;
                    case Obstacle.Type.City:
                        text += "Mankind has found its place \nin the Natural Order";
                        break;
                    default:
                        break;
                }
                winLooseText.text = text;
                winLooseText.enabled = true;
            }
            else
            {
                winLooseText.enabled = false;
            }
        }
    }

    void WavesChanged(int amount)
    {
        waves.text = amount.ToString();
    }

    void ScoreChanged(int amount)
    {
        // Without an assigned score text, score changes are ignored.
        if (score)
        {
            score.text = amount.ToString();
        }
    }
}
