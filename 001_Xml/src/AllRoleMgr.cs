/*
 * Holds the player objects and copies each one's start position onto the matching marker in
 * playerPos. The instance getter falls back to FindObjectOfType when it is read before Awake.
 */
using UnityEngine;
using Random = UnityEngine.Random;

public class AllRoleMgr : MonoBehaviour
{
    public GameObject[] players;

    public GameObject[] playerPos;

    private static AllRoleMgr myInstance;

    public static AllRoleMgr instance
    {
        get
        {
            if (myInstance == null)
            {
                myInstance = FindObjectOfType(typeof (AllRoleMgr)) as AllRoleMgr;
            }

            return myInstance;
        }
    }

    void Awake()
    {
        myInstance = this;
    }


    void Start()
    {
        for (int i = 0; i < players.Length; i++)
        {
            // playerPos must be at least as long as players, or this index throws.
            playerPos[i].transform.position = players[i].transform.position;
        }
    }
}
