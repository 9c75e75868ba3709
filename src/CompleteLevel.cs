/*
 * When this object is clicked, it asks for a path from the player to the tagged exit. If one
 * exists, it sends the player there, flagged as leaving the level.
 */
using UnityEngine;

public class CompleteLevel : MonoBehaviour
{
    [SerializeField]
    private Player player; 

    [SerializeField]
    private Vector2 exitPath;

    void Start()
    {
        player = FindObjectOfType<Player>();
        exitPath = GameObject.FindGameObjectWithTag("PathExit").transform.position;
    }

    private void OnMouseDown()
    {
        PathRequestManager.RequestPath(player.transform.position, exitPath, OnPathFound);
    }

    private void OnPathFound(Vector2[] newPath, bool pathSuccessful)
    {
        if (pathSuccessful)
        {
            // GoExitPath requests its own path, so the path returned here only confirms that the
            // exit is reachable.
            player.GoExitPath(exitPath,true);
        }
        else
        {
            print("no hacemos nada");
        }

    }
}
