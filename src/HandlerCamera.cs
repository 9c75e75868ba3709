using UnityEngine;

public class HandlerCamera : MonoBehaviour
{
    Transform player;

    // Start is called before the first frame update
    void Start()
    {
        if (player == null)
        {
            player = FindObjectOfType<Player>().transform;
        }
    }

    // Update is called once per frame
    void LateUpdate()
    {
        Vector3 playerPosition = player.position;
        transform.position = new Vector3(playerPosition.x, playerPosition.y, transform.position.z);
    }
}
