/*
 * Finds paths between tiles on a TileBoard with A*. RequestPath queues a start, an end and a
 * callback on the scene's single instance. Each Update takes at most one request, runs FindPath
 * over the board on the same object, and calls back with the waypoints and whether a path was
 * found. Costs and parent links are stored on the board's Node objects, so each search overwrites
 * those of the last.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class PathRequestManager : Singleton<PathRequestManager>
{
    struct PathRequest
    {
        public Vector2 pathStart;
        public Vector2 pathEnd;
        public Action<Vector2[], bool> callback;
    }

    Queue<PathRequest> pathRequests = new Queue<PathRequest>();
    TileBoard board;

    private void Awake()
    {
        // The board must sit on the same GameObject as this manager.
        board = GetComponent<TileBoard>();
    }

    // Queued, and answered on a later frame, so a caller may finish its own work before the answer.
    public static void RequestPath(Vector2 pathStart, Vector2 pathEnd, Action<Vector2[], bool> callback)
    {
        Instance.pathRequests.Enqueue(new PathRequest { pathStart = pathStart, pathEnd = pathEnd, callback = callback });
    }

    void Update()
    {
        // At most one request is answered per frame, so queued callers are served in order over
        // several frames.
        if (pathRequests.Count == 0)
        {
            return;
        }
        PathRequest request = pathRequests.Dequeue();
        Vector2[] path = FindPath(request.pathStart, request.pathEnd);
        // A failed search still gives the callback an empty array, never null, with false.
        request.callback(path ?? new Vector2[0], path != null);
    }

    // A* over the board: four neighbours, one a step. The target may be unwalkable (a foe's tile).
    Vector2[] FindPath(Vector2 startPosition, Vector2 targetPosition)
    {
        // The start is clamped, so an off-board start maps to the nearest tile. The target is not
        // clamped, so an off-board target fails at once.
        Node startNode = board.NodeFromWorldPoint(startPosition, true);
        Node targetNode = board.NodeFromWorldPoint(targetPosition);
        if (targetNode == null)
        {
            return null;
        }

        // Sized to every node on the board, for example 36 on a 6×6 room; a node is in the heap at
        // most once.
        Heap<Node> openSet = new Heap<Node>(board.grid.Length);
        HashSet<Node> closedSet = new HashSet<Node>();
        // Only the start's cost is reset. Stale costs on other nodes are harmless because the
        // !openSet.Contains test makes the first visit in this search overwrite them.
        startNode.gCost = 0;
        openSet.Add(startNode);
        while (openSet.Count > 0)
        {
            Node currentNode = openSet.RemoveFirst();
            if (currentNode == targetNode)
            {
                return RetracePath(startNode, targetNode);
            }
            closedSet.Add(currentNode);

            foreach (Node neighbour in GetNeighbours(currentNode))
            {
                if ((!neighbour.walkable && neighbour != targetNode) || closedSet.Contains(neighbour))
                {
                    continue;
                }
                // Every step costs 1.
                int newCost = currentNode.gCost + 1;
                if (newCost < neighbour.gCost || !openSet.Contains(neighbour))
                {
                    neighbour.gCost = newCost;
                    // Manhattan distance, for example 3 + 2 = 5 from (2,3) to (5,5).
                    neighbour.hCost = Math.Abs(neighbour.gridX - targetNode.gridX) + Math.Abs(neighbour.gridY - targetNode.gridY);
                    neighbour.parent = currentNode;
                    if (openSet.Contains(neighbour))
                    {
                        openSet.UpdateItem(neighbour);
                    }
                    else
                    {
                        openSet.Add(neighbour);
                    }
                }
            }
        }
        return null;
    }

    List<Node> GetNeighbours(Node node)
    {
        List<Node> neighbours = new List<Node>();
        int[] steps = { 1, 0, -1, 0, 0, 1, 0, -1 };
        for (int i = 0; i < steps.Length; i += 2)
        {
            // Grid coordinates are passed as a world point; this works because SetupLevel puts
            // node (x,y) at world (x,y). Tiles off the board come back null and are left out.
            Node neighbour = board.NodeFromWorldPoint(new Vector2(node.gridX + steps[i], node.gridY + steps[i + 1]));
            if (neighbour != null)
            {
                neighbours.Add(neighbour);
            }
        }
        return neighbours;
    }

    // One waypoint a tile, from the first step to the target; the start is left out.
    Vector2[] RetracePath(Node startNode, Node endNode)
    {
        List<Vector2> waypoints = new List<Vector2>();
        // Follows this search's parent links back from the target and stops before the start.
        for (Node node = endNode; node != startNode; node = node.parent)
        {
            waypoints.Add(node.worldPosition);
        }
        waypoints.Reverse();
        return waypoints.ToArray();
    }
}
