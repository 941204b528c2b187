using System;
using UnityEngine;

/// <summary>
/// Keeps the level's waves, score and objective, and tells the HUD when they change. The level is lost
/// when the waves are used up and have all died short of the objective's target.
/// </summary>
public class GameManager : Singleton<GameManager>
{
    [SerializeField]
    int waves = 3;
    [SerializeField]
    Obstacle.Type objectiveType = Obstacle.Type.PowerPlant;

    public event Action<int> OnWavesChanged;
    public event Action<int> OnScoreChanged;
    public event Action<Obstacle.Type, int, int> OnObjectiveChanged;
    public event Action<Obstacle.Type> OnGameOver;

    public int WavesLeft { get; private set; }
    public bool HasWaves { get { return WavesLeft > 0; } }
    public int Score { get; private set; }
    public Obstacle.Type ObjectiveType { get { return objectiveType; } }
    public int ObjectiveValue { get; private set; }
    public int ObjectiveTarget { get; private set; }

    int mRollingWaves;

    protected override void Awake()
    {
        base.Awake();
        WavesLeft = waves;

        // Awake runs once the whole scene is loaded, so every obstacle of the level is counted.
        foreach (var obstacle in FindObjectsOfType<Obstacle>())
        {
            if (obstacle.objectiveType == objectiveType)
                ObjectiveTarget++;
        }
    }

    public void WaveFired()
    {
        WavesLeft--;
        mRollingWaves++;
        if (OnWavesChanged != null)
            OnWavesChanged(WavesLeft);
    }

    public void WaveDied()
    {
        mRollingWaves--;

        // Only the death of the last wave can meet this, so the game is over once.
        if (!HasWaves && mRollingWaves <= 0 && ObjectiveValue < ObjectiveTarget)
        {
            if (OnGameOver != null)
                OnGameOver(objectiveType);
        }
    }

    public void AddScore(int points)
    {
        Score += points;
        if (OnScoreChanged != null)
            OnScoreChanged(Score);
    }

    public void ObstacleDestroyed(Obstacle.Type type)
    {
        if (type != objectiveType)
            return;

        ObjectiveValue++;
        if (OnObjectiveChanged != null)
            OnObjectiveChanged(objectiveType, ObjectiveValue, ObjectiveTarget);
    }
}
