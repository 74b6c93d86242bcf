/*
 * While the player is within myRange, spawns one myMonster at mySpawnPos and switches
 * myEnemyRenderer to the attack texture. A timer then restores the normal texture, and a new spawn
 * is allowed only after the previous clone has been destroyed.
 */
using UnityEngine;

[System.Serializable()]
public class EnemySpawnsEnemies : MonoBehaviour
{
	public int myRange;
	public GameObject myMonster;
	public GameObject mySpawnPos;
	public int mySpawnSwitch;
	public GameObject clone;
	public float myWaitTime;
	public float myTimer;
	public GameObject myEnemyRenderer;
	public Texture2D myEnemyAttackAnimation;
	public Texture2D myEnemyNormalAnimation;

	public EnemySpawnsEnemies()
	{
		myRange = 30;
		mySpawnSwitch = 0;
		myWaitTime = 1;
		myTimer = 0;
	}

	public void  Update (){
		GameObject player  = GameObject.FindWithTag("Player");
		float dist = Vector3.Distance (transform.position, player.transform.position);
		if (dist <= myRange && mySpawnSwitch == 0)
		{
			myEnemyRenderer.renderer.material.mainTexture = myEnemyAttackAnimation;
			clone =   (GameObject)Instantiate(myMonster, mySpawnPos.transform.position, Quaternion.identity);
			mySpawnSwitch = 1;
		}
		if (mySpawnSwitch == 1)	
			myTimer = myTimer + .8f * Time.deltaTime;
		if (myTimer >= myWaitTime)
		{
			myTimer = 0;
			myEnemyRenderer.renderer.material.mainTexture = myEnemyNormalAnimation;
			// Checked only when the timer elapses; while the clone lives, the timer keeps cycling
			// and the texture is reset on each cycle.
			if (clone == null)
				mySpawnSwitch = 0;
		}

	}
}
