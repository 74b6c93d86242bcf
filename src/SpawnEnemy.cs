/*
 * A one-shot spawner: when the Player-tagged object comes within myDist, it creates myEnemy here
 * and destroys its own object so it cannot spawn again.
 */
using UnityEngine;

[System.Serializable()]
public class SpawnEnemy : MonoBehaviour
{
	public float myDist;
	public GameObject myEnemy;
	
	public SpawnEnemy ()
	{
		myDist = 40;
	}
	
	public void Update ()
	{
		GameObject player  = GameObject.FindWithTag("Player");
		float dist = Vector3.Distance (transform.position, player.transform.position);
		if (dist <= myDist)
		{
			Instantiate(myEnemy, transform.position, Quaternion.identity);
			Destroy(this.gameObject);
		}
	}
}
