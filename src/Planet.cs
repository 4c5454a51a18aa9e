/*
 * Planet that shrinks for twelve seconds whenever mini is set, and when it touches a trigger not
 * tagged shield, it ends the run: it plays a sound, spawns an explosion, flags the game manager,
 * adds this run's stats to PlayerPrefs and destroys itself.
 */
using UnityEngine;
using System.Collections;

public class Planet : MonoBehaviour
{

	public bool mini;

	public void Update() {
		if (mini) {
			StartCoroutine(miniaturise());
		}
	}
	public IEnumerator miniaturise()
	{
		// The flag is cleared before the first yield so Update starts only one coroutine per
		// request.
		mini = false;
		gameObject.transform.localScale = new Vector3(0.01f, 0.01f, 0.01f);
		yield return new WaitForSeconds(12f);
		gameObject.transform.localScale = new Vector3(0.05f, 0.05f, 0.05f);

	}

	void OnTriggerEnter(Collider col)
	{
		if (!col.gameObject.tag.Equals("shield"))
		{
			ResourceClass.instance.source.PlayOneShot(ResourceClass.instance.gameOver);
			GameObject explosion = Instantiate<GameObject>(ResourceClass.instance.explode);
			explosion.transform.position = gameObject.transform.position;


			GameManager.instance.initiateAdManager = true;



			if (PlayerPrefs.GetInt("hiscore") < BackUI.score)
			{
				PlayerPrefs.SetInt("hiscore", Mathf.RoundToInt(BackUI.score));
			}
			PlayerPrefs.SetInt("xp", (PlayerPrefs.GetInt("xp") + Mathf.RoundToInt(BackUI.score * 5)));

			PlayerPrefs.SetInt("asteroidsDestroyed",
				(PlayerPrefs.GetInt("asteroidsDestroyed") + BackUI.asteroidsDestroyed));

			PlayerPrefs.SetInt("misses",
				(PlayerPrefs.GetInt("misses") + BackUI.misses));

			// Coins earned are one plus a tenth of the score, rounded; for example, a score of 47
			// gives 1 + 5 = 6.
			PlayerPrefs.SetInt("coins",
				(PlayerPrefs.GetInt("coins") + (1 + Mathf.RoundToInt(BackUI.score / 10f))));
			Destroy(gameObject);
		}
	}
}
