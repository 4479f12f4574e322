/*
 * Returns a world's config by 1-based index; an index of 0 or past the list throws.
 */
using System.Collections.Generic;
using UnityEngine;

public class WorldConfigList : MonoBehaviour
{
    [SerializeField]
    private List<WorldConfig> worldConfigs;

    public WorldConfig GetWorldConfig(int worldIndex)
    {
        return worldConfigs[worldIndex - 1];
    }
}
