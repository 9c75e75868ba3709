/*
 * Player movement and stats feedback. Choosing a tile raises TileBoard.OnMoveSelected, which
 * requests a path, and OnPathFound then starts FollowPath. FollowPath walks each waypoint, spends
 * one energy per waypoint, flips the sprite to face its direction and ends in FinishMovement.
 * GoExitPath uses the same route but flags the level exit, so the end of the walk shows the level
 * panel. Energy reaching zero triggers Dead and then the game over panel.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class Player : Characters
{
    public delegate void UpdateUIPlayer(float maxLife, float currentLife);
    public static event UpdateUIPlayer OnUpdateUIPlayer;

    public delegate void UpdateUIEnergyPlayer(float maxEnergy, float currentEnergy);
    public static event UpdateUIEnergyPlayer OnUpdateUIEnergyPlayer;

    Vector2[] path;
    int targetIndex;

    [SerializeField]
    bool isExitLevel;

    [SerializeField]
    private bool lookRight = true;

    public RuntimeAnimatorController[] skins;

    private void Start()
    {
        PlayerSelected playerSelected = FindObjectOfType<PlayerSelected>();
        if (playerSelected != null)
        {
            // The skin enum value indexes skins directly, so the array order must match the enum.
            anim.runtimeAnimatorController = skins[(int)playerSelected.GetSkin()];
        }
    }


    private void OnEnable()
    {
        // Subscribing in OnEnable and unsubscribing in OnDisable keeps a disabled player from
        // reacting to tile clicks.
        TileBoard.OnMoveSelected += InitMoveUnits;
    }

    private void OnDisable()
    {
        TileBoard.OnMoveSelected -= InitMoveUnits;
    }

    private void InitMoveUnits(Vector2 target)
    {
        PathRequestManager.RequestPath(transform.position, target, OnPathFound);
    }

    public void GoExitPath(Vector2 pathExit,bool exitLevel)
    {
        InitMoveUnits(pathExit);
        isExitLevel = true;
    }

    public void ResetPosition()
    {
        transform.position = Vector2.zero;

        lookRight = true;


        Vector3 newScale = transform.localScale;
        // Makes the x scale positive so the sprite faces right, matching lookRight.
        if (transform.localScale.x <0)
        {
            newScale.x *= -1;
        }
        transform.localScale = newScale;
    }

    public void LookRight()
    {
        lookRight = true;
    }
    public void OnPathFound(Vector2[] newPath, bool pathSuccessful)
    {
        if (pathSuccessful && newPath.Length > 0)
        {
            path = newPath;
            targetIndex = 0;

            Walking(true);

            // Restarting the coroutine lets a new destination replace a walk already in progress.
            StopCoroutine("FollowPath");
            StartCoroutine("FollowPath");
        }
        else
        {
            // A failed exit path still shows the level panel, and then the flag is cleared.
            if (isExitLevel)
            {
                Singleton<PlayLevelManager>.Instance.ShowPanel();
            }
            isExitLevel = false;
        }

    }

    public void AddLife()
    {
        float lifeAdd = 150;
        Health(lifeAdd);
    }

    public void AddEnergy()
    {
        float energyNoClamp = 50 + stats.energy;
        // Caps energy at maxEnergy: energy 80 with maxEnergy 100 gives 100.
        stats.energy = Mathf.Clamp(energyNoClamp, energyNoClamp, stats.maxEnergy);
        UpdateUIEnergy();
    }

    public void UpdateBarLife()
    {
        UpdateUI();
    }
   
    IEnumerator FollowPath()
    {

        Vector3 currentWaypoint = path[0];

        // The first waypoint costs energy before any movement, so a three-waypoint path costs 3
        // energy.
        stats.energy--;
        UpdateUIEnergy();

        // In combat the final point is shifted half a tile left and up. With a single waypoint,
        // currentWaypoint is adjusted instead, because path[0] has already been read. Either way
        // this writes into the path array itself.
        if (Singleton<PlayLevelManager>.Instance.IsCombat())
        {
            int countPath = path.Length;
            if (countPath == 1)
            {
                currentWaypoint = new Vector3(path[0].x - 0.5f, path[0].y + 0.5f, 0);
            }
            else
            {
                path[countPath - 1] = new Vector3(path[countPath - 1].x - 0.5f, path[countPath - 1].y + 0.5f, 0);
            }
        }
        
        while (true)
        {
            charactersFX.PlayFootStep();

            // MoveTowards lands exactly on the waypoint, so this check passes once a step covers
            // the remaining distance.
            if (transform.position == currentWaypoint)
            {
                targetIndex++;
                if (targetIndex >= path.Length)
                {
                    FinishMovement();

                    yield break;
                }

                currentWaypoint = path[targetIndex];
                stats.energy--;
                UpdateUIEnergy();
            }

            Vector3 scale = transform.localScale;
            
            Vector3 newPosition = Vector3.MoveTowards(transform.position, currentWaypoint, stats.speedMovement * Time.deltaTime);

            // The sprite flips only when the direction changes; vertical movement counts as moving
            // right, so a left-facing player turns right.
            if (newPosition.x < transform.position.x && lookRight)
            {
                scale.x *= -1;
                lookRight = false;
            }
            else if (newPosition.x >= transform.position.x && lookRight == false)
            {
                scale.x *= -1;
                lookRight = true;
            }
            transform.position = newPosition;
            
            transform.localScale = scale;
           
            yield return null;
        }
    }

    void FinishMovement()
    {
        Singleton<PlayLevelManager>.Instance.FinishMovement();
        CallChangeStateNode(transform.position, false);
        Walking(false);
        if (isExitLevel)
        {
            Singleton<PlayLevelManager>.Instance.ShowPanel();
        }
        isExitLevel = false;
        
    }

    protected override void UpdateUI()
    {
        if (OnUpdateUIPlayer != null)
        {
            OnUpdateUIPlayer(stats.maxLife, stats.life);
        }
    }

    void UpdateUIEnergy()
    {
        if (OnUpdateUIEnergyPlayer != null)
        {
            OnUpdateUIEnergyPlayer(stats.maxEnergy, stats.energy);
        }

        if (stats.energy == 0)
        {
            Dead();
        }
    }

    protected override void Dead()
    {
        Singleton<PlayLevelManager>.Instance.FinishCombat();
        anim.SetTrigger("dying");
        StartCoroutine(Waiting());
    }

    IEnumerator Waiting()
    {
        // The delay lets the dying animation play before the game over panel opens.
        yield return new WaitForSeconds(0.8f);
        FindObjectOfType<PanelGameOver>().OpenPanel();
    }
}
