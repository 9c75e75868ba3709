/*
 * Keeps a single marker for the selected tile, created on first use and reused after that.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class HandlerTileSelected : Singleton<HandlerTileSelected>
{
    public GameObject prefabTileSelected;
    GameObject tileInstantiate;
    public float secondToDisable = 0.2f;


    public void CreateTileSelected(Vector2 _position)
    {
        if (tileInstantiate == null)
        {
            tileInstantiate = Instantiate(prefabTileSelected, _position, Quaternion.identity);
        }
        tileInstantiate.gameObject.SetActive(true);
        tileInstantiate.transform.position = _position;
        // Restarting the timer keeps the marker visible for the full delay after each new click,
        // instead of hiding it early.
        StopCoroutine("DisableTile");
        StartCoroutine("DisableTile");
    }

    IEnumerator DisableTile()
    {
        yield return new WaitForSeconds(secondToDisable);
        tileInstantiate.gameObject.SetActive(false);
    }
}
