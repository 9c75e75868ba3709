/*
 * Builds each room's grid of Nodes, places the exit and the enemies, and turns mouse clicks into
 * tile selections. SetupLevel runs on Start and again when the next level is chosen. It replaces
 * the grid, destroys the previous enemies and exit, and marks each enemy's tile unwalkable. While
 * the board is enabled, Characters report walkability changes through OnChangeNodeState. Update
 * starts combat when a live enemy stands on the clicked tile, then broadcasts that tile through
 * OnMoveSelected.
 */
using System.Collections.Generic;
using UnityEngine;

public class TileBoard : MonoBehaviour
{
    public delegate void MoveSelected(Vector2 target);
    public static event MoveSelected OnMoveSelected;

    public int width = 6;
    public int height = 6;
    public int enemyCount = 3;

    public GameObject prefabEnemy;
    public GameObject prefabExit;

    public Node[,] grid;
    List<Enemy> enemies = new List<Enemy>();
    GameObject exit;

    private void OnEnable()
    {
        Characters.OnChangeNodeState += ChangeNodeState;
    }

    private void OnDisable()
    {
        Characters.OnChangeNodeState -= ChangeNodeState;
    }

    void Start()
    {
        SetupLevel();
    }

    public void SetupLevel()
    {
        LevelLoaderManager levelLoader = Singleton<LevelLoaderManager>.Instance;
        // The base size plus the level's increase; for example, 6 + 1 gives a 7-wide room.
        int roomWidth = width + levelLoader.GetIncreaseRoomWidth();
        int roomHeight = height + levelLoader.GetIncreaseRoomHeight();

        grid = new Node[roomWidth, roomHeight];
        List<Vector2> freeTiles = new List<Vector2>();
        for (int x = 0; x < roomWidth; x++)
        {
            for (int y = 0; y < roomHeight; y++)
            {
                grid[x, y] = new Node(true, new Vector2(x, y), x, y);
                // The player's tile (0,0) and the exit's far corner are kept out of freeTiles, so
                // enemies never spawn there; a 6×6 room leaves 34 free tiles.
                bool isPlayerTile = x == 0 && y == 0;
                bool isExitTile = x == roomWidth - 1 && y == roomHeight - 1;
                if (!isPlayerTile && !isExitTile)
                {
                    freeTiles.Add(grid[x, y].worldPosition);
                }
            }
        }

        foreach (Enemy enemy in enemies)
        {
            Destroy(enemy.gameObject);
        }
        enemies.Clear();
        if (exit != null)
        {
            Destroy(exit);
        }

        exit = Instantiate(prefabExit, new Vector2(roomWidth - 1, roomHeight - 1), Quaternion.identity);
        FindObjectOfType<Player>().ResetPosition();

        // A shuffle with a fresh random seed. The first enemyCount tiles get enemies, capped by
        // how many tiles are free.
        Vector2[] enemyTiles = Utility.ShuffleArray(freeTiles.ToArray(), Random.Range(0, int.MaxValue));
        for (int i = 0; i < enemyCount && i < enemyTiles.Length; i++)
        {
            Enemy enemy = Instantiate(prefabEnemy, enemyTiles[i], Quaternion.identity).GetComponent<Enemy>();
            enemy.IncreaseStats();
            enemies.Add(enemy);
            // An enemy's tile becomes unwalkable, so paths avoid it unless it is the target
            // itself.
            NodeFromWorldPoint(enemyTiles[i]).walkable = false;
        }
    }

    // The tile under a point, or null off the board; with clamp, the nearest tile of the board.
    public Node NodeFromWorldPoint(Vector2 point, bool clamp = false)
    {
        // Rounds to the nearest tile; for example, (2.6, −0.4) gives (3, 0).
        int x = (int)Mathf.Round(point.x);
        int y = (int)Mathf.Round(point.y);
        if (clamp)
        {
            x = (int)Mathf.Clamp(x, 0, grid.GetLength(0) - 1);
            y = (int)Mathf.Clamp(y, 0, grid.GetLength(1) - 1);
        }
        if (x < 0 || y < 0 || x >= grid.GetLength(0) || y >= grid.GetLength(1))
        {
            return null;
        }
        return grid[x, y];
    }

    void ChangeNodeState(Vector2 position, bool isWalkable)
    {
        Node node = NodeFromWorldPoint(position);
        if (node != null)
        {
            node.walkable = isWalkable;
        }
    }

    void Update()
    {
        // Acts only on a fresh left-button press, and never during combat.
        if (!Input.GetMouseButtonDown(0) || Singleton<PlayLevelManager>.Instance.IsCombat())
        {
            return;
        }

        Node node = NodeFromWorldPoint(Camera.main.ScreenToWorldPoint(Input.mousePosition));
        if (node == null)
        {
            return;
        }

        Singleton<HandlerTileSelected>.Instance.CreateTileSelected(node.worldPosition);
        // Only an active, living enemy standing on the clicked tile counts.
        Enemy enemy = enemies.Find(e => e.gameObject.activeSelf && e.IsLife() && NodeFromWorldPoint(e.transform.position) == node);
        if (enemy != null)
        {
            // Combat is prepared before the move is broadcast, so listeners to OnMoveSelected see
            // the combat state already set.
            Singleton<PlayLevelManager>.Instance.PrepareCombat(enemy.transform);
        }
        if (OnMoveSelected != null)
        {
            OnMoveSelected(node.worldPosition);
        }
    }
}
