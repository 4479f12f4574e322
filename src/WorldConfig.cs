/*
 * Per-world settings are edited in the inspector as elements of WorldConfigList. They hold
 * minigame button count and reaction time, parallax and finish-flag prefabs, drum event animals
 * and obstacle prefabs. Only DrumsEventAnimals can be replaced after load. The list getters return
 * the stored List instances themselves, so callers that add or remove items change this config.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class WorldConfig
{
    [SerializeField]
    private int minigameNumberOfButtons;

    [SerializeField]
    private float minigameReactionTimes;

    [SerializeField]
    private ParallaxBackground parallaxPrefab;

    [SerializeField]
    private GameObject finishFlagPrefab;

    [SerializeField]
    private List<TambourineEventAnimal> drumsEventAnimals;

    [SerializeField]
    private List<GameObject> obstaclesPrefabs;

    public int MinigameNumberOfButtons {
        get 
        {
            return minigameNumberOfButtons;
        }
    }

    public float MinigameReactionTimes
    {
        get
        {
            return minigameReactionTimes;
        }
    }

    public List<TambourineEventAnimal> DrumsEventAnimals
    {
        get
        {
            return drumsEventAnimals;
        }
        set
        {
            drumsEventAnimals = value;
        }
    }

    public List<GameObject> ObstaclesPrefabs
    {
        get
        {
            return obstaclesPrefabs;
        }
    }

    public ParallaxBackground ParallaxPrefab
    {
        get
        {
            return parallaxPrefab;
        }
    }

    public GameObject FinishFlagPrefab
    {
        get
        {
            return finishFlagPrefab;
        }
    }
}
