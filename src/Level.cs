/*
 * Inspector-filled spawn and objective points for one level layout; GameMgr activates one level
 * per match.
 */
using System.Collections.Generic;
using UnityEngine;

public class Level : MonoBehaviour
{
    public Transform playerPoint;

    public List<Transform> bombPoint;

    public List<Transform> spawnEnemyPoint;
    
    public List<Transform> team1SpawnPoint;

    public List<Transform> team2SpawnPoint;

    public List<Transform> HostageList;
}
