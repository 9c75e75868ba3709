/*
 * Runs a fight when the hero meets a foe: PrepareCombat stores the enemy and arms the combat flag,
 * and the next FinishMovement turns that into one exchange where the hero strikes and the enemy
 * answers 0.2 seconds later. The flag stays set until FinishCombat clears it, so other screens can
 * check IsCombat meanwhile.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class PlayLevelManager : Singleton<PlayLevelManager>
	{
		public Transform player;

		[SerializeField]
		private Transform enemy;

		[SerializeField]
		private bool combatPhase = false;//Check If you are or not in a battle

		[SerializeField]
		private bool isPlayerInPathExit = false;

		public RectTransform panelNextLevel;


		/// <summary>
		/// Combat starts here rather than in PrepareCombat, so a fight waits until the hero's move
		/// has ended.
		/// </summary>
		public void FinishMovement ()
		{
			if (combatPhase) 
			{
				InitCombat ();
			}
		}

		public void PrepareCombat(Transform _enemy)
		{
			enemy = _enemy;
			combatPhase = true;
		}

		private void InitCombat()
		{
			if (player == null) 
			{
				player = GameObject.FindObjectOfType<Player> ().transform;
			}

			//La rotacion del personaje tiene que estar a la izquierda
			if (player.localScale.x < 0) 
			{
				Vector3 vectorScalePlayer = player.localScale;
				vectorScalePlayer.x *= -1;
				player.localScale = vectorScalePlayer;
				player.GetComponent<Player> ().LookRight ();
			}

			enemy.GetComponent<Enemy> ().ActiveUIEnemy ();
			//Realizar un ataque del jugador
			player.GetComponent<Player> ().Attack (enemy);


			// The string must match the coroutine's method name exactly.
			StartCoroutine ("EnemyAttack");
		}

		private IEnumerator EnemyAttack()
		{
			//Espera para que finalice la animacion del jugador
			yield return new WaitForSeconds (0.2f);
			enemy.GetComponent<Enemy> ().Attack (player);
		}

		public void FinishCombat()
		{
			combatPhase = false;
		}

		public bool IsCombat()
		{
			return combatPhase;
		}

		public void SetPlayerInPathExit(bool status)
		{
			isPlayerInPathExit = status;
		}

		public bool IsPlayerInPathExit()
		{
			return isPlayerInPathExit;
		}

		public void ShowPanel()
		{
			panelNextLevel.gameObject.SetActive (true);
		}
	}
