/*
 * Component holding a level's list of player spawn transforms.
 */
using System.Collections.Generic;
using UnityEngine;

public class Game1LevelAdaptor : MonoBehaviour
{
    public List<Transform> PlayerSpawns;
}
